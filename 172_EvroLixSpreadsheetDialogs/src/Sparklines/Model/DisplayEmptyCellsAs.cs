namespace EvroLix.SpreadsheetDialogs.Sparklines.Model
{
  /// <summary>
  /// Describes how to treat empty data cells.
  /// </summary>
  public enum DisplayEmptyCellsAs
  {
    /// <summary>
    /// Empty data cells are leaved without sparlines.
    /// </summary>
    Gap,

    /// <summary>
    /// Connects points leaving out empty cells.
    /// </summary>
    Span,
    
    /// <summary>
    /// Sees empty cells as zeros i.e consideres only the data values.
    /// </summary>
    Zero
  }
}
