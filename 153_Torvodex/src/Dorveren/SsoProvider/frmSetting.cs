/*
 * Edits the provider settings as text with one field per line. The Parameter setter turns each
 * CASSettings.DELIMITER into a line break for the text box, and the getter turns line breaks back
 * into delimiters, so the caller sees one delimited string both ways. The OK and Cancel buttons
 * close the modal dialog through their DialogResult. Help opens the settings help topic through
 * the ISsoProviderHelp passed in.
 */
using System;
using System.Windows.Forms;
using AlnoLix.SsoProvider;

namespace Torvodex.Dorveren.SsoProvider
{
    /// <summary>
    /// The provider settings dialog: the serialized CAS settings, one field a line, as
    /// CASSettings.Deserialize splits them.
    /// </summary>
    internal class frmSetting : Form
    {
        private TextBox txtSettings;
        private ISsoProviderHelp m_ISsoProviderHelp;

        public frmSetting(string Parameter, ISsoProviderHelp providerHelp)
        {
            m_ISsoProviderHelp = providerHelp;

            txtSettings = new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, WordWrap = false, Left = 8, Top = 8, Width = 420, Height = 260 };
            // AcceptButton and CancelButton below map Enter and Esc to these two buttons.
            var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 192, Top = 276 };
            var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 272, Top = 276 };
            var btnHelp = new Button { Text = "Help", Left = 352, Top = 276 };
            btnHelp.Click += btnHelp_Click;

            Text = "Dorveren SSO";
            ClientSize = new System.Drawing.Size(436, 308);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { txtSettings, btnOk, btnCancel, btnHelp });

            // This runs after txtSettings exists, because the setter writes into it. A null
            // becomes an empty string, since the setter calls Replace on its value.
            this.Parameter = Parameter ?? string.Empty;
        }

        /// <summary>
        /// The serialized settings, their fields separated by the settings delimiter.
        /// </summary>
        public string Parameter
        {
            // CRLF is reduced to LF first, so no stray carriage return is left at the end of a
            // field. For example, "a\r\nb\nc" becomes a, b and c joined by the delimiter.
            get { return txtSettings.Text.Replace("\r\n", "\n").Replace('\n', CASSettings.DELIMITER); }
            // Environment.NewLine gives each field its own line in the multiline box.
            set { txtSettings.Text = value.Replace(CASSettings.DELIMITER.ToString(), Environment.NewLine); }
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // Without a help provider, the button does nothing.
            if (m_ISsoProviderHelp != null)
                m_ISsoProviderHelp.ShowHelpTopic(ZalneZa.Repository.Sso.SsoDefinition.GetProviderHelpTopic(ZalneZa.Repository.Sso.SsoDefinition.Provider.DorverenSso, ZalneZa.Repository.Sso.SsoDefinition.ProviderHelpTopic.Settings));
        }
    }
}
