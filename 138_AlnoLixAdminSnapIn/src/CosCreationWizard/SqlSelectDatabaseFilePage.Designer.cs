namespace AlnoLix.Admin.SnapIn.CosCreationWizard
{
    partial class SqlSelectDatabaseFilePage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SqlSelectDatabaseFilePage));
            this.lblActionDescription = new System.Windows.Forms.Label();
            this.lblAction = new System.Windows.Forms.Label();
            this.pnlAction = new System.Windows.Forms.Panel();
            this.rdoCreateEmptyDatabase = new System.Windows.Forms.RadioButton();
            this.btnBrowseForMDF = new System.Windows.Forms.Button();
            this.txtBrowseForMDF = new System.Windows.Forms.TextBox();
            this.rdoCreateFullDatabase = new System.Windows.Forms.RadioButton();
            this.txtBrowseForScript = new System.Windows.Forms.TextBox();
            this.btnBrowseForScript = new System.Windows.Forms.Button();
            this.errorProviderScriptFile = new System.Windows.Forms.ErrorProvider(this.components);
            this.errorProviderMdfFile = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderScriptFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderMdfFile)).BeginInit();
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
            // rdoCreateEmptyDatabase
            // 
            resources.ApplyResources(this.rdoCreateEmptyDatabase, "rdoCreateEmptyDatabase");
            this.rdoCreateEmptyDatabase.Checked = true;
            this.rdoCreateEmptyDatabase.Name = "rdoCreateEmptyDatabase";
            this.rdoCreateEmptyDatabase.TabStop = true;
            this.rdoCreateEmptyDatabase.CheckedChanged += new System.EventHandler(this.rdoCreateEmptyDatabase_CheckedChanged);
            // 
            // btnBrowseForMDF
            // 
            resources.ApplyResources(this.btnBrowseForMDF, "btnBrowseForMDF");
            this.btnBrowseForMDF.Name = "btnBrowseForMDF";
            this.btnBrowseForMDF.Click += new System.EventHandler(this.btnBrowseForMDF_Click);
            // 
            // txtBrowseForMDF
            // 
            resources.ApplyResources(this.txtBrowseForMDF, "txtBrowseForMDF");
            this.txtBrowseForMDF.Name = "txtBrowseForMDF";
            // 
            // rdoCreateFullDatabase
            // 
            resources.ApplyResources(this.rdoCreateFullDatabase, "rdoCreateFullDatabase");
            this.rdoCreateFullDatabase.Name = "rdoCreateFullDatabase";
            this.rdoCreateFullDatabase.CheckedChanged += new System.EventHandler(this.rdoCreateFullDatabase_CheckedChanged);
            // 
            // txtBrowseForScript
            // 
            resources.ApplyResources(this.txtBrowseForScript, "txtBrowseForScript");
            this.txtBrowseForScript.Name = "txtBrowseForScript";
            // 
            // btnBrowseForScript
            // 
            resources.ApplyResources(this.btnBrowseForScript, "btnBrowseForScript");
            this.btnBrowseForScript.Name = "btnBrowseForScript";
            this.btnBrowseForScript.Click += new System.EventHandler(this.btnBrowseForScript_Click);
            // 
            // errorProviderScriptFile
            // 
            this.errorProviderScriptFile.ContainerControl = this;
            resources.ApplyResources(this.errorProviderScriptFile, "errorProviderScriptFile");
            // 
            // errorProviderMdfFile
            // 
            this.errorProviderMdfFile.ContainerControl = this;
            resources.ApplyResources(this.errorProviderMdfFile, "errorProviderMdfFile");
            // 
            // SqlSelectDatabaseFilePage
            // 
            this.Controls.Add(this.btnBrowseForMDF);
            this.Controls.Add(this.txtBrowseForMDF);
            this.Controls.Add(this.rdoCreateFullDatabase);
            this.Controls.Add(this.txtBrowseForScript);
            this.Controls.Add(this.btnBrowseForScript);
            this.Controls.Add(this.rdoCreateEmptyDatabase);
            this.Controls.Add(this.lblActionDescription);
            this.Controls.Add(this.lblAction);
            this.Controls.Add(this.pnlAction);
            this.Name = "SqlSelectDatabaseFilePage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderScriptFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderMdfFile)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblActionDescription;
        private System.Windows.Forms.Label lblAction;
        private System.Windows.Forms.Panel pnlAction;
        private System.Windows.Forms.RadioButton rdoCreateEmptyDatabase;
        private System.Windows.Forms.Button btnBrowseForMDF;
        private System.Windows.Forms.TextBox txtBrowseForMDF;
        private System.Windows.Forms.RadioButton rdoCreateFullDatabase;
        private System.Windows.Forms.TextBox txtBrowseForScript;
        private System.Windows.Forms.Button btnBrowseForScript;
        private System.Windows.Forms.ErrorProvider errorProviderScriptFile;
        private System.Windows.Forms.ErrorProvider errorProviderMdfFile;
        private WizardResult m_Result;
    }
}
