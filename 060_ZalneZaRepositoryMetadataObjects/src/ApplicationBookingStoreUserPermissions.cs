using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserPermissions" /> represents collection of <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserPermission" /> objects.
	/// </summary>
	/// <remarks>
	/// <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserPermissions" /> represents collection of <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserPermission" /> objects.
	/// </remarks>
	public class ApplicationBookingStoreUserPermissions : DataCollectionBase<ApplicationBookingStoreUserPermission>
	{
		/// <summary>
/// Gets an instance of <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserPermission" /> class from the cache if exists,
        /// otherwise selects and gets an instance of <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserPermission" /> from repository.
/// </summary>
/// <param name="repository">Repository client object</param>
/// <param name="id">An identifier of the object.</param>
/// <param name="checkTypeConsistency">True to check consistency whether object has accurate type from the cache, otherwise false.</param>
/// <returns>
/// An instance of the object in the collection
/// </returns>
		internal static ApplicationBookingStoreUserPermission GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			// A null or empty id never reaches the cache or the repository and yields null.
			if (!ObjectId.IsNullOrEmpty(id))
			{
				ApplicationBookingStoreUserPermission applicationbookingstoreuserpermission;
				// The cache lookup is scoped to the repository user of this registration, so an
				// object cached for one user is not returned to another who cannot see it.
				UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				if (repository.Cache.GetObjectIfVisible<ApplicationBookingStoreUserPermission>(user, id, out applicationbookingstoreuserpermission, checkTypeConsistency))
				{
					return applicationbookingstoreuserpermission;
				}
				// On a cache miss a detached collection with no parent is built only to run a
				// selection by id; it is not kept.
				ApplicationBookingStoreUserPermissions applicationbookingstoreuserpermissions = repository.Factory.CreateApplicationBookingStoreUserPermissions(null, true);
				if (applicationbookingstoreuserpermissions != null)
				{
					applicationbookingstoreuserpermissions.Init(id);
					// GetOnlyOne is the only result for a lookup by id; the temporary collection
					// itself is discarded.
					return applicationbookingstoreuserpermissions.GetOnlyOne();
				}
			}
			return null;
		}

		/// <summary>
		/// Constructor of the <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserPermissions" /> class.
		/// </summary>
		protected internal ApplicationBookingStoreUserPermissions(DataObjectBase parent)
			: base(parent)
		{
		}

		/// <summary>
/// Returns the type of <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserPermission" /> the collection is of.
/// </summary>
/// <returns>
/// The type of the objects the collection is consisted of.
/// </returns>
		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.ApplicationBookingStoreUserPermission;
		}

		/// <summary>
/// Creates a new instance of <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserPermission" /> in the collection.
/// </summary>
/// <param name="data">Data to use when creating an instance.</param>
/// <param name="loadingType">Specifies whether data is from database or was created on client in this session.</param>
/// <returns>
/// A new instance of <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserPermission" />.
/// </returns>
		internal override ApplicationBookingStoreUserPermission CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			// The id column is rebuilt from its string form, so the raw data may hold the id in
			// any type whose ToString gives the id text.
			ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			ApplicationBookingStoreUserPermission member = Repository.Factory.CreateApplicationBookingStoreUserPermission(id);
			// The factory may hand back an instance that is already valid, for example one shared
			// through the cache; its data is then left as it is and not overwritten by this row.
			if (member != null && !member.IsValid)
			{
				member.InitObjectData(data, loadingType);
			}
			return member;
		}

		/// <summary>
/// Adds the specified <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserPermission" /> in the collection.
/// </summary>
/// <returns>
/// An instance of <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserPermission" /> that is added to the collection.
/// </returns>
/// <exception cref="T:ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">
/// Thrown when <see cref="P:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserPermissions.IsReadOnly" /> is true.
/// </exception>
		public ApplicationBookingStoreUserPermission Add()
		{
			// A fresh id is generated for every call, so repeated calls always add distinct
			// members.
			return Add(ObjectId.NewId());
		}

		/// <summary>
