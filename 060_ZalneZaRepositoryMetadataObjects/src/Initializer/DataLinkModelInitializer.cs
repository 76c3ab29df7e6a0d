/*
 * Sets up the default roles of a data link model and links the current user to some of them.
 * Initialize first initializes the owning project if it is not yet inserted, then calls
 * InitializeRoles. InitializeRoles looks up each default role by case-insensitive name and creates
 * missing ones through CreateRole. It then links the user's authorization object to the master,
 * viewer and administrator roles through AssignUserToRole. Each created role and each child record
 * is checked in right after it is filled.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalneZa.Repository.Metadata.Objects.Initializer
{
	internal class DataLinkModelInitializer : ObjectInitializer<DataLinkModel>
	{
		/// <inheritdoc />
		public DataLinkModelInitializer(DataLinkModel dataLinkModel) : base(dataLinkModel)
		{
		}

		/// <inheritdoc />
		protected override Project Project
		{
			get { return BaseObject.Project; }
		}

		/// <inheritdoc />
		public override void Initialize()
		{
			// An absent or invalid model is left untouched; nothing, not even the project, is
			// initialized.
			if (BaseObject == null || !BaseObject.IsValid)
			{
				return;
			}
			// A project that is not yet inserted is initialized first, so the role setup below
			// runs against an initialized project.
			if (!Project.IsInserted)
			{
				var projectInitializer = new ProjectInitializer(Project);
				projectInitializer.Initialize();
			}
			InitializeRoles(CurrentUser);
		}

		/// <summary>
		/// Initialize roles and role authorization objects - rights for user
		/// </summary>
		public void InitializeRoles(UserDescriptor user)
		{
			if (BaseObject == null || !BaseObject.IsValid)
			{
				return;
			}
			var userAuthObj = user.AuthObjId;
			var userId = user.Id;
			//Designers and Viewers authorization objects
			var repContent = Project.Repository;
			// The indexer flag is switched off only for the two default authorization object
			// lookups and then put back. Either lookup may come back null, which the viewer and
			// designer branches check before using the result.
			var indexerState = repContent.IndexerThrowsException;
			repContent.IndexerThrowsException = false;
			var designersAuthObj =
				Project.Repository.AuthorizationObjects[DefaultAuthorizationObjectID.ReportDesigner];
			var viewersAuthObj = Project.Repository.AuthorizationObjects[DefaultAuthorizationObjectID.ReportViewer];
			repContent.IndexerThrowsException = indexerState;
			//MasterRole
			var masterRole = BaseObject.DataLinkModelRoles.FirstOrDefault(r => r.Name.ToUpper() == DefaultProjectOrModelRole.MasterRole.Name.ToUpper());
			// The master role is created only for a model with no roles and no user permissions at
			// all. If other roles already exist but none matches the master role's name,
			// masterRole stays null and AssignUserToRole skips it.
			if (BaseObject.DataLinkModelRoles.Count == 0 && BaseObject.DataLinkModelUserPermissions.Count == 0)
			{
				// The master role's permissions are the data link permissions that the repository
				// maps to the master role for this user.
				List<ObjectId> allVisibleDataLinkPermissions = BaseObject.Repository.Data.GetRolePermissionMappings(RolePermissionMappingMode.MasterRole,
					PermissionTypeID.DataLinkPermission, userId);
				masterRole = CreateRole(DefaultProjectOrModelRole.MasterRole, null,
					allVisibleDataLinkPermissions);
			}
			//ViewerRole
			var viewerRole = BaseObject.DataLinkModelRoles.FirstOrDefault(r => r.Name.ToUpper() == DefaultProjectOrModelRole.ViewRole.Name.ToUpper());
			if (viewerRole == null)
			{
				var adminAuthorizationObjects = new List<ObjectId>();
				// The report viewer object is left out when it is the user's own authorization
				// object, since AssignUserToRole links the user afterwards.
				if (viewersAuthObj != null && viewersAuthObj.Id != userAuthObj)
				{
					adminAuthorizationObjects.Add(viewersAuthObj.Id);
				}
				viewerRole = CreateRole(DefaultProjectOrModelRole.ViewRole, adminAuthorizationObjects,
					new List<ObjectId>() { PermissionID.ObjectPermission.View });
			}
			//AdminRole
			var adminRole = BaseObject.DataLinkModelRoles.FirstOrDefault(r => r.Name.ToUpper() == DefaultProjectOrModelRole.AdministratorRole.Name.ToUpper());
			if (adminRole == null)
			{
				var adminRoleSetting = DefaultProjectOrModelRole.AdministratorRole;
				var permissionsForRole = new List<ObjectId>();
				// Administrators get Administer plus View and no authorization objects beyond the
				// user linked later.
				permissionsForRole.Add(PermissionID.ObjectPermission.Administer);
				permissionsForRole.Add(PermissionID.ObjectPermission.View);

				adminRole = CreateRole(adminRoleSetting, null, permissionsForRole);
			}

			//Designer
			var designerRole = BaseObject.DataLinkModelRoles.FirstOrDefault(r => r.Name.ToUpper() == DefaultProjectOrModelRole.DesignerRole.Name.ToUpper());
			if (designerRole == null)
			{
				var designerAuthorizationObjects = new List<ObjectId>();
				if (designersAuthObj != null && designersAuthObj.Id != userAuthObj)
				{
					designerAuthorizationObjects.Add(designersAuthObj.Id);
				}
				// The designer role gets View, Edit and Delete; the returned role is not kept
				// because the user is not assigned to it.
				CreateRole(DefaultProjectOrModelRole.DesignerRole, designerAuthorizationObjects,
					new List<ObjectId>() { PermissionID.ObjectPermission.View, PermissionID.ObjectPermission.Edit, PermissionID.ObjectPermission.Delete });
			}
			//User - assign to role
			AssignUserToRole(user, masterRole);
			AssignUserToRole(user, viewerRole);
			AssignUserToRole(user, adminRole);
		}

		private DataLinkModelRole CreateRole(DefaultProjectOrModelRole roleSettings, IEnumerable<ObjectId> authorizationObjects, IEnumerable<ObjectId> permissions)
		{
			// The role itself is filled and checked in before any authorization object or
			// permission is added to it. A null or empty collection adds no records of that kind.
			DataLinkModelRole role = BaseObject.DataLinkModelRoles.Add();
			role.Name = roleSettings.Name;
			role.Description = roleSettings.Description;
			role.ChildOrder = 0;
			role.SetAsInitialAfterCheckin = true;
			role.SetAsStaticAfterCheckin = true;
			CheckinObject(role);

			if (authorizationObjects != null)
			{
				foreach (var item in authorizationObjects)
				{
					DataLinkModelRoleAuthorizationObject roleAuthorizationObject = role.DataLinkModelRoleAuthorizationObjects.Add();
					roleAuthorizationObject.AuthorizationObjectID = item;
					CheckinObject(roleAuthorizationObject);
				}
			}
			if (permissions != null)
			{
				foreach (var item in permissions)
				{
					DataLinkModelRolePermission roleAuthorizationObject = role.DataLinkModelRolePermissions.Add();
					roleAuthorizationObject.PermissionID = item;
					// Each permission record, like the role, is marked static after check-in; the
					// authorization object records above are not.
					roleAuthorizationObject.SetAsStaticAfterCheckin = true;
					CheckinObject(roleAuthorizationObject);
				}
			}
			return role;
		}

		private void AssignUserToRole(UserDescriptor user, DataLinkModelRole role)
		{
			if (role == null)
			{
				return;
			}
			var currentUserAuthObj = user.AuthObjId;
			// The user's authorization object is linked only when the role does not already list
			// it, so a repeated call adds no duplicate.
			if (role.DataLinkModelRoleAuthorizationObjects.All(a => a.AuthorizationObjectID != currentUserAuthObj))
			{
				DataLinkModelRoleAuthorizationObject newLinkedAuthorizationObject =
						role.DataLinkModelRoleAuthorizationObjects.Add();
				newLinkedAuthorizationObject.AuthorizationObjectID = currentUserAuthObj;
				CheckinObject(newLinkedAuthorizationObject);
			}
		}
	}
}
