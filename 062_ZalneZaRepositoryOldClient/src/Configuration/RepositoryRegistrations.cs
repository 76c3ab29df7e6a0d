/*
 * Holds one configuration's registrations in a list and guards its writable operations. The public
 * Add, Import and Remove check that the configuration is writable and reject duplicate names. They
 * report each change to the owning configuration through OnAddRegistration and
 * OnRemoveRegistration. AddInternal and Load fill the list without checks or reports, for loading
 * from a service or from XML. Save and Load write and read the list as the children of a
 * CommonObjectStores element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Database;
using ZalneZa.Common.Xml;
using ZalneZa.Repository.Common.Exceptions;

namespace ZalneZa.Repository.OldClient.Configuration
{
    /// <summary>
    /// The registrations of one configuration. Adding and removing tell the configuration (which a registration
    /// service configuration turns into pending service calls); a read-only configuration refuses both.
    /// </summary>
    internal class RepositoryRegistrations : IRepositoryRegistrations
    {
        private readonly Configuration _parent;
        private readonly List<RepositoryRegistration> _registrations;

        internal RepositoryRegistrations(Configuration parent)
        {
            _parent = parent;
            _registrations = new List<RepositoryRegistration>();
        }

        public int Count
        {
            get { return _registrations.Count; }
        }

        public IRepositoryRegistrationOld this[string name]
        {
            // Names match ignoring case; an unknown name gives null.
            get { return _registrations.FirstOrDefault(registration => string.Compare(registration.Name, name, true) == 0); }
        }

        public IRepositoryRegistrationOld this[ObjectId id]
        {
            get { return _registrations.FirstOrDefault(registration => registration.Id == id); }
        }

        /// <summary>
        /// A registration of this configuration that is not added yet.
        /// </summary>
        public IRepositoryRegistrationOld Create()
        {
            var registration = new RepositoryRegistration(_parent);
            registration.InitDefaults();
            return registration;
        }

        public IRepositoryRegistrationOld Add(string name)
        {
            return Add(new RepositoryRegistration(_parent, name));
        }

        public IRepositoryRegistrationOld Add(string name, ProviderType provider, string connectionString)
        {
            return Add(new RepositoryRegistration(_parent, name, provider, connectionString));
        }

        public void Add(IRepositoryRegistrationOld registration)
        {
            // Only RepositoryRegistration instances are accepted; another implementation fails the
            // cast. The registration is moved to this configuration before the duplicate check.
            var reg = (RepositoryRegistration)registration;
            reg.Configuration = _parent;
            Add(reg);
        }

        public IRepositoryRegistrationOld Import(string cryptedDefinition)
        {
            return Import(null, cryptedDefinition);
        }

        /// <summary>
        /// A registration whose name is taken is imported under the name renameRegistration gives; none (empty)
        /// imports nothing.
        /// </summary>
        public IRepositoryRegistrationOld Import(string cryptedDefinition, Func<string, string> renameRegistration)
        {
            try
            {
                return Import(null, cryptedDefinition);
            }
            catch (RepositoryRegistrationAlreadyExistException)
            {
                if (renameRegistration == null)
                    throw;
                // The definition is decoded again only to read its original name for the callback.
                string newName = renameRegistration(RepositoryRegistration.ImportInternal(cryptedDefinition).Name);
                // Example: if "Sales" exists and the callback returns "Sales2", the definition is
                // imported as "Sales2". Returning null or "" gives null and adds nothing, and a
                // name that is also taken throws again, this time uncaught.
                return string.IsNullOrEmpty(newName) ? null : Import(newName, cryptedDefinition);
            }
        }

        public void Remove(string name)
        {
            CheckWritable();
            // An unknown name gives null; List.Remove(null) then returns false, and nothing is
            // reported.
            var registration = this[name] as RepositoryRegistration;
            if (_registrations.Remove(registration))
                _parent.OnRemoveRegistration(registration);
        }

        public IEnumerator<IRepositoryRegistrationOld> GetEnumerator()
        {
            return _registrations.Cast<IRepositoryRegistrationOld>().GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal void AddInternal(RepositoryRegistration registration)
        {
            // Sets the owner, but does not call OnAddRegistration or check for duplicates or
            // read-only state.
            registration.Configuration = _parent;
            _registrations.Add(registration);
        }

        internal void Save(XmlBuilder builder)
        {
            builder.BeginElement("CommonObjectStores");
            foreach (RepositoryRegistration registration in _registrations)
                registration.Save(builder, false, true);
            builder.EndElement();
        }

        internal void Load(XmlLoader loader)
        {
            if (loader.SelectElement("CommonObjectStores"))
            {
                loader.ForEachChildElement(() =>
                {
                    var registration = new RepositoryRegistration(_parent);
                    registration.Load(loader);
                    // Loaded registrations bypass Add, so nothing is queued and no duplicate check
                    // runs.
                    _registrations.Add(registration);
                });
                loader.UnselectElement();
            }
        }

        private RepositoryRegistration Add(RepositoryRegistration registration)
        {
            CheckWritable();
            // Duplicates are looked up only in this configuration, unlike Import, which asks the
            // parent for the name across configurations.
            if (this[registration.Name] != null)
                throw new RepositoryRegistrationAlreadyExistException(GetType(), registration.Name);
            registration.InitDefaults();
            _registrations.Add(registration);
            // Reported after the registration is in the list, so the configuration can queue it.
            _parent.OnAddRegistration(registration);
            return registration;
        }

        private IRepositoryRegistrationOld Import(string name, string cryptedDefinition)
        {
            CheckWritable();
            RepositoryRegistration registration = RepositoryRegistration.ImportInternal(cryptedDefinition);
            if (registration == null)
                ConfigurationExceptionThrower.InvalidConfigurationVersion(GetType());
            name = name ?? registration.Name;
            // The name must be free in every configuration of the parent, not just this one.
            if (_parent.Parent.GetRepositoryRegistration(name) != null)
                throw new RepositoryRegistrationAlreadyExistException(GetType(), name);
            registration.Configuration = _parent;
            registration.Name = name;
            _registrations.Add(registration);
            _parent.OnAddRegistration(registration);
            registration.SynchronizeAuthenticationSystems();
            return registration;
        }

        private void CheckWritable()
        {
            if (_parent.IsReadOnly)
                ConfigurationExceptionThrower.ReadonlyConfiguration(GetType());
        }
    }
}
