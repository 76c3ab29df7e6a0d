using System.Drawing;
namespace Dorveren.Configuration
{
    partial class DorverenConfiguration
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DorverenConfiguration));
            this.gbxTop = new System.Windows.Forms.GroupBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblStepDescription = new System.Windows.Forms.Label();
            this.lblStep = new System.Windows.Forms.Label();
            this.gbxBottom = new System.Windows.Forms.GroupBox();
            this.btnSkip = new System.Windows.Forms.Button();
            this.btnAction = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.gbxMiddle = new System.Windows.Forms.GroupBox();
            this.mainPanel = new System.Windows.Forms.Panel();
            this.gbxTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.gbxBottom.SuspendLayout();
            this.gbxMiddle.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbxTop
            // 
            this.gbxTop.BackColor = System.Drawing.Color.Transparent;
            this.gbxTop.Controls.Add(this.pictureBox1);
            this.gbxTop.Controls.Add(this.lblStepDescription);
            this.gbxTop.Controls.Add(this.lblStep);
            this.gbxTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbxTop.Location = new System.Drawing.Point(0, 0);
            this.gbxTop.Name = "gbxTop";
            this.gbxTop.Size = new System.Drawing.Size(794, 100);
            this.gbxTop.TabIndex = 0;
            this.gbxTop.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Dorveren.Configuration.Properties.Resources.bg;
            this.pictureBox1.Location = new System.Drawing.Point(647, 10);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(135, 45);
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // lblStepDescription
            // 
            this.lblStepDescription.ForeColor = System.Drawing.Color.White;
            this.lblStepDescription.Location = new System.Drawing.Point(21, 56);
            this.lblStepDescription.Name = "lblStepDescription";
            this.lblStepDescription.Size = new System.Drawing.Size(739, 27);
            this.lblStepDescription.TabIndex = 1;
            this.lblStepDescription.Text = "[lblStepDescription]";
            // 
            // lblStep
            // 
            this.lblStep.AutoSize = true;
            this.lblStep.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStep.ForeColor = System.Drawing.Color.White;
            this.lblStep.Location = new System.Drawing.Point(20, 21);
            this.lblStep.Name = "lblStep";
            this.lblStep.Size = new System.Drawing.Size(86, 24);
            this.lblStep.TabIndex = 0;
            this.lblStep.Text = "[lblStep]";
            // 
            // gbxBottom
            // 
            this.gbxBottom.BackColor = System.Drawing.Color.Transparent;
            this.gbxBottom.Controls.Add(this.btnSkip);
            this.gbxBottom.Controls.Add(this.btnAction);
            this.gbxBottom.Controls.Add(this.btnCancel);
            this.gbxBottom.Controls.Add(this.btnNext);
            this.gbxBottom.Controls.Add(this.btnBack);
            this.gbxBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gbxBottom.Location = new System.Drawing.Point(0, 520);
            this.gbxBottom.Name = "gbxBottom";
            this.gbxBottom.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.gbxBottom.Size = new System.Drawing.Size(794, 56);
            this.gbxBottom.TabIndex = 1;
            this.gbxBottom.TabStop = false;
            // 
            // btnSkip
            // 
            this.btnSkip.BackColor = System.Drawing.Color.Black;
            this.btnSkip.Enabled = false;
            this.btnSkip.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSkip.ForeColor = System.Drawing.Color.White;
            this.btnSkip.Location = new System.Drawing.Point(388, 16);
            this.btnSkip.Name = "btnSkip";
            this.btnSkip.Size = new System.Drawing.Size(75, 24);
            this.btnSkip.TabIndex = 4;
            this.btnSkip.Text = "Skip";
            this.btnSkip.UseVisualStyleBackColor = false;
            this.btnSkip.Visible = false;
            this.btnSkip.Click += new System.EventHandler(this.btnSkip_Click);
            // 
            // btnAction
            // 
            this.btnAction.Enabled = false;
            this.btnAction.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnAction.ForeColor = System.Drawing.Color.White;
            this.btnAction.Location = new System.Drawing.Point(271, 16);
            this.btnAction.Name = "btnAction";
            this.btnAction.Size = new System.Drawing.Size(75, 24);
            this.btnAction.TabIndex = 3;
            this.btnAction.Text = "Deploy";
            this.btnAction.UseVisualStyleBackColor = false;
            this.btnAction.Visible = false;
            this.btnAction.Click += new System.EventHandler(this.btnAction_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Black;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Location = new System.Drawing.Point(713, 16);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 24);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Exit";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnNext
            // 
            this.btnNext.BackColor = System.Drawing.Color.Black;
            this.btnNext.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnNext.ForeColor = System.Drawing.Color.White;
            this.btnNext.Location = new System.Drawing.Point(633, 16);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 24);
            this.btnNext.TabIndex = 1;
            this.btnNext.Text = "Next";
            this.btnNext.UseVisualStyleBackColor = false;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnBack
            // 
            this.btnBack.BackColor = System.Drawing.Color.Black;
            this.btnBack.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnBack.ForeColor = System.Drawing.Color.White;
            this.btnBack.Location = new System.Drawing.Point(552, 16);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(75, 24);
            this.btnBack.TabIndex = 0;
            this.btnBack.Text = "Previous";
            this.btnBack.UseVisualStyleBackColor = false;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // gbxMiddle
            // 
            this.gbxMiddle.BackColor = System.Drawing.Color.Transparent;
            this.gbxMiddle.Controls.Add(this.mainPanel);
            this.gbxMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbxMiddle.Location = new System.Drawing.Point(0, 100);
            this.gbxMiddle.Name = "gbxMiddle";
            this.gbxMiddle.Size = new System.Drawing.Size(794, 420);
            this.gbxMiddle.TabIndex = 2;
            this.gbxMiddle.TabStop = false;
            // 
            // mainPanel
            // 
            this.mainPanel.AutoScroll = true;
            this.mainPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mainPanel.BackColor = System.Drawing.Color.Transparent;
            this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanel.Location = new System.Drawing.Point(3, 16);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new System.Drawing.Size(788, 401);
            this.mainPanel.TabIndex = 0;
            // 
            // DorverenConfiguration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(794, 576);
            this.Controls.Add(this.gbxMiddle);
            this.Controls.Add(this.gbxBottom);
            this.Controls.Add(this.gbxTop);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DorverenConfiguration";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Dorveren Workspace Deployment Wizard";
            this.Load += new System.EventHandler(this.Dorveren10Configuration_Load);
            this.gbxTop.ResumeLayout(false);
            this.gbxTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.gbxBottom.ResumeLayout(false);
            this.gbxMiddle.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
