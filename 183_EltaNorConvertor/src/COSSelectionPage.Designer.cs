using System.Windows.Forms;

namespace EltaNor.Convertor
{
    partial class COSSelectionPage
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
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(COSSelectionPage));
            this.labelRepository = new System.Windows.Forms.Label();
            this.comboRepository = new System.Windows.Forms.ComboBox();
            this.panel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // labelRepository
            // 
            resources.ApplyResources(this.labelRepository, "labelRepository");
            this.labelRepository.Name = "labelRepository";
            // 
            // comboRepository
            // 
            this.comboRepository.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboRepository.FormattingEnabled = true;
            resources.ApplyResources(this.comboRepository, "comboRepository");
            this.comboRepository.Name = "comboRepository";
            // 
            // panel
            // 
            resources.ApplyResources(this.panel, "panel");
            this.panel.Name = "panel";
            // 
            // COSSelectionPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel);
            this.Controls.Add(this.comboRepository);
            this.Controls.Add(this.labelRepository);
            this.Name = "COSSelectionPage";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Label labelRepository;
        private System.Windows.Forms.ComboBox comboRepository;
        private System.Windows.Forms.Panel panel;
    }
}
