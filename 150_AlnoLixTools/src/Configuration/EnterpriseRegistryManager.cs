/*
 * Stores the enterprise scope as values under a per-user registry key: each value name is a
 * configuration source and its data is the display name. Load rebuilds the set from that key,
 * gives unnamed entries a unique name and writes the names back. The add, remove and update hooks
 * each write single values straight to the same key.
 */
using System;
using Microsoft.Win32;
using System.Security;
using AlnoLix.Tools.Log;

namespace AlnoLix.Tools.Configuration
{
  internal class EnterpriseRegistryManager: ConfigurationManager
  {
    private const string EnterpriseRegistryKey = @"Software\TORVODEX AG\DecisionWare Common Object Store Administration\Enterprise Configurations";

    public EnterpriseRegistryManager(DWCoreConfiguration parent)
      : base(parent)
    {
      RegistryHelper.AssureKey(Registry.CurrentUser, EnterpriseRegistryKey);
    }

    public override ConfigurationScope Scope
    {
      get
      {
        return ConfigurationScope.Enterprise;
      }
    }

    /// <summary>
    /// A missing key, or a SecurityException while reading, gives an empty set instead of an error.
    /// </summary>
    public override void Load()
    {
      bool updateNames = false;
      try
      {
        using (RegistryKey key = Registry.CurrentUser.OpenSubKey(EnterpriseRegistryKey, false))
        {
          if (key != null)
          {
            foreach (string cfgSource in key.GetValueNames())
            {
              string name = key.GetValue(cfgSource) as string;
              EnterpriseConfiguration cfg = new EnterpriseConfiguration(Parent, this, name, cfgSource);
              // A source that fails to load is logged but still added, so it stays listed and can
              // be removed.
              try
              {
                cfg.Load();
              }
              catch (Exception ex)
              {
                LOG.WriteError(ex);
                LOG.WriteError("Error loading enterprise configuration source {0}", name);
              }
              // The name is chosen in this order: the name Load found, then the registry data,
              // then GetUniqueName. For example, empty data with no loaded name gives
              // "Enterprise", or the next free numbered form.
              if (string.IsNullOrEmpty(cfg.Name))
                cfg.Name = string.IsNullOrEmpty(name) ? GetUniqueName() : name;

              updateNames = updateNames || string.IsNullOrEmpty(name);
              AddConfiguration(cfg);
            }
          }
        }
      }
      catch (SecurityException) { }
      // Rewrites every entry, not only the renamed ones, and ignores any failure here.
      if (updateNames)
      {
        try
        {
          using (RegistryKey writeKey = Registry.CurrentUser.OpenSubKey(EnterpriseRegistryKey, true))
          {
            if (writeKey != null)
              foreach (EnterpriseConfiguration item in this)
                writeKey.SetValue(item.Source, item.Name);
          }
        }
        catch { }
      }
    }

    protected override Configuration CreateConfiguration(string name, string path)
    {
      return new EnterpriseConfiguration(Parent, this, name, path);
    }

    protected override void OnAddConfiguration(Configuration configuration)
    {
      using (RegistryKey writeKey = Registry.CurrentUser.OpenSubKey(EnterpriseRegistryKey, true))
      {
        writeKey.SetValue(configuration.Source, configuration.Name);
      }
    }

    protected override void OnRemoveConfiguration(Configuration configuration)
    {
      using (RegistryKey writeKey = Registry.CurrentUser.OpenSubKey(EnterpriseRegistryKey, true))
      {
        writeKey.DeleteValue(configuration.Source, false);
      }
    }

    /// <summary>
    /// Writes the Source→Name value and, when oldName is given, deletes the registry value with
    /// that name.
    /// </summary>
    internal void UpdateConfiguration(EnterpriseConfiguration configuration, string oldName = null)
    {
      using (RegistryKey writeKey = Registry.CurrentUser.OpenSubKey(EnterpriseRegistryKey, true))
      {
        writeKey.SetValue(configuration.Source, configuration.Name);
        if (!string.IsNullOrEmpty(oldName))
          writeKey.DeleteValue(oldName, false);
      }
    }
  }
}
