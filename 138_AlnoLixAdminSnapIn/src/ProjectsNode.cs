using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Ironring.Management.MMC;
using QuateTo.Controls;
using AlnoLix.Admin.SnapIn.Forms;
using AlnoLix.Admin.SnapIn.Properties;
using AlnoLix.Admin.SnapIn.TransferWizard;
using AlnoLix.Controls;
using AlnoLix.Replication;
using AlnoLix.Resource;
using AlnoLix.Tools;
using AlnoLix.Tree;
using MenuItem = Ironring.Management.MMC.MenuItem;
using HelpProvider = QuateTo.Controls.HelpProvider;

namespace AlnoLix.Admin.SnapIn
{
    /// <summary>
    /// Scope node listing the repository's projects. Project children are loaded lazily on first
    /// expand or select, then reconciled against the repository on each reload.
    /// </summary>
    public class ProjectsNode
    {
        #region MemberVariables

        private RepositoryNode m_refRepoNode;
        private ArrayList m_alstProjectNodes = new ArrayList();
        private BaseNode m_nodProjectsNode;
        private RepositoryConnection m_refRepoConnection;
        private Root m_refObjectTreeRoot;
        private MenuItem m_mnuNewProject;
        private MenuItem m_mnuImportProject;
        private MenuItem m_mnuCopy;
        private MenuItem m_mnuExport;
        private MenuItem m_mnuImport;
        private MenuItem m_mnuRefresh;
            
        /// <summary>
        /// Set only after a successful first load. While false, every entry point goes through
        /// FirstLoadProjects instead of the incremental reload.
        /// </summary>
        private bool m_ProjectsLoaded;
        /// <summary>
        /// Guards against FirstLoadProjects re-entering itself while it is already running. If the
        /// load throws, it is reset, so a later first-load attempt runs again.
        /// </summary>
        private bool m_FirstProjectsLoading;

        /// <summary>
        /// Projects currently shown, keyed by project ID string. It stays null until
        /// FirstLoadProjects runs, so AddNewProject and LoadProjects rely on a first load having
        /// happened.
        /// </summary>
        private Hashtable m_AllLoadedProjects;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="refRepoNode">Refernce to the repository connection node holding all sub repository nodes</param>
        /// <param name="refRepoConnection">Refernce to the repository connection object holding MMC snapin instance.</param>
        public ProjectsNode(RepositoryNode refRepoNode, RepositoryConnection refRepoConnection)
        {
            m_refRepoNode = refRepoNode;
            m_refRepoConnection = refRepoConnection;
            m_refObjectTreeRoot = refRepoConnection.TreeRoot;

            m_nodProjectsNode = CreateProjectsNode();
            m_refRepoNode.MMCNode.AddChild(m_nodProjectsNode);
            
            // Placeholder child, presumably so the console shows the node as expandable before any
            // projects exist. FirstLoadProjects clears it with RemoveChildren.
            m_nodProjectsNode.AddChild(new FormNode(m_refRepoNode.MMCNode.Snapin, "~"));
        }

        #endregion

        #region View stuff

        /// <summary>
        /// Creates project node and default child node
        /// </summary>
        protected BaseNode CreateProjectsNode()
        {
            BaseNode nodProjectsNode = new BaseNode(m_refRepoNode.MMCNode.Snapin);
            nodProjectsNode.SortChildrenAlphabetically = true;
            nodProjectsNode.Tag = this;
            nodProjectsNode.DisplayName = StringResourceObject.GetString("Cap_Projects");

            NodeImages.SetFolderIcon(nodProjectsNode);

            // Create top menu items
            m_mnuNewProject = new MenuItem(StringResourceObject.GetString("Mnu_Snapin_ProjectsRootNode_New"), string.Empty, NewProjectHandler);
            nodProjectsNode.AddTopMenuItem(m_mnuNewProject);

            m_mnuImportProject = new MenuItem(StringResourceObject.GetString("Mnu_Snapin_ProjectsRootNode_ImportProject"), string.Empty, ImportProjectHandler);
            nodProjectsNode.AddTopMenuItem(m_mnuImportProject);

            nodProjectsNode.AddTopMenuItem(MenuItem.CreateSeparator());

            m_mnuRefresh = new MenuItem(StringResourceObject.GetStringWithReplace("Mnu_Snapin_ProjectsRootNode_Refresh"), string.Empty, RefreshProjectsHandler);
            nodProjectsNode.AddTopMenuItem(m_mnuRefresh);

            nodProjectsNode.AddTopMenuItem(MenuItem.CreateSeparator());

            // Refresh stays off until the first load succeeds. FirstLoadProjects enables it.
            m_mnuRefresh.Enabled = false;

            // Create all task menu items and join them the top level base node
            CreateAllTasksMenuItems(nodProjectsNode);

            nodProjectsNode.OnContextHelpEvent += nodProjectsNode_OnContextHelpEvent;
            nodProjectsNode.OnDblClickEvent += nodProjectsNode_OnDblClickEvent;

            nodProjectsNode.OnSelectScopeEvent += nodProjectsNode_OnSelectScopeEvent;

            nodProjectsNode.OnExpandEvent += nodProjectsNode_OnExpandEvent;

            // This runs after CreateAllTasksMenuItems because it sets the task menu items created
            // there. Called earlier, those fields would still be null.
            ApplyPermissions();

            return nodProjectsNode;
        }

