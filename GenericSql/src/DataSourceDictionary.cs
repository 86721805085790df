namespace GenericSql
{
    using System.Collections.Specialized;

    /// <summary>
    /// This collection stores <see cref="GenericSql.DataSource"/> objects accessible by a simple name.
    /// </summary>

    public class DataSourceDictionary : HybridDictionary
    {
        /// <summary>
        /// Sets or retrieves an <see cref="GenericSql.DataSource"/> object by the supplied name.
        /// </summary>
        public new DataSource this[object key]
        {
            get
            {
                // HybridDictionary returns null for a missing key, so this returns null instead of
                // throwing; Find turns that null into an exception.
                return (DataSource)base[key];
            }

            set
            {
                base[key] = value;
            }
        }

        /// <summary>
        /// Locates an <see cref="GenericSql.DataSource"/> object by its key. Returns the object if found, otherwise throws an exception.
        /// </summary>
        /// <exception cref="System.Exception">Thrown if the key name is not found in the collection.</exception>
        public
        DataSource
        Find
        (
            object  key
        )
        {
            DataSource  DS  = this[key];

            if ( DS == null )
            {
                // A key that is present but holds a null value is reported as not found.
                throw new System.Exception(string.Format("DataSource \"{0}\" not found.",key));
            }

            return DS;
        }
    }
}
