/*
 * Wraps one Alea as an MMC scope node whose result pane is a permission-management control, and
 * connects its context menu, double-click, show, deselect and help notifications to handlers in
 * this class. The constructor builds the FormNode and immediately adds it under the parent's MMC
 * node. Just before each menu item is displayed, its Popup handler recomputes Enabled from
 * repository permissions or administrator status. The menu command handlers forward to the
 * GuiCommand methods that do the work. Edits to the alea follow a checkout, change, checkin
 * sequence. Rename and delete also run inside a transaction on the alea's root, and a committed
 * delete raises DeleteAlea with the alea's ID.
 */
using System;
using Ironring.Management.MMC;
using QuateTo.Controls;
using QuateTo.Tools;
using AlnoLix.Controls;
using AlnoLix.Resource;
using AlnoLix.Tools;
using AlnoLix.Tree;
using AlnoLix.Admin.SnapIn.TransferWizard;

namespace AlnoLix.Admin.SnapIn 
{
	public class AleaNode 
	{
		/// <summary>
		/// Parent node; it supplies the MMC node and snap-in, the repository connection used for
		/// permission checks, and the ObjectTreeRoot used to roll back a failed delete.
		/// </summary>
		private AleasNode2 m_refAleasNode;
		private FormNode m_refFormNode;
		private Alea m_refAlea;

		/// <summary>
		/// Assigned in OnShowEventHandler, so it stays null until the node has been shown at least
		/// once.
		/// </summary>
		private ctlPermissionManagement m_ctlPermissionManagement;

		public delegate void DeleteAleaHandler(object sender, AleaNodeEventArgs e);
		/// <summary>
		/// Raised only after a delete has committed and the MMC node has been removed; the
		/// arguments carry this node and the alea ID as a string.
		/// </summary>
		public event DeleteAleaHandler DeleteAlea;
		
		/// <summary>
		/// Held as fields so the Popup handlers can set Enabled on the same item instances that
		/// were added to the node.
		/// </summary>
		private MenuItem				m_mnuDelete;
		private MenuItem				m_mnuRename;
		private MenuItem				m_mnuCopy;
		private MenuItem				m_mnuExport;


		#region event firing methods

		private void OnDeleteAlea(AleaNode aleaNode, string sAleaID) 
		{
			if (DeleteAlea != null) 
			{
				DeleteAlea(this, new AleaNodeEventArgs(aleaNode, sAleaID));
			}
		}
		#endregion event firing methods

		#region Constructors and initialization

		/// <summary>
		/// Constructor for the AleaNode class. Creates a node for a certain alea and
		/// initializes the object and UI controls based on the items passed to the constructor
		/// </summary>
		/// <param name="aleasNode">An AleasNode2 the AleaNode is child of</param>
		/// <param name="alea">A certain Alea the AleaNode represents</param>
		public AleaNode(AleasNode2 aleasNode, Alea alea) 
		{
			this.m_refAleasNode = aleasNode;
			this.m_refAlea = alea;

			// CreateBaseNode reads both m_refAleasNode and m_refAlea, so they must be assigned
			// before this call.
			this.CreateBaseNode();

			// The node joins the scope tree only here, after its menus and handlers are already
			// attached.
			m_refAleasNode.MMCNode.AddChild(m_refFormNode);
		}

