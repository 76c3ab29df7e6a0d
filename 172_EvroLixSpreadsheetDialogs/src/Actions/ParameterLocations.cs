namespace EvroLix.SpreadsheetDialogs.Actions
{
  /// <summary>
  /// Place where a parameter belongs to
  /// </summary>
  public enum ParameterLocations
  {
    Undefined,
    /// <summary>
    /// Starts at 351, so Parameter is 352.
    /// </summary>
    Setting = 351,
    Parameter
  }
}
