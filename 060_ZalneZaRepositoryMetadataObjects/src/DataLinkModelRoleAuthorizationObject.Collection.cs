/*
 * Manages the in-memory set of DataLinkModelRoleAuthorizationObject instances under a parent
 * object and offers the ways to obtain them: lookup by id, adding new members, mirroring server
 * insert notifications, bulk save, bulk load and filtered read-only views. New members come from
 * Repository.Factory and are initialised only when the returned instance is not yet valid, so an
 * already-valid instance is not initialised or added again by these paths. When the parent is a
 * DataLinkModelRole, Add links each new member to it. Views and bulk-load results are separate
 * collections built through the same factory call with (null, true).
 */
using System;
using System.Collections;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Object representing a collection of <see cref="DataLinkModelRoleAuthorizationObject"/> business objects.
    /// </summary>
    public class DataLinkModelRoleAuthorizationObjects : DataCollectionBase<DataLinkModelRoleAuthorizationObject>
    {
        #region Public static methods

        /// <summary>
        /// Resolves a single object by id. A null or empty id returns null at once. Otherwise the
        /// repository cache is checked for an instance visible to the repository user of this
        /// registration. Only on a miss is a fresh collection initialised with the id and asked for
        /// its single member; if the factory returns no collection, the result is null.
        /// </summary>
        internal static DataLinkModelRoleAuthorizationObject GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                DataLinkModelRoleAuthorizationObject data;

                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(user, id, out data, checkTypeConsistency))
                    return data;

                var collection = repository.Factory.CreateDataLinkModelRoleAuthorizationObjects(null, true);
                if (collection != null)
                {
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
            }

            return null;
        }

        #endregion

        #region Construction

        //Internal Construction, static Create() factory methods!!
        protected internal DataLinkModelRoleAuthorizationObjects(DataObjectBase parent)
            : base(parent)
        {
        }

        #endregion


        #region Abstract override implementations

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.DataLinkModelRoleAuthorizationObject;
        }

        internal override DataLinkModelRoleAuthorizationObject CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is rebuilt from the row's Id column through its string form.
            var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());

            var member = Repository.Factory.CreateDataLinkModelRoleAuthorizationObject(id);
            // Row data is applied only to an instance that is not yet valid; an instance the
            // factory returns already valid keeps its current data and is returned as is.
            if (member != null && !member.IsValid)
                member.InitObjectData(data, loadingType);

            return member;
        }

        #endregion

        #region GENERATOR-SECTION - do *NOT* remove or edit this comment!

        #region Member factory overrides

        public DataLinkModelRoleAuthorizationObject Add()
        {
            // Uses a freshly generated id, then follows the same path as Add(id).
            return Add(ObjectId.NewId());
        }

        public DataLinkModelRoleAuthorizationObject Add(ObjectId id)
        {
            DataLinkModelRoleAuthorizationObject dataObject = null;
            // A read-only collection, such as a filtered view, throws instead of adding.
            if (!IsReadOnly)
            {
                var member = Repository.Factory.CreateDataLinkModelRoleAuthorizationObject(id);

                //Only newly created instance is added
                if (member != null && !member.IsValid)
                {
                    // If the factory returns null or an already-valid instance, nothing is added
                    // and null is returned. Otherwise the object is initialised as new before its
                    // parent is set, so the parent assignment writes into initialised data.
                    member.InitNewObject();

                    // Only a DataLinkModelRole parent is linked; assigning DataLinkModelRole
                    // stores the parent's Id in IDRole and runs OnObjectParentChanged.
                    if (ParentObject is DataLinkModelRole)
                        member.DataLinkModelRole = (DataLinkModelRole)ParentObject;

                    AddMemberToCollection(member, true);
                    dataObject = member;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }

            return dataObject;
        }

        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Insert notifications are ignored on read-only collections and while a refresh is
            // requested. Otherwise the id is taken from the notification data and, as in Add, only
            // a not-yet-valid instance is filled and added.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                // notification of server side data - just update local data
                var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];

                var member = Repository.Factory.CreateDataLinkModelRoleAuthorizationObject(id);
                if (member != null && !member.IsValid)
                {
                    member.InitObjectData(notification);
                    AddMemberToCollection(member, true);
                }
            }
        }

        #endregion

        #region Collection operations

         /// <summary>
        /// Creates a collection view which filters its results based on a selection filter
        /// </summary>
        public DataLinkModelRoleAuthorizationObjectsViewFactory ViewFactory
        {
            get
            {
                // A new factory is returned on every read; it only wraps this collection.
                return new DataLinkModelRoleAuthorizationObjectsViewFactory(this);
            }
        }

        public DataLinkModelRoleAuthorizationObjectBulk CreateBulk()
        {
            // The lambda reads ParentObject.Id when it is invoked, not now, so ParentObject must
            // be set by then. Parent index 1 is the same value DataLinkModelRoleBulkData uses for
            // its child bulks.
            return new DataLinkModelRoleAuthorizationObjectBulk(1, () => ParentObject.Id);
        }

        public void AddMany(DataLinkModelRoleAuthorizationObjectBulk bulk)
        {
            // A read-only collection throws before any bulk is executed. Otherwise the bulk is
            // executed for this object type and, of the rows returned, only those that pass
            // BelongsToCollection become members, loaded as persistent data.
            if (!IsReadOnly)
            {
                var bulkSaver = Repository.BulkFactory.FromBulkCollection(bulk);
                var data = bulkSaver.Execute(GetObjectType());

                CreateMembers(data.Where(x => BelongsToCollection(x)), DataLoadingType.InitializePersistentData);
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }

        #region Bulk loading

        public IBulkGeneralLoad<DataLinkModelRoleAuthorizationObjects> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.InitializePersistentData, DataReturnType returnType = DataReturnType.IdsOnly)
        {
            // Both bulk-load factories default to InitializePersistentData with IdsOnly; they
            // differ only in the BulkLoadType passed, General here and ForLoading below.
            return new DataLinkModelRoleAuthorizationObjectsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.InitializePersistentData, DataReturnType returnType = DataReturnType.IdsOnly)
        {
            return new DataLinkModelRoleAuthorizationObjectsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }
        #endregion

        #endregion

        #region Custom factory implementations

        /// <summary>
        /// A factory for filtered collection view instances of <see cref="DataLinkModelRoleAuthorizationObjects"/> events collections.
        /// </summary>
        public sealed class DataLinkModelRoleAuthorizationObjectsViewFactory :
            CollectionViewFactory<DataLinkModelRoleAuthorizationObjects, DataLinkModelRoleAuthorizationObject>
        {
            internal DataLinkModelRoleAuthorizationObjectsViewFactory(DataLinkModelRoleAuthorizationObjects collection)
                : base(collection)
            {
            }

            /// <summary>
            /// Returns a read-only collection view based of the instance of the <see cref="DataLinkModelRoleAuthorizationObjects"/> from wich the call is made.
            /// </summary>
            /// <param name="filter">The server side filter object used to select the <see cref="DataLinkModelRoleAuthorizationObjects"/> objects.</param>
            /// <returns>The collection view instance.</returns>
            public DataLinkModelRoleAuthorizationObjects CreateFilteredView(SelectionFilter filter)
            {
                // A null filter throws before any collection is created.
                ArgumentValidator.IsNotNull("filter", filter);

                // The view is a separate collection built by the factory and initialised from the
                // source collection. The filter is stored in its string form among the custom
                // selection filters and the view is made read-only, so Add and AddMany throw on it
                // and insert notifications are ignored. A null factory result is returned as null.
                var view = Collection.Repository.Factory.CreateDataLinkModelRoleAuthorizationObjects(null, true);
                if (view != null)
                {
                    view.Init(Collection);
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    view.IsReadOnly = true;
                }

                return view;
            }
        }


        #endregion

        private sealed class DataLinkModelRoleAuthorizationObjectsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<DataLinkModelRoleAuthorizationObjects>
        {
            /// <summary>
            /// The collection whose selection settings go to the base and which Load fills.
            /// </summary>
            private readonly DataLinkModelRoleAuthorizationObjects _collection;

            internal DataLinkModelRoleAuthorizationObjectsBulkLoadFactory(BulkLoadType bulkLoadType, DataLinkModelRoleAuthorizationObjects collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.DataLinkModelRoleAuthorizationObject, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            public override void Load()
            {
                // Loads into the source collection's bulk-loading access, with false as the last
                // argument, while LoadToCollection passes true.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.DataLinkModelRoleAuthorizationObject.PropertiesOwner, false);
            }

            public DataLinkModelRoleAuthorizationObjects LoadToCollection()
            {
                // Builds a new collection through the factory, loads into it under the source's
                // selection settings held by the base, and returns it; the source collection is
                // not passed to the load here.
                var collection = Repository.Factory.CreateDataLinkModelRoleAuthorizationObjects(null, true);
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.DataLinkModelRoleAuthorizationObject.PropertiesOwner, true);
                return collection;
            }
        }

        #endregion //GENERATOR-SECTION
    }
}
