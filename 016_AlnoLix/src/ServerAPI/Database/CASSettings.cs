/*
 * Holds the CAS server, broker, LDAP and security settings as trimmed strings and flags, and
 * builds URLs and a DirectoryServices flag set from them. Serialize writes every field in a fixed
 * order, each followed by a carriage return, between a header with the version and a closing
 * FINISH marker. Deserialize reads the same positions back. Fields added after version 0001 are
 * read only when the stored version number is high enough; otherwise they get defaults. Adding a
 * field therefore means appending it at the same place in both methods and raising VERSION.
 */
using System;
using System.DirectoryServices;
using System.Text;

namespace AlnoLix.ServerAPI.Database
{
    /// <summary>
    /// this object holds all information needed to build up the connection to the cas server
    /// </summary>
    public class CASSettings
    {
        /// <summary>
        /// Separates every serialized field. A value that itself contains a carriage return would
        /// split into two fields on Deserialize and shift every later field by one position.
        /// </summary>
        internal const char DELIMITER = '\r';
        /// <summary>
        /// Splits m_securityTenant into a key before the colon and a label after it.
        /// </summary>
        internal const char TENANT_DELIMITER = ':';

        /// <summary>
        /// Always the first serialized field. Deserialize leaves the object unchanged when the
        /// first field differs from this.
        /// </summary>
        internal const string HEADER = "DORVEREN-SSO";
        internal const string VERSION0001 = "0001";
        internal const string VERSION0002 = "0002";
        internal const string VERSION0003 = "0003";
        internal const string VERSION0004 = "0004";
        /// <summary>
        /// The version Serialize writes. Referencing VERSION0005 before its declaration is allowed
        /// because C# constants are resolved by dependency, not by textual order.
        /// </summary>
        internal const string VERSION = VERSION0005;
        internal const string VERSION0005 = "0005";
        /// <summary>
        /// Appended last with no delimiter after it. Deserialize never reads it.
        /// </summary>
        internal const string FINISH = "FINISH";

        /// <summary>
        /// Both names are also restored by Deserialize when the stored version is below 0005.
        /// </summary>
        private const string SECURITY_APPLICATION_NAME_DEFAULT = "PMSecurity";
        private const string CAS_APPLICATION_NAME_DEFAULT = "cas";

        #region Private member variables

        /// <summary>
        /// These defaults hold until a setter or Deserialize replaces them. Deserialize assigns the
        /// fields directly, so its values bypass the trimming the setters do.
        /// </summary>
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
        
        /// <summary>
        /// While this is true, AuthenticationTypes returns None no matter which of the other flags
        /// are set.
        /// </summary>
        private bool m_authNone=true;
        private bool m_authSecure=false;
        private bool m_authSSL = false;
        private bool m_authReadonlyServer = false;
        private bool m_authAnonymous = false;
        private bool m_authFastBind = false;
        private bool m_authSigning = false;
        private bool m_authSealing = false;
        private bool m_authDelegation = false;
        private bool m_authServerBind = false;
        
        /// <summary>
        /// Kept as an int so that Serialize writes the number. The default is TicketReceptor (1),
        /// but Deserialize of data older than 0002 sets CasBroker (0) instead.
        /// </summary>
        private int m_BrokerType= (int)BrokerTypeEnum.TicketReceptor;
        private bool m_ShowUsers=false;
        /// <summary>
        /// Kept as an int, starting at 0, and written as a number by Serialize; the property casts
        /// it to and from SecurityVersionEnum.
        /// </summary>
        private int m_SecurityVersion = 0;
        private string m_securityUserName=string.Empty;
        private string m_securityPassword = string.Empty;
        /// <summary>
        /// Stores tenant key and label together as "key:label"; see SecurityTenantKey and
        /// SecurityTenantLabel.
        /// </summary>
        private string m_securityTenant = string.Empty;

        #endregion

        #region Property Implementation

        /// <summary>
        /// Like every string setter here, it trims the value, so passing null throws
        /// NullReferenceException.
        /// </summary>
        public string CasProtocol
        {
            get { return m_casProtocol; }
            set { m_casProtocol = value.Trim(); }
        }

        public string CasServerName
        {
            get { return m_casServerName; }
            set { m_casServerName = value.Trim(); }
        }

        public string CasApplicationName
        {
            get { return m_casApplicationName; }
            set { m_casApplicationName = value.Trim(); }
        }

        public string CasPort
        {
            get { return m_casPort; }
            set { m_casPort = value.Trim(); }
        }

        public string CasAddress
        {
            get 
            {
                const string s = "{0}://{1}:{2}";
                return string.Format(s, m_casProtocol, m_casServerName, m_casPort);
            }
        }

        public string CasApplicationAddress
        {
            get
            {
                return string.Format("{0}/{1}", CasAddress, m_casApplicationName);
            }
        }

