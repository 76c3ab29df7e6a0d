/*
 * Holds the identity and validity window of an authenticated user for server-side authorization
 * checks. One constructor builds a credentials ticket with a prefixed manual-user identifier. The
 * other builds a ticket from an SSO user and picks the authentication type from whether a Windows
 * account exists and whether custom groups were given. The expiration time is fixed at
 * construction as creation time plus the valid minutes, and IsExpired compares it with UtcNow.
 * AuthorizationObjects builds a new collection of user and group entries on each access.
 */
using System;
using System.Security.Principal;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

using ZalneZa.Common;

using ZalneZa.Repository.SsoApi;

namespace AlnoLix.Tools.SSO
{
    /// <summary>
    /// Authentication ticket class for server authentication
    /// </summary>
    public sealed class AuthenticationTicket
    {
        private string      m_ssoID                         = string.Empty;
        private AuthenticationTypeEnum m_enumAuthenticationType;
        private DateTime    m_creationDate;
        /// <summary>
        /// Expiration is derived once from this value in each constructor; changing it later would
        /// not move m_expirationDate.
        /// </summary>
        private long        m_validMinutes                  = 0;

        //IdentityUser
        private string      m_strRepository                 = string.Empty;
        private Guid        m_SsoProviderType               = Guid.Empty;
        /// <summary>
        /// Default provider user type and name. Only the user-based constructor replaces them, so
        /// credentials tickets keep these defaults.
        /// </summary>
        private Guid        m_SsoProviderUserType           = new Guid("CBDF3849-24F6-4162-A1CF-40820E174BFA");
        private string      m_SsoProviderUserTypeName       = "ManualUser";
        private string      m_sProviderTicket               = string.Empty;
        private string      m_strName                       = string.Empty;
        private string      m_strIdentifier                 = string.Empty;
        private string		m_strPassword			        = string.Empty;
        /// <summary>
        /// Only the credentials constructor assigns this, so user-based tickets keep the default
        /// 99999.
        /// </summary>
        private int         m_PasswordLifeTime              = 99999;
        private string      m_strCustomUserIdentifier       = string.Empty;

        private string[]    m_strAdditionParameters         = null;

        //Application context
        private string[]    m_strApplicationContexts        = null;

        //IdentityGroups
        private string[]    m_strGroups                     = null;
        private CustomGroups m_refCustomGroups              = null;

        private DateTime    m_expirationDate;

        private const string cstrUserPasswordPrefix         = "MU:";
        private const string cstrManualGroupPrefix          = "MG:";



        public const Int16 m_shtClassVersion                = 0;

        /// <summary>
        /// Credentials based authentication.
        /// </summary>
        public AuthenticationTicket(string ssoID,long validMinutes,DateTime creationDateTime,string strRepositoryName,
            string userName,string password,string[] userGroups,int passwordLifeTime,string[] appcontext)
        {
            // Credentials tickets always get the UserPassword type and a new empty CustomGroups,
            // so GetAuthoObjects adds no Windows groups for them.
            CheckRoleBasedSecurity();
            
            m_enumAuthenticationType    = AuthenticationTypeEnum.UserPassword;
            
            m_refCustomGroups           = new CustomGroups();

            m_ssoID                     = ssoID;
            m_validMinutes              = validMinutes;
            m_strRepository             = strRepositoryName;
            m_strName                   = userName;
            // The identifier carries the user-password prefix: user name admin gives identifier
            // MU:admin. Name keeps the bare user name.
            m_strIdentifier             = AuthenticationTicket.cstrUserPasswordPrefix + userName;
            m_strPassword               = password;
            // Stored as given; GetAuthoObjects iterates this array, so it must not be null when
            // AuthorizationObjects is read.
            m_strGroups                 = userGroups;
            m_PasswordLifeTime          = passwordLifeTime;

            m_creationDate              = creationDateTime;
            // For example, a creation time of 10:00 with 30 valid minutes expires at 10:30.
            // IsExpired compares against UtcNow, so the creation time needs to be in UTC.
            m_expirationDate            = m_creationDate.AddMinutes((double)m_validMinutes);
            
            m_strApplicationContexts    = appcontext;
        }


