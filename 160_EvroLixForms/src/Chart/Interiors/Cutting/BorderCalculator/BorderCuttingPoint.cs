/*
 * Wraps a CuttingPoint as a BorderPoint subtype, so a walk over border points can tell cutting
 * points apart from the others; its string form is prefixed with "CP:".
 */
using EvroLix.Forms.Chart.Interiors.Cutting.CuttingPoints;

namespace EvroLix.Forms.Chart.Interiors.Cutting.BorderCalculator
{
  internal class BorderCuttingPoint : BorderPoint
  {
    internal BorderCuttingPoint(CuttingPoint point) : base(point)
    {
    }
    public override string ToString()
    {
      return string.Format("CP: ({0})", Point.ToString());
    }
  }
}
