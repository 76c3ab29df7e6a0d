/*
 * Declares a shadow's settings: a color table and color index, blur, angle, distance, transparency
 * and a show flag; its interior can be read but not replaced.
 */
using EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition;
using EvroLix.Forms.Colors;

namespace EvroLix.Forms.Chart.Interfaces
{
    public interface IShadow
    {
        IColorTable ColorTable { get; set; }
        IInteriorDefinition Interior { get; }
        int Blur { get; set; }
        int Angle { get; set; }
        int Distance { get; set; }
        bool Show { get; set; }
        float Transparency { get; set; }
        ColorIndex Color { get; set; }
    }
}
