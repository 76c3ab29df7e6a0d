namespace EvroLix.SpreadsheetDialogs.Sparklines.Controls
{
    partial class HiddenAndEmptyCellControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HiddenAndEmptyCellControl));
            this.labelShowEmptyCellsAs = new System.Windows.Forms.Label();
            this.comboBoxShowEmptyCell = new System.Windows.Forms.ComboBox();
            this.checkBoxShowHidden = new System.Windows.Forms.CheckBox();
            this.labelHiddenEmptyCell = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelShowEmptyCellsAs
            // 
            resources.ApplyResources(this.labelShowEmptyCellsAs, "labelShowEmptyCellsAs");
            this.labelShowEmptyCellsAs.Name = "labelShowEmptyCellsAs";
            // 
            // comboBoxShowEmptyCell
            // 
            this.comboBoxShowEmptyCell.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxShowEmptyCell.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxShowEmptyCell, "comboBoxShowEmptyCell");
            this.comboBoxShowEmptyCell.Name = "comboBoxShowEmptyCell";
            // 
            // checkBoxShowHidden
            // 
            resources.ApplyResources(this.checkBoxShowHidden, "checkBoxShowHidden");
            this.checkBoxShowHidden.Name = "checkBoxShowHidden";
            this.checkBoxShowHidden.UseVisualStyleBackColor = true;
            // 
            // labelHiddenEmptyCell
            // 
            resources.ApplyResources(this.labelHiddenEmptyCell, "labelHiddenEmptyCell");
            this.labelHiddenEmptyCell.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelHiddenEmptyCell.Name = "labelHiddenEmptyCell";
            // 
            // HiddenAndEmptyCellControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelHiddenEmptyCell);
            this.Controls.Add(this.checkBoxShowHidden);
            this.Controls.Add(this.comboBoxShowEmptyCell);
            this.Controls.Add(this.labelShowEmptyCellsAs);
            this.Name = "HiddenAndEmptyCellControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labelShowEmptyCellsAs;
        private System.Windows.Forms.ComboBox comboBoxShowEmptyCell;
        private System.Windows.Forms.CheckBox checkBoxShowHidden;
        private System.Windows.Forms.Label labelHiddenEmptyCell;
    }
}
