using System;
using QuateTo.Tools.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Windows.Forms;
using QuateTo.Controls;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;
using AlnoLix.ObjectModel;
using QuaneRaControls;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.DatabaseInterfaces;
using EltaNor.Forms;
using EltaNor.ObjectModel;
using EltaNor.Panes.Events;
using IList = Torvodex.Olap.ObjectModel.IList;
using Resources = EltaNor.Panes.Resources.Strings;

namespace EltaNor.Panes.DatabasePane
{
	/// <summary>
	/// Specifies the <see cref="PaneObjectBase"/> class implementation for <see cref="IHierarchy"/> object node displaying.
	/// </summary>
	internal sealed class Hierarchy : PaneObjectBase
	{
		private IHierarchy _hierarchy;
		/// <summary>
		/// When this flag is true, the branch shows only the global lists, without calculations or
		/// levels.
		/// </summary>
		private bool _isAleaUnasigned;

		/// <summary>
		/// Provides type of list to create, if creating should be raised.
		/// </summary>
		private ListType _demandedListType;
		private ToolStripMenuItem _itemPaste;

		/// <summary>
		/// Initializes a new instance of the Hierarchy class.
		/// </summary>
		/// <param name="parentPaneObject">Parent <see cref="PaneObjectBase"/> object reference.</param>
		/// <param name="hierarchy">Source <see cref="IHierarchy"/> object reference for <see cref="PaneObjectBase"/> object instance construction.</param>
		public Hierarchy(PaneObjectBase parentPaneObject, IHierarchy hierarchy, bool aleaUnasinged)
			: base(parentPaneObject)
		{
			_hierarchy = hierarchy;
			_isAleaUnasigned = aleaUnasinged;
			// The value 0 means no list type has been requested.
			_demandedListType = 0;

			ILists lists = Document.ApplicationConnection.OlapSubSystem.Lists;
			if (lists != null)
			{
				// This handler refreshes the node when an actual list computed on this hierarchy
				// is added anywhere in the lists collection.
				lists.Added += lists_Added;
			}
		}

		/// <summary>
		/// Initializes a new instance of the Hierarchy class.
		/// </summary>
		/// <param name="parentPaneObject">Parent <see cref="PaneObjectBase"/> object reference.</param>
		/// <param name="hierarchy">Source <see cref="IHierarchy"/> object reference for <see cref="PaneObjectBase"/> object instance construction.</param>
		public Hierarchy(PaneObjectBase parentPaneObject, IHierarchy hierarchy)
			: this(parentPaneObject, hierarchy, false)
		{
		}

		/// <summary>
		/// Gets source object for <see cref="PaneObjectBase"/> object has been built.
		/// </summary>
		public override object Object
		{
			get
			{
				return _hierarchy;
			}
		}

		/// <summary>
		/// Determines whether the <see cref="PaneObjectBase"/> object is missing in the application database.
		/// </summary>
		/// <param name="operation">Performing operation.</param>
		/// <returns>An <see cref="ObjectDatabaseExistenceTestResult"/> result indicating whether the 
		/// <see cref="PaneObjectBase"/> object is missing in the application database or not.</returns>
		public override ObjectDatabaseExistenceTestResult ExistsInDatabase(ObjectDatabaseExistenceTestOperation operation)
		{
			ObjectDatabaseExistenceTestResult missing = ObjectDatabaseExistenceTestResult.NotTested;
			switch (operation)
			{
				case ObjectDatabaseExistenceTestOperation.Adding:
					// The alias sits three levels up: hierarchy, then dimension, then cube, then
					// alias. Only the Adding operation is tested; every other operation returns
					// NotTested.
					IDatabaseAlias alias = _hierarchy.Parent.Parent.Parent;
					if (alias.IsDeleted)
					{
						missing = ObjectDatabaseExistenceTestResult.DoesNotExist;
					}
					else
					{
						missing = ObjectDatabaseExistenceTestResult.Exists;
					}
					break;
			}
			return missing;
		}

		/// <summary>
		/// Gets name of <see cref="PaneObjectBase"/> object.
		/// <value>Object name.</value>
		/// </summary>
		public override string Name
		{
			get
			{
				return _hierarchy.DisplayName;
			}
		}

