namespace EvroLix.SpreadsheetDialogs.Sparklines.Controls
{
    partial class TypeControlSmall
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TypeControlSmall));
            this.labelType = new System.Windows.Forms.Label();
            this.radioButtonType = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // labelType
            // 
            resources.ApplyResources(this.labelType, "labelType");
            this.labelType.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelType.Name = "labelType";
            // 
            // radioButtonType
            // 
            resources.ApplyResources(this.radioButtonType, "radioButtonType");
            this.radioButtonType.AutoCheck = false;
            this.radioButtonType.AutoEllipsis = true;
            this.radioButtonType.Name = "radioButtonType";
            this.radioButtonType.TabStop = true;
            this.radioButtonType.UseVisualStyleBackColor = true;
            // 
            // TypeControlSmall
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelType);
            this.Controls.Add(this.radioButtonType);
            this.Name = "TypeControlSmall";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelType;
        private System.Windows.Forms.RadioButton radioButtonType;
    }
}
