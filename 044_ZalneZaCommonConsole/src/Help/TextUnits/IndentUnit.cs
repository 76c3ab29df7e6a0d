/*
 * A unit that carries an indentation level instead of text; the plain-text formatter writes four
 * spaces per level. Shared instances cover levels one to three, and the debugger display shows
 * type, level and flags.
 */
using System.Diagnostics;

namespace ZalneZa.Common.Console.Help.TextUnits
{
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	public sealed class IndentUnit : TextUnit
	{
		public static readonly IndentUnit One = new IndentUnit(1);
		public static readonly IndentUnit Two = new IndentUnit(2);
		public static readonly IndentUnit Three = new IndentUnit(3);


		private readonly int _indentation;

		public IndentUnit(int indentation)
			: base(UnitType.Indentation)
		{
			_indentation = indentation;
		}

		public int Indentation
		{
			get { return _indentation; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string DebuggerDisplay
		{
			get { return string.Format("{0}({1}), Flags = {2}", Type, _indentation, Flags); }
		}
	}
}
