/*
 * Sets up the default roles of a dashboard catalog and puts one user into three of them.
 * Initialize first runs the project initializer if the owning project is not yet inserted, then
 * calls InitializeRoles for the current user. InitializeRoles reuses roles already on the catalog
 * and creates the missing ones through CreateRole. It then adds the user's authorization object to
 * the master, viewer and administrator roles. Both entry points do nothing when the catalog is
 * null or not valid.
 */
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects.Initializer
{
    /// <summary>
    /// Creates the default roles of a dashboard catalog (master, viewer, administrator, designer) and
    /// adds the given user to the master, viewer and administrator roles.
    /// </summary>
    internal class DashboardCatalogInitializer : ObjectInitializer<DashboardCatalog>
    {
        public DashboardCatalogInitializer(DashboardCatalog dashboardCatalog)
            : base(dashboardCatalog) { }

        protected override Project Project
        {
            get { return BaseObject.Project; }
        }

        public override void Initialize()
        {
            if (BaseObject == null || !BaseObject.IsValid) return;
            // An uninserted project gets its own initializer run before any catalog role is
            // created.
            if (!Project.IsInserted)
                new ProjectInitializer(Project).Initialize();
            InitializeRoles(CurrentUser);
        }

        public void InitializeRoles(UserDescriptor user)
        {
            if (BaseObject == null || !BaseObject.IsValid) return;

            // Throwing is switched off only for the two indexer lookups, and the earlier setting
            // is put back afterwards. A missing authorization object can then come back as null,
            // which OtherThan accepts.
            var savedThrowsException = Project.Repository.IndexerThrowsException;
            Project.Repository.IndexerThrowsException = false;
            var designerAuthObj = Project.Repository.AuthorizationObjects[DefaultAuthorizationObjectID.ReportDesigner];
            var viewerAuthObj = Project.Repository.AuthorizationObjects[DefaultAuthorizationObjectID.ReportViewer];
            Project.Repository.IndexerThrowsException = savedThrowsException;

            // A new master role is made only for a catalog with no roles and no user permissions
            // yet. Otherwise an existing one is reused; if there is none, masterRole stays null
            // and AssignUserToRole skips it. Its permissions are the repository's master-role
            // mappings for dashboard permissions and this user.
            var masterRole = FindRole(DefaultProjectOrModelRole.MasterRole);
            if (BaseObject.DashboardCatalogRoles.Count == 0 && BaseObject.DashboardCatalogUserPermissions.Count == 0)
                masterRole = CreateRole(DefaultProjectOrModelRole.MasterRole, null,
                    BaseObject.Repository.Data.GetRolePermissionMappings(RolePermissionMappingMode.MasterRole, PermissionTypeID.DashboardPermission, user.Id));

            // Each role is created only when no role of that name exists. Viewer and designer
            // start with the shared viewer or designer authorization object, and administrator
            // starts with none.
            var viewRole = FindRole(DefaultProjectOrModelRole.ViewRole) ?? CreateRole(DefaultProjectOrModelRole.ViewRole,
                OtherThan(viewerAuthObj, user), new List<ObjectId> { PermissionID.ObjectPermission.View });
            var adminRole = FindRole(DefaultProjectOrModelRole.AdministratorRole) ?? CreateRole(DefaultProjectOrModelRole.AdministratorRole,
                null, new List<ObjectId> { PermissionID.ObjectPermission.Administer, PermissionID.ObjectPermission.View });
            if (FindRole(DefaultProjectOrModelRole.DesignerRole) == null)
                CreateRole(DefaultProjectOrModelRole.DesignerRole, OtherThan(designerAuthObj, user),
                    new List<ObjectId> { PermissionID.ObjectPermission.View, PermissionID.ObjectPermission.Edit, PermissionID.ObjectPermission.Delete });

            AssignUserToRole(user, masterRole);
            AssignUserToRole(user, viewRole);
            AssignUserToRole(user, adminRole);
        }

        private DashboardCatalogRole FindRole(DefaultProjectOrModelRole roleSettings)
        {
            // Both names are upper-cased, so a stored role named "viewer" matches settings named
            // "Viewer".
            return BaseObject.DashboardCatalogRoles.FirstOrDefault(r => r.Name.ToUpper() == roleSettings.Name.ToUpper());
        }

        /// <summary>
        /// Returns an empty list when the authorization object is null or is the user's own,
        /// otherwise a one-element list, so the user's object is never added here.
        /// </summary>
        private static List<ObjectId> OtherThan(AuthorizationObject authObj, UserDescriptor user)
        {
            var ids = new List<ObjectId>();
            if (authObj != null && authObj.Id != user.AuthObjId)
                ids.Add(authObj.Id);
            return ids;
        }

        /// <summary>
        /// The role is checked in before its authorization-object and permission rows are added.
        /// Each row is checked in as it is created, and a null list adds none. Only permission rows
        /// are marked static after check-in.
        /// </summary>
        private DashboardCatalogRole CreateRole(DefaultProjectOrModelRole roleSettings, IEnumerable<ObjectId> authorizationObjects, IEnumerable<ObjectId> permissions)
        {
            var role = BaseObject.DashboardCatalogRoles.Add();
            role.Name = roleSettings.Name;
            role.Description = roleSettings.Description;
            role.ChildOrder = 0;
            role.SetAsInitialAfterCheckin = true;
            role.SetAsStaticAfterCheckin = true;
            CheckinObject(role);
            if (authorizationObjects != null)
                foreach (var authObjId in authorizationObjects)
                {
                    var roleAuthObj = role.DashboardCatalogRoleAuthorizationObjects.Add();
                    roleAuthObj.AuthorizationObjectID = authObjId;
                    CheckinObject(roleAuthObj);
                }
            if (permissions != null)
                foreach (var permissionId in permissions)
                {
                    var permission = role.DashboardCatalogRolePermissions.Add();
                    permission.PermissionID = permissionId;
                    permission.SetAsStaticAfterCheckin = true;
                    CheckinObject(permission);
                }
            return role;
        }

        /// <summary>
        /// Adds the user's authorization object only when the role has no entry with that id, so
        /// repeated calls leave a single entry; a null role is ignored.
        /// </summary>
        private void AssignUserToRole(UserDescriptor user, DashboardCatalogRole role)
        {
            if (role == null) return;
            if (role.DashboardCatalogRoleAuthorizationObjects.All(a => a.AuthorizationObjectID != user.AuthObjId))
            {
                var roleAuthObj = role.DashboardCatalogRoleAuthorizationObjects.Add();
                roleAuthObj.AuthorizationObjectID = user.AuthObjId;
                CheckinObject(roleAuthObj);
            }
        }
    }
}
