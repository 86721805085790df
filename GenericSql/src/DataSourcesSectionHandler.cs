namespace GenericSql
{
    using System;
    using System.Configuration;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// Handles the Talvotix.DataAccess.DataSources section of the application's configuration file.
    /// </summary>

    public class
    DataSourcesSectionHandler : IConfigurationSectionHandler
    {
        /// <summary>
        /// Called when the configuration system is building the cached data, so it can store it
        /// away to be returned if another call is made to GetConfig() for this section.
        /// </summary>
        /// <param name="parent">The parent object, as returned by the parent section handler.</param>
        /// <param name="configContext">The configuration context object.</param>
        /// <param name="section">
        /// An <see cref="XmlNode">XmlDocument instance</see> for the section from the application's configuration file.
        /// </param>
        /// <returns>Always <c>null</c>; the data sources are added to <see cref="DataAccessConfig.DataSources"/>.</returns> 
        /// <exception cref="Exception">The specified default data source was not found.</exception>

        public
        object
        Create(
            object      parent,
            object      configContext,
            XmlNode     section
        )
        {
            // Every DataSource element must name a provider that is already registered, or its
            // ProviderName setter throws while this element is deserialized.
            XmlSerializer   XS              = new XmlSerializer(typeof(GenericSql.DataSource));

            // -------
            // --- Process each data source ...
            // -------

            foreach( XmlNode DataSourceNode in section.SelectNodes("DataSource") )
            {
                GenericSql.DataSource DS = (GenericSql.DataSource)XS.Deserialize(new XmlNodeReader(DataSourceNode));

                // A duplicate or missing name makes Add throw. A repeated Initialize also fails
                // here, because the data sources are never cleared.
                DataAccessConfig.DataSources.Add(DS.Name,DS);
            } // foreach

            // -------
            // --- If a default data source was indicated, set is ...
            // -------

            XmlAttribute DefaultDataSourceAttribute = section.Attributes["defaultDataSource"];

            if ( DefaultDataSourceAttribute != null )
            {
                string DefaultDataSourceName = DefaultDataSourceAttribute.Value;

                if ( DefaultDataSourceName != null )
                {
                    if ( DefaultDataSourceName.Length > 0 )
                    {
                        // Resolved after all entries are added, so the default may be any data
                        // source listed in this section.
                        DataAccessConfig.DefaultDataSource  = DataAccessConfig.DataSources[DefaultDataSourceName];

                        if ( DataAccessConfig.DefaultDataSource == null )
                        {
                            throw new Exception(string.Format("Default data source \"{0}\" not found",DefaultDataSourceName));
                        }
                    } // if
                } // if
            } // if

            // -------

            return null;
        }
    }
}
