/*
 * Runs two jobs on the ABBYY engine, each on a fresh ABBYYOCREngine that is released in a finally
 * block. Convert hands the work to Converter. Split loads the input into an FRDocument, optionally
 * stretching every page image first, then lets BarcodeSplitter.RunSplit find the page ranges.
 * CreateSplittedDocuments then turns those ranges into files. Errors are logged rather than
 * thrown, so callers get a null or partial result instead of an exception.
 */
using FREngine;
using DRADEZA;
using OPI;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace ABBYYEngine
{
    public class OCR
    {
        /// <summary>
        /// abbyyOcrEngine
        /// </summary>
        private ABBYYOCREngine abbyyOcrEngine;

        /// <summary>
        ///     Méthode de conversion
        /// </summary>
        /// <param name="autoRotateEnabled"></param>
        /// <param name="removeEmptyPagesEnabled"></param>
        /// <param name="inputDocumentPath"></param>
        /// <param name="outputDocumentPath"></param>
        /// <param name="docResParams"></param>
        /// <param name="applang"></param>
        public void Convert(bool autoRotateEnabled, bool removeEmptyPagesEnabled, string inputDocumentPath, string outputDocumentPath, DocumentResultParams docResParams,string applang)
        {
            // Any failure is logged. The finally block releases the engine, then forces a garbage
            // collection and waits for pending finalizers.
            try
            {
                abbyyOcrEngine = new ABBYYOCREngine {AppLang = applang};
                LogFileManager.Info("Convert method ", GetType());

                var converter = new Converter(abbyyOcrEngine, autoRotateEnabled, removeEmptyPagesEnabled);
                converter.RunConversion(docResParams, inputDocumentPath, outputDocumentPath);
                return;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("Une erreur est survenue lors de la conversion : ", GetType(), ex);
            }
            finally
            {
                abbyyOcrEngine.ReleaseEngine();                
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }           
        }
        
        public List<SerializableDocument> Split(Document document)
        {
            // Returns null if loading, splitting or file creation throws. The FRDocument is closed
            // and the engine released on every path.
            List<SerializableDocument> listSerializableDocument = null;
            abbyyOcrEngine = new ABBYYOCREngine{AppLang = I18n.ApplicationLang};
            LogFileManager.Info($"Début Barcode Split pour le fichier {document.File}", GetType());
            FRDocument _frDocument = null;
            try
            {
                var barcodeSplitter = new BarcodeSplitter(abbyyOcrEngine);
                abbyyOcrEngine.LoadProfile("Default");
                bool modifyImageDocument_BarcodeDetection;
                double stretchRatio_BarcodeDetection;
                // Detection settings come from BarcodeSplitter.Config when its
                // CostumizeBarcodeDetectionSetting entry parses as true. A missing
                // ModifyImageDocument means false, and a missing StretchRatio means
                // OBSConst.DefaultStretchRatio. These use bool.Parse and double.Parse with the
                // current culture, so a malformed entry throws and ends the split.
                if (BarcodeSplitter.Config.Keys.Contains("CostumizeBarcodeDetectionSetting") && bool.Parse(BarcodeSplitter.Config["CostumizeBarcodeDetectionSetting"]))
                {
                    modifyImageDocument_BarcodeDetection = BarcodeSplitter.Config.Keys.Contains("ModifyImageDocument") ? bool.Parse(BarcodeSplitter.Config["ModifyImageDocument"]) : false;
                    stretchRatio_BarcodeDetection = !BarcodeSplitter.Config.Keys.Contains("StretchRatio") ? OBSConst.DefaultStretchRatio : double.Parse(BarcodeSplitter.Config["StretchRatio"]);
                }
                else
                {
                    // Otherwise the preferences are used. StretchRatio is parsed with the
                    // invariant culture and only a decimal point allowed, so "1.5" reads as 1.5; a
                    // failed parse leaves false or 0.
                    bool.TryParse(PreferencesManager.GetValueOfAttribute(OBSConst.ModifyImageDocument_BarcodeDetection), out modifyImageDocument_BarcodeDetection);
                    double.TryParse(PreferencesManager.GetValueOfAttribute(OBSConst.StretchRatio_BarcodeDetection),NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out stretchRatio_BarcodeDetection);
                }
                // With modification on, pages are loaded into a temporary document and each page
                // image is modified with the stretch ratio. The pages are added to _frDocument
                // before the temporary document is closed.
                if (modifyImageDocument_BarcodeDetection)
                {
                    var frDocTemp = EngineLoader.Engine.CreateFRDocument();
                    frDocTemp.AddImageFile(document.File.FullName, abbyyOcrEngine.Pim, null);
                    _frDocument = EngineLoader.Engine.CreateFRDocument();
                    var imageModification = EngineLoader.Engine.CreateImageModification();
                    imageModification.StretchRatio = stretchRatio_BarcodeDetection;
                    LogFileManager.Info($"ModifyImageDocument_BarcodeDetection = {modifyImageDocument_BarcodeDetection} , StretchRatio_BarcodeDetection = {stretchRatio_BarcodeDetection}", GetType());
                    foreach (var page in frDocTemp.Pages)
                    {
                        page.ImageDocument.Modify(imageModification);
                        _frDocument.AddPage(page);
                    }
                    frDocTemp?.Close();

                }
                else
                {
                    _frDocument = EngineLoader.Engine.CreateFRDocument();
                    _frDocument.AddImageFile(document.File.FullName, abbyyOcrEngine.Pim, null);
                }
                // The same _frDocument goes to CreateSplittedDocuments, which compares its page
                // count with the ranges and may export TIFF pages from it.
                var splittedDocs = barcodeSplitter.RunSplit(document, _frDocument);
                listSerializableDocument = CreateSplittedDocuments(splittedDocs, document, _frDocument);
                
            }
            catch (Exception ex)
            {
                LogFileManager.Error("Une erreur est survenue lors du split", GetType(), ex);
            }
            finally
            {
                _frDocument?.Close();
                abbyyOcrEngine.ReleaseEngine();
            }
            return listSerializableDocument;
        }

        /// <summary>
        /// Produces files in one of three ways. It copies the input when a single range covers
        /// every page, extracts pages with PDFBox when the first range's file name has the PDF
        /// extension, and uses ABBYY TIFF export otherwise. Returns null for a null list; an empty
        /// list fails at listSplittedDocs[0] and is caught, also returning null.
        /// </summary>
        private List<SerializableDocument> CreateSplittedDocuments(List<SplittedDoc> listSplittedDocs, Document document, FRDocument frDocument)
        {
            List<SerializableDocument> listDocSplitted = null;
            try
            {
                if (listSplittedDocs != null)
                {
                    var extension = new FileInfo(listSplittedDocs[0].FileName).Extension;
                    if (listSplittedDocs.Count == 1 && listSplittedDocs[0].ListPages.Count ==frDocument.Pages.Count )
                    {
                        // The new name cuts the split name at its last underscore and re-adds the
                        // extension, so "scan_1.tif" becomes "scan.tif" before
                        // Utility.GetFileName. The original file is copied as is.
                        var newNameFile = Utility.GetFileName(new FileInfo(listSplittedDocs[0].FileName.Remove(listSplittedDocs[0].FileName.LastIndexOf("_",StringComparison.Ordinal)) + extension));
                        File.Copy(document.File.FullName, newNameFile);
                        listSplittedDocs[0].Doc.File = newNameFile;
                        var serializableDoc = new SerializableDocument(new Document(listSplittedDocs[0].Doc));
                        listDocSplitted = new List<SerializableDocument>();
                        listDocSplitted.Add(serializableDoc);
                        
                    }
                    else if (extension.ToLower() == OBSConst.pdfExtension)
                    {
                        listDocSplitted = PdfBoxUtilities.CreatePdfSplittedDocs(listSplittedDocs, document.File.FullName);
                    }
                    
                    else
                    {
                        // An export profile from AbbyyUtilities.ExportProfile(false) is loaded
                        // into the engine before the TIFF files are written.
                        var profile = AbbyyUtilities.ExportProfile(false);
                        abbyyOcrEngine.LoadProfile(profile);
                        listDocSplitted = AbbyyUtilities.CreateTifSplittedDocs(listSplittedDocs, frDocument);
                        
                    }
                    LogFileManager.Info($"NbDocuments splitted : {listDocSplitted.Count}", GetType());

                    // Every produced document receives all of the input's related files.
                    foreach (var serialDoc in listDocSplitted)
                    {
                        serialDoc.RelatedFiles.AddRange(document.RelatedFiles);
                    }

                    // Results whose file does not exist are dropped. iCpt is decremented after
                    // RemoveAt so the item shifted into that slot is checked too. Each pass also
                    // clears the page list of the split entry at the same index.
                    for (int iCpt = 0; iCpt < listDocSplitted.Count; iCpt++)
                    {
                        listSplittedDocs[iCpt].ListPages = null;
                        if (!File.Exists(listDocSplitted[iCpt].File))
                        {
                            LogFileManager.Info("listDocSplitted[iCpt].File " + listDocSplitted[iCpt].File, GetType());
                            listDocSplitted.RemoveAt(iCpt);
                            iCpt--;
                        }
                    }
                }                
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
            return listDocSplitted;
        }
    }
}
