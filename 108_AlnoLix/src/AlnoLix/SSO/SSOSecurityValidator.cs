using System;
using System.Collections;
using System.Data;
using System.Text;
using AlnoLix.ServerLibrary;
using AlnoLix.Tools;
using AlnoLix.Tools.SSO;

namespace AlnoLix.SSO
{
    /// <summary>
    /// Each failing check adds an exception to SecurityExceptions and then throws, so a call stops
    /// at its first failure. The list is cleared only in the constructors, so it grows across calls
    /// on the same instance.
    /// </summary>
    public class SSOSecurityValidator
    {

        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_PASSWORD = "Password";
        internal const string MEMBER_PASSWORDDATE = "PasswordDate";
        internal const string MEMBER_FORCEPASSWORDCHANGE = "ForcePasswordChange";
        internal const string MEMBER_PASSWORDLIFETIMECHECKDISABLED = "PasswordLifetimeCheckDisabled";
        internal const string MEMBER_ACCOUNTDISABLED = "AccountDisabled";
        internal const string MEMBER_BADLOGINCOUNT = "BadLoginCount";
        internal const string MEMBER_PASSWORDHISTORY = "PasswordHistory";

        
        private SSOSecuritySettings m_SecuritySettings = null;
        private SsoSecurityValidatorExceptions m_SecurityExceptions = new SsoSecurityValidatorExceptions();
        /// <summary>
        /// Used inside a regex character class. The backslash escapes ']', '^' is literal because
        /// it is not first, and ",-." is a range covering exactly ',', '-' and '.'. The quotes are
        /// the typographic “ and ‘, so plain ASCII " and ' do not satisfy the special-character
        /// rule.
        /// </summary>
        private string m_ValidSpecialCharacters = " !“#$%&‘()*+,-./:;<=>?@[\\]^_`{|}~";
        private DateTime m_CurrentSafeTime = DateTime.MinValue;
        private string m_Culture = string.Empty;
        /// <summary>
        /// Stays 99999 unless ValidateUser reaches the lifetime calculation.
        /// </summary>
        private int m_PasswordLifeTime = 99999;
        //----------------------Constructors --------------------

        /// <summary>
        /// 5010 constuctor of this class.
        /// </summary>
        /// <param name="oSetting">SSO Security Setting as ProvisioningLibrary object</param>
        /// <param name="oCurrentDBTime">current sql server time</param>
        /// <param name="sCulture">Culture info of the current user</param>
        public SSOSecurityValidator(SsoSetting oSetting, DateTime oCurrentDBTime, string sCulture)
        {
            // Null or empty culture is ignored by the setter, so Culture stays the empty string.
            this.Culture = sCulture;
            this.m_SecurityExceptions.Clear();
            this.m_CurrentSafeTime = oCurrentDBTime;
            this.SetSSoSettings(oSetting);
        }

        
        /// <summary>
        /// post 5010 constructor of this class
        /// </summary>
        /// <param name="oSetting">SSO Security Setting as a Hashtable</param>
        /// <param name="oCurrentDBTime">current sql server time</param>
        /// <param name="sCulture">Culture info of the current user</param>
        public SSOSecurityValidator(System.Collections.Hashtable oSetting, DateTime oCurrentDBTime, string sCulture)
        {
            this.Culture = sCulture;
            this.m_SecurityExceptions.Clear();
            this.m_CurrentSafeTime = oCurrentDBTime;
            this.SetSSoSettings(oSetting);
        }

        //--------------- Public properties -----------------------

