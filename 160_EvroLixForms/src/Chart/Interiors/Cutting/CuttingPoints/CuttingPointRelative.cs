/*
 * Cutting point kept as fractions of the shape's size. It maps to screen coordinates by scaling
 * with the shape's size and then offsetting. Moves given in pixels are turned back into fractions.
 * Values from the UI are taken as percentages.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;

namespace EvroLix.Forms.Chart.Interiors.Cutting.CuttingPoints
{
    /// <summary>
    /// A point given as fractions of the shape's width and height: (1, 0.5) is the middle of the
    /// right edge.
    /// </summary>
    [DataContract, Serializable]
    public class CuttingPointRelative : CuttingPoint
    {
        public CuttingPointRelative(PointF point)
            : base(point)
        { }

        public CuttingPointRelative(float x, float y)
            : this(new PointF(x, y))
        { }

        public override PointF GetScreenPoint(Single width, Single height, Single left, Single top)
        {
            // Example: width 200, height 100, left 10, top 20 and point (0.5, 0.25) give (110,
            // 45).
            return new PointF(left + Point.X * width, top + Point.Y * height);
        }

        public override void MoveX(Single deltaX, Single shapeWidth)
        {
            // A move of 20 pixels on a shape 200 wide adds 0.1; a zero width yields infinity or
            // NaN, which makes IsValid false.
            Point = new PointF(Point.X + deltaX / shapeWidth, Point.Y);
        }

        public override void MoveY(Single deltaY, Single shapeHeight)
        {
            Point = new PointF(Point.X, Point.Y + deltaY / shapeHeight);
        }

        /// <summary>
        /// The UI gives percentages: 50 is 0.5.
        /// </summary>
        public override void SetXFromUI(Single positionX)
        {
            SetX(positionX / 100.0f);
        }

        public override void SetYFromUI(Single positionY)
        {
            SetY(positionY / 100.0f);
        }

        public override Boolean IsValid
        {
            // Valid only inside the unit square with its edges included; moves are not clamped, so
            // they can leave it.
            get { return Point.X >= 0 && Point.X <= 1 && Point.Y >= 0 && Point.Y <= 1; }
        }

        public override CuttingPoint Clone()
        {
            // PointF is a struct, so the clone gets its own copy of the coordinates.
            return new CuttingPointRelative(Point);
        }

        public override string ToString()
        {
            // Both coordinates are shown with two decimals.
            return string.Format("CP Rel ({0}, {1})", Point.X.ToString("F2"), Point.Y.ToString("F2"));
        }
    }
}
