// Stand-in for the OCR engine (namespace FREngine), written from the project's callers:
// the loader and the engine object that creates documents and parameter objects.
// The licence number, data folder and licence file the callers pass are not used: this
// stand-in hands on to Debian's tesseract-ocr and poppler-utils, ZXing.Net, iTextSharp,
// System.Drawing and DocumentFormat.OpenXml, which need none.
using System;
using System.IO;

namespace FREngine
{
    public interface IEngineLoader
    {
        IEngine GetEngineObjectEx(string licenseNumber, string dataFolder, string tempFolder, bool isSharedCpuCoresMode, string licenseFile, string licensePassword);
        void ExplicitlyUnload();
    }

    public class InprocLoaderClass : IEngineLoader
    {
        /// <summary>
        /// The loader never checks the licence here, so a wrong licence, password or shared-cores
        /// setting never fails, while the real loader refuses an engine without a valid licence.
        /// </summary>
        public IEngine GetEngineObjectEx(string licenseNumber, string dataFolder, string tempFolder, bool isSharedCpuCoresMode, string licenseFile, string licensePassword)
        {
            var engine = new Engine(tempFolder);
            Engine.Current = engine;
            return engine;
        }

        public void ExplicitlyUnload()
        {
            Engine.Current = null;
        }
    }

    public interface IEngine
    {
        long ParentWindow { get; set; }
        MessagesLanguageEnum MessagesLanguage { get; set; }
        PredefinedLanguages PredefinedLanguages { get; }

        void StartLogging(string logFile, bool append);
        void LoadPredefinedProfile(string profileName);

        FRDocument CreateFRDocument();
        ImageDocument OpenImageFile(string fileName, object password, object prepareImageMode, object callback);
        bool IsPdfWithTextualContent(string fileName, object password);

        DocumentProcessingParams CreateDocumentProcessingParams();
        PrepareImageMode CreatePrepareImageMode();
        PageAnalysisParams CreatePageAnalysisParams();
        ObjectsExtractionParams CreateObjectsExtractionParams();
        RecognizerParams CreateRecognizerParams();
        SynthesisParamsForDocument CreateSynthesisParamsForDocument();
        EmptyPageDetectionParams CreateEmptyPageDetectionParams();
        ImageModification CreateImageModification();
        TiffExtendedParams CreateTiffExtendedParams();
        PDFExportParams CreatePDFExportParams();
        TextExportParams CreateTextExportParams();
        RTFExportParams CreateRTFExportParams();
        XLExportParams CreateXLExportParams();
        LanguageDatabase CreateLanguageDatabase();
        CharParams CreateCharParams();
        FRRegion CreateRegion();
        IntsCollection CreateIntsCollection();

        MultipageImageWriter CreateMultipageImageWriter(string fileName, ImageFileFormatEnum format);
        MultipageImageWriter CreateMultipageImageWriterEx(string fileName, ImageFileFormatEnum format, ITiffExtendedParams tiffParams);
    }

    internal sealed class Engine : IEngine
    {
        internal static Engine Current;

        private readonly string _tempFolder;

        internal Engine(string tempFolder)
        {
            _tempFolder = tempFolder;
        }

        /// <summary>Folder under which documents keep their page images.</summary>
        internal static string TempRoot
        {
            get
            {
                string root = Current?._tempFolder;
                // A folder named the Windows way ("C:\...") is not one here: use the system's.
                if (string.IsNullOrWhiteSpace(root) || (Path.DirectorySeparatorChar == '/' && !root.StartsWith("/")))
                    root = Path.GetTempPath();
                root = PathFix.Local(root);
                try
                {
                    Directory.CreateDirectory(root);
                }
                catch (Exception)
                {
                    root = Path.GetTempPath();
                }
                return Path.Combine(root, "OcrEngine");
            }
        }

        internal string ProfileName { get; private set; } = "Default";

