/*
 * Gives editing, search and report toolbar commands fixed integer identifiers; the values are not
 * in declaration order, so code must use the names.
 */
namespace EvroLix.Panes.ContentPane
{
#pragma warning disable 1591

    public enum NativeCommands
    {
        Cut = 57635,
        Copy = 57634,
        Paste = 57637,
        PasteSpecial = 57639,
        Undo = 57643,
        Redo = 57644,
        Search = 32834,
        Replace = 57641,
        Goto = 32835,
        ReportAction = 34106,

        // Report toolbar
        MergeWithStyle = 29155,
        CopyStyles = 29156
    }

#pragma warning restore 1591
}
