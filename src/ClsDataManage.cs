/*
 * Wraps one OleDb connection and an optional transaction to run SQL for a wagering site: general
 * helpers run commands and fill DataSets, and the other methods read company settings, manage
 * login sessions, change odds tables, check and record wagers, and write odds and limits into
 * ASP.NET page controls. Callers must call load before any query and Unload afterwards; every
 * command runs on the shared myConnection, and the Execute helpers, GetDataSet and the
 * supplement-setup methods also attach mMyTrans when it is set. A wager string goes through
 * WagerSplit or WagerLmSplit, which turn it into SQL conditions and a caption/amount list, then
 * through DataClassCheck, DataSumCheck and DataCheck, which reject it when any limit row matches,
 * and ends in a DataButton method, which records each chip and raises the member's used credit.
 * OleDb binds parameters by position, so the methods add parameters in the order their
 * placeholders appear in the SQL.
 */
using System;
using System.Web;
using System.Collections;
using System.Data;
using System.Linq;
using System.Data.OleDb;

/// <summary>
///DataManage 的摘要说明
/// </summary>
public class ClsDataManage
{
    /// <summary>
    /// The single connection every command in this class runs on; it is created by load, or set
    /// from outside through SetMyConnection so that two instances share it.
    /// </summary>
    private OleDbConnection myConnection;
    /// <summary>
    /// Transaction started by TransactionBegin or assigned through the Transaction property; while
    /// it is non-null the Execute helpers and GetDataSet attach it to their commands.
    /// </summary>
    private OleDbTransaction mMyTrans;

    /// <summary>
    /// Connection string read by load when it builds myConnection; it must be set through SqlConn
    /// before load is called.
    /// </summary>
    private string mMySqlConn;

    /// <summary>
    /// Time zone text handed to ClsGetNow.GetNowTimeZone whenever a method needs the current time;
    /// the default "+8" stays in place unless a constructor or TimeZone replaces it.
    /// </summary>
    public string mTimeZone = "+8";

    /// <summary>
    /// DataManage 构造函数
    /// </summary>
    /// <param name="vTimeZone">国家时区</param>
	public ClsDataManage(string vTimeZone)
	{
        // Stores the zone so that maintenance-window checks and login timestamps use it instead of
        // the default.
        mTimeZone = vTimeZone;
	}
    /// <summary>
    /// Keeps the default mTimeZone; SqlConn must still be set before load.
    /// </summary>
    public ClsDataManage()
    { 

    }


    /// <summary>
    /// Exposes the raw connection so another ClsDataManage can reuse an already open connection
    /// without calling load; DataButton relies on this to run its select on the caller's
    /// connection.
    /// </summary>
    public OleDbConnection SetMyConnection
    {
        get { return this.myConnection; }
        set { this.myConnection = value; }
    }

    /// <summary>
    /// 数据库连接路劲
    /// </summary>
    public string SqlConn
    {
        // Returns whatever string was last assigned; nothing checks it until load passes it to
        // OleDbConnection.
        get { return this.mMySqlConn; }
        set { this.mMySqlConn = value; }
    }

    /// <summary>
    /// 国家时区
    /// </summary>
    public string TimeZone
    {
        // Changing the zone affects only calls made afterwards, because each method asks ClsGetNow
        // for the time when it runs.
        set { mTimeZone = value; }
        get { return mTimeZone; }

    }

    /// <summary>
    /// 打开数据连接
    /// </summary>
    public void load()
    {
        // Builds a new connection on every call, replacing any earlier one without closing it, so
        // call Unload before calling load again.
        myConnection = new OleDbConnection(SqlConn);
        // A freshly built OleDbConnection is always closed, so this test passes and Open runs; an
        // invalid connection string fails here.
        if (myConnection.State.ToString().ToLower() == "closed")
            myConnection.Open();
    }

    /// <summary>
    /// 关闭数据连接
    /// </summary>
    public void Unload()
    {
        // Throws NullReferenceException if load was never called, since myConnection is then null.
        myConnection.Close();
        myConnection.Dispose();
    }

    /// <summary>
    /// 开始事务
    /// </summary>
    public void TransactionBegin()
    {
        // Requires an open connection, so load must run first; ReadUncommitted lets queries inside
        // this transaction read rows other sessions have not committed yet.
        mMyTrans = myConnection.BeginTransaction(System.Data.IsolationLevel.ReadUncommitted);
    }

    /// <summary>
    /// 提交事务
    /// </summary>
    public void TransactionCommit()
    {
        // Throws if TransactionBegin was not called or the transaction already ended; commits
        // every command that had mMyTrans attached.
        mMyTrans.Commit();
    }

    /// <summary>
    /// 回滚事务
    /// </summary>
    public void TransactionRollback()
    {
        // Undoes every command run with mMyTrans attached; as with commit, the transaction must
        // still be live.
        mMyTrans.Rollback();
    }
    /// <summary>
    /// 销毁事务
    /// </summary>
    public void TransactionDispose()
    {
        // Releases the transaction object but leaves mMyTrans pointing at it, so a new
        // TransactionBegin should follow before more transactional work.
        mMyTrans.Dispose();
    }

    /// <summary>
    /// Lets a caller hand in a transaction started elsewhere on the same connection; DataButton
    /// uses it so its inner select runs inside the outer transaction.
    /// </summary>
    public OleDbTransaction Transaction
    {
        set { mMyTrans = value; }
        get { return mMyTrans; }
    }


    /// <summary>
    /// Runs the SQL on myConnection, joining mMyTrans when one is set, and returns the first column
    /// of the first row as text.
    /// </summary>
    public string ExecuteData_Scalar(string vMySqlStr)
    {
        OleDbCommand vSqlCom = new OleDbCommand(vMySqlStr, myConnection);
        if (mMyTrans != null)
            vSqlCom.Transaction = mMyTrans;
        // A database NULL comes back as an empty string, but a query that returns no rows gives
        // null from ExecuteScalar, and ToString then throws.
        return vSqlCom.ExecuteScalar().ToString();
    }

    /// <summary>
    /// 执行数据库添加SQL命令
    /// </summary>
    /// <param name="vMySqlStr">SQL命令</param>
    /// <returns></returns>
    public int ExecuteDataInsert(string vMySqlStr)
    {
        // Runs any non-query statement and returns the affected row count; despite the name it is
        // identical in behaviour to ExecuteDataUpdate.
        OleDbCommand vSqlCom = new OleDbCommand(vMySqlStr, myConnection);
        if (mMyTrans != null)
            vSqlCom.Transaction = mMyTrans;
        // Joins mMyTrans when set, so the insert commits or rolls back with the rest of the
        // transaction.
        return vSqlCom.ExecuteNonQuery();
    }
    /// <summary>
    /// 执行数据库修改SQL命令
    /// </summary>
    /// <param name="vMySqlStr">SQL命令</param>
    /// <returns></returns>
    public int ExecuteDataUpdate(string vMySqlStr)
    {
        // Returns the number of rows changed, so 0 means the WHERE clause matched nothing.
        OleDbCommand vSqlCom = new OleDbCommand(vMySqlStr, myConnection);
        if (mMyTrans != null)
            vSqlCom.Transaction = mMyTrans;
        return vSqlCom.ExecuteNonQuery();
    }
    /// <summary>
    /// 执行数据库修改SQL命令
    /// </summary>
    /// <param name="vMySqlStr">SQL命令</param>
    /// <returns></returns>
    public int ExecuteDataUpdate(System.Web.UI.Page vPage, string vMySqlStr)
    {
        // Overload that only forwards to the single-argument version.
        return ExecuteDataUpdate(vMySqlStr);
    }
    /// <summary>
    /// 执行数据库修改SQL命令
    /// </summary>
    /// <param name="vMySqlStr">SQL命令</param>
    /// <returns></returns>
    public int ExecuteDataUpdate(System.Web.UI.Page vPage, string vMySqlStr, OleDbTransaction vTrans)
    {
        // Uses the supplied transaction when given and falls back to mMyTrans otherwise.
        OleDbCommand vSqlCom = new OleDbCommand(vMySqlStr, myConnection);
        // If both vTrans and mMyTrans are null the command simply runs outside any transaction.
        vSqlCom.Transaction = vTrans ?? mMyTrans;
            return vSqlCom.ExecuteNonQuery();
    }

    /// <summary>
    /// 获取数据集（传入表名）
    /// </summary>
    /// <param name="vDataTable">数据表</param>
    /// <param name="vMySqlStr">SQL命令</param>
    public void GetDataTable(out DataTable vDataTable, string vMySqlStr)
    {
        try
        {
            // Fills a new table that belongs to a fresh DataSet; unlike GetDataSet this select
            // does not attach mMyTrans.
            OleDbDataAdapter vDA = new OleDbDataAdapter();

            vDA.SelectCommand = new OleDbCommand();
            vDA.SelectCommand.Connection = myConnection;
            vDA.SelectCommand.CommandText = vMySqlStr;
            DataSet vDS = new DataSet();
            // Tables.Add with no name creates an auto-named table, so callers should address it
            // through the returned reference.
            vDataTable = vDS.Tables.Add();
            vDA.Fill(vDataTable);

        }
        catch (Exception exp)
        {
            // The out value must be assigned before leaving by throw, and null is used; the
            // exception still reaches the caller unchanged.
            vDataTable = null;
            throw;
        }
    }
    /// <summary>
    /// 获取数据集（传入表名）
    /// </summary>
    /// <param name="vPage"></param>
    /// <param name="vDataTable"></param>
    /// <param name="vMySqlStr"></param>
    /// <param name="vTableName"></param>
    public void GetDataTable(ref DataTable vDataTable, string vMySqlStr, string vTableName)
    {
        try
        {
            // Fills the table the caller passed in, so rows are appended to any it already holds;
            // vTableName does not reach the query.
            OleDbDataAdapter vDA = new OleDbDataAdapter();

            vDA.SelectCommand = new OleDbCommand();
            vDA.SelectCommand.Connection = myConnection;
            vDA.SelectCommand.CommandText = vMySqlStr;
            // The caller must pass a non-null table; the command does not attach mMyTrans.
            vDA.Fill(vDataTable);

        }
        catch (Exception exp)
        {
            vDataTable = null;
            throw;
        }
    }

    /// <summary>
    /// 获取数据集
    /// </summary>
    /// <param name="vDataSet">数据集</param>
    /// <param name="vMySqlStr">SQL命令</param>
    public void GetDataSet(out DataSet vDSnews, string vMySqlStr)
    {
        // Runs a select into a new DataSet, attaching mMyTrans so the read can see uncommitted
        // changes made in the same transaction.
        OleDbDataAdapter vDA = new OleDbDataAdapter();

        vDA.SelectCommand = new OleDbCommand();
        vDA.SelectCommand.Connection = myConnection;
        vDA.SelectCommand.CommandText = vMySqlStr;
        // Setting Transaction to null is harmless when no transaction is active.
        vDA.SelectCommand.Transaction = mMyTrans;
        DataSet vDS = new DataSet();
        vDA.Fill(vDS);
        vDA.Dispose();

        // The caller receives the same DataSet object that was just filled; DataButton and the
        // other chip writers read Tables[0] of it.
        vDSnews = vDS;
        vDS.Dispose();
    }
    /// <summary>
    /// 获取数据集（传入表名）
    /// </summary>
    /// <param name="vPage"></param>
    /// <param name="vDataSet">数据集</param>
    /// <param name="vMySqlStr">SQL命令</param>
    public void GetDataSet(System.Web.UI.Page vPage, out DataSet vDSnews, string vMySqlStr)
    {
        // Overload that only forwards to GetDataSet without the page argument.
        GetDataSet(out vDSnews, vMySqlStr);
    }
    /// <summary>
    /// 获取数据集
    /// </summary>
    /// <param name="vDataSet">数据集</param>
    /// <param name="vMySqlStr">SQL命令</param>
    public void GetDataSet(System.Web.UI.Page vPage, out OleDbDataReader vMyReader, string vMySqlStr, string vTableName)
    {
        // Returns an open reader; the caller must close it before running another command on this
        // connection, and this select does not attach mMyTrans.
        OleDbCommand vSqlCom = new OleDbCommand(vMySqlStr, myConnection);

        vMyReader = vSqlCom.ExecuteReader();
    }
    /// <summary>
    /// 获取数据集（传入表名）
    /// </summary>
    /// <param name="vPage"></param>
    /// <param name="vDataSet">数据集</param>
    /// <param name="vMySqlStr"></param>
    /// <param name="vTableName"></param>
    public void GetDataSet(System.Web.UI.Page vPage, out DataSet vDSnews, string vMySqlStr, string vTableName)
    {
        // Same as GetDataSet, but the result table is named vTableName and the select runs without
        // mMyTrans.
        OleDbDataAdapter vDA = new OleDbDataAdapter();

        vDA.SelectCommand = new OleDbCommand();
        vDA.SelectCommand.Connection = myConnection;
        vDA.SelectCommand.CommandText = vMySqlStr;
        DataSet vDS = new DataSet();
        // Fill with a table name creates or appends to a table of that name inside vDS.
        vDA.Fill(vDS, vTableName);
        vDA.Dispose();

        vDSnews = vDS;
        vDS.Dispose();
    }


    /// <summary>
    /// 获取当前查询结果数据记录数
    /// </summary>
    /// <param name="vPage">System.Web.UI.Page</param>
    /// <param name="vTableName">数据表名称</param>
    /// <param name="vQueryWhere">数据查询条件</param>
    /// <returns>当前查询结果数据记录数</returns>
    public long GetRecordCount(System.Web.UI.Page vPage, string vTableName, string vQueryWhere)
    {
        try
        {
            // vQueryWhere is appended after the table name as it is, so it must carry its own
            // WHERE keyword or be empty; for example "Users" and "where unpass = 0" count members
            // with unpass 0.
            OleDbCommand vSqlCom = new OleDbCommand("SELECT   count(1) as RecordCount FROM " + vTableName + " " + vQueryWhere, myConnection);
            // count(1) always returns one row, so ExecuteScalar is never null here; long.Parse
            // turns the provider's numeric text into the result.
            long vRecordCount = long.Parse(vSqlCom.ExecuteScalar().ToString());

            return vRecordCount;
        }
        catch (OleDbException oe)
        {
            throw;
        }
        catch (Exception exp)
        {
            throw;
        }
    }


    /// <summary>
    /// 获取指定范围的数据记录
    /// </summary>
    /// <param name="vDataSet">数据集</param>
    /// <param name="vTableName">数据表名称</param>
    /// <param name="vQueryWhere">数据查询条件</param>
    /// <param name="vRecordStartId">数据查询开始范围</param>
    /// <param name="vRecordEndId">数据查询结束范围</param>
    public void GetDataSetList(out DataSet vDSnews, string vMySqlStr, long vRecordStartId, long vRecordEndId)
    {
        // The long range values are narrowed to int for the adapter's Fill overload.
        int vrstart = (int)vRecordStartId;
        int vrend = (int)vRecordEndId;
        OleDbDataAdapter vDA = new OleDbDataAdapter();

        vDA.SelectCommand = new OleDbCommand();
        vDA.SelectCommand.Connection =myConnection;
        vDA.SelectCommand.CommandText = vMySqlStr;
        DataSet vDS = new DataSet();
        // Fill skips the first vrstart rows and then keeps at most vrend rows in a table named
        // "temp"; for example start 20 and 10 returns rows 21 to 30 of the result.
        vDA.Fill(vDS, vrstart, vrend, "temp");
        vDA.Dispose();

        vDSnews = vDS;
        vDS.Dispose();
    }
    /// <summary>
    /// 取得公司章程
    /// </summary>
    /// <param name="vCoNo">公司代码</param>
    /// <param name="vCoBylaw">公司章程</param>
    public bool CoInfo_CoBylaw(string vCoNo, out string vCoBylaw, string vGameType)
    {
        try
        {
            string vSqlStr = "";
            // Picks which bylaw column is read, aliased to CoBylaw; a game type other than TM, D3
            // or P3 leaves the SQL empty, so the reader call throws and the exception is rethrown.
            switch (vGameType)
            {
                case "TM":
                    vSqlStr = "SELECT  CoName,CoNameCaption,CoBylaw as CoBylaw   FROM CoSystem  WHERE CoNo  =@CoNo  ";
                    break;
                case "D3":
                    vSqlStr = "SELECT  CoName,CoNameCaption, CoBylawD3  as CoBylaw   FROM CoSystem  WHERE CoNo  =@CoNo  ";
                    break;
                case "P3":
                    vSqlStr = "SELECT  CoName,CoNameCaption,CoBylawP3 as CoBylaw   FROM CoSystem  WHERE CoNo  =@CoNo  ";
                    break;
            }
            OleDbCommand vSqlCom = new OleDbCommand(vSqlStr, myConnection);
            // Null company codes become an empty string so the parameter always carries a value.
            OleDbParameter MyParameter = new OleDbParameter("@CoNo", OleDbType.VarChar, 50);
            MyParameter.Value = vCoNo ?? "";
            vSqlCom.Parameters.Add(MyParameter);
            OleDbDataReader vSqlReader = vSqlCom.ExecuteReader();
            // The out value must be set even when no company row exists, in which case the result
            // is an empty string and the method still returns true.
            vCoBylaw = "";
            if (vSqlReader.Read())
            {
                vCoBylaw = vSqlReader["CoBylaw"].ToString();
                // Replaces the placeholder "[CoName]" with the company name first, then "[Co]"
                // with the caption; text inserted by the first replace is scanned again by the
                // second.
                vCoBylaw = vCoBylaw.Replace("[CoName]", vSqlReader["CoName"].ToString());
                vCoBylaw = vCoBylaw.Replace("[Co]", vSqlReader["CoNameCaption"].ToString());
            }
            // Disposing the reader frees the connection for the next command, which OleDb needs
            // because only one open reader per connection is allowed.
            vSqlReader.Dispose();

            return true;

        }
        catch (OleDbException oe)
        {
            throw;
        }
        catch (Exception exp)
        {
            throw;
        }
    }
    /// <summary>
    /// 取得公司协议
    /// </summary>
    /// <param name="vCoNo">公司代码</param>
    /// <param name="vCoAgreement">公司协议</param>
    public bool CoInfo_CoAgreement(string vCoNo, out string vCoAgreement)
    {
        try
        {
            // Same lookup and placeholder substitution as CoInfo_CoBylaw, but for the agreement
            // text and without a game-type choice.
            OleDbCommand vSqlCom = new OleDbCommand("SELECT  CoName,CoNameCaption,CoAgreement   FROM CoSystem  WHERE CoNo  =@CoNo  ", myConnection);
            OleDbParameter MyParameter = new OleDbParameter("@CoNo", OleDbType.VarChar, 50);
            MyParameter.Value = vCoNo ?? "";
            vSqlCom.Parameters.Add(MyParameter);
            OleDbDataReader vSqlReader = vSqlCom.ExecuteReader();
            vCoAgreement = "";
            if (vSqlReader.Read())
            {
                vCoAgreement = vSqlReader["CoAgreement"].ToString();
                vCoAgreement = vCoAgreement.Replace("[CoName]", vSqlReader["CoName"].ToString());
                vCoAgreement = vCoAgreement.Replace("[Co]", vSqlReader["CoNameCaption"].ToString());

            }
            vSqlReader.Dispose();

            return true;

        }
        catch (OleDbException oe)
        {
            // On failure the message is returned in the out value with single quotes turned into
            // spaces, so a caller can place it inside a single-quoted string, and the method
            // returns false.
            vCoAgreement = oe.Message.ToString().Replace("'", " ");
            return false;
        }
        catch (Exception exp)
        {
            vCoAgreement = exp.Message.ToString().Replace("'", " ");
            return false;
        }
    }
    /// <summary>
    /// 取得公司抬头名
    /// </summary> 
    /// <param name="vCoName">公司名称</param>
    public bool CoInfo_CoName(out string vCoName)
    {
        try
        {
            // Reads the first company marked ExclusiveModeUse = 1; when several match, the
            // provider's row order decides which name comes back.
            OleDbCommand vSqlCom = new OleDbCommand("SELECT  CoName   FROM CoSystem  WHERE ExclusiveModeUse  = 1  ", myConnection);
            OleDbDataReader vSqlReader = vSqlCom.ExecuteReader();
            vCoName = "";
            if (vSqlReader.Read())
            {
                vCoName = vSqlReader["CoName"].ToString();
            }
            vSqlReader.Dispose();

            return true;

        }
        catch (OleDbException oe)
        {
            // Errors come back as message text in vCoName with false, the same convention as
            // CoInfo_CoAgreement.
            vCoName = oe.Message.ToString().Replace("'", " ");
            return false;
        }
        catch (Exception exp)
        {
            vCoName = exp.Message.ToString().Replace("'", " ");
            return false;
        }
    }

