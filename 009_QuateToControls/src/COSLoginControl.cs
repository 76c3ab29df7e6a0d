using System;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using QuateTo.Tools.Authentication;

namespace QuateTo.Controls
{
    /// <summary>
    ///     Represents authentication information set for particular Sso provider
    ///     (Previously entered authentication info is saved when user changes authentication provider to other)
    /// </summary>
    internal struct AuthenticationInfo
    {
        /// <summary>
        /// Held by value in providerUserSettings, so an entry is changed by removing it and adding
        /// a new one, never by editing a copy.
        /// </summary>
        public string Name;
        public string Password;
        public bool SavePassword;

        /// <summary>
        ///     Creates structure with provided values
        /// </summary>
        /// <param name="name">Name</param>
        /// <param name="password">Password</param>
        /// <param name="savePassword">Information about should password be saved after login</param>
        public AuthenticationInfo(string name, string password, bool savePassword)
        {
            Name = name;
            Password = password;
            SavePassword = savePassword;
        }
    }

    /// <summary>
    ///     User control for authentication process
    /// </summary>
    public partial class COSLoginControl : UserControl
    {
        /// <summary>
        /// Last values entered per provider, keyed by ProviderType; the basic provider uses
        /// Guid.Empty. Filled from saved credentials and from whatever the boxes held when the user
        /// switched away.
        /// </summary>
        private readonly Dictionary<Guid, AuthenticationInfo> providerUserSettings =
            new Dictionary<Guid, AuthenticationInfo>();
        private string appName;
        private AuthenticationCredentials currentCredentials;
        /// <summary>
        /// Provider whose values the boxes currently hold. cbAuthentication_SelectedIndexChanged
        /// stores them under this key before loading the newly selected one.
        /// </summary>
        private COSLoginControlProvider previousProvider;
        private bool readOnly;
        private string repUniqueName;
        private System.Globalization.CultureInfo _culture = null;
        private ResourceManager _resourceManager = null;
        /// <summary>
        /// Set by the mouse-down handlers when UsedByCom is on, so the next FocusFirstControl or
        /// FocusLastControl call leaves the clicked control focused; that call resets it.
        /// </summary>
        private bool m_OverrideFocusSwitch =false;
        /// <summary>
        /// False only after a failed ValidateAuthInfo; while false, editing the name or switching
        /// provider clears the error icons.
        /// </summary>
        private bool validAuthInfo = true;

        #region public members

        /// <summary>
        /// This member is used for compatibility between Interface Conrol and new User Control.
        /// </summary>
        public bool UsedByCom{get;set;}
        /// <summary>
        /// Create control with default values
        /// </summary>
        public COSLoginControl()
        {
            appName = String.Empty;
            InitializeComponent();
            ShowSavePassword = true;
            
            AutomaticLogin = true;
            // Only the basic provider is listed and no saved credentials are read, so
            // CurrentCredentials returns null until an InitializeProviders overload runs.
            FillCosProviderOnly();
        }


        /// <summary>
        /// Create new control with settings for the given application.
        /// </summary>
        /// <param name="applicationName">Name of application.</param>
        public COSLoginControl(string applicationName)
        {
            appName = applicationName;
            InitializeComponent();
            ShowSavePassword = true;
            AutomaticLogin = true;
            FillCosProviderOnly();
        }

        /// <summary>
        ///     Create new control with settings for the given application and providers.
        /// </summary>
        /// <param name="applicationName">Name of application which control will attach to.Use this param if you want to 
        /// work with saved authentication settings in registry</param>
        /// <param name="repositoryUniqueName">Repository id.Use this param if you want to 
        /// work with saved authentication settings in registry</param>
        /// <param name="providers">
        ///     Information about sso authentication providers for which this application is enable to login.
        ///     All provider informations are represent as collection of COSLoginControlProvider objects.
        /// </param>
        public COSLoginControl(string applicationName, string repositoryUniqueName, COSLoginControlProviders providers = null)
        {
            AutomaticLogin = true;
            // appName must be set before InitializeProviders, which returns at once when it is
            // null or empty and leaves the provider list empty.
            appName = applicationName;
            InitializeComponent();
            InitializeProviders(repositoryUniqueName, providers);
        }


