/*
 * Three dialogs of the Windows SSO provider UI, each laying out its controls in code at fixed
 * positions. frmSettings edits the connection settings and converts them to and from the
 * provider's parameter string through Parameters. frmManually and frmGroups take their connection
 * data from the owning frmProvider through ConnectInfo and query the directory through
 * HelperClass. frmManually resolves one typed name into a member, and frmGroups lists the groups
 * of a user or the users of a group. Window titles come from EmbeddedStringResourceManager, with a
 * literal used when the id is missing.
 */
using System;
using System.Windows.Forms;
using AlnoLix.SsoProvider;

namespace AlnoLix.WindowsSsoProvider
{
    /// <summary>
    /// The provider settings: the domain (global catalog server), the account that reads it, the
    /// ADSI authentication flags and whether users are listed; Parameter is their encrypted form.
    /// </summary>
    internal class frmSettings : Form
    {
        private TextBox txtDomain = new TextBox { Left = 140, Top = 12, Width = 220 };
        private TextBox txtName = new TextBox { Left = 140, Top = 40, Width = 220 };
        private TextBox txtPassword = new TextBox { Left = 140, Top = 68, Width = 220, UseSystemPasswordChar = true };
        private TextBox txtAccess = new TextBox { Left = 140, Top = 96, Width = 60 };
        private CheckBox chkShowUsers = new CheckBox { Left = 140, Top = 124, Width = 220 };
        private ISsoProviderHelp m_ISsoProviderHelp;

        public frmSettings(WindowsSsoProviderUI providerUI, ISsoProviderHelp providerHelp)
        {
            m_ISsoProviderHelp = providerHelp;
            // OK and Cancel carry a DialogResult, so either one closes the modal dialog; Help has
            // none, so clicking it leaves the dialog open.
            var btnOK = new Button { Left = 120, Top = 160, DialogResult = DialogResult.OK, Text = "OK" };
            var btnCancel = new Button { Left = 200, Top = 160, DialogResult = DialogResult.Cancel, Text = "Cancel" };
            var btnHelp = new Button { Left = 280, Top = 160, Text = "Help" };
            btnHelp.Click += btnHelp_Click;

            Controls.AddRange(new Control[]
            {
                new Label { Left = 12, Top = 15, Width = 120, Text = "Domain:" }, txtDomain,
                new Label { Left = 12, Top = 43, Width = 120, Text = "User name:" }, txtName,
                new Label { Left = 12, Top = 71, Width = 120, Text = "Password:" }, txtPassword,
                new Label { Left = 12, Top = 99, Width = 120, Text = "Authentication:" }, txtAccess,
                chkShowUsers, btnOK, btnCancel, btnHelp
            });
            // GetString returns null for an id that no table holds, so the literal after ??
            // becomes the title.
            Text = EmbeddedStringResourceManager.Singleton.GetString("frmSettings") ?? "Windows";
            chkShowUsers.Text = EmbeddedStringResourceManager.Singleton.GetString("chkShowUsers") ?? "Show users";
            ClientSize = new System.Drawing.Size(372, 196);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// The settings in the provider's parameter form.
        /// </summary>
        public string Parameter
        {
            // Parameters takes the name, password, domain, access and show-users flag in that
            // order, which differs from the order of the fields on screen; the access text is
            // passed as typed.
            get { return new Parameters(txtName.Text, txtPassword.Text, txtDomain.Text, txtAccess.Text, chkShowUsers.Checked).Parameter; }
            set
            {
                // Setting this before the dialog is shown fills the fields, and reading it after
                // OK yields the edited settings.
                var parameters = new Parameters(value);
                txtDomain.Text = parameters.Domain;
                txtName.Text = parameters.Name;
                txtPassword.Text = parameters.Password;
                txtAccess.Text = parameters.Access;
                chkShowUsers.Checked = parameters.ShowUsers;
            }
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // Without a help provider the button does nothing.
            if (m_ISsoProviderHelp != null)
                m_ISsoProviderHelp.ShowHelpTopic(ZalneZa.Repository.Sso.SsoDefinition.GetProviderHelpTopic(ZalneZa.Repository.Sso.SsoDefinition.Provider.Windows, ZalneZa.Repository.Sso.SsoDefinition.ProviderHelpTopic.Settings));
        }
    }

