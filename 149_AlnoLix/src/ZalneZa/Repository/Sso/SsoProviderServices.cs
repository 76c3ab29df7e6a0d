using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

using ZalneZa.Repository.SsoApi;

using AlnoLix.ServerAPI.Database;
using QuateTo.Tools;

using DWCore = AlnoLix;
using Tools = AlnoLix.Tools;

namespace ZalneZa.Repository.Sso
{
    /// <summary>
    /// Routes provider logging, encryption and list-control creation to the platform's own
    /// services.
    /// </summary>
    class SsoProviderServices : ISsoProviderLog, ISsoCryptography, ISsoProviderListControlFactory
    {
        #region ISsoProviderLog Members

        /// <summary>
        /// The id is forwarded only by LogInfo and LogDebug. The critical, error and warning
        /// overloads drop it.
        /// </summary>
        public void LogCritical(int id, Exception e)
        {
            Tools.Log.LOG.WriteCriticalError(e);
        }

        public void LogError(int id, Exception e)
        {
            Tools.Log.LOG.WriteError(e);
        }

        public void LogCritical(int id, string message)
        {
            Tools.Log.LOG.WriteCriticalError(message);
        }

        public void LogError(int id, string message)
        {
            Tools.Log.LOG.WriteError(message);
        }

        public void LogWarning(int id, string message)
        {
            Tools.Log.LOG.WriteWarning(message);
        }

        public void LogInfo(int id, string message)
        {
            Tools.Log.LOG.WriteInfo((AlnoLix.Tools.Log.LogDWCore)id, message);
        }

        public void LogDebug(int id, string message)
        {
            Tools.Log.LOG.WriteDebug((AlnoLix.Tools.Log.LogDWCore)id, message);
        }
        #endregion

        #region ISsoCryptography Members

        public string Encrypt(string plainText)
        {
            return DWCore.DWCryptography.Encrypt(plainText);
        }

        public string Decrypt(string cryptedText)
        {
            return DWCore.DWCryptography.Decrypt(cryptedText);
        }

        #endregion

        #region ISsoProviderListControlFactory Members

        public ISsoProviderListControl CreateControl()
        {
            // Builds a control with no events receiver.
            return new SsoProviderListControl(null);
        }

        public ISsoProviderListControl CreateControl(ISsoProviderListControlEvents events)
        {
            return new SsoProviderListControl(events);
        }

        #endregion
    }

    /// <summary>
    /// Class représentant une implémentation du service SSO pour tout les produits de la plate-forme
    /// </summary>
    internal class SsoProvider : IEnumerable<SsoProviderEntry>
    {
        #region Attributs privés
        /// <summary>
        /// Existant pour accès aux informations partagées
        /// </summary>
        private SsoProviderManager _manager;
        /// <summary>
        /// Tous les services SSO
        /// </summary>
        private Dictionary<Guid, SsoProviderEntry> _entries;
        /// <summary>
        /// Accès à la version actuelle du service SSO
        /// </summary>
        private SsoProviderEntry _current = null;

        private ISsoProviderInformation _provider;

        private Assembly _assembly;
        #endregion

        /// <summary>
        /// Constructeur du service SSO.
        /// </summary>
        /// <param name="ssoManager">objet existant</param>
        /// <param name="type">type du SSO</param>
        public SsoProvider(SsoProviderManager ssoManager, Guid type)
        {
            _manager = ssoManager;

            ProviderType = type;

            _entries = new Dictionary<Guid, SsoProviderEntry>();
        }

        /// <summary>
        /// Accès à l'objet manager
        /// </summary>
        public SsoProviderManager Manager
        {
            get
			{
				return _manager;
			}
        }

        /// <summary>
        /// Accès au type du service.
        /// </summary>
        public SsoDefinition.Provider Type
        {
            get
            {
                return SsoDefinition.GetProvider(ProviderType);	
            }
        }

        /// <summary>
        /// Type du service SSO.
        /// </summary>
        public Guid ProviderType { get; private set; }

        /// <summary>
        /// Accès aux informations du service en cours d'utilisation
        /// </summary>
        public ISsoProviderInformation Provider
        {
            get
            {
                // The provider is built from the current entry's implementation and configured
                // only once, on first access. OnAssemblyUpdated clears it so the next access
                // builds and configures it again.
                if (_provider == null)
                {
                    if (_current.Implementation == SsoImplementation.Old)
                        _provider = new SsoProviderInformationOld(_manager, this);
                    else
                        _provider = new SsoProviderInformation(_manager, this);

                    _provider.Service<ISsoProviderConfiguration>().Configure();
                }

                return _provider;
            }
        }

