using System;
using System.Text;
using System.DirectoryServices;
using System.Data.SqlClient;
using Oracle.DataAccess.Client;

namespace AlnoLix.ServerAPI.Database
{
    /// <summary>
    /// Caching class to share information about CAS/LDAP
    /// Settings, shared between Workspace Builder and Server Manager
    /// </summary>
    public class CASSettings
    {
        /// <summary>
        /// CAS Protocol
        /// http/https
        /// </summary>
        private string m_casProtocol = "HTTPS";

        /// <summary>
        /// CAS Server name
        /// IP address or DNS name
        /// </summary>
        private string m_casServerName = String.Empty;

        /// <summary>
        /// Application path appended after CasAddress by CasApplicationAddress; setter trims, so
        /// surrounding blanks never reach the address.
        /// </summary>
        private string m_casApplicationName = "cas";

        /// <summary>
        /// CAS Server port
        /// </summary>
        private string m_casPort = "8443";

        /// <summary>
        /// CAS Broker protocol
        /// http/https
        /// </summary>
        private string m_casBrokerProtocol = "HTTPS";

        /// <summary>
        /// CAS Broker server name
        /// IP address or DNS name
        /// </summary>
        private string m_casBrokerServerName = String.Empty;

        /// <summary>
        /// Security application name; stored in the serialized text only from format 0005 on, older
        /// texts fall back to the default.
        /// </summary>
        private string m_casSecurityApplicationName = "PMSecurity";

        /// <summary>
        /// CAS Broker port
        /// </summary>
        private string m_casBrokerPort = "8443";

        /// <summary>
        /// LDAP server name
        /// </summary>
        private string m_ldapServerName = String.Empty;

        /// <summary>
        /// LDAP port
        /// </summary>
        private string m_ldapPort = "389";

        /// <summary>
        /// LDAP server root node (base DN), e.g. dc=dorveren,dc=com
        /// </summary>
        private string m_rootEntryDN = "dc=dorveren,dc=com";

        /// <summary>
        /// LDAP server user name
        /// </summary>
        private string m_ldapUserName = String.Empty;

        /// <summary>
        /// LDAP server user password
        /// </summary>
        private string m_ldapPassword = String.Empty;

        /// <summary>
        /// is authentication type = None
        /// </summary>
        private bool m_authNone = true;

        /// <summary>
        /// is authentication type = Secure
        /// </summary>
        private bool m_authSecure;

        /// <summary>
        /// is authentication type = SSL
        /// </summary>
        private bool m_authSSL;

        /// <summary>
        /// is authentication type = ReadonlyServer
        /// </summary>
        private bool m_authReadonlyServer;

        /// <summary>
        /// is authentication type = Anonymous
        /// </summary>
        private bool m_authAnonymous;

        /// <summary>
        /// is authentication type = FastBind
        /// </summary>
        private bool m_authFastBind;

        /// <summary>
        /// is authentication type = Signing
        /// </summary>
        private bool m_authSigning;

        /// <summary>
        /// is authentication type = Sealing
        /// </summary>
        private bool m_authSealing;

        /// <summary>
        /// is authentication type = Delegation
        /// </summary>
        private bool m_authDelegation;

        /// <summary>
        /// is authentication type = ServerBind
        /// </summary>
        private bool m_authServerBind;

        /// <summary>
        /// Kept as int so it serializes as a plain number; BrokerType casts to and from
        /// BrokerTypeEnum. Texts older than 0002 load it as 0, not this default of 1.
        /// </summary>
        private int m_BrokerType = 1;

        private bool m_ShowUsers;
        /// <summary>
        /// Stored as int and written as a number; texts older than 0004 load it as 0.
        /// </summary>
        private int m_SecurityVersion;
        private string m_securityUserName = string.Empty;
        private string m_securityPassword = string.Empty;

        /// <summary>
        /// format [key]:[displayName]
        /// </summary>
        private string m_securityTenant = string.Empty;

        /// <summary>
        /// what network protocol is used for CAS
        /// </summary>
        public string CasProtocol
        {
            // Every string setter trims its value, so passing null throws NullReferenceException
            // rather than storing null.
            set { m_casProtocol = value.Trim(); }
            get { return m_casProtocol; }
        }

        /// <summary>
        /// CAS server DNS name or IP address
        /// </summary>
        public string CasServerName
        {
            set { m_casServerName = value.Trim(); }
            get { return m_casServerName; }
        }

