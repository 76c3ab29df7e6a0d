/*
 * Binds to an LDAP directory through System.DirectoryServices and turns its user and group entries
 * into SsoUser and SsoGroup objects. Init takes a carriage-return-delimited settings string.
 * EnableSettings parses it into attribute sets, paging limits, port and authentication flags, and
 * builds the LDAP path. A root DirectoryEntry is then bound; if the plain user name fails, the
 * bind is retried with the user's distinguished name. Search and listing methods build LDAP
 * filters from the attribute sets, run subtree searches beneath that root entry and convert each
 * result through a member builder, while m_isInitialized records whether the latest search
 * finished and the LOG overloads hand every diagnostic to the overridable WriteSsoProviderLog.
 */
namespace AlnoLix.LdapSsoProvider
{
using AlnoLix.SsoProvider;
using AlnoLix.LdapSsoProvider.Classes;
using AlnoLix.LogAPI;
    using System;
    using System.DirectoryServices;
    using System.Drawing;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// Implements the identity getters, Init, Close, AdditionalParameterDefinition and the two
    /// Search methods explicitly, while GetAllUsers, GetAllGroups and GetAllMembers are public;
    /// derived classes can override WriteSsoProviderLog and reuse the protected filter, lookup and
    /// result-reading helpers.
    /// </summary>
    public abstract class LdapSsoProviderBase : ISsoProviderBase, IMembersProvider, ILdapSearch
    {
        /// <summary>
        /// for tracing
        /// </summary>
        private const string CLASSNAME = "AlnoLix.LdapSsoProvider.LdapSsoProviderBase";

        /// <summary>
        /// Parameter seperator
        /// </summary>
        internal const char SETTINGS_DELIMITER = '\r';

        /// <summary>
        /// Standard LDAP port
        /// </summary>
        internal const string DEFAULT_PORT_NUMBER = "389";

        /// <summary>
        /// Contains the initialization settings, as they are then written to the Manage.ini file
        /// </summary>
        private static readonly string DEFAULT_ADS_SETTINGS =
                                        "(objectCategory=Person)" + SETTINGS_DELIMITER +
                                        "memberof" + SETTINGS_DELIMITER +
                                        "samaccountname" + SETTINGS_DELIMITER +
                                         "objectsid" + SETTINGS_DELIMITER +
                                         "description" + SETTINGS_DELIMITER +
                                        "(objectCategory=Group)" + SETTINGS_DELIMITER +
                                        "member" + SETTINGS_DELIMITER +
                                        "samaccountname" + SETTINGS_DELIMITER +
                                         "objectsid" + SETTINGS_DELIMITER +
                                         "description" + SETTINGS_DELIMITER +
                                        "myldapserver" + SETTINGS_DELIMITER +
                                        "dc=mysubdomain,dc=mydomain" + SETTINGS_DELIMITER + // root entry DN
                                        bool.FalseString + SETTINGS_DELIMITER + // group membership from groups
                                        "enablePageSize=false" + SETTINGS_DELIMITER +
                                        "pageSize=0" + SETTINGS_DELIMITER +
                                        "sizeLimit=0";

        /// <summary>
        /// Ten flags in the order m_authNone through m_authServerBind, applied when the settings
        /// string ends before the port entry; only the first is true, so the default bind in Init
        /// ORs in no flag at all.
        /// </summary>
        internal static readonly string DEFFAULT_AUTHENTICATIONTYPE_SETTINGS =
                                        "true" + SETTINGS_DELIMITER +
                                        "false" + SETTINGS_DELIMITER +
                                        "false" + SETTINGS_DELIMITER +
                                        "false" + SETTINGS_DELIMITER +
                                        "false" + SETTINGS_DELIMITER +
                                        "false" + SETTINGS_DELIMITER +
                                        "false" + SETTINGS_DELIMITER +
                                        "false" + SETTINGS_DELIMITER +
                                        "false" + SETTINGS_DELIMITER +
                                        "false";


        private System.Reflection.Assembly m_refAssembly = null;
        
        /// <summary>
        /// icon used to display the user
        /// </summary>
        protected readonly Icon m_refSmallUserIcon;

        /// <summary>
        /// Large icon used to display the user
        /// </summary>
        protected readonly Icon m_refLargeUserIcon;

        /// <summary>
        /// small member group Icon
        /// </summary>
        protected readonly Icon m_refSmallGroupIcon;

        /// <summary>
        /// Member Group large Icon 
        /// </summary>
        protected readonly Icon m_refLargeGroupIcon;

        /// <summary>
        /// small windows Icon
        /// </summary>
        protected readonly Icon m_refSmallWindowsIcon;

        /// <summary>
        /// large windows icon
        /// </summary>
        protected readonly Icon m_refLargeWindowsIcon;

        /// <summary>
        /// Contains the initialization settings, as they are then written to the Manage.ini file
        /// </summary>
        protected string m_Parameter;

        /// <summary>
        ///  User name used in authentication
        /// </summary>
        protected string m_Username;

        /// <summary>
        /// Paired with m_Username for the first root-entry bind and reused unchanged when that bind
        /// is retried with the user's distinguished name.
        /// </summary>
        private string m_Password;

