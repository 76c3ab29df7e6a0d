/*
 * Builds a tree of a report catalog's folders and reports inside a ListDocTree for a browser view
 * that subclasses supply, starting from LoadReportingSystem. StructureMode flags decide which
 * catalog, folder and report kinds become nodes. When a folder level is left out, its contents are
 * added directly under the parent node, which flattens the tree. SelectionStructureMode,
 * AllowVisualSelect, the checkbox flag and ReadOnlySelect decide how each added node can be
 * selected, while the structure context folder, the folder filter and the picked-report list
 * narrow what gets loaded. Setting ReportCatalog configures sorting, and the nested
 * SortingComparer orders nodes by the catalog's positions, falling back to insertion index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using QuaneRaControls;
using AlnoLix.ObjectModel;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.Controls.Resources;

namespace EltaNor.Controls
{
	/// <summary>
	/// Provides base methods and properties
	/// for reporting view.
	/// </summary>
	public abstract class ReportBrowserDocumentBase
	{
		#region Fields
		//
		// Member fields
		//
        private IReportCatalog _reportCatalog;

        /// <summary>
        /// Set only through SetStructureContext. When it is non-null, the folder loaders keep only
        /// folders that are this folder, lie below it, or lie above it, and skip its siblings and
        /// their branches.
        /// </summary>
        private IFolder _folderStructContext;

        /// <summary>
        /// Created lazily by PickedReports. While it is null or empty, the report loaders add every
        /// report of an allowed kind; otherwise they add only reports the list contains.
        /// </summary>
        private List<IReportBase> _pickedReports;

		// internal
		private bool _allowCheckboxes;
        
        // view mode
        private bool _readOnlySelect;
		//
		// Child elements
		//
		private ListDocTree _listViewDoc;
        /// <summary>
        /// Consulted only by LoadFolders for the catalog's top-level folders. Sub-folders reached
        /// through the LoadStandardFolder, LoadStyleFolder and LoadTemplateFolder paths are not
        /// filtered. A null value lets every folder through.
        /// </summary>
        private IFolderFilter _folderFilter;
		#endregion
		#region Abstract members
        /// <summary>
        /// When true, every node the loaders add is selectable, whatever SelectionStructureMode
        /// says. Checkbox visibility still follows the selection flags.
        /// </summary>
        protected abstract bool AllowVisualSelect { get; }
        #endregion
		#region Interface
        //
        // Public properties
        //

        #region OLAP Server

        public IReportCatalog ReportCatalog
        {
            get
            {
                return _reportCatalog;
            }
            set
            {
                _reportCatalog = value;
                // Re-runs Initialize so the tree sorts with the new catalog; assigning null
                // switches catalog sorting off. Nodes that were already loaded are not rebuilt
                // here.
                Initialize();
            }
        }

        public IFolder FolderStructureContext
        {
            get
            {
                return _folderStructContext;
            }
        }

        public List<IReportBase> PickedReports
        {
            get
            {
                // Lazy creation means callers can add picks without first assigning a list. The
                // loaders still test the field for null, because this getter may never have been
                // called.
                if (this._pickedReports == null)
                {
                    this._pickedReports = new List<IReportBase>();
                }
                return this._pickedReports;
            }
        }

        public bool IsEmpty
        {
            get
            {
                // Counts only the root's direct children. An Empty placeholder node therefore
                // makes the document non-empty.
                return this._listViewDoc.RootNode.ChildCount == 0;
            }
        }

        #endregion

        public IFolderFilter FolderFilter
        {
            get
            {
                return _folderFilter;
            }
            set
            {
                // Only stores the filter; it applies on the next LoadFolders call and does not
                // touch nodes already added.
                _folderFilter = value;
            }
        }

        /// <summary>
        /// Tested bit by bit by every loader to decide which kinds of nodes are created. It starts
        /// as All.
        /// </summary>
        private ReportingStructureMode _structureMode = ReportingStructureMode.All;

        public ReportingStructureMode StructureMode
        {
            get
            {
                return _structureMode;
            }
            set
            {
                // Only stores the value; it takes effect the next time a load method runs.
                _structureMode = value;
            }
        }

        /// <summary>
        /// Tested bit by bit to decide selectability and checkboxes for each node kind. It is
        /// independent of StructureMode, so a kind can be shown but not selectable.
        /// </summary>
        private ReportingStructureMode _selectionStructureMode = ReportingStructureMode.All;

        public ReportingStructureMode SelectionStructureMode
        {
            get
            {
                return _selectionStructureMode;
            }
            set
            {
                _selectionStructureMode = value;
            }
        }

        public bool ReadOnlySelect
        {
            get
            {
                return _readOnlySelect;
            }
            set
            {
                // Copied into CheckBoxDisabled on each node as it is created, so changing this
                // does not update existing nodes.
                _readOnlySelect = value;
            }
        }

		// Internal properties
		protected bool AllowCheckboxes
		{
			get
			{
				return _allowCheckboxes;
			}
			set
			{
				// Read when nodes are created; a node gets a checkbox only if this is true and its
				// kind is allowed by SelectionStructureMode.
				_allowCheckboxes = value;
            }
        }

        //
        //Constructor
        //

        public ReportBrowserDocumentBase(bool allowCheckboxes)
        {
			// The tree must exist before Initialize runs, because Initialize sets its sorting
			// properties. At this point no catalog is set, so Initialize switches sorting off.
			_allowCheckboxes = allowCheckboxes;
			_listViewDoc = new ListDocTree();
            Initialize();
		}

        /// <summary>
        /// Runs from the constructor and from each assignment to ReportCatalog. With a catalog,
        /// nodes are sorted in ascending order by SortingComparer. Without one, sorting is turned
        /// off.
        /// </summary>
        private void Initialize()
        {
            if (this._reportCatalog != null)
            {
                // The comparer is set before the mode becomes DocumentComparer for the same reason.
                this._listViewDoc.SortingComparer = new SortingComparer(this._reportCatalog);
                // Ascending order keeps the catalog's own positions as returned by SortingComparer
                // rather than reversing them.
                this._listViewDoc.SortingOrder = SortOrder.Ascending;
                this._listViewDoc.SortingMode = SortMode.DocumentComparer;
            }
            else
            {
                // Sorting is switched off before the comparer is cleared, so the tree never holds
                // DocumentComparer mode with a null comparer.
                this._listViewDoc.SortingMode = SortMode.Default;
                this._listViewDoc.SortingOrder = SortOrder.None;
                this._listViewDoc.SortingComparer = null;
            }
        }
        //
		// Protected methods of the reporting view
		//
		
        protected static ReportingStructureMode GetItemType(IReportBase report)
        {
            // Report types not listed in the switch fall through to None.
            ReportingStructureMode itemType = ReportingStructureMode.None;

            switch ( report.Type )
            {
                case ReportType.Standard :
                    itemType = ReportingStructureMode.StandardReport;
                    break;
                case ReportType.Link:
                    itemType = ReportingStructureMode.StandardReportLink;
                    break;
                case ReportType.Snapshot:
                    itemType = ReportingStructureMode.StandardReportSnapshot;
                    break;
                case ReportType.Style:
                    itemType = ReportingStructureMode.StyleReport;
                    break;
                case ReportType.Template:
                    itemType = ReportingStructureMode.Template;
                    break;
            }

            return itemType;
        }

        /// <summary>
        /// Maps a parent node kind to the node kinds it can hold. The catalog can hold every report
        /// and folder kind. A folder of either level holds the matching Path report kind. Any other
        /// parent, including report kinds and None, gives None.
        /// </summary>
        protected static ReportingStructureMode GetChildItemTypes(ReportingStructureMode parentItemType)
        {
            ReportingStructureMode itemType = ReportingStructureMode.None;

            switch (parentItemType)
            {
                case ReportingStructureMode.ReportCatalog:
                    itemType =
                        ReportingStructureMode.StandardReport |
                        ReportingStructureMode.StandardReportLink |
                        ReportingStructureMode.StandardReportSnapshot |
                        ReportingStructureMode.StyleReport |
                        ReportingStructureMode.Template |
                        ReportingStructureMode.StandardFolder |
                        ReportingStructureMode.SubFolder |
                        ReportingStructureMode.TemplateFolder |
                        ReportingStructureMode.StyleFolder;
                    break;
                case ReportingStructureMode.StandardFolder:
                case ReportingStructureMode.StandardFolderPath:
                    itemType = ReportingStructureMode.StandardReportPath;
                    break;
                case ReportingStructureMode.TemplateFolder:
                case ReportingStructureMode.TemplateFolderPath:
                    itemType = ReportingStructureMode.TemplatePath;
                    break;
                case ReportingStructureMode.StyleFolder:
                case ReportingStructureMode.StyleFolderPath:
                    itemType = ReportingStructureMode.StyleReportPath;
                    break;
            }

            return itemType;
        }

        /// <summary>
        /// Returns -1 when the node's kind cannot hold this folder at all, 0 when the kind matches
        /// but the folder is not inside the node's folder, and 1 when the node is the catalog or
        /// the folder's parent is the node's folder or lies below it. A folder node must carry a
        /// Folder, or CompareFolderStructureContext throws.
        /// </summary>
        protected static int CompareStructureContext(NodeData nodeData, IFolder folder)
        {
            // -1 remains the result for every report kind, Empty, None, and for a folder node
            // whose type differs from the folder's type.
            int result = -1;

            switch (nodeData.ItemType)
            {
                case ReportingStructureMode.ReportCatalog:
                    result = 1;
                    break;
                case ReportingStructureMode.StandardFolder:
                case ReportingStructureMode.StandardFolderPath:
                    if (folder.Type == FolderType.Standard)
                    {
                        IFolder parent = folder.Parent;
                        // For example, if the node holds folder A and the folder's parent chain is
                        // B then A, the call finds A and returns 1. A root folder has no parent
                        // and gives 0.
                        result = (parent != null) && CompareFolderStructureContext(nodeData.Folder, parent) ? 1 : 0;
                    }
                    break;
                case ReportingStructureMode.StyleFolder:
                case ReportingStructureMode.StyleFolderPath:
                    if (folder.Type == FolderType.Style)
                    {
                        IFolder parent = folder.Parent;
                        result = (parent != null) && CompareFolderStructureContext(nodeData.Folder, parent) ? 1 : 0;
                    }
                    break;
                case ReportingStructureMode.TemplateFolder:
                case ReportingStructureMode.TemplateFolderPath:
                    if (folder.Type == FolderType.Template)
                    {
                        IFolder parent = folder.Parent;
                        result = (parent != null) && CompareFolderStructureContext(nodeData.Folder, parent) ? 1 : 0;
                    }
                    break;
            }

            return result;
        }

        /// <summary>
        /// Applies the same -1/0/1 scheme as the folder overload, but for a report. A report node
        /// of a matching kind always gives 0. A folder node gives 1 only when the report's parent
        /// folder is that folder or lies below it.
        /// </summary>
        protected static int CompareStructureContext(NodeData nodeData, IReportBase report)
        {
            int result = -1;

            switch (nodeData.ItemType)
            {
                case ReportingStructureMode.StandardReport:
                case ReportingStructureMode.StandardReportLink:
                case ReportingStructureMode.StandardReportSnapshot:
                    // Standard, link and snapshot reports are treated as one family, so a link
                    // compared against a standard report node still counts as a match.
                    if (report.Type == ReportType.Standard || report.Type == ReportType.Link || report.Type == ReportType.Snapshot)
                    {
                        result = 0;
                    }
                    break;
                case ReportingStructureMode.StyleReport:
                    if (report.Type == ReportType.Style )
                    {
                        result = 0;
                    }
                    break;
                case ReportingStructureMode.Template:
                    if (report.Type == ReportType.Template)
                    {
                        result = 0;
                    }
                    break;
                case ReportingStructureMode.StandardFolder:
                case ReportingStructureMode.StandardFolderPath:
                    if (report.Type == ReportType.Standard || report.Type == ReportType.Link || report.Type == ReportType.Snapshot)
                    {
                        IFolder parent = report.Parent;
                        result = (parent != null) && CompareFolderStructureContext(nodeData.Folder, parent) ? 1 : 0;
                    }
                    break;
                // The catalog node contains every report, so it returns 1 with no type check.
                case ReportingStructureMode.ReportCatalog:
                    result = 1;
                    break;
                case ReportingStructureMode.StyleFolder:
                case ReportingStructureMode.StyleFolderPath:
                    if (report.Type == ReportType.Style)
                    {
                        IFolder parent = report.Parent;
                        result = (parent != null) && CompareFolderStructureContext(nodeData.Folder, parent) ? 1 : 0;
                    }
                    break;
                case ReportingStructureMode.TemplateFolder:
                case ReportingStructureMode.TemplateFolderPath:
                    if (report.Type == ReportType.Template)
                    {
                        IFolder parent = report.Parent;
                        result = (parent != null) && CompareFolderStructureContext(nodeData.Folder, parent) ? 1 : 0;
                    }
                    break;
            }

            return result;
        }

        /// <summary>
        /// Returns true when subfolder is folder itself or folder is one of its ancestors. Walks up
        /// through Parent until the chain ends. Both arguments are required.
        /// </summary>
        protected static bool CompareFolderStructureContext(IFolder folder, IFolder subfolder)
        {
            // Parameters check.
            if (folder == null || subfolder == null)
            {
                throw new ArgumentNullException();
            }

            bool exists = false;

            // Interfaces cannot overload ==, so this compares references. Two distinct objects
            // that describe the same folder do not match.
            if (folder == subfolder)
            {
                exists = true;
            }
            else
            {
                IFolder parentFolder = subfolder.Parent;

                // For example, with subfolder C whose chain is C then B then A, and folder A, the
                // loop checks B and then A, and returns true. With folder D it runs out of parents
                // and returns false.
                while (parentFolder != null)
                {
                    if (parentFolder == folder)
                    {
                        exists = true;
                        break;
                    }
                    parentFolder = parentFolder.Parent;
                }
            }

            return exists;
        }

        /// <summary>
        /// Only stores the folder. The load methods read it later, so it must be set before loading
        /// to have any effect. Passing null turns the context filtering off.
        /// </summary>
        public void SetStructureContext(IFolder folder)
        {
            _folderStructContext = folder;
        }

        /// <summary>
        /// Entry point for filling parentNode. It may add an Empty item, and then adds either a
        /// single catalog node or, when catalog nodes are off, the catalog's folders directly.
        /// ReportCatalog must be set before this runs, unless StructureMode leaves no bits besides
        /// 512 and lacks the catalog flag.
        /// </summary>
        protected void LoadReportingSystem(ITreeNode parentNode)
        {
            bool allowFolders = (_structureMode & ReportingStructureMode.ReportCatalog) == ReportingStructureMode.ReportCatalog;

            // True when StructureMode has any flag set other than the bit with value 512. That bit
            // alone does not count as asking for child items.
            bool allowChildItems = (_structureMode & (ReportingStructureMode)~512) != ReportingStructureMode.None;

            // Adding the empty item before anything else gives it the lowest index.
            // SortingComparer falls back to index for nodes without a report or folder, so the
            // item stays first.
            if ((this._structureMode & ReportingStructureMode.Empty) == ReportingStructureMode.Empty)
            {
                this.LoadEmptyItem(parentNode);
            }

            if (allowFolders)
            {
                NodeData nodeData = new NodeData(ReportingStructureMode.ReportCatalog);

                // The catalog node goes at level 0 and carries no folder or report. Its children
                // are not loaded here.
                ITreeNode treeNode = parentNode.AddChild(this._reportCatalog.UniqueName, allowChildItems, 0, nodeData);
                treeNode.ToolTip = this._reportCatalog.Description;

                treeNode.OpenedIcon = treeNode.OpenedHighlightIcon = 77;
                treeNode.StandardIcon = treeNode.HighlightIcon = 77;

                bool allowSelect = (this._selectionStructureMode & ReportingStructureMode.ReportCatalog) == ReportingStructureMode.ReportCatalog;
                // This line and the two after it follow the pattern repeated for every node:
                // AllowVisualSelect overrides selectability, a checkbox appears only when
                // checkboxes are allowed and the kind is selectable, and ReadOnlySelect disables
                // it.
                treeNode.IsSelectable = AllowVisualSelect ? true : allowSelect;
                treeNode.HasCheckBox = _allowCheckboxes ? allowSelect : false;
                treeNode.CheckBoxDisabled = this._readOnlySelect;
            }
            else
            {
                if (allowChildItems)
                {
                    // With catalog nodes turned off, the top-level folders become direct children
                    // of parentNode.
                    this.LoadFolders(this._reportCatalog.Folders, parentNode);
                }
            }
        }

        /// <summary>
        /// Adds the catalog's top-level folders, branching on folder type. Each type is handled the
        /// same way: if its folder flag is set, one folder node is added; if not, its contents are
        /// loaded straight into parentNode when items are allowed. Folders of other types are
        /// skipped.
        /// </summary>
        protected void LoadFolders(IFolders folders, ITreeNode parentNode)
        {
            foreach (IFolder folder in folders)
            {
                // The filter is tested before the type branch, so it can exclude folders of all
                // three types.
                if (_folderFilter == null || _folderFilter.IsMatch(folder))
                {
                    if (folder.Type == FolderType.Standard)
                    {
                        // The context check runs for any non-null context whatever its type, but
                        // only for standard folders. Style and template folders at this level are
                        // never held back by the context.
                        if (this._folderStructContext != null)
                        {
                            bool found = false;

                            if (CompareFolderStructureContext(this._folderStructContext, folder))
                            {
                                found = true;
                            }
                            else
                            {
                                // Keeps folders above the context. For example, with context B
                                // whose parent is A, folder A passes because it equals B's parent,
                                // folder B passes in the first test, and a sibling D of B fails
                                // both tests and is skipped.
                                IFolder parent = this._folderStructContext.Parent;
                                if (parent != null && CompareFolderStructureContext(folder, parent))
                                {
                                    found = true;
                                }
                            }

                            if (!found)
                            {
                                continue;
                            }
                        }

                        // allowItems is passed to AddChild. It is true when standard reports are
                        // wanted, or when folder nodes are shown and sub-folders are wanted.
                        // Without folder nodes, the SubFolder flag alone does not bring in
                        // contents.
                        bool allowFolders = (this._structureMode & ReportingStructureMode.StandardFolder) == ReportingStructureMode.StandardFolder;
                        bool allowItems = (this._structureMode & ReportingStructureMode.StandardReport) == ReportingStructureMode.StandardReport ||
                            (allowFolders && (this._structureMode & ReportingStructureMode.SubFolder) == ReportingStructureMode.SubFolder);

                        if (allowFolders)
                        {
                            NodeData nodeData = new NodeData(ReportingStructureMode.StandardFolder, folder);

                            // Folder nodes sit one level below their parent. Their contents are
                            // not loaded here.
                            ITreeNode treeNode = parentNode.AddChild(folder.LocalizedName, allowItems, parentNode.Level + 1, nodeData);
                            treeNode.ToolTip = folder.Description;

                            treeNode.OpenedIcon = treeNode.OpenedHighlightIcon = 43;
                            treeNode.StandardIcon = treeNode.HighlightIcon = 41;

                            bool allowSelect = (this._selectionStructureMode & ReportingStructureMode.StandardFolder) == ReportingStructureMode.StandardFolder;
                            treeNode.IsSelectable = AllowVisualSelect ? true : allowSelect;
                            treeNode.HasCheckBox = _allowCheckboxes ? allowSelect : false;
                            treeNode.CheckBoxDisabled = this._readOnlySelect;
                        }
                        else
                        {
                            if (allowItems)
                            {
                                // With standard folder nodes off, the folder's sub-folders and
                                // reports are added at parentNode's level instead.
                                this.LoadStandardFolder(folder, parentNode);
                            }
                        }
                    }
                    else if (folder.Type == FolderType.Style)
                    {
                        // Follows the same rules as the standard branch, with the style flags; no
                        // structure context test is made here.
                        bool allowFolders = (this._structureMode & ReportingStructureMode.StyleFolder) == ReportingStructureMode.StyleFolder;
                        bool allowItems = (this._structureMode & ReportingStructureMode.StyleReport) == ReportingStructureMode.StyleReport ||
                            (allowFolders && (this._structureMode & ReportingStructureMode.SubFolder) == ReportingStructureMode.SubFolder);

                        if (allowFolders)
                        {
                            NodeData nodeData = new NodeData(ReportingStructureMode.StyleFolder, folder);

                            ITreeNode treeNode = parentNode.AddChild(folder.LocalizedName, allowItems, parentNode.Level + 1, nodeData);
                            treeNode.ToolTip = folder.Description;

                            treeNode.OpenedIcon = treeNode.OpenedHighlightIcon = 96;
                            treeNode.StandardIcon = treeNode.HighlightIcon = 97;

                            bool allowSelect = (this._selectionStructureMode & ReportingStructureMode.StyleFolder) == ReportingStructureMode.StyleFolder;
                            treeNode.IsSelectable = AllowVisualSelect ? true : allowSelect;
                            treeNode.HasCheckBox = _allowCheckboxes ? allowSelect : false;
                            treeNode.CheckBoxDisabled = this._readOnlySelect;
                        }
                        else
                        {
                            if (allowItems)
                            {
                                this.LoadStyleFolder(folder, parentNode);
                            }
                        }
                    }
                    else if (folder.Type == FolderType.Template)
                    {
                        // Follows the same rules as the standard branch, with the template flags;
                        // no structure context test is made here.
                        bool allowFolders = (this._structureMode & ReportingStructureMode.TemplateFolder) == ReportingStructureMode.TemplateFolder;
                        bool allowItems = (this._structureMode & ReportingStructureMode.Template) == ReportingStructureMode.Template ||
                            (allowFolders && (this._structureMode & ReportingStructureMode.SubFolder) == ReportingStructureMode.SubFolder);

                        if (allowFolders)
                        {
                            NodeData nodeData = new NodeData(ReportingStructureMode.TemplateFolder, folder);

                            ITreeNode treeNode = parentNode.AddChild(folder.LocalizedName, allowItems, parentNode.Level + 1, nodeData);
                            treeNode.ToolTip = folder.Description;

                            treeNode.OpenedIcon = treeNode.OpenedHighlightIcon = 99;
                            treeNode.StandardIcon = treeNode.HighlightIcon = 100;

                            bool allowSelect = (this._selectionStructureMode & ReportingStructureMode.TemplateFolder) == ReportingStructureMode.TemplateFolder;
                            treeNode.IsSelectable = AllowVisualSelect ? true : allowSelect;
                            treeNode.HasCheckBox = _allowCheckboxes ? allowSelect : false;
                            treeNode.CheckBoxDisabled = this._readOnlySelect;
                        }
                        else
                        {
                            if (allowItems)
                            {
                                this.LoadTemplateFolder(folder, parentNode);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a standard folder's contents under parentNode: standard sub-folders first, then the
        /// folder's own reports. Sub-folders of other types are skipped. A sub-folder becomes a
        /// node when StandardFolderPath is set. Otherwise, all reports in its whole branch are
        /// added flat.
        /// </summary>
        protected void LoadStandardFolder(IFolder folder, ITreeNode parentNode)
        {
            if (folder.Folders != null)
            {
                bool allowFolders = (this._structureMode & ReportingStructureMode.StandardFolderPath) == ReportingStructureMode.StandardFolderPath;

                foreach (IFolder subFolder in folder.Folders)
                {
                    if (subFolder.Type == FolderType.Standard)
                    {
                        // Unlike LoadFolders, the context applies here only when the context
                        // folder is itself a standard folder. The keep rule is the same: the
                        // context, folders below it, and folders above it.
                        if (this._folderStructContext != null && this._folderStructContext.Type == FolderType.Standard)
                        {
                            bool found = false;

                            if (CompareFolderStructureContext(this._folderStructContext, subFolder))
                            {
                                found = true;
                            }
                            else
                            {
                                IFolder parent = this._folderStructContext.Parent;
                                if (parent != null && CompareFolderStructureContext(subFolder, parent))
                                {
                                    found = true;
                                }
                            }

                            if (!found)
                            {
                                continue;
                            }
                        }
                        if (allowFolders)
                        {
                            NodeData nodeData = new NodeData(ReportingStructureMode.StandardFolderPath, subFolder);

                            // Sub-folder nodes always pass true to AddChild, whatever the report
                            // flags say.
                            ITreeNode treeNode = parentNode.AddChild(subFolder.LocalizedName, true, parentNode.Level + 1, nodeData);
                            treeNode.ToolTip = subFolder.Description;

                            treeNode.OpenedIcon = treeNode.OpenedHighlightIcon = 43;
                            treeNode.StandardIcon = treeNode.HighlightIcon = 41;

                            bool allowSelect = (this._selectionStructureMode & ReportingStructureMode.StandardFolderPath) == ReportingStructureMode.StandardFolderPath;
                            treeNode.IsSelectable = AllowVisualSelect ? true : allowSelect;
                            treeNode.HasCheckBox = _allowCheckboxes ? allowSelect : false;
                            treeNode.CheckBoxDisabled = this._readOnlySelect;
                        }
                        else
                        {
                            // Flattening ignores the context, the folder filter and sub-folder
                            // types. LoadReports still filters by report type and by picked
                            // reports.
                            this.LoadAllReports(subFolder, parentNode);
                        }
                    }
                }
            }
            // The folder's own reports are added after its sub-folders, so they get higher
            // indexes. SortingComparer uses those indexes when the catalog reports a tie.
            if (folder.Reports != null)
            {
                this.LoadReports(folder.Reports, parentNode);
            }
        }

        /// <summary>
        /// Recursive, depth first: for each folder, the reports of its sub-folders come before its
        /// own reports, and all of them land directly under parentNode. Recursion depth grows with
        /// folder depth.
        /// </summary>
        protected void LoadAllReports(IFolder folder, ITreeNode parentNode)
        {
            if (folder.Folders != null)
            {
                foreach (IFolder subFolder in folder.Folders)
                {
                    LoadAllReports(subFolder, parentNode);
                }
            }
            if (folder.Reports != null)
            {
                LoadReports(folder.Reports, parentNode);
            }
        }

        /// <summary>
        /// Adds standard, link and snapshot reports, each only when its StructureMode flag is set.
        /// Style and template reports in the same collection are skipped. The flags are read once
        /// before the loop.
        /// </summary>
        protected void LoadReports(IReports reports, ITreeNode parentNode)
        {
            bool allowStandardReports = (this._structureMode & ReportingStructureMode.StandardReport) == ReportingStructureMode.StandardReport;
            bool allowReportLinks = (this._structureMode & ReportingStructureMode.StandardReportLink) == ReportingStructureMode.StandardReportLink;
            bool allowReportSnapshots = (this._structureMode & ReportingStructureMode.StandardReportSnapshot) == ReportingStructureMode.StandardReportSnapshot;
            
            foreach (IReportBase report in reports)
            {
                // Membership uses List.Contains, which relies on the reports' Equals. An empty
                // pick list means no restriction, not "show nothing".
                if (this._pickedReports == null || this._pickedReports.Count <= 0 || this._pickedReports.Contains(report))
                {
                    if (report.Type == ReportType.Standard)
                    {
                        if (allowStandardReports)
                        {
                            NodeData nodeData = new NodeData(ReportingStructureMode.StandardReport, report);

                            // Report nodes pass false to AddChild, unlike folder nodes.
                            ITreeNode treeNode = parentNode.AddChild(report.LocalizedName, false, parentNode.Level + 1, nodeData);
                            treeNode.ToolTip = report.Description;

                            treeNode.OpenedIcon = treeNode.OpenedHighlightIcon = treeNode.StandardIcon = treeNode.HighlightIcon = 75;

                            bool allowSelect = (this._selectionStructureMode & ReportingStructureMode.StandardReport) == ReportingStructureMode.StandardReport;
                            treeNode.IsSelectable = AllowVisualSelect ? true : allowSelect;
                            treeNode.HasCheckBox = _allowCheckboxes ? allowSelect : false;
                            treeNode.CheckBoxDisabled = this._readOnlySelect;
                        }
                    }
                    else if (report.Type == ReportType.Link)
                    {
                        if (allowReportLinks)
                        {
                            NodeData nodeData = new NodeData(ReportingStructureMode.StandardReportLink, report);

                            ITreeNode treeNode = parentNode.AddChild(report.LocalizedName, false, parentNode.Level + 1, nodeData);
                            treeNode.ToolTip = report.Description;

                            treeNode.OpenedIcon = treeNode.OpenedHighlightIcon = treeNode.StandardIcon = treeNode.HighlightIcon = 413;

                            bool allowSelect = (this._selectionStructureMode & ReportingStructureMode.StandardReportLink) == ReportingStructureMode.StandardReportLink;
                            treeNode.IsSelectable = AllowVisualSelect ? true : allowSelect;
                            treeNode.HasCheckBox = _allowCheckboxes ? allowSelect : false;
                            treeNode.CheckBoxDisabled = this._readOnlySelect;
                        }
                    }
                    else if (report.Type == ReportType.Snapshot)
                    {
                        if (allowReportSnapshots)
                        {
                            NodeData nodeData = new NodeData(ReportingStructureMode.StandardReportSnapshot, report);
                            
                            ITreeNode treeNode = parentNode.AddChild(report.LocalizedName, false, parentNode.Level + 1, nodeData);
                            treeNode.ToolTip = report.Description;

                            treeNode.OpenedIcon = treeNode.OpenedHighlightIcon = treeNode.StandardIcon = treeNode.HighlightIcon = 416;

                            bool allowSelect = (this._selectionStructureMode & ReportingStructureMode.StandardReportSnapshot) == ReportingStructureMode.StandardReportSnapshot;
                            treeNode.IsSelectable = AllowVisualSelect ? true : allowSelect;
                            treeNode.HasCheckBox = _allowCheckboxes ? allowSelect : false;
                            treeNode.CheckBoxDisabled = this._readOnlySelect;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works like LoadStandardFolder for style folders: it uses the StyleFolderPath flag, skips
        /// sub-folders of other types, and applies the context only when the context is a style
        /// folder.
        /// </summary>
        protected void LoadStyleFolder(IFolder folder, ITreeNode parentNode)
        {
            if (folder.Folders != null)
            {
                bool allowFolders = (this._structureMode & ReportingStructureMode.StyleFolderPath) == ReportingStructureMode.StyleFolderPath;

                foreach (IFolder subFolder in folder.Folders)
                {
                    if (subFolder.Type == FolderType.Style)
                    {
                        if (this._folderStructContext != null && this._folderStructContext.Type == FolderType.Style)
                        {
                            bool found = false;

                            if (CompareFolderStructureContext(this._folderStructContext, subFolder))
                            {
                                found = true;
                            }
                            else
                            {
                                IFolder parent = this._folderStructContext.Parent;
                                if (parent != null && CompareFolderStructureContext(subFolder, parent))
                                {
                                    found = true;
                                }
                            }

                            if (!found)
                            {
                                continue;
                            }
                        }

                        if (allowFolders)
                        {
                            NodeData nodeData = new NodeData(ReportingStructureMode.StyleFolderPath, subFolder);
                            
                            ITreeNode treeNode = parentNode.AddChild(subFolder.LocalizedName, true, parentNode.Level + 1, nodeData);
                            treeNode.ToolTip = subFolder.Description;

                            treeNode.OpenedIcon = treeNode.OpenedHighlightIcon = 96;
                            treeNode.StandardIcon = treeNode.HighlightIcon = 97;

                            bool allowSelect = (this._selectionStructureMode & ReportingStructureMode.StyleFolderPath) == ReportingStructureMode.StyleFolderPath;
                            treeNode.IsSelectable = AllowVisualSelect ? true : allowSelect;
                            treeNode.HasCheckBox = _allowCheckboxes ? allowSelect : false;
                            treeNode.CheckBoxDisabled = this._readOnlySelect;
                        }
                        else
                        {
                            // Flattens the style sub-folder's whole branch into parentNode through
                            // LoadAllStyleReports.
                            this.LoadAllStyleReports(subFolder, parentNode);
                        }
                    }
                }
            }
            if (folder.Reports != null)
            {
                this.LoadStyleReports(folder.Reports, parentNode);
            }
        }

        /// <summary>
        /// Adds only style reports, and honors the picked-report list the same way LoadReports
        /// does.
        /// </summary>
        protected void LoadStyleReports(IReports reports, ITreeNode parentNode)
        {
            bool allowStyleReports = (this._structureMode & ReportingStructureMode.StyleReport) == ReportingStructureMode.StyleReport;

            // Returning before the loop means nothing from this collection is added when style
            // reports are off.
            if (!allowStyleReports)
            {
                return;
            }

            foreach (IReportBase report in reports)
            {
                if (this._pickedReports == null || this._pickedReports.Count <= 0 || this._pickedReports.Contains(report))
                {
                    if (report.Type == ReportType.Style)
                    {
                        NodeData nodeData = new NodeData(ReportingStructureMode.StyleReport, report);

                        ITreeNode treeNode = parentNode.AddChild(report.LocalizedName, false, parentNode.Level + 1, nodeData);
                        treeNode.ToolTip = report.Description;

                        treeNode.OpenedIcon = treeNode.OpenedHighlightIcon = treeNode.StandardIcon = treeNode.HighlightIcon = 75;

                        bool allowSelect = (this._selectionStructureMode & ReportingStructureMode.StyleReport) == ReportingStructureMode.StyleReport;
                        treeNode.IsSelectable = AllowVisualSelect ? true : allowSelect;
                        treeNode.HasCheckBox = _allowCheckboxes ? allowSelect : false;
                        treeNode.CheckBoxDisabled = this._readOnlySelect;
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first flattening, the same as LoadAllReports, but every collection goes through
        /// LoadStyleReports, so only style reports are added.
        /// </summary>
        protected void LoadAllStyleReports(IFolder folder, ITreeNode parentNode)
        {
            if (folder.Folders != null)
            {
                foreach (IFolder subFolder in folder.Folders)
                {
                    LoadAllStyleReports(subFolder, parentNode);
                }
            }
            if (folder.Reports != null)
            {
                LoadStyleReports(folder.Reports, parentNode);
            }
        }

        /// <summary>
        /// Adds the placeholder node. Its selectability depends on the Empty flag in
        /// SelectionStructureMode, not in StructureMode, which only decides whether
        /// LoadReportingSystem calls this.
        /// </summary>
        protected void LoadEmptyItem(ITreeNode parentNode)
        {
            bool allowEmpty = (this._selectionStructureMode & ReportingStructureMode.Empty) == ReportingStructureMode.Empty;

            NodeData nodeData = new NodeData(ReportingStructureMode.Empty);

            // This AddChild overload takes only the text, so UserData is set afterwards. The Empty
            // kind lets SelectedData and the sort treat the node as having no report.
            ITreeNode treeNode = parentNode.AddChild(Strings.ReportBrowserEmptyItem);
            treeNode.UserData = nodeData;
            treeNode.ToolTip = Strings.ReportBrowserEmptyItemDescription;
            treeNode.IsSelectable = AllowVisualSelect ? true : allowEmpty;
            treeNode.HasCheckBox = _allowCheckboxes ? allowEmpty : false;
            treeNode.CheckBoxDisabled = this._readOnlySelect;
        }

        /// <summary>
        /// Works like LoadStandardFolder for template folders: it uses the TemplateFolderPath flag,
        /// skips sub-folders of other types, and applies the context only when the context is a
        /// template folder.
        /// </summary>
        protected void LoadTemplateFolder(IFolder folder, ITreeNode parentNode)
        {
            if (folder.Folders != null)
            {
                bool allowFolders = (this._structureMode & ReportingStructureMode.TemplateFolderPath) == ReportingStructureMode.TemplateFolderPath;

                foreach (IFolder subFolder in folder.Folders)
                {
                    if (subFolder.Type == FolderType.Template)
                    {
                        if (this._folderStructContext != null && this._folderStructContext.Type == FolderType.Template)
                        {
                            bool found = false;

                            if (CompareFolderStructureContext(this._folderStructContext, subFolder))
                            {
                                found = true;
                            }
                            else
                            {
                                IFolder parent = this._folderStructContext.Parent;
                                if (parent != null && CompareFolderStructureContext(subFolder, parent))
                                {
                                    found = true;
                                }
                            }

                            if (!found)
                            {
                                continue;
                            }
                        }
                        if (allowFolders)
                        {
                            NodeData nodeData = new NodeData(ReportingStructureMode.TemplateFolderPath, subFolder); ;
                            
                            ITreeNode treeNode = parentNode.AddChild(subFolder.LocalizedName, true, parentNode.Level + 1, nodeData);
                            treeNode.ToolTip = subFolder.Description;

                            treeNode.OpenedIcon = treeNode.OpenedHighlightIcon = 99;
                            treeNode.StandardIcon = treeNode.HighlightIcon = 100;

                            bool allowSelect = (this._selectionStructureMode & ReportingStructureMode.TemplateFolderPath) == ReportingStructureMode.TemplateFolderPath;
                            treeNode.IsSelectable = AllowVisualSelect ? true : allowSelect;
                            treeNode.HasCheckBox = _allowCheckboxes ? allowSelect : false;
                            treeNode.CheckBoxDisabled = this._readOnlySelect;
                        }
                        else
                        {
                            // Flattens the template sub-folder's whole branch into parentNode
                            // through LoadAllTemplates.
                            this.LoadAllTemplates(subFolder, parentNode);
                        }
                    }
                }
            }
            if (folder.Reports != null)
            {
                this.LoadTemplates(folder.Reports, parentNode);
            }
        }

        /// <summary>
        /// Adds only template reports, after the Template flag check and with the same
        /// picked-report rule as the other report loaders.
        /// </summary>
        protected void LoadTemplates(IReports reports, ITreeNode parentNode)
        {
            bool allowTemplates = (this._structureMode & ReportingStructureMode.Template) == ReportingStructureMode.Template;

            if (!allowTemplates)
            {
                return;
            }

            foreach (IReportBase report in reports)
            {
                if (this._pickedReports == null || this._pickedReports.Count <= 0 || this._pickedReports.Contains(report))
                {
                    if (report.Type == ReportType.Template)
                    {
                        NodeData nodeData = new NodeData(ReportingStructureMode.Template, report);

                        ITreeNode treeNode = parentNode.AddChild(report.LocalizedName, false, parentNode.Level + 1, nodeData);
                        treeNode.ToolTip = report.Description;

                        treeNode.OpenedIcon = treeNode.OpenedHighlightIcon = treeNode.StandardIcon = treeNode.HighlightIcon = 440;

                        bool allowSelect = (this._selectionStructureMode & ReportingStructureMode.Template) == ReportingStructureMode.Template;
                        treeNode.IsSelectable = AllowVisualSelect ? true : allowSelect;
                        treeNode.HasCheckBox = _allowCheckboxes ? allowSelect : false;
                        treeNode.CheckBoxDisabled = this._readOnlySelect;
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first flattening like LoadAllReports, passing each collection to LoadTemplates, so
        /// only templates are added.
        /// </summary>
        protected void LoadAllTemplates(IFolder folder, ITreeNode parentNode)
        {
            if (folder.Folders != null)
            {
                foreach (IFolder subFolder in folder.Folders)
                {
                    LoadAllTemplates(subFolder, parentNode);
                }
            }
            if (folder.Reports != null)
            {
                this.LoadTemplates(folder.Reports, parentNode);
            }
        }

        #endregion
		#region Internal members
		//
		// Internal properties
		//
        public IListBaseDocument ListViewDocument
		{
			// Exposes the tree the loaders fill. It is created once in the constructor and never
			// replaced.
			get
			{
				return _listViewDoc;
			}
		}

        /// <summary>
        /// Returns the report behind the tree's active selected node. It is null when nothing is
        /// active, when the node has no NodeData, or when the node is the catalog, a folder or the
        /// Empty item, because their NodeData carries no report.
        /// </summary>
        public object SelectedData
        {
            get
            {
                ITreeNodeCollection nodes = _listViewDoc.GetSelection();
                if (nodes != null && nodes.ActiveNode != null)
                {
                    NodeData nodeData = nodes.ActiveNode.UserData as NodeData;
                    if (nodeData != null)
                    {
                        return nodeData.Report;
                    }
                }

                return null;
            }
        }
        #endregion

        /// <summary>
        /// The user data attached to each node the loaders create. The kind is always set. A report
        /// node carries only Report, a folder node only Folder, and the catalog and Empty nodes
        /// carry neither.
        /// </summary>
        public class NodeData
        {
            private ReportingStructureMode _itemType;

            private IReportBase _report;

            private IFolder _folder;

            public ReportingStructureMode ItemType
            {
                get
                {
                    return _itemType;
                }
            }

            public IReportBase Report
            {
                get
                {
                    return _report;
                }
            }

            public IFolder Folder
            {
                get
                {
                    return _folder;
                }
            }

            public NodeData(ReportingStructureMode itemType)
            {
                this._itemType = itemType;
            }

            public NodeData(ReportingStructureMode itemType, IReportBase report)
            {
                this._itemType = itemType;
                this._report = report;
            }

            public NodeData(ReportingStructureMode itemType, IFolder folder)
            {
                this._itemType = itemType;
                this._folder = folder;
            }
        }

        /// <summary>
        /// Implemented by callers and assigned through FolderFilter. A false result drops a
        /// top-level folder together with everything below it.
        /// </summary>
        public interface IFolderFilter
        {
            bool IsMatch(IFolder folder);
        }

        /// <summary>
        /// Orders nodes by the catalog's own folder and report positions. Wherever that gives 0 or
        /// cannot be applied, it falls back to the nodes' current indexes, which mostly keeps
        /// insertion order.
        /// </summary>
        protected class SortingComparer : IComparer
        {
            private IReportCatalog _reportCatalog;

            public SortingComparer(IReportCatalog reportCatalog)
            {
                this._reportCatalog = reportCatalog;
            }

            public int Compare(object x, object y)
            {
                ITreeNode node1 = x as ITreeNode;
                ITreeNode node2 = y as ITreeNode;

                // Objects that are not tree nodes compare as equal, and their indexes are not
                // consulted.
                if (node1 == null || node2 == null)
                {
                    return 0;
                }

                int rasult = 0;

                NodeData nodeData1 = node1.UserData as NodeData;
                NodeData nodeData2 = node2.UserData as NodeData;

                if (this._reportCatalog != null && nodeData1 != null && nodeData2 != null)
                {
                    // Uses the catalog's folder order only when both kinds share a bit with
                    // ReportingStructureMode.Folder. A folder compared with a report goes to the
                    // report branch, finds a null Report and falls through to the index order.
                    if ((nodeData1.ItemType & ReportingStructureMode.Folder) != 0 && (nodeData2.ItemType & ReportingStructureMode.Folder) != 0)
                    {
                        if (nodeData1.Folder != null && nodeData2.Folder != null)
                        {
                            rasult = this._reportCatalog.FolderPositionComparison(nodeData1.Folder, nodeData2.Folder);
                        }
                    }
                    else
                    {
                        if (nodeData1.Report != null && nodeData2.Report != null)
                        {
                            rasult = this._reportCatalog.ReportPositionComparison(nodeData1.Report, nodeData2.Report);
                        }
                    }
                }

                // For example, two reports the catalog ranks equally, at indexes 3 and 5, give a
                // negative result, so the one added first stays first.
                if (rasult == 0)
                {
                    return node1.Index.CompareTo(node2.Index);
                }
                else
                {
                    return rasult;
                }
            }
        }
	}
}
