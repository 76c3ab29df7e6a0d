/*
 * Represents one repository project as a node in an MMC snap-in tree. The constructor builds the
 * node, hangs it under the parent projects node and adds a "~" placeholder child. The catalog
 * child nodes are built lazily on the first select or expand, or by a refresh, and the flag
 * m_RepCatsAdded keeps this to one successful build. The node's result pane hosts a permission
 * management control, which is loaded when the node is shown and stopped when it is deselected.
 * Context menu commands cover properties, delete, export, copy, rename and refresh, and each one
 * is wrapped in busy/ready cursor calls.
 */
using System;
using System.Collections;

using Ironring.Management.MMC;
using QuateTo.Controls;
using QuateTo.Resources;
using AlnoLix.Controls;
using AlnoLix.Resource;
using AlnoLix.Tools;
using AlnoLix.Tree;

using FormNode = Ironring.Management.MMC.FormNode;
using Project = AlnoLix.Tree.Project;
using Root = AlnoLix.Tree.Root;
using MenuItem = Ironring.Management.MMC.MenuItem;

namespace AlnoLix.Admin.SnapIn
{
	/// <summary>
	/// Class ProjectNode.
	/// </summary>
	public class ProjectNode
	{
		#region Private data members

		/// <summary>
		/// Set by CreateBaseNode and returned into m_refProjectBaseNode, so after construction both
		/// fields refer to the same node, and the code uses either name for it.
		/// </summary>
		private FormNode m_refFormNode;

		private RepositoryConnection m_refRepoConnection;

		private ProjectsNode m_refProjectsNode;

		private ManageLanguagesNode m_refManageLanguagesNode;

		private FormNode m_refProjectBaseNode;

		private Project m_refObjectTreeProject;

		private Root m_refObjectTreeRoot;

		/// <summary>
		/// Captured in the show handler, so it stays null until the node has been shown once; the
		/// deselect handler's try/catch absorbs that case.
		/// </summary>
		private ctlPermissionManagement m_ctlPermissionManagement;

		private ManageMediaFileNode m_refManageMediaFileNode;

		/// <summary>
		/// The catalog child nodes below are created by the AddRepCatNodes methods. The
		/// consolidations and visual frameworks nodes stay null when the project has none of those
		/// objects, which is why RefreshProject checks them for null.
		/// </summary>
		private AleasNode2 m_refAleasNode2;

		private ReportingsNode2 m_refReportingsNode2;

		private ConsolidationsNode m_refConsolidationsNode;

		private VisualFrameworksNode m_refVisualFrameworksNode;

		private MenuItem m_mnuProperties;

		private MenuItem m_mnuDelete;

		private MenuItem m_mnuExport;

		private MenuItem m_mnuCopy;

		private MenuItem m_mnuRename;

		private MenuItem m_mnuRefresh;

		/// <summary>
		/// Set to true before the children are built and reset to false on any exception, so the
		/// next select, expand or refresh tries the build again.
		/// </summary>
		private bool m_RepCatsAdded;

		/// <summary>
		/// Cached result of the delete permission check in ApplyPermissions; the Delete popup
		/// combines it with the control's loading state without querying the repository again.
		/// </summary>
		private bool m_bDeletePermitted;

		#endregion

		#region Public properties

		/// <summary>
		/// Gets MMC node.
		/// </summary>
		public BaseNode MMCBaseNode
		{
			get
			{
				return m_refProjectBaseNode;
			}
		}

		/// <summary>
		/// Gets ObjectTreeProject.
		/// </summary>
		public Project ProjectObject
		{
			get
			{
				return m_refObjectTreeProject;
			}
		}

		public Root ObjectTreeRoot
		{
			get
			{
				return m_refObjectTreeRoot;
			}
		}

		/// <summary>
		/// Gets ObjectTreeRepoConnection.
		/// </summary>
		public RepositoryConnection RepositoryConnectionObject
		{
			get
			{
				return m_refRepoConnection;
			}
		}
		#endregion

