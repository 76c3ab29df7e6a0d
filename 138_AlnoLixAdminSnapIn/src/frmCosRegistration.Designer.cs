using System.Linq;
using System;
using ZalneZa.Common.Extenders;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Globalization;
using AlnoLix.Controls;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using AlnoLix.Admin.SnapIn;
using AlnoLix.Resource;
using QuateTo.Tools;
using QuateTo.Tools.Authentication;
using QuateTo.Controls;
using QuateTo.Resources;

namespace AlnoLix.Admin.SnapIn
{
    public class frmCosRegistration : Form
    {
        #region UI Code
        private System.ComponentModel.IContainer components;
        private ToolTip toolTip1;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private TabControl tabMain;
        private TabPage tabpRepository;
        private ErrorProvider errProvider;
        private TabPage tabpConnections;
        private Button btnCancel;
        private Button btnOK;
        private Button btnHelp;
        private TabPage tabpOptions;
        private Label lblComputerName;
        private Label lblPortNumber;
        private NumericUpDown numPortNumber;
        private TextBox txtComputerName;
        private CheckBox chkRemoting;
        private Label lblCulture;
        private Label lblPrimaryConnectionStringDescription;
        private ComboBox cboDatabaseType;
        private Label lblDatabaseType;
        private AlnoLix.Controls.ctlDataLink ctlPrimaryDataLink;
        private AlnoLix.OaSsoProvider.SplitLabel slblPrimaryConnection;
        private AlnoLix.OaSsoProvider.SplitLabel slblSecondaryConnections;
        private Panel pnlLoginControl;
        private ComboBox cboCulture;
        private Panel pnlDataLinkControl;
        private TextBox txtDescription;
        private Label lblDescription;
        private TextBox txtRepositoryName;
        private Label lblRepositoryName;
        private FormMode m_enumFormMode;
        private RepositoryConnection m_repoConnection = null;
        private COSLoginControl m_ctlLogin;
        private FormsManager m_PersistWindowsState = null;
        private Label lblAccessLevel;
        private Panel plnAccessLevel;
        private AccessLevelComboBox m_AccessLevelComboBox;
        private bool m_bUserChangedPassword = false;
        private bool m_blnAllowControlStateChangedEvent = true;

        #region Constructor

        public frmCosRegistration(FormMode formModeEnum, IRepositoryConfiguration configuration)
        {
            this.Initialize(formModeEnum, null);

            if (configuration != null)
            {
                // Simple mode shows no access level combo; an unshown one keeps the given
                // configuration for the save.
                if (m_AccessLevelComboBox == null)
                    m_AccessLevelComboBox = new AccessLevelComboBox(configuration);
                m_AccessLevelComboBox.SelectedConfiguration = configuration;
                m_AccessLevelComboBox.Enabled = false;
            }
        }

        public frmCosRegistration(FormMode formModeEnum, RepositoryConnection repositoryConnection)
        {
            this.Initialize(formModeEnum, repositoryConnection);
        }

        #endregion

        #region methods

        private void Initialize(FormMode formModeEnum, RepositoryConnection repositoryConnection)
        {
            m_enumFormMode = formModeEnum;
            m_repoConnection = repositoryConnection;

            InitializeComponent();
            InitializeControls();
            Localize();

            m_PersistWindowsState = new FormsManager(this,
                SnapinEnvironment.Singleton.AdministrationFormsRegistryKey + @"\CosRegistration");

            this.ShowHide();
            this.Update();

            FillControls();
        }

        private void ShowHide()
        {
            lblCulture.Visible = false;
            cboCulture.Visible = false;
            cboCulture.Enabled = false;


            chkRemoting.Visible = false;
            chkRemoting.Enabled = false;

            lblComputerName.Visible = false;
            txtComputerName.Visible = false;
            txtComputerName.Enabled = false;

            lblPortNumber.Visible = false;
            numPortNumber.Visible = false;
            numPortNumber.Enabled = false;

        }


