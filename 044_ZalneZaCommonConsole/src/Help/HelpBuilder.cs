using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Text;
using ZalneZa.Common.Console.Help.TextUnits;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Console.Help
{
	/// <summary>
	/// Provides help text building services.
	/// </summary>
	[Obsolete]
	public class HelpBuilder
	{
		/// <summary>
		/// The <see cref="ConsoleColor"/> that is to be used for argument names.
		/// </summary>
		public const ConsoleColor ArgumentColor = ConsoleColor.White;

		/// <summary>
		/// The <see cref="ConsoleColor"/> that is to be used for job names.
		/// </summary>
		public const ConsoleColor JobColor = ConsoleColor.White;

		/// <summary>
		/// The <see cref="ConsoleColor"/> that is to be used as example fore-color.
		/// </summary>
		public const ConsoleColor ExampleForeColor = ConsoleColor.DarkYellow;

		/// <summary>
		/// Collection of built texts.
		/// </summary>
		private readonly List<TextUnit> _units;

		/// <summary>
		/// The indentation level.
		/// </summary>
		private int _indentation;

		/// <summary>
		/// Initializes a new instance of the <see cref="HelpBuilder"/> class.
		/// </summary>
		public HelpBuilder()		
		{
			_units = new List<TextUnit>();
			_indentation = 0;
		}

		/// <summary>
		/// Appends the help-text buffer to console.
		/// </summary>
		public void ToConsole()
		{
			foreach (TextUnit unit in _units)
			{
				unit.WriteConsole();
			}
		}

		/// <summary>
		/// Appends the specified <paramref name="format"/> with arguments from <paramref name="args"/>.
		/// </summary>
		/// <param name="format">The format of text that is to be appended.</param>
		/// <param name="args">The arguments to be placed in content of <paramref name="format"/>.</param>
		public void Append(string format, params object[] args)
		{
			Append(new TextUnit(format, args));
		}

		[Obsolete]
		public void Append(ConsoleColor foreColor, string format, params object[] args)
		{
			// The text is formatted here, so braces in the arguments are not parsed again by the
			// unit.
			Append(new TextUnit(foreColor, String.Format(format, args)));
		}

		/// <summary>
		/// Appends a text that is represented by the specified <paramref name="unit"/>.
		/// </summary>
		/// <param name="unit">The unit.</param>
		public void Append(TextUnit unit)
		{
			_units.Add(unit);
		}

		/// <summary>
		/// Appends a new line.
		/// </summary>		
		public void AppendLine()
		{
			// Append raw line-break
			_units.Add(TextUnits.ControlUnit.BreakLine);
		}

		/// <summary>
		/// Appends a line that begins with indentation and ends with line-break.
		/// </summary>
		public void AppendLine(string format, params object[] args)
		{
			// Formatting happens here; a format string with no arguments still goes through
			// String.Format, so literal braces must be doubled.
			AppendLine(new TextUnit(String.Format(format, args)));
		}

		[Obsolete]
		public void AppendLine(ConsoleColor foreColor, string format, params object[] args)
		{
			AppendLine(new TextUnit(foreColor, format, args));
		}

		/// <summary>
		/// Appends a line that begins with indentation and ends with line-break.
		/// </summary>
		/// <param name="unit">The unit.</param>
		public void AppendLine(TextUnit unit)
		{
			// Indentation is a separate unit placed before the content and is omitted at level
			// zero.
			WriteIndentation();

			_units.Add(unit);
			_units.Add(TextUnits.ControlUnit.BreakLine);
		}

		/// <summary>
		/// Appends a line made of the specified <paramref name="units"/> that begins with indentation and ends with line-break.
		/// </summary>
		/// <param name="units">The units.</param>
		public void AppendLine(IEnumerable<TextUnit> units)
		{
			WriteIndentation();

			foreach (TextUnit unit in units)
			{
				_units.Add(unit);
			}

			_units.Add(TextUnits.ControlUnit.BreakLine);
		}

		/// <summary>
		/// Appends a line that begins with indentation and ends with line-break and indents 
		/// the text till the call of <see cref="Dispose"/>.
		/// </summary>
		/// <returns></returns>
		public IDisposable AppendPara(string format, params object[] args)
		{
			// With the parent marker scope
			AppendLine(format, args ?? new object[0]);
			// Indentation rises only after the heading line is written, so the heading stays at
			// the outer level and the following lines are indented.
			return AppendPara();
		}

		public IDisposable AppendPara(ConsoleColor foreColor, string format, params object[] args)
		{
			AppendLine(foreColor, format, args ?? new object[0]);
			return AppendPara();
		}

		/// <summary>
		/// Appends a line that begins with indentation and ends with line-break and indents 
		/// the text till the call of <see cref="Dispose"/>.
		/// </summary>
		/// <returns></returns>
		public IDisposable AppendPara(IEnumerable<TextUnit> units)
		{
			// First the parent
			WriteIndentation();

			foreach (TextUnit unit in units)
			{
				_units.Add(unit);
			}

			_units.Add(TextUnits.ControlUnit.BreakLine);

			// Then indented children
			return AppendPara();
		}

		/// <summary>
		/// Continues the to allow indentation that lasts until <see cref="Dispose"/> is called.
		/// </summary>
		/// <returns></returns>
		public IDisposable AppendPara()
		{
			// Each Para raises the level by one until disposed; undisposed scopes leave every
			// later line indented, and disposing twice lowers the level twice.
			return new Para(this);
		}

		/// <summary>
		/// Appends the begin command for table rows that last until <see cref="ColumnsEnd"/> is called.
		/// </summary>
		public void ColumnsBegin(int count)
		{
			// The column count is not stored; only a table-begin marker is recorded.
			_units.Add(new ControlUnit(UnitType.TableBegin));
		}

		/// <summary>
		/// Appends the header of the table row with specified <paramref name="headerTexts"/>.
		/// </summary>
		/// <param name="headerTexts">The header columns.</param>
		public void AppendHeader(TextUnit[] headerTexts)
		{
			_units.Add(TextUnits.ControlUnit.TableRowBegin);
			foreach (TextUnit text in headerTexts)
			{
				_units.Add(text);
			}
			_units.Add(TextUnits.ControlUnit.TableRowEnd);
		}

		/// <summary>
		/// Appends a row to the table with specified <paramref name="columnTexts"/>.
		/// </summary>
		/// <param name="columnTexts">The column contents.</param>
		public void AppendRow(string[] columnTexts)
		{
			AppendRow(columnTexts.Select(text => new TextUnit(text)).ToArray());
		}

		/// <summary>
		/// Appends a row to the table with specified <paramref name="columnTexts"/>.
		/// </summary>
		/// <param name="columnTexts">The column contents.</param>
		public void AppendRow(TextUnit[] columnTexts)
		{
			_units.Add(TextUnits.ControlUnit.TableRowBegin);
			foreach (TextUnit text in columnTexts)
			{
				_units.Add(text);
			}
			_units.Add(TextUnits.ControlUnit.TableRowEnd);
		}

		/// <summary>
		/// Appends the terminator command for table rows.		
		/// </summary>		
		public void ColumnsEnd()
		{
			_units.Add(TextUnits.ControlUnit.TableEnd);
		}

		/// <summary>
		/// Appends indentation only if it's required.
		/// </summary>
		private void WriteIndentation()
		{
			if (_indentation != 0)
			{
				_units.Add(new IndentUnit(_indentation));
			}
		}

		/// <summary>
		/// Gets the help-text in raw format.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			StringBuilder buffer = new StringBuilder();
			foreach (TextUnit unit in _units)
			{
				// Each unit's text is appended as it is.
				buffer.Append(unit.Text);
			}
			return buffer.ToString();
		}

		/// <summary>
		/// Provides indentation scope.
		/// </summary>
		private sealed class Para : IDisposable
		{
			/// <summary>
			/// The parent.
			/// </summary>
			private readonly HelpBuilder _parent;

			/// <summary>
			/// Initializes a new instance of the <see cref="Para"/> class.
			/// </summary>
			/// <param name="parent">The parent.</param>
			public Para(HelpBuilder parent)
			{
				_parent = parent;
				// Nesting adds up: two open scopes give level 2.
				parent._indentation++;
			}

			void IDisposable.Dispose()
			{
				_parent._indentation--;
			}
		}
	}
}
