/*
 * Reads users and groups from an LDAP directory through System.DirectoryServices and turns each
 * search hit into an SsoUser or SsoGroup. Public entry points build an LDAP filter string from the
 * configured attribute names, run it under a root DirectoryEntry, and map each SearchResult with
 * CreateSsoMember. Every bind goes through GetRootEntry. It first probes the connection with the
 * supplied credentials. If that fails, it looks up the login name's distinguished name and retries
 * with that. Membership queries either search groups for the user's FQN or read the raw membership
 * values of one member and match them to groups or users.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.DirectoryServices;
using ZalneZa.Common.Validation;
using ZalneZa.Log;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Resources;
using ZalneZa.Repository.SsoApi;


namespace ZalneZa.Repository.LdapSsoProvider
{
    /// <summary>
    /// Holds only the read-only configuration, so instances keep no other state between calls;
    /// every search opens and disposes its own directory entry.
    /// </summary>
    internal class LdapHelper
    {
        #region Consts, Fields, Constructors...

        /// <summary>
        /// Logger resolved from the declaring type via reflection, shared by all instances.
        /// </summary>
        private static readonly ILogger Log = Logger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Passed as the message id to every log call in this class.
        /// </summary>
        private const int LogMessageId = 2451;

        /// <summary>
        /// HRESULTs are written as hex above int.MaxValue, so unchecked casts give the negative int
        /// that COMException.ErrorCode reports; IsConnectionPossible switches on these three.
        /// </summary>
        private const int LdapInvalidCredentials = unchecked((int) 0X8007052E);
        private const int LdapOperationsError = unchecked((int)0X80072020);
        private const int LdapNoSuchObject = unchecked((int)0X80072030);

        /// <summary>
        /// Supplies attribute names, base filters, credentials, paging and the server address;
        /// never null after construction.
        /// </summary>
        private readonly LdapSsoProviderConfiguration _configuration;

        /// <summary>
        /// Bundles the configured attribute names for one member type, so user and group code can
        /// share the same filter-building and mapping methods.
        /// </summary>
        internal class MemberAttributes
        {
            internal SsoMemberType Type { get; private set; } 
            internal string AllMembers { get; private set; }
            internal string Membership { get; private set; }
            internal string Name { get; private set; }
            internal string Id { get; private set; }
            internal string Description { get; private set; }

            /// <summary>
            /// The attributes loaded by each DirectorySearcher: the membership, name, id and
            /// description attributes, in that order.
            /// </summary>
            internal string[] PropertyList
            {
                get
                {
                    return new[] { Membership, Name, Id, Description };
                }
            }

            private MemberAttributes(SsoMemberType type, string allMembers, string membership, string name, string id, string description)
            {
                Type = type;
                AllMembers = allMembers;
                Membership = membership;
                Name = name;
                Id = id;
                Description = description;
            }

            /// <summary>
            /// For groups, Membership is the attribute listing a group's members, and AllMembers is
            /// the filter matching every group.
            /// </summary>
            internal static MemberAttributes CreateGroupAttributes(LdapSsoProviderConfiguration configuration)
            {
                return new MemberAttributes(SsoMemberType.Group, configuration.AllGroupsQuery,
                    configuration.MembersAttr, configuration.GroupNameAttr, configuration.GroupIdAttr,
                    configuration.GroupDescAttr);
            }

            /// <summary>
            /// For users, Membership is the attribute listing the groups a user belongs to.
            /// </summary>
            internal static MemberAttributes CreateUserAttributes(LdapSsoProviderConfiguration configuration)
            {
                return new MemberAttributes(SsoMemberType.User, configuration.AllUsersQuery,
                    configuration.MemberOfAttr, configuration.UserNameAttr, configuration.UserIdAttr,
                    configuration.UserDescAttr);
            }

        }
        /// <summary>
        /// Throws through ArgumentValidator when configuration is null.
        /// </summary>
        internal LdapHelper(LdapSsoProviderConfiguration configuration)
        {
            ArgumentValidator.IsNotNull("configuration", configuration);
            _configuration = configuration;
        }

        #endregion Consts, Fields, Constructors...

        #region Implementation

        /// <summary>
        /// Builds a new MemberAttributes on each access, so a read always reflects the
        /// configuration's current values.
        /// </summary>
        private MemberAttributes UserAttributes
        {
            get
            {
                return MemberAttributes.CreateUserAttributes(_configuration);
            }
        }

        private MemberAttributes GroupAttributes
        {
            get
            {
                return MemberAttributes.CreateGroupAttributes(_configuration);
            }
        }

        #endregion Implementation

        #region SsoGroup

        /// <summary>
        /// With an empty context every group is returned; otherwise only groups whose name
        /// attribute equals the context. Any '*' in it is escaped there, so it matches literally.
        /// </summary>
        internal IReadOnlyList<SsoGroup> GetAllGroups(string context)
        {
            var attributes = GroupAttributes;

            string filter;
            if (string.IsNullOrEmpty(context))
            {
                filter = attributes.AllMembers;
            }
            else
            {
                filter = GetGroupNameFilter(context);
            }
            var searchResult = SearchMembers<SsoGroup>(filter, attributes);
            return searchResult;
        }

        #endregion SsoGroup
        
        #region SsoUser

        /// <summary>
        /// Same rule as GetAllGroups but for users: empty context lists everything, otherwise an
        /// exact, non-wildcard match on the user name attribute.
        /// </summary>
        internal IReadOnlyList<SsoUser> GetAllUsers(string context)
        {
            var attributes = UserAttributes;

            string filter;
            if (string.IsNullOrEmpty(context))
            {
                filter = attributes.AllMembers;
            }
            else
            {
                filter = GetUserNameFilter(context);
            }
            var searchResult = SearchMembers<SsoUser>(filter, attributes);
            return searchResult;
        }

        #endregion SsoUser

        /// <summary>
        /// Unlike GetAllGroups, the pattern keeps '*' as a wildcard, because CreateSearchFilter
        /// escapes only parentheses, backslashes and NUL.
        /// </summary>
        internal IReadOnlyList<SsoGroup> SearchGroups(string searchPattern)
        {
            var filter = CreateSearchFilter(GroupAttributes, searchPattern);
            var result = SearchMembers<SsoGroup>(filter, GroupAttributes);
            return result;
        }

        internal IReadOnlyList<SsoUser> SearchUsers(string searchPattern)
        {
            var filter = CreateSearchFilter(UserAttributes, searchPattern);
            var result = SearchMembers<SsoUser>(filter, UserAttributes);
            return result;
        }
        
        /// <summary>
        /// Combines the member-type base filter with an equality test on the pattern. The name/id
        /// comparison is case-insensitive, so attribute names differing only in case take the
        /// single-attribute branch.
        /// </summary>
        private static string CreateSearchFilter(MemberAttributes attributes, string searchPattern)
        {
            string filter;
            if (string.IsNullOrEmpty(searchPattern))
            {
                filter = attributes.AllMembers;
            }
            else if (string.Compare(attributes.Name, attributes.Id, true) != 0)
            {
                // Example with Name=N, Id=I, AllMembers "x=y" and pattern "ab*": the result is
                // "(&(|(N=ab*)(I=ab*))(x=y))".
                filter = string.Format("(&(|({0}={2})({1}={2})){3})", attributes.Name, attributes.Id,
                    EscapeFilterValue(searchPattern), WrapFilter(attributes.AllMembers));
            }
            else
            {
                // searching group id will find group name as well...
                filter = string.Format("(&{0}({1}={2}))", WrapFilter(attributes.AllMembers), attributes.Id,
                    EscapeFilterValue(searchPattern));
            }
            return filter;
        }

        /// <summary>
        /// Adds enclosing parentheses only when the configured filter lacks them.
        /// "objectClass=user" becomes "(objectClass=user)", and "(objectClass=user)" is left as is.
        /// </summary>
        private static string WrapFilter(string filter)
        {
            return filter.StartsWith("(") && filter.EndsWith(")") ? filter : "(" + filter + ")";
        }


        #region General

        #region Searching (Get/Search groups/users)

        /// <summary>
        /// Binds with the given credentials, or with the admin credentials when they are null. It
        /// maps every hit to T, where T must match attributes.Type or the cast in CreateSsoMember
        /// throws. The result collection is disposed once mapping ends.
        /// </summary>
        internal List<T> SearchMembers<T>(string filter, MemberAttributes attributes, string username = null, string password = null) where T : SsoMember
        {
            var searchResult = new List<T>();
            try
            {
                using (var result = GetSearchResultCollection(filter, attributes, username, password))
                {
                    // A hit whose id or name cannot be read still yields a member, with empty
                    // strings for those fields.
                    foreach (SearchResult member in result)
                    {
                        var ssoUser = CreateSsoMember<T>(member, attributes);
                        searchResult.Add(ssoUser);
                    }
                }
            }
            catch (Exception exception)
            {
                Log.Debug(LogMessageId, "SearchMembers: Search failed. {0}: {1}",
                    exception.GetType().FullName, exception.Message);
                // Failures are logged at debug level and rethrown unchanged; no partial list is
                // returned.
                throw;
            }
            return searchResult;
        }

        /// <summary>
        /// Chooses between two strategies by the FromGroups setting. It either searches groups
        /// whose member attribute holds the user's FQN, or reads the user's own membership
        /// attribute and looks those groups up.
        /// </summary>
        internal List<SsoGroup> GetUserGroups(SsoUser user)
        {
            Log.Debug(LogMessageId, "GetUserGroups: User = '{0}", user);

            List<SsoGroup> result;
            if (_configuration.FromGroups)
            {
                // execute new search for all groups that has a member equal user...
                Log.Debug(LogMessageId, "GetUserGroups: Getting user-groups from groups.  User = '{0}'",
                    user);

                var attributes = GroupAttributes;

                // Resolved with a separate admin-bound search. When no entry is found the FQN is
                // null, and string.Format renders it as an empty value in the filter.
                var userFqn = GetUserFqn(user.Identifier);
                // EscapeFilterValue keeps '*' and existing \xx escapes, so the FQN is inserted
                // with only parentheses, stray backslashes and NUL escaped.
                string filter = string.Format("(&{0}({1}={2}))", WrapFilter(attributes.AllMembers), attributes.Membership, EscapeFilterValue(userFqn));
                result = SearchMembers<SsoGroup>(filter, attributes);
            }
            else
            {
                // get rawGroupNames for user (get arr of string with rawNames of groups the user 
                // is member of - via LDAP attr: MemberOf (ValueType.String {multi-valued})
                string[] rawGroups = GetMembershipList(user, UserAttributes);
                // An empty membership list skips the group search entirely and returns an empty
                // list.
                if (rawGroups.Length > 0)
                {
                    // search groups with property rawGroupNames (rawName) equal to any of the rawGroupNames list... 
                    var attributes = GroupAttributes;
                    var filter = CreateGetUsersGroupsFilter(rawGroups, attributes);
                    result = SearchMembers<SsoGroup>(filter, attributes);
                }
                else
                {
                    result = new List<SsoGroup>();
                }
            }
            return result;
        }

        /// <summary>
        /// Builds one equality term per raw value on the Membership attribute, ANDed with the base
        /// filter. With values a and b the result is "(&amp;(F)(|(M=a)(M=b)))"; with only a it is
        /// "(&amp;(F)(M=a))".
        /// </summary>
        private static string CreateGetUsersGroupsFilter(string[] rawGroupNames, MemberAttributes attributes)
        {
            var builder = new StringBuilder();
            builder.AppendFormat("(&{0}", WrapFilter(attributes.AllMembers));
            // The OR wrapper is added only for two or more values, since a single term needs no
            // disjunction.
            if (rawGroupNames.Length > 1)
            {
                builder.Append("(|");
            }
            foreach (var rawGroupName in rawGroupNames)
            {
                builder.AppendFormat("({0}={1})", attributes.Membership, EscapeFilterValue(rawGroupName));
            }
            if (rawGroupNames.Length > 1)
            {
                builder.Append(")");
            }
            builder.Append(")");
            var filter = builder.ToString();
            return filter;
        }

        /// <summary>
        /// Reads the group's raw member values, then loads every user and keeps those whose FQN
        /// equals a raw value. The result follows the order of the raw values, and a user appears
        /// once per matching value.
        /// </summary>
        internal List<SsoUser> GetGroupUsers(SsoGroup group)
        {
            Log.Debug(LogMessageId, "GetGroupUsers: group = '{0}'", @group);

            var result = new List<SsoUser>();
            var rawUsers = GetMembershipList(group, GroupAttributes);
            if (rawUsers.Length > 0)
            {
                // search users with rawUser
                var allUsers = SearchMembers<SsoUser>(UserAttributes.AllMembers, UserAttributes);
                foreach (var rawUser in rawUsers)
                {
                    foreach (var user in allUsers)
                    {
                        var userFqn = GetUserFqn(user.Identifier);
                        // Ordinal, case-sensitive comparison between the stored member value and
                        // the path-derived FQN.
                        if (rawUser.Equals(userFqn))
                        {
                            result.Add(user);
                            Log.Debug(LogMessageId, "GetGroupUsers: result = '{0}'", user);
                            // Stops at the first matching user, so each raw value contributes at
                            // most one user.
                            break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Looks the member up by identifier and returns the raw strings of its membership
        /// attribute. It throws SsoProviderException when the id matches more than one entry, and
        /// returns an empty array when it matches none.
        /// </summary>
        private string[] GetMembershipList(SsoMember member, MemberAttributes attributes)
        {
            // members of group are listed in: sr.Properties["Member"] ("Members") - sr.Properties["Member"] has type CollectionValueType
            // user is member of groups - sr.Properties["MemberOf"] has type CollectionValueType
            var filter = GetIdFilter(member.Identifier, attributes);

            using (var searchResult = GetSearchResultCollection(filter, attributes))
            {
            string[] rawGroups;
            // A non-unique id is treated as an error, not as an arbitrary pick of one entry.
            if (searchResult.Count > 1)
            {
                // ...search member id return more than one result...
                var exMessage = Strings_Exceptions.Exp_SsoProvider_LdapMemberNotUnique;
                throw new SsoProviderException(GetType(), exMessage, member.Identifier, member.Name);
            }
            if (searchResult.Count == 0)
            {
                rawGroups = new string[] { }; // empty array...            
            }
            else
            {
                 // get raw names from the membership property of the member type
                rawGroups = searchResult[0]
                    .Properties[attributes.Membership]
                    .Cast<string>().ToArray();
            }
            return rawGroups;
            }
        }

        /// <summary>
        /// Callers own the returned SearchResultCollection and must dispose it, as SearchMembers
        /// and GetMembershipList do with using blocks.
        /// </summary>
        private SearchResultCollection GetSearchResultCollection(string filter, MemberAttributes attributes, string username = null, string password = null)
        {
            // Null, not empty, selects the admin credentials; an empty string is passed through to
            // the bind as given.
            username = username ?? _configuration.AdminUserName;
            password = password ?? _configuration.AdminPassword;

            using (DirectoryEntry rootEntry = GetRootEntry(username, password))
            {
                Log.Debug(LogMessageId, "GetSearchResultCollection: Path:'{0}' Username:'{1}' AuthType:{2}",
                    rootEntry.Path, rootEntry.Username, rootEntry.AuthenticationType);
                var searcher = new DirectorySearcher(rootEntry, filter, attributes.PropertyList)
                {
                    SearchScope = SearchScope.Subtree
                };
                try
                {
                    // PageSize and SizeLimit are only set when paging is enabled; otherwise the
                    // searcher keeps its defaults.
                    if (_configuration.ResultsPaging)
                    {
                        searcher.PageSize = _configuration.PageSize;
                        searcher.SizeLimit = _configuration.SizeLimit;
                    }
                    SearchResultCollection searchResultCollection;
                    try
                    {
                        Log.Debug(LogMessageId,
                            "GetSearchResultCollection: FindAll: Filter:'{0}' Properties:'{1}' SearchScope:{2} PageSize:{3}, SizeLimit:{4}",
                            searcher.Filter, ToList(searcher.PropertiesToLoad), searcher.SearchScope, searcher.PageSize,
                            searcher.SizeLimit);
                        searchResultCollection = searcher.FindAll();
                    }
                    catch (Exception exception)
                    {
                        Log.Debug(LogMessageId, "GetSearchResultCollection: FindAll failed:\n{0}", exception);
                        // When paging is enabled, a failed search is retried once with paging and
                        // size limit off (both set to 0). If the retry also fails, its exception
                        // is rethrown.
                        if (_configuration.ResultsPaging)
                        {
                            Log.Debug(LogMessageId, "GetSearchResultCollection: FindAll failed. Retry with page-size disabled");
                            searcher.PageSize = 0;
                            searcher.SizeLimit = 0;
                            try
                            {
                                searchResultCollection = searcher.FindAll();
                            }
                            catch (Exception retryException)
                            {
                                Log.Debug(LogMessageId, "GetSearchResultCollection: FindAll retry failed.\n{0}", retryException);
                                throw;
                            }
                        }
                        else
                        {
                            // Without paging the search is run once more, and its exception is the
                            // one that escapes.
                            searchResultCollection = searcher.FindAll();
                        }
                    }
                    return searchResultCollection;
                }
                finally
                {
                    if (searcher != null)
                    {
                        searcher.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first hit, or null both when nothing matches and when the search throws; the
        /// exception is only logged. Callers cannot tell these cases apart.
        /// </summary>
        private static SearchResult GetSearchResultOne(string filter, MemberAttributes attributes, DirectoryEntry rootEntry)
        {
            SearchResult searchResult = null;

            Log.Debug(LogMessageId, "GetSearchResultOne: Path:'{0}' Username:'{1}' AuthType:{2}",
                rootEntry.Path, rootEntry.Username, rootEntry.AuthenticationType);
            var searcher = new DirectorySearcher(rootEntry, filter, attributes.PropertyList)
            {
                SearchScope = SearchScope.Subtree
            };
            try
            {
                Log.Debug(LogMessageId,
                    "GetSearchResultOne: FindOne: Filter:'{0}' Properties:'{1}' SearchScope:{2} PageSize:{3}, SizeLimit:{4}",
                    searcher.Filter, ToList(searcher.PropertiesToLoad), searcher.SearchScope, searcher.PageSize,
                    searcher.SizeLimit);
                // FindOne returns null when the filter matches no entry.
                searchResult = searcher.FindOne();
            }
            catch (Exception exception)
            {
                Log.Debug(LogMessageId, "GetSearchResultOne: FindOne failed:\n{0}", exception);
            }
            finally
            {
                if (searcher != null)
                {
                    searcher.Dispose();
                }
            }

            return searchResult;
        }

        #endregion Searching (Get/Search groups/users)

        #region Fqn

        /// <summary>
        /// Returns the group's path after the last '/', or null when the identifier matches nothing
        /// or the search fails.
        /// </summary>
        internal string GetGroupFqn(string identifier)
        {
            return GetFqn(GetGroupIdFilter(identifier), GroupAttributes);
        }

        private string GetUserFqn(string identifier)
        {
            return GetFqn(GetUserIdFilter(identifier), UserAttributes);
        }

        /// <summary>
        /// IMPORTANT: upon invalid credentials (incorrect loginname/password) calling  this live-connection will 
        /// result in a pending timeout in the live-connection (after timeout exception is raised). This is a
        /// known technical issue.
        /// </summary>
        private string GetUserFqn(string address, string userName, AuthenticationTypes authTypes, MemberAttributes userAttributes)
        {
            string fqn;
            try
            {
                // Null credentials make the bind use the given authentication types with no
                // explicit user. This builds its own DirectoryEntry rather than calling
                // GetRootEntry, so a failed bind here cannot re-enter the GetRootEntry fallback.
                // Any failure yields null.
                using (var tryRootEntry = new DirectoryEntry(address, null, null, authTypes))
                {
                    var filter = GetUserNameFilter(userName);
                    fqn = GetFqn(tryRootEntry, filter, userAttributes);
                }
            }
            catch (Exception)
            {
                fqn = null;
            }
            return fqn;
        }

        /// <summary>
        /// Binds with the admin credentials through GetRootEntry and disposes the entry after the
        /// lookup.
        /// </summary>
        private string GetFqn(string filter, MemberAttributes attributes)
        {
            using (DirectoryEntry rootEntry = GetRootEntry(_configuration.AdminUserName, _configuration.AdminPassword))
            {
                return GetFqn(rootEntry, filter, attributes);
            }
        }

        /// <summary>
        /// Swallows every exception and returns null, so callers treat "not found" and "lookup
        /// failed" alike.
        /// </summary>
        private static string GetFqn(DirectoryEntry rootEntry, string filter, MemberAttributes attributes)
        {
            string fqn = null;
            try
            {
                SearchResult searchResult = GetSearchResultOne(filter, attributes, rootEntry);

                if (searchResult != null)
                {
                    fqn = RemoveProtocolAndServernameFromPath(searchResult.Path);
                }
            }
            catch (Exception)
            {
            }
            return fqn;
        }

        #endregion Fqn

        #region Filter

        internal string GetGroupIdFilter(string identifier)
        {
            var filter = GetIdFilter(identifier, GroupAttributes); 
            return filter;
        }

        internal string GetUserIdFilter(string identifier)
        {
            var filter = GetIdFilter(identifier, UserAttributes); 
            return filter;
        }

        /// <summary>
        /// Produces "(&amp;(base)(Id=value))". The identifier is escaped as a literal, so '*'
        /// cannot widen the match.
        /// </summary>
        private static string GetIdFilter(string identifier, MemberAttributes attributes)
        {
            // Octet-string ids such as "\0a\ff" pass through unchanged, because a backslash
            // followed by two hex digits is kept.
            identifier = EscapeFilterLiteral(identifier);

            var filter = "(&" + WrapFilter(attributes.AllMembers) + "(" + attributes.Id + "=" + identifier + "))";
            Log.Debug(LogMessageId, "GetIdFilter: <filter:{0}>", filter);
            return filter;
        }

        private string GetGroupNameFilter(string groupName)
        {
            var filter = GetNameFilter(groupName, GroupAttributes);
            return filter;
        }

        internal string GetUserNameFilter(string userName)
        {
            var filter = GetNameFilter(userName, UserAttributes);
            return filter;
        }

        /// <summary>
        /// Same shape as GetIdFilter but tests the name attribute. For example, name "a(b)" with
        /// name attribute N becomes "(&amp;(base)(N=a\28b\29))".
        /// </summary>
        private static string GetNameFilter(string name, MemberAttributes attributes)
        {
            name = EscapeFilterLiteral(name);

            var filter = "(&" + WrapFilter(attributes.AllMembers) + "(" + attributes.Name + "=" + name + "))";
            Log.Debug(LogMessageId, "GetNameFilter: <filter:{0}>", filter);
            return filter;
        }

        /// <summary>
        /// Escapes the filter metacharacters (, ), NUL and lone backslashes as \xx but leaves '*',
        /// so callers can still search with wildcards. Null or empty input is returned as is.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            var builder = new StringBuilder(value.Length);
            for (var i = 0; i < value.Length; i++)
            {
                var c = value[i];
                switch (c)
                {
                    // A backslash followed by two hex digits is kept, so values already escaped
                    // (such as octet strings) are not escaped twice. "\5c" stays "\5c", while a
                    // trailing "\" becomes "\5c".
                    case '\\':
                        // keep existing hex escapes (e.g. octet strings of binary ids)
                        if (i + 2 < value.Length && Uri.IsHexDigit(value[i + 1]) && Uri.IsHexDigit(value[i + 2]))
                        {
                            builder.Append(c);
                        }
                        else
                        {
                            builder.Append("\\5c");
                        }
                        break;
                    case '(':
                        builder.Append("\\28");
                        break;
                    case ')':
                        builder.Append("\\29");
                        break;
                    case '\0':
                        builder.Append("\\00");
                        break;
                    default:
                        builder.Append(c);
                        break;
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// EscapeFilterValue plus '*' turned into \2a, for exact-match filters. "a*(b" becomes
        /// "a\2a\28b".
        /// </summary>
        private static string EscapeFilterLiteral(string value)
        {
            var escaped = EscapeFilterValue(value);
            if (string.IsNullOrEmpty(escaped))
            {
                return escaped;
            }
            // The \2a produced here would survive another EscapeFilterValue pass, because it is a
            // backslash followed by two hex digits.
            return escaped.Replace("*", "\\2a");
        }

        #endregion Filter

        #region Create SssGroup / SsoUser
        
        /// <summary>
        /// Reads the first value of the id attribute. A string is returned as is; any other value
        /// is cast to byte[] and written as an octet string. A missing attribute or another value
        /// type is logged and gives an empty string.
        /// </summary>
        private static string GetIdString(SearchResult sr, string attributeName)
        {
            var idString = string.Empty;
            try
            {
                var iden = sr.Properties[attributeName][0];
                if (iden != null)
                {
                    // Binary ids such as GUIDs become "\xx" sequences that can be placed directly
                    // into later id filters.
                    idString = iden as string ?? ByteToOctetString((byte[])iden);
                }
            }
            catch (Exception ex)
            {
                Log.Debug(LogMessageId, "Failed to get IdString. AttributeName: '{0}'. {1}: {2}",
                    attributeName, ex.GetType().Namespace, ex.Message);
            }
            return idString;
        }

        /// <summary>
        /// Takes the first value of the name attribute. A missing attribute or a non-string value
        /// is logged and gives an empty string.
        /// </summary>
        private static string GetNameString(SearchResult sr, string attributeName)
        {
            var nameString = string.Empty;
            try
            {
                var name = sr.Properties[attributeName][0];
                if (name != null)
                {
                    nameString = (string) name;
                }
            }
            catch (Exception ex)
            {
                Log.Debug(LogMessageId, "Failed to get NameString. AttributeName: '{0}'. {1}: {2}",
                    attributeName, ex.GetType().Namespace, ex.Message);
            }
            return nameString;
        }
        
        /// <summary>
        /// Checks Contains first, so a missing description yields an empty string without reaching
        /// the catch or logging.
        /// </summary>
        private static string GetDescriptionString(SearchResult sr, string attributeName)
        {
            var descriptionString = string.Empty;
            try
            {
                if (sr.Properties.Contains(attributeName))
                {
                    var description = sr.Properties[attributeName][0];
                    if (description != null)
                    {
                        descriptionString = (string)description;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Debug(LogMessageId, "Failed to get DescriptionString. AttributeName: '{0}'. {1}: {2}",
                    attributeName, ex.GetType().Namespace, ex.Message);
            }
            return descriptionString;
        }
        #endregion Create SssGroup / SsoUser


        #endregion General

        #region GetMember

        /// <summary>
        /// Prefers the name over the identifier whenever a name is given. It returns the first
        /// match as an SsoUser or SsoGroup, or null when there is no match or the search fails.
        /// </summary>
        internal SsoMember GetMember(SsoMemberType type, string name, string identifier)
        {
            string filter; 
            var attributes = type == SsoMemberType.User ? UserAttributes : GroupAttributes;
            // note: search by username yields more results than search bu user-id (should probably return only one!)
            if (!string.IsNullOrEmpty(name))
            {               
                // A name filter can match several entries; GetSearchResultOne keeps only the
                // first.
                filter = GetNameFilter(name, attributes);
            }
            else
            {
                filter = GetIdFilter(identifier, attributes);
            }
            // The root entry is bound with the admin credentials and goes through the same fqn
            // fallback as every other bind.
            var result = GetSearchResultOne(filter, attributes, GetRootEntry(_configuration.AdminUserName, _configuration.AdminPassword));
            var sso = CreateSsoMember<SsoMember>(result, attributes);
            return sso;
        }

        #endregion GetMember

        #region Connection

        /// <summary>
        /// Returns normally when the bind succeeds and throws otherwise. Known COM error codes
        /// become InvalidOperationException with a localized message; other errors are rethrown
        /// after logging.
        /// </summary>
        internal static void IsConnectionPossible(DirectoryEntry rootEntry)
        {
            // Reading NativeObject forces the actual bind, which is what raises the COMException
            // checked below.
            try
            {
                // This is an IDirectoryObject (COM) specific technique for determining if connection was successfull...
                // simple System.DirectoryServices.DefaultNamingContext.Path property (see code snippet) is not sufficient 
                // upon invalid domain/server address/name.
                // http://msdn.microsoft.com/en-us/library/aa746438.aspx

                // the overall gain in this is that the ldap service is available  - 
                // connection validated by IIdirectoryObject retreival...(non connection validated
                // does not yield applicable exceptions!) 
                var nativeObject = (rootEntry.NativeObject != null) ? 1 : 0;
            }
            catch (COMException cex)
            {
                // 0x8007052E.LDAP_INVALID_CREDENTIALS : invalid username or password
                // 0x8009030E.SEC_E_NO_CREDENTIALS: authentication type incompatible.
                // 0x80072030.LDAP_NO_SUCH_OBJECT: invalid root directory.
                
                Log.Debug(LogMessageId,
                    "IsConnectionPossible: Connection not possible using: address:'{0}', username:'{1}', auth-types:{2}",
                    rootEntry.Path, rootEntry.Username, rootEntry.AuthenticationType);

                // Checked before the error-code switch, so when this returns true the
                // authentication-types message wins over any code-specific message.
                if (NoAuthTypesValid(rootEntry))
                {
                    throw new InvalidOperationException(Strings_Exceptions.Exp_SsoProvider_LdapInvalidAuthTypes);
                }
                // An exception thrown inside this catch block is not caught by the sibling catch
                // (Exception) below, so the mapped exceptions leave the method without the second
                // log entry.
                switch (cex.ErrorCode)
                {
                    case LdapInvalidCredentials: // 8007052E.LDAP_INVALID_CREDENTIALS : invalid username or password
                        throw new InvalidOperationException(Strings_Exceptions.Exp_SsoProvider_LdapInvalidCredentials, cex);
                    case LdapOperationsError: // 80072020.LDAP_OPERATIONS_ERROR: server address not available
                        throw new InvalidOperationException(Strings_Exceptions.Exp_SsoProvider_LdapInvalidServerAddress, cex);
                    case LdapNoSuchObject: // LDAP_NO_SUCH_OBJECT (0x80072030): invalid root directory.
                        throw new InvalidOperationException(Strings_Exceptions.Exp_SsoProvider_LdapInvalidRootDirectory, cex);
                    default:
                        throw;
                }
            } 
            catch (Exception)
            {
                Log.Debug(LogMessageId,
                    "IsConnectionPossible: Connection not possible using: address:'{0}', username:'{1}', auth-types:{2}",
                    rootEntry.Path, rootEntry.Username, rootEntry.AuthenticationType);
                throw;
            }
        }

        /// <summary>
        /// Connection failed... Check if all AuthenticationTypes are valid
        /// </summary>
        private static bool NoAuthTypesValid(DirectoryEntry rootEntry)
        {
            // Temporarily switches the entry to AuthenticationTypes.None and reads NativeObject.
            // It returns true when that yields an object and false when it is null or throws. The
            // original authentication type is restored in finally on every path.
            var origAuthType = rootEntry.AuthenticationType;
            rootEntry.AuthenticationType = AuthenticationTypes.None;
            try
            {
                var result = (rootEntry.NativeObject == null);
                return !result;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                rootEntry.AuthenticationType = origAuthType;
            }
        }
        #endregion Connection // Testing properties etc...

        #region Help methods

        /// <summary>
        /// Writes each byte as a backslash and two lowercase hex digits. Bytes {0x0A, 0xFF} give
        /// "\0a\ff"; an empty array gives an empty string.
        /// </summary>
        private static string ByteToOctetString(byte[] bytearray)
        {
            StringBuilder octet = new StringBuilder();
            foreach (byte num in bytearray)
            {
                octet.AppendFormat("\\{0:x2}", num);
            }
            return octet.ToString();
        }

        /// <summary>
        /// Keeps only the text after the last '/', which strips the protocol and server part of an
        /// ADsPath. A path with no '/' is returned whole.
        /// </summary>
        private static string RemoveProtocolAndServernameFromPath(string path)
        {
            var startIndex = path.LastIndexOf("/", path.Length - 1, path.Length);
            return path.Substring(startIndex + 1, path.Length - startIndex - 1);
        }

        /// <summary>
        /// Uses the configured authentication types; see the overload below for the fallback.
        /// </summary>
        private DirectoryEntry GetRootEntry(string username, string password)
        {
            return GetRootEntry(_configuration.Authentication, username, password);
        }

        /// <summary>
        /// Returns an entry that has passed IsConnectionPossible. The caller disposes it. The retry
        /// changes only the username; address, password and authentication types stay the same.
        /// </summary>
        private DirectoryEntry GetRootEntry(AuthenticationTypes authTypes, string username, string password)
        {
            string address = _configuration.GetAddress();
            var rootEntry = new DirectoryEntry(address, username, password, authTypes);
            var success = false;
            Exception possibleException = null;
            try
            {
                IsConnectionPossible(rootEntry);
                success = true;
            }
            catch (Exception tryEx)
            {
                possibleException = tryEx;
            }

            // The second attempt resolves the given login name to the entry's distinguished name
            // with an unauthenticated lookup, then binds as that DN.
            if (!success)
            {
                // e.g. if groups, username has to be login-name and not the fqn of the user!!
                var usernameFqn = GetUserFqn(address, username, authTypes, MemberAttributes.CreateUserAttributes(_configuration));
                // If the name cannot be resolved, no second bind is tried and the first failure is
                // rethrown below.
                if (!string.IsNullOrEmpty(usernameFqn))
                {
                    Log.Debug(LogMessageId, "GetRootEntry: trying create root-entry using user-fqn:{0}", usernameFqn);
                    var tryRootEntry = new DirectoryEntry(address, usernameFqn, password, authTypes);
                    try
                    {
                        IsConnectionPossible(tryRootEntry);
                        success = true;
                        // On success the DN-bound entry replaces the first one, and the caller
                        // receives that.
                        rootEntry = tryRootEntry;
                    }
                    catch (Exception ex)
                    {
                        ex.GetType();
                    }
                }
            }

            // intended: throw (unnessecary?) exception upon failing as a result of fqn-override only!!
            if (!success && possibleException != null)
            {
                // Reached only when both attempts failed; the exception from the first bind is
                // thrown, not the one from the retry.
                throw possibleException;
            }

            return rootEntry;
        }
        /// <summary>
        /// Maps one search hit to a member of the type named by attributes.Type. A null hit gives
        /// null, and attributes must not be null.
        /// </summary>
        private static T CreateSsoMember<T>(SearchResult sr, MemberAttributes attributes) where T : SsoMember
        {
            ArgumentValidator.IsNotNull("attributes", attributes);
            SsoMember member;
            if (sr != null)
            {
                var name = GetNameString(sr, attributes.Name);
                var description = GetDescriptionString(sr, attributes.Description);
                var identifier = GetIdString(sr, attributes.Id);

                switch (attributes.Type)
                {
                    case SsoMemberType.User:
                        member = new SsoUser(SsoProviderDefinitions.Ldap, name, description, identifier);
                        break;
                    case SsoMemberType.Group:
                        member = new SsoGroup(SsoProviderDefinitions.Ldap, name, description, identifier);
                        break;
                    default:
                        Log.Error(LogMessageId, "Create SsoMember of type '{0}' not supported.",
                            attributes.Type);
                        member = null;
                        break;
                }
            }
            else // This should not happen - LdapMembers of correct type should be provided...
            {
                member = null;
            }
            // The cast throws InvalidCastException when T does not fit the created type, for
            // example T = SsoGroup with user attributes.
            return (T) member;
        }


        /// <summary>
        /// Joins the items with commas for log output. {"cn","member"} becomes "cn,member", and an
        /// empty collection gives an empty string.
        /// </summary>
        private static string ToList(StringCollection items)
        {
            var builder = new StringBuilder();
            foreach (var item in items)
            {
                builder.Append(item);
                builder.Append(",");
            }
            if (builder.Length > 0)
            {
                builder.Remove(builder.Length - 1, 1); // remove trailing comma...
            }
            return builder.ToString();
        }
        #endregion Help methods //
    }
}