        /// <summary>
        /// Directory Service Root-Entry
        /// </summary>
        private DirectoryEntry m_rootEntry;

        /// <summary>
        /// LDAP server name
        /// </summary>
        private string m_ldapServerName;

        /// <summary>
        /// Root entry DN (e.g. uid="root", ou="applications", ou="offices", dc="some-domain")
        /// </summary>
        private string m_rootEntryDN;

        /// <summary>
        /// nSo port number
        /// </summary>
        /// <remarks>389 = standard </remarks>
        private string m_ldapPort;

        /// <summary>
        /// Authentication Types from DirectoryEntry class
        /// </summary>
        private bool m_authNone;
        /// <summary>
        /// Each of these flags adds one AuthenticationTypes value in Init; m_authNone has no branch
        /// there, because AuthenticationTypes.None is zero and would add nothing to the combined
        /// value.
        /// </summary>
        private bool m_authSecure;
        private bool m_authSSL;
        private bool m_authReadonlyServer;
        private bool m_authAnonymous;
        private bool m_authFastBind;
        private bool m_authSigning;
        private bool m_authSealing;
        private bool m_authDelegation;
        private bool m_authServerBind;

        /// <summary>
        /// Whether to display Users or
        /// User group only
        /// </summary>
        protected bool m_ShowUsers;

        /// <summary>
        /// Whether member groups are determined by member group's member attribute or the user's member group attribute.
        /// </summary>
        protected bool m_GroupMembershipFromGroups;

        /// <summary>
        /// LDAP Adrress
        /// </summary>
        private string m_address;

      /// <summary>
      /// Scope query and attribute names for users, built from settings entries 0 to 4; they drive
      /// the user filters, the fetched property list and the conversion of search results.
      /// </summary>
      protected MemberAttributes m_userAttributes;

      /// <summary>
      /// Same set for groups, built from settings entries 5 to 9.
      /// </summary>
      protected MemberAttributes m_groupAttributes;

      /// <summary>
      /// Cleared whenever settings are reloaded or a search or listing starts, and set true only
      /// when that search or listing enumerates all its results without an exception.
      /// </summary>
      private bool m_isInitialized = false;
      /// <summary>
      /// These three apply only in GetSearchResultCollection and only when m_enablePageSize is
      /// true; SearchMembers sets its own page size of 1000 regardless.
      /// </summary>
      private bool m_enablePageSize;
      private int m_pageSize;
      private int m_sizeLimit;
      
      // -------------------------------------------------------------

        /// <summary>
        /// Constructor
        /// </summary>
        protected LdapSsoProviderBase()
        {
            LOG(LogID.Initialize, LogLevelType.Info, "AlnoLix.LdapSsoProvider.LdapSsoProviderBase.Constructor", "Initialize LDAP SSO Provider assembly");

            this.m_refAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            // Both attribute sets hold MemberAttributes.Empty until EnableSettings builds them
            // from the settings string.
            this.m_userAttributes = MemberAttributes.Empty;
            this.m_groupAttributes = MemberAttributes.Empty;

            // init icons
            Images.Init();
            // Images.Init is called before any Images property is read, so the readonly icon
            // fields are assigned only after the shared images have been prepared.
            this.m_refSmallUserIcon = AlnoLix.SsoProvider.Images.User;
            this.m_refLargeUserIcon = AlnoLix.SsoProvider.Images.UserLarge;

            this.m_refSmallGroupIcon = AlnoLix.SsoProvider.Images.Group;
            this.m_refLargeGroupIcon = AlnoLix.SsoProvider.Images.GroupLarge;

            this.m_refSmallWindowsIcon = AlnoLix.SsoProvider.Images.Provider;
            this.m_refLargeWindowsIcon = AlnoLix.SsoProvider.Images.ProviderLarge;

        }

        /// <summary>
        /// Protocol Type ID
        /// </summary>
        Guid ISsoProviderBase.ProviderType
        {
            get { return SsoDefinition.LdapSsoProviderType; }
        }

        /// <summary>
        /// keys access object type ID
        /// </summary>
        Guid ISsoProviderBase.ProviderUserType
        {
            get { return SsoDefinition.LdapSsoProviderUserType; }
        }

        /// <summary>
        /// User Group Access Object ID
        /// </summary>
        Guid ISsoProviderBase.ProviderGroupType
        {
            get { return SsoDefinition.LdapSsoProviderGroupType; }
        }

