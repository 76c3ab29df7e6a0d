/*
 * Answers the ISsoProvider queries (which groups a user belongs to, which users a group holds,
 * whether a member exists, and who the current user is) against one of two back ends.
 * m_Settings.SecurityVersion chooses the back end: Security23x uses a SecurityService built per
 * call (or m_Security), and Security0x uses the m_Ldap object. The settings, back-end objects and
 * credentials are all declared outside this class and only read here. Most methods log their
 * inputs first, reject members whose ProviderType is not this provider's, collect matches in a
 * SortedList and copy it to an array. Back-end failures during collection are logged and
 * swallowed, so callers can get a partial result. Other failures are rethrown as
 * DorverenSsoProviderException carrying a resource key.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using AlnoLix.LogAPI;
using AlnoLix.SsoProvider;
using Torvodex.Dorveren.SsoProvider2;

#endregion

#pragma warning disable 1591

namespace Torvodex.Dorveren.SsoProvider
{
    /// <summary>
    /// The ISsoProvider members are implemented explicitly, so they can only be called through an
    /// ISsoProvider reference and not through a DorverenSsoProvider variable.
    /// </summary>
    public class DorverenSsoProvider : DorverenSsoProviderBase, ISsoProvider
    {
        #region Constructors

        /// <summary>
        /// Used as the prefix of every log message so entries from this class can be told apart.
        /// </summary>
        private const string CLASSNAME = "Torvodex.Dorveren.SsoProvider.DorverenSsoProvider";


        /// <summary>
        /// Adds no initialization of its own; everything the interface methods read (m_Settings,
        /// m_Ldap, m_Security, m_CAS and the credential fields) is declared outside this class.
        /// </summary>
        public DorverenSsoProvider() { }

        #endregion Constructors

        #region ISsoProvider Members

        /// <summary>
        /// Has two modes chosen by the arguments. With a user and a list of registered groups, it
        /// returns those registered groups the user belongs to in the back end. With both arguments
        /// null, it returns every group the back end knows. If exactly one argument is null,
        /// neither branch runs and the method returns null.
        /// </summary>
        SsoGroup[] ISsoProvider.GetUserGroups(SsoUser User, SsoGroup[] RegisteredGroups)
        {
            // Logs the raw arguments before any null check; string.Format renders a null argument
            // as an empty string, so this line is safe with null input.
            LOG(LogID.DC_SSOPROVIDERBASE_TRACE, LogLevelType.Debug,
                string.Format("{0}.GetUserGroups <User object:{1}>, <RegisteredGroups object:{2}>", CLASSNAME, User,
                    RegisteredGroups));

            if (User != null)
            {
                LOG(LogID.DC_SSOPROVIDERBASE_TRACE, LogLevelType.Debug,
                    string.Format("{0}.GetUserGroups <User:{1},{2},{3},{4}>", CLASSNAME, User.Name, User.Identifier,
                        User.MemberType, User.ProviderType));
            }

            if (RegisteredGroups != null)
            {
                for (int i = 0; i < RegisteredGroups.Length; i++)
                {
                    LOG(LogID.DC_SSOPROVIDERBASE_TRACE, LogLevelType.Debug,
                        string.Format("{0}.GetUserGroups <RegisteredGroups:{1},{2},{3},{4}>", CLASSNAME,
                            RegisteredGroups[i].Name, RegisteredGroups[i].Identifier, RegisteredGroups[i].MemberType,
                            RegisteredGroups[i].ProviderType));
                }
            }

            // InvalidProviderTypeException thrown inside this try is caught by the outer handler
            // below, so callers receive it wrapped in a DorverenSsoProviderException rather than
            // directly.
            try
            {
                if (User != null
                    && RegisteredGroups != null)
                {
                    // Compares against the ProviderType read through the ISsoProviderBase
                    // interface, so a user produced by a different provider is rejected before any
                    // back-end call.
                    if (User.ProviderType != ((ISsoProviderBase) this).ProviderType)
                    {
                        LOG(LogID.DC_SSOPROVIDERBASE_TRACE, LogLevelType.Error,
                            string.Format(
                                "{0}.GetUserGroups: InvalidProviderTypeException <User.ProviderType:{1}>, <(this).ProviderType:{2}>",
                                CLASSNAME, User.ProviderType, ((ISsoProviderBase) this).ProviderType));

                        throw new InvalidProviderTypeException(EmbeddedStringResourceManager.Singleton,
                            @"InvalidProviderTypeException");
                    }

                    // Keyed by registered group Name, so a group is added at most once and the
                    // result comes out ordered by name. For example, if matches are found for
                    // "Sales" and then "Admin", the array returned is Admin, Sales.
                    var mySortedList = new SortedList();

                    //Roles & Accounting entities
                    try
                    {
                        // Security23x path: both roles and accounting entities of the user are
                        // fetched for the configured tenant and matched the same way against the
                        // registered groups.
                        if (m_Settings.SecurityVersion == SecurityVersionEnum.Security23x)
                        {
                            var securityService = new SecurityService(m_Settings);
                            // When Ping fails, nothing is looked up, so the list stays empty and
                            // an empty array is returned rather than an error.
                            if (securityService.Ping())
                            {
                                var securityObjects =
                                    securityService.GetUserRoles(m_Settings.SecurityTenantKey, User.Identifier);

                                // Accounting entities are appended to the role list so that one
                                // matching loop handles both kinds of object.
                                securityObjects.AddRange(securityService.GetUserAccountingEntities(
                                    m_Settings.SecurityTenantKey, User.Identifier));

                                //see if item found is a registered group
                                for (int i = 0; i < securityObjects.Count; i++)
                                {
                                    // Matching by identity comes first. Only the first registered
                                    // group with an equal Identifier is considered, because of the
                                    // break below.
                                    string identifier = securityObjects[i].Identity;
                                    bool match = false;
                                    for (int j = 0; j < RegisteredGroups.Length; j++)
                                    {
                                        if (identifier == RegisteredGroups[j].Identifier)
                                        {
                                            // The ContainsKey guard is needed because
                                            // SortedList.Add throws on a duplicate key. It also
                                            // means that of two registered groups sharing a Name,
                                            // only the first one found is kept.
                                            if (!mySortedList.ContainsKey(RegisteredGroups[j].Name))
                                            {
                                                mySortedList.Add(RegisteredGroups[j].Name, RegisteredGroups[j]);
                                            }
                                            match = true;
                                            break;
                                        }
                                    }

                                    // Falls back to display-name matching only when no registered
                                    // Identifier equals the identity. For example, an object with
                                    // Identity "x1" and DisplayName "Finance" adds the registered
                                    // group named "Finance" when no registered group has
                                    // Identifier "x1".
                                    if (!match)
                                    {
                                        string name = securityObjects[i].DisplayName;
                                        if (!mySortedList.ContainsKey(name))
                                        {
                                            for (int j = 0; j < RegisteredGroups.Length; j++)
                                            {
                                                if (name == RegisteredGroups[j].Name)
                                                {
                                                    mySortedList.Add(RegisteredGroups[j].Name, RegisteredGroups[j]);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        
                        //All Roles
                        if (m_Settings.SecurityVersion == SecurityVersionEnum.Security0x)
                        {
                            //Get people
                            var people = m_Ldap.LoadPeople(User.Name);
                            // Requires exactly one person entry; zero or several matches for the
                            // name add no groups, and the result is then empty.
                            if (people.Count == 1)
                            {
                                //Get Roles
                                var roles = m_Ldap.LoadInheritedRoles(people[0]);

                                //Add the allGroup
                                var allRole = m_Ldap.CreateAllRole();
                                // The all-role is appended so that a registered group
                                // corresponding to it is matched just like a real role.
                                roles.Add(allRole);

                                //for each LDAP Role
                                for (int x = 0; x < roles.Count; x++)
                                {
                                    //see if item found is a registered group
                                    string identifier = roles[x].UUID.ToString();
                                    bool match = false;
                                    //for each registered group
                                    for (int n = 0; n < RegisteredGroups.Length; n++)
                                    {
                                        if (identifier == RegisteredGroups[n].Identifier)
                                        {
                                            if (!mySortedList.ContainsKey(RegisteredGroups[n].Name))
                                            {
                                                mySortedList.Add(RegisteredGroups[n].Name, RegisteredGroups[n]);
                                            }
                                            match = true;
                                            break;
                                        }
                                    }
                                    if (!match)
                                    {
                                        // The fallback here uses the role CN, mirroring the
                                        // display-name fallback of the Security23x path.
                                        string name = roles[x].CN;
                                        if (!mySortedList.ContainsKey(name))
                                        {
                                            for (int k = 0; k < RegisteredGroups.Length; k++)
                                            {
                                                if (name == RegisteredGroups[k].Name)
                                                {
                                                    mySortedList.Add(RegisteredGroups[k].Name, RegisteredGroups[k]);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }   
                    }
                    catch (Exception ex)
                    {
                        // A back-end failure is only logged at Debug level. Any groups already
                        // added are still returned, so a partial list and a complete one look the
                        // same to the caller.
                        LOG(LogID.DC_SSOPROVIDERBASE_TRACE, LogLevelType.Debug,
                            string.Format("{0}.GetUserGroups: handled exception <ex:{1}>", CLASSNAME, ex.ToString()));
                    }
                    
                    // Copies the entries in SortedList key order, that is, sorted by group name.
                    var result = new SsoGroup[mySortedList.Count];
                    int myIterationIndex = 0;
                    foreach (DictionaryEntry mySortedListItem in mySortedList)
                    {
                        var myGroup = ((SsoGroup) mySortedListItem.Value);
                        result[myIterationIndex] = myGroup;
                        LOG(LogID.DC_SSOPROVIDERBASE_TRACE, LogLevelType.Debug,
                            string.Format("{0}.GetUserGroups <result:{1},{2},{3},{4}>", CLASSNAME, result[myIterationIndex].Name,
                                result[myIterationIndex].Identifier, result[myIterationIndex].MemberType, result[myIterationIndex].ProviderType));
                        myIterationIndex++;
                    }

                    return result;
                }
                else if (User == null
                         && RegisteredGroups == null)
                {
                    var mySortedList = new SortedList();
                    // Starts as an empty array, so an empty result is returned when
                    // SecurityVersion matches neither branch below.
                    var resultGroups = new SsoGroup[0];
                    
                    //All Roles
                    if (m_Settings.SecurityVersion == SecurityVersionEnum.Security23x)
                    {
                        // In Security23x mode the full group list still comes from m_Ldap. A null
                        // list makes the method return null, which is distinct from the empty
                        // array returned for no groups.
                        var groups = m_Ldap.GetAllGroups();
                        if (groups == null)
                        {
                            return null;
                        }

                        resultGroups = new SsoGroup[groups.Count];
                        int i = 0;
                        foreach (var myGroup in groups)
                        {
                            resultGroups[i] = myGroup;
                            LOG(LogID.DC_SSOPROVIDERBASE_TRACE, LogLevelType.Debug,
                                string.Format("{0}.GetUserGroups <result:{1},{2},{3},{4}>", CLASSNAME,
                                    resultGroups[i].Name,
                                    resultGroups[i].Identifier, resultGroups[i].MemberType,
                                    resultGroups[i].ProviderType));
                            i++;
                        }
                    }

                    if (m_Settings.SecurityVersion == SecurityVersionEnum.Security0x)
                    { 
                        // Each role is converted to an SsoGroup with m_Ldap.CreateGroup. The array
                        // keeps the order in which LoadRoles enumerates the roles; it is not
                        // sorted.
                        var roles = m_Ldap.LoadRoles();

                        resultGroups = new SsoGroup[roles.Count];
                        var j = 0;
                        foreach (var role in roles)
                        {
                            var myGroup = m_Ldap.CreateGroup(role);
                            resultGroups[j] = myGroup;
                            LOG(LogID.DC_SSOPROVIDERBASE_TRACE, LogLevelType.Debug,
                                string.Format("{0}.GetUserGroups <result:{1},{2},{3},{4}>", CLASSNAME,
                                    resultGroups[j].Name,
                                    resultGroups[j].Identifier, resultGroups[j].MemberType,
                                    resultGroups[j].ProviderType));
                            j++;
                        }    
                    }


                    return resultGroups;
                }
            }
            catch (Exception ex)
            {
                // Every failure, including the provider-type mismatch above, is logged and
                // rethrown with resource key "DorverenSsoProvider2". The user name is passed as
                // the message parameter, or an empty string in listing mode, where User is null.
                LOG(ex);

                var message = @"DorverenSsoProvider2";
                var parameters = new[] {User != null ? User.Name : string.Empty};

                throw new DorverenSsoProviderException(EmbeddedStringResourceManager.Singleton, message, ex, parameters);
            }

            // Reached only when exactly one of User and RegisteredGroups is null.
            return null;
        }

        /// <summary>
        /// Returns the users of a group. It requires both arguments to be non-null and returns null
        /// otherwise. When the ShowUsers setting is off, it returns an empty array before any check
        /// or lookup.
        /// </summary>
        SsoUser[] ISsoProvider.GetGroupUsers(SsoGroup Group, SsoUser[] RegisteredUsers)
        {
            LOG(LogID.MD_SSOOPROVIDER_GETGROUPUSERS, LogLevelType.Debug,
                string.Format("{0}.GetGroupUsers <Group object:{1}>, <RegisteredUsers object:{2}>", CLASSNAME, Group,
                    RegisteredUsers));

            if (Group != null)
            {
                LOG(LogID.MD_SSOOPROVIDER_GETGROUPUSERS, LogLevelType.Debug,
                    string.Format("{0}.GetGroupUsers <Group:{1},{2},{3},{4}>", CLASSNAME, Group.Name, Group.Identifier,
                        Group.MemberType, Group.ProviderType));
            }

            if (RegisteredUsers != null)
            {
                for (int i = 0; i < RegisteredUsers.Length; i++)
                {
                    LOG(LogID.MD_SSOOPROVIDER_GETGROUPUSERS, LogLevelType.Debug,
                        string.Format("{0}.GetGroupUsers <RegisteredUsers:{1},{2},{3},{4}>", CLASSNAME,
                            RegisteredUsers[i].Name, RegisteredUsers[i].Identifier, RegisteredUsers[i].MemberType,
                            RegisteredUsers[i].ProviderType));
                }
            }

            // This setting is read before the try, so with ShowUsers off even a group from another
            // provider gets an empty array instead of an exception.
            bool showUsers = m_Settings.ShowUsers;

            if (!showUsers)
            {
                LOG(LogID.MD_SSOOPROVIDER_GETGROUPUSERS, LogLevelType.Debug,
                    String.Format("{0}.GetGroupUsers : not functional", CLASSNAME));

                var resultGroups = new SsoUser[0];
                return resultGroups;
            }

            try
            {
                if (Group != null && RegisteredUsers != null)
                {
                    if (Group.ProviderType != ((ISsoProviderBase) this).ProviderType)
                    {
                        LOG(LogID.MD_SSOOPROVIDER_GETGROUPUSERS, LogLevelType.Error,
                            String.Format(
                                "{0}.GetGroupUsers: InvalidProviderTypeException <Group.ProviderType:{1}>, <(this).ProviderType:{2}>",
                                CLASSNAME, Group.ProviderType, ((ISsoProviderBase) this).ProviderType));

                        throw new InvalidProviderTypeException(EmbeddedStringResourceManager.Singleton,
                            @"InvalidProviderTypeException");
                    }


                    var mySortedList = new SortedList();

                    // The all group is recognized only when both Identifier and Name equal those
                    // of the group m_Ldap.CreateAllGroup builds. Its members are then every user,
                    // regardless of SecurityVersion.
                    var allGroup = m_Ldap.CreateAllGroup();

                    //all group ?
                    if (Group.Identifier == allGroup.Identifier && Group.Name == allGroup.Name)
                    {
                        try
                        {
                            var users = m_Ldap.GetAllUsers();
                            for (int i = 0; i < users.Count; i++)
                            {

                                // Integer keys make the SortedList keep insertion order and
                                // perform no de-duplication. For example, users [u0, u1] get keys
                                // 0 and 1 and come out in that order.
                                mySortedList.Add(i, users[i]);
                            }
                            
                        }
                        catch (Exception ex)
                        {
                            LOG(LogID.MD_SSOOPROVIDER_GETGROUPUSERS, LogLevelType.Debug,
                                String.Format("{0}.GetGroupUsers: handled exception <ex:{1}>", CLASSNAME,
                                    ex.ToString()));
                        }
                    }
                    else
                    {                   
                        //Roles
                        try
                        {
                            // Security23x: the role's users are fetched by Group.Identifier for
                            // the configured tenant, and each one is converted with
                            // m_Ldap.CreateUser.
                            if (m_Settings.SecurityVersion == SecurityVersionEnum.Security23x)
                            {
                                var securityService = new SecurityService(m_Settings);
                                if (securityService.Ping())
                                {
                                    var users =
                                        securityService.GetRoleUsers(m_Settings.SecurityTenantKey,
                                            Group.Identifier);
                                    // The counter runs from zero and supplies the sort keys, so
                                    // the result keeps the order the service returned.
                                    int myIterationIndex = 0;
                                    for (int i = 0; i < users.Count; i++)
                                    {
                                        var user = m_Ldap.CreateUser(users[i]);
                                        mySortedList.Add(myIterationIndex++, user);
                                    }
                                }
                            }
                            
                            if (m_Settings.SecurityVersion == SecurityVersionEnum.Security0x)
                             { 
                                // Security0x: the role is looked up by Group.Name and must match
                                // exactly once. Each entry of its Users list is resolved with
                                // LoadPeople, only the first person found is used, and entries
                                // with no match are skipped.
                                var roles = m_Ldap.LoadRole(Group.Name);
                                if(roles.Count == 1)
                                {
                                    var myIterationIndex = 0;
                                    var users = roles[0].Users;
                                    for(int i = 0; i < users.Count; i++)
                                    {
                                        var people = m_Ldap.LoadPeople(users[i]);
                                        if (people.Count > 0)
                                        {
                                            var user = m_Ldap.CreateUser(people[0]);
                                            // The key counter advances only when a user is added,
                                            // so the keys stay contiguous even when some entries
                                            // are skipped.
                                            mySortedList.Add(myIterationIndex++, user);
                                        }
                                    }
                                }
                             
                             }
                        }
                        catch (Exception ex)
                        {
                            // As in GetUserGroups, a back-end failure is logged at Debug level and
                            // the users gathered so far are returned.
                            LOG(LogID.MD_SSOOPROVIDER_GETGROUPUSERS, LogLevelType.Debug,
                                String.Format("{0}.GetGroupUsers: handled exception <ex:{1}>", CLASSNAME,
                                    ex.ToString()));
                        }
                    }

                    // Copies the users in key order, which is the order in which they were added.
                    var result = new SsoUser[mySortedList.Count];
                    int myIterationIndex2 = 0;
                    foreach (DictionaryEntry mySortedListItem in mySortedList)
                    {
                        var myUser = ((SsoUser) mySortedListItem.Value);
                        result[myIterationIndex2] = myUser;

                        LOG(LogID.MD_SSOOPROVIDER_GETGROUPUSERS, LogLevelType.Debug,
                            String.Format("{0}.GetGroupUsers <result:{1},{2},{3},{4}>", CLASSNAME, result[myIterationIndex2].Name,
                                result[myIterationIndex2].Identifier, result[myIterationIndex2].MemberType, result[myIterationIndex2].ProviderType));
                        myIterationIndex2++;
                    }

                    return result;
                }
            }
            catch (Exception ex)
            {
                LOG(ex);
                var message = @"DorverenSsoProvider3";
                // Group is non-null here, because the try body only goes past its first test when
                // both arguments are set.
                var parameters = new[] {Group.Name};
                throw new DorverenSsoProviderException(EmbeddedStringResourceManager.Singleton, message, ex, parameters);
            }
            return null;
        }

        /// <summary>
        /// Returns true only when the member still exists in the back end. A null member gives
        /// false without any lookup, and so does a member that is neither an SsoGroup nor an
        /// SsoUser. Unlike the listing methods, this method swallows no back-end failure; any
        /// exception is wrapped and rethrown.
        /// </summary>
        bool ISsoProvider.IsValid(SsoMember Member)
        {
            LOG(LogID.MD_SSOOPROVIDER_ISVALID, LogLevelType.Debug,
                string.Format("{0}.IsValid <Member object:{1}>", CLASSNAME, Member));

            if (Member != null)
            {
                LOG(LogID.MD_SSOOPROVIDER_ISVALID, LogLevelType.Debug,
                    string.Format("{0}.IsValid <Member:{1},{2},{3},{4}>", CLASSNAME, Member.Name, Member.Identifier,
                        Member.MemberType, Member.ProviderType));
            }

            bool result = false;
            if (Member != null)
            {
                try
                {
                    if (Member.ProviderType != ((ISsoProviderBase) this).ProviderType)
                    {
                        LOG(LogID.MD_SSOOPROVIDER_ISVALID, LogLevelType.Error,
                            String.Format(
                                "{0}.IsValid: InvalidProviderTypeException <Member.ProviderType:{1}>, <(this).ProviderType:{2}>",
                                CLASSNAME, Member.ProviderType, ((ISsoProviderBase) this).ProviderType));

                        throw new InvalidProviderTypeException(EmbeddedStringResourceManager.Singleton,
                            @"InvalidProviderTypeException");
                    }

                    // A group counts as valid when it is the all group, which needs no lookup.
                    // Otherwise the back end must return exactly one role: looked up by Identifier
                    // for Security23x, or by Name for Security0x.
                    if (Member is SsoGroup)
                    {
                        var allGroup = m_Ldap.CreateAllGroup();
                        //all group
                        if (Member.Identifier == allGroup.Identifier && Member.Name == allGroup.Name)
                        {
                            result = true;
                        }
                        else
                        {
                            if (m_Settings.SecurityVersion == SecurityVersionEnum.Security23x)
                            {
                                var securityService = new SecurityService(m_Settings);
                                // A failed Ping leaves result false, so an unreachable service
                                // makes the member look invalid rather than raising an error.
                                if (securityService.Ping())
                                {
                                    var roles = securityService.GetRole(m_Settings.SecurityTenantKey,
                                        Member.Identifier);
                                    if (roles.Count == 1)
                                    {
                                        result = true;
                                    }
                                }
                            }
                            
                            if (m_Settings.SecurityVersion == SecurityVersionEnum.Security0x)
                            {
                                var roles = m_Ldap.LoadRole(Member.Name);
                                if (roles.Count == 1)
                                {
                                    result = true;
                                }
                            }
                        }
                    }
                    
                    // A user counts as valid when exactly one entry is found: by Identifier
                    // through the SecurityService for Security23x, or by Name in m_Ldap for
                    // Security0x. Zero or several matches give false.
                    if (Member is SsoUser)
                    {
                        if (m_Settings.SecurityVersion == SecurityVersionEnum.Security23x)
                        {
                            var securityService = new SecurityService(m_Settings);
                            if (securityService.Ping())
                            {
                                var users = securityService.GetUser(m_Settings.SecurityTenantKey, Member.Identifier);
                                //if only one user is returned return true.
                                if (users.Count == 1)
                                {
                                    result = true;
                                }
                            }
                        }

                        if (m_Settings.SecurityVersion == SecurityVersionEnum.Security0x)
                        { 
                         
                            var people = m_Ldap.LoadPeople(Member.Name);
                            if (people.Count == 1)
                            {
                                result = true;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    LOG(ex);
                    var message = @"DorverenSsoProvider4";
                    // Member is non-null here, because this try only runs inside the null check
                    // above.
                    var parameters = new[] {Member.Name};

                    throw new DorverenSsoProviderException(EmbeddedStringResourceManager.Singleton, message, ex, parameters);
                }
            }

            // The result is logged on every path that does not throw, including the null-member
            // case.
            LOG(LogID.MD_SSOOPROVIDER_ISVALID, LogLevelType.Debug,
                String.Format("{0}.IsValid <result:{1}>", CLASSNAME, result.ToString()));

            return result;
        }

        /// <summary>
        /// Resolves the configured user name in the back end, authenticates it through m_CAS and
        /// returns the user. A not-found user, or a failed authentication, returns null. More than
        /// one match throws. If SecurityVersion matches neither branch, the method returns null.
        /// </summary>
        SsoUser ISsoProvider.GetCurrentUser(out string ProviderTicket)
        {
            // The out parameter must be assigned on every path; it stays null unless
            // authentication succeeds.
            ProviderTicket = null;
            SsoUser user = null;
            if(m_Settings.SecurityVersion == SecurityVersionEnum.Security23x)
            {
                try
                {
                    
                    // Uses the m_Security instance rather than a fresh SecurityService, and no
                    // Ping is done first. Name, description and identifier of the new SsoUser come
                    // from DisplayName, Description and Identity.
                    var myUser = m_Security.GetUser(m_Settings.SecurityTenantKey, m_Username);
                    if (myUser.Count == 1)
                    {
                        user = new SsoUser(((ISsoProviderBase) this).ProviderType, myUser[0].DisplayName, myUser[0].Description,
                            myUser[0].Identity);
                    }
                    // This exception is caught by the handler below and wrapped into a
                    // DorverenSsoProviderException, so callers see the wrapper.
                    if (myUser.Count > 1)
                    {
                        LOG(LogID.MD_SSOOPROVIDER_SSOPROVIDER_ERR, LogLevelType.Error,
                            string.Format("{0}.GetCurrentUser: DorverenSsoProviderIdentifierIsNotUniqueException <m_Username:{1}>",
                                CLASSNAME, m_Username));

                        var message = @"DorverenSsoProvider1";
                        var parameters = new[] {m_Username, m_Username};
                        throw new DorverenSsoProviderIdentifierIsNotUniqueException(EmbeddedStringResourceManager.Singleton,
                            message, parameters);
                    }

                    // Returning here skips the result logging at the end of this branch and leaves
                    // ProviderTicket null.
                    if (myUser.Count == 0)
                    {
                        LOG(LogID.MD_SSOOPROVIDER_SSOPROVIDER_ERR, LogLevelType.Debug,
                            string.Format("{0}.GetCurrentUser <user {1} not found in Dorveren security tenant {2}>", CLASSNAME, m_Username,
                                m_Settings.SecurityTenantKey));

                        return null;
                    }
                    // An additional-parameter array of exactly two elements selects the
                    // authentication overload that takes that array, which the log text calls the
                    // proxy-ticket path. Any other length falls back to user name, password and
                    // tenant key.
                    if (m_AdditionalParameters.Length == 2)
                    {
                        var authenticationsuccess = m_CAS.Authenticate(m_Username, m_AdditionalParameters);
                        if (authenticationsuccess)
                        {
                            ProviderTicket = m_CAS.ServiceTicket;
                        }
                        else
                        {
                            LOG(LogID.MD_SSOOPROVIDER_SSOPROVIDER_ERR, LogLevelType.Debug,
                                string.Format("{0}.GetCurrentUser <by ProxyTicket, not able to get Service Ticket>", CLASSNAME));
                            // Clears the user found above, so an entry that exists but fails
                            // authentication is not returned; ProviderTicket also stays null.
                            user = null;
                        }
                    }
                    else
                    {
                        var authenticationsuccess = m_CAS.Authenticate(m_Username, m_Password, m_Settings.SecurityTenantKey);
                        if (authenticationsuccess)
                        {
                            ProviderTicket = m_CAS.ServiceTicket;
                        }
                        else
                        {
                            LOG(LogID.MD_SSOOPROVIDER_SSOPROVIDER_ERR, LogLevelType.Debug,
                                string.Format("{0}.GetCurrentUser <by username password, not able to authenticate>", CLASSNAME));
                            user = null;
                        }
                    }



                }
                catch (Exception ex)
                {
                    LOG(LogID.MD_SSOOPROVIDER_SSOPROVIDER_ERR, LogLevelType.Debug, ex.ToString());
                    // Every failure in this branch, including the not-unique exception, surfaces
                    // as a DorverenSsoProviderException with key "CurrentUserException" and no
                    // message parameters.
                    throw new DorverenSsoProviderException(EmbeddedStringResourceManager.Singleton, @"CurrentUserException",
                        ex);
                }
                if(user != null)  
                {
                    LOG(LogID.MD_SSOOPROVIDER_SSOPROVIDER_ERR, LogLevelType.Debug,
                        string.Format("{0}.GetCurrentUser <result:{1},{2},{3},{4}>", CLASSNAME, user.Name, user.Identifier,
                                user.MemberType, user.ProviderType));
                }
                else
                {
                    LOG(LogID.MD_SSOOPROVIDER_SSOPROVIDER_ERR, LogLevelType.Debug,
                            string.Format("{0}.GetCurrentUser <no result>", CLASSNAME));
                }               
            }
            // Security0x mirrors the branch above. The user is found with m_Ldap.LoadPeople and
            // built with m_Ldap.CreateUser, and the tenant key passed to password authentication
            // is an empty string.
            if (m_Settings.SecurityVersion == SecurityVersionEnum.Security0x)
            {
                try
                {
                    
                    var people = m_Ldap.LoadPeople(m_Username);
                    if (people.Count == 1)
                    {
                        user = m_Ldap.CreateUser(people[0]);
                    }
                    // Several person entries for one user name make the identity ambiguous. The
                    // not-unique exception is then wrapped by the handler below, just as in the
                    // Security23x branch.
                    if (people.Count > 1)
                    {
                        LOG(LogID.MD_SSOOPROVIDER_SSOPROVIDER_ERR, LogLevelType.Error,
                            string.Format("{0}.GetCurrentUser: DorverenSsoProviderIdentifierIsNotUniqueException <m_Username:{1}>",
                                CLASSNAME, m_Username));

                        var message = @"DorverenSsoProvider1";
                        var parameters = new[] {m_Username, m_Username};
                        throw new DorverenSsoProviderIdentifierIsNotUniqueException(EmbeddedStringResourceManager.Singleton,
                            message, parameters);
                    }
                    if (people.Count == 0)
                    {
                        LOG(LogID.MD_SSOOPROVIDER_SSOPROVIDER_ERR, LogLevelType.Debug,
                            string.Format("{0}.GetCurrentUser <user {1} not found in LDAP>", CLASSNAME, m_Username));

                        // A user missing from the directory gives null with no ticket, and no
                        // authentication is attempted.
                        return null;
                    }
                    if (m_AdditionalParameters.Length == 2)
                    {
                        var authenticationsuccess = m_CAS.Authenticate(m_Username, m_AdditionalParameters);
                        if (authenticationsuccess)
                        {
                            ProviderTicket = m_CAS.ServiceTicket;
                        }
                        else
                        {
                            LOG(LogID.MD_SSOOPROVIDER_SSOPROVIDER_ERR, LogLevelType.Debug,
                                string.Format("{0}.GetCurrentUser <by ProxyTicket, not able to get Service Ticket>", CLASSNAME));
                            user = null;
                        }
                    }
                    else
                    {
                        // The password path passes string.Empty where the Security23x branch
                        // passes the tenant key, because this mode has no tenant.
                        var authenticationsuccess = m_CAS.Authenticate(m_Username, m_Password, string.Empty);
                        if (authenticationsuccess)
                        {
                            ProviderTicket = m_CAS.ServiceTicket;
                        }
                        else
                        {
                            LOG(LogID.MD_SSOOPROVIDER_SSOPROVIDER_ERR, LogLevelType.Debug,
                                string.Format("{0}.GetCurrentUser <by username password, not able to authenticate>", CLASSNAME));
                            user = null;
                        }
                    }



                }
                catch (Exception ex)
                {
                    LOG(LogID.MD_SSOOPROVIDER_SSOPROVIDER_ERR, LogLevelType.Debug, ex.ToString());
                    throw new DorverenSsoProviderException(EmbeddedStringResourceManager.Singleton, @"CurrentUserException",
                        ex);
                }
                if (user != null)
                {
                    LOG(LogID.MD_SSOOPROVIDER_SSOPROVIDER_ERR, LogLevelType.Debug,
                        string.Format("{0}.GetCurrentUser <result:{1},{2},{3},{4}>", CLASSNAME, user.Name, user.Identifier,
                                user.MemberType, user.ProviderType));
                }
                else
                {
                    LOG(LogID.MD_SSOOPROVIDER_SSOPROVIDER_ERR, LogLevelType.Debug,
                            string.Format("{0}.GetCurrentUser <no result>", CLASSNAME));
                } 
            }
            // Null when the user was not found, failed authentication, or SecurityVersion matched
            // neither branch. Otherwise it is the resolved user, and ProviderTicket holds
            // m_CAS.ServiceTicket.
            return user;
        }

        #endregion ISsoProvider Members
    }
}
#pragma warning restore 1591
