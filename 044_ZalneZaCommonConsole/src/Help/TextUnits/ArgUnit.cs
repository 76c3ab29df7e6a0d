namespace ZalneZa.Common.Console.Help.TextUnits
{
	/// <summary>
	/// Text unit shown in the argument style.
	/// </summary>
	public sealed class ArgUnit : TextUnit
	{
		public ArgUnit(string text)
			: base(FormattingFlags.Argument, text)
		{ }

		public ArgUnit(ArgId id, bool toUpper = false)
			: base(FormattingFlags.Argument, toUpper ? id.AsString.ToUpper() : id.AsString)
		{ }

		public ArgUnit(string format, params object[] args)
			: base(FormattingFlags.Argument, format, args)
		{ }
	}
}
