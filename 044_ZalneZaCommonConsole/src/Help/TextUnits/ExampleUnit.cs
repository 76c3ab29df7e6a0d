namespace ZalneZa.Common.Console.Help.TextUnits
{
	/// <summary>
	/// Text unit shown in the example style.
	/// </summary>
	public sealed class ExampleUnit : TextUnit
	{
		public ExampleUnit(string text)
			: base(FormattingFlags.Example, text)
		{ }

		public ExampleUnit(string format, params object[] args)
			: base(FormattingFlags.Example, format, args)
		{ }
	}
}
