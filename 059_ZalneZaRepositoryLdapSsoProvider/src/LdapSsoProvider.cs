/*
 * Provides single sign-on against an LDAP directory by overriding the hooks of SsoProviderBase.
 * Most hooks build a fresh LdapHelper from the typed configuration and hand the directory query to
 * it. Authentication searches with the caller's own credentials, while member validation searches
 * with the configured admin account. A lookup counts as successful only when exactly one entry
 * matches. Configuration checks open the configured root entry and turn any failure into a
 * configuration exception.
 */
using ZalneZa.Log;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Resources;
using ZalneZa.Repository.SsoApi;
using ZalneZa.Repository.SsoApi.Provider;
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;

namespace ZalneZa.Repository.LdapSsoProvider
{
	class LdapSsoProvider : SsoProviderBase
	{
		public LdapSsoProvider()
			: base(SsoProviderDefinitions.Ldap)
		{
		}

		public override bool NeedsUserName { get { return true; } }
		public override bool NeedsPassword { get { return true; } }
		public override bool SupportsCurrentUser { get { return false; } }

		protected override SsoConfiguration CreateConfiguration()
		{
			return new LdapSsoProviderConfiguration();
		}

		protected override void ValidateConfigurationInternal(SsoConfiguration configuration)
		{
			try
			{
				// A configuration of another type makes this cast throw, and the catch below wraps
				// that error like a connection failure.
				LdapSsoProviderConfiguration config = (LdapSsoProviderConfiguration)configuration;
				// The using block releases the directory entry as soon as the connection test
				// returns.
				using (DirectoryEntry root = new DirectoryEntry(LdapSsoProviderConfiguration.GetAddress(config.ServerName, config.PortNumber, config.RootDn), config.AdminUserName, config.AdminPassword, config.Authentication))
				{
					LdapHelper.IsConnectionPossible(root);
				}
			}
			catch (Exception exc)
			{
				// The original exception is kept as the inner cause, so the real LDAP or cast
				// error stays visible.
				throw new SsoProviderConfigurationException(this.GetType(), this.Type, exc);
			}
		}

		protected override SsoAuthentication AuthenticateUserInternal(string user, string password, params string[] additionalData)
		{
			// An empty password is rejected before any directory call, because LDAP can treat a
			// bind with an empty password as an unauthenticated bind that succeeds.
			if (string.IsNullOrEmpty(password))
			{
				throw new SsoProviderException(this.GetType(), Strings_Exceptions.Exp_SsoSecurity_PasswordMinLenght, 1);
			}

			SsoUser ssoUser = null;
			List<SsoGroup> groups = null;

			try
			{
				LdapHelper helper = this.CreateLdapHelper();
				string userFilter = helper.GetUserNameFilter(user);
				var attributes = LdapHelper.MemberAttributes.CreateUserAttributes(this.Configuration);

				// The search binds with the user's own name and password, so a successful search
				// also checks the credentials. Zero or several matches leave ssoUser null.
				var users = helper.SearchMembers<SsoUser>(userFilter, attributes, user, password);
				if (users.Count == 1)
				{
					ssoUser = users[0];
					groups = helper.GetUserGroups(ssoUser);
				}
			}
			catch (Exception exc)
			{
				throw new SsoProviderException(this.GetType(), exc, Strings_Exceptions.Exp_SsoProvider_Authentication);
			}

			// If, for example, two entries match the filter, users.Count is 2 and ssoUser stays
			// null. That case ends here with the same message as a failed bind.
			if (ssoUser == null || groups == null)
			{
				throw new SsoProviderException(this.GetType(), Strings_Exceptions.Exp_SsoProvider_Authentication);
			}

			return new SsoAuthentication(ssoUser, groups);
		}