		/// <summary>
		/// Raised only after a successful delete and the removal of the MMC node; it carries this
		/// node and the project ID as a string.
		/// </summary>
		public event DeleteProjectHandler DeleteProject;

		/// <summary>
		/// Initializes a new instance of ProjectNode.
		/// </summary>
		/// <param name="refProjectsNode">ProjectsNodeNode.</param>
		/// <param name="project">The Project.</param>
		public ProjectNode(ProjectsNode refProjectsNode, Project project)
		{
			// The connection and root come from the parent projects node, so every project node
			// shares them. They must be assigned before CreateBaseNode, which reads the snap-in
			// from m_refProjectsNode and runs ApplyPermissions against the connection and project.
			m_refProjectsNode = refProjectsNode;
			m_refRepoConnection = refProjectsNode.RepoConnection;
			m_refObjectTreeProject = project;
			m_refObjectTreeRoot = refProjectsNode.ObjectTreeRoot;

			m_refProjectBaseNode = CreateBaseNode(m_refObjectTreeProject);
			m_refProjectsNode.MMCNode.AddChild(m_refProjectBaseNode);

			// Add a virtual node to get the expand sign.
			m_refProjectBaseNode.AddChild(new FormNode(m_refProjectsNode.MMCNode.Snapin, "~"));
		}

		/// <summary>
		/// Builds the node and stores it in m_refFormNode; ControlType makes the result pane host a
		/// ctlPermissionManagement. The menu items are added in display order with separators, then
		/// ApplyPermissions runs last, because it sets Enabled on the items created here.
		/// </summary>
		protected FormNode CreateBaseNode(Project refObjectTreeProject)
		{
			m_refFormNode = new FormNode(m_refProjectsNode.MMCNode.Snapin);

			m_refFormNode.ControlType = typeof(ctlPermissionManagement);
			m_refFormNode.OnShowEvent += new NodeNotificationHandler(nodProjectNode_OnShowEvent);
			m_refFormNode.OnDeselectScopeEvent += new NodeNotificationHandler(nodProjectNode_OnDeselectScopeEvent);

			m_refFormNode.DisplayName = refObjectTreeProject.Name;
			// Tag keeps a reference back to this wrapper on the MMC node.
			m_refFormNode.Tag = this;
			NodeImages.SetIcon(m_refFormNode, Resource.Images.Project);

			// Set top menu items
			m_mnuProperties = new MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_ProjectNode_Properties"), string.Empty,
			                               new MenuCommandHandler(ProjectPropertiesHandler));
			m_refFormNode.AddTopMenuItem(m_mnuProperties);

			m_refFormNode.AddTopMenuItem(MenuItem.CreateSeparator());

			m_mnuRefresh = new MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_ProjectNode_Refresh"), string.Empty,
			                            new MenuCommandHandler(RefreshProjectHandler));
			m_refFormNode.AddTopMenuItem(m_mnuRefresh);
			// Refresh starts disabled, and catalogs_LoadingComplete enables it once any catalog
			// node finishes loading.
			m_mnuRefresh.Enabled = false;

			m_refFormNode.AddTopMenuItem(MenuItem.CreateSeparator());

			m_mnuDelete = new MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_ProjectNode_Delete"), string.Empty, new MenuCommandHandler(RemoveProjectHandler));
			// The popup handler re-evaluates whether Delete is enabled each time the menu opens.
			m_mnuDelete.Popup += new EventHandler(m_mnuDelete_Popup);
			m_refFormNode.AddTopMenuItem(m_mnuDelete);

			m_mnuExport = new MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_ProjectNode_Export") + "...", string.Empty, new MenuCommandHandler(ExportProjectHandler));
			m_refFormNode.AddTopMenuItem(m_mnuExport);

			m_mnuCopy = new MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_ProjectNode_Copy") + "...", string.Empty, new MenuCommandHandler(CopyProjectHandler));
			m_refFormNode.AddTopMenuItem(m_mnuCopy);

