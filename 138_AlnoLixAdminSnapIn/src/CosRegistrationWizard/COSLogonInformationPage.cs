/*
 * Collects logon details for the repository being registered, checks them with a real login, and
 * hands the resulting connection to the shared wizard result. Initialize must run first, because
 * PreviousPage, NextPage and Result all read the WizardResult it stores. The login control's
 * provider list is reloaded only when the connection string has changed, so going back to the
 * database pages and returning keeps what was entered. Reading NextPage runs the logon check. A
 * failed login keeps the wizard on this page unless the user chooses Ignore in the warning box.
 */
using System;
using ZalneZa.Common.Extenders;
using System.Windows.Forms;
using AlnoLix.Tools.Log;
using AlnoLix.ServerLibrary;
using AlnoLix.ServerAPI;
using AlnoLix.Tools.Configuration;
using AlnoLix.Tree;

using CommonBox = QuateTo.Controls.CommonBox;
using CommonResult = QuateTo.Controls.CommonBoxResult;
using System.Drawing;
using AlnoLix.Tools;
using AlnoLix.Resource;
using QuateTo.Tools.Authentication;
using QuateTo.Controls;

namespace AlnoLix.Admin.SnapIn.CosRegistrationWizard
{
    public class COSLogonInformationPage : UserControl, IWizardPage
    {
        private Panel pnlAction;
        private Label lblAction;
        private Label lblActionDescription;
        private Panel pnlCOSLoginControl;
        private COSLoginControl m_refCOSLoginControl;

        /// <summary>
        /// Shared wizard result from Initialize. It is null until that call.
        /// </summary>
        private WizardResult m_Result = null;
        /// <summary>
        /// Set by SetRepositoryConnection. It is reset to null when a failed login is not ignored,
        /// and is copied into the result by the Result getter.
        /// </summary>
        private RepositoryConnection m_refRepositoryConnection = null;
        /// <summary>
        /// Text of the connection string the providers were last loaded for. It starts null, so the
        /// first Initialize reloads the providers whenever the string renders to any text.
        /// </summary>
        private string connectionString;

        private Guid m_guidProviderID = Guid.Empty;

        #region CustomControl

        public COSLogonInformationPage()
        {
            InitializeComponent();

            // The control starts without providers; InitializeCOSLoginControl fills them in once
            // Initialize has a connection string.
            m_refCOSLoginControl = new COSLoginControl(SnapinEnvironment.Singleton.RegistryAppName);
            m_refCOSLoginControl.Dock = DockStyle.Fill;

            this.pnlCOSLoginControl.Controls.Add(m_refCOSLoginControl);
        }

        #endregion

        #region Custom

        /// <summary>
        /// Flag Property IsValid
        /// </summary>
        bool IWizardPage.IsValid { get { return true; } }
        /// <summary>
        /// Property to determine the previous WizardPage...
        /// </summary>
        WizardPage IWizardPage.PreviousPage
        {
            get
            {
                // Only SqlServer2000 leads back to the SQL options page; every other database type
                // goes back to the Oracle options page.
                if (m_Result.DatabaseType == AlnoLix.Tools.Configuration.DatabaseProviderType.SqlServer2000)
                {
                    return WizardPage.SqlConnectionOptions;
                }
                else
                {
                    return WizardPage.OracleConnectionOptions;
                }
            }
        }
        /// <summary>
        /// Property to determine the next WizardPage in line....
        /// </summary>
        WizardPage IWizardPage.NextPage
        {
            get
            {
                // Reading this property performs the whole logon check, including a login attempt
                // and possibly a dialog. Returning this page's own value keeps the wizard here.
                if (this.IsValidLogonInformationen())
                {
                    return WizardPage.RegistrationName;
                }
                return WizardPage.COSLogonInformation;
            }
        }
        /// <summary>
        /// Property flag to determine if the WizardPage is the last page...
        /// </summary>
        bool IWizardPage.IsLastPage { get { return false; } }
        /// <summary>
        /// Sets the attributes that are contained in Wizard Class
        /// </summary>
        /// <param name="wizardResult"></param>
        void IWizardPage.Initialize(WizardResult wizardResult)
        {
            this.m_Result = wizardResult;

            //not change the controls, only if the connection is changed
            // & if user go back from logonpage to databasepages
            if (this.m_Result.ConnectionString.ToString() != this.connectionString)
            {
                InitializeCOSLoginControl();

                connectionString = this.m_Result.ConnectionString.ToString();
            }

            // "Admin" is filled in only when the name is blank, so a name the user typed survives
            // later visits.
            if (string.IsNullOrEmpty(this.m_refCOSLoginControl.UserName))
            {
                this.m_refCOSLoginControl.UserName = "Admin";
            }
        }

