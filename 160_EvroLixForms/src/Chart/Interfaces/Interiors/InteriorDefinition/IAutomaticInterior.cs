/*
 * Declares a fill with an initial and a current color, a default initial index, a write-only
 * offset, and Reset and Next methods.
 */
using EvroLix.Forms.Colors;

namespace EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition
{
    public interface IAutomaticInterior : IInteriorDefinition
    {
        int DefaultInitialIndex { get; }
        int Offset { set; }
        ColorIndex InitialColor { get; set; }
        ColorIndex CurrentColor { get; }
        void Reset();
        void Next();
    }
}
