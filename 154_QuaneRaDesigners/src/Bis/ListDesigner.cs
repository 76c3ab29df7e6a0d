using Torvodex.Olap.ObjectModel;
using EltaNor.CollapsiblePanels;
using EltaNor.Controls.DesignerCommon;
using EltaNor.FormulaEditor;
using QuaneRa.Executor.ListObjectModel;
using QuaneRa.Designers.Resources;
using QuateTo.Controls;
using EltaNor.Common;
using System;

namespace QuaneRa.Designers.Bis
{
    /// <summary>
    /// Panel designer for Bis lists 
    /// </summary>
    public class ListDesigner : ListDesignerBase, IListDesigner
    {
        #region Fields

        private readonly DataProvider _dataProvider;

        private IBISList _list;
        private IApplicationConnection _connection;

        private bool _dirty, _checkStateBeingUpdated;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ListDesigner"/> class.
        /// </summary>
        /// <param name="connection">The connection.</param>
        public ListDesigner(IApplicationConnection connection)
        {
            _connection = connection;
            _checkStateBeingUpdated = false;

            _dataProvider = new DataProvider();
            _dataProvider.ApplicationConnection = _connection;

            ColumnsPanel.CheckBoxText = Strings.PANEL_COMBOBOX_TEXT_ENABLED;
            ColumnsPanel.PanelCheckStateChanged += OnPanelCheckStateChanged;
            ColumnsControl.Changed += OnListDefinitionChanged;
            ColumnsControl.SetDataProvider(_dataProvider);

            ParametersPanel.CheckBoxText = Strings.PANEL_COMBOBOX_TEXT_ENABLED;
            ParametersPanel.PanelCheckStateChanged += OnPanelCheckStateChanged;
            ParametersControl.Changed += OnListDefinitionChanged;
            ParametersControl.SetDataProvider(_dataProvider);

            SortingPanel.CheckBoxText = Strings.PANEL_COMBOBOX_TEXT_ENABLED;
            SortingPanel.PanelCheckStateChanged += OnPanelCheckStateChanged;
            SortingControl.Changed += OnListDefinitionChanged;
            SortingControl.SetDataProvider(_dataProvider);

            AdvancedControl.Changed += OnListDefinitionChanged;
            AdvancedControl.GeneralPropertyChanged += OnGeneralPropertyChanged;
            AdvancedControl.SetDataProvider(_dataProvider);
        }

        /// <summary>
        /// Handles the PanelCheckStateChanged event of the data list panel
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Event arguments</param>
        private void OnPanelCheckStateChanged(object sender, CollapsiblePanelEventArgs e)
        {
            // The data provider keeps the model of the last selected list after DeselectList, so
            // events arriving without a list must not touch it.
            if (_list == null)
                return;

            // User checkstate
            if (!_checkStateBeingUpdated)
            {
                var panel = e.GetPanel;
                var enable = panel.PanelCheckState == PanelCheckState.Checked;

                if (panel == ColumnsPanel)
                    _dataProvider.ListModelColumns.Enable = enable;

                else if (panel == ParametersPanel)
                    _dataProvider.ListModelParameters.Enable = enable;

                else if (panel == SortingPanel)
                    _dataProvider.ListModelSorting.Enable = enable;

                // Enabled states follow the new Enable flag before listeners are told of the
                // change.
                UpdatePanelsEnabledState();
                RaiseListChanged();
            }
        }

        /// <summary>
        /// Handles the Changed event of the pane controls
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnListDefinitionChanged(object sender, EventArgs e)
        {
            // Check states are refreshed after a pane edit because adding the first item or
            // removing the last one moves a panel between Disabled and Checked or Unchecked.
            RaiseListChanged();
            UpdatePanelsCheckState();
        }

        /// <summary>
        /// Handles the event <see cref="AdvancedListUserControl.GeneralPropertyChanged"/>
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnGeneralPropertyChanged(object sender, EventArgs e)
        {
            // A general property can change the location, so all panes are reloaded and their
            // states recomputed.
            ReloadPanes();
        }

        #endregion

        #region Public properties, inherited from IFunctionDesigner

        /// <summary>
        /// Supported buttons
        /// </summary>
        public ListDesignerContainer.Buttons Buttons
        {
            get
            {
                return ListDesignerContainer.Buttons.All;
            }
        }

