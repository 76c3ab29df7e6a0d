/*
 * Code-behind for a user control that lets the logged-in user change their password and shows the
 * password rules that apply. Page_Load clears the message area, sets the localized labels and
 * builds a rules caption from the session's single-sign-on settings, letting per-user values
 * override them. Submit sends the old, new and confirmation passwords through the session's
 * connector and shows the result in a message label, red for errors and black for success. Cancel
 * sends a script that asks the parent frame to go back. All session objects come from the
 * session-variables singleton.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Resources;

using AlnoLix.Tools.SSO;
using System.Drawing;

namespace EvroLix.WebServices.Controls
{
    public partial class ChangePasswordControl : System.Web.UI.UserControl
    {
        /// <summary>
        /// Instance id passed to changePassword on every submit.
        /// </summary>
        private const string DEFAULT_INSTANCE_ID = "1";

        //**************************************************************************************
        #region Event Handlers

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
        }

        /// <summary>
        /// Also runs on postbacks, before the click handlers, so a click handler's message replaces
        /// the cleared state set here.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // A hidden control skips all setup, including the session lookups that
                // LocalizeSite and ShowDescription do.
                if (!this.Visible) { return; }
                // The message area is hidden first; because LabelCaption is still empty at this
                // point, this also hides the rules panel until ShowDescription shows it again.
                ShowErrorMessage(false, string.Empty, false);
                LocalizeSite();
                ShowDescription();
            }
            catch (Exception ex)
            {
                // Any setup failure, including one rethrown by LocalizeSite, is logged and shown
                // as a red message instead of reaching the page.
                Log.WriteDebug(ex);
                ShowErrorMessage(true, ex.Message, true);
                return;
            }
        }

        /// <summary>
        /// The connector is taken from the session before the try block, so a failure to get it or
        /// the session credentials is not caught here.
        /// </summary>
        protected void B_Submit_Click(object sender, EventArgs e)
        {

            // Use the session's connector for this user
            TORVODEXConnector connector = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;
            // The connector's user is set from the session credentials before the change request,
            // so the change applies to the logged-in user.
            connector.User = TORVODEXSessionVariables.Instance.Credentials.UserName;

            Log.WriteInfo(LogIDs.CPCtrlSubmitClicked);
            try
            {
                //Process Change Password Message
                connector.changePassword(TB_OldPassword.Text, TB_NewPassword.Text, TB_ConfirmPassword.Text, DEFAULT_INSTANCE_ID);
            }
            catch (WSException WSEx)
            {
                // Both catch branches show the exception text in red and return early, so the
                // success message appears only when changePassword completes without throwing.
                Log.WriteDebug(WSEx);
                ShowErrorMessage(true, WSEx.Message, true /*isError*/ );
                return;
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);
                ShowErrorMessage(true, ex.Message, true);
                return;
            }

            // Reuses the message area with isError false, so the success text is shown in black.
            ShowErrorMessage(true, Resources.Strings.LABEL_SUCCESS_CHANGE_PASSWORD, false);
        }

        protected void B_Cancel_Click(object sender, EventArgs e)
        {
            // The script runs in the browser and calls goBack only when the parent window has a
            // topFrame.
            string sReturnScript = "<script language=\"javascript\">if (this.parent.topFrame != null)" +
                                    "\tthis.parent.topFrame.goBack();</script>";

            // The type and "goBack" key make the registration a single block even if Cancel were
            // handled twice in one request.
            this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "goBack", sReturnScript);
        }

        #endregion //class events

        //**************************************************************************************
        #region private methods

        /// <summary>
        /// Fill up the site with labels and texts based on localized resource strings.
        /// </summary>
        private void LocalizeSite()
        {
            try
            {
                L_OldPassword.Text = Resources.Strings.LABEL_ALIAS5;
                L_NewPassword.Text = Resources.Strings.LABEL_ALIAS6;
                L_ConfirmPassword.Text = Resources.Strings.LABEL_ALIAS7;

                B_Submit.Text = Resources.Strings.LABEL_SAVE;
                B_Cancel.Text = Resources.Strings.LABEL_CANCEL;

                // With no current report id there is nothing to go back to, so Cancel is disabled.
                if (string.IsNullOrEmpty(TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.CurrentReportGUID))
                {
                    B_Cancel.Enabled = false;
                }
            }
            catch (Exception e)
            {
                // The exception is logged and then rethrown so that Page_Load shows it to the
                // user.
                Log.WriteDebug(e);
                throw e;
            }
        }

        /// <summary>
        /// Shows or hides the message label and sets its text and colour; isVisible controls
        /// visibility and isError picks red or black.
        /// </summary>
        private void ShowErrorMessage(bool isVisible, string errorMessage, bool isError)
        {
            if (isVisible)
            {
                Log.WriteDebug("Displaying error message...");
            }

            // The rules panel is hidden whenever no rules caption has been built, so the message
            // area never sits beside an empty rules box.
            if (LabelCaption.Text.Length == 0)
            {
                restrictionsContainer.Visible = false;
            }

            messageContainer.Visible = isVisible;
            LabelMessage.Visible = isVisible;
            LabelMessage.Text = errorMessage;

            if (isError)
            {
                LabelMessage.ForeColor = Color.Red;
            }
            else
            {
                LabelMessage.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// Builds the rules caption from the session's single-sign-on settings and, when present,
        /// the current user's security record.
        /// </summary>
        private void ShowDescription()
        {
            COSWrapper cosWrapper = TORVODEXSessionVariables.Instance.CurrentCOSWrapper;
            CosSsoSettings cosSsoSetting = cosWrapper.CurrentSsoSetting;
            UserSecurity userSecurity = cosWrapper.CurrentUserSecurity;
            
            restrictionsContainer.Visible = true;
            LabelCaption.Visible = true;

            string restrictionsAsString = string.Empty;

            // A null user record falls back to the overload that reads only the single-sign-on
            // settings.
            if (userSecurity == null)
            {
                restrictionsAsString = this.GetPasswordRestrictions(cosSsoSetting);
            }
            else
            {
                restrictionsAsString = this.GetPasswordRestrictions(cosSsoSetting, userSecurity);
            }

            // The caption is set only when at least one rule was produced; otherwise it stays
            // empty and ShowErrorMessage hides the panel on later calls.
            if (restrictionsAsString.Trim().Length > 0)
            {
                LabelCaption.Text = Resources.Strings.LABEL_PASSWORD_RESTRICTIONS + "<br />" + restrictionsAsString;
            }
        }

        /// <summary>
        /// Lists the site-wide rules as HTML lines in a fixed order: numeric limits first, then
        /// yes/no options, then required character types.
        /// </summary>
        private string GetPasswordRestrictions(CosSsoSettings ssoSetting)
        {
            string passwordRestrictions = string.Empty;
            // Makes sure the character-type heading is written only once, before the first
            // required character type.
            bool isFirstCharItem = false;

            // Numeric limits of zero or less are treated as unset and produce no line.
            if (ssoSetting.PasswordMinimumLength > 0) {passwordRestrictions += add2String(Resources.Strings.LABEL_PASSWORD_MIN_LENGTH + " = " + ssoSetting.PasswordMinimumLength.ToString(), false);}
            if (ssoSetting.PasswordMaximumLength > 0) {passwordRestrictions += add2String(Resources.Strings.LABEL_PASSWORD_MAX_LENGTH + " = " + ssoSetting.PasswordMaximumLength.ToString(), false);}
            if (ssoSetting.PasswordLifetime > 0) {passwordRestrictions += add2String(Resources.Strings.LABEL_PASSWORD_LIFETIME + " = " + ssoSetting.PasswordLifetime.ToString(), false);}
            if (ssoSetting.MaximumRepeatedCharacters > 0) {passwordRestrictions += add2String(Resources.Strings.LABEL_PASSWORD_MAX_REPEATED_CHARS + " = " + ssoSetting.MaximumRepeatedCharacters.ToString(), false);}
            if (ssoSetting.MaximumHistorySize > 0) {passwordRestrictions += add2String(Resources.Strings.LABEL_PASSWORD_MAX_HISTORY_SIZE + " = " + ssoSetting.MaximumHistorySize.ToString(), false);}
            if (ssoSetting.PasswordCaseSensitive) {passwordRestrictions += add2String(Resources.Strings.LABEL_PASSWORD_CASE_SENSITIVE, false);}
            if (ssoSetting.AllowNameAsPassword) {passwordRestrictions += add2String(Resources.Strings.LABEL_ALLOW_NAME_AS_PASSWORD, false);}


            // Example: with only lower-case and number characters required, the output is the
            // heading plus "<br />", then "<li>" lower "</li><br />", then "<li>" number "</li><br
            // />".
            if (ssoSetting.UseLowerCharacters) { if (!isFirstCharItem) { passwordRestrictions += add2String(Resources.Strings.LABEL_PASSWORD_CHARTYPE_RESTRICTIONS, false); isFirstCharItem = true; } passwordRestrictions += add2String(Resources.Strings.LABEL_PASSWORD_USE_LOWER_CHAR, true); } 
            if (ssoSetting.UseUpperCharacters) { if (!isFirstCharItem) { passwordRestrictions += add2String(Resources.Strings.LABEL_PASSWORD_CHARTYPE_RESTRICTIONS, false); isFirstCharItem = true; } passwordRestrictions += add2String(Resources.Strings.LABEL_PASSWORD_USE_UPPER_CHAR, true); }
            if (ssoSetting.UseNumberCharacters) { if (!isFirstCharItem) { passwordRestrictions += add2String(Resources.Strings.LABEL_PASSWORD_CHARTYPE_RESTRICTIONS, false); isFirstCharItem = true; } passwordRestrictions += add2String(Resources.Strings.LABEL_PASSWORD_USE_NUMBER_CHAR, true); }
            if (ssoSetting.UseSpecialCharacters) { if (!isFirstCharItem) { passwordRestrictions += add2String(Resources.Strings.LABEL_PASSWORD_CHARTYPE_RESTRICTIONS, false); isFirstCharItem = true; } passwordRestrictions += add2String(Resources.Strings.LABEL_PASSWORD_USE_SPECIAL_CHAR, true);}
            
            return passwordRestrictions;
        }

        /// <summary>
        /// Example: add2String("X", true) returns "&lt;li&gt;X&lt;/li&gt;&lt;br /&gt;", and
        /// add2String("X", false) returns "X&lt;br /&gt;".
        /// </summary>
        private string add2String(string caption, bool with_li)
        {
            string s = caption;
            if (with_li) {s = "<li>" + s + "</li>";}
            return s +"<br />";
        }

        /// <summary>
        /// Same order and layout as the site-only overload, but each rule comes from the user
        /// record when that value is set.
        /// </summary>
        private string GetPasswordRestrictions(CosSsoSettings ssoSetting, UserSecurity userSecurity)
        {
            string passwordRestrictions = string.Empty;
            bool isFirstCharItem = false;

            // A non-null user value decides alone: a user minimum of 0 suppresses the line even if
            // the site minimum is 8, and only a null user value falls back to the site setting.
            if (userSecurity.MinimumPasswordLength != null)  { if (userSecurity.MinimumPasswordLength > 0) { passwordRestrictions += add2String(Resources.Strings.LABEL_PASSWORD_MIN_LENGTH + " = " + userSecurity.MinimumPasswordLength.ToString(), false);}}
            else { if (ssoSetting.PasswordMinimumLength > 0) { passwordRestrictions += add2String(Resources.Strings.LABEL_PASSWORD_MIN_LENGTH + " = " + ssoSetting.PasswordMinimumLength.ToString(), false);} }
            
            if (userSecurity.MaximumPasswordLength != null) { if (userSecurity.MaximumPasswordLength > 0) { passwordRestrictions += add2String(Resources.Strings.LABEL_PASSWORD_MAX_LENGTH + " = " + userSecurity.MaximumPasswordLength.ToString(), false);}}
            else { if (ssoSetting.PasswordMaximumLength > 0) { passwordRestrictions += add2String(Resources.Strings.LABEL_PASSWORD_MAX_LENGTH + " = " + ssoSetting.PasswordMaximumLength.ToString(), false);} }

            if (userSecurity.MaximumPasswordLifeTime != null) { if (userSecurity.MaximumPasswordLifeTime > 0) { passwordRestrictions += add2String(Resources.Strings.LABEL_PASSWORD_LIFETIME + " = " + userSecurity.MaximumPasswordLifeTime.ToString(), false);}}
            else { if (ssoSetting.PasswordLifetime > 0) { passwordRestrictions += add2String(Resources.Strings.LABEL_PASSWORD_LIFETIME + " = " + ssoSetting.PasswordLifetime.ToString(), false);} }
            
            if (userSecurity.MaximumNumberOfRepeatedCharacters != null) { if (userSecurity.MaximumNumberOfRepeatedCharacters > 0) { passwordRestrictions += add2String(Resources.Strings.LABEL_PASSWORD_MAX_REPEATED_CHARS + " = " + userSecurity.MaximumNumberOfRepeatedCharacters.ToString(), false);}}
            else { if (ssoSetting.MaximumRepeatedCharacters > 0) { passwordRestrictions += add2String(Resources.Strings.LABEL_PASSWORD_MAX_REPEATED_CHARS + " = " + ssoSetting.MaximumRepeatedCharacters.ToString(), false);} }
            
            if (userSecurity.MaximumPasswordHistorySize != null) { if (userSecurity.MaximumPasswordHistorySize > 0) { passwordRestrictions += add2String(Resources.Strings.LABEL_PASSWORD_MAX_HISTORY_SIZE + " = " + userSecurity.MaximumPasswordHistorySize.ToString(), false);}}
            else { if (ssoSetting.MaximumHistorySize > 0) { passwordRestrictions += add2String(Resources.Strings.LABEL_PASSWORD_MAX_HISTORY_SIZE + " = " + ssoSetting.MaximumHistorySize.ToString(), false);} }

            // For yes/no rules, a user value of false also overrides a site value of true, so no
            // line appears.
            if (userSecurity.UseCaseSensitivePassword != null) { if ((bool)userSecurity.UseCaseSensitivePassword == true) {passwordRestrictions += add2String(Resources.Strings.LABEL_PASSWORD_CASE_SENSITIVE, false);}}
            else { if (ssoSetting.PasswordCaseSensitive) {passwordRestrictions += add2String(Resources.Strings.LABEL_PASSWORD_CASE_SENSITIVE, false);} }

            if (userSecurity.AllowNameAsPassword != null) { if ((bool)userSecurity.AllowNameAsPassword == true) {passwordRestrictions += add2String(Resources.Strings.LABEL_ALLOW_NAME_AS_PASSWORD, false);}}
            else { if (ssoSetting.AllowNameAsPassword) {passwordRestrictions += add2String(Resources.Strings.LABEL_ALLOW_NAME_AS_PASSWORD, false);} }
          
            
            // The shared isFirstCharItem flag keeps one heading across user and site sources; for
            // example, a user lower-case requirement plus a site-only upper-case requirement still
            // gives one heading with two items.
            if (userSecurity.RequestLowerCharInPassword != null) { if ((bool)userSecurity.RequestLowerCharInPassword == true) { if (!isFirstCharItem) { passwordRestrictions += add2String(Resources.Strings.LABEL_PASSWORD_CHARTYPE_RESTRICTIONS, false); isFirstCharItem = true; } passwordRestrictions += add2String(Resources.Strings.LABEL_PASSWORD_USE_LOWER_CHAR, true); }}
            else { if (ssoSetting.UseLowerCharacters) { if (!isFirstCharItem) { passwordRestrictions += add2String(Resources.Strings.LABEL_PASSWORD_CHARTYPE_RESTRICTIONS, false); isFirstCharItem = true; } passwordRestrictions += add2String(Resources.Strings.LABEL_PASSWORD_USE_LOWER_CHAR, true); } }
            
            if (userSecurity.RequestUpperCharInPassword != null) { if ((bool)userSecurity.RequestUpperCharInPassword == true) { if (!isFirstCharItem) { passwordRestrictions += add2String(Resources.Strings.LABEL_PASSWORD_CHARTYPE_RESTRICTIONS, false); isFirstCharItem = true; } passwordRestrictions += add2String(Resources.Strings.LABEL_PASSWORD_USE_UPPER_CHAR, true); }}
            else { if (ssoSetting.UseUpperCharacters) { if (!isFirstCharItem) { passwordRestrictions += add2String(Resources.Strings.LABEL_PASSWORD_CHARTYPE_RESTRICTIONS, false); isFirstCharItem = true; } passwordRestrictions += add2String(Resources.Strings.LABEL_PASSWORD_USE_UPPER_CHAR, true); } }

            if (userSecurity.RequestNumberInPassword != null) { if ((bool)userSecurity.RequestNumberInPassword == true) { if (!isFirstCharItem) { passwordRestrictions += add2String(Resources.Strings.LABEL_PASSWORD_CHARTYPE_RESTRICTIONS, false); isFirstCharItem = true; } passwordRestrictions += add2String(Resources.Strings.LABEL_PASSWORD_USE_NUMBER_CHAR, true); }}
            else { if (ssoSetting.UseNumberCharacters) { if (!isFirstCharItem) { passwordRestrictions += add2String(Resources.Strings.LABEL_PASSWORD_CHARTYPE_RESTRICTIONS, false); isFirstCharItem = true; } passwordRestrictions += add2String(Resources.Strings.LABEL_PASSWORD_USE_NUMBER_CHAR, true); } }

            if (userSecurity.RequestSpecialCharInPassword != null) { if ((bool)userSecurity.RequestSpecialCharInPassword == true) { if (!isFirstCharItem) { passwordRestrictions += add2String(Resources.Strings.LABEL_PASSWORD_CHARTYPE_RESTRICTIONS, false); isFirstCharItem = true; } passwordRestrictions += add2String(Resources.Strings.LABEL_PASSWORD_USE_SPECIAL_CHAR, true); }}
            else { if (ssoSetting.UseSpecialCharacters) { if (!isFirstCharItem) { passwordRestrictions += add2String(Resources.Strings.LABEL_PASSWORD_CHARTYPE_RESTRICTIONS, false); isFirstCharItem = true; } passwordRestrictions += add2String(Resources.Strings.LABEL_PASSWORD_USE_SPECIAL_CHAR, true); } }
            
            return passwordRestrictions;
        }

        #endregion
    }
}
