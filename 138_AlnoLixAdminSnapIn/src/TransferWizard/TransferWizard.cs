/*
 * Runs a multi-page wizard that copies, exports or imports a repository object, depending on which
 * constructor is used. Each constructor seeds a shared WizardResult, then Localize builds the page
 * controls by reflection over the WizardPage enum and shows the first page. Pages are UserControls
 * cast to IWizardPage. On each page change, the leaving page's Result replaces m_Result and the
 * arriving page is initialized with it, so settings flow from page to page. Next and Back ask the
 * current page for its neighbour.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Reflection;
using Ironring.Management.MMC;

using System.Windows.Forms;

using QuateTo.Controls;
using AlnoLix.Tools;
using AlnoLix.Admin.SnapIn;
using AlnoLix.Resource;
using AlnoLix.Tree;

namespace AlnoLix.Admin.SnapIn.TransferWizard
{
    /// <summary>
    /// Summary description for TransferWizard.
    /// </summary>
    public class TransferWizard : System.Windows.Forms.Form
    {
        private System.ComponentModel.Container components;

        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Panel pnlWizardPage;
        private System.Windows.Forms.GroupBox splitter;

        /// <summary>
        /// Unknown means no page is shown yet. ShowPage uses it to skip reading a result from a
        /// leaving page.
        /// </summary>
        private WizardPage m_CurrentPage = WizardPage.Unknown;
        /// <summary>
        /// Indexed by the integer value of WizardPage, with PageCount as the length. A slot stays
        /// null when its enum member has no WizardPageAttribute or the chosen mode skips it.
        /// </summary>
        private System.Windows.Forms.UserControl[] m_WizardPages = new System.Windows.Forms.UserControl[(int)WizardPage.PageCount];
        private System.Windows.Forms.PictureBox picPicture;
        /// <summary>
        /// Replaced by each leaving page's Result, so later pages see what earlier pages chose.
        /// </summary>
        private WizardResult m_Result = new WizardResult();

        public TransferWizard(TransferObjectType tObjType, string objType, Guid objID, string objName, RepositoryConnection conn, BaseNode baseNode)
        {
            // Copy mode is the only constructor that sets BaseNode, and the only mode whose page
            // loop starts at index 1.
            m_Result.TransferType = TransferType.Copy;
            m_Result.BaseNode = baseNode;
            m_Result.ObjectID = objID;
            m_Result.ObjectName = objName;
            m_Result.ObjectType = objType;
            m_Result.SourceRepoConnection = conn;
            m_Result.TransferObjectType = tObjType;

            // The result is filled before this call because Localize goes on to build the pages
            // and passes m_Result to the first one.
            InitializeComponent
                ();
            InitializeForm();
            Localize();
        }

        public TransferWizard(TransferObjectType tObjType, string objType, Guid objID, string objName, RepositoryConnection conn)
        {
            // Export mode takes the same object details as copy but no base node. Its pages are
            // built from index 2 on.
            m_Result.TransferType = TransferType.Export;
            m_Result.ObjectID = objID;
            m_Result.ObjectName = objName;
            m_Result.ObjectType = objType;
            m_Result.SourceRepoConnection = conn;
            m_Result.TransferObjectType = tObjType;

            InitializeComponent();
            InitializeForm();
            Localize();
        }

        public TransferWizard(TransferObjectType tObjType, Guid parentID, string parentObjectType, string importObjectType, RepositoryConnection conn, Project parentProj)
        {
            // Import mode works on a parent object and project, so ObjectID and ObjectName are not
            // set here.
            m_Result.TransferType = TransferType.Import;
            m_Result.ObjectType = importObjectType;
            m_Result.ParentObjectType = parentObjectType;
            m_Result.ParentObjectID = parentID;
            m_Result.SourceRepoConnection = conn;
            m_Result.TransferObjectType = tObjType;
            m_Result.SelectedProject = parentProj;

            InitializeComponent();
            InitializeForm();
            Localize();
        }
        
        /// <summary>
        /// Clean up any resources being used.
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

        private void InitializeForm()
        {
        }

        private void Localize()
        {
            this.picPicture.Image = ImageManager.Singleton.GetImage(SpecialImages.RepositoryWizard);
            // SetButtonState overwrites this caption as soon as InitializeWizardPages shows the
            // first page.
            this.btnNext.Text = StringResource.Singleton.GetString("Btn_Next") + " >";
            this.btnHelp.Text = StringResource.Singleton.GetString("Btn_Help");
            this.btnBack.Text = "< " + StringResource.Singleton.GetString("Btn_Back");
            this.btnCancel.Text = StringResource.Singleton.GetString("Btn_Cancel");

            InitializeWizardPages();
        }

        private void InitializeWizardPages()
        {
            if (m_Result.TransferType == TransferType.Copy)
            {
                // Index 0 is skipped. Each slot up to PageCount-1 whose member has a
                // WizardPageAttribute gets a new instance of that attribute's type, made by its
                // public parameterless constructor.
                for (int i = 1; i < (int)WizardPage.PageCount; i++) 
                {
                    Type page = GetWizardPageType((WizardPage)i);
                    if (page != null) 
                    {
                        m_WizardPages[i] = (UserControl)page.Assembly.CreateInstance(page.FullName);
                        m_WizardPages[i].Dock = DockStyle.Fill;
                    }
                
                }

                ShowPage(WizardPage.Destination);
            }
            else
            {
                // Slot 1 is not created here. If PageCount were 5, slots 2, 3 and 4 are filled,
                // and showing the page with value 1 in export or import would reach a null slot.
                for (int i = 2; i < (int)WizardPage.PageCount; i++) 
                {
                    Type page = GetWizardPageType((WizardPage)i);
                    if (page != null) 
                    {
                        m_WizardPages[i] = (UserControl)page.Assembly.CreateInstance(page.FullName);
                        m_WizardPages[i].Dock = DockStyle.Fill;
                    }
                
                }

                ShowPage(WizardPage.SelectFile);
            }
        }

        /// <summary>
        /// Scans the public static fields of the WizardPage enum, which are its members. Returns
        /// the WizardPageType of the member that carries a WizardPageAttribute and equals
        /// wizardPage, or null if none does. Only the exact attribute type matches, not subclasses
        /// of it.
        /// </summary>
        private Type GetWizardPageType(WizardPage wizardPage) 
        {
            Type pageType = typeof(WizardPage);
            FieldInfo[] fields = pageType.GetFields(BindingFlags.Static | BindingFlags.Public);

            foreach(FieldInfo f in fields) 
            {
                object[] attrs = f.GetCustomAttributes(false);
                for (int i = 0; i < attrs.Length; i++) 
                {
                    if (attrs[i].GetType() == typeof(WizardPageAttribute)) 
                    {
                        // GetValue on a static field ignores its argument, so passing f still
                        // yields the member's value.
                        if (wizardPage == (WizardPage)f.GetValue(f)) 
                        {
                            return ((WizardPageAttribute)attrs[i]).WizardPageType;
                        }
                    }
                }
            }
        
            return null;
        }

        internal void ShowPage(WizardPage page) 
        {
            // Asking for the page already shown changes nothing.
            if (m_CurrentPage != page) 
            {
                if (m_CurrentPage != WizardPage.Unknown) 
                {
                    // The leaving page's Result is read before the page is removed, so edits made
                    // on it carry into m_Result.
                    IWizardPage wizPage = (IWizardPage)m_WizardPages[(int)m_CurrentPage];
                    m_Result = wizPage.Result;
                    this.pnlWizardPage.Controls.Remove(m_WizardPages[(int)m_CurrentPage]);
                }

                // For Unknown or PageCount, the old page is removed but nothing is added, and
                // m_CurrentPage keeps its old value.
                if (page != WizardPage.Unknown && page != WizardPage.PageCount) 
                {
                    m_WizardPages[(int)page].Dock = DockStyle.Fill;
                    this.pnlWizardPage.Controls.Add(m_WizardPages[(int)page]);

                    ((IWizardPage)m_WizardPages[(int)page]).Initialize(m_Result);

                    m_CurrentPage = page;

                    // SetButtonState reads m_CurrentPage, so it must follow the assignment above.
                    SetButtonState();
                    // The page named ChangeNamePage is passed over when ChangeName is false. The
                    // wizard goes forward if AfterChangeNamePage is false and back otherwise.
                    // Going forward still passes through btnNext_Click, so that page's IsValid and
                    // NextPage decide where it lands.
                    if (m_WizardPages[(int)page].Name == "ChangeNamePage" && m_Result.ChangeName == false)
                    {
                        if (m_Result.AfterChangeNamePage == false)
                            this.btnNext_Click(this, System.EventArgs.Empty);
                        else
                            this.btnBack_Click(this, System.EventArgs.Empty);
                    }
                }
            }
        }

        private void SetButtonState()
        {
            // Back is disabled only on Destination, the first page in copy mode. On SelectFile,
            // the first page in export and import, Back stays enabled.
            if (m_CurrentPage == WizardPage.Destination) 
            {
                btnBack.Enabled = false;
            } 
            else 
            {
                btnBack.Enabled = true;
            }

            IWizardPage wizPage = (IWizardPage)m_WizardPages[(int)m_CurrentPage];
            // The Next button becomes Finish on the page that reports itself as last.
            if (wizPage.IsLastPage) 
            {
                this.btnNext.Text = StringResource.Singleton.GetString("Btn_Finish");
            } 
            else 
            {
                this.btnNext.Text = StringResource.Singleton.GetString("Btn_Next") + " >";
            }
        }

        public void ShowHelp()
        {
            // At most one topic is shown, chosen by TransferType and then TransferObjectType. Any
            // combination not listed here shows no help.
            if (m_Result.TransferType == TransferType.Copy)
            {
                if (m_Result.TransferObjectType == TransferObjectType.COS)
                {
                    QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.WizardCOSCopy);
                }
                if (m_Result.TransferObjectType == TransferObjectType.Project)
                {
                    QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.WizardSalesMartCopy);
                }
                if (m_Result.TransferObjectType == TransferObjectType.SSO)
                {
                    QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.WizardSSOCopy);
                }
                if (m_Result.TransferObjectType == TransferObjectType.AleaPerm)
                {
                    QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.WizardAleaPermCopy);
                }
            }
            if (m_Result.TransferType == TransferType.Import)
            {
                if (m_Result.TransferObjectType == TransferObjectType.COS)
                {
                    QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.WizardCOSImport);
                }
                if (m_Result.TransferObjectType == TransferObjectType.Project)
                {
                    QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.WizardSalesMartImport);
                }
                if (m_Result.TransferObjectType == TransferObjectType.SSO)
                {
                    QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.WizardSSOImport);
                }
                if (m_Result.TransferObjectType == TransferObjectType.AleaPerm)
                {
                    QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.WizardAleaPermImport);
                }
            }
            if (m_Result.TransferType == TransferType.Export)
            {
                if (m_Result.TransferObjectType == TransferObjectType.COS)
                {
                    QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.WizardCOSExport);
                }
                if (m_Result.TransferObjectType == TransferObjectType.Project)
                {
                    QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.WizardSalesMartExport);
                }
                if (m_Result.TransferObjectType == TransferObjectType.SSO)
                {
                    QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.WizardSSOExport);
                }
                if (m_Result.TransferObjectType == TransferObjectType.AleaPerm)
                {
                    QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.WizardAleaPermExport);
                }
            }
            
        }

        private void btnNext_Click(object sender, System.EventArgs e)
        {
            IWizardPage wizPage = (IWizardPage)m_WizardPages[(int)m_CurrentPage];
            // An invalid page keeps the wizard where it is, and this method shows no message.
            if (wizPage.IsValid) 
            {
                if (wizPage.IsLastPage) 
                {
                    // On the last page only the final result is taken. There is no page change,
                    // and nothing here closes the form.
                    m_Result = wizPage.Result;
                } 
                else 
                {
                    ShowPage(wizPage.NextPage);
                }
            }
        }

        private void btnBack_Click(object sender, System.EventArgs e)
        {
            IWizardPage wizPage = (IWizardPage)m_WizardPages[(int)m_CurrentPage];
            // Back has no validity check, but ShowPage still copies the leaving page's Result into
            // m_Result.
            ShowPage(wizPage.PreviousPage);
        }

        /// <summary>
        /// The dialog closes through btnCancel's DialogResult.Cancel and the form's CancelButton,
        /// not through this handler.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Handles F1 on the form the same way as the Help button.
        /// </summary>
        private void FixedDialog_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            ShowHelp();
        }

        private void btnHelp_Click(object sender, System.EventArgs e)
        {
            ShowHelp();
        }
        #region Vom Designer generierter Code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransferWizard));
            this.splitter = new System.Windows.Forms.GroupBox();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.pnlWizardPage = new System.Windows.Forms.Panel();
            this.picPicture = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // splitter
            // 
            resources.ApplyResources(this.splitter, "splitter");
            this.splitter.Name = "splitter";
            this.splitter.TabStop = false;
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnNext
            // 
            resources.ApplyResources(this.btnNext, "btnNext");
            this.btnNext.Name = "btnNext";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnBack
            // 
            resources.ApplyResources(this.btnBack, "btnBack");
            this.btnBack.Name = "btnBack";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // pnlWizardPage
            // 
            resources.ApplyResources(this.pnlWizardPage, "pnlWizardPage");
            this.pnlWizardPage.Name = "pnlWizardPage";
            // 
            // picPicture
            // 
            resources.ApplyResources(this.picPicture, "picPicture");
            this.picPicture.Name = "picPicture";
            this.picPicture.TabStop = false;
            // 
            // TransferWizard
            // 
            this.AcceptButton = this.btnNext;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.splitter);
            this.Controls.Add(this.picPicture);
            this.Controls.Add(this.pnlWizardPage);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnNext);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TransferWizard";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.FixedDialog_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.picPicture)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
