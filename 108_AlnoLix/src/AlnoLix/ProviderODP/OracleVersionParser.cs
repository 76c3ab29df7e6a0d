/*
 * Extracts a dotted version number from free text such as an Oracle banner. The constructor builds
 * one regex with a required major and minor component and up to three optional ones. TryGet runs
 * the regex and joins the non-empty groups with dots. It returns false only when matching or
 * joining throws, such as for null text; text with no version gives true and an empty string.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Text.RegularExpressions;

namespace AlnoLix.ProviderODP
{
  /// <summary>
  /// Oracle database server version parser
  /// </summary>
  internal sealed class OracleVersionParser
  {
    private const string GROUP_MAJ = "maj";
    private const string GROUP_MIN = "min";
    private const string GROUP_REV = "rev";
    private const string GROUP_BLD = "bld";
    private const string GROUP_SUB = "sub";

    private const string DIGIT = @"\d{1,3}";

		private readonly Regex versionRegex;

    public OracleVersionParser()
    {
      // A lazy prefix is followed by major and minor with a dot between them, then revision, build
      // and sub, each optional and dot-prefixed. For 'Release 11.2.0.4.0 - 64bit', the groups take
      // 11, 2, 0, 4 and 0.
      var regexStr = string.Format("^(.*?){0}\\.{1}(\\.{2})?(\\.{3})?(\\.{4})?.*?", CreateDigitGroup(GROUP_MAJ), CreateDigitGroup(GROUP_MIN), CreateDigitGroup(GROUP_REV), CreateDigitGroup(GROUP_BLD), CreateDigitGroup(GROUP_SUB));
			versionRegex = new Regex(regexStr);
    }

    public bool TryGet(string text, out string version)
    {
      try
      {
        version = MatchToString(versionRegex.Match(text));
      }
      catch
      {
        version = null;
      }

      return version != null;
    }

    private static string CreateDigitGroup(string groupName)
    {
      // [^\W] is any word character, so each component may carry one extra letter, digit or
      // underscore on either side of its digits.
      var str = string.Format(@"(?<{0}>[^\W]?{1}[^\W]?)", groupName, DIGIT);

      return str;
    }

    [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.Text.StringBuilder.Append(System.String)")]
    private static string MatchToString(Match match)
    {
      var maj = match.Groups[GROUP_MAJ].Value;
      var min = match.Groups[GROUP_MIN].Value;
      var rev = match.Groups[GROUP_REV].Value;
      var bld = match.Groups[GROUP_BLD].Value;
      var sub = match.Groups[GROUP_SUB].Value;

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
      // Optional groups that did not take part are skipped, so '10.2' yields '10.2' with no
      // trailing dots.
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
