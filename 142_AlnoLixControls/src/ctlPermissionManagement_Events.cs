/*
 * Keeps three linked tree views (the roles tree, the SSO objects tree and the permissions tree) in
 * step after roles, permissions and authorization objects are edited, assigned or removed. Command
 * handlers read the selection, update the core object (m_refDWCoreObject) first, and then change
 * the tree they act on. The "2/3/4" helpers then repeat the change in the other trees. They find a
 * top-level node by ID through GetAuthObjectNode, GetRoleNode or GetPermissionNode, then use
 * GetFolderNode to reach its Roles or Permissions folder. The Add* helpers add only the items
 * whose ID is not already a child, so calling them twice does not create duplicates.
 */
using System;
using System.Collections;
using System.Text;
using QuaneRaControls;
using AlnoLix.Tree;
using AlnoLix.Resource;
using AlnoLix.Tools;

namespace AlnoLix.Controls {
  public partial class ctlPermissionManagement {
    #region role events
    /// <summary>
    /// Repeats a role's changed properties in the SSO objects tree and the permissions tree. Every
    /// node in each tree's GetNodes(2, 2) result whose role ID matches is redrawn from the given
    /// role object.
    /// </summary>
    private void Command_Role_Properties2(object role) {
      Guid roleid = m_refDWCoreObject.GetRoleID(role);
      // Role IDs are compared through GetRoleID, not by reference, so a node holding another
      // instance of the same role still matches.
      ITreeNodeCollection nodeCollection = m_refSsoObjectsListDocTree.GetNodes(2, 2);
      foreach (ITreeNode node in nodeCollection) {
        if (m_refDWCoreObject.GetRoleID(node.UserData) == roleid) {
          RefreshNode_Role(node as ITreeNodeExt2, role);
        }
      }

      nodeCollection = m_refPermissionsListDocTree.GetNodes(2, 2);
      foreach (ITreeNode node in nodeCollection) {
        if (m_refDWCoreObject.GetRoleID(node.UserData) == roleid) {
          RefreshNode_Role(node as ITreeNodeExt2, role);
        }
      }
    }

    /// <summary>
    /// Repeats an authorization object's changed properties in the other trees. Matching nodes in
    /// the roles tree are redrawn by ID, and so is the object's top node in the SSO objects tree if
    /// one exists.
    /// </summary>
    private void Command_Role_Properties3(AuthorizationObject ao) {
      ITreeNodeCollection nodeCollection = m_refRolesListDocTree.GetNodes(2, 2);
      foreach (ITreeNode node in nodeCollection) {
        // The type check skips nodes in this set that hold other data, such as folder markers,
        // before the cast is used.
        if (node.UserData is AuthorizationObject) {
          if ((node.UserData as AuthorizationObject).ID == ao.ID) {
            RefreshNode_AuthObject(node as ITreeNodeExt2, ao);
          }
        }
      }

      ITreeNode authoNode = GetAuthObjectNode(ao);
      if (authoNode != null) {
        RefreshNode_AuthObject(authoNode as ITreeNodeExt2, ao);
      }
    }

