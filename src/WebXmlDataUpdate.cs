using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;

/// <summary>
/// Exposed as a web service, the same class also acts as the client of a peer instance through the
/// WebReference.WebXmlDataUpdate proxy, so each sync step has a local half here and a remote half
/// called by the same method name.
/// </summary>
[System.Web.Services.WebServiceBinding(ConformsTo = System.Web.Services.WsiProfiles.BasicProfile1_1)]
[System.Web.Services.WebService(Namespace = "http://DatabaseSynchronous/")]
public class WebXmlDataUpdate : System.Web.Services.WebService
{
    public WebXmlDataUpdate()
    {
    }

    /// <summary>
    /// Full path of the data file that SplitFileToXml() reads, so it must be set before
    /// XmlDatabaseSend runs.
    /// </summary>
    private string mPathFileNameDatabase;
    /// <summary>
    /// Folder holding the descriptor XML; XmlOpen and XmlSave join it with mFileNameWebXml using a
    /// backslash.
    /// </summary>
    private string mPathDatabase;
    /// <summary>
    /// Time zone string handed to ClsGetNow for timestamps and to SystemLog with every log entry.
    /// </summary>
    private string mTimeZone;

    /// <summary>
    /// Plain accessors over the fields, which let a caller prepare an instance for XmlOpen and
    /// XmlDatabaseSend without Application state.
    /// </summary>
    public string PathDatabase
    {
        get { return mPathDatabase; }
        set { mPathDatabase = value; }
    }
    public string PathFileNameDatabase
    {
        get { return mPathFileNameDatabase; }
        set { mPathFileNameDatabase = value; }
    }
    public string TimeZone
    {
        get { return mTimeZone; }
        set { mTimeZone = value; }
    }

    /// <summary>
    /// Name of the descriptor XML file, joined with a backslash to whichever folder a method works
    /// in.
    /// </summary>
    const string mFileNameWebXml = "WebDatabase.xml.conifg";
    /// <summary>
    /// Working copy of the descriptor shared by XmlOpen, SplitFileToXml(), XmlDatabaseSend, XmlSave
    /// and the SysUserSetup methods; a failed XmlOpen leaves it null, after which XmlSave returns
    /// false and the others end in an exception.
    /// </summary>
    DataSet mDataSet = new DataSet();

    /// <summary>
    /// 数据库连接测试
    /// </summary>
    /// <returns></returns>
    [System.Web.Services.WebMethod]
    public Byte ConnectionTest()
    {
        // The fields are filled so that XmlRead_SysUserSetup and the catch block log to the
        // configured folder.
        mPathFileNameDatabase = Application["MyDataFile"].ToString();
        mPathDatabase = Application["MyDataPath"].ToString();
        mTimeZone = Application["TimeZone"].ToString();

        string vPathDatabase = Application["MyDataPath"].ToString();
        string vTimeZone = Application["TimeZone"].ToString();

        try
        {
            ClsGetNow tClsGetNow = new ClsGetNow(vTimeZone);

            //本地数据库描述文件
            string tDbPathFileName = vPathDatabase + "\\" + mFileNameWebXml;
            DataSet tDs = new DataSet();
            ReadXmlToDs(tDbPathFileName, out tDs);
            // XmlRead_SysUserSetup reads only mDataSet, so the freshly loaded descriptor is placed
            // there; if loading fails tDs is null, the read fails inside its own catch, GetAllow
            // stays 0 and this call returns 2.
            mDataSet = tDs;

            //允许访问权限验证
            Byte tSendAllow, tGetAllow;

            string tUserId, tUpdateTime;
            // Row 0 of TSysUserSetup holds the permissions; a missing row leaves both flags at 0.
            XmlRead_SysUserSetup(0, out tSendAllow, out tGetAllow, out tUserId, out tUpdateTime);

            // Return codes read by XmlDatabaseSend: 2 when receiving is switched off, 1 when it is
            // allowed, 0 after any exception.
            if (tGetAllow == 0)
            {
                SystemLog.EventLogAdd(vPathDatabase, vTimeZone, "不允许接收!" + tClsGetNow.GetUseingTimeMs().ToString());
                return 2;
            }

            //远程连接正常
            return 1;
        }
        catch (System.Exception eE)
        {
            SystemLog.EventLogAdd(mPathDatabase, mTimeZone, "Error:ConnectionTest-" + eE.Message.ToString());
            return 0;
        }
    }

    /// <summary>
    /// 数据库文件写入到文件数据库描述文档
    /// </summary>
    /// <returns></returns>
    [System.Web.Services.WebMethod]
    public bool DatabaseToXmlLoad()
    {
        ClsGetNow tClsGetNow = new ClsGetNow(Application["TimeZone"].ToString());
        // The two-argument overload loads its own copy of the descriptor from the data file's
        // folder and saves it itself, so no field has to be set; XmlDatabaseGet on the peer calls
        // this before downloading so that MaxIdWrite here covers the latest file content.
        if (SplitFileToXml(Application["MyDataFile"].ToString(), Application["TimeZone"].ToString()))
        {
            SystemLog.EventLogAdd(Application["MyDataPath"].ToString(), Application["TimeZone"].ToString(), "本地数据打包完成!准备被接收" + tClsGetNow.GetUseingTimeMs().ToString());
            return true;
        }
        else
        {
            SystemLog.EventLogAdd(Application["MyDataPath"].ToString(), Application["TimeZone"].ToString(), "本地数据打包失败!准备失败" + tClsGetNow.GetUseingTimeMs().ToString());
            return false;
        }
    }

    /// <summary>
    /// 测试控制台直接调用函数
    /// </summary>
    /// <returns></returns>
    [System.Web.Services.WebMethod]
    public bool XmlDatabaseSend_Test()
    {
        ClsGetNow tClsGetNow = new ClsGetNow(Application["TimeZone"].ToString());
        // Fields must be set before XmlOpen, which loads mDataSet from mPathDatabase, and before
        // XmlDatabaseSend, which works only on the fields.
        mPathFileNameDatabase = Application["MyDataFile"].ToString();
        mPathDatabase = Application["MyDataPath"].ToString();
        mTimeZone = Application["TimeZone"].ToString();
        XmlOpen();

        if (XmlDatabaseSend())
        {
            SystemLog.EventLogAdd(Application["MyDataPath"].ToString(), Application["TimeZone"].ToString(), "发送完成!" + tClsGetNow.GetUseingTimeMs().ToString());
            return true;
        }
        else
        {
            SystemLog.EventLogAdd(Application["MyDataPath"].ToString(), Application["TimeZone"].ToString(), "发送失败!" + tClsGetNow.GetUseingTimeMs().ToString());
            return false;
        }
    }

