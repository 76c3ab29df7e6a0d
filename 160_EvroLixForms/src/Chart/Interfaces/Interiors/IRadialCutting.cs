/*
 * Extends a cutting with a third cutting point and a read-only center and radius.
 */
using System.Drawing;
using EvroLix.Forms.Chart.Interiors.Cutting.CuttingPoints;

namespace EvroLix.Forms.Chart.Interfaces.Interiors
{
    public interface IRadialCutting : ICutting
    {
        CuttingPoint ThirdCuttingPoint { get; set; }
        PointF Center { get; }
        float Radius { get; }
    }
}
