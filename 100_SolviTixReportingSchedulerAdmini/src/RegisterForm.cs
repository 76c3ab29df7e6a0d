/*
 * Runs a dialog in which the user picks a repository registration, an authentication provider and
 * credentials, connects, then chooses a project and a report catalog and edits the scheduler
 * settings stored on that catalog. Data flows down a chain: Initialize lists the registrations,
 * choosing one loads its login providers, Connect logs the shared _root in and FillProjects lists
 * projects, choosing a project runs FillReportings, and choosing a catalog runs
 * UpdateCatalogSettings to fill the Settings, Email and Export tabs. UpdateUI recomputes enabled
 * states from that chain and the connection after each step. On an OK close the tab values are
 * written back through SetSettingValue, and the session is logged out on any close. The editing
 * constructor replays the chain from a stored SchedulerCatalog.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;

using SolviTix.Reporting.Scheduler;
using SolviTix.Reporting.SchedulerAdministration.Resources;

using AlnoLix;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;
using AlnoLix.SSO;
using AlnoLix.Resource;
using Strings = SolviTix.Reporting.SchedulerAdministration.Resources.Strings;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;

using QuateTo.Tools;
using QuateTo.Tools.Authentication;

using QuaneRaControls;

namespace SolviTix.Reporting.SchedulerAdministration
{
    using Reporting = AlnoLix.Tree.Reporting;

	internal partial class RegisterForm : Form

	{
	    #region Locale variables

        /// <summary>
        /// Registration whose node shows the connected icon; Connect sets it on a successful login,
        /// and it is cleared on logout, so lvCOSes_SelectionChanged can ignore a reselection of the
        /// connected registration.
        /// </summary>
        private IRepositoryRegistration _loggedCos;
        /// <summary>
        /// Session used for every login and logout in this dialog; lookups by name on it, such as
        /// Projects[name], are followed by null checks rather than exception handling.
        /// </summary>
        private Root _root;
        /// <summary>
        /// Catalog being edited; stays null for a new registration until the SchedulerCatalog
        /// getter creates one.
        /// </summary>
        private SchedulerCatalog _catalog;
	
		#endregion

        #region Initialisation

        /// <summary>
        /// Starts with the repository list filled but nothing selected, so the lists below it are
        /// empty and OK is disabled.
        /// </summary>
        public RegisterForm()
        {
            this.Initialize();
        }

        /// <summary>
        /// Replays the stored selection in order: repository, provider, credentials, login,
        /// project, catalog. ldAuthentication is only filled by lvCOSes_SelectionChanged, so the
        /// provider search depends on the repository selection made just before it. At the first
        /// missing item the matching control gets an error icon, its selection is cleared and the
        /// constructor returns, leaving the later steps undone.
        /// </summary>
        public RegisterForm(SchedulerCatalog catalog)
            : this()
        {
            this.Text = Strings.Title_RegisterForm_Edit;

            this._catalog = catalog;

            ITreeNode node;

            // Repository names are compared ignoring case, so "Main" matches a stored "MAIN".
            node = FindNode<IRepositoryRegistration>(ldCOSes, (data) => { return String.Compare(data.Name, this._catalog.CatalogInfo.Repository, true) == 0; });
            if (node == null)
            {
                this.error.SetError(this.lvCOSes, Strings.Error_COSNotFound);
                this.ldCOSes.SelectNode(-1);

                return;
            }

            this.ldCOSes.SelectNode(node.ID, true, 0);

            // Providers are matched by their Guid ProviderType against the stored
            // AuthenticationSystem.
            node = FindNode<COSLoginControlProvider>(ldAuthentication, (data) => { return data.ProviderType == this._catalog.AuthenticationInfo.AuthenticationSystem; });
            if (node == null)
            {
                this.error.SetError(this.lvAuthentication, Strings.Error_AuthenticationNotFound);
                this.ldAuthentication.SelectNode(-1);

                return;
            }

            this.ldAuthentication.SelectNode(node.ID, true, 0);
            this.tbUserName.Text = this._catalog.AuthenticationInfo.UserName;
            // The stored password is encrypted; it is decrypted into the box here and encrypted
            // again by the SchedulerCatalog getter.
            this.tbPassword.Text = DWCryptography.Decrypt(this._catalog.AuthenticationInfo.Password);

            // Passing false makes a failed login show an error icon beside the user name instead
            // of a message box.
            this.Connect(false);

            // Login can fail without an exception, so the project and catalog steps run only when
            // the session is really connected.
            if (this._root != null && this._root.Connected)
            {
                Project project = this._root.Projects[this._catalog.CatalogInfo.Project];
                if (project == null)
                {
                    this.error.SetError(this.lvProjects, Strings.Error_ProjectNotFound);
                    this.ldProjects.SelectNode(-1);
                    this.ldCatalogs.SelectNode(-1);
                    // Passing null resets the settings tabs to their empty defaults so no values
                    // from an earlier catalog remain.
                    this.UpdateCatalogSettings(null);

                    return;
                }

                Reporting dwCatalog = project.Reportings[this._catalog.CatalogInfo.Catalog];
                if (dwCatalog == null)
                {
                    this.error.SetError(this.lvCatalogs, Strings.Error_CatalogNotFound);
                    this.ldCatalogs.SelectNode(-1);
                    this.UpdateCatalogSettings(null);

                    return;
                }

                // Nodes are matched by reference (==) against the objects returned by the name
                // lookups above.
                node = this.FindNode<Project>(this.ldProjects, (data) => { return data == project; });
                this.ldProjects.SelectNode(node.ID, true, 0);

                // lvCatalogs_SelectionChanged is the handler that loads a catalog's settings into
                // the tabs.
                node = this.FindNode<Reporting>(this.ldCatalogs, (data) => { return data == dwCatalog; });
                this.ldCatalogs.SelectNode(node.ID, true, 0);
            }
        }

	    #endregion

        #region Properties

        /// <summary>
        /// Each read rebuilds AuthenticationInfo and CatalogInfo from the current selections and
        /// overwrites the ones on _catalog, creating the catalog first if needed. It reads the
        /// active node of all four lists; btnOK is only enabled by UpdateUI when connected with a
        /// catalog selected.
        /// </summary>
        public SchedulerCatalog SchedulerCatalog
        {
            get
            {
                if (this._catalog == null)
                    this._catalog = new SchedulerCatalog();

                // The password from the box is encrypted before it is stored, matching the
                // decryption in the editing constructor.
                this._catalog.AuthenticationInfo = new AuthenticationInfo()
                {
                    AuthenticationSystem = (this.ldAuthentication.GetSelection().ActiveNode.UserData as COSLoginControlProvider).ProviderType,
                    UserName = this.tbUserName.Text,
                    Password = DWCryptography.Encrypt(this.tbPassword.Text)
                };

                this._catalog.CatalogInfo = new CatalogInfo()
                {
                    Repository = (this.ldCOSes.GetSelection().ActiveNode.UserData as IRepositoryRegistration).Name,
                    Project = (this.ldProjects.GetSelection().ActiveNode.UserData as Project).Name,
                    Catalog = (this.ldCatalogs.GetSelection().ActiveNode.UserData as Reporting).Name
                };

                return this._catalog;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Calls the base first, then, only for an OK close on a live session, writes every tab
        /// value into the catalog's settings. The writes must come before Logout because
        /// SetSettingValue works through the connected session; Logout then runs for any close,
        /// Cancel included.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);

            if (this.DialogResult == DialogResult.OK && this._root != null && this._root.Connected)
            {
                // Reading the property also refreshes _catalog's names from the current selection,
                // so the caller gets the chosen repository, project and catalog.
                SchedulerCatalog catalog = this.SchedulerCatalog;

                Project project = this._root.Projects[catalog.CatalogInfo.Project];
                Reporting dwCatalog = project.Reportings[catalog.CatalogInfo.Catalog];

                // Stored as "1" or "0"; UpdateCatalogSettings treats only "1" as enabled.
                this.SetSettingValue(dwCatalog, SettingID.Reporting.Reporting_Scheduler_Protocol, this.cbEnableProtocol.Checked ? "1" : "0");
                // An unchecked limit is stored as "-1"; with the box checked and 500 entered,
                // "500" is stored. UpdateCatalogSettings turns the limit on only for values above
                // 0.
                this.SetSettingValue(dwCatalog, SettingID.Reporting.Reporting_Scheduler_ProtocolLimit, this.checkLogLimit.Checked ? ((int)this.numMaxProtocols.Value).ToString() : "-1");

                // Each checked box adds its flag; the combined value is stored as its integer text
                // and read back with Int32.Parse as a ProtocolField.
                ProtocolField protocolFields = ProtocolField.None;
                if (this.cbTimeStarted.Checked) protocolFields = protocolFields | ProtocolField.TimeStarted;
                if (this.cbResult.Checked) protocolFields = protocolFields | ProtocolField.Result;
                if (this.cbDuration.Checked) protocolFields = protocolFields | ProtocolField.Duration;
                if (this.cbRecipients.Checked) protocolFields = protocolFields | ProtocolField.Recipients;
                if (this.cbDirectory.Checked) protocolFields = protocolFields | ProtocolField.Directory;
                if (this.cbContent.Checked) protocolFields = protocolFields | ProtocolField.Content;
                if (this.cbFormat.Checked) protocolFields = protocolFields | ProtocolField.Format;
                this.SetSettingValue(dwCatalog, SettingID.Reporting.Reporting_Scheduler_ProtocolLevel, ((int)protocolFields).ToString());

                this.SetSettingValue(dwCatalog, SettingID.Reporting.Reporting_Scheduler_SmtpServer, this.textSmtpServer.Text);
                // Written with the invariant culture so the text does not depend on the user's
                // number format.
                this.SetSettingValue(dwCatalog, SettingID.Reporting.Reporting_Scheduler_SmtpPort, numericSmtpPort.Value.ToString(CultureInfo.InvariantCulture));
                this.SetSettingValue(dwCatalog, SettingID.Reporting.Reporting_Scheduler_SmtpUser, this.textUserName.Text);
                this.SetSettingValue(dwCatalog, SettingID.Reporting.Reporting_Scheduler_SmtpPassword, this.textPassword.Text);
                this.SetSettingValue(dwCatalog, SettingID.Reporting.Reporting_Scheduler_SmtpFrom, this.textFromAddress.Text);

                this.SetSettingValue(dwCatalog, SettingID.Reporting.Reporting_Scheduler_RootFolder, this.textRootFolder.Text);
                this.SetSettingValue(dwCatalog, SettingID.Reporting.Reporting_Scheduler_RootFolderDisplayName, this.textRootFolderDisplayName.Text);
            }

            // Closing always ends a live session, so the form holds no login after it closes.
            if (this._root != null && this._root.Connected)
            {
                this._root.Logout();
                this._root = null;
            }
        }

	    #endregion

        #region Form handling

	    /// <summary>
	    /// Binds each list view to its document, prepares the session, lists registrations without
	    /// selecting one, then sets the initial enabled states. The last two calls bring the
	    /// protocol controls in line with the checkbox defaults set in InitializeComponent.
	    /// </summary>
	    private void Initialize()
	    {
	        this.InitializeComponent();

            this.lvAuthentication.UsedDocument = this.ldAuthentication;
            this.lvCOSes.UsedDocument = this.ldCOSes;
            this.lvProjects.UsedDocument = this.ldProjects;
            this.lvCatalogs.UsedDocument = this.ldCatalogs;

            this.lvCOSes.IconImageList = ImageManager.Singleton.ImageList;
            this.lvCOSes.ShowNodeIcon = true;

            this._root = new Root();
            // Lets the name indexers return null for unknown names, which the null checks in the
            // constructor and btnClearProtocol_Click depend on.
            this._root.IndexerThrowsException = false;
            this._root.AllowSetterToRefreshMember = true;

            this.FillCOSes(false);
            this.UpdateUI();
            this.EnableJobsProtocol(this.cbEnableProtocol.Checked);
            this.EnableProtocolLimit(this.checkLogLimit.Checked);
	    }

        /// <summary>
        /// Rebuilds the registration list from the refreshed machine configuration. Redrawing is
        /// suspended during the rebuild and restored in finally, even when loading fails. With
        /// select true the first registration is chosen; the only call here passes false.
        /// </summary>
        private void FillCOSes(bool select)
        {
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                this.ldCOSes.Update = false;

                this.ldCOSes.RemoveAll();
                this.lvCOSes.Text = "";

                DWCoreConfiguration.Singleton.Refresh();

                IRepositoryConfiguration machine = DWCoreConfiguration.Singleton.GetMachineConfiguration();
                foreach (IRepositoryRegistration registry in machine.Registrations)
                {
                    var node = this.ldCOSes.RootNode.AddChild(registry.Name);
                    node.ToolTip = registry.Description;
                    node.UserData = registry;
                    // The Cos icon marks a registration that is not connected; Connect switches it
                    // to World after a login.
                    node.StandardIcon = node.HighlightIcon = (int)Images.Cos;
                }

                if (select && this.ldCOSes.Count > 0)
                    this.ldCOSes.SelectNode(this.ldCOSes.RootNode[0].ID, true, 0);
            }
            catch (Exception ex)
            {
                // A failure shows a message and leaves whatever nodes were added before it.
                SchedulerAdministrationControl.ShowError(Strings.Error_LoadingCOSes, ex);
            }
            finally
            {
                this.ldCOSes.Update = true;
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Clears catalogs as well as projects because catalogs belong to the previous project.
        /// When not connected it returns with both lists empty; otherwise it refreshes and lists
        /// the session's projects and selects the first one, so the project handler can fill the
        /// catalogs.
        /// </summary>
        private void FillProjects()
        {
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                this.ldProjects.Update = false;

                this.lvProjects.Text = "";
                this.lvCatalogs.Text = "";

                this.ldCatalogs.RemoveAll();
                this.ldProjects.RemoveAll();

                // Returning inside try still runs finally, so Update and the cursor are restored.
                if (this._root.Connected == false) return;

                this._root.Projects.Refresh();
                foreach (Project project in this._root.Projects)
                {
                    var node = this.ldProjects.RootNode.AddChild(project.Name);
                    node.ToolTip = project.Description;
                    node.UserData = project;
                }

                if (this.ldProjects.Count > 0)
                    this.ldProjects.SelectNode(this.ldProjects.RootNode[0].ID, true, 0);
            }
            catch (Exception ex)
            {
                SchedulerAdministrationControl.ShowError(Strings.Error_LoadingProjects, ex);
            }
            finally
            {
                this.ldProjects.Update = true;
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Lists the catalogs of the selected project, or nothing when no project is selected, and
        /// selects the first one found.
        /// </summary>
        private void FillReportings()
        {
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                this.ldCatalogs.Update = false;

                this.lvCatalogs.Text = "";
                this.ldCatalogs.RemoveAll();

                ITreeNode project = this.ldProjects.GetSelection().ActiveNode;
                if (project == null) return;

                // The project node's UserData holds the Project object stored by FillProjects.
                Project dwProject = project.UserData as Project;

                dwProject.Reportings.Refresh();
                foreach (Reporting dwReporting in dwProject.Reportings)
                {
                    // Only reportings of the report-catalog type are listed; a project with three
                    // reportings, one of that type, gives one node.
                    if (dwReporting.TypeEnum != EReportingType.TORVODEX_AG_REPORT_CATALOG) continue;

                    // The variable project is reused here to hold each new catalog node, not a
                    // project.
                    project = this.ldCatalogs.RootNode.AddChild(dwReporting.Name);
                    project.ToolTip = dwReporting.Description;
                    project.UserData = dwReporting;
                }

                if (this.ldCatalogs.Count > 0)
                    this.ldCatalogs.SelectNode(this.ldCatalogs.RootNode[0].ID, true, 0);
            }
            catch (Exception ex)
            {
                SchedulerAdministrationControl.ShowError(Strings.Error_LoadingCatalogs, ex);
            }
            finally
            {
                this.ldCatalogs.Update = true;
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Builds the selection chain so that each level counts only when the level above it is
        /// present. With no repository selected, project and catalog are taken as null even if
        /// their lists still hold a selection. OK needs a live session and a catalog, and the
        /// credential inputs are locked while connected.
        /// </summary>
        private void UpdateUI()
        {
            ITreeNode selection = this.ldCOSes.GetSelection().ActiveNode;
            IRepositoryRegistration cos = (selection == null) ? null : selection.UserData as IRepositoryRegistration;

            ITreeNode project = (cos == null) ? null : this.ldProjects.GetSelection().ActiveNode;
            Project dwProject = (project == null) ? null : project.UserData as Project;

            ITreeNode catalog = (dwProject == null) ? null : this.ldCatalogs.GetSelection().ActiveNode;
            Reporting dwCatalog = (catalog == null) ? null : catalog.UserData as Reporting;

            this.btnConnect.Text = (this._root.Connected) ? Strings.Disconnect : Strings.Connect;
            this.btnOK.Enabled = this._root.Connected && dwCatalog != null;

            this.lvCOSes.Enabled = this.ldCOSes.Count > 0;
            this.lvProjects.Enabled = this.ldProjects.Count > 0;
            this.lvCatalogs.Enabled = this.ldCatalogs.Count > 0 && project != null;
            this.lvAuthentication.Enabled = !this._root.Connected;

            this.tbUserName.Enabled = !this._root.Connected;
            this.tbPassword.Enabled = !this._root.Connected;

            // The settings tabs only make sense for a chosen catalog; without one they are
            // disabled and reset.
            this.tpSettings.Enabled = dwCatalog != null;
            this.tabEmail.Enabled = dwCatalog != null;
            this.tabExport.Enabled = dwCatalog != null;
            // With a catalog present the tabs are not reloaded here; lvCatalogs_SelectionChanged
            // does that.
            if (dwCatalog == null) this.UpdateCatalogSettings(dwCatalog);
        }

        /// <summary>
        /// Toggles the connection. When connected it logs out and restores the icon. Otherwise it
        /// logs in with the selected provider: basic authentication uses user name and password,
        /// and other providers use the SSO provider data picked by the provider's Guid. Whatever
        /// the outcome, finally refills projects (empty when disconnected) and updates the UI.
        /// </summary>
        private void Connect(bool showErrorMessage)
        {
            ITreeNode selection = this.ldCOSes.GetSelection().ActiveNode;
            if (selection == null) return;

            Cursor.Current = Cursors.WaitCursor;

            // Clears the error from an earlier attempt before trying again.
            this.error.SetError(this.tbUserName, null);

            try
            {
                if (this._root.Connected == true)
                {
                    this._root.Logout();

                    selection.StandardIcon = selection.HighlightIcon = (int)Images.Cos;
                    this._loggedCos = null;
                }
                else
                {
                    IRepositoryRegistration registry = selection.UserData as IRepositoryRegistration;
                    SSOAuthentication ssoAuth = new SSOAuthentication(registry.Name);

                    try
                    {
                        ITreeNode authSelectedNode = this.ldAuthentication.GetSelection().ActiveNode;
                        COSLoginControlProvider authenticationProvider = authSelectedNode.UserData as COSLoginControlProvider;

                        ZalneZa.Repository.Sso.ISsoProviderInformations providerData = ssoAuth.GetSsoProviderInformations();
                        string userName = this.tbUserName.Text;
                        string password = this.tbPassword.Text;

                        bool result = false;

                        if (authenticationProvider.AuthenticationType == AuthenticationType.BasicAuthentication)
                        {
                            result = this._root.Login(registry, userName, password);
                        }
                        else
                        {
                            Guid providerID = authenticationProvider.ProviderType;
                            result = this._root.Login(registry, providerData[providerID], userName, password, null);
                        }

                        // A false result leaves the icon and _loggedCos unchanged and shows no
                        // message.
                        if (result == true)
                        {
                            selection.StandardIcon = selection.HighlightIcon = (int)Images.World;
                            this._loggedCos = registry;
                        }
                    }
                    finally
                    {
                        // The SSO object is disposed after the attempt whether the login succeeds
                        // or throws.
                        if (ssoAuth != null) ssoAuth.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                // The button passes true for a message box; the editing constructor passes false
                // for an error icon.
                if (showErrorMessage)
                    SchedulerAdministrationControl.ShowError(Strings.Error_COSConnect, ex);
                else
                    this.error.SetError(this.tbUserName, Strings.Error_COSConnect);
            }
            finally
            {
                this.FillProjects();
                this.UpdateUI();

                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Turning the protocol off disables the limit checkbox, the limit number and the field
        /// list. Turning it on leaves numMaxProtocols as it is; that control follows checkLogLimit
        /// through checkLogLimit_CheckedChanged.
        /// </summary>
        private void EnableJobsProtocol(bool enable)
        {
            this.checkLogLimit.Enabled = enable;
            if (!enable)
                this.EnableProtocolLimit(false);

            this.gbProtocolFields.Enabled = enable;
        }

        private void EnableProtocolLimit(bool enable)
        {
            this.numMaxProtocols.Enabled = enable;
        }

        /// <summary>
        /// Loads a catalog's scheduler settings into the tabs, or the defaults when catalog is
        /// null. Each value comes from GetSettingValue, so a catalog without its own entry shows
        /// the inherited value.
        /// </summary>
        private void UpdateCatalogSettings(Reporting catalog)
        {
            bool enableJobProtocol = catalog != null ? this.GetSettingValue(catalog, SettingID.Reporting.Reporting_Scheduler_Protocol) == "1" : false;
            // Int32.Parse throws when the stored level or limit text is not a number.
            ProtocolField protocolFields = (ProtocolField)(catalog != null ? Int32.Parse(this.GetSettingValue(catalog, SettingID.Reporting.Reporting_Scheduler_ProtocolLevel)) : 0);
            int maxProtocol = catalog != null ? Int32.Parse(this.GetSettingValue(catalog, SettingID.Reporting.Reporting_Scheduler_ProtocolLimit)) : -1;

            this.EnableJobsProtocol(enableJobProtocol);

            // Setting Checked raises cbEnableProtocol_CheckedChanged when the value changes, which
            // calls EnableJobsProtocol again with the same value.
            this.cbEnableProtocol.Checked = enableJobProtocol;
            // Reset first so a limit from the previous catalog does not stay visible when the
            // protocol is off.
            this.numMaxProtocols.Value = 0;
            if (enableJobProtocol == true)
            {
                // A stored limit of "-1" leaves the limit box unchecked and the number at 0; "200"
                // checks it and shows 200.
                this.EnableProtocolLimit(maxProtocol > 0);
                this.checkLogLimit.Checked = maxProtocol > 0;
                this.numMaxProtocols.Value = maxProtocol > 0 ? maxProtocol : 0;

                this.cbRecipients.Checked = (protocolFields & ProtocolField.Recipients) == ProtocolField.Recipients;
                this.cbDirectory.Checked = (protocolFields & ProtocolField.Directory) == ProtocolField.Directory;
                this.cbContent.Checked = (protocolFields & ProtocolField.Content) == ProtocolField.Content;
            }

            this.textSmtpServer.Text = catalog != null ? this.GetSettingValue(catalog, SettingID.Reporting.Reporting_Scheduler_SmtpServer) : "";
            this.textUserName.Text = catalog != null ? this.GetSettingValue(catalog, SettingID.Reporting.Reporting_Scheduler_SmtpUser) : "";
            this.textPassword.Text = catalog != null ? this.GetSettingValue(catalog, SettingID.Reporting.Reporting_Scheduler_SmtpPassword) : "";
            this.textFromAddress.Text = catalog != null ? this.GetSettingValue(catalog, SettingID.Reporting.Reporting_Scheduler_SmtpFrom) : "";
            string smtpPort = catalog != null ? this.GetSettingValue(catalog, SettingID.Reporting.Reporting_Scheduler_SmtpPort) : null;
            // A missing or empty port gives 0; "25" gives 25.
            numericSmtpPort.Value = String.IsNullOrEmpty(smtpPort) ? 0 : Int32.Parse(smtpPort);

            this.textRootFolder.Text = catalog != null ? this.GetSettingValue(catalog, SettingID.Reporting.Reporting_Scheduler_RootFolder) : "";
            this.textRootFolderDisplayName.Text = catalog != null ? this.GetSettingValue(catalog, SettingID.Reporting.Reporting_Scheduler_RootFolderDisplayName) : "";
        }
	    #endregion

        #region Buttons

	    /// <summary>
	    /// Passing true shows connection errors in a message box.
	    /// </summary>
	    private void btnConnect_Click(object sender, EventArgs e)
	    {
	        this.Connect(true);
	    }

        /// <summary>
        /// Needs a live session and the user's confirmation. The catalog is found by the names held
        /// in _catalog, not by the current list selection, and its schedule activities are deleted.
        /// </summary>
        private void btnClearProtocol_Click(object sender, EventArgs e)
        {
            if (this._root != null && this._root.Connected
                && SchedulerAdministrationControl.ShowQuestion(Strings.Question_DeleteLog))
            {
                Project project = this._root.Projects[this._catalog.CatalogInfo.Project];
                if (project != null)
                {
                    Reporting catalog = project.Reportings[this._catalog.CatalogInfo.Catalog];
                    if (catalog != null)
                    {
                        try
                        {
                            catalog.DeleteScheduleActivities();
                            SchedulerAdministrationControl.ShowInfo(Strings.Info_DeleteLog);
                        }
                        catch (Exception ex)
                        {
                            SchedulerAdministrationControl.ShowError(Strings.Error_DeleteLog, ex);
                        }
                    }
                }
            }
        }
        #endregion

        #region Events of ListViews

        /// <summary>
        /// Ignores a reselection of the connected registration. Otherwise it resets the Connect
        /// button and the error icons, logs out of the previous registration, and reloads the login
        /// providers for the new one, selecting the first. A missing repository is ignored quietly,
        /// an unsupported database version disables Connect, and other errors show a message and
        /// clear the selection. Finally refills projects, empty after logout, and updates the UI.
        /// </summary>
        private void lvCOSes_SelectionChanged(object sender, ListControlEventArgs e)
        {
            if (this._loggedCos == e.Node.UserData as IRepositoryRegistration) return;

            Cursor.Current = Cursors.WaitCursor;

            this.btnConnect.Text = Strings.Connect;
            this.btnConnect.Enabled = true;
            this.error.SetError(this.lvCOSes, null);
            this.error.SetError(this.lvAuthentication, null);
            this.error.SetError(this.tbUserName, null);

            try
            {
                IRepositoryRegistration registry = e.Node.UserData as IRepositoryRegistration;

                if (this._root.Connected == true)
                {
                    this._root.Logout();

                    // The previously connected node is found by name so its icon can go back to
                    // Cos.
                    ITreeNode selection = this.ldCOSes.GetNode(this._loggedCos.Name);
                    selection.StandardIcon = selection.HighlightIcon = (int)Images.Cos;
                    this._loggedCos = null;
                }

                this.ldAuthentication.Update = false;
                this.ldAuthentication.RemoveAll();

                SSOAuthentication ssoAuth = new SSOAuthentication(registry.Name);

                try
                {
                    foreach (COSLoginControlProvider child in ssoAuth.COSLoginControlProviders)
                    {
                        // Each provider object is stored as the node's user data; Connect and
                        // lvAuthentication_SelectionChanged read it back from there.
                        this.ldAuthentication.RootNode.AddChild(child.Name, false, 0, child);
                    }

                    if (this.ldAuthentication.Count > 0)
                        this.ldAuthentication.SelectNode(this.ldAuthentication.RootNode[0].ID, true, 0);
                }
                finally
                {
                    if (ssoAuth != null) ssoAuth.Dispose();
                }
            }
            catch (DWCoreMissingRepositoryException)
            {
            }
            catch (DWCoreNotSupportedDatabaseVersionException)
            {
                // Connect stays disabled until another registration is chosen, which enables it
                // again at the top of this handler.
                this.btnConnect.Enabled = false;
            }
            catch (Exception ex)
            {
                SchedulerAdministrationControl.ShowError(Strings.Error_LoadingCOSes, ex);
                this.ldCOSes.SelectNode(-1);
            }
            finally
            {
                this.ldAuthentication.Update = true;
                this.FillProjects();
                this.UpdateUI();

                Cursor.Current = Cursors.Default;
            }
        }
	    /// <summary>
	    /// Applies the chosen provider's needs to the credential boxes: the user name box is
	    /// enabled as the provider allows and filled with its current user name, and the password
	    /// is cleared when the provider takes none. UpdateUI still disables both boxes while
	    /// connected.
	    /// </summary>
	    private void lvAuthentication_SelectionChanged(object sender, QuaneRaControls.ListControlEventArgs e)
        {
            ITreeNode authSelectedNode = this.ldAuthentication.GetSelection().ActiveNode;
            COSLoginControlProvider authenticationProvider = authSelectedNode.UserData as COSLoginControlProvider;

            // Define authentication 
            this.tbUserName.Enabled = authenticationProvider.EnableUserName;
            this.tbPassword.Enabled = authenticationProvider.EnablePassword;

            this.tbUserName.Text = authenticationProvider.CurrentUserName;
            if (!authenticationProvider.EnablePassword)
                this.tbPassword.Text = "";
            this.error.SetError(this.lvAuthentication, null);
        }

        /// <summary>
        /// A new project invalidates the catalog list, so the catalogs are refilled before the UI
        /// is updated.
        /// </summary>
        private void lvProjects_SelectionChanged(object sender, ListControlEventArgs e)
		{
            this.error.SetError(this.lvProjects, null);
            this.FillReportings();
            this.UpdateUI();
		}

        /// <summary>
        /// UpdateUI runs first and resets the tabs if no catalog is valid; the settings of the
        /// chosen node are then loaded.
        /// </summary>
        private void lvCatalogs_SelectionChanged(object sender, ListControlEventArgs e)
        {
            this.error.SetError(this.lvCatalogs, null);
            this.UpdateUI();
            this.UpdateCatalogSettings(e.Node.UserData as Reporting);
        }
	    #endregion

        #region Events of CheckBoxes

        /// <summary>
        /// Keeps the dependent protocol controls in step with the checkbox, whether the user or
        /// UpdateCatalogSettings changed it.
        /// </summary>
        private void cbEnableProtocol_CheckedChanged(object sender, EventArgs e)
        {
            this.EnableJobsProtocol(this.cbEnableProtocol.Checked);
        }

        private void checkLogLimit_CheckedChanged(object sender, EventArgs e)
        {
            this.EnableProtocolLimit(this.checkLogLimit.Checked);
        }
        #endregion

        /// <summary>
        /// The folder browser opens at the current folder text, and only an OK result replaces it.
        /// </summary>
        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = this.textRootFolder.Text;
                dialog.ShowNewFolderButton = true;
                dialog.Description = Strings.Description_SelectionExportFolder;
                if (dialog.ShowDialog() == DialogResult.OK)
                    this.textRootFolder.Text = dialog.SelectedPath;
            }
        }

        #region Locale functions

        /// <summary>
        /// Returns the first node under the document's root node whose user data passes the
        /// predicate, or null when none does. Nodes without user data are skipped; user data of
        /// another type reaches the predicate as null.
        /// </summary>
        private ITreeNode FindNode<T>(ListDocBase document, Func<T, bool> finder) where T : class
        {
            foreach (ITreeNode node in document.RootNode)
            {
                if (node.UserData != null && finder(node.UserData as T))
                    return node;
            }

            return null;
        }

        /// <summary>
        /// Prefers the catalog's own setting entry whose AuthorizationObjectID is Guid.Empty.
        /// Without such an entry it returns the value the catalog inherits for the setting
        /// definition looked up on the root.
        /// </summary>
        private string GetSettingValue(Reporting catalog, Guid idSetting)
        {
            Setting setting = catalog.Root().Settings[idSetting];
            ReportingUserSetting reportingSetting = catalog.ReportingUserSettings.Values<ReportingUserSetting>().Where(s => s.SettingID == idSetting && s.AuthorizationObjectID == Guid.Empty).FirstOrDefault();

            if (reportingSetting != null) return reportingSetting.Value;

            return catalog.GetInheritedSetting(setting);
        }

        /// <summary>
        /// Looks for the same entry GetSettingValue reads. If none exists it adds one with no
        /// authorization object and the setting definition; otherwise it checks the existing entry
        /// out. The value is then set and checked in, so every write is bracketed by checkout (or
        /// creation) and checkin.
        /// </summary>
        private void SetSettingValue(Reporting catalog, Guid idSetting, string value)
        {
            Setting setting = catalog.Root().Settings[idSetting];
            ReportingUserSetting reportingSetting = catalog.ReportingUserSettings.Values<ReportingUserSetting>().Where(s => s.SettingID == idSetting && s.AuthorizationObjectID == Guid.Empty).FirstOrDefault();

            if (reportingSetting == null)
            {
                reportingSetting = catalog.ReportingUserSettings.Add();
                reportingSetting.AuthorizationObject = null;
                reportingSetting.Setting = setting;
            }
            else
            {
                reportingSetting.Checkout(true);
            }

            reportingSetting.Value = value;
            reportingSetting.Checkin(true);
        }

	    #endregion

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
	}
}
