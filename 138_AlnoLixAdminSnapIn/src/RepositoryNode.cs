/*
 * Shows one registered repository as a node in an MMC snap-in tree. It builds the node with its
 * top, task and view menus, opens and closes the underlying RepositoryConnection, and keeps menus,
 * child nodes and the result pane in step with the connection state. After each change of state
 * the same refreshes run in a fixed order: UpdateMenuCaptions enables items by connection and
 * administrator rights, UpdateChildNodes rebuilds the SSO and projects children, and AddTasks
 * rebuilds the task list. The result pane is a ctlTaskView2 that hosts both a task view and a
 * permission management control. Both hosted controls are recreated on every show event, and the
 * view menu and task links switch between them. Most commands open a modal form under a busy
 * cursor and report failures through the snap-in's message stack and an error dialog.
 */
using System;
using ZalneZa.Common.Extenders;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Ironring.Management.MMC;
using AlnoLix.Resource;
using System.Windows.Forms;
using AlnoLix.Controls;
using QuateTo.Controls;
using QuateTo.Tools.Authentication;
using AlnoLix.Admin.SnapIn.Forms;
using AlnoLix.Tools.Configuration;
using System.Reflection;
using System.Security.Principal;
using AlnoLix.Tools;
using AlnoLix.ServerLibrary;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Administration;
using AlnoLix.ServerAPI.Database;
using ListControls = QuaneRaControls;

namespace AlnoLix.Admin.SnapIn
{
    /// <summary>
    /// The constructor attaches the node under the CommonObjectStoresNode it is given. The MMC
    /// node's Tag points back to this object, so sibling RepositoryNode instances can be reached
    /// through their nodes, as DeleteDatabase does.
    /// </summary>
    public class RepositoryNode
    {
        #region Nodestates
        /// <summary>
        /// Values stored in the task view's State to record which task list it last built. AddTasks
        /// compares against them to skip rebuilding when the connection state has not changed. Any
        /// other value, such as STATE_INVALID, forces a rebuild.
        /// </summary>
        private const int STATE_INVALID = 0;
        private const int STATE_CONNECTED = 1;
        private const int STATE_DISCONNECTED = 2;
        #endregion

        /// <summary>
        /// Connection used by every command; its Connected flag decides menu enabling, child nodes,
        /// the task list and which view is shown.
        /// </summary>
        private RepositoryConnection m_refRepoConnection;
        /// <summary>
        /// MMC node for this repository. Its result pane control type is ctlTaskView2, and its Tag
        /// refers back to this object.
        /// </summary>
        private Ironring.Management.MMC.FormNode m_nodRepository;
        /// <summary>
        /// Registration entry. Its Name is the node caption and also the key for stored
        /// credentials, suppressed messages, persisted control state and the configuration entry
        /// that the delete commands remove.
        /// </summary>
        private IRepositoryRegistration m_refCommonObjectStore;
        /// <summary>
        /// Parent node. This node is added to its BaseNode, and UpdateChildNodes compares the
        /// current scope node against it.
        /// </summary>
        private CommonObjectStoresNode m_refCommonObjectStoresNode;
        /// <summary>
        /// Child node; a new instance is created on each UpdateChildNodes call while connected.
        /// </summary>
        private SSONode2 m_refSSONode2;
        /// <summary>
        /// Child node; like the SSO node, it is rebuilt from scratch on each refresh while
        /// connected.
        /// </summary>
        private ProjectsNode m_refApplications;
        /// <summary>
        /// permissionmanagement
        /// </summary>
        private ctlTaskView2 m_ctlTaskView2;
        /// <summary>
        /// Permission control hosted in ctlTaskView2; OnShowEventHandler replaces it with a new
        /// instance on every show.
        /// </summary>
        private ctlPermissionManagement m_ctlPermissionManagement;
        /// <summary>
        /// Task view hosted in ctlTaskView2; it is also recreated on every show.
        /// </summary>
        private ctlTaskView m_ctlTaskView;
        /// <summary>
        /// True once the current ctlPermissionManagement has loaded its data. It is reset whenever
        /// a new control is created, so each new control loads once, on the first switch to the
        /// permission view while connected.
        /// </summary>
        private bool m_blnIsPermissionManagementLoaded;
        /// <summary>
        /// Tags stored on each Task in the task view; m_ctlTaskView_TaskClicked casts the tag back
        /// to pick the action.
        /// </summary>
        private enum TaskTypes
        {
            ConnectDisconnect,
            ManagePermissions,
            Properties
        }
        /// <summary>
        /// view menu items
        /// </summary>
        private Ironring.Management.MMC.MenuItem m_mnuViewStyle;
        /// <summary>
        /// Top menu item whose caption UpdateMenuCaptions toggles between Connect and Disconnect.
        /// </summary>
        private Ironring.Management.MMC.MenuItem m_mnuConnectDisconnect;
        /// <summary>
        /// The task menu items below are kept as fields so UpdateMenuCaptions can enable or disable
        /// them after every connection change. CreateAllTasksMenuItems assigns them, so it must run
        /// before the first UpdateMenuCaptions, or that call would dereference null fields.
        /// </summary>
        private Ironring.Management.MMC.MenuItem m_mnuManagePendingOperations;
        private Ironring.Management.MMC.MenuItem m_mnuReorganizeParentChild;
        private Ironring.Management.MMC.MenuItem m_mnuCopy;
        private Ironring.Management.MMC.MenuItem m_mnuImport;
        private Ironring.Management.MMC.MenuItem m_mnuExport;
        private Ironring.Management.MMC.MenuItem m_mnuDBInfo;
        private Ironring.Management.MMC.MenuItem m_mnuDeleteDatabase;
        private Ironring.Management.MMC.MenuItem m_mnuResetSsoDataLink;
        private Ironring.Management.MMC.MenuItem m_mnuAdvancedCleaning;
        private Ironring.Management.MMC.MenuItem m_mnuManageDBInterfaces;
        private Ironring.Management.MMC.MenuItem m_mnuManageHistory;
        private Ironring.Management.MMC.MenuItem m_mnuUpdateDatabase;
        private Ironring.Management.MMC.MenuItem m_mnuCosProperties;
        private Ironring.Management.MMC.MenuItem m_mnuObjectExtendedPropertyManager;
        private Ironring.Management.MMC.MenuItem m_mnuAuthObjManager;

        /// <summary>
        /// Reads and writes stored credentials for a registration. Disconnect uses it to decide
        /// which values to clear, and SaveAuthenticationInfo uses it to persist them.
        /// </summary>
        private AuthenticationRegistryManager m_refAuthenticationRegistryManager = new AuthenticationRegistryManager();
        /// <summary>
        /// Cleared by UpdateChildNodes while it inserts child nodes into the scope tree; while it
        /// is false, OnShowEventHandler returns without rebuilding the pane.
        /// </summary>
        private bool m_blnEnableOnShowEvent = true;
        /// <summary>
        /// Mirrors the task view's default-view checkbox. True shows the task (help) view after
        /// connecting, and false opens permission management directly. The value is copied into
        /// each new task view and outlives the controls.
        /// </summary>
        private bool m_blnIsHelpTopicDefaultView = true;
        /// <summary>
        /// Host and instance name of the database, filled by SetHostAndDatabaseName. Both stay
        /// empty until the first successful connection and keep their values after disconnecting.
        /// </summary>
        private string m_strHostName = string.Empty;
        private string m_strDatabaseName = string.Empty;

        /// <summary>
        /// Order matters here. The menu fields are created inside CreateRepositoryNode, so
        /// UpdateMenuCaptions can only run after it. The node is added to its parent before
        /// UpdateChildNodes, which checks whether MMC already holds it.
        /// </summary>
        public RepositoryNode(RepositoryConnection refRepositoryConnection, CommonObjectStoresNode commonObjectStoresNode, IRepositoryRegistration cos)
        {
            m_refCommonObjectStoresNode = commonObjectStoresNode;
            m_refRepoConnection = refRepositoryConnection;
            m_refCommonObjectStore = cos;
            // Host and database name are read only when the connection is already open; otherwise
            // Connect fills them after a successful login.
            if (m_refRepoConnection.Connected)
            {
                SetHostAndDatabaseName();
            }
            //Repo-Node
            m_nodRepository = CreateRepositoryNode(m_refCommonObjectStore.Name);
            m_refCommonObjectStoresNode.BaseNode.AddChild(m_nodRepository);
            UpdateMenuCaptions();
            UpdateChildNodes();
        }