        public string CasApplicationName
        {
            set { m_casApplicationName = value.Trim(); }
            get { return m_casApplicationName; }
        }

        /// <summary>
        /// CAS server port for the network protocol
        /// </summary>
        public string CasPort
        {
            set { m_casPort = value.Trim(); }
            get { return m_casPort; }
        }

        /// <summary>
        /// CAS service address for Workspace Builder (CAS/cas)
        /// </summary>
        public string CasAddress
        {
            get
            {
                string sFormatString = "{0}://{1}:{2}";
                return string.Format(sFormatString, m_casProtocol, m_casServerName, m_casPort);
            }
        }

        /// <summary>
        /// CAS service address for Workspace Builder (CAS/cas)
        /// </summary>
        public string CasApplicationAddress
        {
            get
            {
                string sFormatString = "{0}/{1}";
                return string.Format(sFormatString, CasAddress, m_casApplicationName);
            }
        }


        /// <summary>
        /// what network protocol is used for CAS Broker
        /// </summary>
        public string CasBrokerProtocol
        {
            set { m_casBrokerProtocol = value.Trim(); }
            get { return m_casBrokerProtocol; }
        }

        /// <summary>
        /// CAS Broker server DNS name or IP address
        /// </summary>
        public string CasBrokerServerName
        {
            set { m_casBrokerServerName = value.Trim(); }
            get { return m_casBrokerServerName; }
        }

        public string CasSecurityApplicationName
        {
            set { m_casSecurityApplicationName = value.Trim(); }
            get { return m_casSecurityApplicationName; }
        }

        /// <summary>
        /// CAS Broker server port for the network protocol
        /// </summary>
        public string CasBrokerPort
        {
            set { m_casBrokerPort = value.Trim(); }
            get { return m_casBrokerPort; }
        }

        /// <summary>
        /// CAS service address (PMSecurity/services)
        /// </summary>
        public string CasBrokerAddress
        {
            get
            {
                string sFormatString = "{0}://{1}:{2}";
                return string.Format(sFormatString, m_casBrokerProtocol, m_casBrokerServerName, m_casBrokerPort);
            }
        }


        /// <summary>
        /// LDAP server DNS name or IP address
        /// </summary>
        public string LdapServerName
        {
            set { m_ldapServerName = value.Trim(); }
            get { return m_ldapServerName; }
        }

        /// <summary>
        /// LDAP server port
        /// </summary>
        public string LdapPort
        {
            set { m_ldapPort = value.Trim(); }
            get { return m_ldapPort; }
        }

        /// <summary>
        /// LDAP server root node (base DN), e.g. dc=dorveren,dc=com
        /// </summary>
        public string RootEntryDN
        {
            set { m_rootEntryDN = value.Trim(); }
            get { return m_rootEntryDN; }
        }

        public string LdapFullAddress
        {
            get
            {
                string sFormatString = "LDAP://{0}:{1}/{2}";
                return string.Format(sFormatString, m_ldapServerName, m_ldapPort, m_rootEntryDN);
            }
        }

        public string LdapSmallAddress
        {
            get
            {
                // Same as LdapFullAddress without the base DN, for binding at the server root.
                string sFormatString = "LDAP://{0}:{1}";
                return string.Format(sFormatString, m_ldapServerName, m_ldapPort);
            }
        }

        /// <summary>
        /// LDAP server user name (used for Workspace Writer work, for search Users in LDAP)
        /// </summary>
        public string LdapUserName
        {
            set { m_ldapUserName = value.Trim(); }
            get { return m_ldapUserName; }
        }

        /// <summary>
        /// LDAP server user password (used for Workspace Writer work, for search Users in LDAP)
        /// </summary>
        public string LdapPassword
        {
            // The password is trimmed too, so leading or trailing spaces in it are lost.
            set { m_ldapPassword = value.Trim(); }
            get { return m_ldapPassword; }
        }

        /// <summary>
        /// is authentication type = None
        /// </summary>
        public bool AuthNone
        {
            set{m_authNone = value;}
            get { return m_authNone; }
        }

        /// <summary>
        /// is authentication type = Secure
        /// </summary>
        public bool AuthSecure
        {
            set { m_authSecure = value; }
            get { return m_authSecure; }
        }

        /// <summary>
        /// is authentication type = SSL
        /// </summary>
        public bool AuthSSL
        {
            set { m_authSSL = value; }
            get { return m_authSSL; }
        }

