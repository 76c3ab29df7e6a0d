/*
 * Runs the role-tree commands of the permission management control: creating a role, opening
 * properties, limiting a permission to registered applications, deleting, and assigning
 * authorization objects or permissions to roles. Each command reads the current selection from
 * m_refRolesListDocTree, makes its changes through m_refDWCoreObject, then updates the affected
 * tree nodes, the toolbar and the status bar. The tree is walked by Parent links: a role node
 * holds folder nodes whose UserData is a NodeTypesEnum value, and those hold Permission or
 * AuthorizationObject nodes. IsRoleTreeNode decides which kind a selected node is. Every command
 * ends with SetClientReady in a finally block, so the busy state is cleared even on cancel or
 * error.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;

using AlnoLix.Tools;
using AlnoLix.Tree;
using AlnoLix.Resource;
using QuateTo.Controls;
using QuateTo.Resources;
using QuaneRaControls;

namespace AlnoLix.Controls
{
    public partial class ctlPermissionManagement : UserControl
    {
        #region public private method

        /// <summary>
        /// Asks for a name and description, creates the role through NewRole, adds its node first
        /// among its siblings and makes it the only selection. m_ShowRoleRanking chooses between
        /// two dialogs. The ranking dialog also returns a ranking value. The plain dialog can get
        /// an extra name rule instead. Both dialogs get the names from GetAvailableRoleNames(null)
        /// and the name and description length limits. Cancelling either dialog creates nothing.
        /// </summary>
        private void Command_Role_New()
        {
            try
            {
                // Set inside the try so that the finally clears the busy state on every exit,
                // including a cancelled dialog.
                DWFormsUtilities.SetClientBusy();

                if (m_ShowRoleRanking)
                {
                    // Same arguments as the plain dialog below, but this one also collects
                    // RankingValue, which is applied to the new role after it is created.
                    frmNameDescriptionRanking frm = new frmNameDescriptionRanking
                                                        (
                                                            m_refDWCoreObject.GetDialogTitleText_NewRole(),
                                                            FormMode.Add,
                                                            m_refDWCoreObject.GetAvailableRoleNames(null),
                                                            m_refDWCoreObject.GetRolePropertyNameMaximumLength(),
                                                            m_refDWCoreObject.GetRolePropertyDescriptionMaximumLength(),
                                                            null
                                                        );



                    object newRole = null;
                    // NewRole is called only on OK, so a cancelled dialog leaves both the store
                    // and the tree unchanged.
                    if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        try
                        {
                            newRole = m_refDWCoreObject.NewRole(frm.ObjectName, frm.ObjectDescription);

                            // Only a ReportingRole takes the ranking; for any other role type the
                            // RankingValue from the dialog is dropped.
                            ReportingRole reportingRole = newRole as ReportingRole;
                            if (reportingRole != null)
                            {
                                // ChildOrder is set between Checkout and Checkin, so the ranking
                                // is written as one checked-out edit of the new role.
                                reportingRole.Checkout();
                                reportingRole.ChildOrder = frm.RankingValue;
                                reportingRole.Checkin();
                            }

                            // The old selection is cleared before the new node is selected, so the
                            // new role ends up as the only selected node.
                            ITreeNode newNode = CreateNode_RoleTree(newRole);
                            foreach (ITreeNodeExt2 nodeTmp in m_refRolesListDocTree.GetSelection())
                                nodeTmp.Selected = false;
                            // Moving to index 0 of its own parent puts the new role at the top of
                            // its siblings, wherever CreateNode_RoleTree placed it.
                            newNode.MoveNode(newNode.Parent, 0);
                            newNode.Selected = true;
                            m_refRolesListViewTree.Focus();

                            // The toolbar is refreshed after the selection change, so the button
                            // states match the newly selected role.
                            SetToolbarButtonsState_Roles();
                            // The total role count is passed for both arguments, so 12 roles shows
                            // as 12 of 12 and the count is re-read from the store.
                            int capReportingRoles = m_refDWCoreObject.GetRoles().Count;
                            SetStatusbar_Roles_CurrentCount(capReportingRoles, capReportingRoles);
                        }
                        catch (DWCoreDatabaseException dbEx)
                        {
                            // Of the database errors, only a duplicate name produces a warning,
                            // and it names the value the user typed.
                            if (dbEx.ErrorType == DWCoreDatabaseExceptionType.ObjectNameAlreadyExists)
                            {
                                CommonBox.ShowWarning
                                    (
                                        m_strCommonBoxTitleText,
                                        StringResource.Singleton.GetStringWithReplace("Msg_RoleNameAlreadyExists", frm.ObjectName),
                                        CommonBoxButtons.OK,
                                        m_refDialogIcon
                                    );
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any other failure from creation or tree handling goes to the shared
                            // UI exception box, and the dialog result is discarded.
                            UIExceptionHandler.ShowMessageBox(ex, null);
                        }
                    }
                }
                else
                {

                    // Same flow as the ranking branch without the ChildOrder step; the dialog
                    // object is built before the name rule is set on it.
                    frmNameDescription frm = new frmNameDescription
                                                (
                                                    m_refDWCoreObject.GetDialogTitleText_NewRole(),
                                                    FormMode.Add,
                                                    m_refDWCoreObject.GetAvailableRoleNames(null),
                                                    m_refDWCoreObject.GetRolePropertyNameMaximumLength(),
                                                    m_refDWCoreObject.GetRolePropertyDescriptionMaximumLength(),
                                                    null
                                                );

                    object newRole = null;
                    // The AleaRole name rule is set only when the core object is an
                    // AleaDWCoreObject. It is set before ShowDialog, so it applies while the user
                    // types.
                    if(m_refDWCoreObject is AleaDWCoreObject)
                    {
                        frm.NameRule = FrmObjectNameRule.AleaRole;
                    }


                    if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        try
                        {
                            // The created role goes straight into the tree; no ranking is applied
                            // in this branch.
                            newRole = m_refDWCoreObject.NewRole(frm.ObjectName, frm.ObjectDescription);
                            ITreeNode newNode = CreateNode_RoleTree(newRole);
                            foreach (ITreeNodeExt2 nodeTmp in m_refRolesListDocTree.GetSelection())
                                nodeTmp.Selected = false;
                            newNode.MoveNode(newNode.Parent, 0);
                            newNode.Selected = true;
                            m_refRolesListViewTree.Focus();

                            SetToolbarButtonsState_Roles();
                            int capReportingRoles = m_refDWCoreObject.GetRoles().Count;
                            SetStatusbar_Roles_CurrentCount(capReportingRoles, capReportingRoles);
                        }
                        catch (DWCoreDatabaseException dbEx)
                        {
                            if (dbEx.ErrorType == DWCoreDatabaseExceptionType.ObjectNameAlreadyExists)
                            {
                                CommonBox.ShowWarning
                                    (
                                        m_strCommonBoxTitleText,
                                        StringResource.Singleton.GetStringWithReplace("Msg_RoleNameAlreadyExists", frm.ObjectName),
                                        CommonBoxButtons.OK,
                                        m_refDialogIcon
                                    );
                            }
                        }
                        catch (Exception ex)
                        {
                            UIExceptionHandler.ShowMessageBox(ex, null);
                        }
                    }
                }
            }
            finally
            {
                // Runs on every path out of the method, including a cancelled dialog and the
                // caught exceptions above.
                DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// Opens the property view for the first selected node. An AuthorizationObject node goes to
        /// AuthorizationObjectProperties and then Command_Role_Properties3 with the object. Any
        /// other UserData, roles included, goes to RoleProperties and then Command_Role_Properties2
        /// with the raw UserData.
        /// </summary>
        private void Command_Role_Properties()
        {
            try
            {
                DWFormsUtilities.SetClientBusy();

                ITreeNodeCollection nodes = m_refRolesListDocTree.GetSelection();
                // With nothing selected the method returns at once; the finally still clears the
                // busy state.
                if (nodes.Count == 0)
                    return;

                // Only the first selected node is used; the other nodes of a multiple selection
                // are ignored.
                ITreeNodeExt2 node = nodes[0] as ITreeNodeExt2;
                if (node.UserData is AuthorizationObject)
                {
                    AuthorizationObjectProperties(node);

                    Command_Role_Properties3(node.UserData as AuthorizationObject);
                }
                else
                {
                    RoleProperties(node);

                    Command_Role_Properties2(node.UserData);
                }
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// Lets the user choose the registered applications allowed for the selected permission
        /// nodes. The same chosen list is then written to each of them. Each selected node must be
        /// a permission node under a folder under a role, because the role is read two Parent
        /// levels up.
        /// </summary>
        private void Command_Role_Constraint()
        {
            Permission Per;
            object role;

            ArrayList allApplications = new ArrayList();
            ArrayList applicationlist;
            ArrayList assignedApplications = new ArrayList();
            Hashtable appSelObjList = new Hashtable();

            try
            {
                #region Setup Dialog

                DWFormsUtilities.SetClientBusy();

                // The offered list holds at most one application: the first one named exactly
                // "Designer". The break stops after that match, and if no application has that
                // name the list stays empty.
                foreach (RegisterredApplication app in m_refDWCoreObject.m_refDWCoreRoot.RegisterredApplications)
                {
                    if (app.Name == "Designer")
                    {
                        allApplications.Add(app);
                        break;
                    }
                }
                ITreeNodeCollection selectedNodes = m_refRolesListDocTree.GetSelection();
                // The dialog reads its two lists from the Hashtable under the keys "assigned" and
                // "unassigned".
                const string assignedappskey = "assigned";
                for (int i = 0; i < selectedNodes.Count; i++)
                {
                    // Per becomes null when the node's UserData is not a Permission, and the role
                    // is the UserData of the node two levels up.
                    Per = (selectedNodes[i] as ITreeNodeExt2).UserData as Permission;
                    role = (((selectedNodes[i] as ITreeNodeExt2).Parent as ITreeNodeExt2).Parent as ITreeNode).UserData;

                    applicationlist = m_refDWCoreObject.GetPermissionAssignedApplications(role, Per);

                    // Forms the union of the applications already assigned to any selected
                    // permission, each kept once even when several permissions share it.
                    foreach (RegisterredApplication app in applicationlist)
                    {
                        if (!assignedApplications.Contains(app))
                        {
                            assignedApplications.Add(app);
                        }
                    }

                }

                // Anything already assigned is taken out of the offered list, so no application
                // shows in both columns. If "Designer" is assigned to any selected permission, the
                // offered list ends up empty.
                foreach (RegisterredApplication app in assignedApplications)
                {
                    if (allApplications.Contains(app))
                    {
                        allApplications.Remove(app);
                    }
                }

                appSelObjList.Add(assignedappskey, assignedApplications);
                appSelObjList.Add("unassigned", allApplications);

                frmSelectNameDescriptionObjects frm = new frmSelectNameDescriptionObjects(appSelObjList,
                                                                                          StringResource.Singleton.GetString("PermissionManagement_Title_AssignRegisteredApplications"),
                                                                                          StringResource.Singleton.GetString("PermissionManagement_Label_AvailableRegisteredApplications"),
                                                                                          StringResource.Singleton.GetString("PermissionManagement_Label_SelectedRegisteredApplications"),
                                                                                           Images.DWSystemPermissionValidSmallIcon
                                                                                          );
                frm.HelpClicked += new frmSelectNameDescriptionObjects.OnButtonHelp(frmSelectNameDescriptionObjects_OnButtonHelp);
                frm.ShowSystemUsers = ShowSystemUser;


                // A cancelled dialog is disposed and nothing is written; the finally still clears
                // the busy state.
                if (frm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    frm.Dispose();
                    return;
                }

                // Holds the number of chosen applications and is used only to test whether it is
                // above zero when choosing the icon.
                int appImgIndex = frm.SelectedObjects.Count;
                for (int i = 0; i < selectedNodes.Count; i++)
                {
                    Per = (selectedNodes[i] as ITreeNodeExt2).UserData as Permission;
                    role = (((selectedNodes[i] as ITreeNodeExt2).Parent as ITreeNodeExt2).Parent as ITreeNode).UserData;
                    // The same SelectedObjects list is written to every selected permission, so
                    // each one ends with exactly the chosen applications. The returned flag
                    // decides between updating the icon and showing the warning.
                    bool enableCheckPermissionAssignedIsEmpty = m_refDWCoreObject.SetPermissionAssignedApplications(role, Per, frm.SelectedObjects);
                    if (enableCheckPermissionAssignedIsEmpty)
                    {
                        // With one or more applications chosen the node gets the assigned icon;
                        // with none it gets the not-assigned icon.
                        ListViewNodeExtender.SetNodeIcon(selectedNodes[i], (appImgIndex > 0 ? SsoImages.ApplicationAssignedImageIndex : SsoImages.ApplicationNotAssignedImageIndex));
                    }
                    else
                    {
                        // When the store refuses the change, the warning names the permission and
                        // the current user, and the node icon is left as it was.
                        CommonBox.ShowWarning(m_strCommonBoxTitleText,
                                      StringResource.Singleton.GetStringWithReplace("Msg_CannotRemoveLastPermissionFromUser", Per.Name, m_refDWCoreObject.CurrentUserName),
                                      null);
                        // Reloads the role after the refused change.
                        m_refDWCoreObject.RefreshRole(role);
                    }
                }

                #endregion

            }
            catch (Exception ex)
            {
                // Any exception during setup or saving is shown as a critical box with its
                // message, and the method stops at that point.
                CommonBox.ShowCritical(m_strCommonBoxTitleText, ex.Message, ex,CommonBoxButtons.OK, CommonBoxDefaultButton.Button1, m_refDialogIcon);
                return;
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// Removes each selected node after one confirmation. A Permission or AuthorizationObject
        /// node is unassigned from its role, two Parent levels up; a role node deletes the role. In
        /// each case the store call runs first, then the matching Command_Role_Delete companion,
        /// then the node removal. An exception in either earlier step skips the removal, and the
        /// empty catch moves on to the next node.
        /// </summary>
        private void Command_Role_Delete()
        {
            try
            {
                DWFormsUtilities.SetClientBusy();

                ITreeNodeCollection nodes = m_refRolesListDocTree.GetSelection();
                // Declining the confirmation returns before anything is removed.
                if (!m_refDeleteConfirmer.ConfirmDelete_RoleTree(nodes))
                    return;

                foreach (ITreeNode node in nodes)
                {
                    if (node.UserData is Permission)
                    {
                        try
                        {
                            // Parent.Parent walks from the permission node past its folder node to
                            // the role node.
                            m_refDWCoreObject.UnassignPermissionFromRole(node.UserData as Permission, (node.Parent.Parent as ITreeNode).UserData);

                            Command_Role_Delete4(node.UserData as Permission, (node.Parent.Parent as ITreeNode).UserData);

                            m_refRolesListDocTree.RemoveNode(node.ID, true);
                        }
                        catch (Exception )
                        {
                        }
                    }

                    // Same sequence for an authorization object: unassign in the store, call the
                    // companion, then remove the node.
                    if (node.UserData is AuthorizationObject)
                    {
                        try
                        {
                            m_refDWCoreObject.UnassignAuthorizationObjectFromRole(node.UserData as AuthorizationObject, (node.Parent.Parent as ITreeNode).UserData);

                            Command_Role_Delete3(node.UserData as AuthorizationObject, (node.Parent.Parent as ITreeNode).UserData);

                            m_refRolesListDocTree.RemoveNode(node.ID, true);
                        }
                        catch (Exception )
                        {
                        }
                    }

                    // IsRole on the core object decides role nodes here, not IsRoleTreeNode, so a
                    // folder node whose UserData is a NodeTypesEnum value is handled only if
                    // IsRole accepts it.
                    if (m_refDWCoreObject.IsRole(node.UserData))
                    {
                        try
                        {
                            m_refDWCoreObject.DeleteRole(node.UserData);

                            Command_Role_Delete2(node);
                            m_refRolesListDocTree.RemoveNode(node.ID, true);

                            // The status bar and toolbar are refreshed after each deleted role, so
                            // the count stays correct even if a later deletion fails.
                            int capReportingRoles = m_refDWCoreObject.GetRoles().Count;
                            SetStatusbar_Roles_CurrentCount(capReportingRoles, capReportingRoles);
                            SetToolbarButtonsState_Roles();
                        }
                        catch (Exception )
                        {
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
        /// Lets the user choose the authorization objects for the selected roles. Selected nodes
        /// may be role nodes or folder nodes under a role. The dialog lists are built from
        /// GetRoleUnassignedAuthorizationObjects for each role. After OK, unchosen objects are
        /// unassigned node by node, with a progress window the user can stop. The chosen objects
        /// then go to AssignAuthorizationObjectsToRoles for every role in rolelist.
        /// </summary>
        private void Command_Role_AssignToAuthorizationObjects()
        {
            // Reloads the authorization objects from the store before any list is built from them.
            m_refDWCoreObject.m_refDWCoreRoot.AuthorizationObjects.Refresh(true);

            object role;
            ArrayList rolelist = new ArrayList();
            ArrayList assignedAuthObjList;
            ArrayList allAuthObjList = new ArrayList();
            ArrayList allAuthObjListWithoutSystemUsers;
            ArrayList allAuthObjList2 = new ArrayList();
            Hashtable authObjList = new Hashtable();
            bool isMember = false;
            bool hasFolderNode = false;
            int processedItems = 0;
            
            

            try
            {
                ITreeNodeCollection nodes = m_refRolesListDocTree.GetSelection();
                // MatchSystem is forced to true only for the GetAuthorizationObjects call and then
                // restored, so the filter keeps its setting for later use.
                bool ssoMatchSystem = m_refSsoObjectFilter.MatchSystem;
                m_refSsoObjectFilter.MatchSystem = true;
                allAuthObjListWithoutSystemUsers = m_refDWCoreObject.GetAuthorizationObjects();
                m_refSsoObjectFilter.MatchSystem = ssoMatchSystem;

                DWFormsUtilities.SetClientBusy();

                #region search for objects are assigned and unassigned to roles

                for (int i = 0; i < nodes.Count; i++)
                {
                    // A role node carries the role itself; a child or folder node takes the role
                    // from its parent.
                    if (IsRoleTreeNode(nodes[i] as ITreeNodeExt2))
                    {
                        role = (nodes[i] as ITreeNodeExt2).UserData;
                        // isMember records that at least one role node is selected; each update
                        // branch below handles only the nodes of its own kind.
                        isMember = true;

                    }
                    else
                    {
                        role = ((nodes[i] as ITreeNodeExt2).Parent as ITreeNodeExt2).UserData;
                        hasFolderNode = true;
                    }
                    // rolelist gets only roles whose returned list is not empty. It does not check
                    // for duplicates, so a role node selected together with its own folder node
                    // adds that role twice.
                    assignedAuthObjList = m_refDWCoreObject.GetRoleUnassignedAuthorizationObjects(role);

                    if (assignedAuthObjList.Count > 0)
                    {
                        rolelist.Add(role);
                        foreach (AuthorizationObject authObj in assignedAuthObjList)
                        {
                            if (!allAuthObjList.Contains(authObj))
                            {
                                allAuthObjList.Add(authObj);
                            }
                        }
                    }
                    // An object goes into allAuthObjList2 when it is missing from at least one
                    // role's returned list.
                    foreach (AuthorizationObject authObj in allAuthObjListWithoutSystemUsers)
                    {
                        if (!assignedAuthObjList.Contains(authObj) && !allAuthObjList2.Contains(authObj))
                        {
                            allAuthObjList2.Add(authObj);
                        }
                    }
                }

                DWFormsUtilities.SetClientBusy();



                // Objects that are in allAuthObjList2 are removed from the union. Example: for
                // roles A and B the calls return {x, y} and {y}, and the full list is {x, y, z}.
                // Then allAuthObjList2 is {z, x} and the union {x, y} shrinks to {y}. So the
                // dialog shows z and x as assigned and y as unassigned.
                foreach (object obj in allAuthObjList2)
                {
                    if (allAuthObjList.Contains(obj))
                    {
                        allAuthObjList.Remove(obj);
                    }
                }


                authObjList.Add("assigned", allAuthObjList2);
                authObjList.Add("unassigned", allAuthObjList);

                #endregion

                // frmAssign is a field, not a local, which is why the finally block can dispose
                // it. Both lists are converted to SSO objects before the dialog sees them.
                frmAssign = new frmAssignSsoObjects(this.m_refDWCoreObject.ConvertAuthorizationObjectsToSsoObjects(authObjList),
                                                         this.m_refDWCoreObject.GetDisplayName_AssignSsoObjectDialog_Title(),
                                                         this.m_refDWCoreObject.GetDisplayName_AssignSsoObjectDialog_AvailableObjects(),
                                                         this.m_refDWCoreObject.GetDisplayName_AssignSsoObjectDialog_SelectedObjects(),
                                                         this.m_refDWCoreObject.Providers,
                                                         this.m_refDWCoreObject.SsoImageManager.ImageList,
                                                         m_refDialogIcon);
                frmAssign.HelpClicked += new frmAssignSsoObjects.OnButtonHelp(frmAssignSsoObjects_OnButtonHelp);
                frmAssign.ShowSystemUsers = ShowSystemUser;
                if (frmAssign.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    frmAssign.Dispose();
                    return;
                }

                // updata to roles
                ArrayList selectedAuthObjects = this.m_refDWCoreObject.ConvertSsoObjectsToAuthorizationObjects(frmAssign.SsoObjects);
                // The objects left in the available column come back as SsoUnusedObjects and are
                // converted back, just like the chosen ones.
                ArrayList unselectedAuthObjects = this.m_refDWCoreObject.ConvertSsoObjectsToAuthorizationObjects(frmAssign.SsoUnusedObjects);

                m_Progress = new frmProgressInfo();
                m_Progress.Text = StringResource.Singleton.GetString("Msg_BusyBoxAssignMembers_Title");
                m_Progress.Message = StringResource.Singleton.GetString("Msg_BusyBoxAssignMembers_Message");
                m_Progress.Show(this);
                // The maximum allows one step per node and object. Three nodes with four chosen
                // and two unchosen objects give 3 * (4 + 2) = 18. In this method PerformStep is
                // called only for unassignments.
                m_Progress.Maximum = nodes.Count * (selectedAuthObjects.Count + unselectedAuthObjects.Count);
                // m_AssignObjects is emptied before the update loops and passed to
                // AssignAuthorizationObjectsToRoles afterwards, so nothing left from an earlier
                // run is assigned.
                m_AssignObjects.Clear();

                // Both m_StopLoading and the progress window's Stop flag are checked at every loop
                // level, so a stop request ends the work between two objects.
                m_StopLoading = false;
                m_AssignObjects.Clear();
                if (isMember)
                {
                    DWFormsUtilities.SetClientBusy();
                    foreach (ITreeNode node in nodes)
                    {
                        if (m_Progress.Stop || m_StopLoading)
                            break;
                        if (!IsRoleTreeNode(node))
                            continue;

                        // The cast below assumes every child of a role node has a NodeTypesEnum
                        // UserData; any other UserData would throw InvalidCastException.
                        foreach (ITreeNode fnode in node.GetChilds(false))
                        {
                            if (m_Progress.Stop || m_StopLoading)
                                break;

                            if ((NodeTypesEnum)fnode.UserData == NodeTypesEnum.AuthObjects)
                            {
                                foreach (object unselectedAuthObject in unselectedAuthObjects)
                                {
                                    if (m_Progress.Stop || m_StopLoading)
                                        break;

                                    // DoEvents lets the progress window repaint and take the Stop
                                    // click while the loop runs on the UI thread.
                                    if (processedItems % SetTreeListUpdateFrequency(unselectedAuthObjects.Count) == 0)
                                        Application.DoEvents();

                                    try
                                    {
                                        // Items that are not AuthorizationObject are skipped, with
                                        // no store call, no node change and no progress step.
                                        if (unselectedAuthObject is AuthorizationObject)
                                        {
                                            m_refDWCoreObject.UnassignAuthorizationObjectFromRole(unselectedAuthObject as AuthorizationObject, (fnode.Parent as ITreeNode).UserData);
                                            fnode.RemoveChild((unselectedAuthObject as AuthorizationObject).Name, true);
                                            m_Progress.PerformStep();
                                        }
                                    }
                                    catch (DWCoreDeleteAdminPermissionException exAdmin)
                                    {
                                        // An admin-permission refusal shows a warning and goes on
                                        // with the next object; that object's node stays, because
                                        // RemoveChild is not reached. Any other exception leaves
                                        // the method through the finally.
                                        ShowDeleteAdminPermissionWarning(exAdmin.Message);
                                    }
                                }
                                // Runs once per AuthObjects folder, after all unchosen objects
                                // have been taken out of it.
                                AddToAuthorizationObjectsFolderNode(fnode, selectedAuthObjects);
                            }
                        }
                    }
                }
                // Selected folder nodes are handled directly: the node itself is the folder, and
                // its parent holds the role.
                if (hasFolderNode)
                {
                    DWFormsUtilities.SetClientBusy();
                    foreach (ITreeNode node in nodes)
                    {
                        if (m_Progress.Stop || m_StopLoading)
                            break;
                        if (IsRoleTreeNode(node))
                            continue;
                        foreach (object unselectedAuthObject in unselectedAuthObjects)
                        {
                            if (m_Progress.Stop || m_StopLoading)
                                break;

                            if (processedItems % SetTreeListUpdateFrequency(unselectedAuthObjects.Count) == 0)
                                Application.DoEvents();

                            try
                            {
                                if (unselectedAuthObject is AuthorizationObject)
                                {
                                    m_refDWCoreObject.UnassignAuthorizationObjectFromRole(unselectedAuthObject as AuthorizationObject, (node.Parent as ITreeNode).UserData);
                                    node.RemoveChild((unselectedAuthObject as AuthorizationObject).Name, true);
                                    m_Progress.PerformStep();
                                }
                            }
                            catch (DWCoreDeleteAdminPermissionException exAdmin)
                            {
                                ShowDeleteAdminPermissionWarning(exAdmin.Message);
                            }
                        }
                        AddToAuthorizationObjectsFolderNode(node, selectedAuthObjects);
                    }
                }

                // The progress window is closed before the bulk assignment, so it is not shown
                // while AssignAuthorizationObjectsToRoles runs.
                m_Progress.Dispose();
                // Roles not in rolelist, because their returned list was empty, get no call from
                // this bulk assignment.
                m_refDWCoreObject.AssignAuthorizationObjectsToRoles(m_AssignObjects, rolelist);
                Command_Role_AssignToAuthorizationObjects2(m_AssignObjects, rolelist);
            }
            finally
            {
                // Disposes whatever dialogs exist on every exit, including the exception path out
                // of the update loops.
                if (frmAssign != null)
                    frmAssign.Dispose();
                if (m_Progress != null)
                    m_Progress.Dispose();
                DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// Same flow as the authorization-object command, for permissions. It uses
        /// GetRoleUnassignedPermissions per role and a frmSelectNameDescriptionObjects dialog, with
        /// no progress window and no stop checks. The dialog's SelectedObjects and
        /// UnSelectedObjects are used directly, without conversion.
        /// </summary>
        private void Command_Role_AssignToPermissions()
        {
            object role = null;
            ArrayList rolelist = new ArrayList();
            ArrayList assignedPermList;
            ArrayList allPermList = new ArrayList();
            ArrayList allPermList2;
            ArrayList allPermList3 = new ArrayList();
            Hashtable permList = new Hashtable();
            bool isMember = false;
            bool hasFolderNode = false;
            try
            {
                ITreeNodeCollection nodes = m_refRolesListDocTree.GetSelection();
                allPermList2 = m_refDWCoreObject.GetPermissions();

                DWFormsUtilities.SetClientBusy();

                #region search for objects are assigned and unassigned to roles

                for (int i = 0; i < nodes.Count; i++)
                {
                    if (IsRoleTreeNode(nodes[i] as ITreeNodeExt2))
                    {
                        role = (nodes[i] as ITreeNodeExt2).UserData;
                        isMember = true;

                    }
                    else
                    {
                        role = ((nodes[i] as ITreeNodeExt2).Parent as ITreeNodeExt2).UserData;
                        hasFolderNode = true;
                    }
                    // Lists are built the same way as for authorization objects. With one selected
                    // role whose call returns {p1}, and all permissions {p1, p2, p3}, the dialog
                    // shows p2 and p3 as assigned and p1 as unassigned.
                    assignedPermList = m_refDWCoreObject.GetRoleUnassignedPermissions(role);

                    if (assignedPermList.Count > 0)
                    {
                        rolelist.Add(role);
                        foreach (Permission Perm in assignedPermList)
                        {
                            if (!allPermList.Contains(Perm))
                            {
                                allPermList.Add(Perm);
                            }
                        }
                    }
                    foreach (Permission Perm in allPermList2)
                    {
                        if (!assignedPermList.Contains(Perm) && !allPermList3.Contains(Perm))
                        {
                            allPermList3.Add(Perm);
                        }
                    }
                }

                DWFormsUtilities.SetClientBusy();



                foreach (object obj in allPermList3)
                {
                    if (allPermList.Contains(obj))
                    {
                        allPermList.Remove(obj);
                    }
                }


                permList.Add("assigned", allPermList3);
                permList.Add("unassigned", allPermList);

                #endregion
                frmSelectNameDescriptionObjects frm = new frmSelectNameDescriptionObjects(permList,
                                                                                             m_refDWCoreObject.GetDisplayName_AssignPermissionDialog_Title(),
                                                                                             m_refDWCoreObject.GetDisplayName_AssignPermissionDialog_AvailableObjects(),
                                                                                             m_refDWCoreObject.GetDisplayName_AssignPermissionDialog_SelectedObjects(),
                                                                                              Images.SystemPermissionSmallIcon
                                                                                             
                                                                                             );
                frm.HelpClicked += new frmSelectNameDescriptionObjects.OnButtonHelp(frmSelectNameDescriptionObjects_OnButtonHelp);
                frm.ShowSystemUsers = ShowSystemUser;
                // A cancelled dialog is disposed and nothing in the store or tree changes.
                if (frm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    frm.Dispose();
                    return;
                }
                #region updata to roles

                // As above, each branch handles only the selected nodes of its own kind, and
                // AddToPermissionsFolderNode receives the role that owns each folder node.
                if (isMember)
                {
                    DWFormsUtilities.SetClientBusy();
                    foreach (ITreeNode node in nodes)
                    {
                        if (!IsRoleTreeNode(node))
                            continue;
                        foreach (ITreeNode fnode in node.GetChilds(false))
                        {
                            // Only the child folder marked NodeTypesEnum.Permissions is changed;
                            // the other folders of the role node are left alone.
                            if ((NodeTypesEnum)fnode.UserData == NodeTypesEnum.Permissions)
                            {
                                foreach (object obj in frm.UnSelectedObjects)
                                {
                                    try
                                    {
                                        if (obj is Permission)
                                        {
                                            // The role is taken from the folder's parent. The
                                            // child node is removed by the permission's Name, and
                                            // only after the store call succeeds.
                                            m_refDWCoreObject.UnassignPermissionFromRole(obj as Permission, (fnode.Parent as ITreeNode).UserData);
                                            fnode.RemoveChild((obj as Permission).Name, true);
                                        }
                                    }
                                    catch (DWCoreDeleteAdminPermissionException exAdmin)
                                    {
                                        // A refused admin-permission removal leaves its node in
                                        // place and the loop goes on with the next permission.
                                        ShowDeleteAdminPermissionWarning(exAdmin.Message);
                                    }
                                }
                                AddToPermissionsFolderNode(fnode, frm.SelectedObjects , (fnode.Parent as ITreeNode).UserData);
                            }
                        }
                    }
                }
                if (hasFolderNode)
                {
                    DWFormsUtilities.SetClientBusy();
                    foreach (ITreeNode node in nodes)
                    {
                        if (IsRoleTreeNode(node))
                            continue;
                        foreach (object obj in frm.UnSelectedObjects)
                        {
                            try
                            {
                                if (obj is Permission)
                                {
                                    m_refDWCoreObject.UnassignPermissionFromRole(obj as Permission, (node.Parent as ITreeNode).UserData);
                                    // The folder node's parent supplies the role, the same way as
                                    // in the folder branch of the authorization-object command.
                                    node.RemoveChild((obj as Permission).Name, true);
                                }
                            }
                            catch (DWCoreDeleteAdminPermissionException exAdmin)
                            {
                                ShowDeleteAdminPermissionWarning(exAdmin.Message);
                            }
                        }
                        AddToPermissionsFolderNode(node, frm.SelectedObjects , (node.Parent as ITreeNode).UserData);
                    }
                }

                // The bulk assignment covers only the roles in rolelist, that is, those whose
                // GetRoleUnassignedPermissions result was not empty.
                m_refDWCoreObject.AssignPermissionsToRoles(frm.SelectedObjects, rolelist);
                Command_Role_AssignToPermissions2(frm.SelectedObjects, rolelist);

                #endregion
                // The dialog is disposed here only after all updates are done; the cancel path
                // disposes it separately above.
                frm.Dispose();
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// A node is treated as a role when its UserData is none of AuthorizationObject,
        /// Permission or NodeTypesEnum; otherwise it is a child or folder node. A null UserData
        /// throws, so a selection holding such a node fails in the first pass over it.
        /// </summary>
        private static bool IsRoleTreeNode(ITreeNode node)
        {
            // The test compares exact runtime types, so an instance of a type derived from
            // AuthorizationObject or Permission would count as a role here.
            Type type = node.UserData.GetType();
            return type != typeof(AuthorizationObject) && type != typeof(Permission) && type != typeof(NodeTypesEnum);
        }
        #endregion
    }
}
