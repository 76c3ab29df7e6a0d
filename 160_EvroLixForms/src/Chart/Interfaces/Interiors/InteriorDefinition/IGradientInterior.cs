/*
 * Declares gradient fills as enumerable lists of GradientColor with a count and an angle. It has
 * methods to clear, copy, add, remove and create colors, and to convert the gradient to each other
 * gradient shape.
 */
using System.Collections.Generic;
using System.Drawing;
using EvroLix.Forms.Colors;

namespace EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition
{
    public interface IGradientInterior : IInteriorDefinition,
                                         IEnumerable<GradientColor>
    {
        int Count { get; }
        float Angle { get; set; }

        void ClearColors();
        void CopyColorsFrom(IGradientInterior other);
        void AddColor(GradientColor color);
        void RemoveColor(GradientColor color);
        GradientColor CreateColorAfterIndex(int index);

        IGradientInterior AsLinearGradient();
        IGradientInterior AsRectangularGradient();
        IGradientInterior AsTriangularGradient();
        IGradientInterior AsRadialGradient();
        IGradientInterior AsPathGradient();
        IGradientInterior AsRadialFixedGradient();
        IGradientInterior AsRectangularFixedGradient();
    }

    /// <summary>
    /// Adds a center position and a scale, both PointF, to a gradient.
    /// </summary>
    public interface IGeometryGradientInterior : IGradientInterior
    {
        PointF CenterPosition { get; set; }
        PointF Scale { get; set; }
    }

    /// <summary>
    /// Adds whether the diameter is tied to the width, and an offset for the fixed center.
    /// </summary>
    public interface IGeometryGradientInteriorFixed : IGeometryGradientInterior     
    {
        bool DiameterFixedToWidth { get; set; }
        float OffsetOfFixedCenter { get; set; }
    }
}
