/*
 * A text unit with the Job flag, built from raw text, a format string, or a JobId's string form.
 * The JobId form is optionally upper-cased by current-culture rules.
 */
using ZalneZa.Common.Console.ConsoleTools;

namespace ZalneZa.Common.Console.Help.TextUnits
{
	public sealed class JobUnit : TextUnit
	{
		public JobUnit(string text) 
			: base(FormattingFlags.Job, text)
		{ }

		public JobUnit(JobId id, bool toUpper = false)
			: base(FormattingFlags.Job, toUpper ? id.AsString.ToUpper() : id.AsString)
		{ }
		
		public JobUnit(string format, params object[] args)
			: base(FormattingFlags.Job, format, args)
		{ }
	}
}
