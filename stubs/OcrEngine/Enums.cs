// Stand-in for the OCR engine (namespace FREngine), written from the project's callers:
// the enumerations they name. Values are the stand-in's own, except the barcode type flags,
// which are the numbers 024 BarcodeSplitter.GetBarCodeType passes.
using System.ComponentModel;

namespace FREngine
{
    public enum BlockTypeEnum { BT_Text = 0, BT_Table = 1, BT_Barcode = 2 }

    public enum RotationTypeEnum
    {
        RT_NoRotation = 0,
        RT_Clockwise = 1,
        RT_Upsidedown = 2,
        RT_Counterclockwise = 3,
        RT_UnknownRotation = 4
    }

    /// <summary>Format of a source image or of an image writer.</summary>
    public enum ImageFileFormatEnum
    {
        IFF_NONE = 0,
        IFF_Pdf = 1,
        IFF_PDF = IFF_Pdf,
        IFF_Tiff = 2,
        IFF_TIFF_CCITT_GROUP_4_LZW = 3,
        // Source formats the stand-in recognizes when it opens a file.
        IFF_Jpeg = 4,
        IFF_Png = 5,
        IFF_Bmp = 6,
        IFF_Gif = 7
    }

    public enum FileExportFormatEnum
    {
        FEF_RTF = 0,
        FEF_PDF = 1,
        FEF_TextUnicodeDefaults = 2,
        FEF_DOCX = 3,
        FEF_XLS = 4,
        FEF_XLSX = 5
    }

    public enum PDFExportModeEnum
    {
        PEM_ImageOnly = 0,
        PEM_ImageOnText = 1,
        PEM_IMAGE_TEXT = 2,
        PEM_EXACT_TEXT = 3
    }

    public enum PDFExportScenarioEnum
    {
        PES_Balanced = 0,
        PES_Archiving = 1,
        PES_OnlineViewing = 2,
        PES_Printing = 3,
        PES_OnlineDistribution = 4,
        PESC_MINIMUM_FILE_SIZE = 5,
        PESC_SMALLEST_FILE_SIZE = 6
    }

    public enum PDFResolutionTypeEnum { PRT_ImageResolution = 0, PRT_NumericResolution = 1 }

    public enum PDFMRCModeEnum { PMRM_Auto = 0, PMRM_ForceOn = 1, PMRM_ForceOff = 2 }

    public enum FontEmbeddingModeEnum { FEM_REGULAR = 0, FEM_EmbedTrueTypeFonts = 1 }

    public enum WriteXmpMetadataModeEnum { WXMM_None = 0, WXMM_CreateNew = 1 }

    public enum PDFAComplianceModeEnum
    {
        PADM_None = 0,
        PADM_PDFA1 = 1,
        PADM_PDFA2a = 2,
        PADM_PDFA2u = 3,
        PADM_PDFA2b = 4,
        PADM_PDFA3a = 5,
        PADM_PDFA3u = 6
    }

    public enum TXTExportFormatEnum { TEF_TXT = 0 }

    public enum TextEncodingTypeEnum { TET_UTF8 = 0 }

    public enum BackgroundColorModeEnum { BCM_RecognizedWhiteOnly = 0 }

    public enum XLFileFormatEnum { XFF_XlsxWorkbook = 0, XFF_FlatXmlWorkbook = 1 }

    public enum XLSXLayoutRetentionModeEnum { XLRF_HighlyReadableTables = 0, XLRF_HighAccuracyLayout = 1 }

    public enum GeometryCorrectionModeEnum { GCM_DONT_CORRECT = 0, GCM_LOW_QUALITY = 1 }

    public enum ThreeStatePropertyValueEnum { TV_UNSPECIFIED = 0, TV_YES = 1, TV_NO = 2 }

    public enum DictionaryTypeEnum { DT_UserDictionary = 0 }

    public enum LanguageIdEnum { LI_ENGLISH = 0 }

    public enum MessagesLanguageEnum
    {
        MSGLNG_ENGLISH = 0,
        MSGLNG_FRENCH = 1,
        MSGLNG_SPANISH = 2,
        MSGLNG_ITALIAN = 3,
        MSGLNG_GERMAN = 4,
        MSGLNG_PORTUGUESE = 5,
        MSGLNG_CZECH = 6
    }

    /// <summary>
    /// EAN/UPC supplement digits (the settings form lists the descriptions, the split
    /// configuration stores the names and 024 BarcodeSplitter parses them back).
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

    /// <summary>
    /// Code page of 2D barcode content; the names are those of 024 AbbyyUtilities.CodePage,
    /// which the split configuration stores and BarcodeSplitter parses into this type.
    /// </summary>
    public enum CodePageEnum
    {
        CP_Null = 0,
        CP_Armenian, CP_Armenian_Macintosh, CP_Armenian_MSDOS, CP_Baltic, CP_Baltic_ISO, CP_Baltic_MSDOS,
        CP_Bashkir, CP_Chinese_Simpl_GB, CP_Chinese_Simpl_Mac, CP_Chinese_Trad_Big, CP_Chinese_Trad_Mac,
        CP_Croatian_Macintosh, CP_Cyrillic, CP_Cyrillic_ISO, CP_Cyrillic_Macintosh, CP_Cyrillic_MSDOS,
        CP_Digits, CP_EasternEuropean, CP_EasternEuropean_ISO, CP_Greek, CP_Greek_737, CP_Greek_869,
        CP_Greek_ISO, CP_Greek_Macintosh, CP_Hebrew, CP_Hebrew_ISO, CP_Hebrew_Macintosh, CP_Hebrew_MSDOS,
        CP_Icelandic_Macintosh, CP_Japan_Mac, CP_Japan_SJIS, CP_KOI8, CP_Korean, CP_Korean_Johab,
        CP_Korean_Mac, CP_Latin, CP_Latin_ISO, CP_Latin2_Macintosh, CP_Latin5_ISO, CP_LatinI_MSDOS,
        CP_Mathematical, CP_Roman_Macintosh, CP_Russian_MSDOS, CP_Slavic_MSDOS, CP_Tatar, CP_Tatar_MSDOS,
        CP_Thai, CP_Thai_Macintosh, CP_Turkish, CP_Turkish_IBM, CP_Turkish_ISO, CP_Turkish_Macintosh,
        CP_Ukrainian_Macintosh, CP_US_MSDOS, CP_Vietnamese
    }
}