        /// <summary>
        /// Nom de l'assembly en cours d'utilisation
        /// </summary>
        public AssemblyName AssemblyFullName
        {
            get
            {
                return _current.AssemblyFullName;
            }
        }

        /// <summary>
        /// Assembly en cours d'utilisation
        /// </summary>
        public Assembly Assembly
        {
            get
            {
                // Loaded on first access and cached until OnAssemblyUpdated clears it.
                if (_assembly == null)
                    LoadAssembly();

                return _assembly;
            }
        }

        /// <summary>
        /// Configuration utilisée
        /// 
        /// Entrée en base : Pas WYSIWYGNamePair mais WYSIWYGTextValue
        /// </summary>
        public string Configuration
        {
            get
            {
                return _current.Configuration;
            }
        }

        /// <summary>
        /// Chargement des informations depuis la base de donnée
        /// </summary>
        public void Load()
        {
            // The filter compares SSOType as an upper-case string, so a ProviderType of
            // 1b4e28ba-2fa1-11d2-883f-0016d3cca427 gives
            // @@SSOType='1B4E28BA-2FA1-11D2-883F-0016D3CCA427'.
            string filter = string.Format("@@{0}='{1}'", "SSOType", ProviderType.ToString().ToUpper());

            _entries.Clear();

            using (DataTable serverTable = _manager.Connection.SelectObjects("SsoProviderEntry", filter, string.Empty, false))
            {
                foreach (DataRow serverRow in serverTable.Rows)
                {
                    SsoProviderEntry sso = new SsoProviderEntry(this);
                    sso.Load(serverRow);
                    // Entries are keyed by VersionId, so two rows with the same version make Add
                    // throw and stop the load.
                    _entries.Add(sso.VersionId, sso);
                }
            }

            // Pour une nouvelle installation, les services ne sont pas configuré pour l'environnement en cours
            _entries.TryGetValue((_manager.Connection as IDWCoreAdministration).CurrentDatabaseInterface.Id, out _current);

            if (_current == null)
            {
                // When no entry matches the current database interface, the entry with the highest
                // interface version is used, so of 2.1 and 3.0 it takes 3.0. With no entries at
                // all, Last throws.
                _current = _entries.Values.OrderBy<SsoProviderEntry, Version>(entry => entry.InterfaceVersion.Version).Last();
            }
        }

