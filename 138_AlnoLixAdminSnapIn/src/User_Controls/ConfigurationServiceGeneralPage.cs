/*
 * Lets the user enter or edit a service configuration's name, description and source URL, either
 * as a wizard page or as a control in the configuration properties form. The constructor sets the
 * mode from whether a configuration is passed in: null means Add, anything else means Edit.
 * ValidateInputs checks the fields and flags failures through the error provider; the two
 * TextChanged handlers clear a field's flag and error as soon as it is edited. In the wizard,
 * Activate copies the shared WizardData into the text boxes and Deactivate copies it back.
 */
using System;
using ZalneZa.Common.Extenders;
using System.Linq;
using System.Windows.Forms;
using QuateTo.Controls.Forms;
using AlnoLix.Admin.SnapIn.Forms;
using AlnoLix.Resource;
using AlnoLix.Tools.Configuration;

namespace AlnoLix.Admin.SnapIn.User_Controls
{
    internal partial class ConfigurationServiceGeneralPage : UserControl, IWizardPage, ConfigurationPropertiesForm.IConfigurationControl
    {
        #region Constructor

        /// <summary>
        /// The order matters: the mode must be set before InitializeControls reads it, controls
        /// must exist before they are enabled or hidden, and AlignControls must run after the
        /// title's visibility is decided. Setting the texts last raises TextChanged, but both flags
        /// are already true, so nothing is cleared.
        /// </summary>
        public ConfigurationServiceGeneralPage(IRepositoryConfiguration configuration = null)
        {
            _validUrl = true;
            _validServiceName = true;

            SetFormMode(configuration);
            InitializeComponent();
            InitializeControls();
            AlignControls();
            LoadConfiguration(configuration);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The name and source are trimmed here, so validation, comparison and wizard data all see
        /// the trimmed value; the description is returned as typed.
        /// </summary>
        public string ServiceName
        {
            get { return _textBoxName.Text.Trim(); }
        }

        public string ServiceDescription
        {
            get { return _textBoxDescription.Text; }
        }

        public string ServiceSource
        {
            get { return _textBoxUrl.Text.Trim(); }
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// Does nothing for null, and writes the raw text box contents rather than the trimmed
        /// properties.
        /// </summary>
        public void FillSettings(IRepositoryConfiguration configuration)
        {
            if (configuration != null)
            {
                configuration.Name = _textBoxName.Text;
                configuration.Description = _textBoxDescription.Text;
                configuration.Source = _textBoxUrl.Text;
            }
        }

        /// <summary>
        /// Name and source are compared trimmed, but the description is compared exactly.
        /// </summary>
        public bool CompareValues(IRepositoryConfiguration configuration)
        {
            return ServiceName == configuration.Name &&
                   ServiceDescription == configuration.Description &&
                   ServiceSource == configuration.Source;
        }

        /// <summary>
        /// Both flags are reset at the start, so the result depends only on this run; error texts
        /// from earlier runs stay until the handlers below clear them.
        /// </summary>
        public bool ValidateInputs()
        {
            _validUrl = true;
            _validServiceName = true;

            // Duplicate and URL-format checks run only in Add mode; in other modes only emptiness
            // is checked.
            if (_formMode == FormMode.Add)
            {
                // The comparison ignores case, so "Repo" clashes with an existing "REPO".
                if (DWCoreConfiguration.Singleton.ServiceConfigurations.Any(configuration => configuration.Name.ToUpperInvariant() == ServiceName.ToUpperInvariant()))
                {
                    _validServiceName = false;
                    _errorProvider.SetError(_textBoxName, Strings_Controls.Error_NameAlreadyExists);
                }

                try
                {
                    var url = new Uri(ServiceSource);

                    _validUrl = Uri.CheckSchemeName(url.Scheme);
                }
                catch
                {
                    _validUrl = false;
                }

                if (!_validUrl)
                {
                    _errorProvider.SetError(_textBoxUrl, Strings_Snapin_Forms.Error_NotValidURL.RFormat(ServiceSource));
                }

                // This runs even after a format failure, so a duplicate source replaces the format
                // error message on the URL box.
                if (DWCoreConfiguration.Singleton.ServiceConfigurations.Any(configuration => configuration.Source.ToUpperInvariant() == ServiceSource.ToUpperInvariant().ToUpperInvariant()))
                {
                    _validUrl = false;
                    _errorProvider.SetError(_textBoxUrl, Strings_Snapin_Forms.Error_ConfigurationSourceAlreadyExist.RFormat(ServiceSource));
                }
            }

            // Applies in every mode, and overwrites any duplicate-name message when the trimmed
            // name is empty.
            if (ServiceName.Length == 0)
            {
                _validServiceName = false;
                _errorProvider.SetError(_textBoxName, Strings_Snapin_Forms.Error_FieldEmpty);
            }

            if (ServiceSource.Length == 0)
            {
                _validUrl = false;
                _errorProvider.SetError(_textBoxUrl, Strings_Snapin_Forms.Error_FieldEmpty);
            }
            if (!_validUrl || !_validServiceName) return false;

            return true;
        }

        #endregion

        #region Private Functions

        private void SetFormMode(IRepositoryConfiguration configuration)
        {
            _formMode = (configuration == null) ? FormMode.Add : FormMode.Edit;
        }

        private void InitializeControls()
        {
            switch (_formMode)
            {
                case FormMode.Add:
                    _textBoxName.Enabled = true;
                    _textBoxDescription.Enabled = true;
                    _textBoxUrl.Enabled = true;
                    break;
                case FormMode.Edit:
                    _textBoxName.Enabled = true;
                    _textBoxDescription.Enabled = true;
                    _textBoxUrl.Enabled = false;
                    _labelTitle.Visible = false;
                    break;
                case FormMode.View:
                    _textBoxName.Enabled = false;
                    _textBoxDescription.Enabled = false;
                    _textBoxUrl.Enabled = false;
                    _labelTitle.Visible = false;
                    break;
            }

            // Limits come from the snap-in environment, and the URL box has no limit set here.
            _textBoxName.MaxLength = SnapinEnvironment.Singleton.NameMaxLength;
            _textBoxDescription.MaxLength = SnapinEnvironment.Singleton.DescriptionMaxLength;
        }

        private void AlignControls()
        {
            // Example: title at top 10 and panel at top 40 gives diff 30, so the panel moves to 10
            // and the control shrinks by 30 pixels.
            if (!_labelTitle.Visible)
            {
                var diff = _panelInputs.Top - _labelTitle.Top;
                _panelInputs.Top -= diff;
                Height -= diff;
            }
        }

        private void LoadConfiguration(IRepositoryConfiguration configuration)
        {
            if (configuration != null)
            {
                _textBoxName.Text = configuration.Name;
                _textBoxDescription.Text = configuration.Description;
                _textBoxUrl.Text = configuration.Source;
            }
        }

        #endregion

        #region IWizardPage Members

        /// <summary>
        /// Needs Activate to have received WizardData first, or reading this throws
        /// NullReferenceException.
        /// </summary>
        public int PreviousPage { get { return _wizardData.SelectTypeIndex; } }
        /// <summary>
        /// Returns -1 and shows Finish, so this page is used as the wizard's final step.
        /// </summary>
        public int NextPage { get { return -1; } }
        public bool ShowHelpButton { get { return false; } }
        public bool ShowFinishButton { get { return true; } }
        public string Caption { get { return Strings_Snapin_Forms.Label_ServiceConfigurationSettings; } }
        public string Description { get { return Strings_Snapin_Forms.Label_EnterServiceSettings; } }
        public string ErrorText { get { return string.Empty; } }
        public bool ErrorInBox { get { return true; } }
        public void OnHelp()
        {
        }

        public void Activate(bool firstTime, object previousPageData)
        {
            // If the data is not WizardData, _wizardData becomes null and the text boxes keep
            // their current contents.
            _wizardData = previousPageData as Forms.ConfigurationCreateWizard.WizardData;
            if (_wizardData != null)
            {
                _textBoxName.Text = _wizardData.Name;
                _textBoxDescription.Text = _wizardData.Description;
                _textBoxUrl.Text = _wizardData.Source;
            }
        }

        public bool Deactivate(bool advancing, out object nextPageData)
        {
            // Only moving forward is validated; going back skips validation but still stores the
            // current values so Activate can restore them when the user returns.
            if (advancing && !ValidateInputs())
            {
                nextPageData = _wizardData;
                return false;
            }
            if (_wizardData != null)
            {
                _wizardData.Name = ServiceName;
                _wizardData.Description = ServiceDescription;
                _wizardData.Source = ServiceSource;
            }

            nextPageData = _wizardData;
            return true;
        }

        public void ForEachAction(object parameter, bool isActive)
        {
        }
        #endregion

        #region Event Handlers

        private enum FormMode
        {
            Add,
            View,
            Edit,
        }

        /// <summary>
        /// Clears the name error on the first edit after a failed validation; later edits find the
        /// flag already true and do nothing.
        /// </summary>
        private void TextBoxNameTextChanged(object sender, EventArgs e)
        {
            if (!_validServiceName)
            {
                _validServiceName = true;
                _errorProvider.SetError(_textBoxName, string.Empty);
            }
        }

        private void TextBoxUrlTextChanged(object sender, EventArgs e)
        {
            if (!_validUrl)
            {
                _validUrl = true;
                _errorProvider.SetError(_textBoxUrl, string.Empty);
            }
        }

        #endregion
    }
}
