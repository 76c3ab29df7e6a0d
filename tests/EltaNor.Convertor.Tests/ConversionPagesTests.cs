/*
 * Drives the conversion wizard's pages and its command-line parsing against a configuration
 * written into a temporary folder. The ConfigFolder fixture points XDG_CONFIG_HOME at that folder
 * once for the class. Each test builds a ClientProgramContext on it, and Dispose closes the
 * ZalneZa context so the next test can open one. The first test adds pages to a WizardForm, shows
 * it and steps with the Next button, reading the context after each step. The second parses
 * command lines and counts the usage messages left for the refused ones.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AlnoLix.Tools.Configuration;
using EltaNor.Common;
using EltaNor.Common.Tests;
using EltaNor.Forms;
using Xunit;
using ZalneZa.Common;
using ApplicationContext = EltaNor.Common.ApplicationContext;
using ApplicationType = EltaNor.Common.ApplicationType;
using ZalneZaContext = ZalneZa.Common.Application.ApplicationContext;

namespace EltaNor.Convertor.Tests
{
    // The user's repository configuration stands in a folder of the tests' own, one for the class: the configuration is
    // read once a process.
    public sealed class ConfigFolder : IDisposable
    {
        /// <summary>
        /// A random folder name keeps this run apart from other runs.
        /// </summary>
        public readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "eltanor-convertor-" + Guid.NewGuid().ToString("N"));

        public ConfigFolder()
        {
            // The variable is set for the whole process, so every test in the class reads its
            // configuration from this folder.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path);
        }

        public void Dispose()
        {
            if (Directory.Exists(Path))
                Directory.Delete(Path, true);
        }
    }

    public class ConversionPagesTests : IDisposable, IClassFixture<ConfigFolder>
    {
        private readonly string _folder;

        public ConversionPagesTests(ConfigFolder folder)
        {
            // Both tests share this folder, so a store registered by one stays in the
            // configuration the other reads.
            _folder = folder.Path;
        }

        public void Dispose()
        {
            ZalneZaContext.Close();
        }

        // The wizard steps from the language page to the version page, takes the version chosen there (an unsupported
        // one disabled, an absent one hidden), and the store page keeps the wizard where it is when the store is not reachable.
        [Fact]
        public void PagesStepFromLanguageToVersionToAStoreThatCannotBeReached()
        {
            new ClientProgramContext(_folder);
            // The Guid suffix keeps the name unique within the shared configuration.
            string store = "Sales" + Guid.NewGuid().ToString("N");
            IRepositoryConfiguration user = DWCoreConfiguration.Singleton.UserConfiguration;
            // The connection string points at a local server with a three-second connect timeout,
            // so the store page's failed attempt returns quickly.
            user.Registrations.Add(store, ConfigurationFactory.CreateDatabase(store, DatabaseProviderType.SqlServer2000,
                "Data Source=localhost;Initial Catalog=Sales;User ID=sa;Password=pw;Connect Timeout=3"));
            user.Save();

            using (WizardForm wizard = new WizardForm())
            {
                ApplicationContext app = new ApplicationContext(ApplicationType.ConvertorWizard, null, null, wizard);
                // Culture 9 and the store name are the preferences the pages start from; once the
                // language page shows, LangCultureID is asserted to be 9.
                ConversionContext context = new ConversionContext(app, wizard) { PreferedLangCultureID = 9, PreferedCosName = store };
                // Each version maps to whether it is supported. 5.1 is listed as false, so its
                // radio button is disabled, and version 4 has no entry, so its radio button is
                // hidden.
                var versions = new Dictionary<SourceVersion, bool>
                {
                    { SourceVersion.Version51, false }, { SourceVersion.Version52, true }, { SourceVersion.Version101, true }
                };
                var versionPage = new VersionSelectionPage(context, versions);
                var cosPage = new COSSelectionPage(context);
                wizard.AddPage(new LanguageSelectionPage(context));
                wizard.AddPage(versionPage);
                wizard.AddPage(cosPage);
                wizard.AddPage(new ProjectSelectionPage(context));
                wizard.Run(false);
                // Showing the form and calling DoEvents lets it process its pending messages
                // before the active page is read.
                wizard.Show();
                Application.DoEvents();
                Assert.IsType<LanguageSelectionPage>(wizard.ActivePage);
                Assert.Equal(9, context.LangCultureID);

                // Buttons walks the nested controls, so the Next button is found wherever it sits
                // in the form's tree.
                Button next = Buttons(wizard).First(b => b.Name == "buttonNext");
                next.PerformClick();
                Assert.Same(versionPage, wizard.ActivePage);
                RadioButton[] radios = versionPage.Controls.OfType<RadioButton>().ToArray();
                Assert.False(radios.Single(r => r.Name == "radioVersion4").Visible);
                Assert.False(radios.Single(r => r.Name == "radioVersion51").Enabled);
                radios.Single(r => r.Name == "radioVersion52").Checked = true;

                next.PerformClick();
                Assert.Same(cosPage, wizard.ActivePage);
                Assert.Equal(SourceVersion.Version52, context.Version);
                ComboBox stores = cosPage.Controls.Find("comboRepository", true).OfType<ComboBox>().Single();
                // The last argument makes the comparison of the selected store's name with the
                // registered one ignore case.
                Assert.Equal(store, ((AlnoLix.ObjectModel.ICommonObjectStore)stores.SelectedItem).Name, true);

                next.PerformClick();
                // The store cannot be reached, so the page stays active, no store is set on the
                // context and the page shows an error text.
                Assert.Same(cosPage, wizard.ActivePage);
                Assert.Null(context.COS);
                Assert.False(string.IsNullOrEmpty(cosPage.ErrorText));
                wizard.Close();
            }
        }

        // The wizard's command line presets the language, store, user and source version; an unknown source version is
        // refused with the command line help, as is a language that is no number.
        [Fact]
        public void CommandLineFillsTheContextAndRefusesAnUnknownSourceVersion()
        {
            new ClientProgramContext(_folder);
            using (WizardForm wizard = new WizardForm())
            {
                ApplicationContext app = new ApplicationContext(ApplicationType.ConvertorWizard, null, null, wizard);
                ConversionContext context = new ConversionContext(app, wizard);
                // A valid line returns true, fills the preferred language, store and user, and
                // sets Version from the value 5.2.
                Assert.True(context.ParseCommandLine("wizard.exe -lang:1031 -cos:Sales -user:admin -version:5.2"));
                Assert.Equal(1031, context.PreferedLangCultureID);
                Assert.Equal("Sales", context.PreferedCosName);
                Assert.Equal("admin", context.PreferedUserName);
                Assert.Equal(SourceVersion.Version52, context.Version);

                // Each refused line returns false and leaves a usage message on the application's
                // stack, which the count below checks.
                Assert.False(app.WithNoMessages(() => context.ParseCommandLine("wizard.exe -version:3.0")));
                Assert.False(app.WithNoMessages(() => context.ParseCommandLine("wizard.exe -lang:German")));
                // The project switch is refused in the same way as the unknown version and the
                // non-numeric language.
                Assert.False(app.WithNoMessages(() => context.ParseCommandLine("wizard.exe -project:Sales")));
                Assert.Equal(3, app.MessageStack.Count(m => m.Text.StartsWith("Usage: EvroLix.ConvertorWizard.exe")));
            }
        }

        /// <summary>
        /// Yields buttons depth first, each control before the buttons inside it, so nested
        /// containers are searched too.
        /// </summary>
        private static IEnumerable<Button> Buttons(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                if (c is Button) yield return (Button)c;
                foreach (Button b in Buttons(c)) yield return b;
            }
        }
    }
}
