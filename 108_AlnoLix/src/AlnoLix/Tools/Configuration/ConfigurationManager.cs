/*
 * Keeps a set of named configurations keyed by the upper-cased name, so lookups ignore case.
 * Derived classes supply loading, construction and persistence through the abstract Load,
 * CreateConfiguration, OnAddConfiguration and OnRemoveConfiguration. Add and Remove call the hooks
 * before changing the dictionary, while a derived Load fills it through AddConfiguration with no
 * hooks. Refresh empties the set and calls Load again. Removing with removeLinks also strips links
 * to the removed source from configurations across DWCoreConfiguration.Singleton.
 */
using System;
using System.ServiceModel;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace AlnoLix.Tools.Configuration
{
    internal abstract class ConfigurationManager : IConfigurationSource, IEnumerable<Configuration>, System.Collections.IEnumerable
    {
        private Dictionary<string, Configuration> _configurations = null;

        public abstract ConfigurationScope Scope { get; }

        public Configuration this[string name]
        {
            get
            {
                Configuration configuration;
                // A missing name leaves configuration null, so the indexer returns null rather
                // than throwing; a null name throws on ToUpper.
                _configurations.TryGetValue(name.ToUpper(), out configuration);
                return configuration;
            }
        }

        /// <summary>
        /// Returns null when the name already exists in any casing. Load and OnAddConfiguration run
        /// before the insert, so if either throws nothing is stored. Name is assigned after Load,
        /// so the caller's name replaces anything Load set.
        /// </summary>
        public Configuration Add(string name, string path)
        {
            if (_configurations.ContainsKey(name.ToUpper()))
                return null;

            Configuration configuration = CreateConfiguration(name, path);
            configuration.Load();
            configuration.Name = name;
            OnAddConfiguration(configuration);
            _configurations.Add(name.ToUpper(), configuration);
            return configuration;
        }

        public bool Remove(string name, bool removeLinks)
        {
            Configuration configuration;
            _configurations.TryGetValue(name.ToUpper(), out configuration);
            if (configuration == null)
                return false;

            // The hook runs first and the entry is dropped next. Link removal comes last, so if it
            // throws, the configuration is already gone.
            OnRemoveConfiguration(configuration);
            _configurations.Remove(name.ToUpper());
            if (removeLinks)
                RemoveLinks(configuration);
            return true;
        }

        public void Refresh()
        {
            _configurations.Clear();
            Load();
        }

        protected ConfigurationManager(DWCoreConfiguration parent)
        {
            this.Parent = parent;
            _configurations = new Dictionary<string, Configuration>();
        }

        public abstract void Load();

        protected abstract Configuration CreateConfiguration(string name, string path);

        protected abstract void OnAddConfiguration(Configuration configuration);

        protected abstract void OnRemoveConfiguration(Configuration configuration);

        public IEnumerator<Configuration> GetEnumerator()
        {
            return _configurations.Values.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        internal DWCoreConfiguration Parent { get; private set;}

        /// <summary>
        /// Tries Enterprise, then Enterprise1, Enterprise2 and so on; with ENTERPRISE and
        /// ENTERPRISE1 taken, it returns Enterprise2.
        /// </summary>
        internal string GetUniqueName()
        {
            string candidate = "Enterprise";
            int count = 1;
            while (_configurations.ContainsKey(candidate.ToUpper()))
            {
                candidate = "Enterprise" + count;
                count++;
            }
            return candidate;
        }

        internal void AddConfiguration(Configuration configuration)
        {
            // Inserts without calling any hook. Dictionary.Add throws ArgumentException if the
            // upper-cased name is already present.
            _configurations.Add(configuration.Name.ToUpper(), configuration);
        }

        /// <summary>
        /// Re-keys an entry after a rename only when the old name still maps to this very instance,
        /// so a different configuration under the old name stays in place.
        /// </summary>
        internal void OnConfigurationNameChange(string oldName, Configuration configuration)
        {
            if (string.IsNullOrEmpty(oldName))
                return;

            var exisitingConfiguration = this[oldName];
            if (exisitingConfiguration == null || !object.ReferenceEquals(exisitingConfiguration, configuration))
                return;
            _configurations.Remove(oldName.ToUpper());
            _configurations.Add(configuration.Name.ToUpper(), configuration);
        }

        /// <summary>
        /// For each user, machine or enterprise configuration, removes the first link whose source
        /// equals the removed one and saves. The break right after Remove stops enumerating a
        /// collection that was just changed. A failed save restores the link and logs the error.
        /// Only the first such error is thrown, after all configurations have been processed.
        /// </summary>
        private void RemoveLinks(Configuration configuration)
        {
            ConfigurationLinksRemoveException linkException = null;
            foreach (var iconfiguration in DWCoreConfiguration.Singleton.Configurations)
            {
                if ((iconfiguration.Type == ConfigurationScope.User) || (iconfiguration.Type == ConfigurationScope.Machine) ||(iconfiguration.Type == ConfigurationScope.Enterprise))
                {
                    foreach (var link in iconfiguration.Links)
                    {
                        if (link.Configuration.Source == configuration.Source)
                        {
                            try
                            {
                                iconfiguration.Links.Remove(link);
                                iconfiguration.Save();
                            }
                            catch (System.Exception ex)
                            {
                                iconfiguration.Links.Add(link);
                                if (linkException == null)
                                    linkException = new ConfigurationLinksRemoveException(configuration.Name, ex);
                                ZalneZa.Common.Application.ApplicationContext.Log.Error(GetType(), ex, "Error removing configuration links.");
                            }
                            break;
                        }
                    }
                }
            }

            if (linkException != null)
                throw linkException;
        }
    }
}
