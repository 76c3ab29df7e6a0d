/*
 * Lets report book execution work with either a live Spreadsheet or only an engine id plus
 * callback, through the same calls. With a spreadsheet, calls are forwarded to it and a
 * PointOfViewBase is loaded along with each report. Without one, loading reports success and does
 * nothing, exporting fails, CurrentReport is null, and Context is built from the engine id on the
 * ReportView page. Dispose clears and disposes only the point of view and leaves the spreadsheet
 * alone.
 */
using EltaNor.ObjectModel.bridaLor.Engine;
using EvroLix.Panes.ContentPane;
using EvroLix.Application;
using EvroLix.Forms;
using System;

namespace EvroLix.Panes.ReportBookExecution
{
	using Spreadsheet = EvroLix.Panes.ContentPane.Spreadsheet; // not the EvroLix.Spreadsheet namespace
    // Piccolo wrapper di spreadsheet per i report book execution
    class SpreadsheetConnection : IDisposable
    {

        private Spreadsheet spreadsheet;
        private EvroLix.Application.ISpreadsheetCallback spreadsheetCallback;
        EltaNor.ObjectModel.bridaLor.Engine.EngineID engineId;
        EvroLix.Panes.ContentPane.PointOfViewBase pov;

        public SpreadsheetConnection(Spreadsheet spreadsheet)
        {
            this.spreadsheet = spreadsheet;
            // The callback is read once here, so later changes to the spreadsheet's Callback are
            // not seen.
            this.spreadsheetCallback = spreadsheet.Callback;
            pov = new PointOfViewBase(spreadsheet);
        }

        /// <summary>
        /// Headless form: no spreadsheet and no point of view, which Dispose and LoadReport allow
        /// for.
        /// </summary>
        public SpreadsheetConnection(EngineID engineId, ISpreadsheetCallback spreadsheetCallback)
        {
            this.spreadsheet = null;
            this.spreadsheetCallback = spreadsheetCallback;
            this.engineId = engineId;
            this.pov = null;
        }

        public EvroLix.Application.ISpreadsheetCallback Callback
        {
            get { return this.spreadsheetCallback; }
        }
        public EltaNor.ObjectModel.bridaLor.IReportBase CurrentReport
        {
            get
            {
                if (spreadsheet != null)
                    return spreadsheet.CurrentReport;
                return null;
            }
        }
        public bool LoadReport(EltaNor.ObjectModel.bridaLor.IReportBase report)
        {
            if (this.spreadsheet != null)
            {
                // Only the spreadsheet's previous AllowUpdate is saved, and finally writes it back
                // to both objects, so any earlier value on the point of view is replaced.
                bool wasAllowed = spreadsheet.AllowUpdate;
                try
                {
                    this.pov.AllowUpdate = false;
                    this.spreadsheet.AllowUpdate = false;
                    // The point of view is loaded before the spreadsheet, while both have updates
                    // blocked.
                    this.pov.Load(report);
                    return this.spreadsheet.LoadReport(report, ViewMode.ReportView, null);
                }
                finally
                {
                    this.pov.AllowUpdate = wasAllowed;
                    this.spreadsheet.AllowUpdate = wasAllowed;
                }
            }

            return true;
        }

        public bool ExportReport(EltaNor.ObjectModel.bridaLor.ScheduleOutputFormat format, TaskExportOptions options, out string result)
        {
            // result stays null unless the spreadsheet export sets it.
            result = null;
            return this.spreadsheet != null && this.spreadsheet.ExportReport(format, options, out result);
        }

        public EltaNor.ObjectModel.bridaLor.Engine.EngineContextID Context
        {
            get
            {
                if (this.spreadsheet != null) return this.spreadsheet.Context;
                return new EngineContextID( this.engineId, PageID.ReportView );
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            if( this.pov != null )
            {
                this.pov.Clear();
                this.pov.Dispose();
            }
        }

        #endregion
    }
}
