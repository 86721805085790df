namespace GenericSql
{
    /// <summary>
    /// This class contains static methods used for processing the data access information configured in the application's
    /// configuration file.
    /// </summary>

    public class
    DataAccessConfig
    {
        // -------
        // --- x
        // -------

        /// <summary>
        /// This is the error thrown when a caller tries to create a data source connection without specifying
        /// the name of the data source, and no default data source has been specified. <para>To specify the 
        /// default data source, set the static <see cref="DefaultDataSource"/> property to the desired value.</para>
        /// </summary>
        public const string
        ERROR_DefaultDataSourceNotSpecified = "Default data source not specified.";

        // -------
        // --- x
        // -------

        /// <summary>
        /// This is the error text for the case that no default provider has been specified. <para>To specify the 
        /// default provider, set the static <see cref="DefaultProvider"/> property to the desired value.</para>
        /// </summary>
        public const string
        ERROR_DefaultProviderNotSpecified = "Default provider not specified.";

        // -------
        // --- x
        // -------

        /// <summary>
        /// Name of the odbc provider.
        /// </summary>

        public const string
        DEFAULTPROVIDER_Odbc = "Talvotix.Default.Odbc";

        /// <summary>
        /// Name of the Ole Db provider.
        /// </summary>

        public const string
        DEFAULTPROVIDER_OleDb = "Talvotix.Default.OleDb";

        /// <summary>
        /// Name of the Oracle provider.
        /// </summary>

        public const string
        DEFAULTPROVIDER_Oracle = "Talvotix.Default.Oracle";

        /// <summary>
        /// Name of the Sql Server provider.
        /// </summary>

        public const string
        DEFAULTPROVIDER_SqlServer = "Talvotix.Default.SqlServer";

        // -------
        // --- x
        // -------

        /// <summary>
        /// Name of the SqlCompact provider.
        /// </summary>
        public const string DEFAULTPROVIDER_SqlCompact = "Talvotix.Default.SqlCompact";

        // -------
        // --- x
        // -------

        private static DataSource           _DefaultDataSource  = null;
        /// <summary>
        /// Set only by configuration or callers; Initialize does not reset it or the default data
        /// source.
        /// </summary>
        private static Provider             _DefaultProvider    = null;

        // -------
        // --- x
        // -------

        private static DataSourceDictionary _DataSources        = new DataSourceDictionary();
        /// <summary>
        /// Becomes true only after the built-in providers are added and both configuration sections
        /// have been read.
        /// </summary>
        private static bool                 _Initialized        = false;
        private static ProviderDictionary   _Providers          = new ProviderDictionary();

        // -------
        // --- Constructors
        // -------

        /// <summary>
        /// DataAccessConfig constructor.
        /// </summary>
        /// <remarks>
        /// The class only has static members and cannot be instantiated.
        /// </remarks>

        private
        DataAccessConfig()
        {
        }

        // -------
        // --- x
        // -------

        /// <summary>
        /// The collection of <see cref="GenericSql.DataSource"/> objects that make up all the data sources configured in the application.
        /// </summary>
        public static DataSourceDictionary
        DataSources
        {
            get
            {
                return _DataSources;
            }
        }

        // -------
        // --- x
        // -------

        /// <summary>
        /// The <see cref="GenericSql.DataSource"/> to connect when <see cref="GenericSql.ConnectionFactory.CreateConnection()"/> is called and no 
        /// data source is specified.
        /// </summary>
        public static DataSource
        DefaultDataSource
        {
            get
            {
                return _DefaultDataSource;
            }

            set
            {
                _DefaultDataSource = value;
            }
        }

        // -------
        // --- x
        // -------

        /// <summary>
        /// The <see cref="GenericSql.Provider"/> to use when creating a data adapter or 
        /// connection and none was specified.
        /// </summary>
        public static Provider
        DefaultProvider
        {
            get
            {
                return _DefaultProvider;
            }

            set
            {
                _DefaultProvider = value;
            }
        }

        // -------
        // --- x
        // -------

        /// <summary>
        /// This is true after the class has been initialized.
        /// </summary>
        public static bool
        Initialized
        {
            get
            {
                return _Initialized;
            }
        }

        // -------
        // --- x
        // -------

        /// <summary>
        /// This is the collection of Provider objects as configured in the application's configuration file
        /// and the providers built into the application.
        /// </summary>
        public static ProviderDictionary
        Providers
        {
            get
            {
                return _Providers;
            }
        }

        // -------
        // --- x
        // -------

        /// <summary>
        /// Initializes the <c>DataAccess</c> class.
        /// </summary>
        /// <remarks>Always initializes, even if <c>Initialized</c> is true.</remarks>

        public static void
        Initialize()
        {
            // -------
            // --- If the method has been called previously (currently Initialize may be called multiple timees)
            // ---     then the provider's collection may contain some data.
            // -------

            if ( _Providers != null )
            {
                // Only the providers are cleared. The data sources are not cleared, so a repeated
                // Initialize re-adds them from configuration, and a duplicate name makes the Add
                // in the section handler throw. Data sources also keep references to the Provider
                // objects created by the earlier run.
                _Providers.Clear();
            }

            // -------
            // --- Create the default providers.
            // -------

            Provider p;

            // -------
            // --- Odbc
            // -------

            p       = new Provider("System.Data, Version=1.0.3300.0, Culture=neutral, PublicKeyToken=b77a5c561934e089",
                                    "System.Data.Odbc.OdbcConnection",
                                    "System.Data.Odbc.OdbcDataAdapter",
                                    "System.Data.Odbc.OdbcCommandBuilder",
                                    DataAccessConfig.DEFAULTPROVIDER_Odbc);

            // Built-in providers are added before configuration is read, so a configured provider
            // with the same name replaces the built-in one (the providers handler sets it by name).
            _Providers.Add(p.Name,p);

            // -------
            // --- OLEDB
            // -------

            p       = new Provider("System.Data, Version=1.0.3300.0, Culture=neutral, PublicKeyToken=b77a5c561934e089",
                                    "System.Data.OleDb.OleDbConnection",
                                    "System.Data.OleDb.OleDbDataAdapter",
                                    "System.Data.OleDb.OleDbCommandBuilder",
                                    DataAccessConfig.DEFAULTPROVIDER_OleDb);

            _Providers.Add(p.Name,p);

            // -------
            // --- Oracle
            // -------

            p       = new Provider("Oracle.DataAccess, Version=9.2.0.2100, Culture=neutral, PublicKeyToken=89b483f429c47342",
                                    "Oracle.DataAccess.Client.OracleConnection",
                                    "Oracle.DataAccess.Client.OracleDataAdapter",
                                    "Oracle.DataAccess.Client.OracleCommandBuilder",
                                    DataAccessConfig.DEFAULTPROVIDER_Oracle);

            _Providers.Add(p.Name,p);

            // -------
            // --- SQL Server
            // -------

            p       = new Provider("System.Data, Version=1.0.3300.0, Culture=neutral, PublicKeyToken=b77a5c561934e089",
                                    "System.Data.SqlClient.SqlConnection",
                                    "System.Data.SqlClient.SqlDataAdapter",
                                    "System.Data.SqlClient.SqlCommandBuilder",
                                    DataAccessConfig.DEFAULTPROVIDER_SqlServer);

            _Providers.Add(p.Name,p);

            // -------
            // --- Sql Compact
            // -------
            p = new Provider("System.Data.SqlServerCe, Version=3.5.1.0, Culture=neutral, PublicKeyToken= 89845dcd8080cc91",
                                    "System.Data.SqlServerCe.SqlCeConnection",
                                    "System.Data.SqlServerCe.SqlCeDataAdapter",
                                    "System.Data.SqlServerCe.SqlCeCommandBuilder",
                                    DataAccessConfig.DEFAULTPROVIDER_SqlCompact);
            // Oracle and SqlCompact refer to assemblies outside the framework. A missing assembly
            // is reported only when a connection or adapter is first created, not here.
            _Providers.Add(p.Name, p);

            // -------
            // --- OK, see what providers, data sources, or defaults have been defined in the app's config
            // --- file.  Note that we *don't* call ConfigurationSettings.AppSettings.  When we're running
            // --- within an AppDomain don't own (e.g. we're a business object inside SQL Server), AppSettings
            // --- would always return null.
            // -------

            // -------
            // --- Process Providers
            // -------

            System.Configuration.ConfigurationSettings.GetConfig("Talvotix.DataAccess.Providers");

            // -------
            // --- Process Data Sources
            // -------

            System.Configuration.ConfigurationSettings.GetConfig("Talvotix.DataAccess.DataSources");

            // Providers must be read before data sources, because each data source resolves its
            // providerName against Providers while it is deserialized.
            _Initialized    = true;
        }
    }
}