    /// <summary>
    /// Handles a role removed from the roles tree. Every authorization object and permission found
    /// under the role node is collected, and the role's entry is removed from that item's Roles
    /// folder in the SSO objects tree or the permissions tree.
    /// </summary>
    private void Command_Role_Delete2(ITreeNode roleNode) {
      Guid roleid = m_refDWCoreObject.GetRoleID(roleNode.UserData);

      ArrayList aoList = new ArrayList();
      ArrayList pList = new ArrayList();
      // Both lists are filled before any removal, so the walk over the role node's children is
      // finished before the other trees change.
      INodeCollection nodes = roleNode.GetChilds(true);
      foreach (ITreeNode node in nodes) {
        if (node.UserData is AuthorizationObject) {
          aoList.Add(node.UserData);
        }

        if (node.UserData is Permission) {
          pList.Add(node.UserData);
        }
      }

      foreach (AuthorizationObject ao in aoList) {
        ITreeNode authoNode = GetAuthObjectNode(ao);
        if (authoNode != null) {
          // Assumes every top node for an authorization object has a Roles folder, because the
          // result is used without a null check.
          ITreeNode rolesNode = GetFolderNode(authoNode, NodeTypesEnum.Roles);
          INodeCollection roleNodes = rolesNode.GetChilds(true);
          foreach (ITreeNode node in roleNodes) {
            if (m_refDWCoreObject.GetRoleID(node.UserData) == roleid) {
              m_refSsoObjectsListDocTree.RemoveNode(node.ID, true);
              // Stops after the first match, so at most one entry per folder is removed for this
              // role.
              break;
            }
          }
        }
      }

      foreach (Permission p in pList) {
        ITreeNode permissionNode = GetPermissionNode(p);
        if (permissionNode != null) {
          ITreeNode rolesNode = GetFolderNode(permissionNode, NodeTypesEnum.Roles);
          INodeCollection roleNodes = rolesNode.GetChilds(true);
          foreach (ITreeNode node in roleNodes) {
            if (m_refDWCoreObject.GetRoleID(node.UserData) == roleid) {
              m_refPermissionsListDocTree.RemoveNode(node.ID, true);
              break;
            }
          }
        }
      }
    }

    /// <summary>
    /// Removes one role from the Roles folder of one authorization object in the SSO objects tree.
    /// It returns quietly if the object has no top node there.
    /// </summary>
    private void Command_Role_Delete3(AuthorizationObject ao, object role) {
      Guid roleid = m_refDWCoreObject.GetRoleID(role);

      ITreeNode authoNode = GetAuthObjectNode(ao);
      if (authoNode == null) {
        return;
      }

      ITreeNode rolesNode = GetFolderNode(authoNode, NodeTypesEnum.Roles);
      INodeCollection roleNodes = rolesNode.GetChilds(true);
      foreach (ITreeNode node in roleNodes) {
        if (roleid == m_refDWCoreObject.GetRoleID(node.UserData)) {
          m_refSsoObjectsListDocTree.RemoveNode(node.ID, true);
          break;
        }
      }
    }

    /// <summary>
    /// Removes one role from the Roles folder of one permission in the permissions tree. It returns
    /// quietly if the permission has no node there.
    /// </summary>
    private void Command_Role_Delete4(Permission p, object role) {
      Guid roleid = m_refDWCoreObject.GetRoleID(role);

      ITreeNode permissionNode = GetPermissionNode(p);
      if (permissionNode == null) {
        return;
      }

      ITreeNode rolesNode = GetFolderNode(permissionNode, NodeTypesEnum.Roles);
      INodeCollection roleNodes = rolesNode.GetChilds(true);
      foreach (ITreeNode node in roleNodes) {
        if (roleid == m_refDWCoreObject.GetRoleID(node.UserData)) {
          m_refPermissionsListDocTree.RemoveNode(node.ID, true);
          break;
        }
      }
    }

    /// <summary>
    /// Adds the given roles under the Roles folder of each authorization object in the SSO objects
    /// tree. It passes the current ranking flag and true for AuthObjTab, and skips objects that
    /// have no node there.
    /// </summary>
    private void Command_Role_AssignToAuthorizationObjects2(ArrayList authObjects, ArrayList roles) {
      foreach (AuthorizationObject ao in authObjects) {
        ITreeNode authoNode = GetAuthObjectNode(ao);
        if (authoNode != null) {
          ITreeNode rolesNode = GetFolderNode(authoNode, NodeTypesEnum.Roles);
          AddToRolesFolderNode(rolesNode, roles, m_ShowRoleRanking, true);
        }
      }
    }

