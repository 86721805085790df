namespace OBSPluginInputOpenAPI.Model.Setup
{
    /// <summary>登録種別</summary>
    public enum RegistrationType
    {
        /// <summary>自動番号付与</summary>
        AutoNumbering = 1,

        /// <summary>上書き登録</summary>
        OverWrite = 2,

        /// <summary>指定No.で登録</summary>
        NumberSpecified = 3,
    }
}
