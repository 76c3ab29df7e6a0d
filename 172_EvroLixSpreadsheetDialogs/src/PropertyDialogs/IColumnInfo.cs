using System.Linq;

namespace EvroLix.SpreadsheetDialogs.PropertyDialogs
{
  /// <summary>
  /// Clients of RCDlg implement this interface or derive from IRCInfo if they want 
  /// to use a row/column info type with the RCDlg 
  /// </summary>
  public interface IColumnInfo : IRCInfo
  {
    /// <summary>
    /// Column-specific value read and written by RCDlg in addition to the shared members.
    /// </summary>
    long Default { get; set; }
  }
}
