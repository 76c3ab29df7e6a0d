/*
 * Edits the federation settings of the SSO provider. LoadSettings copies the configuration into
 * three text boxes, and SaveSettings writes them back trimmed, except the password, which is
 * stored as typed. ValidateSettings only checks that server and user are filled in, marking each
 * empty box. TestSettings goes further: it reads the server's descriptor from its configuration
 * service and signs in at the attribute service with the entered credentials. A test either
 * returns true or throws SsoProviderException, whose message carries the reason.
 */
namespace SolviTix.Repository.FsSsoProvider
{
    using System;
    using System.Windows.Forms;
    using ZalneZa.Common.Security.Ifs;
    using ZalneZa.Repository.SsoProvider;

    /// <summary>
    /// The IFS settings page: federation server address, administrator user and password. The test
    /// signs the administrator in at the server's attribute service and requires an administrator.
    /// </summary>
    internal class SettingsControl : SsoSettingsControl
    {
        private readonly GroupBox groupIfs = new GroupBox();
        private readonly Label labelServer = new Label();
        private readonly Label labelUser = new Label();
        private readonly Label labelPassword = new Label();
        private readonly TextBox textServer = new TextBox();
        private readonly TextBox textUser = new TextBox();
        private readonly TextBox textPassword = new TextBox();

        public SettingsControl()
        {
            // The two arrays pair each label with its box by index. Each row sits 30 pixels below
            // the one before, with the box 3 pixels higher than its label; the third row puts the
            // label at y 85 and the box at y 82.
            Label[] labels = { labelServer, labelUser, labelPassword };
            TextBox[] boxes = { textServer, textUser, textPassword };
            for (int i = 0; i < boxes.Length; i++)
            {
                labels[i].SetBounds(10, 25 + i * 30, 110, 20);
                boxes[i].SetBounds(125, 22 + i * 30, 250, 20);
                boxes[i].Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                groupIfs.Controls.Add(labels[i]);
                groupIfs.Controls.Add(boxes[i]);
            }
            textServer.Name = "textServer";
            textUser.Name = "textUser";
            textPassword.Name = "textPassword";
            textPassword.UseSystemPasswordChar = true;
            groupIfs.SetBounds(5, 5, 390, 120);
            groupIfs.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            Controls.Add(groupIfs);
            Width = 400;
            Height = 130;
        }

        public override void Localize()
        {
            groupIfs.Text = Strings.Settings_Group_IFS;
            labelServer.Text = Strings.Settings_Label_Server;
            labelUser.Text = Strings.Settings_Label_User;
            labelPassword.Text = Strings.Settings_Label_Password;
        }

        public override void LoadSettings(SsoConfiguration config)
        {
            // The cast requires an FsSsoProviderConfiguration; any other configuration type throws
            // InvalidCastException.
            FsSsoProviderConfiguration fsConfig = (FsSsoProviderConfiguration)config;
            textServer.Text = fsConfig.FederationServerUrl;
            textUser.Text = fsConfig.AdminUser;
            textPassword.Text = fsConfig.AdminUserPassword;
        }

        public override void SaveSettings(SsoConfiguration config)
        {
            FsSsoProviderConfiguration fsConfig = (FsSsoProviderConfiguration)config;
            fsConfig.FederationServerUrl = textServer.Text.Trim();
            fsConfig.AdminUser = textUser.Text.Trim();
            // Not trimmed, because spaces can be part of a password.
            fsConfig.AdminUserPassword = textPassword.Text;
        }

        public override bool ValidateSettings(ErrorProvider error, bool test)
        {
            // Each box's mark is set or cleared on every call, and an empty string clears it, so
            // an error fixed since the last validation disappears.
            error.SetError(textServer, string.IsNullOrWhiteSpace(textServer.Text) ? Strings.Settings_Error_ServerUrlEmpty : string.Empty);
            error.SetError(textUser, string.IsNullOrWhiteSpace(textUser.Text) ? Strings.Settings_Error_UserNameEmpty : string.Empty);
            // Whitespace-only values count as empty.
            return !string.IsNullOrWhiteSpace(textServer.Text) && !string.IsNullOrWhiteSpace(textUser.Text);
        }

        public override bool TestSettings()
        {
            // Reads the boxes directly, so the values tested are the ones on screen, saved or not.
            string url = textServer.Text.Trim();
            IfsDescriptor descriptor;
            try
            {
                // The configuration service is needed only to build the descriptor and is disposed
                // right after.
                using (ConfigurationService configurationService = IfsServices.CreateConfigurationService(url))
                {
                    descriptor = IfsDescriptor.Create(configurationService);
                }
            }
            catch (Exception ex)
            {
                // Any failure reaching the server is wrapped together with the URL, so the message
                // names the address that was tried.
                throw new SsoProviderException(ex, Strings.Exception_ConfigService, url);
            }

            // The descriptor tells the attribute service where to sign in. The credentials are the
            // trimmed user name and untrimmed password, as SaveSettings stores them.
            using (AttributeServiceEx service = IfsServices.CreateAttributeService(descriptor, textUser.Text.Trim(), textPassword.Text) as AttributeServiceEx)
            {
                // Signing in isn't enough on its own: an account without administrator rights
                // fails the test, with the user name in the message.
                if (!service.IsAdminUser)
                {
                    throw new SsoProviderException(Strings.Settings_Error_NoAdminUser, textUser.Text.Trim());
                }
            }
            return true;
        }
    }
}