    /// <summary>
    /// 取得公司维修系统时间  
    /// </summary>
    /// <param name="vLoginClass">登入类别 0.会员</param>
    /// <param name="vCoName">公司名称</param>
    /// <param name="vSysUpdateNet">是否开启网站维修</param>
    /// <param name="vMessage">网站维修说明</param>
    /// <param name="vSysUpdateTime">网站维修结束时间</param>
    public bool CoInfo_UpateNet(byte vLoginClass, out bool vSysUpdateNet, out string vCoName, out string vMessage, out string vSysUpdateTime)
    {
        // Out values are set before the try so every path, including the catch blocks, returns
        // defined values.
        vSysUpdateNet = false;
        vCoName = "";
        vMessage = "";
        vSysUpdateTime = "";
        try
        {
           
            OleDbCommand vSqlCom = new OleDbCommand("SELECT  CoNo,CoName, UserMaintainStart,UserMaintainEnd,ManageMaintainStart,ManageMaintainEnd   FROM CoSystem  WHERE ExclusiveModeUse  = 1  ", myConnection);
            OleDbDataReader vSqlReader = vSqlCom.ExecuteReader();
            string vCoNo = "";
            bool vFind = false;
            string vStar = "";
            string vEnd = "";
            if (vSqlReader.Read())
            {
                vFind = true;
                vCoName = vSqlReader["CoName"].ToString();
                vCoNo = vSqlReader["CoNo"].ToString();
                // Login class 0 reads the member maintenance window; any other value reads the
                // management window.
                if (vLoginClass == 0)
                {
                    vStar = vSqlReader["UserMaintainStart"].ToString();
                    vEnd = vSqlReader["UserMaintainEnd"].ToString();
                }
                else
                {
                    vStar = vSqlReader["ManageMaintainStart"].ToString();
                    vEnd = vSqlReader["ManageMaintainEnd"].ToString();
                }
                
            }
            vSqlReader.Dispose();

            // The end time is handed back even when maintenance is not active; when no company row
            // matched it stays empty.
            vSysUpdateTime = vEnd;

            //没有设定
            if (!vFind)
                return false;
            // Maintenance is active when start <= now < end; for example start 02:00, end 04:00
            // and now 03:00 gives true, while now exactly 04:00 gives false.
            DateTime vDateNow = ClsGetNow.GetNowTimeZone(mTimeZone);
            // An empty or unparseable start or end value makes DateTime.Parse throw, which the
            // catch turns into false with the message in vCoName.
            if ((DateTime.Compare(vDateNow, DateTime.Parse(vStar)) >= 0 &&
                DateTime.Compare(vDateNow, DateTime.Parse(vEnd)) < 0))
            {
                vSysUpdateNet = true;
            }
            else
            {
                vSysUpdateNet = false;
            }

            //有設定 關閉維修
            if (!vSysUpdateNet)
                return true;

            // Without a company code the notice lookup cannot run, so the method reports false
            // even though maintenance is on.
            if (vCoNo == "")
                return false;

            // Fetches the maintenance notice for this company; if no TmNoWin row exists, vMessage
            // stays empty and the method still returns true.
            OleDbCommand vSqlCom1 = new OleDbCommand("SELECT SysId, tmwinmemo, tmManageMemo  FROM TmNoWin where CoNo = @CoNo", myConnection);
            OleDbParameter MyParameter = new OleDbParameter("@CoNo", OleDbType.VarChar, 50);
            MyParameter.Value = vCoNo;
            vSqlCom1.Parameters.Add(MyParameter);
            vSqlReader = vSqlCom1.ExecuteReader();
            if (vSqlReader.Read())
            {
                // Members (class 0) get tmwinmemo and every other login class gets tmManageMemo,
                // matching the window choice above.
                if (vLoginClass == 0)
                {
                    vMessage = vSqlReader["tmwinmemo"].ToString();
                }
                else
                {
                    vMessage = vSqlReader["tmManageMemo"].ToString();
                }
            }
            vSqlReader.Dispose();


            return true;
        }
        catch (OleDbException oe)
        {
            // Both catch blocks put the error text in vCoName, so a false return can mean either
            // no company row or an error.
            vCoName = oe.Message.ToString().Replace("'", " ");
            return false;
        }
        catch (Exception exp)
        {
            vCoName = exp.Message.ToString().Replace("'", " ");
            return false;
        }
    }
    /// <summary>
    /// 管理系統條除再線的會員
    /// </summary>
    /// <param name="vCoNo">公司代码</param>
    ///  <param name="vUserType">用户类别</param>
    /// <param name="vUserId">会员登入UserId</param>
    public bool admin_UserLineOut(string vCoNo, string vUserType, string vUserId)
    {
        try
        {
            OleDbCommand vSqlCom = new OleDbCommand();
            OleDbCommand vSqlCom1 = new OleDbCommand();
            string vUserName = "";
            // User type "0" works on SystemUsers and types "1" and "2" on the admin tables;
            // vUserName is the session name later matched in T_SystemSession. Any other type
            // leaves both commands empty, which throws and returns false.
            switch (vUserType)
            {
                case "0":
                    // DateAdd('n', -3, ...) moves enddate back three minutes, and SessionId '1'
                    // stops the stored session id from matching the user's live session.
                    vSqlCom1.CommandText = "update SystemUsers set enddate =DateAdd('n',-3, enddate) ,SessionId =  '1' where UserId = @UserId and CoNo = @CoNo";
                    vSqlCom.CommandText = "SELECT SessionId  FROM SystemUsers where UserId = @UserId and CoNo = @CoNo ";
                    
                    vUserName = "Userid";
                    break;
                case "1":
                    vSqlCom1.CommandText = "update ManageAdmin set enddate =DateAdd('n',-3, enddate)  ,SessionId =  '1' where AdminId = @UserId and CoNo = @CoNo ";
                    vSqlCom.CommandText = "SELECT SessionId  FROM ManageAdmin where AdminId = @UserId and CoNo = @CoNo ";
                    vUserName = "Adminid";
                    break;
                case "2":
                    vSqlCom1.CommandText = "update ManageAdmin_Helper set enddate =DateAdd('n',-3, enddate) ,SessionId =  '1' where AdminId = @UserId and CoNo = @CoNo ";
                    vSqlCom.CommandText = "SELECT SessionId  FROM ManageAdmin_Helper  where AdminId = @UserId and CoNo = @CoNo ";
                    vUserName = "Adminid";
                    break;
            }

            vSqlCom.Connection = myConnection;
            OleDbParameter MyParameter;
            MyParameter = new OleDbParameter("@UserId", OleDbType.VarChar, 50);
            MyParameter.Value = vUserId;
            vSqlCom.Parameters.Add(MyParameter);
            MyParameter = new OleDbParameter("@CoNo", OleDbType.VarChar, 50);
            MyParameter.Value = vCoNo;
            vSqlCom.Parameters.Add(MyParameter);

            // The session id must be read before the update below overwrites it with '1'; if the
            // user row does not exist ExecuteScalar returns null, ToString throws, and the method
            // returns false.
            string vSessionID = vSqlCom.ExecuteScalar().ToString();

            // Removes the user's session row first; SessionDelete has no catch, so its errors
            // surface here and end in false.
            SessionDelete(vSessionID, vUserName);

            // The update gets its own parameter objects because one OleDbParameter cannot belong
            // to two commands.
            vSqlCom1.Connection = myConnection;
            MyParameter = new OleDbParameter("@UserId", OleDbType.VarChar, 50);
            MyParameter.Value = vUserId;
            vSqlCom1.Parameters.Add(MyParameter);
            MyParameter = new OleDbParameter("@CoNo", OleDbType.VarChar, 50);
            MyParameter.Value = vCoNo;
            vSqlCom1.Parameters.Add(MyParameter);
            // Returns true only when the user row was actually changed.
            int vUpdateVar = vSqlCom1.ExecuteNonQuery();
            if (vUpdateVar > 0)
                return true;
            else
                return false;
        }
        catch (OleDbException oe)
        {
            return false;
        }
        catch (Exception exp)
        {
            return false;
        }
    }

    /// <summary>
    /// 登入時間紀錄
    /// </summary>
    /// <param name="vPage">System.Web.UI.Page</param>
    /// <param name="vCoNo">公司代码</param>
    ///  <param name="vUserType">用户类别</param>
    /// <param name="vUserId">会员登入UserId</param>
    public bool LoginLineTime(System.Web.UI.Page vPage, string vCoNo, string vUserType, string vUserId)
    {
        try
        {
            // The live ASP.NET session id is compared with the stored SessionId, so only the
            // session that logged in last can refresh its enddate.
            string vSessionID = vPage.Session.SessionID; ;
            DateTime vNowDate = ClsGetNow.GetNowTimeZone(mTimeZone);
            OleDbCommand vSqlCom = new OleDbCommand();  
            switch (vUserType)
            {
                case "0":
                    // The current time is written as text from DateTime.ToString, so its format
                    // follows the server culture; unpass = 0 limits the refresh to accounts with
                    // that flag.
                    vSqlCom.CommandText = "update SystemUsers set enddate = '" + vNowDate.ToString() + "'   where UserId = @UserId and CoNo = @CoNo and unpass = 0 and SessionId = @SessionId";
                    break;
                case "1":
                    vSqlCom.CommandText = "update ManageAdmin set enddate =  '" + vNowDate.ToString() + "'  where AdminId = @UserId and CoNo = @CoNo and unpass = 0 and SessionId = @SessionId";
                    break;
                case "2":
                    vSqlCom.CommandText = "update ManageAdmin_Helper set enddate =  '" + vNowDate.ToString() + "'   where AdminId = @UserId and CoNo = @CoNo and unpass = 0 and SessionId = @SessionId";
                    break;
            }
            vSqlCom.Connection = myConnection;
            OleDbParameter MyParameter = new OleDbParameter("@UserId", OleDbType.VarChar, 50);
            MyParameter.Value = vUserId;
            vSqlCom.Parameters.Add(MyParameter);
            MyParameter = new OleDbParameter("@CoNo", OleDbType.VarChar, 50);
            MyParameter.Value = vCoNo;
            vSqlCom.Parameters.Add(MyParameter);
            // Parameters are added as UserId, CoNo, SessionId, matching their order in the WHERE
            // clause, since OleDb binds by position.
            MyParameter = new OleDbParameter("@SessionId", OleDbType.VarChar, 250);
            MyParameter.Value = vSessionID;
            vSqlCom.Parameters.Add(MyParameter);
            // Zero rows changed means the user, company, flag or session did not match, and false
            // is returned.
            int vUpdateVar = vSqlCom.ExecuteNonQuery();
            if (vUpdateVar > 0)
                return true;
            else
                return false;
        }
        catch (OleDbException oe)
        {
            return false;
        }
        catch (Exception exp)
        {
            return false;
        }
    }

    /// <summary>
    /// 檢查登入KEY
    /// </summary>
    /// <param name="vSessionId"></param>
    /// <param name="vSessionName"></param>
    public  void SessionDelete(string vSessionId, string vSessionName)
    {
        // Deletes the session row matching both id and name; it has no catch, so failures reach
        // the caller, and deleting a row that does not exist is not an error.
        OleDbCommand vMyCommand = new OleDbCommand();
        vMyCommand.CommandText = "delete from T_SystemSession  where SessionId =@SessionId and SessionName = @SessionName ";
        OleDbParameter vSessionId_1 = new OleDbParameter("@SessionId", OleDbType.VarChar, 250);
        vSessionId_1.Value = vSessionId;
        vMyCommand.Parameters.Add(vSessionId_1);

        OleDbParameter vSessionName_1 = new OleDbParameter("@SessionName", OleDbType.VarChar, 250);
        vSessionName_1.Value = vSessionName;
        vMyCommand.Parameters.Add(vSessionName_1);
        vMyCommand.Connection = myConnection;
        vMyCommand.ExecuteNonQuery();
    }


    /// <summary>
    /// 紀錄歷史單身刪除資料
    /// </summary>
    /// <param name="vCoNo">公司代码</param>
    ///  <param name="vManageId">經營暱稱</param>
    ///  <param name="vChipType">單身類別</param>
    /// <param name="vChipId">單身編號</param>
    public  bool chip_delete(string vCoNo, string vManageId, string vChipType, string vChipId)
    {
        try
        {
            string vSqlStr_1 = "";
           
            // Chip type "0", "1" and "2" select the tmwin, d3win and p3win table; any other value
            // leaves the SQL empty and ends in false.
            switch (vChipType)
            {
                case "0":
                    vSqlStr_1 = "select userid ,tmje from tmwin    where sysid = @lsysid and CoNo = @lCoNo  ";
                    break;
                case "1":
                    vSqlStr_1 = "select userid ,tmje from d3win    where sysid = @lsysid and CoNo = @lCoNo  ";
                    break;
                case "2":
                    vSqlStr_1 = "select userid ,tmje from p3win    where sysid = @lsysid and CoNo = @lCoNo  ";
                    break;
            }
            // Reads the owner and amount of the chip before flagging it, because the amount is
            // needed to lower the member's used credit afterwards.
            OleDbDataAdapter vDA = new OleDbDataAdapter(vSqlStr_1, myConnection);

            // The chip id string is given to an Integer parameter; a non-numeric id fails at
            // execution and the method returns false.
            OleDbParameter vsysid_1 = new OleDbParameter("@lsysid", OleDbType.Integer);
            vsysid_1.Value = vChipId;
            vDA.SelectCommand.Parameters.Add(vsysid_1);

       
            OleDbParameter vCoNo_1 = new OleDbParameter("@lCoNo", OleDbType.VarChar, 50);
            vCoNo_1.Value = vCoNo;
            vDA.SelectCommand.Parameters.Add(vCoNo_1);


            string vUserId="";
            string vTmje="0";

            DataSet vDS = new DataSet();
            vDA.Fill(vDS);
            // A missing chip returns false before any change is made.
            if (vDS.Tables[0].Rows.Count != 0)
            {
                DataRow vDR = vDS.Tables[0].Rows[0];
                vUserId = vDR["userid"].ToString();
                vTmje = vDR["Tmje"].ToString();
            }
            else
                return false;

            // The update runs only when ManageDelete is still 0, so deleting the same chip twice
            // changes no row the second time and returns false, leaving the credit untouched.
            OleDbCommand vSqlCom = new OleDbCommand();
            switch (vChipType)
            {
                case "0":
                    vSqlCom.CommandText = "update tmWin set ManageId =@lManageId ,ManageDelete =  1 where sysid = @lsysid and CoNo = @lCoNo and ManageDelete = 0 ";
                    break;
                case "1":
                    vSqlCom.CommandText = "update d3Win set ManageId =@lManageId ,ManageDelete =  1 where sysid = @lsysid and CoNo = @lCoNo and ManageDelete = 0 ";
                    break;
                case "2":
                    vSqlCom.CommandText = "update p3Win set ManageId =@lManageId ,ManageDelete =  1 where sysid = @lsysid and CoNo = @lCoNo and ManageDelete = 0 ";
                    break;
            }
            vSqlCom.Connection = myConnection;

            OleDbParameter vManageIdParam = new OleDbParameter("@lManageId", OleDbType.VarChar, 50);
            vManageIdParam.Value = vManageId;
            vSqlCom.Parameters.Add(vManageIdParam);

            OleDbParameter vsysid = new OleDbParameter("@lsysid", OleDbType.Integer);
            vsysid.Value = vChipId;
            vSqlCom.Parameters.Add(vsysid);

            OleDbParameter vCoNoParam = new OleDbParameter("@lCoNo", OleDbType.VarChar, 50);
            vCoNoParam.Value = vCoNo;
            vSqlCom.Parameters.Add(vCoNoParam);

            // Only a successful flag update goes on to adjust credit, keeping the two changes in
            // step.
            int vUpdateVar = vSqlCom.ExecuteNonQuery();
            if (vUpdateVar > 0)
            {
                // The amount read from the chip is written into the SQL as a number; for example
                // tmje 50 and xyndyy 300 leave xyndyy at 250. The credit update's row count does
                // not change the true result.
                OleDbCommand vSqlCom_1 = new OleDbCommand("update systemusers  set xyndyy = xyndyy- " + vTmje + "  where CoNo = @lCoNo and userid = @luserid  ", myConnection);
                OleDbParameter MyParameter = new OleDbParameter("@lCoNo", OleDbType.VarChar, 50);
                MyParameter.Value = vCoNo;
                vSqlCom_1.Parameters.Add(MyParameter);

                MyParameter = new OleDbParameter("@luserid", OleDbType.VarChar, 50);
                MyParameter.Value = vUserId;
                vSqlCom_1.Parameters.Add(MyParameter);
                int vUpdate = vSqlCom_1.ExecuteNonQuery();

                return true;
            }
            else
                return false;
        }
        catch (OleDbException oe)
        {
            return false;
        }
        catch (Exception exp)
        {
            return false;
        }
    }

