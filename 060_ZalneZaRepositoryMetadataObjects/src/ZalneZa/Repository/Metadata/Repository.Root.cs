/*
 * Builds each root collection of a repository lazily and caches it by collection type. It also
 * caches the authenticated user's repository permissions by permission type id. Collection getters
 * go through Root, and permission checks go through GetRepositoryPermissions. Each dictionary is
 * locked on itself, and the Invalidate methods empty them so the next access reloads the data.
 */
namespace ZalneZa.Repository.Metadata
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ZalneZa.Common;
    using ZalneZa.Repository.Common.Exceptions;
    using ZalneZa.Repository.Metadata.Objects;

    /// <summary>
    /// The repository's root collections (created once by the class factory, with no parent) and
    /// the repository-level permissions of the authenticated user.
    /// </summary>
    internal sealed partial class Repository
    {
        /// <summary>
        /// The value is stored as object and cast back in Root, so each key must hold an instance
        /// of the same type.
        /// </summary>
        private readonly Dictionary<Type, object> _rootCollections = new Dictionary<Type, object>();
        /// <summary>
        /// A list stored here is reused until InvalidatePermissions clears the map.
        /// </summary>
        private readonly Dictionary<ObjectId, List<ObjectId>> _repositoryPermissions = new Dictionary<ObjectId, List<ObjectId>>();

        /// <summary>
        /// Gets or sets whether inserted names that already exist are made unique instead of refused.
        /// </summary>
        public bool CreateUniqueNames { get; set; }

        /// <summary>
        /// Gets or sets the transaction the user has open on the repository.
        /// </summary>
        internal Transaction Transaction { get; set; }

        /// <summary>
        /// Gets or sets the data kept for the authenticated user's session (effective settings caches).
        /// </summary>
        internal UserSessionData SessionData { get; set; }

        /// <summary>
        /// Every getter creates its collection on first access with a null parent and false, then
        /// returns the cached instance.
        /// </summary>
        internal Projects Projects { get { return Root(() => Factory.CreateProjects(null, false)); } }
        internal AuthorizationObjects AuthorizationObjects { get { return Root(() => Factory.CreateAuthorizationObjects(null, false)); } }
        internal AuthorizationObjectTypes AuthorizationObjectTypes { get { return Root(() => Factory.CreateAuthorizationObjectTypes(null, false)); } }
        internal Settings Settings { get { return Root(() => Factory.CreateSettings(null, false)); } }
        internal Permissions Permissions { get { return Root(() => Factory.CreatePermissions(null, false)); } }
        internal RepositoryRoles RepositoryRoles { get { return Root(() => Factory.CreateRepositoryRoles(null, false)); } }
        internal DatabaseProviders DatabaseProviders { get { return Root(() => Factory.CreateDatabaseProviders(null, false)); } }
        internal ContentProviders ContentProviders { get { return Root(() => Factory.CreateContentProviders(null, false)); } }
        internal RegisterredApplications RegisteredApplications { get { return Root(() => Factory.CreateRegisterredApplications(null, false)); } }
        internal GlobalDataSources GlobalDataSources { get { return Root(() => Factory.CreateGlobalDataSources(null, false)); } }
        internal GlobalSettings GlobalSettings { get { return Root(() => Factory.CreateGlobalSettings(null, false)); } }
        internal DataLinkDefinitions DataLinkDefinitions { get { return Root(() => Factory.CreateDataLinkDefinitions(null, false)); } }
        internal XMLTypes XmlDefinitions { get { return Root(() => Factory.CreateXMLTypes(null, false)); } }
        internal SsoManualUsers ManualUsers { get { return Root(() => Factory.CreateSsoManualUsers(null, false)); } }
        internal SsoManualGroups ManualGroups { get { return Root(() => Factory.CreateSsoManualGroups(null, false)); } }
        internal SsoCustomUsers CustomUsers { get { return Root(() => Factory.CreateSsoCustomUsers(null, false)); } }
        internal SsoCustomGroups CustomGroups { get { return Root(() => Factory.CreateSsoCustomGroups(null, false)); } }
        internal SsoPermissions SsoPermissions { get { return Root(() => Factory.CreateSsoPermissions(null, false)); } }
        internal SsoRoles SsoRoles { get { return Root(() => Factory.CreateSsoRoles(null, false)); } }
        /// <summary>
        /// Gets the repository's SSO settings (password policy, ticket timeout): the one SsoSetting object.
        /// </summary>
        internal SsoSetting SsoSettings { get { return Root(() => Factory.CreateSsoSettings(null, false)).FirstOrDefault(); } }
        internal SsoPropertyDefinitionSets SsoPropertyDefinitionSets { get { return Root(() => Factory.CreateSsoPropertyDefinitionSets(null, false)); } }

        /// <summary>
        /// Gets the repository-level permissions granted to the authenticated user.
        /// </summary>
        internal IEnumerable<ObjectId> UserPermissions
        {
            // Takes the distinct permission type ids in Permissions, loads or reuses the user's
            // list for each, and flattens the lists with a second Distinct. Example: lists [P1,P2]
            // and [P2,P3] give [P1,P2,P3]. ToList returns a fresh list, so later invalidation does
            // not change it.
            get { return Permissions.Select(p => p.TypeID).Distinct().SelectMany(GetRepositoryPermissions).Distinct().ToList(); }
        }

        internal bool HasPermission(ObjectId permissionId)
        {
            var permission = Permissions.FirstOrDefault(p => p.Id == permissionId);
            // An id not found among Permissions is still checked, under the RepositoryPermission
            // type.
            var typeId = permission == null ? PermissionTypeID.RepositoryPermission : permission.TypeID;
            return GetRepositoryPermissions(typeId).Contains(permissionId);
        }

        internal void CheckPermission(Type type, ObjectId permissionId)
        {
            // The name lookup runs only on failure. An unknown id is shown by its ToString and a
            // known one by its name in the current thread's culture, in quotes.
            if (!HasPermission(permissionId))
            {
                var permission = Permissions.FirstOrDefault(p => p.Id == permissionId);
                var name = permission == null ? permissionId.ToString() : permission.NameByCulture(System.Threading.Thread.CurrentThread.CurrentCulture.Name);
                throw new NotEnoughPermissionsException(type, "'" + name + "'", permissionId);
            }
        }

        internal void CheckPermissions(Type type, IEnumerable<ObjectId> permissionIds)
        {
            // Stops at the first permission that is missing, because CheckPermission throws.
            foreach (var permissionId in permissionIds)
                CheckPermission(type, permissionId);
        }

        /// <summary>
        /// Forgets the permissions read so far; they are read again when next asked.
        /// </summary>
        internal void InvalidatePermissions()
        {
            // Uses the same lock as GetRepositoryPermissions, so the clear cannot interleave with
            // a load that is storing its result.
            lock (_repositoryPermissions)
                _repositoryPermissions.Clear();
            if (UserPermissionsCache != null)
                UserPermissionsCache.Clear();
        }

        internal void InvalidateAuthorizationObjectTypes()
        {
            // Only this collection is dropped; the next AuthorizationObjectTypes access rebuilds
            // it through the factory.
            lock (_rootCollections)
                _rootCollections.Remove(typeof(AuthorizationObjectTypes));
        }

        /// <summary>
        /// Drops every root collection, the object cache and the permissions read so far.
        /// </summary>
        internal void InvalidateAll()
        {
            // Each lock is held only for its own clear and is released before Cache and the
            // permissions are cleared.
            lock (_rootCollections)
                _rootCollections.Clear();
            Cache.Clear();
            InvalidatePermissions();
        }

        private List<ObjectId> GetRepositoryPermissions(ObjectId permissionTypeId)
        {
            lock (_repositoryPermissions)
            {
                List<ObjectId> permissions;
                // On a miss, the data layer is asked for the current user's permissions of this
                // type, with null, ObjectId.Empty and false as the other arguments. The answer is
                // stored so it is not fetched again, and the fetch runs inside the lock.
                if (!_repositoryPermissions.TryGetValue(permissionTypeId, out permissions))
                {
                    permissions = Data.GetUserOrGroupPermissions(Authentication, null, ObjectId.Empty, permissionTypeId, Authentication.User.Id, false);
                    _repositoryPermissions[permissionTypeId] = permissions;
                }
                return permissions;
            }
        }

        private T Root<T>(Func<T> create) where T : class
        {
            lock (_rootCollections)
            {
                object collection;
                if (!_rootCollections.TryGetValue(typeof(T), out collection))
                {
                    // The factory runs under the lock, so concurrent callers get one instance. If
                    // create throws, nothing is stored and the next access tries again.
                    collection = create();
                    _rootCollections[typeof(T)] = collection;
                }
                return (T)collection;
            }
        }
    }
}
