namespace EltaNor.Panes.ReportPane
{
  /// <summary>
  /// Commands for the Report Pane.
  /// </summary>
  public enum ReportPaneCommands
  {
    /// <summary>
    /// Show report editor.
    /// </summary>
    Properties,

    /// <summary>
    /// Log out from server.
    /// </summary>
    LogOff,

    /// <summary>
    /// Log in to server.
    /// </summary>
    LogIn,

    /// <summary>
    /// Log in to server with options.
    /// </summary>
    LogInWithOptions,

    /// <summary>
    /// Create a new object.
    /// </summary>
    New,

    /// <summary>
    /// Create new folder.
    /// </summary>
    NewFolder,

    /// <summary>
    /// Create a new formula report.
    /// </summary>
    NewFormulaReport,

    /// <summary>
    /// Open selected report.
    /// </summary>
    Open,

    /// <summary>
    /// Save selected report.
    /// </summary>
    Save,

    /// <summary>
    /// Export selected report.
    /// </summary>
    Export,

    /// <summary>
    /// Import report to the editor.
    /// </summary>
    Import,

    /// <summary>
    /// Renames selected folder or report.
    /// </summary>
    Rename,

    /// <summary>
    /// Deletes selected folder or report.
    /// </summary>
    Delete,

    /// <summary>
    /// Show manage permissions dialog.
    /// </summary>
    ManagePermissions,

    /// <summary>
    /// Refreshes folder or complete structure of the catalog.
    /// </summary>
    Refresh,
  }
}