        public string CasBrokerProtocol
        {
            get { return m_casBrokerProtocol; }
            set { m_casBrokerProtocol = value.Trim(); }
        }

        public string CasBrokerServerName
        {
            get { return m_casBrokerServerName; }
            set { m_casBrokerServerName = value.Trim(); }
        }

        public string CasSecurityApplicationName
        {
            get { return m_casSecurityApplicationName; }
            set { m_casSecurityApplicationName = value.Trim(); }
        }

        public string CasBrokerPort
        {
            get { return m_casBrokerPort; }
            set { m_casBrokerPort = value.Trim(); }
        }

        /// <summary>
        /// Same pattern as CasAddress but built from the broker fields, with no application
        /// segment.
        /// </summary>
        public string CasBrokerAddress
        {
            get
            {
                const string s = "{0}://{1}:{2}";
                return string.Format(s, m_casBrokerProtocol, m_casBrokerServerName, m_casBrokerPort);
            }
        }

        public string LdapServerName
        {
            get { return m_ldapServerName; }
            set { m_ldapServerName = value.Trim(); }
        }

        public string LdapPort
        {
            get { return m_ldapPort; }
            set { m_ldapPort = value.Trim(); }
        }

        public string RootEntryDN
        {
            get { return m_rootEntryDN; }
            set { m_rootEntryDN = value.Trim(); }
        }

        public string LdapFullAddress
        {
            get 
            {
                const string s = "LDAP://{0}:{1}/{2}";
                return string.Format(s, m_ldapServerName, m_ldapPort, m_rootEntryDN); 
            }
        }

        public string LdapSmallAddress
        {
            get
            {
                const string s = "LDAP://{0}:{1}";
                return string.Format(s, m_ldapServerName, m_ldapPort);
            }
        }
        
        public string LdapUserName
        {
            get { return m_ldapUserName; }
            set { m_ldapUserName = value.Trim(); }
        }

        public string LdapPassword
        {
            get { return m_ldapPassword; }
            set { m_ldapPassword = value.Trim(); }
        }

        public bool AuthNone
        {
            get { return m_authNone; }
            set { m_authNone = value; }
        }

        public bool AuthSecure
        {
            get { return m_authSecure; }
            set { m_authSecure = value; }
        }

        public bool AuthSSL
        {
            get { return m_authSSL; }
            set { m_authSSL = value; }
        }

        public bool AuthReadonlyServer
        {
            get { return m_authReadonlyServer; }
            set { m_authReadonlyServer = value; }
        }
        
        public bool AuthAnonymous
        {
            get { return m_authAnonymous; }
            set { m_authAnonymous = value; }
        }

        public bool AuthFastBind
        {
            get { return m_authFastBind; }
            set { m_authFastBind = value; }
        }

        public bool AuthSigning
        {
            get { return m_authSigning; }
            set { m_authSigning = value; }
        }

        public bool AuthSealing
        {
            get { return m_authSealing; }
            set { m_authSealing = value; }
        }

        public bool AuthDelegation
        {
            get { return m_authDelegation; }
            set { m_authDelegation = value; }
        }

        public bool AuthServerBind
        {
            get { return m_authServerBind; }
            set { m_authServerBind = value; }
        }

        /// <summary>
        /// ORs one System.DirectoryServices flag per set field; AuthSSL maps to Encryption.
        /// Example: AuthNone false with AuthSecure and AuthSSL true gives Secure | Encryption. With
        /// AuthNone true the result is None.
        /// </summary>
        public AuthenticationTypes AuthenticationTypes
        {
            get
            {
                AuthenticationTypes types = AuthenticationTypes.None;
                if (!m_authNone)
                {
                    if (m_authSecure) types |= AuthenticationTypes.Secure;

                    if (m_authSSL) types |= AuthenticationTypes.Encryption;

                    if (m_authReadonlyServer) types |= AuthenticationTypes.ReadonlyServer;

                    if (m_authAnonymous) types |= AuthenticationTypes.Anonymous;

                    if (m_authFastBind) types |= AuthenticationTypes.FastBind;

                    if (m_authSigning) types |= AuthenticationTypes.Signing;

                    if (m_authSealing) types |= AuthenticationTypes.Sealing;

                    if (m_authDelegation) types |= AuthenticationTypes.Delegation;

                    if (m_authServerBind) types |= AuthenticationTypes.ServerBind;
                }
                return types;
            }
        }

        /// <summary>
        /// A plain cast, so an unlisted number read by Deserialize comes back as an undefined enum
        /// value rather than an error.
        /// </summary>
        public BrokerTypeEnum BrokerType
        {
            get { return (BrokerTypeEnum)m_BrokerType; }
            set { m_BrokerType = (int)value; }
        }

