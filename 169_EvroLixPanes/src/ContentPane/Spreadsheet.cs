/*
 * Wraps a hosted native spreadsheet control, reached through the inherited adapt field, as a
 * report pane. It loads, saves and imports reports, switches between report, quick and definition
 * views, and passes toolbar, scrollbar, print, freeze-area and command state on to the control.
 * Most members fetch the control's OLAP interface or active worksheet as a COM object and release
 * it in a finally block, so each call holds and drops its own reference. The script manager is
 * kept in step: it is registered in the constructor, deselected before a report is replaced, and
 * given the selection after a load or a mode change. Native events come in through the
 * ISpreadsheetEventsCallback members and are raised again as .NET events or handled with jump,
 * export, print and popup dialogs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AxEvroLix.InteropSpreadsheet;
using QuateTo.Controls;
using QuateTo.Tools;
using EvroLix.Application;
using EvroLix.Forms;
using EvroLix.InteropSpreadsheet;
using EvroLix.ObjectModel;
using EvroLix.Panes.Resources;
using EvroLix.Panes.ReportBookExecution;
using EvroLix.Utilities;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.ObjectModel.bridaLor.Engine;
using EltaNor.Common;
using ReportType = EltaNor.ObjectModel.bridaLor.ReportType;

namespace EvroLix.Panes.ContentPane
{
    /// <summary>
    /// Lets a caller take over the last step of LoadReport: it receives the requested view mode,
    /// and LoadReport then does not call SetMode itself.
    /// </summary>
    public delegate void SetViewModeDelegate(ViewMode mode);

    /// <summary>
    /// Ties one engine's native sheet to the session, script manager and jump handler given at
    /// construction, and takes the sheet's events itself through ISpreadsheetEventsCallback.
    /// </summary>
    [System.CLSCompliant(false)]
    public class Spreadsheet : SpreadsheetBase, ISpreadsheetEventsCallback
    {
        /// <summary>
        /// Shared script manager. This sheet registers and unregisters with it, and tells it about
        /// selection changes, save phases and local script saves and cancels.
        /// </summary>
        ScriptManager _scriptManager;

        /// <summary>
        /// May be null; in that case ChangeReport refuses every report jump coming from the sheet.
        /// </summary>
        IJumpHandler _jumpHandler;

        /// <summary>
        /// Scrollbar states saved by StartFullScreen and put back by RestoreStateAfterFullScreen.
        /// Both start true, so a restore without an earlier start shows both scrollbars.
        /// </summary>
        bool _fullScreenVerticalScrollBarBackup = true;
        bool _fullScreenHorizontalScrollBarBackup = true;

        /// <summary>
        /// Raised when the native sheet reports that a popup sheet closed, and carries whether it
        /// was confirmed.
        /// </summary>
        public
            event EventHandler<CloseSpreadsheetPopupEventArgs> SpreadsheetPopupClosed;

        /// <summary>
        /// Raised with the new state each time the native modified flag changes.
        /// </summary>
        public
            event EventHandler<ModifiedChangedEventArgs> ModifiedChanged;

        /// <summary>
        /// Raised with the status text and numeric status the native sheet reports.
        /// </summary>
        public
            event EventHandler<StatusChangedEventArgs> StatusChanged;

        /// <summary>
        /// Raised when the sheet selects a report object. A handler that sets Cancel makes
        /// SelectReportObject refuse the selection.
        /// </summary>
        public
            event EventHandler<ReportObjectSelectionEventArgs> ReportObjectSelectionChanged;

        /// <summary>
        /// Raised inside SaveReport after any switch to DefinitionView and before the local scripts
        /// and the report are written.
        /// </summary>
        public event EventHandler<EventArgs> SavingReport;

        /// <summary>
        /// The OLAP view parameters are set before this instance registers for native events and
        /// with the script manager. Registration also comes after both fields are assigned, because
        /// the callback members and SetMode use them.
        /// </summary>
        public Spreadsheet(Control parent, EngineID engine, OVSession session,
            ScriptManager scriptManager, IJumpHandler jumpHandler)
            : base(session, engine, parent)
        {
            _scriptManager = scriptManager;
            _jumpHandler = jumpHandler;

            // required by the DLL to use the olap interface
            AdaptOlap olap = adapt.GetOlap();
            try
            {
                olap.SetViewParams();
            }
            finally
            {
                // The OLAP interface is a separate COM reference, so it is released here right
                // after its one use.
                Marshal.ReleaseComObject(olap);
            }

            callback.RegisterEventsCallback(this);
            _scriptManager.RegisterSpreadsheet(this);
        }

        /// <summary>
        /// Unregisters from the script manager before the base disposes, which mirrors the
        /// registration in the constructor.
        /// </summary>
        public override void Dispose()
        {
            _scriptManager.UnregisterSpreadsheet(this);
            base.Dispose();
        }

        /// <summary>
        /// Forwards to Axhost
        /// </summary>
        public Point Location
        {
            get { return adapt.Location; }
            set { adapt.Location = value; }
        }

        /// <summary>
        /// Forwards to Axhost
        /// </summary>
        public Size Size
        {
            get { return adapt.Size; }
            set { adapt.Size = value; }
        }

        /// <summary>
        /// Forwards to Axhost
        /// </summary>
        public bool Visible
        {
            get { return adapt.Visible; }
            set { adapt.Visible = value; }
        }

        /// <summary>
        /// Forwards to Axhost
        /// </summary>
        public DockStyle Dock
        {
            get { return adapt.Dock; }
            set { adapt.Dock = value; }
        }

        /// <summary>
        /// Asks the active worksheet for the report area's width and height through ref arguments.
        /// Both start at zero, so a sheet that leaves them untouched gives Size(0, 0).
        /// </summary>
        public Size ReportArea
        {
            get
            {
                IWorksheet sheet = adapt.ActiveWorksheet;
                try
                {
                    int width = 0;
                    int height = 0;
                    sheet.GetDevReportArea(ref width, ref height);
                    return new Size(width, height);
                }
                finally
                {
                    Marshal.ReleaseComObject(sheet);
                }
            }
        }

        /// <summary>
        /// Setting a scrollbar refreshes the control so the change shows at once. StartFullScreen
        /// and RestoreStateAfterFullScreen go through these setters.
        /// </summary>
        public bool HorizontalScrollbar
        {
            get { return adapt.HorizontalScrollbar; }
            set
            {
                adapt.HorizontalScrollbar = value;
                adapt.Refresh();
            }
        }

        public bool VerticalScrollbar
        {
            get { return adapt.VerticalScrollbar; }
            set
            {
                adapt.VerticalScrollbar = value;
                adapt.Refresh();
            }
        }

        /// <summary>
        /// Setting false does nothing: focus can be taken here but not handed away.
        /// </summary>
        public bool HasFocus
        {
            get { return adapt.ContainsFocus; }
            set
            {
                if (value)
                    adapt.Focus();
            }
        }

        /// <summary>
        /// Read from the OLAP interface on every call, so it reflects the native sheet's unsaved
        /// changes. Local script changes are not included; SaveReport checks those separately.
        /// </summary>
        public bool IsDirty
        {
            get 
            { 
                AdaptOlap olap = adapt.GetOlap();
                try
                {
                    return olap.IsModified();
                }
                finally
                {
                    Marshal.ReleaseComObject(olap);
                }
            }
        }

        /// <summary>
        /// Any exception while reading the sheet goes onto the message stack and the result is
        /// false. A null active worksheet also gives false.
        /// </summary>
        public bool IsEditing
        {
            get
            {
                bool edit = false;
                IWorksheet sheet = null;
                try
                {
                    sheet = adapt.ActiveWorksheet;
                    edit = sheet != null && sheet.IsEditActive;
                }
                catch (Exception ex)
                {
                    Messages.Stack.Add(ex);
                }
                finally
                {
                    if (sheet != null)
                        Marshal.ReleaseComObject(sheet);
                }
                return edit;
            }
        }

        /// <summary>
        /// The value lives in the shared Settings instance, which PrepareBars reads again on every
        /// mode switch. The control is told only when the value actually changes.
        /// </summary>
        public bool FormatToolbarVisible
        {
            get
            {
                return Settings.Instance.FormatToolbarVisible;
            }
            set
            {
                if (Settings.Instance.FormatToolbarVisible != value)
                {
                    Settings.Instance.FormatToolbarVisible = value;
                    adapt.ShowFormatBar(value);
                }
            }
        }

        /// <summary>
        /// Same pattern as FormatToolbarVisible, but for the object bar.
        /// </summary>
        public bool ObjectToolbarVisible
        {
            get
            {
                return Settings.Instance.ObjectToolbarVisible;
            }
            set
            {
                if (Settings.Instance.ObjectToolbarVisible != value)
                {
                    Settings.Instance.ObjectToolbarVisible = value;
                    adapt.ShowObjectBar(value);
                }
            }
        }

        /// <summary>
        /// Same pattern as FormatToolbarVisible, but for the drawing bar.
        /// </summary>
        public bool DrawingToolbarVisible
        {
            get
            {
                return Settings.Instance.DrawingToolbarVisible;
            }
            set
            {
                if (Settings.Instance.DrawingToolbarVisible != value)
                {
                    Settings.Instance.DrawingToolbarVisible = value;
                    adapt.ShowDrawingBar(value);
                }
            }
        }

        /// <summary>
        /// Stored in Settings and passed to the OLAP interface as an int jump mark mode, then the
        /// control is updated. SetMode sends the same setting again after every switch, so it also
        /// survives mode changes.
        /// </summary>
        public LinkMode ReportLinkMode
        {
            get
            {
                return Settings.Instance.ReportLinkMode;
            }
            set
            {
                if (Settings.Instance.ReportLinkMode != value)
                {
                    Settings.Instance.ReportLinkMode = value;
                    IAdaptOlap olap = adapt.GetOlap();
                    try
                    {
                        olap.SetJumpMarkMode((int)Settings.Instance.ReportLinkMode);
                        adapt.Update();
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(olap);
                    }
                }
            }
        }

        /// <summary>
        /// Not cached: the getter and setter cast the OLAP LDBViewMode integer to and from the
        /// enum, so the enum's underlying numbers must match the native values.
        /// </summary>
        public HyperBlockMode HyperBlockMode
        {
            get
            {
                IAdaptOlap olap = adapt.GetOlap();
                try
                {
                    return (HyperBlockMode)olap.LDBViewMode;
                }
                finally
                {
                    Marshal.ReleaseComObject(olap);
                }
            }
            set
            {
                IAdaptOlap olap = adapt.GetOlap();
                try
                {
                    olap.LDBViewMode = (int)value;
                }
                finally
                {
                    Marshal.ReleaseComObject(olap);
                }
            }
        }

        /// <summary>
        /// Maps directly to the control's design state. SetMode and LoadReport also set
        /// adapt.DesignState themselves.
        /// </summary>
        public bool DesignMode
        {
            get { return adapt.DesignState; }
            set { adapt.DesignState = value; }
        }

        /// <summary>
        /// ReportView hides all four bars. QuickView and DefinitionView show the format, drawing
        /// and object bars according to the saved settings and always show the edit bar, which is
        /// enabled only in DefinitionView. Any other mode leaves the bars as they are.
        /// </summary>
        public void PrepareBars(ViewMode mode)
        {
            switch (mode)
            {
                case ViewMode.ReportView:
                    adapt.ShowFormatBar(false);
                    adapt.ShowDrawingBar(false);
                    adapt.ShowObjectBar(false);
                    adapt.ShowEditBar(false);
                    break;

                case ViewMode.QuickView:
                    adapt.ShowFormatBar(Settings.Instance.FormatToolbarVisible);
                    adapt.ShowDrawingBar(Settings.Instance.DrawingToolbarVisible);
                    adapt.ShowObjectBar(Settings.Instance.ObjectToolbarVisible);
                    adapt.ShowEditBar(true);
                    adapt.EnableEditBar(false);
                    break;

                case ViewMode.DefinitionView:
                    adapt.ShowFormatBar(Settings.Instance.FormatToolbarVisible);
                    adapt.ShowDrawingBar(Settings.Instance.DrawingToolbarVisible);
                    adapt.ShowObjectBar(Settings.Instance.ObjectToolbarVisible);
                    adapt.ShowEditBar(true);
                    adapt.EnableEditBar(true);
                    break;
            }
        }


        /// <summary>
        /// Returns true when the switch completes. It returns false when entering test mode fails,
        /// when the native mode change fails, or when an exception was put on the message stack.
        /// Before switching it closes print preview, commits the active edit and sets the editor
        /// mode. After switching it reapplies report options, the link mode and the worksheet's
        /// drag and edit permissions.
        /// </summary>
        public bool SetMode(ViewMode mode)
        {
            AdaptOlap olap = adapt.GetOlap();
            try
            {
                try
                {
                    // Both flags are read once, before anything changes, so the cases below decide
                    // from the state on entry.
                    bool testMode = olap.GetIsInTestMode();
                    bool viewMode = olap.IsInViewMode();
                    bool modeChanged = false;

                    if (PrintPreview)
                        PrintPreview = false;

                    // save edits to force drag&drop from manager to have an effect
                    olap.SaveActiveEdit();

                    // select pointer to allow add'l editing actions (formatting, etc)
                    adapt.EditorMode = 20099;

                    switch (mode)
                    {
                        // ReportView turns test mode off and toggles into view mode if the sheet
                        // was not in it. For example, testMode true and viewMode true only clears
                        // test mode, and modeChanged stays false.
                        case ViewMode.ReportView:
                            adapt.DesignState = false;
                            PrepareBars(mode);

                            if (testMode || !viewMode)
                            {
                                olap.SetIsInTestMode(false);

                                if (!viewMode)
                                {
                                    modeChanged = true;
                                    if (!ChangeMode(olap))
                                        return false;
                                }
                            }
                            break;

                        // QuickView needs both test mode and view mode. If the native call refuses
                        // test mode, the method returns false before any mode toggle.
                        case ViewMode.QuickView:
                            adapt.DesignState = false;
                            PrepareBars(mode);

                            if (!testMode || !viewMode)
                            {
                                if (!olap.SetIsInTestMode(true))
                                    return false;

                                if (!viewMode)
                                {
                                    modeChanged = true;
                                    if (!ChangeMode(olap))
                                        return false;
                                }
                            }
                            break;

                        // DefinitionView leaves view mode and then turns test mode off. If the
                        // sheet is already out of view mode, nothing changes here. DesignState is
                        // not touched in this case.
                        case ViewMode.DefinitionView:
                            PrepareBars(mode);

                            if (viewMode)
                            {
                                modeChanged = true;
                                if (!ChangeMode(olap))
                                    return false;

                                olap.SetIsInTestMode(false);
                            }
                            break;
                    }

                    // The script manager is told only after an actual toggle: LDB reports are
                    // deselected, and other reports get the selection for the new mode.
                    if (modeChanged)
                    {
                        if (currentReport.Type == ReportType.LDB)
                            _scriptManager.Deselect(id);
                        else
                            _scriptManager.SetSelection(id, mode);
                    }

                    // Runs on every successful call, even when no toggle happened.
                    SetReportOptions(olap);

                    olap.SetJumpMarkMode((int)Settings.Instance.ReportLinkMode);

                    // set dragdrop off only while in edit mode or when the edit is not allowed
                    IWorksheet sheet = adapt.ActiveWorksheet;
                    // Drag and drop is allowed only in DefinitionView. Editing is blocked only in
                    // QuickView, so ReportView still allows edits. If there is no active
                    // worksheet, this step is skipped.
                    if (sheet != null)
                    {
                        sheet.AllowDragDrop = mode == ViewMode.DefinitionView;
                        sheet.AllowEdit = (mode != ViewMode.QuickView);
                        Marshal.ReleaseComObject(sheet);
                    }

                    return true;
                }
                catch (Exception ex)
                {
                    Messages.Stack.Add(ex);
                }
            }
            finally
            {
                Marshal.ReleaseComObject(olap);
            }
            // Reached only after a caught exception; the early returns inside the try already give
            // false themselves.
            return false;
        }

        #region Report handling

        /// <summary>
        /// setModeCall is used by 'open spreadsheet' actions, they have to delay the SetMode call; the other callers (167's report viewer) leave it out.
        /// </summary>
        public bool LoadReport(IReportBase report, ViewMode requestedMode, SetViewModeDelegate setModeCall = null)
        {
            // First leaves print preview, deselects the sheet in the script manager and destroys
            // any current report. On a successful native load, the report becomes current, its
            // style, hyperblock elements, manual calculation and options are applied, and the mode
            // is set directly or through setModeCall. A failed native load returns false with
            // currentReport still null.
            AdaptOlap olap = adapt.GetOlap();
            try
            {
                try
                {
                    if (PrintPreview)
                        PrintPreview = false;

                    _scriptManager.Deselect(id);

                    if (currentReport != null)
                    {
                        adapt.DestroyReport();
                        currentReport = null;
                    }

                    // Passing null only unloads: the old report is already gone, and the result is
                    // true.
                    if (report == null)
                        return true;

                    using (Session.Application.Context.ApplicationLog.Time(
                        TimeId.SpreadsheetLoadReport,
                        "Loading report '{0} ({1})'",
                        report.UniqueName,
                        report.ID))
                    {
                        PrepareBars(requestedMode);
                        // Design state is on during the load. The finally block turns it off again
                        // whatever the outcome, including after a successful DefinitionView load.
                        adapt.DesignState = true;

                        IntPtr native = _session.Application.Callbacks.Native.GetNativeListManager();
                        if (olap.LoadReportFromRepository(native.ToInt32(), report.ID.ToString(), report.UniqueName))
                        {
                            currentReport = report;
                            ApplyReportStyle();

                            // needs to be set after an olap interop LoadReport...
                            olap.SetHyperblockElements(requestedMode != ViewMode.DefinitionView);
                            // Manual calculation is switched on after every load, so AutoCalculate
                            // reads false until a caller changes it.
                            olap.CalcManually = true;

                            adapt.DesignState = true;

                            SetReportOptions(olap);

                            if (currentReport.Type != ReportType.LDB)
                                _scriptManager.SetSelection(id, ViewMode.DefinitionView); // has to be DefinitionView to detect local lists properly
                                                                                          // and this has to be done before SetMode because of report script detection !

                            if (setModeCall != null)
                                setModeCall(requestedMode);
                            else
                                SetMode(requestedMode);

                            return true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Messages.Stack.Add(ex);
                }
            }
            finally
            {
                if (adapt.DesignState)
                    adapt.DesignState = false;

                Marshal.ReleaseComObject(olap);
            }

            return false;
        }

        /// <summary>
        /// This override returns Failed whatever force is. Saving goes through the overload that
        /// takes a view mode.
        /// </summary>
        public override ActionResult SaveReport(bool force)
        {
            return ActionResult.Failed;
        }

        /// <summary>
        /// Turns AllowUpdate off for the whole save and restores its earlier value on every exit.
        /// With no native or local script changes, the result is Completed and nothing is written.
        /// When ask is set and automatic saving is off, the user can cancel, decline (which
        /// discards the changes) or accept. A sheet in view mode is switched to DefinitionView
        /// before saving.
        /// </summary>
        public ActionResult SaveReport(ViewMode mode, bool restoreMode, bool ask)
        {
            AdaptOlap olap = adapt.GetOlap();
            bool oldUpdate = AllowUpdate;
            AllowUpdate = false;

            try
            {
                try
                {
                    // A zero result from committing the active edit is treated as Cancelled, and
                    // nothing is saved.
                    if (olap.SaveActiveEdit() == 0)
                        return ActionResult.Cancelled;

                    olap.UnSelectObjects();

                    // A save is needed when either the native report or the local scripts have
                    // changes.
                    if (olap.IsModified() || _scriptManager.HasScriptChanges(ScriptManager.ScriptType.Local))
                    {
                        // The preview state is captured before it is closed below, so it can be
                        // reopened after the mode is restored.
                        bool printPreview = this.PrintPreview;
                        if (ask && !currentReport.Parent.Catalog.Settings.SaveReportsAutomatically)
                        {
                            QuestionResult answer = Messages.Question(QuestionButtons.YesNoCancel, Strings.Question_SaveReport, currentReport.LocalizedName);
                            if (answer == QuestionResult.Cancel)
                                return ActionResult.Cancelled;

                            if (answer == QuestionResult.No)
                            {
                                // necessary to avoid saving on next incontrolled save call
                                olap.SetModified(false);
                                // Local script edits are discarded too, so a later check finds
                                // nothing left to save.
                                _scriptManager.CancelScriptChanges(ScriptManager.ScriptType.Local);

                                return ActionResult.Completed;
                            }
                        }

                        bool modeSet = false;
                        try
                        {
                            this.PrintPreview = false;

                            // BeforeSave is paired with AfterSave in the finally block through
                            // modeSet, so scripting resumes even when a later step returns early
                            // or throws.
                            if (olap.IsInViewMode())
                            {
                                _scriptManager.BeforeSave();
                                modeSet = true;

                                // we need to switch to DefinitionView mode because quick view sheets are not saved
                                if (!SetMode(ViewMode.DefinitionView))
                                    return ActionResult.Failed;
                            }

                            if (SavingReport != null)
                                SavingReport(this, EventArgs.Empty);

                            if (!_scriptManager.SaveScripts(ScriptManager.ScriptType.Local))
                                return ActionResult.Failed;

                            bool cancelled = false;
                            // The first argument is 1 for LDB reports and 0 otherwise. The native
                            // save sets cancelled, which decides between Cancelled and Failed.
                            if (!olap.SaveReport(currentReport.Type == ReportType.LDB ? 1 : 0, ref cancelled))
                                return cancelled ? ActionResult.Cancelled : ActionResult.Failed;

                            // With mode set to DefinitionView there is nothing to restore. Without
                            // restoreMode, a sheet that was in a view mode stays in DefinitionView
                            // after the save. Print preview is reopened only after a successful
                            // restore.
                            if (restoreMode && mode != ViewMode.DefinitionView)
                            {
                                if (!SetMode(mode))
                                    return ActionResult.Failed;

                                if (printPreview)
                                    this.PrintPreview = true;
                            }
                        }
                        finally
                        {
                            if (modeSet)
                                _scriptManager.AfterSave();
                        }

                        // Cleared only after every step succeeded; the early returns above leave
                        // the flag as it was.
                        olap.SetModified(false);
                    }

                    return ActionResult.Completed;
                }
                catch (Exception ex)
                {
                    Messages.Stack.Add(ex);
                }
            }
            finally
            {
                AllowUpdate = oldUpdate;
                Marshal.ReleaseComObject(olap);
            }

            return ActionResult.Failed;
        }

        #endregion

        /// <summary>
        /// When clear is set, the modified flag is reset and the current report cleared before the
        /// import. A failed clear only adds a message to the stack and does not abort. A successful
        /// import gives the script manager a DefinitionView selection and returns true; any other
        /// outcome stacks an error and returns false.
        /// </summary>
        public bool ImportReportXml(string file, bool clear)
        {
            AdaptOlap olap = adapt.GetOlap();
            IWorksheet sheet = null;
            try
            {
                try
                {
                    _scriptManager.Deselect(id);

                    if (clear)
                    {
                        olap.SetModified(false);

                        if (!olap.ClearCurrentReport())
                            Messages.Stack.Add(Strings.Error_ClearCurrentReport);

                        SetReportOptions(olap);
                    }

                    sheet = adapt.ActiveWorksheet;
                    if (sheet.XmlImport(file, true, clear))
                    {
                        _scriptManager.SetSelection(this.id, ViewMode.DefinitionView);
                        return true;
                    }

                    Messages.Stack.Add(Strings.Error_ImportReport);
                }
                catch (Exception ex)
                {
                    Messages.Stack.Add(ex);
                }
            }
            finally
            {
                if (sheet != null)
                    Marshal.ReleaseComObject(sheet);

                Marshal.ReleaseComObject(olap);
            }

            return false;
        }

        #region ISpreadsheetEventsCallback Members

        /// <summary>
        /// Looks the target string up in the report catalog. The load is posted through
        /// BeginInvoke, so it runs later from the control's message queue and not inside this
        /// native callback. True therefore means the jump was queued, not that the report has
        /// loaded.
        /// </summary>
        bool ISpreadsheetEventsCallback.ChangeReport(string targetReport)
        {
            if (_jumpHandler == null)
                return false;

            IReportBase report = _session.Connection.Connection.ReportCatalog.RealReporting.FindReport(targetReport);
            if (report != null)
            {
                adapt.BeginInvoke((MethodInvoker)delegate()
                {
                    _jumpHandler.SelectAndLoadReport(report);
                });
                return true;
            }

            Messages.Error(Strings.Error_NoReportForJump);
            return false;
        }

        /// <summary>
        /// With the wizard, the result is whatever the wizard returns. Otherwise the export runs
        /// directly, with application messages suppressed through WithNoMessages.
        /// </summary>
        bool ISpreadsheetEventsCallback.ExportReport(bool showWizard, ScheduleOutputFormat format, string fileName, TaskExportOptions options)
        {
            var manager = new ExportAndPrintManager(_session, callback);
            if (showWizard)
                return manager.ShowExportWizard(this, 0);

            return _session.Application.Context.WithNoMessages(() =>
                manager.Export(this, format, fileName, options));
        }

        /// <summary>
        /// Writes graphics, charts and the background to the system temp folder, with image paths
        /// relative to the document, and titles the document with the current report's localized
        /// name. The generated output comes back through result.
        /// </summary>
        bool ISpreadsheetEventsCallback.ExportToEmbeddedHtml(out string result)
        {
            TaskExportOptions options = new TaskExportOptions(null)
                                        { 
                                            EmbeddedHtml = true,
                                            GraphicsRootFolder = System.IO.Path.GetTempPath(),
                                            GraphicsRelativeFolder = ".",
                                            DocumentTitle = currentReport.LocalizedName,
                                            ExportBackground = true,
                                            ExportGraphics = true,
                                            ExportCharts = true
                                        };

            return ExportReport(ScheduleOutputFormat.Excel, options, out result);
        }

        /// <summary>
        /// Popup sheets always run on the shared actions engine.
        /// </summary>
        EngineID ISpreadsheetEventsCallback.SpreadsheetPopupEngine
        {
            get { return Spreadsheets.ActionsEngineID; }
        }

        /// <summary>
        /// Refused when this sheet itself runs on the actions engine that popups use, so such a
        /// sheet cannot open another popup. The popup is modal over the main window and the result
        /// is true only for OK. A failed Init shows the stacked messages instead. Focus returns to
        /// this sheet in either case.
        /// </summary>
        bool ISpreadsheetEventsCallback.OpenSpreadsheetPopup(SpreadsheetPopupSettings settings, IntPtr ptrPopupParams)
        {
            if (id == Spreadsheets.ActionsEngineID)
                return false;

            using (SpreadsheetPopup popup = new SpreadsheetPopup(_session, _scriptManager, settings, ptrPopupParams))
            {
                bool edit = false;

                if (popup.Init(adapt))
                    edit = popup.ShowDialog(_session.Application.Context.MainWindow) == DialogResult.OK;
                else
                    Messages.ShowStack();

                HasFocus = true;
                return edit;
            }
        }

        /// <summary>
        /// Reuses the script manager's save hooks: suspending calls BeforeSave and resuming calls
        /// AfterSave, so every suspend needs a matching resume.
        /// </summary>
        void ISpreadsheetEventsCallback.SuspendScripting(bool suspend)
        {
            if (suspend)
                _scriptManager.BeforeSave();
            else
                _scriptManager.AfterSave();
        }

        /// <summary>
        /// Like ModifiedChanged and StatusChanged below, this is forwarded only when there are
        /// subscribers, and it is raised synchronously on the calling thread.
        /// </summary>
        void ISpreadsheetEventsCallback.CloseSpreadsheetPopup(bool confirmed)
        {
            if (SpreadsheetPopupClosed != null)
                SpreadsheetPopupClosed(this, new CloseSpreadsheetPopupEventArgs(confirmed));
        }

        void ISpreadsheetEventsCallback.ModifiedChanged(bool newState)
        {
            if (ModifiedChanged != null)
                ModifiedChanged(this, new ModifiedChangedEventArgs(newState));
        }

        void ISpreadsheetEventsCallback.StatusChanged(string Text, long status)
        {
            if (StatusChanged != null)
                StatusChanged(this, new StatusChangedEventArgs(Text, status));
        }

        /// <summary>
        /// A null or empty ID passes a null object, meaning nothing is selected. With no
        /// subscribers the selection is always accepted; otherwise a handler setting Cancel makes
        /// the result false.
        /// </summary>
        bool ISpreadsheetEventsCallback.SelectReportObject(string reportObjectID)
        {
            if (ReportObjectSelectionChanged != null)
            {
                IReportObject obj = null;
                if (!String.IsNullOrEmpty(reportObjectID))
                    obj = currentReport.FindContext(Context).ReportObjects[new ContextObjectID(reportObjectID)];

                ReportObjectSelectionEventArgs args = new ReportObjectSelectionEventArgs(obj);
                ReportObjectSelectionChanged(this, args);
                return !args.Cancel;
            }

            return true;
        }

        /// <summary>
        /// Exports directly to the given file as PDF, with messages suppressed and no export
        /// options.
        /// </summary>
        bool ISpreadsheetEventsCallback.ExportToPdf(string fileName)
        {
            return _session.Application.Context.WithNoMessages(() =>
            {
                ExportAndPrintManager manager = new ExportAndPrintManager(_session, _scriptManager, Callback);
                return manager.Export(this, ScheduleOutputFormat.PDF, fileName, null);
            });
        }

        /// <summary>
        /// An empty book id, or one the catalog does not find, falls back to the print wizard for
        /// the current report. A found book is printed directly unless showWizard asks for the
        /// wizard.
        /// </summary>
        bool ISpreadsheetEventsCallback.ExecuteBookPrint(Guid reportBookId, bool showWizard, bool showReportBookPage)
        {
            ExportAndPrintManager manager = new ExportAndPrintManager(_session, _scriptManager, Callback);

            IBook reportBook = (reportBookId != Guid.Empty
                ? _session.Connection.Connection.ReportCatalog.RealReporting.FindBook(reportBookId)
                : null);

            if (reportBook != null)
            {
                if (showWizard)
                    return manager.ShowPrintWizard(reportBook);
                else
                    return manager.Print(reportBook);
            }
            else
            {
                return manager.ShowPrintWizard(null, this.currentReport);
            }
        }

        /// <summary>
        /// Takes the same path as ShowPrintSetup, including reopening print preview.
        /// </summary>
        bool ISpreadsheetEventsCallback.ShowPageSetupDialog()
        {
            return ShowPrintSetup();
        }

        /// <summary>
        /// Opens the print wizard for this sheet and returns its result.
        /// </summary>
        bool ISpreadsheetEventsCallback.ShowPrintDialog()
        {
            ExportAndPrintManager manager = new ExportAndPrintManager(_session, Callback);
            return manager.ShowPrintWizard(this);
        }

        #endregion
        
        /// <summary>
        /// Selects the object on the control by its report object name.
        /// </summary>
        public void SelectLocalList(IReportObject reportObject)
        {
            adapt.SelectReportObject(reportObject.Name);
        }

        /// <summary>
        /// Returns the native result of clearing the object selection; it is also used as the first
        /// step of SaveReport.
        /// </summary>
        public bool DeselectLocalList()
        {
            AdaptOlap olap = adapt.GetOlap();
            try
            {
                return olap.UnSelectObjects();
            }
            finally
            {
                Marshal.ReleaseComObject(olap);
            }
        }

        #region List processing

        /// <summary>
        /// A local list (all LocalMask bits set in its type) is passed to the native sheet by the
        /// ID of the report object that owns it. A global list matters only in view mode: if the
        /// sheet refers to it, the list is recalculated, and the report is recalculated as well
        /// when the native call sets reload. Outside view mode, global list updates are ignored.
        /// </summary>
        public void OnListUpdated(Torvodex.Olap.ObjectModel.IList list)
        {
            AdaptOlap olap = adapt.GetOlap();
            try
            {
                if ((list.Type & Torvodex.Olap.ObjectModel.ListType.LocalMask) == Torvodex.Olap.ObjectModel.ListType.LocalMask)
                {
                    olap.OnListUpdated((list.ContextObject.Parent.InnerObject as IReportObject).ContextObject.ID.ToString());
                }
                else if (olap.IsInViewMode())
                {
                    bool reload = false;
                    if (olap.RefersToGlobalList(list.ID.ToString(), ref reload))
                    {
                        _session.Application.Callbacks.Calculations.CalculateGlobalList(list);

                        if (reload)
                            adapt.RecalcReport();
                    }
                }
            }
            finally
            {
                Marshal.ReleaseComObject(olap);
            }
        }

        /// <summary>
        /// This and the other deletion notices below turn the native int result into a bool: any
        /// nonzero value gives true.
        /// </summary>
        public bool OnGlobalListDeleting(Torvodex.Olap.ObjectModel.IList list)
        {
            bool found;
            AdaptOlap olap = adapt.GetOlap();
            try
            {
                found = olap.OnGlobalListDeleting(list.ID.ToString()) != 0;
            }
            finally
            {
                Marshal.ReleaseComObject(olap);
            }
            return found;
        }

        /// <summary>
        /// Gives the native sheet the deleted list's id as a string, its XML definition and its
        /// type cast to an int.
        /// </summary>
        public bool OnGlobalListDeleted(Guid id, string xmlDefinition, Torvodex.Olap.ObjectModel.ListType type)
        {
            AdaptOlap olap = adapt.GetOlap();
            try
            {
                return olap.OnGlobalListDeleted(id.ToString(), xmlDefinition, ((Int32)type)) != 0;
            }
            finally
            {
                Marshal.ReleaseComObject(olap);
            }
        }

        /// <summary>
        /// Notifies the native sheet by the hierarchy's id string before the hierarchy is removed.
        /// </summary>
        public bool OnStringHierarchyDeleting(Torvodex.Olap.ObjectModel.IStringHierarchy hierarchy)
        {
            bool found;
            AdaptOlap olap = adapt.GetOlap();
            try
            {
                found = olap.OnStringHierarchyDeleting(hierarchy.ID.ToString()) != 0;
            }
            finally
            {
                Marshal.ReleaseComObject(olap);
            }
            return found;
        }

        public bool OnStringHierarchyDeleted(Guid id)
        {
            AdaptOlap olap = adapt.GetOlap();
            try
            {
                return olap.OnStringHierarchyDeleted(id.ToString()) != 0;
            }
            finally
            {
                Marshal.ReleaseComObject(olap);
            }
        }

        #endregion

        /// <summary>
        /// Whether the report is calculated whenever it needs a refresh (the application studio's report viewer, 167,
        /// switches it): the native sheet's manual calculation, inverted.
        /// </summary>
        public bool AutoCalculate
        {
            get
            {
                AdaptOlap olap = adapt.GetOlap();
                try { return !olap.CalcManually; }
                finally { Marshal.ReleaseComObject(olap); }
            }
            set
            {
                AdaptOlap olap = adapt.GetOlap();
                // Setting true turns off the manual calculation that LoadReport switches on.
                try { olap.CalcManually = !value; }
                finally { Marshal.ReleaseComObject(olap); }
            }
        }

        /// <summary>
        /// Prints the active sheet (the application studio's report viewer, 167, calls it) and gives the native print
        /// result; the native sheet's interface takes no printer or page settings, it prints with its own page setup.
        /// </summary>
        public int PrintReport(System.Drawing.Printing.PrinterSettings printerSettings, System.Drawing.Printing.PageSettings pageSettings)
        {
            IWorksheet sheet = adapt.ActiveWorksheet;
            try { return sheet.Print(); }
            finally { Marshal.ReleaseComObject(sheet); }
        }

        /// <summary>
        /// Setting the current state does nothing, and closing uses ClosePrintPreview(0). Opening
        /// first runs TestPrintPreview and then PrintPreview on the active sheet. The getter always
        /// reads the control's own state, so a preview that failed to open reads back as false.
        /// </summary>
        public bool PrintPreview
        {
            get { return adapt.InPreview; }
            set
            {
                if (adapt.InPreview != value)
                {
                    if (adapt.InPreview)
                    {
                        adapt.ClosePrintPreview(0);
                    }
                    else
                    {
                        IWorksheet sheet = adapt.ActiveWorksheet;

                        try
                        {
                            if (sheet.TestPrintPreview() && !sheet.PrintPreview())
                                value = false;
                        }
                        finally
                        {
                            Marshal.ReleaseComObject(sheet);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false, and leaves print preview alone, when the page setup dialog returns false.
        /// </summary>
        public bool ShowPrintSetup()
        {
            ExportAndPrintManager manager = new ExportAndPrintManager(_session.Connection.Connection, Callback); ;
            if (manager.ShowPageSetupDialog(this))
            {
                // restart the print preview: if new settings affect printer,
                // print preview will disappear, and a repaint is required.
                if (PrintPreview)
                {
                    // close
                    PrintPreview = false;
                    // reopen
                    PrintPreview = true;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns false in print preview, with no active worksheet or with no selection. Otherwise
        /// the OLAP interface decides whether the selected range holds a formula with database
        /// writeback. The range, sheet and OLAP references are released in that order.
        /// </summary>
        public bool CanSplash()
        {
            if (PrintPreview)
                return false;

            AdaptOlap olap = adapt.GetOlap();
            IWorksheet sheet = adapt.ActiveWorksheet;
            Range range = (sheet != null) ? sheet.Selection : null;

            try
            {
                if (range != null)
                {
                    return olap.IsFormulaWithDBWriteback(range);
                }
            }
            finally
            {
                if (range != null)
                    Marshal.ReleaseComObject(range);
                if (sheet != null)
                    Marshal.ReleaseComObject(sheet);
                Marshal.ReleaseComObject(olap);
            }

            return false;
        }

        /// <summary>
        /// Shows the native splasher and then takes keyboard focus back to the sheet.
        /// </summary>
        public void ShowSplasher()
        {
            adapt.ShowSplasher();
            this.HasFocus = true;
        }

        /// <summary>
        /// Commits any active edit (returning silently if that gives 0) and sets LDBViewMode to 0
        /// before checking the selection, which must be exactly one cell. The native dialog gets
        /// the control as an IDispatch pointer plus zero-based column and row: cell C5, column 3
        /// and row 5, is passed as 2 and 4. Formula, number format and lock state are written back
        /// only if the dialog returns true, and focus returns to the sheet at the end.
        /// </summary>
        public void ShowFormulaWizard()
        {
            AdaptOlap olap = adapt.GetOlap();
            IRange range = adapt.ActiveWorksheet.Selection;

            try
            {
                // make sure we can be in edit mode
                if (olap.SaveActiveEdit() == 0)
                    return;

                // make sure we are in design mode
                olap.LDBViewMode = 0;

                if (range == null || range.Count != 1)
                {
                    Messages.Information(Strings.Information_WrongSelectionFormulaWizard);
                    return;
                }

                string text = range.Text;
                string formula = range.Formula;
                string format = range.NumberFormat;
                // Displayed text that starts with '#' makes the wizard show the text; null or
                // empty text never does.
                bool forceShowText = !String.IsNullOrEmpty(text) && text.StartsWith("#");
                bool locked = false;

                // GetIDispatchForObject adds a COM reference, which the inner finally gives back
                // with Marshal.Release.
                IntPtr nativeOcx = Marshal.GetIDispatchForObject(adapt.GetOcx());
                try
                {
                    if (_session.Application.Callbacks.Dialogs.ShowFormulaWizard(nativeOcx, range.Column - 1, range.Row - 1, ref formula, ref format, ref locked, forceShowText))
                    {
                        range.Formula = formula;
                        range.NumberFormat = format;
                        range.Locked = locked;
                    }
                }
                finally
                {
                    Marshal.Release(nativeOcx);
                }
            }
            finally
            {
                if (range != null)
                    Marshal.ReleaseComObject(range);
                Marshal.ReleaseComObject(olap);
                this.HasFocus = true;
            }
        }

        /// <summary>
        /// Passes the alias and cube on to the callback, which returns the dependent context
        /// objects.
        /// </summary>
        public List<string> GetReportSelectionDependencies(string alias, string cube)
        {
            return callback.GetDependantContextObjects(alias, cube);
        }

        /// <summary>
        /// Does nothing when no report is loaded; otherwise it reapplies the report options and
        /// updates the control.
        /// </summary>
        public void UpdateViewSettings()
        {
            if (currentReport == null)
                return;

            AdaptOlap olap = adapt.GetOlap();
            try
            {
                SetReportOptions(olap);
                adapt.Update();
            }
            finally
            {
                Marshal.ReleaseComObject(olap);
            }
        }

        public void SetPopupSpreadsheetParameters(IntPtr nativeParams)
        {
            // Provide the popup parameter to the native. It will be queried later
            adapt.SetOpenDialogParameters(nativeParams.ToInt32());
        }

        /// <summary>
        /// Add sets the edit rectangle and any other action removes it. The report is marked
        /// modified and the control updated in both cases.
        /// </summary>
        public void ChangeVisibleArea(AreaAction action)
        {
            AdaptOlap olap = adapt.GetOlap();
            try
            {
                if (action == AreaAction.Add)
                    olap.SetEditRect();
                else
                    olap.RemoveEditRect();

                olap.SetModified(true);
                adapt.Update();
            }
            finally
            {
                Marshal.ReleaseComObject(olap);
            }
        }

        /// <summary>
        /// Starts from true and ANDs in each requested direction, so Both needs both kinds of
        /// rectangle. Any AreaType other than Horizontal, Vertical or Both returns true without
        /// asking the sheet.
        /// </summary>
        public bool HasFreezeArea(AreaType area)
        {
            AdaptOlap olap = adapt.GetOlap();
            try
            {
                bool result = true;
                if (area == AreaType.Horizontal || area == AreaType.Both)
                    result &= olap.HasHorizontalNonExtensionRects();

                if (area == AreaType.Vertical || area == AreaType.Both)
                    result &= olap.HasVerticalNonExtensionRects();

                return result;
            }
            finally
            {
                Marshal.ReleaseComObject(olap);
            }
        }

        /// <summary>
        /// Add and Remove act on one rectangle in each requested direction, and any other action
        /// removes all rectangles in those directions. For example, Both with Remove calls the
        /// horizontal and the vertical single-remove. The report is marked modified and the control
        /// updated every time.
        /// </summary>
        public void ChangeFreezeArea(AreaType area, AreaAction action)
        {
            AdaptOlap olap = adapt.GetOlap();
            try
            {
                if (action == AreaAction.Add)
                {
                    if (area == AreaType.Horizontal || area == AreaType.Both)
                        olap.AddHorizontalNonExtensionRect();

                    if (area == AreaType.Vertical || area == AreaType.Both)
                        olap.AddVerticalNonExtensionRect();
                }
                else if (action == AreaAction.Remove)
                {
                    if (area == AreaType.Horizontal || area == AreaType.Both)
                        olap.RemoveHorizontalNonExtensionRect();

                    if (area == AreaType.Vertical || area == AreaType.Both)
                        olap.RemoveVerticalNonExtensionRect();
                }
                else
                {
                    if (area == AreaType.Horizontal || area == AreaType.Both)
                        olap.RemoveAllHorizontalNonExtensionRects();

                    if (area == AreaType.Vertical || area == AreaType.Both)
                        olap.RemoveAllVerticalNonExtensionRects();
                }

                olap.SetModified(true);
                adapt.Update();
            }
            finally
            {
                Marshal.ReleaseComObject(olap);
            }
        }

        /// <summary>
        /// Passes the numeric command straight to the native control.
        /// </summary>
        public void HandleCommand(int nativeCommand)
        {
            adapt.HandleCommand(nativeCommand);
        }

        /// <summary>
        /// Only the parts the native control marks as valid are applied. For example, when only
        /// bTextValid is set, the handler gets SetText and its enable and check state stay as they
        /// were.
        /// </summary>
        public void UpdateCommand(int nativeCommand, IUpdateCommandHandler handler)
        {
            // Query the state info from the native control
            bool bEnableState;
            int nData;
            string newText;
            bool bEnableValid;
            bool bDataValid;
            bool bTextValid;

            adapt.UpdateCommand(nativeCommand, out bEnableState, out nData, out newText, out bEnableValid, out bDataValid, out bTextValid);

            // Update the UI control state from the native state info
            if (bEnableValid)
                handler.SetEnable(bEnableState);

            if (bDataValid)
                handler.SetCheck(nData);

            if (bTextValid)
                handler.SetText(newText);
        }

        #region Delocalized....

        /// <summary>
        /// SetMode calls this both to leave and to enter view mode; a native result of 0 counts as
        /// success.
        /// </summary>
        private bool ChangeMode(AdaptOlap olap)
        {
            return olap.ChangeMode() == 0;
        }

        /// <summary>
        /// Saves both scrollbar states and then hides the scrollbars. Calling it twice before a
        /// restore overwrites the saved states with false.
        /// </summary>
        public void StartFullScreen()
        {
            _fullScreenVerticalScrollBarBackup = VerticalScrollbar;
            _fullScreenHorizontalScrollBarBackup = HorizontalScrollbar;

            VerticalScrollbar = false;
            HorizontalScrollbar = false;
        }

        /// <summary>
        /// Puts back the states saved by StartFullScreen; each setter refreshes the control.
        /// </summary>
        public void RestoreStateAfterFullScreen()
        {
            VerticalScrollbar = _fullScreenVerticalScrollBarBackup;
            HorizontalScrollbar = _fullScreenHorizontalScrollBarBackup;
        }

        #endregion
    }
}