        /// <summary>
        /// The current sql server time
        /// </summary>
        public DateTime CurrentSafeTime
        {
            get { return this.m_CurrentSafeTime; }
        }
        /// <summary>
        /// Gets/sets the culture. SSO Manager won't be able to
        /// receive of current thread culture to return valid error messages.
        /// </summary>
        public string Culture
        {
            get { return this.m_Culture; }
            set
            {
                // A null or empty value leaves the previous culture in place.
                if (value != null && value != string.Empty)
                {
                    this.m_Culture = value;
                }

            }
        }
        /// <summary>
        /// Security settings
        /// </summary>
        public SSOSecuritySettings SecuritySettings
        {
            get { return this.m_SecuritySettings; }
        }
        /// <summary>
        /// Validation Exceptions
        /// </summary>
        public SsoSecurityValidatorExceptions SecurityExceptions
        {
            get { return this.m_SecurityExceptions; }
        }
        /// <summary>
        /// Number of errors
        /// </summary>
        public int ErrorCount
        {
            get { return m_SecurityExceptions.Count; }
        }
        /// <summary>
        /// Stores the remaining days of a password
        /// </summary>
        public int PasswordLifeTime
        {

            get { return this.m_PasswordLifeTime; }
        }
        //--------------- public methods--------------

        /// <summary>
        /// Override the settings with the user specific values (from its role)
        /// </summary>
        /// <param name="uSecurity">user-specific security settings as a serialized struct</param>
        public void SetUserSettings(string uSecurity)
        {
            // A null or empty string leaves the current settings untouched.
            if (uSecurity != null && uSecurity.Length > 0)
            {
                UserSecurity oUserSecurity = new UserSecurity();
                oUserSecurity.Deserialize(uSecurity);
                SetUserSettings(oUserSecurity);
            }

        }

        /// <summary>
        /// Override the settings with the user specific values (from its role)
        /// </summary>
        /// <param name="uSecurity">user-specific security settings as the corresponding struct</param>
        public void SetUserSettings(UserSecurity uSecurity)
        {
            // Starts from the current settings and replaces only the values the role sets. ID,
            // Name, Description, SSOGuid, TicketTimeout and DisablePasswordPolicy are never
            // overridden. A second call layers on top of the first, because it starts from what
            // the first produced.
            if (uSecurity != null)
            {
                System.Collections.Hashtable oSetting = new Hashtable();
                oSetting.Add(MEMBER_ID, m_SecuritySettings.ID);
                oSetting.Add(MEMBER_NAME, m_SecuritySettings.Name);
                oSetting.Add(MEMBER_DESCRIPTION, m_SecuritySettings.Description);
                oSetting.Add("SSOGuid", m_SecuritySettings.SSOGuid);
                oSetting.Add("TicketTimeout", m_SecuritySettings.TicketTimeout);
                //password validation settings
                oSetting.Add("PasswordMinimumLength", m_SecuritySettings.PasswordMinimumLength);
                oSetting.Add("PasswordMaximumLength", m_SecuritySettings.PasswordMaximumLength);
                oSetting.Add("PasswordMaximumHistorySize", m_SecuritySettings.PasswordMaximumHistorySize);
                oSetting.Add("PasswordLifeTime", m_SecuritySettings.PasswordLifeTime);
                oSetting.Add("PasswordCaseSensitive", m_SecuritySettings.PasswordCaseSensitive);
                oSetting.Add("MaximumRepeatedChars", m_SecuritySettings.MaximumRepeatedChars);
                oSetting.Add("MaximumBadLogins", m_SecuritySettings.MaximumBadLogins);
                oSetting.Add("UseLowerChar", m_SecuritySettings.UseLowerChar);
                // The key text must match the one read in the SSOSecuritySettings constructor, or
                // the value is read as false.
                oSetting.Add("UserUpperChar", m_SecuritySettings.UserUpperChar);
                oSetting.Add("UseNumberChar", m_SecuritySettings.UseNumberChar);
                oSetting.Add("UseSpecialChar", m_SecuritySettings.UseSpecialChar);
                oSetting.Add("AllowNameAsPassword", m_SecuritySettings.AllowNameAsPassword);
                oSetting.Add("DisablePasswordPolicy", m_SecuritySettings.DisablePasswordPolicy);


                //----------------Overriden values
                if (uSecurity.MinimumPasswordLength != null)
                {
                    oSetting["PasswordMinimumLength"] = uSecurity.MinimumPasswordLength.Value;
                }
                if (uSecurity.MaximumPasswordLength != null)
                {
                    oSetting["PasswordMaximumLength"] = uSecurity.MaximumPasswordLength.Value;
                }
                if (uSecurity.MaximumPasswordHistorySize != null)
                {
                    oSetting["PasswordMaximumHistorySize"] = uSecurity.MaximumPasswordHistorySize.Value;
                }
                if (uSecurity.MaximumPasswordLifeTime != null)
                {
                    oSetting["PasswordLifeTime"] = uSecurity.MaximumPasswordLifeTime.Value;
                }
                if (uSecurity.UseCaseSensitivePassword != null)
                {
                    oSetting["PasswordCaseSensitive"] = uSecurity.UseCaseSensitivePassword.Value;
                }
                if (uSecurity.MaximumNumberOfRepeatedCharacters != null)
                {
                    oSetting["MaximumRepeatedChars"] = uSecurity.MaximumNumberOfRepeatedCharacters.Value;
                }
                if (uSecurity.MaximumBadLoginAttemps != null)
                {
                    oSetting["MaximumBadLogins"] = uSecurity.MaximumBadLoginAttemps.Value;
                }
                if (uSecurity.RequestLowerCharInPassword != null)
                {
                    oSetting["UseLowerChar"] = uSecurity.RequestLowerCharInPassword.Value;
                }
                if (uSecurity.RequestUpperCharInPassword != null)
                {
                    oSetting["UserUpperChar"] = uSecurity.RequestUpperCharInPassword.Value;
                }
                if (uSecurity.RequestNumberInPassword != null)
                {
                    oSetting["UseNumberChar"] = uSecurity.RequestNumberInPassword.Value;
                }
                if (uSecurity.RequestSpecialCharInPassword != null)
                {
                    oSetting["UseSpecialChar"] = uSecurity.RequestSpecialCharInPassword.Value;
                }
                if (uSecurity.AllowNameAsPassword != null)
                {
                    oSetting["AllowNameAsPassword"] = uSecurity.AllowNameAsPassword.Value;
                }
                // Replaces the whole settings object, so a reference taken earlier from
                // SecuritySettings keeps the old values.
                this.SetSSoSettings(oSetting);
            }
        }

