using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AxEvroLix.InteropSpreadsheet;
using EvroLix.Application;
using EvroLix.Forms;
using EvroLix.InteropSpreadsheet;
using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.ObjectModel.bridaLor.Engine;

namespace EvroLix.Panes.ContentPane
{
    /// <summary>
    /// The native spreadsheet control of one engine and the report loaded in it. Without a parent it
    /// stays hidden and serves exports, page setups and the back end's callbacks; the report editor's
    /// Spreadsheet adds the editing on top.
    /// </summary>
    public class SpreadsheetBase : IDisposable
    {
        protected AxSpreadsheet adapt;
        protected ISpreadsheetCallback callback;
        protected OVSession _session;
        protected IReportBase currentReport;
        protected EngineID id;

        public SpreadsheetBase(OVSession session, EngineID engine)
            : this(session, engine, null)
        {
        }

        public SpreadsheetBase(OVSession session, EngineID engine, Control parent)
        {
            _session = session;
            id = engine;
            callback = session.Application.Callbacks.GetSpreadsheetCallback(engine);

            adapt = new AxSpreadsheet();
            ((ISupportInitialize)adapt).BeginInit();
            if (parent != null)
                parent.Controls.Add(adapt);
            ((ISupportInitialize)adapt).EndInit();
            adapt.CreateControl();
        }

        public virtual void Dispose()
        {
            if (adapt != null)
            {
                adapt.Dispose();
                adapt = null;
            }
        }

        public OVSession Session
        { get { return _session; } }

        public EngineID Engine
        { get { return id; } }

        /// <summary>
        /// The engine with its page that is active now.
        /// </summary>
        public EngineContextID Context
        { get { return new EngineContextID(id, _session.Connection.Connection.ReportCatalog.RealReporting.Engines[id].ActualPage); } }

        public IReportBase CurrentReport
        { get { return currentReport; } }

        /// <summary>
        /// The native engine's functions for this spreadsheet's engine.
        /// </summary>
        public ISpreadsheetCallback Callback
        { get { return callback; } }

        /// <summary>
        /// The control's OLAP interface; the caller releases it.
        /// </summary>
        public AdaptOlap Olap
        { get { return adapt.GetOlap(); } }

        /// <summary>
        /// The native control itself, as the script engine registers it.
        /// </summary>
        public object Control
        { get { return adapt.GetOcx(); } }

        public IntPtr Handle
        { get { return adapt.Handle; } }

        public int Width
        { get { return adapt.Width; } }

        public int Height
        { get { return adapt.Height; } }

        public Point PointToScreen(Point point)
        {
            return adapt.PointToScreen(point);
        }

        protected IApplicationMessages Messages
        { get { return _session.Application.Context.Messages; } }

        /// <summary>
        /// Whether the control repaints; switched off while a report is saved or exported.
        /// </summary>
        public bool AllowUpdate
        {
            get { return adapt.AllowUpdate; }
            set { adapt.AllowUpdate = value; }
        }

        /// <summary>
        /// Hands the catalog's calculation and cell reference modes to the control; a load resets them.
        /// </summary>
        protected void SetReportOptions(AdaptOlap olap)
        {
            IReportCatalogSettings settings = _session.Connection.Connection.ReportCatalog.RealReporting.Settings;
            olap.SetCalcManually(settings.CalculationMode == CalculationMode.Manual);
            olap.SetZ1S1ReferenceMode(settings.CellReferenceMode == CellReferenceMode.R1C1);
        }

        /// <summary>
        /// Exports the loaded report in the given format; the control returns the document as text.
        /// </summary>
        public bool ExportReport(ScheduleOutputFormat format, TaskExportOptions options, out string result)
        {
            return adapt.ExportReport((int)format, out result);
        }

        /// <summary>
        /// The page setup of the loaded report, read into or written from a book's report layout by the engine.
        /// </summary>
        public void GetPageSetup(IBookReportLayout layout)
        {
            callback.GetPageSetup(layout);
        }

        public void SetPageSetup(IBookReportLayout layout)
        {
            callback.SetPageSetup(layout);
        }

        /// <summary>
        /// Applies the loaded report's style, or copies the styles of the loaded style report, through the engine.
        /// </summary>
        public void ApplyReportStyle()
        {
            callback.ApplyReportStyle();
        }

        public void CopyStyles()
        {
            callback.CopyStyles();
        }

        /// <summary>
        /// The context objects the loaded report depends on, gathered or given new ids by the engine.
        /// </summary>
        public bool UpdateReportDependencies(ContextObjectIDManager updater, bool generateNewObjectIDs)
        {
            return callback.UpdateReportDependencies(updater, generateNewObjectIDs);
        }

        public bool GetReportDependencies(ContextObjectIDManager updater)
        {
            return callback.GetReportDependencies(updater);
        }

        /// <summary>
        /// Loads the report as it is stored, without any view mode; null only unloads the current one.
        /// </summary>
        public bool LoadRawReport(IReportBase report)
        {
            AdaptOlap olap = adapt.GetOlap();
            try
            {
                if (currentReport != null)
                {
                    adapt.DestroyReport();
                    currentReport = null;
                }
                if (report == null)
                    return true;

                IntPtr native = _session.Application.Callbacks.Native.GetNativeListManager();
                if (olap.LoadReportFromRepository(native.ToInt32(), report.ID.ToString(), report.UniqueName))
                {
                    currentReport = report;
                    return true;
                }
            }
            catch (Exception ex)
            {
                Messages.Stack.Add(ex);
            }
            finally
            {
                Marshal.ReleaseComObject(olap);
            }
            return false;
        }

        /// <summary>
        /// The loaded report as XML; null when none is loaded.
        /// </summary>
        public string GetReportXml()
        {
            if (currentReport == null)
                return null;
            IWorksheet sheet = adapt.ActiveWorksheet;
            try
            {
                return sheet.GetReportXml() as string;
            }
            finally
            {
                Marshal.ReleaseComObject(sheet);
            }
        }

        /// <summary>
        /// Saves the loaded report when it has changes, or always with force.
        /// </summary>
        public virtual ActionResult SaveReport(bool force)
        {
            if (currentReport == null)
                return ActionResult.Failed;
            AdaptOlap olap = adapt.GetOlap();
            try
            {
                if (!force && !olap.IsModified())
                    return ActionResult.Completed;
                bool cancelled = false;
                if (!olap.SaveReport(currentReport.Type == ReportType.LDB ? 1 : 0, ref cancelled))
                    return cancelled ? ActionResult.Cancelled : ActionResult.Failed;
                olap.SetModified(false);
                return ActionResult.Completed;
            }
            catch (Exception ex)
            {
                Messages.Stack.Add(ex);
            }
            finally
            {
                Marshal.ReleaseComObject(olap);
            }
            return ActionResult.Failed;
        }
    }
}
