namespace GenericSql
{
    using System;
    using System.Collections;
    using System.Collections.Specialized;
    using System.Data;
    using System.Reflection;

    /// <summary>
    /// Use this object to create connections for the <c>OleDb</c>, <c>SqlServer</c>, or 
    /// <c>Oracle</c> .NET Framework data providers.
    /// <para>To create a connection for a specific provider, call the <see cref="GetConnectionFactory"/>
    /// method passing the <see cref="Provider"/> instance specifying the desired .NET data provider. This method
    /// will return an instance of an <see cref="IConnectionFactory"/> for the specific .NET data provider.</para>
    /// <para>If you want to connect to a specific <see cref="DataSource"/>, call the <see cref="CreateConnectionToDataSource(DataSource)"/>
    /// function passing it the <see cref="DataSource"/> object that defines the connection.</para>
    /// <para>If you have defined a default data source by setting the <see cref="DataAccessConfig.DefaultDataSource">DataAccessConfig.DefaultDataSource</see> property, 
    /// you may call the <see cref="CreateConnection()"/> method that takes no arguments, and it will return an instance of an <see cref="IDbConnection"/>
    /// for the default <see cref="DataSource">DataSource</see>.</para>
    /// </summary>
    /// <example>
    /// This sample shows how to call the <see cref="GetConnectionFactory"/> and <see cref="CreateConnection(string)"/> methods
    /// <code>
    /// IConnectionFactory   CF  = ConnectionFactory.GetConnectionFactory(DataAccessConfig.Providers[DataAccessConfig.DEFAULTPROVIDER_OleDb]);
    /// IDbConnection           cn  = CF.CreateConnection("My Connection String");
    /// </code>
    /// This sample shows how to call the <see cref="CreateConnectionToDataSource(DataSource)"/> method
    /// <code>
    /// // Assumes that DataAccessConfig.DefaultDataSource has already been defined.
    /// IDbConnection cnDefault = ConnectionFactory.CreateConnection();
    ///
    /// // Using specific data source already defined in the dataSources collection.
    /// DataSource SampleDataSource = DataAccessConfig.DataSources["SampleDataSourceName"];
    /// IDbConnection cnSpecific = ConnectionFactory.CreateConnectionToDataSource(SampleDataSource);
    ///
    /// // Using dynamically created data source.
    /// DataSource DynamicDataSource = new DataSource(DataAccessConfig.Providers[DataAccessConfig.DEFAULTPROVIDER_SqlServer],SampleConnectionString);
    /// IDbConnection cnDynamic = ConnectionFactory.CreateConnectionToDataSource(DynamicDataSource);
    /// </code>
    /// </example>

