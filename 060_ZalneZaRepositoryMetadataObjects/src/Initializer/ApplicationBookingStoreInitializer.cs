/*
 * Seeds the default roles on a valid application booking store for one user. Master, view and
 * administrator roles are each found by name, ignoring case, or created. No role receives
 * authorization objects at creation; the user's authorization object is then attached to all
 * three.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects.Initializer
{
  internal class ApplicationBookingStoreInitializer : ObjectInitializer<ApplicationBookingStore>
  {
    public ApplicationBookingStoreInitializer(ApplicationBookingStore applicationBookingStore)
      : base(applicationBookingStore)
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
      // Uses the base class's current user; InitializeRoles can be called with another user.
      InitializeRoles(CurrentUser);
    }

    public void InitializeRoles(Contracts.DataContracts.UserDescriptor user)
    {
      if (BaseObject == null || !BaseObject.IsValid)
        return;

      // user.Id only selects the master-role permission mappings; membership uses user.AuthObjId.
      ObjectId id = user.Id;

      // Master role
      ApplicationBookingStoreRole masterRole = BaseObject.ApplicationBookingStoreRoles.FirstOrDefault(r => r.Name.ToUpper() == DefaultProjectOrModelRole.MasterRole.Name.ToUpper());
      // Created only when the store has no roles and no user permissions. For example, a store
      // holding just a view role leaves masterRole null, so the user gets no master assignment.
      if (BaseObject.ApplicationBookingStoreRoles.Count == 0 && BaseObject.ApplicationBookingStoreUserPermissions.Count == 0)
      {
        List<ObjectId> permissions = BaseObject.Repository.Data.GetRolePermissionMappings(Contracts.DataContracts.RolePermissionMappingMode.MasterRole, PermissionTypeID.ApplicationDataPermission, id);
        masterRole = CreateRole(DefaultProjectOrModelRole.MasterRole, null, permissions);
      }

      // View role
      ApplicationBookingStoreRole viewRole = BaseObject.ApplicationBookingStoreRoles.FirstOrDefault(r => r.Name.ToUpper() == DefaultProjectOrModelRole.ViewRole.Name.ToUpper());
      if (viewRole == null)
      {
        // The view role also grants parameter read and write, beyond plain object view.
        viewRole = CreateRole(DefaultProjectOrModelRole.ViewRole, null,
          new List<ObjectId>
          {
            PermissionID.ObjectPermission.View,
            PermissionID.ApplicationDataPermission.ParametersRead,
            PermissionID.ApplicationDataPermission.ParameterWrite
          });
      }

      // Admin role
      ApplicationBookingStoreRole adminRole = BaseObject.ApplicationBookingStoreRoles.FirstOrDefault(r => r.Name.ToUpper() == DefaultProjectOrModelRole.AdministratorRole.Name.ToUpper());
      if (adminRole == null)
      {
        // The administrator role grants administer and view only.
        adminRole = CreateRole(DefaultProjectOrModelRole.AdministratorRole, null, 
          new List<ObjectId>
          { 
            PermissionID.ObjectPermission.Administer, 
            PermissionID.ObjectPermission.View 
          });
      }

      AssignUserToRole(user, masterRole);
      AssignUserToRole(user, viewRole);
      AssignUserToRole(user, adminRole);
    }

    /// <summary>
    /// Checks the role in before adding children; null lists add nothing. Permission rows are
    /// marked static, authorization rows are not.
    /// </summary>
    private ApplicationBookingStoreRole CreateRole(DefaultProjectOrModelRole roleSettings, IEnumerable<ObjectId> authorizationObjects, IEnumerable<ObjectId> permissions)
    {
      ApplicationBookingStoreRole role = BaseObject.ApplicationBookingStoreRoles.Add();
      role.Name = roleSettings.Name;
      role.Description = roleSettings.Description;
      role.ChildOrder = 0;
      role.SetAsInitialAfterCheckin = true;
      role.SetAsStaticAfterCheckin = true;
      CheckinObject(role);

      if (authorizationObjects != null)
        foreach (ObjectId authObjId in authorizationObjects)
        {
          var authObj = role.ApplicationBookingStoreRoleAuthorizationObjects.Add();
          authObj.AuthorizationObjectID = authObjId;
          CheckinObject(authObj);
        }

      if (permissions != null)
        foreach (ObjectId permissionId in permissions)
        {
          var permission = role.ApplicationBookingStoreRolePermissions.Add();
          permission.PermissionID = permissionId;
          permission.SetAsStaticAfterCheckin = true;
          CheckinObject(permission);
        }

      return role;
    }

    private void AssignUserToRole(Contracts.DataContracts.UserDescriptor user, ApplicationBookingStoreRole role)
    {
      if (role == null)
        return;

      ObjectId currentUserAuthObj = user.AuthObjId;
      // Adds the user's authorization object only when absent, so reruns create no duplicate row;
      // a null role is skipped above.
      if (role.ApplicationBookingStoreRoleAuthorizationObjects.All(a => a.AuthorizationObjectID != currentUserAuthObj))
      {
        ApplicationBookingStoreRoleAuthorizationObject authObj = role.ApplicationBookingStoreRoleAuthorizationObjects.Add();
        authObj.AuthorizationObjectID = currentUserAuthObj;
        CheckinObject(authObj);
      }
    }
  }
}
