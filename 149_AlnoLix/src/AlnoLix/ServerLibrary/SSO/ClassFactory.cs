/*
 * Authenticates single sign-on users against SSO tables read through DWCoreDataObject, and gathers
 * the group names and IDs each user is entitled to. One of three constructors picks the data
 * source: a repository name, a registration store or a connection string. The constructor then
 * logs in anonymously so the table queries work. The validate and try-get methods build textual
 * where clauses with the private helpers, pass them to SelectObjects, and treat a row as usable
 * only if it is not disabled and its validity period covers the database's current time. Group
 * membership is widened by walking parent manual groups until no new ones appear.
 * RegisterInternalUser then logs in again under the user's account with the collected IDs, and
 * Close ends the session.
 */
namespace AlnoLix.ServerLibrary.SSO
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Text;
    using System.Threading;
    using System.Web.Security;
    using ZalneZa.Repository.Sso;
    using ZalneZa.Repository.SsoApi;
    using QuateTo.Tools;
    using AlnoLix.ServerAPI.Database;
    using AlnoLix.Tools;
    using AlnoLix.Tools.Configuration;
    using AlnoLix.Tools.Log;
    using AlnoLix.Tools.SSO;

    /// <summary>
    /// Holds one DWCoreDataObject session for its whole life; every query method needs it, so none
    /// may be called after Close.
    /// </summary>
    internal sealed class ClassFactory
    {
        /// <summary>
        /// Column names read from the rows returned by SelectObjects and used inside the where
        /// clauses built below.
        /// </summary>
        private const string Const_Name             = "Name";
        private const string Const_BadLoginCount    = "BadLoginCount";
        private const string Const_SsoType          = "SSOType";
        private const string Const_Description      = "Description";
        private const string Const_Password         = "Password";
        private const string Const_Culture          = "Culture";
        private const string Const_UserSecurity     = "UserSecurity";
        private const string Const_Identifier       = "Identifier";
        private const string Const_OriginalName     = "Original";
        private const string Const_ID               = "ID";
        private const string Const_AccountDisabled   = "AccountDisabled";
        private const string Const_Validity          = "Validity";       
        private const string Const_IDParentManualGroup = "IDParentManualGroup";

        private const string Const_WindowsGroupID        = "CustomGroupID";       

        /// <summary>
        /// Table names passed as the first argument of SelectObjects.
        /// </summary>
        private const string Const_SsoSetting = "SsoSetting";
        private const string Const_SsoManualUser   = "SsoManualUser";
        private const string Const_SsoCustomUser   = "SsoCustomUser";
        private const string Const_SsoCustomGroup = "SsoCustomGroup";
        private const string Const_SsoManualGroup  = "SsoManualGroup";

        private const string Const_SsoManualUserManualGroup    = "SsoManualUserManualGroup";
        private const string Const_SsoCustomUserManualGroup      = "SsoCustomUserManualGroup";
        private const string Const_SsoCustomGroupManualGroup = "SsoCustomGroupManualGroup";
        private const string Const_RegisterredApplication      = "RegisterredApplication";

        /// <summary>
        /// Foreign key columns of the link tables that tie users and groups to manual groups.
        /// </summary>
        private const string Const_IDManualGroup = "IDManualGroup";
        private const string Const_IDManualUser   = "IDManualUser";
        private const string Const_IDCustomUser    = "IDCustomUser";
        private const string Const_IDCustomGroup  = "IDCustomGroup";

        /// <summary>
        /// Separator between the per-name conditions that NamesWhereClause and NamesTypeWhereClause
        /// join.
        /// </summary>
        private const string Const_OR                  = " OR ";

        /// <summary>
        /// Largest number of IDs put into one "in (...)" list; longer ID lists are queried in
        /// slices of this size, so 150 IDs take three queries of 70, 70 and 10.
        /// </summary>
        private const int RETRIEVE_MAX_ROWS = 70; 
        
        private string                      m_repository;
        /// <summary>
        /// Set only by the registration-store constructor; RegisterInternalUser uses it ahead of
        /// m_repository when it is non-null.
        /// </summary>
        private AlnoLix.Tools.Configuration.IRepositoryRegistration m_CommonObjectStore;
        private string                      m_connstring;
        private DatabaseProviderType        m_provtype;        
        /// <summary>
        /// True only when the connection-string constructor was used; RegisterInternalUser then
        /// logs in with an empty repository name instead of the store or repository.
        /// </summary>
        private bool                        m_boolUseConnectionString;
        /// <summary>
        /// Refers to the same object as m_DWCoreDataObject through the IDWCoreSSO interface;
        /// SsoGuid and ValidMinutes read through it.
        /// </summary>
        private IDWCoreSSO                  m_IDWCoreSSO;
        private DWCoreDataObject            m_DWCoreDataObject;
        /// <summary>
        /// Kept so that RegisterInternalUser passes the same update flag as the constructor's first
        /// login.
        /// </summary>
        private bool                        m_allowUpdateDatabase;

        /// <summary>
        /// Opens the session by repository name; the login uses an empty user account, which comes
        /// before any per-user RegisterInternalUser call.
        /// </summary>
        public ClassFactory(string repository, bool allowUpdateDatabase)
        {            
            m_repository = repository;
            m_boolUseConnectionString = false;
            m_CommonObjectStore = null;
            m_allowUpdateDatabase = allowUpdateDatabase;
            m_DWCoreDataObject = new DWCoreDataObject();
            m_IDWCoreSSO = m_DWCoreDataObject;
            m_IDWCoreSSO.LoginSso(repository, string.Empty, allowUpdateDatabase);
        }

        /// <summary>
        /// Opens the session through a registration store; m_repository is set to empty, so
        /// RegisterInternalUser later logs in through the store instead.
        /// </summary>
        public ClassFactory(IRepositoryRegistration CommonObjectStore, bool allowUpdateDatabase)
        {
            m_repository = string.Empty;
            m_boolUseConnectionString = false;
            m_CommonObjectStore = CommonObjectStore;
            m_allowUpdateDatabase = allowUpdateDatabase;
            m_DWCoreDataObject = new DWCoreDataObject();
            m_IDWCoreSSO = m_DWCoreDataObject;
            m_IDWCoreSSO.LoginSso(CommonObjectStore, string.Empty, allowUpdateDatabase);
        }

        /// <summary>
        /// Opens the session on an explicit connection string and provider. The repository argument
        /// of the first login is empty because the data object already holds the connection.
        /// </summary>
        public ClassFactory(string connectionstring, DatabaseProviderType providerType, bool allowUpdateDatabase)
        {
            m_boolUseConnectionString = true;
            m_CommonObjectStore = null;
            m_connstring = connectionstring;
            m_provtype = providerType;
            m_allowUpdateDatabase = allowUpdateDatabase;
            m_DWCoreDataObject = new DWCoreDataObject(m_connstring, m_provtype);
            m_IDWCoreSSO = m_DWCoreDataObject;
            m_IDWCoreSSO.LoginSso(string.Empty, string.Empty, allowUpdateDatabase);
        }

        /// <summary>
        /// Drops both references to the session and closes the data object once; a second call does
        /// no harm because the null check skips the close.
        /// </summary>
        public void Close()
        {
            LOG.WriteDebug(LogDWCore.Info, "SSOAuthentication.Close");
            m_IDWCoreSSO = null;
            m_CommonObjectStore = null;
            // After this point, methods that dereference m_DWCoreDataObject or m_IDWCoreSSO throw
            // NullReferenceException.
            if (m_DWCoreDataObject != null)
            {
                m_DWCoreDataObject.Close();
                m_DWCoreDataObject = null;
            }
        }

        /// <summary>
        /// Uses the database clock while a connected session exists and falls back to the local UTC
        /// clock after Close or without a connection, so this never throws for a missing session.
        /// </summary>
        public DateTime GetCurrentTime()
        {
            return (m_DWCoreDataObject != null && m_DWCoreDataObject.Connected)
                ? m_DWCoreDataObject.GetCurrentDBTime()
                : DateTime.UtcNow;
        }

        /// <summary>
        /// Unlike GetCurrentTime there is no fallback; after Close this throws.
        /// </summary>
        public DateTime GetCurrentDBTime()
        {
            return m_DWCoreDataObject.GetCurrentDBTime();
        }

        /// <summary>
        /// Yields null after Close instead of throwing, because the data object is checked before
        /// the cast.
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
                {
                    return null;
                }
            }
        }



        /// <summary>
        /// The connection string is always set, even when the provider type is None; the return
        /// value alone tells whether an internal SSO database is configured.
        /// </summary>
        public bool GetInternalSSOConnection(out string ConnectionString, out DatabaseProviderType ProviderType)
        {
            LOG.WriteDebug(LogDWCore.Info, "SSOAuthentication.GetInternalSSOConnection");
			
            ConnectionString = ((IDWCoreAdmin)m_DWCoreDataObject).SSOConnectionString();
            ProviderType = ((IDWCoreAdmin)m_DWCoreDataObject).SSODatabaseType();
            return ProviderType != DatabaseProviderType.None;
        }

        

        /// <summary>
        /// Builds the setting from the whole SsoSetting table, read with empty where and order
        /// clauses; the table is disposed once the constructor has read it.
        /// </summary>
        public SsoSetting LoadSsoSetting()
        {
            SsoSetting ss = null;
            using (System.Data.DataTable dt = m_DWCoreDataObject.SelectObjects(Const_SsoSetting, string.Empty, string.Empty, true))
			{
				ss = new SsoSetting(dt);
			}
			return ss;
        }

        /// <summary>
        /// Never returns false: it either returns true or throws WrongUsernamePasswordException.
        /// The query matches the name case-insensitively, but the checks below compare name and
        /// password case-sensitively, so a stored "Bob" found by the input "bob" still fails.
        /// </summary>
        public bool ValidateUserNamePassword(string userName, string password)
        {
            LOG.WriteDebug(LogDWCore.Info,"SSOAuthentication.ValidateUserNamePassword:" + userName);
            
            using(System.Data.DataTable dt = m_DWCoreDataObject.SelectObjects(Const_SsoManualUser, NameWhereClause(userName), string.Empty, false))
			{
				bool blnResult = false;
				if(dt.Rows.Count == 0)
				{					
				}
				else
				{
					DateTime currentTime =  m_DWCoreDataObject.GetCurrentDBTime();
					ValidityDate vd = new ValidityDate();
					bool isValid = false;

					// When the table has no AccountDisabled column, the account state and validity
					// are not checked and the user counts as valid.
					if (dt.Columns.Contains(Const_AccountDisabled))
					{
						bool AccountDisabled = DWConvertion.ToBoolean(dt.Rows[0][Const_AccountDisabled]);
						if (!AccountDisabled)
						{
							vd.Deserialize(DWConvertion.ToString(dt.Rows[0][Const_Validity]));
							if (vd.IsValidDate(currentTime))
							{
								isValid = true;
							}
						}
					}
					else
					{
						isValid = true;
					}

					// Only the first returned row is compared, and the password is compared as
					// stored, with no hashing in this method.
					if (isValid && String.Compare(userName,(string)dt.Rows[0][Const_Name],false) == 0 && 
						String.Compare(password,(string)dt.Rows[0][Const_Password],false) == 0)
					{
						blnResult = true;
					}
				}

				if(!blnResult)
				{				
					throw new AlnoLix.Tools.SSO.Exceptions.WrongUsernamePasswordException();
				}
			}
            return true;
        }

        /// <summary>
        /// Returns true as soon as one valid source is found, tried in this order: the custom user,
        /// the ticket's manual groups by name, then the ticket's custom groups for the ticket's
        /// provider type. It throws CustomAuthenticationException when none is valid, and at once
        /// for user/password tickets.
        /// </summary>
        public bool ValidateCustomTicket(AuthenticationTicket ticket)
        {
            LOG.WriteDebug(LogDWCore.Info,"SSOAuthentication.ValidateCustomTicket");

            if (ticket.AuthenticationType == AuthenticationTypeEnum.UserPassword )
            {
                throw new AlnoLix.Tools.SSO.Exceptions.CustomAuthenticationException();
            }

            // One database time is taken up front, so every validity check in this call uses the
            // same instant.
            DateTime currentTime =  m_DWCoreDataObject.GetCurrentDBTime();
            ValidityDate vd = new ValidityDate();

            // The custom user row is looked up only for user and group ticket types; if it is
            // missing or not valid, the method goes on to the group checks instead of failing.
            if(ticket.AuthenticationType == AuthenticationTypeEnum.CustomUser
                || ticket.AuthenticationType == AuthenticationTypeEnum.CustomGroups)
            {
                using(System.Data.DataTable dt = m_DWCoreDataObject.SelectObjects(Const_SsoCustomUser, NameTypeWhereClause(ticket.Name, ticket.SsoProviderType), string.Empty, false))
                {
                    if(dt.Rows.Count > 0)
                    {
                        bool Valid = false;
                        if (dt.Columns.Contains(Const_AccountDisabled))
                        {
                            bool AccountDisabled = DWConvertion.ToBoolean(dt.Rows[0][Const_AccountDisabled]);
                            if (!AccountDisabled)
                            {
                                vd.Deserialize(DWConvertion.ToString(dt.Rows[0][Const_Validity]));
                                if (vd.IsValidDate(currentTime))
                                {
                                    Valid = true;
                                }
                            }
                        }
                        else
                        {
                            Valid = true;
                        }
                        if (Valid)
                        {
                            return true;
                        }
                    }
                }
            }

            // For Groups of "A" and "B" this gives "lower(@@Name)=lower(N'A') OR
            // lower(@@Name)=lower(N'B')"; with no groups it is empty and the query is skipped.
            string manualGroupsWhere = NamesWhereClause(ticket.Groups);
            if (manualGroupsWhere.Length > 0)
            using(DataTable dt = m_DWCoreDataObject.SelectObjects(Const_SsoManualGroup, manualGroupsWhere, string.Empty, false))
            {
                // Any one valid manual group is enough to accept the ticket.
                for(int i = 0; i < dt.Rows.Count; i++)
                {
                    bool valid = false;
                    if (dt.Columns.Contains(Const_AccountDisabled))
                    {
                        bool AccountDisabled = DWConvertion.ToBoolean(dt.Rows[i][Const_AccountDisabled]);
                        if (!AccountDisabled)
                        {
                            vd.Deserialize(DWConvertion.ToString(dt.Rows[i][Const_Validity]));
                            if (vd.IsValidDate(currentTime))
                            {
                                valid = true;
                            }
                        }
                    }
                    else
                    {
                        valid = true;
                    }
                    if (valid)
                    {
                        return true;
                    }
                }

            }


            // Each custom group name is paired with the ticket's provider type, so groups of the
            // same name from another provider do not match.
            string customGroupsWhere = NamesTypeWhereClause(ticket.CustomGroups.NamesToStringArray(), ticket.SsoProviderType);
            if (customGroupsWhere.Length > 0)
            using(System.Data.DataTable dt = m_DWCoreDataObject.SelectObjects(Const_SsoCustomGroup, customGroupsWhere, string.Empty, false))
            {
                for(int i = 0; i < dt.Rows.Count; i++)
                {
                    bool valid = false;
                    if (dt.Columns.Contains(Const_AccountDisabled))
                    {
                        bool AccountDisabled = DWConvertion.ToBoolean(dt.Rows[i][Const_AccountDisabled]);
                        if (!AccountDisabled)
                        {
                            vd.Deserialize(DWConvertion.ToString(dt.Rows[i][Const_Validity]));
                            if (vd.IsValidDate(currentTime))
                            {
                                valid = true;
                            }
                        }
                    }
                    else
                    {
                        valid = true;
                    }
                    if (valid)
                    {
                        return true;
                    }
                }

            }
            throw new AlnoLix.Tools.SSO.Exceptions.CustomAuthenticationException();
        }

        /// <summary>
        /// Asks the session whether its logged-in identity holds the LoginAs right and throws
        /// MissingPermissionException if not.
        /// </summary>
        public void CheckLoginAsPermission()
        {
            LOG.WriteDebug(LogDWCore.Info,"SSOAuthentication.CheckLoginAsPermission");

            if (!((IDWCoreSSO)m_DWCoreDataObject).HasSsoPermission(SsoPermissionType.LoginAs))
            {
                throw new AlnoLix.Tools.SSO.Exceptions.MissingPermissionException();
            }
        }

        /// <summary>
        /// Same check as CheckLoginAsPermission, for the Admin right.
        /// </summary>
        public void CheckAdminPermission()
        {
            LOG.WriteDebug(LogDWCore.Info, "SSOAuthentication.CheckAdminPermission");

            if (!((IDWCoreSSO)m_DWCoreDataObject).HasSsoPermission(SsoPermissionType.Admin))
            {
                throw new AlnoLix.Tools.SSO.Exceptions.MissingPermissionException();
            }
        }

        /// <summary>
        /// Resolves the target of a login-as. With no provider it looks up a manual user and
        /// returns its stored password. With a provider it looks up a custom user of that provider
        /// type and returns an SsoUser carrying the stored Identifier. Only whether the row exists
        /// decides the result; an unknown name throws WrongUsernamePasswordException.
        /// </summary>
        public AuthenticationTypeEnum TryGetTypeOfUser( ISsoProviderInformation SsoCustomProvider, string userNameLoginAs, out string loginaspassword, out SsoUser user)
        {
            loginaspassword = string.Empty;
            user = null;
            if (SsoCustomProvider == null)
            {
                using (System.Data.DataTable dt = m_DWCoreDataObject.SelectObjects(Const_SsoManualUser, NameWhereClause(userNameLoginAs), string.Empty, false))
                {
                    if (dt.Rows.Count > 0)
                    {
                        loginaspassword = (string)dt.Rows[0][Const_Password];
                        return AuthenticationTypeEnum.UserPassword;
                    }
                }
            }
            else
            {
                using(System.Data.DataTable dt = m_DWCoreDataObject.SelectObjects(Const_SsoCustomUser, NameTypeWhereClause(userNameLoginAs, SsoCustomProvider.ProviderType), string.Empty, false))
                {
                    if(dt.Rows.Count > 0)
                    {
                        // The description is passed as null and only the name, the provider
                        // definition and the stored Identifier are filled in.
                        user = new SsoUser(SsoProviderTypes.Definition(SsoCustomProvider.ProviderType), userNameLoginAs,null, (string)dt.Rows[0][Const_Identifier]);
                        return AuthenticationTypeEnum.CustomUser;
                    }
                }
            }

            
            throw new AlnoLix.Tools.SSO.Exceptions.WrongUsernamePasswordException();
            
        }

        /// <summary>
        /// Passes the ticket and reset flag straight to the data object and returns its result.
        /// </summary>
        internal bool SetBadLoginCount(string sTicket, bool bReset)
        {
            return m_DWCoreDataObject.SetBadLoginCount(sTicket, bReset);
        }

        /// <summary>
        /// Passes the disable flag and ticket straight to the data object and returns its result.
        /// </summary>
        internal bool DisableAccount(bool Disable, string sTicket)
        {
            return m_DWCoreDataObject.DisableAccount(Disable, sTicket);
        }
        /// <summary>
        /// Throws WrongUsernamePasswordException for an unknown name. Culture is the thread's
        /// current culture name only when the table has no Culture column; a present but DBNull
        /// value yields an empty string. usersecurity stays empty unless the column holds a value.
        /// </summary>
        public string TryGetUserCulture(string userName, out string usersecurity)
        {
            string culture = string.Empty;
            usersecurity = string.Empty;
            using(DataTable dt = m_DWCoreDataObject.SelectObjects(Const_SsoManualUser, NameWhereClause(userName), string.Empty, false) )
            {
                if (dt.Rows.Count == 0)
                    throw new AlnoLix.Tools.SSO.Exceptions.WrongUsernamePasswordException();

                if (dt.Columns.Contains(Const_Culture))
                {
                    if (!(dt.Rows[0][Const_Culture] is DBNull))
                        culture = dt.Rows[0][Const_Culture].ToString();
                }
                else
                {
                    culture = System.Threading.Thread.CurrentThread.CurrentCulture.Name;
                }

                if (dt.Columns.Contains(Const_UserSecurity))
                {
                    if (!(dt.Rows[0][Const_UserSecurity] is DBNull))
                        usersecurity = dt.Rows[0][Const_UserSecurity].ToString();
                }
            }
            return culture;
        }


        /// <summary>
        /// Returns up to count items starting at startindex, skipping indexes past the end. For 150
        /// items, start 140 and count 70 gives the last 10, and a start past the end gives an empty
        /// list.
        /// </summary>
        private ArrayList CopyRange(ArrayList sourcelist, int startindex, int count)
        {
            ArrayList alst = new ArrayList();
            for (int i = startindex; i < startindex + count; i++)
            {
                if (sourcelist.Count > i)
                {
                    alst.Add(sourcelist[i]);
                }
            }
            return alst;
        }

        /// <summary>
        /// Authenticates a manual user and returns the names of all manual groups the user belongs
        /// to, directly or through parent groups. ids receives the user's ID followed by those
        /// groups' IDs, all uppercase. Any failed check throws instead of returning. The ref
        /// outputs tell the caller whether the user is static, what the stored password is, and the
        /// bad-login count; the count is left unchanged when the column is missing.
        /// </summary>
        public ArrayList TryGetUserPasswordAuthorizationObjects(ref string userName, string password, string PlainPwd, out string[] ids, ref SSOSecurityValidator oSecurityValidator, bool bValidateUser, ref bool bIsStaticUser, ref string orgpassword, ref int iBadLoginCount)
        {
            ArrayList lstresults = new ArrayList();
            ArrayList lstids = new ArrayList();

            ArrayList manualgroupstocheckparent = new ArrayList();
            Guid IdManualUser;
			 
            string strIDManualUser = string.Empty; 
            string strPassword = string.Empty;
            string sEncryptedPwd = string.Empty; 
            // A single database time is used for all validity checks of this call.
            DateTime currentTime = m_DWCoreDataObject.GetCurrentDBTime();
            ValidityDate vd = new ValidityDate();
            using(DataTable dtManualUser = m_DWCoreDataObject.SelectObjects(Const_SsoManualUser, NameWhereClause(userName), string.Empty, false))
            {
                if (dtManualUser.Rows.Count == 0)
                    throw new AlnoLix.Tools.SSO.Exceptions.WrongUsernamePasswordException();

                
                strIDManualUser = dtManualUser.Rows[0][Const_ID].ToString();

                // Static users skip the account-status, validity and user checks below and are
                // always compared case-insensitively.
                bIsStaticUser = m_DWCoreDataObject.IsObjectStatic(strIDManualUser);

                strPassword = dtManualUser.Rows[0][Const_Password].ToString();
                // Hands the stored password back through orgpassword before any check, so the
                // caller receives it even though a throw may follow.
                orgpassword = strPassword;
                if(dtManualUser.Columns.Contains(Const_BadLoginCount))
                {
                    iBadLoginCount = Convert.ToInt32(dtManualUser.Rows[0][Const_BadLoginCount]);
                }
                
                //Get the culture of the user in order to hash the password using the correct 
                //string encoding                     
                string culture = string.Empty;
                if (dtManualUser.Columns.Contains(Const_Culture))
                {
                    if(!(dtManualUser.Rows[0][Const_Culture] is DBNull))
                         culture = dtManualUser.Rows[0][Const_Culture].ToString();
                }
                else
                {
                    culture = System.Threading.Thread.CurrentThread.CurrentCulture.Name;
                }

                //Sets the user-level security settings.
                //Even if the role is not defined on the role-level, the user can be in the role. Therefor compare this first.
                if (dtManualUser.Columns.Contains(Const_UserSecurity))
                {
                    if(!(dtManualUser.Rows[0][Const_UserSecurity] is DBNull))
                        oSecurityValidator.SetUserSettings(dtManualUser.Rows[0][Const_UserSecurity].ToString());
                }                

                // The stored password itself decides whether the input is hashed case-sensitively,
                // so hashes written under either setting still compare against the matching form.
                if (oSecurityValidator.IsStoredPasswordCaseSensitive(strPassword))
                {
                    sEncryptedPwd = DWCryptography.CodePassword(userName, PlainPwd, true, culture);
                }
                else
                {
                    sEncryptedPwd = DWCryptography.CodePassword(userName, PlainPwd, false, culture);
                }

                // Three comparison modes follow. A full validation uses the security settings. A
                // non-validating call with a plain password compares hashes ignoring case. A
                // non-validating call without one compares the password argument directly with the
                // stored value, ignoring case.
                if (bValidateUser)
                {
                    if(!bIsStaticUser)
                    {
                        // Account status and validity are checked before the password, so a
                        // disabled or expired account is reported even when the password is wrong.
                        oSecurityValidator.CheckAccountStatus(dtManualUser);

                        if(dtManualUser.Columns.Contains(Const_Validity) && !( dtManualUser.Rows[0][Const_Validity] is DBNull))
                        {
                            vd.Deserialize(DWConvertion.ToString(dtManualUser.Rows[0][Const_Validity]));
                            if (!vd.IsValidDate(currentTime))
                                throw new AccountDisabledException();
                        }
                    }
                    if (!bIsStaticUser)
                    {
                        // The hash comparison decides acceptance; the validator call after it runs
                        // only on a match and receives the raw password and the stored value.
                        if (oSecurityValidator.SecuritySettings.PasswordCaseSensitive)
                        {
                            if (String.Compare(sEncryptedPwd, strPassword, false) != 0)
                                throw new AlnoLix.Tools.SSO.Exceptions.WrongUsernamePasswordException();
                            else
                                oSecurityValidator.ValidatePasswordCaseSensitive(password, strPassword, true);
                        }
                        else
                        {
                            if (String.Compare(sEncryptedPwd, strPassword, true) != 0)
                                throw new AlnoLix.Tools.SSO.Exceptions.WrongUsernamePasswordException();
                            else
                                oSecurityValidator.ValidatePasswordCaseSensitive(password, strPassword, false);
                        }
                    }
                    else if (String.Compare(sEncryptedPwd, strPassword, true) != 0)
                        throw new AlnoLix.Tools.SSO.Exceptions.WrongUsernamePasswordException();


                    // The final user-level validation runs only after the password matched, and
                    // never for static users.
                    if (!bIsStaticUser)
                    {	
                        oSecurityValidator.ValidateUser(dtManualUser);
                    }
                }
                else if (PlainPwd.Length > 0)
                {
                        if (String.Compare(sEncryptedPwd, strPassword, true) != 0)
                        throw new AlnoLix.Tools.SSO.Exceptions.WrongUsernamePasswordException();
                }
                else if (String.Compare(password, strPassword, true) != 0)
                    throw new AlnoLix.Tools.SSO.Exceptions.WrongUsernamePasswordException();

                // The ID is parsed as a Guid, so a malformed stored ID throws FormatException
                // here; its uppercase form is always the first entry of ids.
                IdManualUser = new Guid(dtManualUser.Rows[0][Const_ID].ToString());
                lstids.Add(IdManualUser.ToString().ToUpper());
            }
            // Reads the user's direct manual-group links; none means the result holds only the
            // user's ID and no group names.
            using(DataTable dt = m_DWCoreDataObject.SelectObjects(Const_SsoManualUserManualGroup, IDManualUserWhereClause(IdManualUser.ToString()), string.Empty, false))
            {
                if (dt.Rows.Count > 0)
                {
                    ArrayList listIDManualGroups = new ArrayList();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string strIdManualGroup = dt.Rows[i][Const_IDManualGroup].ToString().ToUpper();
                        listIDManualGroups.Add(strIdManualGroup);
                    }

                    //Load lists of named structures
                    int iCount = (listIDManualGroups.Count + RETRIEVE_MAX_ROWS - 1) / RETRIEVE_MAX_ROWS;
                    for (int i = 0; i < iCount; i++)
                    {
                        ArrayList listid = CopyRange(listIDManualGroups, i * RETRIEVE_MAX_ROWS, RETRIEVE_MAX_ROWS);
                        using(DataTable dtManualGroup = m_DWCoreDataObject.SelectObjects(Const_SsoManualGroup, IDManualGroupsWhereClause(listid), string.Empty, false) )
                        {
                            
                            foreach (DataRow manualgroup in dtManualGroup.Rows)
                            {
                                bool valid = false;
                                if (dtManualGroup.Columns.Contains(Const_AccountDisabled))
                                {
                                    bool AccountDisabled = DWConvertion.ToBoolean(manualgroup[Const_AccountDisabled]);
                                    if (!AccountDisabled)
                                    {
                                        // A missing Validity means no time limit, unlike the user
                                        // checks above that throw on an invalid date.
                                        if (!(manualgroup[Const_Validity] is DBNull))
                                        {
                                            vd.Deserialize(DWConvertion.ToString(manualgroup[Const_Validity]));
                                            if (vd.IsValidDate(currentTime))
                                            {
                                                valid = true;
                                            }
                                        }
                                        else
                                        {
                                            //No Validity yet. So this is valid
                                            valid = true;
                                        }
                                    }
                                }
                                else
                                {
                                    valid = true;
                                }
                                if (valid)
                                {
                                    // Direct groups are added without a name check, so two linked
                                    // groups with the same name both appear.
                                    lstresults.Add((String)manualgroup[Const_Name]);
                                    lstids.Add(manualgroup[Const_ID].ToString().ToUpper());
                                    // Parent IDs of the direct groups seed the ancestor walk
                                    // below; the column is tested first because the table may lack
                                    // it.
                                    if (manualgroup.Table.Columns.Contains(Const_IDParentManualGroup) && manualgroup[Const_IDParentManualGroup] != System.DBNull.Value)
                                    {
                                        manualgroupstocheckparent.Add(manualgroup[Const_IDParentManualGroup].ToString().ToUpper());
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Walks up the hierarchy one level per query. The whole pending list goes into one "in
            // (...)" clause without slicing, and is cleared before the next level is gathered.
            while (manualgroupstocheckparent.Count > 0)
            {
                using(DataTable dt = m_DWCoreDataObject.SelectObjects(Const_SsoManualGroup, IDManualGroupsWhereClause(manualgroupstocheckparent), string.Empty, false) )
                {
                    manualgroupstocheckparent.Clear();
                    foreach (DataRow manualgroup in dt.Rows)
                    {
                        bool valid = false;
                        if (dt.Columns.Contains(Const_AccountDisabled))
                        {
                            bool AccountDisabled = DWConvertion.ToBoolean(manualgroup[Const_AccountDisabled]);
                            if (!AccountDisabled)
                            {
                                if (!(manualgroup[Const_Validity] is DBNull))
                                {
                                    vd.Deserialize(DWConvertion.ToString(manualgroup[Const_Validity]));
                                    if (vd.IsValidDate(currentTime))
                                    {
                                        valid = true;
                                    }
                                }
                                else
                                {
                                    //No Validity yet. So this is valid
                                    valid = true;
                                }
                            }
                        }
                        else
                        {
                            valid = true;
                        }
                        // A group whose name is already collected is skipped and its parent is not
                        // queued, which ends the loop even when parent links form a cycle.
                        if (valid && !lstresults.Contains((String)manualgroup[Const_Name]))
                        {
                            lstresults.Add((String)manualgroup[Const_Name]);
                            lstids.Add(manualgroup[Const_ID].ToString().ToUpper());
                            
                            if (manualgroup[Const_IDParentManualGroup] != System.DBNull.Value)
                            {
                                manualgroupstocheckparent.Add(manualgroup[Const_IDParentManualGroup].ToString().ToUpper());
                            }
                        }
                    }
                }
            }
            // ids and the returned names run in parallel only for groups; ids has one extra
            // leading entry for the user.
            ids = (string[])lstids.ToArray(typeof(string));
            return lstresults;

        }

        /// <summary>
        /// Passes the ticket and both passwords straight to the data object and returns its result.
        /// </summary>
        public bool ChangePassword(string sTicket, string sOldPassword, string sNewPassword)
        {
            return m_DWCoreDataObject.ChangePassword(sTicket,sOldPassword,sNewPassword);
        }

        /// <summary>
        /// Collects a custom-provider user's entitlements. The stored custom user, if valid, gives
        /// its own ID and its manual groups. The provider then names which of the valid custom
        /// groups of its type the user is in, and those groups' manual groups are added. All manual
        /// groups are widened through their parents. It throws only when the user is unknown or
        /// invalid and the provider reports no groups. Otherwise manualGroups, groups and ids are
        /// filled, possibly empty.
        /// </summary>
        public void TryGetCustomAuthenticationObjects(
                ISsoProviderInformation SsoCustomProvider,
                String userName,
                String password,
                string[] AdditionalParameter,
                ref SsoUser User,
                out bool blnCustomUserExists,
                out ArrayList manualGroups,
                out AlnoLix.Tools.SSO.CustomGroups groups, 
                out string[] ids)
        {
            // Starts as true and is cleared when the row is missing, disabled or outside its
            // validity period; a table without AccountDisabled leaves it true for any existing
            // row.
            blnCustomUserExists = true;
            
            manualGroups = new ArrayList();
            groups = new AlnoLix.Tools.SSO.CustomGroups();
            ids = new string[] {};
            ArrayList customncustomIDs = new ArrayList();
            ArrayList Manualissues = new ArrayList();

            

            DateTime currentTime = m_DWCoreDataObject.GetCurrentDBTime();
            ValidityDate vd = new ValidityDate();

            // User and SsoCustomProvider must be non-null, since both are read before any check.
            using(DataTable dtCustomUser = m_DWCoreDataObject.SelectObjects(Const_SsoCustomUser, NameTypeWhereClause(User.Name, SsoCustomProvider.ProviderType), string.Empty, false))
            {
                if(dtCustomUser.Rows.Count == 0)
                {
                    blnCustomUserExists = false;
                }
                else
                {
                    if (dtCustomUser.Columns.Contains(Const_AccountDisabled))
                    {
                        bool AccountDisabled = DWConvertion.ToBoolean(dtCustomUser.Rows[0][Const_AccountDisabled]);
                        if (AccountDisabled)
                        {
                            blnCustomUserExists = false;
                        }
                        else
                        {
                            if (!(dtCustomUser.Rows[0][Const_Validity] is DBNull))
                            {
                                vd.Deserialize(DWConvertion.ToString(dtCustomUser.Rows[0][Const_Validity]));
                                if (!vd.IsValidDate(currentTime))
                                {
                                    blnCustomUserExists = false;
                                }
                            }
                        }
                    }

                    if (blnCustomUserExists)
                    {

                        // The custom user's ID is the first entry of ids whenever that user is
                        // valid.
                        Guid IdCustomUser = new Guid(dtCustomUser.Rows[0][Const_ID].ToString());
                        customncustomIDs.Add(IdCustomUser.ToString().ToUpper());
                        string sid = (string)dtCustomUser.Rows[0][Const_Identifier];
                        // When the stored Identifier differs, a new SsoUser replaces the caller's,
                        // so the ref argument comes back with the database's identifier.
                        if (User.Identifier != sid)
                        {
                            User = new SsoUser(User.Provider, User.Name, User.Description, sid);
                        }

                        using(System.Data.DataTable dt = m_DWCoreDataObject.SelectObjects(Const_SsoCustomUserManualGroup, IDCustomUserWhereClause(IdCustomUser.ToString()), string.Empty, false))
                        {
                            if (dt.Rows.Count > 0)
                            {
                                ArrayList listIDManualGroups = new ArrayList();

                                // Remove doublicates
                                for (int i = 0; i < dt.Rows.Count; i++)
                                {
                                    string strIdManualGroup = dt.Rows[i][Const_IDManualGroup].ToString().ToUpper();
                                    if (!listIDManualGroups.Contains(strIdManualGroup))
                                    {
                                        listIDManualGroups.Add(strIdManualGroup);
                                    }
                                }

                                //Load lists of named structures
                                    
                                int iCount = (listIDManualGroups.Count + RETRIEVE_MAX_ROWS - 1) / RETRIEVE_MAX_ROWS;
                                // Same rounding up as in TryGetUserPasswordAuthorizationObjects:
                                // 140 IDs take two queries, 141 take three.
                                for (int i = 0; i < iCount; i++)
                                {
                                    ArrayList listid = CopyRange(listIDManualGroups, i * RETRIEVE_MAX_ROWS, RETRIEVE_MAX_ROWS);

                                    using (DataTable dtManualGroup = m_DWCoreDataObject.SelectObjects(Const_SsoManualGroup, IDManualGroupsWhereClause(listid), string.Empty, false))
                                    {
                                        foreach (DataRow manualgroup in dtManualGroup.Rows)
                                        {
                                            bool valid = false;
                                            if (dtManualGroup.Columns.Contains(Const_AccountDisabled))
                                            {
                                                bool AccountDisabled = DWConvertion.ToBoolean(manualgroup[Const_AccountDisabled]);
                                                if (!AccountDisabled)
                                                {
                                                    if (!(manualgroup[Const_Validity] is DBNull))
                                                    {
                                                        vd.Deserialize(DWConvertion.ToString(manualgroup[Const_Validity]));
                                                        if (vd.IsValidDate(currentTime))
                                                        {
                                                            valid = true;
                                                        }

                                                    }
                                                    else
                                                    {
                                                        //No Validity yet. So this is valid
                                                        valid = true;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                valid = true;
                                            }
                                            if (valid)
                                            {
                                                // Groups reached from the user link are added
                                                // without a name check; the later steps skip names
                                                // already present.
                                                manualGroups.Add((String)manualgroup[Const_Name]);
                                                customncustomIDs.Add(manualgroup[Const_ID].ToString().ToUpper());
                                                // This reads IDParentManualGroup without checking
                                                // that the column exists, unlike the password
                                                // method's first level.
                                                if (manualgroup[Const_IDParentManualGroup] != System.DBNull.Value)
                                                {
                                                    Manualissues.Add(manualgroup[Const_IDParentManualGroup].ToString().ToUpper());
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
            // All custom groups of the provider's type are read, not just the user's; the provider
            // decides membership among the valid ones.
            using(System.Data.DataTable dt = m_DWCoreDataObject.SelectObjects(Const_SsoCustomGroup, SSOTypeWhereClause(SsoCustomProvider.ProviderType), string.Empty, false))
            {
                List<DataRow> rows = new List<DataRow>();

                for(int i = 0; i < dt.Rows.Count; i++)
                {
                    bool valid = false;
                    if (dt.Columns.Contains(Const_AccountDisabled))
                    {
                        bool AccountDisabled = DWConvertion.ToBoolean(dt.Rows[i][Const_AccountDisabled]);
                        if (!AccountDisabled)
                        {
                            if (!(dt.Rows[i][Const_Validity] is DBNull))
                            {
                                vd.Deserialize(DWConvertion.ToString(dt.Rows[i][Const_Validity]));
                                if (vd.IsValidDate(currentTime))
                                {
                                    valid = true;
                                }
                            }
                            else
                            {
                                //No Validity yet. So this is valid
                                valid = true;
                            }
                        }
                    }
                    else
                    {
                        valid = true;
                    }
                    if (valid)
                    {                        
                        rows.Add(dt.Rows[i]);
                    }
                }

                // Each SsoGroup carries the provider definition, stored name and Identifier, with
                // a null description.
                SsoGroup[] allGroups = new SsoGroup[rows.Count];

                for (int i = 0; i < rows.Count; i++ )
                {
                    DataRow group = rows[i];

                    allGroups[i] = new SsoGroup(SsoProviderTypes.Definition(SsoCustomProvider.ProviderType),(String)group[Const_Name],null,(string)group[Const_Identifier]);
                }
                
                
                // The provider gets the caller's raw credentials and extra parameters before it is
                // asked for groups, so this call must come before GetUserGroups.
                SsoCustomProvider.SetUserContext(userName, password, AdditionalParameter);
                
                var memberGroups = SsoCustomProvider.GetUserGroups(User, allGroups);
                

                // An unknown or invalid custom user with no groups from the provider fails; a
                // valid user with no groups keeps only the manual groups found above.
                if (memberGroups == null || memberGroups.Count() == 0)
                {
                    if (!blnCustomUserExists)
                    {
                        throw new AlnoLix.Tools.SSO.Exceptions.CustomAuthenticationException();
                    }
                }
                else
                {                    
                    // Matches the provider's groups back to rows of the table read above by Name,
                    // using a DataTable.Select filter such as "Name in ('A','B')".
                    var validGroups = dt.Select(NamesFilterExpression(memberGroups));

                    foreach (DataRow group in validGroups)
                    {
                        String gName = (String)group[Const_Name];
                        String gIdentifier = (String)group[Const_Identifier];
                        String origName = string.Empty;
                        // The Original column may be DBNull, in which case the group's original
                        // name stays empty.
                        if (group[Const_OriginalName] != System.DBNull.Value)
                        {
                            origName = (String)group[Const_OriginalName];
                        }

                        groups.Add(new AlnoLix.Tools.SSO.CustomGroup(gName, origName, gIdentifier));

                        customncustomIDs.Add(group[Const_ID].ToString().ToUpper());
                    }

                    // Distinct custom group IDs used to find the manual groups linked to them.
                    ArrayList alwindowsgroupsids = new ArrayList();

                    //Get the list with All CustomIDs
                    for (int i = 0; i < validGroups.Length; i++)
                    {
                        string strwin = validGroups[i][Const_ID].ToString().ToUpper();
                        if (!alwindowsgroupsids.Contains(strwin))
                        {
                            alwindowsgroupsids.Add(strwin);
                        }
                    }

                    //Load all CustomGroupManualGroups in junks
                    int iCounterquery1 = (alwindowsgroupsids.Count + RETRIEVE_MAX_ROWS - 1) / RETRIEVE_MAX_ROWS;
                    for (int iCurQuery = 0; iCurQuery < iCounterquery1; iCurQuery++)
                    {
                        ArrayList listids = CopyRange(alwindowsgroupsids, iCurQuery * RETRIEVE_MAX_ROWS, RETRIEVE_MAX_ROWS);
						using(DataTable dtWindowsGroupManualGroup = m_DWCoreDataObject.SelectObjects(Const_SsoCustomGroupManualGroup, IDCustomGroupsWhereClause(listids), string.Empty, false))
						{
						    if(dtWindowsGroupManualGroup.Rows.Count == 0)
						    {
							    continue;
						    }

						    //Get the list all the IDs of ManualGroups
						    ArrayList alManualGroupIDs = new ArrayList();
						    for(int i = 0; i < dtWindowsGroupManualGroup.Rows.Count; i++)
						    {
							    string strManualGroupID = dtWindowsGroupManualGroup.Rows[i][Const_IDManualGroup].ToString().ToUpper();
							    if(!alManualGroupIDs.Contains(strManualGroupID))
							    {
								    alManualGroupIDs.Add(strManualGroupID);
							    }
						    }
						
						    //Load lists of named structures
						    const int iRetrieveMaxRows = 70;
						    // The local constant equals RETRIEVE_MAX_ROWS, so these inner slices
						    // are also 70 IDs long.
						    int iCountManualGroupQuery = (alManualGroupIDs.Count + iRetrieveMaxRows - 1) / iRetrieveMaxRows;
						    for(int iCurManualGroupQuery = 0; iCurManualGroupQuery < iCountManualGroupQuery; iCurManualGroupQuery++)
						    {
							    ArrayList arr = CopyRange(alManualGroupIDs, iCurManualGroupQuery * iRetrieveMaxRows, iRetrieveMaxRows);
                                using( DataTable dtManualGroup = m_DWCoreDataObject.SelectObjects(Const_SsoManualGroup, IDManualGroupsWhereClause(arr), string.Empty, false))
                                {
								    foreach (DataRow manualgroup in dtManualGroup.Rows)
								    {
									    bool valid = false;
									    if (dtManualGroup.Columns.Contains(Const_AccountDisabled))
									    {
										    bool AccountDisabled = DWConvertion.ToBoolean(manualgroup[Const_AccountDisabled]);
										    if (!AccountDisabled)
										    {
											    if (!(manualgroup[Const_Validity] is DBNull))
											    {
												    vd.Deserialize(DWConvertion.ToString(manualgroup[Const_Validity]));
												    if (vd.IsValidDate(currentTime))
												    {
													    valid = true;
												    }
												
											    }
											    else
											    {
												    //No Validity yet. So this is valid
												    valid = true;
											    }
										    }
									    }
									    else
									    {
										    valid = true;
									    }
									    // Unlike the direct links above, names already collected
									    // are skipped here, together with their parents.
									    if (valid && !manualGroups.Contains((String)manualgroup[Const_Name]))
									    {
										    manualGroups.Add((String)manualgroup[Const_Name]);
										    customncustomIDs.Add(manualgroup[Const_ID].ToString().ToUpper());
										    if (manualgroup[Const_IDParentManualGroup] != System.DBNull.Value)
										    {
											    Manualissues.Add(manualgroup[Const_IDParentManualGroup].ToString().ToUpper());
										    }
									    }
								    }
							    }
						    }
						}
                    }
                }
            }

            // Same level-by-level parent walk as in the password method. Parents of every group
            // added above, whether reached from the user or from custom groups, are resolved until
            // a level adds nothing new.
            while (Manualissues.Count > 0)
            {
                using(DataTable dt = m_DWCoreDataObject.SelectObjects(Const_SsoManualGroup, IDManualGroupsWhereClause(Manualissues), string.Empty, false) )
                {
                    Manualissues.Clear();
                    foreach (DataRow manualgroup in dt.Rows)
                    {
                        // The name check comes before validity so that a known name neither adds a
                        // duplicate nor queues its parent again, which ends the loop on cyclic
                        // links.
                        if (!manualGroups.Contains((String)manualgroup[Const_Name]))
                        {
                            bool add = false;
                            if (dt.Columns.Contains(Const_AccountDisabled))
                            {
                                bool AccountDisabled = DWConvertion.ToBoolean(manualgroup[Const_AccountDisabled]);
                                if (!AccountDisabled)
                                {
                                    if (!(manualgroup[Const_Validity] is DBNull))
                                    {
                                        vd.Deserialize(DWConvertion.ToString(manualgroup[Const_Validity]));
                                        if (vd.IsValidDate(currentTime))
                                        {
                                            add = true;
                                        }
                                    }
                                    else
                                    {
                                        //No Validity. So Valid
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
                                manualGroups.Add((String)manualgroup[Const_Name]);
                                customncustomIDs.Add(manualgroup[Const_ID].ToString().ToUpper());
                                if (manualgroup[Const_IDParentManualGroup] != System.DBNull.Value)
                                {
                                    Manualissues.Add(manualgroup[Const_IDParentManualGroup].ToString().ToUpper());
                                }
                            }
                        }
                    }
                }
            }

            // ids is rebuilt from the collected list in its order: custom user, its manual groups,
            // custom groups, their manual groups, then ancestors.
            ids = (string[])customncustomIDs.ToArray(typeof(string));
        }

        /// <summary>
        /// Returns the registered application's name when the one-way code of the context matches a
        /// stored key. It returns null for a null or empty context, for no match, and for any
        /// exception in hashing or querying, because the catch swallows them all.
        /// </summary>
        public string ValidateApplicationContext(string applicationContext)
        {
            if (!string.IsNullOrEmpty(applicationContext))
            {
                try
                {
                    // Only the one-way code goes into the where clause, so the raw context string
                    // never appears in the query text.
                    string strCodeOneWay = DWCryptography.CodeOneWay("REGAPP", applicationContext);
                    string whereClause = string.Format("(@@Key='{0}')", strCodeOneWay);
                    using (DataTable dt = m_DWCoreDataObject.SelectObjects(Const_RegisterredApplication, whereClause, string.Empty, true))
                    {
                        if (dt.Rows.Count > 0)
                        {
                            return dt.Rows[0][Const_Name].ToString();
                            
                        }
                    }

                }
                catch (System.Exception)
                {

                }
            }
            return null;
        }

        /// <summary>
        /// Logs the session in again under the given account and IDs, using the same source the
        /// constructor chose. The connection string comes first, then the registration store, then
        /// the repository name. It is meant to run after the authorization methods have produced
        /// the IDs.
        /// </summary>
        internal void RegisterInternalUser(string userAccount, string[] IDs)
        {
            if (m_boolUseConnectionString)
            {
                ((IDWCoreSSO)m_DWCoreDataObject).LoginSso(
                       string.Empty,
                       userAccount,
                       IDs,
                       string.Empty,
                       m_allowUpdateDatabase);
            }
            else
            {
                if (m_CommonObjectStore != null)
                {
                    ((IDWCoreSSO)m_DWCoreDataObject).LoginSso(
                        m_CommonObjectStore,
                        userAccount,
                        IDs,
                        string.Empty,
                        m_allowUpdateDatabase);
                }
                else
                {
                    ((IDWCoreSSO)m_DWCoreDataObject).LoginSso(
                        m_repository,
                        userAccount,
                        IDs,
                        string.Empty,
                        m_allowUpdateDatabase);
                }
            }
        }



        // private helper methods
        // duplicates are ignored here
        private string NamesFilterExpression(ArrayList alst)
        {
            List<string> found = new List<string>();
            StringBuilder sb = new StringBuilder();
            
            for (int i = 0; i < alst.Count; i++)
            {
                string s = (string)alst[i];
                if (!found.Contains(s))
                {
                    found.Add(s);

                    // The first item is always new, so a comma goes before every later distinct
                    // item and never before the first.
                    if (i != 0)
                    {
                        sb.Append(",");
                    }
                    sb.Append("'" + s.Replace("'", "''") + "'");
                }
            }

            string retValue = string.Empty;
            if (sb.Length > 0)
            {
                retValue = "Name in (" + sb.ToString() + ")";
            }

            return retValue;
        }

        /// <summary>
        /// The SsoGroup counterpart of the filter above. Aggregate without a seed throws on an
        /// empty sequence, so callers pass it only when the provider returned at least one group,
        /// as the check before the Select call does.
        /// </summary>
        private string NamesFilterExpression(IEnumerable<SsoGroup> memberGroups)
        {
            string retValue = memberGroups.Distinct().Select(g => "'" + g.Name.Replace("'", "''") + "'").Aggregate((s, g) => s + "," + g);

            if (retValue.Length > 0)
            {
                retValue = "Name in (" + retValue + ")";
            }

            return retValue;
        }


        private string NameWhereClause(string nameValue)
        {
            return string.Format("lower(@@{0})=lower(N'{1}')", Const_Name, nameValue.Replace("'", "''"));
        }

        /// <summary>
        /// Adds the provider type as an uppercase GUID string to the name test, so one name can
        /// exist once per provider type.
        /// </summary>
        private string NameTypeWhereClause(string nameValue, Guid guidSsoType)
        {
            return string.Format("(lower(@@{0})=lower('{1}') and @@{2}='{3}')", Const_Name, nameValue.Replace("'", "''"), Const_SsoType, guidSsoType.ToString().ToUpper());
        }

        /// <summary>
        /// Selects every row of one provider type by its uppercase GUID string.
        /// </summary>
        private string SSOTypeWhereClause(Guid guidSsoType)
        {
            return string.Format("@@{0}='{1}'", Const_SsoType, guidSsoType.ToString().ToUpper());

        }

        /// <summary>
        /// Joins one name condition per element with " OR "; an empty array yields an empty string,
        /// which callers treat as "no query".
        /// </summary>
        private string NamesWhereClause(string[] stringArray)
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < stringArray.Length; i++)
            {
                sb.Append(NameWhereClause(stringArray[i]));
                if (i < stringArray.Length - 1)
                {
                    sb.Append(Const_OR);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Same joining as NamesWhereClause, with each name also bound to the provider type; "A"
        /// and "B" give two parenthesised conditions joined by " OR ".
        /// </summary>
        private string NamesTypeWhereClause(string[] stringArray, Guid SSOProviderType)
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < stringArray.Length; i++)
            {
                if (i > 0)
                {
                    sb.Append(Const_OR);
                }
                sb.Append(NameTypeWhereClause(stringArray[i], SSOProviderType));
            }
            return sb.ToString();
        }


        /// <summary>
        /// ArrayList.ToArray(typeof(string)) throws InvalidCastException if any element is not a
        /// string.
        /// </summary>
        private string NamesWhereClause(ArrayList alst)
        {
            return this.NamesWhereClause((string[])alst.ToArray(typeof(string)));
        }

        /// <summary>
        /// IDs are uppercased because the callers store and compare IDs in uppercase.
        /// </summary>
        private string IDManualUserWhereClause(string strIDManualUser)
        {
            return string.Format("@@{0}='{1}'", Const_IDManualUser, strIDManualUser.ToUpper());
        }

        private string IDCustomUserWhereClause(string strIDWindowsUser)
        {
            return string.Format("@@{0}='{1}'", Const_IDCustomUser, strIDWindowsUser.ToUpper());
        }

        private string IDCustomGroupWhereClause(string id)
        {            
            return string.Format("@@{0}='{1}'", Const_IDCustomGroup, id.ToUpper());
            
        }

        private string IDManualGroupWhereClause(string strIDManualGroup)
        {
            return string.Format("@@{0}='{1}'", Const_ID, strIDManualGroup.ToUpper());
        }

        // duplicates are ignored in here
        private string IDManualGroupsWhereClause(ArrayList listID)
        {
            List<string> found = new List<string>();
            StringBuilder sb = new StringBuilder();
            
            for (int i = 0; i < listID.Count; i++)
            {
                string s = ((string)listID[i]).ToUpper();
                if (!found.Contains(s))
                {
                    found.Add(s);

                    // The first element is always kept, so the comma test on i places a separator
                    // only between kept items.
                    if (i != 0)
                    {
                        sb.Append(",");
                    }
                    sb.Append("'" + s + "'");
                }
            }

            string retValue = string.Empty;
            if (sb.Length > 0)
            {
                retValue = "@@ID in (" + sb.ToString() + ")";
            }


            return retValue;
        }
        // duplicates are ignored in here
        private string IDCustomGroupsWhereClause(ArrayList arr)
        {
            List<string> found = new List<string>();
            StringBuilder sb = new StringBuilder();
            
            for (int i = 0; i < arr.Count; i++)
            {
                string s = ((string)arr[i]).ToUpper();
                if (!found.Contains(s))
                {
                    found.Add(s);

                    if (i != 0)
                    {
                        sb.Append(",");
                    }
                    sb.Append("'" + s + "'");
                }
            }

            string retValue = string.Empty;
            if (sb.Length > 0)
            {
                retValue = "@@IDCustomGroup in (" + sb.ToString() + ")";
            }

            return retValue;
        }

        /// <summary>
        /// Read through m_IDWCoreSSO, so it throws after Close.
        /// </summary>
        public string SsoGuid
        {
            get { return m_IDWCoreSSO.SsoID; }
        }

        /// <summary>
        /// Also read through the session interface and unavailable after Close.
        /// </summary>
        public long ValidMinutes
        {
            get { return m_IDWCoreSSO.SsoTimeoutMinutes; }
        }
    }
}
