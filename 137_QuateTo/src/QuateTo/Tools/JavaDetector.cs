/*
 * Finds Java runtimes installed on the machine through the local-machine registry and picks one
 * for an application. The constructor walks each runtime version key and keeps only those whose
 * home directory and runtime library file both exist. It stores them in a list that the class
 * enumerates. GetDefaultVersion chooses from that list: a version override stored under the
 * application's key name comes first, then the application's preferred major and revision, then
 * the newest match.
 */
using System.IO;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Win32;
using System;

namespace QuateTo.Tools
{
  public class JavaDetector : IEnumerable<JavaVersionDescriptor>
  {
    private List<JavaVersionDescriptor> versions;
    private string regpath = @"SOFTWARE\Dorveren\PM\Common\JRE Versions";
    private JavaVersion.JavaMajorVersion appPreferedVersion;
    private int appPreferedSpecificVersion;
    private string appKeyName;

    public JavaDetector(JavaVersion.JavaMajorVersion _appPreferedVersion, int _appPreferedSpecificVersion, string _appKeyName)
    {
      appPreferedSpecificVersion = _appPreferedSpecificVersion;
      appPreferedVersion = _appPreferedVersion;
      appKeyName = _appKeyName;
      var keyValue = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\JavaSoft\Java Runtime Environment");
      versions = new List<JavaVersionDescriptor>();
      if (keyValue != null)
      {
        foreach (var subkey in keyValue.GetSubKeyNames())
        {
          var subKey = keyValue.OpenSubKey(subkey);
          // Only version keys that themselves hold subkeys reach Detect; the rest are closed
          // unread.
          if (subKey.SubKeyCount > 0)
          {
            Detect(subkey,
              (string)subKey.GetValue("JavaHome", string.Empty),
              (string)subKey.GetValue("RuntimeLib", string.Empty));
          }
          subKey.Close();
        }
        keyValue.Close();
      }
    }

    public JavaVersion OverridenVersion
    {
      get
      {
        string ver = null;
        // The override is read afresh on each get; a missing key or value gives null.
        var subKey = Registry.LocalMachine.OpenSubKey(regpath);
        if (subKey != null)
        {
          ver = (string)subKey.GetValue(appKeyName, null);
          subKey.Close();
        }
        if (ver == null) return null;
        return new JavaVersion(ver);
      }
      set
      {
        var ver = value.FullVersion;
        // Opened writable; when the key is absent nothing is stored.
        var subKey = Registry.LocalMachine.OpenSubKey(regpath, true);
        if (subKey != null)
        {
          subKey.SetValue(appKeyName, ver);
          subKey.Close();
        }
      }
    }

    public JavaVersionDescriptor GetDefaultVersion()
    {
      return GetDefaultVersion(JavaVersion.JavaMajorVersion.Unknown);
    }

    public JavaVersionDescriptor GetDefaultVersion(JavaVersion.JavaMajorVersion requiredMajor)
    {
      JavaVersion.JavaMajorVersion major = JavaVersion.JavaMajorVersion.Unknown;
      JavaVersionDescriptor versionToReturn = null;
      JavaVersionDescriptor lastVersion = null;
      var ov = OverridenVersion;
      foreach (var desc in versions)
      {
        var ver = desc.Version;
        if (ov != null)
        {
          // An override match returns at once, ahead of a preferred version even if that appeared
          // earlier in the list.
          if (ver.MajorVersion == ov.MajorVersion &&
              ver.SpecificVersion == ov.SpecificVersion)
          {
            return desc;
          }
        }
        if (ver.MajorVersion == appPreferedVersion &&
            ver.SpecificVersion == appPreferedSpecificVersion)
        {
          // Not returned yet: a later override match still wins, and when several entries match,
          // the last one is kept.
          versionToReturn = desc;
        }
        // With a named major, the highest revision of that major is tracked and entries of other
        // majors are ignored.
        if (ver.MajorVersion == requiredMajor && requiredMajor != JavaVersion.JavaMajorVersion.Unknown)
        {
          if (lastVersion == null)
          {
            lastVersion = desc;
          }
          else if (ver.SpecificVersion > lastVersion.Version.SpecificVersion)
          {
            lastVersion = desc;
          }
        }
        else if (requiredMajor == JavaVersion.JavaMajorVersion.Unknown)
        {
          if (lastVersion == null)
          {
            major = ver.MajorVersion;
            lastVersion = desc;
          }
          // Relies on enum order, with Unknown lowest. Example: 1.5.0_10, 1.6.0_07, 1.6.0_14 in
          // that order end on 1.6.0_14, since Java_1_6 outranks Java_1_5 and revision 14 beats 7.
          if (major < ver.MajorVersion)
          {
            major = ver.MajorVersion;
            lastVersion = desc;
          }
          if (major == ver.MajorVersion &&
              ver.SpecificVersion > lastVersion.Version.SpecificVersion)
          {
            lastVersion = desc;
          }
        }
      }
      if (versionToReturn != null)
      {
        return versionToReturn;
      }
      else
      {
        // Null when the list is empty or no entry has the required major.
        return lastVersion;
      }
    }

    public IEnumerator<JavaVersionDescriptor> GetEnumerator()
    {
      return versions.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return versions.GetEnumerator();
    }

    private void Detect(string name, string path, string jvm)
    {
      if (!Directory.Exists(path))
      {
        return;
      }
      if (!File.Exists(jvm))
      {
        return;
      }
      versions.Add(new JavaVersionDescriptor(new JavaVersion(name), path, jvm));
    }
  }
}
