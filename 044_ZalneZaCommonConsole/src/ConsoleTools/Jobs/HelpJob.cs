/*
 * Implements the help job, which writes general usage for every job, help for one named job, or
 * help for the logging arguments, depending on its arguments. Output goes through a writer (the
 * console by default, or a file) and a formatter (plain text by default, or HTML, DorverenWiki or
 * console). Each path opens a writer and then a formatter inside it, and the specific-help paths
 * set the title field before creating the formatter because the HTML and DorverenWiki formatters
 * copy it on creation. Only an instance built with providers can run, and the output file argument
 * is mandatory only when the file writer is chosen.
 */
namespace ZalneZa.Common.Console.ConsoleTools.Jobs
{
    using System.Collections.Generic;
    using Help;
    using Arguments;
    using ZalneZa.Common.Console.Help;
    using ZalneZa.Common.Console.Help.Formatters;
    using ZalneZa.Common.Console.Help.TextUnits;
    using ZalneZa.Common.Console.Help.Writers;
    using Log.Arguments;
    using Validation;

    internal class HelpJob : Job
    {
        /// <summary>
        ///     Represents the default unique identifier of this job, e.g. <b>help</b>.
        /// </summary>
        public static readonly JobId ID = JobId.Create("help");

        /// <summary>
        /// A HelpArg value equal to this, ignoring case, shows logging help instead of looking up a
        /// job.
        /// </summary>
        private const string LogHelpName = "log";
        private readonly IJobProvider _jobProvider;
        private readonly IArgumentProvider _argProvider;
        /// <summary>
        /// Set by each specific-help path just before GetFormatter; general help leaves whatever
        /// value is already there, which is null on a fresh instance.
        /// </summary>
        private string _htmlOutputFileTitle;

        /// <summary>
        /// Leaves both providers null, so DoExecute only logs an error and returns without setting
        /// Result.
        /// </summary>
        public HelpJob()
        {
        }

        internal HelpJob(IJobProvider jobProvider, IArgumentLister argRegistry)
        {
            ArgumentValidator.IsNotNull("jobProvider", jobProvider);
            ArgumentValidator.IsNotNull("argRegistry", argRegistry);
            _jobProvider = jobProvider;
            // The argument lister is wrapped in an ArgumentProvider, which is passed to the
            // formatter for per-job help.
            _argProvider = new ArgumentProvider(argRegistry);
        }

        protected override IEnumerable<ArgId> MandatoryArgs
        {
            get
            {
                // Declared mandatory, but AdjustArguments drops it unless the writer argument is
                // set to File.
                return new[] { HelpOutputFileArg.ID };
            }
        }

        protected override IEnumerable<ArgId> OptionalArgs
        {
            get
            {
                return new[] { HelpArg.ID, HelpFormatArg.ID, HelpWriterArg.ID };
            }
        }

        public override string HelpDescription
        {
            get { return "This help"; }
        }

        public override GroupId Group
        {
            get { return GroupId.Create("Help"); }
        }

        protected override void DoExecute()
        {
            // Guards the parameterless instance; no Result is set on this path, so JobExecutor
            // reports an unknown result.
            if (_jobProvider == null || _argProvider == null)
            {
                Logger.Error("This instance is not supposed to be executed");
                return;
            }
            // A help argument given without a value falls through to general help, the same as no
            // help argument at all.
            if (IsPresent(HelpArg.ID) 
                && !string.IsNullOrEmpty(GetArgument<HelpArg>().Value))
            {
                SpecificJobHelp();
            }
            else
            {
                GeneralHelp();
            }
            // Success is recorded after either path; failures in the writer or formatter surface
            // as exceptions instead.
            Result = new SuccessResult();
        }

        private void GeneralHelp()
        {
            using (IWriter writer = GetWriter())
            {
                // The formatter is nested inside the writer, so it is disposed first, while the
                // writer is still open.
                using (IFormatter formatter = GetFormatter())
                {
                    formatter.Usage(writer, _jobProvider);
                }
            }
        }

        private void SpecificJobHelp()
        {
            HelpArg arg = GetArgument<HelpArg>();
            string jobName = arg.Value;
            if (string.Equals(jobName, LogHelpName, System.StringComparison.InvariantCultureIgnoreCase))
            {
                LoggingHelp();
                return;
            }

            // The job is looked up by name through the provider; when there is no match, a
            // no-such-job notice is written and the provider is passed to it as well.
            Job job = _jobProvider.Get(jobName);
            if (job != null)
            {
                using (IWriter writer = GetWriter())
                {
                    _htmlOutputFileTitle = string.Format("Help for job '{0}'", jobName);
                    using (IFormatter formatter = GetFormatter())
                    {
                        formatter.Job(writer, job, _argProvider);
                    }
                }
            }
            else
            {
                using (IWriter writer = GetWriter())
                {
                    _htmlOutputFileTitle = string.Format("Help for job '{0}'", jobName);
                    using (IFormatter formatter = GetFormatter())
                    {
                        formatter.NoSuchJob(writer, jobName, _jobProvider);
                    }
                }
            }
        }

