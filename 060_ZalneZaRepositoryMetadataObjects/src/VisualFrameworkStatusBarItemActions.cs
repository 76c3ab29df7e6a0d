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
    /// Represents a collection of <see cref="VisualFrameworkStatusBarItemAction"/> objects.
    /// </summary>
    public class VisualFrameworkStatusBarItemActions : DataCollectionBase<VisualFrameworkStatusBarItemAction>
    {
        /// <summary>
        /// This method returns object that belongs to this collection. If object is not found
        /// that it converts ID to GUID and tries to select object from repository. If object is not found it returns null.
        /// </summary>
        /// <param name="repository">The repository from which object is selected.</param>
        /// <param name="id">The ID of the object to convert.</param>
        /// <param name="checkTypeConsistency">When set to <c>true</c> it will check whether <paramref name="id"/>
        /// points to an object of corresponding type.</param>
        /// <returns>Found <see cref="VisualFrameworkStatusBarItemAction"/> or null.</returns>
        internal static VisualFrameworkStatusBarItemAction GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true) {
            // A null or empty id skips both the cache and the repository and yields null at once.
            if (!ObjectId.IsNullOrEmpty(id)) {
                            
                VisualFrameworkStatusBarItemAction member;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // The cache is consulted first for the current repository user; a visible cached
                // object is returned without a repository round trip.
                if (repository.Cache.GetObjectIfVisible(user, id, out member, checkTypeConsistency)) return member;

                // On a cache miss a fresh collection is initialised with just this id, so at most
                // one member is expected from it.
                var collection = repository.Factory.CreateVisualFrameworkStatusBarItemActions(null, true);
                if (collection != null) {
                    collection.Init(id);
                    // If the factory gives no collection, the method falls through to return null
                    // rather than throwing.
                    return collection.GetOnlyOne();
                }
            }

            return null;

        }

        #region ctors
        /// <summary>
        /// Initializes a new instance of type <see cref="VisualFrameworkStatusBarItemActions"/>.
        /// </summary>
        /// <param name="parent">Parent of this <see cref="VisualFrameworkStatusBarItemActions"/>.</param>
        protected internal VisualFrameworkStatusBarItemActions(DataObjectBase parent)
            : base(parent)
        {
        }
        #endregion

        #region overrides
        internal override ObjectDescriptor GetObjectType() {
            return ObjectDescriptors.VisualFrameworkStatusBarItemAction;
        }

        internal override VisualFrameworkStatusBarItemAction CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is read from the raw row by the shared Id property index and rebuilt from its
            // string form.
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());

            var member = Repository.Factory.CreateVisualFrameworkStatusBarItemAction(id);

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
        /// This method creates a new Core.Repository.Extensions.VisualFramework.VisualFrameworkStatusBarItemAction object. The object is created in the local cache.
        /// </summary>        
        /// <returns>The object that is created or null if creation failed.</returns>
        public VisualFrameworkStatusBarItemAction Add() {
            // Each call gets a new id, so repeated calls always create distinct objects.
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// This method creates a new Core.Repository.Extensions.VisualFramework.VisualFrameworkStatusBarItemAction object. The object is created in the local cache.
        /// </summary>
        /// <param name="id">The id for object.</param>
        /// <returns>The object that is created or null if creation failed.</returns>
        public VisualFrameworkStatusBarItemAction Add(ObjectId id) {

		    VisualFrameworkStatusBarItemAction member = null;

            // A read-only collection, such as a filtered view, throws instead of returning null;
            // null is returned only when the factory gives nothing or an already valid object.
            if (!IsReadOnly)
            {

			    var item = Repository.Factory.CreateVisualFrameworkStatusBarItemAction(id);

                if (item != null && !item.IsValid)
                {
                    // Initialisation must precede setting the parent link, so the link is not
                    // wiped by default values.
                    item.InitNewObject();

                    // Check if this collection is VisualFrameworkStatusBarItemAction belongs to current object.
                    if (ParentObject is VisualFrameworkStatusBarItem)
                    {
                        item.VisualFrameworkStatusBarItem = ((VisualFrameworkStatusBarItem)ParentObject);
                    }

                    // The member is added only after it is fully initialised, so the collection
                    // never holds a half-built object.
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

                var item = Repository.Factory.CreateVisualFrameworkStatusBarItemAction(id);

                if (item != null && !item.IsValid) {
				    // The object is built from the notification's data, not re-read from the
				    // repository.
				    item.InitObjectData(notification);
                    AddMemberToCollection(item, true);
                }
            }		
		}
        #endregion

        #region factories
        /// <summary>
        /// This property creates a ViewFactory for <see cref="VisualFrameworkStatusBarItemActions"/> objects.
        /// A view consists of all objects available in this collection along with their relationship ship with
        /// current object. This object has collection related methods like: Combine, Update, CommitUpdates etc.
        /// </summary>
        /// <value><see cref="VisualFrameworkStatusBarItemActions"/> object that is a view for this collection.</value>
        public VisualFrameworkStatusBarItemActionsViewFactory ViewFactory {
            get {
                // A new factory is built on every access; it holds no state beyond this
                // collection.
                return new VisualFrameworkStatusBarItemActionsViewFactory(this);
            }
        }
        #endregion

        /// <summary>
        /// Factory class for producing views of <see cref="VisualFrameworkStatusBarItemActions"/>.
        /// </summary>
        public sealed class VisualFrameworkStatusBarItemActionsViewFactory : CollectionViewFactory<VisualFrameworkStatusBarItemActions, VisualFrameworkStatusBarItemAction>
        {
            /// <summary>
            /// Initializes a new instance of type VisualFrameworkStatusBarItemActionsViewFactory.
            /// </summary>
            /// <param name="collection">Represents a base for this view.</param>
            internal VisualFrameworkStatusBarItemActionsViewFactory(VisualFrameworkStatusBarItemActions collection) : base(collection) { }

            /// <summary>
            /// Creates a filtered view of objects within <see cref="VisualFrameworkStatusBarItemActions"/> collection.
            /// </summary>
            /// <param name="filter">The filter.</param>
            /// <returns><see cref="VisualFrameworkStatusBarItemActions"/> collection.</returns>
            public VisualFrameworkStatusBarItemActions CreateFilteredView(SelectionFilter filter)
            {
                // A null filter is rejected before any collection is created.
                ArgumentValidator.IsNotNull("filter", filter);

                VisualFrameworkStatusBarItemActions result = Collection.Repository.Factory.CreateVisualFrameworkStatusBarItemActions(null, true);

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
        /// Creates VisualFrameworkStatusBarItemActionBulk class that shall be filled with data for new objects
        /// that will be added to this collection.
        /// </summary>
        /// <returns>VisualFrameworkStatusBarItemActionBulk object.</returns>
        public VisualFrameworkStatusBarItemActionBulk CreateBulk()
        {
            // The parent id is passed as a delegate, so it is read when the bulk runs, not when
            // the bulk object is made.
            return new VisualFrameworkStatusBarItemActionBulk(2, () => ParentObject.Id);
        }

        /// <summary>
        /// Creates new VisualFrameworkStatusBarItemActions in repository. New objects are appended to this collection.
        /// </summary>
        /// <param name="bulk">VisualFrameworkStatusBarItemActionBulk class containing new data.</param>
        public void AddMany(VisualFrameworkStatusBarItemActionBulk bulk)
        {
            if (!IsReadOnly) {
				// The bulk is run first and only the returned rows that belong to this collection
				// become members; other rows are dropped.
				GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
				List<ArrayList> responseData = generalBulk.Execute(GetObjectType());
				// Members are built from properties already in the cache rather than a fresh read.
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
        /// <returns>VisualFrameworkStatusBarItemActionsBulkLoadFactory class filled with filter for bulk loading.</returns>
        public IBulkGeneralLoad<VisualFrameworkStatusBarItemActions> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.PropertiesFromCache, DataReturnType returnType = DataReturnType.CollectionOfMembers)
        {
        
            return new VisualFrameworkStatusBarItemActionsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Creates BulkLoad class that enables efficient bulk loading of collections.
        /// </summary>
        /// <param name="loadingType">Loading type for new objects.</param>
        /// <param name="returnType">Controls what is returned in the bulk response.</param>
        /// <returns>VisualFrameworkStatusBarItemActionsBulkLoadFactory class filled with filter for bulk loading.</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.PropertiesFromCache, DataReturnType returnType = DataReturnType.CollectionOfMembers)
        {
        
            return new VisualFrameworkStatusBarItemActionsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        /// <summary>
        /// Class VisualFrameworkStatusBarItemActionsBulkLoadFactory that enables bulk loading of VisualFrameworkStatusBarItemActions.
        /// </summary>
        private sealed class VisualFrameworkStatusBarItemActionsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<VisualFrameworkStatusBarItemActions>
        {
            private readonly VisualFrameworkStatusBarItemActions _collection;

            /// <summary>
            /// Initializes a new instance of type VisualFrameworkStatusBarItemActionsBulkLoadFactory.
            /// </summary>
            internal VisualFrameworkStatusBarItemActionsBulkLoadFactory(BulkLoadType bulkLoadType, VisualFrameworkStatusBarItemActions collection, DataLoadingType loadingType, DataReturnType returnType) : base(bulkLoadType, collection.Repository, ObjectDescriptors.VisualFrameworkStatusBarItemAction, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            /// <summary>
            /// Loads data into VisualFrameworkStatusBarItemActions.
            /// </summary>
            public override void Load()
            {
                // Load fills the collection this factory was built from.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.VisualFrameworkStatusBarItemAction.PropertiesOwner);
            }

            /// <summary>
            /// This method loads data and returns collection of members or throws and exception if return type is not Collection.
            /// </summary>
            /// <returns>VisualFrameworkStatusBarItemActions loaded from repository.</returns>
            public VisualFrameworkStatusBarItemActions LoadToCollection()
            {
                // LoadToCollection fills a new collection instead and leaves the source collection
                // untouched.
                VisualFrameworkStatusBarItemActions result = this.Repository.Factory.CreateVisualFrameworkStatusBarItemActions(null, true);
                LoadBulkData(result.BulkLoadingCollectionAccess, ObjectDescriptors.VisualFrameworkStatusBarItemAction.PropertiesOwner, true);
                return result;
            }
        }
        #endregion
    }
}
