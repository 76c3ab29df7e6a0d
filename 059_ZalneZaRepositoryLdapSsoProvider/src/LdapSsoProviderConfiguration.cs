/*
 * Holds the settings of the LDAP single sign-on provider and moves them between storage formats.
 * The constructor registers each property with the base class under a name, with a getter and a
 * setter that takes text; the bool and int setters parse that text and throw on malformed input.
 * LoadOld and SaveOld handle a legacy format of values joined by a carriage return in a fixed
 * order. HandleObsoleteProperty folds per-flag entries from an old XML layout into the single
 * Authentication flags value. GetAddress turns the server, port and root DN into an LDAP path.
 */
using System;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Text;
using ZalneZa.Common.Extenders;
using ZalneZa.Repository.SsoApi;
using ZalneZa.Repository.SsoApi.Provider;
using System.DirectoryServices;

namespace ZalneZa.Repository.LdapSsoProvider
{
    internal class LdapSsoProviderConfiguration : SsoConfiguration
    {
        /// <summary>
        /// Separator of the legacy string read by LoadOld and written by SaveOld; a value that
        /// itself contains a carriage return would shift every field after it.
        /// </summary>
        private const char SettingsDelimiter = '\r';

        /// <summary>
        /// Standard LDAP port, used by SetDefaults and by LoadOld when a legacy string ends before
        /// the port field; kept as text because PortNumber is a string placed directly into the
        /// address.
        /// </summary>
        private const string DefaultPortNumber = "389";

    public string AllUsersQuery { get; set; }

        public string MemberOfAttr { get; set; }

        public string UserNameAttr { get; set; }

        public string UserIdAttr { get; set; }

        public string UserDescAttr { get; set; }

        public string AllGroupsQuery { get; set; }

        public string MembersAttr { get; set; }

        public string GroupNameAttr { get; set; }

        public string GroupIdAttr { get; set; }

        public string GroupDescAttr { get; set; }

        public string ServerName { get; set; }

        public string RootDn { get; set; }

        public bool FromGroups { get; set; }

        public string PortNumber { get; set; }

        /// <summary>
        /// Combination of System.DirectoryServices flags; None is zero, so it only has meaning as
        /// the whole value, never as one bit among others.
        /// </summary>
        public AuthenticationTypes Authentication { get; set; }

        public string AdminUserName { get; set; }

        public string AdminPassword { get; set; }

        public bool ResultsPaging { get; set; }

        public int PageSize { get; set; }

        public int SizeLimit { get; set; }

        protected override Version OldConfigurationLastVersion
        {
            get { return new Version(1, 10, 0, 0); }
        }

