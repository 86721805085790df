/*
 * Splits a scanned document into sub-documents by working out which selected layout model each
 * page belongs to, then reads that model's index values for every sub-document. RunSplit creates
 * the OCR engine. SplitDocument loads and recognizes the file and asks IdentifiePages for the
 * pages where all of a model's identifiers match. Each such page starts a range that runs to the
 * next identified page or to the end of the file, and pages before the first one form a leading
 * range marked ignored. The resolution ratios are shared state, set just before each identifier or
 * index search, and SplitDocument relies on the engine that RunSplit creates and releases.
 */
using FREngine;
using DRADEZA;
using OPI;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace ABBYYEngine
{
    public class LADSplitter
    {
        #region Attributes

        /// <summary>
        /// Created by RunSplit for one file and released in its finally block. SplitDocument and
        /// every search read it, so SplitDocument needs this set before it is called.
        /// </summary>
        private ABBYYOCREngine _abbyyOcrEngine;
        /// <summary>
        /// Scan-to-model resolution ratios, recomputed before each model is tested or its indexes
        /// are searched. For a 300 dpi scan and a 200 dpi model the X ratio is 1.5.
        /// IsPageIdentified and the index search use whatever the last assignment left.
        /// </summary>
        private double _coefXresolution;
        private double _coefYResolution;

        #endregion Attributes

        #region Constructor
        public LADSplitter()
        {
            Doc = new SerializableDocument();
            Config = new XmlSerializableDictionary<string, string>();
        }
        #endregion Constructor

        /// <summary>
        /// Read by IdentifiePages for the OBSConst.TYPE_OF_MODEL entry and by GetIndexesValues for
        /// IsModeViewer, both through the indexer, so it must hold those entries before a split.
        /// </summary>
        public XmlSerializableDictionary<string, string> Config { get; set; }

        #region Properties

        private SerializableDocument Doc { get; set; }       

        #endregion Properties

        #region Public methods

        /// <summary>
        /// Returns the documents for one input file. That is the single sub-document when the whole
        /// file matched one model, files built by AbbyyUtilities.CreateSplittedDocs when there are
        /// several ranges, or one ignored copy of the input when no page matched. Any exception is
        /// logged, and whatever listDoc holds at that moment, possibly null, is returned.
        /// </summary>
        public List<SerializableDocument> RunSplit(Document document, string appLang)
        {
            List<SerializableDocument> listDoc = null;
            List<SplittedDoc> listSplittedDocs = null;
            try
            {
                LogFileManager.Debug(@"VirtualMemorySize : " + Process.GetCurrentProcess().VirtualMemorySize64, typeof(LADSplitter));

                LogFileManager.Info($"================ Début RunSplit pour fichier {document.File} =================", GetType());
                _abbyyOcrEngine = new ABBYYOCREngine { AppLang = appLang };

                LogFileManager.Info("RunSplit method ", GetType());
                _abbyyOcrEngine.IsProcessingMode = true;

                LogFileManager.Info($"=============================== Début reconnaissance des identificateurs et des indexes =====================================", GetType());
                var sw = Stopwatch.StartNew();
                listSplittedDocs = SplitDocument(document);
                sw.Stop();
                LogFileManager.Info($"=============================== Fin reconnaissance des identificateurs et des indexes - Time taken : {sw.Elapsed.TotalSeconds}s ====================", GetType());

                if(listSplittedDocs !=null)
                {
                    listDoc = new List<SerializableDocument>();
                    LogFileManager.Info($"NbDocuments splitted : {listSplittedDocs.Count}", GetType());
                    // One range means the only identified page was page 0, since a later first
                    // match would also add a leading ignored range. That range spans the whole
                    // file, and its document is returned without writing new files.
                    if (listSplittedDocs.Count == 1)
                    {
                        listDoc.Add(listSplittedDocs[0].Doc);
                    }
                    else
                    {
                        listDoc = AbbyyUtilities.CreateSplittedDocs(listSplittedDocs, _abbyyOcrEngine);
                    }
                }
                else
                {
                    // SplitDocument returns null when no page matched any model or when it failed.
                    // Both cases become one ignored document carrying the model-not-found message.
                    var doc = new SerializableDocument(document)
                    {
                        IsIgnored = true,
                        MSQErrorMsg = I18n._("ABBYYEngine.LADSplitter.ModelNotFound")
                    };
                    listDoc = new List<SerializableDocument>() {doc};
                    LogFileManager.Info("Le document ne correspond à aucun modèle parmis les sélectionnés", GetType());
                }

                LogFileManager.Info($"================== Fin RunSplit pour fichier {document.File} ====================", GetType());
                LogFileManager.Debug(@"VirtualMemorySize : " + Process.GetCurrentProcess().VirtualMemorySize64, typeof(LADSplitter));
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
            finally
            {
                // Disposing a SplittedDoc only drops its page list. This block and the engine
                // release run on every path, including after an exception.
                if (listSplittedDocs != null)
                {
                    foreach (var doc in listSplittedDocs)
                    {
                        doc.Dispose();
                    }
                }
     
                LogFileManager.Info("ReleaseEngine ", GetType());
                _abbyyOcrEngine.ReleaseEngine();
            }

            return listDoc;
        }

        /// <summary>
        /// Prepares one range before it is added to the split list. An ignored range gets the
        /// model-not-found message; otherwise the range's model settings are loaded, the ratios are
        /// set for that model, and its index values are stored on splittedDoc.Doc. Results are
        /// written onto splittedDoc itself, and the returned object is a newly constructed
        /// SerializableDocument, not splittedDoc.Doc.
        /// </summary>
        private SerializableDocument ProcessSplittedDoc(SplittedDoc splittedDoc)
        {
            SerializableDocument processSplittedDocResult = new SerializableDocument();
            try
            {
                string numPages = string.Empty;                

                // Builds a 1-based page list for the log only; pages 0 and 1 give "1 ,2 ,".
                foreach (int page in splittedDoc.ListPages)
                {
                    numPages = numPages + (page + 1 + " ,");
                }
                if (splittedDoc.IsIgnored)
                {
                    splittedDoc.Doc.IsIgnored = true;
                    splittedDoc.Doc.MSQErrorMsg = I18n._("ABBYYEngine.LADSplitter.ModelNotFound");
                    LogFileManager.Info($"Fichier de {splittedDoc.ListPages.Count} pages envoyé au Cancel - Pages : {numPages} - Aucun modèle de document ne correspond au fichier", GetType());

                }
                else
                {                    
                    // The model id was stored by SplitDocument through document.IdLadModel. The
                    // ratios are reset here because IdentifiePages last left them for whichever
                    // model it tested last.
                    var model = Utility.GetModelSettings(splittedDoc.Doc.IdLadModel);
                    _coefXresolution = (double)_abbyyOcrEngine.XResolution / model.XResolution;
                    _coefYResolution = (double)_abbyyOcrEngine.YResolution / model.YResolution;
                    splittedDoc.Doc.Indexes = GetIndexesValues(splittedDoc, model.IndexesLad);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }

            return processSplittedDocResult;
        }

        /// <summary>
        /// Collects one Index per model index and may mark splittedDoc.Doc ignored. After a stop or
        /// an exception, the list keeps the values collected up to that point.
        /// </summary>
        private List<Index> GetIndexesValues(SplittedDoc splittedDoc, List<IndexLAD> indexesLad)
        {
            List<Index> indexes = new List<Index>();
            try
            {
                LogFileManager.Info($"================================================== Begin GetIndexesValues ===========================================", GetType());
                Stopwatch sw = Stopwatch.StartNew();
                // Mandatory indexes sort first, because false orders before true for !Mandatory. A
                // missing mandatory value therefore stops the loop before any optional index is
                // searched. Ties keep the model's order because OrderBy is stable.
                foreach (var indexLad in indexesLad.OrderBy(e => !e.Mandatory).ToList())
                {
                    string value;
                    // Fixed indexes take their configured value without any OCR search. Others are
                    // searched in the range's pages using a copy built with new
                    // IndexLAD(indexLad).
                    if (!indexLad.Type.Equals(EnumModel.IndexType.Fixed))
                    {
                        value = LADSearchUtilities.SearchIndex(splittedDoc, new IndexLAD(indexLad), _abbyyOcrEngine, _coefXresolution, _coefYResolution);                        
                    }
                    else
                    {
                        value = indexLad.Value;
                    }                  

                    indexes.Add(new Index(indexLad) { Value = value });
                    LogFileManager.Info("Mode viewer: " + Config[@"IsModeViewer"], typeof(LADSplitter));

                    // Outside viewer mode, an empty mandatory value rejects the whole range. The
                    // test is an exact string match, so "true" in lower case does not count as
                    // viewer mode and rejection still happens.
                    if (Config[@"IsModeViewer"] != "True" && indexLad.Mandatory && string.IsNullOrEmpty(value))
                    {
                        splittedDoc.Doc.IsIgnored = true;
                        splittedDoc.Doc.MSQErrorMsg = string.Format(I18n._("ABBYYEngine.LADSplitter.MandatoryValueNotFound"), indexLad.Name);
                        LogFileManager.Info($"Fichier de {splittedDoc.ListPages.Count} pages envoyé au Cancel - Aucune valeur trouvée pour l'index obligatoire {indexLad.Name}", GetType());
                        break;
                    }
                }
                
                sw.Stop();
                LogFileManager.Info($"GetIndexesValues Time taken : {sw.Elapsed.TotalSeconds}s - NbIndexes : {indexesLad.Count}", GetType());
                LogFileManager.Info($"=================================================== Fin GetIndexesValues =======================================", GetType());
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
            return indexes;
        }

        /// <summary>
        ///     SplitDocument for LAD
        /// </summary>
        /// <param name="document"></param>
        /// <returns>listSplittedDocs</returns>
        public List<SplittedDoc> SplitDocument(Document document)
        {
            // Loads and recognizes the file in the engine, then turns the identified pages into
            // ranges. Example: five pages where page 1 matches model A and page 3 matches B give
            // pages 0 (ignored), 1-2 (A) and 3-4 (B), all 0-based. Returns null when no page is
            // identified or on any exception.
            var listSplittedDocs = new List<SplittedDoc>();
            IntsCollection listPages;
            try
            {
                var fileInfo = new FileInfo(document.File.FullName);

                _abbyyOcrEngine.LoadDocument(document.File.FullName);

                _abbyyOcrEngine.GetOCROfDocument();
                SplittedDoc splittedDoc;

                var pagesIdentified = IdentifiePages();
                if (pagesIdentified.Count > 0)
                {
                    // Pages before the first identified one belong to no model. They form a range
                    // built with isIgnored true, which is not passed to ProcessSplittedDoc.
                    if (pagesIdentified[0].Num > 0)
                    {
                        listPages = EngineLoader.Engine.CreateIntsCollection();
                        for (int p = 0; p < pagesIdentified[0].Num; p++)
                        {
                            listPages.Add(p);
                        }
                        splittedDoc = new SplittedDoc(new SerializableDocument(document), AbbyyUtilities.GetFileNameForSplit(fileInfo), listPages, true);
                        listSplittedDocs.Add(splittedDoc);
                    }
                    // Each identified page opens a range that ends just before the next identified
                    // page; the last range runs to the document's final page.
                    for (int i = 0; i < pagesIdentified.Count; i++)
                    {
                        if (i < pagesIdentified.Count - 1)
                        {
                            // LstNumPages is cleared and refilled with the same pages as
                            // listPages, so the engine holds this range's pages while
                            // ProcessSplittedDoc runs.
                            _abbyyOcrEngine.LstNumPages.Clear();
                            listPages = EngineLoader.Engine.CreateIntsCollection();
                            for (int p = pagesIdentified[i].Num; p < pagesIdentified[i + 1].Num; p++)
                            {
                                listPages.Add(p);
                                _abbyyOcrEngine.LstNumPages.Add(p);
                            }                            
                            // IdLadModel is written on the shared input document just before it is
                            // wrapped in a new SerializableDocument, so each wrap is created while
                            // the document names this range's model. ProcessSplittedDoc reads the
                            // id back from splittedDoc.Doc.
                            document.IdLadModel = pagesIdentified[i].Model.Id;
                            splittedDoc = new SplittedDoc(new SerializableDocument(document), AbbyyUtilities.GetFileNameForSplit(fileInfo), listPages, false);

                            ProcessSplittedDoc(splittedDoc);
                            listSplittedDocs.Add(splittedDoc);
                        }
                        else
                        {
                            _abbyyOcrEngine.LstNumPages.Clear();
                            listPages = EngineLoader.Engine.CreateIntsCollection();
                            for (int p = pagesIdentified[i].Num; p < _abbyyOcrEngine.FrDocument.Pages.Count; p++)
                            {
                                listPages.Add(p);
                                _abbyyOcrEngine.LstNumPages.Add(p);
                            }
                            document.IdLadModel = pagesIdentified[i].Model.Id;
                            splittedDoc = new SplittedDoc(new SerializableDocument(document), AbbyyUtilities.GetFileNameForSplit(fileInfo), listPages, false);
                            ProcessSplittedDoc(splittedDoc);
                            listSplittedDocs.Add(splittedDoc);
                        }
                    }
                }
                else
                {
                    // No identified page: null tells RunSplit to return the input as one ignored
                    // document.
                    listSplittedDocs = null;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
                listSplittedDocs = null;
            }
            finally
            {
                // Paragraph objects held by the engine are disposed on every path, including
                // failures.
                foreach (var paragraph in _abbyyOcrEngine.Paragraphs)
                {
                    paragraph.Dispose();
                }
            }
            listPages = null;
            return listSplittedDocs;
        }

        /// <summary>
        /// Returns the identified pages in ascending page order, each with the model that matched
        /// it. Models are tried from most identifiers to fewest, so a model with more identifiers
        /// gets its chance on a page before one with fewer.
        /// </summary>
        private List<Page> IdentifiePages()
        {
            var pageList = new List<Page>();
            var listModels = Utility.GetSelectedModels(Config[OBSConst.TYPE_OF_MODEL]).OrderByDescending(m => m.Identifiers.Count).ToList();
            try
            {
                Model model = null;
                var recognitionManualMode = false;
                for (int numPageFr = 0; numPageFr < _abbyyOcrEngine.FrDocument.Pages.Count; numPageFr++)
                {
                    // The model matched most recently is tested first. Each further page it
                    // matches is added again, so consecutive pages of the same model each start
                    // their own range.
                    if (model != null)
                    {
                        _coefXresolution = (double)_abbyyOcrEngine.XResolution / model.XResolution;
                        _coefYResolution = (double)_abbyyOcrEngine.YResolution / model.YResolution;
                        recognitionManualMode = IsPageIdentified(numPageFr, model.Identifiers);
                        if (recognitionManualMode)
                        {
                            var newPage = new Page(numPageFr, true, model);
                            pageList.Add(newPage);
                        }
                    }
                    // When the current model misses, the other models are tried in order, and the
                    // first full match becomes the current model. A page that no model matches
                    // adds nothing and stays in the previous range.
                    if (model == null || !recognitionManualMode)
                    {
                        foreach (var modelToCompare in listModels)
                        {
                            _coefXresolution = (double)_abbyyOcrEngine.XResolution / modelToCompare.XResolution;
                            _coefYResolution = (double)_abbyyOcrEngine.YResolution / modelToCompare.YResolution;
                            // The current model is skipped here because it was just tested on this
                            // page.
                            if (model == null || modelToCompare.Id != model.Id)
                            {
                                if (IsPageIdentified(numPageFr, modelToCompare.Identifiers))
                                {
                                    var newPage = new Page(numPageFr, true, modelToCompare);
                                    model = modelToCompare;
                                    pageList.Add(newPage);
                                    break;
                                }
                            }
                        }
                    }
                }                
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
            return pageList;
        }

        /// <summary>
        /// True only when the search returns exactly one value. For a keyword, that value must
        /// equal the expression; for a regular expression, any single hit is enough. No result,
        /// several results or an exception all give false and are logged at info level.
        /// </summary>
        private bool GetIdentifierValue(string expression, int numPage, Zone zone, bool isRegEx)
        {
            bool ok = false;
            try
            {
                var result = LADSearchUtilities.SearchIdentifierValues(_abbyyOcrEngine, expression, zone, numPage);
                if (result != null)
                {
                    if (result.Length == 1)
                    {
                        ok = isRegEx || result.GetValue(0).Equals(expression);
                    }
                    else if (result.Length > 1)
                    {
                        LogFileManager.Info($"Plusieurs valeurs trouvées pour l'identificateur {expression}", GetType());
                    }
                }
                else
                {
                    LogFileManager.Info($"Identificateur {expression} non trouvé", GetType());
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Info($"Une erreur est survenue lors de la recherche de l'identificateur {expression}", GetType(), ex);
                ok = false;
            }

            return ok;
        }

        /// <summary>
        /// A page is identified only when every identifier matches. The loop stops at the first
        /// miss, so iRes counts the leading matches. An identifier with neither keyword nor regular
        /// expression, or with a search mode other than ByPage or ByZone, leaves ok false and fails
        /// the page.
        /// </summary>
        private bool IsPageIdentified(int numPage, List<Identifier> identifiers)
        {
            bool found;
            int iRes = 0;
            try
            {
                LogFileManager.Info($"================ Début IsPageIdentified pour page {numPage + 1} ===============", GetType());
                foreach (var identifier in identifiers)
                {
                    var ok = false;
                    switch (identifier.SearchMode)
                    {
                        case EnumModel.SearchMode.ByPage:
                            if (!string.IsNullOrEmpty(identifier.KeyWord))
                            {
                                ok = GetIdentifierValue(identifier.KeyWord, numPage, null, false);
                                LogFileManager.Info($"SearchMode.ByPage - Identificateur KeyWord : {identifier.KeyWord} - Page : {numPage + 1} - Trouvé : {ok}", GetType());
                            }
                            else if (!string.IsNullOrEmpty(identifier.RegEx))
                            {
                                ok = GetIdentifierValue(identifier.RegEx, numPage, null, true);
                                LogFileManager.Info($"SearchMode.ByPage - Identificateur RegEx : {identifier.RegEx} - Page : {numPage + 1} - Trouvé : {ok}", GetType());
                            }
                            break;
                        case EnumModel.SearchMode.ByZone:
                            // The search zone is passed through ZoneRecalculatedWithResolution
                            // with the ratios the caller set for this model.
                            var zone = identifier.SearchZone.ZoneRecalculatedWithResolution(_coefXresolution, _coefYResolution);
                            if (!string.IsNullOrEmpty(identifier.KeyWord))
                            {
                                ok = GetIdentifierValue(identifier.KeyWord, numPage, zone, false);
                                LogFileManager.Info($"SearchMode.ByZone - Identificateur KeyWord : {identifier.KeyWord} - Page : {numPage + 1} - Trouvé : {ok}", GetType());
                            }
                            else if (!string.IsNullOrEmpty(identifier.RegEx))
                            {
                                ok = GetIdentifierValue(identifier.RegEx, numPage, zone, true);
                                LogFileManager.Info($"SearchMode.ByZone - Identificateur RegEx : {identifier.RegEx} - Page : {numPage + 1} - Trouvé : {ok}", GetType());
                            }
                            break;
                    }
                    if (!ok)
                    {
                        break;
                    }
                    iRes++;
                }

                // With an empty identifier list this is 0 >= 0, so the page counts as identified
                // for that model.
                found = iRes >= identifiers.Count;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("Une erreur est survenue lors de la recherche des identificateurs", GetType(), ex);
                found = false;
            }
            if (found)
            {
                LogFileManager.Info($"Page {numPage + 1} identifiée", GetType());
            }
            else
            {
                LogFileManager.Info($"Page {numPage + 1} non identifiée", GetType());
            }
            LogFileManager.Info($"================ Fin IsPageIdentified pour page {numPage + 1} ===============", GetType());
            return found;
        }

        #endregion Public methods
    }
}