        /// <summary>
        /// Pobject model connection
        /// </summary>
        public IApplicationConnection Connection
        {
            set
            {
                _connection = value;
                _dataProvider.ApplicationConnection = value;
            }
        }

        /// <summary>
        /// Flag indicating that one or more items was changed since last save
        /// </summary>
        public bool Dirty
        {
            get
            {
                return _dirty;
            }
        }
        /// <summary>
        /// Gets a value indicating whether the list can be edited.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if list can be edited; otherwise, <c>false</c>.
        /// </value>
        public bool ListCanBeEdited
        {
            get
            {
                if (_list == null)
                    return false;

                // True when the model holds no formula values, or when AllowFormulas is true. For
                // example, 3 formula properties with AllowFormulas false gives false.
                return GetFormulasCountInList() <= 0 || _dataProvider.AllowFormulas;
            }
        }
        /// <summary>
        /// Flag indicating that one of the panes has errors
        /// </summary>
        public bool HasErrors
        {
            get
            {
                return ColumnsControl.HasErrors || AdvancedControl.HasErrors || ParametersControl.HasErrors ||
                    SortingControl.HasErrors;
            }
        }
        #endregion

        #region Public methods, inherited from IListDesigner

        /// <summary>
        /// Selects the list in the designer and reloads the containers state
        /// </summary>
        /// <param name="list">List to be selected</param>
        public bool SelectList(IList list)
        {
            // A null or non-BIS list deselects the current one and still reports success.
            _list = list as IBISList;
            if (_list == null)
                return DeselectList();

            // The data provider must carry the new context and model before the panes reload,
            // since every pane was given this provider. ListModel becomes null when the model is
            // not a BISListModel.
            _dataProvider.ContextObject = _list.ContextObject;
            _dataProvider.ListModel = _list.Model as BISListModel;

            Enabled = true;
            _dirty = false;

            // reload panes
            InitializeCaptions();
            ReloadPanes();

            // ReloadPanes has already opened the Advanced pane at this point, and the other panes
            // stay disabled.
            if (AdvancedControl.HasLocationErrors)
                _connection.Parent.Messages.Error(Strings.ERROR_LIST_INITIALIZATION_FAILED);

            return true;
        }



        /// <summary>
        /// Removes the list from the designer and reloads the containers state
        /// </summary>
        public bool DeselectList()
        {
            // The list is cleared first so UpdatePanelsCheckState below sets every panel to
            // Disabled.
            _list = null;
            ColumnsControl.Unload();
            AdvancedControl.Unload();
            SortingControl.Unload();
            ParametersControl.Unload();

            Enabled = false;

            UpdatePanelsCheckState();
            return true;
        }

        /// <summary>
        /// Saves the currently selected list
        /// </summary>
        public bool SaveList()
        {
            var ok = false;
            try
            {
                // Dirty is cleared only when Update reports success. An exception is shown to the
                // user, returns false and leaves Dirty set.
                ok = _list.Update();
                if (ok)
                {
                    _dirty = false;
                }
            }
            catch (Exception ex)
            {
                _connection.Parent.Messages.Error(Strings.ERROR_SAVING_LIST + " " + Strings.ERROR_DETAILS, ex);
            }

            return ok;
        }

        /// <summary>
        /// Shows the help dialog of the selected panel
        /// </summary>
        public bool ShowHelp()
        {
            var panel = PanelType.Parameters;
            // With no panel expanded, the general topic of the list definition dialog opens.
            if (GetShownPanel(out panel))
            {
                switch (panel)
                {
                    case PanelType.Advanced:
                        _connection.Parent.ApplicationHelp.Open(HelpIDs.HID_BISLISTDESIGNER_ADVANCED);
                        break;
                    case PanelType.Columns:
                        _connection.Parent.ApplicationHelp.Open(HelpIDs.HID_BISLISTDESIGNER_COLUMNS);
                        break;
                    case PanelType.Parameters:
                        _connection.Parent.ApplicationHelp.Open(HelpIDs.HID_BISLISTDESIGNER_PARAMETERS);
                        break;
                    case PanelType.Sorting:
                        _connection.Parent.ApplicationHelp.Open(HelpIDs.HID_BISLISTDESIGNER_SORTING);
                        break;
                }

            }

            else
            {
                _connection.Parent.ApplicationHelp.Open(HelpIDs.HID_BISLISTDESIGNER_MAIN);
            }

            return true;
        }