        /// <summary>
        /// Initialize control with custom providers
        /// </summary>
        /// <param name="repositoryUniqueName">Repository I of ab object</param>
        /// <param name="providers">
        ///     Information about sso authentication providers for which this application is enable to login.
        ///     All provider informations are represent as collection of COSLoginControlProvider objects.
        /// </param>
        public void InitializeProviders(string repositoryUniqueName, COSLoginControlProviders providers=null)
        {
            // This overload reads saved settings keyed by the application name, so it does nothing
            // without one; the credentials overload covers that case.
            if (String.IsNullOrEmpty(appName))
            {
                return;
            }

            // ClearAll must come first: it empties providerUserSettings, which
            // CreateCredentialsFromRegistry then refills.
            ClearAll();
            // Set before CreateCredentialsFromRegistry, which passes it to
            // AuthenticationCredentials.
            repUniqueName = repositoryUniqueName;
            currentCredentials = CreateCredentialsFromRegistry();
            // Filled last so the resulting selection change loads the boxes from the entries
            // remembered above.
            FillProviders(providers);
        }

        /// <summary>
        /// Initialize control with loaded/provided credentials
        /// </summary>
        /// <param name="credentials">Authentication information needed for login</param>
        /// <param name="providers">
        ///     Information about sso authentication providers for which this application is enable to login.
        ///     All provider informations are represent as collection of COSLoginControlProvider objects.
        /// </param>
        public void InitializeProviders(AuthenticationCredentials credentials, COSLoginControlProviders providers=null)
        {
            // Only for controls without an application name; with one, these credentials are
            // ignored and the other overload must be used.
            if (!String.IsNullOrEmpty(appName))
            {
                return;
            }

            ClearAll();
            currentCredentials = credentials;
            // Remembered before FillProviders so the provider they name is shown with their
            // values.
            RememberCredentials(credentials);
            FillProviders(providers);
        }
        /// <summary>
        /// Fill credentials with saved information (information saved in registry)
        /// </summary>
        /// <returns>Object with saved credentials</returns>
        public AuthenticationCredentials ReloadSavedCredentials()
        {
            // Requires currentCredentials set by an InitializeProviders overload. Load's result is
            // not checked; the entry is replaced with whatever the object holds afterwards.
            currentCredentials.Load();
            RememberCredentials(currentCredentials);
            // No change when the saved provider type is not in the list.
            SelectAuthenticationProvider(currentCredentials.SsoProviderType);
            return currentCredentials;
        }
        /// <summary>
        /// Sets first control to receive input focus.
        /// </summary>
        public void FocusFirstControl()
        {
            // Skipped once after a mouse click placed focus, so the click is not overridden.
            if (!m_OverrideFocusSwitch)
            {
                cbAuthentication.Focus();
            }
            else
                m_OverrideFocusSwitch = false;
        }

        /// <summary>
        /// Sets last control to receive input focus.
        /// </summary>
        public void FocusLastControl()
        {
            if (!m_OverrideFocusSwitch)
            {
                // The checkbox is disabled for providers without a password, so focus falls back
                // to the password box.
                if (chbSavePwd.Enabled)
                {
                    chbSavePwd.Focus();
                }
                else
                {
                    tbPassword.Focus();
                }
            }
            else
                m_OverrideFocusSwitch = false;

        }

        public void FocusUserName()
        {
            tbName.Focus();
        }

        /// <summary>
        ///     Check for valid authentication information.
        /// </summary>
        /// <returns>True if information is valid,false in all other cases</returns>
        public bool ValidateAuthInfo()
        {
            // Only the provider and, when the provider takes one, the user name are checked; an
            // empty password passes.
            ClearErrorProvider();

            if (SelectedSsoProvider == null)
            {
                errorProvider.SetError(cbAuthentication, Strings.Msg_SelectSsoProvider);
                validAuthInfo = false;
                return false;
            }
            // UserName is trimmed, so a name of only spaces counts as empty.
            if (UserName == string.Empty && SelectedSsoProvider.EnableUserName)
            {
                errorProvider.SetError(tbName, Strings.Msg_EmptyUsername);
                validAuthInfo = false;
                return false;
            }
            validAuthInfo = true;
            return true;
        }

        /// <summary>
        ///     Set|Get readonly state of controls
        /// </summary>
        public bool ReadOnly
        {
            get { return readOnly; }
            set
            {
                readOnly = value;
                cbAuthentication.Enabled = !value;
                var currentProvider = (COSLoginControlProvider)cbAuthentication.SelectedItem;
                // Fields the selected provider disables stay disabled when ReadOnly is cleared.
                if (currentProvider != null && currentProvider.EnableUserName)
                {
                    tbName.Enabled = !value;
                }
                if (currentProvider != null && currentProvider.EnablePassword)
                {
                    tbPassword.Enabled = !value;
                    chbSavePwd.Enabled = !value;
                }
            }
        }

