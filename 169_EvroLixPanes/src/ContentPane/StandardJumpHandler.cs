using System.Linq;
using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor;
using EvroLix.ObjectModel;
using EvroLix.Panes.ReportPane;

namespace EvroLix.Panes.ContentPane
{
    /// <summary>
    /// Default handler for jumps from spreadsheet, when the spreadsheet automation is not available.
    /// </summary>
    class StandardJumpHandler : IJumpHandler
    {
        ReportPane.ReportPane _pane;

        public StandardJumpHandler(ReportPane.ReportPane pane)
        {
            _pane = pane;
        }

        public bool SelectAndLoadReport(IReportBase report)
        {
            // Set before Select so the report pane is brought forward for the jump, instead of
            // keeping the current pane.
            _pane.Panes.ForceReportPaneSelection = true;
            // The caller learns from this result whether the jump reached a report.
            return _pane.Select(report);
        }
    }
}