        /// <summary>
        /// Initializes the provider
        /// </summary>
        /// <param name="AdditionalParameters">You should check this parameter, whether it is not null, and the length of it (nAdditionalParameterCount)!</param>
        /// <returns>true, if Parameters are VALID; in other cases false!</returns>
        bool ISsoProviderBase.Init(string Parameters, string UserName, string Password, string[] AdditionalParameters)
        {
            // A null settings string becomes empty, which EnableSettings then replaces with
            // DEFAULT_ADS_SETTINGS.
            if (Parameters == null)
            {
                Parameters = string.Empty;
            }
          

            string parameterMessage = string.Format("<parameters:{0}>", Parameters);
            // Only the logged copy has its carriage-return delimiters turned into commas;
            // Parameters itself is passed on unchanged.
            parameterMessage = parameterMessage.Replace(SETTINGS_DELIMITER, ',');
            string userMessage = string.Format("<m_Username:{0}>", this.m_Username);
            LOG(LogID.Initialize, LogLevelType.Info, "AlnoLix.LdapSsoProvider.LdapSsoProviderBase.Init", parameterMessage, userMessage);
            this.m_Username = UserName;
            this.m_Password = Password;

            // Parsing must come before the flag checks below, since it sets every m_auth field,
            // m_address and both attribute sets; a malformed string throws
            // LdapSsoProviderException out of Init before any bind is tried.
            EnableSettings(Parameters);

          // Each enabled flag is ORed in: for example m_authSecure and m_authSSL both true give
          // Secure | Encryption, while the default flags leave the value at None.
          AuthenticationTypes authTypes = AuthenticationTypes.None;
          if (this.m_authSecure)
          {
            authTypes |= AuthenticationTypes.Secure;
          }
          if (this.m_authSSL)
          {
            authTypes |= AuthenticationTypes.Encryption;
          }
          if (this.m_authReadonlyServer)
          {
            authTypes |= AuthenticationTypes.ReadonlyServer;
          }
          if (this.m_authAnonymous)
          {
            authTypes |= AuthenticationTypes.Anonymous;
          }
          if (this.m_authFastBind)
          {
            authTypes |= AuthenticationTypes.FastBind;
          }
          if (this.m_authSigning)
          {
            authTypes |= AuthenticationTypes.Signing;
          }
          if (this.m_authSealing)
          {
            authTypes |= AuthenticationTypes.Sealing;
          }
          if (this.m_authDelegation)
          {
            authTypes |= AuthenticationTypes.Delegation;
          }
          if (this.m_authServerBind)
          {
            authTypes |= AuthenticationTypes.ServerBind;
          }

          // The bind reads m_address, m_Username and m_Password, all of which were set above, so
          // this call has to stay after EnableSettings.
          this.m_rootEntry = GetRootEntry(authTypes);

          // Returns true whenever parsing does not throw; the outcome of the bind does not change
          // the result, because GetRootEntry returns an entry in every case.
          return true;
        }

        /// <summary>
        /// Destroy it
        /// </summary>
        void ISsoProviderBase.Close()
        {
            // The null check makes a second Close, or a Close without Init, do nothing but log;
            // the field is cleared so the released entry is not used again.
            if (this.m_rootEntry != null)
            {
                this.m_rootEntry.Close();
                this.m_rootEntry.Dispose();
                this.m_rootEntry = null;
            }

            LOG(LogID.Close, LogLevelType.Info, "AlnoLix.LdapSsoProvider.LdapSsoProviderBase.Close");
        }

        /// <summary>
        /// 追加パラメータ
        /// </summary>
        string ISsoProviderBase.AdditionalParameterDefinition()
        {
			// No additional parameter definition is supplied, and Init does not read its
			// AdditionalParameters argument.
			return null;
        }

