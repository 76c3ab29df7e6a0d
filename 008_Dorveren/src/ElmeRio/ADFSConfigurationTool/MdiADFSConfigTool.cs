using System;
using System.Windows.Forms;
using Dorveren.CompanyOn.ADFSConfigurationTool;
using Dorveren.ElmeRio.ADFSConfigurationTool.Utils;

namespace Dorveren.ElmeRio.ADFSConfigurationTool
{
    /// <summary>
    /// The tool's main window: it holds the existing-configuration window of the farm's token issuers,
    /// opened in the advanced mode at start, or in the manual mode from the menu.
    /// </summary>
    public partial class MdiADFSConfigTool : Form
    {
        public const string ADVANCED_MODE = "Advanced";

        public MdiADFSConfigTool()
        {
            InitializeComponent();
        }

        private void MdiADFSConfigTool_Load(object sender, EventArgs e)
        {
            ShowExistingConfigs(ADVANCED_MODE);
        }

        private void AdvancedMenuItem_Click(object sender, EventArgs e)
        {
            ShowExistingConfigs(ADVANCED_MODE);
        }

        private void ManualMenuItem_Click(object sender, EventArgs e)
        {
            ShowExistingConfigs(FrmADFSExistingConfigs.MANUAL_MODE);
        }

        private void ShowExistingConfigs(string mode)
        {
            try
            {
                FrmADFSExistingConfigs existingConfigs = new FrmADFSExistingConfigs(mode);
                existingConfigs.MdiParent = this;
                existingConfigs.WindowState = FormWindowState.Maximized;
                existingConfigs.Show();
            }
            catch (Exception ex)
            {
                DorverenException.ShowDorverenException(ex);
            }
        }
    }
}
