using System.Drawing;
using EltaNor.MdxEditor;
using Xunit;

namespace EltaNor.MdxEditor.Tests
{
    public class ColouredMDXEditorTests
    {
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
                Assert.Equal(SystemColors.WindowText.ToArgb(), ColourAt(editor, mdx, "Sales").ToArgb());
            }
        }
    }
}
