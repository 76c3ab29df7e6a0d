/*
 * Builds a pie slice path from a centre, radius and two angles given with zero at the top. The
 * constructor converts these into GDI+ start and sweep angles and an integer bounding square. The
 * path is filled on the first GetPath call through the virtual CreateGraphicsPath, which
 * subclasses override to draw other outlines.
 */
using System.Drawing;
using System.Drawing.Drawing2D;


namespace EvroLix.Forms.Chart.Shapes
{
    /// <summary>
    /// Gets <see cref="GraphicsPath" /> representing pie shapes according to
    /// specified circle center, radius and pies angles.
    /// </summary>
    /// <remarks>Used <see href="http://en.wikipedia.org/wiki/Circle_sector">source</see>.</remarks>
    public class PiePieceShape : Shape
    {
        #region Properties //////////////////////////////////////////////////////////

        protected GraphicsPath Path
        {
            get;
            set;
        }

        public Rectangle CircleRect
        {
            get
            {
                return _circleRect;
            }
        }

        /// <summary>
        /// In GDI+ degrees, measured clockwise from the positive x axis.
        /// </summary>
        protected float StartAngle
        {
            get
            {
                return _startAngle;
            }
        }

        protected float SweepAngle
        {
            get
            {
                return _sweepAngle;
            }
        }

        #endregion End of Properties ////////////////////////////////////////////////


        #region Constructors ////////////////////////////////////////////////////////

        public PiePieceShape(Point centre, float radius, float degree1, float degree2, double value)
            : base(value)
        {
            // Subtracting 90 moves zero from the x axis to the top, e.g. degree1 = 0 gives a start
            // angle of -90.
            this._startAngle = degree1 - 90;
            this._sweepAngle = degree2 - degree1;

            // Wraps slices that cross the top: degree1 = 350 and degree2 = 20 give start 260 and
            // sweep -330 + 360 = 30. Equal degrees give a zero sweep.
            if (degree1 > degree2)
            {
                this._sweepAngle += 360;
            }

            // The casts truncate: centre (10, 10) and radius 4.6 give X = (int)5.4 = 5 and width
            // (int)9.2 = 9.
            this._circleRect = new Rectangle((int)(centre.X - radius), (int)(centre.Y - radius),
            (int)(2 * radius), (int)(2 * radius));

            Path = new GraphicsPath();
        }

        #endregion End of Constructors //////////////////////////////////////////////


        #region Methods /////////////////////////////////////////////////////////////

        public override GraphicsPath GetPath()
        {
            // Figures are added only while the path is empty, so later calls return the same path
            // without adding them again.
            if (Path.PointCount == 0)
            {
                CreateGraphicsPath();
            }
            return Path;
        }

        protected virtual void CreateGraphicsPath()
        {
            Path.AddPie(_circleRect, _startAngle, _sweepAngle);
        }
        #endregion End of Methods ///////////////////////////////////////////////////


        #region Member Fields ///////////////////////////////////////////////////////
        private readonly float _startAngle;
        private readonly float _sweepAngle;
        private readonly Rectangle _circleRect;
        #endregion End of Member Fields /////////////////////////////////////////////
    }
}
