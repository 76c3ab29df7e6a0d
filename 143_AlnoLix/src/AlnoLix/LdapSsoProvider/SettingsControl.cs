/*
 * Lets the user edit an LDAP single sign-on provider configuration across six tab pages.
 * LoadSettings copies an LdapSsoProviderConfiguration into the controls, and SaveSettings copies
 * the control values back. ValidateSettings flags empty or invalid required fields and moves to
 * the tab and control of the first one that fails. TestSettings opens a DirectoryEntry from the
 * current, unsaved control values and asks LdapHelper whether a connection works. The
 * CheckedChanged handlers enable or disable dependent controls. The two paging text boxes roll
 * back any text that is not an unsigned integer, using last-accepted values that LoadSettings
 * seeds.
 */
#pragma warning disable 1591

using System;
using System.DirectoryServices;
using ZalneZa.Repository.SsoProvider;
using System.Windows.Forms;

namespace AlnoLix.LdapSsoProvider
{
    internal partial class SettingsControl : SsoSettingsControl
    {
        #region Fields

        /// <summary>
        /// Last text in textPageSize that parsed as an unsigned integer.
        /// TextBoxPageSize_TextChanged puts it back when new text fails to parse. LoadSettings sets
        /// it from the loaded configuration; before that it is null.
        /// </summary>
        private String _pageSizeTmp;
        /// <summary>
        /// Last accepted text of textSizeLimit, kept in the same way as _pageSizeTmp.
        /// </summary>
        private String _sizeLimitTmp;

        #endregion

        #region Constructors

