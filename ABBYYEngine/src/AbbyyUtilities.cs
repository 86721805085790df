/*
 * Wraps the shared OCR engine instance EngineLoader.Engine with static helpers. They build engine
 * parameter objects from string preferences read through PreferencesManager, export whole
 * documents or chosen pages to PDF or multipage TIFF, split a source file into separate documents,
 * run an external conversion helper for blank-page removal and rotation, and open the user
 * dictionary editor. Splitting runs from CreateSplittedDocs either to PdfBoxUtilities for PDF
 * sources or through a profile-loaded FRDocument to CreateTifSplittedDocs and
 * CreateTifFileFromPages, and then drops results whose files were not written. Most methods catch
 * every exception, log it and return a default or partly configured object, so callers see null,
 * IFF_NONE, false or engine defaults rather than an exception.
 */
using System;
using System.Linq;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using DRADEZA;
using OPI;
using System.Drawing;
using FREngine;
using System.Runtime.InteropServices;
using System.ComponentModel;
using static ABBYYEngine.AbbyyUtilities;
using System.Diagnostics;

namespace ABBYYEngine
{
    /// <summary>
    /// Holds no state of its own; every engine object created here comes from the shared
    /// EngineLoader.Engine, so all methods act on that one engine instance.
    /// </summary>
    public static class AbbyyUtilities
    {       
        /// <summary>
        /// Managed mirror of the native point structure: two 32-bit integers laid out X then Y, so
        /// it can be passed by value to WindowFromPoint.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            public int X;
            public int Y;

            public POINT(int x, int y)
            {
                this.X = x;
                this.Y = y;
            }

            /// <summary>
            /// Delegates to the integer constructor, so both constructors set the fields the same
            /// way.
            /// </summary>
            public POINT(System.Drawing.Point pt) : this(pt.X, pt.Y) { }

            /// <summary>
            /// Both directions copy the two int coordinates unchanged, so converting to
            /// System.Drawing.Point and back gives the same values.
            /// </summary>
            public static implicit operator System.Drawing.Point(POINT p)
            {
                return new System.Drawing.Point(p.X, p.Y);
            }

            public static implicit operator POINT(System.Drawing.Point p)
            {
                return new POINT(p.X, p.Y);
            }
        }


        /// <summary>
        /// Returns the handle of the window at a screen point; POINT is passed by value with
        /// sequential layout to match the native struct.
        /// </summary>
        [DllImport("User32.dll")]
        private static extern IntPtr WindowFromPoint(POINT p);

        /// <summary>
        /// Builds one serializable document per split entry that has pages and writes a TIFF
        /// holding that entry's pages taken from frDocument. A document is added even when its TIFF
        /// could not be written, because CreateTifFileFromPages logs and swallows its own errors.
        /// CreateSplittedDocs removes such entries afterwards by checking whether the file exists.
        /// frDocument is only read here; the caller keeps ownership and closes it.
        /// </summary>
        public static List<SerializableDocument> CreateTifSplittedDocs(List<SplittedDoc> splittedDocs, FRDocument frDocument)
        {
            List<SerializableDocument> splittedSerializableDocs = new List<SerializableDocument>();
            try
            {
                // Split entries with no pages are skipped, so the result can hold fewer documents
                // than the input.
                foreach (SplittedDoc document in splittedDocs.Where(s => s.ListPages.Count > 0))
                {
                    

                    // Each result wraps a Document built from the split entry's Doc; only its File
                    // is changed below.
                    SerializableDocument splittedSerializableDoc = new SerializableDocument(new Document(document.Doc));
                    Stopwatch chrono = Stopwatch.StartNew();
                    // The key name is the part of the file name before its last underscore, with
                    // the extension kept; e.g. "scan_3.tif" gives "scan.tif". A name without any
                    // underscore makes LastIndexOf return -1, Remove throws, and the catch below
                    // ends the loop, returning only the documents built so far.
                    string keyFileName = document.FileName.Remove(document.FileName.LastIndexOf("_", StringComparison.Ordinal)) + System.IO.Path.GetExtension(document.FileName);
                    // The same File value is passed on as the TIFF output path, so the later
                    // existence check in CreateSplittedDocs tests exactly the path that was
                    // written.
                    splittedSerializableDoc.File = Utility.GetFileName(new FileInfo(keyFileName));

                    // Page indices from the entry are looked up in frDocument, which holds every
                    // page of the source file.
                    CreateTifFileFromPages(frDocument, document.ListPages, splittedSerializableDoc.File);
                    splittedSerializableDocs.Add(splittedSerializableDoc);
                    chrono.Stop();

                    // The measured time covers name derivation and TIFF writing for this one
                    // entry.
                    LogFileManager.Info(string.Format("CreateTifSplittedDoc {0} - Time taken : {1}s", splittedSerializableDoc.File, chrono.Elapsed.TotalSeconds), typeof(AbbyyUtilities), null);
                }
            }
            catch (Exception ex)
            {
                // The catch sits outside the loop, so any exception, not only one from name
                // derivation, stops the remaining entries; documents already added are still
                // returned.
                OPI.LogFileManager.Error("Une erreur est survenue lors de la création des documents tiff splités", typeof(AbbyyUtilities), ex);
            }
            return splittedSerializableDocs;
        }

