/*
 * Exercises ClsDataManage's connection, reads, writes and transactions on Jet-style SQL through
 * the System.Data.OleDb types reached by the backend extern alias. The alias lets the tests name
 * the exact types ClsDataManage hands out: its connection, its data reader and its exception.
 * Every test gets its own seeded database and unloads it at the end. The read test works on the 21
 * D3Class rows of company C01, ordered by TmClassId.
 */
extern alias backend;
using System.Data;
using System.Data.Common;
using System.Linq;
using Xunit;
using OleDb = backend::System.Data.OleDb;

/// <summary>ClsDataManage's data access through the OleDb stand-in, on Jet's SQL.</summary>
public class DataManageTests
{
    [Fact]
    public void Parameters_AreBoundInTheOrderAdded_NotByName()
    {
        ClsDataManage vDataManage = TestSupport.NewDataManage("parameters");
        // The SQL holds two named markers and one ?, and the values are added in a different
        // order. Binding by position gives @Second the first value "a", the ? gets "b", and @CoNo
        // gets "C01". The result is "a-b", although by name it would be "b-a".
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
        ClsDataManage vDataManage = TestSupport.NewDataManage("jetsql");
        // Here + joins text, so the two columns come back with the separator between them.
        Assert.Equal("Demo Lottery;Demo", vDataManage.ExecuteData_Scalar("SELECT CoName + ';' + CoNameCaption FROM CoSystem"));
        Assert.Equal("4", vDataManage.ExecuteData_Scalar("SELECT 1 + 3"));
        // Jet reads "1--2" as 1 minus -2, which is 3, not as the start of a comment.
        Assert.Equal("3", vDataManage.ExecuteData_Scalar("SELECT 1--2"));
        // Str puts a space before a number that is not negative; Val reads the leading number.
        Assert.Equal(" 12|-3", vDataManage.ExecuteData_Scalar("SELECT str(val('7x') + val(' 5')) + '|' + str(-3)"));
        // val('7') + val('5') is 12, str gives " 12", and right(…, 1) keeps the "2".
        Assert.Equal("2", vDataManage.ExecuteData_Scalar("SELECT right( str(val('7') + val('5')),1)"));
        // 'n' is minutes in DateAdd, so -3 takes three minutes off the seeded tmwinend, giving
        // 19:57:00.
        Assert.Equal("2026-01-01 19:57:00", vDataManage.ExecuteData_Scalar("SELECT DateAdd('n',-3, tmwinend) FROM D3NoWin"));
        // The bracketed comparison yields a boolean that can itself be compared with true; the
        // single CoSystem row passes.
        Assert.Equal("1", vDataManage.ExecuteData_Scalar("SELECT count(1) FROM CoSystem WHERE (ExclusiveModeUse = 1) = true"));
        vDataManage.Unload();
    }

    [Fact]
    public void Transaction_RolledBack_LeavesNoChange()
    {
        ClsDataManage vDataManage = TestSupport.NewDataManage("rollback");
        // The transaction is kept inside ClsDataManage, so the update and the read below both run
        // in it, and the read already sees "Changed" before any commit.
        vDataManage.TransactionBegin();
        Assert.Equal(1, vDataManage.ExecuteDataUpdate("UPDATE CoSystem SET CoName = 'Changed'"));
        Assert.Equal("Changed", vDataManage.ExecuteData_Scalar("SELECT CoName FROM CoSystem"));
        vDataManage.TransactionRollback();
        vDataManage.TransactionDispose();
        // The ended transaction stays in ClsDataManage: later commands run without one.
        Assert.Equal("Demo Lottery", vDataManage.ExecuteData_Scalar("SELECT CoName FROM CoSystem"));
        vDataManage.Unload();
    }

    [Fact]
    public void SqlError_ArrivesAsOleDbException()
    {
        ClsDataManage vDataManage = TestSupport.NewDataManage("error");
        // ThrowsAny accepts any DbException; the next line then pins the exact runtime type to the
        // aliased OleDbException.
        DbException vError = Assert.ThrowsAny<DbException>(() => vDataManage.ExecuteDataInsert("INSERT INTO NoSuchTable VALUES (1)"));
        Assert.IsType<OleDb.OleDbException>(vError);
        vDataManage.Unload();
    }

