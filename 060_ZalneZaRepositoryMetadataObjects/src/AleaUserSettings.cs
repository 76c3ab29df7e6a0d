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
    // -------------------- AleaUserSettings

    public class AleaUserSettings : DataCollectionBase<AleaUserSetting> {
        #region Private methods

        /// <summary>
        /// Cache-first lookup for the current repository user, falling back to a one-object server
        /// query. A null or empty id returns null.
        /// </summary>
        internal static AleaUserSetting GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true) {
            if(!ObjectId.IsNullOrEmpty(id)) {
                AleaUserSetting result;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                // From Cache
                if(repository.Cache.GetObjectIfVisible<AleaUserSetting>(user, id, out result, checkTypeConsistency)) {
                    return result;
                }

                // From Server
                var collection = repository.Factory.CreateAleaUserSettings(null, true);

                if(collection != null) {
                    collection.Init(id);

                    // Returns null also when the factory makes no collection.
                    return collection.GetOnlyOne();
                }
            }

            return null;
        }

        #endregion

        /// <summary> Constructor. </summary>
        /// <param name="parent"> The parent. </param>
        protected internal  AleaUserSettings(DataObjectBase parent)
            : base(parent) {
        }

        internal override Common.Metadata.ObjectDescriptor GetObjectType() {
            return ObjectDescriptors.AleaUserSetting;
        }

        /// <summary>
        /// Builds a member from a raw row. An instance that is already valid keeps its data.
        /// </summary>
        internal override AleaUserSetting CreateMember(System.Collections.ArrayList data, DataLoadingType loadingType) {
            var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            var result = Repository.Factory.CreateAleaUserSetting(id);

            if(result != null && !result.IsValid) {
                result.InitObjectData(data, loadingType);
            }

            return result;
        }
        #region Adding data

        /// <summary> Adds new AleaUserSetting object to this collection. </summary>
        /// <returns> Created AleaUserSetting object. </returns>
        public AleaUserSetting Add() {
            return Add(ObjectId.NewId());
        }

        /// <summary> Adds new AleaUserSetting object to this collection. </summary>
        /// <param name="id"> The id. </param>
        /// <returns> Created AleaUserSetting object. </returns>
        public AleaUserSetting Add(ObjectId id) {
            AleaUserSetting result = null;

            // Read-only collections throw; otherwise the result is null when the id is already
            // loaded or the factory gives nothing.
            if(!IsReadOnly) {
                var dataObject = Repository.Factory.CreateAleaUserSetting(id);

                if(dataObject != null && !dataObject.IsValid) {
                    dataObject.InitNewObject();

                    // Unlike permissions, the parent id is always set here, and ParentObject must
                    // not be null. The setter also raises the parent change.
                    dataObject.IDProjectOrModel = ParentObject.Id;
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
            // Insert notifications are ignored for views and for collections that are about to
            // refresh.
            if(!IsReadOnly && !IsRefreshRequested) {
                // The object is added for some of the member property, when it was not been loaded yet, so all information are up-to-dated
                var id = (ObjectId) notification.Data[ObjectProperties.IdProperty.Index];
                var dataObject = Repository.Factory.CreateAleaUserSetting(id);

                // Selection Settings may not involve the newly added object type
                if(dataObject != null && !dataObject.IsValid) {
                    dataObject.InitObjectData(notification);

                    AddMemberToCollection(dataObject, true);
                }
            }
        }
        #endregion

        #region Specialized enumerations for selection

        /// <summary> Gets the factory for creating views of this collection. </summary>
        public AleaUserSettingsViewFactory ViewFactory {
            get {
                return new AleaUserSettingsViewFactory(this);
            }
        }

        /// <summary>
        /// Class for creating simple views of current collection containing
        /// the same objects.
        /// </summary>
        public sealed class AleaUserSettingsViewFactory : CollectionViewFactory<AleaUserSettings, AleaUserSetting> {
            internal AleaUserSettingsViewFactory(AleaUserSettings collection)
                : base(collection) {
            }

            /// <summary>
            /// Returns view containing filtered objects of specific object type.
            /// </summary>
            /// <param name="filter">Filter representing object condition</param>
            /// <returns>New collection view with filtered objects</returns>
            public AleaUserSettings CreateFilteredView(SelectionFilter filter) {
                // A null filter throws before anything is created.
                ArgumentValidator.IsNotNull("filter", filter);

                var result = Collection.Repository.Factory.CreateAleaUserSettings(null, true);

                if(result != null) {
                    result.Init(Collection);
                    // The filter is added to the copied selection, so the view is a subset of the
                    // source.
                    result.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // Views reject Add and AddMany.
                    result.IsReadOnly = true;
                }

                return result;
            }
        }
        #endregion

        #region Access to other view types

        /// <summary>
        /// Creates bulk operation helper for save and add operations of multiple 
        /// AleaUserSetting types.
        /// </summary>
        /// <returns>Bulk operation helper</returns>
        public AleaUserSettingBulk CreateBulk() {
            // The parent id is read lazily when the bulk executes.
            return new AleaUserSettingBulk(1, () => ParentObject.Id);
        }

        /// <summary>
        /// Adds a range of objects to this collection.
        /// </summary>
        public void AddMany(AleaUserSettingBulk bulk) {
            if(!IsReadOnly) {
                var operationForObjectList = Repository.BulkFactory.FromBulkCollection(bulk);
                var dataList = operationForObjectList.Execute(GetObjectType());
            
                // Rows created for other parents are dropped here.
                CreateMembers(dataList.Where(BelongsToCollection));
            }
            else {
                throw new Exceptions.CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }

        /// <summary>
        /// Creates bulk load object helper for AleaUserSetting object in general.
        /// </summary>
        /// <param name="loadingType">Loading type</param>
        /// <param name="returnType">Returning type</param>
        /// <returns>Bulk load factory object</returns>
        public IBulkGeneralLoad<AleaUserSettings> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Default, DataReturnType returnType = DataReturnType.ExistingObjects) {
            return new AleaUserSettingsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Creates bulk load object helper for AleaUserSetting object member refresh.
        /// </summary>
        /// <param name="loadingType">Loading type</param>
        /// <param name="returnType">Returning type</param>
        /// <returns>Bulk load factory object</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Default, DataReturnType returnType = DataReturnType.ExistingObjects) {
            return new AleaUserSettingsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        private sealed class AleaUserSettingsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<AleaUserSettings> {
            private readonly AleaUserSettings _collection;

            internal AleaUserSettingsBulkLoadFactory(BulkLoadType bulkLoadType, AleaUserSettings collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.AleaUserSetting, collection.SelectionSettings, loadingType, returnType) {
                _collection = collection;
            }

            /// <summary> Refreshes all the AleaUserSettings data. </summary>
            public override void Load() {
                // Reloads this collection in place.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.AleaUserSetting.PropertiesOwner);
            }

            /// <summary> Loads all the AleaUserSettings data. </summary>
            /// <returns>AleaUserSettings object.</returns>
            public AleaUserSettings LoadToCollection() {
                var result = Repository.Factory.CreateAleaUserSettings(null, true);

                // Fills a separate new collection and returns it.
                LoadBulkData(result.BulkLoadingCollectionAccess, ObjectDescriptors.AleaUserSetting.PropertiesOwner, true);

                return result;
            }
        }
        #endregion
    }
}
