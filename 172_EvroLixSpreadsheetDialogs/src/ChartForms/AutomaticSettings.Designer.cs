namespace EvroLix.SpreadsheetDialogs.ChartForms
{
    partial class AutomaticSettings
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutomaticSettings));
            this.numUDTransparency = new System.Windows.Forms.NumericUpDown();
            this.lblColor = new System.Windows.Forms.Label();
            this.lblTransparency = new System.Windows.Forms.Label();
            this.colorComboBox = new EvroLix.SpreadsheetDialogs.Common.ColorComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.numUDTransparency)).BeginInit();
            this.SuspendLayout();
            // 
            // numUDTransparency
            // 
            resources.ApplyResources(this.numUDTransparency, "numUDTransparency");
            this.numUDTransparency.Name = "numUDTransparency";
            this.numUDTransparency.ValueChanged += new System.EventHandler(this.numUDTransparency_ValueChanged);
            // 
            // lblColor
            // 
            resources.ApplyResources(this.lblColor, "lblColor");
            this.lblColor.Name = "lblColor";
            // 
            // lblTransparency
            // 
            resources.ApplyResources(this.lblTransparency, "lblTransparency");
            this.lblTransparency.Name = "lblTransparency";
            // 
            // colorComboBox
            // 
            this.colorComboBox.Color = ((EvroLix.Forms.Colors.ColorIndex)(resources.GetObject("colorComboBox.Color")));
            this.colorComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.colorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.colorComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.colorComboBox, "colorComboBox");
            this.colorComboBox.Name = "colorComboBox";
            this.colorComboBox.SupportKeys = true;
            this.colorComboBox.SelectedColorChanged += new System.EventHandler<System.EventArgs>(this.colorComboBox_SelectedColorChanged);
            // 
            // AutomaticSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.colorComboBox);
            this.Controls.Add(this.lblTransparency);
            this.Controls.Add(this.lblColor);
            this.Controls.Add(this.numUDTransparency);
            this.Name = "AutomaticSettings";
            ((System.ComponentModel.ISupportInitialize)(this.numUDTransparency)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.NumericUpDown numUDTransparency;
        private System.Windows.Forms.Label lblColor;
        private System.Windows.Forms.Label lblTransparency;
        private EvroLix.SpreadsheetDialogs.Common.ColorComboBox colorComboBox;
    }
}
