namespace AlnoLix.Controls
{
    partial class frmExportSharedStrings
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmExportSharedStrings));
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.fbrwsdlg = new System.Windows.Forms.FolderBrowserDialog();
            this.btnImport = new System.Windows.Forms.Button();
            this.txtImportLocation = new System.Windows.Forms.TextBox();
            this.lblImportLocation = new System.Windows.Forms.Label();
            this.lbLanguages = new System.Windows.Forms.Label();
            this.cbxExportType = new System.Windows.Forms.ComboBox();
            this.lblType = new System.Windows.Forms.Label();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.lvLanguages = new System.Windows.Forms.ListView();
            this.txtLocation = new System.Windows.Forms.TextBox();
            this.lblLocation = new System.Windows.Forms.Label();
            this.fileopendlg = new System.Windows.Forms.OpenFileDialog();
            this.plnImport = new System.Windows.Forms.Panel();
            this.plnExport = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.plnImport.SuspendLayout();
            this.plnExport.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            // 
            // btnImport
            // 
            resources.ApplyResources(this.btnImport, "btnImport");
            this.btnImport.Name = "btnImport";
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // txtImportLocation
            // 
            resources.ApplyResources(this.txtImportLocation, "txtImportLocation");
            this.txtImportLocation.Name = "txtImportLocation";
            // 
            // lblImportLocation
            // 
            resources.ApplyResources(this.lblImportLocation, "lblImportLocation");
            this.lblImportLocation.Name = "lblImportLocation";
            // 
            // lbLanguages
            // 
            resources.ApplyResources(this.lbLanguages, "lbLanguages");
            this.lbLanguages.Name = "lbLanguages";
            // 
            // cbxExportType
            // 
            resources.ApplyResources(this.cbxExportType, "cbxExportType");
            this.cbxExportType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxExportType.FormattingEnabled = true;
            this.cbxExportType.Name = "cbxExportType";
            // 
            // lblType
            // 
            resources.ApplyResources(this.lblType, "lblType");
            this.lblType.Name = "lblType";
            // 
            // btnBrowse
            // 
            resources.ApplyResources(this.btnBrowse, "btnBrowse");
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // lvLanguages
            // 
            resources.ApplyResources(this.lvLanguages, "lvLanguages");
            this.lvLanguages.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvLanguages.MultiSelect = false;
            this.lvLanguages.Name = "lvLanguages";
            this.lvLanguages.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvLanguages.UseCompatibleStateImageBehavior = false;
            this.lvLanguages.View = System.Windows.Forms.View.Details;
            // 
            // txtLocation
            // 
            resources.ApplyResources(this.txtLocation, "txtLocation");
            this.txtLocation.Name = "txtLocation";
            // 
            // lblLocation
            // 
            resources.ApplyResources(this.lblLocation, "lblLocation");
            this.lblLocation.Name = "lblLocation";
            // 
            // plnImport
            // 
            resources.ApplyResources(this.plnImport, "plnImport");
            this.plnImport.Controls.Add(this.btnImport);
            this.plnImport.Controls.Add(this.txtImportLocation);
            this.plnImport.Controls.Add(this.lblImportLocation);
            this.plnImport.Name = "plnImport";
            // 
            // plnExport
            // 
            resources.ApplyResources(this.plnExport, "plnExport");
            this.plnExport.Controls.Add(this.lbLanguages);
            this.plnExport.Controls.Add(this.txtLocation);
            this.plnExport.Controls.Add(this.cbxExportType);
            this.plnExport.Controls.Add(this.lblLocation);
            this.plnExport.Controls.Add(this.lblType);
            this.plnExport.Controls.Add(this.lvLanguages);
            this.plnExport.Controls.Add(this.btnBrowse);
            this.plnExport.Name = "plnExport";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // frmExportSharedStrings
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.plnExport);
            this.Controls.Add(this.plnImport);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnHelp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmExportSharedStrings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.plnImport.ResumeLayout(false);
            this.plnImport.PerformLayout();
            this.plnExport.ResumeLayout(false);
            this.plnExport.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.FolderBrowserDialog fbrwsdlg;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.TextBox txtImportLocation;
        private System.Windows.Forms.Label lblImportLocation;
        private System.Windows.Forms.Label lbLanguages;
        private System.Windows.Forms.ComboBox cbxExportType;
        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.ListView lvLanguages;
        private System.Windows.Forms.TextBox txtLocation;
        private System.Windows.Forms.Label lblLocation;
        private System.Windows.Forms.OpenFileDialog fileopendlg;
        private System.Windows.Forms.Panel plnImport;
        private System.Windows.Forms.Panel plnExport;
        private System.Windows.Forms.GroupBox groupBox1;
    }
}
