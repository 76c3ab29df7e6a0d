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
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Common.Metadata.Selection;
	using ZalneZa.Repository.Metadata.Objects.Bulk;
	using ZalneZa.Repository.Contracts.DataContracts;
	using ZalneZa.Repository.Metadata.Objects.View;
	using ZalneZa.Repository.Metadata.Exceptions;
	using ZalneZa.Log;
	using ZalneZa.Repository.Contracts.DataContracts.Notifications;
	using ZalneZa.Repository.Metadata;

	/// <summary>
	///	An object representing a collection of AleaPreferredRoles.
	/// </summary>
	public class AleaPreferredRoles : DataCollectionBase<AleaPreferredRole>
	{
		#region Internal Api
		/// <summary>
		/// Null or empty ids and a missing factory collection both give null. The cache is tried
		/// first, and only a miss queries by id.
		/// </summary>
		internal static AleaPreferredRole GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			if (!ObjectId.IsNullOrEmpty(id))
			{
				AleaPreferredRole obj;
				UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

				if (repository.Cache.GetObjectIfVisible(user, id, out obj, checkTypeConsistency))
				{
					return obj;
				}

				var collection = repository.Factory.CreateAleaPreferredRoles(null, true);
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
		protected internal AleaPreferredRoles(DataObjectBase parent) : base (parent)
		{}
		#endregion

		#region DataCollectionBase Overrides
		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.AleaPreferredRole;
		}
		#endregion

		#region DataCollectionBase<T> Overrides
		internal override AleaPreferredRole CreateMember(ArrayList data, DataLoadingType loadingType)
		{
            // The id is built from the row's id value by way of its string form.
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            AleaPreferredRole obj = Repository.Factory.CreateAleaPreferredRole(id);
			// An already valid instance from the factory is returned unchanged and the row is not
			// applied.
			if ((obj != null) && !obj.IsValid)
			{
				obj.InitObjectData(data, loadingType);
			}
			return obj;
		}
		#endregion

		#region Public Api
		public AleaPreferredRole Add()
		{
			return Add(ObjectId.NewId());
		}

		public AleaPreferredRole Add(ObjectId id)
		{
			AleaPreferredRole newObject = null;

			if (!IsReadOnly)
			{
				AleaPreferredRole obj = Repository.Factory.CreateAleaPreferredRole(id);
				if ((obj != null) && !obj.IsValid)
				{                
					obj.InitNewObject();
				
					// The parent link is set only when the owner is an Alea; otherwise the new
					// role stays unlinked until Alea is assigned. The setter validates the value
					// and raises the parent change.
					if (ParentObject is Alea)
					{
						obj.Alea = (Alea)ParentObject;
					}

					// Added only after initialisation and parent assignment, so membership checks
					// see the final parent.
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
			// Inserts are skipped on read-only views and while a refresh is pending.
			if (!IsReadOnly && !IsRefreshRequested)
			{
                ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                AleaPreferredRole obj = Repository.Factory.CreateAleaPreferredRole(id);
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
        public AleaPreferredRolesViewFactory ViewFactory { get { return new AleaPreferredRolesViewFactory(this); } }

        /// <summary>
        /// Used to create a view of a collection with filter that can't be created with the selection settings.
        /// </summary>
        public sealed class AleaPreferredRolesViewFactory : CollectionViewFactory<AleaPreferredRoles, AleaPreferredRole>
        {
          
            internal AleaPreferredRolesViewFactory(AleaPreferredRoles collection)
                : base(collection)
            { }

            /// <summary>
            /// Creates a new filteded view of a collection.
            /// </summary>
            /// <param name="filter">A filter to filter the collection by.</param>
            /// <returns>Returns null if the collection can't to be created with the supplied filter.</returns>
            public AleaPreferredRoles CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);
                var collection = Collection.Repository.Factory.CreateAleaPreferredRoles(null, true);

                if (collection != null)
                {
                    // The filter is added after Init copies the source settings, so both the
                    // inherited and the custom filter apply.
                    collection.Init(Collection);
                    collection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // The resulting view rejects Add and AddMany.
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
        public AleaPreferredRoleBulk CreateBulk()
        {
            // The parent id is read through the delegate when the bulk needs it.
            return new AleaPreferredRoleBulk(1, () => ParentObject.Id);
        }

        /// <summary>
        /// Use this method to create new objects in bulk mode. The related page will be updated with all new objects after this method successfully completes.
        /// </summary>
        /// <param name="bulk">A bulk object created using the CreateBulk() method.</param>
        public void AddMany(AleaPreferredRoleBulk bulk)
        {
            if (!IsReadOnly)
            {
                GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
                var objects = generalBulk.Execute(GetObjectType());
                // Only created objects that belong to this collection are materialised as members.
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
		public IBulkGeneralLoad<AleaPreferredRoles> CreateBulkLoad( DataLoadingType loadingType = DataLoadingType.Undefined, DataReturnType returnType = DataReturnType.Objects)
        {
			return new AleaPreferredRolesBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

		/// <summary>
		/// Creates a bulk objects to be used to load the data into the collection with a filter with settings defined by the SelectionSettings property.
		/// </summary>
		/// <param name="loadingType">Can be used to specify LoadingType. Default is LoadingType.Undefined.</param>
		/// <param name="returnType">Can be used to specify ReturnType. Default is ReturnType.Objects.</param>
		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Undefined, DataReturnType returnType = DataReturnType.Objects)
        {
			return new AleaPreferredRolesBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

		/// <summary>
		/// Bulk factory.
		/// </summary>
		private sealed class AleaPreferredRolesBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<AleaPreferredRoles>
        {
            // data on which operation will be performed
            private readonly AleaPreferredRoles _collection;

            // Initializes a new instance of the AleaPreferredRolesBulkLoadFactory class
            internal AleaPreferredRolesBulkLoadFactory(BulkLoadType bulkLoadType, AleaPreferredRoles collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.AleaPreferredRole, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            // Perform the operation
            public override void Load()
            {
                // Fills this collection in place.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.AleaPreferredRole.PropertiesOwner, false);
            }

            public AleaPreferredRoles LoadToCollection()
            {
                var collection = Repository.Factory.CreateAleaPreferredRoles(null, true);

                // Loads into a new parentless collection and leaves the original untouched.
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.AleaPreferredRole.PropertiesOwner, true);

                return collection;
            }
        }
        #endregion
    }
}
