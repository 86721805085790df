// Stand-in for the OCR engine (namespace FREngine), written from the project's callers:
// the document, its pages and their page images. Page images are read with System.Drawing
// (PDF pages are rendered by Debian's poppler-utils) and kept as PNG files in a temporary
// folder of the document until Close.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace FREngine
{
    /// <summary>Raised by FRDocument.Process after each page; setting cancel stops the processing.</summary>
    public delegate void DIFRDocumentEvents_OnPageProcessedEventHandler(int pageIndex, out bool cancel);

    public class FRDocument
    {
        private string _folder;
        private bool _closed;
        private readonly Dictionary<string, string> _sourceCopies = new Dictionary<string, string>();

        public FRDocument()
        {
            Pages = new FRPages(this);
        }

        public FRPages Pages { get; }

        public DocumentContentInfo DocumentContentInfo { get; } = new DocumentContentInfo();

        public event DIFRDocumentEvents_OnPageProcessedEventHandler OnPageProcessed;

        /// <summary>Folder holding the page images of this document.</summary>
        internal string Folder
        {
            get
            {
                if (_closed)
                    throw new ObjectDisposedException("FRDocument", "The document is closed.");
                if (_folder == null)
                {
                    _folder = Path.Combine(Engine.TempRoot, Guid.NewGuid().ToString("N"));
                    Directory.CreateDirectory(_folder);
                }
                return _folder;
            }
        }

        /// <summary>This document's own copy of a source file of another document (one copy per source).</summary>
        internal string CopyOfSource(string source)
        {
            if (!_sourceCopies.TryGetValue(source, out var copy))
            {
                copy = Path.Combine(Folder, "src_" + Guid.NewGuid().ToString("N") + Path.GetExtension(source));
                File.Copy(source, copy);
                _sourceCopies[source] = copy;
            }
            return copy;
        }

        /// <summary>Appends every page of an image file (TIFF, JPEG, PNG, BMP, GIF) or PDF.</summary>
        public void AddImageFile(string fileName, PrepareImageMode prepareImageMode, object callback = null)
        {
            string path = PathFix.Local(fileName);
            if (!File.Exists(path))
                throw new FileNotFoundException("Image file not found", fileName);

            var format = ImageDocument.DetectFormat(path);
            // The document reads its own copy, so the caller may move or delete the file.
            string copy = Path.Combine(Folder, "src_" + Guid.NewGuid().ToString("N") + Path.GetExtension(path));
            File.Copy(path, copy);

            int count;
            int pdfDpi = 0;
            if (format == ImageFileFormatEnum.IFF_Pdf)
            {
                count = Poppler.PageCount(copy);
                pdfDpi = prepareImageMode != null && prepareImageMode.OverwriteResolution && prepareImageMode.XResolutionToOverwrite > 0
                    ? prepareImageMode.XResolutionToOverwrite
                    : Poppler.DefaultDpi;
            }
            else
            {
                count = ImageDocument.FrameCount(copy);
            }

            bool pdfHasText = format == ImageFileFormatEnum.IFF_Pdf && Poppler.HasText(copy);
            for (int i = 0; i < count; i++)
            {
                var image = new ImageDocument(this, copy, format, i, pdfDpi, pdfHasText);
                if (prepareImageMode != null && prepareImageMode.OverwriteResolution
                    && prepareImageMode.XResolutionToOverwrite > 0 && prepareImageMode.YResolutionToOverwrite > 0)
                    image.SetResolution(prepareImageMode.XResolutionToOverwrite, prepareImageMode.YResolutionToOverwrite);
                Pages.Add(new FRPage(this, image));
            }
            EngineLog.Write("AddImageFile " + fileName + " pages=" + count + " format=" + format);
        }

        /// <summary>
        /// The first page of a file, read in place (for its format); its image is written, into a
        /// temporary folder of its own, only if its pixels are asked for.
        /// </summary>
        internal static ImageDocument OpenSingleImage(string fileName, PrepareImageMode prepareImageMode)
        {
            string path = PathFix.Local(fileName);
            if (!File.Exists(path))
                throw new FileNotFoundException("Image file not found", fileName);
            var format = ImageDocument.DetectFormat(path);
            int dpi = prepareImageMode != null && prepareImageMode.OverwriteResolution && prepareImageMode.XResolutionToOverwrite > 0
                ? prepareImageMode.XResolutionToOverwrite
                : Poppler.DefaultDpi;
            return new ImageDocument(new FRDocument(), path, format, 0, format == ImageFileFormatEnum.IFF_Pdf ? dpi : 0, false);
        }

        /// <summary>Appends a copy of a page of this or another document.</summary>
        public void AddPage(FRPage page)
        {
            if (page == null)
                throw new ArgumentNullException(nameof(page));
            var copy = new FRPage(this, page.ImageDocument.CopyTo(this));
            copy.Layout.CopyBlocksFrom(page.Layout);
            Pages.Add(copy);
        }

        /// <summary>Finds text (tesseract, or the PDF's own text) and, when asked, barcodes on every page.</summary>
        public void Process(DocumentProcessingParams dpp)
        {
            ProcessList(Enumerable.Range(0, Pages.Count), dpp);
        }

        public void ProcessPages(IntsCollection pageIndices, DocumentProcessingParams dpp)
        {
            ProcessList(pageIndices.ToList(), dpp);
        }

        private void ProcessList(IEnumerable<int> indices, DocumentProcessingParams dpp)
        {
            var ppp = dpp?.PageProcessingParams ?? new PageProcessingParams();
            foreach (int i in indices.ToList())
            {
                Pages[i].Analyze(ppp.PageAnalysisParams, ppp.RecognizerParams, true);
                var handler = OnPageProcessed;
                if (handler != null)
                {
                    handler(i, out bool cancel);
                    if (cancel)
                        break;
                }
            }
        }

        /// <summary>
        /// Layout analysis: with DetectBarcodes the page layout holds the barcodes found (ZXing),
        /// otherwise the text blocks found.
        /// </summary>
        public void Analyze(PageAnalysisParams pageAnalysisParams, object objectsExtractionParams, object recognizerParams)
        {
            // objectsExtractionParams is never used in this stub, so its settings change nothing
            // here, unlike the engine's Analyze, which applies them.
            for (int i = 0; i < Pages.Count; i++)
                Pages[i].Analyze(pageAnalysisParams ?? new PageAnalysisParams(), recognizerParams as RecognizerParams, false);
        }

        /// <summary>Builds the document from what was recognized; pages keep their layout, nothing more to do.</summary>
        public void Synthesize(object synthesisParams)
        {
            CheckOpen();
        }

        public void SynthesizePages(IntsCollection pageIndices, object synthesisParams)
        {
            CheckOpen();
            foreach (int i in pageIndices)
                if (i < 0 || i >= Pages.Count)
                    throw new ArgumentOutOfRangeException(nameof(pageIndices));
        }

        public void Export(string fileName, FileExportFormatEnum format, object exportParams)
        {
            Exporter.Export(this, Enumerable.Range(0, Pages.Count).ToList(), PathFix.Local(fileName), format, exportParams);
        }

        public void ExportPages(string fileName, FileExportFormatEnum format, object exportParams, IntsCollection pageIndices,
            out StringsCollection errors, out StringsCollection warnings)
        {
            errors = new StringsCollection();
            warnings = new StringsCollection();
            Exporter.Export(this, pageIndices.ToList(), PathFix.Local(fileName), format, exportParams);
        }

        /// <summary>Frees the pages and deletes their images.</summary>
        public void Close()
        {
            if (_closed)
                return;
            Pages.Clear();
            _closed = true;
            if (_folder != null)
            {
                try
                {
                    Directory.Delete(_folder, true);
                }
                catch (Exception)
                {
                    // A file still open elsewhere stays in the temporary folder.
                }
            }
        }

        private void CheckOpen()
        {
            if (_closed)
                throw new ObjectDisposedException("FRDocument", "The document is closed.");
        }
    }

    public interface IFRPages
    {
        int Count { get; }
        void DeleteAt(int index);
    }

    public class FRPages : IFRPages, IEnumerable<FRPage>
    {
        private readonly List<FRPage> _pages = new List<FRPage>();

        internal FRPages(FRDocument document)
        {
            Document = document;
        }

        internal FRDocument Document { get; }

        /// <summary>Raised when pages are added, removed or reordered (the viewers follow it).</summary>
        internal event EventHandler Changed;

        public int Count => _pages.Count;

        [System.Runtime.CompilerServices.IndexerName("ItemAt")]
        public FRPage this[int index] => _pages[index];

        public FRPage Item(int index) => _pages[index];

        public FRPage get_Element(int index) => _pages[index];

        public int IndexOf(FRPage page) => _pages.IndexOf(page);

        public void DeleteAt(int index)
        {
            _pages[index].Release();
            _pages.RemoveAt(index);
            OnChanged();
        }

        /// <summary>Reorders the pages: newOrder[i] is the current index of the page that goes to position i.</summary>
        public void Renumber(IntsCollection newOrder)
        {
            var order = newOrder.ToList();
            if (order.Count != _pages.Count || order.Distinct().Count() != order.Count || order.Any(i => i < 0 || i >= _pages.Count))
                throw new ArgumentException("The new order must name every page once.", nameof(newOrder));
            var reordered = order.Select(i => _pages[i]).ToList();
            _pages.Clear();
            _pages.AddRange(reordered);
            OnChanged();
        }

        internal void Add(FRPage page)
        {
            _pages.Add(page);
            OnChanged();
        }

        internal void Clear()
        {
            foreach (var p in _pages)
                p.Release();
            _pages.Clear();
            OnChanged();
        }

        private void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);

        public IEnumerator<FRPage> GetEnumerator() => _pages.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>Result of FRPage.DetectOrientation: how the page content is turned.</summary>
    public class TextOrientation
    {
        internal TextOrientation(RotationTypeEnum rotation) { RotationType = rotation; }
        public RotationTypeEnum RotationType { get; }
    }

    public interface IFRPage
    {
        ImageDocument ImageDocument { get; }
        Layout Layout { get; }
        TextOrientation DetectOrientation(object pageAnalysisParams, ObjectsExtractionParams objectsExtractionParams, RecognizerParams recognizerParams);
        bool IsEmptyEx(ObjectsExtractionParams objectsExtractionParams, RecognizerParams recognizerParams, EmptyPageDetectionParams emptyPageDetectionParams);
        void Recognize(object pageProcessingParams, object callback);
        void Flush(bool keepRecognized);
    }

    public class FRPage : IFRPage
    {
        internal FRPage(FRDocument document, ImageDocument image)
        {
            Document = document;
            ImageDocument = image;
            Layout = new Layout(image);
        }

        internal FRDocument Document { get; }

        public ImageDocument ImageDocument { get; }

        public Layout Layout { get; }

        /// <summary>Asks tesseract's orientation detection how the page is turned; RT_UnknownRotation when it can't tell.</summary>
        public TextOrientation DetectOrientation(object pageAnalysisParams, ObjectsExtractionParams objectsExtractionParams, RecognizerParams recognizerParams)
        {
            // All three parameter objects are ignored in this stub, and the result rests only on
            // the page image and its resolution, whereas the engine's detection takes them into
            // account.
            int rotate = Tesseract.DetectRotation(ImageDocument.ImagePath, ImageDocument.XResolution);
            switch (rotate)
            {
                case 0: return new TextOrientation(RotationTypeEnum.RT_NoRotation);
                // Tesseract names the clockwise turn that sets the page right; the page is
                // turned the other way.
                case 90: return new TextOrientation(RotationTypeEnum.RT_Counterclockwise);
                case 180: return new TextOrientation(RotationTypeEnum.RT_Upsidedown);
                case 270: return new TextOrientation(RotationTypeEnum.RT_Clockwise);
                default: return new TextOrientation(RotationTypeEnum.RT_UnknownRotation);
            }
        }

        /// <summary>
        /// A page is empty when tesseract reads no more than MaxTextObjects words and
        /// MaxAlphabetLetters letters on it, and (when MaxBlackPercentage is not negative) no more
        /// than that percentage of its pixels is dark.
        /// </summary>
        public bool IsEmptyEx(ObjectsExtractionParams objectsExtractionParams, RecognizerParams recognizerParams, EmptyPageDetectionParams emptyPageDetectionParams)
        {
            var limits = emptyPageDetectionParams ?? new EmptyPageDetectionParams();
            double dark = ImageDocument.DarkPercentage();
            if (limits.MaxBlackPercentage >= 0 && dark > limits.MaxBlackPercentage)
                return false;
            // Nothing dark at all: no need to read it.
            if (dark < 0.01)
                return true;
            var words = Tesseract.Recognize(ImageDocument.ImagePath, ImageDocument.XResolution, recognizerParams, null)
                .SelectMany(b => b.Paragraphs).SelectMany(p => p.Lines).SelectMany(l => l.Words)
                .Where(w => w.Confidence >= 50 && w.Text.Any(char.IsLetterOrDigit))
                .ToList();
            int letters = words.Sum(w => w.Text.Count(char.IsLetter));
            return words.Count <= limits.MaxTextObjects && letters <= limits.MaxAlphabetLetters;
        }

        /// <summary>
        /// Reads the blocks already on the page (text by tesseract within each block, barcodes by
        /// ZXing); a page without blocks is analysed and read whole.
        /// </summary>
        public void Recognize(object pageProcessingParams, object callback)
        {
            var ppp = pageProcessingParams as PageProcessingParams;
            if (Layout.Blocks.Count == 0)
            {
                Analyze(ppp?.PageAnalysisParams ?? new PageAnalysisParams(), ppp?.RecognizerParams, true);
                return;
            }
            foreach (var block in Layout.Blocks.ToList().OfType<Block>())
                block.RecognizeOn(ImageDocument, ppp?.RecognizerParams);
        }

        /// <summary>Lets go of the page image held in memory; it is read again from its file when needed.</summary>
        public void Flush(bool keepRecognized)
        {
            // keepRecognized is ignored in this stub: the layout and its blocks always stay, and
            // only the cached bitmap is freed. The engine discards the recognized data when
            // keepRecognized is false.
            ImageDocument.FreeCache();
        }

        internal void Analyze(PageAnalysisParams pap, RecognizerParams rp, bool recognizeText)
        {
            var blocks = new List<Block>();
            if (pap != null && pap.DetectBarcodes)
            {
                using (var bmp = ImageDocument.LoadBitmap())
                    foreach (var found in Barcodes.Find(bmp, pap.BarcodeParams, Rectangle.Empty))
                        blocks.Add(new BarcodeBlock(new FRRegion(found.Box), found.Text));
            }
            else
            {
                foreach (var ocr in TextSource.Read(ImageDocument, rp, Rectangle.Empty))
                    blocks.Add(new TextBlock(new FRRegion(ocr.Box), ocr, rp));
            }
            Layout.Blocks.Replace(blocks);
            EngineLog.Write("Page analysed: " + blocks.Count + " blocks");
        }

        internal void Release()
        {
            ImageDocument.FreeCache();
        }
    }

    public interface IImageDocument
    {
        int SourceImageXResolution { get; }
        int SourceImageYResolution { get; }
        ImageFileFormatEnum SourceImageFileFormat { get; }
        Image ColorImage { get; }
    }

    /// <summary>The image of one page.</summary>
    public class ImageDocument : IImageDocument
    {
        private readonly FRDocument _owner;
        private readonly string _source;
        private readonly int _frame;
        private readonly int _pdfDpi;
        private string _png;
        private int _width;
        private int _height;
        private int _xRes;
        private int _yRes;
        private bool _resolutionFixed;
        private Bitmap _cache;

        internal ImageDocument(FRDocument owner, string source, ImageFileFormatEnum format, int frame, int pdfDpi, bool pdfHasText)
        {
            _owner = owner;
            _source = source;
            _frame = frame;
            _pdfDpi = pdfDpi;
            SourceImageFileFormat = format;
            PdfTextUsable = pdfHasText;
            if (format == ImageFileFormatEnum.IFF_Pdf)
            {
                _xRes = _yRes = pdfDpi;
                _resolutionFixed = true;
                PdfSource = source;
            }
        }

        private ImageDocument(FRDocument owner, ImageDocument other, string png)
        {
            _owner = owner;
            _source = other._source;
            _frame = other._frame;
            _pdfDpi = other._pdfDpi;
            _png = png;
            _width = other._width;
            _height = other._height;
            _xRes = other._xRes;
            _yRes = other._yRes;
            _resolutionFixed = true;
            SourceImageFileFormat = other.SourceImageFileFormat;
            PdfTextUsable = other.PdfTextUsable;
            PdfSource = other.PdfSource;
        }

        public ImageFileFormatEnum SourceImageFileFormat { get; }

        public int SourceImageXResolution => XResolution;
        public int SourceImageYResolution => YResolution;

        /// <summary>The page image as it is now.</summary>
        public Image ColorImage => new Image(ImagePath, XResolution, YResolution);

        /// <summary>Turns and/or flips the page image; what was found on the page is dropped.</summary>
        public void Transform(RotationTypeEnum rotation, bool mirrorHorizontally, bool mirrorVertically)
        {
            RotateFlipType type;
            switch (rotation)
            {
                case RotationTypeEnum.RT_Clockwise: type = RotateFlipType.Rotate90FlipNone; break;
                case RotationTypeEnum.RT_Upsidedown: type = RotateFlipType.Rotate180FlipNone; break;
                case RotationTypeEnum.RT_Counterclockwise: type = RotateFlipType.Rotate270FlipNone; break;
                default: type = RotateFlipType.RotateNoneFlipNone; break;
            }
            using (var bmp = LoadBitmap())
            {
                bmp.RotateFlip(type);
                if (mirrorHorizontally)
                    bmp.RotateFlip(RotateFlipType.RotateNoneFlipX);
                if (mirrorVertically)
                    bmp.RotateFlip(RotateFlipType.RotateNoneFlipY);
                if (rotation == RotationTypeEnum.RT_Clockwise || rotation == RotationTypeEnum.RT_Counterclockwise)
                {
                    int x = _xRes;
                    _xRes = _yRes;
                    _yRes = x;
                }
                Save(bmp);
            }
        }

        /// <summary>Applies an image modification (the horizontal stretch ratio).</summary>
        public void Modify(ImageModification modification)
        {
            if (modification == null || modification.StretchRatio <= 0 || Math.Abs(modification.StretchRatio - 1d) < 1e-6)
                return;
            using (var bmp = LoadBitmap())
            {
                int newWidth = Math.Max(1, (int)Math.Round(bmp.Width * modification.StretchRatio));
                using (var stretched = new Bitmap(newWidth, bmp.Height, PixelFormat.Format32bppArgb))
                {
                    using (var g = Graphics.FromImage(stretched))
                    {
                        g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                        g.DrawImage(bmp, 0, 0, newWidth, bmp.Height);
                    }
                    Save(stretched);
                }
            }
        }

        internal int XResolution { get { Materialize(); return _xRes; } }
        internal int YResolution { get { Materialize(); return _yRes; } }
        internal int Width { get { Materialize(); return _width; } }
        internal int Height { get { Materialize(); return _height; } }

        /// <summary>PNG file of the page, written on first use.</summary>
        internal string ImagePath { get { Materialize(); return _png; } }

        /// <summary>True while the page still shows the PDF page as rendered, so its text can be read from the PDF.</summary>
        internal bool PdfTextUsable { get; private set; }

        internal string PdfSource { get; private set; }

        internal int PdfPageNumber => _frame + 1;

        /// <summary>Raised when the page image changes (the viewers repaint).</summary>
        internal event EventHandler Changed;

        internal void SetResolution(int x, int y)
        {
            _xRes = x;
            _yRes = y;
            _resolutionFixed = true;
        }

        /// <summary>A new bitmap of the page (the caller disposes it).</summary>
        internal Bitmap LoadBitmap()
        {
            lock (this)
            {
                if (_cache == null)
                    _cache = ReadBitmap(ImagePath);
                return new Bitmap(_cache);
            }
        }

        internal void FreeCache()
        {
            lock (this)
            {
                _cache?.Dispose();
                _cache = null;
            }
        }

        internal ImageDocument CopyTo(FRDocument target)
        {
            string png = Path.Combine(target.Folder, "page_" + Guid.NewGuid().ToString("N") + ".png");
            File.Copy(ImagePath, png);
            var copy = new ImageDocument(target, this, png);
            if (PdfTextUsable)
            {
                // The copy reads its text from its document's own copy of the PDF.
                copy.PdfSource = target.CopyOfSource(PdfSource);
            }
            return copy;
        }

        /// <summary>Percentage (0-100) of dark pixels on the page.</summary>
        internal double DarkPercentage()
        {
            using (var bmp = LoadBitmap())
            {
                // A reduced copy is enough for a proportion.
                double scale = Math.Min(1d, 800d / Math.Max(bmp.Width, bmp.Height));
                int w = Math.Max(1, (int)(bmp.Width * scale)), h = Math.Max(1, (int)(bmp.Height * scale));
                using (var small = new Bitmap(w, h, PixelFormat.Format32bppArgb))
                {
                    using (var g = Graphics.FromImage(small))
                    {
                        g.Clear(Color.White);
                        g.DrawImage(bmp, 0, 0, w, h);
                    }
                    var px = Pixels.Read(small);
                    long dark = 0;
                    for (int i = 0; i < px.Length; i++)
                    {
                        int v = px[i];
                        int lum = (((v >> 16) & 0xFF) * 299 + ((v >> 8) & 0xFF) * 587 + (v & 0xFF) * 114) / 1000;
                        if (lum < 128)
                            dark++;
                    }
                    return 100d * dark / px.Length;
                }
            }
        }

        internal void Save(Bitmap bmp)
        {
            lock (this)
            {
                string png = Path.Combine(_owner.Folder, "page_" + Guid.NewGuid().ToString("N") + ".png");
                bmp.Save(png, ImageFormat.Png);
                string old = _png;
                _png = png;
                _width = bmp.Width;
                _height = bmp.Height;
                _cache?.Dispose();
                _cache = null;
                PdfTextUsable = false;
                if (old != null)
                    TryDelete(old);
            }
            Changed?.Invoke(this, EventArgs.Empty);
        }

        private void Materialize()
        {
            lock (this)
            {
                if (_png != null)
                    return;
                string png = Path.Combine(_owner.Folder, "page_" + Guid.NewGuid().ToString("N") + ".png");
                if (SourceImageFileFormat == ImageFileFormatEnum.IFF_Pdf)
                {
                    Poppler.RenderPage(_source, _frame + 1, _pdfDpi, png);
                    using (var bmp = ReadBitmap(png))
                    {
                        _width = bmp.Width;
                        _height = bmp.Height;
                    }
                }
                else
                {
                    using (var stream = new FileStream(_source, FileMode.Open, FileAccess.Read, FileShare.Read))
                    using (var img = System.Drawing.Image.FromStream(stream))
                    {
                        if (_frame > 0)
                            img.SelectActiveFrame(FrameDimension.Page, _frame);
                        using (var bmp = new Bitmap(img.Width, img.Height, PixelFormat.Format32bppArgb))
                        {
                            using (var g = Graphics.FromImage(bmp))
                            {
                                g.Clear(Color.White);
                                g.DrawImage(img, 0, 0, img.Width, img.Height);
                            }
                            if (!_resolutionFixed)
                            {
                                _xRes = ResolutionOrDefault(img.HorizontalResolution);
                                _yRes = ResolutionOrDefault(img.VerticalResolution);
                            }
                            bmp.Save(png, ImageFormat.Png);
                            _width = bmp.Width;
                            _height = bmp.Height;
                        }
                    }
                }
                _png = png;
            }
        }

        private static int ResolutionOrDefault(float value)
        {
            int r = (int)Math.Round(value);
            return r > 1 ? r : 96;
        }

        internal static Bitmap ReadBitmap(string path)
        {
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (var img = System.Drawing.Image.FromStream(stream))
                return new Bitmap(img);
        }

        internal static ImageFileFormatEnum DetectFormat(string path)
        {
            var head = new byte[8];
            using (var f = File.OpenRead(path))
                f.Read(head, 0, head.Length);
            if (head[0] == '%' && head[1] == 'P' && head[2] == 'D' && head[3] == 'F')
                return ImageFileFormatEnum.IFF_Pdf;
            if ((head[0] == 'I' && head[1] == 'I' && head[2] == 42) || (head[0] == 'M' && head[1] == 'M' && head[3] == 42))
                return ImageFileFormatEnum.IFF_Tiff;
            if (head[0] == 0xFF && head[1] == 0xD8)
                return ImageFileFormatEnum.IFF_Jpeg;
            if (head[0] == 0x89 && head[1] == 'P' && head[2] == 'N' && head[3] == 'G')
                return ImageFileFormatEnum.IFF_Png;
            if (head[0] == 'B' && head[1] == 'M')
                return ImageFileFormatEnum.IFF_Bmp;
            if (head[0] == 'G' && head[1] == 'I' && head[2] == 'F')
                return ImageFileFormatEnum.IFF_Gif;
            // The extension decides for a PDF that starts with some bytes before its header.
            return Path.GetExtension(path).Equals(".pdf", StringComparison.OrdinalIgnoreCase)
                ? ImageFileFormatEnum.IFF_Pdf
                : throw new NotSupportedException("Unsupported image format: " + Path.GetFileName(path));
        }

        internal static int FrameCount(string path)
        {
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (var img = System.Drawing.Image.FromStream(stream))
            {
                try
                {
                    return Math.Max(1, img.GetFrameCount(FrameDimension.Page));
                }
                catch (Exception)
                {
                    return 1;
                }
            }
        }

        private static void TryDelete(string path)
        {
            try
            {
                File.Delete(path);
            }
            catch (Exception)
            {
                // Deleted with the document's folder at Close.
            }
        }
    }

    /// <summary>A page image handed to a MultipageImageWriter.</summary>
    public class Image
    {
        internal Image(string path, int xResolution, int yResolution)
        {
            Path = path;
            XResolution = xResolution;
            YResolution = yResolution;
        }

        internal string Path { get; }
        internal int XResolution { get; }
        internal int YResolution { get; }
    }

    /// <summary>
    /// Writes pages into one image file. A TIFF gets every page (LZW compressed) and is complete
    /// after each AddPage; other formats hold the first page only.
    /// </summary>
    public class MultipageImageWriter
    {
        private readonly string _fileName;
        private readonly ImageFileFormatEnum _format;
        private TiffWriter _tiff;
        private int _pages;

        /// <summary>
        /// tiffParams is ignored in this stub, so the TIFF settings a caller passes do not affect
        /// the file written, unlike the engine's writer, which applies them.
        /// </summary>
        internal MultipageImageWriter(string fileName, ImageFileFormatEnum format, ITiffExtendedParams tiffParams)
        {
            _fileName = PathFix.Local(fileName);
            _format = format;
            string dir = System.IO.Path.GetDirectoryName(_fileName);
            if (!string.IsNullOrEmpty(dir))
                Directory.CreateDirectory(dir);
        }

        public void AddPage(Image image)
        {
            using (var bmp = ImageDocument.ReadBitmap(image.Path))
            {
                bmp.SetResolution(image.XResolution, image.YResolution);
                switch (_format)
                {
                    case ImageFileFormatEnum.IFF_Tiff:
                    case ImageFileFormatEnum.IFF_TIFF_CCITT_GROUP_4_LZW:
                        if (_tiff == null)
                            _tiff = new TiffWriter(_fileName);
                        _tiff.AppendPage(bmp, image.XResolution, image.YResolution);
                        break;
                    default:
                        if (_pages == 0)
                            bmp.Save(_fileName, ImageFormatOf(_format));
                        else
                            EngineLog.Write("Page " + (_pages + 1) + " not written: " + _format + " holds one page");
                        break;
                }
            }
            _pages++;
        }

        /// <summary>Ends the file. Each AddPage has already written it whole, so nothing is left to flush.</summary>
        public void Close()
        {
        }

        private static ImageFormat ImageFormatOf(ImageFileFormatEnum format)
        {
            switch (format)
            {
                case ImageFileFormatEnum.IFF_Jpeg: return ImageFormat.Jpeg;
                case ImageFileFormatEnum.IFF_Bmp: return ImageFormat.Bmp;
                case ImageFileFormatEnum.IFF_Gif: return ImageFormat.Gif;
                case ImageFileFormatEnum.IFF_Png: return ImageFormat.Png;
                default: throw new NotSupportedException("No image writer for " + format);
            }
        }
    }

    public class IntsCollection : IEnumerable<int>
    {
        private readonly List<int> _items = new List<int>();

        public int Count => _items.Count;
        [System.Runtime.CompilerServices.IndexerName("ItemAt")]
        public int this[int index] { get => _items[index]; set => _items[index] = value; }
        public int Item(int index) => _items[index];
        public void Add(int value) => _items.Add(value);
        public void DeleteAt(int index) => _items.RemoveAt(index);
        public void DeleteAll() => _items.Clear();
        public IEnumerator<int> GetEnumerator() => _items.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class StringsCollection : IEnumerable<string>
    {
        private readonly List<string> _items = new List<string>();

        public int Count => _items.Count;
        public string this[int index] => _items[index];
        public void Add(string value) => _items.Add(value);
        public IEnumerator<string> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>Backslash paths from the callers, read on this system.</summary>
    internal static class PathFix
    {
        internal static string Local(string path)
        {
            if (string.IsNullOrEmpty(path) || Path.DirectorySeparatorChar == '\\')
                return path;
            return path.Replace('\\', Path.DirectorySeparatorChar);
        }
    }
}
