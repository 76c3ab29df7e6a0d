using System;
using System.ServiceModel;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Win32;
using ZalneZa.Common.Application;
using ZalneZa.Common;
using RegistryHelper = AlnoLix.Tools.RegistryHelper;

namespace ZalneZa.Repository.OldClient.Configuration
{
    /// <summary>
    /// Keeps registration service connections as values under one per-user registry key, one value
    /// per configuration name.
    /// </summary>
    internal class RegistrationServiceManager : ConfigurationManager
    {
        private const string ServiceRegistryKey = @"Software\TORVODEX AG\DecisionWare Common Object Store Administration\Service Configurations";

        public RegistrationServiceManager(ClientConfiguration parent)
            : base(parent)
        {
            // Creates the key up front so later writes can open it for writing.
            RegistryHelper.AssureKey(Registry.CurrentUser, ServiceRegistryKey);
        }

        public override ConfigurationScope Scope
        {
            get
            {
                return ConfigurationScope.Service;
            }
        }

        public override void Load()
        {
            try
            {
                using (var configRegKey = Registry.CurrentUser.OpenSubKey(ServiceRegistryKey, false))
                {
                    if (configRegKey != null)
                    {
                        foreach (string name in configRegKey.GetValueNames())
                        {
                            var configuration = new RegistrationServiceConfiguration(Parent, this, name, null);
                            // A value that fails to decode is logged and the configuration is
                            // still added with whatever fields were set.
                            LoadConfiguration(configuration, configRegKey.GetValue(name) as string);
                            try
                            {
                                configuration.Load();
                            }
                            catch (Exception ex)
                            {
                                ApplicationContext.Log.Error(GetType(), ex, "Error loading service configuration source {0}", name);
                            }
                            AddConfiguration(configuration);
                        }
                    }
                }
            }
            catch (System.Security.SecurityException)
            {
            }
        }

        internal void UpdateConfiguration(RegistrationServiceConfiguration configuration, string oldName = null)
        {
            using (var keyWriter = Registry.CurrentUser.OpenSubKey(ServiceRegistryKey, true))
            {
                // The new value is written before the old one is deleted, so a rename never loses
                // the entry.
                keyWriter.SetValue(configuration.Name, this.SaveConfiguration(configuration));
                if (!string.IsNullOrEmpty(oldName))
                    keyWriter.DeleteValue(oldName, false);
            }
        }

        internal string SaveConfiguration(RegistrationServiceConfiguration configuration)
        {
            string user = string.IsNullOrEmpty(configuration.AdminUserName) ? null : Cryptography.Encrypt(configuration.AdminUserName);
            string password = string.IsNullOrEmpty(configuration.AdminUserPassword) ? null : Cryptography.Encrypt(configuration.AdminUserPassword);
            string fingerprint = string.IsNullOrEmpty(configuration.CertificateFingerprint) ? null : Cryptography.Encrypt(configuration.CertificateFingerprint);
            // Format is "Source;Description;user;password;fingerprint"; empty credentials become
            // empty fields. Source or Description containing ';' shift the fields on load.
            return string.Format("{0};{1};{2};{3};{4}", configuration.Source, configuration.Description, user, password, fingerprint);
        }

        internal void LoadConfiguration(RegistrationServiceConfiguration configuration, string value)
        {
            try
            {
                string[] values = value.Split(';');
                configuration.Source = values[0];
                configuration.Description = values[1];
                // Empty fields load as empty strings, while an empty fingerprint loads as null.
                configuration.AdminUserName = string.IsNullOrEmpty(values[2]) ? string.Empty : Cryptography.Decrypt(values[2]);
                configuration.AdminUserPassword = string.IsNullOrEmpty(values[3]) ? string.Empty : Cryptography.Decrypt(values[3]);
                // Older values have only four fields; a missing fifth field means no fingerprint.
                configuration.CertificateFingerprint = (values.Length > 4) ? (string.IsNullOrEmpty(values[4]) ? null : Cryptography.Decrypt(values[4])) : null;
            }
            catch (Exception ex)
            {
                ApplicationContext.Log.Error(GetType(), ex, "Error decoding registry value for registration service {0}", configuration.Name);
            }
        }

        /// <summary>
        /// Reads every service configuration's registrations again from its service.
        /// </summary>
        public override void Refresh()
        {
            foreach (Configuration configuration in this)
                configuration.Refresh();
            Parent.OnConfigurationChanged();
        }

        protected override Configuration CreateConfiguration(string name, string path)
        {
            return new RegistrationServiceConfiguration(Parent, this, name, path);
        }

        protected override void OnAddConfiguration(Configuration configuration)
        {
            UpdateConfiguration(configuration as RegistrationServiceConfiguration, null);
        }

        protected override void OnRemoveConfiguration(Configuration configuration)
        {
            using (var keyWriter = Registry.CurrentUser.OpenSubKey(ServiceRegistryKey, true))
            {
                keyWriter.DeleteValue(configuration.Name, false);
            }
        }
    }
}
