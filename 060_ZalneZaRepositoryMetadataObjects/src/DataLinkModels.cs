/*
 * Holds DataLinkModel objects under a parent object and limits what callers see to the current
 * user's view permissions and to the parent, through the enumerator inherited from
 * DataCollectionPermissionsBase. Lookup by name walks that filtered enumeration with a
 * case-insensitive compare. GetOrSelect resolves a single id from the repository cache, or by
 * selecting it into a temporary collection. New members come from the repository factory through
 * Add, through insert notifications, or in bulk through a bulk runner. Read-only filtered views
 * and bulk load targets are built on fresh collections that have a null parent.
 */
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

namespace ZalneZa.Repository.Metadata.Objects
{
    public class DataLinkModels : DataCollectionPermissionsBase<DataLinkModel>
    {

        #region [ Get ]

        /// <summary>
        /// Returns null for a null or empty id. A visible cached object is returned first.
        /// Otherwise a parentless collection is created, initialized with the id and asked for its
        /// single member; a null factory result also ends in null.
        /// </summary>
        internal static DataLinkModel GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                DataLinkModel ret;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible<DataLinkModel>(user, id, out ret, checkTypeConsistency))
                {
                    return ret;
                }
                else
                {
                    DataLinkModels arr = repository.Factory.CreateDataLinkModels(null, true);
                    if (arr != null)
                    {
                        arr.Init(id);
                        return arr.GetOnlyOne();
                    }
                }
            }
            return null;
        }

        #endregion

        #region [ Constructor]

        /// <summary>
        /// This constructor is for internal use only. Developers should use a more specialized constructor, but 
        /// with more parameters that belong to the class being initiated.
        /// </summary>
        /// <param name="parent">Object owning the collection</param>
        protected internal DataLinkModels(DataObjectBase parent) : base(parent)
        {
        }

        #endregion

        #region [ Properties ]

        /// <summary>
        /// Retrieves <see cref="DataLinkModel" /> metadata object identified by its name. Returns <c>null</c> if not found or if the <see cref="DataLinkModel" /> type instance with the 
        /// specified name does not belong to this <see cref="DataLinkModels" /> collection.
        /// </summary>
        /// <remarks>If you need to set <see cref="DataLinkModel" /> properties, it is more efficient to use <see cref="TryGet(string, out DataLinkModel)" />.</remarks>
        public DataLinkModel this[string memberName]
        {
            get
            {
                // A missing name returns null unless the repository's IndexerThrowsException is
                // set, in which case the indexer throws instead.
                var ret = Name(memberName);
                if (ret == null && this.Repository.IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.GetType(), this.GetObjectType(), memberName);
                }
                return ret;
            }
        }


        /// <summary>
        /// Checks that at least one <see cref="DataLinkModel"/> type instance with the specified unique name exists 
        /// inside the collection.
        /// </summary>
        /// <param name="name">Unique name of the <see cref="DataLinkModel"/> we're searching for.</param>
        public bool ContainsName(string name)
        {
            return Name(name) != null;
        }

        #endregion

        #region [ Try Get ]

        public bool TryGet(string name, out DataLinkModel item)
        {
            item = Name(name);
            return item != null;
        }

        public DataLinkModel TryGet(string name)
        {
            return Name(name);
        }

        #endregion

        #region [ By Member Name (Helpers)]

        /// <summary>
        /// Iterating this uses the inherited filtered enumerator, so only members visible to the
        /// current user and belonging to the parent can match. An empty or unfilled collection
        /// matches nothing, and when several members share a name the first one found is returned.
        /// </summary>
        private DataLinkModel Name(string membername)
        {
            if (membername == null)
            {
                return null;
            }

            foreach (DataLinkModel member in this)
            {
                // Both names are upper-cased before comparing, so for example 'Sales' and 'SALES'
                // match. Members without a name are skipped.
                if ((member != null) &&
                    (member.Name != null) &&
                    (member.Name.ToUpper().Equals(membername.ToUpper())))
                {
                    return member;
                }
            }

            return null;
        }

        #endregion

        #region [ Object Descriptor ]

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.DataLinkModel;
        }

        #endregion

        #region Abstract implementation

        /// <summary>
        /// The id is rebuilt from the string form of the row's id column. Data is loaded only when
        /// the factory returns an object that is not yet valid; an already valid object is returned
        /// unchanged.
        /// </summary>
        internal override DataLinkModel CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());

            var dataObject = this.Repository.Factory.CreateDataLinkModel(id);
            if (dataObject != null)
            {
                if (!dataObject.IsValid)
                {
                    dataObject.InitObjectData(data, loadingType);
                }
            }

            return dataObject;
        }
        #endregion
        #region Create Methods



        public DataLinkModel Add()
        {
            return Add(ObjectId.NewId());
        }
        /// <summary>
        /// Throws when the collection is read-only. Returns null when the factory yields no object
        /// or an already valid one. Otherwise the new object is initialized, linked to the parent
        /// through IDProject and added with notification.
        /// </summary>
        public DataLinkModel Add(ObjectId id)
        {
            
                DataLinkModel newObject = null;
                if (!this.IsReadOnly)
                {
                    // Create a new object
                    var dataObject = this.Repository.Factory.CreateDataLinkModel(id);
                    if (dataObject != null)
                    {
                        if (!dataObject.IsValid)
                        {
                            dataObject.InitNewObject();
                            // Links the new model to the collection's owner by id before it is
                            // added.
                            dataObject.IDProject = this.ParentObject.Id;
                            // Add the new object to the collection and notify the parent
                            this.AddMemberToCollection(dataObject, true);
                            newObject = dataObject;
                        }
                    }
                }
                else
                {
                    throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
                }
                return newObject;
        }

        /// <summary>
        /// Insert notifications are ignored for read-only collections and while a refresh is
        /// requested. Otherwise the new object is filled from the notification and added, but only
        /// if the factory returns one that is not yet valid.
        /// </summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if (!this.IsReadOnly && !this.IsRefreshRequested)
            {
                ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];

                var dataObject = this.Repository.Factory.CreateDataLinkModel(id);
                if (dataObject != null)
                {
                    if (!dataObject.IsValid)
                    {
                        dataObject.InitObjectData(notification);
                        this.AddMemberToCollection(dataObject, true);
                    }
                }
            }
        }

        #endregion

        #region [ Collection View Factories]

        public sealed class DataLinkModelsViewFactory : CollectionViewFactory<DataLinkModels, DataLinkModel>
        {
            internal DataLinkModelsViewFactory(DataLinkModels collection) : base(collection)
            {
            }

            /// <summary>
            /// A null filter is rejected by the argument check. The view is a new parentless
            /// collection initialized from this one, with the filter's string form added to its
            /// custom selection filters, and it is marked read-only, so Add and AddMany on it throw
            /// CollectionIsReadOnlyException.
            /// </summary>
            public DataLinkModels CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);
                var viewContents = this.Collection.Repository.Factory.CreateDataLinkModels(null, true);
                if (viewContents != null)
                {
                    viewContents.Init(this.Collection);
                    viewContents.SelectionSettings.CustomFilters.Add(filter.ToString());
                    viewContents.IsReadOnly = true;
                }
                return viewContents;
            }
        }

        #endregion

        /// <summary>
        /// Each read returns a new factory bound to this collection.
        /// </summary>
        public DataLinkModels.DataLinkModelsViewFactory ViewFactory
        {
            get
            {
                return new DataLinkModels.DataLinkModelsViewFactory(this);
            }
        }
        public DataLinkModelBulk CreateBulk()
        {
            // The parent id is read through a lambda, so its value is taken from ParentObject
            // whenever the bulk calls the getter, not fixed when the bulk is created.
            return new DataLinkModelBulk(1, () => ParentObject.Id);
        }
        /// <summary>
        /// Runs the bulk insert for this object type, then creates members only for returned rows
        /// that pass BelongsToCollection, loading them as UserOptimized. A read-only collection
        /// throws before anything runs.
        /// </summary>
        public void AddMany(DataLinkModelBulk bulk)
        {
            if (!IsReadOnly)
            {
                var bulkRunner = Repository.BulkFactory.FromBulkCollection(bulk);
                var collectionData = bulkRunner.Execute(GetObjectType());
                CreateMembers(collectionData.Where(BelongsToCollection), DataLoadingType.UserOptimized);
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }
        /// <summary>
        /// Both factory methods share one implementation and differ only in the BulkLoadType they
        /// pass, General or ForLoading.
        /// </summary>
        public IBulkGeneralLoad<DataLinkModels> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.UserOptimized, DataReturnType returnType = DataReturnType.ObjectDataOnly)
        {
            return new DataLinkModelsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.UserOptimized, DataReturnType returnType = DataReturnType.ObjectDataOnly)
        {
            return new DataLinkModelsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }
        private sealed class DataLinkModelsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<DataLinkModels>
        {
            
            private readonly DataLinkModels _collection;

            internal DataLinkModelsBulkLoadFactory(BulkLoadType bulkLoadType, DataLinkModels collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.DataLinkModel, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            /// <summary>
            /// Load fills this collection through its bulk loading access, while LoadToCollection
            /// fills a fresh parentless collection and returns it. The two calls also differ in the
            /// last flag passed to LoadBulkData.
            /// </summary>
            public override void Load()
            {
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.DataLinkModel.PropertiesOwner, false);
            }

            public DataLinkModels LoadToCollection()
            {
                var dataCollection = Repository.Factory.CreateDataLinkModels(null, true);
                LoadBulkData(dataCollection.BulkLoadingCollectionAccess, ObjectDescriptors.DataLinkModel.PropertiesOwner, true);
                return dataCollection;
            }
        }
    }
}
