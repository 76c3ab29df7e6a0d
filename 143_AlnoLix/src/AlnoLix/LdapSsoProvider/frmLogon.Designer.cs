using System;
using System.Windows.Forms;

namespace AlnoLix.LdapSsoProvider
{
    partial class frmLogon
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private readonly System.ComponentModel.Container components = null;
        private Label lblAdminAccount;
        private TextBox txtboxAdminPwd;
        private Label lblAdminPwd;
        private TextBox txtboxAdminName;
        private Label lblAdminName;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLogon));
            this.lblAdminAccount = new System.Windows.Forms.Label();
            this.txtboxAdminPwd = new System.Windows.Forms.TextBox();
            this.lblAdminPwd = new System.Windows.Forms.Label();
            this.txtboxAdminName = new System.Windows.Forms.TextBox();
            this.lblAdminName = new System.Windows.Forms.Label();
            this.BTN_OK = new System.Windows.Forms.Button();
            this.BTN_CANCEL = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btn_help = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblAdminAccount
            // 
            resources.ApplyResources(this.lblAdminAccount, "lblAdminAccount");
            this.lblAdminAccount.Name = "lblAdminAccount";
            // 
            // txtboxAdminPwd
            // 
            resources.ApplyResources(this.txtboxAdminPwd, "txtboxAdminPwd");
            this.txtboxAdminPwd.Name = "txtboxAdminPwd";
            // 
            // lblAdminPwd
            // 
            resources.ApplyResources(this.lblAdminPwd, "lblAdminPwd");
            this.lblAdminPwd.Name = "lblAdminPwd";
            // 
            // txtboxAdminName
            // 
            resources.ApplyResources(this.txtboxAdminName, "txtboxAdminName");
            this.txtboxAdminName.Name = "txtboxAdminName";
            // 
            // lblAdminName
            // 
            resources.ApplyResources(this.lblAdminName, "lblAdminName");
            this.lblAdminName.Name = "lblAdminName";
            // 
            // BTN_OK
            // 
            resources.ApplyResources(this.BTN_OK, "BTN_OK");
            this.BTN_OK.Name = "BTN_OK";
            this.BTN_OK.Click += new System.EventHandler(this.BTN_OK_Click);
            // 
            // BTN_CANCEL
            // 
            resources.ApplyResources(this.BTN_CANCEL, "BTN_CANCEL");
            this.BTN_CANCEL.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BTN_CANCEL.Name = "BTN_CANCEL";
            this.BTN_CANCEL.Click += new System.EventHandler(this.BTN_CANCEL_Click);
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // btn_help
            // 
            resources.ApplyResources(this.btn_help, "btn_help");
            this.btn_help.Name = "btn_help";
            this.btn_help.Click += new System.EventHandler(this.btn_help_Click);
            // 
            // frmLogon
            // 
            this.AcceptButton = this.BTN_OK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.BTN_CANCEL;
            this.Controls.Add(this.btn_help);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.BTN_OK);
            this.Controls.Add(this.BTN_CANCEL);
            this.Controls.Add(this.lblAdminAccount);
            this.Controls.Add(this.txtboxAdminPwd);
            this.Controls.Add(this.txtboxAdminName);
            this.Controls.Add(this.lblAdminPwd);
            this.Controls.Add(this.lblAdminName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLogon";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmLogon_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private string m_tempAdminUserName;
        private Button BTN_OK;
        private Button BTN_CANCEL;
        private GroupBox groupBox3;
        private Button btn_help;
        private string m_tempAdminUserPassword;
        private readonly SsoProvider.ISsoProviderHelp m_ISsoProviderHelp;
    }
}
