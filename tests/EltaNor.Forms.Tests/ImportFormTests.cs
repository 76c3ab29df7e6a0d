/*
 * Shows ImportForm modally for an object whose name clashes and reads back the user's choice.
 * Setup matches the designer tests: a temporary folder, XDG_CONFIG_HOME pointed at it, a
 * ClientProgramContext, and one Desktop ApplicationContext with no parser. ShowAndAnswer acts on
 * the form from a timer tick once it is visible. The asserts then read the dialog result, the
 * form's SelectedAction and the NewObjectName written into the ImportedObjectInformation.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EltaNor.Common;
using EltaNor.Common.Tests;
using Xunit;
using ZalneZa.Common;
using ApplicationContext = EltaNor.Common.ApplicationContext;
using ApplicationType = EltaNor.Common.ApplicationType;
using ZalneZaContext = ZalneZa.Common.Application.ApplicationContext;

namespace EltaNor.Forms.Tests
{
    /// <summary>
    /// Shares its collection name with the designer tests, so xUnit runs these classes one after
    /// the other, never in parallel.
    /// </summary>
    [Collection("Client program")]
    public class ImportFormTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "eltanor-forms-" + Guid.NewGuid().ToString("N"));
        private readonly ApplicationContext _context;

        public ImportFormTests()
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

        private static T Find<T>(Control parent, string name) where T : Control
        {
            return parent.Controls.Find(name, true).OfType<T>().Single();
        }

        // Shows the form as the importers do and acts on it, as the user would, once it is open.
        private static DialogResult ShowAndAnswer(ImportForm form, ImportedObjectInformation info, Action<ImportForm> answer)
        {
            // The timer ticks inside ShowDialog's modal loop and waits until the form is visible;
            // it stops before answering, so answer runs exactly once.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                if (!form.Visible)
                    return;
                timer.Stop();
                answer(form);
            };
            timer.Start();
            // Returns only when the form closes, so answer must close it, by OK or Close, or the
            // test never ends.
            return form.ShowDialog(info);
        }

        [Fact]
        public void TheTypedNewNameIsGivenBackWithTheRenameChoice()
        {
            // "Sales1" is taken, so the form proposes "Sales2"; the user types another name and confirms.
            ImportedObjectInformation info = new ImportedObjectInformation(ContextObjectType.Report, "Sales", true, false, name => name != "Sales1");
            string proposed = null;
            using (ImportForm form = new ImportForm(_context, false))
            {
                DialogResult result = ShowAndAnswer(form, info, f =>
                {
                    TextBox newName = Find<TextBox>(f, "tbNewName");
                    proposed = newName.Text;
                    // Replacing the proposal checks that the typed text, not the proposal, is
                    // written to info.NewObjectName.
                    newName.Text = "Sales_2024";
                    Find<Button>(f, "buttonOK").PerformClick();
                });

                Assert.Equal(DialogResult.OK, result);
                Assert.Equal("COS Import", form.Text);
                Assert.Equal("Sales2", proposed);
                Assert.Equal(ImportAction.Rename, form.SelectedAction);
                Assert.Equal("Sales_2024", info.NewObjectName);
            }
        }

        [Fact]
        public void ARefusedNameBlocksOkAndClosingWithoutOkSkipsTheObject()
        {
            // The object may not be replaced, so overwriting is not offered; a name starting with a digit is refused,
            // and the object keeps its name.
            ImportedObjectInformation info = new ImportedObjectInformation(ContextObjectType.Report, "Sales", false, false, null);
            bool overwriteOffered = true, okAfterDigit = true;
            using (ImportForm form = new ImportForm(_context, true))
            {
                DialogResult result = ShowAndAnswer(form, info, f =>
                {
                    overwriteOffered = Find<RadioButton>(f, "rbOverwriteObject").Enabled;
                    Find<TextBox>(f, "tbNewName").Text = "1Sales";
                    // Read straight after the text change: a name starting with a digit must leave
                    // OK disabled.
                    okAfterDigit = Find<Button>(f, "buttonOK").Enabled;
                    // Closing without OK gives a result other than OK, and SelectedAction becomes
                    // SkipObject while the object's name stays as it was.
                    f.Close();
                });

                Assert.NotEqual(DialogResult.OK, result);
                Assert.False(overwriteOffered);
                Assert.False(okAfterDigit);
                Assert.Equal(ImportAction.SkipObject, form.SelectedAction);
                Assert.Equal("Sales", info.NewObjectName);
            }
        }
    }
}
