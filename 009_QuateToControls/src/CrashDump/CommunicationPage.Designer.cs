using QuateTo.Tools;

namespace QuateTo.Controls.CrashDump
{
  partial class CommunicationPage : IWizardPage
  {
    #region Designer

    private System.Windows.Forms.Label lblActionDescription;
    private System.Windows.Forms.Label lblAction;
    private System.Windows.Forms.Panel pnlAction;
    private CrashDumpSetting m_Result;
    private System.Windows.Forms.CheckBox cbAllowContact;
    private System.Windows.Forms.Label lblAddress;
    private System.Windows.Forms.TextBox tbAddress;
    private System.Windows.Forms.Label lblFullName;
    private System.Windows.Forms.TextBox tbFullname;
    private System.Windows.Forms.LinkLabel llResult;

    private System.ComponentModel.Container components = null;

    protected override void Dispose( bool disposing )
    {
      if( disposing && components != null )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    private void InitializeComponent( )
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( CommunicationPage ) );
      this.lblActionDescription = new System.Windows.Forms.Label();
      this.lblAction = new System.Windows.Forms.Label();
      this.pnlAction = new System.Windows.Forms.Panel();
      this.cbAllowContact = new System.Windows.Forms.CheckBox();
      this.lblAddress = new System.Windows.Forms.Label();
      this.tbAddress = new System.Windows.Forms.TextBox();
      this.lblFullName = new System.Windows.Forms.Label();
      this.tbFullname = new System.Windows.Forms.TextBox();
      this.llResult = new System.Windows.Forms.LinkLabel();
      this.SuspendLayout();
      // 
      // lblActionDescription
      // 
      resources.ApplyResources(this.lblActionDescription, "lblActionDescription");
      this.lblActionDescription.BackColor = System.Drawing.Color.White;
      this.lblActionDescription.Name = "lblActionDescription";
      // 
      // lblAction
      // 
      resources.ApplyResources(this.lblAction, "lblAction");
      this.lblAction.BackColor = System.Drawing.Color.White;
      this.lblAction.Name = "lblAction";
      // 
      // pnlAction
      // 
      resources.ApplyResources(this.pnlAction, "pnlAction");
      this.pnlAction.BackColor = System.Drawing.Color.White;
      this.pnlAction.Name = "pnlAction";
      // 
      // cbAllowContact
      // 
      resources.ApplyResources(this.cbAllowContact, "cbAllowContact");
      this.cbAllowContact.Name = "cbAllowContact";
      this.cbAllowContact.CheckedChanged += new System.EventHandler(this.cbAllowContact_CheckedChanged);
      // 
      // lblAddress
      // 
      resources.ApplyResources(this.lblAddress, "lblAddress");
      this.lblAddress.Name = "lblAddress";
      // 
      // tbAddress
      // 
      resources.ApplyResources(this.tbAddress, "tbAddress");
      this.tbAddress.Name = "tbAddress";
      // 
      // lblFullName
      // 
      resources.ApplyResources(this.lblFullName, "lblFullName");
      this.lblFullName.Name = "lblFullName";
      // 
      // tbFullname
      // 
      resources.ApplyResources(this.tbFullname, "tbFullname");
      this.tbFullname.Name = "tbFullname";
      // 
      // llResult
      // 
      resources.ApplyResources(this.llResult, "llResult");
      this.llResult.Name = "llResult";
      this.llResult.TabStop = true;
      this.llResult.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llResult_LinkClicked);
      // 
      // CommunicationPage
      // 
      this.Controls.Add(this.llResult);
      this.Controls.Add(this.tbFullname);
      this.Controls.Add(this.lblFullName);
      this.Controls.Add(this.tbAddress);
      this.Controls.Add(this.lblAddress);
      this.Controls.Add(this.cbAllowContact);
      this.Controls.Add(this.lblActionDescription);
      this.Controls.Add(this.lblAction);
      this.Controls.Add(this.pnlAction);
      this.Name = "CommunicationPage";
      resources.ApplyResources(this, "$this");
      this.Load += new System.EventHandler(this.CommunicationPage_Load);
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    #region IWizardPage Members

    bool IWizardPage.IsValid
    {
      get { return true; }
    }

    WizardPage IWizardPage.PreviousPage
    {
      get { return WizardPage.Describing; }
    }

    WizardPage IWizardPage.NextPage
    {
      get { return WizardPage.Communication; }
    }

    bool IWizardPage.IsLastPage
    {
      get { return true; }
    }

    void IWizardPage.Initialize( CrashDumpSetting wizardResult )
    {
      m_Result = wizardResult;
      cbAllowContact.Checked = m_Result.AllowToContact;
      cbAllowContact_CheckedChanged( cbAllowContact, System.EventArgs.Empty );
      tbAddress.Text = m_Result.ContactAddress;
      tbFullname.Text = m_Result.Fullname;
    }

    CrashDumpSetting IWizardPage.Result
    {
      get
      {
        m_Result.AllowToContact = cbAllowContact.Checked;
        if( m_Result.AllowToContact )
        {
          m_Result.ContactAddress = tbAddress.Text;
          m_Result.Fullname = tbFullname.Text;
        }
        else
        {
          m_Result.ContactAddress = string.Empty;
          m_Result.Fullname = string.Empty;
        }
        return m_Result;
      }
    }

    #endregion
  }
}
