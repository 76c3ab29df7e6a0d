/*
 * Keeps a client-side collection of repository registrations on top of ClientCollectionBase,
 * filled from the repository service and changed through the admin service. Every lookup is
 * filtered by the caller's tenant, read from UserContext on each call. The
 * IRepositoryRegistrationsEx view lets a system admin (current tenant equal to the manager's
 * system tenant) see every tenant's registrations. The plain IRepositoryRegistrations view only
 * returns the current tenant's registrations that are visible in the current application. Adding,
 * creating and importing check admin access and then go through the base collection, which calls
 * back into the AddServer, Create, GetId and RemoveServer overrides. A per-tenant cache of master
 * repository ids is cleared on refresh or reset, and entries are dropped when their registration
 * is saved, changed or removed.
 */
#region Using
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Collections;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.Schema;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Administration;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Administration;
using ZalneZa.Repository.Resources;
#endregion

namespace ZalneZa.Repository.Metadata
{
    #region RepositoryRegistrations [Class]

    /// <summary>
    /// Represents collection of repositories registrations
    /// </summary>
    internal class RepositoryRegistrations : ClientCollectionBase<ObjectId, RepositoryRegistration, RepositoryRegistrationAdminInfo>, IRepositoryRegistrationsEx, IRepositoryRegistrations, IDatabaseSchemaManagerProvider
    {
        #region Variables

        // service client
        private readonly IRepositoryService _repositoryService;

        // cache master repositories
        private readonly ConcurrentDictionary<Tenant, ObjectId> _masterRepositories = new ConcurrentDictionary<Tenant, ObjectId>();

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryRegistrations"/> class.
        /// </summary>
        /// <param name="repositoryManager">The repository manager.</param>
        /// <param name="repositoryService">The repository service.</param>
        /// <param name="admin">The admin.</param>
        /// <exception cref="System.ArgumentNullException"> when repositoryManager, repositoryService or admin is null.</exception>
        public RepositoryRegistrations(RepositoryManager repositoryManager, IRepositoryService repositoryService, IRepositoryServiceAdmin admin)
        {
            // All three arguments are checked before any property is set, so a null argument fails
            // construction outright.
            ArgumentValidator.IsNotNull("repositoryManager", repositoryManager);
            ArgumentValidator.IsNotNull("repositoryService", repositoryService);
            ArgumentValidator.IsNotNull("admin", admin);

            Admin = admin;
            Manager = repositoryManager;
            _repositoryService = repositoryService;
        }

        #endregion

        /// <summary>
        /// Gets the enumerable.
        /// </summary>
        /// <returns>System.Collections.Generic.IEnumerable&lt;RepositoryRegistrationAdminInfo&gt;.</returns>
        protected override IEnumerable<RepositoryRegistrationAdminInfo> GetServerEnumerable()
        {
            // The base collection calls this to load server data; no tenant filter is applied
            // here, only later by the accessors of this class.
            return _repositoryService.GetRepositories();
        }

        #region Properties

        /// <summary>
        /// Gets the tenant of current user.
        /// </summary>
        public Tenant CurrentTenant
        {
            get
            {
                // This is read anew on every access, so each lookup and permission check uses the
                // tenant of the current caller, not the tenant at construction time.
                return UserContext.Tenant;
            }
        }

        /// <summary>
        /// Gets administration proxy service.
        /// </summary>
        public IRepositoryServiceAdmin Admin { get; private set; }

        /// <summary>
        /// Gets the repository manager.
        /// </summary>
        public RepositoryManager Manager { get; private set; }

        #endregion

        #region Indexers

        #region ByName

        /// <summary>
        /// Gets the repository registration with specified name.
        /// </summary>
        /// <value><see cref="RepositoryRegistration"/> object or <see langword="null"/> if repository with specified name wasn't found.</value>
        public IRepositoryRegistrationEx this[string name]
        {
            get
            {
                // Names are compared ordinally and case-insensitively, so "Main" matches "MAIN".
                // Because this goes through the admin view, a system admin can get a registration
                // from any tenant, and the first match wins when several tenants share a name. A
                // miss returns null.
                return GetAdminRegistrations(CurrentTenant).FirstOrDefault(r => String.Compare(r.Name, name, StringComparison.OrdinalIgnoreCase) == 0);
            }
        }

