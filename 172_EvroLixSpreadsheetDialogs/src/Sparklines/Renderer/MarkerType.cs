namespace EvroLix.SpreadsheetDialogs.Sparklines.Renderer
{
  /// <summary>
  /// Different type of markers that can be drawn
  /// </summary>
  public enum MarkerType
  {
    /// <summary>
    /// None is the default value (0).
    /// </summary>
    None,
    Series,
    Negative,
    High,
    Low,
    First,
    Last,
    Marker
  }
}
