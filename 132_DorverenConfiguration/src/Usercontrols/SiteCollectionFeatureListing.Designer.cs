namespace Dorveren.Configuration.Usercontrols
{
    partial class SiteCollectionFeatureListing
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
            this.lblWebApplication = new System.Windows.Forms.Label();
            this.treeFeatures = new System.Windows.Forms.TreeView();
            this.pnlDeploymentConfiguration = new System.Windows.Forms.Panel();
            this.pnlLeft = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.chkCheckAllFeatures = new System.Windows.Forms.CheckBox();
            this.pnlTree = new System.Windows.Forms.Panel();
            this.pnlLeft.SuspendLayout();
            this.pnlTree.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblWebApplication
            // 
            this.lblWebApplication.AutoSize = true;
            this.lblWebApplication.ForeColor = System.Drawing.Color.White;
            this.lblWebApplication.Location = new System.Drawing.Point(16, 13);
            this.lblWebApplication.Name = "lblWebApplication";
            this.lblWebApplication.Size = new System.Drawing.Size(48, 13);
            this.lblWebApplication.TabIndex = 2;
            this.lblWebApplication.Text = "Features";
            // 
            // treeFeatures
            // 
            this.treeFeatures.BackColor = System.Drawing.Color.Black;
            this.treeFeatures.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeFeatures.CheckBoxes = true;
            this.treeFeatures.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.treeFeatures.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.treeFeatures.ForeColor = System.Drawing.Color.White;
            this.treeFeatures.FullRowSelect = true;
            this.treeFeatures.Location = new System.Drawing.Point(0, 29);
            this.treeFeatures.Name = "treeFeatures";
            this.treeFeatures.ShowLines = false;
            this.treeFeatures.Size = new System.Drawing.Size(615, 370);
            this.treeFeatures.TabIndex = 3;
            this.treeFeatures.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeFeatures_AfterCheck);
            // 
            // pnlDeploymentConfiguration
            // 
            this.pnlDeploymentConfiguration.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlDeploymentConfiguration.Location = new System.Drawing.Point(778, 0);
            this.pnlDeploymentConfiguration.Name = "pnlDeploymentConfiguration";
            this.pnlDeploymentConfiguration.Size = new System.Drawing.Size(10, 401);
            this.pnlDeploymentConfiguration.TabIndex = 4;
            // 
            // pnlLeft
            // 
            this.pnlLeft.Controls.Add(this.label2);
            this.pnlLeft.Controls.Add(this.lblWebApplication);
            this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlLeft.Location = new System.Drawing.Point(0, 0);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Size = new System.Drawing.Size(161, 401);
            this.pnlLeft.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(11, 341);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(139, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "FILESTREAM Configuration";
            this.label2.Visible = false;
            // 
            // chkCheckAllFeatures
            // 
            this.chkCheckAllFeatures.AutoSize = true;
            this.chkCheckAllFeatures.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkCheckAllFeatures.ForeColor = System.Drawing.Color.White;
            this.chkCheckAllFeatures.Location = new System.Drawing.Point(22, 8);
            this.chkCheckAllFeatures.Name = "chkCheckAllFeatures";
            this.chkCheckAllFeatures.Size = new System.Drawing.Size(70, 17);
            this.chkCheckAllFeatures.TabIndex = 4;
            this.chkCheckAllFeatures.Text = "Select All";
            this.chkCheckAllFeatures.UseVisualStyleBackColor = true;
            this.chkCheckAllFeatures.Click += new System.EventHandler(this.chkCheckAllFeatures_CheckedChanged);
            // 
            // pnlTree
            // 
            this.pnlTree.BackColor = System.Drawing.Color.Black;
            this.pnlTree.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlTree.Controls.Add(this.chkCheckAllFeatures);
            this.pnlTree.Controls.Add(this.treeFeatures);
            this.pnlTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTree.ForeColor = System.Drawing.Color.White;
            this.pnlTree.Location = new System.Drawing.Point(161, 0);
            this.pnlTree.Name = "pnlTree";
            this.pnlTree.Size = new System.Drawing.Size(617, 401);
            this.pnlTree.TabIndex = 6;
            // 
            // SiteCollectionFeatureListing
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pnlTree);
            this.Controls.Add(this.pnlLeft);
            this.Controls.Add(this.pnlDeploymentConfiguration);
            this.Name = "SiteCollectionFeatureListing";
            this.Size = new System.Drawing.Size(788, 401);
            this.Load += new System.EventHandler(this.SiteCollectionFeatureListing_Load);
            this.pnlLeft.ResumeLayout(false);
            this.pnlLeft.PerformLayout();
            this.pnlTree.ResumeLayout(false);
            this.pnlTree.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblWebApplication;
        private System.Windows.Forms.TreeView treeFeatures;
        private System.Windows.Forms.Panel pnlDeploymentConfiguration;
        private System.Windows.Forms.Panel pnlLeft;
        private System.Windows.Forms.Panel pnlTree;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox chkCheckAllFeatures;
    }
}
