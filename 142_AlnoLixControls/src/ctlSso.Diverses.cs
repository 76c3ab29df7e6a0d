/*
 * Provides the single sign-on administration control's property dialogs, tree upkeep, tab loading,
 * status bar and selection handling. Property methods check an SSO object out, open a dialog in
 * Edit or View mode, and then check it in and refresh the node on OK or undo the checkout
 * otherwise. Tree helpers find nodes by object ID in the members, groups and roles trees, and add
 * child nodes only for IDs not yet present. They share the tree wrapper, the three list trees,
 * m_StopLoading, m_Progress and m_AssignObjects. MembersSelectionChange sets which toolbar buttons
 * and context menu entries the current selection allows.
 */
using System;
using System.Collections;
using ZalneZa.Repository.SsoApi;
using System.Windows.Forms;
using ZalneZa.Repository.Sso;
using AlnoLix.ServerAPI;
using AlnoLix.Resource;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;

using System.Linq;
using AlnoLix.Tree;
using QuateTo.Resources;
using QuaneRaControls;

namespace AlnoLix.Controls
{
	public partial class ctlSso
	{

		#region 'Members'

		/// <summary>
		/// Opens the manual user dialog and, after OK in Edit mode, refreshes the member node; in
		/// View mode the dialog result is ignored.
		/// </summary>
		private void SsoManualUserProperties(ITreeNodeExt2 nodMember)
		{
			// The node's UserData must be an SsoObject whose native object is a SsoManualUser; any
			// other content makes the cast throw.
			SsoManualUser refSsoManualUser = (SsoManualUser)((SsoObject)nodMember.UserData).DWCoreTreeNativeObject;
			FormMode eFormMode;
			
			bool bEnableDelete = true;
			// Picks the mode. A logged-in user who may change the password but is not SSO
			// administrator gets View with delete enabled. A static user gets View with delete
			// disabled. Everyone else gets Edit.
			if ((m_refDWCoreTreeWrapper.IsLoggedIn((SsoObject)nodMember.UserData) && CanChangePassword && !IsSsoAdministrator))
			{
				eFormMode = FormMode.View;
				bEnableDelete = true;
			}
			else if (refSsoManualUser.IsStatic == true)
			{
				eFormMode = FormMode.View;
				bEnableDelete = false;
			}
			else
			{
				try
				{
					eFormMode = FormMode.Edit;
				}
				catch (Exception ex)
				{
					LOG.WriteError(ex);
					ShowWarning(StringResource.Singleton.GetString("Sso_Msg_UserPropertiesFailed"), ex);
					return;
				}
			}

			try
			{
				// Reloads the user before the dialog reads it; an exception here is swallowed, so
				// the dialog still opens with the state the object already held.
				refSsoManualUser.Refresh();
			}
			catch (Exception ex)
			{

			}

			frmManualUser dlgManualUser = new frmManualUser(eFormMode, refSsoManualUser, bEnableDelete, m_refDWCoreTreeWrapper, m_refDialogIcon, m_strProductName);
			dlgManualUser.HelpClicked += new frmManualUser.OnButtonHelp(frmManualUser_OnButtonHelp);
			// Only Edit mode acts on OK; a refresh failure is logged and shown as a warning but
			// not rethrown.
			if (dlgManualUser.ShowDialog() == DialogResult.OK)
			{
				switch (eFormMode)
				{
					case FormMode.Edit:
						try
						{
							RefreshNode_Member(nodMember);
						}
						catch (Exception ex)
						{
							LOG.WriteError(ex);
							ShowWarning(StringResource.Singleton.GetString("Sso_Msg_UserPropertiesFailed"), ex);
						}
						break;
				}

			}
		}

