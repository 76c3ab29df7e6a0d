using System;
using System.ComponentModel;
using System.Drawing;

using System.Windows.Forms;

namespace SolviTix.Repository.LogAnalyzer
{
    internal partial class ProgressWindow
    {
        private IContainer components;
        private ProgressBar progressCurrent;
        private ProgressBar progressTotal;
        private System.Windows.Forms.Label labelTotal;
        private System.Windows.Forms.Label labelCurrent;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label labelMain;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressWindow));
            this.progressCurrent = new System.Windows.Forms.ProgressBar();
            this.progressTotal = new System.Windows.Forms.ProgressBar();
            this.labelTotal = new System.Windows.Forms.Label();
            this.labelCurrent = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelMain = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // progressCurrent
            // 
            resources.ApplyResources(this.progressCurrent, "progressCurrent");
            this.progressCurrent.Name = "progressCurrent";
            this.progressCurrent.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // progressTotal
            // 
            resources.ApplyResources(this.progressTotal, "progressTotal");
            this.progressTotal.Name = "progressTotal";
            this.progressTotal.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // labelTotal
            // 
            resources.ApplyResources(this.labelTotal, "labelTotal");
            this.labelTotal.Name = "labelTotal";
            // 
            // labelCurrent
            // 
            resources.ApplyResources(this.labelCurrent, "labelCurrent");
            this.labelCurrent.Name = "labelCurrent";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // labelMain
            // 
            resources.ApplyResources(this.labelMain, "labelMain");
            this.labelMain.Name = "labelMain";
            // 
            // ProgressWindow
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.labelMain);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelCurrent);
            this.Controls.Add(this.labelTotal);
            this.Controls.Add(this.progressTotal);
            this.Controls.Add(this.progressCurrent);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.ResumeLayout(false);

        }
    }
}
