using System;
using System.ComponentModel;
using System.Windows.Forms;

using AlnoLix.SsoProvider;

namespace AlnoLix.OaSsoProvider {
  /// <summary>
  /// <para>
  /// The main form for OA Logon dialog
  /// </para>
  /// </summary>
  public class frmLogon : System.Windows.Forms.Form {

    private System.Windows.Forms.Label lblAdminAccount;
    private System.Windows.Forms.TextBox txtboxAdminPwd;
    private System.Windows.Forms.Label lblAdminPwd;
    private System.Windows.Forms.TextBox txtboxAdminName;
    private System.Windows.Forms.Label lblAdminName;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    /// <summary>
    /// Temporary AdminUser name
    /// Holds the admin user name shown in and entered into the dialog.
    /// </summary>
    private string m_tempAdminUserName;
    private System.Windows.Forms.Button BTN_OK;
    private System.Windows.Forms.Button BTN_CANCEL;
    private System.Windows.Forms.GroupBox groupBox3;
    private Button btn_help;

    /// <summary>
    /// Temporary AdminUser password
    /// Holds the admin user password shown in and entered into the dialog.
    /// </summary>
    private string m_tempAdminUserPassword;

    /// <summary>
    /// <para>
    /// Provider help object
    /// </para>
    /// </summary>
    private ISsoProviderHelp m_ISsoProviderHelp;

    /// <summary>
    /// <para>
    /// The contructor to create the main Logon form.
    /// </para>
    /// </summary>
    /// <param name="providerHelp">A ISsoProviderHelp object</param>
    public frmLogon(ISsoProviderHelp providerHelp) {
      // This is stored before InitializeComponent and may be null, in which case help requests do
      // nothing.
      this.m_ISsoProviderHelp = providerHelp;
      InitializeComponent();

      // This runs after InitializeComponent so the captions from the string resources replace
      // those that ApplyResources set.
      Localize();
    }

    /// <summary>
    /// Release the resources.
    /// </summary>
    protected override void Dispose( bool disposing ) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }


    /// <summary>
    /// <para>Get or set the temporary admin user name</para>
    /// </summary>
    internal string TemporaryAdminUser_Name {
      get {
        return m_tempAdminUserName;
      }
      set {
        m_tempAdminUserName = value;
        // The setter also fills the text box. The field is read back from the box only when OK is
        // clicked, so typing alone does not change what the getter returns.
        txtboxAdminName.Text = m_tempAdminUserName;
      }
    }


    /// <summary>
    /// <para>Get or set the temporary admin user password</para>
    /// </summary>
    internal string TemporaryAdminUser_Password {
      get {
        return m_tempAdminUserPassword;
      }
      set {
        m_tempAdminUserPassword = value;
        // The password is kept as plain text, both in this field and in the text box.
        txtboxAdminPwd.Text = m_tempAdminUserPassword;
      }
    }


    /// <summary>
    /// Resources localization
    /// </summary>
    private void Localize() {
      //
      // Set captions for controls
      //
      this.Text = EmbeddedStringResourceManager.Singleton.GetString("frmLogon");    
      this.lblAdminAccount.Text = EmbeddedStringResourceManager.Singleton.GetString("lblAdminAccount");	
      this.lblAdminName.Text = EmbeddedStringResourceManager.Singleton.GetString("lblAdminName");	
      this.lblAdminPwd.Text = EmbeddedStringResourceManager.Singleton.GetString("lblAdminPwd");	
      this.BTN_CANCEL.Text = EmbeddedStringResourceManager.Singleton.GetString("BTN_CANCEL");	
      this.BTN_OK.Text = EmbeddedStringResourceManager.Singleton.GetString("BTN_OK");
      this.btn_help.Text = EmbeddedStringResourceManager.Singleton.GetString("btn_help");
    }

    /// <summary>
    /// Show help topic
    /// </summary>
    private void ShowHelp() {
      try {
        // Get Oa provider help
        if(this.m_ISsoProviderHelp != null) {
          this.m_ISsoProviderHelp.ShowHelpTopic(SsoDefinition.GetProviderHelpTopic(SsoDefinition.Provider.OaFramework, SsoDefinition.ProviderHelpTopic.Provider));
        }
      }
      // no exception from the help call is allowed to pass through
      catch(Exception) {
      }
    }

    /// <summary>
    /// Accept the entered admin user name and password and close the dialog
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void BTN_OK_Click(object sender, System.EventArgs e) {
      try {
        this.Cursor = Cursors.WaitCursor;

        // Setting DialogResult ends a modal ShowDialog. The Close call in finally also dismisses a
        // form shown modelessly.
        this.DialogResult = System.Windows.Forms.DialogResult.OK;

        // Values are copied only on OK. After Cancel, the fields keep whatever was last set
        // through the properties.
        m_tempAdminUserName = txtboxAdminName.Text;
        m_tempAdminUserPassword = txtboxAdminPwd.Text;

      } // END try
      catch {
      }
      finally {
        this.Cursor = Cursors.Default;
        // This runs even if the copy fails, so OK always dismisses the dialog.
        this.Close();
      }

    }


    private void BTN_CANCEL_Click(object sender, System.EventArgs e) {
      try {
        this.Cursor = Cursors.WaitCursor;
        // BTN_CANCEL is also the form's CancelButton, so pressing Esc clicks it and ends here with
        // Cancel as well.
        this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      } // END try
      catch {
      }
      finally {
        this.Cursor = Cursors.Default;
        this.Close();
      }
    }

    /// <summary>
    /// Display help content page
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btn_help_Click(object sender, EventArgs e) {
      try {
        this.Cursor = Cursors.WaitCursor;
        this.ShowHelp();
      } // END try
      catch {
      }
      finally {
        this.Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Handle help's F1 key
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void frmLogon_KeyDown(object sender, KeyEventArgs e) {
      // Handle F1 key
      if(e.KeyCode == Keys.F1 && e.Modifiers == Keys.None) {
        // KeyPreview is set, so the form sees F1 before the focused control. Marking it handled
        // keeps the control from acting on it too.
        e.Handled = true;
        this.ShowHelp();
      }
    }



    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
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
  }
}