        protected void ApplyPermissions()
        {
            // With no connection, the menu items keep their default enabled state.
            if (!m_refRepoConnection.Connected)
                return ;

            m_mnuNewProject.Enabled = m_refRepoConnection.HasInsertProjectPermission;

            // Import, Export and Copy are independent mutual functions; just separating them for future proofing.
            bool flg = m_refRepoConnection.IsRepositoryAdministrator;
            m_mnuImport.Enabled = flg;
            m_mnuExport.Enabled = flg;
            m_mnuCopy.Enabled = flg;
            m_mnuImportProject.Enabled = flg;

        }

        /// <summary>
        /// Creates a sub menu item to top level menu item.
        /// </summary>
        /// <param name="baseNode">Node to add for.</param>
        protected void CreateAllTasksMenuItems(BaseNode baseNode)
        {
            m_mnuExport = new MenuItem(StringResourceObject.GetString("Mnu_Snapin_ProjectsRootNode_Export"), string.Empty, ExportHandler);
            baseNode.AddTaskMenuItem(m_mnuExport);

            m_mnuImport = new MenuItem(StringResourceObject.GetString("Mnu_Snapin_ProjectsRootNode_Import"), string.Empty, ImportHandler);
            baseNode.AddTaskMenuItem(m_mnuImport);

            m_mnuCopy = new MenuItem(StringResourceObject.GetString("Mnu_Snapin_ProjectsRootNode_Copy"), string.Empty, CopyHandler);
            baseNode.AddTaskMenuItem(m_mnuCopy);
        }

        /// <summary>
        /// Creates a list of available project names.
        /// </summary>
        /// <returns>ArrayList object that contains the names as strings.</returns>
        private ArrayList GetAvailableProjectNames()
        {
            // These are the display names of the current child nodes. The new-project dialog
            // receives them as the list of names already taken.
            ArrayList refList = new ArrayList();

            foreach (BaseNode baseNode in m_nodProjectsNode.ChildrenCollection)
            {
                refList.Add(baseNode.DisplayName);
            }

            return refList;
        }
        #endregion

