using System.Linq;

namespace EvroLix.SpreadsheetDialogs.PropertyDialogs
{
  /// <summary>
  /// Clients of RCDlg implement this interface or derive from IRCInfo if they want 
  /// to use a row/column info type with the RCDlg 
  /// </summary>
  public interface IRowInfo : IRCInfo
  {
    /// <summary>
    /// Extra header setting for rows, on top of the shared row/column members.
    /// </summary>
    long CustomHeader { get; set; }
    bool HeaderChecked { get; set; }
  }
}