        /// <summary>
        /// Property returns CombBox provider element's Left property.It is used for
        /// CommonAuthentication dialog and works in combination with Inputwidth property.
        /// </summary>
        public int InputControlLeft
        {
            get { return cbAuthentication.Left; }
        }


        /// <summary>
        /// Property returns CombBox provider element's Width property.It is used for
        /// CommonAuthentication dialog and works in combination with InputControlLeft property.
        /// </summary>
        public int InputWidth
        {
            get { return cbAuthentication.Width; }
        }

        /// <summary>
        ///     Gets|Sets name portion in authentication credentials
        /// </summary>
        public string UserName
        {
            // Trimmed on read; CurrentCredentials stores the untrimmed box text instead.
            get { return tbName.Text.Trim(); }
            set
            {
                tbName.Text = value;
            }
        }

        /// <summary>
        ///     Gets|Sets password portion in authentication credentials
        /// </summary>
        public string Password
        {
            get { return tbPassword.Text.Trim(); }
            set { tbPassword.Text = value; }
        }

        /// <summary>
        ///     Show|Hide savepassword checkbox
        /// </summary>
        public bool ShowSavePassword
        {
            get { return chbSavePwd.Visible; }
            set { chbSavePwd.Visible = value; }
        }

        /// <summary>
        ///     Get|Set value which determines whether password should be saved or not
        /// </summary>
        public bool SavePassword
        {
            get { return chbSavePwd.Checked; }
            set
            {
                // A provider without a password always reports SavePassword as true.
                // PasswordEnabled reads tbPassword.Enabled, which WinForms also reports as false
                // while any parent is disabled.
                chbSavePwd.Checked = PasswordEnabled ? value : true;
            }
        }

        /// <summary>
        ///     Provide information for an authentication credentials of the current selected provider
        /// </summary>
        /// <returns>
        ///     AuthenticationCredentials object complies with last user changes in authentication controls (username/password)
        ///     and current selected authentication provider.
        /// </returns>
        public AuthenticationCredentials CurrentCredentials
        {
            get
            {
                COSLoginControlProvider currentProvider = SelectedSsoProvider;
                if (currentProvider != null && currentCredentials != null)
                {
                    // Guid.Empty marks the basic provider added by FillCosProviderOnly and maps to
                    // BasicAuthentication; every other provider maps to CustomAuthentication.
                    currentCredentials.SsoProviderType = currentProvider.ProviderType;
                    currentCredentials.Authentication = currentProvider.ProviderType == Guid.Empty
                        ? AuthenticationType.BasicAuthentication
                        : AuthenticationType.CustomAuthentication;
                    currentCredentials.UserName = tbName.Text;
                    currentCredentials.SavePassword = SavePassword;
                    currentCredentials.Password = tbPassword.Text;
                    // Automatic login is requested only when the password is also saved.
                    currentCredentials.AutomaticLogin = (SavePassword && AutomaticLogin);
                }
                // Null when no credentials were loaded or passed in, even with a provider
                // selected. Each read writes the box contents into the same object
                // InitializeProviders received.
                return currentCredentials;
            }
        }

        /// <summary>
        ///     Get information about provider which is selected at the moment from available ones
        /// </summary>
        public COSLoginControlProvider SelectedSsoProvider
        {
            get { return cbAuthentication.SelectedItem as COSLoginControlProvider; }
        }

        /// <summary>
        ///     Gets or Sets value which determines whether user should automatically login when 
        ///     application is started and information is saved previously
        /// </summary>
        public bool AutomaticLogin { get; set; }

        public string Culture
        {
            get
            {
                return _culture == null ? null : _culture.Name;
            }

            set
            {
                SetCulture(value);
                Localize();
            }
        }
        #endregion

        #region private members

        private void SetCulture(string culture)
        {
            try
            {
                // A null or unknown name throws ArgumentException or a subclass of it, and the
                // thread's UI culture is used instead, so _culture is never null after this.
                _culture = new System.Globalization.CultureInfo(culture);
            }
            catch (System.ArgumentException)
            {
                _culture = null;
            }
            finally
            {
                if (_culture == null)
                {
                    _culture = System.Threading.Thread.CurrentThread.CurrentUICulture;
                }
            }
        }

