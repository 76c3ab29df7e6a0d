/*
 * Seeds a newly inserted application planning with default roles and makes the given user a member
 * of each. If the planning has neither roles nor user permissions, it creates a master role whose
 * permissions are the administrator mappings for planning permissions. View and administrator
 * roles are then created only if no role with that name exists, compared case-insensitively. Each
 * role and each child row is checked in right after it is added.
 */
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects.Initializer
{
    /// <summary>
    /// Initialize the ApplicationPlanning including setting the basic roles.
    /// </summary>
    /// <seealso cref="ZalneZa.Repository.Metadata.Objects.Initializer.ObjectInitializer&lt;ZalneZa.Repository.Metadata.Objects.ApplicationPlanning&gt;" />
    internal class ApplicationPlanningInitializer : ObjectInitializer<ApplicationPlanning>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationPlanningInitializer"/> class.
        /// </summary>
        /// <param name="applicationPlanning">The project.</param>
        public ApplicationPlanningInitializer(ApplicationPlanning applicationPlanning) : base(applicationPlanning)
        {
        }

        /// <summary>
        /// Call to initialize the object.
        /// </summary>
        public override void Initialize()
        {
            // A missing or invalid planning is left alone. InitializeRoles repeats this check
            // because it is public and can be called directly.
            if ((DataObjectBase)this.BaseObject == (DataObjectBase)null || !this.BaseObject.IsValid)
                return;

            this.InitializeRoles(CurrentUser);
        }

        /// <summary>
        /// Initializes the roles for the specific users.
        /// </summary>
        /// <param name="user">The user.</param>
        public void InitializeRoles(UserDescriptor user)
        {
            if ((DataObjectBase)this.BaseObject == (DataObjectBase)null || !this.BaseObject.IsValid)
                return;

            var authObjId = user.Id;

            // Role names are compared after ToUpper on both sides, so stored roles match
            // regardless of letter case.
            var masterRole = BaseObject.ApplicationPlanningRoles.FirstOrDefault(r => r.Name.ToUpper() == DefaultProjectOrModelRole.MasterRole.Name.ToUpper());
            // A master role is created only for a planning with no roles and no user permissions.
            // Otherwise an existing master role, or null, is used. AssignUserToRole ignores null.
            if (BaseObject.ApplicationPlanningRoles.Count == 0 && BaseObject.ApplicationPlanningUserPermissions.Count == 0)
            {
                // Set current user as Master For this Module
                List<ObjectId> masterPermissions = BaseObject.Repository.Data.GetRolePermissionMappings(RolePermissionMappingMode.Administrator,
                                                                                                        PermissionTypeID.PlanningPermission, authObjId);
                // The master permissions come from the data layer's administrator mapping for the
                // planning permission type, looked up by the user's Id.
                masterRole = this.CreateRole(DefaultProjectOrModelRole.MasterRole, null, masterPermissions);
            }

            var viewRole = BaseObject.ApplicationPlanningRoles.FirstOrDefault(r => r.Name.ToUpper() == DefaultProjectOrModelRole.ViewRole.Name.ToUpper());
            if (viewRole == null)
            {
                viewRole = this.CreateRole(DefaultProjectOrModelRole.ViewRole, null, new List<ObjectId>{ PermissionID.ObjectPermission.View});
            }

            var administratorRole = BaseObject.ApplicationPlanningRoles.FirstOrDefault(r => r.Name.ToUpper() == DefaultProjectOrModelRole.AdministratorRole.Name.ToUpper());
            if (administratorRole == null)
            {
                List<ObjectId> admPermissions = new List<ObjectId>();
                admPermissions.Add(PermissionID.ObjectPermission.Administer);
                admPermissions.Add(PermissionID.ObjectPermission.View);
                
                administratorRole = this.CreateRole(DefaultProjectOrModelRole.AdministratorRole, null, admPermissions);
            }

            this.AssignUserToRole(user, masterRole);
            this.AssignUserToRole(user, viewRole);
            this.AssignUserToRole(user, administratorRole);
        }

        /// <summary>
        /// Gets the project.
        /// </summary>
        protected override Project Project
        {
            get { return this.BaseObject.Project; }
        }

        /// <summary>
        /// Every call in this class passes null for authorizationObjects, so members are added
        /// later through AssignUserToRole. The role is checked in before its permission rows are
        /// added under it.
        /// </summary>
        private ApplicationPlanningRole CreateRole(DefaultProjectOrModelRole roleSettings, IEnumerable<ObjectId> authorizationObjects, IEnumerable<ObjectId> permissions)
        {
            ApplicationPlanningRole role = this.BaseObject.ApplicationPlanningRoles.Add();
            role.Name = roleSettings.Name;
            role.Description = roleSettings.Description;
            role.ChildOrder = 0.0;
            role.SetAsInitialAfterCheckin = true;
            role.SetAsStaticAfterCheckin = true;
            this.CheckinObject(role);

            if (authorizationObjects != null)
            {
                foreach (ObjectId authObjId in authorizationObjects)
                {
                    ApplicationPlanningRoleAuthorizationObject authorizationObject = role.ApplicationPlanningRoleAuthorizationObjects.Add();
                    authorizationObject.AuthorizationObjectID = authObjId;
                    this.CheckinObject(authorizationObject);
                }
            }

            if (permissions != null)
            {
                foreach (ObjectId permissionId in permissions)
                {
                    ApplicationPlanningRolePermission permission = role.ApplicationPlanningRolePermissions.Add();
                    permission.PermissionID = permissionId;
                    permission.SetAsStaticAfterCheckin = true;
                    this.CheckinObject(permission);
                }
            }
            return role;
        }

        private void AssignUserToRole(UserDescriptor user, ApplicationPlanningRole role)
        {
            if ((DataObjectBase)role == (DataObjectBase)null)
                return;

            var currentUserAuthObj = user.AuthObjId;

            // All returns true when no existing entry carries the user's AuthObjId, including when
            // the collection is empty. Only then is a new entry added, so repeated calls do not
            // add the user twice.
            bool alreadyAssigned = role.ApplicationPlanningRoleAuthorizationObjects.All(a => a.AuthorizationObjectID != currentUserAuthObj);
            if (alreadyAssigned)
            {
                var authObj = role.ApplicationPlanningRoleAuthorizationObjects.Add();
                authObj.AuthorizationObjectID = currentUserAuthObj;
                this.CheckinObject(authObj);
            }
        }
    }
}
