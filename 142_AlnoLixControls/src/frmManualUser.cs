/*
 * Shows a dialog for adding, editing or viewing one SSO manual user: it loads the user, the global
 * SSO password settings and the user's own security overrides into tabbed controls, and on OK
 * writes them back through checkout, update and checkin calls on the user object. The constructor
 * wires the data sources and calls InitializeControls, which fills the fields by FormMode and then
 * runs SetPasswordSettings, ShowAdvanceSecurity and SetProperties in that order before clearing
 * m_Changed. Event handlers keep m_UserSecurity in step with the password-setting controls and
 * mark m_Changed; m_Initializing mutes the value handlers while code writes the controls.
 * btnOK_Click runs SaveForm, which validates first and then takes a separate path per mode. On
 * failure SaveForm undoes the checkout, or leaves a new user for FormClosing to delete.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using AlnoLix.Resource;
using AlnoLix.ServerLibrary;
using AlnoLix.Tools.SSO;
using AlnoLix.Tree;
using AlnoLix.SSO;
using AlnoLix.Tools;
using QuateTo.Controls;
using QuateTo.Resources;
using QuateTo.Tools;
using System.Data;
using System.Xml;

namespace AlnoLix.Controls
{
	/// <summary>
	/// Exposes the edited user and the trimmed password boxes as properties. DialogResult becomes
	/// OK after a completed SaveForm, or at once when nothing changed outside Add mode. It becomes
	/// Cancel on Cancel, or when FormClosing deletes a new user.
	/// </summary>
	public class frmManualUser : Form
	{
		/// <summary>
		/// Resource keys passed to StringResource.Singleton.GetString for the password messages
		/// that ValidateForm and SaveForm show.
		/// </summary>
		private const string Res_Msg_ConfirmPasswordError = "Res_Msg_ConfirmPasswordError";
		private const string Res_Msg_NewPasswordError = "Res_Msg_NewPasswordError";
		private const string Res_Msg_OldPasswordError = "Res_Msg_OldPasswordError";

		public delegate void OnButtonHelp( object sender, EventArgs e );
		/// <summary>
		/// Raised by ShowHelp, both from the Help button and from the form's HelpRequested event;
		/// nothing happens when no handler is attached.
		/// </summary>
		public event OnButtonHelp HelpClicked;

		/// <summary>
		/// The values double as tab indices. They match the order in which InitializeComponent adds
		/// tpAdvanced, tpPassword and tbSettings (0, 1, 2), so they point at the right page only
		/// while no earlier page has been removed.
		/// </summary>
		private enum TabPages
		{
			Advanced,
			ManagePassword,
			PasswordSettings
		}

		private Label lblUserName;
		private Label lblDescription;
		private Label lblPassword;
		private Label lblConfirmPassword;
		private TextBox txtPassword;
		private TextBox txtConfirmPassword;
		private Button btnOK;
		private Button btnCancel;
		private IContainer components;
		private ErrorProvider errProvider;
		private TabControl tabControl;
		private CheckBox cbxForcePWChange;
		private CheckBox cbxAccountDisabled;
		private CheckBox cbxPasswordExpires;
		private Panel pnlAdvSecurity;
		private CheckBox chkChangePassword;
		private TabPage tpAdvanced;
		private TabPage tbSettings;
		private Panel plnPwdSettings;
		private Label lblPwdExpires2;
		private Label lblBadLogin2;
		private Label lblpwdLastChangeTime2;
		private Label lblPwdExpires;
		private Label lblpwdLastChangeTime;
		private Label lblBadLoginAttempts;
		private CheckBox cbxMaxRepeatedChars;
		private CheckBox cbxMaxPwdLenght;
		private CheckBox cbxMinPwdLenght;
		private CheckBox cbxStrongPwdSpecial;
		private CheckBox cbxStrongPwdNumeric;
		private CheckBox cbxStrongPwdUpper;
		private CheckBox cbxStrongPwdLower;
		private TextBox txtPasswordold;
		private Label lblPasswordold;
		private TabPage tpPassword;
		private TextBox txtName;
		private TextBox txtDescription;
		private CheckBox cbxAllowNameAsPassword;
		private TabPage tpProperties;
		private TextBox txtEmail;
		private Label lblEmail;
		private Panel pnlValidity;
		private CheckBox cbxMaxLifetime;
		private CheckBox cbxHistorySize;
		private CheckBox cbxCaseSensitive;
		private NumericUpDown numMinPwd;
		private NumericUpDown numMaxPwd;
		private NumericUpDown numMaxLifetime;
		private NumericUpDown numMaxRepeatedChars;
		private NumericUpDown numSizeOfHistory;
		private CheckBox cbxInheritAllowNameAsPassword;
		private CheckBox cbxInheritCaseSensitive;
		private CheckBox cbxInheritHistorySize;
		private CheckBox cbxInheritMaxRepeatedChars;
		private CheckBox cbxInheritMaxLifetime;
		private CheckBox cbxInheritMaxPwdLenght;
		private CheckBox cbxInheritMinPwdLenght;
		private CheckBox cbxInheritStrongPwdSpecial;
		private CheckBox cbxInheritStrongPwdNumeric;
		private CheckBox cbxInheritStrongPwdUpper;
		private CheckBox cbxInheritStrongPwdLower;
		private Label lblUserSpecificSetting;
		private Panel panel1;
		private Label lblSecurityValue;
		private Button btnHelp;

		/// <summary>
		/// Copied from the constructor argument. In View mode it decides whether the description
		/// and the password change are editable, and whether the password and settings tabs stay.
		/// </summary>
		private bool m_blnCanChangePassword = true;
		private string m_sProductName = string.Empty;
		private bool m_bEnablePasswordSecurity = true;
		/// <summary>
		/// MaxLength for the three password boxes when the global maximum length is zero or
		/// negative, which InitializeControls treats as unlimited.
		/// </summary>
		private int m_DefaultPaswordLength = 100;

		private FormMode m_enumFormMode;
		private SsoManualUser m_refSsoManualUser;
		/// <summary>
		/// Created by the tree wrapper from the user. Its Properties list feeds the e-mail box and
		/// the property write loop at the end of SaveForm.
		/// </summary>
		private SsoObject m_refSsoObject;

		/// <summary>
		/// Set by SetUserStatus when the edited user's name matches, ignoring case, the name of
		/// m_refDWCoreRoot.User(). It selects the old-password path in SaveForm and in
		/// chkChangePassword_CheckedChanged.
		/// </summary>
		private bool m_bIsCurrentUser;
		private bool m_bIsAdminUser;
		internal DWCoreTreeWrapper m_refDWCoreTreeWrapper;
		private SsoSetting m_SsoSettings;
		/// <summary>
		/// Per-user overrides of the password policy; a null member means the global value from
		/// m_SsoSettings applies. In View and Edit mode it is replaced by the user's own Security
		/// object, and on save it is assigned back to the user.
		/// </summary>
		private UserSecurity m_UserSecurity = new UserSecurity();
		/// <summary>
		/// True while txtName is narrowed by 16 pixels for the error icon, so ManageTextFieldLength
		/// never shrinks or widens it twice in a row.
		/// </summary>
		private bool m_btxtName_Error;
		private bool m_AlreadyValidated;
		/// <summary>
		/// Set in SaveForm when a newly created user came back disabled and then failed local
		/// password validation. FormClosing then deletes that user and forces DialogResult to
		/// Cancel.
		/// </summary>
		private bool m_bUserForcedDelete;
		private ctlValidity m_ctlValidity;
		/// <summary>
		/// Raised while SetPasswordSettingNumber and SettPasswordSettingBool write control values,
		/// so the CheckedChanged and ValueChanged handlers do not copy those values back into
		/// m_UserSecurity.
		/// </summary>
		private bool m_Initializing;
		private bool m_Changed;	//true if somethings changed and the data should be saved

		/// <summary>
		/// Order matters here. InitializeComponent must create pnlValidity before the validity
		/// control is added to it, and m_SsoSettings is refreshed and m_refSsoObject created before
		/// InitializeControls reads them. treeWrapper is dereferenced at once, since its root
		/// supplies the settings. The dialog icon is shown only when one is passed; otherwise
		/// ShowIcon stays false as InitializeComponent left it.
		/// </summary>
		public frmManualUser( FormMode formMode, SsoManualUser mu, bool canChangePassword,
			DWCoreTreeWrapper treeWrapper, Icon dialogIcon, string sProductName )
		{
			InitializeComponent();

			//create validity user interface
			m_ctlValidity = new ctlValidity();
			m_ctlValidity.Dock = DockStyle.Fill;
			pnlValidity.Controls.Add( m_ctlValidity );
			m_ctlValidity.ValueChanged += new ctlValidity.OnValueChanged( ctlValidity_ValueChanged );

			if ( dialogIcon != null )
			{
				this.ShowIcon = true;
				this.Icon = dialogIcon;
			}

			m_enumFormMode = formMode;
			m_refSsoManualUser = mu;
			m_blnCanChangePassword = canChangePassword;
			m_refDWCoreTreeWrapper = treeWrapper;

			m_SsoSettings = m_refDWCoreTreeWrapper.m_refDWCoreRoot.SsoManagement.SsoSetting;
			m_SsoSettings.Refresh();

			m_refSsoObject = m_refDWCoreTreeWrapper.CreateManualUserSsoObject( m_refSsoManualUser );

			m_sProductName = sProductName;

			LocalizeForm();
			InitializeControls();
		}

		public SsoManualUser SsoManualUser
		{
			get
			{
				return m_refSsoManualUser;
			}
		}

		/// <summary>
		/// Returns the new password trimmed. SaveForm passes this value to the password change
		/// calls in Edit and View mode.
		/// </summary>
		public string Password
		{
			get
			{
				return txtPassword.Text.Trim();
			}
		}

		public string OldPassword
		{
			get
			{
				return txtPasswordold.Text.Trim();
			}
		}

		/// <summary>
		/// Returns true in every case, so this term in SaveForm's View branch never changes the
		/// outcome.
		/// </summary>
		public bool PasswordChanged
		{
			get
			{
				return true;
			}
		}

		#region Initialization (InitializeControls, ShowAdvanceSecurity CheckPassWordExpiration, SetProperties, EnableSecurityFeatures, SetUserStatus)

		/// <summary>
		/// Fills the form from the user according to the mode. Name and description lengths come
		/// from the server property lengths for SsoManualUser. The calls at the end run in a fixed
		/// order: SetPasswordSettings fills the policy tab, ShowAdvanceSecurity then rewrites the
		/// advanced controls and may remove the settings tab, and SetProperties fills the e-mail
		/// box.
		/// </summary>
		private void InitializeControls()
		{
			m_bEnablePasswordSecurity = !m_SsoSettings.DisablePasswordPolicy;

			//Adjust the character length of the name field to the legal name length of the BI Server.
			SetUserStatus();

			this.txtName.MaxLength = DWCorePropertyAttributes.GetPropertyLength( SsoManualUser.ObjectName(), "Name" );
			this.txtDescription.MaxLength = DWCorePropertyAttributes.GetPropertyLength( SsoManualUser.ObjectName(), "Description" );

			// Example: a global maximum of 20 limits the old, new and confirmation boxes to 20
			// characters; 0 or a negative value gives the 100-character default.
			int MaximumPasswordLength = m_SsoSettings.PasswordMaximumLength;//(max length)
			if ( MaximumPasswordLength <= 0 )
			{//0 is unlimited, its set to maxvalue
				this.txtPasswordold.MaxLength = m_DefaultPaswordLength;
				this.txtPassword.MaxLength = m_DefaultPaswordLength;
				this.txtConfirmPassword.MaxLength = m_DefaultPaswordLength;
			}
			else
			{
				this.txtPasswordold.MaxLength = MaximumPasswordLength;
				this.txtPassword.MaxLength = MaximumPasswordLength;
				this.txtConfirmPassword.MaxLength = MaximumPasswordLength;
			}

			// Selects the first page before any page is removed, so the index still refers to
			// tpAdvanced.
			tabControl.SelectedIndex = (int)TabPages.Advanced;
			switch ( m_enumFormMode )
			{
				// View keeps the name read-only. The description and the password change are
				// editable only when m_blnCanChangePassword is true.
				case FormMode.View:
					txtName.Enabled = false;
					txtDescription.Enabled = m_blnCanChangePassword;
					chkChangePassword.Enabled = m_blnCanChangePassword;
					txtName.Text = m_refSsoManualUser.Name;
					txtDescription.Text = m_refSsoManualUser.Description;
					m_ctlValidity.Value = m_refSsoManualUser.ValidityDate;
					m_UserSecurity = m_refSsoManualUser.Security;

					//hide the password controls in readonly mode
					if ( chkChangePassword.Enabled == false )
					{
						//remove password + settings-tab
						tabControl.TabPages.RemoveAt( (int)TabPages.ManagePassword );
						// The second RemoveAt at the same index removes tbSettings, which moved up
						// to index 1 once tpPassword was gone.
						tabControl.TabPages.RemoveAt( (int)TabPages.ManagePassword );
					}
					break;

				// Edit loads the stored values and the user's own overrides. The name is the
				// user's key and stays read-only.
				case FormMode.Edit:
					txtName.Enabled = false;
					txtDescription.Enabled = true;
					chkChangePassword.Enabled = true;
					txtName.Text = m_refSsoManualUser.Name;
					txtDescription.Text = m_refSsoManualUser.Description;
					txtDescription.Focus();
					m_ctlValidity.Value = m_refSsoManualUser.ValidityDate;
					m_UserSecurity = m_refSsoManualUser.Security;
					break;

				// Add checks the change box and hides it, hides the old-password row, and moves
				// the password and confirmation rows up one row each. It also hides the status
				// labels, since a new user has no counts or dates yet.
				case FormMode.Add:
					txtName.Enabled = true;
					txtDescription.Enabled = true;
					chkChangePassword.Enabled = false;
					chkChangePassword.Checked = true;
					chkChangePassword.Visible = false; //no undo on password change !

					//move controls instead of just changing text makes it easy to localize
					this.lblConfirmPassword.Location = this.lblPassword.Location;
					this.txtConfirmPassword.Location = this.txtPassword.Location;

					this.lblPassword.Location = this.lblPasswordold.Location;
					this.txtPassword.Location = this.txtPasswordold.Location;

					lblPasswordold.Enabled = false;
					txtPasswordold.Enabled = false;
					txtPasswordold.Visible = false;
					lblPasswordold.Visible = false;

					//remove entries in the advance tab that are not needed
					lblBadLoginAttempts.Visible = false;
					lblBadLogin2.Visible = false;

					lblpwdLastChangeTime.Visible = false;
					lblpwdLastChangeTime2.Visible = false;

					lblPwdExpires.Visible = false;
					lblPwdExpires2.Visible = false;

					txtDescription.Focus();
					break;
			}

			SetPasswordSettings();
			//Call after settings are set because ShowAdvanceSecurity does change the advance settings
			ShowAdvanceSecurity( m_bEnablePasswordSecurity );
			SetProperties();
			// Setting the NumericUpDown values above raises their ValueChanged handlers, which set
			// m_Changed before they test m_Initializing. The checkbox CheckStateChanged handlers
			// set it too. Clearing the flag last makes an untouched dialog count as unchanged.
			m_Changed = false;
		}

		/// <summary>
		/// With the password policy on, it fills the status labels and the three account checkboxes
		/// from the user and then enables them by admin rights. With the policy off, it only shows
		/// the counters, locks the two password checkboxes and drops the settings tab.
		/// </summary>
		private void ShowAdvanceSecurity( bool bShow )
		{
			if ( bShow == true )
			{
				if ( m_enumFormMode != FormMode.Add )
				{
					lblBadLogin2.Text = m_refSsoManualUser.BadLoginCount.ToString();
				}
				else
				{
					lblBadLogin2.Text = string.Empty;
				}

				cbxAccountDisabled.Checked = m_refSsoManualUser.AccountDisabled;

				lblpwdLastChangeTime2.Text = m_refSsoManualUser.PasswordDate.ToString();

				// A global lifetime of zero or less means passwords never expire, so the box is
				// checked and locked. Its checked state is what SaveAdvanceSecuritySettings stores
				// as PasswordLifetimeCheckDisabled.
				if ( m_SsoSettings.PasswordLifeTime <= 0 )
				{
					cbxPasswordExpires.Checked = true; //disable checkbox --> do not check for expire
					cbxPasswordExpires.Enabled = false;
				}
				else
				{
					if ( m_enumFormMode == FormMode.Add )
					{
						cbxPasswordExpires.Checked = true;
					}
					else
					{
						cbxPasswordExpires.Checked = m_refSsoManualUser.PasswordLifetimeCheckDisabled;
					}
				}

				// In View mode the force-change box keeps its designer state: only Edit reads the
				// stored flag, and only Add resets it.
				if ( m_enumFormMode == FormMode.Edit )
				{
					cbxForcePWChange.Checked = m_refSsoManualUser.ForcePasswordChange;
				}
				else
				{
					if ( m_enumFormMode == FormMode.Add )
					{
						cbxForcePWChange.Checked = false;
						cbxForcePWChange.Enabled = true; //we are allowed to change this value
						lblpwdLastChangeTime2.Text = string.Empty; //time will be set through the server
					}
				}
				CheckPassWordExpiration();

				// Runs last so it can unlock or lock the boxes just filled, based on whether the
				// current login is an SSO administrator.
				EnableSecurityFeatures( m_bIsAdminUser );
			}
			else
			{
				lblBadLogin2.Text = m_refSsoManualUser.BadLoginCount.ToString();
				lblpwdLastChangeTime2.Text = m_refSsoManualUser.PasswordDate.ToString();
				cbxPasswordExpires.Enabled = false;
				cbxForcePWChange.Enabled = false;
				// Index PasswordSettings points at tbSettings only while tpPassword is still in
				// front of it, so the page is removed by reference.
				tabControl.TabPages.Remove( tbSettings );
			}
		}

		/// <summary>
		/// Writes the expiry text for existing users only. Expiry is PasswordDate plus the global
		/// lifetime in days, measured against the database time, not the local clock. Example:
		/// changed 27 days ago with a 30-day lifetime leaves 3 whole days, shown in red as 3. With
		/// 12 hours left it shows &lt; 1, and a past expiry gives the lifetime-exceeded message.
		/// More than 5 days shows the expiry date itself.
		/// </summary>
		private void CheckPassWordExpiration()
		{
			if ( m_enumFormMode != FormMode.Add )
			{
				if ( m_refSsoManualUser.PasswordLifetimeCheckDisabled == false
					&& m_SsoSettings.PasswordLifeTime > 0 )
				{
					DateTime dtexpire = m_refSsoManualUser.PasswordDate.AddDays(
						System.Convert.ToDouble( m_SsoSettings.PasswordLifeTime ) );
					DateTime dtServer = m_refDWCoreTreeWrapper.m_refDWCoreRoot.GetDatabaseTime();
					//check if password will expire shortly (5 days)
					TimeSpan tsExpire = dtexpire - dtServer;
					// TimeSpan.Days truncates toward zero, so anything from 24 hours left to 24
					// hours overdue reads as 0 and needs the TotalMinutes test below.
					int expInDays = tsExpire.Days;
					if ( expInDays <= 5 )
					{
						lblPwdExpires2.ForeColor = Color.Red;
						if ( expInDays <= 0 )
						{
							if ( tsExpire.TotalMinutes <= 0 )
							{
								this.lblPwdExpires2.Text = Strings_Exceptions.Exp_SsoSecurity_PasswordLifeTime;
							}
							else
							{
								this.lblPwdExpires2.Text = string.Format( Strings_Controls.Sso_PasswordWillExpireShort, " < 1" ); //one day left
							}
						}
						else
						{
							this.lblPwdExpires2.Text = string.Format( Strings_Controls.Sso_PasswordWillExpireShort, expInDays );
						}
					}
					else
					{
						lblPwdExpires2.Text = dtexpire.ToString();
					}
				}
				else
				{
					// Shown when the user's lifetime check is disabled or the global lifetime is
					// zero or less.
					lblPwdExpires2.Text = Strings_Controls.Sso_PasswordNeverExpires;
				}
			}
		}

		/// <summary>
		/// Reads the User-EMail entry from m_refSsoObject. When the entry is absent, the e-mail box
		/// is disabled and its Tag stays null, so SaveForm skips writing it back. Nothing happens
		/// when no SSO object exists.
		/// </summary>
		private void SetProperties()
		{
			if ( m_refSsoObject != null )
			{
				SortedList<string, SsoProperty> props = m_refSsoObject.Properties;
				if ( props.ContainsKey( "User-EMail" ) == true )
				{
					SsoProperty emailProp = props["User-EMail"];
					if ( emailProp.m_Value != null )
					{
						this.txtEmail.Text = (string)emailProp.m_Value;
					}
					this.txtEmail.Tag = emailProp; //used to safe the new value on form save
				}
				else
				{//this should never happen !
					this.txtEmail.Enabled = false;
				}
			}
		}

		/// <summary>
		/// bChange is the admin flag. A user whose name equals Root().User().Name exactly can never
		/// disable its own account or change its validity. The expires box is unlocked only when a
		/// global lifetime exists; otherwise it keeps the lock ShowAdvanceSecurity set. With no
		/// password change allowed and not in Add mode, all four controls are locked.
		/// </summary>
		private void EnableSecurityFeatures( bool bChange )
		{
			if ( chkChangePassword.Enabled || ( m_enumFormMode == FormMode.Add ) )
			{
				//the password may be changed or we are creating a new user
				if ( m_refSsoManualUser.Name == m_refSsoManualUser.Root().User().Name )
				{
					cbxAccountDisabled.Enabled = false;
					m_ctlValidity.Enabled = false;
				}
				else
				{
					cbxAccountDisabled.Enabled = bChange;
					m_ctlValidity.Enabled = bChange;
				}
				if ( m_SsoSettings.PasswordLifeTime > 0 )
				{
					cbxPasswordExpires.Enabled = bChange;
				}
				cbxForcePWChange.Enabled = bChange;
			}
			else
			{
				cbxAccountDisabled.Enabled = false;
				cbxPasswordExpires.Enabled = false;
				cbxForcePWChange.Enabled = false;
				m_ctlValidity.Enabled = false;
			}
		}

		/// <summary>
		/// Both flags start false and are only set here, on the constructor path. The name test
		/// ignores case through ToLower; the admin test comes from the tree wrapper.
		/// </summary>
		private void SetUserStatus()
		{
			if ( m_refSsoManualUser.Name.ToLower()
				== m_refDWCoreTreeWrapper.m_refDWCoreRoot.User().Name.ToLower() )
			{
				m_bIsCurrentUser = true;
			}
			if ( m_refDWCoreTreeWrapper.IsSsoAdministrator == true )
			{
				m_bIsAdminUser = true;
			}
		}

		/// <summary>
		/// Shows one numeric policy entry. A user value counts as an override: the first checkbox
		/// is checked, the entry is editable only for admins, and the option box is checked when
		/// the value is above 0. Without one, the global value is shown, unchecked and locked.
		/// Example: global minimum 8 with no user value shows 8, locked; a user value of 0 shows 0
		/// with the option box unchecked. The number must fit the spinner's range (numMaxLifetime
		/// allows 365 at most), or the Value assignment throws.
		/// </summary>
		private void SetPasswordSettingNumber( int globalnumber, int? usernumber, CheckBox cbInherit, CheckBox cbText, NumericUpDown nudControl )
		{
			m_Initializing = true;
			cbInherit.Enabled = m_bIsAdminUser;
			if ( usernumber.HasValue )
			{
				cbText.Checked = usernumber.Value > 0;
				nudControl.Value = usernumber.Value;
				cbInherit.Checked = true;

				cbText.Enabled = m_bIsAdminUser;
				nudControl.Enabled = m_bIsAdminUser;
			}
			else
			{
				cbText.Checked = globalnumber > 0;
				nudControl.Value = globalnumber;
				cbInherit.Checked = false;

				cbText.Enabled = false;
				nudControl.Enabled = false;
			}
			m_Initializing = false;
		}

		/// <summary>
		/// Same pattern for yes/no entries. A user value checks the override box and shows that
		/// value, editable for admins; null shows the global value, locked.
		/// </summary>
		private void SettPasswordSettingBool( bool globalvalue, bool? uservalue, CheckBox cbInherit, CheckBox cbText )
		{
			m_Initializing = true;
			cbInherit.Enabled = m_bIsAdminUser;
			if ( uservalue.HasValue )
			{
				cbText.Checked = uservalue.Value;
				cbInherit.Checked = true;

				cbText.Enabled = m_bIsAdminUser;
			}
			else
			{
				cbText.Checked = globalvalue;
				cbInherit.Checked = false;

				cbText.Enabled = false;
			}
			m_Initializing = false;
		}

		/// <summary>
		/// Pairs each global setting with its override in m_UserSecurity and its controls. Each
		/// helper call sets and clears m_Initializing itself.
		/// </summary>
		private void SetPasswordSettings()
		{
			//using checkboxes and the numericupdowns above would be more simple,
			//but this makes it easier to localize the checkboxes for example
			SetPasswordSettingNumber( m_SsoSettings.PasswordMinimumLength, m_UserSecurity.MinimumPasswordLength, cbxInheritMinPwdLenght, cbxMinPwdLenght, numMinPwd );
			SetPasswordSettingNumber( m_SsoSettings.PasswordMaximumLength, m_UserSecurity.MaximumPasswordLength, cbxInheritMaxPwdLenght, cbxMaxPwdLenght, numMaxPwd );

			SetPasswordSettingNumber( m_SsoSettings.PasswordLifeTime, m_UserSecurity.MaximumPasswordLifeTime, cbxInheritMaxLifetime, cbxMaxLifetime, numMaxLifetime );
			SetPasswordSettingNumber( m_SsoSettings.MaximumRepeatedChars, m_UserSecurity.MaximumNumberOfRepeatedCharacters, cbxInheritMaxRepeatedChars, cbxMaxRepeatedChars, numMaxRepeatedChars );
			SetPasswordSettingNumber( m_SsoSettings.PasswordMaximumHistorySize, m_UserSecurity.MaximumPasswordHistorySize, cbxInheritHistorySize, cbxHistorySize, numSizeOfHistory );

			SettPasswordSettingBool( m_SsoSettings.PasswordCaseSensitive, m_UserSecurity.UseCaseSensitivePassword, cbxInheritCaseSensitive, cbxCaseSensitive );
			SettPasswordSettingBool( m_SsoSettings.AllowNameAsPassword, m_UserSecurity.AllowNameAsPassword, cbxInheritAllowNameAsPassword, cbxAllowNameAsPassword );
			SettPasswordSettingBool( m_SsoSettings.UseLowerChar, m_UserSecurity.RequestLowerCharInPassword, cbxInheritStrongPwdLower, cbxStrongPwdLower );
			SettPasswordSettingBool( m_SsoSettings.UserUpperChar, m_UserSecurity.RequestUpperCharInPassword, cbxInheritStrongPwdUpper, cbxStrongPwdUpper );
			SettPasswordSettingBool( m_SsoSettings.UseNumberChar, m_UserSecurity.RequestNumberInPassword, cbxInheritStrongPwdNumeric, cbxStrongPwdNumeric );
			SettPasswordSettingBool( m_SsoSettings.UseSpecialChar, m_UserSecurity.RequestSpecialCharInPassword, cbxInheritStrongPwdSpecial, cbxStrongPwdSpecial );
		}

		#endregion

		#region Saving (SaveForm)

		/// <summary>
		/// The title is Cap_NewUser in Add mode; otherwise it is Cap_UserProperties followed by the
		/// user name in brackets. Tab and button captions come from the string resources.
		/// </summary>
		private void LocalizeForm()
		{
			if ( m_enumFormMode == FormMode.Add )
			{
				this.Text = StringResource.Singleton.GetString( "Cap_NewUser" );
			}
			else
			{
				this.Text = StringResource.Singleton.GetString( "Cap_UserProperties" ) + "[" + m_refSsoManualUser.Name + "]";
			}
			tpProperties.Text = StringResource.Singleton.GetString( "Mnu_Properties" );
			btnOK.Text = StringResource.Singleton.GetString( "Btn_OK" );
			btnCancel.Text = StringResource.Singleton.GetString( "Btn_Cancel" );
			btnHelp.Text = StringResource.Singleton.GetString( "Btn_Help" );
		}

		/// <summary>
		/// resize the name textbox to get space for an errorprovider icon
		/// </summary>
		private void ManageTextFieldLength( bool witherror )
		{
			//do not touch any other textbox because that would require to relocate many controls for each control to be fixed.
			//The manualdialog will still work fine even if some other control than just the name has no errorprovider area
			// beside (otherwise the control would be expanded)

			if ( m_btxtName_Error != witherror )
			{
				// Acts only when the requested state differs from m_btxtName_Error, so repeated
				// calls with the same state leave the width alone.
				if ( witherror == true )
				{
					txtName.Width = txtName.Width - 16;
					m_btxtName_Error = true;
				}
				else
				{
					txtName.Width = txtName.Width + 16;
					m_btxtName_Error = false;
				}
			}
		}

		/// <summary>
		/// The checks run in order and stop at the first failure: password length over 100, then an
		/// override minimum above the maximum. Add mode then checks for an empty or taken name, and
		/// the password pair is checked when a change is requested. The validity control decides
		/// last. Settings and password errors also switch to their tab.
		/// </summary>
		private bool ValidateForm()
		{
			this.errProvider.SetError( this.txtName, string.Empty );
			ManageTextFieldLength( false ); //clear all errors

			//this is because of the NumericUpDown-control issue
			errProvider.SetError( this.txtPassword, string.Empty );
			errProvider.SetError( this.numMinPwd, string.Empty );

			// SaveForm sets this flag after a successful validation and clears it when the save is
			// refused or fails before a new user reached the server; while set, only the error
			// markers are cleared and true is returned.
			if ( m_AlreadyValidated )
			{
				return true;
			}
			// The trimmed name is written back into the box, so SaveForm and the name check both
			// see the trimmed text.
			this.txtName.Text = this.txtName.Text.Trim();
			//control if the password does exceed the maximum allowed length
			if ( txtPassword.Text.Length > 100 )
			{
				// This limit is a fixed 100 characters, independent of the configured maximum that
				// capped the text box.
				errProvider.SetError(
					txtPassword, StringResource.Singleton.GetString( "Msg_PasswordToLong" ) );
				return false;
			}

			//This is just done to let the numericupdown wait with the error validation after all values are entered
			{
				// Uses the overrides only, not the global values. Example: minimum 8 and maximum 6
				// fail; a maximum of 0 passes, because 0 is treated as no limit; a null on either
				// side passes too.
				int? maxpwd = m_UserSecurity.MaximumPasswordLength;
				int? minpwd = m_UserSecurity.MinimumPasswordLength;
				if ( maxpwd < minpwd && maxpwd.HasValue && minpwd.HasValue && maxpwd.Value > 0 )
				{
					this.errProvider.SetIconAlignment( this.numMinPwd, ErrorIconAlignment.MiddleLeft );
					this.errProvider.SetError( this.numMinPwd,
						StringResource.Singleton.GetString( "Err_AdvanceSecurity_MinLenghtMaxLenght" ) );
					this.tabControl.SelectedTab = this.tbSettings;
					return false;
				}
			}

			// Name checks apply only to new users, since other modes keep the name read-only. When
			// IsManualUserNameValid fails, the error reported is that the name already exists.
			if ( m_enumFormMode == FormMode.Add )
			{
				if ( this.txtName.Text == string.Empty )
				{
					this.errProvider.SetError( this.txtName, Strings_Controls.Error_NameCannotBeEmpty );
					ManageTextFieldLength( true );
					return false;
				}
				if ( m_refDWCoreTreeWrapper.IsManualUserNameValid( this.txtName.Text ) == false )
				{
					this.errProvider.SetError( this.txtName, Strings_Controls.Error_NameAlreadyExists );
					ManageTextFieldLength( true );
					return false;
				}
			}

			// Password checks run in Add mode, in Edit with the change box checked, and in View
			// only when changes are allowed and the box is checked.
			if ( ( ( m_enumFormMode == FormMode.Add )
					|| ( ( m_enumFormMode == FormMode.Edit ) && ( chkChangePassword.Checked == true ) )
					|| ( ( m_enumFormMode == FormMode.View ) 
							&& ( m_blnCanChangePassword == true )
							&& ( chkChangePassword.Checked == true ) ) )
				)
			{
				//check password and confirm password, check "old" password if is SSO user
				this.txtPassword.Text = this.txtPassword.Text.Trim();
				this.txtConfirmPassword.Text = this.txtConfirmPassword.Text.Trim();

				// While the old-password box is enabled, the new password must differ from the old
				// one, compared case-sensitively. After that, the two new entries must match
				// exactly.
				if ( txtPasswordold.Enabled == true
					&& string.Compare( txtPasswordold.Text, txtPassword.Text, false ) == 0 )
				{
					errProvider.SetError( this.txtPassword, StringResource.Singleton.GetString( Res_Msg_NewPasswordError ) );
					tabControl.SelectedIndex = (int)TabPages.ManagePassword;
					return false;
				}
				if ( string.Compare( txtPassword.Text, txtConfirmPassword.Text, false ) != 0 )
				{
					errProvider.SetError( this.txtPassword, StringResource.Singleton.GetString( Res_Msg_ConfirmPasswordError ) );
					tabControl.SelectedIndex = (int)TabPages.ManagePassword;
					return false;
				}
			}

			// Once everything else has passed, the validity control's own check decides the
			// result.
			return m_ctlValidity.ValidateData();
		}

		/// <summary>
		/// Packs the global SSO settings into a Hashtable keyed by setting name. SaveForm feeds it
		/// to the SSOSecurityValidator it builds for a new user that came back disabled; the user's
		/// overrides are applied separately through SetUserSettings.
		/// </summary>
		private Hashtable SecuritySettings()
		{
			Hashtable conn = new Hashtable();

			conn.Add( "ID", m_SsoSettings.ID );
			conn.Add( "Name", m_SsoSettings.Name );
			conn.Add( "Description", m_SsoSettings.Description );
			conn.Add( "SSOGuid", m_SsoSettings.SSOGuid );
			conn.Add( "TicketTimeout", m_SsoSettings.TicketTimeout );

			//########### SSO Login Options #############
			//1. password settings (local values !)
			conn.Add( "PasswordMinimumLength", m_SsoSettings.PasswordMinimumLength );
			conn.Add( "PasswordMaximumLength", m_SsoSettings.PasswordMaximumLength );
			conn.Add( "PasswordLifeTime", m_SsoSettings.PasswordLifeTime );
			conn.Add( "PasswordMaximumHistorySize", m_SsoSettings.PasswordMaximumHistorySize );

			conn.Add( "MaximumBadLogins", m_SsoSettings.MaximumBadLogins );
			conn.Add( "MaximumRepeatedChars", m_SsoSettings.MaximumRepeatedChars );

			conn.Add( "PasswordCaseSensitive", m_SsoSettings.PasswordCaseSensitive );
			conn.Add( "UseLowerChar", m_SsoSettings.UseLowerChar );
			conn.Add( "UserUpperChar", m_SsoSettings.UserUpperChar );
			conn.Add( "UseNumberChar", m_SsoSettings.UseNumberChar );
			conn.Add( "UseSpecialChar", m_SsoSettings.UseSpecialChar );
			conn.Add( "AllowNameAsPassword", m_SsoSettings.AllowNameAsPassword );

            conn.Add("DisablePasswordPolicy", m_SsoSettings.DisablePasswordPolicy);
			return conn;
		}

		/// <summary>
		/// Runs only after ValidateForm passes. Add fills the new user and lets the first Checkin
		/// create it. Edit checks the user out, changes the password if asked, writes the fields,
		/// updates, then refreshes and checks in. View only changes the current user's password.
		/// Afterwards the e-mail and other changed properties are written and the form closes with
		/// OK; any exception goes to the outer catch.
		/// </summary>
		private void SaveForm()
		{
			// Becomes true once Checkin of a new user has been reached, so the outer catch leaves
			// that user alone. A delete, if any, is left to FormClosing through
			// m_bUserForcedDelete.
			bool bDeleteisNotNeeded = false;
			// Validate the data
			if ( ValidateForm() == false )
			{
				return;
			}

			this.m_AlreadyValidated = true;

			try
			{
				// The outer finally calls SetClientReady on every exit, including the early
				// returns.
				DWFormsUtilities.SetClientBusy();

				if ( m_enumFormMode == FormMode.Add )
				{
					m_refSsoManualUser.Name = txtName.Text;
					m_refSsoManualUser.Description = txtDescription.Text;
					// Takes the confirmation text, which ValidateForm has already checked equals
					// the password box.
					m_refSsoManualUser.Password = this.txtConfirmPassword.Text;

					// With true, the advanced flags are only copied onto the object; nothing is
					// sent until the Checkin below.
					SaveAdvanceSecuritySettings( true );

					m_refSsoManualUser.ValidityDate = m_ctlValidity.Value;
					m_refSsoManualUser.Security = m_UserSecurity;
				}
				else if ( m_enumFormMode == FormMode.Edit )
				{
					// Checked out before any change. The early return for a wrong old password
					// undoes this checkout again.
					m_refSsoManualUser.Checkout( true );

					if ( chkChangePassword.Checked == true )
					{
						// The current user changes the password with the old one; otherwise an
						// admin sets it without the old one. If the login is neither, no password
						// call is made.
						if ( m_bIsCurrentUser == true )
						{
							//change own password, the password should not change if the old one was not entered
							if ( m_refDWCoreTreeWrapper.ChangeCurrentUserPassword( OldPassword, Password ) == false )
							{
								CommonBox.ShowWarning( m_sProductName,
									StringResource.Singleton.GetString( Res_Msg_OldPasswordError ),
									CommonBoxButtons.OK,
									CommonBoxDefaultButton.Button1, this.Icon );
								this.m_refSsoManualUser.UndoCheckout( false );
								this.m_AlreadyValidated = false;
								//ok, do not change anything this time.
								return;
							}
						}
						else if ( m_bIsAdminUser == true )
						{
							//has admins password for changing. Thats why it is not important if the user knows the old one
							m_refDWCoreTreeWrapper.ChangeUserPassword( m_refSsoManualUser, Password );
						}

						// Reloads the user after the password call, before the remaining fields
						// are written on top.
						m_refSsoManualUser.Refresh();
					}

					m_refSsoManualUser.Description = txtDescription.Text;

					m_refSsoManualUser.ValidityDate = m_ctlValidity.Value;
					m_refSsoManualUser.Security = m_UserSecurity;

					// With false, SaveAdvanceSecuritySettings calls Update(true), which sends the
					// fields set above together with the flags.
					SaveAdvanceSecuritySettings( false );
				}
				else if ( this.chkChangePassword.Checked == true
					&& m_enumFormMode == FormMode.View
					&& m_blnCanChangePassword == true
					&& this.PasswordChanged == true )
				{
					// Only the current user's own password can change in View mode. A wrong old
					// password shows the warning and returns, leaving the form open.
					if ( m_refDWCoreTreeWrapper.ChangeCurrentUserPassword( OldPassword, Password ) == false )
					{
						CommonBox.ShowWarning( m_sProductName,
							StringResource.Singleton.GetString( Res_Msg_OldPasswordError ),
							CommonBoxButtons.OK,
							CommonBoxDefaultButton.Button1, this.Icon );
						// Reset so the next OK validates again. No checkout happened in this mode,
						// so none is undone.
						this.m_AlreadyValidated = false;
						return;
					}
				}

				if (m_enumFormMode == FormMode.Edit || m_enumFormMode == FormMode.Add)
				{
					if (m_enumFormMode == FormMode.Edit)
					{
						//aktualisieren wegen Checkin
						m_refSsoManualUser.Refresh(true);
					}

					try
					{
						// Cleared before each attempt, so only a failure in this attempt schedules
						// the delete.
						m_bUserForcedDelete = false;

						// For Add, this is where the user is created on the server; any failure
						// from here on sets bDeleteisNotNeeded in the catch below.
						m_refSsoManualUser.Checkin(true);

						if (m_enumFormMode == FormMode.Add)
						{
							//nochmal checkouten weil server snapio auf den SsoUser joint
							//   beim eigentlichen new ist er noch nicht für sso sichtbar !!
							m_refSsoManualUser.Refresh(); //aktualisieren wegen Checkin

							// A new user can come back disabled after checkin. Its password is
							// then checked locally against the global settings and the user's
							// overrides, using the database time and the current culture.
							if (m_refSsoManualUser.AccountDisabled)
							{
								//if the password is not valid we have to drop it
								//at the moment we dont have a better solution

								//check if the password is okay
								AlnoLix.ServerLibrary.SSO.SSOSecurityValidator validator = new AlnoLix.ServerLibrary.SSO.SSOSecurityValidator(
									SecuritySettings(),
									m_refDWCoreTreeWrapper.m_refDWCoreRoot.GetDatabaseTime(),
									System.Threading.Thread.CurrentThread.CurrentCulture.ToString());

								try
								{
									validator.SetUserSettings(m_refSsoManualUser.Security);
									// If validation passes, the account is re-enabled and updated;
									// if it fails, an exception is thrown, and the catch turns it
									// into a scheduled delete.
									validator.ValidatePassword(this.txtConfirmPassword.Text, this.txtName.Text);

									m_refSsoManualUser.Checkout(false);
									m_refSsoManualUser.AccountDisabled = false;
									m_refSsoManualUser.Update( true );
									m_refSsoManualUser.Refresh();
								}
								catch
								{
									//if the password is wrong, we have to delete the user again
									m_bUserForcedDelete = true;
									// Left checked out, so FormClosing takes its first branch and
									// deletes without another checkout.
									m_refSsoManualUser.Checkout(false);
									throw;
								}
							}

						}
					}
					catch
					{
						// Marks that creating the new user was attempted on the server, so the
						// outer catch neither undoes nor deletes it.
						if (m_enumFormMode == FormMode.Add)
						{
							bDeleteisNotNeeded = true;
						}
						throw;
					}
				}

				// Tag holds the User-EMail property only when SetProperties found it. The loop
				// below writes the property if it reports Changed.
				if ( this.txtEmail.Tag != null )
				{
					( (SsoProperty)this.txtEmail.Tag ).Value = this.txtEmail.Text;
				}
				if ( m_refSsoManualUser.IsCheckedout == true )
				{
					//should always be checked out, but who knows ??
					m_refSsoManualUser.Checkin( true );
				}

				//eigenschaften updaten
				m_refSsoManualUser.SsoManualUserPropertyValues.Refresh();
                // Each changed property is written into the user's stored value that has the same
                // definition ID, or into a newly added value when none matches. The value is
                // checked in afterwards. An exception for one property is caught, and the loop
                // moves on to the next.
                for (int i = 0; i < m_refSsoObject.Properties.Count; i++)
                {
                    SsoProperty prop = m_refSsoObject.Properties.Values[i];

                    if (prop.Changed == true)
                    {
                        //update and add new properties
                        try
                        {
                            SsoManualUserPropertyValue propertyValue = null;
                            for (int propertyIndex = 0; propertyIndex < m_refSsoManualUser.SsoManualUserPropertyValues.Count; propertyIndex++)
                            {
                                if (m_refSsoManualUser.SsoManualUserPropertyValues[propertyIndex].SsoPropertyDefinitionID == prop.Definition.ID)
                                {
                                    //existing property
                                    propertyValue = m_refSsoManualUser.SsoManualUserPropertyValues[propertyIndex];
                                    propertyValue.Checkout();

                                    break;
                                }
                            }

                            if (propertyValue == null)
                            {
                                //create new property
                                propertyValue = m_refSsoManualUser.SsoManualUserPropertyValues.Add();
                                propertyValue.SsoPropertyDefinition = prop.Definition; //do not use propertyDef, we do have the one including the ignore-flag that is really used.
                            }
                            //set property value
                            switch (prop.Definition.SsoPropertyDataTypeEnum)
                            {
                                // Only the String, Xml and Binary types set a field; any other
                                // type reaches Checkin with no value assigned.
                                case ESsoPropertyDataType.String:
                                    propertyValue.StringValue = (string)prop.Value;
                                    break;
                                case ESsoPropertyDataType.Xml:
                                    propertyValue.XmlValue = (string)prop.Value;
                                    break;
                                case ESsoPropertyDataType.Binary:
                                    propertyValue.BinaryValue = (byte[])prop.Value;
                                    break;
                            }

                            propertyValue.Checkin();
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                // Reached only when every step above ran. Close is called explicitly because btnOK
                // carries no DialogResult of its own.
                DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                // Unless a new user already reached the server, nothing is kept, so the next OK
                // validates again.
                this.m_AlreadyValidated = bDeleteisNotNeeded;
                // Cleanup failures are swallowed, so the finally still shows the original
                // exception's message.
                try
                {
                    if ((m_enumFormMode == FormMode.Edit) || (m_enumFormMode == FormMode.Add))
                    {
                        //Dataconnection was maybe lost during checkout and checkin ...
                        if (bDeleteisNotNeeded == false)
                        {
                            // Only reached when no new user has reached Checkin. The checkout is
                            // dropped first, so nothing half-written stays on the user object.
                            m_refSsoManualUser.UndoCheckout(false);
                            // A new Manualuser always needs to be checked-out and just after it becomes 
                            // checked-in. So it needs to be deleted after the forced ending !!
                            if (m_enumFormMode == FormMode.Add)
                            {
                                m_refSsoManualUser.Delete();
                            }
                        }
                    }
                }
                catch
                {
                }
                finally
                {
                    // Runs after any cleanup, even a failed one, and leaves the dialog open for
                    // another try.
                    CommonBox.ShowWarning(m_sProductName, ex.Message, ex, CommonBoxButtons.OK, CommonBoxDefaultButton.Button1, this.Icon);
                }
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

		/// <summary>
		/// Copies the three advanced checkboxes to the user. Clearing the disabled box also resets
		/// BadLoginCount to 0. The expires box is stored as PasswordLifetimeCheckDisabled, so
		/// checked means the lifetime is not checked. Update(true) is called only when bAdd is
		/// false; a new user is sent later by Checkin.
		/// </summary>
		private void SaveAdvanceSecuritySettings( bool bAdd )
		{
			m_refSsoManualUser.ForcePasswordChange = cbxForcePWChange.Checked;

			if ( cbxAccountDisabled.Checked == false )
			{
				m_refSsoManualUser.BadLoginCount = 0;
			}
			m_refSsoManualUser.AccountDisabled = cbxAccountDisabled.Checked;

			m_refSsoManualUser.PasswordLifetimeCheckDisabled = cbxPasswordExpires.Checked;
			if ( bAdd != true )
			{
				m_refSsoManualUser.Update( true );
			}
		}

		/// <summary>
		/// Returns the override to store for one numeric setting, depending on which control raised
		/// the event. With the override box checked: clicking it copies the global value in;
		/// clicking the option box returns the spinner value, or 0 when unchecked; a spinner change
		/// returns its value. With it unchecked, the global value is shown locked and null is
		/// returned. Example: override checked, option unchecked gives 0; option checked with
		/// spinner 10 gives 10.
		/// </summary>
		private int? ChangePasswordSettingNumber( int globalnumber, object sender, CheckBox cbInherit, CheckBox cbText, NumericUpDown nudControl )
		{
			int? uservalue = null;
			//cbInherit:
			//if this is selected, it should use the default value, but restore the settings the user once made
			//if the user is not allowed to change the settings, he does not even see this checkbox,
			//   so no need to protect the click here

			//cbText (state == enabled means user is admin !!)
			//change cb only if restore/range is not changed, otherwise that value would be restored by cbInherit
			//if the user is not allowed to change the settings, he does not see this checkbox, so do not
			//   care about changed cb text state here

			if ( cbInherit.Checked == true )
			{
				if ( cbInherit == sender )
				{
					//the user selected to inherit settings from the sso server, to set the new value
					cbText.Checked = globalnumber > 0;
					// Writing Checked and Value here raises the option box and spinner handlers,
					// which call back into this method with those controls as sender. The caller
					// assigns this call's result last, so it is the value that stays.
					nudControl.Value = globalnumber;
					uservalue = globalnumber;

					cbText.Enabled = true;
					nudControl.Enabled = globalnumber > 0;
				}
				if ( cbText == sender )
				{
					//the user changed the value of this control

					if ( cbText.Checked == true )
					{
						nudControl.Enabled = true;
						uservalue = (int)nudControl.Value;
					}
					else
					{
						nudControl.Enabled = false;
						uservalue = 0;
					}
				}
				if ( nudControl == sender )
				{
					uservalue = (int)nudControl.Value;
				}
			}
			else
			{
				cbText.Checked = globalnumber > 0;
				nudControl.Value = globalnumber;
				uservalue = null;

				cbText.Enabled = false;
				nudControl.Enabled = false;
			}

			return uservalue;
		}

		/// <summary>
		/// Same rules for a yes/no setting. Clicking the override box copies the global value in
		/// and returns it; clicking the option box returns its state. With the override unchecked,
		/// the global value is shown locked and null is returned.
		/// </summary>
		private bool? ChangePasswordSettingBool( bool globalvalue, object sender, CheckBox cbInherit, CheckBox cbText )
		{
			bool? uservalue = null;
			//cbInherit:
			//if this is selected, it should use the default value, but restore the settings the user once made
			//if the user is not allowed to change the settings, he does not even see this checkbox,
			//   so no need to protect the click here

			//cbText (state == enabled means user is admin !!)
			//change cb only if restore/range is not changed, otherwise that value would be restored by cbInherit
			//if the user is not allowed to change the settings, he does not see this checkbox, so do not
			//   care about changed cb text state here

			if ( cbInherit.Checked == true )
			{
				if ( cbInherit == sender )
				{
					//the user selected to inherit settings from the sso server, to set the new value
					cbText.Checked = globalvalue;
					uservalue = globalvalue;

					cbText.Enabled = true;
				}
				if ( cbText == sender )
				{
					//the user changed the value of this control
					return cbText.Checked;
				}
			}
			else
			{
				cbText.Checked = globalvalue;
				uservalue = null;

				cbText.Enabled = false;
			}

			return uservalue;
		}

		#endregion

		/// <summary>
		/// Disposes the components container, which owns errProvider.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Creates every control, applies layout and text from the form's resources, and wires each
		/// handler. Tab pages are added as tpAdvanced, tpPassword, tbSettings, tpProperties, the
		/// order TabPages relies on. numMaxLifetime is capped at 365. btnOK and btnCancel serve as
		/// accept and cancel buttons, but only btnCancel carries a DialogResult.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager( typeof( frmManualUser ) );
			this.lblUserName = new Label();
			this.lblDescription = new Label();
			this.lblPassword = new Label();
			this.lblConfirmPassword = new Label();
			this.txtPassword = new TextBox();
			this.txtConfirmPassword = new TextBox();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.errProvider = new ErrorProvider( this.components );
			this.txtPasswordold = new TextBox();
			this.lblPasswordold = new Label();
			this.txtName = new TextBox();
			this.txtDescription = new TextBox();
			this.tabControl = new TabControl();
			this.tpAdvanced = new TabPage();
			this.pnlAdvSecurity = new Panel();
			this.lblPwdExpires = new Label();
			this.lblPwdExpires2 = new Label();
			this.pnlValidity = new Panel();
			this.lblpwdLastChangeTime2 = new Label();
			this.lblBadLogin2 = new Label();
			this.cbxForcePWChange = new CheckBox();
			this.lblpwdLastChangeTime = new Label();
			this.lblBadLoginAttempts = new Label();
			this.cbxAccountDisabled = new CheckBox();
			this.cbxPasswordExpires = new CheckBox();
			this.tpPassword = new TabPage();
			this.chkChangePassword = new CheckBox();
			this.tbSettings = new TabPage();
			this.plnPwdSettings = new Panel();
			this.panel1 = new Panel();
			this.lblSecurityValue = new Label();
			this.lblUserSpecificSetting = new Label();
			this.cbxInheritStrongPwdSpecial = new CheckBox();
			this.cbxInheritStrongPwdNumeric = new CheckBox();
			this.cbxInheritStrongPwdUpper = new CheckBox();
			this.cbxInheritStrongPwdLower = new CheckBox();
			this.cbxInheritAllowNameAsPassword = new CheckBox();
			this.cbxInheritCaseSensitive = new CheckBox();
			this.cbxInheritHistorySize = new CheckBox();
			this.cbxInheritMaxRepeatedChars = new CheckBox();
			this.cbxInheritMaxLifetime = new CheckBox();
			this.cbxInheritMaxPwdLenght = new CheckBox();
			this.cbxInheritMinPwdLenght = new CheckBox();
			this.numSizeOfHistory = new NumericUpDown();
			this.numMaxRepeatedChars = new NumericUpDown();
			this.numMaxLifetime = new NumericUpDown();
			this.numMaxPwd = new NumericUpDown();
			this.numMinPwd = new NumericUpDown();
			this.cbxCaseSensitive = new CheckBox();
			this.cbxHistorySize = new CheckBox();
			this.cbxMaxLifetime = new CheckBox();
			this.cbxAllowNameAsPassword = new CheckBox();
			this.cbxStrongPwdSpecial = new CheckBox();
			this.cbxStrongPwdNumeric = new CheckBox();
			this.cbxStrongPwdUpper = new CheckBox();
			this.cbxStrongPwdLower = new CheckBox();
			this.cbxMaxRepeatedChars = new CheckBox();
			this.cbxMaxPwdLenght = new CheckBox();
			this.cbxMinPwdLenght = new CheckBox();
			this.tpProperties = new TabPage();
			this.txtEmail = new TextBox();
			this.lblEmail = new Label();
			this.btnHelp = new Button();
			( (ISupportInitialize)( this.errProvider ) ).BeginInit();
			this.tabControl.SuspendLayout();
			this.tpAdvanced.SuspendLayout();
			this.pnlAdvSecurity.SuspendLayout();
			this.tpPassword.SuspendLayout();
			this.tbSettings.SuspendLayout();
			this.plnPwdSettings.SuspendLayout();
			( (ISupportInitialize)( this.numSizeOfHistory ) ).BeginInit();
			( (ISupportInitialize)( this.numMaxRepeatedChars ) ).BeginInit();
			( (ISupportInitialize)( this.numMaxLifetime ) ).BeginInit();
			( (ISupportInitialize)( this.numMaxPwd ) ).BeginInit();
			( (ISupportInitialize)( this.numMinPwd ) ).BeginInit();
			this.tpProperties.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblUserName
			// 
			resources.ApplyResources( this.lblUserName, "lblUserName" );
			this.lblUserName.Name = "lblUserName";
			// 
			// lblDescription
			// 
			resources.ApplyResources( this.lblDescription, "lblDescription" );
			this.lblDescription.Name = "lblDescription";
			// 
			// lblPassword
			// 
			resources.ApplyResources( this.lblPassword, "lblPassword" );
			this.lblPassword.Name = "lblPassword";
			// 
			// lblConfirmPassword
			// 
			resources.ApplyResources( this.lblConfirmPassword, "lblConfirmPassword" );
			this.lblConfirmPassword.Name = "lblConfirmPassword";
			// 
			// txtPassword
			// 
			resources.ApplyResources( this.txtPassword, "txtPassword" );
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.TextChanged += new EventHandler( this.txtPassword_TextChanged );
			// 
			// txtConfirmPassword
			// 
			resources.ApplyResources( this.txtConfirmPassword, "txtConfirmPassword" );
			this.txtConfirmPassword.Name = "txtConfirmPassword";
			this.txtConfirmPassword.TextChanged += new EventHandler( this.txtConfirmPassword_TextChanged );
			// 
			// btnOK
			// 
			resources.ApplyResources( this.btnOK, "btnOK" );
			this.btnOK.Name = "btnOK";
			this.btnOK.Click += new EventHandler( this.btnOK_Click );
			// 
			// btnCancel
			// 
			resources.ApplyResources( this.btnCancel, "btnCancel" );
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Click += new EventHandler( this.btnCancel_Click );
			// 
			// errProvider
			// 
			this.errProvider.ContainerControl = this;
			resources.ApplyResources( this.errProvider, "errProvider" );
			// 
			// txtPasswordold
			// 
			resources.ApplyResources( this.txtPasswordold, "txtPasswordold" );
			this.txtPasswordold.Name = "txtPasswordold";
			this.txtPasswordold.TextChanged += new EventHandler( this.txtPasswordold_TextChanged );
			// 
			// lblPasswordold
			// 
			resources.ApplyResources( this.lblPasswordold, "lblPasswordold" );
			this.lblPasswordold.Name = "lblPasswordold";
			// 
			// txtName
			// 
			resources.ApplyResources( this.txtName, "txtName" );
			this.txtName.Name = "txtName";
			this.txtName.TextChanged += new EventHandler( this.txtName_TextChanged );
			// 
			// txtDescription
			// 
			resources.ApplyResources( this.txtDescription, "txtDescription" );
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.TextChanged += new EventHandler( this.txtDescription_TextChanged );
			// 
			// tabControl
			// 
			resources.ApplyResources( this.tabControl, "tabControl" );
			this.tabControl.Controls.Add( this.tpAdvanced );
			this.tabControl.Controls.Add( this.tpPassword );
			this.tabControl.Controls.Add( this.tbSettings );
			this.tabControl.Controls.Add( this.tpProperties );
			this.tabControl.Multiline = true;
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			// 
			// tpAdvanced
			// 
			this.tpAdvanced.Controls.Add( this.pnlAdvSecurity );
			resources.ApplyResources( this.tpAdvanced, "tpAdvanced" );
			this.tpAdvanced.Name = "tpAdvanced";
			this.tpAdvanced.UseVisualStyleBackColor = true;
			// 
			// pnlAdvSecurity
			// 
			this.pnlAdvSecurity.Controls.Add( this.lblPwdExpires );
			this.pnlAdvSecurity.Controls.Add( this.lblPwdExpires2 );
			this.pnlAdvSecurity.Controls.Add( this.pnlValidity );
			this.pnlAdvSecurity.Controls.Add( this.lblpwdLastChangeTime2 );
			this.pnlAdvSecurity.Controls.Add( this.lblBadLogin2 );
			this.pnlAdvSecurity.Controls.Add( this.cbxForcePWChange );
			this.pnlAdvSecurity.Controls.Add( this.lblpwdLastChangeTime );
			this.pnlAdvSecurity.Controls.Add( this.lblBadLoginAttempts );
			this.pnlAdvSecurity.Controls.Add( this.cbxAccountDisabled );
			this.pnlAdvSecurity.Controls.Add( this.cbxPasswordExpires );
			resources.ApplyResources( this.pnlAdvSecurity, "pnlAdvSecurity" );
			this.pnlAdvSecurity.Name = "pnlAdvSecurity";
			// 
			// lblPwdExpires
			// 
			resources.ApplyResources( this.lblPwdExpires, "lblPwdExpires" );
			this.lblPwdExpires.Name = "lblPwdExpires";
			// 
			// lblPwdExpires2
			// 
			resources.ApplyResources( this.lblPwdExpires2, "lblPwdExpires2" );
			this.lblPwdExpires2.Name = "lblPwdExpires2";
			// 
			// pnlValidity
			// 
			resources.ApplyResources( this.pnlValidity, "pnlValidity" );
			this.pnlValidity.Name = "pnlValidity";
			// 
			// lblpwdLastChangeTime2
			// 
			resources.ApplyResources( this.lblpwdLastChangeTime2, "lblpwdLastChangeTime2" );
			this.lblpwdLastChangeTime2.Name = "lblpwdLastChangeTime2";
			// 
			// lblBadLogin2
			// 
			resources.ApplyResources( this.lblBadLogin2, "lblBadLogin2" );
			this.lblBadLogin2.Name = "lblBadLogin2";
			// 
			// cbxForcePWChange
			// 
			resources.ApplyResources( this.cbxForcePWChange, "cbxForcePWChange" );
			this.cbxForcePWChange.Name = "cbxForcePWChange";
			this.cbxForcePWChange.CheckStateChanged += new EventHandler( this.cbxForcePWChange_CheckStateChanged );
			// 
			// lblpwdLastChangeTime
			// 
			resources.ApplyResources( this.lblpwdLastChangeTime, "lblpwdLastChangeTime" );
			this.lblpwdLastChangeTime.Name = "lblpwdLastChangeTime";
			// 
			// lblBadLoginAttempts
			// 
			resources.ApplyResources( this.lblBadLoginAttempts, "lblBadLoginAttempts" );
			this.lblBadLoginAttempts.Name = "lblBadLoginAttempts";
			// 
			// cbxAccountDisabled
			// 
			resources.ApplyResources( this.cbxAccountDisabled, "cbxAccountDisabled" );
			this.cbxAccountDisabled.Name = "cbxAccountDisabled";
			this.cbxAccountDisabled.CheckStateChanged += new EventHandler( this.cbxAccountDisabled_CheckStateChanged );
			// 
			// cbxPasswordExpires
			// 
			resources.ApplyResources( this.cbxPasswordExpires, "cbxPasswordExpires" );
			this.cbxPasswordExpires.Name = "cbxPasswordExpires";
			this.cbxPasswordExpires.CheckStateChanged += new EventHandler( this.cbxPasswordExpires_CheckStateChanged );
			// 
			// tpPassword
			// 
			this.tpPassword.Controls.Add( this.lblPasswordold );
			this.tpPassword.Controls.Add( this.lblPassword );
			this.tpPassword.Controls.Add( this.txtConfirmPassword );
			this.tpPassword.Controls.Add( this.txtPasswordold );
			this.tpPassword.Controls.Add( this.txtPassword );
			this.tpPassword.Controls.Add( this.lblConfirmPassword );
			this.tpPassword.Controls.Add( this.chkChangePassword );
			resources.ApplyResources( this.tpPassword, "tpPassword" );
			this.tpPassword.Name = "tpPassword";
			this.tpPassword.UseVisualStyleBackColor = true;
			// 
			// chkChangePassword
			// 
			resources.ApplyResources( this.chkChangePassword, "chkChangePassword" );
			this.chkChangePassword.Name = "chkChangePassword";
			this.chkChangePassword.CheckedChanged += new EventHandler( this.chkChangePassword_CheckedChanged );
			// 
			// tbSettings
			// 
			this.tbSettings.Controls.Add( this.plnPwdSettings );
			resources.ApplyResources( this.tbSettings, "tbSettings" );
			this.tbSettings.Name = "tbSettings";
			this.tbSettings.UseVisualStyleBackColor = true;
			// 
			// plnPwdSettings
			// 
			this.plnPwdSettings.Controls.Add( this.panel1 );
			this.plnPwdSettings.Controls.Add( this.lblSecurityValue );
			this.plnPwdSettings.Controls.Add( this.lblUserSpecificSetting );
			this.plnPwdSettings.Controls.Add( this.cbxInheritStrongPwdSpecial );
			this.plnPwdSettings.Controls.Add( this.cbxInheritStrongPwdNumeric );
			this.plnPwdSettings.Controls.Add( this.cbxInheritStrongPwdUpper );
			this.plnPwdSettings.Controls.Add( this.cbxInheritStrongPwdLower );
			this.plnPwdSettings.Controls.Add( this.cbxInheritAllowNameAsPassword );
			this.plnPwdSettings.Controls.Add( this.cbxInheritCaseSensitive );
			this.plnPwdSettings.Controls.Add( this.cbxInheritHistorySize );
			this.plnPwdSettings.Controls.Add( this.cbxInheritMaxRepeatedChars );
			this.plnPwdSettings.Controls.Add( this.cbxInheritMaxLifetime );
			this.plnPwdSettings.Controls.Add( this.cbxInheritMaxPwdLenght );
			this.plnPwdSettings.Controls.Add( this.cbxInheritMinPwdLenght );
			this.plnPwdSettings.Controls.Add( this.numSizeOfHistory );
			this.plnPwdSettings.Controls.Add( this.numMaxRepeatedChars );
			this.plnPwdSettings.Controls.Add( this.numMaxLifetime );
			this.plnPwdSettings.Controls.Add( this.numMaxPwd );
			this.plnPwdSettings.Controls.Add( this.numMinPwd );
			this.plnPwdSettings.Controls.Add( this.cbxCaseSensitive );
			this.plnPwdSettings.Controls.Add( this.cbxHistorySize );
			this.plnPwdSettings.Controls.Add( this.cbxMaxLifetime );
			this.plnPwdSettings.Controls.Add( this.cbxAllowNameAsPassword );
			this.plnPwdSettings.Controls.Add( this.cbxStrongPwdSpecial );
			this.plnPwdSettings.Controls.Add( this.cbxStrongPwdNumeric );
			this.plnPwdSettings.Controls.Add( this.cbxStrongPwdUpper );
			this.plnPwdSettings.Controls.Add( this.cbxStrongPwdLower );
			this.plnPwdSettings.Controls.Add( this.cbxMaxRepeatedChars );
			this.plnPwdSettings.Controls.Add( this.cbxMaxPwdLenght );
			this.plnPwdSettings.Controls.Add( this.cbxMinPwdLenght );
			resources.ApplyResources( this.plnPwdSettings, "plnPwdSettings" );
			this.plnPwdSettings.Name = "plnPwdSettings";
			// 
			// panel1
			// 
			this.panel1.BackColor = SystemColors.ButtonShadow;
			resources.ApplyResources( this.panel1, "panel1" );
			this.panel1.Name = "panel1";
			// 
			// lblSecurityValue
			// 
			resources.ApplyResources( this.lblSecurityValue, "lblSecurityValue" );
			this.lblSecurityValue.Name = "lblSecurityValue";
			// 
			// lblUserSpecificSetting
			// 
			resources.ApplyResources( this.lblUserSpecificSetting, "lblUserSpecificSetting" );
			this.lblUserSpecificSetting.Name = "lblUserSpecificSetting";
			// 
			// cbxInheritStrongPwdSpecial
			// 
			resources.ApplyResources( this.cbxInheritStrongPwdSpecial, "cbxInheritStrongPwdSpecial" );
			this.cbxInheritStrongPwdSpecial.Name = "cbxInheritStrongPwdSpecial";
			this.cbxInheritStrongPwdSpecial.UseVisualStyleBackColor = true;
			this.cbxInheritStrongPwdSpecial.CheckedChanged += new EventHandler( this.cbxInheritStrongPwdSpecial_CheckedChanged );
			this.cbxInheritStrongPwdSpecial.CheckStateChanged += new EventHandler( this.cbxInheritStrongPwdSpecial_CheckStateChanged );
			// 
			// cbxInheritStrongPwdNumeric
			// 
			resources.ApplyResources( this.cbxInheritStrongPwdNumeric, "cbxInheritStrongPwdNumeric" );
			this.cbxInheritStrongPwdNumeric.Name = "cbxInheritStrongPwdNumeric";
			this.cbxInheritStrongPwdNumeric.UseVisualStyleBackColor = true;
			this.cbxInheritStrongPwdNumeric.CheckedChanged += new EventHandler( this.cbxInheritStrongPwdNumeric_CheckedChanged );
			this.cbxInheritStrongPwdNumeric.CheckStateChanged += new EventHandler( this.cbxInheritStrongPwdNumeric_CheckStateChanged );
			// 
			// cbxInheritStrongPwdUpper
			// 
			resources.ApplyResources( this.cbxInheritStrongPwdUpper, "cbxInheritStrongPwdUpper" );
			this.cbxInheritStrongPwdUpper.Name = "cbxInheritStrongPwdUpper";
			this.cbxInheritStrongPwdUpper.UseVisualStyleBackColor = true;
			this.cbxInheritStrongPwdUpper.CheckedChanged += new EventHandler( this.cbxInheritStrongPwdUpper_CheckedChanged );
			this.cbxInheritStrongPwdUpper.CheckStateChanged += new EventHandler( this.cbxInheritStrongPwdUpper_CheckStateChanged );
			// 
			// cbxInheritStrongPwdLower
			// 
			resources.ApplyResources( this.cbxInheritStrongPwdLower, "cbxInheritStrongPwdLower" );
			this.cbxInheritStrongPwdLower.Name = "cbxInheritStrongPwdLower";
			this.cbxInheritStrongPwdLower.UseVisualStyleBackColor = true;
			this.cbxInheritStrongPwdLower.CheckedChanged += new EventHandler( this.cbxInheritStrongPwdLower_CheckedChanged );
			this.cbxInheritStrongPwdLower.CheckStateChanged += new EventHandler( this.cbxInheritStrongPwdLower_CheckStateChanged );
			// 
			// cbxInheritAllowNameAsPassword
			// 
			resources.ApplyResources( this.cbxInheritAllowNameAsPassword, "cbxInheritAllowNameAsPassword" );
			this.cbxInheritAllowNameAsPassword.Name = "cbxInheritAllowNameAsPassword";
			this.cbxInheritAllowNameAsPassword.UseVisualStyleBackColor = true;
			this.cbxInheritAllowNameAsPassword.CheckedChanged += new EventHandler( this.cbxInheritAllowNameAsPassword_CheckedChanged );
			this.cbxInheritAllowNameAsPassword.CheckStateChanged += new EventHandler( this.cbxInheritAllowNameAsPassword_CheckStateChanged );
			// 
			// cbxInheritCaseSensitive
			// 
			resources.ApplyResources( this.cbxInheritCaseSensitive, "cbxInheritCaseSensitive" );
			this.cbxInheritCaseSensitive.Name = "cbxInheritCaseSensitive";
			this.cbxInheritCaseSensitive.UseVisualStyleBackColor = true;
			this.cbxInheritCaseSensitive.CheckedChanged += new EventHandler( this.cbxInheritCaseSensitive_CheckedChanged );
			this.cbxInheritCaseSensitive.CheckStateChanged += new EventHandler( this.cbxInheritCaseSensitive_CheckStateChanged );
			// 
			// cbxInheritHistorySize
			// 
			resources.ApplyResources( this.cbxInheritHistorySize, "cbxInheritHistorySize" );
			this.cbxInheritHistorySize.Name = "cbxInheritHistorySize";
			this.cbxInheritHistorySize.UseVisualStyleBackColor = true;
			this.cbxInheritHistorySize.CheckedChanged += new EventHandler( this.cbxInheritHistorySize_CheckedChanged );
			this.cbxInheritHistorySize.CheckStateChanged += new EventHandler( this.cbxInheritHistorySize_CheckStateChanged );
			// 
			// cbxInheritMaxRepeatedChars
			// 
			resources.ApplyResources( this.cbxInheritMaxRepeatedChars, "cbxInheritMaxRepeatedChars" );
			this.cbxInheritMaxRepeatedChars.Name = "cbxInheritMaxRepeatedChars";
			this.cbxInheritMaxRepeatedChars.UseVisualStyleBackColor = true;
			this.cbxInheritMaxRepeatedChars.CheckedChanged += new EventHandler( this.cbxInheritMaxRepeatedChars_CheckedChanged );
			this.cbxInheritMaxRepeatedChars.CheckStateChanged += new EventHandler( this.cbxInheritMaxRepeatedChars_CheckStateChanged );
			// 
			// cbxInheritMaxLifetime
			// 
			resources.ApplyResources( this.cbxInheritMaxLifetime, "cbxInheritMaxLifetime" );
			this.cbxInheritMaxLifetime.Name = "cbxInheritMaxLifetime";
			this.cbxInheritMaxLifetime.UseVisualStyleBackColor = true;
			this.cbxInheritMaxLifetime.CheckedChanged += new EventHandler( this.cbxInheritMaxLifetime_CheckedChanged );
			this.cbxInheritMaxLifetime.CheckStateChanged += new EventHandler( this.cbxInheritMaxLifetime_CheckStateChanged );
			// 
			// cbxInheritMaxPwdLenght
			// 
			resources.ApplyResources( this.cbxInheritMaxPwdLenght, "cbxInheritMaxPwdLenght" );
			this.cbxInheritMaxPwdLenght.Name = "cbxInheritMaxPwdLenght";
			this.cbxInheritMaxPwdLenght.UseVisualStyleBackColor = true;
			this.cbxInheritMaxPwdLenght.CheckedChanged += new EventHandler( this.cbxInheritMaxPwdLenght_CheckedChanged );
			this.cbxInheritMaxPwdLenght.CheckStateChanged += new EventHandler( this.cbxInheritMaxPwdLenght_CheckStateChanged );
			// 
			// cbxInheritMinPwdLenght
			// 
			resources.ApplyResources( this.cbxInheritMinPwdLenght, "cbxInheritMinPwdLenght" );
			this.cbxInheritMinPwdLenght.Name = "cbxInheritMinPwdLenght";
			this.cbxInheritMinPwdLenght.UseVisualStyleBackColor = true;
			this.cbxInheritMinPwdLenght.CheckedChanged += new EventHandler( this.cbxInheritMinPwdLenght_CheckedChanged );
			this.cbxInheritMinPwdLenght.CheckStateChanged += new EventHandler( this.cbxInheritMinPwdLenght_CheckStateChanged );
			// 
			// numSizeOfHistory
			// 
			resources.ApplyResources( this.numSizeOfHistory, "numSizeOfHistory" );
			this.numSizeOfHistory.Name = "numSizeOfHistory";
			this.numSizeOfHistory.ValueChanged += new EventHandler( this.numSizeOfHistory_ValueChanged );
			// 
			// numMaxRepeatedChars
			// 
			resources.ApplyResources( this.numMaxRepeatedChars, "numMaxRepeatedChars" );
			this.numMaxRepeatedChars.Name = "numMaxRepeatedChars";
			this.numMaxRepeatedChars.ValueChanged += new EventHandler( this.numMaxRepeatedChars_ValueChanged );
			// 
			// numMaxLifetime
			// 
			resources.ApplyResources( this.numMaxLifetime, "numMaxLifetime" );
			this.numMaxLifetime.Maximum = new decimal( new int[] { 365, 0, 0, 0 } );
			this.numMaxLifetime.Name = "numMaxLifetime";
			this.numMaxLifetime.ValueChanged += new EventHandler( this.numMaxLifetime_ValueChanged );
			// 
			// numMaxPwd
			// 
			resources.ApplyResources( this.numMaxPwd, "numMaxPwd" );
			this.numMaxPwd.Name = "numMaxPwd";
			this.numMaxPwd.ValueChanged += new EventHandler( this.numMaxPwd_ValueChanged );
			// 
			// numMinPwd
			// 
			resources.ApplyResources( this.numMinPwd, "numMinPwd" );
			this.numMinPwd.Name = "numMinPwd";
			this.numMinPwd.ValueChanged += new EventHandler( this.numMinPwd_ValueChanged );
			// 
			// cbxCaseSensitive
			// 
			resources.ApplyResources( this.cbxCaseSensitive, "cbxCaseSensitive" );
			this.cbxCaseSensitive.Name = "cbxCaseSensitive";
			this.cbxCaseSensitive.CheckedChanged += new EventHandler( this.cbxCaseSensitive_CheckedChanged );
			this.cbxCaseSensitive.CheckStateChanged += new EventHandler( this.cbxCaseSensitive_CheckStateChanged );
			// 
			// cbxHistorySize
			// 
			resources.ApplyResources( this.cbxHistorySize, "cbxHistorySize" );
			this.cbxHistorySize.Name = "cbxHistorySize";
			this.cbxHistorySize.CheckedChanged += new EventHandler( this.cbxHistorySize_CheckedChanged );
			this.cbxHistorySize.CheckStateChanged += new EventHandler( this.cbxHistorySize_CheckStateChanged );
			// 
			// cbxMaxLifetime
			// 
			resources.ApplyResources( this.cbxMaxLifetime, "cbxMaxLifetime" );
			this.cbxMaxLifetime.Name = "cbxMaxLifetime";
			this.cbxMaxLifetime.CheckedChanged += new EventHandler( this.cbxMaxLifetime_CheckedChanged );
			this.cbxMaxLifetime.CheckStateChanged += new EventHandler( this.cbxMaxLifetime_CheckStateChanged );
			// 
			// cbxAllowNameAsPassword
			// 
			resources.ApplyResources( this.cbxAllowNameAsPassword, "cbxAllowNameAsPassword" );
			this.cbxAllowNameAsPassword.Name = "cbxAllowNameAsPassword";
			this.cbxAllowNameAsPassword.CheckedChanged += new EventHandler( this.cbxAllowNameAsPassword_CheckedChanged );
			this.cbxAllowNameAsPassword.CheckStateChanged += new EventHandler( this.cbxAllowNameAsPassword_CheckStateChanged );
			// 
			// cbxStrongPwdSpecial
			// 
			resources.ApplyResources( this.cbxStrongPwdSpecial, "cbxStrongPwdSpecial" );
			this.cbxStrongPwdSpecial.Name = "cbxStrongPwdSpecial";
			this.cbxStrongPwdSpecial.CheckedChanged += new EventHandler( this.cbxStrongPwdSpecial_CheckedChanged );
			this.cbxStrongPwdSpecial.CheckStateChanged += new EventHandler( this.cbxStrongPwdSpecial_CheckStateChanged );
			// 
			// cbxStrongPwdNumeric
			// 
			resources.ApplyResources( this.cbxStrongPwdNumeric, "cbxStrongPwdNumeric" );
			this.cbxStrongPwdNumeric.Name = "cbxStrongPwdNumeric";
			this.cbxStrongPwdNumeric.CheckedChanged += new EventHandler( this.cbxStrongPwdNumeric_CheckedChanged );
			this.cbxStrongPwdNumeric.CheckStateChanged += new EventHandler( this.cbxStrongPwdNumeric_CheckStateChanged );
			// 
			// cbxStrongPwdUpper
			// 
			resources.ApplyResources( this.cbxStrongPwdUpper, "cbxStrongPwdUpper" );
			this.cbxStrongPwdUpper.Name = "cbxStrongPwdUpper";
			this.cbxStrongPwdUpper.CheckedChanged += new EventHandler( this.cbxStrongPwdUpper_CheckedChanged );
			this.cbxStrongPwdUpper.CheckStateChanged += new EventHandler( this.cbxStrongPwdUpper_CheckStateChanged );
			// 
			// cbxStrongPwdLower
			// 
			resources.ApplyResources( this.cbxStrongPwdLower, "cbxStrongPwdLower" );
			this.cbxStrongPwdLower.Name = "cbxStrongPwdLower";
			this.cbxStrongPwdLower.CheckedChanged += new EventHandler( this.cbxStrongPwdLower_CheckedChanged );
			this.cbxStrongPwdLower.CheckStateChanged += new EventHandler( this.cbxStrongPwdLower_CheckStateChanged );
			// 
			// cbxMaxRepeatedChars
			// 
			resources.ApplyResources( this.cbxMaxRepeatedChars, "cbxMaxRepeatedChars" );
			this.cbxMaxRepeatedChars.Name = "cbxMaxRepeatedChars";
			this.cbxMaxRepeatedChars.CheckedChanged += new EventHandler( this.cbxMaxRepeatedChars_CheckedChanged );
			this.cbxMaxRepeatedChars.CheckStateChanged += new EventHandler( this.cbxMaxRepeatedChars_CheckStateChanged );
			// 
			// cbxMaxPwdLenght
			// 
			resources.ApplyResources( this.cbxMaxPwdLenght, "cbxMaxPwdLenght" );
			this.cbxMaxPwdLenght.Name = "cbxMaxPwdLenght";
			this.cbxMaxPwdLenght.CheckedChanged += new EventHandler( this.cbxMaxPwdLenght_CheckedChanged );
			this.cbxMaxPwdLenght.CheckStateChanged += new EventHandler( this.cbxMaxPwdLenght_CheckStateChanged );
			// 
			// cbxMinPwdLenght
			// 
			resources.ApplyResources( this.cbxMinPwdLenght, "cbxMinPwdLenght" );
			this.cbxMinPwdLenght.Name = "cbxMinPwdLenght";
			this.cbxMinPwdLenght.CheckedChanged += new EventHandler( this.cbxMinPwdLenght_CheckedChanged );
			this.cbxMinPwdLenght.CheckStateChanged += new EventHandler( this.cbxMinPwdLenght_CheckStateChanged );
			// 
			// tpProperties
			// 
			this.tpProperties.Controls.Add( this.txtEmail );
			this.tpProperties.Controls.Add( this.lblEmail );
			resources.ApplyResources( this.tpProperties, "tpProperties" );
			this.tpProperties.Name = "tpProperties";
			this.tpProperties.UseVisualStyleBackColor = true;
			// 
			// txtEmail
			// 
			resources.ApplyResources( this.txtEmail, "txtEmail" );
			this.txtEmail.Name = "txtEmail";
			this.txtEmail.TextChanged += new EventHandler( this.txtEmail_TextChanged );
			// 
			// lblEmail
			// 
			resources.ApplyResources( this.lblEmail, "lblEmail" );
			this.lblEmail.Name = "lblEmail";
			// 
			// btnHelp
			// 
			resources.ApplyResources( this.btnHelp, "btnHelp" );
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Click += new EventHandler( this.btnHelp_Click_1 );
			// 
			// frmManualUser
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleMode = AutoScaleMode.None;
			this.CancelButton = this.btnCancel;
			resources.ApplyResources( this, "$this" );
			this.Controls.Add( this.btnHelp );
			this.Controls.Add( this.txtName );
			this.Controls.Add( this.lblDescription );
			this.Controls.Add( this.txtDescription );
			this.Controls.Add( this.lblUserName );
			this.Controls.Add( this.tabControl );
			this.Controls.Add( this.btnCancel );
			this.Controls.Add( this.btnOK );
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmManualUser";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = SizeGripStyle.Hide;
			this.FormClosing += new FormClosingEventHandler( this.frmManualUser_FormClosing );
			this.HelpRequested += new HelpEventHandler( this.frmManualUser_HelpRequested );
			( (ISupportInitialize)( this.errProvider ) ).EndInit();
			this.tabControl.ResumeLayout( false );
			this.tpAdvanced.ResumeLayout( false );
			this.pnlAdvSecurity.ResumeLayout( false );
			this.tpPassword.ResumeLayout( false );
			this.tpPassword.PerformLayout();
			this.tbSettings.ResumeLayout( false );
			this.plnPwdSettings.ResumeLayout( false );
			( (ISupportInitialize)( this.numSizeOfHistory ) ).EndInit();
			( (ISupportInitialize)( this.numMaxRepeatedChars ) ).EndInit();
			( (ISupportInitialize)( this.numMaxLifetime ) ).EndInit();
			( (ISupportInitialize)( this.numMaxPwd ) ).EndInit();
			( (ISupportInitialize)( this.numMinPwd ) ).EndInit();
			this.tpProperties.ResumeLayout( false );
			this.tpProperties.PerformLayout();
			this.ResumeLayout( false );
			this.PerformLayout();
		}

		/// <summary>
		/// Acts only for a new user whose password failed local validation in SaveForm. It forces
		/// the result to Cancel and removes the user with Delete(false) and then Checkin(false),
		/// checking the user out first when it is not checked out.
		/// </summary>
		private void frmManualUser_FormClosing( object sender, FormClosingEventArgs e )
		{
			if ( ( m_enumFormMode == FormMode.Add )
				&& ( m_bUserForcedDelete == true ) )
			{
				DialogResult = System.Windows.Forms.DialogResult.Cancel;
				if ( m_refSsoManualUser.IsCheckedout == true )
				{
					m_refSsoManualUser.Delete( false ); // Since this user is checked out he always is not committed yet
					m_refSsoManualUser.Checkin( false );
				}
				else
				{
					m_refSsoManualUser.Checkout( false );
					m_refSsoManualUser.Delete( false ); // Since this user is checked out he always is not committed yet
					m_refSsoManualUser.Checkin( false );
				}
			}
		}

        private void btnHelp_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Outside Add mode, an untouched dialog closes with OK without saving. Add always goes
        /// through SaveForm, so an empty name is still rejected by ValidateForm.
        /// </summary>
        private void btnOK_Click( object sender, EventArgs e )
        {
            if ( m_Changed == false && m_enumFormMode != FormMode.Add )
            {
                //check if anything has been changed
                DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                //do normal save process
                SaveForm();
            }
        }

		private void btnCancel_Click( object sender, EventArgs e )
		{
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Only the current user gets the old-password row; an admin editing another user gets just
		/// the new and confirmation rows. For a login that is neither, the fields keep their state.
		/// </summary>
		private void chkChangePassword_CheckedChanged( object sender, EventArgs e )
		{
			m_Changed = true;
			if ( m_bIsCurrentUser )
			{
				lblPasswordold.Enabled = this.chkChangePassword.Checked;
				txtPasswordold.Enabled = this.chkChangePassword.Checked;
				lblPassword.Enabled = this.chkChangePassword.Checked;
				txtPassword.Enabled = this.chkChangePassword.Checked;
				lblConfirmPassword.Enabled = this.chkChangePassword.Checked;
				txtConfirmPassword.Enabled = this.chkChangePassword.Checked;
			}
			else if ( m_bIsAdminUser )
			{
				lblPassword.Enabled = this.chkChangePassword.Checked;
				txtPassword.Enabled = this.chkChangePassword.Checked;
				lblConfirmPassword.Enabled = this.chkChangePassword.Checked;
				txtConfirmPassword.Enabled = this.chkChangePassword.Checked;
			}
		}

		/// <summary>
		/// Each numeric setting has three handlers: override box, option box and spinner. All three
		/// recompute the same m_UserSecurity member through ChangePasswordSettingNumber, and
		/// m_Initializing mutes them while SetPasswordSettingNumber writes the controls.
		/// </summary>
		private void cbxInheritMinPwdLenght_CheckedChanged( object sender, EventArgs e )
		{
			if ( m_Initializing == false )
			{
				this.m_UserSecurity.MinimumPasswordLength = this.ChangePasswordSettingNumber(
					m_SsoSettings.PasswordMinimumLength, sender, cbxInheritMinPwdLenght, cbxMinPwdLenght, numMinPwd );
			}
		}

		private void cbxMinPwdLenght_CheckedChanged( object sender, EventArgs e )
		{
			if ( m_Initializing == false )
			{
				m_UserSecurity.MinimumPasswordLength = this.ChangePasswordSettingNumber(
					m_SsoSettings.PasswordMinimumLength, sender, cbxInheritMinPwdLenght, cbxMinPwdLenght, numMinPwd );
			}
		}

		/// <summary>
		/// Minimum and maximum lengths are linked. After the minimum is stored, the maximum is
		/// re-evaluated as if its own spinner had changed, unless the maximum spinner shows 0.
		/// </summary>
		private void numMinPwd_ValueChanged( object sender, EventArgs e )
		{
			m_Changed = true;
			if ( m_Initializing == false )
			{
				m_UserSecurity.MinimumPasswordLength = this.ChangePasswordSettingNumber(
					m_SsoSettings.PasswordMinimumLength, sender, cbxInheritMinPwdLenght, cbxMinPwdLenght, numMinPwd );
				if ( numMaxPwd.Value > 0 )
				{ //make sure no "errors are displayed as long as maxlength is unlimited or not in range
					m_UserSecurity.MaximumPasswordLength = this.ChangePasswordSettingNumber(
						m_SsoSettings.PasswordMaximumLength, numMaxPwd, cbxInheritMaxPwdLenght, cbxMaxPwdLenght, numMaxPwd ); //number is not used for checkbox update
				}
			}
		}

		private void cbxInheritMaxPwdLenght_CheckedChanged( object sender, EventArgs e )
		{
			if ( m_Initializing == false )
			{
				m_UserSecurity.MaximumPasswordLength = this.ChangePasswordSettingNumber(
					m_SsoSettings.PasswordMaximumLength, sender, cbxInheritMaxPwdLenght, cbxMaxPwdLenght, numMaxPwd );
			}
		}

		private void cbxMaxPwdLenght_CheckedChanged( object sender, EventArgs e )
		{
			if ( m_Initializing == false )
			{
				m_UserSecurity.MaximumPasswordLength = this.ChangePasswordSettingNumber(
					m_SsoSettings.PasswordMaximumLength, sender, cbxInheritMaxPwdLenght, cbxMaxPwdLenght, numMaxPwd );
			}
		}

		/// <summary>
		/// Mirror of numMinPwd_ValueChanged: the minimum is re-evaluated unless its spinner shows
		/// 0.
		/// </summary>
		private void numMaxPwd_ValueChanged( object sender, EventArgs e )
		{
			m_Changed = true;
			if ( m_Initializing == false )
			{
				m_UserSecurity.MaximumPasswordLength = this.ChangePasswordSettingNumber(
					m_SsoSettings.PasswordMaximumLength, sender, cbxInheritMaxPwdLenght, cbxMaxPwdLenght, numMaxPwd );
				if ( numMinPwd.Value > 0 )
				{ //make sure no "errors are displayed as long as maxlength is unlimited or not in range
					m_UserSecurity.MinimumPasswordLength = this.ChangePasswordSettingNumber(
						m_SsoSettings.PasswordMinimumLength, numMinPwd, cbxInheritMinPwdLenght, cbxMinPwdLenght, numMinPwd ); //number is not used for checkbox update
				}
			}
		}

		private void cbxInheritMaxLifetime_CheckedChanged( object sender, EventArgs e )
		{
			if ( m_Initializing == false )
			{
				m_UserSecurity.MaximumPasswordLifeTime = this.ChangePasswordSettingNumber(
					m_SsoSettings.PasswordLifeTime, sender, cbxInheritMaxLifetime, cbxMaxLifetime, numMaxLifetime );
			}
		}

		private void cbxMaxLifetime_CheckedChanged( object sender, EventArgs e )
		{
			if ( m_Initializing == false )
			{
				m_UserSecurity.MaximumPasswordLifeTime = this.ChangePasswordSettingNumber(
					m_SsoSettings.PasswordLifeTime, sender, cbxInheritMaxLifetime, cbxMaxLifetime, numMaxLifetime );
			}
		}

		/// <summary>
		/// Only the spinner handlers set m_Changed directly; checkbox clicks set it through their
		/// CheckStateChanged handlers.
		/// </summary>
		private void numMaxLifetime_ValueChanged( object sender, EventArgs e )
		{
			m_Changed = true;
			if ( m_Initializing == false )
			{
				m_UserSecurity.MaximumPasswordLifeTime = this.ChangePasswordSettingNumber(
					m_SsoSettings.PasswordLifeTime, sender, cbxInheritMaxLifetime, cbxMaxLifetime, numMaxLifetime );
			}
		}

		private void cbxInheritMaxRepeatedChars_CheckedChanged( object sender, EventArgs e )
		{
			if ( m_Initializing == false )
			{
				m_UserSecurity.MaximumNumberOfRepeatedCharacters = this.ChangePasswordSettingNumber(
					m_SsoSettings.MaximumRepeatedChars, sender, cbxInheritMaxRepeatedChars, cbxMaxRepeatedChars, numMaxRepeatedChars );
			}
		}

		private void cbxMaxRepeatedChars_CheckedChanged( object sender, EventArgs e )
		{
			if ( m_Initializing == false )
			{
				m_UserSecurity.MaximumNumberOfRepeatedCharacters = this.ChangePasswordSettingNumber(
					m_SsoSettings.MaximumRepeatedChars, sender, cbxInheritMaxRepeatedChars, cbxMaxRepeatedChars, numMaxRepeatedChars );
			}
		}

		private void numMaxRepeatedChars_ValueChanged( object sender, EventArgs e )
		{
			m_Changed = true;
			if ( m_Initializing == false )
			{
				m_UserSecurity.MaximumNumberOfRepeatedCharacters = this.ChangePasswordSettingNumber(
					m_SsoSettings.MaximumRepeatedChars, sender, cbxInheritMaxRepeatedChars, cbxMaxRepeatedChars, numMaxRepeatedChars );
			}
		}

		private void cbxInheritHistorySize_CheckedChanged( object sender, EventArgs e )
		{
			if ( m_Initializing == false )
			{
				m_UserSecurity.MaximumPasswordHistorySize = this.ChangePasswordSettingNumber(
					m_SsoSettings.PasswordMaximumHistorySize, sender, cbxInheritHistorySize, cbxHistorySize, numSizeOfHistory );
			}
		}

		private void cbxHistorySize_CheckedChanged( object sender, EventArgs e )
		{
			if ( m_Initializing == false )
			{
				m_UserSecurity.MaximumPasswordHistorySize = this.ChangePasswordSettingNumber(
					m_SsoSettings.PasswordMaximumHistorySize, sender, cbxInheritHistorySize, cbxHistorySize, numSizeOfHistory );
			}
		}

		private void numSizeOfHistory_ValueChanged( object sender, EventArgs e )
		{
			m_Changed = true;
			if ( m_Initializing == false )
			{
				m_UserSecurity.MaximumPasswordHistorySize = this.ChangePasswordSettingNumber(
					m_SsoSettings.PasswordMaximumHistorySize, sender, cbxInheritHistorySize, cbxHistorySize, numSizeOfHistory );
			}
		}

		/// <summary>
		/// The yes/no settings use ChangePasswordSettingBool with the same two-box pattern and no
		/// spinner.
		/// </summary>
		private void cbxInheritCaseSensitive_CheckedChanged( object sender, EventArgs e )
		{
			if ( m_Initializing == false )
			{
				m_UserSecurity.UseCaseSensitivePassword = this.ChangePasswordSettingBool(
					m_SsoSettings.PasswordCaseSensitive, sender, cbxInheritCaseSensitive, cbxCaseSensitive );
			}
		}

		private void cbxCaseSensitive_CheckedChanged( object sender, EventArgs e )
		{
			if ( m_Initializing == false )
			{
				m_UserSecurity.UseCaseSensitivePassword = this.ChangePasswordSettingBool(
					m_SsoSettings.PasswordCaseSensitive, sender, cbxInheritCaseSensitive, cbxCaseSensitive );
			}
		}

		private void cbxInheritAllowNameAsPassword_CheckedChanged( object sender, EventArgs e )
		{
			if ( m_Initializing == false )
			{
				m_UserSecurity.AllowNameAsPassword = this.ChangePasswordSettingBool(
					m_SsoSettings.AllowNameAsPassword, sender, cbxInheritAllowNameAsPassword, cbxAllowNameAsPassword );
			}
		}

		private void cbxAllowNameAsPassword_CheckedChanged( object sender, EventArgs e )
		{
			if ( m_Initializing == false )
			{
				m_UserSecurity.AllowNameAsPassword = this.ChangePasswordSettingBool(
					m_SsoSettings.AllowNameAsPassword, sender, cbxInheritAllowNameAsPassword, cbxAllowNameAsPassword );
			}
		}

		private void cbxInheritStrongPwdLower_CheckedChanged( object sender, EventArgs e )
		{
			if ( m_Initializing == false )
			{
				m_UserSecurity.RequestLowerCharInPassword = this.ChangePasswordSettingBool(
					m_SsoSettings.UseLowerChar, sender, cbxInheritStrongPwdLower, cbxStrongPwdLower );
			}
		}

		private void cbxStrongPwdLower_CheckedChanged( object sender, EventArgs e )
		{
			if ( m_Initializing == false )
			{
				m_UserSecurity.RequestLowerCharInPassword = this.ChangePasswordSettingBool(
					m_SsoSettings.UseLowerChar, sender, cbxInheritStrongPwdLower, cbxStrongPwdLower );
			}
		}

		private void cbxInheritStrongPwdUpper_CheckedChanged( object sender, EventArgs e )
		{
			if ( m_Initializing == false )
			{
				m_UserSecurity.RequestUpperCharInPassword = this.ChangePasswordSettingBool(
					m_SsoSettings.UserUpperChar, sender, cbxInheritStrongPwdUpper, cbxStrongPwdUpper );
			}
		}

		private void cbxStrongPwdUpper_CheckedChanged( object sender, EventArgs e )
		{
			if ( m_Initializing == false )
			{
				m_UserSecurity.RequestUpperCharInPassword = this.ChangePasswordSettingBool(
					m_SsoSettings.UserUpperChar, sender, cbxInheritStrongPwdUpper, cbxStrongPwdUpper );
			}
		}

		private void cbxInheritStrongPwdNumeric_CheckedChanged( object sender, EventArgs e )
		{
			if ( m_Initializing == false )
			{
				m_UserSecurity.RequestNumberInPassword = this.ChangePasswordSettingBool(
					m_SsoSettings.UseNumberChar, sender, cbxInheritStrongPwdNumeric, cbxStrongPwdNumeric );
			}
		}

		private void cbxStrongPwdNumeric_CheckedChanged( object sender, EventArgs e )
		{
			if ( m_Initializing == false )
			{
				m_UserSecurity.RequestNumberInPassword = this.ChangePasswordSettingBool(
					m_SsoSettings.UseNumberChar, sender, cbxInheritStrongPwdNumeric, cbxStrongPwdNumeric );
			}
		}

		private void cbxInheritStrongPwdSpecial_CheckedChanged( object sender, EventArgs e )
		{
			if ( m_Initializing == false )
			{
				m_UserSecurity.RequestSpecialCharInPassword = this.ChangePasswordSettingBool(
					m_SsoSettings.UseSpecialChar, sender, cbxInheritStrongPwdSpecial, cbxStrongPwdSpecial );
			}
		}

		private void cbxStrongPwdSpecial_CheckedChanged( object sender, EventArgs e )
		{
			if ( m_Initializing == false )
			{
				m_UserSecurity.RequestSpecialCharInPassword = this.ChangePasswordSettingBool(
					m_SsoSettings.UseSpecialChar, sender, cbxInheritStrongPwdSpecial, cbxStrongPwdSpecial );
			}
		}

		/// <summary>
		/// This handler and the ones that follow only set m_Changed, which btnOK_Click reads to
		/// choose between closing and saving.
		/// </summary>
		private void txtName_TextChanged( object sender, EventArgs e )
		{
			m_Changed = true;
		}

		private void txtDescription_TextChanged( object sender, EventArgs e )
		{
			m_Changed = true;
		}

		private void cbxAccountDisabled_CheckStateChanged( object sender, EventArgs e )
		{
			m_Changed = true;
		}

		private void cbxPasswordExpires_CheckStateChanged( object sender, EventArgs e )
		{
			m_Changed = true;
		}

		private void cbxForcePWChange_CheckStateChanged( object sender, EventArgs e )
		{
			m_Changed = true;
		}

		private void txtPasswordold_TextChanged( object sender, EventArgs e )
		{
			m_Changed = true;
		}

		private void txtPassword_TextChanged( object sender, EventArgs e )
		{
			m_Changed = true;
		}

		private void txtConfirmPassword_TextChanged( object sender, EventArgs e )
		{
			m_Changed = true;
		}

		/// <summary>
		/// CheckStateChanged is wired next to CheckedChanged on every policy checkbox. Any state
		/// change therefore marks the dialog as changed, even while m_Initializing mutes the value
		/// handlers; InitializeControls clears the flag afterwards.
		/// </summary>
		private void cbxInheritMinPwdLenght_CheckStateChanged( object sender, EventArgs e )
		{
			m_Changed = true;
		}

		private void cbxInheritMaxPwdLenght_CheckStateChanged( object sender, EventArgs e )
		{
			m_Changed = true;
		}

		private void cbxInheritMaxLifetime_CheckStateChanged( object sender, EventArgs e )
		{
			m_Changed = true;
		}

		private void cbxInheritMaxRepeatedChars_CheckStateChanged( object sender, EventArgs e )
		{
			m_Changed = true;
		}

		private void cbxInheritHistorySize_CheckStateChanged( object sender, EventArgs e )
		{
			m_Changed = true;
		}

		private void cbxInheritCaseSensitive_CheckStateChanged( object sender, EventArgs e )
		{
			m_Changed = true;
		}

		private void cbxInheritAllowNameAsPassword_CheckStateChanged( object sender, EventArgs e )
		{
			m_Changed = true;
		}

		private void cbxInheritStrongPwdLower_CheckStateChanged( object sender, EventArgs e )
		{
			m_Changed = true;
		}

		private void cbxInheritStrongPwdUpper_CheckStateChanged( object sender, EventArgs e )
		{
			m_Changed = true;
		}

		private void cbxInheritStrongPwdNumeric_CheckStateChanged( object sender, EventArgs e )
		{
			m_Changed = true;
		}

		private void cbxInheritStrongPwdSpecial_CheckStateChanged( object sender, EventArgs e )
		{
			m_Changed = true;
		}

		private void cbxMinPwdLenght_CheckStateChanged( object sender, EventArgs e )
		{
			m_Changed = true;
		}

		private void cbxMaxPwdLenght_CheckStateChanged( object sender, EventArgs e )
		{
			m_Changed = true;
		}

		private void cbxMaxLifetime_CheckStateChanged( object sender, EventArgs e )
		{
			m_Changed = true;
		}

		private void cbxMaxRepeatedChars_CheckStateChanged( object sender, EventArgs e )
		{
			m_Changed = true;
		}

		private void cbxHistorySize_CheckStateChanged( object sender, EventArgs e )
		{
			m_Changed = true;
		}

		private void cbxCaseSensitive_CheckStateChanged( object sender, EventArgs e )
		{
			m_Changed = true;
		}

		private void cbxAllowNameAsPassword_CheckStateChanged( object sender, EventArgs e )
		{
			m_Changed = true;
		}

		private void cbxStrongPwdLower_CheckStateChanged( object sender, EventArgs e )
		{
			m_Changed = true;
		}

		private void cbxStrongPwdUpper_CheckStateChanged( object sender, EventArgs e )
		{
			m_Changed = true;
		}

		private void cbxStrongPwdNumeric_CheckStateChanged( object sender, EventArgs e )
		{
			m_Changed = true;
		}

		private void cbxStrongPwdSpecial_CheckStateChanged( object sender, EventArgs e )
		{
			m_Changed = true;
		}

		private void txtEmail_TextChanged( object sender, EventArgs e )
		{
			m_Changed = true;
		}

		/// <summary>
		/// Subscribed in the constructor, since the validity control is created there and not in
		/// InitializeComponent.
		/// </summary>
		private void ctlValidity_ValueChanged( object sender, EventArgs e )
		{
			m_Changed = true;
		}

        private void btnHelp_Click_1(object sender, EventArgs e)
        {
            this.ShowHelp();
        }

        private void frmManualUser_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            this.ShowHelp();
        }

        /// <summary>
        /// Shared by the Help button and the F1 key.
        /// </summary>
        private void ShowHelp()
        {
            if ( HelpClicked != null )
            {
                HelpClicked( this, new EventArgs());
            }
        }
    }
}
