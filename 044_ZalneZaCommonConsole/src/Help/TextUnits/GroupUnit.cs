/*
 * A text unit with the Group flag, built from a group id's string form or from raw text.
 */
using ZalneZa.Common.Console.ConsoleTools.Help;

namespace ZalneZa.Common.Console.Help.TextUnits
{
	public sealed class GroupUnit : TextUnit
	{
		public GroupUnit(GroupId id)
			: base(FormattingFlags.Group, id.AsString)
		{ }

		public GroupUnit(string text)
			: base(FormattingFlags.Group, text)
		{ }
	}
}
