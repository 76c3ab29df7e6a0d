namespace EvroLix.SpreadsheetDialogs.Sparklines.Model
{
  /// <summary>
  /// Different types of vertical axis for sparklines.
  /// </summary>
  public enum AxisType
  {
    /// <summary>
    /// Marks that the axis should be always automatic.
    /// Automatic axis uses the maximum range of data in the cell to determine minimum and maximum for the axis.
    /// </summary>
    Automatic,

    /// <summary>
    /// The axis settings are constant for all of the sparkline cells.
    /// Then you define the minimum and maximum of the axis that will be used for all of
    /// the sparkline cells.
    /// </summary>
    SameForAll,

    /// <summary>
    /// You can enter a minimum and maximum value for the axis that overrides the calculated maximum and minimum
    /// values in the range of data being consolidated.
    /// </summary>
    Custom
  }
}
