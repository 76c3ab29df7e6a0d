using System;
using System.IO;
using System.Reflection;
using System.ServiceProcess;
using SolviTix.Reporting.Scheduler;
using Xunit;

namespace SolviTix.Reporting.SchedulerService.Tests
{
    public class SchedulerServiceTests : IDisposable
    {
        // The service reads its settings beside its object model (EltaNor.Common).
        private readonly string settingsFile = Path.Combine(
            Path.GetDirectoryName(typeof(EltaNor.Common.ApplicationInfo).Assembly.Location), "SolviTix.Reporting.SchedulerService.xml");

        public void Dispose()
        {
            File.Delete(settingsFile);
        }

        private static void Call(ServiceBase service, string method, params object[] args)
        {
            typeof(ServiceBase).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(service, args);
        }

        [Fact]
        public void StartedServiceServesItsJobManagerToTheClient()
        {
            new SchedulerSettings { JobTimeout = 60, MaximumConcurrentJobs = 2 }.SaveSettings(settingsFile);

            // As mono-service starts it: the service class the program runs, then OnStart.
            ServiceBase service = (ServiceBase)Activator.CreateInstance(
                Type.GetType("SolviTix.Reporting.SchedulerService.SchedulerService, SolviTix.Reporting.SchedulerService", true), true);
            Assert.Equal("DorverenSchedulingService", service.ServiceName);
            Call(service, "OnStart", (object)new string[0]);
            try
            {
                using (IJobManager jobManager = JobManager.CreateInstance())
                {
                    // No repository holds a due schedule here, so the service has no job yet.
                    Assert.Empty(jobManager.GetActiveJobs());
                    Assert.Empty(jobManager.GetRunningJobs());
                    Assert.Null(jobManager.GetJobInfo(Guid.NewGuid()));
                    jobManager.KillJob(Guid.NewGuid());
                    jobManager.ApplyNewSettings();
                }
            }
            finally
            {
                Call(service, "OnStop");
            }
        }
    }
}
