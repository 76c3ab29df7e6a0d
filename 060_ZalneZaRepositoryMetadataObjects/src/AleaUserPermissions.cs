using System;
using System.Linq;
using System.Xml.Serialization;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects {
    // -------------------- AleaUserPermissions

    public class AleaUserPermissions : DataCollectionBase<AleaUserPermission> {
        #region Private methods

        /// <summary>
        /// Returns the cached object when the current repository user can see it, otherwise loads
        /// it from the server through a one-object collection. A null or empty id returns null
        /// without touching cache or server.
        /// </summary>
        internal static AleaUserPermission GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true) {
            if(!ObjectId.IsNullOrEmpty(id)) {
                AleaUserPermission result;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                // From Cache
                if(repository.Cache.GetObjectIfVisible<AleaUserPermission>(user, id, out result, checkTypeConsistency)) {
                    // A cache hit returns here, so no server round trip is made for objects
                    // already visible to this user.
                    return result;
                }

                // From Server
                var collection = repository.Factory.CreateAleaUserPermissions(null, true);

                if(collection != null) {
                    // Init(id) restricts the collection's selection to this single id before
                    // GetOnlyOne reads it.
                    collection.Init(id);

                    return collection.GetOnlyOne();
                }
            }

            // Also reached when the factory yields no collection, so callers must handle null for
            // ids that exist.
            return null;
        }

        #endregion

        /// <summary> Constructor. </summary>
        /// <param name="parent"> The parent. </param>
        protected internal  AleaUserPermissions(DataObjectBase parent)
            : base(parent) {
        }

        internal override Common.Metadata.ObjectDescriptor GetObjectType() {
            return ObjectDescriptors.AleaUserPermission;
        }

        /// <summary>
        /// Builds a member from a raw server row; the id is read from the shared Id column index
        /// and parsed from its string form.
        /// </summary>
        internal override AleaUserPermission CreateMember(System.Collections.ArrayList data, DataLoadingType loadingType) {
            var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            var result = Repository.Factory.CreateAleaUserPermission(id);

            // The factory may hand back an instance that is already valid, in which case its data
            // is left as it is and not overwritten by this row.
            if(result != null && !result.IsValid) {
                result.InitObjectData(data, loadingType);
            }

            return result;
        }
        #region Adding data

        /// <summary> Adds new AleaUserPermission object to this collection. </summary>
        /// <returns> Created AleaUserPermission object. </returns>
        public AleaUserPermission Add() {
            return Add(ObjectId.NewId());
        }

        /// <summary> Adds new AleaUserPermission object to this collection. </summary>
        /// <param name="id"> The id. </param>
        /// <returns> Created AleaUserPermission object. </returns>
        public AleaUserPermission Add(ObjectId id) {
            // Stays null when the factory returns nothing or an already valid object for this id,
            // so Add can return null without throwing.
            AleaUserPermission result = null;

            if(!IsReadOnly) {
                var dataObject = Repository.Factory.CreateAleaUserPermission(id);

                // Only a fresh, not yet valid instance is initialised; an id that is already
                // loaded is not added a second time.
                if(dataObject != null && !dataObject.IsValid) {
                    dataObject.InitNewObject();

                    // The Alea link is set only when the owner is an Alea; under any other parent
                    // the new permission has no Alea assigned.
                    if(ParentObject is Alea) dataObject.Alea = (Alea) ParentObject;
                    AddMemberToCollection(dataObject, true);

                    result = dataObject;
                }
            }
            else {
                throw new Exceptions.CollectionIsReadOnlyException(GetType(), GetObjectType());
            }

            return result;
        }

        internal override void OnObjectAdded(ObjectInsertedNotification notification) {
            // Read-only views and collections waiting for a refresh ignore insert notifications; a
            // refresh will bring the object in anyway.
            if(!IsReadOnly && !IsRefreshRequested) {
                // The object is added for some of the member property, when it was not been loaded yet, so all information are up-to-dated
                var id = (ObjectId) notification.Data[ObjectProperties.IdProperty.Index];
                var dataObject = Repository.Factory.CreateAleaUserPermission(id);

                // Selection Settings may not involve the newly added object type
                if(dataObject != null && !dataObject.IsValid) {
                    // Initialised straight from the notification data, so no extra server read is
                    // needed.
                    dataObject.InitObjectData(notification);

                    AddMemberToCollection(dataObject, true);
                }
            }
        }
        #endregion

        #region Specialized enumerations for selection

        /// <summary> Gets the factory for creating views of this collection. </summary>
        public AleaUserPermissionsViewFactory ViewFactory {
            get {
                return new AleaUserPermissionsViewFactory(this);
            }
        }

        /// <summary>
        /// Class for creating simple views of current collection containing
        /// the same objects.
        /// </summary>
        public sealed class AleaUserPermissionsViewFactory : CollectionViewFactory<AleaUserPermissions, AleaUserPermission> {
            internal AleaUserPermissionsViewFactory(AleaUserPermissions collection)
                : base(collection) {
            }

            /// <summary>
            /// Returns view containing filtered objects of specific object type.
            /// </summary>
            /// <param name="filter">Filter representing object condition</param>
            /// <returns>New collection view with filtered objects</returns>
            public AleaUserPermissions CreateFilteredView(SelectionFilter filter) {
                // Throws for a null filter before any view is created.
                ArgumentValidator.IsNotNull("filter", filter);

                var result = Collection.Repository.Factory.CreateAleaUserPermissions(null, true);

                if(result != null) {
                    // The view starts from the source collection's settings; the filter is added
                    // as one more custom filter string, so it narrows rather than replaces the
                    // selection.
                    result.Init(Collection);
                    result.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // Views are read-only, so Add and AddMany on them throw
                    // CollectionIsReadOnlyException.
                    result.IsReadOnly = true;
                }

                return result;
            }
        }
        #endregion

        #region Access to other view types

        /// <summary>
        /// Creates bulk operation helper for save and add operations of multiple 
        /// AleaUserPermission types.
        /// </summary>
        /// <returns>Bulk operation helper</returns>
        public AleaUserPermissionBulk CreateBulk() {
            // The parent id is passed as a delegate, so it is read when the bulk runs, not when it
            // is created.
            return new AleaUserPermissionBulk(1, () => ParentObject.Id);
        }

        /// <summary>
        /// Adds a range of objects to this collection.
        /// </summary>
        public void AddMany(AleaUserPermissionBulk bulk) {
            if(!IsReadOnly) {
                var operationForObjectList = Repository.BulkFactory.FromBulkCollection(bulk);
                var dataList = operationForObjectList.Execute(GetObjectType());
            
                // The bulk may return rows for other parents; only rows that belong to this
                // collection become members.
                CreateMembers(dataList.Where(BelongsToCollection));
            }
            else {
                throw new Exceptions.CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }

        /// <summary>
        /// Creates bulk load object helper for AleaUserPermission object in general.
        /// </summary>
        /// <param name="loadingType">Loading type</param>
        /// <param name="returnType">Returning type</param>
        /// <returns>Bulk load factory object</returns>
        public IBulkGeneralLoad<AleaUserPermissions> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Default, DataReturnType returnType = DataReturnType.ExistingObjects) {
            return new AleaUserPermissionsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Creates bulk load object helper for AleaUserPermission object member refresh.
        /// </summary>
        /// <param name="loadingType">Loading type</param>
        /// <param name="returnType">Returning type</param>
        /// <returns>Bulk load factory object</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Default, DataReturnType returnType = DataReturnType.ExistingObjects) {
            return new AleaUserPermissionsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        private sealed class AleaUserPermissionsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<AleaUserPermissions> {
            private readonly AleaUserPermissions _collection;

            internal AleaUserPermissionsBulkLoadFactory(BulkLoadType bulkLoadType, AleaUserPermissions collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.AleaUserPermission, collection.SelectionSettings, loadingType, returnType) {
                _collection = collection;
            }

            /// <summary> Refreshes all the AleaUserPermissions data. </summary>
            public override void Load() {
                // Refreshes this collection in place, using its own selection settings.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.AleaUserPermission.PropertiesOwner);
            }

            /// <summary> Loads all the AleaUserPermissions data. </summary>
            /// <returns>AleaUserPermissions object.</returns>
            public AleaUserPermissions LoadToCollection() {
                // Loads into a new collection and leaves the source collection unchanged.
                var result = Repository.Factory.CreateAleaUserPermissions(null, true);

                LoadBulkData(result.BulkLoadingCollectionAccess, ObjectDescriptors.AleaUserPermission.PropertiesOwner, true);

                return result;
            }
        }
        #endregion
    }
}