        //-------------------Private methods
        private void SetSSoSettings(SsoSetting oSetting)
        {
            // Key names must match those read by SSOSecuritySettings. A missing numeric key
            // becomes 0 and a missing flag becomes false there.
            System.Collections.Hashtable oSettings = new Hashtable();
            oSettings.Add(MEMBER_ID, oSetting.ID);
            oSettings.Add(MEMBER_NAME, oSetting.Name);
            oSettings.Add(MEMBER_DESCRIPTION, oSetting.Description);
            oSettings.Add("SSOGuid", oSetting.SSOGuid);
            oSettings.Add("TicketTimeout", oSetting.TicketTimeout);
            oSettings.Add("PasswordMinimumLength", oSetting.PasswordMinimumLength);
            oSettings.Add("PasswordMaximumLength", oSetting.PasswordMaximumLength);
            oSettings.Add("PasswordMaximumHistorySize", oSetting.PasswordMaximumHistorySize);
            oSettings.Add("PasswordLifeTime", oSetting.PasswordLifeTime);
            oSettings.Add("PasswordCaseSensitive", oSetting.PasswordCaseSensitive);
            oSettings.Add("MaximumRepeatedChars", oSetting.MaximumRepeatedChars);
            oSettings.Add("MaximumBadLogins", oSetting.MaximumBadLogins);
            oSettings.Add("UseLowerChar", oSetting.UseLowerChar);
            oSettings.Add("UserUpperChar", oSetting.UserUpperChar);
            oSettings.Add("UseNumberChar", oSetting.UseNumberChar);
            oSettings.Add("UseSpecialChar", oSetting.UseSpecialChar);
            oSettings.Add("AllowNameAsPassword", oSetting.AllowNameAsPassword);
            oSettings.Add("DisablePasswordPolicy", oSetting.DisablePasswordPolicy);
            this.SetSSoSettings(oSettings);
        }


