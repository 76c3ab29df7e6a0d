namespace Dorveren.CompanyOn.ADFSConfigurationTool
{
    partial class FrmNewADFSConfiguration
    {
        private System.Windows.Forms.TextBox txtTokenIssuerName;
        private System.Windows.Forms.TextBox txtTokenIssuerDescription;
        private System.Windows.Forms.TextBox txtTrustedRootAuthorityName;
        private System.Windows.Forms.TextBox txtSignInUrl;
        private System.Windows.Forms.TextBox txtRealm;
        private System.Windows.Forms.TextBox txtSigningCertificate;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        private System.Windows.Forms.TextBox AddField(string label, int top)
        {
            this.Controls.Add(new System.Windows.Forms.Label { Text = label, AutoSize = true, Location = new System.Drawing.Point(12, top + 3) });
            System.Windows.Forms.TextBox textBox = new System.Windows.Forms.TextBox { Location = new System.Drawing.Point(170, top), Size = new System.Drawing.Size(300, 20) };
            this.Controls.Add(textBox);
            return textBox;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.txtTokenIssuerName = AddField("Token Issuer Name", 12);
            this.txtTokenIssuerDescription = AddField("Description", 42);
            this.txtTrustedRootAuthorityName = AddField("Trusted Root Authority", 72);
            this.txtSignInUrl = AddField("Sign-in URL", 102);
            this.txtRealm = AddField("Default Realm", 132);
            this.txtSigningCertificate = AddField("Signing Certificate File", 162);
            this.btnOK = new System.Windows.Forms.Button { Text = "OK", Location = new System.Drawing.Point(314, 226) };
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel = new System.Windows.Forms.Button { Text = "Cancel", Location = new System.Drawing.Point(395, 226), DialogResult = System.Windows.Forms.DialogResult.Cancel };
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(484, 261);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmNewADFSConfiguration";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add New Token Issuer";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
