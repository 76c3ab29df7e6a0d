/*
 * A WinForms user control for editing a list. It stacks five collapsible panels (structure,
 * filter, sorting, element properties and advanced), and each panel hosts an editor control. Every
 * editor shares one ServerDataManager that is built from the connection. The manager's ListSet,
 * ListSetFailed and ListChanged events all run UpdateControls, which derives each panel's enabled
 * and check state from the manager's current structure, filter, sorting and member properties.
 * Checkbox toggles made by the user go the other way, into the editor controls, through
 * OnPanelPanelCheckStateChanged, and the _updating flag keeps UpdateControls' own state changes
 * from being written back.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using QuateTo.Controls;
using QuateTo.Tools;
using AlnoLix.ObjectModel;
using EltaNor.CollapsiblePanels;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.Controls.DesignerCommon;
using Torvodex.Olap.ObjectModel;
using Server = QuaneRa.Executor.ListObjectModel;
using Olap = Torvodex.Olap;
using Reporting = EltaNor;

namespace QuaneRa.Designers
{
    /// <summary>
    /// The form that implements list designing
    /// </summary>
    public sealed class ServerListDesigner : UserControl, IListDesigner
    {
        /// <summary>
        /// Top level panels
        /// </summary>
        public enum Panel
        {
            /// <summary>
            /// Structure
            /// </summary>
            Structure,
            /// <summary>
            /// Filter
            /// </summary>
            Filter,
            /// <summary>
            /// Sorting
            /// </summary>
            Sorting,
            /// <summary>
            /// Attributes
            /// </summary>
            Attributes,
            /// <summary>
            /// Properties
            /// </summary>
            Properties
        };

        #region Events

        /// <summary>
        /// Gets fired when the list is changed
        /// </summary>
        public event ListEventHandler ListChanged;

        /// <summary>
        /// Gets fired when the parent form holding the list designer control asks for custom data provider to be set for the designer controls.
        /// </summary>
        public event CustomDataEventHandler NeedCustomData;

        #endregion

        #region Members

        #region UI

        /// <summary>
        /// Designer panels holder
        /// </summary>
        private CollapsiblePanelContainer _containerPanels;
        /// <summary>
        /// Structure panel
        /// </summary>
        private Reporting.CollapsiblePanels.CollapsiblePanel _panelStructure;
        /// <summary>
        /// Filter panel
        /// </summary>
        private Reporting.CollapsiblePanels.CollapsiblePanel _panelFilter;
        /// <summary>
        /// Sorting panel
        /// </summary>
        private Reporting.CollapsiblePanels.CollapsiblePanel _panelSorting;
        /// <summary>
        /// Attributes panel
        /// </summary>
        private Reporting.CollapsiblePanels.CollapsiblePanel _panelAttributes;
        /// <summary>
        /// Properties panel
        /// </summary>
        private Reporting.CollapsiblePanels.CollapsiblePanel _panelProperties;

        /// <summary>
        /// Hold structure limits and scope
        /// </summary>
        private StructureControl _controlStructure;
        /// <summary>
        /// Hold filters for the list
        /// </summary>
        private FilterControl _controlFilter;
        /// <summary>
        /// Hold sortings for the list
        /// </summary>
        private SortingControl _controlSorting;
        /// <summary>
        /// Hold list members properties
        /// </summary>
        private AttributesControl _controlAttributes;
        /// <summary>
        /// Hold totals, compact forms and null-suppression for the list
        /// </summary>
        private ServerListProperties _controlProperties;
        #endregion

        /// <summary>
        /// List that we are working on
        /// </summary>
        private IList _list;
        /// <summary>
        /// Manage server list and all its settings
        /// </summary>
        private ServerDataManager _dataManager;

        /// <summary>
        /// Whether we are currently updating panels (synchronizing UI with model)
        /// </summary>
        private bool _updating;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="connection">Data source connection</param>
        public ServerListDesigner(IApplicationConnection connection)
        {
            // Layout stays suspended until ResumeLayout(true) at the end, so the many title, size
            // and state changes below do not each trigger a layout pass.
            SuspendLayout();
            #region Setup data manager

            // The manager must exist and be subscribed before the editor controls are built,
            // because each of them takes it as a constructor argument.
            _dataManager = new ServerDataManager(connection);
            _dataManager.ListSet += OnDataManagerListSet;
            _dataManager.ListSetFailed += OnDataManagerListSetFailed;
            _dataManager.ListChanged += OnDataManagerListChanged;
            #endregion
            #region Create controls

            // The editors are created before InitializeComponent because InitializeComponent adds
            // them to the panels and sets their Dock, Size and Name. If these fields were still
            // null at that point, those property sets would throw a NullReferenceException.
            _controlStructure = new StructureControl(_dataManager);
            _controlFilter = new FilterControl(_dataManager);
            _controlSorting = new SortingControl(_dataManager);
            _controlAttributes = new AttributesControl(_dataManager);
            _controlProperties = new ServerListProperties(_dataManager);

            // Only the sorting and filter editors expose a data-space control, so only they
            // forward custom-data requests to this designer.
            _controlSorting.DataSpaceControl.NeedCustomData += OnControlNeedCustomData;
            _controlFilter.DataSpaceControl.NeedCustomData += OnControlNeedCustomData;
            #endregion
            #region Setup UI

            InitializeComponent();

            // The shared image list replaces the null TitleImageList that InitializeComponent
            // assigns, so the TitleImageIndex values set there can resolve to images.
            System.Windows.Forms.ImageList lst = ImageManager.Singleton.ImageList;

            _panelStructure.TitleImageList = lst;
            _panelFilter.TitleImageList = lst;
            _panelSorting.TitleImageList = lst;
            _panelAttributes.TitleImageList = lst;
            _panelProperties.TitleImageList = lst;

            _list = null;
            _updating = false;

            // The filter, sorting and attributes panels share one checkbox caption and structure
            // has its own. The advanced panel gets none because InitializeComponent sets its
            // ShowCheckBox to false.
            string panelCaption = Resources.Strings.PANEL_COMBOBOX_TEXT_ENABLED;

            // These resource strings overwrite the literal titles written in InitializeComponent,
            // so the visible captions come from Resources.Strings.
            _panelStructure.TitleText = Resources.Strings.CAPTION_STRUCTURE_SELECTION_PANEL;
            _panelFilter.TitleText = Resources.Strings.CAPTION_FILTER_PANEL;
            _panelSorting.TitleText = Resources.Strings.CAPTION_SORTING_PANEL;
            _panelAttributes.TitleText = Resources.Strings.CAPTION_MEMBER_PROPERTIES_PANEL;
            _panelProperties.TitleText = Resources.Strings.CAPTION_ADVANCED_PANEL;

            _panelStructure.CheckBoxText = Resources.Strings.StructureSelectionPaneCheckboxCaption;
            _panelFilter.CheckBoxText = panelCaption;
            _panelSorting.CheckBoxText = panelCaption;
            _panelAttributes.CheckBoxText = panelCaption;

            // Only the structure panel starts expanded; the other four keep the Collapsed state
            // given in InitializeComponent.
            _panelStructure.PanelExpandState = Reporting.CollapsiblePanels.PanelExpandState.Expanded;

            // The advanced panel is not subscribed because it shows no checkbox.
            // OnPanelPanelCheckStateChanged therefore needs no branch for it.
            _panelStructure.PanelCheckStateChanged += OnPanelPanelCheckStateChanged;
            _panelFilter.PanelCheckStateChanged += OnPanelPanelCheckStateChanged;
            _panelSorting.PanelCheckStateChanged += OnPanelPanelCheckStateChanged;
            _panelAttributes.PanelCheckStateChanged += OnPanelPanelCheckStateChanged;

            _panelStructure.RecalculateSize();
            _panelFilter.RecalculateSize();
            _panelSorting.RecalculateSize();
            _panelAttributes.RecalculateSize();
            _panelProperties.RecalculateSize();

            // A Graphics object is needed only to measure text, and the using block disposes it
            // once the heights are computed.
            using (System.Drawing.Graphics grfx = this.CreateGraphics())
            {
                // MeasureString returns a SizeF, and ToSize truncates it. For example, a measured
                // height of 13.8 becomes 13, and adding 5 gives a minimum panel height of 18. The
                // measured width becomes the panel's Size width as well.
                System.Drawing.Size size = grfx.MeasureString("ABCDYy", _panelStructure.Font).ToSize();
                size.Height += 5;

                _panelStructure.MinimalPanelHeight = size.Height;
                _panelStructure.Size = size;

                _panelFilter.MinimalPanelHeight = size.Height;
                _panelFilter.Size = size;

                _panelSorting.MinimalPanelHeight = size.Height;
                _panelSorting.Size = size;

                _panelProperties.MinimalPanelHeight = size.Height;
                _panelProperties.Size = size;
            }

            // At this point _list is still null, so HasList is false and the advanced panel starts
            // disabled. The other panels follow ReadOnly and whatever the manager reports for the
            // connection.
            UpdateControls();
            ResumeLayout(true);
            #endregion
        }

        #endregion

        #region UI Designer

        /// <summary>
        /// Initialize UI
        /// </summary>
        private void InitializeComponent()
        {
            this._containerPanels = new Reporting.CollapsiblePanels.CollapsiblePanelContainer();
            this._panelStructure = new Reporting.CollapsiblePanels.CollapsiblePanel();
            this._panelFilter = new Reporting.CollapsiblePanels.CollapsiblePanel();
            this._panelSorting = new Reporting.CollapsiblePanels.CollapsiblePanel();
            this._panelAttributes = new Reporting.CollapsiblePanels.CollapsiblePanel();
            this._panelProperties = new Reporting.CollapsiblePanels.CollapsiblePanel();
            this._containerPanels.SuspendLayout();
            this._panelStructure.SuspendLayout();
            this._panelFilter.SuspendLayout();
            this._panelSorting.SuspendLayout();
            this._panelAttributes.SuspendLayout();
            this._panelProperties.SuspendLayout();
            this.SuspendLayout();
            // 
            // _containerPanels
            // 

            Reporting.CollapsiblePanels.CollapsiblePanelContainer.ActionOnAllCollapsedType actionOnAllCollapsedType1 = Reporting.CollapsiblePanels.CollapsiblePanelContainer.ActionOnAllCollapsedType.None;
            this._containerPanels.ActionOnAllCollapsed = actionOnAllCollapsedType1;
            this._containerPanels.AutoCollapse = true;
            this._containerPanels.AutoScrollMargin = new System.Drawing.Size(0, 2);
            this._containerPanels.BackColor = System.Drawing.SystemColors.Control;
            this._containerPanels.BottomBorder = 2;
            this._containerPanels.Controls.Add(this._panelStructure);
            this._containerPanels.Controls.Add(this._panelFilter);
            this._containerPanels.Controls.Add(this._panelSorting);
            this._containerPanels.Controls.Add(this._panelAttributes);
            this._containerPanels.Controls.Add(this._panelProperties);
            this._containerPanels.Cursor = System.Windows.Forms.Cursors.Default;
            this._containerPanels.Dock = System.Windows.Forms.DockStyle.Fill;
            this._containerPanels.LeftBorder = 0;
            this._containerPanels.Location = new System.Drawing.Point(0, 28);
            this._containerPanels.MaximizePanelsOnExpand = false;
            this._containerPanels.Name = "_containerPanels";
            this._containerPanels.PanelSpacing = 2;
            this._containerPanels.ResizeProportionalToCurrentSize = true;
            this._containerPanels.RightBorder = 0;
            this._containerPanels.Size = new System.Drawing.Size(472, 481);
            this._containerPanels.TabIndex = 0;
            this._containerPanels.TopBorder = 0;
            this._containerPanels.UseTotalClientAreaToDisplayPanels = true;
            // 
            // _panelStructure
            // 
            this._panelStructure.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this._panelStructure.BorderColor = System.Drawing.SystemColors.ControlDark;
            this._panelStructure.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._panelStructure.CheckBoxText = null;
            this._panelStructure.Controls.Add(this._controlStructure);
            this._panelStructure.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._panelStructure.Location = new System.Drawing.Point(0, 0);
            this._panelStructure.MinimalPanelHeight = 140;
            this._panelStructure.Name = "_panelStructure";
            Reporting.CollapsiblePanels.PanelCheckState panelCheckState1 = Reporting.CollapsiblePanels.PanelCheckState.Unchecked;
            this._panelStructure.PanelCheckState = panelCheckState1;
            Reporting.CollapsiblePanels.PanelExpandState panelExpandState1 = Reporting.CollapsiblePanels.PanelExpandState.Collapsed;
            this._panelStructure.PanelExpandState = panelExpandState1;
            Reporting.CollapsiblePanels.PanelType panelType1 = Reporting.CollapsiblePanels.PanelType.FullCollapse;
            this._panelStructure.PanelType = panelType1;
            this._panelStructure.Resizable = true;
            this._panelStructure.ShowCheckBox = true;
            this._panelStructure.Size = new System.Drawing.Size(468, 20);
            this._panelStructure.TabIndex = 7;
            this._panelStructure.TitleCollapsedBackgroundEndColour = System.Drawing.SystemColors.Control;
            this._panelStructure.TitleCollapsedBackgroundStartColour = System.Drawing.SystemColors.Control;
            this._panelStructure.TitleCollapsedTextColour = System.Drawing.SystemColors.ControlDarkDark;
            this._panelStructure.TitleExpandedBackgroundEndColour = System.Drawing.SystemColors.ActiveCaption;
            this._panelStructure.TitleExpandedBackgroundStartColour = System.Drawing.SystemColors.ActiveCaption;
            this._panelStructure.TitleExpandedTextColour = System.Drawing.Color.White;
            this._panelStructure.ImagesExpandCollapse = new int[] {
                325,
                288,
                324,
                289};
            this._panelStructure.TitleFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._panelStructure.TitleImageIndex = 230;
            this._panelStructure.TitleImageList = null;
            this._panelStructure.TitleText = "Structure Selection";
            // 
            // _controlStructure
            // 
            this._controlStructure.Dock = System.Windows.Forms.DockStyle.Fill;
            this._controlStructure.Location = new System.Drawing.Point(0, 18);
            this._controlStructure.MinimalSize = new System.Drawing.Size(0, 122);
            this._controlStructure.Name = "_controlStructure";
            this._controlStructure.Size = new System.Drawing.Size(466, 0);
            this._controlStructure.TabIndex = 1;
            // 
            // _panelFilter
            // 
            this._panelFilter.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this._panelFilter.BorderColor = System.Drawing.SystemColors.ControlDark;
            this._panelFilter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._panelFilter.CheckBoxText = null;
            this._panelFilter.Controls.Add(this._controlFilter);
            this._panelFilter.Location = new System.Drawing.Point(0, 22);
            this._panelFilter.MinimalPanelHeight = 18;
            this._panelFilter.Name = "_panelFilter";
            Reporting.CollapsiblePanels.PanelCheckState panelCheckState2 = Reporting.CollapsiblePanels.PanelCheckState.Unchecked;
            this._panelFilter.PanelCheckState = panelCheckState2;
            Reporting.CollapsiblePanels.PanelExpandState panelExpandState2 = Reporting.CollapsiblePanels.PanelExpandState.Collapsed;
            this._panelFilter.PanelExpandState = panelExpandState2;
            Reporting.CollapsiblePanels.PanelType panelType2 = Reporting.CollapsiblePanels.PanelType.FullCollapse;
            this._panelFilter.PanelType = panelType2;
            this._panelFilter.Resizable = true;
            this._panelFilter.ShowCheckBox = true;
            this._panelFilter.Size = new System.Drawing.Size(468, 20);
            this._panelFilter.TabIndex = 8;
            this._panelFilter.TitleCollapsedBackgroundEndColour = System.Drawing.SystemColors.Control;
            this._panelFilter.TitleCollapsedBackgroundStartColour = System.Drawing.SystemColors.Control;
            this._panelFilter.TitleCollapsedTextColour = System.Drawing.SystemColors.ControlDarkDark;
            this._panelFilter.TitleExpandedBackgroundEndColour = System.Drawing.SystemColors.ActiveCaption;
            this._panelFilter.TitleExpandedBackgroundStartColour = System.Drawing.SystemColors.ActiveCaption;
            this._panelFilter.TitleExpandedTextColour = System.Drawing.Color.White;
            this._panelFilter.ImagesExpandCollapse = new int[] {
                325,
                288,
                324,
                289};
            this._panelFilter.TitleFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._panelFilter.TitleImageIndex = 36;
            this._panelFilter.TitleImageList = null;
            this._panelFilter.TitleText = "Filter";
            // 
            // _controlFilter
            // 
            this._controlFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this._controlFilter.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._controlFilter.Location = new System.Drawing.Point(0, 18);
            this._controlFilter.MinimalSize = new System.Drawing.Size(0, 0);
            this._controlFilter.Name = "_controlFilter";
            this._controlFilter.Size = new System.Drawing.Size(466, 0);
            this._controlFilter.TabIndex = 1;
            // 
            // _panelSorting
            // 
            this._panelSorting.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this._panelSorting.BorderColor = System.Drawing.SystemColors.ControlDark;
            this._panelSorting.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._panelSorting.CheckBoxText = null;
            this._panelSorting.Controls.Add(this._controlSorting);
            this._panelSorting.Location = new System.Drawing.Point(0, 44);
            this._panelSorting.MinimalPanelHeight = 18;
            this._panelSorting.Name = "_panelSorting";
            Reporting.CollapsiblePanels.PanelCheckState panelCheckState3 = Reporting.CollapsiblePanels.PanelCheckState.Unchecked;
            this._panelSorting.PanelCheckState = panelCheckState3;
            Reporting.CollapsiblePanels.PanelExpandState panelExpandState3 = Reporting.CollapsiblePanels.PanelExpandState.Collapsed;
            this._panelSorting.PanelExpandState = panelExpandState3;
            Reporting.CollapsiblePanels.PanelType panelType3 = Reporting.CollapsiblePanels.PanelType.FullCollapse;
            this._panelSorting.PanelType = panelType3;
            this._panelSorting.Resizable = true;
            this._panelSorting.ShowCheckBox = true;
            this._panelSorting.Size = new System.Drawing.Size(468, 20);
            this._panelSorting.TabIndex = 9;
            this._panelSorting.TitleCollapsedBackgroundEndColour = System.Drawing.SystemColors.Control;
            this._panelSorting.TitleCollapsedBackgroundStartColour = System.Drawing.SystemColors.Control;
            this._panelSorting.TitleCollapsedTextColour = System.Drawing.SystemColors.ControlDarkDark;
            this._panelSorting.TitleExpandedBackgroundEndColour = System.Drawing.SystemColors.ActiveCaption;
            this._panelSorting.TitleExpandedBackgroundStartColour = System.Drawing.SystemColors.ActiveCaption;
            this._panelSorting.TitleExpandedTextColour = System.Drawing.Color.White;
            this._panelSorting.ImagesExpandCollapse = new int[] {
                325,
                288,
                324,
                289};
            this._panelSorting.TitleFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._panelSorting.TitleImageIndex = 431;
            this._panelSorting.TitleImageList = null;
            this._panelSorting.TitleText = "Sorting";
            // 
            // _controlSorting
            // 
            this._controlSorting.Dock = System.Windows.Forms.DockStyle.Fill;
            this._controlSorting.Location = new System.Drawing.Point(0, 18);
            this._controlSorting.MinimalSize = new System.Drawing.Size(0, 0);
            this._controlSorting.Name = "_controlSorting";
            this._controlSorting.Size = new System.Drawing.Size(466, 0);
            this._controlSorting.TabIndex = 1;
            // 
            // _panelAttributes
            // 
            this._panelAttributes.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this._panelAttributes.BorderColor = System.Drawing.SystemColors.ControlDark;
            this._panelAttributes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._panelAttributes.CheckBoxText = null;
            this._panelAttributes.Controls.Add(this._controlAttributes);
            this._panelAttributes.Location = new System.Drawing.Point(0, 66);
            this._panelAttributes.MinimalPanelHeight = 18;
            this._panelAttributes.Name = "_panelAttributes";
            Reporting.CollapsiblePanels.PanelCheckState panelCheckState4 = Reporting.CollapsiblePanels.PanelCheckState.Unchecked;
            this._panelAttributes.PanelCheckState = panelCheckState4;
            Reporting.CollapsiblePanels.PanelExpandState panelExpandState4 = Reporting.CollapsiblePanels.PanelExpandState.Collapsed;
            this._panelAttributes.PanelExpandState = panelExpandState4;
            Reporting.CollapsiblePanels.PanelType panelType4 = Reporting.CollapsiblePanels.PanelType.FullCollapse;
            this._panelAttributes.PanelType = panelType4;
            this._panelAttributes.Resizable = true;
            this._panelAttributes.ShowCheckBox = true;
            this._panelAttributes.Size = new System.Drawing.Size(468, 20);
            this._panelAttributes.TabIndex = 10;
            this._panelAttributes.TitleCollapsedBackgroundEndColour = System.Drawing.SystemColors.Control;
            this._panelAttributes.TitleCollapsedBackgroundStartColour = System.Drawing.SystemColors.Control;
            this._panelAttributes.TitleCollapsedTextColour = System.Drawing.SystemColors.ControlDarkDark;
            this._panelAttributes.TitleExpandedBackgroundEndColour = System.Drawing.SystemColors.ActiveCaption;
            this._panelAttributes.TitleExpandedBackgroundStartColour = System.Drawing.SystemColors.ActiveCaption;
            this._panelAttributes.TitleExpandedTextColour = System.Drawing.Color.White;
            this._panelAttributes.ImagesExpandCollapse = new int[] {
                325,
                288,
                324,
                289};
            this._panelAttributes.TitleFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._panelAttributes.TitleImageIndex = 193;
            this._panelAttributes.TitleImageList = null;
            this._panelAttributes.TitleText = "Element Properties";
            // 
            // _controlAttributes
            // 
            this._controlAttributes.Dock = System.Windows.Forms.DockStyle.Fill;
            this._controlAttributes.Location = new System.Drawing.Point(0, 18);
            this._controlAttributes.MinimalSize = new System.Drawing.Size(0, 0);
            this._controlAttributes.Name = "_controlAttributes";
            this._controlAttributes.Size = new System.Drawing.Size(466, 0);
            this._controlAttributes.TabIndex = 1;
            // 
            // _panelProperties
            // 
            this._panelProperties.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this._panelProperties.BorderColor = System.Drawing.SystemColors.ControlDark;
            this._panelProperties.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._panelProperties.CheckBoxText = null;
            this._panelProperties.Controls.Add(this._controlProperties);
            this._panelProperties.Location = new System.Drawing.Point(0, 88);
            this._panelProperties.MinimalPanelHeight = 18;
            this._panelProperties.Name = "_panelProperties";
            Reporting.CollapsiblePanels.PanelCheckState panelCheckState5 = Reporting.CollapsiblePanels.PanelCheckState.Unchecked;
            this._panelProperties.PanelCheckState = panelCheckState5;
            Reporting.CollapsiblePanels.PanelExpandState panelExpandState5 = Reporting.CollapsiblePanels.PanelExpandState.Collapsed;
            this._panelProperties.PanelExpandState = panelExpandState5;
            Reporting.CollapsiblePanels.PanelType panelType5 = Reporting.CollapsiblePanels.PanelType.FullCollapse;
            this._panelProperties.PanelType = panelType5;
            this._panelProperties.Resizable = true;
            this._panelProperties.ShowCheckBox = false;
            this._panelProperties.Size = new System.Drawing.Size(468, 26);
            this._panelProperties.TabIndex = 11;
            this._panelProperties.TitleCollapsedBackgroundEndColour = System.Drawing.SystemColors.Control;
            this._panelProperties.TitleCollapsedBackgroundStartColour = System.Drawing.SystemColors.Control;
            this._panelProperties.TitleCollapsedTextColour = System.Drawing.SystemColors.ControlDarkDark;
            this._panelProperties.TitleExpandedBackgroundEndColour = System.Drawing.SystemColors.ActiveCaption;
            this._panelProperties.TitleExpandedBackgroundStartColour = System.Drawing.SystemColors.ActiveCaption;
            this._panelProperties.TitleExpandedTextColour = System.Drawing.Color.White;
            this._panelProperties.ImagesExpandCollapse = new int[] {
                325,
                288,
                324,
                289};
            this._panelProperties.TitleFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._panelProperties.TitleImageIndex = 71;
            this._panelProperties.TitleImageList = null;
            this._panelProperties.TitleText = "Advanced";
            // 
            // _controlProperties
            // 
            this._controlProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this._controlProperties.Location = new System.Drawing.Point(0, 18);
            this._controlProperties.Name = "_controlProperties";
            this._controlProperties.Size = new System.Drawing.Size(466, 0);
            this._controlProperties.TabIndex = 2;
            // 
            // ListDesigner
            // 
            this.AutoScroll = true;
            this.Controls.Add(this._containerPanels);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Name = "ListDesigner";
            this.Size = new System.Drawing.Size(472, 509);
            this._containerPanels.ResumeLayout(false);
            this._panelStructure.ResumeLayout(false);
            this._panelFilter.ResumeLayout(false);
            this._panelSorting.ResumeLayout(false);
            this._panelAttributes.ResumeLayout(false);
            this._panelProperties.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region IListDesigner

        #region Properties

        /// <summary>
        /// Returns whether the control has any kind of validation error
        /// </summary>
        public bool HasErrors
        {
            // Validation state lives entirely in the shared data manager, not in this control.
            get { return _dataManager.HasErrors; }
        }

        /// <summary>
        /// Gets buttons that need to be displayed along with the container form
        /// </summary>
        public ListDesignerContainer.Buttons Buttons
        {
            // The value is constant, so the container form shows all of its buttons no matter
            // which list or mode is active.
            get { return ListDesignerContainer.Buttons.All; }
        }

        /// <summary>
        /// Sets connection to OLAP database
        /// </summary>
        public IApplicationConnection Connection
        {
            // The property is write-only. The new connection goes straight to the manager, and no
            // UI refresh is triggered here.
            set { _dataManager.ApplicationConnection = value; }
        }

        /// <summary>
        /// Whether unsaved changes exist
        /// </summary>
        public bool Dirty
        {
            // The flag is cleared by SelectList and by a successful SaveList. The shown code never
            // sets it to true; only code outside this file does.
            get { return _dataManager.Dirty; }
        }

        /// <summary>
        /// Whether the designer is in read-only mode
        /// </summary>
        public bool ReadOnly { get; set; }

        /// <summary>
        /// Whether we have a list currently set
        /// </summary>
        public bool HasList
        {
            // _list is assigned only in SelectList, so this is false after construction and after
            // DeselectList.
            get { return _list != null; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reset list designer to 'uninitialized' state
        /// </summary>
        /// <returns>Whether the operation was successful</returns>
        public bool DeselectList()
        {
            // Passing null takes SelectList's null branch, which clears the manager's list,
            // context and model and resets Dirty.
            return SelectList(null);
        }

        /// <summary>
		/// Set existing list to designer
		/// </summary>
		/// <param name="newList">List to set</param>
		/// <returns>Whether the operation has succeeded</returns>
		public bool SelectList(IList newList)
		{
			try
			{
                // The chained assignment stores _list first and then hands the same reference to
                // the manager. If the manager's setter throws, _list already holds the new list
                // while the catch block returns false.
                _dataManager.List = _list = newList;
 				// Setup list metadata
                if (_list == null)
                {
                    // With no list, the context and model are cleared together so the manager
                    // keeps no metadata from the previous list.
                    _dataManager.ListContext = null;
                    _dataManager.ServerListModel = null;
                }
                else
                {
                    _dataManager.ListContext = _list.ContextObject;
                    // The "as" cast yields null instead of throwing when the list's model is not a
                    // ServerListModel.
                    _dataManager.ServerListModel = _list.Model as Server.ServerListModel;
                }

                // Selecting a list resets Dirty, so a freshly loaded list reports no unsaved
                // changes.
                _dataManager.Dirty = false;

                //Make available singleton instance of ICommonDataManager for internal list designers dialogs
                Helpers.DataDialogs.DataManager = _dataManager;
			}
			catch (Exception ex)
			{
                // Any failure is shown to the user through the application's message service, and
                // false is returned instead of rethrowing.
                _dataManager.ApplicationContext.Messages.Error(Resources.Strings.ERROR_SHOWING_LIST + " " + Resources.Strings.ERROR_DETAILS, ex);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Save list to database
		/// </summary>
		/// <returns>Whether the operation has succeeded</returns>
		public bool SaveList()
		{
            // The result starts as false so that the exception path returns false.
            bool result = false;
			try
			{
				result = _list.Update();

                // Dirty is cleared only when Update reports success. A false result leaves the
                // unsaved-changes flag as it was.
                if (result == true)
                {
                    _dataManager.Dirty = false;
                }
			}
			catch (Exception ex)
			{
                _dataManager.ApplicationContext.Messages.Error(Resources.Strings.ERROR_SAVING_LIST + " " + Resources.Strings.ERROR_DETAILS, ex);
			}
            return result;
		}

		/// <summary>
		/// Show help
		/// </summary>
		/// <returns>Whether the help has been displayed</returns>
		public bool ShowHelp()
		{
            bool result = false;

			// Set the help default topic
			try
			{
                // The first expanded panel in top-to-bottom order picks the help topic. If no
                // panel is expanded, no help opens, yet the method still returns true.
                if (_panelStructure.PanelExpandState == Reporting.CollapsiblePanels.PanelExpandState.Expanded)
                {
                    _dataManager.ApplicationContext.ApplicationHelp.Open(HelpIDs.HID_LISTDESIGNER_STRUCTUREBAR);
                }
                else if (_panelFilter.PanelExpandState == Reporting.CollapsiblePanels.PanelExpandState.Expanded)
                {
                    _dataManager.ApplicationContext.ApplicationHelp.Open(HelpIDs.HID_LISTDESIGNER_FILTERBAR);
                }
                else if (_panelSorting.PanelExpandState == Reporting.CollapsiblePanels.PanelExpandState.Expanded)
                {
                    _dataManager.ApplicationContext.ApplicationHelp.Open(HelpIDs.HID_LISTDESIGNER_SORTINGBAR);
                }
                else if (_panelAttributes.PanelExpandState == Reporting.CollapsiblePanels.PanelExpandState.Expanded)
                {
                    _dataManager.ApplicationContext.ApplicationHelp.Open(HelpIDs.HID_LISTDESIGNER_ATTRIBUTEBAR);
                }
                else if (_panelProperties.PanelExpandState == Reporting.CollapsiblePanels.PanelExpandState.Expanded)
                {
                    _dataManager.ApplicationContext.ApplicationHelp.Open(HelpIDs.HID_LISTDESIGNER_ADVANCEDBAR);
                }

                result = true;
            }
			catch (Exception ex)
			{
                _dataManager.ApplicationContext.Messages.Error(Resources.Strings.ERROR_SHOWING_HELP + " " + Resources.Strings.ERROR_DETAILS, ex);
			}
            return result;
		}

        /// <summary>
        /// Expand corresponding panel in the designer
        /// </summary>
        /// <param name="panel">Panel to open</param>
        public void ShowPanel(int panel)
        {
            // Open corresponding panel
            Panel panelType = (Panel)panel;
            // The integer is cast to Panel without checking its range. Values 0 to 4 expand
            // Structure through Properties, and any other value matches no case and does nothing.
            // The method only expands a panel; it never collapses the others itself.
            switch (panelType)
            {
                case Panel.Structure:
                    _panelStructure.PanelExpandState = Reporting.CollapsiblePanels.PanelExpandState.Expanded;
                    break;
                case Panel.Filter:
                    _panelFilter.PanelExpandState = Reporting.CollapsiblePanels.PanelExpandState.Expanded;
                    break;
                case Panel.Sorting:
                    _panelSorting.PanelExpandState = Reporting.CollapsiblePanels.PanelExpandState.Expanded;
                    break;
                case Panel.Attributes:
                    _panelAttributes.PanelExpandState = Reporting.CollapsiblePanels.PanelExpandState.Expanded;
                    break;
                case Panel.Properties:
                    _panelProperties.PanelExpandState = Reporting.CollapsiblePanels.PanelExpandState.Expanded;
                    break;
            }
        }

        #endregion

        #endregion

        #region Data manager event handlers

        /// <summary>
        /// Update UI to reflect loaded list contents
        /// </summary>
        /// <param name="sender">Object initiated event</param>
        /// <param name="e">Event arguments</param>
        private void OnDataManagerListSet(object sender, EventArgs e)
        {
            // Fires when the manager reports that a list was set, so the panels are rebuilt from
            // the new list's settings.
            UpdateControls();
		}

        /// <summary>
        /// List load failed
        /// </summary>
        /// <param name="sender">Object initiated event</param>
        /// <param name="e">Event arguments</param>
        private void OnDataManagerListSetFailed(object sender, ErrorEventArgs e)
        {
            // The error is reported first, the panels are then refreshed from whatever state the
            // manager holds, and finally the advanced panel is forced open.
            _dataManager.ApplicationContext.Messages.Error(Resources.Strings.ERROR_LIST_INITIALIZATION_FAILED, e.Exception);

            UpdateControls();
            _panelProperties.PanelExpandState = Reporting.CollapsiblePanels.PanelExpandState.Expanded;
        }

        /// <summary>
        /// Update UI and notify listeners about the list change
        /// </summary>
        /// <param name="sender">Object initiated event</param>
        /// <param name="e">Event arguments</param>
        private void OnDataManagerListChanged(object sender, Olap.ObjectModel.ListEventArgs e)
        {
            // The UI is refreshed before ListChanged is raised, so subscribers see panels that
            // already match the change. The event is re-raised with this designer's _list rather
            // than the manager's arguments.
            UpdateControls();

            // Raising is skipped when nothing has subscribed.
            if (ListChanged != null)
            {
                ListChanged(this, new Olap.ObjectModel.ListEventArgs(_list));
            }
        }
        #endregion

        #region Internal methods

        #region Controling and synchronizing UI

        /// <summary>
        /// Display current list if one is defined
        /// </summary>
        private void UpdateControls()
        {
            // The server state counts as erroneous when the manager lacks any one of the
            // hierarchy, dimension or cube. That disables the structure, filter, sorting and
            // attributes panels.
            bool erroneousServer = _dataManager == null || (_dataManager.OlapHierarchy == null || 
                                                             _dataManager.Dimension == null || 
                                                             _dataManager.Cube == null);
            // While this flag is set, OnPanelPanelCheckStateChanged ignores any check-state events
            // raised by the assignments below. That keeps the editors from being toggled during a
            // refresh.
            _updating = true;

            #region Set structure

            Server.StructureSelection structure = _dataManager.GetStructure(false);
            
            _panelStructure.Enabled = !ReadOnly && !erroneousServer;
            // The structure mapping is inverted relative to the filter and sorting panels. Enable
            // == true shows Unchecked, and Enable == false shows Checked. This matches the
            // negation in OnPanelPanelCheckStateChanged, where Checked sets EnableStructure to
            // false.
            _panelStructure.PanelCheckState = structure == null || ReadOnly ? 
                PanelCheckState.Disabled : 
                (bool)structure.Enable ? 
                    PanelCheckState.Unchecked : 
                    PanelCheckState.Checked;
            #endregion
            #region Set filter

            Server.ComplexFilter filter = _dataManager.GetFilter(false);
            _panelFilter.Enabled = !ReadOnly && !erroneousServer;
            // A missing filter or read-only mode shows Disabled; otherwise the check mark mirrors
            // filter.Enable directly.
            _panelFilter.PanelCheckState = filter == null || ReadOnly ?
                PanelCheckState.Disabled :
                (bool)filter.Enable ?
                    PanelCheckState.Checked :
                    PanelCheckState.Unchecked;
            #endregion
            #region Set sorting

            Server.Sorting sorting = _dataManager.GetSorting(false);
            _panelSorting.Enabled = !ReadOnly && !erroneousServer;
            // Sorting follows the same rule as the filter panel: Disabled when it is absent or the
            // designer is read-only, otherwise Checked exactly when Enable is true.
            _panelSorting.PanelCheckState = sorting == null || ReadOnly ?
                PanelCheckState.Disabled :
                (bool)sorting.Enable ?
                    PanelCheckState.Checked :
                    PanelCheckState.Unchecked;
            #endregion
            #region Set attributes

            IMemberPropertiesTransformer attributes = _dataManager.MemberProperties;
            _panelAttributes.Enabled = !ReadOnly && !erroneousServer;
            // Attributes also become Disabled when the transformer holds zero member properties.
            // Enable here is a plain bool and needs no cast.
            _panelAttributes.PanelCheckState = attributes == null || attributes.MemberPropertiesCount == 0 || ReadOnly ?
                PanelCheckState.Disabled :
                attributes.Enable ?
                    PanelCheckState.Checked :
                    PanelCheckState.Unchecked;
            #endregion
            #region Set properties

            // The advanced panel depends on whether a list is selected rather than on the server
            // state, so it stays usable when the hierarchy, dimension or cube is missing.
            _panelProperties.Enabled = !ReadOnly && HasList;

            // When a list is selected but the server metadata is incomplete, the advanced panel is
            // opened. In that case it is the only panel still enabled.
            if (erroneousServer && HasList)
            {
                _panelProperties.PanelExpandState = Reporting.CollapsiblePanels.PanelExpandState.Expanded;
            }
            #endregion

            // Clearing the flag re-enables handling of panel checkbox changes made by the user.
            _updating = false;
		}

        #endregion

        #region Event handlers

        /// <summary>
        /// Forward the custom data request to the parent form
        /// </summary>
        /// <param name="sender">Event initiator</param>
        /// <param name="e">Event argument</param>
        private void OnControlNeedCustomData(object sender, CustomDataEventArgs e)
        {
            // The original event arguments are passed on unchanged with this designer as sender.
            // Whatever the parent sets on e therefore reaches the data-space control that asked
            // for it.
            if (NeedCustomData != null)
            {
                NeedCustomData(this, e);
            }
        }
        #endregion

        /// <summary>
        /// Update controls to reflect panel state changes
        /// </summary>
        /// <param name="sender">Object initiated event</param>
        /// <param name="e">Event arguments</param>
        private void OnPanelPanelCheckStateChanged(object sender, Reporting.CollapsiblePanels.CollapsiblePanelEventArgs e)
        {
            // Events raised while UpdateControls is synchronizing the panels come from the model
            // itself, so they are not written back.
            if (_updating) return;

            // Only Checked counts as enabled; both Unchecked and Disabled give false.
            bool enabled = e.GetPanel.PanelCheckState == Reporting.CollapsiblePanels.PanelCheckState.Checked;

            if (e.GetPanel == _panelStructure)
            {
                // The negation mirrors UpdateControls: a checked structure panel means
                // EnableStructure is false.
                _controlStructure.EnableStructure = !enabled; 
                return;
            }

            if (e.GetPanel == _panelFilter)
            {
                _controlFilter.EnableFilter = enabled; 
                return;
            }

            if (e.GetPanel == _panelSorting)
            {
                _controlSorting.EnableSorting = enabled; 
                return;
            }

            // The panels are matched by reference, and the method returns after the first match.
            // The advanced panel is never subscribed, so no branch handles it.
            if (e.GetPanel == _panelAttributes)
            {
                _controlAttributes.EnableAttributes = enabled; 
                return;
            }
        }

        #endregion
    }
}
