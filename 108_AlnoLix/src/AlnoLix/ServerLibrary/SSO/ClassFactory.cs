/*
 * Authenticates and authorizes users against the single sign-on store, and collects the groups
 * each user belongs to, through one DWCoreDataObject opened in the constructor. Each lookup builds
 * a where clause as text and passes it with a table name to SelectObjects, then checks the
 * returned rows for the AccountDisabled and Validity columns against the database clock. Manual
 * users come from the manual user table; custom users and groups come from an
 * ISsoProviderInformation that reports membership. Both authorization paths return group names and
 * an uppercase ID list whose first entry is the user's own row ID; RegisterInternalUser hands such
 * a list back to the connection. Close releases the data object, and every later call except
 * GetCurrentTime and the two provider properties then fails on the missing object.
 */
namespace AlnoLix.ServerLibrary.SSO
{
    using ZalneZa.Common;
    using ZalneZa.Common.Application;
    using ZalneZa.Repository.Sso;
    using ZalneZa.Repository.SsoApi;
    using AlnoLix.ServerAPI.Database;
    using AlnoLix.Tools;
    using AlnoLix.Tools.Configuration;
    using AlnoLix.Tools.SSO;
    using AlnoLix.Tools.SSO.Exceptions;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// Keeps one open data object for its whole life: one of the three constructors opens it, the
    /// query methods share it, and Close releases it; nothing here reopens it after Close.
    /// </summary>
    internal sealed class ClassFactory
    {
        /// <summary>
        /// Column names read from DataRow indexers and used inside where clauses; a rename in the
        /// store must be mirrored here, because a missing column either throws or, where
        /// Columns.Contains guards it, silently changes the rule applied.
        /// </summary>
        private const string Const_Name = "Name";
        private const string Const_BadLoginCount = "BadLoginCount";
        private const string Const_SsoType = "SSOType";
        private const string Const_Description = "Description";
        private const string Const_Password = "Password";
        private const string Const_Culture = "Culture";
        private const string Const_UserSecurity = "UserSecurity";
        private const string Const_Identifier = "Identifier";
        /// <summary>
        /// The column is named Original; custom group rows may hold DBNull there, which is read as
        /// an empty original name for the CustomGroup.
        /// </summary>
        private const string Const_OriginalName = "Original";
        private const string Const_ID = "ID";
        private const string Const_AccountDisabled = "AccountDisabled";
        private const string Const_Validity = "Validity";
        private const string Const_IDParentManualGroup = "IDParentManualGroup";
        private const string Const_WindowsGroupID = "CustomGroupID";
        /// <summary>
        /// Table names passed as the first argument of SelectObjects; the three names ending in
        /// ManualGroup with a second prefix are link tables that join a user or custom group ID to
        /// a manual group ID.
        /// </summary>
        private const string Const_SsoSetting = "SsoSetting";
        private const string Const_SsoManualUser = "SsoManualUser";
        private const string Const_SsoCustomUser = "SsoCustomUser";
        private const string Const_SsoCustomGroup = "SsoCustomGroup";
        private const string Const_SsoManualGroup = "SsoManualGroup";
        private const string Const_SsoManualUserManualGroup = "SsoManualUserManualGroup";
        private const string Const_SsoCustomUserManualGroup = "SsoCustomUserManualGroup";
        private const string Const_SsoCustomGroupManualGroup = "SsoCustomGroupManualGroup";
        private const string Const_RegisterredApplication = "RegisterredApplication";
        private const string Const_IDManualGroup = "IDManualGroup";
        private const string Const_IDManualUser = "IDManualUser";
        private const string Const_IDCustomUser = "IDCustomUser";
        private const string Const_IDCustomGroup = "IDCustomGroup";

        /// <summary>
        /// Spaces on both sides keep joined clauses separate, so "A OR B" never fuses into one
        /// token.
        /// </summary>
        private const string Const_OR = " OR ";

        /// <summary>
        /// Largest number of IDs placed in one IN list; longer ID lists are split into batches of
        /// this size with CopyRange before querying.
        /// </summary>
        private const int RETRIEVE_MAX_ROWS = 70;

        /// <summary>
        /// The repository name, store registration, connection string and provider type record
        /// which constructor ran, so RegisterInternalUser can log in again through the same route.
        /// </summary>
        private string m_repository;
        private IRepositoryRegistration m_CommonObjectStore;
        private string m_connstring;
        private DatabaseProviderType m_provtype;
        private bool m_boolUseConnectionString;
        /// <summary>
        /// Holds the same object as m_DWCoreDataObject, seen through ISsoConnection; SsoGuid and
        /// ValidMinutes read through it, and Close sets it to null.
        /// </summary>
        private ISsoConnection _mIdwCoreSsoConnection;

        private DWCoreDataObject m_DWCoreDataObject;

        /// <summary>
        /// Passed on unchanged to every LoginSso call, both in the constructors and in
        /// RegisterInternalUser.
        /// </summary>
        private bool m_allowUpdateDatabase;

        /// <summary>
        /// Opens the store by repository name and logs in with an empty user account; a real user
        /// is attached later through RegisterInternalUser.
        /// </summary>
        public ClassFactory(string repository, bool allowUpdateDatabase)
        {
            this.m_repository = repository;
            this.m_boolUseConnectionString = false;
            this.m_CommonObjectStore = null;
            this.m_allowUpdateDatabase = allowUpdateDatabase;

            this.m_DWCoreDataObject = new DWCoreDataObject();
            this._mIdwCoreSsoConnection = this.m_DWCoreDataObject;
            this._mIdwCoreSsoConnection.LoginSso(repository, string.Empty, allowUpdateDatabase);
        }

        /// <summary>
        /// Opens the store through a registration object instead of a name; m_repository is set to
        /// empty, and RegisterInternalUser chooses this route because m_CommonObjectStore is not
        /// null.
        /// </summary>
        public ClassFactory(IRepositoryRegistration CommonObjectStore, bool allowUpdateDatabase)
        {
            this.m_repository = string.Empty;
            this.m_boolUseConnectionString = false;
            this.m_CommonObjectStore = CommonObjectStore;
            this.m_allowUpdateDatabase = allowUpdateDatabase;
            this.m_DWCoreDataObject = new DWCoreDataObject();
            _mIdwCoreSsoConnection = m_DWCoreDataObject;
            _mIdwCoreSsoConnection.LoginSso(CommonObjectStore, string.Empty, allowUpdateDatabase);
        }

        /// <summary>
        /// The connection string and provider type go to the DWCoreDataObject constructor, so
        /// LoginSso receives an empty repository name; m_boolUseConnectionString makes
        /// RegisterInternalUser follow the same route.
        /// </summary>
        public ClassFactory(string connectionstring, DatabaseProviderType providerType, bool allowUpdateDatabase)
        {
            this.m_boolUseConnectionString = true;
            this.m_CommonObjectStore = null;
            this.m_connstring = connectionstring;
            this.m_provtype = providerType;
            this.m_allowUpdateDatabase = allowUpdateDatabase;

            this.m_DWCoreDataObject = new DWCoreDataObject(this.m_connstring, this.m_provtype);

            this._mIdwCoreSsoConnection = this.m_DWCoreDataObject;
            this._mIdwCoreSsoConnection.LoginSso(string.Empty, string.Empty, allowUpdateDatabase);
        }

        /// <summary>
        /// Drops both references and closes the data object once; a second call finds
        /// m_DWCoreDataObject null and only logs.
        /// </summary>
        public void Close()
        {
            ApplicationContext.Log.EnterFunctionWithName(this.GetType(), "SSOAuthentication.Close");
            _mIdwCoreSsoConnection = null;
            m_CommonObjectStore = null;
            if (this.m_DWCoreDataObject != null)
            {
                this.m_DWCoreDataObject.Close();
                this.m_DWCoreDataObject = null;
            }
        }

