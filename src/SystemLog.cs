/*
 * Appends one line per call, made of the message, a tab and the time stamp, to a per-day text file
 * under the given directory. Both the date in the file name and the time stamp are taken from UTC
 * shifted by the given zone. Any failure, including a bad zone string, is swallowed, so logging
 * never throws to its caller.
 */
using System;
using System.IO;
using System.Web.UI;


/// <summary>
/// 系统日志写入
/// </summary>
public class SystemLog
{
    public SystemLog()
    {
    }

    /// <summary>
    /// 返回事件日志
    /// </summary>
    /// <param name="vDataPath"></param>
    /// <param name="vTimeZone"></param>
    /// <param name="vMessage"></param>
    public static void EventLogAdd(string vDataPath, string vTimeZone, string vMessage)
    {
        try
        {
            DateTime vNowTimeZone;
            // The day follows the shifted clock: at 17:00 UTC with zone +8, the line goes into the
            // next day's file.
            vNowTimeZone = ClsGetNow.GetNowTimeZone(vTimeZone);

            string FileName = vDataPath + @"\EventLog" + vNowTimeZone.ToString("yyyy-MM-dd") + ".txt";
            //写入日志文件
            FileStream vFS = File.Open(FileName, FileMode.Append, FileAccess.Write);
            //写入开始   
            StreamWriter vSW = new StreamWriter(vFS);
            //写入事件日志信息 
            vSW.WriteLine("{0}{1}{2}", vMessage, '\t', vNowTimeZone.ToString("yyyy-MM-dd HH:mm:ss"));

            vSW.Close();
            vSW.Dispose();
            vFS.Close();
            vFS.Dispose();
        }
        catch (Exception)
        {

        }
    }

    /// <summary>
    /// 返回系统错误日志
    /// </summary>
    /// <param name="vDataPath"></param>
    /// <param name="vTimeZone"></param>
    /// <param name="vMessage"></param>
    public static void ErrorLogAdd(string vDataPath, string vTimeZone, string vMessage)
    {
        try
        {
            DateTime vNowTimeZone;
            vNowTimeZone = ClsGetNow.GetNowTimeZone(vTimeZone);

            // Same line format and day rule as EventLogAdd, only in the ErrorLog file.
            string FileName = vDataPath + @"\ErrorLog" + vNowTimeZone.ToString("yyyy-MM-dd") + ".txt";
            //写入日志文件
            FileStream vFS = File.Open(FileName, FileMode.Append, FileAccess.Write);
            //写入开始   
            StreamWriter vSW = new StreamWriter(vFS);
            //写入事件日志信息 
            vSW.WriteLine("{0}{1}{2}", vMessage, '\t', vNowTimeZone.ToString("yyyy-MM-dd HH:mm:ss"));

            vSW.Close();
            vSW.Dispose();
            vFS.Close();
            vFS.Dispose();
        }
        catch (Exception)
        {

        }
    }

}
