/*
 * Binds the generic pane view to report pane commands, adding no behavior.
 */
namespace EltaNor.Panes.ReportPane
{
    class ReportPaneView : PaneView<ReportPaneCommands>
    {

        public ReportPaneView(ReportPane thePane)
            : base(thePane)
        {
		}

   	}	
}
