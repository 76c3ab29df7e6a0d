using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using EvroLix.Forms.Chart.Interfaces;
using EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition;
using EvroLix.Forms.Chart.Interiors;

namespace EvroLix.Forms.Chart
{
    /// <summary>
    /// The outline of a shape. Width and Radius are in points; the border is drawn only when it
    /// has an enabled, non-empty interior and a width.
    /// </summary>
    [Serializable]
    [DataContract]
    public class Border : IBorder
    {
        [DataMember(Name = "IsAutomatic")]
        public bool IsAutomatic { get; set; }

        [DataMember(Name = "Radius")]
        public int Radius { get; set; }

        [DataMember(Name = "Interior")]
        public IInteriorDefinition Interior { get; set; }

        [DataMember(Name = "Width")]
        public float Width { get; set; }

        [DataMember(Name = "DashStyle")]
        public DashStyle DashStyle { get; set; }

        public Border()
        {
            Interior = (IInteriorDefinition)Painter.Empty;
            Width = 1f;
            DashStyle = DashStyle.Solid;
        }

        public bool Enabled
        {
            get { return Interior != null && Interior.Enabled && !(Interior is EmptyInterior) && Width > 0; }
        }

        public float GetWidthInPixels(Graphics graphics)
        {
            return Enabled ? Painter.TransformPointWidthToPixelWidth(graphics, Width) : 0f;
        }

        /// <summary>
        /// The interior's pen over the given path, with the border's width and dash style.
        /// </summary>
        public Pen GetPen(Graphics graphics, GraphicsPath path)
        {
            Pen pen = Interior.GetPen(graphics, path);
            pen.Width = Math.Max(1f, GetWidthInPixels(graphics));
            pen.DashStyle = DashStyle;
            return pen;
        }
    }
}
