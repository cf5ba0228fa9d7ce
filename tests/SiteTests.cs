using System;
using System.Linq;
using Xunit;

/// <summary>The site under its host, with the result pages' stand-in serving the seed periods' draws.</summary>
public sealed class SiteFixture : IDisposable
{
    public readonly ResultPages Pages = new ResultPages("--d3 2026001:407 --p3 2026002:955");
    // A bet on each game of C01; its Tm numbers are stored, as the operator enters them, and the P3
    // page shows another period. C02's D3 betting is still open; C03's D3 period is settled.
    public readonly TestSite Site = new TestSite("start", 8191,
        "INSERT INTO CoSystem (CoNo, D3AutoWin) VALUES ('C02', 1), ('C03', 1);" +
        "INSERT INTO D3NoWin (CoNo, TmWinNo, tmwinend, WinState) VALUES ('C02', 2026001, '" + TestSupport.Now(10) + "', 0), ('C03', 2026001, '2026-01-01 20:00:00', 2);" +
        "INSERT INTO D3Win (cono, UserId, tmDateNo, TmTypeId, TmNoValue, tmno, tmnoMemo, tmje, TmTypePl, tmnouser, UserLevel, RateMoney) VALUES ('C01', 'm01', 2026001, 4, '407', 'z', 'z', 100, 900, 0, 4, 1);" +
        "INSERT INTO P3Win (cono, UserId, tmDateNo, TmTypeId, TmNoValue, tmno, tmnoMemo, tmje, TmTypePl, tmnouser, UserLevel, RateMoney) VALUES ('C01', 'm01', 2026001, 4, '407', 'z', 'z', 100, 900, 0, 4, 1);" +
        "INSERT INTO tmWin (cono, UserId, tmDateNo, TmTypeId, TmNoValue, tmno, tmnoMemo, tmje, TmTypePl, tmnouser, UserLevel, RateMoney) VALUES ('C01', 'm01', 2026001, 1, '12', 'z', 'z', 100, 40, 0, 4, 1);" +
        "UPDATE TmNoWin SET TmZma = '01', TmZmb = '02', TmZmc = '13', TmZmd = '25', TmZme = '30', TmZmf = '44', TmZm = '12';",
        "D3WinUrl=" + ResultPages.Url("d3"), "P3WinUrl=" + ResultPages.Url("p3"),
        "XmlDataUpdate=1", "WebReference.WebXmlDataUpdate=http://127.0.0.1:8196/WebXmlDataUpdate.asmx");
    // The outside instance that the timer pushes the data file to.
    public readonly TestSite Outside = new TestSite("outside", 8196, "", "TimerThreadingExecuteTask=0");

    public void Dispose()
    {
        Outside.Dispose();
        Site.Dispose();
        Pages.Dispose();
    }
}

/// <summary>The start, the companies read, and the timer's automatic draw and push.</summary>
public class SiteTests : IClassFixture<SiteFixture>
{
    private readonly TestSite mSite;
    private readonly TestSite mOutside;

    public SiteTests(SiteFixture vFixture)
    {
        mSite = vFixture.Site;
        mOutside = vFixture.Outside;
    }

    [Fact]
    public void Start_LogsStart_ThenTheTimerTicksWithoutError()
    {
        Assert.Contains("应用程序开始!", mSite.EventLog());
        // The first tick comes 30 seconds after the start.
        string vLog = TestSupport.WaitFor(mSite.EventLog, "定时启动", 60);
        Assert.Contains("定时启动", vLog);
        Assert.DoesNotContain("定时错误", vLog);
    }