		protected override bool ValidateMemberInternal(SsoMember member)
		{
			LdapHelper helper = this.CreateLdapHelper();
			string filter;
			LdapHelper.MemberAttributes attributes;
			// Any member type other than User or Group leaves the filter null, so the method
			// returns false without querying the directory.
			switch (member.MemberType)
			{
				case SsoMemberType.Group:
					filter = helper.GetGroupIdFilter(member.Identifier);
					attributes = LdapHelper.MemberAttributes.CreateGroupAttributes(this.Configuration);
					break;
				case SsoMemberType.User:
					filter = helper.GetUserIdFilter(member.Identifier);
					attributes = LdapHelper.MemberAttributes.CreateUserAttributes(this.Configuration);
					break;
				default:
					filter = null;
					attributes = null;
					break;
			}

			bool result = false;
			if (filter != null)
			{
				// Validation binds with the admin account from the configuration, not with the
				// member's credentials.
				var members = helper.SearchMembers<SsoMember>(filter, attributes, this.Configuration.AdminUserName, this.Configuration.AdminPassword);
				result = members.Count == 1;
			}

			return result;
		}

		protected override SsoMember UpdateMemberInternal(SsoMember member)
		{
			LdapHelper helper = this.CreateLdapHelper();
			return helper.GetMember(member.MemberType, member.Name, member.Identifier);
		}

		protected override List<SsoGroup> GetGroupsInternal(string context, SsoMember member)
		{
			LdapHelper helper = this.CreateLdapHelper();

			List<SsoGroup> result;

			// A null member lists every group in the context. A Group member, or any other type,
			// yields null rather than an empty list.
			if (member == null)
			{
				result = helper.GetAllGroups(context).ToList();
			}
			else if (member.MemberType == SsoMemberType.User)
			{
				result = helper.GetUserGroups(member as SsoUser).ToList();
			}
			else if (member.MemberType == SsoMemberType.Group)
			{
				result = null;
			}
			else
			{
				result = null;
			}

			return result;
		}

		protected override List<SsoUser> GetUsersInternal(string context, SsoGroup group)
		{
			LdapHelper helper = this.CreateLdapHelper();

			List<SsoUser> result;

			// A null group returns every user in the context; otherwise only that group's members
			// are returned.
			if (group == null)
			{
				result = helper.GetAllUsers(context).ToList();
			}
			else
			{
				result = helper.GetGroupUsers(group);
			}

			return result;
		}

		protected override List<SsoMember> SearchMembersInternal(string context, SsoMember example, bool searchBoth, int limit)
		{
			LdapHelper helper = this.CreateLdapHelper();

			List<SsoMember> result = new List<SsoMember>();

			// Results of the example's own type come first. For example, a User example with
			// searchBoth returns users followed by groups.
			switch (example.MemberType)
			{
				case SsoMemberType.Group:
					var foundGroups = helper.SearchGroups(example.Name);
					result.AddRange(foundGroups);

					if (searchBoth)
					{
						var foundUsers = helper.SearchUsers(example.Name);
						result.AddRange(foundUsers);
					}
					break;
				case SsoMemberType.User:
					var foundUsers2 = helper.SearchUsers(example.Name);
					result.AddRange(foundUsers2);

					if (searchBoth)
					{
						var foundGroups2 = helper.SearchGroups(example.Name);
						result.AddRange(foundGroups2);
					}
					break;
				default:
					throw new SsoProviderException(this.GetType(), "Unknown type of SsoMember: {0}", example.MemberType);
			}

			return result;
		}

		/// <summary>
		/// This property hides the base property with a typed view. The as cast gives null if the
		/// base holds another configuration type.
		/// </summary>
		private LdapSsoProviderConfiguration Configuration
		{
			get
			{
				return base.Configuration as LdapSsoProviderConfiguration;
			}
		}

		/// <summary>
		/// Each call builds a new helper, so nothing is cached between operations.
		/// </summary>
		private LdapHelper CreateLdapHelper()
		{
			LdapHelper helper = new LdapHelper(this.Configuration);
			return helper;
		}
	}
}
