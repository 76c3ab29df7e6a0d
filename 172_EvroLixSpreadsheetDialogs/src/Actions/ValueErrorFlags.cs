namespace EvroLix.SpreadsheetDialogs.Actions
{
  /// <summary>
  /// Parts of an action item holding an invalid value
  /// </summary>
  public enum ValueErrorFlags
  {
    /// <summary>
    /// The values are single bits, so one item can hold several invalid parts at once, combined
    /// with bitwise or.
    /// </summary>
    None = 0,
    Mode = 1,
    Condition = 2,
    Type = 4,
    Name = 8,
    Value = 16
  }
}