		/// <summary>
		/// Creates the MMC Node and initializes some base properties
		/// </summary>
		protected void CreateBaseNode() 
		{
			m_refFormNode = new FormNode(m_refAleasNode.MMCNode.Snapin);
			// Tag points back to this wrapper, so code that holds only the MMC node can reach the
			// AleaNode.
			m_refFormNode.Tag = this;
			m_refFormNode.DisplayName = m_refAlea.Name;
			// The result-pane control is given by type; OnShowEventHandler and
			// BeforeMenuDeleteShow later cast UserControl back to this type.
			m_refFormNode.ControlType = typeof(ctlPermissionManagement);
			NodeImages.SetIcon(m_refFormNode, Resource.Images.AleaBW);

			//Assiciate Events
			m_refFormNode.OnDblClickEvent += new NodeNotificationHandler(m_refFormNode_OnDblClickEvent);
			m_refFormNode.OnShowEvent +=new NodeNotificationHandler(OnShowEventHandler);
			m_refFormNode.OnDeselectScopeEvent += new NodeNotificationHandler(m_refFormNode_OnDeselectScopeEvent);

			// Properties Menu
			MenuItem mnuOpen = new MenuItem(
				StringResource.Singleton.GetString("Mnu_Snapin_AleaNode_Properties"), 
				string.Empty,
				new MenuCommandHandler(this.PropertiesHandler));

			// The Properties item gets no Popup handler, so nothing here ever disables it; the
			// separator sets it apart from the commands that follow.
			this.m_refFormNode.AddTopMenuItem(mnuOpen);
			this.m_refFormNode.AddTopMenuItem(MenuItem.CreateSeparator());

			// Delete
			m_mnuDelete = new MenuItem(
				StringResource.Singleton.GetString("Mnu_Snapin_AleaNode_Delete"), 
				string.Empty,
				new MenuCommandHandler(this.DeleteHandler));
			m_mnuDelete.Popup += new System.EventHandler(m_mnuDelete_Popup);
			this.m_refFormNode.AddTopMenuItem(m_mnuDelete);

			
			// Rename
			m_mnuRename = new MenuItem(
				StringResource.Singleton.GetString("Mnu_Snapin_AleaNode_Rename")+"...", 
				string.Empty,
				new MenuCommandHandler(this.RenameHandler));
			m_mnuRename.Popup += new System.EventHandler(m_mnuRename_Popup);
			this.m_refFormNode.AddTopMenuItem(m_mnuRename);

			
			// Copy
			m_mnuCopy = new MenuItem(
				StringResource.Singleton.GetString("Mnu_Snapin_AleaNode_Copy"), 
				string.Empty,
				new MenuCommandHandler(this.CopyHandler));
			m_mnuCopy.Popup += new System.EventHandler(m_mnuCopy_Popup);
			this.m_refFormNode.AddTopMenuItem(m_mnuCopy);

			
			// Export
			m_mnuExport = new MenuItem(
				StringResource.Singleton.GetString("Mnu_Snapin_AleaNode_Export"), 
				string.Empty,
				new MenuCommandHandler(this.ExportHandler));
			m_mnuExport.Popup += new System.EventHandler(m_mnuExport_Popup);
			this.m_refFormNode.AddTopMenuItem(m_mnuExport);

			this.m_refFormNode.OnContextHelpEvent += new NodeNotificationHandler(this.refFormNode_OnContextHelpEvent);
		}
		#endregion Constructors and initialization

		#region Function to do stuff.

