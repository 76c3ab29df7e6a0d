/*
 * Declares a gradient that also has a transparency and a shadow color index.
 */
using EvroLix.Forms.Colors;

namespace EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition
{
   public interface IShadowGradientInterior : IGradientInterior
   {
      float Transparency { get; set; }
      ColorIndex ShadowColor { get; set; }
   }
}
