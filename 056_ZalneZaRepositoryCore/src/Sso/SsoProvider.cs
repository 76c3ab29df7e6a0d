namespace ZalneZa.Repository.Core.Sso
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using ZalneZa.Common;
    using ZalneZa.Common.Application;
    using ZalneZa.Common.Database.Common;
    using ZalneZa.Common.Security;
    using ZalneZa.Common.Utils;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Common.Exceptions;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Metadata.Administration;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Core.Authentication;
    using ZalneZa.Repository.Core.Objects;
    using ZalneZa.Repository.SsoApi;
    using ZalneZa.Repository.SsoApi.Provider;

    /// <summary>
    /// The <c>SsoProvider</c> class represents a single registered security authentication system within a
    /// repository. This class also encapsulates the loaded instance of an authentication system provider.
    /// </summary>
    internal class SsoProvider
    {
        #region Members

        /// <summary>
        /// Reference back to the owner of this object.
        /// </summary>
        private SsoProviders _parent;

        /// <summary>
        /// Configuration for each interface version that this authentication system should support
        /// </summary>
        private Lazy<Dictionary<ObjectId, SsoProviderEntry>> _entries;

        /// <summary>
        /// The configuration that should be used from the <see cref="_entries">supported list</see> to
        /// instantiate a provider instance.
        /// </summary>
        private Lazy<SsoProviderEntry> _current;

        /// <summary>
        /// Actual SSO provider instance.
        /// </summary>
        private Lazy<ISsoProvider> _provider;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="SsoProvider" /> class.
        /// </summary>
        /// <param name="parent">The parent sso providers object.</param>
        /// <param name="definition">The definition of this security system.</param>
        public SsoProvider(SsoProviders parent, SsoProviderDefinition definition)
        {
            // The parent is not checked here, yet Repository, Save, Delete and entry creation all
            // go through it, so a parent is needed before any of those run.
            ArgumentValidator.IsNotNull("definition", definition);

            _parent = parent;
            Definition = definition;
            // Entries start unsaved, one per database interface, each with an empty Id, so the
            // first Save inserts every one of them.
            _entries = new Lazy<Dictionary<ObjectId, SsoProviderEntry>>(CreateEntries);
            _current = new Lazy<SsoProviderEntry>(FindCurrentEntry);
            // The three values are built lazily and in a chain: the provider needs the current
            // entry, and the current entry needs the entries, unless it was handed in directly.
            _provider = new Lazy<ISsoProvider>(LoadProvider);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SsoProvider" /> class with data from the database.
        /// </summary>
        /// <param name="parent">The parent sso providers object.</param>
        /// <param name="definition">The definition of this security system.</param>
        /// <param name="data">The user data.</param>
        public SsoProvider(SsoProviders parent, SsoProviderDefinition definition, ArrayList data)
        {
            ArgumentValidator.IsNotNull("parent", parent);
            ArgumentValidator.IsNotNull("definition", definition);

            _parent = parent;
            Definition = definition;
            _entries = new Lazy<Dictionary<ObjectId, SsoProviderEntry>>(() =>
            {
                // The current entry made from the Load record is created first, so the loaded
                // entries reuse it.
                if (data != null)
                {
                    var current = _current.Value;
                }

                return LoadEntries();
            });
            // When Load already holds the record for the current interface, that record becomes
            // the current entry, so the provider can be configured without a query for all
            // entries. With null data the current entry is looked up among the loaded entries.
            _current = data == null
                ? new Lazy<SsoProviderEntry>(FindCurrentEntry)
                : new Lazy<SsoProviderEntry>(() => new SsoProviderEntry(this, data));
            _provider = new Lazy<ISsoProvider>(LoadProvider);
        }

        /// <summary>
        /// Gets the id of this security system.
        /// </summary>
        /// <value>The id.</value>
        public ObjectId Id { get { return Definition.Type.Id; } }

        /// <summary>
        /// Gets the definition of this security system.
        /// </summary>
        /// <value>The definition of this security system.</value>
        public SsoProviderDefinition Definition { get; private set; }

        /// <summary>
        /// Gets this security system instance.
        /// </summary>
        /// <value>This security system.</value>
        public ISsoProvider Provider { get { return _provider.Value; } }

        /// <summary>
        /// Gets the repository where this provider os registered.
        /// </summary>
        public RepositoryBase Repository { get { return _parent.Repository; } }

        /// <summary>
        /// Creates a descriptor from the data in this security system.
        /// </summary>
        /// <returns>The descriptor from the data in this security system.</returns>
        public SsoProviderDescriptor GetDescriptor()
        {
            return new SsoProviderDescriptor(Definition.Type, Definition.GroupTypeId, Definition.UserTypeId)
            {
                NeedsUserName = _provider.Value.NeedsUserName,
                NeedsPassword = _provider.Value.NeedsPassword,
                SupportsCurrentUser = _provider.Value.SupportsCurrentUser,
            };
        }

        /// <summary>
        /// Gets whether a user {0} with password {1} can be authenticated by this provider.
        /// </summary>
        /// <param name="user">The user name to authenticate.</param>
        /// <param name="password">The password to use for an authentication.</param>
        /// <param name="additionalData">The additional data supported by the authentication system.</param>
        /// <returns>Authenticated user.</returns>
        public SsoAuthentication AuthenticateUser(string user, string password, params string[] additionalData)
        {
            // Any call here creates and configures the provider if that has not happened yet, so a
            // load or configuration exception can come from this line.
            return _provider.Value.AuthenticateUser(user, password, additionalData);
        }

        /// <summary>
        /// Gets whether a user authenticated by a given ticket can be authenticated by this provider.
        /// </summary>
        /// <param name="ticket">The ticket to authenticate user with.</param>
        /// <returns>Authenticated user.</returns>
        public SsoAuthentication AuthenticateUser(string ticket)
        {
            string user = null;
            string password = null;
            string[] additionalData = null;
            // A ticket that cannot be read, or one issued for another authentication system, is
            // not rejected here. It goes on as a null user and password, and the provider decides
            // the outcome.
            AuthenticationTicket authTicket = TicketFormatter.Deserialize(ticket);
            if (authTicket != null && authTicket.SsoProviderType == Definition.Type.Id)
            {
                user = authTicket.Name;
                password = authTicket.Password;
                additionalData = authTicket.AdditionParameters;
            }

            return AuthenticateUser(user, password, additionalData);
        }

        /// <summary>
        /// Closes this security system.
        /// </summary>
        public void Close()
        {
            // After Close all three fields are null, so any later member call except Close throws
            // a NullReferenceException. Close is safe to call twice.
            if (_provider != null && _provider.IsValueCreated)
            {
                _provider.Value.Close();
            }

            _provider = null;
            _entries = null;
            _current = null;
        }

        /// <summary>
        /// Saves a configuration to this security system.
        /// </summary>
        /// <param name="values">The configuration values.</param>
        public void SaveConfiguration(List<Tuple<string, string>> values)
        {
            try
            {
                // Every database interface must already have an entry. Otherwise the indexer
                // throws KeyNotFoundException, and that is wrapped below as a configuration save
                // failure.
                foreach (DatabaseInterfaceInfo iface in _parent.Repository.DatabaseInterfaces)
                {
                    string configuration = _provider.Value.TransformConfiguration(iface.Version, values);
                    _entries.Value[iface.Id].Configuration = configuration;
                }

                // Values are stored before the running provider is reconfigured, so a failed save
                // leaves the live configuration as it was. Lazy properties are not written on
                // updates here.
                Save(false);
                // Only the entry for the current interface (or the newest one) configures the
                // running instance. The other entries are just stored.
                _provider.Value.Configure(_current.Value.Configuration);
            }
            catch (Exception e)
            {
                throw new SsoProviderConfigSaveException(GetType(), Definition.Type, e);
            }
        }

        /// <summary>
        /// Saves the changes to this security system to the database.
        /// </summary>
        public void Save(bool withLazyProperties)
        {
            // The method opens and completes its own transaction, so it cannot be nested inside an
            // open one.
            _parent.Repository.EnsureNotInTransaction();
            using (TransactionScope scope = new TransactionScope(_parent.Repository, ObjectDescriptors.SsoProviderEntry))
            {
                bool update = false;

                // Insert new or update existing providers
                foreach (SsoProviderEntry entry in _entries.Value.Values)
                {
                    // An empty Id means the entry has never been stored. The new record gets every
                    // property, lazy ones included, whatever withLazyProperties says.
                    if (ObjectId.IsNullOrEmpty(entry.Id))
                    {
                        // Not saved to database
                        ArrayList provider = ObjectType.GetInitialRecord(ObjectDescriptors.SsoProviderEntry);
                        entry.Save(provider, true);

                        // Insert new
                        ArrayList dbObject = _parent.Repository.Insert(ObjectDescriptors.SsoProviderEntry, provider, false, false);
                        var id = dbObject[ObjectProperties.IdProperty.Index].ToObjectId();
                        _parent.Repository.Checkin(ObjectDescriptors.SsoProviderEntry, id, false, string.Empty);

                        // The Id is set only after insert and check-in succeed, so a failed insert
                        // leaves the entry to be inserted again on the next Save.
                        entry.Id = id;
                    }
                    else
                    {
                        // Update existing config itself - reconfigure it
                        ArrayList provider = ObjectType.GetInitialRecord(ObjectDescriptors.SsoProviderEntry);
                        entry.Save(provider, withLazyProperties);

                        // Each update is wrapped in a checkout and check-in, as the repository
                        // requires for changing an object.
                        _parent.Repository.Checkout(ObjectDescriptors.SsoProviderEntry, entry.Id, false, false);
                        _parent.Repository.Update(ObjectDescriptors.SsoProviderEntry, entry.Id, provider, withLazyProperties, false, false);
                        _parent.Repository.Checkin(ObjectDescriptors.SsoProviderEntry, entry.Id, false, string.Empty);
                        update = true;
                    }
                }

                // The protocol says "Update" if at least one entry already existed, even when
                // others were newly inserted in the same call.
                string operation = update ? "Update" : "Add";

                Repository.ProtocolAction(
                    ProtocolGroup.Security,
                    "{0} Authentication System '{1}' <{2}>.",
                    operation,
                    Definition.Type.DisplayName,
                    Definition.Type.Id);

                scope.Complete();
            }
        }

        /// <summary>
        /// Deletes this security system permanently from the database.
        /// </summary>
        public void Delete()
        {
            _parent.Repository.EnsureNotInTransaction();
            using (TransactionScope scope = new TransactionScope(_parent.Repository, ObjectDescriptors.SsoProviderEntry))
            {
                foreach (SsoProviderEntry entry in _entries.Value.Values)
                {
                    // Entries that were never stored are skipped, so deleting a provider that was
                    // never saved only writes the protocol entry.
                    if (!ObjectId.IsNullOrEmpty(entry.Id))
                    {
                        _parent.Repository.Checkout(ObjectDescriptors.SsoProviderEntry, entry.Id, false, false);
                        _parent.Repository.Delete(ObjectDescriptors.SsoProviderEntry, entry.Id, false);
                        _parent.Repository.Checkin(ObjectDescriptors.SsoProviderEntry, entry.Id, false, string.Empty);
                    }
                }

                Repository.ProtocolAction(
                    ProtocolGroup.Security,
                    "Delete Authentication System '{0}' <{1}>.",
                    Definition.Type.DisplayName,
                    Definition.Type.Id);

                scope.Complete();
            }

            // The instance is closed only after the transaction completes. If the delete fails,
            // the instance stays open and usable.
            Close();
        }

        /// <summary>
        /// Upgrades the security systems in a database with new provider versions.
        /// </summary>
        public void EnsureDbConsistency()
        {
            _parent.Repository.EnsureNotInTransaction();

            // Take existing configuration and adapt it for all other supported versions
            SsoProviderEntry lastSupported = _entries.Value.Values.OrderBy(entry => entry.InterfaceVersion.Version).Last();
            foreach (DatabaseInterfaceInfo iface in Repository.DatabaseInterfaces)
            {
                if (_entries.Value.ContainsKey(iface.Id))
                {
                    _entries.Value[iface.Id].Rebuild();
                }
                else
                {
                    SsoProviderEntry newEntry = new SsoProviderEntry(this, iface);
                    newEntry.Configuration = lastSupported.Configuration;

                    _entries.Value.Add(iface.Id, newEntry);
                }
            }

            // Ensure all configurations are adapted to current version and save in DB
            var lastConfig = Provider.GetConfiguration();
            foreach (SsoProviderEntry entry in _entries.Value.Values)
            {
                entry.Configuration = _provider.Value.TransformConfiguration(entry.InterfaceVersion.Version, lastConfig);
            }

            Save(true);
        }

        /// <summary>
        /// Creates entries for all database intrface versions.
        /// </summary>
        public Dictionary<ObjectId, SsoProviderEntry> CreateEntries()
        {
            // Duplicate interface ids would make Add throw, so each interface id appears at most
            // once.
            Dictionary<ObjectId, SsoProviderEntry> entries = new Dictionary<ObjectId, SsoProviderEntry>();
            foreach (DatabaseInterfaceInfo iface in Repository.DatabaseInterfaces)
            {
                entries.Add(iface.Id, new SsoProviderEntry(this, iface));
            }

            return entries;
        }

        /// <summary>
        /// Loads entries from database
        /// </summary>
        private Dictionary<ObjectId, SsoProviderEntry> LoadEntries()
        {
            Dictionary<ObjectId, SsoProviderEntry> result = new Dictionary<ObjectId, SsoProviderEntry>();
            var list = _parent.Repository.SelectObjects(
                ObjectDescriptors.SsoProviderEntry,
                new SelectionSettings(
                    ObjectDescriptors.SsoProviderEntry.Properties.SSOType,
                    Definition.Type.Id.ToString()),
                DataLoadingType.AllRow,
                DataReturnType.DataSet);

            if (list != null)
            {
                SsoProviderEntry entry;
                foreach (ArrayList record in list)
                {
                    entry = new SsoProviderEntry(this, record);
                    // If the current entry was already made from a Load record, that same object
                    // is reused. Then saving or reconfiguring changes the instance the provider
                    // was built from, not a duplicate. The check only works when the current entry
                    // was created before this runs.
                    if (_current.IsValueCreated
                        && _current.Value.InterfaceVersion == entry.InterfaceVersion)
                    {
                        entry = _current.Value;
                    }

                    // A second record for the same interface version makes Add throw an
                    // ArgumentException.
                    result.Add(entry.InterfaceVersion.Id, entry);
                }
            }

            return result;
        }

        /// <summary>
        /// Finds the current configuration entry.
        /// </summary>
        private SsoProviderEntry FindCurrentEntry()
        {
            SsoProviderEntry current;
            // The current interface has priority. If it has no entry, the entry with the highest
            // version is used, and with no entries at all Last throws.
            _entries.Value.TryGetValue(_parent.Repository.CurrentDatabaseInterface.Id, out current);
            if (current == null)
            {
                current = _entries.Value.Values.OrderBy(e => e.InterfaceVersion.Version).Last();
            }

            return current;
        }

        /// <summary>
        /// Loads SSO provider from its assembly.
        /// </summary>
        protected virtual ISsoProvider LoadProvider()
        {
            try
            {
                // The provider assembly is picked for the current database interface and loaded
                // from its own directory by file name without extension.
                string assembly = SsoProviderVersions.GetProviderAssembly(Repository.CurrentDatabaseInterface, this, true);
                AssemblyLoader loader = new AssemblyLoader(Path.GetFileNameWithoutExtension(assembly), true, new[] { Path.GetDirectoryName(assembly) });
                SsoProviderFactory factory = loader.CreateObjectByType<SsoProviderFactory>();
                if (factory == null)
                {
                    throw new SsoProviderException(GetType(), "The provider factory cannot be created.");
                }

                ISsoProvider provider = factory.Create();
                if (provider == null)
                {
                    throw new SsoProviderException(GetType(), "The provider was not created by factory.");
                }

                provider.Configure(_current.Value.Configuration);
                return provider;
            }
            catch (SsoProviderConfigurationException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new SsoProviderLoadException(GetType(), Definition.Type, e);
            }
        }
    }
}
