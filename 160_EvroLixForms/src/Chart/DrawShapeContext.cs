/*
 * Carries drawing settings for a chart shape: the axis-crossing value, its pixel offset and a
 * direction flag, all fixed at construction and exposed read-only, plus a preferred-corners choice
 * that can be changed later.
 */
using EvroLix.Forms.Chart.Shapes;

namespace EvroLix.Forms.Chart
{
    public class DrawShapeContext
    {
        private readonly double _axisCrossesAt;
        private readonly int _axisCrossesAtPixelOffset;
        private readonly bool _verticalDirection;

        public RectangleCorners PreferedCorners { get; set; } 

        /// <summary>
        /// Defaults to crossing at zero, with no pixel offset and the vertical direction.
        /// </summary>
        public DrawShapeContext() : this(0,0, true) { }

        public DrawShapeContext(double axisCrossesAt, int axisCrossesAtPixelOffset, bool verticalDirection)
        {
            _axisCrossesAt = axisCrossesAt;
            _axisCrossesAtPixelOffset = axisCrossesAtPixelOffset;
            _verticalDirection = verticalDirection;
        }

        public double AxisCrossesAt
        {
            get { return _axisCrossesAt; }
        }

        public int AxisCrossesAtPixelOffset
        {
            get { return _axisCrossesAtPixelOffset; }
        }

        public bool VerticalDirection
        {
            get { return _verticalDirection; }
        }
    }
}
