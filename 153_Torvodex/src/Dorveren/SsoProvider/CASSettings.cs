using System;
using System.DirectoryServices;
using System.Text;
using System.Drawing.Drawing2D;

namespace Torvodex.Dorveren.SsoProvider
{
    /// <summary>
    /// Class CASSettings
    /// </summary>
    public class CASSettings
    {
        #region Fields (24)

        /// <summary>
        /// Fields are joined with a carriage return, so a stored value that contains one would
        /// shift every later field when it is read back.
        /// </summary>
        internal const char DELIMITER = '\x000d';
        internal const char TENANT_DELIMITER = ':';

        internal const string HEADER = "DORVEREN-SSO";
        internal const string VERSION0001 = "0001";
        internal const string VERSION0002 = "0002";
        internal const string VERSION0003 = "0003";
        internal const string VERSION0004 = "0004";
        /// <summary>
        /// A const may refer to one declared below it. Serialize always writes this newest version,
        /// and Deserialize reads the matching fields.
        /// </summary>
        internal const string VERSION = VERSION0005;
        internal const string VERSION0005 = "0005";
        internal const string FINISH = "FINISH";

        /// <summary>
        /// These defaults are restored when data older than version 0005 is read, because that data
        /// holds no application names.
        /// </summary>
        private const string SECURITY_APPLICATION_NAME_DEFAULT = "PMSecurity";
        private const string CAS_APPLICATION_NAME_DEFAULT = "cas";

        private string m_casProtocol = "HTTPS";
        private string m_casServerName = string.Empty;
        private string m_casApplicationName = CAS_APPLICATION_NAME_DEFAULT;
        private string m_casPort = "8443";

        private string m_casBrokerProtocol = "HTTPS";
        private string m_casBrokerServerName = string.Empty;
        private string m_casSecurityApplicationName = SECURITY_APPLICATION_NAME_DEFAULT;
        private string m_casBrokerPort = "8443";

        private string m_ldapServerName = string.Empty;
        private string m_ldapPort = "389";
        private string m_rootEntryDN = "dc=corp,dc=example";
        private string m_ldapUserName = string.Empty;
        private string m_ldapPassword = string.Empty;

        private bool m_authNone = true;
        private bool m_authSecure = false;
        private bool m_authSSL = false;
        private bool m_authReadonlyServer = false;
        private bool m_authAnonymous = false;
        private bool m_authFastBind = false;
        private bool m_authSigning = false;
        private bool m_authSealing = false;
        private bool m_authDelegation = false;
        private bool m_authServerBind = false;

        private int m_BrokerType = 1;
        private bool m_ShowUsers = false;

        private int m_SecurityVersion = 0;
        private string m_securityUserName = string.Empty;
        private string m_securityPassword = string.Empty;
        private string m_securityTenant = string.Empty;

        #endregion Fields

        #region Properties (37)

        /// <summary>
        /// Gets or sets the cas protocol.
        /// </summary>
        /// <value>The cas protocol.</value>
        public string CasProtocol
        {
            get { return m_casProtocol; }
            // Every string setter trims its value. Passing null throws here instead of storing
            // null.
            set { m_casProtocol = value.Trim(); }
        }

        /// <summary>
        /// Gets or sets the name of the cas server.
        /// </summary>
        /// <value>The name of the cas server.</value>
        public string CasServerName
        {
            get { return m_casServerName; }
            set { m_casServerName = value.Trim(); }
        }

        /// <summary>
        /// Gets or sets the name of the cas application.
        /// </summary>
        /// <value>The name of the cas application.</value>
        public string CasApplicationName
        {
            get { return m_casApplicationName; }
            set { m_casApplicationName = value.Trim(); }
        }

        /// <summary>
        /// Gets or sets the cas port.
        /// </summary>
        /// <value>The cas port.</value>
        public string CasPort
        {
            get { return m_casPort; }
            set { m_casPort = value.Trim(); }
        }

        /// <summary>
        /// Gets the cas address.
        /// </summary>
        /// <value>The cas address.</value>
        public string CasAddress
        {
            get
            {
                string fmt = "{0}://{1}:{2}";
                return string.Format(fmt, m_casProtocol, m_casServerName, m_casPort);
            }
        }

