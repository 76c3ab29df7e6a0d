using System;

namespace AlnoLix.Controls {
  /// <summary>
  /// A wrapper around the event info when column visibility state validation is to be
  /// </summary>
  public class OnColumnVisibleStateValidateEventArgs : EventArgs {

    private ManageDatabaseAliasesColumnType columnType;
    /// <summary>
    /// The column editor that needs validation of visibility state of its column
    /// </summary>
    public ManageDatabaseAliasesColumnType ColumnType { get { return columnType; } }

    private bool isColumnVisible;
    /// <summary>
    /// Gets or Sets if the column is visible
    /// </summary>
    public bool IsColumnVisible { get { return isColumnVisible; } set { isColumnVisible = value; } }

    /// <summary>
    /// The handler may change IsColumnVisible, and the raiser reads the value back after the event.
    /// </summary>
    public OnColumnVisibleStateValidateEventArgs(ManageDatabaseAliasesColumnType someColumnType, bool someColumnVisibleState) {
      columnType = someColumnType;
      isColumnVisible = someColumnVisibleState;
    }
  }

  /// <summary>
  /// Handler delegate for column changes
  /// </summary>
  public delegate void OnColumnVisibleStateValidate(object sender, OnColumnVisibleStateValidateEventArgs e);


}
