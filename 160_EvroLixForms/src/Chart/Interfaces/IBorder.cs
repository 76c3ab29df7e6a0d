/*
 * Declares the settings of an outline: an automatic flag, radius, the interior that paints it,
 * width and dash style, with Enabled readable but not settable.
 */
using System.Drawing.Drawing2D;
using EvroLix.Forms.Chart.Interfaces.Interiors;
using EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition;

namespace EvroLix.Forms.Chart.Interfaces
{
    public interface IBorder
    {
        bool IsAutomatic { get; set; }

        int Radius { get; set; }
        IInteriorDefinition Interior { get; set; }
        float Width { get; set; }
        DashStyle DashStyle { get; set; }
        bool Enabled { get; }
    }
}
