using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using AlnoLix.Admin.SnapIn;
using AlnoLix.Resource;
using AlnoLix.Tools.Configuration;
using Ironring.Management.MMC;
using Microsoft.Win32;
using SolviTix.Reporting.SchedulerAdministration;
using MenuItem = Ironring.Management.MMC.MenuItem;
using QuateTo.Tools;
using Xunit;

namespace AlnoLix.Admin.SnapIn.Tests
{
    /// <summary>
    /// The snap-in as the console (the MMC stand-in) runs it: its scope tree, the views of its
    /// nodes, and a registration whose repository cannot be reached. The user's configuration
    /// lives in a folder of its own for the run.
    /// </summary>
    public class SnapinTests
    {
        private static readonly DWCoreSnapin Snapin = CreateSnapin();

        private static DWCoreSnapin CreateSnapin()
        {
            string home = Path.Combine(Path.GetTempPath(), "snapin-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
            IRepositoryConfiguration user = DWCoreConfiguration.Singleton.UserConfiguration;
            user.Registrations.Add("Sales", ConfigurationFactory.CreateDatabase("primary", DatabaseProviderType.SqlServer2000,
                "Data Source=127.0.0.1,1;Initial Catalog=Sales;User ID=sa;Password=pw;Connect Timeout=2"));
            user.Save();
            SnapinEnvironment.Singleton.Messages.ShowMessages = false;
            // The scheduler's extension, entered as its installer does; the entry is removed again once the
            // utility node has read it.
            string extensionsKey = SnapinEnvironment.Singleton.AdministrationExtensionsRegistryKey;
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(extensionsKey))
                key.SetValue("SnapinTestsScheduler", typeof(SchedulerAdministrationNode).Assembly.Location);
            try
            {
                return new DWCoreSnapin();
            }
            finally
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(extensionsKey))
                    key.DeleteValue("SnapinTestsScheduler", false);
            }
        }

        private static BaseNode Child(BaseNode node, string name)
        {
            node.Expand();
            return node.Children.Single(c => c.DisplayName == name);
        }

        [Fact]
        public void ConsoleShowsTheNodeTreeWithTheSchedulerExtensionAndTheViews()
        {
            BaseNode root = Snapin.RootNode;
            Assert.Equal(SnapinEnvironment.Singleton.ProductName, root.DisplayName);
            BaseNode stores = Child(root, StringResource.Singleton.GetString("Cap_CommonObjectStoreRegistrations"));
            BaseNode registration = Child(stores, "Sales");
            Assert.Contains(registration.TopMenuItems, m => m.Name == StringResource.Singleton.GetStringWithReplace("Mnu_Snapin_RegistrationNode_Connect"));

            BaseNode utility = Child(root, StringResource.Singleton.GetString("Cap_UtilityNode"));
            BaseNode scheduler = utility.Children.First(c => c.DisplayName == "Scheduler Administration");
            Assert.Equal(typeof(SchedulerAdministrationControl), ((FormNode)scheduler).ControlType);

            BaseNode sources = Child(Child(Child(root, StringResource.Singleton.GetString("Cap_UtilityNode")), Strings_Snapin.NodeText_Configurations), Strings_Snapin.NodeText_Sources);
            Snapin.SelectScopeNode(sources);
            ListView list = ((ctlResultListView)((FormNode)sources).UserControl).ListViewControl;
            Assert.Contains(list.Items.Cast<ListViewItem>(), item => item.Text == "User");
        }

        [Fact]
        public void SchedulerPageShownAgainListsEachStoredCatalogOnce()
        {
            // The scheduler service's settings, which the page reads and writes.
            string file = Path.Combine(new EltaNor.Common.ApplicationInfo(EltaNor.Common.ApplicationType.SchedulingService).Path, "SolviTix.Reporting.SchedulerService.xml");
            SolviTix.Reporting.Scheduler.SchedulerSettings settings = new SolviTix.Reporting.Scheduler.SchedulerSettings();
            foreach (string catalog in new[] { "Books", "Forecast" })
                settings.Catalogs.Add(new SolviTix.Reporting.Scheduler.SchedulerCatalog
                {
                    Enabled = true,
                    CatalogInfo = new SolviTix.Reporting.Scheduler.CatalogInfo { Repository = "Sales", Project = "Planning", Catalog = catalog },
                    AuthenticationInfo = new SolviTix.Reporting.Scheduler.AuthenticationInfo(Guid.Empty, "ann", string.Empty)
                });
            settings.SaveSettings(file);
            try
            {
                // The console shows the page, hides it for another node and shows it again.
                using (SchedulerAdministrationControl page = new SchedulerAdministrationControl())
                {
                    page.OnShow();
                    page.OnHide();
                    page.OnShow();

                    QuaneRaControls.ListDocTree catalogs = (QuaneRaControls.ListDocTree)typeof(SchedulerAdministrationControl)
                        .GetField("ldtCatalogs", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page);
                    Assert.Equal(2, catalogs.Count);
                    Assert.Equal(2, SolviTix.Reporting.Scheduler.SchedulerSettings.LoadSettings(file).Catalogs.Count);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ConnectingToAnUnreachableRepositoryReportsTheConnectError()
        {
            SnapinEnvironment.Singleton.MessageStack.Clear();
            BaseNode registration = Child(Child(Snapin.RootNode, StringResource.Singleton.GetString("Cap_CommonObjectStoreRegistrations")), "Sales");
            MenuItem connect = registration.TopMenuItems.Single(m => m.Name == StringResource.Singleton.GetStringWithReplace("Mnu_Snapin_RegistrationNode_Connect"));

            // The snap-in offers its login box again with the error; the user cancels it.
            ClickWhileOpen(connect, registration, 200, delegate
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    dialog.DialogResult = DialogResult.Cancel;
            });

            Assert.Contains(SnapinEnvironment.Singleton.MessageStack.Cast<IMessage>(), m => m.Level == MessageLevel.Error && m.Text == string.Format(Strings_Snapin.Error_RepositoryConnect, registration.DisplayName));
        }

        [Fact]
        public void RegistrationWizardStepsOnToTheSqlServerConnectionPage()
        {
            BaseNode stores = Child(Snapin.RootNode, StringResource.Singleton.GetString("Cap_CommonObjectStoreRegistrations"));
            MenuItem newWizard = stores.TopMenuItems.Single(m => m.Name == StringResource.Singleton.GetString("Mnu_Snapin_RegistrationsRootNode_NewWizard"));
            Rectangle page = Rectangle.Empty, server = Rectangle.Empty, user = Rectangle.Empty, password = Rectangle.Empty;
            Exception browseError = null;

            // The user steps on from the welcome and database type pages, opens the server list and leaves at the connection page.
            int ticks = 0;
            ClickWhileOpen(newWizard, stores, 300, delegate
            {
                Form wizard = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (wizard == null)
                    return;
                Control[] found = wizard.Controls.Find("uscSQLConnectionPage", true);
                if (found.Length == 0 && ++ticks < 20)
                {
                    ((Button)wizard.Controls.Find("btnNext", true)[0]).PerformClick();
                    return;
                }
                if (found.Length > 0)
                {
                    page = found[0].ClientRectangle;
                    Control servers = found[0].Controls.Find("cbServers", true)[0];
                    server = InPage(servers, found[0]);
                    // The user opens the server list, which browses the network for SQL Servers (none answer here).
                    try
                    {
                        typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
                            .Invoke(servers, new object[] { new MouseEventArgs(MouseButtons.Left, 1, servers.Width - 3, servers.Height / 2, 0) });
                    }
                    catch (TargetInvocationException e)
                    {
                        browseError = e.InnerException;
                    }
                    user = InPage(found[0].Controls.Find("txtUsername", true)[0], found[0]);
                    password = InPage(found[0].Controls.Find("txtPassword", true)[0], found[0]);
                }
                wizard.DialogResult = DialogResult.Cancel;
            });

            Assert.False(page.IsEmpty);
            Assert.Null(browseError);
            foreach (Rectangle box in new[] { server, user, password })
                Assert.True(box.Width > 100 && page.Contains(box), box + " outside " + page);
            Assert.True(server.Bottom <= user.Top && user.Bottom <= password.Top);
        }

        [Fact]
        public void CopyWizardOpensOnTheDestinationPage()
        {
            BaseNode registration = Child(Child(Snapin.RootNode, StringResource.Singleton.GetString("Cap_CommonObjectStoreRegistrations")), "Sales");
            RepositoryConnection connection = ((RepositoryNode)registration.Tag).RepositoryConnectionManager;

            // The page lists the targets beside the source's database instance, which it asks SqlClient for;
            // under Mono that ends in SqlClient's refusal, as connecting does.
            Exception error = Record.Exception(() => new TransferWizard.TransferWizard(TransferWizard.TransferObjectType.Project, "Project", Guid.NewGuid(), "Plan", connection, registration));
            Assert.IsType<NotSupportedException>(error);
            Assert.Contains("DestinationPage.CreateCommonObjectStoreTree", error.StackTrace);
        }

        [Fact]
        public void NewRegistrationOpensTheRegistrationForm()
        {
            SnapinEnvironment.Singleton.MessageStack.Clear();
            BaseNode stores = Child(Snapin.RootNode, StringResource.Singleton.GetString("Cap_CommonObjectStoreRegistrations"));
            MenuItem newRegistration = stores.TopMenuItems.Single(m => m.Name == StringResource.Singleton.GetString("Mnu_Snapin_RegistrationsRootNode_New"));

            // The user looks at the form's connection box and cancels it.
            Control dataLink = null;
            ClickWhileOpen(newRegistration, stores, 200, delegate
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is frmCosRegistration);
                if (form == null)
                    return;
                dataLink = form.Controls.Find("ctlDataLink", true).FirstOrDefault();
                form.DialogResult = DialogResult.Cancel;
            });

            Assert.Empty(SnapinEnvironment.Singleton.MessageStack);
            Assert.NotNull(dataLink);
        }

        [Fact]
        public void LogFiltersAreSavedInTheirScopesFiles()
        {
            BaseNode utility = Child(Snapin.RootNode, StringResource.Singleton.GetString("Cap_UtilityNode"));
            string userLog = StringResource.Singleton.GetStringWithReplace("Cap_Log_User", new[] { System.Security.Principal.WindowsIdentity.GetCurrent().Name });
            string serverLog = StringResource.Singleton.GetStringWithReplace("Cap_Log_Server", new[] { Environment.MachineName });
            var names = new System.Collections.Generic.List<string>();
            try
            {
                foreach (var node in new[] { Tuple.Create(userLog, true), Tuple.Create(serverLog, false), Tuple.Create(StringResource.Singleton.GetString("Cap_Log_Service"), false) })
                {
                    // The user adds a filter under the node and gives it a name.
                    string name = "filter-" + Guid.NewGuid().ToString("N");
                    names.Add(name);
                    BaseNode filters = Child(utility, node.Item1);
                    ClickWhileOpen(filters.TopMenuItems.Single(m => m.Name == StringResource.Singleton.GetString("Mnu_Snapin_FiltersRootNode_New")), filters, 200, delegate
                    {
                        Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is frmLogFilter);
                        if (form == null)
                            return;
                        form.Controls.Find("txtName", true)[0].Text = name;
                        ((Button)form.Controls.Find("btnOK", true)[0]).PerformClick();
                    });

                    Assert.Equal(node.Item2, File.ReadAllText(DWCoreConfiguration.Singleton.UserConfiguration.FullSourcePath).Contains(name));
                    Assert.Equal(!node.Item2, File.ReadAllText(DWCoreConfiguration.Singleton.MachineConfiguration.FullSourcePath).Contains(name));
                }
            }
            finally
            {
                // The filters the test added leave both files again.
                foreach (IRepositoryConfiguration configuration in new[] { DWCoreConfiguration.Singleton.UserConfiguration, DWCoreConfiguration.Singleton.MachineConfiguration })
                {
                    foreach (Filters filters in new[] { configuration.Log.Filters, configuration.LogService.Filters })
                        foreach (Filter filter in filters.Where(f => names.Contains(f.Name)).ToList())
                            filters.Remove(filter);
                    configuration.Save();
                }
            }
        }

        [Fact]
        public void ExportToAnExistingFileKeepsItsContentsWhenTheDestinationIsChecked()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "earlier export");
            try
            {
                // The user picks an existing file as the destination and presses Next.
                using (frmExport form = new frmExport(AlnoLix.Replication.ReplicationArea.ReplicateDWCore, "Sales", null))
                {
                    ((TextBox)typeof(frmExport).GetField("StepDestination_txtPath", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).Text = file;
                    typeof(frmExport).GetMethod("Next", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
                }
                Assert.Equal("earlier export", File.ReadAllText(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void SsoProviderDialogKeptOpenWithAMessageForAFileThatIsNoAssembly()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "no assembly");
            try
            {
                bool shown;
                Assert.False(SsoProviderDialogClosesOnOk(file, version => version.To != null, out shown));
                Assert.True(shown);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void SsoProviderDialogClosesWithAnAssemblyForTheCurrentVersionOnly()
        {
            // The newest version (no upper bound) takes a .NET 4 assembly; the older rows stay empty.
            bool shown;
            Assert.True(SsoProviderDialogClosesOnOk(typeof(Forms.SelectCustomSsoProviderForm).Assembly.Location, version => version.To == null, out shown));
            Assert.False(shown);
        }

        // The user types the path into the first version row that the filter accepts and presses OK;
        // a timer closes any message box the dialog shows.
        private static bool SsoProviderDialogClosesOnOk(string path, Func<AlnoLix.ServerAPI.Database.ISsoProviderVersion, bool> row, out bool shown)
        {
            // A repository whose data object lists the provider versions.
            AlnoLix.Tree.Root root = new AlnoLix.Tree.Root();
            foreach (string field in new[] { "m_Data", "m_SsoData" })
                typeof(AlnoLix.Tree.Root).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(root, new AlnoLix.ServerLibrary.DWCoreDataObject());
            // The scheduler page that an earlier test disposed may still stand as the boxes' owner.
            typeof(QuateTo.Controls.CommonBox).GetField("s_parent", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            bool boxShown = false;
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f is QuateTo.Controls.CommonBox).ToList())
                {
                    boxShown = true;
                    box.Close();
                }
            };
            try
            {
                using (Forms.SelectCustomSsoProviderForm form = new Forms.SelectCustomSsoProviderForm(root.SsoManagement))
                {
                    QuaneRaControls.ListDocTree rows = (QuaneRaControls.ListDocTree)typeof(Forms.SelectCustomSsoProviderForm)
                        .GetField("_versionListViewDocument", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                    rows.GetNodes(0, rows.Count).Cast<QuaneRaControls.ITreeNodeExt2>()
                        .First(r => row((AlnoLix.ServerAPI.Database.ISsoProviderVersion)r.UserData)).SetColumnText(2, path);
                    form.DialogResult = DialogResult.OK;
                    FormClosingEventArgs closing = new FormClosingEventArgs(CloseReason.UserClosing, false);
                    timer.Start();
                    typeof(Forms.SelectCustomSsoProviderForm).GetMethod("FormClosingEvent", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, closing });
                    shown = boxShown;
                    return !closing.Cancel;
                }
            }
            finally
            {
                timer.Stop();
            }
        }

        [Fact]
        public void TaskViewListsTasksInTheOrderTheyWereAdded()
        {
            using (ctlTaskView view = new ctlTaskView())
            {
                view.InitializeTaskView("Default view");
                foreach (string name in new[] { "Connect", "Properties", "Export", "Import" })
                    view.Tasks.Add(new Task(name, name + " the repository", name));

                string[] shown = view.Controls.Find("pnlTasks", true)[0].Controls.OfType<LinkLabel>()
                    .Where(l => l.Tag is int).OrderBy(l => l.Top).Select(l => l.Text).ToArray();
                Assert.Equal(new[] { "Connect", "Properties", "Export", "Import" }, shown);
            }
        }

        // Clicks the menu item while a timer plays the user at the dialog it opens.
        private static void ClickWhileOpen(MenuItem item, BaseNode node, int interval, EventHandler user)
        {
            Timer timer = new Timer { Interval = interval };
            timer.Tick += user;
            timer.Start();
            try
            {
                item.PerformClick(node);
            }
            finally
            {
                timer.Stop();
            }
        }

        private static Rectangle InPage(Control control, Control page)
        {
            Rectangle bounds = control.Bounds;
            for (Control parent = control.Parent; parent != page; parent = parent.Parent)
                bounds.Offset(parent.Location);
            return bounds;
        }
    }
}
