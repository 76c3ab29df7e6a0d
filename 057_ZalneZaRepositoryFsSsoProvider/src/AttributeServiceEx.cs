/*
 * Extends the base attribute service with claim-derived properties for the signed-in user and with
 * role and user lookups. Claims come either from a ClaimsIdentity given to the constructor or, on
 * the first read of Claims, from the base GetClaims call. ReadClaims maps the known claim URIs
 * into a dictionary keyed by ClaimType. CurrentUser and CurrentUserRoles are built from that
 * dictionary and cached on first access. The search methods call the base service only when its
 * Version is above 2.3 and otherwise return shared empty lists; FindUser instead falls back to a
 * lookup by person identifier, and FindRole filters the root role nodes on any version.
 */
using ZalneZa.Common.Security.Ifs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace ZalneZa.Repository.FsSsoProvider
{
    /// <summary>
    /// Add AttributeService functionality not yet available in OPAL/FS Required by CSW - ModifiedClaimService.cs
    /// </summary>
    internal class AttributeServiceEx : AttributeService
    {
        /// <summary>
        /// Claim type URIs that ReadClaims matches by exact, case-sensitive string equality; claims
        /// of any other type are dropped.
        /// </summary>
        private const string EnvironmentClaim = "http://schemas.dorveren.com/claims/EnvironmentType";
        private const string TenantClaim = "http://schemas.dorveren.com/claims/Tenant";
        private const string CustomerClaim = "http://schemas.dorveren.com/claims/Customer";
        private const string AccountingEntityClaim = "http://schemas.dorveren.com/claims/AccountingEntity";
        private const string SecurityRoleClaim = "http://schemas.dorveren.com/claims/SecurityRole";
        private const string IdentityClaim = "http://schemas.dorveren.com/claims/Identity2";
        private const string CommonNameClaim = "http://schemas.xmlsoap.org/claims/CommonName";
        /// <summary>
        /// Used both as the node Type given to roles built from claims and as the master data name
        /// passed to the base role queries.
        /// </summary>
        private const string RoleMasterData = "Security Role";

        /// <summary>
        /// Search methods require Version to be strictly greater than this value, so a service
        /// reporting exactly 2.3 takes the fallback path.
        /// </summary>
        private static readonly Version _version23;
        private static readonly List<User> _emptyUsers;
        private static readonly List<Node> _emptyNodes;
        /// <summary>
        /// Stays null until the Claims getter runs, unless the ClaimsIdentity constructor has
        /// already filled it; it is never reset afterwards.
        /// </summary>
        private Dictionary<ClaimType, List<string>> _claims;
        private User _currentUser;
        private List<Node> _currentUserRoles;

        static AttributeServiceEx()
        {
            _version23 = new Version(2, 3);
            _emptyUsers = new List<User>();
            _emptyNodes = new List<Node>();
        }

        public AttributeServiceEx(Binding binding, EndpointAddress endpoint) : base(binding, endpoint)
        {
        }

        /// <summary>
        /// Lets FindUsers merge its three result sets: two users count as equal when their
        /// Identity2 values match ignoring case.
        /// </summary>
        private class UserComparer : IEqualityComparer<User>
        {
            public bool Equals(User x, User y)
            {
                return string.Compare(x.Identity2, y.Identity2, true) == 0;
            }

            public int GetHashCode(User obj)
            {
                return IfsHelper.GetIdentification(obj).GetHashCode();
            }
        }

        /// <summary>
        /// Builds the claim data from an already authenticated claims identity.
        /// </summary>
        public AttributeServiceEx(System.Security.Claims.ClaimsIdentity identity)
        {
            // Creating the dictionary here means the Claims getter never calls GetClaims for an
            // instance built from an identity.
            _claims = new Dictionary<ClaimType, List<string>>();
            List<Tuple<string, List<string>>> rawClaims = new List<Tuple<string, List<string>>>();

            // build a list of claims grouped by their type.
            Tuple<string, List<string>> roles = new Tuple<string, List<string>>(SecurityRoleClaim, new List<string>());
            // The role group is added before the loop, so SecurityRole is always present, even as
            // an empty list. All role values collect into this one entry; for example, role claims
            // "A" and "B" give a single tuple holding ["A", "B"].
            rawClaims.Add(roles);

            foreach (Claim claim in identity.Claims)
            {
                if (claim.Type == SecurityRoleClaim)
                {
                    roles.Item2.Add(claim.Value);
                }
                else
                {
                    // Every other claim gets its own one-value tuple. Because ReadClaims keeps
                    // only the first tuple per type, a repeated claim type, such as two Tenant
                    // claims, keeps only the first value.
                    rawClaims.Add(new Tuple<string, List<string>>(claim.Type, new List<string>() { claim.Value }));
                }
            }

            // Read the claims needed by CSW.
            ReadClaims(rawClaims);
        }


        // get the raw claim data pulled from the list of claims returned from a successful login
        public Dictionary<ClaimType, List<string>> Claims
        {
            get
            {
                if (_claims == null)
                {
                    _claims = new Dictionary<ClaimType, List<string>>();
                    // Turns the base key/value pairs into the same tuple shape the identity
                    // constructor builds, giving each value set its own new list.
                    ReadClaims(GetClaims().Select(pair => new Tuple<string, List<string>>(pair.Key, new List<string>(pair.Value))));
                }
                return _claims;
            }
        }

        // is the logged in user in the administrator group
        public bool IsAdminUser
        {
            get
            {
                List<string> roles;
                if (Claims.TryGetValue(ClaimType.SecurityRole, out roles))
                {
                    // The role name match is exact and case-sensitive; no SecurityRole entry at
                    // all also yields false.
                    return roles.Any(role => role == "AttributeServiceCaller");
                }
                return false;
            }
        }

        // get the tenant claim can be NULL in C2
        public string Tenant
        {
            get
            {
                List<string> tenant;
                if (Claims.TryGetValue(ClaimType.Tenant, out tenant))
                {
                    // An empty value list is treated the same as a missing claim.
                    if (tenant.Count <= 0)
                    {
                        return null;
                    }
                    return tenant[0];
                }
                return null;
            }
        }

        // get the current user from the claims
        public User CurrentUser
        {
            get
            {
                // Built once and cached. UserIdentifier and Identity2 both take the first Identity
                // claim value, and a missing claim leaves the field as an empty string.
                if (_currentUser == null)
                {
                    List<string> commonName;
                    List<string> identity;

                    Claims.TryGetValue(ClaimType.Identity, out identity);
                    Claims.TryGetValue(ClaimType.CommonName, out commonName);

                    _currentUser = new User()
                    {
                        UserIdentifier = identity != null ? identity[0] : string.Empty,
                        CommonName = commonName != null ? commonName[0] : string.Empty,
                        Identity2 = identity != null ? identity[0] : string.Empty,
                    };
                }
                return _currentUser;
            }
        }

        public List<Node> CurrentUserRoles
        {
            get
            {
                // Cached on first read; each role string becomes a Node of the role type with that
                // string as its Name. With no role claim the result is an empty list, not null.
                if (_currentUserRoles == null)
                {
                    _currentUserRoles = new List<Node>();
                    List<string> roles;
                    if (Claims.TryGetValue(ClaimType.SecurityRole, out roles))
                    {
                        _currentUserRoles.AddRange(roles.Select(r => new Node() { Type = RoleMasterData, Name = r }));
                    }
                }
                return _currentUserRoles;
            }
        }

        public IEnumerable<Node> AllSecurityRoles
        {
            // Not cached, so every read calls GetRootNodes again. FindRole relies on this.
            get { return GetRootNodes(RoleMasterData); }
        }

        public IEnumerable<User> GetSecurityRoleUsers(string identity)
        {
            if (Version > _version23)
            {
                return GetUsersInNode(RoleMasterData, identity, 0);
            }
            else
            {
                return _emptyUsers;
            }
        }

        public IEnumerable<Node> GetUserSecurityRoles(string identity)
        {
            if (Version > _version23)
            {
                // Looks up nodes with an example user that has only Identity2 set, then keeps only
                // the nodes of the role type.
                var nodes = GetNodesContainingUser(new User { Identity2 = identity });
                return nodes.Where(node => node.Type == RoleMasterData);
            }
            else
            {
                return _emptyNodes;
            }
        }

        public IEnumerable<Node> FindRoles(string name)
        {
            if (Version > _version23)
            {
                return GetFilteredRootNodes(RoleMasterData, name);
            }
            else
            {
                return _emptyNodes;
            }
        }

        public Node FindRole(string name)
        {
            // Works on any service version. Names match ignoring case, the first match wins, and
            // null is returned when nothing matches.
            return AllSecurityRoles.FirstOrDefault(role => string.Compare(role.Name, name, true) == 0);
        }

        public IEnumerable<User> FindUsers(string name)
        {
            if (Version > _version23)
            {
                // Do a search on username, common name and userdefinedurl
                var usersByUsername = GetMatchingUsers(new User { UserIdentifier = name });
                var usersByCommonName = GetMatchingUsers(new User { CommonName = name });
                var usersByUserDefinedURL = GetMatchingUsers(new User { Identity2 = name });
                // Union keeps the first occurrence of each user in order, username matches first,
                // and runs lazily when the caller enumerates.
                return
                    usersByUsername
                    .Union(usersByCommonName, new UserComparer())
                    .Union(usersByUserDefinedURL, new UserComparer());
            }
            else
            {
                return _emptyUsers;
            }
        }

        public User FindUser(string identity)
        {
            // Newer services search by example on Identity2; older ones use the person identifier
            // lookup with the same string.
            if (Version > _version23)
            {
                return GetUserByExample(new User { Identity2 = identity });
            }
            else
            {
                return GetUserByPersonIdentifier(identity);
            }
        }

        /// <summary>
        /// Lets callers tell whether the search methods will query the service or just return empty
        /// results.
        /// </summary>
        public bool SupportsSearch()
        {
            return Version > _version23;
        }

        // read the claim data
        private void ReadClaims(IEnumerable<Tuple<string, List<string>>> rawClaims)
        {
            // environment id (only in OSSI)
            List<string> values = rawClaims
                .Where(pair => pair.Item1 == EnvironmentClaim)
                .Select(pair => pair.Item2)
                .FirstOrDefault();
            // Each block stores the value list of the first tuple whose type matches its URI.
            // Every ClaimType key is added at most once per call, so Add cannot meet a duplicate
            // key on the fresh dictionary the callers supply.
            if (values != null)
            {
                _claims.Add(ClaimType.Environment, values);
            }

            // tenant
            values = rawClaims
                .Where(pair => pair.Item1 == TenantClaim)
                .Select(pair => pair.Item2)
                .FirstOrDefault();
            if (values != null)
            {
                _claims.Add(ClaimType.Tenant, values);
            }

            // customer (only in C2)
            values = rawClaims
                .Where(pair => pair.Item1 == CustomerClaim)
                .Select(pair => pair.Item2)
                .FirstOrDefault();
            if (values != null)
            {
                _claims.Add(ClaimType.Customer, values);
            }

            // accounting entity (only in S3)
            values = rawClaims
                .Where(pair => pair.Item1 == AccountingEntityClaim)
                .Select(pair => pair.Item2)
                .FirstOrDefault();
            if (values != null)
            {
                _claims.Add(ClaimType.AccountingEntity, values);
            }

            // roles
            values = rawClaims
                .Where(pair => pair.Item1 == SecurityRoleClaim)
                .Select(pair => pair.Item2)
                .FirstOrDefault();
            // From the identity constructor this always matches, because the role tuple is always
            // added there, even when it holds no values.
            if (values != null)
            {
                _claims.Add(ClaimType.SecurityRole, values);
            }

            // identity
            values = rawClaims
                .Where(pair => pair.Item1 == IdentityClaim)
                .Select(pair => pair.Item2)
                .FirstOrDefault();
            if (values != null)
            {
                _claims.Add(ClaimType.Identity, values);
            }

            // common name
            values = rawClaims
                .Where(pair => pair.Item1 == CommonNameClaim)
                .Select(pair => pair.Item2)
                .FirstOrDefault();
            if (values != null)
            {
                // The stored lists are the ones inside the tuples, not copies, so the dictionary
                // shares them with the caller's tuples.
                _claims.Add(ClaimType.CommonName, values);
            }
        }

    }
}
