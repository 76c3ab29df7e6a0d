/*
 * Implements the member-list commands of the SSO control: deleting members or their group and role
 * assignments, synchronizing with SSO, and assigning members to manual groups and roles through a
 * selection dialog. Each command reads the selection from the members tree and changes the backend
 * through m_refDWCoreTreeWrapper or the SSO management API. It then patches the members, groups
 * and roles trees so that every view shows the change. The numbered helpers do that mirroring:
 * they locate a group or role node and its Members folder, then add, refresh or remove the member
 * entries there. The commands set the client busy and call SetClientReady in a finally block, so
 * the busy state is cleared on every exit path.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using ZalneZa.Repository.SsoApi;
using QuateTo.Resources;
using AlnoLix.Tools;
using Log = AlnoLix.Tools.Log;
using QuaneRaControls;
using AlnoLix.Resource;
using AlnoLix.ServerAPI;
using AlnoLix.ServerLibrary;
using AlnoLix.Tree;

namespace AlnoLix.Controls
{
    public partial class ctlSso : UserControl, ISsoProviderHelp
    {
        /// <summary>
        /// Deletes each selected node in the members tree, with the action chosen by the node's
        /// data type. An SsoObject is deleted from the backend. An SsoManualGroup or SsoRole node
        /// is unassigned from the member two levels above it. A cancellable progress window shows
        /// the work; the first failure shows a warning and stops the loop, and earlier deletions
        /// stay done.
        /// </summary>
        private void Members_Delete()
        {
            // Declared outside the try so the finally block can dispose the progress window on
            // every exit path, including the early returns below.
            frmProgressInfo nsg               = null;
            try
            {
                ITreeNodeCollection tncMembers = m_refMembersListDocTree.GetSelection();
                // If nothing is selected, or the user declines the confirmation, the method ends
                // before any window is shown; the finally block still calls SetClientReady.
                if (tncMembers.Count == 0)
                    return;

                if (!m_refDeleteConfirmer.ConfirmDelete_SsoObjectTree(tncMembers))
                    return;

                nsg                  = new frmProgressInfo();
                nsg.Text             = StringResource.Singleton.GetString("Msg_BusyBoxDeletingMembers_Title");
                nsg.Message          = StringResource.Singleton.GetString("Msg_BusyBoxDeletingMembers_Message");
                nsg.Show(this);
                // Maximum is the count of selected nodes, so each PerformStep advances one unit; a
                // node whose data matches none of the three types below gets no step. Refresh
                // paints the window before the first backend call.
                nsg.Maximum          = tncMembers.Count;
                nsg.Refresh();
                int nCount = 0;
                foreach (ITreeNode tnMember in tncMembers)
                {
                    // Stop is checked before each node, so a cancel ends the loop between items
                    // and never in the middle of one.
                    if (nsg.Stop)
                        break;
                    // Pumps the message queue so the progress window can repaint and receive the
                    // cancel click while this loop runs on the UI thread.
                    Application.DoEvents();
                    if (tnMember.UserData is SsoObject)
                    {
                        try
                        {
                            // The backend deletion runs first; if it throws, none of the tree
                            // updates below run for this node.
                            m_refDWCoreTreeWrapper.DeleteSsoObject(tnMember.UserData as SsoObject);
                            // Set after every successful member delete; SynchronizeMembers clears
                            // it again.
                            m_TransferAuthorizationObjects = true;
                            // Removes the member's copies from the Members folders in the groups
                            // and roles trees before the node itself leaves the members tree.
                            Members_Delete2(tnMember);
                            m_refMembersListDocTree.RemoveNode(tnMember.ID, true);
                            // The status bar count and the selection-dependent state are refreshed
                            // after each member, so they are current even if the loop stops early.
                            ClearStatusbar_SsoObjects_CurrentCount();
                            MembersSelectionChange();
                            nsg.PerformStep();
                        }
                        catch (Exception ex)
                        {
                            Log.LOG.WriteError(ex);
                            this.ShowWarning(StringResource.Singleton.GetString("Sso_Msg_MemberDeleteFailed"), ex);
                            // break ends the whole loop, so the remaining selected nodes are left
                            // unchanged.
                            break;
                        }
                    }

                    if (tnMember.UserData is SsoManualGroup)
                    {
                        try
                        {
                            // The group node's parent is the Groups folder and its grandparent is
                            // the member node; that member's SsoObject is passed together with the
                            // group whose assignment is removed.
                            m_refDWCoreTreeWrapper.RemoveSsoObjectFromGroup((tnMember.Parent.Parent as ITreeNodeExt2).UserData as SsoObject, tnMember.UserData as SsoManualGroup);
                            // Removes the member's mirrored entry from this group's Members folder
                            // in the groups tree.
                            Members_Delete3((tnMember.Parent.Parent as ITreeNodeExt2).UserData as SsoObject, tnMember.UserData as SsoManualGroup);
                            m_refMembersListDocTree.RemoveNode(tnMember.ID, true);
                            nsg.PerformStep();
                        }
                        catch (Exception ex)
                        {
                            Log.LOG.WriteError(ex);
                            this.ShowWarning(StringResource.Singleton.GetString("Sso_Msg_RemoveMemberGroupAssignmentFailed"), ex);
                            break;
                        }
                    }

                    if (tnMember.UserData is SsoRole)
                    {
                        try
                        {
                            // Uses the same grandparent lookup as for groups: the member is two
                            // levels above the selected role node.
                            m_refDWCoreTreeWrapper.RemoveSsoObjectFromRole((tnMember.Parent.Parent as ITreeNodeExt2).UserData as SsoObject, tnMember.UserData as SsoRole);
                            // Removes the member's mirrored entry from the role's Members folder
                            // in the roles tree.
                            Members_Delete4((tnMember.Parent.Parent as ITreeNodeExt2).UserData as SsoObject, tnMember.UserData as SsoRole);
                            m_refMembersListDocTree.RemoveNode(tnMember.ID, true);
                            nsg.PerformStep();
                        }
                        catch (Exception ex)
                        {
                            Log.LOG.WriteError(ex);
                            this.ShowWarning(StringResource.Singleton.GetString("Sso_Msg_RemoveMemberRoleAssignmentFailed"), ex);
                            break;
                        }
                    }
                    nCount ++;
                }
            }
            catch { }
            finally
            {
                // The empty catch above swallows any exception that escapes the per-node handlers;
                // this block still disposes the progress window and resets the client state.
                if (nsg != null)
                    nsg.Dispose();
                DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// Asks the SSO management layer to synchronize authentication objects, then reloads the
        /// SSO objects into the view. When there is no connected tree, the method does nothing
        /// beyond setting the client busy and then ready.
        /// </summary>
        private void SynchronizeMembers()
        {
            try
            {
                DWFormsUtilities.SetClientBusy();
                if (m_refDWCoreTree != null && m_refDWCoreTree.Connected)
                {
                    try
                    {
                        // The flags are reset and the list is reloaded only after synchronization
                        // succeeds. A failure here is only logged, with no warning to the user,
                        // and the reload is skipped.
                        m_refDWCoreTree.SsoManagement.SynchronizeAuthenticationObjectsWithSso();
                        m_TransferAuthorizationObjects = false;
                        // m_StopLoading is cleared before LoadSsoObjects so the reload can run;
                        // toolbar functions are disabled before the reload starts.
                        m_StopLoading                  = false;
                        DisableToolBarFunctionality();
                        LoadSsoObjects(false);
                    }
                    catch (Exception ex)
                    {
                        Log.LOG.WriteError(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached only by exceptions thrown outside the inner try, such as from
                // SetClientBusy or the connection check; only these show the synchronization error
                // to the user.
                Log.LOG.WriteError(ex);
                this.ShowWarning(ZalneZa.Repository.Resources.Strings_Controls_Sso.Error_SynchronizationFailed, ex);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// Builds two lists across all selected nodes: the manual groups the members already hold,
        /// and the groups they can still take. It shows both lists in a selection dialog and
        /// assigns the chosen groups in the backend. It then updates the member-side Groups folders
        /// and the groups tree.
        /// </summary>
        private void Members_AssignToGroups()
        {
            try
            {
                SsoObject ssoObject                          = null;
                ArrayList availableManualGroups              = null;
                ArrayList unassignedManualGroups             = new ArrayList();
                ArrayList validSsoObjects                    = new ArrayList();
                ArrayList memberGroups                       = null;
                ArrayList assignedManualGroups               = new ArrayList();
                Hashtable availableManualGroupsHastable      = new Hashtable();
                // Overwritten for each selected node, so after the loop it reflects only the last
                // selected node; that value decides which tree-update branch runs below.
                bool      membersSelected                    = false;
                ITreeNodeCollection tncMembers               = m_refMembersListDocTree.GetSelection();

                DWFormsUtilities.SetClientBusy();
                for (int nSelCount = 0; nSelCount < tncMembers.Count; nSelCount ++)
                {
                    // A selected SsoObject is the member itself. Any other selected node is
                    // treated as a folder directly under a member, so its parent's data gives the
                    // member.
                    if ((tncMembers[nSelCount] as ITreeNodeExt2).UserData is SsoObject)
                    {
                        ssoObject        = (tncMembers[nSelCount] as ITreeNodeExt2).UserData as SsoObject;
                        membersSelected  = true;
                    }
                    else
                    {
                        ssoObject        = (((tncMembers[nSelCount] as ITreeNodeExt2).Parent) as ITreeNodeExt2).UserData as SsoObject;
                        membersSelected  = false;
                    }
                    availableManualGroups  = m_refDWCoreTreeWrapper.GetUnassignedManualGroups(ssoObject);
                    // Only members with at least one assignable group go into validSsoObjects, and
                    // only those get the backend assignment and the groups-tree mirror. Assignable
                    // groups are merged across members without duplicates.
                    if (availableManualGroups.Count > 0)
                    {
                        validSsoObjects.Add(ssoObject);
                        foreach (SsoManualGroup ssoManualGroup in availableManualGroups)
                        {
                            if (!unassignedManualGroups.Contains(ssoManualGroup))
                                unassignedManualGroups.Add(ssoManualGroup);
                        }
                    }
                    // A group the member holds that is not in its own assignable list counts as
                    // assigned. Example: A can still take G1 and G2; B can take G2 and already
                    // holds G1. Then unassigned becomes {G1, G2} and assigned becomes {G1}.
                    memberGroups  = m_refDWCoreTreeWrapper.GetMemberGroups(ssoObject);
                    foreach (SsoManualGroup ssoManualGroup in memberGroups)
                    {
                        if (!availableManualGroups.Contains(ssoManualGroup))
                        {
                            if (!assignedManualGroups.Contains(ssoManualGroup))
                                assignedManualGroups.Add(ssoManualGroup);
                        }
                    }
                }
                DWFormsUtilities.SetClientBusy();
                // A group held by any selected member is dropped from the unassigned list, so each
                // group shows on only one side of the dialog. In the example, the dialog gets
                // assigned {G1} and unassigned {G2}.
                foreach (SsoManualGroup ssoManualGroup in assignedManualGroups)
                {
                    if (unassignedManualGroups.Contains(ssoManualGroup))
                        unassignedManualGroups.Remove(ssoManualGroup);
                }
                // The dialog receives both lists from this Hashtable under these two keys.
                availableManualGroupsHastable.Add("assigned", assignedManualGroups);
                availableManualGroupsHastable.Add("unassigned", unassignedManualGroups);
                frmSelectNameDescriptionObjects frmSelect = new frmSelectNameDescriptionObjects(availableManualGroupsHastable, StringResource.Singleton.GetString("Sso_AssignGroupsDialog_Title"), StringResource.Singleton.GetString("Sso_AssignGroupsDialog_AvailableGroups"), StringResource.Singleton.GetString("Sso_AssignGroupsDialog_SelectedGroups"), Images.Group);
                frmSelect.HelpClicked += new frmSelectNameDescriptionObjects.OnButtonHelp(frmSelectNameDescriptionObjects_OnButtonHelp);
                frmSelect.ShowSystemUsers = ShowSystemUser;
                // Cancelling disposes the dialog and returns with no backend or tree change.
                if (frmSelect.ShowDialog() != DialogResult.OK)
                {
                    frmSelect.Dispose() ;
                    return;
                }

                // The selected groups are assigned to every valid member in one call; the
                // unselected groups are removed node by node below.
                m_refDWCoreTreeWrapper.AssignSsoObjectsToGroups(validSsoObjects, frmSelect.SelectedObjects);

                // When member nodes are selected, each member's child folder tagged
                // NodeTypesEnum.Groups is updated. Otherwise the selected node is that folder
                // itself.
                if (membersSelected)
                {
                    DWFormsUtilities.SetClientBusy();
                    foreach (ITreeNode tn in tncMembers)
                    {
                        foreach (ITreeNode tnFolder in tn.GetChilds(false))
                        {
                            if ((ctlSso.NodeTypesEnum) tnFolder.UserData == ctlSso.NodeTypesEnum.Groups)
                            {
                                // For each unselected group, the backend assignment is removed for
                                // the folder's member and the child node is removed by name. A
                                // failure for one group is ignored so the rest still run.
                                foreach (object o in frmSelect.UnSelectedObjects)
                                {
                                    try
                                    {
                                        if (o is SsoManualGroup)
                                        {
                                            m_refDWCoreTreeWrapper.RemoveSsoObjectFromGroup((tnFolder.Parent as ITreeNode).UserData as SsoObject, o as SsoManualGroup);
                                            tnFolder.RemoveChild((o as SsoManualGroup).Name, true);
                                        }
                                    }
                                    catch
                                    { }
                                }
                                // Adds child nodes for the selected groups to this Groups folder.
                                AddGroupNodeToGroupsFolderNode(tnFolder, frmSelect.SelectedObjects);
                            }
                        }
                    }
                }
                else
                {
                    DWFormsUtilities.SetClientBusy();
                    foreach (ITreeNode tn in tncMembers)
                    {
                        foreach (object o in frmSelect.UnSelectedObjects)
                        {
                            try
                            {
                                if (o is SsoManualGroup)
                                {
                                    // Here tn is the folder itself, so its parent holds the member
                                    // whose assignment is removed.
                                    m_refDWCoreTreeWrapper.RemoveSsoObjectFromGroup((tn.Parent as ITreeNode).UserData as SsoObject, o as SsoManualGroup);
                                    tn.RemoveChild((o as SsoManualGroup).Name, true);
                                }
                            }
                            catch
                            {}
                        }
                        AddGroupNodeToGroupsFolderNode(tn, frmSelect.SelectedObjects);
                    }
                }

                // Mirrors the new assignments into each chosen group's Members folder in the
                // groups tree, for the valid members only.
                Members_AssignToGroups2(validSsoObjects, frmSelect.SelectedObjects);
                // The dialog is disposed only after its SelectedObjects and UnSelectedObjects have
                // been read for the last time.
                frmSelect.Dispose();
            }
            catch (Exception ex)
            {
                Log.LOG.WriteError(ex);
                this.ShowWarning(StringResource.Singleton.GetString("Sso_Msg_AssignMemberToGroupFailed"), ex);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// Role counterpart of Members_AssignToGroups, with the same flow. It merges held and
        /// assignable roles across the selection, shows the dialog and assigns the chosen roles in
        /// the backend. It then updates the Roles folders and the roles tree.
        /// </summary>
        private void Members_AssignToRoles()
        {
            try
            {
                SsoObject ssoObject               = null;
                ArrayList availableRoles          = null;
                ArrayList unassignedRoles         = new ArrayList();
                ArrayList validSsoObjects         = new ArrayList();
                ArrayList memberRoles             = null;
                ArrayList assignedRoles           = new ArrayList();
                Hashtable availableRolesHastable  = new Hashtable();
                bool      membersSelected         = false;
                ITreeNodeCollection tncMembers    = m_refMembersListDocTree.GetSelection();

                DWFormsUtilities.SetClientBusy();
                for (int nSelCount = 0; nSelCount < tncMembers.Count; nSelCount ++)
                {
                    if ((tncMembers[nSelCount] as ITreeNodeExt2).UserData is SsoObject)
                    {
                        ssoObject        = (tncMembers[nSelCount] as ITreeNodeExt2).UserData as SsoObject;
                        membersSelected  = true;
                    }
                    else
                    {
                        ssoObject        = (((tncMembers[nSelCount] as ITreeNodeExt2).Parent) as ITreeNodeExt2).UserData as SsoObject;
                        membersSelected  = false;
                    }
                    availableRoles  = m_refDWCoreTreeWrapper.GetUnassignedRoles(ssoObject);
                    if (availableRoles.Count > 0)
                    {
                        validSsoObjects.Add(ssoObject);
                        foreach (SsoRole ssoRole in availableRoles)
                        {
                            if (!unassignedRoles.Contains(ssoRole))
                                unassignedRoles.Add(ssoRole);
                        }
                    }
                    // As with groups, a held role missing from the member's own assignable list
                    // counts as assigned. Assigned roles are removed from the unassigned list
                    // below, so no role shows on both sides.
                    memberRoles  = m_refDWCoreTreeWrapper.GetMemberRoles(ssoObject);
                    foreach (SsoRole ssoRole in memberRoles)
                    {
                        if (!availableRoles.Contains(ssoRole))
                        {
                            if (!assignedRoles.Contains(ssoRole))
                                assignedRoles.Add(ssoRole);
                        }
                    }
                }
                DWFormsUtilities.SetClientBusy();
                foreach (SsoRole ssoRole in assignedRoles)
                {
                    if (unassignedRoles.Contains(ssoRole))
                        unassignedRoles.Remove(ssoRole);
                }
                availableRolesHastable.Add("assigned", assignedRoles);
                availableRolesHastable.Add("unassigned", unassignedRoles);
                frmSelectNameDescriptionObjects frmSelect = new frmSelectNameDescriptionObjects(availableRolesHastable, StringResource.Singleton.GetString("Sso_AssignRolesDialog_Title"), StringResource.Singleton.GetString("Sso_AssignRolesDialog_AvailableRoles"), StringResource.Singleton.GetString("Sso_AssignRolesDialog_SelectedRoles"), Images.Role);
                frmSelect.HelpClicked += new frmSelectNameDescriptionObjects.OnButtonHelp(frmSelectNameDescriptionObjects_OnButtonHelp);
                frmSelect.ShowSystemUsers = ShowSystemUser;
                if (frmSelect.ShowDialog() != DialogResult.OK)
                {
                    frmSelect.Dispose() ;
                    return;
                }

                // Assigns the selected roles only to members that had at least one assignable
                // role.
                m_refDWCoreTreeWrapper.AssignSsoObjectsToRoles(validSsoObjects, frmSelect.SelectedObjects);

                if (membersSelected)
                {
                    DWFormsUtilities.SetClientBusy();
                    foreach (ITreeNode tn in tncMembers)
                    {
                        foreach (ITreeNode tnFolder in tn.GetChilds(false))
                        {
                            // Under each selected member, only the child folder tagged
                            // NodeTypesEnum.Roles is updated.
                            if ((ctlSso.NodeTypesEnum) tnFolder.UserData == ctlSso.NodeTypesEnum.Roles)
                            {
                                foreach (object o in frmSelect.UnSelectedObjects)
                                {
                                    try
                                    {
                                        if (o is SsoRole)
                                        {
                                            m_refDWCoreTreeWrapper.RemoveSsoObjectFromRole((tnFolder.Parent as ITreeNode).UserData as SsoObject, o as SsoRole);
                                            tnFolder.RemoveChild((o as SsoRole).Name, true);
                                        }
                                    }
                                    catch
                                    { }
                                }
                                // AddRoleNodeToRolesFolderNode takes the extended node interface,
                                // so the folder is cast to ITreeNodeExt2.
                                AddRoleNodeToRolesFolderNode(tnFolder as ITreeNodeExt2, frmSelect.SelectedObjects);
                            }
                        }
                    }
                }
                else
                {
                    DWFormsUtilities.SetClientBusy();
                    foreach (ITreeNode tn in tncMembers)
                    {
                        foreach (object o in frmSelect.UnSelectedObjects)
                        {
                            try
                            {
                                if (o is SsoRole)
                                {
                                    // tn is the Roles folder, so its parent is the member whose
                                    // role assignment is removed.
                                    m_refDWCoreTreeWrapper.RemoveSsoObjectFromRole((tn.Parent as ITreeNode).UserData as SsoObject, o as SsoRole);
                                    tn.RemoveChild((o as SsoRole).Name, true);
                                }
                            }
                            catch
                            {}
                        }
                        AddRoleNodeToRolesFolderNode(tn as ITreeNodeExt2, frmSelect.SelectedObjects);
                    }
                }

                // Adds the valid members under the Members folder of each chosen role in the roles
                // tree.
                Members_AssignToRoles2(validSsoObjects, frmSelect.SelectedObjects);
                frmSelect.Dispose();
            }
            catch (Exception ex)
            {
                Log.LOG.WriteError(ex);
                this.ShowWarning(StringResource.Singleton.GetString("Sso_Msg_AssignMemberToRoleFailed"), ex);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// For a newly created manual user, adds a member node under the Members folder of every
        /// group and role listed on its node, so the groups and roles trees show the user as well.
        /// </summary>
        private void Members_NewManualUser2(ITreeNodeExt2 newUserNode)
        {
            ArrayList groups, roles;
            // The groups and roles are read from the new user's tree node, not fetched from the
            // backend.
            GetMemberNodeGroupsAndRoles(newUserNode, out groups, out roles);
            ITreeNode tn_Group, tn_FolderToSearch;

            ArrayList unselId = new ArrayList();
            // AddMemberNodeToMembersFolderNode takes a list of members, so the single new
            // SsoObject is wrapped in a one-item list.
            unselId.Add(newUserNode.UserData as SsoObject);

            foreach (SsoManualGroup group in groups)
            {
                tn_Group = GetGroupNode(group);
                // A group or role with no node in its tree is skipped.
                if (tn_Group != null)
                {
                    tn_FolderToSearch = GetFolderNode(tn_Group, ctlSso.NodeTypesEnum.Members);
                    AddMemberNodeToMembersFolderNode(tn_FolderToSearch, unselId);
                }
            }
            foreach (SsoRole role in roles)
            {
                tn_Group = GetRoleNode(role);
                if (tn_Group != null)
                {
                    tn_FolderToSearch = GetFolderNode(tn_Group, ctlSso.NodeTypesEnum.Members);
                    AddMemberNodeToMembersFolderNode(tn_FolderToSearch, unselId);
                }
            }
        }

        /// <summary>
        /// After a member's properties change, refreshes that member's copy under the Members
        /// folder of each of its groups and roles, matching by SsoObject ID.
        /// </summary>
        private void Members_Properties2(ITreeNode memberNode)
        {
            ArrayList groups, roles;
            GetMemberNodeGroupsAndRoles(memberNode, out groups, out roles);
            ITreeNode tn_Group, tn_FolderToSearch;
            foreach (SsoManualGroup group in groups)
            {
                tn_Group = GetGroupNode(group);
                if (tn_Group != null)
                {
                    tn_FolderToSearch = GetFolderNode(tn_Group, ctlSso.NodeTypesEnum.Members);

                    ITreeNodeCollection tnc = (ITreeNodeCollection)tn_FolderToSearch.GetChilds(true);
                    foreach (ITreeNode tn in tnc)
                    {
                        if ((tn.UserData as SsoObject).ID == (memberNode.UserData as SsoObject).ID)
                        {
                            RefreshNode_Member(tn as ITreeNodeExt2);
                            // At most one copy is refreshed per folder; the search stops at the
                            // first ID match.
                            break;
                        }
                    }
                }
            }
            foreach (SsoRole role in roles)
            {
                tn_Group = GetRoleNode(role);
                if (tn_Group != null)
                {
                    tn_FolderToSearch = GetFolderNode(tn_Group, ctlSso.NodeTypesEnum.Members);

                    ITreeNodeCollection tnc = (ITreeNodeCollection)tn_FolderToSearch.GetChilds(true);
                    foreach (ITreeNode tn in tnc)
                    {
                        if ((tn.UserData as SsoObject).ID == (memberNode.UserData as SsoObject).ID)
                        {
                            RefreshNode_Member(tn as ITreeNodeExt2);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the nodes that show the given manual group, matched by ID, in the members,
        /// groups and roles trees.
        /// </summary>
        private void Members_Properties3(SsoManualGroup mg)
        {
            // In the members tree, every node whose data is an SsoManualGroup with this ID is
            // refreshed, with no early stop.
            ITreeNodeCollection tnc = m_refMembersListDocTree.GetNodes((int) NodeTypesEnum.Groups, (int) NodeTypesEnum.Groups);
            foreach (ITreeNode tn in tnc)
            {
                if (tn.UserData is SsoManualGroup && (tn.UserData as SsoManualGroup).ID == mg.ID)
                {
                    RefreshNode_ManualGroup(tn as ITreeNodeExt2);
                }
            }

            tnc = m_refGroupsListDocTree.GetNodes((int) NodeTypesEnum.ManualGroup, (int) NodeTypesEnum.ManualGroup);
            foreach (ITreeNode tn in tnc)
            {
                if ((tn.UserData as SsoManualGroup).ID == mg.ID)
                {
                    RefreshNode_ManualGroup(tn as ITreeNodeExt2);
                    // In the groups tree, only the first matching node is refreshed.
                    break;
                }
            }

            // In the roles tree, nodes whose data is not an SsoManualGroup are skipped, and every
            // matching one is refreshed.
            tnc = m_refRolesListDocTree.GetNodes((int) NodeTypesEnum.Groups, (int) NodeTypesEnum.Groups);
            foreach (ITreeNode tn in tnc)
            {
                if (tn.UserData is SsoManualGroup && (tn.UserData as SsoManualGroup).ID == mg.ID)
                {
                    RefreshNode_ManualGroup(tn as ITreeNodeExt2);
                }
            }
        }

        /// <summary>
        /// Removes the member's copies from the Members folders of its groups in the groups tree
        /// and of its roles in the roles tree. Members_Delete calls it after the backend deletion
        /// and before removing the member's own node.
        /// </summary>
        private void Members_Delete2(ITreeNode memberNode)
        {
            ArrayList groups = new ArrayList();
            ArrayList roles  = new ArrayList();
            // The group and role lists come from the member node itself.
            GetMemberNodeGroupsAndRoles(memberNode, out groups, out roles);

            ITreeNode tn_Group;
            ITreeNode tn_FolderToSearch;
            ITreeNodeCollection tnc;
            foreach (SsoManualGroup group in groups)
            {
                tn_Group = GetGroupNode(group);
                if (tn_Group != null)
                {
                    tn_FolderToSearch = GetFolderNode(tn_Group, ctlSso.NodeTypesEnum.Members);
                    tnc               = (ITreeNodeCollection)tn_FolderToSearch.GetChilds(true);
                    foreach (ITreeNode tn in tnc)
                    {
                        // Matches by SsoObject ID and removes only the first matching copy in each
                        // folder.
                        if ((tn.UserData as SsoObject).ID == (memberNode.UserData as SsoObject).ID)
                        {
                            m_refGroupsListDocTree.RemoveNode(tn.ID, true);
                            break;
                        }
                    }
                }
            }

            foreach (SsoRole role in roles)
            {
                tn_Group = GetRoleNode(role);
                if (tn_Group != null)
                {
                    tn_FolderToSearch = GetFolderNode(tn_Group, ctlSso.NodeTypesEnum.Members);
                    tnc               = (ITreeNodeCollection)tn_FolderToSearch.GetChilds(true);
                    foreach (ITreeNode tn in tnc)
                    {
                        if ((tn.UserData as SsoObject).ID == (memberNode.UserData as SsoObject).ID)
                        {
                            m_refRolesListDocTree.RemoveNode(tn.ID, true);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes one member's copy from a single group's Members folder after that assignment is
        /// dropped. It returns early when the group has no node, and stops at the first ID match.
        /// </summary>
        private void Members_Delete3(SsoObject ssoObject, SsoManualGroup mg)
        {
            ITreeNode tn_Group = GetGroupNode(mg);
            if (tn_Group == null)
                return;

            ITreeNode tn_FolderToSearch = GetFolderNode(tn_Group, ctlSso.NodeTypesEnum.Members);
            ITreeNodeCollection tnc = (ITreeNodeCollection)tn_FolderToSearch.GetChilds(true);
            foreach (ITreeNode tn in tnc)
            {
                if ((tn.UserData as SsoObject).ID == ssoObject.ID)
                {
                    m_refGroupsListDocTree.RemoveNode(tn.ID, true);
                    return;
                }
            }
        }

        /// <summary>
        /// Role counterpart of Members_Delete3; it removes the member's copy from the role's
        /// Members folder in the roles tree.
        /// </summary>
        private void Members_Delete4(SsoObject ssoObject, SsoRole role)
        {
            ITreeNode tn_Group = GetRoleNode(role);
            if (tn_Group == null)
                return;

            ITreeNode tn_FolderToSearch = GetFolderNode(tn_Group, ctlSso.NodeTypesEnum.Members);
            ITreeNodeCollection tnc = (ITreeNodeCollection)tn_FolderToSearch.GetChilds(true);
            foreach (ITreeNode tn in tnc)
            {
                if ((tn.UserData as SsoObject).ID == ssoObject.ID)
                {
                    m_refRolesListDocTree.RemoveNode(tn.ID, true);
                    return;
                }
            }
        }

        /// <summary>
        /// For each group, adds all given members under its Members folder in the groups tree;
        /// groups with no node are skipped.
        /// </summary>
        private void Members_AssignToGroups2(ArrayList members, ArrayList groups)
        {
            ITreeNode tn_Group;
            ITreeNode tn_FolderToSearch;

            foreach (SsoManualGroup mg in groups)
            {
                tn_Group = GetGroupNode(mg);
                if (tn_Group != null)
                {
                    tn_FolderToSearch = GetFolderNode(tn_Group, ctlSso.NodeTypesEnum.Members);
                    AddMemberNodeToMembersFolderNode(tn_FolderToSearch, members);
                }
            }
        }

        /// <summary>
        /// Same as Members_AssignToGroups2 for roles: adds the members under each role's Members
        /// folder in the roles tree, skipping roles with no node.
        /// </summary>
        private void Members_AssignToRoles2(ArrayList members, ArrayList roles)
        {
            ITreeNode tn_Group;
            ITreeNode tn_FolderToSearch;

            foreach (SsoRole role in roles)
            {
                tn_Group = GetRoleNode(role);
                if (tn_Group != null)
                {
                    tn_FolderToSearch = GetFolderNode(tn_Group, ctlSso.NodeTypesEnum.Members);
                    AddMemberNodeToMembersFolderNode(tn_FolderToSearch, members);
                }
            }
        }
    }
}
