/*
 * Builds PDF files by selecting pages of an existing PDF with PDFBox through its Java types.
 * CreatePdfSplittedDocs writes one file per range, and SavePdfDocument writes one copy without the
 * listed pages. Both set the creator to the product name, copy the source's creation date and
 * stamp the current time as modification date. Saving happens inside the using block, while the
 * source the pages come from is still open, and failures are logged, not thrown.
 */
using DRADEZA;
using OPI;
using org.apache.pdfbox.pdmodel;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Utils=DRADEZA.Utility;

namespace ABBYYEngine
{
    public static class PdfBoxUtilities
    {
        /// <summary>
        /// Ranges with no pages are skipped. Page numbers are 0-based indexes into the source's
        /// page tree. The output name cuts the range's file name at its last underscore and adds
        /// the PDF extension before Utils.GetFileName. On an exception, the documents already saved
        /// are returned.
        /// </summary>
        public static List<SerializableDocument> CreatePdfSplittedDocs(List<SplittedDoc> splittedDocs, string sourceFilePath)
        {
            var sdListRes = new List<SerializableDocument>();
            try
            {
                using (var document = PDDocument.load(new java.io.File(sourceFilePath)))
                {

                    var allPages = document.getDocumentCatalog().getPages();

                    foreach (var transfDoc in splittedDocs.Where(i=>i.ListPages.Count>0))
                    {
                        var sDoc = new SerializableDocument(new Document(transfDoc.Doc));
                        var sw = Stopwatch.StartNew();
                        var tempFileName = transfDoc.FileName.Remove(transfDoc.FileName.LastIndexOf("_", StringComparison.Ordinal)) + OBSConst.pdfExtension;
                        sDoc.File = Utils.GetFileName(new FileInfo(tempFileName));

                        var newPDDocument = new PDDocument();
                        for (var i = 0; i < transfDoc.ListPages.Count; i++)
                        {
                            int pageNumber = transfDoc.ListPages[i];
                            newPDDocument.addPage(allPages.get(pageNumber));
                        }
                        var newDocInfo = newPDDocument.getDocumentInformation();
                        newDocInfo.setCreator(OBSConst.PRODUCT_NAME);
                        newDocInfo.setCreationDate(document.getDocumentInformation().getCreationDate());
                        newDocInfo.setModificationDate(java.util.Calendar.getInstance());
                        newPDDocument.save(sDoc.File);
                        sw.Stop();
                        LogFileManager.Info(string.Format(@"CreatePdfSplittedDoc {0} - Time taken : {1}s", sDoc.File, sw.Elapsed.TotalSeconds), typeof(AbbyyUtilities));
                        sdListRes.Add(sDoc);
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error(@"Une erreur est survenue lors de la création des documents pdf splités", typeof(PdfBoxUtilities), ex);
            }
            return sdListRes;
        }

        /// <summary>
        /// Copies every page whose 0-based index is not in numPagesToRemove, keeping source order:
        /// four pages with [1] to remove give pages 0, 2 and 3.
        /// </summary>
        public static void SavePdfDocument(string sourceFilePath, List<int> numPagesToRemove, string outPutFilePath)
        {

            try
            {
                using (var document = PDDocument.load(new java.io.File(sourceFilePath)))
                {
                    var allPages = document.getDocumentCatalog().getPages();
                    var docPageCount = document.getNumberOfPages();

                    var newPDDocument = new PDDocument();
                    for (int numPage = 0; numPage < docPageCount; numPage++)
                    {
                        if (!numPagesToRemove.Contains(numPage))
                        {
                            newPDDocument.addPage(allPages.get(numPage));
                        }
                    }
                    var newDocInfo = newPDDocument.getDocumentInformation();
                    newDocInfo.setCreator(OBSConst.PRODUCT_NAME);
                    newDocInfo.setCreationDate(document.getDocumentInformation().getCreationDate());
                    newDocInfo.setModificationDate(java.util.Calendar.getInstance());

                    newPDDocument.save(outPutFilePath);
                }               
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(PdfBoxUtilities), ex);
            }
        }
    }
}
