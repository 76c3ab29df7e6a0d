/*
 * Classifies an audit record as SSO or not from its AuditId. User, group and custom-group
 * membership events always count, role and permission events count only when their recorded
 * security level equals AuditSecurityLevel.UserManagement, and every other id does not.
 */
using System;
using System.Globalization;

namespace ZalneZa.Repository.Metadata.Audit
{
	internal static class SsoAuditHelper
	{
		public static Boolean IsSso(AuditData audit)
		{
			// audit must not be null. For each role or permission id it must also be the matching
			// AuditData subclass, because the casts below throw InvalidCastException otherwise.
			switch (audit.AuditId)
			{
				case RepositoryAuditEvents.CreateUser:
				case RepositoryAuditEvents.RenameUser:
				case RepositoryAuditEvents.DeleteUser:
				case RepositoryAuditEvents.CreateGroup:
				case RepositoryAuditEvents.RenameGroup:
				case RepositoryAuditEvents.DeleteGroup:
				case RepositoryAuditEvents.AddUserToGroup:
				case RepositoryAuditEvents.RemoveUserFromGroup:
				case RepositoryAuditEvents.AddCustomGroupToGroup:
				case RepositoryAuditEvents.RemoveCustomGroupFromGroup:
					return true;

				case RepositoryAuditEvents.CreateRole:
					return HasSsoSecurityLevel(((CreateRoleAuditData)audit).SecurityLevel);

				case RepositoryAuditEvents.RenameRole:
					return HasSsoSecurityLevel(((RenameRoleAuditData)audit).SecurityLevel);

				case RepositoryAuditEvents.DeleteRole:
					return HasSsoSecurityLevel(((DeleteRoleAuditData)audit).SecurityLevel);

				case RepositoryAuditEvents.AddRoleToUser:
					return HasSsoSecurityLevel(((AddRoleToUserAuditData)audit).SecurityLevel);

				case RepositoryAuditEvents.RemoveRoleFromUser:
					return HasSsoSecurityLevel(((RemoveRoleFromUserAuditData)audit).SecurityLevel);

				case RepositoryAuditEvents.AddRoleToGroup:
					return HasSsoSecurityLevel(((AddRoleToGroupAuditData)audit).SecurityLevel);

				case RepositoryAuditEvents.RemoveRoleFromGroup:
					return HasSsoSecurityLevel(((RemoveRoleFromGroupAuditData)audit).SecurityLevel);

				case RepositoryAuditEvents.AddPermissionToRole:
					return HasSsoSecurityLevel(((AddPermissionToRoleAuditData)audit).SecurityLevel);

				case RepositoryAuditEvents.RemovePermissionFromRole:
					return HasSsoSecurityLevel(((RemovePermissionFromRoleAuditData)audit).SecurityLevel);

				default:
					return false;
			}
		}

		private static Boolean HasSsoSecurityLevel(String securityLevel)
		{
			// Compares against the invariant decimal form of UserManagement, which is the format
			// ParseEnumCaption produces. A null level, or one stored as an enum name, never
			// matches.
			return securityLevel == ((Int32)AuditSecurityLevel.UserManagement).ToString(CultureInfo.InvariantCulture);
		}
	}
}
