/*
 * Defines the report pane's view as a PaneView over ReportPaneCommands, which only passes its pane
 * to the base constructor.
 */
using System.Windows.Forms;
using EltaNor.Panes;
using EvroLix.Panes.Resources;

namespace EvroLix.Panes.ReportPane
{
    internal class ReportPaneView : PaneView<ReportPaneCommands>
    {
        public ReportPaneView(ReportPane thePane)
            : base(thePane)
        {  
  
        }
    }
}
