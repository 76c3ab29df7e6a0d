/*
 * Manages collections of ModelingModelUserSetting objects: lookup of a single object by id,
 * creation of new members, handling of insert notifications, bulk inserts and bulk loads. A new
 * member always gets IDProjectOrModel set to the collection's ParentObject.Id before it joins, and
 * bulk inserts keep only rows that pass BelongsToCollection. A read-only collection throws
 * CollectionIsReadOnlyException from Add and AddMany and ignores insert notifications. The nested
 * view factory produces filtered, read-only copies. The private bulk-load factory fills either
 * this collection or a new one created with a null parent.
 */
using System;
using System.Collections;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Collections;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Objects {
	/// <summary>
	/// ModelingModelUserSetting collection
	/// </summary>
    public class ModelingModelUserSettings : ZalneZa.Repository.Metadata.Objects.DataCollectionBase<ModelingModelUserSetting> {
		//##[GeneratedSection("Member getter|Declaration")]
        internal static ModelingModelUserSetting GetOrSelect(Repository repository, ZalneZa.Common.ObjectId id, bool checkTypeConsistency = true) {
            // A null or empty id skips the cache and the query and returns null.
            if (!ZalneZa.Common.ObjectId.IsNullOrEmpty(id)) {
                ModelingModelUserSetting result;
                // The cache lookup uses the repository user found from the repository's
                // registration id, so visibility depends on that user.
                ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // A cached object that is visible to that user is returned directly.
                // checkTypeConsistency is passed through to the cache.
                if (repository.Cache.GetObjectIfVisible(user, id, out result, checkTypeConsistency)) {
                    return result;
                }
                // On a cache miss, a collection with a null parent is created and initialised for
                // this single id, and GetOnlyOne yields its member.
                ModelingModelUserSettings collection = repository.Factory.CreateModelingModelUserSettings(null, true);
                if (collection != null) {
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
            }
            // Also reached when the factory returns no collection.
            return null;
        }

		//##[GeneratedSection("Internal base methods")]
        protected internal ModelingModelUserSettings(ZalneZa.Repository.Metadata.Objects.DataObjectBase parent)
            : base(parent) { }

		//##[GeneratedSection("Object type management")]
        internal override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType() {
            // The collection reports the same static descriptor that its members use.
            return ObjectDescriptors.ModelingModelUserSetting;
        }

		//##[GeneratedSection("Member creation|Declaration")]
        internal override ModelingModelUserSetting CreateMember(ArrayList data, DataLoadingType loadingType) {
            // The id is rebuilt from the string form of the row's Id slot.
            ZalneZa.Common.ObjectId id = new ZalneZa.Common.ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            ModelingModelUserSetting member = this.Repository.Factory.CreateModelingModelUserSetting(id);
            // The row is applied only if the factory returns an instance that is not yet valid. An
            // already valid instance keeps its current data.
            if ((member != null) && !member.IsValid) {
                member.InitObjectData(data, loadingType);
            }
            // May be null if the factory returned null.
            return member;
        }

		//##[Regions(Begin="New object factory")]
		//##[GeneratedSection("New object factory|Declaration",AllowContentEditting="True")]
        public ModelingModelUserSetting Add() {
            // Generates a fresh id and delegates to Add(id).
            return Add(ZalneZa.Common.ObjectId.NewId());
        }

		//##[GeneratedSection("New object factory|Declaration",AllowContentEditting="True")]
        public ModelingModelUserSetting Add(ZalneZa.Common.ObjectId id) {
            ModelingModelUserSetting result = null;
            // The read-only check comes before any object is created, so a read-only collection
            // never creates one.
            if (!IsReadOnly) {
                ModelingModelUserSetting obj = this.Repository.Factory.CreateModelingModelUserSetting(id);
                // If the factory returns null or an already valid object, nothing is added and the
                // method returns null.
                if ((obj != null) && !obj.IsValid) {
                    obj.InitNewObject();
                    // relation to a project or a model
                    obj.IDProjectOrModel = this.ParentObject.Id;
                    AddMemberToCollection(obj, true);
                    result = obj;
                }
            }
            else {
                // Add on a read-only collection, for example one from CreateFilteredView, throws
                // instead of returning null.
                throw new ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
            }
            return result;
        }

		//##[GeneratedSection("Core child object management|Declaration")]
        internal override void OnObjectAdded(ZalneZa.Repository.Contracts.DataContracts.Notifications.ObjectInsertedNotification notification) {
            // Notifications are dropped for read-only collections and while a refresh is
            // requested.
            if (!IsReadOnly && !IsRefreshRequested) {
                // The notification data's Id slot is cast directly to ObjectId, unlike
                // CreateMember, which parses the slot from its string form.
                ZalneZa.Common.ObjectId id = (ZalneZa.Common.ObjectId) notification.Data[ZalneZa.Repository.Common.Metadata.ObjectProperties.IdProperty.Index];
                ModelingModelUserSetting obj = this.Repository.Factory.CreateModelingModelUserSetting(id);
                // Only an instance that is not yet valid is filled from the notification and
                // added.
                if ((obj != null) && !obj.IsValid) {
                    obj.InitObjectData(notification);
                    AddMemberToCollection(obj, true);
                }
            }
        }

		//##[Regions(Begin="Collection views factory")]
		//##[GeneratedSection("Collection views factory")]
        public ModelingModelUserSettingsViewFactory ViewFactory { get { return new ModelingModelUserSettingsViewFactory(this); } }
        
		//##[GeneratedSection("Collection bulk management|Factory method")]
        public ModelingModelUserSettingBulk CreateBulk() {
            // The lambda reads ParentObject.Id each time it is invoked rather than capturing the
            // id once. The 1 is passed to the bulk constructor unchanged.
            return new ModelingModelUserSettingBulk(1, () => ParentObject.Id);
        }
        
        public void AddMany(ModelingModelUserSettingBulk bulk) {
            if (!this.IsReadOnly) {
                // The bulk is converted through the repository's BulkFactory and then executed for
                // this collection's object type.
                var bb = this.Repository.BulkFactory.FromBulkCollection(bulk);
                var list = bb.Execute(GetObjectType());
                // Only returned rows for which BelongsToCollection holds become members, loaded
                // with DataLoadingType.Default.
                CreateMembers(list.Where(BelongsToCollection), DataLoadingType.Default);
            }
            else {
                // This mirrors Add: a read-only collection rejects bulk inserts.
                throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
            }
        }

		//##[GeneratedSection("Collection bulk management|Bulk loading factory")]
        public IBulkGeneralLoad<ModelingModelUserSettings> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Default, DataReturnType returnType = DataReturnType.FieldValues) {
            // A General bulk load built on this collection's SelectionSettings with the given
            // loading and return types.
            return new ModelingModelUserSettingsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

		//##[GeneratedSection("Collection bulk management|Bulk loading for collections factory method")]
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Default, DataReturnType returnType = DataReturnType.FieldValues) {
            // The same factory class as CreateBulkLoad, differing only in BulkLoadType.ForLoading.
            return new ModelingModelUserSettingsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

		//##[Regions(Begin="Views factory class")]
		//##[GeneratedSection("Collection views factory|Factory method class")]
        public sealed class ModelingModelUserSettingsViewFactory : CollectionViewFactory<ModelingModelUserSettings, ModelingModelUserSetting> {
            internal ModelingModelUserSettingsViewFactory(ModelingModelUserSettings collection)
                : base(collection) { }

            public ModelingModelUserSettings CreateFilteredView(SelectionFilter filter) {
                // A null filter throws before any collection is created.
                ArgumentValidator.IsNotNull("filter", filter);
                ModelingModelUserSettings coll = this.Collection.Repository.Factory.CreateModelingModelUserSettings(null, true);
                if (coll != null) {
                    // The new collection is initialised from this one, gets the filter's string
                    // form appended to its custom filters, and is made read-only, so Add and
                    // AddMany on the view throw.
                    coll.Init(this.Collection);
                    coll.SelectionSettings.CustomFilters.Add(filter.ToString());
                    coll.IsReadOnly = true;
                }
                // May be null if the factory returned none.
                return coll;
            }
        }

		//##[Regions(Begin="Bulk loading")]
		//##[GeneratedSection("Collection bulk management|Bulk loading factory class")]
        private sealed class ModelingModelUserSettingsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ModelingModelUserSettings> {
            /// <summary>
            /// The collection whose SelectionSettings were given to the base, and the target of
            /// Load.
            /// </summary>
            private readonly ModelingModelUserSettings _collection;
            internal ModelingModelUserSettingsBulkLoadFactory(BulkLoadType bulkLoadType, ModelingModelUserSettings collection, 
                DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.ModelingModelUserSetting, collection.SelectionSettings, loadingType, returnType) {
                    // The collection is kept for Load only. LoadToCollection writes to a new
                    // collection instead.
                    _collection = collection;
            }

            public override void Load() {
                // Fills the original collection through its bulk-loading access. The false flag is
                // the only argument that differs from LoadToCollection apart from the target.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ModelingModelUserSetting.PropertiesOwner, false);
            }

            public ModelingModelUserSettings LoadToCollection() {
                // A new collection with a null parent receives the data, so _collection is left
                // untouched.
                ModelingModelUserSettings coll = this.Repository.Factory.CreateModelingModelUserSettings(null, true);
                LoadBulkData(coll.BulkLoadingCollectionAccess, ObjectDescriptors.ModelingModelUserSetting.PropertiesOwner, true);
                return coll;
            }
        }
    }
}
