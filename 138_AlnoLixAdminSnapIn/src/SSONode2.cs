/*
 * Builds the single sign-on scope node under a repository node and runs every action offered on
 * it. Init stores the repository node, builds the form node with its menus and event handlers, and
 * adds it as a child, so Init must run before any other member is used. Each menu command opens a
 * modal dialog between SetClientBusy and SetClientReady, and most of them send failures to the
 * message stack and an error message. Showing the node loads the ctlSso page and keeps it in
 * m_refSsoControl, and deselecting stops that load and saves from the same control. Whether most
 * menu items are enabled depends on IsSsoAdministrator, which is read once when the node is
 * created.
 */
using System;
using System.Drawing;
using Ironring.Management.MMC;
using QuateTo.Controls;
using AlnoLix.Admin.SnapIn.Constants;
using AlnoLix.Admin.SnapIn.Forms;
using AlnoLix.Controls;
using AlnoLix.Resource;
using AlnoLix.Tools;

namespace AlnoLix.Admin.SnapIn
{
    /// <summary>
    /// Wraps one MMC form node for single sign-on. It is created empty and becomes usable only
    /// after Init.
    /// </summary>
    public class SSONode2
    {
        /// <summary>
        /// This field is set only by Init, through CreateSSONode, and stays null until then, so
        /// MMCBaseNode returns null before Init.
        /// </summary>
        private Ironring.Management.MMC.FormNode m_nodFormNode;
        private RepositoryNode m_refRepositoryNode;

        /// <summary>
        /// The menu items are kept in fields so that ApplyPermissions can toggle them after they
        /// are created. The Properties item is never disabled.
        /// </summary>
        private MenuItem m_mnuProperties = null;
        private MenuItem m_mnuProviders = null;
        private MenuItem m_mnuDWSecurity = null;
        private MenuItem m_mnuExport = null;
        private MenuItem m_mnuImport = null;
        private MenuItem m_mnuCopy = null;

        /// <summary>
        /// This field is assigned only in RefreshSsoPage, so it is null until the node has been
        /// shown once. ProvidersHandler and the deselect handler both test for that.
        /// </summary>
        private ctlSso m_refSsoControl = null;

        #region Constructors

        /// <summary>
        /// The constructor does nothing, and all setup happens in Init.
        /// </summary>
        public SSONode2()
        {
        }

        #endregion Constructors

        #region Public Methods

