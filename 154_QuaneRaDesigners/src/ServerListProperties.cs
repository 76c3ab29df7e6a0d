/*
 * Edits one server list model through a two-column property tree, where each property row carries
 * a NodeType in UserData and its value cell is plain text, an edit box, a label or a button that
 * drops down a shared browser document. The manager's ListSet event fills the rows from
 * ServerListModel. User actions reach the model through OnNodeEdited, OnOlapBrowserTextChanging,
 * OnTreeNodeDoubleClicked and OnButtonSubControlClick, which write TypedString or TypedBool
 * values, re-run ValidateContent and mark the manager dirty. Alias, cube, dimension and hierarchy
 * resolve as a chain, each lookup starting from the level above. The last chain that resolved is
 * kept so UpdateHierarchy can decide whether the manager must hear about a structure change. The
 * browser documents are built in the constructor before the tree, because PopulateMainTree
 * attaches them to rows.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AlnoLix.ObjectModel;
using QuaneRaControls;
using Torvodex.Olap.ObjectModel;
using EltaNor.Controls;
using EltaNor.FormulaEditor;
using EltaNor.OlapObjectModel;
using QuaneRa.Designers.Resources;
using QuaneRa.Executor.ListObjectModel;
using EltaNor.Common;
using QuateTo.Controls;
using EltaNor.Forms;
using QuateTo.Tools;
using ValueType = QuaneRa.Executor.ListObjectModel.ValueType;

namespace QuaneRa.Designers {
    /// <summary>
    /// ServerListProperties class.
    /// </summary>
    public partial class ServerListProperties : UserControl {

        /// <summary>
        /// Displays _document and fills the control. OnManagerListSet enables it only while the
        /// manager holds a list model.
        /// </summary>
        private ListViewTree _tree;
        /// <summary>
        /// Drop-down shared by every boolean row. Its first child has null UserData and stands for
        /// custom data; the next two carry true and false in UserData. PrepareNode shows or hides
        /// the first child for the row being edited.
        /// </summary>
        private ListDocBase _docBoolean;
        /// <summary>
        /// Drop-down for the MdxType row. In the designer application it starts with a custom-data
        /// entry whose UserData is null; after that comes one entry per CustomMDXType, with the
        /// enum value in UserData.
        /// </summary>
        private ListDocBase _mdxTypes;

        /// <summary>
        /// Holds the category rows and the property rows beneath them. GetNode finds property rows
        /// by the NodeType stored in UserData.
        /// </summary>
        private ListDocTree _document;
        /// <summary>
        /// One OLAP browser shared by the alias, cube, dimension and hierarchy rows. PrepareNode
        /// resets its context and structure modes each time one of those rows becomes selected.
        /// </summary>
        private OlapBrowserExternalDocument _olapBrowser;
        /// <summary>
        /// Member browser for the BaseElement row. PrepareNode gives it the current hierarchy
        /// before use.
        /// </summary>
        private MemberBrowserExternalDocument _memberBrowser;

        /// <summary>
        /// Supplies the list model, the application connection, the formula context and the feature
        /// flags. The constructor subscribes to its events.
        /// </summary>
        private readonly ServerDataManager _manager;
        /// <summary>
        /// Keeps the subset removed when subsets are switched off, so switching them back on
        /// restores it. OnManagerListSet clears it so a subset from another list is never restored.
        /// </summary>
        private Subset _lastSubset;
        /// <summary>
        /// The row last handed to PrepareNode. OnSelectionChanged uses it to skip re-preparing the
        /// same row, and OnNodeEdited uses it to ignore edits that come from other rows.
        /// </summary>
        private ITreeNodeExt2 _selection;

        /// <summary>
        /// The alias, cube, dimension and hierarchy as resolved when the list was loaded or last
        /// reported to the manager. UpdateHierarchy compares the current chain against these; any
        /// null among them makes the next check report a change.
        /// </summary>
        private IDatabaseAlias _lastValidAlias;
        private ICube _lastValidCube;
        private IDimension _lastValidDimension;
        private IHierarchy _lastValidHierarchy;

        /// <summary>
        /// Disposes resources of class
        /// </summary>
        /// <param name="disposing">True - all resources should be disposed <br/> otherwise - false</param>
        protected override void Dispose(bool disposing) {
            // Only the designer container is disposed here. The tree is a child control, because
            // its Parent is this control, so base.Dispose disposes it with the other child
            // controls.
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initialize UI components of designer
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }


        /// <summary>
        /// Runs when the manager loads a list, and also after a failed load. It resets per-list
        /// state, refreshes every value cell from the model, validates, and records the resolved
        /// structure chain.
        /// </summary>
        private void OnManagerListSet(object sender, EventArgs e) {
            _lastSubset = null;

            // With no model there is nothing to edit, so the whole tree is disabled rather than
            // its rows one by one.
            _tree.Enabled = _manager.ServerListModel != null;

            // Forgets the prepared row, so selecting a row after the reload runs PrepareNode again
            // against the new model.
            _selection = null;

            // With no model, errors and the value text of every row are cleared. SelectNode(-1)
            // drops the selection, so no browser stays prepared for a stale row.
            if (ListModel == null) {
                ClearErrors();
                foreach (ITreeNodeExt child in _document.RootNode.GetChilds(true))
                    child.SetColumnText((int)ColumnId.Value, string.Empty);
            
                _document.SelectNode(-1);
                return;
            }



            // The captions come straight from the model's typed values. These calls expect the
            // model to hold non-null Alias, CubeUName, DimensionUName, HierarchyUName and boolean
            // entries.
            GetNode(NodeType.Alias).SetColumnText((int)ColumnId.Value, ListModel.Alias.Caption);
            GetNode(NodeType.Cube).SetColumnText((int)ColumnId.Value, ListModel.CubeUName.Caption);
            GetNode(NodeType.Dimension).SetColumnText((int)ColumnId.Value, ListModel.DimensionUName.Caption);
            GetNode(NodeType.Hierarchy).SetColumnText((int)ColumnId.Value, ListModel.HierarchyUName.Caption);
            GetNode(NodeType.Distinct).SetColumnText((int)ColumnId.Value, ListModel.Distinct.Caption);
            GetNode(NodeType.Hierarchized).SetColumnText((int)ColumnId.Value, ListModel.Hierarchized.Caption);
            GetNode(NodeType.InvertHierarchy).SetColumnText((int)ColumnId.Value, ListModel.InvertHierarchy.Caption);
            // Invert hierarchy cannot be edited when the alias resolves and its provider type is
            // DatabaseAliasType.AS. GetAlias is evaluated twice here, and each call re-resolves a
            // formula alias.
            GetNode(NodeType.InvertHierarchy).Disabled = GetAlias() != null && GetAlias().Provider.Type == DatabaseAliasType.AS;
            GetNode(NodeType.SecureStructure).SetColumnText((int)ColumnId.Value, ListModel.SecureForDrillDown.Caption);
            // Cacheable is a plain bool rather than a typed value, so its caption is built with
            // Translate.
            GetNode(NodeType.Cacheable).SetColumnText((int)ColumnId.Value, Translate(ListModel.Cacheable));
            GetNode(NodeType.Description).SetColumnText((int)ColumnId.Value, ListModel.Comment);
            GetNode(NodeType.Version).SetColumnText((int)ColumnId.Value, ListModel.Version);

            // Fills the CustomMdx and MdxType cells. When no type is set, the MdxType cell shows
            // UseListDefinition.
            UpdateCustomMdxTexts();

            // The three subset rows are only editable while a subset exists, and the EnableSubset
            // cell mirrors that state as a translated true or false.
            if (Subset == null) {
                GetNode(NodeType.BaseElement).Disabled = true;
                GetNode(NodeType.Count).Disabled = true;
                GetNode(NodeType.Start).Disabled = true;
                GetNode(NodeType.EnableSubset).SetColumnText((int)ColumnId.Value, Translate(false));
            } else {
                GetNode(NodeType.BaseElement).Disabled = false;
                GetNode(NodeType.Count).Disabled = false;
                GetNode(NodeType.Start).Disabled = false;

                GetNode(NodeType.EnableSubset).SetColumnText((int)ColumnId.Value, Translate(true));
                
                // GetCaption turns missing subset members into empty text, so a new, empty Subset
                // shows blank cells.
                GetNode(NodeType.BaseElement).SetColumnText((int)ColumnId.Value, GetCaption(Subset.MemberUName));
                GetNode(NodeType.Count).SetColumnText((int)ColumnId.Value, GetCaption(Subset.Count));
                GetNode(NodeType.Start).SetColumnText((int)ColumnId.Value, GetCaption(Subset.Start));
            }

            // The structure rows are locked unless the manager allows changing the hierarchy. This
            // runs after the subset branch and does not depend on it.
            GetNode(NodeType.Alias).Disabled = !_manager.AllowChangeHierarchy;
            GetNode(NodeType.Cube).Disabled = !_manager.AllowChangeHierarchy;
            GetNode(NodeType.Dimension).Disabled = !_manager.AllowChangeHierarchy;
            GetNode(NodeType.Hierarchy).Disabled = !_manager.AllowChangeHierarchy;

            // Validation runs before the chain is captured. The captured values may be null when a
            // level does not resolve, which makes the next UpdateHierarchy report a change
            // unconditionally.
            ValidateContent();
            
            _lastValidAlias = GetAlias();
            _lastValidCube = GetCube();
            _lastValidDimension = GetDimension();
            _lastValidHierarchy = GetHierarchy();
        }

        /// <summary>
        /// Caption of a typed string, or empty text when the value is absent.
        /// </summary>
        private static string GetCaption(TypedString input) {
            return input == null ? string.Empty : input.Caption;
        }

        /// <summary>
        /// Initialize constructor of designer
        /// </summary>
        /// <param name="manager">Manager class instance</param>
        internal ServerListProperties(ServerDataManager manager) {
            // The manager is stored and its events subscribed before anything else, because the
            // browser initializers read AppStudio and the connection through _manager.
            _manager = manager;
            _manager.ListSet += new ListSetEventHandler(OnManagerListSet);
            _manager.ListSetFailed += OnManagerListSetFailed;
            _manager.GetErrorsCount += OnManagerGetErrorsCount;
            InitializeComponent();

            // The browsers and drop-down documents must exist before InitializeMainTree, because
            // PopulateMainTree passes their documents to CreateNode.
            InitializeMemberBrowser();
            InitializeOlapBrowser();
            InitializeBooleanBrowser();
            InitializeMdxTypes();

            
            
            InitializeMainTree();
        }

        /// <summary>
        /// Adds at most one to the manager's error count, however many rows carry errors.
        /// </summary>
        private void OnManagerGetErrorsCount(object sender, ErrorsCounterEventArgs e) {
            if (_document.HasErrors)
                e.Counter += 1;
        }

        /// <summary>
        /// A failed load refreshes the view exactly like a successful one. The rows then reflect
        /// whatever model the manager holds, or are blanked when it holds none.
        /// </summary>
        private void OnManagerListSetFailed(object sender, ErrorEventArgs e) {
            OnManagerListSet(sender, EventArgs.Empty);
        }

        /// <summary>
        /// Builds five bold category rows, each with its property rows. Structure rows get editable
        /// drop-downs, so typed text reaches OnOlapBrowserTextChanging. Boolean rows share
        /// _docBoolean. Count and Start become edit boxes only when variables are allowed; edit-box
        /// rows are the ones OnButtonSubControlClick serves with the formula dialog.
        /// </summary>
        private void PopulateMainTree() {
            ITreeNodeExt2 generalNode = CreateCategoryNode(_document.RootNode, Strings.LIST_CATEGORY_GENERAL);
            CreateNode(generalNode, NodeType.Alias, ColumnType.Button, Strings.LIST_PROPERTY_ALIAS, _olapBrowser.ListViewDocument, true);
            CreateNode(generalNode, NodeType.Cube, ColumnType.Button, Strings.LIST_PROPERTY_CUBE, _olapBrowser.ListViewDocument, true);
            CreateNode(generalNode, NodeType.Dimension, ColumnType.Button, Strings.LIST_PROPERTY_DIMENSION, _olapBrowser.ListViewDocument, true);
            CreateNode(generalNode, NodeType.Hierarchy, ColumnType.Button, Strings.LIST_PROPERTY_HIERARCHY, _olapBrowser.ListViewDocument, true);

            ITreeNodeExt2 hierarchyNode = CreateCategoryNode(_document.RootNode, Strings.LIST_CATEGORY_HIERARCHY);
            CreateNode(hierarchyNode, NodeType.Distinct, ColumnType.Button, Strings.LIST_PROPERTY_DISTINCT, _docBoolean);
            CreateNode(hierarchyNode, NodeType.Hierarchized, ColumnType.Button, Strings.LIST_PROPERTY_HIERARCHYZED, _docBoolean);
            CreateNode(hierarchyNode, NodeType.InvertHierarchy, ColumnType.Button, Strings.LIST_PROPERTY_INVERT, _docBoolean);
            CreateNode(hierarchyNode, NodeType.SecureStructure, ColumnType.Button, Strings.LIST_PROPERTY_SECURE, _docBoolean);

            ITreeNodeExt2 listNode = CreateCategoryNode(_document.RootNode, Strings.LIST_CATEGORY_LIST);
            CreateNode(listNode, NodeType.Cacheable, ColumnType.Button, Strings.LIST_PROPERTY_CACHEABLE, _docBoolean);
            CreateNode(listNode, NodeType.Description, ColumnType.Text, Strings.LIST_PROPERTY_COMMENT);
            // Version is a label and is only ever set from the model in OnManagerListSet.
            CreateNode(listNode, NodeType.Version, ColumnType.Label, Strings.LIST_PROPERTY_VERSION);

            ITreeNodeExt2 mdxNode = CreateCategoryNode(_document.RootNode, Strings.LIST_CATEGORY_MDX);
            CreateNode(mdxNode, NodeType.CustomMdx, ColumnType.EditBox, Strings.LIST_PROPERTY_CUSTOM_MDX);
            CreateNode(mdxNode, NodeType.MdxType, ColumnType.Button, Strings.LIST_PROPERTY_MDX_TYPE, _mdxTypes);

            ITreeNodeExt2 subsetNode = CreateCategoryNode(_document.RootNode, Strings.LIST_CATEGORY_SUBSETS);
            CreateNode(subsetNode, NodeType.EnableSubset, ColumnType.Button, Strings.LIST_PROPERTY_ENABLE, _docBoolean);
            CreateNode(subsetNode, NodeType.BaseElement, ColumnType.Button, Strings.LIST_PROPERTY_BASEMEMBER, _memberBrowser.ListViewDocument);
            CreateNode(subsetNode, NodeType.Count, _manager.AllowVariables ? ColumnType.EditBox : ColumnType.Text, Strings.LIST_PROPERTY_COUNT);
            CreateNode(subsetNode, NodeType.Start, _manager.AllowVariables ? ColumnType.EditBox : ColumnType.Text, Strings.LIST_PROPERTY_START);

            // Category rows start expanded so every property is visible at once.
            _document.RootNode.ExpandChildren();
        }


        /// <summary>
        /// The order here is the order shown in the drop-down. The custom-data entry exists only in
        /// the designer application; PreselectMdxType finds it by its null UserData.
        /// </summary>
        private void InitializeMdxTypes() {
            _mdxTypes = new ListDocBase();
            if (AppStudio)
                _mdxTypes.RootNode.AddChild(StringResources.Browsers_Item_CustomData);
            // Each entry stores its CustomMDXType in UserData. OnNodeEdited reads it back from
            // there, and PreselectMdxType matches on it.
            ITreeNode item = _mdxTypes.RootNode.AddChild(Translate(CustomMDXType.IgnoreEmptyValues));
            item.UserData = CustomMDXType.IgnoreEmptyValues;

            item = _mdxTypes.RootNode.AddChild(Translate(CustomMDXType.IgnoreEmptyAndZeroValues));
            item.UserData = CustomMDXType.IgnoreEmptyAndZeroValues;

            item = _mdxTypes.RootNode.AddChild(Translate(CustomMDXType.AdditionalMDX));
            item.UserData = CustomMDXType.AdditionalMDX;

            item = _mdxTypes.RootNode.AddChild(Translate(CustomMDXType.UseListDefinition));
            item.UserData = CustomMDXType.UseListDefinition;

            item = _mdxTypes.RootNode.AddChild(Translate(CustomMDXType.UseMDX));
            item.UserData = CustomMDXType.UseMDX;
        }


        /// <summary>
        /// Unlike the MDX-type list, the custom-data entry is always added here. PrepareNode
        /// toggles its visibility per row instead, hiding it for Cacheable and EnableSubset.
        /// </summary>
        private void InitializeBooleanBrowser() {
            _docBoolean = new ListDocBase();
            _docBoolean.RootNode.AddChild(StringResources.Browsers_Item_CustomData);
            ITreeNode item = _docBoolean.RootNode.AddChild(Strings.LIST_PROPERTY_TRUE);
            item.UserData = true;

            item = _docBoolean.RootNode.AddChild(Strings.LIST_PROPERTY_FALSE);
            item.UserData = false;
        }


        /// <summary>
        /// Folder structure and unique names are hidden. The custom-data extra item is offered only
        /// in the designer application. TextChanging is hooked so text typed into the editable
        /// combo is resolved by this control. Attach is called once the browser is configured.
        /// </summary>
        private void InitializeOlapBrowser() {
            _olapBrowser = new OlapBrowserExternalDocument(false);
            _olapBrowser.FolderStructureMode = OlapStructureMode.None;
            if (AppStudio) {
                _olapBrowser.ExtraItems = OlapBrowserExtraItems.CustomData;
                _olapBrowser.ShowExtraItems = true;
            }
            _olapBrowser.ShowUniqueNames = false;
            _olapBrowser.OlapSubSystem = _manager.ApplicationConnection.OlapSubSystem;
            _olapBrowser.TextChanging += OnOlapBrowserTextChanging;
            _olapBrowser.Attach();
        }


        /// <summary>
        /// Handles text typed into a structure row. e.Allow is set false, and this handler writes
        /// the model and the cell itself. An alias matches only by unique name and only if
        /// connected with an ODBO provider; the other levels match unique or display name, ignoring
        /// case. With no match, the text is stored as a formula when the parser yields a unique
        /// name, otherwise as a literal. For example, typing "sales" into the Cube row when the
        /// alias has a cube displayed as "Sales" stores that cube's unique name with caption
        /// "Sales".
        /// </summary>
        private void OnOlapBrowserTextChanging(object sender, TextChangedEventArgs e) {
            e.Allow = false;
            ITreeNodeExt2 activeNode = GetActiveNode();
            if (activeNode == null)
                return;


            ICube cube = null;
            IDimension dimension = null;
            IHierarchy hierarchy = null;
            UpdatedItem updatedItem;
            switch ((NodeType)activeNode.UserData) {
                case NodeType.Alias:
                    // The alias is searched in the whole OLAP subsystem, not through GetAlias,
                    // because this text is what defines the alias.
                    IOlapDatabaseAlias alias = _manager.ApplicationConnection.OlapSubSystem.DatabaseAliases.FirstOrDefault(x => string.Compare(x.UniqueName, e.Text, true) == 0 && x.Connected && x.Provider.IsODBO) as IOlapDatabaseAlias;
                    if (alias == null) {
                        string uniqueName;
                        if (ParseFormulaCaption(e.Text, out uniqueName))
                            ListModel.Alias = new TypedString { Value = uniqueName, Caption = e.Text, Type = ValueType.Formula };
                        else
                            ListModel.Alias = new TypedString { Value = e.Text, Type = ValueType.Value };
                    } else {
                        ListModel.Alias = new TypedString { Value = alias.UniqueName, Type = ValueType.Value };
                    }
                    activeNode.SetColumnText((int)ColumnId.Value, ListModel.Alias.Caption);
                    updatedItem = UpdatedItem.DatabaseAlias;
                    break;
                case NodeType.Cube:
                    alias = GetAlias();
                    if (alias != null)
                        cube = alias.Cubes.FirstOrDefault(x => string.Compare(x.UniqueName, e.Text, true) == 0 || string.Compare(x.DisplayName, e.Text, true) == 0);
                    if (cube == null) {
                        string uniqueName;
                        if (ParseFormulaCaption(e.Text, out uniqueName))
                            ListModel.CubeUName = new TypedString { Value = uniqueName, Caption = e.Text, Type = ValueType.Formula };
                        else
                            ListModel.CubeUName = new TypedString { Value = e.Text, Type = ValueType.Value };
                    } else {
                        ListModel.CubeUName = new TypedString { Value = cube.UniqueName, Caption = cube.DisplayName, Type = ValueType.Value };
                    }
                    activeNode.SetColumnText((int)ColumnId.Value, ListModel.CubeUName.Caption);
                    updatedItem = UpdatedItem.Cube;
                    break;
                case NodeType.Dimension:
                    cube = GetCube();
                    if (cube != null) {
                        // Dimensions are searched before measures. A name present in both lists
                        // therefore picks the dimension.
                        IDimension temp = cube.Dimensions.FirstOrDefault(x => string.Compare(x.UniqueName, e.Text, true) == 0 || string.Compare(x.DisplayName, e.Text, true) == 0);
                        if (temp == null)
                            temp = cube.Measures.FirstOrDefault(x => string.Compare(x.UniqueName, e.Text, true) == 0 || string.Compare(x.DisplayName, e.Text, true) == 0);
                        dimension = temp;
                    }
                    if (dimension == null) {
                        string uniqueName;
                        if (ParseFormulaCaption(e.Text, out uniqueName))
                            ListModel.DimensionUName = new TypedString { Value = uniqueName, Caption = e.Text, Type = ValueType.Formula };
                        else
                            ListModel.DimensionUName = new TypedString { Value = e.Text, Type = ValueType.Value };
                    } else {
                        ListModel.DimensionUName = new TypedString { Value = dimension.UniqueName, Caption = dimension.DisplayName, Type = ValueType.Value };
                    }
                    activeNode.SetColumnText((int)ColumnId.Value, ListModel.DimensionUName.Caption);
                    updatedItem = UpdatedItem.Dimension;
                    break;
                case NodeType.Hierarchy:
                    dimension = GetDimension();
                    if (dimension != null)
                        hierarchy = dimension.Hierarchies.FirstOrDefault(x => string.Compare(x.UniqueName, e.Text, true) == 0 || string.Compare(x.DisplayName, e.Text, true) == 0);
                    if (hierarchy == null) {
                        string uniqueName;
                        if (ParseFormulaCaption(e.Text, out uniqueName))
                            ListModel.HierarchyUName = new TypedString { Value = uniqueName, Caption = e.Text, Type = ValueType.Formula };
                        else
                            ListModel.HierarchyUName = new TypedString { Value = e.Text, Type = ValueType.Value };
                    } else {
                        ListModel.HierarchyUName = new TypedString { Value = hierarchy.UniqueName, Caption = hierarchy.DisplayName, Type = ValueType.Value };
                    }
                    activeNode.SetColumnText((int)ColumnId.Value, ListModel.HierarchyUName.Caption);
                    updatedItem = UpdatedItem.Hierarchy;
                    break;
                default:
                    return;
            }

            // The model is already updated at this point. It is validated, marked dirty, and then
            // compared against the last reported chain for the level that changed.
            ValidateContent();
            SetDirty();
            UpdateHierarchy(updatedItem);
        }



        /// <summary>
        /// The selection's active node, or null when nothing is selected.
        /// </summary>
        private ITreeNodeExt2 GetActiveNode() {
            ITreeNodeCollection selection = _document.GetSelection();
            return selection != null && selection.Count > 0 ? selection.ActiveNode as ITreeNodeExt2 : null;
        }


        /// <summary>
        /// The member browser offers the custom-data extra item only in the designer application,
        /// mirroring the OLAP browser.
        /// </summary>
        private void InitializeMemberBrowser() {
            _memberBrowser = new MemberBrowserExternalDocument();
            if (AppStudio) {
                _memberBrowser.ExtraItems = MemberBrowserExtraItems.CustomData;
                _memberBrowser.ShowExtraItems = true;
            }
            _memberBrowser.Attach();
        }


        /// <summary>
        /// The tree document allows column editing and sub-controls. Sub-controls are the buttons
        /// and drop-downs attached by CreateNode.
        /// </summary>
        private void InitializeMainTree() {
            _document = new ListDocTree(DocDataMode.Internal, 1);
            _document.NodeEditMode |= EditMode.ColumnEdit;
            _document.AllowSubControls = true;

            _tree = new ListViewTree();
            _tree.Parent = this;
            _tree.Dock = DockStyle.Fill;
            _tree.UsedDocument = _document;

            // Adds the column with ID 1, which ColumnId.Value addresses; the caption column is ID
            // 0.
            _tree.Columns.AddColumn(1);

            _tree.FitLastColumn = true;

            _tree.ClientAreaColumnSizing = true;
            _tree.AllowDrop = false;
            _tree.AllowSubColumns = false;
            _tree.Caption = false;
            _tree.CheckBoxes = false;
            _tree.HorizontalScrollBar = true;
            _tree.InvertHierarchy = false;
            _tree.TreeLinesForRootItem = false;
            _tree.FullColumnLines = false;
            _tree.Indent = 0;

            // Handlers are wired before PopulateMainTree, so events raised while rows are created
            // already reach them.
            _tree.NodeEditing += OnNodeEditing;
            _tree.SelectionChanging += OnSelectionChanging;
            _tree.SelectionChanged += OnSelectionChanged;
            _tree.NodeEdited += OnNodeEdited;
            _tree.ButtonSubControlClick += OnButtonSubControlClick;
            _tree.NodeDoubleClicked += OnTreeNodeDoubleClicked;

            PopulateMainTree();
        }

        /// <summary>
        /// Double-clicking the caption column of a boolean row toggles it. Category rows have null
        /// UserData and are skipped. Typed booleans toggle only when literal; formulas are left
        /// alone. Cacheable and EnableSubset always toggle. Validation and the dirty flag run only
        /// when something changed.
        /// </summary>
        private void OnTreeNodeDoubleClicked(object sender, ListControlEventArgs e) {
            if (e.Node.UserData == null)
                return;

            if (((ITreeNodeExt2)e.Node).SelectedColumns.Contains(0)) {
                bool saveData = false;
                ITreeNodeExt2 nodeExt = (ITreeNodeExt2)e.Node;
                switch ((NodeType)e.Node.UserData) {
                    case NodeType.Distinct:
                        saveData = RevertBoolean(nodeExt, ListModel.Distinct);
                        break;
                    case NodeType.Hierarchized:
                        saveData = RevertBoolean(nodeExt, ListModel.Hierarchized);
                        break;
                    case NodeType.InvertHierarchy:
                        saveData = RevertBoolean(nodeExt, ListModel.InvertHierarchy);
                        break;
                    case NodeType.SecureStructure:
                        saveData = RevertBoolean(nodeExt, ListModel.SecureForDrillDown);
                        break;
                    case NodeType.Cacheable:
                        saveData = true;
                        ListModel.Cacheable = !ListModel.Cacheable;
                        nodeExt.SetColumnText((int)ColumnId.Value, Translate(ListModel.Cacheable));
                        break;
                    case NodeType.EnableSubset:
                        saveData = true;
                        // Passes the opposite of the current state, so a missing subset is created
                        // or restored, and an existing one is stashed in _lastSubset.
                        UpdateSubsetState(Subset == null);
                        nodeExt.SetColumnText((int)ColumnId.Value, Translate(Subset != null));
                        break;
                }

                if (saveData) {
                    ValidateContent();
                    SetDirty();
                }
            }
        }

        /// <summary>
        /// Flips a literal typed boolean in place on the object the model holds, and refreshes its
        /// caption and cell. It returns false for formula values, which cannot be inverted, so the
        /// caller skips validation and the dirty flag.
        /// </summary>
        private bool RevertBoolean(ITreeNodeExt2 node, TypedBool value) {
            if (value.Type == ValueType.Value) {
                value.Value = !value.Value;
                value.Caption = Translate(value.Value);
                node.SetColumnText((int)ColumnId.Value, value.Caption);
                return true;
            }
            return false;
        }


        /// <summary>
        /// Create a category node
        /// </summary>
        /// <param name="parent">Parent node</param>
        /// <param name="text">Node caption</param>
        private static ITreeNodeExt2 CreateCategoryNode(ITreeNode parent, string text) {
            // Category rows keep a null UserData. Every handler and GetNode rely on this to tell
            // categories apart from property rows.
            ITreeNodeExt2 child = (ITreeNodeExt2)parent.AddChild(text);
            child.ItemFontStyle |= FontStyle.Bold;
            child.BackgroundStyle = SystemBrushes.Control;
            return child;
        }


        /// <summary>
        /// Creates a node
        /// </summary>
        /// <param name="parent">Parent node</param>
        /// <param name="nodeType">Type of node</param>
        /// <param name="columnType">Type of column</param>
        /// <param name="text">Caption of node</param>
        private static void CreateNode(ITreeNodeExt2 parent, NodeType nodeType, ColumnType columnType, string text) {
            // Tags the row with its NodeType and sets how the value column edits: text, edit box
            // or label.
            ITreeNodeExt2 child = (ITreeNodeExt2)parent.AddChild(text);
            child.UserData = nodeType;
            child.SetColumnType((int)ColumnId.Value, columnType);
        }


        /// <summary>
        /// Creates a node
        /// </summary>
        /// <param name="parent">Parent node</param>
        /// <param name="nodeType">Type of node</param>
        /// <param name="columnType">Type of column</param>
        /// <param name="text">Caption of node</param>
        /// <param name="comboBoxExtData">Data of ComboBoxExt</param>
        /// <param name="editable">Condition of checking of editable ComboBoxExt</param>
        private static void CreateNode(ITreeNodeExt2 parent, NodeType nodeType, ColumnType columnType, string text, IListBaseDocument comboBoxExtData, bool editable = false) {
            // Also attaches the drop-down document to the value column. editable lets the user
            // type into the combo; only the structure rows pass true.
            ITreeNodeExt2 child = (ITreeNodeExt2)parent.AddChild(text);
            child.UserData = nodeType;
            child.SetColumnType((int)ColumnId.Value, columnType);
            child.SetComboBoxExtControlData((int)ColumnId.Value, comboBoxExtData, editable, false);
        }

        /// <summary>
        /// Gets server list model
        /// </summary>
        private ServerListModel ListModel {
            // Null whenever the manager has no list loaded. Most members below assume it is set.
            get {
                return _manager.ServerListModel;
            }
        }


        /// <summary>
        /// Writes an edited value cell back into the model. Edits are accepted from the prepared
        /// row, or from the Hierarchy row while no row is prepared yet; all other edits are
        /// ignored. Structure rows read the browser selection. Choosing the custom-data item opens
        /// the formula dialog, and cancelling it restores the cell and returns before validation.
        /// </summary>
        private void OnNodeEdited(object sender, ListControlTreeEventArgs e) {
            if (e.Node != _selection && (_selection != null || (NodeType)e.Node.UserData != NodeType.Hierarchy)) {
                return;
            }

            // Only the four structure rows set this flag, and only those trigger UpdateHierarchy
            // after validation.
            bool hasOlapChanged = false;
            UpdatedItem updatedItem = UpdatedItem.NotAvailable;
            // Model writes happen only for the value column. Validation and the dirty flag below
            // still run for an edit in another column.
            if (e.CurrentColumnID == (int)ColumnId.Value) {
                ITreeNodeExt2 node = (ITreeNodeExt2)e.Node;
                OlapBrowserDocumentBase.IItem item;
                switch ((NodeType)e.Node.UserData) {
                    case NodeType.Alias:
                        // The first selected browser item decides the outcome. CommonFormula.Init
                        // prefills the dialog only when the current value is already a formula;
                        // otherwise the dialog opens empty.
                        item = _olapBrowser.GetSelectedItems().First();
                        if (item.ExtraItemType == OlapBrowserExtraItems.CustomData) {
                            ICustomData customData = ShowDataDialog(CommonFormula.Init(ListModel.Alias), true, false);
                            if (customData != null)
                                ListModel.Alias = GetTypedString(customData);
                            else {
                                node.SetColumnText((int)ColumnId.Value, ListModel.Alias.Caption);
                                return; // Cancel operation
                            }
                        } else {
                            // A browsed alias is stored by unique name only. Cube, dimension and
                            // hierarchy also store a display caption.
                            ListModel.Alias = new TypedString { Value = item.DatabaseAlias.UniqueName };
                        }

                        node.SetColumnText((int)ColumnId.Value, ListModel.Alias.Caption);

                        hasOlapChanged = true;
                        updatedItem = UpdatedItem.DatabaseAlias;
                        break;

                    case NodeType.Cube:
                        item = _olapBrowser.GetSelectedItems().First();
                        if (item.ExtraItemType == OlapBrowserExtraItems.CustomData) {
                            ICustomData customData = ShowDataDialog(CommonFormula.Init(ListModel.CubeUName), true, false);
                            if (customData != null)
                                ListModel.CubeUName = GetTypedString(customData);
                            else {
                                node.SetColumnText((int)ColumnId.Value, ListModel.CubeUName.Caption);
                                return; // Cancel operation
                            }
                        } else {
                            ListModel.CubeUName = new TypedString { Value = item.Cube.UniqueName, Caption = item.Cube.DisplayName };
                        }

                        node.SetColumnText((int)ColumnId.Value, ListModel.CubeUName.Caption);

                        hasOlapChanged = true;
                        updatedItem = UpdatedItem.Cube;
                        break;

                    case NodeType.Dimension:
                        item = _olapBrowser.GetSelectedItems().First();

                        if (item.ExtraItemType == OlapBrowserExtraItems.CustomData) {
                            ICustomData customData = ShowDataDialog(CommonFormula.Init(ListModel.DimensionUName), true, false);
                            if (customData != null)
                                ListModel.DimensionUName = GetTypedString(customData);
                            else {
                                node.SetColumnText((int)ColumnId.Value, ListModel.DimensionUName.Caption);
                                return; // Cancel operation
                            }
                        } else {
                            ListModel.DimensionUName = new TypedString { Value = item.Dimension.UniqueName, Caption = item.Dimension.DisplayName };
                        }

                        node.SetColumnText((int)ColumnId.Value, ListModel.DimensionUName.Caption);

                        hasOlapChanged = true;
                        updatedItem = UpdatedItem.Dimension;
                        break;

                    case NodeType.Hierarchy:
                        item = _olapBrowser.GetSelectedItems().First();

                        if (item.ExtraItemType == OlapBrowserExtraItems.CustomData) {
                            ICustomData customData = ShowDataDialog(CommonFormula.Init(ListModel.HierarchyUName), true, false);
                            if (customData != null)
                                ListModel.HierarchyUName = GetTypedString(customData);
                            else {
                                node.SetColumnText((int)ColumnId.Value, ListModel.HierarchyUName.Caption);
                                return; // Cancel operation
                            }
                        } else {
                            ListModel.HierarchyUName = new TypedString { Value = item.Hierarchy.UniqueName, Caption = item.Hierarchy.DisplayName };
                        }

                        node.SetColumnText((int)ColumnId.Value, ListModel.HierarchyUName.Caption);

                        hasOlapChanged = true;
                        updatedItem = UpdatedItem.Hierarchy;
                        break;

                    // For boolean rows, a null selection means custom data and opens the dialog.
                    // EditBoolean works on a copy, so a cancelled dialog leaves the model
                    // untouched. The cell is reset from the model in either case.
                    case NodeType.Distinct:
                        TypedBool temp = ListModel.Distinct;
                        if (EditBoolean(ref temp, GetSelectedBoolean()))
                            ListModel.Distinct = temp;
                        node.SetColumnText((int)ColumnId.Value, ListModel.Distinct.Caption);
                        break;

                    case NodeType.Hierarchized:
                        temp = ListModel.Hierarchized;
                        if (EditBoolean(ref temp, GetSelectedBoolean()))
                            ListModel.Hierarchized = temp;
                        node.SetColumnText((int)ColumnId.Value, ListModel.Hierarchized.Caption);
                        break;

                    case NodeType.InvertHierarchy:
                        temp = ListModel.InvertHierarchy;
                        if (EditBoolean(ref temp, GetSelectedBoolean()))
                            ListModel.InvertHierarchy = temp;
                        node.SetColumnText((int)ColumnId.Value, ListModel.InvertHierarchy.Caption);
                        break;

                    case NodeType.SecureStructure:
                        temp = ListModel.SecureForDrillDown;
                        if (EditBoolean(ref temp, GetSelectedBoolean()))
                            ListModel.SecureForDrillDown = temp;
                        node.SetColumnText((int)ColumnId.Value, ListModel.SecureForDrillDown.Caption);
                        break;

                    case NodeType.Cacheable:
                        // Cacheable is a plain bool. PrepareNode hides the custom-data entry for
                        // this row, so the selection is expected to be true or false.
                        ListModel.Cacheable = GetSelectedBoolean().Value;
                        break;

                    case NodeType.Description:
                        ListModel.Comment = node.GetColumnText((int)ColumnId.Value);
                        break;

                    case NodeType.CustomMdx:
                        // The cell already holds the edited text; HandleChangedCustomMdx parses it
                        // into the model.
                        HandleChangedCustomMdx();
                        break;

                    case NodeType.MdxType:
                        // An entry with null UserData is the custom-data entry. It opens the
                        // dialog without the MDX tab, prefilled only when the current type is a
                        // formula, and stores the result as a formula type. Any other entry stores
                        // its enum value as a literal type. CustomMdx is created on demand in both
                        // paths.
                        ITreeNodeExt node1 = (ITreeNodeExt)_mdxTypes.GetSelection().First();
                        if (node1.UserData == null) {
                            CommonFormula source = null;
                            if (CustomMdx != null)
                                source = CommonFormula.Init(CustomMdx.Type);
                            
                            ICustomData customData = ShowDataDialog(source, false, false);

                            if (customData != null) {
                                if (CustomMdx == null)
                                    CustomMdx = new CustomMDX();
                                CustomMdx.Type = new TypedCustomMDXType { Type = ValueType.Formula, StringValue = customData.ID, Caption = customData.Text };
                            }
                        } else {
                            if (CustomMdx == null)
                                CustomMdx = new CustomMDX();
                            CustomMdx.Type = new TypedCustomMDXType { Value = (CustomMDXType)node1.UserData };
                        }

                        // Setting the type can leave a CustomMdx that only repeats the default, so
                        // it may be dropped before the cells are refreshed.
                        OptimizeCustomMdxStructure();
                        UpdateCustomMdxTexts();
                        break;

                    case NodeType.EnableSubset:
                        UpdateSubsetState(GetSelectedBoolean().Value);
                        break;

                    case NodeType.BaseElement:
                        // For the custom-data item, the dialog opens with the members tab. A
                        // literal member's caption is then looked up in the current hierarchy,
                        // falling back to the unique name. For example, a member
                        // "[Product].[Bikes]" with no caption in the hierarchy is shown as
                        // "[Product].[Bikes]".
                        if (_memberBrowser.GetActiveExtraItem() == MemberBrowserExtraItems.CustomData) {
                            // The prefill uses the stored value as both caption and value, and
                            // marks literal values as members so the dialog can treat them as
                            // such.
                            ICustomData customData = ShowDataDialog(Subset.MemberUName == null ? null : new CommonFormula {
                                                                        Caption = Subset.MemberUName.Value,
                                                                        Value = Subset.MemberUName.Value,
                                                                        Type = Subset.MemberUName.Type == ValueType.Value ? CustomDataType.Member : CustomDataType.Formula
                                                                        }, true, true);
                            if (customData != null) {
                                Subset.MemberUName = GetTypedString(customData);
                                if (Subset.MemberUName.Type == ValueType.Value) {
                                    IHierarchy hierarchy = GetHierarchy();
                                    if (hierarchy != null) {
                                        Subset.MemberUName.Caption = hierarchy.GetMemberCaption(Subset.MemberUName.Value);
                                        if (string.IsNullOrEmpty(Subset.MemberUName.Caption))
                                            Subset.MemberUName.Caption = Subset.MemberUName.Value;
                                    }
                                }
                            }
                        } else {
                            // A browsed member stores its display name as caption and its unique
                            // name as value.
                            MemberBrowserDocumentBase.Member member = _memberBrowser.GetSelectedMembers().First();
                            SimpleSet.Subset.MemberUName = new TypedString {
                                Caption = member.Name,
                                Value = member.UniqueName
                            };
                        }
                        GetNode(NodeType.BaseElement).SetColumnText((int)ColumnId.Value, SimpleSet.Subset.MemberUName != null ? SimpleSet.Subset.MemberUName.Caption : string.Empty);
                        break;

                    case NodeType.Count:
                        HandleChangedCount();
                        break;

                    case NodeType.Start:
                        HandleChangedStart();
                        break;
                }
            }

            // Runs after every accepted edit except a cancelled dialog, which returns early above.
            ValidateContent();
            SetDirty();

            // The structure chain is compared only after validation, so the rows already show
            // errors for levels that no longer resolve.
            if (hasOlapChanged)
                UpdateHierarchy(updatedItem);
        }


        /// <summary>
        /// Enabling unlocks the three subset rows and reuses _lastSubset, or a new Subset. The
        /// Subset setter creates the Set when it is missing. Disabling locks the rows, stashes the
        /// subset in _lastSubset and clears it, but keeps the Set with its custom MDX.
        /// </summary>
        private void UpdateSubsetState(bool state) {
            GetNode(NodeType.BaseElement).Disabled = !state;
            GetNode(NodeType.Count).Disabled = !state;
            GetNode(NodeType.Start).Disabled = !state;

            if (state) {
                if (Subset == null)
                    Subset = _lastSubset ?? new Subset();

                GetNode(NodeType.BaseElement).SetColumnText((int)ColumnId.Value, Subset.MemberUName != null ? SimpleSet.Subset.MemberUName.Caption : string.Empty);
                GetNode(NodeType.Count).SetColumnText((int)ColumnId.Value, Subset.Count != null ? SimpleSet.Subset.Count.Caption : string.Empty);
                GetNode(NodeType.Start).SetColumnText((int)ColumnId.Value, Subset.Start != null ? SimpleSet.Subset.Start.Caption : string.Empty);
            } else {
                if (SimpleSet != null) {
                    _lastSubset = Subset;
                    Subset = null;
                }
            }
        }

        /// <summary>
        /// Reports a structure change to the manager only when the full chain resolves to a
        /// hierarchy. If any remembered level is null, a change is reported. Otherwise the check
        /// depends on the level edited. For an alias, it asks whether the new cube has the
        /// remembered cube's name and still contains the remembered dimension and hierarchy. For
        /// cube and dimension, it checks the remaining levels the same way. For a hierarchy, it
        /// compares names. Switching to an alias that exposes an identically named cube, dimension
        /// and hierarchy therefore reports nothing.
        /// </summary>
        private void UpdateHierarchy(UpdatedItem updatedItem) {
            var hierarchy = GetHierarchy();
            if(hierarchy!=null){
                var currentAlias = GetAlias();
                var currentCube = GetCube();
                var currentDimension = GetDimension();

                var hasChanged = false;
                if (_lastValidAlias == null || _lastValidCube == null || _lastValidDimension == null || _lastValidHierarchy == null)
                    hasChanged = true;
                else {
                    var agregator = new OlapComparer(){Cube= _lastValidCube ,Dimension= _lastValidDimension ,Hierarchy= _lastValidHierarchy };
                    switch (updatedItem) {
                        case UpdatedItem.DatabaseAlias:
                            hasChanged = !agregator.Compare(currentCube);
                            break;
                        case UpdatedItem.Cube:
                            hasChanged = !agregator.Compare(currentDimension);
                            break;
                        case UpdatedItem.Dimension:
                            hasChanged = !agregator.Compare(hierarchy);
                            break;
                        case UpdatedItem.Hierarchy:
                            hasChanged = !Compare(hierarchy, _lastValidHierarchy);
                            break;
                        default:
                            // NotAvailable reaches this point only if called without a structure
                            // edit; OnNodeEdited never passes it, because hasOlapChanged stays
                            // false.
                            throw new ArgumentOutOfRangeException("updatedItem");
                    }
                }

                // The remembered chain only advances when a change is reported, so small edits are
                // always measured against the last reported state.
                if(hasChanged)
                {
                    _manager.UpdateHierarchy(ChangedData.Alias);
                    _lastValidAlias = currentAlias;
                    _lastValidCube = currentCube;
                    _lastValidDimension = currentDimension;
                    _lastValidHierarchy = hierarchy;
                }
            }
        }

        /// <summary>
        /// Both null counts as equal and exactly one null as different. Otherwise unique names are
        /// compared, ignoring case.
        /// </summary>
        private static bool Compare(IOlapObject x, IOlapObject y) {
            if (x == null || y == null)
                return y == x;

            return string.Compare(x.UniqueName, y.UniqueName, true) == 0;
        }

        /// <summary>
        /// Removes a CustomMdx whose MDX text is empty when its type is missing or is the literal
        /// UseListDefinition, since that equals having no custom MDX. Because &amp;&amp; binds
        /// tighter than ||, the inner test reads (literal UseListDefinition) || (no type). An empty
        /// text with type UseMDX is kept.
        /// </summary>
        private void OptimizeCustomMdxStructure() {
            if (CustomMdx != null && CustomMdx.MDX != null && string.IsNullOrEmpty(CustomMdx.MDX.Value))
                if (CustomMdx.Type != null && CustomMdx.Type.Type == ValueType.Value && (CustomMDXType)CustomMdx.Type.Value == CustomMDXType.UseListDefinition || CustomMdx.Type == null)
                    CustomMdx = null;
        }

        /// <summary>
        /// Holds the remembered cube, dimension and hierarchy, set through the object initializer
        /// and read only inside. Each Compare checks one level by unique name, ignoring case, then
        /// asks whether some child matches the next remembered level. A cube matches only if one of
        /// its dimensions or measures leads down to the remembered hierarchy.
        /// </summary>
        private class OlapComparer {
            public ICube Cube { private get; set; }

            public IDimension Dimension { private get; set; }

            public IHierarchy Hierarchy { private get; set; }

            public bool Compare(ICube item) {
                if (string.Compare(Cube.UniqueName, item.UniqueName, true) != 0)
                    return false;

                // The method group resolves to the IDimension overload, so each dimension or
                // measure is in turn checked for the remembered hierarchy.
                return item.Dimensions.Any(Compare) || item.Measures.Any(Compare);
            }

            public bool Compare(IDimension item) {
                return string.Compare(Dimension.UniqueName, item.UniqueName, true) == 0
                            && item.Hierarchies.Any(Compare);
            }

            public bool Compare(IHierarchy item) {
                return string.Compare(Hierarchy.UniqueName, item.UniqueName, true) == 0;
            }
        }

        /// <summary>
        /// Opens the formula dialog for edit-box rows, prefilled with the current value as a
        /// formula. The returned text is written into the cell first and then parsed by the same
        /// HandleChanged method used for typed edits, so the cell text is the single route into the
        /// model. CustomMdx allows the MDX and members tabs; Count and Start allow neither.
        /// </summary>
        private void OnButtonSubControlClick(object sender, ListControlTreeEventArgs e) {
            ITreeNode node = e.Node;

            TypedString source = null;
            ICustomData dataResult = null;

            switch ((NodeType)node.UserData) {
                case NodeType.CustomMdx:
                    if (CustomMdx != null) source = CustomMdx.MDX;

                    dataResult = ShowDataDialog(source == null ? null : new CommonFormula {
                                            Caption = source.Caption,
                                            Value = source.Value,
                                            Type = CustomDataType.Formula
                                        }, true, true);
                    if (dataResult != null) {
                        GetNode(NodeType.CustomMdx).SetColumnText((int)ColumnId.Value, dataResult.Text);
                        HandleChangedCustomMdx();
                    }
                    break;
                case NodeType.Count:
                    // The Count and Start rows are only enabled while a subset exists, so Subset
                    // is expected to be non-null here.
                    source = Subset.Count;

                    dataResult = ShowDataDialog(source == null ? null : new CommonFormula {
                                            Caption = source.Caption,
                                            Value = source.Value,
                                            Type = CustomDataType.Formula
                                        }, false, false);
                    if (dataResult != null) {
                        GetNode(NodeType.Count).SetColumnText((int)ColumnId.Value, dataResult.Text);
                        HandleChangedCount();
                    }
                    break;
                case NodeType.Start:
                    source = Subset.Start;

                    dataResult = ShowDataDialog(source == null ? null : new CommonFormula {
                        Caption = source.Caption,
                        Value = source.Value,
                        Type = CustomDataType.Formula
                    }, false, false);
                    if (dataResult != null) {
                        GetNode(NodeType.Start).SetColumnText((int)ColumnId.Value, dataResult.Text);
                        HandleChangedStart();
                    }
                    break;
            }
        }

        /// <summary>
        /// Reads the Start cell. Non-empty text becomes a formula when the parser yields a unique
        /// name, keeping the typed text as caption. Otherwise it becomes a literal, which
        /// ValidateContent checks as a non-negative integer; empty text is stored as an empty
        /// literal and flagged invalid.
        /// </summary>
        private void HandleChangedStart() {
            string temp = GetNode(NodeType.Start).GetColumnText((int)ColumnId.Value);
            string formula = null;

            if (!string.IsNullOrEmpty(temp))
                formula = GetFormulaUniqueName(temp);

            if (!string.IsNullOrEmpty(formula))
                Subset.Start = new TypedString { Caption = temp, Value = formula, Type = ValueType.Formula };
            else
                Subset.Start = new TypedString { Value = temp };
        }

        /// <summary>
        /// Same parsing as HandleChangedStart, applied to the Count cell and Subset.Count.
        /// </summary>
        private void HandleChangedCount() {
            string temp = GetNode(NodeType.Count).GetColumnText((int)ColumnId.Value);
            string formula = null;

            if (!string.IsNullOrEmpty(temp))
                formula = GetFormulaUniqueName(temp);

            if (!string.IsNullOrEmpty(formula))
                Subset.Count = new TypedString { Caption = temp, Value = formula, Type = ValueType.Formula };
            else
                Subset.Count = new TypedString { Value = temp };
        }

        /// <summary>
        /// Creates CustomMdx if needed, then stores the cell text as a formula only when variables
        /// are allowed and the parser yields a unique name. Non-empty text with no type defaults
        /// the type to UseMDX. Optimization may then remove the whole CustomMdx when the text is
        /// empty, and both MDX cells are refreshed from what remains.
        /// </summary>
        private void HandleChangedCustomMdx() {
            if (CustomMdx == null)
                CustomMdx = new CustomMDX();

            string temp = GetNode(NodeType.CustomMdx).GetColumnText((int)ColumnId.Value);
            string formula = null;

            if (_manager.AllowVariables && !string.IsNullOrEmpty(temp))
                formula = GetFormulaUniqueName(temp);

            if (!string.IsNullOrEmpty(formula))
                CustomMdx.MDX = new TypedString { Caption = temp, Value = formula, Type = ValueType.Formula };
            else
                CustomMdx.MDX = new TypedString { Value = temp };
            
            if (CustomMdx.Type == null && !string.IsNullOrEmpty(temp))
                CustomMdx.Type = new TypedCustomMDXType(CustomMDXType.UseMDX);
            
            OptimizeCustomMdxStructure();
            UpdateCustomMdxTexts();
        }


        /// <summary>
        /// With no CustomMdx or no type, the MdxType cell shows UseListDefinition, matching what
        /// PrepareNode preselects.
        /// </summary>
        private void UpdateCustomMdxTexts() {
            GetNode(NodeType.CustomMdx).SetColumnText((int)ColumnId.Value, CustomMdx != null && CustomMdx.MDX != null ? CustomMdx.MDX.Caption : string.Empty);
            GetNode(NodeType.MdxType).SetColumnText((int)ColumnId.Value, Translate(CustomMdx != null && CustomMdx.Type != null ? CustomMdx.Type : new TypedCustomMDXType(CustomMDXType.UseListDefinition)));
        }

        /// <summary>
        /// The first selected entry of the boolean list: null for the custom-data entry, otherwise
        /// its stored bool.
        /// </summary>
        private bool? GetSelectedBoolean() {
            var node = (ITreeNode)_docBoolean.GetSelection().First();
            return node.UserData == null ? null : (bool)node.UserData;
        }


        /// <summary>
        /// A null input means custom data and opens the dialog without MDX or members tabs;
        /// cancelling returns false and leaves result unchanged. A concrete input becomes a literal
        /// with a translated caption. ref lets the caller decide whether to copy result back into
        /// the model.
        /// </summary>
        private bool EditBoolean(ref TypedBool result, bool? input) {
            if (input == null) {
                ICustomData customData = ShowDataDialog(CommonFormula.Init(result), false, false);
                if (customData != null)
                    result = GetTypedBool(customData);
                else
                    return false; // Cancel operation
            } else {
                result = new TypedBool { Caption = Translate(input.Value), Value = input.Value };
            }

            return true;
        }

        /// <summary>
        /// Localized caption for a plain boolean.
        /// </summary>
        private static string Translate(bool value) {
            return value == false ? Strings.BOOLEAN_FALSE_STRING : Strings.BOOLEAN_TRUE_STRING;
        }

        /// <summary>
        /// Shows data dialog
        /// </summary>
        /// <param name="formula">Common formula</param>
        /// <param name="allowMdx">Allow mdx?</param>
        /// <param name="allowMembers">Allow members?</param>
        /// <param name="title">Custom Title</param>
        private ICustomData ShowDataDialog(CommonFormula formula, bool allowMdx, bool allowMembers, string title = null) {
            // The dialog gets the current hierarchy and the list context. Its validation handler
            // accepts every entry. allowMdx chooses the editor view over the list box. An existing
            // formula is loaded as the only entry. OK returns the first entry, or CustomData.Empty
            // when the user removed all entries; any other result returns null, which callers
            // treat as cancel. The dialog is disposed on leaving the using block.
            using (CustomDataDialog dialog = new CustomDataDialog(_manager.ApplicationConnection)) {
                dialog.Hierarchy = GetHierarchy();
                dialog.Context = _manager.ListContext;
                dialog.OnValidateCustomData += OnValidateCustomData;

                dialog.EnabledTabMembers = allowMembers;
                dialog.EnabledTabVariables = _manager.AllowVariables;
                dialog.Text = string.IsNullOrEmpty(title)
                                  ? Strings.CAPTION_CUSTOMDLG_FORMULA
                                  : title;

                dialog.EnabledTabMDXFunction = allowMdx;
                if (allowMdx) {
                    dialog.ShowEditor();
                } else {
                    dialog.ShowListBox(false);
                }

                if (formula != null) {
                    CustomDataCollection temp = new CustomDataCollection();
                    temp.Add(formula.Value, formula.Caption, formula.Type);
                    dialog.CustomDataCollection = temp;
                }

                dialog.FixLayout();

                // Shown modally, owned by the application's main window.
                if (dialog.ShowDialog(_manager.ApplicationContext.MainWindow) == DialogResult.OK) {
                    return dialog.CustomDataCollection.Count > 0
                               ? dialog.CustomDataCollection[0]
                               : CustomData.Empty;
                }
            }
            return null;
        }


        /// <summary>
        /// Variables and formulas become formula values, with the ID as value and the text as
        /// caption. Anything else becomes a literal whose value and caption are both the text.
        /// </summary>
        private static TypedString GetTypedString(ICustomData customData) {
            TypedString result = new TypedString();

            if (customData.Type == CustomDataType.Variable || customData.Type == CustomDataType.Formula) {
                result.Type = ValueType.Formula;
                result.Value = customData.ID;
                result.Caption = customData.Text;
            } else {
                result.Type = ValueType.Value;
                result.Value = customData.Text;
                result.Caption = customData.Text;
            }

            return result;
        }

        /// <summary>
        /// Like GetTypedString, but a literal is parsed with bool.Parse, which ignores case and
        /// surrounding spaces. "True" and " false " parse; any other text throws FormatException.
        /// </summary>
        private static TypedBool GetTypedBool(ICustomData customData) {
            TypedBool result = new TypedBool();

            if (customData.Type == CustomDataType.Variable || customData.Type == CustomDataType.Formula) {
                result.Type = ValueType.Formula;
                result.StringValue = customData.ID;
                result.Caption = customData.Text;
            } else {
                result.Type = ValueType.Value;
                result.Value = bool.Parse(customData.Text);
                result.Caption = customData.Text;
            }

            return result;
        }


        /// <summary>
        /// Every entry in the dialog is accepted; checking happens later in ValidateContent.
        /// </summary>
        private static void OnValidateCustomData(object sender, CustomDataValidationEventArgs e) {
            e.Valid = true;
        }



        /// <summary>
        /// The getter returns null when there is no Set. The setter creates a Set first, so
        /// assigning null still leaves an empty Set in the model.
        /// </summary>
        private Subset Subset {
            get {
                if (SimpleSet == null)
                    return null;
                
                return SimpleSet.Subset;
            }

            set {
                if (SimpleSet == null)
                    SimpleSet = new Set();
                
                SimpleSet.Subset = value;
            }
        }


        /// <summary>
        /// Goes straight to the model, so it needs a loaded ListModel.
        /// </summary>
        private Set SimpleSet {
            get { return ListModel.SimpleSet; }
            set { ListModel.SimpleSet = value; }
        }


        /// <summary>
        /// Same on-demand Set creation as Subset; CustomMdx and Subset share one Set.
        /// </summary>
        private CustomMDX CustomMdx {
            get {
                if (SimpleSet == null)
                    return null;
                
                return SimpleSet.CustomMDX;
            }

            set {
                if (SimpleSet == null)
                    SimpleSet = new Set();

                SimpleSet.CustomMDX = value;
            }
        }

        private void OnNodeEditing(object sender, ListControlTreeCancelEventArgs e) {
            
        }

        /// <summary>
        /// Configures the shared browser documents for the row just selected, before the user opens
        /// its drop-down. Structure rows get their context reset to null and then set to the
        /// resolved parent level. With no parent, both structure modes become None so nothing can
        /// be picked. After a reload, the custom-data item is preselected for formula values and
        /// the resolved object otherwise.
        /// </summary>
        private void PrepareNode(ITreeNodeExt2 node) {
            if (ListModel == null)
                return;

            switch ((NodeType)node.UserData) {
                case NodeType.Alias:
                    // The alias browser lists MDX functions too, but only aliases can be selected.
                    _olapBrowser.StructureMode = OlapStructureMode.Alias | OlapStructureMode.MDXFunctions;
                    _olapBrowser.SelectionStructureMode = OlapStructureMode.Alias;
                    _olapBrowser.SetStructureContext((IDatabaseAlias)null);
                    _olapBrowser.Reload();

                    if (ListModel.Alias.Type == ValueType.Formula)
                        _olapBrowser.SelectExtraItem(OlapBrowserExtraItems.CustomData);
                    else
                        _olapBrowser.SelectItem(GetAlias());
                    break;

                case NodeType.Cube:
                    IOlapDatabaseAlias alias = GetAlias();

                    // The context is cleared before it is set, so a cube list from another alias
                    // never remains when this alias does not resolve.
                    _olapBrowser.SetStructureContext((IDatabaseAlias)null);

                    if (alias == null) {
                        _olapBrowser.StructureMode = OlapStructureMode.None;
                        _olapBrowser.SelectionStructureMode = OlapStructureMode.None;
                    } else {
                        _olapBrowser.SetStructureContext(alias);
                        _olapBrowser.StructureMode = OlapStructureMode.Cube;
                        _olapBrowser.SelectionStructureMode = OlapStructureMode.Cube;
                    }

                    _olapBrowser.Reload();

                    if (ListModel.CubeUName.Type == ValueType.Formula)
                        _olapBrowser.SelectExtraItem(OlapBrowserExtraItems.CustomData);
                    else
                        _olapBrowser.SelectItem(GetCube());
                    break;

                case NodeType.Dimension:
                    ICube cube = GetCube();

                    _olapBrowser.SetStructureContext((ICube)null);
                    if (cube == null) {
                        _olapBrowser.StructureMode = OlapStructureMode.None;
                        _olapBrowser.SelectionStructureMode = OlapStructureMode.None;
                    } else {
                        _olapBrowser.SetStructureContext(cube);
                        // The dimension row lists and selects both dimensions and measures,
                        // matching GetDimension, which accepts either.
                        _olapBrowser.StructureMode = OlapStructureMode.Dimension | OlapStructureMode.Measure | OlapStructureMode.Measure;
                        _olapBrowser.SelectionStructureMode = OlapStructureMode.Dimension | OlapStructureMode.Measure | OlapStructureMode.Measure;
                    }

                    _olapBrowser.Reload();

                    if (ListModel.DimensionUName.Type == ValueType.Formula)
                        _olapBrowser.SelectExtraItem(OlapBrowserExtraItems.CustomData);
                    else
                        _olapBrowser.SelectItem(GetDimension());
                    break;

                case NodeType.Hierarchy:
                    IDimension dimension = GetDimension();

                    _olapBrowser.SetStructureContext((IDimension)null);
                    if (dimension == null) {
                        _olapBrowser.StructureMode = OlapStructureMode.None;
                        _olapBrowser.SelectionStructureMode = OlapStructureMode.None;
                    } else {
                        _olapBrowser.SetStructureContext(dimension);
                        // Hierarchies and levels are listed and selectable under the resolved
                        // dimension.
                        _olapBrowser.StructureMode = OlapStructureMode.Hierarchy | OlapStructureMode.Level;
                        _olapBrowser.SelectionStructureMode = OlapStructureMode.Hierarchy | OlapStructureMode.Level;
                    }

                    _olapBrowser.Reload();

                    if (ListModel.HierarchyUName.Type == ValueType.Formula)
                        _olapBrowser.SelectExtraItem(OlapBrowserExtraItems.CustomData);
                    else
                        _olapBrowser.SelectItem(GetHierarchy());
                    break;

                case NodeType.Distinct:
                    // Typed boolean rows show the custom-data entry only in the designer
                    // application. Cacheable and EnableSubset always hide it, because they hold
                    // plain bools.
                    _docBoolean.RootNode.GetChilds(false).Cast<ITreeNode>().First(x => x.UserData == null).Visible = AppStudio;
                    PreselectBoolean(ListModel.Distinct);
                    break;

                case NodeType.Hierarchized:
                    _docBoolean.RootNode.GetChilds(false).Cast<ITreeNode>().First(x => x.UserData == null).Visible = AppStudio;
                    PreselectBoolean(ListModel.Hierarchized);
                    break;

                case NodeType.InvertHierarchy:
                    _docBoolean.RootNode.GetChilds(false).Cast<ITreeNode>().First(x => x.UserData == null).Visible = AppStudio;
                    PreselectBoolean(ListModel.InvertHierarchy);
                    break;

                case NodeType.SecureStructure:
                    _docBoolean.RootNode.GetChilds(false).Cast<ITreeNode>().First(x => x.UserData == null).Visible = AppStudio;
                    PreselectBoolean(ListModel.SecureForDrillDown);
                    break;

                case NodeType.Cacheable:
                    _docBoolean.RootNode.GetChilds(false).Cast<ITreeNode>().First(x => x.UserData == null).Visible = false;
                    PreselectBoolean(ListModel.Cacheable);
                    break;

                case NodeType.EnableSubset:
                    _docBoolean.RootNode.GetChilds(false).Cast<ITreeNode>().First(x => x.UserData == null).Visible = false;
                    // EnableSubset has no stored value; its state is whether a subset exists,
                    // wrapped as a literal TypedBool.
                    PreselectBoolean(new TypedBool(Subset != null));
                    break;

                case NodeType.BaseElement:
                    // The member browser is rebuilt for the current hierarchy. A stored member is
                    // preselected as the custom-data item when it is a formula, and by unique name
                    // otherwise.
                    _memberBrowser.Hierarchy = GetHierarchy();
                    _memberBrowser.Reload();

                    if (Subset != null && Subset.MemberUName != null) {
                        if (Subset.MemberUName.Type == ValueType.Formula)
                            _memberBrowser.SelectExtraItem(MemberBrowserExtraItems.CustomData);
                        else
                            _memberBrowser.SelectItems(new[] { Subset.MemberUName.Value });
                    }
                    break;

                case NodeType.MdxType:
                    // Without a CustomMdx, UseListDefinition is preselected, the same default
                    // shown in the cell.
                    if (CustomMdx != null)
                        PreselectMdxType(CustomMdx.Type);
                    else
                        PreselectMdxType(new TypedCustomMDXType(CustomMDXType.UseListDefinition));
                    break;
            }
        }


        /// <summary>
        /// A formula type selects the custom-data entry, and a literal type selects the entry with
        /// the same enum value. A null value leaves the selection as it is.
        /// </summary>
        private void PreselectMdxType(TypedCustomMDXType value) {
            if (value != null) {
                ITreeNode item;
                if (value.Type == ValueType.Formula) {
                    item = _mdxTypes.RootNode.GetChilds(false).Cast<ITreeNode>().First(x => x.UserData == null);
                } else {
                    item = _mdxTypes.RootNode.GetChilds(false).Cast<ITreeNode>().First(x => x.UserData != null && (CustomMDXType)x.UserData == (CustomMDXType)value.Value);
                }
                _mdxTypes.SelectNode(item.ID);
            }
        }

        /// <summary>
        /// Same selection rule as PreselectMdxType, matching bools instead of MDX types.
        /// </summary>
        private void PreselectBoolean(TypedBool value) {
            if (value != null) {
                ITreeNode item;
                if (value.Type == ValueType.Formula) {
                    item = _docBoolean.RootNode.GetChilds(false).Cast<ITreeNode>().First(x => x.UserData == null);
                } else {
                    item = _docBoolean.RootNode.GetChilds(false).Cast<ITreeNode>().First(x => x.UserData != null && (bool)x.UserData == value.Value);
                }
                _docBoolean.SelectNode(item.ID);
            }
        }

        /// <summary>
        /// True when running in the application whose type is Designer. Custom-data entries are
        /// offered only there.
        /// </summary>
        private bool AppStudio {
            get { return _manager.ApplicationContext.ApplicationInfo.Type == ApplicationType.Designer; }
        }

        /// <summary>
        /// Searches every row under the root, including category children, for the first row tagged
        /// with nodeType; categories are skipped by their null UserData. PopulateMainTree creates
        /// one row for each of the 17 NodeType values, so lookups succeed once the tree is built.
        /// An unknown type throws InvalidOperationException.
        /// </summary>
        private ITreeNodeExt2 GetNode(NodeType nodeType) {
            foreach (ITreeNodeExt2 child in _document.RootNode.GetChilds(true)) {
                if (child.UserData != null && (NodeType)child.UserData == nodeType)
                    return child;
            }

            throw new InvalidOperationException();
        }


        /// <summary>
        /// Category rows and reselection of the prepared row are ignored. Otherwise the row becomes
        /// _selection and the browsers are prepared for it.
        /// </summary>
        private void OnSelectionChanged(object sender, ListControlEventArgs e) {
            if (e.Node.UserData == null)
                return;

            if (_selection == e.Node)
                return;

            _selection = (ITreeNodeExt2)e.Node;
            PrepareNode(e.Node as ITreeNodeExt2);
        }



        private void OnSelectionChanging(object sender, ListControlCancelEventArgs e) {
            
        }


        /// <summary>
        /// A formula alias is first evaluated in the manager's context, then matched by unique
        /// name, ignoring case. A disconnected alias counts as missing, so every level below it
        /// resolves to null too.
        /// </summary>
        private IOlapDatabaseAlias GetAlias() {
            if (ListModel == null)
                return null;

            string uniqueName = ListModel.Alias.Type == ValueType.Value ? ListModel.Alias.Value : CalculateFormula(ListModel.Alias.Value);
            IOlapDatabaseAlias result = _manager.ApplicationConnection.OlapSubSystem.DatabaseAliases.FirstOrDefault(x => string.Compare(x.UniqueName, uniqueName, true) == 0) as IOlapDatabaseAlias;

            if (result != null && !result.Connected)
                result = null;

            return result;
        }


        /// <summary>
        /// The cube is looked up by unique name in the resolved alias, after evaluating a formula
        /// name.
        /// </summary>
        private ICube GetCube() {
            IOlapDatabaseAlias alias = GetAlias();
            if (alias != null) {
                string uniqueName = ListModel.CubeUName.Type == ValueType.Value ? ListModel.CubeUName.Value : CalculateFormula(ListModel.CubeUName.Value);
                return alias.Cubes[uniqueName];
            }

            return null;
        }


        private IDimension GetDimension() {
            ICube cube = GetCube();
            if (cube != null) {
                string uniqueName = ListModel.DimensionUName.Type == ValueType.Value ? ListModel.DimensionUName.Value : CalculateFormula(ListModel.DimensionUName.Value);
                // Measures are tried before dimensions; the dimension row may hold either.
                return cube.Measures[uniqueName] ?? cube.Dimensions[uniqueName];
            }

            return null;
        }


        private IHierarchy GetHierarchy() {
            IDimension dimension = GetDimension();
            if (dimension != null) {
                // The last link in the chain: null whenever any level above fails to resolve.
                string uniqueName = ListModel.HierarchyUName.Type == ValueType.Value ? ListModel.HierarchyUName.Value : CalculateFormula(ListModel.HierarchyUName.Value);
                return dimension.Hierarchies[uniqueName];
            }

            return null;
        }

        /// <summary>
        /// Evaluates a formula unique name with the application's evaluator in the manager's
        /// context.
        /// </summary>
        private string CalculateFormula(string formula) {
            return _manager.ApplicationConnection.Parent.FormulaEvaluator.Calculate(formula, _manager.Context);
        }


        /// <summary>
        /// Returns false without consulting the parser when variables are disabled. Otherwise it
        /// returns true only when the parser turns the caption into a non-empty unique name.
        /// </summary>
        private bool ParseFormulaCaption(string caption, out string uniqueName) {
            uniqueName = null;
            if (!_manager.AllowVariables)
                return false;

            uniqueName = _manager.ApplicationConnection.Parent.FormulaParser.ToUniqueName(caption, _manager.Context);
            return (!string.IsNullOrEmpty(uniqueName));
        }

        /// <summary>
        /// Like ParseFormulaCaption, but returns the unique name itself, or null when variables are
        /// disabled.
        /// </summary>
        private string GetFormulaUniqueName(string caption) {
            if (!_manager.AllowVariables)
                return null;

            return _manager.ApplicationConnection.Parent.FormulaParser.ToUniqueName(caption, _manager.Context);
        }

        /// <summary>
        /// Text used in error messages: a literal's caption, or a formula's evaluated result.
        /// </summary>
        private string EvaluateTypedString(TypedString value) {
            if (value == null)
                return string.Empty;

            return value.Type == ValueType.Value ? value.Caption : CalculateFormula(value.FormulaUName);
        }


        /// <summary>
        /// Rebuilds every row error from scratch. The structure checks cascade: a missing alias
        /// flags all four structure rows, because each later lookup starts from GetAlias. Typed
        /// values fail only when they are null or are formulas the parser cannot turn back into a
        /// caption. CustomMdx and subset rows are checked only while those objects exist.
        /// </summary>
        private void ValidateContent() {
            ClearErrors();
            if (GetAlias() == null)
                GetNode(NodeType.Alias).AddError((int)ColumnId.Value, string.Format(Strings.ERROR_ALIAS_NOT_EXIST_EX, EvaluateTypedString(ListModel.Alias)));

            if (GetCube() == null)
                GetNode(NodeType.Cube).AddError((int)ColumnId.Value, string.Format(Strings.ERROR_CUBE_NOT_EXIST_NAME, EvaluateTypedString(ListModel.CubeUName)));

            if (GetDimension() == null)
                GetNode(NodeType.Dimension).AddError((int)ColumnId.Value, string.Format(Strings.ERROR_DIMENSION_NOT_EXIST_NAME, EvaluateTypedString(ListModel.DimensionUName)));

            if (GetHierarchy() == null)
                GetNode(NodeType.Hierarchy).AddError((int)ColumnId.Value, string.Format(Strings.ERROR_HIERARCHY_NOT_EXIST_NAME, EvaluateTypedString(ListModel.HierarchyUName)));

            // Literal booleans always pass; only formula booleans can fail.
            if (!IsValidFormula(ListModel.Distinct))
                GetNode(NodeType.Distinct).AddError((int)ColumnId.Value, Strings.InvalidValue);

            if (!IsValidFormula(ListModel.Hierarchized))
                GetNode(NodeType.Hierarchized).AddError((int)ColumnId.Value, Strings.InvalidValue);

            if (!IsValidFormula(ListModel.InvertHierarchy))
                GetNode(NodeType.InvertHierarchy).AddError((int)ColumnId.Value, Strings.InvalidValue);

            if (!IsValidFormula(ListModel.SecureForDrillDown))
                GetNode(NodeType.SecureStructure).AddError((int)ColumnId.Value, Strings.InvalidValue);

            if (CustomMdx != null) {
                if (!IsValidFormula(CustomMdx.MDX))
                    GetNode(NodeType.CustomMdx).AddError((int)ColumnId.Value, Strings.InvalidValue);

                if (!IsValidFormula(CustomMdx.Type))
                    GetNode(NodeType.MdxType).AddError((int)ColumnId.Value, Strings.InvalidValue);
            }


            if (Subset != null) {
                if (!IsValidFormula(Subset.MemberUName))
                    GetNode(NodeType.BaseElement).AddError((int)ColumnId.Value, Strings.InvalidValue);

                // Count and Start must be non-negative integers or resolvable formulas. For
                // example, "10" passes, while "-1", "abc" and empty text fail.
                if (!IsValidNumber(Subset.Count))
                    GetNode(NodeType.Count).AddError((int)ColumnId.Value, Strings.InvalidValue);

                if (!IsValidNumber(Subset.Start))
                    GetNode(NodeType.Start).AddError((int)ColumnId.Value, Strings.InvalidValue);
            }
        }


        /// <summary>
        /// Removes errors from every row, categories included, before validation adds new ones.
        /// </summary>
        private void ClearErrors() {
            foreach (ITreeNodeExt2 node in _document.RootNode.GetChilds(true)) {
                node.RemoveErrors();
            }
        }


        /// <summary>
        /// A missing value is invalid. A literal must parse as an int of zero or more, and a
        /// formula must pass IsValidFormula.
        /// </summary>
        private bool IsValidNumber(TypedString value) {
            if (value == null)
                return false;

            if (value.Type == ValueType.Value) {
                int result;
                return int.TryParse(value.Value, out result) && result >= 0;
            }

            return IsValidFormula(value);
        }

        /// <summary>
        /// A missing value is invalid and any literal is valid. A formula is valid only when the
        /// parser can turn its unique name back into a caption in the current context.
        /// </summary>
        private bool IsValidFormula(TypedBase value) {
            if (value == null)
                return false;

            if (value.Type != ValueType.Formula)
                return true;

            return !string.IsNullOrEmpty(_manager.ApplicationConnection.Parent.FormulaParser.ToCaption(value.FormulaUName, _manager.Context));
        }




        /// <summary>
        /// A formula type shows its own caption. UseMDX and UseListDefinition get localized
        /// captions, and the other types show their enum names. Any other value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private string Translate(TypedCustomMDXType input) {
            if (input.Type == ValueType.Formula)
                return input.Caption;

            switch ((CustomMDXType)input.Value) {
                case CustomMDXType.UseMDX:
                    return Strings.LIST_PROPERTY_USEMDX;
                case CustomMDXType.UseListDefinition:
                    return Strings.LIST_PROPERTY_USELISTDEF;
                case CustomMDXType.AdditionalMDX:
                    return CustomMDXType.AdditionalMDX.ToString();
                case CustomMDXType.IgnoreEmptyAndZeroValues:
                    return CustomMDXType.IgnoreEmptyAndZeroValues.ToString();
                case CustomMDXType.IgnoreEmptyValues:
                    return CustomMDXType.IgnoreEmptyValues.ToString();
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Sets configuration dirty
        /// </summary>
        private void SetDirty() {
            // Tells the manager the list has unsaved changes.
            _manager.Dirty = true;
        }

        /// <summary>
        /// Caption is column 0 and Value is column 1. OnTreeNodeDoubleClicked tests column 0 by
        /// number, relying on this order.
        /// </summary>
        private enum ColumnId
        {
            Caption,
            Value
        }
        
        private delegate TypedString Convert(OlapBrowserDocumentBase.IItem item);

        /// <summary>
        /// Names the structure level an edit touched, so UpdateHierarchy knows which part of the
        /// remembered chain to compare.
        /// </summary>
        private enum UpdatedItem
        {
            NotAvailable,
            DatabaseAlias,
            Cube,
            Dimension,
            Hierarchy
        }

        /// <summary>
        /// Stored in the UserData of each property row and cast back in every handler; category
        /// rows hold null instead.
        /// </summary>
        private enum NodeType {
            Alias,
            Cube,
            Dimension,
            Hierarchy,
            Distinct,
            Hierarchized,
            InvertHierarchy,
            SecureStructure,
            Cacheable,
            Description,
            Version,
            CustomMdx,
            MdxType,
            EnableSubset,
            BaseElement,
            Count,
            Start
        }

        /// <summary>
        /// Carries an existing value into ShowDataDialog. Each Init returns null for literal
        /// values, so the dialog opens empty unless the current value is a formula. The TypedString
        /// overload leaves Type unset; the others mark it as a formula.
        /// </summary>
        private class CommonFormula {
            public string Caption { get; set; }
            public string Value { get; set; }
            public CustomDataType Type { get; set; }

            public static CommonFormula Init(TypedCustomMDXType value) {
                if (value == null)
                    return null;

                if (value.Type == ValueType.Formula)
                    return new CommonFormula {Caption = value.Caption, Value = value.StringValue, Type = CustomDataType.Formula};

                return null;
            }

            public static CommonFormula Init(TypedString value) {
                if (value == null)
                    return null;

                if (value.Type == ValueType.Formula)
                    return new CommonFormula {Caption = value.Caption, Value = value.Value};

                return null;
            }

            public static CommonFormula Init(TypedBool value) {
                if (value.Type != ValueType.Formula)
                    return null;

                return new CommonFormula {Caption = value.Caption, Value = value.StringValue, Type = CustomDataType.Formula};
            }
        }
    }
}
