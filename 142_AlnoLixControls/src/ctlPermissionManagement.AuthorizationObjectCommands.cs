/*
 * Runs the permission management control's commands for authorization objects and roles: editing
 * properties, listing and overviewing permissions, removing an object from a role, assigning
 * objects to roles, and picking provider groups. Each command reads the selection from one of the
 * doc trees and calls m_refDWCoreObject for the data change or dialog. It then updates the
 * matching nodes in both the objects tree and the roles tree so the two views agree. The helpers
 * whose names end in 2 or 3 find the same object or role in the other tree by ID and refresh,
 * remove or add nodes there. Every command sets the client busy at the start and ready again in a
 * finally block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZalneZa.Repository.Sso;
using ZalneZa.Repository.SsoApi;
using QuateTo.Controls;
using QuateTo.Tools;
using AlnoLix.Resource;
using AlnoLix.ServerLibrary;
using AlnoLix.Tools;
using AlnoLix.Tree;
using QuaneRaControls;

namespace AlnoLix.Controls {
	public partial class ctlPermissionManagement : UserControl {
		//---------------------------------------------
		void RefreshNode_Permission(ITreeNodeExt2 nodPermission, Permission permission, object objrole) {
			// The name goes in the first column, columns 1 and 2 are cleared, and column 3 gets
			// the description with its line breaks replaced; the permission is kept as UserData so
			// later commands can read it back from the node.
			nodPermission.Text = m_refDWCoreObject.GetPermissionName(permission);
			nodPermission.SetColumnText(1, String.Empty);
			nodPermission.SetColumnText(2, String.Empty);
			nodPermission.SetColumnText(3, ReplaceLineFeedAndCarriageReturns(m_refDWCoreObject.GetPermissionDescription(permission)));
			nodPermission.UserData = permission;
			// The icon depends on the role passed in, because the same permission can be
			// conditional under one role and not under another.
			if (m_refDWCoreObject.IsPermissionConditional(objrole, permission))
				nodPermission.SetNodeIcon(SsoImages.ConditionalPermission);
			else
				nodPermission.SetNodeIcon(SsoImages.Permission);
		}
		#region Command_AuthorizationObject_Properties
		/// <summary>
		/// Only the first selected node is handled; a node holding an AuthorizationObject opens the
		/// object's properties, and any other node is treated as a role.
		/// </summary>
		void Command_AuthorizationObject_Properties() {
			try {
				DWFormsUtilities.SetClientBusy();

				ITreeNodeCollection selectedNodes = m_refSsoObjectsListDocTree.GetSelection();
				// Returning here still runs the finally block, so the client is set ready again.
				if (selectedNodes.Count == 0)
					return;

				ITreeNodeExt2 nodAuthorizationObject = selectedNodes[0] as ITreeNodeExt2;

				if (nodAuthorizationObject.UserData is AuthorizationObject) {
					AuthorizationObjectProperties(nodAuthorizationObject);

					// After editing, every other node for the same object in the roles tree is
					// refreshed, matched by ID.
					Command_AuthorizationObject_Properties2(nodAuthorizationObject.UserData as AuthorizationObject);
				}
				else {
					RoleProperties(nodAuthorizationObject);

					// The role object itself is passed on, and Properties3 matches nodes through
					// GetRoleID.
					Command_AuthorizationObject_Properties3(nodAuthorizationObject.UserData);
				}
			}
			catch (Exception ex) {
				ShowWarning(string.Empty, ex);
			}
			finally {
				DWFormsUtilities.SetClientReady();
			}
		}
		#endregion

		#region Command_PermissionListing
		/// <summary>
		/// Collects unique authorization object IDs from the active tab and opens the listing
		/// dialog, asking first when the count is above m_MaxNumberOfPermissionToList. For example,
		/// with a limit of 50 and 120 IDs the warning appears; Yes lists all 120, and No switches
		/// to the first tab.
		/// </summary>
		void Command_PermissionListing() {
			ArrayList aoListPermissions = new ArrayList();
			ITreeNodeCollection selectedNodes = null;
			int allAOCount = 0;
			try {
				DWFormsUtilities.SetClientBusy();

				try {
					// Tab 0 reads the objects tree, tab 1 the roles tree and tab 2 the permissions
					// tree; any other index leaves selectedNodes null, the helper's swallowed
					// exception returns an empty list, and the all-objects branch runs.
					switch (this.tabMain.SelectedIndex) {
						case 0:
							selectedNodes = m_refSsoObjectsListDocTree.GetSelection();
							if (selectedNodes.Count == 0 && this.m_refSsoObjectFilterControl.IsVisible) {
								selectedNodes = (ITreeNodeCollection)m_refSsoObjectsListDocTree.RootNode.GetChilds(false);
							}
							break;
						case 1:
							selectedNodes = m_refRolesListDocTree.GetSelection();
							if (selectedNodes.Count == 0 && this.m_refSsoObjectFilterControl.IsVisible) {
								selectedNodes = (ITreeNodeCollection)m_refRolesListDocTree.RootNode.GetChilds(false);
							}
							break;
						case 2:
							selectedNodes = m_refPermissionsListDocTree.GetSelection();
							if (selectedNodes.Count == 0 && this.m_refSsoObjectFilterControl.IsVisible) {
								selectedNodes = (ITreeNodeCollection)m_refPermissionsListDocTree.RootNode.GetChilds(false);
							}
							break;
					}

					// The all-objects case compares the number of root children in the objects
					// tree against the limit, not the number of IDs it will list.
					allAOCount = m_refSsoObjectsListDocTree.RootNode.ChildCount;

					// The list uses the nodes chosen for the active tab above: the selection, or
					// every filtered root child while the filter is visible and nothing is
					// selected. An empty result gives an empty list.
					aoListPermissions = GetListofAuthorizationObjetcts(selectedNodes);

					// No AOs selected so assume the user wants to list permissions for all AOs
					if (aoListPermissions.Count > 0) {
						if (aoListPermissions.Count > m_MaxNumberOfPermissionToList) {
							CommonBoxResult result = CommonBox.ShowWarning(m_strCommonBoxTitleText, StringResource.Singleton.GetString("Msg_PermissionListing_Slow"), CommonBoxButtons.YesNo, m_refDialogIcon);

							if (result == CommonBoxResult.Yes) {
								// The form is repainted once the message box closes, and busy is
								// set again before the slow listing call.
								this.Update();

								DWFormsUtilities.SetClientBusy();

								m_refDWCoreObject.ShowPermissionListingDialog(aoListPermissions);
							}
							else {
								// Declining the slow listing moves the user back to the first tab.
								if (this.tabMain.SelectedIndex != 0) {
									this.tabMain.SelectedIndex = 0;
								}
							}
						}
						else {
							m_refDWCoreObject.ShowPermissionListingDialog(aoListPermissions);
						}
					}
					else {
						if (allAOCount > m_MaxNumberOfPermissionToList) {
							CommonBoxResult result = CommonBox.ShowWarning(m_strCommonBoxTitleText, StringResource.Singleton.GetString("Msg_PermissionListing_Slow"), CommonBoxButtons.YesNo, m_refDialogIcon);

							if (result == CommonBoxResult.Yes) {
								this.Update();

								DWFormsUtilities.SetClientBusy();

								// The IDs come from the core object's collection rather than from
								// the tree nodes.
								m_refDWCoreObject.ShowPermissionListingDialog(GetAuthorizationObjetctIDs());
							}
							else {
								if (this.tabMain.SelectedIndex != 0) {
									this.tabMain.SelectedIndex = 0;
								}
							}
						}
						else {
							m_refDWCoreObject.ShowPermissionListingDialog(GetAuthorizationObjetctIDs());
						}
					}
				}
				catch (Exception ex) {
					// Failures during listing are shown as critical, while the outer catch only
					// sees failures outside this block.
					ShowCritical(ex.Message, ex);
				}
			}
			catch (Exception ex) {
				ShowWarning(ex.Message, ex);
			}
			finally {
				DWFormsUtilities.SetClientReady();
			}
		}

		/// <summary>
		/// Every ID returned by GetAuthorizationObjects is added once, checked with Contains; an
		/// exception stops the loop silently and returns whatever was gathered so far.
		/// </summary>
		ArrayList GetAuthorizationObjetctIDs() {
			ArrayList returnAoLists = new ArrayList();
			try {
				foreach (AuthorizationObject aoTemp in m_refDWCoreObject.GetAuthorizationObjects()) {
					if (!returnAoLists.Contains(aoTemp.ID))
						returnAoLists.Add(aoTemp.ID);
				}
			} catch { }
			return returnAoLists;
		}

		/// <summary>
		/// Searches at most three levels below each given node. A node holding an
		/// AuthorizationObject adds its ID; otherwise its children are checked, and children
		/// without one have their own children checked. So a role node, its objects folder, and the
		/// object nodes inside it yield those objects' IDs. Duplicate IDs are skipped, and an
		/// exception returns the partial list.
		/// </summary>
		ArrayList GetListofAuthorizationObjetcts(ITreeNodeCollection selectedNodes) {
			ArrayList returnAoLists = new ArrayList();
			try {
				foreach (ITreeNode nodTemp in selectedNodes) {
					if (nodTemp.UserData is AuthorizationObject) {
						if (!returnAoLists.Contains((nodTemp.UserData as AuthorizationObject).ID))
							returnAoLists.Add((nodTemp.UserData as AuthorizationObject).ID);
					}
					else {
						foreach (ITreeNode nodTempChild in nodTemp.GetChilds(false)) {
							if (nodTempChild.UserData is AuthorizationObject) {
								if (!returnAoLists.Contains((nodTempChild.UserData as AuthorizationObject).ID))
									returnAoLists.Add((nodTempChild.UserData as AuthorizationObject).ID);
							}
							else {
								foreach (ITreeNode nodTempChild2 in nodTempChild.GetChilds(false)) {
									if (nodTempChild2.UserData is AuthorizationObject && !returnAoLists.Contains((nodTempChild2.UserData as AuthorizationObject).ID))
										returnAoLists.Add((nodTempChild2.UserData as AuthorizationObject).ID);
								}
							}
						}
					}
				}
			} catch { }
			return returnAoLists;
		}
		#endregion

		#region Command_PermissionOverview
		/// <summary>
		/// Only the first selected node's object is shown, and the loop is left after one pass; an
		/// empty selection shows nothing.
		/// </summary>
		void Command_PermissionOverview() {
			try {
				DWFormsUtilities.SetClientBusy();

				ITreeNodeCollection selectedNodes = m_refSsoObjectsListDocTree.GetSelection();

				foreach (ITreeNode nodAuthorizationObject in selectedNodes) {
					try {
						m_refDWCoreObject.ShowPermissionOverViewDialog(nodAuthorizationObject.UserData as AuthorizationObject);
					}
					catch (Exception ex) {
						ShowCritical(ex.Message, ex);
					}
					// The break comes after the inner catch, so a failed dialog also ends the
					// loop.
					break;
				}
			}
			catch (Exception ex) {
				ShowWarning(string.Empty, ex);
			}
			finally {
				DWFormsUtilities.SetClientReady();
			}
		}
		#endregion

		#region Command_AuthorizationObject_Delete
		/// <summary>
		/// Each selected node holds a role, and its grandparent holds the authorization object it
		/// belongs to. Deleting removes the object from that role after confirmation.
		/// </summary>
		void Command_AuthorizationObject_Delete() {
			try {
				DWFormsUtilities.SetClientBusy();

				ITreeNodeCollection selectedNodes = m_refSsoObjectsListDocTree.GetSelection();

				if (!m_refDeleteConfirmer.ConfirmDelete_AuthObjectTree(selectedNodes))
					return;

				foreach (ITreeNode nodAuthorizationObject in selectedNodes) {
					try {
						// The unassignment happens first, then the mirrored node in the roles tree
						// is removed, then this node; if the unassignment throws, neither node is
						// removed for that selection.
						m_refDWCoreObject.UnassignAuthorizationObjectFromRole((nodAuthorizationObject.Parent.Parent as ITreeNode).UserData as AuthorizationObject, nodAuthorizationObject.UserData);
						Command_AuthorizationObject_Delete2((nodAuthorizationObject.Parent.Parent as ITreeNode).UserData as AuthorizationObject, nodAuthorizationObject.UserData);
						m_refSsoObjectsListDocTree.RemoveNode(nodAuthorizationObject.ID, true);
					}
					catch { } // Se o objecto for o Super User e ele nao quiser apagar fica no mesmo sem lancar erro
				}
			}
			finally {
				DWFormsUtilities.SetClientReady();
			}
		}
		/// <summary>
		/// Finds the role's node in the roles tree and its authorization objects folder, then
		/// removes the first child with the same object ID; a role with no node in the tree is
		/// skipped.
		/// </summary>
		void Command_AuthorizationObject_Delete2(AuthorizationObject authorizationObject, object role) {
			try {
				DWFormsUtilities.SetClientBusy();

				ITreeNode nodRole = GetRoleNode(role);
				if (nodRole == null)
					return;

				ITreeNode nodAuthorizationObjectsFolder = GetFolderNode(nodRole, NodeTypesEnum.AuthObjects);

				INodeCollection childs = nodAuthorizationObjectsFolder.GetChilds(true);
				foreach (ITreeNode nodAuthorizationObject in childs) {
					if ((nodAuthorizationObject.UserData as AuthorizationObject).ID == authorizationObject.ID) {
						m_refRolesListDocTree.RemoveNode(nodAuthorizationObject.ID, true);
						// Returning after the first match stops the search, and the finally block
						// still runs.
						return;
					}
				}
			}
			finally {
				DWFormsUtilities.SetClientReady();
			}
		}
		#endregion

		#region Command_AuthorizationObject_AssignToRole
		/// <summary>
		/// Gathers the objects behind the selected nodes along with all their assigned and
		/// unassigned roles, and shows these in a two-list picker. The roles the user chooses are
		/// then applied in the core object, and both trees are updated.
		/// </summary>
		void Command_AuthorizationObject_AssignToRole() {
			AuthorizationObject ao;
			ArrayList aos = new ArrayList();
			ArrayList lstRoles = null;
			ArrayList assignedRoles = new ArrayList();
			ArrayList lstRoles2 = null;
			ArrayList unassignedRoles = new ArrayList();
			Hashtable htRoles = new Hashtable();
			bool authobjectTreeNodesSelected = false;

			try {
				DWFormsUtilities.SetClientBusy();

				ITreeNodeCollection selectedNodes = m_refSsoObjectsListDocTree.GetSelection();

				// A selected node either holds the object itself or sits under the object node;
				// the flag keeps only the last node's kind, which decides which update branch runs
				// below.
				for (int i = 0; i < selectedNodes.Count; i++) {
					if (((selectedNodes[i] as ITreeNodeExt2).UserData is AuthorizationObject)) {
						authobjectTreeNodesSelected = true;
						ao = (selectedNodes[i] as ITreeNodeExt2).UserData as AuthorizationObject;
					}
					else {
						authobjectTreeNodesSelected = false;
						ao = ((selectedNodes[i] as ITreeNodeExt2).Parent as ITreeNodeExt2).UserData as AuthorizationObject;
					}

					lstRoles = m_refDWCoreObject.GetAuthorizationObjectRoles(ao);
					// An object joins aos only when it has at least one assigned or unassigned
					// role, and each object and role is added once.
					if (lstRoles.Count > 0) {
						if (!aos.Contains(ao)) aos.Add(ao);

						foreach (object pl in lstRoles) {
							if (!assignedRoles.Contains(pl)) assignedRoles.Add(pl);
						}
					}

					lstRoles2 = m_refDWCoreObject.GetAuthorizationObjectUnassignedRoles(ao);
					if (lstRoles2.Count > 0) {
						if (!aos.Contains(ao)) aos.Add(ao);
						foreach (object pl in lstRoles2) {
							if (!unassignedRoles.Contains(pl)) unassignedRoles.Add(pl);
						}
					}
				}

				/*
				 * Remove roles from the unassigned list that are assigned
				 */
				foreach (object pl in assignedRoles) {
					// A role assigned to object A but not yet to object B appears in both lists,
					// and it stays only on the assigned side.
					if (unassignedRoles.Contains(pl)) unassignedRoles.Remove(pl);
				}

				htRoles.Add("assigned", assignedRoles);
				htRoles.Add("unassigned", unassignedRoles);

				using (frmSelectNameDescriptionObjects refFrmSelectObjects = new frmSelectNameDescriptionObjects(htRoles, m_refDWCoreObject.GetDisplayName_AssignRoleDialog_Title(), m_refDWCoreObject.GetDisplayName_AssignRoleDialog_AvailableObjects(), m_refDWCoreObject.GetDisplayName_AssignRoleDialog_SelectedObjects(), Images.CatalogLogon16)) {

					refFrmSelectObjects.HelpClicked += new frmSelectNameDescriptionObjects.OnButtonHelp(frmSelectNameDescriptionObjects_OnButtonHelp);
					refFrmSelectObjects.ShowSystemUsers = ShowSystemUser;

					// The form receives the two lists under the "assigned" and "unassigned" keys;
					// ShowSystemUser is passed to it before it is shown.
					if (refFrmSelectObjects.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
						ArrayList aRoleSelectedObjects = refFrmSelectObjects.SelectedObjects;
						ArrayList aRoleUnSelectedObjects = refFrmSelectObjects.UnSelectedObjects;

						// All chosen roles are assigned to every object in aos in one call, before
						// any node is changed.
						this.m_refDWCoreObject.AssignAuthorizationObjectsToRoles(aos, aRoleSelectedObjects);

						if (authobjectTreeNodesSelected) { //Un/assign authorization objects
							foreach (ITreeNode nodAuthorizationObject in selectedNodes) {
								foreach (ITreeNode nodRole2 in nodAuthorizationObject.GetChilds(false)) {

									foreach (ITreeNode itnAoc in nodRole2.GetChilds(false)) {
										// A role node is removed only when the user moved it to
										// the unselected side and its grandparent holds an object;
										// an admin permission exception shows a warning and keeps
										// the node.
										if (aRoleUnSelectedObjects.Contains(itnAoc.UserData) && (itnAoc.Parent.Parent as ITreeNode).UserData is AuthorizationObject) {
											try {
												this.m_refDWCoreObject.UnassignAuthorizationObjectFromRole((itnAoc.Parent.Parent as ITreeNode).UserData as AuthorizationObject, itnAoc.UserData);
												nodRole2.RemoveChild(itnAoc.Text, true);
											}
											catch (DWCoreDeleteAdminPermissionException ex) {
												ShowDeleteAdminPermissionWarning(ex.Message);
											}
										};
									}

									// Chosen roles are then added under the same folder node,
									// using the current role ranking setting.
									AddToRolesFolderNode(nodRole2, aRoleSelectedObjects, m_ShowRoleRanking, true);
								}
							}
						}
						else { //Un / assign roles
							// The selected nodes sit one level under an object node, so their
							// children are role nodes whose grandparent holds the object.
							foreach (ITreeNode nodRole in selectedNodes) {
								foreach (ITreeNode itnAoc in nodRole.GetChilds(false)) {
									if (aRoleUnSelectedObjects.Contains(itnAoc.UserData) && (itnAoc.Parent.Parent as ITreeNode).UserData is AuthorizationObject) {
										try {
											this.m_refDWCoreObject.UnassignAuthorizationObjectFromRole((itnAoc.Parent.Parent as ITreeNode).UserData as AuthorizationObject, itnAoc.UserData);
											nodRole.RemoveChild(itnAoc.Text, true);
										}
										catch (DWCoreDeleteAdminPermissionException ex) {
											ShowDeleteAdminPermissionWarning(ex.Message);
										}
									};
								}

								AddToRolesFolderNode(nodRole, aRoleSelectedObjects, m_ShowRoleRanking, true);
							}
						}

						// The roles tree is updated last, so each chosen role's objects folder
						// lists the newly assigned objects.
						Command_AuthorizationObject_AssignToRole2(aos, aRoleSelectedObjects);
					}
				}
			}
			finally {
				DWFormsUtilities.SetClientReady();
			}
		}
		#endregion

		#region Command_AuthorizationObject_Properties2
		void Command_AuthorizationObject_Properties2(AuthorizationObject ao) {
			try {
				DWFormsUtilities.SetClientBusy();

				// Every node that GetNodes(2, 2) returns with the same object ID is refreshed, so
				// duplicates under several roles all change.
				ITreeNodeCollection roleNodes = m_refRolesListDocTree.GetNodes(2, 2);
				foreach (ITreeNode nodTempRole in roleNodes) {
					if (nodTempRole.UserData is AuthorizationObject && (nodTempRole.UserData as AuthorizationObject).ID == ao.ID) {
						RefreshNode_AuthObject(nodTempRole as ITreeNodeExt2, ao);
					}
				}
			}
			finally {
				DWFormsUtilities.SetClientReady();
			}
		}
		#endregion

		#region Command_AuthorizationObject_Properties3
		void Command_AuthorizationObject_Properties3(object role) {
			try {
				DWFormsUtilities.SetClientBusy();

				// The role is matched by ID rather than by reference, so copies under several
				// objects are all refreshed.
				Guid sRoleID = m_refDWCoreObject.GetRoleID(role);

				ITreeNodeCollection nodes = m_refSsoObjectsListDocTree.GetNodes(2, 2);
				foreach (ITreeNode node in nodes) {
					if (m_refDWCoreObject.GetRoleID(node.UserData) == sRoleID) {
						RefreshNode_Role(node as ITreeNodeExt2, role);
					}
				}

				ITreeNode nodRole = GetRoleNode(role);
				if (nodRole != null)
					RefreshNode_Role(nodRole as ITreeNodeExt2, role);
			}
			finally {
				DWFormsUtilities.SetClientReady();
			}
		}
		#endregion

		#region Command_AuthorizationObject_AssignToRole2
		void Command_AuthorizationObject_AssignToRole2(ArrayList authorizationObjects, ArrayList roles) {
			try {
				DWFormsUtilities.SetClientBusy();

				// The core object's authorization object collection is refreshed before the
				// folders are filled.
				this.m_refDWCoreObject.m_refDWCoreRoot.AuthorizationObjects.Refresh(true);
				ITreeNode nodAuthorizationObjectsFolder;

				foreach (object role in roles) {

					ITreeNode nodRoleCurrent = GetRoleNode(role);

					// Roles with no node in the roles tree are skipped.
					if (nodRoleCurrent != null) {
						nodAuthorizationObjectsFolder = GetFolderNode(nodRoleCurrent, NodeTypesEnum.AuthObjects);
						AddToAuthorizationObjectsFolderNode(nodAuthorizationObjectsFolder, authorizationObjects);
					}
				}
			}
			finally {
				DWFormsUtilities.SetClientReady();
			}
		}
		#endregion

		#region Command_Role_NewDorveren
		/// <summary>
		/// Lets the user choose which groups from the single configured provider, SQL Server or
		/// ADSI, are used, and refuses when both are configured.
		/// </summary>
		void Command_Role_NewDorveren() {

			try {
				DWFormsUtilities.SetClientBusy();

				ISsoProviderInformation aad = m_refDWCoreObject.m_refDWCoreRoot.SsoManagement.Providers[SsoDefinition.Provider.ActiveDirectoryADSI];
				ISsoProviderInformation sqlServer = m_refDWCoreObject.m_refDWCoreRoot.SsoManagement.Providers[SsoDefinition.Provider.SqlServer];

				if (sqlServer != null && aad != null) {
					CommonBox.ShowWarning(m_strCommonBoxTitleText, ZalneZa.Repository.Resources.Strings_Controls_Sso.Error_DorverenRoles_MultipleProviders, CommonBoxButtons.OK, m_refDialogIcon);
					return;
				}

				IEnumerable<SsoGroup> roles = null;
				try {
					// With neither provider configured, this call fails inside the try, the error
					// box is shown, roles stays null and the method returns.
					roles = (sqlServer != null ? sqlServer.GetUserGroups(null, null) : aad.GetUserGroups(null, null));
				}
				catch (Exception ex) {
					// The error messages are collected from the outermost exception inward, so the
					// box shows the whole chain.
					List<string> errors = new List<string>() { ex.Message };
					while (ex.InnerException != null) {
						ex = ex.InnerException;
						errors.Add(ex.Message);
					}
					CommonBox.ShowCritical(m_strCommonBoxTitleText, ZalneZa.Repository.Resources.Strings_Controls_Sso.Error_ListingDorverenRoles, errors.ToArray(), CommonBoxButtons.OK, m_refDialogIcon);
				}

				if (roles == null)
					return;

				DorverenRoleManagement dorverenRoles = new DorverenRoleManagement(this.m_refDWCoreObject.m_refDWCoreRoot, (sqlServer ?? aad).Type);

				IEnumerable<SsoGroup> selectedDorverenRolesOriginal = dorverenRoles.GetDorverenGroups();

				ArrayList unassignedRoles = new ArrayList(roles.ToList());
				ArrayList assignedRoles = new ArrayList();

				// Each group already in use goes to the assigned list and removes the first
				// available group with the same Description, so it is not offered twice.
				foreach (SsoGroup group in selectedDorverenRolesOriginal) {
					assignedRoles.Add(group);
					for (int i = 0; i < unassignedRoles.Count; i++) {
						if ((unassignedRoles[i] as SsoGroup).Description == group.Description) {
							unassignedRoles.RemoveAt(i);
							break;
						}
					}
				}

				Hashtable roleData = new Hashtable() { { "unassigned", unassignedRoles }, { "assigned", assignedRoles } };

				using (frmSelectNameDescriptionObjects frmSelectDorverenRoles = new frmSelectNameDescriptionObjects(roleData,
					StringResource.Singleton.GetString("PermissionManagement_AssignDorverenRoleTitle"),
					StringResource.Singleton.GetString("PermissionManagement_AssignDorverenRoleAvailable"),
					StringResource.Singleton.GetString("PermissionManagement_AssignDorverenRoleSelected"),
					Images.CatalogLogon16)) {
					frmSelectDorverenRoles.HelpClicked += new frmSelectNameDescriptionObjects.OnButtonHelp(frmSelectDorverenRoles_OnButtonHelp);

					frmSelectDorverenRoles.ShowSystemUsers = this.ShowSystemUser;

					if (frmSelectDorverenRoles.ShowDialog() != DialogResult.OK)
						return;

					DWFormsUtilities.SetClientBusy();

					bool refresh = false;
					var selectedDorverenRoles = frmSelectDorverenRoles.SelectedObjects.OfType<SsoGroup>();
					// Except compares groups by SsoGroup equality: chosen minus original are
					// added, and original minus chosen are removed; refresh becomes true if any
					// call returns true.
					foreach (SsoGroup addedGroup in selectedDorverenRoles.Except(selectedDorverenRolesOriginal)) {
						refresh |= dorverenRoles.CheckOrAdd(addedGroup);
					}
					foreach (SsoGroup removedGroup in selectedDorverenRolesOriginal.Except(selectedDorverenRoles)) {
						refresh |= dorverenRoles.Remove(removedGroup);
					}

					// The objects tree is cleared only after a change, but the transfer and
					// LoadRoles below run either way.
					if (refresh)
						m_refSsoObjectsListDocTree.RemoveAll();

					// Toolbar actions are disabled and m_StopLoading is reset before roles are
					// reloaded; the authentication objects are transferred before LoadRoles.
					DisableToolBarFunctionality();
					m_StopLoading = false;

					this.m_refDWCoreObject.m_refDWCoreRoot.SsoManagement.TransferAuthenticationObjectsToAuthorization();
					LoadRoles();
				}
			}
			finally {
				DWFormsUtilities.SetClientReady();
			}
		}
		#endregion
	}
}
