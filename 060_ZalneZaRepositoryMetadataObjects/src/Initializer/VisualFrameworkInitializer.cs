/*
 * Gives a visual framework its default master, view and administrator roles, with no designer role
 * and no project initialization step. InitializeRoles finds roles by upper-cased name and creates
 * missing view or administrator roles. It creates the master role only when the framework has
 * neither roles nor user permissions, with ids taken from the visual framework permission mapping.
 * It then adds the user to the three roles and, when the authorization object for every SSO user
 * exists, adds that object to the view role as well. Every added object is checked in at once, and
 * existing entries are not added again.
 */
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects.Initializer
{
    internal class VisualFrameworkInitializer : ObjectInitializer<VisualFramework>
    {
        public VisualFrameworkInitializer(VisualFramework visualFramework)
            : base(visualFramework) { }

        public override void Initialize()
        {
            if (BaseObject == null || !BaseObject.IsValid) return;
            InitializeRoles(CurrentUser);
        }

        public void InitializeRoles(UserDescriptor user)
        {
            if (BaseObject == null || !BaseObject.IsValid) return;

            var currentUserServiceId = user.Id;

            var masterRole = BaseObject.VisualFrameworkRoles.FirstOrDefault(
                r => r.Name.ToUpper() == DefaultProjectOrModelRole.MasterRole.Name.ToUpper());
            // A framework that already has some roles but none named master leaves masterRole
            // null, and the assignment below then skips it.
            if (BaseObject.VisualFrameworkRoles.Count == 0 && BaseObject.VisualFrameworkUserPermissions.Count == 0)
            {
                var vfPermissionIds = BaseObject.Repository.Data.GetRolePermissionMappings(
                    RolePermissionMappingMode.MasterRole,
                 PermissionTypeID.VisualFrameworkPermission, currentUserServiceId);
                masterRole = CreateRole(DefaultProjectOrModelRole.MasterRole, null, vfPermissionIds);
            }

            var viewRole = BaseObject.VisualFrameworkRoles.FirstOrDefault(
                r => r.Name.ToUpper() == DefaultProjectOrModelRole.ViewRole.Name.ToUpper());
            // Unlike the modeling model's view role, this one starts with no authorization
            // objects; the every-user object is added at the end instead.
            if (viewRole == null)
                viewRole = CreateRole(DefaultProjectOrModelRole.ViewRole, null,
                    new System.Collections.Generic.List<ObjectId> { PermissionID.ObjectPermission.View });

            var adminRole = BaseObject.VisualFrameworkRoles.FirstOrDefault(
                r => r.Name.ToUpper() == DefaultProjectOrModelRole.AdministratorRole.Name.ToUpper());
            if (adminRole == null)
                adminRole = CreateRole(DefaultProjectOrModelRole.AdministratorRole, null,
                    new System.Collections.Generic.List<ObjectId>
                    {
                        PermissionID.ObjectPermission.Administer,
                        PermissionID.ObjectPermission.View
                    });

            AssignUserToRole(user, masterRole);
            AssignUserToRole(user, viewRole);
            AssignUserToRole(user, adminRole);

            // By default everyone has view permission on any visual framework objects
            var everyUserRole = Project.Metadata.AuthorizationObjects.TryGet(DefaultAuthorizationObjectID.EverySSOUser);
            // TryGet gives null when the object is not defined, and then no one beyond the current
            // user is added to the view role.
            if (everyUserRole != null)
                AssignUserToRole(everyUserRole.Id, viewRole);
        }

        protected override Project Project
        {
            get { return BaseObject.Project; }
        }

        /// <summary>
        /// Adds a role with ChildOrder 0, flagged initial and static after checkin, and checks it
        /// in before its children. Authorization objects and permissions are then each added and
        /// checked in, with each permission flagged static; null sequences are skipped.
        /// </summary>
        private VisualFrameworkRole CreateRole(DefaultProjectOrModelRole roleSettings,
            System.Collections.Generic.IEnumerable<ObjectId> authorizationObjects,
            System.Collections.Generic.IEnumerable<ObjectId> permissions)
        {
            var role = BaseObject.VisualFrameworkRoles.Add();
            role.Name = roleSettings.Name;
            role.Description = roleSettings.Description;
            role.ChildOrder = 0;
            role.SetAsInitialAfterCheckin = true;
            role.SetAsStaticAfterCheckin = true;
            CheckinObject(role);
            if (authorizationObjects != null)
                foreach (var authObjId in authorizationObjects)
                {
                    var roleAuthObj =
                        role.VisualFrameworkRoleAuthorizationObjects.Add();
                    roleAuthObj.AuthorizationObjectID = authObjId;
                    CheckinObject(roleAuthObj);
                }
            if (permissions != null)
                foreach (var permissionId in permissions)
                {
                    var permission = role.VisualFrameworkRolePermissions.Add();
                    permission.PermissionID = permissionId;
                    permission.SetAsStaticAfterCheckin = true;
                    CheckinObject(permission);
                }
            return role;
        }

        private void AssignUserToRole(UserDescriptor user, VisualFrameworkRole role)
        {
            // A null user is ignored; otherwise the work is passed on by the user's authorization
            // object id.
            if (user == null) return;
            AssignUserToRole(user.AuthObjId, role);
        }

        private void AssignUserToRole(ObjectId authObjId, VisualFrameworkRole role)
        {
            // Does nothing for a null or empty id or a null role. The id is added only when the
            // role does not list it yet, so the user and the every-user object can both be
            // assigned without duplicates.
            if (ObjectId.IsNullOrEmpty(authObjId) || role == null) return;

            if (role.VisualFrameworkRoleAuthorizationObjects.All(
                o => o.AuthorizationObjectID != authObjId))
            {
                var roleAuthObj = role.VisualFrameworkRoleAuthorizationObjects.Add();
                roleAuthObj.AuthorizationObjectID = authObjId;
                CheckinObject(roleAuthObj);
            }
        }
    }
}
