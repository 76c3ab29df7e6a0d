/*
 * Collects the name and description for a new common object store registration in a wizard, and in
 * non-simple mode an access level as well. The wizard calls Initialize first with the shared
 * WizardResult. NextPage runs IsValidRegistrationName. Reading Result writes four things back into
 * that same WizardResult: the trimmed name, a database name derived from it, the description and
 * the chosen configuration.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using AlnoLix.Resource;
using AlnoLix.Tools;
using Ironring.Management.MMC;
using AlnoLix.Tools.Configuration;
using AlnoLix.ProviderODP;

namespace AlnoLix.Admin.SnapIn.CosCreationWizard
{
    public class RegistrationnamePage : UserControl, IWizardPage
    {

        private Label lblAction;
        private Panel pnlAction;
        private Label lblActionDescription;
        private Label lblRegistrationName;
        private Label lblRegistrationDescription;
        private TextBox txtRegistrationName;
        private TextBox txtRegistrationDescription;
        private ErrorProvider errorProviderRegistrationName;
        /// <summary>
        /// Shared result object handed in by Initialize; Result and SetAccessLevelResult
        /// dereference it, so they need Initialize to have run first.
        /// </summary>
        WizardResult m_Result = null;

        public RegistrationnamePage()
        {
            // InitializeComponent must run first because it creates lblAccessLevel and
            // plnAccessLevel, which the next lines use.
            InitializeComponent();

            lblAccessLevel.Visible = !SnapinEnvironment.Singleton.SimpleMode;
            // In simple mode no combo box is created, so oAccessLevelComboBox stays null and must
            // not be read.
            if (!SnapinEnvironment.Singleton.SimpleMode)
            {
                InitializeAccessLevel();
            }
        }

        void InitializeAccessLevel()
        {
            oAccessLevelComboBox = new AccessLevelComboBox(DWCoreConfiguration.Singleton.MachineConfiguration);
            plnAccessLevel.Controls.Add(oAccessLevelComboBox);
        }
        void SetAccessLevelResult()
        {
            // Checks SimpleMode again rather than the combo box, because the combo box exists only
            // when the constructor saw non-simple mode. In simple mode the machine configuration
            // is used.
            if (!SnapinEnvironment.Singleton.SimpleMode)
            {
                m_Result.Configuration = oAccessLevelComboBox.SelectedConfiguration;
            }
            else
            {
                m_Result.Configuration = DWCoreConfiguration.Singleton.MachineConfiguration;
            }
        }
        private Panel plnAccessLevel;
        private Label lblAccessLevel;
        private System.ComponentModel.IContainer components;
        private AccessLevelComboBox oAccessLevelComboBox;

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegistrationnamePage));
            this.pnlAction = new System.Windows.Forms.Panel();
            this.lblAction = new System.Windows.Forms.Label();
            this.lblActionDescription = new System.Windows.Forms.Label();
            this.lblRegistrationName = new System.Windows.Forms.Label();
            this.lblRegistrationDescription = new System.Windows.Forms.Label();
            this.txtRegistrationName = new System.Windows.Forms.TextBox();
            this.txtRegistrationDescription = new System.Windows.Forms.TextBox();
            this.errorProviderRegistrationName = new System.Windows.Forms.ErrorProvider(this.components);
            this.plnAccessLevel = new System.Windows.Forms.Panel();
            this.lblAccessLevel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderRegistrationName)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlAction
            // 
            resources.ApplyResources(this.pnlAction, "pnlAction");
            this.pnlAction.BackColor = System.Drawing.Color.White;
            this.pnlAction.Name = "pnlAction";
            // 
            // lblAction
            // 
            resources.ApplyResources(this.lblAction, "lblAction");
            this.lblAction.BackColor = System.Drawing.Color.White;
            this.lblAction.Name = "lblAction";
            // 
            // lblActionDescription
            // 
            resources.ApplyResources(this.lblActionDescription, "lblActionDescription");
            this.lblActionDescription.BackColor = System.Drawing.Color.White;
            this.lblActionDescription.Name = "lblActionDescription";
            // 
            // lblRegistrationName
            // 
            resources.ApplyResources(this.lblRegistrationName, "lblRegistrationName");
            this.lblRegistrationName.Name = "lblRegistrationName";
            // 
            // lblRegistrationDescription
            // 
            resources.ApplyResources(this.lblRegistrationDescription, "lblRegistrationDescription");
            this.lblRegistrationDescription.Name = "lblRegistrationDescription";
            // 
            // txtRegistrationName
            // 
            resources.ApplyResources(this.txtRegistrationName, "txtRegistrationName");
            this.txtRegistrationName.Name = "txtRegistrationName";
            // 
            // txtRegistrationDescription
            // 
            resources.ApplyResources(this.txtRegistrationDescription, "txtRegistrationDescription");
            this.txtRegistrationDescription.Name = "txtRegistrationDescription";
            // 
            // errorProviderRegistrationName
            // 
            this.errorProviderRegistrationName.ContainerControl = this;
            resources.ApplyResources(this.errorProviderRegistrationName, "errorProviderRegistrationName");
            // 
            // plnAccessLevel
            // 
            resources.ApplyResources(this.plnAccessLevel, "plnAccessLevel");
            this.plnAccessLevel.Name = "plnAccessLevel";
            // 
            // lblAccessLevel
            // 
            resources.ApplyResources(this.lblAccessLevel, "lblAccessLevel");
            this.lblAccessLevel.Name = "lblAccessLevel";
            // 
            // RegistrationnamePage
            // 
            this.Controls.Add(this.lblAccessLevel);
            this.Controls.Add(this.plnAccessLevel);
            this.Controls.Add(this.txtRegistrationDescription);
            this.Controls.Add(this.txtRegistrationName);
            this.Controls.Add(this.lblRegistrationDescription);
            this.Controls.Add(this.lblRegistrationName);
            this.Controls.Add(this.lblActionDescription);
            this.Controls.Add(this.lblAction);
            this.Controls.Add(this.pnlAction);
            this.Name = "RegistrationnamePage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderRegistrationName)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Component Designer generated code

        #region Properties

        bool IWizardPage.IsValid
        {
            get { return true; }
        }

        WizardPage IWizardPage.PreviousPage
        {
            get
            {
                // Clears any error icon so it is not left on the name box after going back.
                ClearErrorProvider();
                return WizardPage.Welcome ;
            }
        }

        WizardPage IWizardPage.NextPage
        {
            get
            {
                // Validation runs here. Returning this page's own value keeps the user on it with
                // the error icon shown.
                if (IsValidRegistrationName())
                    return WizardPage.DatabaseType;

                return WizardPage.Registrationname;
            }
        }

        bool IWizardPage.IsLastPage
        {
            get { return false; }
        }

        #endregion

        #region Public methods

        void IWizardPage.Initialize(WizardResult wizardResult)
        {
            m_Result = wizardResult  ;
            
            // A name already in the result is restored; otherwise the empty box gets focus. The
            // description is copied either way.
            if (!String.IsNullOrEmpty(m_Result.RegistrationName))
            {
                txtRegistrationName.Text = m_Result.RegistrationName;
            }
            else
            {
                txtRegistrationName.Focus();
            }
            txtRegistrationDescription.Text = m_Result.RegistrationDescription;
        }

        public bool IsValidRegistrationName()
        {
            ClearErrorProvider();                   

            // The trimmed text is written back into the box, so Result later stores the trimmed
            // name; for example "  Sales " becomes "Sales" and a name of only spaces becomes
            // empty.
            txtRegistrationName.Text = txtRegistrationName.Text.Trim();

            if (String.IsNullOrEmpty(txtRegistrationName.Text))
            {
                errorProviderRegistrationName.SetError(txtRegistrationName, Strings_Snapin_Forms.Error_RegistrationNameCannotBeEmpty);
                return false;
            }
            // A name that already has a repository registration is rejected. The lookup uses the
            // trimmed text.
            if (DWCoreConfiguration.Singleton.GetRepositoryRegistration(txtRegistrationName.Text) != null)
            {
                errorProviderRegistrationName.SetError(txtRegistrationName, Strings_Snapin_Forms.Error_RegistrationNameAlreadyExists);
                return false;
            }
           
            return true;
        }
        #endregion 
        #region Private methods

        private void ClearErrorProvider()
        {
            errorProviderRegistrationName.SetError(txtRegistrationName, String.Empty);
        }

        /// <summary>
        /// Removes every character other than ASCII letters, digits, underscore, hash and dollar.
        /// For example "My Store-1" gives "MyStore1", and a name made only of other characters
        /// gives an empty string.
        /// </summary>
        private String GetValidDatabaseName(String name)
        {
            return Regex.Replace(name, "[^a-zA-Z0-9_#\\$]", String.Empty);
        }

        #endregion Private methods


        #region Results

        WizardResult IWizardPage.Result
        {
            get
            {
                // The database name is derived from the text box at read time, so it follows the
                // last trimmed name.
                m_Result.DatabaseIndicateDatabaseName = GetValidDatabaseName(txtRegistrationName.Text);
                m_Result.RegistrationName = txtRegistrationName.Text;
                m_Result.RegistrationDescription = txtRegistrationDescription.Text;
                SetAccessLevelResult();
                return m_Result;
            }
        }

        #endregion Results
    }
}