		/// <summary>
		/// Edits a custom user or custom group under a wrapper checkout. OK saves the name,
		/// description, disabled flag and validity, checks in and refreshes the node. Any other
		/// result undoes the checkout. On any exception it warns, releases a checkout still held,
		/// and reopens the same dialog read-only so the data stays visible.
		/// </summary>
		private void SsoCustomUserGroupProperties(ITreeNodeExt2 node)
		{
			// Set only after CheckoutSsoObject returns and cleared after a successful check-in, so
			// the catch block undoes a checkout only while one is really held.
			bool bCheckedOut = false;
			try
			{
				m_refDWCoreTreeWrapper.CheckoutSsoObject((SsoObject)node.UserData);
				bCheckedOut = true;
				if (((SsoObject)node.UserData).DWCoreTreeNativeObject is SsoCustomUser)
				{
					frmCustomUser dlgCustomUser = new frmCustomUser(m_refDWCoreTreeWrapper.GetNameDescriptionDialogTitle((SsoObject)node.UserData), FormMode.Edit, new ArrayList(), m_refDWCoreTreeWrapper.GetNameMaximumLength((SsoObject)node.UserData), m_refDWCoreTreeWrapper.GetDescriptionMaximumLength((SsoObject)node.UserData), m_refDialogIcon);
					dlgCustomUser.ObjectName = ((SsoObject)node.UserData).Name;
					dlgCustomUser.ObjectDescription = ((SsoObject)node.UserData).Description;
					((SsoObject)node.UserData).Properties = null; // erzwingt den neu load, um den aktuellen Status zu erhalten
					dlgCustomUser.Properties = ((SsoObject)node.UserData).Properties;
                    dlgCustomUser.AccountDisabled = ((SsoObject)node.UserData).AccountDisabled;
                    dlgCustomUser.Validity = ((SsoObject)node.UserData).Validity;
					SsoCustomUser refSsoCustomUser = (SsoCustomUser)((SsoObject)node.UserData).DWCoreTreeNativeObject;
					// The administrator flag reaches the dialog only when the edited user is the
					// signed-in identity; otherwise the dialog keeps its own default.
					if (refSsoCustomUser.Identifier == m_refDWCoreTree.User().Identity)
					{
						dlgCustomUser.SSOAdministrator = this.IsSsoAdministrator;
					}
					if (dlgCustomUser.ShowDialog() == DialogResult.OK)
					{
						// Saving precedes check-in; if either throws, bCheckedOut is still true
						// and the catch block undoes the checkout.
						m_refDWCoreTreeWrapper.SetSsoObjectNameDescription((SsoObject)node.UserData, dlgCustomUser.ObjectName, dlgCustomUser.ObjectDescription, dlgCustomUser.AccountDisabled, dlgCustomUser.Validity);
						m_refDWCoreTreeWrapper.CheckinSsoObject((SsoObject)node.UserData);
						bCheckedOut = false;
						RefreshNode_Member(node);

					}
					else
					{
						// Cancel or close releases the checkout without writing anything.
						m_refDWCoreTreeWrapper.UndocheckoutSsoObject((SsoObject)node.UserData, false);
					}
				}
				else
				{
					frmCustomGroup dlgCustomGroup = new frmCustomGroup(m_refDWCoreTreeWrapper.GetNameDescriptionDialogTitle((SsoObject)node.UserData), FormMode.Edit, new ArrayList(), m_refDWCoreTreeWrapper.GetNameMaximumLength((SsoObject)node.UserData), m_refDWCoreTreeWrapper.GetDescriptionMaximumLength((SsoObject)node.UserData), m_refDialogIcon);
					dlgCustomGroup.ObjectName = ((SsoObject)node.UserData).Name;
					dlgCustomGroup.ObjectDescription = ((SsoObject)node.UserData).Description;
					// For Dorveren SSO provider groups the description is shown but cannot be edited.
					if (((SsoObject)node.UserData).Provider.ID == SsoDefinition.DorverenSsoProviderType)
					{
						dlgCustomGroup.DisableDescription();
					}
                    dlgCustomGroup.AccountDisabled = ((SsoObject)node.UserData).AccountDisabled;
                    dlgCustomGroup.Validity = ((SsoObject)node.UserData).Validity;
					if (dlgCustomGroup.ShowDialog() == DialogResult.OK)
					{
						m_refDWCoreTreeWrapper.SetSsoObjectNameDescription((SsoObject)node.UserData, dlgCustomGroup.ObjectName, dlgCustomGroup.ObjectDescription, dlgCustomGroup.AccountDisabled, dlgCustomGroup.Validity);
						m_refDWCoreTreeWrapper.CheckinSsoObject((SsoObject)node.UserData);
						bCheckedOut = false;
						RefreshNode_Member(node);

					}
					else
					{
						m_refDWCoreTreeWrapper.UndocheckoutSsoObject((SsoObject)node.UserData, false);
					}
				}
			}
			catch (Exception Exc)
			{
				LOG.WriteError(Exc);
				ShowWarning(StringResource.Singleton.GetString("Sso_Msg_MemberPropertiesFailed"), Exc);
				if (bCheckedOut)
				{
					try
					{
						m_refDWCoreTreeWrapper.UndocheckoutSsoObject((SsoObject)node.UserData, false);
					}
					catch (Exception ex)
					{
						LOG.WriteError(ex);
					}
				}
				// Read-only fallback built the same way as the edit dialogs but in View mode;
				// errors here are swallowed, leaving the earlier warning as the only feedback.
				try
				{
					if (((SsoObject)node.UserData).DWCoreTreeNativeObject is SsoCustomUser)
					{
						frmCustomUser dlgCustomUser = new frmCustomUser(m_refDWCoreTreeWrapper.GetNameDescriptionDialogTitle((SsoObject)node.UserData), FormMode.View, new ArrayList(), m_refDWCoreTreeWrapper.GetNameMaximumLength((SsoObject)node.UserData), m_refDWCoreTreeWrapper.GetDescriptionMaximumLength((SsoObject)node.UserData), m_refDialogIcon);
						dlgCustomUser.ObjectName = ((SsoObject)node.UserData).Name;
						dlgCustomUser.ObjectDescription = ((SsoObject)node.UserData).Description;
						((SsoObject)node.UserData).Properties = null; // erzwingt den neu load, um den aktuellen Status zu erhalten
						dlgCustomUser.Properties = ((SsoObject)node.UserData).Properties;
                        dlgCustomUser.AccountDisabled = ((SsoObject)node.UserData).AccountDisabled;
                        dlgCustomUser.Validity = ((SsoObject)node.UserData).Validity;
						dlgCustomUser.ShowDialog();
					}
					else
					{
						frmCustomGroup dlgCustomGroup = new frmCustomGroup(m_refDWCoreTreeWrapper.GetNameDescriptionDialogTitle((SsoObject)node.UserData), FormMode.View, new ArrayList(), m_refDWCoreTreeWrapper.GetNameMaximumLength((SsoObject)node.UserData), m_refDWCoreTreeWrapper.GetDescriptionMaximumLength((SsoObject)node.UserData), m_refDialogIcon);
						dlgCustomGroup.ObjectName = ((SsoObject)node.UserData).Name;
						dlgCustomGroup.ObjectDescription = ((SsoObject)node.UserData).Description;
                        dlgCustomGroup.AccountDisabled = ((SsoObject)node.UserData).AccountDisabled;
                        dlgCustomGroup.Validity = ((SsoObject)node.UserData).Validity;
						dlgCustomGroup.ShowDialog();
					}

				}
				catch (Exception ex)
				{
				}
			}
		}



