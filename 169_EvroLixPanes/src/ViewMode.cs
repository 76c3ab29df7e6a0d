namespace EvroLix.Panes
{
    /// <summary>
    /// The three views a report can be shown in.
    /// </summary>
    public enum ViewMode { ReportView, QuickView, DefinitionView }
}
