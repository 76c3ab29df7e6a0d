/*
 * Reads people, roles, permissions and combinations from an LDAP directory through
 * System.DirectoryServices and maps them, or the users, roles and accounting entities returned by
 * a SecurityService, into SsoUser, SsoGroup and DorverenMember objects. Initialize must run first,
 * because every method reads the address, root DN, credentials, tenant key and SecurityVersion
 * from the shared m_Settings. Each public Load method opens one organizational unit, applies the
 * credentials through SetLDAPAuthentication, and hands the searcher to a matching Add parser that
 * turns each result into an object. Those parsers use ConvertToName to build dotted names from
 * DNs, and every value placed in a filter passes through EscapeFilterValue. The GetAll methods
 * choose the SecurityService path or the directory path from SecurityVersion, and add a synthetic
 * AllUsers group alongside the real entries.
 */
#region using

using System;
using System.Collections.Generic;
using System.Text;
using System.DirectoryServices;

using AlnoLix.SsoProvider;
using Torvodex.Dorveren.SsoProvider2;
using XMLSystem.Security3.Common;

using SecurityService = Torvodex.Dorveren.SsoProvider2.SecurityService;
using SecurityObject = Torvodex.Dorveren.SsoProvider2.SecurityObject;
using SecurityRole = Torvodex.Dorveren.SsoProvider2.Role;
using User = Torvodex.Dorveren.SsoProvider2.User;
using AccountingEntity = Torvodex.Dorveren.SsoProvider2.AccountingEntity;
using Role = XMLSystem.Security3.Common.Role;

#endregion

namespace Torvodex.Dorveren.SsoProvider
{

    /// <summary>
    /// CAS에 대한 차이점이 있기 때문에 이부분은 별도로 해주었음
    /// </summary>
    public class DorverenOpenLdap
    {

        #region 상수

        /// <summary>
        /// Every parser reads this key from each result even though it is never added to
        /// PropertiesToLoad, because the searcher returns the entry path with each entry.
        /// </summary>
        private const string ADSPATH = "adspath";

        private const string UID = "uid";

        /// <summary>
        /// The value comes back as a byte array that holds the UUID's text, so each parser rebuilds
        /// the string with ConvertToString before constructing a Guid.
        /// </summary>
        private const string ENTRYUUID = "entryUUID";

        private const string GIVENNAME = "givenName";

        private const string CN = "cn";

        /// <summary>
        /// On entries under ou=Roles this attribute holds people DNs. On entries under
        /// ou=Combinations the same attribute holds permission DNs, and AddCombinations reads it
        /// that way.
        /// </summary>
        private const string ROLEOCCUPANT = "roleOccupant";

        /// <summary>
        /// On combination entries this holds role DNs. The LoadCombinations overloads that take
        /// roles filter on it, and AddCombinations turns each value into a dotted role name.
        /// </summary>
        private const string SEEALSO = "seeAlso";

        private const string HASSUBORDINATES = "hasSubordinates";

        /// <summary>
        /// Holds the numeric role id of a role entry. AddRoles parses it with Convert.ToInt32 into
        /// RoleID.
        /// </summary>
        private const string X121ADDRESS = "x121Address";

        private const string OBJECTCLASS = "objectClass";

        private const string OBJECTCLASSPEOPLE = "inetOrgPerson";

        private const string OBJECTCLASSROLE = "organizationalRole";

        /// <summary>
        /// The role, permission and combination constants share the value organizationalRole, so
        /// the switch cases in AddRoles, AddPermissions and AddCombinations all match the same
        /// class. Which kind of object an entry becomes is decided only by the OU the search starts
        /// in.
        /// </summary>
        private const string OBJECTCLASSPERMISSION = "organizationalRole";

        private const string OBJECTCLASSCOMBINATION = "organizationalRole";

        #endregion

        #region 개인 멤버변수

        /// <summary>
        /// Set only by Initialize. Every address, root DN, credential, tenant key and version
        /// lookup in this class reads it.
        /// </summary>
        private CASSettings m_Settings;
        /// <summary>
        /// Used to log caught exceptions. When cast to ISsoProviderBase it also supplies the
        /// ProviderType stamped on every SsoUser and SsoGroup built here. The Load methods skip
        /// logging when it is null.
        /// </summary>
        private DorverenSsoProviderBase m_Base;

        #endregion

        #region 생성자

        public DorverenOpenLdap(DorverenSsoProviderBase baseclass)
        {
            // Only the base is stored here; the settings arrive later through Initialize.
            this.m_Base = baseclass;
        }

        #endregion

        #region Initialize 메소드

        public void Initialize(CASSettings settings)
        {
            // Replaces any earlier settings. Later calls use the new address, credentials and
            // version.
            this.m_Settings = settings;
        }

        #endregion

        /// <summary>
        /// Must be applied to each DirectoryEntry before it is searched. The authentication type is
        /// always set, but Username and Password are filled in only when AuthAnonymous is false;
        /// otherwise the entry binds with the type alone.
        /// </summary>
        private void SetLDAPAuthentication(DirectoryEntry de)
        {
            de.AuthenticationType = m_Settings.AuthenticationTypes;
            if (!m_Settings.AuthAnonymous)
            {
                de.Username = m_Settings.LdapUserName;
                de.Password = m_Settings.LdapPassword;
            }
        }