    [Fact]
    public void Tick_DrawsEndedPeriods_StoringTheDigitsOfTheirPeriodsPage()
    {
        string vLog = TestSupport.WaitFor(mSite.EventLog, "自动开奖派彩完成:C01-D3-2026001", 60);
        Assert.Contains("自动开奖派彩完成:C01-Tm-2026001", vLog);
        System.Threading.Thread.Sleep(1000);
        ClsDataManage vDataManage = TestSupport.OpenDataManage("Data Source=" + mSite.DataFile);
        Assert.Equal("C01:407:2 C02:-:0 C03:-:2", vDataManage.ExecuteData_Scalar("SELECT group_concat(CoNo || ':' || coalesce(TmZma || TmZmb || TmZmc, '-') || ':' || WinState, ' ') FROM D3NoWin"));
        Assert.Equal("2:89900:auto", vDataManage.ExecuteData_Scalar("SELECT tmwin || ':' || tmwinje || ':' || ManageId FROM D3WinManage"));
        Assert.Equal("-:0", vDataManage.ExecuteData_Scalar("SELECT coalesce(TmZma, '-') || ':' || WinState FROM P3NoWin"));
        Assert.Equal("2:3900:2", vDataManage.ExecuteData_Scalar("SELECT tmwin || ':' || tmwinje || ':' || (SELECT WinState FROM TmNoWin) FROM tmWinManage"));
        vDataManage.Unload();
    }

    [Fact]
    public void Tick_PushesTheDataFileToTheOutsideInstance()
    {
        Assert.Contains("获取外网同步更新数据库完成!", TestSupport.WaitFor(mOutside.EventLog, "获取外网同步更新数据库完成!", 60));
        Assert.Contains("外网数据同步启动!", mSite.EventLog());
        Assert.Contains("本地数据同步到外网完成!", TestSupport.WaitFor(mSite.EventLog, "本地数据同步到外网完成!", 10));
    }
}

/// <summary>The end of the application.</summary>
public class EndTests
{
    [Fact]
    public void Recycle_LogsTheEnd_ThenStartsAgain()
    {
        using (TestSite vSite = new TestSite("end", 8195, ""))
        {
            System.IO.File.SetLastWriteTime(System.IO.Path.Combine(vSite.Dir, "Web.config"), DateTime.Now);
            string vLog = "";
            for (int i = 0; i < 30 && !vLog.Contains("应用程序结束\t"); i++)
            {
                System.Threading.Thread.Sleep(1000);
                try
                {
                    // A request starts the application again once it has ended.
                    vSite.Call("ConnectionTest");
                }
                catch (System.Net.WebException)
                {
                }
                vLog = vSite.EventLog();
            }
            Assert.Matches("^应用程序开始!\t.*\n应用程序结束\t.*\n应用程序开始!\t", vLog);
        }
    }
}

/// <summary>Setting one key of the site's Web.config from a page.</summary>
public class SettingsTests
{
    [Fact]
    public void SetConfig_WritesTheKeysValue_AndFailsForAKeyThatIsNotThere()
    {
        using (TestSite vSite = new TestSite("settings", 8198, ""))
        {
            // The site's pages are not part of the project: a page of one line calls it.
            System.IO.File.WriteAllText(System.IO.Path.Combine(vSite.Dir, "SetConfig.aspx"),
                "<%@ Page Language=\"C#\" %><%= Global.SetConfig(Request.QueryString[\"key\"], Request.QueryString[\"value\"]) %>");
            string vConfigFile = System.IO.Path.Combine(vSite.Dir, "Web.config");
            System.Net.WebClient vClient = new System.Net.WebClient();
            Assert.Equal("True", vClient.DownloadString(vSite.Url + "SetConfig.aspx?key=PageRowNumber&value=33"));
            Assert.Equal("33", (string)System.Xml.Linq.XDocument.Load(vConfigFile).Descendants("add").First(e => (string)e.Attribute("key") == "PageRowNumber").Attribute("value"));

            string vConfig = System.IO.File.ReadAllText(vConfigFile);
            Assert.Equal("False", vClient.DownloadString(vSite.Url + "SetConfig.aspx?key=NoSuchKey&value=1"));
            Assert.Equal(vConfig, System.IO.File.ReadAllText(vConfigFile));
        }
    }
}