		/// <summary>
		/// Gets description of <see cref="PaneObjectBase"/> object.
		/// <value>Object description.</value>
		/// </summary>
		public override string Description
		{
			get
			{
				return _hierarchy.Description;
			}
		}

		/// <summary>
		/// Compares the <see cref="PaneObjectBase"/> object reference with another <see cref="PaneObjectBase"/> object reference.
		/// </summary>
		/// <param name="paneObjectBase">The <see cref="PaneObjectBase"/> object reference to compare with this <see cref="PaneObjectBase"/> object reference.</param>
		/// <returns>
		/// Less than zero: if this <see cref="PaneObjectBase"/> object reference is less than another <see cref="PaneObjectBase"/> object reference;
		/// zero: if this <see cref="PaneObjectBase"/> object reference is equal to another <see cref="PaneObjectBase"/> object reference;
		/// greater than zero: if this <see cref="PaneObjectBase"/> object reference is greater than another <see cref="PaneObjectBase"/> object reference.
		/// </returns>
		public override int CompareTo(PaneObjectBase paneObjectBase)
		{
			// Hierarchies sort among themselves by name, case-sensitively, using the UI culture.
			// They sort after named sets, lists and display folders. Any other sibling type
			// throws.
			if (paneObjectBase is Hierarchy)
			{
				return string.Compare(Name, paneObjectBase.Name, false, System.Threading.Thread.CurrentThread.CurrentUICulture);
			}
			if (paneObjectBase is NamedSets)
			{
				return 1;
			}
			if (paneObjectBase is List)
			{
				return 1;
			}
			if (paneObjectBase is HierarchyDisplayFolder)
			{
				return 1;
			}

			// Sholud never reaches this line of code.
			throw new NotImplementedException();
		}

		/// <summary>
		/// Gets a clipboard name for <see cref="PaneObjectBase"/> object.
		/// </summary>
		public override string ClipboardName
		{
			get
			{
				return _hierarchy.UniqueName;
			}
		}

		/// <summary>
		/// Gets a value indicating whether data in a specified format is available, and if data can be automatically converted to that format.
		/// </summary>
		/// <param name="format">The format for which to check.</param>
		/// <returns>
		/// true if data in the specified format is present; otherwise, false.
		/// </returns>
		public override bool GetDataPresent(string format)
		{
			return GetDataPresent(format, false);
		}

		/// <summary>
		/// Gets a value indicating whether data in a specified format is available, and if data can be automatically converted to that format.
		/// </summary>
		/// <param name="format">The format for which to check.</param>
		/// <returns>
		/// true if data in the specified format is present; otherwise, false.
		/// </returns>
		public override bool GetDataPresent(string format, bool autoConvert)
		{
			if (ApplicationContext.ApplicationInfo.Type != ApplicationType.ServerReportExplorer)
			{
				// The drag format is reported as present only outside ServerReportExplorer. The
				// text, unique-name and list-path formats are always present.
				if (format == CustomDataFormats.PaneDaDDataFormat)
				{
					return true;
				}
			}
			if (format == DataFormats.UnicodeText || format == DataFormats.Text || 
				format == CustomDataFormats.HierarchyUniqueName || format == CustomDataFormats.UniqueListPath)
			{
				return true;
			}
			return base.GetDataPresent(format, autoConvert);
		}

		/// <summary>
		/// Gets the list of all formats that the <see cref="PaneObjectBase"/> object is interested in providing data for.
		/// </summary>
		/// <returns>
		/// A string array containing the names of all retrievable formats.
		/// </returns>
		public override string[] GetFormats()
		{
			return GetFormats(false);
		}

		/// <summary>
		/// Gets the list of all formats that the <see cref="PaneObjectBase"/> object is interested in providing data for.
		/// </summary>
		/// <param name="autoConvert">True to retrieve all data formats, including those with automatic conversion; otherwise, false.</param>
		/// <returns>
		/// A string array containing the names of all retrievable formats.
		/// </returns>
		public override string[] GetFormats(bool autoConvert)
		{
			StringCollection stringFormats = new StringCollection();
			stringFormats.AddRange(base.GetFormats(autoConvert));
			stringFormats.Add(CustomDataFormats.HierarchyUniqueName);
			stringFormats.Add(CustomDataFormats.UniqueListPath);
			stringFormats.Add(CustomDataFormats.PaneDaDDataFormat);
			string[] formats = new string[stringFormats.Count];
			stringFormats.CopyTo(formats, 0);
			return formats;
		}

