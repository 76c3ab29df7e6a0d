/*
 * Binds a wizard page to a shared SettingsBag: Initialize fills the fields and certificate list
 * from the bag, and IsValid checks the input, tests the HTTPS and HTTP server URLs, and only then
 * writes the results back. SettingsBag must be assigned before Initialize or IsValid runs, because
 * both dereference m_refSettingsBag directly. The two radio buttons decide whether the certificate
 * combo box is enabled, and whether a thumbprint is stored. The Discover button opens a dialog
 * that shares the same bag, then copies the bag's HTTPS server value into the server box.
 */
using System;
using System.Windows.Forms;
using EvroLix.WebConfiguration;
using EvroLix.WebConfiguration.Configuration;
using EvroLix.WebConfiguration.Security.Certificates;
using EvroLix.WebExpert.Resources;
using System.Security.Cryptography.X509Certificates;
using EvroLix.WebConfiguration.Security;

using Strings = EvroLix.WebExpert.Resources.Strings;

namespace EvroLix.WebExpert.Forms.ConfigurationWizard
{
    public partial class ctlDorverenFs : UserControl
    {
        #region CertificateComboboxItem Class

        /// <summary>
        /// Wraps one certificate for the combo box. ToString returns the issuer name, so that is
        /// the text the list shows, while IsValid reads Thumbprint from the selected item.
        /// </summary>
        private class CertificateComboboxItem
        {
            readonly private X509Certificate2 _certificate;

            public CertificateComboboxItem(X509Certificate2 certificate)
            {
                _certificate = certificate;
            }

            public String IssuerName
            {
                get { return _certificate.IssuerName.Name; }
            }

            public X509Certificate2 Certificate
            {
                get { return _certificate; }
            }

            public string Thumbprint
            {
                get { return _certificate.Thumbprint; }
            }

            public override string ToString()
            {
                return IssuerName;
            }
        }

        #endregion

        #region Data Members ( misc )

        private SettingsBag        m_refSettingsBag;

        #endregion

        public ctlDorverenFs()
        {
            InitializeComponent();
        }

        public void Initialize()
        {
            txtIfsServer.Focus();

            if (string.IsNullOrEmpty(txtApplicationName.Text))
            {
                // An application name already typed is kept when the page is initialized again;
                // only an empty box takes the bag's default.
                txtApplicationName.Text = m_refSettingsBag.VirutalDirectoryName;
            }

            // Both radio buttons are set explicitly from the same flag, so exactly one ends up
            // checked.
            optGenerateDefaultCertificate.Checked = m_refSettingsBag.IfsGenerateDefaultCertifcate;
            optSelectAnExistingCertificate.Checked = !m_refSettingsBag.IfsGenerateDefaultCertifcate;

            // Clearing first keeps repeated Initialize calls from adding the same certificates
            // twice.
            cboCertificates.Items.Clear();
            foreach (X509Certificate2 certificate in Certificate.GetCertificates(SettingsBag).Certificates)
            {
                cboCertificates.Items.Add(new CertificateComboboxItem(certificate));
            }

            // With no certificates nothing is selected, so SelectedItem stays null and IsValid
            // rejects the page whenever the existing-certificate option is checked.
            if (cboCertificates.Items.Count > 0)
            {
                cboCertificates.SelectedIndex = 0;
            }

            EnableControls(optSelectAnExistingCertificate.Checked);
        }

        private void EnableControls(bool enabled)
        {
            cboCertificates.Enabled = enabled;
            lblCertificates.Enabled = enabled;
        }

        public SettingsBag SettingsBag
        {
            get { return m_refSettingsBag; }
            set
            {
                m_refSettingsBag = value;
            }
        }

