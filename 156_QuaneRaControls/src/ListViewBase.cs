/*
 * An owner-drawn control whose nodes live in a document; the view only lays out and draws them.
 * VisibleNodes caches the rows for the current scroll position. Most setters mark that cache or
 * the view dirty, call UpdateScrollBars when the content size may change, and repaint through
 * InvalidateIfRedraw, which SuspendUpdate and Redraw can hold back. OnPaint walks the cached rows.
 * Mouse and keyboard handlers find a row with GetVisibleNode, then call SelectNode,
 * ToggleExpandNode or ScrollToNode. The document calls back through the internal raisers, and
 * those raise the public events.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using QuaneRaControls.Borders;
using QuaneRaControls.Common;
using QuaneRaControls.Styles;

namespace QuaneRaControls
{
	/// <summary>
	/// The owner-drawn list view all list controls derive from: it shows the visible nodes of its
	/// document as indented rows (expand box, check box, icon, text) under an optional caption,
	/// with its own scroll bars, and handles selection, expanding and the keyboard. ListViewBox
	/// adds columns and a header, ListViewTree editing, ListViewCombo the drop-down.
	/// </summary>
	public partial class ListViewBase : Control, IListViewBase
	{
		/// <summary>
		/// This becomes null when the Document setter is given null, as Dispose does. Members that
		/// read it check for null first.
		/// </summary>
		private ListDocBase _document;
		/// <summary>
		/// ViewIsRegistered means the view created its own document. DocIsShared means the caller
		/// passed one in. The value is set only in the constructor.
		/// </summary>
		private DocViewRelation _documentUsage;
		private readonly VisualStyle _style;
		private readonly Border _border;
		private readonly ListViewCaption _caption;
		private readonly VerticalScrollbar _verSB;
		private readonly HorizontalScrollbar _horSB;
		private readonly VisibleNodes _vnodes;
		private readonly ToolTip _toolTip;
		/// <summary>
		/// A 500 ms tick, exposed as ErrorTimer.
		/// </summary>
		private readonly Timer _errorTimer;
		private readonly QuickSearch _quickSearch;

		private bool _allowTooltips = ListViewDefaults.AllowTooltips;
		private bool _showVScrollBar = ListViewDefaults.ListViewVScrollBar;
		private bool _showHScrollBar = ListViewDefaults.ListViewHScrollBar;
		private bool _fullRowSelect = ListViewDefaults.FullRowSelect;
		private SelectionMode _selectionMode = ListViewDefaults.Selection;
		private RowLinesMode _rowLinesMode = ListViewDefaults.RowLines;
		private bool _autoFitRow = ListViewDefaults.AutoFitRow;
		private int _rowHeight = ListViewDefaults.RowHeight;
		private int _indent = ListViewDefaults.Indent;
		private int _initialIndent = ListViewDefaults.RootIndent;
		private bool _treeLines = ListViewDefaults.TreeLines;
		private bool _treeLinesForRootItem = ListViewDefaults.TreeLinesForRootItem;
		private bool _checkBoxes = ListViewDefaults.ShowCheckBoxes;
		private bool _showNodeIcon = ListViewDefaults.ShowNodeIcon;
		// Never null: ListViewCombo reads its image size whenever ShowNodeIcon is set.
		private ImageList _iconImageList = new ImageList();
		private bool _invertHierarchy = ListViewDefaults.InvertHierarchy;
		private bool _selectParentOnCollapse = ListViewDefaults.SelectParentOnCollapse;
		/// <summary>
		/// Combined with _suspendCount in the Redraw getter.
		/// </summary>
		private bool _redraw = true;
		/// <summary>
		/// OnPaint clears this at its end.
		/// </summary>
		private bool _dirtyView = true;
		/// <summary>
		/// The nesting depth of SuspendUpdate calls. Painting stays off while it is above zero.
		/// </summary>
		private int _suspendCount;
		/// <summary>
		/// Set by OnKeyDownBase, so that the following OnKeyDown does not raise KeyDown a second
		/// time.
		/// </summary>
		private bool _keyDownRaised;
		/// <summary>
		/// Set when the left button goes down on a row's text or icon. It is cleared on mouse up,
		/// or once a drag starts.
		/// </summary>
		private bool _dragCandidate;

		#region Events

		public event EventHandler<ListControlCancelEventArgs> SelectionChanging;
		public event EventHandler<ListControlEventArgs> SelectionChanged;
		public event EventHandler<ListControlCancelEventArgs> BranchOpening;
		public event EventHandler<ListControlEventArgs> BranchOpened;
		public event EventHandler<ListControlCancelEventArgs> BranchClosing;
		public event EventHandler<ListControlEventArgs> BranchClosed;
		public event EventHandler<ListControlToolTipEventArgs> NeedToolTip;
		public event EventHandler<ListControlEventArgs> NodeCheckStateChanged;
		public event EventHandler<ListControlEventArgs> NodeClicked;
		public event EventHandler<ListControlEventArgs> NodeDoubleClicked;
		public event EventHandler<ListControlDragEventArgs> NodeDragging;

		#endregion

		public ListViewBase()
			: this(null)
		{
		}

		/// <summary>
		/// A view without a document of its own gets one of the kind its nodes need: a tree
		/// document for ListViewTree, a column document for ListViewBox, a plain one otherwise.
		/// </summary>
		public ListViewBase(ListDocBase document)
		{
			// UserPaint, AllPaintingInWmPaint and OptimizedDoubleBuffer put all drawing in OnPaint
			// with double buffering. ResizeRedraw repaints on resize, and Selectable lets the view
			// take focus.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
				| ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);

			_style = VisualStyle.Create(ListViewDefaults.Appearance);
			_style.FallbackStyle = ListViewDefaults.AppearanceFallback;
			_border = Border.Create(ListViewDefaults.Border);
			_caption = new ListViewCaption(_border);
			_toolTip = new ToolTip { AutoPopDelay = ListViewDefaults.TooltipDuration };
			_errorTimer = new Timer { Interval = 500 };
			// VisibleNodes is created before the document is attached, because the document can
			// ask the view for its rows.
			_vnodes = new VisibleNodes(this);

			_verSB = new VerticalScrollbar { ActiveStyle = _style, Visible = false };
			_horSB = new HorizontalScrollbar { ActiveStyle = _style, Visible = false };
			// The lambdas call the virtual handlers, so overrides in derived views receive every
			// scroll.
			_verSB.Scroll += (sender, e) => VerSB_Scroll(sender, e);
			_horSB.Scroll += (sender, e) => HorSB_Scroll(sender, e);
			Controls.Add(_verSB);
			Controls.Add(_horSB);

			BackColor = SystemColors.Window;

			if (document == null)
			{
				// The checks run in the base constructor against the runtime type. They test
				// ListViewTree first, so a class deriving from both checks would get a tree
				// document.
				document = this is ListViewTree ? new ListDocTree() : this is ListViewBox ? new ListDocBox() : new ListDocBase();
				_documentUsage = DocViewRelation.ViewIsRegistered;
			}
			else
				_documentUsage = DocViewRelation.DocIsShared;
			// Set on the field: the setter's layout work calls members the derived views
			// have not set up yet.
			_document = document;
			// This is the same attach and subscribe that the Document setter does, without its
			// layout calls.
			_document.AttachView(this);
			_document.VisibleCountChanged += Document_VisibleCountChanged;
			// Created last, when the document is already in place.
			_quickSearch = new QuickSearch(this);
		}

		protected override Size DefaultSize
		{
			get { return ListViewDefaults.ListViewSize; }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Going through the setter detaches the view and unsubscribes it, so a shared
				// document stops calling back into a disposed view.
				Document = null;
				_errorTimer.Dispose();
				_toolTip.Dispose();
				_quickSearch.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Document

		/// <summary>The document whose nodes the view shows.</summary>
		[Browsable(false)]
		protected internal ListDocBase Document
		{
			get { return _document; }
			set
			{
				// Assigning the current document again does nothing, so a document is never
				// attached twice.
				if (_document == value)
					return;
				if (_document != null)
				{
					_document.VisibleCountChanged -= Document_VisibleCountChanged;
					_document.DetachView(this);
				}
				_document = value;
				if (_document != null)
				{
					_document.AttachView(this);
					_document.VisibleCountChanged += Document_VisibleCountChanged;
				}
				// The rows and the scroll ranges are rebuilt for the new document, even when it is
				// null.
				DirtyVisibleNodes = true;
				UpdateScrollBars();
				InvalidateIfRedraw();
			}
		}

		private void Document_VisibleCountChanged(object sender, EventArgs e)
		{
			DirtyVisibleNodes = true;
			UpdateScrollBars();
		}

		[Browsable(false)]
		public virtual IListBaseDocument UsedDocument
		{
			get { return _document; }
			// A document that is not a ListDocBase becomes null through the cast, and that
			// detaches the current one.
			set { Document = value as ListDocBase; }
		}

		[Browsable(false)]
		public DocViewRelation DocumentUsage
		{
			get { return _documentUsage; }
		}

		/// <summary>The active node of the document, or null.</summary>
		[Browsable(false)]
		public ITreeNode ActiveNode
		{
			// Asks the document for a node whose Active flag is set.
			get { return _document == null ? null : _document.GetNode(n => n.Active); }
		}

		#endregion

		#region Appearance

		internal VisualStyle ActiveStyle
		{
			get { return _style; }
		}

		internal Border ActiveBorder
		{
			get { return _border; }
		}

		internal ListViewCaption CaptionControl
		{
			get { return _caption; }
		}

		public virtual XPStyle Appearance
		{
			get { return _style.Name; }
			set
			{
				if (_style.SetStyle(value))
					InvalidateIfRedraw();
			}
		}

		public virtual XPStyle AppearanceFallback
		{
			get { return _style.FallbackStyle; }
			set { _style.FallbackStyle = value; }
		}

		public virtual BorderStyle BorderStyle
		{
			get { return _border.Name; }
			set
			{
				if (_border.SetBorder(value))
				{
					UpdateScrollBars();
					InvalidateIfRedraw();
				}
			}
		}

		public Color BorderColor
		{
			get { return _border.LineColor; }
			set { _border.LineColor = value; InvalidateIfRedraw(); }
		}

		public virtual bool Caption
		{
			get { return _caption.IsVisible; }
			set
			{
				_caption.IsVisible = value;
				DirtyVisibleNodes = true;
				UpdateScrollBars();
				InvalidateIfRedraw();
			}
		}

		public Color CaptionBackColor
		{
			get { return _caption.BackColor; }
			set { _caption.BackColor = value; InvalidateIfRedraw(); }
		}

		public Color CaptionTextColor
		{
			get { return _caption.TextColor; }
			set { _caption.TextColor = value; InvalidateIfRedraw(); }
		}

		public Font CaptionFont
		{
			get { return _caption.Font; }
			set { _caption.Font = value; InvalidateIfRedraw(); }
		}

		public int CaptionHeight
		{
			get { return _caption.Height; }
			set
			{
				_caption.Height = value;
				DirtyVisibleNodes = true;
				UpdateScrollBars();
				InvalidateIfRedraw();
			}
		}

		public string CaptionText
		{
			get { return _caption.Text; }
			set { _caption.Text = value; InvalidateIfRedraw(); }
		}

		public int CaptionIconIndex
		{
			get { return _caption.IconIndex; }
			set { _caption.IconIndex = value; InvalidateIfRedraw(); }
		}

		public bool AllowTooltips
		{
			get { return _allowTooltips; }
			set { _allowTooltips = value; }
		}

		public int TooltipDuration
		{
			get { return _toolTip.AutoPopDelay; }
			set { _toolTip.AutoPopDelay = value; }
		}

		public virtual bool VerticalScrollBar
		{
			get { return _showVScrollBar; }
			set { _showVScrollBar = value; UpdateScrollBars(); }
		}

		public bool HorizontalScrollBar
		{
			get { return _showHScrollBar; }
			set { _showHScrollBar = value; UpdateScrollBars(); }
		}

		public virtual bool FullRowSelect
		{
			get { return _fullRowSelect; }
			set { _fullRowSelect = value; InvalidateIfRedraw(); }
		}

		public SelectionMode SelectionMode
		{
			get { return _selectionMode; }
			set { _selectionMode = value; }
		}

		public Color SelectionColor
		{
			get { return _style.SelectionColor; }
			set { _style.SelectionColor = value; InvalidateIfRedraw(); }
		}

		public DashStyle CursorStyle
		{
			get { return _style.FocusPenDashStyle; }
			set { _style.FocusPenDashStyle = value; InvalidateIfRedraw(); }
		}

		public Color CursorColor
		{
			get { return _style.FocusPenColor; }
			set { _style.FocusPenColor = value; InvalidateIfRedraw(); }
		}

		public virtual Font ItemFont
		{
			get { return _style.Font; }
			set { _style.Font = value; InvalidateIfRedraw(); }
		}

		public Color ItemFontColor
		{
			get { return _style.ItemBrushColor; }
			set { _style.ItemBrushColor = value; InvalidateIfRedraw(); }
		}

		public Color ItemFontColorSelected
		{
			get { return _style.ItemBrushColorSelected; }
			set { _style.ItemBrushColorSelected = value; InvalidateIfRedraw(); }
		}

		public Color DisabledItemBackgroundColor
		{
			get { return _style.BackColorDisabled; }
			set { _style.BackColorDisabled = value; InvalidateIfRedraw(); }
		}

		public RowLinesMode RowLinesMode
		{
			get { return _rowLinesMode; }
			set { _rowLinesMode = value; InvalidateIfRedraw(); }
		}

		public Color RowLinesColor
		{
			get { return _style.RowLinesColor; }
			set { _style.RowLinesColor = value; InvalidateIfRedraw(); }
		}

		public int RowLinesWidth
		{
			get { return _style.RowLinesWidth; }
			set { _style.RowLinesWidth = value; InvalidateIfRedraw(); }
		}

		/// <summary>With AutoFitRow the row height follows the item font.</summary>
		public bool AutoFitRow
		{
			get { return _autoFitRow; }
			set { _autoFitRow = value; DirtyVisibleNodes = true; UpdateScrollBars(); }
		}

		public int RowHeight
		{
			// With AutoFitRow on, the row grows to fit the font. For example, a set height of 16
			// with a 20-pixel font gives 22. The stored value is kept and is used again once
			// AutoFitRow is off.
			get { return _autoFitRow ? Math.Max(_rowHeight, ItemFont.Height + 2) : _rowHeight; }
			set
			{
				// Row math divides by RowHeight, in GetVisibleRowCount for example, so zero and
				// negative heights are refused.
				if (value <= 0)
					throw new ArgumentOutOfRangeException("value");
				_rowHeight = value;
				DirtyVisibleNodes = true;
				UpdateScrollBars();
			}
		}

		internal int ItemHeight
		{
			get { return RowHeight; }
		}

		public int Indent
		{
			get { return _indent; }
			// Only the rows are marked dirty. The scroll ranges follow at the next
			// UpdateScrollBars.
			set { _indent = value; DirtyVisibleNodes = true; }
		}

		public int InitialIndent
		{
			get { return _initialIndent; }
			set { _initialIndent = value; DirtyVisibleNodes = true; }
		}

		public bool TreeLines
		{
			get { return _treeLines; }
			set { _treeLines = value; InvalidateIfRedraw(); }
		}

		public Color TreeLinesColor
		{
			get { return _style.TreeLinesColor; }
			set { _style.TreeLinesColor = value; InvalidateIfRedraw(); }
		}

		public bool TreeLinesForRootItem
		{
			get { return _treeLinesForRootItem; }
			set { _treeLinesForRootItem = value; DirtyVisibleNodes = true; }
		}

		public bool CheckBoxes
		{
			get { return _checkBoxes; }
			set { _checkBoxes = value; DirtyVisibleNodes = true; }
		}

		public virtual bool ShowNodeIcon
		{
			get { return _showNodeIcon; }
			set { _showNodeIcon = value; DirtyVisibleNodes = true; }
		}

		public virtual ImageList IconImageList
		{
			get { return _iconImageList; }
			set { _iconImageList = value; DirtyVisibleNodes = true; }
		}

		public bool InvertHierarchy
		{
			get { return _invertHierarchy; }
			set { _invertHierarchy = value; DirtyVisibleNodes = true; }
		}

		public bool SelectParentOnCollapse
		{
			get { return _selectParentOnCollapse; }
			set { _selectParentOnCollapse = value; }
		}

		/// <summary>The first node shown at the top; setting it scrolls it there.</summary>
		[Browsable(false)]
		public ITreeNode FirstVisibleNode
		{
			get { return _vnodes.First == null ? null : _vnodes.First.Node; }
			set
			{
				// Nodes that are not a TreeNode, or a view without a document, leave the scroll
				// position unchanged.
				var node = value as TreeNode;
				if (node == null || _document == null)
					return;
				// The pixel offset is the visible index times the row height. For example, index 5
				// with 18-pixel rows gives 90.
				_verSB.Position = node.GetVisibleIndex((Node)_document.RootNode, _invertHierarchy) * RowHeight;
				DirtyVisibleNodes = true;
			}
		}

		[Browsable(false)]
		public QuickSearch QuickSearch
		{
			get { return _quickSearch; }
		}

		/// <summary>A simple view (the list of a simple combo) shows its rows without indent.</summary>
		[Browsable(false)]
		public bool SimpleMode { get; set; }

		/// <summary>Set while a click must not start a drag.</summary>
		internal bool DragDisable { get; set; }

		/// <summary>Set while the view is raising an event of its own.</summary>
		internal bool ProcessingEvent { get; set; }

		internal MouseButtons LastMouseDown { get; private set; }

		internal Point LastClickLocation { get; private set; }

		/// <summary>Drives the blinking of the error marks.</summary>
		internal Timer ErrorTimer
		{
			get { return _errorTimer; }
		}

		protected ToolTip ToolTip
		{
			get { return _toolTip; }
		}

		/// <summary>The node the tooltip is showing for.</summary>
		protected ITreeNode ToolTipNode { get; set; }

		#endregion

		#region Redraw and update

		/// <summary>While false, the view does not paint.</summary>
		[Browsable(false)]
		public bool Redraw
		{
			// The getter also reports false while SuspendUpdate is in effect, whatever _redraw
			// holds.
			get { return _redraw && _suspendCount == 0; }
			set
			{
				// Turning this on recomputes the scroll bars and repaints. While updates are
				// suspended, OnPaint still draws nothing.
				_redraw = value;
				if (value)
				{
					UpdateScrollBars();
					Invalidate();
				}
			}
		}

		internal virtual bool DirtyView
		{
			get { return _dirtyView; }
			set
			{
				_dirtyView = value;
				if (value)
					InvalidateIfRedraw();
			}
		}

		internal virtual bool DirtyVisibleNodes
		{
			get { return _vnodes.IsDirty; }
			set
			{
				_vnodes.IsDirty = value;
				if (value)
					InvalidateIfRedraw();
			}
		}

		internal void SuspendUpdate()
		{
			// Each call must be matched by a ResumeUpdate call.
			_suspendCount++;
		}

		internal void ResumeUpdate()
		{
			// Only the outermost resume rebuilds. After two suspends, the first resume goes from 2
			// to 1 and does nothing; the second goes to 0 and rebuilds. A resume at 0 is ignored.
			if (_suspendCount > 0 && --_suspendCount == 0)
			{
				DirtyVisibleNodes = true;
				UpdateScrollBars();
				Invalidate();
			}
		}

		protected virtual void InvalidateIfRedraw()
		{
			if (Redraw)
				Invalidate();
		}

		internal VisibleNodes VNodes
		{
			get { return _vnodes; }
		}

		internal VisibleNode LastVisibleNode
		{
			get { return _vnodes.Last; }
		}

		#endregion

		#region Layout and scroll bars

		internal VerticalScrollbar VerSB { get { return _verSB; } }

		internal HorizontalScrollbar HorSB { get { return _horSB; } }

		internal bool IsVerticalSBShown
		{
			get { return _verSB.Visible; }
		}

		internal int WidthOfVerticalSB
		{
			get { return _verSB.Visible ? _verSB.Width : 0; }
		}

		/// <summary>The area the rows are drawn in: inside the border, below the caption, beside
		/// the scroll bars.</summary>
		internal virtual Rectangle WorkingRectangle
		{
			// Example: a 200×150 client, a 1-pixel border, a 20-pixel caption and a 17-pixel
			// vertical bar give X 1, Y 21, width 181 and height 128.
			get
			{
				Rectangle rect = ClientRectangle;
				int border = _border.Width;
				rect.Inflate(-border, -border);
				rect.Y += _caption.EffectiveHeight;
				rect.Height -= _caption.EffectiveHeight;
				if (_verSB.Visible)
					rect.Width -= _verSB.Width;
				if (_horSB.Visible)
					rect.Height -= _horSB.Height;
				// A view smaller than its border and caption gets an empty rectangle instead of a
				// negative size.
				if (rect.Width < 0) rect.Width = 0;
				if (rect.Height < 0) rect.Height = 0;
				return rect;
			}
		}

		/// <summary>Width and height of all rows.</summary>
		protected virtual Size OccupiedSize
		{
			// The height is the number of visible nodes times the row height. For example, 40 rows
			// of 18 pixels give 720.
			get { return new Size(MaxWidthOfOutline, (_document == null ? 0 : _document.VisibleCount) * RowHeight); }
		}

		protected virtual int OutlineWidth
		{
			// This is at least the visible width plus the horizontal scroll, so row backgrounds
			// still fill the area when scrolled right.
			get { return Math.Max(WorkingRectangle.Width + _horSB.Position, MaxWidthOfOutline); }
		}

		protected virtual int WidthOfAllColumns
		{
			get { return OutlineWidth; }
		}

		/// <summary>Widest text end of the shown rows.</summary>
		internal virtual int MaxWidthOfOutline
		{
			get
			{
				int width = 0;
				// Each call creates a Graphics, which the using block disposes. Only the rows now
				// cached in _vnodes are measured, so the width changes as the view scrolls.
				using (Graphics g = GetLVGraphics(null))
				{
					foreach (VisibleNode vn in _vnodes)
						width = Math.Max(width, vn.TextX - WorkingRectangle.Left
							+ _style.GetTextWidth(g, GetNodeText(vn.Node), new DrawInfo(this, vn.Node)) + 4);
				}
				return width;
			}
		}

		internal virtual bool ShowHScrollbar
		{
			get { return _showHScrollBar; }
		}

		/// <summary>Shows the scroll bars the content needs and sets their ranges.</summary>
		internal virtual void UpdateScrollBars()
		{
			// Returns while the scroll bars have not been created yet.
			if (_verSB == null || _horSB == null)
				return;

			int border = _border.Width;
			Rectangle client = ClientRectangle;
			client.Inflate(-border, -border);
			client.Y += _caption.EffectiveHeight;
			client.Height -= _caption.EffectiveHeight;

			Size occupied = OccupiedSize;
			int sbWidth = SystemInformation.VerticalScrollBarWidth;
			int sbHeight = SystemInformation.HorizontalScrollBarHeight;
			// The vertical bar is decided first. The horizontal bar then has to fit beside it. If
			// only the horizontal bar shows, the vertical one is checked again against the height
			// it leaves. Example with 17-pixel bars: a 200×100 client and 250×90 content give no
			// vertical bar at first and a horizontal bar, and then 90 > 83 adds the vertical bar.
			bool showVer = _showVScrollBar && occupied.Height > client.Height;
			bool showHor = ShowHScrollbar && occupied.Width > client.Width - (showVer ? sbWidth : 0);
			if (!showVer && showHor)
				showVer = _showVScrollBar && occupied.Height > client.Height - sbHeight;

			_verSB.Visible = showVer;
			_horSB.Visible = showHor;
			int height = client.Height - (showHor ? sbHeight : 0);
			int width = client.Width - (showVer ? sbWidth : 0);
			if (showVer)
			{
				_verSB.Bounds = new Rectangle(client.Right - sbWidth, client.Top, sbWidth, Math.Max(0, height));
				_verSB.SmallChange = RowHeight;
				// A page step is the visible height less one row, so one row stays in view. For
				// example, 128 pixels with 18-pixel rows gives 110.
				_verSB.LargeChange = Math.Max(RowHeight, height - RowHeight);
				_verSB.Maximum = occupied.Height;
			}
			else
				_verSB.Position = 0;
			if (showHor)
			{
				_horSB.Bounds = new Rectangle(client.Left, client.Bottom - sbHeight, Math.Max(0, width), sbHeight);
				// One small step is one indent level. A large step is half the visible width.
				_horSB.SmallChange = _indent;
				_horSB.LargeChange = Math.Max(_indent, width / 2);
				_horSB.Maximum = occupied.Width;
			}
			else
				_horSB.Position = 0;
			// Always rebuilds the rows, because the working area may have changed.
			DirtyVisibleNodes = true;
		}

		internal virtual void UpdateColumns()
		{
		}

		internal virtual bool IsResizingColumn
		{
			get { return false; }
		}

		protected virtual void VerSB_Scroll(object sender, ScrollEventArgs e)
		{
			// A vertical scroll changes which nodes are shown, so the rows are rebuilt. A
			// horizontal scroll only shifts x, so a repaint is enough.
			DirtyVisibleNodes = true;
			Invalidate();
		}

		protected virtual void HorSB_Scroll(object sender, ScrollEventArgs e)
		{
			Invalidate();
		}

		/// <summary>Number of rows the working area holds; full counts only whole rows.</summary>
		internal int GetVisibleRowCount(bool full)
		{
			int height = WorkingRectangle.Height;
			// Example: 100 pixels with 18-pixel rows gives 5 rows when counting whole rows, and 6
			// when counting partial rows too.
			return full ? height / RowHeight : (height + RowHeight - 1) / RowHeight;
		}

		/// <summary>Width the view needs to show its rows without a horizontal scroll bar.</summary>
		internal int GetOptimalWidth()
		{
			// The vertical bar's width is always added, whether or not it is shown.
			return MaxWidthOfOutline + 2 * _border.Width + SystemInformation.VerticalScrollBarWidth;
		}

		/// <summary>
		/// Scrolls so the node is shown; with opened also as many of its children as fit. A
		/// visibleIndex of -1 is looked up; toTop puts the node in the first row.
		/// </summary>
		internal void ScrollToNode(TreeNode node, int visibleIndex, bool opened, bool toTop)
		{
			if (node == null || _document == null)
				return;
			if (visibleIndex < 0)
				visibleIndex = node.GetVisibleIndex((Node)_document.RootNode, _invertHierarchy);
			// A node that is still not found, for example one inside a closed branch, causes no
			// scroll.
			if (visibleIndex < 0)
				return;
			// Done first, so that WorkingRectangle and the scroll maximum match the current
			// content.
			UpdateScrollBars();
			int rowHeight = RowHeight;
			int page = Math.Max(rowHeight, WorkingRectangle.Height);
			int top = visibleIndex * rowHeight;
			int bottom = top + rowHeight;
			// Children extend the target, but at most one page below the node's top. Example:
			// 18-pixel rows, a 180-pixel page and index 10 give top 180. With 20 open children,
			// bottom is min(360, 558) = 360, and from position 0 the view scrolls to 180.
			if (opened && node.Opened)
				bottom = Math.Min(top + page, bottom + node.GetChilds(false).Count * rowHeight);
			int position = _verSB.Position;
			// A node above the view goes to the top row. A node below the view is brought in from
			// the bottom. A node already in view keeps the position.
			if (toTop || top < position)
				position = top;
			else if (bottom > position + page)
				position = bottom - page;
			_verSB.Position = position;
			DirtyVisibleNodes = true;
		}

		internal void ScrollToNode(TreeNode node)
		{
			ScrollToNode(node, -1, false, false);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			UpdateScrollBars();
			Invalidate();
		}

		#endregion

		#region Painting

		/// <summary>The graphics to draw with: the given one, or a new one of the view.</summary>
		internal Graphics GetLVGraphics(Graphics g = null)
		{
			// Only a Graphics created here is the caller's to dispose; a given one stays with its
			// owner.
			return g ?? CreateGraphics();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// While Redraw is off, nothing is painted, not even the background.
			if (!Redraw)
				return;
			Graphics g = e.Graphics;
			_style.DrawBackground(g, this);

			Rectangle working = WorkingRectangle;
			// With a width of 0, DrawRow draws only each row's background and row line.
			int outlineWidth = IsOutlineVisible ? OutlineWidth : 0;
			// Rows are clipped to the working area, so they never draw over the caption, border or
			// scroll bars.
			g.SetClip(working);
			foreach (VisibleNode vn in _vnodes)
				DrawRow(g, vn, working, outlineWidth);
			g.ResetClip();

			// The caption, the corner square and the border are drawn after the rows, on top of
			// them.
			if (_caption.IsVisible)
				_caption.Draw(g, new Rectangle(_border.Width, _border.Width, ClientRectangle.Width - 2 * _border.Width, _caption.Height), _iconImageList);
			// Fills the corner where the two bars would leave a gap.
			if (_verSB.Visible && _horSB.Visible)
				g.FillRectangle(SystemBrushes.Control, _verSB.Left, _horSB.Top, _verSB.Width, _horSB.Height);
			_border.Draw(g, ClientRectangle, false);
			_dirtyView = false;
			base.OnPaint(e);
		}

		private void DrawRow(Graphics g, VisibleNode vn, Rectangle working, int outlineWidth)
		{
			var node = (TreeNode)vn.Node;
			int scroll = _horSB.Position;
			// The outline is shifted left by the horizontal scroll position. Every x below
			// subtracts the same scroll.
			var outline = new Rectangle(working.Left - scroll, vn.Rect.Top, outlineWidth, vn.Rect.Height);
			var dinfo = new DrawInfo(this, node);
			_style.DrawBackground(g, dinfo, outline);

			if (outlineWidth > 0)
			{
				// Expand box, centred in its indent slot.
				if (vn.ExpandX >= 0 && node.IsParent)
				{
					int size = 8;
					// An 8-pixel box centred in its indent slot. A 16-pixel indent gives an offset
					// of 4, and an 18-pixel row gives a y offset of 5.
					int x = vn.ExpandX - scroll + (_indent - size) / 2;
					int y = vn.Rect.Top + (vn.Rect.Height - size) / 2;
					if (_treeLines)
						_style.DrawTreeLine(g, x + size, y + size / 2, x + _indent - size / 2, y + size / 2);
					g.FillRectangle(SystemBrushes.Window, x, y, size, size);
					g.DrawRectangle(SystemPens.GrayText, x, y, size, size);
					g.DrawLine(SystemPens.WindowText, x + 2, y + size / 2, x + size - 2, y + size / 2);
					// The minus is always drawn. A closed node also gets the vertical stroke that
					// makes it a plus.
					if (!node.Opened)
						g.DrawLine(SystemPens.WindowText, x + size / 2, y + 2, x + size / 2, y + size - 2);
				}
				if (vn.CheckBoxX >= 0)
				{
					// SemiChecked is drawn as a flat checked box.
					ButtonState state = node.CheckState == CheckboxState.Checked ? ButtonState.Checked
						: node.CheckState == CheckboxState.SemiChecked ? ButtonState.Checked | ButtonState.Flat : ButtonState.Normal;
					if (node.CheckBoxDisabled || node.Disabled)
						state |= ButtonState.Inactive;
					ControlPaint.DrawCheckBox(g, vn.CheckBoxX - scroll, vn.Rect.Top + (vn.Rect.Height - 13) / 2, 13, 13, state);
				}
				if (vn.IconX >= 0)
				{
					// An open node uses OpenedIcon when one is set. A selected node switches to
					// its highlight icon when there is one. An index outside the image list draws
					// no icon.
					int icon = node.Opened && node.OpenedIcon >= 0 ? node.OpenedIcon : node.StandardIcon;
					if (node.Selected && (node.Opened ? node.OpenedHighlightIcon : node.HighlightIcon) >= 0)
						icon = node.Opened ? node.OpenedHighlightIcon : node.HighlightIcon;
					if (icon >= 0 && icon < _iconImageList.Images.Count)
						_iconImageList.Draw(g, vn.IconX - scroll, vn.Rect.Top + (vn.Rect.Height - _iconImageList.ImageSize.Height) / 2, icon);
				}

				// The text area runs from TextX to the right end of the outline, and never has a
				// negative width.
				var textRect = new Rectangle(vn.TextX - scroll, vn.Rect.Top, Math.Max(0, outline.Right - (vn.TextX - scroll)), vn.Rect.Height);
				// With FullRowSelect, the selection covers the whole row before the text is drawn.
				// Without it, DrawNodeExtra draws the selection behind the text cell only.
				if (_fullRowSelect && node.Selected && IsNodeSelected(node, 0) && IsNodeEnabled(node, 0))
					_style.DrawSelection(g, dinfo, outline);
				// DrawSpecial can shrink textRect through ref before the text is drawn into it.
				DrawSpecial(g, vn, null, ref textRect);
				DrawNodeExtra(g, node, null, textRect);
				if (_fullRowSelect && node.Active)
					_style.DrawActiveNodeFrame(g, dinfo, outline);
			}
			if (_rowLinesMode != RowLinesMode.None)
				_style.DrawRowLine(g, dinfo, new Rectangle(outline.Left, vn.Rect.Bottom - 1, outline.Width, 0));
		}

		/// <summary>Draws the selection behind a cell; returns whether it was drawn.</summary>
		internal virtual bool DrawSelection(Graphics g, TreeNode node, ColumnNode column, bool forced, ref Rectangle rect)
		{
			// The base class draws whatever it is asked to and reports true.
			_style.DrawSelection(g, new DrawInfo(this, node, column), rect);
			return true;
		}

		internal virtual void DrawNodeText(Graphics g, TreeNode node, ColumnNode column, Rectangle rect, string differentText)
		{
			var dinfo = new DrawInfo(this, node, column);
			// With null, the style draws the node's own text. Any other text is drawn on one line,
			// with & shown literally and an ellipsis when it does not fit.
			if (differentText == null)
				_style.DrawText(g, dinfo, rect);
			else
				TextRenderer.DrawText(g, differentText, _style.GetFont(dinfo), rect, GetNodeTextBrush(node, column).Color,
					TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
		}

		/// <summary>
		/// Draws the node's cell of the outline (column null): its selection, text and active frame,
		/// which DrawRow draws over the whole row with FullRowSelect. ListViewTree draws its cells itself.
		/// </summary>
		internal virtual void DrawNodeExtra(Graphics g, TreeNode node, ColumnNode column, Rectangle rect)
		{
			if (!_fullRowSelect && node.Selected && IsNodeSelected(node, 0) && IsNodeEnabled(node, 0))
				DrawSelection(g, node, column, false, ref rect);
			DrawNodeText(g, node, column, rect, null);
			if (!_fullRowSelect && node.Active)
				_style.DrawActiveNodeFrame(g, new DrawInfo(this, node, column), rect);
		}

		/// <summary>Hook for what a derived view draws into a cell before its text.</summary>
		protected virtual void DrawSpecial(Graphics g, VisibleNode vn, IColumnNode column, ref Rectangle rect)
		{
		}

		internal virtual string GetNodeText(ITreeNode node)
		{
			return node.Text;
		}

		protected virtual SolidBrush GetNodeTextBrush(ITreeNode node, IColumnNode column)
		{
			return _style.ItemBrush;
		}

		protected virtual Font GetNodeFont(ITreeNode node, IColumnNode column)
		{
			return _style.Font;
		}

		protected virtual bool IsOutlineVisible
		{
			get { return true; }
		}

		protected virtual bool OnlyOutlineVisible
		{
			get { return true; }
		}

		protected virtual bool IsColumnVisible(int columnID)
		{
			return columnID == 0;
		}

		protected virtual int[] GetVisibleColumnsRange(int lowerBoundColumnId, int upperBoundColumnId)
		{
			return new[] { 0 };
		}

		internal virtual void HideAllSubControl()
		{
		}

		#endregion

		#region Nodes, columns and selection

		protected virtual bool IsNodeSelected(ITreeNode node, int columnID)
		{
			return node != null && node.Selected;
		}

		protected virtual bool IsNodeEnabled(ITreeNode node, int columnID)
		{
			return Enabled && node != null && !node.Disabled;
		}

		protected virtual bool IsColumnActive(int columnID)
		{
			return true;
		}

		internal virtual void ActivateColumn(int columnID)
		{
		}

		internal virtual bool IsColumnEnabled(int columnID)
		{
			return true;
		}

		protected virtual int ActiveColumnID
		{
			get { return 0; }
		}

		protected virtual bool IsFocused
		{
			get { return base.Focused; }
		}

		/// <summary>
		/// Selects the node and, with forceActive, makes it the active node. With a single
		/// selection the other nodes are deselected first; a refusal of SelectionChanging keeps
		/// the selection as it was.
		/// </summary>
		protected virtual bool SelectNode(ITreeNode node, int columnID, bool forceActive)
		{
			var treeNode = node as TreeNode;
			if (treeNode == null || _document == null)
				return false;
			// A node that refuses selection for this column leaves everything unchanged.
			if (!treeNode.CanSelectNode(this, columnID))
				return false;
			// MultiSimple always adds to the selection. MultiExtended adds only while Ctrl is
			// held. Otherwise the other nodes are cleared first.
			bool extend = _selectionMode == SelectionMode.MultiSimple
				|| (_selectionMode == SelectionMode.MultiExtended && (ModifierKeys & Keys.Control) != 0);
			if (!extend)
			{
				foreach (ITreeNode selected in _document.GetSelection())
					if (selected != node)
						selected.Selected = false;
			}
			treeNode.SelectNode(false, true, forceActive, columnID, this);
			DirtyView = true;
			return true;
		}

		/// <summary>Makes the node the active one without changing the selection.</summary>
		internal void ActivateNode(ITreeNode node, int columnID)
		{
			if (node == null)
				return;
			// The previously active node is cleared before the new one is set.
			ITreeNode active = ActiveNode;
			if (active != null && active != node)
				active.Active = false;
			node.Active = true;
			ActivateColumn(columnID);
			DirtyView = true;
		}

		/// <summary>Opens a closed node or closes an open one; recursive does the same for all
		/// its descendants.</summary>
		internal void ToggleExpandNode(ITreeNode node, bool recursive)
		{
			if (node == null || !node.IsParent)
				return;
			// With recursive set, every descendant gets the node's new state, rather than each one
			// being toggled on its own.
			bool open = !node.Opened;
			node.Opened = open;
			if (recursive)
				foreach (INode child in node.GetChilds(true))
					if (child.IsParent)
						child.Opened = open;
			// When collapsing hides the active node, its collapsed ancestor becomes selected and
			// active, so the active node never sits in a hidden row.
			if (!open && _selectParentOnCollapse)
			{
				ITreeNode active = ActiveNode;
				if (active != null && active != node && ((Node)active).IsParentNode(node))
					SelectNode(node, ActiveColumnID, true);
			}
			DirtyVisibleNodes = true;
			UpdateScrollBars();
		}

		/// <summary>The row under the point, with the part of it that was hit.</summary>
		protected virtual VisibleNode GetVisibleNode(Point pt)
		{
			// A linear scan of the cached rows by y.
			foreach (VisibleNode vn in _vnodes)
			{
				if (pt.Y < vn.Rect.Top || pt.Y >= vn.Rect.Bottom)
					continue;
				// Works on a copy, so the cached row keeps its ClickArea. The base view has only
				// column 0.
				var hit = new VisibleNode(vn) { ColumnID = 0 };
				int x = pt.X + _horSB.Position;
				// The parts are tested left to right: the expand slot (one indent wide), the
				// 16-pixel check box, the icon up to TextX, and then the text. A point left of all
				// of them keeps the default ClickArea.
				if (vn.ExpandX >= 0 && x >= vn.ExpandX && x < vn.ExpandX + _indent && vn.Node.IsParent)
					hit.ClickArea = ClickArea.Expand;
				else if (vn.CheckBoxX >= 0 && x >= vn.CheckBoxX && x < vn.CheckBoxX + 16)
					hit.ClickArea = ClickArea.CheckBox;
				else if (vn.IconX >= 0 && x >= vn.IconX && x < vn.TextX)
					hit.ClickArea = ClickArea.Icon;
				else if (x >= vn.TextX)
					hit.ClickArea = ClickArea.NodeText;
				return hit;
			}
			return null;
		}

		/// <summary>The shown row of the node, or null when it is not shown.</summary>
		protected VisibleNode GetVisibleNode(ITreeNode node)
		{
			return _vnodes.Get(node);
		}

		#endregion

		#region Mouse and keyboard

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			LastMouseDown = e.Button;
			LastClickLocation = e.Location;
			// Taking focus on press sends the following keys to this view.
			if (!Focused)
				Focus();
			VisibleNode vn = GetVisibleNode(e.Location);
			// Only a left press on the text or the icon can start a drag.
			_dragCandidate = vn != null && e.Button == MouseButtons.Left
				&& (vn.ClickArea == ClickArea.NodeText || vn.ClickArea == ClickArea.Icon);
			// Buttons other than left and right only record the press.
			if (vn == null || e.Button != MouseButtons.Left && e.Button != MouseButtons.Right)
				return;
			switch (vn.ClickArea)
			{
				case ClickArea.Expand:
					if (e.Button == MouseButtons.Left)
						ToggleExpandNode(vn.Node, false);
					break;
				case ClickArea.CheckBox:
					if (e.Button == MouseButtons.Left && !vn.Node.CheckBoxDisabled && !vn.Node.Disabled)
					{
						// Checked becomes Unchecked. Any other state, SemiChecked included,
						// becomes Checked.
						vn.Node.CheckState = vn.Node.CheckState == CheckboxState.Checked ? CheckboxState.Unchecked : CheckboxState.Checked;
						OnNodeCheckStateChanged(new ListControlEventArgs(vn.Node, ClickArea.CheckBox));
						DirtyView = true;
					}
					break;
				// Right presses select too, so a context menu acts on the row under the mouse.
				default:
					SelectNode(vn.Node, vn.ColumnID, true);
					break;
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			_dragCandidate = false;
			base.OnMouseUp(e);
		}

		/// <summary>
		/// A double click on a row raises NodeDoubleClicked and opens or closes the node. A
		/// derived view that raised the event itself hands the row in ListControlMouseEventArgs.
		/// </summary>
		protected override void OnDoubleClick(EventArgs e)
		{
			var args = e as ListControlMouseEventArgs;
			VisibleNode vn = args != null ? args.Node : GetVisibleNode(LastClickLocation);
			base.OnDoubleClick(e);
			// The expand box and the check box already acted on each press, so a double click
			// there does nothing more.
			if (vn == null || vn.ClickArea == ClickArea.Expand || vn.ClickArea == ClickArea.CheckBox)
				return;
			// NodeDoubleClicked is raised here only when no derived view raised it already. The
			// toggle happens in both cases.
			if (args == null)
				OnNodeDoubleClicked(new ListControlEventArgs(vn.Node, vn.ClickArea));
			ToggleExpandNode(vn.Node, false);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			// The drag starts once the mouse moves more than half the system drag size in either
			// direction. With a 4×4 size, that is more than 2 pixels.
			if (_dragCandidate && e.Button == MouseButtons.Left && !DragDisable && !IsResizingColumn && _document != null
				&& (Math.Abs(e.X - LastClickLocation.X) > SystemInformation.DragSize.Width / 2
					|| Math.Abs(e.Y - LastClickLocation.Y) > SystemInformation.DragSize.Height / 2))
			{
				_dragCandidate = false;
				StartDrag();
				return;
			}
			if (!_allowTooltips)
				return;
			VisibleNode vn = GetVisibleNode(e.Location);
			// The tooltip is hidden away from rows, or when ShowToolTip finds no text.
			if (vn == null || !ShowToolTip(vn))
			{
				ToolTipNode = null;
				_toolTip.Active = false;
			}
		}

		/// <summary>
		/// Drags the selected nodes out: NodeDragging may give the data to drag, then the
		/// document packs the nodes and runs the drag.
		/// </summary>
		private void StartDrag()
		{
			ITreeNodeCollection selection = _document.GetSelection();
			// Nothing selected means no drag.
			if (selection.Count == 0)
				return;
			var args = new ListControlDragEventArgs(selection, null);
			if (NodeDragging != null)
				NodeDragging(this, args);
			// Whatever NodeDragging leaves in DragDropData is passed on. With no handler, it is
			// the null given above.
			_document.DragNodes(args.DragDropData);
		}

		/// <summary>
		/// Shows the tooltip of the row: the node's tooltip (which NeedToolTip may change), or its
		/// text when the text does not fit. Returns whether a tooltip is shown.
		/// </summary>
		protected virtual bool ShowToolTip(VisibleNode vn)
		{
			// Staying on the same node keeps the tooltip and does not raise NeedToolTip again on
			// every move.
			if (ToolTipNode == vn.Node)
				return true;
			var args = new ListControlToolTipEventArgs(vn.Node, vn.Node.ToolTip);
			OnNeedToolTip(args);
			string text = args.ToolTipText;
			if (string.IsNullOrEmpty(text))
			{
				string nodeText = GetNodeText(vn.Node);
				int textWidth = _style.GetTextWidth(nodeText ?? String.Empty, new DrawInfo(this, vn.Node));
				// The full text becomes the tooltip only when its right end passes the working
				// area's right edge.
				if (vn.TextX - _horSB.Position + textWidth > WorkingRectangle.Right)
					text = nodeText;
			}
			if (string.IsNullOrEmpty(text))
				return false;
			ToolTipNode = vn.Node;
			_toolTip.SetToolTip(this, text);
			_toolTip.Active = true;
			return true;
		}

		protected override bool IsInputKey(Keys keyData)
		{
			// These keys count as input, so they reach OnKeyDown instead of moving focus to
			// another control.
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
				case Keys.Home:
				case Keys.End:
				case Keys.PageUp:
				case Keys.PageDown:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		/// <summary>Raises KeyDown only, without the view's own key handling.</summary>
		protected void OnKeyDownBase(KeyEventArgs e)
		{
			// OnKeyDown reads and resets this flag, so a derived view can raise KeyDown first and
			// still get the base navigation.
			_keyDownRaised = true;
			base.OnKeyDown(e);
		}

		/// <summary>
		/// Up and Down move the active node, Home and End go to the first and last row, PageUp and
		/// PageDown by a page; Right opens a node, Left closes it or goes to its parent.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (!_keyDownRaised)
				base.OnKeyDown(e);
			_keyDownRaised = false;
			// A KeyDown handler that sets Handled stops the built-in navigation.
			if (e.Handled || _document == null)
				return;

			ITreeNode active = ActiveNode;
			ITreeNode target = null;
			switch (e.KeyCode)
			{
				case Keys.Down:
					// With no active node, Up and Down both start at the first visible row.
					target = active == null ? _document.GetFirstVisibleNode(_invertHierarchy) : _document.GetNextVisibleNode(active, true, _invertHierarchy);
					break;
				case Keys.Up:
					target = active == null ? _document.GetFirstVisibleNode(_invertHierarchy) : _document.GetPreviousVisibleNode(active, true, _invertHierarchy);
					break;
				case Keys.Home:
					target = _document.GetFirstVisibleNode(_invertHierarchy);
					break;
				case Keys.End:
					target = _document.GetLastVisibleNode(_invertHierarchy);
					break;
				case Keys.PageDown:
				case Keys.PageUp:
					if (active != null)
						target = _document.GetVisibleNodeAtOffset(active, (e.KeyCode == Keys.PageDown ? 1 : -1) * Math.Max(1, GetVisibleRowCount(true) - 1), true, _invertHierarchy)
							?? (e.KeyCode == Keys.PageDown ? _document.GetLastVisibleNode(_invertHierarchy) : _document.GetFirstVisibleNode(_invertHierarchy));
					break;
				case Keys.Right:
					if (active != null && active.IsParent && !active.Opened)
						ToggleExpandNode(active, false);
					break;
				case Keys.Left:
					if (active != null && active.IsParent && active.Opened)
						ToggleExpandNode(active, false);
					else if (active != null && active.Parent is ITreeNode && active.Parent.Level >= 0)
						target = (ITreeNode)active.Parent;
					break;
				default:
					// Other keys return without setting Handled.
					return;
			}
			// The view scrolls only when the selection was accepted.
			if (target != null && SelectNode(target, ActiveColumnID, true))
				ScrollToNode((TreeNode)target);
			e.Handled = true;
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			// Quick search only sees characters that no KeyPress handler has taken.
			if (!e.Handled && _quickSearch.Enabled && _quickSearch.Handle(e))
				e.Handled = true;
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			// Repaints on focus and enabled changes.
			InvalidateIfRedraw();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			InvalidateIfRedraw();
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			InvalidateIfRedraw();
		}

		#endregion

		#region Event raisers

		/// <summary>Asks SelectionChanging whether the node may be selected.</summary>
		internal bool OnSelectionChanging(ITreeNode node, int columnId)
		{
			var args = new ListControlCancelEventArgs(node);
			OnSelectionChanging(args);
			// True when no handler cancelled.
			return !args.CancelAction;
		}

		// Protected and virtual: the client's panes (193) override both raisers.
		protected internal virtual void OnSelectionChanging(ListControlCancelEventArgs e)
		{
			if (SelectionChanging != null)
				SelectionChanging(this, e);
		}

		internal virtual void OnSelectionChanged(ITreeNode node)
		{
			// The view is marked for repaint before the handlers run.
			DirtyView = true;
			OnSelectionChanged(new ListControlEventArgs(node));
		}

		protected internal virtual void OnSelectionChanged(ListControlEventArgs e)
		{
			if (SelectionChanged != null)
				SelectionChanged(this, e);
		}

		internal void OnBranchOpening(ListControlCancelEventArgs e)
		{
			if (BranchOpening != null)
				BranchOpening(this, e);
		}

		internal void OnBranchOpened(ListControlEventArgs e)
		{
			// The rows are marked dirty before the handlers run, so a handler that reads the rows
			// gets them rebuilt for the new branch state.
			DirtyVisibleNodes = true;
			if (BranchOpened != null)
				BranchOpened(this, e);
		}

		internal void OnBranchClosing(ListControlCancelEventArgs e)
		{
			if (BranchClosing != null)
				BranchClosing(this, e);
		}

		internal void OnBranchClosed(ListControlEventArgs e)
		{
			DirtyVisibleNodes = true;
			if (BranchClosed != null)
				BranchClosed(this, e);
		}

		internal void OnNeedToolTip(ListControlToolTipEventArgs e)
		{
			if (NeedToolTip != null)
				NeedToolTip(this, e);
		}

		internal void OnNodeCheckStateChanged(ListControlEventArgs e)
		{
			if (NodeCheckStateChanged != null)
				NodeCheckStateChanged(this, e);
		}

		internal void OnNodeClicked(ListControlEventArgs e)
		{
			if (NodeClicked != null)
				NodeClicked(this, e);
		}

		internal void OnNodeDoubleClicked(ListControlEventArgs e)
		{
			if (NodeDoubleClicked != null)
				NodeDoubleClicked(this, e);
		}

		#endregion
	}
}
