/*
 * Reports on and works with the .NET runtime that is running this process. It reads the 1.1
 * service pack from the registry and turns Environment.Version into a localized WSPropertyInfo
 * status. It also builds version-specific path and version strings on top of
 * MajorMinorBuildVersion, so every string follows the runtime that loaded this code. The IIS code
 * matches web service extension entries against FrameworkVersionAspnetIsapiDll, and
 * RegisterAspNetInIIs runs aspnet_regiis from the same runtime folder.
 */
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.IO;
using System.Diagnostics;
using System;

namespace EvroLix.WebConfiguration {

  public class DotNetInfo {
    private const string Const_DotNetFrameworkName = "Microsoft .NET Framework";

    private const string Const_AspnetIsapiDll = "aspnet_isapi.dll";
    private const string Const_AspnetFilterDll = "aspnet_filter.dll";

    private const string Const_Framework = "Framework";

    public DotNetInfo() {
    }

    /// <summary>
    /// Reads the SP value under the v1.1.4322 setup key. A missing key gives 0, and any failure,
    /// such as a value that is not an int so the cast throws, is caught and also gives 0.
    /// </summary>
    public static int GetNETFramework11ServicePack() {
      RegistryKey reg = null;
      try {
        reg = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\NET Framework Setup\NDP\v1.1.4322");
        if (reg != null) {
          int sp = (int)reg.GetValue("SP");
          return sp;
        } else {
          return 0;
        }
      } catch (Exception ex) {
        return 0;
      }
    }

    /// <summary>
    /// Only a 1.x runtime whose minor version is not 0 is valid. Version 1.0 and every other major
    /// version get the same "must be installed" message with IsValid false. Example: runtime 1.1
    /// with SP 1 in the registry shows Version.ToString() followed by " SP1". Any exception yields
    /// an invalid node whose single child holds the exception text.
    /// </summary>
    public static WSPropertyInfo DotNetFrameworkVersionInfo {
      get {
        try {
          string name = Const_DotNetFrameworkName;
          string strValue = "";
          bool blnValid = true;
          if (Environment.Version.Major == 1) {
            if (Environment.Version.Minor == 0) {
              blnValid = false;
              strValue = Strings.Singleton.GetStringByID("Const_DotNetFramework11MustBeInstalled");
            } else {
              blnValid = true;
              int sp = GetNETFramework11ServicePack();
              if (sp > 0) {
                strValue = string.Format("{0} SP{1}", Environment.Version.ToString(), sp);
              } else {
                strValue = Environment.Version.ToString();
              }
            }
          } else {
            blnValid = false;
            strValue = Strings.Singleton.GetStringByID("Const_DotNetFramework11MustBeInstalled");
          }
          return new WSPropertyInfo(name, strValue, blnValid);
        } catch (Exception ex) {
          WSPropertyInfo prop = new WSPropertyInfo(Const_DotNetFrameworkName, Strings.Singleton.GetStringByID("Error_NETFrameworkVersionInfo"), false);
          WSPropertyInfo err = new WSPropertyInfo(Strings.Singleton.GetStringByID("Error_ErrorKey"), ex.ToString(), false);
          prop.Children.Add(err);
          return prop;
        }
      }
    }

    public static string GetNetFrameworkRootPath() {
      return System.Runtime.InteropServices.RuntimeEnvironment.GetRuntimeDirectory();
    }

    /// <summary>
    /// Runs aspnet_regiis.exe -i from the current runtime folder and blocks until that process
    /// exits.
    /// </summary>
    public static void RegisterAspNetInIIs() {
      string regiisPath = Path.Combine(GetNetFrameworkRootPath(), "aspnet_regiis.exe");
      Process start = null;
      start = Process.Start(new ProcessStartInfo(regiisPath) { WindowStyle = ProcessWindowStyle.Normal, Arguments = "-i" });
      start.WaitForExit();
    }

    /// <summary>
    /// This is a relative fragment, not a full path. For runtime 2.0.50727 it is
    /// Framework\v2.0.50727\aspnet_isapi.dll, the form IIS6Application searches for inside
    /// restriction-list entries.
    /// </summary>
    public static string FrameworkVersionAspnetIsapiDll {
      get {
        return System.IO.Path.Combine(Const_Framework, VersionAspnetIsapiDll);
      }
    }

    /// <summary>
    /// Absolute path in the runtime directory, unlike the relative Framework\v... fragments beside
    /// it.
    /// </summary>
    public static string AspNetIsapiDllFullPath {
      get {
        return Path.Combine(GetNetFrameworkRootPath(), Const_AspnetIsapiDll);
      }
    }

    public static string VersionAspnetIsapiDll {
      get {
        return Path.Combine(MajorMinorBuildVersion, Const_AspnetIsapiDll);
      }
    }

    /// <summary>
    /// Same shape as FrameworkVersionAspnetIsapiDll, but built with literal backslashes instead of
    /// Path.Combine.
    /// </summary>
    public static string FrameworkVersionAspnetFilterDll {
      get {
        string template = "{0}\\{1}\\{2}";
        return string.Format(template, Const_Framework, MajorMinorBuildVersion, Const_AspnetFilterDll);
      }
    }

    /// <summary>
    /// Major.minor.build with the revision fixed to 0, e.g. 2.0.50727.0.
    /// </summary>
    public static string RegistryVersion {
      get {
        string template = "{0}.{1}.{2}.0";
        return string.Format(template, Environment.Version.Major, Environment.Version.Minor, Environment.Version.Build);
      }
    }

    public static string MajorMinorVersion {
      get {
        string template = "v{0}.{1}";
        return string.Format(template, Environment.Version.Major, Environment.Version.Minor);
      }
    }

    /// <summary>
    /// Folder-name form such as v2.0.50727, shared by the path properties above.
    /// </summary>
    public static string MajorMinorBuildVersion {
      get {
        string template = "v{0}.{1}.{2}";
        return string.Format(template, Environment.Version.Major, Environment.Version.Minor, Environment.Version.Build);
      }
    }

  }
}
