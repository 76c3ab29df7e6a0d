/*
 * Runs the group-tab commands of the SSO control: creating a manual group, showing properties,
 * deleting selected items, and editing a group's member and role assignments. Each command reads
 * the selection from the groups doc tree. It then calls the tree wrapper to change the SSO
 * objects, updates the tree nodes to match, and hands the same change to a matching numbered
 * helper such as Groups_Delete2 or Groups_AssignToMembers2. Selected nodes are either group nodes,
 * whose UserData is an SsoManualGroup, or nodes below a group. Failures are logged and shown with
 * ShowWarning, and most commands bracket their work with SetClientBusy and SetClientReady.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;

using ZalneZa.Repository.SsoApi;

using QuateTo.Controls;
using QuateTo.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerLibrary;
using AlnoLix.Tools;
using Log = AlnoLix.Tools.Log;
using AlnoLix.Tree;
using QuaneRaControls;
using AlnoLix.Resource;

namespace AlnoLix.Controls
{
	public partial class ctlSso : UserControl, ISsoProviderHelp
	{
		#region Methods (7) 

		// Private Methods (7) 

		private void Groups_New()
		{
			// The outer try/finally makes the authorization transfer and SetClientReady run on
			// every path, including the early return after a failed CreateManualGroup.
			try
			{
				DWFormsUtilities.SetClientBusy();

				SsoManualGroup group;

				try
				{
					// The group object exists before the dialog opens, so the dialog edits it in
					// FormMode.Add. If creation throws, the command ends without showing a dialog.
					group = m_refDWCoreTreeWrapper.CreateManualGroup();
				}
				catch ( Exception ex )
				{
					Log.LOG.WriteError(ex);
					ShowWarning(StringResource.Singleton.GetString("Sso_Msg_NewGroupFailed"), ex);
					return;
				}

				try
				{
					frmManualGroup frm = new frmManualGroup(FormMode.Add, m_refDWCoreTreeWrapper, group, m_refDialogIcon);

					frm.HelpClicked += new frmManualGroup.OnButtonHelp(frmManualGroup_OnButtonHelp);

					if ( frm.ShowDialog() == DialogResult.OK )
					{
						try
						{
							// Checkin(true) commits the new group. Only after it succeeds is the
							// transfer flag set.
							group.Checkin(true);
							m_TransferAuthorizationObjects = true;
						}
						catch ( Exception ex )
						{
							Log.LOG.WriteError(ex);
							ShowWarning(StringResource.Singleton.GetString("Sso_Msg_NewGroupFailed"), ex);

							// If committing fails, the checkout is undone and the group deleted
							// before returning, so no tree node is created for it.
							group.UndoCheckout(false);
							group.Delete(false);

							return;
						}

						// The previous selection is cleared so that the new node ends up as the
						// only selected node.
						ITreeNodeExt2 node = CreateNode_GroupTree(group);

						foreach ( ITreeNodeExt2 item in m_refGroupsListDocTree.GetSelection() )
						{
							item.Selected = false;
						}

						// Moving the node to index 0 of its own parent puts the new group at the
						// top of its list.
						node.MoveNode(node.Parent, 0);
						node.Selected = true;

						m_refGroupsListViewTree.Focus();

						GroupsSelectionChange();
						ClearStatusbar_Groups_CurrentCount();
					}
					else
					{
						// On cancel, the group created before the dialog opened is deleted and
						// checked in.
						group.Delete(false);
						group.Checkin(false);
					}
				}
				catch ( Exception ex )
				{
					Log.LOG.WriteError(ex);
					ShowWarning(StringResource.Singleton.GetString("Sso_Msg_NewGroupFailed"), ex);
				}
			}
			finally
			{
				// Because this runs in finally, it executes after success, cancel and failure
				// alike.
				m_refDWCoreTree.SsoManagement.TransferAuthenticationObjectsToAuthorization();

				DWFormsUtilities.SetClientReady();
			}
		}

		private void Groups_Properties()
		{
			try
			{
				DWFormsUtilities.SetClientBusy();

				// Only the first selected node is used. An empty selection returns here, and the
				// finally still restores the client.
				ITreeNodeCollection selection = m_refGroupsListDocTree.GetSelection();
				if ( selection.Count == 0 ) return;

				ITreeNodeExt2 node = (ITreeNodeExt2)m_refGroupsListDocTree.GetNode(selection[0].ID);
				if ( node != null )
				{
					// For a group node, the properties dialog runs first, then Groups_Properties2
					// refreshes the copies of this group shown under its members and roles.
					if ( node.UserData is SsoManualGroup )
					{
						GroupProperties(node);

						Groups_Properties2(node);
					}

					if ( node.UserData is SsoObject )
					{
						// For a member node, the native object picks the dialog: an SsoManualUser
						// gets the manual-user dialog and anything else the custom user/group
						// dialog. The member is then refreshed in the other trees.
						if ( ( node.UserData as SsoObject ).DWCoreTreeNativeObject is SsoManualUser )
						{
							SsoManualUserProperties(node);
						}
						else
						{
							SsoCustomUserGroupProperties(node);
						}

						Groups_Properties3(node.UserData as SsoObject);
					}
				}
			}
			catch ( Exception ex )
			{
				Log.LOG.WriteError(ex);
				ShowWarning(StringResource.Singleton.GetString("Sso_Msg_PropertiesFailed"), ex);
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}
		private void Groups_Delete()
		{
			// An empty selection returns before any confirmation is asked. This command sets no
			// busy cursor.
			ITreeNodeCollection selection = m_refGroupsListDocTree.GetSelection();
			if ( selection.Count == 0 ) return;

			// One confirmation covers the whole selection.
			if ( !m_refDeleteConfirmer.ConfirmDelete_SsoObjectTree(selection) ) return;

			// Each node is handled by the type of its UserData. On the first failure, break skips
			// the remaining nodes, but the transfer and selection update after the loop still run.
			foreach ( ITreeNode node in selection )
			{
				if ( node.UserData is SsoManualGroup )
				{
					try
					{
						// The server-side delete and Groups_Delete2 come before the node is
						// removed, so a throw leaves the node in the tree.
						m_refDWCoreTreeWrapper.DeleteGroup(node.UserData as SsoManualGroup);

						Groups_Delete2(node);

						m_TransferAuthorizationObjects = true;

						m_refGroupsListDocTree.RemoveNode(node.ID, true);

						ClearStatusbar_Groups_CurrentCount();
					}
					catch ( Exception ex )
					{
						Log.LOG.WriteError(ex);
						ShowWarning(StringResource.Singleton.GetString("Sso_Msg_DeleteGroupFailed"), ex);
						break;
					}
				}

				if ( node.UserData is SsoObject )
				{
					try
					{
						// A member node sits under a folder below its group, for example group →
						// Members folder → user, so node.Parent.Parent holds the group.
						m_refDWCoreTreeWrapper.RemoveSsoObjectFromGroup(node.UserData as SsoObject, ((node.Parent.Parent as ITreeNodeExt2).UserData as SsoManualGroup));

						Groups_Delete3(node.UserData as SsoObject, ((node.Parent.Parent as ITreeNodeExt2).UserData as SsoManualGroup));

						m_refGroupsListDocTree.RemoveNode(node.ID, true);
					}
					catch ( Exception ex )
					{
						Log.LOG.WriteError(ex);
						ShowWarning(StringResource.Singleton.GetString("Sso_Msg_RemoveMemberGroupAssignmentFailed"), ex);
						break;
					}
				}

				if ( node.UserData is SsoRole )
				{
					try
					{
						// Role nodes have the same layout, group → Roles folder → role, so the
						// group again comes from the grandparent node.
						m_refDWCoreTreeWrapper.RemoveGroupFromRole((node.Parent.Parent as ITreeNodeExt2).UserData as SsoManualGroup, node.UserData as SsoRole);


						Groups_Delete4((node.Parent.Parent as ITreeNodeExt2).UserData as SsoManualGroup, node.UserData as SsoRole);


						m_refGroupsListDocTree.RemoveNode(node.ID, true);
					}
					catch ( Exception ex )
					{
						Log.LOG.WriteError(ex);
						ShowWarning(StringResource.Singleton.GetString("Sso_Msg_RemoveGroupRoleAssignmentFailed"), ex);
						break;
					}
				}
			}

			// This runs after the loop whether or not a break occurred.
			m_refDWCoreTree.SsoManagement.TransferAuthenticationObjectsToAuthorization();

			GroupsSelectionChange();
		}

		private void Groups_AssignToMembers()
		{
			// i counts processed objects across all nodes and lists. SetTreeListUpdateFrequency
			// turns it into a periodic DoEvents call.
			int i = 0;

			try
			{
				DWFormsUtilities.SetClientBusy();


				SsoManualGroup group = null;

				// Only groups that have at least one unassigned object are collected here, and
				// only they are passed to AssignSsoObjectsToGroups.
				ArrayList manualGroups = new ArrayList();
				ArrayList groupUnusedTotalObjects = null;
				Hashtable groupUnusedTotal = new Hashtable();

				// Holds the union, keyed by ID, of objects not assigned to some selected group.
				Hashtable unionUnassignedGroups = new Hashtable();

				ArrayList membersUsedTotalObjects = null;
				Hashtable membersUsedTotal = new Hashtable();

				ArrayList usedMembers = new ArrayList();		// assigned members union;
				// Holds, keyed by ID, every object that is assigned to at least one selected
				// group.
				Hashtable usedMembersTotal = new Hashtable();


				ArrayList categoryList = new ArrayList();

				Hashtable objectTotal = new Hashtable();

				int totalMembers = 0;

				ITreeNodeCollection selection = m_refGroupsListDocTree.GetSelection();


				bool parentGroup = false;
				bool mainGroup = false;

				// For each selected node, the group is the node's own UserData or, for a folder
				// node, its parent's. parentGroup and mainGroup keep the values from the last node
				// and later decide the update branch and the dialog argument.
				for ( int j = 0 ; j < selection.Count; j++ )
				{
					groupUnusedTotal.Clear();
					membersUsedTotal.Clear();

					if ( ( selection[j] as ITreeNodeExt2 ).UserData is SsoManualGroup )
					{
						group = ( selection[j] as ITreeNodeExt2 ).UserData as SsoManualGroup;
						parentGroup = true;

						// The group ID is compared, upper-cased, with a fixed GUID string, and the
						// result becomes the mainGroup argument of the dialog.
						if ( group.ID.ToString().ToUpper() == "D991D942-6FE6-4F29-9537-0D0B2095D4A9" )
						{
							mainGroup = true;
						}
						else
						{
							mainGroup = false;
						}
					}
					else
					{
						group = ( ( (ITreeNodeExt2)selection[j] ).Parent as ITreeNodeExt2 ).UserData as SsoManualGroup;
						parentGroup = false;

						if ( group.ID.ToString().ToUpper() == "D991D942-6FE6-4F29-9537-0D0B2095D4A9" )
						{
							mainGroup = true;
						}
						else
						{
							mainGroup = false;
						}
					}

					groupUnusedTotalObjects = m_refDWCoreTreeWrapper.GetUnassignedSsoObjects(group);
					foreach ( SsoObject so in groupUnusedTotalObjects )
					{
						// The per-group table is cleared at the start of each iteration.
						// Hashtable.Add throws on a duplicate ID, and the outer catch reports that
						// throw.
						groupUnusedTotal.Add(so.ID, so);
					}

					if ( groupUnusedTotalObjects.Count > 0 )
					{
						manualGroups.Add(group);

						foreach ( SsoObject m in groupUnusedTotalObjects )
						{
							if ( !unionUnassignedGroups.ContainsKey(m.ID) )
							{
								unionUnassignedGroups.Add(m.ID, m);
							}
						}
					}

					// MatchSystem is forced to true only around the GetSsoObjects call, and the
					// previous value is then put back.
					bool oldMatchSystem = m_refMembersFilter.MatchSystem;
					m_refMembersFilter.MatchSystem = true;
					membersUsedTotalObjects = m_refDWCoreTreeWrapper.GetSsoObjects(out totalMembers);
					m_refMembersFilter.MatchSystem = oldMatchSystem;

					foreach ( SsoObject so in membersUsedTotalObjects )
					{
						membersUsedTotal.Add(so.ID, so);
					}

					// An object counts as used when it is not in this group's unassigned set. For
					// example, with all objects {A,B,C} and unassigned {B}, A and C are added.
					foreach ( SsoObject so in membersUsedTotalObjects )
					{
						if ( !groupUnusedTotal.ContainsKey(so.ID) && !usedMembersTotal.ContainsKey(so.ID) )
						{
							usedMembersTotal.Add(so.ID, so);
						}
					}
				}


				// Objects assigned to any selected group leave the unassigned union, so the dialog
				// lists each object in one column. For example, with g1 unassigned {A,B} and g2
				// unassigned {B}, A is used by g2, leaving unassigned {B}.
				foreach ( object k in usedMembersTotal.Keys )
				{
					if ( unionUnassignedGroups.ContainsKey(k) )
						unionUnassignedGroups.Remove(k);
				}

				foreach ( object k in usedMembersTotal.Keys )
				{
					usedMembers.Add(usedMembersTotal[k]);
				}

				foreach ( object k in unionUnassignedGroups.Keys )
				{
					categoryList.Add(unionUnassignedGroups[k]);
				}


				// The dialog receives both lists in one Hashtable under these two keys.
				objectTotal.Add("assigned", usedMembers);
				objectTotal.Add("unassigned", categoryList);

				frmAssign = new frmAssignSsoObjects(objectTotal, mainGroup, StringResource.Singleton.GetString("Sso_AssignSsoObjectsDialog_Title"),
																StringResource.Singleton.GetString("Sso_AssignSsoObjectsDialog_AvailableSsoObjects"),
																StringResource.Singleton.GetString("Sso_AssignSsoObjectsDialog_SelectedSsoObjects"),
																m_refDWCoreTreeWrapper.Providers,
																m_refDWCoreTreeWrapper.SsoImageManager.ImageList,
																m_refDialogIcon);

				frmAssign.HelpClicked += new frmAssignSsoObjects.OnButtonHelp(frmAssignSsoObjects_OnButtonHelp);

				frmAssign.ShowSystemUsers = ShowSystemUser;

				// On cancel, the dialog is disposed here and again in the finally, which also
				// resets the client state.
				if ( frmAssign.ShowDialog() != DialogResult.OK )
				{
					frmAssign.Dispose();
					return;
				}

				// After OK, SsoUnusedObjects are removed from the groups' Members folders, and
				// SsoObjects are handed to AddMemberNodeToMembersFolderNode.
				ArrayList unusedObjects = frmAssign.SsoUnusedObjects;

				ArrayList usedObjects = frmAssign.SsoObjects;

				m_Progress = new frmProgressInfo();
				m_Progress.Text = StringResource.Singleton.GetString("Msg_BusyBoxAssignMembers_Title");
				m_Progress.Message = StringResource.Singleton.GetString("Msg_BusyBoxAssignMembers_Message");


				m_Progress.Show(this);
				// The maximum is nodes × (selected + unselected); for example, 2 nodes, 3 selected
				// and 4 unselected give 14. Steps here are performed only for successful removals.
				m_Progress.Maximum = selection.Count * ( usedObjects.Count + unusedObjects.Count );

				// m_AssignObjects is emptied before the loops and later passed as a whole to
				// AssignSsoObjectsToGroups.
				m_AssignObjects.Clear();

				m_StopLoading = false;

				// When group nodes were selected, their children are searched for the Members
				// folder. Otherwise each selected node is itself treated as the folder and its
				// parent supplies the group.
				if ( parentGroup )
				{
					foreach ( ITreeNode node in selection )
					{
						// Both Progress.Stop and m_StopLoading are checked at every loop level, so
						// a cancel ends the nested loops quickly.
						if ( m_Progress.Stop || m_StopLoading ) break;

						m_Progress.Update();

						foreach ( ITreeNode child in node.GetChilds(false) )
						{
							if ( m_Progress.Stop || m_StopLoading ) break;
							if ( (NodeTypesEnum)child.UserData == NodeTypesEnum.Members )
							{
								foreach ( object o in unusedObjects )
								{
									if ( m_Progress.Stop || m_StopLoading ) break;

									// DoEvents runs every N items, with N taken from
									// SetTreeListUpdateFrequency for the list size, so the
									// progress window keeps responding.
									if ( i % SetTreeListUpdateFrequency(unusedObjects.Count) == 0 ) Application.DoEvents();
									try
									{
										if ( o is SsoObject )
										{
											// Errors for a single object are swallowed so the rest
											// continue. No progress step is taken for a failed
											// object.
											m_refDWCoreTreeWrapper.RemoveSsoObjectFromGroup(o as SsoObject, ( child.Parent as ITreeNode ).UserData as SsoManualGroup);

											child.RemoveChild(( o as SsoObject ).Name, true);

											m_Progress.PerformStep();
										}
									}
									catch
									{
									}

									i++;
								}

								AddMemberNodeToMembersFolderNode(child, usedObjects);
							}
						}
					}
				}
				else
				{
					foreach ( ITreeNode node in selection )
					{
						if ( m_Progress.Stop || m_StopLoading ) break;

						m_Progress.Update();

						foreach ( object o in unusedObjects )
						{
							if ( m_Progress.Stop || m_StopLoading ) break;

							if ( i % SetTreeListUpdateFrequency(unusedObjects.Count) == 0 ) Application.DoEvents();
							try
							{
								if ( o is SsoObject )
								{
									m_refDWCoreTreeWrapper.RemoveSsoObjectFromGroup(o as SsoObject, ( node.Parent as ITreeNode ).UserData as SsoManualGroup);

									node.RemoveChild(( o as SsoObject ).Name, true);

									m_Progress.PerformStep();
								}
							}
							catch
							{
							}

							i++;
						}

						AddMemberNodeToMembersFolderNode(node, usedObjects);
					}
				}

				m_Progress.Dispose();

				// The server assignment happens in one call after the progress window closes,
				// using every accumulated object and every group with unassigned objects.
				m_refDWCoreTreeWrapper.AssignSsoObjectsToGroups(m_AssignObjects, manualGroups);

				Groups_AssignToMembers2(m_AssignObjects, manualGroups);
			}
			catch ( Exception ex )
			{
				Log.LOG.WriteError(ex);
				ShowWarning(StringResource.Singleton.GetString("Sso_Msg_AssignMemberToGroupFailed"), ex);
			}
			finally
			{
				if ( frmAssign != null )
				{
					frmAssign.Dispose();
				}

				if ( m_Progress != null )
				{
					m_Progress.Dispose();
				}

				DWFormsUtilities.SetClientReady();
			}
		}

		private void Groups_AssignToRoles()
		{
			try
			{
				SsoManualGroup group;
				ArrayList unusedTotal = null;
				ArrayList usedTotal = null;

				// Role lists are de-duplicated with ArrayList.Contains, which compares with Equals
				// rather than by ID.
				ArrayList unionUnusedTotal = new ArrayList();
				ArrayList groupsWithRoles = new ArrayList();

				ArrayList unionUsedTotal = new ArrayList();

				Hashtable objectTotal = new Hashtable();

				bool parentGroup = false;


				ITreeNodeCollection selection = m_refGroupsListDocTree.GetSelection();

				DWFormsUtilities.SetClientBusy();
				for ( int i = 0; i < selection.Count; i++ )
				{
					if ( ( selection[i] as ITreeNodeExt2 ).UserData is SsoManualGroup )
					{
						group = ( selection[i] as ITreeNodeExt2 ).UserData as SsoManualGroup;
						parentGroup = true;
					}
					else
					{
						group = ( ( (INode)selection[i] as ITreeNodeExt2 ).Parent as ITreeNodeExt2 ).UserData as SsoManualGroup;
						parentGroup = false;
					}



					// A group with no unassigned roles is left out of groupsWithRoles and so
					// receives no new roles from AssignGroupsToRoles.
					unusedTotal = m_refDWCoreTreeWrapper.GetUnassignedRoles(group);
					if ( unusedTotal.Count > 0 )
					{
						groupsWithRoles.Add(group);

						foreach ( SsoRole r in unusedTotal )
						{
							if ( !unionUnusedTotal.Contains(r) )
							{
								unionUnusedTotal.Add(r);
							}
						}
					}

					// A role counts as used when the group has it and it is not among that group's
					// unassigned roles.
					usedTotal = m_refDWCoreTreeWrapper.GetGroupRoles(group);
					foreach ( SsoRole r in usedTotal )
					{
						if ( !unusedTotal.Contains(r) && !unionUsedTotal.Contains(r) )
						{
							unionUsedTotal.Add(r);
						}
					}
				}




				DWFormsUtilities.SetClientBusy();
				// Used roles are removed from the unassigned union, as in the member command.
				foreach ( SsoRole r in unionUsedTotal )
				{
					if ( unionUnusedTotal.Contains(r) )
						unionUnusedTotal.Remove(r);
				}




				objectTotal.Add("assigned", unionUsedTotal);
				objectTotal.Add("unassigned", unionUnusedTotal);

				using ( frmSelectNameDescriptionObjects frm = new frmSelectNameDescriptionObjects(objectTotal,
															StringResource.Singleton.GetString("Sso_AssignRolesDialog_Title"),
															StringResource.Singleton.GetString("Sso_AssignRolesDialog_AvailableRoles"),
															StringResource.Singleton.GetString("Sso_AssignRolesDialog_SelectedRoles"),
															Images.Security_role_48) )
				{
					frm.HelpClicked += new frmSelectNameDescriptionObjects.OnButtonHelp(frmSelectNameDescriptionObjects_OnButtonHelp);

					frm.ShowSystemUsers = ShowSystemUser;

					if ( frm.ShowDialog() != DialogResult.OK )
					{
						frm.Dispose();
						return;
					}

					// Selected roles are assigned on the server before the tree is touched.
					// Unselected roles are then removed per node, with errors swallowed.
					m_refDWCoreTreeWrapper.AssignGroupsToRoles(groupsWithRoles, frm.SelectedObjects);


					if ( parentGroup )
					{
						DWFormsUtilities.SetClientBusy();

						foreach ( ITreeNode node in selection )
						{
							foreach ( ITreeNode child in node.GetChilds(false) )
							{
								// Children of a group node carry a NodeTypesEnum as UserData,
								// which identifies the Roles folder.
								if ( (NodeTypesEnum)child.UserData == NodeTypesEnum.Roles )
								{
									foreach ( object o in frm.UnSelectedObjects )
									{
										try
										{
											if ( o is SsoRole )
											{
												m_refDWCoreTreeWrapper.RemoveGroupFromRole((child.Parent as ITreeNode).UserData as SsoManualGroup, o as SsoRole);

												child.RemoveChild(( o as SsoRole ).Name, true);
											}
										}
										catch
										{
										}
									}

									AddRoleNodeToRolesFolderNode(child, frm.SelectedObjects);
								}
							}
						}
					}
					else
					{
						DWFormsUtilities.SetClientBusy();

						foreach ( ITreeNode node in selection )
						{
							foreach ( object o in frm.UnSelectedObjects )
							{
								try
								{
									if ( o is SsoRole )
									{
										m_refDWCoreTreeWrapper.RemoveGroupFromRole((node.Parent as ITreeNode).UserData as SsoManualGroup, o as SsoRole);

										node.RemoveChild(( o as SsoRole ).Name, true);
									}
								}
								catch
								{
								}
							}

							AddRoleNodeToRolesFolderNode(node, frm.SelectedObjects);
						}
					}

					// Groups_AssignToRoles2 receives the same groups and roles that were sent to
					// AssignGroupsToRoles.
					Groups_AssignToRoles2(groupsWithRoles, frm.SelectedObjects);
					frm.Dispose();
				}
			}
			catch ( Exception ex )
			{
				Log.LOG.WriteError(ex);
				ShowWarning(StringResource.Singleton.GetString("Sso_Msg_AssignGroupToRoleFailed"), ex);
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}

		private void Groups_Properties2(ITreeNode groupNode)
		{
			ArrayList members;
			ArrayList roles;

			// Reads the members and roles shown under this group node so that each of their own
			// trees can be updated.
			GetGroupNodeMembersAndRoles(groupNode, out members, out roles);

			ITreeNode node;
			ITreeNode folderNode;

			foreach ( SsoObject item in members )
			{
				// For each member, its node and Groups folder are located, and the child whose
				// group ID matches is refreshed. The loop stops at the first match.
				node = GetMemberNode(item);
				if ( node != null )
				{
					folderNode = GetFolderNode(node, NodeTypesEnum.Groups);

					INodeCollection childs = folderNode.GetChilds(true);

					foreach ( ITreeNode child in childs )
					{
						if ( ( child.UserData as SsoManualGroup ).ID == ( groupNode.UserData as SsoManualGroup ).ID )
						{
							RefreshNode_ManualGroup(child as ITreeNodeExt2);

							break;
						}
					}
				}
			}

			// The same refresh is done for each role's Groups folder.
			foreach ( SsoRole item in roles )
			{
				node = GetRoleNode(item);
				if ( node != null )
				{
					folderNode = GetFolderNode(node, NodeTypesEnum.Groups);

					INodeCollection childs = folderNode.GetChilds(true);

					foreach ( ITreeNode child in childs )
					{
						if ( ( child.UserData as SsoManualGroup ).ID == ( groupNode.UserData as SsoManualGroup ).ID )
						{
							RefreshNode_ManualGroup(child as ITreeNodeExt2);

							break;
						}
					}
				}
			}
		}

		private void Groups_Properties3(SsoObject ssoObject)
		{
			// refresh the object in the used list
			//
			INodeCollection nodes = m_refMembersListDocTree.GetNodes(0, 0);
			// In the members list only the first node with a matching ID is refreshed, and then
			// the search stops.
			foreach ( ITreeNode node in nodes )
			{
				if ( ( node.UserData as SsoObject ).ID == ssoObject.ID )
				{
					RefreshNode_Member(node as ITreeNodeExt2);

					break;
				}
			}

			nodes = m_refGroupsListDocTree.GetNodes(2, 2);

			foreach ( ITreeNode node in nodes )
			{
				// Every match in the groups tree is refreshed, because one object can appear under
				// several groups. The type check skips nodes whose UserData is not an SsoObject.
				if ( node.UserData is SsoObject && ( node.UserData as SsoObject ).ID == ssoObject.ID )
				{
					RefreshNode_Member(node as ITreeNodeExt2);
				}
			}

			nodes = m_refRolesListDocTree.GetNodes(2, 2);

			// The roles tree is searched the same way, refreshing every node that shows this
			// object.
			foreach ( ITreeNode node in nodes )
			{
				if ( node.UserData is SsoObject && ( node.UserData as SsoObject ).ID == ssoObject.ID )
				{
					RefreshNode_Member(node as ITreeNodeExt2);
				}
			}
		}

		#endregion Methods 
	}
}
