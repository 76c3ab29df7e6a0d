/*
 * Internal callback type that takes a report and returns a bool.
 */
using EltaNor.ObjectModel.bridaLor;

namespace EvroLix.Panes.ReportPane
{
    internal delegate bool ReportSelectionExecutor(IReportBase report);
}
