/*
 * Writes a TIFF's pages into a PDF with iTextSharp, one PDF page per TIFF page, each sized to its
 * image. Each page is first decoded by iTextSharp's TIFF reader, dumped to a temp file and
 * reloaded as an image. If that pass throws, the remaining pages are read as frames of a
 * System.Drawing bitmap and drawn through the writer's direct content instead. The document, the
 * source reader and the bitmap sit in static fields, so calls share them and must not overlap.
 * Errors are logged, and the result is false unless either pass wrote the pages.
 */
namespace OBSPluginConversionTIFFtoPDF
{
    using System;
    using System.Collections.Generic;
    using System.Drawing.Imaging;
    using System.IO;
    using log4net;
    using DRADEZA;
    using OPI;
    using iTextSharp.text;
    using iTextSharp.text.pdf;
    using iTextSharp.text.pdf.codec;
    using System.Drawing;
    using Document = iTextSharp.text.Document;
    using Image = iTextSharp.text.Image;
    using Rectangle = iTextSharp.text.Rectangle;

    public static class ConvertToPdfWithItextSharp
    {
        private static Bitmap bm = null;
        private static Document doc = new Document();
        private static RandomAccessFileOrArray ra = null;

        // Windows\Temp, the parent of the system directory; Mono has no system directory
        // (Environment.SystemDirectory is empty), so the temp folder of Path.GetTempPath() stands in.
        private static string TempFolder => string.IsNullOrEmpty(Environment.SystemDirectory)
            ? Path.GetTempPath()
            : Environment.SystemDirectory.Substring(0, Environment.SystemDirectory.LastIndexOf("\\")) + "\\Temp";