        /// <summary>
        /// Builds the MMC form node, wires its events and creates all three kinds of menus.
        /// Creating the menus also assigns the menu fields as a side effect.
        /// </summary>
        protected FormNode CreateRepositoryNode(string strRepoName)
        {
            FormNode frmRepositoryNode = new FormNode(m_refCommonObjectStoresNode.BaseNode.Snapin);
            // MMC creates the node's user control from this type; OnShowEventHandler and
            // Disconnect cast UserControl back to ctlTaskView2.
            frmRepositoryNode.ControlType = typeof(ctlTaskView2);
            frmRepositoryNode.Tag = this;
            frmRepositoryNode.DisplayName = strRepoName;
            NodeImages.SetIcon(frmRepositoryNode, Images.Database);
            //Event-Handler
            frmRepositoryNode.OnShowEvent += new NodeNotificationHandler(OnShowEventHandler);
            frmRepositoryNode.OnContextHelpEvent += new NodeNotificationHandler(nodRepo_OnContextHelpEvent);
            frmRepositoryNode.OnDeselectScopeEvent += new NodeNotificationHandler(nodRepo_OnDeselectScopeEvent);


            // Top menu items first, then the All Tasks items; both methods fill fields that
            // UpdateMenuCaptions relies on.
            CreateTopMenuItems(frmRepositoryNode);
            CreateAllTasksMenuItems(frmRepositoryNode);

            // Starts disabled with the permission management caption, and the two view setters
            // later switch its caption and enable it. The field is assigned even when the item is
            // not added to the view menu, because SetHelpView, SetPermissionManagementView and
            // ViewStyleHandler use it in every case.
            m_mnuViewStyle = new Ironring.Management.MMC.MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_RegistrationNode_View_PermissionManagement"),
                string.Empty,
                new MenuCommandHandler(ViewStyleHandler));
            m_mnuViewStyle.Enabled = false;
            if (SnapinEnvironment.Singleton.ShowCosAdministration)
            {
                frmRepositoryNode.AddViewMenuItem(m_mnuViewStyle);
            }
            return frmRepositoryNode;
        }

        /// <summary>
        /// Properties, Delete and Export Registration are added as locals without fields because
        /// nothing changes them later; only the connect item is kept for caption changes.
        /// </summary>
        protected void CreateTopMenuItems(Ironring.Management.MMC.BaseNode baseNode)
        {
            Ironring.Management.MMC.MenuItem menuItem = null;

            menuItem = new Ironring.Management.MMC.MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_RegistrationNode_Properties"), string.Empty, new MenuCommandHandler(EditRepositoryHandler));
            baseNode.AddTopMenuItem(menuItem);

            menuItem = new Ironring.Management.MMC.MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_RegistrationNode_Delete"), string.Empty, new MenuCommandHandler(RemoveRepositoryHandler));
            baseNode.AddTopMenuItem(menuItem);

            menuItem = new Ironring.Management.MMC.MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_RegistrationNode_ExportRegistration"), string.Empty, new MenuCommandHandler(ExportRegistrationHandler));
            baseNode.AddTopMenuItem(menuItem);

            baseNode.AddTopMenuItem(Ironring.Management.MMC.MenuItem.CreateSeparator());

            // Created with the Connect caption. UpdateMenuCaptions switches it to Disconnect
            // straight after construction when the connection is already open.
            m_mnuConnectDisconnect = new Ironring.Management.MMC.MenuItem(StringResource.Singleton.GetStringWithReplace("Mnu_Snapin_RegistrationNode_Connect"), string.Empty, new MenuCommandHandler(ConnectDisconnectHandler));
            baseNode.AddTopMenuItem(m_mnuConnectDisconnect);
        }

        /// <summary>
        /// Adds the All Tasks items in groups divided by separators and stores each one in its
        /// field so UpdateMenuCaptions can enable it by connection state and rights.
        /// </summary>
        protected void CreateAllTasksMenuItems(Ironring.Management.MMC.BaseNode baseNode)
        {
            m_mnuExport = new Ironring.Management.MMC.MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_RegistrationNode_Export"), string.Empty, new MenuCommandHandler(ExportHandler));
            baseNode.AddTaskMenuItem(m_mnuExport);

            m_mnuImport = new Ironring.Management.MMC.MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_RegistrationNode_Import"), string.Empty, new MenuCommandHandler(ImportHandler));
            baseNode.AddTaskMenuItem(m_mnuImport);

            m_mnuCopy = new Ironring.Management.MMC.MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_RegistrationNode_Copy"), string.Empty, new MenuCommandHandler(CopyCommonObjectStoreHandler));
            baseNode.AddTaskMenuItem(m_mnuCopy);
            baseNode.AddTaskMenuItem(Ironring.Management.MMC.MenuItem.CreateSeparator());

            m_mnuManagePendingOperations = new Ironring.Management.MMC.MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_RegistrationNode_ManagePendingOperations"), string.Empty, new MenuCommandHandler(ManageObjectStateHandler));
            baseNode.AddTaskMenuItem(m_mnuManagePendingOperations);

            m_mnuReorganizeParentChild = new Ironring.Management.MMC.MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_RegistrationNode_SortObjects"), string.Empty, new MenuCommandHandler(RegorganizeParentChildHandler));
            baseNode.AddTaskMenuItem(m_mnuReorganizeParentChild);

            m_mnuCosProperties = new Ironring.Management.MMC.MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_RegistrationNode_CosProperties"), string.Empty, new MenuCommandHandler(CosPropertiesMenuHandlerHandler));
            baseNode.AddTaskMenuItem(m_mnuCosProperties);

            m_mnuResetSsoDataLink = new Ironring.Management.MMC.MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_RegistrationNode_ResetSsoDataLink"), string.Empty, new MenuCommandHandler(ResetSsoDataLinkHandler));
            baseNode.AddTaskMenuItem(m_mnuResetSsoDataLink);

            m_mnuManageDBInterfaces = new Ironring.Management.MMC.MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_RegistrationNode_ManageDBInterfaces"), string.Empty, new MenuCommandHandler(ManageDatabaseInterfacesHandler));
            baseNode.AddTaskMenuItem(m_mnuManageDBInterfaces);

            m_mnuManageHistory = new Ironring.Management.MMC.MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_RegistrationNode_ManageHistory"), string.Empty, new MenuCommandHandler(ManageHistoryHandler));
            baseNode.AddTaskMenuItem(m_mnuManageHistory);

            m_mnuAdvancedCleaning = new Ironring.Management.MMC.MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_RegistrationNode_AdvancedCleaning"), string.Empty, new MenuCommandHandler(AdvancedCleaningHandler));
            baseNode.AddTaskMenuItem(m_mnuAdvancedCleaning);

            baseNode.AddTaskMenuItem(Ironring.Management.MMC.MenuItem.CreateSeparator());

            m_mnuDBInfo = new Ironring.Management.MMC.MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_RegistrationNode_ViewDatabaseInfo"), string.Empty, new MenuCommandHandler(ViewDatabaseInfoHandler));
            baseNode.AddTaskMenuItem(m_mnuDBInfo);

            m_mnuUpdateDatabase = new Ironring.Management.MMC.MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_RegistrationNode_UpdateDatabase"), string.Empty, new MenuCommandHandler(UpdateDatabaseHandler));
            baseNode.AddTaskMenuItem(m_mnuUpdateDatabase);

            m_mnuDeleteDatabase = new Ironring.Management.MMC.MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_RegistrationNode_DeleteDatabase"), string.Empty, new MenuCommandHandler(DeleteDatabaseHandler));
            baseNode.AddTaskMenuItem(m_mnuDeleteDatabase);
            baseNode.AddTaskMenuItem(Ironring.Management.MMC.MenuItem.CreateSeparator());

            m_mnuObjectExtendedPropertyManager = new Ironring.Management.MMC.MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_RegistrationNode_ObjectExtendedProperty"), string.Empty, new MenuCommandHandler(ObjectExtendedPropertyHandler));
            baseNode.AddTaskMenuItem(m_mnuObjectExtendedPropertyManager);

            m_mnuAuthObjManager = new Ironring.Management.MMC.MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_RegistrationNode_AuthObjManager"), string.Empty, new MenuCommandHandler(AuthObjManagerHandler));
        }

