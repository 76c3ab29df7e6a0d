#region Using directives
using System;
using System.ComponentModel;
using System.Windows.Forms;
using EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition;
using System.Drawing;
#endregion

namespace EvroLix.SpreadsheetDialogs.ChartForms
{
    partial class EditBorderForm
    {
        private IContainer components;
        private GroupBox gbFill;
        private Panel pnlLine;
        private Button btnCancel;
        private Button btnOK;
        private Panel pnlGradientSettings;
        private Gradient gradientSettings;
        private GroupBox gbLine;
        private NumericUpDown numUDRound;
        private NumericUpDown numUDWidth;
        private Label lblRound;
        private Label lblWidth;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditBorderForm));
            this.gbFill = new System.Windows.Forms.GroupBox();
            this.pnlGradientSettings = new System.Windows.Forms.Panel();
            this.gradientSettings = new Gradient();
            this.pnlLine = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.gbLine = new System.Windows.Forms.GroupBox();
            this.numUDRound = new System.Windows.Forms.NumericUpDown();
            this.numUDWidth = new System.Windows.Forms.NumericUpDown();
            this.lblRound = new System.Windows.Forms.Label();
            this.lblWidth = new System.Windows.Forms.Label();
            this.gbFill.SuspendLayout();
            this.pnlGradientSettings.SuspendLayout();
            this.gbLine.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUDRound)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUDWidth)).BeginInit();
            this.SuspendLayout();
            //
            // gbFill
            //
            resources.ApplyResources(this.gbFill, "gbFill");
            this.gbFill.Controls.Add(this.pnlGradientSettings);
            this.gbFill.Name = "gbFill";
            this.gbFill.TabStop = false;
            //
            // pnlGradientSettings
            //
            resources.ApplyResources(this.pnlGradientSettings, "pnlGradientSettings");
            this.pnlGradientSettings.Controls.Add(this.gradientSettings);
            this.pnlGradientSettings.Name = "pnlGradientSettings";
            //
            // gradientSettings
            //
            this.gradientSettings.ColorTable = null;
            resources.ApplyResources(this.gradientSettings, "gradientSettings");
            this.gradientSettings.GradientInterior = null;
            this.gradientSettings.Name = "gradientSettings";
            //
            // pnlLine
            //
            resources.ApplyResources(this.pnlLine, "pnlLine");
            this.pnlLine.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.pnlLine.Name = "pnlLine";
            //
            // btnCancel
            //
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            //
            // btnOK
            //
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            //
            // gbLine
            //
            resources.ApplyResources(this.gbLine, "gbLine");
            this.gbLine.Controls.Add(this.numUDRound);
            this.gbLine.Controls.Add(this.numUDWidth);
            this.gbLine.Controls.Add(this.lblRound);
            this.gbLine.Controls.Add(this.lblWidth);
            this.gbLine.Name = "gbLine";
            this.gbLine.TabStop = false;
            //
            // numUDRound
            //
            resources.ApplyResources(this.numUDRound, "numUDRound");
            this.numUDRound.Name = "numUDRound";
            //
            // numUDWidth
            //
            this.numUDWidth.DecimalPlaces = 2;
            this.numUDWidth.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            resources.ApplyResources(this.numUDWidth, "numUDWidth");
            this.numUDWidth.Name = "numUDWidth";
            //
            // lblRound
            //
            resources.ApplyResources(this.lblRound, "lblRound");
            this.lblRound.Name = "lblRound";
            //
            // lblWidth
            //
            resources.ApplyResources(this.lblWidth, "lblWidth");
            this.lblWidth.Name = "lblWidth";
            //
            // EditBorderForm
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbLine);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.pnlLine);
            this.Controls.Add(this.gbFill);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditBorderForm";
            this.gbFill.ResumeLayout(false);
            this.pnlGradientSettings.ResumeLayout(false);
            this.gbLine.ResumeLayout(false);
            this.gbLine.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUDRound)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUDWidth)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
