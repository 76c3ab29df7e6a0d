/*
 * Handles the SSO administration control's user events. Selection changes in the groups and roles
 * trees recompute which toolbar buttons and context menu items are enabled. Key presses, toolbar
 * clicks and context menu clicks are routed to the Members_, Groups_ and Roles_ action methods,
 * and help requests raise HelpClicked with an SsoEventArgs. The key handlers run an action only
 * when its toolbar button is enabled, so the selection handlers act as the gate for keyboard
 * shortcuts too. The shared m_StopLoading flag is set to true before dialog actions and cleared
 * before each reload.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using QuateTo.Controls;
using QuateTo.Resources;
using QuateTo.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.Tree;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using AlnoLix.ServerLibrary;
using ZalneZa.Repository.SsoApi;
using AlnoLix.Resource;
using QuaneRaControls;


namespace AlnoLix.Controls
{
    /// <summary>
    /// The common control used to administer security Users, SSOUsers, and SSOGroups
    /// </summary>
    public partial class ctlSso : UserControl, ISsoProviderHelp
    {
		/// <summary>
		/// Event data for HelpClicked. It carries either a tab, when raised from a tab's help
		/// request, or a provider help ID from ISsoProviderHelp. The field that is not supplied
		/// keeps its neutral value: SsoControlTab.Unknown or an empty string.
		/// </summary>
		public class SsoEventArgs : EventArgs
		{
			#region Private Vars

			private SsoControlTab m_Mode;
			string m_SsoProviderHelpID = string.Empty;

			#endregion

			#region Construction

			/// <summary>
			/// Used for tab-based help, so the provider help ID stays empty.
			/// </summary>
			public SsoEventArgs(SsoControlTab ssoControlTab)
			{
				this.m_Mode = ssoControlTab;
				this.m_SsoProviderHelpID = string.Empty;
			}

			/// <summary>
			/// Used for provider help topics; the mode is set to Unknown so a receiver can tell
			/// this kind apart from tab help.
			/// </summary>
			public SsoEventArgs(string ssoProviderHelpID)
			{
				this.m_Mode = SsoControlTab.Unknown;
				this.m_SsoProviderHelpID = ssoProviderHelpID;
			}

			#endregion

			#region Properties

			public SsoControlTab SsoControlTab
			{
				get { return this.m_Mode; }
			}

			public string SsoProviderHelpID
			{
				get { return this.m_SsoProviderHelpID; }
			}

			#endregion
		}

		#region EventHandlers

		/// <summary>
		/// Rebuilds the groups tab's toolbar and context menu state from the current selection.
		/// Everything is first reset. Each selected node is then counted by the type of its
		/// UserData, and an action is enabled only when the whole selection is of a kind that
		/// supports it. Every enable is also tied to IsSsoAdministrator. Any exception is logged
		/// and shown as a warning.
		/// </summary>
		private void GroupsSelectionChange()
		{
			try
			{
				// Paired with SetClientReady in the finally block, so the busy state is cleared
				// even on the early return for an empty selection.
				DWFormsUtilities.SetClientBusy();

				// Set the Group Properties to false initially.
				this.tbtnGroups_New.Enabled = IsSsoAdministrator;
				this.tbtnGroups_Properties.Enabled = false;
				this.tbtnGroups_Delete.Enabled = false;
				this.tbtnGroups_AssignMembers.Enabled = false;
				this.tbtnGroups_AssignRoles.Enabled = false;
			
				// All menu items are disabled here and re-enabled in one call at the end. On the
				// early return for an empty selection, that final call is skipped and the items
				// stay disabled.
				m_GroupContextMenu.DisableAllMenuItems();

				// Refresh and Help are always part of the final set whenever at least one node is
				// selected.
				MenuItemType menuItems = MenuItemType.Refresh | MenuItemType.Help;
			
				ITreeNodeCollection objectNodes = this.m_refGroupsListDocTree.GetSelection();
				int iSelectedNodes = objectNodes.Count;
				int iSelectedManualGroupNode = 0;
				int iSelectedDecisionStudioGroupNode = 0;
				int iSelectedSSORoleNode = 0;
				int iSelectedThridPartyMembersNode = 0;
				int iSelectedManualMembersNode = 0;
				int iSelectedMembersNode = 0;
				int iSelectedRolesNode = 0;

				if(iSelectedNodes == 0)
				{
					return;
				}
				// For a single selection, only the Delete caption changes. A node that is itself a
				// ManualGroupSsoObject gets "Remove". A node whose UserData is an SsoManualGroup
				// gets "Delete". Anything else gets "Remove".
				if(iSelectedNodes == 1)
				{
					ITreeNode selectedNode = objectNodes[0];
					if (selectedNode is ManualGroupSsoObject)
					{
						tbtnGroups_Delete.ToolTipText = StringResource.Singleton.GetString("Cap_Remove");
						m_GroupContextMenu.RenameMenuItem(MenuItemType.Delete, StringResource.Singleton.GetString("Cap_Remove"));
					}
					else if (selectedNode.UserData is SsoManualGroup)
					{
						tbtnGroups_Delete.ToolTipText = StringResource.Singleton.GetString("Cap_Delete");
						m_GroupContextMenu.RenameMenuItem(MenuItemType.Delete, StringResource.Singleton.GetString("Cap_Delete"));
					}
					else
					{
						tbtnGroups_Delete.ToolTipText = StringResource.Singleton.GetString("Cap_Remove");
						m_GroupContextMenu.RenameMenuItem(MenuItemType.Delete, StringResource.Singleton.GetString("Cap_Remove"));
					}
				}
				// Classifies each selected node into the counters that the enable rules below
				// compare against iSelectedNodes.
				foreach (ITreeNode node in objectNodes)
				{
					// Check Group Users
                    if (node.UserData is SsoManualGroup)
                    {
                        // Groups with this fixed ID are counted apart from other manual groups.
                        // ToUpper makes the match independent of the casing that Guid.ToString
                        // produces.
                        if (((SsoManualGroup)node.UserData).ID.ToString().ToUpper() == "D991D942-6FE6-4F29-9537-0D0B2095D4A9")
                        {
                            iSelectedDecisionStudioGroupNode++;
                        }
                        else
                        {
                            iSelectedManualGroupNode++;
                        }
                    }
					// Check SSO Group and SSO Role Users
					if(node.UserData is SsoObject)
					{
                        // A member is classified by the group two levels above it. Members of the
                        // fixed-ID group count as manual members, and all others count as
                        // third-party members. The cast expects the grandparent's UserData to be
                        // an SsoManualGroup.
                        if (((SsoManualGroup)((ITreeNode)node.Parent.Parent).UserData).ID.ToString().ToUpper() == "D991D942-6FE6-4F29-9537-0D0B2095D4A9")
                        {
							iSelectedManualMembersNode++;
						}
						else
						{
							iSelectedThridPartyMembersNode++;
						}
					}
					// Check SSO Roles
					if(node.UserData is SsoRole)
					{
						iSelectedSSORoleNode++;
					}
					// Check if All Nodes are Users
					if(node.UserData is NodeTypesEnum)
					{
						switch((NodeTypesEnum)node.UserData)
						{
								case NodeTypesEnum.Members:
								iSelectedMembersNode++;
								break;
								case NodeTypesEnum.Roles:
								iSelectedRolesNode++;
								break;
						}
					}
				}
				// All Selected nodes are Groups enable Assign Member and Roles
				if(iSelectedNodes == iSelectedManualGroupNode + iSelectedDecisionStudioGroupNode)
				{
                    foreach (ITreeNode node in objectNodes)
					{
                        if (node.UserData is SsoManualGroup)
						{
							if (IsSsoAdministrator)
							{
								tbtnGroups_AssignMembers.Enabled = IsSsoAdministrator;
								menuItems = menuItems | MenuItemType.AssignUserGroup;
								tbtnGroups_AssignRoles.Enabled = IsSsoAdministrator;
								menuItems = menuItems | MenuItemType.AssignSSORole;
                            }
                        }
					}
				}
				// If you select one node only check the Properties entry
				if(iSelectedNodes == 1)
				{
					if(iSelectedThridPartyMembersNode == 1 || iSelectedManualGroupNode == 1)
					{
						tbtnGroups_Properties.Enabled = IsSsoAdministrator;
						if (IsSsoAdministrator)
						{
						    menuItems = menuItems | MenuItemType.Properties;
						}
					}
				}
				// Delete needs a selection made only of ordinary manual groups, or only of
				// third-party members and SSO roles combined. For example, 2 third-party members
				// plus 1 role give 3 == 3. Adding the fixed-ID group or one of its members blocks
				// Delete.
				if(iSelectedManualGroupNode == iSelectedNodes || iSelectedThridPartyMembersNode + iSelectedSSORoleNode == iSelectedNodes)
				{
					tbtnGroups_Delete.Enabled = IsSsoAdministrator;
					if (IsSsoAdministrator)
					{
						menuItems = menuItems | MenuItemType.Delete;
					}
				}
				// A selection made only of Members folders enables assigning members.
				if(iSelectedMembersNode == iSelectedNodes)
				{
					tbtnGroups_AssignMembers.Enabled = IsSsoAdministrator;
					if (IsSsoAdministrator)
					{
					    menuItems = menuItems | MenuItemType.AssignUserGroup;
					}
                }
				// A selection made only of Roles folders enables assigning roles.
				if(iSelectedRolesNode == iSelectedNodes)
				{
					tbtnGroups_AssignRoles.Enabled = IsSsoAdministrator;
					if (IsSsoAdministrator)
					{
					    menuItems = menuItems | MenuItemType.AssignSSORole;
					}
				}
				m_GroupContextMenu.EnableMenuItem(menuItems);
			}
			catch(Exception ex)
			{
				LOG.WriteError(ex);
				ShowWarning(StringResource.Singleton.GetString("Sso_Msg_CosNotReachable"), ex);
			}
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
		}

		/// <summary>
		/// Same pattern as GroupsSelectionChange, applied to the roles tab. It has no New button
		/// and no fixed-ID group distinction, and it counts Groups folders instead of Roles
		/// folders.
		/// </summary>
		private void RolesSelectionChange()
		{
			try
			{
				DWFormsUtilities.SetClientBusy();

				this.tbtnRoles_Properties.Enabled = false;
				this.tbtnRoles_Delete.Enabled = false;
				this.tbtnRoles_AssignMembers.Enabled = false;
				this.tbtnRoles_AssignGroups.Enabled = false;
			
				m_RoleContextMenu.DisableAllMenuItems();			

				MenuItemType menuItems = MenuItemType.Refresh | MenuItemType.Help;
			
				ITreeNodeCollection objectNodes = this.m_refRolesListDocTree.GetSelection();
				int iSelectedNodes = objectNodes.Count;
				int iSelectedManualGroupNode = 0;
				int iSelectedThirdPartyUserNode = 0;
				int iSelectedRolNodes = 0;
				int iSelectedsMembersNode = 0;
				int iSelectedsGroupsNode = 0;

				if(iSelectedNodes == 0)
				{
					return;
				}
				if(iSelectedNodes == 1)
				{
                    // The single-selection caption test is made on the node object itself rather
                    // than on its UserData. A match shows "Delete"; anything else shows "Remove".
                    if (objectNodes[0] is SsoRoles)
					{
						tbtnRoles_Delete.ToolTipText = StringResource.Singleton.GetString("Cap_Delete");
						m_RoleContextMenu.RenameMenuItem(MenuItemType.Delete, StringResource.Singleton.GetString("Cap_Delete"));
					}
					else
					{
						tbtnRoles_Delete.ToolTipText = StringResource.Singleton.GetString("Cap_Remove");
						m_RoleContextMenu.RenameMenuItem(MenuItemType.Delete, StringResource.Singleton.GetString("Cap_Remove"));
					}
				}

				foreach (ITreeNode node in objectNodes)
				{
                    if (node.UserData is SsoManualGroup)
					{
						iSelectedManualGroupNode++;
					}
					if(node.UserData is SsoObject)
					{
						iSelectedThirdPartyUserNode++;
					}
					if(node.UserData is SsoRole)
					{
                        iSelectedRolNodes ++;
					}
					if(node.UserData is NodeTypesEnum)
					{
						switch((NodeTypesEnum)node.UserData)
						{
							case NodeTypesEnum.Members:
								iSelectedsMembersNode++;
								break;
							case NodeTypesEnum.Groups:
								iSelectedsGroupsNode++;
								break;
						}
					}

				}

				// All Selected nodes are Groups enable Assign Member and Groups
				if(iSelectedNodes == iSelectedRolNodes)
				{
					foreach (ITreeNode node in objectNodes)
					{
						if(node.UserData is SsoRole)
						{
						    if (IsSsoAdministrator)
							{
								tbtnRoles_AssignMembers.Enabled = IsSsoAdministrator;
							    menuItems = menuItems | MenuItemType.AssignUserGroup;

								tbtnRoles_AssignGroups.Enabled = IsSsoAdministrator;
							    menuItems = menuItems | MenuItemType.AssignDWGroup;
							}
						}
					}
				}
				
				// If you select one node only check the Properties entry
				if(iSelectedNodes == 1)
				{
					// Properties is offered only for a single third-party user or a single manual
					// group.
					if(iSelectedThirdPartyUserNode == 1 || iSelectedManualGroupNode == 1)
					{
						tbtnRoles_Properties.Enabled = IsSsoAdministrator;
						if (IsSsoAdministrator)
						{
						    menuItems = menuItems | MenuItemType.Properties;
						}
					}
				}
				// Delete needs a selection made only of users and manual groups. For example, 1
				// group plus 2 users give 3 == 3. Any role or folder node in the selection keeps
				// Delete disabled.
				if(iSelectedThirdPartyUserNode + iSelectedManualGroupNode == iSelectedNodes)
				{
					tbtnRoles_Delete.Enabled = IsSsoAdministrator;
					if (IsSsoAdministrator)
					{
					    menuItems = menuItems | MenuItemType.Delete;
					}
				}

				if(iSelectedsMembersNode == iSelectedNodes)
				{
					tbtnRoles_AssignMembers.Enabled = IsSsoAdministrator;
					if (IsSsoAdministrator)
					{
					    menuItems = menuItems | MenuItemType.AssignUserGroup;
					}
				}

				if(iSelectedsGroupsNode == iSelectedNodes)
				{
					tbtnRoles_AssignGroups.Enabled = IsSsoAdministrator;
					if (IsSsoAdministrator)
					{
					    menuItems = menuItems | MenuItemType.AssignDWGroup;
					}
				}
				m_RoleContextMenu.EnableMenuItem(menuItems);
			}
			catch(Exception ex)
			{
				LOG.WriteError(ex);
				ShowWarning(StringResource.Singleton.GetString("Sso_Msg_CosNotReachable"), ex);
			}
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
		}

		#endregion

		#region public methods

		/// <summary>
		/// Raises HelpClicked for the members tab. When nothing is subscribed, it does nothing.
		/// </summary>
		private void ShowSsoObjectsHelp()
		{
			if (HelpClicked != null)
				HelpClicked(this, new SsoEventArgs(SsoControlTab.SsoObjects));
		}

		/// <summary>
		/// Raises HelpClicked for the roles tab, when there is a subscriber.
		/// </summary>
		private void ShowRolesHelp()
		{
			if (HelpClicked != null)
				HelpClicked(this, new SsoEventArgs(SsoControlTab.SsoRoles));
		}

		/// <summary>
		/// Raises HelpClicked for the groups tab (CosGroups), when there is a subscriber.
		/// </summary>
		private void ShowGroupsHelp()
		{
			if (HelpClicked != null)
				HelpClicked(this, new SsoEventArgs(SsoControlTab.CosGroups));
		}

		/// <summary>
		/// Maps an object count to a step that grows with the count. Examples: 30 gives 1, 51 gives
		/// 10, 300 gives 20, 1000 gives 50 and 1001 gives 250. A count of zero or less falls
		/// through every branch and returns the default of 25.
		/// </summary>
		internal int SetTreeListUpdateFrequency(int iObjectCount)
		{
			int iUpdateFrequency = 25;

			if (iObjectCount > 0 && iObjectCount <= 50)
			{
				iUpdateFrequency = 1;
			}
			else if (iObjectCount > 50 && iObjectCount <= 200)
			{
				iUpdateFrequency = 10;
			}
			else if (iObjectCount > 200 && iObjectCount <= 500)
			{
				iUpdateFrequency = 20;
			}
			else if (iObjectCount > 500 && iObjectCount <= 1000)
			{
				iUpdateFrequency = 50;
			}
			else if (iObjectCount > 1000)
			{
				iUpdateFrequency = 250;
			}
			return iUpdateFrequency;
		}

		#region ISsoProviderHelp Members

		/// <summary>
		/// An explicit interface implementation, so it is reachable only through an
		/// ISsoProviderHelp reference. The event it raises carries the topic string with mode
		/// Unknown.
		/// </summary>
		void ISsoProviderHelp.ShowHelpTopic(string helpTopic)
		{
			if (HelpClicked != null)
				HelpClicked(this, new SsoEventArgs(helpTopic));
		}

		#endregion

		#endregion

		#region private methods

		private void ExpandTree(ListDocTree treeDoc)
		{
			treeDoc.RootNode.ExpandChildren(3);
		}

		/// <summary>
		/// Collapses every child, then turns both scroll bars back on and refreshes the view so
		/// that it repaints the shorter tree.
		/// </summary>
		private void CollapseTree(ListDocTree treeDoc, ListViewTree treeView)
		{
			treeDoc.RootNode.CollapseChildren();
			treeView.VerticalScrollBar = true;
			treeView.HorizontalScrollBar = true;
			treeView.Refresh();
		}

		#region GetNames
		/// <summary>
		/// Joins the Text of the selected nodes with Const_Separator and trims the trailing
		/// separator. For example, "A" and "B" become "A, B, " and then "A, B". The empty-selection
		/// return comes before Substring, which would otherwise receive a negative length.
		/// </summary>
		private string GetSelectedNodesCommaSeparatedList(ListDocTree listDocTree)
		{
			string strNames = string.Empty;
			ITreeNodeCollection selectedNodes = listDocTree.GetSelection();
			if (selectedNodes.Count == 0)
			{
				return strNames;
			}
			StringBuilder sbNames = new StringBuilder();
			sbNames.Append(strNames);

			foreach (ITreeNode node in selectedNodes)
			{
				sbNames.Append(node.Text);
				sbNames.Append(DeleteConfirmer.Const_Separator);
			}

			strNames = sbNames.ToString();
			strNames = strNames.Substring(0, (strNames.Length - DeleteConfirmer.Const_Separator.Length));

			return strNames;
		}
		#endregion

		/// <summary>
		/// Shows an OK-only warning box titled with the product name and the dialog icon, including
		/// the exception's details.
		/// </summary>
		private void ShowWarning(string message, Exception exception)
		{
			CommonBox.ShowWarning(
					m_strProductName,
					message,
					exception,
					QuateTo.Controls.CommonBoxButtons.OK,
					QuateTo.Controls.CommonBoxDefaultButton.First, 
					m_refDialogIcon);
		}

		#endregion

		#region DeleteConfirmer
		private partial class DeleteConfirmer
		{
			/// <summary>
			/// Used both to join names and to trim the trailing separator, so its Length must match
			/// what was appended.
			/// </summary>
			public const string Const_Separator = ", ";

			private string m_strProductName;
			private string m_strCulture;
			private Icon m_refDialogIcon;
		}
		#endregion
		
		/// <summary>
		/// Designer components are released only on the explicit dispose path. The base class is
		/// disposed in both cases.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
        
        /// <summary>
        /// Setting this property relays out tabMain around the header. When the header is visible,
        /// it sits at 8 and the tab starts 8 below it, with a height of Height minus the header
        /// height minus 24. For example, with a height of 400 and a header of 20, the tab starts at
        /// 36 and is 356 high. When the header is hidden, the tab fills from 8 with a height of
        /// Height minus 16.
        /// </summary>
        public bool ShowHeader
        {
            get { return this.lblHeader.Visible; }

            set
            {
                this.lblHeader.Visible = value;
                if (this.lblHeader.Visible)
                {
                    this.lblHeader.Top = 8;
                    this.tabMain.Top = this.lblHeader.Bottom + 8;
                    this.tabMain.Height = this.Height - this.lblHeader.Height - 24;
                }
                else
                {
                    this.tabMain.Top = 8;
                    this.tabMain.Height = this.Height - 16;
                }
            }
        }
		
		#region Properties

		public bool InitializeComplete
		{
			get { return this.m_InitComplete; }
		}

		/// <summary>
		/// Reads the administrator right from m_refDWCoreTreeWrapper on first use and caches it for
		/// the life of the control. m_IsAdminSet separates "not fetched yet" from a cached false.
		/// </summary>
		private bool IsSsoAdministrator
		{
			get
			{
				if (m_IsAdminSet == false)
				{
					m_IsAdmin = m_refDWCoreTreeWrapper.IsSsoAdministrator;
					m_IsAdminSet = true;
					return m_IsAdmin;
				}
				else
				{
					return m_IsAdmin;
				}
			}
		}

		/// <summary>
		/// Cached the same way as IsSsoAdministrator: fetched once, then returned from the field.
		/// </summary>
		private bool CanChangePassword
		{
			get
			{
				if (m_IsCanChangePasswordSet == false)
				{
					m_IsCanChangePassword = m_refDWCoreTreeWrapper.CanChangePassword;
					m_IsCanChangePasswordSet = true;
					return m_IsCanChangePassword;
				}
				else
				{
					return m_IsCanChangePassword;
				}
			}
		}

		public bool ShowSystemUser
		{
			get
			{
				return this.m_ShowSystemUser;
			}
			set
			{
				this.m_ShowSystemUser = value;
			}
		}
		#endregion


		#region EventHandlers
			
		/// <summary>
		/// Forwards the newly selected tab index to HandleTabChange.
		/// </summary>
		private void tabMain_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			HandleTabChange(tabMain.SelectedIndex);
		}

		/// <summary>
		/// F1 with no modifier opens help for the current tab: index 0 for members, 1 for groups
		/// and 2 for roles. Any other index is ignored.
		/// </summary>
		private void tabMain_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F1 && e.Modifiers == 0)
			{
				switch(tabMain.SelectedIndex)
				{
					case 0:
						ShowSsoObjectsHelp();
						break;
					case 1:
						ShowGroupsHelp();
						break;
					case 2:
						ShowRolesHelp();
						break;
				}
			}
		}
		
		/// <summary>
		/// Help buttons on the shared dialogs choose the topic from the tab currently shown.
		/// </summary>
		private void frmAssignSsoObjects_OnButtonHelp(object sender, System.EventArgs e)
		{
			switch(tabMain.SelectedIndex)
			{
				case 0:
					ShowSsoObjectsHelp();
					break;
				case 1:
					ShowGroupsHelp();
					break;
				case 2:
					ShowRolesHelp();
					break;
			}
		}

		private void frmSelectNameDescriptionObjects_OnButtonHelp(object sender, System.EventArgs e)
		{
			switch(tabMain.SelectedIndex)
			{
				case 0:
					ShowSsoObjectsHelp();
					break;
				case 1:
					ShowGroupsHelp();
					break;
				case 2:
					ShowRolesHelp();
					break;
			}
		}

		/// <summary>
		/// This dialog always maps to members help, whichever tab is active.
		/// </summary>
		private void frmManualUser_OnButtonHelp(object sender, System.EventArgs e)
		{
			ShowSsoObjectsHelp();
		}

		/// <summary>
		/// This dialog always maps to groups help.
		/// </summary>
		private void frmManualGroup_OnButtonHelp(object sender, System.EventArgs e)
		{
			ShowGroupsHelp();
		}

		private void m_refMembersListViewTree_SelectionChanged(object sender, QuaneRaControls.ListControlEventArgs e)
		{
			MembersSelectionChange();
		}

		/// <summary>
		/// Each tree's selection event recomputes only its own tab's toolbar and menu state.
		/// </summary>
		private void m_refGroupsListViewTree_SelectionChanged(object sender, QuaneRaControls.ListControlEventArgs e)
		{
			GroupsSelectionChange();
		}

		private void m_refRolesListViewTree_SelectionChanged(object sender, QuaneRaControls.ListControlEventArgs e)
		{
			RolesSelectionChange();
		}

		/// <summary>
		/// Alt+Enter, Delete and Insert run an action only when its toolbar button is enabled, so
		/// keyboard use follows the same rules as the selection handler. Insert can run both assign
		/// actions in turn when both buttons are enabled.
		/// </summary>
		private void m_refMembersListViewTree_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.Alt && e.KeyCode == Keys.Return)
			{
				if(tbtnMembers_Properties.Enabled == true)
				{
					Members_Properties();
				}
			}
			else if(e.KeyCode == Keys.Delete)
			{
                if (tbtnMembers_Delete.Enabled == true)
                {
                    Members_Delete();
                }
            }
			else if(e.KeyCode == Keys.Insert)
			{
				if(tbtnMembers_AddGroup.Enabled == true)
				{
					Members_AssignToGroups();
                }
				if(tbtnMembers_AddRole.Enabled == true)
				{
					Members_AssignToRoles();
				}
			}
		}
		
		private void m_refGroupsListViewTree_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.Alt && e.KeyCode == Keys.Return)
			{
				if(tbtnGroups_Properties.Enabled == true)
				{
					Groups_Properties();
				}
			}
			else if(e.KeyCode == Keys.Delete)
			{
                if (tbtnGroups_Delete.Enabled == true)
                {
                    Groups_Delete();
                }
            }
			else if(e.KeyCode == Keys.Insert)
			{
				if(tbtnGroups_AssignMembers.Enabled == true)
				{
					Groups_AssignToMembers();
				}
				if(tbtnGroups_AssignRoles.Enabled == true)
				{
					Groups_AssignToRoles();
				}
			}
		}

		private void m_refRolesListViewTree_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.Alt && e.KeyCode == Keys.Return)
			{
				if(tbtnRoles_Properties.Enabled == true)
				{
					Roles_Properties();
				}
			}
			else if(e.KeyCode == Keys.Delete)
			{
				if(tbtnRoles_Delete.Enabled == true)
				{
					Roles_Delete();
				}
			}
			else if(e.KeyCode == Keys.Insert)
			{
				if(tbtnRoles_AssignMembers.Enabled == true)
				{
					Roles_AssignToMembers();
				}
				if(tbtnRoles_AssignGroups.Enabled == true)
				{
					Roles_AssignToGroups();
				}
			}
		}

		/// <summary>
		/// The action comes from the clicked button's Tag, which must hold a ToolbarButtonAction.
		/// Actions that open dialogs set m_StopLoading to true first. Refresh clears it and
		/// disables the toolbar before loading. RefreshCancel only sets the flag. Expand, Collapse
		/// and Search leave the flag alone.
		/// </summary>
		private void tbarMembers_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			ToolbarButtonAction action = (ToolbarButtonAction) e.Button.Tag;

			switch (action)
			{
				case ToolbarButtonAction.New:
					// When a third-party provider is registered, the import menu opens just below
					// the New button. Otherwise a manual user is created directly.
					if (m_IsThirdPartyProviderRegisterd == true)
					{
					    m_StopLoading = true;
					    this.cmnuMembersImport.Show(sender as Control, new System.Drawing.Point(0, this.tbtnMembers_New.Rectangle.Bottom));
				    }
				    else
				    {
					    m_StopLoading = true;
					    this.Members_NewManualUser();
				    }
					break;
				case ToolbarButtonAction.Properties:
                    m_StopLoading = true;
					this.Members_Properties();
					break;
				case ToolbarButtonAction.SecurityListing:
                    m_StopLoading = true;
					this.Members_SecurityListing();
					break;
				case ToolbarButtonAction.PermissionOverview:
                    m_StopLoading = true;
					this.Members_PermissionOverview();
					break;
				case ToolbarButtonAction.Delete:
                    m_StopLoading = true;
					this.Members_Delete();
					break;
				case ToolbarButtonAction.Synchronize:
                    m_StopLoading = true;
					this.SynchronizeMembers();
					break;

				case ToolbarButtonAction.AssignToGroup:
                    m_StopLoading = true;
					Members_AssignToGroups();
					break;

				case ToolbarButtonAction.AssignToRole:
                    m_StopLoading = true;
					Members_AssignToRoles();
					break;

				case ToolbarButtonAction.Expand:
					this.ExpandTree(m_refMembersListDocTree);
					break;

				case ToolbarButtonAction.Collapse:
					this.CollapseTree(m_refMembersListDocTree, m_refMembersListViewTree);
					break;
				case ToolbarButtonAction.Search:
					GUI_ToggleMembersFilter();
					break;
				case ToolbarButtonAction.Refresh:
					m_StopLoading = false;
					this.DisableToolBarFunctionality();
					this.LoadSsoObjects(true);
					break;
                case ToolbarButtonAction.RefreshCancel:
                    m_StopLoading = true;
                    break;
				case ToolbarButtonAction.Import:
					break;
				case ToolbarButtonAction.AssignToMember:
					break;				
				case ToolbarButtonAction.Help:
					ShowSsoObjectsHelp();
					break;

			}
		}

		/// <summary>
		/// Same dispatch as the members toolbar, for the groups tab. The actions that have no
		/// groups counterpart are listed with empty cases.
		/// </summary>
		private void tbarGroups_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			ToolbarButtonAction action = (ToolbarButtonAction) e.Button.Tag;

			switch (action)
			{
				case ToolbarButtonAction.New:
                    m_StopLoading = true;
						this.Groups_New();
					break;
				case ToolbarButtonAction.Properties:
                    m_StopLoading = true;
					this.Groups_Properties();
					break;
				case ToolbarButtonAction.Delete:
                    m_StopLoading = true;
					this.Groups_Delete();
					break;
				case ToolbarButtonAction.AssignToMember:
                    m_StopLoading = true;
					this.Groups_AssignToMembers();
					break;
				case ToolbarButtonAction.AssignToRole:
                    m_StopLoading = true;
					this.Groups_AssignToRoles();
					break;

				case ToolbarButtonAction.Expand:
					this.ExpandTree(m_refGroupsListDocTree);
					break;

				case ToolbarButtonAction.Collapse:
					this.CollapseTree(m_refGroupsListDocTree, m_refGroupsListViewTree);
					break;
				case ToolbarButtonAction.Search:
					GUI_ToggleGroupsFilter();
					break;
				case ToolbarButtonAction.Refresh:
					m_StopLoading = false;
					this.DisableToolBarFunctionality();
					this.LoadGroups();
					break;
				case ToolbarButtonAction.RefreshCancel:
                    m_StopLoading = true;
                    break;

				case ToolbarButtonAction.Import:
					break;

				case ToolbarButtonAction.SecurityListing:
					break;
				case ToolbarButtonAction.PermissionOverview:
					break;

				case ToolbarButtonAction.Synchronize:
					break;
				case ToolbarButtonAction.AssignToGroup:
					break;

				case ToolbarButtonAction.Help:
					ShowGroupsHelp();
					break;

			}
		}

		/// <summary>
		/// Roles toolbar dispatch. There is no New case, so a New tag matches no case and does
		/// nothing.
		/// </summary>
		private void tbarRoles_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			ToolbarButtonAction action = (ToolbarButtonAction) e.Button.Tag;

			switch (action)
			{
				case ToolbarButtonAction.Properties:
                    m_StopLoading = true;
					this.Roles_Properties();
					break;
				case ToolbarButtonAction.Delete:
                    m_StopLoading = true;
					this.Roles_Delete();
					break;

				case ToolbarButtonAction.AssignToMember:
                    m_StopLoading = true;
					this.Roles_AssignToMembers();
					break;
				case ToolbarButtonAction.AssignToGroup:
                    m_StopLoading = true;
					this.Roles_AssignToGroups();
					break;

				case ToolbarButtonAction.Expand:
					this.ExpandTree(m_refRolesListDocTree);
					break;

				case ToolbarButtonAction.Collapse:
					this.CollapseTree(m_refRolesListDocTree, m_refRolesListViewTree);
					break;

				case ToolbarButtonAction.Refresh:
					m_StopLoading = false;
					this.DisableToolBarFunctionality();
					this.LoadRoles();
					break;
				case ToolbarButtonAction.RefreshCancel:
                    m_StopLoading = true;
				    break;

				case ToolbarButtonAction.SecurityListing:
					break;
				case ToolbarButtonAction.PermissionOverview:
					break;

				case ToolbarButtonAction.Synchronize:
					break;
				case ToolbarButtonAction.AssignToRole:
					break;
				case ToolbarButtonAction.Search:
					break;
				case ToolbarButtonAction.Help:
					ShowRolesHelp();
					break;
			}
		}

		/// <summary>
		/// Routes first by the tree's permission type, then by menu item. Members use AssignDWGroup
		/// for groups, groups use AssignUserGroup for members, and roles use both. Refresh behaves
		/// the same as the toolbar's Refresh.
		/// </summary>
		private void ContextMenu_Click(object sender, PermissionManagementContextMenuEventArgs e)
		{
			switch (e.PermissionManagementType)
			{
				case PermissionManagementType.SSO_Object:
				{
					switch (e.MenuItemType)
					{
						case MenuItemType.Properties:
                            m_StopLoading = true;
							this.Members_Properties();
							break;
						case MenuItemType.Delete:
                            m_StopLoading = true;
                            this.Members_Delete();
							break;
						case MenuItemType.AssignDWGroup:
                            m_StopLoading = true;
							this.Members_AssignToGroups();
							break;
						case MenuItemType.AssignSSORole:
                            m_StopLoading = true;
							this.Members_AssignToRoles();
							break;
						case MenuItemType.Refresh:
							m_StopLoading = false;
							this.DisableToolBarFunctionality();
							this.LoadSsoObjects(true);
							break;
						case MenuItemType.Help:
							ShowSsoObjectsHelp();
							break;
					}
					break;
				}
				case PermissionManagementType.SSO_Group:
				{
					switch (e.MenuItemType)
					{
						case MenuItemType.Properties:
                            m_StopLoading = true;
							this.Groups_Properties();
							break;
						case MenuItemType.Delete:
                            m_StopLoading = true;
							this.Groups_Delete();
							break;
						case MenuItemType.AssignUserGroup:
                            m_StopLoading = true;
							this.Groups_AssignToMembers();
							break;
						case MenuItemType.AssignSSORole:
                            m_StopLoading = true;
							this.Groups_AssignToRoles();
							break;
						case MenuItemType.Refresh:
							m_StopLoading = false;
							this.DisableToolBarFunctionality();
							this.LoadGroups();
							break;
						case MenuItemType.Help:
							ShowGroupsHelp();
							break;
					}
					break;
				}
				case PermissionManagementType.SSO_Role:
				{
					switch (e.MenuItemType)
					{
						case MenuItemType.Properties:
                            m_StopLoading = true;
							this.Roles_Properties();
							break;
						case MenuItemType.Delete:
                            m_StopLoading = true;
							this.Roles_Delete();
							break;
						case MenuItemType.AssignUserGroup:
                            m_StopLoading = true;
							this.Roles_AssignToMembers();
							break;
						case MenuItemType.AssignDWGroup:
                            m_StopLoading = true;
							this.Roles_AssignToGroups();
							break;
						case MenuItemType.Refresh:
							m_StopLoading = false;
							this.DisableToolBarFunctionality();
							this.LoadRoles();
							break;
						case MenuItemType.Help:
							ShowRolesHelp();
							break;
					}
					break;
				}
			}
		}
		#region Filter Events

		/// <summary>
		/// Saves the filter, clears the stop flag for the reload, and sets it to true again once
		/// LoadSsoObjects returns.
		/// </summary>
		private void m_refMembersFilterControl_Search(object sender, System.EventArgs args)
		{
			SaveSsoObjectsFilterToRegistry();
			m_StopLoading = false;
			LoadSsoObjects(true);
			m_StopLoading = true;
		}

		private void m_refMembersFilterControl_Save(object sender, System.EventArgs args)
		{

		}

		private void MembersDecisionWareMenuItemClickHandler(object sender, System.EventArgs e)
		{
			Members_NewManualUser();
		}

		private void MembersImportMenuItemClickHandler(object sender, System.EventArgs e)
		{
			// The clicked MenuItem's Tag carries the SsoProviderWrapper for the chosen provider.
			Members_NewThridPartyMember((sender as MenuItem).Tag as SsoProviderWrapper);
		}

		/// <summary>
		/// The null check covers resizes that happen before the filter control exists. With the
		/// filter visible, the tree gets the panel width minus 274 and the splitter width; for
		/// example, 800 - 274 - 4 = 522.
		/// </summary>
		private void pnlMembersTreeSplitterFilter_Resize(object sender, System.EventArgs e)
		{
			if (this.m_refMembersFilterControl == null)
			{
				return;
			}
			if (this.m_refMembersFilterControl.IsVisible == false)
			{
				pnlMembersTree.Width = pnlMembersTreeSplitterFilter.Width;
			}
			else
			{
                pnlMembersTree.Width = pnlMembersTreeSplitterFilter.Width - 274 - sptMembers.Width;
			}
		}

		/// <summary>
		/// Same sizing rule as the members panel, applied to the groups tab.
		/// </summary>
		private void pnlGroupsTreeSplitterFilter_Resize(object sender, System.EventArgs e)
		{
			if (this.m_refGroupsFilterControl == null)
			{
				return;
			}
			if (this.m_refGroupsFilterControl.IsVisible == false)
			{
				pnlGroupsTree.Width = pnlGroupsTreeSplitterFilter.Width;
			}
			else
			{
				pnlGroupsTree.Width = pnlGroupsTreeSplitterFilter.Width - 274 - sptGroups.Width;
			}
		}

		/// <summary>
		/// Same sequence as the members search, for groups: save the filter, clear the flag, load,
		/// then set the flag to true.
		/// </summary>
		private void m_refGroupsFilterControl_Search(object sender, System.EventArgs args)
		{
			SaveGroupsFilterToRegistery();
			m_StopLoading = false;
			LoadGroups();
			m_StopLoading = true;
		}

		private void m_refGroupsFilterControl_Save(object sender, System.EventArgs args)
		{

		}
		#endregion
		#endregion
	}
}
