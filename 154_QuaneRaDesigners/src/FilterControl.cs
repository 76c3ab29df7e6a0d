/*
 * Provides a designer panel that edits a list's filter as a tree of AND, OR and NOT operator nodes
 * with leaf filters under them, plus a one-row editor for the selected leaf. Each node of the
 * filter tree document keeps its object-model filter in UserData, and the tree event callbacks
 * (NodeAdded, NodeDeleted, DataDropping/NodeMoved, NodeEdited and the others) keep the model's
 * Filters lists in the same order as the tree. When the data manager raises ListSet, the tree is
 * rebuilt from the manager's ComplexFilter and the edit row's combo lists are refilled from the
 * list's capabilities. Selecting a single leaf runs SetFilter, which loads the edit row and picks
 * a column layout; edits come back through NodeEdited and ButtonSubControlClick, which update the
 * model, the node caption and the validation errors, then set the manager's Dirty flag.
 * UpdateControls and GetEnableFlags derive the enabled state of the toolbar and menu from the
 * current selection.
 */
namespace QuaneRa.Designers
{
    using Helpers;
    using AlnoLix.Tools;
    using QuaneRa.Executor.ListObjectModel;
    using QuaneRaControls;
    using EltaNor.Common;
    using EltaNor.Controls;
    using EltaNor.Controls.DesignerCommon;
    using EltaNor.DatabaseObjectModel.Olap;
    using Microsoft.Win32;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using SortOrder = QuaneRaControls.SortOrder;
    using ValueType = QuaneRa.Executor.ListObjectModel.ValueType;
    using Olap = Torvodex.Olap;
    using Reporting = EltaNor;
    using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;

    /// <summary>
    /// Collapsible panel that holds the filter tree above the edit row and the dataspace editor. It
    /// is also the event sink of both tree documents, whose Events property points here, and it
    /// supplies the toolbar and context menu of the filter tree.
    /// </summary>
    internal class FilterControl : Reporting.CollapsiblePanels.CollapsiblePanelUserControl, IListViewToolbar, ITreeItemToolbar, IListViewLocalMenu, ITreeItemLocalMenu, IEventCallbackExt2, IEventCallbackExt, IEventCallback
    {
        /// <summary>
        /// IDs of the edit row's columns. They match the column IDs added in the constructor and
        /// are the second index of _columnsLayout. Column 0 is hidden.
        /// </summary>
        private enum Column
        {
            FilterBy = 1,
            FilterTypeText = 2,
            FilterTypeProperty = 3,
            Property = 4,
            Condition = 5,
            RestrictCondition = 6,
            Value = 7,
            Wildcard = 8,
            RegularExpression = 9,
            CustomMDX = 10
        }

        /// <summary>
        /// Command IDs handled by OnCommand. The numeric values also index the flag array from
        /// GetEnableFlags, which is walked in step with the toolbar and menu item order. The gaps
        /// at 1 and 6 fall on the separators, so index i always lines up with item i.
        /// </summary>
        private enum CommandIDs
        {
            NewFilter,
            AndOp = 2,
            OrOp,
            NotOp,
            Operator,
            Remove = 7,
            Up,
            Down,
            OperatorAnd,
            OperatorOr,
            OperatorNot
        }

        /// <summary>
        /// Row index into _columnsLayout, one row per kind of edit. None (-1) tells UpdateEditView
        /// to leave the layout as it is.
        /// </summary>
        private enum FilterEditMode
        {
            None = -1,
            CaptionAndUNameString = 0,
            CaptionAndUNameWildcard,
            CaptionAndUNameRegex,
            PropertyString,
            PropertyWildcard,
            PropertyRegex,
            Value,
            CustomMdx
        }

        /// <summary>
        /// Negative IDs, cast to ListViewCommands. OnCommand returns false for any negative ID, so
        /// these two commands are not handled in that method.
        /// </summary>
        private const ListViewCommands NewFilterCommand = (ListViewCommands)(-2);

        private const ListViewCommands RemoveFilterCommand = (ListViewCommands)(-4);

        private const int NewAndOperatorImage = 371;

        private const int NewOrOperatorImage = 376;

        private const int NewNotOperatorImage = 373;

        /// <summary>
        /// Compared in OnFilterNodeDoubleClicked; double-click editing of a filter value runs only
        /// when the application type equals this value.
        /// </summary>
        private const ApplicationType DoubleClickEditApplicationType = (ApplicationType)4;

        private DataManagerBase _dataManager;

        /// <summary>
        /// Last height of the dataspace control. ShowEditor stores it while the control is visible
        /// and restores it when the control is shown again.
        /// </summary>
        private int _dataspaceHeight = 100;

        /// <summary>
        /// Root operator of the model filter; it is null while the list has no filter. NodeAdded
        /// creates it on demand, and NodeDeleted clears it when the root node is removed.
        /// </summary>
        private QuaneRa.Executor.ListObjectModel.ComplexFilter _complexFilter;

        /// <summary>
        /// Helper for the single-filter display. While it is active, one leaf is shown on its own,
        /// and tree changes must hide it and show it again around structural edits.
        /// </summary>
        private SingleFilter _singleFilter;

        /// <summary>
        /// Operators for the Condition column of non-value filters: the six comparison operators,
        /// plus Contains and ContainsNot when the list can filter by wildcard.
        /// </summary>
        private ArrayList _defaultOperators = new ArrayList();

        /// <summary>
        /// The six comparison operators only. Value filters use this list for the Condition column,
        /// and NodeEdited checks carried-over operators against it.
        /// </summary>
        private ArrayList _valueFilterOperators = new ArrayList();

        /// <summary>
        /// Column widths in percent, one row per FilterEditMode and one entry per column ID (11
        /// entries, with entry 0 for the hidden column); a 0 hides the column. For example, the
        /// CustomMdx row shows FilterBy at 30 and CustomMDX at 70. ColumnSized writes user resizes
        /// back into the row of the current mode, so the widths last for the life of the control.
        /// </summary>
        private int[,] _columnsLayout = new int[,]
                                      {
                                          {0, 25, 25, 0, 0, 25, 0, 25, 0, 0, 0},
                                          {0, 25, 25, 0, 0, 0, 25, 0, 25, 0, 0},
                                          {0, 25, 25, 0, 0, 0, 25, 0, 0, 25, 0},
                                          {0, 20, 0, 20, 20, 20, 0, 20, 0, 0, 0},
                                          {0, 20, 0, 20, 20, 0, 20, 0, 20, 0, 0},
                                          {0, 20, 0, 20, 20, 0, 20, 0, 0, 20, 0},
                                          {0, 40, 0, 0, 0, 30, 0, 30, 0, 0, 0},
                                          {0, 30, 0, 0, 0, 0, 0, 0, 0, 0, 70}
                                      };

        /// <summary>
        /// Toolbar items in CommandIDs order, separators included, so an item's position equals its
        /// command ID.
        /// </summary>
        private List<ToolStripItem> _toolbarButtons;

        /// <summary>
        /// Context-menu items, built in the same order as the toolbar so their positions also equal
        /// command IDs.
        /// </summary>
        private System.Collections.ArrayList _menuItems;

        /// <summary>
        /// The And/Or/Not items for changing an operator. They are shared by the toolbar drop-down
        /// and the context submenu, and they take flag indexes 10 to 12, with their checked states
        /// at 13 to 15.
        /// </summary>
        private System.Collections.ArrayList _menuOperators;

        /// <summary>
        /// Empty item list. The Operator toolbar button starts with it, and the local menu
        /// enumerator returns it when the tree is not the selected part.
        /// </summary>
        private List<ToolStripItem> _menuEmptyItems;

        /// <summary>
        /// Set through the ControlPart property. The context menu is filled only while it equals
        /// ControlPart.Tree.
        /// </summary>
        private ControlPart _selectedPart;

        /// <summary>
        /// Splitter position read from the registry in the constructor. It is -1 when no value is
        /// stored or the stored value is negative.
        /// </summary>
        private int _splitterPos;

        private DataspaceControl _controlDataSpace;

        private QuaneRaControls.ListDocTree _docFilter;
        private QuaneRaControls.ListViewTree _treeFilter;

        private QuaneRaControls.ListDocTree _docEdit;
        private QuaneRaControls.ListViewTree _viewEdit;

        private System.Windows.Forms.SplitContainer _splitContainer;
        private EnabledHeader _enabledHeader;

        /// <summary>
        /// Subscribes to the data manager's ListSet and GetErrorsCount events, then builds the
        /// child controls, menu, toolbar and both tree documents. Neither tree gets data here; the
        /// filter tree and the edit row are filled when ListSet fires.
        /// </summary>
        public FilterControl(DataManagerBase manager)
        {
            _dataManager = manager;
            _dataManager.ListSet += this.OnDataManagerListSet;
            _dataManager.GetErrorsCount += this.OnDataManagerGetErrorsCount;
            _complexFilter = null;

            // A SingleFilter helper is created for every manager. The checks of its Active flag
            // elsewhere decide whether it affects anything.
            _singleFilter = new SingleFilter(manager);

            // Creates _treeFilter, _viewEdit, _controlDataSpace and the split container. Every
            // later step in the constructor touches these fields, so this call has to come first.
            this.InitializeComponent();
            // When the manager is not a ServerDataManager, the `as` cast passes null.
            _controlDataSpace.SetContext(manager as ServerDataManager);

            // Image lists
            ImageList imageList = Reporting.Controls.ImageManager.Singleton.ImageList;
            _treeFilter.MenuToolbarImageList = imageList;
            _treeFilter.IconImageList = imageList;
            _viewEdit.IconImageList = imageList;

            _selectedPart = ControlPart.None;
            _menuEmptyItems = new List<ToolStripItem>();

            // Menu
            QuateTo.Controls.MenuBuilder menuBuilder = new QuateTo.Controls.MenuBuilder();

            // Entries are added in the same order as the toolbar, separators included, so that
            // item i of _menuItems matches CommandIDs value i. The local menu enumerator relies on
            // this when it applies the enable flags.
            _menuItems = menuBuilder.CreateContainer();
            {
                menuBuilder.AddItem(Resources.Strings.GLOBAL_NEW_FILTER, NewFilterCommand, (int)Images.New);
                menuBuilder.AddSeparator();
                menuBuilder.AddItem(Resources.Strings.GLOBAL_NEWOPER_AND, CommandIDs.AndOp, NewAndOperatorImage);
                menuBuilder.AddItem(Resources.Strings.GLOBAL_NEWOPER_OR, CommandIDs.OrOp, NewOrOperatorImage);
                menuBuilder.AddItem(Resources.Strings.GLOBAL_NEWOPER_NOT, CommandIDs.NotOp, NewNotOperatorImage);
                // The Operator submenu is filled on demand: OnMenuDropDownOpening swaps in the
                // shared _menuOperators items each time it opens.
                menuBuilder.BeginSubMenu(Resources.Strings.ID_FILTER_MENU_OPERATOR).DropDownOpening += new EventHandler(this.OnMenuDropDownOpening);
                {
                    // Placeholder child for the submenu; it is cleared when the submenu opens.
                    menuBuilder.AddItem("xxx", null);
                }
                menuBuilder.EndSubMenu();
                menuBuilder.AddSeparator();
                menuBuilder.AddItem(Resources.Strings.GLOBAL_REMOVE, RemoveFilterCommand, (int)Images.Delete);
                menuBuilder.AddItem(Resources.Strings.GLOBAL_UP, CommandIDs.Up, (int)Images.ArrowUp);
                menuBuilder.AddItem(Resources.Strings.GLOBAL_DOWN, CommandIDs.Down, (int)Images.ArrowDown);
            }
            // Operator items are created unchecked; UpdateControls and the local menu enumerator
            // set their Enabled and Checked state from the flags.
            _menuOperators = menuBuilder.CreateContainer();
            {
                menuBuilder.AddItem(Resources.Strings.FILTER_TREE_TEXT_AND, CommandIDs.OperatorAnd, false);
                menuBuilder.AddItem(Resources.Strings.FILTER_TREE_TEXT_OR, CommandIDs.OperatorOr, false);
                menuBuilder.AddItem(Resources.Strings.FILTER_TREE_TEXT_NOT, CommandIDs.OperatorNot, false);
            }

            // Toolbar
            ToolbarBuilder toolbarBuilder = new ToolbarBuilder();

            // The button order here defines the indexes UpdateControls uses: button i is enabled
            // from flag i of GetEnableFlags.
            _toolbarButtons = toolbarBuilder.CreateContainer();
            {
                toolbarBuilder.AddButton(NewFilterCommand, (int)Images.New, Resources.Strings.GLOBAL_NEW_FILTER);
                toolbarBuilder.AddSeparator();
                toolbarBuilder.AddButton(CommandIDs.AndOp, NewAndOperatorImage, Resources.Strings.GLOBAL_NEWOPER_AND);
                toolbarBuilder.AddButton(CommandIDs.OrOp, NewOrOperatorImage, Resources.Strings.GLOBAL_NEWOPER_OR);
                toolbarBuilder.AddButton(CommandIDs.NotOp, NewNotOperatorImage, Resources.Strings.GLOBAL_NEWOPER_NOT);
                // The Operator drop-down starts with no items; OnToolbarDropDownOpening moves the
                // shared operator items into it each time it opens.
                toolbarBuilder.AddButton(CommandIDs.Operator, (int)Images.LogicOperator,
                                         Resources.Strings.TOOLBAR_TOOLTIP_FILTER_OPERATOR, _menuEmptyItems).DropDownOpening +=
                    new EventHandler(this.OnToolbarDropDownOpening);
                toolbarBuilder.AddSeparator();
                toolbarBuilder.AddButton(RemoveFilterCommand, (int)Images.Delete, Resources.Strings.GLOBAL_REMOVE);
                toolbarBuilder.AddButton(CommandIDs.Up, (int)Images.ArrowUp, Resources.Strings.GLOBAL_UP);
                toolbarBuilder.AddButton(CommandIDs.Down, (int)Images.ArrowDown, Resources.Strings.GLOBAL_DOWN);
            }

            // Filter tree
            _docFilter = new ListDocTree(DocDataMode.Static, 0);
            _docFilter.AllowSubControls = true;
            _docFilter.ShowChildrensOfInvisibleNode = true;
            _docFilter.NodeEditMode = EditMode.None | 
                            EditMode.ColumnEdit |
                            EditMode.None;
            // Routes the tree document's callbacks (selection, add, delete, move, edit) to the
            // IEventCallback members of this class.
            _docFilter.Events = this;
            _treeFilter.UsedDocument = _docFilter;
            _treeFilter.AttachContextMenu(this);
            _treeFilter.AttachToolbar(this);
            _treeFilter.ToolbarVisible = true;
            _treeFilter.NodeDoubleClicked += this.OnFilterNodeDoubleClicked;

            // Edit tree
            _docEdit = new ListDocTree(DocDataMode.Static, 10);
            _docEdit.AllowSubControls = true;
            _docEdit.NodeEditMode = EditMode.ColumnEdit;
            _docEdit.Events = this;
            _viewEdit.UsedDocument = _docEdit;
            _viewEdit.FitLastColumn = true;
            _viewEdit.HelpIcons = false;
            _viewEdit.Caption = false;

            // The header above the edit row shows and edits the selected leaf's Enable value. Its
            // change event writes the value back through OnEnabledHeaderCurrentValueChanged.
            _enabledHeader = new EnabledHeader(_dataManager.ApplicationConnection);
            _enabledHeader.Caption = Resources.Strings.CAPTION_FILTER_SETTINGS;
            _enabledHeader.Icon = Reporting.Controls.ImageManager.Singleton.GetImage(Images.Filter);
            _enabledHeader.CurrentValueChanged += this.OnEnabledHeaderCurrentValueChanged;

            _viewEdit.AttachCustomControl(_enabledHeader);
            // The column IDs below match the Column enum. Two pairs share a caption because they
            // are alternatives, and each _columnsLayout row shows only one of each pair:
            // FilterTypeText or FilterTypeProperty, and Condition or RestrictCondition.
            _viewEdit.Columns.GetColumn(0).Visible = false;
            _viewEdit.Columns.AddColumn(1, Resources.Strings.FILTER_CAPTION_FILTER_BY, 30);
            _viewEdit.Columns.AddColumn(2, Resources.Strings.GLOBAL_FILTER_TYPE, 30);
            _viewEdit.Columns.AddColumn(3, Resources.Strings.GLOBAL_FILTER_TYPE, 30);
            _viewEdit.Columns.AddColumn(4, Resources.Strings.GLOBAL_PROPERTY, 30);
            _viewEdit.Columns.AddColumn(5, Resources.Strings.FILTER_CAPTION_FILTER_CONDITION, 30);
            _viewEdit.Columns.AddColumn(6, Resources.Strings.FILTER_CAPTION_FILTER_CONDITION, 30);
            _viewEdit.Columns.AddColumn(7, Resources.Strings.GLOBAL_VALUE, 30);
            _viewEdit.Columns.AddColumn(8, Resources.Strings.GLOBAL_WILDCARD, 30);
            _viewEdit.Columns.AddColumn(9, Resources.Strings.GLOBAL_REGULAR_EXPRESION, 30);
            _viewEdit.Columns.AddColumn(10, Resources.Strings.GLOBAL_CUSTOMMDX, 30);

            // Per-user designer settings. If the key is missing, _splitterPos stays -1.
            RegistryKey key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\TORVODEX AG\List Designer");
            _splitterPos = -1;
            if (key != null)
            {
                // GetValue returns the default -1 when the value name is missing. The unboxing
                // cast below needs the stored value to be a 32-bit integer.
                var value = key.GetValue(@"Filter_SplitterPos", -1);
                if ((int)value > -1)
                {
                    _splitterPos = (int)value;
                }
            }
        }