    /// <summary>
    /// 接收到发送端的数据片内容
    /// </summary>
    /// <param name="vFileContentRow"></param>
    /// <param name="vFileContentCol"></param>
    /// <param name="vMergeFileFromXml"></param>
    /// <returns></returns>
    [System.Web.Services.WebMethod]
    public bool XmlDatabaseReceiving(object[] vFileContentRow, string[] vFileContentCol, Boolean vMergeFileFromXml)
    {
        // The fields feed the logging inside XmlRead_SysUserSetup, while the v-prefixed copies
        // below are used for the work itself.
        mPathFileNameDatabase = Application["MyDataFile"].ToString();
        mPathDatabase = Application["MyDataPath"].ToString();
        mTimeZone = Application["TimeZone"].ToString();

        string vPathFileNameDatabase = Application["MyDataFile"].ToString();
        string vPathDatabase = Application["MyDataPath"].ToString();
        string vTimeZone = Application["TimeZone"].ToString();

        try
        {
            ClsGetNow tClsGetNow = new ClsGetNow(vTimeZone);

            //本地数据库描述文件
            string tDbPathFileName = vPathDatabase + "\\" + mFileNameWebXml;
            DataSet tDs = new DataSet();
            ReadXmlToDs(tDbPathFileName, out tDs);
            mDataSet = tDs;

            //允许访问权限验证
            Byte tSendAllow, tGetAllow;
            string tUserId, tUpdateTime;
            XmlRead_SysUserSetup(0, out tSendAllow, out tGetAllow, out tUserId, out tUpdateTime);

            // Refusal still returns true, so a sender counts each chunk as accepted and moves on;
            // only the log records that nothing was taken.
            if (tGetAllow == 0)
            {
                SystemLog.EventLogAdd(vPathDatabase, vTimeZone, "不允许接收!" + tClsGetNow.GetUseingTimeMs().ToString());
                return true;
            }

            DataTable tDtTDataFileContent = new DataTable();
            DataTable tDtTExampleSetup = new DataTable();
            tDtTDataFileContent = tDs.Tables["TDataFileContent"];
            tDtTExampleSetup = tDs.Tables["TExampleSetup"];

            // The sender calls this once per chunk with vMergeFileFromXml false, then once with
            // true and null arrays after all chunks have arrived.
            if (!vMergeFileFromXml)
            {
                //提取发送过来的数据片内容,写入描述文件
                tDtTExampleSetup.PrimaryKey = new DataColumn[] { tDtTExampleSetup.Columns["IndexId"] };
                DataRow tDr;
                tDr = tDtTExampleSetup.Rows.Find(0);
                long tMaxIdRead = 0;
                if (tDr != null)
                {
                    long.TryParse(tDr["MaxIdRead"].ToString(), out tMaxIdRead);
                }
                long tIndexId = 0;
                // Each value is found by its column name's position in vFileContentCol, so the
                // sender's column order need not match this table; a missing name gives index -1,
                // GetValue throws and the call returns false from the catch.
                tIndexId = long.Parse(vFileContentRow.GetValue(Array.IndexOf(vFileContentCol, "IndexId")).ToString());

                long tMaxId = 0;
                tMaxId = long.Parse(vFileContentRow.GetValue(Array.IndexOf(vFileContentCol, "MaxId")).ToString());

                string tUpdateTimes = vFileContentRow.GetValue(Array.IndexOf(vFileContentCol, "UpdateTime")).ToString();

                long tSize = long.Parse(vFileContentRow.GetValue(Array.IndexOf(vFileContentCol, "Size")).ToString());

                string tContent = vFileContentRow.GetValue(Array.IndexOf(vFileContentCol, "Content")).ToString();

                // The chunk is upserted by IndexId, then MaxIdRead is set one past the chunk's
                // version to record how far this side has received; a chunk with MaxId 8 leaves
                // MaxIdRead at 9.
                if (XmlSave_DataFileContent(tDtTDataFileContent, tIndexId, tMaxId, tUpdateTimes, tSize, tContent))
                {
                    tMaxIdRead = tMaxId + 1;
                    XmlSave_ExampleSetupRead(tDtTExampleSetup, 0, tMaxId + 1, ClsGetNow.GetNowTimeZone(vTimeZone).ToString("yyyy-MM-dd HH:mm:ss"));
                }
            }
            else
            {
                //合并数据库文件
                if (!MergeFileFromXml(vPathFileNameDatabase, tDtTDataFileContent))
                {
                    // A failed merge, for example when the data file does not exist, returns false
                    // to the sender, which logs that the chunks arrived but the rebuild failed.
                    SystemLog.EventLogAdd(vPathDatabase, vTimeZone, "获取外网同步更新数据库失败!" + tClsGetNow.GetUseingTimeMs().ToString());
                    return false;
                }
                SystemLog.EventLogAdd(vPathDatabase, vTimeZone, "获取外网同步更新数据库完成!" + tClsGetNow.GetUseingTimeMs().ToString());
            }

            ClsXmlWrite tClsXmlwrite = new ClsXmlWrite();
            // The whole descriptor, new chunk and counter included, is written back because every
            // call reloads it from disk; without this the next chunk would not see the previous
            // one.
            tClsXmlwrite.ExportDTToXml(tDs, tDbPathFileName, true);
            tDs.Dispose();
            return true;
        }
        catch (System.Exception eE)
        {
            SystemLog.EventLogAdd(vPathDatabase, vTimeZone, "Error:" + eE.Message.ToString());
            return false;
        }
    }
    /// <summary>
    /// 下载数据库
    /// </summary>
    /// <param name="vXmlGetId"></param>
    /// <returns></returns>
    [System.Web.Services.WebMethod]
    public DataTable XmlDatabaseDownload(Int64 vXmlGetId)
    {
        try
        {
            DataRow tContentRow = null;
            string tPathFileNameDatabase = Application["MyDataFile"].ToString();
            string tPathDatabase = Application["MyDataPath"].ToString();
            string tDbPathFileName = tPathDatabase + "\\" + mFileNameWebXml;

            DataSet tDs;
            // Only the descriptor on disk is read; XmlDatabaseGet calls DatabaseToXmlLoad on this
            // side first so that the file reflects the current data file.
            ReadXmlToDs(tDbPathFileName, out tDs);

            DataTable tDtTDataFileContent = new DataTable();
            DataTable tDtTExampleSetup = new DataTable();

            tDtTDataFileContent = tDs.Tables["TDataFileContent"];
            tDtTExampleSetup = tDs.Tables["TExampleSetup"];

            DataRow tExampleSetupRow;
            tDtTExampleSetup.PrimaryKey = new DataColumn[] { tDtTExampleSetup.Columns["IndexId"] };
            tExampleSetupRow = tDtTExampleSetup.Rows.Find(0);
            // MaxIdWrite is one past the newest version, so the versions that can exist lie below
            // it; with no row 0 it stays 0, the loop below never runs and an empty table is
            // returned.
            long tMaxIdWrite = 0;

            if (tExampleSetupRow != null)
            {
                tMaxIdWrite = long.Parse(tExampleSetupRow["MaxIdWrite"].ToString());
            }

            long i = vXmlGetId;
            // Keying by MaxId lets Find look up a version directly; every MaxId must be unique,
            // otherwise setting the key throws and the method returns null.
            tDtTDataFileContent.PrimaryKey = new DataColumn[] { tDtTDataFileContent.Columns["MaxId"] };

            // Scans versions upward from vXmlGetId and stops at the first that exists, since
            // setting i to tMaxIdWrite makes the i++ end the loop; with MaxIdWrite 5, vXmlGetId 2
            // and versions 0, 1, 3, 4 present, 2 misses and 3 is returned.
            for (; tMaxIdWrite > i; i++)
            {
                tContentRow = tDtTDataFileContent.Rows.Find(i);
                if (tContentRow != null)
                {
                    i = tMaxIdWrite;
                }
            }

            //可以直接调用另一个函数实现
            DataSet tSendDs = new DataSet();
            DataTable tSendDt = tSendDs.Tables.Add("TDatabaseContent");
            // The result is a schema copy of TDataFileContent holding at most one row, the chunk
            // found above, or no rows, which the caller reads as the end of data.
            tSendDt = tDtTDataFileContent.Clone();

            if (tContentRow != null)
            {
                tSendDt.Rows.Add(tContentRow.ItemArray);
            }

            return tSendDt;
        }
        catch (System.Exception eE)
        {
            // A null result tells XmlDatabaseGet to stop downloading.
            SystemLog.EventLogAdd(Application["MyDataPath"].ToString(), Application["TimeZone"].ToString(), "Error:XmlDatabaseDownload-" + eE.Message.ToString());
            return null;
        }
    }
    /// <summary>
    /// Returns a new, empty table named TDatabaseContent inside its own DataSet.
    /// </summary>
    DataTable SendDT(DataRow vDataRow)
    {
        DataSet tds = new DataSet();
        DataTable dtTDatabaseContent = tds.Tables.Add("TDatabaseContent");

        return dtTDatabaseContent;
    }

