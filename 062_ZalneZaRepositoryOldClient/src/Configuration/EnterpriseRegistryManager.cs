/*
 * Keeps the enterprise configurations in a current-user registry key, where each value name is a
 * configuration source and its data is that configuration's name. Load builds and loads one
 * EnterpriseConfiguration per value and writes back any names that were missing. Refresh
 * reconciles the in-memory list with the key and notifies the parent. The add, remove and rename
 * hooks keep the key in step with the list. A SecurityException during Load or Refresh leaves the
 * list as it was and raises no error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common.Application;
using ZalneZa.Common.Extenders;
using Microsoft.Win32;
using ZalneZa.Common;
using RegistryHelper = AlnoLix.Tools.RegistryHelper;

namespace ZalneZa.Repository.OldClient.Configuration
{
    internal class EnterpriseRegistryManager : ConfigurationManager
    {
        private const String EnterpriseRegistryKey = @"Software\ALDEDOR\DecisionWare Common Object Store Administration\Enterprise Configurations";

        /// <summary>
        /// Creates the key up front so that later opens of it find an existing key.
        /// </summary>
        public EnterpriseRegistryManager(ClientConfiguration parent)
            : base(parent)
        {
            // Make sure the hive exists
            RegistryHelper.AssureKey(Registry.CurrentUser, EnterpriseRegistryKey);
        }

        public override ConfigurationScope Scope
        {
            get { return ConfigurationScope.Enterprise; }
        }

        public override void Load()
        {
            Boolean sourcesMissing = false;

            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(EnterpriseRegistryKey))
                {
                    if (key != null)
                    {
                        foreach (var reg in key.GetValueNames())
                        {
                            String name = key.GetValue(reg) as String;
                            CreateEnterpriseConfiguration(key, reg);

                            // Empty or non-string data marks the list for a write-back, because
                            // the name must then come from the loaded file or from GetUniqueName.
                            sourcesMissing |= String.IsNullOrEmpty(name);
                        }
                    }
                }
            }
            catch (System.Security.SecurityException)
            {
            }

            // Write missing names (> v1.3.2)
            if (sourcesMissing)
            {
                try
                {
                    using (RegistryKey key = Registry.CurrentUser.OpenSubKey(EnterpriseRegistryKey, true))
                    {
                        if (key != null)
                        {
                            // Rewrites every configuration's source-to-name pair so that names
                            // taken from the files or generated are saved to the registry.
                            foreach (EnterpriseConfiguration configuration in this)
                            {
                                key.SetValue(configuration.Source, configuration.Name);
                            }
                        }
                    }
                }
                catch
                {
                }
            }
        }

        public override void Refresh()
        {

            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(EnterpriseRegistryKey))
                {
                    if (key != null)
                    {
                        List<EnterpriseConfiguration> refreshed = new List<EnterpriseConfiguration>();

                        foreach (var reg in key.GetValueNames())
                        {
                            // The value data, which Load treats as the configuration name, is used
                            // to find an existing configuration through the indexer.
                            String path = key.GetValue(reg) as String;

                            // Find existing configurations
                            var existing = this[path] as EnterpriseConfiguration;
                            if (existing == null)
                            {
                                // Unknown so far, add now
                                refreshed.Add(CreateEnterpriseConfiguration(key, reg));
                            }
                            else
                            {
                                existing.Refresh();
                                refreshed.Add(existing);
                            }
                        }

                        // Configurations whose names are absent from the refreshed set are
                        // dropped. The dictionary is keyed by the upper-cased name.
                        var removed = this.Where(c => !refreshed.Any(r => r.Name.Equals(c.Name, StringComparison.OrdinalIgnoreCase))).ToList();
                        foreach (var configuration in removed)
                        {
                            _configurations.Remove(configuration.Name.ToUpper());
                        }

                        // The parent is notified only when the key could be opened.
                        Parent.OnConfigurationChanged();
                    }
                }
            }
            catch (System.Security.SecurityException)
            {
            }
        }

        protected override Configuration CreateConfiguration(String name, String path)
        {
            return new EnterpriseConfiguration(Parent, this, name, path);
        }

        protected override void OnAddConfiguration(Configuration configuration)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(EnterpriseRegistryKey, true))
            {
                // Add name as registry value
                key.SetValue(configuration.Source, configuration.Name);
            }
        }

        protected override void OnRemoveConfiguration(Configuration configuration)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(EnterpriseRegistryKey, true))
            {
                // Passing false means a value that is already missing is not treated as an error.
                key.DeleteValue(configuration.Source, false);
            }
        }

        private EnterpriseConfiguration CreateEnterpriseConfiguration(RegistryKey key, String source)
        {
            String name = key.GetValue(source) as String;
            EnterpriseConfiguration configuration = new EnterpriseConfiguration(Parent, this, name, source);

            try
            {
                // A load failure is logged, and the configuration is still added with whatever it
                // holds.
                configuration.Load();
            }
            catch (Exception e)
            {
                ApplicationContext.Log.Error(GetType(), e, "Error loading enterprise configuration source {0}", name);
            }

            // If the name has been explicitly removed from the source we ensure a new one
            if (String.IsNullOrEmpty(configuration.Name))
            {
                // The name is taken from the loaded source first, then from the registry data, and
                // finally from a generated unique name.
                configuration.Name = String.IsNullOrEmpty(name) ? GetUniqueName() : name;
            }
            AddConfiguration(configuration);

            return configuration;
        }

        internal void UpdateConfiguration(EnterpriseConfiguration configuration, String oldName = null)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(EnterpriseRegistryKey, true))
            {
                // Update name as registry value
                key.SetValue(configuration.Source, configuration.Name);

                // Remove old registry entry if name has changed
                if (!String.IsNullOrEmpty(oldName))
                {
                    key.DeleteValue(oldName, false);
                }
            }
        }
    }
}
