/*
 * Lets an administrator mark a repository registration as the default and choose a default project
 * and report catalog for it. The caller reads the choice from read-only properties after the
 * dialog closes. The constructor seeds each combo with the registration's current default entry,
 * so the dialog shows and returns the stored values before any connection. Pressing Connect logs
 * in, using saved credentials when possible and a login box otherwise, and then fills the project
 * combo. The catalog combo is rebuilt only when it drops down, for the project selected at that
 * moment, and two load flags plus the all-catalogs node ID tell the handlers when a list must be
 * rebuilt.
 */
using System;
using ZalneZa.Common.Extenders;
using System.Windows.Forms;
using QuateTo.Controls;
using AlnoLix.Resource;
using AlnoLix.Tree;
using ZalneZa.Repository;
using QuateTo.Tools.Authentication;
using System.Drawing;
using AlnoLix.Tools.Configuration;
using AlnoLix.Tools;
using AlnoLix.Controls;
using QuaneRaControls;
using WinForms = System.Windows.Forms;

namespace AlnoLix.Admin.SnapIn.Forms
{
    /// <summary>
    /// Form for setting the default project and catalog
    /// </summary>
    internal class RepositoryDefaultProjectForm : WinForms.Form
    {
        /// <summary>
        /// Each combo draws its items from the paired ListDocTree, and each item carries the
        /// project or catalog Guid as user data, with Guid.Empty meaning all.
        /// </summary>
        private ListViewCombo _projectComboBox;
        private ListDocTree _projectComboDoc;
        private ListViewCombo _catalogComboBox;
        private ListDocTree _catalogComboDoc;

        private IRepositoryRegistration _repositoryRegistration;
        private Root _root;

        /// <summary>
        /// Set once the project list has been fetched from the connected root, so a later connect
        /// does not fetch it again; the catalog flag is cleared whenever the project changes, so
        /// the next drop-down rebuilds the catalogs.
        /// </summary>
        private bool _projectsLoaded;
        private bool _catalogsLoaded;

        /// <summary>
        /// Node ID of the all-catalogs entry in the catalog tree, -1 until Initialize adds it; the
        /// project handler selects it to reset the catalog choice.
        /// </summary>
        private int _allCatalogsNodeId;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox _checkBoxUseAsDefault;
        private System.Windows.Forms.Button _buttonOk;
        private System.Windows.Forms.Button _buttonCancel;
        private System.Windows.Forms.Panel _panelConnection;
        private System.Windows.Forms.Button _buttonConnect;
        private System.Windows.Forms.Panel _panelProjectCatalog;
        private System.Windows.Forms.Label _labelCatalog;
        private System.Windows.Forms.Label _labelProject;
        private System.Windows.Forms.Panel _panelCatalog;
        private System.Windows.Forms.Panel _panelProject;

        /// <summary>
        /// Initialize a new instance of RepositoryDefaultProjectForm
        /// </summary>
        /// <param name="cos"></param>
        public RepositoryDefaultProjectForm(IRepositoryRegistration cos)
        {
            // InitializeComponent must run first because InitializeControls reads the designer
            // panels' tab indexes and adds the combos into them, and Initialize then fills those
            // combos.
            InitializeComponent();

            InitializeControls();

            Initialize(cos);
        }