        private void SetSSoSettings(Hashtable oSetting)
        {
            m_SecuritySettings = new SSOSecuritySettings(oSetting);
        }

        /// <summary>
        /// Checks whether the password is case sensitive or not.
        /// </summary>
        /// <param name="sPW">Password with postfix </param>
        /// <returns>Case sensitive or not</returns>
        public bool IsStoredPasswordCaseSensitive(string sPW)
        {
            bool bCaseSensitive = false;
            // Only the password postfix marks a stored password as case sensitive. A null argument
            // throws NullReferenceException.
            if (sPW.EndsWith(ZalneZa.Common.CryptographyWrapper.PasswordPostFix))
            {
                bCaseSensitive = true;
            }
            return bCaseSensitive;
        }
        /// <summary>
        /// Add a security exception to the validation list
        /// </summary>
        /// <param name="oException"></param>
        public void AddSecurityException(SsoSecurityValidatorException oException)
        {
            this.m_SecurityExceptions.Add(oException);
        }
        /// <summary>
        /// Create a single string from the captured exceptions
        /// </summary>
        /// <returns>string</returns>
        public string ConsolidateErrorMsg()
        {
            // Every message, including the last, is followed by "\n". An empty list gives an empty
            // string.
            StringBuilder sb = new StringBuilder();
            foreach (SsoSecurityValidatorException oEx in this.m_SecurityExceptions)
            {
                sb.Append(oEx.Message + "\n");
            }
            return sb.ToString();
        }
        /// <summary>
        /// Check whether a user account is still enabled or not.
        /// </summary>
        /// <param name="oTable">Dataset of the form spPersonValidate</param>
        public void CheckAccountStatus(DataTable oTable)
        {


            //This validation should be disabled even when new security sso policies are in use.
            if (this.SecuritySettings.DisablePasswordPolicy)
            {
                return;
            }

            if (oTable.Rows[0].Table.Columns.Contains(MEMBER_ACCOUNTDISABLED))
            {
                if (DWConvertion.ToBoolean(oTable.Rows[0][MEMBER_ACCOUNTDISABLED]))
                {
                    AddSecurityException(new AccountDisabledException());
                    throw (new AccountDisabledException());

                }
            }
            //================
            if (this.SecuritySettings.MaximumBadLogins > 0)
            {
                if (oTable.Rows[0].Table.Columns.Contains(MEMBER_BADLOGINCOUNT))
                {
                    //Get the current count. 
                    //We have to include the current bad login in this validation.
                    int cBadLoginCount = Convert.ToInt32(oTable.Rows[0][MEMBER_BADLOGINCOUNT]);


                    // The limit is strict: with MaximumBadLogins 3, a stored count of 3 passes and
                    // 4 throws. A DBNull count throws InvalidCastException from Convert.ToInt32.
                    if (cBadLoginCount > this.SecuritySettings.MaximumBadLogins)
                    {
                        //user has exceeded the maximum badlogin count
                        AddSecurityException(new BadLoginCountException());
                        throw (new BadLoginCountException());
                    }
                }
            }
        }

