/*
 * Builds and drives the MMC scope node for managing a project's media files. The constructor
 * creates a FormNode that hosts a ManageMediaFiles control, tags it with this object and adds
 * Export and Import menu items. When MMC shows the node, the hosted control is fetched and
 * initialized with the project, the repository's flat root, the Edit permission and the message
 * sink. That control is kept so that an import can reload it. Export and import each open a
 * replication dialog for the media files area inside busy/ready calls.
 */
using System;
using System.Text;
using QuateTo.Controls;
using AlnoLix.Tools;
using AlnoLix.Resource;
using AlnoLix.Tree;
using AlnoLix.Controls;
using AlnoLix.Replication;
using Ironring.Management.MMC;

namespace AlnoLix.Admin.SnapIn
{
	public class ManageMediaFileNode
	{
		#region Fields
		private MenuItem m_mnuExport;
		private MenuItem m_mnuImport;

		/// <summary>
		/// References passed in by the constructor: the project node supplies the snap-in, the
		/// project object and its permissions, and the connection supplies the store name and flat
		/// root.
		/// </summary>
		private ProjectNode			m_refProjectNode;
		private RepositoryConnection m_refRepoConnection;
		private FormNode            m_refMediaFilesNode;
		/// <summary>
		/// Stays null until the node has been shown once, because it is only set in the show
		/// handler.
		/// </summary>
		private ManageMediaFiles    m_refManageMediaFiles; 
		#endregion

		#region Constructors

		#region ManageMediaFileNode
		public ManageMediaFileNode(ProjectNode refProjectNode, RepositoryConnection refRepoConnection)
		{
			m_refProjectNode = refProjectNode;
			m_refRepoConnection = refRepoConnection;

			// CreateManageMediaFileNode assigns this field itself as well as returning the node,
			// so both refer to the same object.
			m_refMediaFilesNode = CreateManageMediaFileNode();
		}
		#endregion

		#region Create MMCNode
		
		protected FormNode CreateManageMediaFileNode()
		{
			m_refMediaFilesNode = new FormNode(m_refProjectNode.MMCBaseNode.Snapin);
            m_refMediaFilesNode.ControlType = typeof(AlnoLix.Controls.ManageMediaFiles);
			
			m_refMediaFilesNode.Tag = this;
			m_refMediaFilesNode.DisplayName = StringResource.Singleton.GetString("Cap_ManageMediaFiles");
			
			NodeImages.SetIcon(m_refMediaFilesNode, Images.MEDIAFILE_16);

            m_refMediaFilesNode.OnShowEvent += new NodeNotificationHandler(m_refMediaFilesNode_OnShowEvent);
			m_refMediaFilesNode.OnContextHelpEvent += new NodeNotificationHandler(m_refMediaFilesNode_OnContextHelpEvent);
			
			m_mnuExport = new MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_ProjectSharedMediasNode_Export"), string.Empty, ExportProjectSharedMediasHandler);
			m_refMediaFilesNode.AddTopMenuItem(m_mnuExport);
            // The Edit permission is read once when the node is built, so the enabled state of
            // both items is not recomputed later.
            m_mnuExport.Enabled = m_refProjectNode.ProjectObject.GetInheritedPermission(PermissionID.ObjectPermission.Edit);
			m_mnuImport = new MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_ProjectSharedMediasNode_Import"), string.Empty, ImportProjectSharedMediasHandler);
			m_refMediaFilesNode.AddTopMenuItem(m_mnuImport);
            m_mnuImport.Enabled = m_refProjectNode.ProjectObject.GetInheritedPermission(PermissionID.ObjectPermission.Edit);
			m_refMediaFilesNode.AddTopMenuItem(MenuItem.CreateSeparator());

			return m_refMediaFilesNode;
		}
		#endregion

		#endregion

		#region Menu Handler Export
		[GuiCommand]
		protected void ExportProjectSharedMedias()
		{
			try
			{
				DWFormsUtilities.SetClientBusy();

                // The second argument joins the common store name and the project name with a
                // hyphen; for example, store Main and project Sales give Main-Sales.
                frmExport dlgExportProjectShared = new frmExport(ReplicationArea.ReplicateMediaFiles, m_refRepoConnection.CommonObjectStore.Name + "-" + m_refProjectNode.ProjectObject.Name, m_refRepoConnection);
				dlgExportProjectShared.SetProject(m_refProjectNode.ProjectObject);
				dlgExportProjectShared.ShowDialog();
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}
		#endregion

		#region Menu Handler Import
		[GuiCommand]
		protected void ImportProjectSharedMedias()
		{
			try
			{
				DWFormsUtilities.SetClientBusy();

				frmImport dlgImportSharedMedias = new frmImport(ReplicationArea.ReplicateMediaFiles, m_refRepoConnection.CommonObjectStore.Name + "-" + m_refProjectNode.ProjectObject.Name, m_refRepoConnection);
				dlgImportSharedMedias.SetProject(m_refProjectNode.ProjectObject);

                // Returning on anything other than OK still runs the finally block, so the control
                // is reloaded whether or not the import was confirmed.
                if (dlgImportSharedMedias.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }
			}
			catch(Exception exp)
			{
				// Import failures are put on the message stack and reported as a media import
				// error instead of propagating.
				SnapinEnvironment.Singleton.MessageStack.Add(exp);
				SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_ImportMedia);
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
				if (m_refManageMediaFiles != null )
				{
					m_refManageMediaFiles.Reload();
				}
			}
		}
		#endregion

		#region MMCNode.Get
		public FormNode MMCNode
		{
			get{return m_refMediaFilesNode;}
		}
		#endregion

		#region Event Handling

		#region m_refMediaFilesNode_OnShowEvent()
		private void m_refMediaFilesNode_OnShowEvent(object sender, NodeEventArgs args)
		{
			try
			{
				DWFormsUtilities.SetClientBusy();

                // UserControl is cast to ManageMediaFiles, the type set as ControlType when the
                // node was created.
                m_refManageMediaFiles = (ManageMediaFiles)m_refMediaFilesNode.UserControl;
				m_refManageMediaFiles.Initialize(m_refProjectNode.ProjectObject, m_refRepoConnection.FlatRoot, m_refProjectNode.ProjectObject.GetInheritedPermission(PermissionID.ObjectPermission.Edit), SnapinEnvironment.Singleton.Messages);
                m_refManageMediaFiles.OnHelpEvent += new HelpNotificationHandler(ManageMediaFiles_OnButtonHelp);
			}
			catch(Exception ex)
			{
                SnapinEnvironment.Singleton.MessageStack.Add(ex);
                SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_ListMedia);
			}
			finally
			{
                // Show is called in finally, so it also runs after an initialization error has
                // been reported.
                m_refManageMediaFiles.Show();
				DWFormsUtilities.SetClientReady();
			}
		}
		#endregion

		#region Menu Handler
		protected void ImportProjectSharedMediasHandler(object sender, BaseNode arg)
		{
			ImportProjectSharedMedias();
		}
		protected void ExportProjectSharedMediasHandler(object sender, BaseNode arg)
		{
			ExportProjectSharedMedias();
		}
		/// <summary>
		/// The node's context help and the control's help button open the same media files topic.
		/// </summary>
		private void m_refMediaFilesNode_OnContextHelpEvent(object sender, NodeEventArgs args)
        {
            QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.MediaFilesStreams);
		}
		#endregion

		#region ManageMediaFiles ctrl_OnButtonHelp
		private void ManageMediaFiles_OnButtonHelp(object sender, EventArgs e)
        {
            QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.MediaFilesStreams);
		}
		#endregion

		#endregion
	}
}
