/*
 * Authenticates single-sign-on users and works out the group names and IDs they belong to, by
 * querying SSO tables through one DWCoreDataObject that each constructor creates and logs in with
 * an empty user account. Password logins read the SsoManualUser row, check account state and a
 * coded password, then follow SsoManualUserManualGroup links and IDParentManualGroup chains.
 * Custom-provider logins read SsoCustomUser, ask the provider which SsoCustomGroup rows match the
 * user, then follow the same kinds of manual-group links and parent chains. The collected IDs can
 * be passed to RegisterInternalUser, which logs the data object in again under that account. Every
 * filter is a string built by the private where-clause helpers, and long ID lists are queried in
 * batches of RETRIEVE_MAX_ROWS.
 */
namespace AlnoLix.SSO
{
    using AlnoLix.ServerAPI.Database;
    using AlnoLix.Tools;
    using AlnoLix.Tools.Configuration;
    using AlnoLix.Tools.Log;
    using AlnoLix.Tools.SSO;
    using AlnoLix.Tools.SSO.Exceptions;
    using AlnoLix.ServerLibrary;
    using AlnoLix.ServerLibrary.SSO;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using ZalneZa.Repository.Sso;
    using ZalneZa.Repository.SsoApi;

    /// <summary>
    /// the SSO Authentication class
    /// </summary>
    internal sealed class ClassFactory
    {
        #region Constant
        /// <summary>
        /// Column names read from result rows and written after the @@ prefix in filter strings.
        /// The table-name constants further down are the object types passed as the first argument
        /// of SelectObjects.
        /// </summary>
        private const String Const_Name = "Name";
        /// <summary>
        /// This column is read only when the SsoManualUser result contains it. Otherwise the
        /// caller's iBadLoginCount value is left unchanged.
        /// </summary>
        private const String Const_BadLoginCount = "BadLoginCount";

        private const string Const_SsoType = "SSOType";

        private const String Const_Description = "Description";

        private const String Const_Password = "Password";

        private const String Const_Culture = "Culture";

        private const String Const_UserSecurity = "UserSecurity";

        private const string Const_Identifier = "Identifier";

        /// <summary>
        /// Holds a custom group's original name. A DBNull here becomes an empty string in the
        /// CustomGroup that is built from the row.
        /// </summary>
        private const string Const_OriginalName = "Original";

        private const String Const_ID = "ID";

        private const string Const_AccountDisabled = "AccountDisabled";

        /// <summary>
        /// Serialized text loaded by ValidityDate.Deserialize and tested against the database time.
        /// Depending on the method, a DBNull value is either skipped, which counts as valid, or
        /// passed straight through DWConvertion.ToString.
        /// </summary>
        private const string Const_Validity = "Validity";

        /// <summary>
        /// Points from a manual group to its parent manual group. The while loops keep following
        /// these links until a pass finds no new parents.
        /// </summary>
        private const string Const_IDParentManualGroup = "IDParentManualGroup";

        private const String Const_WindowsGroupID = "CustomGroupID";

        private const String Const_SsoSetting = "SsoSetting";

        private const String Const_SsoManualUser = "SsoManualUser";

        private const String Const_SsoCustomUser = "SsoCustomUser";

        private const String Const_SsoCustomGroup = "SsoCustomGroup";

        private const String Const_SsoManualGroup = "SsoManualGroup";

        /// <summary>
        /// Link tables that join a user or custom group ID to an IDManualGroup. They are filtered
        /// by IDManualUser, IDCustomUser or IDCustomGroup respectively.
        /// </summary>
        private const String Const_SsoManualUserManualGroup = "SsoManualUserManualGroup";

        private const String Const_SsoCustomUserManualGroup = "SsoCustomUserManualGroup";

        private const String Const_SsoCustomGroupManualGroup = "SsoCustomGroupManualGroup";

        private const String Const_RegisterredApplication = "RegisterredApplication";

        private const String Const_IDManualGroup = "IDManualGroup";

        private const String Const_IDManualUser = "IDManualUser";

        private const String Const_IDCustomUser = "IDCustomUser";

        private const String Const_IDCustomGroup = "IDCustomGroup";

        /// <summary>
        /// Separator used when several single-name conditions are joined into one filter. The
        /// result is OR of the conditions, so any one of them can match.
        /// </summary>
        private const String Const_OR = " OR ";

        /// <summary>
        /// Caps how many IDs go into one IN list. The count of batches is (count + 69) / 70, so 150
        /// IDs give three queries covering indexes 0–69, 70–139 and 140–149.
        /// </summary>
        private const int RETRIEVE_MAX_ROWS = 70;

        #endregion

        #region Private Variables
        /// <summary>
        /// Set only by the repository constructor. The common-store constructor sets it to empty
        /// and the connection-string constructor leaves it null, and in those cases
        /// RegisterInternalUser does not read it.
        /// </summary>
        private String m_repository;
        /// <summary>
        /// Non-null only after the IRepositoryRegistration constructor. RegisterInternalUser checks
        /// it after m_boolUseConnectionString to pick which LoginSso overload to call.
        /// </summary>
        private IRepositoryRegistration m_CommonObjectStore;
        private String m_connstring;
        private DatabaseProviderType m_provtype;
        /// <summary>
        /// True only for the connection-string constructor. It takes precedence over the other two
        /// modes in RegisterInternalUser.
        /// </summary>
        private bool m_boolUseConnectionString;

        /// <summary>
        /// The same instance as m_DWCoreDataObject, cast to IDWCoreSSO. Close nulls both fields, so
        /// the SsoGuid and ValidMinutes properties throw after Close.
        /// </summary>
        private IDWCoreSSO m_IDWCoreSSO;
        private DWCoreDataObject m_DWCoreDataObject;
        /// <summary>
        /// Passed unchanged to every LoginSso call, both in the constructors and later in
        /// RegisterInternalUser.
        /// </summary>
        private bool m_allowUpdateDatabase;
        #endregion

        #region Property
        public String SsoGuid
        {
            // Read from the SSO login that the constructor performed. This throws a
            // NullReferenceException once Close has run.
            get { return m_IDWCoreSSO.SsoID; }
        }

        public long ValidMinutes
        {
            // The timeout from the same SSO login. It is returned exactly as the data object
            // reports it.
            get { return m_IDWCoreSSO.SsoTimeoutMinutes; }
        }
        #endregion

