using EvroLix.SpreadsheetDialogs.Sparklines.Model;

namespace EvroLix.SpreadsheetDialogs.Sparklines
{
  /// <summary>
  /// Implemented by the host so the sparkline toolbar can open the wizard.
  /// </summary>
  public interface ISparklineToolBarCallbacks
  {
    /// <summary>
    /// Launches the sparkline wizard.
    /// </summary>
    /// <param name="model">Sparkline group</param>
    /// <returns>True if ok otherwise false.</returns>
    bool ShowWizard(SparklineGroup model);
  }
}
