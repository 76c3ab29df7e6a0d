namespace EvroLix.SpreadsheetDialogs.Sparklines.Model
{
  /// <summary>
  /// Describes the axis value type
  /// </summary>
  public enum AxisDataSourceType
  {
    /// <summary>
    /// Considered as zero based series of 1
    /// </summary>
    AutoIndex,

    /// <summary>
    /// AxisData contains string representation, bust must be unique
    /// </summary>
    String,

    /// <summary>
    /// AxisData contains dates, no string conversion can be done.
    /// </summary>
    Date
  }
}
