namespace ZalneZa.Repository.IssSsoProvider {
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using ZalneZa.Common;
	using ZalneZa.Common.Application;
	using ZalneZa.Common.Security.IfsCe;
	using ZalneZa.Repository.Common.Exceptions;
	using ZalneZa.Repository.SsoApi;
	using ZalneZa.Repository.SsoApi.Provider;

	using Strings = Resources.Strings_Exceptions;
	internal class IssSsoProvider : SsoProviderBase {
		private IfsCeDescriptor _descriptor;
		private IssAttributeService _service;

		/// <summary>
		/// Initializes a new instance of the <see cref="IssSsoProvider"/> class.
		/// </summary>
		public IssSsoProvider() : base(SsoProviderDefinitions.DorverenSs) {
			_descriptor = new IfsCeDescriptor();

			// Only the BI API application takes the descriptor from the application services;
			// every other application type keeps a default descriptor.
			if (ApplicationContext.Descriptor.Type == ApplicationType.BiApi) {
				_descriptor = ApplicationContext.Service<IfsCeDescriptor>();

				if (_descriptor == null) {
					throw new SsoProviderException(GetType(), "IFS CE descriptor is not available in the application!");
				}
			}
		}

		/// <inheritdoc />
		public override Boolean NeedsUserName {
			get { return false; }
		}

		/// <inheritdoc />
		public override Boolean NeedsPassword {
			get { return false; }
		}

		/// <inheritdoc />
		public override Boolean SupportsCurrentUser {
			get { return true; }
		}

		/// <summary>
		/// Creates the SSO provider configuration.
		/// </summary>
		protected override SsoConfiguration CreateConfiguration() {
			return new IssSsoProviderConfiguration();
		}

		/// <summary>
		/// Configures this instance.
		/// </summary>
		protected override void ConfigureInternal() {
		}

		/// <summary>
		/// Validates the configuration.
		/// </summary>
		/// <param name="configuration">The configuration.</param>
		protected override void ValidateConfigurationInternal(SsoConfiguration configuration) {
			// The base class creates the configuration through CreateConfiguration, so the cast
			// yields this provider's configuration type.
			IssSsoProviderConfiguration cfg = configuration as IssSsoProviderConfiguration;

			// A tenant is required because sign-in compares it with the user's tenant claim and
			// the attribute service is created for it.
			if (String.IsNullOrWhiteSpace(cfg.Tenant))
				throw new SsoProviderConfigurationException(GetType(), Type, new InvalidOperationException(Strings.Exp_SsoProvider_IssNoTenant));
		}

		/// <summary>
		/// Authenticates the user internal.
		/// </summary>
		/// <param name="user">The user to authenticate.</param>
		/// <param name="password">The password of the user.</param>
		/// <param name="additionalData">Additional data that can be used to authenticate the user.</param>
		protected override SsoAuthentication AuthenticateUserInternal(String user, String password, params String[] additionalData) {
			// The additional data is a flat list of claim name and value pairs, which
			// IssClaimsIdentity reads two entries at a time.
			IssClaimsIdentity identity = new IssClaimsIdentity(additionalData.ToList());

			identity.EnsureValid();

			// A token that passes the BI checks may still lack a UPN or roles; these are fetched
			// from the attribute service, and the result is validated again.
			if (!identity.IsComplete) {
				AssureService();

				identity.Complete(_service);
				identity.EnsureValid();
			}
			
			// Users from any other tenant are refused even when their token is valid. The mismatch
			// is logged as critical, but the user only sees the generic authentication error.
			if (!String.Equals(identity.CurrentTenant, Configuration.Tenant, StringComparison.InvariantCultureIgnoreCase)) {
				ApplicationContext.Log.Critical(GetType(), 2456, "Repository has been accessed from a different tenant! Repository tenant is '{0}' while the user tenant is '{1}'", Configuration.Tenant, identity.CurrentTenant);
				throw new SsoProviderException(GetType(), Strings.Exp_SsoProvider_Authentication);
			}

			return new SsoAuthentication(identity.CurrentUser, identity.CurrentUserGroups.ToList());
		}