        /// <summary>
        /// Rebuilds the children of the repository node and, while connected, the result pane.
        /// </summary>
        protected void UpdateChildNodes()
        {
            // Reentry guard. Frames from index 1 upward are the callers, so the current frame is
            // skipped. If any caller on the stack is a method named UpdateChildNodes, this call
            // returns at once. The match is by method name only, so a method with that name in any
            // class counts.
            StackTrace stTrace = new StackTrace();
            for (int i = 1; i < stTrace.FrameCount; ++i)
            {
                if (stTrace.GetFrame(i).GetMethod().Name == "UpdateChildNodes")
                {
                    return;
                }
            }

            // Old children are always removed first, so a disconnected repository ends up with no
            // children.
            m_nodRepository.RemoveChildren();
            if (m_refRepoConnection.Connected)
            {
                // Both children are rebuilt from scratch on every refresh, which makes them
                // reflect the current connection.
                m_refSSONode2 = new SSONode2();
                m_refSSONode2.Init(this);

                m_refApplications = new ProjectsNode(this, m_refRepoConnection);
                // A nonzero HScopeItem means MMC already holds this node in the scope tree, so the
                // new children are inserted right away; otherwise no child is inserted here.
                if (m_nodRepository.HScopeItem != 0)
                {
                    // Suppresses OnShowEventHandler while the children are inserted; the pane is
                    // rebuilt once at the end instead.
                    m_blnEnableOnShowEvent = false;
                    try
                    {
                        // Each child is inserted only if it has no scope handle yet. Each insert
                        // is attempted in its own try, so a failure with the SSO node does not
                        // prevent inserting the projects node.
                        if (m_refSSONode2.MMCBaseNode.HScopeItem == 0)
                        {
                            m_refSSONode2.MMCBaseNode.Insert(m_nodRepository);
                        }
                    }
                    catch (Exception) { }
                    try
                    {
                        if (m_refApplications.MMCNode.HScopeItem == 0)
                        {
                            m_refApplications.MMCNode.Insert(m_nodRepository);
                        }
                    }
                    catch (Exception) { }
                    // Show handling is switched back on before the explicit rebuild below. That
                    // rebuild would return at once if the flag were still false.
                    m_blnEnableOnShowEvent = true;

                }
                // Rebuilds the result pane directly with null arguments; the handler does not read
                // them.
                OnShowEventHandler(null, null);
            }
            else
            {
                // When disconnected, and the parent stores node is the selected scope node,
                // selecting that node again refreshes the console view.
                if (m_nodRepository != null && m_nodRepository.HScopeItem != 0 && m_nodRepository.Snapin.CurrentScopeNode == m_refCommonObjectStoresNode.BaseNode)
                {
                    m_nodRepository.Snapin.SelectScopeNode(m_nodRepository.Snapin.CurrentScopeNode);
                }
            }
        }

        /// <summary>
        /// Enables menu items from the connection state and rights. For example, a repository
        /// administrator who is not an SSO administrator gets pending operations, sorting, database
        /// interfaces, history, update and delete database, but Copy, Import and Export stay
        /// disabled.
        /// </summary>
        protected void UpdateMenuCaptions()
        {
            if (m_refRepoConnection.Connected)
            {
                m_mnuConnectDisconnect.Name = StringResource.Singleton.GetStringWithReplace("Mnu_Snapin_RegistrationNode_Disconnect");
                // The administrator flag is read once from the connection and reused for every
                // item it gates.
                bool blnIsRepositoryAdministrator = m_refRepoConnection.IsRepositoryAdministrator;
                m_mnuManagePendingOperations.Enabled = blnIsRepositoryAdministrator;
                m_mnuReorganizeParentChild.Enabled = blnIsRepositoryAdministrator;
                // Resetting the SSO data link is offered only while disconnected. Advanced
                // cleaning, COS properties and database info are offered only while connected,
                // whatever the user's rights.
                m_mnuResetSsoDataLink.Enabled = false;
                m_mnuAdvancedCleaning.Enabled = true;
                m_mnuManageDBInterfaces.Enabled = blnIsRepositoryAdministrator;
                m_mnuManageHistory.Enabled = blnIsRepositoryAdministrator;
                m_mnuCosProperties.Enabled = true;

                // Copy needs both repository and SSO administrator rights, and Import and Export
                // take the result from Copy, so the three always match.
                m_mnuCopy.Enabled = blnIsRepositoryAdministrator && m_refRepoConnection.IsSsoAdministrator;
                m_mnuImport.Enabled = m_mnuCopy.Enabled;
                m_mnuExport.Enabled = m_mnuCopy.Enabled;
                m_mnuDBInfo.Enabled = true;
                m_mnuUpdateDatabase.Enabled = blnIsRepositoryAdministrator;
                m_mnuDeleteDatabase.Enabled = blnIsRepositoryAdministrator;
                m_mnuObjectExtendedPropertyManager.Enabled = blnIsRepositoryAdministrator;
                // The icon also shows the state: Database when connected, DatabaseDisabled
                // otherwise.
                NodeImages.SetIcon(m_nodRepository, Images.Database);
            }
            else
            {
                // The disconnected branch disables every connection-dependent item and offers only
                // connect and the SSO data link reset.
                m_mnuConnectDisconnect.Name = StringResource.Singleton.GetStringWithReplace("Mnu_Snapin_RegistrationNode_Connect");
                m_mnuManagePendingOperations.Enabled = false;
                m_mnuReorganizeParentChild.Enabled = false;
                m_mnuCosProperties.Enabled = false;
                m_mnuCopy.Enabled = false;
                m_mnuImport.Enabled = false;
                m_mnuExport.Enabled = false;
                m_mnuDBInfo.Enabled = false;
                m_mnuUpdateDatabase.Enabled = false;
                m_mnuDeleteDatabase.Enabled = false;
                m_mnuResetSsoDataLink.Enabled = true;
                m_mnuAdvancedCleaning.Enabled = false;
                m_mnuManageDBInterfaces.Enabled = false;
                m_mnuManageHistory.Enabled = false;
                m_mnuObjectExtendedPropertyManager.Enabled = false;
                NodeImages.SetIcon(m_nodRepository, Images.DatabaseDisabled);
            }
        }

        #region PermissionManagement
        /// <summary>
        /// Shows the permission management view and loads its data on first use.
        /// </summary>
        private void SetPermissionManagementView()
        {
            // Switches the hosted control first, then turns the view menu item into the way back
            // to the help view.
            m_ctlTaskView2.ShowControlView();
            m_mnuViewStyle.Enabled = true;
            m_mnuViewStyle.Name = StringResource.Singleton.GetString("Mnu_Snapin_RegistrationNode_View_HelpTopic");

            // Data is loaded only while connected and only once for each ctlPermissionManagement
            // instance. InitializeFrom binds the control to the connection's TreeRoot, so it must
            // run before LoadData. The flag is set before loading, so a load that throws is not
            // repeated for the same control.
            if (m_refRepoConnection.Connected)
            {
                if (!m_blnIsPermissionManagementLoaded)
                {
                    m_ctlPermissionManagement.InitializeFrom(m_refRepoConnection.TreeRoot, SnapinEnvironment.Singleton.ProductName, null);
                    m_blnIsPermissionManagementLoaded = true;
                    try
                    {
                        // The busy cursor surrounds only the load; the finally block restores it
                        // even when loading throws.
                        DWFormsUtilities.SetClientBusy();
                        m_ctlPermissionManagement.LoadData();

                    }
                    catch
                    {
                    }
                    finally
                    {
                        DWFormsUtilities.SetClientReady();
                    }
                }
            }
        }

        /// <summary>
        /// Shows the task view. Permission management can only be offered while connected, so the
        /// view item is disabled otherwise.
        /// </summary>
        private void SetHelpView()
        {
            m_ctlTaskView2.ShowTaskView();
            m_mnuViewStyle.Name = StringResource.Singleton.GetString("Mnu_Snapin_RegistrationNode_View_PermissionManagement");
            if (m_refRepoConnection.Connected)
            {
                m_mnuViewStyle.Enabled = true;
            }
            else
            {
                m_mnuViewStyle.Enabled = false;
            }
        }

        /// <summary>
        /// Creates a fresh permission control and resets the loaded flag, so the next switch to the
        /// permission view loads data into the new instance.
        /// </summary>
        private void CreatePermissionManagementControl()
        {
            m_blnIsPermissionManagementLoaded = false;
            m_ctlPermissionManagement = new ctlPermissionManagement();
            m_ctlPermissionManagement.ShowSystemUser = SnapinEnvironment.Singleton.ShowSystemUser;
            m_ctlPermissionManagement.HelpClicked += new ctlPermissionManagement.OnButtonHelp(ctlPermissionManagement_OnButtonHelp);
        }
        #endregion

