namespace GenericSql
{
    /// <summary>
    /// This object factory returns an instance of:
    /// <para><c>IConnectionFactory</c> for a specified provider</para>
    /// </summary>
    /// <example>
    /// This sample shows how to call the <see cref="CreateConnectionFactory"/> method
    /// <code>
    /// IConnectionFactory CF = ConnectionFactoryFactory.CreateConnectionFactory(DataAccessConfig.Providers[DataAccessConfig.DEFAULTPROVIDER_OleDb]);
    /// </code>
    /// </example>

    public class
    ConnectionFactoryFactory : IConnectionFactoryFactory
    {
        /// <summary>
        /// The instance behind the static Factory property; replacing it changes what every later
        /// CreateConnectionFactory call builds, but factories already cached by
        /// ConnectionFactory.GetConnectionFactory keep being returned.
        /// </summary>
        private static IConnectionFactoryFactory _ConnectionFactoryFactory = new ConnectionFactoryFactory();

        /// <summary>
        /// This property defines the factory used to create connection factories.
        /// </summary>
        public static IConnectionFactoryFactory
        Factory
        {
            get
            {
                return _ConnectionFactoryFactory;
            }

            set
            {
                // Null is accepted here; a null factory makes the next CreateConnectionFactory
                // call throw NullReferenceException.
                _ConnectionFactoryFactory = value;
            }
        }

        /// <summary>
        /// This method simply calls the <see cref="IConnectionFactoryFactory.VirtualCreateConnectionFactory"/> method of the <see cref="Factory"/>.
        /// </summary>
        public static IConnectionFactory
        CreateConnectionFactory(
            Provider    provider
        )
        {
            return Factory.VirtualCreateConnectionFactory(provider);
        }

        /// <summary>
        /// This method creates a new instance of the <see cref="ConnectionFactory"/> class. <para>If the subclass creates a customized connection factory 
        /// object, this method can be overridden to create a customized version of the factory.</para>
        /// </summary>
        public virtual IConnectionFactory
        VirtualCreateConnectionFactory(
            Provider    provider
        )
        {
            // Each call returns a new, uncached factory; caching per provider is done by
            // ConnectionFactory.GetConnectionFactory.
            return new ConnectionFactory(provider);
        }
    }
}
