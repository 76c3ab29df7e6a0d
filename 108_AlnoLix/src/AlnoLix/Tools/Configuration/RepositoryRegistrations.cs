using System;
using System.Collections.Generic;
using System.Linq;

namespace AlnoLix.Tools.Configuration
{
    /// <summary>
    /// Holds all the object stores registrations in the configuration
    /// </summary>
    internal class RepositoryRegistrations : IRepositoryRegistrations
	{
        Configuration _parent;
		List<RepositoryRegistration> _registrations;

        /// <summary>
        /// Constructor
        /// </summary>
        internal RepositoryRegistrations(Configuration parent)
        {
            _parent = parent;
            _registrations = new List<RepositoryRegistration>();
        }

        /// <summary>
        /// Gets the number of object store registrations in this configuration
        /// </summary>
        public int Count
        {
            get { return _registrations.Count; }
        }

        /// <summary>
        /// Gets the object store registration defined under the name, or null if not yet defined
        /// </summary>
        /// <param name="name">Name of the registration to retrieve</param>
        public IRepositoryRegistration this[string name]
        {
            // Names match case-insensitively, so "Prod" and "prod" count as the same registration.
            get { return _registrations.FirstOrDefault<RepositoryRegistration>(registration => string.Compare(registration.Name, name, true) == 0); }
        }

		/// <summary>
		/// Add a new object store registration to the configuration
		/// </summary>
		/// <param name="name">Name of the registration. Must be unique in the configuration</param>
		/// <returns>The object store registration to be maintained</returns>
        public IRepositoryRegistration Add(string name)
        {
            if (_parent.IsReadOnly)
                throw new ReadonlyConfigurationException();

            // Uniqueness is checked only within this configuration, unlike Import, which asks the
            // parent for all configurations.
            if (this[name] != null)
                throw new CommonObjectStoreAlreadyExistException(name);

            RepositoryRegistration registration = new RepositoryRegistration(_parent, name);
			// Defaults are set before the parent is notified, so listeners see a complete
			// registration.
			registration.InitDefaults();
            _registrations.Add(registration);
			_parent.OnAddRegistration(registration);
            return registration;
        }

		/// <summary>
		/// Add a new object store registration to the configuration
		/// </summary>
		/// <param name="name">Name of the registration. Must be unique in the configuration</param>
		/// <param name="database">The database settings of the registration</param>
		/// <returns>The object store registration to be maintained</returns>
		public IRepositoryRegistration Add(string name, IRepositoryDatabase database)
		{
			if (_parent.IsReadOnly)
				throw new ReadonlyConfigurationException();

			if (this[name] != null)
				throw new CommonObjectStoreAlreadyExistException(name);

			RepositoryRegistration registration = new RepositoryRegistration(_parent, name, database);

			registration.InitDefaults();
            _registrations.Add(registration);
			_parent.OnAddRegistration(registration);
            return registration;
		}

        /// <summary>
        /// Add an existing object store registration to the configuration
        /// </summary>
        /// <param name="registration">Name of the registration.</param>
        /// <remarks>The registration name must be unique otherwise the add will silently fail</remarks>
        public void Add(IRepositoryRegistration registration)
        {
            // The cast is unchecked; an implementation of the interface that is not a
            // RepositoryRegistration makes reg null and throws on the next line.
            RepositoryRegistration reg = registration as RepositoryRegistration;
            reg.Configuration = _parent;
            // This overload does not check read-only or name uniqueness, so a duplicate name is
            // added beside the existing one.
            reg.InitDefaults();
            _registrations.Add(reg);
            _parent.OnAddRegistration(reg);
        }
        /// <summary>
        /// Import an object store registration with the given cryptedDefinition
        /// </summary>
        /// <param name="cryptedDefinition">The crypted definition of the registration</param>
        /// <remarks>The registration name must be unique otherwise an exception is thrown</remarks> 
        public IRepositoryRegistration Import(string cryptedDefinition)
        {
            return Import(null, cryptedDefinition);
        }
        /// <summary>
        /// Add import an object store registration with given cryptedDefinition will only create new registry when the names for a registry is unqiue, otherwise the
        /// supplied delegate will be executed to give us a new name on the registry and retry to create the registry
        /// </summary>
        /// <param name="cryptedDefinition">The crypted definition of the registration</param> 
        /// <param name="renameRegistration">Returns a new name for an already existing registration</param>
        /// <returns>The imported registration, or null if no new name was given</returns>
        public IRepositoryRegistration Import(string cryptedDefinition, Func< string, string> renameRegistration)
        {
            IRepositoryRegistration registration = null;
            try
            {
                // The first attempt keeps the name stored in the definition; only a name clash
                // leads to the rename callback.
                registration = Import(null, cryptedDefinition);
            }
            catch (CommonObjectStoreAlreadyExistException ex)
            {
                if(renameRegistration != null)
                {
                    string newRegistryName = renameRegistration(ex.Name);
                    // An empty or null name from the callback cancels the import and returns null
                    // without adding anything.
                    if (string.IsNullOrEmpty(newRegistryName))
                        return null;
                    else
                    {
                        // The retry with the new name is not guarded, so a second clash throws to
                        // the caller.
                        registration = Import(newRegistryName, cryptedDefinition);
                        return registration; 
                    }
                }
                else
                    throw;
                
            }
            return registration; 
        }

