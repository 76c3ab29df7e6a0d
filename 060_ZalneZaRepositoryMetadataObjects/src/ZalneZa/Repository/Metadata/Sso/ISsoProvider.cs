/*
 * Single sign-on provider contracts: each provider's system type, user and group ids,
 * authorization object types, credential needs and current user name, collected in an enumerable
 * indexed by ObjectId or AuthenticationSystem.
 */
using System;
using System.Collections.Generic;

using ZalneZa.Common;

using Security = ZalneZa.Common.Security;

namespace ZalneZa.Repository.Metadata.Sso
{
	public enum AuthenticationKind
	{
		Unknown = 0,
		User,
		Group
	}

	/// <summary>
	/// This enum has no Unknown member, so an unset value reads as BasicAuthentication.
	/// </summary>
	public enum AuthenticationType
	{
		BasicAuthentication,
		CustomAuthentication
	}

	public interface ISsoProvider
	{
		Security.AuthenticationSystem Type { get; }
		ObjectId ProviderUserId { get; }
		ObjectId ProviderGroupId { get; }
		Objects.AuthorizationObjectType UserAuthorizationObjectType { get; }
		Objects.AuthorizationObjectType GroupAuthorizationObjectType { get; }

		bool NeedsUserName { get; }
		bool NeedsUserPassword { get; }
		bool SupportsCurrentUser { get; }
		String CurrentUserName { get; }
	}

	public interface ISsoProviderUi
	{
		void ShowAddDialog();
	}

	public interface ISsoProviders : IEnumerable<ISsoProvider>
	{
		new Int32 Count { get; }
		ISsoProvider this[ObjectId id] { get; }
		ISsoProvider this[Security.AuthenticationSystem type] { get; }
	}
}
