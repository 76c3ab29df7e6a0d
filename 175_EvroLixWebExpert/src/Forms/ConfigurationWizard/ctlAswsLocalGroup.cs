/*
 * Wizard page that collects a local group name and description and checks them through
 * Group.IsValidGroup. Only when they pass are the trimmed values copied into the shared
 * SettingsBag. Initialize fills in defaults on an empty page, and the host reads IsValid to decide
 * whether the page may advance, so SettingsBag must be assigned before that read.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using EvroLix.WebConfiguration;
using EvroLix.WebConfiguration.Configuration;

namespace EvroLix.WebExpert.Forms.ConfigurationWizard {
 public class ctlAswsLocalGroup : UserControl {
  SettingsBag m_refSettingsBag;

  private IContainer components = null;
  private Label      lblDescription;
  private TextBox    txtLocalGroupName;
  private ColumnHeader colPort;
  private ColumnHeader colWebSite;
  private PictureBox pictureBox2;
  private Panel      pnlHeader;
  private Label      lblHeader;
  private Label      lblAswsName;
  private ErrorProvider errorProvider1;
  private TextBox    txtGroupDescription;
  private Label      lblUserDescription;

  public ctlAswsLocalGroup() {
   InitializeComponent();
  }

  public void Initialize() {

   // A non-blank name means the page was already filled, so the defaults, focus and selection are
   // applied only on first use and typed edits survive a later call.
   if ( txtLocalGroupName.Text.Trim() != "" )
    return;

   txtLocalGroupName.Enabled = true;
   txtLocalGroupName.Text = "ASWS_GROUP";
   txtGroupDescription.Text = Resources.Strings.AswsGroup_Description;
   txtLocalGroupName.Focus();
   txtLocalGroupName.SelectAll();
  }

  #region Setting Fields

  public SettingsBag SettingsBag {
   get {
    return m_refSettingsBag;
   }
   set {
    m_refSettingsBag = value;
   }
  }

  public bool IsValid {
   get {
    // Clears any earlier error icon first, so a corrected name shows no stale message once it
    // passes.
    errorProvider1.SetError( txtLocalGroupName, "" );
    if ( txtLocalGroupName.Text.Trim() == "" ) {
     errorProvider1.SetError( txtLocalGroupName, Resources.Strings.Msg_EmptyGroupName );
     return false;
    }

    if ( !CheckValues() ) {
     return false;
    }

    // Reached only when both checks pass; values are stored trimmed, so "  ASWS_GROUP " is saved
    // as "ASWS_GROUP".
    m_refSettingsBag.LocalGroupName        = txtLocalGroupName.Text.Trim();
    m_refSettingsBag.LocalGroupDescription = txtGroupDescription.Text.Trim();

    return true;
   }
  }

  private bool CheckValues() {
   try {
    // Validity is signalled by the absence of an exception. Any exception yields false with the
    // error icon set on the name box, and two specific COM error codes get their own messages.
    Group.IsValidGroup( txtLocalGroupName.Text.Trim(), txtGroupDescription.Text.Trim() );
    return true;
   }
   catch ( System.Runtime.InteropServices.COMException comException ) {
    if ( comException.ErrorCode == unchecked((int)0x8007089A) ) {
     errorProvider1.SetError( txtLocalGroupName, Resources.Strings.Msg_InvalidCharactersInGroupName );
     return false;

    } else if ( comException.ErrorCode == unchecked((int)0x80070563) ) {
     errorProvider1.SetError( txtLocalGroupName, Resources.Strings.Msg_GroupAlreadyExists );
     return false;

    } else {
     errorProvider1.SetError( txtLocalGroupName, Resources.Strings.Msg_FailedToCreateTheGroup + comException.ToString() );
     return false;
    }
   }
   catch ( Exception exception ) {
    errorProvider1.SetError( txtLocalGroupName, Resources.Strings.Msg_FailedToCreateTheGroup + exception.ToString() );
    return false;
   }
  }

  protected override void Dispose( bool disposing ) {
   if ( disposing && ( components != null ) ) {
    components.Dispose();
   }
   base.Dispose( disposing );
  }

  private void InitializeComponent() {
   this.components = new System.ComponentModel.Container();
   System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctlAswsLocalGroup));
   this.lblDescription = new System.Windows.Forms.Label();
   this.txtLocalGroupName = new System.Windows.Forms.TextBox();
   this.colPort = new System.Windows.Forms.ColumnHeader();
   this.colWebSite = new System.Windows.Forms.ColumnHeader();
   this.pictureBox2 = new System.Windows.Forms.PictureBox();
   this.pnlHeader = new System.Windows.Forms.Panel();
   this.lblHeader = new System.Windows.Forms.Label();
   this.lblAswsName = new System.Windows.Forms.Label();
   this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
   this.txtGroupDescription = new System.Windows.Forms.TextBox();
   this.lblUserDescription = new System.Windows.Forms.Label();
   ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
   this.pnlHeader.SuspendLayout();
   ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
   this.SuspendLayout();
   // 
   // lblDescription
   // 
   resources.ApplyResources(this.lblDescription, "lblDescription");
   this.lblDescription.BackColor = System.Drawing.Color.White;
   this.lblDescription.Name = "lblDescription";
   // 
   // txtLocalGroupName
   // 
   resources.ApplyResources(this.txtLocalGroupName, "txtLocalGroupName");
   this.txtLocalGroupName.Name = "txtLocalGroupName";
   // 
   // colPort
   // 
   resources.ApplyResources(this.colPort, "colPort");
   // 
   // colWebSite
   // 
   resources.ApplyResources(this.colWebSite, "colWebSite");
   // 
   // pictureBox2
   // 
   resources.ApplyResources(this.pictureBox2, "pictureBox2");
   this.pictureBox2.Name = "pictureBox2";
   this.pictureBox2.TabStop = false;
   // 
   // pnlHeader
   // 
   resources.ApplyResources(this.pnlHeader, "pnlHeader");
   this.pnlHeader.BackColor = System.Drawing.Color.White;
   this.pnlHeader.Controls.Add(this.pictureBox2);
   this.pnlHeader.Controls.Add(this.lblHeader);
   this.pnlHeader.Name = "pnlHeader";
   // 
   // lblHeader
   // 
   resources.ApplyResources(this.lblHeader, "lblHeader");
   this.lblHeader.BackColor = System.Drawing.Color.White;
   this.lblHeader.Name = "lblHeader";
   // 
   // lblAswsName
   // 
   resources.ApplyResources(this.lblAswsName, "lblAswsName");
   this.lblAswsName.Name = "lblAswsName";
   // 
   // errorProvider1
   // 
   this.errorProvider1.ContainerControl = this;
   // 
   // txtGroupDescription
   // 
   resources.ApplyResources(this.txtGroupDescription, "txtGroupDescription");
   this.txtGroupDescription.Name = "txtGroupDescription";
   // 
   // lblUserDescription
   // 
   resources.ApplyResources(this.lblUserDescription, "lblUserDescription");
   this.lblUserDescription.Name = "lblUserDescription";
   // 
   // ctlAswsLocalGroup
   // 
   resources.ApplyResources(this, "$this");
   this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
   this.Controls.Add(this.txtGroupDescription);
   this.Controls.Add(this.lblUserDescription);
   this.Controls.Add(this.lblDescription);
   this.Controls.Add(this.txtLocalGroupName);
   this.Controls.Add(this.pnlHeader);
   this.Controls.Add(this.lblAswsName);
   this.Name = "ctlAswsLocalGroup";
   ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
   this.pnlHeader.ResumeLayout(false);
   ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
   this.ResumeLayout(false);
   this.PerformLayout();
  }

  #endregion
 }
}
