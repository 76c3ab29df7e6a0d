namespace EvroLix.SpreadsheetDialogs
{
    partial class HyperblockAppearenceTabControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HyperblockAppearenceTabControl));
            EvroLix.Forms.Colors.ColorIndex colorIndex1 = new EvroLix.Forms.Colors.ColorIndex();
            this.groubBoxPattern = new System.Windows.Forms.GroupBox();
            this.vScrollBarBorderWidth = new System.Windows.Forms.VScrollBar();
            this.textBoxBorderWidth = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.pictureBoxBorderPreview = new System.Windows.Forms.PictureBox();
            this.colorComboBoxBorderColor = new EvroLix.SpreadsheetDialogs.Common.ColorComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groubBoxPattern.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxBorderPreview)).BeginInit();
            this.SuspendLayout();
            // 
            // groubBoxPattern
            // 
            this.groubBoxPattern.Controls.Add(this.vScrollBarBorderWidth);
            this.groubBoxPattern.Controls.Add(this.textBoxBorderWidth);
            this.groubBoxPattern.Controls.Add(this.label4);
            this.groubBoxPattern.Controls.Add(this.pictureBoxBorderPreview);
            this.groubBoxPattern.Controls.Add(this.colorComboBoxBorderColor);
            this.groubBoxPattern.Controls.Add(this.label3);
            this.groubBoxPattern.Controls.Add(this.label2);
            resources.ApplyResources(this.groubBoxPattern, "groubBoxPattern");
            this.groubBoxPattern.Name = "groubBoxPattern";
            this.groubBoxPattern.TabStop = false;
            // 
            // vScrollBarBorderWidth
            // 
            resources.ApplyResources(this.vScrollBarBorderWidth, "vScrollBarBorderWidth");
            this.vScrollBarBorderWidth.LargeChange = 7;
            this.vScrollBarBorderWidth.Maximum = 6;
            this.vScrollBarBorderWidth.Name = "vScrollBarBorderWidth";
            this.vScrollBarBorderWidth.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBarBorderWidth_Scroll);
            // 
            // textBoxBorderWidth
            // 
            this.textBoxBorderWidth.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.textBoxBorderWidth, "textBoxBorderWidth");
            this.textBoxBorderWidth.Name = "textBoxBorderWidth";
            this.textBoxBorderWidth.ReadOnly = true;
            this.textBoxBorderWidth.Tag = "{0} px";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // pictureBoxBorderPreview
            // 
            resources.ApplyResources(this.pictureBoxBorderPreview, "pictureBoxBorderPreview");
            this.pictureBoxBorderPreview.Name = "pictureBoxBorderPreview";
            this.pictureBoxBorderPreview.TabStop = false;
            // 
            // colorComboBoxBorderColor
            // 
            this.colorComboBoxBorderColor.Color = colorIndex1;
            this.colorComboBoxBorderColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.colorComboBoxBorderColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.colorComboBoxBorderColor.FormattingEnabled = true;
            resources.ApplyResources(this.colorComboBoxBorderColor, "colorComboBoxBorderColor");
            this.colorComboBoxBorderColor.Name = "colorComboBoxBorderColor";
            this.colorComboBoxBorderColor.SupportKeys = true;
            this.colorComboBoxBorderColor.SelectedColorChanged += new System.EventHandler<System.EventArgs>(this.colorComboBoxBorderColor_SelectedColorChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // HyperblockAppearenceTabControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.groubBoxPattern);
            this.Name = "HyperblockAppearenceTabControl";
            resources.ApplyResources(this, "$this");
            this.groubBoxPattern.ResumeLayout(false);
            this.groubBoxPattern.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxBorderPreview)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox groubBoxPattern;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxBorderWidth;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.PictureBox pictureBoxBorderPreview;
        private EvroLix.SpreadsheetDialogs.Common.ColorComboBox colorComboBoxBorderColor;
        private System.Windows.Forms.VScrollBar vScrollBarBorderWidth;
    }
}
