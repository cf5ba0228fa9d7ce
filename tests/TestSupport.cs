using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Xml.Linq;
using Mono.Data.Sqlite;

/// <summary>Paths, fresh databases and started processes for the tests.</summary>
public static class TestSupport
{
    public static readonly string Root = FindRoot();
    public static readonly string Temp = Path.Combine(Path.GetTempPath(), "backend-tests");

    private static string FindRoot()
    {
        string vDir = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(vDir, "Backend.csproj")))
        {
            vDir = Path.GetDirectoryName(vDir.TrimEnd('/'));
        }
        return vDir;
    }

    /// <summary>A new data file made from the schema, then the given SQL; returns its Jet connection string.</summary>
    public static string NewDatabase(string vName, string vSql = "")
    {
        return NewDatabaseAt(Path.Combine(Temp, "db", vName + ".mdb"), vSql);
    }

    public static string NewDatabaseAt(string vFile, string vSql)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(vFile));
        File.Delete(vFile);
        using (SqliteConnection vConnection = new SqliteConnection("Data Source=" + vFile))
        {
            vConnection.Open();
            new SqliteCommand(File.ReadAllText(Path.Combine(Root, "src/App_Data/schema.sql")) + vSql, vConnection).ExecuteNonQuery();
        }
        return "Provider=Microsoft.Jet.OLEDB.4.0;Jet OLEDB:Database Password=PASS;Data Source=" + vFile;
    }

    /// <summary>ClsDataManage, loaded, on a new data file (schema, seed, then the given SQL).</summary>
    public static ClsDataManage NewDataManage(string vName, string vSql = "")
    {
        return OpenDataManage(NewDatabase(vName, vSql));
    }

    /// <summary>ClsDataManage, loaded, on the data file of the connection string.</summary>
    public static ClsDataManage OpenDataManage(string vSqlConn)
    {
        ClsDataManage vDataManage = new ClsDataManage("+8");
        vDataManage.SqlConn = vSqlConn;
        vDataManage.load();
        return vDataManage;
    }

    /// <summary>A date in the site's time zone (+8), minutes from now, as the schema stores it.</summary>
    public static string Now(int vMinutes)
    {
        return ClsGetNow.GetNowTimeZone("+8").AddMinutes(vMinutes).ToString("yyyy-MM-dd HH:mm:ss");
    }

    public static Process Run(string vFile, string vArguments)
    {
        ProcessStartInfo vInfo = new ProcessStartInfo(vFile, vArguments);
        vInfo.UseShellExecute = false;
        vInfo.WorkingDirectory = Root;
        return Process.Start(vInfo);
    }

    public static void WaitForPort(int vPort)
    {
        for (int i = 0; i < 100; i++)
        {
            try
            {
                new TcpClient("127.0.0.1", vPort).Close();
                return;
            }
            catch (SocketException)
            {
                Thread.Sleep(100);
            }
        }
        throw new TimeoutException("port " + vPort);
    }

    /// <summary>Waits until the text holds the part; returns the text.</summary>
    public static string WaitFor(Func<string> vText, string vPart, int vSeconds)
    {
        string vNow = vText();
        for (int i = 0; i < vSeconds && !vNow.Contains(vPart); i++)
        {
            Thread.Sleep(1000);
            vNow = vText();
        }
        return vNow;
    }
}

/// <summary>A copy of the site (src/) with its own data, settings and port, started by start.sh.</summary>
public sealed class TestSite : IDisposable
{
    public readonly string Dir;
    public readonly int Port;

