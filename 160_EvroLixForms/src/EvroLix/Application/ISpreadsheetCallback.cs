using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.ObjectModel.bridaLor.Engine;
using EvroLix.Forms;
using EvroLix.Forms.Colors;

namespace EvroLix.Application
{
    /// <summary>
    /// The native spreadsheet engine's functions for one engine (ManagedCallbacks.GetSpreadsheetCallback).
    /// </summary>
    public interface ISpreadsheetCallback
    {
        /// <summary>
        /// The variables the report's spreadsheet uses.
        /// </summary>
        List<SpreadsheetVariableObject> AnalyseReport();
        IColorTable GetColorTable(EngineContextID context);
        /// <summary>
        /// Null for an area stands for "not checked".
        /// </summary>
        bool ValidatePrintArea(string printArea, string repeatRows, string repeatColumns);
        void ShowDeviceDialog(IntPtr owner, bool singleReport, string printer, ref PaperSize size, ref PaperSource source, ref bool landscape);
        void ShowPickListDialog(ref string pickListDefinition, bool allowEdit);
        void RegisterEventsCallback(ISpreadsheetEventsCallback eventsCallback);
        List<string> GetDependantContextObjects(string alias, string cube);
        /// <summary>
        /// Selections by report object, each given by its member's unique name.
        /// </summary>
        bool SetSelections(Dictionary<ContextObjectID, string> selections, bool fireEvent);
        /// <summary>
        /// The delivery target the book report's deliver action gives; false when there is none.
        /// </summary>
        bool EvaluateDeliverAction(Guid bookReportId, out string path, out string server, out string user, out string password);
        void OverrideReportSettings(IPaperSizeAndSource paper, IScheduledTaskPrint printSettings, IBookReportLayout layout);
        PrintErrorType SetPrinterAndDeviceSettings(IScheduledTaskPrint printSettings);
        PrintErrorType SetPdfPrinterSettings(string printerName, string fileName);
        PrintErrorType StartPrintJob(string documentName);
        PrintErrorType DoPrint(int firstPage, out int printedPages);
        void EndPrintJob(bool succeeded);
        /// <summary>
        /// What the panes' spreadsheet (169) asks of the engine for the report loaded in it: its page setup, its style,
        /// and the context objects it depends on (updated with new ids when asked).
        /// </summary>
        void GetPageSetup(IBookReportLayout layout);
        void SetPageSetup(IBookReportLayout layout);
        void ApplyReportStyle();
        void CopyStyles();
        bool UpdateReportDependencies(ContextObjectIDManager updater, bool generateNewObjectIDs);
        bool GetReportDependencies(ContextObjectIDManager updater);
    }
}
