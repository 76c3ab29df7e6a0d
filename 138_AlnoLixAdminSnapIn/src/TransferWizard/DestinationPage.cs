/*
 * Wizard page on which the user picks where a transfer goes. Initialize takes the shared
 * WizardResult, sets captions by transfer type and fills the tree with connected repositories,
 * grouped under current-user, local-machine and enterprise nodes, with projects listed beneath
 * each repository for AleaPerm transfers. NextPage runs IsValid, which puts an error icon on the
 * tree unless a node of the right kind is selected, and then chooses the following page. Result
 * writes the chosen repository, and for AleaPerm the chosen project, back into the same
 * WizardResult, so it relies on NextPage having validated the selection first.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Security.Principal;

using Ironring.Management.MMC;
using QuateTo.Controls;
using AlnoLix.Resource;
using AlnoLix.Admin.SnapIn.Shared;
using AlnoLix.Tree;
using QuateTo.Resources;


namespace AlnoLix.Admin.SnapIn.TransferWizard
{
	public class DestinationPage : System.Windows.Forms.UserControl, IWizardPage
	{
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Shared wizard state handed in by Initialize; it is read to choose captions, tree
		/// contents and the next page, and Result fills it in.
		/// </summary>
		private WizardResult m_Result;
		/// <summary>
		/// Base node taken from the wizard result; a repository whose scope item matches this node
		/// is left out of the destination tree.
		/// </summary>
		private Ironring.Management.MMC.BaseNode mmcBaseNode;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.TreeView tvwDestination;
		private System.Windows.Forms.Label lblAvailableCOS;
        /// <summary>
        /// Incremented once for each repository node that CreateSubTreeObjects attaches to the
        /// tree.
        /// </summary>
        private int m_intValidConnectedCosCount;

		public DestinationPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
            // The image indices passed to CreateTreeNode below refer to this shared image list.
            this.tvwDestination.ImageList = ImageManager.Singleton.ImageList;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// If you do this, it will most likely cause problems.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DestinationPage));
            this.lblDescription = new System.Windows.Forms.Label();
            this.tvwDestination = new System.Windows.Forms.TreeView();
            this.lblAvailableCOS = new System.Windows.Forms.Label();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
            this.SuspendLayout();
            // 
            // lblDescription
            // 
            this.lblDescription.AccessibleDescription = resources.GetString("lblDescription.AccessibleDescription");
            this.lblDescription.AccessibleName = resources.GetString("lblDescription.AccessibleName");
            this.lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblDescription.Anchor")));
            this.lblDescription.AutoSize = ((bool)(resources.GetObject("lblDescription.AutoSize")));
            this.lblDescription.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblDescription.Dock")));
            this.lblDescription.Enabled = ((bool)(resources.GetObject("lblDescription.Enabled")));
            this.errorProvider1.SetError(this.lblDescription, resources.GetString("lblDescription.Error"));
            this.lblDescription.Font = ((System.Drawing.Font)(resources.GetObject("lblDescription.Font")));
            this.errorProvider1.SetIconAlignment(this.lblDescription, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lblDescription.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.lblDescription, ((int)(resources.GetObject("lblDescription.IconPadding"))));
            this.lblDescription.Image = ((System.Drawing.Image)(resources.GetObject("lblDescription.Image")));
            this.lblDescription.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDescription.ImageAlign")));
            this.lblDescription.ImageIndex = ((int)(resources.GetObject("lblDescription.ImageIndex")));
            this.lblDescription.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblDescription.ImeMode")));
            this.lblDescription.Location = ((System.Drawing.Point)(resources.GetObject("lblDescription.Location")));
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblDescription.RightToLeft")));
            this.lblDescription.Size = ((System.Drawing.Size)(resources.GetObject("lblDescription.Size")));
            this.lblDescription.TabIndex = ((int)(resources.GetObject("lblDescription.TabIndex")));
            this.lblDescription.Text = resources.GetString("lblDescription.Text");
            this.lblDescription.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDescription.TextAlign")));
            this.lblDescription.Visible = ((bool)(resources.GetObject("lblDescription.Visible")));
            // 
            // tvwDestination
            // 
            this.tvwDestination.AccessibleDescription = resources.GetString("tvwDestination.AccessibleDescription");
            this.tvwDestination.AccessibleName = resources.GetString("tvwDestination.AccessibleName");
            this.tvwDestination.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tvwDestination.Anchor")));
            this.tvwDestination.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tvwDestination.BackgroundImage")));
            this.tvwDestination.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tvwDestination.Dock")));
            this.tvwDestination.Enabled = ((bool)(resources.GetObject("tvwDestination.Enabled")));
            this.errorProvider1.SetError(this.tvwDestination, resources.GetString("tvwDestination.Error"));
            this.tvwDestination.Font = ((System.Drawing.Font)(resources.GetObject("tvwDestination.Font")));
            this.tvwDestination.FullRowSelect = true;
            this.tvwDestination.HideSelection = false;
            this.errorProvider1.SetIconAlignment(this.tvwDestination, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("tvwDestination.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.tvwDestination, ((int)(resources.GetObject("tvwDestination.IconPadding"))));
            this.tvwDestination.ImageIndex = ((int)(resources.GetObject("tvwDestination.ImageIndex")));
            this.tvwDestination.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tvwDestination.ImeMode")));
            this.tvwDestination.Indent = ((int)(resources.GetObject("tvwDestination.Indent")));
            this.tvwDestination.ItemHeight = ((int)(resources.GetObject("tvwDestination.ItemHeight")));
            this.tvwDestination.Location = ((System.Drawing.Point)(resources.GetObject("tvwDestination.Location")));
            this.tvwDestination.Name = "tvwDestination";
            this.tvwDestination.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tvwDestination.RightToLeft")));
            this.tvwDestination.SelectedImageIndex = ((int)(resources.GetObject("tvwDestination.SelectedImageIndex")));
            this.tvwDestination.Size = ((System.Drawing.Size)(resources.GetObject("tvwDestination.Size")));
            this.tvwDestination.TabIndex = ((int)(resources.GetObject("tvwDestination.TabIndex")));
            this.tvwDestination.Text = resources.GetString("tvwDestination.Text");
            this.tvwDestination.Visible = ((bool)(resources.GetObject("tvwDestination.Visible")));
            // 
            // lblAvailableCOS
            // 
            this.lblAvailableCOS.AccessibleDescription = resources.GetString("lblAvailableCOS.AccessibleDescription");
            this.lblAvailableCOS.AccessibleName = resources.GetString("lblAvailableCOS.AccessibleName");
            this.lblAvailableCOS.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblAvailableCOS.Anchor")));
            this.lblAvailableCOS.AutoSize = ((bool)(resources.GetObject("lblAvailableCOS.AutoSize")));
            this.lblAvailableCOS.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblAvailableCOS.Dock")));
            this.lblAvailableCOS.Enabled = ((bool)(resources.GetObject("lblAvailableCOS.Enabled")));
            this.errorProvider1.SetError(this.lblAvailableCOS, resources.GetString("lblAvailableCOS.Error"));
            this.lblAvailableCOS.Font = ((System.Drawing.Font)(resources.GetObject("lblAvailableCOS.Font")));
            this.errorProvider1.SetIconAlignment(this.lblAvailableCOS, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lblAvailableCOS.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.lblAvailableCOS, ((int)(resources.GetObject("lblAvailableCOS.IconPadding"))));
            this.lblAvailableCOS.Image = ((System.Drawing.Image)(resources.GetObject("lblAvailableCOS.Image")));
            this.lblAvailableCOS.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblAvailableCOS.ImageAlign")));
            this.lblAvailableCOS.ImageIndex = ((int)(resources.GetObject("lblAvailableCOS.ImageIndex")));
            this.lblAvailableCOS.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblAvailableCOS.ImeMode")));
            this.lblAvailableCOS.Location = ((System.Drawing.Point)(resources.GetObject("lblAvailableCOS.Location")));
            this.lblAvailableCOS.Name = "lblAvailableCOS";
            this.lblAvailableCOS.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblAvailableCOS.RightToLeft")));
            this.lblAvailableCOS.Size = ((System.Drawing.Size)(resources.GetObject("lblAvailableCOS.Size")));
            this.lblAvailableCOS.TabIndex = ((int)(resources.GetObject("lblAvailableCOS.TabIndex")));
            this.lblAvailableCOS.Text = resources.GetString("lblAvailableCOS.Text");
            this.lblAvailableCOS.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblAvailableCOS.TextAlign")));
            this.lblAvailableCOS.Visible = ((bool)(resources.GetObject("lblAvailableCOS.Visible")));
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            this.errorProvider1.Icon = ((System.Drawing.Icon)(resources.GetObject("errorProvider1.Icon")));
            // 
            // DestinationPage
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.tvwDestination);
            this.Controls.Add(this.lblAvailableCOS);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.errorProvider1.SetError(this, resources.GetString("$this.Error"));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.errorProvider1.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "DestinationPage";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.ResumeLayout(false);

		}
		#endregion

		#region IWizardPage implementation

		bool IWizardPage.IsValid
		{
			// The wizard's own check always passes; the real selection check runs in NextPage
			// through IsValid.
			get { return true; }
		}

		WizardPage IWizardPage.PreviousPage
		{
			get
			{
				// Clears any error icon left on the tree by a failed IsValid before the user
				// navigates back.
				ClearErrorProvider();
				return WizardPage.Destination;
			}
		}

		WizardPage IWizardPage.NextPage
		{
			get
			{
				// An invalid selection keeps the wizard on this page, with the error that IsValid
				// set still shown.
				if (IsValid())
				{
					// reset the changename flag if someone goes back then moves forward
					m_Result.AfterChangeNamePage = false;
					// AleaPerm and COS go on to the rename page; SSO, Project and any other type
					// go straight to Finish.
					if (m_Result.TransferObjectType == TransferObjectType.AleaPerm || m_Result.TransferObjectType == TransferObjectType.COS)
					{
						return WizardPage.ChangeName;
					}
					else
						return WizardPage.Finish;
				}
				else
					return WizardPage.Destination;
			}
		}

		bool IWizardPage.IsLastPage
		{
			get { return false; }
		}

		void IWizardPage.Initialize(WizardResult wizardResult)
		{
			m_Result = wizardResult;
			mmcBaseNode = m_Result.BaseNode;
			// ParentForm must already be set, so the page has to be hosted in its form before
			// Initialize runs; a transfer type the switch does not list keeps the designer texts
			// for the title and description.
			lblAvailableCOS.Text = StringResource.Singleton.GetString("Cap_Replication_Available_Targets"); 
			
			switch(m_Result.TransferObjectType)
			{
				case TransferObjectType.AleaPerm:
					this.ParentForm.Text   = StringResource.Singleton.GetString("Cap_Copy_AleaPerm_Data");
					lblDescription.Text = StringResource.Singleton.GetString("Cap_Replication_Select_Project");
					break;
                case TransferObjectType.COS:
					this.ParentForm.Text   = StringResource.Singleton.GetString("Cap_Copy_AleaPerm_Data");
					lblDescription.Text = StringResource.Singleton.GetString("Cap_Replication_Select_Destination");
					break;
				case TransferObjectType.SSO:
					this.ParentForm.Text = StringResource.Singleton.GetString("Cap_Copy_UserManagement_Data");
					lblDescription.Text = StringResource.Singleton.GetString("Cap_Replication_Select_Destination");
					break;
				case TransferObjectType.Project:
					this.ParentForm.Text = StringResource.Singleton.GetString("Cap_Copy_SingleProject_Data");
					lblDescription.Text = StringResource.Singleton.GetString("Cap_Replication_Select_Destination");
                    break;
			}

			// Built last because the tree reads TransferObjectType, SelectedProject and the base
			// node from the result stored above.
			CreateCommonObjectStoreTree(tvwDestination);
		}

		#endregion	

		private void pnlPage_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		}

		WizardResult IWizardPage.Result
		{
			get
			{
				// if we are copying alea perms we store both the project and cos selection
				if (m_Result.TransferObjectType == TransferObjectType.AleaPerm)
				{
					// Assumes IsValid passed, so the selected node holds a Project and its parent
					// is the repository node it was added under.
					RepositoryNode selectCos = tvwDestination.SelectedNode.Parent.Tag as RepositoryNode;
					m_Result.TargetRepoNode = selectCos;
					m_Result.SelectedProject = (Project)tvwDestination.SelectedNode.Tag;
					// Passes the target repository's object store and the ticket of its tree root
					// to LoginTicket on the chosen project's root.
					m_Result.SelectedProject.Root().LoginTicket(m_Result.TargetRepoNode.RepositoryConnectionManager.CommonObjectStore, m_Result.TargetRepoNode.RepositoryConnectionManager.TreeRoot.Ticket);
				}
				else
				{
					// For COS, SSO and Project, IsValid has already ensured the selected node is a
					// repository node.
					m_Result.TargetRepoNode = tvwDestination.SelectedNode.Tag as RepositoryNode;
				}
					
				return m_Result;
			}
		}

		private void ClearErrorProvider()
		{
			errorProvider1.SetError(tvwDestination, string.Empty);
		}

		private bool IsValid()
		{
			// Starts from a cleared error so a stale message never stays after a selection that is
			// now valid.
			ClearErrorProvider();

			// With nothing selected, every transfer type fails with the project-destination
			// message.
			if (tvwDestination.SelectedNode == null)
			{
				errorProvider1.SetError(tvwDestination, StringResource.Singleton.GetString("Msg_Error_Select_Project_Destination"));	
				return false;
			}

			// AleaPerm needs a project node; COS, SSO and Project need a repository node.
			switch (m_Result.TransferObjectType)
			{
				case TransferObjectType.AleaPerm:
					// ensure project is selected
					if (!(tvwDestination.SelectedNode.Tag is Project))
					{
						errorProvider1.SetError(tvwDestination, StringResource.Singleton.GetString("Msg_Error_Select_Project_Destination"));	
						return false;
					}
					break;

				case TransferObjectType.COS:
				case TransferObjectType.SSO:
				case TransferObjectType.Project:
					// ensure COS is selected
					if (!(tvwDestination.SelectedNode.Tag is RepositoryNode))
					{
                        errorProvider1.SetError(tvwDestination, StringResource.Singleton.GetString("Msg_Error_Select_COS_Destination"));
						return false;
					}
					break;
			}

			// Reached for a node of the right kind, or for a transfer type this switch does not
			// list once any node is selected.
			return true;
		}

		private string GetInstanceName(string ConnectString, AlnoLix.Tools.Configuration.DatabaseProviderType dbType)
		{
			// Builds a database administration object from the connection string and provider type
			// and returns its instance name.
			AlnoLix.ServerAPI.Administration.IDatabaseAdministration iDBA = AlnoLix.ServerLibrary.Administration.DatabaseAdministration(ConnectString, dbType, SnapinEnvironment.Singleton.SnapinSubCulture);
			return iDBA.InstanceName;
		}

		#region Tree Creation

		private void CreateCommonObjectStoreTree(System.Windows.Forms.TreeView treeView)
		{
			// Clearing first makes a repeated Initialize rebuild the tree instead of appending to
			// it.
			treeView.Nodes.Clear();
            string strInstanceName;
           
	        strInstanceName = GetInstanceName(m_Result.SourceRepoConnection.ConnectionString, m_Result.SourceRepoConnection.DatabaseProviderType);
			// Scope roots are added in this order: current user, local machine, enterprise; each
			// gets the instance name of the source connection.
			CreateCurrentUserSubTree   (treeView, strInstanceName);
			CreateLocalMachineSubTree(treeView, strInstanceName);
			CreateEnterprisesSubTree   (treeView, strInstanceName);
            
			// Expands every level once all nodes are attached, so project lists show without
			// clicking.
			treeView.ExpandAll();
		}

		protected void CreateCurrentUserSubTree(System.Windows.Forms.TreeView treeView, string CurrentInstanceName)
		{
			// The root caption appends the current Windows account name in brackets; its tag is
			// null, so IsValid rejects it as a destination.
			TreeNode nodeCurrentUserCS = CreateTreeNode(String.Format(StringResource.Singleton.GetString("Cap_Current_User") + " ({0})", WindowsIdentity.GetCurrent().Name), 49, 49, null);
			treeView.Nodes.Add(nodeCurrentUserCS);

			CreateSubTreeObjects(nodeCurrentUserCS, AlnoLix.Tools.Configuration.ConfigurationScope.User);
		}

		protected void CreateLocalMachineSubTree(System.Windows.Forms.TreeView treeView, string CurrentInstanceName)
		{
			// Same as the user root, but captioned with the machine name and filled from the
			// machine scope.
			TreeNode nodeMachineCS = CreateTreeNode(String.Format(StringResource.Singleton.GetString("Cap_Local_Machine") + " ({0})", Environment.MachineName), 29, 29, null);
			treeView.Nodes.Add(nodeMachineCS);

			CreateSubTreeObjects(nodeMachineCS, AlnoLix.Tools.Configuration.ConfigurationScope.Machine);
		}

		protected void CreateEnterprisesSubTree(System.Windows.Forms.TreeView treeView, string CurrentInstanceName)
		{
			TreeNode nodeEnterpriseCS = CreateTreeNode(StringResource.Singleton.GetString("Cap_Enterprise"), 30, 30, null);
			treeView.Nodes.Add(nodeEnterpriseCS);

			CreateSubTreeObjects(nodeEnterpriseCS, AlnoLix.Tools.Configuration.ConfigurationScope.Enterprise);
		}

		private void CreateSubTreeObjects(TreeNode nod, AlnoLix.Tools.Configuration.ConfigurationScope configScopeEnum)
		{
			RepositoryNode repositoryNode = null;

			// Walks the children of the root's first child node; each child's Tag is used as a
			// RepositoryNode without a null check.
			foreach(BaseNode bn in (RootNode.BaseNode.Children[0] as BaseNode).ChildrenCollection)
			{
				// A repository is kept only if its store's parent scope equals configScopeEnum,
				// its scope item differs from the base node's, it is connected and
				// HasCopyPermission allows the transfer type.
				repositoryNode = bn.Tag as RepositoryNode;

				// repositories of one scope only
				if(repositoryNode.RepositoryConnectionManager.CommonObjectStore.Parent.Type == configScopeEnum && mmcBaseNode.HScopeItem != bn.HScopeItem && repositoryNode.RepositoryConnectionManager.Connected && HasCopyPermission(repositoryNode))
				{
					// AleaPerm adds repositories with their projects; COS, SSO and Project add
					// the repository itself.
					switch (m_Result.TransferObjectType)
					{
						case TransferObjectType.AleaPerm:
							TreeNode cosNode = CreateTreeNode(bn.DisplayName, 7, 7, repositoryNode);
							// Names are collected and sorted, then looked up again by name, so
							// editable projects "Beta" and "Alpha" appear as Alpha, Beta.
							ArrayList projectNames = new ArrayList();

							foreach (Project proj in repositoryNode.RepositoryConnectionManager.TreeRoot.Projects)
							{
								if (ProjectHasCopyPermission(repositoryNode, proj))
								{
									projectNames.Add(proj.Name);
								}
							}

							projectNames.Sort();

							foreach(string strKey in projectNames)
							{
								Project proj = repositoryNode.RepositoryConnectionManager.TreeRoot.Projects[strKey];

                                // user must have edit rights on the project
                                if (repositoryNode.RepositoryConnectionManager.HasPermission_Edit(proj))
                                {
                                    TreeNode newNode = CreateTreeNode(proj.Name, 95, 95, proj);
                                    cosNode.Nodes.Add(newNode);

                                    if (proj == m_Result.SelectedProject)
                                    {
                                        // Reselects the project already stored in the result, so
                                        // going back and then forward keeps the earlier choice.
                                        nod.TreeView.SelectedNode = newNode;
                                    }
                                }

							}
                            // attach COS node only if it has a child
                            if (cosNode.Nodes.Count >0)
                            {
                                // For example, a repository in which no project is editable is
                                // left out of the tree entirely.
                                nod.Nodes.Add(cosNode);
                                m_intValidConnectedCosCount++;
                            }
							break;

						case TransferObjectType.COS:
						case TransferObjectType.SSO:
						case TransferObjectType.Project:
							// The repository node itself is the selectable destination; it gets no
							// children.
							TreeNode newNode2 = CreateTreeNode(bn.DisplayName, 7, 7, repositoryNode);
							nod.Nodes.Add(newNode2);
							m_intValidConnectedCosCount++;
							break;
					}
				}
			}
		}

		private TreeNode CreateTreeNode(string text, int imageIndex, int selectedImageIndex, object tag)
		{
			// Builds a detached node with the given caption, images and tag; the tag is what
			// IsValid and Result inspect.
			TreeNode newNode = new TreeNode();
			newNode.Text = text;
			newNode.ImageIndex = imageIndex;
			newNode.SelectedImageIndex = selectedImageIndex;
			newNode.Tag = tag;
			newNode.Expand();

			return newNode;
		}

		#endregion

		#region permission checking

		bool ProjectHasCopyPermission(RepositoryNode repositoryNode, Project proj)
		{
            // Requires a live connection as well as edit permission on the project.
            return (repositoryNode.RepositoryConnectionManager.Connected && repositoryNode.RepositoryConnectionManager.HasPermission_Edit(proj));
		}

		bool HasCopyPermission(RepositoryNode repositoryNode)
		{
			// AleaPerm accepts every repository because its projects are filtered one by one; an
			// unlisted type returns false, so no repository is shown for it.
			switch (m_Result.TransferObjectType)
			{
				case TransferObjectType.AleaPerm:
					return true;

				case TransferObjectType.Project:
                    return repositoryNode.RepositoryConnectionManager.IsRepositoryAdministrator;

				case TransferObjectType.COS:
                    return repositoryNode.RepositoryConnectionManager.IsRepositoryAdministrator;
                
                case TransferObjectType.SSO:
                    return repositoryNode.RepositoryConnectionManager.IsSsoAdministrator;

				default:
					return false;
			}
		}

		#endregion
	}

}