		/// <summary>
		/// With Edit permission the alea is checked out and shown in an editable dialog; without
		/// it, a read-only dialog is shown and nothing is written back. Example: Edit granted, user
		/// presses OK, so the name and description are copied into the alea and checked in. If the
		/// user presses Cancel instead, the checkout is undone.
		/// </summary>
		[GuiCommand]
		private void AleaProperties() 
		{
			try
			{
				DWFormsUtilities.SetClientBusy();
				
				frmNameDescription frmAleaProperties;

				// check if the user has permissions
				if (this.m_refAleasNode.RepoConnection.HasPermission(
					this.m_refAlea, PermissionID.ObjectPermission.Edit)) 
				{
					try 
					{
						// If checkout fails, the method returns before any dialog exists; the
						// finally block still resets the busy state.
						this.m_refAlea.Checkout(true);
					} 
					catch (Exception e) 
					{
						SnapinEnvironment.Singleton.MessageStack.Add(e);
						SnapinEnvironment.Singleton.Messages.Error(Resource.Strings_Snapin.Error_AleaProperties);

						return;
					}

					frmAleaProperties = 
						new frmNameDescription(StringResource.Singleton.GetString("Cap_AleaProperties"), FormMode.Edit, 
						SnapinEnvironment.Singleton.AleaNameMaxLength,
						SnapinEnvironment.Singleton.AleaDescriptionMaxLength, null);

					// Set the name and Description
					frmAleaProperties.ObjectName= this.m_refAlea.Name;
					frmAleaProperties.ObjectDescription= this.m_refAlea.Description;

					if (frmAleaProperties.ShowDialog() == System.Windows.Forms.DialogResult.OK) 
					{
						// User clicked OK and pressed the checkin button

						// Refresh the new name, description and description
						this.m_refAlea.Name = frmAleaProperties.ObjectName;
						this.m_refAlea.Description = frmAleaProperties.ObjectDescription;

						try 
						{
							this.m_refAlea.Checkin(true);
						}
						catch (Exception e) 
						{
							// Undoes the checkout so the alea does not stay checked out after a
							// failed checkin.
							this.m_refAlea.UndoCheckout(false);
							SnapinEnvironment.Singleton.MessageStack.Add(e);
							SnapinEnvironment.Singleton.Messages.Error(Resource.Strings_Snapin.Error_AleaProperties);

							return;
						}
					}
					else 
					{
						// User clicked on cancel
						try 
						{
							// Errors from undoing the checkout after Cancel are discarded and the
							// user sees no message.
							this.m_refAlea.UndoCheckout(true);
						}
						catch (Exception)
						{
						}
					}
				}
				else 
				{
					frmAleaProperties = 
						new frmNameDescription(StringResource.Singleton.GetString("Cap_ProjectProperties"), FormMode.View, 
						SnapinEnvironment.Singleton.AleaNameMaxLength,
						SnapinEnvironment.Singleton.AleaDescriptionMaxLength, null);

					// Set the name and Description
					frmAleaProperties.ObjectName= this.m_refAlea.Name;
					frmAleaProperties.ObjectDescription= this.m_refAlea.Description;

					// View mode: the dialog result is ignored and the alea is left unchanged.
					frmAleaProperties.ShowDialog();
				}

				frmAleaProperties.Dispose();
				frmAleaProperties = null;
			} 
			catch (Exception e) 
			{
				// something went wrong
				SnapinEnvironment.Singleton.MessageStack.Add(e);
				SnapinEnvironment.Singleton.Messages.Error(Resource.Strings_Snapin.Error_AleaProperties);
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}

		[GuiCommand]
		private void RenameAlea() 
		{
			try
			{
				DWFormsUtilities.SetClientBusy();
				
				// Both the alea and its project are refreshed first, so the name list below
				// reflects the repository's current state.
				this.m_refAlea.Refresh();
				System.Collections.ArrayList existingAleas = new System.Collections.ArrayList();
				this.m_refAlea.Project.Refresh();
				// Collects the names of the project's other aleas for the rename dialog, skipping
				// every alea whose name equals the current one. Example: aleas A, B and C,
				// renaming B, gives the list [A, C].
				foreach (Alea a in m_refAlea.Project.Aleas)
				{
					if (a.Name != m_refAlea.Name) 
					{
						existingAleas.Add(a.Name);
					}
				}

				// call the dialog to set a new name
                using (frmRename frmRenameAlea = new frmRename(StringResource.Singleton.GetString("Cap_RenameAlea"), SnapinEnvironment.Singleton.AleaNameMaxLength, null, m_refAlea.Name, existingAleas))
				{

					// check if ok was clicked
					if (frmRenameAlea.ShowDialog() == System.Windows.Forms.DialogResult.OK) 
					{
						// Checkout, rename and checkin share one transaction on the root, so a
						// failure at any step can be rolled back as a whole.
						m_refAlea.Root().BeginTransaction();
						m_refAlea.Checkout(true);
						m_refAlea.Name = frmRenameAlea.NewName;
						m_refAlea.Checkin(true);
						m_refAlea.Root().CommitTransaction();

						// make the changes visible
						this.m_refFormNode.DisplayName = m_refAlea.Name;
					}
				}
			} 
			catch (Exception e) 
			{
				// A transaction exists only if the failure happened after BeginTransaction; errors
				// from the refreshes or the dialog leave none open.
				if (m_refAlea.Root().InTransaction())
				{
					m_refAlea.Root().RollbackTransaction();
				}
				// Refresh drops the in-memory name change, so the alea again matches the
				// repository.
				this.m_refAlea.Refresh();

				// Something went wrong
				SnapinEnvironment.Singleton.MessageStack.Add(e);
				// DisplayName still holds the old name here, because it is updated only after a
				// successful commit.
				SnapinEnvironment.Singleton.Messages.Error(Resource.Strings_Snapin.Error_RenameAlea, this.m_refFormNode.DisplayName);
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}

		/// <summary>
		/// Called to delete the alea. Asks the user for confirmation
		/// </summary>
		[GuiCommand]
		private void DeleteSingleAlea() 
		{
			// Ask the user
			if (SnapinEnvironment.Singleton.Messages.Question(Resource.Strings_Snapin.Question_DeleteAlea, this.m_refFormNode.DisplayName) != QuestionResult.Yes) 
			{
				// if he hits no, do nothing
				return;
			}

			try
			{
				DWFormsUtilities.SetClientBusy();
				
				// get the ID of the alea and start a transaction
				string aleaId = string.Empty;
				// The transaction starts before any change, so the recursive checkout, delete and
				// checkin below all commit together or roll back together.
				this.m_refAlea.Root().BeginTransaction();
				aleaId = this.m_refAlea.ID.ToString();

					// Checks out, deletes and checks in the alea together with its contents, then
					// commits; the MMC node is removed only after the commit.
					this.m_refAlea.CheckoutRecursive(false, true);
					this.m_refAlea.DeleteRecursive(true);
					this.m_refAlea.CheckinRecursive(true);

					// commit all changes
					this.m_refAlea.Root().CommitTransaction();

					// make the delete of the note visible
					this.m_refFormNode.Remove(false);

					// Fires after the MMC node is removed, using the ID captured before the
					// delete.
					OnDeleteAlea(this, aleaId);

			} 
			catch (Exception e) 
			{
				// Rolls back through the parent's ObjectTreeRoot and refreshes the alea to drop
				// in-memory changes; this failure is reported as a warning, not as an error.
				m_refAleasNode.ObjectTreeRoot.RollbackTransaction();
				m_refAlea.Refresh();

				// something went wrong
				SnapinEnvironment.Singleton.MessageStack.Add(e);
				SnapinEnvironment.Singleton.Messages.Warning(Resource.Strings_Snapin.Error_DeleteAlea, this.m_refFormNode.DisplayName);
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}

		[GuiCommand]
		private void CopySingleAlea() 
		{
			try
			{
				DWFormsUtilities.SetClientBusy();
				
				// Copy passes the parent's MMC node to the wizard, while ExportSingleAlea does
				// not. Exceptions are not caught here; the finally block only resets the busy
				// state.
				TransferWizard.TransferWizard wizard = 
							new TransferWizard.TransferWizard(TransferObjectType.AleaPerm, 
							Alea.ObjectType(), 
							Alea.ID, Alea.Name, 
							this.m_refAleasNode.RepoConnection, 
							this.m_refAleasNode.MMCNode);
				wizard.ShowDialog();
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}

		[GuiCommand]
		private void ExportSingleAlea() 
		{
			try
			{
				DWFormsUtilities.SetClientBusy();
				
				// Same wizard and object arguments as copy, but without an MMC node.
				TransferWizard.TransferWizard wizard = 
						   new TransferWizard.TransferWizard(TransferObjectType.AleaPerm, 
						   Alea.ObjectType(), 
						   Alea.ID, Alea.Name, 
						   this.m_refAleasNode.RepoConnection);
				wizard.ShowDialog();
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}



		#endregion Functions to do stuff.

		#region Before Show Menu 


		private void BeforeMenuDeleteShow() 
		{
			try
			{
				DWFormsUtilities.SetClientBusy();
				
				// check if the user has permissions
				m_mnuDelete.Enabled = this.m_refAleasNode.RepoConnection.HasPermission(
					this.m_refAlea, PermissionID.ObjectPermission.Delete);

				//no deleting when list is not loaded
				ctlPermissionManagement m_ctlPermissionManagement;
				// The control may be null. Then only the permission result applies; otherwise the
				// loading state also applies.
				m_ctlPermissionManagement = (ctlPermissionManagement)this.m_refFormNode.UserControl;
				if (m_ctlPermissionManagement!=null)
				{
					m_mnuDelete.Enabled = m_mnuDelete.Enabled && !m_ctlPermissionManagement.IsLoading;
				}
			} 
			catch (Exception) 
			{
				// no permissions found. Deny actions
				m_mnuDelete.Enabled = false;
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}

		private void BeforeMenuRenameShow() 
		{
			try
			{
				DWFormsUtilities.SetClientBusy();
				
				// check if the user has permissions
				this.m_mnuRename.Enabled = this.m_refAleasNode.RepoConnection.HasPermission(
					this.m_refAlea, PermissionID.ObjectPermission.Edit);
			} 
			catch (Exception) 
			{
				// no permissions found. Deny actions
				this.m_mnuRename.Enabled = false;
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}

		/// <summary>
		/// Copy and export depend only on IsRepositoryAdministrator; any exception during the check
		/// disables the item.
		/// </summary>
		private void BeforeMenuCopyShow() 
		{
			try
			{
				DWFormsUtilities.SetClientBusy();
				
				// Copy is only allowed to Repository Administratos
				this.m_mnuCopy.Enabled = this.m_refAleasNode.RepoConnection.IsRepositoryAdministrator;
			} 
			catch (Exception) 
			{
				// no permissions found. Deny actions
				this.m_mnuCopy.Enabled = false;
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}

		private void BeforeMenuExportShow() 
		{
			try
			{
				DWFormsUtilities.SetClientBusy();
				
				// Export is only allowed to Repository Administratos
				this.m_mnuExport.Enabled = this.m_refAleasNode.RepoConnection.IsRepositoryAdministrator;
			} 
			catch (Exception) 
			{
				// no permissions found. Deny actions
				this.m_mnuExport.Enabled = false;
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}
		#endregion Before Show Menu 

		#region Midle level functions

		/// <summary>
		/// Returns the MMC enabled node
		/// </summary>
		public BaseNode BaseNode 
		{
			get 
			{
				return this.m_refFormNode;
			}
		}

		/// <summary>
		/// Returns the content Alea object
		/// </summary>
		public Alea Alea 
		{
			get 
			{
				return this.m_refAlea;
			}
		}

		/// <summary>
		/// Runs whenever the node is shown. It reads the current result-pane control, sets its
		/// system-user visibility, initializes it from this alea, subscribes to HelpClicked, and
		/// then starts LoadData.
		/// </summary>
		private void OnShowEventHandler(object sender, NodeEventArgs args) 
		{
			//Set up Security Management
			m_ctlPermissionManagement = (ctlPermissionManagement)this.m_refFormNode.UserControl;
			m_ctlPermissionManagement.ShowSystemUser = SnapinEnvironment.Singleton.ShowSystemUser;
			// InitializeFrom comes before LoadData so the control knows which alea to load
			// permissions for.
			this.m_ctlPermissionManagement.InitializeFrom(this.m_refAlea, SnapinEnvironment.Singleton.ProductName, null);
			m_ctlPermissionManagement.HelpClicked+=new ctlPermissionManagement.OnButtonHelp(ctlPermissionManagement_OnButtonHelp);
            try
            {
                DWFormsUtilities.SetClientBusy();
                // Load Permissions asynchronously
                m_ctlPermissionManagement.LoadData();
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
		}

		/// <summary>
		/// Opens the properties dialog.
		/// </summary>
		protected void PropertiesHandler(object sender, BaseNode arg)
		{
			this.AleaProperties();
		}

		/// <summary>
		/// Deletes the alea
		/// </summary>
		protected void DeleteHandler(object sender, BaseNode arg) 
		{
			this.DeleteSingleAlea();
		}

		protected void RenameHandler(object sender, BaseNode arg) 
		{
			this.RenameAlea();
		}

		protected void CopyHandler(object sender, BaseNode arg) 
		{
			this.CopySingleAlea();
		}

		protected void ExportHandler(object sender, BaseNode arg) 
		{
			this.ExportSingleAlea();
		}

		#endregion Middle level functions


		#region Control event handling

		
		private void refFormNode_OnContextHelpEvent(object sender, NodeEventArgs args)
		{
            HelpProvider.Singleton.ShowHelp(QuateTo.Controls.HelpTopics.AleaProperties_General);
		}
		
		private void ctlPermissionManagement_OnButtonHelp(object sender, AlnoLix.Controls.ctlPermissionManagement.PermissionEventArgs e)
		{
			try
			{
				DWFormsUtilities.SetClientBusy();
				
				// Maps the tab on which Help was clicked to a help topic; a tab value not listed
				// shows no help.
				switch (e.PermissionControlTab)
				{
					case ctlPermissionManagement.PermissionControlTab.Select:
                        HelpProvider.Singleton.ShowHelp(QuateTo.Controls.HelpTopics.AleaProperties_Permissions);
						break;
							
					case ctlPermissionManagement.PermissionControlTab.Edit:
                        HelpProvider.Singleton.ShowHelp(QuateTo.Controls.HelpTopics.AleaProperties_Permissions_Edit);
						break;
							
					case ctlPermissionManagement.PermissionControlTab.Effective:
                        HelpProvider.Singleton.ShowHelp(QuateTo.Controls.HelpTopics.AleaProperties_Permissions_Effective);
						break;

					case ctlPermissionManagement.PermissionControlTab.Statistics:
                        HelpProvider.Singleton.ShowHelp(QuateTo.Controls.HelpTopics.AleaProperties_Permissions_Statistics);
						break;						
				}			
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}

		private void RepositorySecurity_BeforeLoadStart()
		{
		}


		private void m_refFormNode_OnDblClickEvent(object sender, NodeEventArgs args)
		{
			// Double-click opens the same properties flow as the Properties menu item.
			this.AleaProperties();
		}

		private void m_refFormNode_OnDeselectScopeEvent(object sender, NodeEventArgs args)
		{
			try
			{
				// Stops the permission load when the node loses selection; any exception is
				// ignored, including the one thrown when the node was never shown and the control
				// field is still null.
				m_ctlPermissionManagement.StopLoad();
			}
			catch
			{}
		}

		#endregion

		#region Menu Event Handler
		/// <summary>
		/// Each Popup handler refreshes its item's Enabled state just before the menu is displayed.
		/// </summary>
		private void m_mnuDelete_Popup(object sender, System.EventArgs e)
		{
			this.BeforeMenuDeleteShow();
		}

		private void m_mnuRename_Popup(object sender, System.EventArgs e)
		{
			this.BeforeMenuRenameShow();
		}

		private void m_mnuCopy_Popup(object sender, System.EventArgs e)
		{
			this.BeforeMenuCopyShow();
		}

		private void m_mnuExport_Popup(object sender, System.EventArgs e)
		{
			this.BeforeMenuExportShow();
		}
		#endregion

	}
}
