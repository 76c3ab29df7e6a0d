/*
 * Draws a doughnut slice: it reuses the pie slice's angles and outer rectangle and adds an inner
 * circle rectangle, so the path is a ring segment instead of a wedge.
 */
using System.Drawing;
using System.Drawing.Drawing2D;


namespace EvroLix.Forms.Chart.Shapes
{
    public class DoughnutPieceShape : PiePieceShape
    {
        #region Constructors ////////////////////////////////////////////////////////

        public DoughnutPieceShape(Point centre, float radius, float innerRadius, float degree1, float degree2, double value)
            : base(centre, radius, degree1, degree2, value)
        {
            // Built like the outer rectangle: the bounding square of the inner circle around the
            // centre, with each value truncated to int.
            this._innerCircleRect = new Rectangle((int)(centre.X - innerRadius), (int)(centre.Y - innerRadius),
            (int)(2 * innerRadius), (int)(2 * innerRadius));
        }
        #endregion End of Constructors //////////////////////////////////////////////


        #region Methods /////////////////////////////////////////////////////////////

        protected override void CreateGraphicsPath()
        {
            Path.AddArc(CircleRect, StartAngle, SweepAngle);
            // Traces the inner arc backwards from the end angle to the start, so CloseFigure joins
            // the inner start back to the outer start and the outline never crosses itself.
            Path.AddArc(_innerCircleRect, StartAngle + SweepAngle, -SweepAngle);
            Path.CloseFigure();
        }
        #endregion End of Methods ///////////////////////////////////////////////////


        #region Member Fields ///////////////////////////////////////////////////////
        private readonly Rectangle _innerCircleRect;
        #endregion End of Member Fields /////////////////////////////////////////////
    }
}
