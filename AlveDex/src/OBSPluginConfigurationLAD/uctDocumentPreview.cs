/*
 * Shows a document in two FineReader ActiveX viewers and lets the user view and draw the zones of
 * either an identifier model or an index model on its pages. A ComponentSynchronizer links the
 * page list and the image viewer to the FRDocument held by an ABBYYOCREngine. A BackgroundWorker
 * shows a wait screen, and its completion handler loads the file, runs OCR and closes that screen.
 * Other input arrives through the default MVVM Light Messenger: model objects choose the active
 * mode, a string picks a page, and NotificationMessage names start searches or drawing. Both modes
 * share _numPageOfKeyWord, a zero-based page index that searches write and drawing reads, so a
 * search must run before its zones are drawn.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using FREngine;
using FineReaderVisualComponents;
using AxFineReaderVisualComponents;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using ABBYYEngine;
using GalaSoft.MvvmLight.Messaging;
using DRADEZA;
using static DRADEZA.EnumModel;
using OPI;
using AlveDex;
using MessageBox = System.Windows.Forms.MessageBox;

namespace OBSPluginConfigurationLAD
{
    public class uctDocumentPreview : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Zero-based page index used for keyword and identifier zones, where -1 means no page is
        /// known yet. SearchIdentifier, SearchIndexKeyWordZone, the block-added handler and
        /// SetIndexModel write it, and the Draw methods and searches read it.
        /// </summary>
        int _numPageOfKeyWord = -1;
        /// <summary>
        /// Owns the FRDocument that both viewers display. Every search and drawing call goes
        /// through this instance, and it is released when the window handle is destroyed.
        /// </summary>
        readonly ABBYYOCREngine _abbyyOcrEngine = new ABBYYOCREngine();
        private IdentifierViewModel _identifierViewModel;
        private IndexModelVisibility _indexModelVisibility;
        /// <summary>
        /// Created once in InitAbbyyVisualsControls. Its DocumentViewer and ImageViewer are the OCX
        /// objects behind the two Ax controls, and its Document must be reassigned whenever the
        /// engine's FrDocument changes.
        /// </summary>
        private ComponentSynchronizer _synchronizer;
        /// <summary>
        /// Public field set by the hosting code. When it is null, OnLoad starts no load and the
        /// block-added handler skips its access-mode checks.
        /// </summary>
        public ModelConfigurationViewModel ModelConfigurationViewModel;
        private IdentifierModel _identifierModel;
        private IndexModel _indexModel;

        private System.ComponentModel.IContainer components = null;
        public AxFineReaderVisualComponents.AxImageViewer axImageViewer;
        private AxFineReaderVisualComponents.AxDocumentViewer axDocumentViewer;
        private System.ComponentModel.BackgroundWorker loadModelBackgroundWorker;

        /// <summary>
        /// The order matters: InitializeComponent creates the Ax controls whose OCX objects
        /// InitAbbyyVisualsControls wraps, and messages are registered only once the synchronizer
        /// exists.
        /// </summary>
        public uctDocumentPreview()
        {
            InitializeComponent();
            InitAbbyyVisualsControls();
            RegisterNotificationMessages();
        }

        protected override void OnLoad(EventArgs e)
        {
            try
            {
                OPI.LogFileManager.Info("OnLoad Viewer method ", this.GetType());
                if (_synchronizer != null)
                {
                    // The load is started only when no document is loaded yet and a configuration
                    // view model is available to supply the path.
                    if (_abbyyOcrEngine.FrDocument == null && this.ModelConfigurationViewModel != null)
                    {
                        loadModelBackgroundWorker.RunWorkerAsync();
                    }
                    // The background load has not finished here, so this assigns the current
                    // document, possibly null, and LoadDocument assigns it again once loading
                    // completes.
                    _synchronizer.Document = _abbyyOcrEngine.FrDocument;
                }
                base.OnLoad(e);
            }
            catch (Exception exception)
            {
                OPI.LogFileManager.Error("", this.GetType(),exception);
            }
        }




        protected override void OnHandleDestroyed(EventArgs e)
        {
            try
            {
                // Releases the engine before the base handler runs. If the release throws, the
                // error is logged and the base handler is skipped.
                _abbyyOcrEngine.ReleaseEngine();
                base.OnHandleDestroyed(e);
            }
            catch (Exception exception)
            {
                OPI.LogFileManager.Error("", this.GetType(), exception);
            }
            finally
            {
                // Runs even when the release fails. It forces a collection and waits for
                // finalizers so that unreferenced COM wrappers are finalized now.
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }

        }



        public IdentifierModel IdentifierModel
        {
            get { return _identifierModel; }
            set
            {
                if (_identifierModel == value) return;
                _identifierModel = value;
                this.OnPropertyChanged("IdentifierModel");
            }
        }

        public IndexModel IndexModel

        {
            get { return _indexModel; }
            set
            {
                if (_indexModel == value) return;
                _indexModel = value;
                this.OnPropertyChanged("IndexModel");
                // SearchZone is raised as well so that bindings on that name refresh whenever the
                // index model is replaced.
                this.OnPropertyChanged("SearchZone");
            }
        }
      
        #region Abbyy Visuals controls management

        /// <summary>
        /// init axImageViwer
        /// positionner le axDocumentViewer à l'arrière plan pour pouvoir créer les zones dessus
        /// </summary>
        private void InitAbbyyVisualsControls()
        {
            try
            {
                // Brings the image viewer to the front so that zones can be drawn on it while the
                // document viewer stays behind.
                axImageViewer.BringToFront();
                // Casting GetOcx() gives the underlying FineReader objects. Each Ax control
                // exposes one, and the synchronizer keeps the page list and the image viewer on
                // the same page.
                _synchronizer = new ComponentSynchronizerClass
                {
                    DocumentViewer = (FineReaderVisualComponents.DocumentViewer)axDocumentViewer.GetOcx(),
                    ImageViewer = (FineReaderVisualComponents.ImageViewer)axImageViewer.GetOcx()
                };
                _synchronizer.Document = _abbyyOcrEngine.FrDocument;
            }
            catch (Exception exception)
            {
                OPI.LogFileManager.Error("", this.GetType(), exception);
            }
        }

        #endregion

        #region Evenements

        /// <summary>
        /// Init identifierModel from Messenger
        /// </summary>
        private void SetIdentifierModel(IdentifierModel identifierModel)
        {
            // Identifier mode works on the first page: the identifier search and its search zone
            // both use page 0, so the shared page index is reset to 0.
            this.IdentifierModel = identifierModel;
            _numPageOfKeyWord = 0;
            // Clearing the index model goes through the setter, so both modes are never active
            // together and listeners see the change.
            IndexModel = null;
        }

        /// <summary>
        /// Init indexModel from Messenger
        /// </summary>
        private void SetIndexModel(IndexModel indexModel)
        {
            this.IndexModel = indexModel;
            // Clearing the identifier model here is the counterpart of the index reset in
            // SetIdentifierModel.
            IdentifierModel = null;
            if (this.IndexModel !=null)
            {
                // Builds a new list of one-based page labels. For example, a three-page document
                // gives "1", "2", "3". _synchronizer.Document must be set, because its Pages are
                // read without a null check.
                this.IndexModel.NumPages = new System.Collections.ObjectModel.ObservableCollection<string>();
                for (int i = 0; i < _synchronizer.Document.Pages.Count; i++)
                {
                    this.IndexModel.NumPages.Add((i + 1).ToString());
                }
                if (String.IsNullOrEmpty(this.IndexModel.ResultPage))
                {
                    _numPageOfKeyWord = -1;
                }
                else
                {
                    // ResultPage is taken as a zero-based page index here, as in DrawIndexZones.
                    // An empty value gives -1, which stops keyword zones from being drawn.
                    _numPageOfKeyWord = int.Parse(this.IndexModel.ResultPage);
                }
            }
        }


        /// <summary>
        /// Pour positionner la page sélectionnée
        /// </summary>
        /// <param name="selectedPage">page sélectionnée</param>
        private void SetActivePage(string selectedPage)
        {
            // Receives every string sent on the default Messenger and treats it as a one-based
            // page number. The guards skip empty input and documents that are missing or have no
            // pages.
            if (string.IsNullOrEmpty(selectedPage)) return;
            if (_abbyyOcrEngine.FrDocument == null) return;
            if (_abbyyOcrEngine.FrDocument.Pages.Count == 0) return;
            // A number larger than the page count leaves the page unchanged. For example, "2" on a
            // three-page document activates Pages[1], while "5" does nothing. A non-numeric string
            // makes int.Parse throw a FormatException, and this method does not catch it.
            if (_abbyyOcrEngine.FrDocument.Pages.Count >= int.Parse(selectedPage))
                _synchronizer.DocumentViewer.ActivePage = _abbyyOcrEngine.FrDocument.Pages[int.Parse(selectedPage) - 1];
        }

        #endregion

        #region AbbyyEngine Methods

        /// <summary>
        /// Charger le document à traiter dans le contrôle ABBYY
        /// </summary>
        /// <param name="filePath">chemin du fichier</param>
        private void LoadDocument(string filePath)
        {
            try
            {
                // The file is loaded only when a configured model is selected. Otherwise the
                // previously loaded document, if any, is shown and processed again.
                if (ModelConfigurationViewModel.SelectedConfiguredModel != null)
                {
                    Object loadedDocument = _abbyyOcrEngine.LoadDocument(filePath);
                    if (loadedDocument != null)
                    {
                        _abbyyOcrEngine.FrDocument = (FRDocument)loadedDocument;
                        // The engine's resolutions are copied into the current model after each
                        // successful load.
                        ModelConfigurationViewModel.CurrentModel.XResolution = _abbyyOcrEngine.XResolution;
                        ModelConfigurationViewModel.CurrentModel.YResolution = _abbyyOcrEngine.YResolution;
                    }
                }
                // The synchronizer must get the new FRDocument, or the viewers keep showing the
                // old one.
                _synchronizer.Document = _abbyyOcrEngine.FrDocument;
                
                // Resets rotation and zoom to actual size before OCR runs. Both commands run on
                // the image viewer that the synchronizer holds.
                _synchronizer.ImageViewer.Commands.DoCommand(MenuItemEnum.MI_ROTATEZERO, false);
                _synchronizer.ImageViewer.Commands.DoCommand(MenuItemEnum.MI_ACTUAL_SIZE, false);
                _abbyyOcrEngine.GetOCROfDocument();
                // Closes the wait screen that was opened in DoWork. An exception before this line
                // skips the call, so the catch below closes the screen on that path.
                frmWait.CloseForm();
            }
            catch (Exception exception)
            {
                OPI.LogFileManager.Error("",this.GetType(), exception);
                // This is the failure path that closes the wait screen opened in DoWork, so the
                // screen is not left open after an error.
                frmWait.CloseForm();
            }
            
            
        }

        /// <summary>
        /// Fermer le document loadé
        /// </summary>
        private void UnloadDocument()
        {
            // The document is closed, but the engine keeps the reference, so FrDocument stays
            // non-null afterwards.
            if (_abbyyOcrEngine.FrDocument != null)
                _abbyyOcrEngine.FrDocument.Close();
        }

        #endregion

        #region Index region vizualisation

        /// <summary>
        /// Draw index zones
        /// </summary>
        private void DrawIndexZones()
        {
            try
            {
                // All existing zones are deleted first, so each call redraws the index zones from
                // scratch.
                if (IndexModel == null)return;
                ///Delete all zones if exist
                AbbyyVisualUtilities.DeleteAllZones(this._abbyyOcrEngine.FrDocument);

                // The value page comes from ResultPage as a zero-based index. If it is empty, it
                // stays -1 and no value page is shown.
                int numPageOfValue = -1;
                if (!string.IsNullOrEmpty(IndexModel.ResultPage))
                {
                    numPageOfValue = int.Parse(IndexModel.ResultPage);
                }
                
                //display correct page 
                if (numPageOfValue >= 0)
                {
                    // A known value page is activated first. When the keyword page is known, the
                    // block below replaces it, so the keyword page wins.
                    _synchronizer.DocumentViewer.ActivePage =
                        _abbyyOcrEngine.FrDocument.Pages[numPageOfValue];
                }
                if (_numPageOfKeyWord >= 0)
                {
                    _synchronizer.DocumentViewer.ActivePage =
                        _abbyyOcrEngine.FrDocument.Pages[_numPageOfKeyWord];
                    DrawKeyWordSearchZone();
                    DrawKeyWordZone();
                    DrawCalculatedZone();
                }
                // The value zone is drawn only for models without a keyword and with a known
                // result page. For example, ResultPage "2" with an empty KeyWord draws the value
                // zone on Pages[2].
                if (numPageOfValue >= 0 && string.IsNullOrEmpty(IndexModel.KeyWord))
                {
                    DrawValueZone();
                }
              
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(),ex);
            }
        }

        /// <summary>
        /// Afficher la zone de recherche de mot clé dans le document
        /// </summary>
        private void DrawKeyWordSearchZone()
        {
            try
            {
                // The keyword search zone is a region on the page only in PageExtentPercent mode,
                // so other modes draw nothing here.
                if (this.IndexModel.SearchMode.Equals(SearchMode.PageExtentPercent))
                {
                    AbbyyVisualUtilities.DrawZone(this.IndexModel.KeyWordSearchZone,
                        _numPageOfKeyWord, IndexAPI.IndexSearchKeyWordBlockColor, _abbyyOcrEngine.FrDocument);
                    // Invalidate(true) repaints the image viewer and its child controls so that
                    // the new block becomes visible.
                    axImageViewer.Invalidate(true);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("Une erreur est survenue lors de la visualisation de la zone de recherche du mot clé",this.GetType(), ex);
            }
        }

        /// <summary>
        /// Afficher la zone de mot clé dans le document
        /// </summary>
        private void DrawKeyWordZone()
        {
            try
            {
                AbbyyVisualUtilities.DrawZone(this.IndexModel.KeyWordZone, _numPageOfKeyWord,
                    IndexAPI.IndexKeyWordBlockColor, _abbyyOcrEngine.FrDocument);
                axImageViewer.Invalidate(true);

            }
            catch (Exception ex)
            {
                LogFileManager.Error("Une erreur est survenue lors de la visualisation de la zone du mot clé",this.GetType(), ex);
            }
        }

        /// <summary>
        /// Afficher la zone calculée en fonction de la zone du mot clé dans le document
        /// </summary>
        private void DrawCalculatedZone()
        {
            try
            {
                AbbyyVisualUtilities.DrawZone(this.IndexModel.CalculatedZone, _numPageOfKeyWord,
                    IndexAPI.IndexSearchBlockColor, this._abbyyOcrEngine.FrDocument);
                axImageViewer.Invalidate(true);


            }
            catch (Exception ex)
            {
                LogFileManager.Error("Une erreur est survenue lors de la visualisation de la zone calculée par rapport au mot clé",this.GetType(), ex);
            }
        }

        /// <summary>
        /// Afficher la zone de la valeur
        /// </summary>
        private void DrawValueZone()
        {
            try
            {
                if (!string.IsNullOrEmpty(IndexModel.ResultPage))
                {
                    AbbyyVisualUtilities.DrawZone(this.IndexModel.ResultZone, int.Parse(IndexModel.ResultPage),
                        IndexAPI.IndexValueBlockColor, this._abbyyOcrEngine.FrDocument);
                    axImageViewer.Invalidate(true);

                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("Une erreur est survenue lors de la visualisation de la zone du mot clé",this.GetType(), ex);
            }
        }

        #endregion

        #region Identifier region vizualisation

        /// <summary>
        /// Draw identifier zones
        /// </summary>
        private void DrawIdentifierZones()
        {
            try
            {
                if (IdentifierModel == null)return;
                ///Delete all zones if exist
                AbbyyVisualUtilities.DeleteAllZones(this._abbyyOcrEngine.FrDocument);
                DrawSearchZone();
                DrawResultZone();
                SetActivePage("1");

            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(),ex);
            }
        }

        /// <summary>
        /// Afficher la zone de recherche de l'identifiant dans le document
        /// </summary>
        private void DrawSearchZone()
        {
            try
            {
                if (IdentifierModel.SearchMode == SearchMode.PageExtentPercent)
                {
                    // The identifier search zone is always drawn on page 0, which matches the page
                    // the identifier search uses.
                    AbbyyVisualUtilities.DrawZone(IdentifierModel.SearchZone, 0,
                        IndexAPI.IdentifierSearchBlockColor, this._abbyyOcrEngine.FrDocument);
                    axImageViewer.Invalidate(true);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("",this.GetType(), ex);
            }
        }

        /// <summary>
        /// Afficher la zone de résultat trouvée dans le document
        /// </summary>
        private void DrawResultZone()
        {
            try
            {
                // The result zone is drawn on the page index that the last identifier search or
                // block-added event stored.
                AbbyyVisualUtilities.DrawZone(IdentifierModel.ResultZone, _numPageOfKeyWord,
                    IndexAPI.IdentifierResultBlockColor, this._abbyyOcrEngine.FrDocument);
                axImageViewer.Invalidate(true);

            }
            catch (Exception ex)
            {
                LogFileManager.Error("",this.GetType(), ex);
            }

        }

        /// <summary>
        /// Search identifier in zone if exist
        /// </summary>
        private void SearchIdentifier()
        {
            try
            {
                // The old result is cleared first, so every early return leaves an empty result
                // zone.
                this.IdentifierModel.ResultZone = new Zone();
                // Expert mode searches with Regex, and normal mode searches with Value. Nothing is
                // searched when the criterion for the current mode is empty.
                if ((!IdentifierModel.IsExpertMode && string.IsNullOrEmpty(this.IdentifierModel.Value)) || (IdentifierModel.IsExpertMode && string.IsNullOrEmpty(this.IdentifierModel.Regex)))
                {
                    return;
                }
                // In PageExtentPercent mode a search zone must be drawn first. Without one, the
                // loader is hidden and a warning is shown.
                if (IdentifierModel.SearchMode.Equals(SearchMode.PageExtentPercent) &&
                    Zone.IsNullOrEmpty(this.IdentifierModel.SearchZone))
                {
                    UpdateIdentifierUI();
                    MessageBox.Show(I18n._("AlveDex.uctDocumentPreview.drawZone.msg"),
                        I18n._("frmMain.msg.Information"),
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // Searches page 0, limited to SearchZone only in PageExtentPercent mode. In other
                // modes null is passed, so the whole page is searched.
                var values = LADSearchUtilities.SearchIdentifierValues(this._abbyyOcrEngine, IdentifierModel.IsExpertMode ? IdentifierModel.Regex : IdentifierModel.Value,
                    IdentifierModel.SearchMode.Equals(SearchMode.PageExtentPercent) && this.IdentifierModel.SearchZone != null ? this.IdentifierModel.SearchZone : null, 0);
                if (values != null)
                {
                    // More than one match is rejected because the identifier must be unique. Only
                    // the search zone is redrawn, so no result zone is shown.
                    if (values.Length > 1)
                    {
                        AbbyyVisualUtilities.DeleteAllZones(_abbyyOcrEngine.FrDocument);
                        DrawSearchZone();
                        UpdateIdentifierUI();
                        MessageBox.Show(I18n._("AlveDex.uctDocumentPreview.uniqueIdentifier.msg"),
                            I18n._("frmMain.msg.Information"),
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                    // With exactly one match, its zone is located and _numPageOfKeyWord is passed
                    // by ref, so this call may change the page used later by DrawResultZone. With
                    // no match, the result stays empty.
                    if (values.Length == 1)
                    {
                        this.IdentifierModel.ResultZone = this._abbyyOcrEngine.GetZoneForValue(null, IdentifierModel.IsExpertMode ? values.GetValue(0).ToString() : IdentifierModel.Value,
                            IdentifierModel.SearchZone, 
                            ref _numPageOfKeyWord);
                        // In expert mode the matched text replaces Value, so the model then holds
                        // the concrete value the regex found.
                        if (IdentifierModel.IsExpertMode) IdentifierModel.Value = values.GetValue(0).ToString();

                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("Exception when searching identifier zone ",this.GetType(), ex);
            }
        }

        #endregion

        #region Index KeyWord Zone

        /// <summary>
        /// Search index KeyWord Zone
        /// </summary>
        private void SearchIndexKeyWordZone()
        {
            try
            {
                // The keyword page is chosen before searching. SelectedPage is one-based, so "3"
                // gives index 2.
                if (IndexModel.SearchMode.Equals(SearchMode.PageExtentPercent))
                {
                    // Without a selected page, PageExtentPercent mode uses the page currently
                    // shown in the viewer.
                    _numPageOfKeyWord = !string.IsNullOrEmpty(IndexModel.SelectedPage)
                        ? int.Parse(IndexModel.SelectedPage)-1:  _abbyyOcrEngine.FrDocument.Pages.IndexOf(_synchronizer.DocumentViewer.ActivePage);

                }
                else
                {
                    // In other search modes, an empty SelectedPage gives -1, meaning no specific
                    // page.
                    _numPageOfKeyWord = !string.IsNullOrEmpty(IndexModel.SelectedPage)
                        ? int.Parse(IndexModel.SelectedPage) - 1 : int.Parse("-1");
                }
                // The page index is passed by ref, so the keyword search may update the shared
                // page used by later draws.
                IndexModel.KeyWordZone = _abbyyOcrEngine.GetZoneForValue(null, IndexModel.ConvertIndexModelToIndexLad().KeyWord,
                    IndexModel.ConvertIndexModelToIndexLad().KeyWordSearchZone, ref _numPageOfKeyWord);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("",this.GetType(),ex);
            }
        }

        #endregion

        #region Index Calculate Search Zone

        /// <summary>
        /// Search index Calculate Searcher Zone
        /// </summary>
        private void SearchCalculatedZone()
        {
            try
            {
               
                // Computes the calculated zone from the keyword page found earlier, so
                // SearchIndexKeyWordZone should run first.
                this.IndexModel.CalculatedZone = AbbyyVisualUtilities.CalculateSearchZone(
                    ConvertIndexModelToIndexLad(IndexModel),
                    this._abbyyOcrEngine, _numPageOfKeyWord);

                // The LAD copy is built after CalculatedZone is set above, so the validation below
                // works on the new value.
                var index = this.IndexModel.ConvertIndexModelToIndexLad();
                // Validation and the copy-back of zones apply only to keyword-relative models.
                // Other modes keep only the computed zone.
                if(this.IndexModel.KeyWordMode != KeyWordMode.KeyWordRelative) return;
                if (!AbbyyVisualUtilities.ValidateCalculateSearchZone(index, this._abbyyOcrEngine, _numPageOfKeyWord, true))
                {
                    // A failed validation clears the keyword zone but still takes the calculated
                    // zone from the validated copy.
                    this.IndexModel.KeyWordZone = new Zone();
                    this.IndexModel.CalculatedZone = index.CalculatedZone;
                }
                else
                {
                    // After validation succeeds, the calculated zone, search zone and keyword zone
                    // are all taken from the validated LAD object.
                    this.IndexModel.CalculatedZone = index.CalculatedZone;
                    this.IndexModel.SearchZone = index.SearchZone;
                    this.IndexModel.KeyWordZone = index.KeyWordZone;
                }

            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(),ex);
            }
        }

        #endregion
        #region Get Index Values

        /// <summary>
        /// search index values
        /// </summary>
        private void SearchIndexValues()
        {
            try
            {
                // GetIndexValues fills Results on the LAD copy, and the results are then copied
                // into the model below.
                var indexLad = this.IndexModel.ConvertIndexModelToIndexLad();
                LADSearchUtilities.GetIndexValues(indexLad, this._abbyyOcrEngine, _numPageOfKeyWord);
                // The existing collection is cleared and refilled rather than replaced, so
                // anything bound to that same collection instance sees the update.
                this.IndexModel.Results.Clear();
                foreach (var result in indexLad.Results)
                {
                    this.IndexModel.Results.Add(result);
                }
                // The first result becomes Value, and its page becomes ResultPage.
                if (indexLad.Results.Any())
                {
                    this.IndexModel.ResultPage = indexLad.NumResultPage;
                    this.IndexModel.Value = indexLad.Results[0];
                }
                else
                {
                    // With no results, Value is cleared but ResultPage keeps its previous content.
                    this.IndexModel.Value = null;
                }

            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(),ex);
            }
        }

        /// <summary>
        /// Search index result zone
        /// </summary>
        private void SearchIndexResultZone()
        {
            if (this.IndexModel != null)
            {
                try
                {
                    // An empty Value means there is nothing to locate, so the result zone is reset
                    // instead.
                    if (!string.IsNullOrEmpty(IndexModel.Value))
                    {
                        int numPage = -1;
                        // A missing ResultPage gives -1. This number goes to GetZoneForValue by
                        // ref, and the page it holds afterwards is written back to ResultPage.
                        if (!string.IsNullOrEmpty(this.IndexModel.ResultPage))
                        {
                            numPage = int.Parse(this.IndexModel.ResultPage);
                        }

                        // Page mode searches within CalculatedZone. PageExtentPercent mode falls
                        // back to KeyWordSearchZone when no calculated zone exists, and any other
                        // mode leaves ResultZone unchanged.
                        if (this.IndexModel.SearchMode.Equals(SearchMode.Page))
                        {
                            this.IndexModel.ResultZone = this._abbyyOcrEngine.GetZoneForValue(null,
                                IndexModel.Value, this.IndexModel.CalculatedZone, ref numPage);
                        }
                        else if (this.IndexModel.SearchMode.Equals(SearchMode.PageExtentPercent))
                        {
                            this.IndexModel.ResultZone = !Zone.IsNullOrEmpty(this.IndexModel.CalculatedZone) ? this._abbyyOcrEngine.GetZoneForValue(null,
                                IndexModel.Value, this.IndexModel.CalculatedZone, ref numPage) : this._abbyyOcrEngine.GetZoneForValue(null,
                                                               IndexModel.Value, this.IndexModel.KeyWordSearchZone, ref numPage);
                        }
                        // ResultPage is rewritten in every mode, including -1 when no page was
                        // known and the lookup did not change it.
                        this.IndexModel.ResultPage = numPage.ToString();
                    }
                    else
                    {
                        this.IndexModel.ResultZone = new Zone();
                    }


                }
                catch (Exception ex)
                {
                    LogFileManager.Error("", null,ex);
                    // A failure leaves an empty result zone so that DrawValueZone draws nothing
                    // stale.
                    this.IndexModel.ResultZone = new Zone();
                }
            }
        }


        #endregion

        /// <summary>
        /// Delete all configurations if exists
        /// </summary>
        private void InitConfiguration()
        {
            // Resets the search results and all three derived zones, but not KeyWordSearchZone.
            // The block-added handler sets that zone just before calling this method.
            this.IndexModel.Results.Clear();
            this.IndexModel.ResultZone = new Zone();
            this.IndexModel.KeyWordZone = new Zone();
            this.IndexModel.CalculatedZone = new Zone();
        }

        #region Register Notification Messenger
        /// <summary>
        /// Register Notification Messenger
        /// </summary>
        private void RegisterNotificationMessages()
        {
            try
            {
                // The message type selects the handler: model objects switch the mode, and
                // IdentifierViewModel and IndexModelVisibility are only stored.
                Messenger.Default.Register<IdentifierModel>(this, this.SetIdentifierModel);
                Messenger.Default.Register<IndexModel>(this, this.SetIndexModel);
                // Every string sent on the default Messenger is treated as a page number by
                // SetActivePage.
                Messenger.Default.Register<string>(this, this.SetActivePage);
                Messenger.Default.Register<IdentifierViewModel>(this, this.SetIdentifierViewModel);
                Messenger.Default.Register<IndexModelVisibility>(this, this.SetIndexModelVisibiliy);
                // Commands are dispatched by notification text, and any unknown text is ignored.
                // Searches and drawing are separate messages, so senders must send a search before
                // the matching draw.
                Messenger.Default.Register<NotificationMessage>(this, (message) =>
                {
                    switch (message.Notification)
                    {

                        case "LoadDocument":
                            // BackgroundWorker.RunWorkerAsync throws InvalidOperationException if
                            // a load is still running. The registration's catch does not cover
                            // this, because the exception is thrown later inside the handler.
                            loadModelBackgroundWorker.RunWorkerAsync();
                            break;
                        case "UnloadDocument":
                            this.UnloadDocument();
                            break;

                        case "DrawSearchZone":
                            this.DrawSearchZone();
                            break;
                        case "DrawIdentifierZones":
                            this.DrawIdentifierZones();
                            break;
                        case "DrawKeyWordSearchZone":
                            this.DrawKeyWordSearchZone();
                            break;
                        case "DrawKeyWordZone":
                            this.DrawKeyWordZone();
                            break;
                        case "DrawIndexZones":
                            this.DrawIndexZones();
                            break;
                        case "DeleteAllZones":
                            // Clears every zone on the document without touching either model.
                            AbbyyVisualUtilities.DeleteAllZones(_abbyyOcrEngine.FrDocument);
                            break;


                        case "SearchIdentifierZone":
                            this.SearchIdentifier();
                            break;
                        case "CalculateSearchZone":
                            this.SearchCalculatedZone();
                            break;
                        case "SearchKeyWordZone":
                            this.SearchIndexKeyWordZone();
                            break;
                        case "SearchIndexValues":
                            this.SearchIndexValues();
                            break;
                        case "SearchIndexResultZone":
                            this.SearchIndexResultZone();
                            break;
                        case "InitConfiguration":
                            this.InitConfiguration();
                            break;

                    }
                });
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(),ex);
            }
        }

        #endregion


        private void SetIdentifierViewModel(IdentifierViewModel identifierViewModel)
        {
            _identifierViewModel = identifierViewModel;
        }

        private void SetIndexModelVisibiliy(IndexModelVisibility indexModelVisibility)
        {
            _indexModelVisibility = indexModelVisibility;
        }

        #region AbbyyDocumentEvents

        /// <summary>
        /// Event blockAdded; draw zone according to active model(identifier or index) 
        /// </summary>
        /// <param name="e"> block index</param>
        private void axImageViewer_OnBlockAdded(object sender, AxFineReaderVisualComponents.DIImageViewerEvents_OnBlockAddedEvent e)
        {
            try
            {
                if (this.ModelConfigurationViewModel != null)
                {
                    // In Lpr access mode, user drawing is refused: blocks on the active page are
                    // removed, the model zones are redrawn and a message is shown.
                    if (this.ModelConfigurationViewModel.AccessMode.Equals(AccessMode.Lpr))
                    {
                        this.axDocumentViewer.ActivePage.Layout.VisualBlocks.DeleteAll();
                        if (this.IdentifierModel != null)
                        {
                            this.DrawIdentifierZones();

                        }
                        if (this.IndexModel != null)
                        {
                            this.DrawIndexZones();
                        }

                        MessageBox.Show(
                            I18n._("AlveDex.uctDocumentPreview.cantDrawZone.msg"),
                            I18n._("frmMain.msg.Information"),
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                        return;
                    }
                    // In View mode, drawing is also refused when the active model uses Page search
                    // mode, because that mode has no zone on the page.
                    if (this.ModelConfigurationViewModel.AccessMode.Equals(AccessMode.View) && this.IdentifierModel != null && this.IdentifierModel.SearchMode.Equals(SearchMode.Page)
                        || this.ModelConfigurationViewModel.AccessMode.Equals(AccessMode.View) && this.IndexModel != null && this.IndexModel.SearchMode.Equals(SearchMode.Page))
                    {
                        this.axDocumentViewer.ActivePage.Layout.VisualBlocks.DeleteAll();
                        if (this.IdentifierModel != null)
                        {
                            this.DrawIdentifierZones();

                        }
                        if (this.IndexModel != null)
                        {
                            this.DrawIndexZones();
                        }

                        MessageBox.Show(
                            I18n._("AlveDex.uctDocumentPreview.cantDrawZoneOnSearchPageMode.msg"),
                            I18n._("frmMain.msg.Information"),
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                        return;
                    }
                    // A View-mode identifier in PageExtentPercent mode can only be drawn on the
                    // first page. A block drawn on a later page is removed.
                    if (this.ModelConfigurationViewModel.AccessMode.Equals(AccessMode.View) && this.IdentifierModel != null &&
                        (this.IdentifierModel.SearchMode.Equals(SearchMode.PageExtentPercent) &&
                         this._abbyyOcrEngine.FrDocument.Pages.IndexOf(_synchronizer.DocumentViewer.ActivePage) > 0))
                    {
                        this.axDocumentViewer.ActivePage.Layout.VisualBlocks.DeleteAll();
                        this.DrawIdentifierZones();

                        MessageBox.Show(
                            I18n._("AlveDex.uctDocumentPreview.cantAddIdentifier.msg"),
                            I18n._("frmMain.msg.Information"),
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                        return;
                    }


                }

                // The checks above are skipped when there is no configuration view model. Without
                // an active page, the block cannot be read.
                if(this.axDocumentViewer.ActivePage == null)return;
                if (this.IdentifierModel != null)
                {
                    var block = this.axDocumentViewer.ActivePage.Layout.VisualBlocks[e.blockIndex];
                    block.set_UserProperty("VisualComponents.BlockDescription", "");
                    // The identifier search zone is taken from the block only on page 0. On other
                    // pages only the result zone is cleared.
                    if (this._abbyyOcrEngine.FrDocument.Pages.IndexOf(_synchronizer.DocumentViewer.ActivePage) == 0)
                    {
                        this.IdentifierModel.SearchZone = new Zone(block.Region.BoundingRectangle.Left, block.Region.BoundingRectangle.Top, block.Region.BoundingRectangle.Width, block.Region.BoundingRectangle.Height);
                        _numPageOfKeyWord = 0;
                    }
                    this.IdentifierModel.ResultZone = new Zone();
                }
                if (this.IndexModel != null)
                {
                    var block = this.axDocumentViewer.ActivePage.Layout.VisualBlocks[e.blockIndex];
                    block.set_UserProperty("VisualComponents.BlockDescription", "");
                    // The block's bounding rectangle becomes the keyword search zone, and
                    // InitConfiguration then clears results and zones derived from the previous
                    // rectangle.
                    this.IndexModel.KeyWordSearchZone = new Zone(block.Region.BoundingRectangle.Left, block.Region.BoundingRectangle.Top, block.Region.BoundingRectangle.Width, block.Region.BoundingRectangle.Height);
                    this.InitConfiguration();
                    // The keyword page becomes the current page, and its one-based number is sent
                    // to ZoneConfigurationViewModel recipients.
                    _numPageOfKeyWord = _abbyyOcrEngine.FrDocument.Pages.IndexOf(_synchronizer.DocumentViewer.ActivePage);
                    Messenger.Default.Send<int, ZoneConfigurationViewModel>(_numPageOfKeyWord + 1);
                }
               
                //Delete all zone except current zone;
                int i= 0;
                int blockIndex = e.blockIndex;
                // Deletes the other blocks and decrements the kept block's index after each
                // deletion. For example, with four blocks A, B, C, D and index 1: A is deleted and
                // the index becomes 0, i moves past B, and C and D are deleted at position 1,
                // leaving only B.
                while (i< this.axDocumentViewer.ActivePage.Layout.VisualBlocks.Count )
                {
                    if(i != blockIndex)
                    {
                        this.axDocumentViewer.ActivePage.Layout.VisualBlocks.DeleteAt(i);
                        blockIndex--;
                    }
                    else
                    {
                        i++;
                    }
                }


            }
            catch (Exception ex)
            {
                LogFileManager.Error("",this.GetType(), ex);
            }
        }

        /// <summary>
        /// Event ActivePageChangedEvent; set selectedPage
        /// </summary>
        private void axDocumentViewer_OnActivePageChanged(object sender, AxFineReaderVisualComponents.DIDocumentViewerEvents_OnActivePageChangedEvent e)
        {
            try
            {
                if (e.page == null) return;
                if (IndexModel != null)
                {
                    if (_abbyyOcrEngine.FrDocument.Pages != null && _abbyyOcrEngine.FrDocument.Pages.Count > 0)
                    {
                        // SelectedPage is updated only when it already holds a page, so browsing
                        // does not set a page that the user never selected.
                        if (!string.IsNullOrEmpty(IndexModel.SelectedPage))
                        {
                            // Converts the zero-based index to a one-based label. For example, the
                            // second page gives "2".
                            this.IndexModel.SelectedPage = (_abbyyOcrEngine.FrDocument.Pages.IndexOf(e.page) +1 ).ToString();

                        }
                    }
                }



            }
            catch (Exception ex)
            {
                LogFileManager.Error("",this.GetType(), ex);
            }
        }

        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The handler is copied into no local before the null check. Removing the last subscriber
        /// between the check and the call would need another thread.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }




        #region Conversion methodes
        /// <summary>
        /// convert IndexModel To IndexLad
        /// </summary>
        private static IndexLAD ConvertIndexModelToIndexLad(IndexModel indexModel)
        {
            // A static wrapper around the model's own conversion. A null indexModel causes a
            // NullReferenceException.
            return indexModel.ConvertIndexModelToIndexLad();
        }


        #endregion




        private void UpdateIdentifierUI()
        {
            // _identifierViewModel must have been received through the Messenger first, or this
            // line throws.
            this._identifierViewModel.LoaderVisibility = Visibility.Collapsed;
            if (IdentifierModel != null && IdentifierModel.frmIdentifier != null)
            {
                IdentifierModel.frmIdentifier.Focus();
            }
        }

        private void LoadModelBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Only shows the wait screen and its status text. The actual document load happens in
            // RunWorkerCompleted.
            frmWait.ShowWaitScreen();
            frmWait.SetStatus(I18n._("AlveDex.Loader.msg"));
        }

        private void LoadModelBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // BackgroundWorker raises this event on the thread that started the worker when that
            // thread has a synchronization context. So the document is loaded on the UI thread
            // that hosts the viewers, and LoadDocument closes the wait screen.
            this.LoadDocument(ModelConfigurationViewModel.CurrentModel.DocumentPath);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates both Ax viewers, restores their OcxState from resources and wires OnBlockAdded,
        /// OnActivePageChanged and the worker's events. These events are the only way user actions
        /// in the viewers reach this control.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uctDocumentPreview));
            this.axImageViewer = new AxFineReaderVisualComponents.AxImageViewer();
            this.axDocumentViewer = new AxFineReaderVisualComponents.AxDocumentViewer();
            this.loadModelBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.axImageViewer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.axDocumentViewer)).BeginInit();
            this.SuspendLayout();
            // 
            // axImageViewer
            // 
            this.axImageViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axImageViewer.Enabled = true;
            this.axImageViewer.Location = new System.Drawing.Point(135, 0);
            this.axImageViewer.Name = "axImageViewer";
            this.axImageViewer.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axImageViewer.OcxState")));
            this.axImageViewer.Size = new System.Drawing.Size(493, 411);
            this.axImageViewer.TabIndex = 24;
            this.axImageViewer.OnBlockAdded += new AxFineReaderVisualComponents.DIImageViewerEvents_OnBlockAddedEventHandler(this.axImageViewer_OnBlockAdded);
            // 
            // axDocumentViewer
            // 
            this.axDocumentViewer.Dock = System.Windows.Forms.DockStyle.Left;
            this.axDocumentViewer.Enabled = true;
            this.axDocumentViewer.Location = new System.Drawing.Point(0, 0);
            this.axDocumentViewer.Name = "axDocumentViewer";
            this.axDocumentViewer.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axDocumentViewer.OcxState")));
            this.axDocumentViewer.Size = new System.Drawing.Size(135, 411);
            this.axDocumentViewer.TabIndex = 23;
            this.axDocumentViewer.OnActivePageChanged += new AxFineReaderVisualComponents.DIDocumentViewerEvents_OnActivePageChangedEventHandler(this.axDocumentViewer_OnActivePageChanged);
            // 
            // loadModelBackgroundWorker
            // 
            this.loadModelBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.LoadModelBackgroundWorker_DoWork);
            this.loadModelBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.LoadModelBackgroundWorker_RunWorkerCompleted);
            // 
            // uctDocumentPreview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.axImageViewer);
            this.Controls.Add(this.axDocumentViewer);
            this.Name = "uctDocumentPreview";
            this.Size = new System.Drawing.Size(628, 411);
            ((System.ComponentModel.ISupportInitialize)(this.axImageViewer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.axDocumentViewer)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
