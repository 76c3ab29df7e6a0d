using System;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common.Security.Ifs;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Resources;
using ZalneZa.Repository.SsoApi;
using ZalneZa.Repository.SsoApi.Provider;

namespace ZalneZa.Repository.FsSsoProvider
{
	/// <summary>
	/// A SSO provider for retrieving information from a IFS server.
	/// </summary>
	internal class FsSsoProvider : SsoProviderBase
	{
		/// <summary>
		/// Defines FS IFS available attributes.
		/// </summary>
		private IfsDescriptor _descriptor;
		/// <summary>
		/// The IFS service to use for administrating the domain
		/// </summary>
		private AttributeServiceEx _adminService;

		/// <summary>
		/// Initializes a new instance of the <b>FsSsoProvider</b> class.
		/// </summary>
		static FsSsoProvider()
		{
			// The factory is process-wide and set only when unset, so an earlier registration is
			// kept; the casts to AttributeServiceEx elsewhere depend on this factory producing
			// that type.
			if (IfsServices.AttributeServiceFactory == null)
			{
				// register a custom attribute service for setting the context on the fly
				IfsServices.AttributeServiceFactory = (binding, endpoint) => new AttributeServiceEx(binding, endpoint);
			}
		}

		/// <summary>
		/// Initializes a new instance of the <b>FsSsoProvider</b> class.
		/// </summary>
		public FsSsoProvider()
			: base(SsoProviderDefinitions.DorverenFs)
		{
		}

		#region SsoProviderBase Members

		#region Public Properties

		/// <summary>
		/// Gets a value indicating if the provider needs a user name
		/// to validate credentials.
		/// </summary>
		/// <value><b>true</b> if the provider needs a user name; <b>false</b> otherwise.</value>
		public override bool NeedsUserName
		{
			get { return true; }
		}

		/// <summary>
		/// Gets a value indicating if the provider needs a password 
		/// to validate credentials.
		/// </summary>
		/// <value><b>true</b> if the provider needs a password; <b>false</b> otherwise.</value>
		public override bool NeedsPassword
		{
			get { return true; }
		}

		/// <summary>
		/// Gets a value indicating if the provider is able to validate against
		/// the current user without credentials.
		/// </summary>
		/// <value><b>true</b> if the provider supports current user validation; <b>false</b> otherwise.</value>
		public override bool SupportsCurrentUser
		{
			get { return true; }
		}

		#endregion

		#region Protected Methods

		/// <summary>
		/// Creates a new instance of <b>SsoProviderConfiguration</b>.
		/// </summary>
		/// <returns>A reference to the new instance.</returns>

		protected override SsoConfiguration CreateConfiguration()
		{
			return new FsSsoProviderConfiguration();
		}

		/// <summary>
		/// Defines post-configuration actions.
		/// </summary>
		protected override void ConfigureInternal()
		{
			// Dropping the admin service and descriptor makes the next admin call reconnect with
			// the new credentials and URL.
			_adminService = null;
			_descriptor = null;
		}

		/// <summary>
		/// Executes provider type specific configuration validation logic.
		/// </summary>
		/// <param name="configuration">A reference to the <b>SsoProviderConfiguration</b>.</param>
		protected override void ValidateConfigurationInternal(SsoConfiguration configuration)
		{
			FsSsoProviderConfiguration config = configuration as FsSsoProviderConfiguration;
			// 1. test URL for configuration service
			// 2. test if admin user is actually an administrator
			using (ConfigurationService configService = IfsServices.CreateConfigurationService(config.FederationServerUrl))
			{
				// The descriptor is built from this configuration service rather than the cached
				// one, so a changed server URL is tested against its own endpoints.
				using (AttributeServiceEx attService = IfsServices.CreateAttributeService(IfsDescriptor.Create(configService), config.AdminUser, config.AdminUserPassword) as AttributeServiceEx)
				{
					// Only an administrator account is accepted, since member lookups, listings
					// and searches all run under this account.
					if (attService.IsAdminUser)
					{
						// 3. set tenant
						config.Tenant = attService.Tenant;
					}
					else
					{
						throw new SsoProviderConfigurationException(GetType(), Type,
							new InvalidOperationException(Strings_Exceptions.Exp_SsoProvider_IfsNoAdminUser));
					}
				}
			}
		}

