/*
 * Renders help as plain console text, colouring each unit by its formatting flag and laying out
 * tables as padded columns with optional ASCII borders. Each public entry point gets a list of
 * text units from PlainTextBuilder, CommonBuilder or literal arrays, and hands it to Write over a
 * ConsoleColorAdapter. Write walks the units once and keeps table state in locals. At each table
 * start, ParseTable scans ahead so column widths are known before the first row is printed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using ZalneZa.Common.Console.ConsoleTools;
using ZalneZa.Common.Console.Help.Builders;
using ZalneZa.Common.Console.Help.TextUnits;
using ZalneZa.Common.Console.Help.Writers;

namespace ZalneZa.Common.Console.Help.Formatters
{
	internal class PlainTextFormatter : IFormatter, IDisposable
	{
		/// <summary>
		/// Spaces per indentation level: an IndentUnit of 2 becomes 8 spaces, and border lines are
		/// shifted the same way.
		/// </summary>
		private const int IndentWidth = 4;
		/// <summary>
		/// Space kept between columns. In bordered tables it matches the three-character " | "
		/// written after each cell; in borderless ones it is added to every column width.
		/// </summary>
		private const int ColumnSeparatorWidth = 3;

		private readonly IDocumentBuilder _builder;


		internal PlainTextFormatter()
		{
			_builder = new PlainTextBuilder();
		}

		/// <summary>
		/// Writes help for each job, group by group in the order GroupsOrganizer yields them,
		/// building every document against the same argument provider.
		/// </summary>
		public void Jobs(IWriter writer, IJobProvider jobProvider, IArgumentProvider argumentProvider)
		{
			var colorWriter = new ConsoleColorAdapter(writer);
			var organizer = new ConsoleTools.Help.GroupsOrganizer(jobProvider);

			foreach (ConsoleTools.Help.Group group in organizer)
			{
				foreach (Job job in group.Jobs)
				{
					IJobDocument document = job.BuildHelp(argumentProvider);
					IReadOnlyList<TextUnit> units = _builder.Job(document);
					Write(colorWriter, units);
				}
			}
		}

		public void Job(IWriter writer, Job job, IArgumentProvider argumentProvider)
		{
			var colorWriter = new ConsoleColorAdapter(writer);
			IJobDocument document = job.BuildHelp(argumentProvider);
			IReadOnlyList<TextUnit> units = _builder.Job(document);
			Write(colorWriter, units);
		}

		public void Usage(IWriter writer, IJobProvider jobProvider)
		{
			var colorWriter = new ConsoleColorAdapter(writer);
			IReadOnlyList<TextUnit> units = _builder.Usage(jobProvider);
			Write(colorWriter, units);
		}

		public void SupportedJobs(IWriter writer, IJobProvider jobProvider)
		{
			var colorWriter = new ConsoleColorAdapter(writer);
			IReadOnlyList<TextUnit> units = _builder.SupportedJobs(jobProvider);
			Write(colorWriter, units);
		}

		public void NoSuchJob(IWriter writer, string jobName, IJobProvider jobProvider)
		{
			var colorWriter = new ConsoleColorAdapter(writer);

			// The unknown name is written as a JobUnit so it gets the job colour; Count()
			// enumerates the provider to give the total.
			Write(colorWriter, new TextUnit[]
			{
				new TextUnit("'"),
				new JobUnit(jobName),
				new TextUnit("' is unknown job. Try one of following {0} jobs:", jobProvider.Count())
			});
			Write(colorWriter, new TextUnit[] { ControlUnit.BreakLine });

			var builder = new CommonBuilder();
			using (builder.Table(3, false))
			{
				// Jobs are sorted by group then id. The enumerator advances up to three times per
				// row, so each row takes three consecutive jobs and the last may hold fewer: seven
				// jobs give rows of 3, 3 and 1.
				IEnumerator<Job> jobs = jobProvider.OrderBy(job => job, new Comparer()).GetEnumerator();
				while (jobs.MoveNext())
				{
					using (builder.TableRow())
					{
						builder.TableData(jobs.Current.Id.AsString);

						if (jobs.MoveNext())
							builder.TableData(jobs.Current.Id.AsString);

						if (jobs.MoveNext())
							builder.TableData(jobs.Current.Id.AsString);
					}
				}
			}

			Write(colorWriter, builder.Units);
			Write(colorWriter, new TextUnit[]
			{
				ControlUnit.BreakLine,
				new TextUnit("Note that job-names are{0} case-sensitive", JobId.IgnoreCase ? " NOT" : string.Empty),
				ControlUnit.BreakLine
			});
		}

		public void Write(IWriter writer, IReadOnlyList<TextUnit> units)
		{
			var colorWriter = writer as ConsoleColorAdapter ?? new ConsoleColorAdapter(writer);

			int[] maxColWidth = null;
			int columnIndex = -1;
			bool showBorder = false;
			int tableIndentation = 0;
			int unitIndex = -1;
			bool rowEnded = false;
			bool headerRow = false;
			TableCellBeginUnit currentCell = null;

			foreach (TextUnit unit in units)
			{
				unitIndex++;

				ConsoleColor? foreColor = null;
				switch (unit.Flags)
				{
					case FormattingFlags.Job:
						foreColor = ConsoleColor.DarkGreen;
						break;

					case FormattingFlags.Argument:
						foreColor = ConsoleColor.DarkCyan;
						break;

					case FormattingFlags.Example:
						foreColor = ConsoleColor.DarkYellow;
						break;

					case FormattingFlags.Group:
						foreColor = ConsoleColor.DarkGray;
						break;

					case FormattingFlags.Highlight:
						foreColor = ConsoleColor.White;
						break;
				}

				switch (unit.Type)
				{
					case UnitType.BreakLine:
						colorWriter.WriteLine();
						break;

					case UnitType.Indentation:
						colorWriter.Write(new string(' ', unit.Cast<IndentUnit>().Indentation * IndentWidth));
						break;

					case UnitType.TableBegin:
						var tableBegin = unit.Cast<TableBeginUnit>();
						showBorder = tableBegin.ShowBorder;
						maxColWidth = new int[tableBegin.ColumnsCount];
						// Fills maxColWidth with the longest text per column before any row is
						// printed.
						ParseTable(units, unitIndex, ref maxColWidth);

						if (showBorder)
						{
							// The border indent comes from the first IndentUnit at or after the
							// table start, or 0 if none follows.
							tableIndentation = GetCurrentIndentation(units, unitIndex);
							colorWriter.WriteLine(GetTableBorderLine(tableIndentation, maxColWidth));
						}
						else
						{
							// Without a border, padding alone separates columns: widths [5, 8]
							// become [8, 11].
							for (int i = 0; i < maxColWidth.Length; i++)
								maxColWidth[i] += ColumnSeparatorWidth;
						}
						break;

					case UnitType.TableEnd:
						if (showBorder)
							colorWriter.WriteLine(GetTableBorderLine(tableIndentation, maxColWidth));
						showBorder = false;
						break;

					case UnitType.TableRowBegin:
						if (showBorder)
							colorWriter.Write("| ");
						columnIndex = -1;
						rowEnded = false;
						break;

					case UnitType.TableRowEnd:
						// rowEnded keeps repeated row-end units from writing more than one
						// newline. A row with any header cell gets a border line under it when the
						// table is bordered.
						if (!rowEnded)
						{
							colorWriter.WriteLine();
							if (headerRow)
							{
								if (showBorder)
									colorWriter.WriteLine(GetTableBorderLine(tableIndentation, maxColWidth));
								headerRow = false;
							}
							rowEnded = true;
						}
						columnIndex = -1;
						break;

					case UnitType.TableDataBegin:
						currentCell = unit.Cast<TableCellBeginUnit>();
						columnIndex++;
						break;

					case UnitType.TableDataEnd:
						currentCell = null;
						break;

					case UnitType.TableHeaderBegin:
						currentCell = unit.Cast<TableCellBeginUnit>();
						columnIndex++;
						headerRow = true;
						break;

					case UnitType.TableHeaderEnd:
						currentCell = null;
						break;

					default:
						colorWriter.ForeColor = foreColor;
						if (currentCell != null)
						{
							// Text is padded to its column's width, widened for a colspan by each
							// following column plus the separator: widths [5, 8] with colspan 2
							// give 5 + 8 + 3 = 16.
							int width = maxColWidth[columnIndex];
							for (int i = 1; i < currentCell.ColspanCount; i++)
								width += maxColWidth[columnIndex + i] + ColumnSeparatorWidth;

							colorWriter.Write(unit.Text.PadRight(width));

							if (showBorder)
								colorWriter.Write(" | ");
						}
						else
						{
							colorWriter.Write(unit.Text);
						}
						break;
				}
			}
		}

		public void Dispose()
		{ }

		/// <summary>
		/// Takes each column's longest Text unit up to the first TableEnd, restarting the column
		/// index at every row boundary. A spanning cell's text counts only toward its first column.
		/// Widths stay untouched if the index is past the list or not at a TableBegin.
		/// </summary>
		private void ParseTable(IReadOnlyList<TextUnit> units, int tableBeginIndex, ref int[] maxColWidth)
		{
			if (units.Count <= tableBeginIndex || units[tableBeginIndex].Type != UnitType.TableBegin)
				return;

			int columnIndex = -1;
			for (int i = tableBeginIndex + 1; i < units.Count; i++)
			{
				TextUnit unit = units[i];
				switch (unit.Type)
				{
					case UnitType.TableHeaderBegin:
					case UnitType.TableDataBegin:
						columnIndex++;
						break;

					case UnitType.TableRowBegin:
					case UnitType.TableRowEnd:
						columnIndex = -1;
						break;

					case UnitType.TableEnd:
						return;

					case UnitType.Text:
						maxColWidth[columnIndex] = Math.Max(maxColWidth[columnIndex], unit.Text.Length);
						break;
				}
			}
		}

		/// <summary>
		/// Returns the level of the first IndentUnit from currentIndex onward, or 0 when none
		/// follows.
		/// </summary>
		private int GetCurrentIndentation(IReadOnlyList<TextUnit> units, int currentIndex)
		{
			int indentation = 0;
			for (int i = currentIndex; i < units.Count; i++)
			{
				TextUnit unit = units[i];
				if (unit.Type == UnitType.Indentation)
				{
					indentation = unit.Cast<IndentUnit>().Indentation;
					break;
				}
			}

			return indentation;
		}

		/// <summary>
		/// Widths [5, 8] give 13 + 2 * 3 - 1 = 18 dashes between the two '+' signs. The
		/// 20-character line then ends under the last '|' of "| xxxxx | xxxxxxxx | ".
		/// </summary>
		private static string GetTableBorderLine(int tableIndentation, int[] maxColWidth)
		{
			var line = new StringBuilder();
			line.Append(new string(' ', tableIndentation * IndentWidth));
			line.Append("+");
			line.Append(new string('-', maxColWidth.Sum() + maxColWidth.Length * ColumnSeparatorWidth - 1));
			line.Append("+");
			return line.ToString();
		}


		/// <summary>
		/// Puts null first, then orders by group name and then id, both compared case-insensitively
		/// under the invariant culture.
		/// </summary>
		private sealed class Comparer : IComparer<Job>
		{
			public int Compare(Job x, Job y)
			{
				if (x == null && y == null)
					return 0;

				if (x == null)
					return -1;

				if (y == null)
					return 1;

				int ret = string.Compare(x.Group.AsString, y.Group.AsString, StringComparison.InvariantCultureIgnoreCase);
				if (ret == 0)
					ret = string.Compare(x.Id.AsString, y.Id.AsString, StringComparison.InvariantCultureIgnoreCase);

				return ret;
			}
		}
	}
}