    /// <summary>
    /// Same as the authorization-object version, but for permissions. Ranking display and
    /// AuthObjTab are both passed as false here.
    /// </summary>
    private void Command_Role_AssignToPermissions2(ArrayList permissions, ArrayList roles) {
      foreach (Permission p in permissions) {
        ITreeNode permissionNode = GetPermissionNode(p);
        if (permissionNode != null) {
          ITreeNode rolesNode = GetFolderNode(permissionNode, NodeTypesEnum.Roles);
          AddToRolesFolderNode(rolesNode, roles, false,false);
        }
      }
    }
    #endregion

    #region Permission events
    /// <summary>
    /// Opens the properties dialog for the role selected first in the permissions tree, then
    /// repeats the change in the other trees. Any exception is swallowed, but the finally block
    /// always restores the ready state, even on the early return for an empty selection.
    /// </summary>
    private void Command_Permission_Properties() {
      try {
        DWFormsUtilities.SetClientBusy();
        ITreeNodeCollection nodeCollection = m_refPermissionsListDocTree.GetSelection();
        if (nodeCollection.Count == 0) {
          return;
        }

        ITreeNodeExt2 selectedNode = nodeCollection[0] as ITreeNodeExt2;
        // Only role nodes are handled; selecting a permission or a folder does nothing.
        if (m_refDWCoreObject.IsRole(selectedNode.UserData)) {
          RoleProperties(selectedNode);
          Command_Permission_Properties2(selectedNode.UserData);
        }
      }
      catch {
      }
      finally {
        DWFormsUtilities.SetClientReady();
      }
    }
  
    /// <summary>
    /// Removes each selected role entry from its permission. The confirmer runs first, and a
    /// refusal leaves everything unchanged.
    /// </summary>
    private void Command_Permission_Delete() {
      try {
        DWFormsUtilities.SetClientBusy();
        ITreeNodeCollection nodeCollection = m_refPermissionsListDocTree.GetSelection();

        if (!m_refDeleteConfirmer.ConfirmDelete_PermissionTree(nodeCollection)) {
          return;
        }

        foreach (ITreeNode node in nodeCollection) {
          try {
            // Node.Parent.Parent is the permission node, because a role entry sits in that
            // permission's Roles folder. The assignment is removed in the core first, then in the
            // roles tree, and last in this tree.
            m_refDWCoreObject.UnassignPermissionFromRole(((node.Parent.Parent as ITreeNode).UserData as Permission), node.UserData);
            Command_Permission_Delete2((node.Parent.Parent as ITreeNode).UserData as Permission, node.UserData);
            m_refPermissionsListDocTree.RemoveNode(node.ID, true);
          }
          catch (Exception) {
          }
        }
      }
      finally {
        DWFormsUtilities.SetClientReady();
      }
    }

