namespace EvroLix.SpreadsheetDialogs.Sparklines.Controls
{
    partial class EditInputDataControl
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditInputDataControl));
            this.inputDataLabel = new System.Windows.Forms.Label();
            this.labelData = new System.Windows.Forms.Label();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.buttonEdit = new System.Windows.Forms.Button();
            this.dataInputRangeTextBox = new EvroLix.SpreadsheetDialogs.Common.InputFormulaTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // inputDataLabel
            // 
            resources.ApplyResources(this.inputDataLabel, "inputDataLabel");
            this.errorProvider.SetError(this.inputDataLabel, resources.GetString("inputDataLabel.Error"));
            this.inputDataLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.errorProvider.SetIconAlignment(this.inputDataLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("inputDataLabel.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.inputDataLabel, ((int)(resources.GetObject("inputDataLabel.IconPadding"))));
            this.inputDataLabel.Name = "inputDataLabel";
            // 
            // labelData
            // 
            resources.ApplyResources(this.labelData, "labelData");
            this.errorProvider.SetError(this.labelData, resources.GetString("labelData.Error"));
            this.labelData.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.errorProvider.SetIconAlignment(this.labelData, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("labelData.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.labelData, ((int)(resources.GetObject("labelData.IconPadding"))));
            this.labelData.Name = "labelData";
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            resources.ApplyResources(this.errorProvider, "errorProvider");
            // 
            // buttonEdit
            // 
            resources.ApplyResources(this.buttonEdit, "buttonEdit");
            this.errorProvider.SetError(this.buttonEdit, resources.GetString("buttonEdit.Error"));
            this.errorProvider.SetIconAlignment(this.buttonEdit, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("buttonEdit.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.buttonEdit, ((int)(resources.GetObject("buttonEdit.IconPadding"))));
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.UseVisualStyleBackColor = true;
            // 
            // dataInputRangeTextBox
            // 
            resources.ApplyResources(this.dataInputRangeTextBox, "dataInputRangeTextBox");
            this.errorProvider.SetError(this.dataInputRangeTextBox, resources.GetString("dataInputRangeTextBox.Error"));
            this.errorProvider.SetIconAlignment(this.dataInputRangeTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("dataInputRangeTextBox.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.dataInputRangeTextBox, ((int)(resources.GetObject("dataInputRangeTextBox.IconPadding"))));
            this.dataInputRangeTextBox.Name = "dataInputRangeTextBox";
            this.dataInputRangeTextBox.ShowCustomString = false;
            // 
            // EditInputDataControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.labelData);
            this.Controls.Add(this.inputDataLabel);
            this.Controls.Add(this.dataInputRangeTextBox);
            this.Controls.Add(this.buttonEdit);
            this.errorProvider.SetError(this, resources.GetString("$this.Error"));
            this.errorProvider.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
            this.errorProvider.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
            this.Name = "EditInputDataControl";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label inputDataLabel;
        private EvroLix.SpreadsheetDialogs.Common.InputFormulaTextBox dataInputRangeTextBox;
        private System.Windows.Forms.Label labelData;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.Button buttonEdit;
    }
}
