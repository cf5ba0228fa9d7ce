using System;
using System.IO;
using Xunit;

/// <summary>
/// This site (A) and the outside instance (B), each a copy of the site; A's data file is larger
/// than one 100 KB chunk. Z answers ConnectionTest with an error (its TimeZone is not a number).
/// </summary>
public sealed class SyncFixture : IDisposable
{
    public readonly TestSite A = new TestSite("sync-a", 8192,
        "UPDATE CoSystem SET CoAgreement = (WITH RECURSIVE n(x) AS (SELECT 1 UNION ALL SELECT x + 1 FROM n WHERE x < 30000) SELECT group_concat(hex(randomblob(5)), '') FROM n);",
        "TimerThreadingExecuteTask=0", "WebReference.WebXmlDataUpdate=http://127.0.0.1:8193/WebXmlDataUpdate.asmx");
    public readonly TestSite B = new TestSite("sync-b", 8193, "", "TimerThreadingExecuteTask=0");
    public readonly TestSite Z = new TestSite("sync-z", 8194, "", "TimerThreadingExecuteTask=0", "TimeZone=x");

    public void Dispose()
    {
        A.Dispose();
        B.Dispose();
        Z.Dispose();
    }
}

/// <summary>Sync with the outside instance.</summary>
public class SyncTests : IClassFixture<SyncFixture>
{
    private readonly SyncFixture mSites;

    public SyncTests(SyncFixture vSites)
    {
        mSites = vSites;
    }

    private static void Change(TestSite vSite, string vSql)
    {
        ClsDataManage vDataManage = TestSupport.OpenDataManage("Data Source=" + vSite.DataFile);
        vDataManage.ExecuteDataUpdate(vSql);
        vDataManage.Unload();
    }

    /// <summary>The receiving permission in a site's App_Data, set through the sync's own calls.</summary>
    private static void AllowGet(TestSite vSite, long vGetAllow)
    {
        WebXmlDataUpdate vXml = new WebXmlDataUpdate();
        vXml.PathDatabase = Path.Combine(vSite.Dir, "App_Data");
        vXml.TimeZone = "+8";
        Assert.True(vXml.XmlOpen());
        Assert.True(vXml.XmlSave_SysUserSetup(0, 1, vGetAllow, "a01", TestSupport.Now(0)));
        Assert.True(vXml.XmlSave());
        Assert.True(vXml.XmlClose());
    }

    [Fact]
    public void Push_LeavesTheOutsideFileEqual_ThenSendsOnlyChangedChunks()
    {
        Assert.Equal("true", mSites.A.Call("XmlDatabaseSend_Test"));
        Assert.Equal(File.ReadAllBytes(mSites.A.DataFile), File.ReadAllBytes(mSites.B.DataFile));
        Assert.Contains("获取外网同步更新数据库完成!", mSites.B.EventLog());
        int vFirstPush = mSites.B.SoapCalls();

        Change(mSites.A, "UPDATE SystemUsers SET xynd = 12345");
        Assert.Equal("true", mSites.A.Call("XmlDatabaseSend_Test"));
        Assert.Equal(File.ReadAllBytes(mSites.A.DataFile), File.ReadAllBytes(mSites.B.DataFile));
        // ConnectionTest, the changed chunks, the merge: fewer calls than the first push's.
        Assert.InRange(mSites.B.SoapCalls() - vFirstPush, 3, vFirstPush - 1);
    }

    [Fact]
    public void ConnectionTest_AllowedRefusedOrError_AndARefusedSendLeavesTheOutsideAsItWas()
    {
        Assert.Equal("1", mSites.B.Call("ConnectionTest"));
        Assert.Equal("0", mSites.Z.Call("ConnectionTest"));
        AllowGet(mSites.B, 0);
        try
        {
            Assert.Equal("2", mSites.B.Call("ConnectionTest"));
            byte[] vOutside = File.ReadAllBytes(mSites.B.DataFile);
            Change(mSites.A, "UPDATE SystemUsers SET xynd = 777");
            Assert.Equal("false", mSites.A.Call("XmlDatabaseSend_Test"));
            Assert.Contains("远程连接测试失败!", mSites.A.EventLog());
            Assert.Equal(vOutside, File.ReadAllBytes(mSites.B.DataFile));
        }
        finally
        {
            AllowGet(mSites.B, 1);
        }

        // The outside's data file missing: its merge fails, and so does the send.
        File.Move(mSites.B.DataFile, mSites.B.DataFile + ".away");
        try
        {
            Change(mSites.A, "UPDATE SystemUsers SET xynd = 778");
            Assert.Equal("false", mSites.A.Call("XmlDatabaseSend_Test"));
            Assert.Contains("获取外网同步更新数据库失败!", mSites.B.EventLog());
        }
        finally
        {
            File.Move(mSites.B.DataFile + ".away", mSites.B.DataFile);
        }
        // The chunks count as sent: the next change brings the outside up to date.
        Change(mSites.A, "UPDATE SystemUsers SET xynd = 779");
        Assert.Equal("true", mSites.A.Call("XmlDatabaseSend_Test"));
        Assert.Equal(File.ReadAllBytes(mSites.A.DataFile), File.ReadAllBytes(mSites.B.DataFile));
    }

    /// <summary>A new folder for this side of a pull, with the chunk records that ship with the site.</summary>
    private static string PullDir(string vName)
    {
        string vDir = Path.Combine(TestSupport.Temp, vName);
        if (Directory.Exists(vDir))
        {
            Directory.Delete(vDir, true);
        }
        Directory.CreateDirectory(vDir);
        File.Copy(Path.Combine(TestSupport.Root, "src/App_Data/WebDatabase.xml.conifg"), Path.Combine(vDir, "WebDatabase.xml.conifg"));
        return vDir;
    }

    [Fact]
    public void Pull_FetchesTheOutsideFileChunkByChunk_AndMergesIt()
    {
        // This side stands for a site whose data file is the schema's alone; the outside is A.
        string vDir = PullDir("pull");
        string vFile = Path.Combine(vDir, "Data.mdb");
        TestSupport.NewDatabaseAt(vFile, "");

        Assert.True(new WebXmlDataUpdate().XmlDatabaseGet(vFile, vDir, "+8"));
        Assert.Equal(File.ReadAllBytes(mSites.A.DataFile), File.ReadAllBytes(vFile));
        Assert.Contains("外网下载更新数据库完成", File.ReadAllText(Directory.GetFiles(vDir, "EventLog*")[0]));

        // This side's data file missing: the merge fails, and the pull says so.
        vDir = PullDir("pull-absent");
        Assert.False(new WebXmlDataUpdate().XmlDatabaseGet(Path.Combine(vDir, "Data.mdb"), vDir, "+8"));
        Assert.Contains("外网下载更新数据库失败", File.ReadAllText(Directory.GetFiles(vDir, "EventLog*")[0]));
    }
}
