/*
 * Creates every kind of chart interior for one colour table. Each create method builds a new
 * object on each call and hands over the factory's table, so all interiors it makes resolve
 * colours against the same table; only the empty interior is built without one. Overloads differ
 * only in how the colour or the extra settings are given.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using EvroLix.Forms.Chart.Interfaces;
using EvroLix.Forms.Chart.Interfaces.Interiors;
using EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition;
using EvroLix.Forms.Chart.Interiors.InteriorDefinition;
using EvroLix.Forms.Chart.Interiors.InteriorDefinition.Gradient;
using EvroLix.Forms.Colors;

namespace EvroLix.Forms.Chart.Interiors
{
    /// <summary>
    /// Creates the interiors of one colour table.
    /// </summary>
    public class InteriorFactory : IInteriorFactory
    {
        /// <summary>
        /// Set once in the constructor and passed into every interior except the empty one.
        /// </summary>
        private readonly IColorTable _colorTable;

        public InteriorFactory(IColorTable colorTable)
        {
            _colorTable = colorTable;
        }

        public IColorTable ColorTable
        {
            get { return _colorTable; }
        }

        /// <summary>
        /// The only product that receives no colour table.
        /// </summary>
        public IInteriorDefinition CreateEmpty()
        {
            return new EmptyInterior();
        }

        /// <summary>
        /// The int is wrapped in a ColorIndex, as are the other two overloads' arguments, so every
        /// solid interior receives a ColorIndex built here.
        /// </summary>
        public ISolidColorInterior CreateSimple(int colorIndex)
        {
            return new SolidColorInterior(_colorTable, new ColorIndex(colorIndex));
        }

        public ISolidColorInterior CreateSimple(Color color)
        {
            return new SolidColorInterior(_colorTable, new ColorIndex(color));
        }

        /// <summary>
        /// Builds a new ColorIndex from the given one instead of passing the argument itself to the
        /// interior.
        /// </summary>
        public ISolidColorInterior CreateSimple(ColorIndex color)
        {
            return new SolidColorInterior(_colorTable, new ColorIndex(color));
        }

        public IAutomaticInterior CreateAutomatic()
        {
            return new AutomaticInterior(_colorTable);
        }

        /// <summary>
        /// initialIndex is handed on to AutomaticInterior unchanged; no range check happens here.
        /// </summary>
        public IAutomaticInterior CreateAutomatic(int initialIndex)
        {
            return new AutomaticInterior(_colorTable, initialIndex);
        }

        public IGradientInterior CreateLinearGradient()
        {
            return new LinearGradientInterior(_colorTable);
        }

        /// <summary>
        /// Returned through the geometry interface, so callers can set CenterPosition and Scale
        /// without casting.
        /// </summary>
        public IGeometryGradientInterior CreateRadialGradient()
        {
            return new RadialGradientInterior(_colorTable);
        }

        /// <summary>
        /// The fixed interface adds DiameterFixedToWidth and OffsetOfFixedCenter to the geometry
        /// settings.
        /// </summary>
        public IGeometryGradientInteriorFixed CreateRadialFixedGradient()
        {
            return new RadialFixedGradientInterior(_colorTable);
        }

        public IGeometryGradientInterior CreatePathGradient()
        {
            return new PathGradientInterior(_colorTable);
        }

        public IGeometryGradientInterior CreateRectangularGradient()
        {
            return new RectangularGradientInterior(_colorTable);
        }

        public IGeometryGradientInteriorFixed CreateRectangularFixedGradient()
        {
            return new RectangularFixedGradientInterior(_colorTable);
        }

        public IGeometryGradientInterior CreateTriangularGradient()
        {
            return new TriangularGradientInterior(_colorTable);
        }

        /// <summary>
        /// The shadow is passed on with the table; nothing is checked here.
        /// </summary>
        public IGradientInterior CreateShadowGradient(IShadow shadow)
        {
            return new ShadowGradientInterior(_colorTable, shadow);
        }

        /// <summary>
        /// Overload without a background colour; the other passes both colours to PatternInterior.
        /// </summary>
        public IPatternInterior CreatePattern(ColorIndex foreground, HatchStyle hatchStyle)
        {
            return new PatternInterior(_colorTable, foreground, hatchStyle);
        }

        public IPatternInterior CreatePattern(ColorIndex foreground, ColorIndex background, HatchStyle hatchStyle)
        {
            return new PatternInterior(_colorTable, foreground, background, hatchStyle);
        }

        /// <summary>
        /// The bytes, position type and path go to PictureTextureInterior as given.
        /// </summary>
        public IPictureTextureInterior CreateImage(byte[] imageBytes, ImagePositionType imagePositionType, string path)
        {
            return new PictureTextureInterior(_colorTable, imageBytes, imagePositionType, path);
        }
    }
}