        private void LoggingHelp()
        {
            using (IWriter writer = GetWriter())
            {
                _htmlOutputFileTitle = string.Format("Help for logger.");
                using (IFormatter formatter = GetFormatter())
                {
                    // Only arguments that implement ILogArgument contribute logging help: each is
                    // written as its name and description, with its notes indented below.
                    foreach (Argument argument in LogArguments)
                    {
                        if (argument is ILogArgument)
                        {
                            IArgumentDocument argdoc = argument.BuildHelp();
                            // For an argument with id "level", the line starts with "--level"
                            // followed by two spaces and then its description.
                            var units = new List<TextUnit> { new ArgUnit("--" + argdoc.Id.AsString), new TextUnit("  ") };
                            units.AddRange(argdoc.Description);
                            units.Add(ControlUnit.BreakLine);
                            foreach (ITextUnits note in argdoc.Notes)
                            {
                                units.Add(new IndentUnit(1));
                                units.AddRange(note);
                                units.Add(ControlUnit.BreakLine);
                            }
                            // Each logging argument is written by a separate call, so the output
                            // follows the order of LogArguments.
                            formatter.Write(writer, units);
                        }
                    }
                }
            }
        }

        private IWriter GetWriter()
        {
            IWriter writer = null;
            // Without a writer argument, the console writer below is used.
            if (IsPresent(HelpWriterArg.ID))
            {
                HelpWriter sw = GetArgument<HelpWriterArg>().FirstItem;
                switch (sw)
                {
                    case HelpWriter.Console:
                        writer = KnownWriters.CreateConsoleWriter();
                        break;
                    case HelpWriter.File:
                        // The file name comes from the output file argument, which AdjustArguments
                        // keeps mandatory only in this case.
                        string filename = GetValue(HelpOutputFileArg.ID);
                        writer = KnownWriters.CreateFileWriter(filename);
                        break;
                    default:
                        // Any other enum value throws instead of falling back to the console.
                        throw new CommonConsoleException(GetType(), "Unsupported type of {0}: {1}", typeof(HelpWriter).Name, sw);
                }
            }
            if (writer == null)
            {
                writer = new ConsoleWriter();
            }
            return writer;
        }

        private IFormatter GetFormatter()
        {
            IFormatter formatter = null;
            if (IsPresent(HelpFormatArg.ID))
            {
                HelpFormat fmt = GetArgument<HelpFormatArg>().FirstItem;
                switch (fmt)
                {
                    case HelpFormat.Html:
                        // The cast expects the factory to return an HtmlFormatter, which is needed
                        // to set Title.
                        HtmlFormatter htmlf = (HtmlFormatter)KnownFormatters.CreateHtmlFormatter();
                        htmlf.Title = _htmlOutputFileTitle;
                        formatter = htmlf;
                        break;
                    case HelpFormat.DorverenWiki:
                        DorverenWikiFormatter wikif = (DorverenWikiFormatter)KnownFormatters.CreateDorverenWikiFormatter();
                        wikif.Title = _htmlOutputFileTitle;
                        formatter = wikif;
                        break;
                    // Plain text maps to the console formatter, while no format argument at all
                    // yields the PlainTextFormatter below.
                    case HelpFormat.PlainText:
                        formatter = KnownFormatters.CreateConsoleFormatter();
                        break;
                    default:
                        throw new CommonConsoleException(GetType(), "Unsupported type of {0}: {1}", typeof(HelpFormat).Name, fmt);
                }
            }
            if (formatter == null)
            {
                formatter = new PlainTextFormatter();
            }
            return formatter;
        }

        protected override void DoBuildHelp(IJobDocument jobdoc)
        {
            // The base builds the job's documented arguments first; the note is added only if the
            // file argument is among them.
            base.DoBuildHelp(jobdoc);

            // Help job argument 'file' is only available when 'writer=file' option is used.
            // e.g.
            // program -job=help
            //      This is allowed although the '-file' argument is mandatory. This can be considered as a bug, but
            //      think about it. How often do users look at help. In normal scenarios the '-file' argument should be specified.
            //      In addition, the '-write=console' option (which is the default) is safe.
            //

            // add note to 'file' argument
            IArgumentDocument argdoc;
            if (jobdoc.Arguments.TryGet(HelpOutputFileArg.ID, out argdoc))
            {
                // The note reads "for ", then the writer argument's id joined to File by "=", then
                // " only".
                string word = string.Format("{0}={1}", HelpWriterArg.ID.AsString, HelpWriter.File);
                argdoc.Notes.Add(new TextUnit[] { new TextUnit("for "), new ArgUnit(word), new TextUnit(" only") });
            }
        }

        protected override void AdjustArguments(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
        {
            base.AdjustArguments(argumentRegistry, mandatoryArgs, optionalArgs);
            // Removing the file argument from the mandatory set lets help run without it; it stays
            // mandatory only when the writer argument is present and equals File.
            if (IsPresent(HelpWriterArg.ID))
            {
                HelpWriter value = GetArgument<HelpWriterArg>().FirstItem;
                if (value != HelpWriter.File)
                {
                    mandatoryArgs.Remove(HelpOutputFileArg.ID);
                }
            }
            else
            {
                mandatoryArgs.Remove(HelpOutputFileArg.ID);
            }
        }
    }
}
