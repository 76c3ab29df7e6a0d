/*
 * Draws the column header strip of a ListViewBox and handles mouse input on it. A paint fills the
 * background, optionally draws a one-pixel divider along the top, then wraps each visible column
 * in a HeaderColumn and passes it to the view's active style. The style reads geometry, text,
 * flags and live hover/press state from that wrapper. Mouse handlers keep the highlighted column
 * and left-button state that HeaderColumn reads, and forward moves, presses and releases to the
 * view's ColumnResizer. A motionless left click toggles sorting, and a double-click auto-sizes a
 * column, raising sizing and sorting events on the document and the view.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QuateTo.Controls;

namespace QuaneRaControls
{
    internal class HeaderControl : Control
    {
        /// <summary>
        /// Wrapper for one visible column that the style's drawing code reads. Its state properties
        /// read the owning header's fields and the current mouse position each time they are
        /// queried, so one instance reflects the moment it is drawn.
        /// </summary>
        internal class HeaderColumn
        {
            private readonly HeaderControl header;
            private readonly ListViewBox.VisibleColumn vcol;
            private readonly Borders.Border activeBorder;
            private readonly ListViewBox view;

            public HeaderColumn(HeaderControl header, ListViewBox.VisibleColumn vcol, Borders.Border activeBorder)
            {
                this.header = header;
                this.vcol = vcol;
                this.activeBorder = activeBorder;

                this.view = header._view;
            }

            public bool IsLast
            {
                get { return ListViewBox.IsLastColumn(vcol.Column); }
            }

            public Rectangle Rect
            {
                get
                {
                    var r = vcol.Rect;
                    // With the divider shown, the rectangle starts one pixel lower and is one
                    // pixel shorter so it does not cover the divider line. Its height comes from
                    // the header, not the column. It is also shifted left by the active border
                    // width. Example: header height 24 with divider gives top r.Top+1 and height
                    // 23.
                    int top = r.Top + (header._divider ? 1 : 0);
                    int h = header.ClientRectangle.Height - (header._divider ? 1 : 0);
                    return new Rectangle(r.Left - activeBorder.Width, top, r.Width, h);
                }
            }

            public bool IsResizing
            {
                get { return view.ColumnResizer.IsResizing; }
            }

            public bool IsSortable
            {
                get { return vcol.Column.IsSortable; }
            }

            /// <summary>
            /// Pushed needs three things at once: the left button held on the header, the cursor
            /// over this column, and no column resize in progress.
            /// </summary>
            public bool IsPushed
            {
                get { return header._leftMouseIsDown && IsHighlighted && !IsResizing; }
            }

            public bool IsHighlighted
            {
                get
                {
                    // Tests the live cursor position, converted to header client coordinates,
                    // rather than the last event position. No column highlights while a resize
                    // drag is running.
                    return IsResizing ? false : Rect.Contains(header.PointToClient(MousePosition));
                }
            }

            public bool FitLastColumn
            {
                get { return header._view.FitLastColumn; }
            }

            private bool IsSizable
            {
                get { return vcol.Column.IsSizable; }
            }

            public bool ShowHelpIcons
            {
                get
                {
                    return view.HelpIcons && IsHighlighted;
                }
            }

            public string Text
            {
                get { return vcol.Column.HeaderText; }
            }

            public TextFormatFlags TextFlags
            {
                get
                {
                    return GetFlags(vcol.Column);
                }
            }

            public Font Font
            {
                get { return vcol.Column.HeaderFont; }
            }

            /// <summary>
            /// Yields nothing unless help icons are enabled. Otherwise it yields up to two lock
            /// icons. The size lock shows for a non-sizable column or for the last column while it
            /// is stretched to fit. The sort lock shows for a non-sortable column.
            /// </summary>
            public IEnumerable<CommonImages> Images
            {
                get
                {
                    if (view.HelpIcons)
                    {
                        // size icon
                        if (!IsSizable || (IsLast && view.FitLastColumn))
                        {
                            yield return CommonImages.SizeLock;
                        }

                        // sort icon
                        if (!IsSortable)
                        {
                            yield return CommonImages.SortLock;
                        }
                    }
                }
            }

            public CommonImages SortImage
            {
                get 
                {
                    CommonImages image = CommonImages.None;
                    // Only a ListDocBox document supplies a sort image; any other document, or
                    // none, gives CommonImages.None.
                    var doc = view.UsedDocument as ListDocBox;
                    if (doc != null)
                    {
                        image = doc.GetSortImage(vcol.Column);
                    }
                    return image;
                }
            }
        }

        internal const int DelimiterSpacing = 4;
        private const int DividerPenWidth = 1;
        private const TextFormatFlags HeaderTextFlags = TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix |
                    TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter;

        private readonly Pen _dividerPen;
        private readonly Font _headerFont;
        private readonly ListViewBox _view;
        private readonly ListViewBox.VisibleColumns _visibleColumns;
        private readonly IToolTip _toolTipColumn;
        /// <summary>
        /// The column under the cursor while no left button is held. It supplies the tooltip text
        /// and is cleared on mouse leave and after each left release.
        /// </summary>
        private ColumnNode _highlightedColumn;
        private bool _dirtyHeader;
        /// <summary>
        /// Set on left press and cleared on left release. HeaderColumn.IsPushed reads it, and
        /// OnMouseUp needs it to accept a sort click.
        /// </summary>
        private bool _leftMouseIsDown;
        /// <summary>
        /// The last mouse-move position in header coordinates. OnMouseUp compares it with the
        /// release point, and OnDoubleClick uses it because the double-click event carries no
        /// location.
        /// </summary>
        private Point _oldCurPos;
        /// <summary>
        /// Gates painting: OnPaint draws nothing while it is false, and the Divider and DirtyHeader
        /// setters only invalidate while it is true.
        /// </summary>
        private bool _redraw;
        private bool _divider;

        /// <summary>
        /// Shared setup. The public constructor only chains to this one.
        /// </summary>
        private HeaderControl(ListViewBox view)
        {
            _view = view;
            _visibleColumns = view.VColumns;
            _redraw = true;
            TabStop = false;
            _dividerPen = new Pen(new SolidBrush(Color.FromArgb(199, 197, 178)), DividerPenWidth);
            _headerFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
            _toolTipColumn = new ToolTipImpl();
            _dirtyHeader = true;
            _oldCurPos = Point.Empty;
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.FixedHeight, true);
            // The header is neither a tab stop nor selectable; mouse presses hand focus to the
            // view instead.
            SetStyle(ControlStyles.Selectable, false);
        }

        public HeaderControl(ListViewBox view, ColumnNode root) : this(view)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _dividerPen.Dispose();
                _headerFont.Dispose();
                ((ToolTipImpl)_toolTipColumn).Dispose();
            }
            base.Dispose(disposing);
        }

        public bool Divider
        {
            get { return _divider; }
            set
            {
                if (_divider != value)
                {
                    _divider = value;
                    // The new value is stored either way. An immediate repaint happens only when
                    // both the view and this header allow redrawing.
                    if (_view.Redraw && _redraw)
                    {
                        Invalidate();
                    }
                }
            }
        }

        internal bool DirtyHeader
        {
            set
            {
                // Because of the OR, assigning false never clears the flag. The constructor
                // already sets it true, so every assignment with _redraw on forces an invalidate
                // plus a synchronous Update.
                _dirtyHeader |= value;
                if (_dirtyHeader && _redraw)
                {
                    Invalidate();
                    Update();
                }
            }
        }

        internal bool Redraw
        {
            get { return _redraw; }
            set
            {
                // The OR lets this setter switch redrawing on but never off; assigning false
                // leaves _redraw as it was and does not invalidate.
                _redraw |= value;
                if (value) Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            if (!_redraw) return;

            // The two gradient appearances get the gradient brush and all others the plain one.
            // The whole client area is filled first so the columns draw on top.
            pe.Graphics.FillRectangle(
                _view.Appearance == XPStyle.Gradient || _view.Appearance == XPStyle.GradientGray ? LVGlobals.StandardGradientBrush : LVGlobals.StandardBrush,
                ClientRectangle);

            if (_divider)
            {
                // The divider sits on the top edge, which is the row HeaderColumn.Rect skips when
                // the divider is on.
                pe.Graphics.DrawLine(_dividerPen, ClientRectangle.Left, ClientRectangle.Top, ClientRectangle.Right, ClientRectangle.Top);
            }

            DrawHeaderColumns(pe.Graphics);
        }

        private void DrawHeaderColumns(Graphics g)
        {
            foreach (ListViewBox.VisibleColumn c in _visibleColumns)
            {
                // A fresh HeaderColumn is built for every visible column on every paint, so its
                // state is never stale.
                _view.ActiveStyle.DrawHeaderColumn(g, new HeaderColumn(this, c, _view.ActiveBorder));
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // Clearing highlight, cursor and tooltip and then invalidating removes the hover look
            // once the mouse leaves.
            _highlightedColumn = null;
            Cursor = Cursors.Default;
            _toolTipColumn.Active = false;
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!Enabled)
                return;
            if (_oldCurPos.X == 0)
                _oldCurPos.X = e.X;
            
            // Header coordinates are converted through the screen into the view's client
            // coordinates. The visible-column hit test and the resizer both work in the view's
            // space.
            Point lp = _view.PointToClient(PointToScreen(e.Location));

            // The highlight only follows the cursor while the left button is up, so dragging keeps
            // the original column highlighted.
            if ((!_leftMouseIsDown))
            {
                ListViewBox.VisibleColumn vc = _visibleColumns.GetColumnAt(lp.X);
                ColumnNode node = (vc != null) ? vc.Column : null;

                // Compared by reference so that moving within the same column causes no repaint;
                // only entering another column, or leaving all columns, does.
                if (!ReferenceEquals(_highlightedColumn, node))
                {
                    _highlightedColumn = node;
                    Invalidate(false);
                }
            }
            else // left mouse down
            {
                // During a left drag the header is only marked dirty; it is not repainted here.
                _dirtyHeader = true;
            }

            // The resizer sees every move while enabled, pressed or not, which lets it show resize
            // feedback and drag column edges.
            _view.ColumnResizer.HandleMouseMove(lp);

            // The tooltip is only shown for a hovered column while no button is held and the view
            // allows tooltips.
            if (_view.AllowTooltips && _highlightedColumn != null && e.Button == MouseButtons.None)
            {
                if (!_toolTipColumn.Active)
                {
                    _toolTipColumn.Active = true;
                }

                // The text is only set when it differs, so plain movement within one column does
                // not reset the tooltip.
                if (_toolTipColumn.GetToolTip(this) != _highlightedColumn.HeaderText)
                {
                    _toolTipColumn.SetToolTip(this, _highlightedColumn.HeaderText);
                }
            }

            _oldCurPos = new Point(e.X, e.Y);
        }


        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Focus goes to the view on any press, because the header itself cannot be selected.
            _view.Focus();

            if (e.Button == MouseButtons.Left)
            {
                _leftMouseIsDown = true;
                // Invalidate(false) repaints so the style can draw the pressed column via
                // IsPushed.
                Invalidate(false);
            }

            // Every button press reaches the resizer in view coordinates, which is what starts a
            // resize drag.
            _view.ColumnResizer.HandleMouseDown(e.Button,
                                                _view.PointToClient(PointToScreen(e.Location)));
        }


        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (e.Button == MouseButtons.Left)
            {
                // A sort needs the left press to have started on the header, no resize in
                // progress, and the release point to equal the last recorded move position. Any
                // movement after the last move event cancels it.
                if (_leftMouseIsDown && !_view.ColumnResizer.IsResizing
                    && _oldCurPos.Equals(new Point(e.X, e.Y))
                    )
                {
                    ListViewBox.VisibleColumn dc = _visibleColumns.GetColumnAt(e.Location.X);
                    if (dc != null)
                    {
                        if (dc.Column.IsSortable)
                        {
                            int columnId = dc.Column.ID;
                            var doc = _view.UsedDocument as ListDocBox;
                            // Sorting needs a ListDocBox document and the view's OnColumnSorting
                            // must return true; a false answer skips the whole change.
                            if (doc != null && _view.OnColumnSorting(new ListControlBoxCancelEventArgs(columnId)))
                            {
                                // buffer the order, reset it and raise the event accordingly.
                                SortOrder oldOrder = doc.SortingOrder;
                                int oldCol = doc.SortColumnID;
                                // The column switch is made with document updates disabled; the
                                // order change below runs outside that scope.
                                using (new Common.DocumentUpdateDisabler(doc))
                                {
                                    doc.SortColumnID = columnId;
                                }
                                // Toggles the order: Ascending becomes Descending, while
                                // Descending and None become Ascending. For example, a first click
                                // on an unsorted document gives Ascending and a second gives
                                // Descending.
                                switch (doc.SortingOrder)
                                {
                                    case SortOrder.Ascending:
                                        doc.SortingOrder = SortOrder.Descending;
                                        break;
                                    case SortOrder.Descending:
                                        doc.SortingOrder = SortOrder.Ascending;
                                        break;
                                    case SortOrder.None:
                                        doc.SortingOrder = SortOrder.Ascending;
                                        break;
                                }
                                // Sorted is raised and sub-controls hidden only if the column or
                                // the order actually differ from the values saved before the
                                // change.
                                if (oldOrder != doc.SortingOrder || oldCol != doc.SortColumnID)
                                {
                                    _view.OnColumnSorted(new ListControlBoxSortEventArgs(columnId, doc.SortingOrder));
                                    _view.HideAllSubControl();
                                }
                                Invalidate();
                            }
                        }
                    }
                }
                // Any left release ends the pressed state and drops the highlight, whether or not
                // a sort happened.
                _highlightedColumn = null;
                _leftMouseIsDown = false;
            }
            else if (e.Button == MouseButtons.Right)
            {
                Point lp = _view.PointToClient(PointToScreen(e.Location));
                // A right release opens the column-header menu at the view-relative point.
                _view.ShowMenu(ControlPart.ColumnHeader, lp);
            }

            if (Focused) _view.Focus();

            // The resizer handles the release after the sort check, so IsResizing above still
            // reflects the drag in progress.
            _view.ColumnResizer.HandleMouseUp(e);
            Invalidate();
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            // Uses the last move position converted to view coordinates, together with the header
            // height, to find the column whose resize edge was double-clicked.
            ColumnNode col = _visibleColumns.GetResizeColumn(
                _view.PointToClient(PointToScreen(_oldCurPos)), Height);
            // The column is only auto-sized if both the document and the view allow sizing.
            if (col != null && FireColumnSizing(col))
            {
                _view.HideAllSubControl();
                int newWidth = _view.GetAutoColumnWidth(col);
                // A measured width of 0 leaves the column unchanged, and widths under 10 are
                // raised to 10; for example, 6 becomes 10. FireColumnSized still runs in both
                // cases.
                if (newWidth != 0)
                {
                    if (newWidth < 10)
                    {
                        newWidth = 10;
                    }

                    col.Width = newWidth;
                    _dirtyHeader = true;
                    _view.UpdateColumns();
                }
                FireColumnSized(col);
            }
        }

        private Font GetHeaderFont(IColumnNode column)
        {
            return column.HeaderFont ?? _headerFont;
        }

        internal int GetAutoColumnWidth(ColumnNode column)
        {
            // The result is 2 pixels of padding plus the header text width measured with the
            // header font and alignment flags. If a sort image shows, its width plus another 2
            // pixels are added. Example: text 60 and image 16 give 2+60+16+2 = 80.
            int width = 2;
            using (Graphics graph = _view.GetLVGraphics(null))
            {
                width += _view.ActiveStyle.GetTextWidth(graph, column.HeaderText,
                                                        GetHeaderFont(column), GetFlags(column));
            }
            // is column image visible ??
            var doc = _view.UsedDocument as ListDocBox;

            if (doc != null && doc.GetSortImage(column) != CommonImages.None)
            {
                width += CommonImageManager.Singleton.ImageList.ImageSize.Width;
                width += 2;
            }
            return width;
        }

        /// <summary>
        /// The base flags are single-line, end-ellipsis, no-prefix and vertically centered. Left
        /// alignment adds nothing, while Center and Right add the matching horizontal flag.
        /// </summary>
        private static TextFormatFlags GetFlags(ColumnNode column)
        {
            TextFormatFlags flags = TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix |
                                TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter;
            switch (column.ItemAlignment)
            {
                case HorizontalAlignment.Left:
                    flags = flags;
                    break;
                case HorizontalAlignment.Center:
                    flags |= TextFormatFlags.HorizontalCenter;
                    break;
                case HorizontalAlignment.Right:
                    flags |= TextFormatFlags.Right;
                    break;
            }
            return flags;
        }

        private bool FireColumnSizing(ColumnNode column)
        {
            bool result = true;
            var doc = _view.UsedDocument as ListDocBox;
            if (doc != null)
            {
                result = doc.OnColumnSizing(column.ID);
            }

            // The result is the AND of the document's and the view's answers, and the view is
            // asked even after the document refuses. Document false with view true gives false.
            result &= _view.OnColumnSizing(new ListControlBoxCancelEventArgs(column.ID));
            return result;
        }

        /// <summary>
        /// The document is notified before the view; a document that is not a ListDocBox is
        /// skipped.
        /// </summary>
        private void FireColumnSized(ColumnNode column)
        {
            var doc = _view.UsedDocument as ListDocBox;
            if (doc != null)
            {
                doc.OnColumnSized(column.ID);
            }
            _view.OnColumnSized(new ListControlBoxEventArgs(column.ID));
        }
    }
}
