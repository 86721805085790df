// Stand-in for the OCR engine's viewer controls (namespace AxFineReaderVisualComponents),
// written from the project's callers: plain WinForms controls. AxDocumentViewer lists the
// pages of a document as thumbnails; AxImageViewer shows the active page image with its blocks
// and lets the user draw a zone (a new block) with the mouse.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FineReaderVisualComponents;
using FREngine;

namespace AxFineReaderVisualComponents
{
    public class DIImageViewerEvents_OnBlockAddedEvent
    {
        public int blockIndex;
        public DIImageViewerEvents_OnBlockAddedEvent(int blockIndex) { this.blockIndex = blockIndex; }
    }

    public delegate void DIImageViewerEvents_OnBlockAddedEventHandler(object sender, DIImageViewerEvents_OnBlockAddedEvent e);

    public class DIImageViewerEvents_OnMouseButtonDownEvent
    {
        public MouseButtonEnum mouseButton;
        public int x;
        public int y;
        public DIImageViewerEvents_OnMouseButtonDownEvent(MouseButtonEnum mouseButton, int x, int y)
        {
            this.mouseButton = mouseButton;
            this.x = x;
            this.y = y;
        }
    }

    public delegate void DIImageViewerEvents_OnMouseButtonDownEventHandler(object sender, DIImageViewerEvents_OnMouseButtonDownEvent e);

    public class DIDocumentViewerEvents_OnActivePageChangedEvent
    {
        public FRPage page;
        public DIDocumentViewerEvents_OnActivePageChangedEvent(FRPage page) { this.page = page; }
    }

    public delegate void DIDocumentViewerEvents_OnActivePageChangedEventHandler(object sender, DIDocumentViewerEvents_OnActivePageChangedEvent e);

    public class DIDocumentViewerEvents_OnDeletePagesEvent
    {
        public bool cancel;
    }

    public delegate void DIDocumentViewerEvents_OnDeletePagesEventHandler(object sender, DIDocumentViewerEvents_OnDeletePagesEvent e);

    public class DIDocumentViewerEvents_OnEditImagesEvent
    {
        public MenuItemEnum menuItem;
        public DIDocumentViewerEvents_OnEditImagesEvent(MenuItemEnum menuItem) { this.menuItem = menuItem; }
    }

    public delegate void DIDocumentViewerEvents_OnEditImagesEventHandler(object sender, DIDocumentViewerEvents_OnEditImagesEvent e);

    public class DIDocumentViewerEvents_OnRenumberingPagesEvent
    {
        public IntsCollection newOrder;
        public DIDocumentViewerEvents_OnRenumberingPagesEvent(IntsCollection newOrder) { this.newOrder = newOrder; }
    }

    public delegate void DIDocumentViewerEvents_OnRenumberingPagesEventHandler(object sender, DIDocumentViewerEvents_OnRenumberingPagesEvent e);

    /// <summary>Page list: click shows a page, Ctrl+click / Shift+click select pages, the context menu edits them.</summary>
    public class AxDocumentViewer : ScrollableControl, ISupportInitialize, DocumentViewer
    {
        private const int Margin_ = 8;
        private const int LabelHeight = 16;
        private FRDocument _document;
        private FRPage _active;
        private readonly List<int> _selected = new List<int>();
        private readonly Dictionary<string, Bitmap> _thumbnails = new Dictionary<string, Bitmap>();
        private readonly ContextMenuStrip _menu = new ContextMenuStrip();
        private int _anchor = -1;

        public AxDocumentViewer()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            AutoScroll = true;
            BackColor = SystemColors.ControlDark;
            Commands = new ViewerCommands(Run);
            AddMenu("Rotate clockwise", () => Edit(MenuItemEnum.MI_RotateClockwise));
            AddMenu("Rotate counterclockwise", () => Edit(MenuItemEnum.MI_RotateCounterClockwise));
            AddMenu("Rotate upside down", () => Edit(MenuItemEnum.MI_RotateUpsideDown));
            AddMenu("Flip horizontally", () => Edit(MenuItemEnum.MI_FlipHorizontal));
            AddMenu("Flip vertically", () => Edit(MenuItemEnum.MI_FlipVertical));
            _menu.Items.Add(new ToolStripSeparator());
            AddMenu("Move up", () => MovePage(-1));
            AddMenu("Move down", () => MovePage(1));
            _menu.Items.Add(new ToolStripSeparator());
            AddMenu("Delete pages", DeletePages);
            ContextMenuStrip = _menu;
        }

