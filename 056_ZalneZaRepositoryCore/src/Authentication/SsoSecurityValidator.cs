/*
 * Enforces SSO account and password policy. The constructors turn SSO settings into an
 * SsoSecuritySettings snapshot, and SetUserSettings can lay per-user overrides over that snapshot.
 * The Validate and Check methods read the snapshot to test an account row, a new password or the
 * password history. Each failed check records an exception in the shared SecurityExceptions list
 * before throwing, so callers can read ErrorCount or ConsolidateErrorMsg afterwards. When
 * DisablePasswordPolicy is set, every check returns without testing anything, and ValidateUser
 * leaves the remaining password lifetime in PasswordLifeTime.
 */
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using System;
using System.Collections;
using System.Linq;
using System.Text;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common;
using ZalneZa.Common.Security;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using RegexDisposable = System.Text.RegularExpressions.Regex;

namespace ZalneZa.Repository.Core.Authentication
{
    internal class SsoSecurityValidator
    {
        /// <summary>
        /// Replaced wholesale by each SetSSoSettings call and read by every check through
        /// SecuritySettings, so it must be set before any validation; both constructors do this.
        /// </summary>
        private SsoSecuritySettings _securitySettings;
        /// <summary>
        /// Separates entries in the password history string that ValidatePasswordHistory splits and
        /// builds.
        /// </summary>
        private const char PasswordHistoryEntryDelimiter = '^';
        private readonly SecurityExceptions _securityExceptions = new SecurityExceptions();
        /// <summary>
        /// Database time given to the constructor; password expiry is compared against this value,
        /// not the local clock.
        /// </summary>
        private readonly DateTime _currentSafeTime = DateTime.MinValue;

