/*
 * Drives the configuration window. On load it looks up the collaboration site through AuthControl
 * and keeps its AppInfo, which every later step reads and fills. The Configure button stays
 * disabled until that lookup succeeds. It then hands the AppInfo and this form to
 * ApplicationConfig for Windows or ADFS setup. For ADFS, it first asks the configuration service
 * at the entered URL for the token issuer and the signing certificate's thumbprint. Progress and
 * errors go to the read-only output box.
 */
namespace Dorveren.IFS.Social.Configuration
{
    using System;
    using System.Security.Cryptography.X509Certificates;
    using System.ServiceModel;
    using System.Windows.Forms;

    /// <summary>
    /// The tool's window: it finds the Dorveren Social site in IIS, shows its authentication, and
    /// configures it for ADFS (through the IFS configuration service at the given URL) or for Windows
    /// authentication, writing each step to the output box.
    /// </summary>
    public partial class MainForm : Form
    {
        private AppInfo appInfo;

        public MainForm()
        {
            InitializeComponent();
        }

        public void AddToOutputWindow(string text)
        {
            // A line break is appended after the text, so each call shows as one line in the box.
            txtOutput.AppendText(text + Environment.NewLine);
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            AddToOutputWindow("Looking for the Dorveren Social site '" + Constants.CollaborationSiteName + "' in IIS...");
            try
            {
                if (AuthControl.CheckIfCollaborationEngineExists())
                {
                    appInfo = AuthControl.GetCollaborationSiteInfo();
                }
            }
            catch (Exception ex)
            {
                AddToOutputWindow("Error:" + ex.Message);
            }
            // This covers both a missing site and a failed lookup, since appInfo stays null in
            // either case, and Configure then stays disabled.
            if (appInfo == null)
            {
                AddToOutputWindow("Error:Dorveren Social Site was not found.");
                return;
            }
            AddToOutputWindow("Found " + appInfo.HostName + ":" + appInfo.Port + " using " + appInfo.AuthType + " authentication.");
            // Preselects the site's current authentication mode.
            rdoADFS.Checked = appInfo.AuthType == "ADFS";
            rdoWindows.Checked = !rdoADFS.Checked;
            txtIfsUrl.Text = AuthControl.GetIFSUrlIfAvailable();
            btnConfigure.Enabled = true;
        }

        private void btnConfigure_Click(object sender, EventArgs e)
        {
            if (rdoWindows.Checked)
            {
                ApplicationConfig.AddWindowsConfiguration(appInfo, this);
                return;
            }
            try
            {
                AddToOutputWindow("Reading the ADFS settings from Dorveren Federation Services...");
                // AppInfo is filled in order: URL, client, issuer, thumbprint. Each step needs the
                // one before, and any failure returns before AddADFSConfiguration runs.
                appInfo.ifsUrl = txtIfsUrl.Text;
                appInfo.ifsClient = new ConfigurationServiceClient(ApplicationConfig.GetWSBindingConfig(), new EndpointAddress(appInfo.ifsUrl));
                appInfo.Issuer = appInfo.ifsClient.GetTokenIssuerURL();
                appInfo.trustedIssuerUrl = appInfo.Issuer;
                // The service returns the certificate as Base64 text; only the thumbprint of the
                // decoded certificate is kept.
                appInfo.Thumbprint = new X509Certificate2(Convert.FromBase64String(appInfo.ifsClient.GetADFSSigningCertificate(false))).Thumbprint;
            }
            catch (Exception ex)
            {
                AddToOutputWindow("Error:" + ex.Message);
                return;
            }
            ApplicationConfig.AddADFSConfiguration(appInfo, this);
        }
    }
}
