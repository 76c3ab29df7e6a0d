/*
 * Represents a chart value as an ellipse, building its GraphicsPath once in the constructor from
 * the given rectangle.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace EvroLix.Forms.Chart.Shapes
{
    public class EllipseShape : Shape
    {
        private readonly Rectangle _ellipse;
        private readonly GraphicsPath _graphicsPath;

        public EllipseShape(Rectangle ellipse, double value) : base(value)
        {
            _ellipse = ellipse;
            _graphicsPath = new GraphicsPath();
            _graphicsPath.AddEllipse(_ellipse);
        }

        public override GraphicsPath GetPath()
        {
            // Returns the same path instance on each call, so any change a caller makes to it
            // carries over to later uses.
            return _graphicsPath;
        }
    }
}
