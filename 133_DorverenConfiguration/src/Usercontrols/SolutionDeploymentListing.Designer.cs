namespace Dorveren.Configuration.Usercontrols
{
    partial class SolutionDeploymentListing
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
            this.pnlDeploymentConfiguration = new System.Windows.Forms.Panel();
            this.pnlLeft = new System.Windows.Forms.Panel();
            this.pnlTree = new System.Windows.Forms.Panel();
            this.pnlDeployMsg = new System.Windows.Forms.Panel();
            this.lblMsg = new System.Windows.Forms.Label();
            this.treeFeatures = new Dorveren.Configuration.classes.SolutionTreeview();
            this.pnlLeft.SuspendLayout();
            this.pnlTree.SuspendLayout();
            this.pnlDeployMsg.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblWebApplication
            // 
            this.lblWebApplication.AutoSize = true;
            this.lblWebApplication.ForeColor = System.Drawing.Color.White;
            this.lblWebApplication.Location = new System.Drawing.Point(16, 13);
            this.lblWebApplication.Name = "lblWebApplication";
            this.lblWebApplication.Size = new System.Drawing.Size(50, 13);
            this.lblWebApplication.TabIndex = 2;
            this.lblWebApplication.Text = "Solutions";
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
            this.pnlLeft.Controls.Add(this.lblWebApplication);
            this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlLeft.Location = new System.Drawing.Point(0, 0);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Size = new System.Drawing.Size(161, 401);
            this.pnlLeft.TabIndex = 5;
            // 
            // pnlTree
            // 
            this.pnlTree.Controls.Add(this.pnlDeployMsg);
            this.pnlTree.Controls.Add(this.treeFeatures);
            this.pnlTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTree.Location = new System.Drawing.Point(161, 0);
            this.pnlTree.Name = "pnlTree";
            this.pnlTree.Size = new System.Drawing.Size(617, 401);
            this.pnlTree.TabIndex = 6;
            // 
            // pnlDeployMsg
            // 
            this.pnlDeployMsg.BackColor = System.Drawing.Color.Gray;
            this.pnlDeployMsg.Controls.Add(this.lblMsg);
            this.pnlDeployMsg.ForeColor = System.Drawing.SystemColors.ButtonFace;
            this.pnlDeployMsg.Location = new System.Drawing.Point(99, 151);
            this.pnlDeployMsg.Name = "pnlDeployMsg";
            this.pnlDeployMsg.Size = new System.Drawing.Size(406, 84);
            this.pnlDeployMsg.TabIndex = 7;
            this.pnlDeployMsg.Visible = false;
            // 
            // lblMsg
            // 
            this.lblMsg.AutoSize = true;
            this.lblMsg.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMsg.ForeColor = System.Drawing.Color.White;
            this.lblMsg.Location = new System.Drawing.Point(139, 34);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(155, 13);
            this.lblMsg.TabIndex = 0;
            this.lblMsg.Text = "Deploying the solutions....";
            // 
            // treeFeatures
            // 
            this.treeFeatures.BackColor = System.Drawing.Color.Black;
            this.treeFeatures.CheckBoxes = true;
            this.treeFeatures.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeFeatures.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.treeFeatures.ForeColor = System.Drawing.Color.White;
            this.treeFeatures.FullRowSelect = true;
            this.treeFeatures.Location = new System.Drawing.Point(0, 0);
            this.treeFeatures.Name = "treeFeatures";
            this.treeFeatures.ShowLines = false;
            this.treeFeatures.Size = new System.Drawing.Size(617, 401);
            this.treeFeatures.TabIndex = 4;
            this.treeFeatures.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeFeatures_BeforeCheck);
            this.treeFeatures.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeFeatures_AfterCheck);
            this.treeFeatures.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeFeatures_AfterSelect);
            // 
            // SolutionDeploymentListing
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pnlTree);
            this.Controls.Add(this.pnlLeft);
            this.Controls.Add(this.pnlDeploymentConfiguration);
            this.Name = "SolutionDeploymentListing";
            this.Size = new System.Drawing.Size(788, 401);
            this.Load += new System.EventHandler(this.SiteCollectionFeatureListing_Load);
            this.pnlLeft.ResumeLayout(false);
            this.pnlLeft.PerformLayout();
            this.pnlTree.ResumeLayout(false);
            this.pnlDeployMsg.ResumeLayout(false);
            this.pnlDeployMsg.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblWebApplication;
        private System.Windows.Forms.Panel pnlDeploymentConfiguration;

        private System.Windows.Forms.Panel pnlLeft;
        private System.Windows.Forms.Panel pnlTree;
        private Dorveren.Configuration.classes.SolutionTreeview treeFeatures;
        private System.Windows.Forms.Panel pnlDeployMsg;
        private System.Windows.Forms.Label lblMsg;
    }
}
