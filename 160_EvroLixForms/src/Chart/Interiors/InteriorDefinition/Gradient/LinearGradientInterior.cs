using System;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using System.Drawing;
using EvroLix.Forms.Colors;
using EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition;

namespace EvroLix.Forms.Chart.Interiors.InteriorDefinition.Gradient
{
    /// <summary>
    /// linear gradiented Interior
    /// </summary>
    [Serializable, DataContract]
    public class LinearGradientInterior : GradientInterior
    {
        /// <summary>
        /// Constructor of LinearGradientInterior
        /// </summary>
        /// <param name="colorTable">IColorTable reference for colors</param>
        public LinearGradientInterior(IColorTable colorTable)
            : base( colorTable )
        {
        }
        /// <summary>
        /// Constructor of LinearGradientInterior, which creates new instance as a copy of the passed IGradientInterior instance
        /// </summary>
        /// <param name="colorTable">IColorTable reference for colors</param>
        /// <param name="other">IGradientInterior reference</param>
        internal LinearGradientInterior(IColorTable colorTable, IGradientInterior other )
            : base( colorTable, other )
        {
        }
        /// <summary>
        /// Creates brush that is need to draw shape
        /// </summary>
        /// <param name="graphics">Graphics context</param>
        /// <param name="shapePath">GraphicsPath which defined the shape</param>
        public override Brush GetBrush( Graphics graphics, GraphicsPath shapePath )
        {
            RectangleF rect = shapePath.GetBounds();
            // Adds one unit on each side, so 10x20 bounds become 12x22. A flat path would
            // otherwise give zero width or height, which the brush constructor rejects, and edge
            // pixels could pick up wrapped colour.
            rect.Inflate( 1,1 );

            // The transparent end colours are only placeholders; setting InterpolationColors
            // replaces them with the ColorBlend() result. Angle is in degrees, clockwise from the
            // x-axis.
            return new LinearGradientBrush( rect, Color.Transparent, Color.Transparent, Angle ) { InterpolationColors = ColorBlend() };
        }
    }
}
