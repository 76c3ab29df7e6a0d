using System;
using System.Collections;
using System.Linq;
using System.Linq.Expressions;

using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Common.Collections;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents a typed collection of <see cref="ZalneZa.Repository.Metadata.Objects.DatabaseProvider"/>.
	/// </summary>
	public class DatabaseProviders : DataCollectionBase<DatabaseProvider>
	{
		/// <summary>
		/// Same lookup as for data types: the cached object visible to the current user, else a
		/// one-id load; null for a null or empty id or when the factory yields no collection.
		/// </summary>
		internal static DatabaseProvider GetOrSelect(Repository repository, ZalneZa.Common.ObjectId id, Boolean checkTypeConsistency = true)
		{
			if (!ZalneZa.Common.ObjectId.IsNullOrEmpty(id))
			{
				DatabaseProvider temp;
                var userDescriptor = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				
				if (repository.Cache.GetObjectIfVisible<DatabaseProvider>(userDescriptor, id, out temp, checkTypeConsistency)) 
				{
					return temp;
				}

				var collection = repository.Factory.CreateDatabaseProviders(null, true);

                if (collection != null)
                {
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
			}
			return null;

		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ZalneZa.Repository.Metadata.Objects.DatabaseProviders"/> class.
		/// </summary>
		/// <param name="parent">The Parent <see cref="ZalneZa.Repository.Metadata.Objects.DataObjectBase"/> of the new instance.</param>
		protected internal DatabaseProviders(DataObjectBase parent) : base(parent) {}

		/// <summary>
		/// Gets the <see cref="ZalneZa.Repository.Metadata.Objects.DatabaseProvider"/> with the specific name from the collection.
		/// </summary>
		/// <param name="memberName">The name of the member.</param>
		/// <returns>The <see cref="ZalneZa.Repository.Metadata.Objects.DatabaseProvider"/> with the specified name from the collection.</returns>
		public DatabaseProvider this[String memberName]
		{
			get
			{
				// With IndexerThrowsException off, an unknown name gives null instead of an
				// exception.
				var member = Name(memberName);
				if (member == null && Repository.IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), this.GetObjectType(), memberName);
				}
				return member;
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether this collection contains the object with the specified Name.
		/// </summary>
		/// <param name="name">The Name to check.</param>
		/// <returns><c>true</c> if this collection contains the object with the specified Name; otherwise, <c>false</c>.</returns>
		public Boolean ContainsName(String name)
		{
			return Name(name) != null;
		}

		/// <summary>
		/// Tries to return the Name with the specified name.
		/// </summary>
		/// <param name="name">The name of the Name to get.</param>
		/// <param name="item">The Name with the specified name if it exists; otherwise <c>null</c>.</param>
		/// <returns><c>true</c> if the Name exists; otherwise, <c>false</c>.</returns>
		public Boolean TryGet(String name, out DatabaseProvider item)
		{
			item = Name(name);
			return item != null;
		}
		
		/// <summary>
		/// Tries to return the Name with the specified name.
		/// </summary>
		/// <param name="name">The name of the Name to get.</param>
		/// <returns>The Name with the specified name if it exists, otherwise; <c>null</c></returns>
		public DatabaseProvider TryGet(String name)
		{
			return Name(name);
		}
        
		/// <summary>
		/// Case-insensitive linear search on upper-cased names; members that are null or have a
		/// null name are skipped, and the first match is returned.
		/// </summary>
		private DatabaseProvider Name(String membername)
		{
			if (membername == null) {return null;}

			foreach(var obj in this)
			{
				if (obj != null && obj.Name != null && obj.Name.ToUpper().Equals(membername.ToUpper()))
				{
					return obj;
				}
			}
			return null;
		}


		/// <summary>
		/// Gets the object type of the collection.
		/// </summary>
		/// <returns>The object type of the collection.</returns>
		internal override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType()
		{
			return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DatabaseProvider;
		}
		
		/// <summary>
		/// Creates the member from the specified data.
		/// </summary>
		/// <param name="data">The data to create the object member.</param>
		/// <param name="loadingType">Type of the loading.</param>
		/// <returns>Returns a ZalneZa.Repository.Metadata.Objects.DatabaseProvider.</returns>
		internal override DatabaseProvider CreateMember(ArrayList data, Common.Metadata.Selection.DataLoadingType loadingType)
		{
			var id = new ZalneZa.Common.ObjectId(data[ZalneZa.Repository.Common.Metadata.ObjectProperties.IdProperty.Index].ToString());
			var value = Repository.Factory.CreateDatabaseProvider(id);
					
			// Only an object that is not yet valid is filled from the row; one the factory returns
			// already valid stays as it is.
			if (value != null && !value.IsValid)
			{
				value.InitObjectData(data, loadingType);
			}
			
			return value;
		}

        /// <summary>
        /// Adds a new <see cref="ZalneZa.Repository.Metadata.Objects.DatabaseProvider"/> with a new Id.
        /// </summary>
        /// <returns>Returns a ZalneZa.Repository.Metadata.Objects.DatabaseProvider.</returns>
        public DatabaseProvider Add()
        {
            return Add(ZalneZa.Common.ObjectId.NewId());
        }

        /// <summary>
        /// Adds a new <see cref="ZalneZa.Repository.Metadata.Objects.DatabaseProvider"/> with the specified Id.
        /// </summary>
        /// <param name="id">The Id of the object.</param>
        /// <returns>Returns a ZalneZa.Repository.Metadata.Objects.DatabaseProvider.</returns>
        public DatabaseProvider Add(ZalneZa.Common.ObjectId id)
        {
            // Null is returned when the factory gives null or an already valid object.
            DatabaseProvider member = null;

            if (!IsReadOnly)
            {
                var value = Repository.Factory.CreateDatabaseProvider(id);

                if (value != null && !value.IsValid) {
                    // Unlike a data type, a provider gets no parent id; it is added as a top-level
                    // object.
                    value.InitNewObject();

                    AddMemberToCollection(value);

                    member = value;
                }
            }
            else {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }

            return member;
        }
        
		/// <summary>
		/// Adds the object to the collection.
		/// </summary>
		/// <param name="notification">The ObjectInsertedNotification typed notification.</param>
		internal override void OnObjectAdded(ZalneZa.Repository.Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
		{
			// Read-only views and collections waiting for a refresh do not take members from
			// insert notifications.
			if (!IsReadOnly && !IsRefreshRequested)
			{
				var id = (ZalneZa.Common.ObjectId)notification.Data[ZalneZa.Repository.Common.Metadata.ObjectProperties.IdProperty.Index];
								
				var value = Repository.Factory.CreateDatabaseProvider(id);
				
				if (value != null && !value.IsValid)
				{
					value.InitObjectData(notification);
				
					AddMemberToCollection(value);
				}
			}
		}

        /// <summary>
        /// Gets the view factory to a specific instance of this collection.
        /// </summary>
        /// <value>The view factory.</value>
		public DatabaseProvidersViewFactory ViewFactory
		{
			get { return new DatabaseProvidersViewFactory(this); }
		}
        /// <summary>
        /// Creates the bulk data.
        /// </summary>
        /// <returns>Returns a ZalneZa.Repository.Metadata.Objects.DatabaseProviderBulk.</returns>
        public DatabaseProviderBulk CreateBulk() {
            // Unlike the data type bulk, this one is given no parent id delegate, because
            // providers have no owning object here.
            return new DatabaseProviderBulk(-1, null);
        }

        /// <summary>
        /// Adds many.
        /// </summary>
        /// <param name="bulk">The bulk.</param>
        /// <exception cref="ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException"></exception>
        public void AddMany(DatabaseProviderBulk bulk)
        {
            if (!IsReadOnly)
            {
                var generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);

                var items = generalBulk.Execute(GetObjectType());

                // Only returned items that belong to this collection are turned into members.
                CreateMembers(items.Where(BelongsToCollection));
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }

        /// <summary>
        /// Creates the bulk load.
        /// </summary>
        /// <param name="loadingType">Type of the loading.</param>
        /// <param name="returnType">Type of the return.</param>
        /// <returns></returns>
        public ZalneZa.Repository.Metadata.Objects.Bulk.IBulkGeneralLoad<DatabaseProviders> CreateBulkLoad(Common.Metadata.Selection.DataLoadingType loadingType = Common.Metadata.Selection.DataLoadingType.Minimal, Common.Metadata.Selection.DataReturnType returnType = Common.Metadata.Selection.DataReturnType.IdOnly)
        {
            return new DatabaseProvidersBulkLoadFactory(ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Creates the bulk for collection loading.
        /// </summary>
        /// <param name="loadingType">Type of the loading.</param>
        /// <param name="returnType">Type of the return.</param>
        /// <returns></returns>
        public ZalneZa.Repository.Metadata.Objects.Bulk.IBulkCollectionLoad CreateBulkForCollectionLoading(Common.Metadata.Selection.DataLoadingType loadingType = Common.Metadata.Selection.DataLoadingType.Minimal, Common.Metadata.Selection.DataReturnType returnType = Common.Metadata.Selection.DataReturnType.IdOnly)
        {
            return new DatabaseProvidersBulkLoadFactory(ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadType.ForLoading, this, loadingType, returnType);
        }



		/// <summary>
		/// Represents a view factory of the collection.
		/// </summary>
		public sealed class DatabaseProvidersViewFactory : ZalneZa.Repository.Metadata.Objects.View.CollectionViewFactory<DatabaseProviders, DatabaseProvider>
		{
			internal DatabaseProvidersViewFactory(DatabaseProviders collection) : base(collection) {}

			/// <summary>
			/// Creates a filtered view.
			/// </summary>
			/// <param name="filter">The filter.</param>
			/// <returns>The filtered collection.</returns>
			public DatabaseProviders CreateFilteredView (Common.Metadata.Selection.SelectionFilter filter) 
			{
				ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter);
					
				var view = Collection.Repository.Factory.CreateDatabaseProviders(null, true);

                if (view != null)
                {
                    view.Init(Collection);
                    // The filter is stored as text in the view's custom filters, and the view is
                    // read-only.
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    view.IsReadOnly = true;
                }

                return view;
			}
		}
		
		private sealed class DatabaseProvidersBulkLoadFactory : ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadFactory, ZalneZa.Repository.Metadata.Objects.Bulk.IBulkGeneralLoad<DatabaseProviders>
        {
			private readonly DatabaseProviders _collection;

			internal DatabaseProvidersBulkLoadFactory(ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadType bulkLoadType, DatabaseProviders collection, Common.Metadata.Selection.DataLoadingType loadingType, Common.Metadata.Selection.DataReturnType returnType) : base(bulkLoadType, collection.Repository, ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DatabaseProvider, collection.SelectionSettings, loadingType, returnType) 
            {
				_collection = collection;
			}

			public override void Load()
			{
				LoadBulkData(_collection.BulkLoadingCollectionAccess, Common.Metadata.ObjectDescriptors.DatabaseProvider.PropertiesOwner);
			}
			
			public DatabaseProviders LoadToCollection()
			{
				var collection = Repository.Factory.CreateDatabaseProviders(null, true);

				LoadBulkData(collection.BulkLoadingCollectionAccess, Common.Metadata.ObjectDescriptors.DatabaseProvider.PropertiesOwner, true);
				
				return collection;
			}
		}
	}
}
