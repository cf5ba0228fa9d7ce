/*
 * Inserts one bet row per call into the tmWin, D3Win or P3Win table, on a connection and
 * transaction the caller supplies, and reports the outcome as a bool instead of an OleDbException.
 * ChipTm_Add, ChipD3_Add and ChipP3_Add each write to one table, while ChipOt_Add picks the table
 * from a game code and builds statements close to theirs. All four stamp userDate and ManageDate
 * from the instance's NowDateTime, and ChipTm_Add also pauses after each insert when a speed value
 * was given. The load and Unload pair opens and closes a separate connection built from SqlConn,
 * which the insert methods never read.
 */
using System;
using System.Data.OleDb;
/// <summary>
/// ChipManage 的摘要描述
/// </summary>
public class SystemItemClsChipManage
{

    /// <summary>
    /// 時區, 每個物件各自的設定
    /// </summary>
    public string mTimeZone = "+8";
    /// <summary>
    /// The time in this instance's time zone, taken once when it is built, so every bet inserted
    /// through one instance gets the same userDate and ManageDate.
    /// </summary>
    private DateTime mNowDateTime;

    /// <summary>
    /// Connection  mySqlConnection
    /// </summary>             
    private System.Data.OleDb.OleDbConnection myConnection;
    /// <summary>
    /// Connection  mySqlConnection
    /// </summary>
    public System.Data.OleDb.OleDbConnection SetMyConnection
    {
        // The setter replaces the connection that load creates, and a connection set here is the
        // one Unload will close and dispose.
        set
        {
            // Setting a connection does not open it, and a later load replaces it with a new one
            // built from SqlConn.
            myConnection = value;
        }
        get
        {
            return myConnection;
        }
    }
    // SqlConnection 屬性值
    private string mMySqlConn;
    /// <summary>
    /// SqlConn must hold an OLE DB connection string before load is called, because load passes it
    /// straight to the OleDbConnection constructor.
    /// </summary>
    public string SqlConn
    {
        set
        {
            mMySqlConn = value;
        }
        get
        {
            return mMySqlConn;
        }
    }
    /// <summary>
    /// 開啟　mySQLadapter　和　mySqlConnection　連線
    /// </summary>
    public void load()
    {
        // The connection is opened here, so the object read back through SetMyConnection is ready
        // for BeginTransaction.
        myConnection = new OleDbConnection(SqlConn);
        // Open throws if SqlConn is null, empty or malformed, and load does not catch it.
        myConnection.Open();
    }
    /// <summary>
    /// 關閉　mySQLadapter　和　mySqlConnection　連線
    /// </summary>
    public void Unload()
    {
        // Calling Unload before load, with no connection set, dereferences a null myConnection and
        // throws NullReferenceException.
        myConnection.Close();
        myConnection.Dispose();
    }
    /// <summary>
    /// The pause after each bet of this instance. Empty means no pause.
    /// </summary>
    private string mSysChipSpeed = "";
    /// <summary>
    /// mTimeZone is assigned before GetNowTimeZone is called, so the timestamp uses the zone passed
    /// in rather than the default.
    /// </summary>
    public SystemItemClsChipManage(string vSysChipSpeed, string vTimeZone)
    {
        mSysChipSpeed = vSysChipSpeed;
        mTimeZone = vTimeZone;
        // The value comes from ClsGetNow.GetNowTimeZone with the zone string, and only the
        // NowDateTime setter changes it afterwards.
        mNowDateTime = ClsGetNow.GetNowTimeZone(mTimeZone);
    }
    /// <summary>
    /// mTimeZone keeps its initializer value "+8" here, since field initializers run before the
    /// constructor body.
    /// </summary>
    public SystemItemClsChipManage(string vSysChipSpeed)
    {
        mSysChipSpeed = vSysChipSpeed;
        mNowDateTime = ClsGetNow.GetNowTimeZone(mTimeZone);
    }
    /// <summary>
    /// Leaves mSysChipSpeed empty, so ChipTm_Add never pauses, and uses the default zone "+8".
    /// </summary>
    public SystemItemClsChipManage()
    {
        mNowDateTime = ClsGetNow.GetNowTimeZone(mTimeZone);
    }
    /// <summary>
    /// 現在時間(會考慮TIMEZONE)
    /// </summary>
    public DateTime NowDateTime
    {
        // Setting this changes userDate and ManageDate for every later insert on this instance,
        // while changing mTimeZone afterwards does not recompute it.
        set
        {
            mNowDateTime = value;
        }
        get
        {
            return mNowDateTime;
        }
    }

