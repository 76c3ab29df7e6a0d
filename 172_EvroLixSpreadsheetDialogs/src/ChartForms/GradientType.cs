/*
 * Lists gradient shapes; with no explicit values, Linear is 0 and Path is 7.
 */
namespace EvroLix.SpreadsheetDialogs.ChartForms
{
  /// <summary>
  /// Gradient type
  /// </summary>
  public enum GradientType
  {
    Linear,
    Radial,
    RadialFixed,
    Rectangular,
    RectangularFixed,
    Triangular,
    TriangularFixed,
    Path
  }
}