        /// <summary>
        /// is authentication type = ReadonlyServer
        /// </summary>
        public bool AuthReadonlyServer
        {
            set { m_authReadonlyServer = value; }
            get { return m_authReadonlyServer; }
        }

        /// <summary>
        /// is authentication type = Anonymous
        /// </summary>
        public bool AuthAnonymous
        {
            set { m_authAnonymous = value; }
            get { return m_authAnonymous; }
        }

        /// <summary>
        /// is authentication type = FastBind
        /// </summary>
        public bool AuthFastBind
        {
            set { m_authFastBind = value; }
            get { return m_authFastBind; }
        }

        /// <summary>
        /// is authentication type = Signing
        /// </summary>
        public bool AuthSigning
        {
            set { m_authSigning = value; }
            get { return m_authSigning; }
        }

        /// <summary>
        /// is authentication type = Sealing
        /// </summary>
        public bool AuthSealing
        {
            set { m_authSealing = value; }
            get { return m_authSealing; }
        }

        /// <summary>
        /// is authentication type = Delegation
        /// </summary>
        public bool AuthDelegation
        {
            set { m_authDelegation = value; }
            get { return m_authDelegation; }
        }

        /// <summary>
        /// is authentication type = ServerBind
        /// </summary>
        public bool AuthServerBind
        {
            set { m_authServerBind = value; }
            get { return m_authServerBind; }
        }

        /// <summary>
        /// Return LDAP authentication type as a flag
        /// </summary>
        public AuthenticationTypes AuthenticationTypes
        {
            get
            {
                AuthenticationTypes oAuthenticationTypes = AuthenticationTypes.None;

                // AuthNone overrides every other flag: while it is true the result is None
                // whatever the others hold.
                if (!m_authNone)
                {
                    if (m_authSecure)
                        oAuthenticationTypes = oAuthenticationTypes | AuthenticationTypes.Secure;

                    // The SSL flag maps to AuthenticationTypes.Encryption, which is the SSL bit.
                    if (m_authSSL)
                        oAuthenticationTypes = oAuthenticationTypes | AuthenticationTypes.Encryption;

                    if (m_authReadonlyServer)
                        oAuthenticationTypes = oAuthenticationTypes | AuthenticationTypes.ReadonlyServer;

                    if (m_authAnonymous)
                        oAuthenticationTypes = oAuthenticationTypes | AuthenticationTypes.Anonymous;

                    if (m_authFastBind)
                        oAuthenticationTypes = oAuthenticationTypes | AuthenticationTypes.FastBind;

                    if (m_authSigning)
                        oAuthenticationTypes = oAuthenticationTypes | AuthenticationTypes.Signing;

                    if (m_authSealing)
                        oAuthenticationTypes = oAuthenticationTypes | AuthenticationTypes.Sealing;

                    if (m_authDelegation)
                        oAuthenticationTypes = oAuthenticationTypes | AuthenticationTypes.Delegation;

                    if (m_authServerBind)
                        oAuthenticationTypes = oAuthenticationTypes | AuthenticationTypes.ServerBind;
                }
                
                return oAuthenticationTypes;
            }
        }

        /// <summary>
        /// Server Manuger usage only 
        /// UI
        /// </summary>
        public BrokerTypeEnum BrokerType
        {
            // No range check; any enum value is stored, and an unknown int read back casts to an
            // undefined BrokerTypeEnum value.
            set { m_BrokerType = (int)value; }
            get { return (BrokerTypeEnum)m_BrokerType; }
        }

        /// <summary>
        /// Server Manuger usage only 
        /// UI
        /// </summary>
        public bool ShowUsers
        {
            set { m_ShowUsers = value; }
            get { return m_ShowUsers; }
        }

        /// <summary>
        /// Server Manuger usage only 
        /// UI
        /// </summary>
        public SecurityVersionEnum SecurityVersion
        {
            set { m_SecurityVersion = (int)value; }
            get { return (SecurityVersionEnum)m_SecurityVersion; }
        }

        /// <summary>
        /// Server Manuger usage only 
        /// UI
        /// </summary>
        public string SecurityUserName
        {
            set { m_securityUserName = value.Trim(); }
            get { return m_securityUserName; }
        }

        /// <summary>
        /// Server Manuger usage only 
        /// UI
        /// </summary>
        public string SecurityPassword
        {
            set { m_securityPassword = value.Trim(); }
            get { return m_securityPassword; }
        }