        public void TestConnection()
        {
            List<Permission> permissions = new List<Permission>();

            try
            {
                // Binding to ou=Permissions and running a full permission search forces a real
                // connection and search, so bad credentials or a bad address surface here as an
                // exception.
                using (DirectoryEntry de = new DirectoryEntry(m_Settings.LdapSmallAddress + "/ou=Permissions," + m_Settings.RootEntryDN))
                {
                    SetLDAPAuthentication(de);

                    // The parsed permissions are discarded. Unlike the Load methods, which log and
                    // swallow errors, any failure here propagates to the caller.
                    AddPermissions(de);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary> 사용자를 불러옵니다 </summary>
        /// <param name="username">해당 사용자의 이름</param>
        public List<People> LoadPeople(string username)
        {
            // If both searches find nothing, or a search throws, this stays empty. An exception is
            // logged, never thrown, so callers cannot tell a failure from a missing user.
            List<People> peoples = new List<People>();

            string filter;

            try
            {
                using (DirectoryEntry de = new DirectoryEntry(m_Settings.LdapSmallAddress + "/ou=People," + m_Settings.RootEntryDN))
                {
                    SetLDAPAuthentication(de);

                    using (DirectorySearcher ds = new DirectorySearcher(de))
                    {
                        //사용자 cn 으로 찾기
                        filter = string.Format("(&({0}={1}))", CN, EscapeFilterValue(username));
                        ds.Filter = filter;
                        peoples = AddPeoples(ds);

                        //cn으로 못찾으면 uid로
                        if (peoples.Count == 0)
                        {
                            // The same searcher is reused with only its Filter changed. Escaping
                            // keeps filter metacharacters in the name literal, so a name ab*
                            // becomes ab\2a and matches only that exact text.
                            filter = string.Format("(&({0}={1}))", UID, EscapeFilterValue(username));
                            ds.Filter = filter;
                            peoples = AddPeoples(ds);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (m_Base != null)
                {
                    m_Base.LOG(ex);
                }
            }

            return peoples;
        }

        /// <summary> 사용자들을 불러옵니다 </summary>
        public List<People> LoadPeoples()
        {
            // No filter is set, so the searcher's default filter and subtree scope return every
            // entry under ou=People. AddPeoples then keeps only the inetOrgPerson entries.
            List<People> peoples = new List<People>();

            try
            {
                using (DirectoryEntry de = new DirectoryEntry(m_Settings.LdapSmallAddress + "/ou=People," + m_Settings.RootEntryDN))
                {
                    SetLDAPAuthentication(de);

                    using (DirectorySearcher ds = new DirectorySearcher(de))
                    {
                        peoples = AddPeoples(ds);
                    }
                }
            }
            catch (Exception ex)
            {
                if (m_Base != null)
                {
                    m_Base.LOG(ex);
                }
            }

            return peoples;
        }

        /// <summary>
        /// Runs FindAll and builds one People for each result whose objectClass values include
        /// inetOrgPerson. Each attribute is looped, so the last value wins for multi-valued
        /// attributes, and an absent attribute leaves that property at its default.
        /// </summary>
        private List<People> AddPeoples(DirectorySearcher ds)
        {
            List<People> list = new List<People>();

            ds.PropertiesToLoad.Add(OBJECTCLASS);
            ds.PropertiesToLoad.Add(UID);
            ds.PropertiesToLoad.Add(ENTRYUUID);
            ds.PropertiesToLoad.Add(GIVENNAME);
            ds.PropertiesToLoad.Add(CN);

            using (SearchResultCollection src = ds.FindAll())
            {
                foreach (SearchResult sr in src)
                {
                    ResultPropertyCollection rpc = sr.Properties;

                    foreach (object type in rpc[OBJECTCLASS])
                    {
                        string objectClass = type.ToString();

                        switch (objectClass)
                        {
                            //사람일 경우
                            case OBJECTCLASSPEOPLE:

                                People people = new People();

                                foreach (object adspath in rpc[ADSPATH])
                                {
                                    people.Path = adspath.ToString();
                                    // The DN is the path with the configured address and slash
                                    // removed. With address A, the path A/cn=u1,ou=People,dc=x
                                    // gives the DN cn=u1,ou=People,dc=x.
                                    people.DN = people.Path.Replace(m_Settings.LdapSmallAddress + "/", string.Empty);
                                }

                                foreach (object uuid in rpc[ENTRYUUID])
                                {
                                    byte[] buf = (byte[])uuid;
                                    // If the rebuilt text is not in GUID form, new Guid throws.
                                    // That exception leaves AddPeoples and reaches the caller's
                                    // catch, so the whole result for that search is lost.
                                    people.UUID = new Guid(ConvertToString(buf));
                                }

                                foreach (object uid in rpc[CN])
                                {
                                    people.CN = uid.ToString();
                                }

                                foreach (object uid in rpc[UID])
                                {
                                    people.Uid = uid.ToString();
                                }

                                foreach (object name in rpc[GIVENNAME])
                                {
                                    people.Name = name.ToString();
                                }

                                list.Add(people);

                                break;
                        }
                    }
                }
            }

            return list;
        }

        /// <summary> 역할을 불러옵니다 </summary>
        public List<Role> LoadRoles()
        {
            // With no filter and the default subtree scope, this returns every organizationalRole
            // entry under ou=Roles, nested ones included. On error it returns an empty list.
            List<Role> roles = new List<Role>();

            try
            {
                using (DirectoryEntry de = new DirectoryEntry(m_Settings.LdapSmallAddress + "/ou=Roles," + m_Settings.RootEntryDN))
                {
                    SetLDAPAuthentication(de);

                    using (DirectorySearcher ds = new DirectorySearcher(de))
                    {
                        roles = AddRoles(ds);
                    }
                }
            }
            catch (Exception ex)
            {
                if (m_Base != null)
                {
                    m_Base.LOG(ex);
                }
            }

            return roles;
        }

        public List<Role> LoadRole(string rolename)
        {
            List<Role> roles = new List<Role>();

            try
            {
                using (DirectoryEntry de = new DirectoryEntry(m_Settings.LdapSmallAddress + "/ou=Roles," + m_Settings.RootEntryDN))
                {
                    SetLDAPAuthentication(de);

                    using (DirectorySearcher ds = new DirectorySearcher(de))
                    {
                        // Matches on cn only, so roles with the same cn in different branches are
                        // all returned.
                        string filter = string.Format("(&({0}={1}))", CN, EscapeFilterValue(rolename));
                        ds.Filter = filter;
                        roles = AddRoles(ds);
                    }
                }
            }
            catch (Exception ex)
            {
                if (m_Base != null)
                {
                    m_Base.LOG(ex);
                }
            }

            return roles;
        }

        public List<Role> LoadRole(People user)
        {
            List<Role> roles = new List<Role>();

            try
            {
                using (DirectoryEntry de = new DirectoryEntry(m_Settings.LdapSmallAddress + "/ou=Roles," + m_Settings.RootEntryDN))
                {
                    SetLDAPAuthentication(de);

                    using (DirectorySearcher ds = new DirectorySearcher(de))
                    {
                        // The DN is put in the filter with every '=' written as \3D, since the
                        // value side of a filter takes the DN as plain text. The filter
                        // metacharacters in the DN are escaped as well.
                        string users = EscapeFilterValue(user.DN).Replace("=", @"\3D");
                        string filter = string.Format("(&({0}={1}))", ROLEOCCUPANT, users);
                        ds.Filter = filter;
                        // Returns only the roles whose roleOccupant names this user's DN directly.
                        // Roles reached through nesting are added in LoadInheritedRoles.
                        roles = AddRoles(ds);
                    }
                }
            }
            catch (Exception ex)
            {
                if (m_Base != null)
                {
                    m_Base.LOG(ex);
                }
            }

            return roles;
        }

        public List<Role> LoadInheritedRoles(People user)
        {
            List<Role> roles = new List<Role>();

            try
            {
                using (DirectoryEntry de = new DirectoryEntry(m_Settings.LdapSmallAddress + "/ou=Roles," + m_Settings.RootEntryDN))
                {
                    SetLDAPAuthentication(de);

                    using (DirectorySearcher ds = new DirectorySearcher(de))
                    {
                        // Uses the same escaped roleOccupant filter as LoadRole(People). The
                        // directly assigned roles found here are then expanded by the list
                        // overload.
                        string users = EscapeFilterValue(user.DN).Replace("=", @"\3D");
                        string filter = string.Format("(&({0}={1}))", ROLEOCCUPANT, users);
                        ds.Filter = filter;

                        List<Role> list1 = new List<Role>();

                        list1 = AddRoles(ds);

                        // Replaces each direct role that has subordinates with its whole subtree,
                        // and drops duplicate UUIDs.
                        roles = LoadInheritedRoles(list1);
                    }
                }
            }
            catch (Exception ex)
            {
                if (m_Base != null)
                {
                    m_Base.LOG(ex);
                }
            }

            return roles;
        }

        public List<DorverenMember> LoadInheritedRoles(DorverenMember user)
        {
            // Stays empty when Ping fails. Any exception is logged and the roles gathered so far
            // are returned.
            List<DorverenMember> roles = new List<DorverenMember>();

            try
            {
                SecurityService securityService = new SecurityService(m_Settings);

                if (securityService.Ping())
                {
                    List<SecurityObject> securityRoles = securityService.GetUserRoles(m_Settings.SecurityTenantKey, user.SecurityUser.Identity);

                    // Accounting entities are appended after the user's roles into one list of
                    // SecurityObject, so the loop below has to tell the two kinds apart.
                    securityRoles.AddRange(securityService.GetUserAccountingEntities(m_Settings.SecurityTenantKey, user.SecurityUser.Identity));

                    for (int i = 0; i < securityRoles.Count; i++)
                    {
                        // A role brings its child tree; an accounting entity from
                        // GetUserAccountingEntities is no Role and becomes a group of its own.
                        List<DorverenMember> parentList = securityRoles[i] is SecurityRole ? CreateRole((SecurityRole)securityRoles[i])
                            : new List<DorverenMember> { new DorverenMember((SecurityRole)null, CreateGroup(securityRoles[i])) };

                        roles.AddRange(parentList);
                    }
                }
            }
            catch (Exception ex)
            {
                if (m_Base != null)
                {
                    m_Base.LOG(ex);
                }
            }

            return roles;
        }

        public List<Role> LoadInheritedRoles(List<Role> roles)
        {
            List<Role> list = new List<Role>();

            try
            {
                // Keyed by UUID so that a role reached through several overlapping subtrees is
                // added to the output only once.
                SortedList<Guid, Role> rolemapping = new SortedList<Guid, Role>();

                // Sorts the caller's list in place with Role.CompareDNByLength, and that order
                // decides which subtree claims a shared role first.
                roles.Sort(Role.CompareDNByLength);

                for (int i = 0; i < roles.Count; i++)
                {
                    Role role = roles[i];

                    // Suppose role A has subordinates and B sits under it, and both are in the
                    // input. If A is processed first, its subtree adds A and B, and B is then
                    // skipped here.
                    if (!rolemapping.ContainsKey(role.UUID))
                    {
                        if (role.HasSubordinates)
                        {
                            // The subtree search starts at the role's own entry, so the role
                            // itself comes back in roles1 along with its descendants.
                            List<Role> roles1 = LoadInheritedRoles(role);

                            foreach (Role role1 in roles1)
                            {
                                if (!rolemapping.ContainsKey(role1.UUID))
                                {
                                    rolemapping.Add(role1.UUID, role1);

                                    list.Add(role1);
                                }
                            }
                        }
                        else
                        {
                            // A role without subordinates needs no search and is kept as it is.
                            rolemapping.Add(role.UUID, role);

                            list.Add(role);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (m_Base != null)
                {
                    m_Base.LOG(ex);
                }
            }

            return list;
        }

        public List<Role> LoadInheritedRoles(Role role)
        {
            List<Role> roles = new List<Role>();

            try
            {
                // Appending the role DN to the address gives the role entry's own path. With no
                // filter set, the default subtree scope returns that entry and every entry below
                // it.
                using (DirectoryEntry de = new DirectoryEntry(m_Settings.LdapSmallAddress + "/" + role.DN))
                {
                    SetLDAPAuthentication(de);

                    using (DirectorySearcher ds = new DirectorySearcher(de))
                    {
                        roles = AddRoles(ds);
                    }
                }
            }
            catch (Exception ex)
            {
                if (m_Base != null)
                {
                    m_Base.LOG(ex);
                }
            }

            return roles;
        }

        /// <summary>
        /// Shared parser for every role search. It builds one Role for each result that has class
        /// organizationalRole, taking its path, DN, dotted name, UUID, cn, numeric id, occupants
        /// and subordinate flag.
        /// </summary>
        private List<Role> AddRoles(DirectorySearcher ds)
        {
            List<Role> list = new List<Role>();

            ds.PropertiesToLoad.Add(OBJECTCLASS);
            ds.PropertiesToLoad.Add(ENTRYUUID);
            ds.PropertiesToLoad.Add(CN);
            ds.PropertiesToLoad.Add(ROLEOCCUPANT);
            ds.PropertiesToLoad.Add(HASSUBORDINATES);
            ds.PropertiesToLoad.Add(X121ADDRESS);

            using (SearchResultCollection src = ds.FindAll())
            {
                foreach (SearchResult sr in src)
                {
                    ResultPropertyCollection rpc = sr.Properties;

                    foreach (object type in rpc[OBJECTCLASS])
                    {
                        string objectClass = type.ToString();

                        switch (objectClass)
                        {
                            case OBJECTCLASSROLE:

                                Role role = new Role();

                                foreach (object adspath in rpc[ADSPATH])
                                {
                                    role.Path = adspath.ToString();
                                    role.DN = role.Path.Replace(m_Settings.LdapSmallAddress + "/", string.Empty);

                                    string roleName = role.DN;
                                    roleName = roleName.Replace(m_Settings.RootEntryDN, string.Empty);
                                    roleName = roleName.Replace(",ou=Roles,", string.Empty);

                                    // For DN cn=Sub,cn=Top,ou=Roles,dc=x with root dc=x, removing
                                    // the root and ,ou=Roles, leaves cn=Sub,cn=Top, and
                                    // ConvertToName turns that into Top.Sub.
                                    role.Name = ConvertToName(roleName);
                                }

                                foreach (object uuid in rpc[ENTRYUUID])
                                {
                                    byte[] buf = (byte[])uuid;
                                    role.UUID = new Guid(ConvertToString(buf));
                                }

                                foreach (object cn in rpc[CN])
                                {
                                    role.CN = cn.ToString();
                                }

                                foreach (object idx in rpc[X121ADDRESS])
                                {
                                    // If the value is not numeric text, Convert.ToInt32 throws,
                                    // and the whole search's result is lost to the caller's catch.
                                    role.RoleID = Convert.ToInt32(idx);
                                }

                                foreach (object users in rpc[ROLEOCCUPANT])
                                {
                                    string user = users.ToString();
                                    user = user.Replace(m_Settings.RootEntryDN, string.Empty);
                                    user = user.Replace(",ou=People,", string.Empty);
                                    // Each occupant DN is reduced to its cn value. With root dc=x,
                                    // the DN cn=u1,ou=People,dc=x becomes u1.
                                    user = user.Replace("cn=", string.Empty);
                                    role.Users.Add(user);
                                }

                                foreach (object hasSubordinates in rpc[HASSUBORDINATES])
                                {
                                    // A direct cast, so the searcher must deliver this attribute
                                    // as a boolean.
                                    role.HasSubordinates = (bool)hasSubordinates;
                                }

                                list.Add(role);

                                break;
                        }
                    }
                }
            }

            return list;
        }

        /// <summary> 권한을 불러옵니다 </summary>
        public List<Permission> LoadPermissions()
        {
            // Unlike the other Load methods, this passes the entry itself to AddPermissions, which
            // creates and disposes its own searcher.
            List<Permission> permissions = new List<Permission>();

            try
            {
                using (DirectoryEntry de = new DirectoryEntry(m_Settings.LdapSmallAddress + "/ou=Permissions," + m_Settings.RootEntryDN))
                {
                    SetLDAPAuthentication(de);

                    permissions = AddPermissions(de);
                }
            }
            catch (Exception ex)
            {
                if (m_Base != null)
                {
                    m_Base.LOG(ex);
                }
            }

            return permissions;
        }

        /// <summary>
        /// Searches the whole subtree of the given entry and builds one Permission for each
        /// organizationalRole result. Permission names come from their DNs through ConvertToName.
        /// </summary>
        private List<Permission> AddPermissions(DirectoryEntry de)
        {
            List<Permission> list = new List<Permission>();

            using (DirectorySearcher ds = new DirectorySearcher(de))
            {
                ds.PropertiesToLoad.Add(OBJECTCLASS);
                ds.PropertiesToLoad.Add(ENTRYUUID);
                ds.PropertiesToLoad.Add(CN);

                using (SearchResultCollection src = ds.FindAll())
                {
                    foreach (SearchResult sr in src)
                    {
                        ResultPropertyCollection rpc = sr.Properties;

                        foreach (object type in rpc[OBJECTCLASS])
                        {
                            string objectClass = type.ToString();

                            switch (objectClass)
                            {
                                case OBJECTCLASSPERMISSION:

                                    Permission permission = new Permission();

                                    foreach (object adspath in rpc[ADSPATH])
                                    {
                                        permission.Path = adspath.ToString();
                                        permission.DN = permission.Path.Replace(m_Settings.LdapSmallAddress + "/", string.Empty);

                                        string permissionName = permission.DN;
                                        permissionName = permissionName.Replace(m_Settings.RootEntryDN, string.Empty);
                                        // For cn=Read,cn=Doc,ou=Permissions,dc=x with root dc=x,
                                        // the text left is cn=Read,cn=Doc, which becomes the name
                                        // Doc.Read.
                                        permissionName = permissionName.Replace(",ou=Permissions,", string.Empty);

                                        permission.Name = ConvertToName(permissionName);
                                    }

                                    foreach (object uuid in rpc[ENTRYUUID])
                                    {
                                        byte[] buf = (byte[])uuid;
                                        permission.UUID = new Guid(ConvertToString(buf));
                                    }

                                    foreach (object cn in rpc[CN])
                                    {
                                        permission.CN = cn.ToString();
                                    }

                                    list.Add(permission);

                                    break;
                            }
                        }
                    }
                }
            }

            return list;
        }

        public List<Combination> LoadCombinations()
        {
            List<Combination> combinations = new List<Combination>();

            try
            {
                // Returns every combination entry under ou=Combinations, or an empty list if the
                // search fails.
                using (DirectoryEntry de = new DirectoryEntry(m_Settings.LdapSmallAddress + "/ou=Combinations," + m_Settings.RootEntryDN))
                {
                    SetLDAPAuthentication(de);

                    using (DirectorySearcher ds = new DirectorySearcher(de))
                    {
                        combinations = AddCombinations(ds);
                    }
                }
            }
            catch (Exception ex)
            {
                if (m_Base != null)
                {
                    m_Base.LOG(ex);
                }
            }

            return combinations;
        }

        public List<Combination> LoadCombinations(Role role)
        {
            List<Combination> combinations = new List<Combination>();

            try
            {
                using (DirectoryEntry de = new DirectoryEntry(m_Settings.LdapSmallAddress + "/ou=Combinations," + m_Settings.RootEntryDN))
                {
                    SetLDAPAuthentication(de);

                    using (DirectorySearcher ds = new DirectorySearcher(de))
                    {
                        // The role DN is escaped and each = is written as \3D before it goes into
                        // the seeAlso filter, the same way roleOccupant filters are built.
                        string roles = EscapeFilterValue(role.DN).Replace("=", @"\3D");
                        string filter = string.Format("(&({0}={1}))", SEEALSO, roles);
                        ds.Filter = filter;
                        combinations = AddCombinations(ds);
                    }
                }
            }
            catch (Exception ex)
            {
                if (m_Base != null)
                {
                    m_Base.LOG(ex);
                }
            }

            return combinations;
        }

        public List<Combination> LoadCombinations(List<Role> roles)
        {
            List<Combination> combinations = new List<Combination>();

            try
            {
                using (DirectoryEntry de = new DirectoryEntry(m_Settings.LdapSmallAddress + "/ou=Combinations," + m_Settings.RootEntryDN))
                {
                    SetLDAPAuthentication(de);

                    using (DirectorySearcher ds = new DirectorySearcher(de))
                    {
                        StringBuilder totalFilter = new StringBuilder();

                        // Builds one OR filter over all roles. For two roles it gives
                        // (|(seeAlso=dn1)(seeAlso=dn2)), where each DN is escaped with = written
                        // as \3D. An empty role list gives (|).
                        totalFilter.Append("(|");

                        for (int i = 0; i < roles.Count; i++)
                        {
                            string roleDN = EscapeFilterValue(roles[i].DN).Replace("=", @"\3D");
                            string filter = string.Format("({0}={1})", SEEALSO, roleDN);
                            totalFilter.Append(filter);
                        }

                        totalFilter.Append(")");

                        ds.Filter = totalFilter.ToString();
                        combinations = AddCombinations(ds);
                    }
                }
            }
            catch (Exception ex)
            {
                if (m_Base != null)
                {
                    m_Base.LOG(ex);
                }
            }

            return combinations;
        }

        /// <summary>
        /// Builds one Combination for each organizationalRole result. Its Permissions come from the
        /// roleOccupant DNs and its Roles from the seeAlso DNs, and all of them are turned into
        /// dotted names.
        /// </summary>
        private List<Combination> AddCombinations(DirectorySearcher ds)
        {
            List<Combination> list = new List<Combination>();

            ds.PropertiesToLoad.Add(OBJECTCLASS);
            ds.PropertiesToLoad.Add(ENTRYUUID);
            ds.PropertiesToLoad.Add(CN);
            ds.PropertiesToLoad.Add(ROLEOCCUPANT);
            ds.PropertiesToLoad.Add(SEEALSO);

            using (SearchResultCollection src = ds.FindAll())
            {
                foreach (SearchResult sr in src)
                {
                    ResultPropertyCollection rpc = sr.Properties;

                    foreach (object type in rpc[OBJECTCLASS])
                    {
                        string objectClass = type.ToString();

                        switch (objectClass)
                        {
                            case OBJECTCLASSCOMBINATION:

                                Combination combination = new Combination();

                                foreach (object adspath in rpc[ADSPATH])
                                {
                                    combination.Path = adspath.ToString();
                                    combination.DN = combination.Path.Replace(m_Settings.LdapSmallAddress + "/", string.Empty);

                                    string combinationName = combination.DN;
                                    combinationName = combinationName.Replace(m_Settings.RootEntryDN, string.Empty);
                                    combinationName = combinationName.Replace(",ou=Combinations,", string.Empty);

                                    combination.Name = ConvertToName(combinationName);
                                }

                                foreach (object uuid in rpc[ENTRYUUID])
                                {
                                    byte[] buf = (byte[])uuid;
                                    combination.UUID = new Guid(ConvertToString(buf));
                                }

                                foreach (object cn in rpc[CN])
                                {
                                    combination.CN = cn.ToString();
                                }

                                foreach (object permissions in rpc[ROLEOCCUPANT])
                                {
                                    string permission = permissions.ToString();
                                    permission = permission.Replace(m_Settings.RootEntryDN, string.Empty);
                                    permission = permission.Replace(",ou=Permissions,", string.Empty);

                                    // With root dc=x, the occupant
                                    // cn=Read,cn=Doc,ou=Permissions,dc=x becomes Doc.Read, the
                                    // same form as Permission.Name, so the two can be compared.
                                    permission = ConvertToName(permission);

                                    combination.Permissions.Add(permission);
                                }

                                foreach (object roles in rpc[SEEALSO])
                                {
                                    string role = roles.ToString();
                                    role = role.Replace(m_Settings.RootEntryDN, string.Empty);
                                    role = role.Replace(",ou=Roles,", string.Empty);

                                    // Role DNs are reduced in the same way as in AddRoles, so
                                    // these entries match the Role.Name values.
                                    role = ConvertToName(role);

                                    combination.Roles.Add(role);
                                }

                                list.Add(combination);

                                break;
                        }
                    }
                }
            }

            return list;
        }

        public SsoUser CreateUser(User user)
        {
            // Maps a SecurityService user with DisplayName as the name, Description as the
            // description and Identity as the identifier.
            SsoUser people = new SsoUser(((ISsoProviderBase)m_Base).ProviderType, user.DisplayName, user.Description, user.Identity);

            return people;
        }

        public SsoGroup CreateGroup(SecurityObject role)
        {
            SsoGroup role1 = new SsoGroup(((ISsoProviderBase)m_Base).ProviderType, role.DisplayName, role.Description, role.Identity);

            return role1;
        }

        public SsoUser CreateUser(People people)
        {
            // Maps a directory person with Uid as the name, CN as the description and the UUID's
            // string as the identifier.
            SsoUser user1 = new SsoUser(((ISsoProviderBase)m_Base).ProviderType, people.Uid, people.CN, people.UUID.ToString());

            return user1;
        }

        public SsoGroup CreateGroup(Role role)
        {
            // Maps a directory role with CN as the name, the dotted Name as the description and
            // the UUID's string as the identifier.
            SsoGroup role1 = new SsoGroup(((ISsoProviderBase)m_Base).ProviderType, role.CN, role.Name, role.UUID.ToString());

            return role1;
        }

        public Role CreateAllRole()
        {
            // Builds a role that exists in no store. It has name and cn AllUsers, Guid.Empty as
            // its UUID and 0 as its RoleID, so its group carries the empty Guid's text as its
            // identifier.
            Role role = new Role();

            role.CN = "AllUsers";
            role.Name = "AllUsers";
            role.UUID = Guid.Empty;
            role.RoleID = 0;

            return role;
        }

        /// <summary>
        /// Flattens a role tree depth first, with each parent before its children. A root R with
        /// children C1, which has child G, and C2 gives R, C1, G, C2.
        /// </summary>
        public List<DorverenMember> CreateRole(SecurityRole role)
        {
            List<DorverenMember> roles = new List<DorverenMember>();

            SsoGroup group = CreateGroup(role);
            DorverenMember member = new DorverenMember(role, group);
            roles.Add(member);

            for (int i = 0; i < role.ChildCount; i++)
            {
                List<DorverenMember> childs = CreateRole(role[i]);

                roles.AddRange(childs);
            }

            return roles;
        }

        /// <summary>
        /// Makes a new AllUsers group on each call from a new AllUsers role.
        /// </summary>
        public SsoGroup CreateAllGroup()
        {
            Role allrole = CreateAllRole();
            SsoGroup allgroup = CreateGroup(allrole);
            return allgroup;
        }

        public List<SsoUser> GetAllUsers()
        {
            try
            {
                List<SsoUser> matchingUsers = new List<SsoUser>();

                // Exactly one branch runs for the known versions. Any other SecurityVersion, or a
                // failed Ping, returns an empty list.
                if (m_Settings.SecurityVersion == SecurityVersionEnum.Security23x)
                {
                    SecurityService securityService = new SecurityService(m_Settings);

                    if (securityService.Ping())
                    {
                        List<User> users = securityService.GetUsers(m_Settings.SecurityTenantKey);

                        for (int i = 0; i < users.Count; i++)
                        {
                            SsoUser user = CreateUser(users[i]);

                            matchingUsers.Add(user);
                        }
                    }
                }

                if(m_Settings.SecurityVersion ==  SecurityVersionEnum.XMLSecurity3)
                {
                    List<People> users = this.LoadPeoples();

                    for (int i = 0; i < users.Count; i++)
                    {
                        SsoUser user = CreateUser(users[i]);

                        matchingUsers.Add(user);
                    }
                }

                return matchingUsers;
            }
            catch (Exception ex)
            {
                // On any exception this logs and returns null instead of a list.
                m_Base.LOG(ex);

                return null;
            }
        }

        public List<SsoGroup> GetAllGroups()
        {
            try
            {
                List<SsoGroup> matchingGroups = new List<SsoGroup>();

                if (m_Settings.SecurityVersion == SecurityVersionEnum.Security23x)
                {
                    SecurityService securityService = new SecurityService(m_Settings);

                    if (securityService.Ping())
                    {
                        List<DorverenMember> matchingRoles = new List<DorverenMember>();
                        // The AllUsers group is placed in front of the role groups. It is added to
                        // the output only after the accounting entity groups.
                        SsoGroup allgroup = CreateAllGroup();
                        DorverenMember dorverenMember = new DorverenMember(CreateAllRole(), allgroup);
                        matchingRoles.Add(dorverenMember);

                        SecurityRole rootRole = securityService.GetRoles(m_Settings.SecurityTenantKey);
                        List<DorverenMember> Roles = CreateRole(rootRole);
                        matchingRoles.AddRange(Roles);

                        List<SecurityObject> accountingEntities = new List<SecurityObject>(securityService.GetAccountingEntities(m_Settings.SecurityTenantKey));

                        foreach (SecurityObject role in accountingEntities)
                        {
                            // An accounting entity without a description takes its display name as
                            // the description before it becomes a group. The cast expects every
                            // item returned by GetAccountingEntities to be an AccountingEntity.
                            if (role.Description == null)
                            {
                                ((AccountingEntity)role).SetDescription(role.DisplayName);
                            }

                            matchingGroups.Add(CreateGroup(role));
                        }

                        // Resulting order: accounting entity groups, then AllUsers, then the role
                        // tree depth first from the root role.
                        for (int i = 0; i < matchingRoles.Count; i++)
                        {
                            matchingGroups.Add((SsoGroup)matchingRoles[i].SsoMember);
                        }
                    }
                }

                if (m_Settings.SecurityVersion == SecurityVersionEnum.XMLSecurity3)
                {
                    SsoGroup allgroup = CreateAllGroup();
                    matchingGroups.Add(allgroup);

                    List<Role> roles = this.LoadRoles();

                    for (int i = 0; i < roles.Count; i++)
                    {
                        SsoGroup ssoGroup = CreateGroup(roles[i]);

                        matchingGroups.Add(ssoGroup);
                    }
                }

                return matchingGroups;
            }
            catch (Exception ex)
            {
                m_Base.LOG(ex);

                return null;
            };
        }

        public DorverenMember[] GetAllMembers()
        {
            // Stays empty when Ping fails or SecurityVersion matches neither branch. An exception
            // returns null.
            DorverenMember[] members = new DorverenMember[0];

            try
            {
                if (m_Settings.SecurityVersion == SecurityVersionEnum.Security23x)
                {
                    SecurityService securityService = new SecurityService(m_Settings);

                    if (securityService.Ping())
                    {
                        List<User> users = securityService.GetUsers(m_Settings.SecurityTenantKey);
                        SecurityRole rootRole = securityService.GetRoles(m_Settings.SecurityTenantKey);

                        List<DorverenMember> matchingMembers = new List<DorverenMember>();

                        DorverenMember dorverenMember = null;

                        for (int i = 0; i < users.Count; i++)
                        {
                            SsoUser user = CreateUser(users[i]);

                            dorverenMember = new DorverenMember(users[i], user);

                            matchingMembers.Add(dorverenMember);
                        }

                        SsoGroup allgroup = CreateAllGroup();
                        dorverenMember = new DorverenMember(CreateAllRole(), allgroup);
                        // Order for this version: every user, then AllUsers, then the role tree
                        // depth first from the root role.
                        matchingMembers.Add(dorverenMember);

                        List<DorverenMember> matchingRoles = CreateRole(rootRole);

                        matchingMembers.AddRange(matchingRoles);

                        members = matchingMembers.ToArray();
                    }
                }

                if (m_Settings.SecurityVersion == SecurityVersionEnum.XMLSecurity3)
                {
                    List<People> users = this.LoadPeoples();
                    List<Role> roles = this.LoadRoles();

                    SsoGroup allgroup = CreateAllGroup();

                    // One slot for each person and role plus one for AllUsers. With 3 people and 2
                    // roles there are 6 slots: 0 to 2 for people, 3 for AllUsers, and 4 to 5 for
                    // roles.
                    members = new DorverenMember[users.Count + roles.Count + 1];

                    int memberCount = 0;

                    for (int i = 0; i < users.Count; i++)
                    {
                        SsoUser ssoUser = CreateUser(users[i]);

                        members[memberCount++] = new DorverenMember(users[i], ssoUser);
                    }

                    members[memberCount++] = new DorverenMember(CreateAllRole(), allgroup);

                    for (int i = 0; i < roles.Count; i++)
                    {
                        SsoGroup ssoGroup = CreateGroup(roles[i]);

                        members[memberCount++] = new DorverenMember(roles[i], ssoGroup);
                    }

                }

                return members;
            }
            catch (Exception ex)
            {
                m_Base.LOG(ex);

                return null;
            }
        }

        /// <summary>
        /// Each byte becomes the char with the same code, so bytes that hold ASCII text rebuild
        /// that text exactly. Bytes above 127 turn into Latin-1 characters.
        /// </summary>
        private string ConvertToString(byte[] buf)
        {
            StringBuilder sb = new StringBuilder();

            for (int idx = 0; idx < buf.Length; idx++)
            {
                sb.Append((char)buf[idx]);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Strips every cn= and reverses the comma-separated parts, joining them with dots. For
        /// example, cn=Sub,cn=Top gives Sub and Top, which reverse to Top.Sub. Any leftover part
        /// such as an OU is kept as it is.
        /// </summary>
        private string ConvertToName(string DN)
        {
            string Name = DN.Replace("cn=", string.Empty);
            string[] Names = Name.Split(',');
            Name = string.Empty;
            for (int idx = Names.Length - 1; idx >= 0; idx--)
            {
                Name += Names[idx];
                if (idx != 0)
                {
                    Name += ".";
                }
            }

            return Name;
        }

        /// <summary>
        /// Writes each filter metacharacter as a backslash and its two-digit hex code, so a value
        /// can only be matched literally. Null or empty input is returned unchanged.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            StringBuilder sb = new StringBuilder();

            foreach (char c in value)
            {
                switch (c)
                {
                    case '\\':
                        sb.Append(@"\5c");
                        break;
                    case '*':
                        sb.Append(@"\2a");
                        break;
                    case '(':
                        sb.Append(@"\28");
                        break;
                    case ')':
                        sb.Append(@"\29");
                        break;
                    // A NUL character becomes \00 so that it cannot cut the filter string short.
                    case '\0':
                        sb.Append(@"\00");
                        break;
                    default:
                        sb.Append(c);
                        break;
                }
            }

            return sb.ToString();
        }
    }

}
