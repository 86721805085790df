// Stand-in for the OCR engine (namespace FREngine), written from the project's callers:
// the parameter objects the callers create through IEngine and fill in. The stand-in reads
// them when it loads, recognizes, detects barcodes and exports.
using System.Collections.Generic;

namespace FREngine
{
    /// <summary>How AddImageFile prepares pages.</summary>
    public class PrepareImageMode
    {
        public bool CorrectSkew { get; set; }
        public int CorrectSkewMode { get; set; }
        public bool UseFastBinarization { get; set; }
        /// <summary>With OverwriteResolution, pages report this resolution (PDF pages are rendered at it).</summary>
        public bool OverwriteResolution { get; set; }
        public int XResolutionToOverwrite { get; set; }
        public int YResolutionToOverwrite { get; set; }
    }

    public class DocumentProcessingParams
    {
        public PageProcessingParams PageProcessingParams { get; set; } = new PageProcessingParams();
    }

    public class PageProcessingParams
    {
        public PagePreprocessingParams PagePreprocessingParams { get; set; } = new PagePreprocessingParams();
        public PageAnalysisParams PageAnalysisParams { get; set; } = new PageAnalysisParams();
        public ObjectsExtractionParams ObjectsExtractionParams { get; set; } = new ObjectsExtractionParams();
        public RecognizerParams RecognizerParams { get; set; } = new RecognizerParams();
    }

    public class PagePreprocessingParams
    {
        public GeometryCorrectionModeEnum GeometryCorrectionMode { get; set; }
        public ThreeStatePropertyValueEnum CorrectSkew { get; set; }
    }

    public class PageAnalysisParams
    {
        /// <summary>When set, Analyze and Process look for barcodes (ZXing) instead of text.</summary>
        public bool DetectBarcodes { get; set; }
        public BarcodeParams BarcodeParams { get; set; } = new BarcodeParams();
        public bool DetectPictures { get; set; }
        public bool DetectTables { get; set; }
        public bool DetectVectorGraphics { get; set; }
        public bool EnableTextExtractionMode { get; set; }
        public bool ProhibitModelAnalysis { get; set; }
        public bool AggressiveTableDetection { get; set; }
    }

    public class BarcodeParams
    {
        /// <summary>Bit flags of the barcode types to look for (see BarcodeSplitter.GetBarCodeType); -1 or 0 means all.</summary>
        public int Type { get; set; } = -1;
        /// <summary>A BarcodeSupplementTypeEnum value.</summary>
        public int SupplementType { get; set; }
        public bool IsCode39WithoutAsterisk { get; set; }
        public bool HasChecksum { get; set; }
        public CodePageEnum CodePage { get; set; }
        public bool ContainsBinaryData { get; set; }
        public bool EnableAdvancedExtractionMode { get; set; }
    }

    public class ObjectsExtractionParams
    {
        public bool RemoveGarbage { get; set; }
        public bool EnableAggressiveTextExtraction { get; set; }
        public bool DetectMatrixPrinter { get; set; }
        public bool FastObjectsExtraction { get; set; }
        public bool DetectTextOnPictures { get; set; }
    }

    public class RecognizerParams
    {
        private string _predefined;

        public bool BalancedMode { get; set; }
        public TextLanguage TextLanguage { get; set; }

        /// <summary>Comma-separated language names, e.g. "French,English".</summary>
        public void SetPredefinedTextLanguage(string languages)
        {
            _predefined = languages;
            TextLanguage = null;
        }

        internal IEnumerable<string> LanguageNames()
        {
            if (TextLanguage != null)
                return TextLanguage.Names;
            return (_predefined ?? string.Empty).Split(',');
        }

        internal IEnumerable<string> UserDictionaries()
        {
            return TextLanguage != null ? TextLanguage.UserDictionaryFiles() : new string[0];
        }
    }

    public class SynthesisParamsForDocument
    {
        public bool DetectFontFormatting { get; set; }
    }

    /// <summary>Limits under which FRPage.IsEmptyEx calls a page empty (defaults: the project's preference defaults).</summary>
    public class EmptyPageDetectionParams
    {
        public int MaxTextObjects { get; set; } = 2;
        /// <summary>Highest percentage of dark pixels; a negative value does not check it.</summary>
        public int MaxBlackPercentage { get; set; } = -1;
        public int MaxAlphabetLetters { get; set; } = 2;
    }

    public class ImageModification
    {
        /// <summary>Horizontal stretch applied by ImageDocument.Modify (1 leaves the width).</summary>
        public double StretchRatio { get; set; } = 1d;
    }

    public interface ITiffExtendedParams
    {
        int JpegQuality { get; set; }
    }

    public class TiffExtendedParams : ITiffExtendedParams
    {
        public int JpegQuality { get; set; } = 100;
    }

    public class PDFExportParams
    {
        public PDFExportFeatures PDFFeatures { get; } = new PDFExportFeatures();
        public PDFExportModeEnum TextExportMode { get; set; } = PDFExportModeEnum.PEM_ImageOnText;
        public PDFExportScenarioEnum Scenario { get; set; }
        public PDFResolutionTypeEnum ResolutionType { get; set; }
        public int Resolution { get; set; }
        public PDFMRCModeEnum MRCMode { get; set; }
        public PDFAComplianceModeEnum PDFAComplianceMode { get; set; }
    }

    public class PDFExportFeatures
    {
        public FontEmbeddingModeEnum FontEmbeddingMode { get; set; }
        public MetaDataWritingParams MetaDataWritingParams { get; } = new MetaDataWritingParams();
        public WriteXmpMetadataModeEnum WriteXmpMetadataMode { get; set; }
    }

    public class MetaDataWritingParams
    {
        public bool WriteKeywords { get; set; }
        public bool WriteCreator { get; set; }
        public bool WriteProducer { get; set; }
    }

    public class TextExportParams
    {
        public TXTExportFormatEnum ExportFormat { get; set; }
        public TextEncodingTypeEnum EncodingType { get; set; }
    }

    public class RTFExportParams
    {
        public PictureExportParams PictureExportParams { get; } = new PictureExportParams();
        /// <summary>Each recognized line becomes its own line in the document.</summary>
        public bool KeepLines { get; set; }
        /// <summary>Kept for the callers; the stand-in finds no pictures on pages, so none are written.</summary>
        public bool WritePictures { get; set; }
    }

    public class PictureExportParams
    {
        public int Resolution { get; set; } = -1;
    }

    public class XLExportParams
    {
        public BackgroundColorModeEnum BackgroundColorMode { get; set; }
        public bool KeepTextColor { get; set; }
        public bool OnePagePerWorksheet { get; set; }
        public MetaDataWritingParams MetaDataWritingParams { get; } = new MetaDataWritingParams();
        public bool ConvertStringsToNumbers { get; set; }
        public XLFileFormatEnum XLFileFormat { get; set; }
        public XLSXLayoutRetentionModeEnum LayoutRetentionMode { get; set; }
    }

    /// <summary>Document metadata written by Export.</summary>
    public class DocumentContentInfo
    {
        public string Creator { get; set; }
        public string Producer { get; set; }
        public string Keywords { get; set; }
        public string Author { get; set; }
        public string Subject { get; set; }
        public string Title { get; set; }
    }
}
