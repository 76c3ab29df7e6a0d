/*
 * Final wizard page that shows the collected WizardResult values as text lines in a read-only list
 * box, and can cover that list with an animated busy bar. The wizard hands the shared result in
 * through Initialize, which stores it and rebuilds the summary, and Result hands the same object
 * back unchanged. ShowBusyBar and HideBusyBar let the caller swap the summary for the busy
 * indicator while work runs, and SetDescription replaces the heading text. The page always reports
 * itself as valid and as the last page, so the wizard has nowhere further to go.
 */
using System.Windows.Forms;
using System.Drawing;
using Text = System.Text;

namespace AlnoLix.Admin.SnapIn.CosCreationWizard
{
	/// <summary>
	/// Summary description for CreationEndPage.
	/// </summary>
	public class CreationEndPage : System.Windows.Forms.UserControl, IWizardPage
	{
        #region Private members

        /// <summary>
        /// Shared wizard state set by Initialize. FillSummary dereferences it and its
        /// ConnectionString, so both must be non-null before the summary is built.
        /// </summary>
        private WizardResult m_Result;
        private System.Windows.Forms.PictureBox picFinish;
        private System.Windows.Forms.ListBox lstSummary;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Label lblFinish;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Created with the page, but configured and added to Controls only by InitializeBusyBar.
        /// It stays hidden until ShowBusyBar.
        /// </summary>
        private QuateTo.Controls.BusyBar2 m_BusyBar = new QuateTo.Controls.BusyBar2();

        #endregion

        #region Constructor
        public CreationEndPage()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Set image
            this.picFinish.Image = AlnoLix.Resource.ImageManager.Singleton.GetImage(AlnoLix.Resource.SpecialImages.RepositoryWizard);
            
            // Initialize BusyBar
            InitializeBusyBar();
        }

