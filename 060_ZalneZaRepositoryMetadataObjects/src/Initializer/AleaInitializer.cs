/*
 * Seeds the default roles on a valid Alea object for one user. Master, view, administrator, bulk
 * import and designer roles are each found by name, ignoring case, or created, and the user's
 * authorization object is then attached to master, view and administrator. Each new role and child
 * row is checked in as soon as it is filled in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects.Initializer
{
  internal class AleaInitializer : ObjectInitializer<Alea>
  {
    public AleaInitializer(Alea alea)
      : base(alea)
    {
    }

    protected override Project Project
    {
      get { return BaseObject.Project; }
    }

    public override void Initialize()
    {
      if (BaseObject == null || !BaseObject.IsValid)
        return;
      // Uses the base class's current user; callers can pass another user to InitializeRoles
      // directly.
      InitializeRoles(CurrentUser);
    }

    public void InitializeRoles(Contracts.DataContracts.UserDescriptor user)
    {
      if (BaseObject == null || !BaseObject.IsValid)
        return;

      ObjectId currentUserAuthObj = user.AuthObjId;
      ObjectId userId = user.Id;

      // The indexer setting is saved and switched off for the two default role lookups, whose
      // results are then null-checked; it is restored right after for other callers.
      bool thrw = Project.Repository.IndexerThrowsException;
      Project.Repository.IndexerThrowsException = false;

      AuthorizationObject reportDesignerRole = Project.Repository.AuthorizationObjects[DefaultAuthorizationObjectID.ReportDesigner];
      AuthorizationObject reportViewerRole = Project.Repository.AuthorizationObjects[DefaultAuthorizationObjectID.ReportViewer];

      Project.Repository.IndexerThrowsException = thrw;

      // Master role
      AleaRole masterRole = BaseObject.AleaRoles.FirstOrDefault(r => r.Name.ToUpper() == DefaultProjectOrModelRole.MasterRole.Name.ToUpper());
      // The master role is created only when the object has no roles and no user permissions; if
      // roles exist but none matches the master name, masterRole stays null and no master
      // assignment happens.
      if (BaseObject.AleaRoles.Count == 0 && BaseObject.AleaUserPermissions.Count == 0)
      {
        // The master role's permissions are this user's master-role mappings for Alea permissions.
        List<ObjectId> permissions = BaseObject.Repository.Data.GetRolePermissionMappings(Contracts.DataContracts.RolePermissionMappingMode.MasterRole, PermissionTypeID.AleaPermission, userId);
        masterRole = CreateRole(DefaultProjectOrModelRole.MasterRole, null, permissions);
      }

      // View role
      AleaRole viewRole = BaseObject.AleaRoles.FirstOrDefault(r => r.Name.ToUpper() == DefaultProjectOrModelRole.ViewRole.Name.ToUpper());
      if (viewRole == null)
      {
        List<ObjectId> authObjs = new List<ObjectId>();
        // AleaInternal is skipped when it is the user's own authorization object, which
        // AssignUserToRole adds afterwards.
        if(currentUserAuthObj != DefaultAuthorizationObjectID.AleaInternal) authObjs.Add(DefaultAuthorizationObjectID.AleaInternal);
        if (reportViewerRole != null && reportViewerRole.Id != currentUserAuthObj) authObjs.Add(reportViewerRole.Id);
        viewRole = CreateRole(DefaultProjectOrModelRole.ViewRole, authObjs, new List<ObjectId> { PermissionID.ObjectPermission.View });
      }

      // Admin role
      AleaRole adminRole = BaseObject.AleaRoles.FirstOrDefault(r => r.Name.ToUpper() == DefaultProjectOrModelRole.AdministratorRole.Name.ToUpper());
      if (adminRole == null)
      {
        List<ObjectId> authObjs = new List<ObjectId>();
        if (currentUserAuthObj != DefaultAuthorizationObjectID.AleaInternal) authObjs.Add(DefaultAuthorizationObjectID.AleaInternal);
        adminRole = CreateRole(DefaultProjectOrModelRole.AdministratorRole, authObjs, new List<ObjectId> { PermissionID.ObjectPermission.Administer, PermissionID.ObjectPermission.View, PermissionID.AleaPermission.AdministerAleaDatabase });
      }

      // The bulk import role gets no authorization objects or permissions, and the user is not
      // added to it.
      AleaRole bulkImportRole = BaseObject.AleaRoles.FirstOrDefault(r => r.Name.ToUpper() == DefaultProjectOrModelRole.BulkImportRole.Name.ToUpper());
      if (bulkImportRole == null)
      {
        CreateRole(DefaultProjectOrModelRole.BulkImportRole, null, null);
      }

      AleaRole designerRole = BaseObject.AleaRoles.FirstOrDefault(r => r.Name.ToUpper() == DefaultProjectOrModelRole.DesignerRole.Name.ToUpper());
      if (designerRole == null)
      {
        List<ObjectId> authObjs = new List<ObjectId>();
        // The designer role holds the report designer object, when found and not the user's own;
        // the user is not assigned to it.
        if (reportDesignerRole != null && reportDesignerRole.Id != currentUserAuthObj) authObjs.Add(reportDesignerRole.Id);

        CreateRole(DefaultProjectOrModelRole.DesignerRole, authObjs,
                   new List<ObjectId> { PermissionID.ObjectPermission.View, PermissionID.ObjectPermission.Edit, PermissionID.ObjectPermission.Delete, PermissionID.AleaPermission.WriteValues });
      }

      // A null masterRole is ignored inside AssignUserToRole.
      AssignUserToRole(user, masterRole);
      AssignUserToRole(user, viewRole);
      AssignUserToRole(user, adminRole);
    }

    /// <summary>
    /// Checks the role in before adding its children. Null lists add nothing. Every permission row
    /// is marked static, but among authorization rows only AleaInternal is.
    /// </summary>
    private AleaRole CreateRole(DefaultProjectOrModelRole roleSettings, IEnumerable<ObjectId> authorizationObjects, IEnumerable<ObjectId> permissions)
    {
      AleaRole role = BaseObject.AleaRoles.Add();
      role.Name = roleSettings.Name;
      role.Description = roleSettings.Description;
      role.ChildOrder = 0;
      role.SetAsInitialAfterCheckin = true;
      role.SetAsStaticAfterCheckin = true;
      CheckinObject(role);

      if (authorizationObjects != null)
        foreach (ObjectId authObjId in authorizationObjects)
        {
          var authObj = role.AleaRoleAuthorizationObjects.Add();
          authObj.AuthorizationObjectID = authObjId;
          if (authObjId == DefaultAuthorizationObjectID.AleaInternal)
          {
            authObj.SetAsStaticAfterCheckin = true;
          }
          CheckinObject(authObj);
        }

      if (permissions != null)
        foreach (ObjectId permissionId in permissions)
        {
          var permission = role.AleaRolePermissions.Add();
          permission.PermissionID = permissionId;
          permission.SetAsStaticAfterCheckin = true;
          CheckinObject(permission);
        }

      return role;
    }

    private void AssignUserToRole(Contracts.DataContracts.UserDescriptor user, AleaRole role)
    {
      if (role == null)
        return;

      ObjectId currentUserAuthObj = user.AuthObjId;
      // Adds the user's authorization object only if no row already has that id, so repeated runs
      // keep one row.
      if (role.AleaRoleAuthorizationObjects.All(a => a.AuthorizationObjectID != currentUserAuthObj))
      {
        AleaRoleAuthorizationObject authObj = role.AleaRoleAuthorizationObjects.Add();
        authObj.AuthorizationObjectID = currentUserAuthObj;
        CheckinObject(authObj);
      }
    }
  }
}