        /// <summary>
        /// Performs all password and log-in validations.
        /// Checks account status, number of login attempts and password lifetime
        /// </summary>
        /// <param name="oTable">DataTable with user security data, from spPerson</param>
        public void ValidateUser(DataTable oTable)
        {
            //This validation should be disabled even when new security sso policies are in use.
            if (this.SecuritySettings.DisablePasswordPolicy)
            {
                return;
            }

            if (oTable.Rows[0].Table.Columns.Contains(MEMBER_ACCOUNTDISABLED))
            {
                if (DWConvertion.ToBoolean(oTable.Rows[0][MEMBER_ACCOUNTDISABLED]))
                {
                    AddSecurityException(new AccountDisabledException());
                    throw (new AccountDisabledException());

                }
            }
            //================
            if (this.SecuritySettings.MaximumBadLogins > 0)
            {
                if (oTable.Rows[0].Table.Columns.Contains(MEMBER_BADLOGINCOUNT))
                {
                    //Get the current count. 
                    //We have to include the current bad login in this validation.
                    int cBadLoginCount = Convert.ToInt32(oTable.Rows[0][MEMBER_BADLOGINCOUNT]);


                    if (cBadLoginCount > this.SecuritySettings.MaximumBadLogins)
                    {
                        //user has exceeded the maximum badlogin count
                        AddSecurityException(new BadLoginCountException());
                        throw (new BadLoginCountException());
                    }
                }
            }





            //===========
            if (this.SecuritySettings.PasswordLifeTime > 0)
            {
                // The lifetime check runs only when the PasswordLifetimeCheckDisabled column
                // exists and is false. If the column is absent, expiry is never checked.
                if (oTable.Rows[0].Table.Columns.Contains(MEMBER_PASSWORDLIFETIMECHECKDISABLED))
                {
                    if (!DWConvertion.ToBoolean(oTable.Rows[0][MEMBER_PASSWORDLIFETIMECHECKDISABLED]))
                    {
                        if (oTable.Rows[0].Table.Columns.Contains(MEMBER_PASSWORDDATE))
                        {
                            // A DBNull PasswordDate throws InvalidCastException.
                            DateTime oPWDate = Convert.ToDateTime(oTable.Rows[0][MEMBER_PASSWORDDATE]);
                            DateTime exPWDate = oPWDate.AddDays(Convert.ToDouble(this.SecuritySettings.PasswordLifeTime));
                            DateTime safeTime = this.CurrentSafeTime;
                            TimeSpan span = exPWDate - safeTime;
                            // Days truncates toward zero: 2.5 days left gives 2, and 1.5 days
                            // overdue gives -1. Callers read this through PasswordLifeTime.
                            this.m_PasswordLifeTime = span.Days;
                            // Days and Minutes are TimeSpan components, not totals. With 12 h 0
                            // min left, both are 0 and this throws; with 12 h 30 min left, Minutes
                            // is 30 and it does not.
                            if (this.m_PasswordLifeTime <= 5 && this.m_PasswordLifeTime <= 0 && span.Minutes <= 0)
                            {
                                AddSecurityException(new PasswordExpiredException());
                                throw (new PasswordExpiredException());
                            }

                        }
                    }
                }
            }
            //===========
            if (oTable.Rows[0].Table.Columns.Contains(MEMBER_FORCEPASSWORDCHANGE))
            {
                if (DWConvertion.ToBoolean(oTable.Rows[0][MEMBER_FORCEPASSWORDCHANGE]))
                {
                    AddSecurityException(new ForceNewPasswordException());
                    throw (new ForceNewPasswordException());
                }
            }



        }
        /// <summary>
        /// Performs all password validations.
        /// check password length, repeated characters, number of uppercase/lowercase/numbers/special characters
        /// </summary>
        /// <param name="sPassword"></param>
        public void ValidatePassword(string sPassword, string sUserName)
        {
            //This validation should be disabled even when new security sso policies are in use.
            if (this.SecuritySettings.DisablePasswordPolicy)
            {
                return;
            }

            // The name comparison always ignores case, whatever PasswordCaseSensitive says.
            if (this.SecuritySettings.AllowNameAsPassword == false)
            {
                if (string.Compare(sUserName, sPassword, true) == 0)
                {
                    AddSecurityException(new PasswordSameAsUserNameException());
                    throw (new PasswordSameAsUserNameException());
                }
            }

            //Length relative checks
            int nMinLen = this.SecuritySettings.PasswordMinimumLength;
            if (nMinLen > 0)
            {
                if (sPassword.Length < nMinLen)
                {
                    AddSecurityException(new PasswordMinimumLenghtException(nMinLen));
                    throw (new PasswordMinimumLenghtException(nMinLen));
                }
            }

            int nMaxLen = this.SecuritySettings.PasswordMaximumLength;
            if (nMaxLen > 0)
            {
                if (sPassword.Length > nMaxLen)
                {
                    AddSecurityException(new PasswordMaximumLenghtException(nMaxLen));
                    throw (new PasswordMaximumLenghtException(nMaxLen));
                }
            }

            //repeated chars
            int RepeatedChars = this.SecuritySettings.MaximumRepeatedChars;
            if (RepeatedChars > 0)
            {
                string sTmp = string.Empty;
                // Starts empty so the first character never matches and begins a run of 1.
                string sPrevTmp = string.Empty;
                int iCountRepeates = 1;//we set as it means 1 is the char, but can be repeated  one time more...
                for (int i = 0; i < sPassword.Length; i++)
                {
                    sTmp = sPassword.Substring(i, 1);
                    if (string.Compare(sTmp, sPrevTmp, !this.SecuritySettings.PasswordCaseSensitive) == 0)
                    {
                        iCountRepeates++;
                        if (iCountRepeates > RepeatedChars)
                        {
                            AddSecurityException(new TooManyRepeatedCharactersException());
                            throw (new TooManyRepeatedCharactersException());
                        }
                    }
                    else
                    {
                        iCountRepeates = 1;
                    }
                    sPrevTmp = sTmp;
                }
            }

            if (this.SecuritySettings.UseLowerChar)
            {
                if (!RegexDisposable.IsMatch(sPassword, "[a-z]"))
                {
                    AddSecurityException(new StrongPasswordLowercaseException());
                    throw (new StrongPasswordLowercaseException());
                }
            }
            if (this.SecuritySettings.UserUpperChar)
            {
                if (!RegexDisposable.IsMatch(sPassword, "[A-Z]"))
                {
                    AddSecurityException(new StrongPasswordUppercaseException());
                    throw (new StrongPasswordUppercaseException());
                }
            }
            if (this.SecuritySettings.UseNumberChar)
            {
                if (!RegexDisposable.IsMatch(sPassword, "[0-9]"))
                {
                    AddSecurityException(new StrongPasswordNumericCharacterException());
                    throw (new StrongPasswordNumericCharacterException());
                }
            }
            if (this.SecuritySettings.UseSpecialChar)
            {
                // The class is built from m_ValidSpecialCharacters, so any edit to that string
                // must stay valid inside "[...]".
                if (!RegexDisposable.IsMatch(sPassword, "[" + this.m_ValidSpecialCharacters + "]"))
                {
                    AddSecurityException(new StrongPasswordSpecialCharacterException());
                    throw (new StrongPasswordSpecialCharacterException());
                }
            }
        }