/// Adds the specified <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserPermission" /> in the collection.
/// </summary>
/// <param name="id">ID or instance that should be added to the collection.</param>
/// <returns>
/// An instance of <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserPermission" /> that is added to the collection.
/// </returns>
/// <exception cref="T:ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">
/// Thrown when <see cref="P:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserPermissions.IsReadOnly" /> is true.
/// </exception>
		public ApplicationBookingStoreUserPermission Add(ObjectId id)
		{
			ApplicationBookingStoreUserPermission member = null;
			if (!IsReadOnly)
			{
				ApplicationBookingStoreUserPermission newmember = Repository.Factory.CreateApplicationBookingStoreUserPermission(id);
				// If the factory returns null or an already valid object for this id, nothing is
				// added and null is returned rather than an exception.
				if (newmember != null && !newmember.IsValid)
				{
					newmember.InitNewObject();

					// The store link is set only when the collection hangs under a store; a
					// collection with another parent or none leaves the member unlinked.
					if (ParentObject is ApplicationBookingStore)
					{
						newmember.ApplicationBookingStore = (ApplicationBookingStore)ParentObject;
					}

					// The member is linked to its parent before it joins the collection, so
					// collection logic that reads the parent sees it already set.
					AddMemberToCollection(newmember, true);

					member = newmember;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}

			return member;
		}

		/// <summary>
/// Handles the <see cref="E:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserPermission.ObjectAddedNotification" /> event of the single member of the collection.
/// </summary>
/// <param name="notification">Notification data containing information about added object.</param>
		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
			// A read-only view or a collection waiting for refresh ignores insert notifications;
			// the refresh will reload members anyway, and adding now could duplicate them.
			if (!IsReadOnly && !IsRefreshRequested)
			{
				// Here the id is cast directly, unlike CreateMember which parses it from text, so
				// the notification data must already hold an ObjectId.
				ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
				ApplicationBookingStoreUserPermission member = Repository.Factory.CreateApplicationBookingStoreUserPermission(id);
				if (member != null && !member.IsValid)
				{
					member.InitObjectData(notification);
					AddMemberToCollection(member, true);
				}
			}
		}

		/// <summary>
/// Gets the factory usable for building child collection views.
/// </summary>
/// <value>
/// An instance of <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserPermissions.ApplicationBookingStoreUserPermissionsViewFactory" /> initialized for this collection.
/// </value>
		public ApplicationBookingStoreUserPermissions.ApplicationBookingStoreUserPermissionsViewFactory ViewFactory
		{
			get
			{
				// A new factory is made on every access; it keeps only a reference to this
				// collection.
				return new ApplicationBookingStoreUserPermissions.ApplicationBookingStoreUserPermissionsViewFactory(this);
			}
		}

		/// <summary>
/// Creates new bulk appending data to this collection.
/// </summary>
/// <returns>
/// An instance of <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserPermissionBulk" /> bulk.
/// </returns>
		public ApplicationBookingStoreUserPermissionBulk CreateBulk()
		{
			// The parent id is read lazily through the delegate, so it is taken when the bulk asks
			// for it, not when the bulk is created.
			return new ApplicationBookingStoreUserPermissionBulk(1, () => this.ParentObject.Id);
		}

		/// <summary>
/// Adds bulk of <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserPermission" /> data to this collection.
/// </summary>
/// <param name="bulk">Collection as a bulk containing various amount of data.</param>
/// <exception cref="T:ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">
/// Thrown when <see cref="P:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserPermissions.IsReadOnly" /> is true.
/// </exception>
		public void AddMany(ApplicationBookingStoreUserPermissionBulk bulk)
		{
			if (!IsReadOnly)
			{
				GeneralBulk b = Repository.BulkFactory.FromBulkCollection(bulk);
				List<ArrayList> executedResult = b.Execute(GetObjectType());
				// Only rows that belong to this collection are turned into members; the rest of
				// the executed result is still written but not added here.
				CreateMembers(executedResult.Where(BelongsToCollection), DataLoadingType.FromDB);
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}
		}

		/// <summary>