		/// <summary>
		/// Opens the manual group dialog. It first checks the group out, and a HierarchyLocked
		/// database error downgrades the dialog to View mode. OK in Edit mode checks the group in
		/// and refreshes its node.
		/// </summary>
		private void GroupProperties(ITreeNodeExt2 nodGroup)
		{
			// Unlike the member methods, the node's UserData here is the SsoManualGroup itself,
			// not an SsoObject wrapper.
			SsoManualGroup refSsoManualGroup = (SsoManualGroup)nodGroup.UserData;
			FormMode eFormMode = FormMode.Edit;
			try
			{
				refSsoManualGroup.Checkout(true);
				eFormMode = FormMode.Edit;
			}
			catch (DWCoreDatabaseException ex)
			{
				if (ex.ErrorType == DWCoreDatabaseExceptionType.HierarchyLocked)
				{
					eFormMode = FormMode.View;

				}
			}
			catch (Exception ex)
			{
				LOG.WriteError(ex);
				ShowWarning(StringResource.Singleton.GetString("Sso_Msg_GroupPropertiesFailed"), ex);
				try
				{
					frmManualGroup dlgManualGroup1 = new frmManualGroup(FormMode.View, m_refDWCoreTreeWrapper, refSsoManualGroup, m_refDialogIcon);
					dlgManualGroup1.HelpClicked += new frmManualGroup.OnButtonHelp(frmManualGroup_OnButtonHelp);
					dlgManualGroup1.ShowDialog();
				}
				catch (Exception exc)
				{

				}
				return;
			}

			frmManualGroup dlgManualGroup = new frmManualGroup(eFormMode, m_refDWCoreTreeWrapper, refSsoManualGroup, m_refDialogIcon);
			dlgManualGroup.HelpClicked += new frmManualGroup.OnButtonHelp(frmManualGroup_OnButtonHelp);
			if (dlgManualGroup.ShowDialog() == DialogResult.OK)
			{
				switch (eFormMode)
				{
					case FormMode.Edit:
						try
						{
							// Check-in precedes the node refresh; if either throws, the checkout
							// is undone and that undo's own failure is only logged.
							refSsoManualGroup.Checkin(true);
							RefreshNode_ManualGroup(nodGroup);
						}
						catch (Exception ex)
						{
							LOG.WriteError(ex);
							ShowWarning(StringResource.Singleton.GetString("Sso_Msg_GroupPropertiesFailed"), ex);
							try
							{
								refSsoManualGroup.UndoCheckout(true);
							}
							catch (Exception exUndo)
							{
								LOG.WriteError(exUndo);
							}
						}
						break;
				}

			}
			else
			{
				// Every result other than OK attempts UndoCheckout, also in View mode; a failure
				// is only logged.
				try
				{
					refSsoManualGroup.UndoCheckout(true);
				}
				catch (Exception ex)
				{
					LOG.WriteError(ex);
				}
			}

		}

