/*
 * Declares a factory that builds each kind of fill definition on a shared color table: empty,
 * solid, automatic, gradient, shadow gradient, hatch pattern and image interiors. A solid fill can
 * start from a raw table index, a Color or a ColorIndex. Radial and rectangular gradients also
 * have fixed variants, typed as IGeometryGradientInteriorFixed.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition;
using EvroLix.Forms.Colors;

namespace EvroLix.Forms.Chart.Interfaces.Interiors
{
    public interface IInteriorFactory
    {
        IColorTable ColorTable { get; }

        IInteriorDefinition CreateEmpty();

        ISolidColorInterior CreateSimple(int colorIndex);
        ISolidColorInterior CreateSimple(Color color);
        ISolidColorInterior CreateSimple(ColorIndex color);

        IAutomaticInterior CreateAutomatic();
        IAutomaticInterior CreateAutomatic(int initialIndex);

        IGradientInterior CreateLinearGradient();
        IGeometryGradientInterior CreateRadialGradient();
        IGeometryGradientInteriorFixed CreateRadialFixedGradient();
        IGeometryGradientInterior CreatePathGradient();
        IGeometryGradientInterior CreateRectangularGradient();
        IGeometryGradientInteriorFixed CreateRectangularFixedGradient();
        IGeometryGradientInterior CreateTriangularGradient();

        IGradientInterior CreateShadowGradient(IShadow shadow);

        /// <summary>
        /// This overload takes only a foreground ColorIndex; the next one also takes a background.
        /// </summary>
        IPatternInterior CreatePattern(ColorIndex foreground,
                                       HatchStyle hatchStyle);
        IPatternInterior CreatePattern(ColorIndex foreground,
                                       ColorIndex background,
                                       HatchStyle hatchStyle);

        /// <summary>
        /// The image arrives as raw bytes, together with a path string and the way it is placed in
        /// the shape.
        /// </summary>
        IPictureTextureInterior CreateImage(byte[] imageBytes,
                                              ImagePositionType imagePositionType,
                                              string path);
    }
}
