namespace EvroLix.Panes
{
    /// <summary>
    /// The views a report can be shown in; the widget view is shown like the quick view.
    /// </summary>
    public enum ViewMode { ReportView, QuickView, DefinitionView, Widget,
        // The names the application studio's report viewer (167) switches between to recalculate: the data view, then a test run.
        Data = ReportView, Run = QuickView }
}
