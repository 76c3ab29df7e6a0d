/*
 * Runs the report book of a scheduled task and then prints it or writes it out as a document,
 * reporting progress and errors through events and a shared error list. A caller either calls
 * Execute, or calls ExecuteAsynchronous and later ContinueExecute. Both paths check the book,
 * validate the task and open a spreadsheet connection for one run only. They build a print, PDF or
 * export executor and run the book's execution plan with it. For exports they then deliver the
 * results, send notifications, and close the connection even when a step throws.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

using QuateTo.Controls;

using EltaNor.Common;

using EltaNor.ObjectModel.bridaLor;
using EltaNor.ObjectModel.bridaLor.Engine;

using EvroLix.Utilities;
using EvroLix.Application;
using EvroLix.Panes.ContentPane;
using EvroLix.Panes.Resources;
using EvroLix.Forms;

namespace EvroLix.Panes.ReportBookExecution
{
	using Spreadsheet = EvroLix.Panes.ContentPane.Spreadsheet; // not the EvroLix.Spreadsheet namespace
	/// <summary>
	/// This class executes the report book of a scheduled task, either
	/// printing it or exporting it to a Document File (PDF or another format).
	/// </summary>
	public class ReportBookExecutor : IDisposable
	{

		/// <summary>
		/// This list is handed to ExecutionDelivery in Init, so delivery and this class write into
		/// the same list. This class never clears it, so errors pile up across runs on one
		/// instance.
		/// </summary>
		private List<string> errors;
		private Spreadsheet spreadsheet;
		/// <summary>
		/// When true, CreateSpreadsheet builds a new Spreadsheet for each run and
		/// DestroySpreadsheet disposes it; a spreadsheet passed in by the caller is never disposed
		/// here.
		/// </summary>
		private bool ownsSpreadsheet;

		private OVSession session;
		private ScriptManager scriptManager;
		/// <summary>
		/// Set only by the IntPtr constructor, which attaches a ScriptManager of its own; Dispose
		/// detaches it.
		/// </summary>
		private bool detachScriptManager;

		private IScheduledTask taskDefinition;
		private TaskExecutionOptions options;

		private ExecutionDelivery delivery;

		private EngineID engineId;
		private SpreadsheetConnection spreadsheetConnection;

		private bool disposed = false;

		#region Events

		public event EventHandler<EventArgs> ExecutionStarted;
		public event EventHandler<ExecutionProgressEventArgs> ExecutionProgress;
		public event EventHandler<ExecutionFinishedEventArgs> ExecutionFinished;

		private void OnExecutionStarted()
		{
			if (this.ExecutionStarted != null)
			{
				this.ExecutionStarted(this,new EventArgs());
			}
		}

		private void OnExecutionProgress(ExecutionProgressEventArgs args)
		{
			if (this.ExecutionProgress != null)
			{
				this.ExecutionProgress(this, args);
			}
		}

		private void OnExecutionFinished(ExecutionStatus result)
		{
			if (this.ExecutionFinished != null)
			{
				// The event args carry the shared errors list itself together with the files that
				// delivery reports.
				this.ExecutionFinished(this, new ExecutionFinishedEventArgs(result, delivery.DeliveredFiles, this.errors));
			}
		}

		#endregion

		#region Constructors

		internal ReportBookExecutor(OVSession session, ScriptManager scriptManager)
		{
			this.ownsSpreadsheet = true;
			this.scriptManager = scriptManager;
			this.detachScriptManager = false;

			Init(session, Spreadsheets.TaskExecutionEngineID);
		}

		internal ReportBookExecutor(OVSession session, Spreadsheet spreadsheet)
		{
			this.spreadsheet = spreadsheet;
			this.ownsSpreadsheet = false;
			this.detachScriptManager = false;

			Init(session, spreadsheet.Engine);
		}

		/// <summary>
		/// This constructor leaves no spreadsheet and no script manager, so
		/// GetSpreadsheetConnection connects through the application's spreadsheet callback for
		/// engineId.
		/// </summary>
		public ReportBookExecutor(OVSession session, EngineID engineId)
		{
			this.ownsSpreadsheet = false;
			this.detachScriptManager = false;
			Init(session, engineId);
		}

		public ReportBookExecutor(OVSession session, IntPtr pUnknownScriptManager)
		{
			this.ownsSpreadsheet = true;
			this.scriptManager = new ScriptManager();
			this.scriptManager.Attach(pUnknownScriptManager);
			this.detachScriptManager = true;
			Init(session, Spreadsheets.TaskExecutionEngineID);
		}

		#endregion

		public List<string> Errors
		{
			get { return this.errors; }
		}

		private void Init(OVSession session, EngineID engineId)
		{
			// The first executor created in a process sets up the global Settings from this
			// session's connection; later executors reuse them.
			if (Settings.Instance == null)
			{
				Settings.Init(session.Connection.Connection);
			}

			this.session = session;
			this.engineId = engineId;

			this.spreadsheetConnection = null;
			this.errors = new List<string>();

			this.taskDefinition = null;

			delivery = new ExecutionDelivery(this.session, errors);
		}

		private void CreateSpreadsheet()
		{
			// Owned mode builds a fresh Spreadsheet on the configured engine; otherwise the
			// caller's spreadsheet, or none, is used as it is.
			if (this.ownsSpreadsheet)
			{
				this.spreadsheet = new Spreadsheet(null, engineId, session, scriptManager, null);
				this.ownsSpreadsheet = true;
			}			

			this.spreadsheetConnection = GetSpreadsheetConnection();
		}

		private void DestroySpreadsheet()
		{
			this.spreadsheetConnection.Dispose();
			this.spreadsheetConnection = null;

			// A spreadsheet that belongs to the caller is only dropped from this field, not
			// disposed.
			if (this.ownsSpreadsheet && this.spreadsheet != null)
			{
				this.spreadsheet.Dispose();
			}

			this.spreadsheet = null;
		}

		/// <summary>
		/// Creates a Scheduled Task for Exporting to PDF, with default values.
		/// The task is not initialized properly - this is only the basic
		/// definition.
		/// </summary>
		public static IScheduledTask CreatePdfExportLocalTask(IReportCatalog reportCatalog,IReportBase report,string fileName)
		{
			IScheduledTask taskDefinition;

			// Each report kind needs its own CreateLocalTask overload; any other type, such as a
			// message, gives null and no task.
			switch (report.Type)
			{
				case ReportType.Report:
					taskDefinition = reportCatalog.ScheduledTasks.CreateLocalTask(report as IReport, ScheduleType.Export);
					break;
				case ReportType.ReportLink:
					taskDefinition = reportCatalog.ScheduledTasks.CreateLocalTask(report as IReportLink, ScheduleType.Export);
					break;
				case ReportType.ReportSnapshot:
					taskDefinition = reportCatalog.ScheduledTasks.CreateLocalTask(report as IReportSnapshot, ScheduleType.Export);
					break;
				default:
					return null;
			}

			taskDefinition.OutputFormat = ScheduleOutputFormat.Pdf;

			taskDefinition.Book.Definition.ReportLayoutMode = ReportLayoutMode.PaginatedReport;

			IScheduledTaskExport taskExport = taskDefinition.Definition as IScheduledTaskExport;
			taskExport.DeliveryTarget = FileDeliveryTarget.Fixed;
			// The path is split into its two parts, for example "C:\out\book.pdf" becomes the file
			// name "book.pdf" and the destination "C:\out". The book must already hold at least
			// one report.
			taskDefinition.Book.Definition.Reports[0].ReportFileName = Path.GetFileName(fileName);
			taskExport.Destination = Path.GetDirectoryName(fileName);

			return taskDefinition;
		}

		private SpreadsheetConnection GetSpreadsheetConnection()
		{
			if (this.spreadsheet != null)
			{
				return new SpreadsheetConnection(this.spreadsheet);
			}

			return new SpreadsheetConnection(this.engineId, this.session.Application.Callbacks.GetSpreadsheetCallback(this.engineId));
		}

		/// <summary>
		/// Checks the book and stores the task for a later ContinueExecute, but leaves options
		/// unchanged. A book with no usable report is reported at once through the delivery
		/// notifications and gives false.
		/// </summary>
		public bool ExecuteAsynchronous(IScheduledTask taskDefinition)
		{
			if (!CheckBookReports(taskDefinition.Book.Definition.Reports))
			{
				this.errors.Add(Strings.Error_EmptyBook);
				delivery.PerformNotifications(taskDefinition, ExecutionStatus.Error, this.errors);
				return false;
			}

			this.taskDefinition = taskDefinition;

			return true;
		}

		public ExecutionStatus ContinueExecute()
		{
			ExecutionStatus executionStatus = ContinueExecuteInternal();

			// Notifications go out for every status ContinueExecuteInternal returns, including
			// early validation failures; the stored task is then cleared so it cannot run a second
			// time.
			delivery.PerformNotifications(this.taskDefinition, executionStatus, this.errors);

			this.taskDefinition = null;

			return executionStatus;
		}

		private ExecutionStatus ContinueExecuteInternal()
		{
			if (this.taskDefinition == null)
			{
				return ExecutionStatus.Error;
			}

			if (!ValidateTask())
			{
				return ExecutionStatus.Error;
			}

			try
			{
				CreateSpreadsheet();

				ReportExecutor executor = null;

				switch (this.taskDefinition.Type)
				{
					case ScheduleType.Export:
						if (this.taskDefinition.OutputFormat == ScheduleOutputFormat.Pdf)
						{							
							// Under web services the PDF is printed through the printer named in
							// the reporting settings; elsewhere the executor's default printer is
							// used.
							if (session.Application.Context.ApplicationInfo.Type == ApplicationType.WebServices)
							{
								executor = new ReportPdfPrintExecutor(session.Connection.Connection.ReportCatalog.RealReporting.Settings.WebServices.PDFPrinterName, this.spreadsheetConnection, this.taskDefinition.Book.Definition, this.taskDefinition.IsNew);
							}
							else
							{
								executor = new ReportPdfPrintExecutor(this.spreadsheetConnection, this.taskDefinition.Book.Definition, this.taskDefinition.IsNew);
							}
						}
						else
						{
							// For non-PDF formats options is cast to TaskExportOptions, which
							// gives null when other options, or none, were supplied.
							executor = new ReportExportExecutor(this.spreadsheetConnection, this.taskDefinition.OutputFormat, this.options as TaskExportOptions, this.taskDefinition.IsNew);
						}
						break;
					case ScheduleType.Print:

						IApplicationMessages msgs = this.session.Connection.Connection.Parent.Messages;
						// The application message stack is emptied first so the print executor
						// collects messages from this run only.
						msgs.Stack.Clear();

						executor = new ReportPrintExecutor(
							this.spreadsheetConnection,
							this.taskDefinition.Definition as IScheduledTaskPrint,
							this.taskDefinition.Book.Definition,
							this.taskDefinition.IsNew,
							msgs);

						break;
				}

				if (executor == null)
				{
					this.errors.Add("ReportExecutor is null.");
					return ExecutionStatus.Error;
				}

				ExecutionStep rootStep = ExecutionStep.CreateExecutionPlan(this, this.taskDefinition.Book.Definition, executor);

				OnExecutionStarted();

				// Progress events from the executor are forwarded to this executor's subscribers
				// only while the plan runs, then unsubscribed.
				executor.ExecutionProgress += new EventHandler<ExecutionProgressEventArgs>(executor_ExecutionProgress);

				bool bRet = false;
				if (this.options is TaskExportOptions)
				{
					bRet = rootStep.Execute(executor, (this.options as TaskExportOptions).DocumentTitle);
				}
				else
				{
					bRet = rootStep.Execute(executor);
				}

				executor.ExecutionProgress -= new EventHandler<ExecutionProgressEventArgs>(executor_ExecutionProgress);

				ExecutionStatus results;

				// A run with no output adds an error but does not change the status by itself. A
				// print run's leftover output file is deleted.
				if (!executor.HasOutput)
				{
					executor.Errors.Add(Strings.Error_Execution_NoOutput);

					if (executor is ReportPrintExecutor)
					{
						ReportPrintExecutor printExec = executor as ReportPrintExecutor;
						if (File.Exists(printExec.OutputFile))
						{
							File.Delete(printExec.OutputFile);
						}
					}
				}

				// A failed run counts as Aborted only when the executor reports it was aborted;
				// otherwise it is Error. A successful export can still become Error if delivering
				// any result fails.
				if (!bRet)
				{
					results = ExecutionStatus.Error;

					if (executor.Aborted)
					{
						results = ExecutionStatus.Aborted;
					}
				}
				else
				{
					results = ExecutionStatus.Success;

					if (this.taskDefinition.Type == ScheduleType.Export)
					{
						if (!delivery.DeliverAllResults(this.taskDefinition.Definition as IScheduledTaskExport, executor.Results, executor.BurstingResults))
						{
							results = ExecutionStatus.Error;
						}
					}
				}

				this.errors.AddRange(executor.Errors);

				OnExecutionFinished(results);

				return results;
			}
			finally
			{
				// The connection, and an owned spreadsheet, are released on every path, including
				// exceptions and the early return for a missing executor.
				DestroySpreadsheet();
			}
		}

		private bool ValidateTask()
		{
			if (this.taskDefinition == null)
			{
				return false;
			}

			// Stays true unless some accessible book report is neither a Message nor a Script item;
			// a book with no such report is rejected as having nothing to show.
			bool IsRealTimeExportPrintPdf = true;

			// Saved tasks need a book that can be used for scheduling; new, unsaved tasks skip
			// this check.
			if (!(this.taskDefinition.IsNew) && !(this.taskDefinition.Book.Definition as IBook).CanUseForScheduling)
			{
				this.errors.Add(Strings.Error_Execution_BookNotAvailable);
				return false;
			}

			foreach (IBookReport bookReport in this.taskDefinition.Book.Definition.Reports)
			{
				// Each entry that is not a Message must point at a report it can reach; one
				// missing report fails the whole task.
				if (bookReport.Type != BookReportType.Message && bookReport.Report == null)
				{
					this.errors.Add(Strings.Error_Execution_ReportNotAccessible);
					return false;
				}

				if (bookReport.Report != null)
				{
					if (bookReport.Type != BookReportType.Message &&
						bookReport.Type != BookReportType.Script)
					{
						IsRealTimeExportPrintPdf = false;
					}

					foreach (IBookReportParameter parameter in bookReport.Parameters)
					{
						// A parameter that drives bursting or splits the result must name an
						// object that exists in the report's definition context; otherwise the run
						// cannot group its output.
						if (parameter.DrivesBursting && bookReport.Report.ReportDefinitionContext.ReportObjects[parameter.ContextID] == null)
						{
							this.errors.Add(Strings.Error_Execution_MissingDeliverBy);
							return false;
						}

						if (parameter.SplitsResult && bookReport.Report.ReportDefinitionContext.ReportObjects[parameter.ContextID] == null)
						{
							this.errors.Add(Strings.Error_Execution_MissingSplitBy);
							return false;
						}
					}
				}
			}

			if (IsRealTimeExportPrintPdf)
			{
				this.errors.Add(Strings.Error_Execution_NothingToShow);
				return false;
			}

			if (this.taskDefinition.Type == ScheduleType.Export)
			{
				IScheduledTaskExport taskExport = this.taskDefinition.Definition as IScheduledTaskExport;

				// The SMTP server is only tested when the export sends email.
				if (taskExport.SendEmail && !delivery.TestSMTPServer())
				{
					this.errors.Add(Strings.Error_Execution_InvalidSMTP);
					return false;
				}

				// The scheduler root folder must exist unless the export goes only by email or the
				// task is new.
				if (taskExport.DeliveryTarget != FileDeliveryTarget.Email && !this.taskDefinition.IsNew && !Directory.Exists(session.Connection.Connection.ReportCatalog.RealReporting.Settings.SchedulerRootFolder))
				{
					this.errors.Add(Strings.Error_Execution_SchedulerRootNotExists);
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Counts entries that pass CheckReport and adds a resolved error for each that fails. For
		/// example, a book holding a report, a message and a link with no target gives one valid
		/// entry and two errors, and still returns true; an empty book returns false.
		/// </summary>
		private bool CheckBookReports(IBookReports reports)
		{
			int validReports = 0;

			foreach (IBookReport bookReport in reports)
			{
				PrintErrorType ret = CheckReport(bookReport.Report);

				if (ret == PrintErrorType.None)
				{
					validReports++;
				}
				else
				{
					string reportName = bookReport.Report != null ? bookReport.Report.LocalizedName : string.Empty;
					this.errors.Add(ReportExecutor.ResolveError(ret, reportName));
				}
			}

			return validReports > 0;
		}

		internal static PrintErrorType CheckReport(IReportBase report)
		{
			if (report == null)
			{
				return PrintErrorType.NullReport;
			}

			// Message entries count as null reports here, so a book made only of messages is
			// treated as empty.
			if (report.Type == ReportType.Message)
			{
				return PrintErrorType.NullReport;
			}

            if (report.Type == ReportType.ReportLink || report.Type == ReportType.ReportSnapshot)
            {
                // Snapshots are checked through IReportLink as well, and any link without a target
                // is rejected.
                IReportLink reportLink = report as IReportLink;

                if (reportLink.Link == null)
                {
                    return PrintErrorType.NullReportLink;
                }
            }

			return PrintErrorType.None;
		}

		public ExecutionStatus Execute(IScheduledTask taskDefinition, TaskExecutionOptions options)
		{
			if (!CheckBookReports(taskDefinition.Book.Definition.Reports))
			{
				this.errors.Add(Strings.Error_EmptyBook);
				this.delivery.PerformNotifications(taskDefinition, ExecutionStatus.Error, this.errors);
				return ExecutionStatus.Error;
			}

			this.taskDefinition = taskDefinition;
			// Options are stored before ContinueExecute because executor selection and the
			// document title both read them.
			this.options = options;

			return ContinueExecute();
		}

		private void executor_ExecutionProgress(object sender, ExecutionProgressEventArgs args)
		{
			OnExecutionProgress(args);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			// Only the script manager this instance attached is detached; spreadsheets are already
			// released at the end of each run.
			if (!this.disposed)
			{
				if (this.detachScriptManager)
				{
					this.scriptManager.Detach();
				}

				this.scriptManager = null;

				this.disposed = true;
			}
		}

		~ReportBookExecutor()
		{
			Dispose(false);
		}
	}
}
