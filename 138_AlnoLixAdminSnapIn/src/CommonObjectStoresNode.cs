/*
 * Builds the MMC scope node that lists the repository registrations from DWCoreConfiguration as
 * child RepositoryNode entries. It also offers commands to add a registration, register by wizard,
 * import, create a database and refresh registrations. The constructor creates the node, its menu,
 * its event hooks and a placeholder child, then attaches it under the root node. Expanding the
 * node disconnects and drops all children and rebuilds one RepositoryNode per registration.
 * Showing it fills a result list with name and level columns, where a double-click toggles a
 * repository connection. The dialog commands set the client busy before their work and ready again
 * in a finally block.
 */
using System;
using ZalneZa.Common.Extenders;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using Ironring.Management.MMC;
using QuateTo.Controls;
using QuateTo.Tools.Authentication;
using AlnoLix.Admin.SnapIn.CosCreationWizard;
using AlnoLix.Admin.SnapIn.RegistrationWizard;
using AlnoLix.Controls;
using AlnoLix.Resource;
using AlnoLix.Tools.Configuration;
using AlnoLix.Tools;
using MenuItem = Ironring.Management.MMC.MenuItem;
using HelpProvider = QuateTo.Controls.HelpProvider;

namespace AlnoLix.Admin.SnapIn
{
	public class CommonObjectStoresNode
	{
        private RootNode _rootNode;
        /// <summary>
        /// Separate BaseNode built in the constructor from the root's snap-in. CreateNode and
        /// AddCommenObjectStoreNode take its Snapin for new nodes, and each repository node built
        /// by AddCommenObjectStoreNode is also added to it as a child.
        /// </summary>
        private BaseNode m_refParentBaseNode;
        /// <summary>
        /// The scope node shown in the tree; its Tag points back to this object and its children
        /// are the repository nodes.
        /// </summary>
        private FormNode m_refBaseNode;
        /// <summary>
        /// List view of the result pane, set again each time InitializeResultView runs.
        /// </summary>
        private ListView m_refListView;
        private bool m_ManualConnected;

        public CommonObjectStoresNode( RootNode rootNode )
        {
            m_refParentBaseNode = new BaseNode(RootNode.BaseNode.Snapin);
            _rootNode = rootNode;
    
            // Runs after m_refParentBaseNode is set, because CreateNode reads its Snapin.
            CreateNode();
        }

        /// <summary>
        /// create the base node and sub nodes
        /// </summary>
        protected void CreateNode()
        {
            m_refBaseNode = new FormNode( m_refParentBaseNode.Snapin );

            m_refBaseNode.SortChildrenAlphabetically = true;
            m_refBaseNode.Tag = this;
            m_refBaseNode.DisplayName = StringResource.Singleton.GetString("Cap_CommonObjectStoreRegistrations");

            // InitializeResultView casts the node's UserControl to ctlResultListView, so this type
            // and that cast must stay in step.
            m_refBaseNode.ControlType = typeof( ctlResultListView );

            NodeImages.SetIcon(m_refBaseNode, Images.FolderRegistrations16);

            // Menu order is New, New by wizard, Import, separator, Create database, separator,
            // Update registrations, separator.
            MenuItem menuItem = new MenuItem(StringResource.Singleton.GetString( "Mnu_Snapin_RegistrationsRootNode_New" ), string.Empty, NewCommonObjectStore_Handler);
            m_refBaseNode.AddTopMenuItem(menuItem);
            menuItem = new MenuItem(StringResource.Singleton.GetString( "Mnu_Snapin_RegistrationsRootNode_NewWizard" ), string.Empty, NewCommonObjectStoreWizard_Handler);
            m_refBaseNode.AddTopMenuItem(menuItem);
            menuItem = new MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_RegistrationsRootNode_Import"), string.Empty, ImportRegistration_Handler);
            m_refBaseNode.AddTopMenuItem(menuItem);
            
            m_refBaseNode.AddTopMenuItem(MenuItem.CreateSeparator());
            
            menuItem = new MenuItem(StringResource.Singleton.GetString( "Mnu_Snapin_RegistrationsRootNode_CreateCos" ), string.Empty, CreateCOSDatabase);
            m_refBaseNode.AddTopMenuItem(menuItem);

            m_refBaseNode.AddTopMenuItem(MenuItem.CreateSeparator());

            menuItem = new MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_RegistrationsRootNode_UpdateRegistrations"), string.Empty, UpdateCOSRegistrations);
            m_refBaseNode.AddTopMenuItem(menuItem);

            m_refBaseNode.AddTopMenuItem(MenuItem.CreateSeparator());

            // Show builds the result list, while Expand rebuilds the child nodes through
            // ReloadCommonObjectStores.
            m_refBaseNode.OnContextHelpEvent += m_refBaseNode_OnContextHelpEvent;
            m_refBaseNode.OnDblClickEvent += new NodeNotificationHandler( m_refBaseNode_OnDblClickEvent );
            m_refBaseNode.OnShowEvent += OnShowEventHandler;
            m_refBaseNode.OnExpandEvent += OnExpandEventHandler;
            // An empty child with no Tag gives the node a child before its first expand.
            // ReloadCommonObjectStores removes it with all other children, and the Tag checks in
            // this class skip it.
            m_refBaseNode.AddChild(new BaseNode(m_refParentBaseNode.Snapin));
            RootNode.BaseNode.AddChild(m_refBaseNode);
        }

