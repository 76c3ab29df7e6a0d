using System;
using System.Collections;
using System.Linq;

using ZalneZa.Repository.Metadata.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents a typed collection of <see cref="ZalneZa.Repository.Metadata.Objects.DatabaseProviderAuthentication"/>.
	/// </summary>
	public class DatabaseProviderAuthentications : DataCollectionBase<DatabaseProviderAuthentication>
	{
		/// <summary>
		/// Returns the cached object when the current repository user can see it; otherwise loads
		/// it through a new collection initialised with the id. Returns null for a null or empty
		/// id, or when the factory yields no collection.
		/// </summary>
		internal static DatabaseProviderAuthentication GetOrSelect(Repository repository, ZalneZa.Common.ObjectId id, Boolean checkTypeConsistency = true)
		{
			if (!ZalneZa.Common.ObjectId.IsNullOrEmpty(id))
			{
				DatabaseProviderAuthentication temp;
                var userDescriptor = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				
				if (repository.Cache.GetObjectIfVisible<DatabaseProviderAuthentication>(userDescriptor, id, out temp, checkTypeConsistency)) 
				{
					return temp;
				}

				var collection = repository.Factory.CreateDatabaseProviderAuthentications(null, true);

                if (collection != null)
                {
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
			}
			return null;

		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ZalneZa.Repository.Metadata.Objects.DatabaseProviderAuthentications"/> class.
		/// </summary>
		/// <param name="parent">The Parent <see cref="ZalneZa.Repository.Metadata.Objects.DataObjectBase"/> of the new instance.</param>
		protected internal DatabaseProviderAuthentications(DataObjectBase parent) : base(parent) {}

		internal override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType()
		{
			return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DatabaseProviderAuthentication;
		}
		
		/// <summary>
		/// Creates the member from the specified data.
		/// </summary>
		/// <param name="data">The data to create the object member.</param>
		/// <param name="loadingType">Type of the loading.</param>
		/// <returns>Returns a ZalneZa.Repository.Metadata.Objects.DatabaseProviderAuthentication.</returns>
		internal override DatabaseProviderAuthentication CreateMember(ArrayList data, Common.Metadata.Selection.DataLoadingType loadingType)
		{
			var id = new ZalneZa.Common.ObjectId(data[ZalneZa.Repository.Common.Metadata.ObjectProperties.IdProperty.Index].ToString());
			var value = Repository.Factory.CreateDatabaseProviderAuthentication(id);
					
			if (value != null && !value.IsValid)
			{
				value.InitObjectData(data, loadingType);
			}
			
			return value;
		}

        /// <summary>
        /// Adds a new <see cref="ZalneZa.Repository.Metadata.Objects.DatabaseProviderAuthentication"/> with a new Id.
        /// </summary>
        /// <returns>Returns a ZalneZa.Repository.Metadata.Objects.DatabaseProviderAuthentication.</returns>
        public DatabaseProviderAuthentication Add()
        {
            return Add(ZalneZa.Common.ObjectId.NewId());
        }

        /// <summary>
        /// Adds a new <see cref="ZalneZa.Repository.Metadata.Objects.DatabaseProviderAuthentication"/> with the specified Id.
        /// </summary>
        /// <param name="id">The Id of the object.</param>
        /// <returns>Returns a ZalneZa.Repository.Metadata.Objects.DatabaseProviderAuthentication.</returns>
        public DatabaseProviderAuthentication Add(ZalneZa.Common.ObjectId id)
        {
            DatabaseProviderAuthentication member = null;

            if (!IsReadOnly)
            {
                var value = Repository.Factory.CreateDatabaseProviderAuthentication(id);

                if (value != null && !value.IsValid) {
                    value.InitNewObject();

                    value.IDDatabaseProvider = ParentObject.Id;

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
			if (!IsReadOnly && !IsRefreshRequested)
			{
				var id = (ZalneZa.Common.ObjectId)notification.Data[ZalneZa.Repository.Common.Metadata.ObjectProperties.IdProperty.Index];
								
				var value = Repository.Factory.CreateDatabaseProviderAuthentication(id);
				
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
		public DatabaseProviderAuthenticationsViewFactory ViewFactory
		{
			get { return new DatabaseProviderAuthenticationsViewFactory(this); }
		}
        /// <summary>
        /// Creates the bulk data.
        /// </summary>
        /// <returns>Returns a ZalneZa.Repository.Metadata.Objects.DatabaseProviderAuthenticationBulk.</returns>
        public DatabaseProviderAuthenticationBulk CreateBulk() {
            return new DatabaseProviderAuthenticationBulk(1, () => ParentObject.Id);
        }

        /// <summary>
        /// Adds many.
        /// </summary>
        /// <param name="bulk">The bulk.</param>
        /// <exception cref="ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException"></exception>
        public void AddMany(DatabaseProviderAuthenticationBulk bulk)
        {
            if (!IsReadOnly)
            {
                var generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);

                var items = generalBulk.Execute(GetObjectType());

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
        public ZalneZa.Repository.Metadata.Objects.Bulk.IBulkGeneralLoad<DatabaseProviderAuthentications> CreateBulkLoad(Common.Metadata.Selection.DataLoadingType loadingType = Common.Metadata.Selection.DataLoadingType.Minimal, Common.Metadata.Selection.DataReturnType returnType = Common.Metadata.Selection.DataReturnType.IdOnly)
        {
            return new DatabaseProviderAuthenticationsBulkLoadFactory(ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Creates the bulk for collection loading.
        /// </summary>
        /// <param name="loadingType">Type of the loading.</param>
        /// <param name="returnType">Type of the return.</param>
        /// <returns></returns>
        public ZalneZa.Repository.Metadata.Objects.Bulk.IBulkCollectionLoad CreateBulkForCollectionLoading(Common.Metadata.Selection.DataLoadingType loadingType = Common.Metadata.Selection.DataLoadingType.Minimal, Common.Metadata.Selection.DataReturnType returnType = Common.Metadata.Selection.DataReturnType.IdOnly)
        {
            return new DatabaseProviderAuthenticationsBulkLoadFactory(ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadType.ForLoading, this, loadingType, returnType);
        }

		/// <summary>
		/// Represents a view factory of the collection.
		/// </summary>
		public sealed class DatabaseProviderAuthenticationsViewFactory : ZalneZa.Repository.Metadata.Objects.View.CollectionViewFactory<DatabaseProviderAuthentications, DatabaseProviderAuthentication>
		{
			internal DatabaseProviderAuthenticationsViewFactory(DatabaseProviderAuthentications collection) : base(collection) {}

			/// <summary>
			/// Creates a filtered view.
			/// </summary>
			/// <param name="filter">The filter.</param>
			/// <returns>The filtered collection.</returns>
			public DatabaseProviderAuthentications CreateFilteredView (Common.Metadata.Selection.SelectionFilter filter) 
			{
				ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter);
					
				var view = Collection.Repository.Factory.CreateDatabaseProviderAuthentications(null, true);

                if (view != null)
                {
                    view.Init(Collection);
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    view.IsReadOnly = true;
                }

                return view;
			}
		}
		
		private sealed class DatabaseProviderAuthenticationsBulkLoadFactory : ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadFactory, ZalneZa.Repository.Metadata.Objects.Bulk.IBulkGeneralLoad<DatabaseProviderAuthentications>
        {
			private readonly DatabaseProviderAuthentications _collection;

			internal DatabaseProviderAuthenticationsBulkLoadFactory(ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadType bulkLoadType, DatabaseProviderAuthentications collection, Common.Metadata.Selection.DataLoadingType loadingType, Common.Metadata.Selection.DataReturnType returnType) : base(bulkLoadType, collection.Repository, ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DatabaseProviderAuthentication, collection.SelectionSettings, loadingType, returnType) 
            {
				_collection = collection;
			}

			public override void Load()
			{
				LoadBulkData(_collection.BulkLoadingCollectionAccess, Common.Metadata.ObjectDescriptors.DatabaseProviderAuthentication.PropertiesOwner);
			}
			
			public DatabaseProviderAuthentications LoadToCollection()
			{
				var collection = Repository.Factory.CreateDatabaseProviderAuthentications(null, true);

				LoadBulkData(collection.BulkLoadingCollectionAccess, Common.Metadata.ObjectDescriptors.DatabaseProviderAuthentication.PropertiesOwner, true);
				
				return collection;
			}
		}
	}
}
