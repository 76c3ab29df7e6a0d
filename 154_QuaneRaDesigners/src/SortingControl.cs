/*
 * Edits the ordered list of sorting criteria of a list model inside a collapsible designer panel.
 * A top tree view shows one node per Criteria, kept in the same order as _sorting.Criterias.
 * Selecting a node loads that same Criteria object into the single row of a second, column-based
 * edit view, so editing that row changes the model in place. Which columns are shown depends on
 * the sort kind, and value sorting adds a dataspace editor below a splitter whose position is
 * remembered per user. Changes mark the data manager dirty and refresh the selected node's error
 * marker.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Microsoft.Win32;

using QuateTo.Controls;
using QuaneRaControls;
using QuaneRa.Designers.Helpers;
using QuaneRa.Executor;
using QuaneRa.Executor.ListObjectModel;
using QuaneRa.Designers.Resources;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.Controls.DesignerCommon;
using EltaNor.DatabaseObjectModel.Olap;
using EltaNor.OlapObjectModel;
using EltaNor.CollapsiblePanels;

using DesignerStrings = QuaneRa.Designers.Resources.Strings;
using SortOrder = QuaneRa.Executor.ListObjectModel.SortOrder;
using ValueType = QuaneRa.Executor.ListObjectModel.ValueType;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;

namespace QuaneRa.Designers
{
    /// <summary>
    /// Serves as the toolbar source for the criteria view and as the event sink for both tree
    /// documents, so callbacks from either document arrive here; those that must react to only one
    /// of them compare node.Document with _docSorting.
    /// </summary>
    internal class SortingControl : CollapsiblePanelUserControl, IListViewToolbar, ITreeItemToolbar, IEventCallbackExt2, IEventCallbackExt, IEventCallback
    {
        private System.ComponentModel.IContainer _components;
        /// <summary>
        /// Source of the list model, its capabilities and member properties; the constructor
        /// subscribes to its list and error-count events.
        /// </summary>
        private DataManagerBase _dataManager;
        /// <summary>
        /// Sorting of the current list model, or null when it has none; NodeAdded creates it on
        /// demand with GetSorting(true) and NodeDeleted sets it back to null after the last
        /// criterion is removed.
        /// </summary>
        private Sorting _sorting;
        /// <summary>
        /// Items created by the toolbar builder in the order the constructor adds them;
        /// UpdateControls indexes this list with CommandIDs values, so that order and the enum must
        /// agree.
        /// </summary>
        private List<ToolStripItem> _toolbarButtons;
        /// <summary>
        /// Splitter position as a percentage of the control height, or -1 when none has been
        /// stored; a percentage scales with the control when it is resized.
        /// </summary>
        private int _splitterPos;
        /// <summary>
        /// Holds one node per criterion, and its node order mirrors _sorting.Criterias index for
        /// index; the Up and Down commands and NodeAdded depend on that alignment.
        /// </summary>
        private ListDocTree _docSorting;
        private ListViewTree _viewSorting;
        /// <summary>
        /// Holds exactly one row, created in OnDataManagerListSet, whose UserData is the Criteria
        /// being edited and whose columns follow the Column enum.
        /// </summary>
        private ListDocTree _docEdit;
        private ListViewTree _viewEdit;
        private DataspaceControl _dataspace;
        private System.Windows.Forms.Splitter _splitter;
        private System.Windows.Forms.Panel _panelEdit;
        private System.Windows.Forms.ToolStripButton _breakHierarchyButton;
        /// <summary>
        /// Header above the edit row that shows the Enable value of the selected criterion and
        /// reports changes through CurrentValueChanged.
        /// </summary>
        private EnabledHeader _enabledHeader;

        /// <summary>
        /// Column IDs of the edit row. ID 0 is the first column, which the constructor hides, so
        /// these values also serve as column positions in _columnsLayout.
        /// </summary>
        private enum Column
        {
            SortingType = 1,
            CutOffType = 2,
            Order = 3,
            DataType = 4,
            Property = 5,
            CustomMdx = 6,
            CutOffValue = 7
        }

        /// <summary>
        /// Toolbar command IDs, also used as positions in _toolbarButtons: 0 is the append button,
        /// 1 is Break hierarchy, 2 is the separator (hence Remove = 3), then Up and Down.
        /// </summary>
        private enum CommandIDs
        {
            NewSorting,
            BreakHierarchy,
            Remove = 3,
            Up,
            Down
        }

        /// <summary>
        /// Selects which set of edit columns is shown; every value except None is a row index into
        /// _columnsLayout.
        /// </summary>
        private enum SortingEditMode
        {
            None = -1,
            CaptionAndName,
            Attribute,
            ValueNoCutOff,
            ValueWithCutOff,
            CustomMdx
        }

        /// <summary>
        /// Column widths in percent of the control width, with one row per SortingEditMode and one
        /// entry per column position 0 to 7; a 0 hides the column. For example, ValueWithCutOff
        /// (row 3) shows SortingType, CutOffType and CutOffValue at 33 each. ColumnSized overwrites
        /// entries, so the contents change even though the field is readonly.
        /// </summary>
        private readonly int[,] _columnsLayout = new int[,]
		{
			{0, 50, 0, 50, 0, 0, 0, 0},
			{0, 25, 0, 25, 25, 25, 0, 0},
			{0, 33, 33, 33, 0, 0, 0, 0},
			{0, 33, 33, 0, 0, 0, 0, 33},
			{0, 50, 0, 0, 0, 0, 50, 0},
		};

        /// <summary>
        /// Wires the data manager events, then builds the toolbar, both documents and the edit
        /// columns, and finally restores the stored splitter percentage.
        /// </summary>
        public SortingControl(DataManagerBase manager)
        {
            this._dataManager = manager;
            this._dataManager.ListSet += this.OnDataManagerListSet;
            this._dataManager.GetErrorsCount += this.OnDataManagerGetErrorsCount;

            this._sorting = null;

            // Created before InitializeComponent because that method sets its layout and adds it
            // to _panelEdit; SetContext receives null when the manager is not a ServerDataManager.
            this._dataspace = new DataspaceControl();
            this._dataspace.SetContext(manager as ServerDataManager);
            this._dataspace.ErrorsCountChanged += this.OnDataSpaceErrorsCountChanged;

            this.InitializeComponent();

            ImageList imageList = ImageManager.Singleton.ImageList;

            this._viewSorting.MenuToolbarImageList = imageList;
            this._viewSorting.IconImageList = imageList;
            this._viewEdit.IconImageList = imageList;

            // Items are appended in a fixed order that CommandIDs mirrors, so adding, removing or
            // reordering buttons here means the enum values have to move with them.
            ToolbarBuilder toolbarSorting = new ToolbarBuilder();
            this._toolbarButtons = toolbarSorting.CreateContainer();

            toolbarSorting.AddButton(
                ListViewCommands.AppendItem,
                (int)Images.SortAzAscendingNew,
                DesignerStrings.TOOLBAR_TOOLTIP_SORTING_CRITERIA_NEW_SORTING_CRITERIA);

            // Kept in a field so InitializeBreakHierarchyButtonState can reach this button
            // directly instead of through a list position.
            this._breakHierarchyButton = toolbarSorting.AddButton(
                SortingControl.CommandIDs.BreakHierarchy,
                (int)Images.BreakHierachy,
                DesignerStrings.TOOLBAR_TOOLTIP_SORTING_CRITERIA_BREAK_HIERARCHY,
                false);

            toolbarSorting.AddSeparator();

            toolbarSorting.AddButton(
                ListViewCommands.Remove,
                (int)Images.Delete,
                DesignerStrings.GLOBAL_REMOVE);

            toolbarSorting.AddButton(
                SortingControl.CommandIDs.Up,
                (int)Images.MoveUp,
                DesignerStrings.GLOBAL_UP);

            toolbarSorting.AddButton(
                SortingControl.CommandIDs.Down,
                (int)Images.MoveDown,
                DesignerStrings.GLOBAL_DOWN);

            // The criteria document allows adding and deleting nodes, and NodeAdded and
            // NodeDeleted keep _sorting in step with those changes.
            this._docSorting = new ListDocTree(DocDataMode.Internal, 0);
            this._docSorting.AllowSubControls = true;
            this._docSorting.NodeEditMode = EditMode.NodeDelete | EditMode.NodeAdd;
            this._docSorting.Events = this;

            this._viewSorting.TreeLinesForRootItem = false;
            this._viewSorting.InitialIndent = 5;
            this._viewSorting.UsedDocument = this._docSorting;
            this._viewSorting.Caption = false;
            this._viewSorting.AttachToolbar(this);
            this._viewSorting.ToolbarVisible = true;

            // The edit document only allows column edits, so the user can neither add nor remove
            // its single row; each cell change arrives in NodeEdited.
            this._docEdit = new ListDocTree(DocDataMode.Internal, 7);
            this._docEdit.AllowSubControls = true;
            this._docEdit.NodeEditMode = EditMode.ColumnEdit;
            this._docEdit.Events = this;

            this._viewEdit.UsedDocument = this._docEdit;
            this._viewEdit.FitLastColumn = true;
            this._viewEdit.HelpIcons = false;
            this._viewEdit.Caption = false;

            this._enabledHeader = new EnabledHeader(this._dataManager.ApplicationConnection);
            this._enabledHeader.Caption = DesignerStrings.CAPTION_SORTING_CRITERIA_SETTINGS;
            this._enabledHeader.Icon = ImageManager.Singleton.GetImage(Images.SortAzAscending);
            this._enabledHeader.CurrentValueChanged += this.OnEnabledHeaderCurrentValueChanged;
            this._viewEdit.AttachCustomControl(this._enabledHeader);

            // Column 0 is hidden. The seven added columns take their IDs from Column, and
            // UpdateEditView later sets their visibility and widths for each mode.
            this._viewEdit.Columns.GetColumn(0).Visible = false;
            this._viewEdit.Columns.AddColumn((int)Column.SortingType, DesignerStrings.CAPTION_SORTING_TYPE, 30);
            this._viewEdit.Columns.AddColumn(
                (int)Column.CutOffType,
                DesignerStrings.CAPTION_SORTING_CUT_OFF_TYPE,
                30);

            this._viewEdit.Columns.AddColumn((int)Column.Order, DesignerStrings.CAPTION_SORTING_ORDER, 30);
            this._viewEdit.Columns.AddColumn((int)Column.DataType, DesignerStrings.CAPTION_SORTING_DATA_TYPE, 30);
            this._viewEdit.Columns.AddColumn((int)Column.Property, DesignerStrings.GLOBAL_PROPERTY, 30);
            this._viewEdit.Columns.AddColumn((int)Column.CustomMdx, DesignerStrings.CAPTION_SORTING_CUSTOM_MDX, 30);
            this._viewEdit.Columns.AddColumn(
                (int)Column.CutOffValue,
                DesignerStrings.CAPTION_SORTING_CUT_OFF_VALUE,
                30);

            // Restores the percentage saved by OnSplitterMoved. A missing key or value leaves -1,
            // which makes OnSizeChanged fall back to the splitter's minimum size.
            RegistryKey regKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\TORVODEX AG\List Designer");
            this._splitterPos = -1;
            if (regKey != null)
            {
                int pos = (int) regKey.GetValue("Sorting_SplitterPos", -1);
                if (pos > -1)
                {
                    this._splitterPos = pos;
                }
            }
        }

        /// <summary>
        /// Revalidates the selected criterion when the dataspace editor reports a changed error
        /// count, because ValidateSortingCriteria also checks the dataspace; without exactly one
        /// selected node nothing happens.
        /// </summary>
        private void OnDataSpaceErrorsCountChanged(object sender, EventArgs e)
        {
            ITreeNodeCollection selectedNodes = this._docSorting.GetSelection();
            if (selectedNodes != null && selectedNodes.Count == 1)
            {
                ValidateSortingCriteria(selectedNodes[0] as ITreeNodeExt2);
            }
        }

        /// <summary>
        /// Turns the whole sorting on or off. Does nothing when there is no sorting. Creates the
        /// Enable value if it is missing, and only marks dirty and refreshes the controls when the
        /// value actually changes; when switched off while criteria exist, UpdateControls disables
        /// the views.
        /// </summary>
        public bool EnableSorting
        {
            set
            {
                if (this._sorting != null)
                {
                    if (this._sorting.Enable == null)
                    {
                        this._sorting.Enable = new TypedBool();
                    }
                    if (this._sorting.Enable.Value != value)
                    {
                        this._sorting.Enable.Value = value;
                        this._dataManager.Dirty = true;
                        this.UpdateControls(this._viewEdit.Visible);
                    }
                }
            }
        }

        public DataspaceControl DataSpaceControl
        {
            get { return this._dataspace; }
        }

        /// <summary>
        /// Reads the screen resolution from a temporary Graphics object of this control, which the
        /// using block disposes at once.
        /// </summary>
        private void GetDpi(out float dpiX, out float dpiY)
        {
            using (Graphics graphics = this.CreateGraphics())
            {
                dpiX = graphics.DpiX;
                dpiY = graphics.DpiY;
            }
        }

        /// <summary>
        /// Height of the edit row view in pixels: 59 at 96 dpi, otherwise scaled by the same ratio
        /// (59 / 96 ≈ 0.6145833). For example, 120 dpi gives 73.75, which InitializeComponent
        /// truncates to 73.
        /// </summary>
        private float GetEditHeight()
        {
            float dpiX, dpiY;
            this.GetDpi(out dpiX, out dpiY);
            if (96 == dpiY)
            {
                return 59;
            }

            return dpiY*0.6145833f;
        }

        /// <summary>
        /// Builds and docks the child controls. Docked controls are laid out starting from the last
        /// one added, so _panelEdit takes the bottom edge, _splitter sits above it and resizes it,
        /// and _viewSorting fills the rest. Inside the panel, _dataspace docks at the bottom and
        /// _viewEdit at the top.
        /// </summary>
        private void InitializeComponent()
        {
            this._components = new System.ComponentModel.Container();
            this._viewEdit = new ListViewTree();
            this._splitter = new System.Windows.Forms.Splitter();
            this._viewSorting = new ListViewTree();
            this._panelEdit = new System.Windows.Forms.Panel();
            this._panelEdit.SuspendLayout();
            base.SuspendLayout();
            //
            // __viewSorting
            //
            this._viewSorting.Caption = false;
            this._viewSorting.Dock = System.Windows.Forms.DockStyle.Fill;
            this._viewSorting.HorizontalScrollBar = true;
            this._viewSorting.Location = new System.Drawing.Point(0, 0);
            this._viewSorting.Name = "_viewSorting";
            this._viewSorting.Size = new System.Drawing.Size(200, 179);
            this._viewSorting.TabIndex = 0;
            this._viewSorting.Text = "listViewTree1";
            //
            // __splitter
            //
            this._splitter.Cursor = System.Windows.Forms.Cursors.HSplit;
            this._splitter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._splitter.Enabled = true;
            this._splitter.Location = new System.Drawing.Point(0, 179);
            this._splitter.MinExtra = 100;
            this._splitter.MinSize = 150;
            this._splitter.Name = "_splitter";
            this._splitter.Size = new System.Drawing.Size(200, 3);
            this._splitter.TabIndex = 1;
            this._splitter.TabStop = false;
            this._splitter.SplitterMoved += this.OnSplitterMoved;
            //
            // __viewEdit
            //
            this._viewEdit.Caption = false;
            this._viewEdit.Dock = System.Windows.Forms.DockStyle.Top;
            this._viewEdit.FitLastColumn = true;
            this._viewEdit.Header = true;
            this._viewEdit.HorizontalScrollBar = true;
            this._viewEdit.Location = new System.Drawing.Point(0, 183);
            this._viewEdit.Name = "_viewEdit";
            this._viewEdit.Size = new System.Drawing.Size(200, (int)this.GetEditHeight());
            this._viewEdit.TabIndex = 2;
            this._viewEdit.VerticalScrollBar = false;
            //
            // __dataspace
            //
            this._dataspace.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._dataspace.Location = new System.Drawing.Point(0, 240);
            this._dataspace.Name = "_dataspace";
            this._dataspace.Size = new System.Drawing.Size(200, 100);
            this._dataspace.TabIndex = 3;
            //
            // __panelEdit
            //
            this._panelEdit.BackColor = System.Drawing.SystemColors.Control;
            this._panelEdit.Controls.Add(this._viewEdit);
            this._panelEdit.Controls.Add(this._dataspace);
            this._panelEdit.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._panelEdit.Location = new System.Drawing.Point(0, 268);
            this._panelEdit.Name = "_panelEdit";
            this._panelEdit.Size = new System.Drawing.Size(440, 140);
            this._panelEdit.TabIndex = 12;
            //
            // __this
            //
            base.Controls.Add(this._viewSorting);
            base.Controls.Add(this._splitter);
            base.Controls.Add(this._panelEdit);
            base.Name = "UserControlSorting";
            base.Size = new System.Drawing.Size(200, 300);
            this._panelEdit.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Disposes the component container before the base class disposes the control and its
        /// children.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this._components != null)
            {
                this._components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Recomputes the splitter position from the stored percentage; for example, 50 at a height
        /// of 600 gives 300, and with nothing stored it uses MinSize (150). It then refits the
        /// panel parts and, if the edit row is shown, recomputes the column widths for the new
        /// width.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (this.Height > 0)
            {
                if (this._splitterPos == -1)
                {
                    this._splitter.SplitPosition = this._splitter.MinSize;
                }
                else
                {
                    this._splitter.SplitPosition = (this._splitterPos*this.Height)/100;
                }
            }

            this.UpdateSizes();
            if (this._panelEdit.Visible)
            {
                this.UpdateEditView(this.GetCurrentMode());
            }
        }

        /// <summary>
        /// Shows the panel with a minimum size of 200 by 220 and refreshes the control states,
        /// keeping the edit row as visible as it was.
        /// </summary>
        protected override void Expand()
        {
            this.Show();
            this.MinimalSize = new Size(200, 220);
            this.UpdateControls(this._viewEdit.Visible);
        }

        /// <summary>
        /// Hides the panel and clears its minimum size so the surrounding layout can shrink it;
        /// CollapsePartially does the same.
        /// </summary>
        protected override void Collapse()
        {
            this.Hide();
            this.MinimalSize = new Size();
        }

        protected override void CollapsePartially()
        {
            this.Hide();
            this.MinimalSize = new Size();
        }

        /// <summary>
        /// Rebuilds both views for a newly set list. The criteria tree is emptied and refilled from
        /// the model. The edit row is created only once, while the combos whose contents depend on
        /// the list's capabilities are refilled on every call.
        /// </summary>
        private void OnDataManagerListSet(object sender, EventArgs e)
        {
            this._docSorting.RemoveAll();
            // Passes false, whereas NodeAdded passes true when it needs a sorting to add to; a
            // null result here leaves the tree empty.
            this._sorting = this._dataManager.GetSorting(false);

            if (this._dataManager != null && this._dataManager.IsListModel())
            {
                int propertiesCount = this._dataManager.DatabaseMemberProperties.Count;

                ITreeNodeExt2 nodeEdit;
                // The edit row, its column types and the order and cut-off combos are set up only
                // the first time; AllowVariables at that moment decides whether CutOffValue is a
                // combo or a plain edit box.
                if (this._docEdit.RootNode.ChildCount == 0)
                {
                    // add one child node for edit code
                    ColumnType[] columnTypes =
					{
						ColumnType.ComboBox,       // Column.SortingType
						ColumnType.ComboBox,       // Column.CutOffType
						ColumnType.ComboBox,       // Column.Order
						ColumnType.ComboBox,       // Column.DataType
						ColumnType.ComboBox,       // Column.Property
						ColumnType.EditBoxWithButton,            // Column.CustomMdx
						this._dataManager.AllowVariables ? ColumnType.ComboBox : ColumnType.EditBox,       // Column.CutOffValue
					};

                    var columnValues = new string[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };

                    nodeEdit = ((ITreeNodeExt2)this._docEdit.RootNode).AddChild(string.Empty, columnValues, columnTypes);

                    // order
                    ArrayList comboItems = new ArrayList();
                    // When variables are allowed, the first combo entry is the formula caption
                    // with no enum value, which shifts every real entry by one; NodeEdited relies
                    // on that shift for the Property column.
                    if (this._dataManager.AllowVariables)
                    {
                        comboItems.Add(new ComboItemEnum(DataManagerBase.EditFormulaCaption));
                    }
                    comboItems.Add(new ComboItemEnum(DesignerStrings.SORTING_ORDER_ASCENDING, SortOrder.ASC));
                    comboItems.Add(new ComboItemEnum(DesignerStrings.SORTING_ORDER_DESCENDING, SortOrder.DESC));

                    // cut off type
                    ArrayList comboItemsCutOff = new ArrayList();
                    if (this._dataManager.AllowVariables)
                    {
                        comboItemsCutOff.Add(new ComboItemEnum(DataManagerBase.EditFormulaCaption));
                    }

                    comboItemsCutOff.Add(
                        new ComboItemEnum(DesignerStrings.SORTING_CUT_OFF_TYPE_NONE, CutOffType.None));
                    comboItemsCutOff.Add(
                        new ComboItemEnum(DesignerStrings.SORTING_CUT_OFF_TYPE_TOP_SUM, CutOffType.TopSum));
                    comboItemsCutOff.Add(
                        new ComboItemEnum(DesignerStrings.SORTING_CUT_OFF_TYPE_TOP_COUNT, CutOffType.TopCount));
                    comboItemsCutOff.Add(
                        new ComboItemEnum(DesignerStrings.SORTING_CUT_OFF_TYPE_TOP_PERCENT, CutOffType.TopPercent));
                    comboItemsCutOff.Add(
                        new ComboItemEnum(DesignerStrings.SORTING_CUT_OFF_TYPE_BOTTOM_SUM, CutOffType.BottomSum));
                    comboItemsCutOff.Add(
                        new ComboItemEnum(DesignerStrings.SORTING_CUT_OFF_TYPE_BOTTOM_COUNT, CutOffType.BottomCount));
                    comboItemsCutOff.Add(
                        new ComboItemEnum(DesignerStrings.SORTING_CUT_OFF_TYPE_BOTTOM_PERCENT, CutOffType.BottomPercent));

                    nodeEdit.SetComboItems((int)Column.Order, comboItems);
                    nodeEdit.SetComboItems((int)Column.CutOffType, comboItemsCutOff);
                }
                else
                {
                    nodeEdit = this._docEdit.RootNode[0] as ITreeNodeExt2;
                }

                // sorting type
                ArrayList comboSorting = new ArrayList();
                if (this._dataManager.IsListCapableTo(ListCapabilities.CanSortByCaption))
                {
                    // For this provider type, the caption option is labelled with the name string
                    // instead of the caption string; GetSortingCaption makes the same choice.
                    if (this._dataManager is ServerDataManager &&
                        (this._dataManager as ServerDataManager).Alias.Provider.Type == DatabaseAliasType.Sap)
                    {
                        comboSorting.Add(new ComboItemEnum(DesignerStrings.GLOBAL_NAME, SortBy.Caption));
                    }
                    else
                    {
                        comboSorting.Add(new ComboItemEnum(DesignerStrings.GLOBAL_CAPTION, SortBy.Caption));
                    }
                }
                if (this._dataManager.IsListCapableTo(ListCapabilities.CanSortByUniqueName))
                {
                    comboSorting.Add(new ComboItemEnum(DesignerStrings.GLOBAL_UNIQUE_NAME, SortBy.UName));
                }
                if (this._dataManager.IsListCapableTo(ListCapabilities.CanSortByProperty) && propertiesCount > 0)
                {
                    comboSorting.Add(new ComboItemEnum(DesignerStrings.GLOBAL_PROPERTY, SortBy.Property));
                }
                if (this._dataManager.IsListCapableTo(ListCapabilities.CanSortByValue))
                {
                    comboSorting.Add(new ComboItemEnum(DesignerStrings.GLOBAL_VALUE, SortBy.Value));
                }
                if (this._dataManager.IsListCapableTo(ListCapabilities.CanSortByCustomMdx))
                {
                    comboSorting.Add(new ComboItemEnum(DesignerStrings.GLOBAL_CUSTOMMDX, SortBy.Custom));
                }

                nodeEdit.SetComboItems((int)Column.SortingType, comboSorting);

                // datatype
                if (this._dataManager.IsListCapableTo(ListCapabilities.CanSortWithDataType))
                {
                    ArrayList datatype = new ArrayList();
                    if (this._dataManager.AllowVariables)
                    {
                        datatype.Add(new ComboItemEnum(DataManagerBase.EditFormulaCaption));
                    }
                    if (this._dataManager.IsListCapableTo(ListCapabilities.CanSortByString))
                    {
                        datatype.Add(new ComboItemEnum(DesignerStrings.GLOBAL_STRING, DataType.String));
                    }
                    if (this._dataManager.IsListCapableTo(ListCapabilities.CanSortByNumber))
                    {
                        datatype.Add(new ComboItemEnum(DesignerStrings.GLOBAL_NUMBER, DataType.Number));
                    }
                    if (this._dataManager.IsListCapableTo(ListCapabilities.CanSortByDate))
                    {
                        datatype.Add(new ComboItemEnum(DesignerStrings.GLOBAL_DATE, DataType.Date));
                    }
                    nodeEdit.SetComboItems((int)Column.DataType, datatype);
                }

                // properties
                if (this._dataManager.IsListCapableTo(ListCapabilities.CanSortWithAttribute) && propertiesCount > 0)
                {
                    // Property names are resolved to captions through the OLAP hierarchy, in the
                    // same order as DatabaseMemberProperties, so a combo index maps back to a
                    // property index; with a manager that is not a ServerDataManager, no names are
                    // added.
                    ArrayList properties = new ArrayList();
                    if (this._dataManager.AllowVariables)
                    {
                        properties.Add(DataManagerBase.EditFormulaCaption);
                    }

                    foreach (DatabaseMemberProperty memberProperty in this._dataManager.DatabaseMemberProperties.Items)
                    {
                        ServerDataManager serverDataManager = this._dataManager as ServerDataManager;
                        if (serverDataManager != null)
                        {
                            string captionProperty = serverDataManager.OlapHierarchy.GetMemberPropertyCaption(memberProperty.Caption);
                            properties.Add(captionProperty);
                        }
                    }

                    nodeEdit.SetComboItems((int)Column.Property, properties);
                }

                this._enabledHeader.ContextObject = this._dataManager.ListContext;
            }

            // Adds one node per criterion in model order. Fixed order and data type captions are
            // translated first so the node text uses the localized strings, and each node carries
            // its Criteria as UserData and gets its error marker.
            if (this._sorting != null)
            {
                ((ToolStripButton) this._toolbarButtons[1]).Checked = this._sorting.BreakHierarchy.Value;
                foreach (Criteria criteria in this._sorting.Criterias)
                {
                    SortingControl.TranslateCaption(criteria.Order);
                    SortingControl.TranslateCaption(criteria.Type);
                    ITreeNode nodeFilter = this._docSorting.RootNode.AddChild(this.GetSortingCaption(criteria));
                    UpdateCriteriaNodeIcon(nodeFilter, criteria);
                    nodeFilter.UserData = criteria;
                    SortingControl.ValidateSortingCriteria(nodeFilter as ITreeNodeExt2);
                }
            }

            // UpdateControls(false) hides the edit panel in every branch, so the edit row stays
            // hidden until a criterion is selected.
            this.UpdateControls(false);
        }


        /// <summary>
        /// Builds the text of a criterion node from a localized format string chosen by SortBy,
        /// then appends a marker derived from Enable. For example, a value sort with a fixed
        /// TopCount cut-off whose value caption is 10 uses SORTING_INFO_TOP_COUNT with 10. Enable
        /// must be set and be either a fixed value or a variable; any other type throws.
        /// </summary>
        private string GetSortingCaption(Criteria criteria)
        {
            string item = string.Empty;
            switch (criteria.SortBy)
            {
                case SortBy.Caption:
                    if (this._dataManager is ServerDataManager &&
                        (this._dataManager as ServerDataManager).Alias.Provider.Type == DatabaseAliasType.Sap)
                    {
                        item = string.Format(DesignerStrings.SORTING_INFO_NAME,
                            SortingControl.TransformOrderValue(criteria.Order));
                    }
                    else
                    {
                        item = string.Format(DesignerStrings.SORTING_INFO_CAPTION,
                            SortingControl.TransformOrderValue(criteria.Order));
                    }
                    break;
                case SortBy.Custom:
                    item = string.Format(DesignerStrings.SORTING_INFO_CUSTOM_MDX, criteria.CustomMDX.Caption);
                    break;
                case SortBy.Property:
                    string md = criteria.MemberProperty.Value.Caption;
                    if (criteria.MemberProperty.Type != MemberPropertyType.Certain)
                    {
                        ServerDataManager serverDataManager = this._dataManager as ServerDataManager;
                        if (serverDataManager != null)
                        {
                            md = serverDataManager.OlapHierarchy.GetMemberPropertyCaption(criteria.MemberProperty.Value.Caption);
                        }
                    }
                    item = string.Format(DesignerStrings.SORTING_INFO_PROPERTY,
                        md,
                        SortingControl.TransformOrderValue(criteria.Order),
                        criteria.Type.Caption);
                    break;
                case SortBy.UName:
                    item = string.Format(DesignerStrings.SORTING_INFO_UNIQUE_NAME,
                        SortingControl.TransformOrderValue(criteria.Order));
                    break;
                case SortBy.Value:
                    // No cut-off uses the plain value text with the order. A fixed cut-off type
                    // picks a top or bottom format with the cut-off value. A cut-off type held in
                    // a variable shows just the variable's caption.
                    if (criteria.CutOffType == null || criteria.CutOffType == CutOffType.None)
                    {
                        item = string.Format(DesignerStrings.SORTING_INFO_VALUE,
                            SortingControl.TransformOrderValue(criteria.Order));
                    }
                    else if (criteria.CutOffType.Type == ValueType.Value)
                    {
                        switch ((CutOffType)criteria.CutOffType.Value)
                        {
                            case CutOffType.TopCount:
                                item = string.Format(DesignerStrings.SORTING_INFO_TOP_COUNT,
                                    criteria.CutOffValue.Caption);
                                break;
                            case CutOffType.TopSum:
                                item = string.Format(DesignerStrings.SORTING_INFO_TOP_SUM, criteria.CutOffValue.Caption);
                                break;
                            case CutOffType.TopPercent:
                                item = string.Format(DesignerStrings.SORTING_INFO_TOP_PERCENT,
                                    criteria.CutOffValue.Caption);
                                break;
                            case CutOffType.BottomCount:
                                item = string.Format(DesignerStrings.SORTING_INFO_BOTTOM_COUNT,
                                    criteria.CutOffValue.Caption);
                                break;
                            case CutOffType.BottomSum:
                                item = string.Format(DesignerStrings.SORTING_INFO_BOTTOM_SUM,
                                    criteria.CutOffValue.Caption);
                                break;
                            case CutOffType.BottomPercent:
                                item = string.Format(DesignerStrings.SORTING_INFO_BOTTOM_PERCENT,
                                    criteria.CutOffValue.Caption);
                                break;
                        }
                    }
                    else
                    {
                        item = criteria.CutOffType.Caption;
                    }
                    break;
            }

            // A fixed true adds nothing, a fixed false adds the disabled marker, and a variable
            // adds the by-variable marker.
            switch (criteria.Enable.Type)
            {
                case ValueType.Value:
                    if (!criteria.Enable.Value)
                    {
                        item += " " + DesignerStrings.CaptionAppendixDisabled;
                    }
                    break;
                case ValueType.Variable:
                    item += " " + DesignerStrings.CaptionAppendixEnabledByVariable;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            return item;
        }

        /// <summary>
        /// Lowercases a fixed order caption so it reads naturally inside the sentence, while a
        /// variable's caption is returned unchanged; ToLower uses the current culture.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        private static string TransformOrderValue(TypedBase order)
        {
            if (order.Type == ValueType.Variable)
            {
                return order.Caption;
            }
            return order.Caption.ToLower();
        }

        /// <summary>
        /// Replaces the caption of a fixed sort order with the localized ascending or descending
        /// string; null values, variables and other order values keep their caption.
        /// </summary>
        private static void TranslateCaption(TypedSortOrder enumValue)
        {
            if (enumValue == null || enumValue.Type != ValueType.Value)
            {
                return;
            }
            switch ((SortOrder)enumValue.Value)
            {
                case SortOrder.ASC:
                    {
                        enumValue.Caption = DesignerStrings.SORTING_ORDER_ASCENDING;
                        return;
                    }
                case SortOrder.DESC:
                    {
                        enumValue.Caption = DesignerStrings.SORTING_ORDER_DESCENDING;
                        return;
                    }
            }
        }

        /// <summary>
        /// Same as the sort order overload, for the number, string and date data types.
        /// </summary>
        private static void TranslateCaption(TypedDataType enumValue)
        {
            if (enumValue == null || enumValue.Type != ValueType.Value)
            {
                return;
            }
            switch ((DataType)enumValue.Value)
            {
                case DataType.Number:
                    {
                        enumValue.Caption = DesignerStrings.GLOBAL_NUMBER;
                        return;
                    }
                case DataType.String:
                    {
                        enumValue.Caption = DesignerStrings.GLOBAL_STRING;
                        return;
                    }
                case DataType.Date:
                    {
                        enumValue.Caption = DesignerStrings.GLOBAL_DATE;
                        return;
                    }
            }
        }

        /// <summary>
        /// Loads a criterion into the single edit row and shows the columns for its kind. The row's
        /// UserData becomes the same Criteria object, so later edits on the row change the model
        /// directly. Fixed values are selected in their combo by enum value, and variable values
        /// are written as column text. The method ends by syncing the Enable header, selecting the
        /// row, applying the column layout and showing the edit panel. A null criterion is ignored.
        /// </summary>
        private void SetSortingCriteria(Criteria criteria)
        {
            if (criteria == null)
            {
                return;
            }
            ITreeNodeExt2 nodeEdit = this._docEdit.RootNode[0] as ITreeNodeExt2;
            SortingControl.SortingEditMode mode = SortingControl.SortingEditMode.None;

            // sorting type
            nodeEdit.UserData = criteria;
            nodeEdit.SetComboSelectedItem((int)Column.SortingType, new ComboItemEnum(string.Empty, criteria.SortBy));
            switch (criteria.SortBy)
            {
                case SortBy.UName:
                case SortBy.Caption:
                {
                    mode = SortingControl.SortingEditMode.CaptionAndName;
                    if (criteria.Order.Type == ValueType.Value)
                    {
                        nodeEdit.SetComboSelectedItem((int) Column.Order,
                            new ComboItemEnum(string.Empty, criteria.Order.Value));
                    }
                    else
                    {
                        nodeEdit.SetColumnText((int) Column.Order, criteria.Order.Caption);
                    }
                    break;
                }
                case SortBy.Property:
                {
                    mode = SortingControl.SortingEditMode.Attribute;
                    if (criteria.Order.Type == ValueType.Value)
                    {
                        nodeEdit.SetComboSelectedItem((int) Column.Order,
                            new ComboItemEnum(string.Empty, criteria.Order.Value));
                    }
                    else
                    {
                        nodeEdit.SetColumnText((int) Column.Order, criteria.Order.Caption);
                    }
                    if (criteria.Type.Type == ValueType.Value)
                    {
                        nodeEdit.SetComboSelectedItem((int) Column.DataType,
                            new ComboItemEnum(string.Empty, criteria.Type.Value));
                    }
                    else
                    {
                        nodeEdit.SetColumnText((int) Column.DataType, criteria.Type.Caption);
                    }

                    // A fixed property is stored by unique name and looked up in
                    // DatabaseMemberProperties. An unknown name clears the column, and the caption
                    // is shown only for a ServerDataManager. A property held in a variable shows
                    // the variable's caption.
                    if (criteria.MemberProperty.Value.Type == ValueType.Value)
                    {
                        if (string.IsNullOrEmpty(criteria.MemberProperty.Value.Value) == false)
                        {
                            var property = this._dataManager.DatabaseMemberProperties[criteria.MemberProperty.Value.Value];
                            if (property != null)
                            {
                                var serverDataManager = this._dataManager as ServerDataManager;
                                if (serverDataManager != null)
                                {
                                    string captionProperty = serverDataManager.OlapHierarchy.GetMemberPropertyCaption(property.Caption);
                                    nodeEdit.SetComboSelectedItem((int) Column.Property, captionProperty);
                                }
                            }
                            else
                            {
                                nodeEdit.SetColumnText((int)Column.Property, string.Empty);
                            }
                        }
                    } 
                    else
                    {
                        nodeEdit.SetColumnText((int) Column.Property, criteria.MemberProperty.Value.Caption);
                    }
                    break;
                }
                case SortBy.Value:
                {
                    // Value sorting binds the dataspace editor to this criterion's dataspace,
                    // which UpdateControls then shows below the splitter.
                    this._dataspace.Dataspace = criteria.Dataspace;
                    // A missing or None cut-off shows the order column. A set cut-off shows
                    // cut-off type and value instead, matching rows 2 and 3 of _columnsLayout.
                    if (criteria.CutOffType == null || criteria.CutOffType == CutOffType.None)
                    {
                        mode = SortingControl.SortingEditMode.ValueNoCutOff;
                        nodeEdit.SetComboSelectedItem((int) Column.CutOffType, new ComboItemEnum(string.Empty, CutOffType.None));

                        if (criteria.Order.Type == ValueType.Value)
                        {
                            nodeEdit.SetComboSelectedItem((int)Column.Order, new ComboItemEnum(string.Empty, criteria.Order.Value));
                        }
                        else
                        {
                            nodeEdit.SetColumnText((int)Column.Order, criteria.Order.Caption);
                        }
                    }
                    else
                    {
                        mode = SortingControl.SortingEditMode.ValueWithCutOff;
                        if (criteria.CutOffType.Type == ValueType.Value)
                        {
                            nodeEdit.SetComboSelectedItem((int) Column.CutOffType,
                                new ComboItemEnum(string.Empty, criteria.CutOffType.Value));
                        }
                        else
                        {
                            nodeEdit.SetColumnText((int) Column.CutOffType, criteria.CutOffType.Caption);
                        }
                        nodeEdit.SetColumnText((int) Column.CutOffValue, criteria.CutOffValue.Caption);
                    }
                    break;
                }
                case SortBy.Custom:
                {
                    mode = SortingControl.SortingEditMode.CustomMdx;
                    nodeEdit.SetColumnText((int) Column.CustomMdx, criteria.CustomMDX.Caption);
                }
                    break;
            }

            this._enabledHeader.CurrentValue = criteria.Enable;
            this._enabledHeader.Reload();

            this._docEdit.SelectNode(nodeEdit.ID, true, 0);

            this.UpdateEditView(mode);
            this.UpdateControls(true);
        }

        /// <summary>
        /// Writes the Enable value chosen in the header back into the selected criterion and
        /// refreshes that node's text and icon. Exactly one selected node carrying a Criteria is
        /// required; otherwise it throws.
        /// </summary>
        private void OnEnabledHeaderCurrentValueChanged(object sender, EventArgs e)
        {
            ITreeNodeCollection oNodes = this._docSorting.GetSelection();
            if (oNodes.Count != 1)
            {
                throw new InvalidOperationException();
            }

            Criteria oCriteria = oNodes[0].UserData as Criteria;
            if (oCriteria == null)
            {
                throw new InvalidOperationException();
            }

            oCriteria.Enable = this._enabledHeader.CurrentValue;

            oNodes[0].Text = GetSortingCaption(oCriteria);
            UpdateCriteriaNodeIcon(oNodes[0], oCriteria);
            this._dataManager.Dirty = true;
        }

        /// <summary>
        /// Saves the splitter position as a percentage of the control height; for example, position
        /// 149 at height 300 gives 49 after integer division. It then refits the dataspace editor.
        /// Nothing is saved while the height is 0, which also avoids a division by zero.
        /// </summary>
        private void OnSplitterMoved(object sender, SplitterEventArgs e)
        {
            if (this.Height > 0)
            {
                RegistryKey key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\TORVODEX AG\List Designer");
                this._splitterPos = (this._splitter.SplitPosition*100)/this.Height;
                if (key != null)
                {
                    key.SetValue("Sorting_SplitterPos", this._splitterPos);
                }
                this.UpdateSizes();
            }
        }

        /// <summary>
        /// Uses the disabled icon only when Enable is a fixed false; a variable Enable keeps the
        /// normal icon, matching the marker rules in GetSortingCaption. All four icon states get
        /// the same image.
        /// </summary>
        private static void UpdateCriteriaNodeIcon(ITreeNode nodeFilter, Criteria criteria)
        {
            Images imageIndex;
            if (criteria.Enable.Type == ValueType.Value && !criteria.Enable.Value)
            {
                imageIndex = Images.DisabledSorting;
            }
            else
            {
                imageIndex = Images.SortAzAscending;
            }

            nodeFilter.HighlightIcon = (int)imageIndex;
            nodeFilter.OpenedHighlightIcon = (int)imageIndex;
            nodeFilter.OpenedIcon = (int)imageIndex;
            nodeFilter.StandardIcon = (int)imageIndex;
        }

        /// <summary>
        /// Sets the visibility and enabled state of the views, splitter, edit panel and toolbar.
        /// Everything is disabled without a data manager, for a model that is not a list, or when
        /// criteria exist but the whole sorting is switched off. Otherwise, the edit panel follows
        /// showEdit only while a criterion is selected.
        /// </summary>
        private void UpdateControls(bool showEdit)
        {
            if (this._dataManager == null || !this._dataManager.IsListModel() ||
                (this._sorting != null && this._sorting.Criterias.Count > 0 && !(bool)this._sorting.Enable))
            {
                this._docSorting.SelectNode(-1);
                this._viewSorting.Enabled = false;
                this._splitter.Visible = false;
                this._panelEdit.Visible = false;

                foreach (ToolStripItem item in this._toolbarButtons)
                {
                    if (item is ToolStripButton)
                    {
                        item.Enabled = false;
                    }
                }
            }
            else
            {
                // Further down, Up is enabled only above index 0 and Down only below the last
                // index, which keeps the moves in OnCommand inside the list; Break hierarchy needs
                // at least one criterion plus the list capability.
                ITreeNodeExt2 nodeEdit = this._docSorting.GetSelection().ActiveNode as ITreeNodeExt2;
                if (nodeEdit == null)
                {
                    this._viewSorting.Enabled = true;
                    this._splitter.Visible = false;
                    this._panelEdit.Visible = false;
                }
                else
                {
                    this._viewSorting.Enabled = true;
                    this._panelEdit.Visible = showEdit;
                    // Only value sorting needs the dataspace editor, so only then are the splitter
                    // and editor shown, with the splitter placed from the stored percentage.
                    if (showEdit && (nodeEdit.UserData as Criteria).SortBy == SortBy.Value)
                    {
                        this._splitter.Visible = true;
                        this._splitter.SplitPosition = (this._splitterPos*this.Height)/100;
                        this._dataspace.Visible = true;
                    }
                    else
                    {
                        this._splitter.Visible = false;
                        this._dataspace.Visible = false;
                    }
                }
                (this._toolbarButtons[(int) SortingControl.CommandIDs.NewSorting] as ToolStripButton).Enabled = true;
                (this._toolbarButtons[(int) SortingControl.CommandIDs.BreakHierarchy] as ToolStripButton).Enabled =
                    this._docSorting.RootNode.ChildCount > 0 && this._dataManager.IsListCapableTo(ListCapabilities.CanSortWithBreakHierarchy);
                (this._toolbarButtons[(int) SortingControl.CommandIDs.BreakHierarchy] as ToolStripButton).Checked =
                    this._sorting != null && this._sorting.BreakHierarchy.Value;
                (this._toolbarButtons[(int) SortingControl.CommandIDs.Remove] as ToolStripButton).Enabled = nodeEdit != null;
                (this._toolbarButtons[(int) SortingControl.CommandIDs.Up] as ToolStripButton).Enabled = nodeEdit != null
                    ? nodeEdit.Index > 0
                    : false;
                (this._toolbarButtons[(int) SortingControl.CommandIDs.Down] as ToolStripButton).Enabled =
                    nodeEdit != null ? nodeEdit.Index < this._docSorting.RootNode.ChildCount - 1 : false;
                // Runs after the button states are set, so it can only further disable Break
                // hierarchy when the alias keeps it always on.
                this.InitializeBreakHierarchyButtonState();
            }
            this.UpdateSizes();
        }

        /// <summary>
        /// Shows each edit column whose layout entry for the mode is non-zero and sizes it from
        /// that percentage and the control width, never below 1 pixel; zero entries hide the
        /// column. None leaves the columns unchanged.
        /// </summary>
        private void UpdateEditView(SortingControl.SortingEditMode mode)
        {
            if (mode == SortingControl.SortingEditMode.None)
            {
                return;
            }

            foreach (IColumnNode column in this._viewEdit.Columns)
            {
                if (this._columnsLayout[(int) mode, column.Index] == 0)
                {
                    column.Visible = false;
                }
                else
                {
                    column.Visible = true;
                    // minimum width, so that the column is visible at all
                    column.Width = Math.Max(Percents.GetXPercentsFromY(this._columnsLayout[(int)mode, column.Index], this.Width), 1);
                }
            }
        }

        /// <summary>
        /// With the splitter shown, the dataspace editor takes the panel height left under the edit
        /// row, for example 140 - 59 = 81. With only the edit row shown, the panel shrinks to the
        /// edit row's height. A hidden panel is left alone.
        /// </summary>
        private void UpdateSizes()
        {
            if (this._splitter.Visible)
            {
                this._dataspace.Height = this._panelEdit.Height - this._viewEdit.Height;
            }
            else if (this._panelEdit.Visible)
            {
                this._panelEdit.Height = this._viewEdit.Height;
            }
        }

        /// <summary>
        /// Hands out the toolbar items built in the constructor to whatever enumerates this
        /// toolbar.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return this._toolbarButtons.GetEnumerator();
        }

        // ListViewTree events
        public bool OnCommand(int itemCmd, int position)
        {
            // Negative command IDs are reported as not handled. Every other ID returns true,
            // though only Break hierarchy, Up and Down change anything here.
            ITreeNodeCollection selectedNodes = this._docSorting.GetSelection();
            var selectedNode = selectedNodes.Count == 1 ? selectedNodes[0] as ITreeNodeExt2 : null;

            if (itemCmd < 0)
            {
                return false;
                // ToolbarCommand not handled
            }
            switch ((SortingControl.CommandIDs) itemCmd)
            {
                // Toggles the flag in the model and marks dirty; without a sorting nothing
                // happens.
                case SortingControl.CommandIDs.BreakHierarchy:
                    if (this._sorting != null)
                    {
                        this._sorting.BreakHierarchy.Value = !this._sorting.BreakHierarchy.Value;
                        this._dataManager.Dirty = true;
                    }
                    break;
                case SortingControl.CommandIDs.Up:
                case SortingControl.CommandIDs.Down:
                    if (selectedNode != null)
                    {
                        // Moves the criterion by one place in the model list, then moves the node
                        // to the same index so both orders stay aligned. For [A, B, C] with B at
                        // index 1, Up removes B and inserts it at 0, giving [B, A, C]. The toolbar
                        // only enables Up or Down when the move stays in range.
                        int offset = itemCmd == (int) SortingControl.CommandIDs.Up ? -1 : 1;
                        this._sorting.Criterias.RemoveAt(selectedNode.Index);
                        this._sorting.Criterias.Insert(selectedNode.Index + offset,
                            selectedNode.UserData as Criteria);
                        this._dataManager.Dirty = true;
                        selectedNode.Index = selectedNode.Index + offset;
                        this.UpdateControls(this._viewEdit.Visible);
                    }
                    break;
            }

            return true;
            // ToolbarCommand handled
        }

        // implements interface IListViewToolbar
        public ControlPart ControlPart
        {
            // Values set through this member, Nodes and ColumnID are discarded.
            set { }
        }

        // implements interface IListViewToolbar
        public ITreeNodeCollection Nodes
        {
            set { }
        }

        // implements interface IListViewToolbar
        public bool RouteCommand
        {
            get { return false; }
        }

        // implements interface ITreeItemToolbar
        public int ColumnID
        {
            set { }
        }

        /// <summary>
        /// Derives the edit mode from the Criteria in the edit row, using the same rules as
        /// SetSortingCriteria. Returns None when there is no edit document or no criterion has been
        /// loaded yet. OnSizeChanged and ColumnSized use it to pick the layout row.
        /// </summary>
        private SortingControl.SortingEditMode GetCurrentMode()
        {
            if (this._docEdit == null)
            {
                return SortingControl.SortingEditMode.None;
            }

            ITreeNodeExt2 oNode = this._docEdit.RootNode[0] as ITreeNodeExt2;
            Criteria oData = oNode.UserData as Criteria;
            SortingControl.SortingEditMode mode = SortingControl.SortingEditMode.None;
            if (oData != null)
            {
                switch (oData.SortBy)
                {
                    case SortBy.Caption:
                    case SortBy.UName:
                    {
                        mode = SortingControl.SortingEditMode.CaptionAndName;
                    }
                        break;
                    case SortBy.Property:
                    {
                        mode = SortingControl.SortingEditMode.Attribute;
                    }
                        break;
                    case SortBy.Value:
                    {
                        mode = (oData.CutOffType == null || oData.CutOffType == CutOffType.None)
                            ? SortingControl.SortingEditMode.ValueNoCutOff
                            : SortingControl.SortingEditMode.ValueWithCutOff;
                    }
                        break;
                    case SortBy.Custom:
                    {
                        mode = SortingControl.SortingEditMode.CustomMdx;
                    }
                        break;
                }
            }

            return mode;
        }

        // Document events
        public void SelectionChanged(ITreeNode newNode)
        {
            // Only selections in the criteria tree load the edit row; a selection inside the edit
            // view itself does nothing here.
            if (newNode.Document == this._docSorting)
            {
                this.SetSortingCriteria(newNode.UserData as Criteria);
            }
        }

        // Document events
        public void NodeAdded(ITreeNodeExt2 node)
        {
            // Fills in a node added to the criteria tree with a new caption-sorting criterion,
            // using the default order offered by the edit row's Order combo. When a node is
            // selected, the new node goes right after it and the criterion is inserted at the same
            // index; otherwise both are appended, which keeps tree and model in the same order.
            if (node.Document == this._docSorting)
            {
                Criteria item = new Criteria();
                if (this._dataManager.Capabilities.HasFlag(ListCapabilities.CanSortByCaption))
                {
                    item.SortBy = SortBy.Caption;
                }
                else if (this._dataManager.Capabilities.HasFlag(ListCapabilities.CanSortByUniqueName))
                {
                    item.SortBy = SortBy.UName;
                }
                else if (this._dataManager.Capabilities.HasFlag(ListCapabilities.CanSortByValue))
                {
                    item.SortBy = SortBy.Value;
                }
                item.SortBy = SortBy.Caption; // Mantis 1195
                item.Order =
                    DataDialogs.CreateDefaultValue(this._docEdit.RootNode[0] as ITreeNodeExt2, (int) Column.Order,
                        new TypedSortOrder()) as TypedSortOrder;
                node.UserData = item;
                node.Text = this.GetSortingCaption(item);
                node.StandardIcon = (int)Images.SortAzAscending;
                node.HighlightIcon = (int)Images.SortAzAscending;

                ITreeNodeCollection oNodes = this._docSorting.GetSelection();
                int newNodeIndex = -1;
                if (oNodes.Count == 1)
                {
                    newNodeIndex = node.Index = oNodes[0].Index + 1;
                }

                // The sorting is created when the first criterion is added.
                if (this._sorting == null)
                {
                    this._sorting = this._dataManager.GetSorting(true);
                }

                if (newNodeIndex == -1)
                {
                    this._sorting.Criterias.Add(item);
                }
                else
                {
                    this._sorting.Criterias.Insert(newNodeIndex, item);
                }

                // Forces Break hierarchy on when the alias requires it, then sets the new node's
                // error marker and marks the model dirty.
                this.UpdateBreakHierarchy();
                SortingControl.ValidateSortingCriteria(node);
                this._dataManager.Dirty = true;
            }
        }

        /// <summary>
        /// Disables the Break hierarchy button when the server alias keeps break hierarchy always
        /// on. It never enables the button, so a button that is already disabled stays disabled.
        /// </summary>
        private void InitializeBreakHierarchyButtonState()
        {
            ServerDataManager serverDataManager = this._dataManager as ServerDataManager;
            if (this._breakHierarchyButton != null
                && this._breakHierarchyButton.Enabled
                && serverDataManager != null
                && serverDataManager.Alias != null)
            {
                this._breakHierarchyButton.Enabled = !serverDataManager.Alias.Capabilities.BreakHierarchyAlwaysOn;
            }
        }

        /// <summary>
        /// Sets Break hierarchy to true in the model when the alias keeps it always on and at least
        /// one criterion exists, so the stored flag matches what the disabled button can no longer
        /// change.
        /// </summary>
        private void UpdateBreakHierarchy()
        {
            ServerDataManager serverDataManager = this._dataManager as ServerDataManager;
            if (serverDataManager != null
                && serverDataManager.Alias != null
                && this._sorting != null
                && this._sorting.Criterias != null
                && this._sorting.Criterias.Count > 0
                && serverDataManager.Alias.Capabilities.BreakHierarchyAlwaysOn)
            {
                this._sorting.BreakHierarchy.Value = true;
            }
        }

        /// <summary>
        /// Removes the deleted node's criterion from the model and clears its error marker. When
        /// the last criterion goes, the sorting is detached from the list model for both server and
        /// string managers, and _sorting is reset to null so the next NodeAdded creates a new one;
        /// the edit panel is then hidden.
        /// </summary>
        public void NodeDeleted(ITreeNodeExt2 node)
        {
            if (node.Document == this._docSorting && node.UserData != null)
            {
                this._sorting.Criterias.Remove(node.UserData as Criteria);
                node.RemoveError(0);
                if (this._sorting.Criterias.Count == 0)
                {
                    if (this._dataManager.IsListModel())
                    {
                        if (this._dataManager is ServerDataManager)
                        {
                            (this._dataManager as ServerDataManager).ServerListModel.SimpleSet.Sorting = null;
                        }
                        else if (this._dataManager is StringDataManager)
                        {
                            (this._dataManager as StringDataManager).CustomListModel.Sorting = null;
                        }
                    }
                    this._sorting = null;

                    this.UpdateControls(false);
                }
                this._dataManager.Dirty = true;
            }
        }

        // Document events
        public void NodeEdited(ITreeNodeExt2 node, int columnID)
        {
            // Applies an edit of one column of the edit row to the Criteria that row holds, which
            // is the object in the model. Afterwards, the selected criteria node is revalidated,
            // the model is usually marked dirty and the node text is rebuilt.
            Criteria item = node.UserData as Criteria;

            if (item == null)
            {
                return;
            }

            switch ((SortingControl.Column) columnID)
            {
                case SortingControl.Column.SortingType:
                {
                    ComboItemEnum comboItem = (ComboItemEnum) node.GetComboSelectedItem((int) Column.SortingType);
                    SortBy newSortBy = (SortBy) comboItem.UserValue;
                    // On a real change of sort kind, the fields used only by the old kind are
                    // cleared so the model does not keep unused settings; the new kind then gets
                    // defaults taken from the edit row's combos.
                    if (newSortBy != item.SortBy)
                    {
                        switch (item.SortBy)
                        {
                            case SortBy.Caption:
                            case SortBy.UName:
                            {
                                item.Order = null;
                            }
                                break;
                            case SortBy.Property:
                            {
                                item.MemberProperty = null;
                                item.Order = null;
                                item.Type = null;
                            }
                                break;
                            case SortBy.Value:
                            {
                                item.Order = null;
                                item.CutOffType = null;
                                item.CutOffValue = null;
                                item.Dataspace = null;
                            }
                                break;
                            case SortBy.Custom:
                            {
                                item.CustomMDX = null;
                            }
                                break;
                        }
                    }
                    item.SortBy = newSortBy;

                    switch (item.SortBy)
                    {
                        case SortBy.UName:
                        case SortBy.Caption:
                        {
                            item.Order =
                                DataDialogs.CreateDefaultValue(node, (int) Column.Order, new TypedSortOrder()) as
                                    TypedSortOrder;
                        }
                            break;
                        case SortBy.Property:
                        {
                            // Defaults to the first member property; the property kind is only
                            // offered when at least one exists.
                            if (item.MemberProperty == null)
                            {
                                DatabaseMemberProperty defaultProperty = this._dataManager.DatabaseMemberProperties[0];
                                item.MemberProperty = new MemberProperty();
                                item.MemberProperty.Type = defaultProperty.PropertyType;
                                item.MemberProperty.Value = new TypedString();
                                item.MemberProperty.Value.Type = ValueType.Value;
                                item.MemberProperty.Value.Caption = defaultProperty.Caption;
                                item.MemberProperty.Value.Value = defaultProperty.UniqueName;
                            }
                            item.Order =
                                DataDialogs.CreateDefaultValue(node, (int) Column.Order, new TypedSortOrder()) as
                                    TypedSortOrder;
                            item.Type =
                                DataDialogs.CreateDefaultValue(node, (int) Column.DataType, new TypedDataType()) as
                                    TypedDataType;
                        }
                            break;
                        case SortBy.Value:
                        {
                            // An existing cut-off type and dataspace are kept. A new dataspace
                            // starts with Sum aggregation and no dimensions and is bound to the
                            // dataspace editor at once.
                            if (item.CutOffType == null)
                            {
                                item.CutOffType =
                                    DataDialogs.CreateDefaultValue(node, (int) Column.CutOffType,
                                        new TypedCutOffType()) as TypedCutOffType;
                            }
                            item.Order =
                                DataDialogs.CreateDefaultValue(node, (int) Column.Order, new TypedSortOrder()) as
                                    TypedSortOrder;

                            if (item.Dataspace == null)
                            {
                                item.Dataspace = new Dataspace();
                                item.Dataspace.AggregationFunction = AggregationFunction.Sum;
                                item.Dataspace.Dimensions = new GenericList<Dimension>();
                                this._dataspace.Dataspace = item.Dataspace;
                            }
                        }
                            break;
                        case SortBy.Custom:
                        {
                            if (item.CustomMDX == null)
                            {
                                item.CustomMDX = new TypedString();
                            }
                        }
                            break;
                    }
                    // Reloads the row so the column layout and combo selections match the new
                    // kind.
                    this.SetSortingCriteria(item);
                }
                    break;
                case SortingControl.Column.Order:
                {
                    // Order and data type edits are handed to DataDialogs.EditEnum together with
                    // the typed value of the criterion.
                    DataDialogs.EditEnum(this._dataManager.ApplicationConnection, node, (int) Column.Order, item.Order);
                }
                    break;
                case SortingControl.Column.DataType:
                {
                    DataDialogs.EditEnum(this._dataManager.ApplicationConnection, node, (int) Column.DataType, item.Type);
                }
                    break;
                case SortingControl.Column.CutOffType:
                {
                    DataDialogs.EditEnum(this._dataManager.ApplicationConnection, node, (int) Column.CutOffType,
                        item.CutOffType);
                    // Choosing no cut-off drops the cut-off value and restores a default order.
                    // Any other fixed or variable choice removes the order and ensures a cut-off
                    // value exists. Bottom cut-offs then get a descending order (for example,
                    // BottomCount sets DESC), while top cut-offs leave the order null.
                    if (item.CutOffType.Type == ValueType.Value && (CutOffType)item.CutOffType.Value == CutOffType.None)
                    {
                        item.CutOffValue = null;
                        item.Order =
                            DataDialogs.CreateDefaultValue(node, (int) Column.Order, new TypedSortOrder()) as
                                TypedSortOrder;
                        node.SetComboSelectedItem((int) Column.Order, new ComboItemEnum(string.Empty, item.Order.Value));

                        this.UpdateEditView(SortingControl.SortingEditMode.ValueNoCutOff);
                    }
                    else
                    {
                        item.Order = null;
                        if (item.CutOffValue == null)
                        {
                            item.CutOffValue = new TypedString();
                        }
                        node.SetColumnText((int) Column.CutOffValue, item.CutOffValue.Caption);
                        if (item.CutOffType == CutOffType.BottomCount || item.CutOffType == CutOffType.BottomPercent ||
                            item.CutOffType == CutOffType.BottomSum)
                        {
                            item.Order = new TypedSortOrder(SortOrder.DESC);
                        }
                        this.UpdateEditView(SortingControl.SortingEditMode.ValueWithCutOff);
                    }
                }
                    break;
                case SortingControl.Column.Property:
                {
                    // With variables allowed, entry 0 is the formula caption and opens the data
                    // dialog, and the other entries are shifted by one; for example, selection 2
                    // maps to property index 1. Without variables, the selection is the property
                    // index itself.
                    int selection = node.GetComboSelection((int) Column.Property);
                    if (this._dataManager.AllowVariables && selection == 0)
                    {
                        // After the dialog, a fixed value is shown by its resolved caption, which
                        // needs a ServerDataManager; a variable shows its caption as text.
                        DataDialogs.ShowDataDialog(this._dataManager.ApplicationConnection, item.MemberProperty.Value, false, false);
                        if (item.MemberProperty.Value.Type == ValueType.Value)
                        {
                            var dataManager = this._dataManager as ServerDataManager;
                            if (dataManager == null)
                            {
                                throw new InvalidOperationException();
                            }
                            string memberPropertyCaption =
                                dataManager.OlapHierarchy.GetMemberPropertyCaption(this._dataManager.DatabaseMemberProperties[(string)item.MemberProperty.Value].Caption);
                            node.SetComboSelectedItem((int) Column.Property, memberPropertyCaption);
                        }
                        else
                        {
                            node.SetColumnText((int) Column.Property, item.MemberProperty.Value.Caption);
                        }
                    }
                    else
                    {
                        if (this._dataManager.AllowVariables)
                        {
                            selection = selection - 1;
                        }
                        DatabaseMemberProperty memberProperty = this._dataManager.DatabaseMemberProperties[selection];
                        item.MemberProperty.Type = memberProperty.PropertyType;
                        item.MemberProperty.Value.Type = ValueType.Value;
                        item.MemberProperty.Value.Value = memberProperty.UniqueName;
                        item.MemberProperty.Value.Caption = memberProperty.Caption;
                    }
                }
                    break;
                case SortingControl.Column.CustomMdx:
                {
                    // The typed text becomes both the value and the caption of a fixed MDX
                    // expression.
                    string mdx = node.GetColumnText((int) Column.CustomMdx);
                    item.CustomMDX.Type = ValueType.Value;
                    item.CustomMDX.Value = mdx;
                    item.CustomMDX.Caption = mdx;
                }
                    break;
                case SortingControl.Column.CutOffValue:
                {
                    // The typed text is kept as the caption, while the value is stored through
                    // MakePersistentDouble, so the display keeps the user's own format.
                    string cutOffValue = node.GetColumnText((int) Column.CutOffValue);
                    item.CutOffValue.Type = ValueType.Value;
                    item.CutOffValue.Value = LocalizedValues.MakePersistentDouble(cutOffValue);
                    item.CutOffValue.Caption = cutOffValue;
                }
                    break;
            }

            ITreeNodeCollection oNodes = this._docSorting.GetSelection();

            SortingControl.ValidateSortingCriteria(oNodes[0] as ITreeNodeExt2);

            // Marks dirty except after switching to Custom while the MDX is still empty, so merely
            // picking the custom kind does not count as a change.
            if (columnID != (int) Column.SortingType ||
                item.SortBy != SortBy.Custom ||
                (item.CustomMDX != null &&
                !string.IsNullOrEmpty(item.CustomMDX.Caption)))
            {
                this._dataManager.Dirty = true;
            }

            if (oNodes.Count == 1)
            {
                oNodes[0].Text = this.GetSortingCaption(item);
            }
        }

        // Document events
        public void ButtonSubControlClick(ITreeNodeExt2 node, int columnID)
        {
            // Handles the button inside the CustomMdx and CutOffValue cells by opening the data
            // dialog on the matching typed value; only a confirmed dialog updates the column text.
            // Validation, the dirty flag and the node text then follow the same rules as in
            // NodeEdited.
            Criteria item = node.UserData as Criteria;

            if (item == null)
            {
                return;
            }

            switch ((SortingControl.Column) columnID)
            {
                case SortingControl.Column.CustomMdx:
                {
                    if (DataDialogs.ShowDataDialog(this._dataManager.ApplicationConnection, item.CustomMDX, true, false))
                    {
                        node.SetColumnText((int) Column.CustomMdx, item.CustomMDX.Caption);
                    }
                }
                    break;
                case SortingControl.Column.CutOffValue:
                {
                    if (DataDialogs.ShowDataDialog(this._dataManager.ApplicationConnection, item.CutOffValue, false, true))
                    {
                        node.SetColumnText((int) Column.CutOffValue, item.CutOffValue.Caption);
                    }
                }
                    break;
            }

            ITreeNodeCollection oNodes = this._docSorting.GetSelection();
            SortingControl.ValidateSortingCriteria(oNodes[0] as ITreeNodeExt2);

            if (columnID != (int) Column.SortingType ||
                item.SortBy != SortBy.Custom ||
                (item.CustomMDX != null &&
                !string.IsNullOrEmpty(item.CustomMDX.Caption)))
            {
                this._dataManager.Dirty = true;
            }

            if (oNodes.Count == 1)
            {
                oNodes[0].Text = this.GetSortingCaption(item);
            }
        }

        public void ColumnSized(int idColumn)
        {
            // Stores the current width of each visible edit column back into the layout row of the
            // current mode, as a percentage of the control width and at least 1, so later
            // UpdateEditView calls keep the user's sizing.
            int mode = (int) this.GetCurrentMode();
            foreach (IColumnNode column in this._viewEdit.Columns)
            {
                if (column.Visible)
                {
                    this._columnsLayout[mode, column.ID] = Math.Max(Percents.HowMuchPercentsIsXFromY(column.Width,
                        this.Width), 1);
                }
            }
        }

        #region IEventCallbackExt2 Members

        public IListBaseDocument Sender { set { } }

        /// <summary>
        /// Deletion is always allowed; NodeDeleted updates the model afterwards.
        /// </summary>
        public bool NodeDeleting(ITreeNodeExt2 node, ref bool recursive)
        {
            return true;
        }

        public void NodeMoved(ITreeNodeExt2 node)
        {
        }

        /// <summary>
        /// Moving nodes by dragging is refused, so order changes go only through Up and Down, which
        /// keep the model list aligned.
        /// </summary>
        public bool NodeMoving(ITreeNodeExt2 node, ITreeNodeExt2 target)
        {
            return false;
        }

        /// <summary>
        /// Drops are refused here and in DataDropping.
        /// </summary>
        public bool NodeDropping(ITreeNodeExt2 parent, IDataObject nodeData)
        {
            return false;
        }

        /// <summary>
        /// Allows adding without supplying item data or a parent; NodeAdded then fills in the new
        /// node.
        /// </summary>
        public bool NodeAdding(ITreeNodeExt2 sourceNode, out ITreeItemData itemData,
            out ITreeNodeExt2 parent)
        {
            itemData = null;
            parent = null;
            return true;
        }

        public bool NodeEditing(ITreeNodeExt2 node, int columnID)
        {
            return true;
        }

        public void NodeDropped(ITreeNodeExt2 node)
        {
        }

        public bool ValidateNodeChange(ITreeNodeExt2 node, int columnID, ref object newValue)
        {
            return true;
        }

        public bool DataDropping(ITreeNodeExt2 parent, IDataObject data)
        {
            return false;
        }

        public void ColumnSorted(int idColumn, QuaneRaControls.SortOrder sortOrder)
        {
        }

        /// <summary>
        /// Column sorting is refused, while column sizing is allowed, and finished sizes reach
        /// ColumnSized.
        /// </summary>
        public void ColumnSorting(int idColumn, out bool allowSort)
        {
            allowSort = false;
        }

        public void ColumnSizing(int idColumn, out bool allowSize)
        {
            allowSize = true;
        }

        public void NodeDragged(ITreeNodeCollection nodes)
        {
        }

        #endregion

        #region IEventCallback Members

        /// <summary>
        /// Selection changes are always allowed; SelectionChanged does the loading.
        /// </summary>
        public bool SelectionChanging(ITreeNode newNode)
        {
            return true;
        }

        public void BranchClosed(ITreeNode node)
        {
        }

        public void BranchClosing(ITreeNode node)
        {
        }

        public void NeedDynamicData(ITreeNode node, int startIndex, int count, QuaneRaControls.SortOrder sortOrder)
        {
        }

        public void BranchOpened(ITreeNode node)
        {
        }

        /// <summary>
        /// No tooltips are provided, and the dynamic data callbacks supply nothing.
        /// </summary>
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

        public IDataObject NodeDragging(ITreeNodeCollection nodes)
        {
            return null;
        }

        public void NodeCheckStateChanged(ITreeNode node)
        {
        }

        /// <summary>
        /// Copying and pasting nodes is not supported: no data is produced for a copy and pasted
        /// data is refused.
        /// </summary>
        public bool DataPasting(ITreeNodeExt2 node, IDataObject data)
        {
            return false;
        }

        public IDataObject NodeCopying(ITreeNodeExt2 node)
        {
            return null;
        }

        #endregion

		/// <summary>
		/// Sets or clears the error marker of a criteria node. Value sorting needs a cut-off value
		/// whenever a cut-off type other than None is set, and it needs a valid dataspace. Custom
		/// sorting needs non-empty MDX. Other kinds never get an error. Only the first error found
		/// is shown. A null node, or a node without a Criteria, throws.
		/// </summary>
		private static void ValidateSortingCriteria(ITreeNodeExt2 node)
		{
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

			Criteria nodeCriteria = node.UserData as Criteria;

            if (nodeCriteria == null)
            {
                throw new ArgumentException("Invalid user data of node.", "node");
            }

            var errorsList = new List<string>();
			if (nodeCriteria.SortBy == SortBy.Value)
            {
				if ((nodeCriteria.CutOffType != CutOffType.None) && (string.IsNullOrEmpty((string)nodeCriteria.CutOffValue)))
                {
					errorsList.Add(DesignerStrings.ERROR_EMPTY_VALUE);
				}

				if (!DataspaceControl.IsDataspaceValid(nodeCriteria.Dataspace))
				{
					errorsList.Add(DesignerStrings.DataspaceErrorEmptySelection);
				}
			}
			else if (nodeCriteria.SortBy == SortBy.Custom)
			{
				if (string.IsNullOrEmpty((string)nodeCriteria.CustomMDX))
                {
					errorsList.Add(DesignerStrings.ERROR_EMPTY_MDX);
				}
			}

			SortingControl.UpdateErrorProvider(node, errorsList.Count > 0 ? errorsList[0] : null);
		}

		/// <summary>
		/// Error slot 0 holds the node's only message; null or empty text removes it.
		/// </summary>
		private static void UpdateErrorProvider(ITreeNodeExt2 node, string errorText)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}

			if (string.IsNullOrEmpty(errorText))
			{
				node.RemoveError(0);
				return;
			}

			node.AddError(0, errorText);
		}

		/// <summary>
		/// Adds at most one to the shared counter, however many criteria nodes have errors.
		/// </summary>
		private void OnDataManagerGetErrorsCount(object sender, ErrorsCounterEventArgs e)
		{
			if (this._docSorting.HasErrors)
			{
				++e.Counter;
			}
		}
    }
}
