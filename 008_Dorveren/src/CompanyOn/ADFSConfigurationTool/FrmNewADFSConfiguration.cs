using System;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Dorveren.ElmeRio.ADFSConfigurationTool.Utils;
using Microsoft.SharePoint.Administration.Claims;

namespace Dorveren.CompanyOn.ADFSConfigurationTool
{
    /// <summary>
    /// Configures a new ADFS token issuer in the farm from its sign-in URL, default realm and token-signing
    /// certificate; the farm's first issuer also registers the certificate as a trusted root authority.
    /// The issuer identifies users by their e-mail address.
    /// </summary>
    public partial class FrmNewADFSConfiguration : Form
    {
        private const string EMAIL_CLAIM = "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/emailaddress";

        public FrmNewADFSConfiguration()
        {
            InitializeComponent();
        }

        public bool IsFirstTokenIssuer { get; set; }

        public string TokenIssuerName
        {
            get { return txtTokenIssuerName.Text; }
            set { txtTokenIssuerName.Text = value; }
        }

        public string TokenIssuerDescription
        {
            get { return txtTokenIssuerDescription.Text; }
            set { txtTokenIssuerDescription.Text = value; }
        }

        public string TrustedRootAuthorityName
        {
            get { return txtTrustedRootAuthorityName.Text; }
            set { txtTrustedRootAuthorityName.Text = value; }
        }

        /// <summary>Adds the token issuer; false, with the reason shown, when it cannot.</summary>
        protected virtual bool SaveConfiguration()
        {
            SPSecurityTokenServiceManager manager = SPSecurityTokenServiceManager.Local;
            X509Certificate2 signingCertificate = new X509Certificate2(txtSigningCertificate.Text);
            if (IsFirstTokenIssuer)
            {
                manager.TrustedRootAuthorities.Add(new SPTrustedRootAuthority(TrustedRootAuthorityName, signingCertificate));
            }
            SPTrustedClaimTypeInformation identityClaim = new SPTrustedClaimTypeInformation("EmailAddress", EMAIL_CLAIM, EMAIL_CLAIM);
            manager.TrustedLoginProviders.Add(TokenIssuerName, TokenIssuerDescription, new Uri(txtSignInUrl.Text), txtRealm.Text,
                signingCertificate, identityClaim, new[] { identityClaim });
            manager.Update();
            return true;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (SaveConfiguration())
                {
                    DialogResult = DialogResult.OK;
                }
            }
            catch (Exception ex)
            {
                DorverenException.ShowDorverenException(ex, Externalization.GetExternalizedData("errorConfiguringNewTokenIssuer", "Error occurred while configuring a new token issuer."));
            }
        }
    }

    /// <summary>
    /// The advanced mode's token issuer dialog: it also records the IFS end point the issuer works with
    /// (adfs_ti.config), once the IFS host answers.
    /// </summary>
    public class FrmNewAdvADFSConfiguration : FrmNewADFSConfiguration
    {
        private readonly TextBox txtIfsUrl = new TextBox { Location = new System.Drawing.Point(170, 192), Size = new System.Drawing.Size(300, 20) };

        public FrmNewAdvADFSConfiguration()
        {
            Controls.Add(new Label { Text = "IFS URL", AutoSize = true, Location = new System.Drawing.Point(12, 195) });
            Controls.Add(txtIfsUrl);
        }

        protected override bool SaveConfiguration()
        {
            string pingResult = NetworkUtils.PingHost(new Uri(txtIfsUrl.Text).Host);
            if (pingResult != System.Net.NetworkInformation.IPStatus.Success.ToString())
            {
                DorverenException.ShowDorverenException(pingResult, Externalization.GetExternalizedData("errorIfsNotReachable", "The IFS host does not answer."));
                return false;
            }
            base.SaveConfiguration();
            ApplicationConfig.AddTokenIssuerConfig(TokenIssuerName, txtIfsUrl.Text);
            return true;
        }
    }
}
