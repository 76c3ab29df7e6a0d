/*
 * Collection of SsoCustomGroupPropertyValue records under a parent object. A lookup by id tries
 * the repository cache first and then loads a single-id collection. Members come from loaded rows,
 * insert notifications, Add, or a bulk insert whose rows are filtered by BelongsToCollection. Add
 * ties each new value to the parent by setting IDCombAuthObj, and bulks are keyed on the same
 * column. Filtered views are read-only copies with one added custom filter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Exceptions;

using ZalneZa.Common;
using ZalneZa.Common.Validation;
using OR = ZalneZa.Repository.Common.Metadata.ObjectDescriptors;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// SSOロール(SSO)プロパティ値一覧
    /// </summary>
    public class SsoCustomGroupPropertyValues : DataCollectionBase<SsoCustomGroupPropertyValue>
    {
        #region SsoCustomGroupPropertyValues definition

        #region Static methods

        /// <summary>
        /// A null or empty id returns null. A visible cached object is returned directly. Otherwise
        /// a new collection is initialised with the id and its GetOnlyOne result is returned, and a
        /// null collection from the factory also ends in null.
        /// </summary>
        internal static SsoCustomGroupPropertyValue GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                SsoCustomGroupPropertyValue ssoCustomGroupPropertyValue;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                if (repository.Cache.GetObjectIfVisible<SsoCustomGroupPropertyValue>(user, id, out ssoCustomGroupPropertyValue, checkTypeConsistency))
                    return ssoCustomGroupPropertyValue;
                else
                {
                    var collection = repository.Factory.CreateSsoCustomGroupPropertyValues(null, true);
                
                    if (collection != null)
                    {
                        collection.Init(id);
                        return collection.GetOnlyOne();
                    }
                }
            }
            return null;
        }

        #endregion

        #region Constructor

        protected internal SsoCustomGroupPropertyValues(DataObjectBase parent) : base(parent) { }

        #endregion

        #region SsoCustomGroupPropertyValues implementation

        internal override ObjectDescriptor GetObjectType()
        {
            return OR.SsoCustomGroupPropertyValue;
        }

        /// <summary>
        /// The id is parsed from the text of the id column. Row data is applied only when the
        /// factory's object is not already valid, and that object is returned either way.
        /// </summary>
        internal override SsoCustomGroupPropertyValue CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            ObjectId Id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            var obj = Repository.Factory.CreateSsoCustomGroupPropertyValue(Id);

            if (obj != null && !obj.IsValid)
                obj.InitObjectData(data, loadingType);

            return obj;
        }

        /// <summary>
        /// Generates a new id and then follows the same path as Add(id).
        /// </summary>
        public SsoCustomGroupPropertyValue Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Throws on a read-only collection. Returns null without adding anything if the factory
        /// gives null or an already valid object.
        /// </summary>
        public SsoCustomGroupPropertyValue Add(ObjectId id)
        {
            SsoCustomGroupPropertyValue obj = null;

            if (!IsReadOnly)
            {
                var newObj = Repository.Factory.CreateSsoCustomGroupPropertyValue(id);

                if (newObj != null && !newObj.IsValid)
                {
                    newObj.InitNewObject();
                    // Assigning through the public IDCombAuthObj setter validates the parent id
                    // and then calls OnObjectParentChanged. This has to happen after InitNewObject
                    // and before the object joins the collection.
                    newObj.IDCombAuthObj = ParentObject.Id;
                    AddMemberToCollection(newObj);
                    obj = newObj;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }

            return obj;
        }

        /// <summary>
        /// Skipped while read-only or while a refresh is pending. Only an object that is not yet
        /// valid is initialised from the notification and added.
        /// </summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if (!IsReadOnly && !IsRefreshRequested)
            {
                // The id is cast directly from the notification data at the id index, not parsed
                // as text.
                ObjectId objId = (ObjectId) notification.Data[ObjectProperties.IdProperty.Index];
                var obj = Repository.Factory.CreateSsoCustomGroupPropertyValue(objId);

                if (obj != null && !obj.IsValid)
                {
                    obj.InitObjectData(notification);
                    AddMemberToCollection(obj);
                }
            }
        }

        /// <summary>
        /// Factory for the collection views
        /// </summary>
        public SsoCustomGroupPropertyValuesViewFactory ViewFactory
        {
            get
            {
                // A new view factory is returned on every read.
                return new SsoCustomGroupPropertyValuesViewFactory(this);
            }
        }

        /// <summary>
        /// Creates a new instance of SsoCustomGroupPropertyValueBulk, which can be used to add many related instanses of SsoCustomGroupPropertyValue
        /// </summary>
        /// <returns>New instance od bulk object</returns>
        public SsoCustomGroupPropertyValueBulk CreateBulk()
        {
            // The bulk's key column is IDCombAuthObj, matching what Add sets. ParentObject.Id is
            // read lazily through the lambda when the bulk needs it.
            return new SsoCustomGroupPropertyValueBulk(ObjectDescriptors.SsoCustomGroupPropertyValue.Properties.IDCombAuthObj.OrdinalIndex, () => ParentObject.Id);
        }

        /// <summary>
        /// Adds many new values to the datasource in a single web service call and stores the result into the collection.
        /// </summary>
        /// <param name="bulk">A list of values to add</param>
        public void AddMany(SsoCustomGroupPropertyValueBulk bulk)
        {
            if (!IsReadOnly)
            {
                // One bulk execution returns all inserted rows. BelongsToCollection decides which
                // of them become members of this collection.
                var item = Repository.BulkFactory.FromBulkCollection(bulk);

                List<ArrayList> result = item.Execute(GetObjectType());
    
                CreateMembers(result.Where(BelongsToCollection));
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }

        /// <summary>
        /// Creates new bulk load
        /// </summary>
        /// <param name="loadingType">DataLoadingType value</param>
        /// <returns>New bulk load</returns>
        public IBulkGeneralLoad<SsoCustomGroupPropertyValues> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Normal, DataReturnType returnType = DataReturnType.IdOnly)
        {
            // General load type. Load fills this collection, and LoadToCollection returns a
            // separate new one.
            return new SsoCustomGroupPropertyValuesBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        #region for collection loading

        /// <summary>
        /// Creates new bulk loading
        /// </summary>
        /// <param name="loadingType"></param>
        /// <returns></returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Normal, DataReturnType returnType = DataReturnType.IdOnly)
        {
            // The ForLoading variant of the same factory, exposed only as IBulkCollectionLoad.
            return new SsoCustomGroupPropertyValuesBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        #endregion

        #endregion

        #endregion

        #region SsoCustomGroupPropertyValuesBulkLoadFactory definition

        private sealed class SsoCustomGroupPropertyValuesBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<SsoCustomGroupPropertyValues>
        {
            readonly SsoCustomGroupPropertyValues _collection;

            /// <summary>
            /// The collection's SelectionSettings are passed to the base, so bulk loading applies
            /// the same filters as the collection.
            /// </summary>
            internal SsoCustomGroupPropertyValuesBulkLoadFactory(BulkLoadType bulkLoadType, SsoCustomGroupPropertyValues collection, DataLoadingType loadingType, DataReturnType returnType) :
                base(bulkLoadType, collection.Repository, OR.SsoCustomGroupPropertyValue, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }
            
            #region Data loading
            
            public override void Load()
            {
                // Fills the owning collection through BulkLoadingCollectionAccess.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, OR.SsoCustomGroupPropertyValue.PropertiesOwner);
            }

            public SsoCustomGroupPropertyValues LoadToCollection()
            {
                // Fills a newly created collection with the extra true flag and leaves the source
                // collection unchanged.
                var collection = Repository.Factory.CreateSsoCustomGroupPropertyValues(null, true);

                LoadBulkData(collection.BulkLoadingCollectionAccess, OR.SsoCustomGroupPropertyValue.PropertiesOwner, true);

                return collection;
            }

            #endregion
        }
        
        #endregion

        #region SsoCustomGroupPropertyValuesViewFactory definition

        public sealed class SsoCustomGroupPropertyValuesViewFactory : CollectionViewFactory<SsoCustomGroupPropertyValues, SsoCustomGroupPropertyValue>
        {
            internal SsoCustomGroupPropertyValuesViewFactory(SsoCustomGroupPropertyValues collection) : base(collection) { }

            /// <summary>
            /// Creates a filtered view of the collection
            /// </summary>
            /// <param name="filter">Filter used for filtering the data</param>
            /// <returns>Instance of the SsoCustomGroupPropertyValues containing the data selected by the custom filters</returns>
            public SsoCustomGroupPropertyValues CreateFilteredView(SelectionFilter filter)
            {
                // A null filter is rejected before any view is created.
                ArgumentValidator.IsNotNull("filter", filter);

                var res = Collection.Repository.Factory.CreateSsoCustomGroupPropertyValues(null, true);

                if (res != null)
                {
                    // Init copies the source collection, and the filter is added as a string to
                    // CustomFilters. Setting IsReadOnly makes Add and AddMany on the view throw
                    // CollectionIsReadOnlyException.
                    res.Init(Collection);
                    res.SelectionSettings.CustomFilters.Add(filter.ToString());
                    res.IsReadOnly = true;
                }

                return res;
            }
        }

        #endregion
    }
}