        /// <summary>
        /// Perform a case-sensitive chekc with sGivenPassword and sStoredPassword
        /// </summary>
        /// <param name="sPassword">provided password</param>
        /// <param name="sStoredPassword">stored password</param>
        /// <param name="bCaseSensitive">Password case sensitivity</param>
        public void ValidatePasswordCaseSensitive(string sPassword, string sStoredPassword, bool bCaseSensitive)
        {
            //This validation should be disabled even when new security sso policies are in use.
            if (this.SecuritySettings.DisablePasswordPolicy)
            {
                return;
            }

            
                // Unlike the other checks, this one throws without adding to SecurityExceptions,
                // so ErrorCount does not reflect it.
                if (string.Compare(sPassword, sStoredPassword, !bCaseSensitive) != 0)
                {
                    throw new PasswordCaseSensitiveException();
                }
            

        }
        /// <summary>
        /// Validate if the newly provided password is included in the user password history.
        /// If so an exception is thrown
        /// </summary>
        /// <param name="sPasswordHistroyEntries">Stored password History. can be empty or null</param>
        /// <param name="sPassword">new password it has to have been tested for case-sensitive checking before</param>
        /// <returns>Sorted New Password hisotry. If History size is set to 0 then the return
        /// string is the new passord.</returns>
        public string ValidatePasswordHistory(string sPasswordHistroyEntries, string sPassword)
        {
            //This validation should be disabled even when new security sso policies are in use.
            if (this.SecuritySettings.DisablePasswordPolicy)
            {
                // With the policy off, the history is returned as given, possibly null, and the
                // new password is not added.
                return sPasswordHistroyEntries;
            }
            
            StringBuilder sbTemp = new StringBuilder();
            string sResult = string.Empty;
            if (!string.IsNullOrEmpty(sPasswordHistroyEntries))
            {
                // Entries are '^'-separated, newest first. Every stored entry is checked for reuse
                // with a case-sensitive comparison, not only the first PasswordMaximumHistorySize
                // entries.
                string[] aPwdHistroArray = sPasswordHistroyEntries.Split('^');
                foreach (string sPassportEntry in aPwdHistroArray)
                {
                    if (string.Compare(sPassportEntry, sPassword, false) == 0)
                    {
                        AddSecurityException(new PasswordHistoryException());
                        throw (new PasswordHistoryException());
                    }
                }
                // Keeps at most PasswordMaximumHistorySize - 1 old entries so that, with the new
                // one, the total equals the size. For example, size 3, history "b^c^d" and new
                // password "a" give "a^b^c".
                int iCount = 1;
                foreach (string s in aPwdHistroArray)
                {

                    if (iCount > (this.SecuritySettings.PasswordMaximumHistorySize - 1))
                    {
                        break;
                    }
                    sbTemp.Append(s + '^');
                    iCount++;
                }
                if (sbTemp.ToString().Length > 0)
                {
                    sResult = sbTemp.ToString().Substring(0, sbTemp.ToString().Length - 1);
                }

            }
            // With size 1 or less, or with an empty history, sResult is empty and the result is
            // the new password followed by '^'.
            return sPassword + '^' + sResult;
        }

    }
    /// <summary>
    /// Class that represents the currenly used for security validation 
    /// Settings.
    /// </summary>
    public class SSOSecuritySettings
    {
        #region private fields
        private Guid m_ID;
        private string m_Name = string.Empty;
        private string m_Description;
        private Guid m_SSOGuid;
        private int m_TicketTimeout;
        private int m_PasswordMinimumLength;
        private int m_PasswordMaximumLength;
        private int m_PasswordLifeTime;
        private int m_PasswordMaximumHistorySize;
        private int m_MaximumBadLogins;
        private int m_MaximumRepeatedChars;
        private bool m_PasswordCaseSensitive = true;
        private bool m_UseLowerChar;
        private bool m_UserUpperChar;
        private bool m_UseNumberChar;
        private bool m_UseSpecialChar;
        private bool m_AllowNameAsPassword;
        private bool m_DisablePasswordPolicy;
        #endregion
        #region Constructors