        /// <summary>
        /// Security validator construtor.
        /// </summary>
        /// <param name="ssoSetting">The singon settings.</param>
        /// <param name="currentDbTime">The current database time.</param>
        public SsoSecurityValidator(SsoSettings ssoSetting, DateTime currentDbTime)
        {
            // Placeholder remaining-lifetime value that stays in effect unless ValidateUser
            // computes the real number of days left.
            PasswordLifeTime = 99999;
            ArgumentValidator.IsNotNull("ssoSetting", ssoSetting);
            _securityExceptions.Clear();
            _currentSafeTime = currentDbTime;
            SetSSoSettings(ssoSetting);
        }
        /// <summary>
        /// Creates a new instanceof SsoSecurityValidator.
        /// </summary>
        public SsoSecurityValidator(Hashtable ssoSetting, DateTime currentDbTime)
        {
            PasswordLifeTime = 99999;
            ArgumentValidator.IsNotNull("ssoSetting", ssoSetting);
            _securityExceptions.Clear();
            // Stored before the settings are applied and never changed afterwards.
            _currentSafeTime = currentDbTime;
            SetSSoSettings(ssoSetting);
        }
        /// <summary>
        /// Gets the current database time.
        /// </summary>
        public DateTime CurrentSafeTime
        {
            get
            {
                return _currentSafeTime;
            }
        }
        /// <summary>
        /// Gets the security settings.
        /// </summary>
        public SsoSecuritySettings SecuritySettings
        {
            get
            {
                return _securitySettings;
            }
        }
        /// <summary>
        /// Gets the security exceptions.
        /// </summary>
        public SecurityExceptions SecurityExceptions
        {
            get { return _securityExceptions; }
        }
        /// <summary>
        /// Gets the error count.
        /// </summary>
        public int ErrorCount
        {
            get
            {
                return _securityExceptions.Count;
            }
        }
        /// <summary>
        /// Gets the password life time.
        /// </summary>
        public int PasswordLifeTime { get; private set; }
        /// <summary>
        /// Sets the user settings.
        /// </summary>
        /// <param name="security">The security configuration information.</param>
        public void SetUserSettings(string security)
        {
            // Null or empty input leaves the current settings untouched; otherwise the serialized
            // text is parsed and applied as per-user overrides.
            if (!string.IsNullOrEmpty(security))
            {
                var userSettings = UserSecuritySettings.Deserialize(security);
                SetUserSettings(userSettings);
            }
        }
        /// <summary>
        /// Sets the user settings.
        /// </summary>
        /// <param name="security">The security configuration information.</param>
        public void SetUserSettings(UserSecuritySettings security)
        {
            if (security != null)
            {
                // Seeded from the current snapshot so any value the user settings leave null keeps
                // its present value. The keys must match those SetSSoSettings(SsoSettings) writes,
                // because SsoSecuritySettings reads them by name.
                Hashtable ssoSetting = new Hashtable();
                ssoSetting.Add("ID", _securitySettings.Id);
                ssoSetting.Add("Name", _securitySettings.Name);
                ssoSetting.Add("Description", _securitySettings.Description);
                ssoSetting.Add("SSOGuid", _securitySettings.SsoId);
                ssoSetting.Add("TicketTimeout", _securitySettings.TicketTimeout);
                ssoSetting.Add("PasswordMinimumLength", _securitySettings.PasswordMinimumLength);
                ssoSetting.Add("PasswordMaximumLength", _securitySettings.PasswordMaximumLength);
                ssoSetting.Add
                    ("PasswordMaximumHistorySize", _securitySettings.PasswordMaximumHistorySize);
                ssoSetting.Add("PasswordLifeTime", _securitySettings.PasswordLifeTime);
                ssoSetting.Add(
                    "PasswordCaseSensitive", _securitySettings.PasswordCaseSensitive);
                ssoSetting.Add
                    ("MaximumRepeatedChars", _securitySettings.MaximumRepeatedChars);
                ssoSetting.Add("MaximumBadLogins", _securitySettings.MaximumBadLogins);
                ssoSetting.Add("UseLowerChar", _securitySettings.UseLowerChar);
                ssoSetting.Add("UserUpperChar", _securitySettings.UserUpperChar);
                ssoSetting.Add("UseNumberChar", _securitySettings.UseNumberChar);
                ssoSetting.Add("UseSpecialChar", _securitySettings.UseSpecialChar);
                ssoSetting.Add("AllowNameAsPassword", _securitySettings.AllowNameAsPassword);
                // DisablePasswordPolicy has no per-user override below, so it always carries over
                // from the current snapshot.
                ssoSetting.Add("DisablePasswordPolicy", _securitySettings.DisablePasswordPolicy);

                // Each non-null override replaces the seeded value; e.g. a MinimumPasswordLength
                // of 8 over a shared minimum of 6 makes ValidatePassword require 8 characters.
                if (security.MinimumPasswordLength.HasValue)
                {
                    ssoSetting["PasswordMinimumLength"] = security.MinimumPasswordLength.Value;
                }

                if (security.MaximumPasswordLength != null)
                {
                    ssoSetting["PasswordMaximumLength"] = security.MaximumPasswordLength.Value;
                }

                if (security.MaximumPasswordHistorySize != null)
                {
                    ssoSetting["PasswordMaximumHistorySize"] = security.MaximumPasswordHistorySize.Value;
                }

                if (security.MaximumPasswordLifeTime != null)
                {
                    ssoSetting["PasswordLifeTime"] = security.MaximumPasswordLifeTime.Value;
                }

                if (security.UseCaseSensitivePassword != null)
                {
                    ssoSetting["PasswordCaseSensitive"] = security.UseCaseSensitivePassword.Value;
                }

                if (security.MaximumNumberOfRepeatedCharacters != null)
                {
                    ssoSetting["MaximumRepeatedChars"] =
                        security.MaximumNumberOfRepeatedCharacters.Value;
                }

                if (security.MaximumBadLoginAttemps != null)
                {
                    ssoSetting["MaximumBadLogins"] =
                        security.MaximumBadLoginAttemps.Value;
                }

                if (security.RequestLowerCharInPassword != null)
                {
                    ssoSetting["UseLowerChar"] = security.RequestLowerCharInPassword.Value;
                }

                if (security.RequestUpperCharInPassword != null)
                {
                    ssoSetting["UserUpperChar"] = security.RequestUpperCharInPassword.Value;
                }

                if (security.RequestNumberInPassword != null)
                {
                    ssoSetting["UseNumberChar"] = security.RequestNumberInPassword.Value;
                }

                if (security.RequestSpecialCharInPassword != null)
                {
                    ssoSetting["UseSpecialChar"] = security.RequestSpecialCharInPassword.Value;
                }

                if (security.AllowNameAsPassword != null)
                {
                    ssoSetting["AllowNameAsPassword"] = security.AllowNameAsPassword.Value;
                }

                // Replaces the snapshot, so repeated calls stack, each starting from the result of
                // the previous one.
                SetSSoSettings(ssoSetting);
            }
        }

