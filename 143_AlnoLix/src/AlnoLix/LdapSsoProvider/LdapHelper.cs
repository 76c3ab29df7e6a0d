/*
 * Looks up users and groups in an LDAP directory through System.DirectoryServices and turns the
 * results into SsoUser and SsoGroup objects. Each public lookup builds a filter from the attribute
 * names in the configuration, opens a root entry with the configured admin credentials and hands
 * both to a subtree search. Opening a root entry binds first: if that bind fails, the DN of the
 * user given to the constructor is looked up and a second bind is tried with that DN. Member
 * identifiers stored on SsoMember objects are later put straight back into identifier filters,
 * which ties GetIdString, GetIdFilter and the membership lookups together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;
using System.Text;
using ZalneZa.Repository.SsoApi;
using ZalneZa.Repository.SsoProvider;
using Log = ZalneZa.Repository.SsoProvider.Log;

namespace AlnoLix.LdapSsoProvider
{
    internal partial class LdapHelper
    {
        /// <summary>
        /// Compared with COMException.ErrorCode in IsConnectionPossible to decide which settings
        /// error to report when a bind fails.
        /// </summary>
        internal const int LdapInvalidCredentials = unchecked((int)0x8007052E);
        internal const int LdapInvalidDnSyntax = unchecked((int)0x80072032);
        private const int LdapOperationsError = unchecked((int)0x80072020);
        private const int LdapNoSuchObject = unchecked((int)0x80072030);

        /// <summary>
        /// The constructor's credentials are used only by the fallback bind in GetRootEntry; every
        /// search binds with the admin credentials from the configuration.
        /// </summary>
        private readonly string _userName;
        private readonly string _password;
        private readonly LdapSsoProviderConfiguration _configuration;
        private readonly Guid _providerType;

        private static string ClassName
        {
            // Used as the class prefix in every log message.
            get { return typeof (LdapHelper).FullName; }
        }

        internal LdapHelper(string userName, string password, LdapSsoProviderConfiguration configuration, Guid providerType)
        {
            _userName = userName;
            _password = password;
            _configuration = configuration;
            _providerType = providerType;
        }

        internal SearchResultCollection GetSearchResultCollection(string filter, MemberAttributes attributes, string username, string password)
        {
            // The returned collection is read after the root entry and searcher are disposed;
            // GetAll wraps it in a using block to release it.
            using (var rootEntry = GetRootEntry(username, password))
            {
                Log.Singleton.WriteDebug(LogId.FilterredUsers, string.Format("{0}.GetSearchResultCollection: Path:'{1}' Username:'{2}' AuthType:{3}"
                    , ClassName, rootEntry.Path, rootEntry.Username, rootEntry.AuthenticationType));

                using (var s = new DirectorySearcher(rootEntry, filter, attributes.PropertyList()))
                {
                    s.SearchScope = SearchScope.Subtree;

                    // Paging values are applied only when ResultsPaging is set, so the searcher's
                    // defaults apply otherwise.
                    if (_configuration.ResultsPaging)
                    {
                        s.PageSize = _configuration.PageSize;
                        s.SizeLimit = _configuration.SizeLimit;
                    }

                    SearchResultCollection results;
                    try
                    {
                        Log.Singleton.WriteDebug(LogId.FilterredUsers, string.Format("{0}.GetSearchResultCollection: FindAll: Filter:'{1}' Properties:'{2}' SearchScope:{3} PageSize:{4}, SizeLimit:{5}",
                            ClassName, s.Filter, ToList(s.PropertiesToLoad), s.SearchScope, s.PageSize, s.SizeLimit));
                        results = s.FindAll();
                    }
                    catch (Exception ex)
                    {
                        Log.Singleton.WriteDebug(LogId.FilterredUsers, string.Format("{0}.GetSearchResultCollection: FindAll failed:\n{1}", ClassName, ex));
                        if (_configuration.ResultsPaging)
                        {
                            Log.Singleton.WriteDebug(LogId.FilterredUsers, string.Format("{0}.GetSearchResultCollection: FindAll failed. Retry with page-size disabled", ClassName));
                            // Setting both values to zero turns paging and the client size limit
                            // off for the retry.
                            s.PageSize = 0;
                            s.SizeLimit = 0;

                            try
                            {
                                results = s.FindAll();
                            }
                            catch (Exception ex1)
                            {
                                Log.Singleton.WriteDebug(LogId.FilterredUsers, string.Format("{0}.GetSearchResultCollection: FindAll retry failed.\n{1}", ClassName, ex1));
                            }
                        }
                        results = s.FindAll();
                    }

                    return results;
                }
            }
        }

        internal string GetUserNameFilter(string userName)
        {
            var filter = GetNameFilter(userName, UserAttributes);
            return filter;
        }

        internal string GetGroupNameFilter(string groupName)
        {
            var filter = GetNameFilter(groupName, GroupAttributes);
            return filter;
        }

        private static string GetNameFilter(string name, MemberAttributes attributes)
        {
            string filter;

            // Escaping keeps names such as "Ann (HR)" from changing the filter's structure: with
            // AllMembers "objectClass=user" and name attribute "cn" the result is
            // "(&(objectClass=user)(cn=Ann \28HR\29))".
            var value = EscapeFilterValue(name);
            filter = "(&" + WrapFilter(attributes.AllMembers) + "(" + attributes.Name + "=" + value + "))";
            Log.Singleton.WriteDebug(LogId.InformationalFunction, "{0}.GetNameFilter: <filter:{1}>", typeof(LdapHelper).FullName, filter);

            return filter;
        }

        internal static string GetDescriptionString(SearchResult sr, string attributeName)
        {
            var desc = string.Empty;
            try
            {
                // The Contains check means a missing description gives an empty string without
                // logging an exception, unlike GetNameString and GetIdString.
                if (sr.Properties.Contains(attributeName))
                {
                    var tmp = sr.Properties[attributeName][0];
                    if (tmp != null)
                    {
                        desc = (string) tmp;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Singleton.Write(ex);
            }

            return desc;
        }

        internal static string GetIdString(SearchResult sr, string attributeName)
        {
            var id = string.Empty;
            try
            {
                // Any failure reading the first value, such as a missing attribute or a value that
                // is neither string nor byte array, is logged and gives an empty string.
                var tmp = sr.Properties[attributeName][0];
                if (tmp != null)
                {
                    if (tmp.GetType() == typeof (string))
                    {
                        id = (string) tmp;
                    }
                    else
                    {
                        // Binary values are turned into backslash-escaped hex so the identifier
                        // can later be put into a filter unchanged by GetIdFilter.
                        id = ByteToOctetString((byte[]) tmp);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Singleton.Write(ex);
            }

            return id;
        }

        internal IEnumerable<SsoGroup> SearchGroups(string searchPattern)
        {
            return SearchMembers<SsoGroup>(searchPattern, GroupAttributes, GroupAttributes.AllMembers);
        }

        internal IEnumerable<SsoUser> SearchUsers(string searchPattern)
        {
            return SearchMembers<SsoUser>(searchPattern, UserAttributes, UserAttributes.AllMembers);
        }

        internal IEnumerable<SsoGroup> GetAllGroups(string context)
        {
            var results = GetAllGroups();
            // The context is matched exactly against the member name after the full list has been
            // loaded; an empty or null context returns every group.
            return !string.IsNullOrEmpty(context) ? results.Where(ssoUser => ssoUser.Name == context) : results;
        }

        internal IEnumerable<SsoUser> GetAllUsers()
        {
            return GetAll<SsoUser>(UserAttributes);
        }

        internal IEnumerable<SsoUser> GetAllUsers(string context)
        {
            var results = GetAllUsers();

            // Same exact-name filter as GetAllGroups(context), applied after every user has been
            // loaded.
            return !string.IsNullOrEmpty(context) ? results.Where(ssoUser => ssoUser.Name == context) : results;
        }

        internal string GetGroupFqn(string identifier)
        {
            return GetFqn(GetGroupIdFilter(identifier), GroupAttributes);
        }

        internal string GetUserFqn(string identifier)
        {
            return GetFqn(GetUserIdFilter(identifier), UserAttributes);
        }

        internal string GetUserIdFilter(string identifier)
        {
            var filter = GetIdFilter(identifier, UserAttributes);
            return filter;
        }

        internal string GetGroupIdFilter(string identifier)
        {
            var filter = GetIdFilter(identifier, GroupAttributes);
            return filter;
        }

        private static string WrapFilter(string filter)
        {
            // Adds parentheses only when both ends lack them: "objectClass=user" becomes
            // "(objectClass=user)", while "(objectClass=user)" and "(a=1)(b=2)" stay as they are.
            return filter.StartsWith("(") && filter.EndsWith(")") ? filter : "(" + filter + ")";
        }

        internal static string GetIdFilter(string identifier, MemberAttributes attributes)
        {
            string filter;

            // The identifier is not escaped, so escaped octet strings from GetIdString keep their
            // backslashes and match binary attributes.
            filter = "(&" + WrapFilter(attributes.AllMembers) + "(" + attributes.Id + "=" + identifier + "))";
            Log.Singleton.WriteDebug(LogId.InformationalFunction, "{0}.GetGroupIdFilter: <filter:{1}>", typeof(LdapHelper).FullName, filter);

            return filter;
        }

        internal IEnumerable<string> GetUserGroups(SsoUser user)
        {
            Log.Singleton.WriteDebug(LogId.UserGroups, "{0}.GetUserGroups <User object:{1}>", ClassName, user);

            // A null user gives null rather than an exception, before any directory access.
            if (user == null)
            {
                return null;
            }

            Log.Singleton.WriteDebug(LogId.UserGroups, "{0}.GetUserGroups <User:{1},{2},{3},{4}>",
                ClassName, user.Name, user.Identifier, user.MemberType, user.ProviderType());

            try
            {
                // This exception and the non-unique one below are thrown inside the outer try, so
                // the outer catch logs them and rethrows them wrapped with the LdapSsoProvider2
                // message.
                if (user.ProviderType() != _providerType)
                {
                    Log.Singleton.WriteError(LogId.UserGroups, "{0}.GetUserGroups: InvalidProviderTypeException <User.ProviderType:{1}>, <(this).ProviderType:{2}>", ClassName, user.ProviderType(), _providerType);
                    throw new SsoProviderException("InvalidProviderTypeException");
                }

                var filter = GetUserIdFilter(user.Identifier);
                var results = GetSearchResultCollection(filter, UserAttributes, _configuration.AdminUserName, _configuration.AdminPassword);

                // An identifier that matches several entries is an error; zero matches is reported
                // as null.
                if (results.Count > 1)
                {
                    Log.Singleton.WriteError(LogId.UserGroups, "{0}.GetUserGroups: LdapSsoProviderIdentifierIsNotUniqueException <User.Name:{1}>, <User.Identifier:{2}>", ClassName, user.Name, user.Identifier);
                    var abc = Strings.LdapSsoProvider1;
                    var strings = new[] { user.Identifier, user.Name };
                    throw new SsoProviderException(abc, strings);
                }

                if (results.Count == 0)
                {
                    return null;
                }

                try
                {
                    IEnumerable membership;

                    // With FromGroups the membership is read from the group side: the user's DN is
                    // looked up, then groups whose membership attribute equals that DN are found
                    // and their names collected.
                    if (_configuration.FromGroups)
                    {
                        Log.Singleton.WriteDebug(LogId.UserGroups, "{0}.GetUserGroups: Getting user-groups from groups.  <User.Name:{1}>, <User.Identifier:{2}>", ClassName, user.Name, user.Identifier);
                        var fqn = GetUserFqn(user.Identifier);
                        filter = string.Format("(&{0}({1}={2}))", WrapFilter(GroupAttributes.AllMembers), GroupAttributes.Membership, fqn);
                        Log.Singleton.WriteDebug(LogId.UserGroups, "{0}.GetUserGroups: Filter: <{1}>", ClassName, filter);

                        var groupResults = GetSearchResultCollection(filter, GroupAttributes, _configuration.AdminUserName, _configuration.AdminPassword);

                        var list = new List<string>();
                        foreach (SearchResult res in groupResults)
                        {
                            list.AddRange(res.Properties[GroupAttributes.Name].Cast<string>());
                        }

                        membership = list;
                    }
                    else
                    {
                        // Otherwise the values of the user's own membership attribute are returned
                        // as they are stored in the directory.
                        membership = results[0].Properties[UserAttributes.Membership];
                    }

                    var retVal = membership.Cast<String>().ToArray();
                    // Sorting uses the default string comparer, so callers get a stable order
                    // whichever path produced the list.
                    Array.Sort(retVal);

                    return retVal;
                }
                catch (Exception ex)
                {
                    // Failures while reading membership are only logged at debug level and turn
                    // into a null result, not an exception.
                    Log.Singleton.WriteDebug(LogId.UserGroups, "{0}.GetUserGroups: handled exception <ex:{1}>", ClassName, ex);
                }

                return null;
            }
            catch (Exception ex)
            {
                Log.Singleton.Write(ex);
                var abc = Strings.LdapSsoProvider2;
                var strings = new[] {user.Name};
                throw new SsoProviderException(ex, abc, strings);
            }
        }

        internal List<SsoUser> GetGroupUsers(SsoGroup group)
        {
            Log.Singleton.WriteDebug(LogId.FilterredUsers, "{0}.GetGroupUsers <Group object:{1}>", ClassName, group);

            if (group != null)
            {
                Log.Singleton.WriteDebug(LogId.FilterredUsers, "{0}.GetGroupUsers <Group:{1},{2},{3},{4}>", 
                    ClassName, group.Name, group.Identifier, group.MemberType, group.ProviderType());
            }

            // This check comes before the null check, so with ShowUsersOfGroup off even a null
            // group gives an empty list.
            if (!_configuration.ShowUsersOfGroup)
            {
                Log.Singleton.WriteDebug(LogId.FilterredUsers, "{0}.GetGroupUsers : not functional", ClassName);
                return new List<SsoUser>();
            }

            if (group == null)
            {
                return null;
            }

            try
            {
                if (group.ProviderType() != _providerType)
                {
                    Log.Singleton.WriteError(LogId.FilterredUsers, "{0}.GetGroupUsers: InvalidProviderTypeException <Group.ProviderType:{1}>, <(this).ProviderType:{2}>", ClassName, group.ProviderType(), _providerType);
                    throw new SsoProviderException("InvalidProviderTypeException");
                }

                var filter = GetGroupIdFilter(group.Identifier);
                var results = GetSearchResultCollection(filter, GroupAttributes, _configuration.AdminUserName, _configuration.AdminPassword);

                if (results.Count > 1)
                {
                    Log.Singleton.WriteError(LogId.FilterredUsers, "{0}.GetGroupUsers: LdapSsoProviderIdentifierIsNotUniqueException <Group.Name:{1}>, <Group.Identifier:{2}>", ClassName, group.Name, group.Identifier);
                    var abc = Strings.LdapSsoProvider1;
                    var strings = new[] { group.Identifier, group.Name };
                    throw new SsoProviderException(abc, strings);
                }

                if (results.Count == 0)
                {
                    return null;
                }

                // Keyed by the member DN, so the result is ordered by DN; a repeated membership
                // value makes Add throw, which the inner catch turns into returning the matches
                // collected so far.
                var matches = new SortedList<string, SsoUser>();
                try
                {
                    // all applicable users
                    var users = GetAllUsers();

                    // group users
                    foreach (string str in results[0].Properties[GroupAttributes.Membership].Cast<string>())
                    {
                        foreach (var user in users)
                        {
                            // Each GetUserFqn call opens a new admin root entry and runs a search,
                            // so the cost grows with members times users until a match breaks the
                            // inner loop.
                            var userFqn = GetUserFqn(user.Identifier);
                            if (userFqn.Equals(str))
                            {
                                matches.Add(str, user);
                                Log.Singleton.WriteDebug(LogId.FilterredUsers, "{0}.GetGroupUsers <result:{1},{2},{3},{4}>", 
                                    ClassName, user.Name, user.Identifier, user.MemberType, user.ProviderType());
                                break;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure inside the loop ends matching and returns whatever was matched
                    // before it.
                    Log.Singleton.WriteDebug(LogId.FilterredUsers, "{0}.GetGroupUsers: handled exception <ex:{1}>", ClassName, ex);
                }

                return matches.Select(user => user.Value).ToList();
            }
            catch (Exception ex)
            {
                Log.Singleton.Write(ex);
                var abc = Strings.LdapSsoProvider3;
                var strings = new[] {group.Name};
                throw new SsoProviderException(ex, abc, strings);
            }
        }

        internal SsoMember GetMember(SsoMemberType type, string name, string identifier)
        {
            string filter;
            var attributes = type == SsoMemberType.User ? UserAttributes : GroupAttributes;
            // A non-empty name takes precedence; the identifier is used only when the name is null
            // or empty.
            if (!string.IsNullOrEmpty(name))
            {
                filter = GetNameFilter(name, attributes);
            }
            else
            {
                filter = GetIdFilter(identifier, attributes);
            }

            // Only the first match is used, and a failed search gives a null result, so null is
            // returned rather than an exception.
            var sr = GetSearchResultOne(filter, attributes, GetRootEntry(_configuration.AdminUserName, _configuration.AdminPassword));
            SsoMember member = null;

            if (sr != null)
            {
                // The name is re-read from the directory, so the returned member carries the
                // stored spelling rather than the one passed in.
                name = GetNameString(sr, attributes.Name);
                var desc = GetDescriptionString(sr, attributes.Description);
                var id = GetIdString(sr, attributes.Id);

                if (type == SsoMemberType.User)
                {
                    member = new SsoUser(SsoMemberProvider.Definition(_providerType), name, desc, id);
                }
                else
                {
                    member = new SsoGroup(SsoMemberProvider.Definition(_providerType), name, desc, id);
                }
            }

            return member;
        }

        internal static bool IsConnectionPossible(DirectoryEntry rootEntry)
        {
            try
            {
                // Reading NativeObject forces the bind, so a bad address, credentials or auth
                // types surface here as exceptions.
                return rootEntry.NativeObject != null;
            }
            catch (System.Runtime.InteropServices.COMException comE)
            {
                Log.Singleton.WriteDebug(LogId.FilterredUsers, "{0}.IsConnectionPossible: Connection not possible using: address:'{1}', username:'{2}', auth-types:{3}",
                    typeof(LdapHelper).FullName, rootEntry.Path, rootEntry.Username, rootEntry.AuthenticationType);
                // When the configured auth types fail but a bind with no auth flags succeeds, the
                // auth type settings are reported as the problem before the error code is looked
                // at.
                if (NoAuthTypesValid(rootEntry))
                {
                    throw new LdapSsoProviderException(Strings.SettingsErrorInvalidAuthTypes, LdapExceptionType.AuthTypes);
                }

                // The LdapSsoProviderException thrown from this catch is not caught by the catch
                // (Exception) below, since that handler belongs to the same try; it reaches the
                // caller.
                switch (comE.ErrorCode)
                {
                    case LdapInvalidCredentials:
                        {
                            throw new LdapSsoProviderException(comE, Strings.SettingsErrorInvalidCredentials, LdapExceptionType.Credentials);
                        }
                    case LdapOperationsError:
                        {
                            throw new LdapSsoProviderException(comE, Strings.SettingsErrorInvalidServerAddress, LdapExceptionType.ServerAddress);
                        }
                    case LdapNoSuchObject:
                        {
                            throw new LdapSsoProviderException(comE, Strings.SettingsErrorInvalidRootDirectory, LdapExceptionType.RootDirectory);
                        }
                    default:
                        {
                            throw new LdapSsoProviderException(comE, Strings.SettingsErrorUnknown, LdapExceptionType.General);
                        }
                }
            }
            catch (Exception)
            {
                // Non-COM failures are only logged, and the method returns false.
                Log.Singleton.WriteDebug(LogId.FilterredUsers, "{0}.IsConnectionPossible: Connection not possible using: address:'{1}', username:'{2}', auth-types:{3}",
                    typeof(LdapHelper).FullName, rootEntry.Path, rootEntry.Username, rootEntry.AuthenticationType);
            }

            return false;
        }

        private static bool NoAuthTypesValid(DirectoryEntry rootEntry)
        {
            var authType = rootEntry.AuthenticationType;
            // Binds once with AuthenticationTypes.None; the finally block restores the original
            // flags so the caller keeps using the entry as configured.
            rootEntry.AuthenticationType = AuthenticationTypes.None;
            try
            {
                return rootEntry.NativeObject != null;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                rootEntry.AuthenticationType = authType;
            }
        }

        private string GetUserFqn(string address, string userName, AuthenticationTypes authTypes, MemberAttributes userAttributes)
        {
            string fqn;
            try
            {
                // Binds without explicit credentials to find the user's entry by name; any
                // failure, including a failed bind, gives null.
                using (var rootEntry = new DirectoryEntry(address, null, null, authTypes))
                {
                    var filter = GetUserNameFilter(userName);
                    fqn = GetFqn(rootEntry, filter, userAttributes);
                }
            }
            catch (Exception)
            {
                fqn = null;
            }
            return fqn;
        }

        private static string EscapeFilterValue(string value)
        {
            if (value == null)
            {
                return null;
            }

            // Escapes the characters with special meaning in a filter value as a backslash and two
            // hex digits, so "a*(b)" becomes "a\2a\28b\29"; null is passed through as null.
            var sb = new StringBuilder(value.Length);
            foreach (var c in value)
            {
                switch (c)
                {
                    case '\\': sb.Append("\\5c"); break;
                    case '*': sb.Append("\\2a"); break;
                    case '(': sb.Append("\\28"); break;
                    case ')': sb.Append("\\29"); break;
                    case '\0': sb.Append("\\00"); break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }

        private static string ByteToOctetString(byte[] bytearray)
        {
            var octetString = new StringBuilder();

            foreach (var ch in bytearray)
            {
                // Each byte becomes a backslash and two lower-case hex digits: bytes 0x01 and 0xAB
                // give "\01\ab"; an empty array gives an empty string.
                octetString.AppendFormat("\\{0:x2}", ch);
            }

            return octetString.ToString();
        }

        private static SearchResult GetSearchResultOne(string filter, MemberAttributes attributes, DirectoryEntry rootEntry)
        {
            SearchResult ret = null;
            Log.Singleton.WriteDebug(LogId.FilterredUsers, string.Format("{0}.GetSearchResultOne: Path:'{1}' Username:'{2}' AuthType:{3}", ClassName, rootEntry.Path, rootEntry.Username, rootEntry.AuthenticationType));
            using (var s = new DirectorySearcher(rootEntry, filter, attributes.PropertyList()))
            {
                s.SearchScope = SearchScope.Subtree;
                try
                {
                    Log.Singleton.WriteDebug(LogId.FilterredUsers, string.Format("{0}.GetSearchResultOne: FindOne: Filter:'{1}' Properties:'{2}' SearchScope:{3} PageSize:{4}, SizeLimit:{5}",
                        ClassName, s.Filter, ToList(s.PropertiesToLoad), s.SearchScope, s.PageSize, s.SizeLimit));
                    // FindOne returns null when nothing matches; search failures are only logged,
                    // so callers see null in both cases.
                    ret = s.FindOne();
                }
                catch (Exception ex)
                {
                    Log.Singleton.WriteDebug(LogId.FilterredUsers, string.Format("{0}.GetSearchResultOne: FindOne failed:\n{1}", ClassName, ex));
                }
            }

            return ret;
        }

        private static string RemoveProtocolAndServernameFromPath(string path)
        {
            var nameIndex = path.LastIndexOf("/", path.Length - 1, path.Length);
            return path.Substring(nameIndex + 1, path.Length - nameIndex - 1);
        }

        private DirectoryEntry GetRootEntry(AuthenticationTypes authTypes, string username, string password)
        {
            var address = _configuration.GetAddress();

            // First attempt binds with the credentials the caller passed in.
            var rootEntry = new DirectoryEntry(address, username, password, authTypes);
            var valid = false;
            Exception prevEx = null;
            try
            {
                valid = IsConnectionPossible(rootEntry);
            }
            catch (Exception ex)
            {
                prevEx = ex;
            }

            if (!valid)
            {
                // Try construct full-qualified user-name and try again
                var userFqn = GetUserFqn(address, _userName, authTypes, MemberAttributes.CreateUserAttributes(_configuration));
                if (!string.IsNullOrEmpty(userFqn))
                {
                    Log.Singleton.WriteDebug(LogId.FilterredUsers, "{0}.GetRootEntry: trying create root-entry using user-fqn:{1}", typeof(LdapHelper).FullName, userFqn);

                    var newRootEntry = new DirectoryEntry(address, userFqn, _password, authTypes);
                    try
                    {
                        valid = IsConnectionPossible(newRootEntry);
                        if (valid)
                        {
                            // The fallback entry replaces the first one only when its bind
                            // succeeds.
                            rootEntry = newRootEntry;
                        }
                    }
                    catch (Exception)
                    {
                        // Ignore
                    }
                }
            }

            // If the fallback also fails, the exception from the first bind is rethrown; when the
            // first bind merely returned false, the unverified entry is returned.
            if (!valid && prevEx != null)
            {
                throw prevEx;
            }
            return rootEntry;
        }

        private static string GetFqn(DirectoryEntry rootEntry, string filter, MemberAttributes attributes)
        {
            string fqn = null;
            try
            {
                var sr = GetSearchResultOne(filter, attributes, rootEntry);
                if (sr != null)
                {
                    // The DN is taken from the result's path by removing the protocol and server
                    // prefix; null means no match or an error.
                    fqn = RemoveProtocolAndServernameFromPath(sr.Path);
                }
            }
            catch (Exception)
            {
            }
            return fqn;
        }

        private void SearchMembers<T>(MemberAttributes attributes, string searchPattern, string allMembers, List<T> members) where T : SsoMember
        {
            string filter;
            allMembers = WrapFilter(allMembers);
            // When the name and id attributes differ, ignoring case, either may match; with "cn",
            // "uid", pattern "jo*" and "(objectClass=person)" the filter is
            // "(&(|(cn=jo*)(uid=jo*))(objectClass=person))".
            if (string.Compare(attributes.Name, attributes.Id, true) != 0)
            {
                // The search pattern is not escaped, so wildcards in it reach the directory as
                // wildcards.
                filter = string.Format("(&(|({0}={2})({1}={2})){3})", attributes.Name, attributes.Id, searchPattern, allMembers);
            }
            else
            {
                filter = string.Format("(&({0}={1}){2})", attributes.Id, searchPattern, allMembers);
            }
            Log.Singleton.WriteDebug(LogId.FilterredUsers, "{0}.ILdapSearch.SearchMembers <filter:{1}>", ClassName, filter);

            var searchResults = GetSearchResultCollection(filter, attributes, _configuration.AdminUserName, _configuration.AdminPassword);

            foreach (SearchResult sr in searchResults)
            {
                var name = GetNameString(sr, attributes.Name);
                var desc = GetDescriptionString(sr, attributes.Description);
                var id = GetIdString(sr, attributes.Id);
                // Members are built the same way as in GetAll, so both paths produce identifiers
                // in the same form.
                var oo = CreateSsoMember<T>(_providerType, name, desc, id);
                Log.Singleton.WriteDebug(LogId.FilterredUsers, "{0}.ILdapSearch.SearchMembers <result:{1},{2},{3},{4}>", ClassName, oo.Name, oo.Identifier, oo.MemberType, oo.ProviderType());
                members.Add(oo);
            }
        }

        private static string GetNameString(SearchResult sr, string attributeName)
        {
            var name = string.Empty;
            try
            {
                // Any failure reading the name is logged and gives an empty string.
                var tmp = sr.Properties[attributeName][0];
                if (tmp != null)
                {
                    name = (string)tmp;
                }
            }
            catch (Exception ex)
            {
                Log.Singleton.Write(ex);
            }

            return name;
        }

        private string GetFqn(string filter, MemberAttributes attributes)
        {
            // Opens and disposes a fresh admin root entry on every call, including its bind and
            // possible fallback.
            using (var rootEntry = GetRootEntry(_configuration.AdminUserName, _configuration.AdminPassword))
            {
                return GetFqn(rootEntry, filter, attributes);
            }
        }

        private IEnumerable<T> SearchMembers<T>(string searchPattern, MemberAttributes attributes, string allMembers) where T : SsoMember
        {
            var members = new List<T>();
            try
            {
                // Results added before a failure stay in the list, so a failed search can return a
                // partial list rather than throwing.
                this.SearchMembers(attributes, searchPattern, allMembers, members);
            }
            catch (Exception e)
            {
                Log.Singleton.WriteDebug(LogId.FilterredUsers, "{0}.SearchMembers: Failed to search members. Exception follows:", ClassName);
                Log.Singleton.Write(e);
            }

            return members;
        }

        private DirectoryEntry GetRootEntry(string username, string password)
        {
            var authTypes = GetAuthTypes();
            return GetRootEntry(authTypes, username, password);
        }

        private AuthenticationTypes GetAuthTypes()
        {
            // None wins over every other setting and returns no flags at all.
            var authTypes = AuthenticationTypes.None;

            if (_configuration.None)
            {
                return authTypes;
            }

            if (_configuration.Secure)
            {
                // Signing and Sealing are added only together with Secure; for example Secure,
                // Signing and Ssl give Secure | Signing | Encryption.
                authTypes |= AuthenticationTypes.Secure;
                if (_configuration.Signing)
                {
                    authTypes |= AuthenticationTypes.Signing;
                }
                if (_configuration.Sealing)
                {
                    authTypes |= AuthenticationTypes.Sealing;
                }
            }
            if (_configuration.Ssl)
            {
                authTypes |= AuthenticationTypes.Encryption;
            }

            if (_configuration.ReadOnlyServer)
            {
                authTypes |= AuthenticationTypes.ReadonlyServer;
            }

            if (_configuration.Anonymous)
            {
                authTypes |= AuthenticationTypes.Anonymous;
            }

            if (_configuration.FastBind)
            {
                authTypes |= AuthenticationTypes.FastBind;
            }

            if (_configuration.Delegation)
            {
                authTypes |= AuthenticationTypes.Delegation;
            }

            if (_configuration.ServerBind)
            {
                authTypes |= AuthenticationTypes.ServerBind;
            }

            return authTypes;
        }

        private IEnumerable<SsoGroup> GetAllGroups()
        {
            return GetAll<SsoGroup>(GroupAttributes);
        }

        private IEnumerable<T> GetAll<T>(MemberAttributes attributes) where T : SsoMember
        {
            var all = new List<T>();
            try
            {
                // The configured all-members query alone is the filter here, and the collection is
                // disposed once read.
                using (var results = GetSearchResultCollection(attributes.AllMembers, attributes, _configuration.AdminUserName, _configuration.AdminPassword))
                {
                    foreach (SearchResult sr in results)
                    {
                        var name = GetNameString(sr, attributes.Name);
                        var desc = GetDescriptionString(sr, attributes.Description);
                        var id = GetIdString(sr, attributes.Id);
                        var result = CreateSsoMember<T>(_providerType, name, desc, id);
                        all.Add(result);
                        Log.Singleton.WriteDebug(LogId.FilterredUsers, "{0}.GetAll <result:{1},{2},{3},{4}>",
                            ClassName, result.Name, result.Identifier, result.MemberType, result.ProviderType());
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Singleton.Write(ex);
                // Unlike SearchMembers, errors here are logged and rethrown to the caller.
                throw;
            }

            Log.Singleton.WriteDebug(LogId.FilterredUsers, "{0}.GetAll: total of {1} {2}s found", ClassName, all.Count, typeof (T).Name);

            return all;
        }

        private MemberAttributes UserAttributes
        {
            // Rebuilt from the configuration on every access, so later configuration changes are
            // seen by the next call.
            get { return MemberAttributes.CreateUserAttributes(_configuration); }
        }

        private MemberAttributes GroupAttributes
        {
            get { return MemberAttributes.CreateGroupAttributes(_configuration); }
        }

        /// <summary>
        /// Joins the loaded property names with commas for logging; an empty collection gives an
        /// empty string.
        /// </summary>
        private static string ToList(System.Collections.Specialized.StringCollection items)
        {
            var sb = new StringBuilder();

            foreach (var s in items)
            {
                sb.Append(s);
                sb.Append(",");
            }

            if (sb.Length > 0)
            {
                // Drops the trailing comma left by the loop.
                sb.Remove(sb.Length - 1, 1);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Holds the configured attribute names for one member kind: the query that selects all
        /// members, the membership attribute, and the name, id and description attributes.
        /// </summary>
        internal class MemberAttributes
        {
            internal string AllMembers { get; private set; }
            internal string Membership { get; private set; }
            internal string Name { get; private set; }
            internal string Id { get; private set; }
            internal string Description { get; private set; }

            internal MemberAttributes(string allMembers, string membership, string name, string id, string description)
            {
                AllMembers = allMembers;
                Membership = membership;
                Name = name;
                Id = id;
                Description = description;
            }

            internal static MemberAttributes CreateGroupAttributes(LdapSsoProviderConfiguration configuration)
            {
                // For groups the membership attribute is MembersAttr, listing the group's members.
                return new MemberAttributes(configuration.AllGroupsQuery, configuration.MembersAttr, configuration.GroupNameAttr, configuration.GroupIdAttr, configuration.GroupDescAttr);
            }

            internal static MemberAttributes CreateUserAttributes(LdapSsoProviderConfiguration configuration)
            {
                // For users the membership attribute is MemberOfAttr, listing the user's groups.
                return new MemberAttributes(configuration.AllUsersQuery, configuration.MemberOfAttr, configuration.UserNameAttr, configuration.UserIdAttr, configuration.UserDescAttr);
            }

            internal string[] PropertyList()
            {
                // These four attributes are loaded in every search, so a member's name, id,
                // description and membership come from a single query.
                return new[] { Membership, Name, Id, Description };
            }
        }
    }
}
