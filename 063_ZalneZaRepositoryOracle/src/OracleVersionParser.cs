using System;
using System.Text;
using System.Text.RegularExpressions;


namespace ZalneZa.Repository.Oracle
{
    /// <summary>
    /// Parses the customer's Oracle database version using regex.
    /// It supports the new Oracle 18c sequence (e.g. releases 12.2.0.1.0 - FINAL RELEASE and 18.0.0.0.0 Production and Oracle 19c version 19.10.0.0.0).
    /// </summary>
    internal sealed class OracleVersionParser
    {
        /// <summary>
        /// Group names shared by the pattern built in the constructor and the lookups in
        /// MatchToString.
        /// </summary>
        private const string GROUP_MAJ = "maj";
        private const string GROUP_MIN = "min";
        private const string GROUP_REV = "rev";
        private const string GROUP_BLD = "bld";
        private const string GROUP_SUB = "sub";


        private const string DIGIT =
        "\\d{1,3}"  // Up to 3 digits/units per component.
        ;


        private readonly Regex versionRegex;

       
        public OracleVersionParser()
        {
            // Major and minor are required, the next three parts optional; the lazy prefix skips
            // leading text such as "Oracle Database 19c Enterprise Edition Release ". For example
            // "Release 19.10.0.0.0 Production" gives 19.10.0.0.0.
            string pattern = String.Format(
                "^(.*?){0}\\.{1}(\\.{2})?(\\.{3})?(\\.{4})?.*?",
                CreateDigitGroup(GROUP_MAJ),
                CreateDigitGroup(GROUP_MIN),
                CreateDigitGroup(GROUP_REV),
                CreateDigitGroup(GROUP_BLD),
                CreateDigitGroup(GROUP_SUB)
                );


            versionRegex = new Regex(pattern);
        }


        /// <summary>
        /// Attempts to return the database version as string/text. It searches within the <paramref name="text"/>
        /// for a pattern like: 11.2.0.1.0. Then, only the found version pattern is returned.
        /// </summary>
        /// <param name="text">The text that presumably would contain the version.</param>
        /// <param name="version">The found version if any could be extracted from the <paramref name="text"/>.</param>
        /// <returns>true if a version could be extracted otherwise false.</returns>
        public bool TryGet(string text, out string version)
        {
            // A null text makes Match throw; the catch turns this into a false result instead.
            try
            {
                version = MatchToString(versionRegex.Match(text));
            }
            catch
            {
                version = null;
            }

            // A failed match leaves every group empty, so MatchToString returns null and this
            // reports false.
            return version != null;
        }


        /// <summary>
        /// Creates a regex pattern - a group.
        /// </summary>
        /// <param name="groupName">The name of the group.</param>
        /// <returns>The pattern for the given group <paramref name="groupName"/>.</returns>
        private static string CreateDigitGroup(string groupName)
        {
            // Each part may have one word character on either side of the digits, so text such as
            // "2c" still matches as a part.
            string pattern = String.Format(@"(?<{0}>[^\W]?{1}[^\W]?)", groupName, DIGIT);
            return pattern;
        }

        /// <summary>
        /// Takes the found version units and creates a version e.g. 11.2.0.1.0.
        /// </summary>
        /// <param name="match">The found version unit groups</param>
        /// <returns>If any units are found the version otherwise null.</returns>
        private static string MatchToString(Match match)
        {
            string maj = match.Groups[GROUP_MAJ].Value;
            string min = match.Groups[GROUP_MIN].Value;
            string rev = match.Groups[GROUP_REV].Value;
            string bld = match.Groups[GROUP_BLD].Value;
            string sub = match.Groups[GROUP_SUB].Value;


            StringBuilder sb = new StringBuilder();

            Append(maj, sb);
            Append(min, sb);
            Append(rev, sb);
            Append(bld, sb);
            Append(sub, sb);


            // Null rather than an empty string, so TryGet can tell that nothing was found.
            string version = sb.Length > 0 ? sb.ToString() : null;
            return version;
        }

        /// <summary>
        /// Appends each unit to the sb, prefixed with a dot sign, for visual purposes.
        /// </summary>
        /// <param name="str">The string that needs to be appended <paramref name="sb"/>.</param>
        /// <param name="sb">The string builder which concatenates versions.</param>
        private static void Append(string str, StringBuilder sb)
        {
            // Groups that did not match are empty and are skipped without adding a dot.
            if (!String.IsNullOrWhiteSpace(str))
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