        #region Constructor and destructor
        public ClassFactory(String repository, bool allowUpdateDatabase)
        {
            // Creates the data object and logs it in before the constructor returns, so every
            // other member can query straight away. The user account argument is empty here;
            // RegisterInternalUser later supplies a real account.
            m_repository = repository;
            m_boolUseConnectionString = false;
            m_CommonObjectStore = null;
            m_allowUpdateDatabase = allowUpdateDatabase;

            m_DWCoreDataObject= new DWCoreDataObject();
            m_IDWCoreSSO = (IDWCoreSSO)m_DWCoreDataObject;
            m_IDWCoreSSO.LoginSso(repository, string.Empty, allowUpdateDatabase);

        }
        public ClassFactory(IRepositoryRegistration CommonObjectStore, bool allowUpdateDatabase)
        {
            // The repository name is blanked so this instance is identified only by the
            // registration object. RegisterInternalUser reuses that object when it logs in again.
            m_repository = string.Empty;
            m_boolUseConnectionString = false;
            m_CommonObjectStore = CommonObjectStore;
            m_allowUpdateDatabase = allowUpdateDatabase;

            m_DWCoreDataObject = new DWCoreDataObject();
            m_IDWCoreSSO = (IDWCoreSSO)m_DWCoreDataObject;
            m_IDWCoreSSO.LoginSso(CommonObjectStore, string.Empty, allowUpdateDatabase);
        }
        public ClassFactory(String connectionstring, DatabaseProviderType providerType, bool allowUpdateDatabase)
        {
            // The connection string and provider type go to the DWCoreDataObject constructor. For
            // that reason LoginSso receives an empty repository name here and again in
            // RegisterInternalUser.
            m_boolUseConnectionString = true;
            m_CommonObjectStore = null;
            m_connstring = connectionstring;
            m_provtype = providerType;
            m_allowUpdateDatabase = allowUpdateDatabase;

            m_DWCoreDataObject= new DWCoreDataObject(m_connstring, m_provtype);
            m_IDWCoreSSO = (IDWCoreSSO)m_DWCoreDataObject;
            m_IDWCoreSSO.LoginSso(string.Empty, string.Empty, allowUpdateDatabase);
        }
        public void Close()
        {
            LOG.WriteDebug(LogDWCore.Login, "SSOAuthentication.Close");

            // Only the references are dropped, then the data object's own Close is called once.
            // Repeated calls are harmless because the null check skips the second Close.
            m_IDWCoreSSO = null;
            m_CommonObjectStore = null;
            if (m_DWCoreDataObject != null)
            {
                m_DWCoreDataObject.Close();
                m_DWCoreDataObject = null;
            }
        }

        #endregion

        #region Public Method

        public DateTime GetCurrentTime()
        {
            // Falls back to DateTime.UtcNow when the object is closed or not connected. Use
            // GetCurrentDBTime instead when only the database clock is acceptable.
            if (m_DWCoreDataObject != null && m_DWCoreDataObject.Connected)
                return m_DWCoreDataObject.GetCurrentDBTime();
            else
                return DateTime.UtcNow;
        }
        
        public DateTime GetCurrentDBTime()
        {
            // Does no null or connection check, so it throws after Close. The validation methods
            // below all read their comparison time through this method.
            return m_DWCoreDataObject.GetCurrentDBTime();
        }

        /// <summary>
        /// return the ISsoProviders
        /// </summary>
        /// <returns></returns>
        public ISsoProviderInformations SsoProviderInformations
        {
            get
            {
                // Casts the data object to ISsoProviderManager to reach its provider list. Returns
                // null after Close instead of throwing.
                if (m_DWCoreDataObject != null)
                    return ((ISsoProviderManager)m_DWCoreDataObject).Providers;
                else
                    return null;
            }
        }

        /// <summary>
        /// GetInternalSSOConnection
        /// </summary>
        /// <param name="ConnectionString"></param>
        /// <param name="ProviderType"></param>
        /// <returns></returns>
        public bool GetInternalSSOConnection(out string ConnectionString, out DatabaseProviderType ProviderType)
        {
            LOG.WriteDebug(LogDWCore.Login, "SSOAuthentication.GetInternalSSOConnection");

            // Both outputs come from the data object's IDWCoreAdmin view and are assigned before
            // the return, even when no SSO database is configured.
            ConnectionString = ((IDWCoreAdmin)m_DWCoreDataObject).SSOConnectionString();
            ProviderType = ((IDWCoreAdmin)m_DWCoreDataObject).SSODatabaseType();
           
            // Returns true only when a provider type other than None was reported.
            // ConnectionString is assigned in either case.
            return (ProviderType != DatabaseProviderType.None);
        }

        /// <summary>
        /// SsoSetting
        /// </summary>
        /// <returns></returns>
        public SsoSetting LoadSsoSetting()
        {
            SsoSetting objSsoSetting = null;
            // Reads the whole SsoSetting object type with no filter and no ordering. The final
            // argument here is true, whereas the user and group queries pass false.
            using (DataTable dtSsoSetting = m_DWCoreDataObject.SelectObjects(Const_SsoSetting, String.Empty, String.Empty, true))
            {
                objSsoSetting = new SsoSetting(dtSsoSetting);
            }

            return objSsoSetting;
        }

        /// <summary>
        /// Validate UserNamePassword
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        public bool ValidateUserNamePassword(String userName, String password)
        {
            // Checks a manual user's name and stored password in one pass. It returns true or
            // throws WrongUsernamePasswordException; it never returns false.
            LOG.WriteDebug(LogDWCore.Login, "SSOAuthentication.ValidateUserNamePassword:" + userName);

            // The filter lowercases both sides, so the row is found case-insensitively. Only the
            // first matching row is examined below.
            using (DataTable dt = m_DWCoreDataObject.SelectObjects(Const_SsoManualUser, NameWhereClause(userName), string.Empty, false))
            {
                bool authentication = false;
                // An empty result leaves authentication false, which leads to the throw at the end
                // of the method.
                if (dt.Rows.Count != 0)
                {
                    DateTime currentDBTime = m_DWCoreDataObject.GetCurrentDBTime();
                    ValidityDate validity = new ValidityDate();

                    //user account might not always has validity period(user group can grant permission with validity period)
                    bool dateValid = false;
                    // A result without an AccountDisabled column counts as valid. When the column
                    // exists, the account must be enabled and its Validity must cover the current
                    // database time.
                    if (dt.Columns.Contains(Const_AccountDisabled))
                    {
                        bool flag = DWConvertion.ToBoolean(dt.Rows[0][Const_AccountDisabled]);
                        if (!flag)
                        {
                            validity.Deserialize(DWConvertion.ToString(dt.Rows[0][Const_Validity]));
                            if (validity.IsValidDate(currentDBTime))
                            {
                                dateValid = true;
                            }
                        }
                    }
                    else
                    {
                        dateValid = true;
                    }

                    // Both comparisons are case-sensitive ordinal checks against the row. A user
                    // stored as "admin" who types "Admin" is found by the lowercased query but
                    // still rejected here.
                    if (dateValid && (0 == string.Compare(userName, (string)dt.Rows[0][Const_Name], false)) && 0 == string.Compare(password, (string)dt.Rows[0][Const_Password], false))
                        authentication = true;
                }

                // Raised for a missing row, a disabled or expired account, or a mismatched name or
                // password alike, so callers cannot tell these cases apart.
                if (!authentication)
                    throw new WrongUsernamePasswordException();
            }

            return true;
        }

