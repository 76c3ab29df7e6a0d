using System;

namespace EltaNor.ApplicationStudio.Services
{
    /// <summary>
    /// Runs saved report-book tasks by id; the termination call takes the start time as well as the
    /// task id.
    /// </summary>
    public interface IReportBookService:IApplicationStudioService
    {
        /// <summary>
        /// Allow ReportBook to execute define saved task.
        /// </summary>
        /// <param name="scheduledTaskId">Id of task which should be executed.</param>
        void ExecuteScheduledTask(Guid scheduledTaskId);

        /// <summary>
        /// Terminate saved instance of scheduled task.
        /// </summary>
        /// <param name="scheduledTaskId">ID of terminated scheduled task.</param>
        /// <param name="startTime">Scheduled task exectution time.</param>
        void ProtocolScheduledTaskTerminate(Guid scheduledTaskId, DateTime startTime);
    }
}
