/*
 * A modal dialog that asks for an administration user name and password for a given repository
 * registration. The constructor stores the registration, which is used only for the window
 * caption. It then builds the controls, creates a window-state manager and runs Initialize, which
 * localizes the texts and loads the explanation. Pressing OK runs ValidateForm and SaveForm,
 * copies both text boxes into fields and closes the dialog with DialogResult.OK. Callers then read
 * UserName and Password; after Cancel both stay null. The Help button opens a fixed help topic.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.ServiceProcess;
using System.Security.Principal;

using QuateTo.Controls;

using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using AlnoLix.Tools.Log;
using AlnoLix.LogAPI;
using AlnoLix.Resource;
using AlnoLix.Replication;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Administration;
using AlnoLix.ServerLibrary;
using AlnoLix.Tree;
using QuateTo.Tools;

using QuaneRaControls;

namespace AlnoLix.Admin.SnapIn {
    /// <summary>
    /// This form is used to update the Adminstration account username and password.
    /// </summary>
    public class frmAdminUsernamePassword : System.Windows.Forms.Form {

        #region Private Controls & Variables

        private System.ComponentModel.IContainer components;
        private ToolTip toolTip1;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private ErrorProvider errProvider;
        private Button btnCancel;
        private Button btnOK;
        private Button btnHelp;
        /// <summary>
        /// Used only for its Name in the caption built by Localize.
        /// </summary>
        private IRepositoryRegistration m_refCommonObjectStore;
        private Panel pnlLoginControl;
        /// <summary>
        /// Created with a key made from the environment's forms registry key plus a suffix for this
        /// form.
        /// </summary>
        private QuateTo.Controls.FormsManager m_windowState;

        /// <summary>
        /// Null until OK succeeds; exposed through UserName.
        /// </summary>
        private string m_userName;        
        private System.Windows.Forms.Panel pnl_top;
        private System.Windows.Forms.Label lblUsername;
        private System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.TextBox tbPassword;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.RichTextBox richTextBoxExplanation;
        private System.Windows.Forms.GroupBox gbxSplitter;
        /// <summary>
        /// Null until OK succeeds; exposed through Password.
        /// </summary>
        private string m_password;

        #endregion

        /// <summary>
        /// Creates the form for the given repository registration.
        /// </summary>
        public frmAdminUsernamePassword(IRepositoryRegistration cos)  {
            m_refCommonObjectStore = cos;

            InitializeComponent();            
            m_windowState = new QuateTo.Controls.FormsManager(this, SnapinEnvironment.Singleton.AdministrationFormsRegistryKey + "\\AdminUsernamePassword");

            // Must follow InitializeComponent, because Localize and FillControls set properties on
            // controls that exist only after it runs.
            Initialize();
        }

        #region Private Methods

        /// <summary>
        /// Localize runs outside the busy bracket. The remaining steps are wrapped so the finally
        /// block restores the ready state even if one of them throws.
        /// </summary>
        private void Initialize() {
            Localize();
            try {
                DWFormsUtilities.SetClientBusy();
                InitializeControls();
                FillControls();
                ResizeHandler();
            }
            finally {
                DWFormsUtilities.SetClientReady();
            }
        }

        private void InitializeControls() {

        }

        /// <summary>
        /// The caption joins a resource string and the registration name with " - ".
        /// </summary>
        private void Localize() {
            // form            
            this.Text = StringResource.Singleton.GetString("Cap_OracleDeleteDatabase") + " - " + m_refCommonObjectStore.Name;

            // buttons
            btnOK.Text = StringResource.Singleton.GetString("Btn_OK");
            btnCancel.Text = StringResource.Singleton.GetString("Btn_Cancel");
            btnHelp.Text = StringResource.Singleton.GetString("Btn_Help");

        }

        private void FillControls() {
            richTextBoxExplanation.Text = StringResource.Singleton.GetStringWithReplace("Msg_OracleAdminNamePwdExplanation").ToString();
        }

        /// <summary>
        /// Form validation.
        /// </summary>
        /// <returns>Boolean for form validation</returns>
        private bool ValidateForm() {
            // Always true, so OK goes straight to SaveForm.
            return true;
        }

        /// <summary>
        /// Returns false only if copying the text throws. In that case a warning shows the
        /// exception message and the dialog stays open. The ready state is set in the finally block
        /// either way.
        /// </summary>
        private bool SaveForm() {
            bool result = true;

            try {
                try {
                    //update the values
                    m_userName = tbName.Text;
                    m_password = tbPassword.Text;
                }
                catch (Exception exc) {
                    CommonBox.ShowWarning(SnapinEnvironment.Singleton.ProductName, exc.Message, CommonBoxButtons.OK, null);
                    result = false;
                }
            }
            finally {
                DWFormsUtilities.SetClientReady();
            }

            return result;
        }

        private void ResizeHandler() {
        }

        #endregion

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAdminUsernamePassword));
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.richTextBoxExplanation = new System.Windows.Forms.RichTextBox();
            this.pnlLoginControl = new System.Windows.Forms.Panel();
            this.lblUsername = new System.Windows.Forms.Label();
            this.tbName = new System.Windows.Forms.TextBox();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.pnl_top = new System.Windows.Forms.Panel();
            this.gbxSplitter = new System.Windows.Forms.GroupBox();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.errProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.pnlLoginControl.SuspendLayout();
            this.pnl_top.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.helpProvider1.SetShowHelp(this.btnCancel, ((bool)(resources.GetObject("btnCancel.ShowHelp"))));
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.helpProvider1.SetShowHelp(this.btnOK, ((bool)(resources.GetObject("btnOK.ShowHelp"))));
            this.btnOK.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.helpProvider1.SetShowHelp(this.btnHelp, ((bool)(resources.GetObject("btnHelp.ShowHelp"))));
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // richTextBoxExplanation
            // 
            this.richTextBoxExplanation.AcceptsTab = true;
            resources.ApplyResources(this.richTextBoxExplanation, "richTextBoxExplanation");
            this.richTextBoxExplanation.BackColor = System.Drawing.SystemColors.Control;
            this.richTextBoxExplanation.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBoxExplanation.Name = "richTextBoxExplanation";
            this.richTextBoxExplanation.ReadOnly = true;
            this.helpProvider1.SetShowHelp(this.richTextBoxExplanation, ((bool)(resources.GetObject("richTextBoxExplanation.ShowHelp"))));
            // 
            // pnlLoginControl
            // 
            resources.ApplyResources(this.pnlLoginControl, "pnlLoginControl");
            this.pnlLoginControl.Controls.Add(this.lblUsername);
            this.pnlLoginControl.Controls.Add(this.tbName);
            this.pnlLoginControl.Controls.Add(this.tbPassword);
            this.pnlLoginControl.Controls.Add(this.lblPassword);
            this.pnlLoginControl.Name = "pnlLoginControl";
            this.helpProvider1.SetShowHelp(this.pnlLoginControl, ((bool)(resources.GetObject("pnlLoginControl.ShowHelp"))));
            // 
            // lblUsername
            // 
            resources.ApplyResources(this.lblUsername, "lblUsername");
            this.lblUsername.Name = "lblUsername";
            this.helpProvider1.SetShowHelp(this.lblUsername, ((bool)(resources.GetObject("lblUsername.ShowHelp"))));
            // 
            // tbName
            // 
            resources.ApplyResources(this.tbName, "tbName");
            this.tbName.Name = "tbName";
            this.helpProvider1.SetShowHelp(this.tbName, ((bool)(resources.GetObject("tbName.ShowHelp"))));
            this.tbName.Tag = "&L";
            // 
            // tbPassword
            // 
            resources.ApplyResources(this.tbPassword, "tbPassword");
            this.tbPassword.Name = "tbPassword";
            this.helpProvider1.SetShowHelp(this.tbPassword, ((bool)(resources.GetObject("tbPassword.ShowHelp"))));
            this.tbPassword.Tag = "&P";
            // 
            // lblPassword
            // 
            resources.ApplyResources(this.lblPassword, "lblPassword");
            this.lblPassword.Name = "lblPassword";
            this.helpProvider1.SetShowHelp(this.lblPassword, ((bool)(resources.GetObject("lblPassword.ShowHelp"))));
            // 
            // pnl_top
            // 
            resources.ApplyResources(this.pnl_top, "pnl_top");
            this.pnl_top.Controls.Add(this.richTextBoxExplanation);
            this.pnl_top.Name = "pnl_top";
            this.helpProvider1.SetShowHelp(this.pnl_top, ((bool)(resources.GetObject("pnl_top.ShowHelp"))));
            // 
            // gbxSplitter
            // 
            resources.ApplyResources(this.gbxSplitter, "gbxSplitter");
            this.gbxSplitter.Name = "gbxSplitter";
            this.helpProvider1.SetShowHelp(this.gbxSplitter, ((bool)(resources.GetObject("gbxSplitter.ShowHelp"))));
            this.gbxSplitter.TabStop = false;
            // 
            // errProvider
            // 
            this.errProvider.ContainerControl = this;
            resources.ApplyResources(this.errProvider, "errProvider");
            // 
            // frmAdminUsernamePassword
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.gbxSplitter);
            this.Controls.Add(this.pnl_top);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.pnlLoginControl);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAdminUsernamePassword";
            this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.pnlLoginControl.ResumeLayout(false);
            this.pnlLoginControl.PerformLayout();
            this.pnl_top.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region Event Handling

        /// <summary>
        /// Get the input username
        /// </summary>
        public string UserName {
            // Null until OK has been accepted; remains null after Cancel.
            get { return m_userName; }
        }

        /// <summary>
        /// Get the input password
        /// </summary>
        public string Password {
            get { return m_password; }
        }

        /// <summary>
        /// The dialog closes with OK only when both validation and saving succeed; otherwise it
        /// stays open for correction.
        /// </summary>
        private void btnSave_Click(object sender, System.EventArgs e) {
            if (ValidateForm()) {
                if (SaveForm()) {
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Closes with Cancel, leaving UserName and Password unset.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void btnHelp_Click(object sender, System.EventArgs e) {
            // Opens the help topic through the shared help provider singleton.
            QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.URC_ADMIN_DELETE_ORACLE);
        }
        #endregion
    }
}
