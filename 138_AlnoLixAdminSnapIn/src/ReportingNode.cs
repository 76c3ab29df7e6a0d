/*
 * Represents one reporting as an MMC scope node under a ReportingsNode2 parent, hosting a
 * permission management control. The constructor builds the node with properties, delete and
 * rename menu items and attaches it to the parent. It adds a settings child and, for newer
 * projects, a database alias child. Properties, delete and rename each run a checkout/checkin
 * sequence against the repository; delete and rename run inside an object tree transaction that is
 * rolled back on failure. Delete and rename are enabled from permissions when they pop up, and a
 * successful delete raises DeleteReporting with the reporting's ID.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using QuateTo.Controls;
using QuateTo.Resources;
using AlnoLix.Controls;
using AlnoLix.Resource;
using AlnoLix.Tools;
using AlnoLix.Tree;
using Ironring.Management.MMC;
using MenuItem = Ironring.Management.MMC.MenuItem;
using HelpProvider = QuateTo.Controls.HelpProvider;

namespace AlnoLix.Admin.SnapIn
{
	#region ReportingNode
	public class ReportingNode
	{
		#region DeleteReporting

		/// <summary>
		/// Subscribers receive this node and the reporting's ID as text; the event is raised only
		/// after a delete has been committed and the node removed.
		/// </summary>
		public delegate void DeleteReportingHandler(object sender, ReportingNodeEventArgs e);

		public event DeleteReportingHandler DeleteReporting;

		private void OnDeleteReporting(ReportingNode reportingNode, string sReportingID)
		{
			if (DeleteReporting != null)
			{
				DeleteReporting(this, new ReportingNodeEventArgs(reportingNode, sReportingID));
			}
		}

		#endregion

		#region Fields

		private ReportingsNode2		m_refReportingsNode;

		// MMC
		private FormNode			m_refFormNode;

		// Object
		private Reporting			m_refReporting;

		// Controls
		private ctlPermissionManagement m_ctlPermissionManagement;

		// Menu
		private	MenuItem			m_refDeleteMenuItem;
		private	MenuItem			m_refRenameMenuItem;

		private ReportingSettingNode	m_nodReportingSetting;
		private ManageDatabaseAliasesNode m_refManageDatabaseAliasesNode; 
		/// <summary>
		/// Projects whose UpgradeVersion is below this value get no database alias child; for
		/// example, version 1 shows only the settings child, while version 2 or higher shows both.
		/// </summary>
		private int  m_MinimumProjectVersionForDataBaseAliases = 2;

		#endregion

		#region Constructor

		public ReportingNode(ReportingsNode2 reportingsNode, Reporting reporting)
		{
			m_refReportingsNode		= reportingsNode;
			m_refReporting			= reporting;
			
			// The base node must exist before it is added to the parent and before the children
			// are attached to it.
			CreateBaseNode(reporting.TypeEnum == EReportingType.ApplicationStudio);
			
			m_refReportingsNode.MMCNode.AddChild(m_refFormNode);

			m_nodReportingSetting = new ReportingSettingNode(this, m_refReporting);
			
			m_refFormNode.AddChild(m_nodReportingSetting.MMCNode);
			if(reporting.Project.UpgradeVersion >= m_MinimumProjectVersionForDataBaseAliases)
			{
				m_refManageDatabaseAliasesNode = new ManageDatabaseAliasesNode(this , m_refReporting);  
				m_refFormNode.AddChild(m_refManageDatabaseAliasesNode.MMCNode);
			}
		}

		#endregion

		#region CreateBaseNode

		/// <summary>
		/// isOnVision only picks the icon: the ApplicationStudio type gets the OnVision image, and
		/// every other type gets the visual report image.
		/// </summary>
		protected void CreateBaseNode(bool isOnVision)
		{
			m_refFormNode			= new FormNode(m_refReportingsNode.MMCNode.Snapin);
			m_refFormNode.Tag		= this;
            m_refFormNode.DisplayName = m_refReporting.Name;
			m_refFormNode.ControlType = typeof(AlnoLix.Controls.ctlPermissionManagement);
			if (isOnVision)
			{
				NodeImages.SetIcon(m_refFormNode, Images.REPORTING_ONVISION_16);
			}
			else
			{
				NodeImages.SetIcon(m_refFormNode, Images.REPORTING_VISUALREPORT_16);
			}
			
			m_refFormNode.OnShowEvent += new NodeNotificationHandler(OnShowEventHandler);
			// Deselecting the node stops any permission loading still in progress in the hosted
			// control.
			m_refFormNode.OnDeselectScopeEvent += new NodeNotificationHandler(m_refFormNode_OnDeselectScopeEvent);
			m_refFormNode.OnDblClickEvent += new NodeNotificationHandler(m_refFormNode_OnDblClickEvent);
			
			// Menü-Eigenschaften
			var refPropertiesMenuItem			= new MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_ReportCatalog_Properties"), string.Empty, PropertiesHandler);
			m_refFormNode.AddTopMenuItem(refPropertiesMenuItem);
			m_refFormNode.AddTopMenuItem(MenuItem.CreateSeparator());
			
			// Menü - Löschen
			m_refDeleteMenuItem							= new MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_ReportCatalog_Delete"), string.Empty, DeleteHandler);
			// Delete and rename are enabled through their Popup handlers, so permissions are
			// checked again each time the menu opens.
			m_refDeleteMenuItem.Popup					+= new EventHandler(m_refDeleteMenuItem_Popup);
			m_refFormNode.AddTopMenuItem(m_refDeleteMenuItem);
			
			// Menü - Rename
			m_refRenameMenuItem							= new MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_ReportCatalog_Rename")+"...", string.Empty, RenameHandler);
			m_refRenameMenuItem.Popup					+= new EventHandler(m_refRenameMenuItem_Popup);
			m_refFormNode.AddTopMenuItem(m_refRenameMenuItem);

			//--- RepositorySecurity
			m_refFormNode.OnContextHelpEvent += new NodeNotificationHandler(this.refFormNode_OnContextHelpEvent);
		}

		#endregion
		
		#region ShowEventHandler
		
		[GuiCommand]
		private void ShowEventHandler()
		{
			try
			{
				DWFormsUtilities.SetClientBusy();

				// The control is configured and its help handler attached before LoadData starts;
				// BeforeMenuDeletePopup reads its IsLoading flag while loading runs.
				m_ctlPermissionManagement = (ctlPermissionManagement) m_refFormNode.UserControl;
				m_ctlPermissionManagement.ShowSystemUser = SnapinEnvironment.Singleton.ShowSystemUser;
				m_ctlPermissionManagement.InitializeFrom(m_refReporting, SnapinEnvironment.Singleton.ProductName,null);
				m_ctlPermissionManagement.HelpClicked += new AlnoLix.Controls.ctlPermissionManagement.OnButtonHelp(ctlPermissionManagement_OnButtonHelp);
				m_ctlPermissionManagement.LoadData();
			}
			catch(Exception e)
			{
				SnapinEnvironment.Singleton.MessageStack.Add(e);
				SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_ReportingPermissions);
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}
		#endregion

		#region ReportingProperties

		[GuiCommand]
		private void ReportingProperties()
		{
			frmNameDescriptionType dlgNameDescriptionType = null;

			try
			{
				DWFormsUtilities.SetClientBusy();

				// With Edit permission, the reporting is checked out and the dialog opens in edit
				// mode; without it, the same fields are shown in view mode and nothing is written
				// back.
				if(m_refReportingsNode.RepoConnection.HasPermission(m_refReporting, PermissionID.ObjectPermission.Edit) == true)
				{
					try
					{
						// If the checkout fails, the error is reported and the method returns
						// before any dialog is created; finally still clears the busy state.
						m_refReporting.Checkout(true);
					}
					catch(Exception exc)
					{
						SnapinEnvironment.Singleton.MessageStack.Add(exc);
						SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_ReportingProperties);
						return;
					}
					
					dlgNameDescriptionType = new frmNameDescriptionType(StringResource.Singleton.GetString("Cap_ReportingProperties"), FormMode.Edit, m_refReportingsNode.RepoConnection.GetAvailableReportingTypeNames(), SnapinEnvironment.Singleton.ReportCatalogNameMaxLength, SnapinEnvironment.Singleton.ReportCatalogDescriptionMaxLength,null);
					dlgNameDescriptionType.ObjectName = m_refReporting.Name;
					dlgNameDescriptionType.ObjectDescription = m_refReporting.Description;
					dlgNameDescriptionType.TypeName = m_refReporting.Type.Name;
					
					if(dlgNameDescriptionType.ShowDialog() == DialogResult.OK)
					{
						m_refReporting.Name = dlgNameDescriptionType.ObjectName;
						m_refReporting.Description = dlgNameDescriptionType.ObjectDescription;

						// The type is replaced only when the dialog returns a non-empty name that
						// differs from the current one; the new type is looked up by that name
						// among the object tree root's reporting types.
						if(dlgNameDescriptionType.TypeName.Length > 0 && dlgNameDescriptionType.TypeName != m_refReporting.Type.Name)
						{
							m_refReporting.Type = m_refReportingsNode.ObjectTreeRoot.TypeInfo.ReportingTypes[dlgNameDescriptionType.TypeName];
						}

						try
						{
							m_refReporting.Checkin(true);
						}
						catch(Exception exc)
						{
							SnapinEnvironment.Singleton.MessageStack.Add(exc);
							SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_ReportingProperties);
							// A failed checkin is reported, then the checkout is undone and
							// Refresh is called on the reporting, whose fields were already
							// changed above.
							m_refReporting.UndoCheckout(false);
							m_refReporting.Refresh();
							return;
						}					
					}
					else
					{
						// Quit edit
						m_refReporting.UndoCheckout(false);
					}
				}
				else
				{
					dlgNameDescriptionType = new frmNameDescriptionType(StringResource.Singleton.GetString("Cap_ProjectProperties"), FormMode.View, m_refReportingsNode.RepoConnection.GetAvailableReportingTypeNames(), SnapinEnvironment.Singleton.ReportCatalogNameMaxLength, SnapinEnvironment.Singleton.ReportCatalogDescriptionMaxLength,null);
						dlgNameDescriptionType.ObjectName = m_refReporting.Name;
						dlgNameDescriptionType.ObjectDescription = m_refReporting.Description;
						dlgNameDescriptionType.TypeName = m_refReporting.Type.Name;

						dlgNameDescriptionType.ShowDialog();
				}
			}
			finally
			{
				// The dialog is disposed on every path, including the early returns.
				if(dlgNameDescriptionType != null)
				{
					dlgNameDescriptionType.Dispose();
				}

				dlgNameDescriptionType = null;
				
				DWFormsUtilities.SetClientReady();
			}
		}

		#endregion

		#region DeleteSingleReporting
		[GuiCommand]
		private void DeleteSingleReporting()
		{
			// A reporting with folders needs two confirmations, first the not-empty warning and
			// then the normal delete question; one without folders needs only the second.
			// Declining either leaves everything unchanged.
			if(Reporting.ReportingFolders.Count > 0)
			{
				// Question 1
				if(SnapinEnvironment.Singleton.Messages.Question(Strings_Snapin.Question_DeleteReporting_NotEmpty, m_refFormNode.DisplayName) != QuestionResult.Yes)
				{
					return;
				}
			}
			// Question 0
			if(SnapinEnvironment.Singleton.Messages.Question(Strings_Snapin.Question_DeleteReporting, m_refFormNode.DisplayName) != QuestionResult.Yes)
			{
				return;
			}
			
			try
			{
				DWFormsUtilities.SetClientBusy();

				string sReportingID = String.Empty;

				m_refReportingsNode.ObjectTreeRoot.BeginTransaction();
				
				// The ID is captured as text before the recursive delete, so the DeleteReporting
				// event can still carry it afterwards.
				sReportingID = m_refReporting.ID.ToString();

				m_refReporting.CheckoutRecursive(false, true);

				// Delete reporting
				m_refReporting.DeleteRecursive(true);
				
				// Commit
				m_refReporting.CheckinRecursive(true);

				// Checkout, delete and checkin run inside one transaction on the object tree root;
				// the scope node is removed only after the commit succeeds.
				m_refReportingsNode.ObjectTreeRoot.CommitTransaction();

				// remove node from tree
				m_refFormNode.Remove(false);
				
				OnDeleteReporting(this, sReportingID);
			}
			catch(Exception exc)
			{
				// Any failure, including one from node removal or the event handlers after the
				// commit, leads to a rollback and a refresh of the reporting.
				m_refReportingsNode.ObjectTreeRoot.RollbackTransaction();
				m_refReporting.Refresh();
				
				SnapinEnvironment.Singleton.MessageStack.Add(exc);
				SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_DeleteReporting);
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}
		#endregion

		#region RenameReporting
		[GuiCommand]
		private void RenameReporting()
		{
			try
			{
				DWFormsUtilities.SetClientBusy();

				// The project is refreshed first so the list holds current names; the reporting's
				// own name is left out, and the list is passed to the rename dialog.
				ArrayList alNames = new ArrayList();
				
				((DataObjectBase) m_refReporting.Project).Refresh();
				
				foreach(Reporting oldReporting in m_refReporting.Project.Reportings)
				{
					if(oldReporting.Name != m_refReporting.Name)
					{
						alNames.Add(oldReporting.Name);
					}
				}
				
				using (frmRename dlg = new frmRename(StringResource.Singleton.GetString("Cap_RenameReporting"), SnapinEnvironment.Singleton.ReportCatalogNameMaxLength, null, m_refReporting.Name, alNames))
				{
					dlg.IgnoreHint();
					if(dlg.ShowDialog() == DialogResult.OK)
					{
						// Rename runs in its own transaction on the reporting's root; the node's
						// display name is taken from the reporting after checkin.
						m_refReporting.Root().BeginTransaction();

						m_refReporting.Checkout(true);
                        m_refReporting.Name = dlg.NewName;
						m_refReporting.Checkin(true);
						
						m_refFormNode.DisplayName = m_refReporting.Name;
						
						m_refReporting.Root().CommitTransaction();
					}					
				}					
			}
			catch(Exception exc)
			{
				// rollback transaction
				if(m_refReporting.Root().InTransaction())
				{
					// The transaction is rolled back only if one is open, because the exception
					// may come from the refresh or the dialog before BeginTransaction.
					m_refReporting.Root().RollbackTransaction();
				}
				m_refReporting.Refresh();
				
				SnapinEnvironment.Singleton.MessageStack.Add(exc);
				SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_RenameReporting);
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}
		#endregion

		#region BeforeMenuDeletePopup
		private void BeforeMenuDeletePopup()
		{
			try
			{
				DWFormsUtilities.SetClientBusy();

				// The delete permission is combined with the loading state of the permission
				// control when it exists, so the item stays disabled while loading.
				m_refDeleteMenuItem.Enabled = m_refReportingsNode.RepoConnection.HasPermission(m_refReporting, PermissionID.ObjectPermission.Delete);
				ctlPermissionManagement c = (ctlPermissionManagement) m_refFormNode.UserControl;
				if(c != null)
				{
					m_refDeleteMenuItem.Enabled = m_refDeleteMenuItem.Enabled && !c.IsLoading;
				}
			}
			catch(Exception)
			{
				// Any exception while checking permissions leaves the item disabled.
				m_refDeleteMenuItem.Enabled = false;
			}
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
		}
		#endregion

		#region BeforeMenuRenamePopup
		private void BeforeMenuRenamePopup()
		{
			try
			{
				DWFormsUtilities.SetClientBusy();

				// Rename requires Edit permission; as with delete, an exception disables the item.
				m_refRenameMenuItem.Enabled = m_refReportingsNode.RepoConnection.HasPermission(m_refReporting, PermissionID.ObjectPermission.Edit);
			}
			catch(Exception)
			{
				m_refRenameMenuItem.Enabled = false;
			}
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
		}
		#endregion
		
		#region Public Properties

		public Reporting Reporting
		{
			get{return m_refReporting;}
		}
		
		public BaseNode BaseNode
		{
			get{return m_refFormNode;}
		}

		public Guid ID
		{
			// The ID comes from the reporting object, not from the node.
			get{return m_refReporting.ID;}
		}
		#endregion

		#region Internal Event Handling

		private void OnShowEventHandler(object sender, NodeEventArgs args) 
		{ 
			ShowEventHandler();
		}
		#endregion

		#region Menuehandler
		protected void PropertiesHandler(object sender, BaseNode arg) 
		{ 
			ReportingProperties();
		}

		/// <summary>
		/// Double-clicking the node opens the same properties dialog as the Properties menu item.
		/// </summary>
		private void m_refFormNode_OnDblClickEvent(object sender, NodeEventArgs args)
		{
			ReportingProperties();
		}

		protected void DeleteHandler(object sender, BaseNode arg) 
		{
			DeleteSingleReporting();
		}
		
		protected void RenameHandler(object sender, BaseNode arg) 
		{
			RenameReporting();
		}

		private void refFormNode_OnContextHelpEvent(object sender, NodeEventArgs args)
		{
			HelpProvider.Singleton.ShowHelp(HelpTopics.ObjectLevelSecurity);
		}
		#endregion

		#region EventHandler

		private void ctlPermissionManagement_OnButtonHelp(object sender, ctlPermissionManagement.PermissionEventArgs e)
		{
			try
			{
				DWFormsUtilities.SetClientBusy();
				// Each of the four permission tabs maps to its own help topic; any other tab value
				// shows no help.
				switch ( e.PermissionControlTab )
				{
					case ctlPermissionManagement.PermissionControlTab.AppliedPermissions:
						HelpProvider.Singleton.ShowHelp( HelpTopics.ReportingSecurity );
						break;
					case ctlPermissionManagement.PermissionControlTab.ClassicPermissions:
						HelpProvider.Singleton.ShowHelp( HelpTopics.ReportingClassicPermissions );
						break;
					case ctlPermissionManagement.PermissionControlTab.MergeClassicPermissions:
						HelpProvider.Singleton.ShowHelp( HelpTopics.ReportingClassicPermissionsMerge );
						break;
					case ctlPermissionManagement.PermissionControlTab.ExplicitPermissions:
						HelpProvider.Singleton.ShowHelp( HelpTopics.ReportingExplicitPermissions );
						break;
				}
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}

		private void RepositorySecurity_BeforeLoadStart(object sender, EventArgs e)
		{
		}


		private void m_refFormNode_OnDeselectScopeEvent(object sender, NodeEventArgs e)
		{
			try
			{
				// Any exception is ignored, including the one raised when the control field was
				// never set because the node was never shown.
				m_ctlPermissionManagement.StopLoad();
			}
			catch
			{

			}
		}
		private void m_refDeleteMenuItem_Popup(object sender, EventArgs e)
		{
			BeforeMenuDeletePopup();
		}

		private void m_refRenameMenuItem_Popup(object sender, EventArgs e)
		{
			BeforeMenuRenamePopup();
		}

		
		#endregion
	}
	#endregion
}
