using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using SolviTix.Reporting.Scheduler;
using Xunit;

namespace SolviTix.Reporting.SchedulerService.Tests
{
    public class SchedulerServiceTests : IDisposable
    {
        // The service reads its settings beside its object model (EltaNor.Common).
        private readonly string settingsFile = Path.Combine(
            Path.GetDirectoryName(typeof(EltaNor.Common.ApplicationInfo).Assembly.Location), "SolviTix.Reporting.SchedulerService.xml");
        private readonly string folder = Path.Combine(Path.GetTempPath(), "scheduler-service-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            File.Delete(settingsFile);
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        private static void Call(ServiceBase service, string method, params object[] args)
        {
            typeof(ServiceBase).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(service, args);
        }

        // The administration node stores the password as its forwarder does: through AlnoLix.Tools' cryptography.
        private static string Encrypt(string text)
        {
            return (string)typeof(AlnoLix.Tools.Configuration.DWCoreConfiguration).Assembly.GetType("AlnoLix.Tools.DWCryptographyInternal", true)
                .GetMethod("Encrypt", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(string) }, null)
                .Invoke(null, new object[] { text });
        }

        /// <summary>
        /// Saves the settings with one enabled catalog, of repository Sales, where the service reads them. Mono writes the
        /// service's event log to files of the test's own; the user's repository configuration (none) stands there too.
        /// </summary>
        private SchedulerSettings SaveSettings(SchedulerSettings settings)
        {
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + Path.Combine(folder, "eventlog"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            settings.Catalogs.Add(new SchedulerCatalog
            {
                Enabled = true,
                CatalogInfo = new CatalogInfo { Repository = "Sales", Project = "Planning", Catalog = "Books" },
                AuthenticationInfo = new AuthenticationInfo(Guid.Empty, "ann", Encrypt("pw"))
            });
            settings.SaveSettings(settingsFile);
            return settings;
        }

        /// <summary>The texts of the event log's entry files.</summary>
        private string[] Logged()
        {
            return Directory.GetFiles(Path.Combine(folder, "eventlog"), "*.log", SearchOption.AllDirectories).Select(File.ReadAllText).ToArray();
        }

        [Fact]
        public void StartedServiceServesItsJobsAndLogsACatalogWhoseRepositoryIsNotThere()
        {
            SchedulerSettings settings = SaveSettings(new SchedulerSettings { JobTimeout = 60, MaximumConcurrentJobs = 2 });

            // As mono-service starts it: the service class the program runs, then OnStart.
            ServiceBase service = (ServiceBase)Activator.CreateInstance(
                Type.GetType("SolviTix.Reporting.SchedulerService.SchedulerService, SolviTix.Reporting.SchedulerService", true), true);
            Assert.Equal("DorverenSchedulingService", service.ServiceName);
            Call(service, "OnStart", (object)new string[0]);
            try
            {
                using (IJobManager jobManager = JobManager.CreateInstance())
                {
                    // The first pass over the catalogs comes ten seconds after the start; an entry's file may stand before its text.
                    string logged = null;
                    for (int i = 0; i < 40 && string.IsNullOrEmpty(logged); i++)
                    {
                        Thread.Sleep(500);
                        logged = Directory.Exists(Path.Combine(folder, "eventlog")) ? Logged().FirstOrDefault(text => text.Length > 0) : null;
                    }
                    Assert.NotNull(logged);
                    Assert.Contains("Source: DorverenSchedulingService", logged);
                    Assert.Contains("The repository Sales is missing.", logged);

                    // No repository gave a due schedule, so the service holds no job.
                    Assert.Empty(jobManager.GetActiveJobs());
                    Assert.Null(jobManager.GetJobInfo(Guid.NewGuid()));

                    // A due schedule comes only from a repository's reporting catalog (SQL Server or Oracle, absent here):
                    // the service is handed the job as its catalog pass hands it on, then lists it and runs the task executor.
                    Guid scheduleId = Guid.NewGuid();
                    object manager = service.GetType().GetField("jobManagerService", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(service);
                    manager.GetType().GetMethod("CreateJob", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(manager, new object[]
                    {
                        new JobInfo(settings.Catalogs[0].CatalogInfo, settings.Catalogs[0].AuthenticationInfo, scheduleId, "Monthly books")
                    });
                    JobStatus listed = jobManager.GetActiveJobs().Single();
                    Assert.Equal(scheduleId, listed.JobId);
                    Assert.Contains(listed.State, new[] { JobState.Ready, JobState.Running, JobState.Done });
                    Assert.Equal("Monthly books", jobManager.GetJobInfo(scheduleId).ScheduleName);

                    // The service starts 102 for the job; with no repository here 102 ends as its code does, and the service drops the job.
                    string finished = "Job '" + scheduleId + "' finished with state 'Normal'.";
                    for (int i = 0; i < 120 && !logged.Contains(finished); i++)
                    {
                        Thread.Sleep(500);
                        logged = string.Concat(Logged());
                    }
                    Assert.Contains("Job '" + scheduleId + "' execution was started.", logged);
                    Assert.Contains(finished, logged);
                    Assert.Empty(jobManager.GetActiveJobs());
                }
            }
            finally
            {
                Call(service, "OnStop");
            }
        }

        [Fact]
        public void APassThatComesLateAfterTheHourChecksTheMinutesItMissed()
        {
            SaveSettings(new SchedulerSettings());

            Assembly service = Type.GetType("SolviTix.Reporting.SchedulerService.SchedulerService, SolviTix.Reporting.SchedulerService", true).Assembly;
            Activator.CreateInstance(service.GetType("SolviTix.Reporting.SchedulerService.SchedulerApplicationContext", true), true);
            try
            {
                object manager = Activator.CreateInstance(service.GetType("SolviTix.Reporting.SchedulerService.JobManagerService", true), true);
                // The last pass handled the minute after this one, an hour ago: the pass now runs over the hour's end.
                int minute = DateTime.Now.Minute;
                manager.GetType().GetField("lastMinute", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(manager, (minute + 1) % 60);
                manager.GetType().GetMethod("ScheduleJobs", Type.EmptyTypes).Invoke(manager, null);
                Assert.Equal(minute, (int)manager.GetType().GetField("lastMinute", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(manager));

                // Each missed minute, the current one included, takes the catalog once; its repository is not there.
                Assert.Equal(59, Logged().Count(text => text.Contains("The repository Sales is missing.")));
                ((IDisposable)manager).Dispose();
            }
            finally
            {
                ZalneZa.Common.Application.ApplicationContext.Close();
            }
        }
    }
}
