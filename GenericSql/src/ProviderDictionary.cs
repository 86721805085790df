namespace GenericSql
{
    using System.Collections.Specialized;

    /// <summary>
    /// This collection stores <see cref="GenericSql.Provider"/> objects by name. The indexer gives
    /// null for an absent name; Find throws.
    /// </summary>
    public class ProviderDictionary : HybridDictionary
    {
        public new Provider this[object key]
        {
            get { return (Provider)base[key]; }
            set { base[key] = value; }
        }

        public Provider Find(object key)
        {
            Provider p = this[key];
            if (p == null)
            {
                throw new System.Exception(string.Format("Provider \"{0}\" not found.", key));
            }
            return p;
        }
    }
}
