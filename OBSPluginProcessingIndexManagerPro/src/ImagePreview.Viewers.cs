using System;
using System.Windows.Forms;
using ABBYYEngine;
using FineReaderVisualComponents;
using OPI;

namespace OBSPluginProcessingIndexManagerPro
{
    public partial class ImagePreview
    {
        /// <summary>
        /// Links the two viewers of the control: the page list (document viewer) and the page
        /// shown (image viewer) share one synchronizer, so choosing a page in the list shows it.
        /// Gives the control its OCR engine, hands the viewers' and the document's progress
        /// events to ViewersOnProgress (which keeps the screen responsive and lets a close cancel
        /// the work), and gives the image viewer its context menu: a right click on a drawn zone
        /// offers to read its text (ContextMenuStrip_ItemClicked).
        /// </summary>
        private void InitAbbyyVisualsControls()
        {
            try
            {
                AbbyyOcrEngine = new ABBYYOCREngine();

                Synchronizer = new ComponentSynchronizerClass
                {
                    DocumentViewer = (DocumentViewer)axDocumentViewer.GetOcx(),
                    ImageViewer = (ImageViewer)axImageViewer.GetOcx()
                };

                pageProcessedHandler = new FREngine.DIFRDocumentEvents_OnPageProcessedEventHandler(ViewersOnProgress);
                imageViewerProgressEventHandler = new DIImageViewerEvents_OnProgressEventHandler(ViewersOnProgress);
                documentViewerProgressEventHandler = new DIDocumentViewerEvents_OnProgressEventHandler(ViewersOnProgress);
                axImageViewer.OnProgress += imageViewerProgressEventHandler;
                axDocumentViewer.OnProgress += documentViewerProgressEventHandler;

                axImageViewer.ContextMenuStrip.Items.Add(I18n._("ImagePreview.ContextMenu.Recognize"));
                axImageViewer.ContextMenuStrip.ItemClicked += ContextMenuStrip_ItemClicked;
            }
            catch (Exception ex)
            {
                LogFileManager.Error(string.Empty, GetType(), ex);
            }
        }
    }
}
