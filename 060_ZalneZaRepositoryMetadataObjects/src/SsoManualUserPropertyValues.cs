/*
 * Collection of SsoManualUserPropertyValue objects under one parent object, with single lookup by
 * id, creation, read-only filtered views, and bulk insert and load. GetOrSelect returns a visible
 * cached object by id, or else selects it through a fresh collection. CreateMember and
 * OnObjectAdded turn raw row data or insert notifications into members through the repository
 * factory. Add sets each new member's IDCombAuthObj to the parent's Id, and CreateBulk gives the
 * bulk that column's index together with a way to read the parent's Id. Read-only collections,
 * such as the filtered views, refuse Add and AddMany with CollectionIsReadOnlyException.
 */
#region Using Directives

using System;
using System.Collections;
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

#endregion

// Resharper disable ConvertToAutoProperty
// Resharper disable ConvertToConstant
// Resharper disable ConvertToLambdaExpression
// Resharper disable ConvertClosureToMethodGroup
// Resharper disable RedundantStringFormatCall
// Resharper disable DoNotCallOverridableMethodsInConstructor
// Resharper disable DelegateSubtraction
// Resharper disable UnusedMember.Global
// Resharper disable RedundantArgumentDefaultValue
// Resharper disable RedundantToStringCall
// Resharper disable NotResolvedInText
// Resharper disable RedundantCast
// Resharper disable InconsistentNaming
// Resharper disable UnusedVariable
// Resharper disable PartialTypeWithSinglePart
// Resharper disable RedundantUsingDirective
// Resharper disable RedundantExplicitArrayCreation
// Resharper disable CollectionNeverUpdated.Local
// Resharper disable SuggestUseVarKeywordEvident

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Class representing a collection of <seealso cref="SsoManualUserPropertyValue"/> objects.
    /// 
    /// Manual SSO user property value.
    /// </summary>
    public class SsoManualUserPropertyValues : DataCollectionBase<SsoManualUserPropertyValue>
    {
        #region GetOrSelect

        /// <summary>
        /// Returns null for a null or empty id, and also when the factory returns no collection.
        /// Otherwise it returns the cached object if the cache reports it as visible to the
        /// repository user of this registration. Only on a cache miss does it build a new
        /// collection, initialise it with the id and return its single member. checkTypeConsistency
        /// is passed unchanged to the cache lookup.
        /// </summary>
        internal static SsoManualUserPropertyValue GetOrSelect(Repository repository,
            ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                SsoManualUserPropertyValue result;
                var repositoryUser = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(repositoryUser, id, out result, checkTypeConsistency))
                {
                    return result;
                }
                // This collection has a null parent and serves only to select the one requested
                // id.
                var newData = repository.Factory.CreateSsoManualUserPropertyValues(null, true);
                if (newData != null)
                {
                    newData.Init(id);
                    return newData.GetOnlyOne();
                }
            }
            return null;
        }

        #endregion // GetOrSelect

        #region Constructors

        #region SsoManualUserPropertyValues(DataObjectBase parent)

        protected internal SsoManualUserPropertyValues(DataObjectBase parent) : base(parent)
        {
            // does nothing
        }

        #endregion // Constructors

        #endregion // Constructors

        #region Internal Methods

        #region GetObjectType()

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.SsoManualUserPropertyValue;
        }
        #endregion // GetObjectType()

        #region CreateMember

        internal override SsoManualUserPropertyValue CreateMember(ArrayList data,
            DataLoadingType loadingType)
        {
            // The id is read from the row at the Id property's index and rebuilt from its string
            // form.
            var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            var newObj = Repository.Factory.CreateSsoManualUserPropertyValue(id);
            // Data is applied only when the factory's object is not yet valid. An object that is
            // already loaded keeps its current data and is returned as it is.
            if (newObj != null && !newObj.IsValid)
            {
                newObj.InitObjectData(data, loadingType);
            }
            return newObj;
        }
        #endregion // CreateMember

        #endregion // Internal Methods

        #region Public Methods

        #region Add()

        public SsoManualUserPropertyValue Add()
        {
            // Generates a fresh id with ObjectId.NewId and delegates to Add(id).
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Throws on a read-only collection. Returns null, and adds nothing, when the factory
        /// returns null or an object that is already valid for this id. Otherwise the object is
        /// initialised as new, linked to the parent, and added.
        /// </summary>
        public SsoManualUserPropertyValue Add(ObjectId id)
        {
            SsoManualUserPropertyValue result = null;
            if (!IsReadOnly)
            {
                var newObj = Repository.Factory.CreateSsoManualUserPropertyValue(id);
                if (newObj != null && !newObj.IsValid)
                {
                    newObj.InitNewObject();
                    #region Parent
                    // Runs after InitNewObject. ParentObject.Id is read directly, so Add needs a
                    // parent. Setting IDCombAuthObj also triggers the member's own parent-change
                    // handling.
                    newObj.IDCombAuthObj = ParentObject.Id;
                    #endregion // Parent
                    AddMemberToCollection(newObj, true);
                    result = newObj;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
            return result;
        }

        #endregion Add()

        #region OnObjectAdded

        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            #region Children

            // Notifications are ignored on read-only collections and while a refresh is pending. A
            // member is created only if the factory's object is not yet valid, so a repeated
            // notification for an id that is already loaded adds nothing.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                var newObj = Repository.Factory.CreateSsoManualUserPropertyValue(id);
                if (newObj != null && !newObj.IsValid)
                {
                    newObj.InitObjectData(notification);
                    AddMemberToCollection(newObj, true);
                }
            }
            #endregion // Children
        }
        #endregion // OnObjectAdded

        #region ViewFactory

        public SsoManualUserPropertyValuesViewFactory ViewFactory
        {
            get
            {
                // Each read returns a new view factory bound to this collection.
                return new SsoManualUserPropertyValuesViewFactory(this);
            }
        }

        #region SsoManualUserPropertyValuesViewFactory()

        public sealed class SsoManualUserPropertyValuesViewFactory :
            CollectionViewFactory<SsoManualUserPropertyValues, SsoManualUserPropertyValue>
        {
            internal SsoManualUserPropertyValuesViewFactory(SsoManualUserPropertyValues collection) : base(collection)
            {
                // does nothing
            }

            /// <summary>
            /// filter must not be null. The view is a new collection initialised from this one,
            /// with the filter's string form added to its custom selection filters, and it is
            /// marked read-only so Add and AddMany on it throw. Returns null if the factory gives
            /// no collection.
            /// </summary>
            public SsoManualUserPropertyValues CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                var filteredObj = Collection.Repository.Factory.CreateSsoManualUserPropertyValues(null, true);
                if (filteredObj != null)
                {
                    filteredObj.Init(Collection);
                    filteredObj.SelectionSettings.CustomFilters.Add(filter.ToString());
                    filteredObj.IsReadOnly = true;
                }
                return filteredObj;
            }
        }
        #endregion // SsoManualUserPropertyValuesViewFactory()

        #endregion // ViewFactory

        #region CreateBulk()

        /// <summary>
        /// The parent-id lambda reads ParentObject when the bulk calls it, not when the bulk is
        /// created, and yields null when the collection has no parent.
        /// </summary>
        public SsoManualUserPropertyValueBulk CreateBulk()
        {
            // Starts an empty bulk owned by the collection's parent; fill it, then pass it to AddMany.
            return new SsoManualUserPropertyValueBulk(ObjectDescriptors.SsoManualUserPropertyValue.Properties.IDCombAuthObj.OrdinalIndex, () => ParentObject != null ? ParentObject.Id : null);
        }

        #endregion // CreateBulk()

        #region AddMany()

        /// <summary>
        /// Executes the bulk through the repository's bulk factory. Only returned rows that
        /// BelongsToCollection accepts become members, loaded lazily; other returned rows are not
        /// added to this collection.
        /// </summary>
        public void AddMany(SsoManualUserPropertyValueBulk bulk)
        {
            if (!IsReadOnly)
            {
                var bulkObj = Repository.BulkFactory.FromBulkCollection(bulk);
                var result = bulkObj.Execute(GetObjectType());

                CreateMembers(result.Where(BelongsToCollection), DataLoadingType.Lazy);
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }

        #endregion // AddMany()

        #region CreateBulkLoad

        #region BulkLoadMembersFactory

        /// <summary>
        /// Loads SsoManualUserPropertyValue data in bulk using this collection's selection
        /// settings. Load fills the source collection through BulkLoadingCollectionAccess.
        /// LoadToCollection fills a new parentless collection instead and returns it, and the two
        /// pass opposite values for the last LoadBulkData argument.
        /// </summary>
        private sealed class SsoManualUserPropertyValuesBulkLoadFactory :
            BulkLoadFactory, IBulkGeneralLoad<SsoManualUserPropertyValues>
        {
            private readonly SsoManualUserPropertyValues _collection;

            internal SsoManualUserPropertyValuesBulkLoadFactory(BulkLoadType bulkLoadType,
                SsoManualUserPropertyValues collection, DataLoadingType loadingType, DataReturnType returnType) :
                base(bulkLoadType, collection.Repository, ObjectDescriptors.SsoManualUserPropertyValue,
                    collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            public override void Load()
            {
                LoadBulkData(_collection.BulkLoadingCollectionAccess,
                    ObjectDescriptors.SsoManualUserPropertyValue.PropertiesOwner, false);
            }

            public SsoManualUserPropertyValues LoadToCollection()
            {
                var resultCollection = Repository.Factory.CreateSsoManualUserPropertyValues(null, true);
                LoadBulkData(resultCollection.BulkLoadingCollectionAccess,
                    ObjectDescriptors.SsoManualUserPropertyValue.PropertiesOwner, true);

                return resultCollection;
            }
        }

        #endregion // BulkLoadMembersFactory

        /// <summary>
        /// CreateBulkLoad and CreateBulkForCollectionLoading build the same factory type and differ
        /// only in BulkLoadType (General or ForLoading). By default both load lazily and return
        /// ids.
        /// </summary>
        public IBulkGeneralLoad<SsoManualUserPropertyValues> CreateBulkLoad(
            DataLoadingType loadingType = DataLoadingType.Lazy, DataReturnType returnType = DataReturnType.Id)
        {
            return new SsoManualUserPropertyValuesBulkLoadFactory(BulkLoadType.General, this,
                loadingType, returnType);
        }

        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Lazy,
            DataReturnType returnType = DataReturnType.Id)
        {
            return new SsoManualUserPropertyValuesBulkLoadFactory(BulkLoadType.ForLoading, this,
                loadingType, returnType);
        }

        #endregion // CreateBulkLoad

        #endregion // Public Methods
    }
}
