namespace EvroLix.SpreadsheetDialogs.ChartForms
{
    partial class FillTypeControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FillTypeControl));
            this.grpBoxType = new System.Windows.Forms.GroupBox();
            this.rbFillImage = new System.Windows.Forms.RadioButton();
            this.rbFillPattern = new System.Windows.Forms.RadioButton();
            this.rbFillGradient = new System.Windows.Forms.RadioButton();
            this.rbFillNo = new System.Windows.Forms.RadioButton();
            this.rbFillSolid = new System.Windows.Forms.RadioButton();
            this.rbFillAutomatic = new System.Windows.Forms.RadioButton();
            this.grpBoxType.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpBoxType
            // 
            this.grpBoxType.Controls.Add(this.rbFillImage);
            this.grpBoxType.Controls.Add(this.rbFillPattern);
            this.grpBoxType.Controls.Add(this.rbFillGradient);
            this.grpBoxType.Controls.Add(this.rbFillNo);
            this.grpBoxType.Controls.Add(this.rbFillSolid);
            this.grpBoxType.Controls.Add(this.rbFillAutomatic);
            resources.ApplyResources(this.grpBoxType, "grpBoxType");
            this.grpBoxType.Name = "grpBoxType";
            this.grpBoxType.TabStop = false;
            // 
            // rbFillImage
            // 
            resources.ApplyResources(this.rbFillImage, "rbFillImage");
            this.rbFillImage.Name = "rbFillImage";
            this.rbFillImage.UseVisualStyleBackColor = true;
            this.rbFillImage.CheckedChanged += new System.EventHandler(this.rbFillImage_CheckedChanged);
            // 
            // rbFillPattern
            // 
            resources.ApplyResources(this.rbFillPattern, "rbFillPattern");
            this.rbFillPattern.Name = "rbFillPattern";
            this.rbFillPattern.UseVisualStyleBackColor = true;
            this.rbFillPattern.CheckedChanged += new System.EventHandler(this.rbFillPatern_CheckedChanged);
            // 
            // rbFillGradient
            // 
            resources.ApplyResources(this.rbFillGradient, "rbFillGradient");
            this.rbFillGradient.Checked = true;
            this.rbFillGradient.Name = "rbFillGradient";
            this.rbFillGradient.TabStop = true;
            this.rbFillGradient.UseVisualStyleBackColor = true;
            this.rbFillGradient.CheckedChanged += new System.EventHandler(this.rbFillGradient_CheckedChanged);
            // 
            // rbFillNo
            // 
            resources.ApplyResources(this.rbFillNo, "rbFillNo");
            this.rbFillNo.Name = "rbFillNo";
            this.rbFillNo.UseVisualStyleBackColor = true;
            this.rbFillNo.CheckedChanged += new System.EventHandler(this.rbFillNo_CheckedChanged);
            // 
            // rbFillSolid
            // 
            resources.ApplyResources(this.rbFillSolid, "rbFillSolid");
            this.rbFillSolid.Name = "rbFillSolid";
            this.rbFillSolid.UseVisualStyleBackColor = true;
            this.rbFillSolid.CheckedChanged += new System.EventHandler(this.rbFillSolid_CheckedChanged);
            // 
            // rbFillAutomatic
            // 
            resources.ApplyResources(this.rbFillAutomatic, "rbFillAutomatic");
            this.rbFillAutomatic.Name = "rbFillAutomatic";
            this.rbFillAutomatic.UseVisualStyleBackColor = true;
            this.rbFillAutomatic.CheckedChanged += new System.EventHandler(this.rbFillAutomatic_CheckedChanged);
            // 
            // FillTypeControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpBoxType);
            this.Name = "FillTypeControl";
            this.grpBoxType.ResumeLayout(false);
            this.grpBoxType.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox grpBoxType;
        private System.Windows.Forms.RadioButton rbFillImage;
        private System.Windows.Forms.RadioButton rbFillPattern;
        private System.Windows.Forms.RadioButton rbFillGradient;
        private System.Windows.Forms.RadioButton rbFillNo;
        private System.Windows.Forms.RadioButton rbFillSolid;
        private System.Windows.Forms.RadioButton rbFillAutomatic;
    }
}