    /// <summary>
    /// 自动发送端远程功能的实现
    /// </summary>
    /// <returns></returns>
    public bool XmlDatabaseSend()
    {
        try
        {
            ClsGetNow tClsGetNow = new ClsGetNow(mTimeZone);

            //允许访问权限验证
            Byte tSendAllow, tGetAllow;

            string tUserId, tUpdateTime;
            // Permissions come from mDataSet, so XmlOpen must have run; with no row 0 SendAllow
            // stays 0 and nothing is sent.
            XmlRead_SysUserSetup(0, out tSendAllow, out tGetAllow, out tUserId, out tUpdateTime);

            // Sending switched off is reported as success, so callers see true without any data
            // having moved.
            if (tSendAllow == 0)
            {
                SystemLog.EventLogAdd(mPathDatabase, mTimeZone, "不允许发送!" + tClsGetNow.GetUseingTimeMs().ToString());
                return true;
            }

            // Brings mDataSet up to date with the data file, giving new version numbers to changed
            // chunks and saving the descriptor when anything changed.
            if (SplitFileToXml())
            {
                SystemLog.EventLogAdd(mPathDatabase, mTimeZone, "本地数据打包完成!准备发送" + tClsGetNow.GetUseingTimeMs().ToString());
            }
            else
            {
                SystemLog.EventLogAdd(mPathDatabase, mTimeZone, "本地数据打包失败!不能发送" + tClsGetNow.GetUseingTimeMs().ToString());
                return false;
            }

            // tDs is the same object as mDataSet, so the rows and counters just changed by
            // SplitFileToXml() are read here.
            DataSet tDs = mDataSet;
            DataTable tDtTDataFileContent = new DataTable();
            DataTable tDtTExampleSetup = new DataTable();
            tDtTDataFileContent = tDs.Tables["TDataFileContent"];
            tDtTExampleSetup = tDs.Tables["TExampleSetup"];

            DataRow tDr;
            tDtTExampleSetup.PrimaryKey = new DataColumn[] { tDtTExampleSetup.Columns["IndexId"] };
            tDr = tDtTExampleSetup.Rows.Find(0);
            // MaxIdRead is how far this side has already sent and MaxIdWrite is one past the
            // newest version, so versions MaxIdRead to MaxIdWrite minus 1 still need sending.
            long tMaxIdRead = 0, tMaxIdWrite = 0;

            if (tDr != null)
            {
                long.TryParse(tDr["MaxIdRead"].ToString(), out tMaxIdRead);
                long.TryParse(tDr["MaxIdWrite"].ToString(), out tMaxIdWrite);
            }

            //设定更新接口的WebService参数，
            WebReference.WebXmlDataUpdate tWebXmlDataUpdate = new WebReference.WebXmlDataUpdate();
            //清空发送列表

            if (tMaxIdRead == tMaxIdWrite)
            {
                // Equal counters mean nothing new, and the method returns before contacting the
                // peer.
                tDs.Clear();
                tDs.Dispose();
                SystemLog.EventLogAdd(mPathDatabase, mTimeZone, "本地没发现新数据!不能发送" + tClsGetNow.GetUseingTimeMs().ToString());
                return true;
            }

            // The peer answers 1 when it accepts data, 2 when its GetAllow is 0 and 0 after an
            // error; any other value is handled like 1.
            tSendAllow = tWebXmlDataUpdate.ConnectionTest();
            switch (tSendAllow)
            {
                case 0:
                    SystemLog.EventLogAdd(mPathDatabase, mTimeZone, "远程连接测试错误!" + tClsGetNow.GetUseingTimeMs().ToString());
                    tWebXmlDataUpdate.Dispose();
                    return false;
                case 2:
                    SystemLog.EventLogAdd(mPathDatabase, mTimeZone, "远程连接测试失败!" + tClsGetNow.GetUseingTimeMs().ToString());
                    tWebXmlDataUpdate.Dispose();
                    return false;
                case 1:
                default:
                    // Column names travel with each row so the receiver can pick values by name
                    // rather than by position.
                    string[] tDataFileContentCol = new string[tDtTDataFileContent.Columns.Count];
                    for (int i = 0; i < tDtTDataFileContent.Columns.Count; i++)
                    {
                        tDataFileContentCol[i] = tDtTDataFileContent.Columns[i].ColumnName.ToString();
                    }
                    //根据我们的版本记录情况，将发送到外网的发送文件名列表形成
                    long tDataFileContentStart = tMaxIdRead;
                    // Keyed by MaxId so each pending version can be looked up directly; duplicate
                    // MaxId values would make this throw and end in the catch.
                    tDtTDataFileContent.PrimaryKey = new DataColumn[] { tDtTDataFileContent.Columns["MaxId"] };
                    Boolean tIsRight = true;
                    // Walks versions from MaxIdRead: a version that no row holds any more is
                    // skipped, and a refused chunk leaves the cursor in place and stops the loop;
                    // with MaxIdRead 7, MaxIdWrite 10 and rows for 7 and 9 only, 7 and 9 are sent
                    // and 8 is skipped.
                    while ((tMaxIdWrite > tDataFileContentStart) && (tIsRight != false))
                    {
                        tDr = tDtTDataFileContent.Rows.Find(tDataFileContentStart);
                        if (tDr != null)
                        {
                            object[] tSendDataFileContentRow;
                            tSendDataFileContentRow = tDr.ItemArray;
                            tIsRight = tWebXmlDataUpdate.XmlDatabaseReceiving(tSendDataFileContentRow, tDataFileContentCol, false);
                            if (tIsRight)
                            {
                                tDataFileContentStart++;
                            }
                        }
                        else
                        {
                            tDataFileContentStart++;
                        }
                    }

                    if (!tIsRight)
                    {
                        // MaxIdRead is not updated here, so the next run starts again from the old
                        // MaxIdRead.
                        SystemLog.EventLogAdd(mPathDatabase, mTimeZone, "本地数据同步到外网失败!" + tClsGetNow.GetUseingTimeMs().ToString());
                        //输出外网接口临时数据库建立失败,发送失败
                    }
                    else
                    {
                        //授予接收端合并接收的数据
                        XmlSave_ExampleSetupRead(tDtTExampleSetup, 0, tDataFileContentStart, ClsGetNow.GetNowTimeZone(mTimeZone).ToString("yyyy-MM-dd HH:mm:ss"));
                        // After a full loop the cursor equals MaxIdWrite, which is stored as
                        // MaxIdRead and saved before the merge request, so the chunks count as
                        // sent even if the peer's merge fails.
                        XmlSave();

                        // True with null arrays tells the peer to rebuild its data file from all
                        // the chunks it holds.
                        tIsRight = tWebXmlDataUpdate.XmlDatabaseReceiving(null, null, true);
                        if (tIsRight)
                        {
                            SystemLog.EventLogAdd(mPathDatabase, mTimeZone, "本地数据同步到外网完成!" + tClsGetNow.GetUseingTimeMs().ToString());
                        }
                        else
                        {
                            SystemLog.EventLogAdd(mPathDatabase, mTimeZone, "本地数据同步到外网完成,外网合并数据生成库失败!" + tClsGetNow.GetUseingTimeMs().ToString());
                        }
                    }
                    // tDs is mDataSet, so after this Clear the instance needs XmlOpen again before
                    // any further use.
                    tWebXmlDataUpdate.Dispose();
                    tDs.Clear();
                    tDs.Dispose();
                    return tIsRight;
            }
        }
        catch (System.Exception eE)
        {
            SystemLog.EventLogAdd(mPathDatabase, mTimeZone, "Error_XmlDatabaseSend:" + eE.Message.ToString());
            return false;
        }
    }
    /// <summary>
    /// 自动接收端远程功能的实现
    /// </summary>
    /// <returns></returns>
    public bool XmlDatabaseGet(string vPathFileNameDatabase, string vPathDatabase, string vTimeZone)
    {
        try
        {
            ClsGetNow tClsGetNow = new ClsGetNow(vTimeZone);
            long tSys;

            //本地数据库描述文件
            string tDbPathFileName = vPathDatabase + "\\" + mFileNameWebXml;
            DataSet tDs = new DataSet();
            DataTable tDtTDataFileContent = new DataTable();
            DataTable tDtTExampleSetup = new DataTable();
            // Loaded into a local DataSet rather than mDataSet, so this pull side depends only on
            // its arguments.
            ReadXmlToDs(tDbPathFileName, out tDs);

            tDtTDataFileContent = tDs.Tables["TDataFileContent"];
            tDtTExampleSetup = tDs.Tables["TExampleSetup"];
            DataRow tDr;

            tDtTExampleSetup.PrimaryKey = new DataColumn[] { tDtTExampleSetup.Columns["IndexId"] };
            tDr = tDtTExampleSetup.Rows.Find(0);
            long tMaxIdWrite = 0;

            if (tDr != null)
            {
                long.TryParse(tDr["MaxIdRead"].ToString(), out tMaxIdWrite);
            }
            // The stored MaxIdRead is the first version still wanted and becomes the download
            // cursor, while tMaxIdRead keeps the start value so a change can be detected after the
            // loop.
            long tMaxIdRead = tMaxIdWrite;

            DataTable tData;
            Boolean tIsDataRead = false;

            //设定更新接口的WebService参数，
            WebReference.WebXmlDataUpdate tWebXmlDataUpdate = new WebReference.WebXmlDataUpdate();

            // Asks the peer to re-split its data file first, so its descriptor and MaxIdWrite
            // cover the latest content before any download.
            Boolean tIs = tWebXmlDataUpdate.DatabaseToXmlLoad();

            if (!tIs)
            {
                tSys = tClsGetNow.GetUseingTimeMs();
                SystemLog.EventLogAdd(vPathDatabase, vTimeZone, "外网数据打包失败" + tSys);
                return false;
            }

            //从内网接收更新数据
            do
            {
                // Each call returns the first peer version at or above the cursor, at most one
                // row; with cursor 4 and a returned MaxId of 6, the cursor moves to 7 and
                // MaxIdRead 7 is stored in memory.
                tData = tWebXmlDataUpdate.XmlDatabaseDownload(tMaxIdWrite);
                // A null comes from the peer's catch block and ends the loop just as an empty
                // table does.
                if (tData == null)
                {
                    tIsDataRead = false;
                }
                else
                {
                    long tCount = tData.Rows.Count;
                    long tMaxId = 0;
                    for (int i = 1; i <= tCount; i++)
                    {
                        DataRow tDataRow = tData.Rows[i - 1];
                        long tIndex = long.Parse(tDataRow["IndexId"].ToString());
                        tMaxId = long.Parse(tDataRow["MaxId"].ToString());
                        string tUpdateTimes = tDataRow["UpdateTime"].ToString();
                        long tSize = long.Parse(tDataRow["Size"].ToString());
                        string tContent = tDataRow["Content"].ToString();
                        // Rows are upserted by IndexId, so a newer version of a chunk overwrites
                        // the older one held here.
                        XmlSave_DataFileContent(tDtTDataFileContent, tIndex, tMaxId, tUpdateTimes, tSize, tContent);
                    }
                    if (tCount > 0)
                    {
                        tIsDataRead = true;
                        tMaxIdWrite = tMaxId + 1;
                        XmlSave_ExampleSetupRead(tDtTExampleSetup, 0, tMaxId + 1, ClsGetNow.GetNowTimeZone(vTimeZone).ToString("yyyy-MM-dd HH:mm:ss"));
                    }
                    else
                    {
                        tIsDataRead = false;
                    }
                }
            } while (tIsDataRead);

            // When no version was received nothing is written and the local data file stays
            // untouched.
            if (tMaxIdRead == tMaxIdWrite)
            {
                tSys = tClsGetNow.GetUseingTimeMs();
                SystemLog.EventLogAdd(vPathDatabase, vTimeZone, "外网没发现新数据" + tSys);
            }
            else
            {
                // The descriptor is saved before merging, so received chunks and MaxIdRead persist
                // even when the merge fails; the merge then rebuilds the file from every chunk
                // held, not only the new ones.
                ClsXmlWrite tClsXmlwrite = new ClsXmlWrite();
                tClsXmlwrite.ExportDTToXml(tDs, tDbPathFileName, true);
                //写数据库文件
                if (!MergeFileFromXml(vPathFileNameDatabase, tDtTDataFileContent))
                {
                    SystemLog.EventLogAdd(vPathDatabase, vTimeZone, "外网下载更新数据库失败" + tClsGetNow.GetUseingTimeMs());
                    return false;
                }
                tSys = tClsGetNow.GetUseingTimeMs();
                SystemLog.EventLogAdd(vPathDatabase, vTimeZone, "外网下载更新数据库完成" + tSys);
            }
            tDs.Dispose();
            return true;
        }
        catch (System.Exception eE)
        {
            SystemLog.EventLogAdd(vPathDatabase, vTimeZone, "Error:" + eE.Message.ToString());
            return false;
        }
    }

