/*
 * Pulls a dotted version number out of free text with a regex built once in the constructor. The
 * regex needs a major and a minor component and allows up to three more, each 1 to 3 digits.
 * TryGet runs the match, and MatchToString joins the components that matched with dots.
 */
using System.Text.RegularExpressions;
using System.Text;

namespace AlnoLix.ProviderODP
{
    /// <summary>
    /// Parse Oracle client version.
    /// Assumes version contained in text. Extracts digits.
    /// Sample: Oracle client 10.2.0.5 Oracle10.dll 10.2.0.5 9.19.0.0 Oracle10.dll
    /// Oracle Client 11.2.0.3 See ORACLE_HOME\inventory\ActiveXInstall for full info.
    /// </summary>
    internal class OracleVersionParser
    {
        private const string GROUP_MAJ = "maj";
        private const string GROUP_MIN = "min";
        private const string GROUP_REV = "rev";
        private const string GROUP_BLD = "bld";
        private const string GROUP_SUB = "sub";

        /// <summary>
        /// Each version component has 1 to 3 digits.
        /// </summary>
        private const string DIGIT = @"\d{1,3}";

        private readonly Regex versionRegex = null;

        public OracleVersionParser()
        {
            string regex1 = string.Format(@"^(.*?){0}\.{1}(\.{2})?(\.{3})?(\.{4})?.*?",
                CreateDigitGroup(GROUP_MAJ),
                CreateDigitGroup(GROUP_MIN),
                CreateDigitGroup(GROUP_REV),
                CreateDigitGroup(GROUP_BLD),
                CreateDigitGroup(GROUP_SUB));
            versionRegex = new Regex(regex1);
        }

        /// <summary>
        /// Returns false with a null version when the text holds no version or matching throws.
        /// </summary>
        public bool TryGet(string text, out string version)
        {
            try
            {
                // A null text makes Match throw, and the catch turns that into false.
                Match match = versionRegex.Match(text);
                version = match.Success ? MatchToString(match) : null;
            }
            catch
            {
                version = null;
            }

            // A successful match always has non-empty major and minor parts, so success never
            // yields an empty string.
            return version != null;
        }

        private static string CreateDigitGroup(string groupName)
        {
            // [^\W] matches one word character, so a single letter, digit or underscore is allowed
            // on either side of the digits and is kept in that component.
            string group = string.Format(@"(?<{0}>[^\W]?{1}[^\W]?)", groupName, DIGIT);
            return group;
        }

        /// <summary>
        /// Creates dot joined string from match.
        /// </summary>
        private static string MatchToString(Match match)
        {
            string maj = match.Groups[GROUP_MAJ].Value;
            string min = match.Groups[GROUP_MIN].Value;
            string rev = match.Groups[GROUP_REV].Value;
            string bld = match.Groups[GROUP_BLD].Value;
            string sub = match.Groups[GROUP_SUB].Value;
            StringBuilder stringBuilder = new StringBuilder();
            Append(maj, stringBuilder);
            Append(min, stringBuilder);
            Append(rev, stringBuilder);
            Append(bld, stringBuilder);
            Append(sub, stringBuilder);
            string text = stringBuilder.ToString();
            return text;
        }

        private static void Append(string str, StringBuilder sb)
        {
            // Optional groups that did not take part have an empty Value and are skipped, so no
            // empty parts appear between dots.
            if (!string.IsNullOrWhiteSpace(str))
            {
                if (sb.Length > 0)
                {
                    sb.Append(".");
                }
                sb.Append(str);
            }
        }
    }
}