    /// <summary>
    ///  新增會員下注單身子
    ///</summary>
    ///<param name="vGameType">遊戲種類</param>
    ///<param name="vtmnouser"></param>
    ///<param name="tmst"></param>
    ///<param name="vsysid">單身編號  20 張</param>
    ///<param name="vtmDateNo"></param>
    ///<param name="vTmTypeId">下注遊戲類別</param>
    ///<param name="vtmno"></param>
    ///<param name="vtmnoMemo"></param>
    ///<param name="vtmje"></param>
    ///<param name="vTmTypePl">中獎賠率</param>
    ///<param name="vTmTypePla">中獎和盤賠率</param>
    ///<param name="vTmTypeFs">贏水計算方式 (0.實數 1.%數 2.賠率比例)</param> 
    ///<param name="vTmTypeFsD">d位贏水</param> 
    ///<param name="vTmTypeFsC">c位贏水</param> 
    ///<param name="vTmTypeFsB">b位贏水</param> 
    ///<param name="vTmTypeFsA">a位贏水</param> 
    ///<param name="vIpAddress">會員登入IP</param>
    ///<param name="vValidate"></param>
    ///<param name="vUserLevel">會員層ID</param>
    ///<param name="vRateMoney">單身匯水金額</param>
    ///<param name="vrandomNo">下注隨機號碼</param>
    ///<param name="vUserId">會員登入ID</param>
    ///<param name="vuserDate">下註時間</param>
    ///<param name="vCoNo">公司代碼</param>
    ///<param name="vPercentNumD">層數</param>
    ///<param name="vPercentNumC">層數</param>
    ///<param name="vPercentNumB">層數</param>
    ///<param name="vPercentNumA">層數</param>
    ///<param name="vChipSupplement">補貨註記</param>
    ///<returns></returns>
    public bool Chip_WinMoney_Insert(OleDbTransaction vmyTrans,string vGameType,byte vChipType, string vAdminId, string vtmnouser, string vsysid, string vtmDateNo,
                                     string vTmTypeId, string vtmno, string vtmnoMemo, string vtmje, string vTmTypePl, string vTmTypeFs, string vTmTypeFsD,
                                     string vTmTypeFsC, string vTmTypeFsB, string vTmTypeFsA, string vIpAddress, string vValidate, string vUserLevel, string vRateMoney,
                                     string vrandomNo, string vUserId, string vuserDate, string vCoNo, string vPercentNumD, string vPercentNumC, string vPercentNumB,
                                     string vPercentNumA, string vChipSupplement)
    {
        try
        {
            string vSqlStr = "";
            // Picks the WinManage table for the game; only the tm statement has a ChipSupplement
            // column, and an unknown game type leaves the SQL empty so execution fails and false
            // is returned.
            switch(vGameType.ToLower())
            {
                case "tm":
                    vSqlStr = "Insert into tmWinManage (tmnouser,tmwin,tmwinje,tmSysNo, tmDateNo, TmTypeId, tmno, tmnoMemo,   tmje, TmTypePl, TmTypeFs,  TmTypeFsD, TmTypeFsC, TmTypeFsB, TmTypeFsA,  IpAddress,validate,UserLevel,RateMoney,randomNo, UserId, ManageId, userDate,  CoNo ,PercentNumD,PercentNumC,PercentNumB,PercentNumA,ChipSupplement ) VALUES (@tmnouser,@tmwin,@tmwinje,@tmSysNo,@tmDateNo,@TmTypeId,@tmno,@tmnoMemo,@tmje,@TmTypePl," +
                    "@lTmTypeFs,  @lTmTypeFsD, @lTmTypeFsC, @lTmTypeFsB, @lTmTypeFsA,@IpAddress,@validate,@UserLevel,@RateMoney,@randomNo," +
                    "@UserId,@ManageId,@userDate,@CoNo,@PercentNumD,@PercentNumC,@PercentNumB,@PercentNumA,@ChipSupplement)";

                    break;
                case "d3":
                    vSqlStr = "Insert into d3WinManage (tmnouser,tmwin,tmwinje,tmSysNo, tmDateNo, TmTypeId, tmno, tmnoMemo,   tmje, TmTypePl, TmTypeFs,  TmTypeFsD, TmTypeFsC, TmTypeFsB, TmTypeFsA,  IpAddress,validate,UserLevel,RateMoney,randomNo, UserId, ManageId, userDate,  CoNo ,PercentNumD,PercentNumC,PercentNumB,PercentNumA  ) VALUES (@tmnouser,@tmwin,@tmwinje,@tmSysNo,@tmDateNo,@TmTypeId,@tmno,@tmnoMemo,@tmje,@TmTypePl," +
                        "@lTmTypeFs,  @lTmTypeFsD, @lTmTypeFsC, @lTmTypeFsB, @lTmTypeFsA,@IpAddress,@validate,@UserLevel,@RateMoney,@randomNo," +
                        "@UserId,@ManageId,@userDate,@CoNo,@PercentNumD,@PercentNumC,@PercentNumB,@PercentNumA)";

                    break;
                case "p3":
                    vSqlStr = "Insert into p3WinManage (tmnouser,tmwin,tmwinje,tmSysNo, tmDateNo, TmTypeId, tmno, tmnoMemo,   tmje, TmTypePl, TmTypeFs,  TmTypeFsD, TmTypeFsC, TmTypeFsB, TmTypeFsA,  IpAddress,validate,UserLevel,RateMoney,randomNo, UserId, ManageId, userDate,  CoNo ,PercentNumD,PercentNumC,PercentNumB,PercentNumA  ) VALUES (@tmnouser,@tmwin,@tmwinje,@tmSysNo,@tmDateNo,@TmTypeId,@tmno,@tmnoMemo,@tmje,@TmTypePl," +
                        "@lTmTypeFs,  @lTmTypeFsD, @lTmTypeFsC, @lTmTypeFsB, @lTmTypeFsA,@IpAddress,@validate,@UserLevel,@RateMoney,@randomNo," +
                        "@UserId,@ManageId,@userDate,@CoNo,@PercentNumD,@PercentNumC,@PercentNumB,@PercentNumA)";


                        break;
            }
            OleDbCommand vSqlCom = new OleDbCommand(vSqlStr, myConnection);
            double vwinmoney=0;
            // Chip type decides the win amount written to tmwinje; types other than 0, 1 and 2
            // keep every value as passed and write 0.
            switch(vChipType)
            {
                case 0:
                    // Type 0 zeroes all win-water inputs, and vwinmoney stays 0.
                    vTmTypeFs ="0";
                    vTmTypeFsD ="0";
                    vTmTypeFsC ="0";
                    vTmTypeFsB ="0";
                    vTmTypeFsA ="0";
                    break;

                case 1:  //會員下注贏水(輸)金額
                // Type 1 takes the percentage in vTmTypeFs and subtracts the stake: tmje 100 and
                // Fs 90 give 100*90/100 - 100 = -10.
                vwinmoney= ((double.Parse(vtmje)*double.Parse(vTmTypeFs))/100)-double.Parse(vtmje);
                    break;
                case 2:
                    // Type 2 uses the odds: odds above 2 subtract the stake (100 at 40 gives
                    // 3900), while odds of 2 or less do not (100 at 1.95 gives 195).
                    if (double.Parse(vTmTypePl) > 2)
                        vwinmoney = (double.Parse(vtmje) * double.Parse(vTmTypePl)) - double.Parse(vtmje);
                    else
                        vwinmoney = (double.Parse(vtmje) * double.Parse(vTmTypePl));
                    break;
            }
         
            // Parameters are added in the same order as the VALUES list, since OleDb binds by
            // position; the values are strings and the provider converts them to the declared
            // types.
            vSqlCom.Parameters.Add("@tmnouser", OleDbType.Integer).Value = vtmnouser;
            vSqlCom.Parameters.Add(new OleDbParameter("@tmwin", OleDbType.TinyInt, 8));
            vSqlCom.Parameters["@tmwin"].Value = vChipType;
            vSqlCom.Parameters.Add(new OleDbParameter("@tmwinje", OleDbType.Double, 12));
            vSqlCom.Parameters["@tmwinje"].Value = vwinmoney.ToString();
            vSqlCom.Parameters.Add("@tmSysNo", OleDbType.Integer).Value = vsysid;
            vSqlCom.Parameters.Add("@tmDateNo", OleDbType.Integer).Value = vtmDateNo;
            vSqlCom.Parameters.Add("@TmTypeId", OleDbType.VarChar).Value = vTmTypeId;
            vSqlCom.Parameters.Add("@tmno", OleDbType.VarChar).Value = vtmno;
            vSqlCom.Parameters.Add("@tmnoMemo", OleDbType.VarChar).Value = vtmnoMemo;
            vSqlCom.Parameters.Add("@tmje", OleDbType.Double).Value = vtmje;
            vSqlCom.Parameters.Add("@TmTypePl", OleDbType.Double).Value = vTmTypePl;

            // The five win-water values bind as Decimal under @l-prefixed names, which are the
            // names used in the VALUES list.
            OleDbParameter MyParameter = new OleDbParameter("@lTmTypeFs", OleDbType.Decimal);
            MyParameter.Value = vTmTypeFs;
            vSqlCom.Parameters.Add(MyParameter);
            MyParameter = new OleDbParameter("@lTmTypeFsD", OleDbType.Decimal);
            MyParameter.Value = vTmTypeFsD;
            vSqlCom.Parameters.Add(MyParameter);
            MyParameter = new OleDbParameter("@lTmTypeFsC", OleDbType.Decimal);
            MyParameter.Value = vTmTypeFsC;
            vSqlCom.Parameters.Add(MyParameter);
            MyParameter = new OleDbParameter("@lTmTypeFsB", OleDbType.Decimal);
            MyParameter.Value = vTmTypeFsB;
            vSqlCom.Parameters.Add(MyParameter);
            MyParameter = new OleDbParameter("@lTmTypeFsA", OleDbType.Decimal);
            MyParameter.Value = vTmTypeFsA;
            vSqlCom.Parameters.Add(MyParameter);
            vSqlCom.Parameters.Add("@IpAddress", OleDbType.VarChar).Value = vIpAddress;
            vSqlCom.Parameters.Add("@validate", OleDbType.VarChar).Value = vValidate;
            vSqlCom.Parameters.Add("@UserLevel", OleDbType.Integer).Value = vUserLevel;
            vSqlCom.Parameters.Add("@RateMoney", OleDbType.Double).Value = vRateMoney;
            vSqlCom.Parameters.Add("@randomNo", OleDbType.VarChar).Value = vrandomNo;
            vSqlCom.Parameters.Add("@UserId", OleDbType.VarChar).Value = vUserId;
            vSqlCom.Parameters.Add("@ManageId", OleDbType.VarChar).Value = vAdminId;
            vSqlCom.Parameters.Add("@userDate", OleDbType.VarChar).Value = vuserDate;
            vSqlCom.Parameters.Add("@CoNo", OleDbType.VarChar).Value = vCoNo;
            vSqlCom.Parameters.Add("@PercentNumD", OleDbType.VarChar).Value = vPercentNumD;
            vSqlCom.Parameters.Add("@PercentNumC", OleDbType.VarChar).Value = vPercentNumC;
            vSqlCom.Parameters.Add("@PercentNumB", OleDbType.VarChar).Value = vPercentNumB;
            vSqlCom.Parameters.Add("@PercentNumA", OleDbType.VarChar).Value = vPercentNumA;
            // The supplement flag is added only for tm, matching the extra column in that insert;
            // adding it for d3 or p3 would give the command one value too many.
            if (vGameType.ToLower() == "tm")
                vSqlCom.Parameters.Add("@ChipSupplement", OleDbType.VarChar).Value = vChipSupplement;

            // The insert runs inside the caller's transaction, and any failure returns false
            // without touching that transaction.
            vSqlCom.Transaction = vmyTrans;
            vSqlCom.ExecuteNonQuery();
            vSqlCom.Dispose();
            return true;
        }
        catch (OleDbException oe)
        {
            return false;
        }
        catch (Exception exp)
        {
            return false;
        }
    }


    /// <summary>
    /// 加入SQL命令參數: OleDb 依位置對應參數, 命令中每出現一個 vValues 的參數名稱就依序加入其值一次;
    /// 分次呼叫時, 先加入的參數在命令中須排在後加入的參數之前
    /// </summary>
    private static void AddParameters(OleDbCommand vSqlCom, OleDbType vType, Hashtable vValues)
    {
        // Scans the command text left to right for @name tokens, so a name that appears twice is
        // added twice and each position gets its own value.
        foreach (System.Text.RegularExpressions.Match vName in System.Text.RegularExpressions.Regex.Matches(vSqlCom.CommandText, @"@\w+"))
        {
            // Names not in the table are skipped, which lets a second call add a different set of
            // names with another OleDb type.
            if (vValues.ContainsKey(vName.Value))
                vSqlCom.Parameters.Add(vName.Value, vType).Value = vValues[vName.Value];
        }
    }

    /// <summary>
    ///  賠率設定-更新
    /// </summary>
    ///<param name="vCoNo">公司代碼</param>
    ///<param name="vAdminLevel">管理層等級 0 最大</param>
    ///<param name="vGameType">遊戲分類</param> 
    ///<param name="vTmClassId">遊戲分類</param> 
    ///<param name="vTmCaption">遊戲玩法顯示文字</param> 
    ///<param name="vTmType">賠率修改類別</param> 
    ///<param name="vTmPl">當前設定賠率</param> 
    ///<param name="lPlAValue">目前賠率設定[位於0為修改該賠率]</param> 
    ///<param name="lPlBValue">修改後b位的增減賠率</param> 
    ///<param name="lPlCValue">修改後c位的增減賠率</param> 
    ///<param name="lPlDValue">修改後d位的增減賠率</param> 
    ///<param name="lPlEValue">修改後e位的增減賠率</param> 
    ///<param name="lPlFValue">修改後f位的增減賠率</param> 
    ///<param name="lPlGValue">修改後g位的增減賠率</param>
    /// <param name="vTmTypeStop">賠率是否為停用玩法[1]</param>
    public bool Ot_PlSetup_Update(string vCoNo, string vAdminLevel, string vGameType, string vTmClassId, string vTmCaption,
        string vTmType, string vTmPl, string lPlAValue, string lPlBValue, string lPlCValue, string lPlDValue, string lPlEValue, string lPlFValue,
        string lPlGValue,out string vTmTypeStop)
    {
        // The out flag defaults to "0" and is replaced only after the update succeeds, so a
        // failure always reports "0".
        vTmTypeStop = "0";
        try
        {
               //==============更新該遊戲類型=====================
            string vSqlStr = "TmTypePl",vSqlSubStr = "", vSqlWhere = "";
            // The odds text is kept before any prefix handling; it is the value bound to every
            // @TmPl.
            vSqlWhere = vTmPl;
            vTmTypeStop="0";
            // vTmType names the odds column being edited (LA for TmTypePl, LB to LG for the _b to
            // _g columns) and builds the SET list used when lPlAValue is "0".
            switch (vTmType)
            {
                case "LA":
                    vSqlStr = "TmTypePl";
                    // For LA every column becomes the new value plus its own offset; for example
                    // TmPl 40 and PlB -1 give TmTypePl 40 and TmTypePl_b 39.
                    vSqlSubStr = "TmTypePl =@TmPl,TmTypePl_b =@TmPl+(@PlB),TmTypePl_c =@TmPl+(@PlC),TmTypePl_d =@TmPl+(@PlD)," +
                        "TmTypePl_e =@TmPl+(@PlE),TmTypePl_f =@TmPl+(@PlF),TmTypePl_g =@TmPl+(@PlG) ";
                    break;
                case "LB":
                    vSqlStr = "TmTypePl_b";
                    // For LB the new value lands on column b and the others keep their offsets
                    // relative to b; with TmPl 40, PlB -1 and PlC -2 this gives TmTypePl 41, _b 40
                    // and _c 39.
                    vSqlSubStr = "TmTypePl =@TmPl-(@PlB),TmTypePl_b =@TmPl+(@PlB-" +
                       "@PlB),TmTypePl_c =@TmPl+(@PlC-" +
                       "@PlB),TmTypePl_d =@TmPl+(@PlD-" +
                       "@PlB),TmTypePl_E =@TmPl+(@PlE-" +
                       "@PlB),TmTypePl_F =@TmPl+(@PlF-" +
                       "@PlB),TmTypePl_G =@TmPl+(@PlG-" +
                       "@PlB) ";
                    break;
                case "LC":
                    vSqlStr = "TmTypePl_c";
                    vSqlSubStr = "TmTypePl =@TmPl-(@PlC),TmTypePl_b =@TmPl+(@PlB-" +
                       "@PlC),TmTypePl_c =@TmPl+(@PlC-" +
                       "@PlC),TmTypePl_d =@TmPl+(@PlD-" +
                       "@PlC),TmTypePl_E =@TmPl+(@PlE-" +
                       "@PlC),TmTypePl_F =@TmPl+(@PlF-" +
                       "@PlC),TmTypePl_G =@TmPl+(@PlG-" +
                       "@PlC) ";
                    break;
                case "LD":
                    vSqlStr = "TmTypePl_d";
                    vSqlSubStr = "TmTypePl =@TmPl-(@PlD),TmTypePl_b =@TmPl+(@PlB-" +
                       "@PlD),TmTypePl_c =@TmPl+(@PlC-" +
                       "@PlD),TmTypePl_d =@TmPl+(@PlD-" +
                       "@PlD),TmTypePl_E =@TmPl+(@PlE-" +
                       "@PlD),TmTypePl_F =@TmPl+(@PlF-" +
                       "@PlD),TmTypePl_G =@TmPl+(@PlG-" +
                       "@PlD) ";
                    break;

                case "LE":
                    vSqlStr = "TmTypePl_E";
                    vSqlSubStr = "TmTypePl =@TmPl-(@PlE),TmTypePl_b =@TmPl+(@PlB-" +
                       "@PlE),TmTypePl_c =@TmPl+(@PlC-" +
                       "@PlE),TmTypePl_d =@TmPl+(@PlD-" +
                       "@PlE),TmTypePl_E =@TmPl+(@PlE-" +
                       "@PlE),TmTypePl_F =@TmPl+(@PlF-" +
                       "@PlE),TmTypePl_G =@TmPl+(@PlG-" +
                       "@PlE) ";
                    break;
                case "LF":
                    vSqlStr = "TmTypePl_F";
                    vSqlSubStr = "TmTypePl =@TmPl-(@PlF),TmTypePl_b =@TmPl+(@PlB-" +
                       "@PlF),TmTypePl_c =@TmPl+(@PlC-" +
                       "@PlF),TmTypePl_d =@TmPl+(@PlD-" +
                       "@PlF),TmTypePl_E =@TmPl+(@PlE-" +
                       "@PlF),TmTypePl_F =@TmPl+(@PlF-" +
                       "@PlF),TmTypePl_G =@TmPl+(@PlG-" +
                       "@PlF) ";
                    break;
                case "LG":
                    vSqlStr = "TmTypePl_G";
                    vSqlSubStr = "TmTypePl =@TmPl-(@PlG),TmTypePl_b =@TmPl+(@PlB-" +
                       "@PlG),TmTypePl_c =@TmPl+(@PlC-" +
                       "@PlG),TmTypePl_d =@TmPl+(@PlD-" +
                       "@PlG),TmTypePl_E =@TmPl+(@PlE-" +
                       "@PlG),TmTypePl_F =@TmPl+(@PlF-" +
                       "@PlG),TmTypePl_G =@TmPl+(@PlG-" +
                       "@PlG) ";
                    break;
            }
               string vSqlCom="",vTmtypestop="0";
               string vTableName = "";
               // Chooses the odds table for the game; any other game type leaves the table name
               // empty, the statement fails, and the method returns false.
               switch(vGameType.ToLower())
               {
                   case "tm":
                       vTableName = "tmtype";
                        break;
                    case "d3":
                        vTableName = "d3type";
                        break;
                    case "p3":
                        vTableName = "p3type";
                        break;
               }

               // A leading "A" or "B" turns this call into closing or reopening every odds column
               // of the entry instead of changing odds; an empty vTmPl makes Substring throw,
               // which ends in false.
               switch (vTmPl.Substring(0, 1).ToUpper())
               {
                   case "A":
                       // "A" sets all seven stop flags to 1 and reports "1" through vTmTypeStop.
                       vSqlCom = "update "+vTableName+" set TmTypeStop = 1,TmTypeStop_B = 1,TmTypeStop_C = 1,TmTypeStop_D = 1, TmTypeStop_E = 1,TmTypeStop_F = 1,TmTypeStop_G = 1  where TmTypeCaption  = @TmCaption and tmClassId =@TmClassId and  cono =@CoNo";
                       vTmtypestop = "1";
                        // This SQL has no @TmPl, so AddParameters binds nothing from the odds
                        // value.
                        vTmPl = vTmPl.Substring(1);
                       break;
                   case "B":
                       vSqlCom = "update "+vTableName+" set TmTypeStop = 0,TmTypeStop_B = 0,TmTypeStop_C = 0,TmTypeStop_D = 0, TmTypeStop_E = 0,TmTypeStop_F = 0,TmTypeStop_G = 0  where TmTypeCaption  = @TmCaption and tmClassId =@TmClassId and  cono =@CoNo";
                       vTmtypestop = "0";
                       vTmPl = vTmPl.Substring(1);
                       break;
                    default:
                       // lPlAValue "0" rewrites all seven columns from the SET list built above;
                       // any other value writes only the selected column.
                       if (lPlAValue == "0")                   
                         vSqlCom = "update "+vTableName+" set " + vSqlSubStr + " where TmTypeCaption  = @TmCaption and tmClassId =@TmClassId and  cono =@CoNo";
                       else
                          vSqlCom = "update " + vTableName + " set " + vSqlStr + " =@TmPl  where TmTypeCaption  = @TmCaption and tmClassId =@TmClassId and  cono =@CoNo";

                    break;
               }

               OleDbCommand vSqlCommand = new OleDbCommand(vSqlCom, myConnection);
               // Numeric placeholders are added first because they come before the WHERE
               // placeholders in every statement built above, as AddParameters requires.
               AddParameters(vSqlCommand, OleDbType.Double, new Hashtable { { "@TmPl", vSqlWhere }, { "@PlB", lPlBValue }, { "@PlC", lPlCValue },
                   { "@PlD", lPlDValue }, { "@PlE", lPlEValue }, { "@PlF", lPlFValue }, { "@PlG", lPlGValue } });
               // The three WHERE values bind as text in the order TmCaption, TmClassId, CoNo,
               // which is their order in the SQL.
               AddParameters(vSqlCommand, OleDbType.VarChar, new Hashtable { { "@TmCaption", vTmCaption }, { "@TmClassId", vTmClassId }, { "@CoNo", vCoNo } });
               vSqlCommand.ExecuteNonQuery();
               // The flag is only handed back after ExecuteNonQuery succeeds; zero matched rows
               // still count as success.
               vTmTypeStop = vTmtypestop;
               return true;

        }
        catch (OleDbException oe)
        {
            return false;
        }
        catch (Exception exp)
        {
            return false;
        }
    }