        /// <summary>
        /// Validate Custom Ticket
        /// </summary>
        /// <param name="ticket"></param>
        /// <returns></returns>
        public bool ValidateCustomTicket(AuthenticationTicket ticket)
        {
            // Accepts a custom ticket if any of three checks finds an active row. The checks run
            // in order: the custom user itself, then any ticket group name in SsoManualGroup, then
            // any custom group of the ticket's provider type. The first active row returns true.
            LOG.WriteDebug(LogDWCore.Login, "SSOAuthentication.ValidateCustomTicket");

            // Tickets of type UserPassword are always rejected here; those logins go through
            // ValidateUserNamePassword.
            if (ticket.AuthenticationType == AuthenticationTypeEnum.UserPassword)
            {
                throw new CustomAuthenticationException();
            }
            //user account might not always has validity period(because user group can grant permission with validity period)
            //it is better query server datetime for comparing
            DateTime currentDBTime = m_DWCoreDataObject.GetCurrentDBTime();
            // A single ValidityDate instance is reused for every row. Each row's Validity text is
            // deserialized into it just before that row is checked.
            ValidityDate validity = new ValidityDate();

            //check user
            if (ticket.AuthenticationType == AuthenticationTypeEnum.CustomUserAndGroups ||
                ticket.AuthenticationType == AuthenticationTypeEnum.CustomUser)
            {
                // The user is looked up only for CustomUserAndGroups and CustomUser tickets,
                // matching both the lowercased name and the provider type.
                using (DataTable dt = m_DWCoreDataObject.SelectObjects(Const_SsoCustomUser, NameTypeWhereClause(ticket.Name, ticket.SsoProviderType), string.Empty, false))
                {
                    if (dt.Rows.Count > 0)
                    {
                        bool dateValid = false;
                        if (dt.Columns.Contains(Const_AccountDisabled))
                        {
                            bool flag = DWConvertion.ToBoolean(dt.Rows[0][Const_AccountDisabled]);
                            if (!flag)
                            {
                                validity.Deserialize(DWConvertion.ToString(dt.Rows[0][Const_Validity]));
                                if (validity.IsValidDate(currentDBTime))
                                {
                                    dateValid = true;
                                }
                            }
                        }
                        else
                        {
                            dateValid = true;
                        }

                        // An active custom user ends the check here, so group rows are never read
                        // for that ticket.
                        if (dateValid)
                        {
                            return true;
                        }
                    }
                }
            }

            //check manual group
            string manualGroupsWhere = NamesWhereClause(ticket.Groups);
            // NamesWhereClause returns an empty string for an empty group array, and that skips
            // the query. With two groups the filter is the two name conditions joined by OR.
            if (manualGroupsWhere.Length > 0)
            using (DataTable dt = m_DWCoreDataObject.SelectObjects(Const_SsoManualGroup, manualGroupsWhere, string.Empty, false))
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    bool dateValid = false;
                    if (dt.Columns.Contains(Const_AccountDisabled))
                    {
                        bool flag = DWConvertion.ToBoolean(dt.Rows[i][Const_AccountDisabled]);
                        if (!flag)
                        {
                            validity.Deserialize(DWConvertion.ToString(dt.Rows[i][Const_Validity]));
                            if (validity.IsValidDate(currentDBTime))
                            {
                                dateValid = true;
                            }
                        }
                    }
                    else
                    {
                        dateValid = true;
                    }

                    if (dateValid)
                    {
                        return true;
                    }
                }
            }

            //check custom group
            string customGroupsWhere = NamesTypeWhereClause(ticket.CustomGroups.NamesToStringArray(), ticket.SsoProviderType);
            // Custom group names are matched together with the ticket's SsoProviderType, so a name
            // belonging to another provider type does not count.
            if (customGroupsWhere.Length > 0)
            using (DataTable dt = m_DWCoreDataObject.SelectObjects(Const_SsoCustomGroup, customGroupsWhere, string.Empty, false))
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    bool dateValid = false;
                    if (dt.Columns.Contains(Const_AccountDisabled))
                    {
                        bool flag = DWConvertion.ToBoolean(dt.Rows[i][Const_AccountDisabled]);
                        if (!flag)
                        {
                            validity.Deserialize(DWConvertion.ToString(dt.Rows[i][Const_Validity]));
                            if (validity.IsValidDate(currentDBTime))
                            {
                                dateValid = true;
                            }
                        }
                    }
                    else
                    {
                        dateValid = true;
                    }