    /// <summary>
    /// Lets the user assign roles to, and unassign roles from, the selected permissions through one
    /// dialog. The selection can hold permission nodes or Roles folder nodes. The dialog shows the
    /// union of roles already assigned and the roles still available; unselected roles are
    /// unassigned per node, and selected roles are assigned to all collected permissions.
    /// </summary>
    private void Command_Permission_AssignToRole() {
      Permission p;
      ArrayList permissions = new ArrayList();
      ArrayList unassignedRoles = null;
      ArrayList allNotAssignedRoles = new ArrayList();
      ArrayList assignedRoles = null;
      ArrayList allAssignedRoles = new ArrayList();
      Hashtable roles = new Hashtable();
      // The flag is overwritten on each pass of the loop, so the last selected node alone decides
      // which branch runs later. For example, selecting a permission node and then a Roles folder
      // gives false.
      Boolean RootSelected = false;
      try {
        DWFormsUtilities.SetClientBusy();
        ITreeNodeCollection nodeCollection = m_refPermissionsListDocTree.GetSelection();

        for (int i = 0; i < (nodeCollection).Count; i++) {
          if (((nodeCollection[i] as ITreeNodeExt2).UserData) is Permission) {
            p = (nodeCollection[i] as ITreeNodeExt2).UserData as Permission;
            RootSelected = true;
          }
          else {
            // A node that is not a permission is taken to be a Roles folder whose parent holds the
            // permission.
            p = ((((nodeCollection[i] as ITreeNodeExt2).Parent) as ITreeNodeExt2).UserData) as Permission;
            RootSelected = false;
          }

          unassignedRoles = m_refDWCoreObject.GetPermissionUnassignedRoles(p);
          // Only permissions that still have unassigned roles go into the list passed to
          // AssignPermissionsToRoles later.
          if (unassignedRoles.Count > 0) {
            if (!permissions.Contains(p)) {
              permissions.Add(p);
            }

            foreach (object role in unassignedRoles) {
              if (!allNotAssignedRoles.Contains(role)) {
                allNotAssignedRoles.Add(role);
              }
            }
          }
          assignedRoles = m_refDWCoreObject.GetPermissionRoles(p);
          foreach (object role in assignedRoles) {
            if (!allAssignedRoles.Contains(role)) {
              allAssignedRoles.Add(role);
            }
          }

        }
        // A role assigned to one selected permission but free on another is removed from the
        // available list. For example, assigned {A} and unassigned {A, B} leave only B as
        // available.
        foreach (object role in allAssignedRoles) {
          if (allNotAssignedRoles.Contains(role)) {
            allNotAssignedRoles.Remove(role);
          }
        }
        // The dialog reads the two role lists from these keys.
        roles.Add("assigned", allAssignedRoles);
        roles.Add("unassigned", allNotAssignedRoles);
        using (frmSelectNameDescriptionObjects dlg = new frmSelectNameDescriptionObjects(roles,
                                                                                         m_refDWCoreObject.GetDisplayName_AssignRoleDialog_Title(),
                                                                                         m_refDWCoreObject.GetDisplayName_AssignRoleDialog_AvailableObjects(),
                                                                                         m_refDWCoreObject.GetDisplayName_AssignRoleDialog_SelectedObjects(),
                                                                                         Images.Role)) {
          dlg.HelpClicked += new frmSelectNameDescriptionObjects.OnButtonHelp(frmSelectNameDescriptionObjects_OnButtonHelp);

          dlg.ShowSystemUsers = ShowSystemUser;

          // If the dialog is cancelled, nothing is changed; the finally block still restores the
          // ready state.
          if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK) {
            return;
          }

          m_refDWCoreObject.AssignPermissionsToRoles(permissions, dlg.SelectedObjects);


          if (RootSelected) {
            foreach (ITreeNode rootnode in nodeCollection) {
              foreach (ITreeNode node in rootnode.GetChilds(false)) {
                // The direct cast means every direct child of a selected permission node must hold
                // a NodeTypesEnum, or unboxing throws.
                if ((NodeTypesEnum)node.UserData == NodeTypesEnum.Roles) {
                  foreach (object unselectedRole in dlg.UnSelectedObjects) {
                    try {
                      m_refDWCoreObject.UnassignPermissionFromRole((((node.Parent) as ITreeNode).UserData as Permission), unselectedRole);
                      // The child is removed by role name, so the tree's child names must match
                      // GetRoleName.
                      node.RemoveChild(m_refDWCoreObject.GetRoleName(unselectedRole), true);
                    }
                    catch (DWCoreDeleteAdminPermissionException ex) {
                      ShowDeleteAdminPermissionWarning(ex.Message);
                    }
                  }
                  // Adds the selected roles that are not yet under this folder; roles already
                  // present are skipped.
                  AddToRolesFolderNode(node, dlg.SelectedObjects, false, false);
                }
              }
            }
          }
          else {
            foreach (ITreeNode node in nodeCollection) {
              foreach (object unselectedRole in dlg.UnSelectedObjects) {
                try {
                  m_refDWCoreObject.UnassignPermissionFromRole((((node.Parent) as ITreeNode).UserData as Permission), unselectedRole);
                  node.RemoveChild(m_refDWCoreObject.GetRoleName(unselectedRole), true);
                }
                catch (DWCoreDeleteAdminPermissionException ex) {
                  ShowDeleteAdminPermissionWarning(ex.Message);
                }
              }
              AddToRolesFolderNode(node, dlg.SelectedObjects, false, false);
            }
          }

          // Repeats the new assignments under the Permissions folders in the roles tree.
          Command_Permission_AssignToRole2(permissions, dlg.SelectedObjects);
        }
      }
      finally {
        DWFormsUtilities.SetClientReady();
      }
    }

