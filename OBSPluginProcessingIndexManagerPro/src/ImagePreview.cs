/*
 * Hosts an ABBYY FineReader image viewer and document viewer in a WinForms control, loads a file
 * into engine documents, mirrors the user's page edits and reordering, and splits selected pages
 * out into a separate exported file. LoadFileInViewer calls PrepareDocument to create FRDocument
 * and AllDoc, fills AllDoc from the file, and moves the first NbrPagesToLoad pages into
 * FRDocument. CreateDocumentToProcess then builds frDocProcess, a parallel document that receives
 * every rotation, flip and reordering and is the source for all exports. indexOfPages maps the
 * viewer's page numbers to positions in frDocProcess. GetDocumentToSend exports the selected
 * pages, removes them from both documents and rebuilds that map. FreeEngineObjects closes all
 * three documents.
 */
using DRADEZA;
using OPI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using AxFineReaderVisualComponents;
using FineReaderVisualComponents;
using ABBYYEngine;
using FREngine;

namespace OBSPluginProcessingIndexManagerPro
{
    public partial class ImagePreview : UserControl
    {
        public List<CheckBox> CheckBoxes;
        public bool DocumentSplitted;
        /// <summary>
        /// Upper bound on how many pages of the file are shown. A value of -1 shows the whole file,
        /// and larger values are clamped to the file's page count while loading.
        /// </summary>
        public int NbrPagesToLoad;

        public ComponentSynchronizer Synchronizer;
        public FRDocument FRDocument;
        public FRDocument AllDoc;

        private DIFRDocumentEvents_OnPageProcessedEventHandler pageProcessedHandler;
        private DIImageViewerEvents_OnProgressEventHandler imageViewerProgressEventHandler;
        private DIDocumentViewerEvents_OnProgressEventHandler documentViewerProgressEventHandler;
        private bool doCancel;

        public FRPage FRPage;
        public ABBYYOCREngine AbbyyOcrEngine;
        private ImageFileFormatEnum fileFormat;
        /// <summary>
        /// Page count of the whole file as loaded into AllDoc, before any NbrPagesToLoad limit is
        /// applied.
        /// </summary>
        private int nbPages;

        /// <summary>
        /// Pages left in the viewer after the last split, set by GetDocumentToSend.
        /// </summary>
        public int nbRemainingPages;
        /// <summary>
        /// Set during loading for PDF inputs and passed to both export calls.
        /// </summary>
        private bool isPdfWithText;

        /// <summary>
        /// Parallel copy of the displayed pages. Edits and reorders are replayed on it, and it is
        /// what gets exported.
        /// </summary>
        private FRDocument frDocProcess;
        /// <summary>
        /// Holds the viewer page numbers that are still present, in the same order as the pages in
        /// frDocProcess. IndexOf turns a viewer number into a current position, for example [0,2,3]
        /// sends viewer page 3 to position 2.
        /// </summary>
        private List<int> indexOfPages;

        public Document DocumentToDisplay { get; set; }
        public bool IsDocumentClosed { get; set; }
        public bool IsDocumentModified { get; set; }
        /// <summary>
        /// Right-click position captured in axImageViewer_OnMouseButtonDown and read back when a
        /// context menu item is clicked.
        /// </summary>
        public Point MouseCoordinates = Point.Empty;

        public int locationCheckX = 5;
        public int locationCheckY = 20;
        public int locationTextX = 100;
        public int locationTextY = 50;

        public ImagePreview()
        {
            InitializeControl();
        }

        /// <summary>
        /// Re-enters itself on the UI thread through Invoke when called from another thread,
        /// because the ActiveX viewers must be created on the thread that owns the control.
        /// </summary>
        private void InitializeControl()
        {
            if (InvokeRequired)
            {
                Invoke(new InitializeControlDelegate(InitializeControl));
            }
            else
            {
                InitializeComponent();
                InitAbbyyVisualsControls();
            }
        }

