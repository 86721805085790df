namespace OBSPluginInputOpenAPI.Model.Setup
{
    /// <summary>認証種別</summary>
    public enum AuthenticationType
    {
        /// <summary>SILENT</summary>
        Silent = 1,

        /// <summary>None(認証無し)</summary>
        None = 2,

        /// <summary>Custom</summary>
        Custom = 3,
    }
}