        /// <summary>
        /// User based authentication
        /// </summary>
        public AuthenticationTicket(string ssoID,long validMinutes,DateTime creationDateTime,string strRepositoryName,
            bool blnWindowsAccountExists,SsoUser User,CustomGroups custgroups,ArrayList alstGroups,
			string sProviderTicket,Guid SsoProviderUserType, string SsoProviderUserTypeName,string strPassword,
			string[] AdditionalParameters,string[] appcontext)
        {
            CheckRoleBasedSecurity();
            
            // No Windows account gives CustomGroups. With an account, any custom group gives
            // CustomUserAndGroups, otherwise CustomUser. custgroups is only read when an account
            // exists.
            if (!blnWindowsAccountExists)
            {
                m_enumAuthenticationType = AuthenticationTypeEnum.CustomGroups;
            }
            else
            {
                if (custgroups.Count > 0)
                {
                    m_enumAuthenticationType                    = AuthenticationTypeEnum.CustomUserAndGroups;
                }
                else
                {
                    m_enumAuthenticationType                    = AuthenticationTypeEnum.CustomUser;
                }
            }

            // Only this constructor upper-cases the SSO id; the credentials constructor stores it
            // unchanged.
            m_ssoID                                             = ssoID.ToUpper();
            m_validMinutes                                      = validMinutes;
            
            m_strRepository                                     = strRepositoryName;
            // The provider type id is converted through its string form into a Guid, so that
            // string must parse as a Guid.
            m_SsoProviderType                                   = new Guid(User.Provider.Type.Id.ToString());
            
			m_sProviderTicket									= sProviderTicket;
			m_SsoProviderUserType								= SsoProviderUserType;
			m_SsoProviderUserTypeName						    = SsoProviderUserTypeName;
            m_strName                                           = User.Name;
            m_strPassword										= strPassword;
			// A null password is stored as an empty string, so Password never returns null for
			// user-based tickets.
			if (m_strPassword==null)
			{
				m_strPassword									= String.Empty;
			}
            m_strIdentifier                                     = User.Identifier;
            m_strCustomUserIdentifier                           = User.Identifier;
            // ToArray(typeof(string)) throws if any list element is not a string.
            m_strGroups                                         = (string[])alstGroups.ToArray(typeof(string));
            
            m_refCustomGroups                                   = custgroups;

            m_creationDate                                      = creationDateTime;
            m_expirationDate                                    = m_creationDate.AddMinutes((double)m_validMinutes);

            m_strApplicationContexts                            = appcontext;
            m_strAdditionParameters                             = AdditionalParameters;
        }

        private void CheckRoleBasedSecurity()
        {            
        }

        /// <summary>
        /// Entries come in a fixed order. First the user entry: a manual user for UserPassword, a
        /// Windows user for CustomUser and CustomUserAndGroups, and no user entry for CustomGroups.
        /// Then manual groups, then custom groups as Windows groups.
        /// </summary>
        private AuthorizationObjectCollection GetAuthoObjects()
        {
            AuthorizationObjectCollection authObjects   = new AuthorizationObjectCollection();
            AuthorizationObject authObject              = null;

            if (this.m_enumAuthenticationType == AuthenticationTypeEnum.UserPassword)
            {
                authObject = new AuthorizationObject(m_strName,m_strIdentifier,AuthorizationObjectTypeEnum.ManualUser);
                authObjects.Add(authObject);
            }

            if (m_enumAuthenticationType == AuthenticationTypeEnum.CustomUser || m_enumAuthenticationType == AuthenticationTypeEnum.CustomUserAndGroups)
            {
                authObject = new AuthorizationObject(m_strName,m_strIdentifier,AuthorizationObjectTypeEnum.WindowsUser);
                authObjects.Add(authObject);
            }
            
            foreach (string g in m_strGroups)
            {
                // Manual group identifiers get the group prefix, so group Sales becomes MG:Sales
                // while its name stays Sales.
                authObject = new AuthorizationObject(g,AuthenticationTicket.cstrManualGroupPrefix + g,AuthorizationObjectTypeEnum.ManualGroup);
                authObjects.Add(authObject);
            }

            foreach (CustomGroup g in m_refCustomGroups)
            {
                authObject = new AuthorizationObject(g.Name,g.Identifier,AuthorizationObjectTypeEnum.WindowsGroup);
                authObjects.Add(authObject);
            }

            return authObjects;
        }