        /// <summary>
        /// This constructor accepts the current Security settings as hashtable instead of a 
        /// ProvisioningLibrary object ( at all added after  Program 5010 update).
        /// </summary>
        /// <param name="oSettings">
        /// Valid key names  are:
        /// ID as a Guid
        /// Name as a string
        /// Description as a string
        /// SSOGuid as a Guid
        /// TicketTimeout as an int
        /// PasswordMinimumLength as an int
        /// PasswordMaximumLength as an int
        /// PasswordMaximumHistorySize as an int
        /// PasswordLifeTime as an int
        /// PasswordCaseSensitive as a boolean
        /// MaximumRepeatedChars as an int
        /// MaximumBadLogins as an int
        /// UseLowerChar as a boolean
        /// UserUpperChar as a boolean
        /// UseNumberChar as a boolean
        /// UseSpecialChar as a boolean
        /// AllowNameAsPassword as a boolean
        /// DisablePasswordPolicy as a boolean
        /// 
        /// </param>
        public SSOSecuritySettings(Hashtable oSettings)
        {
            // A missing or null ID or SSOGuid throws on the Guid cast, and a null Name or
            // Description throws on ToString. A missing numeric key becomes 0 and a missing flag
            // becomes false.
            this.m_ID = (Guid)oSettings["ID"];
            this.m_Name = oSettings["Name"].ToString();
            this.m_Description = oSettings["Description"].ToString();
            this.m_SSOGuid = (Guid)oSettings["SSOGuid"];
            this.m_TicketTimeout = Convert.ToInt32(oSettings["TicketTimeout"]);
            this.m_PasswordMinimumLength = Convert.ToInt32(oSettings["PasswordMinimumLength"]);
            this.m_PasswordMaximumLength = Convert.ToInt32(oSettings["PasswordMaximumLength"]);
            this.m_PasswordLifeTime = Convert.ToInt32(oSettings["PasswordLifeTime"]);
            this.m_PasswordMaximumHistorySize = Convert.ToInt32(oSettings["PasswordMaximumHistorySize"]);
            this.m_MaximumBadLogins = Convert.ToInt32(oSettings["MaximumBadLogins"]);
            this.m_MaximumRepeatedChars = Convert.ToInt32(oSettings["MaximumRepeatedChars"]);
            // The field initialiser of true is always overwritten here, so a missing
            // PasswordCaseSensitive key means not case sensitive.
            this.m_PasswordCaseSensitive = Convert.ToBoolean(oSettings["PasswordCaseSensitive"]);
            this.m_UseLowerChar = Convert.ToBoolean(oSettings["UseLowerChar"]);
            this.m_UserUpperChar = Convert.ToBoolean(oSettings["UserUpperChar"]);
            this.m_UseNumberChar = Convert.ToBoolean(oSettings["UseNumberChar"]);
            this.m_UseSpecialChar = Convert.ToBoolean(oSettings["UseSpecialChar"]);
            this.m_AllowNameAsPassword = Convert.ToBoolean(oSettings["AllowNameAsPassword"]);
            this.m_DisablePasswordPolicy = Convert.ToBoolean(oSettings["DisablePasswordPolicy"]);
        }