		#endregion

		#region 'Groups'


		/// <summary>
		/// Creates a group node under the folder for each manual group whose ID is not already a
		/// child. For example, with children A and B and a list of A and C, only C gets a node.
		/// </summary>
		private void AddGroupNodeToGroupsFolderNode(ITreeNode groupsFolderNode, ArrayList manualGroups)
		{

			INodeCollection refNodes = groupsFolderNode.GetChilds(true);

			bool bFound = false;
			foreach (SsoManualGroup refGroup in manualGroups)
			{
				bFound = false;
				foreach (ITreeNode nod in refNodes)
				{
					// Each existing child must hold a SsoManualGroup in UserData, or the cast
					// throws.
					if (refGroup.ID == ((SsoManualGroup)nod.UserData).ID)
					{
						bFound = true;
						break;
					}
				}
				if (!bFound)
				{
					CreateNode_SsoGroup(groupsFolderNode as ITreeNodeExt2, refGroup);
				}
			}

		}

		#endregion

		#region 'Roles'


		/// <summary>
		/// Removes the role's node from the Roles folder under the group's node in the groups tree.
		/// Nothing happens if the group is not in the tree, and the loop stops at the first ID
		/// match.
		/// </summary>
		private void Roles_Delete3(SsoManualGroup mg, SsoRole role)
		{
			ITreeNode nodGroup = GetGroupNode(mg);
			if (nodGroup == null)
			{
				return;
			}

			// The group node is expected to have a Roles folder; GetFolderNode returns null when
			// none exists.
			ITreeNode nodFldrRoles = GetFolderNode(nodGroup, NodeTypesEnum.Roles);
			INodeCollection refNodes = nodFldrRoles.GetChilds(true);
			foreach (ITreeNode nod in refNodes)
			{
				if (((SsoRole)nod.UserData).ID == role.ID)
				{
					m_refGroupsListDocTree.RemoveNode(nod.ID, true);
					break;

				}
			}

		}

		/// <summary>
		/// For each member present in the members tree, adds the roles missing from its Roles
		/// folder; members without a node are skipped.
		/// </summary>
		private void Roles_AssignToMembers2(ArrayList members, ArrayList roles)
		{
			foreach (SsoObject member in members)
			{
				ITreeNode nodMember = GetMemberNode(member);
				if (nodMember != null)
				{
					ITreeNode nodFldrRoles = GetFolderNode(nodMember, NodeTypesEnum.Roles);

					AddRoleNodeToRolesFolderNode(nodFldrRoles, roles);
				}
			}
		}

		/// <summary>
		/// Same as Roles_AssignToMembers2, but for manual groups located in the groups tree.
		/// </summary>
		private void Roles_AssignToGroups2(ArrayList groups, ArrayList roles)
		{
			foreach (SsoManualGroup group in groups)
			{
				ITreeNode nodGroup = GetGroupNode(group);
				if (nodGroup != null)
				{
					ITreeNode nodFldrRoles = GetFolderNode(nodGroup, NodeTypesEnum.Roles);

					AddRoleNodeToRolesFolderNode(nodFldrRoles, roles);
				}
			}
		}

