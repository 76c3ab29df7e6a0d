/*
 * Border style that takes up no width and draws nothing.
 */
using System.Drawing;
using System.Windows.Forms;

namespace QuaneRaControls.Borders
{
    internal sealed class BorderNone : AbstractBorder
    {
        public BorderNone() : base(BorderStyle.None)
        { }

        public override int Width
        {
            get { return 0; }
        }

        public override void Draw(Graphics g, Rectangle rect, bool highlight)
        {
        }
    }
}
