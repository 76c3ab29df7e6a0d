namespace Dorveren.Configuration.Usercontrols
{
    partial class SiteCollectionListing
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
            this.cmbSiteCollection = new System.Windows.Forms.ComboBox();
            this.lblSiteCollection = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cmbSiteCollection
            // 
            this.cmbSiteCollection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSiteCollection.FormattingEnabled = true;
            this.cmbSiteCollection.Location = new System.Drawing.Point(177, 10);
            this.cmbSiteCollection.Name = "cmbSiteCollection";
            this.cmbSiteCollection.Size = new System.Drawing.Size(371, 21);
            this.cmbSiteCollection.TabIndex = 3;
            this.cmbSiteCollection.SelectedIndexChanged += new System.EventHandler(this.cmbSiteCollection_SelectedIndexChanged);
            // 
            // lblSiteCollection
            // 
            this.lblSiteCollection.AutoSize = true;
            this.lblSiteCollection.ForeColor = System.Drawing.Color.White;
            this.lblSiteCollection.Location = new System.Drawing.Point(16, 13);
            this.lblSiteCollection.Name = "lblSiteCollection";
            this.lblSiteCollection.Size = new System.Drawing.Size(74, 13);
            this.lblSiteCollection.TabIndex = 2;
            this.lblSiteCollection.Text = "Site Collection";
            // 
            // SiteCollectionListing
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.cmbSiteCollection);
            this.Controls.Add(this.lblSiteCollection);
            this.Name = "SiteCollectionListing";
            this.Size = new System.Drawing.Size(788, 401);
            this.Load += new System.EventHandler(this.SiteCollectionListing_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.ComboBox cmbSiteCollection;
        private System.Windows.Forms.Label lblSiteCollection;

    }
}
