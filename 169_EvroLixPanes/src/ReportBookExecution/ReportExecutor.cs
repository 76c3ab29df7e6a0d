/*
 * Base class that runs report book steps against a spreadsheet connection and gathers their
 * outputs into documents. Execute raises a progress event that can abort the run, then opens any
 * pending document, loads the step's report, applies its fixed selections and hands over to the
 * subclass's ExecuteInternal. NewDocument only records a name: the next Execute really opens the
 * document, and EndDocument or AbortDocument closes it. When a document ends, its results go into
 * Results, or into BurstingResults under the current bursting info when one is set. Failures are
 * stored as localized messages in Errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.ObjectModel.bridaLor.Engine;
using EltaNor.OlapObjectModel;
using EltaNor.Common;

namespace EvroLix.Panes.ReportBookExecution
{
	/// <summary>
	/// Summary description for ReportExecutor.
	/// </summary>
	abstract class ReportExecutor
	{
		protected SpreadsheetConnection spreadsheet;
		protected string currentDocumentName;
		protected BurstingInfo currentBurstingInfo;
		/// <summary>
		/// Holds the results of the open document. Subclasses add to it in EndDocumentInternal, and
		/// it is emptied when a document opens, ends or is aborted.
		/// </summary>
		protected List<IExecutionResult> currentResults;
		protected List<string> errors;
		/// <summary>
		/// Stays null until a document without bursting info ends with results, so Results can
		/// return null.
		/// </summary>
		protected List<IExecutionResult> results;
		/// <summary>
		/// Keyed by bursting info, and stays null until a bursting document ends with results.
		/// </summary>
		protected Dictionary<BurstingInfo, List<IExecutionResult>> burstingResults;

		/// <summary>
		/// Set by NewDocument and consumed by the next Execute, which opens the document.
		/// </summary>
		private bool pendingNewDocument;
		private bool inDocument;
		/// <summary>
		/// Shared across the whole run. Execute calls Estimate once per step, so Index counts the
		/// steps started.
		/// </summary>
		private ExecutionProgress progress;
		private Dictionary<ExecutionStep, string> reportFileNames;
		private bool burstDisabled;
		private bool hasOutPut;
		private bool aborted;

		/// <summary>
		/// Raised at the start of each Execute. A handler that sets Abort stops the step and marks
		/// the executor as aborted.
		/// </summary>
		internal event EventHandler<ExecutionProgressEventArgs> ExecutionProgress;

		public abstract bool MultipleFilesSupported { get; }
		
		protected ReportExecutor(SpreadsheetConnection spreadsheet, bool burstDisabled)
		{
			this.spreadsheet = spreadsheet;
			this.currentDocumentName = null;
			this.currentBurstingInfo = null;
			this.currentResults = new List<IExecutionResult>();
			this.errors = new List<string>();
			this.results = null;
			this.burstingResults = null;
			this.burstDisabled = burstDisabled;
			this.pendingNewDocument = false;
			this.inDocument = false;
			this.progress = new ExecutionProgress();
			this.hasOutPut=false;
			this.aborted = false;
		}

		public bool BurstDisabled { get { return burstDisabled; } }
        public EngineContextID EngineContextID { get { return this.spreadsheet.Context; } }
		public List<IExecutionResult> Results { get { return results; } }
		public List<string> Errors { get { return errors; } }
		public bool Aborted { get { return aborted; } }
		public virtual bool HasOutput { get { return hasOutPut; } }
		public ExecutionProgress Progress { get { return progress; } }

		public bool Execute(ExecutionStep step)
		{
			// Estimate runs before the event is raised, so Index already includes this step.
			long estimatedCount = progress.Estimate();
			if (!OnExecutionProgress(((ILocalizableObject)step.BookReport.Report).LocalizedName, progress.Index, estimatedCount))
			{
				aborted = true;
				return false;
			}
			// NewDocumentReal fails when a document is already open, so calling NewDocument twice
			// without EndDocument makes this Execute fail.
			if (pendingNewDocument && !NewDocumentReal())
				return false;
			if (!LoadReport(step.BookReport.Report))
				return false;
			// If setting the selections fails, this returns true without executing the step, so
			// the step produces no output.
			if (!SetReportSelectionsInternal(step.FixedParameterValues, true))
				return true;
			return ExecuteInternal(step.FixedParameterValues);
		}

		public bool EvaluateDeliverAction(ExecutionStep step, out BurstingInfo burstingInfo)
		{
			burstingInfo = null;
			bool result;
			if (!LoadReport(step.BookReport.Report))
			{
				result = false;
			}
			else
			{
				string path;
				string server;
				string user;
				string password;
				// The callback receives the ID of the book report's parent, and bursting info is
				// built only when the callback returns true.
				result = spreadsheet.Callback.EvaluateDeliverAction(step.BookReport.Parent.ID, out path, out server, out user, out password);
				if (result)
				{
					burstingInfo = new BurstingInfo(path, server, user, password);
				}
			}
			return result;
		}

		public bool LoadReport(IReportBase report)
		{
			// The report is reloaded only when it is not already the current one, and a failed
			// load adds an error that names it.
			if (spreadsheet.CurrentReport != report)
			{
				if (!spreadsheet.LoadReport(report))
				{
					errors.Add(ResolveError(EvroLix.Application.PrintErrorType.CouldNotLoadReport, ((ILocalizableObject)report).LocalizedName));
					return false;
				}
			}
			return true;
		}

		public bool SetReportSelections(ExecutionStep step, List<SimpleMemberSelection> selections)
		{
			if (!LoadReport(step.BookReport.Report))
			{
				return false;
			}
			// Selections are set without firing events, and the result is not checked, so this
			// returns true once the report loads.
			SetReportSelectionsInternal(selections, false);
			return true;
		}

		private bool SetReportSelectionsInternal(List<SimpleMemberSelection> selections, bool fireEvent)
		{
			Dictionary<ContextObjectID, string> selectionsDict = new Dictionary<ContextObjectID, string>();

			foreach (SimpleMemberSelection selection in selections)
			{
				// Dictionary.Add throws if two selections have the same Id.
				selectionsDict.Add(selection.Id, selection.Selection.UniqueName);
			}
			return spreadsheet.Callback.SetSelections(selectionsDict, fireEvent);
		}
		
		public void NewDocument(string documentName)
		{
			// Opening is deferred to the next Execute, so a document with no executed steps never
			// starts.
			pendingNewDocument = true;
			currentDocumentName = documentName;
		}

		public void EndDocument()
		{
			// When no document was opened, ending only cancels the pending one.
			if (inDocument)
			{
				inDocument = false;
				// Runs before the results are moved, so the subclass's output for this document is
				// included.
				EndDocumentInternal();

				if (currentResults.Count > 0)
				{
					if (currentBurstingInfo == null)
					{
						if (results == null)
						{
							results = new List<IExecutionResult>();
						}
						results.AddRange(currentResults);
					}
					else
					{
						if (burstingResults == null)
						{
							burstingResults = new Dictionary<BurstingInfo, List<IExecutionResult>>();
						}
						// A copy is stored because currentResults is cleared below. A later
						// document with the same bursting info replaces this list.
						burstingResults[currentBurstingInfo] = new List<IExecutionResult>(currentResults);
					}
				}
				currentDocumentName = null;
				currentBurstingInfo = null;
				// Output from any closed document counts, including earlier ones.
				hasOutPut = hasOutPut || (currentResults.Count > 0);
				currentResults.Clear();
			}
			else
			{
				pendingNewDocument = false;
				currentDocumentName = null;
			}
		}

		public void AbortDocument()
		{
			if (inDocument)
			{
				inDocument = false;
				AbortDocumentInternal();
				currentDocumentName = null;
				currentBurstingInfo = null;
				currentResults.Clear();
			}
			else
			{
				pendingNewDocument = false;
				currentDocumentName = null;
			}
		}

		public void PostfixDocumentName(string postfix)
		{
			// Example: "Book" with postfix "Q1" gives "Book_Q1", and a null name gives "_Q1".
			currentDocumentName = currentDocumentName + "_" + postfix;
		}

		public Dictionary<ExecutionStep, string> ReportFileNames
		{
			get { return this.reportFileNames; }
			set { this.reportFileNames = value; }
		}

		public Dictionary<BurstingInfo, List<IExecutionResult>> BurstingResults
		{
			get
			{
				return burstingResults;
			}
		}

		public BurstingInfo CurrentBurstingInfo
		{
			set { currentBurstingInfo = value; }
		}

		private bool NewDocumentReal()
		{
			// Returns false without opening anything when a document is already open or none is
			// pending.
			if (!inDocument && pendingNewDocument)
			{
				inDocument = true;
				pendingNewDocument = false;
				currentResults.Clear();
				return NewDocumentInternal(currentDocumentName);
			}
			return false;
		}

		private bool OnExecutionProgress(string reportName, long index, long estimatedCount)
		{
			// With no subscribers, the step goes ahead.
			EventHandler<ExecutionProgressEventArgs> handler = ExecutionProgress;
			if (handler != null)
			{
				ExecutionProgressEventArgs args = new ExecutionProgressEventArgs(reportName, index, estimatedCount);
				handler(this, args);
				return !args.Abort;
			}
			return true;
		}

		internal static string ResolveError(EvroLix.Application.PrintErrorType error, string reportName)
		{
			// Most error types fill the shared export template with the report name and a specific
			// message. InvalidPrinter and PrintJobFailed return their message alone, NoPermission
			// uses an empty name, and UnknownError or any unlisted value, including None, gives an
			// empty string.
			switch (error)
			{
				case EvroLix.Application.PrintErrorType.InvalidPages:
					return String.Format(EvroLix.Panes.Resources.Strings.Error_Export_Error, reportName, EvroLix.Panes.Resources.Strings.Error_Print_InvalidPages);
				case EvroLix.Application.PrintErrorType.InvalidPrinter:
					return EvroLix.Panes.Resources.Strings.Error_Print_InvalidPrinter;
				case EvroLix.Application.PrintErrorType.PrintJobFailed:
					return EvroLix.Panes.Resources.Strings.Error_Print_PrintJobFailed;
				case EvroLix.Application.PrintErrorType.NothingToPrint:
					return String.Format(EvroLix.Panes.Resources.Strings.Error_Export_Error, reportName, EvroLix.Panes.Resources.Strings.Error_Export_NothingToPrint);
				case EvroLix.Application.PrintErrorType.ReportNotFound:
					return String.Format(EvroLix.Panes.Resources.Strings.Error_Export_Error, reportName, EvroLix.Panes.Resources.Strings.Error_Export_ReportNotFound);
				case EvroLix.Application.PrintErrorType.CouldNotLoadReport:
					return String.Format(EvroLix.Panes.Resources.Strings.Error_Export_Error, reportName, EvroLix.Panes.Resources.Strings.Error_Export_ReportLoadFailed);
				case EvroLix.Application.PrintErrorType.SetRangesFailed:
					return String.Format(EvroLix.Panes.Resources.Strings.Error_Export_Error, reportName, EvroLix.Panes.Resources.Strings.Error_Print_RangesFailed);
				case EvroLix.Application.PrintErrorType.PrintFailed:
					return String.Format(EvroLix.Panes.Resources.Strings.Error_Export_Error, reportName , EvroLix.Panes.Resources.Strings.Error_Print_PrintFailed);
				case EvroLix.Application.PrintErrorType.NoPermission:
					return String.Format(EvroLix.Panes.Resources.Strings.Error_Export_Error, "", EvroLix.Panes.Resources.Strings.Error_Export_NoPermission);
				case EvroLix.Application.PrintErrorType.BadLink:
					return String.Format(EvroLix.Panes.Resources.Strings.Error_Export_Error, reportName, EvroLix.Panes.Resources.Strings.Error_Print_BrokenLink);
				case EvroLix.Application.PrintErrorType.Exception:
					return String.Format(EvroLix.Panes.Resources.Strings.Error_Export_Error, reportName, EvroLix.Panes.Resources.Strings.Error_Export_Exception);
				case EvroLix.Application.PrintErrorType.UnknownError:
				default:
					return String.Empty;
			}
		}
		/// <summary>
		/// Called by Execute after the report is loaded and its fixed selections are applied, and
		/// it receives those same selections.
		/// </summary>
		protected abstract bool ExecuteInternal(List<SimpleMemberSelection> selections = null);
		/// <summary>
		/// Called once per document with currentResults already cleared. Returning false makes
		/// Execute fail.
		/// </summary>
		protected abstract bool NewDocumentInternal(string documentName);
		/// <summary>
		/// Called by EndDocument before the collected results are moved, so anything added to
		/// currentResults here is kept.
		/// </summary>
		protected abstract void EndDocumentInternal();
		protected abstract void AbortDocumentInternal();
	}
}
