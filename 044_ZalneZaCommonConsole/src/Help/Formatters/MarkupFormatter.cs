/*
 * Renders help token lists as HTML-style markup. Subclasses supply the document head and tail, the
 * text of ordinary units and the attributes for table cells. Job and Jobs build a help document
 * per job, turn it into units through the document builder, and write them inside a
 * HeadTailWriter. Write walks the units, mapping table, row, cell, break and indent tokens to tags
 * and passing everything else to FormatTextUnit, while a tab-based indenter tracks how deeply
 * tables and rows are nested.
 */
namespace ZalneZa.Common.Console.Help.Formatters
{
    using System.Collections.Generic;
    using System;

    using Builders;
    using ConsoleTools;
    using TextUnits;
    using Utils;

    internal abstract class MarkupFormatter : IFormatter, IDisposable
    {
        private readonly IDocumentBuilder _builder;
        private readonly bool _innerHtmlOnly;

        private string _title;
        /// <summary>
        /// Raised after each opening table or row tag is written and lowered before each closing
        /// one, so a closing tag lines up with its opening tag. It persists between Write calls, so
        /// each unit list must close what it opens.
        /// </summary>
        private Indenter _indent;

        protected abstract string FormattedHead { get; }

        protected abstract string FormattedTail { get; }

        protected abstract string FormatTextUnit(TextUnit unit);

        protected abstract string GetAttributes(TableCellBeginUnit unit);

        internal MarkupFormatter(IDocumentBuilder builder, bool innerHtmlOnly, int initialIndent)
        {
            _builder = builder;
            _innerHtmlOnly = innerHtmlOnly;
            _indent = new Indenter("\t", initialIndent);
            _title = "Help";
        }

        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                // Null is stored as an empty string; the default is Help.
                _title = value ?? string.Empty;
            }
        }
        
        public void Jobs(IWriter writer, IJobProvider jobProvider, IArgumentProvider argumentProvider)
        {
            // Jobs are visited group by group in the order GroupsOrganizer enumerates them, and
            // all of them go into the one wrapped output.
            using (var formatter = new HeadTailWriter(writer, FormattedHead, FormattedTail, !_innerHtmlOnly))
            {
                var organizer = new ConsoleTools.Help.GroupsOrganizer(jobProvider);

                foreach (var group in organizer)
                {
                    foreach (var job in group.Jobs)
                    {
                        var doc = job.BuildHelp(argumentProvider);
                        var units = _builder.Job(doc);

                        Write(writer, units);
                    }
                }
            }
        }

        public void Job(IWriter writer, Job job, IArgumentProvider argumentProvider)
        {
            using (var formatter = new HeadTailWriter(writer, FormattedHead, FormattedTail, !_innerHtmlOnly))
            {
                var doc = job.BuildHelp(argumentProvider);
                var units = _builder.Job(doc);
                Write(writer, units);
            }
        }

        public void Usage(IWriter writer, IJobProvider jobProvider)
        {
        }

        /// <summary>
        /// Unlike Job and Jobs, this output is not wrapped in a HeadTailWriter.
        /// </summary>
        public void SupportedJobs(IWriter writer, IJobProvider jobProvider)
        {
            var units = _builder.SupportedJobs(jobProvider);
            Write(writer, units);
        }

        public void NoSuchJob(IWriter writer, string jobName, IJobProvider jobProvider)
        {
        }

        public void Write(IWriter writer, IReadOnlyList<TextUnit> units)
        {
            foreach (var unit in units)
            {
                switch (unit.Type)
                {
                    case UnitType.TableBegin:
                        var showBorder = unit is TableBeginUnit && ((TableBeginUnit)unit).ShowBorder;
                        // The border attribute is 1 only for a TableBeginUnit with ShowBorder set;
                        // any other unit of this type gets 0.
                        writer.WriteLine("{0}<table border=\"{1}\">", _indent++, showBorder ? "1" : "0");
                        break;

                    case UnitType.TableEnd:
                        writer.WriteLine("{0}</table>", --_indent);
                        break;

                    case UnitType.TableRowBegin:
                        writer.WriteLine("{0}<tr>", _indent++);
                        break;

                    case UnitType.TableRowEnd:
                        writer.WriteLine("{0}</tr>", --_indent);
                        break;
                        
                    // Cell openings are written without a newline, so the cell content and the
                    // closing tag follow on the same line.
                    case UnitType.TableDataBegin:
                        WriteTableCellBegin(writer, (TableCellBeginUnit)unit);
                        break;

                    case UnitType.TableDataEnd:
                        writer.WriteLine("</td>");
                        break;

                    case UnitType.TableHeaderBegin:
                        WriteTableCellBegin(writer, (TableCellBeginUnit)unit);
                        break;

                    case UnitType.TableHeaderEnd:
                        writer.WriteLine("</th>");
                        break;

                    case UnitType.BreakLine:
                        writer.WriteLine("<br/>");
                        break;

                    case UnitType.Indentation:
                        // Each level becomes 15 pixels of left margin, so level 2 gives
                        // margin-left:30px; a level of 0 or less writes nothing.
                        if (((IndentUnit)unit).Indentation > 0)
                        {
                            writer.Write("<span style=\"margin-left:{0}px\">&nbsp;</span>", 15 * ((IndentUnit)unit).Indentation);
                        }
                        break;

                    default:
                        var text = FormatTextUnit(unit);
                        writer.Write(text);
                        break;
                }
            }
        }

        public void Dispose()
        {
            // No managed resources to release.
        }

        /// <summary>
        /// Control units yield null. For other units except the break and indentation types, angle
        /// brackets are escaped and empty or null text becomes &amp;nbsp; so that an empty cell
        /// still has content; for example, a less-than sign becomes &amp;lt;.
        /// </summary>
        protected static string GetTextSafe(TextUnit source, bool useNonBreakingHyphen)
        {
            if (source is ControlUnit)
            {
                return null;
            }

            var text = source.Text;

            if (source.Type != UnitType.BreakLine && source.Type != UnitType.Indentation)
            {
                if (!string.IsNullOrEmpty(text))
                {
                    text = text.Replace("<", "&lt;");
                    text = text.Replace(">", "&gt;");
                }
                else
                {
                    text = "&nbsp;";
                }
            }

            if (useNonBreakingHyphen)
            {
                // Use non-breaking hyphen.
                text = text.Replace("-", "&#8209;");
            }

            return text;
        }

        /// <summary>
        /// Attributes are appended straight after the tag name or colspan, so a subclass returning
        /// a non-empty string must start it with a space. A colspan of 1 or less is left out;
        /// colspan 3 adds colspan="3" after the tag name.
        /// </summary>
        private void WriteTableCellBegin(IWriter writer, TableCellBeginUnit unit)
        {
            var attributes = GetAttributes(unit);

            if (unit.ColspanCount > 1)
            {
                writer.Write("{0}<{1} colspan=\"{2}\"{3}>", _indent, unit.TagName, unit.ColspanCount, attributes);
            }
            else
            {
                writer.Write("{0}<{1}{2}>", _indent, unit.TagName, attributes);
            }
        }
    }
}
