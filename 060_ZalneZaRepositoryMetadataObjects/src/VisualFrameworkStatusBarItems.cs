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
    /// Represents a collection of <see cref="VisualFrameworkStatusBarItem"/> objects.
    /// </summary>
    public class VisualFrameworkStatusBarItems : DataCollectionBase<VisualFrameworkStatusBarItem>
    {
        /// <summary>
        /// This method returns object that belongs to this collection. If object is not found
        /// that it converts ID to GUID and tries to select object from repository. If object is not found it returns null.
        /// </summary>
        /// <param name="repository">The repository from which object is selected.</param>
        /// <param name="id">The ID of the object to convert.</param>
        /// <param name="checkTypeConsistency">When set to <c>true</c> it will check whether <paramref name="id"/>
        /// points to an object of corresponding type.</param>
        /// <returns>Found <see cref="VisualFrameworkStatusBarItem"/> or null.</returns>
        internal static VisualFrameworkStatusBarItem GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true) {
            // A null or empty id skips both the cache and the repository and yields null at once.
            if (!ObjectId.IsNullOrEmpty(id)) {
                            
                VisualFrameworkStatusBarItem member;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // The cache is consulted first for the current repository user; a visible cached
                // item is returned without a repository round trip.
                if (repository.Cache.GetObjectIfVisible(user, id, out member, checkTypeConsistency)) return member;

                // On a cache miss a fresh collection is initialised with just this id, so at most
                // one member is expected from it.
                var collection = repository.Factory.CreateVisualFrameworkStatusBarItems(null, true);
                if (collection != null) {
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
            }

            return null;

        }

        #region ctors
        /// <summary>
        /// Initializes a new instance of type <see cref="VisualFrameworkStatusBarItems"/>.
        /// </summary>
        /// <param name="parent">Parent of this <see cref="VisualFrameworkStatusBarItems"/>.</param>
        protected internal VisualFrameworkStatusBarItems(DataObjectBase parent)
            : base(parent)
        {
        }
        #endregion

        #region indexer
        /// <summary>
        /// This method returns Core.Repository.Extensions.VisualFramework.VisualFrameworkStatusBarItem object that has specified Name.
        /// </summary>
        /// <param name="memberName">The member name.</param>
        /// <returns>The object is returned or null if object does not exists or repository thows exception when indexer can't find a member.</returns>
        public VisualFrameworkStatusBarItem this[string memberName]
        {
            get
            {                
                VisualFrameworkStatusBarItem member = Name(memberName);
                if (member == null)
                {
                    // With the repository flag off the indexer returns null for a missing name;
                    // with it on it throws instead.
                    if (Repository.IndexerThrowsException)
                    {
                        throw new MemberDoesNotExistOrIsNotAccessibleException(this.GetType(), GetObjectType(), memberName);
                    }
                }
                return member;
            }
        }
        #endregion

        #region TryGet
        /// <summary>
        /// This method tests whether collection contains <see cref="VisualFrameworkStatusBarItem"/> with specified name.
        /// </summary>
        /// <param name="name">The name to test.</param>
        /// <returns><c>true</c> if collection contains an object, <c>false</c> otherways.</returns>
        public bool ContainsName(string name)
        {
                // ContainsName and both TryGet forms never throw, whatever the indexer setting.
                return Name(name) != null;
        }

        /// <summary>
        /// This method tries to get <see cref="VisualFrameworkStatusBarItem"/> with specified name from within collection.
        /// </summary>
        /// <param name="name">The name to test.</param>
        /// <param name="item">Found item or null if none is found.</param>
        /// <returns><c>true</c> if collection contains an object, <c>false</c> otherways.</returns>
        public bool TryGet(string name, out VisualFrameworkStatusBarItem item)
        {
                item = Name(name);
                return item != null;
        }

        /// <summary>
        /// This method tries to get <see cref="VisualFrameworkStatusBarItem"/> with specified name from within collection.
        /// </summary>
        /// <param name="name">The name to test.</param>
        /// <returns><c>true</c> if collection contains an object, <c>false</c> otherways.</returns>
        public VisualFrameworkStatusBarItem TryGet(string name)
        {
                return Name(name);
        }

        private VisualFrameworkStatusBarItem Name(string membername)
        {
            // A null name finds nothing; an empty name can still match a member whose name is
            // empty.
            if (membername == null) return null;

                // This is a linear scan, so lookup time grows with the collection size.
                foreach (var member in this)
                {
                    // Names match case-insensitively, for example "Clock" matches "CLOCK"; with
                    // duplicate names the first member in order wins.
                    if (member != null && member.Name != null && member.Name.ToUpper().Equals(membername.ToUpper())) return member;
                }

            return null;
        }
        #endregion        

        #region overrides
        internal override ObjectDescriptor GetObjectType() {
            return ObjectDescriptors.VisualFrameworkStatusBarItem;
        }

        internal override VisualFrameworkStatusBarItem CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is read from the raw row by the shared Id property index and rebuilt from its
            // string form.
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());

            var member = Repository.Factory.CreateVisualFrameworkStatusBarItem(id);

            // An object that is already valid is returned as it stands, so loaded data never
            // overwrites a member that already holds data.
            if (member!= null && !member.IsValid) {
				member.InitObjectData(data, loadingType);
            }

            return member;
        }
        #endregion        

        #region create members
        /// <summary>
        /// This method creates a new Core.Repository.Extensions.VisualFramework.VisualFrameworkStatusBarItem object. The object is created in the local cache.
        /// </summary>        
        /// <returns>The object that is created or null if creation failed.</returns>
        public VisualFrameworkStatusBarItem Add() {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// This method creates a new Core.Repository.Extensions.VisualFramework.VisualFrameworkStatusBarItem object. The object is created in the local cache.
        /// </summary>
        /// <param name="id">The id for object.</param>
        /// <returns>The object that is created or null if creation failed.</returns>
        public VisualFrameworkStatusBarItem Add(ObjectId id) {

		    VisualFrameworkStatusBarItem member = null;

            if (!IsReadOnly)
            {

			    var item = Repository.Factory.CreateVisualFrameworkStatusBarItem(id);

                if (item != null && !item.IsValid)
                {
                    // Initialisation must come before the parent id is set, so the id is not reset
                    // to a default.
                    item.InitNewObject();
                    // Every new item is tied to the collection's parent through IDVisualFramework;
                    // this assumes a parent object is present.
                    item.IDVisualFramework = ParentObject.Id;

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
		    // Inserts are ignored on read-only views and while a refresh is pending, since the
		    // refresh will reload the members anyway.
		    if (!IsReadOnly && !IsRefreshRequested)
            {
				ObjectId id = (ObjectId) notification.Data[ObjectProperties.IdProperty.Index];

                var item = Repository.Factory.CreateVisualFrameworkStatusBarItem(id);

                if (item != null && !item.IsValid) {
				    item.InitObjectData(notification);
                    AddMemberToCollection(item, true);
                }
            }		
		}
        #endregion

        #region factories
        /// <summary>
        /// This property creates a ViewFactory for <see cref="VisualFrameworkStatusBarItems"/> objects.
        /// A view consists of all objects available in this collection along with their relationship ship with
        /// current object. This object has collection related methods like: Combine, Update, CommitUpdates etc.
        /// </summary>
        /// <value><see cref="VisualFrameworkStatusBarItems"/> object that is a view for this collection.</value>
        public VisualFrameworkStatusBarItemsViewFactory ViewFactory {
            get {
                return new VisualFrameworkStatusBarItemsViewFactory(this);
            }
        }
        #endregion

        /// <summary>
        /// Factory class for producing views of <see cref="VisualFrameworkStatusBarItems"/>.
        /// </summary>
        public sealed class VisualFrameworkStatusBarItemsViewFactory : CollectionViewFactory<VisualFrameworkStatusBarItems, VisualFrameworkStatusBarItem>
        {
            /// <summary>
            /// Initializes a new instance of type VisualFrameworkStatusBarItemsViewFactory.
            /// </summary>
            /// <param name="collection">Represents a base for this view.</param>
            internal VisualFrameworkStatusBarItemsViewFactory(VisualFrameworkStatusBarItems collection) : base(collection) { }

            /// <summary>
            /// Creates a filtered view of objects within <see cref="VisualFrameworkStatusBarItems"/> collection.
            /// </summary>
            /// <param name="filter">The filter.</param>
            /// <returns><see cref="VisualFrameworkStatusBarItems"/> collection.</returns>
            public VisualFrameworkStatusBarItems CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                VisualFrameworkStatusBarItems result = Collection.Repository.Factory.CreateVisualFrameworkStatusBarItems(null, true);

                if (result != null)
                {
                    result.Init(Collection);                    
                    // The filter is stored in its string form among the selection's custom
                    // filters, on top of the settings copied from the source collection.
                    result.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // Views are read-only, so Add, AddMany and insert notifications are all
                    // refused on them.
                    result.IsReadOnly = true;
                }

                return result;
            }
        }
        #region Bulk support
    
        
        /// <summary>
        /// Creates VisualFrameworkStatusBarItemBulk class that shall be filled with data for new objects
        /// that will be added to this collection.
        /// </summary>
        /// <returns>VisualFrameworkStatusBarItemBulk object.</returns>
        public VisualFrameworkStatusBarItemBulk CreateBulk()
        {
            // The parent id is passed as a delegate, so it is read when the bulk runs, not when
            // the bulk object is made.
            return new VisualFrameworkStatusBarItemBulk(1, () => ParentObject.Id);
        }

        /// <summary>
        /// Creates new VisualFrameworkStatusBarItems in repository. New objects are appended to this collection.
        /// </summary>
        /// <param name="bulk">VisualFrameworkStatusBarItemBulk class containing new data.</param>
        public void AddMany(VisualFrameworkStatusBarItemBulk bulk)
        {
            if (!IsReadOnly) {
				GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
				List<ArrayList> responseData = generalBulk.Execute(GetObjectType());
				// Only the returned rows that belong to this collection become members; other rows
				// are dropped.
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
        /// <returns>VisualFrameworkStatusBarItemsBulkLoadFactory class filled with filter for bulk loading.</returns>
        public IBulkGeneralLoad<VisualFrameworkStatusBarItems> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.PropertiesFromCache, DataReturnType returnType = DataReturnType.CollectionOfMembers)
        {
        
            return new VisualFrameworkStatusBarItemsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Creates BulkLoad class that enables efficient bulk loading of collections.
        /// </summary>
        /// <param name="loadingType">Loading type for new objects.</param>
        /// <param name="returnType">Controls what is returned in the bulk response.</param>
        /// <returns>VisualFrameworkStatusBarItemsBulkLoadFactory class filled with filter for bulk loading.</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.PropertiesFromCache, DataReturnType returnType = DataReturnType.CollectionOfMembers)
        {
        
            return new VisualFrameworkStatusBarItemsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        /// <summary>
        /// Class VisualFrameworkStatusBarItemsBulkLoadFactory that enables bulk loading of VisualFrameworkStatusBarItems.
        /// </summary>
        private sealed class VisualFrameworkStatusBarItemsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<VisualFrameworkStatusBarItems>
        {
            private readonly VisualFrameworkStatusBarItems _collection;

            /// <summary>
            /// Initializes a new instance of type VisualFrameworkStatusBarItemsBulkLoadFactory.
            /// </summary>
            internal VisualFrameworkStatusBarItemsBulkLoadFactory(BulkLoadType bulkLoadType, VisualFrameworkStatusBarItems collection, DataLoadingType loadingType, DataReturnType returnType) : base(bulkLoadType, collection.Repository, ObjectDescriptors.VisualFrameworkStatusBarItem, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            /// <summary>
            /// Loads data into VisualFrameworkStatusBarItems.
            /// </summary>
            public override void Load()
            {
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.VisualFrameworkStatusBarItem.PropertiesOwner);
            }

            /// <summary>
            /// This method loads data and returns collection of members or throws and exception if return type is not Collection.
            /// </summary>
            /// <returns>VisualFrameworkStatusBarItems loaded from repository.</returns>
            public VisualFrameworkStatusBarItems LoadToCollection()
            {
                // LoadToCollection fills a new collection instead of the one this factory was
                // built from.
                VisualFrameworkStatusBarItems result = this.Repository.Factory.CreateVisualFrameworkStatusBarItems(null, true);
                LoadBulkData(result.BulkLoadingCollectionAccess, ObjectDescriptors.VisualFrameworkStatusBarItem.PropertiesOwner, true);
                return result;
            }
        }
        #endregion
    }
}