        /// <summary>
        /// RELOAD ALL 
        /// </summary>
        public void ReloadCommonObjectStores()
        {
            // Disconnect Repositories
            foreach(BaseNode baseNode in BaseNode.Children)
            {
                // Children whose Tag is not a connected RepositoryNode, such as the placeholder,
                // are only removed, not disconnected.
                if (null != baseNode.Tag)
                {
                    RepositoryNode repositoryNode = baseNode.Tag as RepositoryNode;
                    if (( null != repositoryNode ) && ( repositoryNode.RepositoryConnectionManager.Connected))
                    {
                        repositoryNode.Disconnect();
                    }
                }
            }
            // All children go, so nodes for registrations no longer in the configuration disappear
            // and the rest are recreated fresh below.
            BaseNode.RemoveChildren();
            foreach( IRepositoryRegistration cos in DWCoreConfiguration.Singleton.RepositoryRegistrations)
            {
                AddCommenObjectStoreNode(cos);
            }

            // The list view is rebuilt here only when this node is the selected scope node;
            // otherwise the next Show event builds it.
            if (BaseNode.Snapin.CurrentScopeNode == BaseNode)
            {
                InitializeResultView();
            }
        }

        /// <summary>
        /// Creates the node for one registration. It starts from a connection with an empty Guid,
        /// user "Admin" and an empty password, then overlays the SSO provider, user name and
        /// password from the credentials stored for that registration.
        /// </summary>
        private void AddCommenObjectStoreNode(IRepositoryRegistration cos)
        {
            RepositoryConnection repositoryConnection = null;
            //check credentials and load if exists
            AuthenticationRegistryManager registryManager = new AuthenticationRegistryManager();
            AuthenticationCredentials authenticateCredentials = null;
            repositoryConnection = new RepositoryConnection(cos, Guid.Empty, "Admin", string.Empty);
            // Any exception while loading or applying the stored credentials is caught and
            // dropped. The node is then still created with the defaults, or with the fields
            // assigned before the failure.
            try
            {
                authenticateCredentials = registryManager.TryLoad(cos);
                repositoryConnection.SsoProviderID = authenticateCredentials.SsoProviderType;
                repositoryConnection.UserName = authenticateCredentials.UserName;
                repositoryConnection.Password = authenticateCredentials.Password;
            }
            catch (Exception ex)
            {
                var message = ex.Message;
            }
            RepositoryNode repositoryNode = new RepositoryNode(repositoryConnection, this, cos);
            // The node is inserted under this scope node and also added as a child of
            // m_refParentBaseNode.
            repositoryNode.MMCNode.Insert(m_refBaseNode, false);
            m_refParentBaseNode.AddChild(repositoryNode.MMCNode);
            
        }