        /// <summary>
        /// Gets the cas application address.
        /// </summary>
        /// <value>The cas application address.</value>
        public string CasApplicationAddress
        {
            get
            {
                return string.Format("{0}/{1}", CasAddress, m_casApplicationName);
            }
        }

        /// <summary>
        /// Gets or sets the cas broker protocol.
        /// </summary>
        /// <value>The cas broker protocol.</value>
        public string CasBrokerProtocol
        {
            get { return m_casBrokerProtocol; }
            set { m_casBrokerProtocol = value.Trim(); }
        }

        /// <summary>
        /// Gets or sets the name of the cas broker server.
        /// </summary>
        /// <value>The name of the cas broker server.</value>
        public string CasBrokerServerName
        {
            get { return m_casBrokerServerName; }
            set { m_casBrokerServerName = value.Trim(); }
        }

        /// <summary>
        /// Gets or sets the name of the cas security application.
        /// </summary>
        /// <value>The name of the cas security application.</value>
        public string CasSecurityApplicationName
        {
            get { return m_casSecurityApplicationName; }
            set { m_casSecurityApplicationName = value.Trim(); }
        }

        /// <summary>
        /// Gets or sets the cas broker port.
        /// </summary>
        /// <value>The cas broker port.</value>
        public string CasBrokerPort
        {
            get { return m_casBrokerPort; }
            set { m_casBrokerPort = value.Trim(); }
        }

        /// <summary>
        /// Gets the cas broker address.
        /// </summary>
        /// <value>The cas broker address.</value>
        public string CasBrokerAddress
        {
            get
            {
                string fmt = "{0}://{1}:{2}";
                return string.Format(fmt, m_casBrokerProtocol, m_casBrokerServerName, m_casBrokerPort);
            }
        }

        /// <summary>
        /// Gets or sets the name of the ldap server.
        /// </summary>
        /// <value>The name of the ldap server.</value>
        public string LdapServerName
        {
            get { return m_ldapServerName; }
            set { m_ldapServerName = value.Trim(); }
        }

        /// <summary>
        /// Gets or sets the ldap port.
        /// </summary>
        /// <value>The ldap port.</value>
        public string LdapPort
        {
            get { return m_ldapPort; }
            set { m_ldapPort = value.Trim(); }
        }

        /// <summary>
        /// Gets or sets the root entry DN.
        /// </summary>
        /// <value>The root entry DN.</value>
        public string RootEntryDN
        {
            get { return m_rootEntryDN; }
            set { m_rootEntryDN = value.Trim(); }
        }

        /// <summary>
        /// Gets the ldap full address.
        /// </summary>
        /// <value>The ldap full address.</value>
        public string LdapFullAddress
        {
            get
            {
                string fmt = "LDAP://{0}:{1}/{2}";
                return string.Format(fmt, m_ldapServerName, m_ldapPort, m_rootEntryDN);
            }
        }

        /// <summary>
        /// Gets the ldap small address.
        /// </summary>
        /// <value>The ldap small address.</value>
        public string LdapSmallAddress
        {
            get
            {
                string fmt = "LDAP://{0}:{1}";
                return string.Format(fmt, m_ldapServerName, m_ldapPort);
            }
        }

        /// <summary>
        /// Gets or sets the name of the ldap user.
        /// </summary>
        /// <value>The name of the ldap user.</value>
        public string LdapUserName
        {
            get { return m_ldapUserName; }
            set { m_ldapUserName = value.Trim(); }
        }

        /// <summary>
        /// Gets or sets the ldap password.
        /// </summary>
        /// <value>The ldap password.</value>
        public string LdapPassword
        {
            get { return m_ldapPassword; }
            set { m_ldapPassword = value.Trim(); }
        }

        /// <summary>
        /// Gets or sets the auth none.
        /// </summary>
        /// <value>The auth none.</value>
        public bool AuthNone
        {
            get { return m_authNone; }
            set { m_authNone = value; }
        }