        public bool ShowUsers
        {
            get { return m_ShowUsers; }
            set { m_ShowUsers = value; }
        }
        
        public SecurityVersionEnum SecurityVersion
        {
            get { return (SecurityVersionEnum)m_SecurityVersion; }
            set { m_SecurityVersion = (int)value; }
        }
        
        public string SecurityUserName
        {
            get { return m_securityUserName; }
            set { m_securityUserName = value.Trim(); }
        }

        public string SecurityPassword
        {
            get { return m_securityPassword; }
            set { m_securityPassword = value.Trim(); }
        }

        /// <summary>
        /// string.Split always returns at least one element, so the getter returns the text before
        /// the first colon, or the whole string when there is no colon. For example, "acme:Acme
        /// Corp" gives "acme", and an empty tenant gives "".
        /// </summary>
        public string SecurityTenantKey
        {
            get 
            {
                string[] array = m_securityTenant.Split(TENANT_DELIMITER);
                if (array.GetLength(0) > 0)
                {
                    return array[0];
                }
                return string.Empty; 
            }
            // Replaces the key and keeps the label only when the split gives exactly two parts.
            // For example, "old:Label" with " new " becomes "new:Label", an empty tenant becomes
            // "new:", and "a:b:c" becomes "new:", dropping everything after the key.
            set 
            {
                string[] array = m_securityTenant.Split(TENANT_DELIMITER);
                if (array.GetLength(0) <= 0)
                {
                    array = new string[1];
                }
                array[0] = value.Trim();
                string newValue = array[0] + TENANT_DELIMITER;
                if (array.GetLength(0) == 2)
                {
                    newValue += array[1];
                }
                m_securityTenant = newValue; 
            }
        }

        /// <summary>
        /// Returns the label only for exactly two parts: "acme:Acme Corp" gives "Acme Corp", while
        /// "acme" and "a:b:c" both give "".
        /// </summary>
        public string SecurityTenantLabel
        {
            get 
            {
                string[] array = m_securityTenant.Split(TENANT_DELIMITER);
                if (array.GetLength(0) == 2)
                {
                    return array[1];
                }
                return string.Empty; 
            }
            // Split always yields at least one element, so this keeps the text before the first
            // colon as the key. For example, "acme:Old" with "New" becomes "acme:New", and an
            // empty tenant becomes ":New".
            set
            {
                string[] array = m_securityTenant.Split(TENANT_DELIMITER);
                if (array.GetLength(0) >= 1)
                {
                    m_securityTenant = array[0] + TENANT_DELIMITER + value.Trim();
                    return;
                }
                m_securityTenant = TENANT_DELIMITER + value.Trim();
            }
        }
        #endregion

        #region Serializion
        /// <summary>
        /// This function is reponsible for serializing this object
        /// </summary>
        public string Serialize()
        {
            // Field order here is the storage format: Deserialize reads by position, so any
            // reordering corrupts every later field. Booleans are written with ToString as "True"
            // or "False", which bool.Parse reads back.
            StringBuilder sw = new StringBuilder();

            // Header
            sw.Append(HEADER + DELIMITER);

            // Version
            sw.Append(VERSION +DELIMITER);

            // Authentication Flags
            sw.Append(m_authNone.ToString()           + DELIMITER);
            sw.Append(m_authSecure.ToString()         + DELIMITER);
            sw.Append(m_authSSL.ToString()            + DELIMITER);
            sw.Append(m_authReadonlyServer.ToString() + DELIMITER);
            sw.Append(m_authAnonymous.ToString()      + DELIMITER);
            sw.Append(m_authFastBind.ToString()       + DELIMITER);
            sw.Append(m_authSigning.ToString()        + DELIMITER);
            sw.Append(m_authSealing.ToString()        + DELIMITER);
            sw.Append(m_authDelegation.ToString()     + DELIMITER);
            sw.Append(m_authServerBind.ToString()     + DELIMITER);
            
            // LDAP Server Infornation
            sw.Append(m_ldapServerName  + DELIMITER);
            sw.Append(m_ldapPort        + DELIMITER);
            sw.Append(m_rootEntryDN     + DELIMITER);
            sw.Append(m_ldapUserName    + DELIMITER);
            sw.Append(m_ldapPassword    + DELIMITER);

            // Cas Information
            sw.Append(m_casServerName   + DELIMITER);
            sw.Append(m_casPort         + DELIMITER);
            sw.Append(m_casProtocol     + DELIMITER);
            sw.Append(m_casBrokerServerName + DELIMITER);
            sw.Append(m_casBrokerPort + DELIMITER);
            sw.Append(m_casBrokerProtocol + DELIMITER);
            // Written as its number. Data at version 0002 and above contains this field.
            sw.Append(m_BrokerType.ToString() + DELIMITER);
            
            // Users
            sw.Append(m_ShowUsers.ToString() + DELIMITER);

            // Security
            sw.Append(m_SecurityVersion.ToString() + DELIMITER);
            // The four security fields (version, user, password, tenant) first appear in version
            // 0004 data.
            sw.Append(m_securityUserName.ToString() + DELIMITER);
            sw.Append(m_securityPassword.ToString() + DELIMITER);
            sw.Append(m_securityTenant.ToString() + DELIMITER);

            // Application Name
            sw.Append(m_casApplicationName + DELIMITER);

            // Security Application Name
            sw.Append(m_casSecurityApplicationName + DELIMITER);

            // Finish
            sw.Append(FINISH);
            
            // With default settings the output starts with the header, then "0005", then "True"
            // and nine "False" entries for the authentication flags.
            return sw.ToString();
        }