        /// <summary>
        /// Creates the two combos in code and docks each into its placeholder panel, taking that
        /// panel's tab index so keyboard order follows the designer layout.
        /// </summary>
        private void InitializeControls()
        {
            _projectComboDoc = new ListDocTree();
            _projectComboBox = new ListViewCombo(_projectComboDoc);

            _catalogComboDoc = new ListDocTree();
            _catalogComboBox = new ListViewCombo(_catalogComboDoc);

            _projectComboBox.SelectionChanged += ComboProjectSelectionChanged;
            _catalogComboBox.DroppingDown += ComboCatalogDropDown;

            _projectComboBox.BorderStyle = WinForms.BorderStyle.Fixed3D;
            _projectComboBox.AppearanceFallback = XPStyle.Standard;
            _projectComboBox.AllowEdit = false;
            _projectComboBox.TreeLinesForRootItem = false;
            _projectComboBox.InitialIndent = 0;
            _projectComboBox.TabIndex = _panelProject.TabIndex;

            _catalogComboBox.BorderStyle = WinForms.BorderStyle.Fixed3D;
            _catalogComboBox.AppearanceFallback = XPStyle.Standard;
            _catalogComboBox.AllowEdit = false;
            _catalogComboBox.TreeLinesForRootItem = false;
            _catalogComboBox.InitialIndent = 0;
            _catalogComboBox.TabIndex = _panelCatalog.TabIndex;

            _projectComboBox.Dock = DockStyle.Fill;
            _panelProject.Controls.Add(_projectComboBox);

            _catalogComboBox.Dock = DockStyle.Fill;
            _panelCatalog.Controls.Add(_catalogComboBox);
        }

        /// <summary>
        /// Gets whether the selected project and catalog should be used as default
        /// </summary>
        public bool UseAsDefault
        {
            get { return _checkBoxUseAsDefault.Checked; }
        }

        /// <summary>
        /// Gets selected project id
        /// </summary>
        public Guid SelectedProject
        {
            get
            {
                // Returns Guid.Empty when the checkbox is cleared; otherwise returns the Guid on
                // the first selected node, or the registration's stored default if nothing is
                // selected. A node holding Guid.Empty stands for all projects.
                if (!UseAsDefault)
                    return Guid.Empty;

                var selection = _projectComboDoc.GetSelection();
                if (selection != null && selection.Count > 0)
                {
                    return (Guid)selection[0].UserData;
                }

                return _repositoryRegistration.DefaultProject;
            }
        }

        /// <summary>
        /// Gets selected catalog id
        /// </summary>
        public Guid SelectedCatalog
        {
            get
            {
                // Follows the same rules as SelectedProject, applied to the catalog tree and the
                // registration's default report catalog.
                if (!UseAsDefault)
                    return Guid.Empty;

                var selection = _catalogComboDoc.GetSelection();
                if (selection != null && selection.Count > 0)
                {
                    return (Guid)selection[0].UserData;
                }

                return _repositoryRegistration.DefaultReportCatalog;
            }
        }

        /// <summary>
        /// Gets the selected project name. Empty if all project is selected.
        /// </summary>
        public string SelectedProjectName
        {
            get
            {
                if (!UseAsDefault)
                    return string.Empty;

                var selection = _projectComboDoc.GetSelection();
                if (selection != null && selection.Count > 0)
                {
                    // A selected all-items node carries Guid.Empty, so its display label is
                    // replaced by an empty name.
                    return ((Guid)selection[0].UserData == Guid.Empty) ? string.Empty : selection[0].Text;
                }

                return _repositoryRegistration.DefaultProjectName;
            }
        }

        /// <summary>
        /// Gets the selected report catalog name. Empty if all report catalogs is selected.
        /// </summary>
        public string SelectedCatalogName
        {
            get
            {
                if (!UseAsDefault)
                    return string.Empty;

                var selection = _catalogComboDoc.GetSelection();
                if (selection != null && selection.Count > 0)
                {
                    return ((Guid)selection[0].UserData == Guid.Empty) ? string.Empty : selection[0].Text;
                }

                return _repositoryRegistration.DefaultReportCatalogName;
            }
        }


        private void Initialize(IRepositoryRegistration cos)
        {
            // Appends the registration name to the designer caption, so a caption X becomes "X -
            // name".
            Text = string.Format("{0} - {1}", Text, cos.Name);

            _projectsLoaded = false;
            _catalogsLoaded = false;

            _allCatalogsNodeId = -1;

            _repositoryRegistration = cos;

            _root = new Root();

            // fillin controls
            _checkBoxUseAsDefault.Checked = cos.IsDefault;

            // Until a connection is made, each combo holds only the current default entry,
            // selected, so the dialog returns the stored choice unchanged; an empty default Guid
            // shows the all-items label.
            _projectComboDoc.SelectNode(AddProjectComboItem(cos.DefaultProjectName, cos.DefaultProject).ID);
            _catalogComboDoc.SelectNode(AddCatalogComboItem(cos.DefaultReportCatalogName, cos.DefaultReportCatalog).ID);

            // The all-catalogs entry is added after the default entry so the project handler has a
            // node to reset to; its ID replaces the -1 placeholder.
            _allCatalogsNodeId = AddCatalogComboItem(string.Empty, Guid.Empty).ID;
        }