        #endregion

        #region public properties
        public Guid ID
        {
            get { return this.m_ID; }
        }
        public string Name
        {
            get { return this.m_Name; }
        }
        public string Description
        {
            get { return this.m_Description; }
        }
        public Guid SSOGuid
        {
            get { return this.m_SSOGuid; }
        }
        public int TicketTimeout
        {
            get { return this.m_TicketTimeout; }
        }
        public int PasswordMinimumLength
        {
            get { return this.m_PasswordMinimumLength; }
        }
        public int PasswordMaximumLength
        {
            get { return this.m_PasswordMaximumLength; }
        }
        public int PasswordLifeTime
        {
            get { return this.m_PasswordLifeTime; }
        }
        public int PasswordMaximumHistorySize
        {
            get { return this.m_PasswordMaximumHistorySize; }
        }
        public int MaximumBadLogins
        {
            get { return this.m_MaximumBadLogins; }
        }
        public int MaximumRepeatedChars
        {
            get { return this.m_MaximumRepeatedChars; }
        }
        public bool PasswordCaseSensitive
        {
            get { return this.m_PasswordCaseSensitive; }
        }
        public bool UseLowerChar
        {
            get { return this.m_UseLowerChar; }
        }
        public bool UserUpperChar
        {
            get { return this.m_UserUpperChar; }
        }
        public bool UseNumberChar
        {
            get { return this.m_UseNumberChar; }
        }
        public bool UseSpecialChar
        {
            get { return this.m_UseSpecialChar; }
        }
        public bool AllowNameAsPassword
        {
            get { return this.m_AllowNameAsPassword; }
        }
        public bool DisablePasswordPolicy
        {
            get { return this.m_DisablePasswordPolicy; }
        }
        #endregion
    }
}