        #region Functionality
        /// <summary>
        /// This method adds a new project to the repository.
        /// </summary>
        [GuiCommand]
        protected void AddNewProject()
        {
            frmNameDescription refForm = null;
            Project refNewProject = null;
            ProjectNode refNewRepoProject = null;

            try
            {
                Tools.DWFormsUtilities.SetClientBusy();

                refForm = new frmNameDescription(StringResourceObject.GetString("Cap_NewProject"), FormMode.Add, GetAvailableProjectNames(),
                     SnapinEnvironment.Singleton.ProjectNameMaxLength, SnapinEnvironment.Singleton.ProjectDescriptionMaxLength);

                if (refForm.ShowDialog() != DialogResult.OK)
                    return;

                try
                {
                    // The project is created first, then named, then checked in. If any step
                    // fails, the method reports an error and leaves the tree unchanged.
                    refNewProject = m_refObjectTreeRoot.Projects.Add();                    
                }
                catch (Exception Ex)
                {
                    SnapinEnvironment.Singleton.MessageStack.Add(Ex);
                    SnapinEnvironment.Singleton.Messages.Error(Resource.Strings_Snapin.Error_NewProject);
                    return;
                }

                refNewProject.Name = refForm.ObjectName;
                refNewProject.Description = refForm.ObjectDescription;

                try
                {
                    refNewProject.Checkin(true);
                }
                catch (Exception Ex)
                {
                    // The checkout is undone so that a project that failed to check in is not left
                    // checked out.
                    refNewProject.UndoCheckout(false);
                    SnapinEnvironment.Singleton.MessageStack.Add(Ex);
                    SnapinEnvironment.Singleton.Messages.Error(Resource.Strings_Snapin.Error_NewProject);
                    return;
                }

                try
                {

                    // Unlike the loading paths, no DeleteProject handler is attached here, so
                    // deleting this node does not remove its entry from m_AllLoadedProjects.
                    refNewRepoProject = new ProjectNode(this, refNewProject);
                    refNewRepoProject.MMCBaseNode.Insert(m_nodProjectsNode);

	                // The ID is checked before adding because a reload may already have registered
	                // it. A duplicate key would make Hashtable.Add throw.
	                if (m_AllLoadedProjects != null && !m_AllLoadedProjects.ContainsKey(refNewProject.ID.ToString()))
		                m_AllLoadedProjects.Add(refNewProject.ID.ToString(), refNewProject);
                }
                catch (Exception Ex)
                {
                    SnapinEnvironment.Singleton.MessageStack.Add(Ex);
                    SnapinEnvironment.Singleton.Messages.Error(Resource.Strings_Snapin.Error_NewProject);
                }
            }
            finally
            {
                Tools.DWFormsUtilities.SetClientReady();
            }
            
            // This is skipped on the early returns, and it throws if refForm is still null. That
            // happens when SetClientBusy or the form constructor throws before assignment.
            refForm.Dispose();
            refForm = null;
        }

        /// <summary>
        /// This method imports a project to the repository.
        /// </summary>
        [GuiCommand]
        protected void ImportProject()
        {
            try
            {
                Tools.DWFormsUtilities.SetClientBusy();
                TransferWizard.TransferWizard refTransferWizard = new TransferWizard.TransferWizard(TransferObjectType.Project, Guid.Empty, null, ObjectTreeRoot.Projects.ObjectType(), RepoConnection, null);
                refTransferWizard.ShowDialog();
                // Projects are reloaded whether or not the wizard imported anything, so the list
                // picks up any new projects.
                LoadProjects();
            }
            finally
            {
                Tools.DWFormsUtilities.SetClientReady();
            }
        }