        public bool IsValid
        {
            get 
            {
                // All five error marks are cleared first so that a mark left by an earlier failed
                // check does not linger once that field is fixed.
                this.errorProvider1.SetError(this.txtIfsServer, string.Empty);
                this.errorProvider1.SetError(this.txtPortHttps, string.Empty);
                this.errorProvider1.SetError(this.txtPortHttp, string.Empty);
                this.errorProvider1.SetError(this.txtApplicationName, string.Empty);
                this.errorProvider1.SetError(this.cboCertificates, string.Empty);

                // Checks run in order and stop at the first failure; text that is only whitespace
                // counts as empty.
                if (this.txtIfsServer.Text.Trim() == string.Empty)
                {
                    this.errorProvider1.SetError(this.txtIfsServer, Strings.Msg_EmptyIfsServerName );
                    return false;
                }
                
                if (this.txtPortHttps.Text.Trim() == string.Empty)
                {
                    this.errorProvider1.SetError(this.txtPortHttps, Strings.Msg_EmptyIfsPortHttpsNumber);
                    return false;
                }

                if (this.txtPortHttp.Text.Trim() == string.Empty)
                {
                    this.errorProvider1.SetError(this.txtPortHttp, Strings.Msg_EmptyIfsPortHttpNumber);
                    return false;
                }

                if (this.txtApplicationName.Text.Trim() == string.Empty)
                {
                    this.errorProvider1.SetError(this.txtApplicationName, Strings.Msg_EmptyIfsApplicationName);
                    return false;
                }

                if (this.optSelectAnExistingCertificate.Checked && this.cboCertificates.SelectedItem == null )
                {
                    this.errorProvider1.SetError(cboCertificates, Strings.Msg_EmptyCertificate);
                    return false;
                }
 
                // Trimmed values are written back to the boxes, so the URLs below are built from
                // trimmed text; the application name is not trimmed here and is stored as typed.
                txtIfsServer.Text = txtIfsServer.Text.Trim();
                txtPortHttp.Text = txtPortHttp.Text.Trim();
                txtPortHttps.Text = txtPortHttps.Text.Trim();


                // validate the URL by retrieving the service just to test it.             
                CertificatePolicy pol;
                string strUrlHttps = m_refSettingsBag.GetIfsServerUrl(true, this.txtIfsServer.Text, this.txtPortHttps.Text, true);
                string strDomain = txtIfsServer.Text.Trim();

                // The HTTPS URL is tested first; on failure pol carries the certificate details
                // used in the messages, and every error is attached to the server box.
                UrlTestResult result = SecurityHelper.ValidateUrl(strUrlHttps, strDomain, out pol);
                if ( UrlTestResult.OK != result )
                {
                    if (UrlTestResult.ServerOrPortOrDomainError == result)
                    {
                        errorProvider1.SetError(txtIfsServer, Strings.Msg_ServerOrPortOrDomainError);
                    }
                    else if (result == UrlTestResult.ServerNameAndCertificateNameMismatch)
                    {
                        string strCert = pol.IssuedTo;
                        errorProvider1.SetError(txtIfsServer, string.Format(Strings.Msg_CertificateNameError, strCert));
                    }
                    else
                    {

                        // The message shows both the problem's name and its numeric code.
                        string strProblem = CertificatePolicy.GetCertificateProblemCodeName(pol.CertificateProblem);
                        uint problemValue = (uint)pol.CertificateProblem;
                        errorProvider1.SetError(txtIfsServer,string.Format(Strings.Msg_CertificateGenericError, strProblem,problemValue  ) );
                    }
                   

                    return false;
                }

                Exception exceptionHttp = null;
                // The HTTP URL is only tested after the HTTPS test passes, and is built from the
                // separate HTTP port box.
                string strUrlHttp = m_refSettingsBag.GetIfsServerUrl(false, this.txtIfsServer.Text, this.txtPortHttp.Text, false );

                if ( false == DorverenFsConfigurationService.ValidateUrl(strUrlHttp,out exceptionHttp))
                {
                    errorProvider1.SetError(txtIfsServer, string.Format ( Strings.Msg_IFS_ValidateIFSServerUrlFailed,exceptionHttp.Message ));
                    return false;
                }
                // The bag is written only after every check has passed, so a false result leaves
                // the settings unchanged.
                m_refSettingsBag.IfsServerHttps = strUrlHttps ;
                m_refSettingsBag.IfsServerHttp = strUrlHttp;
                m_refSettingsBag.IfsApplicationName = txtApplicationName.Text ;
                // The thumbprint is reset on each successful pass so choosing the
                // default-certificate option clears a thumbprint saved earlier.
                m_refSettingsBag.IfsApplicationCertificateThumbprint = String.Empty;

                if (this.optSelectAnExistingCertificate.Checked)
                {
                    // SelectedItem is non-null here because the earlier check rejected a null
                    // selection under this same option, and Initialize adds only
                    // CertificateComboboxItem objects.
                    m_refSettingsBag.IfsApplicationCertificateThumbprint = (this.cboCertificates.SelectedItem as CertificateComboboxItem).Thumbprint;
                }
                
                m_refSettingsBag.IfsGenerateDefaultCertifcate = optGenerateDefaultCertificate.Checked;

                return true;
            }
        }

        /// <summary>
        /// Switching options raises CheckedChanged on both buttons; each handler computes the same
        /// enabled state, so their order does not matter.
        /// </summary>
        private void optGenerateDefaultCertificate_CheckedChanged(object sender, EventArgs e)
        {
            EnableControls(!optGenerateDefaultCertificate.Checked);
        }

        private void optSelectAnExistingCertificate_CheckedChanged(object sender, EventArgs e)
        {
            EnableControls(optSelectAnExistingCertificate.Checked);
        }

        private void btnDiscover_Click(object sender, EventArgs e)
        {
            frmDorverenFsDiscover frm = new frmDorverenFsDiscover();
            // The dialog receives the same bag reference, so the value read back after OK comes
            // from that shared object.
            frm.SettingsBag = m_refSettingsBag;

            if (DialogResult.OK == frm.ShowDialog())
            {
                this.txtIfsServer.Text = this.SettingsBag.IfsServerHttps;
            }
        }
    }
}
