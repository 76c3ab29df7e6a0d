using System;
using System.Drawing;
using EvroLix.Forms.Chart.Interiors.Cutting.CuttingPoints;

namespace EvroLix.Forms.Chart.Interiors.Cutting.BorderCalculator
{
    /// <summary>
    /// A point on the shape's bounding rectangle. Points sort along the border: down the left
    /// edge, right along the bottom, up the right edge and back left along the top.
    /// </summary>
    public class BorderPoint : IComparable<BorderPoint>
    {
        internal const float DefaultScreenWidth = 1000f;
        internal const float DefaultScreenHeight = 1000f;

        private readonly CuttingPoint _point;

        internal BorderPoint(CuttingPoint point)
        {
            _point = point;
        }

        public CuttingPoint Point
        {
            get { return _point; }
        }

        private PointF Normalized
        {
            get { return _point.GetScreenPoint(DefaultScreenWidth, DefaultScreenHeight, 0, 0); }
        }

        /// <summary>
        /// The distance along the border from the top left corner, in units of one edge (0 to 4).
        /// </summary>
        private float BorderPosition
        {
            get
            {
                PointF p = Normalized;
                float x = p.X / DefaultScreenWidth;
                float y = p.Y / DefaultScreenHeight;
                if (x <= 0) return y;
                if (y >= 1) return 1 + x;
                if (x >= 1) return 2 + (1 - y);
                return 3 + (1 - x);
            }
        }

        public int CompareTo(BorderPoint other)
        {
            return BorderPosition.CompareTo(other.BorderPosition);
        }

        public override bool Equals(object obj)
        {
            BorderPoint other = obj as BorderPoint;
            return other != null && Normalized == other.Normalized;
        }

        public override int GetHashCode()
        {
            return Normalized.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("BP: ({0})", Point.ToString());
        }
    }
}
