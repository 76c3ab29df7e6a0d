namespace Dorveren.CompanyOn.ADFSConfigurationTool
{
    partial class FrmNewEndPoint
    {
        protected System.Windows.Forms.ComboBox cmbWebApplication;
        private System.Windows.Forms.TextBox txtRealm;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        private void InitializeComponent()
        {
            this.cmbWebApplication = new System.Windows.Forms.ComboBox();
            this.txtRealm = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.Controls.Add(new System.Windows.Forms.Label { Text = "Web Application", AutoSize = true, Location = new System.Drawing.Point(12, 15) });
            this.cmbWebApplication.Location = new System.Drawing.Point(130, 12);
            this.cmbWebApplication.Size = new System.Drawing.Size(340, 21);
            this.Controls.Add(new System.Windows.Forms.Label { Text = "Realm", AutoSize = true, Location = new System.Drawing.Point(12, 45) });
            this.txtRealm.Location = new System.Drawing.Point(130, 42);
            this.txtRealm.Size = new System.Drawing.Size(340, 20);
            this.btnOK.Location = new System.Drawing.Point(314, 76);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(395, 76);
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(484, 111);
            this.Controls.Add(this.cmbWebApplication);
            this.Controls.Add(this.txtRealm);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmNewEndPoint";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add New End Point";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
