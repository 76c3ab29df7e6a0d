/*
 * Wizard page for the contact step: the check box turns the address and name fields on or off, and
 * the link opens a frmErrorContent dialog showing the current wizard result.
 */
using System;
using System.Windows.Forms;

using QuateTo.Tools;

namespace QuateTo.Controls.CrashDump
{
  public partial class CommunicationPage : UserControl, IWizardPage
  {
    #region Constructor

    public CommunicationPage( )
    {
      InitializeComponent();
    }

    #endregion

    private void cbAllowContact_CheckedChanged( object sender, EventArgs e )
    {
      bool enableValues = cbAllowContact.Checked;
      lblAddress.Enabled = enableValues;
      tbAddress.Enabled = enableValues;
      lblFullName.Enabled = enableValues;
      tbFullname.Enabled = enableValues;
    }

    private void CommunicationPage_Load(object sender, EventArgs e)
    {

    }

    private void llResult_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
    {
      try
      {
        // Reading Result first writes the check box and text values into the shared setting; a
        // click before Initialize, or any error from the dialog, is swallowed.
        frmErrorContent inspetor = new frmErrorContent( ( this as IWizardPage ).Result );
        inspetor.ShowDialog( );
      }
      catch( Exception )
      {
      }
    }

  }
}
