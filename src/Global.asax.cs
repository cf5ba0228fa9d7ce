/*
 * Sets up the web application at start: it copies appSettings values into Application state,
 * builds the database connection string, loads the CoNo table once through SystemItemClass and,
 * when enabled, starts a one-minute timer. Each timer tick, guarded by mTimerLock, logs a start
 * line. When XmlDataUpdate is 1, every sixth tick also launches a separate thread that runs the
 * XML data sync. Each tick then calls GetWinPlay for every CoNo row and game that both the
 * SysTm3DP3 setting and the row enable. Application_End stops the timer and logs the end, and all
 * logging goes to SystemLog's daily files under the data directory, in the configured time zone.
 */
using System;
using System.Configuration;
using System.Threading;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Configuration;
using System.IO;
using System.Collections.Specialized;
using System.Net.Mail;

public class Global : System.Web.HttpApplication
{

    public static ManualResetEvent allDone = new ManualResetEvent(false);

    public System.Threading.Timer mTimerThreading;

    public int mTimerSplitLong_DataUpdate_c = 5;
    /// <summary>
    /// Tick counter for the data sync: a thread starts when it is 0, and it is reset after reaching
    /// mTimerSplitLong_DataUpdate_c, so with 5 the sync runs on ticks 1, 7, 13 and so on.
    /// </summary>
    public int mTimerSplitLong_DataUpdate = 0;

    //时间分频参数（分钟）
    public int mTimerSplitLong_AutoOpen_c = 1;
    public int mTimerSplitLong_AutoOpen = 0;

    //游戏机台
    public string[,] mCoNoInfo;

    //定时工作一次只执行一个
    private readonly object mTimerLock = new object();

    public Global()
    {
        InitializeComponent();
    }

    protected void Application_Start(Object sender, EventArgs e)
    {
        NameValueCollection vNameValueCollection = WebConfigurationManager.AppSettings;

        ClsEncrypt vClsEncrypt = new ClsEncrypt();
        string vActionDecrypt;

        // Indexing a missing appSettings key gives null, so DP, MySqlConn and
        // TimerThreadingExecuteTask must exist or Application_Start throws; the decrypted text
        // replaces the six-asterisk marker in MySqlConn.
        vActionDecrypt = vClsEncrypt.DecryptorFromNum(vNameValueCollection["DP"].ToString(), "01234567", "1");
        Application["SqlConn"] = vNameValueCollection["MySqlConn"].ToString().Replace("******", vActionDecrypt);

        //作用是防止翻查页过多。
        Application["MyShowPageRowNumber"] = vNameValueCollection["PageRowNumber"];
        Application["UserShowPageRowNumber"] = vNameValueCollection["PageRowNumberUser"];
        Application["PageRowNumberList"] = vNameValueCollection["PageRowNumberList"];

        Application["ExclusiveModeUse"] = vNameValueCollection["ExclusiveModeUse"];
        Application["SystemDemoMode"] = vNameValueCollection["SystemDemoMode"];
        Application["SystemChipSpeed"] = vNameValueCollection["SystemChipSpeed"];

        Application["SysTm3DP3"] = vNameValueCollection["SysTm3DP3"];
        Application["TimeZone"] = vNameValueCollection["TimeZone"];

        string vManageLogout = vNameValueCollection["ManageLogout"];
        if (string.IsNullOrEmpty(vManageLogout))
        {
            Application["ManageLogoutUrl"] = "../Mapp/MainLogout.aspx";
        }
        else
        {
            Application["ManageLogoutUrl"] = vManageLogout;
        }

        Application["UserLogoutUrl"] = "../app/logout.aspx";


        Application["MyFilePath"] = System.Web.HttpRuntime.AppDomainAppPath;

        string MyDataFilePath = vNameValueCollection["DataFile"];
        // A leading backslash is stripped and the rest used as given; any other value is taken
        // relative to the application root, e.g. App_Data\db.mdb becomes the root path plus
        // App_Data\db.mdb. An empty or missing DataFile makes this line throw.
        if (MyDataFilePath.Substring(0, 1) == "\\")
        {
            MyDataFilePath = MyDataFilePath.Substring(1);
        }
        else
        {
            MyDataFilePath = Application["MyFilePath"].ToString() + MyDataFilePath;
        }

        Application["MyDataPath"] = Path.GetDirectoryName(MyDataFilePath);
        Application["MyDataFile"] = MyDataFilePath;
        // The data file path is appended to the end of SqlConn, so that setting must end with the
        // key that takes the file name.
        Application["MySqlConn"] = Application["SqlConn"].ToString() + MyDataFilePath;

        Application["XmlDataUpdate"] = vNameValueCollection["XmlDataUpdate"];

        //在Applioction_Start事件中对Applioction添加一个新的属性，便于记录当前在线人
        //用于统计在线人数，此项可以在每次打开一个新页的时候从数据库里“count（*）”一下，
        //但这样的话，负荷要重大很多，毕竟在Applieation中添加一个属性的代价是很小的，所以做了这种做法。

        //此项是记录访问人数的，在此首次设置为0

        Application["guestcounter"] = 0;
        Application["CurrentGuest"] = 0;

        SystemLog.EventLogAdd(Application["MyDataPath"].ToString(), Application["TimeZone"].ToString(), "应用程序开始!");

        System.Threading.TimerCallback vTimerCallback;

        SystemItemClass vSystemItemClass = new SystemItemClass();
        vSystemItemClass.SqlConn = Application["MySqlConn"].ToString();
        vSystemItemClass.load();
        // The CoNo table is read only here, so later changes to it reach the timer only after a
        // restart.
        mCoNoInfo = vSystemItemClass.GetCoNoInfo();
        vSystemItemClass.Unload();

        if (vNameValueCollection["TimerThreadingExecuteTask"].ToString() == "1")
        {
            //定时启动
            vTimerCallback = new System.Threading.TimerCallback(ExecuteTask);
            // First tick after 30 seconds, then every 60 seconds. The callback runs on a
            // thread-pool thread; a tick that comes while the last one still runs waits for it.
            mTimerThreading = new System.Threading.Timer(vTimerCallback, null, 30000, 60000);
        }
    }

