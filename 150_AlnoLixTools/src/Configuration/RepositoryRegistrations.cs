namespace AlnoLix.Tools.Configuration
{
	using QuateTo.Tools;
	using ZalneZa.Common.Xml;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// Manages repository registrations.
	/// </summary>
	internal class RepositoryRegistrations : IRepositoryRegistrations
	{
		private Configuration _parent;
		private List<RepositoryRegistration> _registrations;

		internal RepositoryRegistrations(Configuration parent)
		{
			_parent = parent;
			_registrations = new List<RepositoryRegistration>();
		}

		#region IRepositoryRegistrations Members

		/// <summary>
		/// Gets the number of registrations in the collection.
		/// </summary>
		public int Count
		{
			get { return _registrations.Count; }
		}

		/// <summary>
		/// Gets the registration matching the specified instance
		/// </summary>
		/// <param name="name">task manager registrations</param>
		public IRepositoryRegistration this[string name]
		{
			get { return _registrations.FirstOrDefault(registration => string.Compare(registration.Name, name, true) == 0); }
		}

		/// <summary>
		/// Creates a new registration with the specified name in the collection.
		/// </summary>
		/// <param name="name">task manager name</param>
		public IRepositoryRegistration Add(string name)
		{
			// Both checks run before the registration is built, so a failed Add leaves the
			// collection unchanged; the duplicate check covers only this collection and ignores
			// case.
			if (_parent.IsReadOnly) throw new ReadonlyConfigurationException();
			if (this[name] != null) throw new CommonObjectStoreAlreadyExistException(name);
			RepositoryRegistration registration = new RepositoryRegistration(_parent, name);
			registration.InitDefaults();
			_registrations.Add(registration);
			// The parent is notified only after the registration is in the list.
			_parent.OnAddRegistration(registration);
			return registration;
		}

		public IRepositoryRegistration Add(string name, IRepositoryDatabase database)
		{
			if (_parent.IsReadOnly) throw new ReadonlyConfigurationException();
			if (this[name] != null) throw new CommonObjectStoreAlreadyExistException(name);
			RepositoryRegistration registration = new RepositoryRegistration(_parent, name, database);
			registration.InitDefaults();
			_registrations.Add(registration);

			_parent.OnAddRegistration(registration);
			return registration;
		}

		/// <summary>
		/// Unlike the other Add overloads, this one checks neither read-only state nor duplicate
		/// names, and the registration is re-parented to this configuration.
		/// </summary>
		public void Add(IRepositoryRegistration registration)
		{
			RepositoryRegistration theRegistration = registration as RepositoryRegistration;
			theRegistration.Configuration = _parent;
			theRegistration.InitDefaults();
			_registrations.Add(theRegistration);

			_parent.OnAddRegistration(theRegistration);
		}

		/// <summary>
		/// Imports the definition of a task manager registration.
		/// </summary>
		/// <param name="cryptedDefinition">encrypted definition to import</param>
		public IRepositoryRegistration Import(string cryptedDefinition)
		{
			return Import(null, cryptedDefinition);
		}

		/// <summary>
		/// Imports the definition of a task manager registration.
		/// </summary>
		/// <param name="cryptedDefinition">encrypted definition to import</param>
		/// <param name="renameRegistration">delegate fonction called when a registration having the same name already exists, return the new name for the registration to import or null to drop the import.</param>
		public IRepositoryRegistration Import(string cryptedDefinition, Func<string, string> renameRegistration)
		{
			IRepositoryRegistration instance = null;
			try
			{
				// First try keeps the name stored in the definition; on a clash the callback may
				// supply a new name, and a null or empty answer cancels the import.
				instance = Import(null, cryptedDefinition);
			}
			catch (CommonObjectStoreAlreadyExistException e)
			{
				if (renameRegistration != null)
				{
					string newName = renameRegistration(e.Name);
					if (string.IsNullOrEmpty(newName))
						return null; // Cancel the import is renameRegistration return null
					// If the new name also clashes, this second attempt throws without calling the
					// callback again.
					instance = Import(newName, cryptedDefinition);
				}
				else
				{
					// With no callback the clash is passed on to the caller.
					throw;
				}
			}
			return instance;
		}


		/// <summary>
		/// Removes a task manager registration.
		/// </summary>
		/// <param name="name">registration name to remove</param>
		public void Remove(string name)
		{
			if (_parent.IsReadOnly) throw new ReadonlyConfigurationException();
			// An unknown name gives null, which List.Remove does not find, so nothing is removed
			// and no notification is raised.
			var registration = this[name] as RepositoryRegistration;
			if (_registrations.Remove(registration))
				_parent.OnRemoveRegistration(registration);
		}

		#endregion

		/// <summary>
		/// Returns an enumerator for this collection.
		/// </summary>
		/// <returns>An enumerator object</returns>
		public IEnumerator<IRepositoryRegistration> GetEnumerator()
		{
			return _registrations.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		/// <summary>
		/// Adds without defaults, duplicate or read-only checks and without notifying the parent;
		/// used for internal rebuilding.
		/// </summary>
		internal void AddInternal(RepositoryRegistration registration)
		{
			registration.Configuration = _parent;
			_registrations.Add(registration);
		}

		/// <summary>
		/// Removes a registration object from the collection.
		/// </summary>
		/// <param name="registration">registration object to remove</param>
		internal void Remove(RepositoryRegistration registration)
		{
			_registrations.Remove(registration);
		}

		internal RepositoryRegistrations DeepCopy(Configuration parent)
		{
			RepositoryRegistrations registrations = new RepositoryRegistrations(parent);
			foreach (var registration in _registrations)
			{
				// Copies go through the public Add, so each copy is re-parented and gets
				// InitDefaults and an add notification on the new parent.
				registrations.Add(registration.DeepCopy());
			}
			return registrations;
		}

		public void Save(XmlBuilder builder)
		{
			builder.BeginElement("CommonObjectStores");
			foreach (RepositoryRegistration registration in _registrations)
			{
				// Every registration is written as a child of a single CommonObjectStores element,
				// the same element Load reads back.
				registration.Save(builder, false, true);
			}
			
			builder.EndElement();
		}

		public void Load(XmlLoader loader)
		{
			// A missing CommonObjectStores element leaves the collection as it is instead of
			// failing.
			if (loader.SelectElement("CommonObjectStores"))
			{
				loader.ForEachChildElement(
					() =>
					{
						RepositoryRegistration registration = new RepositoryRegistration(_parent);
						registration.Load(loader);
						// Loaded registrations are appended without duplicate checks or
						// notifications.
						_registrations.Add(registration);
					}
				);
				loader.UnselectElement();
			}
		}

		#region Privates

		private IRepositoryRegistration Import(string name, string cryptedDefinition)
		{
			if (_parent.IsReadOnly)
				throw new ReadonlyConfigurationException();
			RepositoryRegistration registration = RepositoryRegistration.ImportInternal(cryptedDefinition);
			// A null import result is reported as a version mismatch.
			if (registration == null) throw new InvalidConfigurationVersionException();

			name = name ?? registration.Name;
			// Uniqueness is checked across all scopes of the owning DWCoreConfiguration, not just
			// this collection, so a name used in any scope blocks the import.
			if (_parent.Parent.GetRepositoryRegistration(name) != null)
				throw new CommonObjectStoreAlreadyExistException(name);

			registration.Configuration = _parent;
			// The explicit name, when given, replaces the one stored in the definition.
			registration.Name = name;

			_registrations.Add(registration);

			_parent.OnAddRegistration(registration);
			return registration;
		}

		#endregion
	}
}