    /// <summary>
    /// 加入文字參數
    /// </summary>
    private static void AddParameter(OleDbCommand vCommand, string vName, string vValue)
    {
        // Every value, amounts and rates included, is sent as VarChar text, and a null argument
        // becomes an empty string, so no parameter added here is DBNull.
        vCommand.Parameters.Add(new OleDbParameter(vName, OleDbType.VarChar));
        vCommand.Parameters[vName].Value = vValue ?? "";
    }

    /// <summary>
    /// 傳入資料加入至投注單內容
    /// </summary>
    /// <param name="vmyConnection">數線</param> 
    /// <param name="vmyTrans">處理物件</param>
    /// <param name="vtmnouser">客戶下注編號</param>  
    /// <param name="vTmClassId">類別編號</param>
    /// <param name="vtmwinno">CD碼</param>
    /// <param name="vTmTypeId">玩法代號</param>
    /// <param name="vtmno">下注號碼</param>
    /// <param name="vTmTypeValue">下注的值</param>
    /// <param name="vtmnoMemo">下注號碼訊息</param>
    /// <param name="vTmTypePl">使用者大小下注限制</param>
    /// <param name="vTmTypePla">使用者組合下注上限</param>
    /// <param name="vCoNo">系統管理員公司代號</param>
    /// <param name="vUserId">會員代號</param>
    /// <param name="vClientIP_User">IP位置</param>
    /// <param name="vUserLevel">會員等級</param>
    /// <param name="vPercentNumD">DBA賠率設定</param>
    /// <param name="vPercentNumC">DBC賠率設定</param>
    /// <param name="vPercentNumB">DBB賠率設定</param>
    /// <param name="vPercentNumA">DBA賠率設定</param>
    /// <param name="vTmje">下注金額</param>
    /// <param name="vRandomNo">單號亂數碼</param>
    /// <param name="vValidate">驗證碼</param>
    /// <param name="vPrintNo">列印號碼</param>
    /// <returns></returns>
    public bool ChipTm_Add(System.Data.OleDb.OleDbConnection vmyConnection, System.Data.OleDb.OleDbTransaction vmyTrans, string vtmnouser, string vTmClassId, string vtmwinno, string vTmTypeId, string vtmno, string vTmTypeValue, string vtmnoMemo, string vTmTypePl, string vTmTypePla, string vCoNo, string vUserId, string vClientIP_User, string vUserLevel, string vPercentNumD, string vPercentNumC, string vPercentNumB, string vPercentNumA, string vTmje, string vRandomNo, string vValidate, string vPrintNo, string vChipNo)
    {
        // Only OleDbException is caught and turned into false. Other exceptions reach the caller,
        // such as InvalidOperationException from a transaction that does not belong to the
        // connection, or a failure to parse the pause value.
        try
        {
            // An empty bet value returns false without touching the database. A null value passes
            // this check, and is then stored as an empty string.
            if (vTmTypeValue != "")
            {

                // The timestamp is written into the SQL text as quoted literals, so both date
                // columns get the same value. For a time of 9:05:07 the time part reads 09:05:07,
                // because HH is 24-hour and zero-padded. ChipType is fixed at 0 and RateMoney at 1
                // for this table.
                OleDbCommand myOleDbCommand = new OleDbCommand("Insert into tmWin (ChipType,tmDateNo, TmTypeId, ChipNo, tmnouser, tmno,TmNoValue , tmnoMemo, tmje, TmTypePl, TmTypePla,cono, UserId,IpAddress,UserLevel,PercentNumD,PercentNumC,PercentNumB,PercentNumA,RandomNo,Validate,PrintNo,RateMoney,userDate,ManageDate  ) VALUES (0,@tmDateNo ,@TmTypeId ,@ChipNo ,@tmnouser ,@tmno ,@TmNoValue ,@tmnoMemo ,@tmje ,@TmTypePl ,@TmTypePla ,@cono ,@UserId ,@IpAddress ,@UserLevel ,@PercentNumD ,@PercentNumC ,@PercentNumB ,@PercentNumA ,@RandomNo ,@Validate ,@PrintNo ,1,'" + mNowDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "','" + mNowDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "')", vmyConnection);
                // The OLE DB provider binds these parameters by position, not by name, so they are
                // added in the exact order their placeholders appear in the INSERT. Reordering
                // either side puts values into the wrong columns.
                AddParameter(myOleDbCommand, "@tmDateNo", vtmwinno);
                AddParameter(myOleDbCommand, "@TmTypeId", vTmTypeId);
                AddParameter(myOleDbCommand, "@ChipNo", vChipNo);
                AddParameter(myOleDbCommand, "@tmnouser", vtmnouser);
                AddParameter(myOleDbCommand, "@tmno", vtmno);
                AddParameter(myOleDbCommand, "@TmNoValue", vTmTypeValue);
                //下注號碼訊息以參數傳入
                myOleDbCommand.Parameters.Add(new OleDbParameter("@tmnoMemo", OleDbType.VarChar));
                // Same effect as AddParameter: a null memo is stored as an empty string.
                myOleDbCommand.Parameters["@tmnoMemo"].Value = vtmnoMemo ?? "";
                AddParameter(myOleDbCommand, "@tmje", vTmje);
                AddParameter(myOleDbCommand, "@TmTypePl", vTmTypePl);
                AddParameter(myOleDbCommand, "@TmTypePla", vTmTypePla);
                AddParameter(myOleDbCommand, "@cono", vCoNo);
                AddParameter(myOleDbCommand, "@UserId", vUserId);
                AddParameter(myOleDbCommand, "@IpAddress", vClientIP_User);
                AddParameter(myOleDbCommand, "@UserLevel", vUserLevel);
                AddParameter(myOleDbCommand, "@PercentNumD", vPercentNumD);
                AddParameter(myOleDbCommand, "@PercentNumC", vPercentNumC);
                AddParameter(myOleDbCommand, "@PercentNumB", vPercentNumB);
                AddParameter(myOleDbCommand, "@PercentNumA", vPercentNumA);
                AddParameter(myOleDbCommand, "@RandomNo", vRandomNo);
                AddParameter(myOleDbCommand, "@Validate", vValidate);
                AddParameter(myOleDbCommand, "@PrintNo", vPrintNo);

                // A non-null vmyTrans must have been begun on vmyConnection. This method neither
                // commits nor rolls it back.
                myOleDbCommand.Transaction = vmyTrans;
                // Success means exactly one row inserted, and any other count returns false
                // without an exception.
                if (myOleDbCommand.ExecuteNonQuery() == 1)
                {
                    // The pause is in milliseconds and runs only after a successful insert, while
                    // any transaction passed in is still open; "250" waits a quarter second per
                    // bet. A null or non-numeric value makes int.Parse throw after the row is
                    // written, and that exception is not caught here.
                    if (mSysChipSpeed != "")
                    {
                        System.Threading.Thread.Sleep(int.Parse(mSysChipSpeed));
                    }
                    return true;
                }
                else
                {
                    return false;

                }
            }
            // Reached only when the bet value is empty.
            return false;
        }
        catch (OleDbException)
        {
            // An insert rejected by the provider returns false. The transaction passed in is left
            // as it is, so earlier inserts made in it are neither undone nor committed here.
            return false;
        }
    }