    /// <summary>
    /// Rebuilds the data file in place from the chunk rows: each row's Base64 Content is decoded
    /// and written at the byte offset held in its Size column, and the file is finally cut to the
    /// sum of all decoded lengths. Returns false when the file does not exist or on any exception,
    /// such as bad Base64 or an unparsable number, and bytes written before that point remain in
    /// the file.
    /// </summary>
    public Boolean MergeFileFromXml(string vDatabaseFileName, DataTable vTDataFileContent)
    {
        if (!File.Exists(vDatabaseFileName))
        {
            return false;
        }
        const long KBuff = 100000;

        byte[] tByteRead = new byte[KBuff];
        FileInfo tFileInfo = new FileInfo(vDatabaseFileName);
        string tPathFileName = vDatabaseFileName;
        string tFileNameDatabase = Path.GetFileName(tPathFileName);
        DataTable tDtTDataFileContent = vTDataFileContent;
        DataRow tTDataFileContentRow;

        //文件已经存在数量
        tDtTDataFileContent.PrimaryKey = new DataColumn[] { tDtTDataFileContent.Columns["IndexId"] };

        long tIndexId, tMaxId, tStreamPointer = 0;
        string tTempValue;

        //固定文件path
        //主文件
        FileStream tFs = null;
        try
        {
            // Opened write-only on the existing file, with FileShare.ReadWrite letting others keep
            // it open for reading and writing meanwhile.
            tFs = new FileStream(tPathFileName, FileMode.Open, FileAccess.Write, FileShare.ReadWrite);
            long tFileSize = tFs.Length;

            if (tFs.CanWrite)
            {
                int tRead = 0;
                // Rows are handled in table order; because each row carries its own offset, the
                // order does not change where bytes land.
                for (int i = 0; i < tDtTDataFileContent.Rows.Count; i++)
                {
                    tTDataFileContentRow = tDtTDataFileContent.Rows[i];
                    if (tTDataFileContentRow == null)
                    {
                    }
                    else
                    {
                        tIndexId = long.Parse(tTDataFileContentRow["IndexId"].ToString());
                        tMaxId = long.Parse(tTDataFileContentRow["MaxId"].ToString());
                        // Size is the chunk's starting offset, set by the split as chunk index
                        // times 100,000, so chunk 2 starts at byte 200000.
                        tFileSize = long.Parse(tTDataFileContentRow["Size"].ToString());
                        tTempValue = tTDataFileContentRow["Content"].ToString();
                        tByteRead = Convert.FromBase64String(tTempValue);
                        //写入数据文件,出现异常,表示数据的真确性错误
                        if (tFs.Length < tFileSize + tByteRead.Length)
                        {
                            tFs.SetLength(tFileSize);
                        }

                        tFs.Position = tFileSize;
                        tFs.Write(tByteRead, 0, tByteRead.Length);

                        // The running total of decoded lengths, for example 100000 + 100000 + 2345
                        // = 202345 for three chunks, becomes the final file length and equals the
                        // source length when the rows cover every chunk once.
                        tStreamPointer += tByteRead.Length;
                    }
                }
                //调整为实际指针长度
                tFs.SetLength(tStreamPointer);
            }

            tFs.Flush();
            tFs.Close();
            tFs.Dispose();
        }
        catch (IOException objIOException)
        {
            if (tFs != null)
            {
                tFs.Close();
            }
            return false;
        }
        catch (System.Exception eE)
        {
            if (tFs != null)
            {
                tFs.Close();
            }
            return false;
        }
        finally
        {
            if (tFs != null)
            {
                tFs.Close();
            }
        }
        return true;
    }

