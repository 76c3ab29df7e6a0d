namespace Dorveren.Configuration.Usercontrols
{
    partial class SiteCollectionWebPartsListing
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
            this.pnlTree = new System.Windows.Forms.Panel();
            this.treeFeatures = new System.Windows.Forms.TreeView();
            this.lblWebApplication = new System.Windows.Forms.Label();
            this.pnlLeft = new System.Windows.Forms.Panel();
            this.pnlWebPartConfiguration = new System.Windows.Forms.Panel();
            this.pnlTree.SuspendLayout();
            this.pnlLeft.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTree
            // 
            this.pnlTree.Controls.Add(this.treeFeatures);
            this.pnlTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTree.Location = new System.Drawing.Point(131, 0);
            this.pnlTree.Name = "pnlTree";
            this.pnlTree.Size = new System.Drawing.Size(81, 443);
            this.pnlTree.TabIndex = 9;
            // 
            // treeFeatures
            // 
            this.treeFeatures.BackColor = System.Drawing.Color.Black;
            this.treeFeatures.CheckBoxes = true;
            this.treeFeatures.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeFeatures.ForeColor = System.Drawing.Color.White;
            this.treeFeatures.FullRowSelect = true;
            this.treeFeatures.Location = new System.Drawing.Point(0, 0);
            this.treeFeatures.Name = "treeFeatures";
            this.treeFeatures.ShowLines = false;
            this.treeFeatures.Size = new System.Drawing.Size(81, 443);
            this.treeFeatures.TabIndex = 3;
           // 
            // lblWebApplication
            // 
            this.lblWebApplication.AutoSize = true;
            this.lblWebApplication.ForeColor = System.Drawing.Color.White;
            this.lblWebApplication.Location = new System.Drawing.Point(7, 21);
            this.lblWebApplication.Name = "lblWebApplication";
            this.lblWebApplication.Size = new System.Drawing.Size(87, 13);
            this.lblWebApplication.TabIndex = 2;
            this.lblWebApplication.Text = "WebParts Listing";
            // 
            // pnlLeft
            // 
            this.pnlLeft.BackColor = System.Drawing.Color.Black;
            this.pnlLeft.Controls.Add(this.lblWebApplication);
            this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlLeft.Location = new System.Drawing.Point(0, 0);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Size = new System.Drawing.Size(131, 443);
            this.pnlLeft.TabIndex = 8;
            // 
            // pnlWebPartConfiguration
            // 
            this.pnlWebPartConfiguration.BackColor = System.Drawing.Color.Black;
            this.pnlWebPartConfiguration.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlWebPartConfiguration.Location = new System.Drawing.Point(212, 0);
            this.pnlWebPartConfiguration.Name = "pnlWebPartConfiguration";
            this.pnlWebPartConfiguration.Size = new System.Drawing.Size(594, 443);
            this.pnlWebPartConfiguration.TabIndex = 7;
            // 
            // SiteCollectionWebPartsListing
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlTree);
            this.Controls.Add(this.pnlLeft);
            this.Controls.Add(this.pnlWebPartConfiguration);
            this.Name = "SiteCollectionWebPartsListing";
            this.Size = new System.Drawing.Size(806, 443);
            this.Load += new System.EventHandler(this.SiteCollectionWebPartsListing_Load);
            this.pnlTree.ResumeLayout(false);
            this.pnlLeft.ResumeLayout(false);
            this.pnlLeft.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Panel pnlTree;
        private System.Windows.Forms.TreeView treeFeatures;
        private System.Windows.Forms.Label lblWebApplication;
        private System.Windows.Forms.Panel pnlLeft;
        private System.Windows.Forms.Panel pnlWebPartConfiguration;

    }
}
