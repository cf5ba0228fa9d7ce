/*
 * Works out whether a game for one CoNo is waiting to start, playing or stopped, by reading its
 * start and end times from that game's table and comparing them with the current time in the given
 * zone. RefreshSessionStop runs the query on a connection that the caller owns and must already
 * have opened, writes the state and WinState into the page's Session, and returns the state.
 * RefreshSessionStop_ClassId picks the end-time column and game type from a class id and then
 * calls it.
 */
using System;

using System.Data.SqlClient;
using System.Data.OleDb;

/// <summary>
/// 为判断显示起停盘界面公用
/// </summary>
public class ClsPlayStop
{
    OleDbConnection myConnection;


    public ClsPlayStop()
    {
    }

    //============================================================
    //判断起停盘标识刷新Session值
    /// <summary>
    /// 判断起停盘标识刷新Session值
    /// </summary>
    /// <param name="vPage"></param>
    /// <param name="vCoNo"></param>
    /// <param name="vTimeZone"></param>
    /// <param name="vmyConnection"></param>
    /// <param name="vEndTimeName"></param>
    /// <param name="vGameType"></param>
    /// <returns></returns>
    public string RefreshSessionStop(System.Web.UI.Page vPage,string vCoNo, string vTimeZone, OleDbConnection vmyConnection, string vEndTimeName, string vGameType)
    {
        OleDbCommand myCommand = new OleDbCommand();
        myCommand.Connection = vmyConnection;

        switch (vGameType.ToUpper())
        {
            case "TM":
                // vEndTimeName is pasted in as a column name and aliased to tmwinend, which lets
                // one query read either end column; an unknown game type leaves CommandText unset,
                // so ExecuteReader throws.
                myCommand.CommandText
                    = "SELECT SysId,  WinState,tmwinstart, " + vEndTimeName + " as tmwinend  FROM tmnowin where CoNo = ?";
                break;
            case "TMZM":
                myCommand.CommandText
                    = "SELECT SysId,  WinState,tmwinstart, " + vEndTimeName + " as tmwinend  FROM tmnowin where CoNo = ?";
                break;
            case "D3":
                myCommand.CommandText
                    = "SELECT SysId,  WinState,tmwinstart, " + vEndTimeName + " as tmwinend  FROM d3nowin where CoNo = ?";
                break;
            case "P3":
                myCommand.CommandText
                    = "SELECT SysId,  WinState,tmwinstart, " + vEndTimeName + " as tmwinend  FROM p3nowin where CoNo = ?";
                break;
            default:
                break;
        }
        // OleDb binds ? placeholders by position, so the name given here does not matter; a null
        // CoNo is sent as DBNull.
        myCommand.Parameters.AddWithValue("@CoNo", (object)vCoNo ?? DBNull.Value);


        OleDbDataReader dr = myCommand.ExecuteReader();

        string vStopResult = "";
        string vWinState = "";

        // Each row overwrites the result, so the last row wins; with no rows, both the result and
        // WinState stay empty strings.
        while (dr.Read())
        {
            //取得字比大小
            string vst = dr["tmwinstart"].ToString();

            //取得字比大小
            string vend = dr["tmwinend"].ToString();

            vWinState = dr["WinState"].ToString();

            //取得时区时间
            DateTime vNowTimeZone = ClsGetNow.GetNowTimeZone(vTimeZone);

            // Start and end are parsed with the current culture. With start 20:00 and end 21:30, a
            // time of 19:59 gives wait, 21:30 gives stop, and anything between gives play.
            if (DateTime.Compare(vNowTimeZone, DateTime.Parse(vst)) < 0)
            {
                vStopResult = "wait";

            }
            else if (DateTime.Compare(vNowTimeZone, DateTime.Parse(vend)) >= 0)
            {
                vStopResult = "stop";
            }
            else
            {
                vStopResult = "play";
            }

        }
        dr.Close();
        dr.Dispose();

        // Unlike the query switch, this one is case-sensitive: "TMzm" from
        // RefreshSessionStop_ClassId is upper-cased to TMZM for the query, but must be spelled
        // exactly TMzm here to reach TmStop_ZM.
        switch (vGameType)
        {
            case "TM":
                vPage.Session["TmStop"] = vStopResult;
                break;
            case "TMzm":
                vPage.Session["TmStop_ZM"] = vStopResult;
                break;
            case "D3":
                vPage.Session["D3Stop"] = vStopResult;
                break;

            case "P3":
                vPage.Session["P3Stop"] = vStopResult;
                break;

            default:
                break;
        }

        // The key uses the game type as passed, e.g. TMzmWinState.
        vPage.Session[vGameType + "WinState"] = vWinState;

        return vStopResult;
    }

    public string RefreshSessionStop_ClassId(System.Web.UI.Page vPage, string vCoNo, string vTimeZone, OleDbConnection vmyConnection, string vGameType,
        string vClassId)
    {
        string vStopResult = "";
        switch (vGameType)
        {
            case "TM":
                //正码
                if ("05.06.07.08.09.10.11.12.13.16.17.18.19.24.26.27.28.29.30.31.42.35.38.39.43.44.45.46.47.48".IndexOf(vClassId) != -1)
                {
                    vStopResult = RefreshSessionStop(vPage, vCoNo, vTimeZone, vmyConnection, "tmwinzmend", "TMzm");
                }
                else
                {
                    vStopResult = RefreshSessionStop(vPage, vCoNo, vTimeZone, vmyConnection, "tmwinend", "TM");
                }
                break;

            case "D3":
                vStopResult = RefreshSessionStop(vPage, vCoNo, vTimeZone, vmyConnection, "tmwinend", "D3");
                break;

            case "P3":
                vStopResult = RefreshSessionStop(vPage, vCoNo, vTimeZone, vmyConnection, "tmwinend", "P3");
                break;

            default:
                break;
        }

        return vStopResult;
    }

}
