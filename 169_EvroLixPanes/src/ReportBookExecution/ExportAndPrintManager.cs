/*
 * Runs printing and exporting of reports, books and spreadsheets. The public entry points choose a
 * schedule type (on demand or export) and a wizard mode. ShowWizard builds a RunnableLocalTask,
 * copies page setup into it and runs ExportAndPrintWizard. ExecuteTask runs the task through a
 * ReportBookExecutor, shows success or error messages, disposes the task and passes the delivered
 * path back so an export can be opened. Print and Export skip the wizard, and ShowPageSetupDialog
 * edits page setup through a temporary local book that is deleted afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using AlnoLix.ObjectModel;
using QuateTo.Tools;
using EvroLix.Forms.ReportBooks;
using EvroLix.Panes.ContentPane;
using EltaNor.ObjectModel.bridaLor;
using EvroLix.Forms;
using EvroLix.Panes.Resources;
using EltaNor.Common;
using EvroLix.Application;

namespace EvroLix.Panes.ReportBookExecution
{
	using Spreadsheet = EvroLix.Panes.ContentPane.Spreadsheet; // not the EvroLix.Spreadsheet namespace
    /// <summary>
    /// Entry points differ only in which of report, book or spreadsheet they pass on, which fixes
    /// both the task source and where its page layout comes from.
    /// </summary>
    public class ExportAndPrintManager
    {
        /// <summary>
        /// Used to build ReportBookExecutor and to load reports for GetReportLayout; left null by
        /// the connection-only constructor.
        /// </summary>
        private OVSession _session;
        /// <summary>
        /// Given to the executor only when no spreadsheet is involved; set only by the first
        /// constructor.
        /// </summary>
        private ScriptManager _scriptManager;
        /// <summary>
        /// Gives access to the report catalog, the main window that owns dialogs, and the message
        /// service that reports results.
        /// </summary>
        private IApplicationConnection _connection;
        /// <summary>
        /// Handed to every wizard created by ShowWizard.
        /// </summary>
        private ISpreadsheetCallback _spreadsheetCallback;

        /// <summary>
        /// The connection is taken from the session, so the session must already hold one.
        /// </summary>
        public ExportAndPrintManager(OVSession session, ScriptManager scriptManager, ISpreadsheetCallback spreadsheetCallback)
        {
            _session = session;
            _connection = _session.Connection.Connection;
            _scriptManager = scriptManager;
            _spreadsheetCallback = spreadsheetCallback;
        }

        /// <summary>
        /// Leaves _session and _scriptManager unset, so only the paths that read neither field work
        /// fully.
        /// </summary>
        public ExportAndPrintManager(IApplicationConnection connection, ISpreadsheetCallback spreadsheetCallback)
        {
            _connection = connection;
            _spreadsheetCallback = spreadsheetCallback;
        }

        /// <summary>
        /// Same as the first constructor but without a script manager, so executors built without a
        /// spreadsheet get a null one.
        /// </summary>
        public ExportAndPrintManager(OVSession session, ISpreadsheetCallback spreadsheetCallback)
        {
            _session = session;
            _connection = _session.Connection.Connection;
            _spreadsheetCallback = spreadsheetCallback;
        }

        /// <summary>
        /// With no spreadsheet, ShowWizard fills the layout by loading the report through
        /// GetReportLayout.
        /// </summary>
        public bool ShowPrintWizard(IReportBase report)
        {
            return ShowWizard(ScheduleType.OnDemand, ExportAndPrintWizardMode.Report, report, null, null);
        }

        [CLSCompliant(false)]
        public bool ShowPrintWizard(Spreadsheet spreadsheet)
        {
            // Passing the spreadsheet makes its live page setup the task layout and makes the
            // executor run against that spreadsheet.
            return ShowWizard(ScheduleType.OnDemand, ExportAndPrintWizardMode.Report, spreadsheet.CurrentReport, null, spreadsheet);
        }

        public bool ShowPrintWizard(IBook book)
        {
            return ShowWizard(ScheduleType.OnDemand, ExportAndPrintWizardMode.Book, null, book, null);
        }

        /// <summary>
        /// The report wins over the book; when both are null the wizard starts with no scheduled
        /// task.
        /// </summary>
        public bool ShowPrintWizard(IBook book, IReportBase report)
        {
            if (report != null)
                return ShowWizard(ScheduleType.OnDemand, ExportAndPrintWizardMode.ReportOfBook, report, null, null);

            if (book != null)
                return ShowWizard(ScheduleType.OnDemand, ExportAndPrintWizardMode.BookAndReport, null, book, null);

            return ShowWizard(ScheduleType.OnDemand, ExportAndPrintWizardMode.BookAndReport, null, null, null);
        }

        [CLSCompliant(false)]
        public bool ShowPageSetupDialog(Spreadsheet spreadsheet)
        {
            // The layout editor works on a book, so a throwaway book in the local folder holds the
            // spreadsheet's page setup while it is edited.
            IBook tempBook = null;

            try
            {
                ObjectModelHelper.ExecuteLocalOperation(() =>
                {
                    tempBook = _connection.ReportCatalog.RealReporting.BookFolders.First(
                        f => f.Type == BookFolderType.Local).Books.Add("xxx");
                });

                if (tempBook != null)
                {
                    // Custom layout mode is set before the spreadsheet's page setup is copied into
                    // the book's layout.
                    tempBook.ReportLayoutMode = ReportLayoutMode.Custom;
                    spreadsheet.GetPageSetup(tempBook.ReportLayout);

                    using (ReportLayoutEditorForm dlg = new ReportLayoutEditorForm(_connection, spreadsheet.Callback))
                    {
                        dlg.ReportBook = tempBook;

                        // On cancel the spreadsheet is left untouched and the finally block still
                        // deletes the temporary book.
                        if (dlg.ShowDialog(_connection.Parent.MainWindow) != DialogResult.OK)
                            return false;
                    }

                    // Edited settings are written back only after the dialog returned OK.
                    spreadsheet.SetPageSetup(tempBook.ReportLayout);
                }
            }
            finally
            {
                if (tempBook != null)
                {
                    // Runs on every exit, including exceptions, so the temporary book never stays
                    // in the local folder.
                    tempBook.Delete();
                }
            }

            return true;
        }

        /// <summary>
        /// Runs the book straight away with Preview output and no wizard; the delivered path is not
        /// needed.
        /// </summary>
        public bool Print(IBook book)
        {
            string dummy = null;
            return ExecuteTask(new RunnableLocalTask(book, ScheduleType.OnDemand, ScheduleOutputFormat.Preview), ExportAndPrintWizardMode.Book, null, ref dummy);
        }

        /// <summary>
        /// Pdf is the default format for the three single-target export overloads.
        /// </summary>
        public bool ShowExportWizard(IReportBase report, ScheduleOutputFormat outputFormat = ScheduleOutputFormat.Pdf)
        {
            return ShowWizard(ScheduleType.Export, ExportAndPrintWizardMode.Report, report, null, null, outputFormat);
        }

        [CLSCompliant(false)]
        public bool ShowExportWizard(Spreadsheet spreadsheet, ScheduleOutputFormat outputFormat = ScheduleOutputFormat.Pdf)
        {
            return ShowWizard(ScheduleType.Export, ExportAndPrintWizardMode.Report, spreadsheet.CurrentReport, null, spreadsheet, outputFormat);
        }

        public bool ShowExportWizard(IBook book, ScheduleOutputFormat outputFormat = ScheduleOutputFormat.Pdf)
        {
            return ShowWizard(ScheduleType.Export, ExportAndPrintWizardMode.Book, null, book, null, outputFormat);
        }

        /// <summary>
        /// No format is passed, so the export task takes ShowWizard's default, Preview, not Pdf.
        /// </summary>
        public bool ShowExportWizard(IBook book, IReportBase report)
        {
            if (report != null)
                return ShowWizard(ScheduleType.Export, ExportAndPrintWizardMode.ReportOfBook, report, null, null);

            if (book != null)
                return ShowWizard(ScheduleType.Export, ExportAndPrintWizardMode.BookAndReport, null, book, null);

            return ShowWizard(ScheduleType.Export, ExportAndPrintWizardMode.BookAndReport, null, null, null);
        }

        [CLSCompliant(false)]
        public bool Export(Spreadsheet spreadsheet, ScheduleOutputFormat outputFormat, string destination, TaskExportOptions options)
        {
            RunnableLocalTask task = new RunnableLocalTask(spreadsheet.CurrentReport, ScheduleType.Export, outputFormat);
            task.Task.Book.Definition.ReportLayoutMode = ReportLayoutMode.Custom;
            // The destination is split in two: for "C:\out\a.pdf" the report file name becomes
            // "a.pdf" and the export destination "C:\out"; index 0 is the single report of a task
            // built from one report.
            task.Task.Book.Definition.Reports[0].ReportFileName = Path.GetFileName(destination);
            (task.Task.Definition as IScheduledTaskExport).Destination = Path.GetDirectoryName(destination);
            task.Options = options;
            string dummy = null;
            return ExecuteTask(task, ExportAndPrintWizardMode.Report, spreadsheet, ref dummy);
        }

        /// <summary>
        /// Loads the report into a hidden spreadsheet on the export engine and copies its page
        /// setup into the given layout; any exception is swallowed, which leaves the layout as it
        /// was.
        /// </summary>
        public static void GetReportLayout(OVSession session, IReportBase report, IBookReportLayout layout)
        {
            try
            {
                using (SpreadsheetBase temp = new SpreadsheetBase(session, Spreadsheets.ExportEngineID))
                {
                    if (temp.LoadRawReport(report))
                    {
                        temp.GetPageSetup(layout);
                    }
                    // Unloads the report before the temporary spreadsheet is disposed.
                    temp.LoadRawReport(null);
                }
            }
            catch
            {
            }
        }

        #region Private

        /// <summary>
        /// On-demand tasks always use Preview output; only export tasks honour outputFormat.
        /// </summary>
        private bool ShowWizard(ScheduleType type, ExportAndPrintWizardMode mode, IReportBase report, IBook book, Spreadsheet spreadsheet, ScheduleOutputFormat outputFormat = ScheduleOutputFormat.Preview)
        {
            RunnableLocalTask task = null;

            if (report != null)
            {
                task = type == ScheduleType.Export ?
                    new RunnableLocalTask(report, type, outputFormat) :
                    new RunnableLocalTask(report, type, ScheduleOutputFormat.Preview);
            }
            else if (book != null)
            {
                task = type == ScheduleType.Export ?
                    new RunnableLocalTask(book, type, outputFormat) :
                    new RunnableLocalTask(book, type, ScheduleOutputFormat.Preview);
            }

            // A live spreadsheet's page setup takes precedence; otherwise the report is loaded
            // just to read its layout, and book-only tasks keep their own layout.
            if (spreadsheet != null)
            {
                spreadsheet.GetPageSetup(task.Task.Book.Definition.ReportLayout);
            }
            else if (report != null)
            {
                GetReportLayout(_session, report, task.Task.Book.Definition.ReportLayout);
            }

            ExportAndPrintWizard dlg = new ExportAndPrintWizard(type, mode, _connection, _spreadsheetCallback);
            dlg.ScheduledTask = task;

            // The wizard's task is read back rather than the local variable, because the wizard
            // may hold a different one by now; on cancel it is disposed here since ExecuteTask
            // never sees it.
            if (!dlg.Run(true))
            {
                if (dlg.ScheduledTask != null)
                    dlg.ScheduledTask.Dispose();

                return false;
            }

            string resultPath = null;

            if (ExecuteTask(dlg.ScheduledTask, mode, spreadsheet, ref resultPath))
            {
                // The file is opened only for export tasks whose options are TaskExportOptions
                // with OpenAfterExport set and a delivered path; Process.Start hands the file or
                // folder to the shell's default handler.
                bool openAfterExport = dlg.ScheduledTask.Options is TaskExportOptions && (dlg.ScheduledTask.Options as TaskExportOptions).OpenAfterExport;

                if (type == ScheduleType.Export)
                {
                    if (openAfterExport && !string.IsNullOrEmpty(resultPath))
                    {
                        Process.Start(resultPath);
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Runs the task, reports the outcome to the user and returns true only on
        /// ExecutionStatus.Success; the delivered path leaves through resultPath.
        /// </summary>
        private bool ExecuteTask(RunnableLocalTask task, ExportAndPrintWizardMode mode, Spreadsheet spreadsheet, ref string resultPath)
        {
            string result = null;
            try
            {
                ExecutionStatus executionStatus = ExecutionStatus.Success;
                List<string> errors;
                // The previous cursor is restored in the inner finally, so it comes back even when
                // the executor throws.
                Cursor prev = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    // With a spreadsheet the executor runs against it; otherwise it runs with the
                    // script manager.
                    using (ReportBookExecutor executor = spreadsheet != null ? new ReportBookExecutor(_session, spreadsheet) : new ReportBookExecutor(_session, _scriptManager))
                    {
                        // Captures the delivered path: a single file gives its path, several files
                        // give the folder of the first, so ["C:\out\a.pdf", "C:\out\b.pdf"] gives
                        // "C:\out".
                        executor.ExecutionFinished += (sender, args) =>
                                                            {
                                                                if (args.DeliveredFiles != null)
                                                                {
                                                                    result = args.DeliveredFiles.Count == 1 ?
                                                                        args.DeliveredFiles[0] :
                                                                        Path.GetDirectoryName(args.DeliveredFiles[0]);
                                                                }
                                                                else
                                                                {
                                                                    result = null;
                                                                }
                                                            };
                        executionStatus = executor.Execute(task.Task, task.Options);

                        errors = executor.Errors;
                    }
                }
                finally
                {
                    Cursor.Current = prev;
                }

                // Executor errors are joined one per line onto the message stack, whatever the
                // final status.
                if (errors.Count > 0)
                    _connection.Parent.Messages.Stack.Add(String.Join("\n", errors.ToArray()));

                if (executionStatus == ExecutionStatus.Success)
                {
                    if (task.Task.Type == ScheduleType.OnDemand)
                    {
                        if (mode == ExportAndPrintWizardMode.Book || mode == ExportAndPrintWizardMode.BookAndReport)
                        {
                            _connection.Parent.Messages.Information(Strings.Information_BookPrintSuccess, null, null);
                        }
                        else
                        {
                            _connection.Parent.Messages.Information(Strings.Information_ReportPrintSuccess, null, null);
                        }
                    }
                    else
                    {
                        // A file path picks the "exported to file" wording, anything else the
                        // folder wording; File.Exists also returns false for a null result.
                        bool exported = File.Exists(result);

                        if (mode == ExportAndPrintWizardMode.Book || mode == ExportAndPrintWizardMode.BookAndReport)
                        {
                            _connection.Parent.Messages.Information(
                                Strings.Information_BookExportSuccess,
                                exported ? Strings.Information_Export_To_FilePath : Strings.Information_Export_To_Folder,
                                result);
                        }
                        else
                        {
                            _connection.Parent.Messages.Information(
                                Strings.Information_ReportExportSuccess,
                                exported ? Strings.Information_Export_To_FilePath : Strings.Information_Export_To_Folder,
                                result);
                        }
                    }

                    return true;
                }

                // Failure messages, like success messages, are chosen by task type and by whether
                // the mode is book-based.
                if (task.Task.Type == ScheduleType.OnDemand)
                {
                    if (mode == ExportAndPrintWizardMode.Book || mode == ExportAndPrintWizardMode.BookAndReport)
                    {
                        _connection.Parent.Messages.Error(Strings.Error_BookPrintFailed);
                    }
                    else
                    {
                        _connection.Parent.Messages.Error(Strings.Error_ReportPrintFailed);
                    }
                }
                else
                {
                    if (mode == ExportAndPrintWizardMode.Book || mode == ExportAndPrintWizardMode.BookAndReport)
                    {
                        _connection.Parent.Messages.Error(Strings.Error_BookExportFailed);
                    }
                    else
                    {
                        _connection.Parent.Messages.Error(Strings.Error_ReportExportFailed);
                    }
                }
                return false;
            }
            finally
            {
                // Always runs, so every task given to ExecuteTask is disposed, and resultPath is
                // set even after failure or an exception.
                task.Dispose();
                resultPath = result;
            }
        }

        #endregion Private
    }
}
