/*
 * Wraps a recognition engine document so that callers can load an image file, run recognition, and
 * then query recognized text and character positions page by page. LoadDocument opens the file
 * into FrDocument and, outside processing mode, opens a second copy in _frDoc. GetOCROfDocument
 * recognizes one of the two and walks the text and table blocks of every page, collecting each
 * recognized paragraph as an OBSParagraph tagged with its zero-based page index. GetText,
 * GetTextFromZone and GetZoneForValue read only that shared Paragraphs list, so they find nothing
 * until GetOCROfDocument has run. ReleaseEngine closes both documents, drops the cached parameter
 * objects and releases the shared engine.
 */
using DRADEZA;
using OPI;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace ABBYYEngine
{
    public class ABBYYOCREngine : IOCREngine
    {

        #region Members 

        /// <summary>
        /// Second document loaded from the same file only when IsProcessingMode is false; in that
        /// mode this document, not FrDocument, is the one recognized, so FrDocument stays
        /// unprocessed.
        /// </summary>
        private FREngine.FRDocument _frDoc;
        private FREngine.PrepareImageMode _pim;
        private string _enabledLangs;
        private FREngine.DocumentProcessingParams _dpp;
        private FREngine.ObjectsExtractionParams _oep;
        private FREngine.SynthesisParamsForDocument _spp;
        private FREngine.RecognizerParams _rp;
        private FREngine.TextLanguage _tl;
        private FREngine.EmptyPageDetectionParams _epdp;
        private bool _isProcessingMode;
        /// <summary>
        /// Zero-based page indexes filled by LoadDocument; entries are appended rather than
        /// replaced, so a second LoadDocument on the same instance extends the list.
        /// </summary>
        private List<int> _lstNumPages = new List<int>();
        /// <summary>
        /// Recognized paragraphs in page, block and paragraph order; GetZoneForValue returns the
        /// first match in this order, so the order decides which occurrence is found.
        /// </summary>
        private List<OBSParagraph> _paragraphs = new List<OBSParagraph>();

        #endregion

        #region Properties 

        public List<int> LstNumPages { get => _lstNumPages; set => _lstNumPages = value; }
        public FREngine.FRDocument FrDocument { get; set; }
        /// <summary>
        /// Each parameter getter builds its object through AbbyyUtilities on first read and caches
        /// it; setting it to null, as ReleaseEngine does, makes the next read rebuild it.
        /// </summary>
        public FREngine.PrepareImageMode Pim { get => _pim ?? (_pim = AbbyyUtilities.SetPrepareImageMode()); set => _pim = value; }
        /// <summary>
        /// Derived from AppLang only when no value is cached, so AppLang must be set before the
        /// first read of EnabledLangs, Dpp, Rp or Tl, since all of them build from it.
        /// </summary>
        public string EnabledLangs { get => _enabledLangs ?? (_enabledLangs = AbbyyLanguageMap.GetOcrLanguagesFromAbbyy(AppLang)); set => _enabledLangs = value; }
        public FREngine.DocumentProcessingParams Dpp { get => _dpp ?? (_dpp = AbbyyUtilities.SetDocumentProcessingParams(EnabledLangs)); set => _dpp = value; }
        public FREngine.ObjectsExtractionParams Oep { get => _oep ?? (_oep = AbbyyUtilities.SetObjectsExtractionParams()); set => _oep = value; }
        public FREngine.SynthesisParamsForDocument Spp { get => _spp ?? (_spp = AbbyyUtilities.SetSynthesisParamsForDocument()); set => _spp = value; }
        public FREngine.RecognizerParams Rp { get => _rp ?? (_rp = AbbyyUtilities.SetRecognizerParams(EnabledLangs)); set => _rp = value; }
        public FREngine.TextLanguage Tl { get => _tl ?? (_tl = AbbyyUtilities.SetTextLanguage(EnabledLangs)); set => _tl = value; }
        public FREngine.EmptyPageDetectionParams Epdp { get => _epdp ?? (_epdp = AbbyyUtilities.SetEmptyPageDetectionParams()); set => _epdp = value; }
        public int XResolution { get; set; }
        public int YResolution { get; set; }
        public string AppLang { get; set; }
        /// <summary>
        /// When true, recognition runs on FrDocument itself and no second document is opened; it
        /// must be set before LoadDocument to have that effect.
        /// </summary>
        public bool IsProcessingMode { get => _isProcessingMode; set => _isProcessingMode = value; }
        public List<OBSParagraph> Paragraphs { get => _paragraphs; set => _paragraphs = value; }

        #endregion

        #region Constructor 

        #endregion

        #region Overrided Methods 
        public void ReleaseEngine()
        {
            try
            {
                Stopwatch stopwatch = Stopwatch.StartNew();

                // Clearing the cached parameters and the language list makes the next load rebuild
                // them from the preferences current at that time.
                Pim = null;
                Oep = null;
                Spp = null;
                Dpp = null;
                Tl = null;
                Rp = null;
                Epdp = null;
                EnabledLangs = null;
                if (FrDocument != null)
                {
                    FrDocument.Close();
                    FrDocument = null;
                }
                if (_frDoc != null)
                {
                    _frDoc.Close();
                    _frDoc = null;
                }
                // The paragraphs are disposed but left in the list; GetOCROfDocument clears the
                // list before its next run.
                if (Paragraphs != null)
                {
                    foreach (var p in Paragraphs)
                        p.Dispose();
                }

                // Drops the process-wide engine held by EngineLoader; the next EngineLoader.Engine
                // access loads a fresh one, so this affects every user of that engine.
                EngineLoader.Dispose();
                GC.SuppressFinalize(this);
                stopwatch.Stop();
                LogFileManager.Info($"ReleaseEngine Time taken: {stopwatch.Elapsed.TotalSeconds}s", GetType());
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
            finally
            {
                // Forces a collection and waits for finalizers so that released engine objects are
                // finalized before returning, whether or not the cleanup threw.
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }
        public object LoadDocument(string documentpath)
        {
            try
            {
                Stopwatch stopwatch = Stopwatch.StartNew();
                // The speed preference must parse as a boolean; otherwise bool.Parse throws, the
                // catch logs it and nothing is loaded, so the method returns whatever FrDocument
                // already held.
                if (bool.Parse(PreferencesManager.GetValueOfAttribute(OBSConst.TextExtractionSpeed)))
                    LoadProfile("TextExtraction_Speed");
                else
                    LoadProfile("TextExtraction_Accuracy");

                // The profile is applied to the engine before the documents are created and
                // filled.
                FrDocument = EngineLoader.Engine.CreateFRDocument();
                FrDocument.AddImageFile(documentpath, Pim, null);
                // Outside processing mode the same file is opened a second time into _frDoc, which
                // GetOCROfDocument recognizes instead of FrDocument.
                if (!IsProcessingMode)
                {
                    _frDoc = EngineLoader.Engine.CreateFRDocument();
                    _frDoc.AddImageFile(documentpath, Pim, null);
                }

                // For a three-page file this loop appends 0, 1 and 2.
                int firstPage = 0;
                int lastPage = FrDocument.Pages.Count;
                for (int i = firstPage; i < lastPage; i++)
                    LstNumPages.Add(i);

                // Resolution is read from the first page only; GetZoneForValue uses XResolution to
                // size the margin it adds to found zones. A file without pages throws here, and
                // the error is only logged.
                XResolution = FrDocument.Pages[0].ImageDocument.SourceImageXResolution;
                YResolution = FrDocument.Pages[0].ImageDocument.SourceImageYResolution;
                stopwatch.Stop();
                LogFileManager.Info($"LoadDocument Time taken: {stopwatch.Elapsed.TotalSeconds}s", GetType());
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
            // Returned even after a failure, so callers may receive null or a document that was
            // only partly set up.
            return FrDocument;
        }
        public void LoadProfile(string profileName)
        {
            EngineLoader.Engine.LoadPredefinedProfile(profileName);
        }
        public void GetOCROfDocument()
        {
            try
            {
                LogFileManager.Debug("VirtualMemorySize : " + Process.GetCurrentProcess().VirtualMemorySize64, typeof(ABBYYOCREngine));

                // Earlier results are disposed and cleared so that each run replaces Paragraphs
                // instead of extending it.
                if (Paragraphs != null)
                {
                    foreach (var p in Paragraphs)
                        p.Dispose();
                    Paragraphs.Clear();
                }
                // Outside processing mode only _frDoc is recognized; if it was never opened, no
                // recognition happens and Paragraphs stays empty.
                if (!IsProcessingMode)
                {
                    if (_frDoc != null)
                    {
                        ProcessFrDocument(_frDoc);

                    }
                }
                else
                {
                    ProcessFrDocument(FrDocument);
                }

            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);

            }
            finally
            {
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            LogFileManager.Debug("VirtualMemorySize : " + Process.GetCurrentProcess().VirtualMemorySize64, typeof(ABBYYOCREngine));


        }

        private void ProcessFrDocument(FREngine.FRDocument frDoc)
        {
            Stopwatch stopwatch = Stopwatch.StartNew();
            // Runs recognition with the cached processing parameters, which are built from
            // EnabledLangs on first use; page layouts are read only after this step.
            frDoc.Process(Dpp);
            stopwatch.Stop();
            LogFileManager.Info($"Process Time taken: {stopwatch.Elapsed.TotalSeconds}s", GetType());

            {
                stopwatch = Stopwatch.StartNew();
                LogFileManager.Debug("VirtualMemorySize : " + Process.GetCurrentProcess().VirtualMemorySize64, typeof(ABBYYOCREngine));

                // Every page of the document is walked, regardless of the contents of LstNumPages.
                int PageCount = frDoc.Pages.Count;
                for (int i = 0; i < PageCount; i++)
                    GetOCROfPage(frDoc, i);

                stopwatch.Stop();
                LogFileManager.Info($"GetOCROfDocument Time taken: {stopwatch.Elapsed.TotalSeconds}s", GetType());

            }
        }

        public void GetOCROfPage(FREngine.FRDocument frDoc, int numPage)
        {
            try
            {
                // A missing page or layout leaves blocks null, so the loop throws and the catch
                // logs it; any exception ends only this page, and paragraphs already added are
                // kept.
                var blocks = frDoc.Pages.Item(numPage)?.Layout?.Blocks;
                for (int i = 0; i < blocks.Count; i++)
                {
                    var block = blocks.Item(i);
                    // Only text and table blocks yield paragraphs; blocks of any other type are
                    // skipped.
                    switch (block.Type)
                    {
                        case FREngine.BlockTypeEnum.BT_Text:
                            ProcessText(block, numPage);
                            break;
                        case FREngine.BlockTypeEnum.BT_Table:
                            ProcessTable(block, numPage);
                            break;
                    }
                    block = null;
                }
                blocks = null;


            }
            catch (Exception ex)
            {

                LogFileManager.Error("", GetType(), ex);
            }
        }
        public string GetText(int numPage)
        {
            string Text = "";
            try
            {
                LogFileManager.Info("GetText", typeof(LADSearchUtilities));
                LogFileManager.Info($"numPage: {numPage}", typeof(LADSearchUtilities));

                // A numPage of -1 selects every page. Paragraphs "A" and "B" give "A", newline,
                // "B", newline, and no match gives an empty string.
                foreach (OBSParagraph p in numPage == -1 ? Paragraphs : Paragraphs.Where(p => p.NumPage == numPage).ToList())
                    Text += p.Text + Environment.NewLine;

                LogFileManager.Info($"Text of page {numPage} : {Text}", GetType());
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
            return Text;
        }
        public string GetTextFromZone(Zone zone, int offsetX, int offsetY, int numPage, List<Option> options = null)
        {
            string Text = "";
            try
            {
                LogFileManager.Info("GetTextFromZone", typeof(LADSearchUtilities));
                LogFileManager.Info($"numPage: {numPage}", typeof(LADSearchUtilities));
                List<OBSParagraph> paragraphsPg = numPage == -1 ? Paragraphs : Paragraphs.Where(p => p.NumPage == numPage).ToList();

                // The read-order option is honoured only when this preference parses as true; an
                // unparsable value counts as false, which forces left-to-right.
                if (!bool.TryParse(PreferencesManager.GetValueOfAttribute(OBSConst.PREF_OBS_ABBYY_ARABIC_LICENSE), out bool isAbby))
                    isAbby = false;

                // If the option is absent, readOrder is null and the code falls through to the
                // default branch.
                string readOrder = isAbby ? options?.FirstOrDefault(o => o.Name == IndexAPI.LadIndexTextReadOrder)?.Value : EnumModel.ReadOrder.LTR.ToString();

                foreach (OBSParagraph paragraph in paragraphsPg)
                {
                    // offsetX and offsetY are passed on to the paragraph's zone test; a paragraph
                    // with no characters inside the zone adds no line.
                    List<OBSCharacter> tmpChars = paragraph.GetOBSCharactersInZone(zone, offsetX, offsetY);
                    if (tmpChars.Any())

                    {
                        // RTL sorts characters by ascending X and TTB by descending X, and each
                        // joins them with OBSConst.LRM; any other order keeps the paragraph's own
                        // character order with no separator.
                        if (readOrder == EnumModel.ReadOrder.RTL.ToString())
                        {

                            Text += string.Join(OBSConst.LRM, tmpChars.OrderBy(c => c.Position.X).Select(c => c.Character).ToArray()) + Environment.NewLine;

                        }
                        else if (readOrder == EnumModel.ReadOrder.TTB.ToString())
                        {
                            Text += string.Join(OBSConst.LRM, tmpChars.OrderByDescending(c => c.Position.X).Select(c => c.Character).ToArray()) + Environment.NewLine;

                        }
                        else
                        {
                            Text += string.Join("", tmpChars.Select(c => c.Character).ToArray()) + Environment.NewLine;

                        }

                    }

                }


            }
            catch (Exception ex)
            {

                LogFileManager.Error("", GetType(), ex);
            }
            return Text;
        }

        /// <summary>
        /// page is -1 for all pages or a page index; on success it is overwritten with the page
        /// where the value was found, and otherwise it is left as passed.
        /// </summary>
        public Zone GetZoneForValue(SplittedDoc splittedDoc,string value, Zone searchZone, ref int page)
        {
            if (string.IsNullOrEmpty(value))
                return new Zone();

            Zone z = new Zone();
            try
            {
                LogFileManager.Info($"================ Début GetZone Value:{value} ===============", GetType());
                int currentPage = page;
                List<int> numPages = new List<int>();
                List<OBSParagraph> paragraphsPg = new List<OBSParagraph>();

                // With a split document, page -1 limits the search to that document's pages, while
                // a specific page ignores the split list.
                if (splittedDoc != null)
                {
                    for (int i = 0; i < splittedDoc.ListPages.Count; i++)
                    {
                        numPages.Add(splittedDoc.ListPages[i]);
                    }
             

                     paragraphsPg = page == -1 ? Paragraphs.Where(p => numPages.Contains(p.NumPage)).ToList() :
                        Paragraphs.Where(p => p.NumPage == currentPage).ToList();
                }
                else
                {
                     paragraphsPg = page == -1 ? Paragraphs : Paragraphs.Where(p => p.NumPage == currentPage).ToList();

                }
                foreach (OBSParagraph p in paragraphsPg)
                {
                    // A non-empty search zone restricts matching to the characters inside it, at
                    // zero offset, and only for paragraphs whose NumPage equals page exactly.
                    if (!Zone.IsNullOrEmpty(searchZone) && p.NumPage == page)
                        z = p.GetZoneForValue(value, p.GetOBSCharactersInZone(searchZone, 0, 0));
                    else if (Zone.IsNullOrEmpty(searchZone))
                    {
                        if ((page != -1 && p.NumPage == page) || page == -1)
                            z = p.GetZoneForValue(value);
                    }
                    // The first paragraph that yields a non-empty zone wins, following Paragraphs
                    // order.
                    if (!Zone.IsNullOrEmpty(z))
                    {
                        page = p.NumPage;
                        LogFileManager.Info($"zone found at page {page}", GetType());
                        break;
                    }

                }
                paragraphsPg = null;


            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
            // Only a found zone gets the margin computed from XResolution; an empty zone is
            // returned unchanged.
            return !Zone.IsNullOrEmpty(z) ? z.AddMargin(XResolution) : z;
        }






        #endregion

        #region Private Methods 
        /// <summary>
        /// Walks every cell of a table and handles each cell's block the same way GetOCROfPage
        /// handles page blocks, recursing into nested tables; cell text takes the page index of the
        /// enclosing table.
        /// </summary>
        private void ProcessTable(FREngine.IBlock Block, int numPage)
        {
            try
            {

                FREngine.ITableBlock tableBlock = Block.GetAsTableBlock();
                if (tableBlock != null)
                {
                    for (int i = 0; i < tableBlock.Cells.Count; i++)
                    {
                        var tableCell = tableBlock.Cells[i];
                        if (tableCell != null)
                        {
                            var block = tableCell.Block;
                            switch (block.Type)
                            {
                                case FREngine.BlockTypeEnum.BT_Text:
                                    ProcessText(block, numPage);
                                    break;
                                case FREngine.BlockTypeEnum.BT_Table:
                                    ProcessTable(block, numPage);
                                    break;
                            }
                            block = null;

                        }
                        tableCell = null;
                    }

                }
                tableBlock = null;

            }
            catch (Exception ex)
            {

                LogFileManager.Error("", GetType(), ex);

            }
        }
        /// <summary>
        /// Wraps each paragraph of a text block in an OBSParagraph carrying the page index and
        /// appends it, so Paragraphs keeps the reading order within the block.
        /// </summary>
        private void ProcessText(FREngine.IBlock block, int numPage)
        {
            try
            {
                // A failure here is only logged, and paragraphs appended before it remain in the
                // list.
                var paragraphs = block.GetAsTextBlock().Text.Paragraphs;
                for (int i = 0; i < paragraphs.Count; i++)
                {
                    var paragraph = paragraphs.Item(i);
                    Paragraphs.Add(new OBSParagraph(paragraph, numPage));
                    paragraph = null;
                }
                paragraphs = null;


            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }


        #endregion

    }
}
