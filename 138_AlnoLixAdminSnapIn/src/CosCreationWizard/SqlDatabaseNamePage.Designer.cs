namespace AlnoLix.Admin.SnapIn.CosCreationWizard
{
    partial class SqlDatabaseNamePage
    {
        /// <summary> 
        /// Đối tượng cấp phát của thiết kế.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblActionDescription;
        private System.Windows.Forms.Label lblAction;
        private System.Windows.Forms.Panel pnlAction;
        private System.Windows.Forms.TextBox txtDatabaseName;
        private System.Windows.Forms.ErrorProvider errorProviderDatabaseName;
        private System.Windows.Forms.RadioButton rdoTypeDatabaseName;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.ListView lvwDatabases;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.RadioButton rdoSelectDatabaseName;
        private System.Windows.Forms.ErrorProvider errorProviderSelect;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Mã do Designer điền
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SqlDatabaseNamePage));
            this.lblActionDescription = new System.Windows.Forms.Label();
            this.lblAction = new System.Windows.Forms.Label();
            this.pnlAction = new System.Windows.Forms.Panel();
            this.txtDatabaseName = new System.Windows.Forms.TextBox();
            this.errorProviderDatabaseName = new System.Windows.Forms.ErrorProvider(this.components);
            this.rdoTypeDatabaseName = new System.Windows.Forms.RadioButton();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.lvwDatabases = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.rdoSelectDatabaseName = new System.Windows.Forms.RadioButton();
            this.errorProviderSelect = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderDatabaseName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderSelect)).BeginInit();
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
            // txtDatabaseName
            // 
            resources.ApplyResources(this.txtDatabaseName, "txtDatabaseName");
            this.txtDatabaseName.Name = "txtDatabaseName";
            // 
            // errorProviderDatabaseName
            // 
            this.errorProviderDatabaseName.ContainerControl = this;
            resources.ApplyResources(this.errorProviderDatabaseName, "errorProviderDatabaseName");
            // 
            // rdoTypeDatabaseName
            // 
            resources.ApplyResources(this.rdoTypeDatabaseName, "rdoTypeDatabaseName");
            this.rdoTypeDatabaseName.Checked = true;
            this.rdoTypeDatabaseName.Name = "rdoTypeDatabaseName";
            this.rdoTypeDatabaseName.TabStop = true;
            this.rdoTypeDatabaseName.CheckedChanged += new System.EventHandler(this.rdoTypeDatabaseName_CheckedChanged);
            // 
            // btnRefresh
            // 
            resources.ApplyResources(this.btnRefresh, "btnRefresh");
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // lvwDatabases
            // 
            resources.ApplyResources(this.lvwDatabases, "lvwDatabases");
            this.lvwDatabases.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lvwDatabases.FullRowSelect = true;
            this.lvwDatabases.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvwDatabases.HideSelection = false;
            this.lvwDatabases.MultiSelect = false;
            this.lvwDatabases.Name = "lvwDatabases";
            this.lvwDatabases.UseCompatibleStateImageBehavior = false;
            this.lvwDatabases.View = System.Windows.Forms.View.Details;

            this.lvwDatabases.DoubleClick += new System.EventHandler(this.lvwDatabases_DoubleClick);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // rdoSelectDatabaseName
            // 
            resources.ApplyResources(this.rdoSelectDatabaseName, "rdoSelectDatabaseName");
            this.rdoSelectDatabaseName.Name = "rdoSelectDatabaseName";
            this.rdoSelectDatabaseName.CheckedChanged += new System.EventHandler(this.rdoSelectDatabaseName_CheckedChanged);
            // 
            // errorProviderSelect
            // 
            this.errorProviderSelect.ContainerControl = this;
            resources.ApplyResources(this.errorProviderSelect, "errorProviderSelect");
            // 
            // SqlDatabaseNamePage
            // 
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.lvwDatabases);
            this.Controls.Add(this.rdoSelectDatabaseName);
            this.Controls.Add(this.rdoTypeDatabaseName);
            this.Controls.Add(this.txtDatabaseName);
            this.Controls.Add(this.lblActionDescription);
            this.Controls.Add(this.lblAction);
            this.Controls.Add(this.pnlAction);
            resources.ApplyResources(this, "$this");
            this.Name = "SqlDatabaseNamePage";
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderDatabaseName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderSelect)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
