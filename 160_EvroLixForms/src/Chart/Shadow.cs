using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using EvroLix.Forms.Chart.Interfaces;
using EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition;
using EvroLix.Forms.Chart.Interiors;
using EvroLix.Forms.Chart.Interiors.InteriorDefinition.Gradient;
using EvroLix.Forms.Chart.Shapes;
using EvroLix.Forms.Colors;

namespace EvroLix.Forms.Chart
{
    /// <summary>
    /// The shadow under a shape: a blurred copy of its outline in Color, moved by Distance (in
    /// points) in the direction of Angle (in degrees).
    /// </summary>
    [Serializable]
    [DataContract]
    public class Shadow : IShadow
    {
        [NonSerialized]
        private IColorTable _colorTable = Colors.ColorTable.Empty;

        public Shadow()
        {
            Blur = 5;
            Angle = 45;
            Distance = 3;
            Transparency = 0.5f;
            Color = new ColorIndex(System.Drawing.Color.Black);
        }

        public IColorTable ColorTable
        {
            get { return _colorTable; }
            set { _colorTable = value ?? Colors.ColorTable.Empty; }
        }

        /// <summary>
        /// A gradient from the shadow's colour to transparent at its blurred edge.
        /// </summary>
        public IInteriorDefinition Interior
        {
            get { return new ShadowGradientInterior(_colorTable, this); }
        }

        [DataMember(Name = "Blur")]
        public int Blur { get; set; }

        [DataMember(Name = "Angle")]
        public int Angle { get; set; }

        [DataMember(Name = "Distance")]
        public int Distance { get; set; }

        [DataMember(Name = "Show")]
        public bool Show { get; set; }

        [DataMember(Name = "Transparency")]
        public float Transparency { get; set; }

        [DataMember(Name = "Color")]
        public ColorIndex Color { get; set; }

        /// <summary>
        /// The offset of the shadow in pixels.
        /// </summary>
        public Point GetTranslatePoint(Graphics graphics)
        {
            float distance = Painter.TransformPointWidthToPixelWidth(graphics, Distance);
            double radians = Angle * Math.PI / 180.0;
            return new Point((int)Math.Round(distance * Math.Cos(radians)), (int)Math.Round(distance * Math.Sin(radians)));
        }

        /// <summary>
        /// The shadow's outline: the shape with all corners rounded a little more than its border.
        /// </summary>
        public static GraphicsPath GetShadowPath(Graphics graphics, Shape shape, ShapeFormat shapeFormat)
        {
            int radius = (int)Painter.TransformPointWidthToPixelWidth(graphics, shapeFormat.Border.Radius);
            return shape.GetRoundedPath(radius + 5, RectangleCorners.All);
        }
    }
}