        public static bool ConvertToPdf(string sourceFile, string destinationFile, Dictionary<string, string> Config)
        {
            // Position of the last first-pass page that carried one. The fallback places images
            // without a position here, so it stays 0,0 if no page had one.
            float lastX_Axis = 0;
            float lastY_Axis = 0;
            /*Sources:http://stackoverflow.com/questions/267124/convert-tiff-to-pdf-with-multiple-images-c-sharp
             */
            try
            {
                //Si les extensions sont identiques alors pas de conversion
                if (new FileInfo(sourceFile).Extension.ToLower().Equals(new FileInfo(destinationFile).Extension.ToLower()))
                {
                    // Matching extensions, compared case-insensitively (for example .TIF and
                    // .tif), count as already converted: nothing is written and true is returned.
                    return true;
                }

                FileInfo fi = new FileInfo(sourceFile);

                // Page dumps from earlier calls collect in this folder. Any .tif there created an
                // hour or more ago is deleted: one created at 10:00 is kept at 10:59 and removed
                // from 11:00 on.
                DirectoryInfo di = new DirectoryInfo(TempFolder);
                foreach (FileInfo file in di.GetFiles("*.tif"))
                { 

                    if (file.CreationTime.AddHours(1) <= DateTime.Now)
                    {
                        Utility.DeleteFile(file);
                    }
                }
                string path = "";
                Image gif = null;
                Image pdfImage = null;
                PdfWriter writer = null;
                // iTextSharp.LGPLv2.Core's writer leaves its stream open: closed after doc.Close().
                FileStream pdfStream = null;
                // Resets the shared static state so nothing from a previous call reaches this
                // document.
                bm = null;

                doc = new Document();
                float tif_rotation = 0;
                int pagesAdded = 0;



                // FileMode.Truncate throws on a missing file, so Create is used when the
                // destination does not exist yet; either way any old content is dropped.
                if (File.Exists(destinationFile))
                {
                    writer = PdfWriter.GetInstance(doc, pdfStream = new FileStream(destinationFile, FileMode.Truncate));
                }
                else
                {
                    writer = PdfWriter.GetInstance(doc, pdfStream = new FileStream(destinationFile, FileMode.Create));
                }


                try
                {
                    ra = new RandomAccessFileOrArray(sourceFile);
                    // Page numbers given to GetTiffImage are 1-based, running from 1 to this
                    // count.
                    int pages = TiffImage.GetNumberOfPages(ra);

                    try
                    {

                        doc.Open();
                        for (int k = 1; k <= pages; k++)
                        {


                            gif = TiffImage.GetTiffImage(ra, k, true);

                            //Pour que les tampons soient bien positionnés
                            if (gif.HasAbsolutePosition())
                            {
                                lastX_Axis = gif.AbsoluteX;
                                lastY_Axis = gif.AbsoluteY;
                            }

                            doc.SetPageSize(new Rectangle(gif.Width, gif.Height));
                            // Every page reuses this one path, named after the source, so each
                            // dump replaces the previous one; a .tif name also makes it subject to
                            // the hourly cleanup above.
                            path = Path.Combine(TempFolder, fi.Name);

                            FileStream dummyFileStream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite);
                            byte[] pageBytes = gif.RawData;
                            dummyFileStream.Write(pageBytes, 0, pageBytes.Length);
                            dummyFileStream.Close();

                            //Initialisons l'image
                            pdfImage = Image.GetInstance(path);
                            // iTextSharp applies the page size at the next NewPage, so the
                            // reloaded image's size wins over the one set from the decoded page.
                            doc.SetPageSize(new Rectangle(pdfImage.Width, pdfImage.Height));


                            // InitialRotation is in radians: π/2 gives 90, and a page at 90 or 270
                            // gets the opposite turn, 270 or 90. Other angles are left unrotated.
                            tif_rotation = (float)(((gif.InitialRotation) * 180) / Math.PI);

                            if (tif_rotation == 90 || tif_rotation == 270)
                            {
                                pdfImage.RotationDegrees = 360 - tif_rotation;
                            }
                            doc.NewPage();
                            doc.Add(pdfImage);
                            // Counts finished pages (k is 1-based), which is also the 0-based
                            // frame index where the fallback resumes.
                            pagesAdded = k;


                        }
                    }
                    catch (Exception ex)
                    {
                        #region
                        //Objet bitmap
                        bm = new Bitmap(sourceFile);
                        //Nb pages du bitmap 
                        int pageCount = bm.GetFrameCount(FrameDimension.Page);
                        // Direct content draws each image at its absolute position, which is why
                        // every fallback image gets one below.
                        var cb = writer.DirectContent;

                        path = Path.Combine(TempFolder, "Temp" + fi.Name);
                        //For pour parcourir les pages
                        for (int i = pagesAdded; i < pageCount; i++)
                        {
                            bm.SelectActiveFrame(FrameDimension.Page, i);
                            //Save de la page
                            // A copy holds the active frame alone: Mono's libgdiplus saves every
                            // frame from the first one.
                            using (Bitmap page = new Bitmap(bm)) page.Save(path, ImageFormat.Tiff);
                            //image gif
                            gif = Image.GetInstance(path);
                            //On récupére en byte 
                            byte[] file = gif.OriginalData;

                            if (!gif.HasAbsolutePosition())
                            {

                                gif.SetAbsolutePosition(lastX_Axis, lastY_Axis);
                            }
                            else
                            {
                                // Images that already carry a position are drawn at 36 percent of
                                // their size instead.
                                gif.ScalePercent(36);
                            }

                            doc.SetPageSize(new Rectangle(gif.Width, gif.Height));
                            tif_rotation = (float)(((gif.InitialRotation) * 180) / Math.PI);
                            if (tif_rotation == 90 || tif_rotation == 270)
                            {
                                gif.RotationDegrees = 360 - tif_rotation;
                            }
                            doc.NewPage();
                            cb.AddImage(gif);
                        }
                        #endregion
                        // The first-pass exception is only logged, so the method still returns
                        // true once the fallback finishes. An exception inside the fallback
                        // reaches the handler below, which returns false.
                        LogFileManager.Error("", typeof(ConvertToPdfWithItextSharp), ex);
                    }
                    if (doc != null)
                    {
                        if (doc.IsOpen() && doc.PageNumber == 0)
                        {
                            //Pour ne pas avoir de page blanche en plus
                            doc.NewPage();
                        }
                        doc.Close();
                        pdfStream.Close();
                    }

                    if (ra != null)
                    {
                        ra.Close();
                    }
                    if (bm != null)
                    {
                        bm.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    LogFileManager.Error("", typeof(ConvertToPdfWithItextSharp), ex);

                    if (doc != null)
                    {
                        if (doc.IsOpen() && doc.PageNumber == 0)
                        {
                            //Pour ne pas avoir de page blanche en plus
                            doc.NewPage();
                        }
                        doc.Close();
                        pdfStream.Close();
                    }

                    if (ra != null)
                    {
                        ra.Close();
                    }
                    if (bm != null)
                    {
                        bm.Dispose();
                    }
                    return false;
                }

            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(ConvertToPdfWithItextSharp), ex);
                return false;
            }
            return true;
        }

    }
}
