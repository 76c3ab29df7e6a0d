/*
 * Keeps all repository registrations in a dictionary keyed by name and persists them as one XML
 * document in a file beside the assembly. That file stays locked against other writers for as long
 * as the object lives. The constructor opens the file and either writes an empty document, if the
 * file was new, or loads every registration from it. Add and Remove change memory only. Nothing
 * reaches the file until Save rewrites the whole document, and Dispose releases the file.
 */
namespace ZalneZa.Repository.RegistrationService
{
	using System;
	using System.Collections.Generic;
    using System.IO;

    using ZalneZa.Repository.Sso;

    using ZalneZa.Common.Xml;

	internal sealed class RepositoryRegistrations : IEnumerable<RepositoryRegistration>, IDisposable
	{
		private const string RegistrationsFile = "ZalneZa.Repository.RegistrationService.Registrations.config";
        /// <summary>
        /// Passed to XmlBuilder together with the root element name when saving.
        /// </summary>
        private const int Version = 1;

		/// <summary>
		/// Uses the default string comparer, so names are case-sensitive: "Sales" and "sales" are
		/// separate entries.
		/// </summary>
		private Dictionary<string, RepositoryRegistration> _registrations;
        private LockedFile _regFile;

		public RepositoryRegistrations()
		{
			_registrations = new Dictionary<string, RepositoryRegistration>();

            // The file sits next to the executable (this assembly, also under a service host such as
            // mono-service), not beside the working directory.
            string file = Path.GetDirectoryName(typeof(RepositoryRegistrations).Assembly.Location) + '\\' + RegistrationsFile;
            _regFile = new LockedFile(file);

            if (_regFile.IsNew)
            {
                // Writes an empty RepositoryRegistrations document, so a new file holds valid
                // content from the start.
                SaveInternal();
            }
            else
            {
                Load();
            }
		}

        public int Count
        {
            get
            {
                return _registrations.Count;
            }
        }

		/// <summary>
		/// Returns null for an unknown name instead of throwing.
		/// </summary>
		public RepositoryRegistration this[string name]
		{
			get
			{
				RepositoryRegistration registration;
				_registrations.TryGetValue(name, out registration);

				return registration;
			}
		}

		/// <summary>
		/// Returns null for a name already present, so callers detect duplicates without an
		/// exception. A new entry gets no applications and the basic SSO provider as its only
		/// authentication system.
		/// </summary>
		public RepositoryRegistration Add(string name)
        {
            lock (this)
            {
                if (_registrations.ContainsKey(name))
                {
                    return null;
                }

                RepositoryRegistration registration = new RepositoryRegistration();
                registration.Name = name;
                registration.Applications = new List<Guid>();
                registration.AuthenticationSystems = new List<Guid>();
                registration.AuthenticationSystems.Add(SsoDefinition.BasicSsoProviderType);

                _registrations.Add(name, registration);
                return registration;
            }
		}

        /// <summary>
        /// Fills in the incoming object in place and stores that same object. Only a null list is
        /// replaced: an empty authentication list stays empty, while a null one gets the basic SSO
        /// provider.
        /// </summary>
        public RepositoryRegistration Add(RepositoryRegistration registration)
        {
            if (registration == null)
            {
                return null;
            }

            lock (this)
            {
                if (_registrations.ContainsKey(registration.Name))
                {
                    return null;
                }

                if (registration.Applications == null)
                {
                    registration.Applications = new List<Guid>();
                }

                if (registration.AuthenticationSystems == null)
                {
                    registration.AuthenticationSystems = new List<Guid>();
                    registration.AuthenticationSystems.Add(SsoDefinition.BasicSsoProviderType);
                }

                _registrations.Add(registration.Name, registration);
                return registration;
            }
        }

		public bool Remove(string name)
		{
			lock (this)
			{
				return _registrations.Remove(name);
			}
		}

        /// <summary>
        /// Returns false when the write fails. The error is logged, not thrown.
        /// </summary>
        public bool Save()
        {
            return SaveInternal();
        }

		#region IEnumerable Members

		/// <summary>
		/// Enumerates the live dictionary, so an Add or Remove during enumeration makes the
		/// enumerator throw.
		/// </summary>
		public IEnumerator<RepositoryRegistration> GetEnumerator()
		{
			return _registrations.Values.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion

        #region IDisposable Members

        /// <summary>
        /// Only releases the file lock; pending changes are not saved.
        /// </summary>
        public void Dispose()
        {
            if (_regFile != null)
            {
                _regFile.Dispose();
                _regFile = null;
            }
        }

        #endregion

        /// <summary>
        /// A load failure is logged, the file is released and the error is passed on, so the service
        /// does not start with a partial set.
        /// </summary>
        private void Load()
        {
            try
            {
                string registrations = _regFile.Read();
                // Empty file content yields no registrations instead of an XML error.
                if (!string.IsNullOrEmpty(registrations))
                {
                    XmlLoader loader = new XmlLoader(registrations);
                    loader.ForEachChildElement(
                        () =>
                            {
                                RepositoryRegistration registration = new RepositoryRegistration();
                                registration.Load(loader);
                                // Two entries with the same name make Add throw, and that reaches
                                // the catch below like any parse error.
                                _registrations.Add(registration.Name, registration);
                            });
                }
            }
            catch (Exception ex)
            {
                Log.Error("Cannot load registrations file because: {0}", ex.Message);
                Dispose();
                throw;
            }
        }

        private bool SaveInternal()
        {
            lock (this)
            {
                // Built under the same lock as Add and Remove, so the dictionary cannot change
                // while it is being written out.
                XmlBuilder builder = new XmlBuilder("RepositoryRegistrations", Version);
                foreach (RepositoryRegistration registration in _registrations.Values)
                {
                    registration.Save(builder);
                }

                try
                {
                    _regFile.Write(builder.Result);
                    return true;
                }
                catch (Exception ex)
                {
                    Log.Error("Cannot save registrations because: {0}", ex.Message);
                }
            }

            // Reached only when the write failed.
            return false;
        }
    }
}
