/*
 * Keeps the configurations of one scope in a dictionary whose keys are the upper-cased names, so
 * names are case-insensitive, and leaves creation, loading and storage to subclasses. Add and
 * Remove call the subclass hooks, update the dictionary and then tell the parent
 * ClientConfiguration that something changed. Remove can also strip links in other repositories
 * that point at the removed configuration's source. AddConfiguration and OnConfigurationNameChange
 * change only the dictionary, with no hooks and no parent notification. Enumeration yields the
 * dictionary values, in no guaranteed order.
 */
using System.Collections;
using System.Collections.Generic;

namespace ZalneZa.Repository.OldClient.Configuration
{
    /// <summary>
    /// The configuration manager
    /// </summary>
    abstract class ConfigurationManager : IConfigurationSource, IEnumerable<Configuration>
    {
        #region Data members

        /// <summary>
        /// State store with configurations (dictionary)
        /// </summary>
        protected Dictionary<string, Configuration> _configurations;

        #endregion
        #region Abstract members

        /// <summary>
        /// Gets the configuration scope.
        /// </summary>
        public abstract ConfigurationScope Scope { get; }

        /// <summary>
        /// Loads configurations.
        /// </summary>
        public abstract void Load();

        /// <summary>
        /// Refreshes this instance.
        /// </summary>
        public abstract void Refresh();

        /// <summary>
        /// Creates the configuration.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="path">The path.</param>
        /// <returns>Instance of the configuration</returns>
        protected abstract Configuration CreateConfiguration(string name, string path);

        /// <summary>
        /// Called when [add configuration].
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        protected abstract void OnAddConfiguration(Configuration configuration);

        /// <summary>
        /// Called when [remove configuration].
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        protected abstract void OnRemoveConfiguration(Configuration configuration);

        #endregion

        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationManager" /> class.
        /// </summary>
        /// <param name="parent">The client configuration.</param>
        protected ConfigurationManager(ClientConfiguration parent)
        {
            // Parent is used by Add, Remove and RemoveLinks; it is set once here because its
            // setter is private.
            Parent = parent;
            // Every key is an upper-cased configuration name, so "Main" and "MAIN" name the same
            // entry; every lookup below upper-cases before it reads.
            _configurations = new Dictionary<string, Configuration>();
        }

        #endregion
        #region Indexer

        /// <summary>
        /// Gets configuration by name.
        /// </summary>
        public Configuration this[string name]
        {
            get
            {
                Configuration configuration;
                // TryGetValue leaves configuration null when the key is absent, so an unknown name
                // returns null instead of throwing; a null name throws from ToUpper.
                _configurations.TryGetValue(name.ToUpper(), out configuration);
                return configuration;
            }
        }

        #endregion
        #region Operations

        /// <summary>
        /// Adds the configuration with specified Name and Path.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="path">The path.</param>
        /// <returns>The added configuration, or null if a configuration with this name already exists.</returns>
        public Configuration Add(string name, string path)
        {
            // The duplicate check ignores case because the key is upper-cased; an existing name
            // returns null, and nothing is created or loaded.
            if (_configurations.ContainsKey(name.ToUpper()))
            {
                return null;
            }

            // Creation, loading and the add hook all run before the entry is stored, so if any of
            // them throws, the dictionary and the parent stay unchanged.
            Configuration configuration = CreateConfiguration(name, path);
            configuration.Load();
            // Name is set after Load and keeps the caller's casing, even though the key is
            // upper-cased.
            configuration.Name = name;
            OnAddConfiguration(configuration);
            _configurations.Add(name.ToUpper(), configuration);
            // The parent is notified only once the dictionary already holds the new entry.
            Parent.OnConfigurationChanged();
            return configuration;
        }

        /// <summary>
        /// Removes the configuration with specified name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="removeLinks">Remove links to configuration with specified name.</param>
        /// <returns>
        /// True if configuration was removed, false if configuration was not found.
        /// </returns>
        public bool Remove(string name, bool removeLinks)
        {
            Configuration configuration;
            // This is the same lookup as the indexer; an unknown name returns false without
            // calling any hook.
            _configurations.TryGetValue(name.ToUpper(), out configuration);
            if (configuration == null)
            {
                return false;
            }

            // The subclass hook runs while the entry is still in the dictionary, and the parent is
            // notified only after it has been removed.
            OnRemoveConfiguration(configuration);
            _configurations.Remove(name.ToUpper());
            Parent.OnConfigurationChanged();

            // Links are handled last, after the parent notification, so any error there comes
            // after the configuration has already left this manager.
            if (removeLinks)
            {
                RemoveLinks(configuration);
            }

            return true;
        }

