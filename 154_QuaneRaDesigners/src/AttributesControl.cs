/*
 * Shows the member properties of the list model's current hierarchy as a checkable tree in a
 * collapsible panel, and lets the user edit them. The ServerDataManager supplies two sources: the
 * database member properties and the list's own member properties. InitializeContent rebuilds the
 * tree from both whenever the list or hierarchy changes. Tree callbacks (check, add, delete,
 * double-click, button click) and the Up/Down toolbar commands write changes back into
 * _dataManager.MemberProperties and set Dirty. Each node carries a MemberPropertyNodeData linking
 * it to its database entry, its list-model TypedString, or both. UpdateControls recomputes the
 * view and toolbar enabled state after each change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using QuateTo.Controls;
using EltaNor.Controls;
using EltaNor.Common;
using EltaNor.Forms;
using EltaNor.ObjectModel;
using EltaNor.FormulaEditor;
using EltaNor.DatabaseObjectModel;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseObjectModel.Olap;
using EltaNor.OlapObjectModel;
using QuaneRaControls;
using QuaneRa.Executor;
using QuaneRa.Executor.ListObjectModel;
using EltaNor.CollapsiblePanels;
using QuaneRa.Designers.Resources;
using SortOrder = QuaneRaControls.SortOrder;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;

namespace QuaneRa.Designers
{
	/// <summary>
	/// Panel showing the member properties of the current hierarchy.
	/// </summary>
	internal class AttributesControl : CollapsiblePanelUserControl, IEventCallbackExt2, IListViewToolbar, ITreeItemToolbar
    {		
        #region Members

        /// <summary>
        /// Source of both the database member properties and the list-model member properties. The
        /// tree edits the list-model ones in place through MemberProperties.
        /// </summary>
        private ServerDataManager _dataManager;
        /// <summary>
        /// True while the tree is being filled by code. NodeCheckStateChanged returns early while
        /// it is set, so check states assigned during a rebuild do not add or remove entries in the
        /// model a second time.
        /// </summary>
        private bool _initializing;
        /// <summary>
        /// Toolbar items in the order InitializeToolbar adds them. GetToolStripButton reads them by
        /// the numeric value of a CommandIDs entry.
        /// </summary>
        private List<ToolStripItem> _toolbarButtons;
        /// <summary>
        /// Height in pixels that Expand sets as the panel's minimal size.
        /// </summary>
        private const int _minimalDividerPosition = 100;
        /// <summary>
        /// Column id of the name column. It is both the document's key column and the view's root
        /// column, and every node's text and column type are set on it.
        /// </summary>
        private const int _nameColumnId = 1;
        /// <summary>
        /// Holds the TypedString that NodeAdding creates and the dialog fills, until NodeAdded
        /// attaches it to the new node and the model.
        /// </summary>
        private TypedString _addedCustomMemberProperty;

        /// <summary>
        /// Internal-mode document holding the nodes. Its events are routed back to this control.
        /// </summary>
        QuaneRaControls.ListDocTree _docProperties;
        QuaneRaControls.ListViewTree _viewProperties;

        #endregion

        #region Constructor

		/// <summary>
		/// InitializeComponent must run first because the image list and properties setup both use
		/// _viewProperties. The toolbar list is built before InitializePropertiesControl attaches
		/// this control as the view's toolbar, whose GetEnumerator returns _toolbarButtons.
		/// </summary>
		public AttributesControl(ServerDataManager manager)
		{
            InitializeComponent();

            InitializeToolbar();
            InitializeImageList();
            InitializePropertiesControl();
            
            // The manager is stored only after _docProperties exists, and the handlers subscribed
            // below all use it.
            _dataManager = manager;

            _dataManager.ListSet += new ListSetEventHandler(OnDataManagerListSet);
            _dataManager.HierarchyChanged += new HierarchyChangedEventHandler(OnDataManagerHierarchyChanged);
            _dataManager.GetErrorsCount += new GetErrorsCountEventHandler(OnDataManagerGetErrorsCount);
        }

		#endregion        

        /// <summary>
        /// Write-only switch for the list-model member properties. Dirty is raised only when the
        /// value actually changes, so repeated assignments of the same value leave the model clean.
        /// </summary>
        public bool EnableAttributes
        {
            set
            {
                if (_dataManager.MemberProperties.Enable != value)
                {
                    _dataManager.MemberProperties.Enable = value;
                    _dataManager.Dirty = true;
                    
                    // A disabled state with properties present turns the whole view and its
                    // buttons off; see the condition in UpdateControls.
                    UpdateControls();
                }
            }
        }

        void InitializeComponent()
        {
            _viewProperties = new ListViewTree();
            SuspendLayout();
            
            _viewProperties.AllowDrop = true;
            _viewProperties.AllowSubColumns = false;
            _viewProperties.Caption = false;
            _viewProperties.CheckBoxes = true;
            _viewProperties.Dock = DockStyle.Fill;
            _viewProperties.FitLastColumn = true;
            _viewProperties.HorizontalScrollBar = true;
            _viewProperties.InvertHierarchy = false;
            _viewProperties.Location = new System.Drawing.Point(0, 28);
            _viewProperties.Name = "_viewProperties";
            _viewProperties.RowHeight = 17;
            _viewProperties.Size = new System.Drawing.Size(424, 180);
            _viewProperties.TabIndex = 16;
            _viewProperties.TreeLinesForRootItem = true;
            Controls.Add(_viewProperties);

            Name = "UserControlMemberProperties";
            Size = new System.Drawing.Size(424, 208);
            ResumeLayout(false);
        }

        #region CollapsiblePanelControl

        /// <summary>
        /// Showing the panel raises its minimal height to _minimalDividerPosition, and the toolbar
        /// state is refreshed because the selection may have changed while hidden.
        /// </summary>
        protected override void Expand()
        {
            base.Show();
            MinimalSize = new Size(0, _minimalDividerPosition);
            UpdateControls();
        }

        /// <summary>
        /// Collapsing, fully or partially, hides the panel and drops the minimal size to zero so
        /// the container can shrink it completely.
        /// </summary>
        protected override void Collapse()
        {
            base.Hide();
            MinimalSize = new Size(0, 0);
        }

        protected override void CollapsePartially()
        {
            base.Hide();
            MinimalSize = new Size(0, 0);
        }

        #endregion

        /// <summary>
        /// Contributes at most one to the manager's error count, however many nodes carry errors.
        /// Nodes gain errors in InitializeContent when a list-model property has no matching
        /// database property.
        /// </summary>
        void OnDataManagerGetErrorsCount(object sender, ErrorsCounterEventArgs e)
        {
            if (_docProperties.HasErrors)
                e.Counter++;
        }

        /// <summary>
        /// A hierarchy change or a new list both invalidate every node, so the tree is rebuilt from
        /// scratch.
        /// </summary>
        void OnDataManagerHierarchyChanged(object sender, EventArgs e)
        {
            InitializeContent();
        }

        void OnDataManagerListSet(object sender, EventArgs e)
        {
            InitializeContent();
        }

        /// <summary>
        /// Rebuilds the tree in three passes. First, one unchecked node per database property.
        /// Second, one checked node per custom list property. Third, database nodes whose
        /// UniqueName matches a list property are marked checked. List properties matched by none
        /// of these get an error node. Finally, the list properties are moved to indexes 0, 1, 2…
        /// in model order, leaving unmatched database nodes after them.
        /// </summary>
        void InitializeContent()
        {
            _docProperties.RemoveAll();

            // Set after RemoveAll and cleared only at the end, so every check-state assignment
            // below is ignored by NodeCheckStateChanged.
            _initializing = true;

            if (_dataManager != null && _dataManager.ServerListModel != null)
            {

                // init the database member properties
                // based on the server resource model
                IDictionary<MemberProperty, ITreeNodeExt2> foundMemberProperties = new Dictionary<MemberProperty, ITreeNodeExt2>();
                // Every member property of the list model in its defined order. The last pass uses
                // it to assign node positions.
                ReadOnlyCollection<MemberProperty> memberProperties = _dataManager.MemberProperties.GetMemberProperties();
                // Database nodes start without TypedData; it is attached only if the list model is
                // found to use the property.
                foreach (DatabaseMemberProperty item in _dataManager.DatabaseMemberProperties.Items)
                {
                    ITreeNodeExt2 nodeExt2 = _docProperties.RootNode.AddChild(item.Caption) as ITreeNodeExt2;
                    MemberPropertyNodeData memberPropertyNodeData = CreateNodeUserData(item);
                    // Despite its name, this variable holds the node's display text. Calculated
                    // properties show their own caption; other types get their caption from the
                    // OLAP hierarchy.
                    string memberPropertyImageIdx = item.PropertyType != MemberPropertyType.Calculate
                                                ? _dataManager.OlapHierarchy.GetMemberPropertyCaption(item.Caption)
                                                : item.Caption;
                    if (_dataManager != null)
                    {
                        InitMemberPropertyNode(memberPropertyImageIdx,
                                               ColumnType.String,
                                               false,
                                               CheckboxState.Unchecked,
                                               GetMemberPropertyImageIdx(item.PropertyType),
                                               memberPropertyNodeData,
                                               nodeExt2);
                    }
                }

                // init the list member properties
                // insert the list member properties into the tree view
                // in the same as order as they are defined in the list model
                if (_dataManager.MemberProperties.CustomMemberPropertiesCount > 0)
                {
                    // add custom member properties
                    foreach (MemberProperty memberProperty in _dataManager.MemberProperties.GetCustomMemberProperties())
                    {
                        // Custom properties belong only to the list model, so their node data has
                        // TypedData but no database entry. CanBeDeleted relies on this to allow
                        // their removal.
                        ITreeNodeExt2 nodeExt2 = _docProperties.RootNode.AddChild(memberProperty.Value.Caption) as ITreeNodeExt2;
                        MemberPropertyNodeData nodeUserData = CreateNodeUserData(memberProperty.Value);
                        // With variables allowed, the name cell becomes a button that reopens the
                        // formula dialog through ButtonSubControlClick.
                        ColumnType buttonColumnType = _dataManager.AllowVariables
                            ? ColumnType.Button : ColumnType.String;
                        InitMemberPropertyNode(memberProperty.Value.Caption,
                                               buttonColumnType,
                                               true,
                                               CheckboxState.Checked,
                                               GetCustomMemberPropertyImageIdx(),
                                               nodeUserData,
                                               nodeExt2);
                        // add to list of all foundMemberProperties,
                        // so we don't need to add this member property as a "not defined but used member property"
                        foundMemberProperties.Add(memberProperty, nodeExt2);
                    }
                }

                // Only nodes with database data are checked here. The custom nodes just added have
                // none and are skipped.
                if (_dataManager.MemberProperties.MemberPropertiesCount > 0)
                {

                    // check all database member properties
                    // which are used in the list
                    foreach (ITreeNodeExt2 nodeExt2 in _docProperties.RootNode.GetChilds(false))
                    {
                        MemberPropertyNodeData nodeData = nodeExt2.UserData as MemberPropertyNodeData;
                        if (nodeData != null
                        && nodeData.DatabaseMemberPropertyData != null)
                        {
                            // search if we can find the database member property
                            // in the list
                            foreach (MemberProperty memberProperty in memberProperties)
                            {
                                // Matching compares the list property's value with the database
                                // UniqueName, ignoring case. The first match wins, and the loop
                                // breaks so one node is claimed by at most one list property.
                                if (String.Compare(memberProperty.Value.Value, nodeData.DatabaseMemberPropertyData.UniqueName,
                                                    true) == 0)
                                {
                                    // we have found it, so
                                    // "Use" it by:
                                    // - deriving the typedstring info from the model
                                    // - set the check-state
                                    // - add it to the list of "Found" member properties
                                    nodeData.TypedData = memberProperty.Value;
                                    // This assignment happens while _initializing is true, so it
                                    // does not re-add the property to the model.
                                    nodeExt2.CheckState = CheckboxState.Checked;
                                    foundMemberProperties.Add(memberProperty, nodeExt2);
                                    break;
                                }
                            }
                        }
                    }
                }

                // process the member properties which were "not found"
                // and not defined in the datbase (such as property which has been removed from cube 
                // it is a valid member property because many server functions can work using
                // such a member property
                ITreeNodeExt2 propertyNode;
                // Next display position. Each list-model property takes the next slot, so the tree
                // order follows the model order.
                int insertIdx = 0;
                if (memberProperties != null)
                {
                    foreach (MemberProperty memberProperty in memberProperties)
                    {
                        // A list property that matched nothing still stays in the tree as a
                        // checked node with an error on column 1. Its node data has TypedData
                        // only, so CanBeDeleted lets the user remove it.
                        if (!foundMemberProperties.ContainsKey(memberProperty))
                        {
                            propertyNode = _docProperties.RootNode.AddChild(memberProperty.Value.Caption) as ITreeNodeExt2;
                            propertyNode.AddError(1, QuaneRa.Designers.Resources.Strings.InvalidMemberProperty);
                            MemberPropertyNodeData memberPropertyNodeData = new MemberPropertyNodeData();
                            memberPropertyNodeData.TypedData = memberProperty.Value;
                            InitMemberPropertyNode(memberProperty.Value.Caption,
                                                   ColumnType.String,
                                                   true,
                                                   CheckboxState.Checked,
                                                   GetMemberPropertyImageIdx(MemberPropertyType.Calculate),
                                                   memberPropertyNodeData,
                                                   propertyNode);
                        }
                        else
                        {
                            // Already-built nodes are reused here only to be repositioned.
                            propertyNode = foundMemberProperties[memberProperty];
                        }
                        
                        // position the member property on the appropriate location in the model
                        propertyNode.Index = insertIdx++; 
                    }
                }
            }

            // Cleared before UpdateControls so later user check changes are handled again.
            _initializing = false;

            UpdateControls();
        }

        void InitializePropertiesControl()
        {

            // Internal data mode with the name column as key. Setting Events to this control
            // routes all tree callbacks to the interface members below.
            _docProperties = new ListDocTree(DocDataMode.Internal, _nameColumnId);
            _docProperties.AllowSubControls = true;
            _docProperties.NodeEditMode = EditMode.ColumnEdit; ;
            _docProperties.Events = this;

            _viewProperties.UsedDocument = _docProperties;
            _viewProperties.TreeLinesForRootItem = false;
            _viewProperties.InitialIndent = 5;
            _viewProperties.FitLastColumn = false;

            _viewProperties.AttachToolbar(this);
            _viewProperties.ToolbarVisible = true;
            _viewProperties.RootColumnID = _nameColumnId;

            // A double-click opens the formula dialog only for variable-typed properties; see the
            // handler.
            _viewProperties.NodeDoubleClicked += new EventHandler<ListControlEventArgs>(OnPropertiesNodeDoubleClicked);
        }

        void OnPropertiesNodeDoubleClicked(object sender, ListControlEventArgs e)
        {
            // The dialog edits the TypedString in place. On OK, only the displayed caption has to
            // be refreshed before marking the manager dirty.
            MemberPropertyNodeData memberPropertyNodeData = GetNodeData(e.Node);
            if (memberPropertyNodeData != null
            && memberPropertyNodeData.TypedData != null
            && memberPropertyNodeData.TypedData.Type == QuaneRa.Executor.ListObjectModel.ValueType.Variable
            && ShowDataDialog(memberPropertyNodeData.TypedData))
            {
                (e.Node as ITreeNodeExt2).SetColumnText(_nameColumnId,
                                     memberPropertyNodeData.TypedData.Caption);
                _dataManager.Dirty = true;
            }
        }

        void InitializeImageList()
        {
            // One shared image list serves both the toolbar icons and the node icons, so the icon
            // indexes used elsewhere refer to the same list.
            ImageList imageList = ImageManager.Singleton.ImageList;
            _viewProperties.MenuToolbarImageList = imageList;
            _viewProperties.IconImageList = imageList;
        }

        /// <summary>
        /// GetToolStripButton uses these values as positions in _toolbarButtons. Remove starts at 2
        /// to skip position 1, where InitializeToolbar adds the separator. Up and Down follow at 3
        /// and 4.
        /// </summary>
        enum CommandIDs
        {
            NewProperty,

            Remove = 2,

            Up,
            Down
        }

		/// <summary>
		/// The add order must stay in step with CommandIDs: the add-property button at 0, the
		/// separator at 1, then Remove, Up and Down.
		/// </summary>
		void InitializeToolbar()
		{
			ToolbarBuilder tbBuilder = new ToolbarBuilder();
            _toolbarButtons = tbBuilder.CreateContainer();

            tbBuilder.AddButton(ListViewCommands.ListView_Caption, 204, QuaneRa.Designers.Resources.Strings.TOOLBAR_TOOLTIP_MEMBER_PROPERTIES_ADD_CUSTOMIZABLE_PROPERTY);
            tbBuilder.AddSeparator();

            tbBuilder.AddButton(ListViewCommands.ListView_RemoveAll, 28, Strings.GLOBAL_REMOVE);
            tbBuilder.AddButton(CommandIDs.Up, 17, Strings.GLOBAL_UP);
            tbBuilder.AddButton(CommandIDs.Down, 14,  Strings.GLOBAL_DOWN);
        }

        /// <summary>
        /// Custom properties share one icon, distinct from those chosen by property type.
        /// </summary>
        static int GetCustomMemberPropertyImageIdx()
        {
            return 194;
        }

        /// <summary>
        /// Any type not listed falls back to the same icon as Calculate.
        /// </summary>
        static int GetMemberPropertyImageIdx(MemberPropertyType memberPropertyType)
        {
            switch (memberPropertyType)
            {
                case MemberPropertyType.Calculate: 
                    return 193;
                case MemberPropertyType.UserDefined:
                    return 195;
                case MemberPropertyType.Level:
                    return 196;
            }
            return 193;
        }

        static MemberPropertyNodeData CreateNodeUserData(DatabaseMemberProperty databaseMemberProperty)
        {
            return CreateNodeUserData(databaseMemberProperty, null);
        }

        static MemberPropertyNodeData CreateNodeUserData(TypedString typedData)
        {
            return CreateNodeUserData(null, typedData);
        }

        /// <summary>
        /// Either argument may be null. A node with only database data is an unused database
        /// property, one with only TypedData is a custom or unmatched property, and one with both
        /// is a database property in use.
        /// </summary>
        static MemberPropertyNodeData CreateNodeUserData(DatabaseMemberProperty databaseMemberProperty, TypedString typedData)
        {
            MemberPropertyNodeData memberPropertyNodeData = new MemberPropertyNodeData();
            memberPropertyNodeData.DatabaseMemberPropertyData = databaseMemberProperty;
            memberPropertyNodeData.TypedData = typedData;
            return memberPropertyNodeData;
        }

        /// <summary>
        /// Static helper that gives a node its check box, state, icons, user data and name-column
        /// content. disabledCheckBox is true for custom and unmatched properties, so only database
        /// nodes can be toggled by the user. A null node is ignored.
        /// </summary>
        static void InitMemberPropertyNode(string nodeText,
                                           ColumnType columnType,
                                           bool disabledCheckBox,
                                           CheckboxState checkState,
                                           int iconIdx,
                                           MemberPropertyNodeData nodeUserData,
                                           ITreeNodeExt2 node)
        {
            if (node == null)
                return;

            node.CheckBoxDisabled = disabledCheckBox;
            node.CheckState = checkState;
            node.StandardIcon = iconIdx;
            node.HighlightIcon = iconIdx;
            node.UserData = nodeUserData;
            // The column type is set before the text, so a Button column receives the caption as
            // its text.
            node.SetColumnType(_nameColumnId, columnType);
            node.SetColumnText(_nameColumnId, nodeText);

            // determines whether the node has a check box
            node.HasCheckBox = true;
        }

        /// <summary>
        /// The &amp;&amp; binds tighter than ||, so everything is disabled only when there is no
        /// manager, the model is not a list model, or properties exist while the feature is off.
        /// With zero properties and Enable false, the view stays usable. Otherwise the Up, Down and
        /// Remove buttons depend on a single selected node.
        /// </summary>
        void UpdateControls()
        {
            if (_dataManager == null || !_dataManager.IsListModel() || _dataManager.MemberProperties.MemberPropertiesCount > 0 && !_dataManager.MemberProperties.Enable)
            {
                _viewProperties.Enabled = false;
                foreach (ToolStripItem toolstripItem in _toolbarButtons)
                {
                    // Separators and other non-button items are left untouched.
                    if (toolstripItem is ToolStripButton)
                        toolstripItem.Enabled = false;
                }
            }
            else
            {
                ITreeNodeExt2 selectedNode = GetSelectedNode();
                _viewProperties.Enabled = true;
                EnableToolStripButton(CommandIDs.NewProperty, _dataManager.AllowVariables);
                if (selectedNode != null)
                {

                    EnableToolStripButton(CommandIDs.Remove, CanBeDeleted(selectedNode));
                    // Up needs an earlier sibling and Down a later one. For example, in a tree of
                    // 4 nodes the node at index 3 gets Up enabled and Down disabled. OnCommand
                    // relies on this to index a neighbour safely.
                    EnableToolStripButton(CommandIDs.Up, selectedNode.Index > 0);
                    EnableToolStripButton(CommandIDs.Down, selectedNode.Index < _docProperties.RootNode.ChildCount - 1);
                }
                else
                {
                    EnableToolStripButton(CommandIDs.Remove, false);
                    EnableToolStripButton(CommandIDs.Up, false);
                    EnableToolStripButton(CommandIDs.Down, false);
                }
            }
        }

        void EnableToolStripButton(CommandIDs cid, bool evalue)
        {
            ToolStripButton tsb = GetToolStripButton(cid);
            if (tsb != null)
                tsb.Enabled = evalue;
        }

        /// <summary>
        /// The enum value is the list position, so the cast only works while CommandIDs matches the
        /// add order in InitializeToolbar. A non-button item at that position yields null.
        /// </summary>
        ToolStripButton GetToolStripButton(CommandIDs commandId)
        {
            ToolStripButton tsb = _toolbarButtons[(int)commandId] as ToolStripButton;
            return tsb;
        }

        /// <summary>
        /// Opens the formula dialog, prefilled from editValue when it is a variable with a caption.
        /// Returns true on OK unless the first result is empty. A Member result is written into
        /// editValue itself, so callers see the change through the same instance. An OK with no
        /// results, or a non-Member result, still returns true with editValue unchanged.
        /// </summary>
        bool ShowDataDialog(TypedString editValue)
        {
            using (CustomDataDialog dialog = new CustomDataDialog(_dataManager.ApplicationConnection))
            {
                dialog.Hierarchy = _dataManager.OlapHierarchy;
                dialog.Context = _dataManager.ListContext;
                dialog.EnabledTabMembers = false;
                dialog.ResultMustBeVariable = true;
                dialog.Text = Strings.CAPTION_CUSTOMDLG_FORMULA;
                if (_dataManager.AllowVariables)
                {
                    dialog.EnabledTabVariables = true;
                }
                // The editor is shown before the prefill below is assigned and before the modal
                // dialog opens.
                dialog.ShowEditor();

                // fill old value into formelddialog
                if (editValue != null
                && editValue.Caption != null
                && editValue.Type == QuaneRa.Executor.ListObjectModel.ValueType.Variable)
                {
                    CustomDataCollection customDataCollection = new CustomDataCollection();
                    customDataCollection.Add(editValue.Value, editValue.Caption,
                                             CustomDataType.Member);
                    dialog.CustomDataCollection = customDataCollection;
                }

                // process ok
                if (dialog.ShowDialog(_dataManager.ApplicationContext.MainWindow) == DialogResult.OK)
                {
                    // process new formula
                    if (dialog.CustomDataCollection.Count > 0)
                    {
                        // process formula definition
                        ICustomData customData = dialog.CustomDataCollection[0];
                        // Rejecting an empty formula leaves editValue untouched, so the caller
                        // treats it as a cancel.
                        if (customData.IsEmpty)
                        {
                            // member property should always be based on a "non null" formula
                            return false;
                        }

                        if (customData.Type == CustomDataType.Member
                        && editValue != null)
                        {
                            // just assign it to the same instance
                            editValue.Type = QuaneRa.Executor.ListObjectModel.ValueType.Variable;
                            editValue.Value = customData.ID;
                            editValue.Caption = customData.Text;
                        }
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns a node only when exactly one node is selected; no selection or a multiple
        /// selection yields null, which disables Up, Down and Remove.
        /// </summary>
        ITreeNodeExt2 GetSelectedNode()
        {
            ITreeNodeExt2 selectedNode = null;

            ITreeNodeCollection selections = _docProperties.GetSelection();
            if (selections != null)
            {
                if (selections.Count == 1)
                {
                    selectedNode = selections[0] as ITreeNodeExt2;
                }
            }

            return selectedNode;
        }

        /// <summary>
        /// Returns the member property which is defined before the member
        /// property
        /// </summary>
        TypedString GetPrecedingMemberProperty(TypedString memberProperty)
        {
            // Walks the root's children in display order, remembering the last TypedData seen. For
            // nodes A (typed), B (untyped), C (the target), it returns A's TypedData. It returns
            // null when the target is the first typed node or is not found.
            TypedString prevMemberProperty = null;
            MemberPropertyNodeData nodeData;
            foreach (ITreeNodeExt nodeExt in _docProperties.RootNode.GetChilds(false))
            {
                nodeData = nodeExt.UserData as MemberPropertyNodeData;
                if (nodeData != null && nodeData.TypedData != null)
                {
                    // Comparison is by reference, so the target must already be assigned to its
                    // node's TypedData before this is called.
                    if (memberProperty == nodeData.TypedData)
                        return prevMemberProperty;
                    if (nodeData.TypedData != null)
                        prevMemberProperty = nodeData.TypedData;
                }
            }
            return null;
        }

        /// <summary>
        /// A node may be deleted if its TypedData is a variable, or if it has no database data,
        /// which covers custom and unmatched properties. Database properties can only be turned off
        /// by unchecking them.
        /// </summary>
        static bool CanBeDeleted(ITreeNode node)
        {
            bool canBeDeleted = false;
            MemberPropertyNodeData nodeData = node.UserData as MemberPropertyNodeData;
            if (nodeData != null)
            {
                if (nodeData.TypedData != null
                && nodeData.TypedData.Type == QuaneRa.Executor.ListObjectModel.ValueType.Variable)
                {
                    canBeDeleted = true;
                }
                else if (nodeData.DatabaseMemberPropertyData == null)
                {
                    canBeDeleted = true;
                }
            }

            return canBeDeleted;
        }

        /// <summary>
        /// Returns null for nodes whose user data is not a MemberPropertyNodeData.
        /// </summary>
        static MemberPropertyNodeData GetNodeData(ITreeNode node)
        {
            MemberPropertyNodeData nodeData = node.UserData as MemberPropertyNodeData;

            return nodeData;
        }
 

        #region IToolbar

        /// <summary>
        /// Lets the attached view enumerate the toolbar items built in InitializeToolbar.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            return _toolbarButtons.GetEnumerator();
        }

        /// <summary>
        /// Handles only Up and Down on a single selected node; every other command, or no
        /// selection, returns false. The tree node always moves one step. The model entry shifts
        /// too, but only when both the moved node and its neighbour are in the model. For example,
        /// moving a selected typed node at index 2 down with a typed neighbour at 3 shifts the
        /// model entry by +1 and puts the node at index 3.
        /// </summary>
        public bool OnCommand(int itemCmd, int position)
        {

            CommandIDs cid = (CommandIDs)(itemCmd);
            ITreeNodeExt2 selectedNode = GetSelectedNode();
            if (selectedNode != null)
            {
                if (cid == CommandIDs.Up || cid == CommandIDs.Down)
                {
                    MemberPropertyNodeData nodeData = GetNodeData(selectedNode);
                    if (nodeData != null)
                    {
                        int upDown = cid == CommandIDs.Down ? 1 : -1;
                        if (nodeData.TypedData != null)
                        {
                            // The neighbour index stays in range because UpdateControls disables
                            // Up at index 0 and Down at the last index.
                            ITreeNodeExt2 nodeDataMove = _docProperties.RootNode.GetChilds(false)
                                [selectedNode.Index + upDown] as ITreeNodeExt2;
                            if (nodeDataMove != null)
                            {
                                MemberPropertyNodeData nodeDataMoveData = nodeDataMove.UserData as MemberPropertyNodeData;
                                if (nodeDataMoveData != null && nodeDataMoveData.TypedData != null)
                                {
                                    _dataManager.MemberProperties.ShiftMemberProperty(nodeData.TypedData, upDown);
                                }
                            }
                        }
                        // The tree always moves, so an unused database node can be reordered
                        // without touching the model.
                        selectedNode.Index = selectedNode.Index + upDown;
                        UpdateControls();
                        _dataManager.Dirty = true;
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion

        #region ITreeViewEvents Members

        /// <summary>
        /// Called before the document adds a node. A fresh TypedString is created and filled by the
        /// dialog. Returning false on cancel or an empty formula stops the add, and both out values
        /// are left null.
        /// </summary>
        public bool NodeAdding(ITreeNodeExt2 sourceNode,
                               out ITreeItemData itemData,
                               out ITreeNodeExt2 parent)
        {
            // initialize output variables
            itemData = null;
            parent = null;

            // construct new custom member property "placeholder"
            _addedCustomMemberProperty = new TypedString();

            // show dialog to let the user enter the appropriate formula 
            // for this member property
            return ShowDataDialog(_addedCustomMemberProperty);
        }

        /// <summary>
        /// Completes the add started in NodeAdding. The stored TypedString is added to the model as
        /// a calculated property, and the new node is set up like a custom property with a checked,
        /// disabled box.
        /// </summary>
        public void NodeAdded(ITreeNodeExt2 node)
        {
            // if there has been no custom member property defined
            // we return immediately
            if (_addedCustomMemberProperty == null)
                return;

            // Guards the check state set by InitMemberPropertyNode below, so NodeCheckStateChanged
            // does not react to it.
            _initializing = true;
            ColumnType buttonColumnType = _dataManager.AllowVariables
                ? ColumnType.Button : ColumnType.String;
            MemberPropertyNodeData nodeUserData = CreateNodeUserData(_addedCustomMemberProperty);
            _dataManager.MemberProperties.AddMemberProperty(_addedCustomMemberProperty,
                                                                MemberPropertyType.Calculate);
            InitMemberPropertyNode(_addedCustomMemberProperty.Caption,
                                   buttonColumnType,
                                   true,
                                   CheckboxState.Checked,
                                   GetCustomMemberPropertyImageIdx(),
                                   nodeUserData,
                                   node);
            _dataManager.Dirty = true;
            _initializing = false;
        }

        public bool NodeDeleting(ITreeNodeExt2 node, ref bool recursive)
        {
            // Only the node itself is removed, never children. Permission follows the same rule as
            // the Remove button.
            recursive = false;
            
            return CanBeDeleted(node);
        }

        public void NodeDeleted(ITreeNodeExt2 node)
        {
            // The rule is checked again after deletion, so nodes that should not have been removed
            // never change the model.
            if (!CanBeDeleted(node))
                return;
            MemberPropertyNodeData nodeData = GetNodeData(node);
            if (nodeData != null)
            {
                // The node's TypedData is removed from the list model.
                _dataManager.MemberProperties.RemoveMemberProperty(nodeData.TypedData);
                UpdateControls();
                _dataManager.Dirty = true;
            }
        }

        /// <summary>
        /// Reached from the button cell that custom properties get when variables are allowed. The
        /// dialog edits TypedData in place, so only the cell text is refreshed.
        /// </summary>
        public void ButtonSubControlClick(ITreeNodeExt2 node, int columnID)
        {
            MemberPropertyNodeData nodeData = node.UserData as MemberPropertyNodeData;
            if (nodeData != null)
            {
                if (ShowDataDialog(nodeData.TypedData))
                {
                    node.SetColumnText(columnID, nodeData.TypedData.Caption);
                    _dataManager.Dirty = true;
                }
            }
        }

        public void SelectionChanged(ITreeNode newProperty)
        {
            UpdateControls();
        }

        /// <summary>
        /// Reacts only to user changes on database nodes. Custom and unmatched nodes have no
        /// database data and return early; their check boxes are disabled anyway. Checking creates
        /// a plain value TypedString from the database property and adds it to the model.
        /// Unchecking removes the node's TypedData from the model and clears it.
        /// </summary>
        public void NodeCheckStateChanged(ITreeNode node)
        {
            if (_initializing)
                return;

            MemberPropertyNodeData memberPropertyNodeData = node.UserData as MemberPropertyNodeData;
            if (memberPropertyNodeData != null)
            {
                if (memberPropertyNodeData.DatabaseMemberPropertyData == null)
                    return;

                if (node.CheckState == CheckboxState.Checked)
                {
                    // create a new typed value node
                    // initialized with data from database member property
                    TypedString typedString = new TypedString();
                    typedString.Value = memberPropertyNodeData.DatabaseMemberPropertyData.UniqueName;
                    typedString.Caption = memberPropertyNodeData.DatabaseMemberPropertyData.Caption;
                    typedString.Type = QuaneRa.Executor.ListObjectModel.ValueType.Value;
                    // TypedData must be set before the move below, because
                    // GetPrecedingMemberProperty finds this node by comparing against it.
                    memberPropertyNodeData.TypedData = typedString;

                    // add member property to list server model
                    // and update hierarchy of node
                    _dataManager.MemberProperties.AddMemberProperty(typedString,
                                                                    memberPropertyNodeData.DatabaseMemberPropertyData.PropertyType);
                    
                    // in an attempt to reduce the "movement" of the list control nodes
                    // (because every check / uncheck leads to an update of the complete model,
                    // the tree,  and the underlying olap structures), we 
                    // now try to find where we move the custom property 
                    _dataManager.MemberProperties.MoveMemberProperty(typedString,
                                                                     GetPrecedingMemberProperty(typedString));
                }
                else if (node.CheckState == CheckboxState.Unchecked)
                {
                    _dataManager.MemberProperties.RemoveMemberProperty(memberPropertyNodeData.TypedData);
                    
                    // Clearing TypedData marks the node as unused again, so Up/Down moves of it no
                    // longer shift the model.
                    memberPropertyNodeData.TypedData = null;
                }

                UpdateControls();
                _dataManager.Dirty = true;
            }
        }

        #endregion ITreeViewEvents Members

        #region IEventCallbackExt2 Members
        public int ColumnID
        {
            set { }
        }

        /// <summary>
        /// Commands are not routed further.
        /// </summary>
        public bool RouteCommand
        {
            get { return false; }
        }

        #endregion IEventCallbackExt2 Members

        #region IEventCallbackExt Members

        public bool SelectionChanging(ITreeNode newNode)
        {
            return true;
        }

        /// <summary>
        /// Null means nothing is offered for dragging; the drop handlers below also refuse.
        /// Reordering goes only through the Up and Down commands.
        /// </summary>
        public IDataObject NodeDragging(ITreeNodeCollection nodes)
        {
            return null;
        }

        public void NodeDragged(ITreeNodeCollection nodes)
        {
        }

        public string NeedTooltip(ITreeNode node)
        {
            return null;
        }

        public void NeedDynamicData(ITreeNode node, int startIndex, int count, SortOrder sortOrder)
        {
        }

        public int NeedDynamicCount(ITreeNode node)
        {
            return 0;
        }

        public void BranchOpening(ITreeNode node)
        {
        }

        public void BranchOpened(ITreeNode node)
        {

        }

        public void BranchClosing(ITreeNode node)
        {

        }

        public void BranchClosed(ITreeNode node)
        {
        }

        public IListBaseDocument Sender
        {
            set { }
        }

        public ControlPart ControlPart
        {
            set { }
        }

        public ITreeNodeCollection Nodes
        {
            set { }
        }

        public bool DataDropping(ITreeNodeExt2 parent, IDataObject data)
        {
            return false;
        }

        public void NodeDropped(ITreeNodeExt2 node)
        {
        }

        public bool NodeDropping(ITreeNodeExt2 parent, IDataObject nodeData)
        {
            return false;
        }

        public void NodeEdited(ITreeNodeExt2 node, int columnID)
        {
        }

        /// <summary>
        /// Editing is allowed in every column. The button cells used for custom properties depend
        /// on this.
        /// </summary>
        public bool NodeEditing(ITreeNodeExt2 node, int columnID)
        {
            return true;
        }

        public void NodeMoved(ITreeNodeExt2 node)
        {
        }

        /// <summary>
        /// Direct moves in the tree are refused, so position changes always go through OnCommand,
        /// which also keeps the model order in step.
        /// </summary>
        public bool NodeMoving(ITreeNodeExt2 node, ITreeNodeExt2 target)
        {
            return false;
        }

        public bool ValidateNodeChange(ITreeNodeExt2 node, int columnID, ref object newValue)
        {
            return true;
        }

        public void ColumnSized(int idColumn)
        {
        }

        /// <summary>
        /// Columns cannot be resized or sorted by the user, so the displayed order stays the model
        /// order.
        /// </summary>
        public void ColumnSizing(int idColumn, out bool allowSize)
        {
            allowSize = false;
        }

        public void ColumnSorted(int idColumn, SortOrder sortOrder)
        {
        }

        public void ColumnSorting(int idColumn, out bool allowSort)
        {
            allowSort = false;
        }

        /// <summary>
        /// Pasting and copying nodes are not supported; null and false refuse both.
        /// </summary>
        public bool DataPasting(ITreeNodeExt2 node, IDataObject data)
        {
            return false;
        }

        public IDataObject NodeCopying(ITreeNodeExt2 node)
        {
            return null;
        }

        #endregion IEventCallbackExt Members
    }
}