        private void Localize()
        {
            try
            {
                // Created once and reused for later culture changes.
                if (_resourceManager == null)
                {
                    _resourceManager = new
                       System.Resources.ResourceManager("QuateTo.Controls.COSLoginControl",
                         System.Reflection.Assembly.GetExecutingAssembly());
                }
                // Any failure leaves the labels not yet reached with their previous text.
                lblAuthentication.Text = _resourceManager.GetString("lblAuthentication.Text",_culture);
                lblPassword.Text = _resourceManager.GetString("lblPassword.Text",_culture);
                lblUsername.Text = _resourceManager.GetString("lblUsername.Text", _culture);

                chbSavePwd.Text = _resourceManager.GetString("chbSavePwd.Text", _culture);
            }
            catch (Exception)
            {
                //Fail silently
            }
        }

        private void ClearErrorProvider()
        {
            errorProvider.SetError(cbAuthentication, String.Empty);
            errorProvider.SetError(tbName, String.Empty);
            errorProvider.SetError(tbPassword, String.Empty);
        }

        private void FillProviders(COSLoginControlProviders providers)
        {
            try
            {
                // Replaces the whole list; any failure while adding falls back to the basic
                // provider alone.
                cbAuthentication.Items.Clear();
                if (providers == null || providers.Count == 0)
                {
                    FillCosProviderOnly();
                    return;
                }
                foreach (COSLoginControlProvider provider in providers)
                {
                    cbAuthentication.Items.Add(provider);
                }
                // Selecting index 0 raises the selection event, which loads the boxes for that
                // provider.
                SelectAuthenticationProvider(0);
            }
            catch (Exception)
            {
                FillCosProviderOnly();
            }
            // The saved provider then replaces the first one when it is in the list; otherwise the
            // first stays selected.
            if (currentCredentials != null)
            {
                SelectAuthenticationProvider(currentCredentials.SsoProviderType);
            }
        }

        /// <summary>
        ///     Fill with COS single sing on provider only
        /// </summary>
        private void FillCosProviderOnly()
        {
            cbAuthentication.Items.Clear();
            // Guid.Empty is what CurrentCredentials maps to basic authentication.
            cbAuthentication.Items.Add(new COSLoginControlProvider(
                Strings.BasicAuthentication, Guid.Empty,
                null, true, true, null, null));
            SelectAuthenticationProvider(0);
        }

        private void ClearAll()
        {
            ClearErrorProvider();
            providerUserSettings.Clear();
            cbAuthentication.Items.Clear();
            // Leaves nothing selected, so the handler call below disables both fields.
            SelectAuthenticationProvider(-1);
            ClearAuthorizationInfo();
            // Called directly so the controls reflect the empty selection whether or not the index
            // change raised the event.
            cbAuthentication_SelectedIndexChanged(this, null);
            previousProvider = null;
        }

        private void ClearAuthorizationInfo()
        {
            tbName.Text = string.Empty;
            tbPassword.Text = string.Empty;
            // When the password field is disabled, the SavePassword setter turns this false into
            // true.
            SavePassword = false;
        }

        private void InitializeStateOfControls()
        {
            // With no selection both fields are disabled.
            COSLoginControlProvider selectedItem = SelectedSsoProvider;
            if (selectedItem != null)
            {
                UserNameEnabled = selectedItem.EnableUserName;
                PasswordEnabled = selectedItem.EnablePassword;
            }
            else
            {
                UserNameEnabled = false;
                PasswordEnabled = false;
            }
        }

        private void FillProviderAuthInfo()
        {
            COSLoginControlProvider provider = SelectedSsoProvider;
            if (provider != null)
            {
                // A stored name is restored only for providers that take one; the others show
                // provider.CurrentUserName. The password is restored only when the entry had
                // SavePassword set.
                if (providerUserSettings.Count > 0 && providerUserSettings.ContainsKey(provider.ProviderType))
                {
                    UserName = provider.EnableUserName ? providerUserSettings[provider.ProviderType].Name : provider.CurrentUserName;
                    SavePassword = providerUserSettings[provider.ProviderType].SavePassword;
                    // SavePassword here is the checkbox as just set, which is forced true for
                    // providers without a password.
                    tbPassword.Text = SavePassword ? providerUserSettings[provider.ProviderType].Password : String.Empty;
                }
                else
                {
                    // First visit to a provider: its current user name, no password, box
                    // unchecked.
                    UserName = provider.CurrentUserName;
                    Password = string.Empty;
                    SavePassword = false;
                }
            }
            // Providers without a password always end with the box checked.
            if (!PasswordEnabled)
            {
                SavePassword = true;
            }
        }