        /// <summary>
        /// Progress callback that pumps pending window messages and forces a full garbage
        /// collection on each report, then returns doCancel so the viewer can stop the operation.
        /// </summary>
        private void ViewersOnProgress(int percentage, out bool cancel)
        {
            try
            {
                System.Windows.Forms.Application.DoEvents();
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            catch (Exception ex)
            {
                LogFileManager.Error(string.Empty, GetType(), ex);
            }

            cancel = doCancel;
        }

        /// <summary>
        /// Recognizes the active page after a context menu choice. It reads only the first visual
        /// block, which axImageViewer_OnBlockAdded keeps as the single remaining block.
        /// </summary>
        private void ContextMenuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                axImageViewer.ContextMenuStrip.Hide();
                int xOnDoc, yOnDoc;

                axImageViewer.DocumentToScreen(MouseCoordinates.X, MouseCoordinates.Y, out xOnDoc, out yOnDoc);

                // Recognition runs only when the page at Synchronizer.PageIndex has at least one
                // block.
                if (FRDocument.Pages.get_Element(Synchronizer.PageIndex).Layout.VisualBlocks.Count > 0)
                {
                    if (FRDocument.Pages.get_Element(Synchronizer.PageIndex).Layout.VisualBlocks.Count > 0)
                    {
                        if (FRPage.Layout.VisualBlocks.get_Element(0).Type == BlockTypeEnum.BT_Text)
                        {
                            RecognizerParams recognizerParams = FRPage.Layout.VisualBlocks.get_Element(0).GetAsTextBlock()
                                .RecognizerParams;

                            // If the preference is missing or cannot be parsed, useDictionary
                            // stays false and the predefined enabled languages are used.
                            bool useDictionary, result = bool.TryParse(PreferencesManager.GetValueOfAttribute(OBSConst.PREF_OBS_OCR_USE_DICTIONARY), out useDictionary);

                            // The dictionary-backed language is applied only when the preference
                            // is true and the dictionary file is actually on disk.
                            if (useDictionary && File.Exists(OBSConst.OCR_DICTIONARY_FILE))
                            {
                                recognizerParams.TextLanguage = AbbyyOcrEngine.Tl;
                            }
                            else
                            {
                                recognizerParams.SetPredefinedTextLanguage(AbbyyOcrEngine.EnabledLangs);
                            }
                        }
                        else if (FRPage.Layout.VisualBlocks.get_Element(0).Type == BlockTypeEnum.BT_Barcode)
                        {
                            BarcodeBlock amp = FRPage.Layout.VisualBlocks.get_Element(0).GetAsBarcodeBlock();
                        }
                    }

                    Synchronizer.DocumentViewer.ActivePage.Recognize(null, null);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error(string.Empty, GetType(), ex);
            }
        }

        /// <summary>
        /// Loads a file into the viewers. The order is fixed: fresh documents, all pages into
        /// AllDoc, a subset into FRDocument, the process copy, then binding the synchronizer.
        /// Failures are logged rather than thrown, so a failed load can leave partly built
        /// documents.
        /// </summary>
        public void LoadFileInViewer(string Filename)
        {
            indexOfPages = new List<int>();
            try
            {
                LogFileManager.Info("Begin LoadFileInViewer", GetType());

                // When no engine is loaded yet, the "Default" profile is loaded first so that the
                // engine calls below have an engine to use.
                if (EngineLoader.Engine == null)
                {
                    LogFileManager.Info($"Load File in viewer method ", GetType());
                    AbbyyOcrEngine.LoadProfile("Default");
                }

                // Only files with the PDF extension are checked for a text layer.
                if (Path.GetExtension(Filename).ToLower() == OBSConst.pdfExtension)
                {
                    isPdfWithText = AbbyyUtilities.IsPdfWithTextualContent(Filename);
                }

                PrepareDocument();

                AllDoc.AddImageFile(Filename, AbbyyOcrEngine.Pim);
                nbPages = AllDoc.Pages.Count;

                // Clamps the limit to the real page count, for example a limit of 10 on a 4-page
                // file becomes 4. A limit of -1 is never larger than the count, so it passes
                // through unchanged.
                if(NbrPagesToLoad > nbPages)
                {
                    NbrPagesToLoad = nbPages;
                }

                // With a limit, only the first pages are copied into FRDocument. With -1,
                // FRDocument becomes the AllDoc object itself, so every page is shown.
                if (NbrPagesToLoad != -1)
                {
                    for (int index = 0; index < NbrPagesToLoad; index++)
                    {
                        FRDocument.AddPage(AllDoc.Pages.get_Element(index));
                    }
                }
                else
                {
                    FRDocument = AllDoc;
                }

                // Must run after FRDocument is final, because it copies FRDocument's pages into
                // frDocProcess.
                CreateDocumentToProcess();

                Synchronizer.Document = FRDocument;

                if (Synchronizer.Document != null && Synchronizer.Document.Pages.Count > 0)
                {
                    Synchronizer.PageIndex = 0;

                    // Get the native format of input image files.
                    fileFormat = AbbyyUtilities.FileFormat(FRDocument);
                }

                // Starts indexOfPages as the identity map 0..count-1, since the viewer and
                // frDocProcess begin with the same page order.
                for (int i = 0; i < Synchronizer.Document.Pages.Count; i++)
                {
                    indexOfPages.Add(i);
                }

                Synchronizer.ImageViewer.Commands.DoCommand(MenuItemEnum.MI_FitWidth);
                Synchronizer.ImageViewer.Commands.DoCommand(MenuItemEnum.MI_ZoomIn);
                Synchronizer.DocumentViewer.Commands.DoCommand(MenuItemEnum.MI_LayoutContinuous);

                LogFileManager.Info("End LoadFileInViewer", GetType());
            }
            catch (Exception ex)
            {
                LogFileManager.Error(string.Empty, GetType(), ex);
            }
        }