		/// <summary>
		/// Retrieves the data associated with a specified data format.
		/// </summary>
		/// <param name="format">The format of the data to retrieve.</param>
		/// <returns>
		/// The <see cref="PaneObjectBase"/> object data associated with the specified data format, or null.
		/// </returns>
		public override object GetData(string format)
		{
			return GetData(format, false);
		}

		/// <summary>
		/// Retrieves the data associated with a specified data format.
		/// </summary>
		/// <param name="format">The format of the data to retrieve.</param>
		/// <param name="autoConvert">True to convert data to the specified format; otherwise, false.</param>
		/// <returns>
		/// The <see cref="PaneObjectBase"/> object data associated with the specified data format, or null.
		/// </returns>
		public override object GetData(string format, bool autoConvert)
		{
			if(format == DataFormats.UnicodeText || format == DataFormats.Text)
			{
				return _hierarchy.UniqueName;
			}
			else
			{
				// Text formats return the unique name before the base class is asked. For every
				// other format, data from the base class wins over the formats built below.
				object result = base.GetData(format, autoConvert);
				if(result != null)
				{
					return result;
				}
				if(format == CustomDataFormats.UniqueListPath)
				{
					IHierarchy hierarchyItem = _hierarchy;
					IDimension dimensionItem = hierarchyItem.Parent;
					ICube cubeItem = dimensionItem.Parent;
					IDatabaseAlias aliasItem = cubeItem.Parent;

					// '|' is used as separator (semicolon can be used in OSM object names)

					System.Text.StringBuilder builder = new System.Text.StringBuilder();
					builder.Append(aliasItem.ID);
					builder.Append('|');
					builder.Append(cubeItem.UniqueName);
					builder.Append('|');
					builder.Append(dimensionItem.UniqueName);
					builder.Append('|');
					builder.Append(hierarchyItem.UniqueName);
					// The path ends with two separators, leaving an empty last field. For example,
					// alias ID 7, cube [Sales], dimension [Time] and hierarchy [Time].[Cal] give
					// "7|[Sales]|[Time]|[Time].[Cal]||".
					builder.Append('|');
					builder.Append('|');
					return builder.ToString();
				}

                if ( format == CustomDataFormats.PaneDaDDataFormat )
                {
                    System.Text.StringBuilder builder = new System.Text.StringBuilder();
                    // Unlike the list path, the drag format uses the alias UniqueName instead of
                    // its ID and its own separator, and the result is encoded.
                    builder.Append( _hierarchy.Parent.Parent.Parent.UniqueName );
                    builder.Append( CustomDataFormats.PaneDaDDataFormatSeparator );
                    builder.Append( _hierarchy.Parent.Parent.UniqueName );
                    builder.Append( CustomDataFormats.PaneDaDDataFormatSeparator );
                    builder.Append( _hierarchy.Parent.UniqueName );
                    builder.Append( CustomDataFormats.PaneDaDDataFormatSeparator );
                    builder.Append( _hierarchy.UniqueName );

                    return CustomDataFormats.Encode( builder.ToString() );
                }

				return null;
			}
		}

        /// <summary>
        /// Gets flag indicating whether <see cref="PaneObjectBase"/> object can be copied to clipboard.
        /// </summary>
        protected internal override bool CanCopy
        {
            get { return true; }
        }

		protected override int GetNodeIconIndex(IconType icon)
		{
			switch (_hierarchy.Origin)
			{
				case HierarchyOrigin.FactTableFullyKnownColumn:
					return (int)Images.DatabaseHierarchy;
				case HierarchyOrigin.HierarchyMember:
					return (int)Images.DatabaseHierarchy;
				case HierarchyOrigin.FactTableMeasure:
				default:
					return (int)Images.DatabaseHierarchy;
			}
		}

