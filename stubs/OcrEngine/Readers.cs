// Stand-in for the OCR engine (namespace FREngine), written from the project's callers:
// the readers it hands on to. PDF pages: Debian's poppler-utils (pdfinfo, pdftoppm,
// pdftotext). Text with word positions and page orientation: Debian's tesseract-ocr.
// Barcodes: ZXing.Net.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using ZXing;

namespace FREngine
{
    /// <summary>Runs a command-line tool and returns its standard output.</summary>
    internal static class Tool
    {
        internal static string Run(string exe, IEnumerable<string> args, int timeoutSeconds = 600, bool throwOnError = true)
        {
            var psi = new ProcessStartInfo(exe, string.Join(" ", args.Select(Quote)))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                CreateNoWindow = true,
                StandardOutputEncoding = Encoding.UTF8,
                StandardErrorEncoding = Encoding.UTF8
            };
            Process p;
            try
            {
                p = Process.Start(psi);
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException(exe + " can't be started (Debian: poppler-utils, tesseract-ocr): " + ex.Message, ex);
            }
            using (p)
            {
                var err = p.StandardError.ReadToEndAsync();
                string output = p.StandardOutput.ReadToEnd();
                if (!p.WaitForExit(timeoutSeconds * 1000))
                {
                    try { p.Kill(); } catch (Exception) { }
                    throw new TimeoutException(exe + " did not finish in " + timeoutSeconds + "s");
                }
                p.WaitForExit();
                if (p.ExitCode != 0 && throwOnError)
                    throw new InvalidOperationException(exe + " failed (" + p.ExitCode + "): " + err.Result.Trim());
                return output;
            }
        }

