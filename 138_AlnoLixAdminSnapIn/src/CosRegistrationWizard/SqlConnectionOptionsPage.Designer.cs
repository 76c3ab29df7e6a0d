using System;
using System.Net;
using System.Windows.Forms;
using System.ComponentModel;

using QuateTo.Controls;
using QuateTo.Tools;
using AlnoLix.ServerLibrary;

using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using AlnoLix.Controls;
using AlnoLix.Tools.Configuration;
using AlnoLix.Resource;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Administration;


namespace AlnoLix.Admin.SnapIn.CosRegistrationWizard
{
    /// <summary>
    /// Summary description for SqlConnectionOptionsPage.
    /// </summary>
    public class SqlConnectionOptionsPage : System.Windows.Forms.UserControl, IWizardPage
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
        private uscSQLOptionsPage uscSQLOptionsPage;
        
        private WizardResult m_Result;
        private bool m_blnSqlServerIsConnected = false;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SqlConnectionOptionsPage));
            this.lblActionDescription = new System.Windows.Forms.Label();
            this.lblAction = new System.Windows.Forms.Label();
            this.pnlAction = new System.Windows.Forms.Panel();
            this.btnTest = new System.Windows.Forms.Button();
            this.pnlOptions = new System.Windows.Forms.Panel();
            this.uscSQLOptionsPage = new AlnoLix.ServerLibrary.uscSQLOptionsPage();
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
            this.pnlOptions.Controls.Add(this.uscSQLOptionsPage);
            resources.ApplyResources(this.pnlOptions, "pnlOptions");
            this.pnlOptions.Name = "pnlOptions";
            // 
            // uscSQLOptionsPage
            // 
            resources.ApplyResources(this.uscSQLOptionsPage, "uscSQLOptionsPage");
            this.uscSQLOptionsPage.MaximumSize = new System.Drawing.Size(768, 614);
            this.uscSQLOptionsPage.MinimumSize = new System.Drawing.Size(265, 222);
            this.uscSQLOptionsPage.Name = "uscSQLOptionsPage";
            // 
            // SqlConnectionOptionsPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.pnlOptions);
            this.Controls.Add(this.btnTest);
            this.Controls.Add(this.lblActionDescription);
            this.Controls.Add(this.lblAction);
            this.Controls.Add(this.pnlAction);
            this.Name = "SqlConnectionOptionsPage";
            resources.ApplyResources(this, "$this");
            this.pnlOptions.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        public SqlConnectionOptionsPage()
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
                if (IsValidSQLConnect())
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
                return WizardPage.SqlConnection;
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
                m_Result.DatabaseNew = true;
                m_Result.SQLServerIsConnected = m_blnSqlServerIsConnected;
                return m_Result;
            }
        }
        #endregion

        private void FillConnectionString(DWCoreConnectionStringBuilderBase connStringBuilder)
        {
            connStringBuilder.ConnectionLifetime = uscSQLOptionsPage.ConnLifeTime.ToString();
            connStringBuilder.ConnectTimeout = uscSQLOptionsPage.ConnTimeout.ToString();
            connStringBuilder.ConnectionReset = uscSQLOptionsPage.ConnReset;
            connStringBuilder.PersistSecurityInfo = uscSQLOptionsPage.PersistSecInfo;
            connStringBuilder.Enlist = uscSQLOptionsPage.Enlist;
            connStringBuilder.Encrypt = uscSQLOptionsPage.Encrypt;
            connStringBuilder.Pooling = uscSQLOptionsPage.Pooling;

            if (uscSQLOptionsPage.Pooling)
            {
                connStringBuilder.MinPoolSize = uscSQLOptionsPage.MinPoolSize.ToString();
                connStringBuilder.MaxPoolSize = uscSQLOptionsPage.MaxPoolSize.ToString();
            }
        }

        private bool IsValidSQLConnect()
        {
            ISqlServerAdministration dataBaseAdministration = null;
            DWCoreConnectionStringBuilderBase l_connStringBuilder = DatabaseConnectionStringBuilder.GetDataBaseConnectionStringBuilder(m_Result.ConnectionString.ToString(true),
                DatabaseProviderType.SqlServer2000);
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                FillConnectionString(l_connStringBuilder);
                
                // Verbindung prüfen
                dataBaseAdministration = (ISqlServerAdministration)AlnoLix.ServerLibrary.Administration.DatabaseAdministration(l_connStringBuilder
                                                    , DatabaseProviderType.SqlServer2000, string.Empty);
                dataBaseAdministration.IsValidConnection(true);

                // SQL-ServerVersion prüfen
                IRepositoryDatabase l_SQLServerObj = ConfigurationFactory.CreateDatabase("primary", DatabaseProviderType.SqlServer2000);
                l_SQLServerObj.ServerVersion = GetServerVersion(dataBaseAdministration.GetProviderInformation());
                l_SQLServerObj.CheckServerVersion();

                if (dataBaseAdministration.HostName.ToUpper() ==
                    Dns.GetHostName().ToUpper())
                {
                   m_Result.SQLFileType = SQLFileType.MDF;
                }
                else
                {
                    m_Result.SQLFileType = SQLFileType.Script;
                }

                m_blnSqlServerIsConnected = true;
                
                dataBaseAdministration.Close();
                m_Result.ISQLAdmin = dataBaseAdministration;

                return true;
            }
            catch (Exception ex)
            {
                if (!(ex is DWCoreException))
                {
                    LOG.WriteError(ex);
                }
                m_blnSqlServerIsConnected = false;
                CommonBox.ShowCritical(SnapinEnvironment.Singleton.ProductName, string.Format(StringResource.Singleton.GetStringWithReplace("Msg_CreationWizard_BadConnectSqlServer"), l_connStringBuilder.DataSource), ex, null);
                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }      
        }

        private string GetServerVersion(string versionString)
        {
            string version = string.Empty;
            if (!QuateTo.Tools.RegexDisposable.IsMatch(versionString, "Oracle"))
            {   
                string[] properties = versionString.Split(new char[] { ' ' });
                foreach (string property in properties)
                {
                    if (QuateTo.Tools.RegexDisposable.IsMatch(property, @"\d.\d\d.\d*"))
                    {
                        version = property;
                        break;
                    }
                }
            }
            else
            {
                //"Oracle Database 11g Release 11.2.0.3.0"
                string[] properties = versionString.Split(new char[] { ' ' });
                foreach (string property in properties)
                {
                    if (QuateTo.Tools.RegexDisposable.IsMatch(property, @"\d.\d.\d.\d.\d"))
                    {
                        version = property;
                        break;
                    }
                }
            }
            return version;

        }

        #region Eventhandling
        private void btnTest_Click(object sender, EventArgs e)
        {
            if (IsValidSQLConnect())
            {
                CommonBox.ShowInfo(StringResource.Singleton.GetString("Msg_DatabaseConnectionString_ConnectionSuccessful"), null);
            }
        }
        #endregion

    }
}