        /// <summary>
        /// Server Manuger usage only 
        /// UI
        /// </summary>
        public string SecurityTenantKey
        {
            set
            {
                // m_securityTenant holds "key:label". Split on an empty string still returns one
                // element, so index 0 always exists.
                string[] aStrings = m_securityTenant.Split(TENANT_DELIMITER);

                // Split never returns an empty array, so this branch does not run in practice.
                if (aStrings.GetLength(0) <= 0) aStrings = new string[1];
                aStrings[0] = value.Trim();

                string security = aStrings[0] + TENANT_DELIMITER;
                // With three or more parts (a label containing ':') only the second part is kept,
                // so the rest of the label is dropped.
                if (aStrings.GetLength(0) == 2) security += aStrings[1];

                m_securityTenant = security;
            }
            get
            {
                string[] aStrings = m_securityTenant.Split(TENANT_DELIMITER);

                if (aStrings.GetLength(0) > 0)
                    return aStrings[0];
                return string.Empty;
            }
        }

        /// <summary>
        /// Server Manuger usage only 
        /// UI
        /// </summary>
        public string SecurityTenantLabel
        {
            set
            {
                string[] aStrings = m_securityTenant.Split(TENANT_DELIMITER);
                // Split always yields at least one part, so the key is kept and only the label is
                // replaced. Example: "k1:Old" with "New" gives "k1:New".
                if( aStrings.GetLength(0) >=1 )
                    m_securityTenant = aStrings[0] + TENANT_DELIMITER + value.Trim();
                else
                    m_securityTenant = TENANT_DELIMITER + value.Trim();
            }
            get
            {
                string[] aStrings = m_securityTenant.Split(TENANT_DELIMITER);

                // Requires exactly two parts; a label that itself contains ':' reads back as
                // empty.
                if (aStrings.GetLength(0) == 2)
                    return aStrings[1];

                return string.Empty;
            }
        }

        /// <summary>
        ///  Version number in serialization
        ///  don't linked with Version.cs file, updated manualy
        /// </summary>
        internal const string HEADER = "DORVEREN-SSO";
        /// <summary>
        /// Each older version constant gates a block of fields in Deserialize; a new field must get
        /// a new version and be appended after the last one.
        /// </summary>
        internal const string VERSION0001 = "0001";
        internal const string VERSION0002 = "0002";
        internal const string VERSION0003 = "0003";
        internal const string VERSION0004 = "0004";
        /// <summary>
        /// Must equal the highest VERSIONxxxx, since Serialize writes this and Deserialize reads
        /// fields up to it.
        /// </summary>
        internal const string VERSION = "0005";
        internal const string VERSION0005 = "0005";
        internal const string FINISH = "FINISH";

        /// <summary>
        /// Fields are separated by carriage return, so any value containing '\r' shifts every later
        /// field on reading.
        /// </summary>
        internal const char DELIMITER = '\r';
        internal const char TENANT_DELIMITER = ':';
        const string SECURITY_APPLICATION_NAME_DEFAULT = "PMSecurity";
        const string CAS_APPLICATION_NAME_DEFAULT = "cas";


        /// <summary>
        /// Serialize itself to the string
        /// </summary>
        /// <returns>serialized string</returns>
        public string Serialize()
        {
            // Field order here must match Deserialize exactly; new fields go just before FINISH
            // and only under a new version.
            StringBuilder result = new StringBuilder();

            // write header
            result.Append(HEADER + DELIMITER);
            // write version
            result.Append(VERSION + DELIMITER);
            
            // write authentication flags
            result.Append(m_authNone.ToString() + DELIMITER);
            result.Append(m_authSecure.ToString() + DELIMITER);
            result.Append(m_authSSL.ToString() + DELIMITER);
            result.Append(m_authReadonlyServer.ToString() + DELIMITER);
            result.Append(m_authAnonymous.ToString() + DELIMITER);
            result.Append(m_authFastBind.ToString() + DELIMITER);
            result.Append(m_authSigning.ToString() + DELIMITER);
            result.Append(m_authSealing.ToString() + DELIMITER);
            result.Append(m_authDelegation.ToString() + DELIMITER);
            result.Append(m_authServerBind.ToString() + DELIMITER);

            // write LDAP data
            result.Append(m_ldapServerName + DELIMITER);
            result.Append(m_ldapPort + DELIMITER);
            result.Append(m_rootEntryDN + DELIMITER);
            result.Append(m_ldapUserName + DELIMITER);
            result.Append(m_ldapPassword + DELIMITER);
            
            // write CAS data
            result.Append(m_casServerName + DELIMITER);
            result.Append(m_casPort + DELIMITER);
            result.Append(m_casProtocol + DELIMITER);

            result.Append(m_casBrokerServerName + DELIMITER);
            result.Append(m_casBrokerPort + DELIMITER);
            result.Append(m_casBrokerProtocol + DELIMITER);

            result.Append(m_BrokerType.ToString() + DELIMITER);

            result.Append(m_ShowUsers.ToString() + DELIMITER);

            result.Append(m_SecurityVersion.ToString() + DELIMITER);
            result.Append(m_securityUserName.ToString() + DELIMITER);
            result.Append(m_securityPassword.ToString() + DELIMITER);
            result.Append(m_securityTenant.ToString() + DELIMITER);

            result.Append(m_casApplicationName + DELIMITER);
            result.Append(m_casSecurityApplicationName + DELIMITER);

            // FINISH ends the text; Deserialize does not read or check it.
            result.Append(FINISH);

            return result.ToString();
        }

