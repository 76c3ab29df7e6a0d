using QuateTo.Controls.Forms;
using AlnoLix.Admin.SnapIn.User_Controls;
using AlnoLix.Tools.Configuration;

namespace AlnoLix.Admin.SnapIn.Forms
{
    /// <summary>
    /// The wizard that adds a configuration source: the type page, then either the service pages
    /// (general, credentials) or the enterprise page. The pages share one WizardData.
    /// </summary>
    public class ConfigurationCreateWizard : WizardForm
    {
        /// <summary>
        /// What the pages enter, and the page indices they branch to.
        /// </summary>
        public class WizardData
        {
            public WizardData()
            {
                ConfigurationType = ConfigurationScope.Service;
                SetDefaultValues();
            }

            public ConfigurationScope ConfigurationType { get; set; }
            public string Name { get; set; }
            public string Description { get; set; }
            public string Source { get; set; }
            public bool OverwriteConfigFiles { get; set; }
            public bool UseCredentials { get; set; }
            public string UserName { get; set; }
            public string Password { get; set; }

            public int SelectTypeIndex { get { return 0; } }
            public int ServiceStartIndex { get { return 1; } }
            public int EnterpriseStartIndex { get { return 3; } }

            /// <summary>Clears what was entered for the other configuration type.</summary>
            public void SetDefaultValues()
            {
                Name = string.Empty;
                Description = string.Empty;
                Source = string.Empty;
                OverwriteConfigFiles = false;
                UseCredentials = false;
                UserName = string.Empty;
                Password = string.Empty;
            }
        }

        private WizardData _wizardData = new WizardData();

        public ConfigurationCreateWizard()
        {
            Text = Resource.Strings_Snapin_Forms.Label_ConfigurationSourceType;
            AddPage(new ConfigurationTypePage(ref _wizardData));
            AddPage(new ConfigurationServiceGeneralPage());
            AddPage(new ConfigurationServiceCredentialsPage());
            AddPage(new ConfigurationEnterpriseGeneralPage());
        }

        public WizardData ConfigurationData
        {
            get { return _wizardData; }
        }
    }
}
