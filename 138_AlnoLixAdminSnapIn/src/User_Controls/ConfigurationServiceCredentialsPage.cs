/*
 * Provides a page that collects an administration user name and password, used both as a wizard
 * page and as a page of the configuration properties form. As a wizard page, Activate copies
 * values in from the wizard's shared data object, and Deactivate validates them and writes them
 * back into the same object for the next page. As a properties page, the constructor loads an
 * existing configuration, and FillSettings writes credentials to it only when CompareValues finds
 * a difference. A placeholder in the password box and the _passwordChanged flag tell an unchanged
 * stored password apart from a newly typed one.
 */
using System;
using System.Windows.Forms;
using QuateTo.Controls.Forms;
using AlnoLix.Resource;
using AlnoLix.Tools.Configuration;
using System.ComponentModel;
using AlnoLix.Admin.SnapIn.Forms;
using AlnoLix.Tools.SSO.Exceptions;

namespace AlnoLix.Admin.SnapIn.User_Controls
{
    internal class ConfigurationServiceCredentialsPage : UserControl, IWizardPage, ConfigurationPropertiesForm.IConfigurationControl
    {
        /// <summary>
        /// Placeholder put in the password box when a stored configuration already has
        /// administration access; typed text that differs from it marks the password as changed.
        /// </summary>
        private const string FiveStars = "     ";

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Panel _panelCredentialsInput;
        private System.Windows.Forms.TextBox _textBoxPassword;
        private System.Windows.Forms.TextBox _textBoxUserName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label _labelUserName;
        private System.Windows.Forms.Label _labelPassword;
        private System.Windows.Forms.CheckBox _checkBoxRegister;
        private System.Windows.Forms.ErrorProvider _errorProvider;
		private System.Windows.Forms.Button _buttonReclaimCertificate;