                    if (dateValid)
                    {
                        return true;
                    }
                }
            }

            //if none of the user or group is found, authentication fails.
            throw new CustomAuthenticationException();
        }

        /// <summary>
        /// Check Login As Permission
        /// </summary>
        public void CheckLoginAsPermission()
        {
            LOG.WriteDebug(LogDWCore.Login, "SSOAuthentication.CheckLoginAsPermission");

            // Asks the logged-in SSO session for the LoginAs permission and converts a false
            // answer into MissingPermissionException.
            if (!((IDWCoreSSO)m_DWCoreDataObject).HasSsoPermission(SsoPermissionType.LoginAs))
                throw new MissingPermissionException();
        }

        /// <summary>
        /// Check Admin Permission
        /// </summary>
        public void CheckAdminPermission()
        {
            LOG.WriteDebug(LogDWCore.Login, "SSOAuthentication.CheckAdminPermission");

            // Same pattern for the Admin permission; this method has no return value and signals
            // failure only by throwing.
            if (!((IDWCoreSSO)m_DWCoreDataObject).HasSsoPermission(SsoPermissionType.Admin))
                throw new MissingPermissionException();
        }

        /// <summary>
        /// Try Get Type Of User
        /// </summary>
        /// <param name="SsoCustomProvider"></param>
        /// <param name="userNameLoginAs">User Name</param>
        /// <param name="loginaspassword">Password</param>
        /// <param name="user">SSO User</param>
        /// <returns>Authentication Type</returns>
        public AuthenticationTypeEnum TryGetTypeOfUser(ISsoProviderInformation SsoCustomProvider, String userNameLoginAs, out String loginaspassword, out SsoUser user)
        {
            // Both outputs are reset first, so only the branch that finds a row fills one of them.
            loginaspassword = String.Empty;
            user = null;

            // A null provider means a manual user. The stored Password column is returned as-is in
            // loginaspassword.
            if (SsoCustomProvider == null)
            {
                using (DataTable dt = m_DWCoreDataObject.SelectObjects(Const_SsoManualUser, NameWhereClause(userNameLoginAs), string.Empty, false))
                {
                    if (dt.Rows.Count > 0)
                    {
                        // Only the first matching row is used. The cast assumes the Password
                        // column is not DBNull.
                        loginaspassword = (string)dt.Rows[0][Const_Password];
                        return AuthenticationTypeEnum.UserPassword;
                    }
                }
            }
            else
            {
                using (DataTable dt = m_DWCoreDataObject.SelectObjects(Const_SsoCustomUser, NameTypeWhereClause(userNameLoginAs, SsoCustomProvider.ProviderType), string.Empty, false))
                {
                    if (dt.Rows.Count > 0)
                    {
                        // Builds the SsoUser from the provider's type definition, the given name,
                        // a null description and the Identifier stored in the repository.
                        user = new SsoUser(SsoProviderTypes.Definition(SsoCustomProvider.ProviderType), userNameLoginAs, null, (string)dt.Rows[0][Const_Identifier]);
                        return AuthenticationTypeEnum.CustomUser;
                    }
                }
            }
            // Reached when the chosen table has no matching row. The same exception covers unknown
            // manual users and unknown custom users.
            throw new WrongUsernamePasswordException();
        }
        /// <summary>
        /// Set Bad LoginCount
        /// </summary>
        /// <param name="sTicket"></param>
        /// <param name="bReset"></param>
        /// <returns></returns>
        internal bool SetBadLoginCount(string sTicket, bool bReset)
        {
            // Passes straight through to the data object; the ticket string identifies the account
            // whose counter is set or reset.
            return m_DWCoreDataObject.SetBadLoginCount(sTicket, bReset);
        }

        /// <summary>
        /// Disable Account
        /// </summary>
        /// <param name="Disable"></param>
        /// <param name="sTicket"></param>
        /// <returns></returns>
        internal bool DisableAccount(bool Disable, string sTicket)
        {
            // Passes straight through to the data object, with the disable flag first and the
            // ticket second.
            return m_DWCoreDataObject.DisableAccount(Disable, sTicket);
        }

        /// <summary>
        /// Try Get User Culture
        /// </summary>
        /// <param name="userName">User Name</param>
        /// <returns>User Culture</returns>
        public String TryGetUserCulture(String userName, out String usersecurity)
        {
            // usersecurity is cleared first, so it stays empty when the column is missing or
            // DBNull.
            String strUserCulture = String.Empty;
            usersecurity = string.Empty;
            using (DataTable dt = m_DWCoreDataObject.SelectObjects(Const_SsoManualUser, NameWhereClause(userName), string.Empty, false))
            {

                // An unknown user throws before any culture is read.
                if (dt.Rows.Count == 0)
                {
                    throw new WrongUsernamePasswordException();
                }


                // There are three cases. When the column exists with a value, that value is used;
                // when it exists but is DBNull, the result is an empty string; when the column is
                // absent, the current thread's culture name is used.
                if (dt.Columns.Contains(Const_Culture))
                {
                    if (!(dt.Rows[0][Const_Culture] is System.DBNull))
                        strUserCulture = dt.Rows[0][Const_Culture].ToString();
                }
                else
                {
                    strUserCulture = Thread.CurrentThread.CurrentCulture.Name;
                }

                if (dt.Columns.Contains(Const_UserSecurity) && !(dt.Rows[0][Const_UserSecurity] is System.DBNull))
                    usersecurity = dt.Rows[0][Const_UserSecurity].ToString();

            }
            return strUserCulture;
        }
        /// <summary>
        /// Copies up to count items starting at startindex and quietly skips indexes past the end.
        /// With 150 items, a start of 140 and a count of 70, ten items are returned; a count of
        /// zero or less returns an empty list.
        /// </summary>
        private ArrayList CopyRange(ArrayList sourcelist, int startindex, int count)
        {
            ArrayList outList = new ArrayList();
            for (int i = startindex; i < startindex + count; i++)
            {
                if (sourcelist.Count > i)
                    outList.Add(sourcelist[i]);
            }

            return outList;
        }
        /// <summary>
        /// Try Get User Password Authorization Objects
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password">hash Password</param>
        /// <param name="ids"></param>
        /// <returns></returns>
        public ArrayList TryGetUserPasswordAuthorizationObjects(ref string userName, string password, string PlainPwd, out String[] ids, ref SSOSecurityValidator oSecurityValidator, bool bValidateUser, ref bool bIsStaticUser, ref string orgpassword, ref int iBadLoginCount)
        {
            // Authenticates a manual user and returns the names of every active manual group
            // reached from them. ids receives the user ID first, then each added group ID in upper
            // case. The userName, security validator, static flag, stored password and bad-login
            // count are passed by reference so the caller sees what was read from the user row.
            ArrayList manualGroups = new ArrayList();
            ArrayList ids_List = new ArrayList();
            ArrayList IDWindowsGroup_List = new ArrayList();

            Guid guid;

            string strFout = String.Empty;
            string password_org = String.Empty;
            string PwdUsed = String.Empty;

            // The database time is read once, so every validity check in this call compares
            // against the same moment.
            DateTime currentDBTime = m_DWCoreDataObject.GetCurrentDBTime();
            ValidityDate validity = new ValidityDate();


            // Any missing user throws before any group query runs.
            using (DataTable dt = m_DWCoreDataObject.SelectObjects(Const_SsoManualUser, NameWhereClause(userName), string.Empty, false))
            {
                if (dt.Rows.Count == 0)
                {
                    throw new WrongUsernamePasswordException();
                }

                strFout = dt.Rows[0][Const_ID].ToString();
                // Static objects skip the account-status, validity and ValidateUser checks below,
                // and their password is compared case-insensitively only.
                bIsStaticUser = m_DWCoreDataObject.IsObjectStatic(strFout);
                password_org = dt.Rows[0][Const_Password].ToString();
                // The stored password is copied to orgpassword before any check, so the caller
                // receives it even when validation throws.
                orgpassword = password_org;

                if (dt.Columns.Contains(Const_BadLoginCount))
                {
                    iBadLoginCount = Convert.ToInt32(dt.Rows[0][Const_BadLoginCount]);
                }


                // This culture feeds CodePassword. Its value follows the same three cases as in
                // TryGetUserCulture.
                String culture = String.Empty;
                if (dt.Columns.Contains(Const_Culture))
                {
                    if (!(dt.Rows[0][Const_Culture] is System.DBNull))
                        culture = dt.Rows[0][Const_Culture].ToString();
                }
                else
                {
                    culture = Thread.CurrentThread.CurrentCulture.Name;
                }

                // The user's security text is given to the validator before the password-coding
                // and case-sensitivity steps below call into it.
                if (dt.Columns.Contains(Const_UserSecurity) && !(dt.Rows[0][Const_UserSecurity] is System.DBNull))
                    oSecurityValidator.SetUserSettings(dt.Rows[0][Const_UserSecurity].ToString());

                // The stored value decides whether PlainPwd is coded case-sensitively. PwdUsed can
                // then be compared with password_org, which was coded in that same way.
                if (oSecurityValidator.IsStoredPasswordCaseSensitive(password_org))
                {
                    PwdUsed = DWCryptography.CodePassword(userName, PlainPwd, true, culture);
                }
                else
                {
                    PwdUsed = DWCryptography.CodePassword(userName, PlainPwd, false, culture);
                }

                if (bValidateUser)
                {
                    //User does not have static user
                    if (!bIsStaticUser)
                    {
                        //Validity,AccountExpired,AccountDisabled,AccountLockedout
                        //Check Account Settings
                        oSecurityValidator.CheckAccountStatus(dt);

                        //Check Validity Period Start.
                        //if validity is blank, proceed as there is no validity period set.
                        if (dt.Columns.Contains(Const_Validity) && !(dt.Rows[0][Const_Validity] is System.DBNull))
                        {
                            // Validity is checked only when the column exists and is not DBNull. A
                            // blank period means the account has no time limit.
                            validity.Deserialize(DWConvertion.ToString(dt.Rows[0][Const_Validity]));
                            if (!validity.IsValidDate(currentDBTime))
                            {
                                throw new AccountDisabledException();
                            }
                        }
                        //Check Validity Period End.
                    }

                    //Validate Password
                    if (!bIsStaticUser)
                    {
                        // Non-static users follow the validator's PasswordCaseSensitive setting.
                        // Once the coded password matches, ValidatePasswordCaseSensitive receives
                        // the caller's password argument together with the stored value.
                        if (oSecurityValidator.SecuritySettings.PasswordCaseSensitive)
                        {
                            if (0 != string.Compare(PwdUsed, password_org, false))
                            {
                                throw new WrongUsernamePasswordException();
                            }
                            else
                            {
                                oSecurityValidator.ValidatePasswordCaseSensitive(password, password_org, true);
                            }
                        }
                        else
                        {
                            if (0 != string.Compare(PwdUsed, password_org, true))
                            {
                                throw new WrongUsernamePasswordException();
                            }
                            else
                            {
                                oSecurityValidator.ValidatePasswordCaseSensitive(password, password_org, false);
                            }
                        }
                    }
                    else
                    {
                        // Static users are compared case-insensitively regardless of the security
                        // settings.
                        if(0 != string.Compare(PwdUsed, password_org, true))
                        {
                            throw new WrongUsernamePasswordException();
                        }
                    }

                    if (!bIsStaticUser)
                    {
                        // ValidateUser runs last, only after the account and password checks have
                        // passed.
                        oSecurityValidator.ValidateUser(dt);
                    }
                }
                else
                {
                    //no check on password
                    //plainpassword authentication does not need password
                    if (PlainPwd.Length > 0)
                    {
                        // Without bValidateUser, a non-empty PlainPwd is coded and compared. An
                        // empty PlainPwd makes the caller's already-coded password be compared
                        // directly with the stored one, in both cases ignoring case.
                        if(0 != string.Compare(PwdUsed, password_org, true))
                        {
                            throw new WrongUsernamePasswordException();
                        }
                    }
                    else if(0 != string.Compare(password, password_org, true))
                    {
                        throw new WrongUsernamePasswordException();
                    }
                }
                // Parsing through Guid normalizes the ID's format, and upper-casing gives the same
                // form that the group IDs take in ids.
                guid = new Guid(dt.Rows[0][Const_ID].ToString());
                ids_List.Add(guid.ToString().ToUpper());
            }

            //fetch user group ids
            ArrayList slist;
            int iMax;
            string grpid;
            ArrayList subslist;
            // Each link row gives one IDManualGroup for this user. Link rows with no match in
            // SsoManualGroup add nothing.
            using (DataTable dtrelated = m_DWCoreDataObject.SelectObjects(Const_SsoManualUserManualGroup, IDManualUserWhereClause(guid.ToString()), String.Empty, false))
            {
                if (dtrelated.Rows.Count > 0)
                {
                    slist = new ArrayList();

                    for (int i = 0; i < dtrelated.Rows.Count; i++)
                    {
                        grpid = dtrelated.Rows[i][Const_IDManualGroup].ToString().ToUpper();
                        slist.Add(grpid);
                    }
                    // Splits the linked IDs into batches; for example 71 IDs give (71 + 69) / 70 =
                    // 2 queries. Each batch's IN list is built by IDManualGroupsWhereClause.
                    iMax = (slist.Count + RETRIEVE_MAX_ROWS - 1) / RETRIEVE_MAX_ROWS;
                    for (int i = 0; i < iMax; i++)
                    {
                        subslist = CopyRange(slist, i * RETRIEVE_MAX_ROWS, RETRIEVE_MAX_ROWS);
                        //fetch manual groups object names
                        using (DataTable dt = m_DWCoreDataObject.SelectObjects(Const_SsoManualGroup, IDManualGroupsWhereClause(subslist), string.Empty, false))
                        {
                            // Direct groups are added without a name-duplicate check. The check
                            // applies only while climbing to parent groups.
                            foreach (DataRow dr in dt.Rows)
                            {
                                bool dateValid = false;
                                if (dt.Columns.Contains(Const_AccountDisabled))
                                {
                                    bool flag = DWConvertion.ToBoolean(dr[Const_AccountDisabled]);
                                    if (!flag)
                                    {
                                        // A group that is enabled and has DBNull Validity counts
                                        // as valid. A group without an AccountDisabled column is
                                        // always valid.
                                        if (!(dr[Const_Validity] is System.DBNull))
                                        {
                                            validity.Deserialize(DWConvertion.ToString(dr[Const_Validity]));
                                            if (validity.IsValidDate(currentDBTime))
                                            {
                                                dateValid = true;
                                            }
                                        }
                                        else
                                        {
                                            dateValid = true;
                                        }
                                    }
                                }
                                else
                                {
                                    dateValid = true;
                                }

                                if (dateValid)
                                {
                                    manualGroups.Add((string)dr[Const_Name]);
                                    ids_List.Add(dr[Const_ID].ToString().ToUpper());
                                    // Only active groups contribute a parent ID, so a disabled
                                    // group's parents are not reached through it.
                                    if (dr.Table.Columns.Contains(Const_IDParentManualGroup) && dr[Const_IDParentManualGroup] != DBNull.Value)
                                    {
                                        IDWindowsGroup_List.Add(dr[Const_IDParentManualGroup].ToString().ToUpper());
                                    }
                                }
                            }
                        }
                    }
                }
            }

            //fetch higher level groups object names
            while (IDWindowsGroup_List.Count > 0)
            {
                // Each pass queries all parent IDs gathered so far, then replaces them with the
                // parents of groups that this pass newly added.
                using (DataTable dt = m_DWCoreDataObject.SelectObjects(Const_SsoManualGroup, IDManualGroupsWhereClause(IDWindowsGroup_List), string.Empty, false))
                {
                    // The list is cleared after the filter string was built and before new parents
                    // are appended, so each pass handles only the next level up.
                    IDWindowsGroup_List.Clear();//from current iteration
                    foreach (DataRow dr in dt.Rows)
                    {
                        bool dateValid = false;
                        if (dt.Columns.Contains(Const_AccountDisabled))
                        {
                            bool flag = DWConvertion.ToBoolean(dr[Const_AccountDisabled]);
                            if (!flag)
                            {
                                if (!(dr[Const_Validity] is System.DBNull))
                                {
                                    validity.Deserialize(DWConvertion.ToString(dr[Const_Validity]));
                                    if (validity.IsValidDate(currentDBTime))
                                    {
                                        dateValid = true;
                                    }
                                }
                                else
                                {
                                    dateValid = true;
                                }
                            }
                        }
                        else
                        {
                            dateValid = true;
                        }

                        // Skipping names already in manualGroups stops the loop. A parent chain
                        // that leads back to a known group adds nothing, so the list eventually
                        // stays empty.
                        if (dateValid && !manualGroups.Contains((string)dr[Const_Name]))
                        {
                            manualGroups.Add((string)dr[Const_Name]);
                            ids_List.Add(dr[Const_ID].ToString().ToUpper());
                            if (dr[Const_IDParentManualGroup] != DBNull.Value)
                            {
                                IDWindowsGroup_List.Add(dr[Const_IDParentManualGroup].ToString().ToUpper());
                            }
                        }
                    }
                }
            }
            // ids starts with the user ID, then follows the order in which groups were added:
            // direct groups by batch, then each parent level.
            ids = (string[])ids_List.ToArray(typeof(String));

            return manualGroups;
        }

        /// <summary>
        /// Change Password
        /// set a new password if old password is right
        /// </summary>
        /// <param name="sTicket">Identifier</param>
        /// <param name="sOldPassword">Old Password</param>
        /// <param name="sNewPassword">New Password</param>
        /// <returns>result</returns>
        public bool ChangePassword(string sTicket, string sOldPassword, string sNewPassword)
        {
            // Delegates to the data object, which decides whether the old password is correct.
            return m_DWCoreDataObject.ChangePassword(sTicket, sOldPassword, sNewPassword);
        }
        public void TryGetCustomAuthenticationObjects(ISsoProviderInformation SsoCustomProvider, String userName, String password, string[] AdditionalParameter, ref  SsoUser User, out bool blnCustomUserExists, out ArrayList manualGroups, out  CustomGroups groups, out String[] ids)
        {
            // Resolves a custom-provider login into manual groups, matching custom groups and IDs.
            // All outputs are initialised first. blnCustomUserExists stays true only for an active
            // SsoCustomUser row; an unknown user can still succeed through provider groups. User
            // must be non-null and is replaced when its identifier differs from the repository's.
            blnCustomUserExists = true;
            manualGroups = new ArrayList();
            groups = new CustomGroups();
            ids = new String[0];

            ArrayList ids_List = new ArrayList();
            ArrayList IDWindowsGroup_List = new ArrayList();

            // One database time is read and used for every validity check in this call.
            DateTime currentDBTime = m_DWCoreDataObject.GetCurrentDBTime();

            ValidityDate validity = new ValidityDate();

            // The user is matched on lowercased name plus the provider's type. Only the first row
            // is used.
            using (DataTable dt = m_DWCoreDataObject.SelectObjects(Const_SsoCustomUser, NameTypeWhereClause(User.Name, SsoCustomProvider.ProviderType), string.Empty, false))
            {
                if (dt.Rows.Count == 0)
                {
                    blnCustomUserExists = false;
                }
                else
                {
                    // Without an AccountDisabled column the user is kept as existing and Validity
                    // is not checked.
                    if (dt.Columns.Contains(Const_AccountDisabled))
                    {
                        bool flag = DWConvertion.ToBoolean(dt.Rows[0][Const_AccountDisabled]);
                        if (flag)
                        {
                            blnCustomUserExists = false;
                        }
                        else if (!(dt.Rows[0][Const_Validity] is System.DBNull))
                        {
                            validity.Deserialize(DWConvertion.ToString(dt.Rows[0][Const_Validity]));
                            if (!validity.IsValidDate(currentDBTime))
                            {
                                blnCustomUserExists = false;
                            }
                        }
                    }

                    if (blnCustomUserExists)
                    {
                        // The user ID goes first in ids. The out parameter is assigned only at the
                        // end of the method, so on a throw the caller keeps the empty array set at
                        // the start.
                        Guid guid = new Guid(dt.Rows[0][Const_ID].ToString());
                        ids_List.Add(guid.ToString().ToUpper());
                        string IdentifierFromRepo = (String)dt.Rows[0][Const_Identifier];
                        // The repository's Identifier wins. The user is rebuilt with the same
                        // provider, name and description only when the two differ.
                        if (User.Identifier != IdentifierFromRepo)
                            User = new SsoUser(User.Provider, User.Name, User.Description, IdentifierFromRepo);

                        using (DataTable dtrelated = m_DWCoreDataObject.SelectObjects(Const_SsoCustomUserManualGroup, IDCustomUserWhereClause(guid.ToString()), String.Empty, false))
                        {
                            if (dtrelated.Rows.Count > 0)
                            {
                                ArrayList slist = new ArrayList();

                                for (int i = 0; i < dtrelated.Rows.Count; i++)
                                {
                                    string grpid = dtrelated.Rows[i][Const_IDManualGroup].ToString().ToUpper();
                                    // Duplicate link rows are dropped here, before batching.
                                    if (!slist.Contains(grpid)) slist.Add(grpid);
                                }
                                // The same ceiling division as elsewhere: one SsoManualGroup query
                                // per 70 distinct linked group IDs.
                                var iMax = (slist.Count + RETRIEVE_MAX_ROWS - 1) / RETRIEVE_MAX_ROWS;
                                for (int i = 0; i < iMax; i++)
                                {
                                    var subslist = CopyRange(slist, i * RETRIEVE_MAX_ROWS, RETRIEVE_MAX_ROWS);
                                    using (DataTable dt2 = m_DWCoreDataObject.SelectObjects(Const_SsoManualGroup, IDManualGroupsWhereClause(subslist), string.Empty, false))
                                    {
                                        foreach (DataRow dr in dt2.Rows)
                                        {
                                            bool dateValid = false;
                                            if (dt2.Columns.Contains(Const_AccountDisabled))
                                            {
                                                bool flag = DWConvertion.ToBoolean(dr[Const_AccountDisabled]);
                                                if (!flag)
                                                {
                                                    if (!(dr[Const_Validity] is System.DBNull))
                                                    {
                                                        validity.Deserialize(DWConvertion.ToString(dr[Const_Validity]));
                                                        if (validity.IsValidDate(currentDBTime))
                                                        {
                                                            dateValid = true;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        dateValid = true;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                dateValid = true;
                                            }

                                            if (dateValid)
                                            {
                                                manualGroups.Add((string)dr[Const_Name]);
                                                ids_List.Add(dr[Const_ID].ToString().ToUpper());
                                                if (dr[Const_IDParentManualGroup] != DBNull.Value)
                                                {
                                                    IDWindowsGroup_List.Add(dr[Const_IDParentManualGroup].ToString().ToUpper());
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // returns all custom groups of the provider
            using (DataTable dt = m_DWCoreDataObject.SelectObjects(Const_SsoCustomGroup, SSOTypeWhereClause(SsoCustomProvider.ProviderType), string.Empty, false))
            {
                // Every custom group of this provider type is read and filtered with the same
                // active rule, and only active rows are offered to the provider.
                List<DataRow> activeRows = new List<DataRow>();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    bool dateValid = false;
                    if (dt.Columns.Contains(Const_AccountDisabled))
                    {
                        bool flag = DWConvertion.ToBoolean(dt.Rows[i][Const_AccountDisabled]);
                        if (!flag)
                        {
                            if (!(dt.Rows[i][Const_Validity] is System.DBNull))
                            {
                                validity.Deserialize(DWConvertion.ToString(dt.Rows[i][Const_Validity]));
                                if (validity.IsValidDate(currentDBTime))
                                {
                                    dateValid = true;
                                }
                            }
                            else
                            {
                                dateValid = true;
                            }
                        }
                    }
                    else
                    {
                        dateValid = true;
                    }

                    if (dateValid) activeRows.Add(dt.Rows[i]);
                }

                // Each active row becomes an SsoGroup carrying the provider's type definition, its
                // Name, a null description and its stored Identifier.
                SsoGroup[] objGroup = new SsoGroup[activeRows.Count];
                for (int i = 0; i < activeRows.Count; i++)
                {
                    var customGroup = activeRows[i];
                    objGroup[i] = new SsoGroup(SsoProviderTypes.Definition(SsoCustomProvider.ProviderType), (string)customGroup[Const_Name], null, (string)customGroup[Const_Identifier]);
                }

                // The provider receives the credentials and extra parameters immediately before
                // GetUserGroups is asked to match User against objGroup.
                SsoCustomProvider.SetUserContext(userName, password, AdditionalParameter);
                IEnumerable<SsoGroup> CustomGroupNames = SsoCustomProvider.GetUserGroups(User, objGroup);

                // No matching groups is fatal only when the custom user was not found or not
                // active. An existing user continues with just its direct manual groups.
                if (CustomGroupNames == null || CustomGroupNames.Count() == 0)
                {
                    if (!blnCustomUserExists)
                        throw new CustomAuthenticationException();
                }
                else
                {
                    // The filter is applied to the full provider table, not just activeRows, and
                    // selects the rows whose Name is among the returned groups.
                    // NamesFilterExpression is reached only with a non-empty sequence.
                    DataRow[] customGroupRows = dt.Select(NamesFilterExpression(CustomGroupNames));
                    //fetch custom groups object names
                    foreach (DataRow dr in customGroupRows)
                    {
                        string GroupName = (string)dr[Const_Name];
                        string GroupIdentifier = (string)dr[Const_Identifier];
                        string GroupOriginalName = string.Empty;
                        // A DBNull Original column leaves GroupOriginalName empty. Name and
                        // Identifier are cast directly and are assumed to be present.
                        if (dr[Const_OriginalName] != DBNull.Value)
                        {
                             GroupOriginalName = (string)dr[Const_OriginalName];
                        }
                        
                        groups.Add(new CustomGroup(GroupName, GroupOriginalName, GroupIdentifier));
                        ids_List.Add(dr[Const_ID].ToString().ToUpper());
                    }

                    // Distinct custom group IDs are collected so the link table can be queried in
                    // batches of 70.
                    ArrayList glist = new ArrayList();
                    for (int i = 0; i < customGroupRows.Length; i++)
                    {
                        string grpid = customGroupRows[i][Const_ID].ToString().ToUpper();
                        if (!glist.Contains(grpid)) glist.Add(grpid);
                    }
                    var iCMax = (glist.Count + RETRIEVE_MAX_ROWS - 1) / RETRIEVE_MAX_ROWS;

                    for (int i = 0; i < iCMax; i++)
                    {
                        var subcglist = CopyRange(glist, i * RETRIEVE_MAX_ROWS, RETRIEVE_MAX_ROWS);
                        using (DataTable dtrelated = m_DWCoreDataObject.SelectObjects(Const_SsoCustomGroupManualGroup, IDCustomGroupsWhereClause(subcglist), string.Empty, false))
                        {
                            // A batch whose custom groups have no manual-group links goes on to
                            // the next batch.
                            if (dtrelated.Rows.Count == 0) continue;

                            ArrayList slist = new ArrayList();
                            for (int j = 0; j < dtrelated.Rows.Count; j++)
                            {
                                string grpid = dtrelated.Rows[j][Const_IDManualGroup].ToString().ToUpper();
                                if (!slist.Contains(grpid)) slist.Add(grpid);
                            }
                            // Manual group IDs linked from one batch of custom groups are batched
                            // again before SsoManualGroup is queried.
                            var iMax = (slist.Count + RETRIEVE_MAX_ROWS - 1) / RETRIEVE_MAX_ROWS;
                            for (int j = 0; j < iMax; j++)
                            {
                                var subslist = CopyRange(slist, j * RETRIEVE_MAX_ROWS, RETRIEVE_MAX_ROWS);
                                using (DataTable dt2 = m_DWCoreDataObject.SelectObjects(Const_SsoManualGroup, IDManualGroupsWhereClause(subslist), string.Empty, false))
                                {
                                    foreach (DataRow dr in dt2.Rows)
                                    {
                                        bool dateValid = false;
                                        if (dt2.Columns.Contains(Const_AccountDisabled))
                                        {
                                            bool flag = DWConvertion.ToBoolean(dr[Const_AccountDisabled]);
                                            if (!flag)
                                            {
                                                if (!(dr[Const_Validity] is System.DBNull))
                                                {
                                                    validity.Deserialize(DWConvertion.ToString(dr[Const_Validity]));
                                                    if (validity.IsValidDate(currentDBTime))
                                                    {
                                                        dateValid = true;
                                                    }
                                                }
                                                else
                                                {
                                                    dateValid = true;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            dateValid = true;
                                        }

                                        // Unlike the direct user links, groups reached through
                                        // custom groups are skipped when their name is already in
                                        // manualGroups.
                                        if (dateValid && !manualGroups.Contains((string)dr[Const_Name]))
                                        {
                                            manualGroups.Add((string)dr[Const_Name]);
                                            ids_List.Add(dr[Const_ID].ToString().ToUpper());
                                            if (dr[Const_IDParentManualGroup] != DBNull.Value)
                                            {
                                                IDWindowsGroup_List.Add(dr[Const_IDParentManualGroup].ToString().ToUpper());
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }


            //fetch higher level groups object names
            while (IDWindowsGroup_List.Count > 0)
            {
                // Walks up parent links level by level, the same way as in
                // TryGetUserPasswordAuthorizationObjects.
                using (DataTable dt = m_DWCoreDataObject.SelectObjects(Const_SsoManualGroup, IDManualGroupsWhereClause(IDWindowsGroup_List), string.Empty, false))
                {
                    IDWindowsGroup_List.Clear();//from current iteration
                    foreach (DataRow dr in dt.Rows)
                    {
                        // The name check comes before the validity check here, so a group that is
                        // already known is not evaluated again.
                        if (!manualGroups.Contains((string)dr[Const_Name]))
                        {
                            bool dateValid = false;
                            if (dt.Columns.Contains(Const_AccountDisabled))
                            {
                                bool flag = DWConvertion.ToBoolean(dr[Const_AccountDisabled]);
                                if (!flag)
                                {
                                    if (!(dr[Const_Validity] is System.DBNull))
                                    {
                                        validity.Deserialize(DWConvertion.ToString(dr[Const_Validity]));
                                        if (validity.IsValidDate(currentDBTime))
                                        {
                                            dateValid = true;
                                        }
                                    }
                                    else
                                    {
                                        dateValid = true;
                                    }
                                }
                            }
                            else
                            {
                                dateValid = true;
                            }

                            if (dateValid)
                            {
                                manualGroups.Add((string)dr[Const_Name]);
                                ids_List.Add(dr[Const_ID].ToString().ToUpper());
                                if (dr[Const_IDParentManualGroup] != DBNull.Value)
                                {
                                    IDWindowsGroup_List.Add(dr[Const_IDParentManualGroup].ToString().ToUpper());
                                }
                            }
                        }
                    }
                }
            }
            // ids is assigned only here, so an exception thrown earlier leaves the caller with the
            // empty array.
            ids = (string[])ids_List.ToArray(typeof(String));
        }

        public String ValidateApplicationContext(String applicationContext)
        {
            // Returns null for a null or empty context, for an unknown context and for any
            // exception. A non-null result is the registered application's Name.
            if (!String.IsNullOrEmpty(applicationContext))
            {
                try
                {
                    // The context is not stored in plain form; its one-way code is compared with
                    // the Key column of the registered applications.
                    String appCodedString = DWCryptography.CodeOneWay("REGAPP", applicationContext);
                    String strAppWhere = String.Format("(@@Key='{0}')", appCodedString);
                    using (DataTable dt = m_DWCoreDataObject.SelectObjects(Const_RegisterredApplication, strAppWhere, string.Empty, true))
                    {
                        // When several rows match, only the first row's Name is returned.
                        if (dt.Rows.Count > 0)
                        {
                            // return application name
                            return dt.Rows[0][Const_Name].ToString();
                        }
                    }
                }
                catch (Exception)
                {
                    //do nothing because this function is called before user authentication
                }
            }
            // Exceptions are swallowed above, so a failed query produces null just like an unknown
            // application.
            return null;
        }
        #endregion

        #region Internal Method

        internal void RegisterInternalUser(String userAccount, String[] IDs)
        {
            // Logs in again as userAccount with the given IDs, using the same source as the
            // constructor: connection string first, then the registration object, otherwise the
            // repository name.
            if (m_boolUseConnectionString)
                ((IDWCoreSSO)m_DWCoreDataObject).LoginSso(string.Empty, userAccount, IDs, string.Empty, m_allowUpdateDatabase);
            else if (m_CommonObjectStore != null)
                ((IDWCoreSSO)m_DWCoreDataObject).LoginSso(m_CommonObjectStore, userAccount, IDs, string.Empty, m_allowUpdateDatabase);
            else
                ((IDWCoreSSO)m_DWCoreDataObject).LoginSso(m_repository, userAccount, IDs, string.Empty, m_allowUpdateDatabase);
        }
        #endregion

        #region Private Method
        /// <summary>
        /// Builds a DataTable.Select filter from a list of strings, dropping repeats and doubling
        /// single quotes. ["a","b","a"] gives "Name in ('a','b')", and an empty list gives an empty
        /// string.
        /// </summary>
        private string NamesFilterExpression(ArrayList alst)
        {
            List<string> groupname = new List<string>();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < alst.Count; i++)
            {
                string str = (string)alst[i];
                if (!groupname.Contains(str))
                {
                    groupname.Add(str);

                    if (i != 0)
                        sb.Append(",");
                    // Doubling each quote keeps a name such as O'Brien inside one literal:
                    // 'O''Brien'.
                    sb.Append("'" + str.Replace("'", "''") + "'");
                }
            }

            string expression = string.Empty;
            if (sb.Length > 0)
                expression = "Name in (" + sb.ToString() + ")";

            return expression;
        }
        private string NamesFilterExpression(IEnumerable<SsoGroup> memberGroups)
        {
            // Distinct uses SsoGroup's default equality, and Aggregate joins the quoted names with
            // commas. Aggregate throws on an empty sequence, so callers must pass at least one
            // group.
            string expression = memberGroups.Distinct().Select((SsoGroup g) => { return "'" + g.Name.Replace("'", "''") + "'"; }).Aggregate((s, g) => { return s + "," + g; });
            if (expression.Length > 0)
                expression = "Name in (" + expression + ")";

            return expression;
        }
        private String NameWhereClause(String nameValue)
        {
            // "O'Brien" becomes lower(@@Name)=lower(N'O''Brien'). A null name throws a
            // NullReferenceException from Replace.
            return String.Format("lower(@@{0})=lower(N'{1}')", Const_Name, nameValue.Replace("'", "''"));
        }

        private String NameTypeWhereClause(String nameValue, Guid guidSsoType)
        {
            // Adds the provider type as an upper-case GUID string, so the result looks like
            // (lower(@@Name)=lower('x') and @@SSOType='<GUID>').
            return String.Format("(lower(@@{0})=lower('{1}') and @@{2}='{3}')", Const_Name, nameValue.Replace("'", "''"), Const_SsoType, guidSsoType.ToString().ToUpper());
        }

        private String SSOTypeWhereClause(Guid guidSsoType)
        {
            // Matches every object of one provider type; the GUID is upper-cased to match the way
            // it is compared in NameTypeWhereClause.
            return String.Format("@@{0}='{1}'", Const_SsoType, guidSsoType.ToString().ToUpper());
        }

        private String NamesWhereClause(String[] stringArray)
        {
            // Joins one NameWhereClause per element with " OR ". An empty array returns an empty
            // string, which ValidateCustomTicket treats as no query.
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < stringArray.Length; i++)
            {
                sb.Append(this.NameWhereClause(stringArray[i]));
                if (i < stringArray.Length - 1)
                    sb.Append(Const_OR);
            }

            return sb.ToString();
        }

        private String NamesTypeWhereClause(String[] stringArray, Guid SSOProviderType)
        {
            // Same joining as NamesWhereClause, but every element also carries the provider-type
            // condition.
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < stringArray.Length; i++)
            {
                if (i > 0)
                    sb.Append(Const_OR);
                sb.Append(this.NameTypeWhereClause(stringArray[i], SSOProviderType));
            }

            return sb.ToString();
        }

        private String NamesWhereClause(ArrayList alst)
        {
            // Every element must be a string; ToArray(typeof(String)) throws on any other type.
            return this.NamesWhereClause((String[])alst.ToArray(typeof(String)));
        }

        private String IDManualUserWhereClause(String strIDManualUser)
        {
            // IDs are upper-cased so they compare in the same form used for the IDs gathered
            // elsewhere in this class.
            return String.Format("@@{0}='{1}'", Const_IDManualUser, strIDManualUser.ToUpper());
        }

        private String IDCustomUserWhereClause(String strIDWindowsUser)
        {
            // Filters the custom-user link table on its IDCustomUser column.
            return String.Format("@@{0}='{1}'", Const_IDCustomUser, strIDWindowsUser.ToUpper());
        }

        private String IDCustomGroupWhereClause(String id)
        {
            // Single-ID form of the custom-group filter, on the IDCustomGroup column.
            return String.Format("@@{0}='{1}'", Const_IDCustomGroup, id.ToUpper());
        }

        private String IDManualGroupWhereClause(String strIDManualGroup)
        {
           
            // Filters on the ID column itself, not on IDManualGroup.
            return String.Format("@@{0}='{1}'", Const_ID, strIDManualGroup.ToUpper());
        }
        private String IDManualGroupsWhereClause(ArrayList listID)
        {
            // Upper-cases and de-duplicates the IDs before quoting them: ["ab","AB","cd"] gives
            // @@ID in ('AB','CD'). An empty list gives an empty string.
            List<string> groupid = new List<string>();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < listID.Count; i++)
            {
                string id = ((string)listID[i]).ToUpper();
                if (!groupid.Contains(id))
                {
                    groupid.Add(id);
                    if (i != 0)
                        sb.Append(",");
                    sb.Append("'" + id + "'");
                }
            }
            string expression = string.Empty;
            if (sb.Length > 0)
                expression = "@@ID in (" + sb.ToString() + ")";
            return expression;
        }
        private String IDCustomGroupsWhereClause(ArrayList arr)
        {
            // Same construction as IDManualGroupsWhereClause, but the IN list is on the
            // IDCustomGroup column of the link table.
            List<string> groupid = new List<string>();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < arr.Count; i++)
            {
                string id = ((string)arr[i]).ToUpper();
                if (!groupid.Contains(id))
                {
                    groupid.Add(id);
                    if (i != 0)
                        sb.Append(",");
                    sb.Append("'" + id + "'");
                }
            }
            string expression = string.Empty;
            if (sb.Length > 0)
                expression = "@@IDCustomGroup in (" + sb.ToString() + ")";
            return expression;
        }
        #endregion
    }
}
