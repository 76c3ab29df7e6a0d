/*
 * User control that lets the current session's user set a new password and shows the password
 * rules that apply. On each visible load it hides the error area, sets localized labels, clears
 * the session flags for cancel and executed, and builds a rules caption from the SSO settings
 * object, with each field overridden by the user's own security settings when those exist. Submit
 * checks that both entries match, calls changePassword on the session's wrapper with the trimmed
 * entry, and on success sets the flags, stores the password in the session and redirects. Cancel
 * sets the cancel flag and redirects to the same page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AlnoLix.Tools.SSO;
using Resources;

namespace EvroLix.WebServices.Controls
{
	public partial class SetPasswordControl : UserControl
	{

		#region static Strings

		// GENERAL 
		// ==============================
		private const string c_sLogMsgPageLoad				= "SetPasswordControl: page loading";
		private const string c_sLogMsgBackClick				= "SetPasswordControl: Back button clicked";
		private const string c_sLogMsgConfirmPassword		= "SetPasswordControl: Checking new password and confirmed password";
		private const string c_sLogMsgStartWithChangePassword = "SetPasswordControl: calling coswrapper method <changePassword>";
		private const string c_sLogMsgChangePasswordSuccessful = 
			"SetPasswordControl: coswrapper method <changePassword> returns successfully";
		private const string c_sLogMsgLocalize		        = "SetPasswordControl: Localize Site";
		private const string c_sLogMsgPasswordsNotIdentical		= 
			"SetPasswordControl: New password and confirmed password are not idenical";

		#endregion  //	static Strings

		/// <summary>
		/// Hidden instances return at once, so neither the labels nor the session flags are
		/// touched. Any exception during setup, including one from reading the wrapper's settings,
		/// is logged and its message shown in the error label instead of failing the page.
		/// </summary>
		protected void Page_Load(object sender, EventArgs e)
		{
			try
			{
				if (!Visible)
					return;

				Log.WriteDebug(c_sLogMsgPageLoad);

				// Hidden first, so the error area shows only if a later step in this load fails.
				ShowErrorMessage(false, string.Empty);

				LocalizeSite();
                ShowDescription();
			}
			catch (Exception ex)
			{
				Log.WriteDebug(ex);
				ShowErrorMessage(true, ex.Message);
			}
		}

		/// <summary>
		/// Back button clicked
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void B_Cancel_Click(object sender, EventArgs e)
		{
			// HAndle the Cancel Action
			Log.WriteDebug(c_sLogMsgBackClick);

			// The flags are set as a pair, canceled true and executed false, before redirecting to
			// empty.aspx with setNewPassword=true, the same target a successful submit uses.
			TORVODEXSessionVariables.Instance.SetNewPasswordCanceled = true;
			TORVODEXSessionVariables.Instance.SetNewPasswordExecuted = false;

			Response.Redirect("./empty.aspx?setNewPassword=true");

		}

		/// <summary>
		/// Session state changes only when changePassword returns true.
		/// </summary>
		protected void B_Submit_Click(object sender, EventArgs e)
		{
			bool bSetPasswordSucceed = false;
			try
			{
				Log.WriteDebug(c_sLogMsgConfirmPassword);

				// The comparison is case-sensitive and uses the untrimmed entries, while the
				// trimmed new password is what gets sent and stored: 'abc ' and 'abc ' match, and
				// 'abc' is sent.
				if (0 != String.Compare(TB_NewPassword.Text, TB_ConfirmPassword.Text, false))
				{
					Log.WriteDebug(c_sLogMsgPasswordsNotIdentical);
					ShowErrorMessage(true, Resources.Strings.LABEL_PASSWORDS_NOT_IDENTICAL);
					return;
				}

				Log.WriteDebug(c_sLogMsgStartWithChangePassword);
                var wrapper = TORVODEXSessionVariables.Instance.CurrentCOSWrapper;

                // A false return leaves the form as it is without a message; an exception shows
                // its own message through the catch.
                bSetPasswordSucceed = wrapper.changePassword(TB_NewPassword.Text.Trim());
			}
			catch (Exception ex)
			{
				Log.WriteDebug(ex);
				ShowErrorMessage(true, ex.Message);
			}
			// Kept outside the try, so nothing raised by Response.Redirect is caught and shown as
			// an error.
			if (bSetPasswordSucceed)
			{
				// change successful
				Log.WriteDebug(c_sLogMsgChangePasswordSuccessful);

				TORVODEXSessionVariables.Instance.SetNewPasswordCanceled = false;
				TORVODEXSessionVariables.Instance.SetNewPasswordExecuted = true;

				// The same trimmed value passed to changePassword is kept in session state.
				TORVODEXSessionVariables.Instance.StoredPassword = TB_NewPassword.Text.Trim();

				Response.Redirect("./empty.aspx?setNewPassword=true");
			}
		}

		/// <summary>
		/// Besides the labels, this resets both session flags to false on every visible load, so a
		/// flag set by an earlier submit or cancel lasts only until the control loads again.
		/// </summary>
		private void LocalizeSite()
		{
			Log.WriteDebug(c_sLogMsgLocalize);

			L_NewPassword.Text = Strings.LABEL_NEW_PASSWORD;
			L_ConfirmPassword.Text = Strings.LABEL_CONFIRM_PASSWORD_WITH_DOTS;

			//set default value
			B_Cancel.Text = Strings.LABEL_CANCEL;
			B_Submit.Text = Strings.LABEL_OK;

			//Initialize variable
			TORVODEXSessionVariables.Instance.SetNewPasswordCanceled = false; 
			TORVODEXSessionVariables.Instance.SetNewPasswordExecuted = false; 
		}

        /// <summary>
        /// One switch drives both the container and the label. The text is replaced even when
        /// hiding, so hiding with an empty string clears any old message.
        /// </summary>
        private void ShowErrorMessage(bool isVisible, string errorMessage)
        {
            if (isVisible)
            {
                Log.WriteDebug("Displaying error message...");
            }
            errorContainer.Visible = isVisible;
            LabelErrorMessage.Visible = isVisible;
            LabelErrorMessage.Text = errorMessage;
        }


        /// <summary>
        /// The caption is made visible in every case but gets new text only when some rule applies;
        /// otherwise it keeps the text it had. The user-security overload is chosen whenever the
        /// wrapper supplies user security; otherwise the settings alone decide.
        /// </summary>
        private void ShowDescription()
        {
            var wrapper = TORVODEXSessionVariables.Instance.CurrentCOSWrapper;
            var sso = wrapper.CurrentSsoSetting;
            var userSecurity = wrapper.CurrentUserSecurity;
            LabelCaption.Visible = true;

            string sPasswordRestrictions = string.Empty;
            if (userSecurity == null)
                sPasswordRestrictions = GetPasswordRestrictions(sso);
            else
                sPasswordRestrictions = GetPasswordRestrictions(sso, userSecurity);

            // Each rule line ends with <br />, so any single rule makes this non-empty.
            if (sPasswordRestrictions.Trim().Length > 0)
            {
                LabelCaption.Text = Strings.LABEL_SET_NEW_PASSWORD_DESC + "<br /><br />"
                    + Strings.LABEL_PASSWORD_RESTRICTIONS + "<br />" + sPasswordRestrictions;
            }
        }

        /// <summary>
        /// Adds one line per rule: numeric limits only when above zero, as label = value, and flags
        /// only when true. The first char-type rule adds the char-type header once, and every
        /// char-type rule becomes a list item. Example: minimum length 8 with lower case and
        /// numbers required gives MIN = 8&lt;br /&gt;HEADER&lt;br
        /// /&gt;&lt;li&gt;LOWER&lt;/li&gt;&lt;br /&gt;&lt;li&gt;NUMBER&lt;/li&gt;&lt;br /&gt;,
        /// where the capitals stand for the localized labels.
        /// </summary>
        private string GetPasswordRestrictions(CosSsoSettings ssoSetting)
        {
            string s = string.Empty;
            bool bCharTypeRestriction = false;
            if (ssoSetting.PasswordMinimumLength > 0)
                s += add2String(Strings.LABEL_PASSWORD_MIN_LENGTH + " = " + ssoSetting.PasswordMinimumLength.ToString(), false);
            if (ssoSetting.PasswordMaximumLength > 0)
                s += add2String(Strings.LABEL_PASSWORD_MAX_LENGTH + " = " + ssoSetting.PasswordMaximumLength.ToString(), false);
            if (ssoSetting.PasswordLifetime > 0)
                s += add2String(Strings.LABEL_PASSWORD_LIFETIME + " = " + ssoSetting.PasswordLifetime.ToString(), false);
            if (ssoSetting.MaximumRepeatedCharacters > 0)
                s += add2String(Strings.LABEL_PASSWORD_MAX_REPEATED_CHARS + " = " + ssoSetting.MaximumRepeatedCharacters.ToString(), false);
            if (ssoSetting.MaximumHistorySize > 0)
                s += add2String(Strings.LABEL_PASSWORD_MAX_HISTORY_SIZE + " = " + ssoSetting.MaximumHistorySize.ToString(), false);
            if (ssoSetting.PasswordCaseSensitive)
                s += add2String(Strings.LABEL_PASSWORD_CASE_SENSITIVE, false);
            if (ssoSetting.AllowNameAsPassword)
                s += add2String(Strings.LABEL_ALLOW_NAME_AS_PASSWORD, false);
            if (ssoSetting.UseLowerCharacters)
            {
                if (!bCharTypeRestriction)
                {
                    s += add2String(Strings.LABEL_PASSWORD_CHARTYPE_RESTRICTIONS, false);
                    bCharTypeRestriction = true;
                }

                s += add2String(Strings.LABEL_PASSWORD_USE_LOWER_CHAR, true);
            }
            if (ssoSetting.UseUpperCharacters)
            {
                if (!bCharTypeRestriction)
                {
                    s += add2String(Strings.LABEL_PASSWORD_CHARTYPE_RESTRICTIONS, false);
                    bCharTypeRestriction = true;
                }

                s += add2String(Strings.LABEL_PASSWORD_USE_UPPER_CHAR, true);
            }
            if (ssoSetting.UseNumberCharacters)
            {
                if (!bCharTypeRestriction)
                {
                    s += add2String(Strings.LABEL_PASSWORD_CHARTYPE_RESTRICTIONS, false);
                    bCharTypeRestriction = true;
                }

                s += add2String(Strings.LABEL_PASSWORD_USE_NUMBER_CHAR, true);
            }
            if (ssoSetting.UseSpecialCharacters)
            {
                if (!bCharTypeRestriction)
                {
                    s += add2String(Strings.LABEL_PASSWORD_CHARTYPE_RESTRICTIONS, false);
                    bCharTypeRestriction = true;
                }

                s += add2String(Strings.LABEL_PASSWORD_USE_SPECIAL_CHAR, true);
            }
            return s;
        }



        /// <summary>
        /// add2String("x", true) returns &lt;li&gt;x&lt;/li&gt;&lt;br /&gt;, and with false it
        /// returns x&lt;br /&gt;.
        /// </summary>
        private string add2String(string caption, bool with_li)
        {
            string s = caption;
            if (with_li)
                s = "<li>" + s + "</li>";
            return s + "<br />";
        }


        /// <summary>
        /// Same output format as the settings-only overload, but for each rule a non-null user
        /// value replaces the settings value entirely. A user value of zero or false therefore
        /// hides the rule even when the settings set one: a user minimum of 0 with a settings
        /// minimum of 8 shows no minimum line, while a null user minimum shows MIN = 8.
        /// </summary>
        private string GetPasswordRestrictions(CosSsoSettings ssoSetting, UserSecurity userSecurity)
        {
            string s = string.Empty;
            bool bCharTypeRestriction = false;
            if (userSecurity.MinimumPasswordLength !=  null)
            {
                if (null != userSecurity.MinimumPasswordLength && userSecurity.MinimumPasswordLength > 0)
                    s += add2String(Strings.LABEL_PASSWORD_MIN_LENGTH + " = " + userSecurity.MinimumPasswordLength.ToString(), false);
            }
            else if (ssoSetting.PasswordMinimumLength > 0)
                s += add2String(Strings.LABEL_PASSWORD_MIN_LENGTH + " = " + ssoSetting.PasswordMinimumLength.ToString(), false);
            if (null != userSecurity.MaximumPasswordLength)
            {
                if (userSecurity.MaximumPasswordLength!=null && userSecurity.MaximumPasswordLength > 0)
                    s += add2String(Strings.LABEL_PASSWORD_MAX_LENGTH + " = " + userSecurity.MaximumPasswordLength.ToString(), false);
            }
            else if (ssoSetting.PasswordMaximumLength > 0)
                s += add2String(Strings.LABEL_PASSWORD_MAX_LENGTH + " = " + ssoSetting.PasswordMaximumLength.ToString(), false);
            // From here lines are built inline as text plus <br />, which gives the same result as
            // add2String without a list item.
            if (null != userSecurity.MaximumPasswordLifeTime)
            {
                if (userSecurity.MaximumPasswordLifeTime != null && userSecurity.MaximumPasswordLifeTime > 0)
                    s = s + Strings.LABEL_PASSWORD_LIFETIME + " = " + userSecurity.MaximumPasswordLifeTime.ToString() + "<br />";
            }
            else if (ssoSetting.PasswordLifetime > 0)
                s = s + Strings.LABEL_PASSWORD_LIFETIME + " = " + ssoSetting.PasswordLifetime.ToString() + "<br />";
            if (null != userSecurity.MaximumNumberOfRepeatedCharacters)
            {
                if (userSecurity.MaximumNumberOfRepeatedCharacters != null && userSecurity.MaximumNumberOfRepeatedCharacters > 0)
                    s = s + Strings.LABEL_PASSWORD_MAX_REPEATED_CHARS + " = " + userSecurity.MaximumNumberOfRepeatedCharacters.ToString() + "<br />";
            }
            else if (ssoSetting.MaximumRepeatedCharacters > 0)
                s = s + Strings.LABEL_PASSWORD_MAX_REPEATED_CHARS + " = " + ssoSetting.MaximumRepeatedCharacters.ToString() + "<br />";
            if (null != userSecurity.MaximumPasswordHistorySize)
            {
                if (userSecurity.MaximumPasswordHistorySize != null && userSecurity.MaximumPasswordHistorySize > 0)
                    s = s + Strings.LABEL_PASSWORD_MAX_HISTORY_SIZE + " = " + userSecurity.MaximumPasswordHistorySize.ToString() + "<br />";
            }
            else if (ssoSetting.MaximumHistorySize > 0)
                s = s + Strings.LABEL_PASSWORD_MAX_HISTORY_SIZE + " = " + ssoSetting.MaximumHistorySize.ToString() + "<br />";
            if (null != userSecurity.UseCaseSensitivePassword)
            {
                if (userSecurity.UseCaseSensitivePassword != null && userSecurity.UseCaseSensitivePassword.Value)
                    s = s + Strings.LABEL_PASSWORD_CASE_SENSITIVE  + "<br />";
            }
            else if (ssoSetting.PasswordCaseSensitive)
                s = s + Strings.LABEL_PASSWORD_CASE_SENSITIVE  + "<br />";
            if (null != userSecurity.AllowNameAsPassword)
            {
                if (userSecurity.AllowNameAsPassword != null && userSecurity.AllowNameAsPassword.Value)
                    s = s + Strings.LABEL_ALLOW_NAME_AS_PASSWORD + "<br />";
            }
            else if (ssoSetting.AllowNameAsPassword)
                s = s + Strings.LABEL_ALLOW_NAME_AS_PASSWORD + "<br />";
            // bCharTypeRestriction makes the header appear once, before whichever char-type rule
            // is written first, whether that rule came from user values or from the settings.
            if (null != userSecurity.RequestLowerCharInPassword)
            {
                if (userSecurity.RequestLowerCharInPassword != null && userSecurity.RequestLowerCharInPassword.Value)
                {
                    if (!bCharTypeRestriction)
                    {
                        s = s + Strings.LABEL_PASSWORD_CHARTYPE_RESTRICTIONS + "<br />";
                        bCharTypeRestriction = true;
                    }
                    s += add2String(Strings.LABEL_PASSWORD_USE_LOWER_CHAR, true);
                }
            }
            else if (ssoSetting.UseLowerCharacters)
            {
                if (!bCharTypeRestriction)
                {
                    s = s + Strings.LABEL_PASSWORD_CHARTYPE_RESTRICTIONS + "<br />";
                    bCharTypeRestriction = true;
                }
                s += add2String(Strings.LABEL_PASSWORD_USE_LOWER_CHAR, true);
            }
            if (null != userSecurity.RequestUpperCharInPassword)
            {
                if (userSecurity.RequestUpperCharInPassword != null && userSecurity.RequestUpperCharInPassword.Value)
                {
                    if (!bCharTypeRestriction)
                    {
                        s = s + Strings.LABEL_PASSWORD_CHARTYPE_RESTRICTIONS + "<br />";
                        bCharTypeRestriction = true;
                    }
                    s += add2String(Strings.LABEL_PASSWORD_USE_UPPER_CHAR, true);
                }
            }
            else if (ssoSetting.UseUpperCharacters)
            {
                if (!bCharTypeRestriction)
                {
                    s = s + Strings.LABEL_PASSWORD_CHARTYPE_RESTRICTIONS + "<br />";
                    bCharTypeRestriction = true;
                }
                s += add2String(Strings.LABEL_PASSWORD_USE_UPPER_CHAR, true);
            }
            if (null != userSecurity.RequestNumberInPassword)
            {
                if (userSecurity.RequestNumberInPassword != null && userSecurity.RequestNumberInPassword.Value)
                {
                    if (!bCharTypeRestriction)
                    {
                        s = s + Strings.LABEL_PASSWORD_CHARTYPE_RESTRICTIONS + "<br />";
                        bCharTypeRestriction = true;
                    }
                    s += add2String(Strings.LABEL_PASSWORD_USE_NUMBER_CHAR, true);
                }
            }
            else if (ssoSetting.UseNumberCharacters)
            {
                if (!bCharTypeRestriction)
                {
                    s = s + Strings.LABEL_PASSWORD_CHARTYPE_RESTRICTIONS + "<br />";
                    bCharTypeRestriction = true;
                }
                s += add2String(Strings.LABEL_PASSWORD_USE_NUMBER_CHAR, true);
            }
            if (null != userSecurity.RequestSpecialCharInPassword)
            {
                if (null != userSecurity.RequestSpecialCharInPassword && userSecurity.RequestSpecialCharInPassword.Value)
                {
                    if (!bCharTypeRestriction)
                    {
                        s = s + Strings.LABEL_PASSWORD_CHARTYPE_RESTRICTIONS + "<br />";
                        bCharTypeRestriction = true;
                    }
                    s += add2String(Strings.LABEL_PASSWORD_USE_SPECIAL_CHAR, true);
                }
            }
            else if (ssoSetting.UseSpecialCharacters)
            {
                if (!bCharTypeRestriction)
                {
                    s = s + Strings.LABEL_PASSWORD_CHARTYPE_RESTRICTIONS + "<br />";
                    bCharTypeRestriction = true;
                }
                s += add2String(Strings.LABEL_PASSWORD_USE_SPECIAL_CHAR, true);
            }
            return s;
        }
	}
}