    /// <summary>The site's data file is made from the schema, then the given SQL.</summary>
    public TestSite(string vName, int vPort, string vSql, params string[] vSettings)
    {
        Dir = Path.Combine(TestSupport.Temp, vName);
        Port = vPort;
        string vSrc = Path.Combine(TestSupport.Root, "src");
        if (Directory.Exists(Dir))
        {
            Directory.Delete(Dir, true);
        }
        Directory.CreateDirectory(Path.Combine(Dir, "App_Data"));
        Directory.CreateDirectory(Path.Combine(Dir, "bin"));
        foreach (string vFile in new[] { "Global.asax", "WebXmlDataUpdate.asmx", "App_Data/schema.sql", "App_Data/WebDatabase.xml.conifg" })
        {
            File.Copy(Path.Combine(vSrc, vFile), Path.Combine(Dir, vFile));
        }
        foreach (string vFile in Directory.GetFiles(Path.Combine(vSrc, "bin")))
        {
            File.Copy(vFile, Path.Combine(Dir, "bin", Path.GetFileName(vFile)));
        }
        // Settings given as key=value replace the site's own.
        XDocument vConfig = XDocument.Load(Path.Combine(vSrc, "Web.config"));
        foreach (string vSetting in vSettings)
        {
            string vKey = vSetting.Substring(0, vSetting.IndexOf('='));
            vConfig.Descendants("add").First(e => (string)e.Attribute("key") == vKey).SetAttributeValue("value", vSetting.Substring(vKey.Length + 1));
        }
        vConfig.Save(Path.Combine(Dir, "Web.config"));
        TestSupport.NewDatabaseAt(DataFile, vSql);

        Process vStart = TestSupport.Run(Path.Combine(TestSupport.Root, "start.sh"), Dir + " " + Port + " " + (Port + 1000));
        vStart.WaitForExit();
        if (vStart.ExitCode != 0)
        {
            throw new Exception("start.sh failed for " + Dir);
        }
    }

    public string Url
    {
        get { return "http://127.0.0.1:" + Port + "/"; }
    }

    public string DataFile
    {
        get { return Path.Combine(Dir, "App_Data", "Data.mdb"); }
    }

    /// <summary>Calls a method of the site's WebXmlDataUpdate.asmx by HTTP POST; returns its answer's text.</summary>
    public string Call(string vMethod)
    {
        WebClient vClient = new WebClient();
        vClient.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
        return XElement.Parse(vClient.UploadString(Url + "WebXmlDataUpdate.asmx/" + vMethod, "")).Value;
    }

    /// <summary>The SOAP calls the site has answered.</summary>
    public int SoapCalls()
    {
        return File.ReadAllLines("/tmp/backend-" + Port + "/nginx-access.log").Count(l => l.Contains("\"POST /WebXmlDataUpdate.asmx HTTP"));
    }

    public string EventLog()
    {
        return string.Concat(Directory.GetFiles(Path.Combine(Dir, "App_Data"), "EventLog*.txt").OrderBy(f => f).Select(File.ReadAllText));
    }

    public void Dispose()
    {
        TestSupport.Run(Path.Combine(TestSupport.Root, "start.sh"), "--stop " + Port).WaitForExit();
    }
}

/// <summary>The result pages' stand-in (stubs/result_pages.py), serving the given draws.</summary>
public sealed class ResultPages : IDisposable
{
    public const int Port = 8199;
    private readonly Process mProcess;

    public ResultPages(string vArguments)
    {
        mProcess = TestSupport.Run("python3", "stubs/result_pages.py " + Port + " " + vArguments);
        TestSupport.WaitForPort(Port);
    }

    public static string Url(string vGame)
    {
        return "http://127.0.0.1:" + Port + "/" + vGame;
    }

    public void Dispose()
    {
        mProcess.Kill();
        mProcess.WaitForExit();
    }
}

/// <summary>
/// A page as ASP.NET hands it to the code: the named controls, and the context of a request with a
/// session (id "s1"); what the code writes to Response lands in Output.
/// </summary>
public class TestPage : Page
{
    public readonly StringWriter Output = new StringWriter();

    public TestPage(params Control[] vControls)
    {
        foreach (Control vControl in vControls)
        {
            Controls.Add(vControl);
        }
        HttpContext vContext = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(Output));
        SessionStateUtility.AddHttpSessionStateToContext(vContext, new HttpSessionStateContainer("s1", new SessionStateItemCollection(),
            new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
        typeof(Page).GetMethod("SetContext", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this, new object[] { vContext });
    }
}
