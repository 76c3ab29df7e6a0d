using System.Drawing;
using System.Windows.Forms;

namespace QuaneRaControls.Borders
{
    /// <summary>
    /// Represents the Border of the Control - to be drawed outside the Client Rectangle, occupying no space inside.
    /// Does not deal with Images.
    /// </summary>
    internal sealed class Border3D : AbstractBorder
    {
        public Border3D()
            : base(BorderStyle.Fixed3D)
        {
        }

        #region AbstractBorder Members

        public override int Width
        {
            // Two pixels, the thickness of the sunken 3D edge drawn below.
            get { return 2; }
        }

        public override void Draw(Graphics g, Rectangle rect, bool highlight)
        {
            // Always sunken; the highlight flag is ignored, so hovering or focus leaves the border
            // unchanged.
            ControlPaint.DrawBorder3D(g, rect, Border3DStyle.Sunken);
        }

        #endregion
    }
}
