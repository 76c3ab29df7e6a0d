namespace EvroLix.Forms.ContentPackageWizard
{
    partial class ContentPackagePage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContentPackagePage));
            this.textboxLongDescription = new System.Windows.Forms.TextBox();
            this.tbName = new System.Windows.Forms.TextBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.labelDestination = new System.Windows.Forms.Label();
            this.tbOutputPath = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.tbUN = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tbVersion = new System.Windows.Forms.TextBox();
            this.tbDepVersion = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textboxLongDescription
            // 
            this.textboxLongDescription.AcceptsReturn = true;
            resources.ApplyResources(this.textboxLongDescription, "textboxLongDescription");
            this.textboxLongDescription.Name = "textboxLongDescription";
            // 
            // tbName
            // 
            resources.ApplyResources(this.tbName, "tbName");
            this.tbName.Name = "tbName";
            // 
            // lblDescription
            // 
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.Name = "lblDescription";
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.Name = "labelName";
            // 
            // labelDestination
            // 
            resources.ApplyResources(this.labelDestination, "labelDestination");
            this.labelDestination.Name = "labelDestination";
            // 
            // tbOutputPath
            // 
            resources.ApplyResources(this.tbOutputPath, "tbOutputPath");
            this.tbOutputPath.Name = "tbOutputPath";
            // 
            // buttonBrowse
            // 
            resources.ApplyResources(this.buttonBrowse, "buttonBrowse");
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tbUN
            // 
            resources.ApplyResources(this.tbUN, "tbUN");
            this.tbUN.Name = "tbUN";
            this.tbUN.TextChanged += new System.EventHandler(this.TbUnTextChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // tbVersion
            // 
            resources.ApplyResources(this.tbVersion, "tbVersion");
            this.tbVersion.Name = "tbVersion";
            // 
            // tbDepVersion
            // 
            resources.ApplyResources(this.tbDepVersion, "tbDepVersion");
            this.tbDepVersion.Name = "tbDepVersion";
            // 
            // ContentPackagePage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tbDepVersion);
            this.Controls.Add(this.tbVersion);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbUN);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.tbOutputPath);
            this.Controls.Add(this.labelDestination);
            this.Controls.Add(this.textboxLongDescription);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.labelName);
            this.Name = "ContentPackagePage";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox textboxLongDescription;
        private System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.Label labelDestination;
        private System.Windows.Forms.TextBox tbOutputPath;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbUN;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbVersion;
        private System.Windows.Forms.TextBox tbDepVersion;
    }
}
