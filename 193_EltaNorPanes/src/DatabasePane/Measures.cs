/*
 * Shows the measures dimensions of a cube as a database pane node, with one Measure child per
 * dimension in the wrapped collection. Its menu and toolbar let the user create lists for the
 * default measures hierarchy. Which list kinds appear depends on whether the application runs as a
 * web portal server, and each item is enabled according to a helper. An AddNode command records
 * the requested list type. OnNodeAdding then finds the hierarchy's node through its display
 * folders, creates a global list there and selects the new list node. The node also provides drag
 * and clipboard data that identifies the measures.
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
using EltaNor.ObjectModel;
using EltaNor.Panes.Resources;
using EltaNor.Panes.Events;

using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;
using MenuBuilder = QuateTo.Controls.MenuBuilder;

#endregion


namespace EltaNor.Panes.DatabasePane
{
	sealed class Measures: PaneObjectBase
	{
		/// <summary>
		/// The measures dimensions. Most members use only index 0 to reach the cube, its
		/// hierarchies and the database alias.
		/// </summary>
		readonly IDimensions _measures;
		/// <summary>
		/// Set from the AddNode command position and read by OnNodeAdding. Positions other than
		/// server list or global list leave the previous value in place.
		/// </summary>
		private ListType _demandedListType;

		#region Cnstructor

		public Measures(PaneObjectBase parentPaneObject, IDimensions measures)
			: base(parentPaneObject)
		{
			_measures = measures;
		}

		#endregion

		#region PaneObject Overridden

		public override object Object
		{
			get { return _measures; }
		}

		public override ObjectDatabaseExistenceTestResult ExistsInDatabase(
			ObjectDatabaseExistenceTestOperation operation)
		{
			// Only the Adding operation is tested. Every other operation returns NotTested.
			ObjectDatabaseExistenceTestResult result = ObjectDatabaseExistenceTestResult.NotTested;

			switch (operation)
			{
				case ObjectDatabaseExistenceTestOperation.Adding:
					// The database alias is taken from the grandparent node's UserData, which is
					// two levels up the pane tree.
					IDatabaseAlias dbAlias = ParentPaneObject.ParentPaneObject.TreeNode.UserData as IDatabaseAlias;

					if (dbAlias.IsDeleted)
						result = ObjectDatabaseExistenceTestResult.DoesNotExist;
					else
						result = ObjectDatabaseExistenceTestResult.Exists;
					break;
			}

			return result;
		}

		public override string Name
		{
			get { return Strings.Name_Measures; }
		}

		public override string Description
		{
			get { return Strings.Description_Measures; }
		}

		/// <summary>
		/// Measures sort before Dimension siblings and are compared with each other by name in the
		/// UI culture. Any other sibling type throws NotImplementedException.
		/// </summary>
		public override int CompareTo(PaneObjectBase paneObjectBase)
		{
			//I_Measures goes first
			if (paneObjectBase is Measures)
				return String.Compare(this.Name, paneObjectBase.Name, false,
					System.Threading.Thread.CurrentThread.CurrentUICulture);
			else if (paneObjectBase is Dimension)
				return -1;
			else // For future cases. DisplayFolder, for example.
				throw new NotImplementedException();
		}

		protected override IEnumerator ContextMenuItems
		{
			get
			{
				if (this._contextMenuItems == null)
				{
					bool mdListEnabled, rdListEnabled;
					// The enable states are computed once, when the menu is first built and
					// cached. They are not reevaluated on later menu openings.
					Nodes.ListItemHelpers.GetListItemsEnableStatus(
						_measures[0],
						Document.ApplicationContext.ApplicationInfo.Type,
						out mdListEnabled, out rdListEnabled);

					MenuBuilder menuBuilder = new MenuBuilder();
					this._contextMenuItems = menuBuilder.CreateContainer();;

					menuBuilder.BeginSubMenu(Strings.MI_New);

					// Outside the web portal server, separate server-list and client-list items
					// are offered. On the web portal server only a global-list item is offered,
					// and it uses the server-list enable state.
					if (Document.ApplicationContext.ApplicationInfo.Type != ApplicationType.WebPortalServer)
					{
						menuBuilder.AddItem(Strings.MI_OP_Lists_NewServerList,
							ListViewCommands.AddNode, Images.NewDimension, GetNewItemShortcut()).Enabled = mdListEnabled;
						menuBuilder.AddItem(Strings.MI_OP_Lists_NewClientList,
							ListViewCommands.AddNode, (int)Images.NewRDList).Enabled = rdListEnabled;
					}
					else
					{
						menuBuilder.AddItem(Strings.MI_OP_Lists_NewGlobalList,
						ListViewCommands.AddNode, Images.NewDimension, GetNewItemShortcut()).Enabled = mdListEnabled;
					}

					menuBuilder.EndSubMenu();

					menuBuilder.AddSeparator();

					menuBuilder.AddItem(Strings.MI_Preview, CommandIndexes.Open, (int)Images.PreviewReport);

					menuBuilder.AddSeparator();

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
				if (this._toolbarItems == null)
				{
					bool mdListEnabled, rdListEnabled;
					Nodes.ListItemHelpers.GetListItemsEnableStatus(
						_measures[0],
						Document.ApplicationContext.ApplicationInfo.Type,
						out mdListEnabled, out rdListEnabled);

					ToolbarBuilder toolbarBuilder = new ToolbarBuilder();
					this._toolbarItems = toolbarBuilder.CreateContainer();

					// The toolbar mirrors the New submenu branches, with the same enable flags and
					// the same caching as the context menu.
					if (Document.ApplicationContext.ApplicationInfo.Type != ApplicationType.WebPortalServer)
					{
						toolbarBuilder.AddButton(CommandIndexes.AddNode,
							(int)Images.NewDimension, Strings.TI_DP_Lists_NewServerList).Enabled = mdListEnabled;
						toolbarBuilder.AddButton(CommandIndexes.AddNode,
							(int)Images.NewRDList, Strings.TI_DP_Lists_NewClientList).Enabled = rdListEnabled;
					}
					else
					{
						toolbarBuilder.AddButton(CommandIndexes.AddNode,
							(int)Images.NewDimension, Strings.TI_DP_Lists_NewGlobalList).Enabled = mdListEnabled;
					}

					toolbarBuilder.AddSeparator();

					AddDefaultToolbarItems(toolbarBuilder, true);
				}

				return this._toolbarItems.GetEnumerator();
			}
		}

		protected override int GetNodeIconIndex(IconType icon)
		{
			if (icon == IconType.Concrete ||
				 icon == IconType.ConcreteError)
				return (int)Images.RealMeasures;
			else
				return (int)Images.VirtualMeasures;
		}

		public override bool GetDataPresent(String format)
		{
			return GetDataPresent(format, false);
		}

		public override bool GetDataPresent(String format, bool autoConvert)
		{
			// The pane drag format is offered only outside the web portal server. Text formats and
			// the two unique-name formats are always reported as present.
			if ((ApplicationContext.ApplicationInfo.Type != ApplicationType.WebPortalServer &&
					format == CustomDataFormats.PaneDaDDataFormat) ||
			    format == DataFormats.UnicodeText ||
				 format == DataFormats.Text ||
				 format == CustomDataFormats.MeasuresUniqueName ||
				 format == CustomDataFormats.UniqueListPath)
				return true;

			return base.GetDataPresent(format, autoConvert);
		}

		public override String[] GetFormats()
		{
			return GetFormats(false);
		}

		public override String[] GetFormats(bool autoConvert)
		{
			StringCollection stringCollection = new StringCollection();
			stringCollection.AddRange(base.GetFormats(autoConvert));

			stringCollection.Add(CustomDataFormats.MeasuresUniqueName);
			stringCollection.Add(CustomDataFormats.UniqueListPath);
			stringCollection.Add(CustomDataFormats.PaneDaDDataFormat);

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
			// A non-null base result takes priority over every format built here.
			object baseResult = base.GetData(format, autoConvert);
			if (baseResult != null)
				return baseResult;

			// The same path layout as for a display folder, built from the first measures
			// dimension and its first hierarchy. An example result is
			// "7|[C]|[Measures]|[Measures].[M]||".
			if (format == CustomDataFormats.UniqueListPath)
			{
				IDimension dimension = _measures[0];
				ICube cube = dimension.Parent;
				IDatabaseAlias dbAlias = cube.Parent;
				IHierarchy hierarchy = dimension.Hierarchies[0];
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
			else if (format == CustomDataFormats.PaneDaDDataFormat)
			{
				// The encoded value is the cube parent's unique name, a separator and the cube
				// display name. A third segment with the first measure's unique name is appended
				// only when that entry is non-null.
				StringBuilder stringBuilder = new StringBuilder();
				IDimension dimension = _measures[0];
				stringBuilder.Append(dimension.Parent.Parent.UniqueName);
				stringBuilder.Append(CustomDataFormats.PaneDaDDataFormatSeparator);
				stringBuilder.Append(dimension.Parent.DisplayName);
				if (_measures.Count > 0 && _measures[0] != null)
				{
					stringBuilder.Append(CustomDataFormats.PaneDaDDataFormatSeparator);
					stringBuilder.Append(_measures[0].UniqueName);
				}
				return CustomDataFormats.Encode(stringBuilder.ToString());
			}

			return null;
		}

		#endregion

		#region PaneObjectBase Overridden

		protected override bool OnBranchOpening()
		{
			foreach (var measure in _measures)
				AddChild(new Measure(this, measure));

			return true;
		}

		protected override bool OnCommand(CommandIndexes cmdID, int position)
		{
			// AddNode only stores the list type and returns false without calling base.OnCommand.
			// The menu position selects the type, for example the ServerList position sets
			// ListType.ServerList.
			if (cmdID == CommandIndexes.AddNode)
			{
				if (position == (int)ListMDModels.Position.ServerList)
					_demandedListType = ListType.ServerList;
				else if (position == (int)ListMDModels.Position.GlobalList)
					_demandedListType = ListType.GlobalList;

				return false;
			}

			if (base.OnCommand(cmdID, position))
				return true;

			switch (cmdID)
			{
				case CommandIndexes.Refresh:
					// The collection is refreshed before the node's own Refresh runs.
					RefreshInternal();
					Refresh();
					return true;
				case CommandIndexes.Properties:
					Document.ParentPane.OnCommand(this,
						new PaneCommandEventArgs(PaneCommand.NodeProperties,
						TreeNode.UserData));
					return true;
				//при двойном щелчке добавляем нод на отчет
				case CommandIndexes.Open:
					// Open previews the default hierarchy of the first measures dimension.
					IDimension measures = _measures[0];
					Document.ParentPane.OnCommand(this, new PaneCommandEventArgs(PaneCommand.NodePreview,
						measures.Hierarchies[measures.DefaultHierarchyUniqueName]));
					return true;
			}

			return false;
		}

		protected override bool RefreshInternal()
		{
			return _measures.Refresh();
		}

		protected override bool OnNodeAdding(out ITreeItemData itemData, out ITreeNodeExt2 parent)
		{
			itemData = null;
			parent = null;
			PaneObjectBase childPo;

			IDimension measures = _measures[0];
			IHierarchy hierarchy = measures.Hierarchies[measures.DefaultHierarchyUniqueName];

			// If the lists collection of the default hierarchy does not grant Insert permission,
			// the method stops before any node is opened or list created.
			if ((hierarchy.Lists.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert) != AlnoLix.ObjectModel.CollectionPermissionAccess.Insert)
				return false;

			if (ExistsInDatabase(ObjectDatabaseExistenceTestOperation.Adding) ==
				ObjectDatabaseExistenceTestResult.DoesNotExist)
			{
				ApplicationContext.Messages.Warning(Strings.MB_Message_Nonexistent_Object_Adding, TreeNode.Text);
				return false;
			}

			// The node is opened first so that its children exist for the searches below.
			TreeNode.Opened = true;

			IHierarchyFolder folder;
			if (hierarchy.DisplayFolder != null)
			{
				folder = hierarchy.DisplayFolder;
				// The folder chain is pushed from leaf to root and popped from root to leaf. For
				// folders A\B with the hierarchy in B, the stack holds B then A. A is found among
				// this node's children, B is found inside A, and then the hierarchy node is found
				// inside B. Each folder node is opened so its children can be searched.
				System.Collections.Generic.Stack<IHierarchyFolder> stack =
					new System.Collections.Generic.Stack<IHierarchyFolder>();
				stack.Push(folder);
				while (folder.Parent != null)
				{
					folder = folder.Parent;
					stack.Push(folder);
				}

				folder = stack.Pop();
				childPo = FindChildByInternalObject(folder, m_children);

				if (childPo == null)
					return false;

				childPo.TreeNode.Opened = true;

				while (stack.Count > 0)
				{
					folder = stack.Pop();
					childPo = childPo.FindChildByInternalObject(folder);
					childPo.TreeNode.Opened = true;
				}

				childPo = childPo.FindChildByInternalObject(hierarchy);
			}
			else
			{
				// Without a display folder, the list goes under the child node for the measures
				// dimension.
				childPo = FindChildByInternalObject(measures, m_children);
			}

			if (childPo == null)
				return false;

			// The new list is global only when GlobalList was requested. Any other stored type
			// passes false.
			IGlobalList measureList = Document.ApplicationConnection.OlapSubSystem.Lists.AddGlobalList(
				hierarchy.DisplayName, hierarchy, _demandedListType == ListType.GlobalList);

			// A Measure target is refreshed and opened so the new list node exists before it is
			// looked up.
			if (childPo is Panes.DatabasePane.Measure)
			{
				(childPo as Panes.DatabasePane.Measure).Refresh();
				childPo.TreeNode.Opened = true;
			}

			childPo = childPo.FindChildByInternalObject(measureList);

			if (childPo != null)
				Document.SelectNode(childPo.TreeNode.ID, true, 0);

			// Returns false in every case, so both out values stay null. The list is created
			// through OlapSubSystem.Lists, and the new node is selected here directly.
			return false;
		}

		#endregion
	}
}
