namespace GenericSql
{
    using System;
    using System.Configuration;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// Handles the Talvotix.DataAccess.Providers section of the application's configuration file.
    /// </summary>

    public class
    DataProvidersSectionHandler : IConfigurationSectionHandler
    {
        /// <summary>
        /// Called when the configuration system is building the cached data, so it can store it
        /// away to be returned if another call is made to GetConfig() for this section.
        /// </summary>
        /// <param name="parent">The parent object, as returned by the parent section handler.</param>
        /// <param name="configContext">The configuration context object.</param>
        /// <param name="section">
        /// The <see cref="XmlNode">section node</see> from the application's configuration file.
        /// </param>
        /// <returns>Always <c>null</c>; the providers are added to <see cref="DataAccessConfig.Providers"/>.</returns> 
        /// <exception cref="Exception">The specified default provider was not found.</exception>

        public
        object
        Create(
            object      parent,
            object      configContext,
            XmlNode     section
        )
        {
            // A serializer for Provider is built on each call, which happens when the
            // configuration section is read.
            XmlSerializer   XS              = new XmlSerializer(typeof(GenericSql.Provider));

            // -------
            // --- Process each provider ...
            // -------

            foreach( XmlNode ProviderNode in section.SelectNodes("Provider") )
            {
                GenericSql.Provider P = (GenericSql.Provider)XS.Deserialize(new XmlNodeReader(ProviderNode));

                // A configured provider takes the place of a built-in one of the same name (Add
                // threw there), so a provider name the code asks for can be pointed elsewhere.
                DataAccessConfig.Providers[P.Name] = P;
            } // for

            // -------
            // --- If a default provider was indicated, set is ...
            // -------

            XmlAttribute   DefaultProviderAttribute = section.Attributes["defaultProvider"];

            if ( DefaultProviderAttribute != null )
            {
                string DefaultProviderName = DefaultProviderAttribute.Value;

                if ( DefaultProviderName != null )
                {
                    if ( DefaultProviderName.Length > 0 )
                    {
                        // Looked up only after every Provider element is added, so the default may
                        // name either a built-in provider or one defined in this section.
                        DataAccessConfig.DefaultProvider    = DataAccessConfig.Providers[DefaultProviderName];

                        if ( DataAccessConfig.DefaultProvider == null )
                        {
                            // An unknown name leaves DefaultProvider set to null before this
                            // exception is thrown.
                            throw new Exception(string.Format("Default provider \"{0}\" not found",DefaultProviderName));
                        }
                    } // if
                } // if
            } // if

            // -------

            return null;
        }
    }
}
