/*
 * Declares how a shape's paint area is cut: an orientation, two cutting points and an invert flag.
 * The types chain: the path from NormalizeShapeForCutting fits CreateCuttingRegion, whose Region
 * fits DenormalizeShapeAfterCutting, with the same boundary and preferred corners passed to both
 * ends.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using EvroLix.Forms.Chart.Interiors.Cutting;
using EvroLix.Forms.Chart.Interiors.Cutting.CuttingPoints;
using EvroLix.Forms.Chart.Shapes;

namespace EvroLix.Forms.Chart.Interfaces.Interiors
{
   public interface ICutting
   {
      bool Invert { get; set; }
      CuttingOrientation Orientation { get; set; }
      CuttingPoint FirstCuttingPoint { get; set; }
      CuttingPoint SecondCuttingPoint { get; set; }

      Region CreateCuttingRegion(GraphicsPath shapePath);
      GraphicsPath NormalizeShapeForCutting(RectangleF boundary, GraphicsPath shapePath, RectangleCorners preferedCorners);
      Region DenormalizeShapeAfterCutting(RectangleF boundary, Region cuttedShapeRegion, RectangleCorners preferedCorners);
      ICutting AsLinear();
      ICutting AsRadial();
      ICutting AsNone();
      ICutting Clone();
   }
}