    /// <summary>
    /// 重码賠率設定-更新
    /// </summary>
    ///<param name="vCoNo">公司代碼</param>
    ///<param name="vAdminLevel">管理層等級 0 最大</param>
    ///<param name="vTmClassId">遊戲分類</param> 
    ///<param name="vTmCaption">遊戲玩法顯示文字</param> 
    ///<param name="vTmType">賠率修改類別</param> 
    ///<param name="vTmPl">當前設定賠率</param> 
    ///<param name="lPlAValue">目前賠率設定[位於0為修改該賠率]</param> 
    ///<param name="lPlBValue">修改後b位的增減賠率</param> 
    ///<param name="lPlCValue">修改後c位的增減賠率</param> 
    ///<param name="lPlDValue">修改後d位的增減賠率</param> 
    ///<param name="lPlEValue">修改後e位的增減賠率</param> 
    ///<param name="lPlFValue">修改後f位的增減賠率</param> 
    ///<param name="lPlGValue">修改後g位的增減賠率</param>
    /// <param name="vTmTypeStop">賠率是否為停用玩法[1]</param>
    public bool D3_PlSetup_Update(string vCoNo, string vAdminLevel, string vTmClassId, string vTmCaption,
        string vTmType, string vTmPl, string lPlAValue, string lPlBValue, string lPlCValue, string lPlDValue, string lPlEValue, string lPlFValue, string lPlGValue,out string vTmTypeStop)
    {
        vTmTypeStop = "0";
        try
        {
            //==============更新該遊戲類型=====================
            string vSqlStr = "TmTypePl",vSqlSubStr = "", vSqlWhere = "";
            // Same odds update as Ot_PlSetup_Update, fixed to the d3type table; the original odds
            // text, prefix included, is what binds to @TmPl.
            vSqlWhere = vTmPl;
            vTmTypeStop="0";
            // vTmType chooses the edited column and builds the relative SET list exactly as in
            // Ot_PlSetup_Update.
            switch (vTmType)
            {
                case "LA":
                    vSqlStr = "TmTypePl";
                    vSqlSubStr = "TmTypePl =@TmPl,TmTypePl_b =@TmPl+(@PlB),TmTypePl_c =@TmPl+(@PlC),TmTypePl_d =@TmPl+(@PlD)," +
                        "TmTypePl_e =@TmPl+(@PlE),TmTypePl_f =@TmPl+(@PlF),TmTypePl_g =@TmPl+(@PlG) ";
                    break;
                case "LB":
                    vSqlStr = "TmTypePl_b";
                    vSqlSubStr = "TmTypePl =@TmPl-(@PlB),TmTypePl_b =@TmPl+(@PlB-" +
                       "@PlB),TmTypePl_c =@TmPl+(@PlC-" +
                       "@PlB),TmTypePl_d =@TmPl+(@PlD-" +
                       "@PlB),TmTypePl_E =@TmPl+(@PlE-" +
                       "@PlB),TmTypePl_F =@TmPl+(@PlF-" +
                       "@PlB),TmTypePl_G =@TmPl+(@PlG-" +
                       "@PlB) ";
                    break;
                case "LC":
                    vSqlStr = "TmTypePl_c";
                    vSqlSubStr = "TmTypePl =@TmPl-(@PlC),TmTypePl_b =@TmPl+(@PlB-" +
                       "@PlC),TmTypePl_c =@TmPl+(@PlC-" +
                       "@PlC),TmTypePl_d =@TmPl+(@PlD-" +
                       "@PlC),TmTypePl_E =@TmPl+(@PlE-" +
                       "@PlC),TmTypePl_F =@TmPl+(@PlF-" +
                       "@PlC),TmTypePl_G =@TmPl+(@PlG-" +
                       "@PlC) ";
                    break;
                case "LD":
                    vSqlStr = "TmTypePl_d";
                    vSqlSubStr = "TmTypePl =@TmPl-(@PlD),TmTypePl_b =@TmPl+(@PlB-" +
                       "@PlD),TmTypePl_c =@TmPl+(@PlC-" +
                       "@PlD),TmTypePl_d =@TmPl+(@PlD-" +
                       "@PlD),TmTypePl_E =@TmPl+(@PlE-" +
                       "@PlD),TmTypePl_F =@TmPl+(@PlF-" +
                       "@PlD),TmTypePl_G =@TmPl+(@PlG-" +
                       "@PlD) ";
                    break;

                case "LE":
                    vSqlStr = "TmTypePl_E";
                    vSqlSubStr = "TmTypePl =@TmPl-(@PlE),TmTypePl_b =@TmPl+(@PlB-" +
                       "@PlE),TmTypePl_c =@TmPl+(@PlC-" +
                       "@PlE),TmTypePl_d =@TmPl+(@PlD-" +
                       "@PlE),TmTypePl_E =@TmPl+(@PlE-" +
                       "@PlE),TmTypePl_F =@TmPl+(@PlF-" +
                       "@PlE),TmTypePl_G =@TmPl+(@PlG-" +
                       "@PlE) ";
                    break;
                case "LF":
                    vSqlStr = "TmTypePl_F";
                    vSqlSubStr = "TmTypePl =@TmPl-(@PlF),TmTypePl_b =@TmPl+(@PlB-" +
                       "@PlF),TmTypePl_c =@TmPl+(@PlC-" +
                       "@PlF),TmTypePl_d =@TmPl+(@PlD-" +
                       "@PlF),TmTypePl_E =@TmPl+(@PlE-" +
                       "@PlF),TmTypePl_F =@TmPl+(@PlF-" +
                       "@PlF),TmTypePl_G =@TmPl+(@PlG-" +
                       "@PlF) ";
                    break;
                case "LG":
                    vSqlStr = "TmTypePl_G";
                    vSqlSubStr = "TmTypePl =@TmPl-(@PlG),TmTypePl_b =@TmPl+(@PlB-" +
                       "@PlG),TmTypePl_c =@TmPl+(@PlC-" +
                       "@PlG),TmTypePl_d =@TmPl+(@PlD-" +
                       "@PlG),TmTypePl_E =@TmPl+(@PlE-" +
                       "@PlG),TmTypePl_F =@TmPl+(@PlF-" +
                       "@PlG),TmTypePl_G =@TmPl+(@PlG-" +
                       "@PlG) ";
                    break;
            }
            string vSqlCom="",vTmtypestop="0";
            // "A" closes and "B" reopens all columns; otherwise lPlAValue "0" rewrites all columns
            // and any other value writes only the selected one.
            switch (vTmPl.Substring(0, 1).ToUpper())
            {
                case "A":
                    vSqlCom = "update d3type set TmTypeStop = 1,TmTypeStop_B = 1,TmTypeStop_C = 1,TmTypeStop_D = 1, TmTypeStop_E = 1,TmTypeStop_F = 1,TmTypeStop_G = 1  where TmTypeCaption  = @TmCaption and tmClassId =@TmClassId and  cono =@CoNo";
                    vTmtypestop = "1";
                    vTmPl = vTmPl.Substring(1);
                    break;
                case "B":
                    vSqlCom = "update d3type set TmTypeStop = 0,TmTypeStop_B = 0,TmTypeStop_C = 0,TmTypeStop_D = 0, TmTypeStop_E = 0,TmTypeStop_F = 0,TmTypeStop_G = 0  where TmTypeCaption  = @TmCaption and tmClassId =@TmClassId and  cono =@CoNo";
                    vTmtypestop = "0";
                    vTmPl = vTmPl.Substring(1);
                    break;
                default:
                    if (lPlAValue == "0")
                        vSqlCom = "update d3type set " + vSqlSubStr + " where TmTypeCaption  = @TmCaption and tmClassId =@TmClassId and  cono =@CoNo";
                    else
                        vSqlCom = "update d3type set " + vSqlStr + " =@TmPl  where TmTypeCaption  = @TmCaption and tmClassId =@TmClassId and  cono =@CoNo";

                    break;
            }

            // Parameters bind numeric first, then text, matching where they appear in the
            // statement.
            OleDbCommand vSqlCommand = new OleDbCommand(vSqlCom, myConnection);
            AddParameters(vSqlCommand, OleDbType.Double, new Hashtable { { "@TmPl", vSqlWhere }, { "@PlB", lPlBValue }, { "@PlC", lPlCValue },
                { "@PlD", lPlDValue }, { "@PlE", lPlEValue }, { "@PlF", lPlFValue }, { "@PlG", lPlGValue } });
            AddParameters(vSqlCommand, OleDbType.VarChar, new Hashtable { { "@TmCaption", vTmCaption }, { "@TmClassId", vTmClassId }, { "@CoNo", vCoNo } });
            vSqlCommand.ExecuteNonQuery();
            vTmTypeStop = vTmtypestop;
            return true;

        }
        catch (OleDbException oe)
        {
            return false;
        }
        catch (Exception exp)
        {
            return false;
        }
    }
    /// <summary>
    /// 三分賠率設定-更新
    /// </summary>
    ///<param name="vCoNo">公司代碼</param>
    ///<param name="AdminLevel">管理層等級 0 最大</param>
    ///<param name="tmClassId">遊戲分類</param> 
    ///<param name="TmCaption">遊戲玩法顯示文字</param> 
    ///<param name="vTmType">賠率修改類別</param> 
    ///<param name="TmPl">當前設定賠率</param> 
    ///<param name="lPlAValue">目前賠率設定[位於0為修改該賠率]</param> 
    ///<param name="lPlBValue">修改後b位的增減賠率</param> 
    ///<param name="lPlCValue">修改後c位的增減賠率</param> 
    ///<param name="lPlDValue">修改後d位的增減賠率</param> 
    ///<param name="lPlEValue">修改後e位的增減賠率</param> 
    ///<param name="lPlFValue">修改後f位的增減賠率</param> 
    ///<param name="lPlGValue">修改後g位的增減賠率</param>
    /// <param name="vTmTypeStop">賠率是否為停用玩法[1]</param>
    public bool P3_PlSetup_Update(string vCoNo, string AdminLevel, string tmClassId, string TmCaption,
         string vTmType, string TmPl, string lPlAValue, string lPlBValue, string lPlCValue, string lPlDValue, string lPlEValue, string lPlFValue,
         string lPlGValue,out string vTmTypeStop)
    {
        vTmTypeStop = "0";
        try
        {
            //==============更新該遊戲類型=====================
            string vSqlStr = "TmTypePl",vSqlSubStr = "", vSqlWhere = "";
            // Same odds update as Ot_PlSetup_Update, fixed to the p3type table.
            vSqlWhere = TmPl;
            vTmTypeStop="0";
            switch (vTmType)
            {
                case "LA":
                    vSqlStr = "TmTypePl";
                    vSqlSubStr = "TmTypePl =@TmPl,TmTypePl_b =@TmPl+(@PlB),TmTypePl_c =@TmPl+(@PlC),TmTypePl_d =@TmPl+(@PlD)," +
                        "TmTypePl_e =@TmPl+(@PlE),TmTypePl_f =@TmPl+(@PlF),TmTypePl_g =@TmPl+(@PlG) ";;
                    break;
                case "LB":
                    vSqlStr = "TmTypePl_b";
                    vSqlSubStr = "TmTypePl =@TmPl-(@PlB),TmTypePl_b =@TmPl+(@PlB-" +
                       "@PlB),TmTypePl_c =@TmPl+(@PlC-" +
                       "@PlB),TmTypePl_d =@TmPl+(@PlD-" +
                       "@PlB),TmTypePl_E =@TmPl+(@PlE-" +
                       "@PlB),TmTypePl_F =@TmPl+(@PlF-" +
                       "@PlB),TmTypePl_G =@TmPl+(@PlG-" +
                       "@PlB) ";
                    break;
                case "LC":
                    vSqlStr = "TmTypePl_c";
                    vSqlSubStr = "TmTypePl =@TmPl-(@PlC),TmTypePl_b =@TmPl+(@PlB-" +
                       "@PlC),TmTypePl_c =@TmPl+(@PlC-" +
                       "@PlC),TmTypePl_d =@TmPl+(@PlD-" +
                       "@PlC),TmTypePl_E =@TmPl+(@PlE-" +
                       "@PlC),TmTypePl_F =@TmPl+(@PlF-" +
                       "@PlC),TmTypePl_G =@TmPl+(@PlG-" +
                       "@PlC) ";
                    break;
                case "LD":
                    vSqlStr = "TmTypePl_d";
                    vSqlSubStr = "TmTypePl =@TmPl-(@PlD),TmTypePl_b =@TmPl+(@PlB-" +
                       "@PlD),TmTypePl_c =@TmPl+(@PlC-" +
                       "@PlD),TmTypePl_d =@TmPl+(@PlD-" +
                       "@PlD),TmTypePl_E =@TmPl+(@PlE-" +
                       "@PlD),TmTypePl_F =@TmPl+(@PlF-" +
                       "@PlD),TmTypePl_G =@TmPl+(@PlG-" +
                       "@PlD) ";
                    break;

                case "LE":
                    vSqlStr = "TmTypePl_E";
                    vSqlSubStr = "TmTypePl =@TmPl-(@PlE),TmTypePl_b =@TmPl+(@PlB-" +
                       "@PlE),TmTypePl_c =@TmPl+(@PlC-" +
                       "@PlE),TmTypePl_d =@TmPl+(@PlD-" +
                       "@PlE),TmTypePl_E =@TmPl+(@PlE-" +
                       "@PlE),TmTypePl_F =@TmPl+(@PlF-" +
                       "@PlE),TmTypePl_G =@TmPl+(@PlG-" +
                       "@PlE) ";
                    break;
                case "LF":
                    vSqlStr = "TmTypePl_F";
                    vSqlSubStr = "TmTypePl =@TmPl-(@PlF),TmTypePl_b =@TmPl+(@PlB-" +
                       "@PlF),TmTypePl_c =@TmPl+(@PlC-" +
                       "@PlF),TmTypePl_d =@TmPl+(@PlD-" +
                       "@PlF),TmTypePl_E =@TmPl+(@PlE-" +
                       "@PlF),TmTypePl_F =@TmPl+(@PlF-" +
                       "@PlF),TmTypePl_G =@TmPl+(@PlG-" +
                       "@PlF) ";
                    break;
                case "LG":
                    vSqlStr = "TmTypePl_G";
                    vSqlSubStr = "TmTypePl =@TmPl-(@PlG),TmTypePl_b =@TmPl+(@PlB-" +
                       "@PlG),TmTypePl_c =@TmPl+(@PlC-" +
                       "@PlG),TmTypePl_d =@TmPl+(@PlD-" +
                       "@PlG),TmTypePl_E =@TmPl+(@PlE-" +
                       "@PlG),TmTypePl_F =@TmPl+(@PlF-" +
                       "@PlG),TmTypePl_G =@TmPl+(@PlG-" +
                       "@PlG) ";
                    break;
            }
            string vSqlCom="",vTmtypestop="0";
            // An empty TmPl throws here and the method returns false with vTmTypeStop left at "0".
            switch (TmPl.Substring(0, 1).ToUpper())
            {
                case "A":
                    vSqlCom = "update p3type  set TmTypeStop = 1,TmTypeStop_B = 1,TmTypeStop_C = 1,TmTypeStop_D = 1, TmTypeStop_E = 1,TmTypeStop_F = 1,TmTypeStop_G = 1  where TmTypeCaption  = @TmCaption and tmClassId =@TmClassId and  cono =@CoNo";
                    vTmtypestop = "1";
                    TmPl = TmPl.Substring(1);
                    break;
                case "B":
                    vSqlCom = "update p3type  set TmTypeStop = 0,TmTypeStop_B = 0,TmTypeStop_C = 0,TmTypeStop_D = 0, TmTypeStop_E = 0,TmTypeStop_F = 0,TmTypeStop_G = 0  where TmTypeCaption  = @TmCaption and tmClassId =@TmClassId and  cono =@CoNo";
                    vTmtypestop = "0";
                    TmPl = TmPl.Substring(1);
                    break;
                default:
                    if (lPlAValue == "0")
                        vSqlCom = "update p3type  set " + vSqlSubStr + " where TmTypeCaption  = @TmCaption and tmClassId =@TmClassId and  cono =@CoNo";
                    else
                        vSqlCom = "update p3type  set " + vSqlStr + " =@TmPl  where TmTypeCaption  = @TmCaption and tmClassId =@TmClassId and  cono =@CoNo";

                    break;
            }

            

            // Only placeholders present in the chosen statement receive values, so the stop and
            // reopen statements bind just the three WHERE values.
            OleDbCommand vSqlCommand = new OleDbCommand(vSqlCom, myConnection);
            AddParameters(vSqlCommand, OleDbType.Double, new Hashtable { { "@TmPl", vSqlWhere }, { "@PlB", lPlBValue }, { "@PlC", lPlCValue },
                { "@PlD", lPlDValue }, { "@PlE", lPlEValue }, { "@PlF", lPlFValue }, { "@PlG", lPlGValue } });
            AddParameters(vSqlCommand, OleDbType.VarChar, new Hashtable { { "@TmCaption", TmCaption }, { "@TmClassId", tmClassId }, { "@CoNo", vCoNo } });
            vSqlCommand.ExecuteNonQuery();
            vTmTypeStop = vTmtypestop;
            return true;

        }
        catch (OleDbException oe)
        {
            return false;
        }
        catch (Exception exp)
        {
            return false;
        }
    }

    /// <summary>
    /// 顯示賠率
    /// </summary>
    /// <param name="AdminLevel">管理員等級</param>
    /// <param name="vContShow">顯示欄位</param>
    /// <param name="TmCaption"> 顯示文字Id</param>
    /// <param name="TmTypeStop">玩法是否為停用</param>
    /// <param name="TmTypePl">顯示賠率</param>
    /// <param name="lPlValue">賠率增減幅度</param>
    public void PlSetup_Edit_Show(string AdminLevel, System.Web.UI.HtmlControls.HtmlTableCell vContShow, string TmCaption, string TmTypeStop,
         string TmTypePl, string lPlValue)
    {
        try
        {
            // Only admin level "0" gets the editable cell with an input box and up and down links;
            // other levels see the odds as plain text.
            if (AdminLevel == "0" )
            {
                if (TmTypeStop == "1")
                {
                    // Stopped entries use the Show_PlStop class; the links call the page's
                    // addition function with +lPlValue and -lPlValue for this caption.
                    vContShow.InnerHtml = " <table border=0  cellspacing=0 cellpadding=0> <tr> <td ><span id=\"Lab" + TmCaption + "\" class=\"Show_PlStop\">" + TmTypePl + "</span></td><td ><input  id=\"TxtEditPl" + TmCaption + "\" type=\"text\" style=\"WIDTH: 35px\" /></td><td ><A href=\"javascript:addition('" + TmCaption + "'," + lPlValue + ")\"><img src=\"../images/2.gif\" /></A><br /><A href=\"javascript:addition('" + TmCaption + "',-" + lPlValue + ")\"><img src=\"../images/1.gif\" /></A></td></tr></table>";
                }
                else
                {
                    vContShow.InnerHtml = " <table border=0  cellspacing=0 cellpadding=0> <tr> <td ><span id=\"Lab" + TmCaption + "\" class=\"show_Pl\">" + TmTypePl + "</span></td><td ><input  id=\"TxtEditPl" + TmCaption + "\" type=\"text\" style=\"WIDTH: 35px\" /></td><td ><A href=\"javascript:addition('" + TmCaption + "'," + lPlValue + ")\"><img src=\"../images/2.gif\" /></A><br /><A href=\"javascript:addition('" + TmCaption + "',-" + lPlValue + ")\"><img src=\"../images/1.gif\" /></A></td></tr></table>";
                }
            }
            else
            {
                // Read-only view for admin levels other than "0"; any exception while building the
                // HTML is swallowed and leaves the cell unchanged.
                vContShow.InnerHtml = " <table border=0  cellspacing=0 cellpadding=0> <tr> <td class=\"show_Pl\">" + TmTypePl + "</td></tr></table>";
            }
            

        }
        catch (Exception exp)
        {
        }
    }


    /// <summary>
    /// 顯示賠率與限額
    /// </summary>
    /// <param name="AdminLevel">管理員等級</param>
    /// <param name="vGameType">遊戲種類</param>
    /// <param name="vContShow">顯示欄位</param>
    /// <param name="TmCaption"> 顯示文字Id</param>
    /// <param name="vtmje">限額</param>
    /// <param name="vtmNumber">字母號碼</param>
    /// <param name="vTmTypeId">遊戲編號</param>
    /// <param name="ltype">圖片種類</param>
    /// <param name="lpct">0. 顯示 賠率/限額 1. 顯示賠率 2. 顯示限額</param>
    /// <param name="lSubShow">轉跳顯示 0.開啟轉跳 1.關閉轉跳 </param>
    public void PlSetup_Money_Show(string AdminLevel, string vGameType, System.Web.UI.WebControls.HyperLink vContShow, string TmCaption,
       string vtmje, string vtmNumber, string vTmTypeId, string ltype,  string lpct, string lSubShow)
    {
        try
        {

            // lpct "1" shows only the number, "2" only the limit, and "0" or any other value shows
            // both as "number/limit".
            switch (lpct)
            {
                case "0":
                    vContShow.Text = vtmNumber + "/" + vtmje;
                    break;
                case "1":
                    vContShow.Text = vtmNumber;
                    break;
                case "2":
                    vContShow.Text = vtmje;
                    break;
                default:
                    vContShow.Text = vtmNumber + "/" + vtmje;
                    break;
            }
            // The link is cleared only when the jump is switched off and the admin level is not
            // "0"; level "0" always keeps the link to ztoday_chip.aspx.
            if (lSubShow == "1" && AdminLevel != "0")
                vContShow.NavigateUrl = "";
            else
                vContShow.NavigateUrl = "../MWebLh/ztoday_chip.aspx?TmTypeId=" + vTmTypeId + "&ltype=" + ltype + "&ctype=" + vGameType;


        }
        catch (Exception exp)
        {
        }
    }

