/*
 * Runs the help job and prints usage text to the console. With no job name it prints general
 * usage: first the argument-file form, then the command-line form listing every registered job by
 * group, with pointers to per-job and logging help. With a name it prints logging argument help
 * for "log", that job's own help, or an unknown-job message. All text is gathered in one
 * HelpContext and written once at the end. The parameterless constructor leaves both registries
 * null, and such an instance only logs an error when executed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments.Help;
using ZalneZa.Common.CommandLine.Help;
using ZalneZa.Common.CommandLine.Logging.Arguments;
using ZalneZa.Common.ConsoleTools.Arguments;
using ZalneZa.Common.ConsoleTools.Help;
using ZalneZa.Common.ConsoleTools.Registry;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Utils;

namespace ZalneZa.Common.ConsoleTools.Jobs
{
    /// <summary>
    /// The class dedicated to show help on this utility
    /// </summary>
    internal class HelpJob : Job
    {
        /// <summary>
        /// Represents invariant name for logging for which the help will be displayed
        /// </summary>
        private const string LogHelpName = "log";

        /// <summary>
        /// Jobs registry to refer to
        /// </summary>
        private readonly JobRegistry _jobRegistry;

        /// <summary>
        /// Argument registry
        /// </summary>
        private readonly IArgumentLister _argRegistry;

        /// <summary>
        /// Initializes a new instance of the <see cref="HelpJob"/> class.
        /// </summary>
        public HelpJob()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HelpJob"/> class.
        /// </summary>
        /// <param name="jobRegistry">Jobs registry instance</param>
        /// <param name="argRegistry">Argument registry</param>
        internal HelpJob(JobRegistry jobRegistry, IArgumentLister argRegistry)
        {
            _jobRegistry = jobRegistry;
            _argRegistry = argRegistry;
        }

        /// <summary>
        /// Defines job id
        /// </summary>
        public static readonly JobId ID = JobId.Create("help");

        /// <summary>
        /// Gets a collection of mandatory arguments
        /// </summary>
        protected override IEnumerable<ArgId> MandatoryArgs
        {
            // No mandatory arguments, so the job runs even when no help value is given.
            get { return Job.EmptyArgList; }
        }

        /// <summary>
        /// Gets a collection of optional arguments
        /// </summary>
        protected override IEnumerable<ArgId> OptionalArgs
        {
            // The help argument is optional; when it is missing or its value is empty, DoExecute
            // falls back to general help.
            get { return new[] { HelpArg.ID }; }
        }

        /// <summary>
        /// Gets job description
        /// </summary>
        public override string HelpDescription
        {
            get { return "This help"; }
        }

        protected override void DoExecute()
        {
            // Guards instances built with the parameterless constructor; they return after logging
            // an error, and no Result is set.
            if (_jobRegistry == null || _argRegistry == null)
            {
                this.Logger.Error("This instance is not supposed to be executed.");
                return;
            }

            // Both branches only append to this context's text; nothing reaches the console until
            // after the branch.
            HelpContext ctx = new HelpContext(_argRegistry);

            // A present but empty value counts as absent, so general help is printed; a value such
            // as "log" goes to SpecificJobHelp.
            if (this.IsPresent(HelpArg.ID) && !string.IsNullOrEmpty(this.GetArgument<HelpArg>().Value))
            {
                this.SpecificJobHelp(ctx);
            }
            else
            {
                this.GeneralHelp(ctx);
            }

            Console.Write(ctx.Text);
            // Success is set even for an unknown job name, because that case still prints a help
            // message.
            this.Result = new SuccessResult();
        }

        private void GeneralHelp(HelpContext ctx)
        {
            // The order fixes the numbering: the file form is printed as usage 1 and the
            // command-line form as usage 2.
            this.GeneralHelpFromFile(ctx);
            this.GeneralHelpFromCommandLine(ctx);
        }

        private void GeneralHelpFromFile(HelpContext ctx)
        {
            string asmName = PathUtils.ExecutableFullName;

            ctx.Text.AppendLine("USAGE: ");
            ctx.Text.AppendLine("1. {0} <filename>", asmName);

            using (ctx.Text.AppendPara())
            {
                using (ctx.Text.AppendPara("FILENAME: name of the file arguments can be read from"))
                {
                    ctx.Text.AppendLine("- one argument per line");
                    ctx.Text.AppendLine("- lines starting with ';' or '#' are skipped");
                }
            }
        }

        private void GeneralHelpFromCommandLine(HelpContext ctx)
        {
            string asmName = PathUtils.ExecutableFullName;

            ctx.Text.AppendLine();

            // Builds the job option from its first long name with the placeholder value <JOB>, so
            // the usage line shows the option as it is typed.
            var arg = RawArgument.Create(JobArg.LongNamesList[0], true, "<JOB>");
            ctx.Text.AppendLine("2. {0} {1} [JOB ARGUMENTS] [LOG ARGUMENTS]", asmName, arg.ToLongNameString(), asmName);
            using (ctx.Text.AppendPara())
            {
                using (ctx.Text.AppendPara("JOB: Supported jobs:"))
                {
                    // Each group gets an upper-cased heading and a two-column table of upper-cased
                    // job id and description.
                    var groupsOrganizer = new GroupsOrganizer(_jobRegistry);

                    foreach (Group group in groupsOrganizer)
                    {
                        ctx.Text.AppendLine("=== {0} ===", group.Id.AsString.ToUpper());
                        ctx.Text.ColumnsBegin(2);
                        foreach (Job j in group.Jobs)
                        {
                            ctx.Text.AppendRow(j.Id.AsString.ToUpper(), j.HelpDescription);
                        }

                        ctx.Text.ColumnsEnd();
                        ctx.Text.AppendLine();
                    }

                    ctx.Text.AppendLine();
                    // When JobId.IgnoreCase is true the line reads "job-names are NOT
                    // case-sensitive"; otherwise "NOT" is left out.
                    ctx.Text.AppendLine("Note that job-names are{0} case-sensitive", JobId.IgnoreCase ? " NOT" : string.Empty);

                    using (ctx.Text.AppendPara("example:"))
                    {
                        // The example uses the registry's first job, so the registry must hold at
                        // least one job; LINQ First throws on an empty sequence.
                        arg = RawArgument.Create(JobArg.LongNamesList[0], true, this._jobRegistry.First().Id.AsString);
                        using (ctx.Text.AppendPara("{0} {1} [ARGUMENTS]", asmName, arg.ToLongNameString()))
                        {
                        }
                    }

                    ctx.Text.AppendLine();
                    using (ctx.Text.AppendPara("To get detailed help for specific job, type:"))
                    {
                        // Per-job help goes through the help option itself, with the job name as
                        // its value.
                        arg = RawArgument.Create(HelpArg.LongNamesList[0], true, "<JOB>");
                        ctx.Text.AppendLine("{0} {1}", asmName, arg.ToLongNameString());
                        using (ctx.Text.AppendPara("example:"))
                        {
                            arg = RawArgument.Create(HelpArg.LongNamesList[0], true, this._jobRegistry.First().Id.AsString);
                            using (ctx.Text.AppendPara("{0} {1}", asmName, arg.ToLongNameString()))
                            {
                            }
                        }
                    }
                }

                LoggingCommonHelp(ctx, asmName);
            }
        }

        private void SpecificJobHelp(HelpContext ctx)
        {
            HelpArg help = this.GetArgument<HelpArg>();
            string jobName = help.Value;

            // "log" is checked before the registry and without regard to case, so "LOG" also shows
            // logging help, even if a job had that name.
            if (string.Equals(jobName, LogHelpName, StringComparison.InvariantCultureIgnoreCase))
            {
                LoggingHelp(ctx);
                return;
            }

            // A known job writes its own help into the same context, so it is printed by DoExecute
            // like any other help.
            Job job = _jobRegistry.GetJob(jobName);
            if (job != null)
            {
                job.WriteHelp(ctx);
                return;
            }

            // For an unknown name the message lists every registered job id as a comma-separated
            // list.
            string jobList = _jobRegistry.Select(j => j.Id.AsString).ToCommaSeparatedList();

            ctx.Text.AppendLine("'{0}' is unknown job. Try one of {1}", jobName, jobList);
            ctx.Text.AppendLine("Note that job-names are{0} case-sensitive", JobId.IgnoreCase ? " NOT" : string.Empty);
        }

        private static void LoggingCommonHelp(HelpContext ctx, string asmName)
        {
            ctx.Text.AppendLine();
            using (ctx.Text.AppendPara("LOGGING:"))
            {
                // The suggested value is the same "log" name that SpecificJobHelp intercepts.
                var arg = RawArgument.Create(HelpArg.LongNamesList[0], true, LogHelpName);
                ctx.Text.AppendLine("To get help for logging arguments, type: {0} {1}", asmName, arg.ToLongNameString());
            }
        }

        private void LoggingHelp(HelpContext ctx)
        {
            using (ctx.Text.AppendPara("LOGGING: Available arguments:"))
            {
                // Only LogArguments entries that implement ILogArgument write their help; the rest
                // are skipped.
                foreach (var arg in LogArguments)
                {
                    if (arg is ILogArgument)
                    {
                        arg.WriteHelp(ctx);
                    }
                }
            }
        }
    }
}
