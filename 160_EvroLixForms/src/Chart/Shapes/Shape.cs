using System.Drawing.Drawing2D;

namespace EvroLix.Forms.Chart.Shapes
{
#if EMPTYSHAPE_COPY // the built EmptyShape stands in EmptyShape.cs
    /// <summary>
    /// Empty shape
    /// </summary>
    public class EmptyShape : Shape
    {
        public EmptyShape() : base(0)
        {
        }

        // No path
        public override GraphicsPath GetPath()
        {
            // Callers must handle a null path, since the empty shape has nothing to draw.
            return null;
        }
    };
#endif

    /// <summary>
    /// this class represents the base class for all shapes
    /// </summary>
    public abstract class Shape
    {
        #region Data Mebers
        private readonly double _value;
        private RectangleCorners _preferedCorners;
        #endregion Data Members

        #region Abstract/Virtual Methods

        /// <summary>
        /// One shared EmptyShape instance with value zero; it can be used instead of null where a
        /// shape is expected.
        /// </summary>
        public static Shape Empty
        {
            get
            {
                return _empty;
            }
        }
        
        /// <summary>
        /// draw the shape
        /// </summary>
        /// <returns>a reference to the GraphicsPath instance that was filled</returns>
        public abstract GraphicsPath GetPath();
        #endregion Abstract/Virtual Methods

        #region Ctor

        protected Shape(double value)
        {
            _value = value;
        }

        #endregion

        #region properties

        public RectangleCorners PreferedCorners
        {
            get
            {
                return _preferedCorners;
            }
            set
            {
                _preferedCorners = value;
            }
        }

        public double Value
        {
            get
            {
                return _value;
            }
        }

        #endregion Properties

        #region Shape Pathes Chages Magic

        /// <summary>
        /// By default corners and radius are ignored and the plain path is returned; subclasses may
        /// override this to give rounded outlines.
        /// </summary>
        public virtual GraphicsPath GetRoundedPath(int radius, RectangleCorners corners)
        {
            return GetPath();
        }

        /// <summary>
        /// Static initialisation gives every caller of Empty the same instance.
        /// </summary>
        private static readonly Shape _empty = new EmptyShape();
        #endregion Shape Pathes Chages Magic
    }
}
