/*
 * Shows the properties of one repository configuration in a dialog whose pages implement
 * IConfigurationControl. An Enterprise configuration gets one page in the panel, and a Service
 * configuration gets general and credentials tabs. On load the dialog grows to fit its tallest
 * page, and OK closes it only when every page validates. SaveConfiguration writes the page values
 * back and saves only if some page reports a difference from the configuration.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AlnoLix.Admin.SnapIn.User_Controls;
using AlnoLix.Resource;
using AlnoLix.Tools.Configuration;
using System.Linq;

namespace AlnoLix.Admin.SnapIn.Forms
{
    public partial class ConfigurationPropertiesForm : Form
    {
        /// <summary>
        /// Every page meets this contract: ValidateInputs checks its fields and FillSettings copies
        /// them into the configuration. SaveConfiguration treats a true CompareValues from every
        /// page as nothing to save.
        /// </summary>
        public interface IConfigurationControl
        {
            bool ValidateInputs();

            void FillSettings(IRepositoryConfiguration configuration);

            bool CompareValues(IRepositoryConfiguration configuration);
        }

        private readonly IRepositoryConfiguration _configuration;
        private TabControl _tabControl;

        public ConfigurationPropertiesForm(IRepositoryConfiguration configuration)
        {
            _configuration = configuration;
            // InitializeComponent must run first because the two later calls use the designer's
            // title text and _panelProperties.
            InitializeComponent();
            InitializeControls();
            InitializeTabs(configuration.Type);
        }

        public void SaveConfiguration()
        {
            // Returns early when all pages match, so an unchanged dialog never calls Save.
            if (CompareValues())
            {
                return;
            }

            foreach (var configurationControl in ConfigurationPages)
            {
                configurationControl.FillSettings(_configuration);
            }
            // Only NoAdministrationAccessToRegistrationServiceException is dropped; any other
            // exception from Save reaches the caller.
            try
            {
                _configuration.Save();
            }
            catch (NoAdministrationAccessToRegistrationServiceException)
            {
            }
        }

        private void InitializeControls()
        {
            // Appends the configuration name to the designer title; for example, "Properties" and
            // "Main" give "Properties - Main".
            Text = string.Format("{0} - {1}", Text, _configuration.Name);
        }

        /// <summary>
        /// An Enterprise scope puts one page directly in the panel and leaves _tabControl null. A
        /// Service scope creates two tabs. ConfigurationPages and ResizeDialog tell the two layouts
        /// apart by whether _tabControl is null.
        /// </summary>
        private void InitializeTabs(ConfigurationScope configType)
        {
            // Only these two scopes add a page; ConfigurationPages expects one as the panel's
            // first control when _tabControl is null.
            switch (configType)
            {
                case ConfigurationScope.Enterprise:
                    var configurationControl = new ConfigurationEnterpriseGeneralPage(_configuration);
                    _panelProperties.Controls.Add(configurationControl);
                    break;
                case ConfigurationScope.Service:
                    _tabControl = new TabControl()
                    {
                        Dock = DockStyle.Fill
                    };
                    _panelProperties.Controls.Add(_tabControl);

                    // Make the TabControl visible so that the first tab will be already visible
                    _tabControl.Visible = true;

                    // Tab order matters because ValidateInputs selects a tab by the position of
                    // the failing page: 0 for general, 1 for credentials.
                    _tabControl.TabPages.Add(Strings_Snapin_Forms.Label_General);
                    _tabControl.TabPages.Add(Strings_Snapin_Forms.Label_Credentials);

                    var generalPage = new ConfigurationServiceGeneralPage(_configuration);
                    var credentialsPage = new ConfigurationServiceCredentialsPage(_configuration);

                    _tabControl.TabPages[0].Controls.Add(generalPage);
                    _tabControl.TabPages[1].Controls.Add(credentialsPage);
                    break;
            }
        }

        private void ResizeDialog()
        {
            // The standard height is the bottom of the space a page gets, either the panel or the
            // first tab page. Each page's bottom is read before it is docked to fill, since
            // docking changes its size.
            var standardHeight = _tabControl == null
                                     ? _panelProperties.DisplayRectangle.Bottom
                                     : _tabControl.TabPages[0].DisplayRectangle.Bottom;
            var maxHeight = Int32.MinValue;
            // ermittle maximale höhe
            foreach (var configurationControl in ConfigurationPages)
            {
                var userControl = configurationControl as UserControl;
                if (userControl != null)
                {
                    if (userControl.DisplayRectangle.Bottom > maxHeight)
                    {
                        maxHeight = userControl.DisplayRectangle.Bottom;
                    }
                    userControl.Dock = DockStyle.Fill;
                }
            }
            // ermittel differenz standart - maximalhöhe
            {
                // vergrößer höhe mit differenz wenn differenz positiv
                var heightDif = (maxHeight - standardHeight);
                // The dialog grows only when the tallest page is taller; for example, standard 300
                // and tallest 360 add 60. With no UserControl pages, maxHeight stays
                // Int32.MinValue and nothing grows.
                if (heightDif > 0)
                {
                    Height = Height + heightDif;
                }
                // The current size becomes the minimum and the height is fixed, so the user can
                // only widen the dialog.
                MinimumSize = Size;
                MaximumSize = new System.Drawing.Size(Int32.MaxValue, Size.Height);
            }
        }

        private bool ValidateInputs()
        {
            var allControlsAreValid = true;
            var invalidTabIndex = -1;

            int idx = 0;

            foreach (var configurationControl in ConfigurationPages)
            {
                // The && short-circuits, so pages after the first invalid one are not validated;
                // invalidTabIndex records that first page.
                allControlsAreValid = allControlsAreValid && configurationControl.ValidateInputs();

                if (!allControlsAreValid && invalidTabIndex == -1)
                {
                    invalidTabIndex = idx;
                }

                idx++;
            }

            // In the single-page layout there is no tab to select.
            if (!allControlsAreValid && _tabControl != null)
            {
                _tabControl.SelectTab(invalidTabIndex);
            }

            return allControlsAreValid;
        }

        private bool CompareValues()
        {
            // True only when every page matches; Aggregate's && stops calling CompareValues after
            // the first false.
            return ConfigurationPages.Aggregate(true, (current, control) => current && control.CompareValues(_configuration));
        }

        #region Properties

        /// <summary>
        /// Rebuilt on each access from the first control of each tab page in tab order, or of the
        /// panel. A control that does not implement the interface gives a null entry.
        /// </summary>
        private IEnumerable<IConfigurationControl> ConfigurationPages
        {
            get
            {
                var items = new List<IConfigurationControl>();

                if (_tabControl != null)
                {
                    items.AddRange(_tabControl.TabPages.Cast<TabPage>().Select(tabPage => tabPage.Controls[0] as IConfigurationControl));
                }
                else
                {
                    items.Add(_panelProperties.Controls[0] as IConfigurationControl);
                }

                return items;
            }
        }

        #endregion

        #region Event Handlers

        private void ButtonOkClick(object sender, EventArgs e)
        {
            // The OK button has no DialogResult of its own, so the dialog stays open until all
            // pages validate.
            if (ValidateInputs())
            {
                DialogResult = DialogResult.OK;
            }
        }

        private void ConfigurationPropertiesFormLoad(object sender, EventArgs e)
        {
            // Runs on Load, after the constructor has added the pages.
            ResizeDialog();
        }

        #endregion
    }
}
