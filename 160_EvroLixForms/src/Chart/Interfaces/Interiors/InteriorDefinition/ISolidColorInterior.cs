/*
 * Declares a single-color fill given by one color index.
 */
using EvroLix.Forms.Colors;

namespace EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition
{
    public interface ISolidColorInterior : IInteriorDefinition
    {
        ColorIndex Color { get; set; }
    }
}
