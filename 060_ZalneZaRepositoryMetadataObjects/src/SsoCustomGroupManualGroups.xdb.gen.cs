/*
 * Collection of SsoCustomGroupManualGroup link records that belong to a parent object. A lookup by
 * id tries the repository cache first and falls back to a single-id load. Members come from loaded
 * rows, from insert notifications, from Add, or from a bulk insert whose returned rows are
 * filtered by BelongsToCollection. Bulk-load factories use the collection's SelectionSettings. A
 * filtered view is a new read-only collection that copies this one and adds one custom filter
 * string, so Add and AddMany throw on it.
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
    /// SSOロール(SSO)マニュアルグループ一覧
    /// </summary>
    public class SsoCustomGroupManualGroups : DataCollectionBase<SsoCustomGroupManualGroup>
    {
        #region SsoCustomGroupManualGroups definition

        #region Static methods

        /// <summary>
        /// A null or empty id returns null at once. Otherwise the object comes from the cache if it
        /// is visible to the repository user for this registration. If not, a fresh collection is
        /// initialised with just that id and its GetOnlyOne result is returned.
        /// </summary>
        internal static SsoCustomGroupManualGroup GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                SsoCustomGroupManualGroup ssoCustomGroupManualGroup;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                if (repository.Cache.GetObjectIfVisible<SsoCustomGroupManualGroup>(user, id, out ssoCustomGroupManualGroup, checkTypeConsistency))
                    return ssoCustomGroupManualGroup;
                else
                {
                    // If the factory returns no collection, control falls through to the final
                    // return null. A cache miss therefore does not throw.
                    var collection = repository.Factory.CreateSsoCustomGroupManualGroups(null, true);
                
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

        protected internal SsoCustomGroupManualGroups(DataObjectBase parent) : base(parent) { }

        #endregion

        #region SsoCustomGroupManualGroups implementation

        internal override ObjectDescriptor GetObjectType()
        {
            return OR.SsoCustomGroupManualGroup;
        }

        /// <summary>
        /// The id column is turned into text and parsed back into an ObjectId. Row data is applied
        /// only when the factory's object is not yet valid. An object the factory returns already
        /// valid keeps its current data, but it is still returned. A null from the factory is
        /// returned as null.
        /// </summary>
        internal override SsoCustomGroupManualGroup CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            ObjectId Id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            var obj = Repository.Factory.CreateSsoCustomGroupManualGroup(Id);

            if (obj != null && !obj.IsValid)
                obj.InitObjectData(data, loadingType);

            return obj;
        }

        /// <summary>
        /// The new record gets a freshly generated id and is then handled like Add(id).
        /// </summary>
        public SsoCustomGroupManualGroup Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// A read-only collection throws CollectionIsReadOnlyException. If the factory returns
        /// null, or an object that is already valid, nothing is added and null is returned. Callers
        /// must therefore check the result.
        /// </summary>
        public SsoCustomGroupManualGroup Add(ObjectId id)
        {
            SsoCustomGroupManualGroup obj = null;

            if (!IsReadOnly)
            {
                var newObj = Repository.Factory.CreateSsoCustomGroupManualGroup(id);

                if (newObj != null && !newObj.IsValid)
                {
                    // InitNewObject must run before the navigation property is assigned, so the
                    // new object has its data set up before a value is written into it.
                    newObj.InitNewObject();

                    // The two type checks are independent. Under an SsoCustomGroup parent the
                    // SsoCustomGroup side is filled, and under an SsoManualGroup parent the
                    // SsoManualGroup side is filled. Under any other parent neither side is set.
                    if (ParentObject is SsoCustomGroup)                
                        newObj.SsoCustomGroup = (SsoCustomGroup) ParentObject;                
                    if (ParentObject is SsoManualGroup)                
                        newObj.SsoManualGroup = (SsoManualGroup) ParentObject;                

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
        /// Insert notifications are ignored while the collection is read-only or a refresh has been
        /// requested. An object the factory returns already valid is not initialised or added a
        /// second time.
        /// </summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if (!IsReadOnly && !IsRefreshRequested)
            {
                // The id is taken from the notification's data at the id property index and cast
                // directly. It is not parsed as text, unlike CreateMember.
                ObjectId objId = (ObjectId) notification.Data[ObjectProperties.IdProperty.Index];
                var obj = Repository.Factory.CreateSsoCustomGroupManualGroup(objId);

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
        public SsoCustomGroupManualGroupsViewFactory ViewFactory
        {
            // Each read returns a new factory bound to this collection. Nothing is cached between
            // reads.
            get
            {
                return new SsoCustomGroupManualGroupsViewFactory(this);
            }
        }

        /// <summary>
        /// Creates a new instance of SsoCustomGroupManualGroupBulk, which can be used to add many related instanses of SsoCustomGroupManualGroup
        /// </summary>
        /// <returns>New instance od bulk object</returns>
        public SsoCustomGroupManualGroupBulk CreateBulk()
        {
            // The bulk is keyed on the IDCustomGroup column. The parent id is supplied through a
            // lambda, so ParentObject.Id is read only when the bulk asks for it, not when it is
            // created.
            return new SsoCustomGroupManualGroupBulk(ObjectDescriptors.SsoCustomGroupManualGroup.Properties.IDCustomGroup.OrdinalIndex, () => ParentObject.Id);
        }

        /// <summary>
        /// Adds many new values to the datasource in a single web service call and stores the result into the collection.
        /// </summary>
        /// <param name="bulk">A list of values to add</param>
        public void AddMany(SsoCustomGroupManualGroupBulk bulk)
        {
            if (!IsReadOnly)
            {
                // The whole bulk runs as one operation. The rows it returns are filtered by
                // BelongsToCollection, and only the matching rows become members.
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
        public IBulkGeneralLoad<SsoCustomGroupManualGroups> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Normal, DataReturnType returnType = DataReturnType.IdOnly)
        {
            // General load type. Load fills this collection, and LoadToCollection fills a separate
            // new one.
            return new SsoCustomGroupManualGroupsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        #region for collection loading

        /// <summary>
        /// Creates new bulk loading
        /// </summary>
        /// <param name="loadingType"></param>
        /// <returns></returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Normal, DataReturnType returnType = DataReturnType.IdOnly)
        {
            // Same factory as CreateBulkLoad, but with BulkLoadType.ForLoading. It is exposed only
            // through IBulkCollectionLoad.
            return new SsoCustomGroupManualGroupsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        #endregion

        #endregion

        #endregion

        #region SsoCustomGroupManualGroupsBulkLoadFactory definition

        private sealed class SsoCustomGroupManualGroupsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<SsoCustomGroupManualGroups>
        {
            readonly SsoCustomGroupManualGroups _collection;

            /// <summary>
            /// The base receives the collection's SelectionSettings, so a bulk load uses whatever
            /// filters the collection has.
            /// </summary>
            internal SsoCustomGroupManualGroupsBulkLoadFactory(BulkLoadType bulkLoadType, SsoCustomGroupManualGroups collection, DataLoadingType loadingType, DataReturnType returnType) :
                base(bulkLoadType, collection.Repository, OR.SsoCustomGroupManualGroup, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }
            
            #region Data loading
            
            public override void Load()
            {
                // Loads straight into the owning collection through its
                // BulkLoadingCollectionAccess.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, OR.SsoCustomGroupManualGroup.PropertiesOwner);
            }

            public SsoCustomGroupManualGroups LoadToCollection()
            {
                // Builds a new collection and passes the extra true flag to LoadBulkData. The
                // collection the factory was created from is not filled by this call.
                var collection = Repository.Factory.CreateSsoCustomGroupManualGroups(null, true);

                LoadBulkData(collection.BulkLoadingCollectionAccess, OR.SsoCustomGroupManualGroup.PropertiesOwner, true);

                return collection;
            }

            #endregion
        }
        
        #endregion

        #region SsoCustomGroupManualGroupsViewFactory definition

        public sealed class SsoCustomGroupManualGroupsViewFactory : CollectionViewFactory<SsoCustomGroupManualGroups, SsoCustomGroupManualGroup>
        {
            internal SsoCustomGroupManualGroupsViewFactory(SsoCustomGroupManualGroups collection) : base(collection) { }

            /// <summary>
            /// Creates a filtered view of the collection
            /// </summary>
            /// <param name="filter">Filter used for filtering the data</param>
            /// <returns>Instance of the SsoCustomGroupManualGroups containing the data selected by the custom filters</returns>
            public SsoCustomGroupManualGroups CreateFilteredView(SelectionFilter filter)
            {
                // A null filter is rejected before any collection is created.
                ArgumentValidator.IsNotNull("filter", filter);

                var res = Collection.Repository.Factory.CreateSsoCustomGroupManualGroups(null, true);

                if (res != null)
                {
                    // The view copies the source collection's setup through Init. It then adds the
                    // filter as a string to CustomFilters and is marked read-only, so Add and
                    // AddMany on the view throw CollectionIsReadOnlyException.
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
