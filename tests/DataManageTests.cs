extern alias backend;
using System.Data.Common;
using Xunit;
using OleDb = backend::System.Data.OleDb;

/// <summary>ClsDataManage's data access through the OleDb stand-in, on Jet's SQL (JOBS.md 11).</summary>
public class DataManageTests
{
    private static ClsDataManage Open(string vName)
    {
        ClsDataManage vDataManage = new ClsDataManage("+8");
        vDataManage.SqlConn = TestSupport.NewDatabase(vName);
        vDataManage.load();
        return vDataManage;
    }

    [Fact]
    public void Parameters_AreBoundInTheOrderAdded_NotByName()
    {
        ClsDataManage vDataManage = Open("parameters");
        OleDb.OleDbCommand vCommand = new OleDb.OleDbCommand("SELECT @Second + '-' + ? FROM CoSystem WHERE CoNo = @CoNo", vDataManage.SetMyConnection);
        vCommand.Parameters.AddWithValue("@First", "a");
        vCommand.Parameters.AddWithValue("@Second", "b");
        vCommand.Parameters.AddWithValue("@CoNo", "C01");
        Assert.Equal("a-b", vCommand.ExecuteScalar());
        vDataManage.Unload();
    }

    [Fact]
    public void JetSql_JoinsStrings_AndRunsJetFunctions()
    {
        ClsDataManage vDataManage = Open("jetsql");
        Assert.Equal("Demo Lottery;Demo", vDataManage.ExecuteData_Scalar("SELECT CoName + ';' + CoNameCaption FROM CoSystem"));
        Assert.Equal("4", vDataManage.ExecuteData_Scalar("SELECT 1 + 3"));
        // Str puts a space before a number that is not negative; Val reads the leading number.
        Assert.Equal(" 12|-3", vDataManage.ExecuteData_Scalar("SELECT str(val('7x') + val(' 5')) + '|' + str(-3)"));
        Assert.Equal("2", vDataManage.ExecuteData_Scalar("SELECT right( str(val('7') + val('5')),1)"));
        Assert.Equal("2026-01-01 19:57:00", vDataManage.ExecuteData_Scalar("SELECT DateAdd('n',-3, tmwinend) FROM D3NoWin"));
        Assert.Equal("1", vDataManage.ExecuteData_Scalar("SELECT count(1) FROM CoSystem WHERE (ExclusiveModeUse = 1) = true"));
        vDataManage.Unload();
    }

    [Fact]
    public void Transaction_RolledBack_LeavesNoChange()
    {
        ClsDataManage vDataManage = Open("rollback");
        vDataManage.TransactionBegin();
        Assert.Equal(1, vDataManage.ExecuteDataUpdate("UPDATE CoSystem SET CoName = 'Changed'"));
        Assert.Equal("Changed", vDataManage.ExecuteData_Scalar("SELECT CoName FROM CoSystem"));
        vDataManage.TransactionRollback();
        vDataManage.TransactionDispose();
        vDataManage.Transaction = null;
        Assert.Equal("Demo Lottery", vDataManage.ExecuteData_Scalar("SELECT CoName FROM CoSystem"));
        vDataManage.Unload();
    }

    [Fact]
    public void SqlError_ArrivesAsOleDbException()
    {
        ClsDataManage vDataManage = Open("error");
        DbException vError = Assert.ThrowsAny<DbException>(() => vDataManage.ExecuteDataInsert("INSERT INTO NoSuchTable VALUES (1)"));
        Assert.IsType<OleDb.OleDbException>(vError);
        vDataManage.Unload();
    }
}
