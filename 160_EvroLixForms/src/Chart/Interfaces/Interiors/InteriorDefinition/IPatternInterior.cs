/*
 * Declares a hatch fill: a HatchStyle with foreground and background color indexes.
 */
using System.Drawing.Drawing2D;
using EvroLix.Forms.Colors;

namespace EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition
{
    public interface IPatternInterior : IInteriorDefinition
    {
        ColorIndex Foreground { get; set; }
        ColorIndex Background { get; set; }
        HatchStyle HatchStyle { get; set; }
    }
}