        /// <summary>
        /// The name passed to each registration, not the C# property name, is what the registration
        /// carries; Authentication is registered as AuthenticationType.
        /// </summary>
        public LdapSsoProviderConfiguration()
            : base(SsoProviderDefinitions.Ldap)
        {
            RegisterProperty(
                name: "AllUsersQuery",
                type: typeof(string),
                getter: () => AllUsersQuery,
                setter: value => AllUsersQuery = value
            );
            RegisterProperty(
                name: "MemberOfAttr",
                type: typeof(string),
                getter: () => MemberOfAttr,
                setter: value => MemberOfAttr = value
            );
            RegisterProperty(
                name: "UserNameAttr",
                type: typeof(string),
                getter: () => UserNameAttr,
                setter: value => UserNameAttr = value
            );
            RegisterProperty(
                name: "UserIdAttr",
                type: typeof(string),
                getter: () => UserIdAttr,
                setter: value => UserIdAttr = value
            );
            RegisterProperty(
                name: "UserDescAttr",
                type: typeof(string),
                getter: () => UserDescAttr,
                setter: value => UserDescAttr = value
            );
            RegisterProperty(
                name: "AllGroupsQuery",
                type: typeof(string),
                getter: () => AllGroupsQuery,
                setter: value => AllGroupsQuery = value
            );
            RegisterProperty(
                name: "MembersAttr",
                type: typeof(string),
                getter: () => MembersAttr,
                setter: value => MembersAttr = value
            );
            RegisterProperty(
                name: "GroupNameAttr",
                type: typeof(string),
                getter: () => GroupNameAttr,
                setter: value => GroupNameAttr = value
            );
            RegisterProperty(
                name: "GroupIdAttr",
                type: typeof(string),
                getter: () => GroupIdAttr,
                setter: value => GroupIdAttr = value
            );
            RegisterProperty(
                name: "GroupDescAttr",
                type: typeof(string),
                getter: () => GroupDescAttr,
                setter: value => GroupDescAttr = value
            );
            RegisterProperty(
                name: "ServerName",
                type: typeof(string),
                getter: () => ServerName,
                setter: value => ServerName = value
            );
            RegisterProperty(
                name: "RootDn",
                type: typeof(string),
                getter: () => RootDn,
                setter: value => RootDn = value
            );
            // Boolean.Parse accepts True or False in any letter case and throws on other text, so
            // a malformed stored value fails this assignment.
            RegisterProperty(
                name: "FromGroups",
                type: typeof(bool),
                getter: () => FromGroups,
                setter: value => FromGroups = Boolean.Parse(value)
            );
            RegisterProperty(
                name: "PortNumber",
                type: typeof(string),
                getter: () => PortNumber,
                setter: value => PortNumber = value
            );
            // The getter yields the flag names of the enum, so Secure | Signing gives "Secure,
            // Signing"; the setter hands the text to SafeParse with AuthenticationTypes.None as
            // its second argument.
            RegisterProperty(
                name: "AuthenticationType",
                type: typeof(bool),
                getter: () => Authentication.ToString(),
                setter: value => Authentication = value.SafeParse(AuthenticationTypes.None)
            );
            // Unlike the other properties, both administrator credentials are registered with
            // noDescribe set to true.
            RegisterProperty(
                name: "AdminUserName",
                type: typeof(string),
                getter: () => AdminUserName,
                setter: value => AdminUserName = value,
                noDescribe: true
            );
            RegisterProperty(
                name: "AdminPassword",
                type: typeof(string),
                getter: () => AdminPassword,
                setter: value => AdminPassword = value,
                noDescribe: true
            );
            RegisterProperty(
                name: "ResultsPaging",
                type: typeof(bool),
                getter: () => ResultsPaging,
                setter: value => ResultsPaging = Boolean.Parse(value)
            );
            // Int32.Parse throws on non-numeric text or a number outside the int range, for both
            // PageSize and SizeLimit.
            RegisterProperty(
                name: "PageSize",
                type: typeof(int),
                getter: () => PageSize,
                setter: value => PageSize = Int32.Parse(value)
            );
            RegisterProperty(
                name: "SizeLimit",
                type: typeof(int),
                getter: () => SizeLimit,
                setter: value => SizeLimit = Int32.Parse(value)
            );
        }

        /// <summary>
        /// This override sets only port and authentication; the other properties have no
        /// initializer, so they start as null, false or zero.
        /// </summary>
        protected override void SetDefaults()
        {
            PortNumber = LdapSsoProviderConfiguration.DefaultPortNumber;
            Authentication = AuthenticationTypes.None;
        }


