using System;
using System.Collections;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.Cache;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using System.Collections.Generic;
using System.Collections.Concurrent;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Base for collections whose members carry per-user visibility; every enumeration and filter
    /// check is run against the repository user of the current context.
    /// </summary>
    public abstract class DataCollectionPermissionsBase<T> : DataCollectionBase<T>
        where T : DataObjectPermissionsBase
    {
        protected DataCollectionPermissionsBase(DataObjectBase parentObject) : base(parentObject)
        {
        }

        /// <summary>
        /// Resolves the current user on each call, so a filter check made under another user
        /// context gives that user's answer.
        /// </summary>
        internal override bool CollectionFilter(T item)
        {
            var currentUser = RepositoryLibraryUserContext.GetRepositoryUser(this.Repository.Registration.Id);
            return CollectionFilter(currentUser, this.Repository.UserPermissionsCache, item);
        }

        #region IEnumerable Members

        /// <summary>
        /// Returns an enumerator that iterates through the items collection. 
        /// If the collection is physically empty (no data for the given workspace), the enumeration will result in empty, as documented.
        /// If the collection has been populated, it enumerates using the filter against the current <see cref="UserDescriptor"/>.
        /// </summary>
        /// <returns>Enumerator object that can be used to iterate the collection.</returns>
        public override IEnumerator<T> GetEnumerator()
        {
            var currentUser = RepositoryLibraryUserContext.GetRepositoryUser(this.Repository.Registration.Id);
            var cache = this.Repository.UserPermissionsCache;
            var collection = this.InnerCollection;
            // Check for empty collections
            if (collection == null || collection.IsEmpty)
            {
                // This collection has not been filled with any objects.
                return Enumerable.Empty<T>().GetEnumerator();
            }
            // View permissions are seeded only once the collection is known to hold members, so an
            // empty collection never triggers the visibility query.
            TryLoadViewPermissions(cache, collection);

            // pass the enumeration to the generic enumerator
            return new CollectionEnumerator<T, T>(collection.Values,
                item => CollectionFilter(currentUser, cache, item),
                item => item);
        }

        #endregion

        /// <summary>
        /// An item passes only if it is both visible to the user and attached to this collection's
        /// parent; either check failing hides it.
        /// </summary>
        private bool CollectionFilter(UserDescriptor currentUser, UserPermissionsCache permissionsCache, T item)
        {
            // Check item on its Parent (applies for collections that have an object for ParentObject, and the lookup object does have the parent as a property value)
            try
            {
                return item.IsVisibleToMe(currentUser, permissionsCache) && item.IsMyParent(currentUser, this.ParentObject);
            }
            catch (InvalidMemberException)
            {
                // This collection has been obtained with a parent, the object should be removed from the collection as it is no longer visible
                item.Terminate();
                // A member that throws InvalidMemberException is terminated as well as filtered
                // out, so later enumerations no longer see it.
                return false;
            }
        }

        /// <summary>
        /// Fills the permissions cache in one query for all loaded members instead of a lookup per
        /// item, and only while the cache has no view permissions for this collection.
        /// </summary>
        private void TryLoadViewPermissions(UserPermissionsCache cache, ConcurrentDictionary<ObjectId, T> objects)
        {
            if (objects != null && objects.Any() && !cache.AreViewPermissionsInitialized<T>(this))
            {
                // Get the identifiers of the visible objects
                var visibleObjects = this.Repository.Data.SelectVisibleObjects(GetObjectType(), this.SelectionSettings, false) ?? new ArrayList();
                // A null result from the visibility query counts as no visible objects, so every
                // cached member is then recorded as not visible.
                var visibleObjectIds = visibleObjects.OfType<ObjectId>();
                var hashVisibleObjectIds = new HashSet<ObjectId>(visibleObjectIds);
                foreach (var item in objects)
                {
                    T member = item.Value;
                    // New members are skipped because they are not yet stored; members already
                    // cached keep their earlier visibility flag.
                    if (!member.IsNew && !cache.Contains(member.Id))
                    {
                        cache.Add(member.Id, hashVisibleObjectIds.Contains(member.Id));
                    }
                }
            }
        }
    }
}