        private void SetSSoSettings(SsoSettings ssoSetting)
        {
            ArgumentValidator.IsNotNull("ssoSetting", ssoSetting);

            // Copies the typed settings into the same keyed table the Hashtable constructor
            // accepts, so both constructors end in the same SsoSecuritySettings construction.
            Hashtable setting = new Hashtable();
            setting.Add("ID", ssoSetting.Id);
            setting.Add("Name", ssoSetting.Name);
            setting.Add("Description", ssoSetting.Description);
            setting.Add("SSOGuid", ssoSetting.SsoId);
            setting.Add("TicketTimeout", ssoSetting.TicketTimeout);
            setting.Add("PasswordMinimumLength", ssoSetting.PasswordMinimumLength);
            setting.Add("PasswordMaximumLength", ssoSetting.PasswordMaximumLength);
            setting.Add
                ("PasswordMaximumHistorySize", ssoSetting.PasswordMaximumHistorySize);
            setting.Add("PasswordLifeTime", ssoSetting.PasswordLifeTime);
            setting.Add("PasswordCaseSensitive", ssoSetting.PasswordCaseSensitive);
            setting.Add("MaximumRepeatedChars", ssoSetting.MaximumRepeatedCharacters);
            setting.Add("MaximumBadLogins", ssoSetting.MaximumBadLogins);
            setting.Add("UseLowerChar", ssoSetting.UseLowerChar);
            setting.Add("UserUpperChar", ssoSetting.UserUpperCharacter);
            setting.Add("UseNumberChar", ssoSetting.UseNumberCharacter);
            setting.Add("UseSpecialChar", ssoSetting.UseSpecialCharacter);
            setting.Add("AllowNameAsPassword", ssoSetting.AllowNameAsPassword);
            setting.Add("DisablePasswordPolicy", ssoSetting.DisablePasswordPolicy);
            SetSSoSettings(setting);
        }
        private void SetSSoSettings(Hashtable ssoSetting)
        {
            _securitySettings = new SsoSecuritySettings(ssoSetting);
        }
        /// <summary>
        /// Determins if is password case sensative.
        /// </summary>
        /// <param name="password">The user password.</param>
        /// <returns>true if is password is case sensitive,otherwise false.</returns>
        public bool IsStoredPasswordCaseSensitive(string password)
        {
            // A null password throws here before the suffix test.
            ArgumentValidator.IsNotNull("password", password);

            // Only the fixed suffix marker decides the result; the rest of the value is not
            // examined.
            bool result = password.EndsWith("?pW:DwC?");

            return result;
        }
        /// <summary>
        /// Add a security exception to the security exceptions colletcion.
        /// </summary>
        /// <exception cref="ArgumentNullException">If argument exception is null.</exception>
        public void AddSecurityException(Repository.Common.Exceptions.AuthenticationException exception)
        {
            ArgumentValidator.IsNotNull("exception", exception);
            // Null is rejected before adding, so this method never puts a null entry in the list.
            _securityExceptions.Add(exception);
        }
        /// <summary>
        /// Creates a string of all error messages.
        /// </summary>
        /// <returns>Returns the string consolidated from all error messages.</returns>
        public string ConsolidateErrorMsg()
        {
            // Every message, including the last, is followed by a newline; an empty list yields an
            // empty string.
            StringBuilder sb = new StringBuilder();
            foreach (Exception ex in _securityExceptions)
            {
                sb.Append(ex.Message + "\n");
            }

            return sb.ToString();
        }
        /// <summary>
        /// Checks the account status.
        /// </summary>
        /// <param name="table">The user settings.</param>
        /// <exception cref="AccountDisabledException">If account is disabled</exception>
        /// <exception cref="BadLoginCountException">If bad login count is greater than the maximun allowed.</exception>
        public void CheckAccountStatus(ArrayList table)
        {
            //we don't use the password policies in limited modes,
            //so we cannot track user lockouts.
            //keep this code so we can optionally turn back on
            //if we want to lock users when they are soon to be disabled
            if (SecuritySettings.DisablePasswordPolicy)
                return;
            
            // The row is indexed by SsoManualUser property positions, so table must be a full user
            // record in that layout.
            if (DataConversion.ToBoolean(table[ObjectDescriptors.SsoManualUser.Properties.AccountDisabled.Index]))
            {
                // The recorded exception and the thrown one are separate instances of the same
                // type.
                AddSecurityException(new AccountDisabledException(GetType()));
                throw new AccountDisabledException(GetType());
            }

            // A limit of 0 turns the lockout test off; otherwise the count must exceed the limit,
            // e.g. with a limit of 3 a count of 3 passes and 4 throws.
            if (SecuritySettings.MaximumBadLogins > 0
                && Convert.ToInt32(table[ObjectDescriptors.SsoManualUser.Properties.BadLoginCount.Index]) >
                    SecuritySettings.MaximumBadLogins)
            {
                AddSecurityException(new BadLoginCountException(GetType()));
                throw new BadLoginCountException(GetType());
            }

        }
        /// <summary>
        /// Validates a user against sso's user settings.
        /// </summary>
        /// <param name="table">The user settings.</param>
        /// <exception cref="AccountDisabledException">If account is disabled</exception>
        /// <exception cref="BadLoginCountException">If bad login count is greater than the maximun allowed.</exception>
        /// <exception cref="PasswordExpiredException">If password expired.</exception>
        /// <exception cref="ForceNewPasswordException">
        /// If a new password is required for the user.
        /// </exception>
        public void ValidateUser(ArrayList table)
        {
            //we don't use the password policies in limited modes,
            //so we cannot track user lockouts.
            //keep this code so we can optionally turn back on
            //if we want to lock users when they are soon to be disabled
            if (SecuritySettings.DisablePasswordPolicy)
                return;

            // Checks run in a fixed order (disabled, bad logins, expiry, forced change), so only
            // the first failing condition is thrown.
            if (DataConversion.ToBoolean(table[ObjectDescriptors.SsoManualUser.Properties.AccountDisabled.Index]))
            {
                AddSecurityException(new AccountDisabledException(GetType()));
                throw new AccountDisabledException(GetType());
            }

            if (SecuritySettings.MaximumBadLogins > 0
                && Convert.ToInt32(table[ObjectDescriptors.SsoManualUser.Properties.BadLoginCount.Index]) >
                    SecuritySettings.MaximumBadLogins)
            {
                AddSecurityException(new BadLoginCountException(GetType()));
                throw new BadLoginCountException(GetType());
            }

            // Expiry is skipped when the shared lifetime is 0 or the user row disables the
            // lifetime check, and PasswordLifeTime then keeps its previous value.
            if (SecuritySettings.PasswordLifeTime > 0
                && !DataConversion.ToBoolean(table[ObjectDescriptors.SsoManualUser.Properties.PasswordLifetimeCheckDisabled.Index]))
            {

                DateTime passwordDate = Convert.ToDateTime(table[ObjectDescriptors.SsoManualUser.Properties.PasswordDate.Index]);
                // E.g. a password set 80 days before CurrentSafeTime, with a lifetime of 90,
                // expires 10 days after it.
                DateTime expirationDate = passwordDate.AddDays(Convert.ToDouble(SecuritySettings.PasswordLifeTime));
                DateTime currentTime = CurrentSafeTime;
                // Strict comparison: a password expiring exactly at the current database time is
                // still accepted.
                if (expirationDate < currentTime)
                {
                    // Unlike the account checks, the same instance is both recorded and thrown,
                    // and it carries the effective user settings for the caller.
                    var exception = new PasswordExpiredException(GetType(), SecuritySettings.ToUserSecuritySettings());
                    _securityExceptions.Add(exception);
                    throw exception;
                }

                // TimeSpan.Days truncates to whole days: the example above stores 10, and 9.5 days
                // left would store 9.
                PasswordLifeTime = (expirationDate - currentTime).Days;
            }

            // Runs only after the expiry test passes, so an expired password is reported as
            // expired rather than as needing a forced change.
            if (DataConversion.ToBoolean(table[ObjectDescriptors.SsoManualUser.Properties.ForcePasswordChange.Index]))
            {
                var exception = new ForceNewPasswordException(GetType(), SecuritySettings.ToUserSecuritySettings());
                _securityExceptions.Add(exception);
                throw exception;
            }
        }
        /// <summary>
        /// Validates a password.
        /// </summary>
        public void ValidatePassword(string password, string userName)
        {
            //we might not have sensitive password settings, but are
            //resetting our password in ldap, so we need to let this through
            //to avoid the need for a separate method
            if (SecuritySettings.DisablePasswordPolicy)
                return;

            // This comparison always ignores case, regardless of PasswordCaseSensitive, so 'Admin'
            // is rejected for user 'admin'.
            if (!SecuritySettings.AllowNameAsPassword && string.Compare(userName, password, true) == 0)
            {
                throw CreatePasswordException(PasswordFormatErrorType.NameAsPassword, true);
            }

            // Length limits of 0 mean no limit; the limit is passed to the exception as an
            // argument for its message.
            int minLength = SecuritySettings.PasswordMinimumLength;
            if (minLength > 0 && password.Length < minLength)
            {
                throw CreatePasswordException(PasswordFormatErrorType.PasswordTooShort, true, minLength);
            }

            int maxLength = SecuritySettings.PasswordMaximumLength;
            if (maxLength > 0 && password.Length > maxLength)
            {
                throw CreatePasswordException(PasswordFormatErrorType.PasswordTooLarge, true, maxLength);
            }

            int maxRepeatedChars = SecuritySettings.MaximumRepeatedChars;
            if (maxRepeatedChars > 0)
            {
                // prevCharCheck starts empty, so the first character never counts as a repeat and
                // the run count starts at 1.
                string currentCharCheck = string.Empty;
                string prevCharCheck = string.Empty;
                int currentRepeatedCount = 1;
                for (int i = 0; i < password.Length; i++)
                {
                    currentCharCheck = password.Substring(i, 1);
                    // Case is ignored when the policy is not case sensitive, so 'aA' then counts
                    // as a run of two. With a limit of 2, 'aab' passes and 'aaab' throws at the
                    // third 'a' (count 3 > 2).
                    if (string.Compare(currentCharCheck, prevCharCheck, !SecuritySettings.PasswordCaseSensitive) == 0)
                    {
                        currentRepeatedCount++;
                        if (currentRepeatedCount > maxRepeatedChars)
                        {
                            throw CreatePasswordException(PasswordFormatErrorType.RepeatedChars, true);
                        }
                    }
                    else
                    {
                        // Any different character resets the run, so only consecutive repeats are
                        // limited; 'abab' never triggers this.
                        currentRepeatedCount = 1;
                    }

                    prevCharCheck = currentCharCheck;
                }
            }

            // These ranges cover ASCII only, so accented letters and non-ASCII digits do not meet
            // the lower, upper or number requirements.
            if (SecuritySettings.UseLowerChar && !RegexDisposable.IsMatch(password, "[a-z]"))
            {
                throw CreatePasswordException(PasswordFormatErrorType.MissingLowerChar, true);
            }

            if (SecuritySettings.UserUpperChar && !RegexDisposable.IsMatch(password, "[A-Z]"))
            {
                throw CreatePasswordException(PasswordFormatErrorType.MissingUpperChar, true);
            }

            if (SecuritySettings.UseNumberChar && !RegexDisposable.IsMatch(password, "[0-9]"))
            {
                throw CreatePasswordException(PasswordFormatErrorType.MissingNumber, true);
            }

            // Requires at least one character from the listed punctuation set, which also includes
            // the space character.
            if (SecuritySettings.UseSpecialChar
                && !RegexDisposable.IsMatch(password, "[ !“#$%&‘()*+,-./:;<=>?@[\\]^_`{|}~]"))
            {
                throw CreatePasswordException(PasswordFormatErrorType.MissingSpecialChar, true);
            }
        }
        /// <summary>
        /// Validates a password against the stored password.
        /// Since these are all password algorithmic useages, they will
        /// not use the policy settings.
        /// </summary>
        /// <param name="password">The user password.</param>
        /// <param name="storedPassword">The stored user password.</param>
        public void ValidatePasswordCaseSensitive(string password, string storedPassword, bool caseSensitive)
        {
            //we might not have sensitive password settings, but are
            //resetting our password in ldap, so we need to let this through
            if (SecuritySettings.DisablePasswordPolicy)
                return;

            // The caller chooses case handling; the policy's own PasswordCaseSensitive setting is
            // not consulted here.
            if (string.Compare(password, storedPassword, !caseSensitive) != 0)
            {
                throw CreatePasswordException(PasswordFormatErrorType.NoMatch, true);
            }
        }

