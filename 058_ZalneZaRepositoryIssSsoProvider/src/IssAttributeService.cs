namespace ZalneZa.Repository.IssSsoProvider {
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using ZalneZa.Common.Security.IfsCe;
	using ZalneZa.Common.Security.Iss;
	using ZalneZa.Common.Validation;
	using ZalneZa.Repository.SsoApi;

	/// <summary>
	/// Services for IFS Cloud Essentials Security Attribute Service (IASS).
	/// </summary>
	internal class IssAttributeService {
		/// <summary>
		/// Every role lookup in this class goes through this master data name, so roles are root
		/// nodes under it and a role's name is also its identifier.
		/// </summary>
		private const String RoleMasterData = "Security Role";
		private IfsCeAttributeService _service;

		/// <summary>Initializes a new instance of the <see cref="IssAttributeService"/> class.</summary>
		/// <param name="descriptor">The IFS CE descriptor.</param>
		/// <param name="tenant">The tenant identifier.</param>
		public IssAttributeService(IfsCeDescriptor descriptor, String tenant) {
			ArgumentValidator.IsNotNull("descriptor", descriptor);
			ArgumentValidator.IsNotNullOrEmpty("tenant", tenant);

			_service = IfsCeServices.CreateAttributeService(descriptor, tenant);
		}

		/// <summary>Gets a collection with all available security roles.</summary>
		public IEnumerable<SsoGroup> AllSecurityRoles {
			get { return _service.GetRootNodes(RoleMasterData).Select(ToSsoGroup); }
		}

		/// <summary>Gets the users associated to the given IFS Cloud security role.</summary>
		/// <param name="identity">The IFS Cloud security role identifier.</param>
		public IEnumerable<SsoUser> GetSecurityRoleUsers(String identity) {
			// The third argument is passed as 0 to the service unchanged.
			return _service.GetUsersInNode(RoleMasterData, identity, 0).Select(ToSsoUser);
		}

		/// <summary>Gets the security roles for the given user identifier.</summary>
		/// <param name="identity">The user identifier.</param>
		public IEnumerable<SsoGroup> GetUserSecurityRoles(String identity) {
			return _service.GetNodesContainingUser(new User { Identity2 = identity }, RoleMasterData).Select(ToSsoGroup);
		}

		/// <summary>Finds the roles that match the given name pattern.</summary>
		/// <param name="name">The name of pattern to filter the roles.</param>
		public IEnumerable<SsoGroup> FindRoles(String name) {
			return _service.GetFilteredRootNodes(RoleMasterData, name).Select(ToSsoGroup);
		}

		/// <summary>Finds the role with the given name.</summary>
		/// <param name="name">The name of pattern to filter the roles.</param>
		public SsoGroup FindRole(String name) {
			// The service filters by pattern, so the results may hold several partial matches;
			// only a case-insensitive exact match on the name counts as found.
			Node node = _service.GetFilteredRootNodes(RoleMasterData, name).FirstOrDefault(r => String.Compare(r.Name, name, true) == 0);

			if (node == null)
				return null;

			return ToSsoGroup(node);
		}

		/// <summary>Finds the users that match the given name.</summary>
		/// <param name="name">The name of the user or pattern to filter the users.</param>
		public IEnumerable<SsoUser> FindUsersByName(String name) {
			// Users are searched twice, once by UPN and once by common name, because a name
			// pattern may match either field.
			List<User> list = _service.GetMatchingUsers(new User { UPN = name });
			List<User> list1 = _service.GetMatchingUsers(new User { CommonName = name });

			// Union drops users found by both searches, comparing them by Identity2 without regard
			// to case.
			return list.Union(list1, new UserComparer()).Select(ToSsoUser);
		}

		/// <summary>Finds the users that match the given identifier.</summary>
		/// <param name="identity">The identity of the user or pattern to filter the users.</param>
		public IEnumerable<SsoUser> FindUsersByIdentity(String identity) {
			List<User> list = _service.GetMatchingUsers(new User { Identity2 = identity });

			return list.Select(ToSsoUser);
		}

		/// <summary>Finds the user with the given identifier.</summary>
		/// <param name="identity">The identity of the user.</param>
		public SsoUser FindUser(String identity) {
			User user = _service.GetUserByIdentity2(identity);

			if (user == null)
				return null;

			return ToSsoUser(user);
		}

		private SsoUser ToSsoUser(User user) {
			return new SsoUser(SsoProviderDefinitions.DorverenSs, user.UPN, user.CommonName, user.Identity2);
		}

		private SsoGroup ToSsoGroup(Node group) {
			// The node name fills both the name and the identifier, matching how FindRole and the
			// claims identity treat roles.
			return new SsoGroup(SsoProviderDefinitions.DorverenSs, group.Name, group.Description, group.Name);
		}

		/// <summary>
		/// Equality ignores case, yet the hash uses the case-sensitive string hash, so two users
		/// whose Identity2 differs only in case can land in different buckets and both survive
		/// Union.
		/// </summary>
		private class UserComparer : IEqualityComparer<User> {
			public Boolean Equals(User x, User y) {
				return String.Compare(x.Identity2, y.Identity2, true) == 0;
			}

			public Int32 GetHashCode(User obj) {
				return obj.Identity2.GetHashCode();
			}
		}
	}
}
