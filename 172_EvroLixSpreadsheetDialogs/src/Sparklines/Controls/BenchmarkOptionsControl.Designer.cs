namespace EvroLix.SpreadsheetDialogs.Sparklines.Controls
{
    partial class BenchmarkOptionsControl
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BenchmarkOptionsControl));
            this.labelColorUnderBenchmark = new System.Windows.Forms.Label();
            this.labelHighlightAround = new System.Windows.Forms.Label();
            this.inputFormulaTextBox = new EvroLix.SpreadsheetDialogs.Common.InputFormulaTextBoxEx();
            this.colorComboUnderBenchmark = new EvroLix.SpreadsheetDialogs.Common.ColorComboBox();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // labelColorUnderBenchmark
            // 
            resources.ApplyResources(this.labelColorUnderBenchmark, "labelColorUnderBenchmark");
            this.labelColorUnderBenchmark.Name = "labelColorUnderBenchmark";
            // 
            // labelHighlightAround
            // 
            resources.ApplyResources(this.labelHighlightAround, "labelHighlightAround");
            this.labelHighlightAround.Name = "labelHighlightAround";
            // 
            // inputFormulaTextBox
            // 
            resources.ApplyResources(this.inputFormulaTextBox, "inputFormulaTextBox");
            this.inputFormulaTextBox.Name = "inputFormulaTextBox";
            // 
            // colorComboUnderBenchmark
            // 
            this.colorComboUnderBenchmark.Color = ((EvroLix.Forms.Colors.ColorIndex)(resources.GetObject("colorComboUnderBenchmark.Color")));
            this.colorComboUnderBenchmark.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.colorComboUnderBenchmark.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.colorComboUnderBenchmark.FormattingEnabled = true;
            resources.ApplyResources(this.colorComboUnderBenchmark, "colorComboUnderBenchmark");
            this.colorComboUnderBenchmark.Name = "colorComboUnderBenchmark";
            this.colorComboUnderBenchmark.SupportKeys = true;
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // BenchmarkOptionsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.colorComboUnderBenchmark);
            this.Controls.Add(this.inputFormulaTextBox);
            this.Controls.Add(this.labelHighlightAround);
            this.Controls.Add(this.labelColorUnderBenchmark);
            this.Name = "BenchmarkOptionsControl";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labelColorUnderBenchmark;
        private System.Windows.Forms.Label labelHighlightAround;
        private EvroLix.SpreadsheetDialogs.Common.InputFormulaTextBoxEx inputFormulaTextBox;
        private EvroLix.SpreadsheetDialogs.Common.ColorComboBox colorComboUnderBenchmark;
        private System.Windows.Forms.ErrorProvider errorProvider;
    }
}
