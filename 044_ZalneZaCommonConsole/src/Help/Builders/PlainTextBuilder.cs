namespace ZalneZa.Common.Console.Help.Builders
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;

    using ConsoleTools;
    using ConsoleTools.Arguments;
    using ConsoleTools.Help;
    using ConsoleTools.Jobs;

    /// <summary>
    /// Lays help out as indented console lines: a job with its arguments and notes, the usage, the
    /// jobs of each group in a two-column table.
    /// </summary>
    internal class PlainTextBuilder : Builder, IDocumentBuilder
    {
        public IReadOnlyList<TextUnit> Job(IJobDocument document)
        {
            using (var context = new FormatterContext(this))
            {
                Line(Job(document.Id, true), Text("  ("), Group(document.Group), Text(")"));
                using (Indentation())
                {
                    if (document.Description.Count > 0)
                        Line(document.Description);
                    Arguments("Mandatory arguments:", document.Arguments.Where(arg => arg.IsMandatory));
                    Arguments("Optional arguments:", document.Arguments.Where(arg => !arg.IsMandatory));
                    Notes("Notes:", document.Notes);
                }
                Line();
                return context.Units;
            }
        }

        public IReadOnlyList<TextUnit> SupportedJobs(IJobProvider jobProvider)
        {
            using (var context = new FormatterContext(this))
            {
                Jobs(jobProvider);
                return context.Units;
            }
        }

        public IReadOnlyList<TextUnit> Usage(IJobProvider jobProvider)
        {
            using (var context = new FormatterContext(this))
            {
                string program = Path.GetFileName((Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).Location) + " ";
                Line(Text("Usage:"));
                using (Indentation())
                {
                    Line(Text(program), Argument(string.Format("--{0}=<job>", JobArg.ID.AsString)), Text(" [arguments]"));
                    Line(Text(program), Argument(string.Format("--{0}=<job>", HelpArg.ID.AsString)), Text("   help of the job"));
                    Line(Text(program), Argument(string.Format("--{0}={1}", JobArg.ID.AsString, ListJobsJob.ID.AsString)), Text("   help of all jobs"));
                }
                Line();
                Line(Text("Jobs:"));
                Jobs(jobProvider);
                return context.Units;
            }
        }

        private void Jobs(IJobProvider jobProvider)
        {
            using (Indentation())
            {
                foreach (var group in new GroupsOrganizer(jobProvider))
                {
                    Line(Group(group.Id));
                    using (Indentation())
                    using (TableBlock(2))
                    {
                        foreach (var job in group.Jobs)
                        {
                            using (TableRowBlock())
                            {
                                TableData(Job(job.Id));
                                TableData(Text(job.HelpDescription));
                            }
                        }
                    }
                }
            }
        }

        private void Arguments(string title, IEnumerable<IArgumentDocument> arguments)
        {
            var list = arguments.ToList();
            if (list.Count == 0)
                return;
            Line(Text(title));
            using (Indentation())
            {
                foreach (var argument in list)
                {
                    Line(Argument("--" + argument.Id.AsString), Text("  "), argument.Description);
                    using (Indentation())
                    {
                        foreach (var note in argument.Notes)
                            Line(note);
                    }
                }
            }
        }

        private void Notes(string title, IDocumentNotes notes)
        {
            if (notes.Count == 0)
                return;
            Line(Text(title));
            using (Indentation())
            {
                foreach (var note in notes)
                    Line(note);
            }
        }
    }
}
