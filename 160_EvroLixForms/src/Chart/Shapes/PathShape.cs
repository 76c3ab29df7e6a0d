/*
 * Builds a chart shape from polygons: each AddPolygon call adds a figure to one GraphicsPath, and
 * GetPath returns that same instance, so later additions show up in a path a caller already holds.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace EvroLix.Forms.Chart.Shapes
{
        /// <summary>
    /// this class represent a path shape
    /// </summary>
    public class PathShape : Shape
    {        
        #region Data Members
    	private GraphicsPath _path = new GraphicsPath();
        #endregion Data Members

        #region Ctor
        public PathShape(double value) : base(value)
        {
        }
        #endregion

        #region Methods

        public void AddPolygon(Point[] points)
        {
            _path.AddPolygon(points);
        }

        public override GraphicsPath GetPath()
        {
            return _path;
        }
        #endregion
    }
}