        /// <summary>
        /// Finds the repository registration with specified name.
        /// </summary>
        /// <param name="name">Repository name to find.</param>
        /// <returns>Found object.</returns>
        /// <exception cref="ArgumentNullException">If argument is null.</exception>
        /// <exception cref="ArgumentException">If argument is empty string.</exception>
        /// <exception cref="RepositoryRegistrationNotFound">If entry not found.</exception>
        IRepositoryRegistrationEx IRepositoryRegistrationsEx.Find(string name)
        {
            ArgumentValidator.IsNotNullOrEmpty("name", name);

            // The cast selects the admin-aware name indexer, so unlike the public Find(string)
            // below, a system admin can find another tenant's registration and application
            // visibility is ignored.
            IRepositoryRegistrationEx result = ((IRepositoryRegistrationsEx) this)[name];
            if (result == null)
            {
                // The exception carries the current tenant, not the tenant of any registration
                // that may exist under this name elsewhere.
                throw new RepositoryRegistrationNotFound(GetType(), name, CurrentTenant);
            }

            return result;
        }

        /// <summary>
        /// Finds the repository registration with specified name.
        /// </summary>
        /// <param name="name">Repository name to find.</param>
        /// <returns>Found object.</returns>
        /// <exception cref="ArgumentNullException">If argument is null.</exception>
        /// <exception cref="ArgumentException">If argument is empty string.</exception>
        /// <exception cref="RepositoryRegistrationNotFound">If entry not found.</exception>
        public IRepositoryRegistration Find(string name)
        {
            ArgumentValidator.IsNotNullOrEmpty("name", name);

            // The cast selects the explicit indexer further down, which is limited to the current
            // tenant and the current application even for a system admin, so this Find can throw
            // for a name that the Ex Find returns.
            IRepositoryRegistration result = ((IRepositoryRegistrations) this)[name];
            if (result == null)
            {
                throw new RepositoryRegistrationNotFound(GetType(), name, CurrentTenant);
            }

            return result;
        }

        #endregion

        #region ById

        /// <summary>
        /// Finds the repository registration with specified identifier.
        /// </summary>
        /// <param name="id">Repository identifier to find.</param>
        /// <returns>Found object.</returns>
        /// <exception cref="ArgumentNullException">If argument is null or empty string.</exception>
        /// <exception cref="RepositoryRegistrationNotFound">If entry not found.</exception>
        IRepositoryRegistrationEx IRepositoryRegistrationsEx.Find(ObjectId id)
        {
            // ObjectId goes through the same null-or-empty validator as strings, so an empty id is
            // rejected before any lookup.
            ArgumentValidator.IsNotNullOrEmpty("id", id);

            // This uses the admin-aware id indexer: same tenant or system admin, with no
            // application check.
            IRepositoryRegistrationEx result = ((IRepositoryRegistrationsEx) this)[id];
            if (result == null)
            {
                throw new RepositoryRegistrationNotFound(GetType(), id, CurrentTenant);
            }

            return result;
        }

        /// <summary>
        /// Finds the repository registration with specified identifier.
        /// </summary>
        /// <param name="id">Repository identifier to find.</param>
        /// <returns>Found object.</returns>
        /// <exception cref="ArgumentNullException">If argument is null or empty string.</exception>
        /// <exception cref="RepositoryRegistrationNotFound">If entry not found.</exception>
        public IRepositoryRegistration Find(ObjectId id)
        {
            ArgumentValidator.IsNotNullOrEmpty("id", id);

            // The cast selects the restricted id indexer, which demands both the same tenant and
            // visibility in the current application, whatever the caller's admin status.
            IRepositoryRegistration result = ((IRepositoryRegistrations) this)[id];
            if (result == null)
            {
                throw new RepositoryRegistrationNotFound(GetType(), id, CurrentTenant);
            }

            return result;
        }


