/*
 * Looks up users and groups in an LDAP directory and matches the results against members the
 * caller has registered. Each lookup builds a filter from a member's identifier or name and runs
 * it through the base class's search helper. At most one hit is allowed: more raises a not-unique
 * exception, and none yields null or false. Membership comes from a multi-valued attribute on the
 * single hit, keeps only registered members and is returned ordered by the directory value. The
 * current user is found by decrypting a stored encrypted user name with base-class key material
 * and searching by that name.
 */
using System;
using System.Text;
using System.Collections;
using System.Data;
using System.Security.Cryptography;
using System.DirectoryServices;
using System.Security.Principal;

using AlnoLix.SsoProvider;
using AlnoLix.LogAPI;
using System.IO;

namespace AlnoLix.OaSsoProvider
{
    /// <summary>
    /// Provides a connection to a LDAP directory SsoProvider (for example Microsoft ActiveDirectory or OpenLdap).
    /// </summary>
    public class OaSsoProvider : OaSsoProviderBase, ISsoProvider
    {
        /// <summary>
        /// Prefix of every log message written by this class.
        /// </summary>
        private const string CLASSNAME = "AlnoLix.OaSsoProvider.OaSsoProvider";

        public OaSsoProvider()
            : base()
        {
        }

        /// <summary>
        /// Reverses base64 and TripleDES encoding using the key and IV held by the base class. The
        /// plaintext bytes are read as UTF-16 (Encoding.Unicode), so the input must come from
        /// UTF-16 text encrypted with the same key, IV and the provider's default mode and padding.
        /// </summary>
        private string DecryptUserName(string encryptedUserName)
        {
            try
            {
                byte[] inputByteArray = Convert.FromBase64String(encryptedUserName);
                MemoryStream ms = new MemoryStream();

                TripleDESCryptoServiceProvider tdesc = new TripleDESCryptoServiceProvider();

                ICryptoTransform transform = tdesc.CreateDecryptor(m_bytSecretKey, m_bytIV);

                CryptoStream cs = new CryptoStream(ms, transform, CryptoStreamMode.Write);
                cs.Write(inputByteArray, 0, inputByteArray.Length);
                // Processes the last block and removes padding; without it ms would lack the final
                // bytes. A corrupt input or a wrong key can surface here as a
                // CryptographicException.
                cs.FlushFinalBlock();

                byte[] byrResult = ms.ToArray();

                cs.Close();
                ms.Close();

                return Encoding.Unicode.GetString(byrResult);
            }
            catch (Exception ex)
            {
                LOG(LogID.General, LogLevelType.Debug, "DecryptUserName caught:" + ex.ToString());
                // Passes the logged exception on; GetCurrentUser replaces it with its own
                // decryption exception.
                throw (ex);
            }
        }

        #region ISsoProvider Members

