// Stand-in for the rich client's native main window, which is not in the suite: it does that window's part and no
// more. It starts the client program's context, creates the main form, EvroLix.Application.OVApplication on the form's
// handle, logs in through the login form (OVApplication.Login), docks EvroLix.Panes.OVPanes in the form for the session
// and runs the form. A cancelled or failed login shows the messages the login left on the stack and ends the program.
//
//   Desktop.Host.exe
using System;
using System.Windows.Forms;

using EvroLix.Application;
using EvroLix.Panes;
using ZalneZa.Common;
using ZalneZa.Log;
using ApplicationType = EltaNor.Common.ApplicationType;

namespace Desktop.Host
{
    /// <summary>
    /// The client program's context (its name, log and configuration), as the program starts it.
    /// </summary>
    public sealed class ClientProgramContext : ZalneZa.Common.Application.ApplicationContext
    {
        public ClientProgramContext()
            : base(Applications.Get(ApplicationRealm.ApplicationStudio, ZalneZa.Common.ApplicationType.Client),
                   new FileLogClient { Level = ZalneZa.Log.LogLevel.Error })
        {
        }

        protected override string RegistryRootPath
        {
            get { return null; }
        }
    }

    /// <summary>
    /// The main window: empty until a session exists, then the panes fill it.
    /// </summary>
    public sealed class MainForm : Form
    {
        public MainForm()
        {
            Text = "Desktop.Host";
            Width = 1000;
            Height = 700;
            StartPosition = FormStartPosition.CenterScreen;
        }

        public OVApplication ClientApplication { get; private set; }

        public OVPanes Panes { get; private set; }

        /// <summary>
        /// Opens the window, creates the client application on its handle and logs in through the login form.
        /// False when the login is cancelled; the messages the login left are shown then.
        /// </summary>
        public bool Start()
        {
            Show();
            ClientApplication = new OVApplication(ApplicationType.ReportingClient, Handle);
            OVSession session = ClientApplication.Login(false, true);
            if (session == null)
            {
                ClientApplication.Context.Messages.ShowStack();
                return false;
            }
            ShowPanes(session);
            return true;
        }

        /// <summary>
        /// Docks the panes of the session in the window.
        /// </summary>
        public void ShowPanes(OVSession session)
        {
            Panes = new OVPanes(session) { Dock = DockStyle.Fill };
            Controls.Add(Panes);
        }
    }

    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            new ClientProgramContext();
            MainForm form = new MainForm();
            if (!form.Start())
                return 1;
            Application.Run(form);
            form.Panes.Session.Close();
            return 0;
        }
    }
}
