/*
 * Builds centre-outward gradient brushes for chart interiors. The abstract base holds the centre,
 * as a fraction of the shape's bounds, and a scale. Each subclass supplies the outline the brush
 * follows, typically a boundary rectangle laid around the origin that GetTransformMatrix stretches
 * by Scale, turns by Angle and moves onto the centre. GetBrush wraps that outline in a
 * PathGradientBrush whose centre point is the same centre. The fixed variants swap the boundary
 * for a square sized by the shape's width or height alone and shifted by an offset, computed by
 * one static helper both share.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition;
using EvroLix.Forms.Colors;

namespace EvroLix.Forms.Chart.Interiors.InteriorDefinition.Gradient
{
    /// <summary>
    /// A gradient drawn from a centre outwards over a path (ellipse, rectangle, triangle or the
    /// shape itself). CenterPosition is a fraction of the shape's size, Scale stretches the path
    /// and Angle turns it. The first stop is the colour at the centre.
    /// </summary>
    [Serializable]
    [DataContract]
    [KnownType(typeof(RadialGradientInterior))]
    [KnownType(typeof(RadialFixedGradientInterior))]
    [KnownType(typeof(RectangularGradientInterior))]
    [KnownType(typeof(RectangularFixedGradientInterior))]
    [KnownType(typeof(TriangularGradientInterior))]
    [KnownType(typeof(PathGradientInterior))]
    public abstract class GeometryGradientInterior : GradientInterior, IGeometryGradientInterior
    {
        /// <summary>
        /// Fractions of the shape's bounds, not pixels: (0.5, 0.5) is the middle, (0, 0) the
        /// top-left corner. The DataMember name keeps the serialized name fixed even if the field
        /// is renamed.
        /// </summary>
        [DataMember(Name = "CenterPosition")]
        private PointF _centerPosition = new PointF(0.5f, 0.5f);

        /// <summary>
        /// Per-axis stretch applied to the gradient outline after it is laid around the origin; (1,
        /// 1) leaves it at its boundary size.
        /// </summary>
        [DataMember(Name = "Scale")]
        private PointF _scale = new PointF(1f, 1f);

        /// <summary>
        /// A fresh gradient keeps the field defaults: centre in the middle, scale 1.
        /// </summary>
        internal GeometryGradientInterior(IColorTable colorTable)
            : base(colorTable)
        {
        }

        /// <summary>
        /// Converts another gradient into this shape of gradient. The base takes what all gradients
        /// share; centre and scale come across only when the source is itself a geometry gradient,
        /// otherwise the defaults stay.
        /// </summary>
        internal GeometryGradientInterior(IColorTable colorTable, IGradientInterior other)
            : base(colorTable, other)
        {
            IGeometryGradientInterior geometry = other as IGeometryGradientInterior;
            if (geometry != null)
            {
                _centerPosition = geometry.CenterPosition;
                _scale = geometry.Scale;
            }
        }

        /// <summary>
        /// Not clamped, so values below 0 or above 1 put the centre outside the shape's bounds.
        /// </summary>
        public PointF CenterPosition
        {
            get { return _centerPosition; }
            set { _centerPosition = value; }
        }

        /// <summary>
        /// Negative or zero components are not rejected here; they pass straight into Matrix.Scale.
        /// </summary>
        public PointF Scale
        {
            get { return _scale; }
            set { _scale = value; }
        }

        /// <summary>
        /// The path the brush is built on, in the shape's coordinates.
        /// </summary>
        protected abstract GraphicsPath GetBrushPath(GraphicsPath shapePath);

        /// <summary>
        /// The gradient's boundary around the origin; by default the shape's bounds centred on it.
        /// </summary>
        protected virtual RectangleF GetGradientBoundary(RectangleF pathBoundary)
        {
            // Centred on the origin so that GetTransformMatrix can move it by the centre point.
            // Example: bounds 100 x 50 give (-50, -25, 100, 50).
            return new RectangleF(-pathBoundary.Width / 2, -pathBoundary.Height / 2, pathBoundary.Width, pathBoundary.Height);
        }

        /// <summary>
        /// Moves a path built around the origin to the centre point, turns it by Angle and
        /// stretches it by Scale.
        /// </summary>
        protected Matrix GetTransformMatrix(RectangleF shapeBoundary, Matrix matrix)
        {
            // Translate, Rotate and Scale prepend by default, so a point is scaled first, then
            // turned, then moved onto the centre. The passed matrix is changed and returned.
            // Example: corner (-50, -25), Scale (2, 1), Angle 0, centre (60, 45) gives (-100, -25)
            // and then (-40, 20).
            PointF center = GetCenterPoint(shapeBoundary);
            matrix.Translate(center.X, center.Y);
            matrix.Rotate(Angle);
            matrix.Scale(_scale.X, _scale.Y);
            return matrix;
        }

        /// <summary>
        /// Same centre as the brush outline uses, so the brush's CenterPoint lines up with the
        /// origin the outline was built around.
        /// </summary>
        protected PointF GetCenterPoint(GraphicsPath shapePath)
        {
            return GetCenterPoint(shapePath.GetBounds());
        }

        private PointF GetCenterPoint(RectangleF bounds)
        {
            // Example: bounds (10, 20, 100, 50) with CenterPosition (0.25, 1) give (35, 70).
            return new PointF(bounds.X + bounds.Width * _centerPosition.X, bounds.Y + bounds.Height * _centerPosition.Y);
        }

        /// <summary>
        /// The caller owns the returned brush in every case, including the empty-shape case, and is
        /// expected to dispose it.
        /// </summary>
        public override Brush GetBrush(Graphics graphics, GraphicsPath shapePath)
        {
            // An empty bounding box leaves no area for a path gradient, so a transparent brush is
            // returned instead.
            if (shapePath.GetBounds().IsEmpty)
            {
                // Cloned so the caller can dispose it like any other returned brush without
                // touching the shared system brush.
                return (Brush)Brushes.Transparent.Clone();
            }
            // The outline is needed only while the brush is being built and is disposed on return.
            using (GraphicsPath brushPath = GetBrushPath(shapePath))
            {
                PathGradientBrush brush = new PathGradientBrush(brushPath);
                // In a PathGradientBrush, blend position 0 lies on the path and 1 at the centre
                // point, the reverse of how the stops are described on the class.
                brush.InterpolationColors = InvertedColorBlend();
                // Taken from the shape's own bounds, so CenterPosition (0.5, 0.5) puts the first
                // stop in the middle of the shape.
                brush.CenterPoint = GetCenterPoint(shapePath);
                return brush;
            }
        }
    }

    /// <summary>
    /// A rectangle around the centre, reaching the farthest corner of the shape.
    /// </summary>
    [Serializable]
    [DataContract]
    public class RectangularGradientInterior : GeometryGradientInterior
    {
        /// <summary>
        /// Public constructor used by InteriorFactory; the copy constructor below stays internal.
        /// </summary>
        public RectangularGradientInterior(IColorTable colorTable)
            : base(colorTable)
        {
        }

        internal RectangularGradientInterior(IColorTable colorTable, IGradientInterior other)
            : base(colorTable, other)
        {
        }

        /// <summary>
        /// Rounds the shape's bounds to whole pixels, lays the boundary rectangle around the origin
        /// and moves it onto the centre. Example: bounds (10.4, 20.6, 99.7, 50.2) round to (10, 21,
        /// 100, 50).
        /// </summary>
        protected override GraphicsPath GetBrushPath(GraphicsPath shapePath)
        {
            RectangleF shapeBoundary = Rectangle.Round(shapePath.GetBounds());
            GraphicsPath gradientPath = new GraphicsPath();
            gradientPath.AddRectangle(GetGradientBoundary(shapeBoundary));
            gradientPath.Transform(GetTransformMatrix(shapeBoundary, new Matrix()));
            return gradientPath;
        }

        protected override RectangleF GetGradientBoundary(RectangleF pathBoundary)
        {
            // Each half-size reaches from the centre to the farther edge. Example: width 100,
            // CenterPosition.X 0.25 gives max(0.25, 0.75) x 100 = 75, so the rectangle spans
            // -75..75 and covers the far edge 75 units to the right.
            float halfWidth = pathBoundary.Width * Math.Max(CenterPosition.X, 1 - CenterPosition.X);
            float halfHeight = pathBoundary.Height * Math.Max(CenterPosition.Y, 1 - CenterPosition.Y);
            // Symmetric around the origin; with the centre in the middle this equals the default
            // boundary.
            return new RectangleF(-halfWidth, -halfHeight, 2 * halfWidth, 2 * halfHeight);
        }
    }

    /// <summary>
    /// A rectangular gradient whose size follows the shape's width (or height) only, with the
    /// centre moved by a fixed offset.
    /// </summary>
    [Serializable]
    [DataContract]
    public class RectangularFixedGradientInterior : RectangularGradientInterior, IGeometryGradientInteriorFixed
    {
        /// <summary>
        /// True sizes the square by the shape's width, false by its height.
        /// </summary>
        [DataMember(Name = "DiameterFixedToWidth")]
        private bool _diameterFixedToWidth = true;

        /// <summary>
        /// Shift of the square as a fraction of its diameter; 0 leaves it centred on the centre
        /// point.
        /// </summary>
        [DataMember(Name = "OffsetOfFixedCenter")]
        private float _offsetOfFixedCenter;

        public RectangularFixedGradientInterior(IColorTable colorTable)
            : base(colorTable)
        {
        }

        /// <summary>
        /// Copies the fixed settings only from a source that also has them; otherwise the defaults
        /// (width, no offset) stay.
        /// </summary>
        internal RectangularFixedGradientInterior(IColorTable colorTable, IGradientInterior other)
            : base(colorTable, other)
        {
            IGeometryGradientInteriorFixed fixedOther = other as IGeometryGradientInteriorFixed;
            if (fixedOther != null)
            {
                _diameterFixedToWidth = fixedOther.DiameterFixedToWidth;
                _offsetOfFixedCenter = fixedOther.OffsetOfFixedCenter;
            }
        }

        public bool DiameterFixedToWidth
        {
            get { return _diameterFixedToWidth; }
            set { _diameterFixedToWidth = value; }
        }

        public float OffsetOfFixedCenter
        {
            get { return _offsetOfFixedCenter; }
            set { _offsetOfFixedCenter = value; }
        }

        protected override RectangleF GetGradientBoundary(RectangleF pathBoundary)
        {
            // Delegates to the shared helper so this class and RadialFixedGradientInterior size
            // their boundary the same way.
            return FixedBoundary(pathBoundary, _diameterFixedToWidth, _offsetOfFixedCenter);
        }

        internal static RectangleF FixedBoundary(RectangleF pathBoundary, bool diameterFixedToWidth, float offsetOfFixedCenter)
        {
            // The other side of the shape does not affect the size, so the square can stick out of
            // or fall short of the shape along that side.
            float diameter = diameterFixedToWidth ? pathBoundary.Width : pathBoundary.Height;
            float offset = diameter * offsetOfFixedCenter;
            // The offset moves the square across the fixed side: vertically when fixed to width,
            // horizontally when fixed to height. Example: width 100, offset 0.1, fixed to width
            // gives (-50, -40, 100, 100); height 50, offset 0.2, fixed to height gives (-15, -25,
            // 50, 50).
            return new RectangleF(-diameter / 2 + (diameterFixedToWidth ? 0 : offset), -diameter / 2 + (diameterFixedToWidth ? offset : 0), diameter, diameter);
        }
    }

    /// <summary>
    /// A radial gradient whose diameter follows the shape's width (or height) only, with the
    /// centre moved by a fixed offset.
    /// </summary>
    [Serializable]
    [DataContract]
    public class RadialFixedGradientInterior : RadialGradientInterior, IGeometryGradientInteriorFixed
    {
        /// <summary>
        /// Same meaning and serialized name as the matching field of
        /// RectangularFixedGradientInterior.
        /// </summary>
        [DataMember(Name = "DiameterFixedToWidth")]
        private bool _diameterFixedToWidth = true;

        [DataMember(Name = "OffsetOfFixedCenter")]
        private float _offsetOfFixedCenter;

        public RadialFixedGradientInterior(IColorTable colorTable)
            : base(colorTable)
        {
        }

        /// <summary>
        /// Same copying rule as the rectangular fixed variant: fixed settings only come from a
        /// fixed source.
        /// </summary>
        internal RadialFixedGradientInterior(IColorTable colorTable, IGradientInterior other)
            : base(colorTable, other)
        {
            IGeometryGradientInteriorFixed fixedOther = other as IGeometryGradientInteriorFixed;
            if (fixedOther != null)
            {
                _diameterFixedToWidth = fixedOther.DiameterFixedToWidth;
                _offsetOfFixedCenter = fixedOther.OffsetOfFixedCenter;
            }
        }

        public bool DiameterFixedToWidth
        {
            get { return _diameterFixedToWidth; }
            set { _diameterFixedToWidth = value; }
        }

        public float OffsetOfFixedCenter
        {
            get { return _offsetOfFixedCenter; }
            set { _offsetOfFixedCenter = value; }
        }

        protected override RectangleF GetGradientBoundary(RectangleF pathBoundary)
        {
            // Uses the same square as the rectangular fixed gradient, so switching between the two
            // keeps the gradient's extent.
            return RectangularFixedGradientInterior.FixedBoundary(pathBoundary, _diameterFixedToWidth, _offsetOfFixedCenter);
        }
    }
}