    /// <summary>
    /// Redraws every matching role node in the permissions tree's GetNodes(2, 2) result, then the
    /// role's own top node in the roles tree.
    /// </summary>
    private void Command_Permission_Properties2(object role) {
      Guid roleid = m_refDWCoreObject.GetRoleID(role);
      ITreeNodeCollection nodeCollection = m_refPermissionsListDocTree.GetNodes(2, 2);
      foreach (ITreeNode node in nodeCollection) {
        if (m_refDWCoreObject.GetRoleID(node.UserData) == roleid) {
          RefreshNode_Role(node as ITreeNodeExt2, role);
        }
      }

      ITreeNode permissionNode = GetRoleNode(role);
      if (permissionNode != null) {
        RefreshNode_Role(permissionNode as ITreeNodeExt2, role);
      }
    }

    /// <summary>
    /// Removes one permission from the Permissions folder of a role in the roles tree, matching by
    /// permission ID. It returns if the role has no top node.
    /// </summary>
    private void Command_Permission_Delete2(Permission p, object role) {
      ITreeNode roleNode = GetRoleNode(role);
      if (roleNode == null) {
        return;
      }

      ITreeNode permissionsNode = GetFolderNode(roleNode, NodeTypesEnum.Permissions);
      INodeCollection permissionNodes = permissionsNode.GetChilds(true);
      foreach (ITreeNode node in permissionNodes) {
        if ((node.UserData as Permission).ID == p.ID) {
          m_refRolesListDocTree.RemoveNode(node.ID, true);
          break;
        }
      }
    }

    /// <summary>
    /// Adds the permissions under each role's Permissions folder in the roles tree.
    /// CreateNode_Permission gets the role too, and roles without a top node are skipped.
    /// </summary>
    private void Command_Permission_AssignToRole2(ArrayList permissions, ArrayList roles) {
      foreach (object role in roles) {
        ITreeNode roleNode = GetRoleNode(role);
        if (roleNode != null) {
          ITreeNode permissionsNode = GetFolderNode(roleNode, NodeTypesEnum.Permissions);
          AddToPermissionsFolderNode(permissionsNode, permissions, role);
        }
      }
    }
    #endregion

    #region About dialog and properties
    /// <summary>
    /// Shows an authorization object's name and description. The mode is set to View in both
    /// branches, so the dialog only displays, and its result is ignored.
    /// </summary>
    private void AuthorizationObjectProperties(ITreeNodeExt2 authorizationObjectNode) {
      AuthorizationObject ao = authorizationObjectNode.UserData as AuthorizationObject;

      FormMode mode = FormMode.Edit;
      if (!ao.IsStatic) {
        try {
          mode = FormMode.View;
        }
        catch (Exception ex) {
          UIExceptionHandler.ShowMessageBox(ex, m_refDialogIcon);
          return;
        }
      }
      else {
        mode = FormMode.View;
      }

      frmNameDescription frmNameDescription = new frmNameDescription(StringResource.Singleton.GetString("Cap_AuthorizationObjectProperties"), mode, m_refDWCoreObject.AuthorizationObjectNameMaximumLength, m_refDWCoreObject.AuthorizationObjectDescriptionMaximumLength, null);
      frmNameDescription.ObjectName = ao.Name;
      frmNameDescription.ObjectDescription = ao.Description;
      frmNameDescription.ShowDialog();
    }

