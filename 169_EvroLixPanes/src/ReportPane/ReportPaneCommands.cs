/*
 * Lists the report pane's commands, from adding folders, books and tasks through check-in, export,
 * import and printing to rename and settings. Values are implicit and sequential, so inserting a
 * member shifts every later number.
 */
namespace EvroLix.Panes.ReportPane
{
    public enum ReportPaneCommands 
    {
        AddFolder,
        AddBookFolder,
        AddBook,
        AddSnapshot,
        AddLink,
        AddScheduledTask,
        AddBookFromFolder,
        CheckIn,
        CheckInAll,
        CheckOut,
        UndoCheckOut,
        UndoCheckOutAll,
        History,
        Export,
        ExportPdf,
        ExportXls,
        ExportHtml,
        ExportOther,
        ExportWizard,
        ExportContent,
        Import,
        ImportREMPackage,
        ImportContent,
        Print,
        ReportLoadAction,
        ReportParameters,
        EditPointOfViews,
        FollowLink,
        MergeWithStyle,
        CopyStylesFromStyle,
        SaveSnapshot,
        Open,
        Rename,
        Properties,
        Permissions,
        Duplicate, 
        Settings
    }
}
