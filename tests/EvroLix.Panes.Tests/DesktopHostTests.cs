/*
 * Drives the desktop client's main form through start-up. Each test gets its own configuration
 * folder and program context, created in the constructor and removed in Dispose. The registered
 * store is a SQL Server database that cannot be reached. While Start runs its modal loops, a
 * Windows Forms timer polls the open forms: it confirms the first login, cancels the second and
 * collects the text of the error box. After that, a session is built through OVSession's
 * non-public constructor and given to ShowPanes. The panes must then show that session with one
 * root row in their list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlnoLix.Tools.Configuration;
using Desktop.Host;
using EltaNor.Common;
using EltaNor.Forms;
using EvroLix.Application;
using Moq;
using QuaneRaControls;
using QuateTo.Controls;
using Xunit;
using ZalneZa.Common;
using ZalneZaContext = ZalneZa.Common.Application.ApplicationContext;

namespace EvroLix.Panes.Tests
{
    [Collection("Desktop client")]
    public class DesktopHostTests : IDisposable
    {
        /// <summary>
        /// A new Guid per test instance keeps each run's configuration apart from every other run.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "evrolix-panes-" + Guid.NewGuid().ToString("N"));

        public DesktopHostTests()
        {
            // Code that follows the XDG base-directory convention then reads and writes its
            // configuration under the per-test folder.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _folder);
            // The host's own context reads its version from the entry assembly, which the test runner lacks.
            new EltaNor.Common.Tests.ClientProgramContext(_folder);
        }

        public void Dispose()
        {
            // The context is closed before its folder is deleted. The Exists check lets Dispose
            // succeed when nothing was ever written.
            ZalneZaContext.Close();
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Yields every control below parent depth-first, each parent before its descendants, by
        /// recursing through lazily evaluated enumerators.
        /// </summary>
        private static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control inner in AllControls(child))
                    yield return inner;
            }
        }

        /// <summary>
        /// Single throws unless exactly one control of type T with that name exists anywhere below
        /// parent.
        /// </summary>
        private static T Find<T>(Control parent, string name) where T : Control
        {
            return parent.Controls.Find(name, true).OfType<T>().Single();
        }

        [Fact]
        public void TheHostOpensTheMainWindowWithTheLoginReportsAnUnreachableStoreAndShowsThePanesOfASession()
        {
            // The user's one registered store is a database that is not reachable.
            IRepositoryConfiguration user = DWCoreConfiguration.Singleton.UserConfiguration;
            // The three-second connect timeout keeps the failing login short.
            user.Registrations.Add("Sales", ConfigurationFactory.CreateDatabase("Sales", DatabaseProviderType.SqlServer2000,
                "Data Source=localhost;Initial Catalog=Sales;User ID=sa;Password=pw;Connect Timeout=3"));
            user.Save();

            using (MainForm form = new MainForm())
            {
                int logins = 0;
                bool mainWindowOpen = false;
                string reported = null;
                // A Forms timer ticks on the UI thread, so its handler runs inside the modal loops
                // that Start enters. Each tick acts on at most one form.
                Timer timer = new Timer { Interval = 100 };
                timer.Tick += (sender, e) =>
                {
                    ReportingLoginForm login = System.Windows.Forms.Application.OpenForms.OfType<ReportingLoginForm>().FirstOrDefault(f => f.Visible);
                    if (login != null)
                    {
                        // The first login fails on the store; the form opens again and is cancelled.
                        if (++logins == 1)
                        {
                            // Recorded at the first login, this shows the main window is already
                            // visible when the login appears.
                            mainWindowOpen = form.Visible;
                            Find<ComboBox>(login, "cbRepository").Text = "Sales";
                            Find<TextBox>(login, "tbName").Text = "admin";
                            Find<TextBox>(login, "tbPassword").Text = "secret";
                            Find<Button>(login, "bOK").PerformClick();
                        }
                        else
                            Find<Button>(login, "bCancel").PerformClick();
                        return;
                    }
                    Form box = System.Windows.Forms.Application.OpenForms.OfType<CommonBox>().FirstOrDefault(f => f.Visible);
                    if (box != null)
                    {
                        // The timer stops at the first error box, so only one box is read and
                        // closed.
                        timer.Stop();
                        // The box's message may sit in a label or in list items, so the text of
                        // every control and every ListView item is joined before the search.
                        reported = string.Join("\n", AllControls(box).Select(c => c.Text)
                            .Concat(AllControls(box).OfType<ListView>().SelectMany(l => l.Items.Cast<ListViewItem>().Select(i => i.Text))));
                        box.Close();
                    }
                };
                timer.Start();

                // Start returns false once the second login is cancelled, and no panes are created
                // without a session.
                Assert.False(form.Start());
                Assert.True(mainWindowOpen);
                Assert.Equal(2, logins);
                Assert.Contains("The repository could not be reached.", reported);
                Assert.Null(form.Panes);

                // A session made the way Login makes one, on a connection of the application's context that answers every
                // other call with an empty object.
                Mock<IApplicationConnection> mock = new Mock<IApplicationConnection> { DefaultValue = DefaultValue.Mock };
                mock.Setup(c => c.Parent).Returns(form.ClientApplication.Context);
                IApplicationConnection connection = mock.Object;
                // The constructor is non-public, so it is reached through reflection with the
                // NonPublic binding flag.
                OVSession session = (OVSession)Activator.CreateInstance(typeof(OVSession), BindingFlags.Instance | BindingFlags.NonPublic,
                    null, new object[] { form.ClientApplication, connection }, null);
                // The connection is registered with the context before ShowPanes, in the same
                // order the first test uses.
                form.ClientApplication.Context.RegisterConnection(connection);
                form.ShowPanes(session);
                // DoEvents processes the pending messages so visibility and layout settle before
                // the checks.
                System.Windows.Forms.Application.DoEvents();

                Assert.True(form.Panes.Visible);
                Assert.Same(session, form.Panes.Session);
                Assert.Contains(form.Panes.ContentPane, AllControls(form));
                ListViewTree tree = AllControls(form).OfType<ListViewTree>().Single();
                Assert.Equal(1, tree.UsedDocument.RootNode.ChildCount);
            }
        }
    }
}