        /// <summary>
        /// Cleared by ValidateInputs when the user name is missing, and set again by the next user
        /// name edit, which also removes the error mark.
        /// </summary>
        private bool _validUserName = true;
        /// <summary>
        /// Becomes true on the first password edit that differs from the placeholder and is never
        /// reset, so a later edit back to the placeholder still counts as a change.
        /// </summary>
        private bool _passwordChanged = false;
        /// <summary>
        /// Shared object handed between wizard pages; null when the page is not used in the wizard
        /// or the previous page passed something else.
        /// </summary>
        private ConfigurationCreateWizard.WizardData _wizardData;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigurationServiceCredentialsPage));
			this._panelCredentialsInput = new System.Windows.Forms.Panel();
			this._buttonReclaimCertificate = new System.Windows.Forms.Button();
			this._textBoxPassword = new System.Windows.Forms.TextBox();
			this._textBoxUserName = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this._labelUserName = new System.Windows.Forms.Label();
			this._labelPassword = new System.Windows.Forms.Label();
			this._checkBoxRegister = new System.Windows.Forms.CheckBox();
			this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this._panelCredentialsInput.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// _panelCredentialsInput
			// 
			resources.ApplyResources(this._panelCredentialsInput, "_panelCredentialsInput");
			this._panelCredentialsInput.Controls.Add(this._buttonReclaimCertificate);
			this._panelCredentialsInput.Controls.Add(this._textBoxPassword);
			this._panelCredentialsInput.Controls.Add(this._textBoxUserName);
			this._panelCredentialsInput.Controls.Add(this.label1);
			this._panelCredentialsInput.Controls.Add(this._labelUserName);
			this._panelCredentialsInput.Controls.Add(this._labelPassword);
			this._panelCredentialsInput.Name = "_panelCredentialsInput";
			// 
			// _buttonReclaimCertificate
			// 
			resources.ApplyResources(this._buttonReclaimCertificate, "_buttonReclaimCertificate");
			this._buttonReclaimCertificate.Name = "_buttonReclaimCertificate";
			this._buttonReclaimCertificate.UseVisualStyleBackColor = true;
			this._buttonReclaimCertificate.Click += new System.EventHandler(this.RenewCertificateButtonClick);
			// 
			// _textBoxPassword
			// 
			resources.ApplyResources(this._textBoxPassword, "_textBoxPassword");
			this._textBoxPassword.Name = "_textBoxPassword";
			this._textBoxPassword.Click += new System.EventHandler(this.TextBoxPasswordClick);
			this._textBoxPassword.TextChanged += new System.EventHandler(this.TextBoxPasswordTextChanged);
			// 
			// _textBoxUserName
			// 
			resources.ApplyResources(this._textBoxUserName, "_textBoxUserName");
			this._textBoxUserName.Name = "_textBoxUserName";
			this._textBoxUserName.TextChanged += new System.EventHandler(this.TextBoxUserNameTextChanged);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// _labelUserName
			// 
			resources.ApplyResources(this._labelUserName, "_labelUserName");
			this._labelUserName.Name = "_labelUserName";
			// 
			// _labelPassword
			// 
			resources.ApplyResources(this._labelPassword, "_labelPassword");
			this._labelPassword.Name = "_labelPassword";
			// 
			// _checkBoxRegister
			// 
			resources.ApplyResources(this._checkBoxRegister, "_checkBoxRegister");
			this._checkBoxRegister.Name = "_checkBoxRegister";
			this._checkBoxRegister.UseVisualStyleBackColor = true;
			this._checkBoxRegister.CheckedChanged += new System.EventHandler(this.CheckBoxCredentialsChecked);
			// 
			// _errorProvider
			// 
			this._errorProvider.ContainerControl = this;
			// 
			// ConfigurationServiceCredentialsPage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._panelCredentialsInput);
			this.Controls.Add(this._checkBoxRegister);
			this.Name = "ConfigurationServiceCredentialsPage";
			this._panelCredentialsInput.ResumeLayout(false);
			this._panelCredentialsInput.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

        }
        #endregion

        #region Constructors

        /// <summary>
        /// A null configuration hides the reclaim-certificate button; a given configuration fills
        /// the fields from its stored values.
        /// </summary>
        public ConfigurationServiceCredentialsPage(IRepositoryConfiguration configuration = null)
        {
            InitializeComponent();
            LoadConfiguration(configuration);
        }
        #endregion

        #region Public Properties

        public bool UseAdminCredentials
        {
            get { return this._checkBoxRegister.Checked; }
        }

        public string CredentialsUserName
        {
            // Trimmed, so surrounding blanks never reach the configuration or the comparison.
            get { return this._textBoxUserName.Text.Trim(); }
        }

        public string CredentialsPassword
        {
            // Not trimmed, unlike the user name, and it may still be the placeholder if the user
            // never edited the box.
            get { return this._textBoxPassword.Text; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Writes nothing when CompareValues reports no difference. With the box checked it stores
        /// the entered credentials, and a rejected user name or password is shown as an error
        /// message rather than thrown. With the box unchecked it stores empty values to drop
        /// administration access.
        /// </summary>
        public void FillSettings(IRepositoryConfiguration configuration)
        {
            if (configuration != null)
            {
                if (!this.CompareValues(configuration))
                {
                    if (this.UseAdminCredentials)
                    {
                        try
                        {
                            configuration.SetAdministrationAccess(this.CredentialsUserName, this.CredentialsPassword);
                        }
                        catch (WrongUsernamePasswordException _e)
                        {
                            SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_WrongServiceCredentials, _e);
                        }
                    }
                    else
                    {
                        configuration.SetAdministrationAccess(string.Empty, string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// True only when the trimmed user name matches, the password was never edited, and the
        /// checkbox matches the configuration's access state. For example, stored user 'admin' with
        /// access, box text 'admin ' and an untouched password give true, so FillSettings skips the
        /// write. The configuration must not be null.
        /// </summary>
        public bool CompareValues(IRepositoryConfiguration configuration)
        {
            bool equal = (this.CredentialsUserName == configuration.AdminUserName);
            // no change if password field has not been changed
            equal = equal && (!this._passwordChanged);
            equal = equal && (this.UseAdminCredentials == configuration.HasAdministrationAccess);

            return equal;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Setting Checked fires CheckBoxCredentialsChecked, which enables the input panel to
        /// match. Setting the placeholder fires TextBoxPasswordTextChanged, but the text equals the
        /// placeholder, so the password is not marked changed.
        /// </summary>
        private void LoadConfiguration(IRepositoryConfiguration configuration)
        {
            if (configuration != null)
            {
                this._checkBoxRegister.Checked = configuration.HasAdministrationAccess;
                this._textBoxUserName.Text = configuration.AdminUserName;
                if (configuration.HasAdministrationAccess)
                {
                    this._textBoxPassword.Text = FiveStars;
                }
            }
            else
            {
                this._buttonReclaimCertificate.Visible = false;
                // Shrinks the page by the hidden button's height so no empty space is left.
                this.Height -= this._buttonReclaimCertificate.Height;
            }

        }

        /// <summary>
        /// The checks apply only when the checkbox is ticked, and the return value depends only on
        /// the user name: an empty or blank name sets an error mark and returns false.
        /// </summary>
        public bool ValidateInputs()
        {
            this._validUserName = true;

            if (this.UseAdminCredentials)
            {
                if (this._textBoxUserName.Text.Trim().Length == 0)
                {
                    this._validUserName = false;
                    this._errorProvider.SetError(this._textBoxUserName, Strings_Snapin_Forms.Error_FieldEmpty);
                }

                if (this._textBoxPassword.Text.Trim().Length == 0)
                {
                    this._errorProvider.SetError(this._textBoxUserName, Strings_Snapin_Forms.Error_FieldEmpty);
                }
            }

            if (!this._validUserName)
                return false;

            return true;
        }

        #endregion

        #region IWizardPage Members

        public int PreviousPage
        {
            get { return -1; }
        }

        public int NextPage
        {
			get { return -2; }
        }

        public bool ShowHelpButton
        {
            get { return false; }
        }

        public bool ShowFinishButton
        {
            get { return true; }
        }

        public string Caption
        {
			get { return Strings_Snapin_Forms.Label_AdministrationCredentials; }
        }

        public string Description
        {
			get { return Strings_Snapin_Forms.Label_EnterAdministrationCredentials; }
        }

        public string ErrorText
        {
            get { return string.Empty; }
        }

        public bool ErrorInBox
        {
            get { return true; }
        }

        public void OnHelp()
        {
        }

        /// <summary>
        /// Setting the controls here fires their change handlers, so any wizard password other than
        /// the placeholder marks the password as changed, and the checkbox enables or disables the
        /// panel.
        /// </summary>
        public void Activate(bool firstTime, object previousPageData)
        {
            this._wizardData = (previousPageData as ConfigurationCreateWizard.WizardData);
            if (this._wizardData != null)
            {
                this._checkBoxRegister.Checked = this._wizardData.UseCredentials;
                this._textBoxUserName.Text = this._wizardData.UserName;
                this._textBoxPassword.Text = this._wizardData.Password;
            }
        }

        /// <summary>
        /// Validation runs only when moving forward, so going back never blocks. On failure the
        /// wizard data is handed on unchanged. User name and password are stored only when the box
        /// is checked, so unticking keeps the earlier values in the wizard data.
        /// </summary>
        public bool Deactivate(bool advancing, out object nextPageData)
        {
            if (advancing)
            {
                if (!this.ValidateInputs())
                {
                    nextPageData = this._wizardData;
                    return false;
                }
            }

            if (this._wizardData != null)
            {
                this._wizardData.UseCredentials = this.UseAdminCredentials;
                if (this.UseAdminCredentials)
                {
                    this._wizardData.UserName = this.CredentialsUserName;
                    this._wizardData.Password = this.CredentialsPassword;
                }
            }

            nextPageData = this._wizardData;
            return true;
        }

        public void ForEachAction(object parameter, bool isActive)
        {

        }
        #endregion

        #region Event Handling Methods

        private void TextBoxUserNameTextChanged(object sender, System.EventArgs e)
        {
            if (!this._validUserName)
            {
                this._validUserName = true;
                this._errorProvider.SetError(this._textBoxUserName, string.Empty);
            }
        }

        /// <summary>
        /// Keeps the input panel usable only while the box is checked, and removes error marks from
        /// both boxes whenever the choice changes.
        /// </summary>
        private void CheckBoxCredentialsChecked(object sender, System.EventArgs e)
        {
            this._panelCredentialsInput.Enabled = this._checkBoxRegister.Checked;
            this._errorProvider.SetError(this._textBoxUserName, string.Empty);
            this._errorProvider.SetError(this._textBoxPassword, string.Empty);
        }

        private void TextBoxPasswordTextChanged(object sender, System.EventArgs e)
        {
            if (this._textBoxPassword.Text != FiveStars)
            {
                this._passwordChanged = true;
            }
        }

        private void TextBoxPasswordClick(object sender, System.EventArgs e)
        {
			// While the placeholder is untouched, a click selects all of it so that typing
			// replaces it instead of appending to it.
			if (!_passwordChanged)
			{
				this._textBoxPassword.SelectionStart = 0;
				this._textBoxPassword.SelectAll();
			}
        }

        private void RenewCertificateButtonClick(object sender, System.EventArgs e)
        {
            SnapinEnvironment.Singleton.Messages.Information(Strings_Snapin.Info_ReclaimCertificate);
            // Clearing the box fires TextBoxPasswordTextChanged with empty text, which marks the
            // password as changed, so FillSettings will write the newly typed password.
            this._textBoxPassword.Text = "";
            this._textBoxPassword.Select();
        }
        #endregion
    }
}