    /// <summary>
    /// 取得 Page.Session 傳遞共同資訊
    /// </summary>
    /// <param name="vPage">Page.Session 傳遞</param>
    /// <param name="vWinno">下注期數</param>
    /// <param name="vWindate">下注期效</param>
    /// <param name="vCono">公司名稱</param>
    /// <param name="vUserId">會員UserID</param>
    /// <param name="vMoneyName">幣值名稱</param>
    /// <param name="vUserXynd">會員信用金額</param>
    /// <param name="vUserXyndyy">會員已用金額</param>
    /// <param name="vClientIP_User">會員IP</param>
    /// <param name="vUserLevel">UserLevel</param>
    /// <param name="vUserLevelPl">UserLevelPl</param>
    /// <param name="vOtMessage">公司留言</param>
    /// <param name="vPlayStop">全玩法關閉註記</param>
    /// <param name="vTmtypeStop">玩法關閉註記</param>
    /// <param name="vPercentNumD">層數前帶碼</param>
    /// <param name="vPercentNumC">層數前帶碼</param>
    /// <param name="vPercentNumB">層數前帶碼</param>
    /// <param name="vPercentNumA">層數前帶碼</param>
    public void Get_Page_Session(System.Web.UI.Page vPage, string vGameType, out string vWinno, out string vWindate, out string vCono, out string vCoName, out string vUserId,
           out string vMoneyName, out string vUserXynd, out string vUserXyndyy, out string vClientIP_User, out string vUserLevel,
                 out string vUserLevelPl, out string vOtMessage, out string vPlayStop, out string vTmtypeStop, out string vPercentNumD, out string vPercentNumC,
                 out string vPercentNumB, out string vPercentNumA)
    {
        try
        {

            // Game-specific values come from prefixed session keys; any game type other than TM or
            // D3 reads the P3-prefixed keys.
            switch(vGameType)
            {
                case "TM":
                    vWinno = vPage.Session["D3winno"].ToString();
                    vWindate = vPage.Session["D3windate"].ToString();
                    vUserLevel = vPage.Session["UserD3Level"].ToString();
                    vUserLevelPl = vPage.Session["D3UserLevelPl"].ToString();
                    vPercentNumD = vPage.Session["D3PercentNumD"].ToString();
                    vPercentNumC = vPage.Session["D3PercentNumC"].ToString();
                    vPercentNumB = vPage.Session["D3PercentNumB"].ToString();
                    vPercentNumA= vPage.Session["D3PercentNumA"].ToString();
                    vWindate = vPage.Session["D3windate"].ToString();
                    vPlayStop = vPage.Session["D3Stop"].ToString();
                    vTmtypeStop = vPage.Session["D3typeStop"].ToString();
                    vOtMessage = vPage.Session["D3Message"].ToString();
                    break;
                case "D3":
                    vWinno = vPage.Session["D3winno"].ToString();
                    vWindate = vPage.Session["D3windate"].ToString();
                    vUserLevel = vPage.Session["UserD3Level"].ToString();
                    vUserLevelPl = vPage.Session["D3UserLevelPl"].ToString();
                    vPercentNumD = vPage.Session["D3PercentNumD"].ToString();
                    vPercentNumC = vPage.Session["D3PercentNumC"].ToString();
                    vPercentNumB = vPage.Session["D3PercentNumB"].ToString();
                    vPercentNumA = vPage.Session["D3PercentNumA"].ToString();
                    vWindate = vPage.Session["D3windate"].ToString();
                    vPlayStop = vPage.Session["D3Stop"].ToString();
                    vTmtypeStop = vPage.Session["D3typeStop"].ToString();
                    vOtMessage = vPage.Session["D3Message"].ToString();
                    break;
                // A missing session key yields null, ToString throws NullReferenceException, and
                // the catch rethrows it, so every listed key must be present.
                default:
                    vWinno = vPage.Session["P3winno"].ToString();
                    vWindate = vPage.Session["P3windate"].ToString();
                    vUserLevel = vPage.Session["UserP3Level"].ToString();
                    vUserLevelPl = vPage.Session["P3UserLevelPl"].ToString();
                    vPercentNumD = vPage.Session["P3PercentNumD"].ToString();
                    vPercentNumC = vPage.Session["P3PercentNumC"].ToString();
                    vPercentNumB = vPage.Session["P3PercentNumB"].ToString();
                    vPercentNumA = vPage.Session["P3PercentNumA"].ToString();
                    vWindate = vPage.Session["P3windate"].ToString();
                    vPlayStop = vPage.Session["P3Stop"].ToString();
                    vTmtypeStop = vPage.Session["P3typeStop"].ToString();
                    vOtMessage = vPage.Session["P3Message"].ToString();
                    break;

            }

            // These values are shared by all games and read from the same keys whatever vGameType
            // is.
            vCoName = vPage.Session["coName"].ToString();
            vCono = vPage.Session["cono"].ToString();
            vUserId = vPage.Session["UserId"].ToString();
            vClientIP_User = vPage.Session["ClientIP_User"].ToString();
            vMoneyName = vPage.Session["MoneyName"].ToString();
            vUserXynd = vPage.Session["UserTmXynd"].ToString();
            vUserXyndyy = vPage.Session["UserTmXyndyy"].ToString();
        }
        catch (Exception exp)
        {
            throw;
        }
    }


    /// <summary>
    /// 取得六合彩會員限額
    /// </summary>
    /// <param name="vPage">System.Web.UI.Page頁面</param>
    /// <param name="vGameType">遊戲種類</param>
    /// <param name="vCoNo">公司代碼</param>
    /// <param name="vUserId">userid</param>
    /// <param name="vClassWhere">遊戲類別值</param>
    /// <returns></returns>
    public bool tmXnshow(System.Web.UI.Page vPage, string vGameType, string vCoNo, string vUserId, string vClassWhere)
    {
        string vSqlStr = "";
        switch (vGameType)
        {
            case "TM":
                // vClassWhere is placed inside parentheses as it is, so it must be a complete
                // condition; TmTypeDxyy is the class limit minus the amount already used.
                vSqlStr = "SELECT  TmClassId,  (TmTypeDx-tmje) as TmTypeDxyy,TmTypeDz,TmTypeDc,TmTypeDd  FROM v_d3class_user WHERE (" + vClassWhere + ")  and Userid = @UserId   ";
                break;
            case "D3":
                vSqlStr = "SELECT  TmClassId,  (TmTypeDx-tmje) as TmTypeDxyy,TmTypeDz,TmTypeDc,TmTypeDd  FROM v_d3class_user WHERE (" + vClassWhere + ")  and Userid = @UserId   ";
                break;
            case "P3":
                vSqlStr = "SELECT  TmClassId,  (TmTypeDx-tmje) as TmTypeDxyy,TmTypeDz,TmTypeDc,TmTypeDd  FROM v_p3class_user WHERE (" + vClassWhere + ")  and Userid = @UserId   ";

                break;
        }

        OleDbCommand vSqlCom = new OleDbCommand(vSqlStr, myConnection);
        OleDbParameter MyParameter = new OleDbParameter("@UserId", OleDbType.VarChar, 50);
        MyParameter.Value = vUserId ?? "";
        vSqlCom.Parameters.Add(MyParameter);
        // No try block: a failing query or missing label surfaces as an exception to the caller.
        OleDbDataReader vSqlReader = vSqlCom.ExecuteReader();
        System.Web.UI.WebControls.Label vLabTextBox;
        string vClassId = "";
        while (vSqlReader.Read())
        {

            vClassId = vSqlReader["TmClassId"].ToString();
            // Each returned class fills four labels named Dd, Dz, Dc and Dx plus its class id; a
            // missing label gives null and the next line throws.
            vLabTextBox = (System.Web.UI.WebControls.Label)vPage.FindControl("LabDd" + vClassId);
            vLabTextBox.Text = vSqlReader["TmTypeDd"].ToString();

            vLabTextBox = (System.Web.UI.WebControls.Label)vPage.FindControl("LabDz" + vClassId);
            vLabTextBox.Text = vSqlReader["TmTypeDz"].ToString();


            vLabTextBox = (System.Web.UI.WebControls.Label)vPage.FindControl("LabDc" + vClassId);
            vLabTextBox.Text = vSqlReader["TmTypeDc"].ToString();
        
            vLabTextBox = (System.Web.UI.WebControls.Label)vPage.FindControl("LabDx" + vClassId);
            // The Dx label shows what is left: TmTypeDx 5000 and tmje 1200 show 3800.
            vLabTextBox.Text = vSqlReader["TmTypeDxyy"].ToString();
        }
        vSqlReader.Close();
        return true;
    }
    /// <summary>
    /// 取得六合彩會員限額
    /// </summary>
    /// <param name="vPage">System.Web.UI.Page頁面</param>
    /// <param name="vGameType">遊戲種類</param>
    /// <param name="vCoNo">公司代碼</param>
    /// <param name="vUserId">userid</param>
    /// <param name="vClassWhere">遊戲類別值</param>
    /// <returns></returns>
    public bool tmXnshowOnly(System.Web.UI.Page vPage, string vGameType, string vCoNo, string vUserId,
        string vClassWhere,string vClassId,string vXnCaption,string vClassCaption)
    {
        string vSqlStr = "";
        switch (vGameType)
        {
            case "TM":
                vSqlStr = "SELECT  TmClassId,TmClassName,  (TmTypeDx-tmje) as TmTypeDxyy,TmTypeDz,TmTypeDc,TmTypeDd  FROM v_d3class_user WHERE (" + vClassWhere + ")  and Userid = @UserId   ";
                break;
            case "D3":
                vSqlStr = "SELECT  TmClassId,TmClassName,  (TmTypeDx-tmje) as TmTypeDxyy,TmTypeDz,TmTypeDc,TmTypeDd  FROM v_d3class_user WHERE (" + vClassWhere + ")  and Userid = @UserId   ";
                break;
            case "P3":
                vSqlStr = "SELECT  TmClassId,TmClassName,  (TmTypeDx-tmje) as TmTypeDxyy,TmTypeDz,TmTypeDc,TmTypeDd  FROM v_p3class_user WHERE (" + vClassWhere + ")  and Userid = @UserId   ";

                break;
        }

        OleDbCommand vSqlCom = new OleDbCommand(vSqlStr, myConnection);
        OleDbParameter MyParameter = new OleDbParameter("@UserId", OleDbType.VarChar, 50);
        MyParameter.Value = vUserId ?? "";
        vSqlCom.Parameters.Add(MyParameter);
        OleDbDataReader vSqlReader = vSqlCom.ExecuteReader();
        System.Web.UI.WebControls.Label vLabTextBox;
        string vClassId_1 = "";
        while (vSqlReader.Read())
        {

            // Every row writes to labels named with the passed vClassId rather than the row's
            // class id, so when several rows come back the last one decides what is shown.
            vClassId_1 = vClassId;
            vLabTextBox = (System.Web.UI.WebControls.Label)vPage.FindControl("LabDd" + vClassId_1);
            vLabTextBox.Text = vSqlReader["TmTypeDd"].ToString();

            vLabTextBox = (System.Web.UI.WebControls.Label)vPage.FindControl("LabDz" + vClassId_1);
            vLabTextBox.Text = vSqlReader["TmTypeDz"].ToString();

            vLabTextBox = (System.Web.UI.WebControls.Label)vPage.FindControl("LabDx" + vClassId_1);
            vLabTextBox.Text = vSqlReader["TmTypeDxyy"].ToString();


            // The optional caption labels are filled only when their control names are non-empty.
            if (vClassCaption != "")
            {
                vLabTextBox = (System.Web.UI.WebControls.Label)vPage.FindControl(vClassCaption);
                vLabTextBox.Text = vSqlReader["TmClassName"].ToString();
            }
            if (vXnCaption != "")
            {
                vLabTextBox = (System.Web.UI.WebControls.Label)vPage.FindControl(vXnCaption);
                vLabTextBox.Text = vSqlReader["TmTypeDxyy"].ToString();
            }



        }
        vSqlReader.Close();
        return true;
    }
    /// <summary>
    /// 取得六合彩會員賠率
    /// </summary>
    /// <param name="vPage">System.Web.UI.Page 顯示頁面</param>
    /// <param name="vGameType">遊戲種類</param>
    /// <param name="vCoNo">公司代碼</param>
    /// <param name="vUserLevelPl">會員層所在賠率</param>
    /// <param name="vClassWhere">遊戲類別編號</param>
    public void tmplshow(System.Web.UI.Page vPage, string vGameType, string vCoNo, string vUserLevelPl, string vClassWhere)
    {
        try
        {
            string vSqlStr = "";

            switch (vGameType)
            {
                case "TM":
                    // vUserLevelPl is placed in the select list as it is, and the loop reads
                    // TmTypeStop and TmTypePl, so it must produce columns by those names.
                    vSqlStr = "SELECT TmTypeId, TmTypeCaption,TmClassId, " + vUserLevelPl + "  FROM v_tmtype WHERE " + vClassWhere + " and  cono ='" + vCoNo + "'" + "ORDER By TmTypeId ";
                    break;
                case "D3":
                    vSqlStr = "SELECT TmTypeId, TmTypeCaption,TmClassId, " + vUserLevelPl + "  FROM v_d3type WHERE " + vClassWhere + " and  cono ='" + vCoNo + "'" + "ORDER By TmTypeId ";
                    break;
                case "P3":
                    vSqlStr = "SELECT TmTypeId, TmTypeCaption,TmClassId, " + vUserLevelPl + "  FROM v_p3type WHERE " + vClassWhere + " and  cono ='" + vCoNo + "'" + "ORDER By TmTypeId ";
                    break;
            }


            OleDbCommand vSqlCom = new OleDbCommand(vSqlStr, myConnection);
            OleDbDataReader vSqlReader = vSqlCom.ExecuteReader();
            System.Web.UI.WebControls.HyperLink vLabTextBox;

            while (vSqlReader.Read())
            {
                // Each odds row drives a HyperLink named "Label" plus its caption; a missing
                // control gives null and the next access throws, which is rethrown.
                vLabTextBox = (System.Web.UI.WebControls.HyperLink)vPage.FindControl("Label" + vSqlReader["TmTypeCaption"].ToString());
                // Stopped entries show the closed marker with the Show_PlStop class and get no
                // link.
                if (vSqlReader["TmTypeStop"].ToString() == "1")
                {
                    vLabTextBox.Text = "封";
                    vLabTextBox.Attributes.Add("class", "Show_PlStop");
                }
                else
                {
                    // Odds are shown with at most three decimals and no trailing zeros: 40.500
                    // shows as "40.5".
                    vLabTextBox.Text = decimal.Parse(vSqlReader["TmTypePl"].ToString()).ToString("0.###");
                    vLabTextBox.Target = "bbnet_mem_order";

                    // The link opens FT_order.aspx in the bbnet_mem_order frame with the game,
                    // class and type ids; other game types keep the odds text but get no link.
                    switch (vGameType)
                    {
                        case "TM":
                            vLabTextBox.NavigateUrl = "FT_order.aspx?GameType=TM&TmClassId=" + vSqlReader["tmClassId"].ToString() + "&TmTypeId=" + vSqlReader["TmTypeId"].ToString();
                            break;
                        case "D3":
                            vLabTextBox.NavigateUrl = "FT_order.aspx?GameType=D3&TmClassId=" + vSqlReader["tmClassId"].ToString() + "&TmTypeId=" + vSqlReader["TmTypeId"].ToString();
                            break;
                        case "P3":
                            vLabTextBox.NavigateUrl = "FT_order.aspx?GameType=P3&TmClassId=" + vSqlReader["tmClassId"].ToString() + "&TmTypeId=" + vSqlReader["TmTypeId"].ToString(); 
                            break;
                    }
                }
               

            }
            vSqlReader.Close();
        }
        catch (Exception exp)
        {
            throw;
        }
    }
    /// <summary>
    /// 取得六合彩會員賠率
    /// </summary>
    /// <param name="vPage">System.Web.UI.Page 顯示頁面</param>
    /// <param name="vGameType">遊戲種類</param>
    /// <param name="vCoNo">公司代碼</param>
    /// <param name="vUserLevelPl">會員層所在賠率</param>
    /// <param name="vClassWhere">遊戲類別編號</param>
    public void tmplshowChip(System.Web.UI.Page vPage, string vGameType, string vCoNo, string vUserLevelPl, string vClassWhere,
                             string vChipWhere, string vTabChip, string vPlCatpion, string vNameCaption, string vChipMoney, out string vChipCaption)
    {
        try
        {
            string vSqlStr = "";
            string vCaption = "";
            switch (vGameType)
            {
                case "TM":
                    vSqlStr = "SELECT TmTypeId, TmTypeName, TmTypeCaption,TmClassId, " + vUserLevelPl + "  FROM v_tmtype WHERE " + vClassWhere + " and  cono ='" + vCoNo + "'" + "ORDER By TmTypeId ";
                    break;
                case "D3":
                    // For D3 and P3 the chip condition is ANDed with the class condition; for TM
                    // vChipWhere does not take part.
                    vSqlStr = "SELECT TmTypeId, TmTypeName, TmTypeCaption,TmClassId, " + vUserLevelPl + "  FROM v_d3type WHERE (" + vClassWhere + " and (" + vChipWhere + ")) and  cono ='" + vCoNo + "'" + "ORDER By TmTypeId ";
                    break;
                case "P3":
                    vSqlStr = "SELECT TmTypeId, TmTypeName, TmTypeCaption,TmClassId, " + vUserLevelPl + "  FROM v_p3type WHERE (" + vClassWhere + " and (" + vChipWhere + ")) and  cono ='" + vCoNo + "'" + "ORDER By TmTypeId ";
                    break;
            }


            OleDbCommand vSqlCom = new OleDbCommand(vSqlStr, myConnection);
            int vi = 1;
            System.Web.UI.WebControls.Label vLabTextBox;
            // vTabChip names a container control that receives one empty table row per result; if
            // it is not found the loop throws on the first row.
            System.Web.UI.HtmlControls.HtmlControl vTbR = (System.Web.UI.HtmlControls.HtmlControl)vPage.FindControl(vTabChip);
            OleDbDataReader vSqlReader = vSqlCom.ExecuteReader();
            System.Web.UI.HtmlControls.HtmlTableRow vTrR;

            while (vSqlReader.Read())
            {
                if (vNameCaption != "")
                {
                    vLabTextBox = (System.Web.UI.WebControls.Label)vPage.FindControl(vNameCaption);
                    vLabTextBox.Text = vSqlReader["TmTypeName"].ToString();
                }

                vTrR = new System.Web.UI.HtmlControls.HtmlTableRow();
                // Stopped entries write the closed marker into the odds label and are left out of
                // vChipCaption.
                if (vSqlReader["TmTypeStop"].ToString() == "1")
                {
                    if (vPlCatpion != "")
                    {
                        vLabTextBox = (System.Web.UI.WebControls.Label)vPage.FindControl(vPlCatpion);
                        vLabTextBox.Text = "封";
                    }


                }
                else
                {
                    if (vPlCatpion != "")
                    {
                        vLabTextBox = (System.Web.UI.WebControls.Label)vPage.FindControl(vPlCatpion);
                        vLabTextBox.Text = decimal.Parse(vSqlReader["TmTypePl"].ToString()).ToString("0.###");
                    }

                    // Open captions are joined with a trailing dot each, for example "01.05." for
                    // two open entries.
                    vCaption = vCaption + vSqlReader["TmTypeCaption"].ToString() + ".";
                }
                // The row added here has no cells; it only keeps the row count in step with the
                // results.
                vTbR.Controls.Add(vTrR);
                vi = vi + 1;
            }
            vSqlReader.Close();
            vChipCaption=vCaption;

        }
        catch (Exception exp)
        {
            throw;
        }
    }


