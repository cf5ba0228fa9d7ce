/*
 * Gives the current time shifted from UTC by a whole-hour offset string, and derives elapsed-time
 * and hex time-stamp values from it. An instance records the shifted time once in its constructor,
 * and GetUseingTime and its Ticks and millisecond variants measure from that stored point. The
 * static helpers all go through GetNowTimeZone, which parses the offset, so any offset string that
 * is not a plain integer makes them throw.
 */
using System;

/// <summary>
/// 取时区
/// </summary>
public class ClsGetNow
{
	public ClsGetNow()
	{
        // The field initializer has already set mTimeZone to +8 by this point, so a default
        // instance starts from UTC plus eight hours.
        mNowTimeZone = GetNowTimeZone(mTimeZone);
	}

    public ClsGetNow(string vTimeZone)
    {
        mTimeZone = vTimeZone;
        mNowTimeZone = GetNowTimeZone(mTimeZone);
    }


    /// <summary>
    /// 时区, 每个实例各自的设定
    /// </summary>
    private string mTimeZone = "+8"; 
    public string TimeZone
    {
        get { return mTimeZone; }
        set { mTimeZone = value; }
    }

    private DateTime mNowTimeZone; 
    public DateTime NowTimeZone
    {
        get { return mNowTimeZone; }
        set { mNowTimeZone = value; }
    }

    /// <summary>
    /// Both ends of the span use mTimeZone, so if TimeZone is changed after construction,
    /// NowTimeZone has to be set as well for the result to stay elapsed time only.
    /// </summary>
    public TimeSpan GetUseingTime()
    {
        DateTime vNowTimeZone;
        vNowTimeZone = GetNowTimeZone(mTimeZone);

        TimeSpan vConvertSpan = vNowTimeZone.Subtract(mNowTimeZone);

        return vConvertSpan;
    }

    public long GetUseingTimeLong()
    {
        return GetUseingTime().Ticks;
    }

    //获得时差毫秒
    public long GetUseingTimeMs()
    {
        // The cast truncates toward zero, so 1.2345 seconds gives 1234.
        return (long)(GetUseingTime().TotalSeconds * 1000);
    }



    /// <summary>
    /// 查询时区时间
    /// </summary>
    /// <param name="vTimeZone"></param>
    /// <returns></returns>
    public static DateTime GetNowTimeZone(string vTimeZone)
    {
        // Only whole hours are accepted: "+8" parses to 8 and "-5" to -5, while "5.5" or an empty
        // string throws FormatException.
        int vHours = System.Int32.Parse(vTimeZone);

        System.TimeSpan vSpan = new TimeSpan(vHours, 0, 0);

        DateTime vNowTimeZone;
        vNowTimeZone = DateTime.UtcNow.Add(vSpan);

        return vNowTimeZone;
    }

    /// <summary>
    /// 查询时区时间
    /// </summary>
    /// <param name="vTimeZone"></param>
    /// <returns></returns>
    public static long GetTimeTicksHex(string vTimeZone)
    {
        DateTime vNowTimeZone;
        vNowTimeZone = GetNowTimeZone(vTimeZone);

        // These are ticks since midnight of the shifted day, so 13:00 gives 468,000,000,000 ticks.
        return vNowTimeZone.TimeOfDay.Ticks;
    }

    public static long GetNowTimeTicksHex(string vTimeZone)
    {
        DateTime vNowTimeZone;
        vNowTimeZone = GetNowTimeZone(vTimeZone);

        DateTime vYear2000Time;
        // Drops 2000 years so the year keeps only its last part, e.g. 2025 becomes 25; a year of
        // 2000 or earlier would fall outside DateTime's range and throw.
        vYear2000Time = vNowTimeZone.AddYears(-2000);

        return vYear2000Time.Ticks;
    }

    /// <summary>
    /// 获得今天今时16进制
    /// </summary>
    /// <param name="vTimeZone"></param>
    /// <returns></returns>
    public static string GetTodayRandomHex(string vTimeZone)
    {
        Random rnd = new Random();
        int rndResult;
        // Next(15) yields 0 to 14, so this is a single hex digit from 0 to e.
        rndResult = rnd.Next(15);

        // Dividing by 10,000 turns ticks into milliseconds since midnight, so 13:00 gives
        // 46,800,000, hex 2ca1c80; the hex text is not zero padded, so its length varies up to
        // seven digits.
        long vTicksHex = GetTimeTicksHex(vTimeZone) / 10000;

        return Convert.ToString(rndResult, 16) + Convert.ToString(vTicksHex, 16);
    }

    /// <summary>
    /// 获得今天[年-2000]+今时16进制
    /// </summary>
    /// <param name="vTimeZone"></param>
    /// <returns></returns>
    public static string GetNowTimeRandomHex(string vTimeZone)
    {
        Random rnd = new Random();
        int rndResult;
        rndResult = rnd.Next(15);

        long vTicksHex = GetNowTimeTicksHex(vTimeZone) / 10000;
        
        // Here the random digit comes last, after the milliseconds counted from the start of
        // DateTime's range to the year-shifted time.
        return Convert.ToString(vTicksHex, 16) + Convert.ToString(rndResult, 16); 
    }
}
