/*
 * Starts the migration tool as a separate mono process with the given arguments, capturing its
 * standard output and exit code. The tests check how it reports a database it cannot connect to,
 * and how it answers when server and database are not given.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace DraleDex.DrillbackMigrationTool.Tests
{
    public class ProgramTests
    {
        /// <summary>Runs the tool as its own process (its Main ends with Environment.Exit) and returns its exit code.</summary>
        private static int Run(string args, out string output)
        {
            string tool = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DrillbackMigrationTool.exe");
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + tool + "\" " + args)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            using (Process process = Process.Start(start))
            {
                // Output is read to the end before WaitForExit, so a full redirect buffer cannot
                // leave the tool blocked while the test waits.
                output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        [Fact]
        public void MainLogsTheConnectionErrorAndExitsWithZeroWhenSqlServerIsNotReachable()
        {
            // A GUID-named log path, unique per run, so the test reads back only what this run
            // logged.
            string log = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".log");

            string output;
            int exitCode = Run("-server localhost -database SocialConfig -logfile \"" + log + "\"", out output);

            // The tool exits 0 even when the connection fails; the failure shows only in the
            // output and the log.
            Assert.Equal(0, exitCode);
            // The connection string built from -server and -database uses Windows authentication.
            Assert.Contains("Server=localhost;Database=SocialConfig;Trusted_Connection=True;", output);
            Assert.Contains("ERROR - ", output);
            Assert.Contains("Social config database:", File.ReadAllText(log));
        }

        [Fact]
        public void MainWithoutServerAndDatabaseShowsTheUsageAndConnectsNowhere()
        {
            string output;
            // Without -server and -database, the tool prints usage and still exits 0; "x.log" is
            // relative to the tool's working directory.
            Assert.Equal(0, Run("-logfile x.log", out output));
            Assert.Contains("Usage:", output);
            Assert.DoesNotContain("Social config database:", output);
        }
    }
}