        private bool ConnectWithCredentials(AuthenticationCredentials credentials, bool throwException = true)
        {
            try
            {
                // If the credentials name a custom SSO provider registered for this repository,
                // login goes through that provider; otherwise it falls through to the plain
                // user-name login.
                foreach (var ssoProviderInfo in Root.GetCustomSsoProviders(_repositoryRegistration))
                {
                    if (ssoProviderInfo.ProviderType == credentials.SsoProviderType)
                    {
                        return _root.Login(_repositoryRegistration, ssoProviderInfo, credentials.UserName,
                            credentials.Password, null, RegisteredApplicationKeys.RepositoryAdministration);
                    }
                }

                return _root.Login(_repositoryRegistration, credentials.UserName,
                    credentials.Password, RegisteredApplicationKeys.RepositoryAdministration);
            }
            catch (Exception)
            {
                // Silent attempts with saved credentials pass false, so a failed login just
                // returns false and the caller can fall back to the login box.
                if (throwException)
                {
                    throw;
                }

                return false;
            }
        }

        private bool TryToConnect()
        {
            try
            {
                // The busy state is set before any work, and the finally block restores it on
                // every exit path, including the early return when already connected.
                DWFormsUtilities.SetClientBusy();

                if (_root.Connected)
                    return true;

                // check if authentication data is available
                var authenticationManager = new AuthenticationRegistryManager();
                var credentials = authenticationManager.GetAuthenticationCredentials(_repositoryRegistration);

                // Saved credentials are tried only when they load and the password was stored;
                // otherwise the user must enter them.
                if (credentials.Load() && credentials.SavePassword)
                {
                    // try to connect
                    if (ConnectWithCredentials(credentials, false))
                    {
                        return true;
                    }
                }

                var loginProviders = Root.GetCOSLoginControlProviders(_repositoryRegistration);

                // if we didn't connect until here. Show the login box
                var loginBox = new CosLoginBox(SnapinEnvironment.Singleton.RegistryAppName, _repositoryRegistration.UniqueName, loginProviders, null);
                // Cancelling the login box returns false without any error message.
                if (loginBox.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }

                credentials = loginBox.GetCurrentCredentials();

                // This attempt rethrows, so a login failure reaches the catch blocks below and is
                // shown to the user.
                if (!ConnectWithCredentials(credentials))
                {
                    return false;
                }

                return true;
            }
            catch (DWCoreNotSupportedDatabaseVersionException ex)
            {
                CommonBox.ShowCritical(
                    Text,
                    Strings_Snapin.Error_RepositoryNotSupportedDatabase.RFormat(_repositoryRegistration.Name),
                    ex, CommonBoxButtons.OK, null);
            }
            catch (Exception exc)
            {
                CommonBox.ShowCritical(Text, Strings_Snapin_Forms.Error_ConnectingRepository, exc, CommonBoxButtons.OK, null);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }

            return false;
        }

        /// <summary>
        /// Adds a flat child under the tree root with the Guid as user data; Guid.Empty replaces
        /// the given name with the all-projects label.
        /// </summary>
        private ITreeNode AddProjectComboItem(string name, Guid projectId)
        {
            if (projectId == Guid.Empty)
            {
                name = Strings_Snapin_Forms.Label_AllProjects;
            }

            return _projectComboDoc.RootNode.AddChild(name, false, 0, projectId);
        }

