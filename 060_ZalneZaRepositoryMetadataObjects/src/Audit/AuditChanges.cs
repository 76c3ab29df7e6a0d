/*
 * Audit-facing views of security objects. IAuditable offers add, remove and update hooks. The
 * role, permission-role, SSO member, member-group and member-role interfaces expose what an audit
 * entry needs. Their role and member links are typed as the other audit interfaces, so a pair can
 * be walked down to its parts. Each Check method returns a bool and passes a value out, and C#
 * makes an implementation assign that out value on every return, including a false one.
 */
using System.Runtime.CompilerServices;

using ZalneZa.Common;
using ZalneZa.Common.Security;
using ZalneZa.Repository.Metadata.Administration;
using ZalneZa.Repository.Metadata.Objects.Audit;
using ZalneZa.Repository.Metadata.Sso;

using AuditEvent = ZalneZa.Repository.Metadata.Audit.AuditEvent;
using AuditImportLevel = ZalneZa.Repository.Metadata.Audit.AuditImportLevel;
using AuditImportMode = ZalneZa.Repository.Metadata.Audit.AuditImportMode;
using AuditSecurityLevel = ZalneZa.Repository.Metadata.Audit.AuditSecurityLevel;

namespace ZalneZa.Repository.Metadata.Objects.Audit
{
	internal interface IAuditable
	{
		void AuditObjectAdded();
		void AuditObjectRemoved();
		void AuditObjectUpdated();
	}

	internal interface IRoleAudit
	{
		ObjectId Id { get; }
		string Name { get; }
		AuditSecurityLevel SecurityLevel { get; }
		string SecurityContext { get; }
		Project Project { get; }

		bool CheckNameChanged(out string previousName);
	}

	internal interface IPermissionRoleAudit
	{
		IRoleAudit Role { get; }
		string PermissionName { get; }
		AuditSecurityLevel SecurityLevel { get; }
		string SecurityContext { get; }
		Project Project { get; }

		bool CheckPermissionChanged(out string previousName);
		/// <summary>
		/// Unlike CheckPermissionChanged, which gives back a string, this hands back a whole
		/// IRoleAudit, so the caller can read that role's id, name and project as well.
		/// </summary>
		bool CheckRoleChanged(out IRoleAudit previousRole);
	}

	internal interface ISsoMemberAudit
	{
		ObjectId Id { get; }
		string Name { get; }
		ZalneZa.Common.Security.AuthenticationSystem AuthenticationSystem { get; }
		AuthenticationKind AuthenticationKind { get; }

		bool CheckNameChanged(out string previousName);
	}

	internal interface ISsoMemberGroupAudit
	{
		ISsoMemberAudit Group { get; }
		ISsoMemberAudit Member { get; }

		bool CheckMemberChanged(out ISsoMemberAudit previousMember);
		bool CheckGroupChanged(out ISsoMemberAudit previousGroup);
	}

	internal interface ISsoMemberRoleAudit
	{
		ISsoMemberAudit Member { get; }
		IRoleAudit Role { get; }
		AuditSecurityLevel SecurityLevel { get; }
		string SecurityContext { get; }
		Project Project { get; }

		bool CheckMemberChanged(out ISsoMemberAudit previousMember);
		bool CheckRoleChanged(out IRoleAudit previousRole);
	}
}
