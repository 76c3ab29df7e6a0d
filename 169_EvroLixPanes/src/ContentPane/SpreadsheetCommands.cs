namespace EvroLix.Panes.ContentPane
{
    /// <summary>
    /// The spreadsheet commands the report pane hands to the report on screen: its load action and its styles.
    /// </summary>
    internal static class SpreadsheetCommands
    {
        public const int OnLoadReport = (int)NativeCommands.ReportAction;
        public const int MergeStyleWithStyle = (int)NativeCommands.MergeWithStyle;
        public const int CopyStylesFromStyle = (int)NativeCommands.CopyStyles;
    }
}