        internal SettingsControl()
        {
            // UpdateUi must run after InitializeComponent, because it reads and sets the
            // checkboxes that method creates. With every checkbox unchecked at design time, all
            // authentication options start enabled except Signing and Sealing, which depend on
            // Secure being checked.
            InitializeComponent();
            UpdateUi();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Replaces the designer placeholder captions on tabs, labels and checkboxes with the
        /// Strings resources. This includes the paging labels, which the designer gave literal
        /// text.
        /// </summary>
        public override void Localize()
        {
            tabPageGeneral.Text        = Strings.SettingsPageGeneral;
            lblServerName.Text         = Strings.SettingsServerName;
            lblRootDN.Text             = Strings.SettingsRootDn;
            lblPortNumber.Text         = Strings.SettingsPortNumber;

            tabPageUser.Text           = Strings.SettingsPageUser;
            lblAllUsersQuery.Text      = Strings.SettingsAllUsersQuery;
            lblMemberOfAttr.Text       = Strings.SettingsMemberOfAttr;
            lblUserNameAttr.Text       = Strings.SettingsUserNameAttr;
            lblUserIdAttr.Text         = Strings.SettingsUserIdAttr;
            lblUserDescAttr.Text       = Strings.SettingsUserDescAttr;

            tabPageGroup.Text          = Strings.SettingsPageGroup;
            lblAllGroupsQuery.Text     = Strings.SettingsAllGroupsQuery;
            lblMembersAttr.Text        = Strings.SettingsMembersAttr;
            lblGroupNameAttr.Text      = Strings.SettingsGroupNameAttr;
            lblGroupIdAttr.Text        = Strings.SettingsGroupIdAttr;
            lblGroupDescAttr.Text      = Strings.SettingsGroupDescAttr;

            tabPageAuthType.Text       = Strings.SettingsPageAuthType;
            lblAuthenticationType.Text = Strings.SettingsAuthenticationType;
            chkNone.Text               = Strings.SettingsNone;
            chkSecure.Text             = Strings.SettingsSecure;
            chkSSL.Text                = Strings.SettingsSsl;
            chkReadOnlyServer.Text     = Strings.SettingsReadOnlyServer;
            chkAnonymous.Text          = Strings.SettingsAnonymous;
            chkFastBind.Text           = Strings.SettingsFastBind;
            chkSigning.Text            = Strings.SettingsSigning;
            chkSealing.Text            = Strings.SettingsSealing;
            chkDelegation.Text         = Strings.SettingsDelegation;
            chkServerBind.Text         = Strings.SettingsServerBind;
            chkFromGroups.Text         = Strings.SettingsFromGroups;

            tabPageAdmin.Text          = Strings.SettingsPageAdmin;
            lblUserName.Text           = Strings.SettingsAdminUserName;
            lblPassword.Text           = Strings.SettingsAdminPassword;

            tabPageDetails.Text        = Strings.SettingsPageDetails;
            checkEnableResultsPaging.Text = Strings.SettingsEnablePagingMembers;
            labelPageSize.Text         = Strings.SettingsPageSize;
            labelSizeLimit.Text        = Strings.SettingsSizeLimit;
        }

        public override void LoadSettings(SsoConfiguration config)
        {
            // config must be an LdapSsoProviderConfiguration. With any other type, the as-cast
            // yields null and the first property read below throws NullReferenceException.
            LdapSsoProviderConfiguration provider = config as LdapSsoProviderConfiguration;

            txtboxAllUsersQuery.Text  = provider.AllUsersQuery;
            txtboxMemberOfAttr.Text   = provider.MemberOfAttr;
            txtboxUserNameAttr.Text   = provider.UserNameAttr;
            txtboxUserIdAttr.Text     = provider.UserIdAttr;
            txtboxUserDescAttr.Text   = provider.UserDescAttr;

            txtboxAllGroupsQuery.Text = provider.AllGroupsQuery;
            txtboxMembersAttr.Text    = provider.MembersAttr;
            txtboxGroupNameAttr.Text  = provider.GroupNameAttr;
            txtboxGroupIdAttr.Text    = provider.GroupIdAttr;
            txtboxGroupDescAttr.Text  = provider.GroupDescAttr;

            txtboxServerName.Text     = provider.ServerName;
            txtboxRootDN.Text         = provider.RootDn;
            // Setting Checked raises CheckedChanged only when the value actually changes. So
            // loading true here disables txtboxMemberOfAttr through ChBoxFromGroupsCheckedChanged.
            // Loading false leaves the box in its current enabled state.
            chkFromGroups.Checked     = provider.FromGroups;
            txtPortNumber.Text        = provider.PortNumber;

            // These assignments can fire ChkNoneCheckedChanged and ChkSecureCheckedChanged, so the
            // enabled state of the authentication checkboxes follows the loaded values. Checkboxes
            // that become disabled keep whatever checked value was loaded.
            chkNone.Checked           = provider.None;
            chkSecure.Checked         = provider.Secure;
            chkSSL.Checked            = provider.Ssl;
            chkReadOnlyServer.Checked = provider.ReadOnlyServer;
            chkAnonymous.Checked      = provider.Anonymous;
            chkFastBind.Checked       = provider.FastBind;
            chkSigning.Checked        = provider.Signing;
            chkSealing.Checked        = provider.Sealing;
            chkDelegation.Checked     = provider.Delegation;
            chkServerBind.Checked     = provider.ServerBind;

            txtboxUserName.Text        = provider.AdminUserName;
            txtboxPassword.Text        = provider.AdminPassword;

            checkEnableResultsPaging.Checked = provider.ResultsPaging;
            // Assigning Text fires TextBoxPageSize_TextChanged, which accepts only text that
            // parses as uint. A stored PageSize of 500 becomes "500" and is kept. A negative value
            // such as -1 fails the parse, and the box reverts to the previous _pageSizeTmp.
            textPageSize.Text                = Convert.ToString(provider.PageSize);
            textSizeLimit.Text               = Convert.ToString(provider.SizeLimit);

            // Taken from the boxes after both assignments, so the rollback fields hold exactly
            // what the boxes now show, even if a revert happened.
            _pageSizeTmp = textPageSize.Text;
            _sizeLimitTmp = textSizeLimit.Text;
            // Called directly because setting Checked to a value it already has raises no event.
            // Without this call the paging boxes could keep a stale enabled state.
            CheckBoxEnablePageSize_CheckedChanged(null, EventArgs.Empty);
        }

        public override void SaveSettings(SsoConfiguration config)
        {
            // Same type requirement as LoadSettings: any other configuration type makes provider
            // null.
            LdapSsoProviderConfiguration provider = config as LdapSsoProviderConfiguration;

            provider.AllUsersQuery  = txtboxAllUsersQuery.Text;
            provider.MemberOfAttr   = txtboxMemberOfAttr.Text;
            provider.UserNameAttr   = txtboxUserNameAttr.Text;
            provider.UserIdAttr     = txtboxUserIdAttr.Text;
            provider.UserDescAttr   = txtboxUserDescAttr.Text;

            provider.AllGroupsQuery = txtboxAllGroupsQuery.Text;
            provider.MembersAttr    = txtboxMembersAttr.Text;
            provider.GroupNameAttr  = txtboxGroupNameAttr.Text;
            provider.GroupIdAttr    = txtboxGroupIdAttr.Text;
            provider.GroupDescAttr  = txtboxGroupDescAttr.Text;

            provider.ServerName     = txtboxServerName.Text;
            provider.RootDn         = txtboxRootDN.Text;
            provider.FromGroups     = chkFromGroups.Checked;
            provider.PortNumber     = txtPortNumber.Text;

            // Authentication flags are stored exactly as checked, even for checkboxes that None or
            // Secure has disabled. Only GetAuthTypes applies those dependencies.
            provider.None           = chkNone.Checked;
            provider.Secure         = chkSecure.Checked;
            provider.Ssl            = chkSSL.Checked;
            provider.ReadOnlyServer = chkReadOnlyServer.Checked;
            provider.Anonymous      = chkAnonymous.Checked;
            provider.FastBind       = chkFastBind.Checked;
            provider.Signing        = chkSigning.Checked;
            provider.Sealing        = chkSealing.Checked;
            provider.Delegation     = chkDelegation.Checked;
            provider.ServerBind     = chkServerBind.Checked;

            provider.AdminUserName  = txtboxUserName.Text;
            provider.AdminPassword  = txtboxPassword.Text;

            provider.ResultsPaging = checkEnableResultsPaging.Checked;
            // Convert.ToInt32 parses the text regardless of whether paging is on. The TextChanged
            // handlers only guarantee text that fits a uint, so for example "3000000000" passes
            // them but makes Convert.ToInt32 throw OverflowException here.
            provider.PageSize      = Convert.ToInt32(textPageSize.Text);
            provider.SizeLimit     = Convert.ToInt32(textSizeLimit.Text);
        }

        public override Boolean ValidateSettings(ErrorProvider error, Boolean test)
        {
            // valid is combined with &=, which does not short-circuit, so every check runs. Each
            // box has its error icon set or cleared, and focusedControl ends up as the first
            // failing box in call order.
            Boolean valid = true;
            Control focusedControl = null;

            valid &= ValidateSettingsTextBox(IsNotNullOrEmpty, txtboxServerName, error, ref focusedControl, Strings.SettingsErrorServerNameEmpty);
            valid &= ValidateSettingsTextBox(IsNotNullOrEmpty, txtboxRootDN, error, ref focusedControl, Strings.SettingsErrorRootDnEmpty);
            valid &= ValidateSettingsTextBox(IsNotNullOrEmpty, txtPortNumber, error, ref focusedControl, Strings.SettingsErrorPortNumberEmpty);
            valid &= ValidateSettingsTextBox(IsNotNullOrEmpty, txtboxAllUsersQuery, error, ref focusedControl, Strings.SettingsErrorAllUsersQueryEmpty);
            // When chkFromGroups is checked, || skips the member-of check entirely. The box's
            // error icon is then neither set nor cleared, which matches the box being disabled by
            // ChBoxFromGroupsCheckedChanged.
            valid &= (chkFromGroups.Checked || ValidateSettingsTextBox(IsNotNullOrEmpty, txtboxMemberOfAttr, error, ref focusedControl, Strings.SettingsErrorMemberOfAttrEmpty));
            valid &= ValidateSettingsTextBox(IsNotNullOrEmpty, txtboxUserNameAttr, error, ref focusedControl, Strings.SettingsErrorUserNameAttrEmpty);
            valid &= ValidateSettingsTextBox(IsNotNullOrEmpty, txtboxUserIdAttr, error, ref focusedControl, Strings.SettingsErrorUserIdAttrEmpty);
            valid &= ValidateSettingsTextBox(IsNotNullOrEmpty, txtboxAllGroupsQuery, error, ref focusedControl, Strings.SettingsErrorAllGroupsQueryEmpty);
            valid &= ValidateSettingsTextBox(IsNotNullOrEmpty, txtboxMembersAttr, error, ref focusedControl, Strings.SettingsErrorMembersAttrEmpty);
            valid &= ValidateSettingsTextBox(IsNotNullOrEmpty, txtboxGroupNameAttr, error, ref focusedControl, Strings.SettingsErrorGroupNameAttrEmpty);
            valid &= ValidateSettingsTextBox(IsNotNullOrEmpty, txtboxGroupIdAttr, error, ref focusedControl, Strings.SettingsErrorGroupIdAttrEmpty);
            // Paging numbers are checked only while paging is enabled. IsNonNegativeInteger parses
            // as Int32, so "3000000000" fails here although the TextChanged handler accepted it.
            valid &= !checkEnableResultsPaging.Checked || ValidateSettingsTextBox(IsNonNegativeInteger, textPageSize, error, ref focusedControl, Strings.SettingsErrorInvalidNumber);
            valid &= !checkEnableResultsPaging.Checked || ValidateSettingsTextBox(IsNonNegativeInteger, textSizeLimit, error, ref focusedControl, Strings.SettingsErrorInvalidNumber);

            // The tab holding the first failing control is selected before Focus is called, so the
            // control is on the visible page and can take focus. Description attribute boxes have
            // no check, so they have no branch here.
            if (focusedControl != null)
            {
                if ((focusedControl == txtboxServerName) || (focusedControl == txtboxRootDN) || (focusedControl == txtPortNumber))
                {
                    tabControl.SelectedTab = tabPageGeneral;
                }
                else if ((focusedControl == txtboxAllUsersQuery) || (focusedControl == txtboxMemberOfAttr) || (focusedControl == txtboxUserNameAttr) || (focusedControl == txtboxUserIdAttr))
                {
                    tabControl.SelectedTab = tabPageUser;
                }
                else if ((focusedControl == txtboxAllGroupsQuery) || (focusedControl == txtboxMembersAttr) || (focusedControl == txtboxGroupNameAttr) || (focusedControl == txtboxGroupIdAttr))
                {
                    tabControl.SelectedTab = tabPageGroup;
                }
                else if ((focusedControl == textPageSize) || (focusedControl == textSizeLimit))
                {
                    tabControl.SelectedTab = tabPageDetails;
                }
               
                focusedControl.Focus();
            }

            return valid;
        }

        /// <summary>
        /// Applies isValid to the box text and sets or clears the box's error icon. Only the first
        /// failure is recorded in focusedControl. For example, if the server name and root DN are
        /// both empty, both get icons, but focusedControl stays txtboxServerName.
        /// </summary>
        private static Boolean ValidateSettingsTextBox(Predicate<String> isValid, TextBox textBox, ErrorProvider error, ref Control focusedControl, String errorString)
        {
            Boolean result = true;

            if (!isValid(textBox.Text))
            {
                error.SetError(textBox, errorString);

                if (focusedControl == null)
                {
                    focusedControl = textBox;
                }

                result = false;
            }
            else
            {
                // Passing null to SetError removes any error shown earlier for this box.
                error.SetError(textBox, null);
            }

            return result;
        }

        private static Boolean IsNotNullOrEmpty(String value)
        {
            return !String.IsNullOrEmpty(value);
        }

        /// <summary>
        /// "42" and "0" pass; "-1", "", "abc" and values beyond Int32.MaxValue fail.
        /// </summary>
        private static Boolean IsNonNegativeInteger(String value)
        {
            Int32 result;

            return Int32.TryParse(value, out result) && (result >= 0);
        }

        public override Boolean TestSettings()
        {
            try
            {
                // Uses the text boxes and checkboxes as they are now, not the saved configuration,
                // so unsaved edits can be tested. GetAuthTypes converts the checkbox state into
                // flags.
                using (DirectoryEntry entry = new DirectoryEntry(LdapSsoProviderConfiguration.GetAddress(txtboxServerName.Text, txtPortNumber.Text, txtboxRootDN.Text), txtboxUserName.Text, txtboxPassword.Text, GetAuthTypes()))
                {
                    return LdapHelper.IsConnectionPossible(entry);
                }
            }
            catch(LdapSsoProviderException ex)
            {
                // For a known LDAP error kind, the switch selects the tab where the user can
                // correct the setting and then rethrows to the caller. Any other kind is logged
                // and reported as a failed test instead.
                switch (ex.LdapExceptionType)
                {
                    case LdapExceptionType.ServerAddress:
                        tabControl.SelectedTab = tabPageGeneral;
                        break;
                    case LdapExceptionType.Credentials:
                        tabControl.SelectedTab = tabPageAdmin;
                        break;
                    case LdapExceptionType.RootDirectory:
                        tabControl.SelectedTab = tabPageGeneral;
                        // A root directory error also focuses the root DN box, since the general
                        // tab holds three inputs.
                        txtboxRootDN.Focus();
                        break;
                    case LdapExceptionType.AuthTypes:
                        tabControl.SelectedTab = tabPageAuthType;
                        break;
                    default:
                        ZalneZa.Repository.SsoProvider.Log.Singleton.Write(ex);
                        return false;
                }

                // A bare throw rethrows the same exception with its original stack trace after the
                // tab has changed.
                throw;
            }
            catch (Exception err)
            {
                // Any other exception, including one from constructing the DirectoryEntry, is
                // logged and turned into a false result.
                ZalneZa.Repository.SsoProvider.Log.Singleton.Write(err);
                return false;
            }
        }

        private AuthenticationTypes GetAuthTypes()
        {
            AuthenticationTypes authTypes = AuthenticationTypes.None;

            // None overrides every other checkbox and returns AuthenticationTypes.None at once.
            if (chkNone.Checked)
            {
                return authTypes;
            }

            // Signing and Sealing count only under Secure, matching UpdateUi, which enables them
            // only while Secure is checked. For example, Secure with Sealing and SSL gives Secure
            // | Sealing | Encryption.
            if (chkSecure.Checked)
            {
                authTypes |= AuthenticationTypes.Secure;

                if (chkSigning.Checked)
                {
                    authTypes |= AuthenticationTypes.Signing;
                }

                if (chkSealing.Checked)
                {
                    authTypes |= AuthenticationTypes.Sealing;
                }
            }

            if (chkSSL.Checked)
            {
                // The SSL checkbox maps to the Encryption flag.
                authTypes |= AuthenticationTypes.Encryption;
            }

            if (chkReadOnlyServer.Checked)
            {
                authTypes |= AuthenticationTypes.ReadonlyServer;
            }

            if (chkAnonymous.Checked)
            {
                authTypes |= AuthenticationTypes.Anonymous;
            }

            if (chkFastBind.Checked)
            {
                authTypes |= AuthenticationTypes.FastBind;
            }

            if (chkDelegation.Checked)
            {
                authTypes |= AuthenticationTypes.Delegation;
            }

            if (chkServerBind.Checked)
            {
                authTypes |= AuthenticationTypes.ServerBind;
            }

            return authTypes;
        }

        private void ChkNoneCheckedChanged(object sender, EventArgs e)
        {
            UpdateUi();
        }

        /// <summary>
        /// The first block must run before the last two lines, because those read the
        /// chkSecure.Enabled value just set. With None checked, Secure is disabled, so Signing and
        /// Sealing are disabled too, whatever Secure's checked state is. Only Enabled changes here;
        /// checked values stay as they are.
        /// </summary>
        private void UpdateUi()
        {
            chkSecure.Enabled = !chkNone.Checked;
            chkSSL.Enabled = !chkNone.Checked;
            chkReadOnlyServer.Enabled = !chkNone.Checked;
            chkAnonymous.Enabled = !chkNone.Checked;
            chkFastBind.Enabled = !chkNone.Checked;
            chkDelegation.Enabled = !chkNone.Checked;
            chkServerBind.Enabled = !chkNone.Checked;

            chkSigning.Enabled = chkSecure.Enabled && chkSecure.Checked;
            chkSealing.Enabled = chkSecure.Enabled && chkSecure.Checked;
        }

        /// <summary>
        /// Uses the same formula as the end of UpdateUi, so toggling Secure updates Signing and
        /// Sealing without touching the other checkboxes.
        /// </summary>
        private void ChkSecureCheckedChanged(object sender, EventArgs e)
        {
            chkSigning.Enabled = chkSecure.Enabled && chkSecure.Checked;
            chkSealing.Enabled = chkSecure.Enabled && chkSecure.Checked;
        }

        private void ChBoxFromGroupsCheckedChanged(object sender, EventArgs e)
        {
            // Disabling the box goes with ValidateSettings skipping the member-of check while
            // FromGroups is checked.
            txtboxMemberOfAttr.Enabled = !chkFromGroups.Checked;
        }

        /// <summary>
        /// LoadSettings also calls this with a null sender, so the method relies only on the
        /// checkbox state and not on its arguments.
        /// </summary>
        private void CheckBoxEnablePageSize_CheckedChanged(object sender, EventArgs e)
        {
            Boolean turnedOn = checkEnableResultsPaging.Checked;
            
            textPageSize.Enabled = turnedOn;
            textSizeLimit.Enabled = turnedOn;
        }

        private void TextBoxPageSize_TextChanged(object sender, EventArgs e)
        {
            uint tmpInt;
            String newValueText = textPageSize.Text;
            // Any text that is not a uint, including an empty box, is replaced by the last
            // accepted text. For example, "100" is accepted, and typing "100a" restores "100". The
            // reassignment fires this handler again with "100", which parses and is stored again.
            if (!uint.TryParse(newValueText, out tmpInt))
            {
                textPageSize.Text = _pageSizeTmp;
                return;
            }
            _pageSizeTmp = newValueText;
        }

        private void TextBoxSizeLimit_TextChanged(object sender, EventArgs e)
        {
            uint tmpInt;
            String newValueText = textSizeLimit.Text;
            // Same rollback rule as TextBoxPageSize_TextChanged, applied to the size limit box and
            // _sizeLimitTmp.
            if (!uint.TryParse(newValueText, out tmpInt))
            {
                textSizeLimit.Text = _sizeLimitTmp;
                return;
            }
            _sizeLimitTmp = newValueText;
        }
        #endregion
    }
}
