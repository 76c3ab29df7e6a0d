/*
 * Dialog that collects an administrator name and password. Callers can prefill both through the
 * TemporaryAdminUser properties, which also fill the text boxes. After OK closes the form, the
 * properties hold what the user typed; Cancel leaves them unchanged. Captions come from the
 * embedded string resources at construction, and help is shown through the provider help
 * interface, from either the Help button or F1.
 */
using System;
using System.Windows.Forms;
using AlnoLix.SsoProvider;

namespace AlnoLix.LdapSsoProvider
{
    public partial class frmLogon : Form
    {
        public frmLogon(ISsoProviderHelp providerHelp)
        {
            // A null help interface simply makes ShowHelp do nothing.
            m_ISsoProviderHelp = providerHelp;
            InitializeComponent();
            // Localize runs after InitializeComponent so the resource strings replace the captions
            // the designer applied.
            Localize();
        }

        internal string TemporaryAdminUser_Name
        {
            get { return m_tempAdminUserName; }
            set
            {
                m_tempAdminUserName = value;
                txtboxAdminName.Text = m_tempAdminUserName;
            }
        }

        internal string TemporaryAdminUser_Password
        {
            get { return m_tempAdminUserPassword; }
            set
            {
                m_tempAdminUserPassword = value;
                txtboxAdminPwd.Text = m_tempAdminUserPassword;
            }
        }

        private void Localize()
        {
            ShowIcon = false;
            // Each key is looked up by the shared resource manager, which tries the specific
            // culture, then the parent culture, then the default, and returns null if none of them
            // has the key.
            this.Text = EmbeddedStringResourceManager.Singleton.GetString("frmLogon");
            lblAdminAccount.Text = EmbeddedStringResourceManager.Singleton.GetString("lblAdminAccount");
            lblAdminName.Text = EmbeddedStringResourceManager.Singleton.GetString("lblAdminName");
            lblAdminPwd.Text = EmbeddedStringResourceManager.Singleton.GetString("lblAdminPwd");
            BTN_CANCEL.Text = EmbeddedStringResourceManager.Singleton.GetString("BTN_CANCEL");
            BTN_OK.Text = EmbeddedStringResourceManager.Singleton.GetString("BTN_OK");
            btn_help.Text = EmbeddedStringResourceManager.Singleton.GetString("btn_help");
        }

        private void ShowHelp()
        {
            try
            {
                // Any exception from the help call is swallowed so that the dialog stays usable.
                if (m_ISsoProviderHelp != null)
                {
                    m_ISsoProviderHelp.ShowHelpTopic(SsoDefinition.GetProviderHelpTopic(SsoDefinition.Provider.Ldap, SsoDefinition.ProviderHelpTopic.Provider));
                }
            }
            catch (Exception)
            {
                //Do not care.
            }
        }

        private void BTN_OK_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // DialogResult is set before the text is copied, and Close runs in finally, so the
                // form closes with OK even if copying throws.
                DialogResult = DialogResult.OK;
                m_tempAdminUserName = txtboxAdminName.Text;
                m_tempAdminUserPassword = txtboxAdminPwd.Text;
            }
            catch
            {
                //Do not care.
            }
            finally
            {
                this.Cursor = Cursors.Default;
                Close();
            }
        }

        private void BTN_CANCEL_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // The stored name and password are left as they were, so the properties still
                // return the prefilled values.
                DialogResult = DialogResult.Cancel;
            }
            catch
            {
                //Do not care.
            }
            finally
            {
                this.Cursor = Cursors.Default;
                Close();
            }
        }

        private void btn_help_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ShowHelp();
            }
            catch
            {
                //Do not care.
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void frmLogon_KeyDown(object sender, KeyEventArgs e)
        {
            // Only F1 without modifiers counts. KeyPreview, set in the designer, lets the form see
            // the key before the focused control does, and Handled stops the key from being
            // processed further.
            if ((e.KeyCode == Keys.F1) && (e.Modifiers == Keys.None))
            {
                e.Handled = true;
                ShowHelp();
            }
        }
    }
}
