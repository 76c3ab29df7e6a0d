using System;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common.Security.Ifs;
using Microsoft.IdentityModel.Claims;
using System.ServiceModel.Channels;
using System.ServiceModel;

namespace SolviTix.Repository.FsSsoProvider
{
    /// <summary>
    /// Extention of the AttributeService to allow queries about the current user.
    /// </summary>
    internal class AttributeServiceEx : AttributeService
    {
        #region Construction
        /// <summary>
        /// Search, role-membership and user-listing calls need a service version strictly greater
        /// than 2.3. At 2.3 or below they return empty results instead of calling the service.
        /// </summary>
        private static readonly Version _version23 = new Version(2, 3);
        /// <summary>
        /// These lists are shared by every instance and by every old-version call. Callers get them
        /// as IEnumerable and must not cast them back and modify them.
        /// </summary>
        private static readonly List<User> _emptyUsers = new List<User>();
        private static readonly List<Node> _emptyNodes = new List<Node>();

        /// <summary>
        /// Initializes a new instance of the <see cref="AttributeServiceEx"/> class based on the given binding and endpoint address.
        /// </summary>
        /// <param name="binding">The binding.</param>
        /// <param name="endpoint">The endpoint address.</param>
        public AttributeServiceEx(Binding binding, EndpointAddress endpoint)
            : base(binding, endpoint)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AttributeServiceEx"/> class based on a claims identity.
        /// </summary>
        /// <param name="identity">The claims identity.</param>
        public AttributeServiceEx(IClaimsIdentity identity)
        {
            // Claims come from the token here, so Claims never queries the service for this
            // instance.
            _claims = new Dictionary<ClaimType, List<string>>();
            var rawClaims = new List<Tuple<string, List<string>>>();

            // separate the security roles from all other claims
            var roleClaims = new Tuple<string, List<string>>(SecurityRoleClaim, new List<string>());
            // The role entry goes first and always exists, so ReadClaims records SecurityRole even
            // when the token holds no role claim. It then maps to an empty list, IsAdminUser is
            // false and CurrentUserRoles is empty.
            rawClaims.Add(roleClaims);
            foreach (Claim claim in identity.Claims)
            {
                if (claim.ClaimType == SecurityRoleClaim)
                {
                    // All role claims collect into one list, because ReadClaims keeps only the
                    // first entry per claim type.
                    roleClaims.Item2.Add(claim.Value);
                }
                else
                {
                    // Other claims get one entry each, so when a type repeats, only its first
                    // value survives ReadClaims.
                    rawClaims.Add(new Tuple<string, List<string>>(claim.ClaimType, new List<string>(new[] { claim.Value })));
                }
            }

            // read all other claim types
            ReadClaims(rawClaims);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the claims dictionary.
        /// </summary>
        public Dictionary<ClaimType, List<string>> Claims
        {
            get
            {
                if (_claims == null)
                {
                    // Fetched from the service once, on first access. Each value sequence is
                    // copied into a new list before it is stored.
                    var rawClaims = GetClaims();

                    _claims = new Dictionary<ClaimType, List<string>>();
                    ReadClaims(rawClaims.Select(pair => new Tuple<string, List<string>>(pair.Key, new List<string>(pair.Value))));
                }
                return _claims;
            }
        }

        /// <summary>
        /// Returns true if the current user is an admin user with access to all roles.
        /// </summary>
        public bool IsAdminUser
        {
            get
            {
                List<string> roleValues;
                if (Claims.TryGetValue(ClaimType.SecurityRole, out roleValues))
                {
                    // Exact, case-sensitive match on the role name.
                    return roleValues.Any(role => role == "AttributeServiceCaller");
                }
                return false;
            }
        }


        /// <summary>
        /// Gets the customer tenant of the user.
        /// </summary>
        public string Tenant
        {
            get
            {
                List<string> tenantValues;
                if (Claims.TryGetValue(ClaimType.Tenant, out tenantValues))
                {
                    // Only the first tenant value counts. The result is null when the claim is
                    // absent or has no values.
                    return tenantValues.Count > 0 ? tenantValues[0] : null;
                }
                return null;
            }
        }

        /// <summary>
        /// Gets the current user.
        /// </summary>
        public User CurrentUser
        {
            get
            {
                if (_currentUser == null)
                {
                    List<string> name;
                    List<string> upn;
                    Claims.TryGetValue(ClaimType.Identity, out upn);
                    Claims.TryGetValue(ClaimType.CommonName, out name);
                    // Built once and cached. The Identity claim fills both UserIdentifier and
                    // Identity2, and only the first value of each claim is used. A missing claim
                    // gives an empty string, not null.
                    _currentUser = new User()
                    {
                        UserIdentifier = upn != null ? upn[0] : string.Empty,
                        CommonName = name != null ? name[0] : string.Empty,
                        Identity2 = upn != null ? upn[0] : string.Empty
                    };
                }
                return _currentUser;
            }
        }

        /// <summary>
        /// Gets the current user's roles.
        /// </summary>
        public List<Node> CurrentUserRoles
        {
            get
            {
                if (_currentUserRoles == null)
                {
                    // Built once and cached, and empty when there is no role claim. Nodes are
                    // tagged with RoleMasterData so they carry the same type as role nodes from
                    // the service.
                    _currentUserRoles = new List<Node>();

                    List<string> roleValues;
                    if (Claims.TryGetValue(ClaimType.SecurityRole, out roleValues))
                    {
                        _currentUserRoles.AddRange(roleValues.Select(r => new Node() { Type = RoleMasterData, Name = r }));
                    }
                }
                return _currentUserRoles;
            }
        }
        #endregion

        #region AttributeService Methods

        /// <summary>
        /// Gets all security roles.
        /// </summary>
        public IEnumerable<Node> AllSecurityRoles
        {
            // Queries the service on every access, so each FindRole call costs a full role
            // listing.
            get { return GetRootNodes(RoleMasterData); }
        }


        /// <summary>
        /// Gets the set of users for a given node.
        /// </summary>
        public IEnumerable<User> GetSecurityRoleUsers(string identity)
        {
            if (this.Version > _version23)
            {
                return GetUsersInNode(RoleMasterData, identity, 0);
            }
            return _emptyUsers;
        }


        /// <summary>
        /// Gets all of the nodes that the identity is in.
        /// </summary>
        public IEnumerable<Node> GetUserSecurityRoles(string identity)
        {
            if (this.Version > _version23)
            {
                var allNodes = GetNodesContainingUser(new User() { Identity2 = identity });
                // The service returns nodes of every type and only security roles are kept. The
                // filter is deferred and runs when the caller enumerates.
                return allNodes.Where(node => node.Type == RoleMasterData);
            }
            return _emptyNodes;
        }

        /// <summary>
        /// Identifies the specified security roles that contain a specified pattern.
        /// </summary>
        /// <param name="name">The partial name.</param>
        /// <returns>All security roles that match the name.</returns>
        public IEnumerable<Node> FindRoles(string name)
        {
            if (this.Version > _version23)
            {
                return GetFilteredRootNodes(RoleMasterData, name);
            }
            return _emptyNodes;
        }

        /// <summary>
        /// Identifies the rpecified security role.
        /// </summary>
        /// <param name="name">The role name.</param>
        /// <returns>The actual security role, or null of there is no role with this name.</returns>
        public Node FindRole(string name)
        {
            // Works on every service version, unlike FindRoles. Names match ignoring case, and the
            // first match wins.
            return AllSecurityRoles.FirstOrDefault(role => string.Compare(role.Name, name, true) == 0);
        }


        /// <summary>
        /// Finds users with a matching identifier or common name.
        /// </summary>
        /// <param name="name">The full or partial name to search for.</param>
        /// <returns>The set of matching users.</returns>
        public IEnumerable<User> FindUsers(string name)
        {
            if (this.Version > _version23)
            {
                // Three service calls, one per field, all made eagerly here.
                var upnMatches = GetMatchingUsers(new User() { UserIdentifier = name });
                var nameMatches = GetMatchingUsers(new User() { CommonName = name });
                var identityMatches = GetMatchingUsers(new User() { Identity2 = name });
                // Union is deferred and uses UserComparer to drop duplicates, including duplicates
                // within a single result. UPN matches come first, then name matches, then identity
                // matches.
                return upnMatches.Union(nameMatches, new UserComparer()).Union(identityMatches, new UserComparer());
            }
            return _emptyUsers;
        }

        /// <summary>
        /// Finds the specified user.
        /// </summary>
        /// <param name="identity">The UPN identity for us2.</param>
        /// <returns>The actual user, or null if there is no user with this ID.</returns>
        public User FindUser(string identity)
        {
            if (this.Version > _version23)
            {
                // At 2.3 or below there is no lookup by example, so the identity goes to the
                // person-identifier lookup instead.
                return GetUserByExample(new User() { Identity2 = identity });
            }
            else
            {
                return GetUserByPersonIdentifier(identity);
            }
        }


        /// <summary>
        /// Returns true if the version of the attribute service supports search.
        /// </summary>
        /// <returns></returns>
        public bool SupportsSearch()
        {
            return this.Version > _version23;
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// Reads and creates claims.
        /// </summary>
        /// <param name="rawClaims">The claims to read.</param>
        private void ReadClaims(IEnumerable<Tuple<string, List<string>>> rawClaims)
        {
            List<string> value;
            // Only the first entry per claim type is read and later entries are ignored. Each key
            // is therefore added at most once, and Add cannot throw as long as _claims starts
            // empty. Claim types not listed here are dropped, and the lists are stored as given,
            // not copied.
            value = rawClaims.Where(pair => pair.Item1 == EnvironmentClaim).Select(pair => pair.Item2).FirstOrDefault();
            if (value != null) { _claims.Add(ClaimType.Environment, value); }

            value = rawClaims.Where(pair => pair.Item1 == TenantClaim).Select(pair => pair.Item2).FirstOrDefault();
            if (value != null) { _claims.Add(ClaimType.Tenant, value); }
            
            value = rawClaims.Where(pair => pair.Item1 == CustomerClaim).Select(pair => pair.Item2).FirstOrDefault();
            if (value != null) { _claims.Add(ClaimType.Customer, value); }

            value = rawClaims.Where(pair => pair.Item1 == AccountingEntityClaim).Select(pair => pair.Item2).FirstOrDefault();
            if (value != null) { _claims.Add(ClaimType.AccountingEntity, value); }
            
            value = rawClaims.Where(pair => pair.Item1 == SecurityRoleClaim).Select(pair => pair.Item2).FirstOrDefault();
            if (value != null) { _claims.Add(ClaimType.SecurityRole, value); }

            value = rawClaims.Where(pair => pair.Item1 == IdentityClaim).Select(pair => pair.Item2).FirstOrDefault();
            if (value != null) { _claims.Add(ClaimType.Identity, value); }

            value = rawClaims.Where(pair => pair.Item1 == CommonNameClaim).Select(pair => pair.Item2).FirstOrDefault();
            if (value != null) { _claims.Add(ClaimType.CommonName, value); }
        }

        /// <summary>
        /// A comparer for ifs users.
        /// </summary>
        private class UserComparer : IEqualityComparer<User>
        {
            public bool Equals(User x, User y)
            {
                // Two users are the same when Identity2 matches, ignoring case.
                return string.Compare(x.Identity2, y.Identity2, true) == 0;
            }

            public int GetHashCode(User obj)
            {
                // The hash comes from the identification, which falls back to UPN when Identity2
                // is null.
                return IfsHelper.GetIdentification(obj).GetHashCode();
            }
        }

        #endregion

        #region Static Members
        /// <summary>
        /// Claim types are compared against these with ordinal string equality, so they must equal
        /// the issued claim types exactly.
        /// </summary>
        private const string EnvironmentClaim = @"http://schemas.dorveren.com/claims/EnvironmentType";
        private const string TenantClaim = @"http://schemas.dorveren.com/claims/Tenant";
        private const string CustomerClaim = @"http://schemas.dorveren.com/claims/Customer";
        private const string AccountingEntityClaim = @"http://schemas.dorveren.com/claims/AccountingEntity";
        private const string SecurityRoleClaim = @"http://schemas.dorveren.com/claims/SecurityRole";
        private const string IdentityClaim = @"http://schemas.dorveren.com/claims/Identity2";
        private const string CommonNameClaim = @"http://schemas.xmlsoap.org/claims/CommonName";

        /// <summary>
        /// Node type that marks security roles. It is used to query the service and to filter and
        /// tag role nodes.
        /// </summary>
        private const string RoleMasterData = "Security Role";
        #endregion

        private Dictionary<ClaimType, List<string>> _claims;
        private User _currentUser;
        private List<Node> _currentUserRoles;
    }
}
