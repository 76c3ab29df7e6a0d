/*
 * Administrative contracts for single sign-on providers, plus a flag set of user- or
 * group-specific object kinds. ISsoProviderEx repeats the identity members of ISsoProvider except
 * CurrentUserName, but does not derive from it. It then adds configuration, member validation,
 * context listing, user and group lookups, search and unregistering. ISsoProvidersEx enumerates
 * providers, finds one by ObjectId or by AuthenticationSystem, and registers a new one for a
 * system.
 */
using System;
using System.Collections.Generic;

using ZalneZa.Common;

using Contracts = ZalneZa.Repository.Contracts;
using Objects = ZalneZa.Repository.Metadata.Objects;
using Security = ZalneZa.Common.Security;
using Sso = ZalneZa.Repository.Metadata.Sso;

namespace ZalneZa.Repository.Metadata.Administration
{
	public interface ISsoProviderEx
	{
		Security.AuthenticationSystem Type { get; }
		ObjectId ProviderUserId { get; }
		ObjectId ProviderGroupId { get; }
		ZalneZa.Repository.Metadata.Objects.AuthorizationObjectType UserAuthorizationObjectType { get; }
		ZalneZa.Repository.Metadata.Objects.AuthorizationObjectType GroupAuthorizationObjectType { get; }

		bool NeedsUserName { get; }
		bool NeedsUserPassword { get; }
		bool SupportsCurrentUser { get; }

		SsoProviderSettings ConfigurationDefinition { get; }

		/// <summary>
		/// GetConfiguration, ValidateConfiguration and SaveConfiguration all use
		/// SsoProviderSettings, the same type ConfigurationDefinition returns, so one settings
		/// object can be passed through all three.
		/// </summary>
		SsoProviderSettings GetConfiguration();
		void ValidateConfiguration(SsoProviderSettings settings);
		void SaveConfiguration(SsoProviderSettings settings);

		bool ValidateMember(SsoMember member);

		IEnumerable<string> GetContexts();

		/// <summary>
		/// Users and groups are listed per context string, the same type of value that GetContexts
		/// returns.
		/// </summary>
		IEnumerable<SsoGroup> GetAllGroups(string context);
		IEnumerable<SsoUser> GetAllUsers(string context);

		IEnumerable<SsoGroup> GetUserGroups(SsoUser user);
		IEnumerable<SsoMember> GetGroupMembers(SsoGroup group);

		IEnumerable<SsoMember> SearchMembers(string context, SsoMember example, bool searchUsersAndGroups, int limit);

		void Unregister();
	}

	public interface ISsoProvidersEx : IEnumerable<ISsoProviderEx>
	{
		new Int32 Count { get; }
		ISsoProviderEx this[ObjectId id] { get; }
		ISsoProviderEx this[Security.AuthenticationSystem type] { get; }

		ISsoProviderEx RegisterProvider(Security.AuthenticationSystem type);
	}

	#region UserOrGroupSpecificObjects flags

	/// <summary>
	/// Each flag is one bit, from AuthorizationObject at 1 up to ReportingVariableValues at 1024,
	/// so all eleven together make 2047. Every member carries EnumMember, which the data contract
	/// serializer needs in order to write a value, so a new flag needs it too.
	/// </summary>
	[System.Runtime.Serialization.DataContract]
	[Flags]
	public enum UserOrGroupSpecificObjects
	{
		[System.Runtime.Serialization.EnumMember]
		None                      = 0,
		[System.Runtime.Serialization.EnumMember]
		AuthorizationObject       = 1 << 0,
		[System.Runtime.Serialization.EnumMember]
		RepositoryRoles           = 1 << 1,
		[System.Runtime.Serialization.EnumMember]
		Roles                     = 1 << 2,
		[System.Runtime.Serialization.EnumMember]
		ModelPreferredRoles       = 1 << 3,
		[System.Runtime.Serialization.EnumMember]
		ModelSettings             = 1 << 4,
		[System.Runtime.Serialization.EnumMember]
		ProjectVariableValues     = 1 << 5,
		[System.Runtime.Serialization.EnumMember]
		ProjectAliasSettings      = 1 << 6,
		[System.Runtime.Serialization.EnumMember]
		ProjectConnectionSettings = 1 << 7,
		[System.Runtime.Serialization.EnumMember]
		ReportingPermissions      = 1 << 8,
		[System.Runtime.Serialization.EnumMember]
		ReportingSettings         = 1 << 9,
		[System.Runtime.Serialization.EnumMember]
		ReportingVariableValues   = 1 << 10,
	}
	#endregion

}
