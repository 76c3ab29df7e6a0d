/*
 * Builds the node tree behind a context browser. The constructor creates a custom-sorted
 * ListDocBase, the root loaders add one folder node per category, and the per-category loaders add
 * leaf nodes from the OLAP lists, the common variables, the local report context and the report
 * that owns it. StructureMode decides which categories and item kinds appear.
 * SelectionStructureMode and the two allow flags decide which leaves are selectable or checkable.
 * The context-object loaders test each item against StructureContext and skip entries found in
 * ForbiddenItems. Every loader reads these settings from fields at call time, so they must be set
 * before loading. Each node carries NodeData or CustomNodeData, which SortingComparer uses to
 * order siblings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using QuateTo.ObjectModel;
using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor;
using AlnoLix.ObjectModel;
using QuaneRaControls;
using Torvodex.Olap.ObjectModel;
using IList = Torvodex.Olap.ObjectModel.IList;

namespace EltaNor.Controls
{
    /// <summary>
    /// Use for context browser doc inheritence
    /// </summary>
    public abstract class ContextBrowserDocumentBase
    {
        /// <summary>
        /// Source of Lists for LoadGlobalLists, which reads it without a guard. LoadGlobalContext
        /// adds the global lists folder only when this is set.
        /// </summary>
        private IOlapSubSystem _olapSystem;
        /// <summary>
        /// Source of Variables for LoadGlobalVariables, which needs it set. LoadGlobalContext adds
        /// the global variables folder only when this is non-null.
        /// </summary>
        private ICommonSubSystem _commonSystem;

        /// <summary>
        /// Report context behind report variables, list views and hyper blocks; its Parent supplies
        /// points of view. When it is null, those loaders return without adding anything.
        /// </summary>
        private IReportContext _localContext;
        /// <summary>
        /// Object tested against every loaded item so that it is left out of the tree. When it is
        /// an expression object, the list view and hyper block loaders compare its Parent instead.
        /// </summary>
        private IContextObject _structContext;
        /// <summary>
        /// Created lazily by ForbiddenItems; the loaders treat null the same as an empty list.
        /// </summary>
        private List<IContextObject> _forbiddenItems;

        /// <summary>
        /// Folder caption for LoadCustomDataList; null or empty falls back to "Custom data".
        /// </summary>
        private string _customDataListCaption;
        /// <summary>
        /// Items shown under the custom folder, each labelled with its ToString; it must be
        /// non-null when LoadCustomDataList runs.
        /// </summary>
        private IList<object> _customDataList;

        /// <summary>
        /// Bit flags choosing which categories and item kinds are loaded; defaults to All.
        /// </summary>
        private ContextStructureMode _structureMode = ContextStructureMode.All;
        /// <summary>
        /// Bit flags deciding which item kinds get a checkbox and, when visual selection is off,
        /// which leaves are selectable; a leaf qualifies only if every bit of its item type is set
        /// here.
        /// </summary>
        private ContextStructureMode _selectionStructureMode = ContextStructureMode.All;

        /// <summary>
        /// Tree model filled by the loaders; it is created once in the constructor and never
        /// replaced.
        /// </summary>
        private ListDocBase _listViewDoc;

        /// <summary>
        /// Copied into each loaded leaf's CheckBoxDisabled, so checkboxes stay visible but cannot
        /// be toggled.
        /// </summary>
        private bool _readOnlySelect;

        /// <summary>
        /// When true, every loaded leaf is selectable whatever SelectionStructureMode says.
        /// </summary>
        private bool _allowVisualSelect;
        /// <summary>
        /// When false, no loaded leaf gets a checkbox; only the constructors set it.
        /// </summary>
        private bool _allowCheckboxes;


        protected IOlapSubSystem OlapSystem
        {
            get
            {
                return _olapSystem;
            }
            set
            {
                _olapSystem = value;
            }
        }

        protected ICommonSubSystem CommonSystem
        {
            get
            {
                return _commonSystem;
            }
            set
            {
                _commonSystem = value;
            }
        }

        public IReportContext LocalContext
        {
            get
            {
                return _localContext;
            }
            // Assigning a local context clears StructureContext, so setting LocalContext after
            // StructureContext discards the structure context.
            set
            {
                _localContext = value;
                _structContext = null;
            }
        }

        public IContextObject StructureContext
        {
            get
            {
                return _structContext;
            }
            // Derives the local context from the object through GetLocalContext before storing it.
            // A global list or variable yields null, and the report categories then load nothing.
            set
            {
                _localContext = GetLocalContext(value);
                _structContext = value;
            }
        }

        /// <summary>
        /// Lazily creates the list, so reading the property never returns null. The loaders match
        /// entries with List.Contains, which relies on the context objects' Equals.
        /// </summary>
        public List<IContextObject> ForbiddenItems
        {
            get
            {
                if (_forbiddenItems == null)
                {
                    _forbiddenItems = new List<IContextObject>();
                }
                return _forbiddenItems;
            }
        }

        public string CustomDataListCaption
        {
            get
            {
                return _customDataListCaption;
            }
            set
            {
                _customDataListCaption = value;
            }
        }

        public IList<object> CustomDataList
        {
            get
            {
                return _customDataList;
            }
            set
            {
                _customDataList = value;
            }
        }

        public ContextStructureMode StructureMode
        {
            get
            {
                return _structureMode;
            }
            set
            {
                _structureMode = value;
            }
        }

        public ContextStructureMode SelectionStructureMode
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
                _readOnlySelect = value;
            }
        }

        protected bool AllowVisualSelect
        {
            get
            {
                return _allowVisualSelect;
            }
            set
            {
                _allowVisualSelect = value;
            }
        }

        /// <summary>
        /// Exposes the tree model as an interface; there is no setter, so callers always see the
        /// instance built in the constructor.
        /// </summary>
        public IListBaseDocument ListViewDocument
        {
            get
            {
                return _listViewDoc;
            }
        }


        /// <summary>
        /// Sorting is Custom and Ascending through SortingComparer, so sibling order comes from
        /// NodeData.Compare, with insertion index as the tie break.
        /// </summary>
        public ContextBrowserDocumentBase()
        {
            _listViewDoc = new ListDocBase();
            _listViewDoc.SortingMode = SortMode.Custom;
            _listViewDoc.SortingOrder = SortOrder.Ascending;
            _listViewDoc.SortingComparer = new SortingComparer();

            _allowVisualSelect = true;
            _allowCheckboxes = true;
        }

        /// <summary>
        /// Chains to the default constructor first so the list document and its sorting exist, then
        /// overrides both flags.
        /// </summary>
        public ContextBrowserDocumentBase(bool allowCheckboxes, bool allowVisualSelect)
            : this()
        {
            _allowCheckboxes = allowCheckboxes;
            _allowVisualSelect = allowVisualSelect;
        }

        /// <summary>
        /// Payload attached to each tree node. ItemType drives sorting and UserData carries the
        /// underlying object. IsFolder is false unless the bool constructor sets it.
        /// </summary>
        public abstract class NodeDataBase
        {
            bool _isFolder;

            public abstract ContextStructureMode ItemType
            {
                get;
            }

            public abstract object UserData
            {
                get;
            }

            public bool IsFolder
            {
                get
                {
                    return _isFolder;
                }
            }


            public NodeDataBase()
            {
                _isFolder = false;
            }

            public NodeDataBase(bool isFolder)
            {
                _isFolder = isFolder;
            }
        }


        /// <summary>
        /// Payload for context-object nodes. The one-argument constructor makes a category folder
        /// with a null ContextObject; the two-argument one makes a leaf.
        /// </summary>
        public class NodeData : NodeDataBase
        {
            ContextStructureMode _itemType;
            IContextObject _contextObject;

            public IContextObject ContextObject
            {
                get
                {
                    return _contextObject;
                }
            }

            public override ContextStructureMode ItemType
            {
                get
                {
                    return _itemType;
                }
            }

            public override object UserData
            {
                get
                {
                    return _contextObject;
                }
            }


            public NodeData(ContextStructureMode itemType, IContextObject contextObject)
            {
                _itemType = itemType;
                _contextObject = contextObject;
            }

            public NodeData(ContextStructureMode itemType)
                : base(true)
            {
                _itemType = itemType;
                _contextObject = null;
            }


            /// <summary>
            /// Orders two nodes. Different item types order by the enum's numeric value, except
            /// that two global system kinds, or two report system kinds, count as one group. Within
            /// a type or group, leaves compare case-insensitively under the current UI culture, by
            /// UniqueName or, for hyper blocks and list views, by Name. Folders, missing context
            /// objects and inner objects of the wrong interface give 0.
            /// </summary>
            public static int Compare(NodeData x, NodeData y)
            {
                // Becomes true when both items are global system kinds or both are report system
                // kinds. For example, GlobalSystemUserVariable against GlobalSystemVariable is
                // then sorted by name instead of by enum value.
                bool result = false;

                if ((x.ItemType & (ContextStructureMode.GlobalSystemVariable | ContextStructureMode.GlobalSystemUserVariable)) != 0)
                {
                    if ((y.ItemType & (ContextStructureMode.GlobalSystemVariable | ContextStructureMode.GlobalSystemUserVariable)) != 0)
                    {
                        result = true;
                    }
                }
                else if ((x.ItemType & (ContextStructureMode.ReportSystemVariable | ContextStructureMode.ReportSystemUserVariable)) != 0)
                {
                    if ((y.ItemType & (ContextStructureMode.ReportSystemVariable | ContextStructureMode.ReportSystemUserVariable)) != 0)
                    {
                        result = true;
                    }
                }

                // Example: GlobalUserVariable against GlobalSystemVariable leaves result false;
                // since the types differ, the else branch orders them by enum value.
                if (x.ItemType == y.ItemType || result)
                {
                    // Folders, and any pair lacking a context object, skip the name comparison and
                    // fall through to return 0.
                    if ((!x.IsFolder) && (!y.IsFolder) && x.ContextObject != null && y.ContextObject != null)
                    {
                        // The branch is chosen by x's item type alone; y is known to have the same
                        // type or to be in the same system group.
                        if (x.ItemType == ContextStructureMode.GlobalList)
                        {
                            IList listX = x.ContextObject.InnerObject as IList;
                            IList listY = y.ContextObject.InnerObject as IList;

                            if (listX != null && listY != null)
                            {
                                return string.Compare(listX.UniqueName, listY.UniqueName, true,Thread.CurrentThread.CurrentUICulture);
                            }
                        }
                        else if ((x.ItemType & ContextStructureMode.GlobalVariable) != 0)
                        {
                            IVariable varX = x.ContextObject.InnerObject as IVariable;
                            IVariable varY = y.ContextObject.InnerObject as IVariable;

                            if (varX != null && varY != null)
                            {
                                return string.Compare(varX.UniqueName, varY.UniqueName, true,Thread.CurrentThread.CurrentUICulture);
                            }
                        }
                        else if ((x.ItemType & ContextStructureMode.ReportVariable) != 0)
                        {
                            IReportVariable reportVarX = x.ContextObject.InnerObject as IReportVariable;
                            IReportVariable reportVarY = y.ContextObject.InnerObject as IReportVariable;

                            if (reportVarX != null && reportVarY != null)
                            {
                                // System variables sort first: x non-system against y system
                                // returns 1, and the reverse returns -1. Name comparison runs only
                                // when both have the same flag.
                                if (reportVarX.IsSystemVariable != reportVarY.IsSystemVariable)
                                {
                                    if (!reportVarX.IsSystemVariable)
                                    {
                                        return 1;
                                    }
                                    else
                                    {
                                        return -1;
                                    }
                                }

                                return string.Compare(reportVarX.UniqueName, reportVarY.UniqueName, true,Thread.CurrentThread.CurrentUICulture);
                            }
                        }
                        else if (x.ItemType == ContextStructureMode.HyperBlock || x.ItemType == ContextStructureMode.ListView)
                        {
                            IReportObject reportObjX = x.ContextObject.InnerObject as IReportObject;
                            IReportObject reportObjY = y.ContextObject.InnerObject as IReportObject;

                            if (reportObjX != null && reportObjY != null)
                            {
                                return string.Compare(reportObjX.Name, reportObjY.Name, true,Thread.CurrentThread.CurrentUICulture);
                            }
                        }
                        else if (x.ItemType == ContextStructureMode.PointOfView)
                        {
                            IPointOfView povX = x.ContextObject.InnerObject as IPointOfView;
                            IPointOfView povY = y.ContextObject.InnerObject as IPointOfView;

                            if (povX != null && povY != null)
                            {
                                return string.Compare(povX.UniqueName, povY.UniqueName, true,Thread.CurrentThread.CurrentUICulture);
                            }
                        }
                    }
                }
                else
                {
                    // The lower enum value comes first. This branch never returns 0, so two
                    // different, ungrouped types never tie.
                    if (x.ItemType < y.ItemType)
                    {
                        return -1;
                    }
                    else
                    {
                        return 1;
                    }
                }

                return 0;
            }
        }


        /// <summary>
        /// Payload for custom-data nodes. ItemType is always None; the parameterless constructor
        /// makes the folder with null UserData, and the other constructor makes a leaf.
        /// SortingComparer keeps insertion order for these nodes because they are not NodeData.
        /// </summary>
        public class CustomNodeData : NodeDataBase
        {
            object _userData;

            public override ContextStructureMode ItemType
            {
                get
                {
                    return ContextStructureMode.None;
                }
            }

            public override object UserData
            {
                get
                {
                    return _userData;
                }
            }


            public CustomNodeData() : base(true)
            {
                _userData = null;
            }

            public CustomNodeData(object userData)
            {
                _userData = userData;
            }
        }


        #region Data loading
        /// <summary>
        /// Implemented by subclasses; the protected loaders below fill a given parent folder with
        /// leaves.
        /// </summary>
        public abstract void ExpandFolders(ContextStructureMode folderTypes);

        /// <summary>
        /// Adds up to two empty folder nodes at level 0 under the root. Leaves are added later by
        /// LoadGlobalLists and LoadGlobalVariables under these folders. The folders are neither
        /// selectable nor checkable.
        /// </summary>
        protected void LoadGlobalContext()
        {
            ITreeNode rootNode = _listViewDoc.RootNode;

            // GlobalList must be fully contained in StructureMode, while the variables folder
            // below needs only one shared bit with GlobalVariable.
            if (_olapSystem != null && (_structureMode & ContextStructureMode.GlobalList) == ContextStructureMode.GlobalList)
            {
                ITreeNode globalListsNode = rootNode.AddChild(Resources.Strings.VariablesBrowser_Node_GlobalLists,
                    true, 0, new NodeData(ContextStructureMode.GlobalList));
                globalListsNode.ToolTip = Resources.Strings.VariablesBrowser_Node_GlobalLists;
                globalListsNode.IsSelectable = false;
                globalListsNode.HasCheckBox = false;
            }

            if (_commonSystem != null && (_structureMode & ContextStructureMode.GlobalVariable) != 0)
            {
                ITreeNode globalVarsNode = rootNode.AddChild(Resources.Strings.VariablesBrowser_Node_GlobalVariables,
                    true, 0, new NodeData(ContextStructureMode.GlobalVariable));
                globalVarsNode.ToolTip = Resources.Strings.VariablesBrowser_Node_GlobalVariables;
                globalVarsNode.IsSelectable = false;
                globalVarsNode.HasCheckBox = false;
            }
        }

        /// <summary>
        /// Adds the four report-category folders under the root, each gated only by StructureMode.
        /// It does not check _localContext, so a folder can appear that its loader later leaves
        /// empty.
        /// </summary>
        protected void LoadLocalContext()
        {
            ITreeNode rootNode = _listViewDoc.RootNode;

            if ((_structureMode & ContextStructureMode.ReportVariable) != 0)
            {
                ITreeNode reportVarsNode = rootNode.AddChild(Resources.Strings.VariablesBrowser_Node_ReportVariables,
                    true, 0, new NodeData(ContextStructureMode.ReportVariable));
                reportVarsNode.ToolTip = Resources.Strings.VariablesBrowser_Node_ReportVariables;
                reportVarsNode.IsSelectable = false;
                reportVarsNode.HasCheckBox = false;
            }
            if ((_structureMode & ContextStructureMode.HyperBlock) == ContextStructureMode.HyperBlock)
            {
                ITreeNode hyperBlocksNode = rootNode.AddChild(Resources.Strings.VariablesBrowser_Node_HyperBlocks,
                    true, 0, new NodeData(ContextStructureMode.HyperBlock));
                hyperBlocksNode.ToolTip = Resources.Strings.VariablesBrowser_Node_HyperBlocks;
                hyperBlocksNode.IsSelectable = false;
                hyperBlocksNode.HasCheckBox = false;
            }
            if ((_structureMode & ContextStructureMode.ListView) == ContextStructureMode.ListView)
            {
                ITreeNode listViewsNode = rootNode.AddChild(Resources.Strings.VariablesBrowser_Node_ListViews,
                    true, 0, new NodeData(ContextStructureMode.ListView));
                listViewsNode.ToolTip = Resources.Strings.VariablesBrowser_Node_ListViews;
                listViewsNode.IsSelectable = false;
                listViewsNode.HasCheckBox = false;
            }
            if ((_structureMode & ContextStructureMode.PointOfView) == ContextStructureMode.PointOfView)
            {
                ITreeNode povsNode = rootNode.AddChild(Resources.Strings.VariablesBrowser_Node_PointOfViews,
                    true, 0, new NodeData(ContextStructureMode.PointOfView));
                povsNode.ToolTip = Resources.Strings.VariablesBrowser_Node_PointOfViews;
                povsNode.IsSelectable = false;
                povsNode.HasCheckBox = false;
            }
        }

        /// <summary>
        /// Returns unless every GlobalList bit is in StructureMode. It then adds a leaf for each
        /// list whose Type has the Global flag and that is accessible. It dereferences _olapSystem,
        /// so the OLAP subsystem must be set.
        /// </summary>
        protected void LoadGlobalLists(ITreeNode parentNode)
        {
            if ((_structureMode & ContextStructureMode.GlobalList) != ContextStructureMode.GlobalList)
            {
                return;
            }

            foreach (IList olapList in _olapSystem.Lists)
            {
                if ((olapList.Type & ListType.Global) == ListType.Global && (olapList as IGlobalList).IsAccessible)
                {
                    IContextObject context = olapList.ContextObject;
                    // A list is skipped only when the structure context is a List with the same
                    // ID; a null structure context, or one of another type, lets every list
                    // through.
                    if (_structContext == null || _structContext.Type != ContextObjectType.List || _structContext.ID != context.ID)
                    {
                        if (_forbiddenItems == null || !_forbiddenItems.Contains(context))
                        {
                            NodeData nodeData = new NodeData(ContextStructureMode.GlobalList, context);
                            ITreeNode newNode = parentNode.AddChild(olapList.UniqueName, false, parentNode.Level + 1, nodeData);
                            newNode.ToolTip = olapList.Description;
                            // With _allowVisualSelect true the node is selectable regardless. A
                            // checkbox still needs _allowCheckboxes and the full GlobalList bits
                            // in SelectionStructureMode, and ReadOnlySelect then disables it. The
                            // other leaf loaders repeat this rule.
                            bool isSelectable = (_selectionStructureMode & ContextStructureMode.GlobalList) == ContextStructureMode.GlobalList;
                            newNode.IsSelectable = _allowVisualSelect ? true : isSelectable;
                            newNode.HasCheckBox = !_allowCheckboxes ? false : isSelectable;
                            newNode.CheckBoxDisabled = _readOnlySelect;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Classifies each variable into one of three kinds; IsSystemUserVariable is consulted only
        /// when IsSystemVariable is true. There is no up-front mode check, and _commonSystem must
        /// be set.
        /// </summary>
        protected void LoadGlobalVariables(ITreeNode parentNode)
        {
            foreach (IVariable variable in _commonSystem.Variables)
            {
                ContextStructureMode itemType = variable.IsSystemVariable ?
                    variable.IsSystemUserVariable ? ContextStructureMode.GlobalSystemUserVariable : ContextStructureMode.GlobalSystemVariable :
                    ContextStructureMode.GlobalUserVariable;

                // One shared bit is enough for the variable to be shown, but selectability below
                // needs all bits. So if StructureMode includes GlobalSystemVariable but
                // SelectionStructureMode lacks it, those variables appear with no checkbox and are
                // selectable only through visual selection.
                if ((_structureMode & itemType) != 0)
                {
                    IContextObject context = variable.ContextObject;

                    if (_structContext == null || _structContext.Type != ContextObjectType.Variable || _structContext.ID != context.ID)
                    {
                        if (_forbiddenItems == null || !_forbiddenItems.Contains(context))
                        {
                            NodeData nodeData = new NodeData(itemType, context);
                            ITreeNode newNode = parentNode.AddChild(variable.UniqueName, false, parentNode.Level + 1, nodeData);
                            newNode.ToolTip = variable.Description;
                            bool isSelectable = (_selectionStructureMode & itemType) == itemType;
                            newNode.IsSelectable = _allowVisualSelect ? true : isSelectable;
                            newNode.HasCheckBox = !_allowCheckboxes ? false : isSelectable;
                            newNode.CheckBoxDisabled = _readOnlySelect;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same classification and filtering as LoadGlobalVariables, applied to the local context's
        /// report variables; it returns at once when no local context is set.
        /// </summary>
        protected void LoadReportVariables(ITreeNode parentNode)
        {
            if (_localContext == null)
            {
                return;
            }

            foreach (IReportVariable variable in _localContext.ReportVariables)
            {
                ContextStructureMode itemType = variable.IsSystemVariable ?
                    variable.IsSystemUserVariable ? ContextStructureMode.ReportSystemUserVariable : ContextStructureMode.ReportSystemVariable :
                    ContextStructureMode.ReportUserVariable;

                if ((_structureMode & itemType) != 0)
                {
                    IContextObject context = variable.ContextObject;

                    if (_structContext == null || _structContext.Type != ContextObjectType.Variable || _structContext.ID != context.ID)
                    {
                        if (_forbiddenItems == null || !_forbiddenItems.Contains(context))
                        {
                            NodeData nodeData = new NodeData(itemType, context);
                            ITreeNode newNode = parentNode.AddChild(variable.UniqueName, false, parentNode.Level + 1, nodeData);
                            newNode.ToolTip = variable.Description;
                            bool isSelectable = (_selectionStructureMode & itemType) == itemType;
                            newNode.IsSelectable = _allowVisualSelect ? true : isSelectable;
                            newNode.HasCheckBox = !_allowCheckboxes ? false : isSelectable;
                            newNode.CheckBoxDisabled = _readOnlySelect;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// ReportObjects holds objects of several kinds, so only those whose context type is
        /// ListView become leaves.
        /// </summary>
        protected void LoadListViews(ITreeNode parentNode)
        {
            if (_localContext == null || (_structureMode & ContextStructureMode.ListView) != ContextStructureMode.ListView)
            {
                return;
            }

            foreach (IReportObject listView in _localContext.ReportObjects)
            {
                IContextObject context = listView.ContextObject;

                if (context.Type == ContextObjectType.ListView)
                {
                    if (_structContext != null)
                    {
                        // An expression object stands in for its owning report object, so the list
                        // view that contains it is excluded.
                        IContextObject structContext = _structContext.Type == ContextObjectType.ExpressionObject ?
                            _structContext.Parent : _structContext;

                        if (structContext.Type == ContextObjectType.ListView && structContext.ID == context.ID)
                        {
                            continue;
                        }
                    }

                    if (_forbiddenItems == null || !_forbiddenItems.Contains(context))
                    {
                        NodeData nodeData = new NodeData(ContextStructureMode.ListView, context);
                        ITreeNode newNode = parentNode.AddChild(listView.Name, false, parentNode.Level + 1, nodeData);
                        newNode.ToolTip = listView.ContextObject.ContextName;
                        bool isSelectable = (_selectionStructureMode & ContextStructureMode.ListView) == ContextStructureMode.ListView;
                        newNode.IsSelectable = _allowVisualSelect ? true : isSelectable;
                        newNode.HasCheckBox = !_allowCheckboxes ? false : isSelectable;
                        newNode.CheckBoxDisabled = _readOnlySelect;
                    }
                }
            }
        }

        /// <summary>
        /// Same filtering as LoadListViews, but selecting report objects by the context ID's type.
        /// The node level is passed as 1 rather than derived from parentNode.
        /// </summary>
        protected void LoadHyperBlocks(ITreeNode parentNode)
        {
            if (_localContext == null || (_structureMode & ContextStructureMode.HyperBlock) != ContextStructureMode.HyperBlock)
            {
                return;
            }

            foreach (IReportObject hyperBlock in _localContext.ReportObjects)
            {
                IContextObject context = hyperBlock.ContextObject;

                if (context.ID.Type ==  ContextObjectType.HyperBlock)
                {
                    if (_structContext != null)
                    {
                        IContextObject structContext = _structContext.Type == ContextObjectType.ExpressionObject ?
                            _structContext.Parent : _structContext;

                        if (structContext.Type == ContextObjectType.HyperBlock && structContext.ID == context.ID)
                        {
                            continue;
                        }
                    }

                    if (_forbiddenItems == null || !_forbiddenItems.Contains(context))
                    {
                        NodeData nodeData = new NodeData(ContextStructureMode.HyperBlock, context);
                        ITreeNode newNode = parentNode.AddChild(hyperBlock.Name, false, 1, nodeData);
                        newNode.ToolTip = hyperBlock.ContextObject.ContextName;
                        bool isSelectable = (_selectionStructureMode & ContextStructureMode.HyperBlock) == ContextStructureMode.HyperBlock;
                        newNode.IsSelectable = _allowVisualSelect ? true : isSelectable;
                        newNode.HasCheckBox = !_allowCheckboxes ? false : isSelectable;
                        newNode.CheckBoxDisabled = _readOnlySelect;
                    }
                }
            }
        }

        /// <summary>
        /// Points of view come from the report that owns the local context, and only when that
        /// parent's type is Standard. Otherwise report stays null and nothing is added.
        /// </summary>
        protected void LoadPointsOfView(ITreeNode parentNode)
        {
            IReport report = null;
            if (_localContext != null && _localContext.Parent.Type == ReportType.Standard)
            {
                report = _localContext.Parent as IReport;
            }

            if (report == null || (_structureMode & ContextStructureMode.PointOfView) != ContextStructureMode.PointOfView)
            {
                return;
            }


            foreach (IPointOfView pov in report.PointOfViews)
            {
                IContextObject context = pov.ContextObject;

                if (_structContext == null || _structContext.Type != ContextObjectType.PointOfView || _structContext.ID != context.ID)
                {
                    if (_forbiddenItems == null || !_forbiddenItems.Contains(context))
                    {
                        NodeData nodeData = new NodeData(ContextStructureMode.PointOfView, context);
                        ITreeNode newNode = parentNode.AddChild(pov.UniqueName, false, parentNode.Level + 1, nodeData);
                        newNode.ToolTip = pov.Description;
                        bool isSelectable = (_selectionStructureMode & ContextStructureMode.PointOfView) == ContextStructureMode.PointOfView;
                        newNode.IsSelectable = _allowVisualSelect ? true : isSelectable;
                        newNode.HasCheckBox = !_allowCheckboxes ? false : isSelectable;
                        newNode.CheckBoxDisabled = _readOnlySelect;
                    }
                }
            }
        }

        /// <summary>
        /// Adds the custom folder and one leaf per item. StructureMode, forbidden items and the
        /// selection settings are not applied here; only the folder is marked unselectable.
        /// </summary>
        protected void LoadCustomDataList()
        {
            ITreeNode customList = _listViewDoc.RootNode.AddChild(string.IsNullOrEmpty(_customDataListCaption) ? "Custom data" : _customDataListCaption,
                true, 0, new CustomNodeData());
            customList.IsSelectable = false;

            foreach (object dataItem in _customDataList)
            {
                customList.AddChild(dataItem.ToString(), false, customList.Level + 1, new CustomNodeData(dataItem));
            }
        }

        #endregion

        #region Static methods

        /// <summary>
        /// Maps a context object to the matching item kind, using the same system and user split as
        /// the loaders. Unknown types, or a Variable or ReportVariable whose inner object has the
        /// wrong interface, give None.
        /// </summary>
        protected static ContextStructureMode GetItemType(IContextObject contextObject)
        {
            ContextStructureMode result = ContextStructureMode.None;

            if (contextObject.Type == ContextObjectType.List)
            {
                result = ContextStructureMode.GlobalList;
            }
            else if (contextObject.Type == ContextObjectType.Variable)
            {
                IVariable globalVariable = contextObject.InnerObject as IVariable;
                if (globalVariable != null)
                {
                    if (globalVariable.IsSystemVariable)
                    {
                        if (globalVariable.IsSystemUserVariable)
                        {
                            result = ContextStructureMode.GlobalSystemUserVariable;
                        }
                        else
                        {
                            result = ContextStructureMode.GlobalSystemVariable;
                        }
                    }
                    else
                    {
                        result = ContextStructureMode.GlobalUserVariable;
                    }
                }
            }
            else if (contextObject.Type == ContextObjectType.ReportVariable)
            {
                IReportVariable reportVariable = contextObject.InnerObject as IReportVariable;
                if (reportVariable != null)
                {
                    if (reportVariable.IsSystemVariable)
                    {
                        if (reportVariable.IsSystemUserVariable)
                        {
                            result = ContextStructureMode.ReportSystemUserVariable;
                        }
                        else
                        {
                            result = ContextStructureMode.ReportSystemVariable;
                        }
                    }
                    else
                    {
                        result = ContextStructureMode.ReportUserVariable;
                    }
                }
            }
            else if (contextObject.Type == ContextObjectType.HyperBlock)
            {
                result = ContextStructureMode.HyperBlock;
            }
            else if (contextObject.Type == ContextObjectType.ListView)
            {
                result = ContextStructureMode.ListView;
            }
            else if (contextObject.Type == ContextObjectType.PointOfView)
            {
                result = ContextStructureMode.PointOfView;
            }

            return result;
        }

        /// <summary>
        /// Finds the report context that owns an object. Expression objects go through their parent
        /// report object, hyper blocks and list views through their own report object, report
        /// variables through their Parent, and a report page is the context itself. A null input
        /// and any other type, such as a global list or variable, give null.
        /// </summary>
        public static IReportContext GetLocalContext(IContextObject context)
        {
            IReportContext localContext = null;

            if (context != null)
            {
                if (context.Type == ContextObjectType.ExpressionObject)
                {
                    IReportObject reportObject = context.Parent != null ? context.Parent.InnerObject as IReportObject : null;
                    if (reportObject != null)
                    {
                        localContext = reportObject.Parent;
                    }
                }
                else if (context.Type == ContextObjectType.HyperBlock ||
                    context.Type == ContextObjectType.ListView)
                {
                    IReportObject reportObject = context.InnerObject as IReportObject;
                    if (reportObject != null)
                    {
                        localContext = reportObject.Parent;
                    }
                }
                else if (context.Type == ContextObjectType.ReportVariable)
                {
                    IReportVariable reportVariable = context.InnerObject as IReportVariable;
                    if (reportVariable != null)
                    {
                        localContext = reportVariable.Parent;
                    }
                }
                else if (context.Type == ContextObjectType.ReportPage)
                {
                    localContext = context.InnerObject as IReportContext;
                }
            }

            return localContext;
        }
        #endregion


        #region SortingComparer

        /// <summary>
        /// Tree comparer installed by the constructor; it delegates to NodeData.Compare and breaks
        /// ties by node index.
        /// </summary>
        public class SortingComparer : IComparer
        {
            public int Compare(object x, object y)
            {
                ITreeNode lheNode = x as ITreeNode;
                ITreeNode rheNode = y as ITreeNode;

                // Anything that is not a tree node compares as equal.
                if (lheNode == null || rheNode == null)
                {
                    return 0;
                }

                int result = 0;

                NodeData nodeLhe = lheNode.UserData as NodeData;
                NodeData nodeRhe = rheNode.UserData as NodeData;

                if (nodeLhe != null && nodeRhe != null)
                {
                    result = NodeData.Compare(nodeLhe, nodeRhe);
                }

                // A zero result, from equal items, folders or nodes without NodeData such as
                // custom data, falls back to Index, so those keep their insertion order.
                if (result == 0)
                {
                    return lheNode.Index.CompareTo(rheNode.Index);
                }

                return result;
            }
            #endregion
        }
    }
}