        /// <summary>
        /// Reads lstSummary's position and size, so it only works after InitializeComponent has
        /// created and laid out the list. The constructor keeps that order.
        /// </summary>
        private void InitializeBusyBar()
        {
            m_BusyBar.BusyBar.AutoProgressSpeed = 254;
            m_BusyBar.BusyBar.Name = "m_BusyBar";

            m_BusyBar.BusyBar.ProgressType = QuateTo.Controls.BusyBarExt.BusyBarExtTypeConstants.PROGRESS_TYPE_AUTOCYLE;
            m_BusyBar.BusyBar.ProgressStyle = QuateTo.Controls.BusyBarExt.BusyBarExtStyleConstants.PROGRESS_STYLE_SEVEN;
            m_BusyBar.BusyBar.ShowBorder = false;

            m_BusyBar.Show3DBackground = true;

            m_BusyBar.LeftBusyBarImage.Image = Resource.ImageManager.Singleton.GetImage(Resource.Images.DotMaxAmpLeft, 2);
            m_BusyBar.RightBusyBarImage.Image = Resource.ImageManager.Singleton.GetImage(Resource.Images.DotMaxAmpRight, 2);
        
            m_BusyBar.Left = lstSummary.Left;
            // The bar overlays the summary list one third of the way down, at the list's full
            // width. For example, a list at Top 40 with Height 120 puts the bar at Top 80.
            m_BusyBar.Top = lstSummary.Top + lstSummary.Height/3;
            m_BusyBar.Size = new System.Drawing.Size(lstSummary.Width,m_BusyBar.Height);
            // Copying the anchor makes the bar resize along with the list when the page is
            // resized.
            m_BusyBar.Anchor = lstSummary.Anchor;
            m_BusyBar.Visible = false;
            // Because the bar is in Controls, it is disposed along with the page's other child
            // controls.
            this.Controls.Add(m_BusyBar);
        }
        #endregion		

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && components!=null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreationEndPage));
            this.picFinish = new System.Windows.Forms.PictureBox();
            this.lstSummary = new System.Windows.Forms.ListBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblFinish = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picFinish)).BeginInit();
            this.SuspendLayout();
            // 
            // picFinish
            // 
            resources.ApplyResources(this.picFinish, "picFinish");
            this.picFinish.Name = "picFinish";
            this.picFinish.TabStop = false;
            // 
            // lstSummary
            // 
            resources.ApplyResources(this.lstSummary, "lstSummary");
            this.lstSummary.BackColor = System.Drawing.SystemColors.Window;
            this.lstSummary.Name = "lstSummary";
            this.lstSummary.SelectionMode = System.Windows.Forms.SelectionMode.None;
            // 
            // lblDescription
            // 
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.BackColor = System.Drawing.Color.White;
            this.lblDescription.Name = "lblDescription";
            // 
            // lblFinish
            // 
            resources.ApplyResources(this.lblFinish, "lblFinish");
            this.lblFinish.BackColor = System.Drawing.Color.White;
            this.lblFinish.Name = "lblFinish";
            // 
            // CreationEndPage
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lstSummary);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.lblFinish);
            this.Controls.Add(this.picFinish);
            this.Name = "CreationEndPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.picFinish)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

        #region IWizardPage Members

        bool IWizardPage.IsValid
        {
            get
            {
                // The page has no input, so it never blocks finishing.
                return true;
            }
        }

        WizardPage IWizardPage.PreviousPage
        {
            get
            {
                return WizardPage.AuthenticationSystems;
            }
        }

        WizardPage IWizardPage.NextPage
        {
            get
            {
                // No page follows this one, and IsLastPage returning true lets the wizard finish
                // here.
                return WizardPage.Unknown;
            }
        }

        bool IWizardPage.IsLastPage
        {
            get
            {
                return true;
            }
        }

        void IWizardPage.Initialize(WizardResult wizardResult)
        {
            m_Result = wizardResult;
            // The summary is rebuilt on every Initialize, so revisiting the page shows edits made
            // on earlier pages. A null wizardResult makes FillSummary throw a
            // NullReferenceException.
            FillSummary();
        }

        WizardResult IWizardPage.Result
        {
            get 
            {
                return m_Result;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Builds the summary as one list item per line, with empty-string items as blank
        /// separators. Sections follow a fixed order: registration name, database details, COS
        /// user, save-login flag, then authentication systems.
        /// </summary>
        private void FillSummary()
        {
            this.lstSummary.Items.Clear();
            this.lstSummary.Items.Add(Resource.StringResource.Singleton.GetStringWithReplace("Wizard_Endpage_RegistrationName",m_Result.RegistrationName));
            this.lstSummary.Items.Add(string.Empty);
            // Only SQL Server and Oracle add database lines. Any other provider type goes straight
            // to the COS authentication section.
            switch(m_Result.DatabaseType)
            {
                case Tools.Configuration.DatabaseProviderType.SqlServer2000:
                    this.lstSummary.Items.Add(Resource.StringResource.Singleton.GetStringWithReplace("Wizard_Endpage_DatabaseType","Microsoft SQL Server 2000/2005"));
                    this.lstSummary.Items.Add(string.Empty);
                    this.lstSummary.Items.Add(Resource.StringResource.Singleton.GetStringWithReplace("Wizard_Endpage_ServerName",m_Result.ConnectionString.DataSource));
                    this.lstSummary.Items.Add(string.Empty);
                     // An authentication type other than Windows or NamePwd adds neither the
                     // user-name line nor the database-name line.
                     switch(m_Result.SQLAuthenticationType)
                    {
                        // Windows authentication has no user name, so localized Windows-auth text
                        // fills the user-name slot.
                        case SQLAuthenticationType.Windows:
                            this.lstSummary.Items.Add(Resource.StringResource.Singleton.GetStringWithReplace("Wizard_Endpage_UserName",Resource.StringResource.Singleton.GetString("Wizard_Endpage_WindowsAuth")));
                            this.lstSummary.Items.Add(string.Empty);
                            this.lstSummary.Items.Add(Resource.StringResource.Singleton.GetStringWithReplace("Wizard_Endpage_DatabaseName",m_Result.DatabaseIndicateDatabaseName));
                            break;
                        case SQLAuthenticationType.NamePwd:
                            this.lstSummary.Items.Add(Resource.StringResource.Singleton.GetStringWithReplace("Wizard_Endpage_UserName",m_Result.ConnectionString.UserID));
                            this.lstSummary.Items.Add(string.Empty);
                            this.lstSummary.Items.Add(Resource.StringResource.Singleton.GetStringWithReplace("Wizard_Endpage_DatabaseName", m_Result.DatabaseIndicateDatabaseName));
                            break;
                    }
                    this.lstSummary.Items.Add(string.Empty);
                    // Shows the script path or the MDF path, depending on the chosen file type.
                    // Any other type leaves only the preceding blank line.
                    switch(m_Result.SQLFileType)
                    {
                        case SQLFileType.Script:
                            this.lstSummary.Items.Add(Resource.StringResource.Singleton.GetStringWithReplace("Wizard_Endpage_DatabaseFile",m_Result.SQLScriptFile));
                            break;
                        case SQLFileType.MDF:
                            this.lstSummary.Items.Add(Resource.StringResource.Singleton.GetStringWithReplace("Wizard_Endpage_DatabaseFile",m_Result.SQLMdfFile));
                            break;
                    }
					break;
                case Tools.Configuration.DatabaseProviderType.Oracle9i:
                    this.lstSummary.Items.Add(Resource.StringResource.Singleton.GetStringWithReplace("Wizard_Endpage_DatabaseType","Oracle"));
                    this.lstSummary.Items.Add(string.Empty);
                    this.lstSummary.Items.Add(Resource.StringResource.Singleton.GetStringWithReplace("Wizard_Endpage_ServerName",m_Result.ConnectionString.DataSource));
                    this.lstSummary.Items.Add(string.Empty);
                    // The user ID is first inserted into the administrator text, and that result
                    // then fills the user-name slot.
                    this.lstSummary.Items.Add(Resource.StringResource.Singleton.GetStringWithReplace("Wizard_Endpage_UserName",Resource.StringResource.Singleton.GetStringWithReplace("Wizard_Endpage_Administrator",m_Result.ConnectionString.UserID)));
                    this.lstSummary.Items.Add(string.Empty);
                    this.lstSummary.Items.Add(Resource.StringResource.Singleton.GetStringWithReplace("Wizard_Endpage_OracleSchema",m_Result.OracleDatabaseSchema,m_Result.OracleDatabaseTablespace));
                    this.lstSummary.Items.Add(string.Empty);
                    // The file line joins schema and file with a semicolon. For example, schema
                    // ADM and file setup.sql give ADM;setup.sql.
                    this.lstSummary.Items.Add(Resource.StringResource.Singleton.GetStringWithReplace("Wizard_Endpage_DatabaseFile",m_Result.OracleDatabaseSchema+";"+m_Result.OracleDatabaseFile));
                    break;
            }
            this.lstSummary.Items.Add(string.Empty);
            this.lstSummary.Items.Add(Resource.StringResource.Singleton.GetStringWithReplace("Wizard_Endpage_COS_Authentification",Resource.StringResource.Singleton.GetString("Res_Basic_Authentication"),m_Result.CosUserName));
           
            this.lstSummary.Items.Add(string.Empty);

            // The Yes or No text comes from localized resources rather than from the boolean's own
            // text.
            if (m_Result.SaveCOSLogonData)
            {
                this.lstSummary.Items.Add(Resource.StringResource.Singleton.GetStringWithReplace("Wizard_Endpage_SaveLogin",Resource.StringResource.Singleton.GetString("Cap_Yes")));
            }
            else
            {
                this.lstSummary.Items.Add(Resource.StringResource.Singleton.GetStringWithReplace("Wizard_Endpage_SaveLogin",Resource.StringResource.Singleton.GetString("Cap_No")));
            }
            this.lstSummary.Items.Add(string.Empty);

            Text::StringBuilder strBuilder = new Text::StringBuilder();

            // Joins the entries' ToString values with a comma and space, with no separator before
            // the first. For example, A, B and C become "A, B, C".
            for (int i=0; i<m_Result.AuthSystems.Count; i++)
            {
                if (i == 0)
                {
                    strBuilder.Append(m_Result.AuthSystems[i].ToString());
                }
                else
                {
                    strBuilder.Append(", "+m_Result.AuthSystems[i].ToString());
                }
            }

            // With no entries, the whole line and its separator are left out instead of showing an
            // empty list.
            if (m_Result.AuthSystems.Count > 0)
            {
                this.lstSummary.Items.Add(Resource.StringResource.Singleton.GetStringWithReplace("Wizard_Endpage_SSOProvider", strBuilder.ToString()));
                this.lstSummary.Items.Add(string.Empty);
            }
        }

        /// <summary>
        /// The list is hidden first, so the bar sitting on top of it is the only thing in that area
        /// while it animates.
        /// </summary>
        public void ShowBusyBar()
        {
            this.lstSummary.Visible = false;

            m_BusyBar.BusyBar.Start();

            this.m_BusyBar.Visible = true;
        }

        /// <summary>
        /// Stops the animation before hiding the bar.
        /// </summary>
        public void HideBusyBar()
        {
            m_BusyBar.BusyBar.Stop();

            this.m_BusyBar.Visible = false;
        }

        /// <summary>
        /// Replaces the description text that the designer resources loaded into lblDescription.
        /// </summary>
        public void SetDescription(string sText)
        {
            this.lblDescription.Text = sText;
        }

        #endregion
    }
}
