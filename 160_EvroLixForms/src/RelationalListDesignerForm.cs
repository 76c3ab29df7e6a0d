/*
 * Edits the settings of a relational list's model inside a dialog that hosts a SQL generator
 * control. The settings are the database alias (a name or a formula), one SQL query per provider
 * type, a row limit, and the line-number-as-index and writable flags. The caller sets List, and
 * optionally ReportObjectContext, then calls Initialize and Reload. Reload copies the model into
 * the controls and caches each visited provider's query text in _listQuery. Picking another
 * provider in the lvDbType tree saves the current statement into that cache and reloads. OK writes
 * the alias, the cached queries and the flags back to the model, while the generator's option
 * flags are kept in the current user's registry.
 */
using System.Windows.Forms;

namespace EvroLix.Forms
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using AxEvroLix.InteropSqlGenerator;
    using Microsoft.Win32;
    using AlnoLix.ServerAPI;
    using QuateTo.Controls;
    using QuateTo.ObjectModel;
    using QuaneRa.Executor.ListObjectModel;
    using QuaneRaControls;
    using Torvodex.Olap.ObjectModel;
    using EltaNor.Common;
    using EltaNor.Controls;
    using EltaNor.FormulaEditor;
    using EltaNor.Forms;
    using EltaNor.ObjectModel.bridaLor;
    using Strings = EvroLix.Forms.Resources.Strings;
    using ValueType = QuaneRa.Executor.ListObjectModel.ValueType;
    using IList = Torvodex.Olap.ObjectModel.IList;

    /// <summary>
    /// The form is its own IComparer because the constructor makes it the sorting comparer of the
    /// provider tree, so the two special entries are ordered apart from the provider names.
    /// </summary>
    public class RelationalListDesignerForm : Form, IComparer
    {
        #region Constants

        /// <summary>
        /// Subkey under HKEY_CURRENT_USER that holds the value "SQLOptions2", which keeps the
        /// generator control's option flags between sessions.
        /// </summary>
        private const string RegistryPath = @"SOFTWARE\TORVODEX AG\OlapStudio\Settings";

        #endregion

        #region Fields

        private readonly IApplicationContext _appContext;
        private readonly IApplicationConnection _appConnection;
        private readonly RelationalListDesignerControl _relationalDesignerCtrl;
        /// <summary>
        /// The list being edited. Reload, OK and the formula helpers cast _list.Model to
        /// RelationalListModel or use _list.ContextObject, so this must be set before any of them
        /// run.
        /// </summary>
        private IRelationalList _list;
        /// <summary>
        /// Optional. When set, Reload offers its report variables, report objects and points of
        /// view to the generator, and the custom-data dialog uses it as context.
        /// </summary>
        private IContextObject _reportObjectContext;
        /// <summary>
        /// The resolved relational alias. It stays null when no valid alias could be found, and
        /// both OnShown and OK then report ClientLD_ErrorListDef.
        /// </summary>
        private IRelationalDatabaseAlias _alias;
        /// <summary>
        /// The alias as it is stored in the model. For a formula, Value holds the unique definition
        /// and Caption the text shown. It becomes null when a plain alias is picked, and OK then
        /// builds a constant from _alias.
        /// </summary>
        private TypedString _aliasName;
        /// <summary>
        /// Set only while Reload runs, so that setting the combo from code does not re-enter
        /// OnEventComboAliasSelectionChanged.
        /// </summary>
        private bool _reloading;
        /// <summary>
        /// Takes the reloadCombo argument of each Reload and is not cleared anywhere else. While it
        /// is true, LvDbTypeSelectionChanged does not store the generator's current statement under
        /// the previous provider.
        /// </summary>
        private bool _isInit;
        /// <summary>
        /// The caption from the designer resources. UpdateCaption appends the list name to it each
        /// time.
        /// </summary>
        private readonly string _originalCaption;
        /// <summary>
        /// The provider entry that is selected now. It starts at the default entry, so the first
        /// Reload works on the model's DefaultQuery.
        /// </summary>
        private string _providerType = Strings.EDA_Settings_DbTypeIndeferent;
        /// <summary>
        /// Query text edited in this session, keyed by provider unique name or by the default
        /// entry. OK writes back only the providers that have an entry here.
        /// </summary>
        private readonly SqlStatementList _listQuery = new SqlStatementList();

        private IContainer components;
        private Panel panelDlgCtrl;
        private Button btnOK;
        private Button btnCancel;
        private Label lblAlias;
        private OlapBrowserComboBox comboAlias;
        private CheckBox checkLineNumberAsIndex;
        private CheckBox checkRowLimit;
        private NumericUpDown numericRowLimit;
        private Label lblRowLimitLines;
        private Label lblUnderline;
        private Button btnHelp;
        private Panel panel1;
        private ListViewCombo lvDbType;
        private Button btnDbType;
        private Label lbDbType;
        private ListDocTree ldDbType;
        private CheckBox cbWritable;

        #endregion

        #region Inner Classes

        /// <summary>
        /// Before normal dialog-key handling runs, the key goes to the hosted control's
        /// PreProcessDialogKey. A key the control claims by returning true is not passed up to the
        /// form, where Enter would otherwise trigger the accept button.
        /// </summary>
        [System.CLSCompliant(false)]
        protected class RelationalListDesignerControl : AxICubeSQLGenerator
        {
            protected override bool ProcessDialogKey(Keys keyData)
            {
                return PreProcessDialogKey((int)keyData) || base.ProcessDialogKey(keyData);
            }
        }

        /// <summary>
        /// Category codes passed as int to AddReportObject. The order of the members fixes their
        /// values, List = 0 through PointOfView = 4, so reordering them changes what the control
        /// receives.
        /// </summary>
        protected enum ReportContextObjectType
        {
            List,
            GlobalVariable,
            ReportVariable,
            ReportObject,
            PointOfView
        }

        #endregion

        #region Properties

        /// <summary>
        /// Setting the list refreshes the caption at once. It does not reload the controls, so
        /// Reload must follow.
        /// </summary>
        public IRelationalList List
        {
            get
            {
                return _list;
            }
            set
            {
                _list = value;
                UpdateCaption();
            }
        }
        /// <summary>
        /// Only stored here. It is read at the next Reload and whenever the custom-data dialog
        /// opens.
        /// </summary>
        public IContextObject ReportObjectContext
        {
            get
            {
                return _reportObjectContext;
            }
            set
            {
                _reportObjectContext = value;
            }
        }
        #endregion

        public RelationalListDesignerForm(IApplicationConnection appConnection, IApplicationContext appContext)
        {
            InitializeComponent();

            // The designer resources set Text. It is copied once so that UpdateCaption always
            // starts from the bare caption rather than from an earlier " - name".
            if (Text != null)
            {
                _originalCaption = Text;
            }

            _appContext = appContext;
            _appConnection = appConnection;

            // Replaces the null comparer set in InitializeComponent. This must come after
            // InitializeComponent, or the designer's assignment would undo it.
            this.ldDbType.SortingComparer = this;
            this.lvDbType.UsedDocument = this.ldDbType;
            this.lvDbType.SelectionChanged += this.LvDbTypeSelectionChanged;
            
            // The generator control is created in code, not by the designer, and fills
            // panelDlgCtrl.
            _relationalDesignerCtrl = new RelationalListDesignerControl { Dock = DockStyle.Fill };
            panelDlgCtrl.Controls.Add(_relationalDesignerCtrl);

            // Completes the control's ISupportInitialize cycle before any of its methods, such as
            // SetSettings, are called.
            _relationalDesignerCtrl.BeginInit();
            _relationalDesignerCtrl.EndInit();

            // Restricts the combo to relational aliases and adds an extra new-item entry.
            // AllowEdit lets the user type a name or a formula that starts with "=".
            comboAlias.ApplicationConnection = _appConnection;
            comboAlias.Document.StructureMode = OlapStructureMode.RelationalAlias;
            comboAlias.Document.SelectionStructureMode = OlapStructureMode.RelationalAlias;
            comboAlias.Document.ExtraItems = OlapBrowserExtraItems.NewItem;
            comboAlias.Document.ShowExtraItems = true;
            comboAlias.AllowEdit = true;
            comboAlias.Reload();

            // Any non-negative int can be entered. Negative values cannot, which keeps -1 free to
            // mean "no limit" in GetNumericRowLimit and in the model.
            numericRowLimit.Minimum = 0;
            numericRowLimit.Maximum = int.MaxValue;

            int settings;
            // Stored options are applied only when the registry value parses as an int. Otherwise
            // the control keeps its own defaults.
            if (LoadSqlSettingsFromRegistry(out settings))
            {
                _relationalDesignerCtrl.SetSettings(settings);
            }

            // These handlers are attached only after the combo has reloaded and the settings have
            // been applied, so those setup steps do not reach them.
            comboAlias.SelectionChanged += OnEventComboAliasSelectionChanged;
            comboAlias.CustomDataRequest += OnEventComboAliasCustomDataRequest;
            checkRowLimit.CheckedChanged += OnEventRowLimitCheckedChanged;

            _relationalDesignerCtrl.Executing += OnEventRelationalDesignerExecuting;
            _relationalDesignerCtrl.ShowQuestionCancel += OnEventRelationalDesignerShowQuestionCancel;
            _relationalDesignerCtrl.SettingsChanged += OnEventRelationalDesignerSettingsChanged;
            _relationalDesignerCtrl.SqlStatementFocused += RelationalDesignerCtrlSqlStatementFocused;
            _relationalDesignerCtrl.BiggerOption += RelationalDesignerCtrlBiggerOption;

            // The designer sets btnOK.DialogResult to OK, so the form closes after this handler
            // unless the handler resets DialogResult to None.
            btnOK.Click += OnEventOk;
            btnHelp.Click += OnEventHelp;
        }

        /// <summary>
        /// Sealed, so that reading Text in the constructor cannot run a derived override.
        /// </summary>
        public sealed override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        #region Public Methods

        /// <summary>
        /// Hands the list manager handle to the generator control as a 32-bit integer.
        /// </summary>
        public void Initialize(IntPtr listManagerPtr)
        {
            _relationalDesignerCtrl.Initialize((Int32)listManagerPtr);
        }

        #endregion

        #region Protected methods
        /// <summary>
        /// Overload that works on the current list's model. It is used after the add-new dialog
        /// closes, so that newly defined provider types show up.
        /// </summary>
        private void FillDatabaseTypeCombo()
        {
            var listModel = (RelationalListModel) _list.Model;
            FillDatabaseTypeCombo(listModel);
        }

        /// <summary>
        /// Rebuilds the provider tree: the add-new entry, the default entry, then each provider
        /// type sorted by UniqueName. Providers with a model query or a changed cache entry are
        /// shown in bold, the node matching _providerType is selected (the default entry if none
        /// matches), and the reset button is enabled only for that node when it is bold. Drawing is
        /// suspended while the tree is rebuilt. The finally block restores drawing and the cursor
        /// even if a lookup throws.
        /// </summary>
        private void FillDatabaseTypeCombo(RelationalListModel listModel)
        {
            Cursor.Current = Cursors.WaitCursor;
            this.ldDbType.Update = false;
            this.ldDbType.RemoveAll();
            try
            {

                // When the root is not an ITreeNodeExt2 the tree stays empty and no node is
                // selected.
                var root = this.ldDbType.RootNode as ITreeNodeExt2;
                if (root!=null)
                {
                    root.AddChild(Strings.EDA_Settings_DbTypeAddNew);

                    var selectedNode = root.AddChild(Strings.EDA_Settings_DbTypeIndeferent);
                    this.btnDbType.Enabled = false;
                    foreach (var databaseType in _appConnection.OlapSubSystem.ProviderTypes.OrderBy(o => o.UniqueName))
                    {
                        // Even with create false, this call creates an empty Queries collection on
                        // the model when none exists.
                        var listQuery = this.GetListQueryByProvider(listModel, databaseType.UniqueName, false);
                        var existQuery = this.EnableResetButton( listQuery, databaseType.UniqueName);

                        ITreeNode node;
                        // Culture-sensitive comparison. Only an exact match selects the node and
                        // lets the reset button be enabled.
                        if (string.Compare(this._providerType, databaseType.UniqueName) == 0)
                        {
                            selectedNode = node = root.AddChild(databaseType.UniqueName);

                            if (existQuery)
                            {
                                this.btnDbType.Enabled = true;
                            }
                        }
                        else
                        {
                            node = root.AddChild(databaseType.UniqueName);
                        }
                        if (existQuery)
                        {
                            var nodeExt2 = (ITreeNodeExt2) node;
                            nodeExt2.ItemFontStyle = FontStyle.Bold;
                        }
                    }

                    // Falls back to the default entry when _providerType names no listed provider.
                    this.ldDbType.SelectNode(selectedNode.ID);
                }
            }
            finally
            {
                ldDbType.Update = true;
                lvDbType.Refresh();
                Cursor.Current= Cursors.Default;
            }
        }
      
        #region SQL Settings Registry

        /// <summary>
        /// Returns false with settings = 0 when the key or value is missing, when the value does
        /// not parse, or on any exception. ToString lets a DWORD and a string value both be read.
        /// </summary>
        private static bool LoadSqlSettingsFromRegistry(out int settings)
        {
            bool found = false;
            settings = 0;
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryPath))
                {
                    if (key != null)
                    {
                        object v = key.GetValue("SQLOptions2");
                        if (v != null)
                        {
                            found = int.TryParse(v.ToString(), out settings);
                        }
                    }
                }
            }
            catch
            {
                // Ignore exceptions thrown by accessing a read-only registry.
            }
            return found;
        }

        /// <summary>
        /// CreateSubKey opens the key or creates it. Any failure is swallowed, so the options
        /// simply are not kept.
        /// </summary>
        private static void StoreSqlSettingsIntoRegistry(int settings)
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryPath))
                {
                    if (key != null)
                    {
                        key.SetValue("SQLOptions2", settings);
                    }
                }
            }
            catch
            {
                // Ignore exceptions thrown by accessing a read-only registry.
            }
        }

        #endregion

        /// <summary>
        /// Turns typed formula text into a unique definition in the list's context, then resolves
        /// it. Exceptions go to the message stack and yield null. formulaUniqueDef can be set even
        /// when no alias is found.
        /// </summary>
        private IRelationalDatabaseAlias GetAliasByFormula(string formula, out string formulaUniqueDef)
        {
            formulaUniqueDef = null;

            IRelationalDatabaseAlias alias = null;
            try 
            {
                formulaUniqueDef = _appContext.FormulaParser.ToUniqueName(formula, _list.ContextObject);
                alias = GetAliasByFormulaUniqueDef(formula, formulaUniqueDef);
            } 
            catch (Exception e)
            {
                _appContext.Messages.Stack.Add(e);
            }

            return alias;
        }

        /// <summary>
        /// Evaluates the unique definition, and the resulting string is taken as an alias name.
        /// Each failure adds its own message: an empty definition gives
        /// ClientLD_Error_InvalidFormula and an empty result gives FormulaEvaluationFailed. An
        /// unknown name gives both GetAliasByName's message and FormulaYieldsInvalidResult.
        /// </summary>
        private IRelationalDatabaseAlias GetAliasByFormulaUniqueDef(string formula, string formulaUniqueDef)
        {
            IRelationalDatabaseAlias alias = null;
            try
            {
                if (!string.IsNullOrEmpty(formulaUniqueDef))
                {
                    string resultUName = _appContext.FormulaEvaluator.Calculate(formulaUniqueDef, _list.ContextObject);
                    if (!string.IsNullOrEmpty(resultUName))
                    {
                        alias = GetAliasByName(resultUName);
                        if (alias == null)
                        {
                            _appContext.Messages.Stack.Add(string.Format(Strings.ClientLD_Error_FormulaYieldsInvalidResult, formula));
                        }
                    }
                    else
                    {
                        _appContext.Messages.Stack.Add(string.Format(Strings.ClientLD_Error_FormulaEvaluationFailed, formula));
                    }
                }
                else
                {
                    _appContext.Messages.Stack.Add(string.Format(Strings.ClientLD_Error_InvalidFormula, formula));
                }
            }
            catch (Exception e)
            {
                _appContext.Messages.Stack.Add(e);
            }

            return alias;
        }

        /// <summary>
        /// The first alias whose unique name matches, ignoring case, ends the search. If that alias
        /// lacks the Relational flag, the result is null even when a later alias would match. Every
        /// null result adds ClientLD_AliasNotExist to the message stack.
        /// </summary>
        private IRelationalDatabaseAlias GetAliasByName(string name)
        {
            IRelationalDatabaseAlias alias = null;
            foreach (var al in _appConnection.OlapSubSystem.DatabaseAliases)
            {
                if (String.Equals(al.UniqueName, name, StringComparison.OrdinalIgnoreCase))
                {
                    if ((al.Type & DatabaseAliasType.Relational) != DatabaseAliasType.Relational)
                    {
                        break;
                    }

                    alias = al as IRelationalDatabaseAlias;
                    break;
                }
            }

            if (alias == null)
            {
                _appContext.Messages.Stack.Add(string.Format(Strings.ClientLD_AliasNotExist, name));
            }

            return alias;
        }

        /// <summary>
        /// With a list whose UniqueName is "Sales", a caption "Designer" becomes "Designer -
        /// Sales". With no list, the bare caption is restored.
        /// </summary>
        protected void UpdateCaption()
        {
            string caption = _originalCaption;
            if (_list != null)
            {
                caption += " - " + _list.UniqueName;
            }
            Text = caption;
        }

        /// <summary>
        /// True when the model holds a query for the provider, or when the cache reports that entry
        /// as not set to default. The default entry always returns false, so its query cannot be
        /// reset.
        /// </summary>
        private bool EnableResetButton(ListQuery listQuery, string providerType)
        {
            return (listQuery!=null  || this._listQuery.IsNotSetToDefault(providerType)) && !this.IsDefaultType(providerType);
        }

        /// <summary>
        /// Reloads the current provider and also rebuilds the provider tree.
        /// </summary>
        public void Reload()
        {
            Reload(_providerType, true);
        }

        /// <summary>
        /// Copies the model into the controls for one provider. It clears _alias, deep-copies the
        /// model alias so edits stay local until OK, and then resolves the alias through
        /// ResetAlias. The query comes from the cache first, then from the model, and otherwise is
        /// the placeholder. A provider not yet cached is added with that text.
        /// </summary>
        private void Reload(string providerType, bool reloadCombo)
        {
            _reloading = true;
            _isInit = reloadCombo;
            try
            {
                var listModel = (RelationalListModel)_list.Model;
                if (reloadCombo)
                {
                    FillDatabaseTypeCombo(listModel);
                }
                _alias = null;
                _aliasName = listModel.Alias.DeepCopy();

                // For a formula alias, the stored Value is a unique definition, so a readable
                // caption is rebuilt for the combo and for error messages.
                if (!string.IsNullOrEmpty(_aliasName.Value) && _aliasName.Type == ValueType.Formula)
                {
                    _aliasName.Caption = _appContext.FormulaParser.ToCaption(_aliasName.Value, _list.ContextObject);
                }

                bool isLineNumberAsIndex = listModel.LineNumberAsIndex.Value;

                // Stays -1 unless the model's row limit is a constant that parses. "500" gives a
                // checked box showing 500, while "-1", a formula or bad text leaves the box
                // unchecked at 0.
                int? numericListRowLimit = -1;
                if (listModel.RowLimit.Type == ValueType.Constant)
                {
                    // List provides row limit
                    try { numericListRowLimit = int.Parse(listModel.RowLimit.Value); }
                    catch (Exception) { /* ignore */ }
                }

                // These setters can raise CheckedChanged and ValueChanged, whose handlers pass the
                // limit to the generator control.
                checkLineNumberAsIndex.Checked = isLineNumberAsIndex;
                if (numericListRowLimit >= 0)
                {
                    checkRowLimit.Checked = true;
                    numericRowLimit.Value = numericListRowLimit.Value;
                    numericRowLimit.Enabled = true;
                    lblRowLimitLines.Enabled = true;
                }
                else
                {
                    checkRowLimit.Checked = false;
                    numericRowLimit.Value = 0;
                    numericRowLimit.Enabled = false;
                    lblRowLimitLines.Enabled = false;
                }
                this.cbWritable.Checked = listModel.Writable.Value;

                string query = Strings.EDA_Settings_QueryNull;
                var listQuery = this.GetListQueryByProvider(listModel, providerType, false);
                // The formula-to-caption conversion is skipped when the cache entry will replace
                // the text anyway.
                if (listQuery != null && !this._listQuery.ContainsKey(providerType))
                {
                    query = GetQueryValue(listQuery);
                }
                this.btnDbType.Enabled = this.EnableResetButton(listQuery, providerType);
                if (_listQuery.ContainsKey(providerType))
                {
                    query = _listQuery.GetValue(providerType);
                }
                else
                {
                    _listQuery.Add(providerType, query, _relationalDesignerCtrl.IsBigger());
                }
                
                // With no alias name, ResetAlias is not called and _alias stays null, so the
                // generator reloads without an alias and OnShown reports an error.
                if (_aliasName != null)
                {
                    ResetAlias();
                }

                Reload(_alias != null ? _alias.UniqueName : null, query);
            }
            finally
            {
                _reloading = false;
            }
        }

        /// <summary>
        /// Culture-sensitive comparisons against the default and add-new entries. The overloads
        /// without a parameter test _providerType.
        /// </summary>
        private bool IsDefaultType(string providerType)
        {
            return string.Compare(providerType, Strings.EDA_Settings_DbTypeIndeferent) == 0;
        }
        private bool IsDefaultType()
        {
            return string.Compare(_providerType, Strings.EDA_Settings_DbTypeIndeferent) == 0;
        }
        private bool AddNewType()
        {
            return string.Compare(_providerType, Strings.EDA_Settings_DbTypeAddNew) == 0;
        }
        private bool AddNewType(string providerType)
        {
            return string.Compare(providerType, Strings.EDA_Settings_DbTypeAddNew) == 0;
        }
        /// <summary>
        /// A formula returns its caption, or an empty string when no caption can be built. A
        /// constant returns its raw value. A missing or empty query returns an empty string, not
        /// the placeholder.
        /// </summary>
        private string  GetQueryValue(ListQuery listQuery)
        {
            if (listQuery != null && listQuery.Query != null && !string.IsNullOrEmpty(listQuery.Query.Value))
            {
                if (listQuery.Query.Type == ValueType.Formula)
                {
                    string queryCaption = _appContext.FormulaParser.ToCaption(listQuery.Query.Value, _list.ContextObject);
                    if (queryCaption != null)
                    {
                        return queryCaption;
                    }
                }
                else
                {
                    return listQuery.Query.Value;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Points the generator at the alias and, when sqlStatement is null, keeps the statement it
        /// already shows. The alias handler relies on that. Report objects are cleared and rebuilt
        /// on every call, so repeated reloads do not duplicate them.
        /// </summary>
        protected void Reload(string aliasName, string sqlStatement)
        {
            _relationalDesignerCtrl.Reload(aliasName);
            if (sqlStatement != null)
            {
                _relationalDesignerCtrl.SetSQLStatement(sqlStatement);
            }
            _relationalDesignerCtrl.SetNumberOfRowsToDisplay(GetNumericRowLimit());

            _relationalDesignerCtrl.ClearReportObjects();

            var olapSubSystem = _appConnection.OlapSubSystem;
            var commonSubSystem = _appConnection.CommonSubSystem;

            // Add lists
            var sortedObjects = (from IList list in olapSubSystem.Lists where !ReferenceEquals(list, _list) select list.UniqueName).ToList();
            sortedObjects.Sort(string.Compare);
            foreach (var uniqueName in sortedObjects)
            {
                _relationalDesignerCtrl.AddReportObject((int)ReportContextObjectType.List, uniqueName);
            }

            // Add global variables
            sortedObjects = (from IVariable variable in commonSubSystem.Variables select variable.UniqueName).ToList();
            sortedObjects.Sort(string.Compare);
            foreach (var uniqueName in sortedObjects)
            {
                _relationalDesignerCtrl.AddReportObject((int)ReportContextObjectType.GlobalVariable, uniqueName);
            }

            if (_reportObjectContext != null)
            {
                // Report variables, report objects and points of view are offered only when a
                // local context is found for the report object.
                var reportContext = ContextBrowserDocumentBase.GetLocalContext(_reportObjectContext);
                if (reportContext != null)
                {
                    // Add report variables
                    sortedObjects = (from IReportVariable reportVariable in reportContext.ReportVariables select reportVariable.UniqueName).ToList();
                    sortedObjects.Sort(string.Compare);
                    foreach (var uniqueName in sortedObjects)
                    {
                        _relationalDesignerCtrl.AddReportObject((int)ReportContextObjectType.ReportVariable, uniqueName);
                    }

                    // Add report objects
                    sortedObjects.Clear();
                    // The report object that owns this context is excluded.
                    sortedObjects.AddRange(from IReportObject reportObject in reportContext.ReportObjects where !ReferenceEquals(reportObject.ContextObject, _reportObjectContext) select reportObject.Name);
                    sortedObjects.Sort(string.Compare);
                    foreach (var uniqueName in sortedObjects)
                    {
                        _relationalDesignerCtrl.AddReportObject((int)ReportContextObjectType.ReportObject, uniqueName);
                    }

                    // Add points of view
                    var report = reportContext.Parent as IReport;
                    if (report != null)
                    {
                        sortedObjects.Clear();
                        sortedObjects.AddRange(from IPointOfView pov in report.PointOfViews select pov.UniqueName);
                        sortedObjects.Sort(string.Compare);
                        foreach (var uniqueName in sortedObjects)
                        {
                            _relationalDesignerCtrl.AddReportObject((int)ReportContextObjectType.PointOfView, uniqueName);
                        }
                    }
                }
            }
            // Called once, after all groups have been added.
            _relationalDesignerCtrl.ShowReportObjects();
        }

        /// <summary>
        /// Chooses the alias in order of preference. A formula alias is resolved and shown as the
        /// custom item, and a named alias is resolved and selected; either clears the selection
        /// when it fails. With no alias name, an existing _alias is kept, then the first relational
        /// alias is used. With no aliases at all the combo is cleared.
        /// </summary>
        protected void ResetAlias()
        {
            // Reset database alias combo.
            var aliases = _appConnection.OlapSubSystem.DatabaseAliases;
            if (_aliasName != null)
            {
                if (_aliasName.Type == ValueType.Formula)
                {
                    // Caption is passed as the formula text for messages and Value as the unique
                    // definition to evaluate.
                    _alias = GetAliasByFormulaUniqueDef(_aliasName.Caption, _aliasName.Value);
                    if (_alias != null)
                    {
                        // The combo gets its own copy, so changes there do not alter _aliasName.
                        comboAlias.CustomDataObject = _aliasName.DeepCopy();
                        comboAlias.SelectCustomDataItem();
                    }
                    else
                    {
                        comboAlias.DeselectAllItems();
                    }

                }
                else
                {
                    _alias = GetAliasByName(_aliasName.Value);
                    if (_alias != null)
                    {
                        comboAlias.SelectItem(_alias);
                    }
                    else
                    {
                        comboAlias.DeselectAllItems();
                    }
                }
            }
            else if (_alias != null)
            {
                comboAlias.SelectItem(_alias);
            }
            else if (aliases.Count > 0)
            {
                foreach (var currentAlias in aliases)
                {
                    if ((currentAlias.Type & DatabaseAliasType.Relational) == DatabaseAliasType.Relational)
                    {
                        _alias = currentAlias as IRelationalDatabaseAlias;
                        break;
                    }
                }

                if (_alias != null)
                {
                    comboAlias.SelectItem(_alias);
                }
                else
                {
                    comboAlias.DeselectAllItems();
                }
            }
            else
            {
                comboAlias.Clear();
            }
        }

        /// <summary>
        /// Opens the formula/variable dialog seeded with the current value. It returns true only on
        /// OK with a Member or Formula result, stored as a Formula whose value is the ID and whose
        /// caption is the text, or a Static result, stored as a Constant. Cancel or any other
        /// result type returns false, though customData may already have been allocated.
        /// </summary>
        public bool ShowCustomDataDialog(ref TypedString customData)
        {
            using (CustomDataDialog customDataDialog = new CustomDataDialog(_appConnection))
            {
                customDataDialog.EnabledTabVariables = true;
                customDataDialog.ShowListBox(false);
                customDataDialog.Text = Strings.ClientLD_EditFormulaCaption;
                if (_reportObjectContext != null)
                {
                    customDataDialog.Context = _reportObjectContext;
                }
                if (customData != null && !string.IsNullOrEmpty(customData.Value))
                {
                    var customDataCollection = new CustomDataCollection();
                    if (customData.Type == ValueType.Formula)
                    {
                        customDataCollection.Add(customData.FormulaUName, customData.Caption, CustomDataType.Formula);
                    }
                    else if (customData.Type == ValueType.Constant)
                    {
                        // A constant shows its FormulaUName as both the ID and the text.
                        customDataCollection.Add(customData.FormulaUName, customData.FormulaUName, CustomDataType.Static);
                    }
                    customDataDialog.CustomDataCollection = customDataCollection;
                }

                if (customDataDialog.ShowDialog(this) == DialogResult.OK)
                {
                    bool dataExists = false;
                    // An empty collection becomes CustomData.Empty, which then fails the type
                    // checks and returns false.
                    ICustomData resultData = customDataDialog.CustomDataCollection.Count > 0 ? customDataDialog.CustomDataCollection[0] : CustomData.Empty;
                    if (resultData != null)
                    {
                        if (customData == null)
                        {
                            customData = new TypedString();
                        }

                        if (resultData.Type == CustomDataType.Member || resultData.Type == CustomDataType.Formula)
                        {
                            customData.Type = ValueType.Formula;
                            customData.Value = resultData.ID;
                            customData.Caption = resultData.Text;
                            dataExists = true;
                        }
                        else if (resultData.Type == CustomDataType.Static)
                        {
                            customData.Type = ValueType.Constant;
                            customData.Value = resultData.Text;
                            customData.Caption = resultData.Text;
                            dataExists = true;
                        }
                    }
                    return dataExists;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns -1 when the limit is unchecked. Otherwise it returns the box's value cast to int
        /// and writes that int back to the box.
        /// </summary>
        private int GetNumericRowLimit()
        {
            if (checkRowLimit.Checked)
            {
                int value;
                int current = (int) numericRowLimit.Value;
                if (int.TryParse(current.ToString(), out value))
                {
                    numericRowLimit.Value = current;
                    return value;
                }
            }
            return -1;
        }

        /// <summary>
        /// The default entry returns DefaultQuery, which gets an empty query when none exists.
        /// Other providers are looked up by exact Provider match; with create true a missing one is
        /// appended with an empty query. Both branches can change the model even when create is
        /// false.
        /// </summary>
        private ListQuery GetListQueryByProvider(RelationalListModel listModel, string providerType, bool create)
        {
            ListQuery listQuery;
            if (string.Compare(providerType, Strings.EDA_Settings_DbTypeIndeferent) == 0)
            {
                listQuery = listModel.DefaultQuery;
                if (listQuery.Query==null)
                {
                    listQuery.Query = new TypedString(string.Empty);
                }
                return listQuery;
            }

            if (listModel.Queries == null)
            {
                listModel.Queries = new ListQueries();
            }

            listQuery = listModel.Queries.Queries.Where(o => o.Provider == providerType).FirstOrDefault();
            if (listQuery == null && create)
            {
                listQuery = new ListQuery(providerType, new TypedString(string.Empty));
                listModel.Queries.Queries.Add(listQuery);
            }
            return listQuery;
        }
        #endregion  

        /// <summary>
        /// Resets the selected provider's override. It removes the model's query, shows the
        /// placeholder, drops the cache entry, and makes the node regular and the button disabled.
        /// The default and add-new entries are left alone. With no cache entry, OK will not write
        /// this provider again.
        /// </summary>
        private void BtnDbTypeClick(object sender, System.EventArgs e)
        {
            if (!string.IsNullOrEmpty(this._providerType)  )
            {
                if (IsDefaultType() || AddNewType())
                {
                    return;
                }
                if (_list != null)
                {
                    var listModel = (RelationalListModel)_list.Model;
                    if (listModel != null && listModel.Queries != null)
                    {
                        var listQuery =
                            listModel.Queries.Queries.Where(o => o.Provider == _providerType).FirstOrDefault();
                        if (listQuery != null)
                        {
                            listModel.Queries.Queries.Remove(listQuery);
                        }
                    }
                }

                this._relationalDesignerCtrl.SetSQLStatement(Strings.EDA_Settings_QueryNull);
                if (this._listQuery.ContainsKey(this._providerType))
                {
                    this._listQuery.Remove(this._providerType);
                }
                var selection = this.ldDbType.GetSelection();
                var node = selection.Count > 0 ? selection.ActiveNode : null;
                var nodeExt2 = node as ITreeNodeExt2;
                if (nodeExt2!=null)
                {
                    nodeExt2.ItemFontStyle = FontStyle.Regular;
                }
                btnDbType.Enabled = false;
            }
        }

        /// <summary>
        /// First stores the generator's statement under the provider being left, then switches. The
        /// add-new entry never becomes _providerType: it opens DatabaseTypesForm and rebuilds the
        /// tree with the previous provider still selected. A provider that is missing from the
        /// connection changes _providerType but reloads nothing.
        /// </summary>
        private void LvDbTypeSelectionChanged(object sender, ListControlEventArgs e)
        {

            if (!this.AddNewType() && !this._isInit)
            {
                var query = this._relationalDesignerCtrl.GetSQLStatement();
                this._listQuery.Add(this._providerType, query, !this._relationalDesignerCtrl.IsBigger());
            }
            if (!this.AddNewType(e.Node.Text))
            {
                _providerType = e.Node.Text;
            }
            if (this.IsDefaultType(e.Node.Text))
            {
                _relationalDesignerCtrl.EnableQueryOptions(true);
                Reload(_providerType, false);
            }
            else if (this.AddNewType(e.Node.Text))
            {
                this.btnDbType.Enabled = false;
                DatabaseTypesForm dialog = new DatabaseTypesForm(this._appConnection);
                dialog.ShowDialog(this._appContext.MainWindow);
                this.FillDatabaseTypeCombo();
            }
            else
            {
                var selectionProviderType = _appConnection.OlapSubSystem.ProviderTypes.Where(o => o.UniqueName == _providerType).FirstOrDefault();
                if (selectionProviderType != null)
                {
                    Reload(_providerType, false);

                    // Query options stay enabled only when the resolved alias's relational
                    // settings name this same provider type.
                    var listProviderType = _alias != null ? _alias.Settings as IRelationalSettings : null;
                    if (listProviderType!= null && listProviderType.ProviderType!=null && string.Compare(listProviderType.ProviderType.UniqueName, this._providerType) ==0 )
                    {
                        _relationalDesignerCtrl.EnableQueryOptions(true);
                    }
                    else
                    {
                        _relationalDesignerCtrl.EnableQueryOptions(false);
                    }
                }

            }
        }

        /// <summary>
        /// Runs after the base so handlers can cancel first. The generator is disposed only when
        /// the form really closes.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);

            if (!e.Cancel)
            {
                _relationalDesignerCtrl.Dispose();
            }
        }

        /// <summary>
        /// Warns once the dialog is visible when Reload could not resolve an alias.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            if (_alias == null)
            {
                _appContext.Messages.Error(Strings.ClientLD_ErrorListDef);
            }
        }

        #region Event Handlers

        /// <summary>
        /// Without an alias, the form shows an error and stays open. Otherwise the alias goes to
        /// the model. Each cached provider known to the connection gets the live generator text if
        /// it is current, or its cached text if not, and the default entry is handled the same way.
        /// The flags are written as constants, with an unchecked limit saved as "-1" and a checked
        /// 250 as "250".
        /// </summary>
        private void OnEventOk(object sender, EventArgs e)
        {
            if (_alias != null)
            {
                // A formula or constant already chosen is kept. After a plain pick, a constant is
                // built whose value and caption are both the alias's unique name.
                this._aliasName = this._aliasName ?? new TypedString(_alias.UniqueName) { Caption = _alias.UniqueName };
            }
            else
            {
                _appContext.Messages.Error(Strings.ClientLD_ErrorListDef);
                DialogResult = DialogResult.None;
                return;
            }

            var listModel = (RelationalListModel)_list.Model;
            listModel.Alias = _aliasName;
            // Cache entries whose key is not a provider in the connection are not written.
            foreach (var dataBaseType in _appConnection.OlapSubSystem.ProviderTypes.Where(dataBaseType => _listQuery.ContainsKey(dataBaseType.UniqueName)))
            {
                this.SetListQuert(listModel, dataBaseType.UniqueName, string.Compare(dataBaseType.UniqueName, this._providerType) == 0 ? _relationalDesignerCtrl.GetSQLStatement() : _listQuery.GetValue(dataBaseType.UniqueName));
            }
            if (this._listQuery.ContainsKey(Strings.EDA_Settings_DbTypeIndeferent))
            {
                this.SetListQuert(listModel, Strings.EDA_Settings_DbTypeIndeferent, IsDefaultType()? _relationalDesignerCtrl.GetSQLStatement(): _listQuery.GetValue(Strings.EDA_Settings_DbTypeIndeferent) );
            }
            listModel.LineNumberAsIndex.Type = ValueType.Constant;
            listModel.LineNumberAsIndex.Value = checkLineNumberAsIndex.Checked;
            listModel.RowLimit.Type = ValueType.Constant;
            listModel.RowLimit.Value = checkRowLimit.Checked ? numericRowLimit.Value.ToString() : "-1";
            listModel.Writable.Type = ValueType.Constant;
            listModel.Writable.Value = cbWritable.Checked;
        }
        /// <summary>
        /// Empty text and the placeholder are skipped, so they neither create nor overwrite a model
        /// query. Text starting with "=" after leading spaces is parsed into a unique name and
        /// stored as a Formula, with the typed text as its caption. When parsing fails, an error is
        /// shown and DialogResult is set to None.
        /// </summary>
        private void SetListQuert(RelationalListModel listModel, string uniqueName,  string query)
        {
            if ( !string.IsNullOrEmpty(query) && string.Compare(query, Strings.EDA_Settings_QueryNull) != 0)
            {
                ListQuery listQuery = this.GetListQueryByProvider(listModel, uniqueName, true);
                if (query.TrimStart().StartsWith("="))
                {
                    var sqlStr = this._appContext.FormulaParser.ToUniqueName(query, this._list.ContextObject); 

                    if (!string.IsNullOrEmpty(sqlStr))
                    {
                        listQuery.Query.Type = ValueType.Formula;
                        listQuery.Query.Caption = query;
                        listQuery.Query.Value = sqlStr;
                    }
                    else
                    {
                        _appContext.Messages.Error(Strings.RelationalDesigner_Error_FormulaQuery);
                        DialogResult = DialogResult.None;
                        return;
                    }
                }
                else
                {
                    listQuery.Query.Caption = query;
                    listQuery.Query.Value = query;
                    listQuery.Query.Type = ValueType.Constant;
                }
            }
        }

        private void OnEventHelp(object sender, EventArgs e)
        {
            _appContext.ApplicationHelp.Open(HelpIDs.EditSQLOverrides);
        }

        /// <summary>
        /// The dialog edits a copy. Declining cancels the request, so the combo keeps its previous
        /// custom item.
        /// </summary>
        private void OnEventComboAliasCustomDataRequest(object sender, CancelEventArgs e)
        {
            var tmp = _aliasName != null ? _aliasName.DeepCopy() : null;
            if (ShowCustomDataDialog(ref tmp))
            {
                comboAlias.CustomDataObject = tmp;
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Ignored during Reload. In edit mode the value comes from the custom item (by formula or
        /// by name), from typed "=" formula text, or from a typed name. Otherwise the combo's
        /// active alias is used if it is relational. A changed alias, compared ignoring case,
        /// reloads the generator but keeps its statement. On failure an error is shown and
        /// ResetAlias restores the previous choice.
        /// </summary>
        private void OnEventComboAliasSelectionChanged(object sender, EventArgs e)
        {
            if (_reloading)
            {
                return;
            }

            IRelationalDatabaseAlias selected = null;
            TypedString newAliasName = null;
            if (comboAlias.IsEditMode)
            {
                if (comboAlias.IsCustomDataItemActive)
                {
                    newAliasName = comboAlias.CustomDataObject as TypedString;
                    if (newAliasName != null)
                    {
                        selected = newAliasName.Type == ValueType.Formula ? GetAliasByFormulaUniqueDef(newAliasName.Caption, newAliasName.Value) : GetAliasByName(newAliasName.Value);
                    }
                }
                else
                {
                    string text = comboAlias.SelectedText;
                    if (!string.IsNullOrEmpty(text))
                    {
                        if (text.TrimStart().StartsWith("="))
                        {
                            string resultUniqueDef;
                            selected = GetAliasByFormula(text, out resultUniqueDef);
                            if (selected != null)
                            {
                                newAliasName = new TypedString(resultUniqueDef, ValueType.Formula) { Caption = text };
                            }
                        }
                        else
                        {
                            selected = GetAliasByName(text);
                            if (selected != null)
                            {
                                comboAlias.SelectItem(selected);
                            }
                        }
                    }
                }
            }
            else
            {
                var dalias = comboAlias.ActiveDatabaseAlias;
                if (dalias!=null && (dalias.Type & DatabaseAliasType.Relational) == DatabaseAliasType.Relational)
                {
                    selected = dalias as IRelationalDatabaseAlias;
                }
            }

            if (selected != null)
            {
                // Null after a plain pick, which makes OK store a constant built from the alias
                // name.
                _aliasName = newAliasName;
                if (_alias == null || !string.Equals(_alias.UniqueName, selected.UniqueName, StringComparison.OrdinalIgnoreCase))
                {
                    _alias = selected;
                    Reload(_alias.UniqueName, null);
                }
            }
            else
            {
                _appContext.Messages.Error(Strings.ClientLD_ErrorListDef);
                ResetAlias();
            }
        }

        /// <summary>
        /// Enables the number box and its label together with the check box, then passes the
        /// current limit, or -1, to the generator.
        /// </summary>
        private void OnEventRowLimitCheckedChanged(object sender, EventArgs e)
        {
            var state = checkRowLimit.Checked;
            numericRowLimit.Enabled = state;
            lblRowLimitLines.Enabled = state;
            _relationalDesignerCtrl.SetNumberOfRowsToDisplay(checkRowLimit.Checked ? GetNumericRowLimit() : -1);
        }

        /// <summary>
        /// Moves panel1 to x = 12 when the generator reports its larger layout and to x = 248
        /// otherwise, keeping its vertical position.
        /// </summary>
        private void RelationalDesignerCtrlBiggerOption(object sender, EventArgs e)
        {
            if (this._relationalDesignerCtrl.IsBigger())
            {
                this.panel1.Location =new Point(12,  panel1.Location.Y);
            }
            else
            {
                this.panel1.Location = new Point(248, panel1.Location.Y);
            }
        }

        /// <summary>
        /// When the editor gets focus while showing the placeholder, it is emptied for typing. The
        /// node turns bold and the reset button is enabled, as if a query existed.
        /// </summary>
        private void RelationalDesignerCtrlSqlStatementFocused(object sender, EventArgs e)
        {
            if (string.Compare(this._relationalDesignerCtrl.GetSQLStatement(), Strings.EDA_Settings_QueryNull) == 0)
            {
                this._relationalDesignerCtrl.SetSQLStatement(string.Empty);
                var selection = this.ldDbType.GetSelection();
                var node = selection.Count > 0 ? selection.ActiveNode : null;
                var nodeExt2 = node as ITreeNodeExt2;
                if (nodeExt2 != null)
                {
                    nodeExt2.ItemFontStyle = FontStyle.Bold;
                }
                btnDbType.Enabled = true;
            }
        }

        /// <summary>
        /// Each change is written to the registry at once, so option changes are kept even if the
        /// dialog is cancelled.
        /// </summary>
        private void OnEventRelationalDesignerSettingsChanged(object sender, EventArgs e)
        {
            int settings = _relationalDesignerCtrl.GetSettings();
            StoreSqlSettingsIntoRegistry(settings);
        }

        /// <summary>
        /// A query that starts with "=" after leading spaces is parsed and evaluated in the list's
        /// context, and the result replaces the text that will run. An empty parse or result
        /// cancels execution and reports an error. Plain SQL passes through unchanged.
        /// </summary>
        private void OnEventRelationalDesignerExecuting(object sender, _DICubeSQLGeneratorEvents_ExecutingEvent e)
        {
            var text = e.query;
            if (text.TrimStart().StartsWith("="))
            {
                var valid = false;
                var uname = this._appContext.FormulaParser.ToUniqueName(text, this._list.ContextObject); 
                if (!string.IsNullOrEmpty(uname))
                {
                    text = this._appContext.FormulaEvaluator.Calculate(uname, this._list.ContextObject);
                    if (!string.IsNullOrEmpty(text))
                    {
                        e.query = text;
                        valid = true;
                    }
                }
                if (!valid)
                {
                    e.cancel = true;
                    _appContext.Messages.Error(Strings.RelationalDesigner_Error_FormulaQuery);
                }
            }

        }

        /// <summary>
        /// Shows the control's question as a Yes/No message and returns whether Yes was chosen.
        /// </summary>
        private void OnEventRelationalDesignerShowQuestionCancel(object sender, _DICubeSQLGeneratorEvents_ShowQuestionCancelEvent e)
        {
            QuestionResult result = _appContext.Messages.Question(QuestionButtons.YesNo, e.text);
            e.resultYes = (result == QuestionResult.Yes);
        }

        /// <summary>
        /// Wired in InitializeComponent. It passes the new limit, or -1 when unchecked, to the
        /// generator.
        /// </summary>
        private void OnEventNumericRowLimitChanged(object sender, EventArgs e)
        {
            _relationalDesignerCtrl.SetNumberOfRowsToDisplay(GetNumericRowLimit());
        }

        #endregion  

        /// <summary>
        /// The add-new entry as x always returns 1. The add-new entry as y returns 0, including
        /// when x is the default entry. The default entry as y with a provider as x returns 1. All
        /// other pairs fall back to culture-sensitive String.Compare of the texts.
        /// </summary>
        public int Compare(object x, object y)
        {
            string sx = ((ITreeNode) x).Text;
            string sy = ((ITreeNode) y).Text;

            bool isAddNewX = String.Compare(sx, Strings.EDA_Settings_DbTypeAddNew) == 0;
            bool isAddNewY = String.Compare(sy, Strings.EDA_Settings_DbTypeAddNew) == 0;

            bool isIndefinedX = String.Compare(sx, Strings.EDA_Settings_DbTypeIndeferent) == 0;
            bool isIndefinedY = String.Compare(sy, Strings.EDA_Settings_DbTypeIndeferent) == 0;

            if (isAddNewX)
            {
                return 1;
            }
            if (isIndefinedX)
            {
                if (isAddNewY)
                {
                    return 0;
                }
            }
            if (isAddNewY)
            {
                return 0;
            }
            if (isIndefinedY && !isIndefinedX)
            {
                return 1;
            }
            return String.Compare(sx, sy);
        }

        /// <summary>
        /// Disposes only designer components. The generator control is disposed in OnFormClosing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout. It gives btnOK and btnCancel their dialog results, wires
        /// numericRowLimit.ValueChanged and btnDbType.Click, and leaves ldDbType without a comparer
        /// until the constructor assigns the form.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RelationalListDesignerForm));
            this.panelDlgCtrl = new System.Windows.Forms.Panel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblAlias = new System.Windows.Forms.Label();
            this.checkLineNumberAsIndex = new System.Windows.Forms.CheckBox();
            this.checkRowLimit = new System.Windows.Forms.CheckBox();
            this.numericRowLimit = new System.Windows.Forms.NumericUpDown();
            this.lblRowLimitLines = new System.Windows.Forms.Label();
            this.lblUnderline = new System.Windows.Forms.Label();
            this.btnHelp = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lvDbType = new QuaneRaControls.ListViewCombo();
            this.btnDbType = new System.Windows.Forms.Button();
            this.lbDbType = new System.Windows.Forms.Label();
            this.ldDbType = new QuaneRaControls.ListDocTree();
            this.comboAlias = new EltaNor.Controls.OlapBrowserComboBox();
            this.cbWritable = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.numericRowLimit)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelDlgCtrl
            // 
            resources.ApplyResources(this.panelDlgCtrl, "panelDlgCtrl");
            this.panelDlgCtrl.Name = "panelDlgCtrl";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // lblAlias
            // 
            resources.ApplyResources(this.lblAlias, "lblAlias");
            this.lblAlias.Name = "lblAlias";
            // 
            // checkLineNumberAsIndex
            // 
            resources.ApplyResources(this.checkLineNumberAsIndex, "checkLineNumberAsIndex");
            this.checkLineNumberAsIndex.Name = "checkLineNumberAsIndex";
            this.checkLineNumberAsIndex.UseVisualStyleBackColor = true;
            // 
            // checkRowLimit
            // 
            resources.ApplyResources(this.checkRowLimit, "checkRowLimit");
            this.checkRowLimit.Name = "checkRowLimit";
            this.checkRowLimit.UseVisualStyleBackColor = true;
            // 
            // numericRowLimit
            // 
            resources.ApplyResources(this.numericRowLimit, "numericRowLimit");
            this.numericRowLimit.Name = "numericRowLimit";
            this.numericRowLimit.ValueChanged += new System.EventHandler(this.OnEventNumericRowLimitChanged);
            // 
            // lblRowLimitLines
            // 
            resources.ApplyResources(this.lblRowLimitLines, "lblRowLimitLines");
            this.lblRowLimitLines.Name = "lblRowLimitLines";
            // 
            // lblUnderline
            // 
            this.lblUnderline.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.lblUnderline, "lblUnderline");
            this.lblUnderline.Name = "lblUnderline";
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lvDbType);
            this.panel1.Controls.Add(this.btnDbType);
            this.panel1.Controls.Add(this.lbDbType);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // lvDbType
            // 
            this.lvDbType.Caption = false;
            this.lvDbType.InitialIndent = 3;
            resources.ApplyResources(this.lvDbType, "lvDbType");
            this.lvDbType.Name = "lvDbType";
            this.lvDbType.SelectParentOnCollapse = false;
            this.lvDbType.ShowNodeIcon = false;
            this.lvDbType.SimpleComboMode = true;
            this.lvDbType.TreeLinesForRootItem = false;
            // 
            // btnDbType
            // 
            resources.ApplyResources(this.btnDbType, "btnDbType");
            this.btnDbType.Name = "btnDbType";
            this.btnDbType.UseVisualStyleBackColor = true;
            this.btnDbType.Click += new System.EventHandler(this.BtnDbTypeClick);
            // 
            // lbDbType
            // 
            resources.ApplyResources(this.lbDbType, "lbDbType");
            this.lbDbType.Name = "lbDbType";
            // 
            // ldDbType
            // 
            this.ldDbType.AllowColumnEdit = true;
            this.ldDbType.AllowNodeDraggingOut = false;
            this.ldDbType.AllowSubControls = true;
            this.ldDbType.DataBufferSize = -1;
            this.ldDbType.NodeEditMode = QuaneRaControls.EditMode.NodeEdit;
            this.ldDbType.ShowChildrensOfInvisibleNode = false;
            this.ldDbType.SortingComparer = null;
            this.ldDbType.SortingMode = QuaneRaControls.SortMode.Default;
            // 
            // comboAlias
            // 
            this.comboAlias.CheckboxSelectionMode = false;
            this.comboAlias.CustomDataObject = null;
            resources.ApplyResources(this.comboAlias, "comboAlias");
            this.comboAlias.Name = "comboAlias";
            this.comboAlias.SelectedText = "";
            // 
            // cbWritable
            // 
            resources.ApplyResources(this.cbWritable, "cbWritable");
            this.cbWritable.Name = "cbWritable";
            this.cbWritable.UseVisualStyleBackColor = true;
            // 
            // RelationalListDesignerForm
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.cbWritable);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.lblUnderline);
            this.Controls.Add(this.lblRowLimitLines);
            this.Controls.Add(this.numericRowLimit);
            this.Controls.Add(this.checkRowLimit);
            this.Controls.Add(this.checkLineNumberAsIndex);
            this.Controls.Add(this.lblAlias);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.panelDlgCtrl);
            this.Controls.Add(this.comboAlias);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RelationalListDesignerForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.numericRowLimit)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
