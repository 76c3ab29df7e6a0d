namespace ZalneZa.Common.Console.Help.Builders
{
    using System.Collections.Generic;
    using System.Linq;

    using ConsoleTools;
    using ConsoleTools.Help;
    using TextUnits;

    /// <summary>
    /// Lays help out as rows of a two-column table for the markup formatters, which open and close the
    /// table themselves: job and group cells carry their style, notes are separated by line breaks.
    /// </summary>
    internal class DorverenWikiBuilder : Builder, IDocumentBuilder
    {
        public IReadOnlyList<TextUnit> Job(IJobDocument document)
        {
            using (var context = new FormatterContext(this))
            {
                using (TableRowBlock())
                {
                    TableData(FormattingFlags.Job, Job(document.Id));
                    TableData(Lines(new[] { document.Description }.Concat(document.Notes)));
                }
                foreach (var argument in document.Arguments)
                {
                    using (TableRowBlock())
                    {
                        TableData(argument.IsMandatory ? new[] { Argument(argument.Id), Text(" (mandatory)") } : new[] { Argument(argument.Id) });
                        TableData(Lines(new[] { argument.Description }.Concat(argument.Notes)));
                    }
                }
                return context.Units;
            }
        }

        public IReadOnlyList<TextUnit> SupportedJobs(IJobProvider jobProvider)
        {
            using (var context = new FormatterContext(this))
            {
                foreach (var group in new GroupsOrganizer(jobProvider))
                {
                    using (TableRowBlock())
                    {
                        TableData(2, FormattingFlags.Group, Group(group.Id));
                    }
                    foreach (var job in group.Jobs)
                    {
                        using (TableRowBlock())
                        {
                            TableData(FormattingFlags.Job, Job(job.Id));
                            TableData(Text(job.HelpDescription));
                        }
                    }
                }
                return context.Units;
            }
        }

        public IReadOnlyList<TextUnit> Usage(IJobProvider jobProvider)
        {
            return SupportedJobs(jobProvider);
        }

        private static IEnumerable<TextUnit> Lines(IEnumerable<ITextUnits> lines)
        {
            var units = new List<TextUnit>();
            foreach (var line in lines.Where(l => l.Any(unit => !string.IsNullOrEmpty(unit.Text))))
            {
                if (units.Count > 0)
                    units.Add(ControlUnit.BreakLine);
                units.AddRange(line);
            }
            return units;
        }
    }
}
