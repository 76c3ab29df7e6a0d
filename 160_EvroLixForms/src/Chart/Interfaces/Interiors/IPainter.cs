/*
 * Declares what turns a shape path into a Pen and a Brush for a Graphics, using a color table and
 * a cutting.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using EvroLix.Forms.Colors;

namespace EvroLix.Forms.Chart.Interfaces.Interiors
{
   public interface IPainter
   {
      Pen GetPen(Graphics graphics, GraphicsPath shapePath);
      Brush GetBrush(Graphics graphics, GraphicsPath shapePath);

      IColorTable ColorTable { get; set; }
      ICutting Cutting { get; set; }
   }
}