    /// <summary>
    /// 取得六合彩會員賠率(用於下單後)
    /// </summary>
    /// <param name="vPage">System.Web.UI.Page 顯示頁面</param>
    /// <param name="vGameType">遊戲種類</param>
    /// <param name="vCoNo">公司代碼</param>
    /// <param name="vUserLevelPl">會員層所在賠率</param>
    /// <param name="vClassWhere">遊戲類別編號</param>
    public void tmplshowChipList(System.Web.UI.Page vPage, string vGameType, string vCoNo, string vUserLevelPl, string vClassWhere,
                               string vChipWhere, string vTabChip, string vPlCatpion, string vNameCaption, string vChipMoney,out string vChipCaption)
    {
        try
        {
            string vSqlStr = "";
            string vCaption = "";
            switch (vGameType)
            {
                case "TM":
                    vSqlStr = "SELECT TmTypeId, TmTypeName, TmTypeCaption,TmClassId, " + vUserLevelPl + "  FROM v_tmtype WHERE " + vClassWhere + " and  cono ='" + vCoNo + "'" + "ORDER By TmTypeId ";
                    break;
                case "D3":
                    vSqlStr = "SELECT TmTypeId, TmTypeName, TmTypeCaption,TmClassId, " + vUserLevelPl + "  FROM v_d3type WHERE (" + vClassWhere + " and (" + vChipWhere + ")) and  cono ='" + vCoNo + "'" + "ORDER By TmTypeId ";
                    break;
                case "P3":
                    vSqlStr = "SELECT TmTypeId, TmTypeName, TmTypeCaption,TmClassId, " + vUserLevelPl + "  FROM v_p3type WHERE (" + vClassWhere + " and (" + vChipWhere + ")) and  cono ='" + vCoNo + "'" + "ORDER By TmTypeId ";
                    break;
            }


            OleDbCommand vSqlCom = new OleDbCommand(vSqlStr, myConnection);
            int vi = 1;
            System.Web.UI.WebControls.Label vLabTextBox;
            // vTabChip must name an existing container; each result adds a row with a label cell
            // and an amount box.
            System.Web.UI.HtmlControls.HtmlControl vTbR = (System.Web.UI.HtmlControls.HtmlControl)vPage.FindControl(vTabChip);
            OleDbDataReader vSqlReader = vSqlCom.ExecuteReader();
            System.Web.UI.HtmlControls.HtmlTableRow vTrR;
            System.Web.UI.HtmlControls.HtmlTableCell vTdC;
            System.Web.UI.HtmlControls.HtmlInputText vTxtInput;


            while (vSqlReader.Read())
            {

                // The odds label is overwritten on each row, so after the loop it shows the last
                // row's odds.
                if (vPlCatpion != "")
                {
                    vLabTextBox = (System.Web.UI.WebControls.Label)vPage.FindControl(vPlCatpion);
                    vLabTextBox.Text = decimal.Parse(vSqlReader["TmTypePl"].ToString()).ToString("0.###");
                }
                if (vNameCaption != "")
                {
                    vLabTextBox = (System.Web.UI.WebControls.Label)vPage.FindControl(vNameCaption);
                    vLabTextBox.Text = vSqlReader["TmTypeName"].ToString();
                }

                vTrR = new System.Web.UI.HtmlControls.HtmlTableRow();



                // Stopped entries still get a row, but with the closed marker and a disabled
                // amount box, and they are left out of vChipCaption.
                if (vSqlReader["TmTypeStop"].ToString() == "1")
                {
                    vTdC = new System.Web.UI.HtmlControls.HtmlTableCell();

                    // Rows are numbered from 01 with "#00", so row 1 shows "01" and row 12 shows
                    // "12".
                    vTdC.InnerHtml = vi.ToString("#00") + ": [" +
                               vSqlReader["TmTypeName"].ToString() + "] @ <em><span  id='Lab" + vSqlReader["TmTypeCaption"].ToString() + "' class='Show_PlStop' >封</span></em> $ = ";
                    vTrR.Controls.Add(vTdC);

                    vTdC = new System.Web.UI.HtmlControls.HtmlTableCell();
                    vTxtInput = new System.Web.UI.HtmlControls.HtmlInputText();
                    vTxtInput.MaxLength = 7;
                    vTxtInput.Size = 4;
                    vTxtInput.ID = "Txt" + vSqlReader["TmTypeCaption"].ToString();
                    vTxtInput.Value = vChipMoney;
                    // A disabled box keeps its amount visible while it cannot be changed.
                    vTxtInput.Disabled = true;
                    vTxtInput.Attributes.Add("onKeyPress", "return MoneyKey(event);");
                    vTxtInput.Attributes.Add("onKeyUp", "return Sum_Money()");
                    vTxtInput.Attributes.Add("class", "List_TmMoneyfont");
                    vTdC.Controls.Add(vTxtInput);
                    vTrR.Controls.Add(vTdC);

                    vTrR.Attributes.Add("class", "list_cen");
                }
                else
                {
                    vTdC = new System.Web.UI.HtmlControls.HtmlTableCell();

                    vTdC.InnerHtml = vi.ToString("#00") + ": [" +
                               vSqlReader["TmTypeName"].ToString() + "] @ <em><span id='Lab" + vSqlReader["TmTypeCaption"].ToString() + "'>" + decimal.Parse(vSqlReader["TmTypePl"].ToString()).ToString("0.###") + "</span></em> $ = ";
                    vTrR.Controls.Add(vTdC);

                    vTdC = new System.Web.UI.HtmlControls.HtmlTableCell();
                    // Only open entries are added to the returned caption list, each followed by a
                    // dot.
                    vCaption = vCaption + vSqlReader["TmTypeCaption"].ToString() + ".";
                    vTxtInput = new System.Web.UI.HtmlControls.HtmlInputText();
                    vTxtInput.MaxLength = 7;
                    vTxtInput.Size = 4;
                    vTxtInput.ID = "Txt" + vSqlReader["TmTypeCaption"].ToString();
                    vTxtInput.Value = vChipMoney;
                    vTxtInput.Attributes.Add("onKeyPress", "return MoneyKey(event);");
                    vTxtInput.Attributes.Add("onKeyUp", "return Sum_Money()");
                    vTxtInput.Attributes.Add("class", "List_TmMoneyfont");
                    vTdC.Controls.Add(vTxtInput);
                    vTrR.Controls.Add(vTdC);

                    vTrR.Attributes.Add("class", "list_cen");
                }
                // The row counter advances for stopped rows too, so numbering follows the query
                // order.
                vTbR.Controls.Add(vTrR);
                vi = vi + 1;
            }
            vSqlReader.Close();
            vChipCaption = vCaption;
        }
        catch (Exception exp)
        {
            throw;
        }
    }
    /// <summary>
    /// 檢查是否超過單項會員額度
    /// </summary>
    /// <param name="vPage">顯示頁面</param>
    /// <param name="vGameType">遊戲種類</param>
    /// <param name="vCoNo">公司編號</param>
    /// <param name="vUserId">會員 UserId</param>
    /// <param name="vClassWhere">遊戲類別值</param>
    /// <returns></returns>
    public bool DataClassCheck(System.Web.UI.Page vPage, string vGameType, string vCoNo, string vUserId, string vClassWhere)
    {
        try
        {
            string vSqlStr = "";
            switch (vGameType)
            {
                case "TM":
                    // vClassWhere is meant to be WagerSplit's vWhereCheckClsStr, which matches a
                    // class only when its remaining limit is below the amount wagered on it, so
                    // any returned row means the wager is too large.
                    vSqlStr = "SELECT  TmClassId, TmClassName,  (TmTypeDx-tmje) as TmTypeDxyy,UserId  FROM v_d3class_user WHERE (" + vClassWhere + ") and Userid = @UserId  ";
                    break;
                case "D3":
                    vSqlStr = "SELECT  TmClassId, TmClassName,  (TmTypeDx-tmje) as TmTypeDxyy,UserId  FROM v_d3class_user WHERE (" + vClassWhere + ") and Userid = @UserId  ";
                    break;
                case "P3":
                    vSqlStr = "SELECT  TmClassId, TmClassName,  (TmTypeDx-tmje) as TmTypeDxyy,UserId  FROM v_p3class_user WHERE (" + vClassWhere + ") and Userid = @UserId  ";

                    break;
            }

            OleDbCommand vSqlCom = new OleDbCommand(vSqlStr, myConnection);
            OleDbParameter MyParameter = new OleDbParameter("@UserId", OleDbType.VarChar, 50);
            MyParameter.Value = vUserId ?? "";
            vSqlCom.Parameters.Add(MyParameter);
            OleDbDataReader vSqlReader = vSqlCom.ExecuteReader();
            double vTmTypeDxyy = 0;
            string vTitle = "";
            // The first matching row writes a script alert naming the class and its remaining
            // limit, then returns false; no rows means every class is within limit.
            while (vSqlReader.Read())
            {
                vTmTypeDxyy = double.Parse(vSqlReader["TmTypeDxyy"].ToString());
                vTitle = vSqlReader["TmClassName"].ToString();
                // The alert text is written into the page response, so it runs in the browser when
                // the response is rendered.
                vPage.Response.Write("<script>alert('单项金额大于限额！不能提交--\\r\\n" + vTitle + "  当前可用额度为:" + vTmTypeDxyy.ToString() + "')</script>");
                vSqlReader.Close();
                return false;

            }
            vSqlReader.Close();
            return true;
        }
        catch (OleDbException oe)
        {
            throw;

        }
        catch (Exception exp)
        {
            throw;
        }
    }
    /// <summary>
    /// 檢查是否超過總會員額度
    /// </summary>
    /// <param name="vPage">顯示頁面</param>
    /// <param name="vCoNo">公司編號</param>
    /// <param name="vUserId">會員 UserId</param>
    /// <param name="vSumMoney">總金額</param>
    /// <returns></returns>
    public bool DataSumCheck( System.Web.UI.Page vPage, string vCoNo, string vUserId, double vSumMoney)
    {
        try
        {

            // The row is returned only when available credit (xynd - xyndyy) is below the total;
            // for example xynd 1000, xyndyy 900 and total 150 give 100 < 150, so the wager is
            // refused.
            string vSqlStr = "select    (xynd-xyndyy) as xynd From systemusers WHERE  (xynd-xyndyy) < " + vSumMoney.ToString() + " and Userid = @UserId  ";
            OleDbCommand vSqlCom = new OleDbCommand(vSqlStr, myConnection);
            OleDbParameter MyParameter = new OleDbParameter("@UserId", OleDbType.VarChar, 50);
            MyParameter.Value = vUserId ?? "";
            vSqlCom.Parameters.Add(MyParameter);
            OleDbDataReader vSqlReader = vSqlCom.ExecuteReader();
            double vXynd = 0;
            // Any returned row produces an alert with the available credit and false; no row means
            // enough credit and true.
            while (vSqlReader.Read())
            {
                vXynd = double.Parse(vSqlReader["xynd"].ToString());
                vPage.Response.Write("<script>alert('信誉额度金额超限！不能提交--\\r\\n  当前可用额度为:" + vXynd.ToString() + "')</script>");
                vSqlReader.Close();
                return false;

            }
            vSqlReader.Close();
            return true;
        }
        catch (OleDbException oe)
        {
            throw;

        }
        catch (Exception exp )
        {
            throw;
        }
    }
    /// <summary>
    /// 取得六合彩會員限額
    /// </summary>
    /// <param name="vPage">System.Web.UI.Page頁面</param>
    /// <param name="vGameType">遊戲種類</param>
    /// <param name="vCoNo">公司代碼</param>
    /// <param name="vUserId">userid</param>
    /// <param name="vtmtypeStop">玩法是否關閉[1]</param>
    /// <param name="vClassWhere">遊戲類別值</param>
    /// <returns></returns>
    public bool DataCheck(System.Web.UI.Page vPage, string vGameType, string vCoNo, string vUserId, string vtmtypeStop, string vClassWhere)
    {
        try
        {
            string vSqlStr = "";
            switch (vGameType)
            {
                case "TM":
                    // vtmtypeStop is placed in the select list as a constant column, and
                    // vClassWhere is meant to be WagerSplit's vWhereCheckStr, which returns only
                    // entries that break a limit or are closed.
                    vSqlStr = "SELECT   TmTypeCaption,TmTypeName,  TmTypeDz, TmTypeDd ,(TmTypeDz- Tmje) as TmTypeDzA ," + vtmtypeStop + " as tmtypeStop  FROM v_tmtype_user WHERE (" + vClassWhere + ") and Userid = @UserId ORDER By TmTypeCaption ";
                    break;
                case "D3":
                    vSqlStr = "SELECT   TmTypeCaption,TmTypeName,  TmTypeDz, TmTypeDd ,(TmTypeDz- Tmje) as TmTypeDzA ," + vtmtypeStop + " as tmtypeStop  FROM v_d3type_user WHERE (" + vClassWhere + ") and Userid = @UserId ORDER By TmTypeCaption ";
                    break;
                case "P3":
                    vSqlStr = "SELECT   TmTypeCaption,TmTypeName,  TmTypeDz, TmTypeDd ,(TmTypeDz- Tmje) as TmTypeDzA ," + vtmtypeStop + " as tmtypeStop  FROM v_p3type_user WHERE (" + vClassWhere + ") and Userid = @UserId ORDER By TmTypeCaption ";
                    break;
            }

            OleDbCommand vSqlCom = new OleDbCommand(vSqlStr, myConnection);
            OleDbParameter MyParameter = new OleDbParameter("@UserId", OleDbType.VarChar, 50);
            MyParameter.Value = vUserId ?? "";
            vSqlCom.Parameters.Add(MyParameter);
            OleDbDataReader vSqlReader = vSqlCom.ExecuteReader();
            System.Web.UI.HtmlControls.HtmlInputText vLabTextBox;

            while (vSqlReader.Read())
            {
                // Looks up the amount box named "Txt" plus the caption, the same naming
                // tmplshowChipList uses when it creates the boxes.
                vLabTextBox = (System.Web.UI.HtmlControls.HtmlInputText)vPage.FindControl("Txt" + vSqlReader["TmTypeCaption"].ToString());

                // A returned entry without an amount box on the page is treated as a limit
                // failure, and the alert shows its current maximum and minimum.
                if (vLabTextBox == null)
                { 
                    vPage.Response.Write("<script>alert('单号金额大于最高限额或小于最低限额！不能提交--\\r\\n" + vSqlReader["TmTypeName"].ToString() + "  当前最高限额为:" + vSqlReader["TmTypeDzA"].ToString() + "  当前最低限额为:" + vSqlReader["TmTypeDd"].ToString() + "')</script>");
                    vSqlReader.Close();
                    return false;
                }
                else
                {
                    if (vLabTextBox.Value != "")
                    {
                        // For a box that holds an amount, a non-zero stop flag refuses the wager
                        // first; otherwise an amount below TmTypeDd refuses it.
                        if (int.Parse(vSqlReader["tmtypeStop"].ToString()) != 0)
                        {
                            vPage.Response.Write("<script>alert('单号已封！不能提交--\\r\\n" + vSqlReader["TmTypeName"].ToString() + "  当前已封.')</script>");
                            vSqlReader.Close();
                            return false;
                        }
                        else if (double.Parse(vLabTextBox.Value) < double.Parse(vSqlReader["TmTypeDd"].ToString()))
                        {
                            vPage.Response.Write("<script>alert('单号金额小于最低限额！不能提交--\\r\\n" + vSqlReader["TmTypeName"].ToString() + "  当前最低限额为:" + vSqlReader["TmTypeDd"].ToString() + "')</script>");
                            vSqlReader.Close();
                            return false;
                        }
                    }
                }
            }
            vSqlReader.Close();
            return true;
        }
        catch (OleDbException oe)
        {
            throw;

        }
        catch (Exception exp)
        {
            throw;
        }
    }
    /// <summary>
    /// 處理單身 執行差入資料表
    /// </summary>
    ///  <param name="vPage">System.Web.UI.Page 顯示頁面</param>
    ///  <param name="vSysChipSpeed">系統每秒處理單身下注量</param>
    /// <param name="vGameType">遊戲種類</param> 
    ///<param name="vCoNo">公司編號</param>
    ///<param name="vUserId">會員UserId</param>
    ///<param name="vWhereClassId">遊戲分類編號</param>
    ///<param name="vWinno">目前下注期數</param>
    ///<param name="vClientIP_User">會員登入IP</param>
    ///<param name="vUserLevel">會員層所在層序0.總代 1.公司 2.股東 3.代理 4.會員</param>
    ///<param name="vUserLevelPl">層數前帶碼</param>
    ///<param name="vPercentNumD">層數前帶碼</param>
    ///<param name="vPercentNumC">層數前帶碼</param>
    ///<param name="vPercentNumB">層數前帶碼</param>
    ///<param name="vPercentNumA">層數前帶碼</param>
    ///<param name="vRandomNo">單號隨機碼</param>
    ///<param name="vSysNowDt">目前時間</param>
    ///<param name="vChipArr">單身陣列</param>
    public bool DataButton(System.Web.UI.Page vPage, string vGameType, string vSysChipSpeed, string vTimeZone, string vCoNo, string vUserId, string vWhereClassId, string vWinno, string vClientIP_User,
                  string vUserLevel, string vUserLevelPl, string vPercentNumD, string vPercentNumC,
                  string vPercentNumB, string vPercentNumA, int vRandomNo, string vSysNowDt, ArrayList[] vChipArr, OleDbTransaction vmyTrans )
    {
        try
        {
            string vSqlStr = "";
            switch (vGameType)
            {
                case "TM":
                    // vUserLevelPl supplies the odds columns the loop reads (TmTypePl and
                    // TmTypePla), and vWhereClassId chooses the entries to record.
                    vSqlStr = "SELECT  TmTypeId,TmTypeName,TmTypeValue,TmTypeCaption,tmClassId, " + vUserLevelPl + "  FROM v_tmtype  WHERE (" + vWhereClassId + ") and  cono ='" + vCoNo + "' ORDER By TmTypeId ";
                    break;
                case "D3":
                    vSqlStr = "SELECT  TmTypeId,TmTypeName,TmTypeValue,TmTypeCaption,tmClassId, " + vUserLevelPl + "  FROM v_d3type  WHERE (" + vWhereClassId + ") and  cono ='" + vCoNo + "' ORDER By TmTypeId ";
                    break;
                case "P3":
                    vSqlStr = "SELECT  TmTypeId,TmTypeName,TmTypeValue,TmTypeCaption,tmClassId, " + vUserLevelPl + "  FROM v_p3type  WHERE (" + vWhereClassId + ") and  cono ='" + vCoNo + "' ORDER By TmTypeId ";
                    break;
            }
        System.Data.DataSet vDS_d = new System.Data.DataSet();

        // A second instance shares this connection and carries the caller's transaction, so its
        // GetDataSet select runs inside vmyTrans.
        ClsDataManage vDM_d = new ClsDataManage(mTimeZone);
        vDM_d.SetMyConnection = myConnection;
        vDM_d.Transaction = vmyTrans;
        // Loads every candidate entry; the entries the user actually wagered on are found through
        // their amount boxes below.
        vDM_d.GetDataSet(vPage, out vDS_d, vSqlStr);

        int vWin = 0;
        int vChipMon = 0;
        SystemItemClsChipManage vSysChipObj = new SystemItemClsChipManage(vSysChipSpeed,vTimeZone);
        for (int i_d = 0; i_d < vDS_d.Tables[0].Rows.Count; i_d++)
        {
            System.Data.DataRow vDR_d = vDS_d.Tables[0].Rows[i_d];
            // The box "Txt" plus caption must exist for every returned row; a missing box throws
            // NullReferenceException, which is rethrown.
            System.Web.UI.HtmlControls.HtmlInputText vTxt = (System.Web.UI.HtmlControls.HtmlInputText)vPage.FindControl("Txt" + vDR_d["TmTypeCaption"].ToString());
            // Empty boxes are skipped; a non-integer amount makes int.Parse throw.
            if (vTxt.Value != "")
            {
                vChipMon = int.Parse(vTxt.Value);

                // Each wagered entry is handed to SystemItemClsChipManage.ChipOt_Add inside
                // vmyTrans, with the entry name used for both name arguments.
                bool vChipAdd = vSysChipObj.ChipOt_Add(myConnection, vmyTrans, vGameType,"0", vDR_d["tmClassId"].ToString(), vWinno, vDR_d["TmTypeId"].ToString(),
                 vDR_d["TmTypeName"].ToString(), vDR_d["TmTypeValue"].ToString(), vDR_d["TmTypeName"].ToString(), vDR_d["TmTypePl"].ToString(),
                 vDR_d["TmTypePla"].ToString(), vCoNo, vUserId, vClientIP_User, vUserLevel, vPercentNumD, vPercentNumC, vPercentNumB, vPercentNumA, vChipMon.ToString(),
                     vRandomNo.ToString(), vSysNowDt,"0");
                // After each chip the timestamp and the running number advance, so later chips in
                // the same request get later times and distinct numbers.
                vSysNowDt = ClsGetNow.GetNowTimeZone(vTimeZone).ToString("yyyy-MM-dd HH:mm:ss:fff");
                vRandomNo = vRandomNo + 1;
                // Only chips that ChipOt_Add accepts count toward the credit change, and their
                // boxes are emptied so the page does not show them as still pending.
                if (vChipAdd)
                {
                    vWin = vWin + vChipMon;
                    vTxt.Value = "";
                }
            }
        }
        vDS_d.Clear();
        vDS_d.Dispose();

        // Used credit is raised once by the total of accepted chips; when nothing was accepted no
        // update runs.
        if (vWin > 0)
        {
            // The total is an int built here and written into the SQL as a number; the update
            // joins vmyTrans so it commits or rolls back with the chips.
            OleDbCommand vSqlCom_1 = new OleDbCommand("update systemusers  set xyndyy = xyndyy + " + vWin.ToString() + "  where userid = @UserId ", myConnection);
            vSqlCom_1.Transaction = vmyTrans;
            OleDbParameter MyParameter = new OleDbParameter("@UserId", OleDbType.VarChar, 50);
            MyParameter.Value = vUserId ?? "";
            vSqlCom_1.Parameters.Add(MyParameter);
            int vUpdate = vSqlCom_1.ExecuteNonQuery();
            // The session copies are adjusted only when the user row was updated: total 300 with
            // session values 1000 and 200 gives 700 and 500.
            if (vUpdate != 0)
            {
                vPage.Session["UserTmXynd"] = (double.Parse(vPage.Session["UserTmXynd"].ToString()) - vWin).ToString();
                vPage.Session["UserTmXyndyy"] = (double.Parse(vPage.Session["UserTmXyndyy"].ToString()) + vWin).ToString();
            }

        }
        return true;
        }
        catch (OleDbException oe)
        {
            throw;

        }
        catch (Exception exp)
        {
            throw;
        }
    }