        /// <summary>
        /// Tests the userData
        /// </summary>
        public bool IsValidLogonInformationen()
        {
            // If the control's own input check fails, false is returned without trying to connect.
            if (!this.m_refCOSLoginControl.ValidateAuthInfo())
            {
                return false;
            }

            // Neue RepositoryConnection im Result setzen 
            if (this.SetRepositoryConnection())
            {
                // A successful login returns true and keeps the new connection for the Result
                // getter.
                try
                {
                    // Versuch, ob man sich mit den eingegebenen AccessWrapperInfo am COS-Repository anmelden kann
                    m_refRepositoryConnection.RegistrationLogin();
                    return true;
                }
                catch (Exception exc)
                {
                    // DWCoreException is not logged, but every exception, logged or not, still
                    // leads to the warning.
                    if (!(exc is DWCoreException))
                    {
                        LOG.WriteError(exc);
                    }

                    CommonResult result = CommonBox.ShowWarning(SnapinEnvironment.Singleton.ProductName,
                                                                Strings_Snapin_Forms.Error_RegistrationWizard_BadCosConnect.RFormat(),
                                                                exc, null);

                    // Ignore accepts the page even though the login failed, and the connection
                    // object is kept. Any other answer discards it and stays on the page.
                    if (result == CommonResult.Ignore)
                    {
                        return true;
                    }
                    else
                    {
                        m_refRepositoryConnection = null;

                        return false;
                    }
                }
            }
            else
            {
                return true;
            }
        }

        private bool SetRepositoryConnection()
        {
            // The registration is built from the "primary" database of the result's connection
            // string and the registration name chosen earlier.
            DWCoreConnectionStringBuilderBase connectionStringBuilder = this.m_Result.ConnectionString;

            IRepositoryDatabase repositoryDbConfig = connectionStringBuilder.GetDatabase(
                "primary", string.Empty, true, true) as IRepositoryDatabase;

            IRepositoryRegistration repositoryRegConfig =
                ConfigurationFactory.CreateRegistration(this.m_Result.RegistrationName, repositoryDbConfig);

            // A previous connection that is still connected is logged out before it is replaced,
            // so repeated Next clicks don't leave it logged in.
            if (m_refRepositoryConnection != null)
            {
                if (m_refRepositoryConnection.Connected)
                {
                    m_refRepositoryConnection.LogOut();
                }
            }
            // The login uses the provider type, user name and password currently shown in the
            // control.
            m_refRepositoryConnection = new RepositoryConnection(repositoryRegConfig, this.m_refCOSLoginControl.SelectedSsoProvider.ProviderType,
                                                                 this.m_refCOSLoginControl.UserName, this.m_refCOSLoginControl.Password);
            return true;            
        }

        private void InitializeCOSLoginControl()
        {
            try
            {
                // The provider list is read using the connection string's ToString(true) form and
                // the chosen database type.
                COSLoginControlProviders cosLoginControlProviders = Root.GetCOSLoginControlProviders(this.m_Result.ConnectionString.ToString(true), this.m_Result.DatabaseType);
                this.m_refCOSLoginControl.InitializeProviders(this.m_Result.RegistrationName, cosLoginControlProviders);
            }
            catch (Exception exc)
            {
                if (!(exc is DWCoreException))
                {
                    LOG.WriteError(exc);
                }

                // If loading fails, null is passed instead of a provider list, so the control is
                // still initialized and the page stays usable.
                this.m_refCOSLoginControl.InitializeProviders(this.m_Result.RegistrationName, null);
            }
        }

        /// <summary>
        /// Gets the provider guid...
        /// </summary>
        public Guid ProviderID
        {
            get { return this.m_guidProviderID; }
        }
        /// <summary>
        /// Sets the result for the wizardPageobject
        /// </summary>
        WizardResult IWizardPage.Result
        {
            // The connection may be null here if the last login failed and was not ignored.
            get
            {
                // Fülle Result mit entsprechenden Wizardseiten
                m_Result.COSLogonInformationControl = m_refCOSLoginControl;
                m_Result.RepositoryConnection = m_refRepositoryConnection;
                return m_Result;
            }
        }
        #endregion

        #region Wizard-Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the header labels and the panel that hosts the login control. Their layout and
        /// text come from the page's resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(COSLogonInformationPage));
            pnlAction = new Panel();
            lblAction = new Label();
            lblActionDescription = new Label();
            pnlCOSLoginControl = new Panel();
            SuspendLayout();
            // 
            // pnlAction
            // 
            resources.ApplyResources(pnlAction, "pnlAction");
            pnlAction.BackColor = System.Drawing.Color.White;
            pnlAction.Name = "pnlAction";
            // 
            // lblAction
            // 
            resources.ApplyResources(lblAction, "lblAction");
            lblAction.BackColor = System.Drawing.Color.White;
            lblAction.Name = "lblAction";
            // 
            // lblActionDescription
            // 
            resources.ApplyResources(lblActionDescription, "lblActionDescription");
            lblActionDescription.BackColor = System.Drawing.Color.White;
            lblActionDescription.Name = "lblActionDescription";
            // 
            // panelCOSLoginControl
            // 
            resources.ApplyResources(pnlCOSLoginControl, "pnlCOSLoginControl");
            pnlCOSLoginControl.Name = "pnlCOSLoginControl";
            // 
            // COSLogonInformationPage
            // 
            Controls.Add(lblActionDescription);
            Controls.Add(lblAction);
            Controls.Add(pnlCOSLoginControl);
            Controls.Add(pnlAction);
            Name = "COSLogonInformationPage";
            resources.ApplyResources(this, "$this");
            ResumeLayout(false);

        }

        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #endregion
    }
}
