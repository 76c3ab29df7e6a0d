/*
 * Holds the LDAP settings for the OaFramework SSO provider and converts them between two forms.
 * One form is the set of named properties registered with the base class. The other is an older
 * carriage-return-delimited string, which LoadOld reads and SaveOld writes in a fixed field order.
 * The constructor gives each property a string getter and a string setter, so the base class can
 * read and write values by name. SetDefaults goes through LoadOld with the built-in default
 * string, and Address and the attribute lists are computed from the stored properties on every
 * read.
 */
#region using directives
using System;
using System.DirectoryServices;
using ZalneZa.Common.Extenders;
using ZalneZa.Repository.SsoApi;
using ZalneZa.Repository.SsoApi.Provider;
#endregion

namespace ZalneZa.Repository.OaSsoProvider
{
    internal class OaSsoProviderConfiguration : SsoConfiguration
    {
        #region Public Constructors

        /// <summary>
        /// Each registration gives the name, the value type, a flag that is true only for the admin
        /// credentials, key and IV, a getter and a string setter. The setters for LdapPort and
        /// AuthenticationType are the only ones that convert their input.
        /// </summary>
        public OaSsoProviderConfiguration() : base(SsoProviderDefinitions.OaFramework)
        {
            RegisterProperty(nameof(AllUsersQuery), typeof(string), false, () => AllUsersQuery, value => AllUsersQuery = value);
            RegisterProperty(nameof(MemberOfAttribute), typeof(string), false, () => MemberOfAttribute, value => MemberOfAttribute = value);
            RegisterProperty(nameof(UserIdAttribute), typeof(string), false, () => UserIdAttribute, value => UserIdAttribute = value);
            RegisterProperty(nameof(UserNameAttribute), typeof(string), false, () => UserNameAttribute, value => UserNameAttribute = value);
            RegisterProperty(nameof(UserDescriptionAttribute), typeof(string), false, () => UserDescriptionAttribute, value => UserDescriptionAttribute = value);
            RegisterProperty(nameof(AllGroupsQuery), typeof(string), false, () => AllGroupsQuery, value => AllGroupsQuery = value);
            RegisterProperty(nameof(MembersAttribute), typeof(string), false, () => MembersAttribute, value => MembersAttribute = value);
            RegisterProperty(nameof(GroupIdAttribute), typeof(string), false, () => GroupIdAttribute, value => GroupIdAttribute = value);
            RegisterProperty(nameof(GroupNameAttribute), typeof(string), false, () => GroupNameAttribute, value => GroupNameAttribute = value);
            RegisterProperty(nameof(GroupDescriptionAttribute), typeof(string), false, () => GroupDescriptionAttribute, value => GroupDescriptionAttribute = value);
            RegisterProperty(nameof(LdapServerName), typeof(string), false, () => LdapServerName, value => LdapServerName = value);
            // int.Parse throws FormatException on non-numeric text, and LdapPort then keeps its
            // previous value.
            RegisterProperty(nameof(LdapPort), typeof(int), false, () => LdapPort, value => LdapPort = int.Parse(value));
            RegisterProperty(nameof(RootEntryDn), typeof(string), false, () => RootEntryDn, value => RootEntryDn = value);
            // Stored as the enum's name text, which for combined flags reads like "Secure,
            // Encryption"; the setter passes None to SafeParse as the fallback.
            RegisterProperty(nameof(AuthenticationType), typeof(string), false, () => AuthenticationType.ToString(), value => AuthenticationType = value.SafeParse<AuthenticationTypes>(AuthenticationTypes.None));
            RegisterProperty(nameof(AdminUserName), typeof(string), true, () => AdminUserName, value => AdminUserName = value);
            RegisterProperty(nameof(AdminUserPassword), typeof(string), true, () => AdminUserPassword, value => AdminUserPassword = value);
            RegisterProperty(nameof(SecretKey), typeof(string), true, () => SecretKey, value => SecretKey = value);
            RegisterProperty(nameof(InitVector), typeof(string), true, () => InitVector, value => InitVector = value);
        }
        #endregion

        #region Public Properties

        public string AllUsersQuery { get; set; }
        public string MemberOfAttribute { get; set; }
        public string UserIdAttribute { get; set; }
        public string UserNameAttribute { get; set; }
        public string UserDescriptionAttribute { get; set; }

        public string AllGroupsQuery { get; set; }
        public string MembersAttribute { get; set; }
        public string GroupIdAttribute { get; set; }
        public string GroupNameAttribute { get; set; }
        public string GroupDescriptionAttribute { get; set; }

        public string LdapServerName { get; set; }
        public int LdapPort { get; set; }
        public string RootEntryDn { get; set; }
        public AuthenticationTypes AuthenticationType { get; set; }

