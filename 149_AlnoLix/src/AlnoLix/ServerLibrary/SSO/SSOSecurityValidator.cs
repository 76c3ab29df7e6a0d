/*
 * Enforces a single sign-on password policy. SSOSecuritySettings turns a hashtable of named values
 * into read-only properties. SSOSecurityValidator builds these settings from an SsoSetting or a
 * hashtable and can overlay per-user overrides on them. It then checks an account row (disabled
 * flag, bad-login count, password age, forced change), a candidate password (name, length,
 * repeats, character classes) and the password history. Each failed check appends an exception to
 * the shared SecurityExceptions list and throws a fresh instance, so ErrorCount and
 * ConsolidateErrorMsg reflect every failure recorded on this instance. DisablePasswordPolicy turns
 * every check into a no-op.
 */
namespace AlnoLix.ServerLibrary.SSO
{
	public class SSOSecurityValidator
	{
		#region CONSTANTS
		/// <summary>
		/// Column names looked up in the user's DataTable row; the first three also serve as
		/// hashtable keys when the settings are rebuilt.
		/// </summary>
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
		#endregion

		#region MEMBERS
		private SSOSecuritySettings m_SecuritySettings;
		SSOSecurityValidatorExceptions m_SecurityExceptions = new SSOSecurityValidatorExceptions();
		/// <summary>
		/// Characters accepted as special. The string is placed verbatim between brackets as a
		/// regex character class in ValidatePassword, so any edit must stay meaningful inside a
		/// bracket expression.
		/// </summary>
		private string m_ValidSpecialCharacters = " !“#$%&‘()*+,-./:;<=>?@[\\]^_`{|}~";
		/// <summary>
		/// Reference time supplied by the caller as the database time; password age is measured
		/// against it rather than the local clock.
		/// </summary>
		System.DateTime m_CurrentSafeTime = System.DateTime.MinValue;
		private string m_Culture = string.Empty;
		/// <summary>
		/// Whole days left before the password expires; holds 99999 until ValidateUser runs the
		/// lifetime check.
		/// </summary>
		private int m_PasswordLifeTime = 99999;
		#endregion

		#region CONSTRUCTOR
		/// <summary>
		/// Both constructors record the culture and reference time, then build the policy; they
		/// differ only in the source of the settings.
		/// </summary>
		public SSOSecurityValidator(SsoSetting oSetting, System.DateTime oCurrentDBTime, string sCulture)
		{
			Culture = sCulture;
			m_SecurityExceptions.Clear();
			m_CurrentSafeTime = oCurrentDBTime;
			SetSSoSettings(oSetting);
		}
		public SSOSecurityValidator(System.Collections.Hashtable oSetting, System.DateTime oCurrentDBTime, string sCulture)
		{
			Culture = sCulture;
			m_SecurityExceptions.Clear();
			m_CurrentSafeTime = oCurrentDBTime;
			SetSSoSettings(oSetting);
		}
		#endregion

		#region PROPERTIES
		public System.DateTime CurrentSafeTime { get { return m_CurrentSafeTime; } }
		public string Culture
		{
			get
			{
				return m_Culture;
			}
			set
			{
				// Null or empty values are ignored, so the culture keeps its previous value,
				// initially an empty string.
				if ((value != null) && (value != string.Empty))
					m_Culture = value;
			}
		}
		public SSOSecuritySettings SecuritySettings { get { return m_SecuritySettings; } }
		public SSOSecurityValidatorExceptions SecurityExceptions { get { return m_SecurityExceptions; } }
		public int ErrorCount { get { return m_SecurityExceptions.Count; } }
		public int PasswordLifeTime { get { return m_PasswordLifeTime; } }
	#endregion