		/// <summary>
		/// Creates a role node for each role whose ID is not already a child of the folder;
		/// existing children must hold a SsoRole.
		/// </summary>
		private void AddRoleNodeToRolesFolderNode(ITreeNode rolesFolderNode, ArrayList roles)
		{

			INodeCollection refNodes = rolesFolderNode.GetChilds(true);

			bool bFound = false;
			foreach (SsoRole role in roles)
			{
				bFound = false;
				foreach (ITreeNode nod in refNodes)
				{
					if (role.ID == ((SsoRole)nod.UserData).ID)
					{
						bFound = true;
						break;
					}
				}
				if (!bFound)
				{
					CreateNode_SsoRole(rolesFolderNode as ITreeNodeExt2, role);
				}
			}

		}

		#endregion

		#region 'Folders'

		/// <summary>
		/// Adds a member node for each object whose ID is not yet a child, and appends every newly
		/// added object to m_AssignObjects. It checks the stop flags before each item and steps the
		/// progress bar once per processed item, whether or not a node was created.
		/// </summary>
		private void AddMemberNodeToMembersFolderNode(ITreeNode membersFolderNode, ArrayList members)
		{

			INodeCollection refNodes = membersFolderNode.GetChilds(true);
			
			bool bFound = false;
			int iIndex = 0;
			foreach (SsoObject refSsoObject in members)
			{
				if (m_Progress != null)
				{
					// With a progress bar, either its Stop flag or m_StopLoading ends the loop;
					// without one, only m_StopLoading does.
					if (m_Progress.Stop || m_StopLoading)
					{
						break;
					}
				}
				else
				{
					if (m_StopLoading)
						break;
				}
				// Pumps the message loop every N items, where N comes from
				// SetTreeListUpdateFrequency(members.Count). For example, if N is 50, DoEvents
				// runs at items 0, 50 and 100.
				if (iIndex  % SetTreeListUpdateFrequency(members.Count)  == 0)
				{
					Application.DoEvents();
				}
				bFound = false;
				foreach (ITreeNode nod in refNodes)
				{
					if (refSsoObject.ID == ((SsoObject)nod.UserData).ID)
					{
						bFound = true;
						break;
					}
				}
				if (!bFound)
				{
					CreateNode_SsoMember(membersFolderNode as ITreeNodeExt2, refSsoObject);
					m_AssignObjects.Add(refSsoObject);

				}
				if (m_Progress != null)
				{
					m_Progress.PerformStep();
				}
				iIndex++;
			}
		}

		/// <summary>
		/// Collects the children returned by GetChilds(true) whose UserData is a manual group or a
		/// role; other children, such as folder markers, are skipped.
		/// </summary>
		private void GetMemberNodeGroupsAndRoles(ITreeNode memberNode, out ArrayList groups, out ArrayList roles)
		{
			groups = new ArrayList();
			roles = new ArrayList();

			INodeCollection nodFolders = memberNode.GetChilds(true);
			foreach (ITreeNode nodFolder in nodFolders)
			{
				if (nodFolder.UserData is SsoManualGroup)
				{
					groups.Add(nodFolder.UserData);
				}
				if (nodFolder.UserData is SsoRole)
				{
					roles.Add(nodFolder.UserData);
				}
			}

		}

		/// <summary>
		/// Collects the children whose UserData is an SsoObject into members and those holding a
		/// SsoRole into roles.
		/// </summary>
		private void GetGroupNodeMembersAndRoles(ITreeNode groupNode, out ArrayList members, out ArrayList roles)
		{
			members = new ArrayList();
			roles = new ArrayList();

			INodeCollection nodFolders = groupNode.GetChilds(true);
			foreach (ITreeNode nodFolder in nodFolders)
			{
				if (nodFolder.UserData is SsoObject)
				{
					members.Add(nodFolder.UserData);
				}
				if (nodFolder.UserData is SsoRole)
				{
					roles.Add(nodFolder.UserData);
				}
			}

		}

		#endregion

		#region 'Get Trees Nodes'