    /// <summary>
    /// Edits a role's name, description and, if enabled, its ranking. The role is checked out
    /// before the dialog opens. After OK it is saved and checked in; after Cancel the checkout is
    /// undone. If checkout fails, an error is shown and no dialog opens.
    /// </summary>
    private void RoleProperties(ITreeNodeExt2 roleNode) {
      string roleNameOld = m_refDWCoreObject.GetRoleName(roleNode.UserData);
      string roleDescriptionOld = m_refDWCoreObject.GetRoleDescription(roleNode.UserData);

      // NOTE: if another (licensed) role management functionality subscribed to 
      // roles checkout/checkin - this line should be caught
      try {
        m_refDWCoreObject.CheckoutRole(roleNode.UserData);
      }
      catch (Exception ex) {
        UIExceptionHandler.ShowMessageBox(ex, m_refDialogIcon);
        return;
      }

      // Edit is the default; initial roles of the listed kinds stay in Edit, while non-initial
      // ones use Rename. An AleaRole or an unlisted role type keeps Edit.
      FormMode mode = FormMode.Edit;
      if (roleNode.UserData is RepositoryRole) {
        RepositoryRole repositoryRole = roleNode.UserData as RepositoryRole;
        if (!repositoryRole.IsInitial) {
          mode = FormMode.Rename;
        }
      }
      else if (roleNode.UserData is ProjectRole) {
        ProjectRole projectRole = roleNode.UserData as ProjectRole;
        if (!projectRole.IsInitial) {
          mode = FormMode.Rename;
        }
      }
      else if (roleNode.UserData is AleaRole) {
      }
      else if (roleNode.UserData is ReportingRole) {
        ReportingRole reportingRole = roleNode.UserData as ReportingRole;
        if (!reportingRole.IsInitial) {
          mode = FormMode.Rename;
        }
      }
      else if (roleNode.UserData is ApplicationBookingStoreRole) {
        ApplicationBookingStoreRole applicationBookingStoreRole = roleNode.UserData as ApplicationBookingStoreRole;
        if (!applicationBookingStoreRole.IsInitial) {
          mode = FormMode.Rename;
        }
      }

      // If an authorization object has the role's name and the same description, the dialog
      // becomes view-only, whatever was chosen above.
      if (m_refDWCoreObject.m_refDWCoreRoot.AuthorizationObjects.ContainsName(roleNameOld)) {
        AuthorizationObject ao = m_refDWCoreObject.m_refDWCoreRoot.AuthorizationObjects[roleNameOld];
        if (ao.Description == roleDescriptionOld) {
          mode = FormMode.View;
        }
      }

      // The ranking form is used only when the core reports that role ranking is shown. Otherwise
      // the plain name/description form is used.
      if (m_refDWCoreObject.ShowRoleRanking()) {
        frmNameDescriptionRanking frmNameDescriptionRanking = new frmNameDescriptionRanking(m_refDWCoreObject.GetDialogTitleText_RoleProperties(), mode, m_refDWCoreObject.GetAvailableRoleNames(roleNameOld), m_refDWCoreObject.GetRolePropertyNameMaximumLength(), m_refDWCoreObject.GetRolePropertyDescriptionMaximumLength(), null);
        frmNameDescriptionRanking.ObjectName = roleNameOld;
        frmNameDescriptionRanking.ObjectDescription = roleDescriptionOld;
        frmNameDescriptionRanking.Ranking = m_refDWCoreObject.GetRoleRanking(roleNode.UserData);
        if (frmNameDescriptionRanking.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
          // The name, description and ranking are set before check-in, so the check-in carries the
          // edited values.
          m_refDWCoreObject.SetRoleNameDescription(roleNode.UserData, frmNameDescriptionRanking.ObjectName, frmNameDescriptionRanking.ObjectDescription);
          m_refDWCoreObject.SetRoleRanking(roleNode.UserData, frmNameDescriptionRanking.Ranking);
          try {
            m_refDWCoreObject.CheckinRole(roleNode.UserData);
            RefreshNode_Role(roleNode, roleNode.UserData);
          }
          catch (Exception ex) {
            UIExceptionHandler.ShowMessageBox(ex, m_refDialogIcon);
            // If check-in or refresh fails, the error is shown and the checkout is undone with
            // false, unlike the true passed on Cancel.
            m_refDWCoreObject.UndoeCheckoutRole(roleNode.UserData, false);
          }
        }
        else {
          try {
            m_refDWCoreObject.UndoeCheckoutRole(roleNode.UserData, true);
          }
          catch (Exception ex) {
            UIExceptionHandler.ShowMessageBox(ex, m_refDialogIcon);
          }
        }
      }
      else {
        frmNameDescription frmNameDescription = new frmNameDescription(m_refDWCoreObject.GetDialogTitleText_RoleProperties(), mode, m_refDWCoreObject.GetAvailableRoleNames(roleNameOld), m_refDWCoreObject.GetRolePropertyNameMaximumLength(), m_refDWCoreObject.GetRolePropertyDescriptionMaximumLength(), null);
        frmNameDescription.ObjectName = roleNameOld;
        frmNameDescription.ObjectDescription = roleDescriptionOld;
        if (frmNameDescription.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
          m_refDWCoreObject.SetRoleNameDescription(roleNode.UserData, frmNameDescription.ObjectName, frmNameDescription.ObjectDescription);
          try {
            m_refDWCoreObject.CheckinRole(roleNode.UserData);
            RefreshNode_Role(roleNode, roleNode.UserData);
          }
          catch (Exception ex) {
            UIExceptionHandler.ShowMessageBox(ex, m_refDialogIcon);
            m_refDWCoreObject.UndoeCheckoutRole(roleNode.UserData, false);
          }
        }
        else {
          try {
            m_refDWCoreObject.UndoeCheckoutRole(roleNode.UserData, true);
          }
          catch (Exception ex) {
            UIExceptionHandler.ShowMessageBox(ex, m_refDialogIcon);
          }
        }
      }
    }
    #endregion