        /// <summary>
        /// Falls back to the local UTC clock when the data object is closed or not connected, so
        /// this never throws for a missing connection, unlike GetCurrentDBTime.
        /// </summary>
        public DateTime GetCurrentTime()
        {
            if (m_DWCoreDataObject != null && m_DWCoreDataObject.Connected)
            {
                return this.m_DWCoreDataObject.GetCurrentDbTime();
            }

            return DateTime.UtcNow;
        }

        /// <summary>
        /// Returns the current time of the database
        /// </summary>
        public DateTime GetCurrentDBTime()
        {
            // Makes no null or Connected check, so after Close this throws a
            // NullReferenceException.
            return this.m_DWCoreDataObject.GetCurrentDbTime();
        }

        /// <summary>
        /// All SSO provider informaitons
        /// </summary>
        public ISsoProviderInformations SsoProviderInformations
        {
            get
            {
                if (m_DWCoreDataObject != null)
                {
                    // Returns null once Close has run, so callers must handle a missing provider
                    // list.
                    return ((ISsoProviderManager)m_DWCoreDataObject).Providers;
                }

                return null;
            }
        }

        /// <summary>
        /// Information about basic Sso provider
        /// </summary>
        public ISsoProviderInformation BasicProvider
        {
            get
            {
                if (m_DWCoreDataObject != null)
                {
                    return ((ISsoProviderManager)m_DWCoreDataObject).BasicProvider;
                }

                return null;
            }
        }

        /// <summary>
        /// Reads the connection string and provider type of the sign-on database from the data
        /// object through ISsoConnString.
        /// </summary>
        public bool GetInternalSSOConnection(out string ConnectionString, out DatabaseProviderType ProviderType)
        {
            ApplicationContext.Log.EnterFunctionWithName(this.GetType(), "SSOAuthentication.GetInternalSSOConnection");
            ConnectionString = ((ISsoConnString)this.m_DWCoreDataObject).SsoConnectionString();
            ProviderType = ((ISsoConnString)this.m_DWCoreDataObject).SsoDatabaseType();

            // A Combined provider type still fills both out values, but the method reports false
            // for it; every other type reports true.
            return (ProviderType != DatabaseProviderType.Combined);
        }

        /// <summary>
        /// Loads the setting table in one call and builds the SsoSetting from it before the table
        /// is disposed.
        /// </summary>
        public SsoSetting LoadSsoSetting()
        {
            SsoSetting setting = null;

            using (DataTable dtbl = this.m_DWCoreDataObject.SelectObjects(Const_SsoSetting, string.Empty, string.Empty, true))
            {
                setting = new SsoSetting(dtbl);
            }

            return setting;
        }

        /// <summary>
        /// Returns true or throws WrongUsernamePasswordException; it never returns false. The
        /// stored password is compared to the argument as given, with no coding step.
        /// </summary>
        public bool ValidateUserNamePassword(string userName, string password)
        {
            ApplicationContext.Log.EnterFunctionWithName(this.GetType(), "SSOAuthentication.ValidateUserNamePassword", "userName", userName);

            // The lookup compares names in lower case, so "ADMIN" finds the row stored as "Admin";
            // only the first returned row is examined.
            using (DataTable dtbl = this.m_DWCoreDataObject.SelectObjects(Const_SsoManualUser, NameWhereClause(userName), string.Empty, false))
            {
                bool valid = false;

                // With no row, valid stays false and the exception below is thrown.
                if (dtbl.Rows.Count != 0)
                {
                    DateTime curDbTime = this.m_DWCoreDataObject.GetCurrentDbTime();
                    ValidityDate vd = new ValidityDate();
                    bool validAccount = false;

                    // When the AccountDisabled column exists, the account counts only if not
                    // disabled and the Validity text holds for the database time; when the column
                    // is missing, every found account counts.
                    if (dtbl.Columns.Contains(Const_AccountDisabled))
                    {
                        bool isDisabled = DWConvertion.ToBoolean(dtbl.Rows[0][Const_AccountDisabled]);
                        if (!isDisabled)
                        {
                            // The Validity cell is converted with DWConvertion.ToString and
                            // deserialized with no separate DBNull check.
                            vd.Deserialize(DWConvertion.ToString(dtbl.Rows[0][Const_Validity]));
                            if (vd.IsValidDate(curDbTime))
                            {
                                validAccount = true;
                            }
                        }
                    }
                    else
                    {
                        validAccount = true;
                    }

                    // String.Compare with false is case-sensitive, so after the case-insensitive
                    // lookup the stored name must match exactly: "admin" finds "Admin" but fails
                    // here.
                    if (validAccount && String.Compare(userName, (string)dtbl.Rows[0][Const_Name], false) == 0 &&
                       String.Compare(password, (string)dtbl.Rows[0][Const_Password], false) == 0)
                        valid = true;
                }

                // One exception covers unknown name, disabled or expired account, wrong name case
                // and wrong password alike.
                if (!valid)
                    throw new WrongUsernamePasswordException();
            }

            return true;
        }

        /// <summary>
        /// Accepts the ticket if any one source yields a valid row, tried in order: the custom user
        /// by name and provider type, then manual groups named in the ticket, then custom groups of
        /// the ticket's provider. It returns true or throws CustomAuthenticationException.
        /// </summary>
        public bool ValidateCustomTicket(AuthenticationTicket ticket)
        {
            ApplicationContext.Log.EnterFunctionWithName(this.GetType(), "SSOAuthentication.ValidateCustomTicket");

            // A ticket without authentication is rejected before any query runs.
            if (ticket.AuthenticationType == AuthenticationTypeEnum.NoAuthentication)
            {
                throw new CustomAuthenticationException();
            }

            // The database time is read once and the same ValidityDate is reused; each Deserialize
            // call replaces its content before IsValidDate reads it.
            DateTime curDbTime = this.m_DWCoreDataObject.GetCurrentDbTime();
            ValidityDate vd = new ValidityDate();

            // Only these two ticket types check the user row; a group-only ticket goes straight to
            // the group checks.
            if (ticket.AuthenticationType == AuthenticationTypeEnum.CustomUser || ticket.AuthenticationType == AuthenticationTypeEnum.CustomUserAndGroups)
            {
                // Only the first matching row decides; a disabled or expired custom user does not
                // end the method but falls through to the group checks.
                using (DataTable dtblCustomUser = m_DWCoreDataObject.SelectObjects(Const_SsoCustomUser, NameTypeWhereClause(ticket.Name, ticket.SsoProviderType), string.Empty, false))
                {
                    if (dtblCustomUser.Rows.Count > 0)
                    {
                        bool validAccount = false;

                        if (dtblCustomUser.Columns.Contains(Const_AccountDisabled))
                        {
                            bool isDisabled = DWConvertion.ToBoolean(dtblCustomUser.Rows[0][Const_AccountDisabled]);
                            if (!isDisabled)
                            {
                                vd.Deserialize(DWConvertion.ToString(dtblCustomUser.Rows[0][Const_Validity]));
                                if (vd.IsValidDate(curDbTime))
                                {
                                    validAccount = true;
                                }
                            }
                        }
                        else
                        {
                            validAccount = true;
                        }

                        if (validAccount)
                        {
                            return true;
                        }
                    }
                }
            }

            // check manual groups
            string groupsWhere = NamesWhereClause(ticket.Groups);
            // An empty group list yields an empty where clause, and the query is skipped instead
            // of running unfiltered.
            if (groupsWhere.Length > 0)
            using (DataTable dtbl = this.m_DWCoreDataObject.SelectObjects(Const_SsoManualGroup,
                                                                   groupsWhere,
                                                                   string.Empty, false))
            {
                // Each returned row is tested with the same disabled and validity rule; the first
                // valid group ends the method with true.
                for (int i = 0; i < dtbl.Rows.Count; i++)
                {
                    bool validAccount = false;

                    if (dtbl.Columns.Contains(Const_AccountDisabled))
                    {
                        bool isDisabled = DWConvertion.ToBoolean(dtbl.Rows[i][Const_AccountDisabled]);
                        if (!isDisabled)
                        {
                            vd.Deserialize(DWConvertion.ToString(dtbl.Rows[i][Const_Validity]));
                            if (vd.IsValidDate(curDbTime))
                            {
                                validAccount = true;
                            }
                        }
                    }
                    else
                    {
                        validAccount = true;
                    }

                    if (validAccount)
                    {
                        return true;
                    }
                }
            }

            // check custom groups
            string customGroupsWhere = NamesTypeWhereClause(ticket.CustomGroups.NamesToStringArray(), ticket.SsoProviderType);
            // Same empty-clause guard as above; each custom group name is paired with the ticket's
            // provider type, joined with OR.
            if (customGroupsWhere.Length > 0)
            using (DataTable dtbl = this.m_DWCoreDataObject.SelectObjects(Const_SsoCustomGroup,
                                                                   customGroupsWhere,
                                                                   string.Empty, false))
            {
                for (int i = 0; i < dtbl.Rows.Count; i++)
                {
                    bool validAccount = false;

                    if (dtbl.Columns.Contains(Const_AccountDisabled))
                    {
                        bool isDisabled = DWConvertion.ToBoolean(dtbl.Rows[i][Const_AccountDisabled]);
                        if (!isDisabled)
                        {
                            vd.Deserialize(DWConvertion.ToString(dtbl.Rows[i][Const_Validity]));
                            if (vd.IsValidDate(curDbTime))
                            {

                                validAccount = true;
                            }
                        }
                    }
                    else
                    {
                        validAccount = true;
                    }

                    if (validAccount)
                    {
                        return true;
                    }
                }
            }

            // Reached only when no user row and no group row passed the checks.
            throw new CustomAuthenticationException();
        }

