/*
 * Shows a dialog that loads database settings into its pane when built and saves them only if the
 * dialog closes with OK. The help button opens the configuration help topic.
 */
using System;
using System.Windows.Forms;
using EltaNor.Common;
using QuateTo.Controls;

namespace EltaNor.Forms.Settings
{
    public partial class SimpleSettingsForm : Form
    {
        readonly IApplicationConnection _applicationConnection;
        public SimpleSettingsForm(IApplicationConnection applicationConnection)
        {
            _applicationConnection = applicationConnection;
            // This must come first because it creates databasePaneControl, and the connection must
            // be set before LoadSettings.
            InitializeComponent();
            databasePaneControl.ApplicationConnection = _applicationConnection;
            databasePaneControl.LoadSettings();
            new QuateTo.Controls.FormsManager(this, applicationConnection.Parent.ApplicationInfo.RegistryRoot + applicationConnection.Parent.ApplicationInfo.ShortVersion);
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // OK comes from bOk or Enter through AcceptButton; any other result closes without
            // saving.
            if (DialogResult == DialogResult.OK)
            {
                databasePaneControl.SaveSettings();
            }
        }


        private void OnHelpClick(object sender, EventArgs e)
        {
            _applicationConnection.Parent.ApplicationHelp.Open(HelpIDs.HIDC_OPTIONSCONFIGURATION);
        }
    }
}
