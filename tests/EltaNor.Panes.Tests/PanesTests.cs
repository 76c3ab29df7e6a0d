/*
 * Builds the database, report and ad-hoc panes on one Desktop ApplicationContext in a throwaway
 * form and reads the tree each shows. It also drives ReportingLoginForm through a failed login.
 * Setup matches the forms tests: its own temporary folder, XDG_CONFIG_HOME pointed at it and a
 * ClientProgramContext, and Dispose closes the context and deletes the folder. The login test
 * answers the dialog from a timer tick and checks the credentials it kept.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EltaNor.Common;
using EltaNor.Common.Tests;
using EltaNor.Forms;
using EltaNor.Panes;
using EltaNor.Panes.AdHocPane;
using EltaNor.Panes.DatabasePane.Plain;
using EltaNor.Panes.ReportPane;
using QuaneRaControls;
using QuateTo.Tools.Authentication;
using Xunit;
using ZalneZa.Common;
using ApplicationContext = EltaNor.Common.ApplicationContext;
using ApplicationType = EltaNor.Common.ApplicationType;
using ZalneZaContext = ZalneZa.Common.Application.ApplicationContext;

namespace EltaNor.Panes.Tests
{
    public class PanesTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "eltanor-panes-" + Guid.NewGuid().ToString("N"));
        private readonly ApplicationContext _context;

        public PanesTests()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _folder);
            new ClientProgramContext(_folder);
            _context = new ApplicationContext(ApplicationType.Desktop, null, null, IntPtr.Zero);
        }

        public void Dispose()
        {
            ZalneZaContext.Close();
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Returns the texts of the root's direct children in order; an empty tree gives an empty
        /// array.
        /// </summary>
        private static string[] TopNodes(ListViewTree view)
        {
            ITreeNode root = view.UsedDocument.RootNode;
            return Enumerable.Range(0, root.ChildCount).Select(i => root[i].Text).ToArray();
        }

        [Fact]
        public void ThePanesOpenFromTheApplicationContext()
        {
            using (Form host = new Form())
            {
                PlainDatabasePane database = new PlainDatabasePane(_context);
                ReportPane.ReportPane reports = new ReportPane.ReportPane(_context);
                AdHocPane.AdHocPane adHoc = new AdHocPane.AdHocPane(_context);
                host.Controls.Add(database);
                host.Controls.Add(adHoc);
                // The report pane joins the host through AddToParent instead of Controls.Add; its
                // tree is then found as the host's only ListViewTree child.
                reports.AddToParent(host);
                host.Show();
                // Lets queued window messages run after Show, before the trees are read.
                Application.DoEvents();

                Assert.Equal(new[] { "Repository (EltaNor.Common)" }, TopNodes(database.PaneView));
                // Single throws unless the report pane's ListViewTree is the only one directly
                // under the host.
                Assert.Equal(new[] { "Repository (EltaNor.Common)" }, TopNodes(host.Controls.OfType<ListViewTree>().Single()));
                Assert.Empty(TopNodes(adHoc.PaneView)); // no cube chosen yet
            }
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            return parent.Controls.Find(name, true).OfType<T>().Single();
        }

        [Fact]
        public void TheLoginFormGivesBackWhatWasTypedAndRefusesAnEmptyUser()
        {
            using (ReportingLoginForm form = new ReportingLoginForm(_context))
            {
                int shown = 0;
                bool openAfterEmptyUser = false;
                // The timer is not stopped after the first answer: it keeps ticking so it can act
                // again when the dialog reopens.
                Timer timer = new Timer { Interval = 100 };
                timer.Tick += (sender, e) =>
                {
                    if (!form.Visible)
                        return;
                    // Counts the visible showings it acts on; the first makes two OK attempts, and
                    // any later one cancels and stops the timer.
                    shown++;
                    if (shown == 1)
                    {
                        Find<ComboBox>(form, "cbRepository").Text = "Sales";
                        Find<TextBox>(form, "tbName").Text = "";
                        Find<Button>(form, "bOK").PerformClick();
                        // An empty user name must leave the dialog open with no result set.
                        openAfterEmptyUser = form.Visible && form.DialogResult == DialogResult.None;
                        Find<TextBox>(form, "tbName").Text = "anna";
                        Find<TextBox>(form, "tbPassword").Text = "secret";
                        Find<Button>(form, "bOK").PerformClick();
                    }
                    else
                    {
                        // No repository "Sales" is registered here: the login fails and the dialog opens again.
                        timer.Stop();
                        Find<Button>(form, "bCancel").PerformClick();
                    }
                };
                timer.Start();
                // Login returns once the dialog is cancelled, and no connection is made, so it
                // gives null.
                IApplicationConnection connection = _context.WithNoMessages(() => form.Login(false, true));
                // Credentials keep what was typed on the last OK, even after the login failed and
                // the dialog was cancelled.
                AuthenticationCredentials typed = form.Credentials;

                Assert.Null(connection);
                Assert.True(openAfterEmptyUser);
                Assert.Equal(2, shown);
                Assert.Equal("Sales", typed.RepositoryName);
                Assert.Equal("anna", typed.UserName);
                Assert.Equal("secret", typed.Password);
            }
        }
    }
}
