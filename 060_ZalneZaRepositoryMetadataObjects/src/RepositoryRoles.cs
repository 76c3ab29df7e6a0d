/*
 * Holds repository roles and resolves them by id or by name. GetOrSelect looks a role up in the
 * cache as seen by the repository user and otherwise selects a one-item collection for that id.
 * Name lookups scan the loaded members with a case-insensitive comparison. The string indexer can
 * throw on a miss depending on a repository setting, while ContainsName and both TryGet forms just
 * report null or false. Members come from data rows, insert notifications, Add or bulk runs. Each
 * path fills a factory instance only while it is not yet valid. Filtered views are read-only
 * collections that carry one extra custom filter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Security.Cryptography;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using PostSharp;
using ZalneZa.Common.Security;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class RepositoryRoles : DataCollectionBase<RepositoryRole>
    {
        /// <summary>
        /// Gets or select RepositoryRole by id
        /// </summary>
        /// <param name="repository"></param>
        /// <param name="id"></param>
        /// <param name="checkTypeConsistency">if true</param>
        /// <returns></returns>
        internal static RepositoryRole GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty id returns null without touching the cache or the database.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                RepositoryRole item;
                // Visibility in the cache is judged for the user bound to this repository's
                // registration. A role that user cannot see is selected afresh rather than
                // returned from the cache.
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                if (repository.Cache.GetObjectIfVisible(user, id, out item, checkTypeConsistency))
                {
                    // found
                    return item;
                }

                // Create
                var newCollection = repository.Factory.CreateRepositoryRoles(null, true);

                // Init and select only one
                if (newCollection != null)
                {
                    // A parentless collection set up for this single id does the selection, and
                    // GetOnlyOne returns its result. If the factory yields no collection, the
                    // method returns null.
                    newCollection.Init(id);
                    return newCollection.GetOnlyOne();
                }
            }

            // Not found
            return null;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent"></param>
        protected internal RepositoryRoles(DataObjectBase parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Gets object by name
        /// </summary>
        /// <param name="memberName">Member name</param>
        /// <returns>object by name</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "1", Justification = "Name already validated in Name property")]
        public RepositoryRole this[string memberName]
        {
            get
            {
                // Name is the shared lookup used by the indexer, ContainsName and both TryGet
                // forms.
                RepositoryRole item = Name(memberName);

                // A missing name gives null, unless the repository is set to make indexers throw.
                // In that case the exception carries the requested name.
                if (item == null && Repository.IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.GetType(), this.GetObjectType(), memberName);
                }

                return item;
            }
        }

        /// <summary>
        /// Check if collection contains member with specified name
        /// </summary>
        /// <param name="name">Member name</param>
        /// <returns>true if collection contains object</returns>
        public bool ContainsName(string name)
        {
            // A null name counts as absent, because Name returns null for it.
            return Name(name) != null;
        }

        /// <summary>
        /// Tries to get object with specified name
        /// </summary>
        /// <param name="name">Member name</param>
        /// <param name="item">member</param>
        /// <returns>true if collection contains member</returns>
        public bool TryGet(string name, out RepositoryRole item)
        {
            // item is null exactly when the result is false.
            item = Name(name);
            return item != null;
        }

        /// <summary>
        /// Tries to get object with specified name
        /// </summary>
        /// <param name="name">Member name</param>
        /// <returns>member</returns>
        public RepositoryRole TryGet(string name)
        {
            return Name(name);
        }

        private RepositoryRole Name(string membername)
        {
            // A null name matches nothing rather than throwing.
            if (membername == null)
            {
                return null;
            }
            else
            {
                // Linear scan in enumeration order. The first member whose name equals the
                // requested one, after both are upper-cased with the current culture, is returned;
                // for example "admin" finds a member named "Admin". Members with a null name are
                // skipped, and a name held twice resolves to the first one met.
                foreach (RepositoryRole member in this)
                {
                    if (member != null && member.Name != null && member.Name.ToUpper().Equals(membername.ToUpper()))
                    {
                        return member;
                    }
                }
                return null;
            }
        }

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.RepositoryRole;
        }

        internal override RepositoryRole CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id comes from the row's id cell, converted to text and parsed into an ObjectId.
            ObjectId id = new ObjectId(data[(int)ObjectProperties.IdProperty.Index].ToString());
            var item = Repository.Factory.CreateRepositoryRole(id);
            // The row is applied only to an instance that is not yet valid. An instance that
            // already has data is returned as it is.
            if (item != null && item.IsValid == false)
            {
                item.InitObjectData(data, loadingType);
            }

            return item;
        }

        /// <summary>
        /// Add new item to collection
        /// </summary>
        public RepositoryRole Add()
        {
            // Every call mints a new id, so each call creates a distinct role.
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Add new item to collection
        /// </summary>
        /// <param name="id"></param>
        public RepositoryRole Add(ObjectId id)
        {
            RepositoryRole item = null;
            // Adding to a read-only collection, such as a filtered view, throws.
            if (!IsReadOnly)
            {
                item = Repository.Factory.CreateRepositoryRole(id);
                if (item != null && item.IsValid == false)
                {
                    // Unlike the permissions collection, a new role gets no link to the parent
                    // object.
                    item.InitNewObject();

                    // If the factory gave null or an already valid instance, this is skipped and
                    // that value is returned.
                    this.AddMemberToCollection(item, true);
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
            }
            return item;
        }


        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Notifications are ignored while the collection is read-only or a refresh has been
            // requested.
            if (!IsReadOnly && IsRefreshRequested == false)
            {
                // The id cell is cast, not parsed, so the notification must already hold an
                // ObjectId at that index.
                ObjectId id = (ObjectId)notification.Data[(int)ObjectProperties.IdProperty.Index];

                RepositoryRole item = Repository.Factory.CreateRepositoryRole(id);
                if (item != null && item.IsValid == false)
                {
                    item.InitObjectData(notification);
                    this.AddMemberToCollection(item, true);
                }
            }
        }


        /// <summary>
        /// Get factory to create filtered views
        /// </summary>
        public RepositoryRolesViewFactory ViewFactory
        {
            get
            {
                // A new view factory wrapping this collection is returned on every access.
                return new RepositoryRolesViewFactory(this);
            }
        }

        #region View Factory
        /// <summary>
        /// Used for filtered view creation
        /// </summary>
        public sealed class RepositoryRolesViewFactory : CollectionViewFactory<RepositoryRoles, RepositoryRole>
        {
            internal RepositoryRolesViewFactory(RepositoryRoles collection)
                : base(collection)
            {
            }

            /// <summary>
            /// Creates filtered view
            /// </summary>
            /// <param name="filter">filter object</param>
            /// <returns>filtered view</returns>
            public RepositoryRoles CreateFilteredView(SelectionFilter filter)
            {
                // A null filter is rejected before any collection is made.
                ArgumentValidator.IsNotNull("filter", filter);

                RepositoryRoles newCollection = Collection.Repository.Factory.CreateRepositoryRoles(null, true);

                if (newCollection != null)
                {
                    // The view is set up from the source collection and then gets the filter's
                    // string form as an extra custom filter. It is then marked read-only, so Add
                    // and AddMany throw on it.
                    newCollection.Init(Collection);
                    newCollection.SelectionSettings.CustomFilters.Add(filter.ToString());

                    newCollection.IsReadOnly = true;
                }

                return newCollection;
            }
        }
        #endregion

        /// <summary>
        /// Adds new bulk object
        /// </summary>
        public RepositoryRoleBulk CreateBulk()
        {
            // The role bulk gets no parent-id delegate, whereas the permission bulk reads its
            // parent's id through one.
            return new RepositoryRoleBulk(-1, null);
        }

        /// <summary>
        /// Adds many objects to bulk 
        /// </summary>
        public void AddMany(RepositoryRoleBulk bulk)
        {
            if (!IsReadOnly)
            {
                // The typed bulk is converted to a general bulk and executed for the role type.
                GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);

                List<ArrayList> data = generalBulk.Execute(GetObjectType());

                // Only returned rows that belong to this collection become members, built with
                // full loading. The other rows are discarded.
                CreateMembers(data.Where(BelongsToCollection), DataLoadingType.Full);
            }
            else
            {
                throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
            }
        }

        /// <summary>
        /// Creates bulk load stored procedure
        /// </summary>
        public IBulkGeneralLoad<RepositoryRoles> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Full, DataReturnType returnType = DataReturnType.Collection)
        {
            // General and ForLoading bulk loads share one factory class and this collection's
            // selection settings. Only the bulk load type differs.
            return new RepositoryRolesBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Creates bulk load stored procedure for loading objects to collection
        /// </summary>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Full, DataReturnType returnType = DataReturnType.Collection)
        {
            return new RepositoryRolesBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        #region Bulk load factory

        /// <summary>
        /// Private loader used by both bulk-load methods. It keeps the source collection so that
        /// Load can write into it.
        /// </summary>
        private sealed class RepositoryRolesBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<RepositoryRoles>
        {
            private readonly RepositoryRoles _collection;

            internal RepositoryRolesBulkLoadFactory(BulkLoadType bulkLoadType, RepositoryRoles collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.RepositoryRole, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            public override void Load()
            {
                // Load fills the source collection through its bulk-loading access, with the last
                // flag false.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.RepositoryRole.PropertiesOwner, false);
            }

            public RepositoryRoles LoadToCollection()
            {
                // LoadToCollection creates a new parentless collection, fills it with the last
                // flag true and returns it instead of the source.
                var collection = this.Repository.Factory.CreateRepositoryRoles(null, true);

                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.RepositoryRole.PropertiesOwner, true);

                return collection;
            }

        }

        #endregion
    }
}
