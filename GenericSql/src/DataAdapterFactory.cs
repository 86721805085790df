namespace GenericSql
{
    using System;
    using System.Collections;
    using System.Collections.Specialized;
    using System.Data;
    using System.Reflection;

    /// <summary>
    /// Use this object to create adapters for the <c>OleDb</c>, <c>SqlServer</c>, or 
    /// <c>Oracle</c> .NET Framework data providers.
    /// <para>To create an adapter for a specific provider, call the <see cref="GetAdapterFactory"/>
    /// method passing the <see cref="Provider"/> instance specifying the desired .NET data provider. This method
    /// will return an instance of an <see cref="IDataAdapterFactory"/> for the specific .NET data provider.</para>
    /// <para>The factory will cache instances of factories already created in order to provide efficiency.</para>
    /// </summary>
    /// <example>
    /// This sample shows how to call the <see cref="GetAdapterFactory"/> method
    /// <code lang="cs">
    /// IDataAdapterFactory DAF = DataAdapterFactory.GetAdapterFactory(DataAccessConfig.Providers[DataAccessConfig.DEFAULTPROVIDER_OleDb]);
    /// IDbDataAdapter DA       = DAF.CreateAdapter(...);
    /// </code>
    /// </example>

    public class
    DataAdapterFactory : IDataAdapterFactory
    {
        // -------
        // --- x
        // -------

        private const string
        ERROR_AdapterClassNameMissing = "AdapterClassName not defined for provider \"{0}\".";

        /// <summary>
        /// Resolved once on first use and kept for the lifetime of this factory.
        /// </summary>
        private Type    _AdapterClass;
        /// <summary>
        /// Shared cache keyed by the assembly-qualified adapter class name, with no locking.
        /// Providers that share an adapter class share one factory.
        /// </summary>
        private static
        IDictionary     _Factories  = new HybridDictionary();
        private Provider            _Provider   = null;

        // -------
        // --- x
        // -------

        public static IDbDataAdapter
        CreateAdapter(
            Provider    provider
        )
        {
            return GetAdapterFactory(provider).CreateAdapter();
        }

        // -------
        // --- x
        // -------

        public static IDbDataAdapter
        CreateAdapter(
            Provider    provider,
            IDbCommand  command
        )
        {
            return GetAdapterFactory(provider).CreateAdapter(command);
        }

        // -------
        // --- x
        // -------

        public static IDbDataAdapter
        CreateAdapter(
            Provider    provider,
            string      selectCommandText,
            IDbConnection   connection
        )
        {
            return GetAdapterFactory(provider).CreateAdapter(selectCommandText,connection);
        }

        // -------
        // --- x
        // -------

        /// <summary>
        /// Returns an instance of <see cref="IDataAdapterFactory"/>.
        /// </summary>
        /// <param name="provider">
        /// A <see cref="Provider"/> object that defines the .NET data provider.
        /// </param>
        /// <remarks>
        /// If the specific <see cref="IDataAdapterFactory">adapter factory</see> is not already in 
        /// the cached dictionary, a new instance is created.
        /// </remarks>

        public static IDataAdapterFactory
        GetAdapterFactory(
            Provider    provider
        )
        {
            if ( provider == null )
            {
                throw new ArgumentNullException("provider");
            }

            // -------
            // --- Verify that the specified provider is configured legally
            // -------

            if ( ( provider.AdapterClassName == null ) || ( provider.AdapterClassName.Length < 1 ) )
            {
                // This is checked before building the cache key, so a provider without an adapter
                // class never reaches the cache.
                throw new Exception(string.Format(ERROR_AdapterClassNameMissing,provider.Name));
            }

            // -------

            IDataAdapterFactory DAF;

            string QualifiedAdapterClassName = Assembly.CreateQualifiedName(provider.AssemblyName,provider.AdapterClassName);

            DAF = _Factories[QualifiedAdapterClassName] as IDataAdapterFactory;

            if ( DAF == null )
            {
                // Unlike connection factories, this is always the concrete DataAdapterFactory; no
                // replaceable factory is consulted.
                DAF = new DataAdapterFactory(provider);

                _Factories[QualifiedAdapterClassName] = DAF;
            }

            return DAF;
        }

        // -------
        // --- x
        // -------

        /// <summary>
        /// The provider definition for the data accss client used by adapters created by this object. You must set the value of this property
        /// before the object will be usable.
        /// </summary>
        public Provider
        Provider
        {
            set
            {
                if ( value == null )
                {
                    throw new ArgumentNullException("Provider");
                }

                if ( ( value.AdapterClassName == null ) || ( value.AdapterClassName.Length < 1 ) )
                {
                    throw new Exception(string.Format(ERROR_AdapterClassNameMissing,value.Name));
                }

                // Replacing the provider after the first adapter is made has no effect, because
                // _AdapterClass is already resolved.
                _Provider = value;
            }

            // -------

            get
            {
                return _Provider;
            }
        }

        // -------
        // --- Constructors
        // -------

        /// <summary>
        /// Create an instance of the class
        /// </summary>
        /// <param name="provider">
        /// The provider definition for the data accss client used by adapters created by this object. 
        /// </param>

        public
        DataAdapterFactory(
            Provider    provider
        )
        {
            // Going through the property applies its null and AdapterClassName checks to the
            // constructor argument as well.
            Provider = provider; // use the property
        }

        // -------
        // --- x
        // -------

        /// <summary>
        /// Creates a new instance of the <see cref="IDbDataAdapter"/> with no properties initialized.
        /// </summary>

        public
        IDbDataAdapter
        CreateAdapter()
        {
            return InternalCreateAdapter();
        }

        // -------
        // --- x
        // -------

        /// <summary>
        /// Creates a new instance of the <see cref="IDbDataAdapter"/> with the specified <see cref="IDbCommand"/> assigned as its <c>SelectCommand</c>.
        /// </summary>
        /// <param name="command">
        /// An instance of the <see cref="IDbCommand"/> used by the <see cref="IDbDataAdapter"/> to fill the underlying <see cref="DataSet"/> when 
        /// <see cref="IDataAdapter.Fill(DataSet)"/> is called.
        /// </param>

        public
        IDbDataAdapter
        CreateAdapter(
            IDbCommand    command
        )
        {
            IDbDataAdapter DA = InternalCreateAdapter();

            // A null command is accepted and leaves SelectCommand unset.
            DA.SelectCommand  = command;

            return DA;
        }

        // -------
        // --- x
        // -------

        /// <summary>
        /// Creates a new instance of the <see cref="IDbDataAdapter"/> with the specified <c>SelectCommand</c> and connection properties set.
        /// </summary>
        /// <remarks>
        /// The <c>SelectCommand.Connection</c> property will be set to the specified connection.
        /// </remarks>

        public
        IDbDataAdapter
        CreateAdapter(
            string          selectCommandText,
            IDbConnection   connection
        )
        {
            if ( ( selectCommandText == null ) || ( selectCommandText.Length < 1 ) )
            {
                throw new ArgumentNullException("selectCommandText");
            }

            if ( connection == null )
            {
                throw new ArgumentNullException("connection");
            }

            IDbDataAdapter DA = InternalCreateAdapter();

            // The command comes from the connection, so it is bound to that connection and created
            // by that connection's provider, whatever the provider of this factory is.
            DA.SelectCommand                = connection.CreateCommand();
            DA.SelectCommand.CommandText    = selectCommandText;

            return DA;
        }

        // -------
        // --- x
        // -------

        /// <summary>
        /// Called from the CreateAdapter methods to create an instance of the data accss client.
        /// </summary>

        protected
        virtual
        IDbDataAdapter
        InternalCreateAdapter()
        {
            if ( _AdapterClass == null )
            {
                Assembly    asm = Assembly.Load(this.Provider.AssemblyName);

                // Throws TypeLoadException if the class is not in the assembly; the created
                // instance must implement IDbDataAdapter.
                _AdapterClass = asm.GetType(this.Provider.AdapterClassName,true);
            }

            return (IDbDataAdapter)Activator.CreateInstance(_AdapterClass);
        }
    }
}
