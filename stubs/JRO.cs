// Stand-in for JRO (Microsoft Jet and Replication Objects, a COM library): CompactDatabase
// writes a compacted copy of the SQLite file behind the source connection string (the OleDb
// stand-in's database) to the file named by the destination one, with SQLite's VACUUM INTO.
using System.Data.OleDb;

namespace JRO
{
    public class JetEngineClass
    {
        public void CompactDatabase(string SourceConnection, string Destconnection)
        {
            using (OleDbConnection vConnection = new OleDbConnection(SourceConnection))
            {
                vConnection.Open();
                OleDbCommand vCommand = new OleDbCommand("VACUUM INTO ?", vConnection);
                vCommand.Parameters.AddWithValue("@Dest", OleDbConnection.DataSourceOf(Destconnection));
                vCommand.ExecuteNonQuery();
            }
        }
    }
}
