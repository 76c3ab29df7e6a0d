using System;
using System.ServiceModel;

namespace SolviTix.Reporting.Scheduler
{
    /// <summary>
    /// The scheduler service's job manager, served by the service (101) and called through
    /// <see cref="JobManager"/> by the task executor (102) and the administration node (100).
    /// </summary>
    [ServiceContract]
    public interface IJobManager : IDisposable
    {
        /// <summary>The job with this id, or null when the service holds no such job.</summary>
        [OperationContract]
        JobInfo GetJobInfo(Guid id);

        [OperationContract]
        JobStatus[] GetRunningJobs();

        [OperationContract]
        JobStatus[] GetActiveJobs();

        [OperationContract]
        void KillJob(Guid id);

        /// <summary>Rereads the settings file.</summary>
        [OperationContract]
        void ApplyNewSettings();
    }
}
