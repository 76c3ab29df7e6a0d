namespace EvroLix.SpreadsheetDialogs.Sparklines.Model
{
  /// <summary>
  /// Types of sparklines supported.
  /// </summary>
  public enum SparklineType
  {
    /// <summary>
    /// Line is 0, so it is the default type.
    /// </summary>
    Line = 0,
    Column,
    Benchmark,
    WinLoss,
    Bar,
  }
}
