/*
 * Hosts the registration wizard as a fixed dialog and shows one page at a time in pnlPage. For
 * each WizardPage value, it creates a UserControl of the type named by that value's
 * WizardPageAttribute. A single WizardResult travels between pages: each switch reads the leaving
 * page's Result, then passes it to the arriving page's Initialize, so data entered on one page
 * reaches the next. Next and Back ask the current page where to go. On the last page, Next runs
 * Execute instead, which adds and saves the registration, inserts a tree node and stores the logon
 * credentials.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AlnoLix.Controls;
using AlnoLix.Tools.Configuration;
using AlnoLix.Tools;
using AlnoLix.Resource;
using AlnoLix.Tools.Log;

namespace AlnoLix.Admin.SnapIn.RegistrationWizard
{
    public class RegistrationWizard : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Panel pnlPage;
        private System.Windows.Forms.GroupBox buttonSplitter;
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.Container components;
        /// <summary>
        /// The page currently shown. Its enum value doubles as the index into m_WizardPages.
        /// </summary>
        private AlnoLix.Admin.SnapIn.CosRegistrationWizard.WizardPage m_CurrentPage;
        /// <summary>
        /// One slot per enum value below PageCount. Values without a page type keep a null slot.
        /// </summary>
        private System.Windows.Forms.UserControl[] m_WizardPages = 
            new System.Windows.Forms.UserControl[(int) AlnoLix.Admin.SnapIn.CosRegistrationWizard.WizardPage.PageCount];
        private AlnoLix.Admin.SnapIn.CosRegistrationWizard.WizardResult m_Result = 
            new AlnoLix.Admin.SnapIn.CosRegistrationWizard.WizardResult();

        #region Construction and Destruction

        public RegistrationWizard(AlnoLix.Admin.SnapIn.CommonObjectStoresNode commonObjectStoresNode)
        {
            //
            // Erforderlich für die Windows Form-Designerunterstützung
            //
            InitializeComponent();

            // The page panel covers the area from the top edge down to the button separator.
            pnlPage.Location = new Point(0, 0);
            pnlPage.Width = this.ClientRectangle.Width;
            pnlPage.Height = buttonSplitter.Location.Y;

            btnNext.Text = AlnoLix.Resource.StringResource.Singleton.GetString("Btn_Next") + " >";
            btnHelp.Text = AlnoLix.Resource.StringResource.Singleton.GetString("Btn_Help");
            btnBack.Text = "< " + AlnoLix.Resource.StringResource.Singleton.GetString("Btn_Back");
            btnCancel.Text = AlnoLix.Resource.StringResource.Singleton.GetString("Btn_Cancel");

            // Must be set before InitializeWizardPages, because that method shows the first page,
            // which is initialized with m_Result.
            m_Result.CommonObjectStoresNode = commonObjectStoresNode;

            InitializeWizardPages();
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

        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit einem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegistrationWizard));
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlPage = new System.Windows.Forms.Panel();
            this.buttonSplitter = new System.Windows.Forms.GroupBox();
            this.SuspendLayout();
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            // 
            // btnBack
            // 
            resources.ApplyResources(this.btnBack, "btnBack");
            this.btnBack.Name = "btnBack";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnNext
            // 
            resources.ApplyResources(this.btnNext, "btnNext");
            this.btnNext.Name = "btnNext";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // pnlPage
            // 
            resources.ApplyResources(this.pnlPage, "pnlPage");
            this.pnlPage.Name = "pnlPage";
            // 
            // buttonSplitter
            // 
            resources.ApplyResources(this.buttonSplitter, "buttonSplitter");
            this.buttonSplitter.Name = "buttonSplitter";
            this.buttonSplitter.TabStop = false;
            // 
            // RegistrationWizard
            // 
            this.AcceptButton = this.btnNext;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.buttonSplitter);
            this.Controls.Add(this.pnlPage);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnHelp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RegistrationWizard";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);

        }
        #endregion

        #region wizard

        private void InitializeWizardPages()
        {
            // Each value from Welcome up to, but not including, PageCount gets an instance when
            // its enum member names a page type.
            for (int i = (int) AlnoLix.Admin.SnapIn.CosRegistrationWizard.WizardPage.Welcome; i < (int) AlnoLix.Admin.SnapIn.CosRegistrationWizard.WizardPage.PageCount; i++)
            {
                Type type = this.GetWizardPageType((AlnoLix.Admin.SnapIn.CosRegistrationWizard.WizardPage) i);
                if (type != null)
                {
                    // The instance is created by full type name from the type's own assembly,
                    // which requires a public parameterless constructor.
                    m_WizardPages[i] = (UserControl) type.Assembly.CreateInstance(type.FullName);
                    m_WizardPages[i].Dock = DockStyle.Fill;
                }
            }

            ShowPage(AlnoLix.Admin.SnapIn.CosRegistrationWizard.WizardPage.Welcome);
        }

        private Type GetWizardPageType(AlnoLix.Admin.SnapIn.CosRegistrationWizard.WizardPage wizardPage)
        {
            Type enumType = typeof (AlnoLix.Admin.SnapIn.CosRegistrationWizard.WizardPage);

            // Enum members are public static fields, so this loop walks each WizardPage member and
            // inspects its attributes.
            foreach (System.Reflection.FieldInfo fieldInfo in enumType.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public))
            {
                object[] attributes = fieldInfo.GetCustomAttributes(false);

                for (int i = 0; i < attributes.Length; i++)
                {
                    // A match needs the attribute type to be exactly WizardPageAttribute (a
                    // derived type fails the GetType comparison) and the field's value to equal
                    // the requested page. If no member matches, the method returns null.
                    if (attributes[i].GetType() == typeof (AlnoLix.Admin.SnapIn.CosRegistrationWizard.WizardPageAttribute) &&
                        wizardPage == (AlnoLix.Admin.SnapIn.CosRegistrationWizard.WizardPage)fieldInfo.GetValue(fieldInfo))
                    {
                        AlnoLix.Admin.SnapIn.CosRegistrationWizard.WizardPageAttribute pageAttribute = (AlnoLix.Admin.SnapIn.CosRegistrationWizard.WizardPageAttribute) attributes[i];
                        return pageAttribute.WizardPageType;
                    }
                }
            }

            return null;
        }
	
        internal void ShowPage(AlnoLix.Admin.SnapIn.CosRegistrationWizard.WizardPage page)
        {
            // Asking for the page already shown does nothing; RegistrationNamePage relies on this
            // to stay put after a failed check.
            if (m_CurrentPage != page)
            {
                if (m_CurrentPage != AlnoLix.Admin.SnapIn.CosRegistrationWizard.WizardPage.Unknown)
                {
                    AlnoLix.Admin.SnapIn.CosRegistrationWizard.IWizardPage currentWizardPage = (AlnoLix.Admin.SnapIn.CosRegistrationWizard.IWizardPage)m_WizardPages[(int)(m_CurrentPage)];
                    // The leaving page's Result is read before removal, so whatever it wrote into
                    // the result carries over, even when going back.
                    m_Result = currentWizardPage.Result;
                    this.pnlPage.Controls.Remove(this.m_WizardPages[(int) m_CurrentPage]);
                }

                switch (page)
                {
                    // For Unknown or PageCount, the old page has already been removed, so the
                    // panel is left empty and m_CurrentPage keeps its old value.
                    case AlnoLix.Admin.SnapIn.CosRegistrationWizard.WizardPage.Unknown:
                    case AlnoLix.Admin.SnapIn.CosRegistrationWizard.WizardPage.PageCount:
                        return;
                    default:
                        this.m_WizardPages[(int) page].Dock = DockStyle.Fill;
                        this.pnlPage.Controls.Add(this.m_WizardPages[(int) page]);
                        AlnoLix.Admin.SnapIn.CosRegistrationWizard.IWizardPage wizardPage = (AlnoLix.Admin.SnapIn.CosRegistrationWizard.IWizardPage)this.m_WizardPages[(int) page];
                        wizardPage.Initialize(m_Result);
                        // m_CurrentPage is set before SetButtonState, because that method reads
                        // the current page.
                        m_CurrentPage = page;
                        this.SetButtonState();
                        break;
                }
            }
        }

        private void btnNext_Click(object sender, System.EventArgs e)
        {
            AlnoLix.Admin.SnapIn.CosRegistrationWizard.IWizardPage page = (AlnoLix.Admin.SnapIn.CosRegistrationWizard.IWizardPage)m_WizardPages[(int)(m_CurrentPage)];

            // Some pages validate inside their NextPage getter, so that check happens when
            // NextPage is read below, not in IsValid.
            if (page.IsValid)
            {
                if (page.IsLastPage)
                {
                    // No page switch follows on the last page, so its Result is read here
                    // directly.
                    m_Result = page.Result;
                    Execute();
                }
                else
                    this.ShowPage(page.NextPage);
            }
        }

        private void btnBack_Click(object sender, System.EventArgs e)
        {
            AlnoLix.Admin.SnapIn.CosRegistrationWizard.IWizardPage page = (AlnoLix.Admin.SnapIn.CosRegistrationWizard.IWizardPage)m_WizardPages[(int)(m_CurrentPage)];
            this.ShowPage(page.PreviousPage);
        }

        private void SetButtonState()
        {
            // Back is disabled only on the Welcome page.
            this.btnBack.Enabled = m_CurrentPage != AlnoLix.Admin.SnapIn.CosRegistrationWizard.WizardPage.Welcome;
            AlnoLix.Admin.SnapIn.CosRegistrationWizard.IWizardPage page = (AlnoLix.Admin.SnapIn.CosRegistrationWizard.IWizardPage)m_WizardPages[(int)(m_CurrentPage)];
            if (page.IsLastPage)
                this.btnNext.Text = AlnoLix.Resource.StringResource.Singleton.GetString("Btn_Finish");
            else
                this.btnNext.Text = AlnoLix.Resource.StringResource.Singleton.GetString("Btn_Next") + " >";
        }

        private void Execute()
        {
            try
            {
                // The order matters. The store is added before Save so the saved configuration
                // includes it, and RememberAuthenticationInfo later looks it up in Registrations
                // by the store's Name. The dialog closes only if every step succeeds.
                this.m_Result.Configuration.Registrations.Add(this.m_Result.RepositoryConnection.CommonObjectStore);
                this.m_Result.RepositoryConnection.UpdateAuthenticationSystems(false);
                this.m_Result.Configuration.Save();
                RepositoryNode repositoryNode = new RepositoryNode(this.m_Result.RepositoryConnection, this.m_Result.CommonObjectStoresNode, this.m_Result.RepositoryConnection.CommonObjectStore);
                repositoryNode.MMCNode.Insert(this.m_Result.CommonObjectStoresNode.BaseNode);
                RememberAuthenticationInfo();
                this.Close();
            }
            catch (Exception e)
            {
                // On any failure, a warning with the exception message is shown and the dialog
                // stays open. A DWCoreException is not written to the log; any other exception is.
                if (!(e is DWCoreException))
                { LOG.WriteError(e); }
                QuateTo.Controls.CommonBox.ShowWarning(SnapinEnvironment.Singleton.ProductName, String.Format(AlnoLix.Resource.StringResource.Singleton.GetString("Msg_Error_COS_DB_Registration_Failed"), e.Message), e, QuateTo.Controls.CommonBoxButtons.OK, null); 
            }
        }

        private void RememberAuthenticationInfo()
        {
            AlnoLix.Controls.AuthenticationRegistryManager authenticationRegistryManager = new AlnoLix.Controls.AuthenticationRegistryManager();
            try
            {
                QuateTo.Tools.Authentication.AuthenticationCredentials credentials = m_Result.COSLogonInformationControl.CurrentCredentials;
                // The credentials are saved against the registration found under the store's name,
                // which Execute added just before this call.
                authenticationRegistryManager.TrySave(credentials.SsoProviderType, credentials.UserName, credentials.Password, credentials.SavePassword, m_Result.Configuration.Registrations[m_Result.RepositoryConnection.CommonObjectStore.Name]);
	        }
        	catch (Exception e)
            {
                // Failures here are logged (except DWCoreException) and swallowed, so Execute
                // still goes on to close the dialog.
                if (!(e is DWCoreException))
                { LOG.WriteError(e); }
        	}
        }
        #endregion
    }
}