        private AuthenticationCredentials CreateCredentialsFromRegistry()
        {
            AuthenticationCredentials registryCredentials = null;

            if (appName != null && !String.IsNullOrEmpty(appName))
            {
                try
                {
                    // Returned even when Load fails, but only successfully loaded values are
                    // remembered. Any exception yields null.
                    registryCredentials = new AuthenticationCredentials(appName, repUniqueName);
                    if (registryCredentials.Load())
                    {
                        RememberCredentials(registryCredentials);
                    }
                }
                catch (Exception)
                {
                    return null;
                }
            }
            return registryCredentials;
        }


        private void RememberCredentials(AuthenticationCredentials credentials)
        {
            if (credentials != null)
            {
                // Removed first because Dictionary.Add throws on a duplicate key; the newest
                // credentials win.
                if (providerUserSettings.ContainsKey(credentials.SsoProviderType))
                {
                    providerUserSettings.Remove(credentials.SsoProviderType);
                }

                var info = new AuthenticationInfo(credentials.UserName, credentials.Password, credentials.SavePassword);
                providerUserSettings.Add(credentials.SsoProviderType, info);
            }
        }
      
        #endregion

        #region UI Controls property

        private bool PasswordEnabled
        {
            get { return tbPassword.Enabled; }
            set
            {
                tbPassword.Enabled = value;
                chbSavePwd.Enabled = value;
                // tbPassword.Enabled is already false here, so the SavePassword setter turns this
                // false into true: a disabled password field leaves the box checked.
                if (!value)
                {
                    SavePassword = false;
                }
            }
        }

        private bool UserNameEnabled
        {
            get { return tbPassword.Enabled; }
            set { tbName.Enabled = value; }
        }

        #endregion

        #region UI Controls events

        private void cbAuthentication_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Error icons from a failed validation do not carry over to another provider.
            if (!validAuthInfo)
            {
                ClearErrorProvider();
            }

            // Remember current authentication info.
            var provider = new AuthenticationInfo(UserName, Password, SavePassword);

            // The boxes still hold the old provider's values, captured above, and are stored under
            // previousProvider before being overwritten. Nothing is stored on the first selection
            // or right after ClearAll.
            if (previousProvider != null)
            {
                if (providerUserSettings.ContainsKey(previousProvider.ProviderType))
                {
                    providerUserSettings.Remove(previousProvider.ProviderType);
                }
                providerUserSettings.Add(previousProvider.ProviderType, provider);
            }
            // The provider now shown; its values are saved on the next change.
            previousProvider = SelectedSsoProvider;

            // Init controls state and fill data.
            InitializeStateOfControls();
            FillProviderAuthInfo();
        }

        private void cbAuthentication_MouseDown(object sender, MouseEventArgs e)
        {
            // When UsedByCom is on, the drop-down is opened explicitly after the control takes
            // focus.
            if (UsedByCom && e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                this.Focus();
                cbAuthentication.DroppedDown = true;
            }
        }

        private void tbName_MouseDown(object sender, MouseEventArgs e)
        {
            if (UsedByCom)
            {
                if (e.Button == System.Windows.Forms.MouseButtons.Left || e.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    tbName.Focus();
                    m_OverrideFocusSwitch = true;
                }
            }
        }

        private void tbPassword_MouseDown(object sender, MouseEventArgs e)
        {
            if (UsedByCom)
            {
                if (e.Button == System.Windows.Forms.MouseButtons.Left || e.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    tbPassword.Focus();
                    m_OverrideFocusSwitch = true;
                }
            }
        }

        private void chbSavePwd_MouseDown(object sender, MouseEventArgs e)
        {
            if (UsedByCom)
            {
                if (e.Button == System.Windows.Forms.MouseButtons.Left || e.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    chbSavePwd.Focus();
                    m_OverrideFocusSwitch = true;
                }
            }
        }


        private void tbName_TextChanged(object sender, EventArgs e)
        {
            // Edits clear error icons only after a failed validation.
            if (!validAuthInfo)
            {
                ClearErrorProvider();
            }
        }
        #endregion

        #region UI Controls manipulation

        private void SelectAuthenticationProvider(int index)
        {
            // -1 clears the selection.
            cbAuthentication.SelectedIndex = index;
        }

        /// <summary>
        ///     Select authentication provider in combobox control
        /// </summary>
        /// <param name="guid">Guid of the provider</param>
        private void SelectAuthenticationProvider(Guid guid)
        {
            // No match leaves the current selection unchanged and raises no selection event.
            foreach (COSLoginControlProvider provider in cbAuthentication.Items)
            {
                if (provider.ProviderType == guid)
                {
                    cbAuthentication.SelectedItem = provider;
                    return;
                }
            }
        }

        #endregion
    }
}
