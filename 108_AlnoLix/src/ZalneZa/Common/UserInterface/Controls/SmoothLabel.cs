/*
 * Label that paints text with anti-aliased grid-fit rendering above 16 points and ClearType
 * grid-fit otherwise.
 */
using System.Windows.Forms;
using System.Drawing.Text;

namespace ZalneZa.Common.UserInterface.Controls {
    internal class SmoothLabel : Label {
        protected override void OnPaint(PaintEventArgs e) {
            e.Graphics.TextRenderingHint = this.Font.SizeInPoints > 16 ?
                TextRenderingHint.AntiAliasGridFit : TextRenderingHint.ClearTypeGridFit;
            base.OnPaint(e);
        }
    }
}
