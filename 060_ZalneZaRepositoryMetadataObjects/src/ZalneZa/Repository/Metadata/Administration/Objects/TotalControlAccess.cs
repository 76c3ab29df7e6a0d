/*
 * Temporarily gives the current user supreme administrator rights and returns a handle that takes
 * them away. WithTotalControl adds the user to the supreme administrator repository role and the
 * matching user management role, in one transaction run as the system user. It then switches the
 * user's permission cache into total-control mode. Disposing the handle leaves that mode and then
 * deletes the assignments in a second transaction. If the user already holds the repository role,
 * the first transaction is not committed and disposing removes no assignments.
 */
namespace ZalneZa.Repository.Metadata.Administration.Objects
{
	using System;
	using System.Linq;
	using ZalneZa.Common.Application;
	using ZalneZa.Common.Security;
	using ZalneZa.Common.Utils;
	using ZalneZa.Repository.Contracts.DataContracts;
	using ZalneZa.Repository.Metadata.Objects;

	internal class TotalControlAccess : ITotalControlAccess
	{
		public TotalControlAccess(IRepositoryMetadata metadata)
		{
			Metadata = metadata;
		}

		public IRepositoryMetadata Metadata { get; private set; }

		public IDisposable WithTotalControl()
		{
			var userAssignments = AssignUserToRoles();
			if (userAssignments == null)
			{
				return new ZalneZa.Common.EasyDispose(() => { });
			}

			var userCacheTotalControl = RepositoryLibraryUserContext.GetPermissionsCache(Metadata.Repository.Registration.Id).WithTotalControl();
			// Teardown reverses setup: the cache leaves total-control mode before the role
			// assignments are deleted.
			return new ZalneZa.Common.EasyDispose(() => {
				userCacheTotalControl.Dispose();
				userAssignments.Dispose();
			});
		}

		private IDisposable AssignUserToRoles()
		{
			var user = RepositoryLibraryUserContext.GetRepositoryUser(Metadata.Repository.Registration.Id);
			// Role changes run as the system user inside one transaction. Both scopes end when the
			// method returns, whether or not the transaction was committed.
			using (Metadata.Repository.WithSystemUser())
			using (var transaction = Metadata.BeginTransaction())
			{
				var repositoryRoleAssignment = AssignRepositoryRole(user);
				// The user management role is attempted even when the repository assignment is
				// skipped, but in that case the transaction is never committed.
				var ssoRoleAssignment = AssignSsoRole(user);
				if (repositoryRoleAssignment == null)
				{
					return new ZalneZa.Common.EasyDispose(() => { });
				}

				transaction.Commit();

				return new ZalneZa.Common.EasyDispose(() => {
					DeleteAssignments(repositoryRoleAssignment, ssoRoleAssignment);
				});
			}
		}

		private void DeleteAssignments(DataObjectBase repositoryRoleAssignment, DataObjectBase ssoRoleAssignment)
		{
			try
			{
				var user = RepositoryLibraryUserContext.GetRepositoryUser(Metadata.Repository.Registration.Id);
				using (Metadata.Repository.WithSystemUser())
				using (var transaction = Metadata.BeginTransaction())
				{
					var role = Metadata.Administration.SsoRoles[DefaultSsoObjectID.SsoRole.SupremeAdministrator];

					if (repositoryRoleAssignment != null)
					{
						DeleteRoleAssignment(repositoryRoleAssignment);
						ApplicationContext.Log.Debug(GetType(), "User '{0}' removed from Repository role '{1}'.", user.Name, role.Name);
					}

					if (ssoRoleAssignment != null)
					{
						DeleteRoleAssignment(ssoRoleAssignment);
						ApplicationContext.Log.Debug(GetType(), "User '{0}' removed from User Management role '{1}'.", user.Name, role.Name);
					}

					transaction.Commit();
				}
			}
			catch (Exception)
			{
				// On any failure, cached permissions are invalidated before the exception is
				// rethrown.
				Metadata.InvalidatePermissions();
				throw;
			}
		}

		private DataObjectBase AssignRepositoryRole(UserDescriptor user)
		{
			var role = Metadata.Administration.RepositoryRoles[DefaultRepositoryRole.SupremeAdministrator.Id];
			// Membership is decided by authorization object id. A null return tells the caller
			// that nothing was added.
			if (role.AuthorizationObjectRepositoryRoles.Any(a => a.AuthorizationObjectID == user.AuthObjId))
			{
				ApplicationContext.Log.Debug(GetType(), "User '{0}' already assigned in Repository role '{1}'.", user.Name, role.Name);
				return null;
			}

			var assignment = role.AuthorizationObjectRepositoryRoles.Add();
			assignment.AuthorizationObjectID = user.AuthObjId;
			assignment.Checkin(true);
			ApplicationContext.Log.Debug(GetType(), "User '{0}' assigned to Repository role '{1}'.", user.Name, role.Name);

			return assignment;
		}

		private DataObjectBase AssignSsoRole(UserDescriptor user)
		{
			var authorizationObject = Metadata.User;
			var role = Metadata.Administration.SsoRoles[DefaultSsoObjectID.SsoRole.SupremeAdministrator];

			// Basic authentication users are looked up among manual users by name. Every other
			// provider goes to custom users, where an absent name returns null and nothing is
			// assigned.
			if (authorizationObject.SsoProvider.Type == AuthenticationSystems.Basic)
			{
				var manualuser = Metadata.Administration.ManualUsers[user.Name];
				if (role.SsoManualUserRoles.Any(a => a.SsoManualUser.Id == manualuser.Id))
				{
					ApplicationContext.Log.Debug(GetType(), "User '{0}' already assigned in User Management role '{1}'.", user.Name, role.Name);
					return null;
				}

				var manualuserassignment = role.SsoManualUserRoles.Add();
				manualuserassignment.SsoManualUser = manualuser;
				manualuserassignment.Checkin(true);
				ApplicationContext.Log.Debug(GetType(), "User '{0}' assigned to User Management role '{1}'.", user.Name, role.Name);

				return manualuserassignment;
			}

			if (!Metadata.Administration.CustomUsers.ContainsName(user.Name))
			{
				return null;
			}
#pragma warning disable S1200
			var customuser = Metadata.Administration.CustomUsers[user.Name];
#pragma warning restore S1200
			if (role.SsoCustomUserRoles.Any(a => a.SsoCustomUser.Id == customuser.Id))
			{
				ApplicationContext.Log.Debug(GetType(), "User '{0}' already assigned in User Management role '{1}'.", user.Name, role.Name);
				return null;
			}

			var customuserassignment = role.SsoCustomUserRoles.Add();
			customuserassignment.SsoCustomUser = customuser;
			customuserassignment.Checkin(true);

			ApplicationContext.Log.Debug(GetType(), "User '{0}' assigned to User Management role '{1}'.", user.Name, role.Name);

			return customuserassignment;
		}

		private void DeleteRoleAssignment(DataObjectBase roleAssignment)
		{
			// Assignments that are no longer valid are skipped. Otherwise the object is checked
			// out, deleted and checked in, in that order.
			if (!roleAssignment.IsValid) return;

			roleAssignment.Checkout(true);
			roleAssignment.Delete(true);
			roleAssignment.Checkin(true);
		}
	}
}