        /// <summary>
        /// Reads the legacy string by position: pos moves past each consumed field, and optional
        /// fields are tested by presence and then by parse or prefix, so shorter strings still
        /// load. The first twelve fields, AllUsersQuery through RootDn, are required, and a shorter
        /// string throws IndexOutOfRangeException. Returns true whenever no exception is thrown.
        /// </summary>
        protected override bool LoadOld(string config)
        {
            string[] configs = new string[0];
            int pos = 0;

            try
            {
                // Split keeps empty fields, so an empty value still holds its position.
                configs = config.Split(SettingsDelimiter);
                AllUsersQuery = configs[pos++];
                MemberOfAttr = configs[pos++];
                UserNameAttr = configs[pos++];
                UserIdAttr = configs[pos++];
                UserDescAttr = configs[pos++];
                AllGroupsQuery = configs[pos++];
                MembersAttr = configs[pos++];
                GroupNameAttr = configs[pos++];
                GroupIdAttr = configs[pos++];
                GroupDescAttr = configs[pos++];
                ServerName = configs[pos++];
                RootDn = configs[pos++];

                // FromGroups is optional: if the next field is not a valid boolean, pos stays put
                // and that field is offered to the paging checks instead.
                if (configs.Length > pos)
                {
                    bool fromGroups;
                    if (Boolean.TryParse(configs[pos], out fromGroups))
                    {
                        FromGroups = fromGroups;
                        pos++;
                    }
                }

                // Paging entries carry name= prefixes, so they can be told apart from the port
                // field that follows FromGroups in strings written by SaveOld. A field without the
                // expected prefix leaves pos and the property unchanged. For example
                // "pageSize=500" sets PageSize to 500 and moves pos on by one.
                if (configs.Length > pos)
                {
                    string value = configs[pos];
                    if (value.StartsWith("enablePageSize="))
                    {
                        bool resultsPaging;
                        if (Boolean.TryParse(value.Substring("enablePageSize=".Length), out resultsPaging))
                        {
                            ResultsPaging = resultsPaging;
                            pos++;
                        }
                    }
                    value = configs[pos];
                    if (value.StartsWith("pageSize="))
                    {
                        int pageSize;
                        if (Int32.TryParse(value.Substring("pageSize=".Length), out pageSize))
                        {
                            PageSize = pageSize;
                            pos++;
                        }
                    }
                    value = configs[pos];
                    if (value.StartsWith("sizeLimit="))
                    {
                        int sizeLimit;
                        if (Int32.TryParse(value.Substring("sizeLimit=".Length), out sizeLimit))
                        {
                            SizeLimit = sizeLimit;
                            pos++;
                        }
                    }
                }
                else
                {
                    // Reached only when the string ends after FromGroups: paging is off, with 1000
                    // per page and at most 10000 results. A string with more fields but no paging
                    // entries keeps the current values instead.
                    ResultsPaging = false;
                    PageSize = 1000;
                    SizeLimit = 10000;
                }

                // Port and ten boolean entries form one block: once the port is present, all ten
                // flags must follow, or the array index or Boolean.Parse throws.
                if (configs.Length > pos)
                {
                    PortNumber = configs[pos++];
                    // A true None entry resets Authentication to zero; a false one keeps the
                    // current value, and the later flags are ORed onto it. For example False,
                    // True, True, then seven False entries add Secure and Encryption.
                    if (Boolean.Parse(configs[pos++])) // None
                    {
                        Authentication = AuthenticationTypes.None;
                    }
                    if (Boolean.Parse(configs[pos++])) // Secure
                    {
                        Authentication |= AuthenticationTypes.Secure;
                    }
                    if (Boolean.Parse(configs[pos++])) // Ssl
                    {
                        Authentication |= AuthenticationTypes.Encryption;
                    }
                    if (Boolean.Parse(configs[pos++])) // ReadOnly
                    {
                        Authentication |= AuthenticationTypes.ReadonlyServer;
                    }
                    if (Boolean.Parse(configs[pos++])) // Anonymous
                    {
                        Authentication |= AuthenticationTypes.Anonymous;
                    }
                    if (Boolean.Parse(configs[pos++])) // FastBind
                    {
                        Authentication |= AuthenticationTypes.FastBind;
                    }
                    if (Boolean.Parse(configs[pos++])) // Signing
                    {
                        Authentication |= AuthenticationTypes.Signing;
                    }
                    if (Boolean.Parse(configs[pos++])) // Sealing
                    {
                        Authentication |= AuthenticationTypes.Sealing;
                    }
                    if (Boolean.Parse(configs[pos++])) // Delegation
                    {
                        Authentication |= AuthenticationTypes.Delegation;
                    }
                    if (Boolean.Parse(configs[pos++])) // ServerBind
                    {
                        Authentication |= AuthenticationTypes.ServerBind;
                    }
                }
                else
                {
                    // Without a port block, port and authentication fall back to the same values
                    // SetDefaults uses.
                    PortNumber = LdapSsoProviderConfiguration.DefaultPortNumber;
                    Authentication = AuthenticationTypes.None;
                }

                if (configs.Length > pos)
                {
                    // ShowUsersOfGroup comes from the base class and is the last legacy field,
                    // read only when present.
                    ShowUsersOfGroup = Boolean.Parse(configs[pos++]);
                }
            }
            catch (Exception)
            {
                // Rethrows with the original stack trace, so any failure from Split, indexing or
                // parsing reaches the caller unchanged.
                throw;
            }

            return true;
        }

        /// <summary>
        /// Folds the per-flag entries of the old XML layout into Authentication, one call per
        /// entry. Only the OldXml version is handled; for other versions the method does nothing.
        /// Values other than "true" in any letter case are ignored, so a false entry never clears a
        /// bit set earlier, and unknown names are skipped.
        /// </summary>
        protected override void HandleObsoleteProperty(string name, string value)
        {
            if (Version == ConfigurationVersion.OldXml)
            {
                if (String.IsNullOrEmpty(value) || value.ToLower() != "true")
                {
                    return;
                }

                if (name == "None")
                {
                    // ORing None adds no bit because its value is zero, so a true None entry
                    // leaves Authentication as it is.
                    Authentication |= AuthenticationTypes.None;
                }
                else if (name == "Secure")
                {
                    Authentication |= AuthenticationTypes.Secure;
                }
                else if (name == "Ssl")
                {
                    // The old Ssl name maps to Encryption, as it does in LoadOld and SaveOld.
                    Authentication |= AuthenticationTypes.Encryption;
                }
                else if (name == "ReadOnlyServer")
                {
                    Authentication |= AuthenticationTypes.ReadonlyServer;
                }
                else if (name == "Anonymous")
                {
                    Authentication |= AuthenticationTypes.Anonymous;
                }
                else if (name == "FastBind")
                {
                    Authentication |= AuthenticationTypes.FastBind;
                }
                else if (name == "Signing")
                {
                    Authentication |= AuthenticationTypes.Signing;
                }
                else if (name == "Sealing")
                {
                    Authentication |= AuthenticationTypes.Sealing;
                }
                else if (name == "Delegation")
                {
                    Authentication |= AuthenticationTypes.Delegation;
                }
                else if (name == "ServerBind")
                {
                    Authentication |= AuthenticationTypes.ServerBind;
                }

                return;
            }
        }

