/*
 * Declares the calls a spreadsheet makes back to its host: switching reports, selecting report
 * objects, opening and closing popups, suspending scripting, and reporting modified and status
 * changes. It also covers exporting, printing, and the page setup and print dialogs. Most return a
 * bool; ExportToEmbeddedHtml hands its text back through an out string.
 */
using EltaNor.ObjectModel.bridaLor.Engine;

namespace EvroLix.Application
{
    public interface ISpreadsheetEventsCallback
    {
        bool ChangeReport(string targetReport);
        EngineID SpreadsheetPopupEngine { get; }
        bool OpenSpreadsheetPopup(SpreadsheetPopupSettings settings,
                                  nint ptrPopupParams);
        void CloseSpreadsheetPopup(bool confirmed);
        void SuspendScripting(bool suspend);
        bool SelectReportObject(string reportObjectName);

        void ModifiedChanged(bool newState);
        void StatusChanged(string Text, long Status);
        bool ExportReport(bool showWizard, EltaNor.ObjectModel.bridaLor.ScheduleOutputFormat format, string fileName, Forms.TaskExportOptions options);
        bool ExportToEmbeddedHtml(out string result);
        bool ExportToPdf(string fileName);
        bool ExecuteBookPrint(System.Guid reportBookId, bool showWizard,
                              bool showReportBookPage);
        bool ShowPageSetupDialog();
        bool ShowPrintDialog();
    }
}