        /// <summary>
        /// Turns split entries into serializable documents on disk and returns them. The result is
        /// null when the input is null or when an exception occurs before the list is assigned, so
        /// callers must check for null. abbyyocrEngine is used only on the non-PDF path, to load
        /// the conversion profile.
        /// </summary>
        public static List<SerializableDocument> CreateSplittedDocs(List<SplittedDoc> splittedDocs, ABBYYOCREngine abbyyocrEngine)
        {
            List<SerializableDocument> splittedSerializableDocs = null;
            try
            {
                LogFileManager.Info("=================================================== CreateSplittedDocs ===========================================", typeof(AbbyyUtilities), null);
                // A null list gives a null result, not an empty list. An empty list makes
                // splittedDocs[0] throw, and the catch also returns null.
                if (splittedDocs != null)
                {
                    // The timer covers the splitting and the filtering of missing files.
                    Stopwatch chrono = Stopwatch.StartNew();
                    // The first entry's extension chooses the path for the whole list; every entry
                    // is treated as coming from the same source file as splittedDocs[0].
                    if (new FileInfo(splittedDocs[0].FileName).Extension.ToLower() == OBSConst.pdfExtension)
                    {

                        // PDF sources are split by PdfBoxUtilities, using the file of the first
                        // entry's Doc as the source.
                        splittedSerializableDocs = PdfBoxUtilities.CreatePdfSplittedDocs(splittedDocs, splittedDocs[0].Doc.File);
                    }
                    else
                    {

                        // Passing false selects the conversion profile preference, with the speed
                        // conversion profile as the fallback when it is empty.
                        string selectedProfile = ExportProfile(false);
                        // The profile is loaded into the engine before the document is created and
                        // the image file is added.
                        abbyyocrEngine.LoadProfile(selectedProfile);
                        FRDocument frDocument = EngineLoader.Engine.CreateFRDocument();
                        // The whole source file is loaded once; each split entry then selects its
                        // own pages from this single document by index.
                        frDocument.AddImageFile(splittedDocs[0].Doc.File, null, null);

                        LogFileManager.Info("splittedDocs[0].Doc.File : " + splittedDocs[0].Doc.File, typeof(AbbyyUtilities), null);

                        splittedSerializableDocs = CreateTifSplittedDocs(splittedDocs, frDocument);

                        // The engine document is closed once all TIFFs have been written, because
                        // CreateTifSplittedDocs only reads from it.
                        if (frDocument != null)
                        {
                            frDocument.Close();
                            frDocument = null;
                        }
                    }
                    // Entries whose output file was never written are dropped. Decrementing i
                    // after RemoveAt makes the next iteration look at the entry that moved into
                    // the freed slot.
                    for (int i = 0; i < splittedSerializableDocs.Count; i++)
                    {
                        // Example: for results [a, b, c] where only b's file is missing, i=1
                        // removes b, i drops to 0, and the next pass at i=1 checks c, leaving [a,
                        // c].
                        if (!File.Exists(splittedSerializableDocs[i].File))
                        {
                            splittedSerializableDocs.RemoveAt(i);
                            i--;
                        }
                    }
                    chrono.Stop();

                    // The count logged here is the number of input entries, not the number of
                    // documents kept after filtering.
                    LogFileManager.Info(string.Format("CreateSplittedDocs - Nb SplittedDocs : {0} - Time taken : {1}s", splittedDocs.Count, chrono.Elapsed.TotalSeconds), typeof(AbbyyUtilities), null);
                    LogFileManager.Info("=================================================== Fin CreateSplittedDocs ===========================================", typeof(AbbyyUtilities), null);
                }
            }
            catch (Exception ex)
            {
                // If the exception comes after splittedSerializableDocs has been assigned, that
                // list is returned as it stands, possibly not yet filtered.
                LogFileManager.Error("", typeof(AbbyyUtilities), ex);
            }
            return splittedSerializableDocs;
        }