    private void Timer1_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
    {
    }

    /// <summary>
    /// Only updates a key that already exists; a missing key, or no write access to web.config,
    /// ends in the catch and returns false. Saving web.config makes ASP.NET restart the
    /// application, which runs Application_Start again.
    /// </summary>
    public static bool SetConfig(string key, string value)
    {
        try
        {
            System.Configuration.Configuration webConfigApp = WebConfigurationManager.OpenWebConfiguration("~");
            webConfigApp.AppSettings.Settings[key].Value = value;
            webConfigApp.Save();
            return true;
        }
        catch
        {
            return false;
        }
    }

    //数据更新线程处理程序
    public static void ThreadProcDataUpdate(Object vValue)
    {
        // Expects the three-element array built by ExecuteTask, holding the data file, the data
        // directory and the time zone in that order.
        string[] vString = (string[])vValue;
        string vMyDataFile = vString[0].ToString();
        string vMyDataPath = vString[1].ToString();
        string vTimeZone = vString[2].ToString();

        try
        {
            SystemLog.EventLogAdd(vMyDataPath, vTimeZone, "外网数据同步启动!");

            //初始化XmlData
            bool vResult;
            WebXmlDataUpdate vXmlDataUpdate = new WebXmlDataUpdate();

            vXmlDataUpdate.PathFileNameDatabase = vMyDataFile;
            vXmlDataUpdate.PathDatabase = vMyDataPath;
            vXmlDataUpdate.TimeZone = vTimeZone;

            vResult = vXmlDataUpdate.XmlOpen();
            // A failed XmlOpen is only logged; the send below still runs.
            if (!vResult)
            {
                SystemLog.EventLogAdd(vMyDataPath, vTimeZone, "XmlOpen 失败!");
            }

            //Xml数据发送
            vResult = vXmlDataUpdate.XmlDatabaseSend();

            if (!vResult)
            {
                SystemLog.EventLogAdd(vMyDataPath, vTimeZone, "外网数据同步失败!");
            }
            vXmlDataUpdate.XmlClose();
        }
        catch (Exception)
        {
            SystemLog.EventLogAdd(vMyDataPath, vTimeZone, "Error:线程.数据同步");
        }

    }

