namespace DRADEZA
{
    /// <summary>
    /// Type of a portal metadata that an index is mapped to; stored by name in the DMSType
    /// attribute of a DMSIndex. The portal's type names (VARCHAR, INTEGER, SIMPLE_LIST...) and
    /// the plugin's own kinds (Text, Number, Date, Money, Other) are both used by name.
    /// </summary>
    public enum DMSType
    {
        None,
        VARCHAR,
        INT,
        INTEGER,
        DATE,
        DECIMAL,
        TEXT,
        STRING,
        CHARACTERS,
        ALPHANUMERIC,
        FORMATED,
        NUMERIC,
        STATIC,
        LIST,
        SIMPLE_LIST,
        MULTI_LIST,
        Other,
        Text,
        Number,
        Date,
        Money
    }
}
