/*
 * Kinds of objects the report pane handles, numbered implicitly from zero as declared.
 */
namespace EvroLix.Panes.ReportPane
{
    public enum ReportPaneObjectType {
        Catalog,
        Folder,
        Report,
        BookFolder,
        Book,
        ScheduledTasks,
        MineScheduledTasks,
        AllScheduledTasks,
        ScheduledTask
    }
}