		/// <summary>
		/// Validates a user with the specified domain.
		/// </summary>
		/// <param name="user">The user to validate.</param>
		/// <param name="password">The password to use when validating the <paramref name="user"/> with the domain.</param>
		/// <param name="additionalData">Additional context-specific credentials.</param>
		/// <returns>A new instance of <b>SsoAuthentication</b> with the information for the authenticated user.</returns>
		protected override SsoAuthentication AuthenticateUserInternal(string user, string password, params string[] additionalData)
		{
			AttributeServiceEx userService = CreateUserService(user, password);
			using (userService)
			{
				// The claims must include identity, tenant and security roles; a sign-in missing any
				// of them is rejected even if the service was created.
				var claims = userService.Claims;

				// check if the required claims are present
				if (!claims.ContainsKey(ClaimType.Identity) || !claims.ContainsKey(ClaimType.Tenant) || !claims.ContainsKey(ClaimType.SecurityRole))
				{
					throw new SsoProviderException(GetType(), Strings_Exceptions.Exp_SsoProvider_Authentication);
				}
				var userSso = IfsHelper.ToSsoUser(userService.CurrentUser);
				// Roles are converted in the order the service returns them; no duplicates are
				// removed.
				var groupsSso = userService.CurrentUserRoles.Select(IfsHelper.ToSsoGroup).ToList();
				return new SsoAuthentication(userSso, groupsSso);
			}
		}

		/// <summary>
		/// Validates a particular group or membership.
		/// </summary>
		/// <param name="member">The member to validate.</param>
		/// <returns><b>true</b> if the object exists in the domain; <b>false</b> otherwise.</returns>
		protected override bool ValidateMemberInternal(SsoMember member)
		{
			AssureAdminService();
			// different test if it is a group or a user
			if (member is SsoGroup)
			{
				// A group is checked by role name and a user by user identity; any other member
				// type counts as not existing.
				return _adminService.FindRole(member.Identifier) != null;
			}
			else if (member is SsoUser)
			{
				return _adminService.FindUser(member.Identifier) != null;
			}
			return false;
		}

		/// <summary>
		/// Updates a particular group in the domain
		/// </summary>
		/// <param name="member">The member to validate.</param>
		/// <returns>The updated member.</returns>
		protected override SsoMember UpdateMemberInternal(SsoMember member)
		{
			AssureAdminService();
			// find member
			if (member is SsoGroup)
			{
				Node group = null;
				// The identifier takes precedence; the name is used only when the identifier is
				// null or empty, and null is returned when neither is set or nothing is found.
				if (!string.IsNullOrEmpty(member.Identifier))
				{
					group = _adminService.FindRole(member.Identifier);
				}
				else if (!string.IsNullOrEmpty(member.Name))
				{
					group = _adminService.FindRole(member.Name);
				}
				// check results
				if (group != null)
				{
					return IfsHelper.ToSsoGroup(group);
				}
			}
			else if (member is SsoUser)
			{
				User user = null;
				if (!string.IsNullOrEmpty(member.Identifier))
				{
					user = _adminService.FindUser(member.Identifier);
				}
				else if (!string.IsNullOrEmpty(member.Name))
				{
					user = _adminService.FindUser(member.Name);
				}
				// check results
				if (user != null)
				{
					return IfsHelper.ToSsoUser(user);
				}
			}
			return null;
		}

		/// <summary>
		/// Gets a collection of groups of the domain.
		/// </summary>
		/// <param name="context">An user specified context.</param>
		/// <param name="member">The member to get its groups. If this parameter is null, all groups will be returned.</param>
		/// <returns>A collection of domain groups.</returns>
		protected override List<SsoGroup> GetGroupsInternal(string context, SsoMember member)
		{
			AssureAdminService();
			// we may look for all groups or just the groups of a user
			if (member == null)
			{
				// all groups
				return _adminService.AllSecurityRoles.Select(IfsHelper.ToSsoGroup).ToList();
			}
			else if (member.MemberType == SsoMemberType.User)
			{
				// groups of a user
				return _adminService.GetUserSecurityRoles(member.Identifier).Select(IfsHelper.ToSsoGroup).ToList();
			}
			// Members that are neither null nor users get null rather than an empty list.
			return null;
		}

		/// <summary>
		/// Gets a collection of users of the domain.
		/// </summary>
		/// <param name="context">An user specified context.</param>
		/// <param name="group">The group to get its users. If this parameter is null, all users will be returned.</param>
		/// <returns>A collection of domain users.</returns>
		protected override List<SsoUser> GetUsersInternal(string context, SsoGroup group)
		{
			AssureAdminService();
			// we may look for all users or just the users of a group
			if (group == null)
			{
				// all users
				return _adminService.GetUsers().Select(IfsHelper.ToSsoUser).ToList();
			}
			else
			{
				// users of a group
				return _adminService.GetSecurityRoleUsers(group.Identifier).Select(IfsHelper.ToSsoUser).ToList();
			}
		}

