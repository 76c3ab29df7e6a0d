/*
 * Prepares the security roles of a valid Model and adds a user to them. InitializeRoles looks
 * roles up by name ignoring case, creates a master role from the logon permission mappings only
 * when the model has neither roles nor user permissions, and creates view and administrator roles
 * when they are missing. Each created role, permission and membership is checked in through
 * CheckinObject as soon as it is filled in, and the user is then added to every role that exists.
 */
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects.Initializer
{
    internal class ModelInitializer:ObjectInitializer<Model>
    {
        public ModelInitializer(Model model)
            :base(model)
        {
        }

        public override void Initialize()
        {
            // Absent or invalid models are left untouched; roles are set up for CurrentUser.
            if (BaseObject == null || !BaseObject.IsValid)
            {
                return;
            }

            InitializeRoles(CurrentUser);
        }

        /// <summary>
        /// Add user to roles with FULL or VIEW Permissions
        /// </summary>
        public void InitializeRoles(UserDescriptor user)
        {
            if (BaseObject == null || !BaseObject.IsValid)
                return;

            var userAuthID = user.Id;
            // Both sides are upper-cased before comparing, so names that differ only in case
            // match.
            var masterRole = BaseObject.ModelRoles.FirstOrDefault(r => r.Name.ToUpper() == DefaultProjectOrModelRole.MasterRole.Name.ToUpper());

            // When the model has roles but none named as the master role, or has only user
            // permissions, masterRole stays null and the user gets no master-role membership.
            if (BaseObject.ModelRoles.Count == 0 && BaseObject.ModelUserPermissions.Count == 0)
            {
                //no roles, no user - lets use all permissions by the definition
                var permissions = BaseObject.Repository.Data.GetRolePermissionMappings(RolePermissionMappingMode.Logon, PermissionTypeID.ModelPermission, userAuthID);
                // The permissions come from the mappings for the user's Id in logon mode, while
                // membership later uses the user's AuthObjId.
                masterRole = CreateRole(DefaultProjectOrModelRole.MasterRole, null, permissions);
            }

            var viewRole = BaseObject.ModelRoles.FirstOrDefault(r => r.Name.ToUpper() == DefaultProjectOrModelRole.ViewRole.Name.ToUpper());
            // A new view role gets only the View permission; an existing one keeps whatever
            // permissions it already has.
            if (viewRole == null)
                viewRole = CreateRole(DefaultProjectOrModelRole.ViewRole, null, new[] { PermissionID.ObjectPermission.View });

            var administratorRole = BaseObject.ModelRoles.FirstOrDefault(r => r.Name.ToUpper() == DefaultProjectOrModelRole.AdministratorRole.Name.ToUpper());
            if (administratorRole == null)
                administratorRole = CreateRole(DefaultProjectOrModelRole.AdministratorRole, null, new[] { PermissionID.ObjectPermission.Administer, PermissionID.ObjectPermission.View });

            AssignUserToRole(user, masterRole);
            AssignUserToRole(user, viewRole);
            AssignUserToRole(user, administratorRole);
        }

        protected override Project Project
        {
            get
            {
                return BaseObject.Project;
            }
        }

        private ModelRole CreateRole(DefaultProjectOrModelRole roleSettings, IEnumerable<ObjectId> authorizationObjects, IEnumerable<ObjectId> permissions)
        {
            // The role is checked in before its authorization objects and permissions are added,
            // and each of those is then checked in on its own.
            ModelRole result = BaseObject.ModelRoles.Add();
            result.Name = roleSettings.Name;
            result.Description = roleSettings.Description;
            result.ChildOrder = 0;
            result.SetAsInitialAfterCheckin = true;
            result.SetAsStaticAfterCheckin = true;
            CheckinObject(result);

            // Either list may be null, which skips that step; InitializeRoles always passes null
            // for authorization objects.
            if (authorizationObjects!=null)
            foreach (var authorizationObject in authorizationObjects)
            {
                var auth=result.ModelRoleAuthorizationObjects.Add();
                auth.AuthorizationObjectID = authorizationObject;
                CheckinObject(auth);
            }

            if (permissions != null)
            foreach (var permission in permissions)
            {
                var per = result.ModelRolePermissions.Add();
                per.PermissionID = permission;
                // Permissions are marked static after check-in, like the role itself;
                // authorization objects are not.
                per.SetAsStaticAfterCheckin = true;
                CheckinObject(per);
            }

            return result;
        }

        /// <summary>
        /// Null roles are skipped, and a user whose AuthObjId is already linked is not added again,
        /// so running InitializeRoles twice adds no duplicate memberships or roles.
        /// </summary>
        private void AssignUserToRole(UserDescriptor user, ModelRole role)
        {
            if (role == null) return;
            var currentUserAuthObj = user.AuthObjId;
            if (!role.ModelRoleAuthorizationObjects.Any(existing=>existing.AuthorizationObjectID == currentUserAuthObj))
            {
                var authObj = role.ModelRoleAuthorizationObjects.Add();
                authObj.AuthorizationObjectID = currentUserAuthObj;
                CheckinObject(authObj);
            }
        }
    }
}
