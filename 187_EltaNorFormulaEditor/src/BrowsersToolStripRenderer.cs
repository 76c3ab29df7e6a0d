/*
 * Renders tool strips in the system style, with the border left undrawn.
 */
namespace EltaNor.FormulaEditor
{
    using System.Windows.Forms;

    public class BrowsersToolStripRenderer : ToolStripSystemRenderer
    {
        /// <summary>
        /// Empty override skips the base border painting.
        /// </summary>
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
        }
    }
}