    /// <summary>
    /// 傳入資料加入至3D投注單內容
    /// </summary>
    /// <param name="vmyConnection">數線</param> 
    /// <param name="vmyTrans">處理物件</param>
    /// <param name="vtmnouser">客戶下注編號</param>  
    /// <param name="vTmClassId">類別編號</param>
    /// <param name="vtmwinno">CD碼</param>
    /// <param name="vTmTypeId">玩法代號</param>
    /// <param name="vtmno">下注號碼</param>
    /// <param name="vTmTypeValue">下注的值</param>
    /// <param name="vtmnoMemo">下注號碼訊息</param>
    /// <param name="vTmTypePl">使用者大小下注限制</param>
    /// <param name="vTmTypePla">使用者組合下注上限</param>
    /// <param name="vCoNo">系統管理員公司代號</param>
    /// <param name="vUserId">會員代號</param>
    /// <param name="vClientIP_User">IP位置</param>
    /// <param name="vUserLevel">會員等級</param>
    /// <param name="vPercentNumD">DBA賠率設定</param>
    /// <param name="vPercentNumC">DBC賠率設定</param>
    /// <param name="vPercentNumB">DBB賠率設定</param>
    /// <param name="vPercentNumA">DBA賠率設定</param>
    /// <param name="vTmje">下注金額</param>
    /// <param name="vRandomNo">單號亂數碼</param>
    /// <param name="vValidate">驗證碼</param>
    /// <returns></returns>
    public bool ChipD3_Add(System.Data.OleDb.OleDbConnection vmyConnection, System.Data.OleDb.OleDbTransaction vmyTrans, string vtmnouser, string vTmClassId, string vtmwinno, string vTmTypeId, string vtmno, string vTmTypeValue, string vtmnoMemo, string vTmTypePl, string vTmTypePla, string vCoNo, string vUserId, string vClientIP_User, string vUserLevel, string vPercentNumD, string vPercentNumC, string vPercentNumB, string vPercentNumA, string vTmje, string vRandomNo, string vValidate)
    {
        try
        {
            // An empty bet value returns false, as in ChipTm_Add.
            if (vTmTypeValue != "")
            {
                // Unlike tmWin, this row has no ChipNo or PrintNo column and ChipType is 1. The
                // pause used by ChipTm_Add is not applied here.
                OleDbCommand myOleDbCommand = new OleDbCommand("Insert Into D3Win (ChipType,tmDateNo, TmTypeId, tmnouser, tmno,TmNoValue , tmnoMemo, tmje, TmTypePl, TmTypePla,cono, UserId,IpAddress,UserLevel,PercentNumD,PercentNumC,PercentNumB,PercentNumA,RandomNo,Validate,RateMoney,userDate,ManageDate  ) VALUES (1,@tmDateNo ,@TmTypeId ,@tmnouser ,@tmno ,@TmNoValue ,@tmnoMemo ,@tmje ,@TmTypePl ,@TmTypePla ,@cono ,@UserId ,@IpAddress ,@UserLevel ,@PercentNumD ,@PercentNumC ,@PercentNumB ,@PercentNumA ,@RandomNo ,@Validate ,1,'" + mNowDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "','" + mNowDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "')", vmyConnection);
                // The parameter order must track the placeholder order of this D3Win statement,
                // for the same positional binding reason as in ChipTm_Add.
                AddParameter(myOleDbCommand, "@tmDateNo", vtmwinno);
                AddParameter(myOleDbCommand, "@TmTypeId", vTmTypeId);
                AddParameter(myOleDbCommand, "@tmnouser", vtmnouser);
                AddParameter(myOleDbCommand, "@tmno", vtmno);
                AddParameter(myOleDbCommand, "@TmNoValue", vTmTypeValue);
                // Unlike ChipTm_Add, the memo goes through AddParameter, with the same
                // null-to-empty result.
                AddParameter(myOleDbCommand, "@tmnoMemo", vtmnoMemo);
                AddParameter(myOleDbCommand, "@tmje", vTmje);
                AddParameter(myOleDbCommand, "@TmTypePl", vTmTypePl);
                AddParameter(myOleDbCommand, "@TmTypePla", vTmTypePla);
                AddParameter(myOleDbCommand, "@cono", vCoNo);
                AddParameter(myOleDbCommand, "@UserId", vUserId);
                AddParameter(myOleDbCommand, "@IpAddress", vClientIP_User);
                AddParameter(myOleDbCommand, "@UserLevel", vUserLevel);
                AddParameter(myOleDbCommand, "@PercentNumD", vPercentNumD);
                AddParameter(myOleDbCommand, "@PercentNumC", vPercentNumC);
                AddParameter(myOleDbCommand, "@PercentNumB", vPercentNumB);
                AddParameter(myOleDbCommand, "@PercentNumA", vPercentNumA);
                AddParameter(myOleDbCommand, "@RandomNo", vRandomNo);
                AddParameter(myOleDbCommand, "@Validate", vValidate);
                // The transaction must belong to vmyConnection, as in ChipTm_Add.
                myOleDbCommand.Transaction = vmyTrans;
                // Only a single-row insert counts as success, and an OleDbException is caught and
                // also returns false.
                if (myOleDbCommand.ExecuteNonQuery() == 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }
        catch (OleDbException)
        {
            return false;
        }
    }
    /// <summary>
    /// 傳入資料加入至p3投注單內容
    /// </summary>
    /// <param name="vmyConnection">數線</param> 
    /// <param name="vmyTrans">處理物件</param>
    /// <param name="vtmnouser">客戶下注編號</param>  
    /// <param name="vTmClassId">類別編號</param>
    /// <param name="vtmwinno">CD碼</param>
    /// <param name="vTmTypeId">玩法代號</param>
    /// <param name="vtmno">下注號碼</param>
    /// <param name="vTmTypeValue">下注的值</param>
    /// <param name="vtmnoMemo">下注號碼訊息</param>
    /// <param name="vTmTypePl">使用者大小下注限制</param>
    /// <param name="vTmTypePla">使用者組合下注上限</param>
    /// <param name="vCoNo">系統管理員公司代號</param>
    /// <param name="vUserId">會員代號</param>
    /// <param name="vClientIP_User">IP位置</param>
    /// <param name="vUserLevel">會員等級</param>
    /// <param name="vPercentNumD">DBA賠率設定</param>
    /// <param name="vPercentNumC">DBC賠率設定</param>
    /// <param name="vPercentNumB">DBB賠率設定</param>
    /// <param name="vPercentNumA">DBA賠率設定</param>
    /// <param name="vTmje">下注金額</param>
    /// <param name="vRandomNo">單號亂數碼</param>
    /// <param name="vValidate">驗證碼</param>
    /// <returns></returns>
    public bool ChipP3_Add(System.Data.OleDb.OleDbConnection vmyConnection, System.Data.OleDb.OleDbTransaction vmyTrans, string vtmnouser, string vTmClassId, string vtmwinno, string vTmTypeId, string vtmno, string vTmTypeValue, string vtmnoMemo, string vTmTypePl, string vTmTypePla, string vCoNo, string vUserId, string vClientIP_User, string vUserLevel, string vPercentNumD, string vPercentNumC, string vPercentNumB, string vPercentNumA, string vTmje, string vRandomNo, string vValidate)
    {
        try
        {
            if (vTmTypeValue != "")
            {
                // Matches ChipD3_Add column for column, except that the row goes to P3Win with
                // ChipType 2.
                OleDbCommand myOleDbCommand = new OleDbCommand("Insert Into P3Win (ChipType,tmDateNo, TmTypeId, tmnouser, tmno,TmNoValue , tmnoMemo, tmje, TmTypePl, TmTypePla,cono, UserId,IpAddress,UserLevel,PercentNumD,PercentNumC,PercentNumB,PercentNumA,RandomNo,Validate,RateMoney,userDate,ManageDate  ) VALUES (2,@tmDateNo ,@TmTypeId ,@tmnouser ,@tmno ,@TmNoValue ,@tmnoMemo ,@tmje ,@TmTypePl ,@TmTypePla ,@cono ,@UserId ,@IpAddress ,@UserLevel ,@PercentNumD ,@PercentNumC ,@PercentNumB ,@PercentNumA ,@RandomNo ,@Validate ,1,'" + mNowDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "','" + mNowDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "')", vmyConnection);
                // The parameter order repeats ChipD3_Add and must track this statement's
                // placeholder order.
                AddParameter(myOleDbCommand, "@tmDateNo", vtmwinno);
                AddParameter(myOleDbCommand, "@TmTypeId", vTmTypeId);
                AddParameter(myOleDbCommand, "@tmnouser", vtmnouser);
                AddParameter(myOleDbCommand, "@tmno", vtmno);
                AddParameter(myOleDbCommand, "@TmNoValue", vTmTypeValue);
                AddParameter(myOleDbCommand, "@tmnoMemo", vtmnoMemo);
                AddParameter(myOleDbCommand, "@tmje", vTmje);
                AddParameter(myOleDbCommand, "@TmTypePl", vTmTypePl);
                AddParameter(myOleDbCommand, "@TmTypePla", vTmTypePla);
                AddParameter(myOleDbCommand, "@cono", vCoNo);
                AddParameter(myOleDbCommand, "@UserId", vUserId);
                AddParameter(myOleDbCommand, "@IpAddress", vClientIP_User);
                AddParameter(myOleDbCommand, "@UserLevel", vUserLevel);
                AddParameter(myOleDbCommand, "@PercentNumD", vPercentNumD);
                AddParameter(myOleDbCommand, "@PercentNumC", vPercentNumC);
                AddParameter(myOleDbCommand, "@PercentNumB", vPercentNumB);
                AddParameter(myOleDbCommand, "@PercentNumA", vPercentNumA);
                AddParameter(myOleDbCommand, "@RandomNo", vRandomNo);
                AddParameter(myOleDbCommand, "@Validate", vValidate);
                myOleDbCommand.Transaction = vmyTrans;
                // A count other than one returns false without throwing.
                if (myOleDbCommand.ExecuteNonQuery() == 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }
        catch (OleDbException)
        {
            // Provider errors become false, and the caller's transaction is left untouched.
            return false;
        }
    }

    /// <summary>
    /// 自動轉成注單
    /// </summary>
    /// <param name="vmyConnection">數線</param> 
    /// <param name="vmyTrans">處理物件</param>
    /// <param name="vGameType">遊戲類別</param>
    /// <param name="vtmnouser">客戶下注編號</param>  
    /// <param name="vTmClassId">類別編號</param>
    /// <param name="vtmwinno">CD碼</param>
    /// <param name="vTmTypeId">玩法代號</param>
    /// <param name="vtmno">下注號碼</param>
    /// <param name="vTmTypeValue">下注的值</param>
    /// <param name="vtmnoMemo">下注號碼訊息</param>
    /// <param name="vTmTypePl">使用者大小下注限制</param>
    /// <param name="vTmTypePla">使用者組合下注上限</param>
    /// <param name="vCoNo">系統管理員公司代號</param>
    /// <param name="vUserId">會員代號</param>
    /// <param name="vClientIP_User">IP位置</param>
    /// <param name="vUserLevel">會員等級</param>
    /// <param name="vPercentNumD">DBA賠率設定</param>
    /// <param name="vPercentNumC">DBC賠率設定</param>
    /// <param name="vPercentNumB">DBB賠率設定</param>
    /// <param name="vPercentNumA">DBA賠率設定</param>
    /// <param name="vTmje">下注金額</param>
    /// <param name="vRandomNo">單號亂數碼</param>
    /// <param name="vValidate">驗證碼</param>
    /// <param name="vChipSupplement">單號補時</param>
    /// <returns></returns>
    public bool ChipOt_Add(System.Data.OleDb.OleDbConnection vmyConnection, System.Data.OleDb.OleDbTransaction vmyTrans, string vGameType, string vtmnouser, string vTmClassId, string vtmwinno, string vTmTypeId, string vtmno, string vTmTypeValue, string vtmnoMemo, string vTmTypePl, string vTmTypePla, string vCoNo, string vUserId, string vClientIP_User, string vUserLevel, string vPercentNumD, string vPercentNumC, string vPercentNumB, string vPercentNumA, string vTmje, string vRandomNo, string vValidate, string vChipSupplement)
    {
        try
        {
            // Checked before the game type, so an empty bet value returns false even for an
            // unknown type.
            if (vTmTypeValue != "")
            {
                string iSqlcomm = "";

                // The match is case-sensitive, so only "TM", "D3" and "P3" choose a table. Any
                // other value inserts nothing and returns false.
                switch (vGameType)
                {
                    case "TM":
                        // This TM row adds ChipSupplement after the two date literals and, unlike
                        // ChipTm_Add, omits ChipNo and PrintNo. ChipType stays 0.
                        iSqlcomm = "Insert Into tmwin (ChipType,tmDateNo, TmTypeId, tmnouser, tmno,TmNoValue , tmnoMemo, tmje, TmTypePl, TmTypePla,cono, UserId,IpAddress,UserLevel,PercentNumD,PercentNumC,PercentNumB,PercentNumA,RandomNo,Validate,RateMoney,userDate,ManageDate,ChipSupplement  ) VALUES (0,@tmDateNo ,@TmTypeId ,@tmnouser ,@tmno ,@TmNoValue ,@tmnoMemo ,@tmje ,@TmTypePl ,@TmTypePla ,@cono ,@UserId ,@IpAddress ,@UserLevel ,@PercentNumD ,@PercentNumC ,@PercentNumB ,@PercentNumA ,@RandomNo ,@Validate ,1,'" + mNowDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "','" + mNowDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "',@ChipSupplement)";
                        break;

                    case "D3":
                        // D3 and P3 insert the same columns as ChipD3_Add and ChipP3_Add, with
                        // ChipType 1 and 2, and ignore vChipSupplement.
                        iSqlcomm = "Insert Into d3win (ChipType,tmDateNo, TmTypeId, tmnouser, tmno,TmNoValue , tmnoMemo, tmje, TmTypePl, TmTypePla,cono, UserId,IpAddress,UserLevel,PercentNumD,PercentNumC,PercentNumB,PercentNumA,RandomNo,Validate,RateMoney,userDate,ManageDate  ) VALUES (1,@tmDateNo ,@TmTypeId ,@tmnouser ,@tmno ,@TmNoValue ,@tmnoMemo ,@tmje ,@TmTypePl ,@TmTypePla ,@cono ,@UserId ,@IpAddress ,@UserLevel ,@PercentNumD ,@PercentNumC ,@PercentNumB ,@PercentNumA ,@RandomNo ,@Validate ,1,'" + mNowDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "','" + mNowDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "')";
                        break;

                    case "P3":
                        iSqlcomm = "Insert Into p3win (ChipType,tmDateNo, TmTypeId, tmnouser, tmno,TmNoValue , tmnoMemo, tmje, TmTypePl, TmTypePla,cono, UserId,IpAddress,UserLevel,PercentNumD,PercentNumC,PercentNumB,PercentNumA,RandomNo,Validate,RateMoney,userDate,ManageDate  ) VALUES (2,@tmDateNo ,@TmTypeId ,@tmnouser ,@tmno ,@TmNoValue ,@tmnoMemo ,@tmje ,@TmTypePl ,@TmTypePla ,@cono ,@UserId ,@IpAddress ,@UserLevel ,@PercentNumD ,@PercentNumC ,@PercentNumB ,@PercentNumA ,@RandomNo ,@Validate ,1,'" + mNowDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "','" + mNowDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "')";
                        break;

                    // A null vGameType matches no case and lands here too.
                    default:
                        return false;
                }
                // Reached only with one of the three statements chosen, since the default case has
                // already returned.
                OleDbCommand myOleDbCommand = new OleDbCommand(iSqlcomm, vmyConnection);
                // All three statements share these nineteen parameters in this order, which
                // matches their placeholder order.
                AddParameter(myOleDbCommand, "@tmDateNo", vtmwinno);
                AddParameter(myOleDbCommand, "@TmTypeId", vTmTypeId);
                AddParameter(myOleDbCommand, "@tmnouser", vtmnouser);
                AddParameter(myOleDbCommand, "@tmno", vtmno);
                AddParameter(myOleDbCommand, "@TmNoValue", vTmTypeValue);
                AddParameter(myOleDbCommand, "@tmnoMemo", vtmnoMemo);
                AddParameter(myOleDbCommand, "@tmje", vTmje);
                AddParameter(myOleDbCommand, "@TmTypePl", vTmTypePl);
                AddParameter(myOleDbCommand, "@TmTypePla", vTmTypePla);
                AddParameter(myOleDbCommand, "@cono", vCoNo);
                AddParameter(myOleDbCommand, "@UserId", vUserId);
                AddParameter(myOleDbCommand, "@IpAddress", vClientIP_User);
                AddParameter(myOleDbCommand, "@UserLevel", vUserLevel);
                AddParameter(myOleDbCommand, "@PercentNumD", vPercentNumD);
                AddParameter(myOleDbCommand, "@PercentNumC", vPercentNumC);
                AddParameter(myOleDbCommand, "@PercentNumB", vPercentNumB);
                AddParameter(myOleDbCommand, "@PercentNumA", vPercentNumA);
                AddParameter(myOleDbCommand, "@RandomNo", vRandomNo);
                AddParameter(myOleDbCommand, "@Validate", vValidate);
                // ChipSupplement is added only for TM, because only that statement has a
                // placeholder for it. This keeps the parameter count equal to the placeholder
                // count.
                if (vGameType == "TM")
                {
                    // vChipSupplement passes through AddParameter, so a null value is stored as
                    // empty text.
                    AddParameter(myOleDbCommand, "@ChipSupplement", vChipSupplement);
                }

                // vmyTrans follows the same rule as in ChipTm_Add: it must be on vmyConnection,
                // and it is neither committed nor rolled back here.
                myOleDbCommand.Transaction = vmyTrans;
                if (myOleDbCommand.ExecuteNonQuery() == 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            // Returned for an empty bet value. An unknown game type returns earlier, from the
            // switch.
            return false;
        }
        catch (OleDbException)
        {
            // Errors raised by the provider come back as false with no detail.
            return false;
        }
    }
}
