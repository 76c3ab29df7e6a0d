/*
 * Wizard page that edits the title and description of a crash report held in a shared
 * CrashDumpSetting. Initialize copies both values into the text boxes, and reading Result copies
 * the text boxes back into that same object and returns it, so Initialize must run before Result.
 * The page never blocks navigation and sits between the welcome and communication pages.
 */
#region Using directives

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using QuateTo.Tools;

#endregion

namespace QuateTo.Controls.CrashDump
{
  public class DescribingPage : UserControl, IWizardPage
  {
    #region Designer

    private Label lblActionDescription;
    private Label lblAction;
    private Panel pnlAction;
    private CrashDumpSetting m_Result;
    private Label lblTitle;
    private TextBox tbTitle;
    private Label lblDescription;
    private TextBox tbDescription;

    private System.ComponentModel.Container components = null;

    public DescribingPage( )
    {
      InitializeComponent( );
    }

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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DescribingPage));
      this.lblActionDescription = new System.Windows.Forms.Label();
      this.lblAction = new System.Windows.Forms.Label();
      this.pnlAction = new System.Windows.Forms.Panel();
      this.lblTitle = new System.Windows.Forms.Label();
      this.tbTitle = new System.Windows.Forms.TextBox();
      this.lblDescription = new System.Windows.Forms.Label();
      this.tbDescription = new System.Windows.Forms.TextBox();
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
      // lblTitle
      // 
      resources.ApplyResources(this.lblTitle, "lblTitle");
      this.lblTitle.Name = "lblTitle";
      // 
      // tbTitle
      // 
      resources.ApplyResources(this.tbTitle, "tbTitle");
      this.tbTitle.Name = "tbTitle";
      // 
      // lblDescription
      // 
      resources.ApplyResources(this.lblDescription, "lblDescription");
      this.lblDescription.Name = "lblDescription";
      // 
      // tbDescription
      // 
      resources.ApplyResources(this.tbDescription, "tbDescription");
      this.tbDescription.Name = "tbDescription";
      // 
      // DescribingPage
      // 
      this.Controls.Add(this.tbDescription);
      this.Controls.Add(this.lblDescription);
      this.Controls.Add(this.tbTitle);
      this.Controls.Add(this.lblTitle);
      this.Controls.Add(this.lblActionDescription);
      this.Controls.Add(this.lblAction);
      this.Controls.Add(this.pnlAction);
      this.Name = "DescribingPage";
      resources.ApplyResources(this, "$this");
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
      get { return WizardPage.Welcome; }
    }

    WizardPage IWizardPage.NextPage
    {
      get { return WizardPage.Communication; }
    }

    bool IWizardPage.IsLastPage
    {
      get { return false; }
    }

    void IWizardPage.Initialize( CrashDumpSetting wizardResult )
    {
      m_Result = wizardResult;
      tbTitle.Text = m_Result.Title;
      tbDescription.Text = m_Result.Description;
    }

    CrashDumpSetting IWizardPage.Result
    {
      get
      {
        // Text is written back without checks, so an empty title or description is stored as it
        // is.
        m_Result.Title = tbTitle.Text;
        m_Result.Description = tbDescription.Text;
        return m_Result;
      }
    }
    #endregion

  }
}
