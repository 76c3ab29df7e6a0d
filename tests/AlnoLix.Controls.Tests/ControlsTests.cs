using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlnoLix.Controls;
using AlnoLix.Tree;
using QuaneRaControls;
using Xunit;

namespace AlnoLix.Controls.Tests
{
    public class ControlsTests
    {
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>A new project of an in-memory root (no repository), with German and English.</summary>
        private static Project NewProject(out ProjectLanguage german, out ProjectLanguage english)
        {
            var root = new Root();
            var projects = (Projects)typeof(ClassFactoryManager).GetMethod("CreateProjects", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(root.Factory, new object[] { null, false });
            Project project = projects.Add();
            project.Name = "Planning";
            german = project.ProjectLanguages.Add();
            german.Culture = "de-DE";
            german.Name = "German";
            english = project.ProjectLanguages.Add();
            english.Culture = "en-US";
            english.Name = "English";
            return project;
        }

        private static Form Show(Control control)
        {
            var form = new Form { ClientSize = new System.Drawing.Size(700, 400) };
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>Runs the command on the strings view and fills in its import/export dialog when it opens.</summary>
        private static void RunWithDialog(StringsControl strings, StringsControlCommand command, Action<frmExportSharedStrings> fill)
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                frmExportSharedStrings dialog = Application.OpenForms.OfType<frmExportSharedStrings>().FirstOrDefault();
                if (dialog != null && dialog.Visible)
                {
                    timer.Stop();
                    fill(dialog);
                    Field<Button>(dialog, "btnOK").PerformClick();
                }
            };
            timer.Start();
            ((ITreeItemToolbar)strings.TreeView).OnCommand((int)command, 0);
            timer.Stop();
        }

        [Fact]
        public void SharedStringsExportedAsCsvAreReadBackByTheImport()
        {
            ProjectLanguage german, english;
            Project project = NewProject(out german, out english);
            var strings = new StringsControl();
            Form form = Show(strings);
            string folder = Path.Combine(Path.GetTempPath(), "strings" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                strings.Project = project;
                strings.ViewMode = StringsControlViewMode.Normal;
                strings.Fill(StringType.Text);
                strings.AddNewString();
                ProjectSharedString greeting = null;
                foreach (ProjectSharedString added in project.ProjectSharedStrings)
                    greeting = added;
                greeting.Name = "Greeting, \"first\"";

                RunWithDialog(strings, StringsControlCommand.Export, dialog =>
                {
                    Field<TextBox>(dialog, "txtLocation").Text = folder;
                    foreach (ListViewItem item in Field<ListView>(dialog, "lvLanguages").Items)
                        item.Checked = true;
                });
                string file = Directory.GetFiles(folder, "*.csv").Single();
                Assert.StartsWith(project.ID.ToString() + ",", File.ReadAllText(file));

                // The texts per language are looked up in the repository, which an in-memory
                // project has not; the name column travels through the file on its own.
                greeting.Name = "changed";
                RunWithDialog(strings, StringsControlCommand.Import, dialog => Field<TextBox>(dialog, "txtImportLocation").Text = file);

                Assert.Equal("Greeting, \"first\"", greeting.Name);
            }
            finally
            {
                form.Close();
                Directory.Delete(folder, true);
            }
        }
            /// <summary>
        /// Without a repository the permission management opens disconnected (its tabs hidden), the
        /// SSO and languages controls open empty; all are drawn in a form.
        /// </summary>
        [Fact]
        public void PermissionSsoAndLanguageControlsOpenInAForm()
        {
            var permissions = new ctlPermissionManagement();
            var sso = new ctlSso();
            var languages = new uscManageLanguages();
            var tabs = new TabControl();
            foreach (Control control in new Control[] { permissions, sso, languages })
            {
                var page = new TabPage(control.GetType().Name);
                control.Dock = DockStyle.Fill;
                page.Controls.Add(control);
                tabs.TabPages.Add(page);
            }
            Form form = Show(tabs);
            try
            {
                permissions.InitializeDisconnected();
                Application.DoEvents();
                foreach (TabPage page in tabs.TabPages)
                {
                    tabs.SelectedTab = page;
                    Application.DoEvents();
                    Assert.True(page.Controls[0].Visible);
                }
                Assert.False(Field<TabControl>(permissions, "tabMain").Visible);
                Assert.False(languages.IsInitialized);
            }
            finally
            {
                form.Close();
            }
        }

        /// <summary>The input dialog takes its layout and texts from its designer's resources: its buttons are placed, sized and
        /// worded, below the text box, and the snap-in's captions read as words, not as their keys.</summary>
        [Fact]
        public void InputDialogAndCaptionsAreLaidOutAndWorded()
        {
            using (var dialog = new frmInputString("Rename", "Name", 50, null, null))
            {
                var ok = Field<Button>(dialog, "btnOK");
                var value = Field<TextBox>(dialog, "txtValue");
                Assert.Equal("OK", ok.Text);
                Assert.Equal("Cancel", Field<Button>(dialog, "btnCancel").Text);
                Assert.True(value.Width > 100 && ok.Top > value.Bottom && ok.Right <= dialog.ClientSize.Width);
            }
            Assert.Equal("Utilities", AlnoLix.Resource.StringResource.Singleton.GetString("Cap_UtilityNode"));
        }