        /// <summary>
        /// This function is reponsible for deserializing this object
        /// </summary>
        public void Deserialize(string value)
        {
            // Needs more than two parts, otherwise nothing changes. A field that is missing throws
            // IndexOutOfRangeException, and a malformed boolean or number throws FormatException.
            // Fields assigned before the failure keep their new values.
            string[] array = value.Split(DELIMITER);
            if (array.Length > 2)
            {
                // Each read advances index by one, so the reads must mirror Serialize field for
                // field.
                int index = 0;
                // Header
                string header = array[index++];

                // Any other first field, for example text from a different format, is ignored
                // silently and the current values stay.
                if (header == HEADER)
                {
                    // Version
                    int versionid = System.Convert.ToInt32(array[index++]);

                    // Authentication Flags
                    m_authNone = bool.Parse(array[index++]);
                    m_authSecure = bool.Parse(array[index++]);
                    m_authSSL = bool.Parse(array[index++]);
                    m_authReadonlyServer = bool.Parse(array[index++]);
                    m_authAnonymous = bool.Parse(array[index++]);
                    m_authFastBind = bool.Parse(array[index++]);
                    m_authSigning = bool.Parse(array[index++]);
                    m_authSealing = bool.Parse(array[index++]);
                    m_authDelegation = bool.Parse(array[index++]);
                    m_authServerBind = bool.Parse(array[index++]);
            
                    // LDAP Server Infornation
                    m_ldapServerName = array[index++];
                    m_ldapPort = array[index++];
                    m_rootEntryDN = array[index++];
                    m_ldapUserName = array[index++];
                    m_ldapPassword = array[index++];

                    // CAS Server Information
                    m_casServerName = array[index++];
                    m_casPort = array[index++];
                    m_casProtocol = array[index++];
                    m_casBrokerServerName = array[index++];
                    m_casBrokerPort = array[index++];
                    m_casBrokerProtocol = array[index++];
                    // Example: data stored as "0001" parses to 1, which is below 2, so no broker
                    // field is read and BrokerType becomes CasBroker instead of the constructor
                    // default TicketReceptor.
                    if (versionid >= System.Convert.ToInt32(VERSION0002))
                    {
                        m_BrokerType = System.Convert.ToInt32(array[index++]);
                    }
                    else
                    {
                        m_BrokerType = (int)BrokerTypeEnum.CasBroker;
                    }
                    // Users
                    if (versionid >= System.Convert.ToInt32(VERSION0003))
                    {
                        // The ShowUsers flag exists only from version 0003; older data resets it
                        // to false.
                        m_ShowUsers = bool.Parse(array[index++]);
                    }
                    else
                    {
                        m_ShowUsers = false;
                    }
                    // Security
                    if (versionid >= System.Convert.ToInt32(VERSION0004))
                    {
                        // Version 0004 added these four fields. They are read in the same order
                        // Serialize writes them.
                        m_SecurityVersion = System.Convert.ToInt32(array[index++]);
                        m_securityUserName = array[index++];
                        m_securityPassword = array[index++];
                        m_securityTenant = array[index++];
                    }
                    else
                    {
                        // Older data resets these fields rather than keeping whatever the object
                        // held before the call.
                        m_SecurityVersion = (int)SecurityVersionEnum.None;
                        m_securityUserName = string.Empty;
                        m_securityPassword = string.Empty;
                        m_securityTenant = string.Empty;
                    }
                    // Application and Security Application Name
                    if (versionid >= System.Convert.ToInt32(VERSION0005))
                    {
                        // Version 0005 data carries both application names; older data restores
                        // "cas" and "PMSecurity".
                        m_casApplicationName = array[index++];
                        m_casSecurityApplicationName = array[index++];
                    }
                    else
                    {
                        m_casApplicationName = CAS_APPLICATION_NAME_DEFAULT;
                        m_casSecurityApplicationName = SECURITY_APPLICATION_NAME_DEFAULT;
                    }
                }
            }
        }

        #endregion
    }
}