	#region METHODS
		/// <summary>
		/// A null or empty string leaves the current policy unchanged; otherwise it is deserialized
		/// and passed to the object overload.
		/// </summary>
		public void SetUserSettings(string uSecurity)
		{
			if ((null != uSecurity) && (uSecurity.Length > 0))
			{
				AlnoLix.Tools.SSO.UserSecurity u = new AlnoLix.Tools.SSO.UserSecurity();
				u.Deserialize(uSecurity);
				SetUserSettings(u);
			}
		}
		/// <summary>
		/// Rebuilds the policy as the current values overlaid with every non-null per-user
		/// override. ID, name, description, SSO GUID, ticket timeout and DisablePasswordPolicy
		/// cannot be overridden. Because the base is the current policy, a second call layers over
		/// the first rather than over the original settings.
		/// </summary>
		public void SetUserSettings(AlnoLix.Tools.SSO.UserSecurity uSecurity)
		{
			if (null != uSecurity)
			{
				System.Collections.Hashtable oSettings = new System.Collections.Hashtable();
				oSettings.Add(MEMBER_ID, m_SecuritySettings.ID);
				oSettings.Add(MEMBER_NAME, m_SecuritySettings.Name);
				oSettings.Add(MEMBER_DESCRIPTION, m_SecuritySettings.Description);
				oSettings.Add("SSOGuid", m_SecuritySettings.SSOGuid);
				oSettings.Add("TicketTimeout", m_SecuritySettings.TicketTimeout);
				oSettings.Add("PasswordMinimumLength", m_SecuritySettings.PasswordMinimumLength);
				oSettings.Add("PasswordMaximumLength", m_SecuritySettings.PasswordMaximumLength);
				oSettings.Add("PasswordMaximumHistorySize", m_SecuritySettings.PasswordMaximumHistorySize);
				oSettings.Add("PasswordLifeTime", m_SecuritySettings.PasswordLifeTime);
				oSettings.Add("PasswordCaseSensitive", m_SecuritySettings.PasswordCaseSensitive);
				oSettings.Add("MaximumRepeatedChars", m_SecuritySettings.MaximumRepeatedChars);
				oSettings.Add("MaximumBadLogins", m_SecuritySettings.MaximumBadLogins);
				oSettings.Add("UseLowerChar", m_SecuritySettings.UseLowerChar);
				oSettings.Add("UserUpperChar", m_SecuritySettings.UserUpperChar);
				oSettings.Add("UseNumberChar", m_SecuritySettings.UseNumberChar);
				oSettings.Add("UseSpecialChar", m_SecuritySettings.UseSpecialChar);
				oSettings.Add("AllowNameAsPassword", m_SecuritySettings.AllowNameAsPassword);
				oSettings.Add("DisablePasswordPolicy", m_SecuritySettings.DisablePasswordPolicy);

				// Only values that are set replace the copied ones; a null field keeps the current
				// setting.
				if (uSecurity.MinimumPasswordLength != null)
					oSettings["PasswordMinimumLength"] = uSecurity.MinimumPasswordLength.Value;
				if (uSecurity.MaximumPasswordLength != null)
					oSettings["PasswordMaximumLength"] = uSecurity.MaximumPasswordLength.Value;
				if (uSecurity.MaximumPasswordHistorySize != null)
					oSettings["PasswordMaximumHistorySize"] = uSecurity.MaximumPasswordHistorySize.Value;
				if (uSecurity.MaximumPasswordLifeTime != null)
					oSettings["PasswordLifeTime"] = uSecurity.MaximumPasswordLifeTime.Value;
				if (uSecurity.UseCaseSensitivePassword != null)
					oSettings["PasswordCaseSensitive"] = uSecurity.UseCaseSensitivePassword.Value;
				if (uSecurity.MaximumNumberOfRepeatedCharacters != null)
					oSettings["MaximumRepeatedChars"] = uSecurity.MaximumNumberOfRepeatedCharacters.Value;
				if (uSecurity.MaximumBadLoginAttemps != null)
					oSettings["MaximumBadLogins"] = uSecurity.MaximumBadLoginAttemps.Value;
				if (uSecurity.RequestLowerCharInPassword != null)
					oSettings["UseLowerChar"] = uSecurity.RequestLowerCharInPassword.Value;
				if (uSecurity.RequestUpperCharInPassword != null)
					oSettings["UserUpperChar"] = uSecurity.RequestUpperCharInPassword.Value;
				if (uSecurity.RequestNumberInPassword != null)
					oSettings["UseNumberChar"] = uSecurity.RequestNumberInPassword.Value;
				if (uSecurity.RequestSpecialCharInPassword != null)
					oSettings["UseSpecialChar"] = uSecurity.RequestSpecialCharInPassword.Value;
				if (uSecurity.AllowNameAsPassword != null)
					oSettings["AllowNameAsPassword"] = uSecurity.AllowNameAsPassword.Value;

				SetSSoSettings(oSettings);
			}
		}
		/// <summary>
		/// Flattens the typed settings into the hashtable layout that SSOSecuritySettings reads, so
		/// both constructors share one build path.
		/// </summary>
		private void SetSSoSettings(SsoSetting oSetting)
		{
			System.Collections.Hashtable oSettings = new System.Collections.Hashtable();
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
			SetSSoSettings(oSettings);
		}
		private void SetSSoSettings(System.Collections.Hashtable oSetting)
		{
			m_SecuritySettings = new SSOSecuritySettings(oSetting);
		}
		/// <summary>
		/// method for checking if the incoming password stored in the authentication table is case sensitive based on the postfix of the password
		/// </summary>
		/// <param name="sPW">password string from the sso datatable</param>
		public bool IsStoredPasswordCaseSensitive(string sPW)
		{
			bool bRet = false;
			// A stored value counts as case-sensitive only when it ends with this exact marker
			// suffix.
			if (sPW.EndsWith("?pW:DwC?"))
				bRet = true;
			return bRet;
		}
		/// <summary>
		/// Only records the exception; throwing is left to the caller.
		/// </summary>
		public void AddSecurityException(SSOSecurityValidatorException oException)
		{
			m_SecurityExceptions.Add(oException);
		}
		/// <summary>
		/// Ends every recorded message with a newline; returns an empty string when nothing has
		/// been recorded.
		/// </summary>
		public string ConsolidateErrorMsg() {
			System.Text.StringBuilder sbRet = new System.Text.StringBuilder();
			foreach (SSOSecurityValidatorException oException in m_SecurityExceptions) {
				sbRet.Append(oException.Message + "\n");
			}
			return sbRet.ToString();
		}
		/// <summary>
		/// Performs a security check from the SSO table because no user has been supplied. The check only takes the 
		/// AccountDisabled and BadLoginCount into consideration.
		/// </summary>
		public void CheckAccountStatus(System.Data.DataTable oTable)
		{
			// Only the first row is read, so the table must hold at least one row. A missing
			// column skips its check instead of failing.
			if (SecuritySettings.DisablePasswordPolicy == true)
				return;
			// check login account count
			if ((oTable.Rows[0].Table.Columns.Contains(MEMBER_ACCOUNTDISABLED)) && AlnoLix.Tools.DWConvertion.ToBoolean(oTable.Rows[0][MEMBER_ACCOUNTDISABLED])) {
				AddSecurityException(new AccountDisabledException());
				throw new AccountDisabledException();
			}
			// The count must exceed the limit: with MaximumBadLogins 3, a count of 3 passes and 4
			// throws. A limit of 0 or less disables the check.
			if ((SecuritySettings.MaximumBadLogins > 0) && (oTable.Rows[0].Table.Columns.Contains(MEMBER_BADLOGINCOUNT)) && (System.Convert.ToInt32(oTable.Rows[0][MEMBER_BADLOGINCOUNT]) > SecuritySettings.MaximumBadLogins)) {
				AddSecurityException(new BadLoginCountException());
				throw new BadLoginCountException();
			}
		}
		/// <summary>
		/// Runs the account checks in a fixed order: disabled, bad logins, expiry, forced change.
		/// It stops at the first failure, so each call records at most one exception.
		/// </summary>
		public void ValidateUser(System.Data.DataTable oTable)
		{
			if (SecuritySettings.DisablePasswordPolicy == true)
				return;
			// new login restrcitions
			if ((oTable.Rows[0].Table.Columns.Contains(MEMBER_ACCOUNTDISABLED)) && AlnoLix.Tools.DWConvertion.ToBoolean(oTable.Rows[0][MEMBER_ACCOUNTDISABLED])) {
				AddSecurityException(new AccountDisabledException());
				throw new AccountDisabledException();
			}
			if ((SecuritySettings.MaximumBadLogins > 0) && (oTable.Rows[0].Table.Columns.Contains(MEMBER_BADLOGINCOUNT)) && (System.Convert.ToInt32(oTable.Rows[0][MEMBER_BADLOGINCOUNT]) > SecuritySettings.MaximumBadLogins)) {
				AddSecurityException(new BadLoginCountException());
				throw new BadLoginCountException();
			}
			// The expiry check needs a positive lifetime, both the lifetime-disable and
			// password-date columns, and the disable flag set to false.
			if (SecuritySettings.PasswordLifeTime > 0 && 
				oTable.Rows[0].Table.Columns.Contains(MEMBER_PASSWORDLIFETIMECHECKDISABLED) && 
				!AlnoLix.Tools.DWConvertion.ToBoolean(oTable.Rows[0][MEMBER_PASSWORDLIFETIMECHECKDISABLED]) &&
				oTable.Rows[0].Table.Columns.Contains(MEMBER_PASSWORDDATE)) {
				// Expiry is the password date plus the lifetime in days, and the span to
				// CurrentSafeTime is kept in whole days. Example: a password dated 100 days before
				// CurrentSafeTime with a 90-day lifetime gives a span of -10 days.
				// PasswordLifeTime then becomes -10 and the check throws.
				System.DateTime dtTemp = System.Convert.ToDateTime(oTable.Rows[0][MEMBER_PASSWORDDATE]).AddDays(System.Convert.ToDouble(SecuritySettings.PasswordLifeTime));
				System.DateTime dtTemp2 = CurrentSafeTime; //safe db datetime
				System.TimeSpan tsDifference = dtTemp - dtTemp2;//calculate difference between current date and line restricition
				m_PasswordLifeTime = tsDifference.Days;
				// Throws only when the whole-day count is zero or less and the span's minutes
				// component is not positive. The day count is stored before the throw, so
				// PasswordLifeTime stays readable afterwards.
				if (m_PasswordLifeTime <= 5 &&
                    m_PasswordLifeTime <= 0 && tsDifference.Minutes <= 0) {
					AddSecurityException(new PasswordExpiredException());
					throw new PasswordExpiredException();
				}
			}
			//if ForcePasswordChange is set then we need to force the change on the next login
			if (oTable.Rows[0].Table.Columns.Contains(MEMBER_FORCEPASSWORDCHANGE) && AlnoLix.Tools.DWConvertion.ToBoolean(oTable.Rows[0][MEMBER_FORCEPASSWORDCHANGE])) {
				AddSecurityException(new ForceNewPasswordException());
				throw new ForceNewPasswordException();
			}
		}
		/// <summary>
		/// validates the different parts of the password if they meet the criteria of the security settings
		/// e.g. min/max length, repeated characters count, lower/upper/special/number char, not same as user, ...
		/// </summary>
		/// <exception cref="PasswordSameAsUserNameException"></exception>
		/// <exception cref="PasswordMinimumLenghtException"></exception>
		/// <exception cref="PasswordMaximumLenghtException"></exception>
		/// <exception cref="TooManyRepeatedCharactersException"></exception>
		/// <exception cref="StrongPasswordLowercaseException"></exception>
		/// <exception cref="StrongPasswordUppercaseException"></exception>
		/// <exception cref="StrongPasswordNumericCharacterException"></exception>
		/// <exception cref="StrongPasswordSpecialCharacterException"></exception>
		public void ValidatePassword(string sPassword, string sUserName) {
			// Checks run in order and stop at the first failure; each is skipped when its limit is
			// 0 or its flag is false.
			if (SecuritySettings.DisablePasswordPolicy == true)
				return;
			//check the same pw as user name
			if (!SecuritySettings.AllowNameAsPassword && string.Compare(sUserName, sPassword, true) == 0) {
				AddSecurityException(new PasswordSameAsUserNameException());
				throw new PasswordSameAsUserNameException();
			}
			// check the min password length if any
			int iMinimumLength = SecuritySettings.PasswordMinimumLength;
			if (iMinimumLength > 0 && sPassword.Length < iMinimumLength) {
				AddSecurityException(new PasswordMinimumLenghtException(iMinimumLength));
				throw new PasswordMinimumLenghtException(iMinimumLength);
			}
			// check the max password length if any
			int iMaximumLength = SecuritySettings.PasswordMaximumLength;
			if (iMaximumLength > 0 && sPassword.Length > iMaximumLength) {
				AddSecurityException(new PasswordMaximumLenghtException(iMaximumLength));
				throw new PasswordMaximumLenghtException(iMaximumLength);
			}
			// max repeated characters
			int iMaxRepeatedChars = SecuritySettings.MaximumRepeatedChars;
			// Counts runs of identical consecutive characters, ignoring case when
			// PasswordCaseSensitive is false. Example with a limit of 2: aab passes, and aaab
			// throws on the third a. Without case sensitivity, aAa also throws.
			if (iMaxRepeatedChars > 0) {
				string sOldPart = string.Empty;
				// Starts empty so the first character never matches and its run begins at 1.
				string sNewPart = string.Empty;
				int iCount = 1;
				for (int i = 0; i < sPassword.Length; i++) {
					sOldPart = sPassword.Substring(i, 1);
					if (string.Compare(sOldPart, sNewPart, !SecuritySettings.PasswordCaseSensitive) == 0) {
						iCount++;
						if (iCount > iMaxRepeatedChars) {
							AddSecurityException(new TooManyRepeatedCharactersException());
							throw new TooManyRepeatedCharactersException();
						}
					}
					else {
						iCount = 1;
					}
					sNewPart = sOldPart;
				}
			}
			// this enforces a stronger password using a few simple criteria
			if (SecuritySettings.UseLowerChar && !QuateTo.Tools.RegexDisposable.IsMatch(sPassword, @"[a-z]")) {
				AddSecurityException(new StrongPasswordLowercaseException());
				throw new StrongPasswordLowercaseException();
			}
			if (SecuritySettings.UserUpperChar && !QuateTo.Tools.RegexDisposable.IsMatch(sPassword, @"[A-Z]")) {
				AddSecurityException(new StrongPasswordUppercaseException());
				throw new StrongPasswordUppercaseException();
			}
			if (SecuritySettings.UseNumberChar && !QuateTo.Tools.RegexDisposable.IsMatch(sPassword, @"[0-9]")) {
				AddSecurityException(new StrongPasswordNumericCharacterException());
				throw new StrongPasswordNumericCharacterException();
			}
			// check for special charachters
			if (SecuritySettings.UseSpecialChar && !QuateTo.Tools.RegexDisposable.IsMatch(sPassword, @"[" + m_ValidSpecialCharacters + "]")) {
				AddSecurityException(new StrongPasswordSpecialCharacterException());
				throw new StrongPasswordSpecialCharacterException();
			}
		}
		/// <summary>
		/// checks determines whether the incoming password is case sensitive or not
		/// </summary>
		/// <param name="sPassword">input password</param>
		/// <param name="sStoredPassword">password from database</param>
		/// <param name="bCaseSensitive">flag determing whether the passwords are handled as case sensitive or not</param>
		public void ValidatePasswordCaseSensitive(string sPassword, string sStoredPassword, bool bCaseSensitive) {
			if (SecuritySettings.DisablePasswordPolicy == true)
				return;
			// Unlike the other checks, a mismatch throws without adding to SecurityExceptions.
			// With bCaseSensitive false, Secret and secret compare equal.
			if (string.Compare(sPassword, sStoredPassword, !bCaseSensitive) != 0)
				throw new PasswordCaseSensitiveException();
		}
		/// <summary>
		/// Rejects a password already in the ^-separated history, then returns a new history. It
		/// starts with the password, followed by at most PasswordMaximumHistorySize - 1 older
		/// entries. Example with size 3: history a^b^c and password d give d^a^b. An empty history
		/// gives d^, and a size of 1 or less keeps no older entries.
		/// </summary>
		public string ValidatePasswordHistory(string sPasswordHistroyEntries, string sPassword) {
			// With the policy disabled, the history comes back unchanged and the new password is
			// not added.
			if (SecuritySettings.DisablePasswordPolicy == true)
				return sPasswordHistroyEntries;
			System.Text.StringBuilder sbRet = new System.Text.StringBuilder();

			string sReturn = string.Empty;
			//Add current password to password history
			if (sPasswordHistroyEntries.Length > 0) {
				string[] sTokens = sPasswordHistroyEntries.Split('^');
				foreach (string sPWTemp in sTokens) {
					// History matching is always case-sensitive, whatever the
					// PasswordCaseSensitive setting says.
					if (string.Compare(sPWTemp, sPassword, false) == 0) {
						AddSecurityException(new PasswordHistoryException());
						throw new PasswordHistoryException();
					}
				}

				// Copy the PasswordHistoryEntries (a concatenated string with individual passwords) only of the length of MaximumPasswordHistorySize
				int iCount = 1;
				foreach (string s in sTokens) {
					if (iCount > (SecuritySettings.PasswordMaximumHistorySize - 1))
						break;

					sbRet.Append(s + '^'.ToString());
					iCount++;
				}

				// Drops the separator appended after the last kept entry.
				if (sbRet.ToString().Length > 0)
					sReturn = sbRet.ToString().Substring(0, sbRet.ToString().Length - 1);
			}

			return sPassword + '^'.ToString() + sReturn;
		}
	#endregion
	}
	/// <summary>
	/// Read-only snapshot of the policy, taken from a hashtable keyed by setting name.
	/// </summary>
	public class SSOSecuritySettings
	{
		private System.Guid m_ID;
		private string m_Name = string.Empty;
		private string m_Description;
		private System.Guid m_SSOGuid;
		private int m_TicketTimeout;
		private int m_PasswordMinimumLength;
		private int m_PasswordMaximumLength;
		private int m_PasswordLifeTime;
		private int m_PasswordMaximumHistorySize;
		/// <summary>
		/// The initial true is always overwritten by the constructor.
		/// </summary>
		private bool m_PasswordCaseSensitive = true;
		private int m_MaximumBadLogins;
		private int m_MaximumRepeatedChars;
		private bool m_UseLowerChar;
		private bool m_UserUpperChar;
		private bool m_UseNumberChar;
		private bool m_UseSpecialChar;
		private bool m_AllowNameAsPassword;
		private bool m_DisablePasswordPolicy;
		/// <summary>
		/// ID and SSOGuid are unboxed directly, so those keys must hold Guid values, and Name is
		/// read with ToString, so it must be present and non-null. The Convert calls turn a missing
		/// or null entry into 0, false or an empty string. A limit of 0 disables the matching
		/// validator check.
		/// </summary>
		public SSOSecuritySettings(System.Collections.Hashtable oSettings)
		{
			m_ID = (System.Guid)oSettings["ID"];
			m_Name = oSettings["Name"].ToString();
			m_Description = System.Convert.ToString(oSettings["Description"]);
			m_SSOGuid = (System.Guid)oSettings["SSOGuid"];
			m_TicketTimeout = System.Convert.ToInt32(oSettings["TicketTimeout"]);
			m_PasswordMinimumLength = System.Convert.ToInt32(oSettings["PasswordMinimumLength"]);
			m_PasswordMaximumLength = System.Convert.ToInt32(oSettings["PasswordMaximumLength"]);
			m_PasswordLifeTime = System.Convert.ToInt32(oSettings["PasswordLifeTime"]);
			m_PasswordMaximumHistorySize = System.Convert.ToInt32(oSettings["PasswordMaximumHistorySize"]);
			m_MaximumBadLogins = System.Convert.ToInt32(oSettings["MaximumBadLogins"]);
			m_MaximumRepeatedChars = System.Convert.ToInt32(oSettings["MaximumRepeatedChars"]);
			m_PasswordCaseSensitive = System.Convert.ToBoolean(oSettings["PasswordCaseSensitive"]);
			m_UseLowerChar = System.Convert.ToBoolean(oSettings["UseLowerChar"]);
			m_UserUpperChar = System.Convert.ToBoolean(oSettings["UserUpperChar"]);
			m_UseNumberChar = System.Convert.ToBoolean(oSettings["UseNumberChar"]);
			m_UseSpecialChar = System.Convert.ToBoolean(oSettings["UseSpecialChar"]);
			m_AllowNameAsPassword = System.Convert.ToBoolean(oSettings["AllowNameAsPassword"]);
			m_DisablePasswordPolicy = System.Convert.ToBoolean(oSettings["DisablePasswordPolicy"]);
		}
		public System.Guid ID
		{
			get
			{
				return m_ID;
			}
		}
		public string Name
		{
			get
			{
				return m_Name;
			}
		}
		public string Description
		{
			get
			{
				return m_Description;
			}
		}
		public System.Guid SSOGuid
		{
			get
			{
				return m_SSOGuid;
			}
		}
		public int TicketTimeout
		{
			get
			{
				return m_TicketTimeout;
			}
		}
		public int PasswordMinimumLength
		{
			get
			{
				return m_PasswordMinimumLength;
			}
		}
		public int PasswordMaximumLength
		{
			get
			{
				return m_PasswordMaximumLength;
			}
		}
		public int PasswordLifeTime
		{
			get
			{
				return m_PasswordLifeTime;
			}
		}
		public int PasswordMaximumHistorySize
		{
			get
			{
				return m_PasswordMaximumHistorySize;
			}
		}
		public int MaximumBadLogins
		{
			get
			{
				return m_MaximumBadLogins;
			}
		}
		public int MaximumRepeatedChars
		{
			get
			{
				return m_MaximumRepeatedChars;
			}
		}
		public bool PasswordCaseSensitive
		{
			get
			{
				return m_PasswordCaseSensitive;
			}
		}
		public bool UseLowerChar
		{
			get
			{
				return m_UseLowerChar;
			}
		}
		/// <summary>
		/// Spelled UserUpperChar, matching the hashtable key used by the validator.
		/// </summary>
		public bool UserUpperChar
		{
			get
			{
				return m_UserUpperChar;
			}
		}
		public bool UseNumberChar
		{
			get
			{
				return m_UseNumberChar;
			}
		}
		public bool UseSpecialChar
		{
			get
			{
				return m_UseSpecialChar;
			}
		}
		public bool AllowNameAsPassword
		{
			get
			{
				return m_AllowNameAsPassword;
			}
		}
		public bool DisablePasswordPolicy
		{
			get
			{
				return m_DisablePasswordPolicy;
			}
		}
	}
}