        /// <summary>
        /// Throws MissingPermissionException unless the connected account holds the LoginAs
        /// permission; it returns nothing on success.
        /// </summary>
        public void CheckLoginAsPermission()
        {
            ApplicationContext.Log.EnterFunctionWithName(this.GetType(), "SSOAuthentication.CheckLoginAsPermission");

            // The permission check is made by the data object for the account it is logged in
            // with, so the result depends on the last LoginSso call.
            if (!((ISsoConnection)this.m_DWCoreDataObject).HasSsoPermission(SsoPermissionType.LoginAs))
            {
                throw new MissingPermissionException();
            }
        }

        /// <summary>
        /// Checks whether current user has admin permission
        /// </summary>
        public void CheckAdminPermission()
        {
            ApplicationContext.Log.EnterFunctionWithName(this.GetType(), "SSOAuthentication.CheckAdminPermission");

            // Same pattern as CheckLoginAsPermission, with the Admin permission.
            if (!((ISsoConnection)this.m_DWCoreDataObject).HasSsoPermission(SsoPermissionType.Admin))
            {
                throw new MissingPermissionException();
            }
        }

        /// <summary>
        /// Gets type of user
        /// </summary>
        public AuthenticationTypeEnum TryGetTypeOfUser(ISsoProviderInformation SsoCustomProvider,
                                                    string userNameLoginAs, out string loginaspassword, out SsoUser user)
        {
            // Out values are cleared first, so on every path callers see empty or null unless a
            // row was found.
            loginaspassword = string.Empty;
            user = null;

            // A null provider means a manual user, looked up by name alone; otherwise the custom
            // user table is searched by name and the provider's type.
            if (SsoCustomProvider == null)
            {
                using (DataTable dtblUser = this.m_DWCoreDataObject.SelectObjects(Const_SsoManualUser, NameWhereClause(userNameLoginAs), string.Empty, false))
                {
                    if (dtblUser.Rows.Count > 0)
                    {
                        // Hands back the password exactly as stored, with no coding step, for use
                        // in a later login as this user.
                        loginaspassword = (string)dtblUser.Rows[0][Const_Password];

                        return AuthenticationTypeEnum.UserPassword;
                    }
                }
            }
            else
            {
                using (DataTable dtblCustomerUser = this.m_DWCoreDataObject.SelectObjects(Const_SsoCustomUser, NameTypeWhereClause(userNameLoginAs, SsoCustomProvider.ProviderType), string.Empty, false))
                {
                    if (dtblCustomerUser.Rows.Count > 0)
                    {
                        // The description is passed as null and the identifier comes from the
                        // stored row; the out password stays empty on this path.
                        user = new SsoUser(SsoCustomProvider.ProviderType, userNameLoginAs, null, (string)dtblCustomerUser.Rows[0][Const_Identifier]);

                        return AuthenticationTypeEnum.CustomUser;
                    }
                }
            }

            // Reached for an unknown name on either path; disabled or expired accounts are not
            // checked in this method.
            throw new WrongUsernamePasswordException();
        }

        /// <summary>
        /// Forwards unchanged to the data object; the ticket string selects the account there.
        /// </summary>
        internal bool SetBadLoginCount(string sTicket, bool bReset)
        {
            return this.m_DWCoreDataObject.SetBadLoginCount(sTicket, bReset);
        }
        /// <summary>
        /// Forwards unchanged; note that the flag comes before the ticket here, unlike
        /// SetBadLoginCount.
        /// </summary>
        internal bool DisableAccount(bool Disable, string sTicket)
        {
            return this.m_DWCoreDataObject.DisableAccount(Disable, sTicket);
        }

        /// <summary>
        /// Returns user culture or throws exception if wrong username is provided
        /// </summary>
        public string TryGetUserCulture(string userName, out string usersecurity)
        {
            // Culture results: a column holding a value returns that value, a column holding
            // DBNull returns the empty string, and a missing column returns the current thread's
            // culture name, such as "en-US".
            string userCulture = string.Empty;
            usersecurity = string.Empty;

            using (DataTable dtblUser = this.m_DWCoreDataObject.SelectObjects(Const_SsoManualUser, NameWhereClause(userName), string.Empty, false))
            {
                if (dtblUser.Rows.Count == 0)
                {
                    throw new WrongUsernamePasswordException();
                }

                // Only the first matching row is read; the account's disabled or validity state is
                // not checked here.
                if (dtblUser.Columns.Contains(Const_Culture))
                {
                    if (!(dtblUser.Rows[0][Const_Culture] is DBNull))
                    {
                        userCulture = dtblUser.Rows[0][Const_Culture].ToString();
                    }
                }
                else
                {
                    userCulture = System.Threading.Thread.CurrentThread.CurrentCulture.Name;
                }

                // usersecurity stays empty when the column is missing or holds DBNull.
                if (dtblUser.Columns.Contains(Const_UserSecurity))
                {
                    if (!(dtblUser.Rows[0][Const_UserSecurity] is DBNull))
                    {
                        usersecurity = dtblUser.Rows[0][Const_UserSecurity].ToString();
                    }
                }
            }

            return userCulture;

        }
        /// <summary>
        /// Copys a range of items from a given string array.
        /// </summary>
        private ArrayList CopyRange(ArrayList sourcelist, int startindex, int count)
        {
            // Copies up to count items starting at startindex, stopping quietly at the end; with
            // 150 items, CopyRange(list, 140, 70) returns the 10 items at 140 to 149.
            ArrayList destlist = new ArrayList();

            for (int i = startindex; i < startindex + count; i++)
            {
                if (sourcelist.Count > i)
                {
                    destlist.Add(sourcelist[i]);
                }
            }

            return destlist;
        }

