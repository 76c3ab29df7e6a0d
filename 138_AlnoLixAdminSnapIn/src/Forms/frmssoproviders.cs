/*
 * Lists the single sign-on providers known to the repository's SSO object in a sortable list view
 * and lets an administrator register, remove, upgrade or configure them. The constructor builds
 * the SSO object from the repository node's connection manager, then Initialize sets up the list
 * view, texts and rows before the first button-state update. Remove, upgrade and properties read
 * the provider object that CreateProviderListViewItem stores in each row's Tag, and mark the
 * client busy around server calls. Successful changes raise ProvidersChanged, and register and
 * remove also refresh the connection manager's authentication systems. Help topic strings coming
 * through ISsoProviderHelp are mapped to local help topics.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using QuateTo.Tools;
using QuateTo.Controls;
using QuateTo.Tools.GUI;

using AlnoLix.Controls;
using AlnoLix.Resource;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

using ZalneZa.Repository.Sso;
using ZalneZa.Repository.SsoApi;

using System.IO;
using System.Reflection;

using HelpProvider = QuateTo.Controls.HelpProvider;

namespace AlnoLix.Admin.SnapIn.Forms
{
    /// <summary>
    /// ISsoProviderHelp is implemented explicitly at the end of the class, where ShowHelpTopic maps
    /// topic strings to local help topics.
    /// </summary>
    public class frmSsoProviders : Form, ISsoProviderHelp
    {
        /// <summary>
        /// Filter for the open-file dialog in UpgradeProvider, which limits the choice to .dll
        /// files.
        /// </summary>
        public const string Const_FileOpenAssemblyFilter = "Assembly (*.dll)|*.dll";

        #region Controls

        private System.Windows.Forms.Label lblHint;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button btnProperties;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.ColumnHeader colCompany;
        private System.Windows.Forms.ColumnHeader colDescription;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private AlnoLix.OaSsoProvider.SplitLabel slblTicketExpiration;
        private System.Windows.Forms.Label lblProviders;
        private System.Windows.Forms.ListView lvwProvidres;
        private System.Windows.Forms.Button btnAddProvider;
        private System.Windows.Forms.Button btnRemoveProvider;
        private System.Windows.Forms.ColumnHeader colName;
        /// <summary>
        /// Configured anew on each UpgradeProvider call; its FileName stays set after the dialog
        /// closes.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog m_refOpenFileDialog;
        private System.Windows.Forms.Button btnUpgrade;
        private System.Windows.Forms.ColumnHeader colVersion;

        #endregion

        #region MemberData

        /// <summary>
        /// SSO access built once in the constructor; its Providers collection is the source of
        /// every FillControls rebuild, and unregister and update calls go through it.
        /// </summary>
        SSO m_refSSO;
        /// <summary>
        /// Node passed to the constructor; it supplies the connection manager, the tree root and
        /// the object store configuration whose parent is checked for administration access.
        /// </summary>
        RepositoryNode m_refRepositoryNode;
        /// <summary>
        /// Sorter attached to the list view; column clicks change its column and direction.
        /// </summary>
        ListViewItemSorter m_refListViewSorter;
        /// <summary>
        /// Restores the list view's saved state during setup and saves it when the form closes.
        /// </summary>
        private PersistControlState m_PersistControlState;
        /// <summary>
        /// Maps provider types to icon indices; recreated on each InitializeProvidersListView call
        /// and refreshed after each removal.
        /// </summary>
        private SsoImageManager imageManager;

        #endregion

        /// <summary>
        /// InitializeComponent must run first so the controls exist, and the SSO object must be
        /// built before Initialize, because FillControls reads its providers.
        /// </summary>
        public frmSsoProviders(RepositoryNode repositoryNode)
        {
            InitializeComponent();
            m_refRepositoryNode = repositoryNode;
            m_refSSO = new SSO(m_refRepositoryNode.RepositoryConnectionManager);
            Initialize();
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSsoProviders));
            this.btnClose = new System.Windows.Forms.Button();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.btnUpgrade = new System.Windows.Forms.Button();
            this.btnRemoveProvider = new System.Windows.Forms.Button();
            this.btnAddProvider = new System.Windows.Forms.Button();
            this.lvwProvidres = new System.Windows.Forms.ListView();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colVersion = new System.Windows.Forms.ColumnHeader();
            this.colCompany = new System.Windows.Forms.ColumnHeader();
            this.colDescription = new System.Windows.Forms.ColumnHeader();
            this.lblProviders = new System.Windows.Forms.Label();
            this.slblTicketExpiration = new AlnoLix.OaSsoProvider.SplitLabel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btnProperties = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.lblHint = new System.Windows.Forms.Label();
            this.m_refOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Name = "btnClose";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            resources.ApplyResources(this.errorProvider, "errorProvider");
            // 
            // btnUpgrade
            // 
            resources.ApplyResources(this.btnUpgrade, "btnUpgrade");
            this.btnUpgrade.Name = "btnUpgrade";
            this.btnUpgrade.Click += new System.EventHandler(this.btnUpgrade_Click);
            // 
            // btnRemoveProvider
            // 
            resources.ApplyResources(this.btnRemoveProvider, "btnRemoveProvider");
            this.btnRemoveProvider.Name = "btnRemoveProvider";
            this.btnRemoveProvider.Click += new System.EventHandler(this.btnRemoveProvider_Click);
            // 
            // btnAddProvider
            // 
            resources.ApplyResources(this.btnAddProvider, "btnAddProvider");
            this.btnAddProvider.Name = "btnAddProvider";
            this.btnAddProvider.Click += new System.EventHandler(this.btnAddProvider_Click);
            // 
            // lvwProvidres
            // 
            resources.ApplyResources(this.lvwProvidres, "lvwProvidres");
            this.lvwProvidres.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.colName,
                this.colVersion,
                this.colCompany,
                this.colDescription});
            this.lvwProvidres.FullRowSelect = true;
            this.lvwProvidres.HideSelection = false;
            this.lvwProvidres.Name = "lvwProvidres";
            this.lvwProvidres.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvwProvidres.UseCompatibleStateImageBehavior = false;
            this.lvwProvidres.View = System.Windows.Forms.View.Details;
            this.lvwProvidres.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvwProvidres_ColumnClick);
            this.lvwProvidres.SelectedIndexChanged += new System.EventHandler(this.lvwProvidres_SelectedIndexChanged);
            // 
            // colName
            // 
            resources.ApplyResources(this.colName, "colName");
            // 
            // colVersion
            // 
            resources.ApplyResources(this.colVersion, "colVersion");
            // 
            // colCompany
            // 
            resources.ApplyResources(this.colCompany, "colCompany");
            // 
            // colDescription
            // 
            resources.ApplyResources(this.colDescription, "colDescription");
            // 
            // lblProviders
            // 
            resources.ApplyResources(this.lblProviders, "lblProviders");
            this.lblProviders.Name = "lblProviders";
            // 
            // slblTicketExpiration
            // 
            this.slblTicketExpiration.BackColor = System.Drawing.SystemColors.Control;
            this.slblTicketExpiration.Caption = "lblLabel";
            resources.ApplyResources(this.slblTicketExpiration, "slblTicketExpiration");
            this.slblTicketExpiration.Name = "slblTicketExpiration";
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // btnProperties
            // 
            resources.ApplyResources(this.btnProperties, "btnProperties");
            this.btnProperties.Name = "btnProperties";
            this.btnProperties.Click += new System.EventHandler(this.btnProperties_Click);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // lblHint
            // 
            resources.ApplyResources(this.lblHint, "lblHint");
            this.lblHint.Name = "lblHint";
            // 
            // frmSsoProviders
            // 
            this.AcceptButton = this.btnClose;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.lblHint);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnProperties);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lvwProvidres);
            this.Controls.Add(this.btnUpgrade);
            this.Controls.Add(this.btnRemoveProvider);
            this.Controls.Add(this.btnAddProvider);
            this.Controls.Add(this.lblProviders);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSsoProviders";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmSsoProviders_Closing);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmSsoProviders_HelpRequested);
            this.Resize += new System.EventHandler(this.frmSsoProviders_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Releases the designer container, which holds the error provider.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Properties

        /// <summary>
        /// Set to true after a successful removal or upgrade. After a registration it is also set
        /// to true if the item count grew.
        /// </summary>
        public bool ProvidersChanged{ get; private set; }

        #endregion

        /// <summary>
        /// Order matters: the image list and sorter must exist before rows are added, and the
        /// button states are set last from the empty selection of the freshly filled list, so
        /// upgrade, properties and remove start disabled.
        /// </summary>
        private void Initialize()
        {
            // A FormsManager is created for this form under a SsoProviders subkey of the
            // administration forms registry key; the reference is not stored in a field.
            FormsManager _refFormsManager = new FormsManager(this, SnapinEnvironment.Singleton.AdministrationFormsRegistryKey + @"\" + "SsoProviders");
            InitializeProvidersListView();
            Localize();
            FillControls();
            ProvidersListViewSelectionChangedHandler();
        }

        /// <summary>
        /// Only the close and help buttons get their texts from the string resource; all other
        /// texts come from the form's resources in InitializeComponent.
        /// </summary>
        private void Localize()
        {
            btnClose.Text = StringResource.Singleton.GetString("Btn_Close");
            btnHelp.Text = StringResource.Singleton.GetString("Btn_Help");
        }

        /// <summary>
        /// Called again after each registration, so the image manager, sorter and persisted column
        /// state are rebuilt from the current tree root. The sorter starts on column 0, ascending.
        /// </summary>
        private void InitializeProvidersListView()
        {
            imageManager = SsoImageManager.Create(m_refRepositoryNode.RepositoryConnectionManager.TreeRoot);
            this.lvwProvidres.SmallImageList = imageManager.ImageList;
            m_refListViewSorter = new AlnoLix.Controls.ListViewItemSorter(0, true);
            lvwProvidres.ListViewItemSorter = m_refListViewSorter;
            
            // The state key is the form name followed by the list view name.
            m_PersistControlState = new PersistControlState(this.Name + lvwProvidres.Name, lvwProvidres, false);
            m_PersistControlState.RestoreControlState();
        }

        /// <summary>
        /// Clears and refills the list from m_refSSO.Providers, so the list view mirrors the
        /// current provider set; column widths are then fitted to the new contents.
        /// </summary>
        private void FillControls()
        {
            this.lvwProvidres.Items.Clear();
            ListViewItem _refLvi;
            foreach (ISsoProviderInformation ssoProviderInformation in m_refSSO.Providers)
            {
                _refLvi = CreateProviderListViewItem(ssoProviderInformation);
                this.lvwProvidres.Items.Add(_refLvi);
            }
            this.lvwProvidres.AdjustColumnWidth();
        }

        /// <summary>
        /// Each row keeps its provider object in Tag, which the actions read back; subitems follow
        /// the column order Name, Version, Company, Description set in InitializeComponent.
        /// </summary>
        private ListViewItem CreateProviderListViewItem(ISsoProviderInformation provider)
        {
            return new ListViewItem()
            {
                Tag = provider,
                ImageIndex = imageManager.GetImageIndex(SsoImageKind.Server, 
                                                        provider.ProviderType),
                Text = provider.Name,
                SubItems = 
                {
                    /*  Version  */       provider.Version,
                    /*  Company  */       provider.Company,
                    /*  Description  */   provider.Description
                }
            };
        }

        /// <summary>
        /// Reassigns each row's icon from the refreshed image manager, keyed by the provider type
        /// stored in Tag.
        /// </summary>
        private void UpdateProviderItemIcons()
        {
            foreach (ListViewItem item in lvwProvidres.Items)
            {
                item.ImageIndex = imageManager.GetImageIndex(SsoImageKind.Server,
                                                             (item.Tag as ISsoProviderInformation).ProviderType);
            }
        }

        /// <summary>
        /// Returns true as soon as any row's provider has the same ProviderType as the given one,
        /// and false for an empty list.
        /// </summary>
        private bool DoesProviderTypeExistInListView(ISsoProviderInformation providerInfo)
        {
            ISsoProviderInformation _refSSOProviderInfo;
            foreach (ListViewItem lvi in lvwProvidres.Items)
            {
                _refSSOProviderInfo = (lvi.Tag as ISsoProviderInformation);
                if (_refSSOProviderInfo.ProviderType == providerInfo.ProviderType)
                    return true;
            }
            return false;
        }

        #region Actions

        /// <summary>
        /// Blocked with an error when the configuration parent is a service scope without
        /// administration access. Otherwise the registration wizard is shown modally; the finally
        /// block rebuilds the list view even if the wizard throws, and returns the client to ready.
        /// </summary>
        [GuiCommand()]
        private void RegisterProvider()
        {
            if ( (m_refRepositoryNode.CommonObjectStoreConfig.Parent.Type == Tools.Configuration.ConfigurationScope.Service)
                   && (m_refRepositoryNode.CommonObjectStoreConfig.Parent.HasAdministrationAccess == false) )
            {
                SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin_Forms.Error_SsoProviderChange_NoAdminAccessToService
                                                           , m_refRepositoryNode.CommonObjectStoreConfig.Parent.Name);
                return;
            }
            // Example: with 3 rows before and one provider registered, the rebuilt list has 4
            // rows, so ProvidersChanged becomes true.
            int iCount = lvwProvidres.Items.Count;
            
            // open registration-wizard
            try
            {
                DWFormsUtilities.SetClientBusy();
                frmRegisterAuthSystem _refRegisterSSOWizard = new frmRegisterAuthSystem(m_refRepositoryNode.RepositoryConnectionManager.TreeRoot.SsoManagement, m_refRepositoryNode);
                _refRegisterSSOWizard.ShowDialog();
                // Runs after the dialog closes whatever its result, so the authentication systems
                // are refreshed even when the wizard is cancelled.
                m_refRepositoryNode.RepositoryConnectionManager.UpdateAuthenticationSystems(true);

            }
            finally
            {
                InitializeProvidersListView();
                FillControls();

                // ProvidersChanged becomes true when the rebuilt list has more items than before
                // the wizard, and a registration that adds nothing keeps its earlier value. The item
                // count is taken before the wizard opens for this comparison.
                ProvidersChanged = ProvidersChanged || lvwProvidres.Items.Count > iCount;
                DWFormsUtilities.SetClientReady();
            }

            
        }

        /// <summary>
        /// Same administration check as RegisterProvider. Each selected provider is unregistered in
        /// turn, and its row is removed only after the server call succeeds. On the first failure
        /// the error is shown and the method returns, so earlier removals stay done and later ones
        /// are not tried.
        /// </summary>
        [GuiCommand()]
        private void RemoveProvider()
        {
            if ( (m_refRepositoryNode.CommonObjectStoreConfig.Parent.Type == Tools.Configuration.ConfigurationScope.Service)
                   && (m_refRepositoryNode.CommonObjectStoreConfig.Parent.HasAdministrationAccess == false) )
            {
                SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin_Forms.Error_SsoProviderChange_NoAdminAccessToService
                                                           , m_refRepositoryNode.CommonObjectStoreConfig.Parent.Name);
                return;
            }

            // unregister selected provider
            try
            {
                DWFormsUtilities.SetClientBusy();
                ISsoProviderInformation _refInfo;
                foreach (ListViewItem lvi in lvwProvidres.SelectedItems)
                {
                    _refInfo = lvi.Tag as ISsoProviderInformation;
                    try
                    {
                        m_refSSO.UnregisterSsoProvider(_refInfo);
                        lvi.Remove();
                        // Icons are refreshed from the tree root after each removal and then
                        // reassigned to the remaining rows.
                        imageManager.Refresh(m_refRepositoryNode.RepositoryConnectionManager.TreeRoot);
                        UpdateProviderItemIcons();
                        m_refRepositoryNode.RepositoryConnectionManager.UpdateAuthenticationSystems(true);
                        ProvidersChanged = true;
                    }
                    catch (Exception exception)
                    {
                        SnapinEnvironment.Singleton.MessageStack.Add(exception);
                        SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin_Forms.Error_UnregisterSSOProvider);
                        return;
                    }
                }
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// Works only with exactly one selected row; any other count returns with nothing done.
        /// Opens a DLL picker in the version folder for this provider, hands the chosen file to the
        /// SSO object and rebuilds the list. A failure shows an error naming the file, and
        /// cancelling the dialog changes nothing.
        /// </summary>
        [GuiCommand()]
        private void UpgradeProvider()
        {
            // Upgrade is allowed for 1 provider only!
            if (lvwProvidres.SelectedItems.Count != 1)
            {
                return;
            }
            // retrieve the SSO provider to upgrade
            ISsoProviderInformation _refInfo = (lvwProvidres.SelectedItems[0].Tag as ISsoProviderInformation);

            // set the root path for the versions folders...
            ProviderVersions.Singleton.RootPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // The current database interface of the flat root and the provider name select the
            // version folder under the root path set just above, which is the directory of the
            // executing assembly.
            IDatabaseInterfaceInfo databaseInterface = (m_refRepositoryNode.RepositoryConnectionManager.FlatRoot as IDWCoreAdministration).CurrentDatabaseInterface;

            // ... and use it for the file-open dialog
            m_refOpenFileDialog.Title = StringResource.Singleton.GetString("Dialog_SsoProperties_Register_OpenFileTitle");
            m_refOpenFileDialog.Filter = Const_FileOpenAssemblyFilter;
            m_refOpenFileDialog.InitialDirectory = ProviderVersions.Singleton.GetVersionFolder(databaseInterface, _refInfo.Name);

            // determine the assembly name from the AssemblyName
            string[] assemblyProperties = _refInfo.AssemblyName.Split(',');
            string assemblyName = string.Empty;
            if (assemblyProperties.Length > 0)
                assemblyName = assemblyProperties[0] + ".dll";
            m_refOpenFileDialog.FileName = assemblyName;

            if (m_refOpenFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    DWFormsUtilities.SetClientBusy();
                    m_refSSO.UpdateSsoProvider(_refInfo, m_refOpenFileDialog.FileName);
                    FillControls();
                    ProvidersChanged = true;
                }
                catch (Exception exception)
                {
                    SnapinEnvironment.Singleton.MessageStack.Add(exception);
                    SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin_Forms.Error_SsoProviderUpdate, m_refOpenFileDialog.FileName);
                }
                finally
                {
                    DWFormsUtilities.SetClientReady();
                }
            }
        }

        /// <summary>
        /// Also limited to exactly one selected row. The provider gets the tree root's ticket as
        /// user context before its own settings dialog is shown with this form as owner, the
        /// messages wrapped in SsoMessages and the object store configuration. Errors are pushed
        /// onto the message stack and shown.
        /// </summary>
        [GuiCommand()]
        private void ProviderProperties()
        {
            // this operation is allowed for 1 provider only
            if (lvwProvidres.SelectedItems.Count != 1)
            {
                return;   
            }
            try
            {
                DWFormsUtilities.SetClientBusy();
                ISsoProviderInformation _refInfo = (lvwProvidres.SelectedItems[0].Tag as ISsoProviderInformation);
                _refInfo.SetUserContext(m_refRepositoryNode.RepositoryConnectionManager.TreeRoot.Ticket);
                _refInfo.ShowSettingsDialog(new SsoMessages(SnapinEnvironment.Singleton.Messages), this, m_refRepositoryNode.CommonObjectStoreConfig);
            }
            catch (Exception exception)
            {
                SnapinEnvironment.Singleton.MessageStack.Add(exception);
                SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin_Forms.Error_SsoProviderProperties, m_refOpenFileDialog.FileName);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// Sets the buttons from the selection count: 0 disables upgrade, properties and remove; 1
        /// enables all four; more than one leaves only add and remove enabled. Add is enabled in
        /// every case.
        /// </summary>
        private void ProvidersListViewSelectionChangedHandler()
        {
            btnAddProvider.Enabled = true;
            btnUpgrade.Enabled = true;
            btnProperties.Enabled = true;
            btnRemoveProvider.Enabled = true;
            
            // Nothing selected => Disable button 'Remove Provider'
            if (lvwProvidres.SelectedItems.Count == 0)
            {
                btnUpgrade.Enabled = false;
                btnProperties.Enabled = false;
                btnRemoveProvider.Enabled = false;
                return;
	        }

            // 1 provider selected -> Upgrade & properties are allowed
            if (lvwProvidres.SelectedItems.Count == 1)
            {
                btnUpgrade.Enabled = true;
                btnProperties.Enabled = true;
                btnRemoveProvider.Enabled = true;
                return;
            }

            // Disable Upgrade if > 1 providers are selected
            if (lvwProvidres.SelectedItems.Count >= 1)
            {
                btnUpgrade.Enabled = false;
                btnProperties.Enabled = false;
                btnRemoveProvider.Enabled = true;
            }
        }

        /// <summary>
        /// Close raises Closing, which saves the list view state, before the form is disposed.
        /// </summary>
        private void CloseForm()
        {
            this.Close ();
            this.Dispose();
        }

        #endregion

        #region Eventhandlers

        private void lvwProvidres_SelectedIndexChanged(object sender, EventArgs e)
        {
            ProvidersListViewSelectionChangedHandler();
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            CloseForm();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            HelpProvider.Singleton.ShowHelp(HelpTopics.SsoProviderManagement);
        }

        private void frmSsoProviders_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            HelpProvider.Singleton.ShowHelp(HelpTopics.SsoProviderManagement);
        }

        private void btnAddProvider_Click(object sender, System.EventArgs e)
        {
            RegisterProvider ();
        }

        private void btnUpgrade_Click(object sender, System.EventArgs e)
        {
            UpgradeProvider ();
        }

        private void btnRemoveProvider_Click(object sender, System.EventArgs e)
        {
            RemoveProvider();
        }

        private void btnProperties_Click(object sender, System.EventArgs e)
        {
            ProviderProperties ();
        }

        /// <summary>
        /// Saving the column state is best effort; any exception is swallowed so closing goes on.
        /// </summary>
        private void frmSsoProviders_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try { m_PersistControlState.SaveControlState(); }
            catch {}
        }

        /// <summary>
        /// Every click flips the direction, even on a different column than before. Example: after
        /// ascending on Name, clicking Version sorts Version descending.
        /// </summary>
        private void lvwProvidres_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            m_refListViewSorter.ColumnIndex = e.Column;
            if (m_refListViewSorter.SortAscending)
                m_refListViewSorter.SortAscending = false;
            else
                m_refListViewSorter.SortAscending = true;
            lvwProvidres.Sort();
        }

        /// <summary>
        /// Refits the column widths to the new form size.
        /// </summary>
        private void frmSsoProviders_Resize(object sender, System.EventArgs e)
        {
            lvwProvidres.AdjustColumnWidth();
        }
        #endregion

        /// <summary>
        /// Compares the incoming topic with the strings SsoDefinition builds for each provider and
        /// topic pair, and the first match wins; SAML general and validity both map to one topic,
        /// and one literal string is matched as well. A topic that matches none shows no help.
        /// </summary>
        void ISsoProviderHelp.ShowHelpTopic(string helpTopic)
        {
            if( helpTopic == SsoDefinition.GetProviderHelpTopic(SsoDefinition.Provider.LogonTicket,
                                                                SsoDefinition.ProviderHelpTopic.Duration) )
            {
                HelpProvider.Singleton.ShowHelp(HelpTopics.SsoLogonTicket);
            }
            else if( helpTopic == SsoDefinition.GetProviderHelpTopic(SsoDefinition.Provider.LogonTicket,
                                                                     SsoDefinition.ProviderHelpTopic.Changeover) )
            {
                HelpProvider.Singleton.ShowHelp(HelpTopics.SsoLogonTicketChangeover);
            }
            else if( helpTopic == SsoDefinition.GetProviderHelpTopic(SsoDefinition.Provider.ClientCertificate,
                                                                     SsoDefinition.ProviderHelpTopic.SettingsGeneral) )
            {
                HelpProvider.Singleton.ShowHelp(HelpTopics.SsoClientCertificate);
            }
            else if( helpTopic == SsoDefinition.GetProviderHelpTopic(SsoDefinition.Provider.ClientCertificate,
                                                                     SsoDefinition.ProviderHelpTopic.SettingsTick) )
            {
                HelpProvider.Singleton.ShowHelp(HelpTopics.SsoClientCertificateTick);
            }
            else if( helpTopic == SsoDefinition.GetProviderHelpTopic(SsoDefinition.Provider.SAPLogonTicket,
                                                                     SsoDefinition.ProviderHelpTopic.SettingsGeneral) )
            {
                HelpProvider.Singleton.ShowHelp(HelpTopics.SsoSAPLogonTicket);
            }
            else if( helpTopic == SsoDefinition.GetProviderHelpTopic(SsoDefinition.Provider.SAPLogonTicket,
                                                                     SsoDefinition.ProviderHelpTopic.SettingsDestination) )
            {
                HelpProvider.Singleton.ShowHelp(HelpTopics.SsoSAPLogonTicketDestination);
            }
            else if ((helpTopic == SsoDefinition.GetProviderHelpTopic(SsoDefinition.Provider.SingleSignOnWithSAML,
                                                                      SsoDefinition.ProviderHelpTopic.SettingsGeneral)) ||
                     (helpTopic == SsoDefinition.GetProviderHelpTopic(SsoDefinition.Provider.SingleSignOnWithSAML,
                                                                      SsoDefinition.ProviderHelpTopic.SettingsValidity)))
            {
                HelpProvider.Singleton.ShowHelp(HelpTopics.SsoSingleSignOnWithSAML);
            }
            else if (helpTopic == "DWCORE_DORVEREN_SETTING")
            {
                HelpProvider.Singleton.ShowHelp(HelpTopics.SsoDorverenSetting);
            }
        }
    }
}
