/*
 * Thin ADO.NET helper: CreateCommand opens the connection when needed, builds a command and
 * rebuilds every parameter through the connection's own command, and the Execute methods run that
 * command. The static methods need only the connection; only ExecuteDataset uses the provider
 * given to the constructor, to get a data adapter. The connection is left open after every call,
 * so the caller owns closing it.
 */
namespace GenericSql
{
    using System.Data;
    using System.Data.Common;

    /// <summary>
    /// Runs commands on a connection of any provider. Parameters are copied into parameters of the
    /// connection's own provider, so callers may build them with another provider's type.
    /// </summary>
    public class DBHelper
    {
        private readonly Provider _Provider;

        public DBHelper(Provider provider)
        {
            _Provider = provider;
        }

        private static IDbCommand CreateCommand(IDbConnection connection, CommandType commandType, string commandText, IDataParameter[] parameters)
        {
            // An already open connection is used as it is, and the connection stays open when the
            // method returns.
            if (connection.State != ConnectionState.Open)
            {
                connection.Open();
            }
            IDbCommand command = connection.CreateCommand();
            command.CommandType = commandType;
            command.CommandText = commandText;
            if (parameters != null)
            {
                foreach (IDataParameter source in parameters)
                {
                    // Only name and value are carried over, so the parameter's type, size and
                    // direction come from the target provider's defaults.
                    IDbDataParameter target = command.CreateParameter();
                    target.ParameterName = source.ParameterName;
                    // A C# null is sent as DBNull.Value, the ADO.NET marker for SQL NULL.
                    target.Value = source.Value ?? System.DBNull.Value;
                    command.Parameters.Add(target);
                }
            }
            return command;
        }

        /// <summary>Opens the connection if needed; the reader is closed by the caller.</summary>
        public static IDataReader ExecuteReader(IDbConnection connection, CommandType commandType, string commandText, params IDataParameter[] parameters)
        {
            // Unlike the two methods below, the command is not disposed here, because the returned
            // reader is still open on it.
            return CreateCommand(connection, commandType, commandText, parameters).ExecuteReader();
        }

        public static int ExecuteNonQuery(IDbConnection connection, CommandType commandType, string commandText, params IDataParameter[] parameters)
        {
            using (IDbCommand command = CreateCommand(connection, commandType, commandText, parameters))
            {
                return command.ExecuteNonQuery();
            }
        }

        public static object ExecuteScalar(IDbConnection connection, CommandType commandType, string commandText, params IDataParameter[] parameters)
        {
            using (IDbCommand command = CreateCommand(connection, commandType, commandText, parameters))
            {
                // Returns the first column of the first row, or null when the result has no rows.
                return command.ExecuteScalar();
            }
        }

        /// <summary>Fills a DataSet through the data adapter of this helper's provider.</summary>
        public DataSet ExecuteDataset(IDbConnection connection, CommandType commandType, string commandText, params IDataParameter[] parameters)
        {
            IDbDataAdapter adapter = DataAdapterFactory.CreateAdapter(_Provider, CreateCommand(connection, commandType, commandText, parameters));
            DataSet dataSet = new DataSet();
            adapter.Fill(dataSet);
            return dataSet;
        }
    }
}
