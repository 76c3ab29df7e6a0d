/*
 * Checks that CustomDataDialog, set up as an MDX editor and closed with OK, gives back the
 * editor's text as one MDX entry.
 */
using System.Linq;
using System.Windows.Forms;
using EltaNor.Controls;
using EltaNor.MdxEditor;
using Xunit;

namespace EltaNor.FormulaEditor.Tests
{
    public class CustomDataDialogTests
    {
        /// <summary>
        /// Depth-first over the control tree: it returns the first control of type T in Controls
        /// order, or null when there is none.
        /// </summary>
        private static T Find<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                T found = c as T ?? Find<T>(c);
                if (found != null) return found;
            }
            return null;
        }

        [Fact]
        public void EditedMdxIsReturnedAsOneMdxEntryOnOk()
        {
            using (CustomDataDialog dialog = new CustomDataDialog())
            {
                dialog.SetStyleMDXEditor(false);
                Assert.Equal("Edit custom MDX", dialog.Text);
                Find<ColouredMDXEditor>(dialog).Text = "[Measures].[Sales] * 2";

                // Shown modelessly so that Close, with DialogResult already OK, ends the dialog as
                // accepted; the collection is read only after closing.
                dialog.Show();
                dialog.DialogResult = DialogResult.OK;
                dialog.Close();

                Assert.Equal(1, dialog.CustomDataCollection.Count);
                Assert.Equal(CustomDataType.MDX, dialog.CustomDataCollection[0].Type);
                Assert.Equal("[Measures].[Sales] * 2", dialog.CustomDataCollection[0].Text);
            }
        }
    }
}