		/// <summary>
		/// Finds a collection of members (users and/or groups) that correspond to the specified search criteria.
		/// </summary>
		/// <param name="context">An user specified context.</param>
		/// <param name="example">The criteria to search for users or groups.</param>
		/// <param name="searchBoth">A value indicating whether both type of members (users and groups) should be searched for.</param>
		/// <param name="limit">The maximum number of members in the result.</param>
		/// <returns>A collection of domain members.</returns>
		protected override List<SsoMember> SearchMembersInternal(string context, SsoMember example, bool searchBoth, int limit)
		{
			AssureAdminService();
			// determine what to search for
			List<SsoMember> members = new List<SsoMember>();
			// With searchBoth, groups come first, then users; the limit is not applied here, so
			// the result may exceed it.
			if (searchBoth || example is SsoGroup)
			{
				members.AddRange(_adminService.FindRoles(example.Name).Select(IfsHelper.ToSsoGroup));
			}
			if (searchBoth || example is SsoUser)
			{
				members.AddRange(_adminService.FindUsers(example.Name).Select(IfsHelper.ToSsoUser));
			}
			return members;
		}

		/// <summary>
		/// Closes any resources opened by the provider.
		/// </summary>
		protected override void CloseInternal()
		{
			// Disposing clears the field so a later admin call creates a fresh service.
			if (_adminService != null)
			{
				_adminService.Dispose();
				_adminService = null;
			}
		}

		#endregion

		#endregion

		/// <summary>
		/// Gets a reference to the configuration object.
		/// </summary>
		/// <value>A reference to the configuration object.</value>
		private FsSsoProviderConfiguration Configuration
		{
			get { return base.Configuration as FsSsoProviderConfiguration; }
		}

		/// <summary>
		/// Ensures the admin service has been created.
		/// </summary>
		private void AssureAdminService()
		{
			// The admin service is created once and reused until configuration or close resets it.
			if (_adminService != null)
			{
				return;
			}
			try
			{
				AssureDescriptor();
				_adminService = IfsServices.CreateAttributeService(_descriptor, Configuration.AdminUser, Configuration.AdminUserPassword) as AttributeServiceEx;
			}
			catch (System.Exception ex)
			{
				// Any failure creating the descriptor or service is reported with the federation
				// server URL.
				throw new SsoProviderException(GetType(), ex, Strings_Exceptions.Exp_SsoProvider_IfsConfigService, Configuration.FederationServerUrl);
			}
		}

		/// <summary>
		/// Creates an instance of <b>AttributeServiceClient</b> representing a user service.
		/// </summary>
		/// <param name="user">The user to use when establishing the communication</param>
		/// <param name="password">The password to use when establishing the communication</param>
		/// <returns>A new instance of <b>AttributeServiceClient</b>.</returns>
		private AttributeServiceEx CreateUserService(string user, string password)
		{
			AttributeServiceEx userService;
			try
			{
				AssureDescriptor();

				// determine how to create the user service.
				// the user service may be:
				// 1. with username and password
				// 2. with the current user identity
				if (string.IsNullOrEmpty(user) && string.IsNullOrEmpty(password))
				{
					System.Security.Claims.ClaimsIdentity currentIdentity = System.Threading.Thread.CurrentPrincipal.Identity as System.Security.Claims.ClaimsIdentity;
					if (currentIdentity != null)
					{
						userService = new AttributeServiceEx(currentIdentity);
					}
					else
					{
						// A non-claims identity yields a null service, which the caller then
						// dereferences.
						userService = null;
					}
				}
				else
				{
					userService = IfsServices.CreateAttributeService(_descriptor, user, password) as AttributeServiceEx;
				}
			}
			catch (System.Exception ex)
			{
				throw new SsoProviderException(GetType(), ex, Strings_Exceptions.Exp_SsoProvider_Authentication);
			}
			return userService;
		}

		/// <summary>
		/// Ensures the IFS descriptor exists.
		/// </summary>
		private void AssureDescriptor()
		{
			// The descriptor is fetched once from the federation server and cached until the
			// provider is reconfigured.
			if (_descriptor != null)
			{
				return;
			}
			// create a configuration client
			using (ConfigurationServiceClient configService = IfsServices.CreateConfigurationService(Configuration.FederationServerUrl))
			{
				_descriptor = IfsDescriptor.Create(configService);
			}
		}
	}
}
