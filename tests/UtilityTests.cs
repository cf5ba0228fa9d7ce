/*
 * Exercises the program's file, XML, logging and clock helpers against real files, with a fresh
 * folder for each test. Each test builds its inputs and calls the helper. It then reads the result
 * back through the file system, a DataSet or the clock itself, so the checks hold whatever the
 * helper does inside. Time checks compare against values read just before or after the call and
 * allow a small window.
 */
using System;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

/// <summary>Files, XML, logs and time.</summary>
public class UtilityTests
{
    /// <summary>
    /// Deletes any folder left by an earlier run so each test starts empty, then returns the
    /// folder's full path.
    /// </summary>
    private static string NewDir(string vName)
    {
        string vDir = Path.Combine(TestSupport.Temp, vName);
        if (Directory.Exists(vDir))
        {
            Directory.Delete(vDir, true);
        }
        Directory.CreateDirectory(vDir);
        return vDir;
    }

    [Fact]
    public void FildDelete_RemovesTheFile_AndAnAbsentOneIsFine()
    {
        string vFile = Path.Combine(NewDir("delete"), "old.mdb");
        File.WriteAllText(vFile, "x");
        ClsAccessManage vAccess = new ClsAccessManage();
        // A file that is already gone also counts as success, so the second call below must still
        // return true.
        Assert.True(vAccess.FildDelete(vFile));
        Assert.False(File.Exists(vFile));
        Assert.True(vAccess.FildDelete(vFile));
    }

    [Fact]
    public void XmlRead_FindsANestedNode_MissingGivesEmpty_IllFormedThrows()
    {
        ClsXmlRead vRead = new ClsXmlRead();
        const string vXml = "<root><head><period>2026001</period></head><draw><Numbers>4 0 7</Numbers></draw></root>";
        Assert.Equal("2026001", vRead.GetXmlNodeValue(vXml, "period"));
        Assert.Equal("", vRead.GetXmlNodeValue(vXml, "missing"));
        // Assert.Throws matches exactly Exception and not a subclass, so a more specific exception
        // type would fail this check.
        Assert.Throws<Exception>(() => vRead.GetXmlNodeValue("<root><period>", "period"));
        // After an empty first child, beside a comment, under a later child; the case kept.
        Assert.Equal("2026001", vRead.GetXmlNodeValue("<root><head/><period>2026001</period></root>", "period"));
        Assert.Equal("2026001", vRead.GetXmlNodeValue("<root><!-- draw --><period>2026001</period></root>", "period"));
        Assert.Equal("Demo", vRead.GetXmlNodeValue("<root><head><x/></head><co><name>Demo</name></co></root>", "name"));
    }

    [Fact]
    public void XmlWrite_EachOverload_ReadsBack()
    {
        string vDir = NewDir("xmlwrite");
        DataSet vDataSet = new DataSet("Draws");
        DataTable vTable = vDataSet.Tables.Add("Draw");
        vTable.Columns.Add("Period", typeof(long));
        vTable.Columns.Add("Numbers", typeof(string));
        vTable.Rows.Add(2026001L, "4 0 7");
        ClsXmlWrite vWrite = new ClsXmlWrite();

        vWrite.ExportDTToXml(vDataSet, Path.Combine(vDir, "plain.xml"));
        // Even with false passed, this file must read back with the long column type checked
        // below.
        vWrite.ExportDTToXml(vDataSet, Path.Combine(vDir, "schema.xml"), false);
        vWrite.ExportDTToXml(vTable, Path.Combine(vDir, "table.xml"));
        // Exported again to the same file: it holds the table once.
        vWrite.ExportDTToXml(vTable, Path.Combine(vDir, "table.xml"));

        DataSet vRead = new DataSet();
        vRead.ReadXml(Path.Combine(vDir, "plain.xml"));
        Assert.Equal("4 0 7", vRead.Tables["Draw"].Rows[0]["Numbers"]);
        // Without a schema, ReadXml infers every column as string, so the plain export loses the
        // long type of Period.
        Assert.Equal(typeof(string), vRead.Tables["Draw"].Columns["Period"].DataType);
        // The schema is written whatever the flag says, so the types come back.
        vRead = new DataSet();
        vRead.ReadXml(Path.Combine(vDir, "schema.xml"), XmlReadMode.ReadSchema);
        Assert.Equal(2026001L, vRead.Tables["Draw"].Rows[0]["Period"]);
        vRead = new DataSet();
        vRead.ReadXml(Path.Combine(vDir, "table.xml"));
        Assert.Equal("2026001", vRead.Tables["Draw"].Rows[0]["Period"]);
        // A single row shows that the second export replaced the file rather than appending to it.
        Assert.Single(vRead.Tables["Draw"].Rows);
    }

