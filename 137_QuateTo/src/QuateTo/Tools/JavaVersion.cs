/*
 * Interprets a Java version string such as "1.6.0_14": the prefix gives a major version of 1.4,
 * 1.5 or 1.6, and the number after the underscore gives the revision.
 */
namespace QuateTo.Tools
{
  public class JavaVersion
  {
    public enum JavaMajorVersion
    {
      /// <summary>
      /// Unknown comes first, so it ranks lowest against the real majors when versions are
      /// compared.
      /// </summary>
      Unknown,
      Java_1_4,
      Java_1_5,
      Java_1_6
    }

    private string fullVersion;

    public JavaVersion(string _fullVersion)
    {
      fullVersion = _fullVersion;
    }

    public JavaMajorVersion MajorVersion
    {
      get
      {
        var retval = JavaMajorVersion.Unknown;
        // Any other prefix, such as "1.7.0", gives Unknown.
        if (fullVersion.StartsWith("1.4"))
        {
          retval = JavaMajorVersion.Java_1_4;
        }
        else if (fullVersion.StartsWith("1.5"))
        {
          retval = JavaMajorVersion.Java_1_5;
        }
        else if (fullVersion.StartsWith("1.6"))
        {
          retval = JavaMajorVersion.Java_1_6;
        }
        return retval;
      }
    }

    public string FullVersion
    {
      get { return fullVersion; }
    }

    public string MajorVersionString
    {
      get
      {
        int position = fullVersion.IndexOf('_');
        if (position == -1)
        {
          return fullVersion;
        }
        else
        {
          return fullVersion.Substring(0, position);
        }
      }
    }

    public int SpecificVersion
    {
      get
      {
        int position = fullVersion.IndexOf('_');
        // Without an underscore, or with a non-numeric tail, the revision is -1; "1.6.0_14" gives
        // 14.
        if (position == -1) return -1;
        int version;
        if (int.TryParse(fullVersion.Substring(position + 1), out version))
        {
          return version;
        }
        return -1;
      }
    }

    public override string ToString()
    {
      return string.Format("Java {0} (Revision {1})", MajorVersion, SpecificVersion);
    }
  }
}
