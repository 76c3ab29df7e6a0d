/*
 * A command-line job that writes help text to the console. ExecuteImpl reads the optional help
 * argument. With no value it prints the general usage and the registered jobs by group. With "log"
 * in any case it prints each logging argument's help. Any other value is looked up as a job name,
 * and it prints that job's help or an unknown-job line that lists all job ids. All text goes into
 * one HelpBuilder and is written once, and the job ends with a success result even for an unknown
 * name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using QuateTo.Tools.CliTools.Arguments;
using QuateTo.Tools.CliTools.Arguments.Logging;
using QuateTo.Tools.CliTools.Common;
using QuateTo.Tools.CliTools.Help;
using QuateTo.Tools.CliTools.Registry;

namespace QuateTo.Tools.CliTools.Jobs
{
    /// <summary>
    /// Prints the usage and the registered jobs, or with --help=JOB that job's help (--help=log: the
    /// logging arguments). The parser falls back to it when no known job is named.
    /// </summary>
    internal class HelpJob : Job
    {
        /// <summary>
        /// Fixed id under which the registries and the parser know this job.
        /// </summary>
        public static readonly JobId ID = JobId.Create("Help");

        /// <summary>
        /// Compared before any job lookup, so this value always selects logging help, even if a job
        /// has the same name.
        /// </summary>
        private const string LogHelpName = "log";

        public override JobId Id
        {
            get { return ID; }
        }

        protected override IEnumerable<ArgId> OptionalArgs
        {
            // Only the help argument is accepted; Job.Execute warns that any other argument, apart
            // from the job and logging ones, is extra.
            get { return new[] { HelpArg.ID }; }
        }

        public override string HelpDescription
        {
            get { return "This help"; }
        }

        protected override void ExecuteImpl()
        {
            HelpBuilder hb = new HelpBuilder();
            // Empty when the argument is absent, because GetValue falls back to an empty string.
            string jobName = GetValue(HelpArg.ID);
            if (string.IsNullOrEmpty(jobName))
            {
                GeneralHelp(hb);
            }
            else if (string.Compare(jobName, LogHelpName, true) == 0)
            {
                using (hb.AppendPara("LOGGING: Available arguments:"))
                {
                    // OfType skips any logging entries that are not Argument instances.
                    foreach (Argument arg in ArgRegistry.Instance.LoggingArgs.OfType<Argument>())
                    {
                        arg.WriteHelp(hb);
                    }
                }
            }
            else
            {
                // Returns null for an unknown name, which the else branch reports.
                Job job = ArgumentParser.FindJob(jobName);
                if (job != null)
                {
                    job.WriteHelp(hb);
                }
                else
                {
                    // Lists every registered job id in registry order so the user sees the valid
                    // names.
                    hb.AppendLine("'{0}' is unknown job. Try one of {1}", jobName,
                                  HelpBuilder.GetStringList(JobRegistry.Instance.Select(j => j.Id.AsString), false));
                }
            }
            Console.Write(hb.ToString());
            // Success is set even for an unknown job name; only an exception from the code above
            // makes the base class record a failure.
            Result = new SuccessResult();
        }

        private static void GeneralHelp(HelpBuilder hb)
        {
            // The entry assembly can be null when the process is started by a non-managed host, so
            // the executing assembly is used instead; only the file name is shown, not the path.
            string exe = Path.GetFileName((Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).Location);
            hb.AppendLine("USAGE: ");
            hb.AppendLine("1. {0} <filename>", exe);
            using (hb.AppendPara())
            {
                using (hb.AppendPara("FILENAME: name of the file arguments can be read from"))
                {
                    hb.AppendLine("- one argument per line");
                    hb.AppendLine("- lines starting with ';' or '#' are skipped");
                }
            }
            // The first long name of the job argument builds the example switch, with <JOB> as a
            // placeholder value.
            hb.AppendLine("2. {0} {1} [JOB ARGUMENTS] [LOG ARGUMENTS]", exe, RawArgument.Create(JobArg.LongNamesList[0], true, "<JOB>").ToLongNameString());
            using (hb.AppendPara())
            {
                using (hb.AppendPara("JOB: Supported jobs:"))
                {
                    // Groups keep the registry order of their first job; jobs in the empty group
                    // are listed without a heading.
                    foreach (Group group in JobRegistry.Instance.GroupBy(j => j.Group).Select(g => new Group(g.Key, g)))
                    {
                        if (!string.IsNullOrEmpty(group.Id.AsString))
                        {
                            hb.AppendLine("=== {0} ===", group.Id.AsString.ToUpper());
                        }
                        foreach (Job job in group.Jobs)
                        {
                            hb.AppendLine("{0}  {1}", job.Id.AsString.ToUpper(), job.HelpDescription);
                        }
                    }
                    // Read from JobId.IgnoreCase at run time, so the text matches how ids are
                    // actually compared.
                    hb.AppendLine("Note that job-names are{0} case-sensitive", JobId.IgnoreCase ? " NOT" : string.Empty);
                }
                using (hb.AppendPara("To get detailed help for specific job, type:"))
                {
                    hb.AppendLine("{0} {1}", exe, RawArgument.Create(HelpArg.LongNamesList[0], true, "<JOB>").ToLongNameString());
                    // The second example shows the reserved value that selects logging help.
                    hb.AppendLine("{0} {1}", exe, RawArgument.Create(HelpArg.LongNamesList[0], true, LogHelpName).ToLongNameString());
                }
            }
        }
    }
}
