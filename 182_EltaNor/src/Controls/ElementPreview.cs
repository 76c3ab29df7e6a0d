/*
 * Implements a WinForms pane that previews the members of one data source (an OLAP list,
 * hierarchy, level, or cube with an MDX statement) in a member browser and lets the user pick,
 * check and search them. Setting any data source property detaches the previous source's refresh
 * events, subscribes to the new one and calls UpdateControls, which enables the pane and may
 * recalculate. For server lists the pane can enter a navigation mode in which toolbar buttons,
 * context menu items and keys edit the list model through a ServerListModelEditor. Searching can
 * swap the shown source for a temporary filtered list, keeping the replaced source in
 * _beforeSearchData so a discard can restore it. The auto-calculate toggle is persisted per user
 * in the registry, with a separate value for dialog use.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

using QuateTo.Controls;
using QuateTo.Tools;
using AlnoLix.ObjectModel;
using QuaneRaControls;
using QuaneRa.Executor;
using QuaneRa.Executor.ListObjectModel;
using Torvodex.Olap.ObjectModel;
using IHierarchyBase = Torvodex.Olap.ObjectModel.IHierarchyBase;
using EltaNor.Common;
using EltaNor.Common.Extenders;
using EltaNor.DatabaseObjectModel;
using EltaNor.ObjectModel;
using EltaNor.OlapObjectModel;
using EltaNor.Controls.Resources;
using ValueType = QuaneRa.Executor.ListObjectModel.ValueType;


namespace EltaNor.Controls
{
    /// <summary>
    /// Represents the element preview/pick pane.
    /// </summary>
    [ToolboxItem(true)]
    public class ElementPreview : UserControl
    {
        #region Private fields

        /// <summary>
        /// Pseudo column names for the member caption and unique name; the search bar always lists
        /// these two first, and AddSearchFilter maps them to caption and unique-name filters
        /// instead of a member-property filter.
        /// </summary>
        private const string _captionAttributeName = "MEMBER_CAPTION";
        private const string _uniqueNameAttributeName = "MEMBER_UNIQUE_NAME";

        /// <summary>
        /// Registry value names for the auto-calculate flag; the pane and the dialog keep separate
        /// values, chosen by the isDialog argument of the registry helpers.
        /// </summary>
        private const string AutoCalcValueName = "PrevAutoCalc";
        private const string AutoCalcInDialogValueName = "PrevAutoCalcInDialog";

        private IContainer components;
        private ToolStrip tsMain;
        private ToolStripButton tbAutoCalculate;
        private ToolStripButton tbCalculate;
        private ToolStripSeparator s1;
        private ToolStripButton tbEnableSearch;
        private ToolStripButton tbSelectAll;
        private ToolStripButton tbDeselectAll;
        private ToolStripSeparator s2;
        private MemberBrowser elementBrowser;
        private ToolStripButton tbMultipleSelection;
        private ToolStripButton tbCollapse;
        private ToolStripButton tbExpand;
        private ToolStripSplitButton tbSelectLevel;
        private ToolStripButton tbKeepElements;
        private ToolStripButton tbDrillDown;
        private ToolStripButton tbRootLevel;
        private ToolStripButton tbRoolUp;
        private ToolStripButton tbExpandAll;
        private ToolStripSeparator s4;
        private ToolStripButton tbListDesigner;
        private ToolStripSeparator s5;
        private ToolStripButton tbSupressEmptyElements;
        private ToolStripSeparator s3;
        private ToolStripSeparator s6;

        /// <summary>
        /// The pane shows one data source at a time; the List, Hierarchy, Level, Cube and
        /// MdxStatement setters each reset most of the other source fields.
        /// </summary>
        private IApplicationContext _appContext;
        private IApplicationConnection _appConnection;
        /// <summary>
        /// The shown list; its Refreshed and Updated events are hooked while it is set and unhooked
        /// by UnsubscribeFromDataEvents.
        /// </summary>
        private IList _list;
        private IHierarchyBase _hierarchy;
        private ILevel _level;
        private bool _recalculable;
        private bool _autoCalculate;
        private bool _showSearch;
        /// <summary>
        /// When true, Calculate activates a checked or first member after reloading, and the
        /// registry value for dialog use is read and written.
        /// </summary>
        private bool _dialogMode;
        /// <summary>
        /// True only while a server list with structure selection allowed is shown; set by
        /// ActivateNavigationMode and gates every navigation toolbar, menu and key action.
        /// </summary>
        private bool _navigationMode;
        private SearchBar _searchBar;
        private bool _selectionPartShown;
        private bool _multipleSelectionButtonVisible;
        /// <summary>
        /// Editor over the server list model used by all navigation commands; it is null whenever
        /// navigation mode is off.
        /// </summary>
        private ServerListModelEditor _serverListModelEditor;
        /// <summary>
        /// Unique names that stay read-only when the checked items are reapplied after toggling
        /// empty-element suppression.
        /// </summary>
        private List<string> _defaultReadOnlySelection;
        private bool _showLDButton;
        private ICube _cube;
        /// <summary>
        /// When non-empty, SetSelectElementMode is reapplied with this attribute after every search
        /// or suppression reload, because a reload resets the browser's columns.
        /// </summary>
        private string _attributeForselectElementMode;
        /// <summary>
        /// Context menu items for browser nodes, built on the first request and then reused with
        /// only visibility and enabled state updated.
        /// </summary>
        private System.Collections.ArrayList _navigationMenuContainer;
        private bool _allowEmptyElementsSupressing;
        /// <summary>
        /// Holds the hierarchy or list that was shown before a search put a temporary list into the
        /// browser; a non-null value keeps the search bar's discard button enabled and lets FindAll
        /// and Discard restore it.
        /// </summary>
        private object _beforeSearchData;
        /// <summary>
        /// Tracks whether navigation is temporarily suspended for searching; its events switch the
        /// navigation toolbar off and on.
        /// </summary>
        private readonly NavigationSearchMode _navigationSearchMode = new NavigationSearchMode();
        /// <summary>
        /// Together with _cube this forms the cube source; the pane counts as having a cube source
        /// only when both are set.
        /// </summary>
        private string _mdxStatement = string.Empty;

        #endregion

        #region Construction and destruction

        /// <summary>
        /// Designer components are created first, then the search bar in InitializeToolbars, which
        /// must exist before ShowSearchToolbar and the event hooks below use it. All toolbar parts
        /// start hidden or shown from the field defaults, so calculate, search and navigation
        /// buttons begin hidden until properties change them.
        /// </summary>
        public ElementPreview()
        {
            // VS designer support
            InitializeComponent();

            // Initialize internal components and properties.
            InitializeToolbars();
            // _recalculable is still false here, so the calculate buttons start hidden until
            // Recalculable is set.
            ShowCalculateToolbar(this._recalculable);
            ShowSelectionToolbar(this.elementBrowser.CheckboxSelectionMode);
            ShowSearchToolbar(this._showSearch, false);
            ShowNavigationToolbar(this._navigationMode);

            // The discard button stays disabled until a search replaces the source or the browser
            // enters filter mode.
            this._searchBar.EnableDiscardButton(false);

            // Hook search bar events
            this._searchBar.FindOperationRequested +=
                OnFindOperationRequested;
            // Typing text or choosing another column immediately reapplies the browser's item
            // filter through OnFilterPropertiesChanged.
            this._searchBar.FindTextChanged +=
                OnFilterPropertiesChanged;
            this._searchBar.SelectedColumnChanged +=
                OnFilterPropertiesChanged;

            // Hook ElementBrowser events
            this.elementBrowser.ActiveItemDoubleClick +=
      OnEventElementDoubleClick;

            // Hook navigation preview events
            this._navigationSearchMode.Activated +=
                OnNavigationSearchModeActivated;
            // Navigation search mode hides the navigation toolbar while active and expands the
            // model back to the found members when left.
            this._navigationSearchMode.Deactivated +=
                OnNavigationSearchModeDeactivated;

            // Apply the list designer button visibility
            ShowLDButton = _showLDButton;
        }

        /// <summary>
        /// Sets the context after the default constructor has run, so the auto-calculate flag is
        /// read from the registry while _dialogMode still holds its field default of false.
        /// </summary>
        public ElementPreview(IApplicationContext context)
            : this()
        {
            ApplicationContext = context;
        }

        /// <summary>
        /// Assigns the shared toolbar image list and picks an image for each button by index, and
        /// creates the search bar that the constructor then wires up.
        /// </summary>
        private void InitializeToolbars()
        {
            // Enter toolbar images
            ToolStripImageListAssigner.AssignImageListSingleton(tsMain);
            // Each ImageIndex refers to the shared image list assigned on the previous line.
            this.tbSupressEmptyElements.ImageIndex = 317;
            this.tbAutoCalculate.ImageIndex = 126;
            this.tbCalculate.ImageIndex = 281;
            this.tbSelectAll.ImageIndex = 423;
            this.tbDeselectAll.ImageIndex = 300;
            this.tbEnableSearch.ImageIndex = 38;
            this.tbMultipleSelection.ImageIndex = 202;
            // The search bar is owned here and disposed in Dispose; it is only attached to the
            // browser when search is shown.
            this._searchBar = new SearchBar();
            this._searchBar.StealFocusRequest += OnStealFocusRequest;

            // Navigation toolbar images
            this.tbSelectLevel.ImageIndex = 187;
            this.tbCollapse.ImageIndex = 378;
            this.tbExpand.ImageIndex = 398;
            this.tbKeepElements.ImageIndex = 12;
            this.tbDrillDown.ImageIndex = 321;
            this.tbRoolUp.ImageIndex = 287;
            this.tbExpandAll.ImageIndex = 308;
            this.tbRootLevel.ImageIndex = 462;
            this.tbListDesigner.ImageIndex = 188;
        }

        /// <summary>
        /// Builds the search column list: caption and unique name always come first, followed by
        /// the list's own columns with those two names filtered out so they do not appear twice.
        /// Without a list only the two fixed columns are offered.
        /// </summary>
        private void ReloadSearchCombo()
        {
            var columns = new List<SearchBar.ColumnInfo>{
        // Always fill caption and unique name attributes
        new SearchBar.ColumnInfo{
          Caption = MemberPropertiesTranslator.Instance.GetCaption(_captionAttributeName),
          UniqueName = _captionAttributeName},
        new SearchBar.ColumnInfo{
          Caption = MemberPropertiesTranslator.Instance.GetCaption(_uniqueNameAttributeName),
          UniqueName = _uniqueNameAttributeName}
      };

            // For a list with columns A and MEMBER_CAPTION, the combo ends up with caption, unique
            // name and A.
            if (_list != null)
                columns.AddRange(_list.Columns.Select(x => new SearchBar.ColumnInfo
                    {
                        Caption = MemberPropertiesTranslator.Instance.GetCaption(x.Value),
                        UniqueName = x.Value
                    }).Where(o => o.UniqueName != _uniqueNameAttributeName && o.UniqueName != _captionAttributeName));

            // Let search bar reload combo items
            _searchBar.SetColumns(columns);
        }

        /// <summary>
        /// Removes this pane's handlers from whichever data sources are currently set; every source
        /// setter calls it before replacing the source fields so no stale source can trigger a
        /// reload.
        /// </summary>
        private void UnsubscribeFromDataEvents()
        {
            if (_list != null)
            {
                _list.Refreshed -= OnEventListRefreshed;
                _list.Updated -= OnEventListUpdated;
            }
            if (_hierarchy != null)
                _hierarchy.Refreshed -= OnEventHierarchyRefreshed;
            if (_level != null)
                _level.Refreshed -= OnEventLevelRefreshed;
            if (_cube != null)
                _cube.Refreshed -= OnEventCubeRefreshed;
        }

        /// <summary>
        /// Releases the unmanaged resources used by the
        /// <see cref="T:System.Windows.Forms.UserControl"/>
        /// and its child controls and optionally releases the
        /// managed resources.
        /// </summary>
        /// <param name="disposing">
        /// true to release both managed and unmanaged
        /// resources; false to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Only managed cleanup happens here; the search bar is detached from the browser
            // before it is disposed so the browser never holds a disposed control.
            if (disposing)
            {
                SuspendLayout();

                if (this.components != null)
                {
                    this.components.Dispose();
                }

                // Unhook document events
                UnsubscribeFromDataEvents();

                // Dispose private controls
                if (this._searchBar != null)
                {
                    this.elementBrowser.AttachCustomControl(null);
                    this._searchBar.Dispose();
                    this._searchBar = null;
                }

                // The toolbar handlers wired in InitializeComponent are removed before the toolbar
                // is disposed and the field cleared, so the block runs at most once.
                if (this.tsMain != null)
                {
                    this.tbAutoCalculate.Click -= OnEventAutoCalculate;
                    this.tbCalculate.Click -= OnEventCalculate;
                    this.tbSupressEmptyElements.Click -= OnEventSupressEmptyElements;
                    this.tbMultipleSelection.Click -= OnEventMultipleSelectionModeChanged;
                    this.tbSelectAll.Click -= OnEventSelectAll;
                    this.tbDeselectAll.Click -= OnEventDeselectAll;
                    this.tbEnableSearch.Click -= OnEventShowSearch;

                    this.tbExpand.Click -= OnExpandClicked;
                    this.tbCollapse.Click -= OnCollapseClicked;
                    this.tbExpandAll.Click -= OnExpandAllClicked;
                    this.tbDrillDown.Click -= OnDrillDownClicked;
                    this.tbRoolUp.Click -= OnRollUpClicked;
                    this.tbKeepElements.Click -= OnKeepElementsClicked;
                    this.tbSelectLevel.DropDownOpening -= OnLevelsMenuOpening;
                    this.tbRootLevel.Click -= OnRootLevelClicked;

                    this.tbListDesigner.Click -= OnLDClicked;

                    this.tsMain.Dispose();
                    this.tsMain = null;
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(ElementPreview));
            this.tsMain = new ToolStrip();
            this.tbAutoCalculate = new ToolStripButton();
            this.tbCalculate = new ToolStripButton();
            this.s1 = new ToolStripSeparator();
            this.tbEnableSearch = new ToolStripButton();
            this.s2 = new ToolStripSeparator();
            this.tbRootLevel = new ToolStripButton();
            this.tbExpand = new ToolStripButton();
            this.tbCollapse = new ToolStripButton();
            this.tbExpandAll = new ToolStripButton();
            this.tbDrillDown = new ToolStripButton();
            this.tbRoolUp = new ToolStripButton();
            this.s3 = new ToolStripSeparator();
            this.tbKeepElements = new ToolStripButton();
            this.tbSupressEmptyElements = new ToolStripButton();
            this.s4 = new ToolStripSeparator();
            this.tbSelectLevel = new ToolStripSplitButton();
            this.s5 = new ToolStripSeparator();
            this.tbMultipleSelection = new ToolStripButton();
            this.tbSelectAll = new ToolStripButton();
            this.tbDeselectAll = new ToolStripButton();
            this.s6 = new ToolStripSeparator();
            this.tbListDesigner = new ToolStripButton();
            this.elementBrowser = new MemberBrowser();
            this.tsMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // tsMain
            // 
            this.tsMain.GripStyle = ToolStripGripStyle.Hidden;
            this.tsMain.Items.AddRange(new ToolStripItem[] {
            this.tbAutoCalculate,
            this.tbCalculate,
            this.s1,
            this.tbEnableSearch,
            this.s2,
            this.tbRootLevel,
            this.tbExpand,
            this.tbCollapse,
            this.tbExpandAll,
            this.tbDrillDown,
            this.tbRoolUp,
            this.s3,
            this.tbKeepElements,
            this.tbSupressEmptyElements,
            this.s4,
            this.tbSelectLevel,
            this.s5,
            this.tbMultipleSelection,
            this.tbSelectAll,
            this.tbDeselectAll,
            this.s6,
            this.tbListDesigner});
            resources.ApplyResources(this.tsMain, "tsMain");
            this.tsMain.Name = "tsMain";
            // 
            // tbAutoCalculate
            // 
            this.tbAutoCalculate.CheckOnClick = true;
            this.tbAutoCalculate.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tbAutoCalculate, "tbAutoCalculate");
            this.tbAutoCalculate.Name = "tbAutoCalculate";
            this.tbAutoCalculate.Click += OnEventAutoCalculate;
            // 
            // tbCalculate
            // 
            this.tbCalculate.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tbCalculate, "tbCalculate");
            this.tbCalculate.Name = "tbCalculate";
            this.tbCalculate.Click += OnEventCalculate;
            // 
            // s1
            // 
            this.s1.Name = "s1";
            resources.ApplyResources(this.s1, "s1");
            // 
            // tbEnableSearch
            // 
            this.tbEnableSearch.CheckOnClick = true;
            this.tbEnableSearch.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tbEnableSearch, "tbEnableSearch");
            this.tbEnableSearch.Name = "tbEnableSearch";
            this.tbEnableSearch.Click += OnEventShowSearch;
            // 
            // s2
            // 
            this.s2.Name = "s2";
            resources.ApplyResources(this.s2, "s2");
            // 
            // tbRootLevel
            // 
            this.tbRootLevel.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tbRootLevel, "tbRootLevel");
            this.tbRootLevel.Name = "tbRootLevel";
            this.tbRootLevel.Click += new System.EventHandler(this.OnRootLevelClicked);
            // 
            // tbExpand
            // 
            this.tbExpand.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tbExpand, "tbExpand");
            this.tbExpand.Name = "tbExpand";
            this.tbExpand.Click += new System.EventHandler(this.OnExpandClicked);
            // 
            // tbCollapse
            // 
            this.tbCollapse.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tbCollapse, "tbCollapse");
            this.tbCollapse.Name = "tbCollapse";
            this.tbCollapse.Click += new System.EventHandler(this.OnCollapseClicked);
            // 
            // tbExpandAll
            // 
            this.tbExpandAll.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tbExpandAll, "tbExpandAll");
            this.tbExpandAll.Name = "tbExpandAll";
            this.tbExpandAll.Click += new System.EventHandler(this.OnExpandAllClicked);
            // 
            // tbDrillDown
            // 
            this.tbDrillDown.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tbDrillDown, "tbDrillDown");
            this.tbDrillDown.Name = "tbDrillDown";
            this.tbDrillDown.Click += new System.EventHandler(this.OnDrillDownClicked);
            // 
            // tbRoolUp
            // 
            this.tbRoolUp.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tbRoolUp, "tbRoolUp");
            this.tbRoolUp.Name = "tbRoolUp";
            this.tbRoolUp.Click += new System.EventHandler(this.OnRollUpClicked);
            // 
            // s3
            // 
            this.s3.Name = "s3";
            resources.ApplyResources(this.s3, "s3");
            // 
            // tbKeepElements
            // 
            this.tbKeepElements.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tbKeepElements, "tbKeepElements");
            this.tbKeepElements.Name = "tbKeepElements";
            this.tbKeepElements.Click += new System.EventHandler(this.OnKeepElementsClicked);
            // 
            // tbSupressEmptyElements
            // 
            this.tbSupressEmptyElements.CheckOnClick = true;
            this.tbSupressEmptyElements.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tbSupressEmptyElements, "tbSupressEmptyElements");
            this.tbSupressEmptyElements.Name = "tbSupressEmptyElements";
            this.tbSupressEmptyElements.Click += OnEventSupressEmptyElements;
            // 
            // s4
            // 
            this.s4.Name = "s4";
            resources.ApplyResources(this.s4, "s4");
            // 
            // tbSelectLevel
            // 
            this.tbSelectLevel.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tbSelectLevel, "tbSelectLevel");
            this.tbSelectLevel.Name = "tbSelectLevel";
            this.tbSelectLevel.DropDownOpening += this.OnLevelsMenuOpening;
            // 
            // s5
            // 
            this.s5.Name = "s5";
            resources.ApplyResources(this.s5, "s5");
            // 
            // tbMultipleSelection
            // 
            this.tbMultipleSelection.CheckOnClick = true;
            this.tbMultipleSelection.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tbMultipleSelection, "tbMultipleSelection");
            this.tbMultipleSelection.Name = "tbMultipleSelection";
            this.tbMultipleSelection.Click += new System.EventHandler(this.OnEventMultipleSelectionModeChanged);
            // 
            // tbSelectAll
            // 
            this.tbSelectAll.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tbSelectAll, "tbSelectAll");
            this.tbSelectAll.Name = "tbSelectAll";
            this.tbSelectAll.Click += new System.EventHandler(this.OnEventSelectAll);
            // 
            // tbDeselectAll
            // 
            this.tbDeselectAll.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tbDeselectAll, "tbDeselectAll");
            this.tbDeselectAll.Name = "tbDeselectAll";
            this.tbDeselectAll.Click += new System.EventHandler(this.OnEventDeselectAll);
            // 
            // s6
            // 
            this.s6.Name = "s6";
            resources.ApplyResources(this.s6, "s6");
            // 
            // tbListDesigner
            // 
            this.tbListDesigner.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tbListDesigner, "tbListDesigner");
            this.tbListDesigner.Name = "tbListDesigner";
            this.tbListDesigner.Click += this.OnLDClicked;
            // 
            // elementBrowser
            // 
            this.elementBrowser.ActiveMembers = new string[0];
            this.elementBrowser.ApplicationContext = null;
            this.elementBrowser.BackColor = SystemColors.Window;
            this.elementBrowser.CheckboxSelectionMode = false;
            this.elementBrowser.Cube = null;
            this.elementBrowser.CurrentOwner = MemberBrowserBase.TypesOfView.ElementPreviewPane;
            this.elementBrowser.CustomNodesPosition = CustomNodesPosition.End;
            this.elementBrowser.CustomNodesSupport = null;
            resources.ApplyResources(this.elementBrowser, "elementBrowser");
            this.elementBrowser.Hierarchy = null;
            this.elementBrowser.ItemFilter = null;
            this.elementBrowser.Level = null;
            this.elementBrowser.List = null;
            this.elementBrowser.MdxStatement = "";
            this.elementBrowser.Name = "elementBrowser";
            this.elementBrowser.SelectionMode = SelectionMode.MultiExtended;
            this.elementBrowser.UseDefaultContextMenu = false;
            this.elementBrowser.SuspendReload = false;
            this.elementBrowser.NodeContextMenuRequested += new EventHandler<NodeContextMenuRequestedEventArgs>(this.OnNodeContextMenuRequested);
            this.elementBrowser.NodeContextMenuItemClicked += new EventHandler<NodeContextMenuItemClickedEventArgs>(this.OnNodeContextMenuItemClicked);
            this.elementBrowser.NodeCopying += new EventHandler<ListControlCopyEventArgs>(this.OnElementBrowserNodeCopying);
            this.elementBrowser.ActiveItemChanged += new System.EventHandler(this.OnSelectionChanged);
            this.elementBrowser.FilterModeChanged += new System.EventHandler(this.OnEventElementBrowserFilterModeChanged);
            this.elementBrowser.NodeExpanding += new EventHandler<MemberBrowserCancelEventArgs>(this.OnNodeExpanding);
            this.elementBrowser.NodeCollapsing += new EventHandler<MemberBrowserCancelEventArgs>(this.OnNodeCollapsing);
            // 
            // ElementPreview
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.elementBrowser);
            this.Controls.Add(this.tsMain);
            this.Name = "ElementPreview";
            this.VisibleChanged += new System.EventHandler(this.OnVisibleChanged);
            this.tsMain.ResumeLayout(false);
            this.tsMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised by Calculate just before the browser reloads, and only when the pane is not
        /// skipped for being hidden outside dialog mode.
        /// </summary>
        public event EventHandler Calculating;
        /// <summary>
        /// Raised when the browser reports a double click on an item and an active member exists.
        /// </summary>
        public event EventHandler ElementDoubleClick;

        #endregion

        #region Public properties

        [Browsable(false)]
        public IApplicationContext ApplicationContext
        {
            get { return _appContext; }
            // Passes the context to the browser and, when non-null, loads the auto-calculate flag
            // from the registry, which may trigger an immediate Calculate. DialogMode must be set
            // before this property for the dialog-specific value to be read.
            set
            {
                _appContext = value;
                elementBrowser.ApplicationContext = _appContext;
                if (_appContext != null)
                {
                    // Load autocalc status from registry.
                    AutoCalculate = GetRegistryAutoCalcStatus(_appContext.ApplicationInfo, this._dialogMode);
                }
            }
        }

        [Browsable(false)]
        public IApplicationConnection ApplicationConnection
        {
            get { return _appConnection; }
            set { _appConnection = value; }
        }

        [Browsable(false)]
        public IList List
        {
            get { return _list; }
            // Unhooks the old source and resets hierarchy, level, cube, MDX text and pre-search
            // data before taking the new list. Picked member attributes are left as they are. If
            // navigation mode was on, it is re-evaluated for the new list; then UpdateControls
            // enables or disables the pane.
            set
            {
                UnsubscribeFromDataEvents();
                _hierarchy = null;
                _level = null;
                _beforeSearchData = null;
                _cube = null;
                _mdxStatement = "";

                _list = value;

                elementBrowser.List = _list;
                if (_list != null)
                {
                    // Hook data events
                    _list.Refreshed += OnEventListRefreshed;
                    _list.Updated += OnEventListUpdated;
                }

                if (_navigationMode)
                    ActivateNavigationMode();

                UpdateControls();
            }
        }

        [Browsable(false)]
        public IHierarchyBase Hierarchy
        {
            get { return _hierarchy; }
            // Clears the list, level, cube and MDX text and drops any picked member attributes so
            // the whole attribute set of the new hierarchy is shown, then hooks its Refreshed
            // event.
            set
            {
                UnsubscribeFromDataEvents();
                _list = null;
                _level = null;
                _cube = null;
                _mdxStatement = "";

                _hierarchy = value;
                _beforeSearchData = null;

                if (this.elementBrowser.Document.HasPickedMemberAttributes)
                    this.elementBrowser.Document.PickedMemberAttributes.Clear();
                elementBrowser.Hierarchy = _hierarchy;
                if (_hierarchy != null)
                    _hierarchy.Refreshed += OnEventHierarchyRefreshed;

                UpdateControls();
            }
        }

        [Browsable(false)]
        public ILevel Level
        {
            get { return _level; }
            // Same reset pattern as Hierarchy, but for a level: list, hierarchy, cube and MDX text
            // are cleared and picked attributes dropped before the browser receives the level.
            set
            {
                UnsubscribeFromDataEvents();
                _list = null;
                _hierarchy = null;
                _cube = null;
                _mdxStatement = "";

                _level = value;
                _beforeSearchData = null;
                if (this.elementBrowser.Document.HasPickedMemberAttributes)
                    this.elementBrowser.Document.PickedMemberAttributes.Clear();
                elementBrowser.Level = _level;
                if (_level != null)
                    _level.Refreshed += OnEventLevelRefreshed;

                UpdateControls();
            }
        }

        /// <summary>
        /// Live view of the browser document's picked attribute names, filled by
        /// SetHierarchyAndElementAttributes.
        /// </summary>
        public IEnumerable<string> PickedElementAttributes
        {
            get { return this.elementBrowser.Document.PickedMemberAttributes; }
        }

        public ICube Cube
        {
            get { return _cube; }
            // Clears list, hierarchy, level and pre-search data but keeps _mdxStatement, so the
            // pane becomes enabled only once a non-empty MdxStatement is also set; the two setters
            // may be called in either order.
            set
            {
                UnsubscribeFromDataEvents();
                _hierarchy = null;
                _level = null;
                _beforeSearchData = null;
                _list = null;

                _cube = value;

                elementBrowser.Cube = _cube;
                if (_cube != null)
                {
                    _cube.Refreshed += OnEventCubeRefreshed;
                }

                UpdateControls();
            }
        }

        public string MdxStatement
        {
            get { return _mdxStatement; }
            // Clears list, hierarchy, level and pre-search data but keeps _cube, pairing the
            // statement with the current cube for UpdateControls; no refresh event is hooked for
            // the statement itself.
            set
            {
                UnsubscribeFromDataEvents();
                _hierarchy = null;
                _level = null;
                _beforeSearchData = null;
                _list = null;

                _mdxStatement = value;

                elementBrowser.MdxStatement = _mdxStatement;

                UpdateControls();
            }
        }

        [Browsable(false)]
        public IEnumerable<string> HiddenColumns
        {
            get { return elementBrowser.HiddenColumns; }
            set { elementBrowser.HiddenColumns = value; }
        }

        /// <summary>
        /// Enables visibility of main control's toolbar where
        /// all auxiliary toolbars are located (also if they are enabled).
        /// Here also visibility of the calculation button can be switched
        /// on or off explicitly.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(true)]
        public bool AllowToolbar
        {
            get { return tsMain.Visible; }
            // Hiding the toolbar would leave no way to open search, so the search bar is then
            // forced on permanently and its toggle button hidden.
            set
            {
                tsMain.Visible = value;
                if (!value)
                {
                    this._showSearch = true;
                    ShowSearchToolbar(true, true);
                }
            }
        }

        [Browsable(true)]
        [DefaultValue(false)]
        public bool AllowEmptyElementsSupressing
        {
            get { return _allowEmptyElementsSupressing; }
            // Only toggles visibility of the suppress button; OnNavigationSearchModeDeactivated
            // restores it from this value after navigation search hides it.
            set
            {
                _allowEmptyElementsSupressing = value;
                tbSupressEmptyElements.Visible = _allowEmptyElementsSupressing;
            }
        }

        /// <summary>
        /// Gets or sets recalculability.
        /// If true, calculation controls will be shown and
        /// the control may be recalculated afterwards (on the user's command).
        /// </summary>
        [Browsable(true)]
        [DefaultValue(true)]
        public bool Recalculable
        {
            get { return _recalculable; }
            set
            {
                _recalculable = value;
                ShowCalculateToolbar(_recalculable);
            }
        }

        /// <summary>
        /// Gets or sets autocalc status.
        /// Recalculates automatically if autocalc is enabled and sets new value.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(false)]
        public bool AutoCalculate
        {
            get { return this._autoCalculate; }
            // The toolbar check box is only synced while the toolbar is enabled; UpdateControls
            // syncs it again when a source arrives. Setting true recalculates at once.
            set
            {
                _autoCalculate = value;
                if (tsMain.Enabled)
                    this.tbAutoCalculate.Checked = _autoCalculate;
                if (_autoCalculate)
                    Calculate();
            }
        }

        /// <summary>
        /// Returns true if auto calculation feature is active.
        /// This feature may be switched on or off directly from the
        /// control's toolbar.
        /// </summary>
        public bool AutoCalculateIsActive
        {
            // Requires both the stored flag and the checked toolbar button, so it is false while
            // UpdateControls has cleared the button for a pane without a source.
            get { return this._autoCalculate && this.tbAutoCalculate.Checked; }
        }

        [Browsable(true)]
        [DefaultValue(SelectionMode.MultiExtended)]
        public SelectionMode SelectionMode
        {
            get { return this.elementBrowser.SelectionMode; }
            set { this.elementBrowser.SelectionMode = value; }
        }

        [Browsable(true)]
        [DefaultValue(SelectionMode.None)]
        public SelectionMode PickElementsSelectionMode
        {
            get
            {
                return this.elementBrowser.Document.CheckboxSelectionMode;
            }
            // None hides the browser check boxes and the selection toolbar. Any other mode shows
            // them and forces the search bar on with its toggle button hidden; with None, search
            // stays only if the user enabled it.
            set
            {
                // Set document selection mode per checkbox selection mode
                this.elementBrowser.Document.CheckboxSelectionMode = value;

                // Set control selection mode per checkbox selection mode
                bool show = value != SelectionMode.None;
                this.elementBrowser.CheckboxSelectionMode = show;
                ShowSelectionToolbar(show);
                ShowSearchToolbar(show || this._showSearch, show);
            }
        }

        [Browsable(true)]
        [DefaultValue(false)]
        public bool MultipleSelectionEnabled
        {
            get { return _multipleSelectionButtonVisible; }
            // Re-applies the selection toolbar with its current shown state so the
            // multiple-selection button appears or disappears immediately.
            set
            {
                _multipleSelectionButtonVisible = value;
                this.ShowSelectionToolbar(_selectionPartShown);
            }
        }

        [Browsable(true)]
        [DefaultValue(false)]
        public bool MultipleSelection
        {
            get
            {
                return tbMultipleSelection.Checked;
            }
            // Checking the button switches pick mode to MultiSimple and unchecking to One, which
            // also refreshes the select-all buttons.
            set
            {
                tbMultipleSelection.Checked = value;
                this.UpdateSelectionMode();
                this.UpdateSelectionButtons();
            }
        }

        /// <summary>
        /// Gets or sets dialog mode.
        /// If true, preview is assumed to be run
        /// in the filter dialog (member selection) context.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(true)]
        public bool DialogMode
        {
            get { return this._dialogMode; }
            set { this._dialogMode = value; }
        }

        [DefaultValue(false)]
        public bool ShowLDButton
        {
            get { return _showLDButton; }
            set
            {
                _showLDButton = value;
                tbListDesigner.Visible = _showLDButton;
                UpdateToolbarSplitters();
            }
        }

        /// <summary>
        /// Returns the browser's active member as a value with its unique name and caption, or null
        /// when nothing is active.
        /// </summary>
        public TypedString SelectedElement
        {
            get
            {
                MemberBrowserDocumentBase.Member m = elementBrowser.ActiveMember;
                if (m == null)
                    return null;

                TypedString ts = new TypedString();
                ts.Type = ValueType.Value;
                ts.Value = m.UniqueName;
                ts.Caption = m.Name;
                return ts;
            }
        }

        public enum SelectionType
        {
            Selected,
            Checked
        }

        /// <summary>
        /// Returns unique names only, without captions, from either the really selected or the
        /// really checked members; any value outside the two enum members throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public IList<TypedString> GetRealSelection(SelectionType selectionType)
        {
            List<string> real;

            switch (selectionType)
            {
                case SelectionType.Selected:
                    real = elementBrowser.GetReallySelectedMembers();
                    break;
                case SelectionType.Checked:
                    real = elementBrowser.GetReallyCheckedMembers();
                    break;
                default:
                    throw new ArgumentOutOfRangeException("selectionType");
            }
            // Each unique name becomes a TypedString of type Value in the browser's order.
            var list = new List<TypedString>();
            foreach (string uniqueName in real)
            {
                var ts = new TypedString
                {
                    Type = ValueType.Value,
                    Value = uniqueName
                };
                list.Add(ts);
            }
            return list;
        }

        public IList<TypedString> SelectedElements
        {
            // Starts with the selected members, including captions, then appends lazily checked
            // members that are not yet present. The duplicate test compares unique names
            // case-sensitively, and entries from lazy checks carry no caption.
            get
            {
                var list = new List<TypedString>();
                List<MemberBrowserDocumentBase.Member> Selected = this.elementBrowser.SelectedMembers;
                foreach (MemberBrowserDocumentBase.Member member in Selected)
                {
                    TypedString ts = new TypedString();
                    ts.Type = ValueType.Value;
                    ts.Value = member.UniqueName;
                    ts.Caption = member.Name;
                    list.Add(ts);
                }

                MemberBrowserDocumentBase.ItemsToCheck checkedMembers = this.elementBrowser.GetLazilyCheckedMembers();
                if (checkedMembers != null)
                {
                    foreach (MemberBrowserDocumentBase.ItemToCheck member in checkedMembers)
                    {
                        // Check if it is in Selected list
                        bool present = false;
                        foreach (TypedString alreadyIn in list)
                        {
                            // For selected A and lazily checked A and B, only B is appended, so
                            // the result is A, B.
                            if (string.Compare(alreadyIn.Value, member.UniqueName, false) == 0)
                            {
                                present = true;
                                break;
                            }
                        }
                        if (present == false)
                        {
                            TypedString ts = new TypedString();
                            ts.Type = ValueType.Value;
                            ts.Value = member.UniqueName;
                            list.Add(ts);
                        }
                    }
                }
                return list;
            }
        }

        public string ActiveElement
        {
            get
            {
                MemberData memberData = elementBrowser.GetActiveMember();
                if (memberData != null)
                    return memberData.UniqueName;
                return null;
            }
        }

        public string FirstElement
        {
            get
            {
                MemberData memberData = elementBrowser.GetFirstMember();
                if (memberData != null)
                    return memberData.UniqueName;
                return null;
            }
        }

        /// <summary>
        /// Yields by priority, and because it is an iterator the browser is queried only when the
        /// result is enumerated: really checked members first; else, with multiple selection on,
        /// really selected members; else the active member, the first member, or for an OLAP list
        /// the hierarchy's default member. It yields nothing when none of these exist.
        /// </summary>
        public IEnumerable<string> GetSelection()
        {
            // Start with real selection
            List<string> real =
                elementBrowser.GetCheckedMembers(true);

            if (real != null && real.Count > 0)
            {
                foreach (string rv in real)
                {
                    yield return rv;
                }
                yield break;
            }

            // If there isn't any real selection then use lists with inner query
            List<string> Selected = elementBrowser.GetReallySelectedMembers();
            // Selected members count only when the multiple-selection button is both allowed and
            // checked; otherwise a single fallback member is used.
            if (MultipleSelectionEnabled && MultipleSelection)
            {
                if (Selected != null && Selected.Count > 0)
                {
                    foreach (string uniqueName in Selected)
                    {
                        yield return uniqueName;
                    }
                    yield break;
                }
            }

            if (elementBrowser.GetActiveMember() != null)
            {
                yield return elementBrowser.GetActiveMember().UniqueName;
            }
            else if (elementBrowser.GetFirstMember() != null)
            {
                yield return elementBrowser.GetFirstMember().UniqueName;
            }
            // If there isn't any active element then use default element attribute
            else if (_list != null && (_list.Type & ListType.Olap) == ListType.Olap)
            {
                IOlapList list = _list as IOlapList;
                // The default member is only used when the hierarchy reports a non-empty unique
                // name for it.
                if (list != null && list.Hierarchy != null &&
                    !string.IsNullOrEmpty(list.Hierarchy.DefaultMemberUniqueName))
                {
                    yield return list.Hierarchy.DefaultMemberUniqueName;
                }
            }
        }

        [Browsable(false)]
        [DefaultValue(false)]
        public bool SuspendReload
        {
            get { return elementBrowser.SuspendReload; }
            set { elementBrowser.SuspendReload = value; }
        }

        [Browsable(false)]
        public bool LastCalculationSucceeded
        {
            get { return elementBrowser.LastCalculationSucceeded; }
        }

        public bool SelectFirstCheckedElement
        {
            get { return elementBrowser.SelectFirstCheckedElement; }
            set { elementBrowser.SelectFirstCheckedElement = value; }
        }

        #endregion

        #region Registry settings

        /// <summary>
        /// Returns the per-application registry folder: for Excel it is built from the
        /// application's registry root and short version, for OLAP Studio it is a fixed path under
        /// the current user, and any other application type gets null, which makes every caller
        /// skip registry access.
        /// </summary>
        private static string GetRegistryBasePath(IApplicationInfo appInfo)
        {
            switch (appInfo.Type)
            {
                case ApplicationType.Excel:
                    return appInfo.RegistryRoot + appInfo.ShortVersion + "\\axlc\\General";
                case ApplicationType.OlapStudio:
                    return "Software\\TORVODEX AG\\OlapStudio\\Settings";
            }
            return null;
        }

        /// <summary>
        /// Writes the flag as a DWORD, so true is stored as 1, matching the comparison in
        /// GetRegistryAutoCalcStatus. A denied registry write is ignored and leaves the setting
        /// unsaved.
        /// </summary>
        protected static void SetRegistryAutoCalcButtonStatus(IApplicationInfo appInfo, bool registryValue, bool isDialog)
        {
            string basePath = GetRegistryBasePath(appInfo);
            if (basePath == null)
                return;

            try
            {
                RegistryKey key = Registry.CurrentUser.CreateSubKey(basePath);
                if (key != null)
                {
                    key.SetValue(isDialog ? AutoCalcInDialogValueName : AutoCalcValueName, registryValue, RegistryValueKind.DWord);
                    key.Close();
                }
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        /// <summary>
        /// Opens the key with CreateSubKey, so the folder is created when missing. Returns true
        /// only when the stored value equals the integer 1; a missing value, null path or denied
        /// access gives false.
        /// </summary>
        protected static bool GetRegistryAutoCalcStatus(IApplicationInfo appInfo, bool isDialog)
        {
            string basePath = GetRegistryBasePath(appInfo);
            if (basePath == null)
                return false;

            object value = null;
            try
            {
                RegistryKey key = Registry.CurrentUser.CreateSubKey(basePath);
                if (key != null)
                {
                    value = key.GetValue(isDialog ? AutoCalcInDialogValueName : AutoCalcValueName);
                    key.Close();
                }
            }
            catch (UnauthorizedAccessException)
            {
                value = null;
            }

            // A DWORD value comes back as an int, so only a stored 1 counts as enabled; 0 or any
            // other number is false.
            return value != null && value.Equals(1);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Passes elements preview' construction and destruction
        /// modes down to <see cref="ElementPreview"/>.
        /// </summary>
        /// <param name="discardChanges">
        ///		if true, visually discards elements selection
        ///		changes made upon elements preview' construction
        ///		and restore selection made before preview' construction
        ///		automatically upon elements preview' destruction.
        /// </param>
        public void SetElementBrowserDeleting(bool discardChanges)
        {
            this.elementBrowser.DiscardChanges = discardChanges;
        }

        /// <summary>
        /// Sets the hierarchy data source and the special element attributes to preview.
        /// </summary>
        /// <param name="hierarchy">The attribute hierarchy.</param>
        /// <param name="elementAttributes">
        /// The element attributes names array.
        /// If NULL, all element attributes are used.
        /// If empty array, all element attributes are used.
        /// </param>
        public void SetHierarchyAndElementAttributes(IHierarchyBase hierarchy, IEnumerable<string> elementAttributes)
        {
            // Unlike the Hierarchy setter, this leaves _level, _cube, _mdxStatement and
            // _beforeSearchData untouched and only replaces list and hierarchy.
            UnsubscribeFromDataEvents();

            this._list = null;
            this._hierarchy = hierarchy;
            if (_hierarchy != null)
                _hierarchy.Refreshed += OnEventHierarchyRefreshed;

            // Set element attributes to the view
            if (elementAttributes != null)
            {
                // The current picked attributes are replaced by the given names; an empty sequence
                // just clears them.
                if (this.elementBrowser.Document.PickedMemberAttributes.Count > 0)
                    this.elementBrowser.Document.PickedMemberAttributes.Clear();
                foreach (string attr in elementAttributes)
                    this.elementBrowser.Document.PickedMemberAttributes.Add(attr);
            }
            else if (this.elementBrowser.Document.HasPickedMemberAttributes)
                this.elementBrowser.Document.PickedMemberAttributes.Clear();

            elementBrowser.Hierarchy = _hierarchy;

            UpdateControls();
        }

        /// <summary>
        /// Reloads the search columns, then enables the toolbar and browser only when some source
        /// is present. A cube needs a non-empty MDX statement too. Without a source the toggle
        /// buttons are unchecked; with one they show the stored flags and auto-calculate triggers
        /// Calculate.
        /// </summary>
        private void UpdateControls()
        {
            ReloadSearchCombo();
            // For example, a cube with an empty statement and no list, hierarchy or level leaves
            // the pane disabled.
            if (_list == null &&
                _hierarchy == null &&
                _level == null &&
                (_cube == null || string.IsNullOrEmpty(_mdxStatement)))
            {

                tbAutoCalculate.Checked = false;
                tbEnableSearch.Checked = false;
                tsMain.Enabled = false;
                elementBrowser.Enabled = false;
            }
            else
            {
                tsMain.Enabled = true;
                tbAutoCalculate.Checked = this._autoCalculate;
                tbEnableSearch.Checked = this._showSearch;
                elementBrowser.Enabled = true;

                if (_autoCalculate)
                    Calculate();
            }
        }

        private void ShowCalculateToolbar(bool show)
        {
            tbAutoCalculate.Visible = show;
            tbCalculate.Visible = show;
            UpdateToolbarSplitters();

        }

        private void ShowNavigationToolbar(bool show)
        {
            tbCollapse.Visible = show;
            tbExpand.Visible = show;
            tbSelectLevel.Visible = show;
            tbKeepElements.Visible = show;
            tbDrillDown.Visible = show;
            tbRootLevel.Visible = show;
            tbRoolUp.Visible = show;
            tbExpandAll.Visible = show;
            UpdateToolbarSplitters();
        }

        /// <summary>
        /// Remembers the shown state so MultipleSelectionEnabled can re-apply it later; the
        /// multiple-selection button needs both this flag and the enabled option.
        /// </summary>
        private void ShowSelectionToolbar(bool show)
        {
            tbDeselectAll.Visible = show;
            tbSelectAll.Visible = show;
            tbMultipleSelection.Visible = show && this._multipleSelectionButtonVisible;
            s2.Visible = show;
            this._selectionPartShown = show;
            if (show) this.UpdateSelectionButtons();
            UpdateToolbarSplitters();
        }

        /// <summary>
        /// Select all and deselect all make sense only for multi-selection check box modes; One and
        /// None disable them.
        /// </summary>
        private void UpdateSelectionButtons()
        {
            var selectionPossible =
              this.elementBrowser.Document.CheckboxSelectionMode == SelectionMode.MultiExtended ||
              this.elementBrowser.Document.CheckboxSelectionMode == SelectionMode.MultiSimple;
            tbSelectAll.Enabled = selectionPossible;
            tbDeselectAll.Enabled = selectionPossible;
        }

        /// <summary>
        /// When always is true the toggle button is hidden because search cannot be turned off;
        /// showing the bar also moves keyboard focus into its text box.
        /// </summary>
        private void ShowSearchToolbar(bool show, bool always)
        {
            tbEnableSearch.Visible = !always;
            this.elementBrowser.AttachCustomControl(show ? _searchBar : null);
            if (show) this._searchBar.FocusFindTextControl();
            UpdateToolbarSplitters();
        }

        /// <summary>
        /// First makes every separator visible, then hides each separator whose previous visible
        /// item is missing or is itself a separator, and finally hides a trailing one. Every
        /// visibility change on the toolbar calls this to keep the separators consistent.
        /// </summary>
        private void UpdateToolbarSplitters()
        {
            // All separators are visible at this point
            foreach (ToolStripItem item in this.tsMain.Items)
                if (item is ToolStripSeparator) item.Visible = true;

            // Filter out separators without between items in the toolbar
            ToolStripItem lastVisibleItem = null;
            foreach (ToolStripItem item in this.tsMain.Items)
            {
                var separator = item as ToolStripSeparator;
                if (separator != null)
                {
                    // If the calculate buttons are hidden, s1 is the first visible item and gets
                    // hidden; if the navigation block between s2 and s3 is hidden, s3 directly
                    // follows s2 and is hidden.
                    if (lastVisibleItem == null || lastVisibleItem is ToolStripSeparator)
                        item.Visible = false;
                }
                if (item.Visible) lastVisibleItem = item;
            }

            // Remove toolbar separator at the end of toolbar
            if (lastVisibleItem is ToolStripSeparator)
                lastVisibleItem.Visible = false;
        }

        /// <summary>
        /// Column layouts are stored under the application's registry folder plus a fixed subpath
        /// and the given key; nothing happens when the path or the key is empty.
        /// </summary>
        public void ActivateColumnsRegistrySettings(string keyName)
        {
            var basePath = GetRegistryBasePath(_appContext.ApplicationInfo);
            if (!string.IsNullOrEmpty(basePath) && !string.IsNullOrEmpty(keyName))
                elementBrowser.ActivateColumnsRegistrySettings(
                    basePath + "\\ElementPreview\\Columns",
                    keyName,
                    _dialogMode);
        }

        /// <summary>
        /// Initializes the navigation toolbar with some dynamic
        /// content.
        /// </summary>
        private void InitializeNavigationToolbar()
        {
            // Fills the level drop-down with one item per hierarchy level, each carrying its level
            // in Tag for OnLevelClicked; other list types leave the drop-down unchanged.
            IServerOlapList sever_list = this._list as IServerOlapList;
            if (sever_list != null)
            {
                // Cleared first because ActivateNavigationMode calls this for each new server list
                // and the items would otherwise accumulate.
                this.tbSelectLevel.DropDownItems.Clear();
                foreach (ILevel level in sever_list.Hierarchy.Levels)
                {
                    var mi = this.tbSelectLevel.DropDownItems.Add(level.DisplayName);
                    // The drop-down gets the shared image list once so the ImageIndex set below
                    // resolves.
                    if (mi.Owner.ImageList == null)
                        ToolStripImageListAssigner.AssignImageListSingleton(mi.Owner);
                    mi.Tag = level;
                    mi.Click += this.OnLevelClicked;
                    mi.ImageIndex = (int)GetLevelIcon(level);
                }
            }
        }

        /// <summary>
        /// Maps level numbers 0 to 5 to the six numbered level images; for example Number 2 gives
        /// Level3, while Number 7 or a null level gives LevelsAll.
        /// </summary>
        public static Images GetLevelIcon(ILevel level)
        {
            if (level != null)
                switch (level.Number)
                {
                    case 0: return Images.Level1;
                    case 1: return Images.Level2;
                    case 2: return Images.Level3;
                    case 3: return Images.Level4;
                    case 4: return Images.Level5;
                    case 5: return Images.Level6;
                }
            return Images.LevelsAll;
        }

        public void AllowColumnsState(MemberBrowserBase.TypesOfView uniqueOwner)
        {
            this.elementBrowser.AllowColumnsState(uniqueOwner);
        }

        public void HiddenColumnsStateSave()
        {
            this.elementBrowser.HiddenColumnsStateSave();
        }

        public void SelectElements(string[] uniqueNames)
        {
            this.elementBrowser.SelectItems(uniqueNames);
        }

        public void SelectElements(string[] uniqueNames, bool readOnly)
        {
            this.elementBrowser.SelectItems(uniqueNames, readOnly);
        }

        public void SelectItemsWithNoExpand(MemberBrowserDocumentBase.ItemsToCheck items)
        {
            this.elementBrowser.SelectItemsWithNoExpand(items);
        }

        public void SelectItemsWithNoExpand(string[] uniqueNames, bool readOnly)
        {
            this.elementBrowser.SelectItemsWithNoExpand(uniqueNames, readOnly);
        }

        public void SetDefaultReadOnlySelection(string[] uniqueNames)
        {
            // Copies the names, so later changes to the caller's array do not affect it.
            this._defaultReadOnlySelection = new List<string>(uniqueNames);
        }

        /// <summary>
        /// Recalculates <see cref="ElementPreview"/>.
        /// </summary>
        public void Calculate()
        {
            // Without an application context nothing is calculated; the message stack is cleared
            // before the visibility check, so it is cleared even when the pane is hidden.
            if (_appContext == null) return;
            ApplicationContext.MessageStack.Clear();

            // Outside dialog mode a hidden pane does not reload; Calculating is raised only when a
            // reload follows.
            if (!this._dialogMode && !this.Visible) return;
            OnCalculating(EventArgs.Empty);

            this.elementBrowser.Reload();

            // After reload the search columns are replaced by the attributes the document actually
            // loaded, overriding the list set by ReloadSearchCombo.
            _searchBar.SetColumns(this.elementBrowser.Document.RealMemberAttributes.Select(
                                    x => new SearchBar.ColumnInfo { Caption = x.Caption, UniqueName = x.Value }));

            // In a dialog the first checked member gets the focus highlight, so a picked member is
            // visible right after calculation.
            if (_dialogMode)
            {
                MemberData[] Checked = elementBrowser.GetCheckedMembers();

                if (Checked != null && Checked.Length > 0)
                    elementBrowser.ActivateMember(Checked[0]);
                else
                    // Nothing is checked, so the first visible (could be default) element is activated.
                    elementBrowser.ActivateFirstVisibleMember();
            }

            if (_navigationMode) UpdateNavigationToolbar();

            // While the browser shows an error, searching is disabled and its button unchecked;
            // otherwise the button reflects the stored search flag.
            if (this.elementBrowser.IsErrorVisible())
            {
                this.tbEnableSearch.Enabled = false;
                this.tbEnableSearch.Checked = false;
            }
            else
            {
                this.tbEnableSearch.Enabled = true;
                this.tbEnableSearch.Checked = this._showSearch;
            }
        }

        public void Clear()
        {
            this.elementBrowser.Clear();
        }

        /// <summary>
        /// Deactivates navigation search mode. If it is active.
        /// </summary>
        public void DeactivateNavigationSearchMode()
        {
            if (_navigationMode &&
                this._navigationSearchMode.IsActivated)
                this._navigationSearchMode.Deactivate();
        }

        /// <summary>
        /// Returns whether navigation mode ended up active. It is on only for a server list whose
        /// structure selection is not explicitly disabled; a list flagged as server but not an
        /// IServerOlapList with a ServerListModel throws InvalidOperationException.
        /// </summary>
        public bool ActivateNavigationMode()
        {
            _navigationMode = _list != null &&
                              (_list.Type & ListType.Server) == ListType.Server;

            if (_navigationMode)
            {
                var serverList = _list as IServerOlapList;
                if (serverList == null)
                    throw new InvalidOperationException();
                var serverListModel = serverList.Model as ServerListModel;
                if (serverListModel == null)
                    throw new InvalidOperationException();

                if (serverListModel.SimpleSet != null && serverListModel.SimpleSet.StructureSelection != null)
                {
                    // A present structure selection whose Enable value is false turns navigation
                    // off; a missing set or selection leaves it on.
                    if (!(bool) serverListModel.SimpleSet.StructureSelection.Enable)
                        _navigationMode = false;
                }
            }

            // The editor is only kept while navigation mode is on, so every navigation command
            // depends on this call having succeeded.
            if (_navigationMode)
                this._serverListModelEditor = new ServerListModelEditor(_list as IServerOlapList);
            else
                this._serverListModelEditor = null;

            // Navigation needs all loaded branches expanded and no just-in-time loading; setting
            // AutoCalculate also triggers an immediate Calculate.
            if (_navigationMode)
            {
                this.elementBrowser.Document.ExpandLoadedBranches = true;
                this.elementBrowser.Document.JustInTimeLoading = false;

                AutoCalculate = true;
                Recalculable = true;
            }

            // Subscribe to key events
            if (_navigationMode)
                this.elementBrowser.ListViewKeyDown += OnMemberBrowserKeyDown;

            // Shows or hides the navigation buttons and fills the level drop-down for the current
            // hierarchy.
            ShowNavigationToolbar(_navigationMode);
            if (_navigationMode)
                InitializeNavigationToolbar();

            return _navigationMode;
        }

        /// <summary>
        /// Enables each navigation button from the current selection and the editor's model state;
        /// it does nothing while navigation search is active, since the toolbar is hidden then.
        /// </summary>
        private void UpdateNavigationToolbar()
        {
            // Skip all updates for other modes. The toolbar state
            // should be already turned off if there is search activated.
            if (_navigationSearchMode.IsActivated)
                return;

            MemberData[] selectedMembers = elementBrowser.GetSelectedMembers();
            MemberData activeMember = elementBrowser.GetActiveMember();

            // oneOrMoreSelected is true only for two or more members, so keep elements is enabled
            // for one member through singleSelected and for several through this flag.
            bool singleSelected = selectedMembers.Length == 1;
            bool oneOrMoreSelected = selectedMembers.Length > 1;

            bool activeMemberHasChildren, activeMemberHasParent;
            elementBrowser.Document.GetActiveMemberInfo(
                out activeMemberHasChildren, out activeMemberHasParent);

            // With one selected member that has a parent, collapse is on; expand additionally
            // needs children and no existing children selection in the model for that member.
            bool collapseEnabled = singleSelected && activeMemberHasParent;
            bool expandEnabled = singleSelected && activeMemberHasChildren &&
                                 activeMember != null && !_serverListModelEditor.DoesChildrenSelectionExist(activeMember.UniqueName);
            bool drillDownEnabled = singleSelected && activeMemberHasChildren;

            // Roll up needs a single active member that the editor reports as rollable.
            bool rollUpEnabled = singleSelected && activeMember != null &&
                                 _serverListModelEditor.CanRollUp(activeMember.UniqueName);

            // Expand all has different meaning than others (expands whole selected subtree)
            // therefore its logic is different.
            bool canExpandAll = false;
            // Expand all is on if any selected member has at least one child; for selected members
            // with 0 and 3 children it is enabled.
            foreach (MemberData member in selectedMembers)
            {
                if (member.ChildrenCardinality > 0)
                {
                    canExpandAll = true;
                    break;
                }
            }

            tbCollapse.Enabled = collapseEnabled;
            tbExpand.Enabled = expandEnabled;
            tbExpandAll.Enabled = canExpandAll;
            tbKeepElements.Enabled =
                singleSelected ||
                oneOrMoreSelected;
            tbDrillDown.Enabled = drillDownEnabled;
            tbRoolUp.Enabled = rollUpEnabled;
        }

        /// <summary>
        /// Expand, collapse, roll up, drill down and keep all act on the browser's active member or
        /// members and return silently when there is none.
        /// </summary>
        private void ExpandSelectedMember()
        {
            if (elementBrowser.ActiveMemberUniqueName == null)
                return;

            _serverListModelEditor.Expand(elementBrowser.ActiveMemberUniqueName);
        }

        private void CollapseSelectedMember()
        {
            if (elementBrowser.ActiveMemberUniqueName == null)
                return;

            this._serverListModelEditor.Collapse(elementBrowser.ActiveMemberUniqueName);
        }

        /// <summary>
        /// Expands every selected subtree, but only when the editor's model already has at least
        /// one selection.
        /// </summary>
        private void FullExpandSelectedMembers()
        {
            MemberData[] selectedMembers = elementBrowser.GetSelectedMembers();
            // Nothing to do without selected members
            if ((selectedMembers == null) || (selectedMembers.Length <= 0))
            {
                return;
            }

            if (_serverListModelEditor.SelectionsCount > 0)
            {
                foreach (MemberData member in selectedMembers)
                {
                    this._serverListModelEditor.ExpandAll(member.UniqueName);
                }
            }
        }

        private void RollUpSelectedMember()
        {
            if (string.IsNullOrEmpty(elementBrowser.ActiveMemberUniqueName))
                return;

            _serverListModelEditor.RollUp(elementBrowser.ActiveMemberUniqueName);
        }

        private void DrillDownSelectedMember()
        {
            if (string.IsNullOrEmpty(elementBrowser.ActiveMemberUniqueName))
                return;

            _serverListModelEditor.DrillDown(elementBrowser.ActiveMemberUniqueName);
        }

        private void KeepSelectedMembers()
        {
            if (elementBrowser.ActiveMembers == null ||
                elementBrowser.ActiveMembers.Length == 0)
                return;

            _serverListModelEditor.KeepElements(elementBrowser.ActiveMembers);
        }

        /// <summary>
        /// Builds a filter from the search bar's column and text and nests it, together with the
        /// model's existing complex filter, under a new AND filter. The model's set and complex
        /// filter are created first when absent, so the previous filter, possibly empty, is always
        /// nested.
        /// </summary>
        private void AddSearchFilter(ServerListModel model)
        {
            if (model.SimpleSet == null)
                model.SimpleSet = new Set();
            if (model.SimpleSet.ComplexFilter == null)
                model.SimpleSet.ComplexFilter = new ComplexFilter();

            // Prepare filter defined in search bar columns combo
            var initialFilter = new Filter();
            // The caption and unique-name columns filter by their built-in fields; any other
            // column filters by the matching member property, copied so the filter does not share
            // it with the model.
            SearchBar.ColumnInfo selection = _searchBar.SelectedColumn;
            switch (selection.UniqueName)
            {
                case _captionAttributeName:
                    initialFilter.FilterBy = FilterBy.Caption;
                    break;
                case _uniqueNameAttributeName:
                    initialFilter.FilterBy = FilterBy.UName;
                    break;
                default:
                    initialFilter.FilterBy = FilterBy.Property;
                    var memberProps = model.MemberProperties.Items;
                    MemberProperty mpProp = memberProps.FirstOrDefault(x => string.Compare(x.Value.Value, selection.UniqueName) == 0);
                    if (mpProp != null)
                        initialFilter.MemberProperty = mpProp.DeepCopy();
                    break;
            }

            // A text containing * or ? switches to wildcard comparison, for example "Ber*"; plain
            // text such as "Berlin" stays a string comparison.
            String filterValue = _searchBar.FindText;
            initialFilter.Value1 = new TypedString(filterValue);
            initialFilter.Type = new TypedCompareType(CompareType.String);

            // A wildcard makes it a wildcard comparison, otherwise an "Equals"
            if (!string.IsNullOrEmpty(filterValue) && (filterValue.Contains('*') || filterValue.Contains('?')))
                { initialFilter.Type = new TypedCompareType(CompareType.WildCard); initialFilter.Operator1 = new TypedComparisonOperator(ComparisonOperator.Equals); }
            else
                initialFilter.Operator1 = new TypedComparisonOperator(ComparisonOperator.Equals);

            // Prepare complex filter to be embedded in ServerListModel's SimpleSet
            var complexFilter = new ComplexFilter();
            complexFilter.Function = LogicalOperator.And;
            complexFilter.Filters = new GenericList<FilterBase>();
            complexFilter.Filters.Add(initialFilter);

            // Handle existing complex filter too
            if (model.SimpleSet.ComplexFilter != null)
                complexFilter.Filters.Add(model.SimpleSet.ComplexFilter);
            // After one search the set's filter is And(search filter, previous filter).
            model.SimpleSet.ComplexFilter = complexFilter;
        }

        /// <summary>
        /// Sets the select element mode of preview to the original mode.
        /// </summary>
        /// <param name="captionAliasAttribute">
        /// Set the select element attribute for showing selection
        /// results in the preview.
        /// </param>
        public void SetSelectElementMode(string captionAliasAttribute)
        {
            // Shows a single caption column without a header and recalculates; the column list is
            // set after Calculate because reloading replaces it.
            this._attributeForselectElementMode = captionAliasAttribute;
            this.elementBrowser.Header = false;
            this.elementBrowser.Document.CaptionAliasAttribute = captionAliasAttribute;
            Calculate();

            var shownColumns = new List<string> { MemberPropertiesTranslator.Instance.GetCaption(_captionAttributeName) };
            elementBrowser.VisibleColumns = shownColumns;
        }

        public void CopySelection()
        {
            this.elementBrowser.CopySelection();
        }

        public bool CanCopySelection()
        {
            return elementBrowser.ActiveMember != null;
        }

        /// <summary>
        /// Function forces the selection of root level of attribute hierarchy.
        /// This function must be called after all structure named set operations
        /// performed.
        /// </summary>
        public void ForceRootLevelSelection()
        {
            // Only works in navigation mode, where the editor exists.
            if (this._navigationMode)
                this._serverListModelEditor.SelectRootLevel();
        }

        /// <summary>
        /// Captures the browser's scroll position and active member before a reload and restores
        /// them afterwards.
        /// </summary>
        private class SelectedState
        {
            private MemberBrowser _memberBrowser;
            private MemberData _firstVisibleNode;
            private MemberData _activeMember;

            public SelectedState(MemberBrowser memberBrowser)
            {
                _memberBrowser = memberBrowser;
            }

            public void Save()
            {
                _firstVisibleNode = this._memberBrowser.GetFirstVisibleMember();
                _activeMember = _memberBrowser.GetActiveMember();
            }

            /// <summary>
            /// Restoring the first visible member successfully turns off forcing, so the later
            /// activation does not scroll again. If the saved member cannot be activated, the first
            /// checked member is tried and then the first visible member.
            /// </summary>
            public void Load()
            {
                bool force = true;

                // Restore the first visible element
                if (_firstVisibleNode != null)
                    force = !_memberBrowser.SetFirstVisibleMember(_firstVisibleNode);

                // Restore visual active element, otherwise activate
                // the first checked or the first visible element.
                if (_activeMember == null || 
                    !_memberBrowser.ActivateMember(_activeMember, force))
                {
                    if (!_memberBrowser.ActivateFirstCheckedMember(force))
                        _memberBrowser.ActivateFirstVisibleMember(force);
                }
            }
        }

        #region Operation events

        /// <summary>
        /// Leaving navigation search expands the model so that everything shown before the search
        /// plus all checked and found members becomes visible; just-in-time loading is then turned
        /// off again.
        /// </summary>
        private void OnNavigationSearchModeDeactivated(object sender, EventArgs e)
        {
            if (!this._navigationMode) return;
            ServerListModel serverListModel = _list.Model as ServerListModel;
            if (serverListModel == null) return;

            // Restore original toolbar items
            this.tbSupressEmptyElements.Visible = AllowEmptyElementsSupressing;
            this.ShowNavigationToolbar(true);

            var selectedMembers = new MemberDataCollection();
            // Checked members are copied into MemberData with caption, level number and children
            // count, then members selected during the search are added.
            selectedMembers.AddRange(this.elementBrowser.Document.GetAllCheckedMembers().Select(
                x => new MemberData(x.UniqueName, x.Caption, x.LevelNumber, x.ChildrenCardinality)));

            var selected = _navigationSearchMode.SelectedMembers;
            if (selected != null && selected.Length > 0)
                selectedMembers.AddRange(selected);

            this._serverListModelEditor.ExpandTo(
                new MemberDataCollection(_navigationSearchMode.OriginalListElements), selectedMembers, true);


            this.elementBrowser.Document.JustInTimeLoading = false;
        }

        /// <summary>
        /// Hides navigation and suppression controls and snapshots the currently visible members,
        /// which the deactivation handler expands back to.
        /// </summary>
        private void OnNavigationSearchModeActivated(object sender, EventArgs e)
        {
            this.tbSupressEmptyElements.Visible = false;
            this.ShowNavigationToolbar(false);

            _navigationSearchMode.OriginalListElements =
                elementBrowser.GetAllVisibleMembers();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            // Focus on child tree control that will be focused first
            this.elementBrowser.Focus();
            base.OnGotFocus(e);
        }

        protected virtual void OnCalculating(EventArgs e)
        {
            if (Calculating != null)
                Calculating(this, e);
        }

        protected virtual void OnElementDoubleClick(EventArgs e)
        {
            if (this.ElementDoubleClick != null)
            {
                this.ElementDoubleClick(this, e);
            }
        }

        /// <summary>
        /// Handles event elementBrowser.ActiveItemDoubleClick.
        /// Re-raises ElementDoubleClick event.
        /// </summary>
        private void OnEventElementDoubleClick(object sender, EventArgs e)
        {
            if (elementBrowser.ActiveMember == null) return;
            OnElementDoubleClick(EventArgs.Empty);
        }

        private void OnEventMultipleSelectionModeChanged(object sender, EventArgs e)
        {
            this.UpdateSelectionMode();
            this.UpdateSelectionButtons();
        }

        private void UpdateSelectionMode()
        {
            if (this.tbMultipleSelection.Checked)
                this.PickElementsSelectionMode = SelectionMode.MultiSimple;
            else
                this.PickElementsSelectionMode = SelectionMode.One;
        }

        /// <summary>
        /// Stores the toggled state in the registry under the pane or dialog value; turning it on
        /// recalculates and returns focus to the browser.
        /// </summary>
        private void OnEventAutoCalculate(object sender, EventArgs e)
        {
            this._autoCalculate = this.tbAutoCalculate.Checked;
            SetRegistryAutoCalcButtonStatus(this.ApplicationContext.ApplicationInfo, this._autoCalculate, this._dialogMode);
            if (this._autoCalculate)
            {
                Calculate();
                this.elementBrowser.Focus();
            }
        }

        private void OnEventCalculate(object sender, EventArgs e)
        {
            Calculate();
            this.elementBrowser.Focus();
        }

        private void OnEventSelectAll(object sender, EventArgs e)
        {
            this.elementBrowser.SelectAllItems();
        }

        private void OnEventDeselectAll(object sender, EventArgs e)
        {
            this.elementBrowser.DeselectAllItems();
        }

        /// <summary>
        /// Turning search off also clears the browser's item filter so all members become visible
        /// again.
        /// </summary>
        private void OnEventShowSearch(object sender, EventArgs e)
        {
            this._showSearch = this.tbEnableSearch.Checked;
            this.ShowSearchToolbar(this._showSearch, false);
            if (!this._showSearch)
            {
                this.elementBrowser.ClearFilter();
            }
        }

        private void OnFilterPropertiesChanged(object sender, EventArgs e)
        {
            this.elementBrowser.SetItemFilter(_searchBar.FindText,
                                              _searchBar.SelectedColumn.Caption);
        }

        /// <summary>
        /// Runs the search bar operations under a wait cursor that the finally block restores even
        /// if an operation throws.
        /// </summary>
        private void OnFindOperationRequested(object sender, FindOperationEventArgs e)
        {
            Cursor currentCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Captured before the switch: navigation mode with no search in progress.
                bool hyperCube = this._navigationMode && !this._navigationSearchMode.IsActivated;

                switch (e.Operation)
                {
                    // FindAll puts the original source back if an earlier search replaced it, then
                    // either lets the server filter through a temporary list or loads everything
                    // flat and filters on the client.
                    case FindOperation.FindAll:
                        if (this._navigationMode && !this._navigationSearchMode.IsActivated)
                            this._navigationSearchMode.Activate();
                        // Selection is saved before the source is swapped and restored after the
                        // search reload.
                        this.elementBrowser.SaveSelection();
                        // The loaded attributes become member properties of the temporary list, so
                        // property-based filters and the shown columns survive the swap.
                        var memberProperties = new MemberProperties();
                        memberProperties.Properties = new GenericList<MemberProperty>();
                        foreach (TypedString pair in elementBrowser.Document.RealMemberAttributes)
                            memberProperties.Properties.Add(new MemberProperty(pair.DeepCopy(),
                                                                               MemberPropertiesTypes.GetMemberPropertyType(pair.Value)));
                        if (this._beforeSearchData != null)
                        {
                            if (this._beforeSearchData is IHierarchy)
                                elementBrowser.Hierarchy = this._beforeSearchData as IHierarchy;
                            else if (this._beforeSearchData is IList)
                            {
                                elementBrowser.List = this._beforeSearchData as IList;
                                elementBrowser.GetCheckedMembers(true); // smash up existing query
                            }
                        }
                        // The server-side path needs wildcard support on the alias and a server
                        // list or a hierarchy as the current source.
                        Boolean wildCardCapability = CanFilterByWildcard();
                        Boolean isListSelected = elementBrowser.List is IList && elementBrowser.List.Is(ListType.Server) ? true : false;
                        Boolean isHierarchySelected = elementBrowser.Hierarchy is IHierarchy ? true : false;
                        // A temporary list carries the search filter, the replaced source is kept
                        // in _beforeSearchData, and the result is shown non-hierarchized.
                        if (wildCardCapability && (isListSelected || isHierarchySelected))
                        {
                            IServerOlapList dummylist;
                            if (isListSelected)
                            {
                                this._beforeSearchData = elementBrowser.List;
                                IServerOlapList serverList = elementBrowser.List as IServerOlapList;
                                dummylist = CreateDummyList(serverList.Hierarchy,
                                                                 serverList.Model as ServerListModel,
                                                                 serverList.ContextObject.Parent);
                                this.AddSearchFilter(dummylist.Model as ServerListModel);
                            }
                            else
                            {
                                this._beforeSearchData = elementBrowser.Hierarchy;
                                dummylist = CreateDummyList(elementBrowser.Hierarchy as IHierarchy, memberProperties);
                                this.AddSearchFilter(dummylist.Model as ServerListModel);
                            }
                            (dummylist.Model as ServerListModel).Hierarchized = new TypedBool(false);
                            this.elementBrowser.List = dummylist;
                            this.elementBrowser.Reload();
                            if (!string.IsNullOrEmpty(this._attributeForselectElementMode))
                                this.SetSelectElementMode(this._attributeForselectElementMode);
                        }
                        else
                        {
                            // Without server filtering, navigation mode still swaps in an
                            // unfiltered temporary list so the model editor's list is not altered
                            // by the flat reload.
                            if (this._navigationMode && (isHierarchySelected || isListSelected))
                            {
                                IServerOlapList dummylist;
                                if (isHierarchySelected)
                                {
                                    this._beforeSearchData = elementBrowser.Hierarchy;
                                    dummylist = CreateDummyList(elementBrowser.Hierarchy as IHierarchy, memberProperties);
                                }
                                else
                                {
                                    this._beforeSearchData = elementBrowser.List;
                                    IServerOlapList serverList = elementBrowser.List as IServerOlapList;
                                    dummylist = this.CreateDummyList(serverList.Hierarchy,
                                                                      serverList.Model as ServerListModel,
                                                                      serverList.ContextObject.Parent);
                                }
                                this.elementBrowser.List = dummylist;
                            }
                            // The flat, fully loaded reload lets FindAllItems see all members; the
                            // previous loading mode and the flat flag are restored in the finally
                            // block.
                            bool supress = this.elementBrowser.Document.JustInTimeLoading;
                            try
                            {
                                this.elementBrowser.Document.JustInTimeLoading = false;
                                this.elementBrowser.Document.ForceFlatHierarchy = true;
                                this.elementBrowser.Reload();
                                if (!string.IsNullOrEmpty(this._attributeForselectElementMode))
                                    this.SetSelectElementMode(this._attributeForselectElementMode);
                                this.elementBrowser.ClearFilter();
                                this.elementBrowser.FindAllItems();
                            }
                            finally
                            {
                                this.elementBrowser.Document.JustInTimeLoading = supress;
                                this.elementBrowser.Document.ForceFlatHierarchy = false;
                            }
                        }
                        this.elementBrowser.RestoreSelection();
                        break;

                    // Searches again within what is already shown, without reloading.
                    case FindOperation.FindInPreviousResult:
                        if (this._navigationMode && !this._navigationSearchMode.IsActivated)
                            this._navigationSearchMode.Activate();
                        this.elementBrowser.FindAllItems();
                        break;

                    // Next and previous only step between matches; navigation search is switched
                    // on just for the step and off again.
                    case FindOperation.FindNext:
                        // Always turn on navigation search mode during display
                        // or the preview will collapse the involved list.
                        if (hyperCube)
                            this._navigationSearchMode.Activate();
                        this.elementBrowser.FindNextItem();
                        if (hyperCube)
                            this._navigationSearchMode.Deactivate();
                        break;

                    case FindOperation.FindPrevious:
                        // Always turn on navigation search mode during display
                        // or the preview will collapse the involved list.
                        if (hyperCube)
                            this._navigationSearchMode.Activate();
                        this.elementBrowser.FindPreviousItem();
                        if (hyperCube)
                            this._navigationSearchMode.Deactivate();
                        break;

                    // Discard records the selected members, clears the filter, puts the original
                    // source back and leaves navigation search, then reloads and activates the
                    // first remembered or first visible member.
                    case FindOperation.Discard:
                        this.elementBrowser.SaveSelection();
                        if (this._navigationMode)
                            this._navigationSearchMode.SelectedMembers =
                                elementBrowser.GetSelectedMembers();

                        this.elementBrowser.ClearFilter();
                        if (this._beforeSearchData != null)
                        {
                            if (this._beforeSearchData is IHierarchy)
                                this.elementBrowser.Hierarchy = this._beforeSearchData as IHierarchy;
                            else if (this._beforeSearchData is IList)
                            {
                                this.elementBrowser.List = this._beforeSearchData as IList;
                            }
                            this._beforeSearchData = null;
                        }
                        // Deactivating navigation search expands the model to the remembered
                        // members, so selection is restored before that.
                        if (this._navigationMode &&
                            this._navigationSearchMode.IsActivated)
                        {
                            this.elementBrowser.RestoreSelection();
                            this._navigationSearchMode.Deactivate();
                        }
                        this.elementBrowser.Reload();
                        if (!string.IsNullOrEmpty(this._attributeForselectElementMode))
                            this.SetSelectElementMode(this._attributeForselectElementMode);
                        this.elementBrowser.RestoreSelection();
                        if (this._navigationMode)
                        {
                            if (_navigationSearchMode.SelectedMembers != null &&
                                _navigationSearchMode.SelectedMembers.Length > 0)
                                elementBrowser.ActivateMember(
                                    _navigationSearchMode.SelectedMembers[0]);
                            else
                                this.elementBrowser.ActivateFirstVisibleMember();

                            this.UpdateNavigationToolbar();
                        }
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            finally
            {
                Cursor.Current = currentCursor;
            }
            // The discard button stays enabled while a replaced source is held or the browser is
            // still filtering.
            _searchBar.EnableDiscardButton(_beforeSearchData != null || elementBrowser.IsFilterMode);
        }

        /// <summary>
        /// Creates a local list over the hierarchy with a copy of the given model, made by a
        /// serialize and deserialize round trip so the search filter added later lands on the copy.
        /// In navigation mode the copy's structure selection is disabled, and the list's context
        /// parent is set to the original list's parent.
        /// </summary>
        private IServerOlapList CreateDummyList(IHierarchy hierarchy, ServerListModel model, IContextObject parent)
        {
            var dummylist = this.ApplicationConnection.OlapSubSystem.Lists.CreateLocalList(
                                "dummy", hierarchy, null) as IServerOlapList;
            dummylist.Model = ServerListModel.Deserialize(model.Serialize()) as ServerListModel;
            dummylist.Model.Name = dummylist.UniqueName;
            if (_navigationMode)
                (dummylist.Model as ServerListModel).SimpleSet.StructureSelection.Enable = new TypedBool(false);
            ((IDummyContextObject)dummylist.ContextObject).SetParent(parent);
            return dummylist;
        }

        /// <summary>
        /// Builds a fresh model for a hierarchy source, filling Alias, CubeUName, DimensionUName
        /// and HierarchyUName with the unique names of the hierarchy's third, second and first
        /// Parent and of the hierarchy itself, in that order.
        /// </summary>
        private IServerOlapList CreateDummyList(IHierarchy hierarchy, MemberProperties memberProperties)
        {
            var dummylist = this.ApplicationConnection.OlapSubSystem.Lists.CreateLocalList(
                "dummy", hierarchy, null) as IServerOlapList;
            var cubeName  = new TypedString(hierarchy.Parent.Parent.Parent.UniqueName);
            var dimensionName = new TypedString(hierarchy.Parent.Parent.UniqueName);
            var hierarchyName  = new TypedString(hierarchy.Parent.UniqueName) ;
            var attributeName =  new TypedString(hierarchy.UniqueName);
                
            var model = new ServerListModel();
            model.Alias = cubeName;
            model.CubeUName = dimensionName;
            model.DimensionUName = hierarchyName;
            model.HierarchyUName = attributeName;
            model.Name = dummylist.UniqueName;
            model.Hierarchized = new TypedBool(false);
            model.MemberProperties = memberProperties;
            dummylist.Model = model;
            return dummylist;
        }

        /// <summary>
        /// Returns whether the data is an alias and supports filtering the
        /// elements by wildcard syntax in the searchbar.
        /// </summary>
        /// <returns></returns>
        private bool CanFilterByWildcard()
        {
            // A list takes the wildcard capability from its alias; a hierarchy takes it from the
            // object three Parent steps above it; any other source gives false.
            if (elementBrowser.List is IList && elementBrowser.List.Is(ListType.Olap))
            {
                IOlapList list = elementBrowser.List as IOlapList;
                if (list != null && list.Alias != null)
                {
                    if (list.Alias.Capabilities.CanFilterByWildcard)
                        return true;
                }
            }

            else if (elementBrowser.Hierarchy is IHierarchy)
            {
                IHierarchy hierarchy = elementBrowser.Hierarchy as IHierarchy;
                if (hierarchy.Parent.Parent.Parent.Capabilities.CanFilterByWildcard)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Level items carry their level in Tag, so the editor selects that level by unique name.
        /// </summary>
        private void OnLevelClicked(object sender, EventArgs e)
        {
            var item = sender as ToolStripMenuItem;
            if (item == null) return;

            var selectedLevel = item.Tag as ILevel;
            if (selectedLevel == null) return;

            this._serverListModelEditor.SelectLevel(selectedLevel.UniqueName);
        }

        private void OnExpandClicked(object sender, EventArgs e)
        {
            ExpandSelectedMember();
        }

        private void OnCollapseClicked(object sender, EventArgs e)
        {
            CollapseSelectedMember();
        }

        private void OnExpandAllClicked(object sender, EventArgs e)
        {
            FullExpandSelectedMembers();
        }

        private void OnDrillDownClicked(object sender, EventArgs e)
        {
            DrillDownSelectedMember();
        }

        private void OnRollUpClicked(object sender, EventArgs e)
        {
            RollUpSelectedMember();
        }

        private void OnKeepElementsClicked(object sender, EventArgs e)
        {
            KeepSelectedMembers();
        }

        private void OnRootLevelClicked(object sender, EventArgs e)
        {
            this._serverListModelEditor.SelectRootLevel();
        }

        private void OnDefaultElementClicked(object sender, EventArgs e)
        {
            this._serverListModelEditor.SelectDefaultElement();
        }

        private void OnLevelsMenuOpening(object sender, EventArgs e)
        {
        }

        private void OnLDClicked(object sender, EventArgs e)
        {
            // Closes the hosting form with Retry as the dialog result, leaving the caller to act
            // on it.
            ParentForm.DialogResult = DialogResult.Retry;
            ParentForm.Close();
        }

        private void OnStealFocusRequest(object sender, EventArgs e)
        {
            this.elementBrowser.Focus();
        }

        void OnEventElementBrowserFilterModeChanged(object sender, EventArgs e)
        {
            _searchBar.EnableDiscardButton(
                _beforeSearchData != null || elementBrowser.IsFilterMode);
        }

        /// <summary>
        /// Handles ObjectModelRoot.ListRefresh.
        /// Resets <see cref="ElementPreview"/> content if recalculation is not allowed.
        /// </summary>
        void OnEventListRefreshed(object sender, EventArgs e)
        {
            // The refresh handlers share one rule: reload only when the pane is both recalculable
            // and auto-calculating, otherwise clear the browser.
            if (_recalculable && _autoCalculate)
            {
                elementBrowser.Reload();
                return;
            }

            elementBrowser.Clear();
        }

        void OnVisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                // Separator visibility is recomputed when the pane becomes visible.
                this.UpdateToolbarSplitters();
            }
        }

        /// <summary>
        /// Handles CubeOlapObjectModel.CubeRefresh.
        /// Resets <see cref="ElementPreview"/> content if recalculation is not allowed.
        /// </summary>
        void OnEventCubeRefreshed(object sender, EventArgs e)
        {
            if (_recalculable && _autoCalculate)
            {
                elementBrowser.Reload();
                return;
            }

            elementBrowser.Clear();
        }

        /// <summary>
        /// Handles OlapObject.HierarchyRefresh.
        /// Resets <see cref="ElementPreview"/> content if recalculation is not allowed.
        /// </summary>
        void OnEventHierarchyRefreshed(object sender, EventArgs e)
        {
            if (_recalculable && _autoCalculate)
            {
                elementBrowser.Reload();
                return;
            }

            elementBrowser.Clear();
        }

        /// <summary>
        /// Handles Level.LevelRefresh.
        /// Resets <see cref="ElementPreview"/> content if recalculation is not allowed.
        /// </summary>
        void OnEventLevelRefreshed(object sender, EventArgs e)
        {
            if (_recalculable && _autoCalculate)
            {
                elementBrowser.Reload();
                return;
            }

            elementBrowser.Clear();
        }

        /// <summary>
        /// Handles ObjectModelRoot.ListUpdated.
        /// Update navigation toolbar state and expand/collapse
        /// state of tree view since outside data could have been changed.
        /// </summary>
        void OnEventListUpdated(object sender, EventArgs e)
        {
            // Only navigation mode reacts; checked members and the view state are saved, the
            // browser reloads, and checks, scroll position, active member and toolbar are
            // restored.
            if (_navigationMode)
            {
                MemberData[] savedCheck = elementBrowser.GetCheckedMembers();
                SelectedState state = new SelectedState(elementBrowser);
                state.Save();
                elementBrowser.Reload();
                elementBrowser.CheckMembers(savedCheck);
                state.Load();
                UpdateNavigationToolbar();
            }
        }

        private void OnNodeExpanding(object sender, MemberBrowserCancelEventArgs e)
        {
            // Expanding a node goes through the model editor; it is cancelled during navigation
            // search or when the editor refuses.
            if (_navigationMode)
                if (this._navigationSearchMode.IsActivated ||
                    !this._serverListModelEditor.Expand(e.MemberUniqueName))
                    e.Cancel = true;
        }

        private void OnNodeCollapsing(object sender, MemberBrowserCancelEventArgs e)
        {
            if (_navigationMode)
                if (this._navigationSearchMode.IsActivated ||
                    !this._serverListModelEditor.Collapse(e.MemberUniqueName))
                    e.Cancel = true;
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            if (_navigationMode)
                UpdateNavigationToolbar();
        }

        private void OnNodeContextMenuRequested(object sender, NodeContextMenuRequestedEventArgs e)
        {
            // Navigation items appear only in navigation mode outside search; copy is always shown
            // and enabled when there is an active member.
            var hyperCube = this._navigationMode && !this._navigationSearchMode.IsActivated;
            // Built once and cached; later requests only update visibility and enabled state,
            // mirroring the toolbar buttons.
            if (this._navigationMenuContainer == null)
            {
                MenuBuilder mb = new MenuBuilder();
                this._navigationMenuContainer = mb.CreateContainer();
                mb.AddItem(this.tbExpand.ToolTipText, NavigationItem.Expand, 398);
                mb.AddItem(this.tbCollapse.ToolTipText, NavigationItem.Collapse, 378);
                mb.AddItem(this.tbExpandAll.ToolTipText, NavigationItem.ExpandAll, 308);
                mb.AddItem(this.tbDrillDown.ToolTipText, NavigationItem.DrillDown, 321);
                mb.AddItem(this.tbRoolUp.ToolTipText, NavigationItem.RoolUp, 287);
                mb.AddItem(this.tbKeepElements.ToolTipText, NavigationItem.KeepElements, 184);
                mb.AddSeparator();
                mb.AddItem(Strings.ContextMenu_Copy, NavigationItem.Copy, 21, Keys.Control | Keys.C);
            }

            UpdateMenuItem(NavigationItem.Copy, true, CanCopySelection());
            UpdateMenuItem(NavigationItem.Expand, hyperCube, this.tbExpand.Enabled);
            UpdateMenuItem(NavigationItem.Collapse, hyperCube, this.tbCollapse.Enabled);
            UpdateMenuItem(NavigationItem.ExpandAll, hyperCube, this.tbExpandAll.Enabled);
            UpdateMenuItem(NavigationItem.DrillDown, hyperCube, this.tbDrillDown.Enabled);
            UpdateMenuItem(NavigationItem.RoolUp, hyperCube, this.tbRoolUp.Enabled);
            UpdateMenuItem(NavigationItem.KeepElements, hyperCube, this.tbKeepElements.Enabled);

            // Update state of separator in menu
            var separator =
              this._navigationMenuContainer.Cast<ToolStripItem>().FirstOrDefault(x => x is ToolStripSeparator) as
              ToolStripSeparator;
            // The single separator sits between the navigation items and copy, so it is hidden
            // with the navigation items.
            if (separator != null)
                separator.Visible = hyperCube;

            // The cached items are handed to the browser as an enumerator for each request.
            e.MenuItems = this._navigationMenuContainer.Cast<ToolStripItem>().GetEnumerator();
        }

        /// <summary>
        /// Finds the menu item by the NavigationItem stored in its Tag; an item that is not found
        /// is ignored.
        /// </summary>
        private void UpdateMenuItem(NavigationItem item, bool visible, bool enabled)
        {
            var menuItem = this._navigationMenuContainer.Cast<ToolStripItem>()
                .FirstOrDefault(x => x is ToolStripMenuItem && (NavigationItem)x.Tag == item) as ToolStripMenuItem;
            if (menuItem != null)
            {
                menuItem.Visible = visible;
                menuItem.Enabled = enabled;
            }
        }

        private void OnElementBrowserNodeCopying(object sender, ListControlCopyEventArgs e)
        {
            if (this.CanCopySelection())
            {
                this.CopySelection();
            }
        }

        /// <summary>
        /// Saves the checked state, switches suppression to match the button, reloads and re-checks
        /// the same members without expanding. Names in the default read-only list stay read-only
        /// and lazily checked items are kept; in navigation mode scroll and active member are
        /// restored as well.
        /// </summary>
        private void OnEventSupressEmptyElements(object sender, EventArgs e)
        {
            // Prepare selection state
            SelectedState state = new SelectedState(elementBrowser);
            // Navigation search is left before the reload so the navigation toolbar is active
            // again when it is updated at the end.
            if (_navigationMode) state.Save();

            // Leave navigation search mode
            if (_navigationMode && _navigationSearchMode.IsActivated)
                _navigationSearchMode.Deactivate();

            // Remember checked items
            var members = new MemberBrowserDocumentBase.ItemsToCheck();
            var realSelection = elementBrowser.GetCheckedMembers();
            if (realSelection != null)
            {
                foreach (MemberData member in realSelection)
                {
                    if (_defaultReadOnlySelection != null &&
                         _defaultReadOnlySelection.Contains(member.UniqueName))
                        members.Add(new MemberBrowserDocumentBase.ItemToCheck(member.UniqueName, true));
                    else
                        members.Add(new MemberBrowserDocumentBase.ItemToCheck(member.UniqueName, false));
                }
            }

            // Remember lazily checked items too
            var lazyItems = elementBrowser.GetLazilyCheckedMembers();
            if (lazyItems != null) members.Add(lazyItems);

            // Change supression mode
            this.elementBrowser.Document.SupressEmptyElements = this.tbSupressEmptyElements.Checked;
            this.elementBrowser.Reload();
            if (!string.IsNullOrEmpty(this._attributeForselectElementMode))
                this.SetSelectElementMode(this._attributeForselectElementMode);

            // Attempt to preserve the selection
            this.elementBrowser.SelectItemsWithNoExpand(members);

            // Update toolbar if in navigation mode
            if (_navigationMode)
            {
                state.Load();
                UpdateNavigationToolbar();
            }
        }

        private void OnNodeContextMenuItemClicked(object sender, NodeContextMenuItemClickedEventArgs e)
        {
            // Marks the click handled for every known command; unknown commands reset Handled so
            // the browser can process them.
            var command = (NavigationItem)e.Command;

            e.Handled = true;
            switch (command)
            {
                case NavigationItem.Expand:
                    ExpandSelectedMember();
                    break;
                case NavigationItem.Collapse:
                    CollapseSelectedMember();
                    break;
                case NavigationItem.ExpandAll:
                    FullExpandSelectedMembers();
                    break;
                case NavigationItem.DrillDown:
                    DrillDownSelectedMember();
                    break;
                case NavigationItem.RoolUp:
                    RollUpSelectedMember();
                    break;
                case NavigationItem.KeepElements:
                    KeepSelectedMembers();
                    break;
                case NavigationItem.Copy:
                    this.elementBrowser.CopySelection();
                    break;
                default:
                    e.Handled = false;
                    break;
            }
        }

        private void OnMemberBrowserKeyDown(object sender, KeyEventArgs e)
        {
            // Minus and divide collapse, plus expands and multiply expands all, each only when its
            // toolbar button is enabled, so keys follow the same rules as the buttons; other keys
            // pass through unhandled.
            e.Handled = true;
            switch (e.KeyCode)
            {
                case Keys.OemMinus: // Minus and divide signs are treated as keys for collapse
                case Keys.Divide:
                case Keys.Subtract:
                    if (this.tbCollapse.Enabled)
                        this.CollapseSelectedMember();
                    break;

                case Keys.Oemplus: // Plus signs are treated as keys for expand
                case Keys.Add:
                    if (this.tbExpand.Enabled)
                        this.ExpandSelectedMember();
                    break;

                case Keys.Multiply:
                    if (this.tbExpandAll.Enabled)
                        this.FullExpandSelectedMembers();
                    break;
                default:
                    e.Handled = false;
                    break;
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Tags for the node context menu items, matched in UpdateMenuItem and
        /// OnNodeContextMenuItemClicked.
        /// </summary>
        private enum NavigationItem
        {
            Expand,
            Collapse,
            ExpandAll,
            DrillDown,
            RoolUp,
            KeepElements,
            Copy
        }

        /// <summary>
        /// Holds the on or off state of navigation search together with the members shown before it
        /// and the members selected in it.
        /// </summary>
        public class NavigationSearchMode
        {
            public EventHandler<EventArgs> Activated;
            public EventHandler<EventArgs> Deactivated;

            private MemberData[] _originalListElements;
            private MemberData[] _selectedElements;
            private bool _activated = false;


            public bool IsActivated
            {
                get { return _activated; }
            }

            public MemberData[] SelectedMembers
            {
                get { return _selectedElements; }
                set { _selectedElements = value; }
            }

            public MemberData[] OriginalListElements
            {
                get { return _originalListElements; }
                set { _originalListElements = value; }
            }


            /// <summary>
            /// Calling Activate while already active does nothing, so Activated is raised once per
            /// transition.
            /// </summary>
            public void Activate()
            {
                if (_activated) return;

                _activated = true;
                if (this.Activated != null)
                    Activated(this, EventArgs.Empty);
            }

            /// <summary>
            /// Deactivate likewise raises Deactivated only when leaving the active state.
            /// </summary>
            public void Deactivate()
            {
                if (!_activated) return;

                _activated = false;
                if (this.Deactivated != null)
                    Deactivated(this, EventArgs.Empty);
            }
        }
    }
}
