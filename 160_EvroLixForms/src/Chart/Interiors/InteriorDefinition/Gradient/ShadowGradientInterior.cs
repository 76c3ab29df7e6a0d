/*
 * Builds a path-gradient shadow that runs from fully transparent at the shape's edge to the shadow
 * color further in. The gradient stops are rebuilt from the shared shadow object whenever its
 * transparency or color is set through this class. They are rebuilt again on every GetBrush call,
 * with a position derived from the blur width in pixels. So each GetBrush call also replaces the
 * stops stored in the base class.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using EvroLix.Forms.Chart.Interfaces;
using EvroLix.Forms.Chart.Interfaces.Interiors;
using EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition;
using EvroLix.Forms.Colors;

namespace EvroLix.Forms.Chart.Interiors.InteriorDefinition.Gradient	
{
	[Serializable]
	[DataContract]
	class ShadowGradientInterior : GeometryGradientInterior, IShadowGradientInterior
	{
		[DataMember]
		readonly IShadow _shadow;

		const float DefaultShadowPos = 0.2f;

		public ShadowGradientInterior(IColorTable colorTable, IShadow shadow) : base(colorTable)
		{
			base.CenterPosition = new PointF(0.5f, 0.5f);
			_shadow = shadow;
			// Stops start at the default position 0.2 and keep it until the first GetBrush call
			// replaces them.
			GenerateShadow(DefaultShadowPos);	
		}
	
		public PointF CenterPosition
		{
			get
			{
				return base.CenterPosition;
			} 
		}

		public PointF Scale
		{
			get
			{
				return base.Scale;
			}
		}

		public float Transparency
		{	
			get
			{
				return _shadow.Transparency;
			}
			set
			{
				_shadow.Transparency = value;
				GenerateShadow(DefaultShadowPos);		
			}
		}
		

		public ColorIndex ShadowColor
		{
			get
			{
				return _shadow.Color;
			}
			set
			{
				_shadow.Color = value;
				GenerateShadow(DefaultShadowPos);
			}
		}

		protected override GraphicsPath GetBrushPath(GraphicsPath shapePath)
		{
			return shapePath;
		}	
		

		public override Brush GetBrush(Graphics graphics, GraphicsPath shapePath)
		{

			RectangleF shapeBoundsRect = shapePath.GetBounds();
			// RectangleF.IsEmpty is true for zero or negative width or height, so this also keeps
			// the height division below from dividing by zero.
			if (shapeBoundsRect.IsEmpty) return Brushes.Transparent.Clone() as Brush;
			
			PathGradientBrush brush = new PathGradientBrush(shapePath);
			
			float shadowBlurInPixels = Painter.TransformPointWidthToPixelWidth(graphics, _shadow.Blur);

			// The blur width as a fraction of the shape height. For example, a 10 pixel blur on a
			// 100 pixel high shape gives 0.1. The result is clamped to 1.
			float shadowPos = Math.Min(1f, shadowBlurInPixels / shapeBoundsRect.Height);

			// Overwrites the stored stops so that the blend read on the next line matches this
			// shape's size.
			GenerateShadow(shadowPos);

			brush.InterpolationColors = ColorBlend();  
			brush.CenterPoint = GetCenterPoint(shapePath);
			return brush;
			
		}

		/// <summary>
		/// For a PathGradientBrush, position 0 is the path boundary and 1 is the center point. The
		/// edge is transparent, and both shadowPos and 1 carry the shadow color, so the color fades
		/// in from the edge to shadowPos and stays solid up to the center.
		/// </summary>
		private void GenerateShadow(float shadowPos)
		{
			ColorIndex color = new ColorIndex(_shadow.Color);
			color.Transparency = _shadow.Transparency;
			Color c = GetColor(color);
			ClearColors();
			AddColor( new GradientColor(new ColorIndex(Color.Transparent), 0) );
			AddColor( new GradientColor(new ColorIndex(c, _shadow.Transparency), shadowPos) );
            AddColor(new GradientColor(new ColorIndex(c, _shadow.Transparency), 1));
		}
	}
}
