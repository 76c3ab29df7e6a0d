/*
 * Wizard page that offers four authentication choices as radio buttons and checks one from a
 * default passed to the constructor. When IsValid is read, it writes the chosen AuthenticationType
 * into the shared SettingsBag. On IIS 7 and 7.5, options for which the warning methods return a
 * message are disabled and flagged with blinking error icons before the default is applied. A Next
 * button handed in through NextButton has its caption switched between Next and Finish as the
 * checked option changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using EvroLix.WebConfiguration;
using EvroLix.WebConfiguration.Configuration;

namespace EvroLix.WebExpert {
 public class ctlAuthenticationType : UserControl {
  SettingsBag m_refSettingsBag;
  Button      m_btnNextButton;

  private IContainer    components = null;
  private RadioButton   rdoAnonymousAuthentication;
  private RadioButton   rdoWindowsAuthentication;
  private Label         lblHeader;
  private Label         lblDescription;
  private Panel         pnlHeader;
  private Label         lblWindowsAuthenticationDescription;
  private PictureBox    pictureBox2;
  private Label         lblDorverenSSO;
  private RadioButton   rdoDorverenSSO;
  private ErrorProvider errorProviderDorverenSSO;
  private ErrorProvider errorProviderWindows;
  private Label         lblAnonymousAuthenticationDescription;
  private RadioButton   rdoDorverenFederationServices;
  private Label         lblDorverenFederationServices;

  AuthenticationType m_enmDefaultAuthenticationType;

  public ctlAuthenticationType( AuthenticationType defaultAuthenticationType ) {
   InitializeComponent();
   m_enmDefaultAuthenticationType = defaultAuthenticationType;
   InitializeControl();
  }

  /// <summary>
  /// The parameterless form defaults to Anonymous.
  /// </summary>
  public ctlAuthenticationType():
   this( AuthenticationType.Anonymous ) {
  }

  private void InitializeControl() {
   // Re-enables every option and clears both error icons before the IIS check. The default is
   // applied last, so SetDefaultRadioButton sees the final Enabled states.
   rdoDorverenSSO.Enabled = true;
   rdoWindowsAuthentication.Enabled = true;
   rdoAnonymousAuthentication.Enabled = true;
   rdoDorverenFederationServices.Enabled = true;

   // Reset error icons.
   errorProviderDorverenSSO.SetError( rdoDorverenSSO, "" );
   errorProviderWindows.SetError( rdoWindowsAuthentication, "" );

   if ( IISConfiguration.IIsVersion == IIsVersions.IIs7 ||
        IISConfiguration.IIsVersion == IIsVersions.IIs75 ) {
    DisableIIs7NotInstalledAuthenticationSystems();
   }

   SetDefaultRadioButton();
  }

  private void DisableIIs7NotInstalledAuthenticationSystems() {
   // A non-empty message unchecks and disables the option and shows the message as its error text.
   // An empty or null message leaves the option untouched.
   string strMessage = IIS7Application.GetWarningMessage_MissingISAPIFiltersComponent();
   if ( !string.IsNullOrEmpty( strMessage ) ) {
    errorProviderDorverenSSO.SetError( rdoDorverenSSO, strMessage );
    rdoDorverenSSO.Checked = false;
    rdoDorverenSSO.Enabled = false;
   }

   strMessage = IIS7Application.GetWarningMessage_MissingWindowsAuthenticationComponent();
   if ( !string.IsNullOrEmpty( strMessage ) ) {
    errorProviderWindows.SetError( rdoWindowsAuthentication, strMessage );
    rdoWindowsAuthentication.Enabled = false;
    rdoWindowsAuthentication.Checked = false;
   }

  }

  /// <summary>
  /// Any type other than Anonymous, Windows or DorverenLDAP selects the SSO option. A disabled choice
  /// falls back to anonymous.
  /// </summary>
  private void SetDefaultRadioButton() {
   // Example: a default of Windows on IIS 7 with a Windows warning message leaves
   // rdoWindowsAuthentication disabled, so anonymous is checked.
   if ( m_enmDefaultAuthenticationType == AuthenticationType.Anonymous ) {
    rdoAnonymousAuthentication.Checked = true;
   } else if ( m_enmDefaultAuthenticationType == AuthenticationType.Windows ) {
    if ( rdoWindowsAuthentication.Enabled ) {
     rdoWindowsAuthentication.Checked = true;
    } else {
     rdoAnonymousAuthentication.Checked = true;
    }
   } else if ( m_enmDefaultAuthenticationType == AuthenticationType.DorverenLDAP ) {
    if ( rdoDorverenFederationServices.Enabled ) {
     rdoDorverenFederationServices.Checked = true;
    } else {
     rdoAnonymousAuthentication.Checked = true;
    }
   } else {
    if ( rdoDorverenSSO.Enabled ) {
     rdoDorverenSSO.Checked = true;
    } else {
     rdoAnonymousAuthentication.Checked = true;
    }
   }
  }

  protected override void Dispose( bool disposing ) {
   if ( disposing && ( components != null ) ) {
    components.Dispose();
   }
   base.Dispose( disposing );
  }

  /// <summary>
  /// rdoDorverenFederationServices is checked here, but the constructor then runs
  /// InitializeControl, whose SetDefaultRadioButton replaces that choice.
  /// </summary>
  private void InitializeComponent() {
   this.components = new System.ComponentModel.Container();
   System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctlAuthenticationType));
   this.rdoAnonymousAuthentication = new System.Windows.Forms.RadioButton();
   this.rdoWindowsAuthentication = new System.Windows.Forms.RadioButton();
   this.lblHeader = new System.Windows.Forms.Label();
   this.lblDescription = new System.Windows.Forms.Label();
   this.pnlHeader = new System.Windows.Forms.Panel();
   this.pictureBox2 = new System.Windows.Forms.PictureBox();
   this.lblWindowsAuthenticationDescription = new System.Windows.Forms.Label();
   this.lblAnonymousAuthenticationDescription = new System.Windows.Forms.Label();
   this.lblDorverenSSO = new System.Windows.Forms.Label();
   this.rdoDorverenSSO = new System.Windows.Forms.RadioButton();
   this.errorProviderDorverenSSO = new System.Windows.Forms.ErrorProvider(this.components);
   this.errorProviderWindows = new System.Windows.Forms.ErrorProvider(this.components);
   this.lblDorverenFederationServices = new System.Windows.Forms.Label();
   this.rdoDorverenFederationServices = new System.Windows.Forms.RadioButton();
   this.pnlHeader.SuspendLayout();
   ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.errorProviderDorverenSSO)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.errorProviderWindows)).BeginInit();
   this.SuspendLayout();
   // 
   // rdoAnonymousAuthentication
   // 
   resources.ApplyResources(this.rdoAnonymousAuthentication, "rdoAnonymousAuthentication");
   this.rdoAnonymousAuthentication.Name = "rdoAnonymousAuthentication";
   this.rdoAnonymousAuthentication.CheckedChanged += new System.EventHandler(this.rdoAnonymousAuthentication_CheckedChanged);
   // 
   // rdoWindowsAuthentication
   // 
   resources.ApplyResources(this.rdoWindowsAuthentication, "rdoWindowsAuthentication");
   this.errorProviderDorverenSSO.SetIconAlignment(this.rdoWindowsAuthentication, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("rdoWindowsAuthentication.IconAlignment"))));
   this.errorProviderWindows.SetIconAlignment(this.rdoWindowsAuthentication, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("rdoWindowsAuthentication.IconAlignment1"))));
   this.rdoWindowsAuthentication.Name = "rdoWindowsAuthentication";
   this.rdoWindowsAuthentication.CheckedChanged += new System.EventHandler(this.rdoWindowsAuthentication_CheckedChanged);
   // 
   // lblHeader
   // 
   resources.ApplyResources(this.lblHeader, "lblHeader");
   this.lblHeader.BackColor = System.Drawing.Color.White;
   this.lblHeader.Name = "lblHeader";
   // 
   // lblDescription
   // 
   resources.ApplyResources(this.lblDescription, "lblDescription");
   this.lblDescription.BackColor = System.Drawing.Color.White;
   this.lblDescription.Name = "lblDescription";
   // 
   // pnlHeader
   // 
   resources.ApplyResources(this.pnlHeader, "pnlHeader");
   this.pnlHeader.BackColor = System.Drawing.Color.White;
   this.pnlHeader.Controls.Add(this.pictureBox2);
   this.pnlHeader.Controls.Add(this.lblHeader);
   this.pnlHeader.Name = "pnlHeader";
   // 
   // pictureBox2
   // 
   resources.ApplyResources(this.pictureBox2, "pictureBox2");
   this.pictureBox2.Name = "pictureBox2";
   this.pictureBox2.TabStop = false;
   // 
   // lblWindowsAuthenticationDescription
   // 
   resources.ApplyResources(this.lblWindowsAuthenticationDescription, "lblWindowsAuthenticationDescription");
   this.lblWindowsAuthenticationDescription.Name = "lblWindowsAuthenticationDescription";
   this.lblWindowsAuthenticationDescription.Click += new System.EventHandler(this.lblWindowsAuthenticationDescription_Click);
   // 
   // lblAnonymousAuthenticationDescription
   // 
   resources.ApplyResources(this.lblAnonymousAuthenticationDescription, "lblAnonymousAuthenticationDescription");
   this.lblAnonymousAuthenticationDescription.Name = "lblAnonymousAuthenticationDescription";
   this.lblAnonymousAuthenticationDescription.Click += new System.EventHandler(this.lblAnonymousAuthenticationDescription_Click);
   // 
   // lblDorverenSSO
   // 
   resources.ApplyResources(this.lblDorverenSSO, "lblDorverenSSO");
   this.lblDorverenSSO.Name = "lblDorverenSSO";
   this.lblDorverenSSO.Click += new System.EventHandler(this.lblDorverenSSO_Click);
   // 
   // rdoDorverenSSO
   // 
   resources.ApplyResources(this.rdoDorverenSSO, "rdoDorverenSSO");
   this.errorProviderDorverenSSO.SetIconAlignment(this.rdoDorverenSSO, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("rdoDorverenSSO.IconAlignment"))));
   this.rdoDorverenSSO.Name = "rdoDorverenSSO";
   this.rdoDorverenSSO.CheckedChanged += new System.EventHandler(this.rdoDorverenSSO_CheckedChanged);
   // 
   // errorProviderDorverenSSO
   // 
   this.errorProviderDorverenSSO.BlinkRate = 1000;
   this.errorProviderDorverenSSO.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.AlwaysBlink;
   this.errorProviderDorverenSSO.ContainerControl = this;
   // 
   // errorProviderWindows
   // 
   this.errorProviderWindows.BlinkRate = 1000;
   this.errorProviderWindows.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.AlwaysBlink;
   this.errorProviderWindows.ContainerControl = this;
   // 
   // lblDorverenFederationServices
   // 
   resources.ApplyResources(this.lblDorverenFederationServices, "lblDorverenFederationServices");
   this.lblDorverenFederationServices.Name = "lblDorverenFederationServices";
   this.lblDorverenFederationServices.Click += new System.EventHandler(this.lblDorverenFederationServices_Click);
   // 
   // rdoDorverenFederationServices
   // 
   this.rdoDorverenFederationServices.Checked = true;
   resources.ApplyResources(this.rdoDorverenFederationServices, "rdoDorverenFederationServices");
   this.rdoDorverenFederationServices.Name = "rdoDorverenFederationServices";
   this.rdoDorverenFederationServices.TabStop = true;
   this.rdoDorverenFederationServices.UseVisualStyleBackColor = true;
   this.rdoDorverenFederationServices.CheckedChanged += new System.EventHandler(this.rdoDorverenFederationServices_CheckedChanged);
   // 
   // ctlAuthenticationType
   // 
   this.Controls.Add(this.rdoDorverenFederationServices);
   this.Controls.Add(this.lblDorverenFederationServices);
   this.Controls.Add(this.lblDorverenSSO);
   this.Controls.Add(this.rdoDorverenSSO);
   this.Controls.Add(this.lblWindowsAuthenticationDescription);
   this.Controls.Add(this.lblAnonymousAuthenticationDescription);
   this.Controls.Add(this.lblDescription);
   this.Controls.Add(this.pnlHeader);
   this.Controls.Add(this.rdoAnonymousAuthentication);
   this.Controls.Add(this.rdoWindowsAuthentication);
   this.Name = "ctlAuthenticationType";
   resources.ApplyResources(this, "$this");
   this.Resize += new System.EventHandler(this.ctlAuthenticationType_Resize);
   this.pnlHeader.ResumeLayout(false);
   ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.errorProviderDorverenSSO)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.errorProviderWindows)).EndInit();
   this.ResumeLayout(false);
  }

  #region Setting Fields

  /// <summary>
  /// SSO (DorverenXti) is the fall-through value when none of the other three options is checked.
  /// </summary>
  public AuthenticationType AuthenticationType {
   get {
    if ( rdoAnonymousAuthentication.Checked ) {
     return AuthenticationType.Anonymous;
    } else if ( rdoWindowsAuthentication.Checked ) {
     return AuthenticationType.Windows;
    } else if ( rdoDorverenFederationServices.Checked ) {
     return AuthenticationType.DorverenLDAP;
    } else {
     return AuthenticationType.DorverenXti;
    }
   }
  }

  public SettingsBag SettingsBag {
   get {
    return m_refSettingsBag;
   }
   set {
    m_refSettingsBag = value;
   }
  }

  public Button NextButton {
   set {
    // Assigning the button immediately sets its caption to match the currently checked option.
    m_btnNextButton = value;
    SetNextButtonCaption();
   }
  }

  /// <summary>
  /// Always returns true and only records the checked option. It tests SSO before Windows and uses
  /// DorverenLDAP as the fall-through, and SettingsBag must be assigned before this is read.
  /// </summary>
  public bool IsValid {
   get {
    if ( rdoAnonymousAuthentication.Checked ) {
     m_refSettingsBag.AuthenticationType = AuthenticationType.Anonymous;
    } else if ( rdoDorverenSSO.Checked ) {
     m_refSettingsBag.AuthenticationType = AuthenticationType.DorverenXti;
    } else if ( rdoWindowsAuthentication.Checked ) {
     m_refSettingsBag.AuthenticationType = AuthenticationType.Windows;
    } else {
     m_refSettingsBag.AuthenticationType = AuthenticationType.DorverenLDAP;
    }
    return true;
   }
  }

  #endregion Setting Fields

  private void ctlAuthenticationType_Resize( object sender, EventArgs e ) {
  }

  private void rdoDorverenSSO_CheckedChanged( object sender, EventArgs e ) {
   // CheckedChanged also fires on the button being unchecked. Returning then means the caption is
   // recomputed once per switch, for the newly checked option.
   if ( !rdoDorverenSSO.Checked )
    return;
   SetNextButtonCaption();
  }

  private void rdoWindowsAuthentication_CheckedChanged( object sender, EventArgs e ) {
   if ( !rdoWindowsAuthentication.Checked )
    return;
   SetNextButtonCaption();
  }

  private void SetNextButtonCaption() {
   // There is nothing to update until NextButton has been assigned.
   if ( m_btnNextButton == null )
    return;

   // Starts from Next on every call, so a Finish set for an earlier option is undone, and the two
   // tests below can only change it to Finish. Example: anonymous checked with a local user
   // already defined gives Finish, while Windows checked with no local group defined stays Next.
   m_btnNextButton.Text = Resources.Strings.Button_Next;
   if ( rdoAnonymousAuthentication.Checked && ExpertEnvironment.IsLocalUserAlreadyDefined ) {
    m_btnNextButton.Text = Resources.Strings.Button_Finish;
   }
   if ( rdoWindowsAuthentication.Checked && ExpertEnvironment.IsLocalGroupAlreadyDefined ) {
    m_btnNextButton.Text = Resources.Strings.Button_Finish;
   }
  }

  private void rdoAnonymousAuthentication_CheckedChanged( object sender, EventArgs e ) {
   if ( !rdoAnonymousAuthentication.Checked )
    return;
   SetNextButtonCaption();
  }

  private void rdoDorverenFederationServices_CheckedChanged( object sender, EventArgs e ) {
   if ( !rdoDorverenFederationServices.Checked )
    return;
   SetNextButtonCaption();
  }

  /// <summary>
  /// Clicking a description label checks its option when that option is enabled, so the text acts as part of the radio button.
  /// </summary>
  private void lblAnonymousAuthenticationDescription_Click( object sender, EventArgs e ) {
   if ( !rdoAnonymousAuthentication.Checked ) rdoAnonymousAuthentication.Checked = true;
  }

  private void lblDorverenSSO_Click( object sender, EventArgs e ) {
   if ( rdoDorverenSSO.Enabled && !rdoDorverenSSO.Checked ) rdoDorverenSSO.Checked = true;
  }

  private void lblWindowsAuthenticationDescription_Click( object sender, EventArgs e ) {
   if ( rdoWindowsAuthentication.Enabled && !rdoWindowsAuthentication.Checked ) rdoWindowsAuthentication.Checked = true;
  }

  private void lblDorverenFederationServices_Click( object sender, EventArgs e ) {
   if ( !rdoDorverenFederationServices.Checked ) rdoDorverenFederationServices.Checked = true;
  }
 }
}