        /// <summary>
        /// Builds frDocProcess from FRDocument's pages. If the ModifyImageDocument preference is
        /// true, each page image is first stretched by the configured ratio.
        /// </summary>
        private void CreateDocumentToProcess()
        {
            try
            {
                frDocProcess = EngineLoader.Engine.CreateFRDocument();

                bool modifyImage, result = bool.TryParse(PreferencesManager.GetValueOfAttribute(OBSConst.ModifyImageDocument_IndexManagerPro), out modifyImage);

                if (modifyImage)
                {
                    double stretchRatio;
                    // The ratio is parsed with the invariant culture and only a decimal point
                    // allowed, so "1.5" gives 1.5. A value such as "1,5" fails to parse and leaves
                    // the ratio at 0.
                    double.TryParse(PreferencesManager.GetValueOfAttribute(OBSConst.StretchRatio_IndexManagerPro), NumberStyles.AllowDecimalPoint,
                            CultureInfo.InvariantCulture, out stretchRatio);

                    ImageModification imageModification = EngineLoader.Engine.CreateImageModification();

                    imageModification.StretchRatio = stretchRatio; 

                    LogFileManager.Info($"ModifyImageDocument_IndexManagerPro = {modifyImage} , StretchRatio_IndexManagerPro = {stretchRatio}", GetType());

                    foreach (FRPage frPage in FRDocument.Pages)
                    {
                        frPage.ImageDocument.Modify(imageModification);
                        frDocProcess.AddPage(frPage);
                    }
                }
                else
                {
                    foreach (FRPage frPage in FRDocument.Pages)
                    {
                        frDocProcess.AddPage(frPage);
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error(string.Empty, GetType(), ex);
            }

        }

        /// <summary>
        /// Creates the two empty engine documents for a new load, attaches the page-processed
        /// handler to FRDocument and clears the closed and split flags.
        /// </summary>
        private void PrepareDocument()
        {
            try
            {
                FRDocument = EngineLoader.Engine.CreateFRDocument();
                AllDoc = EngineLoader.Engine.CreateFRDocument();

                FRDocument.OnPageProcessed += pageProcessedHandler;

                IsDocumentClosed = false;
                DocumentSplitted = false;

            }
            catch (Exception ex)
            {
                LogFileManager.Error(string.Empty, GetType(), ex);
            }
        }

        /// <summary>
        /// Only marks the document as closed. No engine objects are released here.
        /// </summary>
        public void CloseDocument()
        {
            try
            {
                IsDocumentClosed = true;
            }
            catch (Exception ex)
            {
                LogFileManager.Error(string.Empty, GetType(), ex);
            }
        }
        
        /// <summary>
        /// Exports the selected pages to a new file and removes them from the viewer, or returns
        /// null when nothing needs to be sent. With no selection after an earlier split, it instead
        /// rewrites the original file with the pages that remain.
        /// </summary>
        internal Document GetDocumentToSend(string fileName)
        {
            Document documentToSend = null;

            try
            {
                documentToSend = new Document();
                documentToSend.File = new FileInfo(Utility.GetValidFileName(fileName));

                // The selection is counted on axImageViewer, while the export and deletion below
                // use the document viewer's SelectedPagesIndices.
                int nbrSelectedPages = GetSelectedPages();

                if (nbrSelectedPages > 0)
                {
                    // When the whole file or every loaded page is selected and nothing was edited,
                    // the engine objects are freed and null is returned without exporting
                    // anything.
                    if (nbrSelectedPages == nbPages || nbrSelectedPages == NbrPagesToLoad)
                    {
                        if (!IsDocumentModified)
                        {
                            FreeEngineObjects();
                            return null;
                        }
                    }

                    // The selected pages are exported from frDocProcess, not from the displayed
                    // document, so that rotations and reordering are included. The output format
                    // follows fileName's extension.
                    AbbyyUtilities.ExportPagesToPdfOrTiff(AbbyyOcrEngine, this.frDocProcess,
                                Synchronizer.DocumentViewer.SelectedPagesIndices,
                                Path.GetExtension(fileName), isPdfWithText, documentToSend.File.FullName);

                    GC.Collect();
                    GC.WaitForPendingFinalizers();

                    // Each selected viewer number is turned into its current position before
                    // deletion and then removed from the map, so later indices stay correct. For
                    // pages 0..4 with 1 and 3 selected, page 1 is deleted at position 1, the map
                    // becomes [0,2,3,4], and page 3 is then deleted at position 2.
                    foreach (int index in Synchronizer.DocumentViewer.SelectedPagesIndices)
                    {
                        (Synchronizer.DocumentViewer.FRDocument.Pages as IFRPages).DeleteAt(indexOfPages.IndexOf(index));
                        (frDocProcess.Pages as IFRPages).DeleteAt(indexOfPages.IndexOf(index));
                        indexOfPages.Remove(index);
                    }

                    // After the deletions the viewer renumbers its pages, so the map is reset to
                    // the identity over the remaining count.
                    indexOfPages.Clear();

                    for (int i = 0; i < Synchronizer.Document.Pages.Count; i++)
                    {
                        indexOfPages.Add(i);
                    }

                    nbRemainingPages = Synchronizer.Document.Pages.Count;
                    DocumentSplitted = true;

                    Synchronizer.DocumentViewer.Commands.DoCommand(MenuItemEnum.MI_LayoutContinuous);
                    System.Windows.Forms.Application.DoEvents();

                    // When every page has been split off, the engine objects are released and the
                    // original file is deleted.
                    if (Synchronizer.DocumentViewer.FRDocument.Pages.Count == 0)
                    {
                        FreeEngineObjects();
                        Utility.DeleteFile(fileName);
                    }

                    // The document is returned only if the export actually produced a file.
                    // Otherwise the control is marked closed and null is returned.
                    if (File.Exists(documentToSend.File.FullName))
                    {
                        return documentToSend;
                    }

                    CloseDocument();
                    return null;
                }

                // Rewrites the original file with the remaining pages in their native format. The
                // result is exported under the valid-name path, the engine is freed so the
                // original file is released, the original is deleted, and the export is moved to
                // its name.
                if (DocumentSplitted)
                {
                    AbbyyUtilities.ExportFrDocumentToPdfOrTiff(AbbyyOcrEngine, frDocProcess, fileFormat, documentToSend.File.FullName, isPdfWithText);
                    FreeEngineObjects();
                    Utility.DeleteFile(fileName);
                    new FileInfo(documentToSend.File.FullName).MoveTo(fileName);
                }

                // A second call after the split branch is harmless, because FreeEngineObjects
                // null-checks each document.
                FreeEngineObjects();
                return null;
            }
            catch (Exception ex)
            {
                LogFileManager.Error(string.Empty, GetType(), ex);
            }

            return null;
        }

        /// <summary>
        /// Closes and nulls each engine document, so calling it again does nothing. It then forces
        /// a collection and waits for finalizers so the released engine wrappers are finalized
        /// immediately.
        /// </summary>
        public void FreeEngineObjects()
        {
            try
            {
                if (FRDocument != null)
                {
                    FRDocument.Close();
                    FRDocument = null;
                }

                if (AllDoc != null)
                {
                    AllDoc.Close();
                    AllDoc = null;
                }                

                if (frDocProcess != null)
                {
                    frDocProcess.Close();
                    frDocProcess = null;
                }

                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            catch (Exception ex)
            {
                LogFileManager.Error(string.Empty, GetType(), ex);
            }
        }

        /// <summary>
        /// Returns 0 if the viewer's selection cannot be read, because the exception is logged and
        /// swallowed.
        /// </summary>
        public int GetSelectedPages()
        {
            int nbrSelectedPages = 0;

            try
            {
                nbrSelectedPages = axImageViewer.SelectedPagesIndices.Count;
            }
            catch (Exception ex)
            {
                LogFileManager.Error(string.Empty, GetType(), ex);
            }
            return nbrSelectedPages;
        }

        #region Event Image Viewer
        /// <summary>
        /// On a right click, stores the converted click position for the context menu handler and
        /// opens the menu at the raw event coordinates.
        /// </summary>
        private void axImageViewer_OnMouseButtonDown(object sender, DIImageViewerEvents_OnMouseButtonDownEvent e)
        {
            try
            {
                if (e.mouseButton == MouseButtonEnum.CMB_Right)
                {
                    int x = 0;
                    int y = 0;

                    axImageViewer.DocumentToScreen(e.x, e.y, out x, out y);
                    MouseCoordinates = new Point(x, y);

                    axImageViewer.ContextMenuStrip.Show(axImageViewer, new Point(e.x, e.y));
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error(string.Empty, GetType(), ex);
            }
        }

        private void axImageViewer_OnBlockAdded(object sender, DIImageViewerEvents_OnBlockAddedEvent e)
        {
            try
            {
                if (axDocumentViewer.ActivePage == null)
                {
                    return;
                }

                // Deletes every block except the one just added, leaving it as the only block at
                // index 0. The loop runs downward so that each deletion shifts only blocks already
                // visited, which keeps i aligned with the original blockIndex.
                for (int i = axDocumentViewer.ActivePage.Layout.VisualBlocks.Count - 1; i >= 0; i--)
                {
                    if (i != e.blockIndex)
                    {
                        axDocumentViewer.ActivePage.Layout.VisualBlocks.DeleteAt(i);
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error(string.Empty, GetType(), ex);
            }
        }

        private void axDocumentViewer_OnActivePageChanged(object sender, DIDocumentViewerEvents_OnActivePageChangedEvent e)
        {
            try
            {
                // Keeps FRPage in step with the viewer's active page, which the context menu
                // handler reads.
                FRPage = axDocumentViewer.ActivePage;
            }
            catch (Exception ex)
            {
                LogFileManager.Error(string.Empty, GetType(), ex);
            }
        }

        #endregion

        /// <summary>
        /// Cancels the viewer's own page deletion and triggers the hosting form's delete button
        /// instead. Nothing happens if the control is not inside frmDisplayDocument.
        /// </summary>
        private void axDocumentViewer_OnDeletePages(object sender, DIDocumentViewerEvents_OnDeletePagesEvent e)
        {
            e.cancel = true;
            frmDisplayDocument frmDisplayDocument = FindForm() as frmDisplayDocument;
            frmDisplayDocument?.UctPictureView.BtnDelete.PerformClick();
        }

        /// <summary>
        /// Replays the viewer's image edit on the matching frDocProcess pages through indexOfPages,
        /// so exports reflect what the user sees. Flips pass true as the second argument and
        /// rotations pass false. A vertical flip is a 180-degree rotation combined with that same
        /// flag.
        /// </summary>
        private void AxDocumentViewer_OnEditImages(object sender, DIDocumentViewerEvents_OnEditImagesEvent e)
        {
            switch (e.menuItem.ToString())
            {
                case "MI_FlipHorizontal":
                    foreach (int pageIndex in Synchronizer.DocumentViewer.SelectedPagesIndices)
                    {
                        frDocProcess.Pages.get_Element(indexOfPages.IndexOf(pageIndex)).ImageDocument.Transform(
                            RotationTypeEnum.RT_NoRotation, true, false);
                    }
                    break;

                case "MI_FlipVertical":
                    foreach (int pageIndex in Synchronizer.DocumentViewer.SelectedPagesIndices)
                    {
                        frDocProcess.Pages.get_Element(indexOfPages.IndexOf(pageIndex)).ImageDocument.Transform(
                            RotationTypeEnum.RT_Upsidedown, true, false);
                    }
                    break;

                case "MI_RotateClockwise":
                    foreach (int pageIndex in Synchronizer.DocumentViewer.SelectedPagesIndices)
                    {
                        frDocProcess.Pages.get_Element(indexOfPages.IndexOf(pageIndex)).ImageDocument.Transform(
                            RotationTypeEnum.RT_Clockwise, false, false);
                    }
                    break;

                case "MI_RotateCounterClockwise":
                    foreach (int pageIndex in Synchronizer.DocumentViewer.SelectedPagesIndices)
                    {
                        frDocProcess.Pages.get_Element(indexOfPages.IndexOf(pageIndex)).ImageDocument.Transform(
                            RotationTypeEnum.RT_Counterclockwise, false, false);
                    }
                    break;

                case "MI_RotateUpsideDown":
                    foreach (int pageIndex in Synchronizer.DocumentViewer.SelectedPagesIndices)
                    {
                        frDocProcess.Pages.get_Element(indexOfPages.IndexOf(pageIndex)).ImageDocument.Transform(
                            RotationTypeEnum.RT_Upsidedown, false, false);
                    }
                    break;
            }

            // Set after any edit menu item, including ones not matched above, so GetDocumentToSend
            // no longer skips a whole-document selection.
            IsDocumentModified = true;
        }

        private void AxDocumentViewer_OnRenumberingPages(object sender, DIDocumentViewerEvents_OnRenumberingPagesEvent e)
        {
            // Applies the viewer's new page order to frDocProcess so that the exported page order
            // matches the display.
            frDocProcess.Pages.Renumber(e.newOrder);
            IsDocumentModified = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImagePreview));
            this.axDocumentViewer = new AxFineReaderVisualComponents.AxDocumentViewer();
            this.axImageViewer = new AxFineReaderVisualComponents.AxImageViewer();
            ((System.ComponentModel.ISupportInitialize)(this.axDocumentViewer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.axImageViewer)).BeginInit();
            this.SuspendLayout();
            // 
            // axDocumentViewer
            // 
            resources.ApplyResources(this.axDocumentViewer, "axDocumentViewer");
            this.axDocumentViewer.Name = "axDocumentViewer";
            this.axDocumentViewer.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axDocumentViewer.OcxState")));
            this.axDocumentViewer.OnActivePageChanged += new AxFineReaderVisualComponents.DIDocumentViewerEvents_OnActivePageChangedEventHandler(this.axDocumentViewer_OnActivePageChanged);
            this.axDocumentViewer.OnDeletePages += new AxFineReaderVisualComponents.DIDocumentViewerEvents_OnDeletePagesEventHandler(this.axDocumentViewer_OnDeletePages);
            this.axDocumentViewer.OnRenumberingPages += new AxFineReaderVisualComponents.DIDocumentViewerEvents_OnRenumberingPagesEventHandler(this.AxDocumentViewer_OnRenumberingPages);
            this.axDocumentViewer.OnEditImages += new AxFineReaderVisualComponents.DIDocumentViewerEvents_OnEditImagesEventHandler(this.AxDocumentViewer_OnEditImages);
            // 
            // axImageViewer
            // 
            resources.ApplyResources(this.axImageViewer, "axImageViewer");
            this.axImageViewer.Name = "axImageViewer";
            this.axImageViewer.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axImageViewer.OcxState")));
            this.axImageViewer.OnMouseButtonDown += new AxFineReaderVisualComponents.DIImageViewerEvents_OnMouseButtonDownEventHandler(this.axImageViewer_OnMouseButtonDown);
            this.axImageViewer.OnBlockAdded += new AxFineReaderVisualComponents.DIImageViewerEvents_OnBlockAddedEventHandler(this.axImageViewer_OnBlockAdded);
            // 
            // ImagePreview
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.axImageViewer);
            this.Controls.Add(this.axDocumentViewer);
            this.Name = "ImagePreview";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.axDocumentViewer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.axImageViewer)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private AxFineReaderVisualComponents.AxDocumentViewer axDocumentViewer;
        public AxFineReaderVisualComponents.AxImageViewer axImageViewer;

        /// <summary>
        /// Signature used by InitializeControl to marshal itself onto the UI thread.
        /// </summary>
        public delegate void InitializeControlDelegate();
    }
}
