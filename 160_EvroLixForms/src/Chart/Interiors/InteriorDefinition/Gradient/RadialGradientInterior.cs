#region

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition;
using EvroLix.Forms.Colors;

#endregion

namespace EvroLix.Forms.Chart.Interiors.InteriorDefinition.Gradient
{
	/// <summary>
	/// Represents a RadialGradientInterior
	/// </summary>
	[Serializable]
	[DataContract]
	public class RadialGradientInterior : GeometryGradientInterior
	{
		#region Constructors

		/// <summary>
		/// Constructs a RadialGradientInterior
		/// </summary>
		/// <param name="colorTable">The intial colortable</param>
		public RadialGradientInterior( IColorTable colorTable )
			: base( colorTable )
		{
		}

		/// <summary>
		/// Clone constructor
		/// </summary>
		/// <param name="colorTable">The color table the new instance will use</param>
		/// <param name="other">The original object</param>
		internal RadialGradientInterior( IColorTable colorTable, IGradientInterior other )
			: base( colorTable, other )
		{
		}

		#endregion

		/// <summary>
		/// Builds the elliptical area the radial brush spans for the given shape outline, in the
		/// shape's own coordinates.
		/// </summary>
		protected override GraphicsPath GetBrushPath( GraphicsPath shapePath )
		{
			// get the rect for our shape, rounded to whole pixels
			RectangleF shapeRect = Rectangle.Round( shapePath.GetBounds() );

			// The drawn region is an ellipse inscribed in the gradient boundary, which is derived
			// from the shape's bounds and the gradient's center position.
			RectangleF gradientBoundary = GetGradientBoundary( shapeRect );

			// Scales the drawn path to match the shape, furthermore if rotation
			// is to be applied, it is applied here as well.
			Matrix gradientTransform = GetTransformMatrix( shapeRect, new Matrix() );

			// Create a path containing the gradient boundary ellipse, transform it and then return it
			GraphicsPath gradientPath = new GraphicsPath();
			gradientPath.AddEllipse( gradientBoundary );

			// The ellipse is built around the origin, so only this transform places, scales and
			// rotates it onto the shape; it must run after the ellipse is added.
			gradientPath.Transform( gradientTransform );

			return gradientPath;
		}

		/// <summary>
		/// Calculates the gradient boundary for the specified path boundary
		/// </summary>
		/// <param name="pathBoundary">The boundary of the path to determine the gradient boundary for</param>
		/// <returns>The gradient boundary rectangle</returns>
		protected override RectangleF GetGradientBoundary( RectangleF pathBoundary )
		{
			//used for the scale factor into gradient path coordinates
			float xReflectedOriginFactor = 1.0f - base.CenterPosition.X;
			float yReflectedOriginFactor = 1.0f - base.CenterPosition.Y;

			//determine the greater of the two factors in each direction
			float largestDirectionalFactor = Math.Max( base.CenterPosition.X, xReflectedOriginFactor );
			// For each axis, the larger of the center's distance to either edge, as a fraction of
			// the size, so the farther edge is always reached.
			float smallestDirectionalFactor = Math.Max( base.CenterPosition.Y, yReflectedOriginFactor );

			//the width of our scaled rectangle
			float scaledWidth = ( pathBoundary.Width * largestDirectionalFactor );
			float scaledHeight = ( pathBoundary.Height * smallestDirectionalFactor );

			//the hypoteneuse leg length is the distance we need from center to scale the rectangle by
			float scaleFactor = (float)Math.Sqrt( scaledWidth * scaledWidth + scaledHeight * scaledHeight );

			//we need the length from vertice to vertice, 
			//which is twice the length from the center of the rectangle outwards (scalefactor)
			float diagonalLength = 2.0f * scaleFactor;

			// A square centered on the origin whose half-side reaches the farthest corner, so its
			// inscribed circle covers the whole shape. E.g. 100x50 bounds with center (0.25, 0.5)
			// give 75 and 25, about 79.06, so the square starts at -79.06 with side 158.11.
			return new RectangleF( -scaleFactor, -scaleFactor, diagonalLength, diagonalLength );
		}
	}
}