    #region private methods

    #region add nodes
    /// <summary>
    /// Adds authorization objects that are not yet children of the folder, and records each new one
    /// in m_AssignObjects. The loop stops early when the progress dialog's Stop flag or
    /// m_StopLoading is set. The progress bar advances once for each item processed, including
    /// items skipped as already present.
    /// </summary>
    private void AddToAuthorizationObjectsFolderNode(ITreeNode folderNode, ArrayList authorizationObjects) {
      INodeCollection nodes = folderNode.GetChilds(true);
      Boolean found = false;
      int counter = 0;
      foreach (AuthorizationObject authorizationObject in authorizationObjects) {
        if (m_Progress != null) {
          if (m_Progress.Stop || m_StopLoading)
            break;
        }
        else
        {
          if(m_StopLoading)
            break;
        }

        // SetTreeListUpdateFrequency sets how often pending UI messages are pumped during a long
        // load.
        if ((counter % SetTreeListUpdateFrequency(authorizationObjects.Count)) == 0) {
          System.Windows.Forms.Application.DoEvents();
        }
        
        found = false;
        foreach (ITreeNode node in nodes) {
          // Matching is by ID, so every existing child must hold an AuthorizationObject.
          if (authorizationObject.ID == (node.UserData as AuthorizationObject).ID) {
            found = true;
            break;
          }
        }
        
        if (!found) {
          CreateNode_AuthObject(folderNode as ITreeNodeExt2, authorizationObject,m_ShowRoleRanking);
          m_AssignObjects.Add(authorizationObject);
        }
        
        if (m_Progress != null) {
            m_Progress.PerformStep();
        }
      }
    }