        /// <summary>
        /// Returns the registered groups the directory lists the user as a member of. The result is
        /// null when User or RegisteredGroups is null or the identifier finds no entry, otherwise
        /// an array, possibly empty, ordered by membership value.
        /// </summary>
        SsoGroup[] ISsoProvider.GetUserGroups(SsoUser User, SsoGroup[] RegisteredGroups)
        {
            LOG(LogID.GetUserGroups, LogLevelType.Debug, String.Format("{0}.GetUserGroups <User object:{1}>, <RegisteredGroups object:{2}>", CLASSNAME, User, RegisteredGroups));
            if (User != null) LOG(LogID.GetUserGroups, LogLevelType.Debug, String.Format("{0}.GetUserGroups <User:{1},{2},{3},{4}>", CLASSNAME, User.Name, User.Identifier, User.MemberType, User.ProviderType));
            if (RegisteredGroups != null)
            {
                for (int i = 0; i < RegisteredGroups.Length; i++)
                {
                    LOG(LogID.GetUserGroups, LogLevelType.Debug, String.Format("{0}.GetUserGroups <RegisteredGroups:{1},{2},{3},{4}>", CLASSNAME, RegisteredGroups[i].Name, RegisteredGroups[i].Identifier, RegisteredGroups[i].MemberType, RegisteredGroups[i].ProviderType));
                }
            }
            try
            {
                if (User != null && RegisteredGroups != null)
                {
                    // A member from another provider type is rejected; the outer catch wraps this
                    // exception in an OaSsoProviderException.
                    if (User.ProviderType != ((ISsoProviderBase)this).ProviderType)
                    {
                        LOG(LogID.GetUserGroups, LogLevelType.CriticalError, String.Format("{0}.GetUserGroups: InvalidProviderTypeException <User.ProviderType:{1}>, <(this).ProviderType:{2}>", CLASSNAME, User.ProviderType, ((ISsoProviderBase)this).ProviderType));
                        throw new InvalidProviderTypeException(EmbeddedStringResourceManager.Singleton, "InvalidProviderTypeException", null);
                    }

                    string strIdFilter = GetUserIdFilter(User.Identifier);
                    using (SearchResultCollection sresultcol = GetSearchResultCollection(strIdFilter, this.m_UserAttributeList))
                    {
                    // Identifiers must be unique in the directory, so two or more hits abort the
                    // call instead of picking one.
                    if (sresultcol.Count > 1)
                    {
                        LOG(LogID.GetUserGroups, LogLevelType.Error, String.Format("{0}.GetUserGroups: OaSsoProviderIdentifierIsNotUniqueException <User.Name:{1}>, <User.Identifier:{2}>", CLASSNAME, User.Name, User.Identifier));
                        string strErrorId = "LdapSsoProvider1";
                        string[] astrParms = new string[] { User.Identifier, User.Name };
                        throw new OaSsoProviderIdentifierIsNotUniqueException(EmbeddedStringResourceManager.Singleton, strErrorId, astrParms);
                    }
                    else if (sresultcol.Count == 0)
                    {
                        return null;
                    }
                    // Keyed by the directory's membership value, so the output follows that
                    // string's sort order rather than the order of RegisteredGroups.
                    SortedList sortedResults = new SortedList();
                    try
                    {
                        // Each value of the configured member-of attribute names one group the
                        // user belongs to.
                        foreach (object memberGroup in sresultcol[0].Properties[this.m_memberOfAttribute])
                        {
                            string memberGroupStr = (string)memberGroup;
                            foreach (SsoGroup group in RegisteredGroups)
                            {
                                // A group matches when its identifier equals the value, or when
                                // GetFQN on a filter built from that identifier returns the same
                                // value. The fallback costs a directory search per group, so one
                                // call can issue up to values × groups searches; break keeps only
                                // the first match.
                                if (group.Identifier == memberGroupStr || GetFQN(GetGroupIdFilter(group.Identifier), this.m_GroupAttributeList) == memberGroupStr)
                                {
                                    // A repeated membership value makes Add throw an
                                    // ArgumentException; the catch below logs it and the groups
                                    // added before it are still returned.
                                    sortedResults.Add(memberGroupStr, group);
                                    break;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Failures inside the matching loop are only logged at Debug level, and
                        // the method goes on to return what was collected.
                        LOG(LogID.GetUserGroups, LogLevelType.Debug, String.Format("{0}.GetUserGroups: handled exception <ex:{1}>", CLASSNAME, ex.ToString()));
                    }

                    // Copies the sorted values into an array in key order; e.g. keys CN=B then
                    // CN=A added give [group for CN=A, group for CN=B].
                    SsoGroup[] result = new SsoGroup[sortedResults.Count];
                    int i = 0;
                    foreach (System.Collections.DictionaryEntry d in sortedResults)
                    {
                        SsoGroup group = (SsoGroup)d.Value;
                        result[i] = group;
                        LOG(LogID.GetUserGroups, LogLevelType.Debug, String.Format("{0}.GetUserGroups <result:{1},{2},{3},{4}>", CLASSNAME, result[i].Name, result[i].Identifier, result[i].MemberType, result[i].ProviderType));
                        i = i + 1;
                    }
                    return result;
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure above, including the provider-type and not-unique exceptions,
                // leaves as an OaSsoProviderException with id LdapSsoProvider2 and User.Name as
                // parameter.
                LOG(ex);
                string strErrorId = "LdapSsoProvider2";
                string[] astrParms = new string[] { User.Name };
                throw new OaSsoProviderException(EmbeddedStringResourceManager.Singleton, strErrorId, ex, astrParms);
            }
            // Reached only when User or RegisteredGroups is null.
            return null;
        }

        /// <summary>
        /// Works like GetUserGroups in the other direction: reads the group's members attribute and
        /// keeps registered users whose identifier equals a value. There is no GetFQN fallback
        /// here. The result is null for null inputs or an unknown group.
        /// </summary>
        SsoUser[] ISsoProvider.GetGroupUsers(SsoGroup Group, SsoUser[] RegisteredUsers)
        {
            LOG(LogID.GetGroupUsers, LogLevelType.Debug, String.Format("{0}.GetGroupUsers <Group object:{1}>, <RegisteredUsers object:{2}>", CLASSNAME, Group, RegisteredUsers));
            if (Group != null) LOG(LogID.GetGroupUsers, LogLevelType.Debug, String.Format("{0}.GetGroupUsers <Group:{1},{2},{3},{4}>", CLASSNAME, Group.Name, Group.Identifier, Group.MemberType, Group.ProviderType));
            if (RegisteredUsers != null)
            {
                for (int i = 0; i < RegisteredUsers.Length; i++)
                {
                    LOG(LogID.GetGroupUsers, LogLevelType.Debug, String.Format("{0}.GetGroupUsers <RegisteredUsers:{1},{2},{3},{4}>", CLASSNAME, RegisteredUsers[i].Name, RegisteredUsers[i].Identifier, RegisteredUsers[i].MemberType, RegisteredUsers[i].ProviderType));
                }
            }
            // With m_ShowUsers off the directory is never queried and an empty array, not null,
            // comes back, even for null arguments.
            if (this.m_ShowUsers == false)
            {
                LOG(LogID.GetGroupUsers, LogLevelType.Debug, String.Format("{0}.GetGroupUsers : not functional", CLASSNAME));
                return new SsoUser[0];

            }
            try
            {
                if (Group != null && RegisteredUsers != null)
                {
                    if (Group.ProviderType != ((ISsoProviderBase)this).ProviderType)
                    {
                        LOG(LogID.GetGroupUsers, LogLevelType.CriticalError, String.Format("{0}.GetGroupUsers: InvalidProviderTypeException <Group.ProviderType:{1}>, <(this).ProviderType:{2}>", CLASSNAME, Group.ProviderType, ((ISsoProviderBase)this).ProviderType));
                        throw new InvalidProviderTypeException(EmbeddedStringResourceManager.Singleton, "InvalidProviderTypeException", null);
                    }

                    string strIdFilter = GetGroupIdFilter(Group.Identifier);
                    using (SearchResultCollection sresultcol = GetSearchResultCollection(strIdFilter, this.m_GroupAttributeList))
                    {
                    if (sresultcol.Count > 1)
                    {
                        LOG(LogID.GetGroupUsers, LogLevelType.Error, String.Format("{0}.GetGroupUsers: OaSsoProviderIdentifierIsNotUniqueException <Group.Name:{1}>, <Group.Identifier:{2}>", CLASSNAME, Group.Name, Group.Identifier));
                        string strErrorId = "LdapSsoProvider1";
                        string[] astrParms = new string[] { Group.Identifier, Group.Name };
                        throw new OaSsoProviderIdentifierIsNotUniqueException(EmbeddedStringResourceManager.Singleton, strErrorId, astrParms);
                    }
                    else if (sresultcol.Count == 0)
                    {
                        return null;
                    }
                    SortedList sortedResults = new SortedList();
                    try
                    {
                        foreach (object member in sresultcol[0].Properties[this.m_membersAttribute])
                        {
                            string memberStr = (string)member;
                            foreach (SsoUser user in RegisteredUsers)
                            {
                                // Only exact string equality counts, so user identifiers must be
                                // stored in the same form as the directory's member values.
                                if (user.Identifier == memberStr)
                                {
                                    // A repeated member value makes Add throw; the catch below
                                    // logs it and earlier matches are kept.
                                    sortedResults.Add(memberStr, user);
                                    break;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LOG(LogID.GetGroupUsers, LogLevelType.Debug, String.Format("{0}.GetGroupUsers: handled exception <ex:{1}>", CLASSNAME, ex.ToString()));
                    }

                    // Array order follows the sorted member values, not RegisteredUsers.
                    SsoUser[] result = new SsoUser[sortedResults.Count];
                    int i = 0;
                    foreach (System.Collections.DictionaryEntry d in sortedResults)
                    {
                        SsoUser user = (SsoUser)d.Value;
                        result[i] = user;
                        LOG(LogID.GetGroupUsers, LogLevelType.Debug, String.Format("{0}.GetGroupUsers <result:{1},{2},{3},{4}>", CLASSNAME, result[i].Name, result[i].Identifier, result[i].MemberType, result[i].ProviderType));
                        i = i + 1;
                    }
                    return result;
                    }
                }
            }
            catch (Exception ex)
            {
                // Wraps every failure, provider-type and not-unique errors included, with id
                // LdapSsoProvider3 and Group.Name.
                LOG(ex);
                string strErrorId = "LdapSsoProvider3";
                string[] astrParms = new string[] { Group.Name };
                throw new OaSsoProviderException(EmbeddedStringResourceManager.Singleton, strErrorId, ex, astrParms);
            }
            return null;
        }

        /// <summary>
        /// True only when the identifier finds exactly one directory entry, searched as group or
        /// user according to the runtime type. A null Member returns false without any lookup.
        /// </summary>
        bool ISsoProvider.IsValid(SsoMember Member)
        {
            LOG(LogID.IsValid, LogLevelType.Debug, String.Format("{0}.IsValid <Member object:{1}>", CLASSNAME, Member));
            if (Member != null) LOG(LogID.IsValid, LogLevelType.Debug, String.Format("{0}.IsValid <Member:{1},{2},{3},{4}>", CLASSNAME, Member.Name, Member.Identifier, Member.MemberType, Member.ProviderType));
            bool result = false;
            if (Member != null)
            {
                try
                {
                    if (Member.ProviderType != ((ISsoProviderBase)this).ProviderType)
                    {
                        LOG(LogID.IsValid, LogLevelType.CriticalError, String.Format("{0}.IsValid: InvalidProviderTypeException <Member.ProviderType:{1}>, <(this).ProviderType:{2}>", CLASSNAME, Member.ProviderType, ((ISsoProviderBase)this).ProviderType));
                        throw new InvalidProviderTypeException(EmbeddedStringResourceManager.Singleton, "InvalidProviderTypeException", null);
                    }
                    // The group and user checks are separate ifs; a member of neither type leaves
                    // result false.
                    if (Member is SsoGroup)
                    {
                        string strIdFilter = GetGroupIdFilter(Member.Identifier);
                        using (SearchResultCollection sresultcol = GetSearchResultCollection(strIdFilter, this.m_GroupAttributeList))
                        {
                        // More than one hit is an error rather than true; the outer catch turns it
                        // into an OaSsoProviderException with id LdapSsoProvider4.
                        if (sresultcol.Count > 1)
                        {
                            LOG(LogID.IsValid, LogLevelType.Error, String.Format("{0}.IsValid: OaSsoProviderIdentifierIsNotUniqueException <Member.Name:{1}>, <Member.Identifier:{2}>", CLASSNAME, Member.Name, Member.Identifier));
                            string strErrorId = "LdapSsoProvider1";
                            string[] astrParms = new string[] { Member.Identifier, Member.Name };
                            throw new OaSsoProviderIdentifierIsNotUniqueException(EmbeddedStringResourceManager.Singleton, strErrorId, astrParms);
                        }
                        if (sresultcol.Count == 0)
                        {
                            result = false;
                        }
                        if (sresultcol.Count == 1)
                        {
                            result = true;
                        }
                        }
                    }
                    if (Member is SsoUser)
                    {
                        string strIdFilter = GetUserIdFilter(Member.Identifier);
                        using (SearchResultCollection sresultcol = GetSearchResultCollection(strIdFilter, this.m_UserAttributeList))
                        {
                        if (sresultcol.Count > 1)
                        {
                            LOG(LogID.IsValid, LogLevelType.Error, String.Format("{0}.IsValid: OaSsoProviderIdentifierIsNotUniqueException <Member.Name:{1}>, <Member.Identifier:{2}>", CLASSNAME, Member.Name, Member.Identifier));
                            string strErrorId = "LdapSsoProvider1";
                            string[] astrParms = new string[] { Member.Identifier, Member.Name };
                            throw new OaSsoProviderIdentifierIsNotUniqueException(EmbeddedStringResourceManager.Singleton, strErrorId, astrParms);
                        }
                        if (sresultcol.Count == 0)
                        {
                            result = false;
                        }
                        if (sresultcol.Count == 1)
                        {
                            result = true;
                        }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // All failures, including the provider-type and not-unique exceptions, reach
                    // the caller wrapped in an OaSsoProviderException with Member.Name.
                    LOG(ex);
                    string strErrorId = "LdapSsoProvider4";
                    string[] astrParms = new string[] { Member.Name };
                    throw new OaSsoProviderException(EmbeddedStringResourceManager.Singleton, strErrorId, ex, astrParms);
                }
            }
            LOG(LogID.IsValid, LogLevelType.Debug, String.Format("{0}.IsValid <result:{1}>", CLASSNAME, result.ToString()));
            return result;
        }

        /// <summary>
        /// Identifies the current user from the stored encrypted user name: it decrypts the name,
        /// searches users by it and builds an SsoUser from the single hit. ProviderTicket is always
        /// null, and the method returns null when no entry matches.
        /// </summary>
        SsoUser ISsoProvider.GetCurrentUser(out string ProviderTicket)
        {
            ProviderTicket = null;
            string strUsername;
            try
            {
                strUsername = DecryptUserName(this.m_strOaEncryptedUser);
            }
            catch (Exception)
            {
                // Any decryption failure, such as malformed base64 or bad padding, is replaced by
                // this exception without the original as inner cause.
                throw new OaSsoProviderOaUserDecryptionException(EmbeddedStringResourceManager.Singleton, "Exception_OaUserDecryption", null);
            }
            SsoUser user = null;
            try
            {
                string strFilter = GetUserNameFilter(strUsername);
                using (SearchResultCollection sresultcol = GetSearchResultCollection(strFilter, m_UserAttributeList))
                {
                if (sresultcol.Count > 1)
                {
                    LOG(LogID.GetCurrentUser, LogLevelType.CriticalError, String.Format("{0}.GetCurrentUser: OaSsoProviderIdentifierIsNotUniqueException <m_Username:{1}>", CLASSNAME, this.m_Username));
                    string strErrorId = "LdapSsoProvider1";
                    string[] astrParms = new string[] { this.m_Username, this.m_Username };
                    throw new OaSsoProviderIdentifierIsNotUniqueException(EmbeddedStringResourceManager.Singleton, strErrorId, astrParms);
                }
                else if (sresultcol.Count == 0)
                {
                    return null;
                }
                // The name is the decrypted string itself, not a directory attribute; description
                // and identifier are read from the configured attributes of the hit.
                string strName = strUsername;
                string strDescription = GetDescriptionString(sresultcol[0], this.m_userDescriptionAttribute);
                string strIdentifier = GetIDString(sresultcol[0], this.m_userIdAttribute);
                user = new SsoUser(((ISsoProviderBase)this).ProviderType, strName, strDescription, strIdentifier);
                }
            }
            catch (Exception ex)
            {
                // The not-unique exception is also caught here and re-raised wrapped under id
                // CurrentUserException.
                LOG(LogID.GetCurrentUser, LogLevelType.Error, ex.ToString());
                throw new OaSsoProviderException(EmbeddedStringResourceManager.Singleton, "CurrentUserException", ex);
            }
            if (user != null)
            {
                LOG(LogID.GetCurrentUser, LogLevelType.Debug, String.Format("{0}.GetCurrentUser <result:{1},{2},{3},{4}>", CLASSNAME, user.Name, user.Identifier, user.MemberType, user.ProviderType));
            }
            else
            {
                LOG(LogID.GetCurrentUser, LogLevelType.Debug, String.Format("{0}.GetCurrentUser <no result>", CLASSNAME));
            }
            return user;
        }
        #endregion
    }
}