        public Guid SsoProviderType
        {
            get
            {
                return m_SsoProviderType;
            }
        }

        public Guid SsoProviderUserType
        {
            get
            {
                return m_SsoProviderUserType;
            }
        }

		public string SsoProviderUserTypeName
		{
			get
			{
				return m_SsoProviderUserTypeName;
			}
		}

        public string SsoProviderTicket
        {
            get
            {
                return m_sProviderTicket;
            }
            set
            {
                m_sProviderTicket = value;
            }
        }

        public DateTime CreationDateTime
        {
            get
            {
                return this.m_creationDate;
            }
        }

        public DateTime ExpirationDateTime
        {
            get
            {
                return this.m_expirationDate;
            }
        }

        public AuthenticationTypeEnum AuthenticationType
        {
            get
            {
                return this.m_enumAuthenticationType;
            }
        }

        public long ValidMinutes
        {
            get
            {
                return this.m_validMinutes;
            }
        }

        public string Repository
        {
            get
            {
                return this.m_strRepository;
            }
        }

        public string SsoID
        {
            get
            {
                return this.m_ssoID;
            }
        }

        public string Identifier
        {
            get
            {
                return m_strIdentifier;
            }
        }

        public string ShortName
        {
            get
            {
                // The hash depends on the full identifier, prefix included.
                return DWCryptography.Hash11(m_strIdentifier);
            }
        }

        public string Name
        {
            get
            {
                return m_strName;
            }
        }

        public string Password
        {
            get
            {
                return m_strPassword;
            }
        }
        /// <summary>
        /// Password life time in days
        /// </summary>
        public int PasswordLifeTime
        {
            get
            {
                return m_PasswordLifeTime;
            }
        }

        public string [] AdditionParameters
        {
            get
            {
                // Assigned only by the user based constructor; credential tickets return null.
                return m_strAdditionParameters;
            }
        }

        public string CustomIdentifier
        {
            get
            {
                return m_strCustomUserIdentifier;
            }
        }

        public CustomGroups CustomGroups
        {
            get
            {
                return m_refCustomGroups;
            }
        }

        public string[] Groups
        {
            get
            {
                return m_strGroups;
            }
        }

        public string [] ApplicationContexts
        {
            get
            {
                return m_strApplicationContexts;
            }            
        }

        public string ApplicationContext
        {
            get
            {
                StringBuilder builder = new StringBuilder();
                // Joins the contexts with ";", so {"A", "B"} gives "A;B" and an empty array gives
                // an empty string. A null array throws here.
                for (int i=0;i<m_strApplicationContexts.Length; i++)
                {
                    if (i>0)
                    {
                        builder.Append(";");
                    }
                    builder.Append(m_strApplicationContexts[i]);                    
                }
                return builder.ToString();
            }
        }

        public AuthorizationObjectCollection AuthorizationObjects
        {
            get
            {
                // Each read builds a new collection, so changes made to a returned collection are
                // not kept in the ticket.
                return GetAuthoObjects();
            }
        }

        public bool IsExpired
        {
            get
            {
                // Compare returns 0 at the exact expiration instant, so the ticket already counts
                // as expired at that moment.
                if (System.DateTime.Compare(System.DateTime.UtcNow,this.m_expirationDate) < 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
    }
    
}
