using System;
using ZalneZa.Common.Extenders;
using System.Windows.Forms;
using System.IO;
using System.Linq;

using QuateTo.Resources;
using QuateTo.Controls;
using QuateTo.Controls.Forms;
using AlnoLix.Tools.Configuration;
using AlnoLix.Resource;
using QuateTo.Tools;
using AlnoLix.Admin.SnapIn.Forms;

namespace AlnoLix.Admin.SnapIn.User_Controls
{
    internal partial class ConfigurationEnterpriseGeneralPage : UserControl, IWizardPage, ConfigurationPropertiesForm.IConfigurationControl
    {
        #region Member Fields
        private FormMode _formMode;
        /// <summary>
        /// These flags record that an error is showing on the control, so the TextChanged handlers
        /// clear it only once.
        /// </summary>
        private bool _validName;
        private bool _validPath;
        private ConfigurationCreateWizard.WizardData _wizardData;
        private enum FormMode { Add, View, Edit }
        #endregion

        #region Constructors, overrides
        /// <summary>
        /// Creates a new Default constructor that starts everything up; creates controls on the Form
        /// </summary>
        public ConfigurationEnterpriseGeneralPage(IRepositoryConfiguration configuration = null)
        {
            // Initialize
            _validName = true;
            _validPath = true;
            // Runs before InitializeControls, which reads _formMode. The valid flags are set
            // before InitializeComponent wires TextChanged, so loading the text below raises no
            // errors.
            SetFormMode(configuration);

            InitializeComponent();
            InitializeControls();
            // Must follow InitializeControls, which hides _labelTitle in Edit and View modes.
            AlignControls();
            LoadConfiguration(configuration);
        }
        #endregion

        #region Properties
        public string EnterpriseName
        {
            get { return _textBoxName.Text; }
        }

        public string EnterpriseDescription
        {
            get { return _textBoxDescription.Text; }
        }

        public string EnterpriseSource
        {
            // Only the source is trimmed. Name and description are returned as typed.
            get { return _textBoxLocation.Text.Trim(); }
        }

        public bool EnterpriseOverwrite
        {
            get { return _checkBoxOverwrite.Checked; }
        }
        #endregion

        #region Methods
        private void SetFormMode(IRepositoryConfiguration configuration)
        {
            // A null configuration means a new entry. Otherwise the access right decides between
            // editable and read-only.
            if (configuration == null)
                _formMode = FormMode.Add;
            else
                _formMode = configuration.HasAdministrationAccess ? FormMode.Edit : FormMode.View;
        }

        public void FillSettings(IRepositoryConfiguration configuration)
        {
            if (configuration != null)
            {
                configuration.Name = _textBoxName.Text;
                configuration.Description = _textBoxDescription.Text;
                configuration.Source = _textBoxLocation.Text;
            }
        }

        public bool CompareValues(IRepositoryConfiguration configuration)
        {
            // configuration must not be null. These comparisons are case-sensitive, unlike the
            // uniqueness checks in ValidateInputs.
            return EnterpriseName == configuration.Name &&
                EnterpriseDescription == configuration.Description &&
                EnterpriseSource == configuration.Source;
        }

