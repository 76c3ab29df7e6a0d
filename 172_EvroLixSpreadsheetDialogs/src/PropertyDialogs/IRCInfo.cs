namespace EvroLix.SpreadsheetDialogs.PropertyDialogs
{
  /// <summary>
  /// Clients of RCDlg implement this interface if they want 
  /// to use a row/column info type with the RCDlg 
  /// </summary>
  public interface IRCInfo
  {
    /// <summary>
    /// Checked chooses which of the size options applies: Default, Optimal, Custom or Variable.
    /// </summary>
    string Title { get; set; }
    string VariableID { get; set; }
    long Custom { get; set; }
    RCType Checked { get; set; }

    /// <summary>
    /// Shows the row/column dialog for this info; the bool is its result.
    /// </summary>
    bool ShowRCDialog();
  }
}
