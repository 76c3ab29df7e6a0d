/*
 * Wraps a rectangle as a chart shape: its plain path is built once and reused, while rounded
 * outlines are built on request.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace EvroLix.Forms.Chart.Shapes
{
	public class RectangleShape : Shape
	{
		readonly Rectangle _rectangle;
		GraphicsPath _grPath;

		public RectangleShape (Rectangle rectangle, double value)
			: base (value)
		{
			_rectangle = rectangle;

			_grPath = new GraphicsPath ();
			_grPath.AddRectangle (_rectangle);
		}

		public override GraphicsPath GetRoundedPath (int radius, RectangleCorners corners)
		{
			// A zero radius yields the cached plain path, not a new one.
			if (radius == 0)
				return GetPath ();
			else
				return RoundedRectanglePath.Create (_rectangle, radius, corners);
		}

		public override GraphicsPath GetPath ()
		{
			return _grPath;
		}
	}
}
