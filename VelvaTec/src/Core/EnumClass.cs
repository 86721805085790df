using System.ComponentModel;

namespace VelvaTec.Core.EnumClass
{
    /// <summary>
    /// The EAN/UPC supplement types offered by the settings form. The member name is what the
    /// form stores under OBSConst.SupplementType; BarcodeSplitter (024) parses that name into the
    /// engine's own BarcodeSupplementTypeEnum, so the names are the engine's.
    /// </summary>
    public enum BarcodeSupplementTypeEnum
    {
        [Description("None")]
        BST_None = 0,
        [Description("2 digits")]
        BST_TwoDigits = 1,
        [Description("5 digits")]
        BST_FiveDigits = 2,
        [Description("2 or 5 digits")]
        BST_Any = 3
    }
}