    /// <summary>
    /// 處理單身 執行差入資料表
    /// </summary>
    ///  <param name="vPage">System.Web.UI.Page 顯示頁面</param>
    ///  <param name="vSysChipSpeed">系統每秒處理單身下注量</param>
    /// <param name="vGameType">遊戲種類</param> 
    ///<param name="vCoNo">公司編號</param>
    ///<param name="vUserId">會員UserId</param>
    ///<param name="vWhereClassId">遊戲分類編號</param>
    ///<param name="vWinno">目前下注期數</param>
    ///<param name="vClientIP_User">會員登入IP</param>
    ///<param name="vUserLevel">會員層所在層序0.總代 1.公司 2.股東 3.代理 4.會員</param>
    ///<param name="vUserLevelPl">層數前帶碼</param>
    ///<param name="vPercentNumD">層數前帶碼</param>
    ///<param name="vPercentNumC">層數前帶碼</param>
    ///<param name="vPercentNumB">層數前帶碼</param>
    ///<param name="vPercentNumA">層數前帶碼</param>
    ///<param name="vRandomNo">單號隨機碼</param>
    ///<param name="vSysNowDt">目前時間</param>
    ///<param name="vChipArr">單身陣列</param>
    public bool DataButtonCelar(System.Web.UI.Page vPage, string vGameType, string vSysChipSpeed, string vTimeZone, string vCoNo, string vUserId, string vWhereClassId, string vWinno, string vClientIP_User,
        string vUserLevel, string vUserLevelPl, string vPercentNumD, string vPercentNumC,
        string vPercentNumB, string vPercentNumA, int vRandomNo, string vSysNowDt, ArrayList[] vChipArr, OleDbTransaction vmyTrans)
    {
        try
        {
            string vSqlStr = "";
            switch (vGameType)
            {
                case "TM":
                    vSqlStr = "SELECT  TmTypeId,TmTypeName,TmTypeValue,TmTypeCaption,tmClassId, " + vUserLevelPl + "  FROM v_tmtype  WHERE (" + vWhereClassId + ") and  cono ='" + vCoNo + "' ORDER By TmTypeId ";
                    break;
                case "D3":
                    vSqlStr = "SELECT  TmTypeId,TmTypeName,TmTypeValue,TmTypeCaption,tmClassId, " + vUserLevelPl + "  FROM v_d3type  WHERE (" + vWhereClassId + ") and  cono ='" + vCoNo + "' ORDER By TmTypeId ";
                    break;
                case "P3":
                    vSqlStr = "SELECT  TmTypeId,TmTypeName,TmTypeValue,TmTypeCaption,tmClassId, " + vUserLevelPl + "  FROM v_p3type  WHERE (" + vWhereClassId + ") and  cono ='" + vCoNo + "' ORDER By TmTypeId ";
                    break;
            }

            System.Data.DataSet vDS_d = new System.Data.DataSet();

            // Uses this instance's GetDataSet, which attaches mMyTrans rather than vmyTrans, so
            // the caller should make them the same transaction.
            GetDataSet(vPage, out vDS_d, vSqlStr);

            int vWin = 0;
            int vChipMon = 0;
            SystemItemClsChipManage vSysChipObj = new SystemItemClsChipManage(vSysChipSpeed,vTimeZone);
            for (int i_d = 0; i_d < vDS_d.Tables[0].Rows.Count; i_d++)
            {
                System.Data.DataRow vDR_d = vDS_d.Tables[0].Rows[i_d];

                // Amounts come from WagerSplit's vChipArr rather than page boxes: index 0 holds
                // captions, index 1 the amounts at the same positions, and IndexOf finds the first
                // matching caption.
                int vChipMonIndex = vChipArr[0].IndexOf(vDR_d["TmTypeCaption"].ToString());
                if (vChipMonIndex != -1)
                {
                    // Entries not in the list or with an empty amount are skipped without
                    // recording anything.
                    if (!string.IsNullOrEmpty(vChipArr[1][vChipMonIndex].ToString()))
                    {
                        vChipMon = int.Parse(vChipArr[1][vChipMonIndex].ToString());

                        // Records the chip inside vmyTrans and counts its amount only when
                        // ChipOt_Add accepts it.
                        bool vChipAdd = vSysChipObj.ChipOt_Add(myConnection, vmyTrans, vGameType, "0", vDR_d["tmClassId"].ToString(), vWinno, vDR_d["TmTypeId"].ToString(),
                         vDR_d["TmTypeName"].ToString(), vDR_d["TmTypeValue"].ToString(), vDR_d["TmTypeName"].ToString(), vDR_d["TmTypePl"].ToString(),
                         vDR_d["TmTypePla"].ToString(), vCoNo, vUserId, vClientIP_User, vUserLevel, vPercentNumD, vPercentNumC, vPercentNumB, vPercentNumA, vChipMon.ToString(),
                             vRandomNo.ToString(), vSysNowDt,"0");
                        vSysNowDt = ClsGetNow.GetNowTimeZone(vTimeZone).ToString("yyyy-MM-dd HH:mm:ss:fff");
                        vRandomNo = vRandomNo + 1;
                        if (vChipAdd)
                        {
                            vWin = vWin + vChipMon;
                        }
                    }
                }
            }
            vDS_d.Clear();
            vDS_d.Dispose();

            // Credit and session values are updated the same way as in DataButton, but only from
            // the amounts in vChipArr.
            if (vWin > 0)
            {
                OleDbCommand vSqlCom_1 = new OleDbCommand("update systemusers  set xyndyy = xyndyy + " + vWin.ToString() + "  where userid = @UserId ", myConnection);
                vSqlCom_1.Transaction = vmyTrans;
                OleDbParameter MyParameter = new OleDbParameter("@UserId", OleDbType.VarChar, 50);
                MyParameter.Value = vUserId ?? "";
                vSqlCom_1.Parameters.Add(MyParameter);
                int vUpdate = vSqlCom_1.ExecuteNonQuery();
                if (vUpdate != 0)
                {
                    vPage.Session["UserTmXynd"] = (double.Parse(vPage.Session["UserTmXynd"].ToString()) - vWin).ToString();
                    vPage.Session["UserTmXyndyy"] = (double.Parse(vPage.Session["UserTmXyndyy"].ToString()) + vWin).ToString();
                }
            }
            return true;
        }
        catch (OleDbException oe)
        {
            throw;

        }
        catch (Exception exp)
        {
            throw;
        }
    }

    /// <summary>
    /// 處理單身 執行差入資料表 ( 管理端 帶入補貨補牙註記)
    /// </summary>
    ///  <param name="vPage">System.Web.UI.Page 顯示頁面</param>
    /// <param name="vGameType">遊戲種類</param> 
    ///<param name="vCoNo">公司編號</param>
    ///<param name="vUserId">會員UserId</param>
    ///<param name="vWhereClassId">遊戲分類編號</param>
    ///<param name="vWinno">目前下注期數</param>
    ///<param name="vClientIP_User">會員登入IP</param>
    ///<param name="vUserLevel">會員層所在層序0.總代 1.公司 2.股東 3.代理 4.會員</param>
    ///<param name="vUserLevelPl">層數前帶碼</param>
    ///<param name="vPercentNumD">層數前帶碼</param>
    ///<param name="vPercentNumC">層數前帶碼</param>
    ///<param name="vPercentNumB">層數前帶碼</param>
    ///<param name="vPercentNumA">層數前帶碼</param>
    ///<param name="vRandomNo">單號隨機碼</param>
    ///<param name="vSysNowDt">目前時間</param>
    ///<param name="vChipArr">單身陣列</param>
    public bool DataButtonManageChip(System.Web.UI.Page vPage, string vGameType, string vSysChipSpeed, string vTimeZone, string vCoNo, string vUserId, string vWhereClassId, string vWinno, string vClientIP_User,
        string vUserLevel, string vUserLevelPl, string vPercentNumD, string vPercentNumC,
        string vPercentNumB, string vPercentNumA, int vRandomNo, string vSysNowDt, ArrayList[] vChipArr, OleDbTransaction vmyTrans)
    {
        try
        {
            string vSqlStr = "";
            switch (vGameType)
            {
                case "TM":
                    vSqlStr = "SELECT  TmTypeId,TmTypeName,TmTypeValue,TmTypeCaption,tmClassId, " + vUserLevelPl + "  FROM v_tmtype  WHERE (" + vWhereClassId + ") and  cono ='" + vCoNo + "' ORDER By TmTypeId ";
                    break;
                case "D3":
                    vSqlStr = "SELECT  TmTypeId,TmTypeName,TmTypeValue,TmTypeCaption,tmClassId, " + vUserLevelPl + "  FROM v_d3type  WHERE (" + vWhereClassId + ") and  cono ='" + vCoNo + "' ORDER By TmTypeId ";
                    break;
                case "P3":
                    vSqlStr = "SELECT  TmTypeId,TmTypeName,TmTypeValue,TmTypeCaption,tmClassId, " + vUserLevelPl + "  FROM v_p3type  WHERE (" + vWhereClassId + ") and  cono ='" + vCoNo + "' ORDER By TmTypeId ";
                    break;
            }
            System.Data.DataSet vDS_d = new System.Data.DataSet();

            GetDataSet(vPage, out vDS_d, vSqlStr);

            int vWin = 0;
            int vChipMon = 0;
            SystemItemClsChipManage vSysChipObj = new SystemItemClsChipManage(vSysChipSpeed,vTimeZone);
            // The timestamp is taken once before the loop and not advanced, so every chip in this
            // call carries the same time.
            vSysNowDt = ClsGetNow.GetNowTimeZone(vTimeZone).ToString("yyyy-MM-dd HH:mm:ss:fff");
            for (int i_d = 0; i_d < vDS_d.Tables[0].Rows.Count; i_d++)
            {
                System.Data.DataRow vDR_d = vDS_d.Tables[0].Rows[i_d];

                int vChipMonIndex = vChipArr[0].IndexOf(vDR_d["TmTypeCaption"].ToString());
                if (vChipMonIndex != -1)
                {
                    if (!string.IsNullOrEmpty(vChipArr[1][vChipMonIndex].ToString()))
                    {
                        vChipMon = int.Parse(vChipArr[1][vChipMonIndex].ToString());
                        
                            // Passes "1" as the last ChipOt_Add argument, where the member-side
                            // writers pass "0".
                            bool vChipAdd = vSysChipObj.ChipOt_Add(myConnection, vmyTrans, vGameType, "0", vDR_d["tmClassId"].ToString(), vWinno, vDR_d["TmTypeId"].ToString(),
                             vDR_d["TmTypeName"].ToString(), vDR_d["TmTypeValue"].ToString(), vDR_d["TmTypeName"].ToString(), vDR_d["TmTypePl"].ToString(),
                             vDR_d["TmTypePla"].ToString(), vCoNo, vUserId, vClientIP_User, vUserLevel, vPercentNumD, vPercentNumC, vPercentNumB, vPercentNumA, vChipMon.ToString(),
                                 vRandomNo.ToString(), vSysNowDt,"1");
                            // The running number still advances per chip; the accepted total is
                            // summed but no credit update follows.
                            vRandomNo = vRandomNo + 1;
                            if (vChipAdd)
                            {
                                vWin = vWin + vChipMon;
                            }
                    }
                }
            }
            vDS_d.Clear();
            vDS_d.Dispose();

            
            // Always returns true once the loop ends; rejected chips are not reported separately.
            return true;
        }
        catch (OleDbException oe)
        {
            throw;

        }
        catch (Exception exp)
        {
            throw;
        }
    }



    /// <summary>
    /// 處理單身 執行差入資料表 ( 取聯碼專用 )
    /// </summary>
    ///  <param name="vPage">System.Web.UI.Page 顯示頁面</param>
    /// <param name="vGameType">遊戲種類</param> 
    ///<param name="vCoNo">公司編號</param>
    ///<param name="vUserId">會員UserId</param>
    ///<param name="vWhereClassId">遊戲分類編號</param>
    ///<param name="vWinno">目前下注期數</param>
    ///<param name="vClientIP_User">會員登入IP</param>
    ///<param name="vUserLevel">會員層所在層序0.總代 1.公司 2.股東 3.代理 4.會員</param>
    ///<param name="vUserLevelPl">層數前帶碼</param>
    ///<param name="vPercentNumD">層數前帶碼</param>
    ///<param name="vPercentNumC">層數前帶碼</param>
    ///<param name="vPercentNumB">層數前帶碼</param>
    ///<param name="vPercentNumA">層數前帶碼</param>
    ///<param name="vRandomNo">單號隨機碼</param>
    ///<param name="vSysNowDt">目前時間</param>
    ///<param name="vChipArr">單身陣列</param>
    public bool DataButtonLmCelar(System.Web.UI.Page vPage, string vGameType, string vSysChipSpeed, string vTimeZone, string vCoNo, string vUserId, string vWhereClassId, string vWinno, string vClientIP_User,
        string vUserLevel, string vUserLevelPl, string vPercentNumD, string vPercentNumC,
        string vPercentNumB, string vPercentNumA, int vRandomNo, string vSysNowDt, ArrayList[] vChipArr, OleDbTransaction vmyTrans )
    {
        try
        {
            string vSqlStr = "";
            switch (vGameType)
            {
                case "TM":
                    vSqlStr = "SELECT  TmTypeId,TmTypeName,TmTypeValue,TmTypeCaption,tmClassId, " + vUserLevelPl + "  FROM v_tmtype  WHERE (" + vWhereClassId + ") and  cono ='" + vCoNo + "' ORDER By TmTypeId ";
                    break;
                case "D3":
                    vSqlStr = "SELECT  TmTypeId,TmTypeName,TmTypeValue,TmTypeCaption,tmClassId, " + vUserLevelPl + "  FROM v_d3type  WHERE (" + vWhereClassId + ") and  cono ='" + vCoNo + "' ORDER By TmTypeId ";
                    break;
                case "P3":
                    vSqlStr = "SELECT  TmTypeId,TmTypeName,TmTypeValue,TmTypeCaption,tmClassId, " + vUserLevelPl + "  FROM v_p3type  WHERE (" + vWhereClassId + ") and  cono ='" + vCoNo + "' ORDER By TmTypeId ";
                    break;
            }
            System.Data.DataSet vDS_d = new System.Data.DataSet();

            GetDataSet(vPage, out vDS_d, vSqlStr);

            string vChipMonChar = "";
            int vWin = 0;
            int vChipMon = 0;
            SystemItemClsChipManage vSysChipObj = new SystemItemClsChipManage(vSysChipSpeed,vTimeZone);
            for (int i_d = 0; i_d < vDS_d.Tables[0].Rows.Count; i_d++)
            {
                System.Data.DataRow vDR_d = vDS_d.Tables[0].Rows[i_d];
                    // Every returned entry is combined with every number in vChipArr, so 2 entries
                    // and 3 numbers give 6 chips.
                    for (int vi = 0; vi < vChipArr[0].Count; vi++)
                    {
                        vChipMonChar = vChipArr[0][vi].ToString();
                            vChipMon =int.Parse(vChipArr[1][vi].ToString());

                            // The wagered number goes in as the value and is also appended to the
                            // name, for example "Name(07)".
                            bool vChipAdd = vSysChipObj.ChipOt_Add(myConnection, vmyTrans, vGameType, "0", vDR_d["tmClassId"].ToString(), vWinno, vDR_d["TmTypeId"].ToString(),
                             vDR_d["TmTypeName"].ToString(), vChipMonChar, vDR_d["TmTypeName"].ToString() + "(" + vChipMonChar + ")", vDR_d["TmTypePl"].ToString(),
                             vDR_d["TmTypePla"].ToString(), vCoNo, vUserId, vClientIP_User, vUserLevel, vPercentNumD, vPercentNumC, vPercentNumB, vPercentNumA, vChipMon.ToString(),
                                 vRandomNo.ToString(), vSysNowDt,"0");
                            vSysNowDt = ClsGetNow.GetNowTimeZone(vTimeZone).ToString("yyyy-MM-dd HH:mm:ss:fff");
                            vRandomNo = vRandomNo + 1;
                            if (vChipAdd)
                            {
                                vWin = vWin + vChipMon;
                            }
                    }
            }
            vDS_d.Clear();
            vDS_d.Dispose();

            // The credit total counts every accepted combination, so the same amount can be
            // counted once per entry.
            if (vWin > 0)
            {
                OleDbCommand vSqlCom_1 = new OleDbCommand("update systemusers  set xyndyy = xyndyy + " + vWin.ToString() + "  where userid = @UserId ", myConnection);
                vSqlCom_1.Transaction = vmyTrans;
                OleDbParameter MyParameter = new OleDbParameter("@UserId", OleDbType.VarChar, 50);
                MyParameter.Value = vUserId ?? "";
                vSqlCom_1.Parameters.Add(MyParameter);
                int vUpdate = vSqlCom_1.ExecuteNonQuery();
                if (vUpdate != 0)
                {
                    vPage.Session["UserTmXynd"] = (double.Parse(vPage.Session["UserTmXynd"].ToString()) - vWin).ToString();
                    vPage.Session["UserTmXyndyy"] = (double.Parse(vPage.Session["UserTmXyndyy"].ToString()) + vWin).ToString();
                }
            }
            return true;
        }
        catch (OleDbException oe)
        {
            throw;

        }
        catch (Exception exp)
        {
            throw;
        }
    }