		/// <summary>
		/// Linear ID search over the nodes that GetNodes(0, 0) returns for the members tree;
		/// returns null if none matches. Each of those nodes must hold an SsoObject.
		/// </summary>
		private ITreeNode GetMemberNode(SsoObject member)
		{
			ITreeNodeCollection nodes = m_refMembersListDocTree.GetNodes(0, 0);

			foreach (ITreeNode nod in nodes)
			{
				if (member.ID == ((SsoObject)nod.UserData).ID)
				{
					return nod;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Same search in the groups tree; each node there must hold a SsoManualGroup.
		/// </summary>
		private ITreeNode GetGroupNode(SsoManualGroup manualGroup)
		{
			ITreeNodeCollection nodes = m_refGroupsListDocTree.GetNodes(0, 0);

			foreach (ITreeNode nod in nodes)
			{
				if (manualGroup.ID == ((SsoManualGroup)nod.UserData).ID)
				{
					return nod;
				}
			}
			return null;
		}

		/// <summary>
		/// Same search in the roles tree; each node there must hold a SsoRole.
		/// </summary>
		private ITreeNode GetRoleNode(SsoRole role)
		{
			ITreeNodeCollection nodes = m_refRolesListDocTree.GetNodes(0, 0);

			foreach (ITreeNode nod in nodes)
			{
				if (role.ID == ((SsoRole)nod.UserData).ID)
				{
					return nod;
				}
			}
			return null;
		}

		/// <summary>
		/// Folder nodes carry a boxed NodeTypesEnum in UserData. The type check skips children
		/// holding domain objects, and the first folder of the requested type is returned, or null.
		/// </summary>
		private ITreeNode GetFolderNode(ITreeNode node, NodeTypesEnum nodeType)
		{
			INodeCollection refNodes = node.GetChilds(true);

			foreach (ITreeNode nod in refNodes)
			{
				if (nod.UserData is NodeTypesEnum)
				{
					if (nodeType == (NodeTypesEnum)nod.UserData)
					{
						return nod;
					}
				}
			}
			return null;
		}

		#endregion

		#region 'Tabs'

		/// <summary>
		/// Loads a tab's tree only while it is empty, so each tab loads on first visit and is not
		/// reloaded afterwards. Index 0 is members, 1 is groups and 2 is roles; any other index
		/// loads nothing.
		/// </summary>
		private void HandleTabChange(int tabIndex)
		{
			switch (tabMain.SelectedIndex)
			{
				case 0:
					//Members
					if (m_refMembersListDocTree.GetNodes(0,0).Count == 0)
					{
						// Clearing the flag first lets loading loops such as
						// AddMemberNodeToMembersFolderNode run rather than stop on their first
						// item.
						m_StopLoading = false;
						LoadSsoObjects(true);
						m_InitComplete = true;
					}
					break;
				case 1:
					//Groups
					if (m_refGroupsListDocTree.GetNodes(0,0).Count == 0)
					{
						m_StopLoading = false;
						LoadGroups();
						m_InitComplete = true;
					}
					break;
				case 2:
					//Roles

					if (m_refRolesListDocTree.GetNodes(0,0).Count == 0)
					{
						m_StopLoading = false;
						LoadRoles();
						m_InitComplete = true;
					}
					break;
			}
			// Set on every call, whether or not a load ran; loops that check m_StopLoading stop
			// when they next see it.
			m_StopLoading = true;
		}

		#endregion

		#region 'Statusbar'

		private void SetStatusbar_SsoObjects_CurrentCount(int currentCount, int filterCount)
		{
			// The resource text is a format string filled with the current count and then the
			// filter count.
			string strTemp = StringResource.Singleton.GetString("PermissionManagement_StatusBar_CurrentCount");
			this.spnlMembersCurrentCount.Text = string.Format(strTemp, currentCount.ToString(), filterCount.ToString());
		}

		private void ClearStatusbar_SsoObjects_CurrentCount()
		{
			this.spnlMembersCurrentCount.Text = string.Empty;
		}

		private void SetStatusbar_Groups_CurrentCount(int currentCount, int filterCount)
		{
			string strTemp = StringResource.Singleton.GetString("PermissionManagement_StatusBar_CurrentCount");
			this.spnlGroupsCurrentCount.Text = string.Format(strTemp, currentCount.ToString(), filterCount.ToString());
		}

		private void ClearStatusbar_Groups_CurrentCount()
		{
			this.spnlGroupsCurrentCount.Text = string.Empty;
		}

		private void SetStatusbar_Roles_CurrentCount(int currentCount, int filterCount)
		{
			string strTemp = StringResource.Singleton.GetString("PermissionManagement_StatusBar_CurrentCount");
			this.spnlRolesCurrentCount.Text = string.Format(strTemp, currentCount.ToString(), filterCount.ToString());
		}

		private void ClearStatusbar_Roles_CurrentCount()
		{
			this.spnlRolesCurrentCount.Text = string.Empty;
		}

		#endregion

		#region 'SelectionChange'

		/// <summary>
		/// Recomputes the members toolbar and context menu from the current selection. Only SSO
		/// administrators get New, Overview, Delete, assignment and group Properties. A
		/// non-administrator can get Properties only for a single member while allowed to change
		/// the password.
		/// </summary>
		private void MembersSelectionChange()
		{
			try
			{
				AlnoLix.Tools.DWFormsUtilities.SetClientBusy();

                bool enableProperties = this.IsSsoAdministrator;
				this.tbtnMembers_New.Enabled = enableProperties;
				// Everything selection-dependent starts disabled. An empty selection returns
				// before EnableMenuItem, so the context menu keeps every item disabled, while
				// finally still restores the client.
				this.tbtnMembers_Properties.Enabled = false;
                this.tbtnMembers_Overview.Enabled = enableProperties;
				this.tbtnMembers_PermissionOverview.Enabled = false;
				this.tbtnMembers_Delete.Enabled = false;
				this.tbtnMembers_AddGroup.Enabled = false;
				this.tbtnMembers_AddRole.Enabled = false;

				this.m_MemberContextMenu.DisableAllMenuItems();
				// Collects the allowed menu entries, starting with Refresh and Help, and passes
				// them to EnableMenuItem at the end.
				MenuItemType e = MenuItemType.Refresh | MenuItemType.Help;

				ITreeNodeCollection selection = this.m_refMembersListDocTree.GetSelection();

				
				int iSelectedCount = selection.Count;

				if (iSelectedCount == 0)
					return;

				//Delete tooltip
				if (iSelectedCount == 1)
				{
                    ITreeNode node = selection[0];
                    if (node.UserData is ManualUserSsoObject)
                    {
                        this.tbtnMembers_Delete.ToolTipText = StringResource.Singleton.GetString("Cap_Delete");
                        this.m_MemberContextMenu.RenameMenuItem(MenuItemType.Delete, StringResource.Singleton.GetString("Cap_Delete"));
                    }
                    else
                    {
                        this.tbtnMembers_Delete.ToolTipText = StringResource.Singleton.GetString("Cap_Remove");
                        this.m_MemberContextMenu.RenameMenuItem(MenuItemType.Delete, StringResource.Singleton.GetString("Cap_Remove"));
                    }
                 }
                int iCountUser = 0;
                int iCountUserStatic = 0;
                int iCountGroup = 0;
                int iCountGroupStatic = 0;
                int iCountRoles = 0;
                int iCountGroupNodes = 0;
                int iCountRoleNodes = 0;


                // Despite the names, each becomes true as soon as any one selected member is
                // logged in or initial.
                bool allLoggedInUser = false;
                bool allInitialUser = false;
                foreach (ITreeNode node in selection)
				{
					if (node.UserData is SsoObject)
					{
						if (((SsoObject)node.UserData).IsStatic)
						{
							iCountUserStatic++;
						}
						else
						{
							iCountUser++;
						}
                        if (((SsoObject)node.UserData).IsLoggedIn)
                        {
                            allLoggedInUser = true;
                        }
                        if (((SsoObject)node.UserData).IsInitial)
                        {
                            allInitialUser = true;
                        }
					}
					if (node.UserData is SsoManualGroup)
					{
                        // A manual group whose upper-cased ID equals this fixed string counts as
                        // static; every other manual group counts as ordinary.
                        if(((SsoManualGroup)node.UserData).ID.ToString().ToUpper()  == "D991D942-6FE6-4F29-9537-0D0B2095D4A9")
						{
							iCountGroupStatic++;
						}
						else
						{
							iCountGroup++;
						}
					}
					if (node.UserData is SsoRole)
					{
						iCountRoles++;
					}
					if (node.UserData is NodeTypesEnum)
					{
						switch ((NodeTypesEnum)node.UserData)
						{
							case NodeTypesEnum.Groups:
								iCountGroupNodes++;
								break;
							case NodeTypesEnum.Roles:
								iCountRoleNodes++;
								break;
						}

					}
				}
                // Only when every selected node is a member, static or not, do administrators get
                // the assign-group and assign-role actions.
                if (iSelectedCount == iCountUser + iCountUserStatic)
				{
                    foreach (ITreeNode node in selection)
                    {
                        if (node.UserData is SsoObject)
                        {
                            if (enableProperties)
                            {
                                this.tbtnMembers_AddGroup.Enabled = enableProperties;
                                e |= MenuItemType.AssignDWGroup;

                                this.tbtnMembers_AddRole.Enabled = enableProperties;
                                e |= MenuItemType.AssignSSORole;
                            }
                        }
 
                    }
				}

				// Properties needs exactly one selected member or group; a single role or folder
				// node gets none.
				if (iSelectedCount == 1)
				{
					if (iCountUser == 1 || iCountUserStatic == 1)
					{
                        if (this.IsSsoAdministrator)
                        {
                            this.tbtnMembers_Properties.Enabled = true;
                            e |= MenuItemType.Properties;
                        }
                        else if (this.CanChangePassword && allLoggedInUser != false)
                        {
                            this.tbtnMembers_Properties.Enabled = true;
                            e |= MenuItemType.Properties;
                        }
						else
                        {
							this.tbtnMembers_Properties.Enabled = false;
						}
                    }
                    else if (iCountGroup == 1 || iCountGroupStatic == 1)
                    {
						this.tbtnMembers_Properties.Enabled = enableProperties;

						if (enableProperties)
						{
							e |= MenuItemType.Properties;
						}
                    }
				}
				else

				{
					this.tbtnMembers_Properties.Enabled = false;
				}


                // Delete stays off if any selected member is logged in or initial. Otherwise
                // administrators get it only for an unmixed selection of non-static users,
                // non-static groups or roles, or for a mix of groups and roles. For example, two
                // ordinary users and one static user give 3 against 2, so no branch matches.
                if (allLoggedInUser || allInitialUser)
                {
                    this.tbtnMembers_Delete.Enabled = false;
                }
                else
                {
					if (iSelectedCount == iCountUser)
                    {
                        this.tbtnMembers_Delete.Enabled = enableProperties;
                        if (enableProperties)
                        {
                            e |= MenuItemType.Delete;
                        }
                    }
					else if(iSelectedCount == iCountGroup)
                    {
						this.tbtnMembers_Delete.Enabled = enableProperties;

						if (enableProperties)
						{
							e |= MenuItemType.Delete;
						}
					}
					else if (iSelectedCount == iCountRoles)
                    {
						this.tbtnMembers_Delete.Enabled = enableProperties;

						if (enableProperties)
						{
							e |= MenuItemType.Delete;
                        }
                    }
					else if (iSelectedCount == iCountGroup + iCountRoles)
					{
						this.tbtnMembers_Delete.Enabled = enableProperties;

						if (enableProperties)
						{
							e |= MenuItemType.Delete;
						}
					}
				}
				// Selecting only Groups folder nodes allows assign-group, and only Roles folder
				// nodes allows assign-role. The empty-selection return means 0 == 0 cannot enable
				// these.
				if (iSelectedCount == iCountGroupNodes)
                {

                    this.tbtnMembers_AddGroup.Enabled = enableProperties;

                    if (enableProperties)
                    {
                        e |= MenuItemType.AssignDWGroup;
                    }
                }

                if (iSelectedCount == iCountRoleNodes )
                {
                    this.tbtnMembers_AddRole.Enabled = enableProperties;

                    if (enableProperties)
                    {
                        e |= MenuItemType.AssignSSORole;
                    }
                }



                this.m_MemberContextMenu.EnableMenuItem(e);


			}
			catch (Exception ex)
			{

				LOG.WriteError(ex);
				// Every exception in this method shows the Sso_Msg_CosNotReachable text, whatever
				// its cause.
				ShowWarning(StringResource.Singleton.GetString("Sso_Msg_CosNotReachable"), ex);

			}
			finally
			{
				// Pairs with SetClientBusy at the start and runs even after the early return or an
				// exception.
				AlnoLix.Tools.DWFormsUtilities.SetClientReady();
			}

		}

		#endregion



	}
}