    /// <summary>
    /// 定时调用程序
    /// </summary>
    /// <param name="Msg"></param>
    protected void ExecuteTask(Object Msg)
    {

        // The lock is taken before the try, so the finally only releases a lock that is actually
        // held; with one tick at a time, the counters below need no further locking.
        Monitor.Enter(mTimerLock);
        try
        {
            string[] mString = new string[3];
            mString[0] = Application["MyDataFile"].ToString();
            mString[1] = Application["MyDataPath"].ToString();
            mString[2] = Application["TimeZone"].ToString();

            //检查定时工作
            SystemLog.EventLogAdd(mString[1], mString[2], "定时启动");

            if (Application["XmlDataUpdate"].ToString() == "1")
            {
                //外网数据同步开启

                if (mTimerSplitLong_DataUpdate == 0)
                {
                    mTimerSplitLong_DataUpdate = 0;

                    // The sync runs on its own thread outside mTimerLock, so it may still be
                    // running during later ticks and overlap a sync started six ticks later.
                    Thread vThread = new Thread(new ParameterizedThreadStart(ThreadProcDataUpdate));
                    vThread.Start(mString);
                    ++mTimerSplitLong_DataUpdate;
                }
                else if (mTimerSplitLong_DataUpdate == mTimerSplitLong_DataUpdate_c)
                {
                    mTimerSplitLong_DataUpdate = 0;
                }
                else
                {
                    ++mTimerSplitLong_DataUpdate;
                }
            }

            // With mTimerSplitLong_AutoOpen_c at 1, this counter alternates 1, 0, 1, 0 on
            // successive ticks.
            if (mTimerSplitLong_AutoOpen == mTimerSplitLong_AutoOpen_c)
            {
                //正常自动开奖
                mTimerSplitLong_AutoOpen = 0;
            }
            else
            {
                ++mTimerSplitLong_AutoOpen;
            }

            SystemItemClass vSystemItemClass = new SystemItemClass();
            vSystemItemClass.SqlConn = Application["MySqlConn"].ToString();

            vSystemItemClass.load();
            try
            {
                //系统选择Tm3DP3开奖
                string SysTm3DP3 = Application["SysTm3DP3"].ToString();
                // SysTm3DP3 holds one flag character per game in the order Tm, D3, P3, so 101
                // enables Tm and P3; a row's columns 1 to 3 carry the same games' flags, and both
                // must be 1. A setting shorter than three characters throws here and ends in the
                // timer's error log.
                for (int i = 0; i < mCoNoInfo.GetLength(0); i++)
                {
                    if (SysTm3DP3.Substring(0, 1) == "1" && mCoNoInfo[i, 1] == "1")
                    {
                        vSystemItemClass.GetWinPlay(mCoNoInfo[i, 0], "Tm", mCoNoInfo[i, 1]);
                    }
                    if (SysTm3DP3.Substring(1, 1) == "1" && mCoNoInfo[i, 2] == "1")
                    {
                        vSystemItemClass.GetWinPlay(mCoNoInfo[i, 0], "D3", mCoNoInfo[i, 2]);
                    }
                    if (SysTm3DP3.Substring(2, 1) == "1" && mCoNoInfo[i, 3] == "1")
                    {
                        vSystemItemClass.GetWinPlay(mCoNoInfo[i, 0], "P3", mCoNoInfo[i, 3]);
                    }
                }
            }
            finally
            {
                // Runs even when a GetWinPlay call throws, before the outer catch logs the error.
                vSystemItemClass.Unload();
            }

        }
        catch (Exception)
        {
            SystemLog.EventLogAdd(Application["MyDataPath"].ToString(), Application["TimeZone"].ToString(), "定时错误");
        }
        finally
        {
            Monitor.Exit(mTimerLock);
        }
    }


    protected void Session_Start(Object sender, EventArgs e)
    {

    }

    protected void Application_BeginRequest(Object sender, EventArgs e)
    {

    }

    protected void Application_EndRequest(Object sender, EventArgs e)
    {

    }

    protected void Application_AuthenticateRequest(Object sender, EventArgs e)
    {

    }

    protected void Application_Error(Object sender, EventArgs e)
    {

    }

    protected void Session_End(Object sender, EventArgs e)
    {

    }

    protected void Application_End(Object sender, EventArgs e)
    {
        // The timer stays null when TimerThreadingExecuteTask was not 1.
        if (mTimerThreading != null)
        {
            mTimerThreading.Dispose();
        }

        RecordEndReason();
    }

    protected void RecordEndReason()
    {
        SystemLog.EventLogAdd(Application["MyDataPath"].ToString(), Application["TimeZone"].ToString(), "应用程序结束");
    }

    #region Web Form Designer generated code
    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改
    /// 此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
    }
    #endregion
}
