namespace OBSPluginOutputFentaVik
{
    /// <summary>
    /// The licence feature the plugin's two modes are read under (QlmLicense.IsFeatureEnabledEx:
    /// feature set, then the bits of that set).
    /// </summary>
    public enum EnumFeature
    {
        FentaVik_Active = 1
    }

    /// <summary>The bits of the FentaVik_Active feature set, one a mode.</summary>
    public enum EnumSubFeature
    {
        FentaVik_Active_GestionFinanciere = 1,
        FentaVik_Active_PostOffice = 2
    }

    /// <summary>The output formats the settings compare the saved DocFormat with (by name).</summary>
    public enum enOutputFileFormat
    {
        PDF,
        PDFA
    }

    /// <summary>The document type a new output takes when its input is not TIF (by name).</summary>
    public enum DocType
    {
        Default
    }

    /// <summary>
    /// The workflow index types the index file writes in their own form (compared by name with
    /// Index.Type, upper case): dates as ddMMyyyy, numbers with a decimal point.
    /// </summary>
    public enum IndexType
    {
        Date,
        Numeric
    }
}
