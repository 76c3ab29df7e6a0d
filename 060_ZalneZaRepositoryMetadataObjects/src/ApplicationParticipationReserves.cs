#pragma warning disable 1591

namespace ZalneZa.Repository.Metadata.Objects
{
	using System;
	using System.Collections;
	using System.Linq;
	
	using ZalneZa.Common;
	using ZalneZa.Common.Validation;
	using ZalneZa.Repository.Common;
	using ZalneZa.Repository.Common.Exceptions;
	using ZalneZa.Repository.Contracts;
	using ZalneZa.Repository.Contracts.DataContracts;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Common.Metadata.Selection;
	using ZalneZa.Repository.Metadata.Objects.Bulk;
	using ZalneZa.Repository.Metadata.Objects.View;
	using ZalneZa.Repository.Metadata.Exceptions;
	using ZalneZa.Repository.Contracts.DataContracts.Notifications;

	using ZalneZa.Repository.Metadata;

	/// <summary>
	///	An object representing a collection of ApplicationParticipationReserves.
	/// </summary>
	public class ApplicationParticipationReserves : DataCollectionBase<ApplicationParticipationReserve>
	{
		#region Internal Api
		/// <summary>
		/// Returns null for a null or empty id, and also when the factory yields no collection. A
		/// cache hit skips the database round trip entirely.
		/// </summary>
		internal static ApplicationParticipationReserve GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			if (!ObjectId.IsNullOrEmpty(id))
			{
				ApplicationParticipationReserve obj;
				// Visibility in the cache is checked per repository user, so an object cached for
				// one registration is not handed to another user unless the cache says it is
				// visible.
				UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

				if (repository.Cache.GetObjectIfVisible(user, id, out obj, checkTypeConsistency))
				{
					return obj;
				}

				// On a cache miss a parentless collection is built and initialised with the single
				// id, so GetOnlyOne runs a one-row select.
				var collection = repository.Factory.CreateApplicationParticipationReserves(null, true);
				if (collection != null)
				{
					collection.Init(id);
					return collection.GetOnlyOne();
				}
			}

			return null;
		}
		#endregion

		#region Constructors
		protected internal ApplicationParticipationReserves(DataObjectBase parent) : base (parent)
		{}
		#endregion