        /// <summary>
        /// Remove the object store registration. If it does not exist, this method is ignored
        /// </summary>
        /// <param name="name">Name of the registration to remove</param>
        public void Remove(string name)
        {
            if (_parent.IsReadOnly)
                throw new ReadonlyConfigurationException();

            RepositoryRegistration registration = this[name] as RepositoryRegistration;
            // A missing name gives null, and List.Remove(null) returns false, so nothing is
            // removed or notified.
            if (_registrations.Remove(registration))
            {
                _parent.OnRemoveRegistration(registration);
            }
        }

        #region IEnumerable<RepositoryRegistration> Members

        /// <inheritdoc/>
        public IEnumerator<IRepositoryRegistration> GetEnumerator()
		{
			return _registrations.GetEnumerator();
		}

        /// <inheritdoc/>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion


		#region Internal methods

		/// <summary>
		/// Add a registration to the internal list without notification
		/// </summary>
		/// <param name="registration">The object store registration to add</param>
		internal void AddInternal( RepositoryRegistration registration)
		{
			// Unlike the public Add, no defaults are set and the parent is not notified.
			registration.Configuration = _parent;
			_registrations.Add(registration);
		}

		/// <summary>
		/// Remove a registration to the internal list without notification
		/// </summary>
		/// <param name="registration">The object store registration to remove</param>
        internal void Remove(RepositoryRegistration registration)
        {
			_registrations.Remove(registration);
        }

		/// <summary>
		/// Return deep copy
		/// </summary>
		/// <param name="parent">The new parent configuration</param>
		/// <returns>The copy</returns>
        internal RepositoryRegistrations DeepCopy(Configuration parent)
        {
            RepositoryRegistrations registrations = new RepositoryRegistrations(parent);
            foreach (var item in _registrations)
            {
                // The public Add resets the configuration and defaults on each copy and notifies
                // the new parent for each item.
                registrations.Add(item.DeepCopy());
            }
            return registrations;
        }

		/// <summary>
		/// Save the configuration to the underlying stream
		/// </summary>
		public void Save(ZalneZa.Common.Xml.XmlBuilder builder)
		{
			builder.BeginElement("CommonObjectStores");
			foreach (RepositoryRegistration reg in _registrations)
			{
				// The flag values passed here are fixed for every registration written into the
				// configuration.
				reg.Save(builder, false, true);
			}
			builder.EndElement();
		}

		/// <summary>
		/// Load configuration from source
		/// </summary>
        public void Load(ZalneZa.Common.Xml.XmlLoader loader)
		{
			if (loader.SelectElement("CommonObjectStores"))
			{
				loader.ForEachChildElement(() =>
					{
						// Loaded registrations are added without a uniqueness check or
						// notification, so the stored order and duplicates are kept as they are.
						RepositoryRegistration registration = new RepositoryRegistration(_parent);
						registration.Load(loader);
						_registrations.Add(registration);
					}
				);
				loader.UnselectElement();
			}
		}

		#endregion

        #region Private methods
        /// <summary>
        /// Import an object store registration with the given cryptedDefinition under the given name, or under
        /// the name stored in the definition if no name is given.
        /// </summary>
        /// <param name="name">Name of the registration, or null</param>
        /// <param name="cryptedDefinition">The crypted definition of the registration</param>
        /// <remarks>The registration name must be unique otherwise an exception is thrown</remarks> 
        private IRepositoryRegistration Import(string name, string cryptedDefinition)
        {
            if (_parent.IsReadOnly)
                throw new ReadonlyConfigurationException();

            // A definition that cannot be read gives null and is reported as a configuration
            // version error.
            RepositoryRegistration registration = RepositoryRegistration.ImportInternal(cryptedDefinition);

            if (registration == null)
                throw new InvalidConfigurationVersionException();

            //Change registration name if given
            name = (name ?? registration.Name);

            //Check name availability
            if (_parent.Parent.GetRepositoryRegistration(name) != null)
                throw new CommonObjectStoreAlreadyExistException(name);

            registration.Configuration = _parent;
            registration.Name = name;

            _registrations.Add(registration);
            _parent.OnAddRegistration(registration);

            // Authentication systems are synchronized after the registration is added and the
            // parent notified.
            registration.SynchronizeAuthenticationSystems();

            return registration;
        }

        #endregion
	}
}
