// Stand-in for System.Data.SqlServerCe, written from its callers: SqlCeCommand. Each run builds
// a Mono.Data.Sqlite command on the connection's SQLite connection, with the SQL translated
// where SQLite would not take it and the parameters copied over.
using System.ComponentModel;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeCommand : DbCommand
    {
        private readonly SqlCeParameterCollection _parameters = new SqlCeParameterCollection();
        private SqlCeConnection _connection;
        private DbTransaction _transaction;
        private string _commandText = string.Empty;

        public SqlCeCommand()
        {
            CommandType = CommandType.Text;
            UpdatedRowSource = UpdateRowSource.Both;
            DesignTimeVisible = true;
        }

        public SqlCeCommand(string commandText) : this()
        {
            CommandText = commandText;
        }

        public SqlCeCommand(string commandText, SqlCeConnection connection) : this(commandText)
        {
            _connection = connection;
        }

        public override string CommandText
        {
            get { return _commandText; }
            set { _commandText = value ?? string.Empty; }
        }

        public override int CommandTimeout { get; set; }

        public override CommandType CommandType { get; set; }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; }

        public new SqlCeConnection Connection
        {
            get { return _connection; }
            set { _connection = value; }
        }

        protected override DbConnection DbConnection
        {
            get { return _connection; }
            set { _connection = (SqlCeConnection)value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new SqlCeParameterCollection Parameters
        {
            get { return _parameters; }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return _parameters; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return _transaction; }
            set { _transaction = value; }
        }

        public override void Cancel()
        {
        }

        /// <summary>
        /// Does nothing here, where SQL Server Compact's SqlCeCommand prepares the command on the
        /// data source; instead, each run translates the SQL again and builds a new SQLite command.
        /// </summary>
        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return new SqlCeParameter();
        }

        public override int ExecuteNonQuery()
        {
            using (SqliteCommand command = BuildSqliteCommand())
            {
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The first column of the first row, read through SqlCeDataReader so an Int64 comes back
        /// as Int32 like SQL Server Compact's (COUNT(*), MAX(ID)); null when there is no row.
        /// </summary>
        public override object ExecuteScalar()
        {
            using (DbDataReader reader = ExecuteDbDataReader(CommandBehavior.Default))
            {
                if (reader.Read() && reader.FieldCount > 0)
                {
                    return reader.GetValue(0);
                }
                return null;
            }
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            SqliteCommand command = BuildSqliteCommand();
            try
            {
                return new SqlCeDataReader(command.ExecuteReader(behavior), command);
            }
            catch
            {
                command.Dispose();
                throw;
            }
        }

        private SqliteCommand BuildSqliteCommand()
        {
            if (_connection == null)
            {
                throw new InvalidOperationException("SqlCeCommand has no Connection.");
            }

            // TableDirect runs as a plain SELECT of every row of the named table, where SQL Server
            // Compact opens the base table directly.
            string sql = CommandType == CommandType.TableDirect
                ? "SELECT * FROM [" + _commandText + "]"
                : SqlCeDialect.TranslateSql(_commandText);

            SqliteCommand command = _connection.Inner.CreateCommand();
            command.CommandText = sql;
            command.Transaction = _transaction as SqliteTransaction;
            if (CommandTimeout > 0)
            {
                command.CommandTimeout = CommandTimeout;
            }
            foreach (SqlCeParameter parameter in _parameters)
            {
                command.Parameters.Add(parameter.ToSqlite());
            }
            return command;
        }
    }
}