		protected override bool OnBranchOpening()
		{
			// Updates are suspended while many children are added. The finally block turns them
			// back on even if building a child throws.
			Document.Update = false;
			try
			{
				IDatabaseAlias alias = _hierarchy.Parent.Parent.Parent;
				// The calculations node appears only for an assigned hierarchy in a non-virtual
				// dimension. It is also left out for a local Sybase IQ alias and for a relational
				// alias.
				if(!_isAleaUnasigned && !_hierarchy.Parent.IsVirtual)
				{
					if(alias.Type != DatabaseAliasType.Local || alias.Driver != ProviderDriver.SybaseIQ)
					{
						if(alias.Type != DatabaseAliasType.Relational)
						{
							AddChild(new Calculations(this, _hierarchy, _hierarchy.Calculations));
						}
					}
				}

				foreach(IList l in _hierarchy.Lists)
				{
					// In ServerReportExplorer, lists holding SQL text and lists whose model
					// contains a formula are hidden. Everywhere else, every global list is shown.
					if(Document.ApplicationContext.ApplicationInfo.Type != ApplicationType.ServerReportExplorer 
						|| ((l.Type & ListType.SqlText) != ListType.SqlText 
						&& (l.Model == null || !l.Model.GetContainsFormula())))
					{
						if((l.Type & ListType.Global) == ListType.Global)
						{
							IGlobalList gl = (IGlobalList)l;
							// Each subscription here is removed again in UnsubscribeEventsForChild
							// when the child goes away.
							gl.Deleted += OnListDeleted;
							AddChild(ListFactory.CreateList(this, gl));
						}
					}
				}

				// Levels are not listed for an unassigned hierarchy or for a local Sybase IQ
				// alias.
				if(!_isAleaUnasigned)
				{
					if(alias.Type != DatabaseAliasType.Local || alias.Driver != ProviderDriver.SybaseIQ)
					{
						foreach(ILevel l in _hierarchy.Levels)
						{
							AddChild(new Level(this, l));
						}
					}
				}
			}
			finally
			{
				Document.Update = true;
			}
			return true;
		}

		/// <summary>
		/// Returns true if <see cref="List"/> object can be added as child.
		/// </summary>
		private bool CanAddList()
		{
			// Adding needs PermitAccess on the hierarchy's list collection. A missing permission
			// returns false silently. Only a deleted alias produces a warning to the user.
			if((_hierarchy.Lists.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert) != 
				AlnoLix.ObjectModel.CollectionPermissionAccess.Insert)
			{
				return false;
			}
			if(ExistsInDatabase(ObjectDatabaseExistenceTestOperation.Adding) ==
				ObjectDatabaseExistenceTestResult.DoesNotExist)
			{
				ApplicationContext.Messages.Warning(Resources.Strings.MB_Message_Nonexistent_Object_Adding, 
					m_treeNode.Text);
				return false;
			}
			return true;
		}

		protected override bool OnCommand(CommandIndexes cmdID, int position)
		{
			if(cmdID == CommandIndexes.AddNode)
			{
				switch(position)
				{
					// Positions follow the order of the AddNode items in the New submenu: the
					// global or server list first, then the client list. Any other position leaves
					// the type unchanged. Returning false only records the type, which
					// OnNodeAdding then reads.
					case 0:
						_demandedListType = ListType.DatabaseHierarchySet;
						break;
					case 1:
						_demandedListType = ListType.ClientHierarchySet;
						break;
				}
				return false;
			}
			else
			{
				if(base.OnCommand(cmdID, position))
				{
					return true;
				}
				switch(cmdID)
				{
					case CommandIndexes.Properties:
						// Make Object Properties Box appear
						Document.ParentPane.OnCommand(this, new PaneCommandEventArgs(PaneCommand.NodeProperties, m_treeNode.UserData));
						return true;
					case CommandIndexes.Open:
						Document.ParentPane.OnCommand(this, new PaneCommandEventArgs(PaneCommand.NodePreview, _hierarchy));
						return true;
					case CommandIndexes.Refresh:
						RefreshInternal();
						Refresh();
						return true;
					case CommandIndexes.Paste:
						Paste();
						return true;
				}
				return false;
			}
		}

		protected internal override void Import(System.Windows.Forms.IDataObject data)
		{
			string xml = null;
			// An OLAP list is preferred over a variable list. When neither can be imported, xml
			// stays null and Paste(xml) does nothing.
			if(_copyPasteManager.CanImport(data, PanesDataFormats.OlapList))
			{
				xml = _copyPasteManager.Import(data, PanesDataFormats.OlapList);
			}
			else if(_copyPasteManager.CanImport(data, PanesDataFormats.VariableList))
			{
				xml = _copyPasteManager.Import(data, PanesDataFormats.VariableList);
			}
			
			Paste(xml);
		}

