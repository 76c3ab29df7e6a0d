namespace EvroLix.SpreadsheetDialogs.Sparklines.Model
{
  /// <summary>
  /// Indicates the group direction.
  /// </summary>
  public enum GroupingDirection
  {
    /// <summary>
    /// Only one direction is defined.
    /// </summary>
    Vertical = 2,

    /// <summary>
    /// Only one direction is defined.
    /// </summary>
    Horizontal = 1,

    /// <summary>
    /// More then one direction is enabled. More precisely there should not be any limitations at all.
    /// Group can be horizontal, vertical or sparklines can be missing. There could be missing elements anywhere
    /// in the group.
    /// </summary>
    Bidirectional = 0,

    /// <summary>
    /// No direction is being enforced at all.
    /// </summary>
    None = 3
  }
}
