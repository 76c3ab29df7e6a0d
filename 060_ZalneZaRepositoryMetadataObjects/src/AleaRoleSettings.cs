/*
 * Holds the AleaRoleSetting members that belong to one parent object and provides the ways they
 * are found, created and loaded. GetOrSelect first asks the repository cache for the object and
 * only falls back to building a fresh collection initialised with the id. New members come from
 * Add, AddMany or insert notifications; each creates the object through the repository factory and
 * attaches it with AddMemberToCollection, and each is refused or ignored while IsReadOnly is set.
 * The nested view factory builds read-only filtered copies, and the nested bulk load factory fills
 * either this collection or a new one from the collection's selection settings.
 */
using System;
using System.Collections;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Collection with AleaRoleSetting business objects.
    /// </summary>
    public class AleaRoleSettings : DataCollectionBase<AleaRoleSetting>
    {
        //Static Methods
        internal static AleaRoleSetting GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty id skips both the cache and the query and falls through to return
            // null.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                AleaRoleSetting returnObject;
                var repositoryUser = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // A cached object is used only when GetObjectIfVisible succeeds for the repository
                // user; otherwise the lookup falls back to the collection query below.
                if (repository.Cache.GetObjectIfVisible(repositoryUser, id, out returnObject, checkTypeConsistency))
                {
                    return returnObject;
                }

                // If the factory yields no collection, the method ends with null rather than
                // throwing.
                var collectionBase = repository.Factory.CreateAleaRoleSettings(null, true);
                if (collectionBase != null)
                {
                    collectionBase.Init(id);
                    // The fresh collection is initialised with the requested id, and its one
                    // member is returned through GetOnlyOne.
                    return collectionBase.GetOnlyOne();
                }
            }

            return null;
        }

        /// <summary>
        /// Constructor that stores the parent business object.
        /// </summary>
        /// <param name="parent">The parent business object.</param>
        protected internal AleaRoleSettings(DataObjectBase parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Gets the object type of the collection members.
        /// </summary>
        /// <returns>Object type descriptor.</returns>
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.AleaRoleSetting;
        }

        /// <summary>
        /// Builds a member from one raw row, reading the id from the column at
        /// ObjectProperties.IdProperty.Index and parsing it from its string form. Row data is
        /// applied only when the factory returns an object that is not yet valid, so an already
        /// valid object is returned with its existing data.
        /// </summary>
        internal override AleaRoleSetting CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            AleaRoleSetting memberObject = Repository.Factory.CreateAleaRoleSetting(id);

            if (memberObject != null && !memberObject.IsValid)
            {
                memberObject.InitObjectData(data, loadingType);
            }

            return memberObject;
        }

        /// <summary>
        /// Creates a new object based on raw ObjectId.
        /// </summary>
        /// <returns>A new object.</returns>
        public AleaRoleSetting Add()
        {
            // Each call generates a fresh id with ObjectId.NewId, so the caller need not supply a
            // unique one.
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Creates a new object based on raw ObjectId. Raw ObjectId has to be unique between objects of same type.
        /// </summary>
        /// <param name="id">Unique ID for the new object.</param>
        /// <returns>A new object.</returns>
        public AleaRoleSetting Add(ObjectId id)
        {
            AleaRoleSetting returnObject = null;
            if (IsReadOnly == false)
            {
                AleaRoleSetting newObject = Repository.Factory.CreateAleaRoleSetting(id);
                // A null factory result, or an object that is already valid, leaves returnObject
                // null, so the caller gets null rather than an exception.
                if (newObject != null && !newObject.IsValid)
                {
                    newObject.InitNewObject();
                    // IDRole is set to the parent's id, which ties the new setting to the object
                    // that owns this collection.
                    newObject.IDRole = ParentObject.Id;

                    AddMemberToCollection(newObject, true);

                    returnObject = newObject;
                }
            }
            else
            {
                // Read-only collections, such as those built by CreateFilteredView, reject
                // additions with this exception.
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }

            return returnObject;
        }

        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Insert notifications are ignored while the collection is read-only or a refresh has
            // been requested.
            if (IsReadOnly == false && !IsRefreshRequested)
            {
                // Unlike CreateMember, the id is cast directly to ObjectId instead of being parsed
                // from a string.
                var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                AleaRoleSetting newObject = Repository.Factory.CreateAleaRoleSetting(id);
                if (newObject != null && !newObject.IsValid)
                {
                    newObject.InitObjectData(notification);
                    AddMemberToCollection(newObject, true);
                }
            }
        }

        public AleaRoleSettingsViewFactory ViewFactory
        {
            // Each read creates a new view factory bound to this collection.
            get { return new AleaRoleSettingsViewFactory(this); }
        }

        #region Factory methods for bulk adding of objects from AleaRoleSettings

        public AleaRoleSettingBulk CreateBulk()
        {
            // The lambda reads ParentObject.Id only when the bulk calls it, not when the bulk is
            // created.
            return new AleaRoleSettingBulk(1, () => ParentObject.Id);
        }

        public void AddMany(AleaRoleSettingBulk bulk)
        {
            if (IsReadOnly == false)
            {
                GeneralBulk internalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
                var result = internalBulk.Execute(GetObjectType());
                // Only result rows accepted by BelongsToCollection become members; any other rows
                // the bulk produced are dropped here.
                CreateMembers(result.Where(BelongsToCollection).ToList(), DataLoadingType.Regular);
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }

        #endregion

        #region Bulk for loading collection

        public IBulkGeneralLoad<AleaRoleSettings> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Regular, DataReturnType returnType = DataReturnType.Empty)
        {
            // The two bulk load methods differ only in the BulkLoadType they pass; both use this
            // collection's SelectionSettings.
            return new AleaRoleSettingsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Regular, DataReturnType returnType = DataReturnType.Empty)
        {
            return new AleaRoleSettingsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        public sealed class AleaRoleSettingsViewFactory : CollectionViewFactory<AleaRoleSettings, AleaRoleSetting>
        {
            internal AleaRoleSettingsViewFactory(AleaRoleSettings collection)
                : base(collection)
            {
            }

            public AleaRoleSettings CreateFilteredView(SelectionFilter filter)
            {
                // A null filter fails here before any collection is created.
                ArgumentValidator.IsNotNull("filter", filter);

                var filteredCollection = Collection.Repository.Factory.CreateAleaRoleSettings(null, true);

                if (filteredCollection != null)
                {
                    // The view starts from the source collection, gains the filter's string form
                    // as a custom filter, and is then made read-only, so Add and AddMany on it
                    // throw.
                    filteredCollection.Init(Collection);
                    filteredCollection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    filteredCollection.IsReadOnly = true;
                }

                return filteredCollection;
            }
        }
 
        private sealed class AleaRoleSettingsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<AleaRoleSettings>
        {
            private readonly AleaRoleSettings _collection;

            internal AleaRoleSettingsBulkLoadFactory(BulkLoadType bulkLoadType, AleaRoleSettings collection, DataLoadingType loadingType, DataReturnType returnType)

                : base(bulkLoadType, collection.Repository, ObjectDescriptors.AleaRoleSetting, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            public override void Load()
            {
                // Load fills the collection this factory was created for, while LoadToCollection
                // fills a newly created one; the two calls also differ in the last flag passed to
                // LoadBulkData.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, (ObjectDescriptors.AleaRoleSetting).PropertiesOwner, false);
            }

            public AleaRoleSettings LoadToCollection()
            {
                AleaRoleSettings collection = Repository.Factory.CreateAleaRoleSettings(null, true);
                LoadBulkData(collection.BulkLoadingCollectionAccess, (ObjectDescriptors.AleaRoleSetting).PropertiesOwner, true);
                return collection;
            }
        }
 
        #endregion
    }
}
