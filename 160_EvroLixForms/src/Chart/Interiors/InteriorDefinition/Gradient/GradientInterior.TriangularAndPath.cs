using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

using EvroLix.Forms.Chart.Interfaces.Interiors;
using EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition;
using EvroLix.Forms.Chart.Interiors;
using EvroLix.Forms.Colors;

namespace EvroLix.Forms.Chart.Interiors.InteriorDefinition.Gradient
{
	#region TriangularGradientInterior

	/// <summary>
	/// Implements a triangular gradient brush that lies above the drawn shape.
	/// </summary>
	[Serializable]
	[DataContract]
	public class TriangularGradientInterior : GeometryGradientInterior
	{
		#region Constructors and Destructors

		/// <summary>
		/// Initializes with a given color table
		/// </summary>
		/// <param name="colorTable">Colors used for gradient interior</param>
		public TriangularGradientInterior(IColorTable colorTable)
			: base(colorTable)
		{
		}

		#endregion Constructors and Destructors

		#region Internals

		/// <summary>
		/// Copy ctor, used to clone an instance (which must be of static type TriangularGradientInterior)
		/// </summary>
		internal TriangularGradientInterior(IColorTable colorTable, IGradientInterior other)
			: base(colorTable, other)
		{
		}

		#endregion Internals

		#region GeometryGradientInterior Implementations

		/// <summary>
		/// Gets a transformed graphics path used for filling a shape determined by the boundary
		/// </summary>
		/// <param name="shapePath">The graphics path used for determining the gradient boundary</param>
		/// <returns>The GraphicsPath instance used for filling a shape.</returns>
		protected override GraphicsPath GetBrushPath(GraphicsPath shapePath)
		{
			// Bounds are rounded to whole units, e.g. a width of 10.4 becomes 10.
			RectangleF shapeBoundary = Rectangle.Round(shapePath.GetBounds()); // Bounding rectangle
			RectangleF gradientBoundary = GetGradientBoundary(shapeBoundary);

			// The triangle has its apex at the top and its base at the bottom of the gradient boundary.
			PointF[] points = new PointF[3];
			// The boundary is a square of side 2r around the origin, so the points are (0,-2r),
			// (-2r,2r) and (2r,2r). The triangle therefore reaches beyond the square.
			points[0] = new PointF(0, -gradientBoundary.Height);
			points[1] = new PointF(-gradientBoundary.Width, gradientBoundary.Height);
			points[2] = new PointF(gradientBoundary.Width, gradientBoundary.Height);

			// The points are built around the origin, and this matrix positions them on the shape.
			Matrix transform = GetTransformMatrix(shapeBoundary, new Matrix());

			GraphicsPath gradientPath = new GraphicsPath();
			gradientPath.AddLines(points);
			gradientPath.Transform(transform);
			return gradientPath;
		}

		/// <summary>
		/// Gets the gradient boundary rectangle, i.e. a square around the origin
		/// whose half side is the distance from the center position to the farthest corner of the shape.
		/// </summary>
		/// <param name="pathBoundary">Boundary rectangle of the shape</param>
		/// <returns>Boundary of the triangle</returns>
		protected override RectangleF GetGradientBoundary(RectangleF pathBoundary)
		{
			// CenterPosition is used as a fraction of the shape size, and the larger side of each
			// axis is taken. Example: X=0.25 gives 0.75, so a width of 200 becomes 150. Y=0.5 with
			// a height of 100 gives 50. The radius is √(150²+50²) ≈ 158.1.
			float factorWidth = 1 - CenterPosition.X;
			float factorHeight = 1 - CenterPosition.Y;

			float factorX = Math.Max(CenterPosition.X, factorWidth);
			float factorY = Math.Max(CenterPosition.Y, factorHeight);

			float width = pathBoundary.Width * factorX;
			float height = pathBoundary.Height * factorY;
			float radius = (float) Math.Sqrt(width * width + height * height);

			return new RectangleF(-radius, -radius, 2 * radius, 2 * radius);
		}

		#endregion GeometryGradientInterior Implementations
	}

	#endregion TriangularGradientInterior

	#region PathGradientInterior

	/// <summary>
	/// Implements the PathGradientInterior, a gradient following an external path definition.
	/// </summary>
	[Serializable]
	[DataContract]
	public class PathGradientInterior : GeometryGradientInterior
	{
		#region Constructors and Destructors

		/// <summary>
		/// Initializes with a given color table
		/// </summary>
		/// <param name="colorTable">Colors used for gradient interior</param>
		public PathGradientInterior(IColorTable colorTable)
			: base(colorTable)
		{
		}

		#endregion Constructors and Destructors

		#region Internals

		/// <summary>
		/// Copy ctor, used to clone an instance (which must be of static type PathGradientInterior)
		/// </summary>
		internal PathGradientInterior(IColorTable colorTable, IGradientInterior other)
			: base(colorTable, other)
		{
		}

		#endregion Internals

		#region GeometryGradientInterior Implementations

		/// <summary>
		/// Gets a transformed graphics path used for filling a shape determined by the boundary
		/// </summary>
		/// <param name="shapePath">The graphics path used for determining the gradient boundary</param>
		/// <returns>The GraphicsPath instance used for filling a shape.</returns>
		protected override GraphicsPath GetBrushPath(GraphicsPath shapePath)
		{
			// The exact center of scaling and positioning the brush shape.
			PointF offsetPoint = GetOffset(shapePath);

			// Transformation matrix
			Matrix transform = null;

			// The clone keeps the caller's shape path untransformed.
			GraphicsPath resultPath = shapePath.Clone() as GraphicsPath;

			// 1. Translate the path to the origin
			transform = new Matrix();
			// Scaling applies about the origin, so the path is moved there first to scale about
			// its own center. Example: with the center at 50 and scale 0.5, the point 100 becomes
			// 50, then 25, then 75.
			transform.Translate(-offsetPoint.X, -offsetPoint.Y);
			resultPath.Transform(transform);

			// 2. Scale the path
			transform = new Matrix();
			transform.Scale(Scale.X, Scale.Y);
			resultPath.Transform(transform);

			// 3. re-translate the path, i.e. shift it back by the path's center.
			transform = new Matrix();
			transform.Translate(offsetPoint.X, offsetPoint.Y);
			resultPath.Transform(transform);

			return resultPath;
		}

		private PointF GetOffset(GraphicsPath shapePath)
		{
			// Right - Width/2 equals X + Width/2, which is the horizontal center of the bounds.
			RectangleF gp = shapePath.GetBounds();

			// Center of the bounding box
			return new PointF(gp.Right - gp.Width / 2, gp.Bottom - gp.Height / 2);
		}

		#endregion GeometryGradientInterior Implementations
	}

	#endregion PathGradientInterior
}