		protected internal override bool CanImport
		{
			get 
			{
				// Import and paste both also require an ODBO provider on the alias, on top of the
				// CanAddList checks.
				return CanAddList() && _hierarchy.Parent.Parent.Parent.Provider.IsODBO;
			}
		}

		protected internal override void Paste()
		{
			string xml = null;
			if(_copyPasteManager.CanPaste(PanesDataFormats.OlapList))
			{
				xml = _copyPasteManager.Paste(PanesDataFormats.OlapList);
			}
			else if(_copyPasteManager.CanPaste(PanesDataFormats.VariableList))
			{
				xml = _copyPasteManager.Paste(PanesDataFormats.VariableList);
			}
			
			Paste(xml);
		}

		private void Paste(string xml)
		{
			if(string.IsNullOrEmpty(xml))
			{
				return;
			}
			XmlLoader loader = new XmlLoader(xml, false);
			// Only a ProjectList root is handled; any other XML is ignored without a message.
			if(loader.SelectElement("ProjectList"))
			{
                IList newList = null;

                ILists lists = null;
                try
                {
                    lists = Document.ApplicationConnection.OlapSubSystem.Lists;
                    if (lists != null)
                    {
                        // This is the same detach as in OnNodeAdding, so the paste does not
                        // refresh through lists_Added. The refresh is done once, explicitly, after
                        // the handler is reattached.
                        lists.Added -= lists_Added;
                    }
                    newList = _copyPasteManager.PasteList(loader, _hierarchy, Connection.OlapSubSystem, Connection.CommonSubSystem,
                        new EventHandler(Document.ParentPane.OnRefreshGlobalVariables),
                        new EventHandler(Document.ParentPane.OnRefreshStringHierarchies),
                        ApplicationContext);
                }
                finally
                {
                    if (lists != null)
                    {
                        lists.Added += lists_Added;
                    }
                }

				RefreshInternal();
				Refresh();

                if (newList != null)
                {
                    // After the refresh, the pasted list is selected and scrolled into view. This
                    // happens only if its node can be found.
                    PaneObjectBase po = FindChildByInternalObject(newList);
                    if ((po != null) && (po.TreeNode != null) && (Document != null))
                    {
                        Document.SelectNode(po.TreeNode.ID);
                        Document.EnsureSelectionVisible();
                    }
                }
			}
		}

		protected override bool RefreshInternal()
		{
			// Because &= on bool does not short-circuit, the hierarchy is refreshed even when the
			// lists refresh fails. The result is true only if both succeed.
			bool result = Connection.OlapSubSystem.Lists.Refresh();
			result &= _hierarchy.Refresh();
			return result;
		}

		internal ListType DemandedListType
		{
			get {return _demandedListType;}
			set {_demandedListType = value;}
		}

		protected override bool OnNodeAdding(out ITreeItemData itemData, out ITreeNodeExt2 parent)
		{
			itemData = null;
			parent = null;

			try
			{
				if(!CanAddList())
				{
					return false;
				}
				// A value of 0 means no menu position chose a type. The default is a database set,
				// except for a local Sybase IQ alias, which gets a client set.
				if(_demandedListType == 0)
				{
					IDatabaseAlias alias = _hierarchy.Parent.Parent.Parent;
					if(alias.Type != DatabaseAliasType.Local || alias.Driver != ProviderDriver.SybaseIQ)
					{
						// ODBO databazi maji jen datove sady (bez mnozinoveho obsahu)
						_demandedListType = ListType.DatabaseHierarchySet;
					}
					else
					{
						// neODBO databazi maji jen prvky (bez mnozinoveho obsahu)
						_demandedListType = ListType.ClientHierarchySet;
					}
				}
				// The branch is opened before the list is created. The new list is then added as a
				// child explicitly at the end of this method.
				TreeNode.Opened = true;
				
				IGlobalList newList = null;

				ILists lists = null;
				try
				{
					lists = Document.ApplicationConnection.OlapSubSystem.Lists;
					if (lists != null)
					{
						// lists_Added is detached while this node creates the list itself, so the
						// Added event does not trigger a Refresh in the middle of the add. The
						// finally block reattaches it even if AddGlobalList throws.
						lists.Added -= lists_Added;
						// The flag is true only for ClientHierarchySet, so the two demanded types
						// produce different kinds of global list.
						newList = lists.AddGlobalList(_hierarchy.DisplayName, _hierarchy, _demandedListType == ListType.ClientHierarchySet);
					}
				}
				finally
				{
					if (lists != null)
					{
						lists.Added += lists_Added;
					}
				}

				// Any exception in this block ends in the catch and makes the method return false.
				// That includes newList still being null when no lists collection was available.
				newList.Deleted += OnListDeleted;
				itemData = AddChild(ListFactory.CreateList(this, newList));
			}
			catch(Exception)
			{
				return false;
			}
			finally
			{
				// The type is reset on success and on failure. Every add therefore starts again
				// from 0, unless OnCommand sets a type just before it.
				_demandedListType = 0;
			}
			return true;
		}

