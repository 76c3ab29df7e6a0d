/*
 * Keeps the members, groups and roles list trees consistent when manual groups or roles are
 * deleted, assigned or edited. Role commands read the selection in the roles tree, call
 * m_refDWCoreTreeWrapper to change the stored assignments, and then update the roles tree. Helper
 * methods then find the matching entries in the other trees, matching by ID, and remove, add or
 * refresh them. The sub-folder used (Groups, Roles or Members) depends on the command. Longer
 * commands set the client busy first and call DWFormsUtilities.SetClientReady in a finally block,
 * so an early return or an exception still releases the busy state.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;

using QuateTo.Controls;
using QuateTo.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerLibrary;
using AlnoLix.Tools.Log;
using AlnoLix.Tools;
using AlnoLix.Tree;
using AlnoLix.Resource;
using QuaneRaControls;
using ZalneZa.Repository.SsoApi;

namespace AlnoLix.Controls
{
    /// <summary>
    /// Provides SSO Management UI.
    /// </summary>
    /// <CreatedInVersion>10.3.0.0, 2013-02-04</CreatedInVersion>
    public partial class ctlSso : System.Windows.Forms.UserControl, ISsoProviderHelp
    {
        /// <summary>
        /// Removes every copy of a deleted group from the other trees: its entry in each member's
        /// Groups folder in the members tree, and in each role's Groups folder in the roles tree.
        /// The members and roles it had are read from the group node itself before anything is
        /// removed.
        /// </summary>
        void Groups_Delete2(ITreeNode groupNode)
        {
            ArrayList members = new ArrayList();
            ArrayList roles = new ArrayList();
            // Both out parameters replace the lists created above, so their contents come only
            // from GetGroupNodeMembersAndRoles.
            GetGroupNodeMembersAndRoles(groupNode, out members, out roles);
            ITreeNode memberNode;
            ITreeNode foldergroupNode;
            INodeCollection childNodeCol;
            foreach (SsoObject ssoObject in members)
            {
                memberNode = GetMemberNode(ssoObject);
                // A member with no node in the members tree has nothing to clean up and is
                // skipped.
                if (memberNode == null)
                {
                    continue;
                }
                foldergroupNode = GetFolderNode(memberNode, NodeTypesEnum.Groups);
                childNodeCol = foldergroupNode.GetChilds(true);
                foreach (ITreeNode childNode in childNodeCol)
                {
                    // Entries are matched by group ID, not by reference. Every child of the Groups
                    // folder must carry an SsoManualGroup; any other UserData makes the as-cast
                    // yield null and the ID access throw.
                    if ((childNode.UserData as SsoManualGroup).ID == (groupNode.UserData as SsoManualGroup).ID)
                    {
                        m_refMembersListDocTree.RemoveNode(childNode.ID, true);
                        // Only the first matching entry per member is removed, so each member is
                        // assumed to list a group once.
                        break;
                    }
                }
            }
            ITreeNode rolefolderNode;
            foreach (SsoRole role in roles)
            {
                memberNode = GetRoleNode(role);
                if (memberNode == null)
                {
                    continue;
                }
                // Role nodes also carry a Groups folder; here the removal goes to the roles tree
                // rather than the members tree.
                rolefolderNode = GetFolderNode(memberNode, NodeTypesEnum.Groups);
                childNodeCol = rolefolderNode.GetChilds(true);
                foreach (ITreeNode childNode in childNodeCol)
                {
                    if ((childNode.UserData as SsoManualGroup).ID == (groupNode.UserData as SsoManualGroup).ID)
                    {
                        m_refRolesListDocTree.RemoveNode(childNode.ID, true);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Removes one group entry from one member's Groups folder in the members tree, for example
        /// after the member is taken out of that group. It does nothing if the member has no node
        /// or no matching entry.
        /// </summary>
        void Groups_Delete3(SsoObject ssoObject, SsoManualGroup mg)
        {
            ITreeNode memberNode = GetMemberNode(ssoObject);
            if (memberNode == null)
            {
                return;
            }
            ITreeNode foldergroupNode = GetFolderNode(memberNode, NodeTypesEnum.Groups);
            INodeCollection childNodeCol = foldergroupNode.GetChilds(true);
            foreach (ITreeNode childNode in childNodeCol)
            {
                if ((childNode.UserData as SsoManualGroup).ID == mg.ID)
                {
                    m_refMembersListDocTree.RemoveNode(childNode.ID, true);
                    // Returning on the first match leaves any further duplicates in place.
                    return;
                }
            }
        }
        /// <summary>
        /// Role-side counterpart of Groups_Delete3: removes the group's entry from the role's
        /// Groups folder in the roles tree, matched by group ID.
        /// </summary>
        void Groups_Delete4(SsoManualGroup mg, SsoRole role)
        {
            ITreeNode roleNode = GetRoleNode(role);
            if (roleNode == null)
            {
                return;
            }
            ITreeNode folderRoleNode = GetFolderNode(roleNode, NodeTypesEnum.Groups);
            INodeCollection childNodeCol = folderRoleNode.GetChilds(true);
            foreach (ITreeNode childNode in childNodeCol)
            {
                if ((childNode.UserData as SsoManualGroup).ID == mg.ID)
                {
                    m_refRolesListDocTree.RemoveNode(childNode.ID, true);
                    return;
                }
            }
        }
        /// <summary>
        /// Adds nodes for the given groups under the Groups folder of each member in the members
        /// tree. Members without a node are skipped, so no folder is created for them.
        /// </summary>
        void Groups_AssignToMembers2(ArrayList members, ArrayList groups)
        {
            ITreeNode memberNode, foldergroupNode;
            foreach (SsoObject ssoObject in members)
            {
                memberNode = GetMemberNode(ssoObject);
                if (memberNode == null)
                {
                    continue;
                }
                foldergroupNode = GetFolderNode(memberNode, NodeTypesEnum.Groups);
                // The whole groups list goes to each member's folder, so with 3 members and 2
                // groups the helper runs 3 times, each with both groups.
                AddGroupNodeToGroupsFolderNode(foldergroupNode, groups);
            }
        }
        /// <summary>
        /// Same as Groups_AssignToMembers2, but for role nodes in the roles tree. The parameter
        /// order is groups first, then roles.
        /// </summary>
        void Groups_AssignToRoles2(ArrayList groups, ArrayList roles)
        {
            ITreeNode memberNode, foldergroupNode;
            foreach (SsoRole ssoRole in roles)
            {
                memberNode = GetRoleNode(ssoRole);
                if (memberNode == null)
                {
                    continue;
                }
                foldergroupNode = GetFolderNode(memberNode, NodeTypesEnum.Groups);
                AddGroupNodeToGroupsFolderNode(foldergroupNode, groups);
            }
        }
        /// <summary>
        /// Opens the properties dialog for the first selected node in the roles tree, then
        /// refreshes every other tree entry that shows the same object.
        /// </summary>
        void Roles_Properties()
        {
            try
            {
                // The busy state is set before the empty-selection check; the early return still
                // passes through the finally block, which restores it.
                DWFormsUtilities.SetClientBusy();
                ITreeNodeCollection selectedColl = m_refRolesListDocTree.GetSelection();
                if (selectedColl.Count == 0)
                {
                    return;
                }
                // Only the first selected node is used, even when several are selected.
                ITreeNodeExt2 treeNodeExt2 = (ITreeNodeExt2)m_refRolesListDocTree.GetNode(selectedColl[0].ID);
                if (treeNodeExt2 != null)
                {
                    if (treeNodeExt2.UserData is SsoObject)
                    {
                        // A member wrapping an SsoManualUser gets the manual-user dialog; any
                        // other native object gets the custom user/group dialog.
                        if ((treeNodeExt2.UserData as SsoObject).DWCoreTreeNativeObject is SsoManualUser)
                        {
                            SsoManualUserProperties(treeNodeExt2);
                        }
                        else
                        {
                            SsoCustomUserGroupProperties(treeNodeExt2);
                        }
                        // After editing, every copy of the member across the three trees is
                        // refreshed, because the name or other displayed data may have changed.
                        Roles_Properties2(treeNodeExt2.UserData as SsoObject);
                    }
                    // Role-tree nodes are either members or manual groups, so at most one of these
                    // two branches does work for a given node.
                    if (treeNodeExt2.UserData is SsoManualGroup)
                    {
                        GroupProperties(treeNodeExt2);
                        Roles_Properties3(treeNodeExt2.UserData as SsoManualGroup);
                    }
                }
            }
            catch (System.Exception exc)
            {
                // Any failure in the dialogs or refresh is logged and shown as a warning instead
                // of being passed to the caller.
                LOG.WriteError(exc);
                ShowWarning(StringResource.Singleton.GetString("Sso_Msg_PropertiesFailed"), exc);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }
        /// <summary>
        /// Removes the selected member and group entries from their roles. The store is changed
        /// first, then the mirrored entry in the members tree, then the node in the roles tree.
        /// </summary>
        void Roles_Delete()
        {
            // This block has only a finally, so a failure in GetSelection or in the confirmation
            // reaches the caller.
            try
            {
                ITreeNodeCollection col = m_refRolesListDocTree.GetSelection();
                if (col.Count == 0)
                {
                    return;
                }
                // Nothing is removed unless the user confirms for the whole selection.
                if (!m_refDeleteConfirmer.ConfirmDelete_SsoObjectTree(col))
                {
                    return;
                }

                foreach (ITreeNode node in col)
                {
                    if (node.UserData is SsoObject)
                    {
                        try
                        {
                            // A member entry sits under a folder node under its role node, so the
                            // role is read from the grandparent node.
                            m_refDWCoreTreeWrapper.RemoveSsoObjectFromRole(node.UserData as SsoObject, (node.Parent.Parent as ITreeNodeExt2).UserData as SsoRole);
                            // The store call comes first; if it throws, neither tree has been
                            // changed for this node yet.
                            Roles_Delete2(node.UserData as SsoObject, (node.Parent.Parent as ITreeNodeExt2).UserData as SsoRole);
                            m_refRolesListDocTree.RemoveNode(node.ID, true);
                            // Only member removals reset the role count in the status bar; group
                            // removals below do not.
                            ClearStatusbar_Roles_CurrentCount();
                        }
                        catch (System.Exception exc)
                        {
                            LOG.WriteError(exc);
                            ShowWarning(StringResource.Singleton.GetString("Sso_Msg_RemoveMemberRoleAssignmentFailed"), exc);
                            // A failure stops the rest of the selection. Nodes already handled
                            // stay removed, both in the store and in the trees.
                            break;
                        }
                    }
                    if (node.UserData is SsoManualGroup)
                    {
                        try
                        {
                            // Group entries use the same grandparent lookup to find their role.
                            m_refDWCoreTreeWrapper.RemoveGroupFromRole(node.UserData as SsoManualGroup, (node.Parent.Parent as ITreeNodeExt2).UserData as SsoRole);
                            // Roles_Delete3 performs the mirrored clean-up for the group before
                            // the roles-tree node is removed.
                            Roles_Delete3(node.UserData as SsoManualGroup, (node.Parent.Parent as ITreeNodeExt2).UserData as SsoRole);
                            m_refRolesListDocTree.RemoveNode(node.ID, true);
                        }
                        catch (System.Exception exc)
                        {
                            LOG.WriteError(exc);
                            ShowWarning(StringResource.Singleton.GetString("Sso_Msg_RemoveGroupRoleAssignmentFailed"), exc);
                            break;
                        }
                    }
                }
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }
        /// <summary>
        /// Lets the user choose which SSO objects belong to the selected roles. It builds an
        /// assigned/unassigned split across all selected roles, shows the assignment dialog,
        /// removes deselected objects from each role, adds the selected ones, and finally stores
        /// the assignments.
        /// </summary>
        void Roles_AssignToMembers()
        {
            // index is never changed in this method, so it stays 0 for every modulo check below.
            int index = 0;
            try
            {
                DWFormsUtilities.SetClientBusy();
                SsoRole ssoRole;
                ArrayList arrUnassignedObjects = null;
                // hashUnassignedObjects holds, keyed by ID, the objects not yet in the current
                // role; it is cleared for each role.
                Hashtable hashUnassignedObjects = new Hashtable();
                ArrayList arrUnassignedObjectsOld = new ArrayList();
                // hashUnassignedObjectsOld is the union, over all selected roles, of objects
                // missing from at least one role.
                Hashtable hashUnassignedObjectsOld = new Hashtable();
                ArrayList arrAssignedObjects = null;
                Hashtable hashAssignedObjects = new Hashtable();
                ArrayList arrAssignedObjectsOld = new ArrayList();
                // hashAssignedObjectsJoined collects objects that already belong to at least one
                // selected role.
                Hashtable hashAssignedObjectsJoined = new Hashtable();
                Hashtable hashAssignedUnassignedObjects = new Hashtable();
                bool isRole = false;
                // roles receives only the roles that have at least one unassigned object; later
                // these are the only roles passed to AssignSsoObjectsToRoles.
                ArrayList roles = new ArrayList();
                int iRealSsoObjectCount = 0;
                ITreeNodeCollection selectedCollectionRoles = m_refRolesListDocTree.GetSelection();
                DWFormsUtilities.SetClientBusy();
                for (int i = 0; i < selectedCollectionRoles.Count; i++)
                {
                    hashUnassignedObjects.Clear();
                    hashAssignedObjects.Clear();
                    // A selected node is either a role node or a node directly under a role, in
                    // which case the role is taken from its parent.
                    if ((selectedCollectionRoles[i] as ITreeNodeExt2).UserData is SsoRole)
                    {
                        ssoRole = ((selectedCollectionRoles[i] as ITreeNodeExt2).UserData as SsoRole);
                        // isRole is overwritten on every pass, so after the loop it describes only
                        // the last selected node. That value picks the branch used for the whole
                        // selection.
                        isRole = true;
                    }
                    else
                    {
                        ssoRole = ((((selectedCollectionRoles[i] as ITreeNodeExt2)).Parent as ITreeNodeExt2).UserData as SsoRole);
                        isRole = false;
                    }
                    arrUnassignedObjects = m_refDWCoreTreeWrapper.GetUnassignedSsoObjects(ssoRole);
                    foreach (SsoObject ssouoct in arrUnassignedObjects)
                    {
                        // Hashtable.Add throws on a duplicate key, so GetUnassignedSsoObjects must
                        // not return two objects with the same ID.
                        hashUnassignedObjects.Add(ssouoct.ID, ssouoct);
                    }
                    if (arrUnassignedObjects.Count > 0)
                    {
                        roles.Add(ssoRole);
                        foreach (SsoObject so in arrUnassignedObjects)
                        {
                            if (!hashUnassignedObjectsOld.ContainsKey(so.ID))
                            {
                                hashUnassignedObjectsOld.Add(so.ID, so);
                            }
                        }
                    }
                    // Fetches all SSO objects; the out count is not used further in this method.
                    arrAssignedObjects = m_refDWCoreTreeWrapper.GetSsoObjects(out iRealSsoObjectCount);
                    foreach (SsoObject ssouoct in arrAssignedObjects)
                    {
                        hashAssignedObjects.Add(ssouoct.ID, ssouoct);
                    }
                    foreach (SsoObject ssouoc in arrAssignedObjects)
                    {
                        // An object that is not unassigned for this role is already in it, so it
                        // joins the assigned set once, keyed by ID.
                        if (hashUnassignedObjects.ContainsKey(ssouoc.ID) == false && hashAssignedObjectsJoined.ContainsKey(ssouoc.ID) == false)
                        {
                            hashAssignedObjectsJoined.Add(ssouoc.ID, ssouoc);
                        }
                    }
                }
                DWFormsUtilities.SetClientBusy();
                // Objects already in any selected role are removed from the unassigned union.
                // Example: roles A and B, X in A only, Y in neither. X goes to "assigned" and Y
                // stays "unassigned".
                foreach (object key in hashAssignedObjectsJoined.Keys)
                {
                    if (hashUnassignedObjectsOld.ContainsKey(key))
                    {
                        hashUnassignedObjectsOld.Remove(key);
                    }
                }
                foreach (object key in hashAssignedObjectsJoined.Keys)
                {
                    arrAssignedObjectsOld.Add(hashAssignedObjectsJoined[key]);
                }
                foreach (object key in hashUnassignedObjectsOld.Keys)
                {
                    arrUnassignedObjectsOld.Add(hashUnassignedObjectsOld[key]);
                }
                // The dialog reads its two lists under the keys "assigned" and "unassigned".
                hashAssignedUnassignedObjects.Add("assigned", arrAssignedObjectsOld);
                hashAssignedUnassignedObjects.Add("unassigned", arrUnassignedObjectsOld);
                frmAssign = new frmAssignSsoObjects(
                        hashAssignedUnassignedObjects,
                        StringResource.Singleton.GetString("Sso_AssignSsoObjectsDialog_Title"),
                        StringResource.Singleton.GetString("Sso_AssignSsoObjectsDialog_AvailableSsoObjects"),
                        StringResource.Singleton.GetString("Sso_AssignSsoObjectsDialog_SelectedSsoObjects"),
                        m_refDWCoreTreeWrapper.Providers,
                        m_refDWCoreTreeWrapper.SsoImageManager.ImageList,
                        m_refDialogIcon);
                frmAssign.HelpClicked += new frmAssignSsoObjects.OnButtonHelp(frmAssignSsoObjects_OnButtonHelp);
                frmAssign.ShowSystemUsers = this.ShowSystemUser;
                // On cancel nothing has been changed; the dialog is disposed and the method
                // returns.
                if (frmAssign.ShowDialog() != DialogResult.OK)
                {
                    frmAssign.Dispose();
                    return;
                }
                ITreeNode node;
                m_Progress = new frmProgressInfo();
                m_Progress.Text = StringResource.Singleton.GetString("Msg_BusyBoxAssignMembers_Title");
                m_Progress.Message = StringResource.Singleton.GetString("Msg_BusyBoxAssignMembers_Message");
                m_Progress.Show(this);
                // One step per selected node for each listed object; 2 selected roles with 3
                // chosen and 4 unused objects gives 2 × (3 + 4) = 14.
                m_Progress.Maximum = (selectedCollectionRoles.Count) * (frmAssign.SsoObjects.Count + frmAssign.SsoUnusedObjects.Count);
                // Cleared so the list later passed to AssignSsoObjectsToRoles and
                // Roles_AssignToMembers2 carries nothing from an earlier run.
                m_AssignObjects.Clear();
                // Reset so a stop request left over from earlier work does not end this run at
                // once.
                m_StopLoading = false;
                if (isRole)
                {
                    DWFormsUtilities.SetClientBusy();
                    foreach (ITreeNode node_loopVariable in selectedCollectionRoles)
                    {
                        node = node_loopVariable;
                        // Each loop level checks both stop flags, because break only leaves the
                        // innermost loop.
                        if (m_Progress.Stop || m_StopLoading)
                        { break; }
                        m_Progress.Update();
                        // The direct children of a role node are folder nodes whose UserData is a
                        // NodeTypesEnum value; only the Members folder is handled here.
                        foreach (ITreeNode roleNode in node.GetChilds(false))
                        {
                            if (m_Progress.Stop || m_StopLoading)
                            {
                                break;
                            }
                            if ((NodeTypesEnum)roleNode.UserData == NodeTypesEnum.Members)
                            {
                                foreach (object member in frmAssign.SsoUnusedObjects)
                                {
                                    if (m_Progress.Stop || m_StopLoading)
                                    {
                                        break;
                                    }
                                    // With index at 0 the remainder is 0 whenever the returned
                                    // frequency is nonzero, so pending window messages are
                                    // processed on every pass. This keeps the progress form and
                                    // its stop button responsive.
                                    if (((index % SetTreeListUpdateFrequency(frmAssign.SsoUnusedObjects.Count))) == 0)
                                    {
                                        Application.DoEvents();
                                    }
                                    // Failures for a single object are swallowed, so one failed
                                    // removal does not stop the remaining objects or roles.
                                    try
                                    {
                                        if (member is SsoObject)
                                        {
                                            // roleNode is the Members folder here, so its parent
                                            // is the role node whose SsoRole is used.
                                            m_refDWCoreTreeWrapper.RemoveSsoObjectFromRole(member as SsoObject, (roleNode.Parent as ITreeNode).UserData as SsoRole);
                                            // The tree entry is removed by the object's name, not
                                            // by ID.
                                            roleNode.RemoveChild((member as SsoObject).Name, true);
                                            m_Progress.PerformStep();
                                        }
                                    }
                                    catch
                                    { }
                                }
                                // Adds nodes for the objects the user chose to this role's Members
                                // folder.
                                AddMemberNodeToMembersFolderNode(roleNode, frmAssign.SsoObjects);
                            }
                        }
                    }
                    m_Progress.Dispose();
                    // The assignment is stored after the loops, including after a stop request,
                    // using whatever m_AssignObjects holds at this point.
                    m_refDWCoreTreeWrapper.AssignSsoObjectsToRoles(m_AssignObjects, roles);
                    // Mirrors the new assignments into the other trees.
                    Roles_AssignToMembers2(m_AssignObjects, roles);
                }
                else
                {
                    DWFormsUtilities.SetClientBusy();
                    // In this branch each selected node is treated as the folder itself, and its
                    // parent supplies the role.
                    foreach (ITreeNode node_loopVariable in selectedCollectionRoles)
                    {
                        node = node_loopVariable;
                        if (m_Progress.Stop || m_StopLoading)
                        { break; }
                        m_Progress.Update();
                        foreach (object member in frmAssign.SsoUnusedObjects)
                        {
                            if (m_Progress.Stop || m_StopLoading)
                            {
                                break;
                            }
                            if (((index % SetTreeListUpdateFrequency(frmAssign.SsoUnusedObjects.Count))) == 0)
                            {
                                Application.DoEvents();
                            }
                            try
                            {
                                if (member is SsoObject)
                                {
                                    m_refDWCoreTreeWrapper.RemoveSsoObjectFromRole(member as SsoObject, (node.Parent as ITreeNode).UserData as SsoRole);
                                    node.RemoveChild((member as SsoObject).Name, true);
                                    m_Progress.PerformStep();
                                }
                            }
                            catch
                            { }
                        }
                        AddMemberNodeToMembersFolderNode(node, frmAssign.SsoObjects);
                    }
                    m_Progress.Dispose();
                    m_refDWCoreTreeWrapper.AssignSsoObjectsToRoles(m_AssignObjects, roles);
                    Roles_AssignToMembers2(m_AssignObjects, roles);
                }
            }
            catch (System.Exception exc)
            {
                LOG.WriteError(exc);
                ShowWarning(StringResource.Singleton.GetString("Sso_Msg_AssignMemberToRoleFailed"), exc);
            }
            finally
            {
                // Both forms are released here on success and failure; on cancel, frmAssign has
                // already been disposed above.
                if (frmAssign != null) { frmAssign.Dispose(); }
                if (m_Progress != null) { m_Progress.Dispose(); }
                DWFormsUtilities.SetClientReady();
            }
        }
        /// <summary>
        /// Group counterpart of Roles_AssignToMembers, using the name/description selection dialog
        /// and no progress form. The chosen groups are stored before the trees are updated.
        /// </summary>
        void Roles_AssignToGroups()
        {
            try
            {
                SsoRole ssoRole;
                ArrayList arrUnassignedObjects = null;
                ArrayList arrUnassignedObjectsOld = new ArrayList();
                ArrayList arrAssignedObjects = null;
                ArrayList arrAssignedObjectsOld = new ArrayList();
                Hashtable hashAssignedUnassignedObjects = new Hashtable();
                bool isRole = false;
                ArrayList roles = new ArrayList();
                ITreeNodeCollection selectedCollectionRoles = m_refRolesListDocTree.GetSelection();
                int iRealSsoObjectCount = 0;
                DWFormsUtilities.SetClientBusy();
                for (int i = 0; i < selectedCollectionRoles.Count; i++)
                {
                    if ((selectedCollectionRoles[i] as ITreeNodeExt2).UserData is SsoRole)
                    {
                        ssoRole = ((selectedCollectionRoles[i] as ITreeNodeExt2).UserData as SsoRole);
                        isRole = true;
                    }
                    else
                    {
                        // As in the member variant, a non-role node takes its role from its
                        // parent, and isRole keeps only the last node's kind.
                        ssoRole = (((selectedCollectionRoles[i] as ITreeNodeExt2).Parent as ITreeNodeExt2).UserData as SsoRole);
                        isRole = false;
                    }
                    // Roles that already contain every group add nothing to the unassigned list
                    // and are left out of roles.
                    arrUnassignedObjects = m_refDWCoreTreeWrapper.GetUnassignedGroups(ssoRole);
                    if (arrUnassignedObjects.Count > 0)
                    {
                        roles.Add(ssoRole);
                        foreach (SsoManualGroup so in arrUnassignedObjects)
                        {
                            // Unlike the member variant, duplicates are detected with
                            // ArrayList.Contains, which compares by Equals rather than by ID.
                            if (arrUnassignedObjectsOld.Contains(so) == false)
                            {
                                arrUnassignedObjectsOld.Add(so);
                            }
                        }
                    }
                    // Fetches all groups; those not unassigned for this role are already in it and
                    // go to the assigned list once.
                    arrAssignedObjects = m_refDWCoreTreeWrapper.GetGroups(out iRealSsoObjectCount);
                    foreach (SsoManualGroup so in arrAssignedObjects)
                    {
                        if (arrUnassignedObjects.Contains(so) == false && arrAssignedObjectsOld.Contains(so) == false)
                        {
                            arrAssignedObjectsOld.Add(so);
                        }
                    }
                }
                DWFormsUtilities.SetClientBusy();
                // Removes from the unassigned list any group already in a selected role, so
                // "unassigned" keeps only groups missing from every role that had gaps.
                foreach (SsoManualGroup so in arrAssignedObjectsOld.Clone() as IList)
                {
                    if (arrUnassignedObjectsOld.Contains(so))
                    {
                        arrUnassignedObjectsOld.Remove(so);
                    }
                }
                hashAssignedUnassignedObjects.Add("assigned", arrAssignedObjectsOld);
                hashAssignedUnassignedObjects.Add("unassigned", arrUnassignedObjectsOld);

                ITreeNode node;
                frmSelectNameDescriptionObjects frmSelect =
                    new frmSelectNameDescriptionObjects(
                    hashAssignedUnassignedObjects,
                    StringResource.Singleton.GetString("Sso_AssignGroupsDialog_Title"),
                    StringResource.Singleton.GetString("Sso_AssignGroupsDialog_AvailableGroups"),
                    StringResource.Singleton.GetString("Sso_AssignGroupsDialog_SelectedGroups"),
                    (AlnoLix.Resource.Images)16);
                frmSelect.HelpClicked+=new frmSelectNameDescriptionObjects.OnButtonHelp(frmSelectNameDescriptionObjects_OnButtonHelp);
                frmSelect.ShowSystemUsers = this.ShowSystemUser;
                // Cancelling disposes the dialog and changes nothing.
                if (frmSelect.ShowDialog() != DialogResult.OK)
                {
                    frmSelect.Dispose();
                    return;
                }
                // The selected groups are assigned in the store before any tree node is touched;
                // if this call fails, the catch below reports it and the trees stay as they were.
                m_refDWCoreTreeWrapper.AssignGroupsToRoles(frmSelect.SelectedObjects, roles);
                if (isRole)
                {
                    DWFormsUtilities.SetClientBusy();
                    foreach (ITreeNode node_loopVariable in selectedCollectionRoles)
                    {
                        node = node_loopVariable;
                        foreach (ITreeNode roleNode in node.GetChilds(false))
                        {
                            // Only the Groups folder under each role node is updated.
                            if ((NodeTypesEnum)roleNode.UserData == NodeTypesEnum.Groups)
                            {
                                foreach (object member in frmSelect.UnSelectedObjects)
                                {
                                    try
                                    {
                                        if (member is SsoManualGroup)
                                        {
                                            // Each deselected group is removed from the role in
                                            // the store and then from the folder by name; any
                                            // failure is swallowed and the loop moves on.
                                            m_refDWCoreTreeWrapper.RemoveGroupFromRole(member as SsoManualGroup, (roleNode.Parent as ITreeNode).UserData as SsoRole);
                                            roleNode.RemoveChild((member as SsoManualGroup).Name, true);
                                        }
                                    }
                                    catch
                                    { }
                                }
                                // Adds nodes for every selected group to this role's Groups
                                // folder.
                                AddGroupNodeToGroupsFolderNode(roleNode, frmSelect.SelectedObjects);
                            }
                        }
                    }
                    // Mirrors the group assignments into the other trees before the dialog is
                    // released.
                    Roles_AssignToGroups2(frmSelect.SelectedObjects, roles);
                    frmSelect.Dispose();
                }
                else
                {
                    DWFormsUtilities.SetClientBusy();
                    foreach (ITreeNode node_loopVariable in selectedCollectionRoles)
                    {
                        node = node_loopVariable;
                        foreach (object member in frmSelect.UnSelectedObjects)
                        {
                            try
                            {
                                if (member is SsoManualGroup)
                                {
                                    m_refDWCoreTreeWrapper.RemoveGroupFromRole(member as SsoManualGroup, (node.Parent as ITreeNode).UserData as SsoRole);
                                    node.RemoveChild((member as SsoManualGroup).Name, true);
                                }
                            }
                            catch
                            { }
                        }
                        // In this branch the selected node itself is the folder that receives the
                        // group nodes.
                        AddGroupNodeToGroupsFolderNode(node, frmSelect.SelectedObjects);
                    }
                    Roles_AssignToGroups2(frmSelect.SelectedObjects, roles);
                    frmSelect.Dispose();
                }
            }
            catch (System.Exception exc)
            {
                LOG.WriteError(exc);
                ShowWarning(StringResource.Singleton.GetString("Sso_Msg_AssignGroupToRoleFailed"), exc);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }
        /// <summary>
        /// Refreshes every displayed copy of an SSO object after its properties change: its
        /// top-level node in the members tree and its entries in the groups and roles trees.
        /// </summary>
        void Roles_Properties2(SsoObject ssoObject)
        {
            INodeCollection nodeCollection;
            nodeCollection = m_refMembersListDocTree.GetNodes(0, 0);
            // The 0,0 node set of the members tree is cast without a type test, so each of its
            // nodes must hold an SsoObject; the first match ends the loop.
            foreach (ITreeNode node in nodeCollection)
            {
                if ((node.UserData as SsoObject).ID == ssoObject.ID)
                {
                    RefreshNode_Member(node as ITreeNodeExt2);
                    break;
                }
            }
            nodeCollection = m_refGroupsListDocTree.GetNodes(2, 2);
            // The 2,2 node sets can hold both SsoObject and SsoManualGroup entries, hence the type
            // test, and there is no break because the object may appear under several groups or
            // roles.
            foreach (ITreeNode node in nodeCollection)
            {
                if (node.UserData is SsoObject && (node.UserData as SsoObject).ID == ssoObject.ID)
                {
                    RefreshNode_Member(node as ITreeNodeExt2);
                }
            }
            nodeCollection = m_refRolesListDocTree.GetNodes(2, 2);
            foreach (ITreeNode node in nodeCollection)
            {
                if (node.UserData is SsoObject && (node.UserData as SsoObject).ID == ssoObject.ID)
                {
                    RefreshNode_Member(node as ITreeNodeExt2);
                }
            }
        }
        /// <summary>
        /// Group counterpart of Roles_Properties2: refreshes the group's entries under members, its
        /// own node in the groups tree, and its entries under roles.
        /// </summary>
        void Roles_Properties3(SsoManualGroup mg)
        {
            INodeCollection nodeCollection;
            nodeCollection = m_refMembersListDocTree.GetNodes(2, 2);
            foreach (ITreeNode node in nodeCollection)
            {
                if (node.UserData is SsoManualGroup && (node.UserData as SsoManualGroup).ID == mg.ID)
                {
                    RefreshNode_ManualGroup(node as ITreeNodeExt2);
                }
            }
            nodeCollection = m_refGroupsListDocTree.GetNodes(0, 0);
            foreach (ITreeNode node in nodeCollection)
            {
                // Nodes in the groups tree's 0,0 set are cast without a type test, and only the
                // first match is refreshed.
                if ((node.UserData as SsoManualGroup).ID == mg.ID)
                {
                    RefreshNode_ManualGroup(node as ITreeNodeExt2);
                    break;
                }
            }
            nodeCollection = m_refRolesListDocTree.GetNodes(2, 2);
            foreach (ITreeNode node in nodeCollection)
            {
                if (node.UserData is SsoManualGroup && (node.UserData as SsoManualGroup).ID == mg.ID)
                {
                    RefreshNode_ManualGroup(node as ITreeNodeExt2);
                }
            }
        }
        /// <summary>
        /// Removes the role entry from a member's Roles folder in the members tree after the member
        /// leaves that role; matching is by role ID and stops at the first hit.
        /// </summary>
        void Roles_Delete2(SsoObject ssoObject, SsoRole role)
        {
            ITreeNode memberNode = GetMemberNode(ssoObject);
            if (memberNode == null)
            {
                return;
            }
            ITreeNode foldergroupNode = GetFolderNode(memberNode, NodeTypesEnum.Roles);
            INodeCollection childNodeCol = foldergroupNode.GetChilds(true);
            foreach (ITreeNode childNode in childNodeCol)
            {
                // Every child of the Roles folder must carry an SsoRole, or the as-cast yields
                // null and the ID access throws.
                if ((childNode.UserData as SsoRole).ID == role.ID)
                {
                    m_refMembersListDocTree.RemoveNode(childNode.ID, true);
                    return;
                }
            }
        }
    }
}
