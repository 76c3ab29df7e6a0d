namespace Dorveren.Configuration.Usercontrols
{
    partial class WebApplicationListing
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
            this.cmbWebApplication = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // lblWebApplication
            // 
            this.lblWebApplication.AutoSize = true;
            this.lblWebApplication.ForeColor = System.Drawing.Color.White;
            this.lblWebApplication.Location = new System.Drawing.Point(16, 13);
            this.lblWebApplication.Name = "lblWebApplication";
            this.lblWebApplication.Size = new System.Drawing.Size(139, 13);
            this.lblWebApplication.TabIndex = 0;
            this.lblWebApplication.Text = "Sharepoint Web Application";
            // 
            // cmbWebApplication
            // 
            this.cmbWebApplication.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbWebApplication.FormattingEnabled = true;
            this.cmbWebApplication.Location = new System.Drawing.Point(177, 10);
            this.cmbWebApplication.Name = "cmbWebApplication";
            this.cmbWebApplication.Size = new System.Drawing.Size(371, 21);
            this.cmbWebApplication.TabIndex = 1;
            this.cmbWebApplication.SelectedIndexChanged += new System.EventHandler(this.cmbWebApplication_SelectedIndexChanged);
            // 
            // WebApplicationListing
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.cmbWebApplication);
            this.Controls.Add(this.lblWebApplication);
            this.Name = "WebApplicationListing";
            this.Size = new System.Drawing.Size(788, 401);
            this.Load += new System.EventHandler(this.WebApplicationListing_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblWebApplication;
        private System.Windows.Forms.ComboBox cmbWebApplication;

    }
}