    [Fact]
    public void Logs_OneFilePerDayInTheZone_EventAndError()
    {
        string vDir = NewDir("logs");
        SystemLog.EventLogAdd(vDir, "+8", "应用程序开始!");
        SystemLog.EventLogAdd(vDir, "+8", "定时启动");
        SystemLog.ErrorLogAdd(vDir, "-10", "Error:x");
        // Log file names use the date in the given zone, so the +8 and -10 logs can land in files
        // named for different days.
        string vDay = ClsGetNow.GetNowTimeZone("+8").ToString("yyyy-MM-dd");
        string[] vEvents = File.ReadAllLines(Path.Combine(vDir, "EventLog" + vDay + ".txt"));
        Assert.Equal(2, vEvents.Length);
        // Each entry is the message, a tab, then the zone's date and time to the second.
        Assert.Matches("^应用程序开始!\t" + vDay + @" \d\d:\d\d:\d\d$", vEvents[0]);
        Assert.StartsWith("Error:x\t" + ClsGetNow.GetNowTimeZone("-10").ToString("yyyy-MM-dd"),
            File.ReadAllText(Path.Combine(vDir, "ErrorLog" + ClsGetNow.GetNowTimeZone("-10").ToString("yyyy-MM-dd") + ".txt")));
    }

    [Fact]
    public void Time_InTheZone_Elapsed_AndTheHexStamps()
    {
        // The zone string gives an offset in hours from UTC, and one second either way absorbs the
        // time between the two clock reads.
        Assert.InRange((ClsGetNow.GetNowTimeZone("+8") - DateTime.UtcNow.AddHours(8)).TotalSeconds, -1, 1);
        Assert.InRange((ClsGetNow.GetNowTimeZone("-5") - DateTime.UtcNow.AddHours(-5)).TotalSeconds, -1, 1);
        // A fractional offset such as 5.5 throws FormatException.
        Assert.Throws<FormatException>(() => ClsGetNow.GetNowTimeZone("5.5"));

        ClsGetNow vNow = new ClsGetNow("+8");
        // Another instance in another zone leaves the first one's elapsed time as it is.
        new ClsGetNow("-5");
        Thread.Sleep(200);
        // Sleeping 200 ms must show at least 150 ms elapsed, and the upper bound leaves room for a
        // slow machine.
        Assert.InRange(vNow.GetUseingTimeMs(), 150, 5000);

        // A random hex digit, then the milliseconds since the zone's midnight in hex.
        string vToday = ClsGetNow.GetTodayRandomHex("+8");
        Assert.Matches("^[0-9a-e][0-9a-f]+$", vToday);
        // Dividing ticks by 10000 gives milliseconds. The bounds are read after the stamp, so the
        // upper one is never smaller, and the 2000 ms lower margin covers the delay.
        Assert.InRange(Convert.ToInt64(vToday.Substring(1), 16), ClsGetNow.GetTimeTicksHex("+8") / 10000 - 2000, ClsGetNow.GetTimeTicksHex("+8") / 10000);
        // The milliseconds since year 1 less 2000 years in hex, then a random hex digit.
        string vNowHex = ClsGetNow.GetNowTimeRandomHex("+8");
        Assert.Matches("^[0-9a-f]+[0-9a-e]$", vNowHex);
        // The last character is the random digit, so it is dropped before the rest is parsed as
        // hex.
        Assert.InRange(Convert.ToInt64(vNowHex.Substring(0, vNowHex.Length - 1), 16), ClsGetNow.GetNowTimeTicksHex("+8") / 10000 - 2000, ClsGetNow.GetNowTimeTicksHex("+8") / 10000);
    }
}