        /// <summary>
        /// Returns false if any check fails. Each failure clears its flag and puts a message on the
        /// control. Format and uniqueness are only checked in Add mode.
        /// </summary>
        public bool ValidateInputs()
        {
            // Initialize
            _validName = true;
            _validPath = true;


            if (_formMode == FormMode.Add)
            {
                // Check for uniqueness of the name
                if (DWCoreConfiguration.Singleton.EnterpriseConfigurations.Any(configuration => configuration.Name.ToUpperInvariant() == EnterpriseName.ToUpperInvariant()))
                {
                    _validName = false;
                    _errorProvider.SetError(_textBoxName, Strings_Controls.Error_NameAlreadyExists);
                }

                // Validate path
                try
                {
                    // Called only for its exception on a malformed path, such as invalid
                    // characters or excessive length. The result is discarded.
                    Path.GetDirectoryName(EnterpriseSource);
                }
                catch
                {
                    _validPath = false;
                    _errorProvider.SetError(_buttonBrowseFolder, Strings_Snapin_Forms.Error_InvalidSourcePathFormat.RFormat(EnterpriseSource));
                }
                // Check for uniqueness of the source
                if (DWCoreConfiguration.Singleton.EnterpriseConfigurations.Any(configuration => configuration.Source.ToUpperInvariant() == EnterpriseSource.ToUpperInvariant()))
                {
                    _validPath = false;
                    _errorProvider.SetError(_buttonBrowseFolder, Strings_Snapin_Forms.Error_ConfigurationSourceAlreadyExist);
                }
            }

            // Not trimmed, so a name of spaces passes. A source of spaces is trimmed to empty and
            // fails.
            if (EnterpriseName.Length == 0)
            {
                _validName = false;
                _errorProvider.SetError(_textBoxName, Strings_Snapin_Forms.Error_FieldEmpty);
            }

            if (EnterpriseSource.Length == 0)
            {
                _validPath = false;
                _errorProvider.SetError(_buttonBrowseFolder, Strings_Snapin_Forms.Error_FieldEmpty);
            }

            if (!(_validName && _validPath))
                return false;
            return true;
        }
        #endregion

        #region Helper Methods
        private void InitializeControls()
        {
            _buttonBrowseFolder.Image = ImageManager.Singleton.GetImage(Images.Browse16);

            switch (_formMode)
            {
                case FormMode.Add:
                    _textBoxName.Enabled = true;
                    _textBoxDescription.Enabled = true;
                    _textBoxLocation.Enabled = true;
                    _buttonBrowseFolder.Enabled = true;
                    _checkBoxOverwrite.Enabled = true;
                    _checkBoxOverwrite.Visible = true;
                    break;
                case FormMode.Edit:
                    _textBoxName.Enabled = true;
                    _textBoxDescription.Enabled = true;
                    _textBoxLocation.Enabled = false;
                    _buttonBrowseFolder.Enabled = false;
                    _checkBoxOverwrite.Enabled = false;
                    _checkBoxOverwrite.Visible = false;
                    _labelTitle.Visible = false;
                    break;
                case FormMode.View:
                    _textBoxName.Enabled = false;
                    _textBoxDescription.Enabled = false;
                    _textBoxLocation.Enabled = false;
                    _buttonBrowseFolder.Enabled = false;
                    _checkBoxOverwrite.Enabled = false;
                    _checkBoxOverwrite.Visible = false;
                    _labelTitle.Visible = false;
                    break;
            }

            _textBoxName.MaxLength = SnapinEnvironment.Singleton.NameMaxLength;
            _textBoxDescription.MaxLength = SnapinEnvironment.Singleton.DescriptionMaxLength;
        }

        /// <summary>
        /// Aligns controls for edit configuration page
        /// </summary>
        private void AlignControls()
        {
            if (!_labelTitle.Visible)
            {
                // Hide _labelTitle and move all inputs to top
                int margin = _panelInputs.Top - _labelTitle.Top;
                // Moves the inputs up to where the title was and shrinks the control by the same
                // amount. For example, title at 10 and panel at 40 gives a margin of 30.
                _panelInputs.Top -= margin;
                Height -= margin;
            }
        }

        private void LoadConfiguration(IRepositoryConfiguration configuration)
        {
            if (configuration != null)
            {
                _textBoxName.Text = configuration.Name;
                _textBoxDescription.Text = configuration.Description;
                _textBoxLocation.Text = configuration.Source;
            }
        }
        #endregion

        #region IWizardPage implementation
        /// <summary>
        /// The index of the page to return to next, an index of -1 indicates that 
        /// the previous page is the previous visited page this one, while an index of -2 indicates that there is no more previous pages.
        /// </summary>
        public int PreviousPage
        {
            // Depends on _wizardData, which is set only when Activate receives WizardData.
            get { return _wizardData.SelectTypeIndex; }
        }

