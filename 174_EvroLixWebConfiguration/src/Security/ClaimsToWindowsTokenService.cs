/*
 * Locates the claims to Windows token service host configuration through an install path stored in
 * the registry. It adds a local group and user to the file's allowedCallers list. StartService, a
 * separate call, stops and starts the c2wts service.
 */
using System;
using System.Linq;
using Microsoft.Win32;
using System.Xml.Linq;
using System.Diagnostics;
using System.IO;
using System.Security;
using EvroLix.WebConfiguration.Configuration;

namespace EvroLix.WebConfiguration.Security {
  public class ClaimsToWindowsTokenService {
    private const string RegistryPath_c2wtshost = @"SOFTWARE\Microsoft\Windows Identity Foundation\Setup\v3.5";
    private const string RegistryPath_c2wtshost_InstallPath = "InstallPath";

    private const string FileName_c2wtsHostconfig = "c2wtshost.exe.config";

    /// <summary>
    /// Returns the InstallPath value from the HKLM key joined with the config file name. A missing
    /// key gives null. A missing value, whose ToString then throws, or any other failure is caught
    /// and also gives null.
    /// </summary>
    public static string GetConfigFileLocation() {
      RegistryKey reg = null;
      try {
        reg = Registry.LocalMachine.OpenSubKey(RegistryPath_c2wtshost);
        if (reg != null) {
          string installFolder = reg.GetValue(RegistryPath_c2wtshost_InstallPath).ToString();
          return Path.Combine(installFolder, FileName_c2wtsHostconfig);
        } else {
          return null;
        }
      } catch (Exception ex) {
        return null;
      }
    }

    public static bool HasConfigFileLocation() {
      return GetConfigFileLocation() != null;
    }

    /// <summary>
    /// Following is copied from msdn: http://msdn.microsoft.com/en-us/library/ee252683.aspx
    /// </summary>
    public static void AddUserGroupToConfigFile(SettingsBag settingsBag) {
      // Does nothing when the location cannot be found. The configuration, windowsTokenService and
      // allowedCallers elements are checked in that order, and a missing one throws before
      // anything is written. The file is saved only after both adds.
      if (HasConfigFileLocation()) {
        string path = GetConfigFileLocation();

        // Read the file as a XDocument.      
        XDocument config = XDocument.Load(path);

        // Find the Web token service element.
        XElement configuration = config.Element("configuration");

        if (configuration == null) {
          throw new Exception("configuration not available in c2wtshost config file");
        }

        XElement wts = configuration.Element("windowsTokenService");
        if (wts == null) {
          throw new Exception("WindowsTokenService not available in c2wtshost config file");
        }

        // Find the allowedCallers element.
        XElement allowedCallers = wts.Element("allowedCallers");
        if (allowedCallers == null) {
          throw new Exception("allowedCallers not available in c2wtshost config file");
        }
        // Add the group and the user to the end of the list if they are missing.
        if (settingsBag.HasLocalGroupName) {
          // The group is handled before the user, so a newly added group lands ahead of a newly
          // added user at the end of the list.
          AddElement(allowedCallers, settingsBag.LocalGroupName);
        }
        if (settingsBag.HasLocalUserName) {
          AddElement(allowedCallers, settingsBag.LocalUserName);
        }

        // Write back to the file.
        config.Save(path);
      }
    }

    /// <summary>
    /// Looks among all child elements of allowedCallers, whatever their name, for a value attribute
    /// equal to find, compared exactly and case-sensitively. If one exists nothing changes.
    /// Otherwise an add element with that value is appended at the end, so repeated calls never
    /// duplicate an entry.
    /// </summary>
    private static void AddElement(XElement allowedCallers, string find) {
      XElement existing = allowedCallers
        .Elements()
        .Where(e => {
          XAttribute att = e.Attribute("value");
          if (att == null) {
            return false;
          }
          if (att.Value == find) {
            return true;
          }
          return false;
        }).FirstOrDefault();

      if (existing != null) {
        return;
      }
      // Create the add element.
      XElement wshostElement = new XElement("add");
      wshostElement.SetAttributeValue("value", find);
      allowedCallers.Add(wshostElement);
    }

    public static void StartService() {
      // Runs net stop and then net start, waiting for each to exit so the start follows the
      // completed stop.
      ProcessStartInfo psi = new ProcessStartInfo("net", "stop \"c2wts\"");
      Process.Start(psi).WaitForExit();
      psi = new ProcessStartInfo("net", "start \"c2wts\"");
      Process.Start(psi).WaitForExit();
    }
  }
}
