using Olap = Torvodex.Olap;
namespace EltaNor.Panes.DatabasePane
{
	/// <summary>
	/// Represents a dimension in the project manager.
	/// This object manages the display of the hierarchies and lists
	/// it contains.
	/// </summary>
	internal sealed class Dimension : PaneObjectBase
	{
		/// <summary>
		/// Initializes a new instance of the Dimension class.
		/// </summary>
		/// <param name="parentPaneObject">The parent <see cref="PaneObjectBase"/>.</param>
		/// <param name="dimension">The <see cref="IDimension"/> instance being represented.</param>
		/// <param name="aleaUnasigned">True if this dimension is under AletrAdvantage Unasigned category and represents
		/// a database object that does not really exist.</param>
		public Dimension(PaneObjectBase parentPaneObject, Torvodex.Olap.ObjectModel.IDimension dimension, bool aleaUnasigned)
			: base(parentPaneObject)
		{
			_dimension = dimension;
			_isAleaUnasigned = aleaUnasigned;
			// None means no list type has been chosen from the New submenu yet.
			_demandedListType = Torvodex.Olap.ObjectModel.ListType.None;
		}
		
		/// <summary>
		/// Initializes a new instance of the Dimension class.
		/// </summary>
		/// <param name="parentPaneObject">The parent <see cref="PaneObjectBase"/>.</param>
		/// <param name="dimension">The <see cref="IDimension"/> instance being represented.</param>
		public Dimension(PaneObjectBase parentPaneObject, Torvodex.Olap.ObjectModel.IDimension dimension) : this(parentPaneObject, dimension, false)
		{
		}

		#region PaneObjectBase implementation

		/// <summary>
		/// Get the underlying project manager object represented by this object.
		/// </summary>
		public override object Object
		{
			get
			{
				return _dimension;
			}
		}

		/// <summary>
		/// Tests whether this object exists in database for the specified operation.
		/// </summary>
		/// <param name="operation">Tells if test is occuring befor adding this object
		/// to its collection.</param>
		/// <returns>Returns result of the test.</returns>
		public override ObjectDatabaseExistenceTestResult ExistsInDatabase(ObjectDatabaseExistenceTestOperation operation)
		{
			// Initialize result to NotTested
			//
			ObjectDatabaseExistenceTestResult result = ObjectDatabaseExistenceTestResult.NotTested;

			// Only Adding is tested; every other operation returns NotTested.
			switch ( operation )
			{
				case ObjectDatabaseExistenceTestOperation.Adding:
					// Get this object's database alias instance
					// and tests weither it's deleted or not
					//
					Torvodex.Olap.ObjectModel.IDatabaseAlias dbAlias = _dimension.Parent.Parent;
					// Existence depends only on whether the owning database alias was deleted, not
					// on the dimension itself.
					if ( dbAlias.IsDeleted )
					{
						result = ObjectDatabaseExistenceTestResult.DoesNotExist;
					}
					else
					{
						result = ObjectDatabaseExistenceTestResult.Exists;
					}
					break;

				default:
					// No other test is supported
					//
					break;
			}

			return result;
		}

		/// <summary>
		/// Gets the presentation name of the dimension.
		/// </summary>
		public override string Name
		{
			get
			{
				return _dimension.DisplayName;
			}
		}

		/// <summary>
		/// Gets the description of the dimension.
		/// </summary>
		public override string Description
		{
			get
			{
				return _dimension.Description;
			}
		}


