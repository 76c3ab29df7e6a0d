/*
 * Shows the last, read-only page of the registration wizard. Initialize hands it the shared
 * WizardResult, and the page turns that result's database, logon and registration settings into
 * lines of a summary list. Result hands the same object back unchanged. The page reports itself as
 * valid and as the last page, so the hosting wizard runs the registration instead of asking it for
 * a following page.
 */
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using AlnoLix.Tools.Configuration;
using AlnoLix.Resource;

namespace AlnoLix.Admin.SnapIn.CosRegistrationWizard
{
    public class RegistrationEndPage : System.Windows.Forms.UserControl, AlnoLix.Admin.SnapIn.CosRegistrationWizard.IWizardPage
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.Container components;
        private System.Windows.Forms.Label lblFinish;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.ListBox lstSummary;
        private System.Windows.Forms.PictureBox picFinish;
        /// <summary>
        /// Shared wizard state, set by Initialize. FillSummary reads it, so the list stays empty
        /// until Initialize has run.
        /// </summary>
        private WizardResult m_Result;

        public RegistrationEndPage()
        {
            // Dieser Aufruf ist für den Windows Form-Designer erforderlich.
            InitializeComponent();
            // Runs after InitializeComponent, because picFinish is only created there.
            picFinish.Image = AlnoLix.Resource.ImageManager.Singleton.GetImage(SpecialImages.RepositoryWizard);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegistrationEndPage));
            this.lblFinish = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.lstSummary = new System.Windows.Forms.ListBox();
            this.picFinish = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picFinish)).BeginInit();
            this.SuspendLayout();
            // 
            // lblFinish
            // 
            resources.ApplyResources(this.lblFinish, "lblFinish");
            this.lblFinish.BackColor = System.Drawing.Color.White;
            this.lblFinish.Name = "lblFinish";
            // 
            // lblDescription
            // 
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.BackColor = System.Drawing.Color.White;
            this.lblDescription.Name = "lblDescription";
            // 
            // lstSummary
            // 
            resources.ApplyResources(this.lstSummary, "lstSummary");
            this.lstSummary.BackColor = System.Drawing.SystemColors.Window;
            this.lstSummary.Name = "lstSummary";
			this.lstSummary.SelectionMode = System.Windows.Forms.SelectionMode.None;
            // 
            // picFinish
            // 
            resources.ApplyResources(this.picFinish, "picFinish");
            this.picFinish.Name = "picFinish";
            this.picFinish.TabStop = false;
            // 
            // RegistrationEndPage
            // 
			this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.picFinish);
            this.Controls.Add(this.lstSummary);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.lblFinish);
            this.Name = "RegistrationEndPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.picFinish)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region IWizardPage Member

        /// <summary>
        /// There is no input on this page to check, so it never blocks Finish.
        /// </summary>
        bool AlnoLix.Admin.SnapIn.CosRegistrationWizard.IWizardPage.IsValid
        {
            get { return true; }
        }

        AlnoLix.Admin.SnapIn.CosRegistrationWizard.WizardPage AlnoLix.Admin.SnapIn.CosRegistrationWizard.IWizardPage.PreviousPage
        {
            get { return WizardPage.RegistrationName; }
        }

        AlnoLix.Admin.SnapIn.CosRegistrationWizard.WizardPage AlnoLix.Admin.SnapIn.CosRegistrationWizard.IWizardPage.NextPage
        {
            // The page returns itself here. Because IsLastPage is true, the wizard's Next handler
            // calls Execute and never reads this value.
            get { return WizardPage.RegistrationEnd; }
        }

        bool AlnoLix.Admin.SnapIn.CosRegistrationWizard.IWizardPage.IsLastPage
        {
            get { return true; }
        }

        /// <summary>
        /// m_Result must be stored before FillSummary, which dereferences it. Calling Initialize
        /// again rebuilds the whole list.
        /// </summary>
        void AlnoLix.Admin.SnapIn.CosRegistrationWizard.IWizardPage.Initialize(WizardResult wizardResult)
        {
            m_Result = wizardResult;
            FillSummary();
        }

        AlnoLix.Admin.SnapIn.CosRegistrationWizard.WizardResult AlnoLix.Admin.SnapIn.CosRegistrationWizard.IWizardPage.Result
        {
            get { return m_Result; }
        }
        #endregion
        private void FillSummary()
        {
            // Clearing first stops a second visit (Back, then Next) from appending a second copy
            // of every line.
            lstSummary.Items.Clear();

            // Only the SqlServer2000 and Oracle9i cases add database lines. Any other type goes
            // straight to the shared lines below.
            switch (m_Result.DatabaseType)
            {
                case DatabaseProviderType.SqlServer2000:
                    lstSummary.Items.Add(AlnoLix.Resource.StringResource.Singleton.GetStringWithReplace("Wizard_Endpage_DatabaseType", "Microsoft SQL Server 2000/2005"));
                    // Empty entries are blank spacer rows between the summary items.
                    lstSummary.Items.Add(string.Empty);
                    lstSummary.Items.Add(AlnoLix.Resource.StringResource.Singleton.GetStringWithReplace("Wizard_Endpage_ServerName", m_Result.ConnectionString.DataSource));
                    lstSummary.Items.Add(string.Empty);
                    lstSummary.Items.Add(AlnoLix.Resource.StringResource.Singleton.GetStringWithReplace("Wizard_Endpage_DatabaseName", m_Result.ConnectionString.InitialCatalog));
                    lstSummary.Items.Add(string.Empty);
                    // Windows authentication shows the Wizard_Endpage_WindowsAuth text in place of
                    // a user name, and NamePwd shows the connection's UserID. Any other value adds
                    // no user line.
                    switch (m_Result.SQLAuthenticationType)
                    {
                        case SQLAuthenticationType.Windows:
                            lstSummary.Items.Add(AlnoLix.Resource.StringResource.Singleton.GetStringWithReplace("Wizard_Endpage_UserName", AlnoLix.Resource.StringResource.Singleton.GetString("Wizard_Endpage_WindowsAuth")));
                            break;
                        case SQLAuthenticationType.NamePwd:
                            lstSummary.Items.Add(AlnoLix.Resource.StringResource.Singleton.GetStringWithReplace("Wizard_Endpage_UserName", m_Result.ConnectionString.UserID));
                            break;
                    }
                    break;
                case DatabaseProviderType.Oracle9i:
                    lstSummary.Items.Add(AlnoLix.Resource.StringResource.Singleton.GetStringWithReplace("Wizard_Endpage_DatabaseType", "Oracle"));
                    lstSummary.Items.Add(string.Empty);
                    lstSummary.Items.Add(AlnoLix.Resource.StringResource.Singleton.GetStringWithReplace("Wizard_Endpage_ServerName", m_Result.ConnectionString.DataSource));
                    lstSummary.Items.Add(string.Empty);
                    // The UserID is first placed into the Wizard_Endpage_Administrator text, and
                    // that result is then passed into the user-name text.
                    lstSummary.Items.Add(AlnoLix.Resource.StringResource.Singleton.GetStringWithReplace("Wizard_Endpage_UserName", AlnoLix.Resource.StringResource.Singleton.GetStringWithReplace("Wizard_Endpage_Administrator", m_Result.ConnectionString.UserID)));
                    break;
            }

            lstSummary.Items.Add(string.Empty);
            lstSummary.Items.Add(string.Empty);
            // This text takes two values from the logon control: the product name and the user
            // name.
            lstSummary.Items.Add(AlnoLix.Resource.StringResource.Singleton.GetStringWithReplace("Wizard_Endpage_COS_Authentification", m_Result.COSLogonInformationControl.ProductName, m_Result.COSLogonInformationControl.UserName));
            lstSummary.Items.Add(string.Empty);
            lstSummary.Items.Add(AlnoLix.Resource.StringResource.Singleton.GetStringWithReplace("Wizard_Endpage_RegistrationName", m_Result.RepositoryConnection.CommonObjectStore.Name));
            lstSummary.Items.Add(string.Empty);
            // The save-login line shows the Cap_Yes or Cap_No resource text, depending on the
            // current credentials' AutomaticLogin flag.
            if (m_Result.COSLogonInformationControl.CurrentCredentials.AutomaticLogin)
            {
                lstSummary.Items.Add(AlnoLix.Resource.StringResource.Singleton.GetStringWithReplace("Wizard_Endpage_SaveLogin", AlnoLix.Resource.StringResource.Singleton.GetString("Cap_Yes")));
            }
            else
            {
                lstSummary.Items.Add(AlnoLix.Resource.StringResource.Singleton.GetStringWithReplace("Wizard_Endpage_SaveLogin", AlnoLix.Resource.StringResource.Singleton.GetString("Cap_No")));
            }
            lstSummary.Items.Add(string.Empty);
        }
    }
}