        /// <summary>
        /// The index of the page to advance to next, an index of -1 indicates that the next page is the index often the pages,
        /// while an index of -2 indicates that there is no more pages
        /// </summary>
        public int NextPage
        {
            // -2 means there are no further pages, so this page finishes the wizard.
            get { return -2; }
        }

        /// <summary>
        /// Indicates wheter to show the help button
        /// </summary>
        public bool ShowHelpButton
        {
            get { return false; }
        }

        /// <summary>
        /// Indicates wheter to show the finish button instead of the next button
        /// </summary>
        public bool ShowFinishButton
        {
            get { return true; }
        }

        /// <summary>
        /// The caption of the page
        /// </summary>
        public string Caption
        {
            get { return Strings_Snapin_Forms.Label_EnterpriseConfigurationSettings; }
        }

        /// <summary>
        /// The description of the page
        /// </summary>
        public string Description
        {
            get { return Strings_Snapin_Forms.Label_EnterEnterpriseSettings; }
        }

        /// <summary>
        /// The error text that is to be showed
        /// </summary>
        public string ErrorText
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Indicates wheter to show the errors in the description area or on a floating tooltip
        /// </summary>
        public bool ErrorInBox
        {
            get { return true; }
        }

        /// <summary>
        /// Called when the help button has been pressed
        /// </summary>
        public void OnHelp()
        {
        }

        /// <summary>
        /// The page has been activated
        /// </summary>
        public void Activate(bool firstTime, object previousPageData)
        {
            // Any other data gives null, and the fields keep what LoadConfiguration put in them.
            _wizardData = previousPageData as ConfigurationCreateWizard.WizardData;
            if (_wizardData != null)
            {
                _textBoxName.Text = _wizardData.Name;
                _textBoxDescription.Text = _wizardData.Description;
                _textBoxLocation.Text = _wizardData.Source;
                _checkBoxOverwrite.Checked = _wizardData.OverwriteConfigFiles;
            }
        }

        /// <summary>
        /// The page has been deactivated
        /// </summary>
        public bool Deactivate(bool advancing, out object nextPageData)
        {
            // Only checked when advancing. Going back still stores the values below, so they
            // reappear when this page is activated again.
            if (advancing)
            {
                if (!ValidateInputs())
                {
                    nextPageData = _wizardData;
                    // Returning false keeps the wizard on this page while the errors are shown.
                    return false;
                }
            }
            
            if(_wizardData != null)
            {
                _wizardData.Name = EnterpriseName;
                _wizardData.Description = EnterpriseDescription;
                _wizardData.Source = EnterpriseSource;
                _wizardData.OverwriteConfigFiles = EnterpriseOverwrite;
            }
            
            nextPageData = _wizardData; // Return the data to pass on to the next page

            return true;
        }

        /// <summary>
        /// Executes each action in the tasklist
        /// </summary>
        /// <param name="isActive">Indicates wheter the form is active or not</param>
        public void ForEachAction(object parameter, bool isActive)
        {
        }

        #endregion

        #region Event Handlers
        private void ButtonBrowseFolderClick(object sender, EventArgs e)
        {
            string sourcePath = FolderBrowser.ShowFolders(StringResource.Singleton.GetString("Cap_Specify_Folder"), BrowserFolders.MyComputer, BrowserStyles.ShowNewFolder);

            // A cancelled dialog gives an empty result and leaves the current text unchanged.
            if (!string.IsNullOrEmpty(sourcePath))
            {
                _textBoxLocation.Text = sourcePath;
            }
        }

        private void TextBoxNameTextChanged(object sender, EventArgs e)
        {
            // The first edit after a failed validation removes the error. Every check runs again
            // on the next ValidateInputs.
            if (!_validName)
            {
                _validName = true;
                _errorProvider.SetError(_textBoxName, string.Empty);
            }
        }

        private void TextBoxLocationTextChanged(object sender, EventArgs e)
        {
            if (!_validPath)
            {
                _validPath = true;
                _errorProvider.SetError(_buttonBrowseFolder, string.Empty);
            }
        }
        #endregion
    }
}