        #region TaskView
        /// <summary>
        /// Builds a new task view. Alignment is off while tasks are added and turned on at the end,
        /// so AddTasks does not align controls for a partly built list.
        /// </summary>
        private void CreateTaskViewControl()
        {
            m_ctlTaskView = new ctlTaskView();
            m_ctlTaskView.Visible = true;
            m_ctlTaskView.Align = false;
            m_ctlTaskView.InitializeTaskView(StringResource.Singleton.GetString("Cos_DefaultViewCheckbox"));
            m_ctlTaskView.IsHelpTopicDefaultView = m_blnIsHelpTopicDefaultView; // Initial den Wert auf den aktuellen Stand setzen.
            // The default-view checkbox only matters when permission management can be reached,
            // which needs an open connection.
            if (m_refRepoConnection.Connected)
            {
                m_ctlTaskView.ShowDefaultCheckBox();
            }
            else
            {
                m_ctlTaskView.HideDefaultCheckBox();
            }
            // Task clicks run the commands, and checkbox changes update
            // m_blnIsHelpTopicDefaultView.
            m_ctlTaskView.TaskClicked += new ctlTaskView.delegTaskClick(m_ctlTaskView_TaskClicked);
            m_ctlTaskView.DefaultViewCheckedChanged += new ctlTaskView.delegDefaultViewCheckedChanged(m_ctlTaskView_DefaultViewCheckedChanged);
            // Header and task captions insert the registration name through GetStringWithReplace.
            m_ctlTaskView.Header = StringResource.Singleton.GetStringWithReplace("Cos_Header", m_refCommonObjectStore.Name);
            m_ctlTaskView.Description = StringResource.Singleton.GetString("Cos_Description");
            AddTasks();
            m_ctlTaskView.Align = true;
        }

        /// <summary>
        /// Does nothing until a task view exists, that is, before the first show event.
        /// </summary>
        private void AddTasks()
        {
            if (m_ctlTaskView != null)
            {
                // State records which list was last built. For example, when connected with State
                // equal to STATE_CONNECTED the method returns at once. A view that still holds
                // STATE_DISCONNECTED after a connect is rebuilt.
                int taskState = m_ctlTaskView.State;
                // connection status unchanged ?
                if ((m_refRepoConnection.Connected && taskState == STATE_CONNECTED) || (!m_refRepoConnection.Connected && taskState == STATE_DISCONNECTED))
                {
                    return;
                }
                // The caller's Align setting is saved and turned off during the rebuild, then
                // restored. Controls are realigned only when it was on.
                bool align = m_ctlTaskView.Align;
                m_ctlTaskView.Align = false;
                m_ctlTaskView.Tasks.Clear();

                if (m_refRepoConnection.Connected)
                {
                    // Connected list: Disconnect, plus permission management when COS
                    // administration is shown. The state is recorded as connected.
                    m_ctlTaskView.Tasks.Add(new Task(StringResource.Singleton.GetStringWithReplace("Cos_Task_Disconnect", m_refCommonObjectStore.Name),
                        StringResource.Singleton.GetStringWithReplace("Cos_Task_Disconnect_Description"),
                        TaskTypes.ConnectDisconnect));
                    // The permission task follows the same setting that decides whether the view
                    // menu item is added.
                    if (SnapinEnvironment.Singleton.ShowCosAdministration)
                    {
                        m_ctlTaskView.Tasks.Add(new Task(StringResource.Singleton.GetStringWithReplace("Cos_Task_PermissionManagement", m_refCommonObjectStore.Name),
                            StringResource.Singleton.GetStringWithReplace("Cos_Task_PermissionManagement_Description"),
                            TaskTypes.ManagePermissions));
                    }
                    m_ctlTaskView.State = STATE_CONNECTED;
                }
                else
                {
                    // Disconnected list: only Connect, before the Properties task that both lists
                    // end with.
                    m_ctlTaskView.Tasks.Add(new Task(StringResource.Singleton.GetStringWithReplace("Cos_Task_Connect", m_refCommonObjectStore.Name),
                        StringResource.Singleton.GetStringWithReplace("Cos_Task_Connect_Description"),
                        TaskTypes.ConnectDisconnect));
                    m_ctlTaskView.State = STATE_DISCONNECTED;
                }
                // Properties is always the last task, whatever the connection state.
                m_ctlTaskView.Tasks.Add(new Task(StringResource.Singleton.GetStringWithReplace("Cos_Task_RegistrationProperties", m_refCommonObjectStore.Name),
                        StringResource.Singleton.GetStringWithReplace("Cos_Task_RegistrationProperties_Description"),
                        TaskTypes.Properties));
                m_ctlTaskView.Align = align;
                if (align)
                {
                    m_ctlTaskView.AlignControls();
                }
            }
        }
        #endregion

        #region Methods

