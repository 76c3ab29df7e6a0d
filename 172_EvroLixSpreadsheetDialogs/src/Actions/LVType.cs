namespace EvroLix.SpreadsheetDialogs.Actions
{
  /// <summary>
  /// Type of item in the actions list view
  /// </summary>
  public enum LVType
  {
    Undefined,
    /// <summary>
    /// The numbering starts at 61, so Settings is 62 and Parameters is 63.
    /// </summary>
    Actions = 61,
    Settings,
    Parameters
  }
}
