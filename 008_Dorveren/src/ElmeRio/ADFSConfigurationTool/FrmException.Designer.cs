namespace Dorveren.ElmeRio.ADFSConfigurationTool
{
    partial class FrmException
    {
        private System.Windows.Forms.Label lblUserMessage;
        private System.Windows.Forms.TextBox txtDetails;
        private System.Windows.Forms.Button btnOK;

        private void InitializeComponent()
        {
            this.lblUserMessage = new System.Windows.Forms.Label();
            this.txtDetails = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblUserMessage
            // 
            this.lblUserMessage.Location = new System.Drawing.Point(12, 9);
            this.lblUserMessage.Size = new System.Drawing.Size(560, 36);
            // 
            // txtDetails
            // 
            this.txtDetails.Location = new System.Drawing.Point(12, 48);
            this.txtDetails.Multiline = true;
            this.txtDetails.ReadOnly = true;
            this.txtDetails.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtDetails.Size = new System.Drawing.Size(560, 260);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(497, 318);
            this.btnOK.Text = "OK";
            // 
            // FrmException
            // 
            this.AcceptButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(584, 352);
            this.Controls.Add(this.lblUserMessage);
            this.Controls.Add(this.txtDetails);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmException";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