        /// <summary>
        /// Validates the password history.
        /// </summary>
        /// <param name="passwordHistoryEntries">The password history entries. ^ is the delimiter.</param>
        /// <param name="newPassword">The new password.</param>
        public string ValidatePasswordHistory(string passwordHistoryEntries, string newPassword)
        {
            //we might not have sensitive password settings, but are
            //resetting our password in ldap, so we need to let this through
            if (SecuritySettings.DisablePasswordPolicy)
                return passwordHistoryEntries;

            // The new password always comes first in the returned history, ahead of the older
            // entries.
            StringBuilder entryHistory = new StringBuilder(newPassword);

            // A null or empty history skips the duplicate test, and only the new password is
            // returned.
            if (!string.IsNullOrEmpty(passwordHistoryEntries))
            {
                string[] pwdhisistoryentries = passwordHistoryEntries.Split(PasswordHistoryEntryDelimiter);
                
                // Matching is ordinal and case sensitive, and it covers every stored entry, even
                // those beyond the history size that are dropped below.
                if (pwdhisistoryentries.Any(pwd => string.Equals(pwd, newPassword, StringComparison.Ordinal)))
                                throw CreatePasswordException(PasswordFormatErrorType.InHistory, true);
                
                // Keeps at most PasswordMaximumHistorySize older entries; e.g. history 'a^b^c'
                // with size 2 and new password 'd' returns 'd^a^b', and size 0 returns only 'd'.
                for (int i = 0; i < SecuritySettings.PasswordMaximumHistorySize && i < pwdhisistoryentries.Length; i++)
                {
                    entryHistory.AppendFormat("{0}{1}", 
                        PasswordHistoryEntryDelimiter, 
                        pwdhisistoryentries[i]);
                }
            }

            return entryHistory.ToString();
        }
        private PasswordFormatException CreatePasswordException(
            PasswordFormatErrorType formatErrorType, bool addToList, params object[] args)
        {
            // The exception carries the effective user settings and any args, such as a length
            // limit, for its message; the caller throws the returned value.
            PasswordFormatException passwordException =
                PasswordFormatException.Create(GetType(), SecuritySettings.ToUserSecuritySettings(),
                    formatErrorType, args);
            // Every call in this class passes true, so each password failure is also recorded in
            // SecurityExceptions.
            if (addToList)
            {
                _securityExceptions.Add(passwordException);
            }

            return passwordException;
        }
    }
}
