/*
 * Runs a saved report-book task through a ReportBookExecutor bound to the studio's current
 * session, and records when a task terminated. Both operations first resolve the id in the
 * session's report catalog via FindTask, so an unknown id fails before anything executes. The
 * service holds the studio rather than a session, so each call uses whichever session is current.
 */
using System;

using EltaNor.ObjectModel.bridaLor;
using EvroLix.Forms;
using EvroLix.Panes.ContentPane;
using EvroLix.Panes.ReportBookExecution;

namespace EltaNor.ApplicationStudio.Services
{
	/// <summary>
	/// Runs the saved report-book tasks of the connected catalog and records their termination.
	/// </summary>
	internal sealed class ReportBookService : IReportBookService
	{
		/// <summary>
		/// Session is read on every call through this reference, so after Disconnect it is null and
		/// FindTask throws NullReferenceException.
		/// </summary>
		private ApplicationStudio application;

		public ReportBookService(ApplicationStudio _application)
		{
			application = _application;
		}

		public ApplicationStudioServiceType Type
		{
			get { return ApplicationStudioServiceType.ReportBook; }
		}

		public string Name
		{
			get { return "Application Studio Report Book Service"; }
		}

		public string Description
		{
			get { return "Application Studio module for running scheduled report-book tasks."; }
		}

		/// <summary>
		/// The task is looked up in the connected catalog; an unknown id throws ArgumentException.
		/// </summary>
		private IScheduledTask FindTask(Guid scheduledTaskId)
		{
			IScheduledTask task = application.Session.Connection.Connection.ReportCatalog.RealReporting.FindScheduledTask(scheduledTaskId);
			if (task == null)
				throw new ArgumentException("Scheduled task " + scheduledTaskId + " not found.", "scheduledTaskId");
			return task;
		}

		public void ExecuteScheduledTask(Guid scheduledTaskId)
		{
			IScheduledTask task = FindTask(scheduledTaskId);
			// The executor is disposed as soon as Execute returns or throws, so it never outlives
			// a single task run.
			using (ReportBookExecutor executor = new ReportBookExecutor(application.Session, Spreadsheets.TaskExecutionEngineID))
			{
				// The options are built from the same task object being executed.
				executor.Execute(task, new TaskExecutionOptions(task));
			}
		}

		public void ProtocolScheduledTaskTerminate(Guid scheduledTaskId, DateTime startTime)
		{
			// The task is looked up afresh, and startTime is passed through unchanged.
			FindTask(scheduledTaskId).RecordTermination(startTime);
		}
	}
}