        /// <summary>
        /// Export objects.
        /// </summary>
        [GuiCommand]
        protected void Export()
        {
            try
            {
                Tools.DWFormsUtilities.SetClientBusy();
                frmExport refForm = new frmExport(ReplicationArea.ReplicateObject, m_refRepoNode.CommonObjectStoreConfig.Name,m_refRepoNode.RepositoryConnectionManager);
                refForm.ShowDialog();

            }
            catch (Exception ex)
            {
                SnapinEnvironment.Singleton.MessageStack.Add(ex);
                SnapinEnvironment.Singleton.Messages.Error(Resource.Strings_Snapin.Error_ExportProject);
            }
            finally
            {
                Tools.DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// Import objects.
        /// </summary>
        [GuiCommand]
        protected void Import()
        {
            try
            {
                Tools.DWFormsUtilities.SetClientBusy();
                frmImport refForm = new frmImport(ReplicationArea.ReplicateObject, m_refRepoNode.CommonObjectStoreConfig.Name, m_refRepoNode.RepositoryConnectionManager);
                if (refForm.ShowDialog() != DialogResult.OK)
                    return;

                // Calling this twice presumably toggles the connection off and back on. That
                // reconnects the repository so the imported objects become visible.
                m_refRepoNode.ConnectDisconnect();
                m_refRepoNode.ConnectDisconnect();
            }
            catch (Exception)
            {
            }
            finally
            {
                Tools.DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// Copy objects.
        /// </summary>
        [GuiCommand]
        protected void Copy()
        {
            try
            {
                Tools.DWFormsUtilities.SetClientBusy();
                frmCopy refForm = new frmCopy(this);
                refForm.ShowDialog();
            }
            catch (Exception ex)
            {
                SnapinEnvironment.Singleton.MessageStack.Add(ex);
                SnapinEnvironment.Singleton.Messages.Error(Resource.Strings_Snapin.Error_CopyProject);
            }
            finally
            {
                Tools.DWFormsUtilities.SetClientReady();
            }
        }


        /// <summary>
        /// This method is to be called if the projects are to be loaded the 1st time.
        /// </summary>
        [GuiCommand]
        public void FirstLoadProjects()
        {
            try
            {
                if (m_FirstProjectsLoading)
                    return;

                m_FirstProjectsLoading = true;
                Tools.DWFormsUtilities.SetClientBusy();

                m_AllLoadedProjects = new Hashtable();
                m_nodProjectsNode.RemoveChildren();

                foreach (Project refProject in m_refObjectTreeRoot.Projects)
                {
                    // When the node has no console scope handle yet, no project is added, neither
                    // to the tree nor to the table.
                    if (m_nodProjectsNode.HScopeItem == 0) continue;

                    if (!m_AllLoadedProjects.ContainsKey(refProject.ID.ToString()))
                        m_AllLoadedProjects.Add(refProject.ID.ToString(), refProject);
			
                    ProjectNode refProjectNode = new ProjectNode(this, refProject);
                    refProjectNode.DeleteProject += projectNode_DeleteProject;
                    refProjectNode.MMCBaseNode.Insert(m_nodProjectsNode);
                }
                // Refresh is enabled and the node marked loaded only when the loop finishes. After
                // an exception, the next expand or select retries the first load.
                m_mnuRefresh.Enabled = true;
                m_ProjectsLoaded = true;
                m_FirstProjectsLoading = false;
            }
            catch (Exception Ex)
            {
                m_FirstProjectsLoading = false;
                SnapinEnvironment.Singleton.MessageStack.Add(Ex);
                SnapinEnvironment.Singleton.Messages.Error(Resource.Strings_Snapin.Error_ListProjects);
            }
            finally
            {
                Tools.DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// This method is to be called to reload the projects.
        /// </summary>
        [GuiCommand]
        public void LoadProjects()
        {
            if (!m_ProjectsLoaded)
            {
                // The first load builds the table the incremental path below depends on.
                FirstLoadProjects();
                return ;
            }

            try
            {
                Tools.DWFormsUtilities.SetClientBusy();

                Hashtable ht = new Hashtable();
                ArrayList al = new ArrayList();
                // The refresh argument is true, so the collection is re-read from the repository
                // before it is compared with the nodes shown.
                m_refObjectTreeRoot.Projects.Refresh(true);

                foreach (Project refProject in m_refObjectTreeRoot.Projects)
                {
                    // ht holds the project IDs that currently exist in the repository. Nodes whose
                    // ID is missing from it are removed below.
                    ht.Add(refProject.ID.ToString(), refProject);
                    if (!m_AllLoadedProjects.ContainsKey(refProject.ID.ToString()) && m_nodProjectsNode.HScopeItem != 0)
                    {
                        ProjectNode refProjectNode = new ProjectNode(this, refProject);
                        refProjectNode.DeleteProject += projectNode_DeleteProject;
                        refProjectNode.MMCBaseNode.Insert(m_nodProjectsNode, true);
                        m_AllLoadedProjects.Add(refProject.ID.ToString(), refProject);
                    }
                }
                // Stale nodes are collected first and removed in a second loop, because removing
                // them while enumerating ChildrenCollection would change the collection under
                // iteration.
                foreach (BaseNode refBaseNode in m_nodProjectsNode.ChildrenCollection)
                {
                    // Every child is assumed to be tagged with a ProjectNode. A child tagged any
                    // other way makes this throw, which ends the reload in the catch.
                    Project refProject = (refBaseNode.Tag as ProjectNode).ProjectObject;
                    if (!ht.ContainsKey(refProject.ID.ToString()))
                        al.Add(refBaseNode);
                }
                foreach (BaseNode refBaseNode in al)
                {
                    if (m_nodProjectsNode.HScopeItem != 0)
                    {
                        Project refProject = (refBaseNode.Tag as ProjectNode).ProjectObject;
                        (refBaseNode.Tag as ProjectNode).DeleteProject -= projectNode_DeleteProject;
                        m_AllLoadedProjects.Remove(refProject.ID.ToString());
                        refBaseNode.Remove(false);
                    }
                }
                // Update renamed projects without having to restart the snapin.
                foreach (BaseNode refNode in m_nodProjectsNode.ChildrenCollection)
                {
                    Project refProject = (refNode.Tag as ProjectNode).ProjectObject;
                    if (refProject.Name != refNode.DisplayName)
                        refNode.DisplayName = refProject.Name;
                }

                m_ProjectsLoaded = true;
            }
            catch (Exception Ex)
            {
                SnapinEnvironment.Singleton.MessageStack.Add(Ex);
                SnapinEnvironment.Singleton.Messages.Error(Resource.Strings_Snapin.Error_ListProjects);
            }
            finally
            {
                Tools.DWFormsUtilities.SetClientReady();
            }
        }
        #endregion

        #region Properties

        public BaseNode MMCNode { get { return m_nodProjectsNode; } }

        public StringResource StringResourceObject { get { return StringResource.Singleton; } }

        public RepositoryConnection RepoConnection { get { return m_refRepoConnection; } }

        public Root ObjectTreeRoot { get { return m_refObjectTreeRoot; } }
         
        #endregion

        #region EventHandling

         /// <summary>
        /// This handler is needed to clear the specified project out of the all loaded projects.
        /// </summary>
        /// <param name="sender">ProjectNode object from that sent the event.</param>
        /// <param name="e">Additional event arguments.</param>
        private void projectNode_DeleteProject(object sender, ProjectNodeEventArgs e)
        {
            // The handler is unsubscribed and the entry removed, so a later reload that sees this
            // ID again can add it back.
            e.ProjectNode.DeleteProject -= projectNode_DeleteProject;
            m_AllLoadedProjects.Remove(e.ProjectID);
        }
        
        /// <summary>
        /// Load projects on expanding scope item node.
        /// </summary>
        /// <param name="sender">Instance that sends this event.</param>
        /// <param name="e">Additional event arguments.</param>
        protected void nodProjectsNode_OnExpandEvent(object sender, NodeEventArgs e)
        {
            if (!m_ProjectsLoaded)
                FirstLoadProjects();

        }

        protected void nodProjectsNode_OnSelectScopeEvent(object sender, NodeEventArgs e)
        {
            if (!m_ProjectsLoaded)
                FirstLoadProjects();
        }

        /// <summary>
        /// Handled MMC menu item "New Project"
        /// </summary>
        /// <param name="sender">MenuItem object that sends the event</param>
        /// <param name="arg"></param>
        protected void NewProjectHandler(object sender, BaseNode arg)
        {
            AddNewProject();
        }

        /// <summary>
        /// Handles MMC menu item "Import Project"
        /// </summary>
        /// <param name="sender">MenuItem that sends the event.</param>
        /// <param name="arg"></param>
        protected void ImportProjectHandler(object sender, BaseNode arg)
        {
            ImportProject();
        }

        /// <summary>
        /// Handles MMC menu item "Export"
        /// </summary>
        /// <param name="sender">MenuItem that sends the event.</param>
        /// <param name="arg"></param>
        protected void ExportHandler(object sender, BaseNode arg)
        {
            Export();
        }

        /// <summary>
        /// Handles MMC menu item "Import"
        /// </summary>
        /// <param name="sender">MenuItem that sends the event.</param>
        /// <param name="arg"></param>
        protected void ImportHandler(object sender, BaseNode arg)
        {
            Import();
        }

        /// <summary>
        /// Handles MMC menu item "Copy"
        /// </summary>
        /// <param name="sender">MenuItem that sends the event.</param>
        /// <param name="arg"></param>
        protected void CopyHandler(object sender, BaseNode arg)
        {
            Copy();
        }

        /// <summary>
        /// Handles MMC menu item "Refresh Projects"
        /// </summary>
        /// <param name="sender">MenuItem that sends the event.</param>
        /// <param name="arg"></param>
        protected void RefreshProjectsHandler(object sender, BaseNode arg)
        {
            if (!m_ProjectsLoaded)
            {
                // LoadProjects makes the same check itself, so this branch only makes the
                // first-load route explicit.
                FirstLoadProjects();
                return;
            }

            LoadProjects();
        }

        /// <summary>
        /// Handles the Help.
        /// </summary>
        /// <param name="sender">Instance that sends this event.</param>
        /// <param name="args">Additional event arguments.</param>
        private void nodProjectsNode_OnContextHelpEvent(object sender, NodeEventArgs args)
        {
            HelpProvider.Singleton.ShowHelp(HelpTopics.Help_ProjectsNode);
        }

        /// <summary>
        /// Handles the double clicked event. We want to create a new project.
        /// </summary>
        /// <param name="sender">Instance that sends this event.</param>
        /// <param name="args">Additional event arguments.</param>
        private void nodProjectsNode_OnDblClickEvent(object sender, NodeEventArgs args)
        {
            AddNewProject();
            // This reloads even when the dialog was cancelled, to bring the tree back in line with
            // the repository.
            LoadProjects();
        }

        #endregion
    }
}
