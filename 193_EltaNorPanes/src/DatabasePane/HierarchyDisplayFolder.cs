/*
 * Shows an OLAP hierarchy display folder as a node in the database pane tree. Opening the node
 * adds one child node per subfolder and per hierarchy, each created with this node's parent rather
 * than this node. The node also supplies clipboard and drag data: the display name as text, and a
 * pipe-separated path to the folder's default hierarchy. It sorts itself among sibling nodes and
 * offers a Refresh command in its context menu.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Specialized;
using System.Text;
using System.Windows.Forms;

using QuateTo.Controls;
using QuaneRaControls;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.Panes.Resources;
using EltaNor.Panes.Events;

using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;
using MenuBuilder = QuateTo.Controls.MenuBuilder;

#endregion

namespace EltaNor.Panes.DatabasePane
{
	sealed class HierarchyDisplayFolder: PaneObjectBase
	{
		/// <summary>
		/// The wrapped folder. Object, Name, ClipboardName, child creation and the path data all
		/// read from it.
		/// </summary>
		IHierarchyFolder _hierarchyDisplayFolder;

		#region Constructor

		public HierarchyDisplayFolder(PaneObjectBase parentPaneObject,
			IHierarchyFolder hierarchyDisplayFolder)
			: base(parentPaneObject)
		{
			_hierarchyDisplayFolder = hierarchyDisplayFolder;
		}

		#endregion

		#region PaneObject Overridden

		public override object Object
		{
			get { return _hierarchyDisplayFolder; }
		}

		public override String Name
		{
			get { return _hierarchyDisplayFolder.DisplayName; }
		}

		public override String Description
		{
			get { return ""; }
		}

		/// <summary>
		/// Sorts folders by display name using the current UI culture, places them before Hierarchy
		/// siblings and after NamedSets. Any other sibling type throws NotImplementedException, so
		/// adding a new sibling kind requires a new branch here.
		/// </summary>
		public override int CompareTo(PaneObjectBase paneObjectBase)
		{
			//FolderS goes first
			if (paneObjectBase is HierarchyDisplayFolder)
				return String.Compare(this.Name, paneObjectBase.Name, false,
									   System.Threading.Thread.CurrentThread.CurrentUICulture);
			else if (paneObjectBase is Hierarchy)
				return -1;
			else if (paneObjectBase is NamedSets)
				return 1;
			else
				// For future cases
				throw new NotImplementedException();
		}

		public override String ClipboardName
		{
			get { return _hierarchyDisplayFolder.DisplayName; }
		}

		public override bool GetDataPresent(String format)
		{
			return GetDataPresent(format, false);
		}

		public override bool GetDataPresent(String format, bool autoConvert)
		{
			// Text formats and UniqueListPath are reported as available here; every other format
			// is left to the base class.
			if (format == DataFormats.UnicodeText ||
				 format == DataFormats.Text ||
				 format == "UniqueListPath")
				return true;

			return base.GetDataPresent(format, autoConvert);
		}

		public override String[] GetFormats()
		{
			return GetFormats(false);
		}

		/// <summary>
		/// Returns the base formats plus UniqueListPath, copied out of the StringCollection into a
		/// new array.
		/// </summary>
		public override String[] GetFormats(bool autoConvert)
		{
			StringCollection stringCollection = new StringCollection();
			stringCollection.AddRange(base.GetFormats(autoConvert));
			stringCollection.Add("UniqueListPath");

			String[] result = new String[stringCollection.Count];
			stringCollection.CopyTo(result, 0);

			return result;
		}

		public override Object GetData(String format)
		{
			return GetData(format, false);
		}

		public override Object GetData(String format, bool autoConvert)
		{
			// Text requests are answered with the display name before the base class is consulted,
			// so the base can never override the text form.
			if (format == DataFormats.UnicodeText ||
				 format == DataFormats.Text)
			{
				return _hierarchyDisplayFolder.DisplayName;
			}

			object baseResult = base.GetData(format, autoConvert);
			if (baseResult != null)
				return baseResult;

			// UniqueListPath is built from the default hierarchy by walking up through its
			// dimension and cube to the database alias. With alias ID 7, cube [C], dimension [D]
			// and hierarchy [D].[H], the result is "7|[C]|[D]|[D].[H]||", where the last field is
			// left empty.
			if (format == "UniqueListPath")
			{
				IHierarchy hierarchy = _hierarchyDisplayFolder.DefaultHierarchy;
				IDimension dimension = hierarchy.Parent;
				ICube cube = dimension.Parent;
				IDatabaseAlias dbAlias = cube.Parent;

				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.Append(dbAlias.ID);
				stringBuilder.Append('|');
				stringBuilder.Append(cube.UniqueName);
				stringBuilder.Append('|');
				stringBuilder.Append(dimension.UniqueName);
				stringBuilder.Append('|');
				stringBuilder.Append(hierarchy.UniqueName);
				stringBuilder.Append('|');
				//4. Будет список (List), если элемент перетаскивается из области задач. Пустая строка - если из ПДДО.
				stringBuilder.Append('|');

				return stringBuilder.ToString();
			}

			return null;
		}

		#endregion

		#region Overridden

		protected override int GetNodeIconIndex(IconType icon)
		{
			if (icon == IconType.Concrete ||
				 icon == IconType.ConcreteError)
				return (int)Images.RealMeasures;
			else
				return (int)Images.VirtualMeasures;
		}

		protected override bool OnBranchOpening()
		{
			// Subfolders are added before hierarchies. Both kinds get ParentPaneObject as their
			// parent, not this folder.
			foreach (IHierarchyFolder hierarchyDisplayFolder in _hierarchyDisplayFolder.Folders)
				AddChild(new HierarchyDisplayFolder(this.ParentPaneObject, hierarchyDisplayFolder));

			foreach (IHierarchy hierarchy in _hierarchyDisplayFolder.Hierarchies)
				AddChild(new Hierarchy(this.ParentPaneObject, hierarchy));

			return true;
		}

		protected override bool OnCommand(CommandIndexes cmdID, int position)
		{
			if (base.OnCommand(cmdID, position))
				return true;

			switch (cmdID)
			{
				// Refresh runs RefreshInternal through the base Refresh path.
				case CommandIndexes.Refresh:
					this.Refresh();
					return true;
				case CommandIndexes.Properties:
					Document.ParentPane.OnCommand(this,
						new PaneCommandEventArgs(PaneCommand.NodeProperties,
						TreeNode.UserData));
					return true;
			}

			return false;
		}

		protected override bool RefreshInternal()
		{
			// Both refreshes always run, because &= evaluates its right side. The result is true
			// only if the global lists and the folder both refresh successfully.
			bool result = Connection.OlapSubSystem.Lists.Refresh();
			result &= _hierarchyDisplayFolder.Refresh();
			return result;
		}

		/// <summary>
		/// This node never creates children through node adding. Both out values are null and the
		/// method returns false.
		/// </summary>
		protected override bool OnNodeAdding(out ITreeItemData itemData, out ITreeNodeExt2 parent)
		{
			itemData = null;
			parent = null;
			return false;
		}

		protected override void UnsubscribeEvents()
		{
		}

		protected override void UnsubscribeEventsForChild(PaneObjectBase child)
		{
			// Only List children are subscribed to. This detaches OnListDeleted from the child's
			// global list so the list no longer holds a reference back to this node.
			if (child is Panes.DatabasePane.List)
				((IGlobalList)(((Panes.DatabasePane.List)child).Object)).Deleted -=
					new EventHandler<EventArgs>(OnListDeleted);
		}

		/// <summary>
		/// The deleted list raises the event as sender, and the child node wrapping that list
		/// object is removed.
		/// </summary>
		internal void OnListDeleted(object sender, EventArgs e)
		{
			RemoveChildByInternalObject(sender);
		}

		#endregion

		#region ContextMenu & Toolbar

		protected override IEnumerator ContextMenuItems
		{
			get
			{
				// The menu is built on first access and cached in _contextMenuItems, so later
				// calls reuse the same Refresh item.
				if (this._contextMenuItems == null)
				{
					MenuBuilder menuBuilder = new MenuBuilder();
					this._contextMenuItems = menuBuilder.CreateContainer();

					menuBuilder.AddItem(Strings.MI_Refresh,
						CommandIndexes.Refresh, Images.Refresh, Keys.F5);
				}

				return this._contextMenuItems.GetEnumerator();
			}
		}

		protected override IEnumerator ToolbarItems
		{
			get
			{
				// The toolbar is built once and cached. It holds only the default items.
				if (this._toolbarItems == null)
				{
					ToolbarBuilder toolbarBuilder = new ToolbarBuilder();
					this._toolbarItems = toolbarBuilder.CreateContainer();

					AddDefaultToolbarItems(toolbarBuilder, true);
				}

				return this._toolbarItems.GetEnumerator();
			}
		}

		#endregion
	}
}
