/*
 * Extracts a dotted version number from free text. The constructor builds one regex with five
 * named digit groups; TryGet matches the text and MatchToString joins the groups that matched with
 * dots. A failed match or any exception gives false and a null version.
 */
using System.Text;
using System.Text.RegularExpressions;

namespace ZalneZa.Database.Oracle
{
    internal sealed class OracleVersionParser
    {
        #region Private constants

        private const string GroupMaj = "maj";
        private const string GroupMin = "min";
        private const string GroupRev = "rev";
        private const string GroupBld = "bld";
        private const string GroupSub = "sub";
        /// <summary>
        /// One to three digits; CreateDigitGroup allows one optional word character on either side.
        /// </summary>
        private const string Digit    = @"\d{1,3}";

        #endregion

        #region Private fields

        private readonly Regex _versionRegex;

        #endregion

        #region Public members

        public OracleVersionParser()
        {
            // Major and minor are required and the lazy prefix skips leading text. For "Release
            // 11.2.0.4.0 Production" this gives 11, 2, 0, 4 and 0.
            var pattern = string.Format(@"^(.*?){0}\.{1}(\.{2})?(\.{3})?(\.{4})?.*?",
                CreateDigitGroup(GroupMaj),
                CreateDigitGroup(GroupMin),
                CreateDigitGroup(GroupRev),
                CreateDigitGroup(GroupBld),
                CreateDigitGroup(GroupSub));

            _versionRegex = new Regex(pattern);
        }

        public bool TryGet(string text, out string version)
        {
            try
            {
                var match = _versionRegex.Match(text);
                // Regex.Match throws on null text, so null input ends in the catch and returns
                // false.
                version = match.Success ? MatchToString(match) : null;
            }
            catch
            {
                version = null;
            }

            return version != null;
        }

        #endregion

        #region Private members

        private static string CreateDigitGroup(string groupName)
        {
            var groupPattern = string.Format(@"(?<{0}>[^\W]?{1}[^\W]?)", groupName, Digit);
            return groupPattern;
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
            
            var version = sb.ToString();

            return version;
        }

        private static void Append(string str, StringBuilder sb)
        {
            // Optional groups that did not match have an empty Value and are skipped, so "12.1"
            // stays "12.1" with no trailing dots.
            if (!string.IsNullOrWhiteSpace(str))
            {
                if (sb.Length > 0)
                {
                    sb.Append(".");
                }
                sb.Append(str);
            }
        }

        #endregion
    }
}