			m_mnuRename = new MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_ProjectNode_Rename") + "...", string.Empty,
			                           new MenuCommandHandler(RenameSingleProjectHandler));
			m_refFormNode.AddTopMenuItem(m_mnuRename);

			// Set handlers
			m_refFormNode.OnContextHelpEvent += new NodeNotificationHandler(nodProjectNode_OnContextHelpEvent);
			m_refFormNode.OnDblClickEvent += new NodeNotificationHandler(nodProjectNode_OnDblClickEvent);
			m_refFormNode.OnSelectScopeEvent += new NodeNotificationHandler(m_refFormNode_OnSelectScopeEvent);
			m_refFormNode.OnExpandEvent += new NodeNotificationHandler(m_refFormNode_OnExpandEvent);

			ApplyPermissions();
			return m_refFormNode;
		}

		/// <summary>
		/// Builds the child nodes with AddChild. Aleas and reportings are always added;
		/// consolidations and visual frameworks are added only when present; languages and media
		/// files come last. On failure the flag is reset, and the next attempt starts with
		/// RemoveChildren, which also clears any nodes added before the exception.
		/// </summary>
		private void AddRepCatNodesOnSelect()
		{
			try
			{
				m_RepCatsAdded = true;
				// m_refFormNode is the same node as m_refProjectBaseNode, so this removes the "~"
				// placeholder before the real children go in.
				m_refFormNode.RemoveChildren();

				m_refAleasNode2 = new AleasNode2(this, m_refRepoConnection);
				m_refAleasNode2.LoadingComplete += catalogs_LoadingComplete;
				m_refProjectBaseNode.AddChild(m_refAleasNode2.MMCNode);

				m_refReportingsNode2 = new ReportingsNode2(this, m_refRepoConnection);
				m_refReportingsNode2.LoadingComplete += catalogs_LoadingComplete;
				m_refProjectBaseNode.AddChild(m_refReportingsNode2.MMCNode);

				// The collection is refreshed before it is counted so the decision reflects the
				// repository. For example, with Count 0 no consolidations node is created here.
				ProjectObject.ApplicationBookingStores.Refresh();
				if (ProjectObject.ApplicationBookingStores.Count > 0)
				{
					m_refConsolidationsNode = new ConsolidationsNode(this, m_refRepoConnection);
					m_refConsolidationsNode.LoadingComplete += catalogs_LoadingComplete;
					m_refProjectBaseNode.AddChild(m_refConsolidationsNode.MMCNode);
				}

				ProjectObject.VisualFrameworks.Refresh();
				if (ProjectObject.VisualFrameworks.Count > 0)
				{
					m_refVisualFrameworksNode = new VisualFrameworksNode(this, m_refRepoConnection);
					m_refVisualFrameworksNode.LoadingComplete += catalogs_LoadingComplete;
					m_refProjectBaseNode.AddChild(m_refVisualFrameworksNode.MMCNode);
				}

				// The languages and media file nodes do not subscribe to LoadingComplete, so they
				// never enable Refresh.
				m_refManageLanguagesNode = new ManageLanguagesNode(this, m_refRepoConnection);
				m_refProjectBaseNode.AddChild(m_refManageLanguagesNode.MMCNode);

				m_refManageMediaFileNode = new ManageMediaFileNode(this, m_refRepoConnection);
				m_refProjectBaseNode.AddChild(m_refManageMediaFileNode.MMCNode);
			}
			catch
			{
				m_RepCatsAdded = false;
			}
		}

		/// <summary>
		/// Does the same work as AddRepCatNodesOnSelect, in the same order and with the same
		/// conditions, but attaches each child by calling Insert on the child's MMC node with the
		/// project node as argument. It is used on expand and by RefreshProject.
		/// </summary>
		private void AddRepCatNodesOnExpand()
		{
			try
			{
				m_RepCatsAdded = true;
				m_refFormNode.RemoveChildren();

				m_refAleasNode2 = new AleasNode2(this, m_refRepoConnection);
				m_refAleasNode2.LoadingComplete += catalogs_LoadingComplete;
				m_refAleasNode2.MMCNode.Insert(m_refProjectBaseNode);

				m_refReportingsNode2 = new ReportingsNode2(this, m_refRepoConnection);
				m_refReportingsNode2.LoadingComplete += catalogs_LoadingComplete;
				m_refReportingsNode2.MMCNode.Insert(m_refProjectBaseNode);

				ProjectObject.ApplicationBookingStores.Refresh();
				if (ProjectObject.ApplicationBookingStores.Count > 0)
				{
					m_refConsolidationsNode = new ConsolidationsNode(this, m_refRepoConnection);
					m_refConsolidationsNode.LoadingComplete += catalogs_LoadingComplete;
					m_refConsolidationsNode.MMCNode.Insert(m_refProjectBaseNode);
				}

				ProjectObject.VisualFrameworks.Refresh();
				if (ProjectObject.VisualFrameworks.Count > 0)
				{
					m_refVisualFrameworksNode = new VisualFrameworksNode(this, m_refRepoConnection);
					m_refVisualFrameworksNode.LoadingComplete += catalogs_LoadingComplete;
					m_refVisualFrameworksNode.MMCNode.Insert(m_refProjectBaseNode);
				}

				m_refManageLanguagesNode = new ManageLanguagesNode(this, m_refRepoConnection);
				m_refManageLanguagesNode.MMCNode.Insert(m_refProjectBaseNode);

				m_refManageMediaFileNode = new ManageMediaFileNode(this, m_refRepoConnection);
				m_refManageMediaFileNode.MMCNode.Insert(m_refProjectBaseNode);
			}
			catch
			{
				m_RepCatsAdded = false;
			}
		}


		/// <summary>
		/// Enables Delete and Rename from per-object permission checks on this project, and enables
		/// Export and Copy only for a repository administrator. A permission check that throws
		/// disables just its own menu item, and the finally block always restores the ready state.
		/// </summary>
		protected void ApplyPermissions()
		{
			try
			{
				bool isRepoAdmin = m_refRepoConnection.IsRepositoryAdministrator;
				DWFormsUtilities.SetClientBusy();

				try { m_mnuDelete.Enabled = m_refRepoConnection.HasPermission_Delete(m_refObjectTreeProject); }
				catch (Exception) { m_mnuDelete.Enabled = false; }
				// Stored for m_mnuDelete_Popup, which may later turn Delete off while the
				// permission control is loading.
				m_bDeletePermitted = m_mnuDelete.Enabled;

				try { m_mnuRename.Enabled = m_refRepoConnection.HasPermission_Edit(m_refObjectTreeProject); }
				catch (Exception) { m_mnuRename.Enabled = false; }
				
				//The repository administrator can manage projects!
				try { m_mnuExport.Enabled = isRepoAdmin; }
				catch (Exception) { m_mnuExport.Enabled = false; }
				
				//The repository administrator can manage projects!
				try { m_mnuCopy.Enabled = isRepoAdmin; }
				catch (Exception) { m_mnuCopy.Enabled = false; }
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}

		/// <summary>
		/// The sender passed to handlers is always this node; the null check skips the call when no
		/// handler is subscribed.
		/// </summary>
		private void OnDeleteProject(ProjectNode prjNode, string sPrjID)
		{
			if (DeleteProject != null)
				DeleteProject(this, new ProjectNodeEventArgs(prjNode, sPrjID));
		}

		#region gui commands
		/// <summary>
		/// Shows the property dialog.
		/// </summary>
		[GuiCommand]
		protected void ProjectProperties()
		{
			// With edit permission the sequence is check out, show the dialog in edit mode, then
			// check in on OK or undo the checkout on cancel. Without edit permission the dialog
			// opens in view mode and nothing is checked out. A checkout failure reports an error
			// and returns before any dialog opens.
			try
			{
				DWFormsUtilities.SetClientBusy();

				frmNameDescription frm;
				if (m_refRepoConnection.HasPermission_Edit(m_refObjectTreeProject))
				{
					try
					{
						m_refObjectTreeProject.Checkout(true);
					}
					catch (Exception exc)
					{
						SnapinEnvironment.Singleton.MessageStack.Add(exc);
						SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_ProjectProperties);
						return;
					}

					frm = new frmNameDescription(StringResource.Singleton.GetString("Cap_ProjectProperties"), FormMode.Edit,
												 SnapinEnvironment.Singleton.ProjectNameMaxLength,
												 SnapinEnvironment.Singleton.ProjectDescriptionMaxLength, null);
					frm.ObjectName = m_refObjectTreeProject.Name;
					frm.ObjectDescription = m_refObjectTreeProject.Description;

					if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					{
						m_refObjectTreeProject.Name = frm.ObjectName;
						m_refObjectTreeProject.Description = frm.ObjectDescription;
						try
						{
							// If check-in fails, the checkout is undone and the project is
							// refreshed to discard the name and description already assigned in
							// memory. Errors in that cleanup are swallowed so the original error
							// message stands.
							m_refObjectTreeProject.Checkin(true);
						}
						catch (Exception exc)
						{
							SnapinEnvironment.Singleton.MessageStack.Add(exc);
							SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_ProjectProperties);
							try
							{
								m_refObjectTreeProject.UndoCheckout(false);
								m_refObjectTreeProject.Refresh();
							}
							catch (Exception)
							{
								// ignored
							}
							return;
						}
					}
					else
					{
						m_refObjectTreeProject.UndoCheckout(false);
					}
				}
				else
				{
					frm = new frmNameDescription(StringResource.Singleton.GetString("Cap_ProjectProperties"), FormMode.View,
					                             SnapinEnvironment.Singleton.ProjectNameMaxLength, SnapinEnvironment.Singleton.ProjectDescriptionMaxLength,
					                             null);
					frm.ObjectName = m_refObjectTreeProject.Name;
					frm.ObjectDescription = m_refObjectTreeProject.Description;
					frm.ShowDialog();
				}

				frm.Dispose();
				frm = null;
			}
			catch (Exception exc)
			{
				SnapinEnvironment.Singleton.MessageStack.Add(exc);
				SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_ProjectProperties);
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}

		/// <summary>
		/// Manages the permissions of the project.
		/// </summary>
		[GuiCommand]
		protected void ManagePermissions()
		{
		}

		/// <summary>
		/// Deletes this project.
		/// </summary>
		[GuiCommand]
		protected void DeleteSingleProject()
		{
			// Delete Confirmation
			if (SnapinEnvironment.Singleton.Messages.Question(Strings_Snapin.Question_DeleteProject) != QuestionResult.Yes)
				return;

			// Initialised so the variable is defined on every path through the try block.
			string strID = string.Empty;

			try
			{
				DWFormsUtilities.SetClientBusy();

				// The recursive checkout, delete and check-in run inside one root transaction, so
				// a failure at any step is rolled back in the catch block together with a refresh
				// of the project.
				m_refObjectTreeRoot.BeginTransaction();

				// get all those project ids BEFORE the project has been deleted
				strID = m_refObjectTreeProject.ID.ToString();

				m_refObjectTreeProject.CheckoutRecursive(false, true);
				m_refObjectTreeProject.DeleteRecursive(true);
				m_refObjectTreeProject.CheckinRecursive(true);

				m_refObjectTreeRoot.CommitTransaction();

				// The MMC node is removed and the event raised only after the commit, so a failed
				// delete leaves the tree unchanged.
				m_refProjectBaseNode.Remove(false);

				// Trigger the DeleteProject event
				OnDeleteProject(this, strID);
			}
			catch (Exception exc)
			{
				SnapinEnvironment.Singleton.MessageStack.Add(exc);
				SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_DeleteProject);

				try
				{
					m_refObjectTreeRoot.RollbackTransaction();
					m_refObjectTreeProject.Refresh();
				}
				catch (Exception)
				{
					// ignored
				}
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}

		/// <summary>
		/// Creates an import-/export project.
		/// </summary>
		[GuiCommand]
		protected void ExportProject()
		{
			try
			{
				DWFormsUtilities.SetClientBusy();
				// The wizard gets the project's object type, ID, name and connection. There is no
				// catch here, so exceptions reach the caller after SetClientReady has run.
				Admin.SnapIn.TransferWizard.TransferWizard wizard = new Admin.SnapIn.TransferWizard.TransferWizard(Admin.SnapIn.TransferWizard.TransferObjectType.Project, ProjectObject.ObjectType(), ProjectObject.ID, ProjectObject.Name, RepositoryConnectionObject);
				wizard.ShowDialog();
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}

		/// <summary>
		///  Creates an copy project.
		/// </summary>
		[GuiCommand]
		protected void CopyProject()
		{
			try
			{
				DWFormsUtilities.SetClientBusy();
				// Builds the same wizard as ExportProject, but also passes this project's MMC
				// node.
				Admin.SnapIn.TransferWizard.TransferWizard wizard = new Admin.SnapIn.TransferWizard.TransferWizard(Admin.SnapIn.TransferWizard.TransferObjectType.Project, ProjectObject.ObjectType(), ProjectObject.ID, ProjectObject.Name, RepositoryConnectionObject, MMCBaseNode);
				wizard.ShowDialog();
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}

		/// <summary>
		/// Renames this project.
		/// </summary>
		[GuiCommand]
		private void RenameSingleProject()
		{
			try
			{
				DWFormsUtilities.SetClientBusy();
				// Collects the names of the other projects from a freshly refreshed list, skipping
				// any whose name equals the current one. For example, with projects A, B and C and
				// current project B, arrNames is {A, C}. The list is passed to frmRename along
				// with the current name.
				ArrayList arrNames = new ArrayList();
				m_refObjectTreeRoot.Projects.Refresh(false);

				foreach (Project prj in m_refObjectTreeRoot.Projects)
				{
					if (prj.Name != m_refObjectTreeProject.Name)
					{
						arrNames.Add(prj.Name);
					}
				}

				frmRename frm = new frmRename(StringResource.Singleton.GetString("Cap_RenameProject"), SnapinEnvironment.Singleton.ProjectNameMaxLength, null, m_refObjectTreeProject.Name, arrNames);
				try
				{
					if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					{
						// The checkout, rename and check-in run in one transaction. The display
						// name is updated after the check-in, so if the check-in throws, the node
						// still shows the old name and the error message uses that old name.
						m_refObjectTreeProject.Root().BeginTransaction();
						m_refObjectTreeProject.Checkout(true);
						m_refObjectTreeProject.Name = frm.NewName;
						m_refObjectTreeProject.Checkin(true);
						m_refFormNode.DisplayName = m_refObjectTreeProject.Name;
						m_refObjectTreeProject.Root().CommitTransaction();
					}
				}
				finally
				{
					if (frm != null)
						frm.Dispose();
				}

			}
			catch (Exception exc)
			{
				// The transaction may not be open, because the exception can come from the project
				// list refresh or the dialog before BeginTransaction. The project is refreshed in
				// either case to drop any name assigned in memory.
				if (m_refObjectTreeProject.Root().InTransaction())
				{
					m_refObjectTreeProject.Root().RollbackTransaction();
				}
				m_refObjectTreeProject.Refresh();
				SnapinEnvironment.Singleton.MessageStack.Add(exc);
				SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_RenameProject, m_refFormNode.DisplayName);
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}

		/// <summary>
		/// Shows the manage media file dialog.
		/// </summary>
		[GuiCommand]
		public void ManageMediaFiles()
		{
			try
			{
				DWFormsUtilities.SetClientBusy();

                // Whether the dialog allows editing depends on the user's edit permission on this
                // project, and its Help button maps to the media files help topic.
                frmManageMediaFiles frm = new frmManageMediaFiles(ProjectObject, m_refRepoConnection.FlatRoot, null, m_refRepoConnection.HasPermission_Edit(m_refObjectTreeProject), SnapinEnvironment.Singleton.Messages);
                frm.HelpClicked +=new frmManageMediaFiles.OnButtonHelp(frmManageMediaFiles_OnButtonHelp);
				frm.ShowDialog();
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}

		/// <summary>
		/// Refreshes this project.
		/// </summary>
		[GuiCommand]
		public void RefreshProject()
		{
			try
			{
				DWFormsUtilities.SetClientBusy();
				// Builds the children if they have not been built yet, reloads the project, and
				// updates the node's display name only when it has changed. Aleas and reportings
				// are always reloaded; consolidations and visual frameworks only when their nodes
				// exist.
				if (!m_RepCatsAdded)
				{
					AddRepCatNodesOnExpand();
				}
				m_refObjectTreeProject.Refresh();
				if (MMCBaseNode.DisplayName != m_refObjectTreeProject.Name)
					MMCBaseNode.DisplayName = m_refObjectTreeProject.Name;
				m_refAleasNode2.LoadAleas();
				m_refReportingsNode2.LoadReportings();
				if (m_refConsolidationsNode != null)
					m_refConsolidationsNode.LoadConsolidations();
				if (m_refVisualFrameworksNode != null)
					m_refVisualFrameworksNode.LoadVisualFrameworks();
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}
		#endregion

		/// <summary>
		/// Any catalog node finishing its load enables Refresh; this class never disables the item
		/// again after CreateBaseNode.
		/// </summary>
		private void catalogs_LoadingComplete(object sender, EventArgs e)
		{
			m_mnuRefresh.Enabled = true;
		}

		#region Events
		/// <summary>
		/// Whichever of select or expand happens first builds the children; the flag stops the
		/// other from building them again.
		/// </summary>
		protected void m_refFormNode_OnSelectScopeEvent(object sender, NodeEventArgs e)
		{
			if (!m_RepCatsAdded)
			{
				AddRepCatNodesOnSelect();
			}
		}
		protected void m_refFormNode_OnExpandEvent(object sender, NodeEventArgs e)
		{
			if (!m_RepCatsAdded)
			{
				AddRepCatNodesOnExpand();
			}
		}

		#region MenuHandlers
		protected void ProjectPropertiesHandler(object sender, BaseNode arg)
		{
			ProjectProperties();
		}

		protected void RemoveProjectHandler(object sender, BaseNode arg)
		{
			DeleteSingleProject();
		}

		protected void ExportProjectHandler(object sender, BaseNode arg)
		{
			ExportProject();
		}

		protected void CopyProjectHandler(object sender, BaseNode arg)
		{
			CopyProject();
		}

		protected void RenameSingleProjectHandler(object sender, BaseNode arg)
		{
			RenameSingleProject();
		}

		protected void ManageMediaFilesHandler(object sender, BaseNode arg)
		{
			ManageMediaFiles();
		}

		protected void RefreshProjectHandler(object sender, BaseNode arg)
		{
			RefreshProject();
		}
		#endregion

		private void nodProjectNode_OnDblClickEvent(object sender, NodeEventArgs args)
		{
			// Nothing to do on double click!
			ManagePermissions();
		}

		/// <summary>
		/// Before the node has been shown there is no hosted control, and the enabled state from
		/// ApplyPermissions is kept. Otherwise Delete is enabled only when it is permitted and the
		/// control is not loading; for example, permitted but still loading means disabled.
		/// </summary>
		private void m_mnuDelete_Popup(object sender, EventArgs e)
		{
			ctlPermissionManagement refPM = (ctlPermissionManagement) m_refFormNode.UserControl;
			if (refPM != null)
			{
				m_mnuDelete.Enabled = m_bDeletePermitted && !refPM.IsLoading;
			}
		}

		/// <summary>
		/// Takes the control that MMC hosts for this node, configures it for this project,
		/// subscribes to its help button and starts loading its data. Any failure is reported as a
		/// permissions error.
		/// </summary>
		private void nodProjectNode_OnShowEvent(object sender, NodeEventArgs args)
		{
			try
			{
				DWFormsUtilities.SetClientBusy();
				m_ctlPermissionManagement = (ctlPermissionManagement)m_refProjectBaseNode.UserControl;
				m_ctlPermissionManagement.ShowSystemUser = SnapinEnvironment.Singleton.ShowSystemUser;
				m_ctlPermissionManagement.InitializeFrom(m_refObjectTreeProject, SnapinEnvironment.Singleton.ProductName, null);
				m_ctlPermissionManagement.HelpClicked +=new ctlPermissionManagement.OnButtonHelp(ctlPermissionManagement_OnButtonHelp);
				m_ctlPermissionManagement.LoadData();
			}
			catch (Exception exc)
			{
				SnapinEnvironment.Singleton.MessageStack.Add(exc);
				SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_ProjectPermissions);
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}

		/// <summary>
		/// Stops any load that is still running when the user leaves the node; errors are
		/// swallowed, including the null control before the first show.
		/// </summary>
		private void nodProjectNode_OnDeselectScopeEvent(object sender, NodeEventArgs e)
		{
			try { m_ctlPermissionManagement.StopLoad(); }
			catch { /* nothing */ }
		}

		private void nodProjectNode_OnContextHelpEvent(object sender, NodeEventArgs args)
		{
			HelpProvider.Singleton.ShowHelp(HelpTopics.SysMgmt_Projects_Properties_PermissionsTab);
		}

		#region Management Permissions refernce Helps
		/// <summary>
		/// Maps the tab whose help button was clicked to its help topic; any other tab value shows
		/// no help.
		/// </summary>
		private void ctlPermissionManagement_OnButtonHelp(object sender, ctlPermissionManagement.PermissionEventArgs e)
		{
			try
			{
				DWFormsUtilities.SetClientBusy();
				switch (e.PermissionControlTab)
				{
					case ctlPermissionManagement.PermissionControlTab.Roles:
						HelpProvider.Singleton.ShowHelp(HelpTopics.SysMgmt_Projects_Properties_PermissionsTab_RoleTab);
						break;
					case ctlPermissionManagement.PermissionControlTab.Group:
						HelpProvider.Singleton.ShowHelp(HelpTopics.SysMgmt_Projects_Properties_PermissionsTab_GroupTab);
						break;
					case ctlPermissionManagement.PermissionControlTab.Users:
						HelpProvider.Singleton.ShowHelp(HelpTopics.SysMgmt_Projects_Properties_PermissionsTab_UserTab);
						break;
					case ctlPermissionManagement.PermissionControlTab.Advanced:
						HelpProvider.Singleton.ShowHelp(HelpTopics.SysMgmt_Projects_Properties_PermissionsTab_AdvancedTab);
						break;
				}
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}
		#endregion

		private void frmManageMediaFiles_OnButtonHelp(object sender, EventArgs args)
		{
			HelpProvider.Singleton.ShowHelp(HelpTopics.Config_Projects_ManageMediaFiles);
		}
		#endregion

		#region helper Delegates
		
		/// <summary>
		/// Signature for handlers of DeleteProject; the arguments carry the deleted node and the
		/// project ID string.
		/// </summary>
		public delegate void DeleteProjectHandler(Object sender, ProjectNodeEventArgs e);
		#endregion
	}
}
