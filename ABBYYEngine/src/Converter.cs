/*
 * Turns one input image or PDF into an output file with the OCR engine, in one of two exclusive
 * modes chosen by the constructor flags. With auto-rotation or empty-page removal on,
 * RunConversion only preprocesses: it drops blank pages and/or turns pages upright, then writes
 * the result in the source format, or moves the input to the output path when nothing changed.
 * With both flags off, it converts: GetAbbyyOutPutType builds export parameters and document
 * metadata, the document is processed, then exported or written as a multipage TIFF. PDF keywords
 * come from a temp XML sidecar through SetDocumentPropertiesAndIndexes. Every run ends by closing
 * the document and releasing the engine.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FREngine;
using DRADEZA;
using OPI;

namespace ABBYYEngine
{
    /// <summary>
    /// Holds an engine wrapper and the two preprocessing flags; the flags are read on every
    /// RunConversion call, so changing them between calls switches the same instance between
    /// preprocessing and conversion.
    /// </summary>
    internal class Converter
    {
        private ABBYYOCREngine _abbyyOcrEngine;
        private bool _autoRotateEnabled;
        private bool _removeEmptyPagesEnabled;

        /// <summary>
        /// Stores the arguments without checks; a null engine is only noticed when RunConversion or
        /// a helper dereferences it.
        /// </summary>
        internal Converter(ABBYYOCREngine abbyyOcrEngine, bool autoRotateEnabled, bool removeEmptyPagesEnabled)
        {
            AutoRotateEnabled = autoRotateEnabled;
            RemoveEmptyPagesEnabled = removeEmptyPagesEnabled;
            AbbyyOcrEngine = abbyyOcrEngine;
        }

        /// <summary>
        /// Supplies Pim (passed to AddImageFile), Dpp (passed to Process and used for orientation
        /// and emptiness checks) and Oep and Epdp (used for emptiness checks). RunConversion calls
        /// ReleaseEngine on it in its finally block, so it is released after every run.
        /// </summary>
        public ABBYYOCREngine AbbyyOcrEngine {
            get { return _abbyyOcrEngine; }
            set { _abbyyOcrEngine = value; }
        }

        public bool AutoRotateEnabled {
            get { return _autoRotateEnabled; }
            set { _autoRotateEnabled = value; }
        }

        public bool RemoveEmptyPagesEnabled {
            get { return _removeEmptyPagesEnabled; }
            set {_removeEmptyPagesEnabled = value;}
        }

        /// <summary>
        /// Do auto rotation
        /// </summary>
        /// <param name="frDocument"></param>
        /// <returns>True if at least one page is rotated</returns>
        private bool DoAutoRotation(ref FRDocument frDocument)
        {
            try
            {
                // Collects one flag per page whose orientation was detected; pages where
                // DetectOrientation returns null add nothing, so a document with no detections
                // yields false.
                var hasRotatedPageList = new List<bool>();
                foreach (FRPage page in frDocument.Pages)
                {
                    // Detection reuses the object-extraction and recognizer parameters held in
                    // Dpp's page processing parameters.
                    var detectResult = page.DetectOrientation(null, AbbyyOcrEngine.Dpp.PageProcessingParams.ObjectsExtractionParams, AbbyyOcrEngine.Dpp.PageProcessingParams.RecognizerParams);
                    if (detectResult != null)
                        hasRotatedPageList.Add(CorrectPageOrientation(page, detectResult.RotationType));
                    // Each page is flushed with true after its check, whether or not it was
                    // rotated.
                    page.Flush(true);
                }

                // True when any page was rotated; an empty list gives false.
                return hasRotatedPageList.Any(r => r);
            }
            catch(Exception ex)
            {
                // Any exception ends the loop and reports false, even if earlier pages were
                // already transformed; RunConversion then treats the document as unrotated, and if
                // no page was deleted either it moves the original file instead of saving.
                LogFileManager.Error("", GetType(), ex);
                return false;
            }
        }

        /// <summary>
        /// Do page orientation
        /// </summary>
        /// <param name="page">The page to rotate</param>
        /// <param name="rotation">the rotation to do</param>
        private bool CorrectPageOrientation(IFRPage page, RotationTypeEnum rotation)
        {
            bool returnBool = false;
            try
            {
                // Unknown and no-rotation results leave the page as is and return false.
                if (rotation != RotationTypeEnum.RT_UnknownRotation && rotation != RotationTypeEnum.RT_NoRotation)
                {
                    var rotationTypeFixed = RotationTypeEnum.RT_NoRotation;

                    // The correction is the inverse of the detected rotation: a page detected as
                    // turned clockwise is turned counterclockwise and vice versa, while
                    // upside-down is its own inverse. Any other enum value keeps RT_NoRotation and
                    // is skipped below.
                    switch (rotation)
                    {
                        case RotationTypeEnum.RT_Clockwise:
                            rotationTypeFixed = RotationTypeEnum.RT_Counterclockwise;
                            break;
                        case RotationTypeEnum.RT_Upsidedown:
                            rotationTypeFixed = RotationTypeEnum.RT_Upsidedown;
                            break;
                        case RotationTypeEnum.RT_Counterclockwise:
                            rotationTypeFixed = RotationTypeEnum.RT_Clockwise;
                            break;
                    }

                    if (rotationTypeFixed != RotationTypeEnum.RT_NoRotation)
                    {
                        // The flag is set before Transform runs; if Transform throws, the catch
                        // still returns false.
                        returnBool = true;
                        // The inverse rotation is applied to the page's image document with both
                        // boolean flags false.
                        page.ImageDocument.Transform(rotationTypeFixed, false, false);
                    }
                }
                return returnBool;
            }
            catch(Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
                return false;
            }
        }

        /// <summary>
        /// Set indexes in the properties
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="documentContentInfo"></param>
        private void SetDocumentPropertiesAndIndexes(string filename, DocumentContentInfo documentContentInfo)
        {
            try
            {
                // Looks for a sidecar XML in the temp directory named after the input file without
                // its extension, e.g. input scan01.tif looks for scan01.xml in the temp folder;
                // without that file the metadata is left as the caller set it.
                var xmlDocFilePath = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(filename) + ".xml");
                if (File.Exists(xmlDocFilePath))
                {
                    // The sidecar loads as a SerializableDocument; its AddIndexesToKeywords flag
                    // decides whether its selected index values are merged into the PDF keywords.
                    var objectXmlSerializer =
                        ObjectXMLSerializer<SerializableDocument>.Load(xmlDocFilePath);
                    if (objectXmlSerializer.AddIndexesToKeywords)
                    {
                        var fileInfo = new FileInfo(filename);
                        // Properties are read from the input file passed in, not from the output
                        // path.
                        SetPdfDocProperties(fileInfo, documentContentInfo, objectXmlSerializer.SelectedIndexes,
                            objectXmlSerializer.Indexes);
                    }
                }
            }
            catch(Exception ex)
            {
                // Failures are only logged; the metadata then keeps the Creator and Producer that
                // GetAbbyyOutPutType set.
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Set properties of the Pdf and the indexes in the keywords
        /// </summary>
        /// <param name="fileInfo"></param>
        /// <param name="documentContentInfo"></param>
        /// <param name="selectedIndexes"></param>
        /// <param name="lst"></param>
        private static void SetPdfDocProperties(FileInfo fileInfo, DocumentContentInfo documentContentInfo, List<string> selectedIndexes, List<Index> lst)
        {
            // Loads the file's existing properties into ITextSharpDocumentTools; everything below
            // reads its static KeyWords and getters, so this call must come first. It sits outside
            // the try, so its exceptions go to the caller's catch, not to the catch here.
            ITextSharpDocumentTools.GetPDFDocProperties(fileInfo);
            try
            {
                documentContentInfo.Creator = OBSConst.PRODUCT_NAME;
                // With no selected indexes the existing keywords are copied unchanged.
                if (selectedIndexes.Count == 0)
                {
                    documentContentInfo.Keywords = ITextSharpDocumentTools.KeyWords;
                }
                else
                {
                    var indexes = new List<Index>();
                    // For each selected name, finds the position in lst of an index whose trimmed,
                    // lower-cased name matches; the inner loop does not break, so with duplicate
                    // names the last match wins. E.g. selected " Client " matches an entry named
                    // "client".
                    for (int i = 0; i < selectedIndexes.Count; i++)
                    {
                        var index = -1;
                        for (var j = 0; j < lst.Count; j++)
                        {
                            if (lst[j].Name.Trim().ToLower().Equals(selectedIndexes[i].Trim().ToLower()))
                            {
                                index = j;
                            }
                        }
                        // Adds that single matched entry, so indexes follows the order of
                        // selectedIndexes, and a name selected twice adds its entry twice.
                        indexes.AddRange(lst.GetRange(index, 1));
                    }

                    // Ajouter des index aux mots clé
                    if (!string.IsNullOrEmpty(ITextSharpDocumentTools.KeyWords))
                        ITextSharpDocumentTools.KeyWords += ITextSharpDocumentTools.SpoolSep;

                    // A separator was appended above only when existing keywords were non-empty,
                    // so the index values never start with a separator. Each value added here is
                    // followed by its own separator.
                    foreach (var index in indexes)
                    {
                        // This test is exact and case-sensitive, unlike the match above: with
                        // selected "Client" and an entry named "client", the entry was found but
                        // its value is not added.
                        if (selectedIndexes.Contains(index.Name))
                        {
                            ITextSharpDocumentTools.KeyWords +=
                                index.Value + ITextSharpDocumentTools.SpoolSep;
                        }
                    }
                    // Drops the last character, the separator after the final value. E.g. existing
                    // "a", separator ";", values "x" and "y": "a;" becomes "a;x;y;" and then
                    // "a;x;y". The shared KeyWords itself keeps the trailing separator.
                    documentContentInfo.Keywords = ITextSharpDocumentTools.KeyWords.Substring(0,
                        ITextSharpDocumentTools.KeyWords.Length - 1);
                }

                documentContentInfo.Author = ITextSharpDocumentTools.getAuthor();
                documentContentInfo.Subject = ITextSharpDocumentTools.getSubject();
                documentContentInfo.Title = ITextSharpDocumentTools.getTitle();
            }
            catch
            {
                // On any failure the keywords are still set from whatever KeyWords holds at that
                // point, minus its last character, and author, subject and title are copied as on
                // the normal path.
                documentContentInfo.Keywords = ITextSharpDocumentTools.KeyWords.Substring(0, ITextSharpDocumentTools.KeyWords.Length - 1);
                documentContentInfo.Author = ITextSharpDocumentTools.getAuthor();
                documentContentInfo.Subject = ITextSharpDocumentTools.getSubject();
                documentContentInfo.Title = ITextSharpDocumentTools.getTitle();
            }
        }

        /// <summary>
        /// MAIN METHOD TO CONVERT TIFF TO PDF (OR PDFA)
        /// </summary>
        /// <param name="docResParams"></param>
        /// <param name="imagePath"></param>
        /// <param name="documentOutputPath"></param>
        internal void RunConversion(DocumentResultParams docResParams, string imagePath, string documentOutputPath)
        {
            // These two results decide, after preprocessing, whether a new file is written or the
            // input is just moved.
            bool hasRotation = false;
            bool hasEmptyPage = false;

            // Declared outside the try so the finally block can close whatever document was
            // created, including after the early returns.
            FRDocument frDoc = null;
            try
            {
                // Lower-cased extension compared with OBSConst.pdfExtension; in the preprocessing
                // branch it chooses the import profile and whether to test for text content.
                var isPdfFile = Path.GetExtension(imagePath).ToLower() == OBSConst.pdfExtension;

                #region Rotation + remove empty pages
                // Preprocessing and conversion are exclusive: when either preprocessing flag is
                // on, docResParams is not used and no format conversion happens, so the output
                // keeps the input's format.
                if (RemoveEmptyPagesEnabled || AutoRotateEnabled)
                {
                    LogFileManager.Info("Begin Rotation + delete blank pages", GetType(), null);
                    try
                    {
                        // Load profile : PDF or IMAGE import
                        AbbyyOcrEngine.LoadProfile(AbbyyUtilities.ExportProfile(isPdfFile));

                        //Add Image FRDocument
                        frDoc = EngineLoader.Engine.CreateFRDocument();

                        // Read from preferences on every run; a value bool.Parse cannot read
                        // throws, which the inner catch logs, ending preprocessing with no output.
                        AbbyyOcrEngine.Pim.UseFastBinarization = 
                            bool.Parse(PreferencesManager.GetValueOfAttribute(OBSConst.PrepareImageMode_UseFastBinarization));

                        frDoc.AddImageFile(imagePath, AbbyyOcrEngine.Pim, null);

                        // Recorded right after loading, before any page is removed or rotated, to
                        // choose the save path and format later.
                        var fileFormat = AbbyyUtilities.FileFormat(frDoc);

                        bool isPdfWithText = false;
                        // Only PDF inputs are tested for text content; the result is passed on to
                        // ExportFrDocumentToPdfOrTiff through SaveFrDocument.
                        if(isPdfFile)
                            isPdfWithText = EngineLoader.Engine.IsPdfWithTextualContent(imagePath, null);

                        var listPages = new List<int>();

                        #region remove empty pages + auto rotation
                        // Empty pages are removed before rotation so orientation is detected only
                        // on pages that are kept. If every page was empty the method returns
                        // without writing anything; the finally block still closes the document
                        // and releases the engine.
                        if (RemoveEmptyPagesEnabled && AutoRotateEnabled)
                        {
                            LogFileManager.Info("Start remove empty pages & rotation", GetType(), null);
                            hasEmptyPage = DeleteEmptyPages(ref frDoc, out listPages);
                            if (frDoc.Pages.Count == 0)
                            {
                                LogFileManager.Info("No pages in the file", GetType(), null);
                                return;
                            }
                            hasRotation = DoAutoRotation(ref frDoc);
                            LogFileManager.Info("End remove empty pages & rotation", GetType(), null);
                        }
                        #endregion
                        
                        # region Remove empty pages
                        else if (RemoveEmptyPagesEnabled)
                        {
                            // Same early return as above when no page remains.
                            LogFileManager.Info("Start remove empty pages", GetType(), null);
                            hasEmptyPage = DeleteEmptyPages(ref frDoc, out listPages);
                            if (frDoc.Pages.Count == 0)
                            {
                                LogFileManager.Info("No pages in the file", GetType(), null);
                                return;
                            }
                            LogFileManager.Info("End remove empty pages", GetType(), null);
                        }
                        #endregion
                        
                        #region Auto rotation
                        else
                        {
                            // Reached only when AutoRotateEnabled is the sole flag set.
                            LogFileManager.Info("Start rotation", GetType(), null);
                            hasRotation = DoAutoRotation(ref frDoc);
                            LogFileManager.Info("End rotation", GetType(), null);
                        }
                        #endregion

                        LogFileManager.Info("hasEmptyPages = " + hasEmptyPage + " hasRotation = " +hasRotation  , GetType(), null);
                        LogFileManager.Info("imagePath = " + imagePath, GetType(), null);

                        // A new file is written only if something changed; listPages holds the
                        // 0-based indexes of the removed pages in ascending order.
                        if (hasRotation || hasEmptyPage)
                        {
                            // A PDF that only lost pages is rewritten from the original file by
                            // PdfBoxUtilities, which drops the listed pages, instead of going
                            // through the OCR engine; any rotation, or a non-PDF source, goes
                            // through SaveFrDocument.
                            if (fileFormat == ImageFileFormatEnum.IFF_Pdf && hasEmptyPage && !hasRotation)
                            {
                                PdfBoxUtilities.SavePdfDocument(imagePath, listPages, documentOutputPath);
                            }
                            else
                            {
                                SaveFrDocument(frDoc, fileFormat, documentOutputPath, isPdfWithText);
                            }
                        }
                        else
                        {
                            // Nothing changed, so the loaded document is disposed and the input
                            // file is moved; it no longer exists at imagePath afterwards.
                            // File.Move throws if the output path already exists, and the catch
                            // below logs that.
                            AbbyyUtilities.DisposeFrDocument(frDoc);
                            File.Move(imagePath, documentOutputPath);
                        }

                        LogFileManager.Info("End Rotation + delete blank pages", GetType(), null);
                    }
                    catch (Exception ex)
                    {
                        // Errors here are logged and not rethrown; callers get no signal that no
                        // output was produced.
                        LogFileManager.Error("", GetType(), ex);
                    }
                }
                #endregion

                #region Conversion
                else
                {
                    try
                    {
                        // The flag is reused for the output extension here, so the export profile
                        // follows the target format rather than the input.
                        isPdfFile = Path.GetExtension(documentOutputPath).ToLower() == OBSConst.pdfExtension;

                        // Load profile : PDF or TIFF export
                        AbbyyOcrEngine.LoadProfile(AbbyyUtilities.ExportProfile(isPdfFile));

                        //Add Image FRDocument
                        frDoc = EngineLoader.Engine.CreateFRDocument();
                        frDoc.AddImageFile(imagePath, AbbyyOcrEngine.Pim, null);

                        //Specify DocumentContentInfo instance to enable setting of a metadata when exporting
                        var documentContentInfo = frDoc.DocumentContentInfo;

                        object exportParams;
                        // Builds the export parameters and fills the metadata; exportParams stays
                        // null for output types it does not handle, TIFF among them.
                        var exportType = GetAbbyyOutPutType(imagePath, documentContentInfo, docResParams, out exportParams);

                        // Processing runs for every output type, TIFF included, before anything is
                        // written.
                        frDoc.Process(AbbyyOcrEngine.Dpp);

                        if (exportParams != null)
                        {
                            frDoc.Export(documentOutputPath, exportType, exportParams);
                            documentContentInfo = null;
                            exportParams = null;
                        }
                        else
                        {
                            // Only TIFF and TIF, compared case-insensitively, are written here;
                            // any other output type without export parameters, e.g. an unknown
                            // type or "Excel" with an unmatched ConversionType, produces no file
                            // and no error.
                            switch (docResParams.ConversionOutputType.ToUpper())
                            {
                                case "TIFF":
                                case "TIF":
                                    try
                                    {
                                        var writer = EngineLoader.Engine.CreateMultipageImageWriter(documentOutputPath, ImageFileFormatEnum.IFF_Tiff);

                                        // Each page's colour image is appended to the multipage
                                        // TIFF in page order.
                                        foreach (FRPage frPage in frDoc.Pages)
                                        {
                                            Image image = frPage.ImageDocument.ColorImage;
                                            writer.AddPage(image);
                                        }
                                        // No close call is made on the writer; dropping the
                                        // reference and forcing a collection that waits for
                                        // pending finalizers lets the runtime release it before
                                        // the method returns.
                                        writer = null;

                                        GC.Collect();
                                        GC.WaitForPendingFinalizers();
                                    }
                                    catch(Exception ex)
                                    {
                                        LogFileManager.Error("Une erreur est survenue lors de la conversion du document tif/tiff", GetType(), ex);
                                    }
                                    break;
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        LogFileManager.Error("", GetType(), ex);
                    }
                }
                #endregion
            }
            catch(Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
            finally
            {
                // Runs on every path, including the early returns and logged failures, so the
                // document is closed and the engine wrapper released after each call.
                if (frDoc != null)
                {
                    frDoc.Close();
                    frDoc = null;
                }
                LogFileManager.Info("ReleaseEngine after conversion", GetType(), null);
                AbbyyOcrEngine.ReleaseEngine();
            }
        }

        /// <summary>
        /// Finds blank pages with IsEmptyEx, records their 0-based indexes in ascending order in
        /// listPagesTodelete, then deletes them from frDoc, returning true when at least one page
        /// was empty. On an exception it returns false; by then the list may already hold some
        /// indexes and some pages may already be deleted.
        /// </summary>
        private bool DeleteEmptyPages(ref FRDocument frDoc, out List<int> listPagesTodelete)
        {
            var returnBool = false;
            listPagesTodelete = new List<int>();
            try
            {
                foreach (FRPage frPage in frDoc.Pages)
                {
                    // 1-based page number for the logs; the stored index is this value minus one.
                    var pageNb = frDoc.Pages.IndexOf(frPage) + 1;
                    if (!frPage.IsEmptyEx(AbbyyOcrEngine.Oep, AbbyyOcrEngine.Dpp.PageProcessingParams.RecognizerParams, AbbyyOcrEngine.Epdp))
                    {
                        LogFileManager.Info("Page " + pageNb + " is not Empty", GetType(), null);
                    }
                    else
                    {
                        returnBool = true;
                        listPagesTodelete.Add(pageNb - 1);
                        LogFileManager.Info("Page " + pageNb + " is Empty", GetType(), null);
                    }
                }

                LogFileManager.Info("Nombre de page " + frDoc.Pages.Count, GetType(), null);
                // Deletes from the highest index down so that earlier deletions do not shift pages
                // still to be deleted. E.g. empty indexes 1 and 3 in a five-page document:
                // deleting 3 and then 1 removes the right pages, whereas deleting 1 first would
                // move the old index 3 to 2.
                foreach (var v in Enumerable.Reverse(listPagesTodelete))
                {
                    frDoc.Pages.DeleteAt(v);
                    // Logs the 0-based index, unlike the 1-based numbers logged above.
                    LogFileManager.Info("Page " + v + " deleted", GetType(), null);
                    LogFileManager.Info("Nombre de page " + frDoc.Pages.Count, GetType(), null);
                }

                return returnBool;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
                return false;
            }
        }

        /// <summary>
        /// Delegates to AbbyyUtilities to write frDoc to documentOutputPath in the source format; a
        /// null document writes nothing, and errors are only logged.
        /// </summary>
        private void SaveFrDocument(FRDocument frDoc, ImageFileFormatEnum fileFormat, string documentOutputPath, bool isPdfWithText)
        {
            try
            {
                LogFileManager.Info("Begin SaveFrDocument", GetType(), null);
                if (frDoc != null)
                {
                    #region Defines the format of the destination file and saves in the same format as the source image
                    AbbyyUtilities.ExportFrDocumentToPdfOrTiff(AbbyyOcrEngine, frDoc, fileFormat, documentOutputPath, isPdfWithText);

                    #endregion
                }
                LogFileManager.Info("End SaveFrDocument", GetType(), null);
            }
            catch(Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Select the appropriate conversion by taking into account the output document chosen
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="documentContentInfo"></param>        
        /// <param name="docResParams"></param>
        /// <param name="exportParams"></param>
        private FileExportFormatEnum GetAbbyyOutPutType(string filename, DocumentContentInfo documentContentInfo, DocumentResultParams docResParams, out object exportParams)
        {
            // FEF_RTF is only the fallback when no case sets a type; it is never exported, because
            // exportParams stays null on every such path.
            var exportType = FileExportFormatEnum.FEF_RTF;
            exportParams = null;

            #region check conversion type
            // Any output type containing "PDFA" (case-sensitive) goes to the PDFA case, and its
            // suffix is read again below for the compliance level. Other values must match a case
            // exactly, so "pdf" or "Ocr" match nothing.
            var conversionType = docResParams.ConversionOutputType.Contains("PDFA") ? "PDFA" : docResParams.ConversionOutputType;

            switch (conversionType)
            {
                // Plain text export encoded as UTF-8.
                case "OCR":
                    var ocrexportParams = EngineLoader.Engine.CreateTextExportParams();
                    ocrexportParams.ExportFormat = TXTExportFormatEnum.TEF_TXT;
                    ocrexportParams.EncodingType = TextEncodingTypeEnum.TET_UTF8;
                    exportParams = ocrexportParams;
                    exportType = FileExportFormatEnum.FEF_TextUnicodeDefaults;
                    break;

                case "PDF":
                    var exportPdfParams = EngineLoader.Engine.CreatePDFExportParams();
                    // "Image" exports page images only; "Text/Image" or an empty value puts the
                    // image over the text; any other value keeps the engine default.
                    switch (docResParams.ConversionType)
                    {
                        case "Image":
                            exportPdfParams.TextExportMode = PDFExportModeEnum.PEM_ImageOnly;
                            break;

                        case "Text/Image":
                            exportPdfParams.TextExportMode = PDFExportModeEnum.PEM_ImageOnText;
                            break;

                        default:
                            if (string.IsNullOrEmpty(docResParams.ConversionType))
                                exportPdfParams.TextExportMode = PDFExportModeEnum.PEM_ImageOnText;
                            break;
                    }

                    //qualité
                    if (!string.IsNullOrEmpty(docResParams.ConversionQuality))
                    {
                        // Quality is matched exactly, and an unknown or empty value keeps the
                        // engine defaults. High keeps the source image resolution with MRC forced
                        // on, while Low and Standard use a fixed resolution of 72 and 100.
                        switch (docResParams.ConversionQuality)
                        {
                            case "High":
                                exportPdfParams.ResolutionType = PDFResolutionTypeEnum.PRT_ImageResolution;
                                exportPdfParams.MRCMode = PDFMRCModeEnum.PMRM_ForceOn;
                                exportPdfParams.Scenario = PDFExportScenarioEnum.PES_Archiving;
                                break;
                            case "Low":
                                exportPdfParams.ResolutionType = PDFResolutionTypeEnum.PRT_NumericResolution;
                                exportPdfParams.Resolution = 72;
                                exportPdfParams.MRCMode = PDFMRCModeEnum.PMRM_ForceOff;
                                exportPdfParams.Scenario = PDFExportScenarioEnum.PES_OnlineViewing;
                                break;
                            case "Standard":
                                exportPdfParams.ResolutionType = PDFResolutionTypeEnum.PRT_NumericResolution;
                                exportPdfParams.Resolution = 100;
                                exportPdfParams.MRCMode = PDFMRCModeEnum.PMRM_Auto;
                                exportPdfParams.Scenario = PDFExportScenarioEnum.PES_Printing;
                                break;
                        }
                    }

                    exportPdfParams.PDFFeatures.FontEmbeddingMode = FontEmbeddingModeEnum.FEM_EmbedTrueTypeFonts;

                    //general
                    exportPdfParams.PDFFeatures.MetaDataWritingParams.WriteKeywords = true;
                    // Keywords are written and new XMP metadata is created, so the keywords that
                    // SetDocumentPropertiesAndIndexes puts into documentContentInfo reach the
                    // file.
                    exportPdfParams.PDFFeatures.WriteXmpMetadataMode = WriteXmpMetadataModeEnum.WXMM_CreateNew;
                    exportParams = exportPdfParams;

                    documentContentInfo.Creator = OBSConst.PRODUCT_NAME;
                    documentContentInfo.Producer = OBSConst.PRODUCT_NAME;
                    // Reads the sidecar XML and the input file's properties; this may set Creator
                    // again but leaves Producer as set here.
                    SetDocumentPropertiesAndIndexes(filename, documentContentInfo);
                    exportType = FileExportFormatEnum.FEF_PDF;
                    break;

                case "PDFA":
                    var exportPdfAParams = EngineLoader.Engine.CreatePDFExportParams();

                    // Only "Text/Image" sets a text mode; "Image" and empty values keep the engine
                    // default, unlike the PDF case.
                    switch (docResParams.ConversionType)
                    {
                        case "Text/Image":
                            exportPdfAParams.TextExportMode = PDFExportModeEnum.PEM_ImageOnText;
                            break;
                    }

                    //general
                    exportPdfAParams.PDFFeatures.MetaDataWritingParams.WriteKeywords = true;
                    exportPdfAParams.PDFFeatures.MetaDataWritingParams.WriteCreator = true;
                    exportPdfAParams.PDFFeatures.MetaDataWritingParams.WriteProducer = true;
                    exportPdfAParams.PDFFeatures.WriteXmpMetadataMode = WriteXmpMetadataModeEnum.WXMM_CreateNew;

                    //qualité
                    if (!string.IsNullOrEmpty(docResParams.ConversionQuality))
                    {
                        // Same quality table as the PDF case, except that Low uses the
                        // online-distribution scenario.
                        switch (docResParams.ConversionQuality)
                        {
                            case "High":
                                exportPdfAParams.ResolutionType = PDFResolutionTypeEnum.PRT_ImageResolution;
                                exportPdfAParams.MRCMode = PDFMRCModeEnum.PMRM_ForceOn;
                                exportPdfAParams.Scenario = PDFExportScenarioEnum.PES_Archiving;
                                break;
                            case "Low":
                                exportPdfAParams.ResolutionType = PDFResolutionTypeEnum.PRT_NumericResolution;
                                exportPdfAParams.Resolution = 72;
                                exportPdfAParams.MRCMode = PDFMRCModeEnum.PMRM_ForceOff;
                                exportPdfAParams.Scenario = PDFExportScenarioEnum.PES_OnlineDistribution;
                                break;
                            case "Standard":
                                exportPdfAParams.ResolutionType = PDFResolutionTypeEnum.PRT_NumericResolution;
                                exportPdfAParams.Resolution = 100;
                                exportPdfAParams.MRCMode = PDFMRCModeEnum.PMRM_Auto;
                                exportPdfAParams.Scenario = PDFExportScenarioEnum.PES_Printing;
                                break;
                        }
                    }

                    exportPdfAParams.PDFFeatures.FontEmbeddingMode = FontEmbeddingModeEnum.FEM_EmbedTrueTypeFonts;

                    //conformité
                    var conversionPdfao = docResParams.ConversionOutputType.Replace("PDFA", string.Empty);
                    // The compliance level is what remains after removing "PDFA" from the output
                    // type; a remainder not found in DOC_TYPE_PDFA_LIST is replaced by
                    // DEFAULT_DOC_TYPE_PDFA before being mapped.
                    if (!OBSConst.DOC_TYPE_PDFA_LIST.Contains(conversionPdfao))
                        conversionPdfao = OBSConst.DEFAULT_DOC_TYPE_PDFA;
                    exportPdfAParams.PDFAComplianceMode = GetPDFAType(conversionPdfao);

                    LogFileManager.Info("PDFAComplianceMode : " + conversionPdfao, GetType(), null);

                    exportParams = exportPdfAParams;
                    documentContentInfo.Creator = OBSConst.PRODUCT_NAME;
                    documentContentInfo.Producer = OBSConst.PRODUCT_NAME;
                    SetDocumentPropertiesAndIndexes(filename, documentContentInfo);
                    exportType = FileExportFormatEnum.FEF_PDF;
                    break;

                // Produces DOCX through the parameters from CreateRTFExportParams; quality only
                // changes the picture resolution, and lines and pictures are kept.
                case "WORD 2007":
                    var rtfExportParams = EngineLoader.Engine.CreateRTFExportParams();

                    //qualité
                    if (!string.IsNullOrEmpty(docResParams.ConversionQuality))
                    {
                        switch (docResParams.ConversionQuality)
                        {
                            case "High":
                                rtfExportParams.PictureExportParams.Resolution = -1;
                                break;
                            case "Low":
                                rtfExportParams.PictureExportParams.Resolution = 72;
                                break;
                            case "Standard":
                                rtfExportParams.PictureExportParams.Resolution = 100;
                                break;
                        }
                    }

                    //general
                    rtfExportParams.KeepLines = true;
                    rtfExportParams.WritePictures = true;
                    exportParams = rtfExportParams;
                    exportType = FileExportFormatEnum.FEF_DOCX;
                    // Clearing the local does not affect exportParams, which still holds the
                    // parameters.
                    rtfExportParams = null;
                    break;

                case "Excel":
                    var xlExportParams = EngineLoader.Engine.CreateXLExportParams();
                    xlExportParams.BackgroundColorMode = BackgroundColorModeEnum.BCM_RecognizedWhiteOnly;
                    xlExportParams.KeepTextColor = true;
                    xlExportParams.OnePagePerWorksheet = true;
                    xlExportParams.MetaDataWritingParams.WriteKeywords = true;
                    xlExportParams.ConvertStringsToNumbers = true;

                    // Excel output needs a matching ConversionType: "Excel 97-2003" gives XLS and
                    // "Excel 2007" gives XLSX; any other value leaves exportParams null, so no
                    // file is written.
                    switch (docResParams.ConversionType)
                    {
                        case "Excel 97-2003":
                            xlExportParams.XLFileFormat = XLFileFormatEnum.XFF_FlatXmlWorkbook;
                            xlExportParams.LayoutRetentionMode = XLSXLayoutRetentionModeEnum.XLRF_HighAccuracyLayout;
                            exportParams = xlExportParams;
                            exportType = FileExportFormatEnum.FEF_XLS;
                            break;

                        case "Excel 2007":
                            xlExportParams.XLFileFormat = XLFileFormatEnum.XFF_XlsxWorkbook;
                            xlExportParams.LayoutRetentionMode = XLSXLayoutRetentionModeEnum.XLRF_HighlyReadableTables;
                            exportParams = xlExportParams;
                            exportType = FileExportFormatEnum.FEF_XLSX;
                            break;
                    }
                    break;
            }

            #endregion

            return exportType;
        }


        /// <summary>
        /// Maps the compliance suffix to a PDF/A mode by testing the first five DOC_TYPE_PDFA_LIST
        /// entries in order with Contains. The first contained entry wins, so an entry that is a
        /// substring of a later one shadows it, and anything matching none becomes PDFA3u. The list
        /// needs at least five entries or the indexing throws.
        /// </summary>
        private PDFAComplianceModeEnum GetPDFAType(string pdfaType)
        {
            if (pdfaType.Contains(OBSConst.DOC_TYPE_PDFA_LIST[0]))
            {
                return PDFAComplianceModeEnum.PADM_PDFA1;
            }
            else if (pdfaType.Contains(OBSConst.DOC_TYPE_PDFA_LIST[1]))
            {
                return PDFAComplianceModeEnum.PADM_PDFA2a;
            }
            else if (pdfaType.Contains(OBSConst.DOC_TYPE_PDFA_LIST[2]))
            {
                return PDFAComplianceModeEnum.PADM_PDFA2u;
            }
            else if (pdfaType.Contains(OBSConst.DOC_TYPE_PDFA_LIST[3]))
            {
                return PDFAComplianceModeEnum.PADM_PDFA2b;
            }
            else if (pdfaType.Contains(OBSConst.DOC_TYPE_PDFA_LIST[4]))
            {
                return PDFAComplianceModeEnum.PADM_PDFA3a;
            }
            else
            {
                return PDFAComplianceModeEnum.PADM_PDFA3u;
            }
        }
    }
}
