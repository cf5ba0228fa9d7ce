/*
 * Reads each company's auto-draw flags and settles one company's current draw for one game. The
 * caller must open the shared OleDb connection with load before the other methods and release it
 * with Unload afterwards. GetWinPlay reads the draw row and acts only once betting has closed and
 * no payout is recorded. For D3 and P3, when no winning numbers are stored yet, it takes them from
 * a configured web page and saves them if the issue number matches. It then passes the same open
 * connection to ClsTmWinMoneyCompute for the payout. Failures inside GetWinPlay are written to the
 * event log, not thrown.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.IO;
using System.Web.Configuration;

/// <summary>
/// 自动开奖: 游戏机台信息与定时开奖
/// </summary>
public class SystemItemClass
{
    /// <summary>
    /// 自动开奖记入派彩的管理员ID
    /// </summary>
    public const string AutoAdminId = "auto";

    /// <summary>
    /// Connection  mySqlConnection
    /// </summary>
    private System.Data.OleDb.OleDbConnection myConnection;
    // SqlConnection 屬性值
    private string mMySqlConn;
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
    /// 開啟　mySqlConnection　連線
    /// </summary>
    public void load()
    {
        // Until load runs, myConnection is null, so every other method, Unload included, needs
        // load to have been called first.
        myConnection = new OleDbConnection(SqlConn);
        myConnection.Open();
    }
    /// <summary>
    /// 關閉　mySqlConnection　連線
    /// </summary>
    public void Unload()
    {
        myConnection.Close();
        myConnection.Dispose();
    }

    /// <summary>
    /// 游戏机台: 每个公司一行 [CoNo, Tm, D3, P3], "1" 为该游戏自动开奖
    /// </summary>
    public string[,] GetCoNoInfo()
    {
        DataTable vDataTable = new DataTable();
        // The column order fixes the array layout: index 0 is CoNo, and indexes 1 to 3 are the Tm,
        // D3 and P3 flags.
        OleDbDataAdapter vDA = new OleDbDataAdapter("SELECT CoNo, TmAutoWin, D3AutoWin, P3AutoWin FROM CoSystem ORDER BY CoNo", myConnection);
        vDA.Fill(vDataTable);

        // An empty CoSystem table gives a 0-by-4 array, so callers looping over the rows simply do
        // nothing.
        string[,] vCoNoInfo = new string[vDataTable.Rows.Count, 4];
        for (int i = 0; i < vDataTable.Rows.Count; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                // A NULL column arrives as DBNull, whose ToString is the empty string, so an unset
                // flag reads as "" rather than "1".
                vCoNoInfo[i, j] = vDataTable.Rows[i][j].ToString();
            }
        }
        return vCoNoInfo;
    }

    /// <summary>
    /// 自动开奖: 当期投注结束后, D3/P3 从开奖网页取号码存入, 号码已存则派彩
    /// </summary>
    /// <param name="vCoNo">公司代码</param>
    /// <param name="vGameType">Tm, D3, P3</param>
    /// <param name="vFlag">公司该游戏的自动开奖标识</param>
    public void GetWinPlay(string vCoNo, string vGameType, string vFlag)
    {
        string vTimeZone = WebConfigurationManager.AppSettings["TimeZone"];
        DbConnectionStringBuilder vConnString = new DbConnectionStringBuilder();
        vConnString.ConnectionString = SqlConn;
        // The log goes to the folder that holds the data file. This line runs before the try, so a
        // connection string without Data Source throws out of the method instead of being logged.
        string vDataPath = Path.GetDirectoryName(vConnString["Data Source"].ToString());
        try
        {
            // The table name is built from the game type: "Tm" reads TmNoWin and "D3" reads
            // D3NoWin. Only the first row for the company is used.
            OleDbCommand vSqlCom = new OleDbCommand("SELECT TmWinNo, tmwinend, WinState, TmZma FROM " + vGameType + "NoWin WHERE CoNo = @CoNo", myConnection);
            vSqlCom.Parameters.AddWithValue("@CoNo", vCoNo);
            OleDbDataReader vSqlReader = vSqlCom.ExecuteReader();
            if (!vSqlReader.Read())
            {
                vSqlReader.Close();
                return;
            }
            string vTmWinNo = vSqlReader["TmWinNo"].ToString();
            // An empty or malformed end time makes Parse throw, and the catch below logs it.
            DateTime vWinEnd = DateTime.Parse(vSqlReader["tmwinend"].ToString());
            string vWinState = vSqlReader["WinState"].ToString();
            // An empty first number means no winning numbers have been stored for this issue yet.
            bool vNumberStored = vSqlReader["TmZma"].ToString() != "";
            vSqlReader.Close();

            //投注中, 或已派彩
            if (DateTime.Compare(ClsGetNow.GetNowTimeZone(vTimeZone), vWinEnd) < 0 || vWinState == "2")
            {
                return;
            }

            if (!vNumberStored)
            {
                //六合彩号码由管理员输入
                if (vGameType == "Tm")
                {
                    return;
                }

                string vHttpError = "";
                ClsHttpWebGet vHttpWebGet = new ClsHttpWebGet();
                // The error callback is the only failure signal here: any non-empty text stops
                // this run after logging.
                string vHtml = vHttpWebGet.OpenHttp_Get_Sync(WebConfigurationManager.AppSettings[vGameType + "WinUrl"], null, delegate(string vErrorInfo) { vHttpError = vErrorInfo; });
                if (vHttpError != "")
                {
                    SystemLog.EventLogAdd(vDataPath, vTimeZone, "开奖网页读取失败:" + vGameType + "-" + vHttpError);
                    return;
                }

                // "期号,a b c"
                ClsHtmlRead vHtmlRead = new ClsHtmlRead();
                string vWinResult = vGameType == "D3" ? vHtmlRead.GetHtmlNodeValue_d3(vHtml) : vHtmlRead.GetHtmlNodeValue_p3(vHtml);
                // A result of "123,4 5 6" splits into issue "123" and numbers 4, 5 and 6. A result
                // without a comma, or with fewer than three numbers, throws, and the catch logs
                // it.
                string[] vNumber = vWinResult.Split(',')[1].Split(' ');
                // If the page still shows a different issue, nothing is stored, and a later run
                // tries again.
                if (vWinResult.Split(',')[0].Trim() != vTmWinNo)
                {
                    return;
                }

                // The numbers are saved before the payout, so a payout failure on this run still
                // finds vNumberStored true on the next run.
                OleDbCommand vUpdateCom = new OleDbCommand("UPDATE " + vGameType + "NoWin SET TmZma = @TmZma, TmZmb = @TmZmb, TmZmc = @TmZmc WHERE CoNo = @CoNo", myConnection);
                vUpdateCom.Parameters.AddWithValue("@TmZma", vNumber[0].Trim());
                vUpdateCom.Parameters.AddWithValue("@TmZmb", vNumber[1].Trim());
                vUpdateCom.Parameters.AddWithValue("@TmZmc", vNumber[2].Trim());
                vUpdateCom.Parameters.AddWithValue("@CoNo", vCoNo);
                vUpdateCom.ExecuteNonQuery();
            }

            //派彩
            ClsTmWinMoneyCompute vWinMoneyCompute = new ClsTmWinMoneyCompute();
            vWinMoneyCompute.TimeZone = vTimeZone;
            vWinMoneyCompute.SetMyConnection = myConnection;
            vWinMoneyCompute.CoNo = vCoNo;
            vWinMoneyCompute.TmWinNo = vTmWinNo;
            vWinMoneyCompute.GameType = vGameType;
            vWinMoneyCompute.AdminId = AutoAdminId;
            vWinMoneyCompute.WinMoney_Compute();
            SystemLog.EventLogAdd(vDataPath, vTimeZone, "自动开奖派彩完成:" + vCoNo + "-" + vGameType + "-" + vTmWinNo);
        }
        catch (Exception e)
        {
            // The error is only logged, so the caller's loop over companies and games carries on.
            SystemLog.EventLogAdd(vDataPath, vTimeZone, "Error:自动开奖 " + vCoNo + "-" + vGameType + "-" + e.Message);
        }
    }
}
