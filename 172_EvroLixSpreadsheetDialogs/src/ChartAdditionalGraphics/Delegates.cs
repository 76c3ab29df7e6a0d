using System.Linq;

namespace EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics
{
  /// <summary>
  /// Event Handler for apply events from chart editor
  /// </summary>
  /// <param name="e">ApplyEventArgs</param>
  /// <param name="sender">sender object</param>
  public delegate void ApplyEventHandler(object sender, ApplyEventArgs e);
}