        /// <summary>
        /// Gets or sets the auth secure.
        /// </summary>
        /// <value>The auth secure.</value>
        public bool AuthSecure
        {
            get { return m_authSecure; }
            set { m_authSecure = value; }
        }

        /// <summary>
        /// Gets or sets the auth SSL.
        /// </summary>
        /// <value>The auth SSL.</value>
        public bool AuthSSL
        {
            get { return m_authSSL; }
            set { m_authSSL = value; }
        }

        /// <summary>
        /// Gets or sets the auth readonly server.
        /// </summary>
        /// <value>The auth readonly server.</value>
        public bool AuthReadonlyServer
        {
            get { return m_authReadonlyServer; }
            set { m_authReadonlyServer = value; }
        }

        /// <summary>
        /// Gets or sets the auth anonymous.
        /// </summary>
        /// <value>The auth anonymous.</value>
        public bool AuthAnonymous
        {
            get { return m_authAnonymous; }
            set { m_authAnonymous = value; }
        }

        /// <summary>
        /// Gets or sets the auth fast bind.
        /// </summary>
        /// <value>The auth fast bind.</value>
        public bool AuthFastBind
        {
            get { return m_authFastBind; }
            set { m_authFastBind = value; }
        }

        /// <summary>
        /// Gets or sets the auth signing.
        /// </summary>
        /// <value>The auth signing.</value>
        public bool AuthSigning
        {
            get { return m_authSigning; }
            set { m_authSigning = value; }
        }

        /// <summary>
        /// Gets or sets the auth sealing.
        /// </summary>
        /// <value>The auth sealing.</value>
        public bool AuthSealing
        {
            get { return m_authSealing; }
            set { m_authSealing = value; }
        }

        /// <summary>
        /// Gets or sets the auth delegation.
        /// </summary>
        /// <value>The auth delegation.</value>
        public bool AuthDelegation
        {
            get { return m_authDelegation; }
            set { m_authDelegation = value; }
        }

        /// <summary>
        /// Gets or sets the auth server bind.
        /// </summary>
        /// <value>The auth server bind.</value>
        public bool AuthServerBind
        {
            get { return m_authServerBind; }
            set { m_authServerBind = value; }
        }

        /// <summary>
        /// Gets the authentication types.
        /// </summary>
        /// <value>The authentication types.</value>
        public AuthenticationTypes AuthenticationTypes
        {
            get
            {
                // AuthNone overrides every other flag. While it is true, the result is None,
                // whatever the other flags hold.
                AuthenticationTypes types = AuthenticationTypes.None;

                if (!m_authNone)
                {
                    if (m_authSecure)
                        types |= AuthenticationTypes.Secure;
                    if (m_authSSL)
                        types |= AuthenticationTypes.Encryption;
                    if (m_authReadonlyServer)
                        types |= AuthenticationTypes.ReadonlyServer;
                    if (m_authAnonymous)
                        types |= AuthenticationTypes.Anonymous;
                    if (m_authFastBind)
                        types |= AuthenticationTypes.FastBind;
                    if (m_authSigning)
                        types |= AuthenticationTypes.Signing;
                    if (m_authSealing)
                        types |= AuthenticationTypes.Sealing;
                    if (m_authDelegation)
                        types |= AuthenticationTypes.Delegation;
                    if (m_authServerBind)
                        types |= AuthenticationTypes.ServerBind;
                }

                return types;
            }
        }

