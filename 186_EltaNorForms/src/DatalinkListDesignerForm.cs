/*
 * Edits a dataLink list in a dialog. The constructor takes the agora service and reference
 * provider from the first Datalink database alias; if there is no agora service it shows an error
 * and throws, and the factory then returns null. Load copies the list model into the controls.
 * Shown restores the layout of the query controls from the current user's registry. Switching tabs
 * carries the SQL text between the definition and SQL controls through _lastQueryStatement. On OK,
 * FormClosing writes the query, row options and alias back into the model and calls Update on the
 * list. FormClosed then saves the dialog and control layout, whether the dialog was accepted or
 * cancelled.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Agora.CommonUI;
using Agora.Gateway;
using AlnoLix.Tools;
using ZalneZa.Common.Utils;
using EltaNor.Common;
using Torvodex.Olap.ObjectModel;
using QuaneRa.Executor.ListObjectModel;
using EltaNor.Controls;
using QuateTo.Controls;
using QuateTo.Tools;
using EltaNor.FormulaEditor;
using EltaNor.Forms.Resources;
using EltaNor.ObjectModel;
using AlnoLix.ObjectModel;
using System.Xml;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Text;
using Microsoft.Win32;
using ValueType = QuaneRa.Executor.ListObjectModel.ValueType;

namespace EltaNor.Forms {
    /// <summary>
    /// Designer form for dataLink lists.
    /// </summary>
    public class DatalinkListDesignerForm : Form {

        /// <summary>
        /// One registry key under the current user hive holds three string values, one for each
        /// name below. The form writes all three on close and reads them back at construction and
        /// at Shown.
        /// </summary>
        private const string                REGISTRY_SETTINGS_KEY_NAME                      = @"SOFTWARE\TORVODEX AG\OlapStudio\Settings\FormSettings\DataLinkListDesigner";
        private const string                REGISTRY_SETTINGS_VALUE_NAME__DEFINITION_CONTROL= "DefinitionControl";
        private const string                REGISTRY_SETTINGS_VALUE_NAME__SQL_CONTROL       = "SQLControl";
        private const string                REGISTRY_SETTINGS_VALUE_NAME__FORM_SETTINGS     = "FormSettings";

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPageDefinition;
        private System.Windows.Forms.TabPage tabPageSQL;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.TabPage tabPageAdvanced;
        private System.Windows.Forms.CheckBox cbShowColumnNames;
        private System.Windows.Forms.NumericUpDown numRowLimit;
        private System.Windows.Forms.CheckBox cbRowLimit;
        private System.Windows.Forms.CheckBox cbRowNumberAsIndex;
        private System.Windows.Forms.Label label1;
        private EltaNor.Controls.OlapBrowserComboBox olapBrowserAlias;
        private Agora.CommonUI.QueryDefinitionControl queryDefinition;
        private Agora.CommonUI.QuerySqlControl querySql;

        /// <summary>
        /// The list being designed. FormClosing changes its model in place when the user presses
        /// OK, and alias selections change its Alias at once.
        /// </summary>
        private readonly IDataLinkList          _list;
        private readonly IApplicationConnection _appConnection;
        /// <summary>
        /// SQL text taken from the definition or SQL tab when that tab is left. It is copied into
        /// the next tab selected, and UpdateQuery uses it when the Advanced tab is active at close.
        /// Leaving the Advanced tab does not change it.
        /// </summary>
        private          String                 _lastQueryStatement;
        /// <summary>
        /// Set only by LoadAlias while it sets SelectedText on the alias browser. It makes
        /// olapBrowserAlias_SelectionChanged return at once, so a programmatic selection is not
        /// handled as a user change.
        /// </summary>
        private          Boolean                _suspendAliasChangedEvent;
        /// <summary>
        /// Taken from the first Datalink alias in the constructor, which throws if it stays null.
        /// Every later method can therefore rely on it being set.
        /// </summary>
        private readonly csAgora                _agora;
        /// <summary>
        /// The rich text box inside querySql, fetched by reflection. tabControl_Selecting reads its
        /// raw text to decide whether the definition tab may be shown.
        /// </summary>
        private readonly RichTextBox            _sqlTextBox;

        #region Dispose *****************************************************************************

        /// <summary>
        /// Releases the designer components container before base disposal. The registry values are
        /// already written by FormClosed at this point.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region InitializeComponent *****************************************************************

        /// <summary>
        /// Designer-built layout, with texts and positions taken from the form's resources. btnOK
        /// and btnCancel carry their DialogResult, so FormClosing can tell an accepted dialog from
        /// a cancelled one. The events wired at the end drive the form's life cycle: Load fills the
        /// controls, Shown restores control settings, FormClosing writes the model, and FormClosed
        /// saves settings.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DatalinkListDesignerForm));
            this.label6 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageDefinition = new System.Windows.Forms.TabPage();
            this.queryDefinition = new Agora.CommonUI.QueryDefinitionControl();
            this.tabPageSQL = new System.Windows.Forms.TabPage();
            this.querySql = new Agora.CommonUI.QuerySqlControl();
            this.tabPageAdvanced = new System.Windows.Forms.TabPage();
            this.olapBrowserAlias = new EltaNor.Controls.OlapBrowserComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbShowColumnNames = new System.Windows.Forms.CheckBox();
            this.numRowLimit = new System.Windows.Forms.NumericUpDown();
            this.cbRowLimit = new System.Windows.Forms.CheckBox();
            this.cbRowNumberAsIndex = new System.Windows.Forms.CheckBox();
            this.btnHelp = new System.Windows.Forms.Button();
            this.tabControl.SuspendLayout();
            this.tabPageDefinition.SuspendLayout();
            this.tabPageSQL.SuspendLayout();
            this.tabPageAdvanced.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numRowLimit)).BeginInit();
            this.SuspendLayout();
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label6.Name = "label6";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // tabControl
            // 
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Controls.Add(this.tabPageDefinition);
            this.tabControl.Controls.Add(this.tabPageSQL);
            this.tabControl.Controls.Add(this.tabPageAdvanced);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl_Selecting);
            this.tabControl.Deselecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl_Deselecting);
            // 
            // tabPageDefinition
            // 
            this.tabPageDefinition.Controls.Add(this.queryDefinition);
            resources.ApplyResources(this.tabPageDefinition, "tabPageDefinition");
            this.tabPageDefinition.Name = "tabPageDefinition";
            this.tabPageDefinition.Tag = "";
            this.tabPageDefinition.UseVisualStyleBackColor = true;
            // 
            // queryDefinition
            // 
            resources.ApplyResources(this.queryDefinition, "queryDefinition");
            this.queryDefinition.Name = "queryDefinition";
            this.queryDefinition.ReferenceProvider = null;
            // 
            // tabPageSQL
            // 
            this.tabPageSQL.Controls.Add(this.querySql);
            resources.ApplyResources(this.tabPageSQL, "tabPageSQL");
            this.tabPageSQL.Name = "tabPageSQL";
            this.tabPageSQL.Tag = "";
            this.tabPageSQL.UseVisualStyleBackColor = true;
            // 
            // querySql
            // 
            resources.ApplyResources(this.querySql, "querySql");
            this.querySql.Name = "querySql";
            // 
            // tabPageAdvanced
            // 
            this.tabPageAdvanced.Controls.Add(this.olapBrowserAlias);
            this.tabPageAdvanced.Controls.Add(this.label1);
            this.tabPageAdvanced.Controls.Add(this.cbShowColumnNames);
            this.tabPageAdvanced.Controls.Add(this.numRowLimit);
            this.tabPageAdvanced.Controls.Add(this.cbRowLimit);
            this.tabPageAdvanced.Controls.Add(this.cbRowNumberAsIndex);
            resources.ApplyResources(this.tabPageAdvanced, "tabPageAdvanced");
            this.tabPageAdvanced.Name = "tabPageAdvanced";
            this.tabPageAdvanced.UseVisualStyleBackColor = true;
            // 
            // olapBrowserAlias
            // 
            this.olapBrowserAlias.CustomDataObject = null;
            resources.ApplyResources(this.olapBrowserAlias, "olapBrowserAlias");
            this.olapBrowserAlias.Name = "olapBrowserAlias";
            this.olapBrowserAlias.SelectedText = "";
            this.olapBrowserAlias.CustomDataRequest += new System.ComponentModel.CancelEventHandler(this.olapBrowserAlias_CustomDataRequest);
            this.olapBrowserAlias.SelectionChanged += new System.EventHandler(this.olapBrowserAlias_SelectionChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cbShowColumnNames
            // 
            resources.ApplyResources(this.cbShowColumnNames, "cbShowColumnNames");
            this.cbShowColumnNames.Name = "cbShowColumnNames";
            this.cbShowColumnNames.UseVisualStyleBackColor = true;
            // 
            // numRowLimit
            // 
            resources.ApplyResources(this.numRowLimit, "numRowLimit");
            this.numRowLimit.Name = "numRowLimit";
            // 
            // cbRowLimit
            // 
            resources.ApplyResources(this.cbRowLimit, "cbRowLimit");
            this.cbRowLimit.Name = "cbRowLimit";
            this.cbRowLimit.UseVisualStyleBackColor = true;
            this.cbRowLimit.CheckedChanged += new System.EventHandler(this.cbRowLimit_CheckedChanged);
            // 
            // cbRowNumberAsIndex
            // 
            resources.ApplyResources(this.cbRowNumberAsIndex, "cbRowNumberAsIndex");
            this.cbRowNumberAsIndex.Name = "cbRowNumberAsIndex";
            this.cbRowNumberAsIndex.UseVisualStyleBackColor = true;
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // DatalinkListDesignerForm
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.label6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DatalinkListDesignerForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DatalinkListDesignerForm_FormClosed);
            this.Shown += new System.EventHandler(this.DatalinkListDesignerForm_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DatalinkListDesignerForm_FormClosing);
            this.Load += new System.EventHandler(this.DatalinkListDesignerForm_Load);
            this.tabControl.ResumeLayout(false);
            this.tabPageDefinition.ResumeLayout(false);
            this.tabPageSQL.ResumeLayout(false);
            this.tabPageAdvanced.ResumeLayout(false);
            this.tabPageAdvanced.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numRowLimit)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Properties **************************************************************************

        /// <summary>
        /// Returns the same list object that was passed to the factory, not a copy. Callers see the
        /// changes made on OK through it.
        /// </summary>
        public IDataLinkList List {
            get {
                return _list;
            }
        }
        #endregion

        #region Persistant members ******************************************************************
        /// <summary>
        /// Save dialog settings to serialized object.
        /// </summary>
        private void SaveSettings() {
            // Each of the three savers opens or creates the settings key on its own and overwrites
            // its value. The order between them does not matter.
            SaveDialogSettings();
            SaveQueryDefinitionSettings();
            SaveQuerySQLSettings();
        }

        /// <summary>
        /// Loads the QuerySql controls settings.
        /// </summary>
        private void LoadQuerySQLSettings() {
            // OpenSubKey without a writable flag opens the key read-only. If the key or the value
            // is missing, querySql keeps its default layout.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(REGISTRY_SETTINGS_KEY_NAME)) {
                if (key != null) {
                    object value = key.GetValue(REGISTRY_SETTINGS_VALUE_NAME__SQL_CONTROL);
                    if (value != null) {
                        // Restore object.
                        SetCommonUIControlSettings((reader) => {
                            querySql.Restore(reader);
                        }, value.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Loads the QueryDefinition controls settings.
        /// </summary>
        private void LoadQueryDefinitionSettings() {
            // Same pattern as the SQL loader, restoring queryDefinition from its own value under
            // the shared key.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(REGISTRY_SETTINGS_KEY_NAME, false)) {
                if (key != null) {
                    object value = key.GetValue(REGISTRY_SETTINGS_VALUE_NAME__DEFINITION_CONTROL);
                    if (value != null) {
                        SetCommonUIControlSettings((reader) => {
                            // Restore object.
                            queryDefinition.Restore(reader);
                        }, value.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Load dialog settings from serialized object.
        /// </summary>
        private void LoadDialogSettings() {
            // The form is centred only when no settings could be applied. Stored settings that
            // deserialize to a DialogSettings object replace the start position with the saved
            // placement.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(REGISTRY_SETTINGS_KEY_NAME)) {
                bool setStartPosition = true;
                if (key != null) {
                    object value = key.GetValue(REGISTRY_SETTINGS_VALUE_NAME__FORM_SETTINGS);
                    if (value != null) {

                        DialogSettings settings = Deserialize<DialogSettings>(value as String);
                        if (settings != null) {
                            settings.Apply(this);
                            setStartPosition = false;
                        }
                    }
                }
                if (setStartPosition) {
                    StartPosition = FormStartPosition.CenterScreen;
                }
            }
        }

        /// <summary>
        /// Saves dialog settings.
        /// </summary>
        private void SaveDialogSettings() {
            // CreateSubKey opens the key if it exists and creates it otherwise. The first close
            // therefore creates the key that the loaders later look for.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(REGISTRY_SETTINGS_KEY_NAME)) {

                DialogSettings settings = new DialogSettings();
                settings.Conserve(this);

                // The dialog state captured by Conserve is stored as XmlSerializer text under the
                // FormSettings value.
                key.SetValue(REGISTRY_SETTINGS_VALUE_NAME__FORM_SETTINGS, Serialize(settings));
            }
        }

        /// <summary>
        /// Saves the QuerySql controls settings.
        /// </summary>
        private void SaveQuerySQLSettings() {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(REGISTRY_SETTINGS_KEY_NAME)) {

                // Conserve query SQL control settings.
                String settings = GetCommonUIControlSettings((writer) => {
                    // The control writes its own layout into the XML writer. The resulting text is
                    // stored as a string value.
                    querySql.Persist(writer);
                });

                key.SetValue(REGISTRY_SETTINGS_VALUE_NAME__SQL_CONTROL, settings);
            }
        }

        /// <summary>
        /// Saves the QueryDefinition controls settings.
        /// </summary>
        private void SaveQueryDefinitionSettings() {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(REGISTRY_SETTINGS_KEY_NAME)) {

                // Conserve query definition control settings.
                var settings = GetCommonUIControlSettings((writer) => {
                    // Mirrors SaveQuerySQLSettings for the definition control, with its own value
                    // name.
                    queryDefinition.Persist(writer);
                });

                key.SetValue(REGISTRY_SETTINGS_VALUE_NAME__DEFINITION_CONTROL, settings);
            }
        }

        /// <summary>
        /// Lets a control persist itself into an XmlTextWriter and returns the text collected by
        /// the underlying StringWriter. A null callback reaches the throw below, so callers must
        /// always pass a delegate.
        /// </summary>
        private static string GetCommonUIControlSettings(OnGetCommonUIControlSettingsDelegate getCommonUIControlSettings) {
            // Serialize.
            using (var stringWriter = new StringWriter()) {
                using (XmlTextWriter writer = new XmlTextWriter(stringWriter)) {
                    if (getCommonUIControlSettings != null) {
                        getCommonUIControlSettings(writer);
                        return stringWriter.ToString();
                    }
                }
            }

            throw new NotSupportedException();
        }

        /// <summary>
        /// Wraps the stored text in an XmlTextReader and hands it to the control's Restore. A null
        /// callback does nothing.
        /// </summary>
        private static void SetCommonUIControlSettings(OnSetCommonUIControlSettingsDelegate setCommonUIControlSettings, string settings) {
            using (StringReader stringReader = new StringReader(settings)) {
                using (XmlTextReader reader = new XmlTextReader(stringReader)) {
                    // With no resolver, the reader does not fetch external entities or DTDs named
                    // in the stored text.
                    reader.XmlResolver = null;
                    // Restore object.
                    if (setCommonUIControlSettings != null) {
                        setCommonUIControlSettings(reader);
                    }
                }
            }
        }
        #endregion

        #region Constructor *************************************************************************

        /// <summary>
        /// Private constructor. Use factory method CreateDatalinkListDesignerForm instead.
        /// </summary>
        /// <param name="appConnection">an IApplicationConnection.</param>
        /// <param name="list">an IDataLinkList.</param>
        private DatalinkListDesignerForm(IApplicationConnection appConnection, IDataLinkList list) {

            // The alias search comes before InitializeComponent. When no agora service is found,
            // the form throws before any controls are created.
            this._appConnection = appConnection;
            this._list = list;

            // Initialize agora, and search for programmatically assigned datalink database.
            CommonUIReferenceProvider referenceProvider = null;
            // Only the first Datalink alias is examined, because every branch inside the if leaves
            // the loop. If its reference provider is missing, _agora stays set and the form opens
            // with a null provider.
            foreach (IDatabaseAlias alias in _appConnection.OlapSubSystem.DatabaseAliases) {
                if (alias.Type == DatabaseAliasType.Datalink) {
                    _agora = alias.Service<csAgora>();
                    if (_agora == null) {
                        break;
                    }
                    referenceProvider = alias.Service<CommonUIReferenceProvider>();
                    if (referenceProvider == null) {
                        break;
                    }

                    // Set list as context.
                    Reflector<CommonUIReferenceProvider> reflector = new Reflector<CommonUIReferenceProvider>(referenceProvider);
                    // Sets the provider's ContextObject property by name to the list's context
                    // object, so references resolve against the list being edited.
                    reflector.SetPropertyValue("ContextObject", _list.ContextObject, false, false);
                    break;
                }
            }

            // Show error when no dataLink database available.
            if (_agora == null) {
                // The message is queued and shown before the throw. The factory catches
                // DWCoreException silently, so this is the only feedback the user gets.
                _appConnection.Parent.Messages.Stack.Add(Strings.DataLinkListDesigner_NoDatalinkAvailable);
                _appConnection.Parent.Messages.ShowStack();
                throw new DWCoreException("No dataLink database alias available!");
            }

            // Initialize components.
            InitializeComponent();
            InitializeAliasBrowser();

            // Initialize agora controls.
            CommonUIBase.Initialise(ref _agora);
            this.queryDefinition.Initialise(_agora);
            this.querySql.Initialise(ref _agora);
            CommonUIBase.ReferenceProvider = referenceProvider;
            this.queryDefinition.ReferenceProvider = referenceProvider;

            Reflector<QuerySqlControl> r = new Reflector<QuerySqlControl>(querySql);
            // Reads the control's inner text box by its property name. A statement typed on the
            // SQL tab can then be checked even before the tab is left.
            _sqlTextBox = r.GetPropertyValue<object>("rtbQuerySql", false, true) as RichTextBox;

            // Load dialog settings; center form if no settings were loaded.
            LoadDialogSettings();
        }
        #endregion

        #region Event handling **********************************************************************

        /// <summary>
        /// Control layouts are restored here rather than in the constructor, as the existing note
        /// says. Every descendant control is suspended, not only the top-level ones, and each is
        /// resumed afterwards.
        /// </summary>
        private void DatalinkListDesignerForm_Shown(object sender, EventArgs e) {
            // Needed to restore splitter controls of the agora CommonUI controls properly.
            // Suspend layouting on entire form. Avoids repaint problems with agora CommonUI controls like dataLink recordset control.
            PerformControlOperation(this, delegate(Control control) {
                control.SuspendLayout();
            });
            LoadQueryDefinitionSettings();
            LoadQuerySQLSettings();
            PerformControlOperation(this, delegate(Control control) {
                control.ResumeLayout();
            });
        }

        /// <summary>
        /// Runs for OK and Cancel alike, so layout and window placement are kept even when the edit
        /// is discarded.
        /// </summary>
        private void DatalinkListDesignerForm_FormClosed(object sender, FormClosedEventArgs e) {
            // Save ui settings after closing the dialog
            SaveSettings();
        }

        /// <summary>
        /// Tab is de-activated.
        /// </summary>
        private void tabControl_Deselecting(object sender, TabControlCancelEventArgs e) {
            // Deselecting fires before Selecting, so _lastQueryStatement already holds the text of
            // the tab being left when tabControl_Selecting copies it into the new tab.
            if (e.TabPage == tabPageDefinition) {
                _lastQueryStatement = queryDefinition.SQL;
            }
            else if (e.TabPage == tabPageSQL) {
                _lastQueryStatement = querySql.SQL;
            }
        }

        /// <summary>
        /// Tab is about to be activated.
        /// </summary>
        private void tabControl_Selecting(object sender, TabControlCancelEventArgs e) {

            // Check if tab activation is cancelable.
            if (e.TabPage == tabPageDefinition && e.Action == TabControlAction.Selecting && CanBeFormula(_sqlTextBox.Text)) {
                _appConnection.Parent.Messages.Information(Strings.DataLink_Information_DisabledDefinitionMode);
                e.Cancel = true;
                return;
            }

            // Adept statement before tab activation.
            if (e.TabPage == tabPageDefinition) {
                // Carries the text over, for example from the SQL tab to the definition tab.
                // Selecting the Advanced tab copies nothing, so the text waits there until a query
                // tab is selected again.
                queryDefinition.SQL = _lastQueryStatement;
            }
            else if (e.TabPage == tabPageSQL) {
                querySql.SQL = _lastQueryStatement;
            }
        }

        private void DatalinkListDesignerForm_Load(object sender, EventArgs e) {
            // Model values are copied into the controls on Load, after the constructor has built
            // and initialised them.
            InitializeData();
        }

        void btnHelp_Click(object sender, EventArgs e) {
            _appConnection.Parent.ApplicationHelp.Open(HelpIDs.DatalinkList);
        }

        void cbRowLimit_CheckedChanged(object sender, EventArgs e) {
            // The limit box is editable only while the checkbox is ticked. UpdateRowLimit ignores
            // its value otherwise.
            numRowLimit.Enabled = cbRowLimit.Checked;
        }

        /// <summary>
        /// Called when dataLink alias has changed.
        /// </summary>
        private void olapBrowserAlias_SelectionChanged(object sender, EventArgs e) {

            // Check for suspend catch.
            if (_suspendAliasChangedEvent) {
                return;
            }

            // Initialize members.
            IDataLinkDatabaseAlias alias = null;
            TypedString typedAlias = null;
            if(olapBrowserAlias.IsCustomDataItemActive) {

                // Serialize alias
                typedAlias = olapBrowserAlias.CustomDataObject as TypedString;

                // Get alias object
                String aliasName = GetAliasName(typedAlias);
                if (!String.IsNullOrEmpty(aliasName)) {
                    // The alias must exist and be of Datalink type. A formula that evaluates to
                    // the name of an alias of another type is rejected here.
                    IDatabaseAlias dbAlias = _appConnection.OlapSubSystem.DatabaseAliases[aliasName];
                    if(dbAlias != null && dbAlias.Type == DatabaseAliasType.Datalink) {
                        alias = dbAlias as IDataLinkDatabaseAlias;
                    }
                }

                // Check if alias exists.
                if (alias == null) {
                    // Queues a message naming the alias that was not found. The error branch below
                    // adds a general message and shows the whole stack.
                    _appConnection.Parent.MessageStack.Add(Strings.DataLinkListDesigner_AliasNotExist, aliasName);
                }
            }
            else if(olapBrowserAlias.ActiveDatabaseAlias != null) {
                // Serialize alias
                typedAlias = new TypedString(olapBrowserAlias.ActiveDatabaseAlias.UniqueName, ValueType.Value);
                alias = olapBrowserAlias.ActiveDatabaseAlias as IDataLinkDatabaseAlias;
            }

            if(alias != null && typedAlias != null) {
                _list.Alias = alias;

                DataLinkListModel listModel = _list.Model as DataLinkListModel;
                if(listModel != null) {
                    // The model gets its own copy, so later edits of the browser's custom object
                    // do not reach the stored alias.
                    listModel.Alias = (TypedString)typedAlias.DeepCopy();      // Use deep copy! because list does not create one.
                }
            }
            else {
                // Show error message.
                _appConnection.Parent.Messages.Stack.Add( Strings.DataLinkListDesigner_ErrorListDef);
                _appConnection.Parent.Messages.ShowStack();

                LoadAlias();
            }

        }

        /// <summary>
        /// Returns alias name from a typed string.
        /// </summary>
        private String GetAliasName(TypedString typedAlias) {
            // For a formula, the result of evaluating it against the list's context is the name.
            // For a plain value, the name is the Caption, not the Value. A null input returns
            // null.
            String aliasName = null;
            if (typedAlias != null) {
                if (typedAlias.Type == ValueType.Formula) {
                    aliasName = _appConnection.Parent.FormulaEvaluator.Calculate(typedAlias.Value, _list.ContextObject);
                }
                else {
                    aliasName = typedAlias.Caption;
                }
            }
            return aliasName;
        }

        /// <summary>
        /// Called wen user requested custom data for aliasBrowser.
        /// </summary>
        private void olapBrowserAlias_CustomDataRequest(object sender, System.ComponentModel.CancelEventArgs e) {
            // The dialog edits a copy of the model's alias, and the copy is handed to the browser
            // only when the user confirms. If the model is not a DataLinkListModel, the request is
            // neither served nor cancelled here.
            DataLinkListModel listModel = _list.Model as DataLinkListModel;
            if(listModel != null) {
                // Copy list model alias.
                TypedString alias = (TypedString)listModel.Alias.DeepCopy();

                // Show dialog with access to application objects and functions.
                if(ShowCustomDataDialog(ref alias)) {
                    // Assign result.
                    olapBrowserAlias.CustomDataObject = alias;
                }
                else {
                    // User didn't update alias. Suspend and revert to old settings.
                    e.Cancel = true;
                }

            }
        }


        /// <summary>
        /// Writes back only on OK. If the query cannot be stored, the close is cancelled so the
        /// user can correct the statement. Row options are written only after the query succeeded,
        /// and Update on the list comes last.
        /// </summary>
        private void DatalinkListDesignerForm_FormClosing(object sender, FormClosingEventArgs e) {

            // Only save when user accepted the changes.
            if (DialogResult != DialogResult.OK) {
                return;
            }


            DataLinkListModel listModel = _list.Model as DataLinkListModel;
            if (listModel != null) {
                if (!UpdateQuery(listModel)) {
                    // Can not save list. SQL seems to contain formula expressions but can not be converted.
                    _appConnection.Parent.Messages.Error(Strings.DataLinkListDesigner_Formula_Error);
                    e.Cancel = true;
                    return;
                }

                UpdateNumberAsIndex(listModel);
                UpdateRowLimit(listModel);
                UpdateShowColumnNames(listModel);
                _list.Update();
            }
        }

        /// <summary>
        /// Converts the incoming sqlStatement into a registered formula and sets it to the query object. Returns false if
        /// formula registration failed otherwise true.
        /// </summary>
        private Boolean SetFormulaToQuery(String sqlStatement, TypedString query) {
            // The parser returns a unique name for the statement in the list's context. An empty
            // result means registration failed: the method returns false and leaves the query
            // object untouched.
            string uName = _appConnection.Parent.FormulaParser.ToUniqueName(sqlStatement, _list.ContextObject);
            if (!String.IsNullOrEmpty(uName)) {
                query.Type = ValueType.Formula;
                query.Value = uName;
                // Value keeps the registered unique name, while Caption keeps the readable text.
                // This lets FixProperty and LoadQuery show the statement again later.
                query.Caption = sqlStatement;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks if the given query string seems to be a formula string.
        /// </summary>
        /// <param name="query">The string to check.</param>
        private static Boolean CanBeFormula(String query) {
            // Leading whitespace is ignored. For example, "  =A&B" counts as a formula and "SELECT
            // 1" does not.
            return query.TrimStart().StartsWith("=");
        }

        #endregion

        #region Methods *****************************************************************************

        /// <summary>
        /// Preselects the current alias in the dialog. A formula alias is preselected as a Variable
        /// entry showing its caption, and a plain alias as a String entry. Returns true only if the
        /// user presses OK and GetCustomData recognises the first entry; customData is then updated
        /// in place through the ref argument.
        /// </summary>
        private Boolean ShowCustomDataDialog(ref TypedString customData) {

            using (CustomDataDialog dlg = new CustomDataDialog(_appConnection)) {

                // Enable tabs
                dlg.EnabledTabVariables = true;

                // Hide listbox (make dialog smaller)
                dlg.ShowListBox(false);
                dlg.Text = Strings.DataLinkListDesigner_CustomDataDialogCaption;

                // Attach validation eventhandler.
                dlg.OnValidateCustomData += new EventHandler<CustomDataValidationEventArgs>(dlg_OnValidateCustomData);

                // Set context.
                if (_list.ContextObject != null) {
                    dlg.Context = _list.ContextObject;
                }

                // Set selected custom data.
                if (customData != null && !String.IsNullOrEmpty(customData.Value)) {

                    // Assign selected aliasName to customDataCollection.
                    CustomDataCollection customCollection = new CustomDataCollection();
                    if (customData.Type == ValueType.Formula) {
                        customCollection.Add(customData.FormulaUName, customData.Caption, CustomDataType.Variable);
                    }
                    else {
                        customCollection.Add(customData.FormulaUName, customData.FormulaUName, CustomDataType.String);
                    }
                    dlg.CustomDataCollection = customCollection;
                }

                if (dlg.ShowDialog(this) == DialogResult.OK) {

                    // Pickup custom data from dialog.
                    return GetCustomData(ref customData, dlg.CustomDataCollection);
                }
            }

            return false;
        }

        /// <summary>
        /// Eventhandler for custom data dialog. Allows validating custom data.
        /// </summary>
        private void dlg_OnValidateCustomData(object sender, CustomDataValidationEventArgs e) {
            // The entry is valid only if it converts to a TypedString whose name resolves to an
            // existing alias of any type. The error text is filled in whenever a name was
            // obtained, and Valid decides whether it applies.
            Boolean validated = false;
            TypedString customData = new TypedString();
            if (GetCustomData(ref customData, e.CustomDataCollection)) {

                // Get alias from customData and check if it exists.
                String aliasName = GetAliasName(customData);
                if (!String.IsNullOrEmpty(aliasName)) {
                    validated = _appConnection.OlapSubSystem.DatabaseAliases[aliasName] != null;
                    e.ErrorMessage = String.Format(Strings.DataLinkListDesigner_AliasNotExist, aliasName);
                }
            }

            e.Valid = validated;

        }

        private static Boolean GetCustomData(ref TypedString customData, ICustomDataCollection customDataCollection) {
            // Only the first entry counts, and an empty collection uses CustomData.Empty. Variable
            // and Formula entries become a formula with ID as Value and Text as Caption. String
            // entries become a plain value with Text in both. Other types return false and leave
            // customData as it was.
            ICustomData customObject = customDataCollection.Count > 0 ? customDataCollection[0] : CustomData.Empty;

            // Pickup custom data from dialog.
            if (customData != null && customObject != null) {
                if (customObject.Type == CustomDataType.Variable || customObject.Type == CustomDataType.Formula) {
                    customData.Type = ValueType.Formula;
                    customData.Value = customObject.ID;
                    customData.Caption = customObject.Text;
                    return true;
                }
                else if (customObject.Type == CustomDataType.String) {
                    customData.Type = ValueType.Value;
                    customData.Value = customObject.Text;
                    customData.Caption = customObject.Text;
                    return true;
                }
            }
            return false;
        }

        private void InitializeAliasBrowser() {

            // Initializer alias browser.
            olapBrowserAlias.ApplicationConnection = _appConnection;
            // Limits the browser to DataLink databases and uses the same mode for selection.
            // Reload applies these document settings.
            olapBrowserAlias.Document.StructureMode = OlapStructureMode.DataLinkDatabases;          // DataLink databases only.
            olapBrowserAlias.Document.SelectionStructureMode = olapBrowserAlias.Document.StructureMode;
            // Lets the browser offer a custom entry, which raises CustomDataRequest and leads to
            // ShowCustomDataDialog.
            olapBrowserAlias.Document.ExtraItems = OlapBrowserExtraItems.VariableMember;            // Enable variable members and custom entries.
            olapBrowserAlias.Document.ShowExtraItems = true;                                        // Show variable members and custom entries.
            olapBrowserAlias.Reload();
        }

        /// <summary>
        /// Captions are refreshed by FixVariables before LoadQuery and LoadAlias read them. The
        /// alias is loaded last, once the browser and the other controls hold the model values.
        /// </summary>
        private void InitializeData() {
            // Fetch list model
            DataLinkListModel listModel = _list.Model as DataLinkListModel;

            // Copy list properties.
            if(listModel != null) {
                FixVariables();                                 // Fix caption from variables.
                LoadQuery(listModel);
                LoadRowLimit(listModel);
                LoadNumberAsIndex(listModel);
                LoadShowColumnNames(listModel);
                LoadAlias();
            }
        }

        /// <summary>
        /// Refreshes the display text of the model's alias, query and datalink query.
        /// </summary>
        private void FixVariables() {
            DataLinkListModel listModel = _list.Model as DataLinkListModel;
            if(listModel != null) {
                FixProperty(listModel.Alias);
                FixProperty(listModel.Query);
                FixProperty(listModel.DatalinkQuery);
            }
        }

        private void FixProperty(TypedString property) {
            // A formula caption is rebuilt from its stored unique name in the list's context.
            // Plain values keep their caption.
            if(property.Type == ValueType.Formula) {
                property.Caption = _appConnection.Parent.FormulaParser.ToCaption(property.Value, _list.ContextObject);
            }
        }

        /// <summary>
        /// The writer is disposed before the builder is read. Disposing flushes the writer, so the
        /// returned string holds the complete XML document.
        /// </summary>
        private static String Serialize<T>(T obj) where T : class {
            StringBuilder builder = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(builder)) {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                serializer.Serialize(writer, obj);
            }

            return builder.ToString();
        }

        private static T Deserialize<T>(String xml) where T : class {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (StringReader reader = new StringReader(xml)) {
                // Returns null instead of throwing when the XML holds another type.
                // LoadDialogSettings treats null as "no settings" and centres the form.
                return serializer.Deserialize(reader) as T;
            }
        }


        /// <summary>
        /// Signatures for the recursive control walk and for the XML persist and restore callbacks.
        /// </summary>
        private delegate void OnControlOperationDelegate(Control control);
        private delegate void OnGetCommonUIControlSettingsDelegate(XmlTextWriter writer);
        private delegate void OnSetCommonUIControlSettingsDelegate(XmlTextReader reader);

        /// <summary>
        /// Visits descendants depth-first, applying the operation to each child before its own
        /// children. The parent itself is never passed to the operation, so Shown suspends every
        /// control below the form but not the form.
        /// </summary>
        private static void PerformControlOperation(Control parent, OnControlOperationDelegate onControlOperationDelegate) {
            if (parent != null && parent.Controls.Count > 0) {
                foreach (Control control in parent.Controls) {
                    if(onControlOperationDelegate != null) {
                        onControlOperationDelegate(control);
                    }
                    PerformControlOperation(control, onControlOperationDelegate);
                }
            }
        }
        #endregion

        #region DatalinkListDesigner methods ********************************************************

        private void UpdateShowColumnNames(DataLinkListModel listModel) {
            // The model keeps this flag even in client mode, where the checkbox is hidden and
            // still shows the value loaded from the model.
            listModel.ShowColumnNames = cbShowColumnNames.Checked;
        }

        private void UpdateRowLimit(DataLinkListModel listModel) {
            if (cbRowLimit.Checked) {
                // The cast drops any fraction, so a box value of 250 is stored as "250". An
                // unticked box stores "-1", which LoadRowLimit reads as no limit and so leaves the
                // checkbox clear.
                listModel.RowLimit = ((int)numRowLimit.Value).ToString();
            }
            else {
                listModel.RowLimit = "-1";
            }
        }

        private void UpdateNumberAsIndex(DataLinkListModel listModel) {
            // Copies the row-number-as-index option into the model.
            listModel.RowNumberAsIndex = cbRowNumberAsIndex.Checked;
        }

        private Boolean UpdateQuery(DataLinkListModel listModel) {
            // Takes the text from the visible query tab. If the Advanced tab is active, it falls
            // back on the text captured when a query tab was last left.
            String sqlStatement;
            if (tabControl.SelectedTab == tabPageDefinition) {
                // visited Definition Tab
                sqlStatement = queryDefinition.SQL;
            }
            else if (tabControl.SelectedTab == tabPageSQL) {
                // visited SQL Tab
                sqlStatement = querySql.SQL;
            }
            else {
                // Tab of which no SQL was requested
                sqlStatement = _lastQueryStatement;
            }

            // Trim SQL statement
            if (!String.IsNullOrEmpty(sqlStatement)) {
                sqlStatement = sqlStatement.Trim();
            }

            // An explicit formula such as "=..." is registered as the Query. DatalinkQuery is then
            // cleared, because the statement has no plain SQL form.
            if (sqlStatement != null && CanBeFormula(sqlStatement)) {
                if (SetFormulaToQuery(sqlStatement, listModel.Query)) {
                    listModel.DatalinkQuery = null;
                }
                else {

                    return false;
                }
            }
            else {
                // DatalinkQuery keeps the statement as typed, before any reference rewriting
                // below.
                listModel.DatalinkQuery.Value = sqlStatement;

                // Parse agora query - search for dataLink objects.
                String[] references = null;
                // Looks for names in the statement that refer to dataLink objects. With none
                // found, the plain statement is used as the query.
                _agora.Serduct.Query.GetReferenceNames(sqlStatement, ref references);
                if (references != null && references.Length > 0) {

                    // Get real dataLink SQL.
                    _agora.Serduct.Query.UpdateSqlWithReferenceNames(ref sqlStatement);

                    // Generate formula, because SQL contains references to certain objects.
                    sqlStatement = String.Format("=\"{0}\"", sqlStatement);

                    // Attach references to the dataLink objects.
                    foreach (String reference in references) {
                        // Each reference name is cut out of the quoted text and joined back with
                        // &. For example, if the updated statement reads SELECT R1 FROM T and R1
                        // is a reference, the formula becomes ="SELECT "&R1&" FROM T".
                        sqlStatement = sqlStatement.Replace(reference, String.Format("\"&{0}&\"", reference));
                    }

                    // Convert SQL statement into a formula.
                    if (!SetFormulaToQuery(sqlStatement, listModel.Query)) {
                        return false;
                    }
                }
                else {
                    // Query receives its own copy of DatalinkQuery, so a later change to one does
                    // not show in the other.
                    listModel.Query = (TypedString)listModel.DatalinkQuery.DeepCopy();
                }
            }

            return true;
        }

        /// <summary>
        /// Copies the column-names flag from the model into its checkbox.
        /// </summary>
        private void LoadShowColumnNames(DataLinkListModel listModel) {
            cbShowColumnNames.Checked = listModel.ShowColumnNames;
        }

        /// <summary>
        /// Copies the row-number-as-index flag from the model into its checkbox.
        /// </summary>
        private void LoadNumberAsIndex(DataLinkListModel listModel) {
            cbRowNumberAsIndex.Checked = listModel.RowNumberAsIndex;
        }

        private void LoadRowLimit(DataLinkListModel listModel) {
            int rowLimit;
            // Only a parsable value of 0 or more ticks the box; "0" therefore means a limit of
            // zero rows. Negative or unparsable text leaves the designer defaults.
            if (Int32.TryParse(listModel.RowLimit, out rowLimit)) {
                if (rowLimit >= 0) {
                    cbRowLimit.Checked = true;
                    numRowLimit.Enabled = true;
                    numRowLimit.Value = rowLimit;
                }
            }
        }

        /// <summary>
        /// Prefers the DatalinkQuery caption and falls back on the Query caption. Formulas open on
        /// the SQL tab, and plain statements on the definition tab. The tab is selected before the
        /// text is set, because tabControl_Selecting copies _lastQueryStatement into the newly
        /// selected control; setting the text afterwards keeps the model's text.
        /// </summary>
        private void LoadQuery(DataLinkListModel listModel) {
            TypedString query = null;

            // Use caption of datalink Query if available; fall back on query caption.
            if(listModel.DatalinkQuery != null && !String.IsNullOrEmpty(listModel.DatalinkQuery.Caption)) {
                query = listModel.DatalinkQuery;
            }
            if(query == null && listModel.Query != null && !String.IsNullOrEmpty(listModel.Query.Caption)) {
                query = listModel.Query;
            }

            // Show SQL or Def view depending on value type.
            if(query != null) {
                if(query.Type == ValueType.Formula) {
                    tabControl.SelectedTab = tabPageSQL;
                    querySql.SQL = query.Caption;
                }
                else {
                    tabControl.SelectedTab = tabPageDefinition;
                    queryDefinition.SQL = query.Caption;
                }
            }
            else {
                tabControl.SelectedTab = tabPageDefinition;
                queryDefinition.SQL = String.Empty;
            }
        }

        /// <summary>
        /// Shows the list's alias in the browser. If the list's Alias getter throws
        /// NullReferenceException, nothing is selected. If the list has no alias but the model
        /// holds a formula alias, its caption is shown as the custom entry.
        /// </summary>
        private void LoadAlias() {
            IDatabaseAlias alias;
            try {
                alias = _list.Alias;
            }
            catch (NullReferenceException) {
                return;
            }

            if (alias != null) {
                olapBrowserAlias.SelectItem(alias);
            }
            else {
                DataLinkListModel listModel = _list.Model as DataLinkListModel;
                if (listModel != null && listModel.Alias.Type == ValueType.Formula) {
                    // The flag is set around SelectedText so that any SelectionChanged raised by
                    // this assignment returns early. Without it, the handler would evaluate the
                    // caption and might reset the alias or show errors while the form is loading.
                    _suspendAliasChangedEvent = true;

                    // Select custom entry.
                    olapBrowserAlias.SelectedText = listModel.Alias.Caption;

                    _suspendAliasChangedEvent = false;
                }
            }
        }

        #endregion

        #region DatalinkListDesignerForm Factory method *********************************************

        /// <summary>
        /// Factory method.
        /// </summary>
        /// <param name="appConnection">an IApplicationConnection.</param>
        /// <param name="list">an IDataLinkList.</param>
        public static DatalinkListDesignerForm CreateDatalinkListDesignerForm(IApplicationConnection appConnection, IDataLinkList list) {

            // Get instance of IApplicationMessages
            IApplicationMessages messages = appConnection.Parent.Messages;

            // Try to create new form.
            DatalinkListDesignerForm form = null;
            // Exceptions other than these two propagate to the caller. Both caught cases leave
            // form null. Callers must therefore check for null before showing the dialog.
            try {
                form = new DatalinkListDesignerForm(appConnection, list);
            }
            catch (TypeLoadException ex) {
                // If not all referenced assemblies of agora are available exception will be thrown. Show error
                // to user with warning message to check if all referenced dll files necessary are available.
                messages.Stack.Add(ex);
                // A TypeLoadException means agora types could not be loaded. The exception details
                // and a general error message are both shown.
                messages.Error(Strings.Error_Datalink_OpenListDesigner);
            }
            catch (DWCoreException) {
                // The on failed program intentionally breaks - for example if "dataLink" database alias is unknown.
            }

            // Remove aliasBrowser in client mode.
            if(form != null && appConnection.Parent.ApplicationInfo.Type == ApplicationType.Client) {
                // Client applications cannot pick an alias or set the column-names option, so
                // those controls are hidden.
                form.label1.Visible = false;
                form.olapBrowserAlias.Visible = false;
                form.cbShowColumnNames.Visible = false;

                // Adept form layout.
                form.cbRowLimit.Top = form.cbRowLimit.Top - 75;
                form.cbRowNumberAsIndex.Top = form.cbRowNumberAsIndex.Top - 75;
                form.numRowLimit.Top = form.numRowLimit.Top - 75;
            }
            // Null when construction failed; the user has already been told why.
            return form;
        }
        #endregion
    }
}
