/*
 * Reads user-level and role-level values for project variables, model settings, data sources,
 * content connections and storage aliases through the Connector. Each read gets a row converter
 * and a decryptor built from the same object descriptor. The file also covers repository
 * administration: the SQL command timeout, database interfaces, per-type history flags and the SSO
 * link to another repository registration. Almost every SSO provider method resolves a registered
 * provider with EnsureProvider, forwards to its Provider object and maps members both ways with
 * Convert. Administrative entry points check the current user, the permission and CheckState
 * before they reach the Connector or SSO state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ServiceModel;
using System.Text;
using ZalneZa.Common;
using ZalneZa.Common.Collections;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.SqlServer;
using ZalneZa.Common.Resources;
using ZalneZa.Common.Security;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Administration;
using ZalneZa.Repository.Connector;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Core.Connection;
using ZalneZa.Repository.Core.Sso;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Resources;
using ZalneZa.Repository.SsoApi;
using SsoPermission = ZalneZa.Repository.Metadata.Objects.PermissionID.SsoPermission;
using RepositoryPermission = ZalneZa.Repository.Metadata.Objects.PermissionID.RepositoryPermission;

namespace ZalneZa.Repository.Core
{
	internal partial class RepositoryAccess: RepositoryBase, IRepositoryAccess, ICachedTicketAuthenticationHandler, IRepositoryAdmin
	{
		#region project variable values

		/// <summary>
		/// User-level values come first in the result, then role-level values. Each row is tagged
		/// with the descriptor that converted it, so callers can tell the two kinds apart. The
		/// first Connector argument picks the kind: true reads user rows and false reads role rows.
		/// </summary>
		private List<TypedObjectData> GetProjectVariableValues(ObjectId projectOrVariableId, ObjectId reportingId)
		{
			var variableValueDescriptor = ObjectDescriptors.ProjectVariableValue;
			var variableRoleValueDescriptor = ObjectDescriptors.ProjectVariableRoleValue;
			// The converter, the decryptor and the TypedObjectData tag further down all use
			// variableValueDescriptor, so these three must change together.
			var userValues = Connector.GetProjectVariableValues(true, projectOrVariableId, RepositoryUserContext.UserDescriptor.AuthObjId, reportingId,
				data => ObjectTypes[variableValueDescriptor].Convert(data),
				dt => CodedCache.DecryptProperties(variableValueDescriptor, dt));
			var roleValues = Connector.GetProjectVariableValues(false, projectOrVariableId, RepositoryUserContext.UserDescriptor.AuthObjId, reportingId,
				data => ObjectTypes[variableRoleValueDescriptor].Convert(data),
				dt => CodedCache.DecryptProperties(variableRoleValueDescriptor, dt)
				);

			var values = new List<TypedObjectData>();
			values.AddRange(userValues.Select(data => new TypedObjectData{ObjectTypePacket = variableValueDescriptor, Data = data}));
			values.AddRange(roleValues.Select(data => new TypedObjectData{ObjectTypePacket = variableRoleValueDescriptor, Data = data}));
			return values;
		}

		/// <summary>
		/// Only one descriptor applies here, so the converted rows are returned as raw lists with
		/// no type tag.
		/// </summary>
		private List<ArrayList> GetReportVariableValues(ObjectId reportOrVariableId)
		{
			var descriptor = ObjectDescriptors.ReportingReportVariableVar;
			var data = Connector.GetReportVariableValues(reportOrVariableId, RepositoryUserContext.UserDescriptor.AuthObjId,
				d => ObjectTypes[descriptor].Convert(d),
				dt => CodedCache.DecryptProperties(descriptor, dt)
				);
			return data;
		}

		#endregion

		/// <summary>
		/// Here true yields role settings, the reverse of the project variable reader, and role
		/// entries come before user entries in the result. When settingId is left out, null is
		/// passed to the Connector.
		/// </summary>
		private List<TypedObjectData> GetModelSettingValues(ObjectId modelId, ObjectId settingId = null)
		{
			var roleSettingsDescriptor = ObjectDescriptors.ProjectOrModelRoleSetting;
			var userSettingsDescriptor = ObjectDescriptors.ProjectOrModelUserSetting;
			// Both calls are scoped to the current user's AuthObjId, so the result depends on who
			// is calling.
			var roleSettings = Connector.GetModelSettings(true, modelId, RepositoryUserContext.UserDescriptor.AuthObjId, settingId,
				data => ObjectTypes[roleSettingsDescriptor].Convert(data),
				dt => CodedCache.DecryptProperties(roleSettingsDescriptor, dt));
			var userSettings = Connector.GetModelSettings(false, modelId, RepositoryUserContext.UserDescriptor.AuthObjId, settingId,
				data => ObjectTypes[userSettingsDescriptor].Convert(data),
				dt => CodedCache.DecryptProperties(userSettingsDescriptor, dt));

			var values = new List<TypedObjectData>();
			values.AddRange(roleSettings.Select(data => new TypedObjectData{ObjectTypePacket = roleSettingsDescriptor, Data = data}));
			values.AddRange(userSettings.Select(data => new TypedObjectData{ObjectTypePacket = userSettingsDescriptor, Data = data}));
			return values;
		}

		/// <summary>
		/// Rows are read for the current user's AuthObjId and narrowed by modelId. They are
		/// converted and decrypted with the ProjectDataSourceSetting descriptor.
		/// </summary>
		private List<ArrayList> GetDataSourceSettings(ObjectId projectOrDataSourceId, ObjectId modelId)
		{
			var descriptor = ObjectDescriptors.ProjectDataSourceSetting;
			var data = Connector.GetDataSourceSettings(projectOrDataSourceId, RepositoryUserContext.UserDescriptor.AuthObjId, modelId,
				d => ObjectTypes[descriptor].Convert(d),
				dt => CodedCache.DecryptProperties(descriptor, dt)
				);
			return data;
		}

		/// <summary>
		/// This reader uses the same pattern as the data source reader, with the
		/// ProjectContentConnectionSetting descriptor.
		/// </summary>
		private List<ArrayList> GetContentConnectionSettings(ObjectId projectOrConnectionId, ObjectId modelId)
		{
			var descriptor = ObjectDescriptors.ProjectContentConnectionSetting;
			var data = Connector.GetContentConnectionSettings(projectOrConnectionId, RepositoryUserContext.UserDescriptor.AuthObjId, modelId,
				d => ObjectTypes[descriptor].Convert(d),
				dt => CodedCache.DecryptProperties(descriptor, dt)
				);
			return data;
		}

		/// <summary>
		/// The scope here is a project id rather than a model id. Rows are converted and decrypted
		/// with ProjectStorageAliasSetting.
		/// </summary>
		private List<ArrayList> GetStorageAliasSettings(ObjectId projectOrStorageAliasId, ObjectId projectId)
		{
			var descriptor = ObjectDescriptors.ProjectStorageAliasSetting;
			var data = Connector.GetStorageAliasSettings(projectOrStorageAliasId, RepositoryUserContext.UserDescriptor.AuthObjId, projectId,
				d => ObjectTypes[descriptor].Convert(d),
				dt => CodedCache.DecryptProperties(descriptor, dt)
				);
			return data;
		}

		internal int GetCommandTimeout()
		{
			return Connector.GetCommandTimeout();
		}

		/// <summary>
		/// The log line states the unit as seconds. Every change is recorded under
		/// ProtocolGroup.WriteLog after the Connector accepts it.
		/// </summary>
		internal void SetCommandTimeout(int timeout)
		{
			Connector.SetCommandTimeout(timeout);
			ProtocolAction(ProtocolGroup.WriteLog, "Set sql command timeout to {0} seconds.", timeout);
		}

		/// <summary>
		/// ToList returns a new list, so callers can change the result without affecting
		/// DatabaseInterfaces.
		/// </summary>
		public List<DatabaseInterfaceInfo> GetDatabaseInterfaces()
		{
			return DatabaseInterfaces.ToList();
		}

		/// <summary>
		/// Arguments are checked first, then the AdministerCOS permission, then CheckState. Only
		/// after all three does the Connector act on the named interface version.
		/// </summary>
		public void EnableDisableDatabaseInterface(string rawVersion, bool enable)
		{
			ArgumentValidator.IsNotNull("user", RepositoryUserContext.UserDescriptor);
			ArgumentValidator.IsNotNullOrEmpty("rawVersion", rawVersion);
			AssurePermission(RepositoryUserContext.UserDescriptor, RepositoryPermission.AdministerCOS, "Administer Repository");
			CheckState();

			Connector.DatabaseInterfaceAction(rawVersion, enable);
		}

		public SsoLinkDefinition GetSsoLink()
		{
			return SsoLink.GetDefinition();
		}

		/// <summary>
		/// Nothing is stored here. A temporary SsoLink built with false gets the definition, and
		/// the target repository is opened to prove it can be reached. The checks run in order: an
		/// empty target, a link to this same registration, then reachability and audit state.
		/// </summary>
		public void ValidateSsoLink(SsoLinkDefinition link)
		{
			ArgumentValidator.IsNotNull("link", link);
			if (ObjectId.IsNullOrEmpty(link.RepositoryId)) {
				throw new SsoLinkException(GetType(), "SSO link must be defined as a link to an existing repository registration.");
			}
			if (link.RepositoryId == Registration.Id) {
				throw new SsoLinkException(GetType(), "SSO link must not point to repository itself.");
			}

			try
			{
				var ssoLink = new SsoLink(this, false);
				ssoLink.SetDefinition(link);
				CheckSsoRepositoryMode(ssoLink, false);

				// Retrieve sso repository to check whether it can be created. Since it is checked
				// for auditing consistency at the setting, this assures us that something is wrong
				// with the referenced repository.
				var ssorepository = ssoLink.GetSsoRepository("System", "<ENCODED_SYSTEM_PASSWORD>");

				// The audit flag of the two repositories must match. The exception reports this
				// registration and the target's flag.
				if (GetAuditActive() != ssorepository.GetAuditActive())
					throw new SsoLinkAuditInconsistentException(GetType(), Registration.Id, Registration.Name, ssorepository.GetAuditActive());
			}
			catch (SsoLinkException)
			{
				// Rethrowing keeps the specific SsoLinkException message. Any other failure is
				// wrapped in the generic "not valid" exception below.
				throw;
			}
			catch(Exception exc) {
				throw new SsoLinkException(GetType(), exc, "SSO link is not valid.");
			}
		}

		/// <summary>
		/// Only a defined link must name a target, so a link with IsDefined false may carry an
		/// empty RepositoryId. Audit consistency is checked before SetDefinition, so a failed check
		/// leaves the current definition in place.
		/// </summary>
		public void SetSsoLink(SsoLinkDefinition link, ObjectId providerId, AuthenticationContext authentication)
		{
			ArgumentValidator.IsNotNull("user", RepositoryUserContext.UserDescriptor);
			ArgumentValidator.IsNotNull("link", link);
			AssurePermission(RepositoryUserContext.UserDescriptor, RepositoryPermission.AdministerSSOLink, "Administer SSO Link");

			if(link.IsDefined && ObjectId.IsNullOrEmpty(link.RepositoryId))
			{
				throw new SsoLinkException(GetType(), "SSO link must be defined as a link to an existing repository registration.");
			}
			if(link.RepositoryId == Registration.Id)
			{
				throw new SsoLinkException(GetType(), "SSO link must not point to repository itself.");
			}

			try
			{
				EnsureSsoLinkAuditConsistency(link, providerId, authentication);
				SsoLink.SetDefinition(link);

				// The link is stored and becomes valid after the next start-up of application server
				SsoLink.Save();
			}
			catch(Exception exc)
			{
				// Every failure in the try block is wrapped in a new SsoLinkException, including
				// ones thrown by the audit check. ValidateSsoLink instead rethrows
				// SsoLinkException unchanged.
				throw new SsoLinkException(GetType(), exc, "SSO link is not valid.");
			}
		}

		/// <summary>
		/// EnsureNotInTransaction runs before the permission check. The provider is added to
		/// SsoProviders first, and only then does TransferSsoObjects register its authorization
		/// object types.
		/// </summary>
		public SsoProviderDescriptor RegisterSsoProvider(ObjectId providerId)
		{
			ArgumentValidator.IsNotNull("user", RepositoryUserContext.UserDescriptor);
			ArgumentValidator.IsNotNullOrEmpty("providerId", providerId);
			EnsureNotInTransaction();
			AssurePermission(RepositoryUserContext.UserDescriptor, SsoPermission.AdministerSSO, "Administer Users and Groups");
			CheckState();

			var sso = EnsureKnownProvider(providerId);

			var provider = SsoProviders.Add(sso);

			// Synchronize authorization objects with authentication objects
			var transfer = new TransferSsoObjects(this);
			transfer.RegisterAuthObjTypes(provider);
			return provider.GetDescriptor();
		}

		/// <summary>
		/// This method shares the guard sequence of RegisterSsoProvider. Removal runs only for a
		/// provider that EnsureProvider resolves.
		/// </summary>
		public void UnregisterSsoProvider(ObjectId providerId)
		{
			ArgumentValidator.IsNotNull("user", RepositoryUserContext.UserDescriptor);
			ArgumentValidator.IsNotNullOrEmpty("providerId", providerId);
			EnsureNotInTransaction();
			AssurePermission(RepositoryUserContext.UserDescriptor, SsoPermission.AdministerSSO, "Administer Users and Groups");
			CheckState();

			var provider = EnsureProvider(providerId);
			SsoProviders.Remove(provider);
		}

		/// <summary>
		/// The provider lists each property as a (name, type) pair. Each pair becomes a descriptor
		/// holding the type's full name and its assembly's full name.
		/// </summary>
		public List<SsoSettingDescriptor> GetSsoConfigurationProperties(ObjectId providerId)
		{
			ArgumentValidator.IsNotNull("providerId", providerId);

			var provider = EnsureProvider(providerId);
			return provider.Provider.GetConfigurationProperties().Select(p => new SsoSettingDescriptor {
				Type = p.Item2.FullName,
				Assembly = p.Item2.Assembly.GetName().FullName,
				Name = p.Item1
			}).ToList();
		}

		public List<Tuple<string,string>> GetSsoConfiguration(ObjectId providerId)
		{
			ArgumentValidator.IsNotNull("providerId", providerId);

			var provider = EnsureProvider(providerId);
			return provider.Provider.GetConfiguration();
		}

		/// <summary>
		/// Validation is delegated entirely to the provider, and the provider's returned pairs are
		/// passed back to the caller unchanged.
		/// </summary>
		public List<Tuple<string,string>> ValidateSsoConfiguration(ObjectId providerId, List<Tuple<string,string>> values)
		{
			ArgumentValidator.IsNotNull("providerId", providerId);
			ArgumentValidator.IsNotNull("values", values);

			var provider = EnsureProvider(providerId);
			return provider.Provider.ValidateConfiguration(values);
		}

		/// <summary>
		/// Saving goes through the registered provider wrapper rather than its raw Provider.
		/// </summary>
		public void SaveSsoConfiguration(ObjectId providerId, List<Tuple<string,string>> values)
		{
			ArgumentValidator.IsNotNull("providerId", providerId);
			ArgumentValidator.IsNotNull("values", values);

			var provider = EnsureProvider(providerId);
			provider.SaveConfiguration(values);
		}

		/// <summary>
		/// AuthenticateUser is called with three nulls only when the provider reports
		/// SupportsCurrentUser. A null result or any exception yields null, so callers get no error
		/// detail.
		/// </summary>
		public SsoMemberInfo GetSsoCurrentUser(ObjectId providerId)
		{
			ArgumentValidator.IsNotNull("providerId", providerId);
			var provider = EnsureProvider(providerId);

			if (provider.Provider.SupportsCurrentUser)
			{
				try
				{
					var auth = provider.Provider.AuthenticateUser(null, null, null);
					if (auth != null)
					{
						return Convert(auth.User);
					}
				}
				catch { }
			}
			return null;
		}

		/// <summary>
		/// The provider is chosen from the member's ProviderType, not from a separate id argument.
		/// </summary>
		public bool ValidateSsoMember(SsoMemberInfo member)
		{
			ArgumentValidator.IsNotNull("member", member);

			var provider = EnsureProvider(member.ProviderType);
			return provider.Provider.ValidateMember(Convert(member));
		}

		public List<string> GetSsoContexts(ObjectId providerId)
		{
			ArgumentValidator.IsNotNullOrEmpty("providerId", providerId);

			var provider = EnsureProvider(providerId);
			return provider.Provider.GetContexts().ToList();
		}

		/// <summary>
		/// The context argument is not checked and is passed to the provider as given.
		/// </summary>
		public List<SsoMemberInfo> GetSsoUsers(ObjectId providerId, string context)
		{
			ArgumentValidator.IsNotNullOrEmpty("providerId", providerId);

			var provider = EnsureProvider(providerId);
			return provider.Provider.GetUsers(context).Select(Convert).ToList();
		}

		public List<SsoMemberInfo> GetSsoGroups(ObjectId providerId, string context)
		{
			ArgumentValidator.IsNotNullOrEmpty("providerId", providerId);

			var provider = EnsureProvider(providerId);
			return provider.Provider.GetGroups(context).Select(Convert).ToList();
		}

		public List<SsoMemberInfo> GetSsoUserGroups(SsoMemberInfo user)
		{
			ArgumentValidator.IsNotNull("user", user);

			var provider = EnsureProvider(user.ProviderType);
			// The converted member is cast with as, so a member that does not convert to SsoUser
			// reaches GetUserGroups as null.
			return provider.Provider.GetUserGroups(Convert(user) as SsoUser).Select(Convert).ToList();
		}

		public List<SsoMemberInfo> GetSsoGroupMembers(SsoMemberInfo group)
		{
			ArgumentValidator.IsNotNull("group", group);

			var provider = EnsureProvider(group.ProviderType);
			return provider.Provider.GetGroupMembers(Convert(group) as SsoGroup).Select(Convert).ToList();
		}

		/// <summary>
		/// The context, the search flag and the limit go to the provider as given. Every result is
		/// mapped back through Convert.
		/// </summary>
		public List<SsoMemberInfo> SearchSsoMembers(string context, SsoMemberInfo example, bool searchUsersAndGroups, int limit)
		{
			ArgumentValidator.IsNotNull("example", example);

			var provider = EnsureProvider(example.ProviderType);
			return provider.Provider.SearchMembers(context, Convert(example), searchUsersAndGroups, limit).Select(Convert).ToList();
		}

		/// <summary>
		/// The full transfer from SSO authentication objects into authorization objects runs after
		/// CheckState. The notifications it produces are returned.
		/// </summary>
		public List<ObjectNotification> TransferAuthenticationObjectsToAuthorizationObjects()
		{
			ArgumentValidator.IsNotNull("user", RepositoryUserContext.UserDescriptor);

			CheckState();

			var tso = new TransferSsoObjects(this);
			return tso.Transfer();
		}

		/// <summary>
		/// Only one member is transferred, found by its identifier string, using the unwrapped
		/// object type.
		/// </summary>
		public List<ObjectNotification> TransferSsoMemberAuthenticationObjectToAuthorizationObject(string ssoMemberIdentifier, ObjectDescriptorPacket objectTypePacket)
		{
			CheckState();

			var tso = new TransferSsoObjects(this);
			return tso.Transfer(ssoMemberIdentifier, objectTypePacket.Unwrap());
		}

		public List<ObjectNotification> SynchronizeAuthorizationObjectsWithSso()
		{
			ArgumentValidator.IsNotNull("user", RepositoryUserContext.UserDescriptor);

			CheckState();

			var tso = new TransferSsoObjects(this);
			return tso.Synchronize();
		}

		#region objects' history

		/// <summary>
		/// The query lists object types that have a history table (NameH not null) and a subsystem,
		/// restricted to the current database version. When a packet is given, the query is also
		/// filtered by its MetadataType, with single quotes doubled.
		/// </summary>
		public List<ObjectHistoryInfo> GetObjectHistory(ObjectDescriptorPacket objectTypePacket, bool withStatistic, DateTime beforeDate)
		{
			var objectDescriptor = objectTypePacket.Unwrap();
			var sqlBatch = "select " +
				"sObjType.IDObjType OBJECTTYPE, " +
				"(case sObjType.UseHistory when '1' then 'true' else 'false' end) HISTORY, " +
				"sTable.NameH TABLENAME " +
				"from sTable #NOLOCKHINT# " +
				"join sObjTypeTable #NOLOCKHINT# on (sObjTypeTable.IDTable = sTable.IDTable) " +
				"join sObjType #NOLOCKHINT# on (sObjType.IDObjType = sObjTypeTable.IDObjType) " +
				"join sVerObjType #NOLOCKHINT# on (sVerObjType.IDObjType = sObjType.IDObjType) " +
				"join sVersion #NOLOCKHINT# on (sVersion.IDVersion = sVerObjType.IDVersion)" +
				"where (sTable.NameH is not NULL) " +
				(objectTypePacket != null ? "and (sObjType.Name='" + (objectDescriptor.MetadataType ?? string.Empty).Replace("'", "''") + "')" : string.Empty) +
				"and (sVersion.Version='" + RepositoryDefinition.DatabaseVersion.DbVersion + "') and (sObjType.IDSubsystem is not null)" +
				"order by OBJECTTYPE";
			CheckState();
			var result = new List<ObjectHistoryInfo>();
			var dt = Connector.RunSql(sqlBatch);
			foreach(DataRow row in dt.Rows)
			{
				var tableName = row["TABLENAME"].ToString();
				// The value -1 marks counts that were not fetched. With withStatistic false, every
				// entry carries -1 for both counts.
				var nowCount = -1; 
				var countBeforeDate = -1;
				// Each returned type costs two more SelectHistory queries: one up to DateTime.Now
				// and one up to beforeDate.
				if(withStatistic)
				{
					// select count(*) before now
					nowCount = Connector.SelectHistory(tableName, DateTime.Now);
					// select count(*) before beforeDate
					countBeforeDate = Connector.SelectHistory(tableName, beforeDate);
				}
				// try get ObjectDescriptor for this ObjType
				var objTypeId = DataConversion.ToObjectId(row["OBJECTTYPE"]);
				// The HISTORY column holds the text 'true' or 'false', which
				// DataConversion.ToBoolean turns into the flag below.
				var mdObjDescriptor = ObjectTypes[objTypeId].Descriptor;
				result.Add(new ObjectHistoryInfo(mdObjDescriptor, DataConversion.ToBoolean(row["HISTORY"]), nowCount, countBeforeDate));
			}
			return result;
		}

		public void EnableDisableHistory(ObjectDescriptorPacket objectTypePacket, bool enable)
		{
			ArgumentValidator.IsNotNull("user", RepositoryUserContext.UserDescriptor);
			ArgumentValidator.IsNotNull("objectTypePacket", objectTypePacket);
			AssurePermission(RepositoryUserContext.UserDescriptor, RepositoryPermission.AdministerCOS, "Administer Repository");
			CheckState();

			var md = objectTypePacket.Unwrap();
			// The flag is written as '1' or '0' to match the '1' test in GetObjectHistory. For
			// example, enable true writes '1', which GetObjectHistory then reports as history on.
			var sql = string.Format("UPDATE sObjType SET UseHistory='{0}' WHERE ( Name='{1}')", enable ? 1 : 0, (md.MetadataType ?? string.Empty).Replace("'", "''"));
			Connector.RunSqlVoid(sql);
			// The {0} placeholder is filled by ProtocolAction with the object's MetadataType.
			var protocolMessage = (enable ? "Enable" : "Disable") + " history for object type '{0}'.";
			ProtocolAction(ProtocolGroup.History, protocolMessage, md.MetadataType);
		}

		#endregion
	}
}
