/*
 * Adds permission checks to repository data objects. Visibility combines the base check with a
 * view permission taken from the repository's user permissions cache; on a miss it queries the
 * data layer and caches the answer. Permission lookups go to Repository.Data, keyed by object
 * type, Id and a permission type ID that each subclass passes in. Results for a given user, group
 * or role are returned as read-only Permissions collections built by the factory. The current
 * user's permissions are cached per object Id and are reused only when the cached entry is
 * complete.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ZalneZa.Common;
using ZalneZa.Log;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Cache;
using ZalneZa.Repository.Resources;


namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Class <c>DataObjectPermissionsBase</c> is the base class for the generated class <c>Alea</c>
	/// and represents a object with permissions in a repository.
	/// </summary>
    public abstract class DataObjectPermissionsBase : DataObjectBase
	{
		public abstract IEnumerable<ObjectId> InheritedPermissions { get; }

		internal abstract IEnumerable<ObjectId> GetPermissionTypes();
		
		internal override bool IsVisibleToMe(UserDescriptor currentUser)
        {
            return IsVisibleToMe(currentUser, this.Repository.UserPermissionsCache);
        }

        internal bool IsVisibleToMe(UserDescriptor currentUser, UserPermissionsCache permissionsCache)
        {
            // The base visibility check runs first, and because && short-circuits, the permission
            // lookup runs only when that check passes.
            return base.IsVisibleToMe(currentUser) && HasViewPermission(permissionsCache);
        }

        private bool HasViewPermission(UserPermissionsCache permissionsCache)
        {
            // A new object has no stored permissions yet, so it is always treated as visible.
            if (IsNew)
                return true;

            UserObjectPermissions permissions;
            if (!permissionsCache.TryGetPermissions(Id, out permissions))
            {
                // On a cache miss, the object counts as visible when the selection returns
                // non-null. The result is cached under the Id, so later calls for the same object
                // skip the query.
                var visible = Repository.Data.SelectVisibleObjects(GetObjectType(), new SelectionSettings(Id), false) != null; // might take a long time
                permissionsCache.Add(Id, visible);
                return visible;
            }
            return permissions.ViewPermission;
        }

        internal void CheckPermission(Type type, ObjectId permissionTypeId, ObjectId permissionId)
        {
            if (!HasObjectPermission(permissionTypeId, permissionId))
            {
                // The message shows the permission's name in the current thread culture when the
                // permission is known; otherwise it shows the raw Id.
                var name = Metadata.Permissions.Contains(permissionId)
					? Metadata.Permissions[permissionId].NameByCulture(System.Threading.Thread.CurrentThread.CurrentCulture)
					: permissionId.ToString();
                throw new NotEnoughPermissionsException(type, "'" + name + "'", permissionId);
            }
        }
        internal Boolean HasObjectPermission(ObjectId permissionTypeId, ObjectId permissionId)
        {
            return GetCurrentPermissions(permissionTypeId).Contains(permissionId);
        }

        internal IEnumerable<ObjectId> GetCurrentPermissions(ObjectId permissionTypeId)
        {
            var cache = Repository.UserPermissionsCache;

            UserObjectPermissions permissions;
            
            // A cached entry is reused only when it is complete. Otherwise the current user's
            // permissions are fetched with whatIf false and added to the cache.
            if (cache.TryGetPermissions(Id, out permissions) && permissions.IsComplete)
                return permissions.Values;
            var auth = Authentication;
			var foundPermissions = Repository.Data.GetUserOrGroupPermissions(auth, GetObjectType(), Id, permissionTypeId, auth.User.Id, false);
 
            cache.Add(Id, foundPermissions);
            return foundPermissions;
        }

        internal Permissions GetUserGroupPermissions(ObjectId permissionTypeId, AuthorizationObject userOrGroup, bool whatIf)
        {
            if (userOrGroup == null)
                return null;

            var permissions = Repository.Factory.CreatePermissions(null, true);
            permissions.IsReadOnly = true;
            var auth = this.Authentication;

            using (Profiler.Profile("GetUserGroupPermissions - " + this.GetType().Name, (int)InformationEvents.GetUserGroupPermissions))
            {
                var ids = Repository.Data.GetUserOrGroupPermissions(auth, GetObjectType(), Id, permissionTypeId, userOrGroup.Id, whatIf);
                // Init is skipped when the query returns null or no ids, so the caller gets the
                // read-only collection exactly as the factory created it.
                if (ids != null && ids.Count > 0)
                {
                    permissions.Init(ids);
                }
                return permissions;
            }
        }
        
        internal Permissions GetRolePermissions(ObjectId permissionTypeId, DataObjectBase role, Func<Boolean> checkRoleConsistency, Boolean whatIf)
        {
            if (role == null)
                return null;

            // The caller's consistency check, such as Alea's test that the role belongs to this
            // object, returns null for a mismatched role before any query is made.
            if (!checkRoleConsistency())
                return null;

            var permissions = Repository.Factory.CreatePermissions(null, true);
            permissions.IsReadOnly = true;

            var ids = Repository.Data.GetRolePermissions(GetObjectType(), Id, permissionTypeId, role.Id, whatIf);
            permissions.Init(ids);

            return permissions;
        }
        
        internal string GetEffectivePermissionsOverview(List<AuthorizationObject> authorizationObjects, string name)
        {
            List<ObjectId> ids = null;
            // A null list is passed on as null ids and is not replaced by an empty list.
            if (authorizationObjects != null)
                ids = authorizationObjects.Select(ao => ao.Id).ToList();

            var auth = Authentication;
            return Repository.Data.GetEffectivePermissionsOverview(auth, ids, GetObjectType(), this.Id, name);
        }

        internal List<String> GetInheritedPermissionsOverview(AuthorizationObject authorizationObject, string name)
        {
            // A null authorization object gives null, and no query is made.
            if (authorizationObject == null)
                return null;

            var auth = Authentication;
            return Repository.Data.GetInheritedPermissionsOverview(auth, authorizationObject.Id, authorizationObject.Name, GetObjectType(), this.Id, name);
        }
    }
}
