/*
 * Builds AuditInfo records and hands them to the repository's AuditApplicationUsage in one call
 * per event: repository, project or model usage. Each record carries the current application id,
 * the process audit identifier and the metadata's user name. Most records also carry a
 * comma-separated list of permission names, resolved through the metadata's permission tables.
 * Every call ends with a language record holding the user's culture LCID.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Extenders;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.Audit
{
	internal sealed class ApplicationUsageAudit
	{
		private RepositoryMetadata _metadata;

		public ApplicationUsageAudit(IRepositoryMetadata metadata)
		{
			// The as cast yields null for any IRepositoryMetadata that is not a
			// RepositoryMetadata.
			_metadata = metadata as RepositoryMetadata;
		}

		public void AuditRepositoryUsage()
		{
			Repository.AuditApplicationUsage(GetRepositoryUsageAuditInfo(), GetLanguageAuditInfo());
		}

		public void AuditProjectUsage(Project project)
		{
			Repository.AuditApplicationUsage(GetRepositoryUsageAuditInfo(), GetApplicationLoginAuditInfo(project), GetProjectUsageAuditInfo(project), GetLanguageAuditInfo());
		}

		public void AuditModelUsage(Project project, DataObjectPermissionsBase model)
		{
			// Model audits name both the project and the model in the login message, so project
			// "Sales" with model "Budget" gives "[Sales].[Budget]", while project audits give just
			// "[Sales]".
			Repository.AuditApplicationUsage(GetRepositoryUsageAuditInfo(), GetProjectUsageAuditInfo(project), GetApplicationLoginAuditInfo(project, model), GetCatalogUsageAuditInfo(model), GetLanguageAuditInfo());
		}

		private AuditInfo GetApplicationLoginAuditInfo(Project project)
		{
			var projectMessage = String.Format("[{0}]", project.IdentificationName);
			return CreateAuditInfo(AuditType.ApplicationLogin, projectMessage);
		}

		private AuditInfo GetApplicationLoginAuditInfo(Project project, DataObjectPermissionsBase model)
		{
			var projectMessage = String.Format("[{0}].[{1}]", project.IdentificationName, model.IdentificationName);
			return CreateAuditInfo(AuditType.ApplicationLogin, projectMessage);
		}

		private AuditInfo GetRepositoryUsageAuditInfo()
		{
			var permissionNames = ConvertPermissionIdToName(this.Repository.UserPermissions);
			return CreateAuditInfo(AuditType.RepositoryApplicationUsage, permissionNames.ToCommaSeparatedList());
		}

		private AuditInfo GetProjectUsageAuditInfo(Project project)
		{
			var permissionNames = ConvertPermissionIdToName(project.InheritedPermissions);
			return CreateAuditInfo(AuditType.ProjectApplicationUsage, permissionNames.ToCommaSeparatedList());
		}

		private AuditInfo GetCatalogUsageAuditInfo(DataObjectPermissionsBase model)
		{
			var permissionNames = ConvertPermissionIdToName(model.InheritedPermissions);
			return CreateAuditInfo(AuditType.CatalogApplicationUsage, permissionNames.ToCommaSeparatedList());
		}

		private AuditInfo GetLanguageAuditInfo()
		{
			// Invariant culture keeps the LCID digits free of culture-specific formatting, so 1033
			// is written as "1033".
			var lcid = UserContext.Culture.LCID.ToString(CultureInfo.InvariantCulture);
			return CreateAuditInfo(AuditType.ApplicationLanquage, lcid);
		}

		/// <summary>
		/// Looks up each id in both the permission list and the SSO permission list and yields its
		/// primary-language name from each list that contains it. An id found in neither list is
		/// dropped, and an id found in both yields two names. The iterator is lazy and only runs
		/// when ToCommaSeparatedList enumerates it.
		/// </summary>
		private IEnumerable<string> ConvertPermissionIdToName(IEnumerable<ObjectId> permissionIds)
		{
			foreach (var id in permissionIds)
			{
				var label = string.Empty;
				Permission permission;
				if (_metadata.Permissions.TryGet(id, out permission))
				{
					label = permission.NameByCulture(Languages.Primary);
					yield return label;
				}
				SsoPermission ssoPermission;
				if (_metadata.Administration.SsoPermissions.TryGet(id, out ssoPermission))
				{
					label = ssoPermission.NameByCulture(Languages.Primary);
					yield return label;
				}
			}
		}

		private AuditInfo CreateAuditInfo(AuditType auditType, string message)
		{
			return new AuditInfo
				{
					AuditType = auditType,
					Message = message,
					Application = ApplicationContext.Descriptor.Id,
					Process = ApplicationContext.AuditIdentifier,
					User = _metadata.UserName
				};
		}

		private Repository Repository
		{
			get { return _metadata.Repository as Repository; }
		}
	}
}
