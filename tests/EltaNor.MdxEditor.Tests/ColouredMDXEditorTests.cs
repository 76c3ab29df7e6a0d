/*
 * Checks ColouredMDXEditor's colouring by symbol kind, the length of line its parser handles, and
 * XMLViewer's display of backslashes. Colours are compared with ToArgb because a named Color and
 * an equal unnamed one are not equal.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using EltaNor.MdxEditor;
using Xunit;

namespace EltaNor.MdxEditor.Tests
{
    public class ColouredMDXEditorTests
    {
        /// <summary>
        /// Selects the word's first occurrence and returns the colour of that selection, so each
        /// word tested must appear first where it is meant to be checked.
        /// </summary>
        private static Color ColourAt(ColouredMDXEditor editor, string text, string word)
        {
            editor.SelectionStart = text.IndexOf(word);
            editor.SelectionLength = word.Length;
            return editor.SelectionColor;
        }

        [Fact]
        public void MdxTextIsColouredByItsSymbolKinds()
        {
            using (ColouredMDXEditor editor = new ColouredMDXEditor())
            {
                editor.KeywordsColor = Color.Blue;
                editor.FunctionsColor = Color.Red;
                editor.NumbersColor = Color.Green;
                const string mdx = "select Avg(x, 12) from Sales";
                editor.Text = mdx;

                Assert.Equal(mdx, editor.Text);
                Assert.Equal(Color.Blue.ToArgb(), ColourAt(editor, mdx, "select").ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), ColourAt(editor, mdx, "from").ToArgb());
                Assert.Equal(Color.Red.ToArgb(), ColourAt(editor, mdx, "Avg").ToArgb());
                Assert.Equal(Color.Green.ToArgb(), ColourAt(editor, mdx, "12").ToArgb());
                // A plain name that is not a keyword, function or number keeps the default window
                // text colour.
                Assert.Equal(SystemColors.WindowText.ToArgb(), ColourAt(editor, mdx, "Sales").ToArgb());
            }
        }

        // The editor parses the caret's whole line; a one-line query of more than 16000 symbols is parsed whole.
        [Fact]
        public void AOneLineQueryOfMoreThan16000SymbolsIsParsedWhole()
        {
            // Built as a single line with no line break, far longer than 16000 symbols, and ending
            // in "Sales".
            StringBuilder mdx = new StringBuilder("select {");
            for (int i = 0; i < 2000; i++)
                mdx.Append("[Product].[P" + i + "], ");
            mdx.Append("[Product].[All]} on columns from Sales");

            // The parser type is not public, so it is found by name, created and run through
            // reflection with the text and 0.
            Type parserType = typeof(ColouredMDXEditor).Assembly.GetType("EltaNor.MdxEditor.Document.SyntaxParser");
            object parser = Activator.CreateInstance(parserType);
            parserType.GetMethod("Parse").Invoke(parser, new object[] { mdx.ToString(), 0 });

            BindingFlags field = BindingFlags.Instance | BindingFlags.NonPublic;
            // count and ParsedSymbols are private fields: count gives how many symbols were
            // stored, and the last stored symbol must be "Sales", so the parse reached the end of
            // the line.
            int count = (int)parserType.GetField("count", field).GetValue(parser);
            object last = ((Array)parserType.GetField("ParsedSymbols", field).GetValue(parser)).GetValue(count - 1);
            Assert.Equal(18019, count);
            Assert.Equal("Sales", last.GetType().GetField("Symbol").GetValue(last));
        }

        // A file path in the XML is shown with its backslashes.
        [Fact]
        public void XmlTextWithAFilePathIsShownWhole()
        {
            using (EltaNor.XMLViewer.XMLViewer viewer = new EltaNor.XMLViewer.XMLViewer())
            {
                viewer.SetXmlDocument(@"<report><file>C:\temp\new\sales.xml</file></report>");

                // Assumes the viewer's first child control is its RichTextBox; otherwise the cast
                // throws.
                RichTextBox box = (RichTextBox)viewer.Controls[0];
                Assert.Contains(@"C:\temp\new\sales.xml", box.Text);
            }
        }
    }
}
