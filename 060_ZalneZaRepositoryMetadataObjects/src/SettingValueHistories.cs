using System;
using System.Linq;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Common.Metadata;


#pragma warning disable 1591

namespace ZalneZa.Repository.Metadata.Objects
{
    public class SettingValueHistories : HistoryCollectionBase<SettingValueHistory>
    {
        protected override SettingValueHistory CreateHistory()
        {
            return Repository.Factory.CreateSettingValueHistory(Repository, Parent);
        }
    }

    /// <summary>Collection of type SettingValue which contain all the members of the given Repository object.</summary>
    public class SettingValues : DataCollectionBase<SettingValue>
    {
        /// <summary>
        /// Null for an empty id. A visible cached object is returned before any load.
        /// </summary>
        internal static SettingValue GetOrSelect(Repository repository, ZalneZa.Common.ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ZalneZa.Common.ObjectId.IsNullOrEmpty(id))
            {
                SettingValue @object;
                var repositoryUser = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(repositoryUser, id, out @object, checkTypeConsistency))
                {
                    return @object;
                }

                var objectCollection = repository.Factory.CreateSettingValues(null, true);
                if (objectCollection != null)
                {
                    objectCollection.Init(id);
                    var newObject = objectCollection.GetOnlyOne();
                    return newObject;
                }
            }

            return null;
        }

        protected internal SettingValues(DataObjectBase parent) : base(parent)
        {
        }

        internal override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.SettingValue;
        }

        internal override SettingValue CreateMember(System.Collections.ArrayList data, DataLoadingType loadingType)
        {
            var objectId = new ZalneZa.Common.ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            var memberObj = Repository.Factory.CreateSettingValue(objectId);
            if (memberObj != null && !memberObj.IsValid)
            {
                memberObj.InitObjectData(data, loadingType);
            }

            return memberObj;
        }

        /// <summary>Adds a new SettingValue.</summary>
		/// <returns>The new SettingValue object.</returns>
        public SettingValue Add()
        {
            return Add(ZalneZa.Common.ObjectId.NewId());
        }

        /// <summary>Adds a new SettingValue.</summary>
        /// <param name="id">The new SettingValue's Id.</param>
		/// <returns>The new SettingValue object.</returns>
        public SettingValue Add(ZalneZa.Common.ObjectId id)
        {
            SettingValue newObject = null;
            if (!IsReadOnly)
            {
                var newObj = Repository.Factory.CreateSettingValue(id);
                if (newObj != null && !newObj.IsValid)
                {
                    newObj.InitNewObject();
                    AddMemberToCollection(newObj, true);
                    newObject = newObj;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
            }

            return newObject;
        }

        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Ignored on read-only views and while a refresh is requested.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                var id = (ZalneZa.Common.ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                var newObj = Repository.Factory.CreateSettingValue(id);
                if (newObj != null && !newObj.IsValid)
                {
                    newObj.InitObjectData(notification);
                    AddMemberToCollection(newObj, true);
                }
            }
        }

        /// <summary>Gets an object the collection's view factory.</summary>
        public SettingValuesViewFactory ViewFactory { get { return new SettingValuesViewFactory(this); } }

        /// <summary>The view factory object.</summary>
        public sealed class SettingValuesViewFactory : CollectionViewFactory<SettingValues, SettingValue>
        {
            internal SettingValuesViewFactory(SettingValues collection) : base(collection)
            {
            }

            /// <summary>Creates a read only view of the current collection filtered by the given filter.</summary>
            /// <param name="filter">The filter</param>
		    /// <returns>The new SettingValues view.</returns>
            public SettingValues CreateFilteredView(SelectionFilter filter)
            {
                ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter);

                var view = Collection.Repository.Factory.CreateSettingValues(null, true);
                if (view != null)
                {
                    view.Init(Collection);
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    view.IsReadOnly = true;
                }

                return view;
            }
        }

        /// <summary>Creates a bulk for SettingValue's.</summary>
        /// <returns>A bulk object to be used in the SettingValue's multiple object creation process.</returns>
        public SettingValueBulk CreateBulk()
        {
            // The bulk is created with -1 and null.
            return new SettingValueBulk(-1, null);
        }
        /// <summary>Adds multiple SettingValue's to the collection.</summary>
        /// <param name="bulk">The bulk object for creation.</param>
        public void AddMany(SettingValueBulk bulk)
        {
            // Read-only collections throw instead of creating members.
            if (!IsReadOnly)
            {
                var generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
                var resultsList = generalBulk.Execute(GetObjectType());
                // Only results that pass BelongsToCollection become members here.
                CreateMembers(resultsList.Where(BelongsToCollection));
            }
            else
            {
                throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
            }
        }

        private sealed class SettingValuesBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<SettingValues>
        {
            private readonly SettingValues _collection;
            internal SettingValuesBulkLoadFactory(BulkLoadType bulkLoadType, SettingValues collection, DataLoadingType loadingType, DataReturnType returnType) : base(bulkLoadType, collection.Repository, ObjectDescriptors.SettingValue, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            /// <summary>
            /// Load fills this collection through BulkLoadingCollectionAccess.
            /// </summary>
            public override void Load()
            {
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.SettingValue.PropertiesOwner, false);
            }

            /// <summary>
            /// Loads into a fresh collection from the factory instead of the source, and returns
            /// it.
            /// </summary>
            public SettingValues LoadToCollection()
            {
                var result = Repository.Factory.CreateSettingValues(null, true);
                LoadBulkData(result.BulkLoadingCollectionAccess, ObjectDescriptors.SettingValue.PropertiesOwner, true);
                return result;
            }
        }

        /// <summary>Creates a bulk load object for the SettingValues collection, which allows loading data directly to the collection.</summary>
        /// <param name="loadingType">The data loading type of the operation.</param>
        /// <param name="returnType">The type of data that should be returned from the operation.</param>
        /// <returns>A bulk object to be used in the SettingValues collection multiple object data loading process. The collection objects are loaded data automatically and optionally returned.</returns>
        public IBulkGeneralLoad<SettingValues> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.FullData, DataReturnType returnType = DataReturnType.BasicCollectionData)
        {
            return new SettingValuesBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>Creates a bulk load object for the SettingValues collection members.</summary>
        /// <param name="loadingType">The data loading type of the operation.</param>
        /// <param name="returnType">The type of data that should be returned from the operation.</param>
        /// <returns>A bulk object to be used in the SettingValues collection multiple object data loading process. The collection members data is loaded according to the LoadIds method.</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.FullData, DataReturnType returnType = DataReturnType.BasicCollectionData)
        {
            return new SettingValuesBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }
    }
}
