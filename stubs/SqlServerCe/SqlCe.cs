// Stand-in for System.Data.SqlServerCe (Microsoft SQL Server Compact 3.5), which cannot be had
// here: the members the project calls, running the project's SQL on SQLite (Mono.Data.Sqlite)
// and translating only what SQLite lacks (SqlCeRewriter). It also gives LINQ to SQL its
// "System.Data.SqlServerCe.3.5" provider factory.
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeException : DbException
    {
        public SqlCeException(string message, Exception inner) : base(message, inner) { }
    }

    /// <summary>The file is not a database of this engine (a real SQL CE .sdf, or an old format).</summary>
    public class SqlCeInvalidDatabaseFormatException : SqlCeException
    {
        public SqlCeInvalidDatabaseFormatException(string message, Exception inner) : base(message, inner) { }
    }

    public sealed class SqlCeProviderFactory : DbProviderFactory
    {
        public static readonly SqlCeProviderFactory Instance = new SqlCeProviderFactory();
        /// <summary>
        /// This factory only makes connections. Its other Create methods keep DbProviderFactory's
        /// defaults, whereas the real SqlCeProviderFactory also creates commands, parameters and
        /// adapters.
        /// </summary>
        public override DbConnection CreateConnection() { return new SqlCeConnection(); }
    }

    public class SqlCeConnection : DbConnection
    {
        internal readonly SqliteConnection Inner = new SqliteConnection();
        private string connectionString = "";

        static SqlCeConnection()
        {
            SqliteFunction.RegisterFunction(typeof(SqlCeDatePart));
            SqliteFunction.RegisterFunction(typeof(SqlCeDateAdd));
        }

        public SqlCeConnection() { }
        public SqlCeConnection(string connectionString) { ConnectionString = connectionString; }

        /// <summary>"Data Source = "file"" as SQL CE writes it, or a bare path.</summary>
        public override string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value ?? ""; }
        }

        public override string DataSource
        {
            get
            {
                DbConnectionStringBuilder b = new DbConnectionStringBuilder();
                if (connectionString.IndexOf('=') < 0) return connectionString.Trim().Trim('"');
                b.ConnectionString = connectionString;
                object ds;
                return b.TryGetValue("Data Source", out ds) ? ds.ToString().Trim().Trim('"') : "";
            }
        }

        public override string Database { get { return Path.GetFileNameWithoutExtension(DataSource); } }
        public override string ServerVersion { get { return "3.5.0.0"; } }
        public override ConnectionState State { get { return Inner.State; } }
        public override void ChangeDatabase(string databaseName) { throw new NotSupportedException(); }

        /// <summary>
        /// A new database (file missing or empty) gets the schema from the SQL script of the same
        /// name beside it (Terminal.sdf - Terminal.sql), if there is one. A file that is not a
        /// SQLite database gives SqlCeInvalidDatabaseFormatException.
        /// </summary>
        public override void Open()
        {
            string file = DataSource;
            FileInfo fi = new FileInfo(file);
            // This is read before Inner.Open, because that call creates a missing file. SQL CE's
            // Open fails when the database file is missing, but this stub opens a new, empty
            // SQLite file instead.
            bool isNew = !fi.Exists || fi.Length == 0;
            Inner.ConnectionString = new SqliteConnectionStringBuilder { DataSource = file }.ConnectionString;
            Inner.Open();
            try
            {
                using (SqliteCommand check = new SqliteCommand("SELECT COUNT(*) FROM sqlite_master", Inner))
                    check.ExecuteScalar();
            }
            catch (SqliteException ex)
            {
                Inner.Close();
                throw new SqlCeInvalidDatabaseFormatException("Súbor " + file + " nie je databáza v podporovanom formáte.", ex);
            }
            string script = Path.ChangeExtension(file, ".sql");
            // The script is split on ';' and each statement runs through SqlCeCommand, so each is
            // rewritten for SQLite first. The real engine has no such step.
            if (isNew && File.Exists(script))
                foreach (string statement in File.ReadAllText(script).Split(';'))
                    if (statement.Trim().Length > 0)
                        using (SqlCeCommand cmd = new SqlCeCommand(statement, this))
                            cmd.ExecuteNonQuery();
        }

        public override void Close() { Inner.Close(); }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            // The requested isolation level is ignored here, whereas SQL CE applies the level
            // passed to BeginTransaction.
            return new SqlCeTransaction(this, Inner.BeginTransaction());
        }

        protected override DbCommand CreateDbCommand() { return new SqlCeCommand() { Connection = this }; }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// A transaction of the connection: LINQ to SQL's SubmitChanges requires that it names that
    /// connection.
    /// </summary>
    public class SqlCeTransaction : DbTransaction
    {
        internal readonly SqliteTransaction Inner;
        private readonly SqlCeConnection connection;

        internal SqlCeTransaction(SqlCeConnection connection, SqliteTransaction inner) { this.connection = connection; Inner = inner; }

        protected override DbConnection DbConnection { get { return connection; } }
        public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }
        public override void Commit() { Inner.Commit(); }
        public override void Rollback() { Inner.Rollback(); }
    }

    /// <summary>Parameters as SqlCeCommand.Parameters offers them to the project.</summary>
    public class SqlCeParameterCollection
    {
        private readonly SqliteParameterCollection inner;
        internal SqlCeParameterCollection(SqliteParameterCollection inner) { this.inner = inner; }
        /// <summary>
        /// Only AddWithValue and Clear are offered, whereas the real SqlCeParameterCollection also
        /// has Add, indexers, Count and enumeration. Each read of Parameters wraps the same SQLite
        /// collection anew.
        /// </summary>
        public DbParameter AddWithValue(string parameterName, object value) { return inner.AddWithValue(parameterName, value); }
        public void Clear() { inner.Clear(); }
    }

    public class SqlCeCommand : DbCommand
    {
        private readonly SqliteCommand inner = new SqliteCommand();
        private SqlCeConnection connection;
        private SqlCeTransaction transaction;

        public SqlCeCommand() { }
        public SqlCeCommand(string commandText, SqlCeConnection connection) { CommandText = commandText; Connection = connection; }

        public override string CommandText { get; set; }
        public override int CommandTimeout { get { return inner.CommandTimeout; } set { inner.CommandTimeout = value; } }
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }

        public new SqlCeConnection Connection
        {
            get { return connection; }
            set { connection = value; inner.Connection = value == null ? null : value.Inner; }
        }

        protected override DbConnection DbConnection
        {
            get { return connection; }
            set { Connection = (SqlCeConnection)value; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return transaction; }
            set { transaction = (SqlCeTransaction)value; inner.Transaction = value == null ? null : transaction.Inner; }
        }

        public new SqlCeParameterCollection Parameters { get { return new SqlCeParameterCollection(inner.Parameters); } }
        protected override DbParameterCollection DbParameterCollection { get { return inner.Parameters; } }
        protected override DbParameter CreateDbParameter() { return inner.CreateParameter(); }

        /// <summary>
        /// DateTime values are stored as text; they are cut to whole milliseconds (SQL CE keeps no
        /// finer time) and stored without a time zone, so that equal times give equal text.
        /// </summary>
        private SqliteCommand Prepared()
        {
            inner.CommandText = SqlCeRewriter.Rewrite(CommandText);
            foreach (SqliteParameter p in inner.Parameters)
                if (p.Value is DateTime)
                {
                    DateTime d = (DateTime)p.Value;
                    p.Value = new DateTime(d.Ticks - d.Ticks % TimeSpan.TicksPerMillisecond, DateTimeKind.Unspecified);
                }
            return inner;
        }

        public override int ExecuteNonQuery() { return Prepared().ExecuteNonQuery(); }

        /// <summary>Integers come back as Int32, as SQL CE's int columns give them.</summary>
        public override object ExecuteScalar() { return SqlCeDataReader.ToInt32(Prepared().ExecuteScalar()); }

        public new SqlCeDataReader ExecuteReader() { return ExecuteReader(CommandBehavior.Default); }
        public new SqlCeDataReader ExecuteReader(CommandBehavior behavior) { return new SqlCeDataReader(Prepared().ExecuteReader(behavior)); }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return ExecuteReader(behavior); }

        public override void Cancel() { inner.Cancel(); }
        /// <summary>
        /// Prepare does nothing in this stub, while the real SqlCeCommand prepares the command on
        /// the data source.
        /// </summary>
        public override void Prepare() { }
    }

    /// <summary>
    /// SQLite's reader with SQL CE's types: INTEGER values (identity columns, counts) as Int32
    /// when they fit.
    /// </summary>
    public class SqlCeDataReader : DbDataReader
    {
        private readonly DbDataReader inner;
        internal SqlCeDataReader(DbDataReader inner) { this.inner = inner; }

        /// <summary>
        /// Any 64-bit integer within Int32 range becomes Int32: 42L gives 42, while 3000000000L
        /// stays long. So small values from a bigint column arrive as Int32, where SQL CE would
        /// give Int64.
        /// </summary>
        internal static object ToInt32(object value)
        {
            return value is long && (long)value >= int.MinValue && (long)value <= int.MaxValue ? (object)(int)(long)value : value;
        }

        public override object GetValue(int ordinal) { return ToInt32(inner.GetValue(ordinal)); }
        /// <summary>
        /// Every INTEGER column is reported as Int32, even one whose values exceed that range.
        /// </summary>
        public override Type GetFieldType(int ordinal) { Type t = inner.GetFieldType(ordinal); return t == typeof(long) ? typeof(int) : t; }
        public override int GetValues(object[] values)
        {
            int n = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < n; i++) values[i] = GetValue(i);
            return n;
        }
        public override int GetInt32(int ordinal) { return Convert.ToInt32(inner.GetValue(ordinal)); }
        public override long GetInt64(int ordinal) { return Convert.ToInt64(inner.GetValue(ordinal)); }
        public override short GetInt16(int ordinal) { return Convert.ToInt16(inner.GetValue(ordinal)); }
        public override byte GetByte(int ordinal) { return Convert.ToByte(inner.GetValue(ordinal)); }
        public override bool GetBoolean(int ordinal) { return Convert.ToBoolean(inner.GetValue(ordinal)); }
        public override decimal GetDecimal(int ordinal) { return Convert.ToDecimal(inner.GetValue(ordinal)); }
        public override double GetDouble(int ordinal) { return Convert.ToDouble(inner.GetValue(ordinal)); }
        public override float GetFloat(int ordinal) { return Convert.ToSingle(inner.GetValue(ordinal)); }
        public override DateTime GetDateTime(int ordinal) { return inner.GetDateTime(ordinal); }
        public override string GetString(int ordinal) { return Convert.ToString(inner.GetValue(ordinal)); }
        public override char GetChar(int ordinal) { return inner.GetChar(ordinal); }
        public override Guid GetGuid(int ordinal) { return inner.GetGuid(ordinal); }
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override string GetDataTypeName(int ordinal) { return inner.GetDataTypeName(ordinal); }
        public override string GetName(int ordinal) { return inner.GetName(ordinal); }
        public override int GetOrdinal(string name) { return inner.GetOrdinal(name); }
        public override bool IsDBNull(int ordinal) { return inner.IsDBNull(ordinal); }
        public override int FieldCount { get { return inner.FieldCount; } }
        public override object this[int ordinal] { get { return GetValue(ordinal); } }
        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }
        public override int RecordsAffected { get { return inner.RecordsAffected; } }
        public override bool HasRows { get { return inner.HasRows; } }
        public override bool IsClosed { get { return inner.IsClosed; } }
        public override int Depth { get { return inner.Depth; } }
        public override bool NextResult() { return inner.NextResult(); }
        public override bool Read() { return inner.Read(); }
        public override System.Collections.IEnumerator GetEnumerator() { return new DbEnumerator(this); }
        public override DataTable GetSchemaTable() { return inner.GetSchemaTable(); }
        public override void Close() { inner.Close(); }
    }

    public class SqlCeDataAdapter : DbDataAdapter
    {
        public SqlCeDataAdapter(SqlCeCommand selectCommand) { SelectCommand = selectCommand; }
    }

    public class SqlCeEngine
    {
        /// <summary>
        /// The connection string is ignored and Upgrade does nothing, whereas the real SqlCeEngine
        /// uses the string to find the database file that Upgrade converts to the current format.
        /// </summary>
        public SqlCeEngine(string connectionString) { }

        /// <summary>A SQLite file has no older SQL CE format to upgrade from.</summary>
        public void Upgrade() { }
    }
}
