/*
 * Builds the list of authentication systems for the wizard from the SSO driver names found in this
 * assembly's folder. Initialize stores the shared WizardResult, then LoadSSOProvider enables the
 * fixed Windows and LDAP boxes when their names are found and adds one checkbox at runtime for
 * each other name. The DecisionWare box stays checked and disabled. Reading Result collects the
 * checked names through saveAuthSystems and writes them, the two fixed flags and the folder path
 * back into the WizardResult.
 */
using System;
using QuateTo.Resources;
using System.Windows.Forms;
using System.IO;
using AlnoLix.ServerAPI;
using ZalneZa.Repository.Sso;
using System.Collections.Generic;
using System.Collections;

namespace AlnoLix.Admin.SnapIn.CosCreationWizard
{
	public class AuthenticationSystemsPage : System.Windows.Forms.UserControl, IWizardPage
	{
        #region Member...

        private System.Windows.Forms.Panel pnlAction;
        private System.Windows.Forms.Label lblAction;
        private System.Windows.Forms.Label lblActionDescription;
        private CheckBox chkWindows;
        private CheckBox chkLDAP;
        private WizardResult m_Result;
        private string m_authSystemsPath;
        /// <summary>
        /// Names gathered from the checked boxes, created fresh by each Initialize and handed to
        /// the WizardResult when Result is read.
        /// </summary>
        private ArrayList m_authSystems;
        /// <summary>
        /// Checkboxes created at runtime for driver names other than Windows and LDAP; kept so they
        /// can be removed from Controls before a reload.
        /// </summary>
        List<CheckBox> m_chkCollection = new List<CheckBox>();
        private CheckBox chkDecisionWare;
        private System.ComponentModel.Container components = null;

        #endregion

        #region Constructor ...