        /// <summary>
        /// Shows a panel
        /// </summary>
        /// <param name="panel"></param>
        public void ShowPanel(int panel)
        {
            // Values outside PanelType throw ArgumentOutOfRangeException from the typed overload.
            ShowPanel((PanelType)panel);
        }

        /// <summary>
        /// Flag indicating read-only mode
        /// </summary>
        public bool ReadOnly { get; set; }

        /// <summary>
        /// Flag indicating if a selected item exists
        /// </summary>
        public bool HasList
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// This event is raised whenever some list object was changed.
        /// It is expected that ListDesignerContainer will propagate the event on ApplicationProject level,
        /// which will handle processing after a list was changed.
        /// </summary>
        public event ListEventHandler ListChanged;

        /// <summary>
        /// This event is raised when equired custom data properties are empty.
        /// It is expected that PrintDesignerContainer will propagate the event on ApplicationProject level,
        /// which will handle filling of custom data properies.
        /// </summary>
        public event CustomDataEventHandler NeedCustomData;

        #endregion

        #region Private methods

        /// <summary>
        /// Initializes captions of list model scanner
        /// </summary>
        private void InitializeCaptions()
        {
            // Collects every formula-typed value and lets the formula parser turn each
            // FormulaUName into a caption written back onto its element.
            var scanner = _list.Model.GetScanner(false, (valueType, typedValue) => typedValue.Type == QuaneRa.Executor.ListObjectModel.ValueType.Formula);
            _connection.Parent.FormulaParser.ToCaption<TypedBase>(scanner.Formulas, _list.ContextObject, element => element.FormulaUName, (element, caption) => { element.Caption = caption; });
        }

        /// <summary>
        /// Reloads data in the panes
        /// </summary>
        private void ReloadPanes()
        {
            // Advanced is reloaded first because HasLocationErrors comes from it, and it is read
            // right after this and inside both Update methods.
            AdvancedControl.Reload();

            UpdatePanelsCheckState();
            UpdatePanelsEnabledState();

            // additional functionality
            if (AdvancedControl.HasLocationErrors)
            {
                // With location errors the other panes are not reloaded and stay disabled. Only
                // the Advanced pane is opened, so the location can be corrected.
                ShowPanel(PanelType.Advanced);

                return;
            }

            ColumnsControl.Reload();
            ParametersControl.Reload();
            SortingControl.Reload();

            // Columns is expanded only when no panel is open, so a reload keeps the pane the user
            // had open.
            if (GetExpandedPanel() == null)
                ShowPanel(PanelType.Columns);
        }

        /// <summary>
        /// Gets the expanded panel
        /// </summary>
        private CollapsiblePanel GetExpandedPanel()
        {
            // Returns the first expanded panel in Controls order, or null.
            foreach (var control in ContainerControl.Controls)
            {
                var panel = control as CollapsiblePanel;
                if (panel != null && panel.PanelExpandState == PanelExpandState.Expanded)
                    return panel;
            }

            return null;
        }

        /// <summary>
        /// Gets the properties count from list definition
        /// </summary>
        private int GetFormulasCountInList()
        {
            // Counts the formula-typed properties of the model. Zero means the list holds no
            // formulas.
            var scanner = _list.Model.GetScanner(false, (valueType, typedValue) => typedValue.Type == QuaneRa.Executor.ListObjectModel.ValueType.Formula);
            return scanner.Properties.Count;
        }



        /// <summary>
        /// Raises the NeedCustomData event
        /// </summary>
        private void RaiseNeedCustomData()
        {
            var handler = NeedCustomData;
            if (handler != null)
                handler(this, new CustomDataEventArgs(_list.Alias.UniqueName, string.Empty));
        }

        /// <summary>
        /// Raises the list changed event
        /// </summary>
        private void RaiseListChanged()
        {
            // Dirty is set even when errors suppress the event. Listeners hear about the change
            // only once every pane is free of errors.
            _dirty = true;

            if (HasErrors)
                return;

            var handler = ListChanged;
            if (handler != null)
                handler(this, new ListEventArgs(_list));
        }