    /// <summary>
    /// Adds a user or group by its account name (DOMAIN\name), resolved in the selected domain.
    /// </summary>
    internal class frmManually : Form
    {
        private TextBox txtName = new TextBox { Left = 12, Top = 12, Width = 300 };
        private frmProvider m_Owner;
        private WindowsSsoProviderUI m_ProviderUI;

        public frmManually(WindowsSsoProviderUI providerUI, frmProvider owner)
        {
            m_ProviderUI = providerUI;
            m_Owner = owner;
            // Starts as an empty array, so a caller reading it after Cancel gets no members rather
            // than null.
            SelectedMembers = new SsoMember[0];
            // OK has no DialogResult, so the dialog closes only when btnOK_Click resolves a member
            // and sets DialogResult itself.
            var btnOK = new Button { Left = 156, Top = 44, Text = "OK" };
            var btnCancel = new Button { Left = 236, Top = 44, DialogResult = DialogResult.Cancel, Text = "Cancel" };
            btnOK.Click += btnOK_Click;
            Controls.AddRange(new Control[] { txtName, btnOK, btnCancel });
            Text = EmbeddedStringResourceManager.Singleton.GetString("frmManually") ?? "Add";
            ClientSize = new System.Drawing.Size(324, 80);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// The member found for the name entered, once the dialog closed with OK.
        /// </summary>
        public SsoMember[] SelectedMembers { get; private set; }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                string user, password, globalPDC;
                int authtypes;
                // The connection details are read from the owner on each click, so every lookup
                // uses whatever the owner currently holds.
                m_Owner.ConnectInfo(out user, out password, out globalPDC, out authtypes);
                SsoMember member = HelperClass.GetMember(m_ProviderUI, m_Owner.ProviderType, globalPDC, txtName.Text, user, password, authtypes);
                if (member == null)
                {
                    // When nothing matches, a warning shows the entered name and the dialog stays
                    // open for another try.
                    MessageBox.Show(this, txtName.Text, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                SelectedMembers = new[] { member };
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // Lookup errors are logged and shown, and the dialog stays open.
                m_ProviderUI.LOG(ex);
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }

    /// <summary>
    /// Lists the groups of a user, or the users of a group.
    /// </summary>
    internal class frmGroups : Form
    {
        public frmGroups(WindowsSsoProviderUI providerUI, frmProvider owner, WinMember member, bool groupsOfUser)
        {
            var list = new ListView { Dock = DockStyle.Fill, View = View.List };
            Controls.Add(list);
            Text = member.Name;
            StartPosition = FormStartPosition.CenterParent;
            Width = 320;
            Height = 360;

            // The query runs in the constructor, before the form is shown, so a slow directory
            // delays opening the window.
            try
            {
                string user, password, globalPDC;
                int authtypes;
                owner.ConnectInfo(out user, out password, out globalPDC, out authtypes);
                // The cast must match groupsOfUser: true expects the member to wrap an SsoUser,
                // false an SsoGroup, and a mismatch throws inside the try.
                SsoMember[] members = groupsOfUser
                    ? HelperClass.GetUserMembers(providerUI, owner.ProviderType, globalPDC, (SsoUser)member.SsoMember, user, password, authtypes)
                    : HelperClass.GetGroupMembers(providerUI, owner.ProviderType, globalPDC, (SsoGroup)member.SsoMember, user, password, authtypes);
                foreach (SsoMember found in members)
                    list.Items.Add(found.Name);
            }
            catch (Exception ex)
            {
                // Errors are only logged, which leaves the list empty and shows the user no
                // message.
                providerUI.LOG(ex);
            }
        }
    }
}