        /// <summary>
        /// Settings of parameter
        /// </summary>
        protected void EnableSettings(string settings)
        {
            // An empty or null string falls back to DEFAULT_ADS_SETTINGS, so m_Parameter below
            // holds the defaults rather than the empty input.
            if (string.IsNullOrEmpty(settings))
            {
                //parameter is required for this provider
                settings = DEFAULT_ADS_SETTINGS;
            }

          // Reloading drops the reference to the old root entry and marks the provider
          // uninitialized until a later search or listing completes.
          this.m_rootEntry = null;
          this.m_isInitialized = false;

          this.m_Parameter = settings;
            int index = 0;
            string[] parameterArray = new string[] { };
            try
            {
                // Entry layout: 0-4 user scope, attribute, name, id and description; 5-9 the same
                // for groups; 10 server; 11 root DN; then an optional group-membership bool,
                // optional paging entries, an optional port with ten auth flags and an optional
                // show-users flag. Fewer than twelve entries throw IndexOutOfRangeException, which
                // is caught below.
                parameterArray = settings.Split(SETTINGS_DELIMITER);
                string userScope = parameterArray[index++];
                string userAttribute = parameterArray[index++];
                string userName = parameterArray[index++];
                string userId = parameterArray[index++];
                string userDescription = parameterArray[index++];
                string groupScope = parameterArray[index++];
                string groupAttribute = parameterArray[index++];
                string groupName = parameterArray[index++];
                string groupID = parameterArray[index++];
                string groupDescription = parameterArray[index++];
                this.m_ldapServerName = parameterArray[index++];
                this.m_rootEntryDN = parameterArray[index++];

                // Entry 12 is consumed only when it parses as a bool; otherwise TryParse leaves
                // m_GroupMembershipFromGroups false and the same entry is examined next as a
                // paging setting.
                if ((parameterArray.Length > index) && bool.TryParse(parameterArray[index], out this.m_GroupMembershipFromGroups))
                {
                    ++index;
                }

                // Each paging entry is recognised by its prefix and consumed only when its value
                // parses. With the defaults, enablePageSize=false, pageSize=0 and sizeLimit=0 move
                // index from 13 to 16.
                if (parameterArray.Length > index)
                {
                    string pageSizingSetting = parameterArray[index];
                    if (pageSizingSetting.StartsWith("enablePageSize="))
                    {
                      if (bool.TryParse(pageSizingSetting.Substring("enablePageSize=".Length), out this.m_enablePageSize))
                      {
                        ++index;
                      }
                    }
                    pageSizingSetting = parameterArray[index];
                    if (pageSizingSetting.StartsWith("pageSize="))
                    {
                      if (int.TryParse(pageSizingSetting.Substring("pageSize=".Length), out this.m_pageSize))
                      {
                        ++index;
                      }
                    }
                    pageSizingSetting = parameterArray[index];
                    if (pageSizingSetting.StartsWith("sizeLimit="))
                    {
                      if (int.TryParse(pageSizingSetting.Substring("sizeLimit=".Length), out this.m_sizeLimit))
                      {
                        ++index;
                      }
                    }
                }
                else
                {
                    // When nothing follows the root DN and group flag, paging stays off and 1000
                    // and 10000 are stored as page size and size limit for a later reload.
                    this.m_enablePageSize = false;
                    this.m_pageSize = 1000;
                    this.m_sizeLimit = 10000;
                }
                // The port and all ten auth flags are read as one block, so a string that contains
                // a port needs eleven entries from here. Convert.ToBoolean accepts only true or
                // false, ignoring case and surrounding whitespace; anything else throws
                // FormatException, which is caught below.
                if (parameterArray.Length > index)
                {

                    this.m_ldapPort = parameterArray[index++];
                    this.m_authNone = Convert.ToBoolean(parameterArray[index++]);
                    this.m_authSecure = Convert.ToBoolean(parameterArray[index++]);
                    this.m_authSSL = Convert.ToBoolean(parameterArray[index++]);
                    this.m_authReadonlyServer = Convert.ToBoolean(parameterArray[index++]);
                    this.m_authAnonymous = Convert.ToBoolean(parameterArray[index++]);
                    this.m_authFastBind = Convert.ToBoolean(parameterArray[index++]);
                    this.m_authSigning = Convert.ToBoolean(parameterArray[index++]);
                    this.m_authSealing = Convert.ToBoolean(parameterArray[index++]);
                    this.m_authDelegation = Convert.ToBoolean(parameterArray[index++]);
                    this.m_authServerBind = Convert.ToBoolean(parameterArray[index++]);
                }
                else
                {
                  // With the default settings string this branch runs, because index already
                  // equals the array length of 16: the port becomes 389 and only m_authNone is
                  // true.
                  this.m_ldapPort = DEFAULT_PORT_NUMBER;
                  string[] auth = DEFFAULT_AUTHENTICATIONTYPE_SETTINGS.Split(SETTINGS_DELIMITER);
                  this.m_authNone = Convert.ToBoolean(auth[0]);
                  this.m_authSecure = Convert.ToBoolean(auth[1]);
                  this.m_authSSL = Convert.ToBoolean(auth[2]);
                  this.m_authReadonlyServer = Convert.ToBoolean(auth[3]);
                  this.m_authAnonymous = Convert.ToBoolean(auth[4]);
                  this.m_authFastBind = Convert.ToBoolean(auth[5]);
                  this.m_authSigning = Convert.ToBoolean(auth[6]);
                  this.m_authSealing = Convert.ToBoolean(auth[7]);
                  this.m_authDelegation = Convert.ToBoolean(auth[8]);
                  this.m_authServerBind = Convert.ToBoolean(auth[9]);

                }


                // m_ShowUsers is set only when an entry remains after the auth block; otherwise it
                // keeps its earlier value, false on a fresh instance.
                if (parameterArray.Length > index)
                {

                    this.m_ShowUsers = Convert.ToBoolean(parameterArray[index++]);
                }



                // The attribute sets are assigned only after all parsing has succeeded, so a parse
                // failure leaves the previous sets in place even though server name and DN may
                // already have changed.
                this.m_userAttributes = new MemberAttributes(userScope, userAttribute, userName, userId, userDescription);
                this.m_groupAttributes = new MemberAttributes(groupScope, groupAttribute, groupName, groupID, groupDescription);

                string ldapServerAddress = "/";
                if (this.m_ldapServerName != null && this.m_ldapServerName != "")
                {
                    ldapServerAddress += this.m_ldapServerName + ":" + this.m_ldapPort + "/";
                }

                this.m_address = "LDAP:/" + ldapServerAddress + this.m_rootEntryDN;
                string message = string.Format("<m_address:{0}>", this.m_address);
                LOG(LogID.Initialize, LogLevelType.Info, "AlnoLix.LdapSsoProvider.LdapSsoProviderBase.EnableSettings", message);
            }
            catch (Exception err)
            {
                LOG(err);
                var args = new string[] { };
                // Any parse failure is logged and rethrown as LdapSsoProviderException with
                // resource key LdapSsoProvider5, passing the original exception along.
                throw new LdapSsoProviderException(EmbeddedStringResourceManager.Singleton, "LdapSsoProvider5", err, args);
            }
        }

