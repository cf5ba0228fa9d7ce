/*
 * Settles the bets of one draw for one CoNo inside a single OleDb transaction. WinMoney_Compute
 * clears earlier settlement rows, runs one matcher per bet class, marks the draw's win rows as
 * managed, resets the step and state tables, and commits. Each matcher fills a DataSet from a
 * v_TmWin_Start, v_d3win_start or v_p3win_start query filtered by CoNo and class id, and decides a
 * win state per row: 2 when the bet matches, 1 when it does not, and 0 in a few special cases.
 * Most matchers pass each row and its state to ClsDataManage.Chip_WinMoney_Insert on the shared
 * connection and transaction, reading the result through TmAwardJsgs, a column whose value names
 * another column of the same row. Callers set SqlConn, CoNo, TmWinNo, AdminId and GameType, call
 * load or supply an open connection, then WinMoney_Compute, then Unload.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Collections;
using System.Xml.Serialization;
using System.Security.Cryptography;
using Winista.Text.HtmlParser;
using Winista.Text.HtmlParser.Util;
using Winista.Text.HtmlParser.Filters;

using JRO;



/// <summary>
/// ClsTmWinMoneyCompute 的摘要说明
/// </summary>
public class ClsTmWinMoneyCompute
{
    /// <summary>
    /// The single transaction that every command, adapter and Chip_WinMoney_Insert call in a
    /// settlement run is attached to, so the clearing, inserts and final updates commit or roll
    /// back together. It stays null until TransactionBegin runs or a caller assigns one through the
    /// Transaction property.
    /// </summary>
    private OleDbTransaction mMyTrans;//交易控制
    /// <summary>
    /// Shared by all commands here and handed to each ClsDataManage instance through its
    /// SetMyConnection property. It must already be open when WinMoney_Compute starts, either from
    /// load or from a connection the caller assigned.
    /// </summary>
    private OleDbConnection myConnection;//数据库连接

    /// <summary>
    /// Read only by load to build myConnection, so changing it afterwards does not affect an
    /// already open connection.
    /// </summary>
    private string mMySqlConn;//数据库字串
    /// <summary>
    /// Matched against the cono column by every query and update in the run. Most parameters turn a
    /// null value into an empty string with ??, but DataUpdateAll passes it on unchanged.
    /// </summary>
    private string mCoNo;//会员
    /// <summary>
    /// Draw number kept as text but bound to Integer parameters for TmDateNo in ButDataClear and
    /// DataUpdateAll, so it has to hold a value the provider can convert to an integer when the
    /// command runs.
    /// </summary>
    private string mTmWinNo;//处理期号
    /// <summary>
    /// Written as ManageId on the win rows by DataUpdateAll and passed as the admin argument to
    /// every Chip_WinMoney_Insert call and into the tmWinManage insert of TmDataButton_A.
    /// </summary>
    private string mAdminId;//管理员ID
    /// <summary>
    /// Compared in lower case everywhere. tm selects the v_TmWin_Start matchers and the Tm tables;
    /// d3 and p3 select their own views and tables. Any other value leaves the SQL text empty in
    /// ButDataClear first, and running an empty command throws, so the run fails and rolls back.
    /// </summary>
    private string mGameType;//游戏类型
    /// <summary>
    /// 时区, 每个实例各自的设定
    /// </summary>
    private string mTimeZone = "+8";
    /// <summary>
    /// Must be set before WinMoney_Compute: a null value makes the ToLower calls throw inside its
    /// try block, which rolls the run back. Case does not matter, since every switch lowers it
    /// first.
    /// </summary>
    public string GameType
    {
        get { return mGameType; }
        set { mGameType = value; }
    }
    public string AdminId
    {
        get { return mAdminId; }
        set { mAdminId = value; }
    }
    public string TmWinNo
    {
        get { return mTmWinNo; }
        set { mTmWinNo = value; }
    }
    public string CoNo
    {
        get { return mCoNo; }
        set { mCoNo = value; }
    }
    /// <summary>
    /// 取或设定 时区 +8, -10  
    /// </summary>
    public string TimeZone
    {
        // Passed as text, in the form shown in the summary, to each new ClsDataManage and to
        // ClsGetNow.GetNowTimeZone when DataUpdateAll stamps ManageDate.
        get { return mTimeZone; }
        set { mTimeZone = value; }
    }
    /// <summary>
    /// Lets a caller supply its own connection instead of calling load; it must be open before
    /// WinMoney_Compute, and Unload will close and dispose whatever connection is held here.
    /// </summary>
    public System.Data.OleDb.OleDbConnection SetMyConnection
    {
        get { return myConnection; }
        set { myConnection = value; }
    }
    /// <summary>
    /// Only load reads this value; set it before calling load.
    /// </summary>
    public string SqlConn
    {
        get { return mMySqlConn; }
        set { mMySqlConn = value; }
    }
    /// <summary>
    /// Builds a new connection from SqlConn and opens it, replacing any connection assigned earlier
    /// through SetMyConnection without closing that one. An empty or invalid SqlConn makes the
    /// constructor or Open throw here, before any transaction exists.
    /// </summary>
    public void load()
    {
        myConnection = new System.Data.OleDb.OleDbConnection(SqlConn);
        myConnection.Open();
    }
    /// <summary>
    /// Closes and then disposes the held connection. It throws NullReferenceException when neither
    /// load nor SetMyConnection ever supplied one.
    /// </summary>
    public void Unload()
    {
        myConnection.Close();
        myConnection.Dispose();
    }
    /// <summary>
    /// Starts the shared transaction at ReadUncommitted isolation, so the settlement queries may
    /// also see rows that other connections have changed but not yet committed. WinMoney_Compute
    /// calls this itself at its start; the connection must be open or BeginTransaction throws.
    /// </summary>
    public void TransactionBegin()
    {
        mMyTrans = myConnection.BeginTransaction(System.Data.IsolationLevel.ReadUncommitted);
    }

    /// <summary>
    /// Commits whatever transaction mMyTrans holds; with none begun or assigned it throws
    /// NullReferenceException because the field is still null.
    /// </summary>
    public void TransactionCommit()
    {
        mMyTrans.Commit();
    }
    /// <summary>
    /// Rolls back the held transaction; WinMoney_Compute does its own rollback in its catch block
    /// rather than calling this method.
    /// </summary>
    public void TransactionRollback()
    {
        mMyTrans.Rollback();
    }

    /// <summary>
    /// WinMoney_Compute never disposes the transaction after it commits or rolls back, so a caller
    /// that wants it released calls this afterwards.
    /// </summary>
    public void TransactionDispose()
    {
        mMyTrans.Dispose();
    }
    /// <summary>
    /// Exposes the shared transaction to callers; any value assigned here is replaced as soon as
    /// WinMoney_Compute calls TransactionBegin.
    /// </summary>
    public System.Data.OleDb.OleDbTransaction Transaction
    {
        get { return mMyTrans; }
        set { mMyTrans = value; }
    }

    public ClsTmWinMoneyCompute()
    {
    }

    /// <summary>
    /// Runs the whole settlement for CoNo and TmWinNo in one transaction and returns true once it
    /// commits. It never returns false: every failure is caught, rolled back and rethrown.
    /// </summary>
    public bool WinMoney_Compute()
    {
        try
        {
            // Begun before anything else so that the clearing, every matcher's reads and inserts,
            // and the closing updates all join one unit of work that can be undone together.
            TransactionBegin();

            //取消单笔派彩状态
            ButDataClear();

            // ButDataClear has already run by this point, so each class starts with no WinManage
            // rows left for this draw. In the tm branch the class id string picks the rows each
            // matcher reads, and several ids share a matcher; for example, every id sent to
            // TmDataButton_ settles on exact equality with the resolved result.
            if(mGameType.ToLower()=="tm")
            {
                TmDataButton_yxPP("19");
                TmDataButton_lx("20");
                // Ids sent to TmDataButton_ give state 0 when the resolved result contains he, 2
                // on an exact match with the bet value, and 1 otherwise.
                TmDataButton_("01");
                TmDataButton_("41");
                TmDataButton_("02");
                TmDataButton_("03");
                // TmDataButton_zm matches by substring instead of equality, so for ids 05 and 42 a
                // bet wins when its value occurs anywhere inside the resolved result.
                TmDataButton_zm("05");
                TmDataButton_zm("42");
                TmDataButton_("04");
                TmDataButton_("06");
                TmDataButton_("07");
                TmDataButton_("37");
                // The combination matchers differ only in their hit rule: ids 08 and 09 need every
                // bet number to be a whole ';'-token of the result, 10 needs at least two hits, 11
                // needs all hits, 12 needs an exact drawn pair, and 25 needs no hit at all.
                TmDataButton_lmQz("08");
                TmDataButton_lmQz("09");
                TmDataButton_lm3z2("10");
                TmDataButton_lm2zt("11");
                TmDataButton_lmtc("12");
                TmDataButton_lmbz("25");
                // TmDataButton_zmgg requires every ';'-part of the bet to occur as a substring of
                // the position-by-position list that its query builds.
                TmDataButton_zmgg("13");
                TmDataButton_("14");
                // TmDataButton_12sx looks for the resolved result inside the bet value, the
                // reverse direction of TmDataButton_zm, and also gives 0 when the result contains
                // he.
                TmDataButton_12sx("15");
                TmDataButton_("16");
                TmDataButton_("17");
                TmDataButton_("35");
                TmDataButton_("18");
                TmDataButton_("21");
                // TmDataButton_Wszm and TmDataButton_yxPP both give 2 when any '.'-separated part
                // of the bet occurs in the result; neither ever produces state 0.
                TmDataButton_Wszm("24");
                TmDataButton_12sx("22");
                TmDataButton_12sx("23");
                TmDataButton_12sx("36");
                TmDataButton_("26");
                TmDataButton_("27");
                TmDataButton_("28");
                TmDataButton_("29");
                TmDataButton_("30");
                TmDataButton_("31");
                // TmDataButton_Pxlx checks ';'-tokens against the joined property columns and
                // inverts its rule when tmtypeValue is N; TmDataButton_Pxlw below checks against
                // the last digit of each drawn number.
                TmDataButton_Pxlx("38");
                TmDataButton_Pxlx("43");
                TmDataButton_Pxlx("44");
                TmDataButton_Pxlx("45");
                TmDataButton_Pxlw("39");
                TmDataButton_Pxlw("46");
                TmDataButton_Pxlw("47");
                TmDataButton_Pxlw("48");
            }
            else//具他彩種
            {
                // For d3 and p3 the matchers read v_d3win_start or v_p3win_start. Ids 01 to 03 win
                // when the trimmed bet occurs inside the result, the OtDataButton_ ids on exact
                // equality, and 61, 62 and 63 use the three-digit rules.
                OtDataButton_ZH("01");
                OtDataButton_ZH("02");
                OtDataButton_ZH("03");

                // OtDataButton_ handles every plain d3 or p3 class: state 0 for results containing
                // he, 2 for an exact match, and 1 otherwise.
                OtDataButton_("04");

                OtDataButton_("11");
                OtDataButton_("12");
                OtDataButton_("13");
                OtDataButton_("20");
                OtDataButton_("21");

                OtDataButton_("25");
                OtDataButton_("26");
                OtDataButton_("27");
                OtDataButton_("28");
                OtDataButton_("30");
                OtDataButton_("31");
                OtDataButton_("32");
                OtDataButton_("41");

                OtDataButton_("50");

                // The three digit matchers read TmZma, TmZmb and TmZmc directly instead of going
                // through TmAwardJsgs.
                OtDataButton_z3("61");
                OtDataButton_z6("62");
                OtDataButton_fszh("63");
            }
            // Runs only after every matcher and flags every win row of this CoNo and draw as
            // managed with ManageId and the current time, setting back the ManageOver flag that
            // ButDataClear reset at the start.
            DataUpdateAll(mCoNo, mTmWinNo, mAdminId, mMyTrans);//更新已派彩状态
            string _sql = "";
            switch (mGameType.ToLower())
            {
                case "tm":
                    // Resets TmStepNum on every row of this CoNo in the game's type table, with no
                    // draw filter.
                    _sql = "update TmType  set TmStepNum = 0  where CoNo = @CoNo ";
                    break;
                case "d3":
                    _sql = "update d3Type  set TmStepNum = 0  where CoNo = @CoNo ";
                    break;
                case "p3":
                    _sql = "update p3Type  set TmStepNum = 0  where CoNo = @CoNo ";
                    break;
                default:
                    break;
            }
            OleDbCommand _sObj = new OleDbCommand(_sql, myConnection);
            // A null CoNo is sent as an empty string, so the update still runs with a non-null
            // parameter.
            _sObj.Parameters.AddWithValue("@CoNo", mCoNo ?? "");
            _sObj.Transaction = mMyTrans;
            _sObj.ExecuteNonQuery();

            switch (mGameType.ToLower())
            {
                case "tm":
                    // Sets WinState to 2 on every NoWin row of this CoNo, again without any draw
                    // filter.
                    _sql = "update TmNoWin  set  WinState=2   where CoNo = @CoNo ";
                    break;
                case "d3":
                    _sql = "update d3NoWin  set  WinState=2   where CoNo = @CoNo ";
                    break;
                case "p3":
                    _sql = "update p3NoWin  set  WinState=2   where CoNo = @CoNo ";
                    break;
                default:
                    break;
            }
            OleDbCommand cObj = new OleDbCommand(_sql, myConnection);
            cObj.Parameters.AddWithValue("@CoNo", mCoNo ?? "");
            cObj.Transaction = mMyTrans;
            cObj.ExecuteNonQuery();

            // The commit comes only after both resets succeed. The connection stays open after a
            // successful run and is released by Unload.
            TransactionCommit();

            return true;
        }
        catch (Exception ex)
        {
            // Rollback runs only when a transaction exists. If the rollback itself throws, the
            // inner catch still closes the connection, so after any failure the caller holds a
            // closed connection and must call load again before another run.
            try
            {
                if (mMyTrans != null)
                {
                    mMyTrans.Rollback();
                }
                // The state is compared through its text form, so this closes the connection only
                // when its state is exactly Open.
                if (myConnection.State.ToString() == "Open") { myConnection.Close(); }
            }
            catch
            {
                if (myConnection.State.ToString() == "Open") { myConnection.Close(); }
            }

            // Throws a new Exception that carries only the original message; the original
            // exception type and its stack trace do not reach the caller.
            throw (new Exception(ex.Message.ToString()));
        }

    }
    /// <summary>
    /// 清除还没派彩状态
    /// </summary>
    protected void ButDataClear()
    {
        // Resets ManageOver to 0 on win rows of this CoNo and draw that were already flagged, then
        // deletes this draw's rows from the game's WinManage table, so a repeated run for the same
        // draw starts from no WinManage rows.
        string _sql = "";
        switch (mGameType.ToLower())
        {
            case "tm":
                // The WHERE clause tests ManageOver = true, so only rows already flagged are
                // changed and rows already at 0 are left untouched.
                _sql = "Update tmWin set ManageOver = 0   WHERE cono = @cono and TmDateNo = @TmDateNo and ManageOver = true ";
                break;
            case "d3":
                _sql = "Update d3Win set ManageOver = 0   WHERE cono = @cono and TmDateNo = @TmDateNo and ManageOver = true ";
                break;
            case "p3":
                _sql = "Update p3Win set ManageOver = 0   WHERE cono = @cono and TmDateNo = @TmDateNo and ManageOver = true ";
                break;
            default:
                break;
        }
        OleDbCommand _aObj = new OleDbCommand(_sql, myConnection);
        _aObj.Parameters.AddWithValue("@cono", mCoNo ?? "");
        // OleDb binds parameters by position, not by name, so @cono has to be added before
        // @TmDateNo to match the order of their placeholders in the SQL text.
        _aObj.Parameters.Add("@TmDateNo", OleDbType.Integer);
        // The draw number text goes into an Integer parameter; the provider converts it when the
        // command executes, and a value it cannot convert makes the whole run fail and roll back.
        _aObj.Parameters["@TmDateNo"].Value = mTmWinNo;
        _aObj.Transaction = mMyTrans;
        _aObj.ExecuteNonQuery();

        switch (mGameType.ToLower())
        {
            case "tm":
                // Deletes every WinManage row of this CoNo and draw whatever class it came from,
                // because the matchers that follow rerun all the classes of the game type.
                _sql = "delete From tmWinManage  WHERE cono = @cono and TmDateNo = @TmDateNo";
                break;
            case "d3":
                _sql = "delete From d3WinManage  WHERE cono = @cono and TmDateNo = @TmDateNo";
                break;
            case "p3":
                _sql = "delete From p3WinManage  WHERE cono = @cono and TmDateNo = @TmDateNo";
                break;
            default:
                break;
        }
        OleDbCommand oObj = new OleDbCommand(_sql, myConnection);
        oObj.Parameters.AddWithValue("@cono", mCoNo ?? "");
        oObj.Parameters.Add("@TmDateNo", OleDbType.Integer);
        oObj.Parameters["@TmDateNo"].Value = mTmWinNo;
        oObj.Transaction = mMyTrans;
        oObj.ExecuteNonQuery();

    }
    /// <summary>
    /// 派彩组三
    /// </summary>
    private bool OtDataButton_z3(string tmClassId)
    {
        // Group-three matcher: the state starts at 2 and drops to 1 when the draw has three
        // different digits or three equal ones, or when any drawn digit is missing from the bet
        // value. Only a draw with exactly two equal digits can win.
        string _sql = "";
        switch (mGameType.ToLower())
        {
            case "d3":
                // Only d3 and p3 have a query here; the tm branch of WinMoney_Compute never calls
                // the digit matchers, and any other game type leaves the text empty so Fill
                // throws.
                _sql = "SELECT  sysid, tmDateNo, TmTypeId, tmje, TmTypePl, TmTypePla, TmTypeFs, TmTypeFsD, TmTypeFsC, TmTypeFsB, TmTypeFsA,IpAddress,validate, ManageId, ManageDate, ManageOver, CoNo, TmClassId, TmAwardJsgs,TmAwardJsgsa, TmZma , TmZmb , TmZmc, WinState,  tmno,tmnoValue,tmnoMemo,UserId,userDate,tmtypeCaption,PercentNumD,PercentNumC,PercentNumB,PercentNumA,UserLevel,RateMoney,randomNo,tmnouser   FROM v_d3win_start WHERE cono = @cono and tmClassId = @tmClassId ORDER By TmTypeId, CoNo ";
                break;
            case "p3":
                _sql = "SELECT  sysid, tmDateNo, TmTypeId, tmje, TmTypePl, TmTypePla, TmTypeFs, TmTypeFsD, TmTypeFsC, TmTypeFsB, TmTypeFsA,IpAddress,validate, ManageId, ManageDate, ManageOver, CoNo, TmClassId, TmAwardJsgs,TmAwardJsgsa, TmZma , TmZmb , TmZmc, WinState,  tmno,tmnoValue,tmnoMemo,UserId,userDate,tmtypeCaption,PercentNumD,PercentNumC,PercentNumB,PercentNumA,UserLevel,RateMoney,randomNo,tmnouser   FROM v_p3win_start WHERE cono = @cono and tmClassId = @tmClassId ORDER By TmTypeId, CoNo ";
                break;
            default:
                break;
        }

        OleDbDataAdapter mIDataAdapter = new OleDbDataAdapter(_sql, myConnection);
        DataSet mIDataSet = new DataSet();
        // Bound by position: @cono first, then @tmClassId, as they appear in the WHERE clause. The
        // same order holds in every matcher below.
        mIDataAdapter.SelectCommand.Parameters.AddWithValue("@cono", mCoNo ?? "");
        mIDataAdapter.SelectCommand.Parameters.AddWithValue("@tmClassId", tmClassId);
        // On a connection with a pending local transaction, OleDb refuses to run a command that
        // does not carry it, so without this line Fill throws instead of reading.
        mIDataAdapter.SelectCommand.Transaction = mMyTrans;
        // The filled table is named v_Win_Star whichever view it came from, and the loop reads it
        // back by that name.
        mIDataAdapter.Fill(mIDataSet, "v_Win_Star");
        // Each ClsDataManage gets this instance's time zone and the shared connection; the
        // transaction is handed over on every Chip_WinMoney_Insert call instead.
        ClsDataManage mIDataManage = new ClsDataManage(mTimeZone);
        mIDataManage.SetMyConnection = myConnection;

        for (int i = 0; i < mIDataSet.Tables["v_Win_Star"].Rows.Count; i++)
        {
            DataRow mIDataRow = mIDataSet.Tables["v_Win_Star"].Rows[i];      //取得某筆資料(資料列)
            byte mlTmWin = 2;//中奖=2    //0：平碼 
            string mlvalue = "";
            mlvalue = mIDataRow["tmnoValue"].ToString();
            string GAn, GBn, GCn;
            GAn = mIDataRow["TmZma"].ToString();   //开奖
            GBn = mIDataRow["TmZmb"].ToString();
            GCn = mIDataRow["TmZmc"].ToString();
            // Example: draw 1,1,5 passes this test because exactly two digits match; a bet value
            // holding 1 and 5 then keeps state 2. Draws 1,2,3 or 4,4,4 give state 1 at once,
            // before the bet is looked at.
            if ((GAn != GBn && GBn != GCn && GAn != GCn) || (GAn == GBn && GBn == GCn && GAn == GCn))////组三不中
            {
                mlTmWin = 1;
            }
            else if ((mlvalue.IndexOf(GAn) == -1) || (mlvalue.IndexOf(GBn) == -1) || (mlvalue.IndexOf(GCn) == -1))////组三不中
            {
                mlTmWin = 1;
            }

            // Every row gets exactly one insert call, winners and non-winners alike. The arguments
            // follow the callee's parameter order, and all row values go as strings; DBNull turns
            // into an empty string through ToString. The last argument is empty here, while the tm
            // matchers that call this pass ChipSupplement.
            mIDataManage.Chip_WinMoney_Insert(mMyTrans, mGameType,
                mlTmWin, mAdminId, mIDataRow["tmnouser"].ToString(),//会员帐号
                mIDataRow["sysid"].ToString(), mIDataRow["tmDateNo"].ToString(),
                mIDataRow["TmTypeId"].ToString(), mIDataRow["tmno"].ToString(),
                mIDataRow["tmnoMemo"].ToString(),
                mIDataRow["tmje"].ToString(), mIDataRow["TmTypePl"].ToString(),
                mIDataRow["TmTypeFs"].ToString(), mIDataRow["TmTypeFsD"].ToString(), mIDataRow["TmTypeFsC"].ToString(),
                mIDataRow["TmTypeFsB"].ToString(), mIDataRow["TmTypeFsA"].ToString(),
                mIDataRow["IpAddress"].ToString(), mIDataRow["validate"].ToString(),
                mIDataRow["UserLevel"].ToString(), mIDataRow["RateMoney"].ToString(), mIDataRow["randomNo"].ToString(),//目前方案级数
                mIDataRow["UserId"].ToString(), mIDataRow["userDate"].ToString(), mIDataRow["CoNo"].ToString(),
                mIDataRow["PercentNumD"].ToString(), mIDataRow["PercentNumC"].ToString(), mIDataRow["PercentNumB"].ToString(), mIDataRow["PercentNumA"].ToString(), "");
        }
        // Clear drops the filled rows once every row has been passed on; the ClsDataManage
        // reference is then released.
        mIDataSet.Clear();
        mIDataManage = null;

        return true;
    }
    /// <summary>
    /// 派彩组六
    /// </summary>
    private bool OtDataButton_z6(string tmClassId)
    {
        // Group-six matcher: state 1 when any two drawn digits are equal, or when any drawn digit
        // is missing from the bet value; otherwise the state stays 2.
        string _sql = "";
        switch (mGameType.ToLower())
        {
            case "d3":
                _sql = "SELECT  sysid, tmDateNo, TmTypeId, tmje, TmTypePl, TmTypePla, TmTypeFs, TmTypeFsD, TmTypeFsC, TmTypeFsB, TmTypeFsA,IpAddress,validate, ManageId, ManageDate, ManageOver, CoNo, TmClassId, TmAwardJsgs,TmAwardJsgsa, TmZma , TmZmb , TmZmc, WinState,  tmno,tmnoValue,tmnoMemo,UserId,userDate,tmtypeCaption,PercentNumD,PercentNumC,PercentNumB,PercentNumA,UserLevel,RateMoney,randomNo,tmnouser   FROM v_d3win_start WHERE cono = @cono and tmClassId = @tmClassId ORDER By TmTypeId, CoNo ";
                break;
            case "p3":
                _sql = "SELECT  sysid, tmDateNo, TmTypeId, tmje, TmTypePl, TmTypePla, TmTypeFs, TmTypeFsD, TmTypeFsC, TmTypeFsB, TmTypeFsA,IpAddress,validate, ManageId, ManageDate, ManageOver, CoNo, TmClassId, TmAwardJsgs,TmAwardJsgsa, TmZma , TmZmb , TmZmc, WinState,  tmno,tmnoValue,tmnoMemo,UserId,userDate,tmtypeCaption,PercentNumD,PercentNumC,PercentNumB,PercentNumA,UserLevel,RateMoney,randomNo,tmnouser   FROM v_p3win_start WHERE cono = @cono and tmClassId = @tmClassId ORDER By TmTypeId, CoNo ";
                break;
            default:
                break;
        }

        OleDbDataAdapter mIDataAdapter = new OleDbDataAdapter(_sql, myConnection);
        DataSet mIDataSet = new DataSet();
        mIDataAdapter.SelectCommand.Parameters.AddWithValue("@cono", mCoNo ?? "");
        mIDataAdapter.SelectCommand.Parameters.AddWithValue("@tmClassId", tmClassId);
        mIDataAdapter.SelectCommand.Transaction = mMyTrans;
        mIDataAdapter.Fill(mIDataSet, "v_Win_Star");
        ClsDataManage mIDataManage = new ClsDataManage(mTimeZone);
        mIDataManage.SetMyConnection = myConnection;

        for (int i = 0; i < mIDataSet.Tables["v_Win_Star"].Rows.Count; i++)
        {
            DataRow mIDataRow = mIDataSet.Tables["v_Win_Star"].Rows[i];      //取得某筆資料(資料列)
            byte mlTmWin = 2;//中奖=2    //0：平碼 
            string mlvalue;
            mlvalue = mIDataRow["tmnoValue"].ToString();
            string GAn, GBn, GCn;
            GAn = mIDataRow["TmZma"].ToString();   //开奖
            GBn = mIDataRow["TmZmb"].ToString();
            GCn = mIDataRow["TmZmc"].ToString();
            // Example: draw 3,5,8 with bet value 3578 finds all three digits and stays at 2, while
            // draw 3,3,8 gives 1 before the bet is checked.
            if ((GAn == GBn || GBn == GCn || GAn == GCn))////组六不中
            {
                mlTmWin = 1;
            }
            else if ((mlvalue.IndexOf(GAn) == -1) || (mlvalue.IndexOf(GBn) == -1) || (mlvalue.IndexOf(GCn) == -1))////组六不中
            {
                mlTmWin = 1;
            }

            mIDataManage.Chip_WinMoney_Insert(mMyTrans, mGameType,
                mlTmWin, mAdminId, mIDataRow["tmnouser"].ToString(),//会员帐号
                mIDataRow["sysid"].ToString(), mIDataRow["tmDateNo"].ToString(),
                mIDataRow["TmTypeId"].ToString(), mIDataRow["tmno"].ToString(),
                mIDataRow["tmnoMemo"].ToString(),
                mIDataRow["tmje"].ToString(), mIDataRow["TmTypePl"].ToString(),
                mIDataRow["TmTypeFs"].ToString(), mIDataRow["TmTypeFsD"].ToString(), mIDataRow["TmTypeFsC"].ToString(),
                mIDataRow["TmTypeFsB"].ToString(), mIDataRow["TmTypeFsA"].ToString(),
                mIDataRow["IpAddress"].ToString(), mIDataRow["validate"].ToString(),
                mIDataRow["UserLevel"].ToString(), mIDataRow["RateMoney"].ToString(), mIDataRow["randomNo"].ToString(),//目前方案级数
                mIDataRow["UserId"].ToString(), mIDataRow["userDate"].ToString(), mIDataRow["CoNo"].ToString(),
                mIDataRow["PercentNumD"].ToString(), mIDataRow["PercentNumC"].ToString(), mIDataRow["PercentNumB"].ToString(), mIDataRow["PercentNumA"].ToString(), "");
        }
        mIDataSet.Clear();
        mIDataManage = null;

        return true;
    }

    /// <summary>
    /// 派彩复式直选
    /// </summary>
    private bool OtDataButton_fszh(string tmClassId)
    {
        // Positional matcher: tmnoValue is split on ';' into one digit set per place, and each
        // drawn digit must occur in the set for its own place for the state to stay 2.
        string _sql = "";
        switch (mGameType.ToLower())
        {
            case "d3":
                _sql = "SELECT  sysid, tmDateNo, TmTypeId, tmje, TmTypePl, TmTypePla, TmTypeFs, TmTypeFsD, TmTypeFsC, TmTypeFsB, TmTypeFsA,IpAddress,validate, ManageId, ManageDate, ManageOver, CoNo, TmClassId, TmAwardJsgs,TmAwardJsgsa, TmZma , TmZmb , TmZmc, WinState,  tmno,tmnoValue,tmnoMemo,UserId,userDate,tmtypeCaption,PercentNumD,PercentNumC,PercentNumB,PercentNumA,UserLevel,RateMoney,randomNo,tmnouser   FROM v_d3win_start WHERE cono = @cono and tmClassId = @tmClassId ORDER By TmTypeId, CoNo ";
                break;
            case "p3":
                _sql = "SELECT  sysid, tmDateNo, TmTypeId, tmje, TmTypePl, TmTypePla, TmTypeFs, TmTypeFsD, TmTypeFsC, TmTypeFsB, TmTypeFsA,IpAddress,validate, ManageId, ManageDate, ManageOver, CoNo, TmClassId, TmAwardJsgs,TmAwardJsgsa, TmZma , TmZmb , TmZmc, WinState,  tmno,tmnoValue,tmnoMemo,UserId,userDate,tmtypeCaption,PercentNumD,PercentNumC,PercentNumB,PercentNumA,UserLevel,RateMoney,randomNo,tmnouser   FROM v_p3win_start WHERE cono = @cono and tmClassId = @tmClassId ORDER By TmTypeId, CoNo ";
                break;
            default:
                break;
        }

        OleDbDataAdapter mIDataAdapter = new OleDbDataAdapter(_sql, myConnection);
        DataSet mIDataSet = new DataSet();
        mIDataAdapter.SelectCommand.Parameters.AddWithValue("@cono", mCoNo ?? "");
        mIDataAdapter.SelectCommand.Parameters.AddWithValue("@tmClassId", tmClassId);
        mIDataAdapter.SelectCommand.Transaction = mMyTrans;
        mIDataAdapter.Fill(mIDataSet, "v_Win_Star");
        ClsDataManage mIDataManage = new ClsDataManage(mTimeZone);
        mIDataManage.SetMyConnection = myConnection;

        for (int i = 0; i < mIDataSet.Tables["v_Win_Star"].Rows.Count; i++)
        {
            DataRow mIDataRow = mIDataSet.Tables["v_Win_Star"].Rows[i];      //取得某筆資料(資料列)
            byte mlTmWin = 2;//中奖=2    //0：平碼 
            string mlvalue = "";
            mlvalue = mIDataRow["tmnoValue"].ToString();
            string GAn, GBn, GCn;
            GAn = mIDataRow["TmZma"].ToString();   //开奖
            GBn = mIDataRow["TmZmb"].ToString();
            GCn = mIDataRow["TmZmc"].ToString();

            string mswhichPlace = "";

            // Empty parts are kept, so a value such as 1;;3 still splits into three parts; an
            // empty part is then tested against its drawn digit like any other.
            string[] placeValues = mlvalue.Split(';');
            // Fewer than three parts cannot cover all three places, so such rows get state 1
            // without any further checks.
            if (placeValues.Length < 3)
            {
                mlTmWin = 1;
            }
            else
            {
                // Parts beyond the third have no case in the switch, so mswhichPlace keeps the
                // third drawn digit and those extra parts are also tested against it.
                for (int j = 0; j < placeValues.Length; j++)
                {
                    switch (j)
                    {
                        case 0:
                            mswhichPlace = GAn;
                            break;
                        case 1:
                            mswhichPlace = GBn;
                            break;
                        case 2:
                            mswhichPlace = GCn;
                            break;
                    }

                    // Example: value 12;5;089 with draw 2,5,9 finds 2 in 12, 5 in 5 and 9 in 089,
                    // so the state stays 2; draw 3,5,9 fails at the first place and gives 1.
                    if (placeValues[j].IndexOf(mswhichPlace) == -1)
                    {
                        mlTmWin = 1;
                        // Setting j to the array length ends the loop after the first miss, since
                        // the row cannot win any more.
                        j = placeValues.Length;
                    }
                }
            }

            // Winners and non-winners are both recorded; the last argument is empty, as in the
            // other d3 and p3 matchers.
            mIDataManage.Chip_WinMoney_Insert(mMyTrans, mGameType,
                mlTmWin, mAdminId, mIDataRow["tmnouser"].ToString(),//会员帐号				
                mIDataRow["sysid"].ToString(), mIDataRow["tmDateNo"].ToString(),
                mIDataRow["TmTypeId"].ToString(), mIDataRow["tmno"].ToString(),
                mIDataRow["tmnoMemo"].ToString(),
                mIDataRow["tmje"].ToString(), mIDataRow["TmTypePl"].ToString(),
                mIDataRow["TmTypeFs"].ToString(), mIDataRow["TmTypeFsD"].ToString(), mIDataRow["TmTypeFsC"].ToString(),
                mIDataRow["TmTypeFsB"].ToString(), mIDataRow["TmTypeFsA"].ToString(),
                mIDataRow["IpAddress"].ToString(), mIDataRow["validate"].ToString(),
                mIDataRow["UserLevel"].ToString(), mIDataRow["RateMoney"].ToString(), mIDataRow["randomNo"].ToString(),//目前方案级数
                mIDataRow["UserId"].ToString(), mIDataRow["userDate"].ToString(), mIDataRow["CoNo"].ToString(),
                mIDataRow["PercentNumD"].ToString(), mIDataRow["PercentNumC"].ToString(), mIDataRow["PercentNumB"].ToString(), mIDataRow["PercentNumA"].ToString(), "");
        }
        mIDataSet.Clear();
        mIDataManage = null;

        return true;
    }
    /// <summary>
    /// 派彩和值
    /// </summary>
    private bool OtDataButton_ZH(string tmClassId)
    {
        // Sum-type matcher: the resolved result must contain the trimmed bet value for state 2;
        // anything else gives 1, and no result gives state 0 here.
        string _sql = "";
        switch (mGameType.ToLower())
        {
            case "d3":
                // The select adds TmZmSum and the other derived columns that TmAwardJsgs may name.
                // A name missing from this list makes the DataRow lookup throw, which aborts and
                // rolls back the whole settlement.
                _sql = "SELECT  sysid, tmDateNo, TmTypeId, tmje, TmTypePl, TmTypePla, TmTypeFs, TmTypeFsD, TmTypeFsC, TmTypeFsB, TmTypeFsA,IpAddress,validate, ManageId, ManageDate, ManageOver, CoNo, TmClassId, TmAwardJsgs,TmAwardJsgsa, TmZma , TmZmb , TmZmc, TmZmSum,  TmZm1z,TmZm2z,  TmZm3z, TmZmbg,TmZmsg,TmZmbs,TmZmbsg, WinState,  tmno,tmnoValue,tmnoMemo,UserId,userDate,tmtypeCaption,PercentNumD,PercentNumC,PercentNumB,PercentNumA,UserLevel,RateMoney,randomNo,tmnouser   FROM v_d3win_start WHERE cono = @cono and tmClassId = @tmClassId ORDER By TmTypeId, CoNo ";
                break;
            case "p3":
                _sql = "SELECT  sysid, tmDateNo, TmTypeId, tmje, TmTypePl, TmTypePla, TmTypeFs, TmTypeFsD, TmTypeFsC, TmTypeFsB, TmTypeFsA,IpAddress,validate, ManageId, ManageDate, ManageOver, CoNo, TmClassId, TmAwardJsgs,TmAwardJsgsa, TmZma , TmZmb , TmZmc, TmZmSum,  TmZm1z,TmZm2z,  TmZm3z, TmZmbg,TmZmsg,TmZmbs,TmZmbsg, WinState,  tmno,tmnoValue,tmnoMemo,UserId,userDate,tmtypeCaption,PercentNumD,PercentNumC,PercentNumB,PercentNumA,UserLevel,RateMoney,randomNo,tmnouser   FROM v_p3win_start WHERE cono = @cono and tmClassId = @tmClassId ORDER By TmTypeId, CoNo ";
                break;
            default:
                break;
        }

        OleDbDataAdapter mIDataAdapter = new OleDbDataAdapter(_sql, myConnection);
        DataSet mIDataSet = new DataSet();
        mIDataAdapter.SelectCommand.Parameters.AddWithValue("@cono", mCoNo ?? "");
        mIDataAdapter.SelectCommand.Parameters.AddWithValue("@tmClassId", tmClassId);
        mIDataAdapter.SelectCommand.Transaction = mMyTrans;
        mIDataAdapter.Fill(mIDataSet, "v_Win_Star");
        ClsDataManage mIDataManage = new ClsDataManage(mTimeZone);
        mIDataManage.SetMyConnection = myConnection;

        for (int i = 0; i < mIDataSet.Tables["v_Win_Star"].Rows.Count; i++)
        {
            DataRow mIDataRow = mIDataSet.Tables["v_Win_Star"].Rows[i];      //取得某筆資料(資料列)
            string mlTmAwardJsgs = "";
            // TmAwardJsgs holds a column name, and the outer indexer reads that column of the same
            // row, so each bet type can point at the result field it is settled against. Example:
            // when TmAwardJsgs holds TmZmSum, the value of TmZmSum is read.
            mlTmAwardJsgs = mIDataRow[mIDataRow["TmAwardJsgs"].ToString()].ToString();

            string tmwin = mIDataRow["tmnoValue"].ToString();
            byte mlTmWin = 0;
            // Substring test: a result of 15 with bet value 5 gives 2, since 5 occurs inside 15.
            // The bet is trimmed here but the result is not.
            if (mlTmAwardJsgs.IndexOf(tmwin.Trim()) != -1)//下注内容
            {
                mlTmWin = 2;
            }
            else
            {
                mlTmWin = 1;
            }
            mIDataManage.Chip_WinMoney_Insert(mMyTrans, mGameType,
                mlTmWin, mAdminId, mIDataRow["tmnouser"].ToString(),//会员帐号
                mIDataRow["sysid"].ToString(), mIDataRow["tmDateNo"].ToString(),
                mIDataRow["TmTypeId"].ToString(), mIDataRow["tmno"].ToString(),
                mIDataRow["tmnoMemo"].ToString(),
                mIDataRow["tmje"].ToString(), mIDataRow["TmTypePl"].ToString(),
                mIDataRow["TmTypeFs"].ToString(), mIDataRow["TmTypeFsD"].ToString(), mIDataRow["TmTypeFsC"].ToString(),
                mIDataRow["TmTypeFsB"].ToString(), mIDataRow["TmTypeFsA"].ToString(),
                mIDataRow["IpAddress"].ToString(), mIDataRow["validate"].ToString(),
                mIDataRow["UserLevel"].ToString(), mIDataRow["RateMoney"].ToString(), mIDataRow["randomNo"].ToString(),//目前方案级数
                mIDataRow["UserId"].ToString(), mIDataRow["userDate"].ToString(), mIDataRow["CoNo"].ToString(),
                mIDataRow["PercentNumD"].ToString(), mIDataRow["PercentNumC"].ToString(), mIDataRow["PercentNumB"].ToString(), mIDataRow["PercentNumA"].ToString(), "");
        }
        mIDataSet.Clear();
        mIDataManage = null;
        return true;
    }
    /// <summary>
    /// 派彩其他玩法
    /// </summary>
    private bool OtDataButton_(string tmClassId)
    {
        // Exact-match matcher for d3 and p3: state 0 when the resolved result contains he, 2 when
        // it equals tmnoValue, and 1 otherwise.
        string _sql = "";
        switch (mGameType.ToLower())
        {
            case "d3":
                // The derived columns keep only the last character: hswbsg from TmZmSum, and
                // hswbs, hswbg and hswsg from the sum of two drawn digits after val turns them
                // into numbers and str back into text. Example: TmZma 7 and TmZmb 8 sum to 15, so
                // hswbs is 5.
                _sql = "SELECT  sysid, tmDateNo, TmTypeId, tmje, TmTypePl, TmTypePla, TmTypeFs, TmTypeFsD, TmTypeFsC, TmTypeFsB, TmTypeFsA,IpAddress,validate, ManageId, ManageDate, ManageOver, CoNo, TmClassId, TmAwardJsgs,TmAwardJsgsa, TmZma , TmZmb , TmZmc, TmZmSum,  TmZm1z,TmZm2z,  TmZm3z, tmabXa,tmacXa,tmbcXa,tmbcDa,tmacDa,tmabDa,tmaXa,tmbXa,tmcxa,tmaDa,tmbDa,tmcDa,TmKd, TmZmbg,TmZmsg,TmZmbs,TmZmbsg,right( TmZmSum,1) as hswbsg,right( str(val( TmZma) + val( TmZmb)),1) as hswbs,right( str(val(TmZma)+  val( TmZmc)),1) as hswbg,right( str(val(TmZmb)+ val( TmZmc)),1) as hswsg, WinState,  tmno,tmnoValue,tmnoMemo,UserId,userDate,tmtypeCaption,PercentNumD,PercentNumC,PercentNumB,PercentNumA,UserLevel,RateMoney,randomNo,tmnouser   FROM v_d3win_start WHERE cono = @cono and tmClassId = @tmClassId ORDER By TmTypeId, CoNo ";
                break;
            case "p3":
                _sql = "SELECT  sysid, tmDateNo, TmTypeId, tmje, TmTypePl, TmTypePla, TmTypeFs, TmTypeFsD, TmTypeFsC, TmTypeFsB, TmTypeFsA,IpAddress,validate, ManageId, ManageDate, ManageOver, CoNo, TmClassId, TmAwardJsgs,TmAwardJsgsa, TmZma , TmZmb , TmZmc, TmZmSum,  TmZm1z,TmZm2z,  TmZm3z, tmabXa,tmacXa,tmbcXa,tmbcDa,tmacDa,tmabDa,tmaXa,tmbXa,tmcxa,tmaDa,tmbDa,tmcDa,TmKd, TmZmbg,TmZmsg,TmZmbs,TmZmbsg,right( TmZmSum,1) as hswbsg,right( str(val( TmZma) + val( TmZmb)),1) as hswbs,right( str(val(TmZma)+  val( TmZmc)),1) as hswbg,right( str(val(TmZmb)+ val( TmZmc)),1) as hswsg,  WinState,  tmno,tmnoValue,tmnoMemo,UserId,userDate,tmtypeCaption,PercentNumD,PercentNumC,PercentNumB,PercentNumA,UserLevel,RateMoney,randomNo,tmnouser   FROM v_p3win_start WHERE cono = @cono and tmClassId = @tmClassId ORDER By TmTypeId, CoNo ";
                break;
            default:
                break;
        }

        OleDbDataAdapter mIDataAdapter = new OleDbDataAdapter(_sql, myConnection);
        DataSet mIDataSet = new DataSet();
        mIDataAdapter.SelectCommand.Parameters.AddWithValue("@cono", mCoNo ?? "");
        mIDataAdapter.SelectCommand.Parameters.AddWithValue("@tmClassId", tmClassId);
        mIDataAdapter.SelectCommand.Transaction = mMyTrans;
        mIDataAdapter.Fill(mIDataSet, "v_Win_Star");
        ClsDataManage mIDataManage = new ClsDataManage(mTimeZone);
        mIDataManage.SetMyConnection = myConnection;

        for (int i = 0; i < mIDataSet.Tables["v_Win_Star"].Rows.Count; i++)
        {
            DataRow mIDataRow = mIDataSet.Tables["v_Win_Star"].Rows[i];      //取得某筆資料(資料列)
            string mlTmAwardJsgs = "";
            // The same column-name indirection as the other matchers; the named column has to be
            // one of those in the select above.
            mlTmAwardJsgs = mIDataRow[mIDataRow["TmAwardJsgs"].ToString()].ToString();

            byte mlTmWin = 0;

            // The IndexOf test alone already covers a result equal to he, since a string contains
            // itself; any result containing he, at any position, gives 0.
            if (mlTmAwardJsgs == "he" || mlTmAwardJsgs.IndexOf("he") != -1)
            {
                mlTmWin = 0;
            }
            else if (mlTmAwardJsgs == mIDataRow["tmnoValue"].ToString())
            {
                // Equality is exact: neither side is trimmed and case counts, so 07 against 7 or a
                // trailing space gives 1.
                mlTmWin = 2;
            }
            else
            {
                mlTmWin = 1;
            }
            mIDataManage.Chip_WinMoney_Insert(mMyTrans, mGameType,
                mlTmWin, mAdminId, mIDataRow["tmnouser"].ToString(),//会员账号
                mIDataRow["sysid"].ToString(), mIDataRow["tmDateNo"].ToString(),
                mIDataRow["TmTypeId"].ToString(), mIDataRow["tmno"].ToString(),
                mIDataRow["tmnoMemo"].ToString(),
                mIDataRow["tmje"].ToString(), mIDataRow["TmTypePl"].ToString(),
                mIDataRow["TmTypeFs"].ToString(), mIDataRow["TmTypeFsD"].ToString(), mIDataRow["TmTypeFsC"].ToString(),
                mIDataRow["TmTypeFsB"].ToString(), mIDataRow["TmTypeFsA"].ToString(),
                mIDataRow["IpAddress"].ToString(), mIDataRow["validate"].ToString(),
                mIDataRow["UserLevel"].ToString(), mIDataRow["RateMoney"].ToString(), mIDataRow["randomNo"].ToString(),//目前方案级数
                mIDataRow["UserId"].ToString(), mIDataRow["userDate"].ToString(), mIDataRow["CoNo"].ToString(),
                mIDataRow["PercentNumD"].ToString(), mIDataRow["PercentNumC"].ToString(), mIDataRow["PercentNumB"].ToString(), mIDataRow["PercentNumA"].ToString(), "");
        }
        mIDataSet.Clear();
        mIDataManage = null;
        return true;
    }
    /// <summary>
    /// 派彩写入派彩管理表
    /// </summary>
    private bool TmDataButton_A(string tmClassId)
    {
        // Writes settlement rows straight into tmWinManage and computes the payout amount itself,
        // instead of calling ClsDataManage. Row values are written into the SQL text, and
        // parameters are used only for tmwin, tmwinje and the five Fs values.
        OleDbDataAdapter mIDataAdapter = new OleDbDataAdapter("SELECT  sysid, tmDateNo, TmTypeId, tmje, TmTypePl, TmTypePla, TmTypeFs, TmTypeFsD, TmTypeFsC, TmTypeFsB, TmTypeFsA,IpAddress,validate, ManageId, ManageDate, ManageOver, CoNo, TmClassId, TmAwardJsgs, TmAwardJsgsa, TmZma, TmZmb, TmZmc, TmZmd, TmZme, TmZmf, TmZm, TmZmSum, TmZmDa, TmZmXa, TmZmHeda,  TmZmAHe, TmZmBHe,TmZmCHe,TmZmDHe, TmZmEHe,TmZmFHe, TmZmSumda, TmZmSumxa, WinState, tmno,tmnoValue,tmnoMemo,UserId,userDate,tmzmball +'-'  + TmZmDa as tmzmbbda,  tmzmball +'-'  + TmZmxa as tmzmbbxa,TmZmBall,TmZmProperty,TmZmQS,TmzmzsumXA,TmzmzsumDA,  TmZmADa, TmZmAXa, TmZmABall, TmZmAProperty, TmZmBDa, TmZmBXa, TmZmBBall,  TmZmBProperty, TmZmCDa, TmZmCXa, TmZmCBall, TmZmCProperty, TmZmDDa, TmZmDXa, TmZmDBall, TmZmDProperty,TmZmEXa, TmZmEDa,TmZmEBall, TmZmEProperty, TmZmFDa, TmZmFXa,  TmZmFBall, TmZmFProperty , PercentNumD,PercentNumC,PercentNumB,PercentNumA,UserLevel,RateMoney,randomNo,tmnouser, ChipSupplement   FROM v_TmWin_Start WHERE cono = @cono and tmClassId = @tmClassId ORDER By TmTypeId, CoNo ", myConnection);
        DataSet mIDataSet = new DataSet();
        mIDataAdapter.SelectCommand.Parameters.AddWithValue("@cono", mCoNo ?? "");
        mIDataAdapter.SelectCommand.Parameters.AddWithValue("@tmClassId", tmClassId);
        mIDataAdapter.SelectCommand.Transaction = mMyTrans;
        mIDataAdapter.Fill(mIDataSet, "v_Win_Star");

        for (int i = 0; i < mIDataSet.Tables["v_Win_Star"].Rows.Count; i++)
        {
            DataRow mIDataRow = mIDataSet.Tables["v_Win_Star"].Rows[i];      //取得某筆資料(資料列)

            // The placeholders appear in the order @tmwin, @tmwinje, @lTmTypeFs, @lTmTypeFsD,
            // @lTmTypeFsC, @lTmTypeFsB, @lTmTypeFsA, and each branch below adds them in that same
            // order, since OleDb binds by position. Text columns are quoted here while tmnouser,
            // sysid, tmDateNo, tmje, TmTypePl, UserLevel and RateMoney are not, so those must hold
            // plain numbers.
            string mlSqlCmd = "Insert into tmWinManage (tmnouser,tmwin,tmwinje,tmSysNo, tmDateNo, TmTypeId, tmno, tmnoMemo,   tmje, TmTypePl, TmTypeFs,  TmTypeFsD, TmTypeFsC, TmTypeFsB, TmTypeFsA,  IpAddress,validate,UserLevel,RateMoney,randomNo, UserId, ManageId, userDate,  CoNo ,PercentNumD,PercentNumC,PercentNumB,PercentNumA  ) VALUES ( " + mIDataRow["tmnouser"].ToString() + ",@tmwin,@tmwinje," + mIDataRow["sysid"].ToString() + ", " + mIDataRow["tmDateNo"].ToString() + ",  '" + mIDataRow["TmTypeId"].ToString() + "',  '" + mIDataRow["tmno"].ToString() + "', '" + mIDataRow["tmnoMemo"].ToString() + "'," + mIDataRow["tmje"].ToString() + ", " + mIDataRow["TmTypePl"].ToString() + ", @lTmTypeFs,  @lTmTypeFsD, @lTmTypeFsC, @lTmTypeFsB, @lTmTypeFsA,'" + mIDataRow["IpAddress"].ToString() + "' ,'" + mIDataRow["validate"].ToString() + "' ," + mIDataRow["UserLevel"].ToString() + " ," + mIDataRow["RateMoney"].ToString() + " ,'" + mIDataRow["randomNo"].ToString() + "' ,  '" + mIDataRow["UserId"].ToString() + "', '" + mAdminId + "',  '" + mIDataRow["userDate"].ToString() + "', '" + mIDataRow["CoNo"].ToString() + "', '" + mIDataRow["PercentNumD"].ToString() + "', '" + mIDataRow["PercentNumC"].ToString() + "', '" + mIDataRow["PercentNumB"].ToString() + "', '" + mIDataRow["PercentNumA"].ToString() + "')";
            OleDbCommand mIMyCommand = new OleDbCommand(mlSqlCmd, myConnection);
            string mlTmAwardJsgs = "";
            // The column named by TmAwardJsgs is read from the same row; that name has to be one
            // of the columns listed in this select.
            mlTmAwardJsgs = mIDataRow[mIDataRow["TmAwardJsgs"].ToString()].ToString();

            // Results containing he get state 0, a zero amount and zero Fs values; continue then
            // skips the shared Fs parameters below, which would otherwise be added a second time.
            if (mlTmAwardJsgs == "he" || mlTmAwardJsgs.IndexOf("he") != -1)
            {
                mIMyCommand.Parameters.Add(new OleDbParameter("@tmwin", OleDbType.TinyInt, 8));//派彩
                mIMyCommand.Parameters["@tmwin"].Value = 0;

                mIMyCommand.Parameters.Add(new OleDbParameter("@tmwinje", OleDbType.Double, 12));//派彩金额
                mIMyCommand.Parameters["@tmwinje"].Value =0;

                // All five Fs values are zeroed for this case, so the row records no Fs share at
                // all.
                OleDbParameter PeTmTypeFs = new OleDbParameter("@lTmTypeFs", OleDbType.Decimal);
                mIMyCommand.Parameters.Add(PeTmTypeFs);
                mIMyCommand.Parameters["@lTmTypeFs"].Value = 0;
                OleDbParameter PeTmTypeFsD = new OleDbParameter("@lTmTypeFsD", OleDbType.Decimal);
                mIMyCommand.Parameters.Add(PeTmTypeFsD);
                mIMyCommand.Parameters["@lTmTypeFsD"].Value = 0;
                OleDbParameter PeTmTypeFsC = new OleDbParameter("@lTmTypeFsC", OleDbType.Decimal);
                mIMyCommand.Parameters.Add(PeTmTypeFsC);
                mIMyCommand.Parameters["@lTmTypeFsC"].Value = 0;
                OleDbParameter PeTmTypeFsB = new OleDbParameter("@lTmTypeFsB", OleDbType.Decimal);
                mIMyCommand.Parameters.Add(PeTmTypeFsB);
                mIMyCommand.Parameters["@lTmTypeFsB"].Value = 0;
                OleDbParameter PeTmTypeFsA = new OleDbParameter("@lTmTypeFsA", OleDbType.Decimal);
                mIMyCommand.Parameters.Add(PeTmTypeFsA);
                mIMyCommand.Parameters["@lTmTypeFsA"].Value = 0;

                mIMyCommand.Transaction = mMyTrans;
                mIMyCommand.ExecuteNonQuery();

                continue;
            }
            // Only exact equality with tmnoValue counts as a win; neither side is trimmed.
            if (mlTmAwardJsgs == mIDataRow["tmnoValue"].ToString())
            {
                mIMyCommand.Parameters.Add(new OleDbParameter("@tmwin", OleDbType.TinyInt, 8));//派彩
                mIMyCommand.Parameters["@tmwin"].Value = 2;

                mIMyCommand.Parameters.Add(new OleDbParameter("@tmwinje", OleDbType.Double, 12));//派彩金额
                double mltmwinje = 0;
                // Odds above 2 pay stake times odds minus the stake; odds of 2 or less pay stake
                // times odds. Example: tmje 100 with TmTypePl 40 gives 3900, and with TmTypePl
                // 1.95 gives 195.
                if (double.Parse(mIDataRow["TmTypePl"].ToString()) > 2)
                {
                    // double.Parse reads the current culture, so the stored text has to use that
                    // culture's decimal separator or the parse throws and the run rolls back.
                    mltmwinje = double.Parse(mIDataRow["tmje"].ToString()) * double.Parse(mIDataRow["TmTypePl"].ToString()) - double.Parse(mIDataRow["tmje"].ToString());
                }
                else
                {
                    mltmwinje = double.Parse(mIDataRow["tmje"].ToString()) * double.Parse(mIDataRow["TmTypePl"].ToString());
                }
                mIMyCommand.Parameters["@tmwinje"].Value = mltmwinje.ToString();
            }
            else
            {
                mIMyCommand.Parameters.Add(new OleDbParameter("@tmwin", OleDbType.TinyInt, 8));//派彩
                mIMyCommand.Parameters["@tmwin"].Value = 1;

                mIMyCommand.Parameters.Add(new OleDbParameter("@tmwinje", OleDbType.Double, 12));//派彩
                // A non-winning amount is the Fs percentage of the stake minus the stake. Example:
                // tmje 100 with TmTypeFs 2 gives 2 - 100 = -98.
                double mltmwinje = double.Parse(mIDataRow["tmje"].ToString()) * double.Parse(mIDataRow["TmTypeFs"].ToString()) / 100 - double.Parse(mIDataRow["tmje"].ToString());
                mIMyCommand.Parameters["@tmwinje"].Value = mltmwinje.ToString();
            }

            // These Fs parameters are added after @tmwin and @tmwinje, matching where their
            // placeholders sit in the VALUES list; the row values go in as strings for the
            // provider to convert.
            OleDbParameter ParaTmTypeFs = new OleDbParameter("@lTmTypeFs", OleDbType.Decimal);
            ParaTmTypeFs.Value = mIDataRow["TmTypeFs"].ToString();
            mIMyCommand.Parameters.Add(ParaTmTypeFs);
            OleDbParameter ParaTmTypeFsD = new OleDbParameter("@lTmTypeFsD", OleDbType.Decimal);
            ParaTmTypeFsD.Value = mIDataRow["TmTypeFsD"].ToString();
            mIMyCommand.Parameters.Add(ParaTmTypeFsD);
            OleDbParameter ParaTmTypeFsC = new OleDbParameter("@lTmTypeFsC", OleDbType.Decimal);
            ParaTmTypeFsC.Value = mIDataRow["TmTypeFsC"].ToString();
            mIMyCommand.Parameters.Add(ParaTmTypeFsC);
            OleDbParameter ParaTmTypeFsB = new OleDbParameter("@lTmTypeFsB", OleDbType.Decimal);
            ParaTmTypeFsB.Value = mIDataRow["TmTypeFsB"].ToString();
            mIMyCommand.Parameters.Add(ParaTmTypeFsB);
            OleDbParameter ParaTmTypeFsA = new OleDbParameter("@lTmTypeFsA", OleDbType.Decimal);
            ParaTmTypeFsA.Value = mIDataRow["TmTypeFsA"].ToString();
            mIMyCommand.Parameters.Add(ParaTmTypeFsA);//admin

            // Each row's insert runs on the shared transaction, so a failure in any later row
            // undoes the rows already written.
            mIMyCommand.Transaction = mMyTrans;
            mIMyCommand.ExecuteNonQuery();
        }
        mIDataSet.Clear();
        return true;
    }
    private bool DataUpdateSysid(long vSysid, string vAdminId, OleDbTransaction vmyTrans)
    {
        return true;
    }
    private bool DataUpdateAll(string vCoNo, string vTmDateNo, string vAdminId, OleDbTransaction vmyTrans)
    {
        // Flags every win row of the given CoNo and draw as managed, stamping ManageId and
        // ManageDate, on the transaction passed in, which WinMoney_Compute sets to the shared one.
        string mlsCmd = "";
        
        switch (mGameType.ToLower())
        {
            case "tm":
                mlsCmd = "update TmWin set ManageOver = @ManageOver, ManageId = @ManageId,  ManageDate = @ManageDate  where cono = @lcono and TmDateNo = @TmDateNo ";
                break;
            case "d3":
                mlsCmd = "update d3Win set ManageOver = @ManageOver, ManageId = @ManageId,  ManageDate = @ManageDate  where cono = @lcono and TmDateNo = @TmDateNo ";
                break;
            case "p3":
                mlsCmd = "update p3Win set ManageOver = @ManageOver, ManageId = @ManageId,  ManageDate = @ManageDate  where cono = @lcono and TmDateNo = @TmDateNo ";
                break;
            default:
                break;
        }
        OleDbCommand oSelectCmd = new OleDbCommand(mlsCmd, myConnection);
        // Parameters are added in the order their placeholders appear in the SQL text: ManageOver,
        // ManageId, ManageDate, lcono, TmDateNo. Changing either order breaks the binding, since
        // OleDb binds by position.
        oSelectCmd.Parameters.Add("@ManageOver", OleDbType.Boolean);
        // The value 1 goes into a Boolean parameter and is stored as true, the value that
        // ButDataClear tests for when the draw is settled again.
        oSelectCmd.Parameters["@ManageOver"].Value = 1;
        oSelectCmd.Parameters.Add("@ManageId", OleDbType.VarChar, 20);
        oSelectCmd.Parameters["@ManageId"].Value = vAdminId;
        // ManageDate uses this instance's TimeZone setting instead of the server clock.
        oSelectCmd.Parameters.Add("@ManageDate", OleDbType.Date);
        // The time is formatted as a string and converted by the provider to a date with its time,
        // in this instance's TimeZone.
        oSelectCmd.Parameters["@ManageDate"].Value = ClsGetNow.GetNowTimeZone(mTimeZone).ToString("yyyy-MM-dd HH:mm:ss");
        // CoNo is passed unchanged here, unlike the ?? fallback used elsewhere.
        oSelectCmd.Parameters.Add("@lcono", OleDbType.VarChar, 50);
        oSelectCmd.Parameters["@lcono"].Value = vCoNo;
        oSelectCmd.Parameters.Add("@TmDateNo", OleDbType.Integer);
        oSelectCmd.Parameters["@TmDateNo"].Value = vTmDateNo;

        oSelectCmd.Transaction = vmyTrans;
        oSelectCmd.ExecuteNonQuery();

        return true;
    }

    /// <summary>
    /// 组合类批量赔率--连码--包中
    /// </summary>
    private bool TmDataButton_lmbz(string tmClassId)
    {
        // Wins only when none of the bet numbers is among the seven drawn numbers of TmZmbz, the
        // ';'-joined alias that TmAwardJsgs can name.
        OleDbDataAdapter mIDataAdapter = new OleDbDataAdapter("SELECT  sysid, tmDateNo, TmTypeId, tmje, TmTypePl, TmTypePla, TmTypeFs, TmTypeFsD, TmTypeFsC, TmTypeFsB, TmTypeFsA,IpAddress,validate, ManageId, ManageDate, ManageOver, CoNo, TmClassId, TmAwardJsgs, TmAwardJsgsa, (TmZma + ';' + TmZmb + ';'  + TmZmc  + ';'  + TmZmd  + ';' + TmZme  + ';' + TmZmf + ';' + TmZm ) as  TmZmbz, TmZm,TmZmSum, TmZmDa, TmZmXa, TmZmHeda, TmZmSumda, TmZmSumxa, WinState,  tmno,tmnoValue,tmnoMemo,UserId,userDate,tmtypeCaption,tmzmproperty ,PercentNumD,PercentNumC,PercentNumB,PercentNumA,UserLevel,RateMoney,randomNo,tmnouser, ChipSupplement   FROM v_TmWin_Start WHERE cono = @cono and tmClassId = @tmClassId ORDER By TmTypeId, CoNo ", myConnection);
        DataSet mIDataSet = new DataSet();
        mIDataAdapter.SelectCommand.Parameters.AddWithValue("@cono", mCoNo ?? "");
        mIDataAdapter.SelectCommand.Parameters.AddWithValue("@tmClassId", tmClassId);
        mIDataAdapter.SelectCommand.Transaction = mMyTrans;
        mIDataAdapter.Fill(mIDataSet, "v_Win_Star");
        ClsDataManage mIDataManage = new ClsDataManage(mTimeZone);
        mIDataManage.SetMyConnection = myConnection;

        for (int i = 0; i < mIDataSet.Tables["v_Win_Star"].Rows.Count; i++)
        {
            DataRow mIDataRow = mIDataSet.Tables["v_Win_Star"].Rows[i];      //取得某筆資料(資料列)

            string mlTmAwardJsgs = "";
            mlTmAwardJsgs = mIDataRow[mIDataRow["TmAwardJsgs"].ToString()].ToString();
            string muserbz = mIDataRow["tmnoValue"].ToString();//下注内容含；号
            // Blank parts coming from doubled or trailing ';' are skipped, so an empty bet value
            // finds no hit and therefore gives state 2.
            string[] muserlen = muserbz.Split(';');
            bool mlTmWin = true;
            for (int i2 = 0; i2 < muserlen.Length; i2++)
            {
                if (muserlen[i2].Trim() != "")
                {
                    // Splitting the result and searching an ArrayList compares whole tokens, so a
                    // bet number 1 does not match a drawn 11.
                    int mIndex = (new System.Collections.ArrayList(mlTmAwardJsgs.Split(';'))).IndexOf(muserlen[i2].Trim());
                    if (mIndex != -1)
                    {
                        // A single hit is enough to settle the row as 1, so the loop stops there.
                        mlTmWin = false;
                        break;
                    }
                }
            }
            // Example: result 03;11;25;30;41;44;07 with bet 12;18;33 finds no hit and gives 2,
            // while bet 11;12 gives 1.
            byte mlTmWinn = 0;
            // 不在开奖号码里
            if (mlTmWin == true)
            {
                mlTmWinn = 2; //中奖=2
            }
            else
            {
                mlTmWinn = 1;
            }
            // Unlike the d3 and p3 matchers, the last argument here is the row's ChipSupplement
            // value.
            mIDataManage.Chip_WinMoney_Insert(mMyTrans, mGameType,
                 mlTmWinn, mAdminId, mIDataRow["tmnouser"].ToString(),//会员帐号
                mIDataRow["sysid"].ToString(), mIDataRow["tmDateNo"].ToString(),
                mIDataRow["TmTypeId"].ToString(), mIDataRow["tmno"].ToString(),
                mIDataRow["tmnoMemo"].ToString(),
                mIDataRow["tmje"].ToString(), mIDataRow["TmTypePl"].ToString(),
                mIDataRow["TmTypeFs"].ToString(), mIDataRow["TmTypeFsD"].ToString(), mIDataRow["TmTypeFsC"].ToString(),
                mIDataRow["TmTypeFsB"].ToString(), mIDataRow["TmTypeFsA"].ToString(),
                mIDataRow["IpAddress"].ToString(), mIDataRow["validate"].ToString(),
                mIDataRow["UserLevel"].ToString(), mIDataRow["RateMoney"].ToString(), mIDataRow["randomNo"].ToString(),//目前方案级数
                mIDataRow["UserId"].ToString(), mIDataRow["userDate"].ToString(), mIDataRow["CoNo"].ToString(),
                mIDataRow["PercentNumD"].ToString(), mIDataRow["PercentNumC"].ToString(), mIDataRow["PercentNumB"].ToString(), mIDataRow["PercentNumA"].ToString(), mIDataRow["ChipSupplement"].ToString());
        }
        mIDataSet.Clear();
        mIDataManage = null;
        return true;
    }

    /// <summary>
    /// 派彩连码三中2
    /// </summary>
    private bool TmDataButton_lm3z2(string tmClassId)
    {
        // Wins when at least two nonblank bet numbers are whole ';'-tokens of the resolved result.
        OleDbDataAdapter mIDataAdapter = new OleDbDataAdapter("SELECT  sysid, tmDateNo, TmTypeId, tmje, TmTypePl, TmTypePla,  TmTypeFs, TmTypeFsD, TmTypeFsC, TmTypeFsB, TmTypeFsA,IpAddress,validate, ManageId, ManageDate, ManageOver, CoNo, TmClassId, TmAwardJsgs, TmAwardJsgsa, (TmZma + ';' + TmZmb + ';'  + TmZmc  + ';'  + TmZmd  + ';' + TmZme  + ';' + TmZmf ) as  TmZmzt,  TmZm,TmZmSum, TmZmDa, TmZmXa, TmZmHeda, TmZmSumda, TmZmSumxa, WinState,  tmno,tmnoValue,tmnoMemo,UserId,userDate,tmtypeCaption,tmzmproperty,PercentNumD,PercentNumC,PercentNumB,PercentNumA,UserLevel,RateMoney,randomNo,tmnouser, ChipSupplement   FROM v_TmWin_Start  WHERE cono = @cono and tmClassId = @tmClassId ORDER By TmTypeId, CoNo ", myConnection);
        DataSet mIDataSet = new DataSet();
        mIDataAdapter.SelectCommand.Parameters.AddWithValue("@cono", mCoNo ?? "");
        mIDataAdapter.SelectCommand.Parameters.AddWithValue("@tmClassId", tmClassId);
        mIDataAdapter.SelectCommand.Transaction = mMyTrans;
        mIDataAdapter.Fill(mIDataSet, "v_Win_Star");
        ClsDataManage mIDataManage = new ClsDataManage(mTimeZone);
        mIDataManage.SetMyConnection = myConnection;

        for (int i = 0; i < mIDataSet.Tables["v_Win_Star"].Rows.Count; i++)
        {
            DataRow mIDataRow = mIDataSet.Tables["v_Win_Star"].Rows[i];      //取得某筆資料(資料列)

            string mlTmAwardJsgs = "";
            mlTmAwardJsgs = mIDataRow[mIDataRow["TmAwardJsgs"].ToString()].ToString();
            string muserbz = mIDataRow["tmnoValue"].ToString();
            string[] muserlen = muserbz.Split(';');
            bool mlTmWin = false;
            // Counts hits across the whole bet instead of stopping early, because the threshold
            // below needs the total.
            int mHitCount = 0;
            for (int i2 = 0; i2 < muserlen.Length; i2++)
            {
                if (muserlen[i2].Trim() != "")
                {
                    int mIndex = (new System.Collections.ArrayList(mlTmAwardJsgs.Split(';'))).IndexOf(muserlen[i2].Trim());
                    if (mIndex != -1)
                    {
                        // There is no early exit, so every bet part is counted, and a number
                        // listed twice in the bet counts twice.
                        mHitCount++;
                    }
                }
            }
            // Example: bet 05;12;30 against 05;17;22;30;41;44 counts 05 and 30, so mHitCount is 2
            // and the state is 2; a single hit gives 1.
            if (mHitCount >= 2)
            {
                mlTmWin = true;
            }
            byte mlTmWinn = 0;
            if (mlTmWin == true)
            {
                mlTmWinn = 2; //中奖=2
            }
            else
            {
                mlTmWinn = 1;
            }
            mIDataManage.Chip_WinMoney_Insert(mMyTrans, mGameType,
                mlTmWinn, mAdminId, mIDataRow["tmnouser"].ToString(),//会员帐号
                mIDataRow["sysid"].ToString(), mIDataRow["tmDateNo"].ToString(),
                mIDataRow["TmTypeId"].ToString(), mIDataRow["tmno"].ToString(),
                mIDataRow["tmnoMemo"].ToString(),
                mIDataRow["tmje"].ToString(), mIDataRow["TmTypePl"].ToString(),
                mIDataRow["TmTypeFs"].ToString(), mIDataRow["TmTypeFsD"].ToString(), mIDataRow["TmTypeFsC"].ToString(),
                mIDataRow["TmTypeFsB"].ToString(), mIDataRow["TmTypeFsA"].ToString(),
                mIDataRow["IpAddress"].ToString(), mIDataRow["validate"].ToString(),
                mIDataRow["UserLevel"].ToString(), mIDataRow["RateMoney"].ToString(), mIDataRow["randomNo"].ToString(),//目前方案级数
                mIDataRow["UserId"].ToString(), mIDataRow["userDate"].ToString(), mIDataRow["CoNo"].ToString(),
                mIDataRow["PercentNumD"].ToString(), mIDataRow["PercentNumC"].ToString(), mIDataRow["PercentNumB"].ToString(), mIDataRow["PercentNumA"].ToString(), mIDataRow["ChipSupplement"].ToString());
        }
        mIDataSet.Clear();
        mIDataManage = null;
        return true;
    }

    /// <summary>
    /// 派彩连码二中特
    /// </summary>
    private bool TmDataButton_lm2t(string tmClassId)
    {
        // The select reads TmTypePla under the name TmTypePl, so the odds passed to
        // Chip_WinMoney_Insert come from TmTypePla. Winning rows are the only ones recorded; a
        // non-winning row gets no call at all.
        OleDbDataAdapter mIDataAdapter = new OleDbDataAdapter("SELECT  sysid, tmDateNo, TmTypeId, tmje, TmTypePla as TmTypePl, TmTypeFs, TmTypeFsD, TmTypeFsC, TmTypeFsB, TmTypeFsA,IpAddress,validate, ManageId, ManageDate, ManageOver, CoNo, TmClassId, TmAwardJsgs, TmAwardJsgsa, (TmZma + ';' + TmZmb + ';'  + TmZmc  + ';'  + TmZmd  + ';' + TmZme  + ';' + TmZmf ) as  TmZmzt,  TmZm,TmZmSum, TmZmDa, TmZmXa, TmZmHeda, TmZmSumda, TmZmSumxa, WinState,  tmno,tmnoValue,tmnoMemo,UserId,userDate,tmtypeCaption,tmzmproperty,PercentNumD,PercentNumC,PercentNumB,PercentNumA,UserLevel,RateMoney,randomNo,tmnouser, ChipSupplement   FROM v_TmWin_Start WHERE cono = @cono and tmClassId = @tmClassId ORDER By TmTypeId, CoNo ", myConnection);
        DataSet mIDataSet = new DataSet();
        mIDataAdapter.SelectCommand.Parameters.AddWithValue("@cono", mCoNo ?? "");
        mIDataAdapter.SelectCommand.Parameters.AddWithValue("@tmClassId", tmClassId);
        mIDataAdapter.SelectCommand.Transaction = mMyTrans;
        mIDataAdapter.Fill(mIDataSet, "v_Win_Star");
        ClsDataManage mIDataManage = new ClsDataManage(mTimeZone);
        mIDataManage.SetMyConnection = myConnection;

        for (int i = 0; i < mIDataSet.Tables["v_Win_Star"].Rows.Count; i++)
        {
            DataRow mIDataRow = mIDataSet.Tables["v_Win_Star"].Rows[i];      //取得某筆資料(資料列)

            string mlTmAwardJsgs = "";
            mlTmAwardJsgs = mIDataRow[mIDataRow["TmAwardJsgs"].ToString()].ToString();
            string muserbz = mIDataRow["tmnoValue"].ToString();//下注内容
            string[] muserlen = muserbz.Split(';');
            // Starts true and turns false at the first bet part not found; an empty bet value
            // therefore counts as a win.
            bool mlTmWin = true;

            for (int i2 = 0; i2 < muserlen.Length; i2++)
            {
                if (muserlen[i2].Trim() != "")
                {
                    // Substring search on the unsplit result, so bet part 1 is found inside a
                    // drawn 11 or 21.
                    int mIndex = (mlTmAwardJsgs.IndexOf(muserlen[i2].Trim()));
                    if (mIndex == -1)
                    {
                        mlTmWin = false;
                        break;
                    }
                }
            }

            byte mlTmWinn = 0;
            // Only this branch calls Chip_WinMoney_Insert, so non-winning rows of this class leave
            // nothing behind.
            if (mlTmWin == true)
            {
                mlTmWinn = 2; //中奖=2
                //在开奖号码里，派彩
                mIDataManage.Chip_WinMoney_Insert(mMyTrans, mGameType,
                    mlTmWinn, mAdminId, mIDataRow["tmnouser"].ToString(),//会员帐号
                    mIDataRow["sysid"].ToString(), mIDataRow["tmDateNo"].ToString(),
                    mIDataRow["TmTypeId"].ToString(), mIDataRow["tmno"].ToString(),
                    mIDataRow["tmnoMemo"].ToString(),
                    mIDataRow["tmje"].ToString(), mIDataRow["TmTypePl"].ToString(),
                    mIDataRow["TmTypeFs"].ToString(), mIDataRow["TmTypeFsD"].ToString(), mIDataRow["TmTypeFsC"].ToString(),
                    mIDataRow["TmTypeFsB"].ToString(), mIDataRow["TmTypeFsA"].ToString(),
                    mIDataRow["IpAddress"].ToString(), mIDataRow["validate"].ToString(),
                    mIDataRow["UserLevel"].ToString(), mIDataRow["RateMoney"].ToString(), mIDataRow["randomNo"].ToString(),//目前方案级数
                    mIDataRow["UserId"].ToString(), mIDataRow["userDate"].ToString(), mIDataRow["CoNo"].ToString(),
                    mIDataRow["PercentNumD"].ToString(), mIDataRow["PercentNumC"].ToString(), mIDataRow["PercentNumB"].ToString(), mIDataRow["PercentNumA"].ToString(), mIDataRow["ChipSupplement"].ToString());
            }

        }
        mIDataSet.Clear();
        mIDataManage = null;
        return true;
    }

    /// <summary>
    /// 派彩--连码--二中特
    /// </summary>
    private bool TmDataButton_lm2zt(string tmClassId)
    {
        // Every nonblank bet number must be a whole ';'-token of the resolved result for state 2.
        // The query offers both a six-number list TmZmzlm and a seven-number list TmZmzt for
        // TmAwardJsgs to name.
        OleDbDataAdapter mIDataAdapter = new OleDbDataAdapter("SELECT  sysid, tmDateNo, TmTypeId, tmje, TmTypePl, TmTypePla, TmTypeFs, TmTypeFsD, TmTypeFsC, TmTypeFsB, TmTypeFsA,IpAddress,validate, ManageId, ManageDate, ManageOver, CoNo, TmClassId, TmAwardJsgs, TmAwardJsgsa, (TmZma + ';' + TmZmb + ';'  + TmZmc  + ';'  + TmZmd  + ';' + TmZme  + ';' + TmZmf ) as  TmZmzlm,(TmZma + ';' + TmZmb + ';'  + TmZmc  + ';'  + TmZmd  + ';' + TmZme  + ';' + TmZmf + ';' + TmZm ) as  TmZmzt, TmZm,TmZmSum, TmZmDa, TmZmXa, TmZmHeda, TmZmSumda, TmZmSumxa, WinState,  tmno,tmnoValue,tmnoMemo,UserId,userDate,tmtypeCaption,tmzmproperty ,PercentNumD,PercentNumC,PercentNumB,PercentNumA,UserLevel,RateMoney,randomNo,tmnouser, ChipSupplement   FROM v_TmWin_Start WHERE cono = @cono and tmClassId = @tmClassId ORDER By TmTypeId, CoNo ", myConnection);
        DataSet mIDataSet = new DataSet();
        mIDataAdapter.SelectCommand.Parameters.AddWithValue("@cono", mCoNo ?? "");
        mIDataAdapter.SelectCommand.Parameters.AddWithValue("@tmClassId", tmClassId);
        mIDataAdapter.SelectCommand.Transaction = mMyTrans;
        mIDataAdapter.Fill(mIDataSet, "v_Win_Star");
        ClsDataManage mIDataManage = new ClsDataManage(mTimeZone);
        mIDataManage.SetMyConnection = myConnection;

        for (int i = 0; i < mIDataSet.Tables["v_Win_Star"].Rows.Count; i++)
        {
            DataRow mIDataRow = mIDataSet.Tables["v_Win_Star"].Rows[i];      //取得某筆資料(資料列)

            string mlTmAwardJsgs = "";
            mlTmAwardJsgs = mIDataRow[mIDataRow["TmAwardJsgs"].ToString()].ToString();
            string muserbz = mIDataRow["tmnoValue"].ToString();//下注内容
            string[] muserlen = muserbz.Split(';');
            // Starts true and turns false at the first bet number not found, so an empty bet value
            // gives state 2.
            bool mlTmWin = true;
            for (int i2 = 0; i2 < muserlen.Length; i2++)
            {
                if (muserlen[i2].Trim() != "")
                {
                    // Example: result 02;09;15;23;34;40;47 with bet 09;40 gives 2, while bet 09;41
                    // stops at 41 and gives 1.
                    int mIndex = (new System.Collections.ArrayList(mlTmAwardJsgs.Split(';'))).IndexOf(muserlen[i2].Trim());
                    if (mIndex == -1)
                    {
                        mlTmWin = false;
                        break;
                    }
                }
            }

            byte mlTmWinn = 0;
            if (mlTmWin == true)
            {
                mlTmWinn = 2; //中奖=2
            }
            else
            {
                mlTmWinn = 1;
            }
            mIDataManage.Chip_WinMoney_Insert(mMyTrans, mGameType,
                mlTmWinn, mAdminId, mIDataRow["tmnouser"].ToString(),//会员帐号
                mIDataRow["sysid"].ToString(), mIDataRow["tmDateNo"].ToString(),
                mIDataRow["TmTypeId"].ToString(), mIDataRow["tmno"].ToString(),
                mIDataRow["tmnoMemo"].ToString(),
                mIDataRow["tmje"].ToString(), mIDataRow["TmTypePl"].ToString(),
                mIDataRow["TmTypeFs"].ToString(), mIDataRow["TmTypeFsD"].ToString(), mIDataRow["TmTypeFsC"].ToString(),
                mIDataRow["TmTypeFsB"].ToString(), mIDataRow["TmTypeFsA"].ToString(),
                mIDataRow["IpAddress"].ToString(), mIDataRow["validate"].ToString(),
                mIDataRow["UserLevel"].ToString(), mIDataRow["RateMoney"].ToString(), mIDataRow["randomNo"].ToString(),//目前方案级数
                mIDataRow["UserId"].ToString(), mIDataRow["userDate"].ToString(), mIDataRow["CoNo"].ToString(),
                mIDataRow["PercentNumD"].ToString(), mIDataRow["PercentNumC"].ToString(), mIDataRow["PercentNumB"].ToString(), mIDataRow["PercentNumA"].ToString(), mIDataRow["ChipSupplement"].ToString());
        }
        mIDataSet.Clear();
        mIDataManage = null;
        return true;
    }

    /// <summary>
    /// 派彩连码前前/归并前归并中奖金额
    /// </summary>
    private bool TmDataButton_lmQz(string tmClassId)
    {
        // Uses the same all-numbers-must-appear rule and the same selected columns as
        // TmDataButton_lm2zt; WinMoney_Compute sends it two class ids.
        OleDbDataAdapter mIDataAdapter = new OleDbDataAdapter("SELECT  sysid, tmDateNo, TmTypeId, tmje, TmTypePl, TmTypePla, TmTypeFs, TmTypeFsD, TmTypeFsC, TmTypeFsB, TmTypeFsA,IpAddress,validate, ManageId, ManageDate, ManageOver, CoNo, TmClassId, TmAwardJsgs, TmAwardJsgsa, (TmZma + ';' + TmZmb + ';'  + TmZmc  + ';'  + TmZmd  + ';' + TmZme  + ';' + TmZmf ) as  TmZmzlm,(TmZma + ';' + TmZmb + ';'  + TmZmc  + ';'  + TmZmd  + ';' + TmZme  + ';' + TmZmf + ';' + TmZm ) as  TmZmzt, TmZm,TmZmSum, TmZmDa, TmZmXa, TmZmHeda, TmZmSumda, TmZmSumxa, WinState,  tmno,tmnoValue,tmnoMemo,UserId,userDate,tmtypeCaption,tmzmproperty ,PercentNumD,PercentNumC,PercentNumB,PercentNumA,UserLevel,RateMoney,randomNo,tmnouser, ChipSupplement   FROM v_TmWin_Start WHERE cono = @cono and tmClassId = @tmClassId ORDER By TmTypeId, CoNo ", myConnection);
        DataSet mIDataSet = new DataSet();
        mIDataAdapter.SelectCommand.Parameters.AddWithValue("@cono", mCoNo ?? "");
        mIDataAdapter.SelectCommand.Parameters.AddWithValue("@tmClassId", tmClassId);
        mIDataAdapter.SelectCommand.Transaction = mMyTrans;
        mIDataAdapter.Fill(mIDataSet, "v_Win_Star");
        ClsDataManage mIDataManage = new ClsDataManage(mTimeZone);
        mIDataManage.SetMyConnection = myConnection;

        for (int i = 0; i < mIDataSet.Tables["v_Win_Star"].Rows.Count; i++)
        {
            DataRow mIDataRow = mIDataSet.Tables["v_Win_Star"].Rows[i];      //取得某筆資料(資料列)

            string mlTmAwardJsgs = "";
            mlTmAwardJsgs = mIDataRow[mIDataRow["TmAwardJsgs"].ToString()].ToString();
            string muserbz = mIDataRow["tmnoValue"].ToString();//下注内容
            // An empty tmnoValue splits into one empty part, which is skipped, so mlTmWin stays
            // true and the row gets state 2.
            string[] muserlen = muserbz.Split(';');
            // Set back to false only when a bet number is not a whole token of the result.
            bool mlTmWin = true;
            for (int i2 = 0; i2 < muserlen.Length; i2++)
            {
                if (muserlen[i2].Trim() != "")
                {
                    int mIndex = (new System.Collections.ArrayList(mlTmAwardJsgs.Split(';'))).IndexOf(muserlen[i2].Trim());
                    if (mIndex == -1)
                    {
                        mlTmWin = false;
                        break;
                    }
                }
            }

            byte mlTmWinn = 0;
            if (mlTmWin == true) mlTmWinn = 2; //中奖=2
            else mlTmWinn = 1;

            mIDataManage.Chip_WinMoney_Insert(mMyTrans, mGameType,
                mlTmWinn, mAdminId, mIDataRow["tmnouser"].ToString(),//会员帐号
                mIDataRow["sysid"].ToString(), mIDataRow["tmDateNo"].ToString(),
                mIDataRow["TmTypeId"].ToString(), mIDataRow["tmno"].ToString(),
                mIDataRow["tmnoMemo"].ToString(),
                mIDataRow["tmje"].ToString(), mIDataRow["TmTypePl"].ToString(),
                mIDataRow["TmTypeFs"].ToString(), mIDataRow["TmTypeFsD"].ToString(), mIDataRow["TmTypeFsC"].ToString(),
                mIDataRow["TmTypeFsB"].ToString(), mIDataRow["TmTypeFsA"].ToString(),
                mIDataRow["IpAddress"].ToString(), mIDataRow["validate"].ToString(),
                mIDataRow["UserLevel"].ToString(), mIDataRow["RateMoney"].ToString(), mIDataRow["randomNo"].ToString(),//目前方案级数
                mIDataRow["UserId"].ToString(), mIDataRow["userDate"].ToString(), mIDataRow["CoNo"].ToString(),
                mIDataRow["PercentNumD"].ToString(), mIDataRow["PercentNumC"].ToString(), mIDataRow["PercentNumB"].ToString(), mIDataRow["PercentNumA"].ToString(), mIDataRow["ChipSupplement"].ToString());

        }
        mIDataSet.Clear();
        mIDataManage = null;
        return true;
    }

    /// <summary>
    /// 派彩连码拖出
    /// </summary>
    private bool TmDataButton_lmtc(string tmClassId)
    {
        // TmZmztc pairs each of the six drawn numbers with TmZm in both orders, each pair ending
        // in '#'. Example: TmZma 05 and TmZm 17 give the tokens 05;17 and 17;05, so a bet of
        // either one wins.
        OleDbDataAdapter mIDataAdapter = new OleDbDataAdapter("SELECT  sysid, tmDateNo, TmTypeId, tmje, TmTypePl, TmTypePla, TmTypeFs, TmTypeFsD, TmTypeFsC, TmTypeFsB, TmTypeFsA,IpAddress,validate, ManageId, ManageDate, ManageOver, CoNo, TmClassId, TmAwardJsgs, TmAwardJsgsa,(TmZma + ';' + TmZm + '#'+ TmZmb + ';' + TmZm + '#' + TmZmc  + ';'  + TmZm + '#'+ TmZmd  + ';' + TmZm + '#'+ TmZme  + ';' + TmZm + '#'+ TmZmf + ';' + TmZm + '#' +  TmZm + ';'+ TmZma + '#' + TmZm + ';' +  TmZmb + '#'+ TmZm + ';'+ TmZmc  + '#' + TmZm + ';'+ TmZmd  + '#' + TmZm + ';'+ TmZme  + '#' + TmZm + ';'+ TmZmf + '#' ) as  TmZmztc, TmZm,TmZmSum, TmZmDa, TmZmXa, TmZmHeda, TmZmSumda, TmZmSumxa, WinState,  tmno,tmnoValue,tmnoMemo,UserId,userDate,tmtypeCaption,tmzmproperty ,PercentNumD,PercentNumC,PercentNumB,PercentNumA,UserLevel,RateMoney,randomNo,tmnouser, ChipSupplement   FROM v_TmWin_Start WHERE cono = @cono and tmClassId = @tmClassId ORDER By TmTypeId, CoNo ", myConnection);
        DataSet mIDataSet = new DataSet();
        mIDataAdapter.SelectCommand.Parameters.AddWithValue("@cono", mCoNo ?? "");
        mIDataAdapter.SelectCommand.Parameters.AddWithValue("@tmClassId", tmClassId);
        mIDataAdapter.SelectCommand.Transaction = mMyTrans;
        mIDataAdapter.Fill(mIDataSet, "v_Win_Star");
        ClsDataManage mIDataManage = new ClsDataManage(mTimeZone);
        mIDataManage.SetMyConnection = myConnection;

        for (int i = 0; i < mIDataSet.Tables["v_Win_Star"].Rows.Count; i++)
        {
            DataRow mIDataRow = mIDataSet.Tables["v_Win_Star"].Rows[i];      //取得某筆資料(資料列)

            string mlTmAwardJsgs = "";
            mlTmAwardJsgs = mIDataRow[mIDataRow["TmAwardJsgs"].ToString()].ToString();
            bool mlTmWin = true;
            // Splitting on '#' gives one token per pair plus an empty last token from the trailing
            // '#'. The bet value is compared whole and untrimmed, so extra spaces or a different
            // separator never match.
            int mIndex = (new System.Collections.ArrayList(mlTmAwardJsgs.Split('#'))).IndexOf(mIDataRow["tmnoValue"].ToString());
            if (mIndex == -1)
            {
                mlTmWin = false;

            }
            byte mlTmWinn = 0;
            if (mlTmWin == true)
            {
                mlTmWinn = 2; //中奖=2
            }
            else
            {
                mlTmWinn = 1;
            }
            mIDataManage.Chip_WinMoney_Insert(mMyTrans, mGameType,
                mlTmWinn, mAdminId, mIDataRow["tmnouser"].ToString(),//会员帐号
                mIDataRow["sysid"].ToString(), mIDataRow["tmDateNo"].ToString(),
                mIDataRow["TmTypeId"].ToString(), mIDataRow["tmno"].ToString(),
                mIDataRow["tmnoMemo"].ToString(),
                mIDataRow["tmje"].ToString(), mIDataRow["TmTypePl"].ToString(),
                mIDataRow["TmTypeFs"].ToString(), mIDataRow["TmTypeFsD"].ToString(), mIDataRow["TmTypeFsC"].ToString(),
                mIDataRow["TmTypeFsB"].ToString(), mIDataRow["TmTypeFsA"].ToString(),
                mIDataRow["IpAddress"].ToString(), mIDataRow["validate"].ToString(),
                mIDataRow["UserLevel"].ToString(), mIDataRow["RateMoney"].ToString(), mIDataRow["randomNo"].ToString(),//目前方案级数
                mIDataRow["UserId"].ToString(), mIDataRow["userDate"].ToString(), mIDataRow["CoNo"].ToString(),
                mIDataRow["PercentNumD"].ToString(), mIDataRow["PercentNumC"].ToString(), mIDataRow["PercentNumB"].ToString(), mIDataRow["PercentNumA"].ToString(), mIDataRow["ChipSupplement"].ToString());

        }
        mIDataSet.Clear();
        mIDataManage = null;
        return true;
    }

    /// <summary>
    /// 派彩自碰自/单尾
    /// </summary>
    private bool TmDataButton_zmgg(string tmClassId)
    {
        // The zmgg alias lists, for each of the six positions a to f, the position letter joined
        // by '-' to that position's Da, Xa and Ball values, all separated by ';'.
        OleDbDataAdapter mIDataAdapter = new OleDbDataAdapter("SELECT  sysid, tmDateNo, TmTypeId, tmje, TmTypePl, TmTypePla, TmTypeFs, TmTypeFsD, TmTypeFsC, TmTypeFsB, TmTypeFsA,IpAddress,validate, ManageId, ManageDate, ManageOver, CoNo, TmClassId, TmAwardJsgs, TmAwardJsgsa,   WinState, tmno,tmnoValue,tmnoMemo,UserId,userDate, ('a-' + TmZmADa +';a-' +  TmZmAXa +';a-' +  TmZmABall  + ';b-' +  TmZmBDa +';b-' +  TmZmBXa +';b-' +  TmZmBBall  + ';c-' +  TmZmCDa +';c-' +  TmZmCXa +';c-' +  TmZmCBall + ';d-' +   TmZmDDa +';d-' +   TmZmDXa +';d-' + TmZmDBall + ';e-' +   TmZmEDa +';e-' +   TmZmEXa +';e-' + TmZmEBall + ';f-' +   TmZmFDa +';f-' +  TmZmFXa +';f-' +  TmZmFBall ) as zmgg ,PercentNumD,PercentNumC,PercentNumB,PercentNumA,UserLevel,RateMoney,randomNo,tmnouser, ChipSupplement   FROM v_TmWin_Start WHERE cono = @cono and tmClassId = @tmClassId ORDER By TmTypeId, CoNo ", myConnection);
        DataSet mIDataSet = new DataSet();
        mIDataAdapter.SelectCommand.Parameters.AddWithValue("@cono", mCoNo ?? "");
        mIDataAdapter.SelectCommand.Parameters.AddWithValue("@tmClassId", tmClassId);
        mIDataAdapter.SelectCommand.Transaction = mMyTrans;
        mIDataAdapter.Fill(mIDataSet, "v_Win_Star");
        ClsDataManage mIDataManage = new ClsDataManage(mTimeZone);
        mIDataManage.SetMyConnection = myConnection;

        for (int i = 0; i < mIDataSet.Tables["v_Win_Star"].Rows.Count; i++)
        {
            DataRow mIDataRow = mIDataSet.Tables["v_Win_Star"].Rows[i];      //取得某筆資料(資料列)

            string mlTmAwardJsgs = "";
            mlTmAwardJsgs = mIDataRow[mIDataRow["TmAwardJsgs"].ToString()].ToString();
            // Each nonblank ';'-part of the bet has to occur as a substring of the resolved
            // result. Example: a part made of a- and the TmZmADa value is found when zmgg is the
            // column named by TmAwardJsgs.
            string muserbz = mIDataRow["tmnoValue"].ToString();
            string[] muserlen = muserbz.Split(';');
            bool mlTmWin = true;
            for (int i2 = 0; i2 < muserlen.Length; i2++)
            {
                if (muserlen[i2].Trim() != "")
                {
                    // The test runs on the unsplit string, so a part may also match across
                    // neighbouring entries of the list.
                    if ((mlTmAwardJsgs.IndexOf(muserlen[i2].Trim())) == -1)
                    {
                        mlTmWin = false;
                        break;
                    }
                }
            }

            byte mlTmWinn = 0;
            if (mlTmWin == true)
            {
                mlTmWinn = 2; //中奖=2
            }
            else
            {
                mlTmWinn = 1;
            }
            mIDataManage.Chip_WinMoney_Insert(mMyTrans, mGameType,
                mlTmWinn, mAdminId,
                mIDataRow["tmnouser"].ToString(),//会员帐号
                mIDataRow["sysid"].ToString(), mIDataRow["tmDateNo"].ToString(),
                mIDataRow["TmTypeId"].ToString(), mIDataRow["tmno"].ToString(),
                mIDataRow["tmnoMemo"].ToString(),
                mIDataRow["tmje"].ToString(), mIDataRow["TmTypePl"].ToString(),
                mIDataRow["TmTypeFs"].ToString(), mIDataRow["TmTypeFsD"].ToString(), mIDataRow["TmTypeFsC"].ToString(),
                mIDataRow["TmTypeFsB"].ToString(), mIDataRow["TmTypeFsA"].ToString(),
                mIDataRow["IpAddress"].ToString(), mIDataRow["validate"].ToString(),
                mIDataRow["UserLevel"].ToString(), mIDataRow["RateMoney"].ToString(), mIDataRow["randomNo"].ToString(),//目前方案级数
                mIDataRow["UserId"].ToString(), mIDataRow["userDate"].ToString(), mIDataRow["CoNo"].ToString(),
                mIDataRow["PercentNumD"].ToString(), mIDataRow["PercentNumC"].ToString(), mIDataRow["PercentNumB"].ToString(), mIDataRow["PercentNumA"].ToString(), mIDataRow["ChipSupplement"].ToString());

        }
        mIDataSet.Clear();
        mIDataManage = null;
        return true;
    }

    /// <summary>
    /// 派彩连肖连尾
    /// </summary>
    private bool TmDataButton_lx(string tmClassId)
    {
        // Reverse lookup: the trimmed resolved result must equal one of the ';'-tokens of the bet
        // value; the bet tokens themselves are not trimmed.
        OleDbDataAdapter mIDataAdapter = new OleDbDataAdapter("SELECT  sysid, tmDateNo, TmTypeId, tmje, TmTypePl, TmTypePla, TmTypeFs, TmTypeFsD, TmTypeFsC, TmTypeFsB, TmTypeFsA,IpAddress,validate, ManageId, ManageDate, ManageOver, CoNo, TmClassId, TmAwardJsgs, TmAwardJsgsa, (TmZma + ';' + TmZmb + ';'  + TmZmc  + ';'  + TmZmd  + ';' + TmZme  + ';' + TmZmf + ';' + TmZm ) as  TmZmzlx, TmZm,TmZmSum, TmZmDa, TmZmXa, TmZmHeda, TmZmSumda, TmZmSumxa, WinState,  tmno,tmnoValue,tmnoMemo,UserId,userDate,tmtypeCaption,tmzmproperty,PercentNumD,PercentNumC,PercentNumB,PercentNumA,UserLevel,RateMoney,randomNo,tmnouser, ChipSupplement   FROM v_TmWin_Start WHERE cono = @cono and tmClassId = @tmClassId ORDER By TmTypeId, CoNo ", myConnection);
        DataSet mIDataSet = new DataSet();
        mIDataAdapter.SelectCommand.Parameters.AddWithValue("@cono", mCoNo ?? "");
        mIDataAdapter.SelectCommand.Parameters.AddWithValue("@tmClassId", tmClassId);
        mIDataAdapter.SelectCommand.Transaction = mMyTrans;
        mIDataAdapter.Fill(mIDataSet, "v_Win_Star");
        ClsDataManage mIDataManage = new ClsDataManage(mTimeZone);
        mIDataManage.SetMyConnection = myConnection;

        for (int i = 0; i < mIDataSet.Tables["v_Win_Star"].Rows.Count; i++)
        {
            DataRow mIDataRow = mIDataSet.Tables["v_Win_Star"].Rows[i];      //取得某筆資料(資料列)

            string mlTmAwardJsgs = "";
            mlTmAwardJsgs = mIDataRow[mIDataRow["TmAwardJsgs"].ToString()].ToString();

            string tmwin = mIDataRow["tmnoValue"].ToString();
            bool mlTmWin = false;

            // Example: bet tokens A;B;C with result B give a hit, while result B followed by a
            // space still hits because the result is trimmed.
            int mIndex = (new System.Collections.ArrayList(tmwin.Split(';'))).IndexOf(mlTmAwardJsgs.Trim());
            if (mIndex != -1)
            {
                mlTmWin = true;
            }

            bool mSB = false;
            byte mlTmWinn = 0;

            // A TmZm value of 49 forces state 0 before the hit is considered. DataRow lookups by
            // name ignore case here, so tmzm reads TmZm and tmtypecaption reads tmtypeCaption.
            if (mIDataRow["tmzm"].ToString() == "49")
            {
                mSB = true;
            }
            if (mSB == true)
            {
                mlTmWinn = 0;
            }
            else
            {
                // For the caption sx6n the hit is inverted, so those rows get 2 when the result is
                // not among the bet tokens and 1 when it is.
                if ("sx6n" == mIDataRow["tmtypecaption"].ToString())
                {
                    mlTmWin = !mlTmWin;
                }
                 
                //下注内容
                if (mlTmWin == true)
                {
                    mlTmWinn = 2;
                }
                else
                {
                    mlTmWinn = 1;
                }
            }

            mIDataManage.Chip_WinMoney_Insert(mMyTrans, mGameType,
                mlTmWinn, mAdminId, mIDataRow["tmnouser"].ToString(),//会员帐号
                mIDataRow["sysid"].ToString(), mIDataRow["tmDateNo"].ToString(),
                mIDataRow["TmTypeId"].ToString(), mIDataRow["tmno"].ToString(),
                mIDataRow["tmnoMemo"].ToString(),
                mIDataRow["tmje"].ToString(), mIDataRow["TmTypePl"].ToString(),
                mIDataRow["TmTypeFs"].ToString(), mIDataRow["TmTypeFsD"].ToString(), mIDataRow["TmTypeFsC"].ToString(),
                mIDataRow["TmTypeFsB"].ToString(), mIDataRow["TmTypeFsA"].ToString(),
                mIDataRow["IpAddress"].ToString(), mIDataRow["validate"].ToString(),
                mIDataRow["UserLevel"].ToString(), mIDataRow["RateMoney"].ToString(), mIDataRow["randomNo"].ToString(),//目前方案级数
                mIDataRow["UserId"].ToString(), mIDataRow["userDate"].ToString(), mIDataRow["CoNo"].ToString(),
                mIDataRow["PercentNumD"].ToString(), mIDataRow["PercentNumC"].ToString(), mIDataRow["PercentNumB"].ToString(), mIDataRow["PercentNumA"].ToString(), mIDataRow["ChipSupplement"].ToString());

        }
        mIDataSet.Clear();
        mIDataManage = null;
        return true;
    }

    /// <summary>
    /// 派彩-一肖一尾
    /// </summary>
    private bool TmDataButton_yx(string tmClassId)
    {
        // Splits the bet value on '.' and tests each part by substring against the resolved result
        // with every 49 removed; a second pass against the unchanged result finds rows whose only
        // matches involve 49.
        OleDbDataAdapter mIDataAdapter = new OleDbDataAdapter("SELECT  sysid, tmDateNo, TmTypeId, tmje, TmTypePl, TmTypePla, TmTypeFs, TmTypeFsD, TmTypeFsC, TmTypeFsB, TmTypeFsA,IpAddress,validate, ManageId, ManageDate, ManageOver, CoNo, TmClassId, TmAwardJsgs, TmAwardJsgsa, (TmZma + ';' + TmZmb + ';'  + TmZmc  + ';'  + TmZmd  + ';' + TmZme  + ';' + TmZmf + ';' + TmZm ) as  TmZmz, TmZm,TmZmSum, TmZmDa, TmZmXa, TmZmHeda, TmZmSumda, TmZmSumxa, WinState,  tmno,tmnoValue,tmnoMemo,UserId,userDate,PercentNumD,PercentNumC,PercentNumB,PercentNumA,UserLevel,RateMoney,randomNo,tmnouser, ChipSupplement   FROM v_TmWin_Start WHERE cono = @cono and tmClassId = @tmClassId ORDER By TmTypeId, CoNo ", myConnection);
        DataSet mIDataSet = new DataSet();
        mIDataAdapter.SelectCommand.Parameters.AddWithValue("@cono", mCoNo ?? "");
        mIDataAdapter.SelectCommand.Parameters.AddWithValue("@tmClassId", tmClassId);
        mIDataAdapter.SelectCommand.Transaction = mMyTrans;
        mIDataAdapter.Fill(mIDataSet, "v_Win_Star");
        ClsDataManage mIDataManage = new ClsDataManage(mTimeZone);
        mIDataManage.SetMyConnection = myConnection;

        for (int i = 0; i < mIDataSet.Tables["v_Win_Star"].Rows.Count; i++)
        {
            DataRow mIDataRow = mIDataSet.Tables["v_Win_Star"].Rows[i];      //取得某筆資料(資料列)

            string mlTmAwardJsgs = "";
            mlTmAwardJsgs = mIDataRow[mIDataRow["TmAwardJsgs"].ToString()].ToString();

            bool mlTmWin = false;
            // Replace removes the characters 49 wherever they occur in the result text, not only
            // where they form a whole number.
            string mlTmAwardJsgs_s = mlTmAwardJsgs.Replace("49", "");
            foreach (string strstr in mIDataRow["tmnoValue"].ToString().Split('.'))
            {
              
                if (strstr.Trim() != "")
                {
                    // One part found in the stripped result is enough for a hit, so the loop stops
                    // there.
                    if (mlTmAwardJsgs_s.IndexOf(strstr.Trim()) != -1)
                    {
                        mlTmWin = true;
                        break;
                    }
                }
            }

            bool mSB = false;

            foreach (string strstr in mIDataRow["tmnoValue"].ToString().Split('.'))
            {
                if (strstr.Trim() != "")
                {
                    // Same search against the unchanged result; a match here without a hit above
                    // means the part matched only through 49.
                    if (mlTmAwardJsgs.IndexOf(strstr.Trim()) != -1)
                    {
                        mSB = true;
                        break;
                    }
                }
            }
            // A real hit clears mSB, so state 0 is reached only when a part matches the original
            // result but not the stripped one. Example: result 05;12;49 with bet 49 gives 0, bet
            // 12.49 gives 2, and bet 33 gives 1.
            if (mlTmWin == true)
            {
                mSB = false;
            }

            byte mlTmWinn = 0;

            if (mSB == true)
            {
                mlTmWinn = 0;
            }
            else if (mlTmWin == true)
            {
                mlTmWinn = 2;
            }
            else
            {
                mlTmWinn = 1;
            }

            mIDataManage.Chip_WinMoney_Insert(mMyTrans, mGameType,
                mlTmWinn, mAdminId, mIDataRow["tmnouser"].ToString(),//会员帐号
                mIDataRow["sysid"].ToString(), mIDataRow["tmDateNo"].ToString(),
                mIDataRow["TmTypeId"].ToString(), mIDataRow["tmno"].ToString(),
                mIDataRow["tmnoMemo"].ToString(),
                mIDataRow["tmje"].ToString(), mIDataRow["TmTypePl"].ToString(),
                mIDataRow["TmTypeFs"].ToString(), mIDataRow["TmTypeFsD"].ToString(), mIDataRow["TmTypeFsC"].ToString(),
                mIDataRow["TmTypeFsB"].ToString(), mIDataRow["TmTypeFsA"].ToString(),
                mIDataRow["IpAddress"].ToString(), mIDataRow["validate"].ToString(),
                mIDataRow["UserLevel"].ToString(), mIDataRow["RateMoney"].ToString(), mIDataRow["randomNo"].ToString(),//目前方案级数
                mIDataRow["UserId"].ToString(), mIDataRow["userDate"].ToString(), mIDataRow["CoNo"].ToString(),
                mIDataRow["PercentNumD"].ToString(), mIDataRow["PercentNumC"].ToString(), mIDataRow["PercentNumB"].ToString(), mIDataRow["PercentNumA"].ToString(), mIDataRow["ChipSupplement"].ToString());

        }
        mIDataSet.Clear();
        mIDataManage = null;
        return true;
    }

    /// <summary>
    /// 派彩普通连肖
    /// </summary>
    private bool TmDataButton_Pxlx(string tmClassId)
    {
        // Tmlx joins the seven property columns with ';' and a trailing ';', so splitting it
        // yields an empty last token; blank bet parts are skipped and never meet it.
        OleDbDataAdapter mIDataAdapter = new OleDbDataAdapter("SELECT  sysid, tmDateNo, TmTypeId, tmje, TmTypePl, TmTypePla, TmTypeFs, TmTypeFsD, TmTypeFsC, TmTypeFsB, TmTypeFsA,IpAddress,validate, ManageId, ManageDate, ManageOver, CoNo, TmClassId, TmAwardJsgs, TmAwardJsgsa,tmtypeValue, (TmZmaProperty + ';' + TmZmbProperty + ';'  + TmZmcProperty + ';'  + TmZmdProperty + ';' + TmZmeProperty + ';' + TmZmfProperty + ';' + tmzmProperty  + ';') as  Tmlx, TmZm,TmZmSum, TmZmDa, TmZmXa, TmZmHeda, TmZmSumda, TmZmSumxa, WinState,  tmno,tmnoValue,tmnoMemo,UserId,userDate,PercentNumD,PercentNumC,PercentNumB,PercentNumA,UserLevel,RateMoney,randomNo,tmnouser, ChipSupplement   FROM v_TmWin_Start WHERE cono = @cono and tmClassId = @tmClassId ORDER By TmTypeId, CoNo ", myConnection);
        DataSet mIDataSet = new DataSet();
        mIDataAdapter.SelectCommand.Parameters.AddWithValue("@cono", mCoNo ?? "");
        mIDataAdapter.SelectCommand.Parameters.AddWithValue("@tmClassId", tmClassId);
        mIDataAdapter.SelectCommand.Transaction = mMyTrans;
        mIDataAdapter.Fill(mIDataSet, "v_Win_Star");
        ClsDataManage mIDataManage = new ClsDataManage(mTimeZone);
        mIDataManage.SetMyConnection = myConnection;

        for (int i = 0; i < mIDataSet.Tables["v_Win_Star"].Rows.Count; i++)
        {
            DataRow mIDataRow = mIDataSet.Tables["v_Win_Star"].Rows[i];      //取得某筆資料(資料列)

            string mlTmAwardJsgs = "";
            mlTmAwardJsgs = mIDataRow[mIDataRow["TmAwardJsgs"].ToString()].ToString();
            string muserbz = mIDataRow["tmnoValue"].ToString();//下注内容
            string[] muserlen = muserbz.Split(';');
            bool mlTmWin = true;
            // When tmtypeValue is N the rule flips: state 2 only when none of the bet tokens is in
            // the result. Example: result tokens P;Q;R with bet P;Q gives 1 here and 2 in the
            // normal case.
            if ("N" == mIDataRow["tmtypeValue"].ToString())//反
            {
                mlTmWin = true;
                for (int i2 = 0; i2 < muserlen.Length; i2++)//用户码1  and 用户码 2 in 特别码 return false
                {
                    if (muserlen[i2].Trim() != "")
                    {
                        int mIndex = (new System.Collections.ArrayList(mlTmAwardJsgs.Split(';'))).IndexOf(muserlen[i2].Trim());
                        if (mIndex != -1)
                        {
                            mlTmWin = false;
                            break;
                        }
                    }
                }
            }
            else
            {
                // Normal case: every nonblank bet token must be a whole token of the result, so a
                // bet with no tokens gives state 2.
                mlTmWin = true;
                for (int i2 = 0; i2 < muserlen.Length; i2++)//用户码1  and 用户码 2 in 特别码 return true
                {
                    if (muserlen[i2].Trim() != "")
                    {
                        int mIndex = (new System.Collections.ArrayList(mlTmAwardJsgs.Split(';'))).IndexOf(muserlen[i2].Trim());
                        if (mIndex == -1)//有一个不中则不中
                        {
                            mlTmWin = false;
                            break;
                        }
                    }
                }
            }
            byte mlTmWinn = 0;
            if (mlTmWin == true)
            {
                mlTmWinn = 2; //中奖=2
            }
            else
            {
                mlTmWinn = 1;
            }
            mIDataManage.Chip_WinMoney_Insert(mMyTrans, mGameType,
                mlTmWinn, mAdminId, mIDataRow["tmnouser"].ToString(),//会员帐号
                mIDataRow["sysid"].ToString(), mIDataRow["tmDateNo"].ToString(),
                mIDataRow["TmTypeId"].ToString(), mIDataRow["tmno"].ToString(),
                mIDataRow["tmnoMemo"].ToString(),
                mIDataRow["tmje"].ToString(), mIDataRow["TmTypePl"].ToString(),
                mIDataRow["TmTypeFs"].ToString(), mIDataRow["TmTypeFsD"].ToString(), mIDataRow["TmTypeFsC"].ToString(),
                mIDataRow["TmTypeFsB"].ToString(), mIDataRow["TmTypeFsA"].ToString(),
                mIDataRow["IpAddress"].ToString(), mIDataRow["validate"].ToString(),
                mIDataRow["UserLevel"].ToString(), mIDataRow["RateMoney"].ToString(), mIDataRow["randomNo"].ToString(),//目前方案级数
                mIDataRow["UserId"].ToString(), mIDataRow["userDate"].ToString(), mIDataRow["CoNo"].ToString(),
                mIDataRow["PercentNumD"].ToString(), mIDataRow["PercentNumC"].ToString(), mIDataRow["PercentNumB"].ToString(), mIDataRow["PercentNumA"].ToString(), mIDataRow["ChipSupplement"].ToString());

        }
        mIDataSet.Clear();
        mIDataManage = null;
        return true;
    }

    /// <summary>
    /// 派彩普通尾
    /// </summary>
    private bool TmDataButton_Pxlw(string tmClassId)
    {
        // tmlw keeps the last character of each of the seven drawn numbers, so TmZma 23
        // contributes 3, and each nonblank bet part must be one of those tokens.
        OleDbDataAdapter mIDataAdapter = new OleDbDataAdapter("SELECT  sysid, tmDateNo, TmTypeId, tmje, TmTypePl, TmTypePla, TmTypeFs, TmTypeFsD, TmTypeFsC, TmTypeFsB, TmTypeFsA,IpAddress,validate, ManageId, ManageDate, ManageOver, CoNo, TmClassId, TmAwardJsgs, TmAwardJsgsa,tmtypeValue, (right(TmZma,1) + ';' + right(TmZmb,1)  + ';'  + right(TmZmc,1)   + ';'  + right(TmZmd,1)   + ';' + right(TmZme,1)   + ';' + right(TmZmf,1)  + ';' + right(TmZm,1)  + ';' ) as  tmlw, TmZm,TmZmSum, TmZmDa, TmZmXa, TmZmHeda, TmZmSumda, TmZmSumxa, WinState,  tmno,tmnoValue,tmnoMemo,UserId,userDate,PercentNumD,PercentNumC,PercentNumB,PercentNumA,UserLevel,RateMoney,randomNo,tmnouser, ChipSupplement   FROM v_TmWin_Start WHERE cono = @cono and tmClassId = @tmClassId ORDER By TmTypeId, CoNo ", myConnection);
        DataSet mIDataSet = new DataSet();
        mIDataAdapter.SelectCommand.Parameters.AddWithValue("@cono", mCoNo ?? "");
        mIDataAdapter.SelectCommand.Parameters.AddWithValue("@tmClassId", tmClassId);
        mIDataAdapter.SelectCommand.Transaction = mMyTrans;
        mIDataAdapter.Fill(mIDataSet, "v_Win_Star");
        ClsDataManage mIDataManage = new ClsDataManage(mTimeZone);
        mIDataManage.SetMyConnection = myConnection;

        for (int i = 0; i < mIDataSet.Tables["v_Win_Star"].Rows.Count; i++)
        {
            DataRow mIDataRow = mIDataSet.Tables["v_Win_Star"].Rows[i];      //取得某筆資料(資料列)

            string mlTmAwardJsgs = "";
            mlTmAwardJsgs = mIDataRow[mIDataRow["TmAwardJsgs"].ToString()].ToString();
            string muserbz = mIDataRow["tmnoValue"].ToString();//下注内容
            string[] muserlen = muserbz.Split(';');
            bool mlTmWin = true;
            for (int i2 = 0; i2 < muserlen.Length; i2++)//用户码1  and 用户码 2 in 特别码 return true
            {
                if (muserlen[i2].Trim() != "")
                {
                    // Example: drawn numbers ending in 3, 8, 0, 1, 6, 2 and 9 give tokens
                    // 3;8;0;1;6;2;9, so bet 3;6 gives 2 and bet 3;5 gives 1.
                    int mIndex = (new System.Collections.ArrayList(mlTmAwardJsgs.Split(';'))).IndexOf(muserlen[i2].Trim());
                    if (mIndex == -1)//有一个不中则不中
                    {
                        mlTmWin = false;
                        break;
                    }
                }
            }
            byte mlTmWinn = 0;
            if (mlTmWin == true)
            {
                mlTmWinn = 2; //中奖=2
            }
            else
            {
                mlTmWinn = 1;
            }
            mIDataManage.Chip_WinMoney_Insert(mMyTrans, mGameType,
                mlTmWinn, mAdminId, mIDataRow["tmnouser"].ToString(),//会员帐号
                mIDataRow["sysid"].ToString(), mIDataRow["tmDateNo"].ToString(),
                mIDataRow["TmTypeId"].ToString(), mIDataRow["tmno"].ToString(),
                mIDataRow["tmnoMemo"].ToString(),
                mIDataRow["tmje"].ToString(), mIDataRow["TmTypePl"].ToString(),
                mIDataRow["TmTypeFs"].ToString(), mIDataRow["TmTypeFsD"].ToString(), mIDataRow["TmTypeFsC"].ToString(),
                mIDataRow["TmTypeFsB"].ToString(), mIDataRow["TmTypeFsA"].ToString(),
                mIDataRow["IpAddress"].ToString(), mIDataRow["validate"].ToString(),
                mIDataRow["UserLevel"].ToString(), mIDataRow["RateMoney"].ToString(), mIDataRow["randomNo"].ToString(),//目前方案级数
                mIDataRow["UserId"].ToString(), mIDataRow["userDate"].ToString(), mIDataRow["CoNo"].ToString(),
                mIDataRow["PercentNumD"].ToString(), mIDataRow["PercentNumC"].ToString(), mIDataRow["PercentNumB"].ToString(), mIDataRow["PercentNumA"].ToString(), mIDataRow["ChipSupplement"].ToString());

        }
        mIDataSet.Clear();
        mIDataManage = null;
        return true;
    }

    /// <summary>
    /// 派彩与肖彩
    /// </summary>
    private bool TmDataButton_yxPP(string tmClassId)
    {
        // State 2 when any '.'-separated bet part occurs inside the resolved result, otherwise 1;
        // mSB is never set here, so state 0 does not occur.
        OleDbDataAdapter mIDataAdapter = new OleDbDataAdapter("SELECT  sysid, tmDateNo, TmTypeId, tmje, TmTypePl, TmTypePla, TmTypeFs, TmTypeFsD, TmTypeFsC, TmTypeFsB, TmTypeFsA,IpAddress,validate, ManageId, ManageDate, ManageOver, CoNo, TmClassId, TmAwardJsgs, TmAwardJsgsa, (TmZma + ';' + TmZmb + ';'  + TmZmc  + ';'  + TmZmd  + ';' + TmZme  + ';' + TmZmf + ';' + TmZm ) as  TmZmz, TmZm,TmZmSum, TmZmDa, TmZmXa, TmZmHeda, TmZmSumda, TmZmSumxa, WinState,  tmno,tmnoValue,tmnoMemo,UserId,userDate,PercentNumD,PercentNumC,PercentNumB,PercentNumA,UserLevel,RateMoney,randomNo,tmnouser, ChipSupplement   FROM v_TmWin_Start WHERE cono = @cono and tmClassId = @tmClassId ORDER By TmTypeId, CoNo ", myConnection);
        DataSet mIDataSet = new DataSet();
        mIDataAdapter.SelectCommand.Parameters.AddWithValue("@cono", mCoNo ?? "");
        mIDataAdapter.SelectCommand.Parameters.AddWithValue("@tmClassId", tmClassId);
        mIDataAdapter.SelectCommand.Transaction = mMyTrans;
        mIDataAdapter.Fill(mIDataSet, "v_Win_Star");
        ClsDataManage mIDataManage = new ClsDataManage(mTimeZone);
        mIDataManage.SetMyConnection = myConnection;

        for (int i = 0; i < mIDataSet.Tables["v_Win_Star"].Rows.Count; i++)
        {
            DataRow mIDataRow = mIDataSet.Tables["v_Win_Star"].Rows[i];      //取得某筆資料(資料列)

            string mlTmAwardJsgs = "";
            mlTmAwardJsgs = mIDataRow[mIDataRow["TmAwardJsgs"].ToString()].ToString();

            string tmwin = mIDataRow["tmnoValue"].ToString();
            bool mlTmWin = false;
            // Parts are split on '.', not ';', and blank parts are skipped, so an empty bet value
            // finds no hit and gives 1.
            foreach (string strstr in tmwin.Split('.'))
            {
                if (strstr.Trim() != "")
                {
                    if ((mlTmAwardJsgs.IndexOf(strstr.Trim())) != -1)
                    {
                        mlTmWin = true;
                        break;
                    }
                }
            }

            // Stays false in this method, which keeps the later branch to state 0 from being
            // taken.
            bool mSB = false;

            byte mlTmWinn = 0;

            if (mSB == true)
            {
                mlTmWinn = 0;
            }
            else if (mlTmWin == true)
            {
                mlTmWinn = 2;
            }
            else
            {
                mlTmWinn = 1;
            }

            mIDataManage.Chip_WinMoney_Insert(mMyTrans, mGameType,
                mlTmWinn, mAdminId, mIDataRow["tmnouser"].ToString(),//会员帐号
                mIDataRow["sysid"].ToString(), mIDataRow["tmDateNo"].ToString(),
                mIDataRow["TmTypeId"].ToString(), mIDataRow["tmno"].ToString(),
                mIDataRow["tmnoMemo"].ToString(),
                mIDataRow["tmje"].ToString(), mIDataRow["TmTypePl"].ToString(),
                mIDataRow["TmTypeFs"].ToString(), mIDataRow["TmTypeFsD"].ToString(), mIDataRow["TmTypeFsC"].ToString(),
                mIDataRow["TmTypeFsB"].ToString(), mIDataRow["TmTypeFsA"].ToString(),
                mIDataRow["IpAddress"].ToString(), mIDataRow["validate"].ToString(),
                mIDataRow["UserLevel"].ToString(), mIDataRow["RateMoney"].ToString(), mIDataRow["randomNo"].ToString(),//目前方案级数
                mIDataRow["UserId"].ToString(), mIDataRow["userDate"].ToString(), mIDataRow["CoNo"].ToString(),
                mIDataRow["PercentNumD"].ToString(), mIDataRow["PercentNumC"].ToString(), mIDataRow["PercentNumB"].ToString(), mIDataRow["PercentNumA"].ToString(), mIDataRow["ChipSupplement"].ToString());

        }
        mIDataSet.Clear();
        mIDataManage = null;
        return true;
    }

    /// <summary>
    /// 派彩生肖尾数通用
    /// </summary>
    private bool TmDataButton_Wszm(string tmClassId)
    {
        // Uses the same any-part substring rule as TmDataButton_yxPP over the same selected
        // columns, so only states 2 and 1 come out.
        OleDbDataAdapter mIDataAdapter = new OleDbDataAdapter("SELECT  sysid, tmDateNo, TmTypeId, tmje, TmTypePl, TmTypePla, TmTypeFs, TmTypeFsD, TmTypeFsC, TmTypeFsB, TmTypeFsA,IpAddress,validate, ManageId, ManageDate, ManageOver, CoNo, TmClassId, TmAwardJsgs, TmAwardJsgsa, (TmZma + ';' + TmZmb + ';'  + TmZmc  + ';'  + TmZmd  + ';' + TmZme  + ';' + TmZmf + ';' + TmZm ) as  TmZmz, TmZm,TmZmSum, TmZmDa, TmZmXa, TmZmHeda, TmZmSumda, TmZmSumxa, WinState,  tmno,tmnoValue,tmnoMemo,UserId,userDate,PercentNumD,PercentNumC,PercentNumB,PercentNumA,UserLevel,RateMoney,randomNo,tmnouser, ChipSupplement   FROM v_TmWin_Start WHERE cono = @cono and tmClassId = @tmClassId ORDER By TmTypeId, CoNo ", myConnection);
        DataSet mIDataSet = new DataSet();
        mIDataAdapter.SelectCommand.Parameters.AddWithValue("@cono", mCoNo ?? "");
        mIDataAdapter.SelectCommand.Parameters.AddWithValue("@tmClassId", tmClassId);
        mIDataAdapter.SelectCommand.Transaction = mMyTrans;
        mIDataAdapter.Fill(mIDataSet, "v_Win_Star");
        ClsDataManage mIDataManage = new ClsDataManage(mTimeZone);
        mIDataManage.SetMyConnection = myConnection;

        for (int i = 0; i < mIDataSet.Tables["v_Win_Star"].Rows.Count; i++)
        {
            DataRow mIDataRow = mIDataSet.Tables["v_Win_Star"].Rows[i];      //取得某筆資料(資料列)

            string mlTmAwardJsgs = "";
            mlTmAwardJsgs = mIDataRow[mIDataRow["TmAwardJsgs"].ToString()].ToString();

            string tmwin = mIDataRow["tmnoValue"].ToString();
            bool mlTmWin = false;
            // Substring search, so part 1 is found inside 12 or 31 in the result text, and the
            // first part found ends the loop.
            foreach (string strstr in tmwin.Split('.'))
            {
                if (strstr.Trim() != "")
                {
                    if ((mlTmAwardJsgs.IndexOf(strstr.Trim())) != -1)
                    {
                        mlTmWin = true;
                        break;
                    }
                }
            }

            // Never set to true here, so the branch to state 0 below is not taken.
            bool mSB = false;
            byte mlTmWinn = 0;

            if (mSB == true)
            {
                mlTmWinn = 0;
            }
            else if (mlTmWin == true)
            {
                mlTmWinn = 2;
            }
            else
            {
                mlTmWinn = 1;
            }

            mIDataManage.Chip_WinMoney_Insert(mMyTrans, mGameType,
                mlTmWinn, mAdminId, mIDataRow["tmnouser"].ToString(),//会员帐号
                mIDataRow["sysid"].ToString(), mIDataRow["tmDateNo"].ToString(),
                mIDataRow["TmTypeId"].ToString(), mIDataRow["tmno"].ToString(),
                mIDataRow["tmnoMemo"].ToString(),
                mIDataRow["tmje"].ToString(), mIDataRow["TmTypePl"].ToString(),
                mIDataRow["TmTypeFs"].ToString(), mIDataRow["TmTypeFsD"].ToString(), mIDataRow["TmTypeFsC"].ToString(),
                mIDataRow["TmTypeFsB"].ToString(), mIDataRow["TmTypeFsA"].ToString(),
                mIDataRow["IpAddress"].ToString(), mIDataRow["validate"].ToString(),
                mIDataRow["UserLevel"].ToString(), mIDataRow["RateMoney"].ToString(), mIDataRow["randomNo"].ToString(),//目前方案级数
                mIDataRow["UserId"].ToString(), mIDataRow["userDate"].ToString(), mIDataRow["CoNo"].ToString(),
                mIDataRow["PercentNumD"].ToString(), mIDataRow["PercentNumC"].ToString(), mIDataRow["PercentNumB"].ToString(), mIDataRow["PercentNumA"].ToString(), mIDataRow["ChipSupplement"].ToString());

        }
        mIDataSet.Clear();
        mIDataManage = null;
        return true;
    }
    /// <summary>
    /// 派彩特码及正码
    /// </summary>
    private bool TmDataButton_zm(string tmClassId)
    {
        // TmZmz here joins only the six numbers TmZma to TmZmf, without TmZm, and the whole
        // untrimmed bet value is searched for inside the resolved result.
        OleDbDataAdapter mIDataAdapter = new OleDbDataAdapter("SELECT  sysid, tmDateNo, TmTypeId, tmje, TmTypePl, TmTypePla, TmTypeFs, TmTypeFsD, TmTypeFsC, TmTypeFsB, TmTypeFsA,IpAddress,validate, ManageId, ManageDate, ManageOver, CoNo, TmClassId, TmAwardJsgs, TmAwardJsgsa, (TmZma + ';' + TmZmb + ';'  + TmZmc  + ';'  + TmZmd  + ';' + TmZme  + ';' + TmZmf ) as  TmZmz, TmZmSum, TmZmDa, TmZmXa, TmZmHeda, TmZmSumda, TmZmSumxa, WinState,  tmno,tmnoValue,tmnoMemo,UserId,userDate ,PercentNumD,PercentNumC,PercentNumB,PercentNumA,UserLevel,RateMoney,randomNo,tmnouser, ChipSupplement   FROM v_TmWin_Start WHERE cono = @cono and tmClassId = @tmClassId ORDER By TmTypeId, CoNo ", myConnection);
        DataSet mIDataSet = new DataSet();
        mIDataAdapter.SelectCommand.Parameters.AddWithValue("@cono", mCoNo ?? "");
        mIDataAdapter.SelectCommand.Parameters.AddWithValue("@tmClassId", tmClassId);
        mIDataAdapter.SelectCommand.Transaction = mMyTrans;
        mIDataAdapter.Fill(mIDataSet, "v_Win_Star");
        ClsDataManage mIDataManage = new ClsDataManage(mTimeZone);
        mIDataManage.SetMyConnection = myConnection;

        for (int i = 0; i < mIDataSet.Tables["v_Win_Star"].Rows.Count; i++)
        {
            DataRow mIDataRow = mIDataSet.Tables["v_Win_Star"].Rows[i];      //取得某筆資料(資料列)

            string mlTmAwardJsgs = "";
            mlTmAwardJsgs = mIDataRow[mIDataRow["TmAwardJsgs"].ToString()].ToString();
            byte mlTmWin = 0;
            // Example: result 03;11;25;30;41;44 with bet 25 gives 2; bet 1 also gives 2, because
            // it occurs inside 11 and 41.
            if (mlTmAwardJsgs.IndexOf(mIDataRow["tmnoValue"].ToString()) != -1)
            {
                mlTmWin = 2;
            }
            else
            {
                mlTmWin = 1;
            }
            mIDataManage.Chip_WinMoney_Insert(mMyTrans, mGameType,
                mlTmWin, mAdminId, mIDataRow["tmnouser"].ToString(),//会员帐号
                mIDataRow["sysid"].ToString(), mIDataRow["tmDateNo"].ToString(),
                mIDataRow["TmTypeId"].ToString(), mIDataRow["tmno"].ToString(),
                mIDataRow["tmnoMemo"].ToString(),
                mIDataRow["tmje"].ToString(), mIDataRow["TmTypePl"].ToString(),
                mIDataRow["TmTypeFs"].ToString(), mIDataRow["TmTypeFsD"].ToString(), mIDataRow["TmTypeFsC"].ToString(),
                mIDataRow["TmTypeFsB"].ToString(), mIDataRow["TmTypeFsA"].ToString(),
                mIDataRow["IpAddress"].ToString(), mIDataRow["validate"].ToString(),
                mIDataRow["UserLevel"].ToString(), mIDataRow["RateMoney"].ToString(), mIDataRow["randomNo"].ToString(),//目前方案级数
                mIDataRow["UserId"].ToString(), mIDataRow["userDate"].ToString(), mIDataRow["CoNo"].ToString(),
                mIDataRow["PercentNumD"].ToString(), mIDataRow["PercentNumC"].ToString(), mIDataRow["PercentNumB"].ToString(), mIDataRow["PercentNumA"].ToString(), mIDataRow["ChipSupplement"].ToString());

        }
        mIDataSet.Clear();
        mIDataManage = null;
        return true;
    }

    /// <summary>
    /// 派彩单双大小对和余
    /// </summary>
    private bool TmDataButton_12sx(string tmClassId)
    {
        // Selects the drawn numbers and their per-position derived columns so that TmAwardJsgs can
        // name any of them as the result field.
        OleDbDataAdapter mIDataAdapter = new OleDbDataAdapter("SELECT  sysid, tmDateNo, TmTypeId, tmje, TmTypePl, TmTypePla, TmTypeFs, TmTypeFsD, TmTypeFsC, TmTypeFsB, TmTypeFsA,IpAddress,validate, ManageId, ManageDate, ManageOver, CoNo, TmClassId, TmAwardJsgs, TmAwardJsgsa, TmZma, TmZmb, TmZmc, TmZmd, TmZme, TmZmf, TmZm, TmZmSum, TmZmDa, TmZmXa, TmZmHeda, TmZmSumda, TmZmSumxa, WinState, tmno,tmnoValue,tmnoMemo,UserId,userDate,tmzmball +'-'  + TmZmDa as tmzmbbda,  tmzmball +'-'  + TmZmxa as tmzmbbxa,TmZmBall,TmZmProperty,TmzmzsumXA,TmzmzsumDA,  TmZmADa, TmZmAXa, TmZmABall, TmZmAProperty, TmZmBDa, TmZmBXa, TmZmBBall,  TmZmBProperty, TmZmCDa, TmZmCXa, TmZmCBall, TmZmCProperty, TmZmDDa, TmZmDXa, TmZmDBall, TmZmDProperty,TmZmEXa, TmZmEDa,TmZmEBall, TmZmEProperty, TmZmFDa, TmZmFXa,  TmZmFBall, TmZmFProperty ,PercentNumD,PercentNumC,PercentNumB,PercentNumA,UserLevel,RateMoney,randomNo,tmnouser, ChipSupplement   FROM v_TmWin_Start WHERE cono = @cono and tmClassId = @tmClassId ORDER By TmTypeId, CoNo ", myConnection);
        DataSet mIDataSet = new DataSet();
        mIDataAdapter.SelectCommand.Parameters.AddWithValue("@cono", mCoNo ?? "");
        mIDataAdapter.SelectCommand.Parameters.AddWithValue("@tmClassId", tmClassId);
        mIDataAdapter.SelectCommand.Transaction = mMyTrans;
        mIDataAdapter.Fill(mIDataSet, "v_Win_Star");
        ClsDataManage mIDataManage = new ClsDataManage(mTimeZone);
        mIDataManage.SetMyConnection = myConnection;

        for (int i = 0; i < mIDataSet.Tables["v_Win_Star"].Rows.Count; i++)
        {
            DataRow mIDataRow = mIDataSet.Tables["v_Win_Star"].Rows[i];      //取得某筆資料(資料列)

            string mlTmAwardJsgs = "";
            // Unlike the other matchers, the resolved result is trimmed here, and the test below
            // looks for the result inside the bet value, so a bet wins when the result occurs
            // anywhere in it.
            mlTmAwardJsgs = mIDataRow[mIDataRow["TmAwardJsgs"].ToString()].ToString().Trim();

            // Results containing he are decided first and give 0, before any comparison with the
            // bet.
            byte mlTmWin = 0;
            if (mlTmAwardJsgs == "he" || mlTmAwardJsgs.IndexOf("he") != -1)
            {
                mlTmWin = 0;
            }
            else if (mIDataRow["tmnoValue"].ToString().IndexOf(mlTmAwardJsgs) != -1)
            {
                mlTmWin = 2;
            }
            else
            {
                mlTmWin = 1;
            }

            mIDataManage.Chip_WinMoney_Insert(mMyTrans, mGameType,
                mlTmWin, mAdminId, mIDataRow["tmnouser"].ToString(),//会员帐号
                mIDataRow["sysid"].ToString(), mIDataRow["tmDateNo"].ToString(),
                mIDataRow["TmTypeId"].ToString(), mIDataRow["tmno"].ToString(),
                mIDataRow["tmnoMemo"].ToString(),
                mIDataRow["tmje"].ToString(), mIDataRow["TmTypePl"].ToString(),
                mIDataRow["TmTypeFs"].ToString(), mIDataRow["TmTypeFsD"].ToString(), mIDataRow["TmTypeFsC"].ToString(),
                mIDataRow["TmTypeFsB"].ToString(), mIDataRow["TmTypeFsA"].ToString(),
                mIDataRow["IpAddress"].ToString(), mIDataRow["validate"].ToString(),
                mIDataRow["UserLevel"].ToString(), mIDataRow["RateMoney"].ToString(), mIDataRow["randomNo"].ToString(),//目前方案级数
                mIDataRow["UserId"].ToString(), mIDataRow["userDate"].ToString(), mIDataRow["CoNo"].ToString(),
                mIDataRow["PercentNumD"].ToString(), mIDataRow["PercentNumC"].ToString(), mIDataRow["PercentNumB"].ToString(), mIDataRow["PercentNumA"].ToString(), mIDataRow["ChipSupplement"].ToString());

        }
        mIDataSet.Clear();
        mIDataManage = null;
        return true;
    }

    /// <summary>
    /// 手动派彩已测
    /// </summary>
    private bool TmDataButton_(string tmClassId)
    {
        // Generic exact-match matcher for v_TmWin_Start: 0 when the resolved result contains he, 2
        // when it equals tmnoValue exactly, 1 otherwise. It selects the widest column set,
        // including the per-position He columns, so TmAwardJsgs can name any of them.
        OleDbDataAdapter mIDataAdapter = new OleDbDataAdapter("SELECT  sysid, tmDateNo, TmTypeId, tmje, TmTypePl, TmTypePla, TmTypeFs, TmTypeFsD, TmTypeFsC, TmTypeFsB, TmTypeFsA,IpAddress,validate, ManageId, ManageDate, ManageOver, CoNo, TmClassId, TmAwardJsgs, TmAwardJsgsa, TmZma, TmZmb, TmZmc, TmZmd, TmZme, TmZmf, TmZm, TmZmSum, TmZmDa, TmZmXa, TmZmHeda,  TmZmAHe, TmZmBHe,TmZmCHe,TmZmDHe, TmZmEHe,TmZmFHe, TmZmSumda, TmZmSumxa, WinState, tmno,tmnoValue,tmnoMemo,UserId,userDate,tmzmball +'-'  + TmZmDa as tmzmbbda,  tmzmball +'-'  + TmZmxa as tmzmbbxa,TmZmBall,TmZmProperty,TmZmQS,TmzmzsumXA,TmzmzsumDA,  TmZmADa, TmZmAXa, TmZmABall, TmZmAProperty, TmZmBDa, TmZmBXa, TmZmBBall,  TmZmBProperty, TmZmCDa, TmZmCXa, TmZmCBall, TmZmCProperty, TmZmDDa, TmZmDXa, TmZmDBall, TmZmDProperty,TmZmEXa, TmZmEDa,TmZmEBall, TmZmEProperty, TmZmFDa, TmZmFXa,  TmZmFBall, TmZmFProperty , PercentNumD,PercentNumC,PercentNumB,PercentNumA,UserLevel,RateMoney,randomNo,tmnouser, ChipSupplement   FROM v_TmWin_Start WHERE cono = @cono and tmClassId = @tmClassId ORDER By TmTypeId, CoNo ", myConnection);
        DataSet mIDataSet = new DataSet();
        mIDataAdapter.SelectCommand.Parameters.AddWithValue("@cono", mCoNo ?? "");
        mIDataAdapter.SelectCommand.Parameters.AddWithValue("@tmClassId", tmClassId);
        mIDataAdapter.SelectCommand.Transaction = mMyTrans;
        mIDataAdapter.Fill(mIDataSet, "v_Win_Star");
        ClsDataManage mIDataManage = new ClsDataManage(mTimeZone);
        mIDataManage.SetMyConnection = myConnection;

        for (int i = 0; i < mIDataSet.Tables["v_Win_Star"].Rows.Count; i++)
        {
            DataRow mIDataRow = mIDataSet.Tables["v_Win_Star"].Rows[i];      //取得某筆資料(資料列)

            string mlTmAwardJsgs = "";
            // A TmAwardJsgs value naming a column not selected here makes the indexer throw
            // ArgumentException, which aborts and rolls back the whole settlement.
            mlTmAwardJsgs = mIDataRow[mIDataRow["TmAwardJsgs"].ToString()].ToString();

            // Example: a result column holding 17 with tmnoValue 17 gives 2; 07 or 17 followed by
            // a space gives 1, since nothing is trimmed or parsed.
            byte mlTmWin = 0;
            if (mlTmAwardJsgs == "he" || mlTmAwardJsgs.IndexOf("he") != -1)
            {
                mlTmWin = 0;
            }
            else if(mlTmAwardJsgs == mIDataRow["tmnoValue"].ToString())
            {
                mlTmWin = 2;
            }
            else
            {
                mlTmWin = 1;
            }
            
            // Every row is recorded whatever its state, with ChipSupplement passed as the last
            // argument.
            mIDataManage.Chip_WinMoney_Insert(mMyTrans, mGameType,
                mlTmWin, mAdminId, mIDataRow["tmnouser"].ToString(),//会员帐号
                mIDataRow["sysid"].ToString(), mIDataRow["tmDateNo"].ToString(),
                mIDataRow["TmTypeId"].ToString(), mIDataRow["tmno"].ToString(),
                mIDataRow["tmnoMemo"].ToString(),
                mIDataRow["tmje"].ToString(), mIDataRow["TmTypePl"].ToString(),
                mIDataRow["TmTypeFs"].ToString(), mIDataRow["TmTypeFsD"].ToString(), mIDataRow["TmTypeFsC"].ToString(),
                mIDataRow["TmTypeFsB"].ToString(), mIDataRow["TmTypeFsA"].ToString(),
                mIDataRow["IpAddress"].ToString(), mIDataRow["validate"].ToString(),
                mIDataRow["UserLevel"].ToString(), mIDataRow["RateMoney"].ToString(), mIDataRow["randomNo"].ToString(),//目前方案级数
                mIDataRow["UserId"].ToString(), mIDataRow["userDate"].ToString(), mIDataRow["CoNo"].ToString(),
                mIDataRow["PercentNumD"].ToString(), mIDataRow["PercentNumC"].ToString(), mIDataRow["PercentNumB"].ToString(), mIDataRow["PercentNumA"].ToString(), mIDataRow["ChipSupplement"].ToString());

        }
        mIDataSet.Clear();
        mIDataManage = null;
        return true;
    }
}
