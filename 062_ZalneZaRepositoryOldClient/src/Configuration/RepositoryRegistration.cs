/*
 * Holds one repository registration of a configuration: its name, description, tenant, connection
 * packet, authentication system ids and application ids. Property setters that change a value
 * notify the configuration's parent through HandleRepositoryRegistrationChanged, with a snapshot
 * built by ToInfo. A connection change also marks authentication systems outdated and asks the
 * parent to deactivate the repository. XML persistence runs through
 * RepositoryRegistrationSerializer: Save writes a snapshot and records the version it reports,
 * while Load and Refresh copy a loaded admin info into the fields via ReloadProperties. Schema and
 * user-management calls are forwarded to the Administration of the parent's first service
 * provider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Collections;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.Schema;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Security;
using ZalneZa.Common.Utils;
using ZalneZa.Common.Xml;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Administration;
using ZalneZa.Repository.Common.Utils;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.OldClient.Configuration
{
	class RepositoryRegistration : IRepositoryRegistration, ITypedServiceProvider, IRepositoryRegistrationOld, IRepositoryRegistrationEx
	{
		/// <summary>
		/// Format version for written XML. Upgrade and ImportInternal compare the loaded version
		/// against it, and the AuthenticationSystems getter treats versions below 3 as legacy.
		/// </summary>
		const int Version = 4;

		/// <summary>
		/// Version reported by the last XML load or save; a freshly constructed instance starts at
		/// Version.
		/// </summary>
		private int _loadedVersion;
		private string _name;
		private string _uniqueName;
		private List<ObjectId> _authentications;
		private List<ObjectId> _applications;
		private string _description;
		private Tenant _tenant;
		/// <summary>
		/// When true, the next XML Save first resynchronizes authentication systems from the
		/// callback. It is set on construction and on connection change, and cleared by a
		/// successful sync or by ReloadProperties.
		/// </summary>
		private bool _authSystemsOutdated;
		/// <summary>
		/// True only while Save(arguments) runs, so a Refresh triggered during the parent's save
		/// does not overwrite in-memory fields.
		/// </summary>
		private bool _saving;
		private ConnectionStringPacket _connection;

		#region Constructors

		/// <summary>
		/// Every public constructor chains here, so each instance gets a new Id, an empty
		/// connection and empty lists. The tenant is taken from UserContext only when that context
		/// is valid.
		/// </summary>
		private RepositoryRegistration()
		{
			State = RepositoryRegistrationState.Unknown;
			_loadedVersion = Version;
			Id = ObjectId.NewId();
			_connection = ConnectionStringPacket.Empty;
			_authentications = new List<ObjectId>();
			_applications = new List<ObjectId>();
			_authSystemsOutdated = true;
			_saving = false;

			if (UserContext.IsValid)
				_tenant = UserContext.Tenant;
		}

		public RepositoryRegistration(Configuration parent)
			: this()
		{
			Configuration = parent;
		}

		public RepositoryRegistration(Configuration parent, string name)
			: this()
		{
			Configuration = parent;
			_name = name;
		}

		public RepositoryRegistration(Configuration parent, ProviderType provider, string connectionString)
			: this()
		{
			Configuration = parent;
			// The raw connection string is parsed by the provider's builder and packed, so the
			// provider is stored inside the packet.
			_connection = provider.ToBuilder(connectionString).Pack();
		}

		public RepositoryRegistration(Configuration parent, string name, ProviderType provider, string connectionString)
			: this()
		{
			Configuration = parent;
			_name = name;
			_connection = provider.ToBuilder(connectionString).Pack();
		}
		#endregion

		#region IRepositoryRegistration

		public ObjectId Id { get; internal set; }
		public string Name
		{
			get { return _name; }
			set
			{
				// The equality check runs before validation, so assigning the current value, even
				// null, returns without throwing or notifying.
				if (value == _name)
					return;

				// Whitespace-only names are rejected as well as null and empty ones.
				if (value.IsNullOrEmptyAfterTrim())
					throw new ArgumentException(Strings_Exceptions.Exp_ValueIsNullOrEmptyException);

				_name = value;
				OnChange();
			}
		}

		public string UniqueName
		{
			get
			{
				// Computed once and cached; later Name changes do not reset it.
				if (_uniqueName == null)
				    _uniqueName = GenerateUniqueName(Configuration, _name);

				return _uniqueName;
			}
		}
		public string Description
		{
			get { return _description; }
			set
			{
				if (value == _description)
					return;

				_description = value;
				OnChange();
			}
		}
		public IEnumerable<ObjectId> AuthenticationSystems
		{
			get
			{
				// Legacy registrations (version below 3) with no stored ids ask the callback for
				// SSO providers. Exceptions are swallowed and the current list is returned.
				// Because results are appended, a non-empty answer stops further fetches.
				var loadFromService = _loadedVersion < 3 && _authentications.Count == 0;

				if (loadFromService)
				{
					try
					{
						var ssoProviders = Configuration.Parent.Callback.GetSsoProviders(Id);

						if (ssoProviders != null)
							_authentications.AddRange(ssoProviders);
					}
					catch
					{}
				}

				// ToArray hands out a copy, so callers cannot alter the internal list.
				return _authentications.ToArray();
			}
			set
			{
				// A null assignment becomes an empty list.
				_authentications = (value != null)
					? value.ToList()
					: new List<ObjectId>();
				OnChange();
			}
		}
		public IEnumerable<AuthenticationSystem> AuthenticationSystemsEx
		{
			// Ids with no known system are dropped after lookup, and repeated systems are removed.
			get { return AuthenticationSystems.Select(ZalneZa.Common.Security.AuthenticationSystems.Get).Where(s => s != null).Distinct(); }
		}
		public Tenant Tenant
		{
			get
			{
				// Outside service scope, a valid user context overrides the stored tenant. The
				// setter still stores _tenant, which service-scope reads return.
				if (Configuration != null && Configuration.Type != ConfigurationScope.Service && UserContext.IsValid)
					return UserContext.Tenant;

				return _tenant;
			}
			set
			{
				if (value == _tenant)
					return;

				_tenant = value;
				OnTenantChange();
			}
		}
		public ApplicationDescriptor[] Applications
		{
			// Ids are stored in collapsed form, expanded when read and collapsed again when
			// written.
			get { return RepositoryRegistrationHelper.ExpandApplications(_applications).Select(ZalneZa.Common.Applications.Get).ToArray(); }
			set
			{
				if (value == null)
					_applications = new List<ObjectId>();
				else
				{
					_applications =
						RepositoryRegistrationHelper.CollapseApplications(value.Select(a => a.Id).ToList());
				}

				OnChange();
			}
		}
		public ProviderType Provider
		{
			get { return Connection.Provider; }
			// Provider and ConnectionString rebuild the packet, keeping its other parts. They go
			// through the Connection setter so its checks and notifications still apply.
			set { Connection = new ConnectionStringPacket(value, Connection.DataSourceType, ConnectionString); }
		}
		public string ConnectionString
		{
			get { return Connection.ConnectionString; }
			set { Connection = new ConnectionStringPacket(Provider, Connection.DataSourceType, value); }
		}
		public ConnectionStringPacket Connection
		{
			get { return _connection; }
			set
			{
				if (value == _connection)
					return;

				if (value == null)
					throw new ArgumentException("Connection string is empty");

				// Runs before assignment, so a registration used by an SSO link throws with its
				// connection unchanged.
				CheckIfUsedBySsoLink();

				_connection = value;
				// The general change notification goes first; then OnConnectionChange invalidates
				// authentication systems and deactivates the repository.
				OnChange();
				OnConnectionChange();
			}
		}

        public RepositoryRegistrationState State { get; set; }

        public bool IsMaster { get; set; }

		public string Export()
		{
			return ExportInternal(full: true);
		}

		public void Save()
		{
		    Save(null);
		}

        public void Save(RepositoryRegistrationSaveArguments arguments)
		{
			// The finally block clears the flag even if the parent's save throws; in that case
			// OnChange is skipped.
			_saving = true;

			try
			{
				Parent.Save();
			}
			finally
			{
				_saving = false;
			}

			OnChange();
		}

		public bool Remove()
		{
			// Removal is keyed by Name, not Id.
			Parent.Registrations.Remove(Name);
			return true;
		}

		public RepositoryDatabaseSchemaStatus GetDatabaseSchemaStatus()
		{
			return GetDatabaseSchemaStatusEx().Status;
		}

	    public RepositorySchemaStatusDescriptor GetDatabaseSchemaStatusEx()
	    {
			// The schema operations below all use the first service provider. Where a user is
			// needed, it is the descriptor built by User.
			return Configuration.Parent.ServiceProviders.First().Administration.GetDatabaseSchemaStatus(User, Id);
	    }

	    public void CreateRepositorySchema(CreateDatabaseDescriptor descriptor)
		{
			Configuration.Parent.ServiceProviders.First().Administration.CreateRepositorySchema(User, Id, descriptor);
		}

		public void DeleteRepositorySchema(DropDatabaseDescriptor descriptor)
		{
			Configuration.Parent.ServiceProviders.First().Administration.DeleteRepositorySchema(User, Id, descriptor);
		}

		public void UpdateRepositorySchema()
		{
			Configuration.Parent.ServiceProviders.First().Administration.UpdateRepositorySchema(Id);
		}

		public void UpdateRepositorySchema(string user, string password)
		{
			Configuration.Parent.ServiceProviders.First().Administration.UpdateRepositorySchemaWithSimpleAuthentication(Id, new AuthenticationContext(user, password));
		}

		public void ApplyUserManagementLink()
		{
		    Configuration.Parent.ServiceProviders.First().Administration.ApplyUserManagementLink(Id);
		}

		public void ResetUserManagementLink(ObjectId providerId, string userName, string password)
		{
            Configuration.Parent.ServiceProviders.First().Administration.ResetUserManagementLink(Id, providerId, userName, new SecuredString(password));
        }
		#endregion

		#region IRepositoryRegistrationOld

		public IRepositoryConfiguration Parent { get { return Configuration; } }
		public void Upgrade()
		{
			// Expects the parent's save to rewrite this registration and update _loadedVersion
			// through the XML Save. If the version still differs afterwards, upgrading fails.
			if (_loadedVersion != Version)
				Parent.Save();

			if (_loadedVersion != Version)
				throw new RepositoryException(GetType(), "Cannot upgrade repository registration '{0}'", Name);
		}

		public bool SynchronizeAuthenticationSystems()
		{
			// With no callback, or a null answer, the list falls back to Basic alone and false is
			// returned. _authSystemsOutdated stays set, so the next save tries again.
			var ssoProviders = Configuration.Parent.Callback != null
				? Configuration.Parent.Callback.GetSsoProviders(Id)
				: null;

			if (ssoProviders == null)
			{
				_authentications = new List<ObjectId>{ZalneZa.Common.Security.AuthenticationSystems.Basic.Id};
				return false;
			}

			_authentications = ssoProviders.ToList();
			_authSystemsOutdated = false;
			return true;
		}

		public override int GetHashCode()
		{
			// Hashes by Id, matching Equals.
			return Id.GetHashCode();
		}

		public T Service<T>() where T : class
		{
			TypedServiceProvider.AssertServiceNotSupported<T>();
			return default(T);
		}

		public override string ToString()
		{
			return Name;
		}

		public override bool Equals(object obj)
		{
			// Equality is by Id, so a DeepCopy compares equal to its source.
			var registration = obj as RepositoryRegistration;

			if (registration == null)
				return false;

			if (ReferenceEquals(this, registration))
				return true;

			return Id == registration.Id;
		}

		public static bool operator ==(RepositoryRegistration a, RepositoryRegistration b)
		{
			// Two nulls are equal, and one null is unequal, before Equals is reached.
			if (ReferenceEquals(a, null) && ReferenceEquals(b, null))
				return true;

			if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
				return false;

			return a.Equals(b);
		}

		public static bool operator !=(RepositoryRegistration a, RepositoryRegistration b)
		{
			return !(a == b);
		}

		#endregion // IRepositoryRegistrationOld

		#region Internal

		internal Configuration Configuration { get; set; }

		private UserDescriptor User
		{
			// Wraps the current user with empty ids for the administration calls.
			get { return new UserDescriptor(UserContext.User, ObjectId.Empty, ObjectId.Empty, ObjectId.Empty); }
		}

		internal void InitDefaults()
		{
			// Defaults are every known application and an empty authentication id.
			_applications.AddRange(ZalneZa.Common.Applications.All.Select(a => a.Id));
			_authentications.Add(ObjectId.Empty);

		}

		internal RepositoryRegistration DeepCopy()
		{
			// The private constructor generates a new Id and tenant first; the initializer then
			// overwrites both. The Tenant getter is used, so the copy may receive the context
			// tenant. The copy has no Configuration, so its setters send no notifications.
			var copy =
				new RepositoryRegistration
				{
					Id = Id,
					_name = Name,
					_description = Description,
					_tenant = Tenant,
					_connection = _connection.TryClone(),
					State = State
				};

			// Reading UniqueName forces generation on the source before it is copied.
			copy._uniqueName = UniqueName;
			// The lists are copied so the two instances can be changed independently.
			copy._authentications = new List<ObjectId>(_authentications);
			copy._applications = new List<ObjectId>(_applications);
			return copy;
		}

		internal void Save(XmlBuilder builder, bool alone, bool full)
		{
			if (_authSystemsOutdated)
                SynchronizeAuthenticationSystems();

		    var serializer = new RepositoryRegistrationSerializer(ToInfo());
		    _loadedVersion = serializer.Save(builder, alone, full);
		}

		internal int Load(XmlLoader loader)
		{
		    var serializer = new RepositoryRegistrationSerializer(new RepositoryRegistrationAdminInfo());
		    // A stored element without an Id gets a new one; the return value is the version read.
		    var adminInfo = serializer.Load(loader, out _loadedVersion);
		    Id = adminInfo.Id ?? ObjectId.NewId();
			ReloadProperties(adminInfo);
			return _loadedVersion;
		}

		internal void Refresh(XmlLoader loader)
		{
			// Refresh keeps the existing Id and is skipped while saving.
			if (_saving)
				return;

		    var serializer = new RepositoryRegistrationSerializer(new RepositoryRegistrationAdminInfo());
		    var adminInfo = serializer.Load(loader, out _loadedVersion);

			ReloadProperties(adminInfo);
		}

		internal static RepositoryRegistration FindByCurrentElement(Configuration configuration,
			IEnumerable<RepositoryRegistration> registrations, XmlLoader loader)
		{
		    var serializer = new RepositoryRegistrationSerializer(new RepositoryRegistrationAdminInfo());
		    int ver;
            var adminInfo = serializer.Load(loader, out ver);

            // Matches by name, case-insensitively, not by Id; returns null when nothing matches.
            return registrations.FirstOrDefault(registration => registration.Name.Equals(adminInfo.Name, StringComparison.OrdinalIgnoreCase));
		}

		#endregion // Internal

		#region Internal - Export/Import

		internal string ExportInternal(bool full)
		{
			var xmlBuilder = new XmlBuilder("CommonObjectStore", Version);
			Save(xmlBuilder, alone: true, full: full);
			// The XML is encrypted as a whole; ImportInternal reverses this with Decrypt.
			return Cryptography.Encrypt(xmlBuilder.Result);
		}

		internal static RepositoryRegistration ImportInternal(string cryptedDefinition)
		{
			var definition = Cryptography.Decrypt(cryptedDefinition);

			var loader = new XmlLoader(definition);
			var registration = new RepositoryRegistration();

			// Definitions written by a newer format are refused with null. An accepted import gets
			// a fresh Id and has no Configuration until one is assigned.
			if (registration.Load(loader) > Version)
				return null;

			registration.Id = ObjectId.NewId();
			return registration;
		}

		#endregion

		#region Service Data Contracts

        public RepositoryRegistrationAdminInfo ToInfo()
		{
            // The id lists are passed without copying while the connection is cloned; IsMaster is
            // always reported as false.
            return new RepositoryRegistrationAdminInfo
			{
				Id = Id,
				Name = Name,
				UniqueName = UniqueName,
				Description = Description,
				AuthenticationSystems = _authentications,
				Applications = _applications,
				Tenant = Tenant,
                IsMaster = false,
				State = State,
				Connection = _connection.TryClone()
			};
		}

        public void Update(RepositoryRegistrationAdminInfo adminInfo)
		{
			// Most assignments go through setters, so each changed value notifies separately.
			// Connection is last, so if it throws for an SSO link, the earlier values stay
			// applied. Applications are assigned directly without a notification.
			Name = adminInfo.Name;
			Description = adminInfo.Description;
			AuthenticationSystems = adminInfo.AuthenticationSystems;
			_applications = adminInfo.Applications;
			Tenant = adminInfo.Tenant;
			IsMaster = false;
			State = adminInfo.State;
			Connection = adminInfo.Connection;
		}

		#endregion // Service DataContracts

		#region Private

        private void ReloadProperties(RepositoryRegistrationAdminInfo adminInfo)
		{
			// Fields are written directly, so loading raises no notifications and skips the SSO
			// link check. The lists are refilled in place, and a null authentication list becomes
			// empty.
			_name = adminInfo.Name;
			_description = adminInfo.Description;
			_connection = adminInfo.Connection;
			_tenant = adminInfo.Tenant;

			_applications.Clear();
			_applications.AddRange(adminInfo.Applications);

			_authentications.Clear();
			_authentications.AddRange(adminInfo.AuthenticationSystems.EmptyIfNull());
			_authSystemsOutdated = false;
		}

		private void CheckIfUsedBySsoLink()
		{
			// Throws a RepositoryRegistrationException carrying this registration's name.
			if (Configuration.Parent.ServiceProviders.First().IsUsedBySsoLink(this))
				throw new RepositoryRegistrationException(GetType(),
					(Strings_Exceptions.Exp_CannotModifyRegistrationInUse.RFormat(Name)));
		}

		private static string GenerateUniqueName(Configuration configuration, string name)
		{
			// For example, name "Sales" gives "Temp_Sales" in a temporary configuration and
			// "HOST1_Sales" in machine scope on machine HOST1. With no configuration, or an
			// unlisted scope, the name is returned unchanged.
			string uniqueName = name;

			if (configuration != null)
			{
                if (configuration is ClientConfiguration.TemporaryConfiguration)
				{
					uniqueName = string.Format("Temp_{0}", name);
				}
				else
				{
					switch (configuration.Type)
					{
						case ConfigurationScope.User:
							uniqueName = string.Format("{0}_{1}", WindowsIdentity.GetCurrent().Name, name);
							break;

						case ConfigurationScope.Machine:
							uniqueName = string.Format("{0}_{1}", Environment.MachineName, name);
							break;

						case ConfigurationScope.Enterprise:
							uniqueName = string.Format("65899F1DDB804e278BB72DCA4B567F97_{0}_{1}", configuration.Name, name);
							break;

						case ConfigurationScope.Service:
							uniqueName = string.Format("D08A8E413E99413F953C1D85C575AA6D_{0}_{1}", configuration.Name, name);
							break;
					}
				}
			}

			return uniqueName;
		}

		private void OnTenantChange()
		{
			// Sends the same change notification as OnChange and does nothing when detached from a
			// configuration.
			if (Parent == null)
				return;

			Configuration.Parent.HandleRepositoryRegistrationChanged(new RepositoryRegistrationNotification(DateTime.UtcNow)
			{
				Change = CollectionChangeType.Change,
				Registration = ToInfo()
			});
		}

		private void OnChange()
		{
			if (Parent == null)
				return;

			Configuration.Parent.HandleRepositoryRegistrationChanged(new RepositoryRegistrationNotification(DateTime.UtcNow)
			{
				Change = CollectionChangeType.Change,
				Registration = ToInfo()
			});
		}

		private void OnConnectionChange()
		{
			// In any case force ssoServices invalidation
			_authSystemsOutdated = true;

			// Deactivation is forced, and only attempted when attached to a configuration.
			if (Parent != null)
				Configuration.Parent.TryDeactivateRepository(this, force: true);
		}
		#endregion // Private
	}
}