        /// <summary>
        /// Enregistrement des informations dans la base de donnée
        /// </summary>
        public void Save()
        {
            foreach (SsoProviderEntry sso in _entries.Values)
            {
                // An empty Id marks an entry that has never been stored. It is inserted and
                // checked in, and its Id is then set so the next Save updates it instead.
                if (sso.Id == Guid.Empty)
                {
                    using (DataTable tableInsert = _manager.Connection.SelectBlanco("SsoProviderEntry"))
                    {
                        // When no blank table comes back, the entry keeps an empty Id and is
                        // inserted again on a later Save.
                        if (tableInsert != null)
                        {
                            DataRow row = tableInsert.NewRow();

                            sso.Save(row);
                            tableInsert.Rows.Add(row);

                            string id = _manager.Connection.Insert("SsoProviderEntry", tableInsert);
                            _manager.Connection.Checkin("SsoProviderEntry", id, false, String.Empty);

                            sso.Id = new Guid(id);
                        }
                    }

                    continue;
                }

                // Ids are passed in upper case, the same form as the filter in Load.
                string sid = sso.Id.ToString().ToUpper();

                // The row is checked out before being read for update, and it is written back only
                // when exactly one row is found.
                _manager.Connection.Checkout("SsoProviderEntry", sid, false, false);

                using (DataTable tableUpdate = _manager.Connection.SelectObject("SsoProviderEntry", sid, true))
                {
                    if (tableUpdate.Rows.Count == 1)
                    {
                        sso.Save(tableUpdate.Rows[0]);

                        _manager.Connection.Update("SsoProviderEntry", sid, tableUpdate);
                        _manager.Connection.Checkin("SsoProviderEntry", sid, false, string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Ajoute un SSO pour la version indiquée
        /// </summary>
        public SsoProviderEntry Add(IDatabaseInterfaceInfo version, SsoImplementation implementation, Assembly ssoAssembly)
        {
            // Il ne peut y avoir qu'un seul SSO pour une version d'un produit
            if (_entries.ContainsKey(version.Id))
                return null;

            SsoProviderEntry entry = new SsoProviderEntry(this, SsoImplementation.New, ProviderType, version.Id);
            entry.SetAssembly(implementation, ssoAssembly);

            _entries.Add(entry.VersionId, entry);

            // The current entry is set only if none is set yet and the added version is the
            // current database interface.
            if (_current == null)
                _entries.TryGetValue((_manager.Connection as IDWCoreAdministration).CurrentDatabaseInterface.Id, out _current);

            return entry;
        }

        /// <summary>
        /// Ajoute un SSO pour la version indiquée
        /// </summary>
        public SsoProviderEntry Add(IDatabaseInterfaceInfo version, SsoProviderEntry source)
        {
            // Il ne peut y avoir qu'un seul SSO pour une version d'un produit
            if (_entries.ContainsKey(version.Id))
                return null;

            SsoProviderEntry entry = new SsoProviderEntry(source, version.Id);

            _entries.Add(entry.VersionId, entry);

            if (_current == null)
                _entries.TryGetValue((_manager.Connection as IDWCoreAdministration).CurrentDatabaseInterface.Id, out _current);

            return entry;
        }

        public void OnAssemblyUpdated()
        {
            // Clearing both fields makes the next access reload the assembly and rebuild the
            // provider from the current entry.
            _assembly = null;
            _provider = null;
        }

        #region IDisposable Members

        public void Dispose()
        {
            if (_provider != null)
            {
                _provider.Dispose();
                _provider = null;
            }

            // After Dispose the entries are gone, so enumerating or saving no longer works.
            _entries = null;
        }

        #endregion

        #region IEnumerable Members

        public IEnumerator<SsoProviderEntry> GetEnumerator()
        {
            return _entries.Values.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Modification au niveau des assemblies connues
        /// Il recharge l'assembly pour chaque plate-forme sinon, il y a plusieurs instances d'une même classe
        /// </summary>
        private void LoadAssembly()
        {
            try
            {
				// Vérification sur l'assembly déjà utilisée
				AssemblyName assemblyName = Assembly.GetExecutingAssembly().GetReferencedAssemblies().FirstOrDefault(a => a.FullName == _current.AssemblyFullName.FullName);
				// This check only writes a log line. It never stops the loading below.
				if (assemblyName != null)
				{
					Tools.Log.LOG.WriteInfo(Tools.Log.LogDWCore.System, "SSO provider assembly already in Process." + assemblyName.FullName);
				}

                // En premier charge la librarie depuis l'image disque
                try
                {
                    // The installed library is tried first. Any failure here is swallowed so that
                    // the copy stored in the database is tried next.
                    _assembly = Assembly.Load(_current.AssemblyFullName);
					if (_assembly != null && _assembly.FullName == _current.AssemblyFullName.FullName)
					{
						Tools.Log.LOG.WriteInfo(Tools.Log.LogDWCore.System, "SSO provider assembly loaded from GAC : " + _assembly.FullName);
						return;
					}
				}
                catch { }

				// A load from bytes can return an assembly of another version already in the
				// process, so the load is tried up to five times. Any exception in the loop is
				// wrapped in DWCoreSsoProviderNotLoaded.
				for (int attempt = 0; attempt < 5; ++attempt)
				{
					// Chargement de l'assembly
					_assembly = Assembly.Load(_current.AssemblyStream);
					// Si l'assembly est strictement le meme
					if (_assembly.FullName == _current.AssemblyFullName.FullName)
					{
						Tools.Log.LOG.WriteInfo(Tools.Log.LogDWCore.System, "SSO provider assembly loaded from DB : " + _assembly.FullName);
						return;
					}
					// Sur une architecture avec des versions differentes, on peut recevoir
					// une Assembly des services SSO d'une version differente (en version plus recente)
					// Tout depend sans doute de l'ordre de chargement, et si une version
					// plus récente a été chargée au démarrage et jamais déchargée
					// D'où la boucle essai répété des chargements
					Tools.Log.LOG.WriteInfo(Tools.Log.LogDWCore.System, "Wrong SSO provider assembly loaded from DB : " + _assembly.FullName);
				}
            }
            catch (Exception ex)
            {
                throw new DWCoreSsoProviderNotLoaded(ex);
            }

			// Reached only when no attempt gave the exact full name of the current entry.
			throw new DWCoreSsoProviderNotLoaded();
        }
    }
}
