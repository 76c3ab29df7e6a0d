namespace EvroLix.Forms.ScheduledTaskProperties
{
    partial class FileSettingsControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileSettingsControl));
            this.label2 = new System.Windows.Forms.Label();
            this.cbSuffix = new System.Windows.Forms.ComboBox();
            this.cbCompress = new System.Windows.Forms.CheckBox();
            this.txArchiveName = new System.Windows.Forms.Label();
            this.tbArchiveName = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txDestination = new System.Windows.Forms.Label();
            this.tbDestination = new System.Windows.Forms.TextBox();
            this.cbDeliveryTarget = new System.Windows.Forms.ComboBox();
            this.txSubFolderMode = new System.Windows.Forms.Label();
            this.cbSubFolderMode = new System.Windows.Forms.ComboBox();
            this.cbOverwriteFiles = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbDynamicDestination = new System.Windows.Forms.CheckBox();
            this.txDestinationFullPath = new System.Windows.Forms.Label();
            this.tbDestinationFullPath = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // cbSuffix
            // 
            resources.ApplyResources(this.cbSuffix, "cbSuffix");
            this.cbSuffix.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSuffix.FormattingEnabled = true;
            this.cbSuffix.Name = "cbSuffix";
            // 
            // cbCompress
            // 
            resources.ApplyResources(this.cbCompress, "cbCompress");
            this.cbCompress.Name = "cbCompress";
            this.cbCompress.UseVisualStyleBackColor = true;
            // 
            // txArchiveName
            // 
            resources.ApplyResources(this.txArchiveName, "txArchiveName");
            this.txArchiveName.Name = "txArchiveName";
            // 
            // tbArchiveName
            // 
            resources.ApplyResources(this.tbArchiveName, "tbArchiveName");
            this.tbArchiveName.Name = "tbArchiveName";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // txDestination
            // 
            resources.ApplyResources(this.txDestination, "txDestination");
            this.txDestination.Name = "txDestination";
            // 
            // tbDestination
            // 
            resources.ApplyResources(this.tbDestination, "tbDestination");
            this.tbDestination.Name = "tbDestination";
            // 
            // cbDeliveryTarget
            // 
            resources.ApplyResources(this.cbDeliveryTarget, "cbDeliveryTarget");
            this.cbDeliveryTarget.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDeliveryTarget.FormattingEnabled = true;
            this.cbDeliveryTarget.Name = "cbDeliveryTarget";
            // 
            // txSubFolderMode
            // 
            resources.ApplyResources(this.txSubFolderMode, "txSubFolderMode");
            this.txSubFolderMode.Name = "txSubFolderMode";
            // 
            // cbSubFolderMode
            // 
            resources.ApplyResources(this.cbSubFolderMode, "cbSubFolderMode");
            this.cbSubFolderMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSubFolderMode.FormattingEnabled = true;
            this.cbSubFolderMode.Name = "cbSubFolderMode";
            // 
            // cbOverwriteFiles
            // 
            resources.ApplyResources(this.cbOverwriteFiles, "cbOverwriteFiles");
            this.cbOverwriteFiles.Name = "cbOverwriteFiles";
            this.cbOverwriteFiles.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cbDynamicDestination);
            this.groupBox2.Controls.Add(this.txDestinationFullPath);
            this.groupBox2.Controls.Add(this.tbDestinationFullPath);
            this.groupBox2.Controls.Add(this.cbSubFolderMode);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.cbOverwriteFiles);
            this.groupBox2.Controls.Add(this.txDestination);
            this.groupBox2.Controls.Add(this.tbDestination);
            this.groupBox2.Controls.Add(this.txSubFolderMode);
            this.groupBox2.Controls.Add(this.cbDeliveryTarget);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // cbDynamicDestination
            // 
            resources.ApplyResources(this.cbDynamicDestination, "cbDynamicDestination");
            this.cbDynamicDestination.Name = "cbDynamicDestination";
            this.cbDynamicDestination.UseVisualStyleBackColor = true;
            // 
            // txDestinationFullPath
            // 
            resources.ApplyResources(this.txDestinationFullPath, "txDestinationFullPath");
            this.txDestinationFullPath.Name = "txDestinationFullPath";
            // 
            // tbDestinationFullPath
            // 
            resources.ApplyResources(this.tbDestinationFullPath, "tbDestinationFullPath");
            this.tbDestinationFullPath.BackColor = System.Drawing.SystemColors.Control;
            this.tbDestinationFullPath.Name = "tbDestinationFullPath";
            this.tbDestinationFullPath.ReadOnly = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.tbArchiveName);
            this.groupBox3.Controls.Add(this.cbSuffix);
            this.groupBox3.Controls.Add(this.txArchiveName);
            this.groupBox3.Controls.Add(this.cbCompress);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // FileSettingsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Name = "FileSettingsControl";
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbSuffix;
        private System.Windows.Forms.CheckBox cbCompress;
        private System.Windows.Forms.Label txArchiveName;
        private System.Windows.Forms.TextBox tbArchiveName;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label txDestination;
        private System.Windows.Forms.TextBox tbDestination;
        private System.Windows.Forms.ComboBox cbDeliveryTarget;
        private System.Windows.Forms.Label txSubFolderMode;
        private System.Windows.Forms.ComboBox cbSubFolderMode;
        private System.Windows.Forms.CheckBox cbOverwriteFiles;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label txDestinationFullPath;
        private System.Windows.Forms.TextBox tbDestinationFullPath;
        private System.Windows.Forms.CheckBox cbDynamicDestination;
    }
}