    /// <summary>
    /// Upserts the write-side counter of a TExampleSetup row: MaxIdWrite is one past the newest
    /// chunk version and WriteUpdateTime its time, while an existing row's read-side columns are
    /// left alone. Changes stay in memory until the DataSet is exported, it always returns true,
    /// and a value the columns cannot convert throws to the caller.
    /// </summary>
    Boolean XmlSave_ExampleSetupWrite(DataTable vDt, Int64 vIndexId, Int64 vMaxIdWrite, string vUpdateTimeWrite)
    {
        DataTable tExampleSetup = vDt;
        DataRow tExampleSetupRow;

        tExampleSetup.PrimaryKey = new DataColumn[] { tExampleSetup.Columns["IndexId"] };
        tExampleSetupRow = tExampleSetup.Rows.Find(vIndexId);
        if (tExampleSetupRow == null)
        {
            //不存在编号,添加到列表
            tExampleSetupRow = tExampleSetup.NewRow();
            tExampleSetupRow["IndexId"] = vIndexId;
            tExampleSetupRow["WriteUpdateTime"] = vUpdateTimeWrite;
            tExampleSetupRow["MaxIdWrite"] = vMaxIdWrite;
            tExampleSetup.Rows.Add(tExampleSetupRow);
        }
        else
        {
            tExampleSetupRow["WriteUpdateTime"] = vUpdateTimeWrite;
            tExampleSetupRow["MaxIdWrite"] = vMaxIdWrite;
        }

        return true;
    }

    /// <summary>
    /// Mirror of the write-side upsert for MaxIdRead and ReadUpdateTime, the point up to which
    /// versions have been sent or received; it leaves MaxIdWrite of an existing row untouched and
    /// likewise stays in memory.
    /// </summary>
    Boolean XmlSave_ExampleSetupRead(DataTable vDt, Int64 vIndexId, Int64 vMaxIdRead, string vUpdateTimeRead)
    {
        DataTable tExampleSetup = vDt;
        DataRow tExampleSetupRow;

        tExampleSetup.PrimaryKey = new DataColumn[] { tExampleSetup.Columns["IndexId"] };
        tExampleSetupRow = tExampleSetup.Rows.Find(vIndexId);
        if (tExampleSetupRow == null)
        {
            //不存在编号,添加到列表
            tExampleSetupRow = tExampleSetup.NewRow();
            tExampleSetupRow["IndexId"] = vIndexId;
            tExampleSetupRow["ReadUpdateTime"] = vUpdateTimeRead;
            tExampleSetupRow["MaxIdRead"] = vMaxIdRead;
            tExampleSetup.Rows.Add(tExampleSetupRow);
        }
        else
        {
            tExampleSetupRow["ReadUpdateTime"] = vUpdateTimeRead;
            tExampleSetupRow["MaxIdRead"] = vMaxIdRead;
        }

        return true;
    }

    /// <summary>
    /// Upserts one chunk row by IndexId: a new index adds the row, an existing row with different
    /// Content takes all new values, and identical Content takes only the new MaxId, so a resent
    /// chunk keeps its timestamp but carries the sender's version. Always returns true.
    /// </summary>
    Boolean XmlSave_DataFileContent(DataTable vDt, Int64 vIndexId, Int64 vMaxId, string vUpdateTime, Int64 vSize, string vContent)
    {
        DataTable tDataFileContent = vDt;
        DataRow tDataFileContentRow;

        tDataFileContent.PrimaryKey = new DataColumn[] { tDataFileContent.Columns["IndexId"] };
        tDataFileContentRow = tDataFileContent.Rows.Find(vIndexId);
        if (tDataFileContentRow == null)
        {
            //不存在编号,添加到列表
            tDataFileContentRow = tDataFileContent.NewRow();
            tDataFileContentRow["IndexId"] = vIndexId;
            tDataFileContentRow["MaxId"] = vMaxId;
            tDataFileContentRow["UpdateTime"] = vUpdateTime;
            tDataFileContentRow["Size"] = vSize;
            tDataFileContentRow["Content"] = vContent;
            tDataFileContent.Rows.Add(tDataFileContentRow);
        }
        else
        {
            if (tDataFileContentRow["Content"].ToString() != vContent)
            {
                tDataFileContentRow["MaxId"] = vMaxId;
                tDataFileContentRow["UpdateTime"] = vUpdateTime;
                tDataFileContentRow["Size"] = vSize;
                tDataFileContentRow["Content"] = vContent;
            }
            else
            {
                tDataFileContentRow["MaxId"] = vMaxId;
            }
        }

        return true;
    }

