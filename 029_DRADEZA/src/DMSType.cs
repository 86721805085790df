namespace DRADEZA
{
    /// <summary>
    /// Type of a portal metadata that an index is mapped to; stored by name in the DMSType
    /// attribute of a DMSIndex.
    /// </summary>
    public enum DMSType
    {
        None,
        VARCHAR,
        INT,
        DATE,
        DECIMAL
    }
}
