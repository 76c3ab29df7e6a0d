using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.ServiceModel;
using SolviTix.Reporting.Scheduler;
using Xunit;

namespace SolviTix.Reporting.SchedulerTaskExecutor.Tests
{
    public class TaskExecutorTests
    {
        /// <summary>
        /// Runs the executor with the arguments, as the scheduler service starts it, with XDG_CONFIG_HOME set to
        /// configHome unless that is null; returns what it printed (its output, then its errors).
        /// </summary>
        private static string Run(string arguments, string configHome, out int exitCode)
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SolviTix.Reporting.SchedulerTaskExecutor.exe");
            var info = new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            if (configHome != null)
                info.EnvironmentVariables["XDG_CONFIG_HOME"] = configHome;
            using (var process = Process.Start(info))
            {
                var error = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEnd() + error.Result;
                Assert.True(process.WaitForExit(60000));
                exitCode = process.ExitCode;
                return output;
            }
        }

        [Fact]
        public void AJobTheSchedulerDoesNotKnowEndsQuietly()
        {
            foreach (var command in new[] { "-runjob", "-jobkilled" })
            {
                int exitCode;
                var output = Run(command + " " + Guid.NewGuid(), null, out exitCode);
                // The job's lookup finds nothing (no scheduler answers for it): no task runs, nothing is printed.
                Assert.Equal(0, exitCode);
                Assert.Equal("", output);
            }
        }

        // The scheduler service's part for the executor: it hands out the job it holds.
        [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
        public class Scheduler : IJobManager
        {
            private readonly JobInfo _job;
            public Scheduler(JobInfo job) { _job = job; }
            public JobInfo GetJobInfo(Guid id) { return id == _job.ScheduleId ? _job : null; }
            public JobStatus[] GetRunningJobs() { return new JobStatus[0]; }
            public JobStatus[] GetActiveJobs() { return new JobStatus[0]; }
            public void KillJob(Guid id) { }
            public void ApplyNewSettings() { }
            public void Dispose() { }
        }

        [Fact]
        public void AJobWhoseRepositoryIsNotThereReportsWhyItDidNotRun()
        {
            // The password is stored as the scheduler's administration node stores it.
            string password = (string)typeof(AlnoLix.Tools.Configuration.DWCoreConfiguration).Assembly.GetType("AlnoLix.Tools.DWCryptographyInternal", true)
                .GetMethod("Encrypt", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(string) }, null)
                .Invoke(null, new object[] { "pw" });
            JobInfo job = new JobInfo(new CatalogInfo { Repository = "Sales", Project = "Planning", Catalog = "Books" },
                new AuthenticationInfo(Guid.Empty, "ann", password), Guid.NewGuid(), "Monthly books");
            string home = Path.Combine(Path.GetTempPath(), "task-executor-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            ServiceHost host = new ServiceHost(new Scheduler(job));
            host.AddServiceEndpoint(typeof(IJobManager), new NetTcpBinding(), "net.tcp://localhost:8736/Dorveren.ApplicationStudio.Scheduler/Service");
            host.Open();
            try
            {
                // No repository is registered for the user the job runs as.
                int exitCode;
                Assert.Contains("The repository Sales is missing.", Run("-runjob " + job.ScheduleId, home, out exitCode));
            }
            finally
            {
                host.Close();
                Directory.Delete(home, true);
            }
        }
    }
}
