namespace EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.Model
{
  /// <summary>
  /// Signature for event handler, triggered when something has changed
  /// </summary>
  public delegate void ChangedHandler(object sender);
}