        /// <summary>
        /// Picks the archiving profile preference for PDFs and the conversion profile preference
        /// otherwise, each falling back to its speed constant when the preference is null or empty.
        /// If reading the preference throws, the empty string set at the start is returned.
        /// </summary>
        public static string ExportProfile(bool isPdf)
        {
            string profile = string.Empty;
            try
            {
                if (isPdf)
                {
                    profile = PreferencesManager.GetValueOfAttribute(OBSConst.DocumentArchivingProfile);
                    if (string.IsNullOrEmpty(profile))
                    {
                        profile = OBSConst.Profile_DocumentArchiving_Speed;
                    }
                }
                else
                {
                    profile = PreferencesManager.GetValueOfAttribute(OBSConst.DocumentConversionProfile);
                    if (string.IsNullOrEmpty(profile))
                    {
                        profile = OBSConst.Profile_DocumentConversion_Speed;
                    }
                }

                // The logged name is the one actually returned, including a fallback.
                LogFileManager.Info("Loaded Profile : " + profile, typeof(AbbyyUtilities), null);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(AbbyyUtilities), ex);
            }
            return profile;
        }

        /// <summary>
        /// Reads the source image format that the engine recorded for the document's first page,
        /// casting through IFRPage and IImageDocument to reach it.
        /// </summary>
        public static ImageFileFormatEnum FileFormat(FRDocument frDocument)
        {
            try
            {
                // Only the first page's source format is reported. A document without pages
                // throws, and IFF_NONE is returned.
                return ((IImageDocument)((IFRPage)frDocument.Pages[0]).ImageDocument).SourceImageFileFormat;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(AbbyyUtilities), ex);
            }
            return ImageFileFormatEnum.IFF_NONE;
        }

        /// <summary>
        /// Opens the file through the engine only to read its source image format; any open failure
        /// yields IFF_NONE.
        /// </summary>
        public static ImageFileFormatEnum FileFormat(EngineLoader engine, string fullFileName)
        {
            try
            {
                // The engine parameter is not used; the shared EngineLoader.Engine opens the file.
                return ((IImageDocument)EngineLoader.Engine.OpenImageFile(fullFileName, null, null, null)).SourceImageFileFormat;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(AbbyyUtilities), ex);
            }
            return ImageFileFormatEnum.IFF_NONE;
        }

        /// <summary>
        /// Produces the processed file for doc and returns its path. It is not wrapped in a try, so
        /// exceptions from the helper call, DeleteFile or MoveTo reach the caller. When no output
        /// file exists, the method marks doc as ignored as a side effect.
        /// </summary>
        public static string DeleteBlankPagesAndAutomaticRotation(Document doc, bool applyAutomaticRotation, bool deleteBlankPages, string fileType)
        {
            string filePath = doc.File.FullName;
            // The output name is derived from the input file by Utility.GetFileName; the helper
            // writes there, and the checks below look for the file at that path.
            string fileOutputName = Utility.GetFileName(doc.File);
            string localeConfiguration = OPI.I18n.ApplicationLang;
            // The helper process runs only when at least one of the two options is set; otherwise
            // the method goes straight to checking for an output file at the generated name.
            if (applyAutomaticRotation | deleteBlankPages)
            {
                // The helper takes eight quoted positional arguments in a fixed order: input path,
                // output path, file type, two empty values, UI locale, and the rotation and
                // blank-page flags as "True"/"False". Adding or reordering arguments shifts every
                // position after that point.
                bool result = Utility.ExecuteProcessHiddenAndWaitForExit(OBSConst.OBSConversionUtilityExe, QuoteArgument(filePath) + " " + QuoteArgument(fileOutputName) + " " + QuoteArgument(fileType) + " " + QuoteArgument(string.Empty) + " " + QuoteArgument(string.Empty) + " " + QuoteArgument(localeConfiguration) + " " + QuoteArgument(applyAutomaticRotation.ToString()) + " " + QuoteArgument(deleteBlankPages.ToString()));
                // Only the log message depends on result; the steps below check the output file
                // again whatever the helper returned.
                if (result && File.Exists(fileOutputName))
                {
                    LogFileManager.Info("Succès de l'opération delete Blank Pages/Apply document Rotation", typeof(AbbyyUtilities), null);
                }
                else
                {
                    LogFileManager.Error("Echec de l'opération delete Blank Pages/Apply document Rotation", typeof(AbbyyUtilities), null);
                }
            }
            // With both flags false, a file already present at fileOutputName is still treated as
            // output and replaces the input.
            FileInfo file = new FileInfo(fileOutputName);
            if (file.Exists)
            {
                // The case-insensitive ".xps" ending of the output decides whether a PDF rename
                // follows.
                if (file.FullName.ToLower().EndsWith(".xps"))
                {
                    // The first MoveTo replaces the input path with the helper's output, then the
                    // second renames it so the ".xps" ending becomes the PDF extension; e.g.
                    // "scan.xps" ends up as "scan" plus the PDF extension. Changing the order
                    // would rename the output before it takes the input's place.
                    Utility.DeleteFile(filePath);
                    file.MoveTo(filePath);
                    file.MoveTo(file.FullName.Remove(file.FullName.Length - 4, 4) + OBSConst.pdfExtension);
                }
                else if (File.Exists(fileOutputName))
                {
                    // The input file is deleted first so that MoveTo can take its path; MoveTo
                    // fails when the destination already exists.
                    Utility.DeleteFile(filePath);
                    file.MoveTo(filePath);
                }
                // After MoveTo, FullName reports the new location, so this is either the input
                // path or, for XPS output, that path with the PDF extension.
                return file.FullName;
            }
            // When the helper left no output file, the document is flagged as ignored and its
            // unchanged path is returned.
            doc.IsIgnored = true;
            return doc.File.FullName;
        }

        /// <summary>
        /// Wraps one command-line argument in double quotes. Example: the value say "hi" becomes
        /// "say \"hi\"", which stays a single argument.
        /// </summary>
        private static string QuoteArgument(string value)
        {
            // Null becomes an empty quoted argument, and embedded double quotes are escaped with a
            // backslash so a path containing them stays a single argument.
            return "\"" + (value ?? string.Empty).Replace("\"", "\\\"") + "\"";
        }

        /// <summary>
        /// Creates PDF export settings on each call: fonts are embedded in regular mode,
        /// isPdfWithText picks between the exact-text and image-text export modes, and the
        /// PESMaxSpeed preference picks the export scenario.
        /// </summary>
        public static PDFExportParams PdfExportParams(bool isPdfWithText)
        {
            try
            {
                PDFExportParams pDFExportParams = EngineLoader.Engine.CreatePDFExportParams();
                pDFExportParams.PDFFeatures.FontEmbeddingMode = FontEmbeddingModeEnum.FEM_REGULAR;
                if (isPdfWithText)
                {
                    pDFExportParams.TextExportMode = PDFExportModeEnum.PEM_EXACT_TEXT;
                }
                else
                {
                    pDFExportParams.TextExportMode = PDFExportModeEnum.PEM_IMAGE_TEXT;
                }
                // bool.Parse throws when the preference is missing or not "true"/"false"; the
                // catch then makes this method return null, and the Export call receives null
                // params.
                if (bool.Parse(PreferencesManager.GetValueOfAttribute(OBSConst.PESMaxSpeed)))
                {
                    // True selects the minimum file size scenario; false selects the smallest file
                    // size scenario.
                    pDFExportParams.Scenario = PDFExportScenarioEnum.PESC_MINIMUM_FILE_SIZE;
                }
                else
                {
                    pDFExportParams.Scenario = PDFExportScenarioEnum.PESC_SMALLEST_FILE_SIZE;
                }
                return pDFExportParams;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(AbbyyUtilities), ex);
            }
            return null;
        }

        /// <summary>
        /// Asks the engine whether the PDF already carries text; any exception is logged and
        /// reported as false, so the file is then handled as having no text.
        /// </summary>
        public static bool IsPdfWithTextualContent(string fileName)
        {
            try
            {
                return EngineLoader.Engine.IsPdfWithTextualContent(fileName, null);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(AbbyyUtilities), ex);
            }
            return false;
        }

        /// <summary>
        /// Exports frDocument to documentOutputPath: IFF_PDF leads to synthesis or recognition
        /// followed by PDF export, and any other format writes each page's image with a multipage
        /// writer in that format. The finally block always closes frDocument, even after a failure,
        /// so the caller must not use it after this call; setting it to null only clears the local
        /// parameter.
        /// </summary>
        public static void ExportFrDocumentToPdfOrTiff(ABBYYOCREngine abbyyOcrEngine, FRDocument frDocument, ImageFileFormatEnum fileFormat, string documentOutputPath, bool isPdfWithText)
        {
            try
            {
                if (fileFormat == ImageFileFormatEnum.IFF_PDF)
                {
                    LogFileManager.Info("Begin Export frDocument to pdf", typeof(AbbyyUtilities), null);
                    // bool.Parse throws on a missing or invalid preference; the outer catch logs
                    // it, nothing is exported, and the document is still closed.
                    bool activateProcessForInvalidFont = bool.Parse(PreferencesManager.GetValueOfAttribute(OBSConst.PREF_OBS_ACTIVATE_PROCESS_FOR_INVALID_FONT));
                    // The preference is read a second time here rather than reusing
                    // activateProcessForInvalidFont; both reads must stay consistent. Full
                    // recognition is needed for text PDFs; for the others, synthesis is tried
                    // first and recognition is the fallback when it throws.
                    if (bool.Parse(PreferencesManager.GetValueOfAttribute(OBSConst.PREF_OBS_ACTIVATE_PROCESS_FOR_INVALID_FONT)) | isPdfWithText)
                    {
                        if (isPdfWithText)
                        {
                            // Recognition uses the processing parameters held by the engine
                            // wrapper in Dpp.
                            frDocument.Process(abbyyOcrEngine.Dpp);
                            LogFileManager.Info("frDoc processed, activateProcessForInvalidFont = " + activateProcessForInvalidFont + " isPdfWithText " + isPdfWithText, typeof(AbbyyUtilities), null);
                        }
                        else
                        {
                            try
                            {
                                // Synthesis runs with null parameters, leaving the choice of
                                // settings to the engine.
                                frDocument.Synthesize(null);
                            }
                            catch (Exception)
                            {
                                try
                                {
                                    frDocument.Process(abbyyOcrEngine.Dpp);
                                    LogFileManager.Info("frDoc processed, activateProcessForInvalidFont = " + activateProcessForInvalidFont + " isPdfWithText " + isPdfWithText, typeof(AbbyyUtilities), null);
                                }
                                catch (Exception exp)
                                {
                                    // Rethrowing with "throw exp" resets the stack trace; the
                                    // outer catch logs the error and no PDF gets exported.
                                    throw exp;
                                }
                            }
                        }
                    }
                    else
                    {
                        frDocument.Synthesize(null);
                        LogFileManager.Info("frDoc synthesized", typeof(AbbyyUtilities), null);
                    }
                    // PdfExportParams returns null when its own preference read fails, and Export
                    // then receives that null.
                    PDFExportParams pdfExportParams = PdfExportParams(isPdfWithText);
                    frDocument.Export(documentOutputPath, FileExportFormatEnum.FEF_PDF, pdfExportParams);
                    pdfExportParams = null;
                    LogFileManager.Info("End Export frDocument to pdf", typeof(AbbyyUtilities), null);
                }
                else
                {
                    LogFileManager.Info("Begin Export frDocument to tiff", typeof(AbbyyUtilities), null);

                    // Every page's colour image is written in document order, then the writer is
                    // closed.
                    MultipageImageWriter multipageImageWriter = EngineLoader.Engine.CreateMultipageImageWriterEx(documentOutputPath, fileFormat, SetTiffExtendedParams());
                    foreach (FRPage frPage in frDocument.Pages)
                    {
                        // The colour image of each page is written, whatever the colour type of
                        // the source.
                        FREngine.Image img = ((IImageDocument)frPage.ImageDocument).ColorImage;
                        multipageImageWriter.AddPage(img);
                    }
                    multipageImageWriter.Close();
                    multipageImageWriter = null;
                    LogFileManager.Info("End Export frDocument to tiff", typeof(AbbyyUtilities), null);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(AbbyyUtilities), ex);
            }
            finally
            {
                if (frDocument != null)
                {
                    frDocument.Close();
                    frDocument = null;
                }
            }
        }

        /// <summary>
        /// Closes the document when it is not null; a null argument is ignored.
        /// </summary>
        public static void DisposeFrDocument(FRDocument frDocument)
        {
            if (frDocument != null)
            {
                frDocument.Close();
                // Setting frDocument to null only clears the local parameter; the caller's
                // reference is left unchanged.
                frDocument = null;
            }
        }

        /// <summary>
        /// Exports only the pages in listPages to fileOutputName. A case-insensitive match with the
        /// PDF extension selects PDF export; any other extension writes a TIFF through
        /// CreateTifFileFromPages. Unlike ExportFrDocumentToPdfOrTiff, it never closes frDocument,
        /// so the caller keeps ownership. All errors are logged and not rethrown, so the caller
        /// cannot tell whether the file was written.
        /// </summary>
        public static void ExportPagesToPdfOrTiff(ABBYYOCREngine _abbyyOcrEngine, FRDocument frDocument, IntsCollection listPages, string extension, bool isPdfWithText, string fileOutputName)
        {
            try
            {
                if (extension.ToLower() == OBSConst.pdfExtension)
                {
                    // A missing or invalid preference makes bool.Parse throw; the catch logs it
                    // and no file is exported.
                    bool activateProcessForInvalidFont = bool.Parse(PreferencesManager.GetValueOfAttribute(OBSConst.PREF_OBS_ACTIVATE_PROCESS_FOR_INVALID_FONT));

                    // This follows the same rule as the whole-document export, but only for the
                    // pages listed in listPages.
                    if (bool.Parse(PreferencesManager.GetValueOfAttribute(OBSConst.PREF_OBS_ACTIVATE_PROCESS_FOR_INVALID_FONT)) | isPdfWithText)
                    {
                        if (isPdfWithText)
                        {
                            // Only the listed pages are recognized, using the engine wrapper's
                            // Dpp.
                            frDocument.ProcessPages(listPages, _abbyyOcrEngine.Dpp);
                            LogFileManager.Info("pages processed, activateProcessForInvalidFont = " + activateProcessForInvalidFont + " isPdfWithText " + isPdfWithText, typeof(AbbyyUtilities), null);
                        }
                        else
                        {
                            try
                            {
                                frDocument.SynthesizePages(listPages, null);
                            }
                            catch (Exception)
                            {
                                try
                                {
                                    frDocument.ProcessPages(listPages, _abbyyOcrEngine.Dpp);
                                }
                                catch (Exception ex)
                                {
                                    throw ex;
                                }
                                // Reached only when the fallback recognition succeeded, because a
                                // failure rethrows first.
                                LogFileManager.Info("pages processed, activateProcessForInvalidFont = " + activateProcessForInvalidFont + " isPdfWithText " + isPdfWithText, typeof(AbbyyUtilities), null);
                            }
                        }
                        
                    }
                    else
                    {
                        frDocument.SynthesizePages(listPages, null);
                        LogFileManager.Info("pages synthesized, activateProcessForInvalidFont = " + activateProcessForInvalidFont + " isPdfWithText " + isPdfWithText, typeof(AbbyyUtilities), null);
                    }
                    PDFExportParams pdfExportParams = PdfExportParams(isPdfWithText);
                    StringsCollection oRecognizeErrors;
                    StringsCollection oRecognizeWarnings;
                    // Recognition errors and warnings are collected into these collections but
                    // never examined.
                    frDocument.ExportPages(fileOutputName, FileExportFormatEnum.FEF_PDF, pdfExportParams, listPages, out oRecognizeErrors, out oRecognizeWarnings);
                    pdfExportParams = null;
                }
                else
                {
                    // Any extension other than the PDF one produces a CCITT Group 4 TIFF at
                    // fileOutputName, whatever that extension says.
                    CreateTifFileFromPages(frDocument, listPages, fileOutputName);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(AbbyyUtilities), ex);
            }
        }

        /// <summary>
        /// Writes the listed pages of frDocument, in list order, to one multipage TIFF; for
        /// example, listPages [2, 0] gives a two-page file that starts with page 2. The inner
        /// finally closes the writer even when adding a page throws. Errors are logged and not
        /// rethrown, so callers learn of a failure only by checking whether the file exists.
        /// </summary>
        static void CreateTifFileFromPages(FRDocument frDocument, IntsCollection listPages, string fileOutputName)
        {
            try
            {
                // Split TIFFs always use CCITT Group 4 / LZW, whatever the source format was. Page
                // indices are passed straight to Pages.Item, so they must be valid for frDocument.
                MultipageImageWriter multipageImageWriter = EngineLoader.Engine.CreateMultipageImageWriterEx(fileOutputName, ImageFileFormatEnum.IFF_TIFF_CCITT_GROUP_4_LZW, SetTiffExtendedParams());
                try
                {
                    foreach (int pageIndex in listPages)
                    {
                        FREngine.Image img = ((IImageDocument)((IFRPage)frDocument.Pages.Item(pageIndex)).ImageDocument).ColorImage;
                        multipageImageWriter.AddPage(img);
                    }
                }
                finally
                {
                    multipageImageWriter.Close();
                }
                multipageImageWriter = null;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(AbbyyUtilities), ex);
            }
        }

        /// <summary>
        /// Builds the document processing parameters used for recognition. Geometry correction is
        /// always set to low quality, skew correction and dictionary use follow preferences, and
        /// the analysis and extraction parameters come from their own builders.
        /// CreateDocumentProcessingParams runs outside the try, so a failure there reaches the
        /// caller, while later failures return the parameters with the settings applied so far.
        /// </summary>
        public static DocumentProcessingParams SetDocumentProcessingParams(string languages)
        {
            DocumentProcessingParams documentProcessingParams = EngineLoader.Engine.CreateDocumentProcessingParams();
            bool correctSkew = false;
            try
            {
                PageProcessingParams pageProcessingParams = documentProcessingParams.PageProcessingParams;
                pageProcessingParams.PagePreprocessingParams.GeometryCorrectionMode = GeometryCorrectionModeEnum.GCM_LOW_QUALITY;

                // TryParse leaves correctSkew false on a missing or invalid value instead of
                // throwing, unlike the bool.Parse calls elsewhere.
                bool.TryParse(PreferencesManager.GetValueOfAttribute(OBSConst.CorrectSkew), out correctSkew);
                if (correctSkew)
                {
                    pageProcessingParams.PagePreprocessingParams.CorrectSkew = ThreeStatePropertyValueEnum.TV_UNSPECIFIED;
                }
                // Each builder has its own try, so a bad preference there leaves engine defaults
                // in that object without stopping this method.
                pageProcessingParams.PageAnalysisParams = SetPageAnalysisParams();
                pageProcessingParams.ObjectsExtractionParams = SetObjectsExtractionParams();
                bool UseDictionary = false;
                bool.TryParse(PreferencesManager.GetValueOfAttribute(OBSConst.PREF_OBS_OCR_USE_DICTIONARY), out UseDictionary);
                // The user dictionary is added only when it is enabled and the file exists;
                // otherwise the predefined language string is used unchanged.
                if (UseDictionary && File.Exists(OBSConst.OCR_DICTIONARY_FILE))
                {
                    // SetTextLanguage returns null when it fails, and that null is assigned here.
                    documentProcessingParams.PageProcessingParams.RecognizerParams.TextLanguage = SetTextLanguage(languages);
                }
                else
                {
                    // The languages string is passed to the engine as a predefined language name;
                    // if the engine rejects it, the catch logs the error and the parameters are
                    // returned without a language set here.
                    documentProcessingParams.PageProcessingParams.RecognizerParams.SetPredefinedTextLanguage(languages);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(AbbyyUtilities), ex);
            }
            return documentProcessingParams;
        }


        /// <summary>
        /// Creates new TIFF settings on each call, with JpegQuality set to 100; both multipage TIFF
        /// writers in this class use it.
        /// </summary>
        static ITiffExtendedParams SetTiffExtendedParams()
        {
            TiffExtendedParams tiffExtendedParams = EngineLoader.Engine.CreateTiffExtendedParams();
            tiffExtendedParams.JpegQuality = 100;
            return tiffExtendedParams;
        }

        /// <summary>
        /// Builds the image preparation mode from preferences: skew correction from the CorrectSkew
        /// flag, and an optional forced X and Y resolution. On any failure, the mode is returned
        /// with whatever was set before the error.
        /// </summary>
        public static PrepareImageMode SetPrepareImageMode()
        {
            PrepareImageMode prepareImageMode = EngineLoader.Engine.CreatePrepareImageMode();
            try
            {
                bool correctSkew = false;
                bool.TryParse(PreferencesManager.GetValueOfAttribute(OBSConst.CorrectSkew), out correctSkew);
                prepareImageMode.CorrectSkew = correctSkew;
                if (correctSkew)
                {
                    // Value passed through to the engine as it stands.
                    prepareImageMode.CorrectSkewMode = 48;
                }

                // This property is never set here, so the log shows the value that
                // CreatePrepareImageMode supplied.
                LogFileManager.Info(string.Format("pim.UseFastBinarization = {0} ", prepareImageMode.UseFastBinarization), typeof(AbbyyUtilities), null);
                bool overWriteResolution = false;
                bool.TryParse(PreferencesManager.GetValueOfAttribute(OBSConst.PrepareImageMode_OverwriteResolution), out overWriteResolution);
                if (overWriteResolution)
                {
                    // int.Parse throws on a missing or non-numeric resolution; the catch skips
                    // OverwriteResolution, so the original resolution is kept.
                    prepareImageMode.XResolutionToOverwrite = int.Parse(PreferencesManager.GetValueOfAttribute(OBSConst.PrepareImageMode_XResolution));
                    prepareImageMode.YResolutionToOverwrite = int.Parse(PreferencesManager.GetValueOfAttribute(OBSConst.PrepareImageMode_YResolution));
                    // OverwriteResolution is set only after both resolutions have parsed; for
                    // example, a valid X and an invalid Y leave XResolutionToOverwrite set but
                    // overwriting switched off.
                    prepareImageMode.OverwriteResolution = overWriteResolution;
                    LogFileManager.Info("New Resolution of Image: " + prepareImageMode.XResolutionToOverwrite + "*" + prepareImageMode.YResolutionToOverwrite, typeof(AbbyyUtilities), null);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(AbbyyUtilities), ex);
            }
            return prepareImageMode;
        }

        /// <summary>
        /// Sets six page-analysis flags from preferences with bool.Parse, which accepts "true" or
        /// "false" in any letter case; a missing value throws.
        /// </summary>
        public static PageAnalysisParams SetPageAnalysisParams()
        {
            PageAnalysisParams pageAnalysisParams = EngineLoader.Engine.CreatePageAnalysisParams();
            try
            {
                // These reads run in sequence, so the first value that fails to parse leaves it
                // and all later flags at the engine defaults.
                pageAnalysisParams.DetectPictures = bool.Parse(PreferencesManager.GetValueOfAttribute(OBSConst.DetectPictures));
                pageAnalysisParams.DetectTables = bool.Parse(PreferencesManager.GetValueOfAttribute(OBSConst.DetectTables));
                pageAnalysisParams.DetectVectorGraphics = bool.Parse(PreferencesManager.GetValueOfAttribute(OBSConst.DetectVectorGraphics));

                pageAnalysisParams.EnableTextExtractionMode = bool.Parse(PreferencesManager.GetValueOfAttribute(OBSConst.EnableTextExtractionMode));
                pageAnalysisParams.ProhibitModelAnalysis = bool.Parse(PreferencesManager.GetValueOfAttribute(OBSConst.ProhibitModelAnalysis));
                pageAnalysisParams.AggressiveTableDetection = bool.Parse(PreferencesManager.GetValueOfAttribute(OBSConst.AggressiveTableDetection));
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(AbbyyUtilities), ex);
            }
            return pageAnalysisParams;
        }

        /// <summary>
        /// Builds the object extraction settings. RemoveGarbage is set before any preference is
        /// parsed, so it stays true even when a parse fails; the four flags that follow are parsed
        /// with bool.Parse, in order.
        /// </summary>
        public static ObjectsExtractionParams SetObjectsExtractionParams()
        {
            ObjectsExtractionParams objectsExtractionParams = EngineLoader.Engine.CreateObjectsExtractionParams();
            try
            {
                objectsExtractionParams.RemoveGarbage = true;

                objectsExtractionParams.EnableAggressiveTextExtraction = bool.Parse(PreferencesManager.GetValueOfAttribute(OBSConst.EnableAggressiveTextExtraction));
                objectsExtractionParams.DetectMatrixPrinter = bool.Parse(PreferencesManager.GetValueOfAttribute(OBSConst.DetectMatrixPrinter));
                objectsExtractionParams.FastObjectsExtraction = bool.Parse(PreferencesManager.GetValueOfAttribute(OBSConst.FastObjectsExtraction));
                objectsExtractionParams.DetectTextOnPictures = bool.Parse(PreferencesManager.GetValueOfAttribute(OBSConst.DetectTextOnPictures));
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(AbbyyUtilities), ex);
            }
            return objectsExtractionParams;
        }

        /// <summary>
        /// BalancedMode is parsed first, so a bad preference also skips SetPredefinedTextLanguage
        /// and the parameters come back without languages.
        /// </summary>
        public static RecognizerParams SetRecognizerParams(string EnabledLangs)
        {
            RecognizerParams recognizerParams = EngineLoader.Engine.CreateRecognizerParams();
            try
            {
                recognizerParams.BalancedMode = bool.Parse(PreferencesManager.GetValueOfAttribute(OBSConst.BalancedMode));
                recognizerParams.SetPredefinedTextLanguage(EnabledLangs);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(AbbyyUtilities), ex);
            }
            return recognizerParams;
        }

        /// <summary>
        /// Only DetectFontFormatting is set; a bad preference leaves the engine default.
        /// </summary>
        public static SynthesisParamsForDocument SetSynthesisParamsForDocument()
        {
            SynthesisParamsForDocument synthesisParamsForDocument = EngineLoader.Engine.CreateSynthesisParamsForDocument();
            try
            {
                synthesisParamsForDocument.DetectFontFormatting = bool.Parse(PreferencesManager.GetValueOfAttribute(OBSConst.DetectFontFormattingAtPageLevel));
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(AbbyyUtilities), ex);
            }
            return synthesisParamsForDocument;
        }

        /// <summary>
        /// Sets three integer thresholds for empty-page detection with int.Parse, in order; a
        /// failure on the second value, for example, keeps the first value set and leaves the last
        /// two at their defaults.
        /// </summary>
        public static EmptyPageDetectionParams SetEmptyPageDetectionParams()
        {
            EmptyPageDetectionParams epdp = EngineLoader.Engine.CreateEmptyPageDetectionParams();
            try
            {
                epdp.MaxTextObjects = int.Parse(PreferencesManager.GetValueOfAttribute(OBSConst.EmptyPageDetectionParams_MaxTextObjects));
                epdp.MaxBlackPercentage = int.Parse(PreferencesManager.GetValueOfAttribute(OBSConst.EmptyPageDetectionParams_MaxBlackPercentage));
                epdp.MaxAlphabetLetters = int.Parse(PreferencesManager.GetValueOfAttribute(OBSConst.EmptyPageDetectionParams_MaxAlphabetLetters));
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(AbbyyUtilities), ex);
            }
            return epdp;
        }

        /// <summary>
        /// Builds a compound text language from EnabledLangs plus one extra base language that
        /// carries the user dictionary. It returns null if the failure happens before the compound
        /// language exists; a later failure returns the compound language, possibly without the
        /// dictionary attached.
        /// </summary>
        public static TextLanguage SetTextLanguage(string EnabledLangs)
        {
            TextLanguage compoundTextLang = null;
            try
            {
                LanguageDatabase languageDatabase = EngineLoader.Engine.CreateLanguageDatabase();

                // An extra base language copied from predefined English is appended to the
                // compound language so the user dictionary can be attached to it; the dictionary
                // file itself is not checked here.
                BaseLanguage baseLanguage = EngineLoader.Engine.PredefinedLanguages.Find("English").TextLanguage.BaseLanguages[0];

                LogFileManager.Info("EnabledLangs  " + EnabledLangs, typeof(AbbyyUtilities), null);
                compoundTextLang = languageDatabase.CreateCompoundTextLanguage(EnabledLangs);

                // AddNew appends an empty base language to the compound one, and CopyFrom fills it
                // with the English base language's settings before the dictionary description is
                // added.
                BaseLanguage newLangNum = compoundTextLang.BaseLanguages.AddNew();
                newLangNum.CopyFrom(baseLanguage);
                IUserDictionaryDescription userDictionaryDescription = (IUserDictionaryDescription)((IBaseLanguage)newLangNum).DictionaryDescriptions.AddNew(DictionaryTypeEnum.DT_UserDictionary);
                userDictionaryDescription.FileName = OBSConst.OCR_DICTIONARY_FILE;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(AbbyyUtilities), ex);
            }
            return compoundTextLang;
        }

        /// <summary>
        /// Opens the engine's editor for the user dictionary file. Location is a screen point that
        /// chooses the parent window of the editor. The engine message language is set first from
        /// the application locale, and any failure is both logged and shown to the user in an error
        /// box.
        /// </summary>
        public static void LoadDictionary(System.Drawing.Point Location)
        {
            try
            {
                SetUILanguage();
                LanguageDatabase languageDatabase = EngineLoader.Engine.CreateLanguageDatabase();
                FREngine.Dictionary dictionary = null;
                // The dictionary file is created on first use and opened afterwards, both times as
                // English.
                if (!File.Exists(OBSConst.OCR_DICTIONARY_FILE))
                {
                    dictionary = languageDatabase.CreateNewDictionary(OBSConst.OCR_DICTIONARY_FILE, LanguageIdEnum.LI_ENGLISH);
                }
                else
                {
                    dictionary = languageDatabase.OpenExistingDictionary(OBSConst.OCR_DICTIONARY_FILE, LanguageIdEnum.LI_ENGLISH);
                }
                // The point is rebuilt from Location's coordinates; the struct's implicit
                // conversion from System.Drawing.Point would give the same value.
                var hWnd = WindowFromPoint(new POINT(Location.X, Location.Y));
                // The engine's dialog is parented to whichever window lies under the given screen
                // point; when no window is found the previous ParentWindow is kept.
                if (hWnd.ToInt64() > 0)
                {
                    EngineLoader.Engine.ParentWindow = hWnd.ToInt64();
                }
                dictionary.Edit();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(AbbyyUtilities), ex);
                // Title and text come from translation keys, so the message follows the
                // application language.
                MessageBox.Show(OPI.I18n._("SolleLor.msg.LoadDictionaryError"), OPI.I18n._("SolleLor.Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Maps the application locale to the engine's message language. ToUpper makes the match
        /// case-insensitive, so "fr-fr" selects French. A null locale throws and is only logged.
        /// </summary>
        public static void SetUILanguage()
        {
            try
            {
                // Locales not listed here leave the engine's message language unchanged.
                switch (OPI.I18n.ApplicationLang.ToUpper())
                {
                    case "FR-FR":
                        EngineLoader.Engine.MessagesLanguage = FREngine.MessagesLanguageEnum.MSGLNG_FRENCH;
                        break;
                    case "EN-GB":
                        EngineLoader.Engine.MessagesLanguage = FREngine.MessagesLanguageEnum.MSGLNG_ENGLISH;
                        break;
                    case "ES-ES":
                        EngineLoader.Engine.MessagesLanguage = FREngine.MessagesLanguageEnum.MSGLNG_SPANISH;
                        break;
                    case "IT-IT":
                        EngineLoader.Engine.MessagesLanguage = FREngine.MessagesLanguageEnum.MSGLNG_ITALIAN;
                        break;
                    case "DE-DE":
                        EngineLoader.Engine.MessagesLanguage = FREngine.MessagesLanguageEnum.MSGLNG_GERMAN;
                        break;
                    case "PT-PT":
                        EngineLoader.Engine.MessagesLanguage = FREngine.MessagesLanguageEnum.MSGLNG_PORTUGUESE;
                        break;
                    case "CS-CZ":
                        EngineLoader.Engine.MessagesLanguage = FREngine.MessagesLanguageEnum.MSGLNG_CZECH;
                        break;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(AbbyyUtilities), ex);
            }
        }

        /// <summary>
        /// Lists code pages with display names in Description attributes. No member has an explicit
        /// value, so each value is its position starting at 0, and inserting or reordering members
        /// changes the numbers of every member after that point.
        /// </summary>
        public enum CodePage
        {
            [Description("Windows Armenian")]
            CP_Armenian,
            [Description("Macintosh Armenian")]
            CP_Armenian_Macintosh,
            [Description("DOS Armenian")]
            CP_Armenian_MSDOS,
            [Description("Windows Baltic (1257)")]
            CP_Baltic,
            [Description("ISO Baltic (8859-4)")]
            CP_Baltic_ISO,
            [Description("DOS Baltic (775)")]
            CP_Baltic_MSDOS,
            [Description("Windows Bashkir")]
            CP_Bashkir,
            [Description("Chinese Simplified (GB2312)")]
            CP_Chinese_Simpl_GB,
            [Description("Chinese Simplified (Mac)")]
            CP_Chinese_Simpl_Mac,
            [Description("Chinese Traditional (Big5)")]
            CP_Chinese_Trad_Big,
            [Description("Chinese Traditional (Mac)")]
            CP_Chinese_Trad_Mac,
            [Description("Macintosh Croatian")]
            CP_Croatian_Macintosh,
            [Description("Windows Cyrillic (1251)")]
            CP_Cyrillic,
            [Description("ISO Cyrillic (8859-5)")]
            CP_Cyrillic_ISO,
            [Description("Macintosh Cyrillic")]
            CP_Cyrillic_Macintosh,
            [Description("DOS Cyrillic (855)")]
            CP_Cyrillic_MSDOS,
            [Description("Digits")]
            CP_Digits,
            [Description("Windows Central Europe (1250)")]
            CP_EasternEuropean,
            [Description("ISO Central Europe (8859-2)")]
            CP_EasternEuropean_ISO,
            [Description("Windows Greek (1253)")]
            CP_Greek,
            [Description("DOS Greek (737)")]
            CP_Greek_737,
            [Description("DOS Modern Greek (869)")]
            CP_Greek_869,
            [Description("ISO Greek (8859-7)")]
            CP_Greek_ISO,
            [Description("Macintosh Greek 1")]
            CP_Greek_Macintosh,
            [Description("Windows Hebrew (1255)")]
            CP_Hebrew,
            [Description("ISO Hebrew (8859-8)")]
            CP_Hebrew_ISO,
            [Description("Macintosh Hebrew")]
            CP_Hebrew_Macintosh,
            [Description("DOS Hebrew (862)")]
            CP_Hebrew_MSDOS,
            [Description("Macintosh Icelandic")]
            CP_Icelandic_Macintosh,
            [Description("Japanese (Mac)")]
            CP_Japan_Mac,
            [Description("Japanese (Shift-JIS)")]
            CP_Japan_SJIS,
            [Description("Russian KOI8")]
            CP_KOI8,
            [Description("Korean")]
            CP_Korean,
            [Description("Korean (Johab)")]
            CP_Korean_Johab,
            [Description("Korean (Mac)")]
            CP_Korean_Mac,
            [Description("Windows Western Europe (1252)")]
            CP_Latin,
            [Description("ISO Latin 1 (8859-1)")]
            CP_Latin_ISO,
            [Description("Macintosh Latin 2")]
            CP_Latin2_Macintosh,
            [Description("ISO Turkish (8859-9)")]
            CP_Latin5_ISO,
            [Description("DOS Multilingual Latin 1 (850)")]
            CP_LatinI_MSDOS,
            [Description("Mathematical symbols")]
            CP_Mathematical,
            /// <summary>
            /// CP_Null is not the first member, so its numeric value is not zero.
            /// </summary>
            [Description("Invalid code page.")]
            CP_Null,
            [Description("Macintosh Roman")]
            CP_Roman_Macintosh,
            [Description("DOS Russian (866)")]
            CP_Russian_MSDOS,
            [Description("DOS Latin 2 (852)")]
            CP_Slavic_MSDOS,
            [Description("Windows Tatar")]
            CP_Tatar,
            [Description("DOS Tatar")]
            CP_Tatar_MSDOS,
            [Description("Windows Thai (874)")]
            CP_Thai,
            [Description("Macintosh Thai")]
            CP_Thai_Macintosh,
            [Description("Windows Turkish ( 1254)")]
            CP_Turkish,
            [Description("DOS Turkish (857)")]
            CP_Turkish_IBM,
            [Description("ISO Latin 3 (8859-3)")]
            CP_Turkish_ISO,
            [Description("Macintosh Turkish")]
            CP_Turkish_Macintosh,
            [Description("Macintosh Ukrainian")]
            CP_Ukrainian_Macintosh,
            [Description("DOS United States (437)")]
            CP_US_MSDOS,
            [Description("Vietnamese")]
            CP_Vietnamese
        };

        /// <summary>
        /// Builds a unique sibling file name for a split part by inserting an underscore and a new
        /// GUID before the extension. When CreateTifSplittedDocs receives such a name, the last
        /// underscore is the one added here, because a GUID's default text holds only hex digits
        /// and hyphens; so "scan_&lt;guid&gt;.tif" maps back to "scan.tif".
        /// </summary>
        public static string GetFileNameForSplit(FileInfo fileInfo)
        {
            try
            {
                // The directory and the base name are joined with a literal backslash, which makes
                // this a Windows path.
                string path = System.IO.Path.GetDirectoryName(fileInfo.FullName) + @"\" + System.IO.Path.GetFileNameWithoutExtension(fileInfo.FullName);
                // A new GUID makes each split name unique in the same folder, e.g.
                // "C:\in\scan_<guid>.tif". On failure the original full name is returned.
                return path + "_" + Guid.NewGuid() + fileInfo.Extension;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(AbbyyUtilities), ex);
            }
            return fileInfo.FullName;
        }
    }
}
