/*
 * Gives a modeling model its default roles and makes sure the given user holds master, view and
 * administrator. Initialize first runs the project initializer when the owning project is not yet
 * inserted, then calls InitializeRoles. InitializeRoles finds each default role by its upper-cased
 * name. It creates any missing view, administrator or designer role through CreateRole, but
 * creates the master role only when the model has neither roles nor user permissions. It then adds
 * the user's authorization object through AssignUserToRole. Every object added is passed to
 * CheckinObject right away, and found roles are reused rather than added again.
 */
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects.Initializer
{
    internal class ModelingModelInitializer : ObjectInitializer<ModelingModel>
    {
        public ModelingModelInitializer(ModelingModel modelingModel)
            : base(modelingModel) { }

        protected override Project Project
        {
            get { return BaseObject.Project; }
        }

        public override void Initialize()
        {
            if (BaseObject == null || !BaseObject.IsValid) return;
            // The owning project is set up first when it has not been inserted yet, so its own
            // initialization is finished before this model's roles are built on it.
            if (!Project.IsInserted)
            {
                var projInitializer = new ProjectInitializer(Project);
                projInitializer.Initialize();
            }
            InitializeRoles(CurrentUser);
        }

        public void InitializeRoles(UserDescriptor user)
        {
            if (BaseObject == null || !BaseObject.IsValid) return;

            var currentUserAuthObj = user.AuthObjId;
            var currentUserServiceId = user.Id;
            // Turns off the repository indexer's throwing for the two lookups below, so that the
            // null checks further down can handle a missing default authorization object; the
            // saved setting is put back right after.
            var savedThrowsException = Project.Repository.IndexerThrowsException;
            Project.Repository.IndexerThrowsException = false;
            var reportDesignerAuthorizationObject =
                Project.Repository.AuthorizationObjects[DefaultAuthorizationObjectID.ReportDesigner];
            var reportViewerAuthorizationObject =
                Project.Repository.AuthorizationObjects[DefaultAuthorizationObjectID.ReportViewer];
            Project.Repository.IndexerThrowsException = savedThrowsException;

            // Names are compared upper-cased, so "Master" and "MASTER" match; FirstOrDefault gives
            // null when no role has the name.
            var masterRole = BaseObject.ModelingModelRoles.FirstOrDefault(
                r => r.Name.ToUpper() == DefaultProjectOrModelRole.MasterRole.Name.ToUpper());
            // The master role is created only for a model with no roles and no user permissions at
            // all. Its permission ids come from the master-role mapping for modeling service
            // permissions and the user's service id. If other roles exist but none is named
            // master, masterRole stays null and AssignUserToRole skips it.
            if (BaseObject.ModelingModelRoles.Count == 0 && BaseObject.ModelingModelUserPermissions.Count == 0)
            {
                var mmPermissionIds = BaseObject.Repository.Data.GetRolePermissionMappings(
                    RolePermissionMappingMode.MasterRole,
                 PermissionTypeID.ModelingServicePermission, currentUserServiceId);
                masterRole = CreateRole(DefaultProjectOrModelRole.MasterRole, null, mmPermissionIds);
            }

            var viewRole = BaseObject.ModelingModelRoles.FirstOrDefault(
                r => r.Name.ToUpper() == DefaultProjectOrModelRole.ViewRole.Name.ToUpper());
            if (viewRole == null)
            {
                var authObjetcs =
                    new System.Collections.Generic.List<ObjectId>();
                // The report viewer object is attached only when it exists and is not the user's
                // own authorization object; the user's object is added by AssignUserToRole below,
                // and this check keeps it from being listed twice.
                if (reportViewerAuthorizationObject != null && reportViewerAuthorizationObject.Id != currentUserAuthObj)
                    authObjetcs.Add(reportViewerAuthorizationObject.Id);

                viewRole = CreateRole(DefaultProjectOrModelRole.ViewRole, authObjetcs,
                    new System.Collections.Generic.List<ObjectId> { PermissionID.ObjectPermission.View });
            }

            var adminRole = BaseObject.ModelingModelRoles.FirstOrDefault(
                r => r.Name.ToUpper() == DefaultProjectOrModelRole.AdministratorRole.Name.ToUpper());
            if (adminRole == null)
                adminRole = CreateRole(DefaultProjectOrModelRole.AdministratorRole, null,
                    new System.Collections.Generic.List<ObjectId>
                    {
                        PermissionID.ObjectPermission.Administer,
                        PermissionID.ObjectPermission.View
                    });

            var designerRole = BaseObject.ModelingModelRoles.FirstOrDefault(
                r => r.Name.ToUpper() == DefaultProjectOrModelRole.DesignerRole.Name.ToUpper());
            if (designerRole == null)
            {
                var authObjects =
                    new System.Collections.Generic.List<ObjectId>();
                if (reportDesignerAuthorizationObject != null &&
                    reportDesignerAuthorizationObject.Id != currentUserAuthObj)
                    authObjects.Add(reportDesignerAuthorizationObject.Id);

                // The designer role gets View, Edit and Delete plus the report designer object;
                // its result is not kept, and the user is not assigned to it below.
                CreateRole(DefaultProjectOrModelRole.DesignerRole, authObjects,
                    new System.Collections.Generic.List<ObjectId>
                    {
                        PermissionID.ObjectPermission.View,
                        PermissionID.ObjectPermission.Edit,
                        PermissionID.ObjectPermission.Delete
                    });
            }

            // Each call does nothing for a null role and adds the user only where the role does
            // not already list the user's authorization object, so running this again adds no
            // duplicates.
            AssignUserToRole(user, masterRole);
            AssignUserToRole(user, viewRole);
            AssignUserToRole(user, adminRole);
        }

        /// <summary>
        /// Adds a role to the model with ChildOrder 0, flagged to become initial and static after
        /// checkin, and checks it in before adding children. Each authorization object and each
        /// permission is then added and checked in on its own, and each permission is also flagged
        /// static. A null sequence adds nothing of that kind.
        /// </summary>
        private ModelingModelRole CreateRole(DefaultProjectOrModelRole roleSettings,
            System.Collections.Generic.IEnumerable<ObjectId> authorizationObjects,
            System.Collections.Generic.IEnumerable<ObjectId> permissions)
        {
            var role = BaseObject.ModelingModelRoles.Add();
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
                        role.ModelingModelRoleAuthorizationObjects.Add();
                    roleAuthObj.AuthorizationObjectID = authObjId;
                    CheckinObject(roleAuthObj);
                }
            if (permissions != null)
                foreach (var permissionId in permissions)
                {
                    var permission = role.ModelingModelRolePermissions.Add();
                    permission.PermissionID = permissionId;
                    permission.SetAsStaticAfterCheckin = true;
                    CheckinObject(permission);
                }
            return role;
        }

        private void AssignUserToRole(UserDescriptor user, ModelingModelRole role)
        {
            if (role == null) return;
            var currentUserAuthObj = user.AuthObjId;

            // All is true on an empty collection, so a role with no authorization objects always
            // gets the user's one.
            if (role.ModelingModelRoleAuthorizationObjects.All(
                a => a.AuthorizationObjectID != currentUserAuthObj))
            {
                var roleAuthObj =
                    role.ModelingModelRoleAuthorizationObjects.Add();
                roleAuthObj.AuthorizationObjectID = currentUserAuthObj;
                CheckinObject(roleAuthObj);
            }
        }
    }
}
