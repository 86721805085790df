/*
 * Reads the Author, Title, Subject and Keywords entries of a PDF's document info into static
 * fields, and can rewrite the PDF with those values plus extra index values appended to its
 * keywords. SetPdfDocumentProperties first calls GetPDFDocumentProperties on the same file,
 * appends the value of each entry in SelectedIndexesToPDFKeywords, copies every page into a
 * temporary file and puts that file in place of the original. All state is static and shared
 * across calls and files, so the index list must be set before SetPdfDocumentProperties runs, and
 * Author, Title and Subject keep the previous file's values when the next file lacks those keys.
 */
using System;
using System.Collections.Generic;
using OPI;
using iTextSharp.text.pdf;
using iTextSharp.text;
using System.IO;
using log4net;

namespace DRADEZA
{
    /// <summary>
    /// Outils de manipulation des paramètres des fichiers PDF
    /// </summary>
    public static class ITextSharpDocumentTools
    {
        #region attribut
        /// <summary>
        /// Holds the keywords of the last PDF read, then grows as index values are appended. It is
        /// reset to empty only when a read file has no Keywords entry.
        /// </summary>
        private static string keyWords = "";
        /// <summary>
        /// Placed between the existing keywords and each appended value; keywords "a" with index
        /// values "b" and "c" become "a*b*c".
        /// </summary>
        private static string SpoolSeperator = "*";
        /// <summary>
        /// Author, Title and Subject are overwritten only when the file read has that key, so
        /// otherwise they carry over from an earlier file.
        /// </summary>
        private static string Author = "";
        private static string Title = "";
        private static string Subject = "";
        /// <summary>
        /// Index values appended by SetPdfDocumentProperties; IndexToPDFKeywords reads and writes
        /// this same field.
        /// </summary>
        public static List<Index> SelectedIndexesToPDFKeywords;
        #endregion

        #region Propriétés
        public static string SpoolSep
        {
            get { return SpoolSeperator; }
            set { SpoolSeperator = value; }
        }

        public static List<Index> IndexToPDFKeywords
        {
            get { return SelectedIndexesToPDFKeywords; }
            set { SelectedIndexesToPDFKeywords = value; }
        }

        public static string KeyWords
        {
            get { return keyWords; }
            set { keyWords = value; }
        }
        #endregion

        #region Déclaration des getters

        /// <summary>
        /// Accesseur de la variable statique Author.
        /// </summary>
        /// <returns></returns>
        public static string getAuthor()
        {
            return Author;
        }

        /// <summary>
        /// Accesseur de la variable statique Title.
        /// </summary>
        /// <returns></returns>
        public static string getTitle()
        {
            return Title;
        }

        /// <summary>
        /// Accesseur de la variable statique Subject.
        /// </summary>
        /// <returns></returns>
        public static string getSubject()
        {
            return Subject;
        }
        #endregion

        /// <summary>
        /// Méthode GetPDFDocumentProperties.
        /// </summary>
        /// <param name="fileInfo"></param>
        public static void GetPDFDocumentProperties(System.IO.FileInfo fileInfo)
        {
            // ToUpper makes the check case-insensitive, so ".pdf" passes; any other extension
            // leaves every field unchanged.
            if (fileInfo.Extension.ToUpper() == ".PDF")
            {
                PdfReader oReader = null;

                try
                {
                    oReader = new PdfReader(fileInfo.FullName);

                    // Only keys present in the file overwrite the fields. A file without Keywords
                    // starts from empty keywords, and new index values are then
                    // appended to them.
                    if (oReader.Info.ContainsKey("Keywords"))
                    {
                        keyWords = oReader.Info["Keywords"].ToString();
                    }
                    else
                    {
                        keyWords = "";
                    }
                    if (oReader.Info.ContainsKey("Author"))
                    {
                        Author = oReader.Info["Author"].ToString();
                    }
                    if (oReader.Info.ContainsKey("Title"))
                    {
                        Title = oReader.Info["Title"].ToString();
                    }
                    if (oReader.Info.ContainsKey("Subject"))
                    {
                        Subject = oReader.Info["Subject"].ToString();
                    }
                    oReader.Close();
                    // Clearing the reference stops the finally block from closing the reader a
                    // second time.
                    oReader = null;
                }
                catch (Exception ex)
                {
                    // The error is logged and not rethrown; fields assigned before the failure
                    // keep their new values.
                    LogFileManager.Error(String.Empty, typeof(Utility), ex);
                }
                finally
                {
                    if (oReader != null)
                        oReader.Close();
                }
            }
        }

