/*
 * Contract with a single method that takes a report and returns a bool.
 */
using EltaNor.ObjectModel.bridaLor;

namespace EvroLix.Panes.ContentPane
{
    public interface IJumpHandler
    {
        bool SelectAndLoadReport(IReportBase report);
    }
}