    public class
    ConnectionFactory : IConnectionFactory
    {
        // -------
        // --- x
        // -------

        private Type        _ConnectionClass;
        /// <summary>
        /// Shared cache of connection factories, keyed by the assembly-qualified connection class
        /// name. Two providers with different names but the same assembly and connection class
        /// share one factory, and so share its OpenOnCreate setting. The dictionary has no locking,
        /// so concurrent first calls can each create and store a factory.
        /// </summary>
        private static
        IDictionary         _Factories          = new HybridDictionary();
        private bool        _OpenOnCreate       = false;
        private Provider    _Provider           = null;

        // -------
        // --- Constructors
        // -------

        /// <summary>
        /// Creates an instance of the <see cref="IConnectionFactory">connection factory</see> in order to return 
        /// a connection for the specific <see cref="Provider">provider</see>
        /// </summary>
        /// <param name="provider">
        /// A <see cref="Provider">provider</see> object that defines the .NET data provider.
        /// </param>

        public
        ConnectionFactory(
            Provider    provider
        )
        {
            if ( provider == null )
            {
                throw new ArgumentNullException("provider");
            }

            // Connections start closed unless a caller later sets OpenOnCreate on this factory.
            _OpenOnCreate  = false;
            _Provider       = provider;
        }

        // -------
        // --- x
        // -------

        /// <summary>
        /// Returns a new instance of a connection using the <see cref="DataSource"/> that has been set as default
        /// via the <see cref="DataAccessConfig.DefaultDataSource"/> property.
        /// </summary>
        /// <remarks>
        /// If a default <see cref="DataSource"/> has not been configured, this method will throw an <see cref="Exception"/>.
        /// </remarks>
        /// <exception cref="Exception">Thrown when the default <see cref="DataSource"/> has not been configured.</exception>
        public static IDbConnection
        CreateConnection()
        {
            if ( DataAccessConfig.DefaultDataSource == null )
            {
                throw new Exception(DataAccessConfig.ERROR_DefaultDataSourceNotSpecified);
            }

            // The default is read at call time, so changes to DataAccessConfig.DefaultDataSource
            // apply to the next call.
            return CreateConnectionToDataSource(DataAccessConfig.DefaultDataSource);
        }

        // -------
        // --- x
        // -------

        /// <summary>
        /// Creates an instance of an <see cref="IDbConnection"/>.
        /// </summary>
        /// <param name="provider">
        /// A <see cref="Provider"/> object that defines the .NET data provider.
        /// </param>
        /// <param name="connectionString">
        /// A connection string defining the connection.
        /// </param>

        public static IDbConnection
        CreateConnection(
            Provider    provider,
            string      connectionString
        )
        {
            return GetConnectionFactory(provider).CreateConnection(connectionString);
        }

        // -------
        // --- x
        // -------

        /// <summary>
        /// Creates an instance of the connection for <c>OleDb</c>, <c>SqlServer</c>, <c>Odbc</c>, or 
        /// <c>Oracle</c>.
        /// </summary>
        /// <param name="dataSource">
        /// An instance of the <see cref="DataSource"/> object to be connected.
        /// </param>
        /// <remarks>
        /// If the specific <see cref="IConnectionFactory">connection factory</see> is not already in 
        /// the cached dictionary, a new instance is created.
        /// </remarks>
        /// <returns>
        /// An <see cref="IDbConnection">connection</see> for the specified <see cref="DataSource">data source</see>.
        /// </returns>

        public static IDbConnection
        CreateConnectionToDataSource(
            DataSource      dataSource
        )
        {
            if ( dataSource == null )
            {
                throw new ArgumentNullException("dataSource");
            }

            return GetConnectionFactory(dataSource.Provider).CreateConnection(dataSource.ConnectionString);
        }

        // -------
        // --- x
        // -------

        /// <summary>
        /// Creates an instance of the connection for <c>OleDb</c>, <c>SqlServer</c>, <c>Odbc</c>, or 
        /// <c>Oracle</c>.
        /// </summary>
        /// <param name="dataSourceName">
        /// The name of the data source to be connected. This method looks up the specified <see cref="DataSource"/>
        /// instance in the <see cref="DataAccessConfig.DataSources"/> collection.
        /// </param>
        /// <remarks>
        /// If the specific <see cref="IConnectionFactory">connection factory</see> is not already in 
        /// the cached dictionary, a new instance is created.
        /// </remarks>
        /// <returns>
        /// An <see cref="IDbConnection">connection</see> for the specified <see cref="DataSource">data source</see>.
        /// </returns>

        public static IDbConnection
        CreateConnectionToDataSource(
            String          dataSourceName
        )
        {
            // An empty name is rejected with ArgumentNullException, the same as null.
            if ( ( dataSourceName == null ) || ( dataSourceName.Length < 1 ) )
            {
                throw new ArgumentNullException("dataSourceName");
            }

            // Find throws when the name is not configured, so dataSource is never null on the next
            // line.
            DataSource dataSource = DataAccessConfig.DataSources.Find(dataSourceName);

            return GetConnectionFactory(dataSource.Provider).CreateConnection(dataSource.ConnectionString);
        }

        // -------
        // --- x
        // -------

        /// <summary>
        /// Creates an instance of <see cref="IConnectionFactory"/>.
        /// </summary>
        /// <param name="provider">
        /// A <see cref="Provider"/> object that defines the .NET data provider.
        /// </param>
        /// <remarks>
        /// If the specific <see cref="IConnectionFactory">connection factory</see> is not already in 
        /// the cached dictionary, a new instance is created by calling the <see cref="ConnectionFactoryFactory.CreateConnectionFactory(Provider)"/>.
        /// </remarks>

        public static IConnectionFactory
        GetConnectionFactory(
            Provider    provider
        )
        {
            if ( provider == null )
            {
                throw new ArgumentNullException("provider");
            }

            IConnectionFactory cf;

            // Builds the cache key, for example "System.Data.SqlClient.SqlConnection, System.Data,
            // Version=..." from the provider's class and assembly names. The key depends only on
            // these two values, not on the provider's Name.
            string QualifiedConnectionClassName = Assembly.CreateQualifiedName(provider.AssemblyName,provider.ConnectionClassName);

            cf = _Factories[QualifiedConnectionClassName] as IConnectionFactory;

            if ( cf == null )
            {
                // Goes through the replaceable ConnectionFactoryFactory.Factory, so a custom
                // factory type is cached and reused from then on.
                cf = ConnectionFactoryFactory.CreateConnectionFactory(provider);

                _Factories[QualifiedConnectionClassName] = cf;
            }

            return cf;
        }

        // -------
        // --- x
        // -------

        /// <summary>
        /// If true, the <see cref="CreateConnection(string)"/> function will open the connection before returning.
        /// </summary>
        public virtual bool
        OpenOnCreate
        {
            get
            {
                return _OpenOnCreate;
            }

            set
            {
                _OpenOnCreate = value;
            }
        }

        // -------
        // --- x
        // -------

        /// <summary>
        /// A <see cref="Provider">Provider</see> object defining the characteristics of the provider whose connections 
        /// the <see cref="IConnectionFactory"/> will create.
        /// </summary>
        public Provider
        Provider
        {
            get
            {
                return _Provider;
            }

            set
            {
                // Changing the provider after the first connection has no effect on the class
                // created, because _ConnectionClass is resolved once and kept.
                _Provider = value;
            }
        }

        // -------
        // --- x
        // -------

        /// <summary>
        /// Creates a new connection of the specified type and initializes the <c>ConnectionString</c> property.
        /// </summary>
        /// <param name="connectionString">The connection string used to establish the connection.</param>
        /// <remarks>
        /// If the <see cref="OpenOnCreate"/> property is true, the connection will be
        /// created and opened before the function returns.
        /// </remarks>
        /// <exception cref="ArgumentNullException">Thrown if nil or blank connection string specified.</exception>
        /// <returns>
        /// Returns an <see cref="IDbConnection"/> instance, open or closed.
        /// </returns>
        public
        IDbConnection
        CreateConnection(
            string      connectionString
        )
        {
            if ( ( connectionString == null ) || ( connectionString.Length < 1 ) )
            {
                throw new ArgumentNullException("connectionString");
            }

            IDbConnection cn = InternalCreateConnection();

            // The connection string must be set before Open is called.
            cn.ConnectionString = connectionString;

            if ( OpenOnCreate )
            {
                // If Open throws, the created connection is not returned to the caller and is not
                // disposed here.
                cn.Open();
            }

            return cn;
        }

        // -------
        // --- x
        // -------

        /// <summary>
        /// Creates a new, unopened instance of the provider's connection class.
        /// </summary>
        /// <returns>
        /// Returns an <see cref="IDbConnection"/> instance.
        /// </returns>

        protected
        virtual
        IDbConnection
        InternalCreateConnection()
        {
            // The type is loaded once per factory instance and reused. GetType with true throws
            // TypeLoadException when the class name is not found, instead of returning null.
            if ( _ConnectionClass == null )
            {
                Assembly    asm = Assembly.Load(this.Provider.AssemblyName);

                _ConnectionClass = asm.GetType(this.Provider.ConnectionClassName,true);
            }

            // The class must have a public parameterless constructor and implement IDbConnection,
            // otherwise this throws at run time.
            return (IDbConnection)Activator.CreateInstance(_ConnectionClass);
        }
    }
}