        /// <summary>
        /// Retrieve PDF Doc
        /// </summary>
        /// <param name="fileInfo"></param>
        /// <returns></returns>
        public static bool GetPDFDocProperties(System.IO.FileInfo fileInfo)
        {
            // Reads the same fields as GetPDFDocumentProperties but reports the outcome: true
            // after a full read, false for a non-PDF file or any exception, which is swallowed
            // without logging.
            if (fileInfo.Extension.ToUpper() == ".PDF")
            {
                PdfReader oReader = null;

                try
                {
                    oReader = new PdfReader(fileInfo.FullName);

                    if (oReader.Info.ContainsKey("Keywords"))
                    {
                        keyWords = oReader.Info["Keywords"].ToString();
                    }
                    else
                    {
                        keyWords = "";
                    }
                    if (oReader.Info.ContainsKey("Author"))
                    {
                        Author = oReader.Info["Author"].ToString();
                    }
                    if (oReader.Info.ContainsKey("Title"))
                    {
                        Title = oReader.Info["Title"].ToString();
                    }
                    if (oReader.Info.ContainsKey("Subject"))
                    {
                        Subject = oReader.Info["Subject"].ToString();
                    }
                    oReader.Close();
                    oReader = null;
                }

                catch (Exception)
                {
                    if (oReader != null)
                        oReader.Close();

                    return false;
                }
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// PDF Document Properties
        /// </summary>
        /// <param name="fileInfo"></param>
        public static void SetPdfDocumentProperties(System.IO.FileInfo fileInfo)
        {
            if (fileInfo.Extension.ToUpper() == ".PDF")
            {
                // Loads this file's own metadata first, so appended index values extend its
                // existing keywords.
                GetPDFDocumentProperties(fileInfo);
                PdfWriter oWriter = null;
                PdfReader oReader = null;
                iTextSharp.text.Document oDoc = null;

                try
                {
                    // When the keywords are empty the first value is taken without a leading
                    // separator: "" with values "x" and "y" gives "x*y".
                    foreach (var i in SelectedIndexesToPDFKeywords)
                    {
                        if (keyWords.Equals(""))
                            keyWords = i.Value;
                        else
                            keyWords = keyWords + SpoolSep.ToString() + i.Value.ToString();
                    }

                    oReader = new PdfReader(fileInfo.FullName);
                    // The temporary file sits in the same folder, with a name built from "temp_"
                    // and the short time with colons replaced, plus the original extension.
                    String outputFile = Path.GetDirectoryName(fileInfo.FullName) + "\\\\temp_" + DateTime.Now.ToShortTimeString().Replace(":", "_") + fileInfo.Extension;
                    // The first page's rotated size only seeds the document; each page sets its
                    // own size in the loop below.
                    oDoc = new iTextSharp.text.Document(oReader.GetPageSizeWithRotation(1));
                    System.IO.FileStream outputStream;
                    // The stream is kept in a variable so it can be closed explicitly after the
                    // writer.
                    oWriter = PdfWriter.GetInstance(oDoc, outputStream = new System.IO.FileStream(outputFile, System.IO.FileMode.Create,
                                                                                   System.IO.FileAccess.Write));

                    // Metadata is set before Open so it is written into the output's document
                    // info.
                    oDoc.AddKeywords(keyWords);
                    oDoc.AddAuthor(Author);
                    oDoc.AddTitle(Title);
                    oDoc.AddSubject(Subject);

                    oDoc.Open();
                    PdfContentByte cb = oWriter.DirectContent;

                    // PdfReader numbers pages from 1 to NumberOfPages inclusive.
                    for (int i = 1; i <= oReader.NumberOfPages; i++)
                    {
                        oDoc.SetPageSize(oReader.GetPageSizeWithRotation(i));
                        oDoc.NewPage();

                        PdfImportedPage page = oWriter.GetImportedPage(oReader, i);
                        int rotation = oReader.GetPageRotation(i);
                        //keep page orientation
                        if (rotation == 270)
                        {
                            // For 270 the matrix (0, 1, -1, 0) turns the imported page and shifts
                            // it right by the rotated width, so it lands inside the page.
                            cb.AddTemplate(page, 0, 1.0F, -1.0F, 0, oReader.GetPageSizeWithRotation(i).Width, 0);
                        }
                        else if (rotation == 90)
                        {
                            // For 90 the matrix (0, -1, 1, 0) turns the page the other way and
                            // shifts it up by the rotated height.
                            cb.AddTemplate(page, 0, -1.0F, 1.0F, 0, 0, oReader.GetPageSizeWithRotation(i).Height);
                        }
                        else
                        {
                            // Identity matrix for 0 and for any other rotation value, which is
                            // copied without turning.
                            cb.AddTemplate(page, 1.0F, 0, 0, 1.0F, 0, 0);
                        }
                    }
                    //finally, test whether the document is open or not, if yes, adding a new page
                    //to make the output PDF not empty
                    if (oDoc.IsOpen() && (oDoc.PageNumber == 0))
                        oDoc.NewPage();
                    // Document, reader and writer are closed before the original is deleted, so
                    // the file is released first.
                    oDoc.Close();
                    oReader.Close();
                    oWriter.Close();
                    // The PDF library leaves the stream it was given open.
                    outputStream.Close();
                    // The original is deleted and the temporary file renamed to its full name, so
                    // callers keep the same path.
                    System.IO.File.Delete(fileInfo.FullName);
                    File.Move(outputFile, fileInfo.FullName);
                }
                catch (Exception e)
                {
                    // Errors are logged and not rethrown; a failure before the delete leaves the
                    // original file in place.
                    LogFileManager.Error(String.Empty, typeof(ITextSharpDocumentTools), e);
                }
                finally
                {
                    // The finally block closes whatever objects are still referenced, including on
                    // the success path.
                    if (oReader != null)
                        oReader.Close();

                    if (oDoc != null)
                    {
                        // As in the try block, a document with no pages gets one before it is
                        // closed.
                        if (oDoc.IsOpen() && (oDoc.PageNumber == 0))
                            oDoc.NewPage();

                        oDoc.Close();
                    }

                    if (oWriter != null)
                        oWriter.Close();
                }
            }
        }
    }
}