		protected override bool OnDataPasting()
		{
			Paste();
			return false;
		}

		/// <summary>
		/// Zrusi prihlaseni listeneru (pokud nejake provadi) k udalostem jednotlivych
		/// pozorovanych objektu.
		/// </summary>
		protected override void UnsubscribeEvents()
		{
			ILists lists = Document.ApplicationConnection.OlapSubSystem.Lists;
			if (lists != null)
			{
				lists.Added -= lists_Added;
			}
		}

		/// <summary>
		/// Zrusi prihlaseni listeneru (pokud nejake provadi) k udalostem praveho potomka.
		/// </summary>
		/// <param name="child">Potomek, ktereho se maji eventy tyka (nutno overit).</param>
		protected override void UnsubscribeEventsForChild(PaneObjectBase child)
		{
			if(child is List)
			{
				((IGlobalList)((List)child).Object).Deleted -= new EventHandler<EventArgs>(OnListDeleted);
			}
		}

		internal void OnListDeleted(object sender, EventArgs e)
		{
			RemoveChildByInternalObject(sender);
		}

		/// <summary>
		/// Gets the collection of context menu items.
		/// </summary>
		protected override IEnumerator ContextMenuItems
		{
			get
			{
				if(_contextMenuItems == null)
				{
					MenuBuilder builder = new MenuBuilder();
					_contextMenuItems = builder.CreateContainer();

					// New menu items
					builder.BeginSubMenu(Resources.Strings.MI_New);
					
					IDatabaseAlias alias = _hierarchy.Parent.Parent.Parent;
					ToolStripMenuItem itemAdd = null;
					if(Document.ApplicationContext.ApplicationInfo.Type == ApplicationType.ServerManager)
					{
						itemAdd = builder.AddItem(
							Resources.Strings.MI_OP_Lists_NewServerList,
							ListViewCommands.AddNode,
							Images.ListAdd,
							GetNewItemShortcut());
					}
					else
					{
						itemAdd = builder.AddItem(
							Resources.Strings.MI_OP_Lists_NewGlobalList,
							ListViewCommands.AddNode,
							Images.ListAdd,
							GetNewItemShortcut());
					}

					// The global or server list command is hidden for a local Sybase IQ alias.
					// Otherwise it is enabled only with PermitAccess on the lists.
					if(alias.Type != DatabaseAliasType.Local || alias.Driver != ProviderDriver.SybaseIQ)
					{
						// ODBO databazi maji jen datove sady (bez mnozinoveho obsahu)
						itemAdd.Enabled = (_hierarchy.Lists.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert)
							== AlnoLix.ObjectModel.CollectionPermissionAccess.Insert;
					}
					else
					{
						// neODBO databazi maji jen prvky (bez mnozinoveho obsahu)
						itemAdd.Visible = false;
					}
					
					itemAdd = builder.AddItem(
						Resources.Strings.MI_OP_Lists_NewClientList,
						ListViewCommands.AddNode,
						(int)Images.ListDerivate);
					// The client list command is hidden in ServerReportExplorer. Elsewhere it is
					// enabled only with PermitAccess on the lists.
					if(Document.ApplicationContext.ApplicationInfo.Type != ApplicationType.ServerReportExplorer)
					{
						itemAdd.Enabled = (_hierarchy.Lists.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert)
							== AlnoLix.ObjectModel.CollectionPermissionAccess.Insert;
					}
					else
					{
						itemAdd.Visible = false;
					}

					builder.EndSubMenu();
					builder.AddSeparator();
					builder.AddItem(Resources.Strings.MI_Preview, CommandIndexes.Open, (int)Images.MenuPreview);
					builder.AddSeparator();
					builder.AddItem(Resources.Strings.MI_Copy, ListViewCommands.Copy, Images.MenuCopy, Keys.C | Keys.Control);
					_itemPaste = builder.AddItem(Resources.Strings.MI_Paste, ListViewCommands.PasteNew, Images.MenuPaste, Keys.V | Keys.Control);
					builder.AddSeparator();
					builder.AddItem(Resources.Strings.MI_Refresh, CommandIndexes.Refresh, Images.MenuRefresh, Keys.F5);
				}
				// The menu is built once and cached, so permission-based Enabled and Visible
				// states keep their first values. Only the paste state is recomputed on each
				// request. CanPaste calls CanAddList, which can show the nonexistent-object
				// warning while the menu is being shown.
				_itemPaste.Enabled = CanPaste;
				return _contextMenuItems.GetEnumerator();
			}
		}

