using System;
using System.Drawing;
using System.Windows.Forms;
using AlnoLix.ObjectModel;
using QuateTo.Controls;
using QuateTo.Tools.Authentication;
using EltaNor.Common;
using EltaNor.Panes.Resources;

namespace EltaNor.Forms
{
    /// <summary>
    /// The client's login dialog: the repository (common object store) with the user's
    /// authentication (COSLoginControl). Login shows it and logs in through the application
    /// context until a connection is made or the user cancels.
    /// </summary>
    public class ReportingLoginForm : Form
    {
        private readonly IApplicationContext _context;
        private readonly ComboBox cbRepository;
        private readonly Label lblRepository;
        private readonly Panel pnlOptions;
        private readonly Button bOptions;
        private readonly Button bOK;
        private readonly Button bCancel;
        private readonly COSLoginControl loginControl;

        public ReportingLoginForm(IApplicationContext context)
        {
            _context = context;

            Text = Strings.TI_Project_Login;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;

            // The repository row is the login option the dialog can hide.
            pnlOptions = new Panel { Dock = DockStyle.Top, Height = 32 };
            lblRepository = new Label { Text = Strings.Login_Repository, Location = new Point(8, 8), AutoSize = true };
            cbRepository = new ComboBox { Name = "cbRepository", Location = new Point(120, 4), Width = 220, DropDownStyle = ComboBoxStyle.DropDown };
            foreach (ICommonObjectStore cos in context.CommonObjectStores)
                cbRepository.Items.Add(cos.Name);
            cbRepository.Text = AuthenticationCredentials.GetLatestSavedRepositoryName(context.ApplicationInfo.Name);
            if (cbRepository.Text.Length == 0 && cbRepository.Items.Count > 0)
                cbRepository.SelectedIndex = 0;
            cbRepository.TextChanged += (sender, e) => loginControl.InitializeProviders(Repository);
            pnlOptions.Controls.Add(lblRepository);
            pnlOptions.Controls.Add(cbRepository);

            loginControl = new COSLoginControl(context.ApplicationInfo.Name, Repository) { Name = "loginControl", Dock = DockStyle.Top };

            Panel pnlButtons = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            bOptions = new Button { Text = Strings.MI_Project_LoginWithOptions, Location = new Point(8, 6), Width = 120 };
            bOptions.Click += (sender, e) => pnlOptions.Visible = !pnlOptions.Visible;
            bOK = new Button { Name = "bOK", Text = "OK", Location = new Point(190, 6) };
            bOK.Click += bOK_Click;
            bCancel = new Button { Name = "bCancel", Text = "Cancel", Location = new Point(270, 6), DialogResult = DialogResult.Cancel };
            pnlButtons.Controls.Add(bOptions);
            pnlButtons.Controls.Add(bOK);
            pnlButtons.Controls.Add(bCancel);

            Controls.Add(loginControl);
            Controls.Add(pnlOptions);
            Controls.Add(pnlButtons);
            ClientSize = new Size(360, pnlOptions.Height + loginControl.Height + pnlButtons.Height);
            AcceptButton = bOK;
            CancelButton = bCancel;
        }

        /// <summary>The repository the user chose or typed.</summary>
        public string Repository
        {
            get { return cbRepository.Text.Trim(); }
        }

        /// <summary>The user's credentials as typed, for the chosen repository.</summary>
        public AuthenticationCredentials Credentials
        {
            get
            {
                AuthenticationCredentials credentials = loginControl.CurrentCredentials;
                if (credentials != null)
                    credentials.RepositoryName = Repository;
                return credentials;
            }
        }

        /// <summary>
        /// Logs in to a repository. With tryAutoLogin the last saved credentials that ask for
        /// automatic login are tried first, and the dialog shows only if that fails; showOptions
        /// shows the repository row at first. Returns null when the user cancels.
        /// </summary>
        public IApplicationConnection Login(bool tryAutoLogin, bool showOptions)
        {
            AuthenticationCredentials saved = Credentials;
            if (tryAutoLogin && saved != null && saved.IsSaved && saved.AutomaticLogin)
            {
                IApplicationConnection connection = _context.CreateConnection(saved);
                if (connection != null)
                    return connection;
            }

            pnlOptions.Visible = showOptions || cbRepository.Text.Length == 0;
            while (ShowDialog(_context.MainWindow) == DialogResult.OK)
            {
                // The context reports a missing repository or a failed logon itself; the dialog
                // then opens again.
                IApplicationConnection connection = _context.CreateConnection(Credentials);
                if (connection != null)
                    return connection;
            }
            return null;
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            // An empty user (for a provider that takes one) is refused by the login control's
            // own check, and the dialog stays open.
            if (Repository.Length == 0 || !loginControl.ValidateAuthInfo())
                return;

            AuthenticationCredentials credentials = Credentials;
            if (credentials != null)
                credentials.Save();
            DialogResult = DialogResult.OK;
        }
    }
}
