// Stand-in for the OCR engine's visual components (namespace FineReaderVisualComponents),
// written from the project's callers: the viewer interfaces the synchronizer links, the
// commands and enumerations they use. The viewers themselves are the plain WinForms controls
// of AxFineReaderVisualComponents, which implement these interfaces.
using System;
using FREngine;

namespace FineReaderVisualComponents
{
    public enum MenuItemEnum
    {
        MI_ROTATEZERO,
        MI_ACTUAL_SIZE,
        MI_FitWidth,
        MI_ZoomIn,
        MI_LayoutContinuous,
        MI_FlipHorizontal,
        MI_FlipVertical,
        MI_RotateClockwise,
        MI_RotateCounterClockwise,
        MI_RotateUpsideDown
    }

    public enum MouseButtonEnum { CMB_Left, CMB_Right, CMB_Middle }

    /// <summary>Raised while a viewer loads pages; setting cancel stops the loading.</summary>
    public delegate void DIImageViewerEvents_OnProgressEventHandler(int percentage, out bool cancel);

    /// <summary>Raised while a viewer loads pages; setting cancel stops the loading.</summary>
    public delegate void DIDocumentViewerEvents_OnProgressEventHandler(int percentage, out bool cancel);

    /// <summary>Commands a viewer carries out (zoom, layout).</summary>
    public class ViewerCommands
    {
        private readonly Action<MenuItemEnum> _run;

        internal ViewerCommands(Action<MenuItemEnum> run) { _run = run; }

        public void DoCommand(MenuItemEnum command, bool forAllPages = false) => _run(command);
    }

    /// <summary>The page list (thumbnails) of a document.</summary>
    public interface DocumentViewer
    {
        FRDocument FRDocument { get; set; }
        FRPage ActivePage { get; set; }
        IntsCollection SelectedPagesIndices { get; }
        ViewerCommands Commands { get; }
        event DIDocumentViewerEvents_OnProgressEventHandler OnProgress;
    }

    /// <summary>The view of one page, with its blocks.</summary>
    public interface ImageViewer
    {
        IntsCollection SelectedPagesIndices { get; }
        ViewerCommands Commands { get; }
        event DIImageViewerEvents_OnProgressEventHandler OnProgress;
    }

    public interface ComponentSynchronizer
    {
        FRDocument Document { get; set; }
        DocumentViewer DocumentViewer { get; set; }
        ImageViewer ImageViewer { get; set; }
        int PageIndex { get; set; }
    }

    /// <summary>Links a document viewer and an image viewer: the image viewer shows the document viewer's active page.</summary>
    public class ComponentSynchronizerClass : ComponentSynchronizer
    {
        private DocumentViewer _documentViewer;
        private ImageViewer _imageViewer;
        private FRDocument _document;

        public FRDocument Document
        {
            get => _document;
            set
            {
                _document = value;
                if (_documentViewer != null)
                    _documentViewer.FRDocument = value;
                else
                    ShowPage(value != null && value.Pages.Count > 0 ? value.Pages[0] : null);
            }
        }

        public DocumentViewer DocumentViewer
        {
            get => _documentViewer;
            set
            {
                if (_documentViewer is AxFineReaderVisualComponents.AxDocumentViewer old)
                    old.Synchronizer = null;
                _documentViewer = value;
                if (value is AxFineReaderVisualComponents.AxDocumentViewer viewer)
                    viewer.Synchronizer = this;
                if (value != null && _document != null)
                    value.FRDocument = _document;
            }
        }

        public ImageViewer ImageViewer
        {
            get => _imageViewer;
            set
            {
                if (_imageViewer is AxFineReaderVisualComponents.AxImageViewer old)
                    old.Synchronizer = null;
                _imageViewer = value;
                if (value is AxFineReaderVisualComponents.AxImageViewer viewer)
                    viewer.Synchronizer = this;
                ShowPage(_documentViewer?.ActivePage);
            }
        }

        /// <summary>Index of the active page in the document, -1 without one.</summary>
        public int PageIndex
        {
            get
            {
                var page = _documentViewer?.ActivePage;
                return page == null || _document == null ? -1 : _document.Pages.IndexOf(page);
            }
            set
            {
                if (_document == null || value < 0 || value >= _document.Pages.Count)
                    throw new ArgumentOutOfRangeException(nameof(value));
                if (_documentViewer != null)
                    _documentViewer.ActivePage = _document.Pages[value];
                else
                    ShowPage(_document.Pages[value]);
            }
        }

        internal IntsCollection Selection => _documentViewer?.SelectedPagesIndices ?? new IntsCollection();

        internal void ShowPage(FRPage page)
        {
            (_imageViewer as AxFineReaderVisualComponents.AxImageViewer)?.ShowPage(page);
        }
    }
}
