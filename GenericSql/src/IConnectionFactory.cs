namespace GenericSql
{
    using System.Data;

    /// <summary>
    /// Creates connections of one .NET data provider.
    /// </summary>
    public interface IConnectionFactory
    {
        bool OpenOnCreate { get; set; }

        Provider Provider { get; set; }

        IDbConnection CreateConnection(string connectionString);
    }

    /// <summary>
    /// Creates the <see cref="IConnectionFactory"/> of a provider.
    /// </summary>
    public interface IConnectionFactoryFactory
    {
        IConnectionFactory VirtualCreateConnectionFactory(Provider provider);
    }

    /// <summary>
    /// Creates data adapters of one .NET data provider.
    /// </summary>
    public interface IDataAdapterFactory
    {
        Provider Provider { get; set; }

        IDbDataAdapter CreateAdapter();

        IDbDataAdapter CreateAdapter(IDbCommand command);

        IDbDataAdapter CreateAdapter(string selectCommandText, IDbConnection connection);
    }
}
