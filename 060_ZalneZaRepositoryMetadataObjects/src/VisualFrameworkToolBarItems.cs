using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Log;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents a collection of <see cref="VisualFrameworkToolBarItem"/> objects.
    /// </summary>
    public class VisualFrameworkToolBarItems : DataCollectionBase<VisualFrameworkToolBarItem>
    {
        /// <summary>
        /// This method returns object that belongs to this collection. If object is not found
        /// that it converts ID to GUID and tries to select object from repository. If object is not found it returns null.
        /// </summary>
        /// <param name="repository">The repository from which object is selected.</param>
        /// <param name="id">The ID of the object to convert.</param>
        /// <param name="checkTypeConsistency">When set to <c>true</c> it will check whether <paramref name="id"/>
        /// points to an object of corresponding type.</param>
        /// <returns>Found <see cref="VisualFrameworkToolBarItem"/> or null.</returns>
        internal static VisualFrameworkToolBarItem GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true) {
            if (!ObjectId.IsNullOrEmpty(id)) {
                            
                VisualFrameworkToolBarItem member;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(user, id, out member, checkTypeConsistency)) return member;

                var collection = repository.Factory.CreateVisualFrameworkToolBarItems(null, true);
                if (collection != null) {
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
            }

            return null;

        }

        #region ctors
        /// <summary>
        /// Initializes a new instance of type <see cref="VisualFrameworkToolBarItems"/>.
        /// </summary>
        /// <param name="parent">Parent of this <see cref="VisualFrameworkToolBarItems"/>.</param>
        protected internal VisualFrameworkToolBarItems(DataObjectBase parent)
            : base(parent)
        {
        }
        #endregion

        #region overrides
        internal override ObjectDescriptor GetObjectType() {
            return ObjectDescriptors.VisualFrameworkToolBarItem;
        }

        internal override VisualFrameworkToolBarItem CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());

            var member = Repository.Factory.CreateVisualFrameworkToolBarItem(id);

            if (member!= null && !member.IsValid) {
				member.InitObjectData(data, loadingType);
            }

            return member;
        }
        #endregion        

        #region create members
        /// <summary>
        /// This method creates a new Core.Repository.Extensions.VisualFramework.VisualFrameworkToolBarItem object. The object is created in the local cache.
        /// </summary>        
        /// <returns>The object that is created or null if creation failed.</returns>
        public VisualFrameworkToolBarItem Add() {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// This method creates a new Core.Repository.Extensions.VisualFramework.VisualFrameworkToolBarItem object. The object is created in the local cache.
        /// </summary>
        /// <param name="id">The id for object.</param>
        /// <returns>The object that is created or null if creation failed.</returns>
        public VisualFrameworkToolBarItem Add(ObjectId id) {

		    VisualFrameworkToolBarItem member = null;

            if (!IsReadOnly)
            {

			    var item = Repository.Factory.CreateVisualFrameworkToolBarItem(id);

                if (item != null && !item.IsValid)
                {
                    item.InitNewObject();

                    if (ParentObject is VisualFrameworkToolBar)
                    {
                        item.VisualFrameworkToolBar = ((VisualFrameworkToolBar)ParentObject);
                    }

                    AddMemberToCollection(item, true);
                    member = item;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }

            return member;
        }

        #endregion

        #region member event triggers
        internal override void OnObjectAdded(ObjectInsertedNotification notification) {
		    if (!IsReadOnly && !IsRefreshRequested)
            {
				ObjectId id = (ObjectId) notification.Data[ObjectProperties.IdProperty.Index];

                var item = Repository.Factory.CreateVisualFrameworkToolBarItem(id);

                if (item != null && !item.IsValid) {
				    item.InitObjectData(notification);
                    AddMemberToCollection(item, true);
                }
            }		
		}
        #endregion

        #region factories
        /// <summary>
        /// This property creates a ViewFactory for <see cref="VisualFrameworkToolBarItems"/> objects.
        /// A view consists of all objects available in this collection along with their relationship ship with
        /// current object. This object has collection related methods like: Combine, Update, CommitUpdates etc.
        /// </summary>
        /// <value><see cref="VisualFrameworkToolBarItems"/> object that is a view for this collection.</value>
        public VisualFrameworkToolBarItemsViewFactory ViewFactory {
            get {
                return new VisualFrameworkToolBarItemsViewFactory(this);
            }
        }
        #endregion

        /// <summary>
        /// Factory class for producing views of <see cref="VisualFrameworkToolBarItems"/>.
        /// </summary>
        public sealed class VisualFrameworkToolBarItemsViewFactory : CollectionViewFactory<VisualFrameworkToolBarItems, VisualFrameworkToolBarItem>
        {
            /// <summary>
            /// Initializes a new instance of type VisualFrameworkToolBarItemsViewFactory.
            /// </summary>
            /// <param name="collection">Represents a base for this view.</param>
            internal VisualFrameworkToolBarItemsViewFactory(VisualFrameworkToolBarItems collection) : base(collection) { }

            /// <summary>
            /// Creates a filtered view of objects within <see cref="VisualFrameworkToolBarItems"/> collection.
            /// </summary>
            /// <param name="filter">The filter.</param>
            /// <returns><see cref="VisualFrameworkToolBarItems"/> collection.</returns>
            public VisualFrameworkToolBarItems CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                VisualFrameworkToolBarItems result = Collection.Repository.Factory.CreateVisualFrameworkToolBarItems(null, true);

                if (result != null)
                {
                    result.Init(Collection);                    
                    result.SelectionSettings.CustomFilters.Add(filter.ToString());
                    result.IsReadOnly = true;
                }

                return result;
            }
        }
        #region Bulk support

        /// <summary>
        /// Creates VisualFrameworkToolBarItemBulk class that shall be filled with data for new objects
        /// that will be added to this collection.
        /// </summary>
        /// <returns>VisualFrameworkToolBarItemBulk object.</returns>
        public VisualFrameworkToolBarItemBulk CreateBulk()
        {
            return new VisualFrameworkToolBarItemBulk(1, () => ParentObject.Id);
        }

        /// <summary>
        /// Creates new VisualFrameworkToolBarItems in repository. New objects are appended to this collection.
        /// </summary>
        /// <param name="bulk">VisualFrameworkToolBarItemBulk class containing new data.</param>
        public void AddMany(VisualFrameworkToolBarItemBulk bulk)
        {
            if (!IsReadOnly) {
				GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
				List<ArrayList> responseData = generalBulk.Execute(GetObjectType());
				CreateMembers(responseData.Where(BelongsToCollection), DataLoadingType.PropertiesFromCache);
              }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }

        /// <summary>
        /// Creates BulkLoad class that enables general bulk loading of data.
        /// </summary>
        /// <param name="loadingType">Loading type for new objects.</param>
        /// <param name="returnType">Controls what is returned in the bulk response.</param>
        /// <returns>VisualFrameworkToolBarItemsBulkLoadFactory class filled with filter for bulk loading.</returns>
        public IBulkGeneralLoad<VisualFrameworkToolBarItems> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.PropertiesFromCache, DataReturnType returnType = DataReturnType.CollectionOfMembers)
        {
        
            return new VisualFrameworkToolBarItemsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Creates BulkLoad class that enables efficient bulk loading of collections.
        /// </summary>
        /// <param name="loadingType">Loading type for new objects.</param>
        /// <param name="returnType">Controls what is returned in the bulk response.</param>
        /// <returns>VisualFrameworkToolBarItemsBulkLoadFactory class filled with filter for bulk loading.</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.PropertiesFromCache, DataReturnType returnType = DataReturnType.CollectionOfMembers)
        {
        
            return new VisualFrameworkToolBarItemsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        /// <summary>
        /// Class VisualFrameworkToolBarItemsBulkLoadFactory that enables bulk loading of VisualFrameworkToolBarItems.
        /// </summary>
        private sealed class VisualFrameworkToolBarItemsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<VisualFrameworkToolBarItems>
        {
            private readonly VisualFrameworkToolBarItems _collection;

            /// <summary>
            /// Initializes a new instance of type VisualFrameworkToolBarItemsBulkLoadFactory.
            /// </summary>
            internal VisualFrameworkToolBarItemsBulkLoadFactory(BulkLoadType bulkLoadType, VisualFrameworkToolBarItems collection, DataLoadingType loadingType, DataReturnType returnType) : base(bulkLoadType, collection.Repository, ObjectDescriptors.VisualFrameworkToolBarItem, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            /// <summary>
            /// Loads data into VisualFrameworkToolBarItems.
            /// </summary>
            public override void Load()
            {
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.VisualFrameworkToolBarItem.PropertiesOwner);
            }

            /// <summary>
            /// This method loads data and returns collection of members or throws and exception if return type is not Collection.
            /// </summary>
            /// <returns>VisualFrameworkToolBarItems loaded from repository.</returns>
            public VisualFrameworkToolBarItems LoadToCollection()
            {
                VisualFrameworkToolBarItems result = this.Repository.Factory.CreateVisualFrameworkToolBarItems(null, true);
                LoadBulkData(result.BulkLoadingCollectionAccess, ObjectDescriptors.VisualFrameworkToolBarItem.PropertiesOwner, true);
                return result;
            }
        }
        #endregion
    }
}