        private ITreeNode AddCatalogComboItem(string name, Guid catalogId)
        {
            if (catalogId == Guid.Empty)
            {
                name = Strings_Snapin_Forms.Label_AllCatalogs;
            }

            return _catalogComboDoc.RootNode.AddChild(name, false, 0, catalogId);
        }

        private void LoadAvailableProjects()
        {
            // Runs at most once while connected: it clears the placeholder items, puts
            // all-projects first and then adds one item per project. Clearing the catalog flag
            // makes the next catalog drop-down rebuild against the freshly loaded projects.
            if (!_projectsLoaded && _root.Connected)
            {
                _projectComboDoc.RemoveAll();

                AddProjectComboItem(string.Empty, Guid.Empty);

                foreach (Project project in _root.Projects)
                {
                    AddProjectComboItem(project.Name, project.ID);
                }

                _projectsLoaded = true;
                _catalogsLoaded = false;
            }
        }

        private void LoadAvailableCatalogs()
        {
            if (!_catalogsLoaded && _root.Connected)
            {
                // The current catalog Guid is captured before RemoveAll so the same catalog can be
                // selected again after the rebuild.
                var currentSelection = _catalogComboDoc.GetSelection();
                Guid currentCatalogId = (currentSelection != null && currentSelection.Count > 0)
                    ? (Guid)currentSelection[0].UserData : Guid.Empty;

                _catalogComboDoc.RemoveAll();

                _allCatalogsNodeId = AddCatalogComboItem(string.Empty, Guid.Empty).ID;
                int selectedNodeId = _allCatalogsNodeId;

                // Catalogs are listed only for a specific project. With all projects chosen or the
                // checkbox cleared, SelectedProject is Guid.Empty and only the all-catalogs entry
                // remains. For example, with current catalog C and a project holding catalogs A
                // and C, C's new node is selected; if the project lacks C, all-catalogs is
                // selected.
                if (SelectedProject != Guid.Empty)
                {
                    Project project = _root.Projects[SelectedProject];
                    foreach (Reporting reporting in project.Reportings)
                    {
                        var catalogNode = AddCatalogComboItem(reporting.Name, reporting.ID);
                        if (reporting.ID == currentCatalogId)
                        {
                            selectedNodeId = catalogNode.ID;
                        }
                    }
                }

                _catalogComboDoc.SelectNode(selectedNodeId);
                _catalogsLoaded = true;
            }
        }

        /// <summary>
        /// The connection area follows the checkbox, the project and catalog pickers need a live
        /// connection, Connect is available only while disconnected, and the catalog picker needs a
        /// specific project.
        /// </summary>
        private void SetControlsState()
        {
            _panelConnection.Enabled = UseAsDefault;

            _panelProjectCatalog.Enabled = _root.Connected;
            _buttonConnect.Enabled = !_root.Connected;

            _catalogComboBox.Enabled = SelectedProject != Guid.Empty;
        }

        private void UseAsDefaultChecked(object sender, EventArgs e)
        {
            SetControlsState();
        }
        /// <summary>
        /// Controls are refreshed whether or not login succeeded; projects load before that refresh
        /// so the pickers are filled by the time they are enabled.
        /// </summary>
        private void ButtonConnectClick(object sender, EventArgs e)
        {
            if (TryToConnect())
            {
                LoadAvailableProjects();
                SetControlsState();
            }
            else
            {
                SetControlsState();
            }
        }
        /// <summary>
        /// Catalogs load only when the list opens, using the project selected at that moment.
        /// </summary>
        private void ComboCatalogDropDown(object sender, EventArgs e)
        {
            LoadAvailableCatalogs();
        }