        public string AdminUserName { get; set; }
        public string AdminUserPassword { get; set; }
        public string SecretKey { get; set; }
        public string InitVector { get; set; }

        // Derived from the properties above on each read, so any change to them is seen.
        public string Address
        {
            get
            {
                string path = "/";
                if (!string.IsNullOrEmpty(LdapServerName))
                    path += $"{LdapServerName}:{LdapPort}/";
                return $"LDAP:/{path}{RootEntryDn}";
            }
        }

        /// <summary>
        /// Every read builds a new array. The first four entries match UserAttributeList and the
        /// last four match GroupAttributeList, and unset settings appear as null entries.
        /// </summary>
        public string[] AttributeList => new[]
        {
            MemberOfAttribute,
            UserNameAttribute,
            UserIdAttribute,
            UserDescriptionAttribute,
            MembersAttribute,
            GroupNameAttribute,
            GroupIdAttribute,
            GroupDescriptionAttribute
        };

        /// <summary>
        /// Attributes fetched by the provider's user searches during authentication and validation.
        /// </summary>
        public string[] UserAttributeList => new[]
        {
            MemberOfAttribute,
            UserNameAttribute,
            UserIdAttribute,
            UserDescriptionAttribute
        };

        /// <summary>
        /// Attributes fetched by the provider when validating a group.
        /// </summary>
        public string[] GroupAttributeList => new[]
        {
            MembersAttribute,
            GroupNameAttribute,
            GroupIdAttribute,
            GroupDescriptionAttribute
        };

        #endregion

        #region Protected Properties

        protected override Version OldConfigurationLastVersion => new Version("1.13.0.0");

        #endregion

        #region Protected Methods

        /// <summary>
        /// The default string has only 12 fields, so this path never sets AdminUserPassword or
        /// ShowUsersOfGroup; both keep whatever they held.
        /// </summary>
        protected override void SetDefaults()
        {
            LoadOld(null);
        }

        /// <summary>
        /// Reads fields by position after splitting on the delimiter, so a value containing a
        /// carriage return shifts every later field. At least 12 fields are required, and fewer
        /// throws IndexOutOfRangeException; the method always returns true.
        /// </summary>
        protected override bool LoadOld(string config)
        {
            if (string.IsNullOrEmpty(config))
                config = DefaultSettings;

            var parts = config.Split(Delimiter);
            AllUsersQuery = parts[0];
            MemberOfAttribute = parts[1];
            UserNameAttribute = parts[2];
            UserIdAttribute = parts[3];
            UserDescriptionAttribute = parts[4];
            AllGroupsQuery = parts[5];
            MembersAttribute = parts[6];
            GroupNameAttribute = parts[7];
            GroupIdAttribute = parts[8];
            GroupDescriptionAttribute = parts[9];
            LdapServerName = parts[10];
            RootEntryDn = parts[11];
            // A string with more than 12 fields must have at least 23: the port, then the None
            // field and nine flag fields. A shorter string gets port 389 and no authentication
            // flags.
            if (parts.Length > 12)
            {
                LdapPort = int.Parse(parts[12]);
                AuthenticationType = AuthenticationTypes.None;
                // The None field leaves AuthenticationType at None whichever way it reads, and
                // only the later fields add flags. Each field must parse as a Boolean, such as
                // True or False as SaveOld writes them.
                if (Convert.ToBoolean(parts[13])) AuthenticationType = AuthenticationTypes.None;
                if (Convert.ToBoolean(parts[14])) AuthenticationType |= AuthenticationTypes.Secure;
                if (Convert.ToBoolean(parts[15])) AuthenticationType |= AuthenticationTypes.Encryption;
                if (Convert.ToBoolean(parts[16])) AuthenticationType |= AuthenticationTypes.ReadonlyServer;
                if (Convert.ToBoolean(parts[17])) AuthenticationType |= AuthenticationTypes.Anonymous;
                if (Convert.ToBoolean(parts[18])) AuthenticationType |= AuthenticationTypes.FastBind;
                if (Convert.ToBoolean(parts[19])) AuthenticationType |= AuthenticationTypes.Signing;
                if (Convert.ToBoolean(parts[20])) AuthenticationType |= AuthenticationTypes.Sealing;
                if (Convert.ToBoolean(parts[21])) AuthenticationType |= AuthenticationTypes.Delegation;
                if (Convert.ToBoolean(parts[22])) AuthenticationType |= AuthenticationTypes.ServerBind;
            }
            else
            {
                LdapPort = 389;
                AuthenticationType = AuthenticationTypes.None;
            }
            // An absent or empty key or IV field falls back to a built-in byte sequence decoded as
            // UTF-16, which DecryptUserName then uses.
            if (parts.Length > 23 && !string.IsNullOrEmpty(parts[23])) SecretKey = parts[23];
            else SecretKey = System.Text.Encoding.Unicode.GetString(new byte[] { /* placeholder: 24 default secret key bytes */ });
            if (parts.Length > 24 && !string.IsNullOrEmpty(parts[24])) InitVector = parts[24];
            else InitVector = System.Text.Encoding.Unicode.GetString(new byte[] { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07 });
            // Reset before the check, so a missing field leaves the name empty instead of holding
            // an earlier value.
            AdminUserName = string.Empty;
            if (parts.Length > 25 && !string.IsNullOrEmpty(parts[25]))
            {
                AdminUserName = parts[25];
                // For uid=admin,ou=ssausers,dc=a the first comma is at index 9, so Substring(4, 5)
                // yields admin. A value that starts with uid= but has no comma makes Substring
                // throw.
                if (AdminUserName.StartsWith("uid="))
                {
                    // We have an older configuration and need to get the name of the user MODEL_ADMIN
                    //   dn is like uid=MODEL_ADMIN,ou=ssausers,...
                    AdminUserName = AdminUserName.Substring(4, AdminUserName.IndexOf(",") - 4);
                }
            }
            // Both trailing fields are optional; when absent, AdminUserPassword and
            // ShowUsersOfGroup keep their current values.
            if (parts.Length > 26)
                AdminUserPassword = parts[26];
            if (parts.Length > 27)
                ShowUsersOfGroup = Convert.ToBoolean(parts[27]);

            return true;
        }

