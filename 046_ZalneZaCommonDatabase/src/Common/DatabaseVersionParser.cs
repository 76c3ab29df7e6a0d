/*
 * Pulls a dotted version number out of free text such as a server banner. A regex finds two to
 * five parts of one to three digits, and the captured parts are joined back with dots. TryGet
 * returns false instead of throwing when the text has no version or is null.
 */
namespace ZalneZa.Common.Database.Common
{
	using System.Text;
	using System.Text.RegularExpressions;

	public sealed class DatabaseVersionParser
	{
		private const string GroupMaj = "maj";
		private const string GroupMin = "min";
		private const string GroupRev = "rev";
		private const string GroupBld = "bld";
		private const string GroupSub = "sub";
		private const string Digit = @"\d{1,3}";
		private readonly Regex _versionRegex;

		public DatabaseVersionParser()
		{
			// The lazy prefix skips leading text. For example, "Server 15.0.2000" gives maj 15,
			// min 0 and rev 2000, where 2000 matches as one word character plus three digits, and
			// the result is 15.0.2000.
			var pattern = string.Format(@"^(.*?){0}\.{1}(\.{2})?(\.{3})?(\.{4})?.*?", CreateDigitGroup(GroupMaj), CreateDigitGroup(GroupMin), CreateDigitGroup(GroupRev), CreateDigitGroup(GroupBld), CreateDigitGroup(GroupSub));

			_versionRegex = new Regex(pattern);
		}

		public bool TryGet(string text, out string version)
		{
			try
			{
				// If the regex does not match, there is no version and the result is null, which
				// means failure.
				var match = _versionRegex.Match(text);
				version = match.Success ? MatchToString(match) : null;
			}
			catch
			{
				// Ignore all exceptions which could arise from parsing string or text for example is null
				version = null;
			}
			return version != null;
		}

		private static string CreateDigitGroup(string groupName)
		{
			// The optional word character on each side of the digits lets parts such as 10a or
			// 2000 match.
			var group = string.Format(@"(?<{0}>[^\W]?{1}[^\W]?)", groupName, Digit);
			return group;
		}

		private static string MatchToString(Match match)
		{
			var maj = match.Groups[GroupMaj].Value;
			var min = match.Groups[GroupMin].Value;
			var rev = match.Groups[GroupRev].Value;
			var bld = match.Groups[GroupBld].Value;
			var sub = match.Groups[GroupSub].Value;

			var sb = new StringBuilder();
			Append(maj, sb);
			Append(min, sb);
			Append(rev, sb);
			Append(bld, sb);
			Append(sub, sb);
			var result = sb.ToString();
			return result;
		}

		private static void Append(string str, StringBuilder sb)
		{
			// Empty optional groups are skipped, so no stray dots appear.
			if (!string.IsNullOrWhiteSpace(str))
			{
				if (sb.Length != 0)
				{
					sb.Append(".");
				}
				sb.Append(str);
			}
		}
	}
}