        private void InitializeControls()
        {
            if (m_enumFormMode == AlnoLix.Controls.FormMode.Edit)
                txtRepositoryName.Enabled = false;

            if (m_repoConnection != null)
            {
                if (m_repoConnection.Connected == true)
                    txtDescription.Enabled = false;
            }

            slblPrimaryConnection = new AlnoLix.OaSsoProvider.SplitLabel();
            slblPrimaryConnection.Dock = DockStyle.Fill;

            slblSecondaryConnections = new AlnoLix.OaSsoProvider.SplitLabel();
            slblSecondaryConnections.Dock = DockStyle.Fill;

            cboDatabaseType.Items.Add(Strings.SQLServer);
            cboDatabaseType.Items.Add(Strings.Oracle);

            try { cboDatabaseType.SelectedIndex = 0; }
            catch (Exception) { }

            ctlPrimaryDataLink = new ctlDataLink();
            ctlPrimaryDataLink.Dock = DockStyle.Fill;
            pnlDataLinkControl.Controls.Add(ctlPrimaryDataLink);
            ctlPrimaryDataLink.ConnectionStringChanged += new EventHandler(ctlPrimaryDataLink_ConnectionStringChanged);
            ctlPrimaryDataLink.OnHelpEvent += new HelpNotificationHandler(ctlPrimaryDataLink_OnHelpEvent);

            txtRepositoryName.MaxLength = SnapinEnvironment.Singleton.NameMaxLength;
            txtDescription.MaxLength = SnapinEnvironment.Singleton.DescriptionMaxLength;
            txtComputerName.MaxLength = SnapinEnvironment.Singleton.NameMaxLength;

            cboCulture.Items.AddRange(UILanguages.LanguageNodes.ToArray());
            cboCulture.SelectedIndex = 0;

            if (m_enumFormMode == FormMode.Edit)
            {
                // This does not prompt for password
                m_AccessLevelComboBox = new AccessLevelComboBox(m_repoConnection.CommonObjectStore.Parent);
                m_AccessLevelComboBox.Enabled = false;
                plnAccessLevel.Controls.Add(m_AccessLevelComboBox);
            }
            else
            {
                // user may be prompted for password
                if (SnapinEnvironment.Singleton.SimpleMode == false)
                {
                    m_AccessLevelComboBox = new AccessLevelComboBox(AlnoLix.Tools.Configuration.DWCoreConfiguration.Singleton.MachineConfiguration);
                    plnAccessLevel.Controls.Add(m_AccessLevelComboBox);
                }
                else
                {
                    lblAccessLevel.Visible = false;
                }
            }

            // sets up SSO control and handles login but does not actually refresh list
            this.InitializeLoginControl();
        }

        private void FillControls()
        {
            if (m_enumFormMode == FormMode.Edit)
            {
                m_blnAllowControlStateChangedEvent = false;

                SetPrimaryDatabaseTypeCombo(m_repoConnection.DatabaseProviderType);

                ctlPrimaryDataLink.InitializeDataLinks(
                    m_repoConnection.DatabaseProviderType, m_repoConnection.ConnectionString);

                // this refreashes list
                this.RefreshLoginControl();

                txtRepositoryName.Text = m_repoConnection.CommonObjectStore.Name;
                txtDescription.Text = m_repoConnection.CommonObjectStore.Description;

                cboCulture.SelectedItem = (from item in cboCulture.Items.Cast<NodeItem<CultureInfo>>()
                                           where item.Value == m_repoConnection.CommonObjectStore.Culture select item).First();

                chkRemoting.Checked = m_repoConnection.CommonObjectStore.UseRemoting;
                txtComputerName.Text = m_repoConnection.CommonObjectStore.ComputerName;

                if (m_repoConnection.CommonObjectStore.PortNumber == 0)
                    numPortNumber.Value = (decimal)numPortNumber.Minimum; //default
                else
                    numPortNumber.Value = (decimal)m_repoConnection.CommonObjectStore.PortNumber;

                m_blnAllowControlStateChangedEvent = true;
            }
            else
            {
                ctlPrimaryDataLink.InitializeDataLinks(this.GetPrimaryDatabaseType(), string.Empty);

                // this refreashes list
                this.RefreshLoginControl();
            }

            SetConnectionsState();
            SetOptionsState();
            SetRemtingState();
        }


        private void InitializeLoginControl()
        {
            m_ctlLogin = new COSLoginControl(SnapinEnvironment.Singleton.RegistryAppName);

            m_ctlLogin.Width = pnlLoginControl.Width;

            m_ctlLogin.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            m_ctlLogin.TabIndex = 0;

            pnlLoginControl.Height = m_ctlLogin.Height;

            pnlLoginControl.Controls.Add(m_ctlLogin);
        }