        #endregion

        #region Interface members

        /// <summary>
        /// Returns an enumerator that iterates through the configurations.
        /// </summary>
        /// <returns>
        /// An enumerator that can be used to iterate through
        /// the configurations.
        /// </returns>
        public IEnumerator<Configuration> GetEnumerator()
        {
            // The dictionary's own enumerator is returned, so adding or removing configurations
            // while enumerating makes Dictionary throw InvalidOperationException.
            return _configurations.Values.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An object that can be used to iterate through the collection.
        /// </returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        #region Internal properties

        /// <summary>
        /// Gets the client repository configuration.
        /// </summary>
        internal ClientConfiguration Parent { get; private set; }

        #endregion

        #region Internal methods

        /// <summary>
        /// Gets the name of the unique new configuration.
        /// </summary>
        /// <returns>Unique name in fashion like "Enterprise1" or "Enterprise2"</returns>
        internal string GetUniqueName()
        {
            // Example: with no entries it returns "Enterprise"; if that is taken it tries
            // "Enterprise1", then "Enterprise2", and so on, comparing upper-cased names so a
            // difference in case never counts as unique.
            string name = "Enterprise";
            int counter = 1;
            while (_configurations.ContainsKey(name.ToUpper()))
            {
                name = "Enterprise" + counter;
                counter++;
            }

            return name;
        }

        /// <summary>
        /// Adds the configuration.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        internal void AddConfiguration(Configuration configuration)
        {
            // Unlike Add, this does not load, calls no hook and does not notify the parent;
            // Dictionary.Add throws ArgumentException if the upper-cased name is already a key.
            _configurations.Add(configuration.Name.ToUpper(), configuration);
        }

        /// <summary>
        /// Called when configuration name was changed.
        /// </summary>
        /// <param name="oldName">The old name.</param>
        /// <param name="configuration">The configuration.</param>
        internal void OnConfigurationNameChange(string oldName, Configuration configuration)
        {
            // configuration.Name must already hold the new name; a null or empty old name means
            // there is no old key to move.
            if (string.IsNullOrEmpty(oldName))
            {
                return;
            }

            Configuration c = this[oldName];
            // The entry is re-keyed only when the old key maps to this exact instance, so renaming
            // an object that was never registered, or whose old name belongs to another object,
            // leaves the dictionary alone.
            if (c == null || !object.ReferenceEquals(c, configuration))
            {
                return;
            }

            // Remove and then Add moves the entry; the new upper-cased name must not already be a
            // key, or Add throws.
            _configurations.Remove(oldName.ToUpper());
            _configurations.Add(configuration.Name.ToUpper(), configuration);
        }

        #endregion
        #region Links operations

        /// <summary>
        /// Removes the links.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        private void RemoveLinks(Configuration configuration)
        {
            // Walks every repository configuration known to the parent, keeps only user, machine
            // and enterprise scopes, and matches links by comparing their configuration's Source
            // with the removed configuration's Source.
            foreach (IRepositoryConfiguration repository in Parent.Configurations)
            {
                if (repository.Type == ConfigurationScope.User ||
                    repository.Type == ConfigurationScope.Machine ||
                    repository.Type == ConfigurationScope.Enterprise)
                {
                    foreach (Link link in repository.Links)
                    {
                        if (link.Configuration.Source == configuration.Source)
                        {
                            try
                            {
                                // Save follows the in-memory removal; if either step throws, the
                                // link is added back to restore the list, and the error is handed
                                // on with this manager's type and the configuration name.
                                repository.Links.Remove(link);
                                repository.Save();
                                // The inner loop ends after the first matching link in each
                                // repository, so Links is not enumerated again after it changed;
                                // later links with the same source stay.
                                break;
                            }
                            catch (System.Exception error)
                            {
                                repository.Links.Add(link); // Return removed link
                                ConfigurationExceptionThrower.ConfigurationLinksRemove(GetType(), configuration.Name, error);
                                break;
                            }
                        }
                    }
                }
            }
        }

        #endregion
    }
}