    /// <summary>
    /// Creates a role node only for roles whose ID is not among the folder's current children. For
    /// example, roles [A, B] with A already present create only B. Both flags are passed unchanged
    /// to CreateNode_Role.
    /// </summary>
    private void AddToRolesFolderNode(ITreeNode folderNode, ArrayList roles,Boolean showRoleRanking, Boolean AuthObjTab) {
      INodeCollection nodes = folderNode.GetChilds(true);
      Boolean found = false;
      Guid roleId;
      foreach (object role in roles) {
        roleId = m_refDWCoreObject.GetRoleID(role);

        found = false;
        foreach (ITreeNode node in nodes) {
          if (m_refDWCoreObject.GetRoleID(node.UserData) == roleId) {
            found = true;
            break;
          }
        }

        if (!found) {
          CreateNode_Role(folderNode as ITreeNodeExt2, role, showRoleRanking, AuthObjTab);
        }
      }
    }

    /// <summary>
    /// Creates permission nodes for permissions whose ID is not yet a child, and passes the owning
    /// role and the ranking flag on to CreateNode_Permission.
    /// </summary>
    private void AddToPermissionsFolderNode(ITreeNode folderNode, ArrayList permissions, object objrole) {
      INodeCollection nodes = folderNode.GetChilds(true);
      Boolean found = false;
      foreach (Permission permission in permissions) {
        found = false;
        foreach (ITreeNode node in nodes) {
          if (permission.ID == (node.UserData as Permission).ID) {
            found = true;
            break;
          }
        }

        if (!found) {
          CreateNode_Permission(folderNode as ITreeNodeExt2, permission, objrole,m_ShowRoleRanking);
        }
      }
    }
    #endregion

    #region utilites
    /// <summary>
    /// Scans the nodes from GetNodes(0, 0) of the SSO objects tree and returns the first one whose
    /// ID matches, or null. Every node scanned must hold an AuthorizationObject.
    /// </summary>
    private ITreeNode GetAuthObjectNode(AuthorizationObject ao) {
      ITreeNodeCollection nodeCollection = m_refSsoObjectsListDocTree.GetNodes(0, 0);
      foreach (ITreeNode node in nodeCollection) {
        if ((node.UserData as AuthorizationObject).ID == ao.ID) {
          return node;
        }
      }

      return null;
    }

    /// <summary>
    /// Finds a role's top node in the roles tree by comparing the IDs from GetRoleID. It returns
    /// null if there is no match.
    /// </summary>
    private ITreeNode GetRoleNode(object  role) {
      Guid roleID = m_refDWCoreObject.GetRoleID(role);

      ITreeNodeCollection nodeCollection = m_refRolesListDocTree.GetNodes(0, 0);
      foreach (ITreeNode node in nodeCollection) {
        if (m_refDWCoreObject.GetRoleID(node.UserData) == roleID) {
          return node;
        }
      }

      return null;
    }

    /// <summary>
    /// Finds a permission's node in the permissions tree by ID. It returns null if there is no
    /// match, and assumes every scanned node holds a Permission.
    /// </summary>
    private ITreeNode GetPermissionNode(Permission p) {
      ITreeNodeCollection nodeCollection = m_refPermissionsListDocTree.GetNodes(0, 0);
      foreach (ITreeNode node in nodeCollection) {
        if ((node.UserData as Permission).ID == p.ID) {
          return node;
        }
      }

      return null;
    }

    /// <summary>
    /// Returns the first child found by GetChilds(1) that holds the given folder type, or null. The
    /// type check skips children that hold data objects instead of folder markers.
    /// </summary>
    private ITreeNode GetFolderNode(ITreeNode node, NodeTypesEnum nodeType) {
      INodeCollection childNodes = node.GetChilds(1);
      foreach (ITreeNode childNode in childNodes) {
        if (childNode.UserData is NodeTypesEnum && nodeType == (NodeTypesEnum)childNode.UserData) {
          return childNode;
        }
      }

      return null;
    }
    #endregion
    #endregion
  }
}
