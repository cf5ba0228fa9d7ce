// Stand-in for System.Data.OleDb with the Jet provider: Mono's OleDb is not implemented and the
// Jet engine does not exist here. Only the members the project calls, handing on to
// Mono.Data.Sqlite on the file named by "Data Source=" in the connection string. The SQL is
// taken as the project writes it for Jet (see JetToSqlite).
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Text;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public enum OleDbType
    {
        Boolean,
        Date,
        Decimal,
        Double,
        Integer,
        TinyInt,
        VarChar
    }

    public class OleDbException : DbException
    {
        public OleDbException(string vMessage, Exception vInner)
            : base(vMessage, vInner)
        {
        }
    }

    public class OleDbConnection : IDisposable
    {
        internal SqliteConnection Inner;
        /// <summary>The last transaction begun; while it is pending, every command must carry it.</summary>
        internal OleDbTransaction Pending;

        static OleDbConnection()
        {
            // Jet's functions, bound to every connection opened after this.
            SqliteFunction.RegisterFunction(typeof(JetRight));
            SqliteFunction.RegisterFunction(typeof(JetStr));
            SqliteFunction.RegisterFunction(typeof(JetVal));
            SqliteFunction.RegisterFunction(typeof(JetDateAdd));
        }

        /// <summary>
        /// Only Data Source is read from the connection string; Provider and every other keyword
        /// are ignored, whereas OleDb needs the Provider keyword to choose a driver.
        /// </summary>
        public OleDbConnection(string vConnectionString)
        {
            Inner = new SqliteConnection("Data Source=" + DataSourceOf(vConnectionString) + ";FailIfMissing=True");
        }

        /// <summary>The file named by "Data Source=" in a Jet connection string.</summary>
        public static string DataSourceOf(string vConnectionString)
        {
            foreach (string vPart in vConnectionString.Split(';'))
            {
                int vIs = vPart.IndexOf('=');
                if (vIs > 0 && vPart.Substring(0, vIs).Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                {
                    return vPart.Substring(vIs + 1).Trim().Replace('\\', '/');
                }
            }
            return "";
        }

        public ConnectionState State
        {
            get { return Inner.State; }
        }

        public void Open()
        {
            try
            {
                Inner.Open();
                // The timer thread and the requests use the file at once.
                new SqliteCommand("PRAGMA busy_timeout = 30000", Inner).ExecuteNonQuery();
            }
            catch (SqliteException e)
            {
                throw new OleDbException(e.Message, e);
            }
        }

        public OleDbTransaction BeginTransaction(IsolationLevel vIsolationLevel)
        {
            // SQLite has one level: a transaction sees its own uncommitted writes.
            Pending = new OleDbTransaction(Inner.BeginTransaction());
            return Pending;
        }

        public void Close()
        {
            Inner.Close();
        }

        public void Dispose()
        {
            Inner.Dispose();
        }
    }

    public class OleDbTransaction : IDisposable
    {
        internal SqliteTransaction Inner;

        internal OleDbTransaction(SqliteTransaction vInner)
        {
            Inner = vInner;
        }

        public void Commit()
        {
            Inner.Commit();
        }

        public void Rollback()
        {
            Inner.Rollback();
        }

        public void Dispose()
        {
            Inner.Dispose();
        }
    }

    public class OleDbParameter
    {
        public string ParameterName;
        public object Value;

        /// <summary>
        /// The type argument is dropped. OleDb keeps it as the parameter's OleDbType and converts
        /// the value to it, but here every value reaches SQLite as given.
        /// </summary>
        public OleDbParameter(string vName, OleDbType vType)
        {
            ParameterName = vName;
        }

        /// <summary>
        /// The size is dropped too, whereas OleDb keeps it as the parameter's Size.
        /// </summary>
        public OleDbParameter(string vName, OleDbType vType, int vSize)
            : this(vName, vType)
        {
        }
    }

    public class OleDbParameterCollection : List<OleDbParameter>
    {
        public OleDbParameter this[string vName]
        {
            get { return Find(p => p.ParameterName == vName); }
        }

        public new OleDbParameter Add(OleDbParameter vParameter)
        {
            base.Add(vParameter);
            return vParameter;
        }

        public OleDbParameter Add(string vName, OleDbType vType)
        {
            return Add(new OleDbParameter(vName, vType));
        }

        /// <summary>
        /// The size is ignored here, unlike OleDb's overload, which stores it on the new parameter.
        /// </summary>
        public OleDbParameter Add(string vName, OleDbType vType, int vSize)
        {
            return Add(new OleDbParameter(vName, vType));
        }

        /// <summary>
        /// Every parameter is marked VarChar, where OleDb infers the type from the value. The mark
        /// has no effect on binding, because the type is never read.
        /// </summary>
        public OleDbParameter AddWithValue(string vName, object vValue)
        {
            OleDbParameter vParameter = Add(new OleDbParameter(vName, OleDbType.VarChar));
            vParameter.Value = vValue;
            return vParameter;
        }
    }

    public class OleDbCommand : IDisposable
    {
        public string CommandText;
        public OleDbConnection Connection;
        public OleDbTransaction Transaction;
        public readonly OleDbParameterCollection Parameters = new OleDbParameterCollection();

        public OleDbCommand()
        {
        }

        public OleDbCommand(string vCommandText, OleDbConnection vConnection)
        {
            CommandText = vCommandText;
            Connection = vConnection;
        }

        /// <summary>The SQLite command: placeholders bound in the order the parameters were added.</summary>
        internal SqliteCommand ToSqlite()
        {
            OleDbTransaction vPending = Connection.Pending;
            if (vPending != null && vPending.Inner.Connection != null && Transaction != vPending)
            {
                // As OleDb: a connection in a pending local transaction runs only commands that carry it.
                throw new InvalidOperationException("The command requires the transaction when its connection is in a pending local transaction.");
            }
            SqliteCommand vCommand = new SqliteCommand(JetToSqlite.Translate(CommandText), Connection.Inner);
            if (Transaction != null && Transaction.Inner.Connection != null)
            {
                // A transaction that has ended no longer holds a connection: the command runs without one.
                vCommand.Transaction = Transaction.Inner;
            }
            for (int i = 0; i < Parameters.Count; i++)
            {
                vCommand.Parameters.AddWithValue("@p" + i, Parameters[i].Value ?? DBNull.Value);
            }
            return vCommand;
        }

        private T Run<T>(Func<SqliteCommand, T> vAction)
        {
            try
            {
                return vAction(ToSqlite());
            }
            catch (SqliteException e)
            {
                throw new OleDbException(e.Message, e);
            }
        }

        public int ExecuteNonQuery()
        {
            return Run(c => c.ExecuteNonQuery());
        }

        public object ExecuteScalar()
        {
            return Run(c => c.ExecuteScalar());
        }

        public OleDbDataReader ExecuteReader()
        {
            return Run(c => new OleDbDataReader(c.ExecuteReader()));
        }

        /// <summary>
        /// The body is empty, while OleDb's command releases its provider resources when disposed.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class OleDbDataReader : IDisposable
    {
        private readonly SqliteDataReader mInner;

        internal OleDbDataReader(SqliteDataReader vInner)
        {
            mInner = vInner;
        }

        public object this[string vName]
        {
            get { return mInner[vName]; }
        }

        public bool Read()
        {
            return mInner.Read();
        }

        public void Close()
        {
            mInner.Close();
        }

        public void Dispose()
        {
            mInner.Dispose();
        }
    }

    public class OleDbDataAdapter : IDisposable
    {
        public OleDbCommand SelectCommand;

        public OleDbDataAdapter()
        {
        }

        public OleDbDataAdapter(string vSelectCommandText, OleDbConnection vConnection)
        {
            SelectCommand = new OleDbCommand(vSelectCommandText, vConnection);
        }

        private int Run(Func<SqliteDataAdapter, int> vFill)
        {
            try
            {
                using (SqliteDataAdapter vAdapter = new SqliteDataAdapter(SelectCommand.ToSqlite()))
                {
                    return vFill(vAdapter);
                }
            }
            catch (SqliteException e)
            {
                throw new OleDbException(e.Message, e);
            }
        }

        public int Fill(DataSet vDataSet)
        {
            return Run(a => a.Fill(vDataSet));
        }

        public int Fill(DataTable vDataTable)
        {
            return Run(a => a.Fill(vDataTable));
        }

        public int Fill(DataSet vDataSet, string vSrcTable)
        {
            return Run(a => a.Fill(vDataSet, vSrcTable));
        }

        public int Fill(DataSet vDataSet, int vStartRecord, int vMaxRecords, string vSrcTable)
        {
            return Run(a => a.Fill(vDataSet, vStartRecord, vMaxRecords, vSrcTable));
        }

        /// <summary>
        /// The body is empty. The SQLite adapter made for each Fill is already disposed inside Run.
        /// </summary>
        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Jet SQL as the project writes it, for SQLite: @name and ? placeholders are positional; + beside
    /// a quoted string joins strings; -- is two minus signs; right, str, val and DateAdd are Jet's
    /// functions.
    /// </summary>
    internal static class JetToSqlite
    {
        internal static string Translate(string vSql)
        {
            StringBuilder vOut = new StringBuilder();
            int vParameter = 0;
            char vLastToken = ' ';
            int i = 0;
            while (i < vSql.Length)
            {
                char c = vSql[i];
                int vStart = i;
                if (c == '\'' || c == '"' || c == '[')
                {
                    char vEnd = c == '[' ? ']' : c;
                    for (i++; i < vSql.Length; i++)
                    {
                        if (vSql[i] == vEnd)
                        {
                            // A doubled quote stands for one quote inside the text.
                            if (vEnd == ']' || i + 1 >= vSql.Length || vSql[i + 1] != vEnd)
                            {
                                break;
                            }
                            i++;
                        }
                    }
                    i++;
                    if (c == '\'' && vOut.Length > 0 && vLastToken == '+')
                    {
                        ReplaceLastPlus(vOut);
                    }
                    vOut.Append(vSql, vStart, Math.Min(i, vSql.Length) - vStart);
                    vLastToken = c;
                    continue;
                }
                if (c == '?' || (c == '@' && i + 1 < vSql.Length && IsWordChar(vSql[i + 1])))
                {
                    i++;
                    while (i < vSql.Length && IsWordChar(vSql[i]))
                    {
                        i++;
                    }
                    vOut.Append("@p").Append(vParameter++);
                    vLastToken = 'p';
                    continue;
                }
                if (IsWordChar(c))
                {
                    while (i < vSql.Length && IsWordChar(vSql[i]))
                    {
                        i++;
                    }
                    string vWord = vSql.Substring(vStart, i - vStart);
                    int vNext = i;
                    while (vNext < vSql.Length && char.IsWhiteSpace(vSql[vNext]))
                    {
                        vNext++;
                    }
                    // RIGHT is a keyword of SQLite's joins; quoted, it names the function.
                    bool vIsRight = vWord.Equals("right", StringComparison.OrdinalIgnoreCase) && vNext < vSql.Length && vSql[vNext] == '(';
                    vOut.Append(vIsRight ? "\"right\"" : vWord);
                    vLastToken = 'w';
                    continue;
                }
                i++;
                if (char.IsWhiteSpace(c))
                {
                    vOut.Append(c);
                    continue;
                }
                bool vJoins = c == '+' && vLastToken == '\'';
                vOut.Append(vJoins ? "||" : c.ToString());
                if (c == '-' && i < vSql.Length && vSql[i] == '-')
                {
                    // Jet has no -- comments: "1--2" subtracts a negative number.
                    vOut.Append(' ');
                }
                vLastToken = vJoins ? '|' : c;
            }
            return vOut.ToString();
        }

        private static bool IsWordChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_' || c == '.';
        }

        /// <summary>The + just written before a string literal joins strings.</summary>
        private static void ReplaceLastPlus(StringBuilder vOut)
        {
            int vAt = vOut.ToString().LastIndexOf('+');
            vOut.Remove(vAt, 1).Insert(vAt, "||");
        }
    }

    [SqliteFunction(Name = "right", Arguments = 2, FuncType = FunctionType.Scalar)]
    internal class JetRight : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[0] is DBNull)
            {
                return DBNull.Value;
            }
            string vText = Convert.ToString(args[0], CultureInfo.InvariantCulture);
            int vLength = Convert.ToInt32(args[1]);
            return vLength >= vText.Length ? vText : vText.Substring(vText.Length - vLength);
        }
    }

    /// <summary>Jet's Str: a number as text, with a leading space when it is not negative.</summary>
    [SqliteFunction(Name = "str", Arguments = 1, FuncType = FunctionType.Scalar)]
    internal class JetStr : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[0] is DBNull)
            {
                return DBNull.Value;
            }
            double vNumber = Convert.ToDouble(args[0], CultureInfo.InvariantCulture);
            return (vNumber < 0 ? "" : " ") + vNumber.ToString(CultureInfo.InvariantCulture);
        }
    }

    /// <summary>Jet's Val: the number at the start of a text, 0 when there is none.</summary>
    [SqliteFunction(Name = "val", Arguments = 1, FuncType = FunctionType.Scalar)]
    internal class JetVal : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            string vText = Convert.ToString(args[0], CultureInfo.InvariantCulture).Replace(" ", "");
            double vNumber = 0;
            for (int vLength = vText.Length; vLength > 0; vLength--)
            {
                if (double.TryParse(vText.Substring(0, vLength), NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out vNumber))
                {
                    break;
                }
            }
            return vNumber;
        }
    }

    /// <summary>Jet's DateAdd for the interval the project uses: 'n', minutes.</summary>
    [SqliteFunction(Name = "DateAdd", Arguments = 3, FuncType = FunctionType.Scalar)]
    internal class JetDateAdd : SqliteFunction
    {
        /// <summary>
        /// Any interval other than "n" throws, whereas Jet's DateAdd also takes intervals such as
        /// "d" and "h". The result is returned as yyyy-MM-dd HH:mm:ss text, not as a date value.
        /// </summary>
        public override object Invoke(object[] args)
        {
            if (args[0].ToString().ToLower() != "n")
            {
                throw new ArgumentException("DateAdd interval " + args[0]);
            }
            if (args[2] is DBNull)
            {
                return DBNull.Value;
            }
            DateTime vDate = args[2] is DateTime ? (DateTime)args[2] : DateTime.Parse(args[2].ToString(), CultureInfo.InvariantCulture);
            return vDate.AddMinutes(Convert.ToDouble(args[1], CultureInfo.InvariantCulture)).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }
    }
}
