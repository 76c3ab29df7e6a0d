using System;
using System.ServiceModel;

namespace SolviTix.Reporting.Scheduler
{
    /// <summary>
    /// Client of the scheduler service's job manager on this machine. Disposing it closes the
    /// connection.
    /// </summary>
    public class JobManager : ClientBase<IJobManager>, IJobManager
    {
        // Mono's WCF has no client for the named-pipe binding, so the service and its clients use TCP on
        // this machine (in place of net.pipe://localhost/Dorveren.ApplicationStudio.Scheduler/Service).
        private JobManager()
            : base(new NetTcpBinding(), new EndpointAddress("net.tcp://localhost:8736/Dorveren.ApplicationStudio.Scheduler/Service"))
        {
        }

        public static IJobManager CreateInstance()
        {
            return new JobManager();
        }

        public JobInfo GetJobInfo(Guid id)
        {
            return this.Channel.GetJobInfo(id);
        }

        public JobStatus[] GetRunningJobs()
        {
            return this.Channel.GetRunningJobs();
        }

        public JobStatus[] GetActiveJobs()
        {
            return this.Channel.GetActiveJobs();
        }

        public void KillJob(Guid id)
        {
            this.Channel.KillJob(id);
        }

        public void ApplyNewSettings()
        {
            this.Channel.ApplyNewSettings();
        }
    }
}