		/// <summary>
		/// Compares this pane object to another one.
		/// </summary>
		/// <param name="paneObjectBase">The BrowserObjectBase instance to compare with.</param>
		/// <returns>A 32-bit signed integer indicating whether this object is less than, 
		/// equal to, or greater than the specified <see cref="PaneObjectBase"/> object.
		/// </returns>
		public override int CompareTo(PaneObjectBase paneObjectBase)
		{
			Dimension dimensionBrowserObject = paneObjectBase as Dimension;
			// Only dimensions are ordered among themselves here; measures are handled below, and
			// any other type throws.
			if (dimensionBrowserObject != null)
			{
				// Something wrong since dimension is expected to be a dimension while it's not.
				// it may be a measure root browser object.
				//
				if ( _dimension.Parent == null )
				{
					// Without a parent cube there is no database alias to decide the order, so the
					// two count as equal.
					return 0;
				}

				// It's unasigned category, thus let underlying physical sorting criterias
				// sort them
				//
				Torvodex.Olap.ObjectModel.IDatabaseAlias dbAlias = _dimension.Parent.Parent;
				if (dbAlias.Type == Torvodex.Olap.ObjectModel.DatabaseAliasType.AletraAdvantage)
				{
					// Under AletraAdvantage aliases the order already in the tree, by node index,
					// is kept. Otherwise names are compared case-sensitively using the current UI
					// culture.
					return TreeNode.Index.CompareTo(paneObjectBase.TreeNode.Index);
				}

				// Sort them alphabetically
				return string.Compare(Name, paneObjectBase.Name, false, System.Threading.Thread.CurrentThread.CurrentUICulture);
			}

			// Returning 1 sorts a dimension after measures.
			if (paneObjectBase is Measures)
			{
				// A dimension is in a higher level in data structure than
				// measures.
				//
				return 1;
			}

			// Comparison with other object types is not supported
			//
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Gets the name to use for the clipboard operations.
		/// </summary>
		public override string ClipboardName
		{
			get
			{
				return _dimension.UniqueName;
			}
		}

		/// <summary>
		/// <strong>INTERNAL USE:</strong> 
		/// Determines whether data of the specified format can be supplied.
		/// </summary>
		/// <param name="format">the format identifier of the data to check.</param>
		/// <returns><strong>true</strong> if data of the specified format can be supplied;
		/// otherwise, <strong>false</strong></returns>
		public override bool GetDataPresent(string format)
		{
			return GetDataPresent(format, false);
		}

		/// <summary>
		/// Determines whether data of the specified format can be supplied.
		/// </summary>
		/// <param name="format">the format identifier of the data to check.</param>
		/// <param name="autoConvert">a value indicating whether the data can be returned as
		/// a format other than the one specified.</param>
		/// <returns><strong>true</strong> if data of the specified format can be supplied;
		/// otherwise, <strong>false</strong></returns>
		public override bool GetDataPresent(string format, bool autoConvert)
		{
			// The drag-and-drop format is reported only outside the server application.
			if ( ApplicationContext.ApplicationInfo.Type != Common.ApplicationType.Server )
			{
				if ( format == CustomDataFormats.PaneDaDDataFormat )
				{
					return true;
				}
			}

			if (	format == System.Windows.Forms.DataFormats.UnicodeText	||
					format == System.Windows.Forms.DataFormats.Text			||
					format == CustomDataFormats.DimensionUniqueName			||
					format == CustomDataFormats.UniqueListPath					)
			{
				return true;
			}

			return base.GetDataPresent(format, autoConvert);
		}

		/// <summary>
		/// Retrieves the list of formats that this object support.
		/// </summary>
		/// <returns>An array of available formats.</returns>
		public override string[] GetFormats()
		{
			return GetFormats(false);
		}

		/// <summary>
		/// Retrieves the list of formats that the object can support.
		/// </summary>
		/// <param name="autoConvert">true to retrieve all the formats that 
		/// this object can be converted to;
		/// otherwise, false to get only the native and actually stored format</param>
		/// <returns>An array of available formats.</returns>
		public override string[] GetFormats(bool autoConvert)
		{
			System.Collections.Specialized.StringCollection formats = new System.Collections.Specialized.StringCollection();
			// Base formats come first, and this node's formats are appended after them.
			formats.AddRange(base.GetFormats(autoConvert));
			formats.Add(CustomDataFormats.DimensionUniqueName);
			formats.Add(CustomDataFormats.UniqueListPath);
			formats.Add(CustomDataFormats.PaneDaDDataFormat);

			string[] result = new string[formats.Count];
			formats.CopyTo(result, 0);
			return result;
		}

		/// <summary>
		/// <strong>INTERNAL USE:</strong>
		/// Retrieves the data associated with the specified data format.
		/// </summary>
		/// <param name="format">a format specifying the type of data to retrieve.</param>
		/// <returns>
		/// The data associated with the specified format,
		/// or null if the data cannot be retrieved in the specified format.
		/// </returns>
		public override object GetData(string format)
		{
			return GetData(format, false);
		}

		/// <summary>
		/// Retrieves the data associated with the specified data format.
		/// </summary>
		/// <param name="format">a format specifying the type of data to retrieve.</param>
		/// <param name="autoConvert">a value indicating whether the data can be returned as
		/// a format other than the one specified.</param>
		/// <returns>
		/// The data associated with the specified format,
		/// or null if the data cannot be retrieved in the specified format.
		/// </returns>
		public override object GetData(string format, bool autoConvert)
		{
			if ( format == System.Windows.Forms.DataFormats.UnicodeText	||
				 format == System.Windows.Forms.DataFormats.Text )
			{
				return _dimension.UniqueName;
			}

			// Text formats are answered before the base, so the base cannot replace them; the
			// custom formats below are built only when the base supplies nothing.
			object data = base.GetData(format, autoConvert);
			if (data != null)
			{
				return data;
			}

			if (format == CustomDataFormats.UniqueListPath)
			{
				Torvodex.Olap.ObjectModel.IDimension dimension			= _dimension;
				Torvodex.Olap.ObjectModel.ICube cube						= dimension.Parent;
				Torvodex.Olap.ObjectModel.IDatabaseAlias dbAlias			= cube.Parent;

				System.Text.StringBuilder listPath = new System.Text.StringBuilder();

				// append db alias ID
				listPath.Append(dbAlias.ID);
				listPath.Append('|');

				// append cube unique name
				listPath.Append(cube.UniqueName);
				listPath.Append('|');

				// append dimension unique name
				listPath.Append(dimension.UniqueName);
				listPath.Append('|');

				// Get default hierarchy or first if no default hierarchy exists
				//
				if ( dimension.DefaultHierarchyUniqueName != null )
				{
					listPath.Append(dimension.DefaultHierarchyUniqueName);
					listPath.Append('|');
				}else{
					// With no default hierarchy, the first hierarchy's unique name fills the
					// hierarchy segment.
					Torvodex.Olap.ObjectModel.IHierarchy firstFoundHierarchy = dimension.Hierarchies[0];
					listPath.Append(firstFoundHierarchy.UniqueName);
					listPath.Append('|');
				}

				// Now the last element is the list unique name if any
				listPath.Append('|');
				// Example: alias ID 4, cube [Sales], dimension [Time] and default hierarchy
				// [Time].[Calendar] give "4|[Sales]|[Time]|[Time].[Calendar]||", with an empty
				// list name at the end because a dimension carries no list.
				return listPath.ToString();
			}

			if ( format == CustomDataFormats.PaneDaDDataFormat )
			{
				System.Text.StringBuilder val = new System.Text.StringBuilder();
				// Database alias, cube and dimension unique names are joined with the separator
				// and then encoded, e.g. A, B and C become the encoding of "A<sep>B<sep>C".
				val.Append(_dimension.Parent.Parent.UniqueName);
				val.Append(CustomDataFormats.PaneDaDDataFormatSeparator);
				val.Append(_dimension.Parent.UniqueName);
				val.Append(CustomDataFormats.PaneDaDDataFormatSeparator);
				val.Append(_dimension.UniqueName);

				return CustomDataFormats.Encode(val.ToString());
			}
			
			return null;
		}

		/// <summary>
		/// Gets whether this object can be copied.
		/// </summary>
		protected internal override bool CanCopy
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Retrieves the index of icon to use for this node.
		/// </summary>
		/// <param name="icon">the IconType. Specified here for backward compatibility
		/// but not used.</param>
		/// <returns>The node icon index to use</returns>
		protected override int GetNodeIconIndex(QuaneRaControls.IconType icon)
		{
			return (int)EltaNor.Common.Images.ClosedDimensionBrowserObject;
		}

		/// <summary>
		/// Called just before the node is opening.
		/// </summary>
		/// <returns>true to allow for their creation as child of the speciifc node;
		/// otherwise, false to cancel their creation.</returns>
		protected override bool OnBranchOpening()
		{
			Torvodex.Olap.ObjectModel.IHierarchyFolder rootHierarchyFolder = _dimension.RootHierarchyFolder;
			foreach (Torvodex.Olap.ObjectModel.IHierarchy hierarchy in rootHierarchyFolder.Hierarchies)
			{
				AddChild(new Hierarchy(this, hierarchy, _isAleaUnasigned));
			}

			// Unassigned dimensions show only their hierarchies, without display folders or named
			// sets.
			if ( !_isAleaUnasigned )
			{
				foreach (Torvodex.Olap.ObjectModel.IHierarchyFolder folder in rootHierarchyFolder.Folders)
				{
					AddChild(new HierarchyDisplayFolder(this, folder));
				}

				// display named sets unless the database is accessed through SAP BW
				//
				Torvodex.Olap.ObjectModel.IDatabaseAlias currentDatabaseAlias = _dimension.Parent.Parent;
				// Named sets are left out only when the alias is AletraAdvantage and its driver is
				// the SAP BW one; either condition alone is not enough.
				if ( (currentDatabaseAlias.Type != Olap.ObjectModel.DatabaseAliasType.AletraAdvantage) ||
					 (currentDatabaseAlias.Driver != EltaNor.DatabaseInterfaces.ProviderDriver.ALETRAAdvantageForSAPBW) )
				{
					AddChild(new NamedSets(this, _dimension.Sets));
				}
			}

			return true;
		}

		/// <summary>
		/// Called by pane to test whether specific node handles NEW_ITEM command.
		/// </summary>
		/// <returns>Returns true if it handles it, otherwise false.</returns>
		private bool CanAddList()
		{
			// Get hierarchy that will contain new list
			Torvodex.Olap.ObjectModel.IHierarchy targetHierarchy = _dimension.Hierarchies[_dimension.DefaultHierarchyUniqueName];
			// False when there is neither a default hierarchy nor any hierarchy to hold the list.
			if (targetHierarchy == null && _dimension.Hierarchies.Count==0)
			{
				return false;
			}
			if (targetHierarchy == null)
			{
				targetHierarchy = _dimension.Hierarchies[0];
			}

			// Ask for lists type
			if ((AlnoLix.ObjectModel.CollectionPermissionAccess.Insert & targetHierarchy.Lists.Permission) != AlnoLix.ObjectModel.CollectionPermissionAccess.Insert)
			{
				// No permissions on hierarchy parent of this list to create it here
				return false;
			}

			// Besides refusing, this warns the user, naming this node, when the alias was deleted.
			if (ExistsInDatabase(ObjectDatabaseExistenceTestOperation.Adding) == ObjectDatabaseExistenceTestResult.DoesNotExist)
			{
				ApplicationContext.Messages.Warning(Resources.Strings.MB_Message_Nonexistent_Object_Adding, TreeNode.Text);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Find the default or first hierarchy in this dimension
		/// in the browser object tree.
		/// </summary>
		/// <returns>The Browser object representing the default or first hierarchy.</returns>
		private Hierarchy FindDefaultHierarchy()
		{
			PaneObjectBase ctrl;
			Torvodex.Olap.ObjectModel.IHierarchy hierarchy = _dimension.Hierarchies[_dimension.DefaultHierarchyUniqueName];
			if (hierarchy == null)
			{
				// When no a default hierarchy, just take the first one				
				hierarchy = _dimension.Hierarchies[0];				
			}

			// Always open node to create object in the current list.
			this.TreeNode.Opened = true;

			if ( hierarchy.DisplayFolder != null )
			{
				// Go through parent folders to open each one to be more the user friendly.
				// get root display folder
				Torvodex.Olap.ObjectModel.IHierarchyFolder folder = hierarchy.DisplayFolder;
				// The walk goes upward, so the stack reverses it and folders are opened from the
				// top down. The folder whose Parent is null is not pushed, since its subfolders
				// are direct children of this node. Each level is opened before its child is
				// searched, because children are added when a branch opens, as OnBranchOpening
				// does here.
				System.Collections.Generic.Stack<Torvodex.Olap.ObjectModel.IHierarchyFolder> stack = new System.Collections.Generic.Stack<Torvodex.Olap.ObjectModel.IHierarchyFolder>();
				while ( folder.Parent != null )
				{
					// Push in the stack each parent
					stack.Push(folder);

					// Go up tp root display folder
					folder = folder.Parent;
				}

				// first pop the root display folder
				folder = stack.Pop();

				// Now find this root display folder in the browser object collection
				ctrl = FindChildByInternalObject(folder, m_children);

				// Open it
				ctrl.TreeNode.Opened = true;

				// Go down one by one to the lowest folder
				while ( stack.Count > 0 )
				{
					folder = stack.Pop();

					// Now find this folder in the browser object collection
					ctrl = ctrl.FindChildByInternalObject(folder);

					// Open it
					ctrl.TreeNode.Opened = true;
				}

				// Now find hierarchy in the lowest folder
				ctrl = ctrl.FindChildByInternalObject(hierarchy);
			}
			else
			{
				// Hierarchies in the root folder are direct children of this node.
				ctrl = FindChildByInternalObject(hierarchy, m_children);
			}

			// Null when the node was not found or is not a Hierarchy; OnNodeAdding then gives up.
			return ctrl as Hierarchy;
		}

		/// <summary>
		/// Called when a command menu item has been clicked.
		/// </summary>
		/// <param name="cmdID">the command identifier.</param>
		/// <param name="position">for commands such NEW, EXPORT, IMPORT,
		/// the cmdID parameter will have the BROWSER_NEW, BROWSER_EXPORT,
		/// BROWSER_IMPORT value and the position parameter will have the
		/// command index in the NEW, EXPORT, IMPORT sub menu.</param>
		/// <returns>false to let preview do the command, true to let node
		/// do it.</returns>
		protected override bool OnCommand(CommandIndexes cmdID, int position)
		{
			switch ( cmdID )
			{
			case CommandIndexes.AddNode:

				if ( position == 0 )
				{
					// Server list
					_demandedListType = Torvodex.Olap.ObjectModel.ListType.Server;
				}
				else if ( position == 1 )
				{
					// Client list
					_demandedListType = Torvodex.Olap.ObjectModel.ListType.Client;
				}

				// Returning false lets the pane carry out the add; the type chosen here is only
				// stored, and OnNodeAdding reads it. Position 0 is the first New submenu entry
				// (the server list, or the global list in the server application) and position 1
				// is the client list entry.
				return false;
			default:
				break;
			}

			// The base gets the remaining commands first; Refresh, Properties and Open are handled
			// here only when it declines them.
			if ( base.OnCommand(cmdID, position) )
			{
				return true;
			}

			switch ( cmdID )
			{
			case CommandIndexes.Refresh:
				// Reloads the OLAP lists and the dimension before Refresh rebuilds the tree below
				// this node.
				RefreshInternal();
				// Call this object Refresh method to refresh the whole tree
				// from this object down
				//
				Refresh();
				return true;
			
			case CommandIndexes.Properties:			
				Document.ParentPane.OnCommand(this, new EltaNor.Panes.Events.PaneCommandEventArgs(EltaNor.Panes.Events.PaneCommand.NodeProperties, TreeNode.UserData));
				return true;

			case CommandIndexes.Open:			
				Document.ParentPane.OnCommand(this, new EltaNor.Panes.Events.PaneCommandEventArgs(EltaNor.Panes.Events.PaneCommand.NodePreview, _dimension));
				return true;

			default:
				break;
			}
			return false;
		}

		/// <summary>
		/// Called when object must be refreshed.
		/// </summary>
		/// <returns>true to allow refreshing of children node;
		/// otherwise, false to stop refreshing branch.</returns>
		protected override bool RefreshInternal()
		{
			// Refresh list lists on OLAP subsystem as well
			bool ret = Connection.OlapSubSystem.Lists.Refresh();

			// The &= still runs the dimension refresh when the list refresh fails; the result is
			// true only if both succeed.
			ret &= _dimension.Refresh();

			return ret;
		}

		/// <summary>
		/// Called just before node is added. Allow object to prevent adding depending on context.
		/// </summary>
		/// <param name="itemData">TreeItemData to insert inside node, if the control must
		/// handle itemData thtough ITreeItemData interface.</param>
		/// <param name="parent">The parent node to use or return by the control on which
		/// to call TreeView.Nodes.Add method.</param>
		/// <returns>True to prevent adding, otherwise false.</returns>
		protected override bool OnNodeAdding(out QuaneRaControls.ITreeItemData itemData, out QuaneRaControls.ITreeNodeExt2 parent)
		{
			itemData = null;
			parent = null;

			try
			{
				if (!CanAddList())
				{
					return false;
				}

				// No type was chosen from the submenu, for example when adding through the
				// shortcut. SAP BW aliases default to client lists, matching the menus, which show
				// no server entry for them; all other aliases default to server lists.
				if(_demandedListType == Torvodex.Olap.ObjectModel.ListType.None)
				{
					// Demanded list type is not already sets, so get it
					//
					Torvodex.Olap.ObjectModel.IDatabaseAlias dbAlias = _dimension.Parent.Parent;
					if (dbAlias.Type == Torvodex.Olap.ObjectModel.DatabaseAliasType.AletraAdvantage &&
						dbAlias.Driver == EltaNor.DatabaseInterfaces.ProviderDriver.ALETRAAdvantageForSAPBW)
					{
						_demandedListType = Torvodex.Olap.ObjectModel.ListType.Client;
					}
					else
					{
						_demandedListType = Torvodex.Olap.ObjectModel.ListType.Server;
					}
				}

				Hierarchy hierarchy = FindDefaultHierarchy();
				if (hierarchy == null)
				{
					return false;
				}

				// Force node opening to create new list in this node and to see it
				TreeNode.Opened = true;
				// The new list node goes under the default hierarchy's node, not under this
				// dimension.
				parent = hierarchy.TreeNode;
				// Hands the type to the hierarchy node before the finally block below clears it
				// here.
				hierarchy.DemandedListType = _demandedListType;
			}
			catch (System.Exception)
			{
			}
			finally
			{
				// Runs on every path, including early returns and swallowed exceptions. A list
				// type chosen from the New submenu therefore applies to this one adding attempt
				// only, and the next attempt starts again from None.
				_demandedListType = Torvodex.Olap.ObjectModel.ListType.None;
			}

			// Always false, so this method never prevents adding; a failure only leaves parent
			// null.
			return false;
		}


		#endregion

		/// <summary>
		/// Gets context menu items belonging to this object.
		/// </summary>
		protected override System.Collections.IEnumerator ContextMenuItems
		{
			get
			{
				// Built on first request and cached, so permissions, driver and application type
				// are checked only at that time.
				if(_contextMenuItems == null)
				{
					QuateTo.Controls.MenuBuilder builder = new QuateTo.Controls.MenuBuilder();

					_contextMenuItems = builder.CreateContainer();
					System.Windows.Forms.ToolStripMenuItem item = null;

					bool newAuthorized = true;
					Torvodex.Olap.ObjectModel.ILists relevantLists = null;
					Torvodex.Olap.ObjectModel.IHierarchy hierarchy = _dimension.Hierarchies[_dimension.DefaultHierarchyUniqueName];
					// Falls back to the first hierarchy; with no hierarchies there are no lists,
					// and the New entries are disabled.
					if (hierarchy == null && _dimension.Hierarchies.Count > 0)
					{
						hierarchy = _dimension.Hierarchies[0];
					}

					if (hierarchy != null)
					{
						relevantLists = hierarchy.Lists;
					}

					if (relevantLists == null)
					{
						newAuthorized = false;
					}
					else
					{
						// New entries are enabled only when the lists grant the Create bit.
						newAuthorized = (AlnoLix.ObjectModel.CollectionPermissionAccess.Insert & relevantLists.Permission) == AlnoLix.ObjectModel.CollectionPermissionAccess.Insert;
					}

					Torvodex.Olap.ObjectModel.IDatabaseAlias dbAlias = _dimension.Parent.Parent;
					// For non-SAP-BW aliases, the server application offers only a global list and
					// other applications offer a server and a client list. SAP BW aliases get only
					// a client list, and nothing at all in the server application.
					if (dbAlias.Type != Torvodex.Olap.ObjectModel.DatabaseAliasType.AletraAdvantage ||
						dbAlias.Driver != EltaNor.DatabaseInterfaces.ProviderDriver.ALETRAAdvantageForSAPBW)
					{
						// Add commands
						//
						builder.BeginSubMenu(EltaNor.Panes.Resources.Strings.MI_New);
						{
							if ( Document.ApplicationContext.ApplicationInfo.Type != Common.ApplicationType.Server )
							{
								// New item
								//
								item = builder.AddItem(EltaNor.Panes.Resources.Strings.MI_OP_Lists_NewServerList, QuaneRaControls.ListViewCommands.Invalid, EltaNor.Common.Images.NewServerSideSet, GetNewItemShortcut());
								item.Enabled = newAuthorized;

								item = builder.AddItem(EltaNor.Panes.Resources.Strings.MI_OP_Lists_NewClientList, QuaneRaControls.ListViewCommands.Invalid, (int)EltaNor.Common.Images.NewClientSideSet);
								item.Enabled = newAuthorized;
							}else{
								item = builder.AddItem(EltaNor.Panes.Resources.Strings.MI_OP_Lists_NewGlobalList, QuaneRaControls.ListViewCommands.Invalid, EltaNor.Common.Images.NewServerSideSet, GetNewItemShortcut());
								item.Enabled = newAuthorized;
							}
						}
						builder.EndSubMenu();
					}else if ( Document.ApplicationContext.ApplicationInfo.Type != Common.ApplicationType.Server )
					{
						// Client list
						//
						builder.BeginSubMenu(EltaNor.Panes.Resources.Strings.MI_New);
						{
							// New item
							//
							item = builder.AddItem(EltaNor.Panes.Resources.Strings.MI_OP_Lists_NewServerList, QuaneRaControls.ListViewCommands.Invalid, EltaNor.Common.Images.NewServerSideSet, GetNewItemShortcut());
							// The server entry is kept but hidden, so the client entry stays at
							// submenu position 1, which OnCommand maps to a client list.
							item.Visible = false;

							item = builder.AddItem(EltaNor.Panes.Resources.Strings.MI_OP_Lists_NewClientList, QuaneRaControls.ListViewCommands.Invalid, EltaNor.Common.Images.NewClientSideSet, GetNewItemShortcut());
							item.Enabled = newAuthorized;
						}
						builder.EndSubMenu();
					}

					builder.AddSeparator();
					builder.AddItem(EltaNor.Panes.Resources.Strings.MI_Preview, CommandIndexes.Open, (int)EltaNor.Common.Images.Preview);
					builder.AddSeparator();

					// Copy
					builder.AddItem(EltaNor.Panes.Resources.Strings.MI_Copy, QuaneRaControls.ListViewCommands.Copy, (int)EltaNor.Common.Images.Copy, System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C);

					// Refresh
					builder.AddItem(EltaNor.Panes.Resources.Strings.MI_Refresh, CommandIndexes.Refresh, EltaNor.Common.Images.CommonRefresh, System.Windows.Forms.Keys.F5);
				}

				return _contextMenuItems.GetEnumerator();
			}
		}

		/// <summary>
		/// Gets toolbar items belonging to this object.
		/// </summary>
		protected override System.Collections.IEnumerator ToolbarItems
		{
			get
			{
				// Built once and cached like the context menu; the same permission, driver and
				// application checks decide which New buttons appear.
				if(_toolbarItems == null)
				{
					ZalneZa.Common.UserInterface.Controls.ToolbarBuilder builder = new ZalneZa.Common.UserInterface.Controls.ToolbarBuilder();

					_toolbarItems = builder.CreateContainer();
					System.Windows.Forms.ToolStripButton item = null;

					// Add commands
					//
					bool newAuthorized = true;
					Torvodex.Olap.ObjectModel.ILists relevantLists = null;
					Torvodex.Olap.ObjectModel.IHierarchy hierarchy = _dimension.Hierarchies[_dimension.DefaultHierarchyUniqueName];
					if (hierarchy == null && _dimension.Hierarchies.Count > 0)
					{
						hierarchy = _dimension.Hierarchies[0];
					}

					if (hierarchy != null)
					{
						relevantLists = hierarchy.Lists;
					}

					if (relevantLists == null)
					{
						newAuthorized = false;
					}
					else
					{
						newAuthorized = (AlnoLix.ObjectModel.CollectionPermissionAccess.Insert & relevantLists.Permission) == AlnoLix.ObjectModel.CollectionPermissionAccess.Insert;
					}

					Torvodex.Olap.ObjectModel.IDatabaseAlias dbAlias = _dimension.Parent.Parent;
					if (dbAlias.Type != Torvodex.Olap.ObjectModel.DatabaseAliasType.AletraAdvantage ||
						dbAlias.Driver != EltaNor.DatabaseInterfaces.ProviderDriver.ALETRAAdvantageForSAPBW)
					{
						if ( Document.ApplicationContext.ApplicationInfo.Type != Common.ApplicationType.Server )
						{
							// New item
							//
							item = builder.AddButton(QuaneRaControls.ListViewCommands.Invalid, (int)EltaNor.Common.Images.NewServerSideSet, EltaNor.Panes.Resources.Strings.TI_DP_Lists_NewServerList);
							item.Enabled = newAuthorized;

							item = builder.AddButton(QuaneRaControls.ListViewCommands.Invalid, (int)EltaNor.Common.Images.NewClientSideSet, EltaNor.Panes.Resources.Strings.TI_DP_Lists_NewClientList);
							item.Enabled = newAuthorized;
						}else{
							item = builder.AddButton(QuaneRaControls.ListViewCommands.Invalid, (int)EltaNor.Common.Images.NewServerSideSet, EltaNor.Panes.Resources.Strings.TI_DP_Lists_NewGlobalList);
							item.Enabled = newAuthorized;
						}
						
						builder.AddSeparator();
					}else if ( Document.ApplicationContext.ApplicationInfo.Type != Common.ApplicationType.Server )
					{
						// New item
						//
						item = builder.AddButton(QuaneRaControls.ListViewCommands.Invalid, (int)EltaNor.Common.Images.NewServerSideSet, EltaNor.Panes.Resources.Strings.TI_DP_Lists_NewServerList);
						// Hidden rather than left out, matching the context menu, where the client
						// entry must stay second.
						item.Visible = false;

						item = builder.AddButton(QuaneRaControls.ListViewCommands.Invalid, (int)EltaNor.Common.Images.NewClientSideSet, EltaNor.Panes.Resources.Strings.TI_DP_Lists_NewClientList);
						item.Enabled = newAuthorized;
						
						builder.AddSeparator();
					}

					// Show hierarchy
					builder.AddButton(CommandIndexes.Open, (int)EltaNor.Common.Images.Preview, EltaNor.Panes.Resources.Strings.TI_ShowHierarchy);
					builder.AddSeparator();

					PaneObjectBase.AddDefaultToolbarItems(builder, true);
				}

				return _toolbarItems.GetEnumerator();
			}
		}

		#region Private and protected fields and members

		private delegate void PerformEdit();
		/// <summary>
		/// Set by the AddNode command, then read and reset to None by OnNodeAdding.
		/// </summary>
		private Torvodex.Olap.ObjectModel.ListType _demandedListType;

		#region Private fields

		private Torvodex.Olap.ObjectModel.IDimension _dimension;
		/// <summary>
		/// True if this dimension is under AletraAdvantage Unasigned category and represents
		/// a database object that does not really exist.
		/// </summary>
		private bool _isAleaUnasigned;

		#endregion

		#endregion

	}
}