        public event DIDocumentViewerEvents_OnActivePageChangedEventHandler OnActivePageChanged;
        public event DIDocumentViewerEvents_OnDeletePagesEventHandler OnDeletePages;
        public event DIDocumentViewerEvents_OnRenumberingPagesEventHandler OnRenumberingPages;
        public event DIDocumentViewerEvents_OnEditImagesEventHandler OnEditImages;
        public event DIDocumentViewerEvents_OnProgressEventHandler OnProgress;

        /// <summary>Kept as the designer sets it; the control has no state of its own to restore.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AxHost.State OcxState { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ViewerCommands Commands { get; }

        internal ComponentSynchronizerClass Synchronizer { get; set; }

        /// <summary>
        /// Returns this control itself, whereas an AxHost wrapper's GetOcx returns the wrapped
        /// ActiveX object, so callers that cast the result get this class here.
        /// </summary>
        public object GetOcx() => this;

        /// <summary>
        /// BeginInit and EndInit do nothing in this stub, whereas AxHost uses them to put off
        /// creating the ActiveX control until EndInit; here the control is usable as soon as it is
        /// constructed.
        /// </summary>
        public void BeginInit() { }

        public void EndInit() { }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FRDocument FRDocument
        {
            get => _document;
            set
            {
                if (_document != null)
                    _document.Pages.Changed -= PagesChanged;
                _document = value;
                _selected.Clear();
                ClearThumbnails();
                if (_document != null)
                    _document.Pages.Changed += PagesChanged;
                ReportProgress();
                ActivePage = _document != null && _document.Pages.Count > 0 ? _document.Pages[0] : null;
                Relayout();
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FRPage ActivePage
        {
            get => _active;
            set
            {
                bool changed = !ReferenceEquals(_active, value);
                _active = value;
                Synchronizer?.ShowPage(value);
                if (changed)
                    OnActivePageChanged?.Invoke(this, new DIDocumentViewerEvents_OnActivePageChangedEvent(value));
                ScrollToActive();
                Invalidate();
            }
        }

        /// <summary>Indices of the pages selected with Ctrl+click or Shift+click.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IntsCollection SelectedPagesIndices
        {
            get
            {
                var ints = new IntsCollection();
                foreach (int i in _selected.Where(i => _document != null && i < _document.Pages.Count).OrderBy(i => i))
                    ints.Add(i);
                return ints;
            }
        }

        private void AddMenu(string text, Action action)
        {
            var item = new ToolStripMenuItem(text);
            item.Click += (s, e) => action();
            _menu.Items.Add(item);
        }

        private void Run(MenuItemEnum command)
        {
            switch (command)
            {
                case MenuItemEnum.MI_RotateClockwise:
                case MenuItemEnum.MI_RotateCounterClockwise:
                case MenuItemEnum.MI_RotateUpsideDown:
                case MenuItemEnum.MI_FlipHorizontal:
                case MenuItemEnum.MI_FlipVertical:
                    Edit(command);
                    break;
                default:
                    // Layout commands: the list is always one column; show it anew.
                    RefreshFromDocument();
                    break;
            }
        }

        private void ReportProgress()
        {
            var handler = OnProgress;
            if (handler == null || _document == null)
                return;
            int count = _document.Pages.Count;
            for (int i = 0; i < count; i++)
            {
                handler(100 * (i + 1) / count, out bool cancel);
                if (cancel)
                    break;
            }
        }

        private List<int> Targets()
        {
            if (_document == null)
                return new List<int>();
            var targets = SelectedPagesIndices.ToList();
            if (targets.Count == 0 && _active != null && _document.Pages.IndexOf(_active) >= 0)
                targets.Add(_document.Pages.IndexOf(_active));
            return targets;
        }

        private void Edit(MenuItemEnum command)
        {
            var targets = Targets();
            if (targets.Count == 0)
                return;
            OnEditImages?.Invoke(this, new DIDocumentViewerEvents_OnEditImagesEvent(command));
            foreach (int i in targets)
            {
                var image = _document.Pages[i].ImageDocument;
                switch (command)
                {
                    case MenuItemEnum.MI_RotateClockwise: image.Transform(RotationTypeEnum.RT_Clockwise, false, false); break;
                    case MenuItemEnum.MI_RotateCounterClockwise: image.Transform(RotationTypeEnum.RT_Counterclockwise, false, false); break;
                    case MenuItemEnum.MI_RotateUpsideDown: image.Transform(RotationTypeEnum.RT_Upsidedown, false, false); break;
                    case MenuItemEnum.MI_FlipHorizontal: image.Transform(RotationTypeEnum.RT_NoRotation, true, false); break;
                    case MenuItemEnum.MI_FlipVertical: image.Transform(RotationTypeEnum.RT_NoRotation, false, true); break;
                }
                _document.Pages[i].Layout.Blocks.DeleteAll();
            }
            ClearThumbnails();
            Synchronizer?.ShowPage(_active);
            Invalidate();
        }

        private void MovePage(int delta)
        {
            if (_document == null || _active == null)
                return;
            int from = _document.Pages.IndexOf(_active), to = from + delta;
            if (from < 0 || to < 0 || to >= _document.Pages.Count)
                return;
            var order = new IntsCollection();
            for (int i = 0; i < _document.Pages.Count; i++)
                order.Add(i == from ? to : i == to ? from : i);
            OnRenumberingPages?.Invoke(this, new DIDocumentViewerEvents_OnRenumberingPagesEvent(order));
            _selected.Clear();
            _document.Pages.Renumber(order);
        }

        private void DeletePages()
        {
            var targets = Targets();
            if (targets.Count == 0)
                return;
            var e = new DIDocumentViewerEvents_OnDeletePagesEvent();
            OnDeletePages?.Invoke(this, e);
            if (e.cancel)
                return;
            foreach (int i in targets.OrderByDescending(i => i))
                _document.Pages.DeleteAt(i);
        }

        private void PagesChanged(object sender, EventArgs e)
        {
            if (IsHandleCreated && InvokeRequired)
                BeginInvoke(new Action(RefreshFromDocument));
            else
                RefreshFromDocument();
        }

        private void RefreshFromDocument()
        {
            if (_document == null)
                return;
            _selected.RemoveAll(i => i >= _document.Pages.Count);
            if (_active == null || _document.Pages.IndexOf(_active) < 0)
                ActivePage = _document.Pages.Count > 0 ? _document.Pages[0] : null;
            Relayout();
        }

        private int CellWidth => Math.Max(40, ClientSize.Width - 2 * Margin_);

        private int CellHeight => (int)(CellWidth * 1.414) + LabelHeight + Margin_;

        private void Relayout()
        {
            int count = _document?.Pages.Count ?? 0;
            AutoScrollMinSize = new Size(0, count * CellHeight + Margin_);
            Invalidate();
        }

        private void ScrollToActive()
        {
            if (_document == null || _active == null)
                return;
            int i = _document.Pages.IndexOf(_active);
            if (i < 0)
                return;
            int top = Margin_ + i * CellHeight, offset = -AutoScrollPosition.Y;
            if (top < offset || top + CellHeight > offset + ClientSize.Height)
                AutoScrollPosition = new Point(0, top);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            ClearThumbnails();
            Relayout();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_document == null)
                return;
            var g = e.Graphics;
            int first = Math.Max(0, (-AutoScrollPosition.Y) / CellHeight - 1);
            int last = Math.Min(_document.Pages.Count - 1, (-AutoScrollPosition.Y + ClientSize.Height) / CellHeight + 1);
            for (int i = first; i <= last; i++)
            {
                var page = _document.Pages[i];
                var cell = new Rectangle(Margin_, Margin_ + i * CellHeight + AutoScrollPosition.Y, CellWidth, CellHeight - Margin_);
                var thumb = Thumbnail(page);
                var area = new Rectangle(cell.X, cell.Y, cell.Width, cell.Height - LabelHeight);
                if (thumb != null)
                {
                    var fit = Fit(thumb.Size, area);
                    g.FillRectangle(Brushes.White, fit);
                    g.DrawImage(thumb, fit);
                    if (_selected.Contains(i))
                        using (var b = new SolidBrush(Color.FromArgb(70, SystemColors.Highlight)))
                            g.FillRectangle(b, fit);
                    if (ReferenceEquals(page, _active))
                        using (var pen = new Pen(SystemColors.Highlight, 3))
                            g.DrawRectangle(pen, fit);
                }
                TextRenderer.DrawText(g, (i + 1).ToString(), Font, new Rectangle(cell.X, cell.Bottom - LabelHeight, cell.Width, LabelHeight), Color.White, TextFormatFlags.HorizontalCenter);
            }
        }

        private static Rectangle Fit(Size size, Rectangle area)
        {
            double scale = Math.Min((double)area.Width / size.Width, (double)area.Height / size.Height);
            int w = (int)(size.Width * scale), h = (int)(size.Height * scale);
            return new Rectangle(area.X + (area.Width - w) / 2, area.Y + (area.Height - h) / 2, w, h);
        }

        private Bitmap Thumbnail(FRPage page)
        {
            try
            {
                string key = page.ImageDocument.ImagePath;
                if (!_thumbnails.TryGetValue(key, out var thumb))
                {
                    using (var full = page.ImageDocument.LoadBitmap())
                    {
                        var fit = Fit(full.Size, new Rectangle(0, 0, CellWidth, CellHeight - LabelHeight - Margin_));
                        thumb = new Bitmap(full, Math.Max(1, fit.Width), Math.Max(1, fit.Height));
                    }
                    _thumbnails[key] = thumb;
                }
                return thumb;
            }
            catch (Exception)
            {
                // A page closed under the viewer has no image any more.
                return null;
            }
        }

        private void ClearThumbnails()
        {
            foreach (var t in _thumbnails.Values)
                t.Dispose();
            _thumbnails.Clear();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            if (_document == null)
                return;
            int i = (e.Y - AutoScrollPosition.Y - Margin_) / CellHeight;
            if (i < 0 || i >= _document.Pages.Count)
                return;
            if (e.Button == MouseButtons.Left)
            {
                if ((ModifierKeys & Keys.Control) != 0)
                {
                    if (!_selected.Remove(i))
                        _selected.Add(i);
                    _anchor = i;
                }
                else if ((ModifierKeys & Keys.Shift) != 0 && _anchor >= 0)
                {
                    _selected.Clear();
                    for (int k = Math.Min(_anchor, i); k <= Math.Max(_anchor, i); k++)
                        _selected.Add(k);
                }
                else
                {
                    _selected.Clear();
                    _anchor = i;
                }
            }
            ActivePage = _document.Pages[i];
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_document != null)
                    _document.Pages.Changed -= PagesChanged;
                ClearThumbnails();
                _menu.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// One page with its blocks. Drawing with the left mouse button adds a block to the page
    /// (OnBlockAdded); the right button raises OnMouseButtonDown; Ctrl+wheel zooms.
    /// </summary>
    public class AxImageViewer : ScrollableControl, ISupportInitialize, ImageViewer
    {
        private FRPage _page;
        private LayoutBlocks _blocks;
        private ImageDocument _image;
        private Bitmap _bitmap;
        private float _zoom = 1f;
        private bool _fitWidth = true;
        private Point? _dragStart;
        private Rectangle _drag;

        public AxImageViewer()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            AutoScroll = true;
            BackColor = SystemColors.AppWorkspace;
            Commands = new ViewerCommands(Run);
            ContextMenuStrip = new ContextMenuStrip();
        }

        public event DIImageViewerEvents_OnBlockAddedEventHandler OnBlockAdded;
        public event DIImageViewerEvents_OnMouseButtonDownEventHandler OnMouseButtonDown;
        public event DIImageViewerEvents_OnProgressEventHandler OnProgress;

        /// <summary>
        /// The menu callers fill and show on a right click (OnMouseButtonDown); it is not shown by
        /// the control itself.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new ContextMenuStrip ContextMenuStrip { get; }

        /// <summary>Kept as the designer sets it; the control has no state of its own to restore.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AxHost.State OcxState { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ViewerCommands Commands { get; }

        /// <summary>The pages selected in the linked document viewer.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IntsCollection SelectedPagesIndices => Synchronizer?.Selection ?? new IntsCollection();

        internal ComponentSynchronizerClass Synchronizer { get; set; }

        /// <summary>
        /// Returns this control itself, whereas an AxHost wrapper's GetOcx returns the wrapped
        /// ActiveX object.
        /// </summary>
        public object GetOcx() => this;

        /// <summary>
        /// BeginInit and EndInit do nothing in this stub, whereas AxHost puts off creating the
        /// ActiveX control until EndInit.
        /// </summary>
        public void BeginInit() { }

        public void EndInit() { }

        /// <summary>Page pixel position to a position in this control.</summary>
        public void DocumentToScreen(int x, int y, out int screenX, out int screenY)
        {
            screenX = (int)Math.Round(x * _zoom) + AutoScrollPosition.X;
            screenY = (int)Math.Round(y * _zoom) + AutoScrollPosition.Y;
        }

        internal void ShowPage(FRPage page)
        {
            if (IsHandleCreated && InvokeRequired)
            {
                BeginInvoke(new Action(() => ShowPage(page)));
                return;
            }
            if (_blocks != null)
                _blocks.Changed -= BlocksChanged;
            if (_image != null)
                _image.Changed -= ImageChanged;
            _page = page;
            _blocks = page?.Layout.Blocks;
            _image = page?.ImageDocument;
            if (_blocks != null)
                _blocks.Changed += BlocksChanged;
            if (_image != null)
                _image.Changed += ImageChanged;
            LoadBitmap();
        }

        private void LoadBitmap()
        {
            _bitmap?.Dispose();
            _bitmap = null;
            try
            {
                if (_image != null)
                {
                    _bitmap = _image.LoadBitmap();
                    var handler = OnProgress;
                    if (handler != null)
                        handler(100, out bool cancel);
                }
            }
            catch (Exception)
            {
                // A closed page shows nothing.
                _bitmap = null;
            }
            ApplyZoom();
        }

        private void BlocksChanged(object sender, EventArgs e)
        {
            if (IsHandleCreated && InvokeRequired)
                BeginInvoke(new Action(Invalidate));
            else
                Invalidate();
        }

        private void ImageChanged(object sender, EventArgs e)
        {
            if (IsHandleCreated && InvokeRequired)
                BeginInvoke(new Action(LoadBitmap));
            else
                LoadBitmap();
        }

        private void Run(MenuItemEnum command)
        {
            switch (command)
            {
                case MenuItemEnum.MI_FitWidth:
                    _fitWidth = true;
                    break;
                case MenuItemEnum.MI_ZoomIn:
                    _fitWidth = false;
                    _zoom = Math.Min(8f, _zoom * 1.25f);
                    break;
                case MenuItemEnum.MI_ACTUAL_SIZE:
                    _fitWidth = false;
                    _zoom = 1f;
                    break;
                default:
                    // MI_ROTATEZERO and layout commands: the view is never turned; nothing to reset.
                    break;
            }
            ApplyZoom();
        }

        private void ApplyZoom()
        {
            if (_bitmap != null && _fitWidth)
                _zoom = Math.Max(0.05f, (float)(ClientSize.Width - SystemInformation.VerticalScrollBarWidth) / _bitmap.Width);
            AutoScrollMinSize = _bitmap == null ? Size.Empty : new Size((int)(_bitmap.Width * _zoom), (int)(_bitmap.Height * _zoom));
            Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (_fitWidth)
                ApplyZoom();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_bitmap == null)
                return;
            var g = e.Graphics;
            var dest = new Rectangle(AutoScrollPosition.X, AutoScrollPosition.Y, (int)(_bitmap.Width * _zoom), (int)(_bitmap.Height * _zoom));
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
            g.DrawImage(_bitmap, dest);
            if (_blocks != null)
            {
                foreach (var block in _blocks.ToList())
                {
                    var r = block.Region.BoundingRectangle;
                    var color = BlockColor(block);
                    var rect = new Rectangle((int)(r.Left * _zoom) + AutoScrollPosition.X, (int)(r.Top * _zoom) + AutoScrollPosition.Y,
                        (int)(r.Width * _zoom), (int)(r.Height * _zoom));
                    using (var fill = new SolidBrush(Color.FromArgb(40, color)))
                        g.FillRectangle(fill, rect);
                    using (var pen = new Pen(color, 2))
                        g.DrawRectangle(pen, rect);
                    var description = block.get_UserProperty("VisualComponents.BlockDescription") as string;
                    if (!string.IsNullOrEmpty(description))
                        TextRenderer.DrawText(g, description, Font, new Point(rect.X + 2, rect.Y + 2), color);
                }
            }
            if (_dragStart.HasValue)
                using (var pen = new Pen(Color.Blue, 1) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash })
                    g.DrawRectangle(pen, _drag);
        }

        /// <summary>The block's "VisualComponents.BlockColor" (an OLE colour number) or a colour by block type.</summary>
        private static Color BlockColor(IBlock block)
        {
            var value = block.get_UserProperty("VisualComponents.BlockColor");
            if (value is int ole)
                return ColorTranslator.FromOle(ole);
            if (value is Color c)
                return c;
            switch (block.Type)
            {
                case BlockTypeEnum.BT_Barcode: return Color.DarkOrange;
                case BlockTypeEnum.BT_Table: return Color.SeaGreen;
                default: return Color.RoyalBlue;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            var button = e.Button == MouseButtons.Right ? MouseButtonEnum.CMB_Right : e.Button == MouseButtons.Middle ? MouseButtonEnum.CMB_Middle : MouseButtonEnum.CMB_Left;
            OnMouseButtonDown?.Invoke(this, new DIImageViewerEvents_OnMouseButtonDownEvent(button, e.X, e.Y));
            if (e.Button == MouseButtons.Left && _bitmap != null && _page != null)
            {
                _dragStart = e.Location;
                _drag = new Rectangle(e.Location, Size.Empty);
                Capture = true;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!_dragStart.HasValue)
                return;
            var s = _dragStart.Value;
            _drag = Rectangle.FromLTRB(Math.Min(s.X, e.X), Math.Min(s.Y, e.Y), Math.Max(s.X, e.X), Math.Max(s.Y, e.Y));
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!_dragStart.HasValue)
                return;
            _dragStart = null;
            Capture = false;
            Invalidate();
            if (_drag.Width < 4 || _drag.Height < 4 || _page == null || _bitmap == null)
                return;
            // The drawn rectangle in page pixels, kept on the page.
            int l = (int)((_drag.Left - AutoScrollPosition.X) / _zoom), t = (int)((_drag.Top - AutoScrollPosition.Y) / _zoom);
            int r = (int)((_drag.Right - AutoScrollPosition.X) / _zoom), b = (int)((_drag.Bottom - AutoScrollPosition.Y) / _zoom);
            l = Math.Max(0, Math.Min(_bitmap.Width, l));
            r = Math.Max(0, Math.Min(_bitmap.Width, r));
            t = Math.Max(0, Math.Min(_bitmap.Height, t));
            b = Math.Max(0, Math.Min(_bitmap.Height, b));
            if (r - l < 2 || b - t < 2)
                return;
            var region = new FRRegion();
            region.AddRect(l, t, r, b);
            var blocks = _page.Layout.Blocks;
            blocks.AddNew(BlockTypeEnum.BT_Text, region, blocks.Count);
            OnBlockAdded?.Invoke(this, new DIImageViewerEvents_OnBlockAddedEvent(blocks.Count - 1));
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if ((ModifierKeys & Keys.Control) != 0 && _bitmap != null)
            {
                _fitWidth = false;
                _zoom = e.Delta > 0 ? Math.Min(8f, _zoom * 1.25f) : Math.Max(0.05f, _zoom / 1.25f);
                ApplyZoom();
                return;
            }
            base.OnMouseWheel(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ShowPage(null);
                _bitmap?.Dispose();
                ContextMenuStrip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
