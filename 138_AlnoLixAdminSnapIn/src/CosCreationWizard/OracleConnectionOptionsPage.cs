/*
 * Lets the user choose Oracle connection options in an embedded options control and checks them by
 * opening an administration connection before the wizard moves on. IWizardPage.Initialize must
 * supply the shared WizardResult before validation or the Test button is used. Both of those paths
 * run IsValidOracleConnect. It fills a builder made from the result's connection string with the
 * page options and tries the server. IsValid then copies the same options into the result's own
 * connection string.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;

using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Administration;
using AlnoLix.ServerLibrary;

using QuateTo.Controls;
using AlnoLix.Resource;
using QuateTo.Resources;
using AlnoLix.Tools.Log;

namespace AlnoLix.Admin.SnapIn.CosCreationWizard
{
    public partial class OracleConnectionOptionsPage : UserControl, IWizardPage
    {
        /// <summary>
        /// Shared wizard state, set only by Initialize; every validation path dereferences it.
        /// </summary>
        WizardResult    m_Result;

        #region Properties Overrides

        bool IWizardPage.IsValid
        {
            get 
            {
                if (IsValidOracleConnect())
                {
                    // Options reach the shared connection string only after a successful check, so
                    // a failed Next leaves it as it was.
                    FillConnectionString(m_Result.ConnectionString);
                    return true;
                }
                else
                    return false;
            }
        }

        WizardPage IWizardPage.PreviousPage
        {
            get { return WizardPage.OracleConnection;}
        }
        WizardPage IWizardPage.NextPage
        {
            get { return WizardPage.OracleDatabaseName; }
        }

        bool IWizardPage.IsLastPage
        {
            get { return false; }
        }      
     
        #endregion

        #region Constructors

        public OracleConnectionOptionsPage()
        {
            InitializeComponent();
        }
        #endregion

        #region IWizardPage Members
        void IWizardPage.Initialize(WizardResult wizardResult)
        {
            this.m_Result = wizardResult;
        }

        WizardResult IWizardPage.Result
        {
            get { return m_Result; }
        }

        
        #endregion

        #region Methodos

        /// <summary>
        /// Overwrites every option on the given builder; numeric values become strings, and flags
        /// are assigned directly.
        /// </summary>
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
            string connectionString = m_Result.ConnectionString.ToString(true);
            // The builder is given the page options before the trial connection, so the test uses
            // the values on screen.
            DWCoreConnectionStringBuilderBase connStringBuilder = DatabaseConnectionStringBuilder.GetDataBaseConnectionStringBuilder(connectionString, DatabaseProviderType.Oracle9i);

            FillConnectionString(connStringBuilder);

            try
            {
                // The busy state set here is cleared by the outer finally on both success and
                // failure.
                DWFormsUtilities.SetClientBusy();
                try
                {
                    IOracleServerAdministration oracleInfo = (IOracleServerAdministration)Administration.DatabaseAdministration(connStringBuilder, DatabaseProviderType.Oracle9i, string.Empty);

                    oracleInfo.IsValidConnection(true);
                    // The administration object is closed right after the check but is still
                    // stored in the result for later pages.
                    oracleInfo.Close();

                    m_Result.IOracleAdmin = oracleInfo;
                    return true;
                }
                catch (Exception err)
                {           
                    // Only errors that are not DWCoreException are logged, but every failure is
                    // shown to the user with the builder's data source and makes the page invalid.
                    if (!(err is DWCoreException))
                        LOG.WriteError(err);

                    CommonBox.ShowCritical(SnapinEnvironment.Singleton.ProductName, string.Format(StringResource.Singleton.GetStringWithReplace("Msg_CreationWizard_BadConnectOracleServer"), connStringBuilder.DataSource), err, CommonBoxButtons.OK, null);
                    return false;
                }
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }
        #endregion

        #region Handles Events

        /// <summary>
        /// Runs the same check without copying options into the result; failures are already
        /// reported inside, so only success needs a message here.
        /// </summary>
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
