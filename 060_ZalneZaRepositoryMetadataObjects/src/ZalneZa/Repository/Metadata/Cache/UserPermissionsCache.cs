/*
 * Caches the current user's permission sets per object id, with the repository-level entry stored
 * under ObjectId.Empty. Adding permissions for the empty id also sets a total-control flag. While
 * that flag is set, lookups skip the dictionary and build full permission sets from the
 * repository's permission catalogue, and Contains and AreViewPermissionsInitialized report true.
 * WithTotalControl raises the flag for a disposable scope and counts nested scopes under a lock.
 * Clear resets the flag and both collections.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Collections;
using ZalneZa.Common.Utils;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Metadata.Objects;
namespace ZalneZa.Repository.Metadata.Cache
{
	internal class UserPermissionsCache
	{
		private readonly ConcurrentDictionary<ObjectId, UserObjectPermissions> _innerCollection;
		/// <summary>
		/// Holds the collections already checked by AreViewPermissionsInitialized; the first check
		/// of a collection adds it here.
		/// </summary>
		private readonly ConcurrentHashSetSlim<object> _permissionCollections;
		private IRepositoryMetadata _metadata;
		private readonly object _totalControlLock = new object();
		private int _totalControlScopes;
		private bool _totalControlBeforeScopes;
		protected bool HasTotalControl { get; private set; }
		public UserPermissionsCache(IRepositoryMetadata metadata)
		{
			_metadata = metadata;
			_innerCollection = new ConcurrentDictionary<ObjectId, UserObjectPermissions>();
			_permissionCollections = new ConcurrentHashSetSlim<object>();
		}
		public UserObjectPermissions Add(ObjectId objectId, bool viewPermission)
		{
			ArgumentValidator.IsNotNull("objectId", objectId);
			UserObjectPermissions innerObjectPermissions = new UserObjectPermissions(viewPermission);
			// AddOrUpdate replaces any existing entry for the id, so the newest permissions win
			// and the stored instance is returned.
			return _innerCollection.AddOrUpdate(objectId, innerObjectPermissions, (ObjectId id, UserObjectPermissions permissions) => innerObjectPermissions);
		}
		public UserObjectPermissions Add(ObjectId objectId, ICollection<ObjectId> permissions)
		{
			ArgumentValidator.IsNotNull("objectId", objectId);
			if (permissions != null)
			{
				if (objectId == ObjectId.Empty)
				{
					// The empty id carries repository-level permissions, so adding it with or
					// without TotalControl switches total control for every lookup.
					HasTotalControl = permissions.Contains(PermissionID.RepositoryPermission.TotalControl);
				}
				UserObjectPermissions innerObjectPermissions = new UserObjectPermissions(permissions);
				return _innerCollection.AddOrUpdate(objectId, innerObjectPermissions, (ObjectId id, UserObjectPermissions userPermissions) => innerObjectPermissions);
			}
			// Null permissions leave the cache unchanged and return null.
			return null;
		}
		public bool TryGetPermissions(ObjectId objectId, out UserObjectPermissions objectPermissions)
		{
			ArgumentValidator.IsNotNull("objectId", objectId);
			if (HasTotalControl)
			{
				// The result is a freshly built set rather than a cached entry, so this succeeds
				// even for ids that were never added.
				objectPermissions = GetTotalControlPermissions(objectId);
				return true;
			}
			return _innerCollection.TryGetValue(objectId, out objectPermissions);
		}
		public bool Contains(ObjectId objectId)
		{
			ArgumentValidator.IsNotNull("objectId", objectId);
			if (HasTotalControl)
			{
				return true;
			}
			return _innerCollection.ContainsKey(objectId);
		}
		public UserObjectPermissions Remove(ObjectId objectId)
		{
			ArgumentValidator.IsNotNull("objectId", objectId);
			if (ObjectId.Empty == objectId)
			{
				// Removing the repository entry drops total control along with it.
				HasTotalControl = false;
			}
			UserObjectPermissions value;
			_innerCollection.TryRemove(objectId, out value);
			return value;
		}
		public bool AreViewPermissionsInitialized<T>(DataCollectionPermissionsBase<T> collection) where T : DataObjectPermissionsBase
		{
			if (HasTotalControl)
			{
				return true;
			}
			// TryAdd succeeds only the first time for a collection, so the first call reports
			// false and marks it, and later calls report true.
			return !_permissionCollections.TryAdd(collection);
		}
		public void Clear()
		{
			HasTotalControl = false;
			_innerCollection.Clear();
			_permissionCollections.Clear();
		}
		public IDisposable WithTotalControl()
		{
			// The value held before the first open scope is restored when the last scope is
			// disposed, so nested or overlapping scopes unwind correctly in any order.
			lock (_totalControlLock)
			{
				// Example: opening two scopes moves the count from 0 to 1, saving the old flag,
				// then to 2. Disposing moves it to 1 with the flag still true, then to 0, which
				// restores the saved value.
				if (_totalControlScopes++ == 0)
				{
					_totalControlBeforeScopes = HasTotalControl;
				}
				HasTotalControl = true;
			}
			return new EasyDispose(delegate
			{
				lock (_totalControlLock)
				{
					if (--_totalControlScopes == 0)
					{
						HasTotalControl = _totalControlBeforeScopes;
					}
				}
			});
		}
		private UserObjectPermissions GetTotalControlPermissions(ObjectId objectId)
		{
			HashSet<ObjectId> hashSet;
			if (ObjectId.IsNullOrEmpty(objectId))
			{
				hashSet = GetRepositoryPermissions();
			}
			else
			{
				hashSet = GetObjectTotalPermissions(objectId);
			}
			// NoRights is dropped because total control grants every other permission of the
			// collected types.
			if (hashSet.Contains(PermissionID.ObjectPermission.NoRights))
			{
				hashSet.Remove(PermissionID.ObjectPermission.NoRights);
			}
			return new UserObjectPermissions(hashSet);
		}
		private HashSet<ObjectId> GetRepositoryPermissions()
		{
			HashSet<ObjectId> hashSet = GetPermissionsOfType(new List<ObjectId>
			{
				PermissionTypeID.RepositoryPermission
			});
			// The repository-level set also includes every SSO permission.
			Repository repository = (Repository)_metadata.Repository;
			foreach (SsoPermission ssoPermission in repository.SsoPermissions)
			{
				hashSet.Add(ssoPermission.Id);
			}
			return hashSet;
		}
		private HashSet<ObjectId> GetObjectTotalPermissions(ObjectId objectId)
		{
			// A missing object yields an empty set. An object that does not derive from
			// DataObjectPermissionsBase throws a RepositoryException.
			DataObjectBase @object = ((Repository)_metadata.Repository).Cache.GetObject<DataObjectBase>(objectId, true);
			if (@object == null)
			{
				return new HashSet<ObjectId>();
			}
			if (@object is DataObjectPermissionsBase)
			{
				return GetPermissionsOfType((@object as DataObjectPermissionsBase).GetPermissionTypes());
			}
			throw new Common.Exceptions.RepositoryException(GetType(), "Object of type '{0}' doesn't support permissions.", new object[]
			{
				@object.GetObjectType()
			});
		}
		private HashSet<ObjectId> GetPermissionsOfType(IEnumerable<ObjectId> permissionTypes)
		{
			Repository repository = _metadata.Repository as Repository;
			HashSet<ObjectId> hashSet = new HashSet<ObjectId>();
			// For each requested type, collects the ids of all repository permissions with that
			// TypeID; an id matching several types is kept once by the HashSet.
			foreach (IEnumerable<Permission> enumerable in from type in permissionTypes
			select repository.Permissions.Where((Permission perm) => perm.TypeID == type))
			{
				foreach (Permission permission in enumerable)
				{
					hashSet.Add(permission.Id);
				}
			}
			return hashSet;
		}
	}
}