        /// <summary>
        /// Binds first with the configured user name. If that fails, it looks up the user's
        /// distinguished name and builds a second entry with the DN as user name. That second entry
        /// is returned whether or not its probe succeeds; the first entry is returned when no DN is
        /// found.
        /// </summary>
        private DirectoryEntry GetRootEntry(AuthenticationTypes authTypes)
        {
          DirectoryEntry rootEntry = new DirectoryEntry(this.m_address, this.m_Username, this.m_Password, authTypes);
          if (!IsConnectionPossible(rootEntry))
          {
            var fqn = GetUserFQN(authTypes);

            if (!string.IsNullOrEmpty(fqn))
            {
              LOG(LogID.FilterredUsers, LogLevelType.Debug, string.Format(CLASSNAME + ".GetRootEntry: trying create root-entry using user-fqn:{0}", fqn));
              rootEntry = new DirectoryEntry(this.m_address, fqn, this.m_Password, authTypes);
              IsConnectionPossible(rootEntry);
            }
          }
          
          return rootEntry;
        }
        
        /// <summary>
        /// Reading NativeObject forces the actual bind, so a bad address or bad credentials surface
        /// here as an exception, which is logged with the path, user and auth types and turned into
        /// false.
        /// </summary>
        private bool IsConnectionPossible(DirectoryEntry rootEntry)
        {
          bool connectionPossible;
          try
          {
            connectionPossible = rootEntry.NativeObject != null;
          }
          catch
          {
            connectionPossible = false;
            LOG(LogID.FilterredUsers, LogLevelType.Debug, string.Format(CLASSNAME + ".IsConnectionPossible: Connection not possible using: address:'{0}', username:'{1}', auth-types:{2}", rootEntry.Path, rootEntry.Username, rootEntry.AuthenticationType));
          }
          return connectionPossible;
        }

        internal bool IsInitialized()
        {
             return this.m_isInitialized;
        }

        /// <summary>
        /// Searches with null credentials and the configured auth types, matching the user name
        /// attribute against m_Username under the scope query; no match or any exception gives
        /// null.
        /// </summary>
        private string GetUserFQN(AuthenticationTypes authTypes)
        {
          string fqn;
          try
          {
            DirectoryEntry rootEntry = new DirectoryEntry(this.m_address, null, null, authTypes);
            // The name filter escapes every filter special character in the user name, backslash
            // included, because GetUserNameFilter passes an empty keep list.
            string filter = GetUserNameFilter(this.m_Username);
            fqn = GetFQN(rootEntry, filter, this.m_userAttributes);

          }
          catch (Exception)
          {
            fqn = null;
          }
          return fqn;
        }

        /// <summary>
        /// get FQN (Full qualified Name)
        /// </summary>
        protected string GetFQN(string filter, MemberAttributes attributes)
        {
            // Searches beneath m_rootEntry, so Init has to have bound it before derived classes
            // call this.
            return GetFQN(this.m_rootEntry, filter, attributes);
        }

        /// <summary>
        /// Returns the distinguished name of the first subtree match, or null when nothing matches
        /// or the search throws.
        /// </summary>
        private static string GetFQN(DirectoryEntry rootEntry, string filter, MemberAttributes attributes)
        {
            string returnValue = null;

            try
            {
              SearchResult searchResult = GetSearchResultOne(filter, attributes, rootEntry);
              if (searchResult != null)
                returnValue = RemoveProtocolAndServernameFromPath(searchResult.Path);
            }
            catch (Exception)
            {
            }

            return returnValue;
        }

        private static string RemoveProtocolAndServernameFromPath(string path)
        {
            int lastSlashIndex = path.LastIndexOf(@"/", path.Length - 1, path.Length);
            string returnValue = path.Substring(lastSlashIndex + 1, path.Length - lastSlashIndex - 1);
            return returnValue;
        }

        //-------------------------------------------------
        // Query

      protected string GetGroupIdFilter(string identifier)
        {
            string returnValue;

            string filterExpression = this.m_groupAttributes.AllMembersQuery;

            // Backslash is kept because ids read by GetIDString from binary attributes are already
            // octet strings such as \01\05; other special characters are escaped, so a*b becomes
            // a\2ab.
            identifier = EscapeFilterValue(identifier, "\\");

            // A scope that is already parenthesised is ANDed as it stands. A bare expression is
            // wrapped in its own pair of parentheses before it is ANDed with the id term.
            if (filterExpression.StartsWith("(") && filterExpression.EndsWith(")"))
            {
                // Example: scope (objectCategory=Group), id attribute objectsid and id \01\05 give
                // (&(objectCategory=Group)(objectsid=\01\05)).
                returnValue = "(&" + filterExpression + "(" + m_groupAttributes.Id + "=" + identifier + "))";
            }
            else
            {
                returnValue = "(&(" + filterExpression + ")(" + m_groupAttributes.Id + "=" + identifier + "))";
            }

            LOG(LogID.InformationalFunction, LogLevelType.Debug, string.Format(CLASSNAME + ".GetGroupIdFilter: <filter:{0}>", returnValue));
            return returnValue;
        }
      