        /// <summary>
        /// Deserialize itself from a string
        /// </summary>
        /// <param name="_value">serialized string</param>
        public void Deserialize(string _value)
        {
            // Texts with two or fewer fields, or without the header, are ignored and leave the
            // current values untouched.
            string[] strings = _value.Split(DELIMITER);
            if (strings.Length <= 2)
                return;

            int index = 0;
            string header = strings[index++];
            if (header != HEADER) 
                return;

            // Non-numeric version throws FormatException; a truncated text throws
            // IndexOutOfRangeException partway, leaving the earlier fields already overwritten.
            int version = Convert.ToInt32(strings[index++]);

            // read authentication flags
            m_authNone = Boolean.Parse(strings[index++]);
            // Values must be "True"/"False" as written by bool.ToString; anything else throws
            // FormatException.
            m_authSecure = Boolean.Parse(strings[index++]);
            m_authSSL = Boolean.Parse(strings[index++]);
            m_authReadonlyServer = Boolean.Parse(strings[index++]);
            m_authAnonymous = Boolean.Parse(strings[index++]);
            m_authFastBind = Boolean.Parse(strings[index++]);
            m_authSigning = Boolean.Parse(strings[index++]);
            m_authSealing = Boolean.Parse(strings[index++]);
            m_authDelegation = Boolean.Parse(strings[index++]);
            m_authServerBind = Boolean.Parse(strings[index++]);
            
            // read LDAP data
            m_ldapServerName = strings[index++];
            m_ldapPort = strings[index++];
            m_rootEntryDN = strings[index++];
            m_ldapUserName = strings[index++];
            m_ldapPassword = strings[index++];

            // read CAS data
            m_casServerName = strings[index++];
            m_casPort = strings[index++];
            m_casProtocol = strings[index++];

            m_casBrokerServerName = strings[index++];
            m_casBrokerPort = strings[index++];
            m_casBrokerProtocol = strings[index++];

            // Each later block is read only when the text's version is new enough; otherwise the
            // fields get fixed fallbacks, so older texts stay readable.
            if (version >= Convert.ToInt32(VERSION0002))
            {
                m_BrokerType = Convert.ToInt32(strings[index++]);
            }
            else
            {
                m_BrokerType = 0;
            }

            if (version >= Convert.ToInt32(VERSION0003))
            {
                m_ShowUsers = Boolean.Parse(strings[index++]);
            }
            else
            {
                m_ShowUsers = false;
            }

            if (version >= Convert.ToInt32(VERSION0004))
            {
                m_SecurityVersion = Convert.ToInt32(strings[index++]);
                m_securityUserName = strings[index++];
                m_securityPassword = strings[index++];
                m_securityTenant = strings[index++];
            }
            else
            {
                m_SecurityVersion = 0;
                m_securityUserName = string.Empty;
                m_securityPassword = string.Empty;
                m_securityTenant = string.Empty;
            }

            if (version >= Convert.ToInt32(VERSION0005))
            {
                m_casApplicationName = strings[index++];
                m_casSecurityApplicationName = strings[index++];
            }
            else 
            { // default values
                // Texts older than 0005 carry no application names, so the constants are used in
                // place of whatever the object held.
                m_casApplicationName = CAS_APPLICATION_NAME_DEFAULT;
                m_casSecurityApplicationName = SECURITY_APPLICATION_NAME_DEFAULT;
            }
        }
    }
}
