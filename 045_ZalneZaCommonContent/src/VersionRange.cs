using System;

namespace ZalneZa.Common.Content
{
  /// <summary>
  /// The application version a package depends on: an explicit version such as "2.1", or a range
  /// such as "2.*" that takes every version beginning with the parts before the star.
  /// </summary>
  public sealed class VersionRange
  {
    private readonly string _text;

    public VersionRange(string text)
    {
      _text = text;
    }

    public VersionRange(Version version)
      : this(version.ToString())
    {
    }

    /// <summary>An explicit version, not a range ending in ".*".</summary>
    public bool IsExplicit
    {
      get { return !_text.EndsWith("*"); }
    }

    /// <summary>
    /// Compares part by part; a range compares only the parts before its star, so "2.1.5" equals
    /// "2.*" and "2.1" is below "2.1.1".
    /// </summary>
    private static int Compare(VersionRange a, VersionRange b)
    {
      string[] x = a._text.TrimEnd('*', '.').Split('.');
      string[] y = b._text.TrimEnd('*', '.').Split('.');
      int count = Math.Max(x.Length, y.Length);
      if (!a.IsExplicit) count = Math.Min(count, x.Length);
      if (!b.IsExplicit) count = Math.Min(count, y.Length);
      for (int i = 0; i < count; i++)
      {
        int xi = i < x.Length ? int.Parse(x[i]) : 0;
        int yi = i < y.Length ? int.Parse(y[i]) : 0;
        if (xi != yi)
          return xi.CompareTo(yi);
      }
      return 0;
    }

    public static bool operator <(VersionRange a, VersionRange b) { return Compare(a, b) < 0; }
    public static bool operator >(VersionRange a, VersionRange b) { return Compare(a, b) > 0; }
    public static bool operator <=(VersionRange a, VersionRange b) { return Compare(a, b) <= 0; }
    public static bool operator >=(VersionRange a, VersionRange b) { return Compare(a, b) >= 0; }

    /// <summary>Parses a version range; returns null when the text is none.</summary>
    public static VersionRange TryParse(string text)
    {
      if (string.IsNullOrWhiteSpace(text))
        return null;

      text = text.Trim();
      var version = text.EndsWith(".*") ? text.Substring(0, text.Length - 2) : text;
      Version parsed;
      int major;
      if (Version.TryParse(version, out parsed) || (version != text && int.TryParse(version, out major) && major >= 0))
        return new VersionRange(text);

      return null;
    }

    public override string ToString()
    {
      return _text;
    }
  }
}
