using System;
using System.Windows.Forms;
using Dorveren.ElmeRio.ADFSConfigurationTool.Utils;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Administration.Claims;

namespace Dorveren.CompanyOn.ADFSConfigurationTool
{
    /// <summary>
    /// Adds an end point to a token issuer: the realm a web application asks the issuer for. The web
    /// application is picked from the farm's claims web applications (or given, for an orphan application).
    /// </summary>
    public partial class FrmNewEndPoint : Form
    {
        public FrmNewEndPoint()
            : this(string.Empty)
        {
        }

        public FrmNewEndPoint(string webAppToAdd)
        {
            InitializeComponent();
            foreach (SPWebApplication webApp in SPWebService.ContentService.WebApplications)
            {
                if (webApp.UseClaimsAuthentication)
                {
                    cmbWebApplication.Items.Add(webApp.GetResponseUri(SPUrlZone.Default).AbsoluteUri);
                }
            }
            cmbWebApplication.Text = webAppToAdd;
        }

        public string TokenIssuerName { get; set; }

        public SPSecurityTokenServiceManager LocalServiceManager { get; set; }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(cmbWebApplication.Text) || string.IsNullOrEmpty(txtRealm.Text))
                {
                    MessageBox.Show(Externalization.GetExternalizedData("msgEndPointRequired", "Enter the web application and the realm."),
                        Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                SPTrustedLoginProvider tokenIssuer = LocalServiceManager.TrustedLoginProviders[TokenIssuerName];
                tokenIssuer.ProviderRealms.Add(new Uri(cmbWebApplication.Text), txtRealm.Text.Trim());
                tokenIssuer.Update(true);
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                DorverenException.ShowDorverenException(ex, Externalization.GetExternalizedData("errorAddingNewEndPoint", "Error occurred while adding a new end point."));
            }
        }
    }

    /// <summary>The end point dialog of the manual mode: the web application URL is typed rather than picked.</summary>
    public class FrmNewEndPointManual : FrmNewEndPoint
    {
        public FrmNewEndPointManual()
            : this(string.Empty)
        {
        }

        public FrmNewEndPointManual(string webAppToAdd)
            : base(webAppToAdd)
        {
            cmbWebApplication.DropDownStyle = ComboBoxStyle.Simple;
        }
    }
}