        // Windows-style quoting, which Process.Start parses on every system.
        private static string Quote(string a)
        {
            if (a.Length > 0 && a.IndexOfAny(new[] { ' ', '\t', '"' }) < 0)
                return a;
            var sb = new StringBuilder("\"");
            int slashes = 0;
            foreach (char ch in a)
            {
                if (ch == '\\')
                {
                    slashes++;
                    continue;
                }
                sb.Append('\\', ch == '"' ? slashes * 2 + 1 : slashes);
                slashes = 0;
                sb.Append(ch);
            }
            sb.Append('\\', slashes * 2);
            return sb.Append('"').ToString();
        }
    }

    internal static class Poppler
    {
        /// <summary>Resolution PDF pages are rendered at, unless PrepareImageMode overwrites it.</summary>
        internal const int DefaultDpi = 300;

        internal static int PageCount(string pdf)
        {
            string info = Tool.Run("pdfinfo", new[] { pdf });
            var m = Regex.Match(info, @"^Pages:\s+(\d+)", RegexOptions.Multiline);
            if (!m.Success)
                throw new InvalidOperationException("pdfinfo gave no page count for " + pdf);
            return int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
        }

        internal static bool HasText(string pdf)
        {
            string text = Tool.Run("pdftotext", new[] { "-q", "-enc", "UTF-8", PathFix.Local(pdf), "-" }, throwOnError: false);
            return text.Any(char.IsLetterOrDigit);
        }

        internal static void RenderPage(string pdf, int pageNumber, int dpi, string png)
        {
            string prefix = png.EndsWith(".png", StringComparison.OrdinalIgnoreCase) ? png.Substring(0, png.Length - 4) : png;
            string n = pageNumber.ToString(CultureInfo.InvariantCulture);
            Tool.Run("pdftoppm", new[] { "-q", "-f", n, "-l", n, "-r", dpi.ToString(CultureInfo.InvariantCulture), "-png", "-singlefile", pdf, prefix });
            if (!File.Exists(prefix + ".png"))
                throw new InvalidOperationException("pdftoppm wrote no image for page " + n);
            if (prefix + ".png" != png)
                File.Move(prefix + ".png", png);
        }

        /// <summary>The PDF's own text of a page, with positions turned into pixels at dpi.</summary>
        internal static List<OcrBlock> Words(string pdf, int pageNumber, int xDpi, int yDpi)
        {
            string n = pageNumber.ToString(CultureInfo.InvariantCulture);
            string xhtml = Tool.Run("pdftotext", new[] { "-q", "-enc", "UTF-8", "-f", n, "-l", n, "-bbox-layout", pdf, "-" });
            double sx = xDpi / 72d, sy = yDpi / 72d;
            var blocks = new List<OcrBlock>();
            var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
            using (var reader = XmlReader.Create(new StringReader(xhtml), settings))
            {
                OcrBlock block = null;
                OcrLine line = null;
                while (reader.Read())
                {
                    if (reader.NodeType != XmlNodeType.Element)
                        continue;
                    switch (reader.LocalName)
                    {
                        case "block":
                            block = new OcrBlock();
                            block.Paragraphs.Add(new OcrParagraph());
                            blocks.Add(block);
                            break;
                        case "line":
                            line = new OcrLine();
                            block?.Paragraphs[0].Lines.Add(line);
                            break;
                        case "word":
                            double x0 = Attr(reader, "xMin"), y0 = Attr(reader, "yMin"), x1 = Attr(reader, "xMax"), y1 = Attr(reader, "yMax");
                            string text = reader.ReadElementContentAsString().Trim();
                            if (line != null && text.Length > 0)
                                line.Words.Add(new OcrWord
                                {
                                    Text = text,
                                    Box = Rectangle.FromLTRB((int)Math.Floor(x0 * sx), (int)Math.Floor(y0 * sy), (int)Math.Ceiling(x1 * sx), (int)Math.Ceiling(y1 * sy)),
                                    Confidence = 100
                                });
                            break;
                    }
                }
            }
            return blocks.Where(b => b.Paragraphs.Any(p => p.Lines.Any(l => l.Words.Count > 0))).ToList();
        }

        private static double Attr(XmlReader r, string name)
        {
            return double.Parse(r.GetAttribute(name) ?? "0", CultureInfo.InvariantCulture);
        }
    }

    internal static class Tesseract
    {
        private static readonly Dictionary<string, string> Codes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "English", "eng" }, { "French", "fra" }, { "German", "deu" }, { "GermanNewSpelling", "deu" },
            { "Spanish", "spa" }, { "Italian", "ita" }, { "Dutch", "nld" }, { "Greek", "ell" },
            { "Hungarian", "hun" }, { "SerbianLatin", "srp_latn" }, { "SerbianCyrillic", "srp" },
            { "Icelandic", "isl" }, { "Romanian", "ron" }, { "RomanianMoldavia", "ron" }, { "Slovak", "slk" },
            { "Belarusian", "bel" }, { "Slovenian", "slv" }, { "Bulgarian", "bul" }, { "Latvian", "lav" },
            { "Swedish", "swe" }, { "Croatian", "hrv" }, { "Lithuanian", "lit" }, { "Czech", "ces" },
            { "Danish", "dan" }, { "Turkish", "tur" }, { "Norwegian", "nor" }, { "Ukrainian", "ukr" },
            { "Estonian", "est" }, { "Polish", "pol" }, { "Finnish", "fin" }, { "PortugueseStandard", "por" },
            { "PortugueseBrazilian", "por" }, { "Russian", "rus" }, { "Japanese", "jpn" }, { "Thai", "tha" },
            { "Korean", "kor" }, { "Vietnamese", "vie" }, { "ChineseTaiwan", "chi_tra" }, { "ChinesePRC", "chi_sim" },
            { "Arabic", "ara" }
        };

        private static HashSet<string> _installed;

        /// <summary>Tesseract's code for a language name, or null for a name it has no code for.</summary>
        internal static string LanguageCode(string name)
        {
            return name != null && Codes.TryGetValue(name.Trim(), out var code) ? code : null;
        }

        private static HashSet<string> Installed
        {
            get
            {
                if (_installed == null)
                {
                    var set = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                    try
                    {
                        string list = Tool.Run("tesseract", new[] { "--list-langs" });
                        foreach (var l in list.Split('\n').Skip(1))
                            if (l.Trim().Length > 0)
                                set.Add(l.Trim());
                    }
                    catch (Exception ex)
                    {
                        EngineLog.Write("tesseract --list-langs: " + ex.Message);
                    }
                    _installed = set;
                }
                return _installed;
            }
        }

        /// <summary>The -l argument: the asked languages that are installed, else English and French.</summary>
        internal static string Languages(RecognizerParams rp)
        {
            var codes = (rp?.LanguageNames() ?? Enumerable.Empty<string>())
                .Select(LanguageCode).Where(c => c != null && Installed.Contains(c)).Distinct().ToList();
            if (codes.Count == 0)
                codes = new[] { "eng", "fra" }.Where(Installed.Contains).ToList();
            if (codes.Count == 0)
                codes.Add("eng");
            return string.Join("+", codes);
        }

        /// <summary>Reads the text of an image (or of area of it) with word boxes in page pixels.</summary>
        internal static List<OcrBlock> Recognize(string imagePath, int dpi, RecognizerParams rp, Rectangle? area)
        {
            string input = imagePath;
            string crop = null;
            int dx = 0, dy = 0;
            try
            {
                if (area.HasValue && !area.Value.IsEmpty)
                {
                    using (var bmp = ImageDocument.ReadBitmap(imagePath))
                    {
                        var r = Rectangle.Intersect(area.Value, new Rectangle(0, 0, bmp.Width, bmp.Height));
                        if (r.Width <= 0 || r.Height <= 0)
                            return new List<OcrBlock>();
                        crop = Path.Combine(Path.GetDirectoryName(imagePath), "crop_" + Guid.NewGuid().ToString("N") + ".png");
                        using (var part = bmp.Clone(r, PixelFormat.Format32bppArgb))
                            part.Save(crop, ImageFormat.Png);
                        input = crop;
                        dx = r.Left;
                        dy = r.Top;
                    }
                }
                var args = new List<string>
                {
                    input, "stdout", "-l", Languages(rp), "--dpi", Math.Max(70, dpi).ToString(CultureInfo.InvariantCulture),
                    // A drawn zone is read as one block of text, a whole page is analysed.
                    "--psm", crop != null ? "6" : "3"
                };
                var dictionaries = rp?.UserDictionaries().ToList() ?? new List<string>();
                if (dictionaries.Count > 0)
                {
                    args.Add("--user-words");
                    args.Add(dictionaries[0]);
                }
                args.Add("tsv");
                string tsv = Tool.Run("tesseract", args);
                return ParseTsv(tsv, dx, dy);
            }
            finally
            {
                if (crop != null)
                {
                    try { File.Delete(crop); } catch (Exception) { }
                }
            }
        }

        /// <summary>
        /// Tesseract's TSV: level, page, block, paragraph, line, word, left, top, width, height,
        /// confidence, text; words are the level 5 rows.
        /// </summary>
        internal static List<OcrBlock> ParseTsv(string tsv, int dx, int dy)
        {
            var blocks = new List<OcrBlock>();
            OcrBlock block = null;
            OcrParagraph para = null;
            OcrLine line = null;
            int lastBlock = -1, lastPar = -1, lastLine = -1;
            foreach (var row in tsv.Split('\n'))
            {
                var c = row.TrimEnd('\r').Split('\t');
                if (c.Length < 12 || c[0] != "5")
                    continue;
                string text = c[11].Trim();
                if (text.Length == 0)
                    continue;
                int b = int.Parse(c[2], CultureInfo.InvariantCulture), p = int.Parse(c[3], CultureInfo.InvariantCulture), l = int.Parse(c[4], CultureInfo.InvariantCulture);
                if (block == null || b != lastBlock)
                {
                    block = new OcrBlock();
                    blocks.Add(block);
                    para = null;
                    lastBlock = b;
                    lastPar = -1;
                }
                if (para == null || p != lastPar)
                {
                    para = new OcrParagraph();
                    block.Paragraphs.Add(para);
                    line = null;
                    lastPar = p;
                    lastLine = -1;
                }
                if (line == null || l != lastLine)
                {
                    line = new OcrLine();
                    para.Lines.Add(line);
                    lastLine = l;
                }
                line.Words.Add(new OcrWord
                {
                    Text = text,
                    Box = new Rectangle(dx + int.Parse(c[6], CultureInfo.InvariantCulture), dy + int.Parse(c[7], CultureInfo.InvariantCulture),
                        int.Parse(c[8], CultureInfo.InvariantCulture), int.Parse(c[9], CultureInfo.InvariantCulture)),
                    Confidence = double.Parse(c[10], CultureInfo.InvariantCulture)
                });
            }
            return blocks;
        }

        /// <summary>The clockwise turn (0, 90, 180, 270) that sets the page right, or -1 when unsure.</summary>
        internal static int DetectRotation(string imagePath, int dpi)
        {
            string output;
            try
            {
                output = Tool.Run("tesseract", new[] { imagePath, "stdout", "--psm", "0", "--dpi", Math.Max(70, dpi).ToString(CultureInfo.InvariantCulture) });
            }
            catch (InvalidOperationException ex)
            {
                // Too little text on the page to tell.
                EngineLog.Write("Orientation: " + ex.Message);
                return -1;
            }
            var rotate = Regex.Match(output, @"Rotate:\s*(\d+)");
            var confidence = Regex.Match(output, @"Orientation confidence:\s*([\d.]+)");
            if (!rotate.Success)
                return -1;
            if (confidence.Success && double.Parse(confidence.Groups[1].Value, CultureInfo.InvariantCulture) < 1d)
                return -1;
            return int.Parse(rotate.Groups[1].Value, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>Where the text of a page comes from: the PDF's own text when the page still is the PDF page, else tesseract.</summary>
    internal static class TextSource
    {
        internal static List<OcrBlock> Read(ImageDocument image, RecognizerParams rp, Rectangle area)
        {
            if (image.PdfTextUsable && image.PdfSource != null)
            {
                var blocks = Poppler.Words(image.PdfSource, image.PdfPageNumber, image.XResolution, image.YResolution);
                if (!area.IsEmpty)
                    blocks = InArea(blocks, area);
                if (blocks.Count > 0)
                    return blocks;
            }
            return Tesseract.Recognize(image.ImagePath, image.XResolution, rp, area.IsEmpty ? (Rectangle?)null : area);
        }

        private static List<OcrBlock> InArea(List<OcrBlock> blocks, Rectangle area)
        {
            var result = new OcrBlock();
            var para = new OcrParagraph();
            result.Paragraphs.Add(para);
            foreach (var line in blocks.SelectMany(b => b.Paragraphs).SelectMany(p => p.Lines))
            {
                var kept = new OcrLine();
                kept.Words.AddRange(line.Words.Where(w => area.Contains(w.Box.Left + w.Box.Width / 2, w.Box.Top + w.Box.Height / 2)));
                if (kept.Words.Count > 0)
                    para.Lines.Add(kept);
            }
            return para.Lines.Count > 0 ? new List<OcrBlock> { result } : new List<OcrBlock>();
        }
    }

    internal class FoundBarcode
    {
        internal string Text;
        internal Rectangle Box;
    }

    internal static class Barcodes
    {
        // The type flags 024 BarcodeSplitter.GetBarCodeType sets, and what ZXing reads for them.
        private static readonly Dictionary<int, BarcodeFormat> Flags = new Dictionary<int, BarcodeFormat>
        {
            { 1, BarcodeFormat.CODE_39 }, { 2097152, BarcodeFormat.CODE_39 }, { 4, BarcodeFormat.EAN_13 },
            { 8, BarcodeFormat.CODE_128 }, { 16, BarcodeFormat.EAN_8 }, { 32, BarcodeFormat.PDF_417 },
            { 64, BarcodeFormat.CODABAR }, { 128, BarcodeFormat.UPC_E }, { 8192, BarcodeFormat.CODE_128 },
            { 65536, BarcodeFormat.DATA_MATRIX }, { 131072, BarcodeFormat.QR_CODE }, { 262144, BarcodeFormat.UPC_A }
        };

        /// <summary>Barcodes on the bitmap (or in area of it), top to bottom, left to right.</summary>
        internal static List<FoundBarcode> Find(Bitmap bitmap, BarcodeParams bp, Rectangle area)
        {
            bp = bp ?? new BarcodeParams();
            Bitmap source = bitmap;
            int dx = 0, dy = 0;
            if (!area.IsEmpty)
            {
                var r = Rectangle.Intersect(area, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
                if (r.Width <= 0 || r.Height <= 0)
                    return new List<FoundBarcode>();
                source = bitmap.Clone(r, PixelFormat.Format32bppArgb);
                dx = r.Left;
                dy = r.Top;
            }
            try
            {
                var reader = new BarcodeReader { AutoRotate = true };
                reader.Options.TryHarder = true;
                int known = Flags.Keys.Aggregate(0, (a, k) => a | k);
                if (bp.Type > 0 && (bp.Type & ~known) == 0)
                    reader.Options.PossibleFormats = Flags.Where(f => (bp.Type & f.Key) != 0).Select(f => f.Value).Distinct().ToList();
                reader.Options.UseCode39ExtendedMode = bp.Type > 0 && (bp.Type & 2097152) != 0;
                reader.Options.AssumeCode39CheckDigit = bp.HasChecksum && bp.Type > 0 && (bp.Type & (1 | 2097152)) != 0;
                // The callers strip Codabar start/stop characters themselves when asked to.
                reader.Options.ReturnCodabarStartEnd = true;
                var extensions = Extensions(bp.SupplementType);
                if (extensions != null)
                    reader.Options.AllowedEANExtensions = extensions;
                string charset = CharacterSet(bp.CodePage);
                if (charset != null)
                    reader.Options.CharacterSet = charset;

                var results = reader.DecodeMultiple(source) ?? new Result[0];
                var found = new List<FoundBarcode>();
                foreach (var r in results)
                {
                    string text = r.Text;
                    if (r.ResultMetadata != null && r.ResultMetadata.TryGetValue(ResultMetadataType.UPC_EAN_EXTENSION, out var ext) && ext != null)
                        text += ext.ToString();
                    var box = Box(r.ResultPoints, source.Width, source.Height);
                    box.Offset(dx, dy);
                    if (!found.Any(f => f.Text == text && f.Box.IntersectsWith(box)))
                        found.Add(new FoundBarcode { Text = text, Box = box });
                }
                return found.OrderBy(f => f.Box.Top / 20).ThenBy(f => f.Box.Left).ToList();
            }
            finally
            {
                if (!ReferenceEquals(source, bitmap))
                    source.Dispose();
            }
        }

        private static Rectangle Box(ResultPoint[] points, int width, int height)
        {
            if (points == null || points.Length == 0)
                return new Rectangle(0, 0, width, height);
            int l = (int)points.Min(p => p.X), r = (int)Math.Ceiling(points.Max(p => p.X));
            int t = (int)points.Min(p => p.Y), b = (int)Math.Ceiling(points.Max(p => p.Y));
            // A linear barcode is found along a line: give it some height.
            if (b - t < 10)
            {
                int grow = Math.Max(10, (r - l) / 6);
                t -= grow;
                b += grow;
            }
            return Rectangle.FromLTRB(Math.Max(0, l), Math.Max(0, t), Math.Min(width, Math.Max(r, l + 1)), Math.Min(height, Math.Max(b, t + 1)));
        }

        private static int[] Extensions(int supplementType)
        {
            switch ((BarcodeSupplementTypeEnum)supplementType)
            {
                case BarcodeSupplementTypeEnum.BST_TwoDigits: return new[] { 2 };
                case BarcodeSupplementTypeEnum.BST_FiveDigits: return new[] { 5 };
                case BarcodeSupplementTypeEnum.BST_Any: return new[] { 2, 5 };
                default: return null;
            }
        }

        private static string CharacterSet(CodePageEnum codePage)
        {
            int cp;
            switch (codePage)
            {
                case CodePageEnum.CP_Latin: cp = 1252; break;
                case CodePageEnum.CP_Latin_ISO: cp = 28591; break;
                case CodePageEnum.CP_EasternEuropean: cp = 1250; break;
                case CodePageEnum.CP_EasternEuropean_ISO: cp = 28592; break;
                case CodePageEnum.CP_Cyrillic: cp = 1251; break;
                case CodePageEnum.CP_Cyrillic_ISO: cp = 28595; break;
                case CodePageEnum.CP_Cyrillic_MSDOS: cp = 855; break;
                case CodePageEnum.CP_Russian_MSDOS: cp = 866; break;
                case CodePageEnum.CP_KOI8: cp = 20866; break;
                case CodePageEnum.CP_Greek: cp = 1253; break;
                case CodePageEnum.CP_Greek_ISO: cp = 28597; break;
                case CodePageEnum.CP_Greek_737: cp = 737; break;
                case CodePageEnum.CP_Greek_869: cp = 869; break;
                case CodePageEnum.CP_Turkish: cp = 1254; break;
                case CodePageEnum.CP_Turkish_IBM: cp = 857; break;
                case CodePageEnum.CP_Turkish_ISO: cp = 28593; break;
                case CodePageEnum.CP_Latin5_ISO: cp = 28599; break;
                case CodePageEnum.CP_Hebrew: cp = 1255; break;
                case CodePageEnum.CP_Hebrew_ISO: cp = 28598; break;
                case CodePageEnum.CP_Hebrew_MSDOS: cp = 862; break;
                case CodePageEnum.CP_Baltic: cp = 1257; break;
                case CodePageEnum.CP_Baltic_ISO: cp = 28594; break;
                case CodePageEnum.CP_Baltic_MSDOS: cp = 775; break;
                case CodePageEnum.CP_Thai: cp = 874; break;
                case CodePageEnum.CP_Vietnamese: cp = 1258; break;
                case CodePageEnum.CP_Japan_SJIS: cp = 932; break;
                case CodePageEnum.CP_Chinese_Simpl_GB: cp = 936; break;
                case CodePageEnum.CP_Chinese_Trad_Big: cp = 950; break;
                case CodePageEnum.CP_Korean: cp = 949; break;
                case CodePageEnum.CP_Korean_Johab: cp = 1361; break;
                case CodePageEnum.CP_LatinI_MSDOS: cp = 850; break;
                case CodePageEnum.CP_Slavic_MSDOS: cp = 852; break;
                case CodePageEnum.CP_US_MSDOS: cp = 437; break;
                case CodePageEnum.CP_Roman_Macintosh: cp = 10000; break;
                default: return null;
            }
            try
            {
                return Encoding.GetEncoding(cp).WebName;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    /// <summary>Pixels of a bitmap as 32-bit ARGB values.</summary>
    internal static class Pixels
    {
        internal static int[] Read(Bitmap bmp)
        {
            var data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            try
            {
                var px = new int[bmp.Width * bmp.Height];
                for (int y = 0; y < bmp.Height; y++)
                    Marshal.Copy(IntPtr.Add(data.Scan0, y * data.Stride), px, y * bmp.Width, bmp.Width);
                return px;
            }
            finally
            {
                bmp.UnlockBits(data);
            }
        }
    }
}