		#region DataCollectionBase Overrides
		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.ApplicationParticipationReserve;
		}
		#endregion

		#region DataCollectionBase<T> Overrides
		internal override ApplicationParticipationReserve CreateMember(ArrayList data, DataLoadingType loadingType)
		{
            // The id column is converted through its string form, so this works whatever type the
            // row stores the id as, provided its ToString is a valid ObjectId text.
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            ApplicationParticipationReserve obj = Repository.Factory.CreateApplicationParticipationReserve(id);
			// The factory may return an instance that is already valid, and then the fresh row is
			// not applied. Only an invalid instance is filled from the data.
			if ((obj != null) && !obj.IsValid)
			{
				obj.InitObjectData(data, loadingType);
			}
			return obj;
		}
		#endregion

		#region Public Api
		public ApplicationParticipationReserve Add()
		{
			return Add(ObjectId.NewId());
		}

		public ApplicationParticipationReserve Add(ObjectId id)
		{
			ApplicationParticipationReserve newObject = null;

			// A read-only collection throws instead of returning null. Null is returned only when
			// the factory gives no object or an already valid one.
			if (!IsReadOnly)
			{
				ApplicationParticipationReserve obj = Repository.Factory.CreateApplicationParticipationReserve(id);
				if ((obj != null) && !obj.IsValid)
				{                
					obj.InitNewObject();
				
                    // The new reserve is tied to the owning parent by id. ParentObject must
                    // therefore be non-null here.
                    obj.IDPartChange = ParentObject.Id;

					// The object is initialised and linked to its parent before it is added, so
					// the collection never holds a member without its parent link.
					AddMemberToCollection(obj, true);
					
					newObject = obj;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}

			return newObject;
		}
		#endregion

		#region Internal Api
		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
			// Notifications are ignored on read-only views and while a refresh is pending, since a
			// refresh reloads the members anyway.
			if (!IsReadOnly && !IsRefreshRequested)
			{
                ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                ApplicationParticipationReserve obj = Repository.Factory.CreateApplicationParticipationReserve(id);
			    if ((obj != null) && !obj.IsValid)
			    {
				    obj.InitObjectData(notification);
                    AddMemberToCollection(obj, true);
				}
			}
		}
		#endregion

        #region Create View
        /// <summary>
        /// Gives access to methods used to create a view of the collection.
        /// </summary>
        public ApplicationParticipationReservesViewFactory ViewFactory { get { return new ApplicationParticipationReservesViewFactory(this); } }

        /// <summary>
        /// Used to create a view of a collection with filter that can't be created with the selection settings.
        /// </summary>
        public sealed class ApplicationParticipationReservesViewFactory : CollectionViewFactory<ApplicationParticipationReserves, ApplicationParticipationReserve>
        {
          
            internal ApplicationParticipationReservesViewFactory(ApplicationParticipationReserves collection)
                : base(collection)
            { }

            /// <summary>
            /// Creates a new filteded view of a collection.
            /// </summary>
            /// <param name="filter">A filter to filter the collection by.</param>
            /// <returns>Returns null if the collection can't to be created with the supplied filter.</returns>
            public ApplicationParticipationReserves CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);
                var collection = Collection.Repository.Factory.CreateApplicationParticipationReserves(null, true);

                if (collection != null)
                {
                    // The view copies the source collection's settings first; the custom filter is
                    // then appended, so it narrows the inherited selection rather than replacing
                    // it.
                    collection.Init(Collection);
                    collection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // Views are read-only, so Add and AddMany on them throw
                    // CollectionIsReadOnlyException.
                    collection.IsReadOnly = true;
                }

                return collection;
            }
        }
        #endregion

        #region Bulk support
        /// <summary>
        /// Creates a special bulk object that allows adding of many new objects in one call.
        /// </summary>
        /// <returns>Returns an instance of the bulk object.</returns>
        public ApplicationParticipationReserveBulk CreateBulk()
        {
            // The parent id is read lazily through the delegate, so it is taken when the bulk
            // needs it rather than when the bulk is created.
            return new ApplicationParticipationReserveBulk(1, () => ParentObject.Id);
        }

        /// <summary>
        /// Use this method to create new objects in bulk mode. The related page will be updated with all new objects after this method successfully completes.
        /// </summary>
        /// <param name="bulk">A bulk object created using the CreateBulk() method.</param>
        public void AddMany(ApplicationParticipationReserveBulk bulk)
        {
            if (!IsReadOnly)
            {
                GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
                var objects = generalBulk.Execute(GetObjectType());
                // Only the created objects that pass BelongsToCollection become members. Rows that
                // are inserted but fall outside this collection's selection are not added.
                CreateMembers(objects.Where(BelongsToCollection), DataLoadingType.Undefined);
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }
        #endregion

        #region Select by various filters
		/// <summary>
		/// Creates a bulk objects to be used to select child objects of the DataObject with a filter with settings defined by the SelectionSettings property.
		/// </summary>
		/// <param name="loadingType">Can be used to specify LoadingType. Default is LoadingType.Undefined.</param>
		/// <param name="returnType">Can be used to specify ReturnType. Default is ReturnType.Objects.</param>
		public IBulkGeneralLoad<ApplicationParticipationReserves> CreateBulkLoad( DataLoadingType loadingType = DataLoadingType.Undefined, DataReturnType returnType = DataReturnType.Objects)
        {
			return new ApplicationParticipationReservesBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

		/// <summary>
		/// Creates a bulk objects to be used to load the data into the collection with a filter with settings defined by the SelectionSettings property.
		/// </summary>
		/// <param name="loadingType">Can be used to specify LoadingType. Default is LoadingType.Undefined.</param>
		/// <param name="returnType">Can be used to specify ReturnType. Default is ReturnType.Objects.</param>
		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Undefined, DataReturnType returnType = DataReturnType.Objects)
        {
			return new ApplicationParticipationReservesBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

		/// <summary>
		/// Bulk factory.
		/// </summary>
		private sealed class ApplicationParticipationReservesBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ApplicationParticipationReserves>
        {
            // data on which operation will be performed
            private readonly ApplicationParticipationReserves _collection;

            // Initializes a new instance of the ApplicationParticipationReservesBulkLoadFactory class
            internal ApplicationParticipationReservesBulkLoadFactory(BulkLoadType bulkLoadType, ApplicationParticipationReserves collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.ApplicationParticipationReserve, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            // Perform the operation
            public override void Load()
            {
                // Load fills the existing collection; the false flag contrasts with
                // LoadToCollection, which passes true for its new collection.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ApplicationParticipationReserve.PropertiesOwner, false);
            }

            public ApplicationParticipationReserves LoadToCollection()
            {
                var collection = Repository.Factory.CreateApplicationParticipationReserves(null, true);

                // A fresh parentless collection is filled here, so the source collection's members
                // are left unchanged.
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ApplicationParticipationReserve.PropertiesOwner, true);

                return collection;
            }
        }
        #endregion
    }
}