        private void RefreshLoginControl()
        {
            errProvider.SetError(pnlDataLinkControl, string.Empty);

            if (string.IsNullOrEmpty(ctlPrimaryDataLink.ConnectionStringWithoutProvider))
            {
                errProvider.SetError(pnlDataLinkControl, Strings_Snapin_Forms.Error_PrimaryConnectionMissing);
                return;
            }

            try
            {
                DWFormsUtilities.SetClientBusy();

                if (m_enumFormMode == FormMode.Edit)
                {

                    IRepositoryRegistration cos = this.m_repoConnection.CommonObjectStore;

                    COSLoginControlProviders loginControlProviders =
                            AlnoLix.Tree.Root.GetCOSLoginControlProviders(
                            ctlPrimaryDataLink.ConnectionStringWithoutProvider, cos.Database.Type);

                    m_ctlLogin.InitializeProviders(cos.UniqueName, loginControlProviders);
                }
                else
                {
                    try
                    {
                        // here we are validating the COS connection for relogin

                        if (!string.IsNullOrEmpty(ctlPrimaryDataLink.ConnectionStringWithoutProvider))
                        {
                            COSLoginControlProviders loginControlProviders =
                              AlnoLix.Tree.Root.GetCOSLoginControlProviders(
                                  ctlPrimaryDataLink.ConnectionStringWithoutProvider, GetPrimaryDatabaseType());

                            m_ctlLogin.InitializeProviders("empty", loginControlProviders);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch (DWCoreNotSupportedDatabaseVersionException)
            {
                // handled by the login control
            }
            catch (DWCoreMissingRepositoryException repositoryMissingEx)
            {
                errProvider.SetError(pnlDataLinkControl, repositoryMissingEx.Message);
            }
            catch (Exception)
            {
                errProvider.SetError(pnlDataLinkControl, Strings_Snapin_Forms.Error_PrimaryConnectionNotValidOrNotReachable);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        private void ResizeHandler()
        {
            try
            {
                DWFormsUtilities.SetClientBusy();

                tabMain.Left = 8;
                tabMain.Top = 8;
                tabMain.Width = ClientSize.Width - (tabMain.Left * 2);
                tabMain.Height = ClientSize.Height - (btnOK.Height + (tabMain.Left * 3));

                tabpRepository.Size = tabMain.Size;
                tabpConnections.Size = tabMain.Size;
                tabpOptions.Size = tabMain.Size;

                btnHelp.Left = tabMain.Left;
                btnHelp.Top = tabMain.Top + tabMain.Height + 8;

                btnCancel.Left = ClientSize.Width - 8 - btnCancel.Width;
                btnCancel.Top = btnHelp.Top;

                btnOK.Top = btnHelp.Top;
                btnOK.Left = btnCancel.Left - 8 - btnOK.Width;

                lblRepositoryName.Left = 16;
                lblRepositoryName.Top = 16;
                lblRepositoryName.Width = tabpOptions.ClientSize.Width - lblRepositoryName.Left - 16;

                txtRepositoryName.Left = lblRepositoryName.Left;
                txtRepositoryName.Top = lblRepositoryName.Bottom;
                txtRepositoryName.Width = lblRepositoryName.Width;

                lblDescription.Left = lblRepositoryName.Left;
                lblDescription.Top = txtRepositoryName.Bottom + 8;
                lblDescription.Width = lblRepositoryName.Width;

                txtDescription.Left = lblDescription.Left;
                txtDescription.Top = lblDescription.Bottom + 8;
                txtDescription.Width = lblDescription.Width;

                lblCulture.Left = lblRepositoryName.Left;
                lblCulture.Top = plnAccessLevel.Bottom + 8 ;
                cboCulture.Left = lblCulture.Left + lblCulture.Width;
                cboCulture.Top = lblCulture.Top;
                cboCulture.Width = tabpOptions.ClientSize.Width - cboCulture.Left - lblCulture.Left;

                chkRemoting.Left = lblCulture.Left;
                chkRemoting.Top = lblCulture.Bottom + 8;

                lblComputerName.Left = chkRemoting.Left + 16;
                lblComputerName.Top = chkRemoting.Bottom + 8;

                txtComputerName.Left = lblComputerName.Left + lblComputerName.Width;
                txtComputerName.Top = lblComputerName.Top;
                txtComputerName.Width = cboCulture.Width;

                lblPortNumber.Left = lblComputerName.Left;
                lblPortNumber.Top = lblComputerName.Top + lblComputerName.Height + 8;

                numPortNumber.Left = lblPortNumber.Left + lblPortNumber.Width;
                numPortNumber.Top = lblPortNumber.Top;
                numPortNumber.Width = txtComputerName.Width;
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        private void Localize()
        {
            if (m_enumFormMode == FormMode.Add)
                this.Text = StringResource.Singleton.GetString("Cap_NewCommonObjectStoreRegistration");
            else
                this.Text = StringResource.Singleton.GetString("Cap_RegistrationProperties") +
                   " - " + this.m_repoConnection.CommonObjectStore.Name;

            slblPrimaryConnection.Text = Strings_Snapin_Forms.Label_PrimaryConnection;
            slblSecondaryConnections.Text = Strings_Snapin_Forms.Label_SecondaryConnections;

            btnOK.Text = StringResource.Singleton.GetString("Btn_OK");
            btnCancel.Text = StringResource.Singleton.GetString("Btn_Cancel");
            btnHelp.Text = StringResource.Singleton.GetString("Btn_Help");
        }

        private void ShowHelp()
        {
            if (m_enumFormMode == FormMode.Add)
                QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.cosregistration_new);
            else if (m_enumFormMode == FormMode.Edit)
                QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.cosregistration_general);
        }

        private void SetConnectionsState()
        {
            if (m_enumFormMode == FormMode.Edit)
            {
                lblPrimaryConnectionStringDescription.Enabled = !this.m_repoConnection.Connected;
                cboDatabaseType.Enabled = !this.m_repoConnection.Connected;
                ctlPrimaryDataLink.Enabled = !this.m_repoConnection.Connected;
            }
            else
            {
                lblPrimaryConnectionStringDescription.Enabled = true;
                cboDatabaseType.Enabled = true;
                ctlPrimaryDataLink.Enabled = true;
            }
        }

        private void SetOptionsState()
        {
            if (m_enumFormMode == FormMode.Edit)
            {
                cboCulture.Enabled = !this.m_repoConnection.Connected;
                chkRemoting.Enabled = !this.m_repoConnection.Connected;
            }
            else
            {
                cboCulture.Enabled = true;
                chkRemoting.Enabled = true;
            }

            SetRemtingState();
        }

        private void SetRemtingState()
        {
            if (!m_blnAllowControlStateChangedEvent)
                return;

            try
            {
                DWFormsUtilities.SetClientBusy();

                if (m_enumFormMode == FormMode.Edit)
                {
                    if (this.m_repoConnection.Connected)
                    {
                        chkRemoting.Enabled = false;
                        txtComputerName.Enabled = false;
                        numPortNumber.Enabled = false;
                        lblComputerName.Enabled = false;
                        lblPortNumber.Enabled = false;
                    }
                    else
                    {
                        chkRemoting.Enabled = true;
                        txtComputerName.Enabled = chkRemoting.Checked;
                        numPortNumber.Enabled = chkRemoting.Checked;
                        lblComputerName.Enabled = chkRemoting.Checked;
                        lblPortNumber.Enabled = chkRemoting.Checked;
                    }
                }
                else
                {
                    chkRemoting.Enabled = true;
                    txtComputerName.Enabled = chkRemoting.Checked;
                    numPortNumber.Enabled = chkRemoting.Checked;
                    lblComputerName.Enabled = chkRemoting.Checked;
                    lblPortNumber.Enabled = chkRemoting.Checked;
                }
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        private DatabaseProviderType GetPrimaryDatabaseType()
        {
            return (cboDatabaseType.SelectedIndex == 0) ? DatabaseProviderType.SqlServer2000 : DatabaseProviderType.Oracle9i;
        }

        private void SetPrimaryDatabaseTypeCombo(DatabaseProviderType databaseType)
        {
            cboDatabaseType.SelectedIndex =
                (databaseType == DatabaseProviderType.SqlServer2000) ? 0 : 1;
        }

        private bool ValidateForm()
        {
            bool bFormValid = true;
            bool bPrimaryConnectionValid = true;
            bool bRepositoryNameValid = true;

            errProvider.SetError(txtRepositoryName, string.Empty);
            errProvider.SetError(txtComputerName, string.Empty);
            errProvider.SetError(numPortNumber, string.Empty);

            txtRepositoryName.Text = txtRepositoryName.Text.Trim();
            txtDescription.Text = txtDescription.Text.Trim();
            txtComputerName.Text = txtComputerName.Text.Trim();

            if (string.IsNullOrEmpty(txtRepositoryName.Text))
            {
                bRepositoryNameValid = false;
                errProvider.SetError(txtRepositoryName,
                    Strings_Snapin_Forms.Error_RegistrationNameCannotBeEmpty);
            }

            if (m_enumFormMode == FormMode.Add)
            {
                if (DWCoreConfiguration.Singleton.GetRepositoryRegistration(txtRepositoryName.Text) != null)
                {
                    bRepositoryNameValid = false;
                    errProvider.SetError(txtRepositoryName,
                        Strings_Snapin_Forms.Error_RegistrationNameAlreadyExists);
                }
            }


            if (m_ctlLogin.ValidateAuthInfo() == false)
                bFormValid = false;


            if (this.chkRemoting.Checked)
            {
                if (txtComputerName.Text.Length == 0)
                {
                    bRepositoryNameValid = false;
                    errProvider.SetError(txtComputerName,
                        Strings_Snapin_Forms.Error_ComputerNameCannotBeEmpty);
                }
            }

            if (string.IsNullOrEmpty(ctlPrimaryDataLink.ConnectionStringWithoutProvider))
            {
                bPrimaryConnectionValid = false;
                errProvider.SetError(pnlDataLinkControl, Strings_Snapin_Forms.Error_PrimaryConnectionMissing);
            }

            if (!bPrimaryConnectionValid)
                tabMain.SelectedIndex = 0;
            else if (!bFormValid)
                tabMain.SelectedIndex = 1;
            else if (!bRepositoryNameValid)
                tabMain.SelectedIndex = 2;

            return (bFormValid && bPrimaryConnectionValid && bRepositoryNameValid);
        }

        private bool SaveForm()
        {
            try
            {
                DWFormsUtilities.SetClientBusy();

                if (m_enumFormMode == FormMode.Add)
                {
                    IRepositoryRegistration cos = GetTestCos();

                    m_repoConnection = new RepositoryConnection(
                    cos, m_ctlLogin.SelectedSsoProvider.ProviderType, m_ctlLogin.UserName, m_ctlLogin.Password);

                    if (ConnectionTest(m_repoConnection))
                    {
                        IRepositoryConfiguration appConfiguration = (m_AccessLevelComboBox != null)
                            ? m_AccessLevelComboBox.SelectedConfiguration
                            : (IRepositoryConfiguration)DWCoreConfiguration.Singleton.MachineConfiguration;
                        appConfiguration.Registrations.Add(cos);

                        // need to update the authentication system
                        this.m_repoConnection.UpdateAuthenticationSystems(false);
                        appConfiguration.Save();
                        this.SaveCredentials();

                        return true;
                    }
                }
                else
                {
                    bool bContinue = false;
                    RepositoryConnection testRepoConnection = null;

                    if (this.m_repoConnection.Connected)
                    {
                        if (DidConnectedConnectionInfoChange())
                        {
                            if (ConfirmDisconnect())
                            {
                                if (Disconnect())
                                {
                                    testRepoConnection =
                                        new RepositoryConnection(
                                        GetTestCos(), m_ctlLogin.SelectedSsoProvider.ProviderType,
                                        m_ctlLogin.UserName, m_ctlLogin.Password);

                                    if (ConnectionTest(testRepoConnection))
                                    {
                                        this.m_repoConnection.SsoProviderID = m_ctlLogin.SelectedSsoProvider.ProviderType;
                                        this.m_repoConnection.UserName = m_ctlLogin.UserName;
                                        this.m_repoConnection.Password = m_ctlLogin.Password;
                                        bContinue = true;
                                    }
                                }
                            }
                        }
                        else
                            bContinue = true;
                    }
                    else
                    {
                        if (DidDisconnectedConnectionInfoChange())
                        {
                            testRepoConnection = new RepositoryConnection(GetTestCos(),
                                m_ctlLogin.SelectedSsoProvider.ProviderType, m_ctlLogin.UserName, m_ctlLogin.Password);

                            if (ConnectionTest(testRepoConnection))
                                bContinue = true;
                        }
                        else
                            bContinue = true;
                    }

                    if (bContinue)
                    {
                        if (testRepoConnection != null)
                            this.m_repoConnection.InitializeFrom(testRepoConnection, true);

                        this.m_repoConnection.SsoProviderID = m_ctlLogin.SelectedSsoProvider.ProviderType;

                        this.m_repoConnection.UserName = m_ctlLogin.UserName;
                        this.m_repoConnection.Password = m_ctlLogin.Password;

                        this.UpdateWithForm(this.m_repoConnection.CommonObjectStore);
                        this.m_repoConnection.CommonObjectStore.Parent.Save();

                        this.SaveCredentials();

                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                SnapinEnvironment.Singleton.Messages.Error(e);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
            return false;
        }

        private void SaveCredentials()
        {
            IRepositoryRegistration cos = this.RepositoryConnection.CommonObjectStore;

            if (cos != null)
            {
                AuthenticationCredentials credentialsToSave = new AuthenticationCredentials(SnapinEnvironment.Singleton.RegistryAppName, cos.UniqueName);

                AuthenticationCredentials currentCredentials = m_ctlLogin.CurrentCredentials;

                if (currentCredentials != null)
                {
                    credentialsToSave.SsoProviderType = currentCredentials.SsoProviderType;
                    credentialsToSave.Authentication = currentCredentials.Authentication;
                    credentialsToSave.UserName = currentCredentials.UserName;
                    credentialsToSave.Password = currentCredentials.Password;
                    credentialsToSave.SavePassword = currentCredentials.SavePassword;
                    credentialsToSave.AutomaticLogin = currentCredentials.AutomaticLogin;
                    credentialsToSave.Save();
                }
            }
        }

        private IRepositoryRegistration GetTestCos()
        {
            IRepositoryRegistration tCos =
                ConfigurationFactory.CreateRegistration("cos",
                ConfigurationFactory.CreateDatabase("primary", DatabaseProviderType.SqlServer2000));

            this.UpdateWithForm(tCos);

            return tCos;
        }

        private void UpdateWithForm(IRepositoryRegistration cos)
        {
            cos.Name = txtRepositoryName.Text;
            cos.Description = txtDescription.Text;
            cos.Culture = ((NodeItem<CultureInfo>)cboCulture.SelectedItem).Value;
            cos.UseRemoting = chkRemoting.Checked;

            cos.ComputerName = txtComputerName.Text;
            cos.PortNumber = (int)numPortNumber.Value;

            cos.Database.Name = "primary";
            cos.Database.Description = null;
            cos.Database.Type = GetPrimaryDatabaseType();
            cos.Database.ConnectionString = ctlPrimaryDataLink.ConnectionStringWithoutProvider;
        }

        private bool DidConnectedConnectionInfoChange()
        {
            return m_repoConnection.DidAuthenticationInfoChange(
                m_ctlLogin.SelectedSsoProvider.ProviderType, m_ctlLogin.UserName, m_ctlLogin.Password);
        }

        private bool DidDisconnectedConnectionInfoChange()
        {
            if (m_repoConnection.DidAuthenticationInfoChange(m_ctlLogin.SelectedSsoProvider.ProviderType,
                m_ctlLogin.UserName, m_ctlLogin.Password))
            {
                return true;
            }

            return false;

        }

        private bool ConnectionTest(RepositoryConnection testConnection)
        {
            bool bReturn = false;
            string newPassword = string.Empty;
            bool changedPwd = false;
            try
            {
                testConnection.RegistrationLogin();
                bReturn = true;
            }
            catch (AlnoLix.ServerLibrary.SSOSecurityValidatorException e)
            {
                AuthenticationRegistryManager rm = new AuthenticationRegistryManager();
                AuthenticationCredentials cred = rm.GetAuthenticationCredentials(testConnection.CommonObjectStore);
                cred.UserName = testConnection.UserName;
                cred.Password = testConnection.Password;

                using (AlnoLix.SSO.SSOAuthentication sso = new AlnoLix.SSO.SSOAuthentication(testConnection.CommonObjectStore, false))
                {
                    bReturn = LoginValidator.Validate(e, cred, sso, out newPassword, out changedPwd, false);
                    if (m_ctlLogin.Password != newPassword)
                    {
                        m_ctlLogin.Password = newPassword;
                        testConnection.Password = newPassword;
                        m_bUserChangedPassword = true;
                        if (!testConnection.Connected)
                            testConnection.RegistrationLogin();
                    }
                }
            }
            catch (Exception e)
            {
                if (m_enumFormMode == FormMode.Add)
                {
                    if (CommonBox.ShowCritical(SnapinEnvironment.Singleton.ProductName,
                        Strings_Snapin_Forms.Error_CosRegistrationFailedRegisterAnway.RFormat(e.Message), e,
                        CommonBoxButtons.YesNo, CommonBoxDefaultButton.Button1, null) == CommonBoxResult.Yes)
                    {
                        bReturn = true;
                    }

                }
                else
                {
                    if (CommonBox.ShowCritical(SnapinEnvironment.Singleton.ProductName,
                        Strings_Snapin_Forms.Error_CosRegistrationFailedModifyAnway.RFormat(e.Message), e,
                        CommonBoxButtons.YesNo, CommonBoxDefaultButton.Button1, null) == CommonBoxResult.Yes)
                    {
                        bReturn = true;
                    }
                }
            }

            return bReturn;
        }


        private bool ConfirmDisconnect()
        {
            if (CommonBox.ShowWarning(SnapinEnvironment.Singleton.ProductName,
                Strings_Snapin_Forms.Question_ConnectionInfoChangedWantToConnect, CommonBoxButtons.YesNo, null) != CommonBoxResult.Yes)
            {
                return false;
            }

            return true;
        }


        private bool Disconnect()
        {
            try
            {
                this.m_repoConnection.LogOut();

                return true;
            }
            catch (Exception e)
            {
                if (CommonBox.ShowWarning(SnapinEnvironment.Singleton.ProductName,
                    Strings_Snapin_Forms.Question_DisconnectFailedBecauseOfErrorShowContinueAnyway.RFormat(e.Message), CommonBoxButtons.YesNo, null) != CommonBoxResult.Yes)
                    return false;
                else
                    return true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (this.components != null)
                    this.components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCosRegistration));
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.lblComputerName = new System.Windows.Forms.Label();
            this.lblPortNumber = new System.Windows.Forms.Label();
            this.numPortNumber = new System.Windows.Forms.NumericUpDown();
            this.txtComputerName = new System.Windows.Forms.TextBox();
            this.chkRemoting = new System.Windows.Forms.CheckBox();
            this.lblCulture = new System.Windows.Forms.Label();
            this.tabMain = new System.Windows.Forms.TabControl();
            this.tabpConnections = new System.Windows.Forms.TabPage();
            this.pnlDataLinkControl = new System.Windows.Forms.Panel();
            this.cboDatabaseType = new System.Windows.Forms.ComboBox();
            this.lblDatabaseType = new System.Windows.Forms.Label();
            this.lblPrimaryConnectionStringDescription = new System.Windows.Forms.Label();
            this.tabpRepository = new System.Windows.Forms.TabPage();
            this.pnlLoginControl = new System.Windows.Forms.Panel();
            this.tabpOptions = new System.Windows.Forms.TabPage();
            this.plnAccessLevel = new System.Windows.Forms.Panel();
            this.lblAccessLevel = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.txtRepositoryName = new System.Windows.Forms.TextBox();
            this.lblRepositoryName = new System.Windows.Forms.Label();
            this.cboCulture = new System.Windows.Forms.ComboBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.errProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.numPortNumber)).BeginInit();
            this.tabMain.SuspendLayout();
            this.tabpConnections.SuspendLayout();
            this.tabpRepository.SuspendLayout();
            this.tabpOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // lblComputerName
            // 
            resources.ApplyResources(this.lblComputerName, "lblComputerName");
            this.lblComputerName.Name = "lblComputerName";
            this.helpProvider1.SetShowHelp(this.lblComputerName, ((bool)(resources.GetObject("lblComputerName.ShowHelp"))));
            // 
            // lblPortNumber
            // 
            resources.ApplyResources(this.lblPortNumber, "lblPortNumber");
            this.lblPortNumber.Name = "lblPortNumber";
            this.helpProvider1.SetShowHelp(this.lblPortNumber, ((bool)(resources.GetObject("lblPortNumber.ShowHelp"))));
            // 
            // numPortNumber
            // 
            resources.ApplyResources(this.numPortNumber, "numPortNumber");
            this.numPortNumber.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.numPortNumber.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numPortNumber.Name = "numPortNumber";
            this.helpProvider1.SetShowHelp(this.numPortNumber, ((bool)(resources.GetObject("numPortNumber.ShowHelp"))));
            this.numPortNumber.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            // 
            // txtComputerName
            // 
            resources.ApplyResources(this.txtComputerName, "txtComputerName");
            this.txtComputerName.Name = "txtComputerName";
            this.helpProvider1.SetShowHelp(this.txtComputerName, ((bool)(resources.GetObject("txtComputerName.ShowHelp"))));
            // 
            // chkRemoting
            // 
            resources.ApplyResources(this.chkRemoting, "chkRemoting");
            this.chkRemoting.Name = "chkRemoting";
            this.helpProvider1.SetShowHelp(this.chkRemoting, ((bool)(resources.GetObject("chkRemoting.ShowHelp"))));
            this.chkRemoting.CheckedChanged += new System.EventHandler(this.chkRemoting_CheckedChanged);
            // 
            // lblCulture
            // 
            resources.ApplyResources(this.lblCulture, "lblCulture");
            this.lblCulture.Name = "lblCulture";
            this.helpProvider1.SetShowHelp(this.lblCulture, ((bool)(resources.GetObject("lblCulture.ShowHelp"))));
            // 
            // tabMain
            // 
            resources.ApplyResources(this.tabMain, "tabMain");
            this.tabMain.Controls.Add(this.tabpConnections);
            this.tabMain.Controls.Add(this.tabpRepository);
            this.tabMain.Controls.Add(this.tabpOptions);
            this.tabMain.Name = "tabMain";
            this.tabMain.SelectedIndex = 0;
            this.helpProvider1.SetShowHelp(this.tabMain, ((bool)(resources.GetObject("tabMain.ShowHelp"))));
            this.tabMain.SelectedIndexChanged += new System.EventHandler(this.tabMain_SelectedIndexChanged);
            // 
            // tabpConnections
            // 
            this.tabpConnections.Controls.Add(this.pnlDataLinkControl);
            this.tabpConnections.Controls.Add(this.cboDatabaseType);
            this.tabpConnections.Controls.Add(this.lblDatabaseType);
            this.tabpConnections.Controls.Add(this.lblPrimaryConnectionStringDescription);
            resources.ApplyResources(this.tabpConnections, "tabpConnections");
            this.tabpConnections.Name = "tabpConnections";
            this.helpProvider1.SetShowHelp(this.tabpConnections, ((bool)(resources.GetObject("tabpConnections.ShowHelp"))));
            // 
            // pnlDataLinkControl
            // 
            resources.ApplyResources(this.pnlDataLinkControl, "pnlDataLinkControl");
            this.pnlDataLinkControl.Name = "pnlDataLinkControl";
            this.helpProvider1.SetShowHelp(this.pnlDataLinkControl, ((bool)(resources.GetObject("pnlDataLinkControl.ShowHelp"))));
            // 
            // cboDatabaseType
            // 
            resources.ApplyResources(this.cboDatabaseType, "cboDatabaseType");
            this.cboDatabaseType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDatabaseType.Name = "cboDatabaseType";
            this.helpProvider1.SetShowHelp(this.cboDatabaseType, ((bool)(resources.GetObject("cboDatabaseType.ShowHelp"))));
            this.cboDatabaseType.SelectedIndexChanged += new System.EventHandler(this.cboDatabaseType_SelectedIndexChanged);
            // 
            // lblDatabaseType
            // 
            resources.ApplyResources(this.lblDatabaseType, "lblDatabaseType");
            this.lblDatabaseType.Name = "lblDatabaseType";
            this.helpProvider1.SetShowHelp(this.lblDatabaseType, ((bool)(resources.GetObject("lblDatabaseType.ShowHelp"))));
            // 
            // lblPrimaryConnectionStringDescription
            // 
            resources.ApplyResources(this.lblPrimaryConnectionStringDescription, "lblPrimaryConnectionStringDescription");
            this.lblPrimaryConnectionStringDescription.Name = "lblPrimaryConnectionStringDescription";
            this.helpProvider1.SetShowHelp(this.lblPrimaryConnectionStringDescription, ((bool)(resources.GetObject("lblPrimaryConnectionStringDescription.ShowHelp"))));
            // 
            // tabpRepository
            // 
            this.tabpRepository.Controls.Add(this.pnlLoginControl);
            resources.ApplyResources(this.tabpRepository, "tabpRepository");
            this.tabpRepository.Name = "tabpRepository";
            this.helpProvider1.SetShowHelp(this.tabpRepository, ((bool)(resources.GetObject("tabpRepository.ShowHelp"))));
            // 
            // pnlLoginControl
            // 
            resources.ApplyResources(this.pnlLoginControl, "pnlLoginControl");
            this.pnlLoginControl.Name = "pnlLoginControl";
            this.helpProvider1.SetShowHelp(this.pnlLoginControl, ((bool)(resources.GetObject("pnlLoginControl.ShowHelp"))));
            // 
            // tabpOptions
            // 
            this.tabpOptions.Controls.Add(this.plnAccessLevel);
            this.tabpOptions.Controls.Add(this.lblAccessLevel);
            this.tabpOptions.Controls.Add(this.txtDescription);
            this.tabpOptions.Controls.Add(this.lblDescription);
            this.tabpOptions.Controls.Add(this.txtRepositoryName);
            this.tabpOptions.Controls.Add(this.lblRepositoryName);
            this.tabpOptions.Controls.Add(this.cboCulture);
            this.tabpOptions.Controls.Add(this.numPortNumber);
            this.tabpOptions.Controls.Add(this.lblComputerName);
            this.tabpOptions.Controls.Add(this.lblPortNumber);
            this.tabpOptions.Controls.Add(this.txtComputerName);
            this.tabpOptions.Controls.Add(this.chkRemoting);
            this.tabpOptions.Controls.Add(this.lblCulture);
            resources.ApplyResources(this.tabpOptions, "tabpOptions");
            this.tabpOptions.Name = "tabpOptions";
            this.helpProvider1.SetShowHelp(this.tabpOptions, ((bool)(resources.GetObject("tabpOptions.ShowHelp"))));
            // 
            // plnAccessLevel
            // 
            resources.ApplyResources(this.plnAccessLevel, "plnAccessLevel");
            this.plnAccessLevel.Name = "plnAccessLevel";
            // 
            // lblAccessLevel
            // 
            this.lblAccessLevel.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.lblAccessLevel, "lblAccessLevel");
            this.lblAccessLevel.Name = "lblAccessLevel";
            this.helpProvider1.SetShowHelp(this.lblAccessLevel, ((bool)(resources.GetObject("lblAccessLevel.ShowHelp"))));
            // 
            // txtDescription
            // 
            resources.ApplyResources(this.txtDescription, "txtDescription");
            this.txtDescription.Name = "txtDescription";
            this.helpProvider1.SetShowHelp(this.txtDescription, ((bool)(resources.GetObject("txtDescription.ShowHelp"))));
            // 
            // lblDescription
            // 
            this.lblDescription.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.Name = "lblDescription";
            this.helpProvider1.SetShowHelp(this.lblDescription, ((bool)(resources.GetObject("lblDescription.ShowHelp"))));
            // 
            // txtRepositoryName
            // 
            resources.ApplyResources(this.txtRepositoryName, "txtRepositoryName");
            this.txtRepositoryName.Name = "txtRepositoryName";
            this.helpProvider1.SetShowHelp(this.txtRepositoryName, ((bool)(resources.GetObject("txtRepositoryName.ShowHelp"))));
            // 
            // lblRepositoryName
            // 
            this.lblRepositoryName.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.lblRepositoryName, "lblRepositoryName");
            this.lblRepositoryName.Name = "lblRepositoryName";
            this.helpProvider1.SetShowHelp(this.lblRepositoryName, ((bool)(resources.GetObject("lblRepositoryName.ShowHelp"))));
            // 
            // cboCulture
            // 
            this.cboCulture.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cboCulture, "cboCulture");
            this.cboCulture.Name = "cboCulture";
            this.helpProvider1.SetShowHelp(this.cboCulture, ((bool)(resources.GetObject("cboCulture.ShowHelp"))));
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.helpProvider1.SetShowHelp(this.btnCancel, ((bool)(resources.GetObject("btnCancel.ShowHelp"))));
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.helpProvider1.SetShowHelp(this.btnOK, ((bool)(resources.GetObject("btnOK.ShowHelp"))));
            this.btnOK.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.helpProvider1.SetShowHelp(this.btnHelp, ((bool)(resources.GetObject("btnHelp.ShowHelp"))));
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // errProvider
            // 
            this.errProvider.ContainerControl = this;
            resources.ApplyResources(this.errProvider, "errProvider");
            // 
            // frmCosRegistration
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.tabMain);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCosRegistration";
            this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Activated += new System.EventHandler(this.frmCosRegistration_Activated);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmCosRegistration_HelpRequested);
            this.Resize += new System.EventHandler(this.frmCosRegistration_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.numPortNumber)).EndInit();
            this.tabMain.ResumeLayout(false);
            this.tabpConnections.ResumeLayout(false);
            this.tabpConnections.PerformLayout();
            this.tabpRepository.ResumeLayout(false);
            this.tabpOptions.ResumeLayout(false);
            this.tabpOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region Properties
        public RepositoryConnection RepositoryConnection
        {
            get { return m_repoConnection; }
        }

        public bool UserChangedPassword
        {
            get { return m_bUserChangedPassword; }
        }

        #endregion

        #region Event Handlers

        private void tabMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (tabMain.SelectedIndex)
            {
                case 0:
                    cboDatabaseType.Focus();
                    break;
                case 1:
                    m_ctlLogin.Focus();
                    break;
                case 2:
                    if (m_enumFormMode == FormMode.Add)
                        txtRepositoryName.Focus();
                    else
                        txtDescription.Focus();
                    break;
            }
        }

        private void frmCosRegistration_Activated(object sender, EventArgs e)
        {
            this.ResizeHandler();
            this.tabMain_SelectedIndexChanged(null, null);
        }

        private void frmCosRegistration_Resize(object sender, EventArgs e)
        {
            this.ResizeHandler();
        }

        private void chkRemoting_CheckedChanged(object sender, EventArgs e)
        {
            this.SetRemtingState();
        }

        private void cboDatabaseType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ctlPrimaryDataLink == null)
                return;

            if (m_blnAllowControlStateChangedEvent)
            {
                ctlPrimaryDataLink.InitializeDataLinks(GetPrimaryDatabaseType(), string.Empty);

                // this refreashes list
                this.RefreshLoginControl();
            }
        }

        private void ctlPrimaryDataLink_ConnectionStringChanged(object sender, EventArgs e)
        {
            // this refreashes list
            this.RefreshLoginControl();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (ValidateForm() && SaveForm())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        private void frmCosRegistration_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            ShowHelp();
        }

        void ctlPrimaryDataLink_OnHelpEvent(object sender, EventArgs e)
        {
            switch (GetPrimaryDatabaseType())
            {
                case DatabaseProviderType.SqlServer2000:
                    QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.cosregistration_sqlserver);
                    break;

                case DatabaseProviderType.Oracle9i:
                    QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.cosregistration_oracle);
                    break;
            }
        }
        #endregion
        #endregion
    }
}
