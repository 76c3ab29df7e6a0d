using System.Reflection;

using QuateTo.Tools.CliTools.Jobs;

namespace QuateTo.Tools.CliTools
{
    using QuateTo.Tools.CliTools.Logging;

    /// <summary>
    /// Helper class for executing a job.
    /// </summary>
    /// <seealso cref="Job" />
    /// <seealso cref="JobResult" />
    internal class JobExecutor
    {
        /// <summary>
        /// Gets or sets the job to execute.
        /// </summary>
        /// <value>
        /// The job.
        /// </value>
        public Job Job { get; set; }

        /// <summary>
        /// Executes this instance.
        /// </summary>
        public void Execute()
        {
            // Logs the version of the assembly holding this class, not the job's own assembly.
            Logger.Info("Job: {0} ({1})", Job.Id.AsString, Assembly.GetExecutingAssembly().GetName().Version);

            // Exceptions from the job are not caught here, so the "finished" line is not logged
            // when one is thrown.
            this.Job.Execute();

            // Last minute resolution.
            JobResult result = this.Job.Result ?? new UnknownResult("Job result hasn't been set.");

            Logger.Info("Job {0} finished. Result: {1}", Job.Id.AsString, result.Status);
            // A failure message is always logged as an error, even when empty. For other results
            // the message is logged only when it has text.
            if (result.Status == Result.Failure)
            {
                Logger.Error("Message: {0}", result.Message);
            }
            else
            {
                if (!string.IsNullOrEmpty(result.Message))
                {
                    Logger.Info("Message: {0}", result.Message);
                }
            }
        }
    }
}
