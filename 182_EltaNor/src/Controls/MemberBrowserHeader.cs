/*
 * Serves context menus for a member browser. The caller sets ControlPart before enumerating or
 * sending a command. For the header it builds and caches a menu of column checkboxes plus "show
 * all" and "show only first" entries, and keeps those checkmarks in step with column visibility.
 * For nodes it hands menu building and click handling to subscribers through events. Adding,
 * removing or clearing columns drops the cached menu so the next header request rebuilds it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using QuateTo.Controls;
using QuaneRaControls;

namespace EltaNor.Controls
{
	/// <summary>
	/// Header node for the MemberBrowser
	/// </summary>
	internal class MemberBrowserHeader : IListViewLocalMenu, ITreeItemLocalMenu
	{
		/// <summary>
		/// These negative ids mark the two bulk commands. OnCommand only checks them when position
		/// lies outside the column range.
		/// </summary>
		const int ShowAllColumnId = -1;
		const int ShowFirstColumnId = -2;

		readonly List<IColumnNode> _columns;
		/// <summary>
		/// This is the lazily built header menu, with column items first in column order, so menu
		/// index i matches column i.
		/// </summary>
		ArrayList _headerMenuItems;
		int _columnID;
		ControlPart _controlPart;
		ITreeNodeCollection _nodeCollection;

		#region IListViewLocalMenu Members

		public event EventHandler<NodeContextMenuRequestedEventArgs> NodeContextMenuRequested;

		public event EventHandler<NodeContextMenuItemClickedEventArgs> NodeContextMenuItemClicked;

		public event EventHandler<VisibilityChangedEventArgs> VisibilityChanged;

		public int ColumnCount
		{
			get { return _columns.Count; }
		}

		public IEnumerable<IColumnNode> Columns
		{
			get { return _columns; }
		}

		public int ColumnID
		{
			set { _columnID = value; }
		}

		public bool RouteCommand
		{
			get { return false; }
		}

		public ControlPart ControlPart
		{
			set { _controlPart = value; }
		}

		#endregion

		#region ITreeItemLocalMenu Members

		public ITreeNodeCollection Nodes
		{
			set { _nodeCollection = value; }
		}

		#endregion

		public MemberBrowserHeader()
		{
			_columns = new List<IColumnNode>(4);
			_headerMenuItems = null;
		}

		public IEnumerator GetEnumerator()
		{
			// The menu returned depends on the ControlPart set last. Any other part yields an
			// empty menu.
			if (_controlPart == ControlPart.Header)
			{
				return GetHeaderMenuItems();
			}
			if (_controlPart == ControlPart.Node)
			{
				return RaiseNodeContextMenuRequested();
			}
			return new ArrayList().GetEnumerator();                    
		}

		private IEnumerator GetHeaderMenuItems()
		{
			if (_headerMenuItems == null)
			{
				MenuBuilder menuBuilder = new MenuBuilder();
				_headerMenuItems = menuBuilder.CreateContainer();
				if (_columns.Count > 0)
				{
					bool bFirstColumn = true;

					foreach (IColumnNode column in _columns)
					{
						var item = menuBuilder.AddItem(column.HeaderText, column.ID);
						// The first column's item is disabled so the menu can't hide it. Each
						// checkmark mirrors the column's current visibility.
						item.Enabled = !bFirstColumn;

						item.Checked = column.Visible;

						if (bFirstColumn)
						{
							bFirstColumn = false;
						}
					}
					menuBuilder.AddSeparator();
					menuBuilder.AddItem(Resources.Strings.MemberBrowserHeaderContextMenu_ShowAll, ShowAllColumnId);
					// Reading _columns[0] here is covered by the Count check above.
					menuBuilder.AddItem(string.Format(Resources.Strings.MemberBrowserHeaderContextMenu_ShowOnlyFirstColumn, _columns[0].HeaderText), ShowFirstColumnId);
				}
			}
			return _headerMenuItems.GetEnumerator();
		}

		public void AddColumn(IColumnNode column)
		{
			_columns.Add(column);
			// Dropping the cache makes the next header request rebuild the menu with the new
			// column.
			if (_headerMenuItems != null)
			{
				_headerMenuItems.Clear();
				_headerMenuItems = null;
			}
		}

		public IColumnNode RemoveColumnAt(int index)
		{
			IColumnNode column = _columns[index];
			_columns.RemoveAt(index);
			_headerMenuItems = null;
			return column;
		}

		public void Clear()
		{
			_columns.Clear();
			if (_headerMenuItems != null)
			{
				_headerMenuItems.Clear();
				_headerMenuItems = null;
			}
		}

		public void SetColumnText(int index, string text)
		{
			IColumnNode column = _columns[index];
			column.HeaderText = text;
			if (_headerMenuItems != null)
			{
				// This relies on column items coming first in the cached menu, so the column index
				// is also the menu index.
				var item = (ToolStripMenuItem)_headerMenuItems[index];
				item.Text = text;
			}
		}

		public string GetColumnText(int index)
		{
			IColumnNode column = _columns[index];
			return column.HeaderText;
		}

		public bool OnCommand(int itemCmd, int position)
		{
			bool handled = false;
			if (_controlPart == ControlPart.Header)
			{
				// A position inside the column range toggles that column. For example, position 1
				// on a visible column hides it, clears its checkmark and raises VisibilityChanged
				// with its header text.
				if (position >= 0 && position < _columns.Count)
				{
					IColumnNode column = _columns[position];

					bool visible = !column.Visible;
					column.Visible = visible;

					// update de UI
					if (position < _headerMenuItems.Count)
					{
						var item = _headerMenuItems[position] as ToolStripMenuItem;
						if (item != null)
						{
							item.Checked = visible;

							if (item != null)
							{
							    item.Checked = visible;
							    RaiseVisibilityChange(column.HeaderText, visible);
							}
						}
					}
					handled = true;
				}
				else if (itemCmd == ShowAllColumnId || itemCmd == ShowFirstColumnId)
				{
					// ShowAll makes every column visible, and ShowFirst makes only column 0
					// visible. An event is raised for each column whose menu item exists.
					for (int col = 0; col < _columns.Count; ++col)
					{
						bool visible = false;
						if (itemCmd == ShowAllColumnId || (itemCmd == ShowFirstColumnId && col == 0))
						{
							visible = true;
						}					

						_columns[col].Visible = visible;

						// update de UI
						var item = _headerMenuItems[col] as ToolStripMenuItem;					    

						if (item != null)
						{	item.Checked = visible;
						RaiseVisibilityChange(_columns[col].HeaderText, visible);
						}
					}
					handled = true;
				}
			}
			else if (_controlPart == ControlPart.Node)
			{
				// For nodes, the result depends entirely on the subscriber setting Handled.
				handled = RaiseNodeContextMenuItemClicked(itemCmd);
			}

			return handled;
		}

		public void HideColumn(int index)
		{
			// An index at or past the column count is ignored. Unlike OnCommand, no
			// VisibilityChanged event is raised here.
			if (_columns.Count > index)
			{
				_columns[index].Visible = false;
				if (_headerMenuItems != null)
				{
					var item = _headerMenuItems[index] as ToolStripMenuItem;
						if (item != null)
							{item.Checked = false;}
				}
			}
		}

		public void ShowColumn(int index)
		{
			if (_columns.Count > index)
			{
				_columns[index].Visible = true;
				if (_headerMenuItems != null)
				{
					var item = _headerMenuItems[index] as ToolStripMenuItem;
					if (item != null)
						{item.Checked = true;}
				}
			}
		}

		private void RaiseVisibilityChange(string headerText, bool visible)
		{
			// The delegate is copied to a local so a subscriber removed between the null check and
			// the call can't cause a null invocation.
			var handlers = VisibilityChanged;
			if (handlers != null)
			{
				var args = new VisibilityChangedEventArgs();
				args.HeaderName = headerText;
				args.Visible = visible;
				handlers(this, args);
			}
		}

		private IEnumerator<ToolStripItem> RaiseNodeContextMenuRequested()
		{
			var handlers = NodeContextMenuRequested;
			if (handlers != null)
			{
				var args = new NodeContextMenuRequestedEventArgs();
				handlers(this, args);
				// With no subscriber, or one that leaves MenuItems null, the node menu is empty.
				if (args.MenuItems != null)
				{
					return args.MenuItems;
				}
			}
			return new List<ToolStripItem>().GetEnumerator();
		}

		private bool RaiseNodeContextMenuItemClicked(int command)
		{
			var handlers = NodeContextMenuItemClicked;
			if (handlers != null)
			{
				var args = new NodeContextMenuItemClickedEventArgs(command);
				handlers(this, args);
				return args.Handled;
			}
			// With no subscriber, the command counts as unhandled.
			return false;
		}
	}
}
