namespace GenericSql
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// This class represents a datasource .. a set of connection information such as the database type,
    /// the server and database name, user name and password, and any other connection parameters, all
    /// referred to by a simple name.
    /// </summary>

    [Serializable]
    public class
    DataSource
    {
        private string          _ConnectionString;
        private string          _Name;
        private Provider        _Provider;

        /// <summary>
        /// The name of the <see cref="GenericSql.Provider"/> that will be connected to when a connection
        /// is created.
        /// </summary>
        [XmlAttribute(DataType="string",AttributeName="providerName")]
        public string
        ProviderName
        {
            get
            {
                // Throws NullReferenceException if neither the provider nor the provider name has
                // been set, as after the parameterless constructor.
                return _Provider.Name;
            }

            set
            {
                if ( ( value == null ) || ( value.Length < 1 ) )
                {
                    throw new System.Runtime.Serialization.SerializationException("ProviderName must be specified.");
                }

                // Resolved at assignment time, so the provider must already be registered.
                // Deserializing a data source before the providers section has been read makes
                // Find throw.
                _Provider = DataAccessConfig.Providers.Find(value);
            }
        }

        /// <summary>
        /// The string that will be used when making a connection to the <see cref="GenericSql.Provider"/> that is 
        /// specified by the private member _Provider.
        /// </summary>
        [XmlAttribute(DataType="string",AttributeName="connectionString")]
        public string
        ConnectionString
        {
            get
            {
                return _ConnectionString;
            }

            set
            {
                if ( ( value == null ) || ( value.Length < 1 ) )
                {
                    // An empty string is rejected the same as null.
                    throw new ArgumentNullException("ConnectionString");
                }

                _ConnectionString = value;
            }
        }

        /// <summary>
        /// A string used to identify the <see cref="DataSource"/> object when it is added to the
        /// <see cref="GenericSql.DataSourceDictionary">DataSourceDictionary</see>.
        /// </summary>
        [XmlAttribute(DataType="string",AttributeName="name")]
        public string
        Name
        {
            get
            {
                return _Name;
            }

            set
            {
                // Not validated; a null name makes the Add into DataSourceDictionary throw.
                _Name = value;
            }
        }

        /// <summary>
        /// The <see cref="GenericSql.Provider"/> that will be connected to when a connection
        /// is created.
        /// </summary>
        [XmlIgnore]
        public Provider
        Provider
        {
            get
            {
                return _Provider;
            }

            set
            {
                if ( value == null )
                {
                    throw new ArgumentNullException("Provider");
                }

                _Provider = value;
            }
        }

        /// <summary>
        /// For serialization ONLY!  This constructor leaves all properties unset.
        /// It is public only so that serialization can take place.
        /// </summary>
        [Obsolete("This public constructor with no parameter is not really obsolete, but is reserved for serialization.",false)]
        public
        DataSource()
        {
        }

        /// <summary>
        /// The normal constructor for making an unnamed data source.
        /// </summary>
        /// <param name="provider">The <see cref="GenericSql.Provider"/> that will be connected to when a connection
        /// is created.</param>
        /// <param name="connectionString">The string that will be used when making a connection to the data source.</param>
        public
        DataSource(
            Provider    provider,
            string      connectionString
        ) : this(provider,connectionString,null)
        {

        }

        /// <summary>
        /// The normal constructor for making a data source.
        /// </summary>
        /// <param name="name">The name of the data source (for later use with <see cref="DataSourceDictionary.Find"/>).</param>
        /// <param name="provider">The <see cref="GenericSql.Provider"/> that will be connected to when a connection
        /// is created.</param>
        /// <param name="connectionString">The string that will be used when making a connection to the data source with the specified 
        /// name.</param>
        public
        DataSource(
            Provider    provider,
            string      connectionString,
            string      name
        )
        {
            if ( provider == null )
            {
                throw new ArgumentNullException("provider");
            }

            if ( ( connectionString == null ) || ( connectionString.Length < 1 ) )
            {
                throw new ArgumentNullException("connectionString");
            }

            _ConnectionString   = connectionString;
            _Name               = name;
            _Provider           = provider;
        }

        /// <summary>
        /// Returns a string representation of the object.
        /// </summary>
        /// <returns>string</returns>
        public override string
        ToString()
        {
            // Throws NullReferenceException while no provider is set.
            return "Provider: " + Provider.ToString() + ", ConnectionString: " + ConnectionString;
        }
    }
}
