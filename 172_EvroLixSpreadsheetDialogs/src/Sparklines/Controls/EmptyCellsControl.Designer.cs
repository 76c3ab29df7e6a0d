namespace EvroLix.SpreadsheetDialogs.Sparklines.Controls
{
    partial class EmptyCellsControl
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
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof (EmptyCellsControl));
            this.radioButtonGap = new System.Windows.Forms.RadioButton();
            this.radioButtonSpan = new System.Windows.Forms.RadioButton();
            this.radioButtonZero = new System.Windows.Forms.RadioButton();
            this.checkBoxDisplayHidden = new System.Windows.Forms.CheckBox();
            this.labelEmptyCells = new System.Windows.Forms.Label();
            this.separator1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // radioButtonGap
            // 
            resources.ApplyResources(this.radioButtonGap, "radioButtonGap");
            this.radioButtonGap.Checked = true;
            this.radioButtonGap.Name = "radioButtonGap";
            this.radioButtonGap.TabStop = true;
            this.radioButtonGap.UseVisualStyleBackColor = true;
            // 
            // radioButtonSpan
            // 
            resources.ApplyResources(this.radioButtonSpan, "radioButtonSpan");
            this.radioButtonSpan.Name = "radioButtonSpan";
            this.radioButtonSpan.UseVisualStyleBackColor = true;
            // 
            // radioButtonZero
            // 
            resources.ApplyResources(this.radioButtonZero, "radioButtonZero");
            this.radioButtonZero.Name = "radioButtonZero";
            this.radioButtonZero.UseVisualStyleBackColor = true;
            // 
            // checkBoxDisplayHidden
            // 
            resources.ApplyResources(this.checkBoxDisplayHidden, "checkBoxDisplayHidden");
            this.checkBoxDisplayHidden.Name = "checkBoxDisplayHidden";
            this.checkBoxDisplayHidden.UseVisualStyleBackColor = true;
            // 
            // labelEmptyCells
            // 
            resources.ApplyResources(this.labelEmptyCells, "labelEmptyCells");
            this.labelEmptyCells.Name = "labelEmptyCells";
            // 
            // separator1
            // 
            this.separator1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.separator1, "separator1");
            this.separator1.Name = "separator1";
            // 
            // EmptyCellsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.separator1);
            this.Controls.Add(this.labelEmptyCells);
            this.Controls.Add(this.radioButtonSpan);
            this.Controls.Add(this.radioButtonZero);
            this.Controls.Add(this.checkBoxDisplayHidden);
            this.Controls.Add(this.radioButtonGap);
            this.Name = "EmptyCellsControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.RadioButton radioButtonGap;
        private System.Windows.Forms.RadioButton radioButtonSpan;
        private System.Windows.Forms.RadioButton radioButtonZero;
        private System.Windows.Forms.CheckBox checkBoxDisplayHidden;
        private System.Windows.Forms.Label labelEmptyCells;
        private System.Windows.Forms.Label separator1;
    }
}
