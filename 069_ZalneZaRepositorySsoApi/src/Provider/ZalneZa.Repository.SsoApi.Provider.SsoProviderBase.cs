/*
 * Base class that implements ISsoProvider on top of a provider definition. Concrete providers
 * supply the abstract and virtual *Internal methods. Configure must succeed before the query
 * methods run: it builds a configuration object through CreateConfiguration, loads the serialized
 * string into it and stores it in Configuration. The public query methods check their arguments,
 * reject an unconfigured provider and check that a passed member came from this provider. They
 * then call the matching *Internal method and turn a null list into an empty one.
 * SsoProviderException and derived types pass through unchanged; any other exception is wrapped
 * with a message that names the operation.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Security;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Resources;
namespace ZalneZa.Repository.SsoApi.Provider
{
	public abstract class SsoProviderBase : ISsoProvider
	{

		/// <summary>
		/// Type, GroupTypeId and UserTypeId only forward to the definition passed to the
		/// constructor, so they work before Configure has run.
		/// </summary>
		public AuthenticationSystem Type
		{
			get
			{
				return this.Provider.Type;
			}
		}

		public ObjectId GroupTypeId
		{
			get
			{
				return this.Provider.GroupTypeId;
			}
		}

		public ObjectId UserTypeId
		{
			get
			{
				return this.Provider.UserTypeId;
			}
		}

		public abstract bool NeedsUserName
		{
			get;
		}

		public abstract bool NeedsPassword
		{
			get;
		}

		public abstract bool SupportsCurrentUser
		{
			get;
		}
		public SsoProviderDefinition Provider { get; private set; }

		public SsoConfiguration Configuration { get; private set; }

		/// <summary>
		/// Reads the loaded configuration directly, without going through AssureConfigured, so it
		/// needs a successful Configure first.
		/// </summary>
		public bool ShowUsersOfRegisteredGroups
		{
			get
			{
				return this.Configuration.ShowUsersOfGroup;
			}
		}

		/// <summary>
		/// Only the definition is stored here; Configuration stays null until Configure succeeds.
		/// </summary>
		protected SsoProviderBase(SsoProviderDefinition provider)
		{
			ArgumentValidator.IsNotNull("provider", provider, null);
			this.Provider = provider;
		}

		/// <summary>
		/// Builds a throwaway configuration just to read its registered property names and types;
		/// the list copy turns the lazy Definition query into a fixed list.
		/// </summary>
		public List<Tuple<string, Type>> GetConfigurationProperties()
		{
			SsoConfiguration ssoConfiguration = this.CreateConfiguration();
			return new List<Tuple<string, Type>>(ssoConfiguration.Definition);
		}

		protected abstract SsoConfiguration CreateConfiguration();

		public List<Tuple<string, string>> GetConfiguration()
		{
			this.AssureConfigured();
			return this.Configuration.GetValues();
		}

		/// <summary>
		/// Works on a fresh configuration object, so the loaded Configuration is left untouched.
		/// SetValues skips names that are not registered, and the result holds the values read back
		/// after validation, one pair per registered property.
		/// </summary>
		public List<Tuple<string, string>> ValidateConfiguration(List<Tuple<string, string>> values)
		{
			List<Tuple<string, string>> result;
			try
			{
				SsoConfiguration ssoConfiguration = this.CreateConfiguration();
				ssoConfiguration.SetValues(values);
				this.ValidateConfigurationInternal(ssoConfiguration);
				result = ssoConfiguration.GetValues();
			}
			catch (SsoProviderConfigurationException)
			{
				throw;
			}
			catch (Exception inner)
			{
				throw new SsoProviderConfigurationException(base.GetType(), this.Type, inner);
			}
			return result;
		}

		protected abstract void ValidateConfigurationInternal(SsoConfiguration configuration);

		/// <summary>
		/// Serializes the values without validating them; Save returns the legacy format when
		/// interfaceVersion is at or below OldConfigurationLastVersion and SaveOld gives a
		/// non-empty string.
		/// </summary>
		public string TransformConfiguration(Version interfaceVersion, List<Tuple<string, string>> values)
		{
			SsoConfiguration ssoConfiguration = this.CreateConfiguration();
			ssoConfiguration.SetValues(values);
			return ssoConfiguration.Save(interfaceVersion);
		}

		/// <summary>
		/// Order matters: create, then Load (a null or empty string leads to SetDefaults), then
		/// ConfigureInternal, which can read the new Configuration. Any failure resets
		/// Configuration to null, so AssureConfigured keeps rejecting calls instead of running on a
		/// half-loaded configuration.
		/// </summary>
		public void Configure(string parameters)
		{
			try
			{
				this.Configuration = this.CreateConfiguration();
				this.Configuration.Load(parameters);
				this.ConfigureInternal();
			}
			catch (SsoProviderException)
			{
				this.Configuration = null;
				throw;
			}
			catch (Exception inner)
			{
				this.Configuration = null;
				throw new SsoProviderConfigurationException(base.GetType(), this.Provider.Type, inner);
			}
		}

		protected virtual void ConfigureInternal()
		{
		}

		public SsoAuthentication AuthenticateUser(string user, string password, params string[] additionalData)
		{
			// The user name is required only when the provider cannot authenticate the current
			// user; otherwise null or empty passes through to the subclass.
			if (!this.SupportsCurrentUser)
			{
				ArgumentValidator.IsNotNullOrEmpty("user", user, null);
			}
			// Every exception from the subclass, provider exceptions included, is discarded and
			// ends as a null result, the same as when the subclass itself returns null.
			try
			{
				return this.AuthenticateUserInternal(user, password, additionalData);
			}
			catch
			{
			}
			return null;
		}

		protected abstract SsoAuthentication AuthenticateUserInternal(string user, string password, params string[] additionalData);

		public bool ValidateMember(SsoMember member)
		{
			ArgumentValidator.IsNotNull("member", member, null);
			this.AssureConfigured();
			// CheckMemberType runs after the configuration check, so an unconfigured provider
			// reports that first even for a foreign member.
			this.CheckMemberType(member);
			bool result;
			try
			{
				result = this.ValidateMemberInternal(member);
			}
			catch (SsoProviderException)
			{
				throw;
			}
			catch (Exception inner)
			{
				throw new SsoProviderException(base.GetType(), inner, Strings_Exceptions.Exp_SsoProvider_MemberNotValid, new object[]
					{
						member.Identifier
					});
			}
			return result;
		}

		protected abstract bool ValidateMemberInternal(SsoMember member);

		public SsoMember UpdateMember(SsoMember member)
		{
			ArgumentValidator.IsNotNull("member", member, null);
			this.AssureConfigured();
			this.CheckMemberType(member);
			// As in AuthenticateUser, any exception from the subclass is turned into a null
			// return.
			try
			{
				return this.UpdateMemberInternal(member);
			}
			catch
			{
			}
			return null;
		}

		protected abstract SsoMember UpdateMemberInternal(SsoMember member);
		public IReadOnlyCollection<string> GetContexts()
		{
			this.AssureConfigured();
			IReadOnlyCollection<string> result;
			try
			{
				List<string> contextsInternal = this.GetContextsInternal();
				// Subclasses may return null, which becomes an empty list here, so callers never
				// get null back.
				result = (contextsInternal ?? new List<string>());
			}
			catch (SsoProviderException)
			{
				throw;
			}
			catch (Exception inner)
			{
				throw new SsoProviderException(base.GetType(), inner, Strings_Exceptions.Exp_SsoProvider_ListContexts, new object[0]);
			}
			return result;
		}

		protected virtual List<string> GetContextsInternal()
		{
			return null;
		}

		public IReadOnlyCollection<SsoGroup> GetGroups(string context)
		{
			this.AssureConfigured();
			IReadOnlyCollection<SsoGroup> result;
			try
			{
				// A null member asks GetGroupsInternal for the groups of the context rather than
				// the groups related to one member.
				List<SsoGroup> groupsInternal = this.GetGroupsInternal(context, null);
				result = (groupsInternal ?? new List<SsoGroup>());
			}
			catch (SsoProviderException)
			{
				throw;
			}
			catch (Exception inner)
			{
				throw new SsoProviderException(base.GetType(), inner, Strings_Exceptions.Exp_SsoProvider_ListGroups, new object[0]);
			}
			return result;
		}

		public IReadOnlyCollection<SsoUser> GetUsers(string context)
		{
			this.AssureConfigured();
			IReadOnlyCollection<SsoUser> result;
			try
			{
				List<SsoUser> usersInternal = this.GetUsersInternal(context, null);
				result = (usersInternal ?? new List<SsoUser>());
			}
			catch (SsoProviderException)
			{
				throw;
			}
			catch (Exception inner)
			{
				throw new SsoProviderException(base.GetType(), inner, Strings_Exceptions.Exp_SsoProvider_ListUsers, new object[0]);
			}
			return result;
		}

		public IReadOnlyCollection<SsoMember> GetGroupMembers(SsoGroup group)
		{
			ArgumentValidator.IsNotNull("group", group, null);
			this.AssureConfigured();
			this.CheckMemberType(group);
			IReadOnlyCollection<SsoMember> result;
			try
			{
				// The same two *Internal methods as in GetUsers and GetGroups are used, but with a
				// null context and the group as filter. The result lists users first, then groups,
				// and a null part is skipped.
				List<SsoUser> usersInternal = this.GetUsersInternal(null, group);
				List<SsoGroup> groupsInternal;
                groupsInternal = this.GetGroupsInternal(null, group);
                List<SsoMember> list = new List<SsoMember>();
				if (usersInternal != null)
				{
					list.AddRange(usersInternal);
				}
				if (groupsInternal != null)
				{
					list.AddRange(groupsInternal);
				}
				result = list;
			}
			catch (SsoProviderException)
			{
				throw;
			}
			catch (Exception inner)
			{
				throw new SsoProviderException(base.GetType(), inner, Strings_Exceptions.Exp_SsoProvider_UsersOfGroup, new object[]
					{
						group.Identifier
					});
			}
			return result;
		}

		public IReadOnlyCollection<SsoGroup> GetUserGroups(SsoUser user)
		{
			ArgumentValidator.IsNotNull("user", user, null);
			this.AssureConfigured();
			this.CheckMemberType(user);
			IReadOnlyCollection<SsoGroup> result;
			try
			{
				// The user goes in as the member argument, so GetGroupsInternal must handle a null
				// member (GetGroups), a user (here) and a group (GetGroupMembers).
				List<SsoGroup> groupsInternal = this.GetGroupsInternal(null, user);
				result = (groupsInternal ?? new List<SsoGroup>());
			}
			catch (SsoProviderException)
			{
				throw;
			}
			catch (Exception inner)
			{
				throw new SsoProviderException(base.GetType(), inner, Strings_Exceptions.Exp_SsoProvider_GroupsOfUser, new object[]
					{
						user.Identifier
					});
			}
			return result;
		}

		public IReadOnlyCollection<SsoMember> SearchMembers(string context, SsoMember example, bool searchUsersAndGroups, int limit)
		{
			ArgumentValidator.IsNotNull("example", example, null);
			// limit must be at least 1; 0 or a negative value is rejected before the configuration
			// check.
			ArgumentValidator.IsGreaterThan<int>("limit", limit, 0, null);
			this.AssureConfigured();
			IReadOnlyCollection<SsoMember> result;
			try
			{
				List<SsoMember> list = this.SearchMembersInternal(context, example, searchUsersAndGroups, limit);
				result = (list ?? new List<SsoMember>());
			}
			catch (SsoProviderException)
			{
				throw;
			}
			catch (Exception inner)
			{
				throw new SsoProviderException(base.GetType(), inner, Strings_Exceptions.Exp_SsoProvider_SearchMembers, new object[0]);
			}
			return result;
		}

		protected virtual List<SsoMember> SearchMembersInternal(string context, SsoMember example, bool searchBoth, int limit)
		{
			return null;
		}

		/// <summary>
		/// Close does not check the configuration, so it can also run on a provider that was never
		/// configured.
		/// </summary>
		public void Close()
		{
			this.CloseInternal();
		}

		protected virtual void CloseInternal()
		{
		}

		/// <summary>
		/// Shared guard of the query methods; Configuration is null until Configure succeeds and
		/// again after it fails.
		/// </summary>
		private void AssureConfigured()
		{
			if (this.Configuration == null)
			{
				throw new SsoProviderNotConfiguredException(base.GetType(), this.Type);
			}
		}

		protected abstract List<SsoGroup> GetGroupsInternal(string context, SsoMember member);

		protected abstract List<SsoUser> GetUsersInternal(string context, SsoGroup group);

		/// <summary>
		/// Each member carries the definition that created it; if it differs (by ==) from this
		/// provider's definition, the exception names both provider types.
		/// </summary>
		private void CheckMemberType(SsoMember member)
		{
			if (member.Provider != this.Provider)
			{
				throw new SsoProviderInvalidTypeException(base.GetType(), this.Provider.Type, member.Provider.Type);
			}
		}
	}
}