    /// <summary>
    /// Compares the data file at mPathFileNameDatabase with the chunk rows in mDataSet and brings
    /// them up to date, returning false when the file is missing or reading it fails. New chunks
    /// and chunks whose Base64 text differs take the next number from a counter that starts at the
    /// stored MaxIdWrite, unchanged chunks keep theirs, and rows beyond the file's last chunk are
    /// removed. If anything changed, the counter becomes the new MaxIdWrite and XmlSave writes the
    /// descriptor.
    /// </summary>
    Boolean SplitFileToXml()
    {
        if (!File.Exists(mPathFileNameDatabase))
        {
            return false;
        }

        //分割包为100KB==100,000字节
        const long KBuff = 100000;
        byte[] tBuff = new byte[KBuff];
        FileInfo tFileInfo = new FileInfo(mPathFileNameDatabase);
        int length;

        long tLength;

        string tPathFileName = mPathFileNameDatabase;
        string tFileNameDatabase = Path.GetFileName(tPathFileName);

        FileStream tFs = null;
        DataSet tDs = mDataSet;
        DataTable tDtTDataFileContent = new DataTable();
        DataTable tDtTExampleSetup = new DataTable();

        tDtTDataFileContent = tDs.Tables["TDataFileContent"];
        tDtTExampleSetup = tDs.Tables["TExampleSetup"];
        DataRow tRow, tDr;

        //文件已经存在数量
        tDtTDataFileContent.PrimaryKey = new DataColumn[] { tDtTDataFileContent.Columns["IndexId"] };
        tDtTExampleSetup.PrimaryKey = new DataColumn[] { tDtTExampleSetup.Columns["IndexId"] };

        long tSizeStart = 0, tIndex;
        long tMaxId = 0;


        //转换ExampleSetup的定义
        tDr = tDtTExampleSetup.Rows.Find(0);
        long tMaxIdWrite = 0;

        if (tDr != null)
        {
            long.TryParse(tDr["MaxIdWrite"].ToString(), out tMaxIdWrite);
        }

        // Numbering continues from the stored MaxIdWrite, so new numbers always lie above those
        // already given out in this descriptor.
        tMaxId = tMaxIdWrite;

        MemoryStream tMStream = new MemoryStream();

        //读出文件块,查询数据文件内包的写入情况
        //固定文件path
        try
        {
            //主文件
            tFs = new FileStream(tPathFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            tLength = tFs.Length;
            Boolean tFileHaveChanged = false;
            long tStreamPointer = 0;

            // The loop ends only when Read returns 0 at the end of the file, which sets tLength to
            // -1; an empty file skips it entirely.
            while (tLength > 0)
            {
                length = tFs.Read(tBuff, 0, tBuff.Length);

                if (length == 0)
                {
                    tLength = -1;
                    continue;
                }
                
                // IndexId is the chunk's position in the file: 0 for bytes 0 to 99999, 1 for the
                // next 100000, and so on.
                tRow = tDtTDataFileContent.Rows.Find(tStreamPointer);
                //分割文件写入
                if (tRow == null)
                {
                    tDr = tDtTDataFileContent.NewRow();
                    tDr["IndexId"] = tStreamPointer;
                    tDr["MaxId"] = tMaxId;
                    tDr["UpdateTime"] = ClsGetNow.GetNowTimeZone(mTimeZone).ToString("yyyy-MM-dd HH:mm:ss");
                    // Size holds the chunk's byte offset, not its length; the length follows from
                    // the decoded Content.
                    tDr["Size"] = tStreamPointer * KBuff;
                    tDr["Content"] = Convert.ToBase64String(tBuff, 0, length);
                    tDtTDataFileContent.Rows.Add(tDr);
                    tMaxId++;
                }
                else
                {
                    //如果内容更改了,则进行更新,增加版本号
                    if (tRow["Content"].ToString() != Convert.ToBase64String(tBuff, 0, length))
                    {
                        // A changed chunk takes the next version so XmlDatabaseSend sees it above
                        // MaxIdRead; with MaxIdWrite 7, a changed chunk 2 and a new chunk 3 get 7
                        // and 8, and the new MaxIdWrite is 9.
                        tRow["MaxId"] = tMaxId;
                        tRow["UpdateTime"] = ClsGetNow.GetNowTimeZone(mTimeZone).ToString("yyyy-MM-dd HH:mm:ss");
                        tRow["Size"] = tStreamPointer * KBuff;
                        tRow["Content"] = Convert.ToBase64String(tBuff, 0, length);
                        tMaxId++;

                    }
                }
                // tSizeStart ends as the index of the last chunk read, so the file has tSizeStart
                // + 1 chunks.
                tSizeStart = tStreamPointer;
                tStreamPointer++;
            }
            //如果后面有多余被替代，则将其删除
            if ((tMaxId > tMaxIdWrite) || (tDtTDataFileContent.Rows.Count > tSizeStart + 1))
            {
                // Counts as changed when any version was handed out or when the table holds more
                // rows than the file has chunks, as after the file shrank.
                tFileHaveChanged = true;
            }

            // Removes rows by position beyond the last chunk; five stored chunks and a 250000-byte
            // file give three chunks with tSizeStart 2, so positions 3 and 4 go. This expects rows
            // in IndexId order, which holds when they were added by increasing index.
            while (tDtTDataFileContent.Rows.Count > tSizeStart + 1)
            {
                //原来的文件删除处理
                tDtTDataFileContent.Rows.RemoveAt((int)tSizeStart + 1);
            }

            // Only a change rewrites MaxIdWrite and the descriptor file; otherwise the copy on
            // disk is left as it is.
            if (tFileHaveChanged)
            {
                XmlSave_ExampleSetupWrite(tDtTExampleSetup, 0, tMaxId, ClsGetNow.GetNowTimeZone(mTimeZone).ToString("yyyy-MM-dd HH:mm:ss"));
                XmlSave();
            }

            tDs.Dispose();
        }
        catch (System.Exception eE)
        {
            if (tFs != null)
            {
                tFs.Close();
            }
            return false;
        }
        finally
        {
            if (tFs != null)
            {
                tFs.Close();
            }
        }
        return true;
    }
    /// <summary>
    /// Same chunking as SplitFileToXml(), but for the given file and time zone, using its own copy
    /// of the descriptor read from the file's folder and saved straight back through ClsXmlWrite,
    /// so mDataSet and the fields are never touched. Returns false when the file is missing, the
    /// descriptor cannot be read, or reading the file fails.
    /// </summary>
    Boolean SplitFileToXml(string vDownloadFileName, string vTimeZone)
    {
        if (!File.Exists(vDownloadFileName))
        {
            return false;
        }
        //分割包为100KB==100,000字节
        const long KBuff = 100000;
        byte[] tBuff = new byte[KBuff];
        FileInfo tFileInfo = new FileInfo(vDownloadFileName);
        int length;

        long tLength;
        DataSet tDs = new DataSet();
        DataTable tDtTDataFileContent = new DataTable();
        DataTable tDtTExampleSetup = new DataTable();
        DataRow tRow,tDr;

        string tPathFileName = vDownloadFileName;
        string tFileNameDatabase = Path.GetFileName(tPathFileName);
 
        FileStream tFs = null;

        // The descriptor is read from beside the data file, which matches the folder
        // XmlDatabaseDownload reads only when MyDataFile lies in MyDataPath.
        if (!ReadXmlToDs(Path.GetDirectoryName(vDownloadFileName) + "\\" + mFileNameWebXml, out tDs))
        {
            if (tDs != null)
            {
                tDs.Dispose();
            }
            return false;
        }
        tDtTDataFileContent = tDs.Tables["TDataFileContent"];
        tDtTExampleSetup = tDs.Tables["TExampleSetup"];

        //文件已经存在数量
        tDtTDataFileContent.PrimaryKey = new DataColumn[] { tDtTDataFileContent.Columns["IndexId"] };
        tDtTExampleSetup.PrimaryKey = new DataColumn[] { tDtTExampleSetup.Columns["IndexId"] };

        long tSizeStart = 0, tIndex;
        long tMaxId = 0;

        //the record Database version
        tDr = tDtTExampleSetup.Rows.Find(0);
        long tMaxIdWrite = 0;
 
        if (tDr != null)
        {
            long.TryParse(tDr["MaxIdWrite"].ToString(), out tMaxIdWrite);
        }
        tMaxId = tMaxIdWrite;
        MemoryStream tMStream = new MemoryStream();

        //读出文件块,查询数据文件内包的写入情况
        //固定文件path
        try
        {
            //主文件
            tFs = new FileStream(tPathFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            tLength = tFs.Length;
            Boolean tFileHaveChanged = false;
            long tStreamPointer = 0;

            // Same chunk loop and numbering as in SplitFileToXml(), with vTimeZone used for the
            // timestamps.
            while (tLength > 0)
            {
                length = tFs.Read(tBuff, 0, tBuff.Length);

                if (length == 0)
                {
                    tLength = -1;
                    continue;
                }
                
                tRow = tDtTDataFileContent.Rows.Find(tStreamPointer);
                //分割文件写入
                if (tRow == null)
                {
                    tDr = tDtTDataFileContent.NewRow();
                    tDr["IndexId"] = tStreamPointer;
                    tDr["MaxId"] = tMaxId;
                    tDr["UpdateTime"] = ClsGetNow.GetNowTimeZone(vTimeZone).ToString("yyyy-MM-dd HH:mm:ss");
                    tDr["Size"] = tStreamPointer * KBuff;
                    tDr["Content"] = Convert.ToBase64String(tBuff, 0, length);
                    tDtTDataFileContent.Rows.Add(tDr);
                    tMaxId++;
                }
                else
                {
                    //如果内容更改了,则进行更新,增加版本号
                    if (tRow["Content"].ToString() != Convert.ToBase64String(tBuff, 0, length))
                    {
                        tRow["MaxId"] = tMaxId;
                        tRow["UpdateTime"] = ClsGetNow.GetNowTimeZone(vTimeZone).ToString("yyyy-MM-dd HH:mm:ss");
                        tRow["Size"] = tStreamPointer * KBuff;
                        tRow["Content"] = Convert.ToBase64String(tBuff, 0, length);
                        tMaxId++;

                    }
                }
                tSizeStart = tStreamPointer;
                tStreamPointer++;
            }
            //如果后面有多余被替代，则将其删除
            if ((tMaxId > tMaxIdWrite) || (tDtTDataFileContent.Rows.Count > tSizeStart + 1))
            {
                tFileHaveChanged = true;
            }

            while (tDtTDataFileContent.Rows.Count > tSizeStart + 1)
            {
                //原来的文件删除处理
                tDtTDataFileContent.Rows.RemoveAt((int)tSizeStart + 1);
            }

            if (tFileHaveChanged)
            {
                XmlSave_ExampleSetupWrite(tDtTExampleSetup, 0, tMaxId, ClsGetNow.GetNowTimeZone(vTimeZone).ToString("yyyy-MM-dd HH:mm:ss"));

                ClsXmlWrite tClsXmlwrite = new ClsXmlWrite();
                // Saved to the same place it was read from, beside the data file.
                tClsXmlwrite.ExportDTToXml(tDs, Path.GetDirectoryName(vDownloadFileName) + "\\" + mFileNameWebXml, true);

            }
            tDs.Dispose();
        }
        catch (System.Exception eE)
        {
          
            if (tFs != null)
            {
                tFs.Close();
            }
            return false;
        }
        finally
        {
            if (tFs != null)
            {
                tFs.Close();
            }
        }
        return true;
    }


    /// <summary>
    /// 存盘
    /// </summary>
    /// <returns></returns>
    public Boolean XmlSave()
    {
        try
        {
            // Writes the whole of mDataSet over the descriptor in mPathDatabase; returns false
            // when mDataSet is null, as after a failed XmlOpen, and logs and returns false on a
            // write error.
            string tDbPathFileName = mPathDatabase + "\\" +  mFileNameWebXml;
            ClsXmlWrite tClsXmlwrite = new ClsXmlWrite();
            if (mDataSet != null)
            {
                tClsXmlwrite.ExportDTToXml(mDataSet, tDbPathFileName, true);
                return true;
            }
            return false;
        
        }
        catch (System.Exception eE)
		{
			SystemLog.EventLogAdd(mPathDatabase, mTimeZone, "Error XmlSave:" + eE.Message.ToString());
			return false;
		}
    }

    /// <summary>
    /// 关闭释放数据库
    /// </summary>
    /// <returns></returns>
    public Boolean XmlClose()
    {
        try
        {
            // Empties and disposes mDataSet, after which XmlOpen is needed before permissions or
            // chunks can be read again; a null mDataSet ends in the catch and returns false.
            mDataSet.Clear();
            mDataSet.Dispose();
            return true;
        }
        catch (System.Exception eE)
        {
            return false;
        }
    }

    /// <summary>
    /// 打开数据库
    /// </summary>
    /// <returns></returns>
    public Boolean XmlOpen()
    {
        try
        {
            //本地数据库描述文件
            string tDbPathFileName = mPathDatabase + "\\" + mFileNameWebXml;
            // The out argument is the field itself, so mDataSet becomes null at once and stays
            // null when loading fails.
            Boolean tIs = ReadXmlToDs(tDbPathFileName, out mDataSet);
            if (!tIs)
            {
                return false;
            }
            return true;
        }
        catch (System.Exception eE)
        {
            return false;
        }

    }

    /// <summary>
    /// 读取文件描述文档库
    /// </summary>
    /// <param name="vXmlFileName"></param>
    /// <param name="vDs"></param>
    /// <returns></returns>
    Boolean ReadXmlToDs(string vXmlFileName, out DataSet vDs)
    {
        // vDs stays null unless loading succeeds.
        vDs = null;
        try
        {
            DataSet tDs = new DataSet();
            if (System.IO.File.Exists(vXmlFileName))
            {
                // An existing file is read with its inline schema, and any of the three tables it
                // lacks is added with the standard columns, so callers can always index
                // TDataFileContent, TExampleSetup and TSysUserSetup.
                tDs.ReadXml(vXmlFileName, XmlReadMode.ReadSchema);

                if (tDs.Tables["TDataFileContent"] == null)
                {
                    //IndexId,MaxId,UpdateTime,Size,Content
                    DataTable tDtTDataFileContent = tDs.Tables.Add("TDataFileContent");
                    tDtTDataFileContent.Columns.Add("IndexId", System.Type.GetType("System.Int64"));
                    tDtTDataFileContent.Columns.Add("MaxId", System.Type.GetType("System.Int64"));
                    tDtTDataFileContent.Columns.Add("Size", System.Type.GetType("System.Int64"));
                    tDtTDataFileContent.Columns.Add("UpdateTime", System.Type.GetType("System.DateTime"));
                    tDtTDataFileContent.Columns.Add("Content", System.Type.GetType("System.String"));
                    // Each added table is keyed by IndexId so Rows.Find works on it at once.
                    tDtTDataFileContent.PrimaryKey = new DataColumn[] { tDtTDataFileContent.Columns["IndexId"] };
                }

                if (tDs.Tables["TExampleSetup"] == null)
                {
                    //IndexId
                    //MaxIdWrite
                    //WriteUpdateTime
                    //MaxIdRead
                    //ReadUpdateTime
                    DataTable TExampleSetup = tDs.Tables.Add("TExampleSetup");
                    TExampleSetup.Columns.Add("IndexId", System.Type.GetType("System.Int64"));
                    TExampleSetup.Columns.Add("MaxIdWrite", System.Type.GetType("System.Int64"));
                    TExampleSetup.Columns.Add("WriteUpdateTime", System.Type.GetType("System.DateTime"));
                    TExampleSetup.Columns.Add("MaxIdRead", System.Type.GetType("System.Int64"));
                    TExampleSetup.Columns.Add("ReadUpdateTime", System.Type.GetType("System.DateTime"));
                    TExampleSetup.PrimaryKey = new DataColumn[] { TExampleSetup.Columns["IndexId"] };
                }
                if (tDs.Tables["TSysUserSetup"] == null)
                {

                    //IndexId
                    //SendAllow
                    //GetAllow
                    //UserId
                    DataTable vTSysUserSetup = tDs.Tables.Add("TSysUserSetup");
                    vTSysUserSetup.Columns.Add("IndexId", System.Type.GetType("System.Int64"));
                    vTSysUserSetup.Columns.Add("SendAllow", System.Type.GetType("System.Byte"));
                    vTSysUserSetup.Columns.Add("GetAllow", System.Type.GetType("System.Byte"));
                    vTSysUserSetup.Columns.Add("UserId", System.Type.GetType("System.String"));
                    vTSysUserSetup.Columns.Add("UpdateTime", System.Type.GetType("System.DateTime"));
                    vTSysUserSetup.PrimaryKey = new DataColumn[] { vTSysUserSetup.Columns["IndexId"] };

                }
            }
            else
            {
                //     创建新文件

                tDs.DataSetName = "WebDatabase";

                // Without a file, an empty DataSet named WebDatabase is built with all three
                // tables; nothing reaches disk until a caller exports it.
                if (tDs.Tables["TDataFileContent"] == null)
                {
                    //IndexId,MaxId,UpdateTime,Size,Content
                    DataTable tDtTDataFileContent = tDs.Tables.Add("TDataFileContent");
                    tDtTDataFileContent.Columns.Add("IndexId", System.Type.GetType("System.Int64"));
                    tDtTDataFileContent.Columns.Add("MaxId", System.Type.GetType("System.Int64"));
                    tDtTDataFileContent.Columns.Add("Size", System.Type.GetType("System.Int64"));
                    tDtTDataFileContent.Columns.Add("UpdateTime", System.Type.GetType("System.DateTime"));
                    tDtTDataFileContent.Columns.Add("Content", System.Type.GetType("System.String"));
                    tDtTDataFileContent.PrimaryKey = new DataColumn[] { tDtTDataFileContent.Columns["IndexId"] };
                }

                if (tDs.Tables["TExampleSetup"] == null)
                {
                    //IndexId
                    //MaxIdWrite
                    //WriteUpdateTime
                    //MaxIdRead
                    //ReadUpdateTime
                    DataTable TExampleSetup = tDs.Tables.Add("TExampleSetup");
                    TExampleSetup.Columns.Add("IndexId", System.Type.GetType("System.Int64"));
                    TExampleSetup.Columns.Add("MaxIdWrite", System.Type.GetType("System.Int64"));
                    TExampleSetup.Columns.Add("WriteUpdateTime", System.Type.GetType("System.DateTime"));
                    TExampleSetup.Columns.Add("MaxIdRead", System.Type.GetType("System.Int64"));
                    TExampleSetup.Columns.Add("ReadUpdateTime", System.Type.GetType("System.DateTime"));
                    TExampleSetup.PrimaryKey = new DataColumn[] { TExampleSetup.Columns["IndexId"] };
                }

                if (tDs.Tables["TSysUserSetup"] == null)
                {

                    //IndexId
                    //SendAllow
                    //GetAllow
                    //UserId
                    DataTable vTSysUserSetup = tDs.Tables.Add("TSysUserSetup");
                    vTSysUserSetup.Columns.Add("IndexId", System.Type.GetType("System.Int64"));
                    vTSysUserSetup.Columns.Add("SendAllow", System.Type.GetType("System.Byte"));
                    vTSysUserSetup.Columns.Add("GetAllow", System.Type.GetType("System.Byte"));
                    vTSysUserSetup.Columns.Add("UserId", System.Type.GetType("System.String"));
                    vTSysUserSetup.Columns.Add("UpdateTime", System.Type.GetType("System.DateTime"));
                    vTSysUserSetup.PrimaryKey = new DataColumn[] { vTSysUserSetup.Columns["IndexId"] };

                }
            }

            vDs = tDs;
            return true;
        }
        catch (System.Exception eE)
        {
            // A read failure such as malformed XML returns false with vDs still null.
            return false;
        }
    }

    /// <summary>
    /// 写入用户权限到描述文件库
    /// </summary>
    /// <param name="vIndexId"></param>
    /// <param name="vSendAllow"></param>
    /// <param name="vGetAllow"></param>
    /// <param name="vUserId"></param>
    /// <param name="vUpdateTime"></param>
    /// <returns></returns>
    public Boolean XmlSave_SysUserSetup(Int64 vIndexId, Int64 vSendAllow, Int64 vGetAllow, string vUserId, string vUpdateTime)
    {
        // Upserts permission row vIndexId in mDataSet only, so XmlSave must follow for the change
        // to reach the descriptor file; SendAllow and GetAllow are Byte columns, so a value
        // outside 0 to 255 fails conversion and the method logs and returns false.
        try
        {
            DataTable tSysUserSetup = mDataSet.Tables["TSysUserSetup"];
            DataRow tSysUserSetupRow;

            tSysUserSetup.PrimaryKey = new DataColumn[] { tSysUserSetup.Columns["IndexId"] };
            tSysUserSetupRow = tSysUserSetup.Rows.Find(vIndexId);
            if (tSysUserSetupRow == null)
            {
                //不存在编号,添加到列表
                tSysUserSetupRow = tSysUserSetup.NewRow();
                tSysUserSetupRow["IndexId"] = vIndexId;
                tSysUserSetupRow["UpdateTime"] = vUpdateTime;
                tSysUserSetupRow["SendAllow"] = vSendAllow;
                tSysUserSetupRow["GetAllow"] = vGetAllow;
                tSysUserSetupRow["UserId"] = vUserId;
                tSysUserSetup.Rows.Add(tSysUserSetupRow);
            }
            else
            {

                tSysUserSetupRow["UpdateTime"] = vUpdateTime;
                tSysUserSetupRow["SendAllow"] = vSendAllow;
                tSysUserSetupRow["GetAllow"] = vGetAllow;
                tSysUserSetupRow["UserId"] = vUserId;
            }

            return true;
        }
        catch (System.Exception eE)
        {
            SystemLog.EventLogAdd(mPathDatabase, mTimeZone, "Error:"+eE.Message.ToString());
            return false;
        }
    }

    public Boolean XmlRead_SysUserSetup(Int64 vIndexId, out Byte vSendAllow, out Byte vGetAllow, out string vUserId, out string vUpdateTime)
    {
        // These defaults apply when the row is missing or the read fails: both flags at 0, so
        // sending and receiving count as switched off, and UpdateTime is the current time from
        // ClsGetNow.
        vSendAllow = 0;
        vGetAllow = 0;
        vUserId = "";
        vUpdateTime = ClsGetNow.GetNowTimeZone("+8").ToString("yyyy-MM-dd HH:mm:ss");
        try
        {
            DataTable tSysUserSetup = mDataSet.Tables["TSysUserSetup"];
            DataRow tSysUserSetupRow;

            tSysUserSetup.PrimaryKey = new DataColumn[] { tSysUserSetup.Columns["IndexId"] };
            tSysUserSetupRow = tSysUserSetup.Rows.Find(vIndexId);
            if (tSysUserSetupRow != null)
            {
                // byte.TryParse leaves 0 for an empty or unparsable value, so a blank flag denies
                // access.
                byte.TryParse(tSysUserSetupRow["GetAllow"].ToString(), out vGetAllow);
                byte.TryParse(tSysUserSetupRow["SendAllow"].ToString(), out vSendAllow);
                vUserId = tSysUserSetupRow["UserId"].ToString();
                vUpdateTime = tSysUserSetupRow["UpdateTime"].ToString();
            }
            // Returns true even when no row exists; the callers here look only at the out values.
            return true;
        }
        catch (System.Exception eE)
        {
            SystemLog.EventLogAdd(mPathDatabase, mTimeZone, "Error XmlRead_SysUserSetup:" + eE.Message.ToString());
            return false;
        }
    }

   
}
