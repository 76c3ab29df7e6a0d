namespace Dorveren.Configuration.Usercontrols
{
    partial class PluginConfiguration
    {
        private System.Windows.Forms.Label lblPluginName;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.CheckBox chkUseHttps;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.TextBox txtTitle;
        private System.Windows.Forms.TextBox txtSiteUrl;
        private System.Windows.Forms.TextBox txtHostName;
        private System.Windows.Forms.TextBox txtPort;
        private System.Windows.Forms.TextBox txtVersion;
        private System.Windows.Forms.TextBox txtTenant;
        private System.Windows.Forms.TextBox txtContext;
        private System.Windows.Forms.TextBox txtLogicalId;

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.lblPluginName = new System.Windows.Forms.Label();
            this.lblPluginName.AutoSize = true;
            this.lblPluginName.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.lblPluginName.Location = new System.Drawing.Point(8, 8);
            this.Controls.Add(this.lblPluginName);
            this.Controls.Add(new System.Windows.Forms.Label { Text = "Title", AutoSize = true, Location = new System.Drawing.Point(8, 37) });
            this.txtTitle = new System.Windows.Forms.TextBox { Location = new System.Drawing.Point(160, 34), Width = 480 };
            this.Controls.Add(this.txtTitle);
            this.Controls.Add(new System.Windows.Forms.Label { Text = "Site URL", AutoSize = true, Location = new System.Drawing.Point(8, 63) });
            this.txtSiteUrl = new System.Windows.Forms.TextBox { Location = new System.Drawing.Point(160, 60), Width = 480 };
            this.Controls.Add(this.txtSiteUrl);
            this.Controls.Add(new System.Windows.Forms.Label { Text = "Host name", AutoSize = true, Location = new System.Drawing.Point(8, 89) });
            this.txtHostName = new System.Windows.Forms.TextBox { Location = new System.Drawing.Point(160, 86), Width = 480 };
            this.Controls.Add(this.txtHostName);
            this.Controls.Add(new System.Windows.Forms.Label { Text = "Port", AutoSize = true, Location = new System.Drawing.Point(8, 115) });
            this.txtPort = new System.Windows.Forms.TextBox { Location = new System.Drawing.Point(160, 112), Width = 480 };
            this.Controls.Add(this.txtPort);
            this.Controls.Add(new System.Windows.Forms.Label { Text = "Application version", AutoSize = true, Location = new System.Drawing.Point(8, 141) });
            this.txtVersion = new System.Windows.Forms.TextBox { Location = new System.Drawing.Point(160, 138), Width = 480 };
            this.Controls.Add(this.txtVersion);
            this.Controls.Add(new System.Windows.Forms.Label { Text = "Default tenant", AutoSize = true, Location = new System.Drawing.Point(8, 167) });
            this.txtTenant = new System.Windows.Forms.TextBox { Location = new System.Drawing.Point(160, 164), Width = 480 };
            this.Controls.Add(this.txtTenant);
            this.Controls.Add(new System.Windows.Forms.Label { Text = "Context", AutoSize = true, Location = new System.Drawing.Point(8, 193) });
            this.txtContext = new System.Windows.Forms.TextBox { Location = new System.Drawing.Point(160, 190), Width = 480 };
            this.Controls.Add(this.txtContext);
            this.Controls.Add(new System.Windows.Forms.Label { Text = "Logical ID", AutoSize = true, Location = new System.Drawing.Point(8, 219) });
            this.txtLogicalId = new System.Windows.Forms.TextBox { Location = new System.Drawing.Point(160, 216), Width = 480 };
            this.Controls.Add(this.txtLogicalId);
            this.chkUseHttps = new System.Windows.Forms.CheckBox { Text = "Use HTTPS", AutoSize = true, Location = new System.Drawing.Point(160, 242) };
            this.Controls.Add(this.chkUseHttps);
            this.btnSave = new System.Windows.Forms.Button { Text = "Save", Location = new System.Drawing.Point(565, 242) };
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.Controls.Add(this.btnSave);
            this.lblMessage = new System.Windows.Forms.Label { AutoSize = true, Location = new System.Drawing.Point(8, 272) };
            this.Controls.Add(this.lblMessage);
            this.Name = "PluginConfiguration";
            this.Size = new System.Drawing.Size(676, 300);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