        public void Init(RepositoryNode repoNode)
        {
            // The repository node has to be stored first, because CreateSSONode reads its Snapin
            // and ApplyPermissions reads its connection manager.
            m_refRepositoryNode = repoNode;
            m_nodFormNode = this.CreateSSONode();
            // The node is attached only after it is fully built, with its menus, handlers and
            // permissions.
            m_refRepositoryNode.MMCNode.AddChild(m_nodFormNode);
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Creates all SSO specific nodes
        /// </summary>
        /// <returns></returns>
        protected Ironring.Management.MMC.FormNode CreateSSONode()
        {
            Ironring.Management.MMC.FormNode nodFormNode = new Ironring.Management.MMC.FormNode(m_refRepositoryNode.MMCNode.Snapin);
            nodFormNode.Tag = this;
            nodFormNode.DisplayName = StringResource.Singleton.GetString("Cap_SingleSignOn");
            nodFormNode.ControlType = typeof(ctlSso);
            NodeImages.SetIcon(nodFormNode, Images.sso);
            nodFormNode.OnShowEvent += new NodeNotificationHandler(nodSSO_OnShowEvent);
            nodFormNode.OnSelectScopeEvent += new NodeNotificationHandler(nodSSO_OnSelectScopeEvent);
            nodFormNode.OnDeselectScopeEvent += new NodeNotificationHandler(nodSSO_OnDeselectScopeEvent);

            // The top menu reads Properties, Providers and Security, with a separator after each
            // item. These captions use GetStringWithReplace, while the task items use GetString.
            m_mnuProperties = new MenuItem(
                StringResource.Singleton.GetStringWithReplace("Mnu_Snapin_SsoNode_Properties"),
                string.Empty, new MenuCommandHandler(this.EditSSOHandler));
            nodFormNode.AddTopMenuItem(m_mnuProperties);

            nodFormNode.AddTopMenuItem(
                Ironring.Management.MMC.MenuItem.CreateSeparator());

            m_mnuProviders = new MenuItem(
                StringResource.Singleton.GetStringWithReplace("Mnu_Snapin_SsoNode_Providers"),
                string.Empty, new MenuCommandHandler(this.ProvidersHandler));
            nodFormNode.AddTopMenuItem(m_mnuProviders);

            nodFormNode.AddTopMenuItem(
                Ironring.Management.MMC.MenuItem.CreateSeparator());

            m_mnuDWSecurity = new MenuItem(
                StringResource.Singleton.GetStringWithReplace("Mnu_Snapin_SsoNode_DWSecurity"),
                string.Empty, new MenuCommandHandler(this.DWSecurityHandler));
            nodFormNode.AddTopMenuItem(m_mnuDWSecurity);

            nodFormNode.AddTopMenuItem(
                Ironring.Management.MMC.MenuItem.CreateSeparator());

            // The task items have to exist before ApplyPermissions runs, because it sets Enabled
            // on m_mnuExport, m_mnuImport and m_mnuCopy, and a null field would throw there.
            this.CreateAllTasksMenuItems(nodFormNode);

            // F1 help is being moved to the Node Level for Conext Sensitive Help 
            nodFormNode.OnContextHelpEvent += new NodeNotificationHandler(nodSSO_OnContextHelpEvent);
            nodFormNode.OnDblClickEvent += new NodeNotificationHandler(nodSSO_OnDblClickEvent);

            // Permissions are applied once here, and nothing in this class re-reads them later,
            // even after a reconnect.
            ApplyPermissions();

            return nodFormNode;
        }

        /// <summary>
        /// Create the MenuItems for the "ActionMenu"
        /// Create new menus for "Export", "Import" and "Copy"
        /// </summary>
        protected void CreateAllTasksMenuItems(BaseNode baseNode)
        {
            m_mnuExport = new MenuItem(
                StringResource.Singleton.GetString("Mnu_Snapin_SsoNode_Export"),
                string.Empty, new MenuCommandHandler(this.ExportHandler));
            baseNode.AddTaskMenuItem(m_mnuExport);

            m_mnuImport = new MenuItem(
                StringResource.Singleton.GetString("Mnu_Snapin_SsoNode_Import"),
                string.Empty, new MenuCommandHandler(this.ImportHandler));
            baseNode.AddTaskMenuItem(m_mnuImport);

            m_mnuCopy = new MenuItem(
                StringResource.Singleton.GetString("Mnu_Snapin_SsoNode_Copy"),
                string.Empty, new MenuCommandHandler(this.CopyHandler));
            baseNode.AddTaskMenuItem(m_mnuCopy);
        }

        /// <summary>
        /// IsSsoAdministrator controls five menu items: Providers, Security, Copy, Import and
        /// Export. Properties stays enabled, and a double-click opens the same dialog for any user.
        /// </summary>
        protected void ApplyPermissions()
        {
            bool isSsoAdmin = m_refRepositoryNode.RepositoryConnectionManager.IsSsoAdministrator;

            m_mnuProviders.Enabled = isSsoAdmin;
            m_mnuDWSecurity.Enabled = isSsoAdmin;
            m_mnuCopy.Enabled = isSsoAdmin;
            m_mnuImport.Enabled = isSsoAdmin;
            m_mnuExport.Enabled = isSsoAdmin;
        }

        protected MenuItem CreateSeperatorMenuItem()
        {
            return new Ironring.Management.MMC.MenuItem(string.Empty, string.Empty, null) { Separator = true }; ;
        }

        protected void Export()
        {
            // If creating the dialog or the SSO object throws, the error is reported and the busy
            // state is still cleared in finally.
            try
            {
                DWFormsUtilities.SetClientBusy();
                SSO refSso = new SSO(m_refRepositoryNode.RepositoryConnectionManager);
                string strCS = refSso.ConnectionString;

                // open export dialog
                var frmExport = new frmExport(AlnoLix.Replication.ReplicationArea.ReplicateSSO, m_refRepositoryNode.CommonObjectStoreConfig.Name, m_refRepositoryNode.RepositoryConnectionManager);
                // The export dialog is limited to the ReplicateSSO area and gets the repository
                // config name and its connection manager.
                frmExport.ShowDialog();
            }
            catch (Exception e)
            {
                SnapinEnvironment.Singleton.MessageStack.Add(e);
                SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_ExportSSO);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        protected void Import()
        {
            // There is no catch here, unlike the other dialog methods. An exception from the
            // dialog, the refresh or the consistency check passes on to ImportHandler after
            // finally resets the busy state.
            try
            {
                DWFormsUtilities.SetClientBusy();

                // open import dialog
                var frmImport = new frmImport(AlnoLix.Replication.ReplicationArea.ReplicateSSO, m_refRepositoryNode.CommonObjectStoreConfig.Name, m_refRepositoryNode.RepositoryConnectionManager);
                // The refresh and the consistency check run only when the import dialog closes
                // with OK. Cancel leaves everything as it was.
                if (frmImport.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    //Refresh
                    this.m_refRepositoryNode.ConnectDisconnect();
                    // ConnectDisconnect is called twice in a row here, as in ManageProviders, to
                    // refresh the repository node after the import.
                    this.m_refRepositoryNode.ConnectDisconnect();

                    // The SSO object is built after the refresh, so it uses the connection manager
                    // in its state after the two ConnectDisconnect calls.
                    SSO sso = new SSO(m_refRepositoryNode.RepositoryConnectionManager);
                    try
                    {
                        // This busy/ready pair is nested in the outer one. Its finally clears the
                        // busy state before the outer finally calls SetClientReady again.
                        DWFormsUtilities.SetClientBusy();
                        sso.EnsureSsoProvidersDbConsistency();
                    }
                    finally
                    {
                        DWFormsUtilities.SetClientReady();
                    }
                }
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        protected void Copy()
        {
            try
            {
                DWFormsUtilities.SetClientBusy();

                // open copy dialog
                frmCopy frmCopy = new frmCopy(this);
                // The copy dialog receives this node object itself and not only the repository
                // node.
                frmCopy.ShowDialog();
            }
            catch (Exception e)
            {
                SnapinEnvironment.Singleton.MessageStack.Add(e);
                SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_CopySSO);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        protected void EditSSO()
        {
            try
            {
                DWFormsUtilities.SetClientBusy();
                // The properties dialog gets the repository node and its CommonObjectStoreConfig.
                // This method serves both the Properties menu item and a double-click.
                var frmSSO = new frmSSO(m_refRepositoryNode, m_refRepositoryNode.CommonObjectStoreConfig);
                frmSSO.ShowDialog();
            }
            catch (Exception e)
            {
                SnapinEnvironment.Singleton.MessageStack.Add(e);
                SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_SSOProperties);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        #endregion

        #region Private Methods

        private void ManageProviders()
        {
            try
            {
                DWFormsUtilities.SetClientBusy();
                frmSsoProviders refFrmProviders = new frmSsoProviders(m_refRepositoryNode);
                refFrmProviders.ShowDialog();

                // Refresh only when it is needed (Buttons always require a refresh, but OK and Cancel don't need to refresh)
                if (refFrmProviders.ProvidersChanged == true)
                {
                    m_refRepositoryNode.ConnectDisconnect();
                    m_refRepositoryNode.ConnectDisconnect();
                }
            }
            catch (Exception e)
            {
                SnapinEnvironment.Singleton.MessageStack.Add(e);
                SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_SSOProviders);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        private void ManageDecisionWareSecurity()
        {
            try
            {
                DWFormsUtilities.SetClientBusy();
                // Each time this opens, it builds a new SSO object from the repository's
                // connection manager for the security dialog.
                frmManageDecisionWareSecurity frmGeneralSecureSettings = new frmManageDecisionWareSecurity(new SSO(m_refRepositoryNode.RepositoryConnectionManager));
                frmGeneralSecureSettings.ShowDialog();
            }
            catch (Exception e)
            {
                SnapinEnvironment.Singleton.MessageStack.Add(e);
                SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_SSOSettings);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        private void RefreshSsoPage()
        {
            // When MMC has not yet created the user control there is nothing to load. The method
            // returns before SetClientBusy, so no busy/ready pair is left open.
            if (m_nodFormNode.UserControl == null)
            {
                return;
            }

            try  // catch all unhandled exceptions and display a message to the snapin user
            {
                DWFormsUtilities.SetClientBusy();
                // This is the only place m_refSsoControl is set. Later deselects save from this
                // instance.
                m_refSsoControl = (ctlSso)m_nodFormNode.UserControl;
                // ShowSystemUser is set before Initialize, so the loaded page already takes that
                // setting into account.
                m_refSsoControl.ShowSystemUser = SnapinEnvironment.Singleton.ShowSystemUser;
                // The control is set up with the repository tree root, the snap-in messages
                // wrapped in SsoMessages, the product name, no icon and the UI culture.
                m_refSsoControl.Initialize(
                    m_refRepositoryNode.RepositoryConnectionManager.TreeRoot,
                    new SsoMessages(SnapinEnvironment.Singleton.Messages),
                    SnapinEnvironment.Singleton.ProductName,
                    (Icon)null,
                    SnapinEnvironment.Singleton.UICulture);
                // The help handler is subscribed with += on every call, meaning on each show of
                // the node.
                m_refSsoControl.HelpClicked += new AlnoLix.Controls.ctlSso.OnButtonHelp(this.ctlSso_OnButtonHelp);
                m_refSsoControl.ShowHeader = true;
                // LoadControl runs last, after Initialize, the help handler and the header flag
                // are in place.
                m_refSsoControl.LoadControl();
            }
            catch (Exception e)
            {
                SnapinEnvironment.Singleton.MessageStack.Add(e);
                SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_ListSSO);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        #endregion

        #region Properties

        public BaseNode MMCBaseNode
        {
            get
            {
                return m_nodFormNode;
            }
        }

        #endregion

        #region Events

        private void nodSSO_OnContextHelpEvent(object sender, NodeEventArgs args)
        {
            HelpProvider.Singleton.ShowHelp(HelpTopics.Main_SSO);
        }
        private void ctlSso_OnButtonHelp(object sender, AlnoLix.Controls.ctlSso.SsoEventArgs e)
        {
            // Each ctlSso tab maps to its own help topic. Any other tab value shows no help.
            switch (e.SsoControlTab)
            {
                case ctlSso.SsoControlTab.Providers:
                    // Provider was selected ...
                    HelpProvider.Singleton.ShowHelp(HelpTopics.SSO_Providers);
                    break;

                case ctlSso.SsoControlTab.DatabaseSetup:
                    // Database setup
                    HelpProvider.Singleton.ShowHelp(HelpTopics.SSO_DatabaseSetup);
                    break;

                case ctlSso.SsoControlTab.AccessPrivilege:
                    // Access privilege ...
                    HelpProvider.Singleton.ShowHelp(HelpTopics.SSO_AccessPrivileges);
                    break;

                default:
                    break;
            }
        }
        /// <summary>
        /// Handles the node command request.
        /// </summary>
        /// <param name="sender">The object raising the event.</param>
        /// <param name="arg">The <see cref="Ironring.Management.MMC.BaseNode">BaseNode</see> that triggered the command.</param>
        protected void EditSSOHandler(object sender, Ironring.Management.MMC.BaseNode arg)
        {
            EditSSO();
        }
        protected void ProvidersHandler(object sender, Ironring.Management.MMC.BaseNode arg)
        {
            // If the page was never shown there is no load to wait for, so the providers dialog
            // opens at once.
            if (m_refSsoControl == null)
            {
                ManageProviders();
                return;
            }
            // While the page is still initializing, a click on Providers is ignored, so the dialog
            // does not open during a running load. Example: the node is shown, loading is still
            // under way and InitializeComplete is false, so nothing happens.
            if (m_refSsoControl.InitializeComplete == true)
            {
                ManageProviders();
            }
            else
            {
                // Ignore Click
            }
        }
        protected void DWSecurityHandler(object sender, Ironring.Management.MMC.BaseNode arg)
        {
            ManageDecisionWareSecurity();
        }
        protected void ExportHandler(object sender, Ironring.Management.MMC.BaseNode arg)
        {
            Export();
        }
        protected void ImportHandler(object sender, Ironring.Management.MMC.BaseNode arg)
        {
            Import();
        }
        protected void CopyHandler(object sender, Ironring.Management.MMC.BaseNode arg)
        {
            Copy();
        }
        protected void ReplicateHandler(object sender, Ironring.Management.MMC.BaseNode arg)
        {
        }
        
        /// <summary>
        /// A double-click has the same effect as the Properties menu item.
        /// </summary>
        private void nodSSO_OnDblClickEvent(object sender, NodeEventArgs args)
        {
            EditSSO();
        }
        private void nodSSO_OnShowEvent(object sender, Ironring.Management.MMC.NodeEventArgs args)
        {
            RefreshSsoPage();
        }
        /// <summary>
        /// Selecting the scope needs no action, because the page loads in the show event.
        /// </summary>
        private void nodSSO_OnSelectScopeEvent(object sender, Ironring.Management.MMC.NodeEventArgs args)
        {

        }

        /// <summary>
        /// Stops a running load first, then saves settings and authorization objects from the
        /// control. m_refSsoControl is set only by RefreshSsoPage, so a deselect before the page
        /// was shown has nothing to save.
        /// </summary>
        private void nodSSO_OnDeselectScopeEvent(object sender, Ironring.Management.MMC.NodeEventArgs args)
        {
            try
            {
                DWFormsUtilities.SetClientBusy();
                // This return sits inside the try block, so finally still calls SetClientReady and
                // the busy state stays balanced.
                if (m_refSsoControl == null)
                {
                    return;
                }
                // The running load is stopped before saving, so the saves work on a control that
                // is no longer loading.
                m_refSsoControl.StopLoad();
                m_refSsoControl.SaveUserSettings();
                // User settings are saved first, and then the authorization objects are
                // transferred from the control.
                m_refSsoControl.TransferAuthorizationObjects();
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        #endregion
    }
}
