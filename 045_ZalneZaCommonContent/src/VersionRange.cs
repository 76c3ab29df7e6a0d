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

    private VersionRange(string text)
    {
      _text = text;
    }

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