      /// <summary>
      /// initialize the results view for for the result panel 
      /// </summary>
        protected void InitializeResultView()
        {
            try
            {
                // Paired with SetClientReady in the finally block, so the busy state is cleared
                // even when initialization throws.
                DWFormsUtilities.SetClientBusy();
                ctlResultListView refListCtrl = (ctlResultListView) (m_refBaseNode.UserControl);
                refListCtrl.Initialize();
                refListCtrl.ShowContextMenu = false;
                m_refListView = refListCtrl.ListViewControl;
                m_refListView.DoubleClick += m_refListView_DoubleClick;
                m_refListView.MultiSelect = false;
                // Items are loaded before the columns are added because ListView.Clear in
                // LoadListViewItems removes columns as well as items; columns added first would be
                // lost.
                LoadListViewItems();

                ColumnHeader ch = new ColumnHeader();

                ch.Text = StringResource.Singleton.GetStringWithReplace("Cap_Name");
                m_refListView.Columns.Add(ch);

                ch = new ColumnHeader();
                ch.Text = StringResource.Singleton.GetString("Cap_Level");
                m_refListView.Columns.Add(ch);

                // The name column gets 30% and the level column 70% of the list width; for
                // example, 400 px gives 120 and 280.
                m_refListView.Columns[0].Width = (int)(m_refListView.Width * 0.3);
                m_refListView.Columns[1].Width = (int) (m_refListView.Width * 0.7);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        void m_refListView_DoubleClick(object sender, EventArgs e)
        { 
            var lv = (ListView)sender;
            // Acts only when exactly one item is selected; MultiSelect is off, so this is the
            // clicked item.
            if (lv.SelectedItems.Count == 1)
            {
                var itm = lv.SelectedItems[0];
                if (itm != null && itm.Tag is RepositoryNode)
                {
                    var repositroryNode = itm.Tag as RepositoryNode;
                    // Toggles the connection of the repository behind the item, then lets that
                    // node update its tree.
                    if (repositroryNode.RepositoryConnectionManager.Connected)
                        repositroryNode.Disconnect();
                    else
                        repositroryNode.Connect();
                    repositroryNode.UpdateTreeView();
                }
            }
        }


        private void  LoadListViewItems()
        {
            m_refListView.Clear();
            // Only children tagged with a RepositoryNode produce rows, so the placeholder child
            // gets none.
            foreach (BaseNode baseNode in m_refBaseNode.Children)
            {
                if (baseNode.Tag is RepositoryNode)
                {
                    m_refListView.Items.Add(CreateListViewItem(baseNode.Tag as RepositoryNode));
                }

            }
        }

        /// <summary>
        /// Builds a row that holds the RepositoryNode in its Tag and shows the node's display name.
        /// It also sets an image index chosen by connection state and puts the caption of the
        /// registration's parent configuration in the level column.
        /// </summary>
        private ListViewItem CreateListViewItem(RepositoryNode rn)
        {
            ListViewItem lvItem = new ListViewItem();
            lvItem.Tag = rn;
            lvItem.Text = rn.MMCNode.DisplayName;
            #region "Server connected image"
            // Index 4 marks a connected repository and 5 a disconnected one in the list view's
            // image list.
            if (rn.RepositoryConnectionManager.Connected)
            {
                lvItem.ImageIndex = 4;
            }
            else
            {
                lvItem.ImageIndex = 5;
            }
            #endregion
            lvItem.SubItems.Add(rn.CommonObjectStoreConfig.Parent.Type.Caption(rn.CommonObjectStoreConfig.Parent.Name));
            return lvItem;
        }

        /// <summary>
        /// Asks the user for a registration name, passing the names of all current registrations to
        /// the input form. Returns an empty string when the dialog is not confirmed with OK, which
        /// ImportRegistration treats as cancel.
        /// </summary>
        private string GetRegistrationName()
        {
            ArrayList registrationNames =
                new ArrayList( DWCoreConfiguration.Singleton.RepositoryRegistrations.Select(cos => cos.Name).ToList());

            frmInputString form = new frmInputString(
                StringResource.Singleton.GetString("Cap_RegistrationName"),
                StringResource.Singleton.GetString("Cap_Name"), 50, null, registrationNames);

            if (form.ShowDialog() == DialogResult.OK)
            {
                return form.StringValue;
            }
            return String.Empty;
        }

        /// <summary>
        /// show a new common object store configuration form
        /// </summary>
        [GuiCommand]
        public IRepositoryRegistration CreateCommonObjectStoreRegistration( IRepositoryConfiguration repositoryConfiguration = null, bool connected = true )
        {
            // Returns the new registration, or null when the form is cancelled or an error occurs.
            // repositoryConfiguration goes to the form, and connected says whether the new
            // repository should be left connected.
            try
            {
                DWFormsUtilities.SetClientBusy();
                frmCosRegistration form =  new frmCosRegistration(FormMode.Add, repositoryConfiguration);
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return null;
                }

                // The registration wizard already handles connection to the new common object store
                if( !connected  &&  form.RepositoryConnection.Connected )
                {
                    form.RepositoryConnection.LogOut();
                    AddCommenObjectStoreNode( form.RepositoryConnection.CommonObjectStore );
                }
                else
                {
                    // Otherwise the node reuses the form's connection as it is.
                    RepositoryNode repositoryNode = new RepositoryNode( form.RepositoryConnection, this, form.RepositoryConnection.CommonObjectStore ); 
                    repositoryNode.MMCNode.Insert( m_refBaseNode );

                    // Connects only when a connection is requested, none is open yet and the
                    // database is not marked out of date.
                    if( connected  &&  !repositoryNode.RepositoryConnectionManager.Connected  &&  !repositoryNode.RepositoryConnectionManager.CommonObjectStore.Database.IsOutOfDate )
                    {
                        repositoryNode.ConnectDisconnect();
                    }
                }

                return form.RepositoryConnection.CommonObjectStore;
            }
            catch (Exception e)
            {
                // Errors go to the message stack and a new-registration error is shown; the method
                // then falls through to return null.
                SnapinEnvironment.Singleton.MessageStack.Add(e);
                SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_NewRegistration );
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }

            return null;
        }


