/*
 * Names the repository's audit event ids for callers in this namespace. The first group copies
 * each value from RepositoryAuditEvents. The second group gives SSO-style names to those same
 * values, so UserAddedToSsoGroup and AddUserToGroup, for example, are one id, and an audit record
 * cannot tell which name was used.
 */
using System;

namespace ZalneZa.Repository.Metadata.Audit
{
	/// <summary>
	/// The ids of the repository's audit events (the catalogue is RepositoryAuditEvents); the
	/// "...SsoGroup"/"RoleAddedToUser" names of the SSO auditors are the same events.
	/// </summary>
	public static class AuditEvents
	{
		/// <summary>
		/// These are const, so their values are compiled into every caller; if
		/// RepositoryAuditEvents changes, callers must be rebuilt to see the new ids.
		/// </summary>
		public const Int32 ActivateAudit = RepositoryAuditEvents.ActivateAudit;
		public const Int32 CreateUser = RepositoryAuditEvents.CreateUser;
		public const Int32 RenameUser = RepositoryAuditEvents.RenameUser;
		public const Int32 DeleteUser = RepositoryAuditEvents.DeleteUser;
		public const Int32 CreateGroup = RepositoryAuditEvents.CreateGroup;
		public const Int32 RenameGroup = RepositoryAuditEvents.RenameGroup;
		public const Int32 DeleteGroup = RepositoryAuditEvents.DeleteGroup;
		public const Int32 CreateRole = RepositoryAuditEvents.CreateRole;
		public const Int32 RenameRole = RepositoryAuditEvents.RenameRole;
		public const Int32 DeleteRole = RepositoryAuditEvents.DeleteRole;
		public const Int32 AddUserToGroup = RepositoryAuditEvents.AddUserToGroup;
		public const Int32 RemoveUserFromGroup = RepositoryAuditEvents.RemoveUserFromGroup;
		public const Int32 AddRoleToUser = RepositoryAuditEvents.AddRoleToUser;
		public const Int32 RemoveRoleFromUser = RepositoryAuditEvents.RemoveRoleFromUser;
		public const Int32 AddRoleToGroup = RepositoryAuditEvents.AddRoleToGroup;
		public const Int32 RemoveRoleFromGroup = RepositoryAuditEvents.RemoveRoleFromGroup;
		public const Int32 AddPermissionToRole = RepositoryAuditEvents.AddPermissionToRole;
		public const Int32 RemovePermissionFromRole = RepositoryAuditEvents.RemovePermissionFromRole;
		public const Int32 AddCustomGroupToGroup = RepositoryAuditEvents.AddCustomGroupToGroup;
		public const Int32 RemoveCustomGroupFromGroup = RepositoryAuditEvents.RemoveCustomGroupFromGroup;
		public const Int32 AddUserManagementLink = RepositoryAuditEvents.AddUserManagementLink;
		public const Int32 ChangeUserManagementLink = RepositoryAuditEvents.ChangeUserManagementLink;
		public const Int32 RemoveUserManagementLink = RepositoryAuditEvents.RemoveUserManagementLink;
		public const Int32 UserLogon = RepositoryAuditEvents.UserLogon;
		public const Int32 UserLogoff = RepositoryAuditEvents.UserLogoff;
		public const Int32 RenameProject = RepositoryAuditEvents.RenameProject;
		public const Int32 ImportData = RepositoryAuditEvents.ImportData;

		/// <summary>
		/// Each of these eight aliases names a constant above rather than RepositoryAuditEvents, so
		/// it always equals that constant, and passing either name to an auditor records the same
		/// event id.
		/// </summary>
		public const Int32 UserAddedToSsoGroup = AddUserToGroup;
		public const Int32 UserRemovedFromSsoGroup = RemoveUserFromGroup;
		public const Int32 RoleAddedToUser = AddRoleToUser;
		public const Int32 RoleRemovedFromUser = RemoveRoleFromUser;
		public const Int32 RoleAddedToSsoGroup = AddRoleToGroup;
		public const Int32 RoleRemovedFromSsoGroup = RemoveRoleFromGroup;
		public const Int32 CustomGroupAddedToSsoGroup = AddCustomGroupToGroup;
		public const Int32 CustomGroupRemovedFromSsoGroup = RemoveCustomGroupFromGroup;
	}
}