        /// <summary>
        /// When the dataspace editor's error count changes, this revalidates the single selected
        /// leaf; a value filter is invalid while its dataspace is invalid.
        /// </summary>
        private void OnControlDataSpaceErrorsCountChanged(object sender, EventArgs e)
        {
            this.ValidateNode(null);
        }

        /// <summary>
        /// Writes the header's Enable value into the selected leaf, then refreshes that node's
        /// caption (which adds the disabled or by-variable appendix) and its icon. It needs exactly
        /// one selected node holding a Filter and throws InvalidOperationException otherwise.
        /// </summary>
        private void OnEnabledHeaderCurrentValueChanged(object sender, EventArgs e)
        {
            ITreeNodeCollection selection = _docFilter.GetSelection();
            if (selection.Count != 1)
            {
                throw new InvalidOperationException();
            }

            var selectedNode = selection[0];
            var currentFilter = selectedNode.UserData as QuaneRa.Executor.ListObjectModel.Filter;
            if (currentFilter == null)
            {
                throw new InvalidOperationException();
            }

            currentFilter.Enable = _enabledHeader.CurrentValue;
            selectedNode.Text = GetFilterCaption(currentFilter);
            UpdateFilterNodeIcon(selectedNode, currentFilter);
            _dataManager.Dirty = true;
        }

        /// <summary>
        /// Adds one to the manager's error counter when any node of the filter tree has errors,
        /// however many nodes that is.
        /// </summary>
        private void OnDataManagerGetErrorsCount(object sender, ErrorsCounterEventArgs e)
        {
            if (_docFilter.HasErrors)
            {
                e.Counter++;
            }
        }

        /// <summary>
        /// Enables or disables the whole filter. It does nothing while there is no root filter, and
        /// it creates the Enable value if missing. It marks the manager dirty and refreshes the
        /// controls only when the value actually changes; a disabled non-empty filter greys out the
        /// tree in UpdateControls.
        /// </summary>
        public bool EnableFilter
        {
            set
            {
                if (_complexFilter != null)
                {
                    if (_complexFilter.Enable == null)
                    {
                        _complexFilter.Enable = new TypedBool();
                    }

                    if (_complexFilter.Enable.Value != value)
                    {
                        _complexFilter.Enable.Value = value;
                        _dataManager.Dirty = true;
                        this.UpdateControls(_viewEdit.Visible);
                    }
                }
            }
        }

        /// <summary>
        /// The dataspace editor shown under the edit row for value filters.
        /// </summary>
        public DataspaceControl DataSpaceControl
        {
            get { return _controlDataSpace; }
        }

        private System.ComponentModel.IContainer _components = null;

