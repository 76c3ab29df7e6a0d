using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace SolviTix.Reporting.SchedulerTaskExecutor.Tests
{
    public class TaskExecutorTests
    {
        [Fact]
        public void AJobTheSchedulerDoesNotKnowEndsQuietly()
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SolviTix.Reporting.SchedulerTaskExecutor.exe");
            foreach (var command in new[] { "-runjob", "-jobkilled" })
            {
                var info = new ProcessStartInfo("mono", "\"" + exe + "\" " + command + " " + Guid.NewGuid())
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true
                };
                using (var process = Process.Start(info))
                {
                    var error = process.StandardError.ReadToEndAsync();
                    var output = process.StandardOutput.ReadToEnd() + error.Result;
                    Assert.True(process.WaitForExit(60000));
                    // The job's lookup finds nothing (no scheduler answers for it): no task runs, nothing is printed.
                    Assert.Equal(0, process.ExitCode);
                    Assert.Equal("", output);
                }
            }
        }
    }
}
