/*
 * Builds a fixed catalog of repository audit event definitions, keyed by integer id, and exposes
 * it for lookup and enumeration. The constructor creates each AuditEvent once, with a caption from
 * Strings_Metadata and an ordered list of AuditColumn entries. Each entry ties a value name to an
 * AuditCustomColumn slot. The security level and import columns also receive GetEnumCaption and
 * ParseEnumCaption as converters, so a stored numeric string can be shown as an enum name and a
 * typed name can be turned back into digits. The public id constants are shared with
 * SsoAuditHelper, which switches on them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

using ZalneZa.Common.Utils;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Audit
{
	/// <summary>
	/// An instance holds no state beyond the dictionary filled in its constructor, so each new
	/// instance rebuilds all 27 events.
	/// </summary>
	public sealed class RepositoryAuditEvents : IAuditEvents, IEnumerable<AuditEvent>
	{
		/// <summary>
		/// Ids are grouped by hundreds: 100 to 122 for audit activation and user, group, role,
		/// permission and user management link changes, 180 and 181 for logon and logoff, 200 for
		/// project rename and 300 for data import. The values are also the dictionary keys, so each
		/// must be unique or Dictionary.Add in the constructor throws ArgumentException.
		/// </summary>
		public const Int32 ActivateAudit = 100;
		public const Int32 CreateUser = 101;
		public const Int32 RenameUser = 102;
		public const Int32 DeleteUser = 103;
		public const Int32 CreateGroup = 104;
		public const Int32 RenameGroup = 105;
		public const Int32 DeleteGroup = 106;
		public const Int32 CreateRole = 107;
		public const Int32 RenameRole = 108;
		public const Int32 DeleteRole = 109;
		public const Int32 AddUserToGroup = 110;
		public const Int32 RemoveUserFromGroup = 111;
		public const Int32 AddRoleToUser = 112;
		public const Int32 RemoveRoleFromUser = 113;
		public const Int32 AddRoleToGroup = 114;
		public const Int32 RemoveRoleFromGroup = 115;
		public const Int32 AddPermissionToRole = 116;
		public const Int32 RemovePermissionFromRole = 117;
		public const Int32 AddCustomGroupToGroup = 118;
		public const Int32 RemoveCustomGroupFromGroup = 119;
		public const Int32 AddUserManagementLink = 120;
		public const Int32 ChangeUserManagementLink = 121;
		public const Int32 RemoveUserManagementLink = 122;
		public const Int32 UserLogon = 180;
		public const Int32 UserLogoff = 181;
		public const Int32 RenameProject = 200;
		public const Int32 ImportData = 300;

		/// <summary>
		/// Keyed by the id constants; written only in the constructor and read afterwards by Count,
		/// the indexer and the enumerators.
		/// </summary>
		private Dictionary<Int32, AuditEvent> _events;

		public RepositoryAuditEvents()
		{
			_events = new Dictionary<Int32, AuditEvent>();

			// Within every event below, each column uses a different AuditCustomColumn slot. The
			// same name can sit in different slots across events: UserName is Cust1S500 wherever
			// it appears, but SsoType is Cust2S72 in CreateUser and Cust1S72 in UserLogon.
			_events.Add(ActivateAudit, new AuditEvent(ActivateAudit, Strings_Metadata.Audit_Event_ActivateAudit, String.Empty,
				new List<AuditColumn>
				{
					new AuditColumn(AuditCustomColumn.Cust1S500, "UserName", Strings_Metadata.Audit_Column_UserName),
					new AuditColumn(AuditCustomColumn.Cust1S72, "Value", Strings_Metadata.Audit_Column_AuditActive),
				}));

			_events.Add(CreateUser, new AuditEvent(CreateUser, Strings_Metadata.Audit_Event_CreateUser, String.Empty,
				new List<AuditColumn>
				{
					new AuditColumn(AuditCustomColumn.Cust1S72, "UserId", Strings_Metadata.Audit_Column_UserId),
					new AuditColumn(AuditCustomColumn.Cust1S500, "UserName", Strings_Metadata.Audit_Column_UserName),
					new AuditColumn(AuditCustomColumn.Cust2S72, "SsoType", Strings_Metadata.Audit_Column_SsoType),
				}));

			// The user events share UserId in Cust1S72 and UserName in Cust1S500. The rename event
			// adds the previous name in Cust2S500 instead of reusing a slot.
			_events.Add(RenameUser, new AuditEvent(RenameUser, Strings_Metadata.Audit_Event_RenameUser, String.Empty,
				new List<AuditColumn>
				{
					new AuditColumn(AuditCustomColumn.Cust1S72, "UserId", Strings_Metadata.Audit_Column_UserId),
					new AuditColumn(AuditCustomColumn.Cust1S500, "UserName", Strings_Metadata.Audit_Column_UserName),
					new AuditColumn(AuditCustomColumn.Cust2S500, "OldUserName", Strings_Metadata.Audit_Column_OldUserName),
				}));

			_events.Add(DeleteUser, new AuditEvent(DeleteUser, Strings_Metadata.Audit_Event_DeleteUser, String.Empty,
				new List<AuditColumn>
				{
					new AuditColumn(AuditCustomColumn.Cust1S72, "UserId", Strings_Metadata.Audit_Column_UserId),
					new AuditColumn(AuditCustomColumn.Cust1S500, "UserName", Strings_Metadata.Audit_Column_UserName),
				}));

			// The group events mirror the user events slot for slot, with GroupId and GroupName in
			// place of the user values.
			_events.Add(CreateGroup, new AuditEvent(CreateGroup, Strings_Metadata.Audit_Event_CreateGroup, String.Empty,
				new List<AuditColumn>
				{
					new AuditColumn(AuditCustomColumn.Cust1S72, "GroupId", Strings_Metadata.Audit_Column_GroupId),
					new AuditColumn(AuditCustomColumn.Cust1S500, "GroupName", Strings_Metadata.Audit_Column_GroupName),
					new AuditColumn(AuditCustomColumn.Cust2S72, "SsoType", Strings_Metadata.Audit_Column_SsoType),
				}));

			_events.Add(RenameGroup, new AuditEvent(RenameGroup, Strings_Metadata.Audit_Event_RenameGroup, String.Empty,
				new List<AuditColumn>
				{
					new AuditColumn(AuditCustomColumn.Cust1S72, "GroupId", Strings_Metadata.Audit_Column_GroupId),
					new AuditColumn(AuditCustomColumn.Cust1S500, "GroupName", Strings_Metadata.Audit_Column_GroupName),
					new AuditColumn(AuditCustomColumn.Cust2S500, "OldGroupName", Strings_Metadata.Audit_Column_OldGroupName),
				}));

			_events.Add(DeleteGroup, new AuditEvent(DeleteGroup, Strings_Metadata.Audit_Event_DeleteGroup, String.Empty,
				new List<AuditColumn>
				{
					new AuditColumn(AuditCustomColumn.Cust1S72, "GroupId", Strings_Metadata.Audit_Column_GroupId),
					new AuditColumn(AuditCustomColumn.Cust1S500, "GroupName", Strings_Metadata.Audit_Column_GroupName),
				}));

			// Role and permission events put the security level in Cust2S72 through
			// CreateSecurityLevelColumn, so it gets the AuditSecurityLevel converters.
			// SsoAuditHelper later reads that level from the matching audit data to decide whether
			// the event counts as SSO.
			_events.Add(CreateRole, new AuditEvent(CreateRole, Strings_Metadata.Audit_Event_CreateRole, String.Empty,
				new List<AuditColumn>
				{
					new AuditColumn(AuditCustomColumn.Cust1S72, "RoleId", Strings_Metadata.Audit_Column_RoleId),
					new AuditColumn(AuditCustomColumn.Cust1S200, "RoleName", Strings_Metadata.Audit_Column_RoleName),
					CreateSecurityLevelColumn(AuditCustomColumn.Cust2S72),
					new AuditColumn(AuditCustomColumn.Cust3S72, "SecurityContext", Strings_Metadata.Audit_Column_SecurityContext),
				}));

			// Keeps the four columns of CreateRole and adds OldRoleName in Cust2S200, a slot that
			// no other role column uses.
			_events.Add(RenameRole, new AuditEvent(RenameRole, Strings_Metadata.Audit_Event_RenameRole, String.Empty,
				new List<AuditColumn>
				{
					new AuditColumn(AuditCustomColumn.Cust1S72, "RoleId", Strings_Metadata.Audit_Column_RoleId),
					new AuditColumn(AuditCustomColumn.Cust1S200, "RoleName", Strings_Metadata.Audit_Column_RoleName),
					CreateSecurityLevelColumn(AuditCustomColumn.Cust2S72),
					new AuditColumn(AuditCustomColumn.Cust3S72, "SecurityContext", Strings_Metadata.Audit_Column_SecurityContext),
					new AuditColumn(AuditCustomColumn.Cust2S200, "OldRoleName", Strings_Metadata.Audit_Column_OldRoleName),
				}));

			_events.Add(DeleteRole, new AuditEvent(DeleteRole, Strings_Metadata.Audit_Event_DeleteRole, String.Empty,
				new List<AuditColumn>
				{
					new AuditColumn(AuditCustomColumn.Cust1S72, "RoleId", Strings_Metadata.Audit_Column_RoleId),
					new AuditColumn(AuditCustomColumn.Cust1S200, "RoleName", Strings_Metadata.Audit_Column_RoleName),
					CreateSecurityLevelColumn(AuditCustomColumn.Cust2S72),
					new AuditColumn(AuditCustomColumn.Cust3S72, "SecurityContext", Strings_Metadata.Audit_Column_SecurityContext),
				}));

			// User-group membership events carry no ids, only the two names, in Cust1S500 and
			// Cust2S500.
			_events.Add(AddUserToGroup, new AuditEvent(AddUserToGroup, Strings_Metadata.Audit_Event_UserToGroup, String.Empty,
				new List<AuditColumn>
				{
					new AuditColumn(AuditCustomColumn.Cust1S500, "UserName", Strings_Metadata.Audit_Column_UserName),
					new AuditColumn(AuditCustomColumn.Cust2S500, "GroupName", Strings_Metadata.Audit_Column_GroupName),
				}));

			_events.Add(RemoveUserFromGroup, new AuditEvent(RemoveUserFromGroup, Strings_Metadata.Audit_Event_UserFromGroup, String.Empty,
				new List<AuditColumn>
				{
					new AuditColumn(AuditCustomColumn.Cust1S500, "UserName", Strings_Metadata.Audit_Column_UserName),
					new AuditColumn(AuditCustomColumn.Cust2S500, "GroupName", Strings_Metadata.Audit_Column_GroupName),
				}));

			// Role assignment events store RoleName in Cust1S72, while CreateRole, RenameRole,
			// DeleteRole and the permission events store it in Cust1S200. A query over role names
			// therefore has to look at the slot used by the specific event.
			_events.Add(AddRoleToUser, new AuditEvent(AddRoleToUser, Strings_Metadata.Audit_Event_RoleToUser, String.Empty,
				new List<AuditColumn>
				{
					new AuditColumn(AuditCustomColumn.Cust1S72, "RoleName", Strings_Metadata.Audit_Column_RoleName),
					new AuditColumn(AuditCustomColumn.Cust1S500, "UserName", Strings_Metadata.Audit_Column_UserName),
					CreateSecurityLevelColumn(AuditCustomColumn.Cust2S72),
					new AuditColumn(AuditCustomColumn.Cust3S72, "SecurityContext", Strings_Metadata.Audit_Column_SecurityContext),
				}));

			_events.Add(RemoveRoleFromUser, new AuditEvent(RemoveRoleFromUser, Strings_Metadata.Audit_Event_RoleFromUser, String.Empty,
				new List<AuditColumn>
				{
					new AuditColumn(AuditCustomColumn.Cust1S72, "RoleName", Strings_Metadata.Audit_Column_RoleName),
					new AuditColumn(AuditCustomColumn.Cust1S500, "UserName", Strings_Metadata.Audit_Column_UserName),
					CreateSecurityLevelColumn(AuditCustomColumn.Cust2S72),
					new AuditColumn(AuditCustomColumn.Cust3S72, "SecurityContext", Strings_Metadata.Audit_Column_SecurityContext),
				}));

			_events.Add(AddRoleToGroup, new AuditEvent(AddRoleToGroup, Strings_Metadata.Audit_Event_RoleToGroup, String.Empty,
				new List<AuditColumn>
				{
					new AuditColumn(AuditCustomColumn.Cust1S72, "RoleName", Strings_Metadata.Audit_Column_RoleName),
					new AuditColumn(AuditCustomColumn.Cust1S500, "GroupName", Strings_Metadata.Audit_Column_GroupName),
					CreateSecurityLevelColumn(AuditCustomColumn.Cust2S72),
					new AuditColumn(AuditCustomColumn.Cust3S72, "SecurityContext", Strings_Metadata.Audit_Column_SecurityContext),
				}));

			_events.Add(RemoveRoleFromGroup, new AuditEvent(RemoveRoleFromGroup, Strings_Metadata.Audit_Event_RoleFromGroup, String.Empty,
				new List<AuditColumn>
				{
					new AuditColumn(AuditCustomColumn.Cust1S72, "RoleName", Strings_Metadata.Audit_Column_RoleName),
					new AuditColumn(AuditCustomColumn.Cust1S500, "GroupName", Strings_Metadata.Audit_Column_GroupName),
					CreateSecurityLevelColumn(AuditCustomColumn.Cust2S72),
					new AuditColumn(AuditCustomColumn.Cust3S72, "SecurityContext", Strings_Metadata.Audit_Column_SecurityContext),
				}));

			// Here Cust1S72 holds the permission name, and the role name stays in Cust1S200 as in
			// CreateRole.
			_events.Add(AddPermissionToRole, new AuditEvent(AddPermissionToRole, Strings_Metadata.Audit_Event_PermissionToRole, String.Empty,
				new List<AuditColumn>
				{
					new AuditColumn(AuditCustomColumn.Cust1S72, "PermissionName", Strings_Metadata.Audit_Column_PermissionName),
					new AuditColumn(AuditCustomColumn.Cust1S200, "RoleName", Strings_Metadata.Audit_Column_RoleName),
					CreateSecurityLevelColumn(AuditCustomColumn.Cust2S72),
					new AuditColumn(AuditCustomColumn.Cust3S72, "SecurityContext", Strings_Metadata.Audit_Column_SecurityContext),
				}));

			_events.Add(RemovePermissionFromRole, new AuditEvent(RemovePermissionFromRole, Strings_Metadata.Audit_Event_PermissionFromRole, String.Empty,
				new List<AuditColumn>
				{
					new AuditColumn(AuditCustomColumn.Cust1S72, "PermissionName", Strings_Metadata.Audit_Column_PermissionName),
					new AuditColumn(AuditCustomColumn.Cust1S200, "RoleName", Strings_Metadata.Audit_Column_RoleName),
					CreateSecurityLevelColumn(AuditCustomColumn.Cust2S72),
					new AuditColumn(AuditCustomColumn.Cust3S72, "SecurityContext", Strings_Metadata.Audit_Column_SecurityContext),
				}));

			_events.Add(AddCustomGroupToGroup, new AuditEvent(AddCustomGroupToGroup, Strings_Metadata.Audit_Event_CustomGroupToGroup, String.Empty,
				new List<AuditColumn>
				{
					new AuditColumn(AuditCustomColumn.Cust1S500, "CustomGroupName", Strings_Metadata.Audit_Column_CustomGroupName),
					new AuditColumn(AuditCustomColumn.Cust2S500, "GroupName", Strings_Metadata.Audit_Column_GroupName),
				}));

			_events.Add(RemoveCustomGroupFromGroup, new AuditEvent(RemoveCustomGroupFromGroup, Strings_Metadata.Audit_Event_CustomGroupFromGroup, String.Empty,
				new List<AuditColumn>
				{
					new AuditColumn(AuditCustomColumn.Cust1S500, "CustomGroupName", Strings_Metadata.Audit_Column_CustomGroupName),
					new AuditColumn(AuditCustomColumn.Cust2S500, "GroupName", Strings_Metadata.Audit_Column_GroupName),
				}));

			// The link events describe the target by server and database in the S200 slots.
			// ChangeUserManagementLink adds OldRepositoryId in Cust2S72, and
			// RemoveUserManagementLink keeps only the repository id.
			_events.Add(AddUserManagementLink, new AuditEvent(AddUserManagementLink, Strings_Metadata.Audit_Event_AddUserManagementLink, String.Empty,
				new List<AuditColumn>
				{
					new AuditColumn(AuditCustomColumn.Cust1S200, "DatabaseServer", Strings_Metadata.Audit_Column_DatabaseServer),
					new AuditColumn(AuditCustomColumn.Cust2S200, "Database", Strings_Metadata.Audit_Column_Database),
					new AuditColumn(AuditCustomColumn.Cust1S72, "RepositoryId", Strings_Metadata.Audit_Column_RepositoryId),
				}));

			_events.Add(ChangeUserManagementLink, new AuditEvent(ChangeUserManagementLink, Strings_Metadata.Audit_Event_ChangeUserManagementLink, String.Empty,
				new List<AuditColumn>
				{
					new AuditColumn(AuditCustomColumn.Cust1S200, "DatabaseServer", Strings_Metadata.Audit_Column_DatabaseServer),
					new AuditColumn(AuditCustomColumn.Cust2S200, "Database", Strings_Metadata.Audit_Column_Database),
					new AuditColumn(AuditCustomColumn.Cust1S72, "RepositoryId", Strings_Metadata.Audit_Column_RepositoryId),
					new AuditColumn(AuditCustomColumn.Cust2S72, "OldRepositoryId", Strings_Metadata.Audit_Column_OldRepositoryId),
				}));

			_events.Add(RemoveUserManagementLink, new AuditEvent(RemoveUserManagementLink, Strings_Metadata.Audit_Event_RemoveUserManagementLink, String.Empty,
				new List<AuditColumn>
				{
					new AuditColumn(AuditCustomColumn.Cust1S72, "RepositoryId", Strings_Metadata.Audit_Column_RepositoryId),
				}));

			// Logon and logoff are not in the switch of SsoAuditHelper.IsSso, so it returns false
			// for them even though they record SsoType.
			_events.Add(UserLogon, new AuditEvent(UserLogon, Strings_Metadata.Audit_Event_UserLogon, String.Empty,
				new List<AuditColumn>
				{
					new AuditColumn(AuditCustomColumn.Cust1S500, "UserName", Strings_Metadata.Audit_Column_UserName),
					new AuditColumn(AuditCustomColumn.Cust1S72, "SsoType", Strings_Metadata.Audit_Column_SsoType),
					new AuditColumn(AuditCustomColumn.Cust2S72, "LogonResult", Strings_Metadata.Audit_Column_LogonResult),
				}));

			_events.Add(UserLogoff, new AuditEvent(UserLogoff, Strings_Metadata.Audit_Event_UserLogoff, String.Empty,
				new List<AuditColumn>
				{
					new AuditColumn(AuditCustomColumn.Cust1S500, "UserName", Strings_Metadata.Audit_Column_UserName),
					new AuditColumn(AuditCustomColumn.Cust1S72, "SsoType", Strings_Metadata.Audit_Column_SsoType),
				}));

			// Stores the project id, the new name and the old name in three consecutive S72 slots.
			_events.Add(RenameProject, new AuditEvent(RenameProject, Strings_Metadata.Audit_Event_RenameProject, String.Empty,
				new List<AuditColumn>
				{
					new AuditColumn(AuditCustomColumn.Cust1S72, "ProjectId", Strings_Metadata.Audit_Column_ProjectId),
					new AuditColumn(AuditCustomColumn.Cust2S72, "ProjectName", Strings_Metadata.Audit_Column_ProjectName),
					new AuditColumn(AuditCustomColumn.Cust3S72, "OldProjectName", Strings_Metadata.Audit_Column_OldProjectName),
				}));

			// ImportLevel and ImportMode get converters for AuditImportLevel and AuditImportMode,
			// so their numeric strings can be shown as enum names. ImportedObject is given no
			// converters.
			_events.Add(ImportData, new AuditEvent(ImportData, Strings_Metadata.Audit_Event_ImportData, String.Empty,
				new List<AuditColumn>
				{
					new AuditColumn(AuditCustomColumn.Cust1S72, "ImportLevel", Strings_Metadata.Audit_Column_ImportLevel, GetEnumCaption<AuditImportLevel>, ParseEnumCaption<AuditImportLevel>),
					new AuditColumn(AuditCustomColumn.Cust2S72, "ImportMode", Strings_Metadata.Audit_Column_ImportMode, GetEnumCaption<AuditImportMode>, ParseEnumCaption<AuditImportMode>),
					new AuditColumn(AuditCustomColumn.Cust3S72, "ImportedObject", Strings_Metadata.Audit_Column_ImportedObject),
				}));
		}

		/// <summary>
		/// Always 27 after construction, one per id constant, because nothing outside the
		/// constructor adds or removes entries.
		/// </summary>
		public Int32 Count
		{
			get { return _events.Count; }
		}

		/// <summary>
		/// Looks the id up without throwing. An id that is not among the constants yields
		/// default(AuditEvent), so callers must check the result before using it.
		/// </summary>
		public AuditEvent this[Int32 id]
		{
			get
			{
				AuditEvent auditEvent;
				_events.TryGetValue(id, out auditEvent);
				return auditEvent;
			}
		}

		/// <summary>
		/// Enumerates the dictionary values directly. Dictionary does not promise any order, so
		/// callers should not rely on ids coming back in ascending order.
		/// </summary>
		public IEnumerator<AuditEvent> GetEnumerator()
		{
			return _events.Values.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// Builds the SecurityLevel column for the given slot with the AuditSecurityLevel
		/// converters; every call in the constructor passes Cust2S72.
		/// </summary>
		private AuditColumn CreateSecurityLevelColumn(AuditCustomColumn column)
		{
			return new AuditColumn(column, "SecurityLevel", Strings_Metadata.Audit_Column_SecurityLevel, GetEnumCaption<AuditSecurityLevel>, ParseEnumCaption<AuditSecurityLevel>);
		}

		/// <summary>
		/// Turns a stored id into a display caption. Input that is not an Int32 is returned
		/// unchanged, so "abc" comes back as "abc". A number such as "3" goes through
		/// Enum&lt;T&gt;.ToObject, and the result's ToString is returned. Int32.TryParse here uses
		/// the current culture, while ParseEnumCaption writes its digits with the invariant
		/// culture.
		/// </summary>
		private String GetEnumCaption<T>(String id)
			where T : struct
		{
			Int32 value;
			if (!Int32.TryParse(id, out value))
			{
				return id;
			}

			return Enum<T>.ToObject(value).ToString();
		}

		/// <summary>
		/// Is the inverse of GetEnumCaption: it turns a typed caption into the numeric string to
		/// store. Digits pass through untouched, so "3" stays "3". A name that
		/// Enum&lt;T&gt;.TryParse accepts becomes its integer value in invariant digits. Anything
		/// else, such as a misspelled name, is returned as it is rather than rejected.
		/// </summary>
		private String ParseEnumCaption<T>(String caption)
			where T : struct
		{
			Int32 value;
			if (Int32.TryParse(caption, out value))
			{
				return caption;
			}

			T? level = Enum<T>.TryParse(caption, true);
			if (level.HasValue)
			{
				// Boxing to Object and unboxing to Int32 converts the generic T to a number. This
				// succeeds only when T is an enum whose underlying type is Int32; otherwise it
				// throws InvalidCastException. The invariant-culture digits are the form that
				// SsoAuditHelper compares against.
				return ((Int32)(Object)level.Value).ToString(CultureInfo.InvariantCulture);
			}

			return caption;
		}
	}
}
