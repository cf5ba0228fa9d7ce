/*
 * Checks that Compact returns true, overwrites a file already at the destination, and writes a
 * copy that opens and still holds the seeded company name.
 */
using System.IO;
using Xunit;

/// <summary>The data file: compact through JRO.</summary>
public class AccessManageTests
{
    [Fact]
    public void Compact_WritesACopyThatOpens_ReplacingAnOldOne()
    {
        string vSource = TestSupport.NewDatabase("compact");
        string vDestFile = Path.Combine(TestSupport.Temp, "db", "compact-copy.mdb");
        File.WriteAllText(vDestFile, "left over");

        Assert.True(new ClsAccessManage().Compact(vSource, "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + vDestFile, vDestFile));

        ClsDataManage vDataManage = TestSupport.OpenDataManage("Data Source=" + vDestFile);
        Assert.Equal("Demo Lottery", vDataManage.ExecuteData_Scalar("SELECT CoName FROM CoSystem"));
        vDataManage.Unload();
    }
}
