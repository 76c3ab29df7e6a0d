/*
 * Rotates a shape path into the orientation used for cutting, then rotates the cut region back,
 * treating the four preferred corners as two pairs. Both methods work on clones, so the caller's
 * path and region are left as they were. Denormalize undoes what Normalize applied for the same
 * boundary and corners.
 */
using System.Drawing.Drawing2D;
using System.Drawing;
using EvroLix.Forms.Chart.Shapes;

namespace EvroLix.Forms.Chart.Interiors.Cutting.ShapeTransormers
{
    public class CuttinigShapeTransformerVertical : CuttinigShapeTransformer
    {
        #region Public Methods (2) 

        public override GraphicsPath NormalizeShapeForCutting(RectangleF boundary, GraphicsPath shapePath, RectangleCorners preferedCorners)
        {
            GraphicsPath nonrotatedPath = (GraphicsPath)shapePath.Clone();

            switch (preferedCorners)
            {
                case RectangleCorners.Left:
                case RectangleCorners.Right:
                    // Left and right need only the quarter turn; any other corner value returns
                    // the clone unchanged.
                    nonrotatedPath.Transform(Rotate270);
                    break;

                case RectangleCorners.Top:
                case RectangleCorners.Bottom:
                    using (Matrix matrix = new Matrix())
                    {
                        // Matrix calls prepend, so points are rotated first and scaled after. For
                        // a 200 by 100 boundary the factors are 2 and 0.5; a zero width or height
                        // makes them infinite.
                        float scaleX = boundary.Width / boundary.Height;
                        float scaleY = boundary.Height / boundary.Width;

                        matrix.Scale(scaleX, scaleY);
                        matrix.Rotate(270);

                        nonrotatedPath.Transform(matrix);
                    }
                    break;
            }

            return nonrotatedPath;
        }

        public override Region DenormalizeShapeAfterCutting(RectangleF boundary, Region cuttedShapeRegion, RectangleCorners preferedCorners)
        {
            Region rotatedPath = cuttedShapeRegion.Clone();

            switch (preferedCorners)
            {
                case RectangleCorners.Left:
                case RectangleCorners.Right:
                    rotatedPath.Transform(Derotate270);
                    break;

                case RectangleCorners.Top:
                case RectangleCorners.Bottom:
                    using (Matrix matrix = new Matrix())
                    {
                        // The names are swapped against the call below. For 200 by 100, Scale gets
                        // 2 and 0.5, and the prepended -270 rotation runs first, which makes this
                        // the inverse of the normalizing matrix.
                        float scaleX = boundary.Height / boundary.Width;
                        float scaleY = boundary.Width / boundary.Height;

                        matrix.Scale(scaleY, scaleX);
                        matrix.Rotate(-270);

                        rotatedPath.Transform(matrix);
                    }
                    break;
            }

            return rotatedPath;
        }

        #endregion Public Methods 
    }
}
