/*
 * Collects the registration's name and description for the wizard, plus an access-level
 * configuration outside simple mode. Initialize fills the text boxes from the shared WizardResult.
 * The NextPage getter validates the name before letting the wizard move on. The Result getter
 * copies the trimmed text and the chosen configuration back into that result. Several getters have
 * side effects (validating, clearing the error icon, writing the result), and the wizard relies on
 * them when it reads these properties during navigation.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlnoLix.Resource;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;

namespace AlnoLix.Admin.SnapIn.CosRegistrationWizard
{
    public class RegistrationNamePage : System.Windows.Forms.UserControl, AlnoLix.Admin.SnapIn.CosRegistrationWizard.IWizardPage
    {
        private System.Windows.Forms.Panel pnlAction;
        private System.Windows.Forms.Label lblAction;
        private System.Windows.Forms.Label lblActionDescription;
        private System.Windows.Forms.Label lblRegistrationName;
        private System.Windows.Forms.Label lblRegistrationDescription;
        private System.Windows.Forms.TextBox txtRegistrationName;
        private System.Windows.Forms.TextBox txtRegistrationDescription;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ErrorProvider errorProviderRegistrationName;
        private WizardResult m_Result;
        private System.Windows.Forms.Label lblAccessLevel;
        private System.Windows.Forms.Panel plnAccessLevel;
        /// <summary>
        /// Created only when not in simple mode; otherwise it stays null.
        /// </summary>
        AccessLevelComboBox oAccessLevelComboBox;
        public RegistrationNamePage()
        {
            // Dieser Aufruf ist für den Windows Form-Designer erforderlich.
            InitializeComponent();
            // The same SimpleMode flag is tested here and in SetAccessLevelResult, so the combo
            // box is only read when it was created.
            lblAccessLevel.Visible = !SnapinEnvironment.Singleton.SimpleMode;

            if (!SnapinEnvironment.Singleton.SimpleMode)
            {
                InitializeAccessLevel();
            }
        }
        private void InitializeAccessLevel()
        {
            oAccessLevelComboBox = new AccessLevelComboBox(DWCoreConfiguration.Singleton.MachineConfiguration);
            plnAccessLevel.Controls.Add(oAccessLevelComboBox);
        }
        private void SetAccessLevelResult()
        {
            if (!SnapinEnvironment.Singleton.SimpleMode)
            {
                m_Result.Configuration = oAccessLevelComboBox.SelectedConfiguration;
            }
            else
            {
                // In simple mode no choice is offered, and the machine configuration is used
                // directly.
                m_Result.Configuration = DWCoreConfiguration.Singleton.MachineConfiguration;
            }
        }
        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit einem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegistrationNamePage));
            this.pnlAction = new System.Windows.Forms.Panel();
            this.lblAction = new System.Windows.Forms.Label();
            this.lblActionDescription = new System.Windows.Forms.Label();
            this.lblRegistrationName = new System.Windows.Forms.Label();
            this.lblRegistrationDescription = new System.Windows.Forms.Label();
            this.txtRegistrationName = new System.Windows.Forms.TextBox();
            this.txtRegistrationDescription = new System.Windows.Forms.TextBox();
            this.errorProviderRegistrationName = new System.Windows.Forms.ErrorProvider(this.components);
            this.lblAccessLevel = new System.Windows.Forms.Label();
            this.plnAccessLevel = new System.Windows.Forms.Panel();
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
            // lblAccessLevel
            // 
            resources.ApplyResources(this.lblAccessLevel, "lblAccessLevel");
            this.lblAccessLevel.Name = "lblAccessLevel";
            // 
            // plnAccessLevel
            // 
            resources.ApplyResources(this.plnAccessLevel, "plnAccessLevel");
            this.plnAccessLevel.Name = "plnAccessLevel";
            // 
            // RegistrationNamePage
            // 
            this.Controls.Add(this.lblAccessLevel);
            this.Controls.Add(this.plnAccessLevel);
            this.Controls.Add(this.lblActionDescription);
            this.Controls.Add(this.lblAction);
            this.Controls.Add(this.txtRegistrationDescription);
            this.Controls.Add(this.txtRegistrationName);
            this.Controls.Add(this.lblRegistrationDescription);
            this.Controls.Add(this.lblRegistrationName);
            this.Controls.Add(this.pnlAction);
            this.Name = "RegistrationNamePage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderRegistrationName)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region IWizardPage Member
        
        #region IWizardPage Member

        bool AlnoLix.Admin.SnapIn.CosRegistrationWizard.IWizardPage.IsValid
        {
            get { return true; }
        }

        AlnoLix.Admin.SnapIn.CosRegistrationWizard.WizardPage AlnoLix.Admin.SnapIn.CosRegistrationWizard.IWizardPage.PreviousPage
        {
            get 
            {
                // Going back removes any error icon left over from a failed name check.
                ClearErrorProvider();
                return WizardPage.COSLogonInformation; 
            }
        }

        AlnoLix.Admin.SnapIn.CosRegistrationWizard.WizardPage AlnoLix.Admin.SnapIn.CosRegistrationWizard.IWizardPage.NextPage
        {
            get 
            {
                // A failed check returns this same page. The wizard's ShowPage ignores a request
                // for the page already shown, so the page stays in place with its error icon
                // visible.
                if (IsValidRegistrationName())
                {
                    return WizardPage.RegistrationEnd;
                }
                else
                {
                    return WizardPage.RegistrationName;
                }
            }
        }

        bool AlnoLix.Admin.SnapIn.CosRegistrationWizard.IWizardPage.IsLastPage
        {
            get { return false; }
        }

        void AlnoLix.Admin.SnapIn.CosRegistrationWizard.IWizardPage.Initialize(WizardResult wizardResult)
        {
            m_Result = wizardResult;

            txtRegistrationName.Text = m_Result.RegistrationName;
            // Focus goes to the name box only when no name has been entered yet.
            if (String.IsNullOrEmpty(txtRegistrationName.Text))
            {
                txtRegistrationName.Focus();
            }
            txtRegistrationDescription.Text = m_Result.RegistrationDescription;
        }
        public bool IsValidRegistrationName()
        {
            ClearErrorProvider();
            //remove trailing and leading blanks
            txtRegistrationName.Text = txtRegistrationName.Text.Trim();
            if (String.IsNullOrEmpty(txtRegistrationName.Text))
            {
                this.errorProviderRegistrationName.SetError(txtRegistrationName, Strings_Snapin_Forms.Error_RegistrationNameCannotBeEmpty);
                return false;
            }
            // A name is rejected when the machine configuration already holds a registration under
            // that name.
            if (DWCoreConfiguration.Singleton.GetRepositoryRegistration(txtRegistrationName.Text) != null)
            {
                this.errorProviderRegistrationName.SetError(txtRegistrationName, Strings_Snapin_Forms.Error_RegistrationNameAlreadyExists);
                return false;
            }
            return true;
        }
        private void ClearErrorProvider()
        {
            this.errorProviderRegistrationName.SetError(this.txtRegistrationName, string.Empty);
        }

        AlnoLix.Admin.SnapIn.CosRegistrationWizard.WizardResult AlnoLix.Admin.SnapIn.CosRegistrationWizard.IWizardPage.Result
        {
            get 
            {
                // Every read writes the current box contents into both the store object and the
                // plain result fields. The wizard reads this when leaving the page in either
                // direction, so edits survive Back as well as Next.
                m_Result.RepositoryConnection.CommonObjectStore.Name = this.txtRegistrationName.Text;
                m_Result.RepositoryConnection.CommonObjectStore.Description = this.txtRegistrationDescription.Text;
                m_Result.RegistrationName = this.txtRegistrationName.Text;
                m_Result.RegistrationDescription = this.txtRegistrationDescription.Text;

                // Sets m_Result.Configuration, the configuration that the wizard's Execute adds
                // the new registration to.
                SetAccessLevelResult();

                return m_Result; 
            }
        }
        #endregion
        #endregion
    }
}