        /// <summary>An Excel XML file in name mode whose two rows carry no shared string id is read as two new strings.</summary>
        [Fact]
        public void ExcelXmlNameRowsWithoutIdAreReadAsNewStrings()
        {
            ProjectLanguage german, english;
            Project project = NewProject(out german, out english);
            var strings = new StringsControl();
            Form form = Show(strings);
            string file = Path.Combine(Path.GetTempPath(), "strings" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                strings.Project = project;
                strings.Fill(StringType.Text);
                File.WriteAllText(file, "<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\"><Worksheet projectid=\"" + project.ID + "\"><Table>"
                    + "<Row><Cell><Data>Name</Data></Cell><Cell><Data projectlanguageid=\"1\">German</Data></Cell></Row>"
                    + "<Row><Cell><Data>First</Data></Cell><Cell><Data>Erste</Data></Cell></Row>"
                    + "<Row><Cell><Data>Second</Data></Cell><Cell><Data>Zweite</Data></Cell></Row></Table></Worksheet></Workbook>");
                Type type = typeof(StringsControl).Assembly.GetType("AlnoLix.Controls.StringsControlImportExport");
                object import = Activator.CreateInstance(type, Field<object>(strings, "stringsControlTreeDocument"));
                var args = new object[] { new FileInfo(file), null, null };
                type.GetMethod("ImportExcelXml", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(import, args);

                Assert.Equal(new[] { "First", "Second" }, ((System.Collections.Generic.Dictionary<string, string>)args[2]).Values.ToArray());
            }
            finally
            {
                form.Close();
                File.Delete(file);
            }
        }

        /// <summary>A name format with alternatives matches whole names only, and MatchCustom false leaves out
        /// custom objects (neither static nor initial), not system ones.</summary>
        [Fact]
        public void NameFilterMatchesWholeAlternativesAndLeavesOutCustomObjects()
        {
            var filter = new NameFilter("KF*|Q*");
            Assert.True(filter.DoesMatchFilter("KF1", false, false));
            Assert.True(filter.DoesMatchFilter("Q1", false, false));
            Assert.False(filter.DoesMatchFilter("AQ", false, false));

            filter.Initialize("*", true, true, false);
            Assert.False(filter.DoesMatchFilter("Sales", false, false));
            Assert.True(filter.DoesMatchFilter("Admin", true, true));
        }

        /// <summary>A repository whose credentials were never stored has no login information.</summary>
        [Fact]
        public void RepositoryWithoutStoredCredentialsHasNoInfo()
        {
            string name = "NoCredentials" + Guid.NewGuid().ToString("N");
            var registration = AlnoLix.Tools.Configuration.ConfigurationFactory.CreateRegistration(name,
                AlnoLix.Tools.Configuration.ConfigurationFactory.CreateDatabase(name, AlnoLix.Tools.Configuration.DatabaseProviderType.SqlServer2000));

            Assert.False(new AuthenticationRegistryManager().HasInfo(registration));
        }

        private class ManualUser : SsoObject
        {
            public ManualUser(SsoProviderWrapper provider) { Provider = provider; }
            public override Guid ID { get { return Guid.Empty; } }
            public override string Name { get { return "jdoe"; } }
            public override string Description { get { return "John Doe"; } }
            public override bool IsUser { get { return true; } }
            public override bool IsBasic { get { return true; } }
            public override string TypeDisplayName { get { return "User"; } }
            public override int SmallIconIndex { get { return 0; } }
            public override object DWCoreTreeNativeObject { get { return null; } }
            public override bool IsInitial { get { return false; } }
            public override bool AccountDisabled { get { return false; } }
            public override string Validity { get { return string.Empty; } }
            public override bool IsStatic { get { return false; } }
            public override bool IsLoggedIn { get { return false; } }
            public override SsoProviderWrapper Provider { get; }
            protected override void InitProperties() { }
        }

        /// <summary>The assign dialog built from a plain object list offers that list's objects when it loads.</summary>
        [Fact]
        public void AssignDialogBuiltFromAnObjectListOffersItsObjects()
        {
            var provider = new SsoProviderWrapper(Guid.NewGuid(), "Manual", "Manual");
            var user = new ManualUser(provider);
            using (var dialog = new frmAssignSsoObjects(new System.Collections.ArrayList { user }, "Assign", "Available", "Selected",
                new[] { provider }, null, null))
            {
                dialog.Show();
                Application.DoEvents();
                Assert.Equal(new object[] { user }, dialog.SsoUnusedObjects.ToArray());
                Assert.Empty(dialog.SsoObjects);
                dialog.Close();
            }
        }
    }
}