        /// <summary>
        /// Writes 28 fields, indexes 0 to 27, in the order LoadOld reads them, so a saved string
        /// always takes the long branch on reload.
        /// </summary>
        protected override string SaveOld()
        {
            var sb = new System.Text.StringBuilder();
            sb.Append(AllUsersQuery);
            sb.Append(Delimiter);
            sb.Append(MemberOfAttribute);
            sb.Append(Delimiter);
            sb.Append(UserNameAttribute);
            sb.Append(Delimiter);
            sb.Append(UserIdAttribute);
            sb.Append(Delimiter);
            sb.Append(UserDescriptionAttribute);
            sb.Append(Delimiter);
            sb.Append(AllGroupsQuery);
            sb.Append(Delimiter);
            sb.Append(MembersAttribute);
            sb.Append(Delimiter);
            sb.Append(GroupNameAttribute);
            sb.Append(Delimiter);
            sb.Append(GroupIdAttribute);
            sb.Append(Delimiter);
            sb.Append(GroupDescriptionAttribute);
            sb.Append(Delimiter);
            sb.Append(LdapServerName);
            sb.Append(Delimiter);
            sb.Append(RootEntryDn);
            sb.Append(Delimiter);
            sb.Append(LdapPort);
            sb.Append(Delimiter);
            // HasFlag with None is true for every value, so equality is used instead: the field is
            // True only when no flag is set. On reload it has no effect, and the flag fields alone
            // rebuild the value.
            sb.Append(AuthenticationType == AuthenticationTypes.None); // Break down flags
            sb.Append(Delimiter);
            sb.Append(AuthenticationType.HasFlag(AuthenticationTypes.Secure));
            sb.Append(Delimiter);
            sb.Append(AuthenticationType.HasFlag(AuthenticationTypes.Encryption));
            sb.Append(Delimiter);
            sb.Append(AuthenticationType.HasFlag(AuthenticationTypes.ReadonlyServer));
            sb.Append(Delimiter);
            sb.Append(AuthenticationType.HasFlag(AuthenticationTypes.Anonymous));
            sb.Append(Delimiter);
            sb.Append(AuthenticationType.HasFlag(AuthenticationTypes.FastBind));
            sb.Append(Delimiter);
            sb.Append(AuthenticationType.HasFlag(AuthenticationTypes.Signing));
            sb.Append(Delimiter);
            sb.Append(AuthenticationType.HasFlag(AuthenticationTypes.Sealing));
            sb.Append(Delimiter);
            sb.Append(AuthenticationType.HasFlag(AuthenticationTypes.Delegation));
            sb.Append(Delimiter);
            sb.Append(AuthenticationType.HasFlag(AuthenticationTypes.ServerBind));
            sb.Append(Delimiter);
            sb.Append(SecretKey);
            sb.Append(Delimiter);
            sb.Append(InitVector);
            sb.Append(Delimiter);
            // The admin name is wrapped as a distinguished name under ou=ssausers and the root DN,
            // and LoadOld strips it back to the bare name. For example, admin with root dc=a is
            // saved as uid=admin,ou=ssausers,dc=a.
            sb.Append($"uid={AdminUserName},ou=ssausers,{RootEntryDn}");
            sb.Append(Delimiter);
            sb.Append(AdminUserPassword);
            sb.Append(Delimiter);
            // Booleans append as True or False, matching Convert.ToBoolean in LoadOld; no
            // delimiter follows this last field.
            sb.Append(ShowUsersOfGroup);
            return sb.ToString();
        }
        #endregion

