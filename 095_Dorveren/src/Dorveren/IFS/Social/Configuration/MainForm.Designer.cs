namespace Dorveren.IFS.Social.Configuration
{
    partial class MainForm
    {
        private System.Windows.Forms.RadioButton rdoADFS;
        private System.Windows.Forms.RadioButton rdoWindows;
        private System.Windows.Forms.TextBox txtIfsUrl;
        private System.Windows.Forms.Button btnConfigure;
        private System.Windows.Forms.TextBox txtOutput;

        private void InitializeComponent()
        {
            this.rdoADFS = new System.Windows.Forms.RadioButton { Text = "ADFS", AutoSize = true, Location = new System.Drawing.Point(12, 12) };
            this.rdoWindows = new System.Windows.Forms.RadioButton { Text = "Windows", AutoSize = true, Location = new System.Drawing.Point(90, 12), Checked = true };
            this.txtIfsUrl = new System.Windows.Forms.TextBox { Location = new System.Drawing.Point(120, 40), Size = new System.Drawing.Size(440, 20) };
            this.btnConfigure = new System.Windows.Forms.Button { Text = "Configure", Location = new System.Drawing.Point(485, 68), Enabled = false };
            this.btnConfigure.Click += new System.EventHandler(this.btnConfigure_Click);
            this.txtOutput = new System.Windows.Forms.TextBox { Location = new System.Drawing.Point(12, 100), Size = new System.Drawing.Size(548, 250), Multiline = true, ReadOnly = true, ScrollBars = System.Windows.Forms.ScrollBars.Vertical };
            this.SuspendLayout();
            this.Controls.Add(this.rdoADFS);
            this.Controls.Add(this.rdoWindows);
            this.Controls.Add(new System.Windows.Forms.Label { Text = "IFS URL", AutoSize = true, Location = new System.Drawing.Point(12, 43) });
            this.Controls.Add(this.txtIfsUrl);
            this.Controls.Add(this.btnConfigure);
            this.Controls.Add(this.txtOutput);
            this.ClientSize = new System.Drawing.Size(572, 362);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Dorveren IFS Social Configuration";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
