using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using SolviTix.Reporting.Scheduler;
using Xunit;

namespace SolviTix.Reporting.Scheduler.Tests
{
    public class JobManagerTests
    {
        /// <summary>Holds one running and one waiting job, as the scheduler service's manager does.</summary>
        [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
        private class ServiceJobs : IJobManager
        {
            internal readonly JobInfo Info = new JobInfo(
                new CatalogInfo { Repository = "COS", Project = "Sales", Catalog = "Books" },
                new AuthenticationInfo(Guid.Empty, "ann", "secret?tW:DwC?"), Guid.NewGuid(), "Monthly");
            internal readonly JobStatus Running;
            internal readonly JobStatus Waiting = new JobStatus(Guid.NewGuid(), "Daily") { State = JobState.Ready };
            internal Guid Killed;

            public ServiceJobs()
            {
                Running = new JobStatus(Info.ScheduleId, Info.ScheduleName) { State = JobState.Running, StartTime = DateTime.Now };
            }

            public JobInfo GetJobInfo(Guid id) { return id == Info.ScheduleId ? Info : null; }
            public JobStatus[] GetRunningJobs() { return new[] { Running, null }; }
            public JobStatus[] GetActiveJobs() { return new[] { Running, Waiting }; }
            public void KillJob(Guid id) { Killed = id; }
            public void ApplyNewSettings() { }
            public void Dispose() { }
        }

        [Fact]
        public void ClientReachesTheServiceHostedAsTheSchedulerServiceHostsIt()
        {
            ServiceJobs jobs = new ServiceJobs();
            ServiceHost host = new ServiceHost(jobs);
            host.AddServiceEndpoint(typeof(IJobManager), new NetTcpBinding(), "net.tcp://localhost:8736/Dorveren.ApplicationStudio.Scheduler/Service");
            host.Open();
            try
            {
                using (IJobManager jobManager = JobManager.CreateInstance())
                {
                    JobStatus[] active = jobManager.GetActiveJobs();
                    Assert.Equal(new[] { JobState.Running, JobState.Pending }, active.Select(s => s.State).ToArray());
                    Assert.Equal(jobs.Info.ScheduleId, active[0].JobId);
                    Assert.Null(jobManager.GetRunningJobs()[1]);

                    JobInfo info = jobManager.GetJobInfo(active[0].JobId);
                    Assert.Equal("Books", info.CatalogInfo.Catalog);
                    Assert.Equal("secret?tW:DwC?", info.AuthenticationInfo.Password);
                    Assert.Null(jobManager.GetJobInfo(Guid.NewGuid()));

                    jobManager.KillJob(active[1].JobId);
                    Assert.Equal(jobs.Waiting.JobId, jobs.Killed);
                }
            }
            finally
            {
                host.Close();
            }
        }

        [Fact]
        public void SettingsSavedByTheAdministrationAreReadByTheService()
        {
            string file = Path.Combine(Path.GetTempPath(), "scheduler-" + Guid.NewGuid().ToString("N") + ".xml");
            Assert.Empty(SchedulerSettings.LoadSettings(file).Catalogs);

            SchedulerSettings settings = new SchedulerSettings { JobTimeout = 30, MaximumConcurrentJobs = 3 };
            settings.Catalogs.Add(new SchedulerCatalog
            {
                Enabled = true,
                CatalogInfo = new CatalogInfo { Repository = "COS", Project = "Sales", Catalog = "Books" },
                AuthenticationInfo = new AuthenticationInfo(Guid.NewGuid(), "DOMAIN\\ann", "pw")
            });
            settings.SaveSettings(file);
            try
            {
                SchedulerSettings read = SchedulerSettings.LoadSettings(file);
                Assert.Equal(30, read.JobTimeout);
                Assert.Equal(3, read.MaximumConcurrentJobs);
                SchedulerCatalog catalog = Assert.Single(read.Catalogs);
                Assert.True(catalog.Enabled);
                Assert.Equal("Books", catalog.CatalogInfo.Catalog);
                Assert.Equal(settings.Catalogs[0].AuthenticationInfo.AuthenticationSystem, catalog.AuthenticationInfo.AuthenticationSystem);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