      /// <summary>
      /// Same construction as GetGroupIdFilter, but uses the user scope query and the user id
      /// attribute, again keeping backslashes for octet-string ids.
      /// </summary>
      protected string GetUserIdFilter(string identifier)
        {
            string returnValue;

            string filterExpression = this.m_userAttributes.AllMembersQuery;

            identifier = EscapeFilterValue(identifier, "\\");

            if (filterExpression.StartsWith("(") && filterExpression.EndsWith(")"))
            {
                returnValue = "(&" + filterExpression + "(" + m_userAttributes.Id + "=" + identifier + "))";
            }
            else
            {
                returnValue = "(&(" + filterExpression + ")(" + m_userAttributes.Id + "=" + identifier + "))";
            }

            LOG(LogID.InformationalFunction, LogLevelType.Debug, string.Format(CLASSNAME + ".GetUserIdFilter: <filter:{0}>", returnValue));
            return returnValue;
        }

        /// <summary>
        /// Builds the name filter that GetUserFQN uses to find the binding user's DN; unlike the id
        /// filters, the name is fully escaped.
        /// </summary>
        protected string GetUserNameFilter(string name)
        {
            string returnValue;

            string filterExpression = this.m_userAttributes.AllMembersQuery;

            // Example: name a(b becomes a\28b, and with scope (objectCategory=Person) and name
            // attribute samaccountname the filter is
            // (&(objectCategory=Person)(samaccountname=a\28b)).
            name = EscapeFilterValue(name, string.Empty);

            if (filterExpression.StartsWith("(") && filterExpression.EndsWith(")"))
            {
                returnValue = "(&" + filterExpression + "(" + m_userAttributes.Name + "=" + name + "))"; // filter with a userquery has to be wrapped within a "&"
            }
            else
            {
                returnValue = "(&(" + filterExpression + ")(" + m_userAttributes.Name + "=" + name + "))";
            }

            LOG(LogID.InformationalFunction, LogLevelType.Debug, string.Format(CLASSNAME + ".GetUserNameFilter: <filter:{0}>", returnValue));
            return returnValue;
        }