        /// <summary>
        /// show the Common Object Store Creation Wizard
        /// </summary>
        [GuiCommand]
        protected void CreateCommonObjectStoreDatabase()
        {
            try
            {
                DWFormsUtilities.SetClientBusy();
                // The wizard receives this node object.
                CreationWizard cw = new CreationWizard(this);
                cw.ShowDialog();
            }
            catch
            { }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// show the Common Object Store Registration Wizard
        /// </summary>
        [GuiCommand]
        protected void CommonObjectStoreRegistrationWizard()
        {
            try
            {
                DWFormsUtilities.SetClientBusy();
                AlnoLix.Admin.SnapIn.RegistrationWizard.RegistrationWizard rw = new AlnoLix.Admin.SnapIn.RegistrationWizard.RegistrationWizard(this);
                rw.ShowDialog();
            }
            catch
            { }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// Imports a registration from a file the user picks. It reads the whole file as text,
        /// chooses the target configuration, imports into its registrations, saves, and inserts a
        /// node for the result.
        /// </summary>
        [GuiCommand]
        private void ImportRegistration()
        {
            try
            {
                DWFormsUtilities.SetClientBusy();
                var fd = new OpenFileDialog();
                fd.Title = StringResource.Singleton.GetString("ImportRegistration_Title");
                fd.Filter = StringResource.Singleton.GetString("ImportRegistration_Filter");
                fd.Multiselect = false;
                fd.AddExtension = true;
                fd.CheckFileExists = true;
                // The dialog opens in the local application data folder and accepts only an
                // existing file.
                fd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                if (fd.ShowDialog() != DialogResult.OK)
                    return;
                var r = System.IO.File.OpenText(fd.FileName);
                var s = r.ReadToEnd();
                r.Close();
                //datei importieren
                var configuration = DWCoreConfiguration.Singleton.MachineConfiguration;
                // In simple mode the machine configuration is the target. Otherwise the user picks
                // an access level whose configuration is used, and cancelling that choice ends the
                // import.
                if (!SnapinEnvironment.Singleton.SimpleMode)
                {
                    var frm = new frmSelectAccessLevel();
                    if (frm.ShowDialog() != DialogResult.OK)
                        return;
                    configuration = frm.Configuration;
                }
                IRepositoryRegistration repositoryRegistration = null;

                try
                {
                    // The callback runs for a name that already exists. It returns null if the
                    // user does not answer Yes or enters no new name, and otherwise returns the
                    // new name.
                    repositoryRegistration = configuration.Registrations.Import(s, name =>
                    {
                        // when the name exists then show a messagebox
                        if (SnapinEnvironment.Singleton.Messages.Question(Strings_Snapin.Error_ImportRegistration_NameExists.RTranslate(),
                                                        name) != QuestionResult.Yes)
                            return null;
                        var nn = GetRegistrationName();
                        if (string.IsNullOrEmpty(nn))
                            return null;
                        return nn;
                    });
                }
                catch (Exception e)
                {
                    // A failure here is reported as a corrupt file, naming the file, and nothing
                    // is saved or added.
                    SnapinEnvironment.Singleton.MessageStack.Add(e);
                    SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_ImportRegistration_CorruptFile,
                                                    fd.FileName);
                    return;
                }
                //einfügen
                configuration.Save();
                //MMC refreshen 
                var repositoryConnection = new RepositoryConnection(repositoryRegistration, Guid.Empty, "admin", string.Empty);
                // The new node uses a connection with an empty Guid, user "admin" and an empty
                // password; unlike AddCommenObjectStoreNode, no stored credentials are loaded.
                var repositoryNode = new RepositoryNode(repositoryConnection, this, repositoryRegistration);
                repositoryNode.MMCNode.Insert(m_refBaseNode);
            }
            catch (Exception e)
            {
                // Any other failure, including reading the file or saving the configuration, is
                // reported as an unknown import error.
                SnapinEnvironment.Singleton.MessageStack.Add(e);
                SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_ImportRegistration_UnknownError);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

		#region Properties

		/// <summary>
		/// Exposes the FormNode scope node; ReloadCommonObjectStores reads its children and Snapin
		/// through this property.
		/// </summary>
		public BaseNode BaseNode
		{
			get { return m_refBaseNode; }
		}

        public RootNode RootNode
        {
            get
            {
                return _rootNode;
            }
        }

        public bool ManualConnected
        {
            get{ return m_ManualConnected; }
            set { m_ManualConnected = value; }
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// show the result panel with list of all registered Common Object Stores
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnShowEventHandler( object sender, NodeEventArgs args )
        {
            // Errors while building the list go to the message stack and a list-registrations
            // error is shown, so showing the node does not throw.
            try
            {
                InitializeResultView();
            }
            catch (Exception e )
            {
                SnapinEnvironment.Singleton.MessageStack.Add(e);
                SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_ListRegistrations);
            }
        }

        private void OnExpandEventHandler(object sender, NodeEventArgs args)
        {
            try
            {
                ReloadCommonObjectStores();
            }
            catch (Exception ex)
            {
                // Expand errors show the same message but pass the exception to Error instead of
                // adding it to the message stack.
                SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_ListRegistrations, ex);
            }
        }

        protected void NewCommonObjectStore_Handler(object sender, BaseNode arg)
        {
            CreateCommonObjectStoreRegistration();
        }
        protected void NewCommonObjectStoreWizard_Handler(object sender, BaseNode arg)
        {
            CommonObjectStoreRegistrationWizard();
        }
        protected void ImportRegistration_Handler(object sender, BaseNode arg)
        {
            ImportRegistration();
        }

        private void m_refBaseNode_OnDblClickEvent( object sender, NodeEventArgs args )
        {
            // Double-clicking the scope node opens the same form as the New menu item, with
            // default arguments, so connected stays true.
            CreateCommonObjectStoreRegistration();
        }
        protected void CreateCOSDatabase(object sender, BaseNode arg)
        {
            CreateCommonObjectStoreDatabase();

        }

        protected void UpdateCOSRegistrations(object sender, BaseNode arg)
        {
            // Refreshing all repository configurations is left to the root node.
            RootNode.RefreshAllRepositoryConfigurations();
        }

        private void m_refBaseNode_OnContextHelpEvent( object sender, NodeEventArgs args )
        {
            HelpProvider.Singleton.ShowHelp(HelpTopics.AHSoftwareSystemTechnicalInformationen);
        }
        #endregion
    }
}
