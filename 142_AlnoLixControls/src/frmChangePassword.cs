/*
 * A dialog that lets a user set a new password; it shows the message of the
 * SSOSecurityValidatorException it receives and the password rules that apply to that user. The
 * constructor stores the authentication object, the credentials and the exception, then fills the
 * texts, the title and the rule checkboxes from them. OK validates the two entries and calls
 * LoginAndChangePassword; on success it stores the returned ticket and new password, then closes.
 * Cancel closes with PasswordChanged false, and the caller reads Ticket, NewPassword,
 * PasswordChanged and SavePassword afterwards.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using QuateTo.Tools ;
using QuateTo.Tools.Authentication; 
using QuateTo.Controls;
using QuateTo.Resources;
using AlnoLix.Resource;
using AlnoLix.Tools;
using AlnoLix.ServerLibrary;
using AlnoLix.ServerLibrary.SSO;
using AlnoLix.Tools.SSO;
using AlnoLix.SSO ;

 
namespace AlnoLix.Controls
{
	/// <summary>
	/// Summary description for frmChangePassword.
	/// </summary>
	public class frmChangePassword : System.Windows.Forms.Form
	{
        #region Private attributes
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox gbxChangePassword;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label lblConfirmPassword;
        private System.Windows.Forms.TextBox txtConfirmPassword;
        private System.Windows.Forms.Label lblPassword;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Supplies the global and per-user password settings and performs the password change.
        /// </summary>
        private AlnoLix.SSO.SSOAuthentication m_SSOAuth;
        /// <summary>
        /// Current user name and password; the new password must differ from this password and is
        /// sent along with it.
        /// </summary>
        private AuthenticationCredentials m_Credentials;
        private System.Windows.Forms.GroupBox gbxError;
        private System.Windows.Forms.Label lblReason;
        private System.Windows.Forms.ErrorProvider errProvider;

        /// <summary>
        /// Its Message is shown in lblReason.
        /// </summary>
        private SSOSecurityValidatorException m_SecExe;
        /// <summary>
        /// Ticket returned by LoginAndChangePassword; stays empty until a change succeeds.
        /// </summary>
        private string m_Ticket = string.Empty ;
        private string m_NewPassword = string.Empty; 
        /// <summary>
        /// Set true only by a successful SaveForm and reset by Cancel.
        /// </summary>
        private bool m_PasswordChanged = false ;
        private bool m_bDisable = false ;
        private System.Windows.Forms.CheckBox cbxSave;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.GroupBox gbxPasswordRestrictions;
        private System.Windows.Forms.CheckBox cbxAllowNameAsPassword;
        private System.Windows.Forms.CheckBox cbxStrongPwdSpecial;
        private System.Windows.Forms.CheckBox cbxStrongPwdNumeric;
        private System.Windows.Forms.CheckBox cbxStrongPwdUpper;
        private System.Windows.Forms.CheckBox cbxStrongPwdLower;
        private System.Windows.Forms.CheckBox cbxStrongPwd;
        private System.Windows.Forms.CheckBox cbxMaxRepeatedChars;
        private System.Windows.Forms.CheckBox cbxMaxPwdLenght;
        private System.Windows.Forms.CheckBox cbxMinPwdLenght;
        private System.Windows.Forms.Label lblCharacterRepetition;
        private System.Windows.Forms.Label lblMaxPasswordLenght;
        private System.Windows.Forms.Label lblMinPasswordLenght;
        private System.Windows.Forms.Label lblStrongPwdSpecial;
        private System.Windows.Forms.Label lblStrongPwdNumeric;
        private System.Windows.Forms.Label lblStrongPwdUpper;
        private System.Windows.Forms.Label lblStrongPwdLower;
        private System.Windows.Forms.Label lblStrongPwd1;
        private System.Windows.Forms.Label lblAllowPasswordUsername1;
        private System.Windows.Forms.Label lblCharacterPepetion1;
        private System.Windows.Forms.Label lblMaxPassword1;
        private System.Windows.Forms.Label lblMinPassword1;
        
        #endregion

        #region Construction - Destruction
        /// <summary>
        /// All three arguments are dereferenced during construction, so none may be null.
        /// </summary>
        public frmChangePassword(  AlnoLix.SSO.SSOAuthentication oSSOAuth, AuthenticationCredentials oCred, SSOSecurityValidatorException oSecExe )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            m_SSOAuth = oSSOAuth;
            m_Credentials = oCred;
            m_SecExe = oSecExe;

            // These run after the fields are assigned because InitializeControls reads the
            // credentials, the settings source and the exception. Both also need the controls that
            // InitializeComponent created.
            LocalizeForm();
            InitializeControls();
		}
        #endregion

        #region Public methods
        /// <summary>
        /// Culture name of the calling thread, passed as the culture key to each StringResource
        /// lookup in this form.
        /// </summary>
        public string CurrentUICulture()
        {
            return Thread.CurrentThread.CurrentUICulture.Name;
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Holds the new password only after a successful change; it is empty before that and after
        /// a failed attempt.
        /// </summary>
        public string NewPassword
        {
            get { return m_NewPassword; }
        }

        public string Ticket
        {
            get { return m_Ticket; }
        }

        public bool PasswordChanged
        {
            get { return m_PasswordChanged; }
        }

        public bool DisableAccount
        {
            get { return m_bDisable; }
        }

        public bool SavePassword
        {
            get { return cbxSave.Checked; }
        }
        #endregion

        #region Private methods
        protected void LocalizeForm()
        {
            // Only the two button captions are looked up here; the other designer texts come from
            // ApplyResources.
            btnOK.Text = StringResource.Singleton.GetString("Btn_OK", CurrentUICulture() );
            btnCancel.Text = StringResource.Singleton.GetString("Btn_Cancel", CurrentUICulture());
        }

        private void InitializeControls()
        {
            SetPasswordSettings();
            
            // Set the title.
            this.Text += " [" + m_Credentials.UserName + "]";
            
            lblReason.Text = m_SecExe.Message;
        }

        /// <summary>
        /// For each rule, a non-null per-user value wins over the global SsoSetting value. A
        /// numeric limit ticks its checkbox and fills its label only when a value exists, and a
        /// global limit counts only if it is above zero. With no user minimum and a global minimum
        /// of 8, the box is ticked and the label shows 8; a global 0 leaves both as designed.
        /// Boolean rules always copy a value into their checkbox.
        /// </summary>
        private void SetPasswordSettings()
        {
            SsoSetting ssoSetting = m_SSOAuth.SsoSetting;
            // A null result sends every rule to the global-only branch below.
            UserSecurity userSetting = m_SSOAuth.UserSetting(m_Credentials.UserName);

            if (userSetting != null)
            {
                // A user limit is taken as is, even zero; only the global fallback is filtered by
                // the greater-than-zero test.
                if (userSetting.MinimumPasswordLength != null)
                {
                    cbxMinPwdLenght.Checked = true;
                    lblMinPasswordLenght.Text = userSetting.MinimumPasswordLength.ToString();
                }
                else if (ssoSetting.PasswordMinimumLength > 0)
                {
                    cbxMinPwdLenght.Checked = true;
                    lblMinPasswordLenght.Text = ssoSetting.PasswordMinimumLength.ToString();
                }
                if (userSetting.MaximumPasswordLength != null)
                {
                    cbxMaxPwdLenght.Checked = true;
                    lblMaxPasswordLenght.Text = userSetting.MaximumPasswordLength.ToString();
                }
                else if (ssoSetting.PasswordMaximumLength > 0)
                {
                    cbxMaxPwdLenght.Checked = true;
                    lblMaxPasswordLenght.Text = ssoSetting.PasswordMaximumLength.ToString();
                }
                if (userSetting.MaximumNumberOfRepeatedCharacters != null)
                {
                    cbxMaxRepeatedChars.Checked = true;
                    lblCharacterRepetition.Text = userSetting.MaximumNumberOfRepeatedCharacters.ToString();
                }
                else if (ssoSetting.MaximumRepeatedChars > 0)
                {
                    cbxMaxRepeatedChars.Checked = true;
                    lblCharacterRepetition.Text = ssoSetting.MaximumRepeatedChars.ToString();
                }
                if (userSetting.AllowNameAsPassword != null)
                {
                    cbxAllowNameAsPassword.Checked = userSetting.AllowNameAsPassword.Value;
                }
                else
                {
                    cbxAllowNameAsPassword.Checked = ssoSetting.AllowNameAsPassword;
                }
                if (userSetting.RequestLowerCharInPassword != null)
                {
                    cbxStrongPwdLower.Checked = userSetting.RequestLowerCharInPassword.Value;
                }
                else
                {
                    cbxStrongPwdLower.Checked = ssoSetting.UseLowerChar;
                }
                if (userSetting.RequestUpperCharInPassword != null)
                {
                    cbxStrongPwdUpper.Checked = userSetting.RequestUpperCharInPassword.Value;
                }
                else
                {
                    cbxStrongPwdUpper.Checked = ssoSetting.UserUpperChar ;
                }
                if (userSetting.RequestNumberInPassword != null)
                {
                    cbxStrongPwdNumeric.Checked = userSetting.RequestNumberInPassword.Value;
                }
                else
                {
                    cbxStrongPwdNumeric.Checked = ssoSetting.UseNumberChar;
                }
                if (userSetting.RequestSpecialCharInPassword != null) 
                {
                    cbxStrongPwdSpecial.Checked = userSetting.RequestSpecialCharInPassword.Value;
                }
                else
                {
                    cbxStrongPwdSpecial.Checked = ssoSetting.UseSpecialChar;
                }
            }
            else
            {
                // Same rules as the fallbacks above, with no user values to prefer.
                if (ssoSetting.PasswordMinimumLength > 0)
                {
                    cbxMinPwdLenght.Checked = true;
                    lblMinPasswordLenght.Text = ssoSetting.PasswordMinimumLength.ToString();
                }
                if (ssoSetting.PasswordMaximumLength > 0)
                {
                    cbxMaxPwdLenght.Checked = true;
                    lblMaxPasswordLenght.Text = ssoSetting.PasswordMaximumLength.ToString();
                }
                if (ssoSetting.MaximumRepeatedChars > 0)
                {
                    cbxMaxRepeatedChars.Checked = true;
                    lblCharacterRepetition.Text = ssoSetting.MaximumRepeatedChars.ToString();
                }
                
                cbxAllowNameAsPassword.Checked = ssoSetting.AllowNameAsPassword;
                cbxStrongPwdLower.Checked = ssoSetting.UseLowerChar;
                cbxStrongPwdUpper.Checked = ssoSetting.UserUpperChar;
                cbxStrongPwdNumeric.Checked = ssoSetting.UseNumberChar;
                cbxStrongPwdSpecial.Checked = ssoSetting.UseSpecialChar;
            }
            // Asi si habilitamos algun criterio se marca el Strong Password !!!
            if (cbxStrongPwdLower.Checked || cbxStrongPwdUpper.Checked || cbxStrongPwdNumeric.Checked || cbxStrongPwdSpecial.Checked)
            {
                // This is the only assignment to this box, and it only sets it true. If no
                // component rule is on, the box keeps its designer state.
                cbxStrongPwd.Checked = true;
            }        
        }  
        
        /// <summary>
        /// Places the error icon 5 pixels to the left of the control and shows sError on hover; an
        /// empty string removes the icon.
        /// </summary>
        protected void SetErrorProvider( System.Windows.Forms.Control oControl, string sError)
        {
            errProvider.SetIconPadding(  oControl, 5) ;
            errProvider.SetIconAlignment(  oControl, ErrorIconAlignment.MiddleLeft) ;
            errProvider.SetError( oControl, sError );
        }

        protected void ClearErrorProvider()
        {
            errProvider.SetError( txtPassword, string.Empty ) ;
            errProvider.SetError( txtConfirmPassword, string.Empty ) ;
        }

        /// <summary>
        /// Checks run in order, and the first failure stops with its error on the confirm box. The
        /// two entries must match, and then they must differ from the current password. Both tests
        /// trim and compare case-sensitively, so "Abc " matches "Abc" but "abc" does not.
        /// </summary>
        private bool ValidateForm()
        {
            if (string.Compare(txtPassword.Text.Trim(), txtConfirmPassword.Text.Trim(), false) != 0)
            {
                SetErrorProvider(txtConfirmPassword, StringResource.Singleton.GetString("Msg_ConfirmPasswordError", CurrentUICulture()));
                return false;
            }
            if (string.Compare( m_Credentials.Password.Trim(), txtConfirmPassword.Text.Trim(), false) == 0)
            {
                SetErrorProvider(txtConfirmPassword, StringResource.Singleton.GetString("Msg_SamePasswordError", CurrentUICulture()));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns false without contacting the server when validation fails. On success, the
        /// returned ticket, the new password and the changed flag are stored in that order. If the
        /// change call throws, none of them is set, NewPassword is emptied and the exception passes
        /// to the caller.
        /// </summary>
        private bool SaveForm()
        {
            bool bReturn = false;

            try
            {
                if (ValidateForm())
                {
                    // Sends the user name, the current password and the new text as typed; the
                    // trimmed forms are used only for the checks above.
                    m_Ticket = m_SSOAuth.LoginAndChangePassword(m_Credentials.UserName, m_Credentials.Password, txtPassword.Text);
                    m_NewPassword = txtPassword.Text ;
                    m_PasswordChanged = true;

                    bReturn = true;
                }
            }
            catch (Exception ex)
            {
                m_NewPassword = string.Empty ;
                bReturn = false;
                throw ex;
            }
            return bReturn;
        }

        /// <summary>
        /// Hiding the checkbox does not reset it; SavePassword still returns its checked state.
        /// </summary>
        public void ShowSavePassword(bool bShow)
        {
            cbxSave.Visible = bShow;
        }
        #endregion

        #region UI Events
        /// <summary>
        /// The busy and ready calls are paired through finally, so the client is released even when
        /// the change fails. The form closes only when SaveForm returns true, so a validation error
        /// leaves it open with the error icon shown. An exception is reported in a critical box
        /// titled with the form caption.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            try
            {
                DWFormsUtilities.SetClientBusy();
                if (SaveForm())
                {
                    Close();
                }                
            }
            catch (Exception ex)
            {
                CommonBox.ShowCritical(this.Text, ex.Message, ex, null);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// This button is also the form's CancelButton with DialogResult Cancel, so both Escape and
        /// a click end here with PasswordChanged false.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.m_PasswordChanged = false ;
            Close() ;
        }

        /// <summary>
        /// Hooked to Closing in InitializeComponent; being empty, it never cancels closing.
        /// </summary>
        private void frmChangePassword_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }
        #endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components owns errProvider, which was created with it, so disposing components also
			// releases the error provider.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmChangePassword));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.gbxChangePassword = new System.Windows.Forms.GroupBox();
            this.cbxSave = new System.Windows.Forms.CheckBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lblConfirmPassword = new System.Windows.Forms.Label();
            this.txtConfirmPassword = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.gbxError = new System.Windows.Forms.GroupBox();
            this.lblReason = new System.Windows.Forms.Label();
            this.errProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.lblInfo = new System.Windows.Forms.Label();
            this.gbxPasswordRestrictions = new System.Windows.Forms.GroupBox();
            this.lblStrongPwdSpecial = new System.Windows.Forms.Label();
            this.lblStrongPwdNumeric = new System.Windows.Forms.Label();
            this.lblStrongPwdUpper = new System.Windows.Forms.Label();
            this.lblStrongPwdLower = new System.Windows.Forms.Label();
            this.lblStrongPwd1 = new System.Windows.Forms.Label();
            this.lblAllowPasswordUsername1 = new System.Windows.Forms.Label();
            this.lblCharacterPepetion1 = new System.Windows.Forms.Label();
            this.lblMaxPassword1 = new System.Windows.Forms.Label();
            this.lblMinPassword1 = new System.Windows.Forms.Label();
            this.lblCharacterRepetition = new System.Windows.Forms.Label();
            this.lblMaxPasswordLenght = new System.Windows.Forms.Label();
            this.lblMinPasswordLenght = new System.Windows.Forms.Label();
            this.cbxAllowNameAsPassword = new System.Windows.Forms.CheckBox();
            this.cbxStrongPwdSpecial = new System.Windows.Forms.CheckBox();
            this.cbxStrongPwdNumeric = new System.Windows.Forms.CheckBox();
            this.cbxStrongPwdUpper = new System.Windows.Forms.CheckBox();
            this.cbxStrongPwdLower = new System.Windows.Forms.CheckBox();
            this.cbxStrongPwd = new System.Windows.Forms.CheckBox();
            this.cbxMaxRepeatedChars = new System.Windows.Forms.CheckBox();
            this.cbxMaxPwdLenght = new System.Windows.Forms.CheckBox();
            this.cbxMinPwdLenght = new System.Windows.Forms.CheckBox();
            this.gbxChangePassword.SuspendLayout();
            this.gbxError.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).BeginInit();
            this.gbxPasswordRestrictions.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // gbxChangePassword
            // 
            resources.ApplyResources(this.gbxChangePassword, "gbxChangePassword");
            this.gbxChangePassword.Controls.Add(this.cbxSave);
            this.gbxChangePassword.Controls.Add(this.txtPassword);
            this.gbxChangePassword.Controls.Add(this.lblConfirmPassword);
            this.gbxChangePassword.Controls.Add(this.txtConfirmPassword);
            this.gbxChangePassword.Controls.Add(this.lblPassword);
            this.gbxChangePassword.Name = "gbxChangePassword";
            this.gbxChangePassword.TabStop = false;
            // 
            // cbxSave
            // 
            resources.ApplyResources(this.cbxSave, "cbxSave");
            this.cbxSave.Name = "cbxSave";
            // 
            // txtPassword
            // 
            resources.ApplyResources(this.txtPassword, "txtPassword");
            this.txtPassword.Name = "txtPassword";
            // 
            // lblConfirmPassword
            // 
            resources.ApplyResources(this.lblConfirmPassword, "lblConfirmPassword");
            this.lblConfirmPassword.Name = "lblConfirmPassword";
            // 
            // txtConfirmPassword
            // 
            resources.ApplyResources(this.txtConfirmPassword, "txtConfirmPassword");
            this.txtConfirmPassword.Name = "txtConfirmPassword";
            // 
            // lblPassword
            // 
            resources.ApplyResources(this.lblPassword, "lblPassword");
            this.lblPassword.Name = "lblPassword";
            // 
            // gbxError
            // 
            resources.ApplyResources(this.gbxError, "gbxError");
            this.gbxError.Controls.Add(this.lblReason);
            this.gbxError.Name = "gbxError";
            this.gbxError.TabStop = false;
            // 
            // lblReason
            // 
            resources.ApplyResources(this.lblReason, "lblReason");
            this.lblReason.Name = "lblReason";
            // 
            // errProvider
            // 
            this.errProvider.ContainerControl = this;
            resources.ApplyResources(this.errProvider, "errProvider");
            // 
            // lblInfo
            // 
            resources.ApplyResources(this.lblInfo, "lblInfo");
            this.lblInfo.Name = "lblInfo";
            // 
            // gbxPasswordRestrictions
            // 
            resources.ApplyResources(this.gbxPasswordRestrictions, "gbxPasswordRestrictions");
            this.gbxPasswordRestrictions.Controls.Add(this.lblStrongPwdSpecial);
            this.gbxPasswordRestrictions.Controls.Add(this.lblStrongPwdNumeric);
            this.gbxPasswordRestrictions.Controls.Add(this.lblStrongPwdUpper);
            this.gbxPasswordRestrictions.Controls.Add(this.lblStrongPwdLower);
            this.gbxPasswordRestrictions.Controls.Add(this.lblStrongPwd1);
            this.gbxPasswordRestrictions.Controls.Add(this.lblAllowPasswordUsername1);
            this.gbxPasswordRestrictions.Controls.Add(this.lblCharacterPepetion1);
            this.gbxPasswordRestrictions.Controls.Add(this.lblMaxPassword1);
            this.gbxPasswordRestrictions.Controls.Add(this.lblMinPassword1);
            this.gbxPasswordRestrictions.Controls.Add(this.lblCharacterRepetition);
            this.gbxPasswordRestrictions.Controls.Add(this.lblMaxPasswordLenght);
            this.gbxPasswordRestrictions.Controls.Add(this.lblMinPasswordLenght);
            this.gbxPasswordRestrictions.Controls.Add(this.cbxAllowNameAsPassword);
            this.gbxPasswordRestrictions.Controls.Add(this.cbxStrongPwdSpecial);
            this.gbxPasswordRestrictions.Controls.Add(this.cbxStrongPwdNumeric);
            this.gbxPasswordRestrictions.Controls.Add(this.cbxStrongPwdUpper);
            this.gbxPasswordRestrictions.Controls.Add(this.cbxStrongPwdLower);
            this.gbxPasswordRestrictions.Controls.Add(this.cbxStrongPwd);
            this.gbxPasswordRestrictions.Controls.Add(this.cbxMaxRepeatedChars);
            this.gbxPasswordRestrictions.Controls.Add(this.cbxMaxPwdLenght);
            this.gbxPasswordRestrictions.Controls.Add(this.cbxMinPwdLenght);
            this.gbxPasswordRestrictions.Name = "gbxPasswordRestrictions";
            this.gbxPasswordRestrictions.TabStop = false;
            // 
            // lblStrongPwdSpecial
            // 
            resources.ApplyResources(this.lblStrongPwdSpecial, "lblStrongPwdSpecial");
            this.lblStrongPwdSpecial.Name = "lblStrongPwdSpecial";
            // 
            // lblStrongPwdNumeric
            // 
            resources.ApplyResources(this.lblStrongPwdNumeric, "lblStrongPwdNumeric");
            this.lblStrongPwdNumeric.Name = "lblStrongPwdNumeric";
            // 
            // lblStrongPwdUpper
            // 
            resources.ApplyResources(this.lblStrongPwdUpper, "lblStrongPwdUpper");
            this.lblStrongPwdUpper.Name = "lblStrongPwdUpper";
            // 
            // lblStrongPwdLower
            // 
            resources.ApplyResources(this.lblStrongPwdLower, "lblStrongPwdLower");
            this.lblStrongPwdLower.Name = "lblStrongPwdLower";
            // 
            // lblStrongPwd1
            // 
            resources.ApplyResources(this.lblStrongPwd1, "lblStrongPwd1");
            this.lblStrongPwd1.Name = "lblStrongPwd1";
            // 
            // lblAllowPasswordUsername1
            // 
            resources.ApplyResources(this.lblAllowPasswordUsername1, "lblAllowPasswordUsername1");
            this.lblAllowPasswordUsername1.Name = "lblAllowPasswordUsername1";
            // 
            // lblCharacterPepetion1
            // 
            resources.ApplyResources(this.lblCharacterPepetion1, "lblCharacterPepetion1");
            this.lblCharacterPepetion1.Name = "lblCharacterPepetion1";
            // 
            // lblMaxPassword1
            // 
            resources.ApplyResources(this.lblMaxPassword1, "lblMaxPassword1");
            this.lblMaxPassword1.Name = "lblMaxPassword1";
            // 
            // lblMinPassword1
            // 
            resources.ApplyResources(this.lblMinPassword1, "lblMinPassword1");
            this.lblMinPassword1.Name = "lblMinPassword1";
            // 
            // lblCharacterRepetition
            // 
            resources.ApplyResources(this.lblCharacterRepetition, "lblCharacterRepetition");
            this.lblCharacterRepetition.Name = "lblCharacterRepetition";
            // 
            // lblMaxPasswordLenght
            // 
            resources.ApplyResources(this.lblMaxPasswordLenght, "lblMaxPasswordLenght");
            this.lblMaxPasswordLenght.Name = "lblMaxPasswordLenght";
            // 
            // lblMinPasswordLenght
            // 
            resources.ApplyResources(this.lblMinPasswordLenght, "lblMinPasswordLenght");
            this.lblMinPasswordLenght.Name = "lblMinPasswordLenght";
            // 
            // cbxAllowNameAsPassword
            // 
            resources.ApplyResources(this.cbxAllowNameAsPassword, "cbxAllowNameAsPassword");
            this.cbxAllowNameAsPassword.Name = "cbxAllowNameAsPassword";
            // 
            // cbxStrongPwdSpecial
            // 
            resources.ApplyResources(this.cbxStrongPwdSpecial, "cbxStrongPwdSpecial");
            this.cbxStrongPwdSpecial.Name = "cbxStrongPwdSpecial";
            // 
            // cbxStrongPwdNumeric
            // 
            resources.ApplyResources(this.cbxStrongPwdNumeric, "cbxStrongPwdNumeric");
            this.cbxStrongPwdNumeric.Name = "cbxStrongPwdNumeric";
            // 
            // cbxStrongPwdUpper
            // 
            resources.ApplyResources(this.cbxStrongPwdUpper, "cbxStrongPwdUpper");
            this.cbxStrongPwdUpper.Name = "cbxStrongPwdUpper";
            // 
            // cbxStrongPwdLower
            // 
            resources.ApplyResources(this.cbxStrongPwdLower, "cbxStrongPwdLower");
            this.cbxStrongPwdLower.Name = "cbxStrongPwdLower";
            // 
            // cbxStrongPwd
            // 
            resources.ApplyResources(this.cbxStrongPwd, "cbxStrongPwd");
            this.cbxStrongPwd.Name = "cbxStrongPwd";
            // 
            // cbxMaxRepeatedChars
            // 
            resources.ApplyResources(this.cbxMaxRepeatedChars, "cbxMaxRepeatedChars");
            this.cbxMaxRepeatedChars.Name = "cbxMaxRepeatedChars";
            // 
            // cbxMaxPwdLenght
            // 
            resources.ApplyResources(this.cbxMaxPwdLenght, "cbxMaxPwdLenght");
            this.cbxMaxPwdLenght.Name = "cbxMaxPwdLenght";
            // 
            // cbxMinPwdLenght
            // 
            resources.ApplyResources(this.cbxMinPwdLenght, "cbxMinPwdLenght");
            this.cbxMinPwdLenght.Name = "cbxMinPwdLenght";
            // 
            // frmChangePassword
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.gbxPasswordRestrictions);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.gbxError);
            this.Controls.Add(this.gbxChangePassword);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmChangePassword";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmChangePassword_Closing);
            this.gbxChangePassword.ResumeLayout(false);
            this.gbxChangePassword.PerformLayout();
            this.gbxError.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).EndInit();
            this.gbxPasswordRestrictions.ResumeLayout(false);
            this.gbxPasswordRestrictions.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion

    }
}