        /// <summary>
        /// Updates the enabled state of each list pane on the container
        /// </summary>
        private void UpdatePanelsEnabledState()
        {
            // Without a list, or with location errors, whole panels are disabled. The Advanced
            // panel is never changed here.
            if (_list == null || AdvancedControl.HasLocationErrors)
            {
                ColumnsPanel.Enabled = false;
                ParametersPanel.Enabled = false;
                SortingPanel.Enabled = false;
                return;
            }

            ColumnsPanel.Enabled = true;
            ParametersPanel.Enabled = true;
            SortingPanel.Enabled = true;

            // The panels stay enabled so their checkboxes work, while the inner controls follow
            // each Enable flag. Sorting is always editable.
            ColumnsControl.Enabled = _dataProvider.ListModelColumns.Enable;
            ParametersControl.Enabled = _dataProvider.ListModelParameters.Enable;
            SortingControl.Enabled = true;
        }

        /// <summary>
        /// Updates the check state of each pane on the container
        /// </summary>
        private void UpdatePanelsCheckState()
        {
            // Set while check states are written here, so OnPanelCheckStateChanged ignores any
            // change event these assignments raise and does not write them back to the model as
            // user choices.
            _checkStateBeingUpdated = true;

            if (_list == null || AdvancedControl.HasLocationErrors)
            {
                ColumnsPanel.PanelCheckState = PanelCheckState.Disabled;
                ParametersPanel.PanelCheckState = PanelCheckState.Disabled;
                SortingPanel.PanelCheckState = PanelCheckState.Disabled;
            }
            else
            {
                // An empty collection shows Disabled, so its checkbox cannot be toggled. Otherwise
                // the box mirrors the Enable flag.
                if (_dataProvider.ListModelColumns.Count == 0)
                    ColumnsPanel.PanelCheckState = PanelCheckState.Disabled;
                else
                    ColumnsPanel.PanelCheckState = _dataProvider.ListModelColumns.Enable ? PanelCheckState.Checked : PanelCheckState.Unchecked;

                if (_dataProvider.ListModelParameters.Count == 0)
                    ParametersPanel.PanelCheckState = PanelCheckState.Disabled;
                else
                    ParametersPanel.PanelCheckState = _dataProvider.ListModelParameters.Enable ? PanelCheckState.Checked : PanelCheckState.Unchecked;

                if (_dataProvider.ListModelSorting.Count == 0)
                    SortingPanel.PanelCheckState = PanelCheckState.Disabled;
                else
                    SortingPanel.PanelCheckState = _dataProvider.ListModelSorting.Enable ? PanelCheckState.Checked : PanelCheckState.Unchecked;
            }

            _checkStateBeingUpdated = false;
        }

        /// <summary>
        /// Shows the requested panel on the designer
        /// </summary>
        private void ShowPanel(PanelType panel)
        {
            switch (panel)
            {
                case PanelType.Columns:
                    ColumnsPanel.PanelExpandState = PanelExpandState.Expanded;
                    break;

                case PanelType.Parameters:
                    ParametersPanel.PanelExpandState = PanelExpandState.Expanded;
                    break;

                case PanelType.Sorting:
                    SortingPanel.PanelExpandState = PanelExpandState.Expanded;
                    break;

                case PanelType.Advanced:
                    AdvancedPanel.PanelExpandState = PanelExpandState.Expanded;
                    break;

                default:
                    throw new ArgumentOutOfRangeException("panel");
            }
        }

        /// <summary>
        /// Determines which panel is shown
        /// </summary>
        private bool GetShownPanel(out PanelType expandedPanel)
        {
            // The order of the checks decides the result when more than one panel is expanded.
            // False means none is.
            expandedPanel = PanelType.Parameters;

            if (ColumnsPanel.PanelExpandState == PanelExpandState.Expanded)
                expandedPanel = PanelType.Columns;

            else if (ParametersPanel.PanelExpandState == PanelExpandState.Expanded)
                expandedPanel = PanelType.Parameters;

            else if (AdvancedPanel.PanelExpandState == PanelExpandState.Expanded)
                expandedPanel = PanelType.Advanced;

            else if (SortingPanel.PanelExpandState == PanelExpandState.Expanded)
                expandedPanel = PanelType.Sorting;

            else
                return false;

            return true;
        }

        /// <summary>
        /// Designer layout of the control
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            Name = "ListDesigner";
            Size = new System.Drawing.Size(472, 503);
            ResumeLayout(false);
        }

        #endregion Private methods
    }
}
