// Stand-in for the Microsoft Jet 4.0 OLE DB engine (Access .mdb files through System.Data.OleDb),
// which cannot be had under Mono on Linux. It is an ADO.NET provider over SQLite (Mono.Data.Sqlite):
// the data file is an SQLite database, and the project's Jet SQL is sent to SQLite as it is.
// What SQLite lacks is handled here: it has no "ALTER TABLE … ALTER COLUMN" and keeps no text widths,
// so that statement only checks that the table and the column exist and changes nothing.
// Registered as the provider "JetSqlite" in Evnevo.Nbk.DbUpdate.exe.config (stubs/JetSqlite).
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace JetSqlite
{
    public sealed class JetSqliteFactory : DbProviderFactory
    {
        public static readonly JetSqliteFactory Instance = new JetSqliteFactory();

        public override DbConnection CreateConnection() => new JetSqliteConnection();
    }

    public sealed class JetSqliteConnection : DbConnection
    {
        internal readonly SqliteConnection Inner = new SqliteConnection();
        string connectionString = "";

        public override string ConnectionString
        {
            get => connectionString;
            set
            {
                connectionString = value ?? "";
                // Jet opens an existing data file only; it never makes an empty one.
                Inner.ConnectionString = connectionString.TrimEnd(';') + ";FailIfMissing=True";
            }
        }

        public override string Database => Inner.Database;
        public override string DataSource => Inner.DataSource;
        public override string ServerVersion => Inner.ServerVersion;
        public override ConnectionState State => Inner.State;
        public override void ChangeDatabase(string databaseName) => Inner.ChangeDatabase(databaseName);
        public override void Open() => Inner.Open();
        public override void Close() => Inner.Close();
        public override DataTable GetSchema(string collectionName) => Inner.GetSchema(collectionName);
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => Inner.BeginTransaction(isolationLevel);
        protected override DbCommand CreateDbCommand() => new JetSqliteCommand { Connection = this };

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public sealed class JetSqliteCommand : DbCommand
    {
        static readonly Regex AlterColumn = new Regex(
            @"^\s*ALTER\s+TABLE\s+(\[[^\]]+\]|\w+)\s+ALTER\s+COLUMN\s+(\[[^\]]+\]|\w+)\s+\w",
            RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        readonly SqliteCommand inner = new SqliteCommand();
        JetSqliteConnection connection;

        public override string CommandText { get => inner.CommandText; set => inner.CommandText = value; }
        public override int CommandTimeout { get => inner.CommandTimeout; set => inner.CommandTimeout = value; }
        public override CommandType CommandType { get => inner.CommandType; set => inner.CommandType = value; }
        public override bool DesignTimeVisible { get => inner.DesignTimeVisible; set => inner.DesignTimeVisible = value; }
        public override UpdateRowSource UpdatedRowSource { get => inner.UpdatedRowSource; set => inner.UpdatedRowSource = value; }
        protected override DbParameterCollection DbParameterCollection => inner.Parameters;
        protected override DbTransaction DbTransaction { get => inner.Transaction; set => inner.Transaction = (SqliteTransaction)value; }

        protected override DbConnection DbConnection
        {
            get => connection;
            set
            {
                connection = (JetSqliteConnection)value;
                inner.Connection = connection?.Inner;
            }
        }

        public override void Cancel() => inner.Cancel();
        public override void Prepare() => inner.Prepare();
        public override object ExecuteScalar() => inner.ExecuteScalar();
        protected override DbParameter CreateDbParameter() => inner.CreateParameter();
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => inner.ExecuteReader(behavior);

        public override int ExecuteNonQuery()
        {
            Match alter = AlterColumn.Match(inner.CommandText ?? "");
            if (!alter.Success)
                return inner.ExecuteNonQuery();

            // SQLite keeps no text widths: the statement only has to name an existing table and column.
            using (var check = new SqliteCommand(
                $"SELECT {alter.Groups[2].Value} FROM {alter.Groups[1].Value} WHERE 1=0", inner.Connection, inner.Transaction))
            using (check.ExecuteReader())
            {
            }
            return 0;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