        /// <summary>
        /// Writes fields in the order LoadOld reads them, but with no paging entries. On reload,
        /// LoadOld finds the port after FromGroups, matches no paging prefix and leaves the paging
        /// properties as they were.
        /// </summary>
        protected override string SaveOld()
        {
            var sb = new StringBuilder();
            sb.Append(AllUsersQuery);
            sb.Append(SettingsDelimiter);
            sb.Append(MemberOfAttr);
            sb.Append(SettingsDelimiter);
            sb.Append(UserNameAttr);
            sb.Append(SettingsDelimiter);
            sb.Append(UserIdAttr);
            sb.Append(SettingsDelimiter);
	        sb.Append(UserDescAttr);
            sb.Append(SettingsDelimiter);
            sb.Append(AllGroupsQuery);
            sb.Append(SettingsDelimiter);
            sb.Append(MembersAttr);
            sb.Append(SettingsDelimiter);
            sb.Append(GroupNameAttr);
            sb.Append(SettingsDelimiter);
            sb.Append(GroupIdAttr);
            sb.Append(SettingsDelimiter);
            sb.Append(GroupDescAttr);
            sb.Append(SettingsDelimiter);
            sb.Append(ServerName);
            sb.Append(SettingsDelimiter);
            sb.Append(RootDn);
            sb.Append(SettingsDelimiter);
	        // Append(bool) writes True or False, which Boolean.Parse in LoadOld reads back.
	        sb.Append(FromGroups);
            sb.Append(SettingsDelimiter);
            sb.Append(PortNumber);
            sb.Append(SettingsDelimiter);
	        // The None entry is true only when no flag is set, and each following entry reports
	        // one flag through HasFlag. For Secure | Signing the ten entries are False, True, four
	        // False, True, then three False.
	        sb.Append(Authentication == AuthenticationTypes.None);
            sb.Append(SettingsDelimiter);
	        sb.Append(Authentication.HasFlag(AuthenticationTypes.Secure));
            sb.Append(SettingsDelimiter);
	        sb.Append(Authentication.HasFlag(AuthenticationTypes.Encryption));
            sb.Append(SettingsDelimiter);
	        sb.Append(Authentication.HasFlag(AuthenticationTypes.ReadonlyServer));
            sb.Append(SettingsDelimiter);
	        sb.Append(Authentication.HasFlag(AuthenticationTypes.Anonymous));
            sb.Append(SettingsDelimiter);
	        sb.Append(Authentication.HasFlag(AuthenticationTypes.FastBind));
            sb.Append(SettingsDelimiter);
	        sb.Append(Authentication.HasFlag(AuthenticationTypes.Signing));
            sb.Append(SettingsDelimiter);
	        sb.Append(Authentication.HasFlag(AuthenticationTypes.Sealing));
            sb.Append(SettingsDelimiter);
	        sb.Append(Authentication.HasFlag(AuthenticationTypes.Delegation));
            sb.Append(SettingsDelimiter);
	        sb.Append(Authentication.HasFlag(AuthenticationTypes.ServerBind));
            sb.Append(SettingsDelimiter);
            // ShowUsersOfGroup ends the string with no trailing separator, matching the last
            // optional read in LoadOld.
            sb.Append(ShowUsersOfGroup);

            return sb.ToString();
        }

	    /// <summary>
	    /// Uses the current ServerName, PortNumber and RootDn.
	    /// </summary>
	    public string GetAddress()
		{
			return GetAddress(ServerName, PortNumber, RootDn);
		}

		public static string GetAddress(string serverName, string portNumber, string rootDn)
		{
			string serverPortPart = "/";
			if (!String.IsNullOrEmpty(serverName))
			{
				// The port is not checked, so an empty one still yields "dc1:/".
				serverPortPart += String.Format("{0}:{1}/", serverName, portNumber);
			}
			// String.Format inserts nothing for a null rootDn, so the path then ends with the
			// slash.
			string address = String.Format("LDAP:/{0}{1}", serverPortPart, rootDn);
			return address;
		}
	}
}