/// Creates a new instance of <see cref="T:ZalneZa.Repository.Metadata.Objects.Bulk.IBulkGeneralLoad`1" /> implementation suitable for loading the collection.
/// </summary>
/// <param name="loadingType">
/// Specifies the type of data being loaded into collection.
/// </param>
/// <param name="returnType">
/// Specifies the type of data being returned from the operation.
/// </param>
/// <returns>New instance of appropriate bulk factory.</returns>
		public IBulkGeneralLoad<ApplicationBookingStoreUserPermissions> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.FromDB, DataReturnType returnType = DataReturnType.NoReturn)
		{
			return new ApplicationBookingStoreUserPermissionsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
		}

		/// <summary>
/// Creates a new instance of <see cref="T:ZalneZa.Repository.Metadata.Objects.Bulk.IBulkCollectionLoad" /> implementation suitable for loading the collection.
/// </summary>
/// <param name="loadingType">
/// Specifies the type of data being loaded into collection.
/// </param>
/// <param name="returnType">
/// Specifies the type of data being returned from the operation.
/// </param>
/// <returns>New instance of appropriate bulk factory.</returns>
		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.FromDB, DataReturnType returnType = DataReturnType.NoReturn)
		{
			return new ApplicationBookingStoreUserPermissionsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}

		/// <summary>
/// Provides the factory for creating views of <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserPermissions" />.
		/// </summary>
		public sealed class ApplicationBookingStoreUserPermissionsViewFactory : CollectionViewFactory<ApplicationBookingStoreUserPermissions, ApplicationBookingStoreUserPermission>
		{
			internal ApplicationBookingStoreUserPermissionsViewFactory(ApplicationBookingStoreUserPermissions collection)
				: base(collection)
			{
			}

			/// <summary>
/// Creates a new view of <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserPermissions" /> with the specified filter.
/// </summary>
/// <param name="filter">Filter for specified collection type, its members or properties.</param>
/// <returns>The new instance of collection view of <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserPermissions" /> or null if errors occurs.</returns>
			public ApplicationBookingStoreUserPermissions CreateFilteredView(SelectionFilter filter)
			{
				// filter must not be null; the check runs before any view is created.
				ArgumentValidator.IsNotNull("filter", filter);

				ApplicationBookingStoreUserPermissions view = Collection.Repository.Factory.CreateApplicationBookingStoreUserPermissions(null, true);
				if (view != null)
				{
					// The view starts from the source collection's settings and then gets the
					// filter added, so it narrows the source rather than replacing its selection.
					view.Init(this.Collection);
					view.SelectionSettings.CustomFilters.Add(filter.ToString());
					// Views are read-only, so Add and AddMany on them throw and insert
					// notifications are ignored.
					view.IsReadOnly = true;
				}
				return view;
			}
		}

		/// <summary>
		/// <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserPermissions.ApplicationBookingStoreUserPermissionsBulkLoadFactory" /> class represents a bulk factory for loading entities into <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserPermissions" /> collection.
		/// </summary>
		/// <remarks>
		/// <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserPermissions.ApplicationBookingStoreUserPermissionsBulkLoadFactory" /> class represents a bulk factory for loading entities into <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserPermissions" /> collection.
		/// </remarks>
		private sealed class ApplicationBookingStoreUserPermissionsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ApplicationBookingStoreUserPermissions>
		{
			private readonly ApplicationBookingStoreUserPermissions _collection;
			
			internal ApplicationBookingStoreUserPermissionsBulkLoadFactory(BulkLoadType bulkLoadType, ApplicationBookingStoreUserPermissions collection, DataLoadingType loadingType, DataReturnType returnType) : base(bulkLoadType, collection.Repository, ObjectDescriptors.ApplicationBookingStoreUserPermission, collection.SelectionSettings, loadingType, returnType)
			{
				_collection = collection;
			}

			public override void Load()
			{
				// Load fills the owning collection in place, while LoadToCollection fills a fresh
				// detached collection and returns it; the boolean passed tells LoadBulkData which
				// case it is.
				LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ApplicationBookingStoreUserPermission.PropertiesOwner, false);
			}

			public ApplicationBookingStoreUserPermissions LoadToCollection()
			{
				ApplicationBookingStoreUserPermissions c = Repository.Factory.CreateApplicationBookingStoreUserPermissions(null, true);
				LoadBulkData(c.BulkLoadingCollectionAccess, ObjectDescriptors.ApplicationBookingStoreUserPermission.PropertiesOwner, true);
				return c;
			}
		}
	}
}
