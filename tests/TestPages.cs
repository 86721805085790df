/*
 * Draws white 900 by 260 pages at 150 dpi, puts text lines or a Code 128 barcode on them and
 * writes them as TIFF files; PageCount reads the frame count back. Tiff disposes the bitmaps it is
 * given once they are written, so callers build pages inline and keep only the returned path.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using ABBYYEngine;

namespace OBS.Tests
{
    /// <summary>
    /// Scanned pages drawn for the OCR, splitting and indexing tests: small pages (tesseract is
    /// slow), barcodes with ZXing's writer.
    /// </summary>
    internal static class TestPages
    {
        public static Bitmap NewPage()
        {
            // At 150 dpi the page is six inches wide and about 1.7 high; Clear is needed because a
            // new 32-bit Bitmap starts transparent.
            var page = new Bitmap(900, 260);
            page.SetResolution(150, 150);
            using (var g = Graphics.FromImage(page))
                g.Clear(Color.White);
            return page;
        }

        public static Bitmap TextPage(params string[] lines)
        {
            Bitmap page = NewPage();
            using (var g = Graphics.FromImage(page))
            using (var font = new Font("DejaVu Sans", 22))
                for (int i = 0; i < lines.Length; i++)
                    g.DrawString(lines[i], font, Brushes.Black, 40, 30 + i * 90);
            return page;
        }

        public static Bitmap BarcodePage(string value)
        {
            Bitmap page = NewPage();
            // The code is asked for at 500 by 120 and drawn at its own size from 40,40, with no
            // scaling that would blur the bars.
            var writer = new ZXing.BarcodeWriter { Format = ZXing.BarcodeFormat.CODE_128, Options = new ZXing.Common.EncodingOptions { Width = 500, Height = 120, Margin = 10 } };
            using (var g = Graphics.FromImage(page))
            using (Bitmap code = writer.Write(value))
                g.DrawImage(code, 40, 40, code.Width, code.Height);
            return page;
        }

        /// <summary>
        /// Writes the pages as one TIFF in the folder. Mono's System.Drawing can't add TIFF pages,
        /// so a file of several pages is written through the engine's own multi-page writer.
        /// </summary>
        public static string Tiff(string dir, string name, params Bitmap[] pages)
        {
            string path = Path.Combine(dir, name);
            // A single page goes straight through System.Drawing.
            if (pages.Length == 1)
            {
                pages[0].Save(path, ImageFormat.Tiff);
            }
            else
            {
                // Each page is saved as a numbered PNG beside the target and loaded into an engine
                // document, then every engine page's colour image is handed to the multipage TIFF
                // writer.
                FREngine.FRDocument frDoc = EngineLoader.Engine.CreateFRDocument();
                for (int i = 0; i < pages.Length; i++)
                {
                    string png = Path.Combine(dir, Path.GetFileNameWithoutExtension(name) + "-" + i + ".png");
                    pages[i].Save(png, ImageFormat.Png);
                    frDoc.AddImageFile(png, null, null);
                }
                FREngine.MultipageImageWriter writer = EngineLoader.Engine.CreateMultipageImageWriter(path, FREngine.ImageFileFormatEnum.IFF_Tiff);
                foreach (FREngine.FRPage page in frDoc.Pages)
                    writer.AddPage(page.ImageDocument.ColorImage);
                frDoc.Close();
                // The temporary PNGs are deleted by pattern, which also matches any other file
                // named after the TIFF with a dash and a png extension.
                foreach (string png in Directory.GetFiles(dir, Path.GetFileNameWithoutExtension(name) + "-*.png"))
                    File.Delete(png);
            }
            // Runs in both branches, so a caller must not touch the pages after this call.
            foreach (Bitmap page in pages)
                page.Dispose();
            return path;
        }

        public static int PageCount(string tif)
        {
            // Backslashes become slashes so Windows-style paths open under Mono.
            using (var image = Image.FromFile(tif.Replace('\\', '/')))
                return image.GetFrameCount(FrameDimension.Page);
        }
    }
}
