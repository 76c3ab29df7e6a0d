/*
 * Wraps a COSLoginControl in a COM-visible Windows Forms user control so COM hosts can show a
 * login form, read and set its fields, and get an SSO login ticket. The COM registration functions
 * add the registry keys a container needs to treat the class as a control, and the unregister
 * function removes them. Callers first hand over credentials with LoadValues, then fill the
 * provider list with Initialize, InitializeDirect or InitializeCosProviderOnly, each of which
 * reads the stored credentials' Internal object. CreateTicket later logs in through the repository
 * name or connection string that those calls stored, together with the saved culture and
 * application context. Nearly every other member forwards to the inner control and returns 0,
 * false or an empty value when it is absent.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Microsoft.Win32;

using QuateTo.Controls;
using QuateTo.Tools;
using QuateTo.Tools.Authentication;
using AlnoLix.Controls;
using AlnoLix.ServerLibrary;
using Resources = AlnoLix.Resource;
using AlnoLix.SSO;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using AlnoLix.Tools.SSO;

using System.Diagnostics;

using Strings2 = AlnoLix.Resource.Strings_Controls;
using AlnoLix_ComTree60;

namespace TelteVo
{
    /// <summary>
    /// COM clients see the implicit values in declaration order: BasicAuthentication is 0 and
    /// CustomAuthentication is 1.
    /// </summary>
    [ComVisible(true)]
    public enum EAuthenticationGroupType
    {
        BasicAuthentication,
        CustomAuthentication,
    }

    /// <summary>
    /// Values are numbered implicitly, so COM clients see Mini as 0, Large as 1 and Full as 2.
    /// </summary>
    [ComVisible(true)]
    public enum DumpFileType
    {
        Mini,
        Large,
        Full,
    }
    /// <summary>
    /// COM implementation of LoginControl
    /// </summary>

    [
        Guid("13F9ECE6-65DA-4202-BD4F-A62ACBC968FC"),
        ComVisible(true),
        Description("Login control"),
        ClassInterface(ClassInterfaceType.AutoDual),
        ProgId("TelteVo.LoginControl"),
    ]
    public class LoginControl : System.Windows.Forms.UserControl
    {
        #region Controls

        /// <summary>
        /// Host panel for the inner login control; InitializeComponent creates it, and
        /// InitializeLoginControl fills it.
        /// </summary>
        private Panel pnlCOSLoginControl;

        #endregion Controls


        #region Local Variables

        /// <summary>
        /// Inner control that does the real work; the members below forward to it.
        /// </summary>
        private COSLoginControl m_COSLoginControl;
        #region AuthenticationCredential



        /// <summary>
        /// Set only by LoadValues; the Initialize methods read its Internal object, and SaveValues
        /// falls back to it when given null.
        /// </summary>
        private AuthenticationCredentials m_AuthenticationCredentials;

        #endregion AuthenticationCredential

        /// <summary>
        /// Set by Initialize; CreateTicket checks it before the connection string, so a non-null
        /// value always selects the repository login path.
        /// </summary>
        private string m_RepositoryName;

        /// <summary>
        /// Set by InitializeDirect; CreateTicket uses it only while no repository name has been
        /// stored.
        /// </summary>
        private string m_ConnectionString;
        /// <summary>
        /// Changed only in the MsSql and Oracle branches of InitializeDirect; otherwise it keeps
        /// its earlier or default value.
        /// </summary>
        private DatabaseProviderType m_DatabaseProviderType;

        /// <summary>
        /// Makes ShowAccessKeys send its keystrokes only once for each instance.
        /// </summary>
        private bool m_AccessKeysShown;

        /// <summary>
        /// Disposed in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.Container components;

        #endregion Local Variables



        #region ComRegistration

        /// <summary>
        /// Called when the object class gets registered into the COM system.
        /// </summary>
        /// <param name="t">Type object, the one which gets registered in the COM system.</param>
        [ComRegisterFunction]
        private static void ComRegister(Type t)
        {
            // Guid.ToString() gives the hyphenated form without braces, so the braces are added
            // here to build a key such as CLSID\{13f9ece6-65da-4202-bd4f-a62acbc968fc}.
            string subkey = @"CLSID\{" + t.GUID.ToString() + @"}";
            // Opens the class key for writing; this relies on the standard class registration
            // having created it before this function runs.
            using (RegistryKey regKey = Registry.ClassesRoot.OpenSubKey(subkey, true))
            {
                RegistryKey key;

                // Only the presence of the Control subkey matters, so the handle is closed at
                // once.
                regKey.CreateSubKey("Control").Close();

                // Stores the fixed MiscStatus default value as a string.
                key = regKey.CreateSubKey("MiscStatus");
                try
                {
                    key.SetValue(null, "131457");
                }
                finally
                {
                    // Releases the subkey handle even when SetValue throws; the same pattern is
                    // repeated for each subkey below.
                    if (key != null)
                    {
                        ((IDisposable)key).Dispose();
                    }
                }

                key = regKey.CreateSubKey("TypeLib");
                try
                {
                    // The "B" format writes the type library GUID with braces, for example
                    // {xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx}.
                    Guid typeLibrary = Marshal.GetTypeLibGuidForAssembly(t.Assembly);
                    key.SetValue(null, typeLibrary.ToString("B"));
                }
                finally
                {
                    if (key != null)
                    {
                        ((IDisposable)key).Dispose();
                    }
                }

                key = regKey.CreateSubKey("Version");
                try
                {
                    Version version = t.Assembly.GetName().Version;
                    String sver = String.Format("{0}.{1}", version.Major, version.Minor);
                    if (sver == "0.0")
                    {
                        sver = "1.0";
                    }
                    key.SetValue(null, sver);
                }
                finally
                {
                    if (key != null)
                    {
                        ((IDisposable)key).Dispose();
                    }
                }
            }
        }
        /// <summary>
        /// Called when the object is unregistered from the COM system.
        /// </summary>
        /// <param name="t">Type object of the registered object.</param>
        [ComUnregisterFunction]
        private static void ComUnregister(Type t)
        {
            string subkey = @"CLSID\{" + t.GUID.ToString() + @"}";
            // Removes the whole CLSID key, including the Control, MiscStatus, TypeLib and Version
            // subkeys that ComRegister added.
            Registry.ClassesRoot.DeleteSubKeyTree(subkey);
        }
        #endregion ComRegistration


        /// <summary>
        /// Constructor
        /// </summary>
        public LoginControl()
        {
            // Dieser Aufruf ist für den Windows Form-Designer erforderlich.
            InitializeComponent();

            // Must run after InitializeComponent because it adds the inner control to
            // pnlCOSLoginControl, which InitializeComponent creates.
            InitializeLoginControl();
        }

        /// <summary>
        /// Overwritten by each Initialize method and copied into SSOAuthentication.Culture by
        /// CreateTicket.
        /// </summary>
        private string m_Culture = string.Empty;
        /// <summary>
        /// Starts empty and is normalised in InitializeApplicationContext, so CreateTicket never
        /// passes null to Login.
        /// </summary>
        private string m_AppContext = string.Empty;

        private void InitializeLoginControl()
        {
            // The inner control fills the panel and is flagged as hosted through COM before it is
            // added.
            m_COSLoginControl = new QuateTo.Controls.COSLoginControl();
            m_COSLoginControl.Dock = DockStyle.Fill;
            m_COSLoginControl.UsedByCom = true;
            this.pnlCOSLoginControl.Controls.Add(m_COSLoginControl);
        }

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose; the base call then
            // disposes the child controls.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Designer generated Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LoginControl));
            this.pnlCOSLoginControl = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // pnlCOSLoginControl
            // 
            this.pnlCOSLoginControl.AccessibleDescription = resources.GetString("pnlCOSLoginControl.AccessibleDescription");
            this.pnlCOSLoginControl.AccessibleName = resources.GetString("pnlCOSLoginControl.AccessibleName");
            this.pnlCOSLoginControl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pnlCOSLoginControl.Anchor")));
            this.pnlCOSLoginControl.AutoScroll = ((bool)(resources.GetObject("pnlCOSLoginControl.AutoScroll")));
            this.pnlCOSLoginControl.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("pnlCOSLoginControl.AutoScrollMargin")));
            this.pnlCOSLoginControl.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("pnlCOSLoginControl.AutoScrollMinSize")));
            this.pnlCOSLoginControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlCOSLoginControl.BackgroundImage")));
            this.pnlCOSLoginControl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pnlCOSLoginControl.Dock")));
            this.pnlCOSLoginControl.Enabled = ((bool)(resources.GetObject("pnlCOSLoginControl.Enabled")));
            this.pnlCOSLoginControl.Font = ((System.Drawing.Font)(resources.GetObject("pnlCOSLoginControl.Font")));
            this.pnlCOSLoginControl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pnlCOSLoginControl.ImeMode")));
            this.pnlCOSLoginControl.Location = ((System.Drawing.Point)(resources.GetObject("pnlCOSLoginControl.Location")));
            this.pnlCOSLoginControl.Name = "pnlCOSLoginControl";
            this.pnlCOSLoginControl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pnlCOSLoginControl.RightToLeft")));
            this.pnlCOSLoginControl.Size = ((System.Drawing.Size)(resources.GetObject("pnlCOSLoginControl.Size")));
            this.pnlCOSLoginControl.TabIndex = ((int)(resources.GetObject("pnlCOSLoginControl.TabIndex")));
            this.pnlCOSLoginControl.Text = resources.GetString("pnlCOSLoginControl.Text");
            this.pnlCOSLoginControl.Visible = ((bool)(resources.GetObject("pnlCOSLoginControl.Visible")));
            // 
            // LoginControl
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.pnlCOSLoginControl);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "LoginControl";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.ResumeLayout(false);

        }

        #endregion

        #region Internal Functions

        /// <summary>
        /// Initialize the application context with the Application Conditional Credentials.
        /// </summary>
        /// <param name="applicationContext">The combination of 'app name=password' is defined by the applicase 'app name'. Invalid definitions are ignored. usage: 'app1 name=password;app2 name=password'</param>
        [
            Description("Set the optional appliation context definition. It can contain also several application context definitions."
                + "If set the calculation of inherited permissions will take the application conditional permissions into account."
                + "The combination of 'app name=password' is defined by the applicase 'app name'. Invalid definitions are ignored. usage: 'app1 name=password;app2 name=password'"),
            DispId(1610744224),
        ]
        public void InitializeApplicationContext(string applicationContext)
        {
            // A null argument is stored as an empty string, which clears any earlier context.
            m_AppContext = applicationContext;
            if (m_AppContext == null)
            {
                m_AppContext = string.Empty;
            }
        }
        /// <summary>
        /// The getter returns false no matter what was set, and the setter discards its value.
        /// </summary>
        public bool ShowOnlyDorverenProviderIfRegisterred
        {
            [Description("gets or sets the bool parameter whether Dorveren SSO Auhentication provider will be the only one in the list of authentication types but only in case of that the Dorveren SSO provider has been registerred to the database.")]
            [DispId(1610744205)]
            get
            {
                return false;
            }
            set
            {
            }
        }

        /// <summary>
        /// Initialize the list of available authentication system providers
        /// by using the RepositoryName.
        /// </summary>
        /// <param name="repositoryName">short name of the Calc server repository</param>
        [
            Description("Initialize the list of available authentication system providers by using repository name."),
            DispId(1610744174),
        ]
        public void Initialize(string repositoryName, string culture)
        {
            // Storing a repository name makes CreateTicket take the repository path, even if
            // InitializeDirect was called before.
            m_RepositoryName = repositoryName;
            m_Culture = culture;

            if (m_COSLoginControl != null)
            {
                // A short-lived SSOAuthentication loads the providers for the given culture. The
                // using block disposes it once the list and the stored credentials have been
                // passed to the inner control.
                using (SSOAuthentication ssoAuthentication = new SSOAuthentication(repositoryName))
                {
                    COSLoginControlProviders cosLoginControlProviders = ssoAuthentication.GetCOSLoginControlProviders(culture);
                    m_COSLoginControl.InitializeProviders(m_AuthenticationCredentials.Internal, cosLoginControlProviders);
                }

            }
        }

        /// <summary>
        /// Initialize the list of available authentication system providers
        /// by using the ConnectionString.
        /// </summary>
        /// <param name="ConnectionString">connection string to the calc server database</param>
        /// <param name="ProviderType">database provider type - supported types: MsSql, Oracle</param>
        [
            Description("Initialize the list of available authentication system providers by using connectionstring."),
            DispId(1610744175),
        ]
        public void InitializeDirect(string ConnectionString, EDatabaseProviderType ProviderType, string culture)
        {
            // The connection string is stored even for an unsupported provider type; in that case
            // the default branch does nothing else.
            m_ConnectionString = ConnectionString;
            m_Culture = culture;

            if (m_COSLoginControl != null)
            {
                SSOAuthentication ssoAuthentication = null;
                COSLoginControlProviders cosLoginControlProviders = null;
                // Each supported value maps the public EDatabaseProviderType to the internal
                // DatabaseProviderType and reads the provider list through a property, without
                // passing the culture.
                switch (ProviderType)
                {
                    case EDatabaseProviderType.MsSql:
                        m_DatabaseProviderType = DatabaseProviderType.MsSql;
                        using (ssoAuthentication = new SSOAuthentication(ConnectionString, DatabaseProviderType.MsSql))
                        {
                            cosLoginControlProviders = ssoAuthentication.COSLoginControlProviders;
                            m_COSLoginControl.InitializeProviders(m_AuthenticationCredentials.Internal, cosLoginControlProviders);
                        }
                        break;
                    case EDatabaseProviderType.Oracle:
                        m_DatabaseProviderType = DatabaseProviderType.Oracle;
                        using (ssoAuthentication = new SSOAuthentication(ConnectionString, DatabaseProviderType.Oracle))
                        {
                            cosLoginControlProviders = ssoAuthentication.COSLoginControlProviders;
                            m_COSLoginControl.InitializeProviders(m_AuthenticationCredentials.Internal, cosLoginControlProviders);
                        }
                        break;
                    // Any other provider type leaves the provider list untouched.
                    default:
                        break;
                }

            }
        }

        /// <summary>
        /// Initialize the list of available authentication system providers
        /// by using the ConnectionString only with build in basic authentication..
        /// </summary>
        [
            Description("Initialize only the build in basic authentication system."),
            DispId(1610744176),
        ]
        public void InitializeCosProviderOnly(string culture)
        {
            // Only the culture is stored; no repository name or connection string is set here.
            m_Culture = culture;

            if (m_COSLoginControl != null)
            {
                // Passes null as the provider collection, just as LoadValues does.
                m_COSLoginControl.InitializeProviders(m_AuthenticationCredentials.Internal, null);
            }
        }
        #endregion Internal Functions

        #region Authentication

        /// <summary>
        /// Clones a copy of the AuthenticationCredentials object and save the current values 
        /// of the user control to the copy
        /// </summary>
        /// <param name="credentials">credentials carried from outside to save the current values if not equals null</param>
        /// <returns>a clone of the input credentials with already saved current values</returns>
        [
            Description("Save the current values of the user control to a copy of the AuthenticationCredentials object"),
            DispId(1610744177),
        ]
        public AuthenticationCredentials SaveValues(AuthenticationCredentials credentials)
        {
            // Without an inner control there is nothing to save, so the method returns null.
            if (m_COSLoginControl != null)
            {
                // User-entered fields (automatic login, password, save-password flag, provider
                // type, user name) come from the inner control. Context fields (application,
                // repository, group, project, subproject) come from the credentials argument.
                QuateTo.Tools.Authentication.AuthenticationCredentials currentCredentials = m_COSLoginControl.CurrentCredentials;
                AuthenticationCredentials resultedCredentials;
                // A null argument falls back to the credentials stored by LoadValues.
                if (credentials == null)
                    credentials = m_AuthenticationCredentials;
                // Fills a new object, so the credentials passed in are not modified.
                resultedCredentials = new AuthenticationCredentials();
                // Initialize receives the application and repository names before the other fields
                // are copied.
                resultedCredentials.Initialize(credentials.ApplicationName, credentials.RepositoryName);
                resultedCredentials.AuthenticationGroup = credentials.AuthenticationGroup;
                resultedCredentials.AutomaticLogin = currentCredentials.AutomaticLogin;
                resultedCredentials.Password = currentCredentials.Password;
                resultedCredentials.ProjectGuid = credentials.ProjectGuid;
                resultedCredentials.ProjectName = credentials.ProjectName;
                resultedCredentials.SavePassword = currentCredentials.SavePassword;
                resultedCredentials.SsoProviderType = currentCredentials.SsoProviderType;
                resultedCredentials.SubProjectGuid = credentials.SubProjectGuid;
                resultedCredentials.SubProjectName = credentials.SubProjectName;
                resultedCredentials.UserName = currentCredentials.UserName;

                return resultedCredentials;
            }

            return null;
        }

        /// <summary>
        /// Loads the last recently saved values
        /// </summary>
        /// <param name="credentials"></param>
        [
            Description("Load the last recently saved values"),
            DispId(1610744178),
        ]
        public void LoadValues(AuthenticationCredentials credentials)
        {
            // Keeps the given object; the Initialize methods and SaveValues use it later.
            m_AuthenticationCredentials = credentials;

            // Load also the last stored values to the panels
            if (m_COSLoginControl != null)
            {
                // Pushes the loaded values into the inner control's panels without a provider
                // list.
                m_COSLoginControl.InitializeProviders(credentials.Internal, null);
            }

        }

        /// <summary>
        /// Validates the entered authentication information.
        /// </summary>
        /// <param name="errorMessage">Message which should be displayed on the UserName panel.</param>
        [
            Description("Show a specific error message on the user name now."),
            DispId(1610744179),
        ]
        public void ShowUserNameErrorProvider(string errorMessage)
        {
            // Runs the inner control's validation of the entered authentication data.
            if (m_COSLoginControl != null)
            {
                m_COSLoginControl.ValidateAuthInfo();
            }
        }

        /// <summary>
        /// Validates the entered authentication information.
        /// </summary>
        [
            Description("Clear all the error provider messages."),
            DispId(1610744180),
        ]
        public void ClearErrorProvider()
        {
            // Runs the same validation of the entered data as ShowUserNameErrorProvider.
            if (m_COSLoginControl != null)
            {
                m_COSLoginControl.ValidateAuthInfo();
            }
        }

        /// <summary>
        /// Returns a textual ticket, if the credentials are valid, otherwise an exception will be thrown.
        /// </summary>
        [
            Description("A textual ticket is returnd, if the credentials are valid, other wise an exception will be thrown."),
            DispId(1610744181),
        ]
        public string CreateTicket()
        {
            // These locals are declared outside the try so the catch and finally blocks can use
            // them.
            SSOAuthentication ssoAuthentication = null;
            string result = string.Empty;
            bool errorParseUnlocking = false;
            string userNameUnlocking;
            AuthenticationCredentials cos = null;

            try
            {
                if (m_COSLoginControl != null)
                {
                    // The repository path takes precedence; the connection path is tried only when
                    // no repository name is stored.
                    if (m_RepositoryName != null)
                    {
                        ssoAuthentication = new SSOAuthentication(m_RepositoryName);
                        ssoAuthentication.Culture = m_Culture;

                        cos = new AuthenticationCredentials();
                        // Wraps the inner control's current credentials in a fresh
                        // AuthenticationCredentials object.
                        cos.Internal = m_COSLoginControl.CurrentCredentials;

                        // Login receives the current credentials and the application context, and
                        // its returned string becomes the ticket.
                        result = ssoAuthentication.Login(cos.Internal, m_AppContext);

                    }
                    else
                    {
                        if (m_ConnectionString != null)
                        {
                            // Uses the provider type recorded by InitializeDirect.
                            ssoAuthentication = new SSOAuthentication(m_ConnectionString, m_DatabaseProviderType);
                            ssoAuthentication.Culture = m_Culture;

                            cos = new AuthenticationCredentials();
                            cos.Internal = m_COSLoginControl.CurrentCredentials;

                            result = ssoAuthentication.Login(cos.Internal, m_AppContext);

                        }
                    }
                }
            }
            catch (SSOSecurityValidatorException exp)
            {
                // For security validation failures, LoginValidator receives the exception,
                // credentials and authentication object. It may replace result through the ref
                // parameter. Other exceptions propagate after the finally block.
                LoginValidator.Validate(exp, cos.Internal, ssoAuthentication, ref result, out userNameUnlocking, out errorParseUnlocking);
            }
            finally
            {
                // Runs after a successful login and after a handled validation failure; a
                // non-empty result means a ticket is available to inspect.
                if (result.Length > 0)
                {
                    AuthenticationTicket ticket = TicketFormatter.Deserialize(result);
                    // A remaining password lifetime of 5 or less triggers a warning. For example,
                    // 3 is shown as 3, while 0 is shown as " < 1".
                    if (ticket.PasswordLifeTime <= 5 && ticket.PasswordLifeTime < 99999)
                    {
                        if (ticket.PasswordLifeTime == 0)
                            CommonBox.ShowWarning(Strings2.Title_PasswordLifeTime, string.Format(Strings2.Sso_PasswordWillExpireLong, " < 1"), null);
                        else
                            CommonBox.ShowWarning(Strings2.Title_PasswordLifeTime, string.Format(Strings2.Sso_PasswordWillExpireLong, ticket.PasswordLifeTime), null);
                    }
                }

                // Disposed here so the object is released on every path, including exceptions.
                if (ssoAuthentication != null)
                    ssoAuthentication.Dispose();
            }

            // Empty when there is no inner control or when neither a repository name nor a
            // connection string has been stored.
            return result;
        }
        #endregion Authentication

        #region public Properties
        #region Input Controls

        /// <summary>
        /// Gets the distance, in pixels, between the left edge of the authentication
        /// control and the left edge of its container's client area.
        /// </summary>
        public int InputControlLeft
        {
            [
                Description("Gets the distance, in pixels, between the left edge of the authentication control and the left edge of its container's client area."),
                DispId(1610744182),
            ]
            get
            {
                // Returns 0 when the inner control is absent.
                if (m_COSLoginControl != null)
                {
                    return m_COSLoginControl.InputControlLeft;
                }
                return 0;
            }
        }

        /// <summary>
        /// Gets the width, in pixels, of the authentication control.
        /// </summary>
        public int InputControlWidth
        {
            [
                Description("Gets the width, in pixels, of the authentication control."),
                DispId(1610744183),
            ]
            get
            {
                // Returns 0 when the inner control is absent.
                if (m_COSLoginControl != null)
                {
                    return m_COSLoginControl.InputWidth;
                }
                return 0;
            }
        }
        #endregion Input Controls

        /// <summary>
        /// Returns the True value if a name is required for selected authentication system.
        /// </summary>
        public bool IsUserNameRequired
        {
            [
                Description("The property returns true is a name is required for the selected authentication system."),
                DispId(1610744184),
            ]
            get
            {
                // Short-circuits to false when the inner control is absent.
                return m_COSLoginControl != null && m_COSLoginControl.SelectedSsoProvider.EnableUserName;
            }
        }

        /// <summary>
        /// Gets the maximum length of the user name; setting it has no effect.
        /// </summary>
        public int NameMaximumLength
        {
            [
                Description("Gets or sets the maximum length of the user name field."),
                DispId(1610744185),
            ]
            get
            {
                // Always returns the constant 32767, and the setter discards its value.
                return Int16.MaxValue;
            }
            set
            {
            }
        }

        /// <summary>
        /// Gets the maximum length of the password; setting it has no effect.
        /// </summary>
        public int PasswordMaximumLength
        {
            [
                Description("Gets or sets the maximum length of the password field."),
                DispId(1610744187),
            ]
            get
            {
                // Always returns the constant 32767, and the setter discards its value.
                return Int16.MaxValue;
            }
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the user name.
        /// </summary>
        public string UserName
        {
            [
                Description("Gets or sets the user name."),
                DispId(1610744189),
            ]
            get
            {
                // Returns an empty string when the inner control is absent.
                if (m_COSLoginControl != null)
                {
                    return m_COSLoginControl.UserName;
                }
                return string.Empty;
            }
            set
            {
                // The assignment is ignored when the inner control is absent.
                if (m_COSLoginControl != null)
                {
                    this.m_COSLoginControl.UserName = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        public string Password
        {
            [
                Description("Gets or sets the password."),
                DispId(1610744191),
            ]
            get
            {
                // Returns an empty string when the inner control is absent.
                if (m_COSLoginControl != null)
                {
                    return m_COSLoginControl.Password;
                }
                return string.Empty;
            }
            set
            {
                // The assignment is ignored when the inner control is absent.
                if (m_COSLoginControl != null)
                {
                    m_COSLoginControl.Password = value;
                }
            }
        }

        /// <summary>
        /// Shows or hides the save password checkbox
        /// </summary>
        public bool ShowSavePassword
        {
            [
                Description("Shows or hides the save password checkbox"),
                DispId(1610744193),
            ]
            get
            {
                // Reports false when the inner control is absent.
                return m_COSLoginControl != null && m_COSLoginControl.ShowSavePassword;
            }

            set
            {
                // The assignment is ignored when the inner control is absent.
                if (m_COSLoginControl != null)
                {
                    m_COSLoginControl.ShowSavePassword = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the content of the save password checkbox
        /// </summary>
        public bool SavePassword
        {
            [
                Description("Gets or sets the content of the show password checkbox"),
                DispId(1610744195),
            ]
            get
            {
                // Reports false when the inner control is absent.
                return m_COSLoginControl != null && m_COSLoginControl.SavePassword;
            }
            set
            {
                // The assignment is ignored when the inner control is absent.
                if (m_COSLoginControl != null)
                {
                    m_COSLoginControl.SavePassword = value;
                }
            }
        }

        /// <summary>
        /// Gets the current selected authentication system; setting it has no effect.
        /// </summary>
        public System.Guid ProviderType
        {
            [
                Description("Gets or sets the current selected authentication system."),
                DispId(1610744197),
            ]
            get
            {
                // Returns Guid.Empty when the inner control is absent.
                if (m_COSLoginControl != null)
                {
                    return this.m_COSLoginControl.SelectedSsoProvider.ProviderType;
                }
                return System.Guid.Empty;

            }
            // The setter discards its value, so the provider cannot be selected through this
            // property.
            set
            {
            }
        }

        /// <summary>
        /// Gets the current selected authentication system id by string guid; setting it has no effect.
        /// </summary>
        public string ProviderID
        {
            [
                Description("Gets or sets the current selected authentication system id by string guid."),
                DispId(1610744199),
            ]
            get
            {
                if (m_COSLoginControl != null)
                {
                    Guid id = this.m_COSLoginControl.SelectedSsoProvider.ProviderType;
                    // The default "D" format gives lowercase hyphenated digits without braces, for
                    // example 00000000-0000-0000-0000-000000000000 for an empty GUID.
                    return id.ToString();
                }
                Guid emptyId = System.Guid.Empty;
                return emptyId.ToString();
            }
            // The setter discards its value, so the provider cannot be selected through this
            // property.
            set
            {
            }
        }

        /// <summary>
        /// Gets the diplay name of the current selected authentication system provider
        /// </summary>
        public string ProviderDisplayName
        {
            [
                Description("Gets the diplay name of the current selected authentication system provider"),
                DispId(1610744201),
            ]
            get
            {
                if (m_COSLoginControl != null)
                {
                    // Returns the Name of the provider currently selected in the inner control.
                    return this.m_COSLoginControl.SelectedSsoProvider.Name;
                }
                return string.Empty;
            }
        }

        #endregion public Properties

        #region Focus Handling

        /// <summary>
        /// Sets the Focus to the FirstControl inside the LoginControl
        /// </summary>
        [
            Description("Set the Focus to the FirstControl inside the LoginControl"),
            DispId(1610744202),
        ]
        public void FocusFirstControl()
        {
            // Forwards directly to the inner control, with no null check as the other members
            // have.
            m_COSLoginControl.FocusFirstControl();
        }

        /// <summary>
        /// Sets the Focus to the LastControl inside the LoginControl
        /// </summary>
        [
            Description("Set the Focus to the LastControl inside the LoginControl"),
            DispId(1610744203),
        ]
        public void FocusLastControl()
        {
            // Forwards directly to the inner control, with no null check as the other members
            // have.
            m_COSLoginControl.FocusLastControl();
        }

        [
             Description("Shows the AccessKeys of the Controls"),
             DispId(1610744204),
        ]
        public void ShowAccessKeys()
        {
            // After the first call sets m_AccessKeysShown, later calls do nothing.
            if (!m_AccessKeysShown)
            {
                const byte rightAltKey = 0xA5;

                // Focus moves to the first inner control before the keystrokes are sent, so they
                // are sent while the login control has focus.
                m_COSLoginControl.FocusFirstControl();
                SendManualInput sendManualInp = new SendManualInput();

                // Sends two keystrokes for the right Alt key that differ only in the third
                // argument, true and then false.
                sendManualInp.SendKeystroke(rightAltKey, 0, true, false);
                sendManualInp.SendKeystroke(rightAltKey, 0, false, false);
                m_AccessKeysShown = true;
            }
        }

        #endregion Focus Handling
    }
}