        /// <summary>
        /// Changing the project resets the catalog to all-catalogs and marks the catalog list
        /// stale, so catalogs of the previous project are neither offered nor returned.
        /// </summary>
        void ComboProjectSelectionChanged(object sender, EventArgs e)
        {
            _catalogComboDoc.SelectNode(_allCatalogsNodeId);
            _catalogsLoaded = false;
            SetControlsState();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RepositoryDefaultProjectForm));
            this._checkBoxUseAsDefault = new System.Windows.Forms.CheckBox();
            this._buttonOk = new System.Windows.Forms.Button();
            this._buttonCancel = new System.Windows.Forms.Button();
            this._panelConnection = new System.Windows.Forms.Panel();
            this._buttonConnect = new System.Windows.Forms.Button();
            this._panelProjectCatalog = new System.Windows.Forms.Panel();
            this._panelCatalog = new System.Windows.Forms.Panel();
            this._panelProject = new System.Windows.Forms.Panel();
            this._labelCatalog = new System.Windows.Forms.Label();
            this._labelProject = new System.Windows.Forms.Label();
            this._panelConnection.SuspendLayout();
            this._panelProjectCatalog.SuspendLayout();
            this.SuspendLayout();
            // 
            // _checkBoxUseAsDefault
            // 
            resources.ApplyResources(this._checkBoxUseAsDefault, "_checkBoxUseAsDefault");
            this._checkBoxUseAsDefault.Name = "_checkBoxUseAsDefault";
            this._checkBoxUseAsDefault.UseVisualStyleBackColor = true;
            this._checkBoxUseAsDefault.CheckedChanged += new System.EventHandler(this.UseAsDefaultChecked);
            // 
            // _buttonOk
            // 
            resources.ApplyResources(this._buttonOk, "_buttonOk");
            this._buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._buttonOk.Name = "_buttonOk";
            this._buttonOk.UseVisualStyleBackColor = true;
            // 
            // _buttonCancel
            // 
            resources.ApplyResources(this._buttonCancel, "_buttonCancel");
            this._buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._buttonCancel.Name = "_buttonCancel";
            this._buttonCancel.UseVisualStyleBackColor = true;
            // 
            // _panelConnection
            // 
            resources.ApplyResources(this._panelConnection, "_panelConnection");
            this._panelConnection.Controls.Add(this._buttonConnect);
            this._panelConnection.Controls.Add(this._panelProjectCatalog);
            this._panelConnection.Name = "_panelConnection";
            // 
            // _buttonConnect
            // 
            resources.ApplyResources(this._buttonConnect, "_buttonConnect");
            this._buttonConnect.Name = "_buttonConnect";
            this._buttonConnect.UseVisualStyleBackColor = true;
            this._buttonConnect.Click += new System.EventHandler(this.ButtonConnectClick);
            // 
            // _panelProjectCatalog
            // 
            resources.ApplyResources(this._panelProjectCatalog, "_panelProjectCatalog");
            this._panelProjectCatalog.Controls.Add(this._panelCatalog);
            this._panelProjectCatalog.Controls.Add(this._panelProject);
            this._panelProjectCatalog.Controls.Add(this._labelCatalog);
            this._panelProjectCatalog.Controls.Add(this._labelProject);
            this._panelProjectCatalog.Name = "_panelProjectCatalog";
            // 
            // _panelCatalog
            // 
            resources.ApplyResources(this._panelCatalog, "_panelCatalog");
            this._panelCatalog.Name = "_panelCatalog";
            // 
            // _panelProject
            // 
            resources.ApplyResources(this._panelProject, "_panelProject");
            this._panelProject.Name = "_panelProject";
            // 
            // _labelCatalog
            // 
            resources.ApplyResources(this._labelCatalog, "_labelCatalog");
            this._labelCatalog.Name = "_labelCatalog";
            // 
            // _labelProject
            // 
            resources.ApplyResources(this._labelProject, "_labelProject");
            this._labelProject.Name = "_labelProject";
            // 
            // RepositoryDefaultProjectForm
            // 
            this.AcceptButton = this._buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._buttonCancel;
            this.Controls.Add(this._checkBoxUseAsDefault);
            this.Controls.Add(this._panelConnection);
            this.Controls.Add(this._buttonCancel);
            this.Controls.Add(this._buttonOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RepositoryDefaultProjectForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this._panelConnection.ResumeLayout(false);
            this._panelProjectCatalog.ResumeLayout(false);
            this._panelProjectCatalog.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
