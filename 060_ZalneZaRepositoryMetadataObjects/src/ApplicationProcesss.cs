using System;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using System.Collections;
using ZalneZa.Repository.Common.Metadata.Selection;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents a collection of application processes.
	/// </summary>
    public class ApplicationProcesss : DataCollectionBase<ApplicationProcess>
    {
		/// <summary>
		/// Gets the item with the specified identifier.
		/// </summary>
        internal static ApplicationProcess GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
			// Null or empty ids return null without touching the cache or the store.
			if (ObjectId.IsNullOrEmpty(id))
				return null;

			ApplicationProcess item;
                      
			var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
			// The cache is tried first, with visibility checked for the current repository user;
			// only a miss builds a one-item collection and selects by id.
			if (repository.Cache.GetObjectIfVisible(user, id, out item, checkTypeConsistency)) return item;

            var collection = repository.Factory.CreateApplicationProcesss(null, true);
            if (collection != null)
            {
                collection.Init(id);
                
            	// GetOnlyOne is the single match for the id, selected from the store.
            	return collection.GetOnlyOne();
            }
            
            return null;
        }

		#region Construction
		protected internal ApplicationProcesss(DataObjectBase parent)
			: base(parent)
		{
		}
		#endregion

		#region Item

        /// <summary>
        /// Gets the item with the specified member name from the collection.
        /// </summary>
        /// <param name="memberName">Member name of the item to get.</param>
        /// <returns>The item if the item with the specified name exists in the collection, otherwise null.</returns>
		/// <exception cref="MemberDoesNotExistOrIsNotAccessibleException">Member does not exist in the repository or is inaccessible for current repository user and Repository.IndexerThrowsException is true.</exception>
		public ApplicationProcess this[string memberName]
		{
			// Throws only when Repository.IndexerThrowsException is set; otherwise a missing name
			// yields null, the same as TryGet.
			get {
				var item = Name(memberName);

				if (item == null && Repository.IndexerThrowsException)
					throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), this.GetObjectType(), memberName);

				return item;
			}
		}

		/// <summary>
        /// Determines whether the collection contains an item with the specified member name.
        /// </summary>
        /// <param name="name">The member name to locate in the collection.</param>
        /// <returns><c>true</c> if the collection contains an item with the specified member name; otherwise, <c>false</c>.</returns>
		public bool ContainsName(string name)
		{
			return (Name(name) != null);
		}

		/// <summary>
		/// Gets the item associated with the specified member name.
		/// </summary>
		/// <param name="name">Member name of the item to get.</param>
		/// <param name="item">When this method returns, contains the item associated 
		/// with the specified member name, if the item is found; otherwise, null.</param>
		/// <returns><c>true</c> if the collection contains an item with the specified member 
		/// name; otherwise, <c>false</c>.</returns>
		public bool TryGet(string name, out ApplicationProcess item)
		{
			item = this.Name(name);
			return (item != null);
		}

		/// <summary>
		/// Gets the item associated with the specified member name.
		/// </summary>
		/// <param name="name">The member name of the item to get.</param>
		/// <returns>The item associated with the specified member name, if the item is found; 
		/// otherwise, null.</returns>
		public ApplicationProcess TryGet(string name)
		{
			return this.Name(name);
		}

        /// <summary>
        /// A linear, case-insensitive scan done by upper-casing both sides; the first match wins,
        /// and a null name or null item names never match. For example, "order" matches "ORDER".
        /// </summary>
        private ApplicationProcess Name(string membername)
        {
            if (membername == null) return null;
            
            foreach(var item in this)
            {
                if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper()))	
					return item;
            }

            return null;
        }

		#endregion

		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.ApplicationProcess;
		}

		internal override ApplicationProcess CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			// The id is read from the data row's Id column as text; the factory may return an
			// instance already known for that id.
			var itemId = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());

			var item = Repository.Factory.CreateApplicationProcess(itemId);

			if (item != null)
			{
				// Already-valid instances keep their data, so one loaded earlier is not
				// overwritten by this row.
				if (!item.IsValid)
					item.InitObjectData(data, loadingType);
			}
            return item;
        }

		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
			// Read-only views and collections waiting to be refreshed ignore insert notifications;
			// a refresh will pick the item up.
			if (!IsReadOnly && !IsRefreshRequested)
			{
				var itemId = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];

                var item = Repository.Factory.CreateApplicationProcess(itemId);
				
				if (item != null)
				{
					if (!item.IsValid)
					{
						item.InitObjectData(notification);
						// Only items that were not yet valid are added, which keeps an object that
						// is already known from being added a second time.
						AddMemberToCollection(item, true);
					}
				}
			}
		}

		#region Creating objects
        public ApplicationProcess Add()
		{
			// Creates the new item with a freshly generated id.
			return Add(ObjectId.NewId());
		}

		public ApplicationProcess Add(ObjectId id)
		{
			ApplicationProcess item = null;
			// A read-only collection, such as a filtered view, throws rather than adding.
			if (!IsReadOnly)
			{
				var newItem = Repository.Factory.CreateApplicationProcess(id);

                if (newItem != null)
                {
					if (!newItem.IsValid)
					{
						newItem.InitNewObject();
						// The new process is tied to the collection's parent project, so
						// ParentObject must be a project at this point.
						newItem.IDProject = ParentObject.Id;

                        AddMemberToCollection(newItem, true);
						item = newItem;
					}
				}
			}
			else
				throw new CollectionIsReadOnlyException(GetType(), this.GetObjectType());

            // Null is returned when the factory gives nothing or the id already belongs to a valid
            // object.
            return item;
		}		

		#endregion

		#region Views

        public ApplicationProcesssViewFactory ViewFactory
        {
            // A fresh factory is created on every access; it holds only a reference to this
            // collection.
            get { return new ApplicationProcesssViewFactory(this); }
        }

        #region Custom

        public sealed class ApplicationProcesssViewFactory : CollectionViewFactory<ApplicationProcesss, ApplicationProcess>
        {
            internal ApplicationProcesssViewFactory(ApplicationProcesss collection) : base(collection) { }

            public ApplicationProcesss CreateFilteredView(SelectionFilter filter)
            {
                ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter);

                var resultCollection = Collection.Repository.Factory.CreateApplicationProcesss(null, true);
                if (resultCollection != null)
                {
                    // The view copies the source's settings and then adds the filter text. It is
                    // marked read-only, so Add and AddMany on it throw.
                    resultCollection.Init(Collection);
                    resultCollection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    resultCollection.IsReadOnly = true;
                }

                return resultCollection;
            }
        }

        #endregion

        #endregion

        #region Bulk

        public ApplicationProcessBulk CreateBulk()
        {
            // Each bulk row gets its project id from the parent at execution time through the
            // delegate, not at creation.
            return new ApplicationProcessBulk(1, () => ParentObject.Id);
        }

        public void AddMany(ApplicationProcessBulk bulk)
        {
            if (!IsReadOnly)
            {
                var generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
                var data = generalBulk.Execute(GetObjectType());
                // Only returned rows that belong to this collection become members, loaded
                // eagerly.
                CreateMembers(data.Where(BelongsToCollection), DataLoadingType.Eager);
            }
            else
                throw new CollectionIsReadOnlyException(GetType(), this.GetObjectType());
        }

        public IBulkGeneralLoad<ApplicationProcesss> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Eager, DataReturnType returnType = DataReturnType.Collection)
        {
            return new ApplicationProcesssBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Creates an object that is used for bulk loading of collection of objects.
        /// </summary>
        /// <example>
        /// <code>
        ///     customers.CreateBulkForCollectionLoading().AddCollection(orders).Load();
        ///     customers.CreateBulkForCollectionLoading().AddCollection(orders).LoadToCollection();
        /// </code>
        /// </example>
        /// <param name="loadingType">Defines options for loading, see <see cref="DataLoadingType"/> values.</param>
        /// <param name="returnType">Defines type of returned data, see <see cref="DataReturnType"/>.</param>
        /// <returns>Object that is used for bulk load of a collection of objects.</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Eager, DataReturnType returnType = DataReturnType.Collection)
        {
            return new ApplicationProcesssBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }
        #endregion

        #region Private classes

        private sealed class ApplicationProcesssBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ApplicationProcesss>

        {
            private readonly ApplicationProcesss _collection;

            internal ApplicationProcesssBulkLoadFactory(BulkLoadType bulkLoadType, ApplicationProcesss collection, DataLoadingType loadingType, DataReturnType returnType) : base(bulkLoadType, collection.Repository, ObjectDescriptors.ApplicationProcess, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            public override void Load()
            {
                // Load fills this collection; LoadToCollection fills a new detached collection and
                // returns it instead.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ApplicationProcess.PropertiesOwner, false);
            }

            public ApplicationProcesss LoadToCollection()
            {
                var ret = Repository.Factory.CreateApplicationProcesss(null, true);
                LoadBulkData(ret.BulkLoadingCollectionAccess, ObjectDescriptors.ApplicationProcess.PropertiesOwner, true);
                return ret;
            }
        }

        #endregion
    }
}
