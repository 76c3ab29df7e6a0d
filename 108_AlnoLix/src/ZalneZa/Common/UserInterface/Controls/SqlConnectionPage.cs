/*
 * A Windows Forms user control for editing SQL Server connection settings: server, security mode,
 * credentials and database. The constructors push an ISqlConnectionStringBuilder into the controls
 * through LoadData, and Save writes the controls back into a builder through TransferData. The
 * server and database combo boxes are filled only when they drop down. The server list is fetched
 * once per instance. The database list is fetched again only when the server, credentials,
 * security mode or filter state differ from the snapshot in the _old* fields, which is taken after
 * each successful fill. An optional filter, either a predicate or a set of table names, narrows
 * the database list while its check box is checked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Windows.Forms;
using ZalneZa.Common.Database;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.UserInterface.Forms;
using ZalneZa.Common.UserInterface.Instrumentation;
using ZalneZa.Common.UserInterface.Resources;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.UserInterface.Controls {
  /// <summary>
  /// The SqlConnectPage class for connect to Sql Server.
  /// </summary>
  public class SqlConnectionPage : UserControl {
    /// <summary>
    /// Set after the first successful enumeration and never cleared, so local servers are listed at
    /// most once per control instance.
    /// </summary>
    private bool _serversListValid = false;
    /// <summary>
    /// The predicate filter and _databasesFilterByTable exclude each other: each setter stores its
    /// own filter and nulls the other.
    /// </summary>
    private System.Func<string, DatabaseConnector, bool> _databasesFilter;
    private string[] _databasesFilterByTable;
    /// <summary>
    /// These snapshot fields hold the inputs of the last successful database fill, for
    /// CheckDatabasesListValid. They start as null or false, so the first database drop-down always
    /// fetches.
    /// </summary>
    private string _oldServerName;
    private string _oldUsername;
    private string _oldPassword;
    private bool _oldFilterEnabled;
    private bool _oldIntegratedSecurityChecked;


#region Constructors

    /// <summary>
    /// Initializes a new instance of the SqlConnectionPage class.
    /// </summary>
    public SqlConnectionPage() : this(CommonDatabase.GetSqlConnectionStringBuilder(null)) {
    }

    /// <summary>
    /// Initializes a new instance of the SqlConnectionPage class.
    /// </summary>
    /// <param name="connectionString">The connection string</param>
    public SqlConnectionPage(string connectionString)
      : this(CommonDatabase.GetSqlConnectionStringBuilder(connectionString)) {
    }

    /// <summary>
    /// Starts true, matching the database group box, which the designer code leaves visible.
    /// </summary>
    bool _showDatabases = true;

    /// <summary>
    /// Initializes a new instance of the SqlConnectionPage class.
    /// </summary>
    /// <param name="connectionStringBuilder">The connection string builder</param>
    public SqlConnectionPage(ISqlConnectionStringBuilder connectionStringBuilder) {
      ArgumentValidator.IsNotNull("connectionStringBuilder", connectionStringBuilder);

      // Controls must exist before InitiliazeControls writes into them.
      InitializeComponent();
      InitiliazeControls(connectionStringBuilder);
    }
#endregion

#region Properties

    public bool ShowDatabases {
      get { return _showDatabases; }
      set {
        // The group box is only touched when the value actually changes.
        if (value != _showDatabases) {
          _groupBoxDataBase.Visible = value;
          _showDatabases = value;
        }
      }
    }

    /// <summary>
    /// Gets or sets the server name.
    /// </summary>
    /// <value>The server name.</value>
    public string ServerName {
      get { return _comboBoxServers.Text; }
      set { _comboBoxServers.Text = value; }
    }    
    public bool FilterDatabasesEnabled {
      get {
        // The designer checks the box by default but hides it, so this stays false until one of
        // the SetDatabasesFilter methods supplies a filter.
        return _checkBoxEnableFilter.Checked && (_databasesFilter != null || _databasesFilterByTable != null);
      }
    }
    /// <summary>
    /// Gets or sets the initial catalog.
    /// </summary>
    /// <value>The initial catalog.</value>
    public string DatabaseName {
      get { return _comboBoxDatabases.Text; }
      set { _comboBoxDatabases.Text = value; }
    }
    /// <summary>
    /// Gets or sets the username.
    /// </summary>
    /// <value>The username.</value>
    public string Username {
      get { return _textBoxUsername.Text; }
      set { _textBoxUsername.Text = value; }
    }
    /// <summary>
    /// Gets or sets the password.
    /// </summary>
    /// <value>The password.</value>
    public string Password {
      get { return _textBoxPassword.Text; }
      set { _textBoxPassword.Text = value; }
    }
    /// <summary>
    /// Gets or sets a value indicating whether this instance is integrated security.
    /// </summary>
    /// <value>
    /// <c>true</c> if this instance is integrated security; otherwise, <c>false</c>.
    /// </value>
    public bool IsIntegratedSecurity {
      get { return _radioIntegratedSecurity.Checked; }
      set {
        // Both radio buttons sit in the same group box, so checking one unchecks the other, and
        // IntegratedSecurityCheckedChanged updates the credential boxes.
        if (value) {
          _radioIntegratedSecurity.Checked = true;
        }
        else {
          _radioCusomSecurity.Checked = true;
        }
      }
    }
#endregion

#region Public members

    /// <summary>
    /// Loads the specified connection string builder.
    /// </summary>
    /// <param name="source">The connection string builder.</param>
    public void LoadData(ISqlConnectionStringBuilder source) {
      ArgumentValidator.IsNotNull("source", source);
      
      if(source != null) {
        // A server name that is already present, whether typed or loaded earlier, is kept; the
        // source only fills an empty box.
        if (source.DataSource.Length > 0 && _comboBoxServers.Text == string.Empty) {
          _comboBoxServers.Text = source.DataSource;
        }

        if(source.IntegratedSecurity) {
          _radioIntegratedSecurity.Checked = true;
        }
        else {
          _radioCusomSecurity.Checked = true;
        }

        // Credentials and catalog are copied whatever the security mode is; TransferData blanks
        // them on save when integrated security is on.
        _textBoxUsername.Text = source.UserId;
        _textBoxPassword.Text = source.Password;
        _comboBoxDatabases.Text = source.InitialCatalog;
      }     
    }

    /// <summary>
    /// Transfers the DataForm.
    /// </summary>
    /// <param name="target">The target.</param>
    public void Save(ISqlConnectionStringBuilder target) {
      ArgumentValidator.IsNotNull("target", target);

      // Passing true includes the selected database as InitialCatalog, unlike the internal builder
      // used for listing.
      TransferData(target, true);
    }

    public void SetDatabasesFilterByTables(string filterName, bool enabled, params string[] tableNames) {
      ArgumentValidator.IsNotNullOrEmpty("filterName", filterName);
      ArgumentValidator.IsNotNull("tableNames", tableNames);

      InitializeFilterControls(filterName, true, enabled);

      // The caller's array is stored by reference, not copied.
      _databasesFilterByTable = tableNames;
      _databasesFilter = null;
    }

    public void SetDatabasesFilter(string filterName, bool enabled, Func<string, DatabaseConnector, bool> filter) {
      ArgumentValidator.IsNotNullOrEmpty("filterName", filterName);
      ArgumentValidator.IsNotNull("filter", filter);

      InitializeFilterControls(filterName, true, enabled);

      _databasesFilter = filter;
      _databasesFilterByTable = null;
    }

    private void InitializeFilterControls(string filterName, bool show, bool enabled) {
      _checkBoxEnableFilter.Text = Strings.Label_FilterDatabases.RFormat(filterName);
      _checkBoxEnableFilter.Visible = show;
      _checkBoxEnableFilter.Checked = enabled;

      // Each call grows or shrinks the group by one check box height. With a height of 17,
      // construction shrinks the group by 17, the first filter setter restores it, and a second
      // setter call grows it 17 past the designer height.
      _groupBoxDataBase.Height += show ? _checkBoxEnableFilter.Height : -_checkBoxEnableFilter.Height;
    }

    /// <summary>
    /// Returns true only when all five inputs match the snapshot, so any change forces a fresh
    /// query. The password is compared as plain text.
    /// </summary>
    private bool CheckDatabasesListValid() {
      if(_oldServerName != ServerName) return false;
      if(_oldUsername != Username) return false;
      if(_oldPassword != Password) return false;
      if(_oldIntegratedSecurityChecked != IsIntegratedSecurity) return false;
      if(_oldFilterEnabled != FilterDatabasesEnabled) return false;
      return true;
    }
#endregion

#region Private methods

    private void InitiliazeControls(ISqlConnectionStringBuilder connectionString) {
      InitializeFilterControls(string.Empty, false, false);

      LoadData(connectionString);
    }

    private void FillServersList() {
      if(!_serversListValid) {
        try {
          // The finally block restores the cursor if enumeration throws. The exception then leaves
          // the drop-down handler with the flag still false, so the next drop-down retries.
          Cursor.Current = Cursors.WaitCursor;
          _comboBoxServers.Items.Clear();
          foreach (var server in CommonDatabase.LocalSqlServers) {
            _comboBoxServers.Items.Add(server.FullAddress);
          }
          _serversListValid = true;
        } finally {
          Cursor.Current = Cursors.Default;
        }
      }
    }

    private void FillDatabasesList(ISqlConnectionStringBuilder connectionStringBuilder) {
      if (!CheckDatabasesListValid()) {
        try {
          try {
            Cursor.Current = Cursors.WaitCursor;
            // The list is cleared before the query, so a failed query leaves it empty.
            _comboBoxDatabases.Items.Clear();

            var databases = GetDatabases(connectionStringBuilder);
            foreach (var db in databases) {
              _comboBoxDatabases.Items.Add(db);
            }

            // The snapshot is taken only after a successful listing. After a failure the old
            // snapshot stays, so the next drop-down queries again.
            _oldServerName = ServerName;
            _oldUsername = Username;
            _oldPassword = Password;
            _oldIntegratedSecurityChecked = IsIntegratedSecurity;
            _oldFilterEnabled = FilterDatabasesEnabled;
          } catch {
            // Any failure is reported with the server name and swallowed, not rethrown.
            MessageDialog.Error(Strings.ConnectionTest_SqlServerFailed.RFormat(connectionStringBuilder.DataSource));            
          }
        }
        finally {
          Cursor.Current = Cursors.Default;
        }
      }
    }

    private IEnumerable<string> GetDatabases(ISqlConnectionStringBuilder connectionStringBuilder) {
      if (FilterDatabasesEnabled) {
        // The predicate is checked first. The setters keep at most one filter, so at most one
        // branch can match.
        if (_databasesFilter != null) {
          return CommonDatabase.GetSqlServerManager(connectionStringBuilder).GetDatabases(_databasesFilter);
        }
        if (_databasesFilterByTable != null) {
          return CommonDatabase.GetSqlServerManager(connectionStringBuilder).GetDatabasesByTableNames(_databasesFilterByTable);
        }
      }

      // Reached when filtering is off or no filter is set, and passes null instead of a predicate.
      return CommonDatabase.GetSqlServerManager(connectionStringBuilder).GetDatabases(null);
    }

    private ISqlConnectionStringBuilder GetInternalConnectionString() {
      var finalConnectionString = CommonDatabase.GetSqlConnectionStringBuilder(null);

      // False leaves out the catalog, so listing databases does not depend on the database name
      // currently typed.
      TransferData(finalConnectionString, false);

      return finalConnectionString;
    }

    private void TransferData(ISqlConnectionStringBuilder connectionStringBuilder, bool withInitialCatalog) {      
      connectionStringBuilder.DataSource = _comboBoxServers.Text;

      // With integrated security, the user and password are blanked so that stale credentials are
      // not carried into the target builder.
      if(IsIntegratedSecurity) {
        connectionStringBuilder.IntegratedSecurity = true;
        connectionStringBuilder.UserId= string.Empty;
        connectionStringBuilder.Password = string.Empty;
      }
      else {
        connectionStringBuilder.IntegratedSecurity = false;
        connectionStringBuilder.UserId = _textBoxUsername.Text;
        connectionStringBuilder.Password = _textBoxPassword.Text;
      }

      if(withInitialCatalog) {
        connectionStringBuilder.InitialCatalog = _comboBoxDatabases.Text;
      }
    }
#endregion

#region Event Handlers

    private void IntegratedSecurityCheckedChanged(object sender, EventArgs e) {
      // Username and password are only editable under custom security.
      _textBoxUsername.Enabled = !_radioIntegratedSecurity.Checked;
      _textBoxPassword.Enabled = !_radioIntegratedSecurity.Checked;
    }

    private void DatabasesDropDown(object sender, EventArgs e) {
      // A new builder is built from the current fields on every drop-down, so edits made since the
      // last fill are used.
      FillDatabasesList(GetInternalConnectionString());
    }

    private void ServersDropDown(object sender, EventArgs e) {
      FillServersList();
    }
#endregion

#region UI Controls

    private IContainer components = null;
    private GroupBox _groupBoxServerName;
    private Label _labelServerName;
    private GroupBox _groupBoxDataBase;
    private CheckBox _checkBoxEnableFilter;
    private Label _labelDatabase;
    private GroupBox _groupBoxConnectionInfo;
    private TextBox _textBoxPassword;
    private TextBox _textBoxUsername;
    private Label _labelPassword;
    private Label _labelUsername;
    private RadioButton _radioCusomSecurity;
    private RadioButton _radioIntegratedSecurity;
    private ComboBox _comboBoxServers;
    private ComboBox _comboBoxDatabases;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      // The designer code never assigns components, so only base disposal runs unless something
      // else fills it.
      if(disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SqlConnectionPage));
      this._groupBoxServerName = new System.Windows.Forms.GroupBox();
      this._comboBoxServers = new System.Windows.Forms.ComboBox();
      this._labelServerName = new System.Windows.Forms.Label();
      this._groupBoxDataBase = new System.Windows.Forms.GroupBox();
      this._comboBoxDatabases = new System.Windows.Forms.ComboBox();
      this._checkBoxEnableFilter = new System.Windows.Forms.CheckBox();
      this._labelDatabase = new System.Windows.Forms.Label();
      this._groupBoxConnectionInfo = new System.Windows.Forms.GroupBox();
      this._textBoxPassword = new System.Windows.Forms.TextBox();
      this._textBoxUsername = new System.Windows.Forms.TextBox();
      this._labelPassword = new System.Windows.Forms.Label();
      this._labelUsername = new System.Windows.Forms.Label();
      this._radioCusomSecurity = new System.Windows.Forms.RadioButton();
      this._radioIntegratedSecurity = new System.Windows.Forms.RadioButton();
      this._groupBoxServerName.SuspendLayout();
      this._groupBoxDataBase.SuspendLayout();
      this._groupBoxConnectionInfo.SuspendLayout();
      this.SuspendLayout();
      // 
      // _groupBoxServerName
      // 
      resources.ApplyResources(this._groupBoxServerName, "_groupBoxServerName");
      this._groupBoxServerName.Controls.Add(this._comboBoxServers);
      this._groupBoxServerName.Controls.Add(this._labelServerName);
      this._groupBoxServerName.Name = "_groupBoxServerName";
      this._groupBoxServerName.TabStop = false;
      // 
      // _comboBoxServers
      // 
      resources.ApplyResources(this._comboBoxServers, "_comboBoxServers");
      this._comboBoxServers.Name = "_comboBoxServers";
      this._comboBoxServers.DropDown += new System.EventHandler(this.ServersDropDown);
      // 
      // _labelServerName
      // 
      resources.ApplyResources(this._labelServerName, "_labelServerName");
      this._labelServerName.Name = "_labelServerName";
      // 
      // _groupBoxDataBase
      // 
      resources.ApplyResources(this._groupBoxDataBase, "_groupBoxDataBase");
      this._groupBoxDataBase.Controls.Add(this._comboBoxDatabases);
      this._groupBoxDataBase.Controls.Add(this._checkBoxEnableFilter);
      this._groupBoxDataBase.Controls.Add(this._labelDatabase);
      this._groupBoxDataBase.Name = "_groupBoxDataBase";
      this._groupBoxDataBase.TabStop = false;
      // 
      // _comboBoxDatabases
      // 
      resources.ApplyResources(this._comboBoxDatabases, "_comboBoxDatabases");
      this._comboBoxDatabases.Name = "_comboBoxDatabases";
      this._comboBoxDatabases.DropDown += new System.EventHandler(this.DatabasesDropDown);
      // 
      // _checkBoxEnableFilter
      // 
      resources.ApplyResources(this._checkBoxEnableFilter, "_checkBoxEnableFilter");
      this._checkBoxEnableFilter.Checked = true;
      this._checkBoxEnableFilter.CheckState = System.Windows.Forms.CheckState.Checked;
      this._checkBoxEnableFilter.Name = "_checkBoxEnableFilter";
      this._checkBoxEnableFilter.UseVisualStyleBackColor = true;
      // 
      // _labelDatabase
      // 
      resources.ApplyResources(this._labelDatabase, "_labelDatabase");
      this._labelDatabase.Name = "_labelDatabase";
      // 
      // _groupBoxConnectionInfo
      // 
      resources.ApplyResources(this._groupBoxConnectionInfo, "_groupBoxConnectionInfo");
      this._groupBoxConnectionInfo.Controls.Add(this._textBoxPassword);
      this._groupBoxConnectionInfo.Controls.Add(this._textBoxUsername);
      this._groupBoxConnectionInfo.Controls.Add(this._labelPassword);
      this._groupBoxConnectionInfo.Controls.Add(this._labelUsername);
      this._groupBoxConnectionInfo.Controls.Add(this._radioCusomSecurity);
      this._groupBoxConnectionInfo.Controls.Add(this._radioIntegratedSecurity);
      this._groupBoxConnectionInfo.Name = "_groupBoxConnectionInfo";
      this._groupBoxConnectionInfo.TabStop = false;
      // 
      // _textBoxPassword
      // 
      resources.ApplyResources(this._textBoxPassword, "_textBoxPassword");
      this._textBoxPassword.Name = "_textBoxPassword";
      // 
      // _textBoxUsername
      // 
      resources.ApplyResources(this._textBoxUsername, "_textBoxUsername");
      this._textBoxUsername.Name = "_textBoxUsername";
      // 
      // _labelPassword
      // 
      resources.ApplyResources(this._labelPassword, "_labelPassword");
      this._labelPassword.Name = "_labelPassword";
      // 
      // _labelUsername
      // 
      resources.ApplyResources(this._labelUsername, "_labelUsername");
      this._labelUsername.Name = "_labelUsername";
      // 
      // _radioCusomSecurity
      // 
      resources.ApplyResources(this._radioCusomSecurity, "_radioCusomSecurity");
      this._radioCusomSecurity.Checked = true;
      this._radioCusomSecurity.Name = "_radioCusomSecurity";
      this._radioCusomSecurity.TabStop = true;
      this._radioCusomSecurity.UseVisualStyleBackColor = true;
      // 
      // _radioIntegratedSecurity
      // 
      resources.ApplyResources(this._radioIntegratedSecurity, "_radioIntegratedSecurity");
      this._radioIntegratedSecurity.Name = "_radioIntegratedSecurity";
      this._radioIntegratedSecurity.UseVisualStyleBackColor = true;
      this._radioIntegratedSecurity.CheckedChanged += new System.EventHandler(this.IntegratedSecurityCheckedChanged);
      // 
      // SqlConnectionPage
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this._groupBoxServerName);
      this.Controls.Add(this._groupBoxDataBase);
      this.Controls.Add(this._groupBoxConnectionInfo);
      this.MinimumSize = new System.Drawing.Size(300, 258);
      this.Name = "SqlConnectionPage";
      this._groupBoxServerName.ResumeLayout(false);
      this._groupBoxServerName.PerformLayout();
      this._groupBoxDataBase.ResumeLayout(false);
      this._groupBoxDataBase.PerformLayout();
      this._groupBoxConnectionInfo.ResumeLayout(false);
      this._groupBoxConnectionInfo.PerformLayout();
      this.ResumeLayout(false);

    }
    #endregion
#endregion
  }
}
