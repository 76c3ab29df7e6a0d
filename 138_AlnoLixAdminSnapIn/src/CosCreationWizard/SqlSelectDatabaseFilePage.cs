/*
 * Wizard page that picks how a new SQL Server database is made: from a script file or from an
 * existing data file. Initialize turns on the data-file option only when the SQL server host
 * matches the local machine and the database is new, then fills both path boxes from the wizard
 * result or from environment defaults. NextPage checks that the file for the chosen mode exists
 * and keeps the wizard on this page if it does not. The Result getter writes the chosen path and
 * file type back into the shared WizardResult, which Initialize stored.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Net;

using QuateTo.Resources;

using AlnoLix.Admin.SnapIn;
using AlnoLix.ServerAPI.Administration;
using AlnoLix.Resource;

namespace AlnoLix.Admin.SnapIn.CosCreationWizard
{
    public partial class SqlSelectDatabaseFilePage : UserControl, IWizardPage
    {
        /// <summary>
        /// One dialog serves both browse buttons; each click sets its own title and filter before
        /// it is shown.
        /// </summary>
        OpenFileDialog openFileDialog = new OpenFileDialog();

        public SqlSelectDatabaseFilePage()
        {
            InitializeComponent();
        }

        #region IWizardPage Members

        bool IWizardPage.IsValid
        {
            // Always true; the file check is done when NextPage is read.
            get { return true; }
        }

        WizardPage IWizardPage.PreviousPage
        {
            get
            {
                ClearErrorProvider();
                // The flag is set before going back to the database-name page, and NextPage clears
                // it when it moves forward.
                this.m_Result.BeforeSqlFilePage = true;
                return WizardPage.SqlDatabaseName;
            }
        }

        WizardPage IWizardPage.NextPage
        {
            get
            {
                // A valid file moves on to the authentication page; otherwise the wizard stays on
                // this page with the error shown and UseDefaultSqlFile cleared.
                if (IsValidFile())
                {
                    m_Result.BeforeSqlFilePage = false;
                    return WizardPage.COSAuthentication;
                }

                if(m_Result.UseDefaultSqlFile)
                {
                    m_Result.UseDefaultSqlFile = false;
                }
                return WizardPage.SqlSelectDatabaseFile;
            }
        }

        bool IWizardPage.IsLastPage
        {
            get { return false; }
        }

        #endregion

        #region IWizardPage Members

        void IWizardPage.Initialize(WizardResult wizardResult)
        {
            btnBrowseForMDF.Image = ImageManager.Singleton.GetImage(Images.ClosedFolder);
            btnBrowseForScript.Image = ImageManager.Singleton.GetImage(Images.ClosedFolder);
            this.m_Result = wizardResult;

            // The SQL administration object is opened with an empty argument only to read its host
            // name, and it is closed again after the check.
            ISqlServerAdministration sqladm = m_Result.ISQLAdmin;
            sqladm.Init(string.Empty);
            // Host names are compared in upper case, so the data-file option is offered only when
            // the server runs on this machine.
            if (sqladm.HostName.ToUpper() == Dns.GetHostName().ToUpper())
            {
                rdoCreateEmptyDatabase.Enabled = true;
                rdoCreateFullDatabase.Enabled = true;
                rdoCreateFullDatabase.Checked = true;
            }
            else
            {
                rdoCreateEmptyDatabase.Enabled = true;
                rdoCreateFullDatabase.Enabled = false;
                rdoCreateEmptyDatabase.Checked = true;
            }
            sqladm.Close();

            // This block runs after the host check and overrides it: an existing database always
            // forces script mode. For a new database, the previously stored file type is restored
            // when the host check allows it.
            if (!m_Result.DatabaseNew)
            {
                rdoCreateEmptyDatabase.Enabled = true;
                rdoCreateFullDatabase.Enabled = false;
                rdoCreateEmptyDatabase.Checked = true;
                m_Result.SQLFileType = SQLFileType.Script;
            }
            else
            {
                if (m_Result.SQLFileType == SQLFileType.Script || !rdoCreateFullDatabase.Enabled)
                {
                    rdoCreateEmptyDatabase.Checked = true;
                }
                else
                {
                    rdoCreateFullDatabase.Checked = true;
                }
            }

            // A path already stored in the result wins; otherwise the environment default is used,
            // for the script and data-file boxes alike.
            if (!string.IsNullOrEmpty(m_Result.SQLScriptFile))
            {
                txtBrowseForScript.Text = m_Result.SQLScriptFile;
            }
            else
            {
                txtBrowseForScript.Text = SnapinEnvironment.Singleton.SqlServerInitializeScriptFile;
            }
            if (!string.IsNullOrEmpty(m_Result.SQLMdfFile))
            {
                txtBrowseForMDF.Text = m_Result.SQLMdfFile;
            }
            else
            {
                txtBrowseForMDF.Text = SnapinEnvironment.Singleton.SqlServerBinaryFile;
            }

            SetEnableState();
        }

        #endregion

        private void pnlPage_Paint(object sender, PaintEventArgs e)
        {

        }

        private void SetEnableState()
        {
            // The empty-database option means script mode: only the controls for the checked mode
            // are enabled, and an empty path box gets the focus.
            if (rdoCreateEmptyDatabase.Checked)
            {
                txtBrowseForScript.Enabled = true;
                btnBrowseForScript.Enabled = true;
                if (string.IsNullOrEmpty(txtBrowseForScript.Text))
                {
                    txtBrowseForScript.Focus();
                }
                txtBrowseForMDF.Enabled = false;
                btnBrowseForMDF.Enabled = false;
            }
            else
            {
                txtBrowseForMDF.Enabled = true;
                btnBrowseForMDF.Enabled = true;
                if (string.IsNullOrEmpty(txtBrowseForMDF.Text))
                {
                    txtBrowseForMDF.Focus();
                }
                txtBrowseForScript.Enabled = false;
                btnBrowseForScript.Enabled = false;
            }
        }

        private void ClearErrorProvider()
        {
            errorProviderScriptFile.SetError(btnBrowseForScript, String.Empty);
            errorProviderMdfFile.SetError(btnBrowseForMDF, String.Empty);
        }

        private bool IsValidFile()
        {            
            // Errors from an earlier check are cleared first so only the current mode can show
            // one.
            ClearErrorProvider();
            if (rdoCreateEmptyDatabase.Checked)
            {
                // This is script mode
                txtBrowseForScript.Text = txtBrowseForScript.Text.Trim();
                if (!System.IO.File.Exists(txtBrowseForScript.Text))
                {
                    errorProviderScriptFile.SetError(btnBrowseForScript, StringResource.Singleton.GetString("Msg_FileDoesNotExist"));
                    return false;
                }
            }
            else
            {
                 txtBrowseForMDF.Text = txtBrowseForMDF.Text.Trim();
                 if (!System.IO.File.Exists(txtBrowseForMDF.Text))
                 {
                     errorProviderMdfFile.SetError(btnBrowseForMDF, StringResource.Singleton.GetString("Msg_FileDoesNotExist"));
                     return false;
                 }
            }
            return true;
        }

        private void btnBrowseForMDF_Click(object sender, EventArgs e)
        {
            ClearErrorProvider();
            openFileDialog.Title = StringResource.Singleton.GetString("Cap_Selectfile");
            openFileDialog.Filter = "SQL Server data file (*.mdf)|*.mdf";
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                txtBrowseForMDF.Text = openFileDialog.FileName;
            }
        }

        private void btnBrowseForScript_Click(object sender, EventArgs e)
        {
            ClearErrorProvider();
            openFileDialog.Title = StringResource.Singleton.GetString("Cap_Selectfile");
            openFileDialog.Filter = "SQL Server script (*.sql)|*.sql";
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                txtBrowseForScript.Text = openFileDialog.FileName;
            }
        }

        /// <summary>
        /// Both option buttons share this reaction, so toggling either one clears errors and
        /// switches which inputs are enabled.
        /// </summary>
        private void rdoCreateEmptyDatabase_CheckedChanged(object sender, EventArgs e)
        {
            ClearErrorProvider();
            SetEnableState();
        }

        private void rdoCreateFullDatabase_CheckedChanged(object sender, EventArgs e)
        {
            ClearErrorProvider();
            SetEnableState();
        }

        WizardResult IWizardPage.Result
        {
            get 
            {
                // Only the path for the chosen mode and its file type are written; the other path
                // stays as it was in the result.
                if (rdoCreateEmptyDatabase.Checked)
                {
                    // This is script mode
                    m_Result.SQLScriptFile = txtBrowseForScript.Text;
                    m_Result.SQLFileType = SQLFileType.Script;
                }
                else
                {
                    m_Result.SQLMdfFile = txtBrowseForMDF.Text;
                    m_Result.SQLFileType = SQLFileType.MDF;
                }
                return m_Result;
            }
        }
    }
}
