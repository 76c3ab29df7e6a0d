namespace EltaNor.Panes.Events
{
  /// <summary>
  /// Provides available events for pane.
  /// </summary>
  public enum PaneCommand
  {
    #region definitions in general


    /// <summary>
    /// Event occurs when user wants to open a node.
    /// </summary>
    NodeOpen,

    /// <summary>
    /// Event occurs when a item is added by importing from file.
    /// </summary>
    NodeImport,

    /// <summary>
    /// Event occurs when the item is going to be exported to file.
    /// </summary>
    NodeExport,

    /// <summary>
    /// Event occurs when the item is going to be saved by the user.
    /// </summary>
    NodeSave,

    /// <summary>
    /// Event occurs when the item is going to be added to the pane.
    /// </summary>
    NodeAdded,

    /// <summary>
    /// Event occurs when user wants to edit the properties of a node.
    /// </summary>
    NodeEditing,

    /// <summary>
    /// Event occurs when user wants to preview adhoc format.
    /// </summary>
    NodePreview,

    /// <summary>
    /// Event occurs when user wants to see the properties of a node.
    /// </summary>
    NodeProperties,

    #endregion
    #region ReportPane specific


    /// <summary>
    /// Event occurs when user wants to create adhoc report.
    /// </summary>
    NewAdhocReport,

    /// <summary>
    /// Event occurs when user wants to create adhoc report for aleaview reports.
    /// </summary>
    NewAleaAdhocReport,

    /// <summary>
    /// Event occurs when user wants to set adhoc format as default..
    /// </summary>
    SetDefaultAdHoc,

    #endregion
  }
}