        /// <summary>
        /// Builds the split container: the filter tree is in Panel1, and Panel2 holds the edit row
        /// docked at the top with the dataspace editor filling the space below it.
        /// FixedPanel.Panel2 keeps the editor's height when the control is resized. The edit row's
        /// height comes from GetEditHeight, which reads the control's DPI.
        /// </summary>
        private void InitializeComponent()
        {
            this._components = new System.ComponentModel.Container();
            this._treeFilter = new ListViewTree();
            this._viewEdit = new ListViewTree();
            this._controlDataSpace = new DataspaceControl();
            this._splitContainer = new System.Windows.Forms.SplitContainer();
            this._splitContainer.Panel1.SuspendLayout();
            this._splitContainer.Panel2.SuspendLayout();
            this._splitContainer.SuspendLayout();
            this.SuspendLayout();
            this._controlDataSpace.Dock = System.Windows.Forms.DockStyle.Fill;
            this._controlDataSpace.Location = new System.Drawing.Point(0, 58);
            this._controlDataSpace.Name = "_controlDataSpace";
            this._controlDataSpace.Size = new System.Drawing.Size(427, 100);
            this._controlDataSpace.TabIndex = 16;
            this._controlDataSpace.ErrorsCountChanged += new System.EventHandler<System.EventArgs>(this.OnControlDataSpaceErrorsCountChanged);
            this._splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this._splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this._splitContainer.Name = "_splitContainer";
            this._splitContainer.Panel1.Controls.Add(this._treeFilter);
            this._splitContainer.Panel1MinSize = 50;
            this._splitContainer.Panel2.Controls.Add(this._controlDataSpace);
            this._splitContainer.Panel2.Controls.Add(this._viewEdit);
            this._splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this._viewEdit.Caption = false;
            this._viewEdit.Dock = System.Windows.Forms.DockStyle.Top;
            this._viewEdit.Header = true;
            this._viewEdit.HorizontalScrollBar = true;
            this._viewEdit.Location = new System.Drawing.Point(0, 21);
            this._viewEdit.Name = "_viewEdit";
            this._viewEdit.Size = new System.Drawing.Size(427, (int)this.GetEditHeight());
            this._viewEdit.TabIndex = 7;
            this._viewEdit.Text = "listViewEdit";
            this._viewEdit.VerticalScrollBar = false;
            this._treeFilter.Caption = false;
            this._treeFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this._treeFilter.HorizontalScrollBar = true;
            this._treeFilter.Location = new System.Drawing.Point(0, 28);
            this._treeFilter.Name = "_treeFilter";
            this._treeFilter.Size = new System.Drawing.Size(427, 273);
            this._treeFilter.TabIndex = 22;
            this.Controls.Add(this._splitContainer);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Name = "UserControlFilter";
            this.Size = new System.Drawing.Size(427, 480);
            this._splitContainer.Panel1.ResumeLayout();
            this._splitContainer.Panel2.ResumeLayout();
            this._splitContainer.ResumeLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Disposes the component container; the child controls are disposed through the base
        /// class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_components != null)
                {
                    _components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Shows the panel with a minimum size of 200 by 220 and refreshes the controls, keeping
        /// the edit row visible if it already was.
        /// </summary>
        protected override void Expand()
        {
            base.Show();
            this.MinimalSize = new System.Drawing.Size(200, 220);
            this.UpdateControls(_viewEdit.Visible);
        }

        /// <summary>
        /// Hides the panel and drops its minimum size to zero so the layout can shrink it fully.
        /// </summary>
        protected override void Collapse()
        {
            Hide();
            MinimalSize = new System.Drawing.Size(0, 0);
        }

        /// <summary>
        /// Behaves the same as Collapse.
        /// </summary>
        protected override void CollapsePartially()
        {
            Hide();
            MinimalSize = new System.Drawing.Size(0, 0);
        }

        /// <summary>
        /// Runs every time the manager gets a new list. It clears the tree, takes the manager's
        /// filter, refills the edit row's combo lists according to the list's capabilities,
        /// converts and inserts the model filters into the tree, and finally hides the editor.
        /// GetFilter is called with false here; NodeAdded later calls GetFilter(true) when
        /// _complexFilter is still null.
        /// </summary>
        private void OnDataManagerListSet(object sender, EventArgs e)
        {
            _docFilter.RemoveAll();
            _complexFilter = _dataManager.GetFilter(false);

            if (_dataManager != null && _dataManager.IsListModel())
            {
                // With intrinsic attributes every member property counts; otherwise only
                // string-typed ones do. The Property combo and the Property case of NodeEdited use
                // the same filter, so their indexes agree.
                int propertiesCount;
                if (_dataManager.IsListCapableTo(ListCapabilities.CanFilterWithIntrinsicAttributes))
                {
                    propertiesCount = _dataManager.DatabaseMemberProperties.Count;
                }
                else
                {
                    propertiesCount = _dataManager.DatabaseMemberProperties.GetCount(x => x.PropertyType == MemberPropertyType.String);
                }

                // The edit row is created only once. On later lists the row is kept and only its
                // combo items are replaced.
                if (_docEdit.RootNode.ChildCount == 0)
                {
                    var editNode = _docEdit.RootNode.AddChild(String.Empty) as ITreeNodeExt2;
                    if (editNode == null)
                    {
                        throw new InvalidOperationException();
                    }

                    // Columns that may hold a formula get a combo box with a button when variables
                    // are allowed, and a plain combo box otherwise.
                    var allowFormula = _dataManager.AllowVariables ? ColumnType.ComboBoxWithButton : ColumnType.ComboBox;

                    // Sets the editor type of each column of the single edit row.
                    editNode.SetColumnsType
                        (new[] {
                            ColumnType.EditBox, // column = 0 - not visible
                            ColumnType.EditBox,
                            ColumnType.EditBox,
                            ColumnType.EditBox,
                            ColumnType.EditBox,
                            ColumnType.EditBox,
                            allowFormula,
                            allowFormula,
                            allowFormula, 
                            ColumnType.EditBoxWithButton
                        });
                }
                var node = _docEdit.RootNode[0] as ITreeNodeExt2;
                if (node == null)
                {
                    throw new InvalidOperationException();
                }

                // RestrictCondition offers only Equals and NotEquals; SetFilter and NodeEdited use
                // it for wildcard and regular-expression filters.
                ArrayList comparisonOperators = new ArrayList();
                comparisonOperators.Add(new Helpers.ComboItemEnum(Resources.Strings.FILTER_CONDITION_EQUAL, ComparisonOperator.Equals));
                comparisonOperators.Add(new Helpers.ComboItemEnum(Resources.Strings.FILTER_CONDITION_NOT_EQUAL, ComparisonOperator.NotEquals));
                node.SetComboItems((int) FilterControl.Column.RestrictCondition, comparisonOperators);

                var valueFilterComparison = new ArrayList();
                valueFilterComparison.Add(new Helpers.ComboItemEnum(Resources.Strings.FILTER_CONDITION_LESS, ComparisonOperator.LessThan));
                valueFilterComparison.Add(new Helpers.ComboItemEnum(Resources.Strings.FILTER_CONDITION_LESS_EQUAL, ComparisonOperator.LessOrEqual));
                valueFilterComparison.Add(new Helpers.ComboItemEnum(Resources.Strings.FILTER_CONDITION_EQUAL, ComparisonOperator.Equals));
                valueFilterComparison.Add(new Helpers.ComboItemEnum(Resources.Strings.FILTER_CONDITION_NOT_EQUAL, ComparisonOperator.NotEquals));
                valueFilterComparison.Add(new Helpers.ComboItemEnum(Resources.Strings.FILTER_CONDITION_GREATER_EQUAL, ComparisonOperator.GreaterOrEqual));
                valueFilterComparison.Add(new Helpers.ComboItemEnum(Resources.Strings.FILTER_CONDITION_GREATER, ComparisonOperator.GreaterThan));

                // The value-filter list takes a copy now, before the wildcard operators are added
                // below, so Contains and ContainsNot never appear for value filters.
                _valueFilterOperators.Clear();
                _valueFilterOperators.AddRange(valueFilterComparison);
                if (_dataManager.IsListCapableTo(ListCapabilities.CanFilterByWildcard))
                {
                    valueFilterComparison.Add(new Helpers.ComboItemEnum(Resources.Strings.FilterConditionContains, ComparisonOperator.Contains));
                    valueFilterComparison.Add(new Helpers.ComboItemEnum(Resources.Strings.FilterConditionContainsNot, ComparisonOperator.ContainsNot));
                }

                // The default list includes Contains and ContainsNot when the list can filter by
                // wildcard. Condition starts with this list, and UpdateAvailableOperators swaps
                // the lists per filter.
                _defaultOperators.Clear();
                _defaultOperators.AddRange(valueFilterComparison);
                node.SetComboItems((int) FilterControl.Column.Condition, _defaultOperators);

                // FilterBy
                ArrayList filterByItems = new ArrayList();
                if (_dataManager.IsListCapableTo(ListCapabilities.CanFilterByCaption))
                {
                    // For dimensional aliases the Caption choice is labelled as a name; the stored
                    // value is still FilterBy.Caption.
                    if (_dataManager is ServerDataManager && (_dataManager as ServerDataManager).Alias.Provider.Type == Olap.ObjectModel.DatabaseAliasType.Dimensional)
                    {
                        filterByItems.Add(new Helpers.ComboItemEnum(Resources.Strings.GLOBAL_NAME, FilterBy.Caption));
                    }
                    else
                    {
                        filterByItems.Add(new Helpers.ComboItemEnum(Resources.Strings.GLOBAL_CAPTION, FilterBy.Caption));
                    }
                }

                if (_dataManager.IsListCapableTo(ListCapabilities.CanFilterByUniqueName))
                {
                    filterByItems.Add(new Helpers.ComboItemEnum(Resources.Strings.GLOBAL_UNIQUE_NAME, FilterBy.UName));
                }

                if (_dataManager.IsListCapableTo(ListCapabilities.CanFilterByProperty) && propertiesCount > 0)
                {
                    filterByItems.Add(new Helpers.ComboItemEnum(Resources.Strings.GLOBAL_PROPERTY, FilterBy.Property));
                }

                if (_dataManager.IsListCapableTo(ListCapabilities.CanFilterByValue))
                {
                    filterByItems.Add(new Helpers.ComboItemEnum(Resources.Strings.GLOBAL_VALUE, FilterBy.Value));
                }

                if (_dataManager.IsListCapableTo(ListCapabilities.CanSortByCustomMdx))
                {
                    filterByItems.Add(new Helpers.ComboItemEnum(Resources.Strings.GLOBAL_CUSTOMMDX, FilterBy.MDX));
                }

                node.SetComboItems(1, filterByItems);

                // Compare types for caption and unique-name filters (the FilterTypeText column).
                // This list has no Date entry.
                if (_dataManager.IsListCapableTo(ListCapabilities.CanFilterWithFilterType))
                {
                    var filterTypes = new ArrayList();
                    if (_dataManager.IsListCapableTo(ListCapabilities.CanFilterByString))
                    {
                        filterTypes.Add(new Helpers.ComboItemEnum(Resources.Strings.GLOBAL_STRING, CompareType.String));
                    }
                    if (_dataManager.IsListCapableTo(ListCapabilities.CanFilterByWildcard))
                    {
                        filterTypes.Add(new Helpers.ComboItemEnum(Resources.Strings.GLOBAL_WILDCARD, CompareType.WildCard));
                    }
                    if (_dataManager.IsListCapableTo(ListCapabilities.CanFilterByRegularExpression))
                    {
                        filterTypes.Add(new Helpers.ComboItemEnum(Resources.Strings.GLOBAL_REGULAR_EXPRESION, CompareType.RegularExpression));
                    }
                    if (_dataManager.IsListCapableTo(ListCapabilities.CanFilterByNumber))
                    {
                        filterTypes.Add(new Helpers.ComboItemEnum(Resources.Strings.GLOBAL_NUMBER, CompareType.Number));
                    }
                    node.SetComboItems(2, filterTypes);
                }

                // Compare types for property filters (the FilterTypeProperty column), which,
                // unlike the text list, include Date.
                if (_dataManager.IsListCapableTo(ListCapabilities.CanFilterWithFilterProperty))
                {
                    var filterTypes = new ArrayList();
                    if (_dataManager.IsListCapableTo(ListCapabilities.CanFilterByString))
                    {
                        filterTypes.Add(new Helpers.ComboItemEnum(Resources.Strings.GLOBAL_STRING, CompareType.String));
                    }
                    if (_dataManager.IsListCapableTo(ListCapabilities.CanFilterByNumber))
                    {
                        filterTypes.Add(new Helpers.ComboItemEnum(Resources.Strings.GLOBAL_NUMBER, CompareType.Number));
                    }
                    if (_dataManager.IsListCapableTo(ListCapabilities.CanFilterByDate))
                    {
                        filterTypes.Add(new Helpers.ComboItemEnum(Resources.Strings.GLOBAL_DATE, CompareType.Date));
                    }
                    if (_dataManager.IsListCapableTo(ListCapabilities.CanFilterByWildcard))
                    {
                        filterTypes.Add(new Helpers.ComboItemEnum(Resources.Strings.GLOBAL_WILDCARD, CompareType.WildCard));
                    }
                    if (_dataManager.IsListCapableTo(ListCapabilities.CanFilterByRegularExpression))
                    {
                        filterTypes.Add(new Helpers.ComboItemEnum(Resources.Strings.GLOBAL_REGULAR_EXPRESION, CompareType.RegularExpression));
                    }
                    node.SetComboItems(3, filterTypes);
                }

                // Fills the Property column with display captions. When variables are allowed, the
                // formula entry comes first at index 0, and NodeEdited treats index 0 as "open the
                // formula dialog" and shifts all other indexes down by one.
                if (_dataManager.IsListCapableTo(ListCapabilities.CanFilterWithAttribute))
                {
                    var propertyNames = new List<string>();

                    if (propertiesCount > 0)
                    {
                        if (_dataManager.AllowVariables)
                        {
                            propertyNames.Add(DataManagerBase.EditFormulaCaption);
                        }

                        foreach (DatabaseMemberProperty property in _dataManager.DatabaseMemberProperties.Items)
                        {
                            if (_dataManager.IsListCapableTo(ListCapabilities.CanFilterWithIntrinsicAttributes)
                                || property.PropertyType == MemberPropertyType.String)
                            {
                                // Property names are added only when the manager is a
                                // ServerDataManager, because the caption comes from its OLAP
                                // hierarchy.
                                var serverDm = _dataManager as ServerDataManager;
                                if (serverDm != null)
                                {
                                    var caption = serverDm.OlapHierarchy.GetMemberPropertyCaption(property.Caption);
                                    propertyNames.Add(caption);
                                }
                            }
                        }
                        node.SetComboItems(4, propertyNames);
                    }
                }

                // A filter with no children adds nothing to the tree. Otherwise value filters with
                // two conditions are split first, so every leaf has a single condition before
                // nodes are created.
                if (_complexFilter != null && _complexFilter.Filters.Count > 0)
                {
                    TransformFilters(_complexFilter);
                    this.InsertFilters(_complexFilter, _docFilter.RootNode);
                    _docFilter.RootNode.ExpandChildren();
                }

                _enabledHeader.ContextObject = _dataManager.ListContext;
            }

            // After a reload nothing is selected, so the editor stays hidden.
            this.UpdateControls(false);

            // In single-filter mode, the helper gets the first leaf under the root operator node
            // and shows it alone. This expects the root operator node to have at least one child.
            if (!_dataManager.FilterIsEmpty && _singleFilter != null && _singleFilter.Active)
            {
                _singleFilter.FilterNode = _docFilter.RootNode[0].GetChilds(false)[0] as ITreeNode;
                _singleFilter.ComplexFilterNode = _docFilter.RootNode[0];
                _singleFilter.ShowSingleNode();
            }
        }

        /// <summary>
        /// Gives the Condition column (column 5) the six-operator list for value filters and the
        /// default list, which may include Contains, for all others. SetFilter calls this before
        /// selecting the operator so that the item can be found in the right list.
        /// </summary>
        private void UpdateAvailableOperators(QuaneRa.Executor.ListObjectModel.Filter filter)
        {
            ITreeNodeExt2 node = (ITreeNodeExt2)_docEdit.RootNode[0];
            var filterBy = filter.FilterBy;

            if (filterBy == FilterBy.Value)
            {
                node.SetComboItems(5, _valueFilterOperators);
            }
            else
            {
                node.SetComboItems(5, _defaultOperators);
            }
        }

        /// <summary>
        /// Rewrites the model in place. Every value filter with a second condition is replaced by
        /// an AND of two single-condition value filters, and nested complex filters are processed
        /// recursively. For example, Filters [A, V(&gt;10 and &lt;20)] become [A, AND(V(&gt;10),
        /// V'(&lt;20))]. The new filter gets a deep copy of the dataspace, and Operator2 and Value2
        /// are cleared on the original.
        /// </summary>
        private static void TransformFilters(QuaneRa.Executor.ListObjectModel.ComplexFilter filter)
        {
            // Replacements are collected by position and applied after the loop, because the
            // foreach over filter.Filters must not change that list while it runs.
            SortedList indexToComplexFilters = new SortedList();
            int index = 0;

            foreach (QuaneRa.Executor.ListObjectModel.FilterBase currentFilter in filter.Filters)
            {
                if (currentFilter is QuaneRa.Executor.ListObjectModel.Filter)
                {
                    QuaneRa.Executor.ListObjectModel.Filter oldFilter = currentFilter as QuaneRa.Executor.ListObjectModel.Filter;
                    if (oldFilter.FilterBy == FilterBy.Value && oldFilter.Operator2 != null && oldFilter.Operator2 != ComparisonOperator.None)
                    {
                        QuaneRa.Executor.ListObjectModel.Filter newFilter = new QuaneRa.Executor.ListObjectModel.Filter();

                        newFilter.FilterBy = FilterBy.Value;
                        newFilter.Operator1 = oldFilter.Operator2;
                        newFilter.Value1 = oldFilter.Value2;
                        newFilter.Dataspace = oldFilter.Dataspace.DeepCopy();

                        oldFilter.Operator2 = null;
                        oldFilter.Value2 = null;

                        QuaneRa.Executor.ListObjectModel.ComplexFilter complexFilter = new QuaneRa.Executor.ListObjectModel.ComplexFilter();
                        complexFilter.Function = LogicalOperator.And;
                        complexFilter.Filters = new GenericList<QuaneRa.Executor.ListObjectModel.FilterBase>();

                        complexFilter.Filters.Add(oldFilter);
                        complexFilter.Filters.Add(newFilter);

                        indexToComplexFilters.Add(index, complexFilter);
                    }
                }
                else
                {
                    TransformFilters(currentFilter as QuaneRa.Executor.ListObjectModel.ComplexFilter);
                }

                index++;
            }
            // Each replacement removes one item and inserts one at the same index, so the
            // collected indexes stay valid.
            foreach (DictionaryEntry item in indexToComplexFilters)
            {
                var key = (int)item.Key;
                filter.Filters.RemoveAt(key);
                filter.Filters.Insert(key, (QuaneRa.Executor.ListObjectModel.FilterBase)item.Value as QuaneRa.Executor.ListObjectModel.ComplexFilter);
            }
        }

        /// <summary>
        /// Adds an operator node for the complex filter under the parent, then adds each child
        /// beneath it: leaves become filter nodes, and nested complex filters recurse. Tree order
        /// therefore matches the order of the Filters list.
        /// </summary>
        private void InsertFilters(QuaneRa.Executor.ListObjectModel.ComplexFilter filter, ITreeNode parent)
        {
            var operatorNode = InsertOperator(filter, parent);
            ITreeNode nodeFilter;

            foreach (QuaneRa.Executor.ListObjectModel.FilterBase currentFilter in filter.Filters)
            {
                var innerFilter = currentFilter as QuaneRa.Executor.ListObjectModel.Filter;
                if (innerFilter != null)
                {
                    // Fills the localized caption of a literal operator before the node caption is
                    // built from it.
                    TranslateCaption(innerFilter.Operator1);
                    nodeFilter = operatorNode.AddChild(this.GetFilterCaption(currentFilter as QuaneRa.Executor.ListObjectModel.Filter));
                    nodeFilter.UserData = currentFilter;
                    UpdateFilterNodeIcon(nodeFilter, innerFilter);
                    ValidateNode(nodeFilter as ITreeNodeExt2);
                }
                else
                {
                    this.InsertFilters(currentFilter as QuaneRa.Executor.ListObjectModel.ComplexFilter, operatorNode);
                }
            }
        }

        /// <summary>
        /// Uses the Properties image for a leaf whose Enable is a literal false, and the Filter
        /// image when it is enabled or driven by a formula. All four icon states get the same
        /// image.
        /// </summary>
        private static void UpdateFilterNodeIcon(ITreeNode nodeFilter, QuaneRa.Executor.ListObjectModel.FilterBase filter)
        {
            Images icon;
            if (filter.Enable.Type == ValueType.Value && !filter.Enable.Value)
            {
                icon = Images.Properties;
            }
            else
            {
                icon = Images.Filter;
            }

            nodeFilter.HighlightIcon = (int)icon;
            nodeFilter.OpenedHighlightIcon = (int)icon;
            nodeFilter.OpenedIcon = (int)icon;
            nodeFilter.StandardIcon = (int)icon;
        }

        /// <summary>
        /// Appends an operator node as the parent's last child, with the And or Or image; any other
        /// function gets the Not image. Callers that need a different position set Index
        /// afterwards.
        /// </summary>
        private static ITreeNode InsertOperator(QuaneRa.Executor.ListObjectModel.ComplexFilter filter, ITreeNode parent)
        {
            int icon = filter.Function == LogicalOperator.And ? (int)Images.LogicAnd : filter.Function == LogicalOperator.Or ? (int)Images.LogicOr : (int)Images.LogicNot;
            ITreeNode node = parent.AddChild(GetFilterCaption(filter));
            node.UserData = filter;
            node.HighlightIcon = icon;
            node.OpenedHighlightIcon = icon;
            node.OpenedIcon = icon;
            node.StandardIcon = icon;

            return node;
        }

        /// <summary>
        /// Returns the localized AND, OR or NOT text, or an empty string for any other function
        /// value.
        /// </summary>
        private static String GetFilterCaption(QuaneRa.Executor.ListObjectModel.ComplexFilter filter)
        {
            String txt = String.Empty;

            switch ((LogicalOperator)filter.Function.Value)
            {
                case LogicalOperator.And:
                    txt = Resources.Strings.FILTER_TREE_TEXT_AND;
                    break;
                case LogicalOperator.Or:
                    txt = Resources.Strings.FILTER_TREE_TEXT_OR;
                    break;
                case LogicalOperator.Not:
                    txt = Resources.Strings.FILTER_TREE_TEXT_NOT;
                    break;
            }

            return txt;
        }

        /// <summary>
        /// Sets the localized caption of a literal comparison operator; formula operators keep
        /// their caption. Contains and ContainsNot are not handled here; GetOperatorCaption maps
        /// them when the node caption is built. The passed object is changed directly.
        /// </summary>
        private static void TranslateCaption(QuaneRa.Executor.ListObjectModel.TypedComparisonOperator enumValue)
        {
            if (enumValue.Type != ValueType.Value)
            {
                return;
            }

            switch ((ComparisonOperator)enumValue.Value)
            {
                case ComparisonOperator.Equals:
                    enumValue.Caption = Resources.Strings.FILTER_CONDITION_EQUAL;
                    break;
                case ComparisonOperator.GreaterOrEqual:
                    enumValue.Caption = Resources.Strings.FILTER_CONDITION_GREATER_EQUAL;
                    break;
                case ComparisonOperator.GreaterThan:
                    enumValue.Caption = Resources.Strings.FILTER_CONDITION_GREATER;
                    break;
                case ComparisonOperator.LessOrEqual:
                    enumValue.Caption = Resources.Strings.FILTER_CONDITION_LESS_EQUAL;
                    break;
                case ComparisonOperator.LessThan:
                    enumValue.Caption = Resources.Strings.FILTER_CONDITION_LESS;
                    break;
                case ComparisonOperator.NotEquals:
                    enumValue.Caption = Resources.Strings.FILTER_CONDITION_NOT_EQUAL;
                    break;
            }
        }

        /// <summary>
        /// Turns typed text into a TypedString. It becomes a formula only when variables are
        /// allowed and the formula parser resolves the text to a unique name that differs from the
        /// text when case is ignored; otherwise it is a literal whose value and caption are the
        /// text. Null or empty text returns a new TypedString with nothing set.
        /// </summary>
        private TypedString CreateTypedString(String value)
        {
            var result = new TypedString();

            if (String.IsNullOrEmpty(value))
            {
                return result;
            }

            var uniqueNameFormulaElement = _dataManager.ApplicationContext.FormulaParser.ToUniqueName(value, _dataManager.ListContext);
            if (_dataManager.AllowVariables && !String.IsNullOrEmpty(uniqueNameFormulaElement)
                && String.Compare(value, uniqueNameFormulaElement, true) != 0)
            {
                result.Type = ValueType.Formula;
                result.Value = uniqueNameFormulaElement;
                result.Caption = value;
            }
            else
            {
                result.Type = ValueType.Value;
                result.Value = value;
                result.Caption = value;
            }

            return result;
        }

        /// <summary>
        /// Stores edited value text into Value1. Unlike CreateTypedString, any non-empty unique
        /// name from the parser makes a formula, with no comparison against the text. Literal
        /// values of number and value filters are stored through MakePersistentDouble, while the
        /// caption keeps the text as typed.
        /// </summary>
        private void SetFilterValue(QuaneRa.Executor.ListObjectModel.Filter filter, String value)
        {
            //fill type and value
            var uniqueNameFormulaElement = _dataManager.ApplicationContext.FormulaParser.ToUniqueName(value, _dataManager.ListContext);
            if (_dataManager.AllowVariables && !String.IsNullOrEmpty(uniqueNameFormulaElement))
            {
                filter.Value1 = new TypedString();
                filter.Value1.Type = ValueType.Formula;
                filter.Value1.Value = uniqueNameFormulaElement;
                filter.Value1.Caption = value;
            }
            else
            {
                filter.Value1 = new TypedString();
                filter.Value1.Type = ValueType.Value;

                if (filter.Type == CompareType.Number || filter.FilterBy == FilterBy.Value)
                {
                    filter.Value1.Value = LocalizedValues.MakePersistentDouble(value);
                }
                else
                {
                    filter.Value1.Value = value;
                }
                
                filter.Value1.Caption = value;
            }            
        }

        /// <summary>
        /// Returns the display text of Value1. For literal number and value filters, it first
        /// rewrites the caption from the stored value with MakeLocalizedDouble, so calling it also
        /// updates the model's caption.
        /// </summary>
        private static String GetFilterValue(QuaneRa.Executor.ListObjectModel.Filter filter)
        {
            var filterValue = filter.Value1; 
            if (filterValue.Type == ValueType.Value &&
                (filter.Type == CompareType.Number || filter.FilterBy == FilterBy.Value))
            {
                filterValue.Caption = LocalizedValues.MakeLocalizedDouble(filter.Value1.Value);
            }

            return filterValue.Caption;
        }

        /// <summary>
        /// Contains and ContainsNot always use the localized resource text; every other operator
        /// uses its own caption.
        /// </summary>
        private static String GetOperatorCaption(TypedEnum comparisonOperator)
        {
            switch ((ComparisonOperator) comparisonOperator.Value)
            {
                case ComparisonOperator.Contains:
                    return Resources.Strings.FilterConditionContains;
                case ComparisonOperator.ContainsNot:
                    return Resources.Strings.FilterConditionContainsNot;
                default:
                    return comparisonOperator.Caption;
            }
        }

        /// <summary>
        /// Builds a leaf node's caption from the FilterBy kind, the lower-cased operator caption
        /// and the value, then appends a note when the filter is disabled or enabled by a variable.
        /// It requires Operator1 and Enable to be set, and it throws ArgumentOutOfRangeException
        /// for any other Enable type.
        /// </summary>
        private String GetFilterCaption(QuaneRa.Executor.ListObjectModel.Filter filter)
        {
            String txt = String.Empty;
            var conditionCaption = GetOperatorCaption(filter.Operator1).ToLower();

            switch (filter.FilterBy)
            {
                case FilterBy.Caption:
                    if (_dataManager is ServerDataManager && (_dataManager as ServerDataManager).Alias.Provider.Type == Olap.ObjectModel.DatabaseAliasType.Dimensional)
                    {
                        txt = String.Format(Resources.Strings.FILTER_INFO_TEXT_NAME, conditionCaption, GetFilterValue(filter));
                    }
                    else
                    {
                        txt = String.Format(Resources.Strings.FILTER_INFO_TEXT_CAPTION, conditionCaption, GetFilterValue(filter));
                    }
                    break;
                case FilterBy.UName:
                    txt = String.Format(Resources.Strings.FILTER_INFO_TEXT_UNIQUE_NAME, conditionCaption, GetFilterValue(filter));
                    break;
                case FilterBy.Property:
                    // Property captions are produced only for a ServerDataManager; otherwise the
                    // text stays empty apart from the Enable note. The number, date and string
                    // resource formats differ only in their template.
                    var serverDm = _dataManager as ServerDataManager;
                    if (serverDm != null)
                    {
                        var propertyCaption = serverDm.OlapHierarchy.GetMemberPropertyCaption(filter.MemberProperty.Value.Caption);
                        if (filter.Type == CompareType.Number)
                        {
                            txt = String.Format(Resources.Strings.FILTER_INFO_TEXT_PROPERTY_NUMBER, propertyCaption,
                                                conditionCaption, GetFilterValue(filter));
                        }
                        else if (filter.Type == CompareType.Date)
                        {
                            txt = String.Format(Resources.Strings.FILTER_INFO_TEXT_PROPERTY_DATE, propertyCaption,
                                                conditionCaption, GetFilterValue(filter));
                        }
                        else
                        {
                            txt = String.Format(Resources.Strings.FILTER_INFO_TEXT_PROPERTY_STRING, propertyCaption,
                                                conditionCaption, GetFilterValue(filter));
                        }
                    }
                    break;
                case FilterBy.Value:
                    // Value filters show Value1.Caption as stored, without the localized
                    // conversion done by GetFilterValue.
                    txt = String.Format(Resources.Strings.FILTER_INFO_TEXT_VALUE_FILTER_SECOND_CONDITION, conditionCaption, filter.Value1.Caption);
                    break;
                case FilterBy.MDX:
                    txt = String.Format(Resources.Strings.FILTER_INFO_TEXT_MDX_FILTER, filter.CustomMDX.Caption);
                    break;
            }

            switch (filter.Enable.Type)
            {
                case ValueType.Value:
                    if (!filter.Enable.Value)
                    {
                        txt = txt + " " + Resources.Strings.CaptionAppendixDisabled;
                    }
                    break;

                case ValueType.Formula:
                    txt = txt + " " + Resources.Strings.CaptionAppendixEnabledByVariable;
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
                
            return txt;
        }

        /// <summary>
        /// Loads the selected leaf into the edit row. It links the row to the filter, selects the
        /// FilterBy item, fills the columns used by that kind of filter, sets the Enable header,
        /// then applies the matching column layout and shows the editor. A null filter is ignored.
        /// </summary>
        private void SetFilter(QuaneRa.Executor.ListObjectModel.Filter filter)
        {
            if (filter == null)
            {
                return;
            }

            // Must run before the Condition item is selected below, so that the operator is looked
            // up in the list that matches the filter's kind.
            this.UpdateAvailableOperators(filter);

            ITreeNodeExt2 node = _docEdit.RootNode[0] as ITreeNodeExt2;
            var editMode = FilterEditMode.None;
            node.UserData = filter;
            node.SetComboSelectedItem((int)FilterControl.Column.FilterBy, new Helpers.ComboItemEnum(String.Empty, filter.FilterBy));
            switch (filter.FilterBy)
            {
                case FilterBy.Caption:
                case FilterBy.UName:
                case FilterBy.Property:
                    // Property filters use the property compare-type column (with Date), while
                    // caption and unique-name filters use the text column.
                    SetEnumValue(node, filter.FilterBy == FilterBy.Property ? Column.FilterTypeProperty : Column.FilterTypeText, filter.Type);
                    switch ((CompareType)filter.Type.Value)
                    {
                        case CompareType.String:
                        case CompareType.Number:
                        case CompareType.Date:
                            editMode = filter.FilterBy == FilterBy.Property ? FilterEditMode.PropertyString : FilterEditMode.CaptionAndUNameString;
                            node.SetColumnText((int)FilterControl.Column.Value, GetFilterValue(filter));
                            SetEnumValue(node, FilterControl.Column.Condition, filter.Operator1);
                            break;
                        case CompareType.WildCard:
                            editMode = filter.FilterBy == FilterBy.Property ? FilterEditMode.PropertyWildcard : FilterEditMode.CaptionAndUNameWildcard;
                            node.SetColumnText((int)FilterControl.Column.Wildcard, filter.Value1.Caption);
                            SetEnumValue(node, FilterControl.Column.RestrictCondition, filter.Operator1);
                            break;
                        case CompareType.RegularExpression:
                            editMode = filter.FilterBy == FilterBy.Property ? FilterEditMode.PropertyRegex : FilterEditMode.CaptionAndUNameRegex;
                            node.SetColumnText((int)FilterControl.Column.RegularExpression, filter.Value1.Caption);
                            SetEnumValue(node, Column.RestrictCondition, filter.Operator1);
                            break;
                    }

                    // MemberProperty
                    if (filter.FilterBy == FilterBy.Property)
                    {
                        if (filter.MemberProperty.Value.Type == ValueType.Value)
                        {
                            var memberProperty = _dataManager.DatabaseMemberProperties[filter.MemberProperty.Value.Value];
                            if (memberProperty != null)
                            {
                                var sdm = _dataManager as ServerDataManager;
                                if (sdm != null)
                                {
                                    node.SetComboSelectedItem(4, sdm.OlapHierarchy.GetMemberPropertyCaption(memberProperty.Caption));
                                }
                            }
                            else
                            {
                                node.SetColumnText(4, String.Empty);
                            }
                        }
                        else
                        {
                            node.SetColumnText(4, filter.MemberProperty.Value.Caption);
                        }
                    }
                    break;
                case FilterBy.Value:
                    editMode = FilterEditMode.Value;
                    // Binds the dataspace editor to the filter's own Dataspace object, so edits in
                    // that control act on the model directly.
                    _controlDataSpace.Dataspace = filter.Dataspace;
                    SetEnumValue(node, FilterControl.Column.Condition, filter.Operator1);
                    node.SetColumnText((int)FilterControl.Column.Value, filter.Value1.Caption);
                    break;
                case FilterBy.MDX:
                    editMode = FilterEditMode.CustomMdx;
                    node.SetColumnText((int)FilterControl.Column.CustomMDX, filter.CustomMDX.Caption);
                    break;
            }

            // Reload refreshes the header from the Enable value just assigned.
            _enabledHeader.CurrentValue = filter.Enable;
            _enabledHeader.Reload();

            _docEdit.SelectNode(node.ID, true, 0);
            this.UpdateEditView(editMode);
            this.UpdateControls(true);
        }

        /// <summary>
        /// Removes operator nodes that have no children. For an empty operator it climbs upward,
        /// removing each node from its parent node and from the parent's Filters at the same index,
        /// until it reaches an ancestor that still has children. For example, AND &gt; OR with OR
        /// empty removes OR, and AND too if that leaves AND empty. Non-empty operators are searched
        /// recursively.
        /// </summary>
        private static void DeleteEmptyOperators(INode parent)
        {
            INodeCollection childs = parent.GetChilds(false);
            foreach (INode child in childs)
            {
                if ((child as ITreeNode).UserData is QuaneRa.Executor.ListObjectModel.ComplexFilter)
                {
                    if (!child.HasChildren)
                    {
                        INode item = child;
                        while (item != null)
                        {
                            INode item2 = item;
                            item = item.Parent;
                            var parentNode = item as ITreeNode;
                            if (parentNode.UserData != null)
                            {
                                if (parentNode.UserData is QuaneRa.Executor.ListObjectModel.ComplexFilter)
                                {
                                    (parentNode.UserData as QuaneRa.Executor.ListObjectModel.ComplexFilter).Filters.RemoveAt(item2.Index);
                                }
                            }
                            parentNode.RemoveChild(item2.ID, false, true);
                            if (item.ChildCount > 0)
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        DeleteEmptyOperators(child);
                    }
                }
            }
        }

        /// <summary>
        /// Moves the three shared operator items into this drop-down each time it opens. The
        /// context submenu does the same, so the items always sit in whichever list is being
        /// opened.
        /// </summary>
        private void OnToolbarDropDownOpening(object sender, EventArgs e)
        {
            var item = sender as ToolStripDropDownButton;
            item.DropDownItems.Clear();
            foreach (ToolStripItem toolStripItem in _menuOperators)
            {
                item.DropDownItems.Add(toolStripItem);
            }
        }

        /// <summary>
        /// Same as the toolbar handler, for the Operator submenu of the context menu.
        /// </summary>
        private void OnMenuDropDownOpening(object sender, EventArgs eventArgs)
        {
            var item = sender as ToolStripMenuItem;
            item.DropDownItems.Clear();
            foreach (ToolStripItem toolStripItem in _menuOperators)
            {
                item.DropDownItems.Add(toolStripItem);
            }
        }

        /// <summary>
        /// Opens the data dialog on the double-clicked leaf's Value1, but only for one application
        /// type. Number filters allow numbers; all others allow the other choice. If the dialog
        /// returns true, the node caption, the edit row's Value column and the validation are
        /// refreshed and the manager is marked dirty. The edit row is taken as the first child of
        /// the edit document's root.
        /// </summary>
        private void OnFilterNodeDoubleClicked(object sender, ListControlEventArgs e)
        {
            if (_dataManager.ApplicationContext.ApplicationInfo.Type != DoubleClickEditApplicationType)
            {
                return;
            }

            var filter = e.Node != null ? e.Node.UserData as QuaneRa.Executor.ListObjectModel.Filter : null;
            if (filter != null)
            {
                var filterValue = filter.Value1;
                var editNode = _docEdit.RootNode.HasChildren ? _docEdit.RootNode.GetChilds(false)[0] as ITreeNodeExt2 : null;
                if (filterValue != null && editNode != null)
                {
                    bool allowNumber = filter.Type == CompareType.Number;
                    if (DataDialogs.ShowDataDialog(_dataManager.ApplicationConnection, filterValue, false, allowNumber, !allowNumber))
                    {
                        e.Node.Text = this.GetFilterCaption(filter);
                        editNode.SetColumnText((int)FilterControl.Column.Value, filterValue.Caption);
                        this.ValidateNode(e.Node as ITreeNodeExt2);
                        _dataManager.Dirty = true;
                    }
                }
            }
        }

        /// <summary>
        /// Shows or hides the edit pane and, inside it, the dataspace editor. With only the edit
        /// row, the splitter is fixed and the pane's minimum is the row height; with the dataspace,
        /// the minimum is 200 and the splitter can move.
        /// </summary>
        private void ShowEditor(bool show, bool withDataspace)
        {
            // Records the dataspace height before anything changes, so a later call can restore it
            // when the editor reappears.
            bool dataspaceWasVisible = _controlDataSpace.Visible;
            if (_controlDataSpace.Visible)
            {
                _dataspaceHeight = _controlDataSpace.Height;
            }

            _splitContainer.Panel2Collapsed = !show;
            _splitContainer.IsSplitterFixed = show && !withDataspace;

            if (show)
            {
                if (withDataspace && !dataspaceWasVisible)
                {
                    _controlDataSpace.Height = _dataspaceHeight;
                }
            }

            if (show)
            {
                int splitterDistance;
                int panelMinSize;
                if (withDataspace)
                {
                    // Places the splitter so Panel2 fits the edit row plus the dataspace. For
                    // example, with a 480-pixel container, a 4-pixel splitter, a 59-pixel row and
                    // a 100-pixel dataspace, the distance is 480 - 4 - 159 = 317. A negative
                    // result, from a container that is too small, leaves the splitter where it is.
                    splitterDistance = _splitContainer.Height - _splitContainer.SplitterWidth - (_viewEdit.Height + _controlDataSpace.Height);
                    panelMinSize = 200;
                }
                else
                {
                    splitterDistance = _splitContainer.Height - _splitContainer.SplitterWidth - _viewEdit.Height;
                    panelMinSize = _viewEdit.Height;
                }

                _splitContainer.Panel2MinSize = panelMinSize;
                if (splitterDistance >= 0)
                {
                    _splitContainer.SplitterDistance = splitterDistance;
                }
            }

            // Visibility is set last so that the height saved at the start still reflects the
            // previous state.
            _controlDataSpace.Visible = show && withDataspace;
        }

        /// <summary>
        /// Refreshes the tree, editor and toolbar from the current state. Without a list model, or
        /// with a non-empty filter whose Enable is false, it clears the selection, disables the
        /// tree, hides the editor and disables every button. Otherwise the editor is shown only for
        /// a single selected leaf (with the dataspace only for value filters), and button i is
        /// enabled from flag i.
        /// </summary>
        private void UpdateControls(bool showEdit)
        {
            if (_dataManager == null || !_dataManager.IsListModel()
                || (_complexFilter != null && _complexFilter.Filters.Count > 0 && !(bool)_complexFilter.Enable))
            {
                _docFilter.SelectNode(-1);
                _treeFilter.Enabled = false;
                this.ShowEditor(false, false);

                foreach (ToolStripItem button in _toolbarButtons)
                {
                    // Separators are skipped but still counted, which keeps the button position
                    // equal to the command ID.
                    if (button is ToolStripButton || button is ToolStripDropDownButton)
                    {
                        button.Enabled = false;
                    }
                }
            }
            else
            {
                var selection = _docFilter.GetSelection();
                var filter = selection.Count == 1 ? selection[0].UserData as QuaneRa.Executor.ListObjectModel.Filter : null;

                if (selection.Count != 1 || filter == null)
                {
                    _treeFilter.Enabled = true;
                    this.ShowEditor(false, false);
                }
                else
                {
                    _treeFilter.Enabled = true;
                    // showEdit lets callers keep or hide the edit row; the dataspace editor is
                    // added only for value filters.
                    if (showEdit && filter.FilterBy == FilterBy.Value)
                    {
                        this.ShowEditor(true, true);
                    }
                    else
                    {
                        this.ShowEditor(showEdit, false);
                    }
                }

                int i = 0;
                var area = GetEnableFlags(selection);

                foreach (ToolStripItem button in _toolbarButtons)
                {
                    if (button is ToolStripButton || button is ToolStripDropDownButton)
                    {
                        button.Enabled = area[i];
                    }
                    i++;
                }

                // The operator items' enabled and checked states are updated only when the
                // Operator command is available, that is, when an operator node is selected.
                if (area[(int)CommandIDs.Operator])
                {
                    // The operator items start at flag 10; their checked state is 3 entries
                    // further on, at 13 to 15.
                    i = (int)CommandIDs.OperatorAnd;
                    foreach (ToolStripMenuItem item in _menuOperators)
                    {
                        item.Enabled = area[i];
                        item.Checked = area[i + 3];
                        i++;
                    }
                }
            }
        }

        /// <summary>
        /// Computes one enabled flag per CommandIDs value for the given selection, plus the checked
        /// states of the operator items at OperatorAnd+3 to OperatorNot+3. The array has 16 entries
        /// to make room for those last three.
        /// </summary>
        private bool[] GetEnableFlags(ITreeNodeCollection selection)
        {
            bool[] flags = new bool[16];
            int minIndex = -1;
            int maxIndex = -1;
            bool hasParent = selection.Level != -1 && selection.Parent != null;

            // Finds the lowest and highest sibling index in the selection for the Up and Down
            // checks.
            foreach (ITreeNode node in selection)
            {
                if (minIndex == -1)
                {
                    minIndex = maxIndex = node.Index;
                }

                if (minIndex > node.Index)
                {
                    minIndex = node.Index;
                }

                if (maxIndex < node.Index)
                {
                    maxIndex = node.Index;
                }
            }

            var filter = selection.Count == 1 ? selection[0].UserData as QuaneRa.Executor.ListObjectModel.Filter : null;
            var complexFilter = selection.Count == 1 ? selection[0].UserData as QuaneRa.Executor.ListObjectModel.ComplexFilter : null;
            // The parent's model filter. At the top level (parent at level -1) this is the root
            // filter.
            var parentFilter = selection.Count > 0
                                   ? (selection[0].Parent.Level == -1
                                          ? _complexFilter
                                          : (selection[0].Parent as ITreeNode).UserData as QuaneRa.Executor.ListObjectModel.ComplexFilter)
                                   : null;

            // A new filter can be added with nothing selected, under a selected operator that is
            // not NOT, or next to a selected leaf whose parent is not NOT. A NOT operator is meant
            // to hold one child.
            flags[(int)CommandIDs.NewFilter] = selection.Count == 0
                || selection.Count == 1
                   && (filter != null && parentFilter.Function != LogicalOperator.Not
                       || complexFilter != null && complexFilter.Function != LogicalOperator.Not);
            flags[(int)CommandIDs.AndOp] = hasParent && selection.Count >= 1;
            flags[(int)CommandIDs.OrOp] = hasParent && selection.Count >= 1;
            flags[(int)CommandIDs.NotOp] = selection.Count == 1;
            flags[(int)CommandIDs.Operator] = complexFilter != null;
            flags[(int)CommandIDs.Remove] = selection.Count > 0;
            // Up needs the first selected item not already at index 0. Down needs the last one
            // before the end of the parent's Filters. For example, with indexes 1 and 2 selected
            // in a parent of 3, Up is enabled and Down is not.
            flags[(int)CommandIDs.Up] = hasParent && selection.Count > 0 && minIndex > 0;
            flags[(int)CommandIDs.Down] = hasParent && parentFilter != complexFilter && selection.Count > 0 && maxIndex < parentFilter.Filters.Count - 1;
            flags[(int)CommandIDs.OperatorAnd] = complexFilter != null;
            flags[(int)CommandIDs.OperatorOr] = complexFilter != null;
            // Only an operator with exactly one child can be turned into NOT.
            flags[(int)CommandIDs.OperatorNot] = complexFilter != null && complexFilter.Filters.Count == 1;

            // checked state of the operator menu items
            flags[(int)CommandIDs.OperatorAnd + 3] = complexFilter != null && complexFilter.Function == LogicalOperator.And;
            flags[(int)CommandIDs.OperatorOr + 3] = complexFilter != null && complexFilter.Function == LogicalOperator.Or;
            flags[(int)CommandIDs.OperatorNot + 3] = complexFilter != null && complexFilter.Function == LogicalOperator.Not;

            return flags;
        }

        /// <summary>
        /// Applies the row of _columnsLayout for the mode: columns with 0 are hidden, and the
        /// others get that percentage of the control's width, at least 1 pixel.
        /// </summary>
        private void UpdateEditView(FilterControl.FilterEditMode mode)
        {
            if (mode == FilterEditMode.None)
            {
                return;
            }

            foreach (IColumnNode column in _viewEdit.Columns)
            {
                if (_columnsLayout[(int)mode, column.Index] == 0)
                {
                    column.Visible = false;
                }
                else
                {
                    column.Visible = true;
                    column.Width = Math.Max(Helpers.Percents.GetXPercentsFromY(_columnsLayout[(int)mode, column.Index], Width), 1);
                }
            }
        }

        /// <summary>
        /// Checks whether text parses as the given type. DateTime accepts a date or an integer, and
        /// bool accepts an integer. Other non-enum value types are tried through their static
        /// TryParse(string, out T), found by reflection. Any type without such a method, and any
        /// reference type or enum, is accepted. For example, "12a" with Int32 fails.
        /// </summary>
        private static bool TryParse(Type numberDataType, String str)
        {
            if (numberDataType.Equals(typeof(DateTime)))
            {
                DateTime dateValue;
                int intValue;
                if (DateTime.TryParse(str, out dateValue))
                {
                    return true;
                }

                if (int.TryParse(str, out intValue))
                {
                    return true;
                }

                return false;
            }

            int boolValue;
            if (numberDataType.Equals(typeof(bool)))
            {
                return int.TryParse(str, out boolValue);
            }

            // The second parameter type is the by-reference form of the type, matching the out
            // parameter of TryParse.
            System.Reflection.MethodInfo tryParseMethod = numberDataType.GetMethod("TryParse", new Type[] { typeof(string), Type.GetType(numberDataType.FullName + "&") });
            if (tryParseMethod != null && tryParseMethod.IsStatic && numberDataType.IsValueType && !numberDataType.IsEnum)
            {
                return (bool)tryParseMethod.Invoke(null, new object[] { str, Activator.CreateInstance(numberDataType) });
            }

            return true;
        }

        /// <summary>
        /// Validates one leaf and sets or clears its error marker on column 0. With null, it uses
        /// the single selected node and returns silently otherwise. Property filters of number type
        /// must parse as the property's data type, MDX filters need non-empty MDX, and all others
        /// need a non-empty value, with value filters also needing a valid dataspace. Operator
        /// nodes are left unchanged.
        /// </summary>
        private void ValidateNode(ITreeNodeExt2 node)
        {
            if (node == null)
            {
                var selection = _docFilter.GetSelection();
                if (selection.Count != 1)
                {
                    return;
                }

                node = selection[0] as ITreeNodeExt2;
            }

            if (node == null)
            {
                throw new InvalidOperationException();
            }

            if (node.UserData is QuaneRa.Executor.ListObjectModel.Filter)
            {
                var filter = node.UserData as QuaneRa.Executor.ListObjectModel.Filter;
                if (filter == null)
                {
                    throw new InvalidOperationException();
                }

                var errors = new List<string>();
                if (filter.FilterBy == FilterBy.Property && filter.Type == CompareType.Number)
                {
                    var memberProperty = _dataManager.DatabaseMemberProperties[filter.MemberProperty.Value.Caption];
                    if (memberProperty != null && filter.Value1.Type == ValueType.Value
                        && !String.IsNullOrEmpty(filter.Value1.Caption)
                        && !TryParse(memberProperty.DataType, filter.Value1.Caption))
                    {
                        errors.Add(Resources.Strings.FILTER_ERROR_INVALID_STRING_FORMAT);
                    }
                }
                else if (filter.FilterBy == FilterBy.MDX)
                {
                    if (filter.CustomMDX == null || String.IsNullOrEmpty(filter.CustomMDX.Value))
                    {
                        errors.Add(Resources.Strings.FILTER_ERROR_CUSTOM_MDX);
                    }
                }
                else
                {
                    if (filter.Value1 == null || String.IsNullOrEmpty(filter.Value1.Value))
                    {
                        errors.Add(Resources.Strings.FILTER_ERROR_VALUE);
                    }

                    if (filter.FilterBy == FilterBy.Value && !DataspaceControl.IsDataspaceValid(filter.Dataspace))
                    {
                        errors.Add(Resources.Strings.DataspaceErrorEmptySelection);
                    }
                }

                // Only the first error is shown on the node.
                if (errors.Count > 0)
                {
                    node.AddError(0, errors[0]);
                    return;
                }

                if (node.HasErrors)
                {
                    node.RemoveError(0);
                }
            }
        }

        /// <summary>
        /// Set by the tree control to say which part the context menu is for; GetEnumerator uses
        /// it.
        /// </summary>
        public ControlPart ControlPart
        {
            set
            {
                _selectedPart = value;
            }
        }

        /// <summary>
        /// Builds the context menu each time it is asked for. For the tree part, it applies the
        /// current enable flags to the menu items by position (separators counted), continues with
        /// the operator items at flag 10 and their checked states at 13 and later, and returns the
        /// items; for any other part it returns an empty list.
        /// </summary>
        System.Collections.IEnumerator ITreeItemLocalMenu.GetEnumerator()
        {
            if (_selectedPart == ControlPart.Tree)
            {
                int i = 0;

                var area = GetEnableFlags(_docFilter.GetSelection());

                foreach (ToolStripItem tsb in _menuItems)
                {
                    if (tsb is ToolStripMenuItem)
                    {
                        tsb.Enabled = area[i];
                    }
                    i++;
                }

                foreach (ToolStripMenuItem item in _menuOperators)
                {
                    item.Enabled = area[i];
                    item.Checked = area[i + 3];
                    i++;
                }

                return _menuItems.GetEnumerator();
            }
            else
            {
                return _menuEmptyItems.GetEnumerator();
            }
        }

        /// <summary>
        /// The toolbar items are returned as built. UpdateControls keeps their enabled state
        /// current.
        /// </summary>
        IEnumerator ITreeItemToolbar.GetEnumerator()
        {
            return _toolbarButtons.GetEnumerator();
        }

        /// <summary>
        /// Handles the operator, move and operator-change commands for the current selection.
        /// Negative IDs return false; every other ID returns true, even if no case matches. The
        /// commands assume GetEnableFlags allowed them, so a suitable selection exists.
        /// </summary>
        public bool OnCommand(int itemCmd, int position)
        {
            if (itemCmd < 0)
            {
                return false;
            }

            var selection = _docFilter.GetSelection();

            switch ((CommandIDs)itemCmd)
            {
                // Wraps the selected nodes in a new AND, OR or NOT operator placed under the first
                // node's parent. For example, parent AND with [A, B, C] and B and C selected,
                // choosing OR gives AND[A, OR(B, C)]. At the top level the new operator wraps the
                // old root and becomes the manager's filter.
                case CommandIDs.AndOp:
                case CommandIDs.OrOp:
                case CommandIDs.NotOp:
                    // In single-filter mode the hidden node is shown again and selected before the
                    // structure changes.
                    if (!_dataManager.FilterIsEmpty && _singleFilter.Active)
                    {
                        _singleFilter.HideSingleNode();
                        _docFilter.SelectNode(_singleFilter.FilterNode.ID);
                    }

                    QuaneRa.Executor.ListObjectModel.ComplexFilter newFilter2 = new QuaneRa.Executor.ListObjectModel.ComplexFilter();
                    newFilter2.Enable = new TypedBool(true);
                    if (itemCmd == (int)CommandIDs.AndOp)
                    {
                        newFilter2.Function = new TypedLogicalOperator(LogicalOperator.And);
                    }
                    else if (itemCmd == (int)CommandIDs.OrOp)
                    {
                        newFilter2.Function = new TypedLogicalOperator(LogicalOperator.Or);
                    }
                    else
                    {
                        newFilter2.Function = new TypedLogicalOperator(LogicalOperator.Not);
                    }

                    newFilter2.Filters = new GenericList<QuaneRa.Executor.ListObjectModel.FilterBase>();
                    ITreeNode newNode2 = null;

                    QuaneRa.Executor.ListObjectModel.ComplexFilter parentFilter2 = null;

                    int removeIndexFilter = -1;

                    foreach (ITreeNode node in selection)
                    {
                        if (parentFilter2 == null)
                        {
                            // A top-level node has no parent model filter; the new operator then
                            // becomes the root below.
                            parentFilter2 = node.Parent.Level == -1 ? null : (node.Parent as ITreeNode).UserData as QuaneRa.Executor.ListObjectModel.ComplexFilter;
                            removeIndexFilter = node.Index;
                            newNode2 = InsertOperator(newFilter2, node.Parent as ITreeNode);
                        }
                        
                        // Each selected filter moves into the new operator in selection order and
                        // leaves the parent's Filters list, keeping the model in step with the
                        // MoveNode below.
                        newFilter2.Filters.Add(node.UserData as QuaneRa.Executor.ListObjectModel.FilterBase);

                        if (parentFilter2 != null)
                        {
                            parentFilter2.Filters.Remove(node.UserData as QuaneRa.Executor.ListObjectModel.FilterBase);
                        }

                        if (!node.Visible)
                        {
                            node.Visible = true;
                        }
                        node.MoveNode(newNode2, newNode2.ChildCount);

                        if (removeIndexFilter > node.Index)
                        {
                            removeIndexFilter = node.Index;
                        }
                    }
                    if (parentFilter2 != null)
                    {
                        parentFilter2.Filters.Insert(removeIndexFilter, newFilter2);
                    }
                    else
                    {
                        _dataManager.SetFilter(newFilter2);
                        _complexFilter = newFilter2;
                    }

                    // Puts the new operator node at the recorded position and selects it, which
                    // reloads the controls through SelectionChanged.
                    newNode2.Index = removeIndexFilter;
                    newNode2.Opened = true;
                    _docFilter.SelectNode(newNode2.ID, true, 0);
                    _dataManager.Dirty = true;
                    break;

                // Moves the selected siblings one place up or down, changing the model's Filters
                // in step with the tree indexes. Down walks from the last selected node backwards
                // and Up from the first forwards, so a node never jumps over a selected sibling
                // that has not moved yet. For example, Down with indexes 1 and 2 moves 2 to 3,
                // then 1 to 2.
                case CommandIDs.Up:
                case CommandIDs.Down:
                    var parentReal = selection[0].Parent as ITreeNode;
                    var parentComplexFilter = parentReal.UserData as QuaneRa.Executor.ListObjectModel.ComplexFilter;
                    bool option = itemCmd == (int)CommandIDs.Down;
                    int i = option ? selection.Count - 1 : 0;

                    selection.Sort(SortType.Index);
                    while ((option && i >= 0) || (!option && i < selection.Count))
                    {
                        ITreeNode node = selection[i];
                        parentComplexFilter.Filters.RemoveAt(node.Index);
                        if (option)
                        {
                            node.Index = node.Index + 1;
                            i--;
                        }
                        else
                        {
                            node.Index = node.Index - 1;
                            i++;
                        }
                        parentComplexFilter.Filters.Insert(node.Index, node.UserData as QuaneRa.Executor.ListObjectModel.FilterBase);
                    }

                    UpdateControls(_viewEdit.Visible);
                    _dataManager.Dirty = true;
                    break;

                // Changes the selected operator's function, then updates its caption and all four
                // icon states to match.
                case CommandIDs.OperatorAnd:
                case CommandIDs.OperatorOr:
                case CommandIDs.OperatorNot:
                    var opFilter = selection[0].UserData as QuaneRa.Executor.ListObjectModel.ComplexFilter;
                    opFilter.Function.Value =
                        (CommandIDs)itemCmd == CommandIDs.OperatorAnd ? LogicalOperator.And :
                        (CommandIDs)itemCmd == CommandIDs.OperatorOr ? LogicalOperator.Or :
                        LogicalOperator.Not;

                    selection[0].Text = GetFilterCaption(opFilter);

                    var icon =
                        (CommandIDs)itemCmd == CommandIDs.OperatorAnd ? (int)Images.LogicAnd :
                        (CommandIDs)itemCmd == CommandIDs.OperatorOr ? (int)Images.LogicOr :
                        (int)Images.LogicNot;

                    selection[0].HighlightIcon = icon;
                    selection[0].StandardIcon = icon;
                    selection[0].OpenedIcon = icon;
                    selection[0].OpenedHighlightIcon = icon;

                    _dataManager.Dirty = true;
                    this.UpdateControls(_viewEdit.Visible);
                    break;
            }

            return true;
        }

        /// <summary>
        /// Commands are never routed elsewhere.
        /// </summary>
        public bool RouteCommand
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Required by the callback interfaces; the value is ignored.
        /// </summary>
        public ITreeNodeCollection Nodes
        {
            set
            {
            }
        }

        public int ColumnID
        {
            set
            {
            }
        }

        /// <summary>
        /// Works out the edit mode from the filter linked to the edit row, using the same mapping
        /// as SetFilter. It returns None when there is no edit row or no filter on it. ColumnSized
        /// uses it to choose the layout row to update.
        /// </summary>
        private FilterControl.FilterEditMode GetCurrentMode()
        {
            if (_docEdit == null || _docEdit.RootNode == null || _docEdit.RootNode.ChildCount == 0)
            {
                return FilterEditMode.None;
            }

            var filter = _docEdit.RootNode[0] as ITreeNodeExt2;
            var userData = filter.UserData as QuaneRa.Executor.ListObjectModel.Filter;

            var mode = FilterEditMode.None;

            if (userData != null)
            {
                switch (userData.FilterBy)
                {
                    case FilterBy.Caption:
                    case FilterBy.UName:
                    case FilterBy.Property:
                        switch ((CompareType)userData.Type.Value)
                        {
                            case CompareType.String:
                            case CompareType.Number:
                            case CompareType.Date:
                                mode = userData.FilterBy == FilterBy.Property ? FilterEditMode.PropertyString : FilterEditMode.CaptionAndUNameString;
                                break;
                            case CompareType.WildCard:
                                mode = userData.FilterBy == FilterBy.Property ? FilterEditMode.PropertyWildcard : FilterEditMode.CaptionAndUNameWildcard;
                                break;
                            case CompareType.RegularExpression:
                                mode = userData.FilterBy == FilterBy.Property ? FilterEditMode.PropertyRegex : FilterEditMode.CaptionAndUNameRegex;
                                break;
                        }
                        break;
                    case FilterBy.Value:
                        mode = FilterEditMode.Value;
                        break;
                    case FilterBy.MDX:
                        mode = FilterEditMode.CustomMdx;
                        break;
                }
            }

            return mode;
        }

        /// <summary>
        /// Selects the combo item matching a literal enum value; exceptions from the selection are
        /// swallowed, leaving the column as it was. A formula value shows its caption as plain
        /// text.
        /// </summary>
        private static void SetEnumValue(ITreeNodeExt2 node, Column column, QuaneRa.Executor.ListObjectModel.TypedEnum enumValue)
        {
            if (enumValue.Type == ValueType.Value)
            {
                try
                {
                    node.SetComboSelectedItem((int)column, new Helpers.ComboItemEnum(String.Empty, enumValue.Value));
                }
                catch (Exception)
                {
                }
            }
            else
            {
                node.SetColumnText((int)column, enumValue.Caption);
            }
        }

        /// <summary>
        /// Reads the control's DPI from a Graphics object that is disposed right away.
        /// </summary>
        private void GetDpi(out float x, out float y)
        {
            using (Graphics g = this.CreateGraphics())
            {
                x = g.DpiX;
                y = g.DpiY;
            }
        }

        /// <summary>
        /// Height of the edit row in pixels: exactly 59 at 96 DPI, otherwise scaled by the DPI. For
        /// example, 120 DPI gives 0.6145833 × 120 ≈ 73.75, which is about 59/96 of the DPI.
        /// </summary>
        private float GetEditHeight()
        {
            const float hundredPercent = 96f;
            float x, y;

            this.GetDpi(out x, out y);

            if (hundredPercent == y)
            {
                return 59f;
            }

            return 0.6145833f * y;
        }

        /// <summary>
        /// Selection changes in the filter tree load a single selected leaf into the editor; any
        /// other selection only refreshes the controls, which hides the editor. Changes in the edit
        /// document are ignored.
        /// </summary>
        public void SelectionChanged(ITreeNode newNode)
        {
            if (newNode.Document == _docFilter)
            {
                var coll = _docFilter.GetSelection();
                if (coll.Count == 1 && newNode.UserData is QuaneRa.Executor.ListObjectModel.Filter)
                {
                    this.SetFilter(newNode.UserData as QuaneRa.Executor.ListObjectModel.Filter);
                }
                else
                {
                    this.UpdateControls(false);
                }
            }
        }

        /// <summary>
        /// Creates the model filter for a node the tree has just added and places it. It picks the
        /// first supported kind among Caption, UName and Value, takes the default type and operator
        /// from the edit row's combo lists, and creates the root filter if none exists. The
        /// placement follows the current selection: with nothing selected it goes last under the
        /// root operator, with an operator selected it becomes that operator's first child, and
        /// with a leaf selected it goes right after that leaf.
        /// </summary>
        public void NodeAdded(ITreeNodeExt2 node)
        {
            var filter = new QuaneRa.Executor.ListObjectModel.Filter();
            filter.Enable = new TypedBool(true);

            if (_dataManager.Capabilities.HasFlag(ListCapabilities.CanFilterByCaption))
            {
                // caption
                filter.FilterBy =
                    FilterBy.Caption;
            }
            else if (_dataManager.Capabilities.HasFlag(ListCapabilities.CanFilterByUniqueName))
            {
                // unique name
                filter.FilterBy =
                    FilterBy.UName;
            }
            else if (_dataManager.Capabilities.HasFlag(ListCapabilities.CanFilterByValue))
            {
                // value
                filter.FilterBy =
                    FilterBy.Value;
            }

            // The defaults come from the edit row's combo items, so the row must already exist,
            // which OnDataManagerListSet ensures.
            filter.Type = DataDialogs.CreateDefaultValue(_docEdit.RootNode[0] as ITreeNodeExt2, (int)FilterControl.Column.FilterTypeText, 
                            new TypedCompareType()) as TypedCompareType;
            filter.Operator1 = DataDialogs.CreateDefaultValue(_docEdit.RootNode[0] as ITreeNodeExt2, (int)FilterControl.Column.Condition, 
                            new TypedComparisonOperator()) as TypedComparisonOperator;
            filter.Value1 = new TypedString();

            node.UserData = filter;
            node.HighlightIcon = (int)Images.Filter;
            node.OpenedHighlightIcon = (int)Images.Filter;
            node.OpenedIcon = (int)Images.Filter;
            node.StandardIcon = (int)Images.Filter;
            node.Text = this.GetFilterCaption(filter);

            if (_complexFilter == null)
            {
                _complexFilter = _dataManager.GetFilter(true);
            }

            ITreeNodeCollection nodeSelection = _docFilter.GetSelection();
            ITreeNode filterNode = nodeSelection.Count > 0 ? nodeSelection[0] : null;

            if (filterNode == null)
            {
                _complexFilter.Filters.Add(filter);
                // If the new node is the only child of the tree root, no root operator node exists
                // yet. One is inserted at index 0 and the new node is then moved under it.
                if (_docFilter.RootNode.ChildCount == 1)
                {
                    ITreeNode newOp = InsertOperator(_complexFilter, _docFilter.RootNode);
                    newOp.Index = 0;
                }
                node.MoveNode(_docFilter.RootNode[0], _docFilter.RootNode[0].ChildCount);
                node.Parent.Opened = true;
            }
            else
            {
                QuaneRa.Executor.ListObjectModel.ComplexFilter parentFilter = filterNode.UserData as QuaneRa.Executor.ListObjectModel.ComplexFilter;

                if (parentFilter != null)
                {
                    parentFilter.Filters.Insert(0, filter);
                    if (!filterNode.Visible)
                    {
                        filterNode.Visible = true;
                    }
                    node.MoveNode(filterNode, 0);
                }
                else
                {
                    // A leaf's parent node always holds a ComplexFilter. The new filter goes right
                    // after the selected leaf in both the model and the tree.
                    parentFilter = (QuaneRa.Executor.ListObjectModel.ComplexFilter)(filterNode.Parent as ITreeNode).UserData;
                    parentFilter.Filters.Insert(filterNode.Index + 1, filter);
                    
                    node.Index = filterNode.Index + 1;
                    node.Level = filterNode.Level;
                }
            }

            // In single-filter mode the new node becomes the one shown alone.
            if (!_dataManager.FilterIsEmpty && _singleFilter.Active)
            {
                _singleFilter.FilterNode = node;
                _singleFilter.ComplexFilterNode = node.Parent as ITreeNode;
                _singleFilter.ShowSingleNode();
            }

            this.ValidateNode(node);

            _dataManager.Dirty = true;
        }

        /// <summary>
        /// In single-filter mode, the single node is hidden and its operator node selected before a
        /// node is added, so NodeAdded places the new filter under that operator. It always allows
        /// the add and supplies no item data or parent.
        /// </summary>
        public bool NodeAdding(ITreeNodeExt2 sourceNode, out ITreeItemData itemData, out ITreeNodeExt2 parent)
        {
            if (!_dataManager.FilterIsEmpty && _singleFilter.Active)
            {
                _singleFilter.HideSingleNode();
                _docFilter.SelectNode(_singleFilter.ComplexFilterNode.ID);
            }

            itemData = null;
            parent = null;

            return true;
        }

        /// <summary>
        /// Removes error markers from the node and its leaf descendants before deletion, hides the
        /// single-filter display if it is active, and always allows the delete.
        /// </summary>
        public bool NodeDeleting(ITreeNodeExt2 node, ref bool recursive)
        {
            var nodes = node.GetChilds(true);
            foreach (ITreeNodeExt2 item in nodes)
            {
                if (item.UserData is QuaneRa.Executor.ListObjectModel.Filter && item.HasErrors)
                {
                    RemoveErrorProvider(item, 0);
                }
            }
            RemoveErrorProvider(node, 0);

            if (!_dataManager.FilterIsEmpty && _singleFilter.Active)
            {
                _singleFilter.HideSingleNode();
            }

            return true;
        }

        /// <summary>
        /// Removes a deleted node's filter from its parent's model. Deleting the root operator
        /// clears the whole filter on the manager. If the parent operator is left empty, its node
        /// is removed as well and the method recurses upward. For example, deleting the only child
        /// of an OR removes the OR from its parent too.
        /// </summary>
        public void NodeDeleted(ITreeNodeExt2 node)
        {
            var fc = node.UserData as QuaneRa.Executor.ListObjectModel.ComplexFilter;

            if (fc == _complexFilter)
            {
                _dataManager.SetFilter(null);
                _complexFilter = null;
                this.UpdateControls(false);

                _dataManager.Dirty = true;
                return;
            }

            QuaneRa.Executor.ListObjectModel.ComplexFilter parentFilter = (node.Parent as ITreeNode).UserData as QuaneRa.Executor.ListObjectModel.ComplexFilter;
            if (parentFilter != null)
            {
                parentFilter.Filters.Remove(node.UserData as QuaneRa.Executor.ListObjectModel.FilterBase);

                if (parentFilter.Filters.Count == 0)
                {
                    (node.Parent.Parent as ITreeNode).RemoveChild(node.Parent.ID, false, true);
                    NodeDeleted(node.Parent as ITreeNodeExt2);
                }
            }

            _dataManager.Dirty = true;

            // In single-filter mode, the first leaf under the root operator node becomes the one
            // shown alone, as long as the root operator node still has children.
            if (!_dataManager.FilterIsEmpty && _singleFilter.Active && _docFilter.RootNode[0].IsParent)
            {
                _singleFilter.ComplexFilterNode = _docFilter.RootNode[0];
                _singleFilter.FilterNode = _docFilter.RootNode[0].GetChilds(false)[0] as ITreeNode;
                _singleFilter.ShowSingleNode();
            }
        }

        /// <summary>
        /// Decides whether a node may be dropped onto a target. It rejects a missing node or
        /// target, the node itself, a target without children, any target inside the node's own
        /// subtree, a NOT operator, and a leaf under a NOT operator, since NOT holds one child.
        /// </summary>
        public bool NodeMoving(ITreeNodeExt2 node, ITreeNodeExt2 target)
        {
            if (node == null || target == null)
            {
                return false;
            }

            if (node == target)
            {
                return false;
            }

            if (target.HasChildren == false)
            {
                return false;
            }

            // Walks from the target up to the root; if the moved node is an ancestor of the
            // target, the move would put the node inside itself.
            for (INode cur = target; cur != null; cur = cur.Parent)
            {
                if (cur.Parent == node)
                {
                    return false;
                }
            }

            if (target.UserData is QuaneRa.Executor.ListObjectModel.ComplexFilter)
            {
                if ((target.UserData as QuaneRa.Executor.ListObjectModel.ComplexFilter).Function == LogicalOperator.Not)
                {
                    return false;
                }
            }
            else if ((target.Parent as ITreeNode).UserData is QuaneRa.Executor.ListObjectModel.ComplexFilter)
            {
                if (((target.Parent as ITreeNode).UserData as QuaneRa.Executor.ListObjectModel.ComplexFilter).Function == LogicalOperator.Not)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// First half of a move: removes each dragged node's filter from its old parent's model.
        /// NodeMoved then inserts it at the new position. It throws if a dragged node's parent does
        /// not hold a ComplexFilter.
        /// </summary>
        public bool DataDropping(ITreeNodeExt2 parent, IDataObject data)
        {
            if (!data.GetDataPresent(@"QuaneRaControls.ITreeNodeExt2[]"))
            {
                return false;
            }

            ITreeNodeExt2[] nodes = (ITreeNodeExt2[])data.GetData(@"QuaneRaControls.ITreeNodeExt2[]");
            foreach (ITreeNodeExt2 treeNode in nodes)
            {
                if ((treeNode.Parent as ITreeNode).UserData is QuaneRa.Executor.ListObjectModel.ComplexFilter)
                {
                    var parentComplexFilter = (treeNode.Parent as ITreeNode).UserData as QuaneRa.Executor.ListObjectModel.ComplexFilter;
                    parentComplexFilter.Filters.Remove(treeNode.UserData as QuaneRa.Executor.ListObjectModel.FilterBase);
                }
                else
                {
                    throw new Exception(@"Parent must always have a ComplexFilter!");
                }
            }
            return true;
        }

        /// <summary>
        /// When a node with children is selected, it deselects any selected descendants, so a
        /// selection never holds a node together with its own children. Hidden nodes cannot be
        /// selected.
        /// </summary>
        public bool SelectionChanging(ITreeNode newNode)
        {
            if (newNode.HasChildren)
            {
                INodeCollection childs = newNode.GetChilds(true);
                foreach (INode child in childs)
                {
                    if (child.Selected)
                    {
                        child.Selected = false;
                    }
                }
            }

            if (!newNode.Visible)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Second half of a move: inserts the moved filter into its new parent's Filters at the
        /// node's new index, then revalidates the node.
        /// </summary>
        public void NodeMoved(ITreeNodeExt2 node)
        {
            if (node.Parent is ITreeNode && (node.Parent as ITreeNode).UserData is QuaneRa.Executor.ListObjectModel.ComplexFilter)
            {
                QuaneRa.Executor.ListObjectModel.ComplexFilter parentFilter = (node.Parent as ITreeNode).UserData as QuaneRa.Executor.ListObjectModel.ComplexFilter;
                parentFilter.Filters.Insert(node.Index, node.UserData as QuaneRa.Executor.ListObjectModel.FilterBase);
            }
            this.ValidateNode(node);
        }

        /// <summary>
        /// After a drag, removes operators the drag left empty, refreshes the controls and marks
        /// the manager dirty, provided the filter is not empty and the single-filter display is
        /// inactive.
        /// </summary>
        public void NodeDragged(ITreeNodeCollection nodes)
        {
            if (!_dataManager.FilterIsEmpty && !_singleFilter.Active)
            {
                DeleteEmptyOperators(_docFilter.RootNode);
                this.UpdateControls(_viewEdit.Visible);
                _dataManager.Dirty = true;
                if (_singleFilter.Active)
                {
                    _singleFilter.FilterNode = _docFilter.RootNode[0].GetChilds(false)[0] as ITreeNode;
                    _singleFilter.ComplexFilterNode = _docFilter.RootNode[0];
                    _singleFilter.ShowSingleNode();
                }
            }
        }

        /// <summary>
        /// Every column of the edit row may be edited.
        /// </summary>
        public bool NodeEditing(ITreeNodeExt2 node, int columnID)
        {
            return true;
        }

        private void AddErrorProvider(ITreeNodeExt2 node, FilterControl.Column column, String text)
        {
            node.AddError((int)column, text);
        }

        private static void RemoveErrorProvider(ITreeNodeExt2 node, FilterControl.Column column)
        {
            node.RemoveError((int)column);
        }

        /// <summary>
        /// Applies an edit of one column of the edit row to the linked leaf, then refreshes the
        /// selected node's caption and validation and marks the manager dirty. Edits to rows
        /// without a Filter are ignored.
        /// </summary>
        public void NodeEdited(ITreeNodeExt2 node, int columnID)
        {
            var filter = node.UserData as QuaneRa.Executor.ListObjectModel.Filter;
            if (filter == null)
            {
                return;
            }

            // A deep copy taken before any change, so that a FilterBy change can carry over the
            // previous type, operator and value.
            var oldFilter = filter.DeepCopy() as QuaneRa.Executor.ListObjectModel.Filter;

            switch ((Column)columnID)
            {
                case Column.FilterBy:
                    var value = (Helpers.ComboItemEnum)node.GetComboSelectedItem(1);
                    var filterBy = (FilterBy)value.UserValue;
                    
                    // Changing the kind of filter clears everything kind-specific before the
                    // defaults for the new kind are set below.
                    if (filterBy != filter.FilterBy)
                    {
                        filter.Type = null;
                        filter.Value1 = null;
                        filter.Operator1 = null;
                        filter.Dataspace = null;
                        filter.CustomMDX = null;
                        filter.MemberProperty = null;
                    }

                    filter.FilterBy = filterBy;

                    switch (filter.FilterBy)
                    {
                        case FilterBy.Caption:
                        case FilterBy.UName:
                        case FilterBy.Property:
                            filter.Type = DataDialogs.CreateDefaultValue(node, (int)FilterControl.Column.FilterTypeText,
                                            new TypedCompareType()) as TypedCompareType;
                            filter.Value1 = new TypedString();
                            filter.Operator1 = DataDialogs.CreateDefaultValue(node, (int) FilterControl.Column.Condition, 
                                            new TypedComparisonOperator()) as TypedComparisonOperator;

                            if (filter.FilterBy == FilterBy.Property)
                            {
                                // A new property filter starts with the first member property, so
                                // at least one must exist; the FilterBy list offers Property only
                                // in that case.
                                var memberProperty = _dataManager.DatabaseMemberProperties[0];
                                filter.MemberProperty = new QuaneRa.Executor.MemberProperty();
                                filter.MemberProperty.Type = memberProperty.PropertyType;
                                filter.MemberProperty.Value = new TypedString();
                                filter.MemberProperty.Value.Value = memberProperty.UniqueName;
                                filter.MemberProperty.Value.Caption = memberProperty.Caption;

                            }
                            break;

                        case FilterBy.Value:
                            filter.Value1 = new TypedString();
                            filter.Operator1 = DataDialogs.CreateDefaultValue(node, (int) FilterControl.Column.Condition, 
                                            new TypedComparisonOperator()) as TypedComparisonOperator;

                            // A new value filter gets an empty Sum dataspace, which is bound to
                            // the dataspace editor right away.
                            if (filter.Dataspace == null)
                            {
                                filter.Dataspace = new QuaneRa.Executor.ListObjectModel.Dataspace();
                                filter.Dataspace.AggregationFunction = QuaneRa.Executor.ListObjectModel.AggregationFunction.Sum;
                                filter.Dataspace.Dimensions = new GenericList<QuaneRa.Executor.ListObjectModel.Dimension>();
                                _controlDataSpace.Dataspace = filter.Dataspace;
                            }
                            break;

                        case FilterBy.MDX:
                            if (filter.CustomMDX == null)
                            {
                                filter.CustomMDX = new TypedString();
                            }
                            break;
                    }

                    this.UpdateAvailableOperators(filter);

                    // Try to get as much information as possible from old filter
                    if (oldFilter != null)
                    {
                        switch (filterBy)
                        {
                            case FilterBy.Caption:
                            case FilterBy.UName:
                            case FilterBy.Property:

                                // Caption and unique-name filters have no Date compare type, so a
                                // Date type is carried over only to property filters.
                                if (filterBy == FilterBy.Property || oldFilter.Type != CompareType.Date)
                                {
                                    filter.Type = oldFilter.Type;
                                }

                                if (oldFilter.Operator1 != ComparisonOperator.None)
                                {
                                    filter.Operator1 = oldFilter.Operator1;
                                }

                                if (oldFilter.Value1 != null)
                                {
                                    filter.Value1 = oldFilter.Value1.DeepCopy();
                                }
                                break;

                            case FilterBy.Value:
                                if (oldFilter.Operator1 != ComparisonOperator.None)
                                {
                                    if (filterBy == FilterBy.Value)
                                    {
                                        // A value filter keeps its old operator only if it is in
                                        // the six-operator list; otherwise it falls back to
                                        // Equals.
                                        if (_valueFilterOperators.Contains(oldFilter.Operator1))
                                        {
                                            filter.Operator1 = oldFilter.Operator1;
                                        }
                                        else
                                        {
                                            filter.Operator1 = ComparisonOperator.Equals;
                                        }
                                    }
                                    else
                                    {
                                        filter.Operator1 = oldFilter.Operator1;
                                    }
                                }

                                if (oldFilter.Value1 != null)
                                {
                                    filter.Value1 = oldFilter.Value1.DeepCopy();
                                }
                                break;
                        }
                    }

                    // Reloads the edit row so the columns and layout match the new kind of filter.
                    this.SetFilter(filter);
                    break;

                case Column.FilterTypeProperty:
                case Column.FilterTypeText:
                    {
                        // A type change to wildcard or regular expression resets the operator to
                        // the default of the Equals/NotEquals list, because those types use
                        // RestrictCondition.
                        var cMode = (Helpers.ComboItemEnum)node.GetComboSelectedItem(columnID);
                        filter.Type.Caption = cMode.Text;
                        filter.Type.Value = (CompareType)cMode.UserValue;
                        if (filter.Type == CompareType.WildCard || filter.Type == CompareType.RegularExpression)
                        {
                            filter.Operator1 = DataDialogs.CreateDefaultValue(node, (int) FilterControl.Column.RestrictCondition,
                                                                                         new TypedComparisonOperator()) as TypedComparisonOperator;
                        }
                        this.SetFilter(filter);
                    }
                    break;

                case Column.Value:
                    String text = node.GetColumnText((int)Column.Value);
                    // The text is converted and stored by SetFilterValue, and the column keeps the
                    // text as typed.
                    this.SetFilterValue(filter, text);
                    node.SetColumnText((int)Column.Value, text);
                    break;

                // Both condition columns write the single Operator1 of the filter.
                case Column.Condition:
                case Column.RestrictCondition:
                    var cOperator = (Helpers.ComboItemEnum)node.GetComboSelectedItem(columnID);
                    filter.Operator1.Caption = cOperator.Text;
                    filter.Operator1.Value = (ComparisonOperator)cOperator.UserValue;
                    break;

                case Column.Property:
                    // When variables are allowed, index 0 is the formula entry and opens the data
                    // dialog. Any other index is reduced by one and taken from the member
                    // properties filtered the same way as the combo was filled. For example, with
                    // variables allowed, combo index 3 picks the third qualifying property (index
                    // 2).
                    int item = node.GetComboSelection(4);
                    if (_dataManager.AllowVariables && item == 0)
                    {
                        Helpers.DataDialogs.ShowDataDialog(_dataManager.ApplicationConnection, filter.MemberProperty.Value, false, false);
                        if (filter.MemberProperty.Value.Type == ValueType.Value)
                        {
                            var sdm = _dataManager as ServerDataManager;
                            if (sdm == null)
                            {
                                throw new InvalidOperationException();
                            }

                            // After the dialog, a literal property is shown by its caption from
                            // the OLAP hierarchy, which needs a ServerDataManager.
                            var caption = sdm.OlapHierarchy.GetMemberPropertyCaption(_dataManager.DatabaseMemberProperties[(string)filter.MemberProperty.Value].Caption);
                            node.SetComboSelectedItem(4, caption);
                        }
                        else
                        {
                            node.SetColumnText((int)Column.Property, filter.MemberProperty.Value.Caption);
                        }
                    }
                    else
                    {
                        if (_dataManager.AllowVariables)
                        {
                            item--;
                        }

                        var tmpProperty = _dataManager.DatabaseMemberProperties.Items
                            .Where(x => _dataManager.IsListCapableTo(ListCapabilities.CanFilterWithIntrinsicAttributes)
                                        || x.PropertyType == MemberPropertyType.String)
                            .ElementAt(item);
                        filter.MemberProperty.Type = tmpProperty.PropertyType;
                        filter.MemberProperty.Value.Type = ValueType.Value;
                        filter.MemberProperty.Value.Value = tmpProperty.UniqueName;
                        filter.MemberProperty.Value.Caption = tmpProperty.Caption;
                    }
                    break;

                case FilterControl.Column.Wildcard:
                case FilterControl.Column.RegularExpression:
                    // Wildcard and regular-expression text may resolve to a formula through
                    // CreateTypedString.
                    filter.Value1 = CreateTypedString(node.GetColumnText(columnID));
                    break;
            }

            // Edits always come from the row loaded for the single selected leaf, so that node's
            // caption and errors are refreshed here.
            var nodes = _docFilter.GetSelection();
            if (nodes.Count == 1)
            {
                nodes[0].Text = this.GetFilterCaption(filter);
                this.ValidateNode(nodes[0] as ITreeNodeExt2);
            }

            _dataManager.Dirty = true;
        }

        /// <summary>
        /// Handles the button of a value, wildcard, regular-expression or MDX column by opening the
        /// data dialog on the matching TypedString of the selected leaf. Validation runs only if
        /// the dialog reports a change, but the manager is marked dirty and the caption refreshed
        /// in every case. The row must be linked to a Filter.
        /// </summary>
        public void ButtonSubControlClick(ITreeNodeExt2 node, int columnID)
        {
            var filter = node.UserData as QuaneRa.Executor.ListObjectModel.Filter;

            bool change = false;
            switch ((Column)columnID)
            {
                case Column.Value:
                    bool allowNumber = filter.Type == CompareType.Number;
                    // show DataDialog
                    if (DataDialogs.ShowDataDialog(_dataManager.ApplicationConnection, filter.Value1, false, allowNumber, !allowNumber))
                    {
                        node.SetColumnText((int)FilterControl.Column.Value, filter.Value1.Caption);
                        change = true;
                    }
                    break;

                case Column.Wildcard:
                case Column.RegularExpression:
                    if (DataDialogs.ShowDataDialog(_dataManager.ApplicationConnection, filter.Value1, true, false))
                    {
                        node.SetColumnText(columnID, filter.Value1.Caption);
                        change = true;
                    }
                    break;

                case FilterControl.Column.CustomMDX:
                    if (DataDialogs.ShowDataDialog(_dataManager.ApplicationConnection, filter.CustomMDX, true, false))
                    {
                        node.SetColumnText((int)FilterControl.Column.CustomMDX, filter.CustomMDX.Caption);
                        change = true;
                    }
                    break;
            }
            if (change)
            {
                this.ValidateNode(null);
            }

            _dataManager.Dirty = true;

            // change caption
            var nodeSelection = _docFilter.GetSelection();
            if (nodeSelection.Count == 1)
            {
                nodeSelection[0].Text = this.GetFilterCaption(filter);
            }
        }

        /// <summary>
        /// Stores the widths of all visible columns, as percentages of the control's width with a
        /// minimum of 1, into the layout row for the current edit mode, so UpdateEditView reuses
        /// them for that mode.
        /// </summary>
        public void ColumnSized(int idColumn)
        {
            int mode = (int)this.GetCurrentMode();

            foreach (IColumnNode item in _viewEdit.Columns)
            {
                if (item.Visible == true)
                {
                    _columnsLayout[mode, item.ID] = Math.Max(Helpers.Percents.HowMuchPercentsIsXFromY(item.Width, Width), 1);
                }
            }
        }

        /// <summary>
        /// The remaining members below satisfy the callback interfaces with fixed answers or no
        /// action.
        /// </summary>
        public IListBaseDocument Sender
        {
            set
            {
            }
        }

        /// <summary>
        /// Dropping data onto nodes is refused; moves go through NodeMoving, DataDropping and
        /// NodeMoved instead.
        /// </summary>
        public bool NodeDropping(ITreeNodeExt2 parent, IDataObject nodeData)
        {
            return false;
        }

        public bool ValidateNodeChange(ITreeNodeExt2 node, int columnID, ref object newValue)
        {
            return true;
        }

        public void ColumnSorted(int idColumn, SortOrder sortOrder)
        {
        }

        /// <summary>
        /// The edit columns cannot be sorted.
        /// </summary>
        public void ColumnSorting(int idColumn, out bool allowSort)
        {
            allowSort = false;
        }

        /// <summary>
        /// Resizing is allowed; ColumnSized records the new widths.
        /// </summary>
        public void ColumnSizing(int idColumn, out bool allowSize)
        {
            allowSize = true;
        }

        public void BranchClosed(ITreeNode node)
        {
        }

        public void BranchClosing(ITreeNode node)
        {
        }

        public void NeedDynamicData(ITreeNode node, int startIndex, int count, SortOrder sortOrder)
        {
        }

        public void BranchOpened(ITreeNode node)
        {
        }

        public string NeedTooltip(ITreeNode node)
        {
            return null;
        }

        public void BranchOpening(ITreeNode node)
        {
        }

        public int NeedDynamicCount(ITreeNode node)
        {
            return 0;
        }

        /// <summary>
        /// No drag data is supplied from here.
        /// </summary>
        public IDataObject NodeDragging(ITreeNodeCollection nodes)
        {
            return null;
        }

        public void NodeCheckStateChanged(ITreeNode node)
        {
        }

        public void NodeDropped(ITreeNodeExt2 node)
        {
        }

        /// <summary>
        /// Pasting is refused.
        /// </summary>
        public bool DataPasting(ITreeNodeExt2 node, IDataObject data)
        {
            return false;
        }

        public IDataObject NodeCopying(ITreeNodeExt2 node)
        {
            return null;
        }
    }
}