		/// <summary>Validates if the given member exists/is configured correctly.</summary>
		/// <param name="member">The member to validate.</param>
		/// <returns>
		///   <c>true</c> if exists/is configured correctly.
		/// </returns>
		protected override Boolean ValidateMemberInternal(SsoMember member) {
			AssureService();

			// Groups are checked by role name and users by Identity2; any other member type counts
			// as not valid.
			if (member is SsoGroup) {
				return _service.FindRole(member.Identifier) != null;
			} else if (member is SsoUser) {
				return _service.FindUser(member.Identifier) != null;
			}

			return false;
		}

		protected override SsoMember UpdateMemberInternal(SsoMember member) {
			AssureService();

			// The identifier is tried first and the name only when no identifier is set; for users
			// the name is also looked up as an Identity2.
			if (member is SsoGroup) {
				if (!String.IsNullOrEmpty(member.Identifier))
					return _service.FindRole(member.Identifier);
				if (!String.IsNullOrEmpty(member.Name))
					return _service.FindRole(member.Name);
			} else if (member is SsoUser) {
				if (!String.IsNullOrEmpty(member.Identifier))
					return _service.FindUser(member.Identifier);
				if (!String.IsNullOrEmpty(member.Name))
					return _service.FindUser(member.Name);
			}

			// Unknown member types, or members with neither identifier nor name, return null.
			return null;
		}

		/// <summary>Returns the groups associated to the specified member. If member is null, then it returns all available groups.</summary>
		/// <param name="context">The context.</param>
		/// <param name="member">The member.</param>
		protected override List<SsoGroup> GetGroupsInternal(String context, SsoMember member) {
			AssureService();

			// A null member lists all roles; a user lists their roles; any other member type
			// returns null instead of an empty list.
			if (member == null) {
				return _service.AllSecurityRoles.ToList();
			} else if (member.MemberType == SsoMemberType.User) {
				return _service.GetUserSecurityRoles(member.Identifier).ToList();
			}

			return null;
		}

		/// <summary>Returns the users associated to the specified group.</summary>
		/// <param name="context">The context.</param>
		/// <param name="group">The group.</param>
		protected override List<SsoUser> GetUsersInternal(String context, SsoGroup group) {
			AssureService();

			if (group == null)
				return new List<SsoUser>();

			return _service.GetSecurityRoleUsers(group.Identifier).ToList();
		}

		/// <summary>Searches for members that match the given example.</summary>
		/// <param name="context">The context.</param>
		/// <param name="example">The example.</param>
		/// <param name="searchBoth">if set to <c>true</c> [search both].</param>
		/// <param name="limit">The maximum number of members to return.</param>
		protected override List<SsoMember> SearchMembersInternal(String context, SsoMember example, Boolean searchBoth, Int32 limit) {
			AssureService();

			List<SsoMember> list = new List<SsoMember>();

			// When both kinds are searched, roles are added first, so with a small limit Take may
			// drop every user.
			if (searchBoth || example is SsoGroup) {
				String key = example.Name;
				if (String.IsNullOrEmpty(key))
					key = example.Identifier;

				if (!String.IsNullOrEmpty(key)) {
					list.AddRange(_service.FindRoles(key));
				}
			}

			if (searchBoth || example is SsoUser) {
				// Users are matched by name when one is given, otherwise by identity; both are
				// never used together.
				if (!String.IsNullOrEmpty(example.Name)) {
					list.AddRange(_service.FindUsersByName(example.Name));
				} else if (!String.IsNullOrEmpty(example.Identifier)) {
					list.AddRange(_service.FindUsersByIdentity(example.Identifier));
				}
			}

			return list.Take(limit).ToList();
		}

		/// <inheritdoc />
		protected override void CloseInternal() {
		}

		private IssSsoProviderConfiguration Configuration {
			get { return base.Configuration as IssSsoProviderConfiguration; }
		}

		/// <summary>
		/// The attribute service is created lazily on first use, after configuration has set the
		/// tenant. A failure is rethrown with the service URL in the message.
		/// </summary>
		private void AssureService() {
			if (_service != null)
				return;

			try {
				_service = new IssAttributeService(_descriptor, Configuration.Tenant);
			} catch (Exception e) {
				throw new SsoProviderException(GetType(), e, Strings.Exp_SsoProvider_IssAttributeService, _descriptor.AttributeServiceUrl);
			}
		}
	}
}