        /// <summary>
        /// Gets authorization objects and the user culture or throws message if wrong username or password is provided
        /// </summary>
        /// <returns>group names</returns>
        public ArrayList TryGetUserPasswordAuthorizationObjects(ref string userName, string password, string PlainPwd, out string[] ids,
                                        ref SSOSecurityValidator oSecurityValidator, bool bValidateUser, ref bool bIsStaticUser, ref string orgpassword, ref int iBadLoginCount)
        {
            // Validates a manual user, then collects the user's manual groups and all their valid
            // ancestors. Names go into the returned list, and IDs go into ids with the user's own
            // ID first, all uppercase.
            ArrayList lstGroupNames = new ArrayList();
            ArrayList lstGroupIDs = new ArrayList();
            // list of parent group ids that we'll search later for other parent groups
            ArrayList lstParentGroupIDs = new ArrayList();

            string strGroupID = string.Empty;

            string strPwd = string.Empty;
            string strCodedPassword = string.Empty;
            string userculture = string.Empty;
            // One database time and one ValidityDate serve every validity check in this method.
            DateTime curDbTime = this.m_DWCoreDataObject.GetCurrentDbTime();
            ValidityDate vd = new ValidityDate();

            // All security checks below go through this local; SetUserSettings loads the user's
            // own security text into it before any of them run.
            SSOSecurityValidator oSecVal = oSecurityValidator;
            Guid idGuid;

            // A missing user throws before any out or ref value except the static flag is touched;
            // only the first row is used.
            using (DataTable dtblUser = this.m_DWCoreDataObject.SelectObjects(Const_SsoManualUser, NameWhereClause(userName), string.Empty, false))
            {
                if (dtblUser.Rows.Count == 0)
                    throw new WrongUsernamePasswordException();

                strGroupID = dtblUser.Rows[0][Const_ID].ToString();
                // Static users skip the account status, validity and password-rule checks below,
                // and their password is always compared without case.
                bIsStaticUser = m_DWCoreDataObject.IsObjectStatic(strGroupID);

                strPwd = dtblUser.Rows[0][Const_Password].ToString();
                // The stored password is returned through orgpassword even if validation later
                // throws.
                orgpassword = strPwd;
                // iBadLoginCount is left at the caller's value when the column is missing.
                if (dtblUser.Columns.Contains(Const_BadLoginCount))
                    iBadLoginCount = Convert.ToInt32(dtblUser.Rows[0][Const_BadLoginCount]);

                userculture = string.Empty;
                // Culture follows the same rules as in TryGetUserCulture; it is then passed to
                // CodePassword, so the same plain password can code differently for different
                // cultures.
                if (dtblUser.Columns.Contains(Const_Culture))
                {
                    if (!(dtblUser.Rows[0][Const_Culture] is System.DBNull))
                    {
                        userculture = dtblUser.Rows[0][Const_Culture].ToString();
                    }
                }
                else
                {
                    userculture = System.Threading.Thread.CurrentThread.CurrentCulture.Name;
                }

                if (dtblUser.Columns.Contains(Const_UserSecurity))
                {
                    if (!(dtblUser.Rows[0][Const_UserSecurity] is System.DBNull))
                    {
                        oSecVal.SetUserSettings(dtblUser.Rows[0][Const_UserSecurity].ToString());
                    }
                }

                // Whether the stored value is treated as case-sensitive decides the flag given to
                // CodePassword; the coded form is then compared with the stored value.
                if (oSecVal.IsStoredPasswordCaseSensitive(strPwd))
                    strCodedPassword = Utils.CodePassword(userName, PlainPwd, true, userculture);
                else
                    strCodedPassword = Utils.CodePassword(userName, PlainPwd, false, userculture);

                // With validation, the account status and Validity are enforced and the comparison
                // follows the PasswordCaseSensitive setting; without it, only the password is
                // compared, always ignoring case.
                if (bValidateUser)
                {
                    if (!bIsStaticUser)
                    {
                        // CheckAccountStatus runs on the whole table before the Validity check;
                        // any exception it raises ends the login.
                        oSecVal.CheckAccountStatus(dtblUser);

                        // A missing Validity column or a DBNull value means the account has no
                        // date limit; an expired date throws AccountDisabledException.
                        if (dtblUser.Columns.Contains(Const_Validity))
                        {
                            if (!(dtblUser.Rows[0][Const_Validity] is System.DBNull))
                            {
                                vd.Deserialize(DWConvertion.ToString(dtblUser.Rows[0][Const_Validity]));
                                if (!vd.IsValidDate(curDbTime))
                                {
                                    throw new AccountDisabledException();
                                }
                            }
                        }
                    }

                    if (!bIsStaticUser)
                    {
                        // Case-sensitive mode compares exactly; the other branch ignores case.
                        // Each branch then passes the raw password and the stored value to
                        // ValidatePasswordCaseSensitive with the matching flag.
                        if (oSecVal.SecuritySettings.PasswordCaseSensitive)
                        {
                            if (String.Compare(strCodedPassword, strPwd, false) != 0)
                                throw new WrongUsernamePasswordException();
                            oSecVal.ValidatePasswordCaseSensitive(password, strPwd, true);
                        }
                        else
                        {
                            if (String.Compare(strCodedPassword, strPwd, true) != 0)
                            {
                                throw new WrongUsernamePasswordException();
                            }

                            oSecVal.ValidatePasswordCaseSensitive(password, strPwd, false);
                        }
                    }
                    else if (String.Compare(strCodedPassword, strPwd, true) != 0)
                    {
                        throw new WrongUsernamePasswordException();
                    }

                    // ValidateUser runs last, after the password matched, and also only for users
                    // that are not static.
                    if (!bIsStaticUser)
                    {
                        oSecVal.ValidateUser(dtblUser);
                    }
                }
                else
                {
                    // A non-empty PlainPwd is coded and compared; an empty one makes the password
                    // argument itself be compared to the stored value, both ignoring case.
                    if (PlainPwd.Length > 0)
                    {
                        if (String.Compare(strCodedPassword, strPwd, true) != 0)
                            throw new WrongUsernamePasswordException();
                    }
                    else
                    {
                        if (String.Compare(password, strPwd, true) != 0)
                            throw new WrongUsernamePasswordException();
                    }
                }

                // The ID is parsed as a Guid, so a malformed ID throws FormatException; its
                // uppercase text becomes the first entry of ids.
                idGuid = new Guid(dtblUser.Rows[0][Const_ID].ToString());
                // add user group id to the list
                lstGroupIDs.Add(idGuid.ToString().ToUpper());
            }

            // select all manual groups that are linked to manual user
            using (DataTable dtblManualUserManualGroup = this.m_DWCoreDataObject.SelectObjects(Const_SsoManualUserManualGroup, IDManualUserWhereClause(idGuid.ToString()), string.Empty, false))
            {
                // With no link rows, the user keeps only the own ID and an empty name list, and
                // the ancestor walk below does nothing.
                if (dtblManualUserManualGroup.Rows.Count > 0)
                {
                    ArrayList IDManualGroupsArrayList = new ArrayList();

                    for (int i = 0; i < dtblManualUserManualGroup.Rows.Count; i++)
                    {
                        string strIDManualGroup = dtblManualUserManualGroup.Rows[i][Const_IDManualGroup].ToString().ToUpper();

                        IDManualGroupsArrayList.Add(strIDManualGroup);
                    }

                    // Batch count is the ceiling of links divided by 70: 150 links give (150 + 69)
                    // / 70 = 3 queries of 70, 70 and 10 IDs.
                    int maxrow = Convert.ToInt32(RETRIEVE_MAX_ROWS);
                    int count = (IDManualGroupsArrayList.Count + maxrow - 1) / maxrow;

                    for (int i = 0; i < count; i++)
                    {
                        // Duplicate IDs inside one batch are removed by IDManualGroupsWhereClause,
                        // but the same group could still appear in two batches.
                        ArrayList arrayToRetrieve = CopyRange(IDManualGroupsArrayList, i * maxrow, maxrow);
                        using (DataTable dtblGroup = this.m_DWCoreDataObject.SelectObjects(Const_SsoManualGroup, IDManualGroupsWhereClause(arrayToRetrieve), string.Empty, false))
                        {
                            foreach (DataRow row in dtblGroup.Rows)
                            {

                                bool validAccount = false;

                                // Group rule: a disabled group is skipped; an enabled group with
                                // DBNull Validity counts; otherwise Validity must hold at the
                                // database time; without the AccountDisabled column every group
                                // counts.
                                if (dtblGroup.Columns.Contains(Const_AccountDisabled))
                                {
                                    bool isDisabled = DWConvertion.ToBoolean(row[Const_AccountDisabled]);
                                    if (!isDisabled)
                                    {
                                        if (!(row[Const_Validity] is System.DBNull))
                                        {
                                            vd.Deserialize(DWConvertion.ToString(row[Const_Validity]));
                                            if (vd.IsValidDate(curDbTime))
                                            {
                                                validAccount = true;
                                            }
                                        }
                                        else
                                        {
                                            validAccount = true;
                                        }

                                    }
                                }
                                else
                                {
                                    validAccount = true;
                                }

                                // Direct groups are added without checking lstGroupNames, unlike
                                // the ancestor walk below.
                                if (validAccount)
                                {
                                    // add group name to the list
                                    lstGroupNames.Add((string)row[Const_Name]);
                                    // add group id to the list
                                    lstGroupIDs.Add(row[Const_ID].ToString().ToUpper());

                                    // if there is a manual parent group then also add the group id to the lstParentGroupIDs list
                                    // so that later we can search for ancestors of the current parent group
                                    if (row.Table.Columns.Contains(Const_IDParentManualGroup) &&
                                        row[Const_IDParentManualGroup] != DBNull.Value)
                                    {
                                        // Only a parent column that exists and is not DBNull
                                        // queues an ancestor for the walk.
                                        lstParentGroupIDs.Add(row[Const_IDParentManualGroup].ToString().ToUpper());
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // search parent groups ids for ancestors
            while (lstParentGroupIDs.Count > 0)
            {
                // Breadth-first walk: each pass queries all queued parent IDs in one IN list,
                // without the 70-ID batching, then replaces the queue with the parents of the
                // groups just added.
                using (DataTable dtblGroup = m_DWCoreDataObject.SelectObjects(Const_SsoManualGroup,
                                    IDManualGroupsWhereClause(lstParentGroupIDs),
                                    string.Empty, false))
                {
                    // clear the list of parent group ids so that we can put new ids inside
                    lstParentGroupIDs.Clear();

                    // An invalid group is dropped together with its own parents, so an expired
                    // middle group hides the groups above it.
                    foreach (DataRow row in dtblGroup.Rows)
                    {
                        bool validAccount = false;

                        if (dtblGroup.Columns.Contains(Const_AccountDisabled))
                        {
                            bool isDisabled = DWConvertion.ToBoolean(row[Const_AccountDisabled]);
                            if (!isDisabled)
                            {
                                if (!(row[Const_Validity] is System.DBNull))
                                {
                                    vd.Deserialize(DWConvertion.ToString(row[Const_Validity]));
                                    if (vd.IsValidDate(curDbTime))
                                    {
                                        validAccount = true;
                                    }
                                }
                                else
                                {
                                    validAccount = true;
                                }
                            }
                        }
                        else
                        {
                            validAccount = true;
                        }

                        // The name check stops the walk on cycles and shared ancestors: with A
                        // having parent B, B having C and C having A, the walk adds B, then C,
                        // then finds A already listed and ends with an empty queue.
                        if (validAccount && !lstGroupNames.Contains((string)row[Const_Name]))
                        {
                            // add group name to the list
                            lstGroupNames.Add((string)row[Const_Name]);
                            // add group id to the list
                            lstGroupIDs.Add(row[Const_ID].ToString().ToUpper());

                            // if the current group has a parent also add this parent to the lstParentGroupIDs list
                            // so that we can search for ancestors
                            if (row[Const_IDParentManualGroup] != DBNull.Value)
                            {
                                lstParentGroupIDs.Add(row[Const_IDParentManualGroup].ToString().ToUpper());
                            }
                        }

                    }
                }
            }

            // Names and IDs grow in step for groups, but ids also starts with the user ID, so ids
            // holds one more entry than the returned list.
            ids = lstGroupIDs.ToArray(typeof(string)) as string[];

            return lstGroupNames;
        }

        /// <summary>
        /// Changes user account password and returns true or false
        /// depending on whether password was successfully changed
        /// </summary>		
        public bool ChangePassword(string sTicket, string sOldPassword, string sNewPassword)
        {
            // Returns whatever the data object reports; this class adds no checks of its own.
            return this.m_DWCoreDataObject.ChangePassword(sTicket, sOldPassword, sNewPassword);
        }

        /// <summary>
        /// Combines three sources: manual groups linked to the stored custom user, custom groups
        /// the provider reports for the user, and the manual groups mapped to those custom groups,
        /// then walks manual group ancestors. It throws CustomAuthenticationException only when the
        /// user is not stored, not enabled or expired, and the provider reports no groups.
        /// </summary>
        public void TryGetCustomAuthenticationObjects(ISsoProviderInformation SsoCustomProvider,
                                                    string userName, string password, string[] AdditionalParameter, ref SsoUser User, out bool blnCustomUserExists, out ArrayList manualGroups,
                                                    out CustomGroups groups, out string[] ids)
        {
            // Outputs start empty so that callers receive usable lists on every path that returns.
            blnCustomUserExists = true;
            manualGroups = new ArrayList();
            groups = new CustomGroups();
            ids = new string[0];

            // Collects the user's ID followed by every added group ID, all uppercase, and ends up
            // in ids.
            ArrayList lstGroupIDs = new ArrayList();
            // list of parent group ids that we'll search later for other parent groups
            ArrayList lstParentGroupIDs = new ArrayList();

            DateTime curDbTime = this.m_DWCoreDataObject.GetCurrentDbTime();
            ValidityDate vd = new ValidityDate();

            // The user is looked up by User.Name, not by the userName argument, together with the
            // provider's type.
            using (DataTable dtblCustomerUser =
                this.m_DWCoreDataObject.SelectObjects(Const_SsoCustomUser,
                                NameTypeWhereClause(User.Name, SsoCustomProvider.ProviderType), string.Empty, false))
            {
                // blnCustomUserExists ends false for no row, a disabled row, or a Validity text
                // that fails at the database time; a DBNull Validity counts as unlimited.
                if (dtblCustomerUser.Rows.Count == 0)
                {
                    blnCustomUserExists = false;
                }
                else
                {
                    // Without the AccountDisabled column the Validity column is not read at all
                    // and the found user always counts.
                    if (dtblCustomerUser.Columns.Contains(Const_AccountDisabled))
                    {
                        bool isDisabled = DWConvertion.ToBoolean(dtblCustomerUser.Rows[0][Const_AccountDisabled]);
                        if (isDisabled)
                        {
                            blnCustomUserExists = false;
                        }
                        else
                        {
                            if (!(dtblCustomerUser.Rows[0][Const_Validity] is System.DBNull))
                            {
                                vd.Deserialize(DWConvertion.ToString(dtblCustomerUser.Rows[0][Const_Validity]));
                                if (!vd.IsValidDate(curDbTime))
                                {

                                    blnCustomUserExists = false;
                                }
                            }
                        }
                    }

                    if (blnCustomUserExists)
                    {
                        Guid CustomUserID = new Guid(dtblCustomerUser.Rows[0][Const_ID].ToString());
                        lstGroupIDs.Add(CustomUserID.ToString().ToUpper());

                        // If the stored identifier differs, User is replaced with a new SsoUser
                        // keeping type, name and description, so the caller sees the stored
                        // identifier afterwards.
                        string userIdentifier = (string)dtblCustomerUser.Rows[0][Const_Identifier];
                        if (User.Identifier != userIdentifier)
                        {
                            User = new SsoUser(User.ProviderType, User.Name, User.Description, userIdentifier);
                        }

                        // Manual groups linked directly to this custom user; IDs are deduplicated
                        // before batching.
                        using (DataTable dtblCustomerUserAndManualGroup =
                                            this.m_DWCoreDataObject.SelectObjects(Const_SsoCustomUserManualGroup,
                                                                           IDCustomUserWhereClause(CustomUserID.ToString()),
                                                                           string.Empty, false))
                        {
                            if (dtblCustomerUserAndManualGroup.Rows.Count > 0)
                            {
                                ArrayList IDManualGroupsArrayList = new ArrayList();
                                for (int i = 0; i < dtblCustomerUserAndManualGroup.Rows.Count; i++)
                                {
                                    string strIDManualGroup =
                                        dtblCustomerUserAndManualGroup.Rows[i][Const_IDManualGroup].ToString().ToUpper();

                                    if (!IDManualGroupsArrayList.Contains(strIDManualGroup))
                                    {
                                        IDManualGroupsArrayList.Add(strIDManualGroup);
                                    }
                                }

                                // Same ceiling division into batches of 70 as in the manual user
                                // path.
                                int maxrow = Convert.ToInt32(RETRIEVE_MAX_ROWS);
                                int count = (IDManualGroupsArrayList.Count + maxrow - 1) / maxrow;

                                for (int i = 0; i < count; i++)
                                {
                                    ArrayList arrayToRetrive = CopyRange(IDManualGroupsArrayList, i * maxrow, maxrow);
                                    // These direct groups are added without the name check that
                                    // later steps apply.
                                    DataTable dtblGroup = this.m_DWCoreDataObject.SelectObjects(Const_SsoManualGroup,
                                                                                    IDManualGroupsWhereClause(arrayToRetrive),
                                                                                    string.Empty, false);
                                    foreach (DataRow row in dtblGroup.Rows)
                                    {
                                        bool validAccount = false;

                                        if (dtblGroup.Columns.Contains(Const_AccountDisabled))
                                        {
                                            bool isDisabled = DWConvertion.ToBoolean(row[Const_AccountDisabled]);
                                            if (!isDisabled)
                                            {
                                                if (!(row[Const_Validity] is System.DBNull))
                                                {
                                                    vd.Deserialize(DWConvertion.ToString(row[Const_Validity]));
                                                    if (vd.IsValidDate(curDbTime))
                                                    {
                                                        validAccount = true;
                                                    }
                                                }
                                                else
                                                {
                                                    validAccount = true;
                                                }

                                            }
                                        }
                                        else
                                        {
                                            validAccount = true;
                                        }

                                        // Same disabled and validity rule as for manual users;
                                        // parents are queued for the shared ancestor walk at the
                                        // end.
                                        if (validAccount)
                                        {
                                            // add group name to the list
                                            manualGroups.Add((string)row[Const_Name]);
                                            // add group id to the list
                                            lstGroupIDs.Add(row[Const_ID].ToString().ToUpper());

                                            // if there is a manual parent group then also add the group id to the lstParentGroupIDs list
                                            // so that later we can search for ancestors of the current parent group
                                            if (row[Const_IDParentManualGroup] != DBNull.Value)
                                            {
                                                lstParentGroupIDs.Add(row[Const_IDParentManualGroup].ToString().ToUpper());
                                            }
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Load all Sso Custom Groups
            using (DataTable dtblAllGroups = this.m_DWCoreDataObject.SelectObjects(Const_SsoCustomGroup, SSOTypeWhereClause(SsoCustomProvider.ProviderType), string.Empty, false))
            {
                // Every valid custom group of this provider type is collected so the provider can
                // be asked about each one.
                List<DataRow> rows = new List<DataRow>();

                // Same group rule: a disabled group is skipped, DBNull Validity counts as
                // unlimited, and without the AccountDisabled column all groups count.
                for (int i = 0; i < dtblAllGroups.Rows.Count; i++)
                {
                    bool validAccount = false;

                    if (dtblAllGroups.Columns.Contains(Const_AccountDisabled))
                    {
                        bool isDisabled = DWConvertion.ToBoolean(dtblAllGroups.Rows[i][Const_AccountDisabled]);
                        if (!isDisabled)
                        {
                            if (!(dtblAllGroups.Rows[i][Const_Validity] is System.DBNull))
                            {
                                vd.Deserialize(DWConvertion.ToString(dtblAllGroups.Rows[i][Const_Validity]));
                                if (vd.IsValidDate(curDbTime))
                                {
                                    validAccount = true;
                                }
                            }
                            else
                            {
                                validAccount = true;
                            }
                        }
                    }
                    else
                    {
                        validAccount = true;
                    }

                    if (validAccount)
                    {
                        rows.Add(dtblAllGroups.Rows[i]);
                    }


                }

                // Create Group Infos for CustomProvider
                SsoGroup[] groupInfos = new SsoGroup[rows.Count];
                // Each SsoGroup carries the provider type, stored name and identifier, with a null
                // description.
                for (int i = 0; i < rows.Count; i++)
                {
                    DataRow row = rows[i];
                    groupInfos[i] = new SsoGroup(SsoCustomProvider.ProviderType, (string)row[Const_Name], null, (string)row[Const_Identifier]);
                }

                // Get the membership from the custom provider
                SsoCustomProvider.SetUserContext(userName, password, AdditionalParameter);
                // SetUserContext has to run first so the provider has the credentials and extra
                // parameters when membership is read.
                IEnumerable<SsoGroup> userGroups = SsoCustomProvider.GetUserGroups(User, groupInfos);

                // If we get not results and user is not managed -> fail
                if (userGroups == null || userGroups.Count() == 0)
                {
                    // An empty or null result fails only for users that are not stored and valid;
                    // a stored user keeps the manual groups found so far.
                    if (!blnCustomUserExists)
                    {
                        throw new CustomAuthenticationException();
                    }
                }
                else
                {
                    // Select all dataRows which are in the result set
                    DataRow[] filteredRows = dtblAllGroups.Select(this.NamesFilterExpression(userGroups));

                    // add custom groups and load from mapped manual groups
                    foreach (DataRow row in filteredRows)
                    {
                        // The filter keeps rows whose Name equals a reported group name, using the
                        // DataTable expression built from the result.
                        string groupname = (string)row[Const_Name];
                        string groupidentifier = (string)row[Const_Identifier];
                        string groupOriginalname = string.Empty;
                        // A DBNull Original column becomes an empty original name.
                        if (row[Const_OriginalName] != DBNull.Value)
                        {
                            groupOriginalname = (string)row[Const_OriginalName];
                        }

                        groups.Add(new CustomGroup(groupname, groupOriginalname, groupidentifier));

                        // Custom group IDs are added to ids here; their names go into groups, not
                        // into manualGroups.
                        lstGroupIDs.Add(row[Const_ID].ToString().ToUpper());
                    }

                    // IDs are deduplicated so each custom group is looked up once in the mapping
                    // table.
                    ArrayList IDCustomGroupsArrayList = new ArrayList();
                    for (int i = 0; i < filteredRows.Length; i++)
                    {
                        string strIDCustomGroup = filteredRows[i][Const_ID].ToString().ToUpper();

                        if (!IDCustomGroupsArrayList.Contains(strIDCustomGroup))
                        {
                            IDCustomGroupsArrayList.Add(strIDCustomGroup);
                        }
                    }

                    // Custom group IDs are batched by 70, and each batch's manual group IDs are
                    // batched by 70 again.
                    int maxrow = Convert.ToInt32(RETRIEVE_MAX_ROWS);
                    int count = (IDCustomGroupsArrayList.Count + maxrow - 1) / maxrow;

                    for (int i = 0; i < count; i++)
                    {
                        ArrayList arrayToRetrieve = CopyRange(IDCustomGroupsArrayList, i * maxrow, maxrow);
                        using (DataTable dtblCustomGroupAndManualGroup = this.m_DWCoreDataObject.SelectObjects(Const_SsoCustomGroupManualGroup, IDCustomGroupsWhereClause(arrayToRetrieve), string.Empty, false))
                        {
                            // A batch with no mapping rows is skipped, and the next batch is
                            // tried.
                            if (dtblCustomGroupAndManualGroup.Rows.Count == 0)
                            {
                                continue;
                            }
                            ArrayList IDManualGroupsArrayList = new ArrayList();
                            for (int j = 0; j < dtblCustomGroupAndManualGroup.Rows.Count; j++)
                            {
                                string strIDManualGroup =
                                        dtblCustomGroupAndManualGroup.Rows[j][Const_IDManualGroup].ToString().ToUpper();

                                if (!IDManualGroupsArrayList.Contains(strIDManualGroup))
                                {
                                    IDManualGroupsArrayList.Add(strIDManualGroup);
                                }
                            }

                            // 75 mapped manual groups, for example, give (75 + 69) / 70 = 2
                            // queries of 70 and 5 IDs.
                            int maxrowcg = Convert.ToInt32(RETRIEVE_MAX_ROWS);
                            int countcg = (IDManualGroupsArrayList.Count + maxrowcg - 1) / maxrowcg;

                            for (int j = 0; j < countcg; j++)
                            {
                                ArrayList arrayToRetriveCg = CopyRange(IDManualGroupsArrayList, j * maxrowcg, maxrowcg);
                                using (DataTable dtblManualGroup = this.m_DWCoreDataObject.SelectObjects(Const_SsoManualGroup, IDManualGroupsWhereClause(arrayToRetriveCg), string.Empty, false))
                                {
                                    foreach (DataRow row in dtblManualGroup.Rows)
                                    {

                                        bool validAccount = false;

                                        if (dtblManualGroup.Columns.Contains(Const_AccountDisabled))
                                        {
                                            bool isDisabled = DWConvertion.ToBoolean(row[Const_AccountDisabled]);
                                            if (!isDisabled)
                                            {
                                                if (!(row[Const_Validity] is System.DBNull))
                                                {
                                                    vd.Deserialize(DWConvertion.ToString(row[Const_Validity]));
                                                    if (vd.IsValidDate(curDbTime))
                                                    {
                                                        validAccount = true;
                                                    }
                                                }
                                                else
                                                {
                                                    validAccount = true;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            validAccount = true;
                                        }

                                        // The name check skips manual groups already added by an
                                        // earlier path, so a group reached both directly and
                                        // through a custom group appears once.
                                        if (validAccount && !manualGroups.Contains((string)row[Const_Name]))
                                        {
                                            // add group name to the list
                                            manualGroups.Add((string)row[Const_Name]);
                                            // add group id to the list
                                            lstGroupIDs.Add(row[Const_ID].ToString().ToUpper());

                                            // if there is a manual parent group then also add the group id to the lstParentGroupIDs list
                                            // so that later we can search for ancestors of the current parent group
                                            if (row[Const_IDParentManualGroup] != DBNull.Value)
                                            {
                                                lstParentGroupIDs.Add(row[Const_IDParentManualGroup].ToString().ToUpper());
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // search parent groups ids for ancestors
            while (lstParentGroupIDs.Count > 0)
            {
                // Same breadth-first ancestor walk as in the manual user path; here the name is
                // checked before validity.
                using (DataTable dtblGroup =
                    this.m_DWCoreDataObject.SelectObjects(Const_SsoManualGroup,
                                                   IDManualGroupsWhereClause(lstParentGroupIDs),
                                                   string.Empty, false))
                {
                    // clear the list of parent group ids so that we can put new ids inside
                    lstParentGroupIDs.Clear();

                    foreach (DataRow row in dtblGroup.Rows)
                    {
                        // Known names end the walk on cycles; an invalid ancestor is dropped
                        // together with its own parents.
                        if (!manualGroups.Contains((string)row[Const_Name]))
                        {
                            bool add = false;

                            if (dtblGroup.Columns.Contains(Const_AccountDisabled))
                            {
                                bool isDisabled = DWConvertion.ToBoolean(row[Const_AccountDisabled]);
                                if (!isDisabled)
                                {
                                    if (!(row[Const_Validity] is System.DBNull))
                                    {
                                        vd.Deserialize(DWConvertion.ToString(row[Const_Validity]));
                                        if (vd.IsValidDate(curDbTime))
                                        {
                                            add = true;
                                        }
                                    }
                                    else
                                    {
                                        add = true;
                                    }

                                }
                            }
                            else
                            {
                                add = true;
                            }

                            if (add)
                            {

                                // add group name to the list
                                manualGroups.Add((string)row[Const_Name]);
                                // add group id to the list
                                lstGroupIDs.Add(row[Const_ID].ToString().ToUpper());

                                // if the current group has a parent also add this parent to the lstParentGroupIDs list
                                // so that we can search for ancestors
                                if (row[Const_IDParentManualGroup] != DBNull.Value)
                                {
                                    lstParentGroupIDs.Add(row[Const_IDParentManualGroup].ToString().ToUpper());
                                }
                            }
                        }
                    }
                }
            }

            // Replaces the empty array set at the start; if the user row was not used, ids holds
            // only custom and manual group IDs.
            ids = lstGroupIDs.ToArray(typeof(string)) as string[];
        }

        /// <summary>
        /// Returns the registered application name for a known context, and null for a null or
        /// empty context, an unknown key or any exception.
        /// </summary>
        public string ValidateApplicationContext(string applicationContext)
        {
            if (!String.IsNullOrEmpty(applicationContext))
            {
                try
                {
                    // The lookup key is the Utils.CodeOneWay result for the literal "REGAPP" and
                    // the context text; the context itself is never placed in the query.
                    string key = Utils.CodeOneWay("REGAPP", applicationContext);
                    string wherePart = string.Format("(@@Key='{0}')", key);

                    // Only the first matching row is read, and its Name column is returned as
                    // text.
                    using (DataTable dtblCustomerUser = this.m_DWCoreDataObject.SelectObjects(Const_RegisterredApplication, wherePart, string.Empty, true))
                    {
                        if (dtblCustomerUser.Rows.Count > 0)
                        {
                            return dtblCustomerUser.Rows[0][Const_Name].ToString();
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            // Any exception in the lookup is swallowed in the catch above, so failures reach the
            // caller only as null.
            return null;
        }

        /// <summary>
        /// Logs in again with a real user account and its ID list, taking the same route as the
        /// constructor did: connection string first, then registration object, then repository
        /// name.
        /// </summary>
        internal void RegisterInternalUser(string userAccount, string[] IDs)
        {
            // After the connection-string constructor the repository name is passed as empty, as
            // in that constructor.
            if (m_boolUseConnectionString)
            {
                ((ISsoConnection)this.m_DWCoreDataObject).LoginSso(string.Empty, userAccount, IDs, string.Empty, this.m_allowUpdateDatabase);
                return;
            }
            else
            {
                // A non-null registration object means the second constructor ran; otherwise the
                // repository name is used.
                if (this.m_CommonObjectStore != null)
                {
                    ((ISsoConnection)this.m_DWCoreDataObject).LoginSso(this.m_CommonObjectStore, userAccount, IDs, string.Empty, m_allowUpdateDatabase);
                    return;
                }
            }

            ((ISsoConnection)this.m_DWCoreDataObject).LoginSso(this.m_repository, userAccount, IDs, string.Empty, this.m_allowUpdateDatabase);
        }

        #region Private functions

        /// <summary>
        /// Creates statement used in Select for tables to filter rows 
        /// for names in stringarraylist
        /// </summary>
        private string NamesFilterExpression(ArrayList alst)
        {
            // Builds a DataTable expression such as Name in ('A','B') from a list of names,
            // skipping repeats; an empty list returns the empty string.
            List<string> alreadyincluded = new List<string>();
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < alst.Count; i++)
            {
                string name = (string)alst[i];

                if (!alreadyincluded.Contains(name))
                {
                    alreadyincluded.Add(name);

                    // The first item is always included, so a comma is written only before later
                    // items.
                    if (i != 0)
                    {
                        sb.Append(",");
                    }

                    // Quotes are doubled for the expression syntax, so O'Brien becomes 'O''Brien',
                    // and null becomes ''.
                    sb.Append("'" + (name ?? string.Empty).Replace("'", "''") + "'");
                }
            }

            string ret = string.Empty;
            if (sb.Length > 0)
            {
                // This is DataTable.Select syntax, so the column is named plainly, without the @@
                // prefix the where clauses use.
                ret = "Name in (" + sb.ToString() + ")";
            }

            return ret;
        }

        private string NamesFilterExpression(IEnumerable<SsoGroup> memberGroups)
        {
            // Aggregate throws on an empty sequence; the only caller runs this after checking that
            // the provider returned at least one group. Groups "Sales" and "O'Brien" give
            // 'Sales','O''Brien'.
            string ret = memberGroups
                // Eliminate double entries
                .Distinct()
                // Aggregate all names into one string
                .Select(g => "'" + (g.Name ?? string.Empty).Replace("'", "''") + "'")
                .Aggregate((s, g) => s + "," + g);

            // Put filter expression around it
            if (ret.Length > 0)
            {
                // Gives Name in ('Sales','O''Brien') for the example above.
                ret = "Name in (" + ret + ")";
            }

            return ret;
        }

        private string NameWhereClause(string nameValue)
        {
            return string.Format("lower(@@{0})=lower(N'{1}')", Const_Name, nameValue.Replace("'", "''"));
        }

        /// <summary>
        /// Adds the provider type as an uppercase GUID, so the stored SSOType text must be
        /// uppercase for the match to succeed.
        /// </summary>
        private string NameTypeWhereClause(string nameValue, Guid guidSsoType)
        {
            return string.Format("(lower(@@{0})=lower('{1}') and @@{2}='{3}')", Const_Name, nameValue.Replace("'", "''"), Const_SsoType, guidSsoType.ToString().ToUpper());
        }

        /// <summary>
        /// Matches every row of one provider type; used to load all custom groups of a provider.
        /// </summary>
        private string SSOTypeWhereClause(Guid guidSsoType)
        {
            return string.Format("@@{0}='{1}'", Const_SsoType, guidSsoType.ToString().ToUpper());
        }

        private string NamesWhereClause(string[] stringArray)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < stringArray.Length; i++)
            {
                sb.Append(this.NameWhereClause(stringArray[i]));
                // The OR goes between clauses only, never after the last.
                if (i < (stringArray.Length - 1))
                    sb.Append(Const_OR);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Same as NamesWhereClause, but each clause also carries the provider type, and the OR is
        /// written before every clause except the first.
        /// </summary>
        private string NamesTypeWhereClause(string[] stringArray, Guid SSOProviderType)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < stringArray.Length; i++)
            {
                if (i > 0)
                    sb.Append(Const_OR);

                sb.Append(this.NameTypeWhereClause(stringArray[i], SSOProviderType));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Converts the list to a string array; an item that is not a string makes ToArray throw.
        /// </summary>
        private string NamesWhereClause(ArrayList alst)
        {
            return this.NamesWhereClause((string[])alst.ToArray(typeof(string)));
        }

        /// <summary>
        /// The ID is uppercased so it matches the uppercase form used throughout this class.
        /// </summary>
        private string IDManualUserWhereClause(string strIDManualUser)
        {
            return string.Format("@@{0}='{1}'", Const_IDManualUser, strIDManualUser.ToUpper());
        }

        /// <summary>
        /// Matches link rows by the custom user ID, uppercased.
        /// </summary>
        private string IDCustomUserWhereClause(string strIDWindowsUser)
        {

            return string.Format("@@{0}='{1}'", Const_IDCustomUser, strIDWindowsUser.ToUpper());

        }

        /// <summary>
        /// Single-ID form of the custom group match, with the ID uppercased.
        /// </summary>
        private string IDCustomGroupWhereClause(string id)
        {
            return string.Format("@@{0}='{1}'", Const_IDCustomGroup, id.ToUpper());
        }

        /// <summary>
        /// Despite the name, this matches the ID column of a group row, not a link column.
        /// </summary>
        private string IDManualGroupWhereClause(string strIDManualGroup)
        {
            return string.Format("@@{0}='{1}'", Const_ID, strIDManualGroup.ToUpper());
        }

        private string IDManualGroupsWhereClause(ArrayList listID)
        {
            //remove double ids
            List<string> alreadyincluded = new List<string>();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < listID.Count; i++)
            {
                // Each item is cast to string, so the lists passed in must hold only strings.
                string id = ((string)listID[i]).ToUpper();

                if (!alreadyincluded.Contains(id))
                {
                    alreadyincluded.Add(id);
                    // Index 0 is always included, so a comma is written only before later items.
                    if (i != 0)
                    {
                        sb.Append(",");
                    }

                    sb.Append("'" + id + "'");
                }
            }
            string ret = string.Empty;
            if (sb.Length > 0)
            {
                ret = "@@ID in (" + sb.ToString() + ")";
            }

            return ret;
        }

        /// <summary>
        /// Same construction as IDManualGroupsWhereClause, but over the IDCustomGroup column of the
        /// mapping table.
        /// </summary>
        private string IDCustomGroupsWhereClause(ArrayList arr)
        {
            //remove double ids
            List<string> alreadyincluded = new List<string>();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < arr.Count; i++)
            {
                string id = ((string)arr[i]).ToUpper();

                if (!alreadyincluded.Contains(id))
                {
                    alreadyincluded.Add(id);
                    if (i != 0)
                    {
                        sb.Append(",");
                    }

                    sb.Append("'" + id + "'");
                }
            }
            string ret = string.Empty;
            if (sb.Length > 0)
            {
                ret = "@@IDCustomGroup in (" + sb.ToString() + ")";
            }

            return ret;
        }

        #endregion

        /// <summary>
        /// Reads the sign-on ID from the connection; after Close this throws because the reference
        /// is null.
        /// </summary>
        public string SsoGuid
        {
            get { return _mIdwCoreSsoConnection.SsoId; }
        }

        /// <summary>
        /// Session timeout in minutes as the connection reports it; like SsoGuid, it fails after
        /// Close.
        /// </summary>
        public long ValidMinutes
        {
            get { return _mIdwCoreSsoConnection.SsoTimeoutMinutes; }
        }
    }
}