        /// <summary>
        /// Escapes the special characters of an LDAP filter value (RFC 4515); characters listed in keep are passed through.
        /// </summary>
        private static string EscapeFilterValue(string value, string keep)
        {
            // Null or empty values are returned unchanged, with no escaping applied.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                // Each backslash, asterisk, parenthesis or NUL not listed in keep becomes a
                // backslash plus two lowercase hex digits: ( gives \28, ) gives \29, * gives \2a,
                // \ gives \5c and NUL gives \00.
                if ((c == '\\' || c == '*' || c == '(' || c == ')' || c == '\0') && keep.IndexOf(c) < 0)
                {
                    sb.AppendFormat(@"\{0:x2}", (int)c);
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        #region search

        System.Collections.Generic.IEnumerable<SsoUser> ILdapSearch.SearchUsers(string searchPattern)
        {
            return SearchMembers<SsoUser>(searchPattern, this.m_userAttributes, this.m_userAttributes.AllMembersQuery, new SsoUserBuilder());
        }

        System.Collections.Generic.IEnumerable<SsoGroup> ILdapSearch.SearchGroups(string searchPattern)
        {
            return SearchMembers<SsoGroup>(searchPattern, this.m_groupAttributes, this.m_groupAttributes.AllMembersQuery, new SsoGroupBuilder());
        }

        /// <summary>
        /// Matches searchPattern against the name and id attributes inside the scope query. It
        /// returns whatever was collected before any exception, and m_isInitialized ends true only
        /// on full success.
        /// </summary>
        private IEnumerable<T> SearchMembers<T>(string searchPattern, MemberAttributes attributes, string geAllQuery, ISsoMemberBuilder builder) where T : SsoMember
        {
            List<T> resultList = new List<T>();
            this.m_isInitialized = false;
            try
            {
                string filter;
                // Asterisk and backslash pass through, so the pattern can hold wildcards and
                // octet-string ids: jo* stays jo*, while jo(1 becomes jo\281.
                searchPattern = EscapeFilterValue(searchPattern, "*\\");
                if (!(geAllQuery.StartsWith("(") && geAllQuery.EndsWith(")")))
                    geAllQuery = "(" + geAllQuery + ")";
                // Example with name samaccountname, id objectsid, pattern jo* and scope
                // (objectCategory=Person):
                // (&(|(samaccountname=jo*)(objectsid=jo*))(objectCategory=Person)). When the two
                // names are equal ignoring case, a single term is used instead of the OR.
                if (String.Compare(attributes.Name, attributes.Id, true) != 0)
                    filter = string.Format("(&(|({0}={2})({1}={2})){3})", attributes.Name, attributes.Id, searchPattern, geAllQuery);
                else
                    filter = string.Format("(&({0}={1}){2})", attributes.Id, searchPattern, geAllQuery);

                LOG(LogID.FilterredUsers, LogLevelType.Debug, string.Format(CLASSNAME + ".ILdapSearch.SearchMembers <filter:{0}>", filter));
                using (DirectorySearcher search = new DirectorySearcher(this.m_rootEntry, filter, attributes.PropertyList()))
                {
                    search.SearchScope = SearchScope.Subtree;

                    search.PageSize = 1000; // this must be set, ortherwise only 1'000 users will be found, and this might affect that the requested user will not be in the list

                    // The result collection is disposed when the loop ends, so each result is
                    // converted into an SsoMember and stored in resultList while it is still open.
                    using (SearchResultCollection result = search.FindAll())
                    foreach (SearchResult sr in result)
                    {
                        string name = GetNameString(sr, attributes.Name);
                        string description = GetDescriptionString(sr, attributes.Description);
                        string id = GetIDString(sr, attributes.Id);
                        // The cast to T below relies on the caller passing a builder that matches
                        // T, as SearchUsers and SearchGroups do with SsoUserBuilder and
                        // SsoGroupBuilder.
                        SsoMember member = builder.Create(((ISsoProviderBase)this).ProviderType, name, description, id);

                        LOG(LogID.FilterredUsers, LogLevelType.Debug, string.Format(CLASSNAME + ".ILdapSearch.SearchMembers <result:{0},{1},{2},{3}>", member.Name, member.Identifier, member.MemberType, member.ProviderType));
                        resultList.Add((T)member);
                    }
                }
                this.m_isInitialized = true;
            }
            catch (Exception err)
            {
                // Errors are logged and swallowed, so a caller can tell a failed search from an
                // empty one only through IsInitialized.
                LOG(LogID.FilterredUsers, LogLevelType.Debug, string.Format(CLASSNAME + ".ILdapSearch.SearchMembers: Failed to search members. Exception follows:"));
                LOG(err);
            }

            return resultList;
        }

      /// <summary>
      /// Searches beneath the bound root entry; the caller owns the returned SearchResultCollection
      /// and must dispose it, as GetAll does with its using block.
      /// </summary>
      protected SearchResultCollection GetSearchResultCollection(string filter, MemberAttributes attributes)
        {
            return GetSearchResultCollection(filter, attributes, this.m_rootEntry);
        }

      private SearchResultCollection GetSearchResultCollection(string filter, MemberAttributes attributes, DirectoryEntry rootEntry)
      {
        SearchResultCollection returnValue;
        using (DirectorySearcher search = new DirectorySearcher(rootEntry, filter, attributes.PropertyList()))
        {
          search.SearchScope = SearchScope.Subtree;

          // Page size and size limit are applied only when paging is enabled in the settings;
          // otherwise the searcher keeps its own defaults.
          if (this.m_enablePageSize)
          {
            search.PageSize = m_pageSize;
            search.SizeLimit = m_sizeLimit;
            LOG(LogID.FilterredUsers, LogLevelType.Debug, string.Format(CLASSNAME + ".GetSearchResultCollection: Paging results, pageSize:{0}, sizeLimit:{1}", search.PageSize, search.SizeLimit));
          }
          
          try
          {
            returnValue = search.FindAll();
          }
          catch (Exception err)
          {
            LOG(LogID.FilterredUsers, LogLevelType.Debug, string.Format(CLASSNAME + ".GetSearchResultCollection: FindAll failed: {0}", err));
            // On failure both values are reset to 0, which turns paging and the size limit off,
            // and the search is run again; an error from that retry is logged.
            search.PageSize = 0;
            search.SizeLimit = 0;
            try
            {
              returnValue = search.FindAll();
            }
            catch (Exception err2)
            {
              LOG(LogID.FilterredUsers, LogLevelType.Debug, string.Format(CLASSNAME + ".GetSearchResultCollection: FindAll retry failed. {0}", err2));
            }

            returnValue = search.FindAll();
          }
        }

        return returnValue;
      }

      /// <summary>
      /// Returns the first subtree match or null: FindOne yields null when nothing matches, and any
      /// exception is swallowed here.
      /// </summary>
      private static SearchResult GetSearchResultOne(string filter, MemberAttributes attributes, DirectoryEntry rootEntry)
      {
        SearchResult returnValue = null;
        using (DirectorySearcher search = new DirectorySearcher(rootEntry, filter, attributes.PropertyList()))
        {
          search.SearchScope = SearchScope.Subtree;

          try
          {
            returnValue = search.FindOne();
          }
          catch (Exception)
          {
          }
        }

        return returnValue;
      }

        public IEnumerable<SsoUser> GetAllUsers()
        {
            IEnumerable<SsoUser> userList = GetAll<SsoUser>(new SsoUserBuilder(), this.m_userAttributes);
            return userList;
        }

        public IEnumerable<SsoGroup> GetAllGroups()
        {
            IEnumerable<SsoGroup> groupList = GetAll<SsoGroup>(new SsoGroupBuilder(), this.m_groupAttributes);
            return groupList;
        }



        /// <summary>
        /// Gets a list of member of type T containing all members from searchresult 
        /// </summary>
        private IEnumerable<T> GetAll<T>(ISsoMemberBuilder builder, MemberAttributes attributes) where T : SsoMember
        {
            // m_isInitialized is cleared before the search and set only after every result has
            // been converted, so a partial list comes back with IsInitialized false.
            List<T> resultList = new List<T>();
            this.m_isInitialized = false;
            try
            {
                // The scope query alone is the filter, so every entry it matches beneath the root
                // entry becomes a member.
                string query = attributes.AllMembersQuery;
                using (SearchResultCollection members = GetSearchResultCollection( query, attributes))
                {
                    foreach (SearchResult member in members)
                    {
                        string name = GetNameString(member, attributes.Name);
                        string description = GetDescriptionString(member, attributes.Description);
                        string id = GetIDString(member, attributes.Id);
                        T ssoMember = (T)builder.Create(((ISsoProviderBase)this).ProviderType, name, description, id);
                        resultList.Add(ssoMember);
                        LOG(LogID.FilterredUsers, LogLevelType.Debug, string.Format(CLASSNAME + ".GetAll <result:{0},{1},{2},{3}>", ssoMember.Name, ssoMember.Identifier, ssoMember.MemberType, ssoMember.ProviderType));
                    }
                }
                this.m_isInitialized = true;
            }
            catch (Exception err)
            {
                LOG(err);
            }
            LOG(LogID.FilterredUsers, LogLevelType.Debug, string.Format(CLASSNAME + ".GetAll: total of {0} groups found", resultList.Count));
            return resultList;
        }

        public IEnumerable<SsoMember> GetAllMembers()
        {
            // Both listings run at once, groups first and then users, so the sequence lists groups
            // ahead of users and IsInitialized afterwards reflects the user listing.
            return GetAllGroups().Cast<SsoMember>().Concat(GetAllUsers());
        }

        /// <summary>
        /// Reads the first value of the attribute as a string; a missing attribute or a non-string
        /// value throws, which is logged and gives an empty string.
        /// </summary>
        private string GetNameString(SearchResult sr, string attributeName)
        {
            string returnValue = "";
            try
            {
                object propertyValue = sr.Properties[attributeName][0];
                if (propertyValue != null)
                {
                    returnValue = (string)propertyValue;
                }
            }
            catch (Exception err)
            {
                LOG(err);
            }

            return returnValue;
        }

        protected string GetDescriptionString(SearchResult sr, string attributeName)
        {
            string returnValue = "";
            try
            {
                // Checking Contains first lets an absent description give an empty string without
                // an exception being logged.
                if (sr.Properties.Contains(attributeName))
                {
                    object propertyValue = sr.Properties[attributeName][0];
                    if (propertyValue != null)
                    {
                        returnValue = (string)propertyValue;
                    }
                }
            }
            catch (Exception err)
            {
                LOG(err);
            }

            return returnValue;
        }

        protected string GetIDString(SearchResult sr, string attributeName)
        {
            string returnValue = "";
            try
            {
                object propertyValue = sr.Properties[attributeName][0];
                if (propertyValue != null)
                {
                    // String ids pass through; byte arrays, such as a binary objectsid, become
                    // octet strings so the id can go straight into GetUserIdFilter or
                    // GetGroupIdFilter. Any other type fails the cast and is logged, giving an
                    // empty string.
                    if (propertyValue.GetType() == typeof(string))
                    {
                        returnValue = (string)propertyValue;
                    }
                    else
                    {
                        returnValue = ByteToOctetString((byte[])propertyValue);
                    }
                }
            }
            catch (Exception err)
            {
                LOG(err);
            }

            return returnValue;
        }

      /// <summary>
      /// Example: bytes 0x01, 0x05, 0xAB give \01\05\ab, the same escaped form EscapeFilterValue
      /// writes, which the id filters leave intact because they keep backslash.
      /// </summary>
      private static string ByteToOctetString(byte[] bytearray)
        {
            StringBuilder octetString = new StringBuilder();
            foreach (byte eachbyte in bytearray)
            {
                octetString.AppendFormat(@"\{0:x2}", eachbyte);
            }
            return octetString.ToString();
        }
        
        #endregion search

        /// <summary>
        /// Calls the SsoProviderLog event of Parameter
        /// </summary>
        protected virtual void WriteSsoProviderLog(SsoProviderLogEventArgs arg)
        {
            // The base does nothing. A derived class overrides this to deliver events, and both
            // LOG overloads swallow anything the override throws, so logging never interrupts
            // provider work.
            return;
        }

        /// <summary>
        /// SSOProvider ログ出力
        /// </summary>
        protected void LOG(Exception exception)
        {
            try
            {
                var logEventArgs = new SsoProviderLogEventArgs(exception);
                WriteSsoProviderLog(logEventArgs);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// SSOprovider ログ出力
        /// </summary>
        protected void LOG(LogID logId, LogLevelType logType, params string[] Text)
        {
            try
            {
                // If the first text contains {0}, it is used as a format string with the remaining
                // texts as its arguments; otherwise all texts are joined with semicolons, so
                // Init's two texts become <parameters:...>;<m_Username:...>.
                string message = string.Empty;
                // create log string
                if (Text.Length > 0)
                {
                    if (Text[0].IndexOf("{0}") >= 0)
                    {
                        string[] param = new string[Text.Length - 1];
                        for (int i = 1; i < Text.Length; i++)
                            param[i - 1] = Text[i];
                        message = string.Format(Text[0], param);
                    }
                    else
                    {
                        StringBuilder sb = new StringBuilder();
                        for (int i = 0; i < Text.Length; i++)
                        {
                            if (sb.Length > 0)
                                sb.Append(";");
                            sb.Append(Text[i]);
                        }
                        message = sb.ToString();
                    }
                }
                // logId and logType are not passed on: every event is built with LogLevelType.Info
                // and number 1201, and an empty Text array gives an empty message.
                var logevent = new SsoProviderLogEventArgs(LogLevelType.Info, 1201, message);
                WriteSsoProviderLog(logevent);
            }
            catch (Exception) { }
        }
    }
}
