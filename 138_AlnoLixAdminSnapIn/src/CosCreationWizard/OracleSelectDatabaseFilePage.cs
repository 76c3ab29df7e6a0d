/*
 * A wizard page where the user picks two Oracle .sql script files, a schema file and a database
 * file, by typing paths or browsing. Initialize receives the shared WizardResult and fills both
 * text boxes, preferring paths already stored in the result over the environment defaults. Moving
 * forward through NextPage trims both paths and checks that each file exists. If a file is
 * missing, an error icon appears beside that file's browse button and the page returns its own
 * identifier instead of the next page. Result copies the current paths back into the shared
 * WizardResult, so Initialize must run before it.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using AlnoLix.Tools;
using AlnoLix.Admin.SnapIn;
using AlnoLix.Resource;
using AlnoLix.Tools.Log;



namespace AlnoLix.Admin.SnapIn.CosCreationWizard {
    /// <summary>
    /// Wizard page to select the Oracle schema and database script files.
    /// </summary>
    public class OracleSelectDatabaseFilePage : System.Windows.Forms.UserControl, IWizardPage {

        private System.ComponentModel.IContainer components;

        // CLASS VARIABLE DECLARATION

        private System.Windows.Forms.Label lblActionDescription;
        private System.Windows.Forms.Label lblAction;
        private System.Windows.Forms.Panel pnlAction;

        /// <summary>
        /// The wizard result shared between pages; it stays null until Initialize assigns it, and
        /// Result writes both paths into it.
        /// </summary>
        private WizardResult m_Result;
        /// <summary>
        /// There is one error provider per file, so each message sits beside its own browse button
        /// and both can be cleared independently.
        /// </summary>
        private System.Windows.Forms.ErrorProvider errorProviderSchemaFile;
        private System.Windows.Forms.ErrorProvider errorProviderDatabaseFile;
        private System.Windows.Forms.Button btnBrowseForOracleDatabaseFile;
        private System.Windows.Forms.TextBox txtOracleDatabaseFile;
        private System.Windows.Forms.TextBox txtOracleSchemaFile;
        private System.Windows.Forms.Button btnBrowseForOracleSchemaFile;
        private System.Windows.Forms.Label lblOracleSchemaFile;
        private System.Windows.Forms.Label lblOracleDatabaseFile;

        /// <summary>
        /// A single dialog serves both browse buttons, so each handler resets Title and Filter
        /// before showing it.
        /// </summary>
        System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();


        #region " Constructors and destructors "
        public OracleSelectDatabaseFilePage() {
            InitializeComponent();
        }
        #endregion

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OracleSelectDatabaseFilePage));
            this.lblActionDescription = new System.Windows.Forms.Label();
            this.lblAction = new System.Windows.Forms.Label();
            this.pnlAction = new System.Windows.Forms.Panel();
            this.btnBrowseForOracleDatabaseFile = new System.Windows.Forms.Button();
            this.txtOracleDatabaseFile = new System.Windows.Forms.TextBox();
            this.txtOracleSchemaFile = new System.Windows.Forms.TextBox();
            this.btnBrowseForOracleSchemaFile = new System.Windows.Forms.Button();
            this.errorProviderSchemaFile = new System.Windows.Forms.ErrorProvider(this.components);
            this.lblOracleSchemaFile = new System.Windows.Forms.Label();
            this.lblOracleDatabaseFile = new System.Windows.Forms.Label();
            this.errorProviderDatabaseFile = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderSchemaFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderDatabaseFile)).BeginInit();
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
            // btnBrowseForOracleDatabaseFile
            // 
            resources.ApplyResources(this.btnBrowseForOracleDatabaseFile, "btnBrowseForOracleDatabaseFile");
            this.btnBrowseForOracleDatabaseFile.Name = "btnBrowseForOracleDatabaseFile";
            this.btnBrowseForOracleDatabaseFile.Click += new System.EventHandler(this.btnBrowseForOracleDatabaseFile_Click);
            // 
            // txtOracleDatabaseFile
            // 
            resources.ApplyResources(this.txtOracleDatabaseFile, "txtOracleDatabaseFile");
            this.txtOracleDatabaseFile.Name = "txtOracleDatabaseFile";
            // 
            // txtOracleSchemaFile
            // 
            resources.ApplyResources(this.txtOracleSchemaFile, "txtOracleSchemaFile");
            this.txtOracleSchemaFile.Name = "txtOracleSchemaFile";
            // 
            // btnBrowseForOracleSchemaFile
            // 
            resources.ApplyResources(this.btnBrowseForOracleSchemaFile, "btnBrowseForOracleSchemaFile");
            this.btnBrowseForOracleSchemaFile.Name = "btnBrowseForOracleSchemaFile";
            this.btnBrowseForOracleSchemaFile.Click += new System.EventHandler(this.btnBrowseForOracleSchemaFile_Click);
            // 
            // errorProviderSchemaFile
            // 
            this.errorProviderSchemaFile.ContainerControl = this;
            resources.ApplyResources(this.errorProviderSchemaFile, "errorProviderSchemaFile");
            // 
            // lblOracleSchemaFile
            // 
            resources.ApplyResources(this.lblOracleSchemaFile, "lblOracleSchemaFile");
            this.lblOracleSchemaFile.Name = "lblOracleSchemaFile";
            // 
            // lblOracleDatabaseFile
            // 
            resources.ApplyResources(this.lblOracleDatabaseFile, "lblOracleDatabaseFile");
            this.lblOracleDatabaseFile.Name = "lblOracleDatabaseFile";
            // 
            // errorProviderDatabaseFile
            // 
            this.errorProviderDatabaseFile.ContainerControl = this;
            resources.ApplyResources(this.errorProviderDatabaseFile, "errorProviderDatabaseFile");
            // 
            // OracleSelectDatabaseFilePage
            // 
            this.Controls.Add(this.lblOracleDatabaseFile);
            this.Controls.Add(this.lblOracleSchemaFile);
            this.Controls.Add(this.btnBrowseForOracleDatabaseFile);
            this.Controls.Add(this.txtOracleDatabaseFile);
            this.Controls.Add(this.txtOracleSchemaFile);
            this.Controls.Add(this.btnBrowseForOracleSchemaFile);
            this.Controls.Add(this.lblActionDescription);
            this.Controls.Add(this.lblAction);
            this.Controls.Add(this.pnlAction);
            this.Name = "OracleSelectDatabaseFilePage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderSchemaFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderDatabaseFile)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #region Clean up any resources being used.

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region - IWizardPage Members -
        /// <summary>
        /// Always true; the file-existence check happens in NextPage instead.
        /// </summary>
        bool IWizardPage.IsValid {
            get {
                return true;
            }
        }

        /// <summary>
        /// Removes any error icons when leaving backwards so they are not still showing if the user
        /// returns to this page.
        /// </summary>
        WizardPage IWizardPage.PreviousPage {
            get {
                ClearErrorProvider();
                return WizardPage.OracleDatabaseName;
            }
        }

        /// <summary>
        /// If the schema file exists but the database file does not, IsValidFile flags the database
        /// browse button and this returns OracleSelectDatabaseFile rather than COSAuthentication.
        /// </summary>
        WizardPage IWizardPage.NextPage {
            get {
                if (IsValidFile())
                    return WizardPage.COSAuthentication;
                return WizardPage.OracleSelectDatabaseFile;
            }
        }

        bool IWizardPage.IsLastPage {
            get {
                return false;
            }
        }

        void IWizardPage.Initialize(WizardResult wizardResult) {

            this.btnBrowseForOracleDatabaseFile.Image = ImageManager.Singleton.GetImage(Images.Button_Load);
            this.btnBrowseForOracleSchemaFile.Image = ImageManager.Singleton.GetImage(Images.Button_Load);
            m_Result = wizardResult;

            // A non-empty path already held in the result wins; a null or empty value falls back
            // to the environment default. The same rule applies to the database file below.
            if (!String.IsNullOrEmpty(m_Result.OracleSchemaFile))
                txtOracleSchemaFile.Text = m_Result.OracleSchemaFile;
            else
                txtOracleSchemaFile.Text = SnapinEnvironment.Singleton.OracleSchemaFile;

            if (!String.IsNullOrEmpty(m_Result.OracleDatabaseFile))
                txtOracleDatabaseFile.Text = m_Result.OracleDatabaseFile;
            else
                txtOracleDatabaseFile.Text = SnapinEnvironment.Singleton.OracleInitializeScriptFile;
        }


        #endregion

        private void pnlPage_Paint(object sender, System.Windows.Forms.PaintEventArgs e) {

        }

        /// <summary>
        /// Setting an empty string on an ErrorProvider removes its icon; both are cleared so no
        /// earlier message lingers.
        /// </summary>
        private void ClearErrorProvider() {
            errorProviderDatabaseFile.SetError(btnBrowseForOracleDatabaseFile, String.Empty);
            errorProviderSchemaFile.SetError(btnBrowseForOracleSchemaFile, String.Empty);
        }

        /// <summary>
        /// Both text boxes are trimmed in place, so the trimmed paths are what Result later stores.
        /// The schema file is checked first and the method returns on the first missing file, so at
        /// most one error shows at a time. File.Exists is false for empty or invalid paths and for
        /// directories.
        /// </summary>
        private System.Boolean IsValidFile() {
            ClearErrorProvider();

            txtOracleSchemaFile.Text = txtOracleSchemaFile.Text.Trim();
            txtOracleDatabaseFile.Text = txtOracleDatabaseFile.Text.Trim();

            if (!System.IO.File.Exists(txtOracleSchemaFile.Text)) {
                errorProviderSchemaFile.SetError(btnBrowseForOracleSchemaFile, StringResource.Singleton.GetString("Msg_FileDoesNotExist"));
                return false;
            }
            if (!System.IO.File.Exists(txtOracleDatabaseFile.Text)) {
                errorProviderDatabaseFile.SetError(btnBrowseForOracleDatabaseFile, StringResource.Singleton.GetString("Msg_FileDoesNotExist"));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only an OK from the dialog replaces the text; cancelling leaves whatever path was typed.
        /// Errors are cleared first, so an old message does not stay next to a newly chosen file.
        /// </summary>
        private void btnBrowseForOracleSchemaFile_Click(object sender, System.EventArgs e) {
            ClearErrorProvider();
            openFileDialog.Title = StringResource.Singleton.GetString("Cap_Selectfile");
            openFileDialog.Filter = "Oracle script files (*.sql)|*.sql";

            if (openFileDialog.ShowDialog() == DialogResult.OK) {
                txtOracleSchemaFile.Text = openFileDialog.FileName;
            }

        }
        private void btnBrowseForOracleDatabaseFile_Click(object sender, System.EventArgs e) {
            ClearErrorProvider();
            openFileDialog.Title = StringResource.Singleton.GetString("Cap_Selectfile");
            openFileDialog.Filter = "Oracle script files (*.sql)|*.sql";

            if (openFileDialog.ShowDialog() == DialogResult.OK) {
                txtOracleDatabaseFile.Text = openFileDialog.FileName;
            }
        }

        /// <summary>
        /// Copies the text as it stands; the paths are trimmed only if NextPage has run since the
        /// last edit.
        /// </summary>
        WizardResult IWizardPage.Result {
            get {
                m_Result.OracleSchemaFile = txtOracleSchemaFile.Text;
                m_Result.OracleDatabaseFile = txtOracleDatabaseFile.Text;
                return m_Result;
            }
        }
    }
}
