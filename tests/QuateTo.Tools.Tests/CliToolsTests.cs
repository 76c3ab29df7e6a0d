using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using QuateTo.Tools.CliTools;
using QuateTo.Tools.CliTools.Arguments;
using QuateTo.Tools.CliTools.Common;
using QuateTo.Tools.CliTools.Jobs;
using Xunit;

namespace QuateTo.Tools.Tests
{
    internal class GreetNameArg : Argument
    {
        public static readonly ArgId ID = ArgId.Create("GreetName");

        public override ArgId Id { get { return ID; } }

        protected override IEnumerable<string> LongNames { get { return new[] { "greet-name" }; } }

        public override string HelpDescription { get { return "Who is greeted"; } }
    }

    internal class GreetJob : Job
    {
        public static readonly JobId ID = JobId.Create("Greet");

        public override JobId Id { get { return ID; } }

        protected override IEnumerable<ArgId> MandatoryArgs { get { return new[] { GreetNameArg.ID }; } }

        public override string HelpDescription { get { return "Greets by name"; } }

        protected override void ExecuteImpl()
        {
            Result = new SuccessResult("Hello {0}", GetValue(GreetNameArg.ID));
        }
    }

    internal class QuietJob : Job
    {
        public static readonly JobId ID = JobId.Create("Quiet");

        public override JobId Id { get { return ID; } }

        public override string HelpDescription { get { return "Sets no result"; } }

        protected override void ExecuteImpl()
        {
        }
    }

    /// <summary>
    /// A command-line tool with the jobs above, started as the tools built on 137 start.
    /// </summary>
    internal static class Program
    {
        public static int Main(string[] args)
        {
            if (!Initializer.Initialize(Assembly.GetExecutingAssembly()))
            {
                return -1;
            }
            return Initializer.Execute(args);
        }
    }

    public class CliToolsTests
    {
        private static string Run(out int exitCode, params string[] args)
        {
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + typeof(Program).Assembly.Location + "\" " + string.Join(" ", args))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using (Process process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                exitCode = process.ExitCode;
                return output;
            }
        }

        [Fact]
        public void ParsesJobWithItsArgumentAndPrintsHelp()
        {
            int exitCode;
            string output = Run(out exitCode, "--job=greet", "--greet-name=World");
            Assert.Equal(0, exitCode);
            Assert.Contains("Message: Hello World", output);

            output = Run(out exitCode);
            Assert.Equal(0, exitCode);
            Assert.Contains("GREET  Greets by name", output);

            output = Run(out exitCode, "--job=help", "--help=Greet");
            Assert.Contains("Help on Greet job", output);
            Assert.Contains("--greet-name: Who is greeted", output);
        }

        [Fact]
        public void MissingMandatoryArgumentFailsTheJob()
        {
            int exitCode;
            string output = Run(out exitCode, "--job=Greet");
            Assert.Equal((int)Result.Failure, exitCode);
            Assert.Contains("GreetName: missing", output);
            Assert.Contains("There were problems validating arguments.", output);
            Assert.DoesNotContain("Hello", output);
        }

        [Fact]
        public void AJobThatSetsNoResultEndsWithTheUnknownResult()
        {
            int exitCode;
            string output = Run(out exitCode, "--job=quiet");
            Assert.Contains("Result: Unknown", output);
            // The process reports the exit code -1 as 255.
            Assert.Equal((int)Result.Unknown & 0xFF, exitCode);
        }

        [Fact]
        public void AnArgumentGivenTwiceUnderTwoSpellingsKeepsTheFirst()
        {
            int exitCode;
            string output = Run(out exitCode, "--job=greet", "--greet-name=World", "--GREET-NAME=Moon");
            Assert.Equal(0, exitCode);
            Assert.Contains("Message: Hello World", output);
        }
    }
}