		protected override IEnumerator ToolbarItems
		{
			get
			{
				if(_toolbarItems == null)
				{
					ToolbarBuilder builder = new ToolbarBuilder();
					_toolbarItems = builder.CreateContainer();

					IDatabaseAlias alias = _hierarchy.Parent.Parent.Parent;
					ToolStripButton itemAdd = null;
					if(Document.ApplicationContext.ApplicationInfo.Type == ApplicationType.ServerManager)
					{
						itemAdd = builder.AddButton(
							ListViewCommands.AddNode,
							(int)Images.ListAdd,
							Resources.Strings.TI_DP_Lists_NewServerList);
					}
					else
					{
						itemAdd = builder.AddButton(
							ListViewCommands.AddNode,
							(int)Images.ListAdd,
							Resources.Strings.TI_DP_Lists_NewGlobalList);
					}

					if(alias.Type != DatabaseAliasType.Local || alias.Driver != ProviderDriver.SybaseIQ)
					{
						// ODBO databazi maji jen datove sady (bez mnozinoveho obsahu)
						itemAdd.Enabled = (_hierarchy.Lists.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert)
							== AlnoLix.ObjectModel.CollectionPermissionAccess.Insert;
					}
					else
					{
						// neODBO databazi maji jen prvky (bez mnozinoveho obsahu)
						itemAdd.Visible = false;
					}
					
					itemAdd = builder.AddButton(
						ListViewCommands.AddNode,
						(int)Images.ListDerivate,
						Resources.Strings.TI_DP_Lists_NewClientList);
					if(Document.ApplicationContext.ApplicationInfo.Type != ApplicationType.ServerReportExplorer)
					{
						itemAdd.Enabled = (_hierarchy.Lists.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert)
							== AlnoLix.ObjectModel.CollectionPermissionAccess.Insert;
					}
					else
					{
						itemAdd.Visible = false;
					}

					builder.AddSeparator();
					builder.AddButton(CommandIndexes.Open, (int)Images.MenuPreview, Resources.Strings.TI_ShowHierarchy);
					builder.AddSeparator();
					AddCopyPasteToToolbar(builder, ListViewCommands.PasteNew);
					AddDefaultToolbarItems(builder, true);
				}
				// The toolbar is cached the same way as the menu; only the copy and paste buttons
				// are brought up to date on each request.
				FixCopyPasteToolbar();
				return _toolbarItems.GetEnumerator();
			}
		}

		protected internal override bool CanPaste
		{
			get
			{
				bool canPaste = _copyPasteManager.CanPaste(PanesDataFormats.OlapList) ||
					_copyPasteManager.CanPaste(PanesDataFormats.VariableList);
				if(CanAddList() && _hierarchy.Parent.Parent.Parent.Provider.IsODBO)
				{
					return canPaste;
				}
				return false;
			}
		}

		private void lists_Added(object sender, ListEventArgs e)
		{
			// The handler only reacts once the node has a tree node. It refreshes only for actual
			// lists whose calculated hierarchy is this very hierarchy.
			if (((e.Object.Type & ListType.Actual) == ListType.Actual) && (m_treeNode != null))
			{
				if((e.Object as IOlapList).GetCalcedHierarchy() == _hierarchy)
				{
					Refresh();
				}
			}
		}
	}
}
