/*
 * Drives a ListDocBox tree so the user can pick OLAP and catalog objects. The BrowserType given to
 * Initalize decides what is picked: servers, databases, cubes, dimensions, hierarchies, levels,
 * lists, properties, calculations, reports or members. Setting a source property such as Cube,
 * Hierarchy, List, Project or Folder stores it and calls LoadElements. LoadElements empties the
 * tree and hands off by type to one Load* method. Parent nodes are filled later through
 * LoadChildren when a branch is opened, double-clicked or searched. The selection lives in
 * _selectedElements as SelectedElement unique-name/caption pairs, apart from the nodes' check and
 * selection state; MarkSelectedMembers, NodeCheckStateChanged and SelectionChanged keep the two in
 * step, while forbidden elements are matched by unique name in the same way and shown disabled.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Generic;
using QuaneRaControls;
using Torvodex.Olap.ObjectModel;
using EltaNor.Forms;
using EltaNor.Common;
using EltaNor.ObjectModel;
using EltaNor.DatabaseObjectModel;
using EltaNor.DatabaseInterfaces;
using AlnoLix.ObjectModel;
using IHierarchyBase = Torvodex.Olap.ObjectModel.IHierarchyBase;
using IHierarchies = Torvodex.Olap.ObjectModel.IHierarchies;

namespace EltaNor.Forms
{
    /// <summary>
    /// Creates and owns one ListDocBox but does not subscribe to its events here; the public
    /// handlers (BranchOpening, NodeCheckStateChanged, SelectionChanged, NodeDoubleClicked,
    /// NodeDragging) take the control's event data and must be called by whoever hosts the control.
    /// </summary>
    public class ElementBrowserDocument
    {
		#region EventHandler
		public event EventHandler MemberBrowserNodeDoubleClick;
		public event EventHandler MemberBrowserSelectionChanged;
		/// <summary>
		/// Raised with only the sender after the MultipleSelection setter has already run
		/// ChangeSelectionMode, so handlers see the trimmed selection.
		/// </summary>
		public event MemberBrowserMultipleSelectionChangedEvent MemberBrowserMultipleSelectionChanged;
        /// <summary>
        /// Raised by LoadMembers, first with false and then with the list model's setting when it
        /// can be read, so a host never keeps the value of a previously loaded list.
        /// </summary>
        public event MemberBrowserBoolEvent InvertHierarchy;
        /// <summary>
        /// Raised with false before LoadElements rebuilds the tree and with true in its finally
        /// block, so the pair is balanced even when loading throws.
        /// </summary>
        public event MemberBrowserBoolEvent EnableSelectionChanged;
        /// <summary>
        /// Raised by LoadMembers whenever getting the member reader throws; the tree then holds
        /// only error text nodes.
        /// </summary>
        public event EventHandler CalculationError;
        public event EventHandler LoadElementsEvent;
        public event EventHandler LoadAdHocReportsEvent;
		/// <summary>
		/// Raised by ShowHideCheckMarks and ChangeSelectionMode with One or MultiExtended; the
		/// class never sets the control's selection mode directly.
		/// </summary>
		public event MemberBrowserSelectionMode SetSelectionMode;
		#endregion

		#region ConstVariables
		/// <summary>
		/// Bit masks tested against (int)list.Type with &amp;, so one list type can carry several
		/// of them; LoadMembers, for example, reads a ServerListModel only when both the server bit
		/// and the master-catalog bit are set.
		/// </summary>
		private const int ListTypeServerList = 1;
		private const int ListTypeClientList = 4;
		private const int ListTypeClientStaticList = 16777216;
		private const int ListTypeMasterCatalog = 33554432;
		#endregion

		#region PublicProperties
		public string MDXStatement
		{
			set
			{
				// A non-empty value is read by LoadMembers together with Cube, either as a
				// dimension or hierarchy unique name to look up or as a set expression for a
				// query; LoadMembers may overwrite this field with a hierarchy unique name it
				// resolved.
				_mdxStatement = value;
				if (_mdxStatement != "")
				{
                    // The wrapper is cleared first because LoadMembers tests the wrapper's List
                    // and then its Hierarchy before it ever looks at the cube and MDX text; a
                    // leftover hierarchy would otherwise win.
                    _listObjectWrapper.Clear();
					LoadElements();
				}
				else ClearView();
			}
			get
			{
				return _mdxStatement;
			}
		}

		public ListDocBox MembersDocument
		{
			get { return _treeMembersDoc; }
		}

		public ICOSConnection CommonObjectStore
		{
			set
			{
				// Used by LoadAdHocReports only when Folder, ReportCatalog and Project are all
				// null, and then only if ShowSubFolders is on.
				_commonObjectStore = value;
				if (_commonObjectStore != null)
				{
					LoadElements();
				}
				else ClearView();
			}
			get
			{
				return _commonObjectStore;
			}
		}

		public IProject Project
		{
            set
            {
                // LoadDatabases lists the OLAP database aliases of this project; LoadChildren uses
                // it for PickCube when no DatabaseAlias is set, and report loading uses its
                // reporting subsystem.
                _project = value;
                if (_project != null)
				{
					LoadElements();
				}
				else ClearView();
            }
            get
            {
                return _project;
            }
        }

        public DatabaseAliasType DatabaseAliasType
        {
            // Write-only filter read by LoadDatabases; it takes effect on the next LoadElements,
            // since setting it does not reload.
            set { _databaseAliasType = value; }
        }

        public ProviderDriver DriverType
        {
            set { _driverType = value; }
        }

		public IReportCatalog ReportCatalog
		{
			set
			{
				// In LoadAdHocReports a set Folder takes precedence over this catalog, which in
				// turn comes before Project and CommonObjectStore.
				_reportCatalog = value;
				if (_reportCatalog != null)
				{
					LoadElements();
				}
				else ClearView();
			}
			get
			{
				return _reportCatalog;
			}
		}

		public IFolder Folder
		{
			set
			{
				// The highest-priority source for LoadAdHocReports; its FolderType also picks the
				// icons of catalog nodes added under a project.
				_folder = value;
				if (_folder != null)
				{
					LoadElements();
				}
				else ClearView();
			}
			get
			{
				return _folder;
			}
		}

		public IDatabaseAlias DatabaseAlias
		{
			set
			{
				// For PickCube with no Project, LoadDatabases puts this alias's lists, export
				// groups or cubes straight under the root instead of an alias node.
				_databaseAlias = value;
				if (_databaseAlias != null)
				{
					LoadElements();
				}
				else ClearView();
			}

			get
			{
				return _databaseAlias;
			}
		}

		public ICube Cube
		{
			set
			{
				_cube = value;
				if (_cube != null)
				{
                    // Clearing the wrapper drops any hierarchy or list so that LoadMembers reaches
                    // the cube and MDX path; unlike the Hierarchy and List setters, this one
                    // leaves Level untouched.
                    _listObjectWrapper.Clear();
					LoadElements();
				}
				else ClearView();
			}
			get
			{
				return _cube;
			}
		}

		public IDimension Dimension
		{
			set
			{
				// Read by LoadHierarchies for PickHierarchy and by LoadCalculations when the
				// wrapper holds no IHierarchy.
				_dimension = value;
				if (_dimension != null)
				{
					LoadElements();
				}
				else ClearView();
			}
			get
			{
				return _dimension;
			}
		}

        public IHierarchyBase Hierarchy
        {
            set
            {
                // Stored only in the wrapper; _cube and _level are nulled so LoadMembers skips the
                // cube lookup and LoadProperties cannot fall back to an old level.
                _listObjectWrapper.Hierarchy = value;
                if (_listObjectWrapper.Hierarchy != null)
                {
                    _cube = null;
                    _level = null;
                    LoadElements();
                }
                else ClearView();
            }

            get
            {
                return _listObjectWrapper.Hierarchy;
            }
        }

		public ILevel Level
		{
			set
			{
				// Clearing the wrapper makes LoadProperties use this level's member properties,
				// since it prefers a wrapper hierarchy when one is present.
				_level = value;
				if (_level != null)
				{
                    _listObjectWrapper.Clear();
					LoadElements();
				}
				else ClearView();
			}
			get
			{
				return _level;
			}
		}

        public Torvodex.Olap.ObjectModel.IList List
        {
            set
            {
                // Stored in the wrapper like Hierarchy; LoadMembers and LoadChildrenMembers test
                // the list before the hierarchy, so a set list decides which members are shown.
                _listObjectWrapper.List = value;
                if (_listObjectWrapper.List != null)
                {
                    _cube = null;
                    _level = null;
                    LoadElements();
                }
                else ClearView();
            }

            get
            {
                return _listObjectWrapper.List;
            }
        }

		public ArrayList SelectedElements
		{
            set
            {
                // A null value empties the list but leaves node check marks as they are; callers
                // that want the tree cleared too use ClearSelection.
                if (value == null)
                {
                    if (_selectedElements != null)
                    {
                        _selectedElements.Clear();
                    }
                    else _selectedElements = new ArrayList();
                }
                else
                {
                    // ArrayList.Clone is shallow: later changes to the caller's list do not reach
                    // this one, but the SelectedElement objects are shared, and IsSelected writes
                    // fresh captions into them.
                    _selectedElements = (ArrayList)value.Clone();
                    MarkSelectedMembers(null);
                }
            }

            get
            {
                return _selectedElements;
            }
        }

		public ArrayList ForbiddenElements
		{
			set
			{
				if (value == null)
				{
					// Dropping the list does not re-enable nodes that were disabled earlier;
					// DisableForbiddenElements runs only for a non-null list.
					_forbiddenElements = null;
				}
				else
				{
					// Cloned so that LoadDimensions, which appends dimensions without hierarchies
					// to this list, never changes the caller's list.
					_forbiddenElements = (ArrayList)value.Clone();
					DisableForbiddenElements();				
				}
			}

			get { return _forbiddenElements; }		
		}


        public ITreeNodeCollection CheckedNodes
        {
            get
            {
                if (_treeMembersDoc != null)
                {
                    return _treeMembersDoc.GetCheckedNodes();
                }
                return null;
            }
        }

		/// <summary>
		/// When non-empty, FillTreeMemeber shows the member property of this name as node text,
		/// with the unique name kept in UserData.
		/// </summary>
		public string ColumnCaptionName
		{
			get { return _columnCaptionName; }
			set { _columnCaptionName = value; }
		}

		public bool ShowSubFolders
		{
			set
			{
                // Reloads only on a real change; the flag decides whether report loading adds
                // folder, catalog, project and store nodes or only reports.
                if (showSubFolders != value)
                {
                    showSubFolders = value;
                    LoadElements();
                }
            }
            get
            {
                return showSubFolders;
            }
        }

        public bool ShowExcelReports
        {
            set
            {
                if (_showExcelReports != value)
                {
                    _showExcelReports = value;
                    LoadElements();
                }
            }

            get
            {
                return _showExcelReports;
            }
        }

        public bool ShowExcelAdHocReports
        {
            set
            {
                if (_showExcelAdHocReports != value)
                {
                    _showExcelAdHocReports = value;
                    LoadElements();
                }
            }

            get
            {
                return _showExcelAdHocReports;
            }
        }

		public bool ShowUniqueNames
		{
			set
			{
				if (_showUniqueNames != value)
				{
					// ToggleText swaps the texts in place instead of reloading, so the guard
					// matters: a second swap would restore the old texts while the flag still
					// changed.
					_showUniqueNames = value;
					ToggleText();
				}
			}

			get
			{
				return _showUniqueNames;
			}
		}

		public bool ShowCheckBoxes
		{
			set
			{
				if (_showCheckBoxes != value)
				{
					// ShowHideCheckMarks also resets the control's selection mode and re-marks
					// nodes from the stored selection.
					_showCheckBoxes = value;
					ShowHideCheckMarks();
				}
			}

			get
			{
				return _showCheckBoxes;
			}
		}

		public bool MultipleSelection
		{
			set
			{
				if (_multipleSelection != value)
				{
					// ChangeSelectionMode runs before the event so that handlers see a selection
					// already cut down to one element when switching to single mode.
					_multipleSelection = value;
					ChangeSelectionMode();
                    if (MemberBrowserMultipleSelectionChanged != null)
                    {
                        MemberBrowserMultipleSelectionChanged(this);
                    }
				}
			}

			get
			{
				return _multipleSelection;
			}
		}

		public bool CoupleCheckBoxesAndSingleSelection
		{
			set
			{
				if (_coupleCheckBoxesAndSingleSelection != value)
				{
					// When true in single-selection mode, checking a node also selects it in the
					// control and selecting one moves the check mark (see NodeCheckStateChanged
					// and SelectionChanged).
					_coupleCheckBoxesAndSingleSelection = value;
				}
			}

			get
			{
				return _coupleCheckBoxesAndSingleSelection;
			}
		}

		public bool InitiallyExpandToSelectedMembers
		{
			set
			{
				if (_initiallyExpandToSelectedMembers != value)
				{
					// Read by LoadMembers to open the tree toward the selected members and by
					// LoadAdHocReports to reveal selected reports.
					_initiallyExpandToSelectedMembers = value;
				}
			}

			get
			{
				return _initiallyExpandToSelectedMembers;
			}
		}

		public bool SearchViaRegularExpression
		{
			set
			{
				// When true, searches use the ';'-separated lower-case wildcard patterns built by
				// SetSearchPattern; no Regex class is involved.
				_searchViaRegularExpression = value;
			}

			get
			{
				return _searchViaRegularExpression;
			}
		}

		public bool BlockExpandCollapse
		{
			set
			{
				// Set to true by FindAll and around the double-click event, and reset to false by
				// ShowAll and LoadElements.
				_blockExpandCollapse = value;
			}

			get
			{
				return _blockExpandCollapse;
			}
		}

		public bool OneElementHasToBeSelected
		{
			set
			{
				// Turning the rule on re-marks nodes, and MarkSelectedMembers then picks the first
				// node when nothing is selected; NodeCheckStateChanged will also refuse to uncheck
				// a node while it is on.
				_oneHasToBeSelected = value;

				if ( _oneHasToBeSelected )
				{
					MarkSelectedMembers(null);
				}
			}

			get
			{
				return _oneHasToBeSelected;
			}
		}

		public bool IsWebDocument
		{
			set
			{
				// GenerateXML returns null unless this is true; BranchOpening sets it to true.
				_isWebDocument = value;
			}

			get
			{
				return _isWebDocument;
			}
		}

		public bool OnlyAleaDatabases
		{
			 set
			{
				 // Write-only filter used by LoadDatabases(node, alias) to skip every alias whose
				 // provider type is not Alea.
				 _onlyAleaDatabases = value;
			}
		}
		#endregion

		#region PrivateVariables
        /// <summary>
        /// Holds the current Hierarchy or List and the server-side search mode used by FindAll and
        /// ShowAll; its connection is set in Initalize.
        /// </summary>
        private ListObjectWrapper _listObjectWrapper = new ListObjectWrapper();
		private ListDocBox _treeMembersDoc;
		private ICOSConnection _commonObjectStore = null;
		private IProject _project = null;
        private IReportCatalog _reportCatalog = null;
        private IFolder _folder = null;
        private IDatabaseAlias _databaseAlias = null;
        private ICube _cube = null;
        private ILevel _level = null;
        private IDimension _dimension = null;
        private bool _showUniqueNames = false;
        private bool _coupleCheckBoxesAndSingleSelection = false;
        private bool _initiallyExpandToSelectedMembers = false;
        private bool _searchViaRegularExpression = false;
        private bool _blockExpandCollapse = false;
        private bool _oneHasToBeSelected = false;
        private bool _isWebDocument = false;
        /// <summary>
        /// The authoritative selection: SelectedElement entries compared by unique name. The
        /// constructor and the SelectedElements setter never leave it null.
        /// </summary>
        private ArrayList _selectedElements = null;
        private ArrayList _forbiddenElements = null;
        /// <summary>
        /// In single-selection mode the one node that stands for the selection; LoadElements and
        /// ClearSelection reset it.
        /// </summary>
        private ITreeNode _singleSelectedNode = null;
        /// <summary>
        /// Lower-case, trimmed patterns built by SetSearchPattern and read by
        /// StringMatchesSearchPattern.
        /// </summary>
        private ArrayList _patternsRegularExpression = null;
		private bool showSubFolders = false;
		private BrowserType _type;
        /// <summary>
        /// Counts selected nodes found while loading since LoadElements reset it; the node that
        /// brings it to 1 becomes the control's selected and active node.
        /// </summary>
        private int _selectedNodes = 0;
        /// <summary>
        /// The cast of -1 marks an unset filter; LoadDatabases then accepts every alias type and
        /// driver.
        /// </summary>
        private DatabaseAliasType _databaseAliasType = (DatabaseAliasType)(-1);
        private ProviderDriver _driverType = (ProviderDriver)(-1);
        private IApplicationContext _applicationContext;                // Needed to get the ReportCatalogs and the CommonObjectStores via _applicationContext.CommonObjectStores
		private IApplicationConnection _applicationConnection = null;
        private String _mdxStatement = "";
        private bool _showCheckBoxes = true;
        private bool _multipleSelection = true;
        private bool _showExcelReports = true;  		// If false no excel reports are displayed
        private bool _showExcelAdHocReports = true;
        /// <summary>
        /// Unique names of stored selections actually met while reading members; LoadMembers drops
        /// every stored selection not listed here.
        /// </summary>
        private List<String> _reallySelectedItems; // for FindHelper
        private bool _onlyAleaDatabases;
        private string _columnCaptionName = string.Empty;
		#endregion

		#region Constructor
		/// <summary>
		/// Sets up an empty tree and empty selection lists; Initalize must still be called before
		/// any source is set, because _type drives every load.
		/// </summary>
		public ElementBrowserDocument()
		{
			_treeMembersDoc = new ListDocBox();
			_treeMembersDoc.RemoveAll();
			_treeMembersDoc.DataBufferSize = -1;
			_selectedElements = new ArrayList();
			_patternsRegularExpression = new ArrayList();
			// Goes through the setter, which only stores null, so no node is disabled yet.
			ForbiddenElements = null;
            _reallySelectedItems = new List<string>();
		}
		#endregion

		#region PublicMethods
		/// <summary>
		/// Stores the browser type and connection. The connection's Parent becomes the application
		/// context that LoadServers, report loading and formula evaluation use, so a null
		/// connection leaves those paths without a context. The listed Pick types switch the
		/// control's sorting to None; the other types leave it as it is.
		/// </summary>
		public void Initalize(BrowserType type, IApplicationConnection connection)
        {
			if (connection != null)
			{
				// Get ReportCatalogs and CommonObjectStores via _applicationContext.CommonObjectStores
				_applicationContext = connection.Parent;
			}
			_applicationConnection = connection;

            _listObjectWrapper.SetConnection(connection);

			_type = type;

            switch (_type)
            {
                case BrowserType.PickCube:
                case BrowserType.PickHierarchy:
                case BrowserType.PickCalculation:
                case BrowserType.PickList:
                case BrowserType.PickProperty:
                case BrowserType.PickReport:
                case BrowserType.PickServer:
                    _treeMembersDoc.SortingOrder = QuaneRaControls.SortOrder.None;
                    break;
                case BrowserType.PickDatabase:
                case BrowserType.PickDimension:
                case BrowserType.PickLevel:
                case BrowserType.PickMember:
                case BrowserType.PickSlices:
                    break;
                // Writes the fields directly instead of the setters, so neither
                // ChangeSelectionMode nor any event runs.
                case BrowserType.SelectOneMember:
                    _multipleSelection = false;
                    _showCheckBoxes = false;
                    break;
            }
		}
		
		/// <summary>
		/// Removes only the nodes; the stored selection and forbidden lists survive for the next
		/// load.
		/// </summary>
		public void ClearView()
		{
			_treeMembersDoc.RemoveAll();
		}

        public ITreeNode FindNode(int nodeID)
        {
            return _treeMembersDoc.GetNode(nodeID);
        }

		/// <summary>
		/// Clears both the stored selection and the found-names list, then resets every node in the
		/// GetChilds(true) collection to unchecked or deselected, depending on whether checkboxes
		/// are shown. No event is raised.
		/// </summary>
		public void ClearSelection()
		{
			_treeMembersDoc.Update = false;

			_selectedElements.Clear();
            _reallySelectedItems.Clear();
			if (_showCheckBoxes)
			{
				_singleSelectedNode = null;

				foreach (ITreeNode childNode in _treeMembersDoc.RootNode.GetChilds(true))
				{
					childNode.CheckState = CheckboxState.Unchecked;
				}
			}
			else
			{
				_singleSelectedNode = null;

				foreach (ITreeNode childNode in _treeMembersDoc.RootNode.GetChilds(true))
				{
					childNode.Selected = false;
				}
			}

			_treeMembersDoc.Update = true;
		}

		/// <summary>
		/// Searches forward from the control's active node, or from the first root child, which it
		/// then selects. Nodes are visited through GetNextNode. Forbidden nodes are stepped over
		/// without loading their children, and each unloaded parent met on the way is filled, so
		/// the walk can go down into it. The first visible match is selected, made visible and
		/// activated, then returned; null comes back on empty text or no match. Example: with plain
		/// search, "ber" matches "Berlin" because the invariant, case-ignoring IndexOf returns 0.
		/// </summary>
		public ITreeNode FindNext(String searchText)
		{
			_treeMembersDoc.Update = false;

			if (searchText != null && searchText != "")
			{
				QuaneRaControls.ITreeNode currentNode = null;
				if(_treeMembersDoc.GetSelection() != null)
				{
					currentNode = _treeMembersDoc.GetSelection().ActiveNode;
				}
				if (currentNode == null)
				{
					INodeCollection nodes = _treeMembersDoc.RootNode.GetChilds(false, 0, 0);
					if (nodes != null && nodes.Count > 0)
					{
						currentNode = (QuaneRaControls.ITreeNode)nodes[0];
						_treeMembersDoc.SelectNode(currentNode.ID);
					}
				}

				if (currentNode != null)
				{
					// The start node's children are loaded first so that its own subtree is part
					// of the walk.
					if (currentNode.IsParent && !currentNode.HasChildren && !IsForbidden(currentNode))
					{
						LoadChildren(currentNode);
					}
				
					QuaneRaControls.ITreeNode nextNode;

					nextNode = currentNode.GetNextNode(false, false) as QuaneRaControls.ITreeNode;

					if (_searchViaRegularExpression)
					{
						// The patterns are rebuilt from the text on every call, so a changed
						// search text takes effect at once.
						SetSearchPattern(searchText);

						while (nextNode != null)
						{
                            if (IsForbidden(nextNode))
                            {
                                nextNode = nextNode.GetNextNode(false, false) as QuaneRaControls.ITreeNode;
                                continue;
                            }
							else
                            if (nextNode.Visible && StringMatchesSearchPattern(nextNode.Text))
							{
								_treeMembersDoc.SelectNode(nextNode.ID);
								_treeMembersDoc.EnsureNodeVisible(nextNode.ID);

								nextNode.Active = true;

								_treeMembersDoc.Update = true;

								return nextNode;
							}

							if (nextNode.IsParent && !nextNode.HasChildren)
							{
								LoadChildren(nextNode);
							}

							nextNode = nextNode.GetNextNode(false, false) as QuaneRaControls.ITreeNode;
						}
					}
					else
					{
                        // Culture-invariant, case-insensitive substring test; IndexOf returns -1
                        // when the text does not contain the search string.
                        CompareInfo myCompareInfo = CultureInfo.InvariantCulture.CompareInfo;
						int startIndex = -1;

						while (nextNode != null)
						{
                            if (IsForbidden(nextNode))
                            {
                                nextNode = nextNode.GetNextNode(false, false) as QuaneRaControls.ITreeNode;
                                continue;
                            }

							startIndex = myCompareInfo.IndexOf(nextNode.Text, searchText, CompareOptions.IgnoreCase);

							if (startIndex != -1 && nextNode.Visible)
							{
								_treeMembersDoc.SelectNode(nextNode.ID);
								_treeMembersDoc.EnsureNodeVisible(nextNode.ID);

								nextNode.Active = true;

								_treeMembersDoc.Update = true;

								return nextNode;
							}

							if (nextNode.IsParent && !nextNode.HasChildren)
							{
								LoadChildren(nextNode);
							}

							nextNode = nextNode.GetNextNode(false, false) as QuaneRaControls.ITreeNode;
						}
					}
				}
			}

			_treeMembersDoc.Update = true;

		    return null;
        }

		/// <summary>
		/// Mirrors FindNext backwards through GetPreviousNode, with one difference: when the
		/// control has no active node it returns null instead of starting at the first root child.
		/// </summary>
		public ITreeNode FindPrevious(String searchText)
		{
			_treeMembersDoc.Update = false;

			if (searchText != null && searchText != "")
			{
				QuaneRaControls.ITreeNode currentNode = null;
				if(_treeMembersDoc.GetSelection() != null)
				{
					currentNode = _treeMembersDoc.GetSelection().ActiveNode;
				}				

				if (currentNode != null)
				{
					if (currentNode.IsParent && !currentNode.HasChildren && !IsForbidden(currentNode))
					{
						LoadChildren(currentNode);
					}

					QuaneRaControls.ITreeNode nextNode;

					nextNode = currentNode.GetPreviousNode(false, false) as QuaneRaControls.ITreeNode;

					if (_searchViaRegularExpression)
					{
						SetSearchPattern(searchText);

						while (nextNode != null)
						{
                            if (IsForbidden(nextNode))
                            {
                                nextNode = nextNode.GetPreviousNode(false, false) as QuaneRaControls.ITreeNode;
                                continue;
                            }
                            else
                            if (nextNode.Visible && StringMatchesSearchPattern(nextNode.Text))
							{
								_treeMembersDoc.SelectNode(nextNode.ID);
								_treeMembersDoc.EnsureNodeVisible(nextNode.ID);

								nextNode.Active = true;

								_treeMembersDoc.Update = true;

								return nextNode;
							}

							if (nextNode.IsParent && !nextNode.HasChildren)
							{
								LoadChildren(nextNode);
							}

							nextNode = nextNode.GetPreviousNode(false, false) as QuaneRaControls.ITreeNode;
						}
					}
					else
					{
                        CompareInfo myCompareInfo = CultureInfo.InvariantCulture.CompareInfo;
						int startIndex = -1;

						while (nextNode != null)
						{
                            if (IsForbidden(nextNode))
                            {
                                nextNode = nextNode.GetPreviousNode(false, false) as QuaneRaControls.ITreeNode;
                                continue;
                            }

							startIndex = myCompareInfo.IndexOf(nextNode.Text, searchText, CompareOptions.IgnoreCase);

							if (startIndex != -1 && nextNode.Visible)
							{
								_treeMembersDoc.SelectNode(nextNode.ID);
								_treeMembersDoc.EnsureNodeVisible(nextNode.ID);

								nextNode.Active = true;

								_treeMembersDoc.Update = true;

								return nextNode;
							}

							if (nextNode.IsParent && !nextNode.HasChildren)
							{
								LoadChildren(nextNode);
							}

							nextNode = nextNode.GetPreviousNode(false, false) as QuaneRaControls.ITreeNode;
						}
					}
				}
			}

			_treeMembersDoc.Update = true;

		    return null;
        }

		/// <summary>
		/// Has two modes. If the wrapper accepts search mode and this is not a search within old
		/// results, the tree is reloaded from the wrapper and every branch is loaded and expanded.
		/// Otherwise the current tree is filtered by hiding nodes that do not match.
		/// ActivateSearchMode is evaluated before searchInOldResult, so it runs for any non-empty
		/// text. The root node is returned in both modes.
		/// </summary>
		public ITreeNode FindAll(String searchText, bool searchInOldResult)
		{
            try
            {
                _treeMembersDoc.Update = false;

                if (!String.IsNullOrEmpty(searchText) && _listObjectWrapper.ActivateSearchMode(searchText) && !searchInOldResult)            
                {
                    LoadElements();
                    ExpandRecursive(_treeMembersDoc.RootNode);
                    _treeMembersDoc.RootNode.ExpandChildren();
                }
                else
                {
                    // Turned on for the filter path only; LoadElements turns it off again.
                    _treeMembersDoc.ShowChildrensOfInvisibleNode = true;

                    if (!String.IsNullOrEmpty(searchText))
                    {
                        _blockExpandCollapse = true;

                        if (_searchViaRegularExpression)
                        {
                            SetSearchPattern(searchText);
                        }

                        FindAllRecursive(_treeMembersDoc.RootNode, searchText, searchInOldResult);
                    }
                }
            }
            finally
            {
                _treeMembersDoc.Update = true;
            }

			return _treeMembersDoc.RootNode;
		}

        /// <summary>
        /// Loads the children of every non-forbidden parent, depth first, so the whole reachable
        /// tree is in memory before it is expanded; forbidden branches stay unloaded.
        /// </summary>
        private void ExpandRecursive(INode node)
        {
            foreach (ITreeNode childNode in node.GetChilds(false))
            {
                if (childNode.IsParent && !IsForbidden(childNode))
                {
                    if (!childNode.HasChildren)
                    {
                        LoadChildren(childNode);
                    }

                    ExpandRecursive(childNode);
                }
            }
        }

		/// <summary>
		/// Handles each child's subtree before the child itself. A non-matching node is hidden even
		/// when a descendant matched. A matching node is shown and OpenToRoot is called on it. With
		/// searchInOldResult a match that is already hidden stays hidden, so only earlier hits can
		/// survive. Example: searching "or" on "North" and "East" leaves "North" visible and hides
		/// "East".
		/// </summary>
		private void FindAllRecursive(ITreeNode node, String searchText, bool searchInOldResult)
		{
			INodeCollection childNodes = node.GetChilds(false);

			foreach (ITreeNode childNode in childNodes)
			{
				if (childNode.IsParent && !IsForbidden(childNode))
				{
					if (!childNode.HasChildren)
					{
						LoadChildren(childNode);
					}

					FindAllRecursive(childNode, searchText, searchInOldResult);
				}    
                
				// The substring index is computed on every pass but read only when pattern search
				// is off.
				CompareInfo myCompareInfo = CultureInfo.InvariantCulture.CompareInfo;
				int startIndex = myCompareInfo.IndexOf(childNode.Text, searchText, CompareOptions.IgnoreCase);

				if ((_searchViaRegularExpression && !StringMatchesSearchPattern(childNode.Text)) ||
					(!_searchViaRegularExpression && startIndex == -1))
				{
					childNode.Visible = false;
				}
				else
				{
					if (searchInOldResult && !childNode.Visible)
					{
						continue;
					}

					childNode.Visible = true;
					childNode.OpenToRoot(true, false);
				}            
			}
		}

		/// <summary>
		/// Splits on ';', trims each piece, drops empty ones and lowers the rest. Example: "Abc*;
		/// *xyz ;;" gives ["abc*", "*xyz"].
		/// </summary>
		private void SetSearchPattern(String searchText)
		{
			_patternsRegularExpression.Clear();

			string[] patterns = searchText.Split(';');

			foreach (string pattern in patterns)
			{
				if (pattern.Length != 0)
				{
					string test = pattern.Trim();

					if (test.Length != 0)
					{
						_patternsRegularExpression.Add(test.ToLower());
					}
				}
			}
		}

		/// <summary>
		/// Lowers the text with the current culture and tries each pattern in turn. A leading '*'
		/// means ends-with the rest; otherwise a trailing '*' means starts-with; otherwise the
		/// pattern is a plain contains test. Example: "*land" matches "Finland" and "fin*" matches
		/// it too. A lone "*" matches everything, since every string ends with "". In "*a*" only
		/// the leading star counts, so the text must end in "a*".
		/// </summary>
		private bool StringMatchesSearchPattern(String text)
		{
			string textLowerCase = text.ToLower();

			foreach (string pattern in _patternsRegularExpression)
			{
				if (pattern.StartsWith("*"))
				{
					if (textLowerCase.EndsWith(pattern.Substring(1)))
					{
						return true;
					}
				}
				else
                    if (pattern.EndsWith("*"))
                    {
                        if (textLowerCase.StartsWith(pattern.Substring(0, pattern.Length - 1)))
                        {
                            return true;
                        }
                    }
                    else
                    {
                        if (textLowerCase.Contains(pattern))
                        {
                            return true;
                        }
					}
			}

			return false;
		}

        /// <summary>
        /// In server search mode it leaves that mode and reloads, which rebuilds the whole tree.
        /// Otherwise it un-hides every node that FindAll hid and allows expand and collapse again.
        /// </summary>
        public void ShowAll()
        {
            if (_listObjectWrapper.SearchMode)
            {
                try
                {
                    _treeMembersDoc.Update = false;

                    _listObjectWrapper.DeactivateSearchMode();
                    LoadElements();
                }
                finally
                {
                    _treeMembersDoc.Update = true;
                }    
            }
            else
            {
                _treeMembersDoc.Update = false;
                _blockExpandCollapse = false;

                foreach (ITreeNode childNode in _treeMembersDoc.RootNode.GetChilds(true))
                {
                    childNode.Visible = true;
                }

                _treeMembersDoc.Update = true;
            }
        }
		#endregion

		#region PrivateMethods
		/// <summary>
		/// Matches on unique name only, with ordinal string equality. As a side effect, a non-empty
		/// caption is written into the stored SelectedElement, so the stored caption follows the
		/// current display text. In single-selection mode only the first stored entry counts; any
		/// others are ignored.
		/// </summary>
		private bool IsSelected(String uniqueName, String caption)
		{
			if (_selectedElements == null || _selectedElements.Count == 0)
			{
				return false;
			}

			if (MultipleSelection)
			{
				foreach (SelectedElement selectedElement in _selectedElements)
				{
					if (selectedElement.UniqueName == uniqueName)
					{
						if (caption != "")
						{
							selectedElement.Caption = caption;
						}

						return true;
					}
				}
			}
			else
			{
				SelectedElement selectedElement = (SelectedElement)_selectedElements[0];

				if (selectedElement.UniqueName == uniqueName)
				{
					if (caption != "")
					{
						selectedElement.Caption = caption;
					}

					return true;
				}
			}

			return false;
		}
		
		/// <summary>
		/// Finds the node's unique name by browser type: reports from the IReport, properties from
		/// PropertyInformation. For the other types the unique name is in Text when ShowUniqueNames
		/// is on and in UserData otherwise, and the caption is in the other one. Report-tree nodes
		/// that are not reports are never selected.
		/// </summary>
		private bool IsSelected(ITreeNode node)
		{
            switch (_type)
            {
                case BrowserType.PickReport:
                    if (false == (node.UserData is IReport))
                    {
                        return false;
                    }
                    
                    return IsSelected(((IReport)node.UserData).UniqueName, "");
                case BrowserType.PickProperty:
                    return IsSelected(((PropertyInformation)node.UserData).PropertyUniqueName, "");
                default:
                    if (_showUniqueNames)
                    {
                        return IsSelected(node.Text, (string)node.UserData);
                    }
                    else
                    {
                        return IsSelected((string)node.UserData, node.Text);
                    }
            }
		}
		
		/// <summary>
		/// The same unique-name match as IsSelected, with caption refresh, but always over the
		/// whole forbidden list.
		/// </summary>
		private bool IsForbidden(String uniqueName, String caption)
		{
			if (_forbiddenElements == null || _forbiddenElements.Count == 0)
			{
				return false;
			}
			
			foreach (SelectedElement selectedElement in _forbiddenElements)
			{
				if (selectedElement.UniqueName == uniqueName)
				{
					if (caption != "")
					{
						selectedElement.Caption = caption;
					}

					return true;
				}
			}

			return false;
		}
		
		private bool IsForbidden(ITreeNode node)
		{
            switch (_type)
            {
                case BrowserType.PickReport:
                    if (false == (node.UserData is IReport))
                    {
                        return false;
                    }
                    
					// Folders, catalogs and projects in the report tree are never forbidden, so
					// search and expansion always step into them.
					return IsForbidden(((IReport)node.UserData).UniqueName, "");
                case BrowserType.PickProperty:
                    return IsForbidden(((PropertyInformation)node.UserData).PropertyUniqueName, "");
                default:
                    if (_showUniqueNames)
                    {
                        return IsForbidden(node.Text, (string)node.UserData);
                    }
                    else
                    {
                        return IsForbidden((string)node.UserData, node.Text);
                    }
            }
		}
		
		/// <summary>
		/// Appends without a duplicate check; callers that must avoid duplicates, such as
		/// SelectionChanged in multi mode, test IsSelected first.
		/// </summary>
		private void AddSelection(String caption, String uniqueName)
		{
			SelectedElement selectedElement = null;
			
			selectedElement = new SelectedElement(caption, uniqueName);

			_selectedElements.Add(selectedElement);
		}
		
		private void AddSelection(ITreeNode node)
		{
			switch (_type)
			{
				case BrowserType.PickReport:
					if (node.UserData is IReport)
					{
						AddSelection(((IReport)node.UserData).LocalizedName,
                            ((IReport)node.UserData).UniqueName);
					}
                    
					break;
                case BrowserType.PickProperty:
                    AddSelection(((PropertyInformation)node.UserData).PropertyCaptionPickBrowser, 
                                 ((PropertyInformation)node.UserData).PropertyUniqueName);
                    break;
                default:
                    if (_showUniqueNames)
                    {
                        AddSelection((string)node.UserData, node.Text);
                    }
                    else
                    {
                        AddSelection(node.Text, (string)node.UserData);
                    }
                    break;
            }
		}

		/// <summary>
		/// Removes only the first entry with this unique name. Returning right after Remove
		/// matters, because going on with the foreach over the changed ArrayList would throw
		/// InvalidOperationException.
		/// </summary>
		private bool RemoveSelection(String uniqueName)
		{
			foreach (SelectedElement selectedElement in _selectedElements)
			{
				if (selectedElement.UniqueName == uniqueName)
				{
					_selectedElements.Remove(selectedElement);

					return true;
				}
			}

			return false;
		}

		private void RemoveSelection(ITreeNode node)
		{
			String uniqueName;

			switch (_type)
			{
				case BrowserType.PickReport:
                    if (false == (node.UserData is IReport))
                    {
                        return;
                    }

					uniqueName = ((IReport)node.UserData).UniqueName;

                    break;
                case BrowserType.PickProperty:
                    uniqueName = ((PropertyInformation)node.UserData).PropertyUniqueName;
                    break;
                default:
                    if (_showUniqueNames)
                    {
                        uniqueName = node.Text;
                    }
                    else
                    {
                        uniqueName = (String)node.UserData;
                    }
                    break;
            }

			
			// The node is unchecked only when an entry was really removed and the node has a
			// checkbox; selection highlighting is left alone.
			if (RemoveSelection(uniqueName)) 
			{
				if (node.HasCheckBox)
				{
					node.CheckState = CheckboxState.Unchecked;
				}
			}
		}
		
		/// <summary>
		/// Fills one parent node on demand. The cursor and the earlier Update value are saved and
		/// restored in finally, so nested calls from searches or expansion do not switch Update
		/// back on too early.
		/// </summary>
		private void LoadChildren(ITreeNode parentNode)
		{
			Cursor oldCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			bool oldUpdateCondition = _treeMembersDoc.Update;
			_treeMembersDoc.Update = false;

			try
			{
				switch (_type)
				{
					case BrowserType.PickCube:
                        IOlapSubSystem olapSubSystem = null;

                        IDatabaseAlias databaseAlias = null;

                        if (_databaseAlias != null)
                        {
                            databaseAlias = _databaseAlias;
                        }
                        else if (_project != null)
                        {
                            // Without a DatabaseAlias the alias is looked up by node text in the
                            // project's OLAP subsystem, which works because LoadDatabases puts
                            // each alias's unique name in its node text.
                            olapSubSystem = (IOlapSubSystem)_project.SubSystems[SubSystemType.Olap];

                            if (olapSubSystem == null)
                            {
                                // Returning inside the try still runs the finally block, so cursor
                                // and Update are restored.
                                return;
                            }

                            databaseAlias = olapSubSystem.DatabaseAliases[parentNode.Text];
                        }

                        // Children are loaded here only for an alias whose Connected is false;
                        // LoadDatabases(node, alias) already filled the nodes of connected aliases
                        // when it created them. The node then gets icon 10, the same icon
                        // LoadDatabases gives connected aliases.
                        if (databaseAlias != null
							&& databaseAlias.Connected == false)
						{
							parentNode.StandardIcon = 10;
							parentNode.OpenedIcon = 10;
							parentNode.OpenedHighlightIcon = 10;
							parentNode.HighlightIcon = 10;

                            if (databaseAlias.Type == DatabaseAliasType.DataLink)
                            {
                                LoadLists(parentNode, ((IDataLinkDatabaseAlias)databaseAlias).Lists);

                            }
                            else if (databaseAlias.Type == DatabaseAliasType.ExportService)
                            {
                                LoadExportServiceGroups(parentNode, ((IBISDatabaseAlias)databaseAlias).Groups);
                            }
                            else
                            {
                                LoadCubes(parentNode, databaseAlias);
                            }
						}
						break;
					case BrowserType.PickReport:
						LoadChildrenReports(parentNode);
						break;
					default:
						LoadChildrenMembers(parentNode, null, false);
						break;
				}
			}
			finally
			{
				_treeMembersDoc.Update = oldUpdateCondition;
				Cursor.Current = oldCursor;
			}
		}
		
		/// <summary>
		/// Asks the list, or else the hierarchy, for the members under the parent's unique name,
		/// read from Text or UserData according to ShowUniqueNames, and adds one node per row. On
		/// failure the whole tree is replaced by one error node and false is returned. It also
		/// returns false when neither a list nor a hierarchy is set, and true once a reader was
		/// read to the end.
		/// </summary>
		private bool LoadChildrenMembers(ITreeNode parentNode, IAscendants ascendants, bool forceOpenNode)
		{
            ITreeNode node;
		    IMemberDataReader memberDataReader = null;

			if (_listObjectWrapper.List != null)
            {
                try
                {
                    if (_showUniqueNames)
                    {
                        memberDataReader = _listObjectWrapper.List.Calculate(parentNode.Text);
                    }
                    else
                    {
                        memberDataReader = _listObjectWrapper.List.Calculate((string)parentNode.UserData);
                    }
                }
                catch (Exception)
                {
                    if (memberDataReader != null)
                    {
                        memberDataReader.Close();
                    }

                    memberDataReader = null;
                    _treeMembersDoc.RemoveAll();
                    _treeMembersDoc.RootNode.AddChild(Resources.Strings.ERROR_TEXT_LIST);

                    return false;
                }               
            }
            else if (_listObjectWrapper.Hierarchy != null)
			{
                try
                {
                    bool isStringHierarchy = false;
                    // String hierarchies take a two-argument GetMembersFromParent; everything else
                    // is cast to IHierarchy.
                    if (_listObjectWrapper.Hierarchy is IStringHierarchy)
                        isStringHierarchy = true;
                    if (_showUniqueNames)
                    {
                        if (isStringHierarchy)
                        {
                            memberDataReader = (_listObjectWrapper.Hierarchy as IStringHierarchy).GetMembersFromParent(parentNode.Text, false);
                        }
                        else
                        {
                            memberDataReader = (_listObjectWrapper.Hierarchy as IHierarchy).GetMembersFromParent(parentNode.Text, true, true);
						}
                    }
                    else
                    {
                        if (isStringHierarchy)
                        {
                            memberDataReader = (_listObjectWrapper.Hierarchy as IStringHierarchy).GetMembersFromParent((string)parentNode.UserData, false);
                        }
                        else
                        {
                            memberDataReader = (_listObjectWrapper.Hierarchy as IHierarchy).GetMembersFromParent((string)parentNode.UserData, true, true);
						}
                    }
                }
                catch (System.Exception)
                {
                    if (memberDataReader != null)
                    {
                        memberDataReader.Close();
                    }

                    memberDataReader = null;
                    _treeMembersDoc.RemoveAll();
                    _treeMembersDoc.RootNode.AddChild(Resources.Strings.ERROR_TEXT_LIST);

                    return false;
                }			
			}

			// Load the members
            if (memberDataReader != null)
			{
                while (memberDataReader.Read())
                {
                    if (memberDataReader.MEMBER_UNIQUE_NAME == null)
                    {
                        continue;
                    }

                    // Measure rows whose LEVEL_NUMBER is not greater than the parent node's Level
                    // are skipped; for example, under a parent at level 1 a measure row at level 1
                    // is not added.
                    if (memberDataReader.MEMBER_TYPE == MemberType.Measure &&
                        memberDataReader.LEVEL_NUMBER <= parentNode.Level)
                    {
                        continue;
                    }

					// A positive CHILDREN_CARDINALITY marks the new node as a parent so that it
					// can be opened and filled later.
					node = FillTreeMemeber(memberDataReader, parentNode, memberDataReader.CHILDREN_CARDINALITY > 0, memberDataReader.LEVEL_NUMBER);

                    if (memberDataReader.MEMBER_TYPE == MemberType.Formula)
                    {
                        node.StandardIcon = 142;
                        node.OpenedIcon = 142;
                        node.OpenedHighlightIcon = 142;
                        node.HighlightIcon = 142;
                    }
                    else
                    {
                        node.StandardIcon = 192;
                        node.OpenedIcon = 192;
                        node.OpenedHighlightIcon = 192;
                        node.HighlightIcon = 192;
                    }

					if (_showCheckBoxes)
					{
                        node.HasCheckBox = true;

						// The check also refreshes the stored caption; matches are recorded in
						// _reallySelectedItems so that LoadMembers keeps these selections when it
						// prunes.
						if (IsSelected(memberDataReader.MEMBER_UNIQUE_NAME, memberDataReader.MEMBER_CAPTION))						
						{
                            _reallySelectedItems.Add(memberDataReader.MEMBER_UNIQUE_NAME);
							node.CheckState = CheckboxState.Checked;

							if (!_multipleSelection)
							{
								_singleSelectedNode = node;
							}
						}
						else
						{
							node.CheckState = CheckboxState.Unchecked;
						}
					}
					else 
						if (IsSelected(memberDataReader.MEMBER_UNIQUE_NAME, memberDataReader.MEMBER_CAPTION))
					{
                        _reallySelectedItems.Add(memberDataReader.MEMBER_UNIQUE_NAME);
						node.Selected = true;

						if (!_multipleSelection)
						{
							_singleSelectedNode = node;
						}
                    }

                    // For the members the caller wants revealed, a row found with Contains gets
                    // its children loaded right away, recursively, and a row found with
                    // ContainsKey has OpenToRoot called on it.
                    if (false == (ascendants == null || ascendants.IsEmpty))
					{
						if (ascendants.Contains(memberDataReader.MEMBER_UNIQUE_NAME))
						{
							LoadChildrenMembers(node, ascendants, true);
						}
						if (ascendants.ContainsKey(memberDataReader.MEMBER_UNIQUE_NAME))
						{
                            node.OpenToRoot(true, false);
						}
					}
                }

                memberDataReader.Close();

                return true;
            }

			return false;
		}

		/// <summary>
		/// Fills a report-tree node according to what its UserData holds: a folder's contents, a
		/// catalog's folders, a project's catalogs or a store's projects. Every added container is
		/// a parent node without a checkbox, so its children come through this method again when it
		/// is opened.
		/// </summary>
		private void LoadChildrenReports(ITreeNode parentNode)
		{
            if (parentNode.UserData is IFolder)
            {
                LoadFolder((IFolder)parentNode.UserData, parentNode);
            }
            else if (parentNode.UserData is IReportCatalog)
            {
                ITreeNode subNode;
                int iStandardIcon;
                int iOpenedIcon;

                foreach (IFolder folder in ((IReportCatalog)parentNode.UserData).Folders)
                {
                    subNode = parentNode.AddChild(folder.LocalizedName);
                    subNode.IsParent = true;
                    subNode.UserData = folder;
                    iStandardIcon = 41;
                    iOpenedIcon = 43;

                    // Folder type picks the icon pair; types not listed keep the defaults 41 and
                    // 43.
                    switch (folder.FolderType)
                    {
                        case FolderTypeEnum.MyFolder:
                        case FolderTypeEnum.MyReportCatalogPool:
                            iStandardIcon = 54;
                            iOpenedIcon = 53;
                            break;
                        case FolderTypeEnum.ProPool:
                            iStandardIcon = 100;
                            iOpenedIcon = 99;
                            break;
                    }

                    subNode.StandardIcon = iStandardIcon;
                    subNode.HighlightIcon = iStandardIcon;
                    subNode.OpenedIcon = iOpenedIcon;
                    subNode.OpenedHighlightIcon = iOpenedIcon;
                    subNode.HasCheckBox = false;
                }
            }
            else if (parentNode.UserData is IProject)
            {
				IReportingSubSystem reportingSubSystem = 
					(IReportingSubSystem)(((IProject)parentNode.UserData).SubSystems[SubSystemType.Reporting]);

				foreach (IReportCatalog reportCatalog in reportingSubSystem.ReportCatalogs)
				{
					// Public catalogs are shown only for a PrismList application and private ones
					// only for a PrismAdHoc application; any other application type shows no
					// catalogs.
					if (((_applicationContext.ApplicationInfo.Type == ApplicationType.PrismList) && (reportCatalog.Type == ReportCatalogType.Public))
						|| ((_applicationContext.ApplicationInfo.Type == ApplicationType.PrismAdHoc) && (reportCatalog.Type == ReportCatalogType.Private)))
					{
						ITreeNode subNode = parentNode.AddChild(reportCatalog.UniqueName);
						subNode.IsParent = true;
						subNode.UserData = reportCatalog;
						int iStandardIcon = 41;
						int iOpenedIcon = 43;
						// The icon follows the type of the Folder property, not of the catalog
						// itself.
						if (_folder != null)
						{
							switch (_folder.FolderType)
							{
								case FolderTypeEnum.MyFolder:
								case FolderTypeEnum.MyReportCatalogPool:
									iStandardIcon = 54;
									iOpenedIcon = 53;
									break;
								case FolderTypeEnum.ProPool:
									iStandardIcon = 100;
									iOpenedIcon = 99;
									break;
							}
						}
						subNode.StandardIcon = iStandardIcon;
						subNode.HighlightIcon = iStandardIcon;
						subNode.OpenedIcon = iOpenedIcon;
						subNode.OpenedHighlightIcon = iOpenedIcon;
						subNode.HasCheckBox = false;
					}
				}
			}
			else if (parentNode.UserData is ICOSConnection)
			{
				ICOSConnection commonObjectStore = (ICOSConnection)parentNode.UserData;
				// A store that is not connected yields no children, and its node stays empty.
				if (commonObjectStore.Connected)
				{
					foreach (IProject project in commonObjectStore.Projects)
					{
						ITreeNode subNode = parentNode.AddChild(project.UniqueName);
						subNode.IsParent = true;
						subNode.UserData = project;
						subNode.StandardIcon = 80;
						subNode.HighlightIcon = 80;
						subNode.OpenedIcon = 80;
						subNode.OpenedHighlightIcon = 80;
						subNode.HasCheckBox = false;
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds the tree from scratch. It shows a wait cursor, switches Update off, raises
		/// EnableSelectionChanged(false) and LoadElementsEvent, resets the search and filter state,
		/// removes all nodes and resets the selection counters. It then hands off by browser type
		/// to one Load* method. When nothing is stored as selected, the first root child is
		/// selected, and with OneElementHasToBeSelected it is added to the selection too. The
		/// finally block restores Update, the cursor and EnableSelectionChanged(true) even when
		/// loading throws.
		/// </summary>
		private void LoadElements()
		{
			Cursor oldCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			_treeMembersDoc.Update = false;
			OnEnableSelectionChanged(false);

			try
			{
				if (LoadElementsEvent != null)
				{
					// Raised before the tree is cleared, so a handler can still set sources or
					// flags for this load.
					LoadElementsEvent(this, new EventArgs());
				}

				// A fresh load ends any FindAll filtering: expand and collapse are allowed again
				// and hidden-node display is reset.
				_blockExpandCollapse = false;
				_treeMembersDoc.ShowChildrensOfInvisibleNode = false;

				_treeMembersDoc.RemoveAll();
				_selectedNodes = 0;
				_singleSelectedNode = null;

				ITreeNode parentNode = _treeMembersDoc.RootNode;

				switch (_type)
				{
					case BrowserType.PickHierarchy:
						if (Dimension != null)
						{
							LoadHierarchies(Dimension.Hierarchies, parentNode);
						}
						break;
					case BrowserType.PickDimension:
					case BrowserType.PickSlices:
						LoadDimensions(parentNode);
						break;
					case BrowserType.PickCube:
					case BrowserType.PickDatabase:
						LoadDatabases(parentNode);
						break;
					case BrowserType.PickCalculation:
						LoadCalculations(parentNode);
						break;
					case BrowserType.PickLevel:
						LoadLevels(parentNode);
						break;
					case BrowserType.PickList:
						if (_listObjectWrapper.Hierarchy != null)
						{
							LoadLists(parentNode, _listObjectWrapper.Hierarchy.Lists);
						}
						break;
					case BrowserType.PickProperty:
						LoadProperties(parentNode);
						break;
					case BrowserType.PickReport:
						LoadAdHocReports(parentNode);
						break;
					case BrowserType.PickServer:
						LoadServers(parentNode);
						break;
					default:					
						LoadMembers(parentNode);
						break;                    
				}
                
				// Runs only with an empty selection. MarkFirstElementWhenAnySelected acts only on
				// an empty list, which this branch guarantees unless the list is null, in which
				// case it returns null.
				if (_selectedElements == null || _selectedElements.Count <= 0)
				{
					ITreeNode firstNode = null;

					INodeCollection nodes = _treeMembersDoc.RootNode.GetChilds(false, 0, 0);
					if (nodes != null && nodes.Count > 0)
					{
						firstNode = (QuaneRaControls.ITreeNode)nodes[0];
					}

					if (firstNode != null)
					{
						_treeMembersDoc.SelectNode(firstNode.ID);

						if (_oneHasToBeSelected && _singleSelectedNode == null)
						{
							_singleSelectedNode = MarkFirstElementWhenAnySelected();
						}
						
						if (_singleSelectedNode != null)
						{
							_treeMembersDoc.SelectNode(_singleSelectedNode.ID);
						}
					}
				}
			}
			finally
			{
				_treeMembersDoc.Update = true;
				OnEnableSelectionChanged(true);                     
				Cursor.Current = oldCursor;
            }
		}
		
		/// <summary>
		/// Finishes a node in the flat loaders (servers, properties, lists, levels, hierarchies,
		/// dimensions, databases, calculations, cubes). It gives the node a checkbox, applies the
		/// stored selection and disables it when forbidden. The first selected node found becomes
		/// the control's selected and active node.
		/// </summary>
		private void PostAddNode(ITreeNode node)
		{
			node.HasCheckBox = true;

			if (IsSelected(node))
			{
				// In single-selection mode only the first matching node is taken; a later match
				// returns here and keeps the checkbox state it already had.
				if (!_multipleSelection && _singleSelectedNode != null)
				{
					return;
				}

				_singleSelectedNode = node;

				_selectedNodes++;

				if (_selectedNodes == 1)
				{
					_treeMembersDoc.SelectNode(node.ID);
					node.Active = true;
				}

				if (_showCheckBoxes)
				{
                    node.CheckState = CheckboxState.Checked;

					// For slices the top-level ancestor is checked too, found by walking Parent
					// until Level 0, so each dimension node shows a check when any of its
					// hierarchies is selected.
					if (_type == BrowserType.PickSlices)
					{
                        ITreeNode tempNode;

						tempNode = node;
						if (tempNode.Level >= 0)
						{
							while (tempNode.Level != 0)
							{
								tempNode = (ITreeNode)tempNode.Parent;
							}

							tempNode.CheckState = CheckboxState.Checked;
						}
					}
				}
			}
			else
			{
                node.CheckState = CheckboxState.Unchecked;
			}

			if (IsForbidden(node))
			{
				node.Disabled = true;
			}
		}
		/// <summary>
		/// Gets the calculated hierarchy behind a list. The server bit is tested first, so a Type
		/// of 5 (1 | 4) takes the IOlapList path. It returns null for a null list, for other types,
		/// or when the list does not implement the expected interface.
		/// </summary>
		private IHierarchyBase GetHierarchy(Torvodex.Olap.ObjectModel.IList list)
		{
			if (list == null) return null;

			// Is it an Olap list?
			if (((int)list.Type & ListTypeServerList) == ListTypeServerList)
			{
				IOlapList olapList = list as IOlapList;
				if (olapList != null)
				{
					return olapList.GetCalcedHierarchy();
				}
			}
			else if (((int)list.Type & ListTypeClientList) == ListTypeClientList)
			{
				IStringList stringList = list as IStringList;
				if (stringList != null)
				{
					return stringList.GetCalculatedHierarchy();
				}
			}
			return null;
		}
		#endregion

		#region Support functions
		internal sealed class Member
		{
			public string _memberUniqueName;
			public string _parentUniqueName;

			public Member(string memberUniqueName, string parentUniqueName)
			{
				_memberUniqueName = memberUniqueName;
				_parentUniqueName = parentUniqueName;
			}
		}

		/// <summary>
		/// UserData of PickProperty nodes: one instance per property unique name, gathering the
		/// display names that property has on every level. PropertyCaptionPickBrowser is the joined
		/// text built by LoadProperties, and AddUniqueName marks a caption shared with another
		/// property.
		/// </summary>
		internal class PropertyInformation
		{
			private string propertyUniqueName = "";
			private ArrayList propertyCaptions = new ArrayList();
			private string propertyCaptionPickBrowser = "";
			private bool addUniqueName;

			public PropertyInformation()
			{
			}

			public string PropertyUniqueName
			{
				get { return propertyUniqueName; }
				set { propertyUniqueName = value; }
			}

			public string PropertyCaptionPickBrowser
			{
				get { return propertyCaptionPickBrowser; }
				set { propertyCaptionPickBrowser = value; }
			}

			public ArrayList PropertyCaptions
			{
				get { return propertyCaptions; }
			}

			public bool AddUniqueName
			{
				get { return addUniqueName; }
				set { addUniqueName = value; }
			}
		}

		/// <summary>
		/// Adds one member node. The shown name goes to Text and the other name to UserData.
		/// Example: caption "Germany" and unique name "[Geo].[DE]" with ShowUniqueNames off give
		/// Text "Germany" and UserData "[Geo].[DE]". With ColumnCaptionName "Code" and a property
		/// value of "DE", the Text is "DE" and the unique name stays in UserData whatever
		/// ShowUniqueNames says. An empty property value falls back to the normal layout.
		/// </summary>
		private ITreeNode FillTreeMemeber(EltaNor.DatabaseObjectModel.IMemberDataReader reader,
							 ITreeNode parentNode,
							 bool isNodeParent,
							 int nodeLevel)
		{
			if (reader == null || parentNode == null)
			{
				return null;
			}
			ITreeNode newNode = null;
			if(string.IsNullOrEmpty(_columnCaptionName))
			{
				if (_showUniqueNames)
				{
					newNode = parentNode.AddChild(reader.MEMBER_UNIQUE_NAME, isNodeParent, nodeLevel, reader.MEMBER_CAPTION);
				}
				else
				{
					newNode = parentNode.AddChild(reader.MEMBER_CAPTION, isNodeParent, nodeLevel, reader.MEMBER_UNIQUE_NAME);
				}
			}
			else
			{
				string memberProperty = reader.GetMemberPropertyValue(_columnCaptionName).String;
				if(string.IsNullOrEmpty(memberProperty))
				{
					if (_showUniqueNames)
					{
						newNode = parentNode.AddChild(reader.MEMBER_UNIQUE_NAME, isNodeParent, nodeLevel, reader.MEMBER_CAPTION);
					}
					else
					{
						newNode = parentNode.AddChild(reader.MEMBER_CAPTION, isNodeParent, nodeLevel, reader.MEMBER_UNIQUE_NAME);
					}
				}
				else
				{
					newNode = parentNode.AddChild(memberProperty, isNodeParent, nodeLevel, reader.MEMBER_UNIQUE_NAME);
				}
			}
			return newNode;
		}
		
		/// <summary>
		/// Fills the root with members. A set list comes first, then a set hierarchy or the cube
		/// with MDX text; with none of these the tree is simply emptied. For lists, the model can
		/// switch off hierarchy display (isHierarchized) or break it (breakHierarchy); either way
		/// every row becomes a childless node. Rows are marked from the stored selection, branches
		/// leading to selected members can be loaded at once, and afterwards every stored selection
		/// that was not met is dropped.
		/// </summary>
		private void LoadMembers(ITreeNode parentNode)
		{
			// Reset first, so that a list without a readable setting leaves the host with false
			// rather than the previous list's value.
			OnInvertHierarchy(false);

			IMemberDataReader pMemberReader = null;
			string[] ascendantsArray = null;
			bool isHierarchized = true;
			bool breakHierarchy = false;
			IAscendants breakHierarchyAscendants = null;

            if (_listObjectWrapper.List != null)
			{
                if ((((int)_listObjectWrapper.List.Type & ListTypeServerList) == ListTypeServerList) &&
                        (((int)_listObjectWrapper.List.Type & ListTypeMasterCatalog) == ListTypeMasterCatalog))
                {
                    QuaneRa.Executor.ListObjectModel.ServerListModel modelLoad = (QuaneRa.Executor.ListObjectModel.ServerListModel)_listObjectWrapper.List.Model;
                    if (modelLoad != null)
                    {
                        QuaneRa.Executor.ListObjectModel.Set simple = modelLoad.SimpleSet;
                        if (simple != null)
                        {
                            QuaneRa.Executor.ListObjectModel.Sorting sorting = simple.Sorting;
                            if (sorting != null && sorting.Enable == true)
                            {
                                // An enabled sorting can break the hierarchy, either by its own
                                // flag or by custom MDX criteria.
                                breakHierarchy = (bool)sorting.BreakHierarchy;
                                if (!breakHierarchy && sorting.Criterias.Count > 0)
                                {
                                    GetBreakHierarchyFromCustomMDX(sorting, out breakHierarchy);
                                }
                            }
                        }
                        // A formula setting is worked out through the application's
                        // FormulaEvaluator in the list's context; a result that does not parse as
                        // a Boolean raises nothing, so the false sent earlier stands.
                        if (modelLoad.InvertHierarchy.Type ==  QuaneRa.Executor.ListObjectModel.ValueType.Formula)
                        {
                            string calculatedResult = _applicationContext.FormulaEvaluator.Calculate(modelLoad.InvertHierarchy.StringValue, _listObjectWrapper.List.ContextObject);

                            bool invertHierarchy = false;
                            if(Boolean.TryParse(calculatedResult, out invertHierarchy))
                            {
                                this.OnInvertHierarchy(invertHierarchy);
                            }
                            
                        }
                        else
                        {
                            this.OnInvertHierarchy((bool)modelLoad.InvertHierarchy);
                        }

                        // As above, a formula result that does not parse leaves isHierarchized at
                        // its default of true.
                        if (modelLoad.Hierarchized.Type == QuaneRa.Executor.ListObjectModel.ValueType.Formula)
                        {
                            string calculatedResult = _applicationContext.FormulaEvaluator.Calculate(modelLoad.Hierarchized.StringValue, _listObjectWrapper.List.ContextObject);

                            bool hierarchized = false;
                            if (Boolean.TryParse(calculatedResult, out hierarchized))
                            {
                                isHierarchized = hierarchized;
                            }
                        }
                        else
                        {
                            isHierarchized = (bool)modelLoad.Hierarchized;
                        }
                    }
                }
                else if ((((int)_listObjectWrapper.List.Type & ListTypeServerList) == ListTypeServerList) &&
                        (((int)_listObjectWrapper.List.Type & ListTypeClientStaticList) == ListTypeClientStaticList))
                {
                    QuaneRa.Executor.ListObjectModel.ClientListModel clientList = (QuaneRa.Executor.ListObjectModel.ClientListModel)_listObjectWrapper.List.Model;
                    if (clientList != null)
                    {
                        this.OnInvertHierarchy(clientList.InvertedHierarchy);
                    }
                }

				// The list's calculated hierarchy gives the ascendants of every selected member,
				// so that those branches can be loaded during the row loop.
				if (_initiallyExpandToSelectedMembers && SelectedElements.Count > 0)
				{
					ascendantsArray = new string[SelectedElements.Count];
					for (int i = 0; i < SelectedElements.Count; i++)
					{
						ascendantsArray[i] = ((SelectedElement)SelectedElements[i]).UniqueName;
					}

                    IHierarchyBase tempHierarchy = GetHierarchy(_listObjectWrapper.List);
                    
                    if (tempHierarchy != null)
                    {
                        breakHierarchyAscendants = tempHierarchy.GetAscendants(ascendantsArray);
                    }
                }

                // Load
                try
                {
                    pMemberReader = _listObjectWrapper.List.Calculate(true);
                }
                catch (QuaneRa.Executor.ExceptionFormulaInList)
                {
                    if (pMemberReader != null)
                    {
                        pMemberReader.Close();
                    }

                    pMemberReader = null;
                    OnCalculationError();

                    _treeMembersDoc.RemoveAll();
                    parentNode.AddChild(Resources.Strings.ERROR_FORMULA_IN_LIST);
                }
                catch (System.Exception Ex)
                {
                    if (pMemberReader != null)
                    {
                        pMemberReader.Close();
                    }

                    pMemberReader = null;
                    OnCalculationError();

                    _treeMembersDoc.RemoveAll();
                    String errorMessage = Resources.Strings.ERROR_TEXT_LIST;
                    parentNode.AddChild(errorMessage);
                    parentNode.AddChild(Ex.Message);
                }
			}
			else if (_listObjectWrapper.Hierarchy != null ||
                     (_cube != null && _mdxStatement != ""))
			{
                // When the MDX text names a dimension, compared without case among measures and
                // then dimensions, the text is replaced by the dimension's default hierarchy
                // unique name or, without one, by its first hierarchy. A hierarchy with that name
                // then goes into the wrapper. Example: "[Time]" becomes "[Time].[Calendar]" when
                // that is the default. Any exception is swallowed, so the code falls through to
                // the query path below.
                if (_cube != null && _mdxStatement != "")
                {
                    try
                    {
                        for (int i = 0; i < 2; i++)
                        {
                            IDimensions dimensions = null;
                            if (i == 0)
                            {
                                dimensions = _cube.Measures;
                            }
                            else
                            {
                                dimensions = _cube.Dimensions;
                            }
                            foreach (IDimension dimension in dimensions)
                            {
                                if (string.Compare(dimension.UniqueName, _mdxStatement, true) == 0)
                                {
                                    // Find out the default hierarchy
                                    if (dimension.DefaultHierarchyUniqueName != null && 
                                        dimension.DefaultHierarchyUniqueName  != string.Empty)
                                    {
                                        _mdxStatement = dimension.DefaultHierarchyUniqueName;
                                    }
                                    else
                                    {
                                        _mdxStatement = dimension.Hierarchies[0].UniqueName;
                                    }
                                }                                
                                foreach (IHierarchy hierarchy in dimension.Hierarchies)
                                {
                                    if (string.Compare(hierarchy.UniqueName, _mdxStatement, true) == 0)
                                    {
                                        _listObjectWrapper.Hierarchy = hierarchy;
                                        break;
                                    }
                                }
                                // Stops at the first dimension that produced a hierarchy; the
                                // outer loop over measures and dimensions still runs its second
                                // pass.
                                if (_listObjectWrapper.Hierarchy != null)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                }
				// With no hierarchy found here, _cube is set and the MDX text is non-empty, as the
				// enclosing condition requires, so the text is run as a set expression against the
				// cube.
				if (_listObjectWrapper.Hierarchy == null)
				{
					try
					{
                        IDatabaseAlias databaseAlias = _cube.Parent;
                        EltaNor.DatabaseObjectModel.Olap.IOlapDatabase olapDatabase = ((IServiceProvider)databaseAlias).GetService(typeof(EltaNor.DatabaseObjectModel.IDatabase)) as EltaNor.DatabaseObjectModel.Olap.IOlapDatabase;

                        if (_initiallyExpandToSelectedMembers && SelectedElements.Count > 0)
						{
							// A one-member query for the first selected member, used only to learn
							// its dimension and hierarchy. Example: "select {[Geo].[DE]} dimension
							// properties DIMENSION_UNIQUE_NAME, HIERARCHY_UNIQUE_NAME on columns
							// from [Sales]".
							string mdxQuery = "select ";
                            mdxQuery += '{';
                            mdxQuery += ((SelectedElement)SelectedElements[0]).UniqueName;
                            mdxQuery += '}';
                            mdxQuery += " dimension properties DIMENSION_UNIQUE_NAME, HIERARCHY_UNIQUE_NAME on columns from [" + _cube.UniqueName + "]";
                            // OLE DB: replace "allmembers" by "members"
                            if (olapDatabase.Descriptor.Provider == DatabaseInterfaces.ProviderType.OleDb)
                            {
                                // Replaces each "allmembers", found without regard to case, by
                                // "members": the 10 characters are removed and "members" is
                                // inserted at the same place. The next search starts at that index
                                // and so cannot match the inserted text. Example:
                                // "[Geo].allmembers" becomes "[Geo].members".
                                int aliasAll = mdxQuery.IndexOf("allmembers", 0, StringComparison.InvariantCultureIgnoreCase);
                                while (aliasAll >= 0)
                                {
                                    mdxQuery = mdxQuery.Remove(aliasAll, 10);
                                    mdxQuery = mdxQuery.Insert(aliasAll, "members");
                                    aliasAll = mdxQuery.IndexOf("allmembers", aliasAll, StringComparison.InvariantCultureIgnoreCase);
                                }
                            }
							System.Data.DataTable ardUserValues = new System.Data.DataTable();
							ardUserValues.Columns.Add("DIMENSION_UNIQUE_NAME");
							ardUserValues.Columns.Add("HIERARCHY_UNIQUE_NAME");
							EltaNor.DatabaseObjectModel.Olap.CalcProperties calcProperties = new EltaNor.DatabaseObjectModel.Olap.CalcProperties(databaseAlias.UniqueName, _cube.UniqueName, false, true, ardUserValues);
                            pMemberReader = olapDatabase.ExecuteQuery(mdxQuery, calcProperties);
                            if (pMemberReader != null)
							{
								// Only the first row's dimension and hierarchy properties are read
								// before the reader is closed.
								pMemberReader.Read();
                                string dimension = pMemberReader.DIMENSION_PROPERTY("DIMENSION_UNIQUE_NAME");
								string hierarchy = pMemberReader.DIMENSION_PROPERTY("HIERARCHY_UNIQUE_NAME");
								pMemberReader.Close();
								pMemberReader = null;
                                IDimension theDimension = null;
                                IHierarchy theHierarchy = null;
                                foreach (IDimension dim in _cube.Measures)
                                {
                                    // Unlike the lookup above, these comparisons are
                                    // case-sensitive.
                                    if (string.Compare(dim.UniqueName, dimension) == 0)
                                    {
                                        theDimension = dim;
                                        break;
                                    }
                                }
                                if (theDimension == null)
                                {
                                    foreach (IDimension dim in _cube.Dimensions)
                                    {
                                        if (string.Compare(dim.UniqueName, dimension) == 0)
                                        {
                                            theDimension = dim;
                                            break;
                                        }
                                    }
                                }
                                if (theDimension != null)
                                {
                                    foreach (IHierarchy hier in theDimension.Hierarchies)
                                    {
                                        if (string.Compare(hier.UniqueName, hierarchy) == 0)
                                        {
                                            theHierarchy = hier;
                                            break;
                                        }
                                    }
                                }
                                // Ascendants of all selected members are taken from the hierarchy
                                // of the first one; members from other hierarchies are asked there
                                // as well.
                                if (theHierarchy != null)
								{
									ascendantsArray = new string[SelectedElements.Count];
									for (int i = 0; i < SelectedElements.Count; i++)
									{
										ascendantsArray[i] = ((SelectedElement)SelectedElements[i]).UniqueName;
									}

									breakHierarchyAscendants = theHierarchy.GetAscendants(ascendantsArray);
								}
							}
						}
                        
                        string mdxStatementQuery = "select ";
                        // Braces are added unless the text already starts with '{'. Example:
                        // "[Geo].[DE].Children" becomes "select {[Geo].[DE].Children} dimension
                        // properties member_type, CHILDREN_CARDINALITY on columns from [Sales]".
                        if (_mdxStatement[0] != '{')
                        {
                            mdxStatementQuery += '{';
                            mdxStatementQuery += _mdxStatement;
                            mdxStatementQuery += '}';
                        }
                        else
                        {
                            mdxStatementQuery += _mdxStatement;
                        }
                        mdxStatementQuery += " dimension properties member_type, CHILDREN_CARDINALITY on columns from [" + _cube.UniqueName + "]";
                        // OLE DB: replace "allmembers" by "members"
                        if (olapDatabase.Descriptor.Provider == DatabaseInterfaces.ProviderType.OleDb)
                        {
                            int aliasAll = mdxStatementQuery.IndexOf("allmembers", 0, StringComparison.InvariantCultureIgnoreCase);
                            while (aliasAll >= 0)
                            {
                                mdxStatementQuery = mdxStatementQuery.Remove(aliasAll, 10);
                                mdxStatementQuery = mdxStatementQuery.Insert(aliasAll, "members");
                                aliasAll = mdxStatementQuery.IndexOf("allmembers", aliasAll, StringComparison.InvariantCultureIgnoreCase);
                            }
                        }

                        pMemberReader = olapDatabase.ExecuteQuery(mdxStatementQuery);
					}
                    catch (System.Exception Ex)
                    {
                        if (pMemberReader != null)
                        {
                            pMemberReader.Close();
                        }

                        pMemberReader = null;
                        OnCalculationError();

                        _treeMembersDoc.RemoveAll();
                        _treeMembersDoc.Update = true;
                        String errorMessage = Resources.Strings.ERROR_TEXT_MDX;
                        parentNode.AddChild(errorMessage);
                        parentNode.AddChild(Ex.Message);
                    }
				
				}
				else
                {
					try
                    {
                        // Root members of the hierarchy come from GetMembersFromParent with a null
                        // parent.
                        if (_initiallyExpandToSelectedMembers && SelectedElements.Count > 0)
						{
							ascendantsArray = new string[SelectedElements.Count];
							for (int i = 0; i < SelectedElements.Count; i++)
							{
								ascendantsArray[i] = ((SelectedElement)SelectedElements[i]).UniqueName;
							}

							breakHierarchyAscendants = _listObjectWrapper.Hierarchy.GetAscendants(ascendantsArray);
						}
                        bool isStringHierarchy = false;
                        if (_listObjectWrapper.Hierarchy is IStringHierarchy)
                            isStringHierarchy = true;
						if (isStringHierarchy)
                        {
						    pMemberReader = (_listObjectWrapper.Hierarchy as IStringHierarchy).GetMembersFromParent(null, true);
                        }
                        else
                        {
							pMemberReader = (_listObjectWrapper.Hierarchy as IHierarchy).GetMembersFromParent(null, true, true);
                        }
                    }
					catch (System.Exception Ex)
                    {
                        if (pMemberReader != null)
                        {
                            pMemberReader.Close();
                        }

                        pMemberReader = null;
                        OnCalculationError();

                        _treeMembersDoc.RemoveAll();
                        String errorMessage = Resources.Strings.ERROR_TEXT_HIERARCHY;
                        parentNode.AddChild(errorMessage);
                        parentNode.AddChild(Ex.Message);
                    }
				}
			}
            // if nothing found
            else
            {
                // Without any source the tree is emptied and the stored selection is left
                // untouched, since the pruning below is not reached.
                _singleSelectedNode = null;
                _treeMembersDoc.RemoveAll();

                return;
            }

			// Load all rows
			if (pMemberReader != null)
			{
                try
                {
                    // Cleared before reading so that only names met in this load, including those
                    // met in branches loaded by LoadChildrenMembers, protect their selections.
                    _reallySelectedItems.Clear();

                    _treeMembersDoc.RemoveAll();
				    _singleSelectedNode = null;
					ITreeNode node = parentNode;
					bool flagHasChildren = false;
					int nodeLevel = 0;

					ascendantsArray = new string[SelectedElements.Count];
					for (int i = 0; i < SelectedElements.Count; i++)
					{
						ascendantsArray[i] = ((SelectedElement)SelectedElements[i]).UniqueName;
					}
					while (pMemberReader.Read())
                    {
						if (pMemberReader.MEMBER_UNIQUE_NAME == null)
						{
							continue;
						}

						// A node can be opened only when the list is hierarchized, the hierarchy
						// is not broken and the member has children. For example, cardinality 3
						// gives a parent node, but with breakHierarchy set the same row becomes a
						// leaf.
						flagHasChildren = isHierarchized && !breakHierarchy && pMemberReader.CHILDREN_CARDINALITY > 0;

						// Flat display puts every row at level 0 whatever its LEVEL_NUMBER.
						nodeLevel = isHierarchized ? pMemberReader.LEVEL_NUMBER : 0;

                        node = FillTreeMemeber(pMemberReader, parentNode, flagHasChildren, nodeLevel);

                        if (pMemberReader.MEMBER_TYPE == MemberType.Formula)
                        {
                            node.StandardIcon = 142;
                            node.OpenedIcon = 142;
                            node.OpenedHighlightIcon = 142;
                            node.HighlightIcon = 142;
                        }
                        else
                        {
                            node.StandardIcon = 192;
                            node.OpenedIcon = 192;
                            node.OpenedHighlightIcon = 192;
                            node.HighlightIcon = 192;
                        }

                        if (_showCheckBoxes)
						{
							node.HasCheckBox = true;

							// The first selected member found becomes the control's selected and
							// active node; in single mode each match replaces _singleSelectedNode.
							if (IsSelected(pMemberReader.MEMBER_UNIQUE_NAME, pMemberReader.MEMBER_CAPTION))
							{
								_selectedNodes++;

								if (_selectedNodes == 1)
								{
									_treeMembersDoc.SelectNode(node.ID);
									node.Active = true;
								}

                                node.CheckState = CheckboxState.Checked;

								if (!_multipleSelection)
								{
									_singleSelectedNode = node;
								}
								_reallySelectedItems.Add(pMemberReader.MEMBER_UNIQUE_NAME);
							}
							else
							{
                                node.CheckState = CheckboxState.Unchecked;
							}
						}
						else if (IsSelected(pMemberReader.MEMBER_UNIQUE_NAME, pMemberReader.MEMBER_CAPTION))
						{
							_treeMembersDoc.SelectNode(node.ID);
                            node.Selected = true;

							_selectedNodes++;

							if (_selectedNodes == 1)
							{
                                node.Active = true;
							}

							if (!_multipleSelection)
							{
								_singleSelectedNode = node;
							}
							_reallySelectedItems.Add(pMemberReader.MEMBER_UNIQUE_NAME);
						}

						// Branches that lead to a selected member are filled at once; this is
						// skipped for flat or broken hierarchies, where rows cannot have children.
						if (isHierarchized && !breakHierarchy && _initiallyExpandToSelectedMembers && 
                            breakHierarchyAscendants != null && 
                            !breakHierarchyAscendants.IsEmpty && 
                            breakHierarchyAscendants.Contains(pMemberReader.MEMBER_UNIQUE_NAME))
						{
							LoadChildrenMembers(node, breakHierarchyAscendants, true);
						}
					}
				}
				finally
                {
					if (pMemberReader != null)
					{
						pMemberReader.Close();
						pMemberReader = null;
					}
                }
               	// Drops each stored selection whose unique name was not met in this load, so a
               	// selection below a branch that was never loaded is dropped as well. The i-- after
               	// each removal keeps the index on the next entry. Example: stored [A, B, C] with
               	// [A, C] met removes B at index 1, goes back to 0, and then checks C at index 1.
               	for (int i = 0; i < _selectedElements.Count; i++)
               	{
                   	if (FindHelper(_reallySelectedItems, (_selectedElements[i] as SelectedElement).UniqueName) == -1)
                   	{
                       	_selectedElements.Remove(_selectedElements[i]);
                       	i--;
                   	}
               	}
                _reallySelectedItems.Clear();
            }
        }
        /// <summary>
        /// Linear search with ordinal string equality, returning the index or -1.
        /// </summary>
        private int FindHelper(List<String> list, String item)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (item == list[i])
                {
                    return i;
                }
            }
            return -1;
        }
		/// <summary>
		/// Sets breakHierarchy to true when any custom-MDX sort criterion, after formula evaluation
		/// or as a constant caption, contains "basc" or "bdesc" once trimmed and lowered; these are
		/// the MDX Order flags that sort without keeping the hierarchy. Example: "Order(...,
		/// BDESC)" sets it to true. The check is a plain substring test.
		/// </summary>
		private void GetBreakHierarchyFromCustomMDX(QuaneRa.Executor.ListObjectModel.Sorting sort, out bool breakHierarchy)
		{
			foreach(QuaneRa.Executor.ListObjectModel.Criteria criteria in sort.Criterias)
			{
				if(criteria.SortBy == QuaneRa.Executor.ListObjectModel.SortBy.CustomMDX)
				{
					if(criteria.CustomMDX != null && !string.IsNullOrEmpty(criteria.CustomMDX.Caption))
					{
						string caption = null;
						if(criteria.CustomMDX.Type == QuaneRa.Executor.ListObjectModel.ValueType.Formula)
						{
							caption = _applicationContext.FormulaEvaluator.Calculate(criteria.CustomMDX.FormulaUName, _listObjectWrapper.List.ContextObject);
						}
						else if(criteria.CustomMDX.Type == QuaneRa.Executor.ListObjectModel.ValueType.Constant)
						{
							caption = criteria.CustomMDX.Caption;
						}
						
						if(caption != null)
						{
							caption = caption.Trim().ToLower();
						}
						
						if(!String.IsNullOrEmpty(caption))
						{
							if(caption.Contains("basc") || caption.Contains("bdesc"))
							{
								breakHierarchy = true;
								return;
							}
						}
					}
				}
			}
			
			breakHierarchy = false;
		}
		
		/// <summary>
		/// Adds one leaf per common object store of the application context, with its name as both
		/// text and user data, so ShowUniqueNames changes nothing here. Sorting is off while adding
		/// and ascending afterwards.
		/// </summary>
		private void LoadServers(ITreeNode parentNode)
		{
			_treeMembersDoc.SortingOrder = QuaneRaControls.SortOrder.None;

            foreach (ICommonObjectStore commonObjectStore in _applicationContext.CommonObjectStores)
			{
				ITreeNode node;

				if (ShowUniqueNames)
				{
                    node = parentNode.AddChild(commonObjectStore.Name, false, parentNode.Level + 1, commonObjectStore.Name);
				}
				else
				{
                    node = parentNode.AddChild(commonObjectStore.Name, false, parentNode.Level + 1, commonObjectStore.Name);
				}

				node.StandardIcon = 82;
				node.OpenedIcon = 82;
				node.OpenedHighlightIcon = 82;
				node.HighlightIcon = 82;

				PostAddNode(node);
			}

			_treeMembersDoc.SortingOrder = QuaneRaControls.SortOrder.Ascending;
		}

		/// <summary>
		/// With a wrapper hierarchy, properties are merged by unique name across all levels into
		/// one node each. New display names are inserted at the front, so names seen on later
		/// levels come first: "Name" on level 1 and "Label" on level 2 give "Label, Name". When two
		/// properties share a caption, " (uniqueName)" is added after the last name, giving "Label,
		/// Name ([P])". Without a hierarchy, the properties of Level are added one node each.
		/// </summary>
		private void LoadProperties(ITreeNode parentNode)
		{
			IHierarchy hierarchy = _listObjectWrapper.Hierarchy as IHierarchy;
            
			if (hierarchy != null)
			{
				bool foundLevel;
				ITreeNode node;
				int levelCounter;
                PropertyInformation pi;

				foreach (ILevel level in hierarchy.Levels)
				{
					foreach (IMemberProperty memberProperty in level.MemberProperties)
					{
						// GetNodeOfUniqueName expects every root node to hold a
						// PropertyInformation, which holds here because this method adds only such
						// nodes.
						node = GetNodeOfUniqueName(memberProperty.UniqueName);

                        if (node != null)
                        {
							foundLevel = false;
                            pi = (PropertyInformation)node.UserData;

							foreach (String storedCaption in pi.PropertyCaptions)
							{
								if (storedCaption == memberProperty.DisplayName)
								{
									foundLevel = true;
									break;
								}
							}

							if (!foundLevel)
							{
                                pi.PropertyCaptions.Insert(0, memberProperty.DisplayName);
							}
						}
                        else
						{
							pi = new PropertyInformation();
                            pi.PropertyUniqueName = memberProperty.UniqueName;
                            pi.PropertyCaptions.Insert(0, memberProperty.DisplayName);

							if (ShowUniqueNames)
							{
								node = parentNode.AddChild(memberProperty.UniqueName, false, parentNode.Level + 1, pi);
							}
							else
							{
								node = parentNode.AddChild(memberProperty.DisplayName, false, parentNode.Level + 1, pi);
							}						
							
							node.StandardIcon = 71;
							node.OpenedIcon = 71;
							node.OpenedHighlightIcon = 71;
							node.HighlightIcon = 71;

							PostAddNode(node);
						}
					}
				}
                // MarkPropertiesWithSameCaption flags the other property that shares a caption,
                // and its return value flags this one, so both sides of a clash show their unique
                // names.
                foreach (ITreeNode propertyNode in parentNode.GetChilds(true))
                {
                    pi = (PropertyInformation)propertyNode.UserData;
    				foreach (String storedCaption in pi.PropertyCaptions)
    				{
					    if (MarkPropertiesWithSameCaption(pi.PropertyUniqueName, storedCaption))
                        {
                            pi.AddUniqueName = true;
                        }
				    }
                }
                foreach (ITreeNode propertyNode in parentNode.GetChilds(true))
                {
					pi = (PropertyInformation)propertyNode.UserData;
					String captionPlus = "";

					levelCounter = 0;
					while (levelCounter < pi.PropertyCaptions.Count)
					{
						captionPlus += (string)pi.PropertyCaptions[levelCounter];
						levelCounter++;

						if (levelCounter < pi.PropertyCaptions.Count)
						{
							captionPlus += ", ";
						}
						else if (pi.AddUniqueName)
						{
							captionPlus += " (";
							captionPlus += pi.PropertyUniqueName;
							captionPlus += ")";
						}
					}

					pi.PropertyCaptionPickBrowser = captionPlus;

					// With ShowUniqueNames on, Text stays the unique name; ToggleText later shows
					// PropertyCaptionPickBrowser when the flag is turned off.
					if (!ShowUniqueNames)
					{
						propertyNode.Text = captionPlus;
					}
				}
			}
            else if (_level != null)
			{
                // Clearing the wrapper hierarchy keeps later loads on the level path.
                _listObjectWrapper.Hierarchy = null;
                PropertyInformation pi;
                ITreeNode node;
                
                foreach (IMemberProperty memberProperty in _level.MemberProperties)
				{
                    pi = new PropertyInformation();
                    pi.PropertyUniqueName = memberProperty.UniqueName;
                    pi.PropertyCaptions.Insert(0, memberProperty.DisplayName);

					if (ShowUniqueNames)
					{
                        node = parentNode.AddChild(memberProperty.UniqueName, false, 0, pi);
					}
					else
					{
                        node = parentNode.AddChild(memberProperty.DisplayName, false, 0, pi);
					}
					
					node.StandardIcon = 71;
					node.OpenedIcon = 71;
					node.OpenedHighlightIcon = 71;
					node.HighlightIcon = 71;

					PostAddNode(node);
				}
			}

			_treeMembersDoc.SortingOrder = QuaneRaControls.SortOrder.None;
		}

        /// <summary>
        /// Uses the list's unique name as both text and user data in either display mode, and nests
        /// each list one level below its parent.
        /// </summary>
        private void LoadLists(ITreeNode parentNode, ILists lists)
		{
             ITreeNode node;
			
			foreach (Torvodex.Olap.ObjectModel.IList list in lists)
			{
				if (ShowUniqueNames)
				{
					node = parentNode.AddChild(list.UniqueName, false, parentNode.Level + 1, list.UniqueName);
				}
				else
				{
					node = parentNode.AddChild(list.UniqueName, false, parentNode.Level + 1, list.UniqueName);
				}

				node.StandardIcon = 188;
				node.OpenedIcon = 188;
				node.OpenedHighlightIcon = 188;
				node.HighlightIcon = 188;

				PostAddNode(node);
			}
		}

		/// <summary>
		/// Lists the levels of the Hierarchy property when it is an IHierarchy. Level numbers 0 to
		/// 5 each get their own icon, and deeper levels share one.
		/// </summary>
		private void LoadLevels(ITreeNode parentNode)
		{
			if (Hierarchy != null)
			{
				IHierarchy hierarchy = Hierarchy as IHierarchy;

				if (hierarchy != null)
				{
					ITreeNode node;

					foreach (ILevel level in hierarchy.Levels)
					{
						if (ShowUniqueNames)
						{
							node = parentNode.AddChild(level.UniqueName, false, parentNode.Level + 1, level.DisplayName);
						}
						else
						{
							node = parentNode.AddChild(level.DisplayName, false, parentNode.Level + 1, level.UniqueName);
						}
						switch (level.Number)
						{
							case 0:
								node.StandardIcon = 363;
								node.OpenedIcon = 363;
								node.OpenedHighlightIcon = 363;
								node.HighlightIcon = 363;
								break;
							case 1:
								node.StandardIcon = 364;
								node.OpenedIcon = 364;
								node.OpenedHighlightIcon = 364;
								node.HighlightIcon = 364;
								break;
							case 2:
								node.StandardIcon = 365;
								node.OpenedIcon = 365;
								node.OpenedHighlightIcon = 365;
								node.HighlightIcon = 365;
								break;
							case 3:
								node.StandardIcon = 366;
								node.OpenedIcon = 366;
								node.OpenedHighlightIcon = 366;
								node.HighlightIcon = 366;
								break;
							case 4:
								node.StandardIcon = 367;
								node.OpenedIcon = 367;
								node.OpenedHighlightIcon = 367;
								node.HighlightIcon = 367;
								break;
							case 5:
								node.StandardIcon = 368;
								node.OpenedIcon = 368;
								node.OpenedHighlightIcon = 368;
								node.HighlightIcon = 368;
								break;
							default:
								node.StandardIcon = 187;
								node.OpenedIcon = 187;
								node.OpenedHighlightIcon = 187;
								node.HighlightIcon = 187;
								break;
						}

						PostAddNode(node);
					}
				}
			}
		}

		private void LoadHierarchies(IHierarchies hierarchyCollection, ITreeNode parentNode)
		{
			if (hierarchyCollection != null)
			{
				ITreeNode node;

				foreach (IHierarchy hierarchy in hierarchyCollection)
				{
					if (ShowUniqueNames)
					{
						node = parentNode.AddChild(hierarchy.UniqueName, false, parentNode.Level + 1, hierarchy.DisplayName);
					}
					else
					{
						node = parentNode.AddChild(hierarchy.DisplayName, false, parentNode.Level + 1, hierarchy.UniqueName);
					}

					node.StandardIcon = 175;
					node.OpenedIcon = 175;
					node.OpenedHighlightIcon = 175;
					node.HighlightIcon = 175;

					PostAddNode(node);
				}
			}
		}

		/// <summary>
		/// Adds measure dimensions first, then regular dimensions. Checkboxes appear for PickSlices
		/// but not for PickDimension. A dimension without hierarchies is added to the forbidden
		/// list before PostAddNode, so that call disables its node. For slices, display folders and
		/// hierarchies are nested under each dimension so that a single hierarchy can be picked.
		/// </summary>
		private void LoadDimensions(ITreeNode parentNode)
		{
			if (_cube != null)
			{
				bool hasCheckBox = false;
				if (_type != BrowserType.PickDimension)
				{
					hasCheckBox = true;
				}
				ITreeNode node;

				foreach (IDimension dimension in _cube.Measures)
				{
					if (ShowUniqueNames)
					{
						node = parentNode.AddChild(dimension.UniqueName, hasCheckBox, parentNode.Level + 1, dimension.DisplayName);
					}
					else
					{
						node = parentNode.AddChild(dimension.DisplayName, hasCheckBox, parentNode.Level + 1, dimension.UniqueName);
					}

					node.StandardIcon = 191;
					node.OpenedIcon = 191;
					node.OpenedHighlightIcon = 191;
					node.HighlightIcon = 191;

					if (dimension.Hierarchies.Count == 0)
					{
						if (_forbiddenElements == null)
						{
							_forbiddenElements = new ArrayList();
						}
						_forbiddenElements.Add(new SelectedElement(dimension.DisplayName, dimension.UniqueName));
					}

					PostAddNode(node);                    

					if (_type != BrowserType.PickDimension)
					{
						if (dimension.RootHierarchyFolder != null)
						{
							LoadDisplayFolders(dimension.RootHierarchyFolder.Folders, node);
						}
						if (dimension.RootHierarchyFolder != null && dimension.RootHierarchyFolder.Hierarchies != null)
						{
							LoadHierarchies(dimension.RootHierarchyFolder.Hierarchies, node);
						}                        
					}
				}

				foreach (IDimension dimension in _cube.Dimensions)
				{
					if (ShowUniqueNames)
					{
						node = parentNode.AddChild(dimension.UniqueName, hasCheckBox, parentNode.Level + 1, dimension.DisplayName);
					}
					else
					{
						node = parentNode.AddChild(dimension.DisplayName, hasCheckBox, parentNode.Level + 1, dimension.UniqueName);
					}

					node.StandardIcon = 31;
					node.OpenedIcon = 31;
					node.OpenedHighlightIcon = 31;
					node.HighlightIcon = 31;

					if (dimension.Hierarchies.Count == 0)
					{
						if (_forbiddenElements == null)
						{
							_forbiddenElements = new ArrayList();
						}
						_forbiddenElements.Add(new SelectedElement(dimension.DisplayName, dimension.UniqueName));
					}

					PostAddNode(node);

					if (_type != BrowserType.PickDimension)
					{
						if (dimension.RootHierarchyFolder != null)
						{
							LoadDisplayFolders(dimension.RootHierarchyFolder.Folders, node);
						}
						if (dimension.RootHierarchyFolder != null && dimension.RootHierarchyFolder.Hierarchies != null)
						{
							LoadHierarchies(dimension.RootHierarchyFolder.Hierarchies, node);
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds display folders recursively, each with its subfolders and hierarchies under it.
		/// Folder nodes keep their display name in both text and user data, get no checkbox and
		/// skip PostAddNode, so they are never marked selected or forbidden.
		/// </summary>
		private void LoadDisplayFolders(IHierarchyFolders displayFoldersCollection, ITreeNode parentNode)
		{
			if (displayFoldersCollection != null)
			{
				ITreeNode node;

				foreach (IHierarchyFolder displayFolder in displayFoldersCollection)
				{
					if (ShowUniqueNames)
					{
						node = parentNode.AddChild(displayFolder.DisplayName, true, parentNode.Level + 1, displayFolder.DisplayName);
					}
					else
					{
						node = parentNode.AddChild(displayFolder.DisplayName, true, parentNode.Level + 1, displayFolder.DisplayName);
					}

					if (displayFolder.Folders != null)
					{
						LoadDisplayFolders(displayFolder.Folders, node);
					}
					if (displayFolder.Hierarchies != null)
					{
						LoadHierarchies(displayFolder.Hierarchies, node);
					}

					node.StandardIcon = 43;
					node.OpenedIcon = 43;
					node.OpenedHighlightIcon = 43;
					node.HighlightIcon = 43;
					node.HasCheckBox = false;
				}
			}
		}

		/// <summary>
		/// With a project, it adds one node per OLAP database alias that passes the alias-type and
		/// driver filters, and sorting is set to None afterwards. Without a project, and for other
		/// types than PickDatabase, the children of the DatabaseAlias property go straight under
		/// the root.
		/// </summary>
		private void LoadDatabases(ITreeNode parentNode)
		{
			if (_project != null)
			{
                IOlapSubSystem olapSubSystem = (IOlapSubSystem)_project.SubSystems[SubSystemType.Olap];
                
                if (olapSubSystem == null)
                {
                    return;
                }
    			foreach (IDatabaseAlias databaseAlias in olapSubSystem.DatabaseAliases)
				{
					// Check whether the database need to be added to the treeview

                    if ((_databaseAliasType == (DatabaseAliasType)(-1) || databaseAlias.Type == _databaseAliasType) &&
                        (_driverType == (ProviderDriver)(-1) || databaseAlias.Driver == _driverType)
						)
					{
						LoadDatabases(parentNode, databaseAlias);
					}
				}

				_treeMembersDoc.SortingOrder = QuaneRaControls.SortOrder.None;
			}
			else if (_type != BrowserType.PickDatabase)
			{
				if (_databaseAlias != null)
				{
					if (_databaseAlias.Type == DatabaseAliasType.DataLink)
					{
						LoadLists(parentNode, ((IDataLinkDatabaseAlias)_databaseAlias).Lists);
					}
					else if (_databaseAlias.Type == DatabaseAliasType.ExportService)
					{
						LoadExportServiceGroups(parentNode, ((IBISDatabaseAlias)_databaseAlias).Groups);
					}
					else
					{
						LoadCubes(parentNode, _databaseAlias);
					}
				}
			}
		}

		/// <summary>
		/// Adds one alias node when the alias passes the type, driver and OnlyAleaDatabases
		/// filters. PickDatabase nodes have no checkbox. A connected alias gets its lists, export
		/// groups or cubes loaded now; an alias that is not connected gets another icon and is left
		/// for LoadChildren.
		/// </summary>
		private void LoadDatabases(ITreeNode parentNode, IDatabaseAlias alias)
		{
			if (alias != null)
			{
				// Check for the database type to be added to the treeview
                if ((_databaseAliasType != (DatabaseAliasType)(-1) && alias.Type != _databaseAliasType) ||
                    (_driverType != (ProviderDriver)(-1) && alias.Driver != _driverType))
				{
					return;
				}

				if (_onlyAleaDatabases && alias.Provider.Type != DatabaseAliasType.Alea )
				{
					return;
				}

				bool hasCheckBox = _type == BrowserType.PickDatabase ? false : true;
				ITreeNode node;

				if (ShowUniqueNames)
				{
					node = parentNode.AddChild(alias.UniqueName, hasCheckBox, parentNode.Level + 1, alias.UniqueName);
				}
				else
				{
					node = parentNode.AddChild(alias.UniqueName, hasCheckBox, parentNode.Level + 1, alias.UniqueName);
				}
				if (!alias.Connected)
				{
					node.StandardIcon = 261; 
					node.OpenedIcon = 261;
					node.OpenedHighlightIcon = 261;
					node.HighlightIcon = 261;
				}
				else
				{
					node.StandardIcon = 10;
					node.OpenedIcon = 10;
					node.OpenedHighlightIcon = 10;
					node.HighlightIcon = 10;
				}

				PostAddNode(node);

				if (_type != BrowserType.PickDatabase && alias.Connected)
				{
					if (alias.Type == DatabaseAliasType.DataLink)
					{
						LoadLists(node, ((IDataLinkDatabaseAlias)alias).Lists);
					}
					else if (alias.Type == DatabaseAliasType.ExportService)
					{
						LoadExportServiceGroups(node, ((IBISDatabaseAlias)alias).Groups);
					}
					else
					{
						LoadCubes(node, alias);
					}
				}
			}
		}

		/// <summary>
		/// Lists calculations of the wrapper hierarchy, or else of every hierarchy of the Dimension
		/// property, using the unique name as both text and user data.
		/// </summary>
		private void LoadCalculations(ITreeNode parentNode)
		{
            IHierarchy hierarchy = _listObjectWrapper.Hierarchy as IHierarchy;
			ITreeNode node;

			if (hierarchy != null)
			{
				foreach (ICalculation calculation in hierarchy.Calculations)
				{
					if (ShowUniqueNames)
					{
						node = parentNode.AddChild(calculation.UniqueName, false, parentNode.Level + 1, calculation.UniqueName);
					}
					else
					{
						node = parentNode.AddChild(calculation.UniqueName, false, parentNode.Level + 1, calculation.UniqueName);
					}

					node.StandardIcon = 142;
					node.OpenedIcon = 142;
					node.OpenedHighlightIcon = 142;
					node.HighlightIcon = 142;

					PostAddNode(node);
				}
			}
			else if (_dimension != null)
			{
				foreach (IHierarchy iHierarchy in _dimension.Hierarchies)
				{
					foreach (ICalculation calculation in iHierarchy.Calculations)
					{

						if (ShowUniqueNames)
						{
							node = parentNode.AddChild(calculation.UniqueName, false, parentNode.Level + 1, calculation.UniqueName);
						}
						else
						{
							node = parentNode.AddChild(calculation.UniqueName, false, parentNode.Level + 1, calculation.UniqueName);
						}

						node.StandardIcon = 142;
						node.OpenedIcon = 142;
						node.OpenedHighlightIcon = 142;
						node.HighlightIcon = 142;

						PostAddNode(node);
					}
				}
			}
		}

		/// <summary>
		/// Only aliases that implement IOlapDatabaseAlias and have a cube collection add anything;
		/// every other alias adds nothing.
		/// </summary>
		private void LoadCubes(ITreeNode parentNode, IDatabaseAlias databaseAlias)
		{
			if (databaseAlias != null)
			{
				IOlapDatabaseAlias olapDatabaseAlias = databaseAlias as IOlapDatabaseAlias;

				if ((olapDatabaseAlias != null) && (olapDatabaseAlias.Cubes != null))
				{
					ITreeNode node;

					foreach (ICube cube in olapDatabaseAlias.Cubes)
					{
						if (ShowUniqueNames)
						{
							node = parentNode.AddChild(cube.UniqueName, false, parentNode.Level + 1, cube.DisplayName);
						}
						else
						{
							node = parentNode.AddChild(cube.DisplayName, false, parentNode.Level + 1, cube.UniqueName);
						}
						node.StandardIcon = 22;
						node.OpenedIcon = 22;
						node.OpenedHighlightIcon = 22;
						node.HighlightIcon = 22;

						PostAddNode(node);
					}
				}
			}
		}

		/// <summary>
		/// Adds the groups recursively; each group node gets its subgroups, then its export
		/// services, and each service gets its lists loaded at once.
		/// </summary>
		private void LoadExportServiceGroups(ITreeNode parentNode, IExportServiceGroups exportServiceGroups)
		{
			if (exportServiceGroups == null)
			{
				return;
			}

			foreach (IExportServiceGroup group in exportServiceGroups)
			{
				ITreeNode node;

				if (ShowUniqueNames)
				{
					node = parentNode.AddChild(group.UniqueName, true, parentNode.Level + 1, group.DisplayName);
				}
				else
				{
					node = parentNode.AddChild(group.DisplayName, true, parentNode.Level + 1, group.UniqueName);
				}						

				node.StandardIcon = 329;
				node.OpenedIcon = 329;
				node.OpenedHighlightIcon = 329;
				node.HighlightIcon = 329;

				LoadExportServiceGroups(node, group.Groups);
				LoadExportServices(node, group.Services);
			}
		}

		private void LoadExportServices(ITreeNode parentNode, IExportServices exportServices)
		{
			if (exportServices == null)
			{
				return;
			}

			foreach (IExportService exportService in exportServices)
			{
				ITreeNode node;

				if (ShowUniqueNames)
				{
					node = parentNode.AddChild(exportService.UniqueName, exportService.Lists.Count > 0, parentNode.Level + 1, exportService.DisplayName);
				}
				else
				{
					node = parentNode.AddChild(exportService.DisplayName, exportService.Lists.Count > 0, parentNode.Level + 1, exportService.UniqueName);
				}						

				node.StandardIcon = 328;
				node.OpenedIcon = 328;
				node.OpenedHighlightIcon = 328;
				node.HighlightIcon = 328;

				LoadLists(node, exportService.Lists);
			}
		}

		/// <summary>
		/// Report sources are tried in a fixed order: Folder, then ReportCatalog, Project,
		/// CommonObjectStore, and finally all stores of the application context. Only the Folder
		/// path adds reports directly. Every other path adds containers only when ShowSubFolders is
		/// on and adds nothing otherwise. With InitiallyExpandToSelectedMembers, the selected
		/// reports are then looked for, first among the loaded nodes and then one level into
		/// unloaded parents.
		/// </summary>
		private void LoadAdHocReports(ITreeNode parentNode)
		{
            if (LoadAdHocReportsEvent != null)
            {
                LoadAdHocReportsEvent(this, new EventArgs());
            }

			if (_folder != null)
			{
				LoadFolder(_folder, _treeMembersDoc.RootNode);
			}
			else if (_reportCatalog != null)
			{
				if (showSubFolders)
				{
					foreach (IFolder folder in _reportCatalog.Folders.SortedByPosition)
					{
						ITreeNode node = _treeMembersDoc.RootNode.AddChild(folder.LocalizedName);
						node.IsParent = true;
						node.UserData = folder;
						int iStandardIcon = 41;
						int iOpenedIcon = 43;

						switch (folder.FolderType)
						{
							case FolderTypeEnum.MyFolder:
							case FolderTypeEnum.MyReportCatalogPool:
								iStandardIcon = 54;
								iOpenedIcon = 53;
								break;
							case FolderTypeEnum.ProPool:
								iStandardIcon = 100;
								iOpenedIcon = 99;
								break;
						}
						node.StandardIcon = iStandardIcon;
						node.HighlightIcon = iStandardIcon;
						node.OpenedIcon = iOpenedIcon;
						node.OpenedHighlightIcon = iOpenedIcon;
						node.HasCheckBox = false;
					}
				}

			}
			else if (_project != null)
			{
				if (showSubFolders)
				{
					IReportingSubSystem reportingSubSystem =
						(IReportingSubSystem)_project.SubSystems[SubSystemType.Reporting];

					foreach (IReportCatalog reportCatalog in reportingSubSystem.ReportCatalogs.SortedByName)
					{
						if (((_applicationContext.ApplicationInfo.Type == ApplicationType.PrismList) && (reportCatalog.Type == ReportCatalogType.Public))
							||
                            ((_applicationContext.ApplicationInfo.Type == ApplicationType.PrismAdHoc) && (reportCatalog.Type == ReportCatalogType.Private)))
						{
							ITreeNode node = _treeMembersDoc.RootNode.AddChild(reportCatalog.UniqueName);
							node.IsParent = true;
							node.UserData = reportCatalog;
							int iStandardIcon = 41;
							int iOpenedIcon = 43;
							if (_folder != null)
							{
								switch (_folder.FolderType)
								{
									case FolderTypeEnum.MyFolder:
									case FolderTypeEnum.MyReportCatalogPool:
										iStandardIcon = 54;
										iOpenedIcon = 53;
										break;
									case FolderTypeEnum.ProPool:
										iStandardIcon = 100;
										iOpenedIcon = 99;
										break;
								}
							}
							node.StandardIcon = iStandardIcon;
							node.HighlightIcon = iStandardIcon;
							node.OpenedIcon = iOpenedIcon;
							node.OpenedHighlightIcon = iOpenedIcon;
							node.HasCheckBox = false;
						}
					}
				}
			}
			else if (_commonObjectStore != null)
			{
				if (showSubFolders)
				{
					if (_commonObjectStore.Connected)
					{
						_treeMembersDoc.SortingOrder = QuaneRaControls.SortOrder.None;
						foreach (IProject project in _commonObjectStore.Projects)
						{
							ITreeNode node = _treeMembersDoc.RootNode.AddChild(project.UniqueName);
							node.IsParent = true;
							node.UserData = project;
							node.StandardIcon = 80;
							node.HighlightIcon = 80;
							node.OpenedIcon = 80;
							node.OpenedHighlightIcon = 80;
							node.HasCheckBox = false;
						}
						_treeMembersDoc.SortingOrder = QuaneRaControls.SortOrder.Ascending;
					}
				}
			}
			else
			{
				if (showSubFolders)
				{
					_treeMembersDoc.SortingOrder = QuaneRaControls.SortOrder.None;
					foreach (ICommonObjectStore commonObjectStore in _applicationContext.CommonObjectStores)
					{
						ITreeNode node = _treeMembersDoc.RootNode.AddChild(commonObjectStore.Name);
						node.IsParent = true;
						node.UserData = commonObjectStore;
						node.StandardIcon = 10;
						node.HighlightIcon = 10;
						node.OpenedIcon = 10;
						node.OpenedHighlightIcon = 10;
						node.HasCheckBox = false;
					}
					_treeMembersDoc.SortingOrder = QuaneRaControls.SortOrder.Ascending;
				}
			}

           // The first pass collapses each node reached, counts the selected ones, makes the first
           // of them the control's selected and active node when checkboxes are shown, and makes
           // every match visible.
           if (InitiallyExpandToSelectedMembers && _selectedElements != null && _selectedElements.Count > 0)
            {
                ITreeNode node = null;
                INodeCollection nodes = _treeMembersDoc.RootNode.GetChilds(false, 0, 0);
                if (nodes != null && nodes.Count > 0)
                {
                    node = (QuaneRaControls.ITreeNode)nodes[0];
                }
                while (node != null)
                {
                    node.CollapseChildren();
                    if (IsSelected(node))
                    {
                        _selectedNodes++;
                        if (_selectedNodes == 1 && ShowCheckBoxes)
                        {
                            _treeMembersDoc.SelectNode(node.ID);
                            node.Active = true;
                        }
                        _treeMembersDoc.EnsureNodeVisible(node.ID);
                    }
                    node = node.GetNextNode(false, false) as QuaneRaControls.ITreeNode;
                }
                // A second pass runs only when fewer stored selections were found than are stored;
                // it loads the children of unloaded parents and counts matches among them.
                if (_selectedElements.Count > _selectedNodes)
                {
                    nodes = _treeMembersDoc.RootNode.GetChilds(false, 0, 0);
                    if (nodes != null && nodes.Count > 0)
                    {
                        node = (QuaneRaControls.ITreeNode)nodes[0];
                    }
                    while (node != null)
                    {
                        if (node.IsParent && !node.HasChildren)
                        {
                            LoadChildren(node);
                            
                            INodeCollection childs = node.GetChilds(false);
                            foreach (ITreeNode child in childs)
                            {
                                if (IsSelected(child))
                                {
                                    _selectedNodes++;
                                    if (_selectedNodes == 1 && ShowCheckBoxes)
                                    {
                                        _treeMembersDoc.SelectNode(child.ID);
                                        child.Active = true;
                                    }
                                    _treeMembersDoc.EnsureNodeVisible(child.ID);
                                    // This break leaves only the child loop; the outer walk still
                                    // goes on to later nodes.
                                    if (_selectedElements.Count == _selectedNodes) break;
                                }
                            }
                        }
                        node = node.GetNextNode(false, false) as QuaneRaControls.ITreeNode;
                    }
                }
            }
        }

		/// <summary>
		/// Adds the subfolders, when ShowSubFolders is on, and then the reports of a folder.
		/// Subfolder icons follow the type of the folder being loaded, not of each subfolder.
		/// Report type codes 1 and 10 need ShowExcelReports and codes 2 and 3 need
		/// ShowExcelAdHocReports; a report with any other code, or a hidden kind, adds no node.
		/// Each report node added is then marked from the stored selection.
		/// </summary>
		private void LoadFolder(IFolder folder, ITreeNode node)
		{
			ITreeNode childNode = null;
			if (showSubFolders)
			{
				foreach (IFolder subFolder in folder.Folders.SortedByPosition)
				{
					childNode = node.AddChild(subFolder.LocalizedName);
					childNode.IsParent = true;
					childNode.UserData = subFolder;
					int iStandardIcon = 41;
					int iOpenedIcon = 43;
					switch (folder.FolderType)
					{
						case FolderTypeEnum.MyFolder:
						case FolderTypeEnum.MyReportCatalogPool:
							iStandardIcon = 54;
							iOpenedIcon = 53;
							break;
						case FolderTypeEnum.ProPool:
							iStandardIcon = 100;
							iOpenedIcon = 99;
							break;
					}
					childNode.StandardIcon = iStandardIcon;
					childNode.HighlightIcon = iStandardIcon;
					childNode.OpenedIcon = iOpenedIcon;
					childNode.OpenedHighlightIcon = iOpenedIcon;
					childNode.HasCheckBox = false;
				}
			}
			foreach (IReport report in folder.Reports.SortedByPosition)
			{
				childNode = null;

				// Checked on its own, but a report with type code 1 cannot match any branch below,
				// so at most one node is added per report.
				if ((int)(report.Type) == 1 && _showExcelReports)
				{
					childNode = node.AddChild(report.LocalizedName);
					childNode.IsParent = false;
					childNode.UserData = report;
					childNode.StandardIcon = 75;
					childNode.HighlightIcon = 75;
					childNode.OpenedIcon = 75;
					childNode.OpenedHighlightIcon = 75;
					childNode.HasCheckBox = false;
				}
                
                if ((int)report.Type == 10 && _showExcelReports)
                {
                    childNode = node.AddChild(report.LocalizedName);
                    childNode.IsParent = false;
                    childNode.UserData = report;
                    childNode.StandardIcon = 8;
                    childNode.HighlightIcon = 8;
                    childNode.OpenedIcon = 8;
                    childNode.OpenedHighlightIcon = 8;
                    childNode.HasCheckBox = false;
                }
                else
				if ((int)report.Type == 2 && _showExcelAdHocReports)
				{
					childNode = node.AddChild(report.LocalizedName);
					childNode.IsParent = false;
                    childNode.UserData = report;
					childNode.StandardIcon = 76;
					childNode.HighlightIcon = 76;
					childNode.OpenedIcon = 76;
					childNode.OpenedHighlightIcon = 76;
					childNode.HasCheckBox = false;
				}
				else
				if ((int)report.Type == 3 && _showExcelAdHocReports)
				{
					childNode = node.AddChild(report.LocalizedName);
					childNode.IsParent = false;
					childNode.UserData = report;
					childNode.StandardIcon = 18;
					childNode.HighlightIcon = 18;
					childNode.OpenedIcon = 18;
					childNode.OpenedHighlightIcon = 18;
					childNode.HasCheckBox = false;
				}

				// A skipped report gets no node, so no selection marking is done for it.
				if (childNode == null)
				{
					continue;
				}

				if (_showCheckBoxes)
				{
					if (IsSelected(childNode))
					{
						childNode.CheckState = CheckboxState.Checked;

						if (!MultipleSelection)
						{
							_singleSelectedNode = childNode;
						}
					}
					else
					{
						childNode.CheckState = CheckboxState.Unchecked;
					}
				}
				else if (IsSelected(childNode))
				{
					_treeMembersDoc.SelectNode(childNode.ID);

					if (!MultipleSelection)
					{
						_singleSelectedNode = childNode;
					}
				}
			}
		}

		/// <summary>
		/// Switches node texts between names and unique names in place. For reports and properties
		/// the text is rebuilt from the user data object, and catalog, project and store nodes keep
		/// their text. For every other type Text and UserData are swapped, which keeps the rule
		/// that Text holds the shown name and UserData the other one.
		/// </summary>
		private void ToggleText()
		{
			_treeMembersDoc.Update = false;

			String tempString;

			foreach (ITreeNode node in _treeMembersDoc.RootNode.GetChilds(true))
			{
				switch (_type)
				{
					case BrowserType.PickReport:
						if (ShowUniqueNames)
						{
							if (node.UserData is IReport)
							{
								node.Text = ((IReport)node.UserData).UniqueName;
							}
							else if (node.UserData is IFolder)
							{
								node.Text = ((IFolder)node.UserData).UniqueName;
							}
						}
						else 
						{
							if (node.UserData is IReport)
							{
								node.Text = ((IReport)node.UserData).LocalizedName;
							}
							else if (node.UserData is IFolder)
							{
								node.Text = ((IFolder)node.UserData).LocalizedName;
							}
						}
						break;
					case BrowserType.PickProperty:
						if (ShowUniqueNames)
                        {
                            node.Text = ((PropertyInformation)node.UserData).PropertyUniqueName;
						}
						else
						{
                            node.Text = ((PropertyInformation)node.UserData).PropertyCaptionPickBrowser;
						}
                        break;
					default:
						tempString = node.Text;
						node.Text = (string)node.UserData;
						node.UserData = tempString;
						break;
				}
			}

			_treeMembersDoc.Update = true;
		}

		/// <summary>
		/// Shows or hides all checkboxes. The host is asked for MultiExtended only when checkboxes
		/// are hidden and multiple selection is on, and for One otherwise. Nodes are then
		/// re-marked, because without checkboxes a selection is shown as node selection.
		/// </summary>
		private void ShowHideCheckMarks()
		{
			_treeMembersDoc.Update = false;

			foreach (ITreeNode childNode in _treeMembersDoc.RootNode.GetChilds(true))
			{
				childNode.HasCheckBox = _showCheckBoxes;
			}

			if (_showCheckBoxes == false && _multipleSelection)
			{
				OnSetSelectionMode(SelectionMode.MultiExtended);
			}
			else
			{
				OnSetSelectionMode(SelectionMode.One);            
			}

			MarkSelectedMembers(null);

			_treeMembersDoc.Update = true;
		}

		public void EnsureVisibilityOfFirstSelectedElement()
		{
			EnsureVisibilityOfFirstSelectedElement(_treeMembersDoc.RootNode);
		}

		/// <summary>
		/// Depth-first walk that makes the first checked node (when checkboxes are shown) or
		/// selected node visible and returns true, so that callers stop at the first hit.
		/// </summary>
		private bool EnsureVisibilityOfFirstSelectedElement(ITreeNode parentNode)
		{            
			if (parentNode != null && parentNode.ChildCount > 0)
			{
                foreach (ITreeNode childNode in parentNode.GetChilds(true))
				{
                    if ((ShowCheckBoxes == true && childNode.CheckState == CheckboxState.Checked) ||
                        (childNode.Selected == true))
					{
						_treeMembersDoc.EnsureNodeVisible(childNode.ID);

						return true;
					}

                    if (childNode.HasChildren && EnsureVisibilityOfFirstSelectedElement(childNode))
					{
						return true;
					}					
				}
			}

			return false;
		}

		/// <summary>
		/// Copies the stored selection onto node states from parentNode down, defaulting to the
		/// root. With checkboxes, matches are checked. Without them, matches are selected and their
		/// checkbox cleared; in single mode the previous single node is deselected and this level
		/// returns at the first match. Non-matches are unchecked and deselected. When
		/// OneElementHasToBeSelected is on and no single node exists, the first node is picked.
		/// </summary>
		public void MarkSelectedMembers(ITreeNode parentNode)
		{
			_treeMembersDoc.Update = false;

			try
			{
				if (parentNode == null)
				{
					parentNode = _treeMembersDoc.RootNode;
				}

				if (_selectedElements != null && parentNode.ChildCount > 0)
				{
					foreach (ITreeNode childNode in parentNode.GetChilds(true))
					{
						if (IsSelected(childNode))
						{
							if (_showCheckBoxes)
							{
								childNode.CheckState = CheckboxState.Checked;
							}
							else
							{
								childNode.CheckState = CheckboxState.Unchecked;
								childNode.Selected = true;

								if (!MultipleSelection)
								{
									if ((_singleSelectedNode != null) && (_singleSelectedNode.Selected))  
									{
										_singleSelectedNode.Selected = false;
									}

									_singleSelectedNode = childNode;
									return;
								}
							}
						}
						else
						{
							childNode.CheckState = CheckboxState.Unchecked;
							childNode.Selected = false;
						}

						if (childNode.HasChildren)
						{
							MarkSelectedMembers(childNode);
						}
					}

					if (_oneHasToBeSelected && _singleSelectedNode == null)
					{
						_singleSelectedNode = MarkFirstElementWhenAnySelected();
					}
				}
			}
			finally
			{
				_treeMembersDoc.Update = true;
			}
		}

		/// <summary>
		/// Acts only when the stored selection is empty, despite its name. It then checks (with
		/// checkboxes), selects and activates the first node of the GetChilds(true) collection,
		/// adds it to the selection and returns it; in every other case it returns null.
		/// </summary>
		private ITreeNode MarkFirstElementWhenAnySelected()
		{
			if (_selectedElements != null)
			{
				if (_selectedElements.Count <= 0)
				{
					_treeMembersDoc.Update = false;

                    ITreeNode firstNode = _treeMembersDoc.RootNode.GetChilds(true)[0] as ITreeNode;

					if (firstNode != null)
					{
						if (_showCheckBoxes)
						{
							firstNode.CheckState = CheckboxState.Checked;
						}

						firstNode.Selected = true;
						firstNode.Active = true;
						AddSelection(firstNode);
					}

					_treeMembersDoc.Update = true;

					return firstNode;
				}
			}

			return null;
		}

		/// <summary>
		/// Removes the stored selection of every node below parentNode and of parentNode itself,
		/// unchecking each node whose entry was removed; the root is used when parentNode is null.
		/// </summary>
		public void RemoveSelectedMembers(ITreeNode parentNode)
		{
			_treeMembersDoc.Update = false;

			if (parentNode == null)
			{
				parentNode = _treeMembersDoc.RootNode;
			}
            
			if (_selectedElements != null)
			{
				foreach (ITreeNode childNode in parentNode.GetChilds(true))
				{
					if (IsSelected(childNode))
					{
						RemoveSelection(childNode);
					}

					if (childNode.HasChildren)
					{
						RemoveSelectedMembers(childNode);
					}
				}

				if (IsSelected(parentNode))
				{
					RemoveSelection(parentNode);
				}
			}

			_treeMembersDoc.Update = true;
		}
		
		/// <summary>
		/// Returns true as soon as any node below parentNode matches the stored selection, depth
		/// first; the root is used when parentNode is null.
		/// </summary>
		public bool CheckSelectedMembers(ITreeNode parentNode)
		{
			_treeMembersDoc.Update = false;

			bool flag = false;

			if (parentNode == null)
			{
				parentNode = _treeMembersDoc.RootNode;
			}

			if (_selectedElements != null)
			{
				foreach(ITreeNode childNode in parentNode.GetChilds(true))
				{
					if (IsSelected(childNode))
					{
						flag = true;

						break;
					}

					if (childNode.HasChildren)
					{
						flag = CheckSelectedMembers(childNode);

						if (flag)
						{
							break;
						}
					}
				}
			}
			
			_treeMembersDoc.Update = true;
			
			return flag;
		}

		/// <summary>
		/// Does something only for PickSlices with a cube. Each unchecked, non-forbidden top-level
		/// node is checked. Its dimension is looked up by unique name among dimensions and then
		/// measures, and the default hierarchy, or the first one, is added to the selection, so
		/// each dimension is selected through one hierarchy.
		/// </summary>
		public void SelectAll()
		{
			if (_type == BrowserType.PickSlices)
			{
				if (Cube == null)
				{
					return;
				}
                IDimension dimension;
                IHierarchyBase hierarchy;

				foreach (ITreeNode node in _treeMembersDoc.RootNode.GetChilds(false))
				{
					if (IsForbidden(node) == false &&
						node.CheckState == CheckboxState.Unchecked)
					{
						node.CheckState = CheckboxState.Checked;

						dimension = _cube.Dimensions[GetUniqueName(node)];
						if (dimension == null) 
						{
							dimension = _cube.Measures[GetUniqueName(node)];
						}

						if (dimension != null)
						{
							hierarchy = dimension.Hierarchies[dimension.DefaultHierarchyName];

							if (hierarchy == null)
							{
								hierarchy = dimension.Hierarchies[0];
							}

							AddSelection(hierarchy.DisplayName, hierarchy.UniqueName);
							MarkSelectedMembers(node);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Sets Disabled both ways, so nodes that are no longer forbidden are enabled again.
		/// </summary>
		private void DisableForbiddenElements()
		{
			_treeMembersDoc.Update = false;

			if (_forbiddenElements != null)
			{
				foreach (ITreeNode node in _treeMembersDoc.RootNode.GetChilds(true))
				{
					if (IsForbidden(node))
					{
						node.Disabled = true;
					}
					else
					{
						node.Disabled = false;
					}
				}
			}

			_treeMembersDoc.Update = true;
		}

		/// <summary>
		/// When leaving multiple selection, only the last stored element is kept: [A, B, C] becomes
		/// [C]. With checkboxes, checked nodes that no longer match are unchecked, and with
		/// coupling the kept node is selected in the control. Without checkboxes, the stored
		/// selection is cleared and the first node of the control's selection becomes the single
		/// node. Entering multiple selection only asks for MultiExtended when checkboxes are
		/// hidden.
		/// </summary>
		private void ChangeSelectionMode()
		{
			_treeMembersDoc.Update = false;

			if (_multipleSelection == false)
			{
				OnSetSelectionMode(SelectionMode.One);

				_singleSelectedNode = null;

				if (_selectedElements != null)
				{
					while (_selectedElements.Count > 1)
					{
						_selectedElements.RemoveAt(0);
					}
				}

				if (_showCheckBoxes)
				{
					foreach (ITreeNode node in _treeMembersDoc.RootNode.GetChilds(true))
					{
						if (node.CheckState == CheckboxState.Checked)
						{
							if (IsSelected(node) == false)
							{
								node.CheckState = CheckboxState.Unchecked;
							}
							else
							{
								_singleSelectedNode = node;
							}
						}
					}

					if (_coupleCheckBoxesAndSingleSelection && _singleSelectedNode != null)
					{
						_treeMembersDoc.SelectNode(_singleSelectedNode.ID);
					}
				}
				else
				{
					INodeCollection nodes = _treeMembersDoc.GetSelection();
					ITreeNode node = null;
					if (nodes != null && nodes.Count > 0)
					{
						node = (QuaneRaControls.ITreeNode)nodes[0];
					}

					if (node != null)
					{
						_selectedElements.Clear();
						_treeMembersDoc.SelectNode(node.ID);
						_singleSelectedNode = node;
					}
				}
			}
			else
			{
				if (_showCheckBoxes == false)
				{
					OnSetSelectionMode(SelectionMode.MultiExtended);
				}
			}

			_treeMembersDoc.Update = true;
		}
/// <summary>
/// Returns the display caption that matches GetUniqueName for the same node. Report-tree nodes are
/// read from whichever object their UserData holds, with "" for anything else. For the other types
/// the caption comes from UserData when unique names are shown and from Text otherwise.
/// </summary>
public string GetCaption(ITreeNode node)
{
	switch (_type)
	{
		case BrowserType.PickReport:
			if (node.UserData is IReport)
			{
				return ((IReport)node.UserData).LocalizedName;
			}
			else if (node.UserData is IFolder)
			{
				return ((IFolder)node.UserData).LocalizedName;
			}
			else if (node.UserData is IReportCatalog)
			{
				return ((IReportCatalog)node.UserData).UniqueName;
			}
			else if (node.UserData is IProject)
			{
				return ((IProject)node.UserData).UniqueName;
			}
			else if (node.UserData is ICommonObjectStore)
			{
				return ((ICommonObjectStore)node.UserData).Name;
			}
			return "";
		case BrowserType.PickProperty:
			return ((PropertyInformation)node.UserData).PropertyCaptionPickBrowser;
		default:
			if (_showUniqueNames)
			{
				return (string)node.UserData;
			}
			else
			{
				return node.Text;
			}
	}
}
/// <summary>
/// Inverse of GetCaption: the unique name stored on or behind a node for the current browser type
/// and display mode.
/// </summary>
public String GetUniqueName(ITreeNode node)
{
	switch (_type)
	{
		case BrowserType.PickReport:
			if (node.UserData is IReport)
			{
				return ((IReport)node.UserData).UniqueName;
			}
			else if (node.UserData is IFolder)
			{
				return ((IFolder)node.UserData).UniqueName;
			}
			else if (node.UserData is IReportCatalog)
			{
				return ((IReportCatalog)node.UserData).UniqueName;
			}
			else if (node.UserData is IProject)
			{
				return ((IProject)node.UserData).UniqueName;
			}
			else if (node.UserData is ICommonObjectStore)
			{
				return ((ICommonObjectStore)node.UserData).Name;
			}
			return "";
		case BrowserType.PickProperty:
			return ((PropertyInformation)node.UserData).PropertyUniqueName;
		default:
			if (_showUniqueNames)
			{
				return node.Text;
			}
			else
			{
				return (string)node.UserData;
			}
	}
}
		/// <summary>
		/// Linear search of the property nodes by property unique name; every node's UserData must
		/// be a PropertyInformation, as LoadProperties ensures, or the cast throws
		/// InvalidCastException.
		/// </summary>
		private ITreeNode GetNodeOfUniqueName(string propertyUniqueName)
		{
			foreach (ITreeNode childNode in _treeMembersDoc.RootNode.GetChilds(true))
			{
				if (((PropertyInformation)childNode.UserData).PropertyUniqueName == propertyUniqueName)
				{
					return childNode;
				}
			}
			return null;
		}

		/// <summary>
		/// Flags every other property that has this caption; the return value tells the caller to
		/// flag its own property too.
		/// </summary>
		private bool MarkPropertiesWithSameCaption(string propertyUniqueName, string propertyCaption)
		{
		    bool same = false;
            foreach (ITreeNode childNode in _treeMembersDoc.RootNode.GetChilds(true))
            {
                PropertyInformation pi = (PropertyInformation)childNode.UserData;
                if (pi.PropertyUniqueName != propertyUniqueName)
                {
                    foreach (String storedCaption in pi.PropertyCaptions)
                    {
                        if (storedCaption == propertyCaption)
                        {
                            same = true;
                            pi.AddUniqueName = true;
                            break;
                        }
                    }
                }
            }
            return same;
		}

		/// <summary>
		/// Decides whether a double-click is taken as a pick. Disabled nodes never are. In the
		/// report tree only report nodes are, for slices only top-level nodes or leaves, and for
		/// cubes only leaves; every other type accepts any node.
		/// </summary>
		public bool IsDoubleClickActiveNode(ITreeNode node)
		{
			if (node.Disabled)
			{
				return false;
			}

			switch (_type)
			{
				case BrowserType.PickReport:
					if (node.UserData is IReport)
					{
						return true;
					}
					break;
				case BrowserType.PickSlices:
					if (node.IsParent && node.Level != 0)
						return false;
					else
						return true;
                    case BrowserType.PickCube:
					if (node.IsParent)
						return false;
					else
						return true;
                default:
					return true;
			}

			return false;
		}

		/// <summary>
		/// Returns null unless this is a web document. Otherwise it writes nested Member elements
		/// with ID, Caption, UniqueName, Level, HasChildren (from IsParent) and Expanded (from
		/// Opened). Example: &lt;Member ID="5" Caption="Germany" UniqueName="[Geo].[DE]" Level="1"
		/// HasChildren="True" Expanded="False"&gt;. addParentNode both wraps the node itself and is
		/// passed on as the GetChilds flag for the children.
		/// </summary>
		public string GenerateXML(ITreeNode node, bool addParentNode)
		{
			if (node == null ||
				_isWebDocument == false)
			{
				return null;
			}

			StringBuilder sb = new StringBuilder(4096);
			StringWriter sw = new StringWriter(sb);
			XmlTextWriter xmlWriter = new XmlTextWriter(sw);

			if (addParentNode)
			{
				xmlWriter.WriteStartElement("Member");
				AddXMLMemberAttributes(xmlWriter, node);
			}

			TraverseXMLChildren(xmlWriter, node, addParentNode);

			if (addParentNode)
			{
				xmlWriter.WriteEndElement();
			}

			xmlWriter.Close();
			sw.Close();

			return sb.ToString();
		}

		/// <summary>
		/// Writes one Member element per child and recurses into children that have children
		/// themselves, so the XML nesting follows the tree.
		/// </summary>
		private void TraverseXMLChildren(XmlTextWriter xmlWriter, ITreeNode node, bool addDeepChildren)
		{
			foreach (ITreeNode childNode in node.GetChilds(addDeepChildren))
			{
				xmlWriter.WriteStartElement("Member");
				AddXMLMemberAttributes(xmlWriter, childNode);

				if (node.HasChildren && childNode.ChildCount > 0)
				{
					TraverseXMLChildren(xmlWriter, childNode, addDeepChildren);
				}

				xmlWriter.WriteEndElement();
			}
		}

		private void AddXMLMemberAttributes(XmlTextWriter xmlWriter, ITreeNode node)
		{
			if (xmlWriter == null)
			{
				return;
			}

			xmlWriter.WriteAttributeString("ID", node.ID.ToString());
			xmlWriter.WriteAttributeString("Caption", GetCaption(node));
			xmlWriter.WriteAttributeString("UniqueName", GetUniqueName(node));
			xmlWriter.WriteAttributeString("Level", node.Level.ToString());
			xmlWriter.WriteAttributeString("HasChildren", node.IsParent.ToString());
			xmlWriter.WriteAttributeString("Expanded", node.Opened.ToString());
		}

        private void OnInvertHierarchy(bool invertHierarchy)
        {
            if (InvertHierarchy != null)
            {
                InvertHierarchy(this, invertHierarchy);
            }
        }

        private void OnEnableSelectionChanged(bool enableSelectionChanged)
        {
            if (EnableSelectionChanged != null)
            {
                EnableSelectionChanged(this, enableSelectionChanged);
            }
        }

        private void OnSetSelectionMode(SelectionMode setSelectionMode)
        {
            if (SetSelectionMode != null)
            {
                SetSelectionMode(this, setSelectionMode);
            }
        }

        private void OnLoadElementsEvent()
        {
            if (LoadElementsEvent != null)
            {
                LoadElementsEvent(this, new EventArgs());
            }
        }

        private void OnLoadAdHocReportsEvent()
        {
            if (LoadAdHocReportsEvent != null)
            {
                LoadAdHocReportsEvent(this, new EventArgs());
            }
        }

        private void OnCalculationError()
        {
            if (CalculationError != null)
            {
                CalculationError(this, new EventArgs());
            }
        }
#endregion

        #region public functions
		/// <summary>
		/// Loads children on demand for a node that is marked as a parent but has none yet, only if
		/// that node is still in the control. It also switches on web mode so that GenerateXML
		/// works afterwards. It returns the node, or null when nothing was loaded.
		/// </summary>
		public ITreeNode BranchOpening(ITreeNode node)
		{
			if (node != null && node.HasChildren == false && node.IsParent == true)
			{
				_isWebDocument = true;

				if (_treeMembersDoc.GetNode(node.ID) != null)
				{
					LoadChildren(node);
				}

				return node;
			}

			return null;
		}

		public void CloseBranch(ITreeNode node)
		{
			node.Opened = false;
		}

		/// <summary>
		/// Brings the stored selection in line after a node's check state changed. Slices are
		/// handled per dimension through the node's top-level ancestor. For the other types,
		/// checking adds the node to the selection, or replaces the selection in single mode and
		/// unchecks the old node. Unchecking removes the node, unless OneElementHasToBeSelected is
		/// on, in which case the check is put back.
		/// </summary>
		public void NodeCheckStateChanged(ITreeNode node)
		{
			if (node == null)
			{
				return;
			}

			if (_type == BrowserType.PickSlices)
			{
				if (Cube == null)
				{
					return;
				}

				ITreeNode rootNode = node;
				while (rootNode.Level != 0)
				{
					rootNode = (ITreeNode)rootNode.Parent;
				}

				// For SAP aliases every selection under the dimension is removed first, so at most
				// one hierarchy or member per dimension stays selected.
				if (_cube.Parent.Type == DatabaseAliasType.SAP)
				{
					RemoveSelectedMembers(rootNode);
				}

				if (node.CheckState == CheckboxState.Checked)
				{
					if (node.Level == 0)
					{
						String uniqueName = GetUniqueName(node);
                        IDimension dimension = _cube.Dimensions[uniqueName];

                        if (dimension == null) 
						{
							dimension = _cube.Measures[uniqueName];
						}

						// Checking a dimension selects its default hierarchy, or when that is
						// forbidden, the first hierarchy that is not forbidden. For example, with
						// "[Time].[Calendar]" forbidden, the next allowed hierarchy of [Time] is
						// chosen.
						if (IsForbidden(dimension.DefaultHierarchyUniqueName, dimension.DefaultHierarchyName) == false)
						{
							AddSelection(dimension.DefaultHierarchyName, dimension.DefaultHierarchyUniqueName);
						}
						else
						{
							foreach (IHierarchy hierarchy in dimension.Hierarchies)
							{
								if (IsForbidden(hierarchy.UniqueName, hierarchy.DisplayName) == false)
								{
									AddSelection(hierarchy.DisplayName, hierarchy.UniqueName);
									break;
								}
							}
						}
					}
					else
					{
						AddSelection(GetCaption(node), GetUniqueName(node));
					}

					rootNode.CheckState = CheckboxState.Checked;

					MarkSelectedMembers(rootNode);
				}
				else
				{
					// For SAP the selections were already removed above, so only the dimension's
					// check mark is cleared here.
					if (_cube.Parent.Type == DatabaseAliasType.SAP)
					{
						rootNode.CheckState = CheckboxState.Unchecked;
					}
					else
					{						
						if (node.Level == 0)
						{
							RemoveSelectedMembers(node);
						}
						else
						{
							RemoveSelection(node);
                            node.CheckState = CheckboxState.Unchecked;

							// When the last selected hierarchy or member under a dimension is
							// removed, the dimension itself is removed and unchecked as well.
							if (CheckSelectedMembers(rootNode) == false)
							{
								RemoveSelection(rootNode);
								rootNode.CheckState = CheckboxState.Unchecked;
							}

						}
					}
				}

				return;
			}

			if (node.CheckState == CheckboxState.Checked)
			{
				if (_multipleSelection == false)
				{
					if ((_singleSelectedNode != null) && (_singleSelectedNode != node))
					{
						_singleSelectedNode.CheckState = CheckboxState.Unchecked;
					}                        

					_selectedElements.Clear();
					AddSelection(node);
					_singleSelectedNode = node;

				}
				else
				{
					AddSelection(node);
				}

				if (_multipleSelection == false && _coupleCheckBoxesAndSingleSelection)
				{
					_treeMembersDoc.SelectNode(node.ID);
				}
			}
			else
			{
				if (_oneHasToBeSelected)
				{
					node.CheckState = CheckboxState.Checked;
				}
				else
				{
					RemoveSelection(node);
				}
			}
		}

		/// <summary>
		/// Ignored in multiple-selection mode. For a node that can be picked, the selection is
		/// briefly replaced by that node, plus its ancestors up to a root child for PickCube, and
		/// the double-click event is raised. For PickCube the selection then holds only the
		/// top-level ancestor. For example, cube "Sales" under alias "DB1" gives [Sales, DB1]
		/// during the event and [DB1] afterwards. Other nodes get their children loaded when they
		/// are unopened parents.
		/// </summary>
		public void NodeDoubleClicked(ListControlEventArgs e)
		{
			if (_multipleSelection)
			{
				return;
			}

			ITreeNode node = e.Node;

			if (IsDoubleClickActiveNode(node))
			{
				ArrayList selectedElements = new ArrayList();

				selectedElements.Add(new SelectedElement(GetCaption(node), GetUniqueName(node)));

				if (_type == BrowserType.PickCube)
				{
					while (node.Parent != _treeMembersDoc.RootNode)
					{
						node = (ITreeNode)node.Parent;

						selectedElements.Add(new SelectedElement(GetCaption(node), GetUniqueName(node)));
					}
				}

				_selectedElements = selectedElements;				
				BlockExpandCollapse = true;

				if (MemberBrowserNodeDoubleClick != null)
				{
					MemberBrowserNodeDoubleClick(this, new EventArgs());
				}

				if (_type == BrowserType.PickCube)
				{
					_selectedElements.Clear();
					selectedElements.Clear();

					selectedElements.Add(new SelectedElement(GetCaption(node), GetUniqueName(node)));
					_selectedElements = selectedElements;
				}

				BlockExpandCollapse = false;			
			}
			else
			{
				if (node.IsParent && !node.Opened)
				{
					LoadChildren(node);
				}
			}
		}

		/// <summary>
		/// Puts the dragged nodes' unique names on the drag data as text, joined by ", " and
		/// wrapped in braces when there are several: [A] and [B] become "{[A], [B]}", and a single
		/// node gives just "[A]".
		/// </summary>
		public void NodeDragging(ListControlDragEventArgs e)
		{
			if (e.DragDropNodes != null)
			{
				String dragDropText = "";

				if (e.DragDropNodes.Count > 1)
				{
					dragDropText += "{";
				}

				int i = 0;

				foreach (ITreeNode node in e.DragDropNodes)
				{
					i++;

					if (_showUniqueNames)
					{
						dragDropText += node.Text;
					}
					else
					{
						dragDropText += (String)node.UserData;
					}

					if (i < e.DragDropNodes.Count)
					{
                        dragDropText += ", ";
					}
				}

				if (e.DragDropNodes.Count > 1)
				{
					dragDropText += "}";
				}

				DataObject dragDropData = new DataObject(DataFormats.Text, dragDropText);

				e.DragDropData = dragDropData;
			}
		}
        
		/// <summary>
		/// Handles control selection changes when checkboxes are hidden, or in coupled single mode.
		/// A newly selected node replaces the stored selection, unless multiple selection is on and
		/// Ctrl is held, in which case it is added when not already present. A deselected node is
		/// removed. In single mode the single node is taken again from the control's selection, and
		/// the check mark moves with it when coupled.
		/// </summary>
		public void SelectionChanged(ITreeNode node)
		{
			if (_showCheckBoxes == false || 
				(_multipleSelection == false && 
                 _coupleCheckBoxesAndSingleSelection == true))
			{
				if (node.Selected == true)
				{
					if ((_multipleSelection == false || Control.ModifierKeys != Keys.Control) &&
						(_selectedElements != null))
					{
						_selectedElements.Clear();					
					}

					if (!_multipleSelection || !IsSelected(node))
					{
						AddSelection(node);
					}
				}
				else
				{
					RemoveSelection(node);

					if (_showCheckBoxes && _coupleCheckBoxesAndSingleSelection && !_multipleSelection)
					{
                        node.CheckState = CheckboxState.Unchecked;					
					}
				}

				if (_multipleSelection == false)
				{
					if (_singleSelectedNode != null && _showCheckBoxes == true && _coupleCheckBoxesAndSingleSelection == true)
					{
						_singleSelectedNode.CheckState = CheckboxState.Unchecked;
					}

					_singleSelectedNode = null;

					foreach (ITreeNode selectedNode in _treeMembersDoc.GetSelection())
					{
						_singleSelectedNode = selectedNode;

						if (_showCheckBoxes == true && _coupleCheckBoxesAndSingleSelection == true)
						{
							_singleSelectedNode.CheckState = CheckboxState.Checked;
						}
					}
				}

				// Only cube and slice browsers raise the event from here. For it, the selection
				// briefly holds the active node and its path: for cubes every ancestor up to a
				// root child, for slices just the top-level ancestor. Afterwards it holds only
				// that top-level ancestor.
				if (MemberBrowserSelectionChanged != null)
				{
					if (_type == BrowserType.PickCube || 
                        _type == BrowserType.PickSlices)
					{
						ITreeNode tempNode = _treeMembersDoc.GetSelection().ActiveNode;
						ArrayList selectedElements = new ArrayList();

						if (_type == BrowserType.PickSlices || _type == BrowserType.PickCube)
						{
							selectedElements.Add(new SelectedElement(GetCaption(tempNode), GetUniqueName(tempNode)));
						}

                        while (tempNode.Parent != _treeMembersDoc.RootNode)
						{
							tempNode = (ITreeNode)tempNode.Parent;

							if (_type == BrowserType.PickCube)
							{
								selectedElements.Add(new SelectedElement(GetCaption(tempNode), GetUniqueName(tempNode)));
							}
						}

						if (_type != BrowserType.PickCube)
						{
							selectedElements.Add(new SelectedElement(GetCaption(tempNode), GetUniqueName(tempNode)));
						}

						_selectedElements = selectedElements;

						MemberBrowserSelectionChanged(this, new EventArgs());                       

						_selectedElements.Clear();
						selectedElements.Clear();

						selectedElements.Add(new SelectedElement(GetCaption(tempNode), GetUniqueName(tempNode)));
						_selectedElements = selectedElements;
					}
				}
			}
		}
		#endregion
	}
}
