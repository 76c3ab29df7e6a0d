/*
 * Maintains the collection of DataLinkModelUserPermission members owned by a parent object and
 * provides every way a member enters it: cache-first lookup by id, creation of new members, rows
 * announced by insert notifications, filtered read-only views, bulk insert and bulk load. Each
 * path asks Repository.Factory for an object by id. Only when that object is not yet valid does
 * the path initialise it, from a data row, a notification or as new, before AddMemberToCollection
 * stores it. Add and AddMany check IsReadOnly first and throw when it is set, while OnObjectAdded
 * quietly ignores notifications for a read-only collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class DataLinkModelUserPermissions : DataCollectionBase<DataLinkModelUserPermission>
    {
        /// <summary>
        /// Gets a new or already loaded <see cref="DataLinkModelUserPermission"/> instance for a specific <see cref="Repository"/>. 
        /// </summary>
        /// <param name="repository">The <see cref="Repository"/> in the context of which the instance must be loaded.</param>
        /// <param name="id">Unique identifier of the requested <see cref="DataLinkModelUserPermission"/></param>
        /// <param name="checkTypeConsistency">If <see langword="true"/> then additional check is executed verifying that the 
        /// real type  of the returned <see cref="DataLinkModelUserPermission"/> matches the static type variable. It is not 
        /// recommended however to set this parameter to <see langword="false"/> because this could lead to a <see cref="InvalidCastException"/> when accessing
        /// <see cref="DataLinkModelUserPermission"/> member properties. </param>
        /// <returns>A <see cref="DataLinkModelUserPermission"/> instance.</returns>
        internal static DataLinkModelUserPermission GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty id returns null at once, without resolving a user or touching the
            // cache.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                DataLinkModelUserPermission memberObject;

                // Cache visibility is judged per user, so the repository user for this
                // registration is resolved before the lookup.
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // A cached object visible to that user is returned directly; checkTypeConsistency
                // is passed through unchanged to the cache call.
                if (repository.Cache.GetObjectIfVisible(user, id, out memberObject, checkTypeConsistency))
                {
                    return memberObject;
                }

                // On a cache miss a new parentless collection is created, given the requested id
                // through Init, and GetOnlyOne supplies the result.
                DataLinkModelUserPermissions newCol = repository.Factory.CreateDataLinkModelUserPermissions(null, true);
                // If the factory returns no collection, control falls through to the final return
                // of null.
                if(null != newCol)
                {
                    newCol.Init(id);
                    return newCol.GetOnlyOne();
                }
            }

            return null;
        }

        /// <summary>
        /// Protected constructor. This is a container class and as such it can be only instantiated from the repository.
        /// </summary>
        protected internal DataLinkModelUserPermissions(DataObjectBase parent)
            : base(parent)
        { }


        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.DataLinkModelUserPermission;
        }

        /// <summary>
        /// Builds a member from one raw data row; the id is taken from the row's IdProperty slot as
        /// text and parsed into an ObjectId.
        /// </summary>
        internal override DataLinkModelUserPermission CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());

            DataLinkModelUserPermission member = Repository.Factory.CreateDataLinkModelUserPermission(id);
            // Row data is written only into an object the factory reports as not yet valid, so an
            // already loaded instance is returned unchanged and a null from the factory is
            // returned as null.
            if (member != null && !member.IsValid)
            {
                member.InitObjectData(data, loadingType);
            }
            return member;
        }

        /// <summary>
        /// Adds new <see cref="DataLinkModelUserPermission"/> member to the collection.
        /// </summary>
        public DataLinkModelUserPermission Add()
        {
            // Generates a fresh id with ObjectId.NewId and delegates to Add(ObjectId).
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Returns null without adding anything when the factory yields null or an object that is
        /// already valid.
        /// </summary>
        public DataLinkModelUserPermission Add(ObjectId id)
        {
            DataLinkModelUserPermission member = null;

            if (!IsReadOnly)
            {
                DataLinkModelUserPermission newMember = Repository.Factory.CreateDataLinkModelUserPermission(id);
                if (newMember != null && !newMember.IsValid)
                {
                    newMember.InitNewObject();
                    // The back reference is set only when the owning object is a DataLinkModel;
                    // under any other parent the new member's DataLinkModel is left as
                    // InitNewObject made it.
                    if (ParentObject is DataLinkModel)
                    {
                        newMember.DataLinkModel = (DataLinkModel)ParentObject;
                    }
                    AddMemberToCollection(newMember);
                    member = newMember;
                }
            }
            else
            {
                // Read-only collections throw instead of returning null, so a filtered view from
                // the view factory, which is marked read-only, rejects Add.
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }

            return member;
        }

        /// <summary>
        /// Notifications that arrive while the collection is read-only or has a refresh requested
        /// are ignored and leave the collection unchanged.
        /// </summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if (!IsReadOnly && !IsRefreshRequested)
            {
                // The id slot of the notification data is cast straight to ObjectId, whereas
                // CreateMember parses the row value from its text form.
                ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];

                DataLinkModelUserPermission member = Repository.Factory.CreateDataLinkModelUserPermission(id);
                if (member != null && !member.IsValid)
                {
                    member.InitObjectData(notification);
                    AddMemberToCollection(member);
                }
            }
        }

        #region Typed view factory

        /// <summary>
        /// Each read creates a new factory bound to this collection; nothing is cached.
        /// </summary>
        public DataLinkModelUserPermissionsViewFactory ViewFactory
        {
            get
            {
                return new DataLinkModelUserPermissionsViewFactory(this);
            }
        }

        public sealed class DataLinkModelUserPermissionsViewFactory : CollectionViewFactory<DataLinkModelUserPermissions, DataLinkModelUserPermission>
        {
            internal DataLinkModelUserPermissionsViewFactory(DataLinkModelUserPermissions collection)
                : base(collection)
            {

            }

            /// <summary>
            /// Returns a new parentless collection initialised from this one, with the filter's
            /// string form added to its custom filters and the view set read-only; a null filter
            /// fails validation, and a null from the factory is returned as null.
            /// </summary>
            public DataLinkModelUserPermissions CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                DataLinkModelUserPermissions view = Collection.Repository.Factory.CreateDataLinkModelUserPermissions(null, true);
                if (null != view)
                {
                    view.Init(Collection);
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    view.IsReadOnly = true;
                }                
                return view;
            }
        }
        #endregion

        #region Bulk operations
        /// <summary>
        /// The parent index is 1 and the parent id is read through a lambda, so ParentObject.Id is
        /// evaluated when the bulk calls the getter, not when the bulk is created.
        /// </summary>
        public DataLinkModelUserPermissionBulk CreateBulk()
        {
            return new DataLinkModelUserPermissionBulk(1, () => ParentObject.Id);
        }

        public void AddMany(DataLinkModelUserPermissionBulk bulk)
        {
            if (!IsReadOnly)
            {
                // The typed bulk is converted to a general bulk and executed for this object type,
                // giving raw rows; only rows accepted by BelongsToCollection are turned into
                // members of this collection.
                GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);

                List<ArrayList> result = generalBulk.Execute(GetObjectType());
                CreateMembers(result.Where(BelongsToCollection));
            }
            else
            {
                throw new CollectionIsReadOnlyException(this.GetType(), GetObjectType());
            }
        }

        /// <summary>
        /// General bulk load over this collection's selection settings: Load fills this collection,
        /// LoadToCollection fills and returns a new one.
        /// </summary>
        public IBulkGeneralLoad<DataLinkModelUserPermissions> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.FullData, DataReturnType returnType = DataReturnType.Collection)
        {
            return new DataLinkModelUserPermissionsBulkLoadFactory(
                BulkLoadType.General,
                this,
                loadingType,
                returnType);
        }

        /// <summary>
        /// Same factory built with BulkLoadType.ForLoading and exposed as IBulkCollectionLoad.
        /// </summary>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.FullData, DataReturnType returnType = DataReturnType.Collection)
        {
            return new DataLinkModelUserPermissionsBulkLoadFactory(
                BulkLoadType.ForLoading,
                this,
                loadingType,
                returnType);
        }

        /// <summary>
        /// Keeps the source collection so that Load can write results into it through
        /// BulkLoadingCollectionAccess.
        /// </summary>
        private sealed class DataLinkModelUserPermissionsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<DataLinkModelUserPermissions>, IBulkGeneralLoad
        {
            private readonly DataLinkModelUserPermissions _collection;

            internal DataLinkModelUserPermissionsBulkLoadFactory(BulkLoadType bulkLoadType, DataLinkModelUserPermissions collection,
                DataLoadingType loadingType, DataReturnType returnType) :
                base(bulkLoadType, collection.Repository, ObjectDescriptors.DataLinkModelUserPermission, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            public override void Load()
            {
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.DataLinkModelUserPermission.PropertiesOwner);                
            }

            /// <summary>
            /// Loads into a new parentless collection instead of the source, passing true as the
            /// extra LoadBulkData argument, and returns that collection.
            /// </summary>
            public DataLinkModelUserPermissions LoadToCollection()
            {
                DataLinkModelUserPermissions newSource = base.Repository.Factory.CreateDataLinkModelUserPermissions(null, true);
                LoadBulkData(newSource.BulkLoadingCollectionAccess, ObjectDescriptors.DataLinkModelUserPermission.PropertiesOwner, true);
                return newSource;
            }
        }
        #endregion
    }
}
