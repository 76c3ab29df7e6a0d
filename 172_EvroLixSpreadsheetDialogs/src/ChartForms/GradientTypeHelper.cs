using EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition;
using EvroLix.Forms.Chart.Interiors.InteriorDefinition.Gradient;

namespace EvroLix.SpreadsheetDialogs.ChartForms
{
    /// <summary>
    /// Responsible for retrieving <see cref="GradientType"/> enum value from <see cref="IGradientInterior"/> interface
    /// </summary>
    public static class GradientTypeHelper
    {
        /// <summary>
        /// Get gradient type from gradient interior
        /// </summary>
        /// <param name="gradientInterior">
        /// instance of <see cref="LinearGradientInterior"/>
        /// </param>
        /// <returns>
        /// <see cref="GradientType"/>
        /// </returns>
        public static GradientType GetGradientType(IGradientInterior gradientInterior)
        {
            // Checks run in order and stop at the first match, so a fixed kind is tested before the
            // kind it derives from.
            if (gradientInterior is LinearGradientInterior)
                return GradientType.Linear;
            if (gradientInterior is RadialFixedGradientInterior)
                return GradientType.RadialFixed;
            if (gradientInterior is RadialGradientInterior)
                return GradientType.Radial;
            if (gradientInterior is RectangularFixedGradientInterior)
                return GradientType.RectangularFixed;
            if (gradientInterior is RectangularGradientInterior)
                return GradientType.Rectangular;
            if (gradientInterior is TriangularGradientInterior)
                return GradientType.Triangular;
            if (gradientInterior is PathGradientInterior)
                return GradientType.Path;
            // A null or unknown interior falls back to Linear, the same value a real linear
            // interior gives.
            return GradientType.Linear;
        }
    }
}
