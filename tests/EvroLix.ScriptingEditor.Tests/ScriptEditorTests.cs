/*
 * Tests ScriptEditor through its inner EditControlInt and its SettingsForm. The replace-all tests
 * set the text and caret, answer the ReplaceAllInfo question in a handler and compare the
 * resulting text. The settings test clicks OK twice: first while the syntax file is missing, then
 * after it has been created.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace EvroLix.ScriptingEditor.Tests
{
    public class ScriptEditorTests
    {
        /// <summary>
        /// The cast throws if the control is of another type, and Single throws unless exactly one
        /// control has the name.
        /// </summary>
        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        // Replace all from the caret: past the document's end the host is asked whether to go on; a refusal keeps the rest.
        [Theory]
        [InlineData(true, "x = 1\nb = x\nc = x")]
        [InlineData(false, "a = 1\nb = x\nc = x")]
        public void ReplaceAllAsksBeforeWrappingAndMarksTheScriptModified(bool goOn, string expected)
        {
            using (var editor = new ScriptEditor(null))
            {
                var edit = editor.Controls.OfType<EditControlInt>().Single();
                int modified = 0;
                editor.Modified += (s, e) => modified++;
                var asked = new List<SearchStatus>();
                // Each question is recorded, so the test can check that exactly one was asked and
                // which one.
                edit.ReplaceAllInfo += (s, e) => { asked.Add(e.Command); e.Continue = goOn; };
                edit.Text = "a = 1\nb = a\nc = a";
                edit.SetSelection(1, 2, 1, 2);

                Assert.True(edit.ReplaceAll("a", false, false, false, "x"));

                Assert.Equal(expected, edit.Text);
                Assert.Equal(SearchStatus.EndOfDocuReached, Assert.Single(asked));
                Assert.True(editor.Dirty);
                // Modified fires once for the whole replace-all, not once per match.
                Assert.Equal(1, modified);
            }
        }

        // Replace all ignoring case replaces a match that differs in case where it was found, not the line's exact-case one.
        [Fact]
        public void ReplaceAllIgnoringCaseReplacesEachMatchWhereItIsFound()
        {
            using (var editor = new ScriptEditor(null))
            {
                var edit = editor.Controls.OfType<EditControlInt>().Single();
                edit.ReplaceAllInfo += (s, e) => e.Continue = false;
                edit.Text = "b = A + a";
                // With the caret at the start of "b = A + a", both matches lie ahead of it, so no
                // wrap is needed; the handler only answers if it is asked.
                edit.SetSelection(1, 1, 1, 1);

                Assert.True(edit.ReplaceAll("a", false, false, false, "x"));

                Assert.Equal("b = x + x", edit.Text);
            }
        }

        // The settings dialog refuses OK while highlighting names a file that is not there, and saves the settings once it is.
        [Fact]
        public void SettingsDialogSavesOnlyWithAnExistingSyntaxFile()
        {
            // A new Guid gives a temp path that does not exist yet, so the first OK meets a
            // missing file.
            string file = Path.Combine(Path.GetTempPath(), "syntax-" + System.Guid.NewGuid().ToString("N") + ".xml");
            using (var editor = new ScriptEditor(null))
            using (var form = new SettingsForm(null, editor))
            {
                // PerformClick does nothing on a control that cannot be selected, so the form must
                // be shown for the clicks to act.
                form.Show();
                Find<CheckBox>(form, "chckBoxAutoSaveScripts").Checked = true;
                Find<CheckBox>(form, "chckBoxSyntaxHighlighting").Checked = true;
                Find<TextBox>(form, "tBoxSHLDefFile").Text = file;

                Find<Button>(form, "btnOK").PerformClick();
                // The refused OK saved nothing and did not close the dialog.
                Assert.False(editor.Settings.AutoSave);
                Assert.NotEqual(DialogResult.OK, form.DialogResult);

                File.WriteAllText(file, "<ConfigLanguages/>");
                try
                {
                    Find<Button>(form, "btnOK").PerformClick();
                }
                finally
                {
                    // The file is deleted in finally so it is removed even if the click throws.
                    // The later checks read the settings, not the file.
                    File.Delete(file);
                }
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.True(editor.Settings.AutoSave);
                Assert.True(editor.Settings.HighlightingInDlg);
                Assert.Equal(file, editor.Settings.SyntaxFile);
            }
        }
    }
}