        public AuthenticationSystemsPage()
		{
            InitializeComponent();
		}
        #endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AuthenticationSystemsPage));
            this.pnlAction = new System.Windows.Forms.Panel();
            this.lblAction = new System.Windows.Forms.Label();
            this.lblActionDescription = new System.Windows.Forms.Label();
            this.chkWindows = new System.Windows.Forms.CheckBox();
            this.chkLDAP = new System.Windows.Forms.CheckBox();
            this.chkDecisionWare = new System.Windows.Forms.CheckBox();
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
            // chkWindows
            // 
            resources.ApplyResources(this.chkWindows, "chkWindows");
            this.chkWindows.Name = "chkWindows";
            // 
            // chkLDAP
            // 
            resources.ApplyResources(this.chkLDAP, "chkLDAP");
            this.chkLDAP.Name = "chkLDAP";
            // 
            // chkDecisionWare
            // 
            resources.ApplyResources(this.chkDecisionWare, "chkDecisionWare");
            this.chkDecisionWare.Checked = true;
            this.chkDecisionWare.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDecisionWare.Name = "chkDecisionWare";
            // 
            // AuthenticationSystemsPage
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.chkDecisionWare);
            this.Controls.Add(this.chkLDAP);
            this.Controls.Add(this.chkWindows);
            this.Controls.Add(this.lblActionDescription);
            this.Controls.Add(this.lblAction);
            this.Controls.Add(this.pnlAction);
            this.Name = "AuthenticationSystemsPage";
            this.ResumeLayout(false);

        }
		#endregion

        #region Implementation of Interface IWizardPage ...

        bool IWizardPage.IsValid
        {
            get
            {
                return true;
            }
        }
        
        WizardPage IWizardPage.PreviousPage
        {
            get
            {
                return WizardPage.COSAuthentication;
            }
        }
        WizardPage IWizardPage.NextPage
        {
            get
            {
                return WizardPage.CreationEnd;
            }
        }
        bool IWizardPage.IsLastPage
        {
            get
            {
                return false;
            }
        }
        void IWizardPage.Initialize(WizardResult wizardResult)
        {
            // m_Result must be set before LoadSSOProvider, because isChecked reads its AuthSystems
            // to pre-check the runtime checkboxes.
            m_Result = wizardResult;
            m_authSystems = new ArrayList();
            this.LoadSSOProvider();

            this.chkWindows.Checked = m_Result.WindowsSsoProviderChecked;
            this.chkLDAP.Checked = m_Result.LdapSsoProviderChecked;
            // The DecisionWare entry is forced on and locked, whatever the result object held
            // before.
            this.chkDecisionWare.Checked = true;
            this.chkDecisionWare.Enabled = false;
        }

        #endregion Implementation of IWizardPage

        #region Interface IWizardPage... 

        WizardResult IWizardPage.Result
        {
            get 
            {
                // saveAuthSystems fills m_authSystems from the current box states before that list
                // is assigned to the result below.
                saveAuthSystems();
                m_Result.LdapSsoProviderChecked = this.chkLDAP.Checked;
                m_Result.WindowsSsoProviderChecked = this.chkWindows.Checked;
                m_Result.AuthSystems.Clear();
                m_Result.AuthSystems = m_authSystems;

                m_Result.AuthSystemsPath = m_authSystemsPath;
                return m_Result; 
            }
        }
        #endregion

        private void LoadSSOProvider()
        {
            // Drivers are looked up in the folder that holds this assembly, and the same path is
            // handed on as AuthSystemsPath.
            m_authSystemsPath = Path.GetDirectoryName(GetType().Assembly.Location);
            List<string> ssoProviderNames = SsoDefinition.GetDriverTypes(m_authSystemsPath);
            // Both fixed boxes start disabled and are enabled only if their exact name, "Windows"
            // or "LDAP", appears in the driver list.
            chkWindows.Enabled = false;
            chkLDAP.Enabled = false;
            // Old runtime boxes must leave Controls before the collection is cleared, or they
            // would stay on the page with no reference left to remove them.
            this.RemoveCustomCheckboxes();
            m_chkCollection.Clear();

            foreach (string ssoProviderName in ssoProviderNames)
            {
                switch (ssoProviderName)
                {
                    case "Windows":
                        this.chkWindows.Enabled = true;
                        break;
                    case "LDAP":
                        this.chkLDAP.Enabled = true;
                        break;
                    default:
                        CheckBox customCheckbox = new CheckBox();
                        customCheckbox.Width = 200;
                        customCheckbox.Height = 22;
                        int index = m_chkCollection.Count;
                        int newCol;
                        int newPosY;
                        // The first seven extra boxes stack under chkLDAP; later ones go into
                        // columns of nine, each 230 pixels wide, starting at chkDecisionWare's Y.
                        // For example, count 0 gives chkDecisionWare's X at chkLDAP.Y + 32, and
                        // count 8 gives index 1, X = (1/9 + 1) * 230 + 16 = 246, Y =
                        // chkDecisionWare.Y + 32.
                        if ((index/7) < 1)
                        {
                            newCol = chkDecisionWare.Location.X;
                            newPosY = chkLDAP.Location.Y + m_chkCollection.Count * 32 + 32;
                        }
                        else
                        {
                            index = index - 7;
                            newCol = ((index / 9) + 1) * 230 + 16;
                            newPosY = chkDecisionWare.Location.Y + (index - (9*(index/9))) * 32;
                        }
                        customCheckbox.Location = new System.Drawing.Point(newCol, newPosY);
                        customCheckbox.Anchor =  AnchorStyles.Top | AnchorStyles.Left;
                        // The box's Name holds the driver name, which is what saveAuthSystems
                        // stores for a checked box.
                        customCheckbox.Name = ssoProviderName;
                        customCheckbox.Text = ssoProviderName;
                        customCheckbox.Enabled = true;
                        customCheckbox.Checked = this.isChecked(ssoProviderName);
                        m_chkCollection.Add(customCheckbox);
                        this.Controls.Add(customCheckbox);
                        break;
                }
            }
        }

        private void RemoveCustomCheckboxes()
        {
            foreach (CheckBox chkBox in m_chkCollection)
            {
                if (this.Controls.Contains(chkBox))
                    this.Controls.Remove(chkBox);
            }
        }

        private bool isChecked(string SSOProviderName)
        {
            // A runtime box starts checked only when the result already lists that exact provider
            // name.
            if (m_Result.AuthSystems.Contains(SSOProviderName))
                return true;
            return false;
        }

        private void saveAuthSystems()
        {
            if (chkWindows.Checked)
                m_authSystems.Add(SsoDefinition.WindowsSsoProviderDisplayName);
            if (chkLDAP.Checked)
                m_authSystems.Add(SsoDefinition.LdapSsoProviderDisplayName);
            // Runtime boxes add their Name, while the fixed boxes add the display names from
            // SsoDefinition.
            foreach (CheckBox customCheckbox in m_chkCollection)
                if (customCheckbox.Checked)
                    m_authSystems.Add(customCheckbox.Name);
        }
    }
}