        #region Private helper functions

        /// <summary>
        /// Each Get method returns its property boxed as object and each Set method takes the
        /// string form, mirroring the lambdas registered in the constructor.
        /// </summary>
        private object GetAllUsersQuery()
        {
            return AllUsersQuery;
        }

        private void SetAllUsersQuery(string value)
        {
            AllUsersQuery = value;
        }

        private object GetMemberOfAttribute()
        {
            return MemberOfAttribute;
        }

        private void SetMemberOfAttribute(string value)
        {
            MemberOfAttribute = value;
        }

        private object GetUserIdAttribute()
        {
            return UserIdAttribute;
        }

        private void SetUserIdAttribute(string value)
        {
            UserIdAttribute = value;
        }

        private object GetUserNameAttribute()
        {
            return UserNameAttribute;
        }

        private void SetUserNameAttribute(string value)
        {
            UserNameAttribute = value;
        }

        private object GetUserDescriptionAttribute()
        {
            return UserDescriptionAttribute;
        }

        private void SetUserDescriptionAttribute(string value)
        {
            UserDescriptionAttribute = value;
        }

        private object GetAllGroupsQuery()
        {
            return AllGroupsQuery;
        }

        private void SetAllGroupsQuery(string value)
        {
            AllGroupsQuery = value;
        }

        private object GetMembersAttribute()
        {
            return MembersAttribute;
        }

        private void SetMembersAttribute(string value)
        {
            MembersAttribute = value;
        }

        private object GetGroupIdAttribute()
        {
            return GroupIdAttribute;
        }

        private void SetGroupIdAttribute(string value)
        {
            GroupIdAttribute = value;
        }

        private object GetGroupNameAttribute()
        {
            return GroupNameAttribute;
        }

        private void SetGroupNameAttribute(string value)
        {
            GroupNameAttribute = value;
        }

        private object GetGroupDescriptionAttribute()
        {
            return GroupDescriptionAttribute;
        }

        private void SetGroupDescriptionAttribute(string value)
        {
            GroupDescriptionAttribute = value;
        }

        private object GetLdapServerName()
        {
            return LdapServerName;
        }

        private void SetLdapServerName(string value)
        {
            LdapServerName = value;
        }

        private object GetLdapPort()
        {
            return LdapPort;
        }

        /// <summary>
        /// Same parsing as the registered LdapPort setter: int.Parse throws on non-numeric text.
        /// </summary>
        private void SetLdapPort(string value)
        {
            LdapPort = int.Parse(value);
        }

        private object GetRootEntryDn()
        {
            return RootEntryDn;
        }

        private void SetRootEntryDn(string value)
        {
            RootEntryDn = value;
        }

        /// <summary>
        /// Returns the enum name text, matching the registered getter; the setter below uses None
        /// as the SafeParse fallback.
        /// </summary>
        private object GetAuthenticationType()
        {
            return AuthenticationType.ToString();
        }

        private void SetAuthenticationType(string value)
        {
            AuthenticationType = value.SafeParse<AuthenticationTypes>(AuthenticationTypes.None);
        }

        private object GetAdminUserName()
        {
            return AdminUserName;
        }

        private void SetAdminUserName(string value)
        {
            AdminUserName = value;
        }

        private object GetAdminUserPassword()
        {
            return AdminUserPassword;
        }

        private void SetAdminUserPassword(string value)
        {
            AdminUserPassword = value;
        }

        private object GetSecretKey()
        {
            return SecretKey;
        }

        private void SetSecretKey(string value)
        {
            SecretKey = value;
        }

        private object GetInitVector()
        {
            return InitVector;
        }

        private void SetInitVector(string value)
        {
            InitVector = value;
        }
        #endregion

        #region Constants

        /// <summary>
        /// Carriage return separates the fields of the older string format and is visible to the
        /// rest of the assembly.
        /// </summary>
        internal const char Delimiter = '\r';

        /// <summary>
        /// Twelve fields: the user query and attributes, the group query and attributes, the server
        /// and the root DN. Loading it takes the short branch, which gives port 389, no
        /// authentication flags, the built-in key and IV, and an empty admin name.
        /// </summary>
        private static readonly string DefaultSettings =
            "(objectClass=ssauser)" + Delimiter +
            "ssarole" + Delimiter +
            "uid" + Delimiter +
            "uid" + Delimiter +
            "description" + Delimiter +
            "(objectClass=ssaroleobj)" + Delimiter +
            "cn" + Delimiter +
            "cn" + Delimiter +
            "cn" + Delimiter +
            "description" + Delimiter +
            "localhost" + Delimiter +
            "dc=dorveren,dc=com";

        #endregion
    }
}