    [Fact]
    public void Reads_EveryWay_OnSeveralRows()
    {
        ClsDataManage vDataManage = TestSupport.NewDataManage("reads");
        TestPage vPage = new TestPage();
        string vSql = "SELECT TmClassId, TmClassName FROM D3Class ORDER BY TmClassId";

        // GetRecordCount takes the table name and the WHERE clause as separate texts.
        Assert.Equal(21, vDataManage.GetRecordCount(vPage, "D3Class", "WHERE CoNo = 'C01'"));
        DataTable vTable;
        // The out overload creates a fresh table. The ref overload below fills a table the caller
        // has already named.
        vDataManage.GetDataTable(out vTable, vSql);
        Assert.Equal(21, vTable.Rows.Count);
        DataTable vNamed = new DataTable("Classes");
        vDataManage.GetDataTable(ref vNamed, vSql, "Classes");
        Assert.Equal("和值", vNamed.Rows[0]["TmClassName"]);
        DataSet vDataSet;
        vDataManage.GetDataSet(out vDataSet, vSql);
        Assert.Equal(21, vDataSet.Tables[0].Rows.Count);
        // The overloads that take a page return the same rows; the one that also takes a name
        // stores them under "Classes".
        vDataManage.GetDataSet(vPage, out vDataSet, vSql);
        Assert.Equal("01", vDataSet.Tables[0].Rows[0][0]);
        vDataManage.GetDataSet(vPage, out vDataSet, vSql, "Classes");
        Assert.Equal(21, vDataSet.Tables["Classes"].Rows.Count);
        // From the third row, three rows.
        vDataManage.GetDataSetList(out vDataSet, vSql, 2, 3);
        // The page lands in a table named "temp". The skip from "04" to "11" shows the class ids
        // aren't contiguous, so the window goes by row position, not by id.
        Assert.Equal(new object[] { "03", "04", "11" }, vDataSet.Tables["temp"].Rows.Cast<DataRow>().Select(r => r[0]).ToArray());

        OleDb.OleDbDataReader vReader;
        // This overload hands back an open reader on the connection instead of a filled DataSet.
        vDataManage.GetDataSet(vPage, out vReader, vSql, "Classes");
        Assert.True(vReader.Read());
        Assert.Equal("和值", vReader["TmClassName"]);
        // The reader is closed before Unload so that it no longer holds the connection.
        vReader.Close();
        vDataManage.Unload();
    }

    [Fact]
    public void Writes_InsertAndUpdate()
    {
        ClsDataManage vDataManage = TestSupport.NewDataManage("writes");
        TestPage vPage = new TestPage();
        // Both the insert and the update return the number of affected rows, 1 here.
        Assert.Equal(1, vDataManage.ExecuteDataInsert("INSERT INTO T_SystemSession VALUES ('k1', 'Userid')"));
        Assert.Equal(1, vDataManage.ExecuteDataUpdate(vPage, "UPDATE T_SystemSession SET SessionName = 'Adminid'"));
        // A transaction begun on the connection and handed in: the update runs in it.
        var vTrans = vDataManage.SetMyConnection.BeginTransaction(IsolationLevel.ReadCommitted);
        Assert.Equal(1, vDataManage.ExecuteDataUpdate(vPage, "DELETE FROM T_SystemSession", vTrans));
        // Rolling back this outside transaction restores the deleted row, so the count stays at 1.
        vTrans.Rollback();
        Assert.Equal("1", vDataManage.ExecuteData_Scalar("SELECT count(1) FROM T_SystemSession"));
        vDataManage.TransactionBegin();
        // Passing ClsDataManage's own transaction makes the delete part of it, and the commit
        // below makes it last.
        Assert.Equal(1, vDataManage.ExecuteDataUpdate(vPage, "DELETE FROM T_SystemSession", vDataManage.Transaction));
        vDataManage.TransactionCommit();
        vDataManage.TransactionDispose();
        Assert.Equal("0", vDataManage.ExecuteData_Scalar("SELECT count(1) FROM T_SystemSession"));
        vDataManage.Unload();
    }
}
