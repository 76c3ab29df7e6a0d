using System;
using System.ComponentModel;
using System.Linq;
using System.Diagnostics.Contracts;

using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace QuaneRaControls
{
	/// <summary>
	/// Defines the needed ingredients for every ListControl box.
	/// </summary>
	public class ListViewBox : ListViewBase, IListViewBox, INodeContainer
	{
		/// <summary>
		/// Smallest width any column is shrunk to while fitting or resizing.
		/// </summary>
		private const int MinColumnWidth = 1;

		/// <summary>
		/// Defines a visible column, storing its location and the index of
		/// the visible column.
		/// </summary>
		internal class VisibleColumn
		{
			private readonly ColumnNode _column;
			private readonly Rectangle _rect;
			private readonly int _visibleIndex;

			/// <summary>
			/// Constructor, initializes the fields.
			/// </summary>
			/// <param name="visibleIndex">index of visible columns.</param>
			/// <param name="column">column itself.</param>
			/// <param name="rect">rectangle of visible column.</param>
			public VisibleColumn(int visibleIndex, ColumnNode column, Rectangle rect)
			{
				this._visibleIndex = visibleIndex;
				this._column = column;
				this._rect = rect;
			}

			/// <summary>
			/// for internal use only.
			/// </summary>
			private VisibleColumn()
			{
				this._visibleIndex = -1;
				this._column = null;
				this._rect = System.Drawing.Rectangle.Empty;
			}

			/// <summary> Represents the index of the visible column.</summary>
			public int Index
			{
				get { return this._visibleIndex; }
			}

			/// <summary> Represents id of all columns containing the visible column. </summary>
			public virtual int Id
			{
				get { return this._column.ID; }
			}

			/// <summary> Represents all columns containing the visible column. </summary>
			public ColumnNode Column
			{
				get { return this._column; }
			}

			/// <summary> Represents the left position of the visible column. </summary>
			public int Left
			{
				get { return this._rect.Left; }
			}

			/// <summary> Represents the right position of the visible column.</summary>
			public int Right
			{
				get { return this._rect.Right; }
			}

			/// <summary> Represents the rectangle of the visible column.</summary>
			public Rectangle Rect
			{
				get { return this._rect; }
			}

			/// <summary>
			/// Built by the private constructor, so Column is null; only Id is overridden to avoid
			/// reading it.
			/// </summary>
			private sealed class EmptyVisibleColumn : VisibleColumn
			{
				public override int Id
				{
					get { return -1; }
				}
			}

			/// <summary> Represents an empty visible column.</summary>
			public static readonly VisibleColumn Empty = new EmptyVisibleColumn();
		}

		/// <summary>
		/// Defines all visible columns for a ListControl.
		/// </summary>
		internal class VisibleColumns : IEnumerable<VisibleColumn>
		{
			/// <summary>
			/// Half-width in pixels of the grip area around a column's right edge.
			/// </summary>
			private const int ResizeAreaWidth = 4;

			private readonly ListViewBox _view;
			private readonly Dictionary<int, VisibleColumn> _columns;
			private bool _dirty;

			/// <summary>
			/// Constructor.
			/// </summary>
			/// <param name="view">attach the view for retrieving row height parameters.</param>
			public VisibleColumns(ListViewBox view)
			{
				this._view = view;
				this._columns = new Dictionary<int, VisibleColumn>();
				this._dirty = true;
			}

			/// <summary> Represents the visible columns count.</summary>
			public int Count
			{
				get
				{
					EnsureUpdated();
					return _columns.Count;
				}
			}

			/// <summary> Indicate whether this instance of <see cref="VisibleColumn"/> contain
			/// uptodate data.</summary>
			public bool IsDirty
			{
				get { return this._dirty; }
				set { this._dirty = value; }
			}

			/// <summary> Retrieves the column information identify by the column id.</summary>
			public VisibleColumn this[int columnId]
			{
				get
				{
					EnsureUpdated();
					VisibleColumn column;
					if (!_columns.TryGetValue(columnId, out column))
					{
						// Unknown ids return the shared Empty instance, whose Id is -1 and whose
						// Rect is empty; callers test the rect instead of null.
						column = VisibleColumn.Empty;
					}
					return column;
				}
			}

			/// <summary>
			/// Returns the column containing the given horizontal position.
			/// </summary>
			/// <param name="x">horizontal locatione.</param>
			/// <returns>visible column found or null.</returns>
			public VisibleColumn GetColumnAt(int x)
			{
				EnsureUpdated();
				var column = _columns.Values.FirstOrDefault(vc => Common.PrimitivesExtensions.InBounds(x, vc.Left, vc.Right));
				return column;
			}

			/// <summary>
			/// Returns the column containing the given point. The point must be inside the header control.
			/// </summary>
			/// <param name="pt">position</param>
			/// <returns>column found or null.</returns>
			public VisibleColumn GetColumnAt(Point pt)
			{
				EnsureUpdated();

				// Header rows start below the border, the caption and, for a tree view, its
				// toolbar and custom control.
				int y = _view.ActiveBorder.Width;
				if (_view.CaptionControl != null)
					y += _view.CaptionControl.EffectiveHeight;
				if (_view is ListViewTree)
					y += ((ListViewTree)_view).HeightOfToolbar + ((ListViewTree)_view).HeightOfCustomControl;

				VisibleColumn column = null;
				Rectangle columnRect;

				foreach (var vcol in _columns.Values)
				{
					var rect = vcol.Rect;
					// The cached rectangles have y 0 and row height, so the header-space rectangle
					// is built from the column's x range.
					columnRect = new Rectangle(rect.Left, y, vcol.Rect.Width, _view.HeightOfHeader);
					if (columnRect.Contains(pt))
					{
						column = vcol;
						break;
					}
				}

				return column;
			}

			/// <summary>
			/// Returns an array of all visible columns in the range of the given ids.
			/// </summary>
			/// <param name="columnIdA">1st bound of the range</param>
			/// <param name="columnIdB">2nd bound of the range</param>
			/// <returns>array of <see cref="VisibleColumn"/></returns>
			public VisibleColumn[] GetColumnsInRange(int columnIdA, int columnIdB)
			{
				EnsureUpdated();

				if (columnIdA != columnIdB)
				{
					List<VisibleColumn> columns = new List<VisibleColumn>();
					// Throws KeyNotFoundException if either id is not in the cache, i.e. not shown
					// in the view.
					int leftCol = _columns[columnIdA].Left;
					int rghtCol = _columns[columnIdB].Left;

					// The bounds may come in either order; columns are selected by left edge
					// between the two.
					if (leftCol > rghtCol)
					{
						int tmp = leftCol;
						leftCol = rghtCol;
						rghtCol = tmp;
					}

					columns.AddRange(
						_columns.Values.Where(vc => leftCol <= vc.Left && rghtCol >= vc.Left));

					return columns.ToArray();
				}
				else
				{
					VisibleColumn col;
					// Equal ids give one column if cached, otherwise an empty array.
					return _columns.TryGetValue(columnIdA, out col)
					            ? new[] {_columns[columnIdA]}
					            : (new VisibleColumn[] {} );
				}
			}

			/// <summary> Returns an enumerator for the visible columns. </summary>
			public IEnumerator<VisibleColumn> GetEnumerator()
			{
				EnsureUpdated();
				return _columns.Values.GetEnumerator();
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return this.GetEnumerator();
			}

			/// <summary>
			/// Rebuilds the cache only when dirty; every public member calls this first, so readers
			/// never see stale rectangles after IsDirty is set.
			/// </summary>
			private void EnsureUpdated()
			{
				if (!this.IsDirty)
					return;

				_columns.Clear();

				Rectangle clientRectangle = _view.WorkingRectangle;
				// Columns are laid out from the scrolled origin, so a left edge can be negative
				// when scrolled right.
				int left = clientRectangle.Left - _view.HorSB.Position;

				if (_view.OnlyOutlineVisible)
				{
					// Only the outline column is shown; its rectangle uses the outline width with
					// no column lines.
					var outlineColumn = (ColumnNode)_view.RootColumn[0];
					var rect = new Rectangle(left, 0, outlineColumn.AdaptedWidth, _view.RowHeight);
					var visibleColumn = new VisibleColumn(0, outlineColumn, rect);
					_columns.Add(outlineColumn.ID, visibleColumn);
				}
				else
				{
					int lineWidth = _view.ColumnLineWidth;
					int rowHeight = _view.RowHeight;
					var rootColumn = (ColumnNode)_view.RootColumn;
					int indexVisibleColumn = 0;
					bool inactiveColumn = false;
					ColumnNode firstActiveColumn = null;
					foreach (var column in rootColumn.GetChilds(false))
					{
						// A hidden or collapsed column that is active marks that the active column
						// must move to the next shown one.
						if (!column.Visible || column.IsAnyParentClosed())
						{
							if (column.Active)
								inactiveColumn = true;
							continue;
						}

						int adaptedWidth = column.AdaptedWidth;
						var rectCol = new Rectangle(left, 0, adaptedWidth, rowHeight);
						left += adaptedWidth + lineWidth;

						// Update only visible columns.
						if (rectCol.Left <= clientRectangle.Right && rectCol.Right >= clientRectangle.Left)
						{
							// The first shown column after a hidden active one becomes active; the
							// flag is cleared so only one column is chosen.
							if (inactiveColumn)
							{
								firstActiveColumn = column;
								inactiveColumn = false;
							}

							var visibleCol = new VisibleColumn(indexVisibleColumn, column, rectCol);
							_columns.Add(column.ID, visibleCol);
							indexVisibleColumn++;
						}
					}

					// Ensure that at least one active column is visible.
					VisibleColumn visibleActiveColumn;
					if (firstActiveColumn != null)
					{
						firstActiveColumn.Active = true;
					}
					else if (inactiveColumn)
					{
						// Take the outline column.
						visibleActiveColumn = _columns.Values.FirstOrDefault();
						if (visibleActiveColumn != null)
							visibleActiveColumn.Column.Active = true;
					}
				}
			
				// Cleared last so that a nested read during the rebuild would rebuild again
				// instead of using a partial cache.
				this.IsDirty = false;
			}

			/// <summary>
			/// Returns the column which width is resizable with the given point and height.
			/// </summary>
			/// <param name="pt">position to check.</param>
			/// <param name="height">amout of pixels from top to the point to check.</param>
			/// <returns>column if point is inside the column's resize area, otherwise null.</returns>
			internal ColumnNode GetResizeColumn(Point pt, int height)
			{
				EnsureUpdated();

				ColumnNode resizeColumn = null;
				int offset = 0;

				// Check whether the point contains in one of the visible column.
				if (_view.CaptionControl != null && _view.CaptionControl.IsVisible)
					offset += _view.CaptionControl.Height;
				if (_view is ListViewTree)
				{
					offset += ((ListViewTree)_view).HeightOfToolbar;
					offset += ((ListViewTree)_view).HeightOfCustomControl;
				}
				Rectangle columnRect;
				Rectangle resizeRect;
				foreach (var visibleColumn in this)
				{
					columnRect = visibleColumn.Rect;
					// The grip reaches ResizeAreaWidth pixels to either side of the right edge
					// plus the line width, e.g. right 200, line 1 gives x 196 to 204.
					resizeRect = new Rectangle(columnRect.Right - ResizeAreaWidth,
													offset, ResizeAreaWidth * 2 + _view.ColumnLineWidth, height);
					if (resizeRect.Contains(pt))
					{
						resizeColumn = visibleColumn.Column;
						break;
					}
				}

				// Ensure that at least one column is visible.
				int idLastVisibleColumn = -1;
				// With FitLastColumn the last shown column fills the view and cannot be dragged.
				var lastVisibleColumn = this.Reverse().FirstOrDefault(col => col.Column.Visible);
				if (lastVisibleColumn != null)
					idLastVisibleColumn = lastVisibleColumn.Column.ID;

				if (resizeColumn == null ||
					!resizeColumn.IsSizable ||
					(_view.FitLastColumn && resizeColumn.ID == idLastVisibleColumn))
					resizeColumn = null;

				return resizeColumn;
			}
		}

		/// <summary> Represents the last column node of hierarchy of columns that can
		/// show a tree.</summary>
		private readonly ColumnNode _rootColumn;
		private readonly SortedList<int, ColumnNode> _columns;
		private readonly VisibleColumns _visibleColumns;
		private readonly ColumnResizer _columnResizer;

		private bool _showHeader;
		private bool _showHelpIcons;
		private bool _showStandardIcons;
		private int _headerHeight;
		private HeaderControl _headerControl;
		private bool _fitLastColumn;
		private bool _sizeColumnInCA;

		/// <summary> The image list for icons of column headers.</summary>
		private ImageList _imgListColumns;

		/// <summary> Avoid repeat OnPaint when update of all columns is done.</summary>
		private bool _alreadyPainting;

		/// <summary> Informs about a column is sorting.</summary>
		public event EventHandler<ListControlBoxCancelEventArgs> ColumnSorting;

		/// <summary> Informs about a new sorting.</summary>
		public event EventHandler<ListControlBoxSortEventArgs> ColumnSorted;

		/// <summary> Informs about a column is being sized.</summary>
		public event EventHandler<ListControlBoxCancelEventArgs> ColumnSizing;

		/// <summary> Informs about a column is sized.</summary>
		public event EventHandler<ListControlBoxEventArgs> ColumnSized;

		public ListViewBox()
			: this(null)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public ListViewBox(ListDocBox document)
            : base(document)
		{
			// Default values.
			this._showHeader = false;
			this._headerHeight = 20;
			this._showHelpIcons = true;
			this._showStandardIcons = false;
			this._fitLastColumn = false;
			this._sizeColumnInCA = false;
			this._columnLines = true;
			this._fullColumnLines = true;

			this._columns = new SortedList<int, ColumnNode>();
			this._visibleColumns = new VisibleColumns(this);

			// Add root column, which is used for displaying outline with first added node.
			this._rootColumn = new ColumnNode(this, null, -1); // Index of -1, because it doesn't will be added.
			// The root is marked parent, visible and open so its child columns count as shown.
			this._rootColumn.SetFlags(NodeStateBits.bitParent | NodeStateBits.bitVisible | NodeStateBits.bitOpen, 0);
			// Adds the outline column as the only initial child, at index 0 with a width of 150;
			// many members read _rootColumn[0] and rely on it existing.
			this._rootColumn.AddColumn(0, 150);

			this._imgListColumns = null;
			this._columnResizer = new ColumnResizer(this);
		}

		[ContractInvariantMethod]
		private void ContractInvariantMethod()
		{
		}

		/// <summary> Indicate whether header control are displayed in ListControl.</summary>
		[Description("Indicate whether header control are displayed in ListControl.")]
		[Category("Header")]
		[Browsable(true)]
		[DefaultValue(false)]
		public bool Header
		{
			get { return this._showHeader; }
			set
			{
				if (this._showHeader != value)
				{
					this._showHeader = value;
					DirtyVisibleNodes = true; // Vertical size might change.
					InvalidateIfRedraw();
					UpdateHeader();
				}
			}
		}

		/// <summary>
		/// Represents the height of the column header in pixels.
		/// </summary>
		[Description("Represents the height of the column header in pixels.")]
		[Browsable(true)]
		[Category("Header")]
		[DefaultValue(20)]
		public int HeaderHeight
		{
			get { return this._headerHeight; }
			set
			{
				if (value >= 0 && value != this._headerHeight)
				{
					this._headerHeight = value;
					this.InvalidateIfRedraw();
					this.UpdateHeader();
				}
			}
		}

		/// <summary>
		/// Indicate whether help icons in header are displayed.
		/// </summary>
		[DefaultValue(true)]
		[Description("Indicate whether help icons in header are displayed.")]
		[Category("Header")]
		[Browsable(true)]
		public bool HelpIcons
		{
			get { return this._showHelpIcons; }
			set
			{
				if (this._showHelpIcons != value)
				{
					this._showHelpIcons = value;
					this.InvalidateIfRedraw();
				}
			}
		}

		/// <summary>
		/// Indicate whether standard windows help icons in header are used.
		/// </summary>
		[DefaultValue(false)]
		[Category("Header")]
		[Description("Indicate whether standard windows help icons in header are used.")]
		[Browsable(true)]
		public bool UseStandardHelpIcons
		{
			get { return this._showStandardIcons; }
			set
			{
				if (this._showStandardIcons != value)
				{
					this._showStandardIcons = value;
					this.InvalidateIfRedraw();
				}
			}
		}

		/// <summary>
		/// The image list for icons of column headers.
		/// </summary>
		[Category("Misc")]
		[DefaultValue(null)]
		[Browsable(true)]
		[Description("The image list for icons of column headers.")]
		public ImageList ColumnImageList
		{
			set
			{
				this._imgListColumns = value;
				this.InvalidateIfRedraw();
			}
			get { return this._imgListColumns; }
		}

		/// <summary>
		/// Returns the internal header control.
		/// </summary>
		internal HeaderControl HeaderControl
		{
			get { return this._headerControl; }
		}

		/// <summary>
		/// Indicate whether last column will be fitted to the end of client area of ListControl.
		/// </summary>
		[Category("Columns")]
		[Description("Indicate whether last column will be fitted to the end of client area of ListControl.")]
		[DefaultValue(false)]
		[Browsable(true)]
		public bool FitLastColumn
		{
			get { return this._fitLastColumn; }
			set
			{
				if (this._fitLastColumn != value)
				{
					this._fitLastColumn = value;
					UpdateColumns();
					if (this.Redraw)
					{
						this.UpdateScrollBars();
						this.UpdateHeader(true);
						this.DirtyView = true;
					}
				}
			}
		}

		/// <summary>
		/// Indicate whether the columns can be sized inside the whole
		/// client area of the control (not only in the column header).
		/// </summary>
		[Category("Columns")]
		[DefaultValue(false)]
		[Browsable(true)]
		[Description("Indicate whether the columns can be sized inside the whole client area of the control (not only in the column header).")]
		public bool ClientAreaColumnSizing
		{
			get { return this._sizeColumnInCA; }
			set { this._sizeColumnInCA = value; }
		}

		/// <summary>
		/// Indicate whether lines between columns are visible.
		/// </summary>
		[DefaultValue(true)]
		[Browsable(true)]
		[Category("Columns")]
		[Description("Indicate whether lines between columns are visible.")]
		public bool ColumnLines
		{
			get { return this._columnLines; }
			set
			{
				if (this._columnLines != value)
				{
					this._columnLines = value;
					UpdateColumns();
					InvalidateIfRedraw();
				}
			}
		}

		/// <summary>
		/// Indicate whether column lines are drawn at full lenght.
		/// </summary>
		[DefaultValue(true)]
		[Browsable(true)]
		[Category("Columns")]
		[Description("Indicate whether column lines are drawn at full lenght.")]
		public bool FullColumnLines
		{
			get { return this._fullColumnLines; }
			set
			{
				if (this._fullColumnLines != value)
				{
					this._fullColumnLines = value;
					InvalidateIfRedraw();
				}
			}
		}

		private readonly Pen _columnLinesPen = new Pen(new SolidBrush(ListViewDefaults.ColumnsLineColor), 1);
		private bool _columnLines = true;
		private bool _fullColumnLines = true;

		/// <summary>
		/// Represents the color used to draw the dividing column lines.
		/// </summary>
		[Browsable(true)]
		[Description("Represents the color used to draw the dividing column lines.")]
		[Category("Columns")]
		public Color ColumnLinesColor
		{
			get { return _columnLinesPen.Color; }
			set
			{
				if (_columnLinesPen.Color != value)
				{
					_columnLinesPen.Color = value;
					InvalidateIfRedraw();
				}
			}
		}

		private bool ShouldSerializeColumnLinesColor()
		{
			return _columnLinesPen.Color != ListViewDefaults.ColumnsLineColor;
		}

		private void ResetColumnLinesColor()
		{
			_columnLinesPen.Color = ListViewDefaults.ColumnsLineColor;
		}

		/// <summary> Represents column count.</summary>
		[Browsable(false)]
		public int ColumnCount
		{
			get { return this._columns.Count; }
		}

		/// <summary> Represents count of visible column. </summary>
		[Browsable(false)]
		public int VisibleColumnCount
		{
			get { return this._visibleColumns.Count; }
		}

		/// <summary> Represents the columns node collection. </summary>
		[Browsable(false)]
		public IColumnNode Columns
		{
			get { return this._rootColumn; }
		}

		/// <summary>
		/// Represents the data column ID that is mapped to the root view column.
		/// </summary>
		[DefaultValue(0)]
		[Browsable(true)]
		[Category("Columns")]
		[Description("Represents the data column ID that is mapped to the root view column.")]
		public int RootColumnID
		{
			get { return this._rootColumn[0].ID; }
			set
			{
				// Id 0 is always accepted; others must be defined on the document, which is cast
				// to ListDocBox.
				if (value != 0 && !((ListDocBox)Document).ColumnIDs.Contains(value))
					throw new ArgumentOutOfRangeException(string.Format("Column with Id={0} is not defined on the document.", value));

				this._rootColumn[0].ID = value;
				this.DirtyView = true;
				this._visibleColumns.IsDirty = true;
				this.InvalidateIfRedraw();
			}
		}

		/// <summary>
		/// Represents the visibility of the caption control. If visible
		/// then header control will be realigned too.
		/// </summary>
		public override bool Caption
		{
			set
			{
				// The header moves down by the caption height when shown and up when hidden; this
				// runs before the base setter changes the caption.
				if (this._headerControl != null)
					this._headerControl.Location = new Point(this.WorkingRectangle.Left,
																this._headerControl.Location.Y +
																	this.CaptionControl.Height * (value ? 1 : -1));
				base.Caption = value;
			}
		}

		/// <summary>
		/// Represents the visual styles appearance of the list control.
		/// </summary>
		public override XPStyle Appearance
		{
			get { return base.Appearance; }
			set
			{
				if (this.Appearance != value)
				{
					this.UpdateHeader();
				}
				base.Appearance = value;
			}
		}

		/// <summary> Represents teh boarder style. </summary>
		public override BorderStyle BorderStyle
		{
			set
			{
				base.BorderStyle = value;
				this._visibleColumns.IsDirty = true;
				this.UpdateHeader(true);
			}
		}

		/// <summary>
		/// <para>Represents the ability of columns to contain sub columns.</para>
		/// <para>Already have been ignored!</para>
		/// </summary>
		[DefaultValue(false)]
		[Browsable(false)]
		public virtual bool AllowSubColumns
		{
			get { return false; }
			set { }
		}

		/// <summary> Returns all visible columns. </summary>
		internal VisibleColumns VColumns
		{
			get { return this._visibleColumns; }
		}

		/// <summary> Returns internal node. </summary>
		[Browsable(false)]
		public IColumnNode RootColumn
		{
			get { return this._rootColumn; }
		}

		/// <summary> Returns column resizer. </summary>
		internal ColumnResizer ColumnResizer
		{
			get { return _columnResizer; }
		}

		/// <summary>
		/// Paints the base control and all columns.
		/// </summary>
		/// <param name="pe"></param>
		protected override void OnPaint(PaintEventArgs pe)
		{
			if (!Redraw)
				return;

			// Guards against re-entry when drawing triggers another paint during the same pass.
			if (this._alreadyPainting)
				return;

			this._alreadyPainting = true;
			// Init with root column, because UpdateVisibleNodes
			// use columns[0] to get some information.
			if (this._rootColumn[0] != null)
				base.OnPaint(pe);

			Graphics g = this.GetLVGraphics(pe.Graphics);
			this.DrawColumns(g);

			this._alreadyPainting = false;
		}

		/// <summary>
		/// Updates the header control, if exist.
		/// </summary>
		protected virtual void UpdateHeader(bool invalidate = false)
		{
			if (this._headerControl == null && this._showHeader)
			{
				this._headerControl = new HeaderControl(this, this._rootColumn);
				this.Controls.Add(_headerControl);
				this._columnResizer.Header = _headerControl;
			}

			if (this._headerControl != null)
				this._headerControl.Visible = this._showHeader;
			
			if (this._headerControl != null && this._showHeader)
			{
				Rectangle tmp = this.WorkingRectangle;
				this._headerControl.Location = new Point(tmp.Left, tmp.Top - HeightOfHeader);
				// The header is widened by the scroll offset and the vertical bar width so it
				// still covers the area when scrolled.
				this._headerControl.Size = new Size(tmp.Width + this.HorSB.Position + this.WidthOfVerticalSB, this.HeaderHeight);
				this._headerControl.DirtyHeader = invalidate;
			}
		}

		/// <summary>
		/// Draws all columns except the root/outline column.
		/// </summary>
		/// <param name="g">Graphics Object neccessary for all DrawXX-Methods.</param>
		private void DrawColumns(Graphics g)
		{
			if (this.OnlyOutlineVisible || this.DesignMode)
				return;

			Rectangle clientRect = WorkingRectangle;
			Rectangle rectWorking = new Rectangle(clientRect.Location, clientRect.Size);
			rectWorking.X += this.HorSB.Position;
			rectWorking.Width -= this.HorSB.Position;
			int index = 0;
			int bottomHeight = rectWorking.Bottom;

			// Without full-length lines the column lines stop below the last visible row, or at 0
			// when there are no rows.
			if (!this._fullColumnLines)
				bottomHeight = this.LastVisibleNode != null ? this.LastVisibleNode.Rect.Top + this.RowHeight : 0;

			foreach (var vc in this._visibleColumns.ToArray())
			{
				var rectCol = vc.Rect;
				ColumnNode column = vc.Column;

				// Skip root column with index 0.
				if (column.Index > 0)
				{
					// Main: Draw all nodes of a given column.
					foreach (VisibleNode vn in VNodes)
					{
						Rectangle rectCell = new Rectangle(rectCol.Left, vn.Rect.Top, rectCol.Width, vn.Rect.Height);

						this.ActiveStyle.DrawBackground(g,
							new DrawInfo(this, vn.Node, column), rectCell);

						if (!column.Disabled)
							DrawSpecial(g, vn, column, ref rectCell);

						this.DrawCell(g, vn.Node as TreeNodeExt, column, rectCell);

						if (this.RowLinesMode != RowLinesMode.None)
						{
							var info = new DrawInfo(this, vn.Node, vc.Column);
							int y = vn.Rect.Bottom - 1;

							if (this._fitLastColumn)
							{
								// With FitLastColumn one row line per row spans the whole width,
								// drawn on the second visible column.
								if (index == 1)	// 1. Nur ein DrawRowLine pro Zeile für jede Zeile.
									this.ActiveStyle.DrawRowLine(g, info, new Rectangle(rectCol.Left, y, clientRect.Width, 0));
							}
							else
								this.ActiveStyle.DrawRowLine(g, info, new Rectangle(rectCol.Left, y, rectCol.Width, 0));
						}
					}

				}

				// Draw lines except last visible column, if FitLastColumn=true.
				if (this._columnLines)
				{
					// With FitLastColumn the last column has no dividing line since it reaches the
					// view edge.
					if (!this._fitLastColumn || index != this._visibleColumns.Count - 1)
					{
						int lineWidth = (int)this._columnLinesPen.Width;
						int offset = rectCol.Right;

						if (lineWidth > 1)
							offset += (lineWidth % 2 == 0) ? lineWidth / 2 : ((lineWidth - 1) / 2);

						g.DrawLine(this._columnLinesPen, offset, rectWorking.Y, offset, bottomHeight);
					}
				}

				index++; // Next visible column index.
			}
		}

		/// <summary>
		/// Draws given cell with selection, checkbox etc.
		/// </summary>
		private void DrawCell(Graphics g, TreeNodeExt node, ColumnNode column, Rectangle rect)
		{
			bool paintText = false;
			bool canPaintContent = true;
			bool nodeEnabled = this.IsNodeEnabled(node, column != null ? column.ID : 0);

			if (node.Selected)
			{
				if (nodeEnabled)
				{
					// Complete paint selection, otherwise per cell.
					if (this.FullRowSelect)
						this.ActiveStyle.DrawSelection(g, new DrawInfo(this, node, column), rect);
					else
						if (this.IsNodeSelected(node, column.ID))
							paintText = this.DrawSelection(g, node, column, false, ref rect);
				}
			}

			// Draw focus around current cell.
			if (node.Active)
			{
				if ((column != null && column.Active) || FullRowSelect)
					this.ActiveStyle.DrawActiveNodeFrame(g, new DrawInfo(this, node, column), rect);
			}
			
			if (paintText)
			{
				if (nodeEnabled)
					canPaintContent = this.DrawSubControl(g, node, column, ref rect);
			}

			if (canPaintContent && this.DrawNodeExtra(g, node, column, ref rect))
				this.DrawNodeText(g, node, column, rect, null);
		}

		protected override void DrawSpecial(Graphics g, VisibleNode vn, IColumnNode column, ref Rectangle rect) { }

		/// <summary>
		/// <para>Provides drawing of node's selection.</para>
		/// <para>Only works with <see cref="ColumnNode.IsSelected"/> and
		/// not with <see cref="TreeNode.Selected"/>.</para>
		/// </summary>
		/// <param name="g"></param>
		/// <param name="node">node to draw</param>
		/// <param name="column">column id for selection</param>
		/// <param name="forced">draw forced - independent from selection mode.</param>
		/// <param name="rect">rectangle for painting, which will be update
		/// after method call.</param>
		/// <returns>has selection been drawn</returns>
		internal override bool DrawSelection(Graphics g, TreeNode node, ColumnNode column,
			bool forced, ref Rectangle rect)
		{
			return base.DrawSelection(g, node, column ?? this._rootColumn[0] as ColumnNode, forced, ref rect);
		}

		/// <summary>
		/// Draws a text node with given string for the requested column.
		/// </summary>
		/// <param name="g">graphics object.</param>
		/// <param name="node">node to draw.</param>
		/// <param name="column">defines how the node is to draw.</param>
		/// <param name="rect">target rectangle for drawing.</param>
		/// <param name="differentText">Alternative text is printed
		/// if string is not null.</param>
		internal override void DrawNodeText(Graphics g, TreeNode node, ColumnNode column, Rectangle rect, string differentText)
		{
			base.DrawNodeText(g, node, column ?? this._rootColumn[0] as ColumnNode, rect, differentText);
		}

		/// <summary> Draws sub control of the cell. Should be overrided by derivations. </summary>
		/// <returns> Can draw content of column. </returns>
		internal virtual bool DrawSubControl(Graphics g, TreeNodeExt node, ColumnNode column, ref Rectangle rect)
		{
			return true;
		}

		/// <summary> Should be overrided in derivations. </summary>
		/// <returns> Can draw content of column. </returns>
		internal virtual bool DrawNodeExtra(Graphics g, TreeNodeExt node, ColumnNode column, ref Rectangle rect)
		{
			return true;
		}

		/// <summary>
		/// Carrying out if window sizeras been change.
		/// </summary>
		/// <param name="e">Standard EventArgs.</param>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			this.UpdateColumns();
			this.UpdateScrollBars();
			this.UpdateHeader();
			this.InvalidateIfRedraw();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// The resizer sees the press first; while it is resizing the base class gets no mouse
			// down, so row selection does not change.
			this._columnResizer.HandleMouseDown(e.Button, e.Location);
			if (!this._columnResizer.IsResizing)
				base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			this._columnResizer.HandleMouseUp(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			this._columnResizer.HandleMouseMove(e.Location);
		}

		internal override bool IsResizingColumn
		{
			get { return _columnResizer.IsResizing; }
		}

		protected override void HorSB_Scroll(object sender, ScrollEventArgs e)
		{
			base.HorSB_Scroll(sender, e);
			this._visibleColumns.IsDirty = true;
			this.UpdateHeader(true);
		}

		/// <summary>
		/// Override this method to process column sorting events.
		/// </summary>
		internal virtual bool OnColumnSorting
			(ListControlBoxCancelEventArgs e)
		{
			if (this.ColumnSorting != null)
				this.ColumnSorting(this, e);
			return !e.CancelAction;
		}

		internal virtual void OnColumnSorted(ListControlBoxSortEventArgs e)
		{
			if (this.ColumnSorted != null) this.ColumnSorted(this, e);

			//if column is sorted, so scroll back to active node:
			if (this.ActiveNode != null)
			if (IsVerticalSBShown)
            {
               Update();
               this.ScrollToNode(this.ActiveNode as TreeNode, -1, false, false); 
            }	
		}

		internal virtual bool OnColumnSizing
			(ListControlBoxCancelEventArgs e)
		{
			if (this.ColumnSizing != null)
				this.ColumnSizing(this, e);
			return !e.CancelAction;
		}

		internal virtual void OnColumnSized(ListControlBoxEventArgs e)
		{
			if (this.ColumnSized != null)
				this.ColumnSized(this, e);
		}

		/// <summary> Returns width of occupied area by all columns. </summary>
		protected override int WidthOfAllColumns
		{
			get
			{
				int width = 0;
				foreach (var col in this._columns.Values)
				{
					if (col.Visible)
						width += (col.AdaptedWidth + this.ColumnLineWidth);
				}

				// The last column has no trailing line, so one line width is removed once.
				if (this._visibleColumns.Count > 0)
					width -= this.ColumnLineWidth;

				return width;
			}
		}

		/// <summary> Returns desired working area. </summary>
		internal override Rectangle WorkingRectangle
		{
			get
			{
				var workingRect = base.WorkingRectangle;
				workingRect.Y += this.HeightOfHeader;
				workingRect.Height -= this.HeightOfHeader;
				// Height is clamped to 0 when the header is taller than the client area.
				if (workingRect.Height < 0)
					workingRect.Height = 0;
				return workingRect;
			}
		}

		/// <summary>
		/// Returns the width of the automatically sized column, which is the maximum text width
		/// of all cells in the given column.
		/// </summary>
		/// <param name="column">column, which automatically sized.</param>
		/// <returns>Maximum string size of the cell in the given column.</returns>
		internal int GetAutoColumnWidth(ColumnNode column)
		{
			int width = 0;

			// Parent column.
			if (column.ID == this._rootColumn[0].ID)
			{
				width = this.MaxWidthOfOutline;
			}
			else
			{
				// Increase to text output.
				using (var gListView = GetLVGraphics(null))
				{
					foreach (VisibleNode vn in VNodes)
					{
						var node = (TreeNodeExt)vn.Node;
						if (node.IsDeleted())
							continue;

                        int textWidth = node.GetTextWidth(gListView, this.ActiveStyle,
							new DrawInfo(this, node, column));
                        Common.Error error;
                        if (vn.Errors.TryGet(column.ID, out error))
                            textWidth += error.ImageSize.Width;

						if (node is TreeNodeExt2 && ((TreeNodeExt2)vn.Node).GetColumnType(column.ID) == ColumnType.CheckBox)
							textWidth += QuateTo.Controls.CommonImageManager.Singleton.ImageList.ImageSize.Width;

						width = Math.Max(width, textWidth);
					}
				}
			}

			// Header control text.
			if (this._showHeader)
			{
				// Update header, because headerControl is measured out.
				this.UpdateHeader();
				int headerGravityWidth = this._headerControl.GetAutoColumnWidth(column);
				width = Math.Max(width, headerGravityWidth);
			}

			return width;
		}

		/// <summary> Returns width of root column. </summary>
		protected override int OutlineWidth
		{
			get
			{
				if (this._rootColumn[0] != null)
				{
					if (!this._rootColumn[0].Visible)
						return 0;
					return ((ColumnNode)this._rootColumn[0]).AdaptedWidth;
				}

				return this.Size.Width;
			}
		}

		/// <summary> Returns height of column header. </summary>
		protected int HeightOfHeader
		{
			get
			{
				if (this._headerControl == null || !this._showHeader)
					return 0;
				return this._headerControl.Height;
			}
		}

		protected override Size OccupiedSize
		{
			get
			{
				Size occupiedArea = base.OccupiedSize;
				if (this._rootColumn.GetChildCount(false, true, true) > 0)
					occupiedArea.Width = this.WidthOfAllColumns;
				return occupiedArea;
			}
		}

		/// <summary>
		/// Returns the width of a visible line between columns.
		/// </summary>
		internal int ColumnLineWidth
		{
			get
			{
				if (!this._columnLines)
					return 0;
				return (int)this._columnLinesPen.Width;
			}
		}

		/// <summary>
		/// Indicate whether horizontal scroll bar is visible.
		/// </summary>
		internal override bool ShowHScrollbar
		{
			get { return !this._fitLastColumn && base.ShowHScrollbar; }
		}

		internal override string GetNodeText(ITreeNode node)
		{
			string title;
			if (this._rootColumn[0].ID > 0)
				title = ((ITreeNodeExt)node).GetColumnText(this._rootColumn[0].ID);
			else
				title = base.GetNodeText(node);
			return title;
		}

		protected override SolidBrush GetNodeTextBrush(ITreeNode node, IColumnNode column)
		{
			if (column == null)
				return this.ActiveStyle.ItemBrush;

            SolidBrush brush = ((ColumnNode)column).ColumnData.ItemBrush ??
				base.GetNodeTextBrush(node, column);
            return brush;
		}

		protected override Font GetNodeFont(ITreeNode node, IColumnNode column)
		{
			if (column == null)
				return this.ActiveStyle.Font;
			
			if (column.ItemFont != null)
				return column.ItemFont;
			
			return base.GetNodeFont(node, column);
		}

        internal bool IsColumnIDValid(int id)
        {
            return id == 0 || ((ListDocBox)Document).ColumnIDs.Contains(id);
        }

		/// <summary> Returns true if horizontal value is contained in root column. </summary>
		/// <param name="axisX">horizontal offset to test.</param>
		/// <returns> True if the column is not null and contains the positio. </returns>
		protected bool IsInRootColumn(int axisX)
		{
			var column = this._visibleColumns.GetColumnAt(axisX);
			return column != null && column.Id == RootColumnID;
		}

		/// <summary>
		/// <para> Returns true if root column is visible. </para>
		/// </summary>
		/// <remarks> The root column is the 0th column of the <tt>_columns</tt>
		/// ListVewColumnDatas field. </remarks>
		protected override bool IsOutlineVisible
		{
			get { return this._rootColumn[0].Visible; }
		}

		/// <summary> See <see cref="ListViewBase.OnlyOutlineVisible"/>. </summary>
		protected override bool OnlyOutlineVisible
		{
			get
			{
				IColumnNode rootColumn = this._rootColumn[0];
				return rootColumn.Visible && (this._rootColumn.GetChildCount(true, true, true) == 1);
			}
		}

		/// <summary> Returns true if node is last column. </summary>
		internal static bool IsLastColumn(IColumnNode node)
		{
			return node.GetNextNode(true, true) == null;
		}

		/// <summary> Looks if node is contained and if it's visible. </summary>
		/// <param name="columnID"></param>
		/// <returns>Node contained and visible.</returns>
		protected override bool IsColumnVisible(int columnID)
		{
			if (!this._columns.ContainsKey(columnID))
				return false;
			return this._columns[columnID].Visible;
		}

		/// <summary>
		/// Returns an array with all visible columns in the range of the given ids.
		/// </summary>
		/// <param name="lowerBoundColumnId">1st bound of the range</param>
		/// <param name="upperBoundColumnId">2nd bound of the range</param>
		/// <returns>array of visible column ids</returns>
		protected override int[] GetVisibleColumnsRange(int lowerBoundColumnId, int upperBoundColumnId)
		{
			var columns = _visibleColumns.GetColumnsInRange(lowerBoundColumnId, upperBoundColumnId);
			int[] ids = new int[columns.Length];
			int i = 0;
			foreach (var column in columns)
				ids[i++] = column.Id;
			return ids;
		}

		protected override bool ShowToolTip(VisibleNode vn)
		{
			// Root column will be handled by base class.
			if (vn.ColumnID == this._rootColumn[0].ID)
				return base.ShowToolTip(vn);

			ColumnNode column;
			if (this._columns.TryGetValue(vn.ColumnID, out column))
			{
				// Rectangle of visible column
				Rectangle rectCol = this._visibleColumns[vn.ColumnID].Rect;
				rectCol.Offset(0, vn.Rect.Top);

				// Check get cell text.
				string colText = ((ITreeNodeExt)vn.Node).GetColumnText(vn.ColumnID);
				if (!string.IsNullOrEmpty(colText))
				{
					// Size of cell text.
					int sizeColText = this.ActiveStyle.GetTextWidth(colText, new DrawInfo(this, vn.Node));

					// Size of column.
					// Check wehther node text extend the column width.
					if (sizeColText > column.AdaptedWidth)
					{
						// Set Tooltip only for same node, otherwise remove tooltip.
						if (ToolTipNode != vn.Node)
						{
							ToolTipNode = vn.Node;
							ToolTip.SetToolTip(this, colText);
							ToolTip.Active = true;
						}

						return true;
					}
				}
			}

			return false;
		}

		/// <summary> Returns whether header is visible. </summary>
		protected bool IsHeaderVisible
		{
			get
			{
				return this._headerControl != null && this._showHeader;
			}
		}

		protected override void InvalidateIfRedraw()
		{
			base.InvalidateIfRedraw();
			if (this._headerControl != null)
				this._headerControl.Invalidate();
		}

		/// <summary> Show a menu at the given position.</summary>
		internal virtual void ShowMenu(ControlPart part, Point p)
		{ }

		internal override void UpdateScrollBars()
		{
			// Check, because HeaderControl should only be updated,
			// if size of the VerticalScrollBar is changed - For performance reasons.
			bool updateVisibleColumns = false;
			bool vertSBWasVisible = this.VerSB.Visible;
			bool horSBWasVisible = this.HorSB.Visible;
			base.UpdateScrollBars();
			// Only a change in vertical bar visibility changes the usable width, so only then are
			// columns refitted, avoiding repeated header updates.
			if (this.VerSB.Visible != vertSBWasVisible)
			{
				updateVisibleColumns = true;
				this.UpdateColumns();
				this.DirtyView = true;
			}
			// Check wehther to update header after call UpdateHeader().
			// Update header can incured an improper erase, if we know, that
			// the header can already update. 
			// For example:	call UpdateScrollbars() --> size of verticval sb changed --> Headercontrol.Invalidate()
			//				--> call UpdateScrollBar() --> size of horizontal sb changed but will not insure an update of header.
			bool updateHeader = false;
			if (this.HorSB.Visible != horSBWasVisible && this.IsHeaderVisible)
				updateHeader = true;

			if (updateVisibleColumns)
				UpdateHeader(updateHeader);
		}

		/// <summary>
		/// Update all columns, if FitLastColumn is true, otherwise
		/// update only root column.
		/// </summary>
		/// <remarks>Call this function to automatically adjust columns.</remarks>
		internal override void UpdateColumns()
		{
			// Get currently visible column.
			// - Nessessary only if FitLastColumn is true.
			int lastColVisible = 0;
			// Resets every visible column's AdaptedWidth to its configured Width, so fitting
			// always starts from user widths and not from the result of a previous fit.
			for (int i = 0; i < this._rootColumn.ChildCount; i++)
			{
				if (this._rootColumn[i].Visible)
				{
					((ColumnNode)this._rootColumn[i]).AdaptedWidth = this._rootColumn[i].Width;
					lastColVisible = i;
				}
			}

			// Update columns without actualizing:
			this.Redraw = false;

			if (this._fitLastColumn)
			{
				int totalWidth = this.WidthOfAllColumns;

				// Overflow left after removing the last column's width, e.g. total 500, last 100,
				// view 350 gives 50 pixels still to reclaim.
				int newWidth = totalWidth - this._rootColumn[lastColVisible].Width - this.WorkingRectangle.Width;

				// Using width of 1 as minimum.
				((ColumnNode)this._rootColumn[lastColVisible]).AdaptedWidth = newWidth >= MinColumnWidth ? MinColumnWidth : (0 - newWidth);
				// Only reclaims space from earlier columns when at least two precede the last one;
				// index 0 is the outline column.
				if (newWidth > 0 && lastColVisible > 1)
				{
					// Start with the next higher column.
					for (int i = lastColVisible - 1; i >= 0; i--)
					{
						var col = ((ColumnNode)this._rootColumn[i]);
						if (!col.Visible)
							continue;
						// Take the whole remainder from this column if it keeps at least
						// MinColumnWidth, and stop.
						if (col.AdaptedWidth - newWidth >= MinColumnWidth)
						{
							col.AdaptedWidth -= newWidth;
							break;
						}

						// Otherwise shrink this column to MinColumnWidth and carry the rest to the
						// column on its left.
						newWidth -= (col.AdaptedWidth - MinColumnWidth);
						col.AdaptedWidth = MinColumnWidth;
					}
				}
			}
			else
				if (this.OnlyOutlineVisible)
				{
					if (this.HorSB.Visible && Document != null)
					{
						int sizeOfAutomaticOutline = GetAutoColumnWidth(this._rootColumn[0] as ColumnNode);
						if (sizeOfAutomaticOutline > this.WorkingRectangle.Width)
							((ColumnNode)this._rootColumn[0]).AdaptedWidth = sizeOfAutomaticOutline;
						else
							((ColumnNode)this._rootColumn[0]).AdaptedWidth = this.WorkingRectangle.Width - MinColumnWidth;
					}
					else
					{
						var rects = this.WorkingRectangle;
						if (rects.Width > 0)
							((ColumnNode)this._rootColumn[0]).AdaptedWidth = this.WorkingRectangle.Width - MinColumnWidth;
					}
				}

			// Hide sub controls.
			this.HideAllSubControl();

			// Widths changed, so the cached column rectangles must be rebuilt before the header
			// and scroll bars read them.
			this._visibleColumns.IsDirty = true;
			this.UpdateHeader(true);
			this.UpdateScrollBars();
			this.Redraw = true;
		}

		/// <summary>
		/// Resizes the column by the given difference.
		/// </summary>
		/// <param name="column">column to resize.</param>
		/// <param name="mouseX">current position of the mouse.</param>
		/// <param name="difference">horizontal moving difference.</param>
		internal void ResizeColumns(ColumnNode column, int mouseX, int difference)
		{
			if (difference == 0)
				return;

			// Check if client allow the resizing operation.
			bool allowSizing = true;
			// Both the document and the ColumnSizing event can veto the resize; either returning
			// false cancels it.
			if (Document != null)
				allowSizing = ((ListDocBox)Document).OnColumnSizing(column.ID);
			allowSizing &= this.OnColumnSizing(new ListControlBoxCancelEventArgs(column.ID));

			if (allowSizing)
			{
				try
				{
					// A resize that would leave the column at MinColumnWidth or narrower is
					// ignored.
					if (column.AdaptedWidth + difference > MinColumnWidth)
					{
						// Hide sub controls.
						HideAllSubControl();

						// Dirty visible columns.
						this._visibleColumns.IsDirty = true;

						// Resize column.
						int posX = _visibleColumns[column.ID].Rect.Left;
						bool resized = false;
						ColumnNode nextCol;
						if (FitLastColumn)
						{
							nextCol = column.GetNextNode(true, true) as ColumnNode;
							// Resizes only when the mouse is on the side of the column that
							// matches the drag direction, so a drag that passed the column edge
							// does not keep changing the width.
							if (nextCol != null &&
								((difference > 0 && mouseX >= posX) ||
								 (difference < 0 && mouseX <= posX + column.Width)))
							{
								// Resize proportionally.
								if (nextCol.AdaptedWidth - difference > MinColumnWidth)
								{
									nextCol.Width = nextCol.AdaptedWidth - difference;
									column.Width += difference;
								}
								else
								{
									// The neighbour cannot shrink below MinColumnWidth, so the
									// growth is cut to what it can spare, e.g. neighbour 30,
									// difference 50 gives growth 29.
									difference = nextCol.AdaptedWidth - MinColumnWidth;
									nextCol.Width = MinColumnWidth;
									column.Width += difference;
								}

								resized = true;
							}
						}
						else if ((difference > 0 && mouseX >= posX) ||
							(difference < 0 && mouseX <= posX + column.Width))
						{
							column.Width += difference;
							resized = true;
						}

						if (resized)
						{
							// Scroll bars first, because a changed total width can show or hide
							// the horizontal bar before the synchronous repaint.
							this.UpdateScrollBars();
							Update();

							if (this.Document != null)
								((ListDocBox)this.Document).OnColumnSized(column.ID);

							this.OnColumnSized(new ListControlBoxEventArgs(column.ID));
						}
					}
				}
				catch (Exception) { }// Ignore.
			}
		}

		protected override bool IsNodeEnabled(ITreeNode node, int columnID)
		{
			if (!base.IsNodeEnabled(node, columnID))
				return false;

			ColumnNode column;
			return this._columns.TryGetValue(columnID, out column) && !column.Disabled;
		}

		#region Scriptable methods
		public IColumnNode GetColumn(int id)
		{
			ColumnNode column;
			if(!this._columns.TryGetValue(id, out column))
				column = null;
			return column;
		}

		public IColumnNode GetColumn(string headerText)
		{
			if (headerText == null)
				throw new ArgumentNullException();

			return GetColumn(column => headerText.Equals(column.HeaderText));
		}

		private IColumnNode GetColumn(Predicate<IColumnNode> condition)
		{
			return this._columns.Values
				.FirstOrDefault(col => condition(col));
		}

		/// <summary>
		/// Suche Column für gegeben Text und removen.
		/// </summary>
		public void RemoveColumn(string headerText)
		{
			if (headerText == null)
				throw new ArgumentNullException();

			foreach (ColumnNode column in this._columns.Values)
			{
				// Only the first column with a matching header text is removed.
				if (column.HeaderText.CompareTo(headerText) == 0)
				{
					if (column.ID == RootColumnID)
						throw new InvalidOperationException("ListViewBox: Root column cannot be removed from the columns collection.");
					
					// Remove column with index.
					column.Parent.RemoveChild(column.Index, false);
					break;
				}
			}
		}

		/// <summary>
		/// Entferne die Spalte mit dem gegeben Index.
		/// </summary>
		public void RemoveColumn(int id)
		{
			if (id == this.RootColumnID)
				throw new InvalidOperationException("ListViewBox: Root column cannot be removed from the columns collection.");
			ColumnNode column;
			if (!this._columns.TryGetValue(id, out column))
				throw new ArgumentOutOfRangeException(string.Format("No such a column with ID {0}", id));

			// Use INode functions to rearrange and remove column.
			column.Parent.RemoveChild(column.Index, false);

			// Dirty visible columns.
			this._visibleColumns.IsDirty = true;
			this.InvalidateIfRedraw();
		}

		/// <summary>
		/// Entfernt alle Spalte außer der ersten Spalte.
		/// </summary>
		/// <remarks>Die erste Spalte kann nicht entfernt werden, da sie die Kontenspalte darstellt.</remarks>
		public void RemoveAllColumns()
		{
			bool redraw = this.Redraw;
			// Schnellere Entfernung, wenn Controlbox noch nicht angezeigt wird.
			this.Redraw = false;

			ColumnNode[] allNodes = this._rootColumn.GetChilds(false);	// Do not use root column (id 0) of the column box.
			for (int i = 0; i < allNodes.Length; i++)
			{
				// The root column is kept; all others are removed with Redraw off to avoid
				// repainting after each removal.
				if (allNodes[i].ID != this.RootColumnID)
					this._rootColumn.RemoveColumn(allNodes[i].ID);
			}

			this.Redraw = redraw;
			this.InvalidateIfRedraw();
		}

		internal Rectangle GetColumnRectangle(int columnId)
		{
			return _visibleColumns[columnId].Rect;
		}

		public Rectangle GetNodeBoundingRectangle(int nodeID, int columnID)
		{
			if (nodeID < 1)
				throw new ArgumentOutOfRangeException();

			Rectangle area = Rectangle.Empty;

			foreach (var vn in VNodes)
			{
				if (vn.Node.ID != nodeID)
					continue;

				if (columnID == -1)
				{
					var rect=WorkingRectangle;
					Rectangle columnBoxRect = new Rectangle(rect.Left, 0, this.WidthOfAllColumns, this.RowHeight + this.RowLinesWidth);
					// Without columns the area falls back to the outline width starting at the
					// text position.
					if (columnBoxRect.IsEmpty)
						area = new Rectangle(vn.TextX, vn.Rect.Top, this.OutlineWidth, this.RowHeight);
					else
						area = new Rectangle(vn.TextX - this.HorSB.Position, vn.Rect.Top,
											columnBoxRect.Right - this.HorSB.Position, this.RowHeight);
				}
				else
				{
					Rectangle columnRect = GetColumnRectangle(columnID);
					if(!columnRect.IsEmpty)
						area = new Rectangle(columnID == 0 ? vn.TextX - this.HorSB.Position : columnRect.X, vn.Rect.Top,
									columnRect.Width, this.RowHeight);
				}

				// The result is clipped to the working area, so a cell scrolled out of view gives
				// an empty rectangle.
				area.Intersect(this.WorkingRectangle);
				break;
			}

			return area;
		}
		#endregion // Scriptable methods

		#region INodeContainer Member
		/// <summary>
		/// Updates header control, if container is used by maintreenode.
		/// </summary>
		[Browsable(false)]
		bool INodeContainer.Dirty
		{
			set
			{
				if (this.Redraw)
					this.UpdateHeader(true);
			}
		}

		[Browsable(false)]
		bool INodeContainer.DirtyOrder
		{
			set
			{
				this.DirtyView |= value;
				// Assigned rather than or-ed, so setting false also clears a pending rebuild.
				this._visibleColumns.IsDirty = value;
				this.UpdateHeader(value);
			}
		}

		[Browsable(false)]
		bool INodeContainer.ShowChildrensOfInvisibleNode
		{
			get { return false; }
			set { }	// Always false for Columns.
		}

		bool INodeContainer.IsDynamic
		{
			// Columns is always not dynamic.
			get { return false; }
		}

		bool INodeContainer.LockCount
		{
			get { return false; }
			set { }	// Columns currently allways unlocked.
		}

		void INodeContainer.NodeAdded(INode node)
		{
			ColumnNode column = (ColumnNode)node;
			this._columns.Add(column.ID, column);
			this._visibleColumns.IsDirty = true;

			this.DirtyView = true;
			if (this.Redraw)
				this.UpdateHeader(true);
		}

		void INodeContainer.NodeRemoved(INode node)
		{
			this._columns.Remove(node.ID);
			this._visibleColumns.IsDirty = true;

			this.DirtyView = true;
			if (this.Redraw)
				this.UpdateHeader(true);
		}

		/// <summary>
		/// Re-keys the column so id lookups keep working after its id changes.
		/// </summary>
		void INodeContainer.NodeIDChanged(INode node, int newID)
		{
			// Must run before the node's id changes, since node.ID is still the old key here.
			this._columns.Remove(node.ID);
			this._columns.Add(newID, (ColumnNode)node);
		}

		void INodeContainer.VisibilityChanged(int count)
		{
			if (count != 0)
			{
				this._visibleColumns.IsDirty = true;

				this.UpdateColumns();
				if (this.IsHeaderVisible)
				{
					this._headerControl.Invalidate();
				}
			}
		}

		int INodeContainer.GetAutoID()
		{
			// Columns doesn't support automatically id.
			return -1;
		}

		#endregion

		#region IListViewBase Member

		bool IListViewBase.Visible
		{
			get { return Visible; }
			set { Visible = value; }
		}

		bool IListViewBase.Enabled
		{
			get { return Enabled; }
			set { Enabled = value; }
		}

		#endregion
	}
}
