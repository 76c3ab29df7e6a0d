namespace EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics
{
  /// <summary>
  /// Orientation of the chart
  /// </summary>
  public enum EChartOrientation
  {
    /// <summary>
    /// unknown is the default value (0).
    /// </summary>
    unknown,
    vertical,
    horizontal
  }

}