        /// <summary>
        /// Gets the repository registration with specified identifier.
        /// </summary>
        /// <value><see cref="RepositoryRegistration"/> object or <see langword="null"/> if repository with specified identifier wasn't found or current user can't access to the repository.</value>
        public IRepositoryRegistrationEx this[ObjectId id]
        {
            get
            {
                // Get looks the id up in the base collection's local store and gives null for an
                // unknown id.
                var reg = Get(id);
                if (reg == null)
                {
                    return null;
                }

                // Registrations of another tenant return null rather than throwing, so to a
                // non-admin they look the same as missing ones. Application visibility is not
                // checked in this view.
                if (reg.Tenant == UserContext.Tenant || IsSystemAdmin())
                {
                    return reg;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the or throw.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>IRepositoryRegistrationEx.</returns>
        public IRepositoryRegistrationEx GetOrThrow(ObjectId id)
        {
            ObjectId.IsNullOrEmpty(id);

            // This uses the same admin-aware lookup as the Ex Find by id, and an inaccessible
            // registration is reported as not found.
            IRepositoryRegistrationEx registration = ((IRepositoryRegistrationsEx)this)[id];
            if (registration == null)
            {
                throw new RepositoryRegistrationNotFound(GetType(), id, CurrentTenant);
            }

            return registration;
        }

        /// <summary>
        /// Adds the specified tenant.
        /// </summary>
        /// <param name="tenant">The tenant.</param>
        /// <param name="name">The name.</param>
        /// <param name="description">The description.</param>
        /// <param name="builder">The builder.</param>
        /// <returns>IRepositoryRegistrationEx.</returns>
        public IRepositoryRegistrationEx Add(Tenant tenant, string name, string description, IConnectionStringBuilder builder)
        {
            // Access is checked before AddInternal validates the arguments, so a non-admin gets
            // UnauthorizedAccessException even for invalid input.
            VerifyAdminAccess();

            return AddInternal(tenant, name, description, builder);
        }

        /// <summary>
        /// Creates the specified tenant.
        /// </summary>
        /// <param name="tenant">The tenant.</param>
        /// <param name="name">The name.</param>
        /// <param name="description">The description.</param>
        /// <param name="descriptor">The descriptor.</param>
        /// <returns>IRepositoryRegistrationEx.</returns>
        public IRepositoryRegistrationEx Create(Tenant tenant, string name, string description, CreateDatabaseDescriptor descriptor)
        {
            // Unlike Add, the arguments are validated here before the admin check.
            ArgumentValidator.IsNotNullOrEmpty("name", name);
            ArgumentValidator.IsNotNull("descriptor", descriptor);

            VerifyAdminAccess();

            // The duplicate check runs before the schema is created on the server. It is
            // case-insensitive and only covers registrations of the given tenant that are visible
            // in the current application.
            if (GetRegistrations(tenant).Any(r => String.Compare(r.Name, name, StringComparison.OrdinalIgnoreCase) == 0))
            {
                throw new RepositoryRegistrationAlreadyExistException(GetType(), name);
            }

            // The schema is created with the primary repository user before anything is added
            // locally. AddInternal then repeats the validation, name and admin checks and requires
            // the descriptor's builder to be of the ADO type.
            Admin.CreateRepositorySchemaEx(Manager.PrimaryRepositoryUser, descriptor);

            return AddInternal(tenant, name, description, descriptor.GetDatabaseConnectionStringBuilder());
        }

        /// <summary>
        /// Determines whether the specified name contains.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns><c>true</c> if the specified name contains; otherwise, <c>false</c>.</returns>
        public bool Contains(string name)
        {
            // This goes through the admin-aware name indexer, so for a system admin it is true for
            // a name in any tenant.
            return this[name] != null;
        }

        /// <summary>
        /// Determines whether the specified id contains.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns><c>true</c> if the specified id contains; otherwise, <c>false</c>.</returns>
        public bool Contains(ObjectId id)
        {
            // This goes through the admin-aware id indexer: same tenant or system admin.
            return this[id] != null;
        }

        int IRepositoryRegistrations.Count
        {
            get
            {
                // This counts only the current tenant's registrations that are visible in the
                // current application.
                return GetRegistrations(CurrentTenant).Count();
            }
        }

        int IRepositoryRegistrationsEx.Count
        {
            get
            {
                // This counts every registration for a system admin, and otherwise all of the
                // current tenant's registrations regardless of application visibility.
                return GetAdminRegistrations(CurrentTenant).Count();
            }
        }

        #endregion

        #region MasterRepository

        /// <summary>
        /// Gets the master repository.
        /// </summary>
        /// <value>The master repository.</value>
        public IRepositoryRegistration MasterRepository
        {
            get
            {
                ObjectId repositoryId;
                // On a cache hit the registration is fetched by id with no fresh tenant or
                // IsMaster check. Stale ids are kept out by InvalidateMasterRepository and by
                // clearing on refresh, and an id already gone from the store yields null.
                if (_masterRepositories.TryGetValue(CurrentTenant, out repositoryId))
                {
                    return Get(repositoryId);
                }

                // On a miss this takes the first registration of the current tenant that is
                // visible in the current application and marked IsMaster. Only a found master is
                // cached, so a tenant with no master is searched again on every read.
                var result = GetRegistrations(CurrentTenant).FirstOrDefault(r => r.IsMaster);
                if (result != null)
                {
                    // TryAdd keeps whichever id was cached first if two threads miss at the same
                    // time.
                    _masterRepositories.TryAdd(CurrentTenant, result.Id);
                }

                return result;
            }
        }

        #endregion

        #region IEnumerable implementation

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.Generic.IEnumerator`1"/> that can be used to iterate through the collection.
        /// </returns>
        public IEnumerator<IRepositoryRegistrationEx> GetEnumerator()
        {
            // The generic Ex enumerator uses the admin view. The non-generic enumerator below uses
            // the restricted view instead, so the two can yield different sets.
            return GetAdminRegistrations(CurrentTenant).GetEnumerator();
        }

        #endregion

        #region Actions

        /// <summary>
        /// Imports the specified tenant.
        /// </summary>
        /// <param name="tenant">The tenant.</param>
        /// <param name="cryptedDefinition">The crypted definition.</param>
        /// <returns>IRepositoryRegistrationEx.</returns>
        /// <exception cref="ArgumentNullException">When cryptedDefinition or tenant is null.</exception>
        /// <exception cref="ArgumentException">When cryptedDefinition is empty.</exception>
        public IRepositoryRegistrationEx Import(Tenant tenant, string cryptedDefinition)
        {
            // The arguments are validated first and admin access is checked second, before the
            // definition is decrypted.
            ArgumentValidator.IsNotNullOrEmpty("cryptedDefinition", cryptedDefinition);
            ArgumentValidator.IsNotNullOrEmpty("tenant", tenant);

            VerifyAdminAccess();

            // After deserializing, the tenant, name and id are overwritten, so an import never
            // reuses the source's tenant or id.
            RepositoryRegistrationAdminInfo contract = RepositoryRegistrationSerializer.Load(Cryptography.Decrypt(cryptedDefinition));
            contract.Tenant = tenant;

            // GetAvailableName uses the admin-aware indexer, and the caller is a system admin at
            // this point, so the suffix is unique across all tenants. For example, if "Sales" and
            // "Sales1" exist, the import is named "Sales2".
            contract.Name = GetAvailableName(contract.Name);
            contract.Id = ObjectId.NewId();

            // A missing or empty application list becomes a list holding only ObjectId.Empty, so
            // the contract never reaches Add without any applications.
            if (contract.Applications == null || contract.Applications.Count == 0)
            {
                contract.Applications = new List<ObjectId> { ObjectId.Empty };
            }

            // The base Add stores the registration through AddServer. The returned registration is
            // then updated with the adjusted contract.
            var result = Add(contract);
            result.Update(contract);

            return result;
        }

        #region Repository database schema manager

        /// <summary>
        /// Creates the repository schema.
        /// </summary>
        /// <param name="descriptor">The descriptor.</param>
        /// <exception cref="ArgumentNullException">When descriptor is null.</exception>
        /// <exception cref="RepositoryAccessDeniedException">When current user doesn't have admin privilege.</exception>
        public void CreateRepositorySchema(CreateDatabaseDescriptor descriptor)
        {
            // No admin check is made here. The request goes straight to the admin service as the
            // primary repository user.
            ArgumentValidator.IsNotNull("descriptor", descriptor);

            Admin.CreateRepositorySchemaEx(Manager.PrimaryRepositoryUser, descriptor);
        }

        /// <summary>
        /// Drops the repository schema.
        /// </summary>
        /// <param name="descriptor">The descriptor.</param>
        /// <exception cref="ArgumentNullException">When descriptor is null.</exception>
        /// <exception cref="RepositoryAccessDeniedException">When current user doesn't have admin privilege.</exception>
        public void DropRepositorySchema(DropDatabaseDescriptor descriptor)
        {
            ArgumentValidator.IsNotNull("descriptor", descriptor);

            // As with creation, there is no local admin check; the drop runs as the primary
            // repository user.
            Admin.DropRepositorySchema(Manager.PrimaryRepositoryUser, descriptor);
        }

        #endregion

        #region Tests

        /// <summary>
        /// Trie the connection.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <returns><c>true</c> if successful; otherwise <c>false</c>.</returns>
        public bool TryConnection(IConnectionStringBuilder connection)
        {
            ArgumentValidator.IsNotNull("connection", connection);
            // The builder is packed into its serialized form for the admin service, whose answer
            // is returned as is. No admin check is made.
            return Admin.TryConnection(connection.Pack());
        }

        #endregion

        #endregion

        #endregion

        #region IRepositoryRegistrations implementation

        bool IRepositoryRegistrations.Contains(ObjectId id)
        {
            // This routes to the restricted id indexer: same tenant and visible in the current
            // application.
            return ((IRepositoryRegistrations) this)[id] != null;
        }

        bool IRepositoryRegistrations.Contains(string name)
        {
            // This routes to the restricted name indexer, so the result can differ from the public
            // Contains(string).
            return ((IRepositoryRegistrations) this)[name] != null;
        }

        IRepositoryRegistration IRepositoryRegistrations.this[ObjectId id]
        {
            get
            {
                // An unknown id returns null before any tenant check.
                var reg = Get(id);
                if (reg == null)
                {
                    return null;
                }

                // Both conditions are required, and there is no admin exception, so even a system
                // admin only sees its own tenant's visible registrations here.
                return reg.Tenant == UserContext.Tenant && reg.IsVisibleInCurrentApplication() ? reg : null;
            }
        }

        IRepositoryRegistration IRepositoryRegistrations.this[string name]
        {
            get
            {
                // This matches the name ordinally and case-insensitively, but only within the
                // current tenant and the current application.
                return GetRegistrations(CurrentTenant).FirstOrDefault(r => String.Compare(r.Name, name, StringComparison.OrdinalIgnoreCase) == 0);
            }
        }

        #endregion

        #region IEnumerable implementation

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // The non-generic enumerator delegates to the restricted generic one, not to the
            // admin-view GetEnumerator.
            return ((IEnumerable<IRepositoryRegistration>) this).GetEnumerator();
        }

        IEnumerator<IRepositoryRegistration> IEnumerable<IRepositoryRegistration>.GetEnumerator()
        {
            return GetRegistrations(CurrentTenant).Select(r => (IRepositoryRegistration) r).GetEnumerator();
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Adds the server.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>Id.</returns>
        protected override ObjectId AddServer(RepositoryRegistrationAdminInfo data)
        {
            // The user descriptor is null for the system tenant. The server's answer is merged
            // back into data, and the id returned is the one the server reports.
            var result = Admin.AddRegistration(GetUserDescriptor(), data);
            
            data.Update(result);
            return result.Id;
        }

        /// <summary>
        /// Creates the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>RepositoryRegistration.</returns>
        protected override RepositoryRegistration Create(RepositoryRegistrationAdminInfo data)
        {
            // The new registration gets a reference to this collection along with its data.
            return new RepositoryRegistration(this, data);
        }

        /// <summary>
        /// Gets the id.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>Id.</returns>
        protected override ObjectId GetId(RepositoryRegistrationAdminInfo data)
        {
            return data.Id;
        }

        /// <summary>
        /// Determines whether [is data valid] [the specified data].
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns><c>true</c> if [is data valid] [the specified data]; otherwise, <c>false</c>.</returns>
        protected override bool IsDataValid(RepositoryRegistrationAdminInfo data)
        {
            // Every record from the server is accepted; none is filtered out as invalid.
            return true;
        }

        /// <summary>
        /// Actions the on remove server.
        /// </summary>
        /// <param name="obj">The obj.</param>
        protected override void RemoveServer(RepositoryRegistration obj)
        {
            // Removal on the server uses the same descriptor rule as adding: null for the system
            // tenant, otherwise the primary repository user.
            Admin.RemoveRegistration(GetUserDescriptor(), obj.Id);
        }

        /// <summary>
        /// Sets the id.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="id">The identifier.</param>
        protected override void SetId(RepositoryRegistrationAdminInfo data, ObjectId id)
        {
            data.Id = id;
        }

        /// <summary>
        /// Actions the on update server.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="data">The data.</param>
        /// <returns><c>true</c> if [is modified] [the specified obj]; otherwise, <c>false</c>.</returns>
        protected override bool UpdateLocal(RepositoryRegistration obj, RepositoryRegistrationAdminInfo data)
        {
            // Whether anything changed is decided by the registration's own Update.
            return obj.Update(data);
        }

        /// <summary>
        /// Saves the specified registration.
        /// </summary>
        /// <param name="registration">The registration.</param>
        /// <param name="contract">The contract.</param>
        /// <param name="arguments">The arguments.</param>
        public void SaveServer(RepositoryRegistration registration, RepositoryRegistrationAdminInfo contract, RepositoryRegistrationSaveArguments arguments)
        {
            var name = registration.Name;
            // ReferenceEquals excludes the registration being saved, so keeping its own name is
            // allowed. The comparison here is string ==, which is exact and case-sensitive, and it
            // only covers registrations of the same tenant visible in the current application.
            if (GetRegistrations(registration.Tenant).Count(r => ReferenceEquals(r, registration) == false && r.Name == name) > 0)
            {
                throw new RepositoryRegistrationAlreadyExistException(GetType(), name);
            }

            // The server's updated record is merged back into the contract, so the local data
            // reflects what the server stored.
            var info = Admin.UpdateRegistration(GetUserDescriptor(), contract, arguments);
            contract.Update(info);

            // Any cached master pointing at this registration is dropped, so the next
            // MasterRepository read searches again.
            InvalidateMasterRepository(registration.Id);
        }

        #endregion

        /// <summary>
        /// Removes the internal.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns><c>true</c> if not null; otherwise false.</returns>
        public bool RemoveInternal(ObjectId id)
        {
            // A non-admin gets an exception here, while an unknown id or a failed ownership check
            // returns false further down.
            VerifyAdminAccess();

            var registration = Get(id);
            if (registration == null)
            {
                return false;
            }

            // check ownership
            if (IsValidOwner(registration) == false)
            {
                return false;
            }

            // The base collection's Remove gives the result, which goes through RemoveServer.
            return Remove(id);
        }

        /// <summary>
        /// Verifies the admin access.
        /// </summary>
        public void VerifyAdminAccess()
        {
            // Admin status rests only on the current tenant being equal to the manager's system
            // tenant.
            if (IsSystemAdmin() == false)
            {
                throw new UnauthorizedAccessException("Current user doesn't have admin privilege.");
            }
        }

        #region Refresh

        /// <summary>
        /// Forces the refresh.
        /// </summary>
        internal void ForceRefresh()
        {
            // Unlike Refresh, this always reloads, even in service context. The master cache is
            // cleared first so no id from before the reload survives.
            _masterRepositories.Clear();
            base.Refresh();
        }

        /// <summary>
        /// Refreshes this instance.
        /// </summary>
        public override void Refresh()
        {
            // In service context Refresh does nothing, so both the local store and the master
            // cache are kept as they are.
            if (RepositoryLibraryUserContext.IsService)
            {
                return;
            }

            // The master cache is cleared before reloading, since the cached ids may no longer
            // match the reloaded data.
            _masterRepositories.Clear();
            base.Refresh();
        }

        #endregion

        #region DeleteAllAndReset

        /// <summary>
        /// Deletes all repository registrations and reset data 
        /// </summary>
        public void DeleteAllAndReset()
        {
            // Every registration is removed through its own Remove. Afterwards the master cache
            // and the local store are emptied.
            var allRegistrtions = GetAll(r => true);
            foreach (var item in allRegistrtions)
            {
                item.Remove();
            }

            _masterRepositories.Clear();
            ClearLocal();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Adds the internal.
        /// </summary>
        /// <param name="tenant">The tenant.</param>
        /// <param name="name">The name.</param>
        /// <param name="description">The description.</param>
        /// <param name="builder">The builder.</param>
        /// <returns>IRepositoryRegistrationEx.</returns>
        private IRepositoryRegistrationEx AddInternal(Tenant tenant, string name, string description, IConnectionStringBuilder builder)
        {
            // Name must not be blank or whitespace, the tenant must not be null or empty, and the
            // builder must not be null.
            ArgumentValidator.IsNotNullOrWhiteSpace("name", name);
            ArgumentValidator.IsNotNullOrEmpty("tenant", tenant);
            ArgumentValidator.IsNotNull("builder", builder);

            // Only ADO builders are accepted; any other data source type throws before the admin
            // check or any server call.
            if (builder.DataSourceType != DataSourceType.Ado)
            {
                throw new InvalidOperationException(String.Format("Unsupported data source - '{0}'. Only the '{1}' data source is supported when adding new registration.", builder.DataSourceType, DataSourceType.Ado));
            }

            VerifyAdminAccess();

            // The new registration gets a freshly generated id, the packed connection, every
            // currently known application, an authentication list holding only ObjectId.Empty, and
            // the Activated state.
            RepositoryRegistrationAdminInfo regInfo = new RepositoryRegistrationAdminInfo
            {
                Id = ObjectId.NewId(), 
                Name = name, 
                Tenant = tenant, 
                Description = description, 
                Connection = builder.Pack(), 
                Applications = Applications.All.Select(app => app.Id).ToList(),
                AuthenticationSystems = new List<ObjectId> { ObjectId.Empty },
                State = RepositoryRegistrationState.Activated
            };

            // The duplicate check is case-insensitive and limited to the tenant's registrations
            // visible in the current application. It throws before anything is sent to the server.
            var existing = GetRegistrations(tenant).Any(r => String.Compare(r.Name, name, StringComparison.OrdinalIgnoreCase) == 0);
            if (existing)
            {
                throw new RepositoryRegistrationAlreadyExistException(GetType(), name);
            }

            // The base Add stores the registration, calling AddServer to register it with the
            // admin service.
            return Add(regInfo);
        }

        private IEnumerable<RepositoryRegistration> GetAdminRegistrations(Tenant tenant)
        {
            // A system admin gets every registration, and the tenant argument is ignored.
            if (IsSystemAdmin())
            {
                return base.GetAll();
            }

            // A non-admin gets all of the tenant's registrations, with no application visibility
            // filter.
            return base.GetAll().Where(r => r.Tenant == tenant);
        }

        private IEnumerable<RepositoryRegistration> GetRegistrations(Tenant tenant)
        {
            // This filter ignores admin status: it always keeps only the given tenant's
            // registrations that are visible in the current application.
            return base.GetAll().Where(r => r.Tenant == tenant && r.IsVisibleInCurrentApplication());
        }

        #region Permissions

        private bool IsValidOwner(RepositoryRegistration registration)
        {
            // Ownership holds for a system admin, for a null tenant or one with a blank name, and
            // otherwise only when the registration's tenant equals the current tenant.
            if (IsSystemAdmin())
            {
                return true;
            }

            if (CurrentTenant == null || string.IsNullOrWhiteSpace(CurrentTenant.Name))
            {
                return true;
            }

            return registration.Tenant == CurrentTenant;
        }

        /// <summary>
        /// Admin status is decided by this single equality, so every admin check in this class
        /// depends on how the system tenant and the current tenant compare.
        /// </summary>
        private bool IsSystemAdmin()
        {
            // if tenant is same as system - it is an system admin
            return Manager.SystemTenant == CurrentTenant;
        }

        #endregion

        /// <summary>
        /// The system tenant gets a null descriptor; any other tenant gets the manager's primary
        /// repository user.
        /// </summary>
        internal UserDescriptor GetUserDescriptor()
        {
            // system registry user admin
            if (Manager.SystemTenant == CurrentTenant)
            {
                return null;
            }

            return Manager.GetPrimaryRepositoryUser(false);
        }

        #endregion

        /// <summary>
        /// Called when [admin registration changed].
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="tenant">The tenant.</param>
        /// <param name="info">The information.</param>
        public void OnAdminRegistrationChanged(CollectionChangeType type, Tenant tenant, RepositoryRegistrationAdminInfo info)
        {
            // Admin-side notifications are mapped onto local change events. Remove and Change also
            // drop any cached master pointing at the affected id.
            switch (type)
            {
                case CollectionChangeType.New:
                    OnChanged(EventType.New, info);
                    break;
                case CollectionChangeType.Remove:
                    OnChanged(EventType.Remove, info);
                    InvalidateMasterRepository(info.Id);
                    break;
                case CollectionChangeType.Change:
                    OnChanged(EventType.Change, info);
                    InvalidateMasterRepository(info.Id);
                    break;
                case CollectionChangeType.Reset:
                    // Reset raises no event; it only empties the master cache and the local store.
                    _masterRepositories.Clear();
                    ClearLocal();
                    break;
                default:
                    // An unmapped change type throws instead of being ignored.
                    throw new ArgumentOutOfRangeException("type");
            }
        }

        /// <summary>
        /// Adds the local exist.
        /// </summary>
        /// <param name="data">The data.</param>
        protected override void AddLocalExist(RepositoryRegistrationAdminInfo data)
        {
            // The local copy is updated and any cached master for this id is dropped before the
            // base class handles the record.
            UpdateLocal(data);
            InvalidateMasterRepository(data.Id);

            base.AddLocalExist(data);
        }

        /// <summary>
        /// Gets the name of the available.
        /// </summary>
        /// <param name="initialName">The initial name.</param>
        /// <returns>System.String.</returns>
        private string GetAvailableName(string initialName)
        {
            // This lookup uses the admin-aware name indexer, so uniqueness is checked
            // case-insensitively across everything the caller can see.
            if (this[initialName] == null)
            {
                return initialName;
            }

            int i = 1;
            // Suffixes start at 1 and count up until a free name is found. For example, "Main"
            // taken and "Main1" free gives "Main1".
            while (this[initialName + i] != null)
            {
                i++;
            }

            return initialName + i;
        }

        private void InvalidateMasterRepository(ObjectId id)
        {
            ObjectId registrationId;

            // removed cached master repository for tenant
            var items = _masterRepositories.Where(p => p.Value == id).Select(p => p.Key).ToList();
            foreach (var tenant in items)
            {
                _masterRepositories.TryRemove(tenant, out registrationId);
            }
        }

        #region IDatabaseSchemaManagerProvider Members

        IDatabaseSchemaManager IDatabaseSchemaManagerProvider.Create(IDatabaseSchemaManagerCallback callback)
        {
            // The schema manager gets this collection and the caller's callback; a new instance is
            // created on every call.
            return new RepositoryDatabaseSchemaManager(this, callback);
        }

        #endregion

    }

    #endregion
}