    /// <summary>
    /// 處理單身 執行差入資料表 ( 取放射碼專用 )
    /// </summary>
    ///  <param name="vPage">System.Web.UI.Page 顯示頁面</param>
    /// <param name="vGameType">遊戲種類</param> 
    ///<param name="vCoNo">公司編號</param>
    ///<param name="vUserId">會員UserId</param>
    ///<param name="vWhereClassId">遊戲分類編號</param>
    ///<param name="vWinno">目前下注期數</param>
    ///<param name="vClientIP_User">會員登入IP</param>
    ///<param name="vUserLevel">會員層所在層序0.總代 1.公司 2.股東 3.代理 4.會員</param>
    ///<param name="vUserLevelPl">層數前帶碼</param>
    ///<param name="vPercentNumD">層數前帶碼</param>
    ///<param name="vPercentNumC">層數前帶碼</param>
    ///<param name="vPercentNumB">層數前帶碼</param>
    ///<param name="vPercentNumA">層數前帶碼</param>
    ///<param name="vRandomNo">單號隨機碼</param>
    ///<param name="vSysNowDt">目前時間</param>
    ///<param name="vChipArr">單身陣列</param>
    ///<param name="vChipLen">注碼張數</param>
    public bool DataButtonFszhCelar(System.Web.UI.Page vPage, string vGameType, string vSysChipSpeed, string vTimeZone, string vCoNo, string vUserId, string vWhereClassId, string vWinno, string vClientIP_User,
    string vUserLevel, string vUserLevelPl, string vPercentNumD, string vPercentNumC,
    string vPercentNumB, string vPercentNumA, int vRandomNo, string vSysNowDt, ArrayList[] vChipArr,int vChipLen, OleDbTransaction vmyTrans)
    {
        try
        {
            string vSqlStr = "";
            switch (vGameType)
            {
                case "TM":
                    vSqlStr = "SELECT  TmTypeId,TmTypeName,TmTypeValue,TmTypeCaption,tmClassId, " + vUserLevelPl + "  FROM v_tmtype  WHERE (" + vWhereClassId + ") and  cono ='" + vCoNo + "' ORDER By TmTypeId ";
                    break;
                case "D3":
                    vSqlStr = "SELECT  TmTypeId,TmTypeName,TmTypeValue,TmTypeCaption,tmClassId, " + vUserLevelPl + "  FROM v_d3type  WHERE (" + vWhereClassId + ") and  cono ='" + vCoNo + "' ORDER By TmTypeId ";
                    break;
                case "P3":
                    vSqlStr = "SELECT  TmTypeId,TmTypeName,TmTypeValue,TmTypeCaption,tmClassId, " + vUserLevelPl + "  FROM v_p3type  WHERE (" + vWhereClassId + ") and  cono ='" + vCoNo + "' ORDER By TmTypeId ";
                    break;
            }
            System.Data.DataSet vDS_d = new System.Data.DataSet();

            GetDataSet(vPage, out vDS_d, vSqlStr);

            string vChipMonChar = "";
            int vWin = 0;
            int vChipMon = 0;
            SystemItemClsChipManage vSysChipObj = new SystemItemClsChipManage(vSysChipSpeed,vTimeZone);
            for (int i_d = 0; i_d < vDS_d.Tables[0].Rows.Count; i_d++)
            {
                System.Data.DataRow vDR_d = vDS_d.Tables[0].Rows[i_d];
                for (int vi = 0; vi < vChipArr[0].Count; vi++)
                {
                    vChipMonChar = vChipArr[0][vi].ToString();
                    vChipMon = int.Parse(vChipArr[1][vi].ToString());

                    // Odds are divided by vChipLen before recording: 40 with vChipLen 4 records
                    // 10; a vChipLen of 0 makes the decimal division throw, which is rethrown.
                    bool vChipAdd = vSysChipObj.ChipOt_Add(myConnection, vmyTrans, vGameType, "0", vDR_d["tmClassId"].ToString(), vWinno, vDR_d["TmTypeId"].ToString(),
                     vDR_d["TmTypeName"].ToString(), vChipMonChar, vDR_d["TmTypeName"].ToString() + "(" + vChipMonChar + ")", (decimal.Parse(vDR_d["TmTypePl"].ToString()) / vChipLen).ToString(),
                     vDR_d["TmTypePla"].ToString(), vCoNo, vUserId, vClientIP_User, vUserLevel, vPercentNumD, vPercentNumC, vPercentNumB, vPercentNumA, vChipMon.ToString(),
                         vRandomNo.ToString(), vSysNowDt,"0");
                    vSysNowDt = ClsGetNow.GetNowTimeZone(vTimeZone).ToString("yyyy-MM-dd HH:mm:ss:fff");
                    vRandomNo = vRandomNo + 1;
                    if (vChipAdd)
                    {
                        vWin = vWin + vChipMon;
                    }
                }
            }
            vDS_d.Clear();
            vDS_d.Dispose();

            // Credit and session values move by the total of accepted chips, as in
            // DataButtonLmCelar.
            if (vWin > 0)
            {
                OleDbCommand vSqlCom_1 = new OleDbCommand("update systemusers  set xyndyy = xyndyy + " + vWin.ToString() + "  where userid = @UserId ", myConnection);
                vSqlCom_1.Transaction = vmyTrans;
                OleDbParameter MyParameter = new OleDbParameter("@UserId", OleDbType.VarChar, 50);
                MyParameter.Value = vUserId ?? "";
                vSqlCom_1.Parameters.Add(MyParameter);
                int vUpdate = vSqlCom_1.ExecuteNonQuery();
                if (vUpdate != 0)
                {
                    vPage.Session["UserTmXynd"] = (double.Parse(vPage.Session["UserTmXynd"].ToString()) - vWin).ToString();
                    vPage.Session["UserTmXyndyy"] = (double.Parse(vPage.Session["UserTmXyndyy"].ToString()) + vWin).ToString();
                }
            }
            return true;
        }
        catch (OleDbException oe)
        {
            throw;

        }
        catch (Exception exp)
        {
            throw;
        }
    }


    /// <summary>
    /// 計算注單共同資料
    /// </summary>
    /// <param name="vWagerStr">下注資訊陣列</param>
    /// <param name="vTmtypeStop">玩法限額關閉註記</param>
    /// <param name="vWhereCheckStr">遊戲種類條件值</param>
    ///<param name="vWhereCheckClsStr">遊戲類別條件值</param>
    /// <param name="vWhereButStr">下注金額條件式</param>
    /// <param name="vSumJe">下注總金額</param> 
    /// <param name="vChipArr">下注單身</param>
    public void WagerSplit(String vWagerStr, string vTmtypeStop, out string vWhereCheckStr, out string vWhereCheckClsStr, out string vWhereButStr, out long vSumJe, out ArrayList[] vChipArr)
    {
        // vChipArr[0] collects captions and vChipArr[1] the amount texts at the same positions,
        // which DataButtonCelar later matches by caption.
        vChipArr = new ArrayList[2];
        vChipArr[0] = new ArrayList();
        vChipArr[1] = new ArrayList();

        string vWhereCheck = "";
        string vWhereCheckCls = "";
        string vWhereBut = "";
        string[] vWagerAry = new string[0];
        string[] vWagerDimension2 = new string[0];
        // The input is groups separated by '#', each "classId@caption$amount;caption$amount;", so
        // "5@01$10;02$20;#" holds two chips of class 5.
        vWagerAry = vWagerStr.Split('#');
        string vTmClassId = "";
        string vTmTypeId = "";
        string vTmTypeCaption = "";
        string vChipMonther = "";
        string vWhereChipBut = "";
        string vWhereChipCheckCls = "";
        long vChipJe = 0;
        long vSumJe_1 = 0;
        foreach (string WagerAryA in vWagerAry)
        {
            // Empty pieces, such as the one after a trailing '#', are skipped.
            if (WagerAryA != "")
            {
                // A group without '@' makes IndexOf return -1 and this Substring throw; the next
                // line takes the same class id again by splitting.
                vTmClassId = WagerAryA.Substring(0, WagerAryA.IndexOf("@"));
                vTmClassId = WagerAryA.Split('@')[0];
                vTmTypeId = WagerAryA.Split('@')[1];
                // Chips inside a group are separated by ';', and a trailing ';' leaves an empty
                // piece that is skipped.
                vWagerDimension2 = vTmTypeId.Split(';');
                vWhereChipBut = "";
                vWhereChipCheckCls = "";
                vChipJe = 0;
                foreach (string vChipCharAry in vWagerDimension2)
                {
                    if (vChipCharAry != "")
                    {
                        // Each chip is "caption$amount"; a chip without '$' throws
                        // IndexOutOfRangeException, and a non-numeric amount throws
                        // FormatException in long.Parse.
                        vTmTypeCaption = vChipCharAry.Split('$')[0];
                        vChipMonther = vChipCharAry.Split('$')[1];
                        long vChipMoney = long.Parse(vChipMonther);

                        // A chip matches when its remaining limit is below the amount, its minimum
                        // is above it, or the stop flag is non-zero; for 01$10 the term reads
                        // (TmTypeCaption = '01' and ((TmTypeDz - Tmje) < 10 or TmTypeDd > 10 or
                        // flag <> 0)).
                        vWhereChipBut = vWhereChipBut + "(TmTypeCaption = '" + SqlLiteral(vTmTypeCaption) + "' and ((TmTypeDz - Tmje) < " + vChipMoney.ToString() + " or TmTypeDd > " + vChipMoney.ToString() + " or " + vTmtypeStop + " <> 0)) or ";
                        // Collects the captions of this class as an OR list, used for the class's
                        // part of vWhereButStr.
                        vWhereChipCheckCls = vWhereChipCheckCls + "TmTypeCaption = '" + SqlLiteral(vTmTypeCaption) + "' or ";
                        vChipJe = vChipJe + vChipMoney;
                        // Captions and amounts are added as a pair, so both lists always have the
                        // same length.
                        vChipArr[0].Add(vTmTypeCaption);
                        vChipArr[1].Add(vChipMonther);               
                    }
                }

                // Drops the "or " left after the last term; a group with no chips leaves the
                // string empty and this Substring throws.
                vWhereChipBut = vWhereChipBut.Substring(0, vWhereChipBut.Length - 3);

                // Each class contributes its id plus its chip terms; for the example the class
                // part is (tmClassId ='5' and (...)).
                vWhereCheck = vWhereCheck + "(tmClassId ='" + SqlLiteral(vTmClassId) + "' and (" + vWhereChipBut + ")) or ";
                // The class total is compared with what is left of the class limit: chips 10 and
                // 20 give (TmTypeDx-tmje) < 30.
                vWhereCheckCls = vWhereCheckCls + "(tmClassId ='" + SqlLiteral(vTmClassId) + "' and (TmTypeDx-tmje) <" + vChipJe + ") or ";
                vWhereChipCheckCls = vWhereChipCheckCls.Substring(0, vWhereChipCheckCls.Length - 3);

                // vWhereButStr selects exactly the wagered captions of each class.
                vWhereBut = vWhereBut + "(tmClassId ='" + SqlLiteral(vTmClassId) + "' and (" + vWhereChipCheckCls + ")) or ";
                vSumJe_1 = vSumJe_1 + vChipJe;
            }
        }

        // Input with no non-empty group leaves these strings empty and the Substring throws, so
        // callers must pass at least one chip.
        vWhereCheckStr = vWhereCheck.Substring(0, vWhereCheck.Length - 3);
        vWhereCheckClsStr = vWhereCheckCls.Substring(0, vWhereCheckCls.Length - 3);
        vWhereButStr = vWhereBut.Substring(0, vWhereBut.Length - 3);
        vSumJe = vSumJe_1;

    }
    /// <summary>
    /// 計算注單共同資料(連碼)
    /// </summary>
    /// <param name="vWagerStr">下注資訊陣列</param>
    /// <param name="vTmtypeStop">玩法限額關閉註記</param>
    /// <param name="vWhereCheckStr">遊戲種類條件值</param>
    ///<param name="vWhereCheckClsStr">遊戲類別條件值</param>
    /// <param name="vWhereButStr">下注金額條件式</param>
    /// <param name="vSumJe">下注總金額</param> 
    /// <param name="vChipArr">下注單身</param>
    public void WagerLmSplit(String vWagerStr, string vTmtypeStop, out string vWhereCheckStr, out string vWhereCheckClsStr, out string vWhereButStr, out long vSumJe, out ArrayList[] vChipArr)
    {
        // Same outputs as WagerSplit, but each group is
        // "classId@typeId@number$amount!number$amount!" and the limits are checked per type
        // against the group's total.
        vChipArr = new ArrayList[2];
        vChipArr[0] = new ArrayList();
        vChipArr[1] = new ArrayList();

        string vWhereCheck = "";
        string vWhereCheckCls = "";
        string vWhereBut = "";
        string[] vWagerAry = new string[0];
        string[] vAllWagerAry = new string[0];
        vWagerAry = vWagerStr.Split('#');
        string vTmClassId = "";
        string vTmTypeId = "";

        string vTmTypeCaption = "";
        string vChipMonther = "";
        string vWhereChipBut = "";
        string vWhereChipCheckCls = "";
        long vChipJe = 0;
        long vSumJe_1 = 0;
        foreach (string WagerAryA in vWagerAry)
        {
            if (WagerAryA != "")
            {
                vTmClassId = WagerAryA.Split('@')[0];   //賠率編號


                vTmTypeId = WagerAryA.Split('@')[1];    //單身序號

                vAllWagerAry = WagerAryA.Split('@')[2].Split('!');  //號碼陣列
                vWhereChipBut = "";
                vWhereChipCheckCls = "";
                vChipJe = 0;

                foreach (string vChipCharAry in vAllWagerAry)
                {
                    if (vChipCharAry != "")
                    {

                        vTmTypeCaption = vChipCharAry.Split('$')[0];   //下注號碼
                        vChipMonther = vChipCharAry.Split('$')[1];  //下注金額
                        // The group total is summed first because the limit term below compares
                        // the whole group against the type's limits.
                        vChipJe = vChipJe + long.Parse(vChipMonther);
                        vChipArr[0].Add(vTmTypeCaption);
                        vChipArr[1].Add(vChipMonther);
                    }
                }
                // One term per group keyed by TmTypeId: numbers 01$10 and 02$20 under type 7 give
                // (TmTypeId = '7' and ((TmTypeDz - Tmje) < 30 or TmTypeDd > 30 or flag <> 0)).
                vWhereChipBut = vWhereChipBut + "(TmTypeId = '" + SqlLiteral(vTmTypeId) + "' and ((TmTypeDz - Tmje) < " + vChipJe  + " or TmTypeDd > " + vChipJe  + " or " + vTmtypeStop + " <> 0)) or ";
                vWhereChipCheckCls = vWhereChipCheckCls + "TmTypeId = '" + SqlLiteral(vTmTypeId) + "' or ";


                vWhereChipBut = vWhereChipBut.Substring(0, vWhereChipBut.Length - 3);

                vWhereCheck = vWhereCheck + "(tmClassId ='" + SqlLiteral(vTmClassId) + "' and (" + vWhereChipBut + ")) or ";
                // The class limit check uses the same group total; when several groups share a
                // class each adds its own term.
                vWhereCheckCls = vWhereCheckCls + "(tmClassId ='" + SqlLiteral(vTmClassId) + "' and (TmTypeDx-tmje) <" + vChipJe + ") or ";
                vWhereChipCheckCls = vWhereChipCheckCls.Substring(0, vWhereChipCheckCls.Length - 3);

                vWhereBut = vWhereBut + "(tmClassId ='" + SqlLiteral(vTmClassId) + "' and (" + vWhereChipCheckCls + ")) or ";

                vSumJe_1 = vSumJe_1 + vChipJe;
            }
        }

        // As in WagerSplit, input without any group leaves these strings empty and Substring
        // throws.
        vWhereCheckStr = vWhereCheck.Substring(0, vWhereCheck.Length - 3);
        vWhereCheckClsStr = vWhereCheckCls.Substring(0, vWhereCheckCls.Length - 3);
        vWhereButStr = vWhereBut.Substring(0, vWhereBut.Length - 3);
        vSumJe = vSumJe_1;
    }

    /// <summary>
    /// Doubles every single quote so the value can sit between quotes in SQL, for example O'x
    /// becomes O''x; null becomes an empty string.
    /// </summary>
    private static string SqlLiteral(string vValue)
    {
        return (vValue ?? "").Replace("'", "''");
    }

    #region 補貨參數設定區

    /// <summary>
    /// 取得資料 補貨參數設定
    /// </summary>
    /// <param name="vPage"></param>
    /// <param name="vCoNo"></param>
    /// <param name="vAdminId"></param>
    /// <param name="vTmClassId"></param>
    /// <param name="vGameType"></param>
    /// <param name="vMaxWinMoney"></param>
    /// <param name="vAutoSupplement"></param>
    /// <param name="vAutoTypeSupplement"></param>
    /// <param name="vAutoParamSupplementA"></param>
    /// <returns></returns>
    public bool GetData_ChipSupplementSetup(System.Web.UI.Page vPage, string vCoNo, string vAdminId, string vTmClassId, string vGameType, 
        out string vMaxWinMoney, out string vAutoSupplement, out string vAutoTypeSupplement, out string vAutoParamSupplementA)
    {
        // Out values start empty so that a missing setup row returns empty strings with true.
        vMaxWinMoney = ""; vAutoSupplement = ""; vAutoTypeSupplement = ""; vAutoParamSupplementA = "";
        try
        {

            string vSqlStr = "";
            // Game type is matched case-insensitively; any other value leaves the SQL empty and
            // the exception is rethrown.
            switch (vGameType.ToUpper())
            {
                case "TM":
                    vSqlStr = "SELECT  MaxWinMoney,  AutoSupplement, AutoTypeSupplement,  AutoParamSupplementA   FROM TmClass where AdminId = @AdminId and TmClassId = @TmClassId and  cono =@CoNo  Order by showid,TmClassId ";

                    break;
                case "D3":
                    vSqlStr = "SELECT  MaxWinMoney,  AutoSupplement, AutoTypeSupplement,  AutoParamSupplementA   FROM D3Class where AdminId = @AdminId and TmClassId = @TmClassId and  cono =@CoNo  Order by showid,TmClassId ";

                    break;
                case "P3":
                    vSqlStr = "SELECT  MaxWinMoney,  AutoSupplement, AutoTypeSupplement,  AutoParamSupplementA   FROM P3Class where AdminId = @AdminId and TmClassId = @TmClassId and  cono =@CoNo  Order by showid,TmClassId ";

                    break;
            }

            System.Data.DataSet vDS_d = new System.Data.DataSet();

            OleDbDataAdapter vDA = new OleDbDataAdapter(vSqlStr, myConnection);
            // The read joins mMyTrans so it sees supplement changes made earlier in the same
            // transaction.
            vDA.SelectCommand.Transaction = mMyTrans;
            // All three placeholders are text and are added in the order AdminId, TmClassId, CoNo,
            // their order in the SQL.
            AddParameters(vDA.SelectCommand, OleDbType.VarChar, new Hashtable { { "@AdminId", vAdminId }, { "@TmClassId", vTmClassId }, { "@CoNo", vCoNo } });
            vDA.Fill(vDS_d);

            // Each row overwrites the out values, so if several rows match, the last one in
            // showid, TmClassId order is returned.
            for (int i_d = 0; i_d < vDS_d.Tables[0].Rows.Count; i_d++)
            {
                System.Data.DataRow vDR_d = vDS_d.Tables[0].Rows[i_d];
                vMaxWinMoney = vDR_d["MaxWinMoney"].ToString();
                vAutoSupplement = vDR_d["AutoSupplement"].ToString();
                vAutoTypeSupplement = vDR_d["AutoTypeSupplement"].ToString();
                vAutoParamSupplementA = vDR_d["AutoParamSupplementA"].ToString();
                
            }
            vDS_d.Clear();
            vDS_d.Dispose();

            return true;
        }
        catch (OleDbException oe)
        {
            throw;

        }
        catch (Exception exp)
        {
            throw;
        }


    }

    /// <summary>
    /// 更新 補貨參數設定 - MaxWinMoney
    /// </summary>
    /// <param name="vPage"></param>
    /// <param name="vCoNo"></param>
    /// <param name="vAdminId"></param>
    /// <param name="vTmClassId"></param>
    /// <param name="vGameType"></param>
    /// <param name="vMaxWinMoney"></param>
    /// <returns></returns>
    public bool UpdateData_ChipSupplementSetup(System.Web.UI.Page vPage, string vCoNo, string vAdminId, string vTmClassId, string vGameType, string vMaxWinMoney)
    {
        try
        {
            string vSqlStr = "";
            switch (vGameType.ToUpper())
            {
                case "TM":
                    vSqlStr = "update TmClass  set MaxWinMoney =@MaxWinMoney  where AdminId = @AdminId and TmClassId = @TmClassId and  cono =@CoNo ";

                    break;
                case "D3":
                    vSqlStr = "update D3Class  set MaxWinMoney =@MaxWinMoney  where AdminId = @AdminId and TmClassId = @TmClassId and  cono =@CoNo ";

                    break;
                case "P3":
                    vSqlStr = "update P3Class  set MaxWinMoney =@MaxWinMoney  where AdminId = @AdminId and TmClassId = @TmClassId and  cono =@CoNo ";

                    break;
            }

            OleDbCommand vSqlCom = new OleDbCommand(vSqlStr, myConnection);
            // Joins mMyTrans when one is active; otherwise the update commits on its own.
            vSqlCom.Transaction = mMyTrans;
            // @MaxWinMoney comes before the WHERE placeholders in the SQL, so it is added first as
            // Double and the text values follow.
            AddParameters(vSqlCom, OleDbType.Double, new Hashtable { { "@MaxWinMoney", vMaxWinMoney } });
            AddParameters(vSqlCom, OleDbType.VarChar, new Hashtable { { "@AdminId", vAdminId }, { "@TmClassId", vTmClassId }, { "@CoNo", vCoNo } });
            int vUpdateVar = vSqlCom.ExecuteNonQuery();
            // False means no class row matched the admin, class and company; database errors are
            // rethrown rather than returned as false.
            if (vUpdateVar != 0)
                return true;
            else
                return false;
        }
        catch (OleDbException oe)
        {
            throw;

        }
        catch (Exception exp)
        {
            throw;
        }


    }



    #endregion

}
