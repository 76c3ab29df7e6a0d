using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EltaNor.Convertor;
using EltaNor.Forms;
using EvroLix.Application;
using Xunit;
using ZalneZa.Common;
using ApplicationType = EltaNor.Common.ApplicationType;
using ZalneZaContext = ZalneZa.Common.Application.ApplicationContext;

namespace EvroLix.ConvertorWizard.Tests
{
    public class ConvertorWizardTests : IDisposable
    {
        // The program's context as ConvertorWizard.Main starts it (its descriptor and log); the version is read from this
        // assembly, as the test runner's domain has no entry assembly.
        private sealed class ConvertorProgramContext : ZalneZaContext
        {
            public ConvertorProgramContext()
                : base(Applications.Get(ApplicationRealm.ApplicationStudio, ZalneZa.Common.ApplicationType.Converter),
                       new AlnoLix.Tools.Log.RepositoryLog(ZalneZa.Common.Service.LogMode.Service))
            {
            }

            protected override string RegistryRootPath
            {
                get { return null; }
            }

            protected override ZalneZa.Common.Application.IApplicationInfo CreateApplicationInfo()
            {
                return new HostInfo();
            }
        }

        private sealed class HostInfo : ZalneZa.Common.Application.ApplicationInfo
        {
            protected override Version GetVersion()
            {
                return typeof(HostInfo).Assembly.GetName().Version;
            }
        }

        private readonly string _folder = Path.Combine(Path.GetTempPath(), "convertor-wizard-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            ZalneZaContext.Close();
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }

        // The wizard's own conversion context, made as ConvertorWizard.Main makes it: its command line is parsed (an
        // unknown source version refused with the usage text), and the wizard steps from the language page, which the
        // preset language skips, to the version page, where 5.x stays disabled without the conversion support; Cancel ends it.
        [Fact]
        public void CommandLineIsParsedAndThePagesStepAsMainAddsThem()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _folder);
            new ConvertorProgramContext();
            using (WizardForm wizard = new WizardForm())
            {
                OVApplication application = new OVApplication(ApplicationType.ConvertorWizard, wizard);
                wizard.ApplicationContext = application.Context;
                Type contextType = Type.GetType("EvroLix.ConvertorWizard.OVConversionContext, EvroLix.ConvertorWizard", true);
                ConversionContext context = (ConversionContext)Activator.CreateInstance(contextType,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { application, wizard }, null);

                var app = (EltaNor.Common.ApplicationContext)application.Context;
                Assert.False(app.WithNoMessages(() => context.ParseCommandLine("EvroLix.ConvertorWizard.exe -version:3.0")));
                Assert.Contains(app.MessageStack, m => m.Text.StartsWith("Usage: EvroLix.ConvertorWizard.exe"));
                Assert.True(context.ParseCommandLine("EvroLix.ConvertorWizard.exe -lang:9"));

                bool supportThere = File.Exists((string)contextType.GetProperty("ConversionSupportPath").GetValue(context, null));
                var versions = new Dictionary<SourceVersion, bool>
                {
                    { SourceVersion.Version51, supportThere }, { SourceVersion.Version52, supportThere },
                    { SourceVersion.Version10, true }, { SourceVersion.Version101, true }
                };
                var versionPage = new VersionSelectionPage(context, versions);
                var languagePage = new LanguageSelectionPage(context);
                // The languages are those whose satellite stands beside the program: English is installed.
                Assert.Equal(new object[] { new CultureInfo("en").DisplayName }, languagePage.Controls.Find("comboLanguage", true).OfType<ComboBox>().Single().Items.Cast<object>());
                wizard.AddPage(languagePage);
                wizard.AddPage(versionPage);
                wizard.AddPage(new COSSelectionPage(context));
                wizard.AddPage(new ProjectSelectionPage(context));
                wizard.AddPage(new ConversionPage(context));
                wizard.StartPage = 1;
                wizard.Run(false);
                wizard.Show();
                System.Windows.Forms.Application.DoEvents();

                Assert.Same(versionPage, wizard.ActivePage);
                Assert.False(versionPage.Controls.OfType<RadioButton>().Single(r => r.Name == "radioVersion51").Enabled);
                Buttons(wizard).First(b => b.Name == "buttonNext").PerformClick();
                Assert.IsType<COSSelectionPage>(wizard.ActivePage);
                Assert.Equal(SourceVersion.Version101, context.Version);
                // The wizard is the program's main window (Main runs it, not as a dialog): Cancel ends it.
                Buttons(wizard).First(b => b.Name == "buttonCancel").PerformClick();
                Assert.True(wizard.IsDisposed);
            }
        }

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
