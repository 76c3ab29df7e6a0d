using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuaneRaControls
{
	/// <summary>
	/// Local context menu.
	/// </summary>
	/// <remarks>
	/// Menu handling.
	/// </remarks>
	internal class ListViewLocalMenu : ContextMenuStrip
	{
		private readonly ListViewTree _view;		// Owner view control
		private ITreeItemLocalMenu _menuData;		// Customized menu data

		/// <summary>
		/// Initializes a new instance of the <see cref="ListViewLocalMenu"/> class.
		/// </summary>
		/// <param name="view">Owner control instance.</param>
		public ListViewLocalMenu(ListViewTree view)
		{
			_view = view;
			_menuData = null;
			ImageList = view.MenuToolbarImageList;
			ShowImageMargin = true;
		}

		/// <summary>
		/// Gets or sets the <see cref="ITreeItemLocalMenu"/> instance associated with the menu.
		/// </summary>
		public ITreeItemLocalMenu MenuData
		{
			get { return _menuData; }
			set { _menuData = value; }
		}

		/// <summary>
		/// Constructs and displays the menu.
		/// </summary>
		/// <param name="p">Menu location.</param>
		/// <exception cref="System.InvalidOperationException">The menu is not supported.</exception>
		public void Construct(Point p)
		{
			if (_menuData == null)
				throw new InvalidOperationException();

			// Build the menu.
			Items.Clear();
			// Items are added to this menu directly, so the same ToolStripItem objects stay shared
			// with the menu data.
			foreach (ToolStripItem it in _menuData)
			{
				Items.Add(it);
				var mi = it as ToolStripMenuItem;
				// Only items with submenus get open handlers. Their click and close handlers are
				// attached when the submenu opens and detached when it closes, so repeated opening
				// never stacks handlers.
				if (mi != null && mi.HasDropDownItems)
				{
					// Handle the submenu creation here instead in MenuData, as we
					// need control on when the submenu is opened.
					mi.DropDownOpening += MenuItem_DropDownOpening;
					mi.DropDownOpened += MenuItem_DropDownOpened;
					// Submenus take the same image list as the top menu, so image indexes resolve
					// the same way at both levels.
					mi.DropDown.ImageList = _view.MenuToolbarImageList;
				}
			}
			// Focus is taken after Show so that keyboard input goes to the menu.
			Show(_view, p);
			Focus();
		}

		#region ContextMenuStrip overrides
		/// <summary>
		/// Runs for top-level items and, through MenuItem_DropDownItemClicked, for submenu items
		/// too. Separators and untagged items carry no command and are ignored.
		/// </summary>
		protected override void OnItemClicked(ToolStripItemClickedEventArgs e)
		{
			base.OnItemClicked(e);
			if (e.ClickedItem is ToolStripSeparator || e.ClickedItem.Tag == null)
				return;

			// A submenu item is not in the top-level Items, so IndexOf gives -1. The index is then
			// taken within the owning submenu, so it is relative to that submenu's own list.
			int index = Items.IndexOf(e.ClickedItem);
			if (index == -1)
			{
				// Not in the top level, try the submenu
				index = ((ToolStripMenuItem)e.ClickedItem.OwnerItem).DropDownItems.IndexOf(e.ClickedItem);
			}

			// We first try to find the command/shortcut in our customized data.
			if (!_menuData.OnCommand((int)e.ClickedItem.Tag, index))
				_view.HandleInternalCommands((ListViewCommands)e.ClickedItem.Tag);

			// Set after every tagged click, whether the custom menu data or the view's internal
			// handler took the command.
			_view.DirtyView = true;
		}

		/// <summary>
		/// Removes the open handlers added in Construct. Without this, the next Construct on the
		/// same items would add them a second time.
		/// </summary>
		protected override void OnClosed(ToolStripDropDownClosedEventArgs e)
		{
			// Cleanup submenu event handlers
			foreach (ToolStripItem it in Items)
			{
				var mi = it as ToolStripMenuItem;
				if (mi != null && mi.HasDropDownItems)
				{
					mi.DropDownOpening -= MenuItem_DropDownOpening;
					mi.DropDownOpened -= MenuItem_DropDownOpened;
				}
			}

			base.OnClosed(e);
			// When the user clicked elsewhere in the application, focus is left where the click
			// put it. In all other cases it goes back to the view.
			if (e.CloseReason != ToolStripDropDownCloseReason.AppClicked)
				_view.Focus();
		}
		#endregion ContextMenuStrip overrides

		#region Menu events
		/// <summary>
		/// Attached only while the submenu is open. MenuItem_DropDownClosed removes both handlers
		/// again.
		/// </summary>
		private void MenuItem_DropDownOpening(object sender, EventArgs e)
		{
			var tstripItem = (ToolStripMenuItem)sender;
			tstripItem.DropDownClosed += MenuItem_DropDownClosed;
			tstripItem.DropDownItemClicked += MenuItem_DropDownItemClicked;
		}

		private static void MenuItem_DropDownOpened(object sender, EventArgs e)
		{
			var tstripItem = (ToolStripMenuItem)sender;
			tstripItem.DropDown.Focus();
		}

		private void MenuItem_DropDownClosed(object sender, EventArgs e)
		{
			var tstripItem = (ToolStripMenuItem)sender;
			tstripItem.DropDownClosed -= MenuItem_DropDownClosed;
			tstripItem.DropDownItemClicked -= MenuItem_DropDownItemClicked;
		}

		private void MenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			OnItemClicked(e);
		}
		#endregion Menu events
	}
}
