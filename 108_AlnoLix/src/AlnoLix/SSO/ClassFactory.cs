/*
 * Wraps one DWCoreDataObject session against the SSO store and answers authentication and
 * authorization questions for it. Each constructor logs in to SSO in one of three ways: by
 * repository name, by registration object, or by connection string. The public methods then query
 * SSO object classes through SelectObjects, using filter strings built by the private helpers at
 * the end of the class. Every user or group row passes the same activity test: it is active unless
 * AccountDisabled is true or its Validity does not cover the database's current time. The two
 * authorization methods collect a user's direct manual groups in batches of at most
 * RETRIEVE_MAX_ROWS IDs, then climb parent manual groups one level per query. Close should be the
 * last call, because it releases the data object the other members use.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Repository.SsoApi;
using ZalneZa.Repository.Sso;

using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using AlnoLix.Tools.SSO;
using AlnoLix.Tools.SSO.Exceptions;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerLibrary;

namespace AlnoLix.SSO
{
    /// <summary>
    /// Holds one SSO data-object session and turns its raw table queries into yes/no answers,
    /// exceptions or lists of group names and IDs for the caller.
    /// </summary>
    internal sealed class ClassFactory
    {
        /// <summary>
        /// Repository name used by the first constructor, and reused by RegisterInternalUser when
        /// neither of the other two connection modes applies.
        /// </summary>
        private string m_repository;
        /// <summary>
        /// Registration object from the second constructor; when it is non-null,
        /// RegisterInternalUser logs in through it rather than through m_repository.
        /// </summary>
        private IRepositoryRegistration m_CommonObjectStore;
        /// <summary>
        /// Connection string from the third constructor; it is only read when
        /// m_boolUseConnectionString is true.
        /// </summary>
        private string m_connstring;
        private DatabaseProviderType m_provtype;
        /// <summary>
        /// True only after the connection-string constructor, and checked first by
        /// RegisterInternalUser to choose how to log in again.
        /// </summary>
        private bool m_boolUseConnectionString;
        /// <summary>
        /// The same instance as m_DWCoreDataObject, held through its ISsoConnection interface;
        /// SsoGuid and ValidMinutes read through this reference.
        /// </summary>
        private ISsoConnection _mIdwCoreSsoConnection;
        /// <summary>
        /// Data object behind every query, time lookup and password or account change in this
        /// class; Close sets it to null.
        /// </summary>
        private DWCoreDataObject m_DWCoreDataObject;
        /// <summary>
        /// Kept so that RegisterInternalUser passes the same update flag to LoginSso as the
        /// constructor did.
        /// </summary>
        private bool m_allowUpdateDatabase;
        
        #region Const
        private const string Const_Name = "Name";                                   //core 'SsoUserGroup' class Name attribute
        private const string Const_BadLoginCount = "BadLoginCount";                 //core 'SsoUserGroup' class BadLoginCount attribute
        private const string Const_SsoType = "SSOType";                             //core 'SsoUserGroup' class SSOType attribute
        private const string Const_Description = "Description";                     //core 'SsoUserGroup' class Description attribute
        private const string Const_Password = "Password";                           //core 'SsoUserGroup' class Password attribute
        private const string Const_Culture = "Culture";                             //core 'SsoUserGroup' class Culture attribute
        private const string Const_UserSecurity = "UserSecurity";                   //core 'SsoUserGroup' class UserSecurity attribute
        private const string Const_Identifier = "Identifier";                       //core 'SsoUserGroup' class Identifier attribute
        private const string Const_OriginalName = "Original";                       //core 'SsoUserGroup' class Original attribute
        private const string Const_ID = "ID";                                       //core 'DataObject' class id 
        private const string Const_AccountDisabled = "AccountDisabled";             //core 'DataObject' class AccountDisabled attribute
        private const string Const_Validity = "Validity";                           //core 'DataObject' class Validity attribute
        private const string Const_IDParentManualGroup = "IDParentManualGroup";     //core 'DataObject' class IDParentManualGroup attribute
        private const string Const_WindowsGroupID = "CustomGroupID";                //core 'DataObject' class CustomGroupID attribute
        private const string Const_SsoSetting = "SsoSetting";                       //core 'DataObject' class SsoSetting
        private const string Const_SsoManualUser = "SsoManualUser";                 //core 'DataObject' class SsoManualUser 
        private const string Const_SsoCustomUser = "SsoCustomUser";                 //core 'DataObject' class SsoCustomUser
        private const string Const_SsoCustomGroup = "SsoCustomGroup";               //core 'DataObject' class SsoCustomGroup
        private const string Const_SsoManualGroup = "SsoManualGroup";               //core 'DataObject' class SsoManualGroup
        private const string Const_SsoManualUserManualGroup = "SsoManualUserManualGroup";     //core 'DataObject' class SsoManualUserManualGroup
        private const string Const_SsoCustomUserManualGroup = "SsoCustomUserManualGroup";     //core 'DataObject' class SsoCustomUserManualGroup
        private const string Const_SsoCustomGroupManualGroup = "SsoCustomGroupManualGroup";   //core 'DataObject' class SsoCustomGroupManualGroup
        private const string Const_RegisterredApplication = "RegisterredApplication";           //core 'DataObject' class RegisteredApplication
        private const string Const_IDManualGroup = "IDManualGroup";             //core 'SsoUserGroup' class ManualGroup attribute
        private const string Const_IDManualUser = "IDManualUser";               //core 'SsoManualManualUser' class IDManualUser attribute
        private const string Const_IDCustomUser = "IDCustomUser";               //core 'SsoManualManualUser' class IDCustomUser attribute
        private const string Const_IDCustomGroup = "IDCustomGroup";             //core 'SsoManualManualUser' class IDCustomGroup attribute

        /// <summary>
        /// Separator placed between single-name clauses when NamesWhereClause and
        /// NamesTypeWhereClause combine several names into one filter.
        /// </summary>
        private const string Const_OR = " OR ";

        //*************************************/
        //      RETRIEVE_MAX_ROWS is the upper bound of IDs placed in a single '@@ID in (....)' expression,
        //  larger lists are queried in several batches.
        //*************************************/

        private const int RETRIEVE_MAX_ROWS = 70;
        #endregion //Const

        /// <summary>
        /// Repository-name mode: m_boolUseConnectionString is false and m_CommonObjectStore is
        /// null, so RegisterInternalUser later takes its repository branch.
        /// </summary>
        public ClassFactory(string repository, bool allowUpdateDatabase)
        {
            m_repository = repository;
            // Both connection-mode markers are cleared here because RegisterInternalUser tests
            // them in order to decide which LoginSso overload to call.
            m_boolUseConnectionString = false;
            m_CommonObjectStore = null;
            m_allowUpdateDatabase = allowUpdateDatabase;
            m_DWCoreDataObject = new AlnoLix.ServerLibrary.DWCoreDataObject();
            // The interface reference must point at the same object, or SsoGuid and ValidMinutes
            // would describe a different session from the queries.
            _mIdwCoreSsoConnection = m_DWCoreDataObject;
            // Logs in with an empty second argument; RegisterInternalUser later calls a LoginSso
            // overload that also passes the user account and the ID list.
            _mIdwCoreSsoConnection.LoginSso(repository, string.Empty, allowUpdateDatabase);
        }

        /// <summary>
        /// Registration-object mode. If the caller passes null here, RegisterInternalUser falls
        /// through to its repository branch, and m_repository is then an empty string.
        /// </summary>
        public ClassFactory(IRepositoryRegistration CommonObjectStore, bool allowUpdateDatabase)
        {
            m_repository = string.Empty;
            m_boolUseConnectionString = false;
            m_CommonObjectStore = CommonObjectStore;
            m_allowUpdateDatabase = allowUpdateDatabase;
            m_DWCoreDataObject = new AlnoLix.ServerLibrary.DWCoreDataObject();
            _mIdwCoreSsoConnection = m_DWCoreDataObject;
            _mIdwCoreSsoConnection.LoginSso(CommonObjectStore, string.Empty, allowUpdateDatabase);
        }

        /// <summary>
        /// Connection-string mode. m_repository is never assigned on this path, so it stays null;
        /// RegisterInternalUser does not read it because m_boolUseConnectionString is true.
        /// </summary>
        public ClassFactory(string connectionstring, DatabaseProviderType providerType, bool allowUpdateDatabase)
        {
            m_boolUseConnectionString = true;
            m_CommonObjectStore = null;
            m_connstring = connectionstring;
            m_provtype = providerType;
            m_allowUpdateDatabase = allowUpdateDatabase;
            // Only this constructor hands the connection string and provider type to the data
            // object; the other two rely on LoginSso to find the store.
            m_DWCoreDataObject = new AlnoLix.ServerLibrary.DWCoreDataObject(m_connstring, m_provtype);
            _mIdwCoreSsoConnection = m_DWCoreDataObject;
            // Logs in with an empty repository name because the data object was already given its
            // connection string above.
            _mIdwCoreSsoConnection.LoginSso(string.Empty, string.Empty, allowUpdateDatabase);
        }

        /// <summary>
        /// Drops both references to the session and closes the data object once. Calling Close a
        /// second time is harmless because of the null check, but GetCurrentDBTime and the query
        /// methods need the data object afterwards.
        /// </summary>
        public void Close()
        {
            ApplicationContext.Log.EnterFunctionWithName(GetType(), "SSOAuthentication.Close");
			_mIdwCoreSsoConnection = null;
            m_CommonObjectStore = null;
            if (m_DWCoreDataObject != null)
            {
                m_DWCoreDataObject.Close();
                m_DWCoreDataObject = null;
            }
        }

		/// <summary>
		/// Prefers the database clock so that time checks agree with the server, and falls back to
		/// UTC only when the session is closed or not connected.
		/// </summary>
		public DateTime GetCurrentTime()
		{
            if (m_DWCoreDataObject != null && m_DWCoreDataObject.Connected)
                return m_DWCoreDataObject.GetCurrentDbTime();

            return System.DateTime.UtcNow;
		}

        /// <summary>
        /// Unlike GetCurrentTime, this has no fallback and needs an open data object.
        /// </summary>
        public DateTime GetCurrentDBTime()
        {
            return m_DWCoreDataObject.GetCurrentDbTime();
        }

        /// <summary>
        /// Exposes the provider list through the data object's ISsoProviderManager view; returns
        /// null once Close has run.
        /// </summary>
        public ISsoProviderInformations SsoProviderInformations
        {
            get
            {
                if (m_DWCoreDataObject != null)
                {
                    return ((ISsoProviderManager)m_DWCoreDataObject).Providers;
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// Same pattern as SsoProviderInformations: returns null after Close instead of throwing.
        /// </summary>
        public ISsoProviderInformation BasicProvider
        {
            get
            {
                if (m_DWCoreDataObject != null)
                {                   
                    return ((ISsoProviderManager)m_DWCoreDataObject).BasicProvider;
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// Both out values are always filled from the data object. The return value is false only
        /// when the provider type is Combined, for example true for a single provider type and
        /// false for Combined.
        /// </summary>
        public bool GetInternalSSOConnection(out string ConnectionString, out DatabaseProviderType ProviderType)
        {
            ApplicationContext.Log.EnterFunctionWithName(GetType(), "SSOAuthentication.GetInternalSSOConnection");
            ConnectionString = ((ISsoConnString)m_DWCoreDataObject).SsoConnectionString();
            ProviderType = ((ISsoConnString)m_DWCoreDataObject).SsoDatabaseType();
            bool boolReturn = ((ProviderType == DatabaseProviderType.Combined) ? false : true);
            return boolReturn;
        }

        // reads out one sso setting and returns it to the dwcore connection object
        public SsoSetting LoadSsoSetting()
        {
            // Reads all SsoSetting rows with an empty filter and lets the SsoSetting constructor
            // interpret the table. The last argument is true here, as in
            // ValidateApplicationContext, whereas the user and group queries pass false.
            SsoSetting oSsoSetting = null;
            using (DataTable dtResult = m_DWCoreDataObject.SelectObjects(Const_SsoSetting, string.Empty, string.Empty, true))
            {
                oSsoSetting = new SsoSetting(dtResult);
            }//use
            return oSsoSetting;
        }

        /// <summary>
        /// Never returns false: it returns true on success and throws
        /// WrongUsernamePasswordException on every kind of failure, so callers must catch the
        /// exception rather than test the result.
        /// </summary>
        public bool ValidateUserNamePassword(string userName, string password)
        {
            ApplicationContext.Log.EnterFunctionWithName(GetType(), "SSOAuthentication.ValidateUserNamePassword", "userName", userName);

            // The name filter lowers both sides, so the lookup ignores case, and only the first
            // returned row is examined below.
            using (DataTable dtResult = m_DWCoreDataObject.SelectObjects(Const_SsoManualUser, NameWhereClause(userName), string.Empty, false))
            {
                // Stays false unless the account is active and both name and password match the
                // first row exactly.
                bool boolReturn = false;
                if (dtResult.Rows.Count != 0)
                {
                    // Validity is judged against the database time so that every client sees the
                    // same cutoff.
                    System.DateTime dtNow = m_DWCoreDataObject.GetCurrentDbTime();
                    ValidityDate oValidity = new ValidityDate();
                    bool isvalid = false;
                    // When the table has no AccountDisabled column, neither the disabled flag nor
                    // Validity is examined and the account counts as active.
                    if (dtResult.Columns.Contains(Const_AccountDisabled))
                    {
                        bool AccountDisabled = DWConvertion.ToBoolean(dtResult.Rows[0][Const_AccountDisabled]);
                        if (!AccountDisabled)
                        {
                            oValidity.Deserialize(DWConvertion.ToString(dtResult.Rows[0][Const_Validity]));
                            if (oValidity.IsValidDate(dtNow))
                                isvalid = true;
                        }
                    }
                    else
                        isvalid = true;

                    //userName retrunded has the right 'Upper' and 'Lower' cases
                    if (isvalid && string.Compare(userName, (string)dtResult.Rows[0][Const_Name]) == 0 &&
                        string.Compare(password, (string)dtResult.Rows[0][Const_Password]) == 0)
                    {
                        // The name comparison is case-sensitive even though the query was not:
                        // with a stored name of "admin", input "Admin" is found by the query but
                        // rejected here.
                        boolReturn = true;
                    }
                }

                if (!boolReturn)
                {
                    throw new WrongUsernamePasswordException();
                }
            }

            return true;
        }

        /// <summary>
        /// Tries three grounds in order: the ticket's custom user, then its manual group names,
        /// then its custom group names. The first active row on any ground returns true, and if
        /// none is found CustomAuthenticationException is thrown, so the method never returns
        /// false.
        /// </summary>
        public bool ValidateCustomTicket(AuthenticationTicket ticket)
        {
            ApplicationContext.Log.EnterFunctionWithName(GetType(), "SSOAuthentication.ValidateCustomTicket");

            // A ticket with no authentication type is rejected before any query runs.
            if (ticket.AuthenticationType == AuthenticationTypeEnum.None)
                throw new CustomAuthenticationException();

            DateTime dtNow = m_DWCoreDataObject.GetCurrentDbTime();
            // One ValidityDate instance is reused for every row below; each row deserializes its
            // own Validity into it before the check.
            ValidityDate oValidity = new ValidityDate();

            // The custom user itself is looked up only for these two ticket types; every other
            // type goes straight to the group checks.
            if (ticket.AuthenticationType == AuthenticationTypeEnum.CustomUser ||
                ticket.AuthenticationType == AuthenticationTypeEnum.CustomUserAndGroups)
            {
                // Matches the user by case-insensitive name and by the ticket's provider-type
                // GUID, so a user with the same name under another provider does not match.
                using (DataTable dtResult = m_DWCoreDataObject.SelectObjects(Const_SsoCustomUser, NameTypeWhereClause(ticket.Name, ticket.SsoProviderType), string.Empty, false))
                {
                    if (dtResult.Rows.Count > 0)
                    {
                        bool isvalid = false;
                        if (dtResult.Columns.Contains(Const_AccountDisabled))
                        {
                            bool AccDisabled = DWConvertion.ToBoolean(dtResult.Rows[0][Const_AccountDisabled]);
                            if (!AccDisabled)
                            {
                                oValidity.Deserialize(DWConvertion.ToString(dtResult.Rows[0][Const_Validity]));
                                if (oValidity.IsValidDate(dtNow))
                                    isvalid = true;
                            }
                        }
                        else
                            isvalid = true;
                        if (isvalid)
                            return true;
                    }
                }
            }

            // An empty group list produces an empty clause, and the query below is skipped. Note
            // that the if statement governs the whole using block.
            string strGroupsWhere = NamesWhereClause(ticket.Groups);
            if (strGroupsWhere.Length > 0)
            using (DataTable dtMG = m_DWCoreDataObject.SelectObjects(Const_SsoManualGroup, strGroupsWhere, string.Empty, false))
            {
                // Any one active manual group is enough; the loop returns on the first one and
                // ignores the rest.
                for (int i = 0; i < dtMG.Rows.Count; i++)
                {
                    bool isvalid = false;
                    if (dtMG.Columns.Contains(Const_AccountDisabled))
                    {
                        bool AccDisabled = DWConvertion.ToBoolean(dtMG.Rows[i][Const_AccountDisabled]);
                        if (!AccDisabled)
                        {
                            oValidity.Deserialize(DWConvertion.ToString(dtMG.Rows[i][Const_Validity]));
                            if (oValidity.IsValidDate(dtNow))
                                isvalid = true;
                        }
                    }
                    else
                        isvalid = true;
                    if (isvalid)
                        return true;
                }
            }


            // Custom groups are matched by name and by the ticket's provider type, in the same way
            // as the custom user above.
            string strCustomGroupsWhere = NamesTypeWhereClause(ticket.CustomGroups.NamesToStringArray(), ticket.SsoProviderType);
            if (strCustomGroupsWhere.Length > 0)
            using (DataTable dtCG = m_DWCoreDataObject.SelectObjects(Const_SsoCustomGroup, strCustomGroupsWhere, string.Empty, false))
            {
                for (int i = 0; i < dtCG.Rows.Count; i++)
                {
                    bool isvalid = false;
                    if (dtCG.Columns.Contains(Const_AccountDisabled))
                    {
                        bool AccDisabled = DWConvertion.ToBoolean(dtCG.Rows[i][Const_AccountDisabled]);
                        if (!AccDisabled)
                        {
                            oValidity.Deserialize(DWConvertion.ToString(dtCG.Rows[i][Const_Validity]));
                            if (oValidity.IsValidDate(dtNow))
                                isvalid = true;
                        }
                    }
                    else
                        isvalid = true;
                    if (isvalid)
                        return true;
                }
            }

            // Reached only when no user or group row was active.
            throw new CustomAuthenticationException();
        }

        /// <summary>
        /// Signals refusal by throwing MissingPermissionException rather than by returning a value,
        /// so callers just call it before an impersonated login.
        /// </summary>
        public void CheckLoginAsPermission()
        {
            ApplicationContext.Log.EnterFunctionWithName(GetType(), "SSOAuthentication.CheckLoginAsPermission");

            if (!((ISsoConnection)m_DWCoreDataObject).HasSsoPermission(SsoPermissionType.LoginAs))
                throw new MissingPermissionException();
        }

        /// <summary>
        /// Same check as CheckLoginAsPermission, but for the Admin permission.
        /// </summary>
        public void CheckAdminPermission()
        {
            ApplicationContext.Log.EnterFunctionWithName(GetType(), "SSOAuthentication.CheckAdminPermission");

            if (!((ISsoConnection)m_DWCoreDataObject).HasSsoPermission(SsoPermissionType.Admin))
                throw new MissingPermissionException();
        }

        /// <summary>
        /// With no provider, the name is looked up among manual users and that user's stored
        /// Password is returned through loginaspassword. With a provider, the custom user of that
        /// provider type is looked up and returned as a new SsoUser carrying its stored Identifier.
        /// No disabled or validity check happens on either path, and an unknown name throws.
        /// </summary>
        public AuthenticationTypeEnum TryGetTypeOfUser(ISsoProviderInformation SsoCustomProvider, string userNameLoginAs,
                                                       out string loginaspassword,  out SsoUser user)
        {
            // The out values are cleared first, so the unused one stays empty or null whichever
            // branch returns.
            loginaspassword = string.Empty;
            user = null;
            if (SsoCustomProvider == null)
            {

            	using (DataTable dtUsers = m_DWCoreDataObject.SelectObjects(Const_SsoManualUser, NameWhereClause(userNameLoginAs), string.Empty, false))
				{
					if (dtUsers.Rows.Count > 0)
					{
						loginaspassword = (string) dtUsers.Rows[0][Const_Password];
						return AuthenticationTypeEnum.UserPassword;
					}
				}
            }
            else
            {
                using (DataTable dtWindowsUsers = m_DWCoreDataObject.SelectObjects(Const_SsoCustomUser, NameTypeWhereClause(userNameLoginAs, SsoCustomProvider.ProviderType), string.Empty, false))
                {
                    if (dtWindowsUsers.Rows.Count > 0)
                    {
                        user = new SsoUser(SsoCustomProvider.ProviderType, userNameLoginAs, null, (string)dtWindowsUsers.Rows[0][Const_Identifier]);
                        return AuthenticationTypeEnum.CustomUser;
                    }
                }
            }

            throw new WrongUsernamePasswordException();
        }

        /// <summary>
        /// Sets or resets the Bad Login Count'
        /// </summary>
        /// <param name="bReset">True = reset the number to 0, otherwise it will increment it</param>
        internal bool SetBadLoginCount(string sTicket, bool bReset)
        {
            // Delegates entirely to the data object, which selects the account by the ticket
            // string.
            return m_DWCoreDataObject.SetBadLoginCount(sTicket, bReset);
        }

        /// <summary>
        /// Disables or Enables the account
        /// </summary>
        internal bool DisableAccount(bool Disable, string sTicket)
        {
            // Delegates to the data object; note that the flag comes first here but the ticket
            // comes first in SetBadLoginCount.
            return m_DWCoreDataObject.DisableAccount(Disable, sTicket);
        }

        /// <summary>
        /// Returns the user's Culture column and hands back UserSecurity through the out parameter.
        /// If the Culture column exists but holds null, the result is an empty string; only when
        /// the column is missing altogether does it fall back to the current thread's culture name.
        /// An unknown user throws WrongUsernamePasswordException.
        /// </summary>
        public string TryGetUserCulture(string userName, out string usersecurity)
        {
            string tmpUserCulture = string.Empty;

            usersecurity = string.Empty;

            using (DataTable dtUsers = m_DWCoreDataObject.SelectObjects(Const_SsoManualUser, NameWhereClause(userName), string.Empty, false))
            {
                if (dtUsers.Rows.Count == 0)
                {
                    throw new WrongUsernamePasswordException();
                }

                if (dtUsers.Columns.Contains(Const_Culture))
                {
                    if (!(dtUsers.Rows[0][Const_Culture] is DBNull))
                    {
                        tmpUserCulture = dtUsers.Rows[0][Const_Culture].ToString();
                    }
                }
                else
                {
                    tmpUserCulture = Convert.ToString(System.Threading.Thread.CurrentThread.CurrentCulture.Name);
                }

                // UserSecurity stays empty when its column is missing or null.
                if (dtUsers.Columns.Contains(Const_UserSecurity) && !(dtUsers.Rows[0][Const_UserSecurity] is DBNull))
                {
                    usersecurity = dtUsers.Rows[0][Const_UserSecurity].ToString();
                }
            }

            return tmpUserCulture;
        }

        /// <summary>
        /// Returns at most count items starting at startindex and silently stops at the end of the
        /// source. For example, with 150 items, startindex 140 and count 70, only items 140 to 149
        /// are copied.
        /// </summary>
        private ArrayList CopyRange(ArrayList sourcelist, int startindex, int count)
        {
            ArrayList list = new ArrayList();
            for (int index = startindex; index < startindex + count; index++)
            {
                if (sourcelist.Count > index)
                    list.Add(sourcelist[index]);
            }
            return list;
        }


        /// <summary>
        /// Validates a manual user and returns the names of all active manual groups reachable from
        /// that user, including parent groups. Through ids it also returns the user's ID followed
        /// by every collected group ID, all upper-cased. Any failure throws: unknown user, wrong
        /// password, expired account or a validator rejection.
        /// </summary>
        public ArrayList TryGetUserPasswordAuthorizationObjects(ref string userName, string password, string PlainPwd, out string[] ids,
            ref SSOSecurityValidator oSecurityValidator, bool bValidateUser, ref bool bIsStaticUser, ref string orgpassword,
            ref int iBadLoginCount)
        {
            ArrayList authorizeobjects = new ArrayList();
            ArrayList alstAllObjIds = new ArrayList(), alstParentIds = new ArrayList();

            string idManualUser = string.Empty;
            string passWord = string.Empty;
            // All validity checks in this call use this single database timestamp, so every row is
            // judged against the same moment.
            DateTime dtNow = m_DWCoreDataObject.GetCurrentDbTime();
            ValidityDate oValidity = new ValidityDate();

            string cultureName;
            Guid idmanualuser;
            string strpassword = string.Empty;

            using (DataTable dtUsers = m_DWCoreDataObject.SelectObjects(Const_SsoManualUser, NameWhereClause(userName), string.Empty, false))
            {
                if (dtUsers.Rows.Count == 0)
                {
                    throw new WrongUsernamePasswordException();
                }
                else
                {
                    idManualUser = dtUsers.Rows[0][Const_ID].ToString();
                    // Static users skip the account-status, validity and security-validator checks
                    // below, and always have their password compared without regard to case.
                    bIsStaticUser = m_DWCoreDataObject.IsObjectStatic(idManualUser);
                    passWord = dtUsers.Rows[0][Const_Password].ToString();
                    // Hands the stored password back to the caller through the ref parameter
                    // whatever the outcome of validation.
                    orgpassword = passWord;
                    // When the column is missing, the caller's iBadLoginCount is left unchanged
                    // because it is passed by ref.
                    if(dtUsers.Columns.Contains(Const_BadLoginCount))
                        iBadLoginCount = Convert.ToInt32(dtUsers.Rows[0][Const_BadLoginCount]);

                    // Culture follows the same rules as TryGetUserCulture and is passed on to
                    // C4.CodePassword below.
                    cultureName = string.Empty;
                    if (dtUsers.Columns.Contains(Const_Culture))
                    {
                        if (!(dtUsers.Rows[0][Const_Culture] is DBNull))
                        {
                            cultureName = dtUsers.Rows[0][Const_Culture].ToString();
                        }
                    }
                    else
                    {
                        cultureName = Convert.ToString(System.Threading.Thread.CurrentThread.CurrentCulture.Name);
                    }

                    if (dtUsers.Columns.Contains(Const_UserSecurity) && !(dtUsers.Rows[0][Const_UserSecurity] is DBNull))
                    {
                        // The validator's settings must be loaded before it decides case
                        // sensitivity and before its validation calls below.
                        oSecurityValidator.SetUserSettings(dtUsers.Rows[0][Const_UserSecurity].ToString());
                    }

                    // The validator decides from the stored password whether case matters; that
                    // flag is passed to C4.CodePassword together with the user name, plain
                    // password and culture, and the result is then compared with the stored value.
                    if (oSecurityValidator.IsStoredPasswordCaseSensitive(passWord))
                        strpassword = ClassCrypt.C4.CodePassword(userName, PlainPwd, true, cultureName);
                    else
                        strpassword = ClassCrypt.C4.CodePassword(userName, PlainPwd, false, cultureName);

                    // When bValidateUser is false, only a password comparison is made (the
                    // GlobalUser path below), with no account-status, validity or validator
                    // checks.
                    if (bValidateUser)
                    {

                        if (!bIsStaticUser)
                        {
                            oSecurityValidator.CheckAccountStatus(dtUsers);
                            // Validity is enforced only when the column exists and holds a value;
                            // a null Validity never blocks the login here.
                            if (dtUsers.Columns.Contains(Const_Validity) && !(dtUsers.Rows[0][Const_Validity] is DBNull))
                            {
                                oValidity.Deserialize(DWConvertion.ToString(dtUsers.Rows[0][Const_Validity]));
                                if (!oValidity.IsValidDate(dtNow))
                                {
                                    throw new AccountDisabledException();
                                }
                            }
                        }

                        if (!bIsStaticUser)
                        {
                            // PasswordCaseSensitive chooses between an exact comparison and a
                            // case-insensitive one; the validator then gets its own check using
                            // the caller's password argument.
                            if (oSecurityValidator.SecuritySettings.PasswordCaseSensitive)
                            {
                                if (string.Compare(strpassword, passWord, false) != 0)
                                {
                                    throw new WrongUsernamePasswordException();
                                }
                                oSecurityValidator.ValidatePasswordCaseSensitive(password, passWord, true);
                            }
                            else
                            {
                                if (string.Compare(strpassword, passWord, true) != 0)
                                {
                                    throw new WrongUsernamePasswordException();
                                }
                                oSecurityValidator.ValidatePasswordCaseSensitive(password, passWord, false);
                            }
                        }
                        else if (string.Compare(strpassword, passWord, true) != 0)
                        {
                            throw new WrongUsernamePasswordException();
                        }

                        // ValidateUser runs only after the password matched, so a wrong password
                        // is always reported as WrongUsernamePasswordException before any
                        // validator rule.
                        if (!bIsStaticUser)
                            oSecurityValidator.ValidateUser(dtUsers);
                    }
                    else //ValidateBy GlobalUser
                    {
                        // With a plain password the result of C4.CodePassword is compared; with an
                        // empty PlainPwd the password argument is compared directly with the
                        // stored value. Both comparisons ignore case.
                        if (PlainPwd.Length > 0)
                        {
                            if (string.Compare(strpassword, passWord, true) != 0)
                            {
                                throw new WrongUsernamePasswordException();
                            }
                        }
                        else if (string.Compare(password, passWord, true) != 0)
                        {
                            throw new WrongUsernamePasswordException();
                        }
                    }
                    // Assigned only on the success branch; the other branch throws, which is why
                    // the later queries can use idmanualuser.
                    idmanualuser = new Guid(dtUsers.Rows[0][Const_ID].ToString());
                    // The user's own ID is always the first entry of the returned ids.
                    alstAllObjIds.Add(idmanualuser.ToString().ToUpper());
                }
            }



            // Link rows map this user to its direct manual groups; every matched group ID is
            // collected before any group row is read.
            using (DataTable dtMMU = m_DWCoreDataObject.SelectObjects(Const_SsoManualUserManualGroup, IDManualUserWhereClause(idmanualuser.ToString()), string.Empty, false))
            {
                if (dtMMU.Rows.Count > 0)
                {
                    ArrayList alstStrIDManualGroup = new ArrayList();
                    for (int j = 0; j < dtMMU.Rows.Count; j++)
                    {
                        string strIDManualGroup = dtMMU.Rows[j][Const_IDManualGroup].ToString().ToUpper();
                        alstStrIDManualGroup.Add(strIDManualGroup);
                    }
                    // Ceiling division into batches: 150 IDs give (150 + 69) / 70 = 3 batches of
                    // 70, 70 and 10. Duplicate IDs in this list are removed per batch by
                    // IDManualGroupsWhereClause.
                    int totalcount = (alstStrIDManualGroup.Count + RETRIEVE_MAX_ROWS - 1) / RETRIEVE_MAX_ROWS;
                    for (int i = 0; i < totalcount; i++)
                    {
                        ArrayList tempalstStrIDManualGroup = CopyRange(alstStrIDManualGroup, i * RETRIEVE_MAX_ROWS, RETRIEVE_MAX_ROWS);

                        using (DataTable dtMG = m_DWCoreDataObject.SelectObjects(Const_SsoManualGroup, IDManualGroupsWhereClause(tempalstStrIDManualGroup), string.Empty, false))
                        {
                            foreach (DataRow dr in dtMG.Rows)
                            {
                                bool isvalid = false;
                                if (dtMG.Columns.Contains(Const_AccountDisabled))
                                {
                                    bool AccDisabled = DWConvertion.ToBoolean(dr[Const_AccountDisabled]);
                                    if (!AccDisabled)
                                    {
                                        // Unlike ValidateCustomTicket, a null Validity here counts
                                        // as valid.
                                        if (!(dr[Const_Validity] is System.DBNull))
                                        {
                                            oValidity.Deserialize(DWConvertion.ToString(dr[Const_Validity]));
                                            if (oValidity.IsValidDate(dtNow))
                                                isvalid = true;
                                        }
                                        else
                                            isvalid = true;
                                    }
                                }
                                else
                                    isvalid = true;
                                if (isvalid)
                                {
                                    // Direct groups are added without a name check; only groups
                                    // found while climbing parents are checked for duplicates.
                                    authorizeobjects.Add((string)dr[Const_Name]);

                                    alstAllObjIds.Add(dr[Const_ID].ToString().ToUpper());

                                    // A parent ID is queued only when the column exists and is not
                                    // null; these queued IDs feed the climb below.
                                    if (dr.Table.Columns.Contains(Const_IDParentManualGroup))
                                    {
                                        if (dr[Const_IDParentManualGroup] != DBNull.Value)
                                        {
                                            alstParentIds.Add(dr[Const_IDParentManualGroup].ToString().ToUpper());
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Climbs one parent level per pass and queries all parents of the previous level in a
            // single filter. For example, user in G1, G1 under G2, G2 under G3: the first pass
            // adds G2 and queues G3, the second adds G3, and the loop ends when nothing more is
            // queued.
            while (alstParentIds.Count > 0)
            {
                using (DataTable dtMGs = m_DWCoreDataObject.SelectObjects(Const_SsoManualGroup, IDManualGroupsWhereClause(alstParentIds), string.Empty, false))
                {
                    // Cleared only after the query above was built from it, so the list can be
                    // refilled with the next level's parents.
                    alstParentIds.Clear();

                    foreach (DataRow dr in dtMGs.Rows)
                    {
                        bool isvalid = false;
                        if (dtMGs.Columns.Contains(Const_AccountDisabled))
                        {
                            bool AccDisabled = DWConvertion.ToBoolean(dr[Const_AccountDisabled]);
                            if (!AccDisabled)
                            {
                                if (!(dr[Const_Validity] is System.DBNull))
                                {
                                    oValidity.Deserialize(DWConvertion.ToString(dr[Const_Validity]));
                                    if (oValidity.IsValidDate(dtNow))
                                        isvalid = true;
                                }
                                else
                                    isvalid = true;
                            }
                        }
                        else
                            isvalid = true;
                        // A group name already collected is skipped, and its parent is not queued
                        // again; this ends the climb even when parent links loop back.
                        if (isvalid && !authorizeobjects.Contains((string)dr[Const_Name]))
                        {
                            authorizeobjects.Add((string)dr[Const_Name]);

                            alstAllObjIds.Add(dr[Const_ID].ToString().ToUpper());

                            if (dr[Const_IDParentManualGroup] != DBNull.Value)
                            {
                                alstParentIds.Add(dr[Const_IDParentManualGroup].ToString().ToUpper());
                            }
                        }
                    }
                }
            }

            //return IDs
            ids = (string[])alstAllObjIds.ToArray(typeof(System.String));
            return authorizeobjects;
        }

        public bool ChangePassword(string sTicket, string sOldPassword, string sNewPassword)
        {
            // Delegates to the data object, which selects the account by the ticket string.
            return m_DWCoreDataObject.ChangePassword(sTicket, sOldPassword, sNewPassword);
        }

        /// <summary>
        /// Gathers authorization for a user of a custom provider. It checks the stored custom user
        /// and its manual groups, asks the provider which of this provider type's active custom
        /// groups the user belongs to, adds the manual groups linked to those custom groups, and
        /// then climbs the parent manual groups. User may be replaced to carry the stored
        /// identifier. The method throws only when the user is not active and the provider reports
        /// no groups.
        /// </summary>
        public void TryGetCustomAuthenticationObjects(ISsoProviderInformation SsoCustomProvider, string userName, string password, string[] AdditionalParameter,
        ref SsoUser User, out bool blnCustomUserExists, out ArrayList manualGroups, out CustomGroups groups, out string[] ids)
        {
            // Starts as true and is set to false when the stored user is missing, disabled or
            // expired; the custom-group step still runs in every case.
            blnCustomUserExists = true;
            manualGroups = new ArrayList();
            groups = new CustomGroups();
            ids = new string[0];

            ArrayList alstAllObjIds = new ArrayList();
            ArrayList alstParentIds = new ArrayList();
            DateTime dtNow = m_DWCoreDataObject.GetCurrentDbTime();
            ValidityDate oValidity = new ValidityDate();

            // The lookup uses User.Name and the provider type; the userName and password
            // parameters are only handed to the provider later.
            using (DataTable dtCustomUsers = m_DWCoreDataObject.SelectObjects(Const_SsoCustomUser, NameTypeWhereClause(User.Name, SsoCustomProvider.ProviderType), string.Empty, false))
            {
                if (dtCustomUsers.Rows.Count == 0)
                {
                    blnCustomUserExists = false;
                }
                else
                {
                    // When the AccountDisabled column is missing, validity is not examined and the
                    // user counts as active.
                    if (dtCustomUsers.Columns.Contains(Const_AccountDisabled))
                    {
                        bool AccDisabled = DWConvertion.ToBoolean(dtCustomUsers.Rows[0][Const_AccountDisabled]);
                        if (AccDisabled)
                            blnCustomUserExists = false;
                        else if (!(dtCustomUsers.Rows[0][Const_Validity] is System.DBNull))
                        {
                            oValidity.Deserialize(DWConvertion.ToString(dtCustomUsers.Rows[0][Const_Validity]));
                            if (!oValidity.IsValidDate(dtNow))
                                blnCustomUserExists = false;
                        }
                    }

                    if (blnCustomUserExists)
                    {
                        Guid idCustomUser = new Guid(dtCustomUsers.Rows[0][Const_ID].ToString());
                        alstAllObjIds.Add(idCustomUser.ToString().ToUpper());

                        string strIdentifier = (string)dtCustomUsers.Rows[0][Const_Identifier];
                        // A new SsoUser is built, keeping the provider type, name and description,
                        // so that the caller's ref variable holds the identifier stored for this
                        // user.
                        if (User.Identifier != strIdentifier)
                            User = new SsoUser(User.ProviderType, User.Name, User.Description, strIdentifier);

                        using (DataTable dtCustomUserManG = m_DWCoreDataObject.SelectObjects(Const_SsoCustomUserManualGroup, IDCustomUserWhereClause(idCustomUser.ToString()), string.Empty, false))
                        {
                            if (dtCustomUserManG.Rows.Count > 0)
                            {
                                ArrayList alstStrIDManualGroup = new ArrayList();
                                for (int j = 0; j < dtCustomUserManG.Rows.Count; j++)
                                {
                                    string strIDManualGroup = dtCustomUserManG.Rows[j][Const_IDManualGroup].ToString().ToUpper();
                                    // Duplicate manual group IDs are dropped here, before
                                    // batching, so each group row is read only once.
                                    if (!alstStrIDManualGroup.Contains(strIDManualGroup))
                                        alstStrIDManualGroup.Add(strIDManualGroup);
                                }

                                // Same ceiling division as in
                                // TryGetUserPasswordAuthorizationObjects: at most 70 IDs per
                                // query.
                                int totalcount = (alstStrIDManualGroup.Count + RETRIEVE_MAX_ROWS - 1) / RETRIEVE_MAX_ROWS;
                                for (int i = 0; i < totalcount; i++)
                                {
                                    ArrayList tempalstStrIDManualGroup = CopyRange(alstStrIDManualGroup, i * RETRIEVE_MAX_ROWS, RETRIEVE_MAX_ROWS);

                                    DataTable dtMG = m_DWCoreDataObject.SelectObjects(Const_SsoManualGroup, IDManualGroupsWhereClause(tempalstStrIDManualGroup), string.Empty, false);
                                    foreach (DataRow dr in dtMG.Rows)
                                    {
                                        bool isvalid = false;
                                        if (dtMG.Columns.Contains(Const_AccountDisabled))
                                        {
                                            bool AccDisabled = DWConvertion.ToBoolean(dr[Const_AccountDisabled]);
                                            if (!AccDisabled)
                                            {
                                                if (dr[Const_Validity] != System.DBNull.Value)
                                                {
                                                    oValidity.Deserialize(DWConvertion.ToString(dr[Const_Validity]));
                                                    if (oValidity.IsValidDate(dtNow))
                                                        isvalid = true;
                                                }
                                                else
                                                    isvalid = true;
                                            }
                                        }
                                        else
                                            isvalid = true;
                                        if (isvalid)
                                        {
                                            manualGroups.Add((string)dr[Const_Name]);

                                            alstAllObjIds.Add(dr[Const_ID].ToString().ToUpper());

                                            if (dr[Const_IDParentManualGroup] != DBNull.Value)
                                            {
                                                alstParentIds.Add(dr[Const_IDParentManualGroup].ToString().ToUpper());
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Loads every custom group of this provider type; only the active ones become
            // candidates for the provider below.
            using (DataTable dtCG = m_DWCoreDataObject.SelectObjects(Const_SsoCustomGroup, SSOTypeWhereClause(SsoCustomProvider.ProviderType), string.Empty, false))
            {
                List<DataRow> drsActiveGroups = new List<DataRow>();

                for (int i = 0; i < dtCG.Rows.Count; i++)
                {
                    bool isvalid = false;
                    if (dtCG.Columns.Contains(Const_AccountDisabled))
                    {
                        bool AccDisabled = DWConvertion.ToBoolean(dtCG.Rows[i][Const_AccountDisabled]);
                        if (!AccDisabled)
                        {
                            if (!(dtCG.Rows[i][Const_Validity] is System.DBNull))
                            {
                                oValidity.Deserialize(DWConvertion.ToString(dtCG.Rows[i][Const_Validity]));
                                if (oValidity.IsValidDate(dtNow))
                                    isvalid = true;
                            }
                            else
                                isvalid = true;
                        }
                    }
                    else
                        isvalid = true;

                    if (isvalid)
                    {
                        drsActiveGroups.Add(dtCG.Rows[i]);
                    }
                }

                // The provider receives the candidates as SsoGroup objects built from each group's
                // name and stored identifier, with no description.
                SsoGroup[] crit = new SsoGroup[drsActiveGroups.Count];
                for (int i = 0; i < drsActiveGroups.Count; i++)
                {
                    DataRow dr = drsActiveGroups[i];
                    crit[i] = new SsoGroup(SsoCustomProvider.ProviderType, (string)dr[Const_Name], null, (string)dr[Const_Identifier]);
                }

                // The provider's user context has to be set before GetUserGroups, which asks about
                // membership among the candidates.
                SsoCustomProvider.SetUserContext(userName, password, AdditionalParameter);
                IEnumerable<SsoGroup> memberGroups = SsoCustomProvider.GetUserGroups(User, crit);

                // When there are no member groups, an existing user still returns its direct
                // manual groups; a missing or inactive user throws instead.
                if (((memberGroups == null) || (memberGroups.Count() == 0)))
                {
                    if (!blnCustomUserExists)
                        throw new CustomAuthenticationException();
                }
                else
                {
                    // Rows are matched by the names the provider returned. The non-empty check
                    // above is required because NamesFilterExpression cannot combine an empty
                    // sequence.
                    DataRow[] drs = dtCG.Select(NamesFilterExpression(memberGroups));

                    foreach (DataRow dr in drs)
                    {
                        string groupName = (string)dr[Const_Name];
                        string groupIdentifier = (string)dr[Const_Identifier];
                        string originalGroupName = string.Empty;
                        
                        // Original is optional; a null value becomes an empty original name.
                        if (dr[Const_OriginalName] != System.DBNull.Value)
                            originalGroupName = (string)dr[Const_OriginalName];

                        groups.Add(new CustomGroup(groupName, originalGroupName, groupIdentifier));
                        alstAllObjIds.Add(dr[Const_ID].ToString().ToUpper());
                    }

                    // HERE WE START TO CHECK TO MANUAL GROUPS FOR THE CUSTOM GROUPS
                    ArrayList alstStrIDCustomGroup = new ArrayList();
                    for (int i = 0; i < drs.Length; i++)
                    {
                        string strIDCustomGroup = drs[i][Const_ID].ToString().ToUpper();
                        if (!alstStrIDCustomGroup.Contains(strIDCustomGroup))
                            alstStrIDCustomGroup.Add(strIDCustomGroup);
                    }
                    // Outer batches split custom group IDs; inside each, the linked manual group
                    // IDs are split again into batches of at most 70.
                    int totalcount = (alstStrIDCustomGroup.Count + RETRIEVE_MAX_ROWS - 1) / RETRIEVE_MAX_ROWS;
                    for (int i = 0; i < totalcount; i++)
                    {
                        ArrayList tempalstStrIDManualGroup = CopyRange(alstStrIDCustomGroup, i * RETRIEVE_MAX_ROWS, RETRIEVE_MAX_ROWS);

                        using (DataTable dtCustomGrouptMG = m_DWCoreDataObject.SelectObjects(Const_SsoCustomGroupManualGroup, IDCustomGroupsWhereClause(tempalstStrIDManualGroup), string.Empty, false))
                        {
                            // A batch of custom groups without any link rows contributes no manual
                            // groups.
                            if (dtCustomGrouptMG.Rows.Count == 0)
                            {
                                continue;
                            }

                            ArrayList alstStrIDManualGroup = new ArrayList();
                            for (int j = 0; j < dtCustomGrouptMG.Rows.Count; j++)
                            {
                                string strIDManualGroup = dtCustomGrouptMG.Rows[j][Const_IDManualGroup].ToString().ToUpper();
                                if (!alstStrIDManualGroup.Contains(strIDManualGroup))
                                    alstStrIDManualGroup.Add(strIDManualGroup);
                            }

                            int totalcount2 = (alstStrIDManualGroup.Count + RETRIEVE_MAX_ROWS - 1) / RETRIEVE_MAX_ROWS;
                            for (int j = 0; j < totalcount2; j++)
                            {
                                ArrayList tempalstStrIDManualGroup2 = CopyRange(alstStrIDManualGroup, j * RETRIEVE_MAX_ROWS, RETRIEVE_MAX_ROWS);
                                using (DataTable dtMG = m_DWCoreDataObject.SelectObjects(Const_SsoManualGroup, IDManualGroupsWhereClause(tempalstStrIDManualGroup2), string.Empty, false))
                                {
                                    foreach (DataRow dr in dtMG.Rows)
                                    {
                                        bool isvalid = false;
                                        if (dtMG.Columns.Contains(Const_AccountDisabled))
                                        {
                                            bool AccDisabled = DWConvertion.ToBoolean(dr[Const_AccountDisabled]);
                                            if (!AccDisabled)
                                            {
                                                if (!(dr[Const_Validity] is System.DBNull))
                                                {
                                                    oValidity.Deserialize(DWConvertion.ToString(dr[Const_Validity]));
                                                    if (oValidity.IsValidDate(dtNow))
                                                        isvalid = true;
                                                }
                                                else
                                                    isvalid = true;
                                            }
                                        }
                                        else
                                            isvalid = true;
                                        // Checked by name so that a manual group reached both
                                        // directly and through a custom group appears only once.
                                        if (isvalid && !manualGroups.Contains((string)dr[Const_Name]))
                                        {
                                            manualGroups.Add((string)dr[Const_Name]);

                                            alstAllObjIds.Add(dr[Const_ID].ToString().ToUpper());

                                            if (dr[Const_IDParentManualGroup] != DBNull.Value)
                                            {
                                                alstParentIds.Add(dr[Const_IDParentManualGroup].ToString().ToUpper());
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }


            // Same one-level-per-pass climb as in TryGetUserPasswordAuthorizationObjects; here the
            // name is checked before the activity test.
            while (alstParentIds.Count > 0)
            {
                using (DataTable dtMGs = m_DWCoreDataObject.SelectObjects(Const_SsoManualGroup, IDManualGroupsWhereClause(alstParentIds), string.Empty, false))
                {
                    alstParentIds.Clear();

                    foreach (DataRow dr in dtMGs.Rows)
                    {
                        if (!manualGroups.Contains((string)dr[Const_Name]))
                        {
                            bool isvalid = false;
                            if (dtMGs.Columns.Contains(Const_AccountDisabled))
                            {
                                bool AccDisabled = DWConvertion.ToBoolean(dr[Const_AccountDisabled]);
                                if (!AccDisabled)
                                {
                                    if (!(dr[Const_Validity] is System.DBNull))
                                    {
                                        oValidity.Deserialize(DWConvertion.ToString(dr[Const_Validity]));
                                        if (oValidity.IsValidDate(dtNow))
                                            isvalid = true;
                                    }
                                    else
                                        isvalid = true;
                                }
                            }
                            else
                                isvalid = true;

                            if (isvalid)
                            {
                                manualGroups.Add((string)dr[Const_Name]);
                                alstAllObjIds.Add(dr[Const_ID].ToString().ToUpper());

                                if (dr[Const_IDParentManualGroup] != DBNull.Value)
                                {
                                    alstParentIds.Add(dr[Const_IDParentManualGroup].ToString().ToUpper());
                                }
                            }
                        }
                    }
                }
            }

            //return IDs
            ids = (string[])alstAllObjIds.ToArray(typeof(System.String));
        }

        /// <summary>
        /// Returns the Name of the registered application whose Key matches the result of
        /// C4.CodeOneWay on the given context with a fixed first argument. A null or empty context,
        /// no matching row, or any exception during lookup all give null.
        /// </summary>
        public string ValidateApplicationContext(string applicationContext)
        {
            if (!string.IsNullOrEmpty(applicationContext))
            {
                try
                {
                    string strHashApplicationContext = ClassCrypt.C4.CodeOneWay("REGAPP", applicationContext);
                    string strFilterExpression = string.Format("(@@Key='{0}')", strHashApplicationContext);

                    using (DataTable dtResult = m_DWCoreDataObject.SelectObjects(Const_RegisterredApplication, strFilterExpression, String.Empty, true))
                    {
                        if (dtResult.Rows.Count > 0)
                            return dtResult.Rows[0][Const_Name].ToString();
                    }
                }
                catch (Exception)
                {
                    // Any failure of the lookup is absorbed, so callers see only a name or null.
                    ;   // application does not allowed to read RegisterredApplication table
                }
            }

            return null;
        }

		//register internal user 
		internal void RegisterInternalUser(string userAccount, string[] IDs)
		{
			//validation is performed before.
			if(m_boolUseConnectionString)
			{
				((ISsoConnection)m_DWCoreDataObject).LoginSso(string.Empty, userAccount, IDs, string.Empty, m_allowUpdateDatabase);
			
			}
			else if(m_CommonObjectStore != null)
			{
				((ISsoConnection)m_DWCoreDataObject).LoginSso(m_CommonObjectStore, userAccount, IDs, string.Empty, m_allowUpdateDatabase);
		
			}
			else
			{
				((ISsoConnection)m_DWCoreDataObject).LoginSso(m_repository, userAccount, IDs, string.Empty, m_allowUpdateDatabase);

			}
		}
        /// <summary>
        /// Builds a "Name in (...)" filter from a list of strings, skipping repeated names and
        /// doubling single quotes. ["A", "O'B", "A"] gives Name in ('A','O''B'), and an empty list
        /// gives an empty string.
        /// </summary>
        private string NamesFilterExpression(ArrayList alst)
        {
            List<string> addedNames = new List<string>();
			StringBuilder stb = new StringBuilder();
            for (int i = 0; i < alst.Count; i++)
            {
				string strname = (string)alst[i];
                if(!addedNames.Contains(strname))
                {
                    addedNames.Add(strname);
				    if (i != 0)
					    stb.Append(",");
				    stb.Append("'" + strname.Replace("'", "''") + "'");                    
                }
			}
			string strReturn = string.Empty;
			if (stb.Length > 0)
				strReturn = "Name in (" + stb.ToString() + ")";
			return strReturn;
        }

        /// <summary>
        /// Quotes one group name for a filter, doubling single quotes, so O'B becomes 'O''B'.
        /// </summary>
        private static Func<SsoGroup, string> sg = (SsoGroup g) => { return "'" + g.Name.Replace("'", "''") + "'"; };
        /// <summary>
        /// Joins two already quoted names with a comma, building a list pairwise when Aggregate
        /// folds the sequence.
        /// </summary>
        private static Func<string, string, string> sh = (string s, string g) => { return s + "," + g; };

        /// <summary>
        /// Removes repeated groups, quotes each name with sg and joins them with sh. Aggregate
        /// without a seed throws on an empty sequence, so callers must pass at least one group.
        /// </summary>
        private string NamesFilterExpression(IEnumerable<SsoGroup> memberGroups)
        {
            string strFilter = memberGroups.Distinct().Select(sg).Aggregate(sh);

            if (strFilter.Length > 0)
                strFilter = "Name in (" + strFilter + ")";

            return strFilter;
        }

        //Filter expressions
        private string NameWhereClause(string nameValue)
        {
            // Lowers both sides so the match ignores case; the N prefix marks a Unicode literal.
            // For "O'Brien" the result is lower(@@Name)=lower(N'O''Brien').
            return $"lower(@@{Const_Name})=lower(N'{nameValue.Replace("'", "''")}')";
        }

		private string NameTypeWhereClause(string nameValue, Guid guidSsoType)
		{
			// Adds the provider type as an upper-case GUID, so a name matches only within one
			// provider. Unlike NameWhereClause, the name literal carries no N prefix.
			return $"(lower(@@{Const_Name})=lower('{nameValue.Replace("'", "''")}') and @@{Const_SsoType}='{guidSsoType.ToString().ToUpper()}')";
		}
		private string SSOTypeWhereClause(Guid guidSsoType)
		{
			// Filters custom groups by provider type alone, using the same upper-case GUID text as
			// NameTypeWhereClause.
			return $"@@{Const_SsoType}='{guidSsoType.ToString().ToUpper()}'";
		}
        private string NamesWhereClause(string[] stringArray)
        {
            StringBuilder stb = new StringBuilder();
			for (int i = 0; i < stringArray.Length; i++)
            {
                stb.Append(NameWhereClause(stringArray[i]));
                if (i < (stringArray.Length - 1))
                    stb.Append(Const_OR);
            }
            return stb.ToString();
        }

		/// <summary>
		/// Same OR-joining as NamesWhereClause, but each clause also carries the provider type; an
		/// empty array gives an empty string.
		/// </summary>
		private string NamesTypeWhereClause(string[] stringArray, Guid SSOProviderType)
		{
			StringBuilder stb = new StringBuilder();
			for (int i = 0; i < stringArray.Length; i++)
			{
				if (i != 0)
					stb.Append(Const_OR);
				stb.Append(NameTypeWhereClause(stringArray[i], SSOProviderType));
			}
			return stb.ToString();
		}

        /// <summary>
        /// Converts the list to a string array; a non-string element would make ToArray throw.
        /// </summary>
        private string NamesWhereClause(ArrayList alst)
        {
            return NamesWhereClause((string[])alst.ToArray(typeof(System.String)));
        }
        /// <summary>
        /// IDs are upper-cased because every ID this class collects and compares is stored in upper
        /// case.
        /// </summary>
        private string IDManualUserWhereClause(string strIDManualUser)
        {
            return $"@@{Const_IDManualUser}='{strIDManualUser.ToUpper()}'";
        }
		private string IDCustomUserWhereClause(string strIDWindowsUser)
		{
			return $"@@{Const_IDCustomUser}='{strIDWindowsUser.ToUpper()}'";
		}
		private string IDCustomGroupWhereClause(string id)
		{
            return $"@@{Const_IDCustomGroup}='{id.ToUpper()}'";
        }
		/// <summary>
		/// Filters on the group's own ID attribute, not on IDManualGroup.
		/// </summary>
		private string IDManualGroupWhereClause(string strIDManualGroup)
		{
            return $"@@{Const_ID}='{strIDManualGroup.ToUpper()}'";
        }

		//for multiple ID filter
		private string IDManualGroupsWhereClause(ArrayList listID)
		{
		    List<string> idvalues = new List<string>();
			StringBuilder stb = new StringBuilder();
			for (int i = 0; i < listID.Count; i++)
			{
				string strID = ((string)listID[i]).ToUpper();
                if(!idvalues.Contains(strID))
				{
                    idvalues.Add(strID);
                    if (i != 0)
				        stb.Append(",");
				    stb.Append("'" + strID + "'");
                }
			}
			string strReturn = string.Empty;
			if (stb.Length > 0)
				strReturn = "@@ID in (" + stb.ToString() + ")";
			return strReturn;
		}

		//for multiple ID filter
		private string IDCustomGroupsWhereClause(ArrayList arr)
		{
            List<string> idvalues = new List<string>();
			StringBuilder stb = new StringBuilder();
			for (int i = 0; i < arr.Count; i++)
			{
				string strID = ((string)arr[i]).ToUpper();
                if(!idvalues.Contains(strID))
				{
                    idvalues.Add(strID);
                    if (i != 0)
				        stb.Append(",");
				    stb.Append("'" + strID + "'");
                }
			}
			string strReturn = string.Empty;
			if (stb.Length > 0)
				strReturn = "@@IDCustomGroup in (" + stb.ToString() + ")";
			return strReturn;
		}

        /// <summary>
        /// Read through the connection interface.
        /// </summary>
        public string SsoGuid
        {
            get
            {
                return _mIdwCoreSsoConnection.SsoId;
            }
        }

        /// <summary>
        /// Session timeout in minutes as reported by the SSO connection.
        /// </summary>
        public long ValidMinutes
        {
            get
            {
                return _mIdwCoreSsoConnection.SsoTimeoutMinutes;
            }
        }
    }
}