        public long ParentWindow { get; set; }
        public MessagesLanguageEnum MessagesLanguage { get; set; }
        public PredefinedLanguages PredefinedLanguages { get; } = new PredefinedLanguages();

        public void StartLogging(string logFile, bool append)
        {
            EngineLog.Start(logFile, append);
        }

        public void LoadPredefinedProfile(string profileName)
        {
            ProfileName = profileName;
            EngineLog.Write("Profile " + profileName);
        }

        public FRDocument CreateFRDocument() => new FRDocument();

        /// <summary>
        /// The password and callback are ignored in this stub, whereas the real engine uses the
        /// password to open a protected file and reports progress through the callback.
        /// </summary>
        public ImageDocument OpenImageFile(string fileName, object password, object prepareImageMode, object callback)
        {
            return FRDocument.OpenSingleImage(fileName, prepareImageMode as PrepareImageMode);
        }

        /// <summary>
        /// The password is ignored here too, unlike the real engine, which needs it to read a
        /// protected PDF.
        /// </summary>
        public bool IsPdfWithTextualContent(string fileName, object password)
        {
            return Poppler.HasText(fileName);
        }

        public DocumentProcessingParams CreateDocumentProcessingParams() => new DocumentProcessingParams();
        public PrepareImageMode CreatePrepareImageMode() => new PrepareImageMode();
        public PageAnalysisParams CreatePageAnalysisParams() => new PageAnalysisParams();
        public ObjectsExtractionParams CreateObjectsExtractionParams() => new ObjectsExtractionParams();
        public RecognizerParams CreateRecognizerParams() => new RecognizerParams();
        public SynthesisParamsForDocument CreateSynthesisParamsForDocument() => new SynthesisParamsForDocument();
        public EmptyPageDetectionParams CreateEmptyPageDetectionParams() => new EmptyPageDetectionParams();
        public ImageModification CreateImageModification() => new ImageModification();
        public TiffExtendedParams CreateTiffExtendedParams() => new TiffExtendedParams();
        public PDFExportParams CreatePDFExportParams() => new PDFExportParams();
        public TextExportParams CreateTextExportParams() => new TextExportParams();
        public RTFExportParams CreateRTFExportParams() => new RTFExportParams();
        public XLExportParams CreateXLExportParams() => new XLExportParams();
        public LanguageDatabase CreateLanguageDatabase() => new LanguageDatabase();
        public CharParams CreateCharParams() => new CharParams();
        public FRRegion CreateRegion() => new FRRegion();
        public IntsCollection CreateIntsCollection() => new IntsCollection();

        public MultipageImageWriter CreateMultipageImageWriter(string fileName, ImageFileFormatEnum format)
        {
            return new MultipageImageWriter(fileName, format, null);
        }

        public MultipageImageWriter CreateMultipageImageWriterEx(string fileName, ImageFileFormatEnum format, ITiffExtendedParams tiffParams)
        {
            return new MultipageImageWriter(fileName, format, tiffParams);
        }
    }

    /// <summary>The engine log that StartLogging opens: one line per step.</summary>
    internal static class EngineLog
    {
        private static readonly object Sync = new object();
        private static string _file;

        internal static void Start(string file, bool append)
        {
            lock (Sync)
            {
                _file = string.IsNullOrEmpty(file) ? null : file.Replace('\\', Path.DirectorySeparatorChar);
                try
                {
                    if (_file != null)
                    {
                        string dir = Path.GetDirectoryName(_file);
                        if (!string.IsNullOrEmpty(dir))
                            Directory.CreateDirectory(dir);
                        if (!append && File.Exists(_file))
                            File.Delete(_file);
                    }
                }
                catch (Exception)
                {
                    _file = null;
                }
            }
        }

        internal static void Write(string message)
        {
            lock (Sync)
            {
                if (_file == null)
                    return;
                try
                {
                    File.AppendAllText(_file, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + message + Environment.NewLine);
                }
                catch (Exception)
                {
                    // A log that can't be written is not a reason to stop the work.
                }
            }
        }
    }
}