        /// <summary>
        /// Gets or sets the type of the broker.
        /// </summary>
        /// <value>The type of the broker.</value>
        public BrokerTypeEnum BrokerType
        {
            // The raw int is cast without a range check, so a stored number with no enum member
            // comes back unchanged.
            get { return (BrokerTypeEnum)m_BrokerType; }
            set { m_BrokerType = (int)value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show users].
        /// </summary>
        /// <value><c>true</c> if [show users]; otherwise, <c>false</c>.</value>
        public bool ShowUsers
        {
            get { return m_ShowUsers; }
            set { m_ShowUsers = value; }
        }

        /// <summary>
        /// Gets or sets the version of the security.
        /// </summary>
        /// <value> The version of the security.</value>
        public SecurityVersionEnum SecurityVersion
        {
            get { return (SecurityVersionEnum)m_SecurityVersion; }
            set { m_SecurityVersion = (int)value; }
        }

        /// <summary>
        /// Gets or sets the name of the security user.
        /// </summary>
        /// <value>The name of the security user.</value>
        public string SecurityUserName
        {
            get { return m_securityUserName; }
            set { m_securityUserName = value.Trim(); }
        }

        /// <summary>
        /// Gets or sets the security password.
        /// </summary>
        /// <value>The security password.</value>
        public string SecurityPassword
        {
            get { return m_securityPassword; }
            set { m_securityPassword = value.Trim(); }
        }

        /// <summary>
        /// Gets or sets the security tenant.
        /// </summary>
        /// <value>The security tenant.</value>
        public string SecurityTenantKey
        {
            get
            {
                // The tenant is held as one string, "key:label". For example, "T1:Main" gives key
                // "T1" and label "Main".
                string[] value = m_securityTenant.Split(TENANT_DELIMITER);

                if (value.GetLength(0) > 0)
                    return value[0];

                return string.Empty;
            }
            set
            {
                // The label after the delimiter is kept, so setting key "T2" on "T1:Main" gives
                // "T2:Main". On an empty store the result is "T2:".
                string[] arr = m_securityTenant.Split(TENANT_DELIMITER);

                if (arr.GetLength(0) <= 0)
                    arr = new string[1];

                arr[0] = value.Trim();

                // The delimiter is always written, even when there is no label, so the label
                // getter can still find two parts.
                string label = arr[0] + TENANT_DELIMITER;

                if (arr.GetLength(0) == 2)
                    label += arr[1];

                m_securityTenant = label;
            }
        }

        /// <summary>
        /// Gets or sets the security tenant label.
        /// </summary>
        /// <value>The security tenant label.</value>
        public string SecurityTenantLabel
        {
            get
            {
                string[] value = m_securityTenant.Split(TENANT_DELIMITER);

                if (value.GetLength(0) == 2)
                    return value[1];

                return string.Empty;
            }
            set
            {
                // This keeps the key in front. Setting "Main" on "T1" gives "T1:Main".
                string[] value2 = m_securityTenant.Split(TENANT_DELIMITER);

                if (value2.GetLength(0) >= 1)
                    m_securityTenant = value2[0] + TENANT_DELIMITER + value.Trim();
                else
                    m_securityTenant = TENANT_DELIMITER + value.Trim();
            }
        }

        #endregion Properties

        #region Methods (2)

        /// <summary>
        /// Serializes this instance.
        /// </summary>
        /// <returns>System.String.</returns>
        public string Serialize()
        {
            // The field order here must match Deserialize exactly. New fields go at the end, under
            // a new version, so older data stays readable.
            StringBuilder sb = new StringBuilder();

            sb.Append(HEADER + DELIMITER);

            sb.Append(VERSION + DELIMITER);

            // bool.ToString writes "True" or "False", which bool.Parse reads back.
            sb.Append(m_authNone.ToString() + DELIMITER);
            sb.Append(m_authSecure.ToString() + DELIMITER);
            sb.Append(m_authSSL.ToString() + DELIMITER);
            sb.Append(m_authReadonlyServer.ToString() + DELIMITER);
            sb.Append(m_authAnonymous.ToString() + DELIMITER);
            sb.Append(m_authFastBind.ToString() + DELIMITER);
            sb.Append(m_authSigning.ToString() + DELIMITER);
            sb.Append(m_authSealing.ToString() + DELIMITER);
            sb.Append(m_authDelegation.ToString() + DELIMITER);
            sb.Append(m_authServerBind.ToString() + DELIMITER);

            sb.Append(m_ldapServerName + DELIMITER);
            sb.Append(m_ldapPort + DELIMITER);
            sb.Append(m_rootEntryDN + DELIMITER);
            sb.Append(m_ldapUserName + DELIMITER);
            sb.Append(m_ldapPassword + DELIMITER);

            sb.Append(m_casServerName + DELIMITER);
            sb.Append(m_casPort + DELIMITER);
            sb.Append(m_casProtocol + DELIMITER);

            sb.Append(m_casBrokerServerName + DELIMITER);
            sb.Append(m_casBrokerPort + DELIMITER);
            sb.Append(m_casBrokerProtocol + DELIMITER);

            sb.Append(m_BrokerType.ToString() + DELIMITER);

            sb.Append(m_ShowUsers.ToString() + DELIMITER);

            sb.Append(m_SecurityVersion.ToString() + DELIMITER);

            sb.Append(m_securityUserName.ToString() + DELIMITER);
            sb.Append(m_securityPassword.ToString() + DELIMITER);
            sb.Append(m_securityTenant.ToString() + DELIMITER);

            sb.Append(m_casApplicationName + DELIMITER);
            sb.Append(m_casSecurityApplicationName + DELIMITER);

            // The closing marker is written but never checked when reading.
            sb.Append(FINISH);

            return sb.ToString();
        }

        /// <summary>
        /// Deserializes the specified VALUE.
        /// </summary>
        /// <param name="value">The VALUE.</param>
        public void Deserialize(string value)
        {
            // Input with fewer than three parts, or with a different header, leaves every field as
            // it was.
            string[] values = value.Split(DELIMITER);

            if (values.Length > 2)
            {
                int i = 0;

                string header = values[i++];

                if (header == HEADER)
                {
                    // A missing field throws IndexOutOfRangeException, and a bad number or bool
                    // throws FormatException. Fields read before the failure keep their new
                    // values.
                    int version = Convert.ToInt32(values[i++]);

                    m_authNone = bool.Parse(values[i++]);
                    m_authSecure = bool.Parse(values[i++]);
                    m_authSSL = bool.Parse(values[i++]);
                    m_authReadonlyServer = bool.Parse(values[i++]);
                    m_authAnonymous = bool.Parse(values[i++]);
                    m_authFastBind = bool.Parse(values[i++]);
                    m_authSigning = bool.Parse(values[i++]);
                    m_authSealing = bool.Parse(values[i++]);
                    m_authDelegation = bool.Parse(values[i++]);
                    m_authServerBind = bool.Parse(values[i++]);

                    m_ldapServerName = values[i++];
                    m_ldapPort = values[i++];
                    m_rootEntryDN = values[i++];
                    m_ldapUserName = values[i++];
                    m_ldapPassword = values[i++];

                    m_casServerName = values[i++];
                    m_casPort = values[i++];
                    m_casProtocol = values[i++];

                    m_casBrokerServerName = values[i++];
                    m_casBrokerPort = values[i++];
                    m_casBrokerProtocol = values[i++];

                    // Each version block reads its fields only when the stored version includes
                    // them. Otherwise it resets them to the pre-version defaults. Note that
                    // BrokerType becomes 0 here, not the field default of 1.
                    if (version >= Convert.ToInt32(VERSION0002))
                    {
                        m_BrokerType = Convert.ToInt32(values[i++]);
                    }
                    else
                        m_BrokerType = 0;

                    if (version >= Convert.ToInt32(VERSION0003))
                    {
                        m_ShowUsers = bool.Parse(values[i++]);
                    }
                    else
                        m_ShowUsers = false;

                    if (version >= Convert.ToInt32(VERSION0004))
                    {
                        m_SecurityVersion = Convert.ToInt32(values[i++]);

                        m_securityUserName = values[i++];
                        m_securityPassword = values[i++];
                        m_securityTenant = values[i++];
                    }
                    else
                    {
                        m_SecurityVersion = 0;

                        m_securityUserName = string.Empty;
                        m_securityPassword = string.Empty;
                        m_securityTenant = string.Empty;
                    }

                    // Version 0005 added the two application names at the end of the data.
                    if (version >= Convert.ToInt32(VERSION0005))
                    {
                        m_casApplicationName = values[i++];
                        m_casSecurityApplicationName = values[i++];
                    }
                    else
                    {
                        m_casApplicationName = CAS_APPLICATION_NAME_DEFAULT;
                        m_casSecurityApplicationName = SECURITY_APPLICATION_NAME_DEFAULT;
                    }
                }
            }
        }

        #endregion Methods
    }
}
