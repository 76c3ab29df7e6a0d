using QuateTo.Controls;
using AlnoLix.Controls;
using AlnoLix.ProviderODP;
using AlnoLix.Resource;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Administration;
using AlnoLix.ServerLibrary;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using AlnoLix.Tools.Log;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace AlnoLix.Admin.SnapIn.CosRegistrationWizard
{
    /// <summary>
    /// Summary description for OracleConnectionOptionsPage.
    /// </summary>
    public class OracleConnectionOptionsPage : System.Windows.Forms.UserControl, IWizardPage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Label lblActionDescription;
        private System.Windows.Forms.Label lblAction;
        private System.Windows.Forms.Panel pnlAction;
        private Button btnTest;
        private Panel pnlOptions;
        private uscOracleOptionsPage uscOracleOptionsPage;
        
        private WizardResult m_Result;

        #region Klassenmetoden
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

        #region Klassenmetoden, die von Windows Form Designer verwendet werden
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OracleConnectionOptionsPage));
            this.lblActionDescription = new System.Windows.Forms.Label();
            this.lblAction = new System.Windows.Forms.Label();
            this.pnlAction = new System.Windows.Forms.Panel();
            this.btnTest = new System.Windows.Forms.Button();
            this.pnlOptions = new System.Windows.Forms.Panel();
            this.uscOracleOptionsPage = new AlnoLix.ProviderODP.uscOracleOptionsPage();
            this.pnlOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblActionDescription
            // 
            resources.ApplyResources(this.lblActionDescription, "lblActionDescription");
            this.lblActionDescription.BackColor = System.Drawing.Color.White;
            this.lblActionDescription.Name = "lblActionDescription";
            // 
            // lblAction
            // 
            resources.ApplyResources(this.lblAction, "lblAction");
            this.lblAction.BackColor = System.Drawing.Color.White;
            this.lblAction.Name = "lblAction";
            // 
            // pnlAction
            // 
            resources.ApplyResources(this.pnlAction, "pnlAction");
            this.pnlAction.BackColor = System.Drawing.Color.White;
            this.pnlAction.Name = "pnlAction";
            // 
            // btnTest
            // 
            resources.ApplyResources(this.btnTest, "btnTest");
            this.btnTest.Name = "btnTest";
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // pnlOptions
            // 
            this.pnlOptions.Controls.Add(this.uscOracleOptionsPage);
            resources.ApplyResources(this.pnlOptions, "pnlOptions");
            this.pnlOptions.Name = "pnlOptions";
            // 
            // uscOracleOptionsPage
            // 
            resources.ApplyResources(this.uscOracleOptionsPage, "uscOracleOptionsPage");
            this.uscOracleOptionsPage.MaximumSize = new System.Drawing.Size(768, 614);
            this.uscOracleOptionsPage.MinimumSize = new System.Drawing.Size(347, 234);
            this.uscOracleOptionsPage.Name = "uscOracleOptionsPage";
            // 
            // OracleConnectionOptionsPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.pnlOptions);
            this.Controls.Add(this.btnTest);
            this.Controls.Add(this.lblActionDescription);
            this.Controls.Add(this.lblAction);
            this.Controls.Add(this.pnlAction);
            this.Name = "OracleConnectionOptionsPage";
            resources.ApplyResources(this, "$this");
            this.pnlOptions.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        public OracleConnectionOptionsPage()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

        }

        #region IWizardPage Member
        bool IWizardPage.IsValid
        {
            get
            {
                if (IsValidOracleConnect())
                {
                    FillConnectionString(m_Result.ConnectionString);
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        WizardPage IWizardPage.PreviousPage
        {
            get
            {
                return WizardPage.OracleConnection;
            }
        }

        WizardPage IWizardPage.NextPage
        {
            get
            {
                return WizardPage.COSLogonInformation;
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
            m_Result = wizardResult;
        }

        WizardResult IWizardPage.Result
        {
            get
            {
                return m_Result;
            }
        }
        #endregion

        private void FillConnectionString(DWCoreConnectionStringBuilderBase connStringBuilder)
        {
            connStringBuilder.ConnectionLifetime = uscOracleOptionsPage.LifeTime.ToString();
            connStringBuilder.ConnectTimeout = uscOracleOptionsPage.ConnTimeout.ToString();
            connStringBuilder.PersistSecurityInfo = uscOracleOptionsPage.PersistSecInfo;
            connStringBuilder.Enlist = uscOracleOptionsPage.Enlist;
            connStringBuilder.Pooling = uscOracleOptionsPage.Pooling;

            connStringBuilder.IncrPoolSize = uscOracleOptionsPage.IncPoolSize.ToString();
            connStringBuilder.DecrPoolSize = uscOracleOptionsPage.DecPoolSize.ToString();
            connStringBuilder.MinPoolSize = uscOracleOptionsPage.MinPoolSize.ToString();
            connStringBuilder.MaxPoolSize = uscOracleOptionsPage.MaxPoolSize.ToString();
        }

        private bool IsValidOracleConnect()
        {
            DWCoreConnectionStringBuilderBase l_connStringBuilder = DatabaseConnectionStringBuilder.GetDataBaseConnectionStringBuilder(m_Result.ConnectionString.ToString(true),
                DatabaseProviderType.Oracle9i);
            FillConnectionString(l_connStringBuilder);
            try
            {
                DWFormsUtilities.SetClientBusy();
                try
                {
                    IOracleServerAdministration oracleServerAdministration = (IOracleServerAdministration)AlnoLix.ServerLibrary.Administration.DatabaseAdministration(l_connStringBuilder
                                                    , DatabaseProviderType.Oracle9i, string.Empty);
                    oracleServerAdministration.IsValidConnection(true);

                    oracleServerAdministration.Close();
                    m_Result.IOracleAdmin = oracleServerAdministration;

                    return true;
                }
                catch (Exception ex)
                {
                    if (!(ex is DWCoreException))
                    {
                        LOG.WriteError(ex);
                    }                    
                    CommonBox.ShowCritical(SnapinEnvironment.Singleton.ProductName, string.Format(StringResource.Singleton.GetStringWithReplace("Msg_CreationWizard_BadConnectOracleServer"), l_connStringBuilder.DataSource), ex, null);
                    return false;
                }
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        #region Eventhandling
        private void btnTest_Click(object sender, EventArgs e)
        {
            if (IsValidOracleConnect())
            {
                CommonBox.ShowInfo(StringResource.Singleton.GetString("Msg_DatabaseConnectionString_ConnectionSuccessful"), null);
            }
        }
        #endregion

    }
}