        #region Connect/Disconnect
        /// <summary>
        /// Disconnect From Database
        /// </summary>
        public void Disconnect()
        {
            // Acts only while connected. After logout the stored credentials decide what stays in
            // memory. If credentials are saved with their password, both values stay. If they are
            // saved without the password, only the password is cleared. If nothing is saved, the
            // user name and password are both cleared.
            if (m_refRepoConnection.Connected)
            {
                //cursor
                try
                {
                    DWFormsUtilities.SetClientBusy();

                    m_refRepoConnection.LogOut();
                    AuthenticationCredentials credentials = m_refAuthenticationRegistryManager.GetAuthenticationCredentials(m_refCommonObjectStore);
                    if (credentials.IsSaved)
                    {
                        if (!credentials.SavePassword)
                        {
                            m_refRepoConnection.Password = string.Empty;
                        }
                    }
                    else
                    {
                        m_refRepoConnection.UserName = string.Empty;
                        m_refRepoConnection.Password = string.Empty;
                    }
                    // The host control is captured here if no show event has set it yet.
                    if (m_ctlTaskView2 == null)
                    {
                        m_ctlTaskView2 = m_nodRepository.UserControl as ctlTaskView2;
                    }
                    // If the permission view is showing, the method switches back to the help
                    // view, which also disables the view item now that the connection is closed.
                    if (m_ctlTaskView2 != null && m_ctlTaskView2.IsTaskView == false)
                    {
                        SetHelpView();
                    }
                }
                catch (Exception e)
                {
                    // A failed logout is logged and reported with the node name; the cursor is
                    // restored in finally either way.
                    SnapinEnvironment.Singleton.MessageStack.Add(e);
                    SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_RepositoryDisconnect, m_nodRepository.DisplayName);
                }
                finally
                {
                    DWFormsUtilities.SetClientReady();
                }
            }
        }

        private void SaveAuthenticationInfo()
        {
            // Persists the connection's SSO provider, user name and password only when
            // SavePassword is set. It passes true as the save-password flag.
            if (m_refRepoConnection.SavePassword)
            {
                try
                {
                    m_refAuthenticationRegistryManager.TrySave(m_refRepoConnection.SsoProviderID, m_refRepoConnection.UserName, m_refRepoConnection.Password, true, m_refRepoConnection.CommonObjectStore);
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Connect to Database
        /// </summary>
        /// <returns>true if connection ist Ok, else false</returns>
        public bool Connect()
        {
            // Runs a login loop. Each pass clears blnTry first, so the loop ends unless a handler
            // asks for another attempt. The busy cursor is set on each pass and the finally block
            // restores it, also when a catch breaks out. The method returns the connection's
            // Connected flag.
            bool showLogInDlg = true;

            bool blnTry = true;
            bool blnLoginFirstTime = true;
            // IsOutOfDate is read after a failed login. IsOutOfDateAndBadLogin marks a failed
            // login against an out-of-date database while the login box is shown, and it is
            // cleared before returning.
            m_refRepoConnection.CommonObjectStore.Database.IsOutOfDate = false;
            string strSafedPassword = string.Empty;
            bool blnPasswordWasSafed = false;
            // Becomes true once the SSO validator returns a password that differs from the current
            // one. It then stays true for later passes of the loop.
            bool blIsOurHuman = false;
            m_refRepoConnection.CommonObjectStore.Database.IsOutOfDateAndBadLogin = false;

            AuthenticationRegistryManager authenticationRegistryManager = new AuthenticationRegistryManager();
            // Stored credentials seed the connection before the first attempt.
            AuthenticationCredentials credentials = authenticationRegistryManager.GetAuthenticationCredentials(m_refRepoConnection.CommonObjectStore);
            m_refRepoConnection.UserName = credentials.UserName;
            m_refRepoConnection.Password = credentials.Password;
            m_refRepoConnection.SsoProviderID = credentials.SsoProviderType;
            m_refRepoConnection.SavePassword = credentials.SavePassword;
            while (blnTry)
            {
                blnTry = false;

                try
                {
                    //cursor
                    DWFormsUtilities.SetClientBusy();
                    // Only on the first pass. After a retry from the login box, the password typed
                    // there is kept instead of being replaced by null.
                    if (blnLoginFirstTime && !credentials.SavePassword) // if password is not safed, try to get it from sso
                    {
                        m_refRepoConnection.Password = null;
                    }
                    m_refRepoConnection.Login();

                    // Set only when Login returns without throwing.
                    m_refCommonObjectStoresNode.ManualConnected = true;
                }

                catch (AlnoLix.ServerLibrary.SSOSecurityValidatorException exVS)
                {
                    // Reloads the stored credentials but overlays them with the user name and
                    // password the connection just used. LoginValidator then resolves a password
                    // through SSO authentication for this registration.
                    authenticationRegistryManager = new AuthenticationRegistryManager();
                    credentials = authenticationRegistryManager.GetAuthenticationCredentials(m_refRepoConnection.CommonObjectStore);
                    credentials.UserName = m_refRepoConnection.UserName;
                    credentials.Password = m_refRepoConnection.Password;

                    using (AlnoLix.SSO.SSOAuthentication ssoAuthentication = new AlnoLix.SSO.SSOAuthentication(
                                                                                                               m_refRepoConnection.CommonObjectStore, false))
                    {

                        LoginValidator.Validate(exVS, credentials, ssoAuthentication, out strSafedPassword, out blnPasswordWasSafed, false);
                        // A new password leads to another pass, with the password stored on the
                        // connection, marked for saving and persisted at once. An unchanged
                        // password means no new credentials were obtained.
                        if (strSafedPassword != m_refRepoConnection.Password)
                        {
                            m_refRepoConnection.Password = strSafedPassword;
                            m_refRepoConnection.SavePassword = true;
                            blIsOurHuman = true;
                            blnTry = true;
                            SaveAuthenticationInfo();
                        }
                    }
                    // If no new password has been obtained on this pass or an earlier one, the
                    // node is reselected and the loop ends without a connection.
                    if (!blIsOurHuman)//The user has clicked abort in ssologinbox ?
                    {
                        m_nodRepository.Snapin.SelectScopeNode(m_nodRepository); // trying to select (refresh) currentscopenode or update changes on nodes
                        break;
                    }
                }

                catch (Tools.DWCoreMissingSsoLinkRepositoryException exLink)
                {
                    // A registration without an SSO link cannot be fixed by a new login, so the
                    // error is shown and the loop stops.
                    SnapinEnvironment.Singleton.MessageStack.Add(exLink);
                    SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_RepositoryConnectSsoLink.RTranslate(), m_nodRepository.DisplayName);
                    break;
                }

                catch (Tools.DWCoreMissingRepositoryException exDatabase)
                {
                    // A missing repository database also stops the loop after an error message.
                    SnapinEnvironment.Singleton.MessageStack.Add(exDatabase);
                    SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_RepositoryConnect.RTranslate(), m_nodRepository.DisplayName);
                    break;
                }

                catch (Tools.DWCoreDatabaseException)
                {
                    // A database error ends the loop without a message, since blnTry was already
                    // cleared at the start of the pass.
                    blnTry = false;
                }

                catch (Exception exc)
                {

                    // Any other failure: an out-of-date database is flagged before the login box
                    // opens, and RetryConnect returns true when the user aborts or the box cannot
                    // be shown.
                    if (m_refRepoConnection.CommonObjectStore.Database.IsOutOfDate)
                    {
                        m_refRepoConnection.CommonObjectStore.Database.IsOutOfDateAndBadLogin = true;
                    }


                    // loginbox with login error detail information
                    if (RetryConnect(blnTry, blnLoginFirstTime, exc))
                    {
                        //Abort
                        break;
                    }
                    // Reached only when the login box was confirmed. The loop retries with the new
                    // credentials and marks later passes as not the first, so the typed password
                    // is no longer replaced by null.
                    blnTry = true;
                    m_refRepoConnection.CommonObjectStore.Database.IsOutOfDateAndBadLogin = true;
                    blnLoginFirstTime = false;
                }

                finally
                {
                    //cursor
                    DWFormsUtilities.SetClientReady();
                }
            }

            // Host and database name and the credentials are stored only after a successful
            // connection.
            if (m_refRepoConnection.Connected)
            {
                SetHostAndDatabaseName();
                SaveAuthenticationInfo();
            }
            // The bad-login flag is cleared on every exit path of the loop, whether the connection
            // succeeded or not.
            m_refRepoConnection.CommonObjectStore.Database.IsOutOfDateAndBadLogin = false;
            return m_refRepoConnection.Connected;
        }

        /// <summary>
        /// Asks the server library's database administration for the host and instance behind the
        /// connection string. DeleteDatabase compares these values between sibling nodes to find
        /// connections to the same database.
        /// </summary>
        private void SetHostAndDatabaseName()
        {
            IDatabaseAdministration dbAdministration = ServerLibrary.Administration.DatabaseAdministration(
                                                                                                m_refRepoConnection.ConnectionString, 
                                                                                                m_refRepoConnection.DatabaseProviderType, 
                                                                                                SnapinEnvironment.Singleton.SnapinSubCulture);
            m_strHostName = dbAdministration.HostName;
            m_strDatabaseName = dbAdministration.InstanceName;
        }

        /// <summary>
        /// Shows the login box with the exception that caused the failure and returns true when
        /// connecting should stop: on Cancel, or when providers or the dialog fail. On OK it copies
        /// the chosen provider, user name, password and save flag into the connection and returns
        /// false, so Connect retries.
        /// </summary>
        private bool RetryConnect(bool loginagain, bool loginfirsttime, Exception ex)
        {
            bool abort = false;
            try
            {
                COSLoginControlProviders cosLoginControlProviders = null;
                try
                {
                    // Providers are optional; when the SSO provider is outdated, the box receives
                    // null providers.
                    cosLoginControlProviders = m_refRepoConnection.GetCosLoginControlProviders();
                }
                catch (Tools.DWCoreOutdatedSsoProviderException)
                {
                    // SSO-Provider veraltet -> ignorieren
                }

                IRepositoryRegistration repositoryRegistration = m_refRepoConnection.CommonObjectStore;

                // The box is keyed by the application's registry name and the registration's
                // unique name, and it receives the failure for display.
                CosLoginBox loginbox = new CosLoginBox(SnapinEnvironment.Singleton.RegistryAppName, repositoryRegistration.UniqueName,
                    cosLoginControlProviders, ex);

                if (DialogResult.OK == loginbox.ShowDialog())
                {
                    AuthenticationCredentials credentials = loginbox.GetCurrentCredentials();
                    m_refRepoConnection.SsoProviderID = credentials.SsoProviderType;
                    m_refRepoConnection.UserName = credentials.UserName;
                    m_refRepoConnection.Password = credentials.Password;
                    m_refRepoConnection.SavePassword = credentials.SavePassword;
                    loginagain = true;
                }
                else
                {
                    abort = true;
                    // Cancel reselects the node so the console reflects the still-disconnected
                    // state.
                    m_nodRepository.Snapin.SelectScopeNode(m_nodRepository); // trying to select (refresh) currentscopenode or update changes on nodes
                }
            }
            catch (Tools.DWCoreNotSupportedDatabaseVersionException e)
            {
                // An unsupported database version gets its own message and stops connecting; any
                // other failure here gets the general connect error.
                SnapinEnvironment.Singleton.MessageStack.Add(e);
                SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_RepositoryNotSupportedDatabase, m_nodRepository.DisplayName);
                abort = true;
            }
            catch (Exception e)
            {
                SnapinEnvironment.Singleton.MessageStack.Add(e);
                SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_RepositoryConnect.RTranslate(), m_nodRepository.DisplayName);
                abort = true;
            }
            return abort;
        }

        /// <summary>
        /// Update Nodestructure and Properties
        /// </summary>
        public void UpdateTreeView()
        {
            // Runs the three refreshes in the fixed order menus, child nodes, task list, under a
            // busy cursor. Any failure is logged and reported as a console start error.
            try
            {
                //cursor
                DWFormsUtilities.SetClientBusy();

                UpdateMenuCaptions();
                UpdateChildNodes();
                AddTasks();
            }
            catch (Exception e)
            {
                SnapinEnvironment.Singleton.MessageStack.Add(e);
                SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_ConsoleStart);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }
        #endregion


        /// <summary>
        /// Change Connection State
        /// </summary>
        [GuiCommand]
        public void ConnectDisconnect()
        {
            // Toggles the connection and then refreshes. On a connected node, two calls in a row
            // disconnect and reconnect; ImportCommonObjectStore, UpdateDatabase and
            // ResetSsoDataLink do this to reload from the database.
            if (m_refRepoConnection.Connected)
            {
                Disconnect();
            }
            else
            {
                Connect();
            }
            UpdateTreeView();
        }
        /// <summary>
        /// Edit Repository
        /// </summary>
        [GuiCommand]
        public void EditRepository()
        {
            // Opens the registration form in edit mode on the same connection; menus, children and
            // tasks are refreshed only when the form returns OK.
            try
            {
                DWFormsUtilities.SetClientBusy();
                frmCosRegistration frmConnData = new frmCosRegistration(FormMode.Edit, m_refRepoConnection);
                if (frmConnData.ShowDialog() == DialogResult.OK)
                {
                    UpdateMenuCaptions();
                    UpdateChildNodes();
                    AddTasks();
                }
            }
            catch (Exception e)
            {
                SnapinEnvironment.Singleton.MessageStack.Add(e);
                SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_RepositoryProperties);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// Opens the copy form, passing this node itself; failures are logged and reported.
        /// </summary>
        [GuiCommand]
        protected void CopyCommonObjectStore()
        {
            try
            {
                DWFormsUtilities.SetClientBusy();
                frmCopy frmRepoCopy = new frmCopy(this);
                frmRepoCopy.ShowDialog();
            }
            catch (Exception e)
            {
                SnapinEnvironment.Singleton.MessageStack.Add(e);
                SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_CopyRepository);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// Opens the export form for the core replication area. This method has no catch, so an
        /// exception from the form propagates to the menu handler after the cursor is reset.
        /// </summary>
        [GuiCommand]
        protected void ExportCommonObjectStore()
        {
            try
            {
                DWFormsUtilities.SetClientBusy();
                frmExport exportDualTreeLoader = new frmExport(Replication.ReplicationArea.ReplicateDWCore, m_refCommonObjectStore.Name, m_refRepoConnection);
                exportDualTreeLoader.ShowDialog();
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// If the import dialog is cancelled or throws, the method returns before reconnecting. The
        /// finally block still resets the cursor before the return takes effect.
        /// </summary>
        [GuiCommand]
        protected void ImportCommonObjectStore()
        {
            frmImport importDualTreeLoader;
            try
            {
                DWFormsUtilities.SetClientBusy();
                importDualTreeLoader = new frmImport(Replication.ReplicationArea.ReplicateDWCore, m_refCommonObjectStore.Name, m_refRepoConnection);
                if (importDualTreeLoader.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
            }
            catch (Exception e)
            {
                SnapinEnvironment.Singleton.MessageStack.Add(e);
                SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_ImportRepository);
                return;
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
            //dis- and reconnect so the TreeRoots in memory get recreated by database
            ConnectDisconnect();
            ConnectDisconnect();
            //Check, if all permissions are up-to-date
            SSO sso = new SSO(m_refRepoConnection);
            try
            {
                DWFormsUtilities.SetClientBusy();
                // Runs on a new SSO object built over the reconnected connection, under its own
                // busy cursor.
                sso.EnsureSsoProvidersDbConsistency();
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }

        }

        /// <summary>
        /// Opens the database info form for this registration; failures are logged and reported.
        /// </summary>
        [GuiCommand]
        protected void ViewDatabaseInfo()
        {
            try
            {
                DWFormsUtilities.SetClientBusy();
                frmDatabaseInfo frmDatabaseInfo = new frmDatabaseInfo(m_refCommonObjectStore.Name, m_refRepoConnection);
                frmDatabaseInfo.ShowDialog();
            }
            catch (Exception e)
            {
                SnapinEnvironment.Singleton.MessageStack.Add(e);
                SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_RepositoryDatabaseProperties);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }


        /// <summary>
        /// RemoveRepository
        /// </summary>
        [GuiCommand]
        protected void DeleteRepository()
        {
            // Removes only the registration, not the database. After a Yes it disconnects, removes
            // stored credentials, suppressed messages and the persisted list state for this name,
            // then removes the registration entry, saves the configuration and finally removes the
            // node.
            try
            {
                if (SnapinEnvironment.Singleton.Messages.Question(Strings_Snapin.Question_DeleteRepository, m_refCommonObjectStore.Name) == QuestionResult.Yes)
                {
                    Disconnect();
                    AuthenticationRegistryManager authenticationRegistryManager = new AuthenticationRegistryManager();
                    authenticationRegistryManager.DeleteInfo(m_refCommonObjectStore);
                    CommonBoxWithSuppressMessage.DeleteAllMessages(m_refCommonObjectStore.Name);
                    // The state key is built from the registration name: a registration named Main
                    // gives repositoryMainlvwconnections.
                    PersistControlState.RemoveControlState("repository" + m_refCommonObjectStore.Name + "lvwconnections");
                    IRepositoryConfiguration repositoryConfiguration = m_refCommonObjectStore.Parent;
                    // The registration is removed by name from its parent configuration, and the
                    // change is saved before the node disappears.
                    repositoryConfiguration.Registrations.Remove(m_refCommonObjectStore.Name);
                    repositoryConfiguration.Save();
                    m_nodRepository.Remove(false);
                }
            }
            catch (Exception e)
            {
                SnapinEnvironment.Singleton.MessageStack.Add(e);
                SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_DeleteRegistration);
            }
        }

        /// <summary>
        /// Exports Registration to a file
        /// </summary>
        [GuiCommand]
        private void ExportRegistration()
        {
            try
            {
                // The dialog starts in the local application data folder and proposes the
                // registration name as the file name; Cancel returns without writing.
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.Title = StringResource.Singleton.GetString("ExportRegistration_Title");
                dialog.Filter = StringResource.Singleton.GetString("ExportRegistration_Filter");
                dialog.FileName = m_refCommonObjectStore.Name;
                dialog.AddExtension = true;
                dialog.CheckPathExists = true;
                dialog.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                // Writes the string returned by the registration's Export method to the chosen
                // file.
                System.IO.StreamWriter writer = new System.IO.StreamWriter(dialog.FileName);
                writer.Write(m_refCommonObjectStore.Export());
                writer.Close();
            }
            catch (Exception e)
            {
                SnapinEnvironment.Singleton.MessageStack.Add(e);
                SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_ExportRegistration);
            }
        }

        /// <summary>
        /// Update Database to a new version
        /// </summary>
        [GuiCommand]
        protected void UpdateDatabase()
        {
            try
            {
                // The old version strings on the registration's database are cleared before the
                // update form opens. After OK, the connection is closed and opened again.
                m_refCommonObjectStore.Database.OldDBShemaVersion = string.Empty;
                m_refCommonObjectStore.Database.OldDBVersion = string.Empty;
                frmUpdateDatabase frmUpdateDatabase = new frmUpdateDatabase(m_refCommonObjectStore, SnapinEnvironment.Singleton.ProductName, null, null, m_refRepoConnection.TreeRoot);
                if (frmUpdateDatabase.ShowDialog() == DialogResult.OK)
                {
                    ConnectDisconnect();
                    ConnectDisconnect();
                }
            }
            catch (Exception)
            {
                // nothing to do here. 
            }
        }

        /// <summary>
        /// Delete Database
        /// </summary>
        [GuiCommand]
        protected void DeleteDatabase()
        {
            //confirm delete database
            if (SnapinEnvironment.Singleton.Messages.Question(Strings_Snapin.Question_DeleteRepositoryDatabase.RTranslate(), m_nodRepository.DisplayName) != QuestionResult.Yes)
            {
                // Nothing happens unless the user confirms with Yes.
                return;
            }

            // The connection is closed before deleting. If logout fails, the node is refreshed and
            // nothing is deleted.
            try
            {
                DWFormsUtilities.SetClientBusy();

                try
                {
                    m_refRepoConnection.LogOut();
                    UpdateMenuCaptions();
                    UpdateChildNodes();
                }
                catch (Exception exc)
                {
                    SnapinEnvironment.Singleton.MessageStack.Add(exc);
                    SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_RepositoryDisconnect, m_nodRepository.DisplayName);
                    UpdateMenuCaptions();
                    UpdateChildNodes();
                    return;
                }

                try
                {
                    // The wait cursor is set on the snap-in, and both the catch and the finally
                    // block reset it.
                    MMCNode.Snapin.Cursor = Cursors.WaitCursor;

                    // Deletes the database, removes the node, then clears stored credentials,
                    // suppressed messages and the registration entry, saves the configuration and
                    // shows a confirmation.
                    m_refRepoConnection.DeleteDatabase();
                    m_nodRepository.Remove(false);
                    AuthenticationRegistryManager authenticationRegistryManager = new AuthenticationRegistryManager();
                    authenticationRegistryManager.DeleteInfo(m_refCommonObjectStore);
                    CommonBoxWithSuppressMessage.DeleteAllMessages(m_refCommonObjectStore.Name);
                    IRepositoryConfiguration repositoryConfiguration = m_refCommonObjectStore.Parent;
                    repositoryConfiguration.Registrations.Remove(m_refCommonObjectStore.Name);
                    repositoryConfiguration.Save();
                    SnapinEnvironment.Singleton.Messages.Information(Strings_Snapin.Info_DeleteRepositoryDatabase, m_nodRepository.DisplayName);
                    RepositoryNode rn;
                    // Other registrations that point to the same host and database are logged out,
                    // because the database they use was just deleted. Every connected sibling has
                    // its menus and children refreshed. Matching uses HostName and DatabaseName,
                    // which are set only for nodes that have connected.
                    foreach (Ironring.Management.MMC.BaseNode b in m_nodRepository.ParentNode.Children)
                    {
                        rn = b.Tag as RepositoryNode;
                        if (rn.RepositoryConnectionManager.Connected)
                        {
                            if (rn.HostName == HostName
                                && rn.DatabaseName == DatabaseName)
                            {
                                rn.m_refRepoConnection.LogOut();
                            }
                            rn.UpdateMenuCaptions();
                            rn.UpdateChildNodes();
                        }
                    }
                }
                catch (Exception exc)
                {
                    MMCNode.Snapin.Cursor = Cursors.Default;
                    SnapinEnvironment.Singleton.MessageStack.Add(exc);
                    SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_DeleteRepositoryDatabase, m_nodRepository.DisplayName);
                }
            }
            finally
            {
                MMCNode.Snapin.Cursor = Cursors.Default;
                DWFormsUtilities.SetClientReady();
            }
        }

        [GuiCommand]
        private void ExtendedProperty()
        {
            // Sets the busy cursor before the extended property form is built, and the finally
            // block resets it.
            DWFormsUtilities.SetClientBusy();
            frmObjectExtendedProperty frm = new frmObjectExtendedProperty(m_refRepoConnection);
            try
            {
                frm.ShowDialog();
            }
            catch (Exception) { }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        [GuiCommand]
        private void ManageAuthorizationObjects()
        {
            DWFormsUtilities.SetClientBusy();
            frmObjectExtendedProperty frm = new frmObjectExtendedProperty(m_refRepoConnection);
            try
            {
                frm.ShowDialog();
            }
            catch (Exception) { }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// Open permissionmanagement as taskview (not some pages...)
        /// </summary>
        [GuiCommand]
        private void ManagePermissions()
        {
        }

        /// <summary>
        /// Open StateManager
        /// </summary>
        [GuiCommand]
        private void ManageObjectStates()
        {
            // Opens the forced check-in form with the string resources and this connection;
            // failures are logged and reported.
            frmForceCheckin frmObjectTree = null;
            try
            {
                DWFormsUtilities.SetClientBusy();
                frmObjectTree = new frmForceCheckin(StringResource.Singleton, this.m_refRepoConnection);
                frmObjectTree.ShowDialog();
            }
            catch (Exception e)
            {
                SnapinEnvironment.Singleton.MessageStack.Add(e);
                SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_PendingOperations);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// Reorganisation of the Parent/Child ralation for the Object and Entity-Management
        /// </summary>
        [GuiCommand]
        private void RegorganizeParentChild()
        {
            try
            {
                DWFormsUtilities.SetClientBusy();

                // The cast throws if FlatRoot does not implement IDWCoreAdministration; that
                // exception is reported like any other failure of the reorganisation.
                IDWCoreAdministration dwCoreAdministration = (IDWCoreAdministration)m_refRepoConnection.FlatRoot;//avoid replication tree loading
                dwCoreAdministration.ChildNumberRangeReorganisation();
                // A success message appears only after the reorganisation returns.
                SnapinEnvironment.Singleton.Messages.Information(Strings_Snapin.Info_ChildObjectsSorted);
            }
            catch (Exception e)
            {
                SnapinEnvironment.Singleton.MessageStack.Add(e);
                SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_SortChildObjects);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        [GuiCommand]
        private void ManageDatabaseInterfaces()
        {
            try
            {
                // Opens the database interfaces form on this connection without a busy cursor.
                frmManageDatabaseInterfaces frmManageDatabaseInterfaces = new frmManageDatabaseInterfaces(m_refRepoConnection);
                frmManageDatabaseInterfaces.ShowDialog();
            }
            catch (Exception)
            {
            }
        }

        [GuiCommand]
        private void ManageHistory()
        {
            try
            {
                // Opens the history form on this connection without a busy cursor.
                frmManageHistory frmManageHistory = new frmManageHistory(m_refRepoConnection);
                frmManageHistory.ShowDialog();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// After the reset form returns OK, this method refreshes the node, enables local SSO on
        /// the TreeRoot and connects if needed. When connected, it switches SSO to combined mode,
        /// reconnects and transfers authentication objects to authorization. Local SSO is switched
        /// off again on both the normal path and the exception path.
        /// </summary>
        [GuiCommand]
        private void ResetSsoDataLink()
        {
            try
            {
                DWFormsUtilities.SetClientBusy();
                frmResetSsoDataLink frmResetSsoDataLink = new frmResetSsoDataLink(m_refRepoConnection, m_refCommonObjectStore);
                if (frmResetSsoDataLink.ShowDialog() == DialogResult.OK)
                {
                    UpdateMenuCaptions();
                    UpdateChildNodes();

                    SetUseLocalSso(true);
                    // The menu item is enabled only while disconnected, so this call normally
                    // opens the connection.
                    if (!RepositoryConnectionManager.Connected)
                    {
                        ConnectDisconnect();
                    }
                    if (RepositoryConnectionManager.Connected)
                    {
                        SSO sso = new SSO(m_refRepoConnection);
                        sso.SetCombined();
                        // Reconnects after SetCombined, so the transfer runs on the TreeRoot of
                        // the new connection.
                        ConnectDisconnect();
                        ConnectDisconnect();
                        m_refRepoConnection.TreeRoot.SsoManagement.TransferAuthenticationObjectsToAuthorization();
                    }
                    else
                    {
                        // Reached when connecting failed or was cancelled.
                        SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_ResetSsoDataLink_NoPermission);
                    }
                    SetUseLocalSso(false);
                }
            }
            catch (Exception e)
            {
                SetUseLocalSso(false);
                SnapinEnvironment.Singleton.MessageStack.Add(e);
                SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_ResetSsoDataLink);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        [GuiCommand]
        private void AdvancedCleaning()
        {
            try
            {

                DWFormsUtilities.SetClientBusy();

                frmAdvancedCleaning frmAdvancedCleaning = new frmAdvancedCleaning(m_refRepoConnection.TreeRoot);
                frmAdvancedCleaning.ShowDialog();
            }
            catch (Exception e)
            {
                SnapinEnvironment.Singleton.MessageStack.Add(e);
                SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_AdvancedCleaning);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// Sets the non-public instance bool property UseLocalSSO on the connection's TreeRoot
        /// through reflection. The lookup asks for return type bool and no index parameters.
        /// Nothing happens when the runtime type has no such property.
        /// </summary>
        private void SetUseLocalSso(bool useLocalSso)
        {
            Type[] types = new Type[] { };
            PropertyInfo pi = m_refRepoConnection.TreeRoot.GetType().GetProperty("UseLocalSSO",
                       BindingFlags.Instance | BindingFlags.NonPublic, null, typeof(bool), types, null);
            if (pi != null)
            {
                // GetSetMethod(true) also returns a non-public setter.
                MethodInfo setter = pi.GetSetMethod(true);
                setter.Invoke(m_refRepoConnection.TreeRoot, new object[] { useLocalSso });
            }
        }

        [GuiCommand]
        private void CosProperties()
        {
            // Opens the COS properties form; failures are reported with the repository properties
            // error.
            DWFormsUtilities.SetClientBusy();
            try
            {
                frmCosProperties frmCosProperties = new frmCosProperties(m_refRepoConnection);
                frmCosProperties.ShowDialog();
            }
            catch (Exception e)
            {
                SnapinEnvironment.Singleton.MessageStack.Add(e);
                SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_RepositoryProperties);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// Exposes the connection; DeleteDatabase and ResetSsoDataLink read Connected through it,
        /// including on sibling nodes.
        /// </summary>
        public RepositoryConnection RepositoryConnectionManager
        {
            get
            {
                return m_refRepoConnection;
            }
        }

        /// <summary>
        /// The registration backing this node.
        /// </summary>
        public IRepositoryRegistration CommonObjectStoreConfig
        {
            get
            {
                return m_refCommonObjectStore;
            }
        }

        /// <summary>
        /// The MMC node, returned as BaseNode; DeleteDatabase uses it to reach the snap-in cursor.
        /// </summary>
        public Ironring.Management.MMC.BaseNode MMCNode
        {
            get
            {
                return m_nodRepository;
            }
        }

        /// <summary>
        /// Empty until a successful connection, and unchanged by Disconnect.
        /// </summary>
        public string HostName
        {
            get
            {
                return m_strHostName;
            }
        }

        /// <summary>
        /// Instance name from SetHostAndDatabaseName; compared with HostName in DeleteDatabase.
        /// </summary>
        public string DatabaseName
        {
            get
            {
                return m_strDatabaseName;
            }
        }

        #endregion

        #region Menu Handler
        #region View
        /// <summary>
        /// Toggles between the two views of the hosted control. m_ctlTaskView2 is set by
        /// OnShowEventHandler, and the item stays disabled until one of the view setters has run.
        /// </summary>
        private void ViewStyleHandler(object sender, Ironring.Management.MMC.BaseNode args)
        {
            if (m_ctlTaskView2.IsTaskView)
            {
                SetPermissionManagementView();
            }
            else
            {
                SetHelpView();
            }
        }
        #endregion
        #region PermissionManagement
        /// <summary>
        /// Stops any loading in the permission control when the node loses selection. Exceptions
        /// from StopLoad are caught and discarded.
        /// </summary>
        private void nodRepo_OnDeselectScopeEvent(object sender, Ironring.Management.MMC.NodeEventArgs e)
        {
            try
            {
                if (m_ctlPermissionManagement != null)//verhindert, dass aus dem Rechteview entfernte Figuren zurück in die permissionManagement-DB synchronisiert werden
                {
                    m_ctlPermissionManagement.StopLoad();
                }
            }
            catch { }
        }
        #endregion
        #region TaskView
        /// <summary>
        /// Each show rebuilds both hosted controls, so any state inside them lasts only until the
        /// next show. The default-view choice carries across because it lives in this class.
        /// </summary>
        private void OnShowEventHandler(object sender, Ironring.Management.MMC.NodeEventArgs args)
        {
            // False only while UpdateChildNodes inserts children.
            if (!m_blnEnableOnShowEvent)
            {
                return;
            }

            #region create controls
            // The host control comes from the node. The method stops here when it is not a
            // ctlTaskView2, and then the task view is not rebuilt.
            m_ctlTaskView2 = m_nodRepository.UserControl as ctlTaskView2;
            if (m_ctlTaskView2 == null)
            {
                return;
            }
            CreateTaskViewControl();
            CreatePermissionManagementControl();
            #endregion
            // Both controls must be created before they are handed to the host.
            m_ctlTaskView2.InitializeControl(m_ctlTaskView, m_ctlPermissionManagement);
            // When disconnected the help view is forced, whatever the default-view setting.
            if (m_refRepoConnection.Connected)
            {
                if (m_blnIsHelpTopicDefaultView)
                {
                    SetHelpView();
                }
                else
                {
                    SetPermissionManagementView();
                }
            }
            else
            {
                SetHelpView();
            }

        }

        private void m_ctlTaskView_TaskClicked(object sender, ctlTaskView.TaskClickEventArgs e)
        {
            // The tag is the TaskTypes value set in AddTasks; ManagePermissions opens the
            // permission view in place.
            switch ((TaskTypes)e.Task.Tag)
            {
                case TaskTypes.Properties:
                    EditRepository();
                    break;
                case TaskTypes.ConnectDisconnect:
                    ConnectDisconnect();
                    break;
                case TaskTypes.ManagePermissions:
                    SetPermissionManagementView();
                    break;
            }
        }

        private void m_ctlTaskView_DefaultViewCheckedChanged(object sender, ctlTaskView.ViewCheckedChangedEventArgs e)
        {
            // Takes effect at the next show event and whenever a new task view is created.
            m_blnIsHelpTopicDefaultView = e.Changed;
        }
        #endregion

        #region MenuHandler
        /// <summary>
        /// Menu callbacks forward to the command methods; the sender and node arguments are not
        /// used.
        /// </summary>
        protected void EditRepositoryHandler(object sender, Ironring.Management.MMC.BaseNode arg)
        {
            EditRepository();
        }

        protected void ExportHandler(object sender, Ironring.Management.MMC.BaseNode arg)
        {
            ExportCommonObjectStore();
        }

        protected void ImportHandler(object sender, Ironring.Management.MMC.BaseNode arg)
        {
            ImportCommonObjectStore();
        }

        protected void CopyCommonObjectStoreHandler(object sender, Ironring.Management.MMC.BaseNode arg)
        {
            CopyCommonObjectStore();
        }

        protected void ViewDatabaseInfoHandler(object sender, Ironring.Management.MMC.BaseNode arg)
        {
            ViewDatabaseInfo();
        }

        protected void UpdateDatabaseHandler(object sender, Ironring.Management.MMC.BaseNode arg)
        {
            UpdateDatabase();
        }

        protected void DeleteDatabaseHandler(object sender, Ironring.Management.MMC.BaseNode arg)
        {
            DeleteDatabase();
        }

        protected void ObjectExtendedPropertyHandler(object sender, Ironring.Management.MMC.BaseNode arg)
        {
            ExtendedProperty();
        }

        protected void AuthObjManagerHandler(object sender, Ironring.Management.MMC.BaseNode arg)
        {
            ManageAuthorizationObjects();
        }

        protected void RemoveRepositoryHandler(object sender, Ironring.Management.MMC.BaseNode arg)
        {
            DeleteRepository();
        }

        protected void ExportRegistrationHandler(object sender, Ironring.Management.MMC.BaseNode arg)
        {
            ExportRegistration();
        }

        protected void TestHandler(object sender, Ironring.Management.MMC.BaseNode arg)
        {
        }

        protected void ManagePermissionsHandler(object sender, Ironring.Management.MMC.BaseNode arg)
        {
            ManagePermissions();
        }

        protected void ManageObjectStateHandler(object sender, Ironring.Management.MMC.BaseNode arg)
        {
            ManageObjectStates();
        }

        protected void RegorganizeParentChildHandler(object sender, Ironring.Management.MMC.BaseNode arg)
        {
            RegorganizeParentChild();
        }

        /// <summary>
        /// Used by the top Connect/Disconnect item; the task link reaches the same method through
        /// m_ctlTaskView_TaskClicked.
        /// </summary>
        protected void ConnectDisconnectHandler(object sender, Ironring.Management.MMC.BaseNode arg)
        {
            ConnectDisconnect();
        }
        
        protected void ResetSsoDataLinkHandler(object sender, Ironring.Management.MMC.BaseNode arg)
        {
            ResetSsoDataLink();
        }

        protected void AdvancedCleaningHandler(object sender, Ironring.Management.MMC.BaseNode arg)
        {
            AdvancedCleaning();
        }

        protected void ManageDatabaseInterfacesHandler(object sender, Ironring.Management.MMC.BaseNode arg)
        {
            ManageDatabaseInterfaces();
        }

        protected void ManageHistoryHandler(object sender, Ironring.Management.MMC.BaseNode arg)
        {
            ManageHistory();
        }

        protected void CosPropertiesMenuHandlerHandler(object sender, Ironring.Management.MMC.BaseNode arg)
        {
            CosProperties();
        }
        #endregion

        #endregion
        #region Onhelp
        /// <summary>
        /// Context help for the node always opens the permissions tab topic.
        /// </summary>
        private void nodRepo_OnContextHelpEvent(object sender, Ironring.Management.MMC.NodeEventArgs args)
        {
            QuateTo.Controls.HelpProvider.Singleton.ShowHelp(QuateTo.Controls.HelpTopics.SnapinRepositoriesPermissionnsTab);
        }

        /// <summary>
        /// Maps the permission control's active tab to a help topic; any other tab value shows no
        /// help.
        /// </summary>
        private void ctlPermissionManagement_OnButtonHelp(object sender, ctlPermissionManagement.PermissionEventArgs e)
        {
            switch (e.PermissionControlTab)
            {
                case ctlPermissionManagement.PermissionControlTab.RoleRight:
                    QuateTo.Controls.HelpProvider.Singleton.ShowHelp(QuateTo.Controls.HelpTopics.SnapinPermissionsTabOperationTab);
                    break;
                case ctlPermissionManagement.PermissionControlTab.RoleTargetComponent:
                    QuateTo.Controls.HelpProvider.Singleton.ShowHelp(QuateTo.Controls.HelpTopics.SnapinPermissionsTabRoleBasedAssignmentsTab);
                    break;
                case ctlPermissionManagement.PermissionControlTab.UserGroup:
                    QuateTo.Controls.HelpProvider.Singleton.ShowHelp(QuateTo.Controls.HelpTopics.SnapinPermissionsTabUserGroupTab);
                    break;
            }
        }
        #endregion
    }
}
