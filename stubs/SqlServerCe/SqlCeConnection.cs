// Stand-in for System.Data.SqlServerCe, written from its callers: SqlCeConnection over a
// Mono.Data.Sqlite connection to the same file.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeConnection : DbConnection
    {
        private readonly SqliteConnection _inner = new SqliteConnection();
        private string _connectionString = string.Empty;

        public SqlCeConnection()
        {
            _inner.StateChange += (sender, e) => OnStateChange(e);
        }

        public SqlCeConnection(string connectionString) : this()
        {
            ConnectionString = connectionString;
        }

        internal SqliteConnection Inner
        {
            get { return _inner; }
        }

        /// <summary>Kept as given (SQL Server Compact form); SQLite is handed only the file.</summary>
        public override string ConnectionString
        {
            get { return _connectionString; }
            set
            {
                _connectionString = value ?? string.Empty;
                _inner.ConnectionString = SqlCeDialect.ToSqliteConnectionString(_connectionString);
            }
        }

        public override string Database
        {
            get { return string.Empty; }
        }

        public override string DataSource
        {
            get { return SqlCeDialect.DataSourceOf(_connectionString); }
        }

        /// <summary>
        /// Gives the version of the SQLite library underneath, not a SQL Server Compact version as
        /// the real SqlCeConnection does.
        /// </summary>
        public override string ServerVersion
        {
            get { return _inner.ServerVersion; }
        }

        public override ConnectionState State
        {
            get { return _inner.State; }
        }

        public override void Open()
        {
            _inner.Open();
        }

        public override void Close()
        {
            _inner.Close();
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException("SQL Server Compact has one database per file.");
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            // An unspecified level becomes Serializable, where SQL Server Compact defaults to
            // ReadCommitted; any other level goes to Mono.Data.Sqlite as given.
            return _inner.BeginTransaction(isolationLevel == IsolationLevel.Unspecified ? IsolationLevel.Serializable : isolationLevel);
        }

        protected override DbCommand CreateDbCommand()
        {
            return new SqlCeCommand(string.Empty, this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
