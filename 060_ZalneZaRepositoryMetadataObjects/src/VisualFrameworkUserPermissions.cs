#region Using directives

using System;
using System.Collections;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Collections;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

#endregion

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents a collection of VisualFrameworkUserPermission data objects. 
	/// </summary> 
	public class VisualFrameworkUserPermissions : DataCollectionBase<VisualFrameworkUserPermission>
	{
		#region Static methods

		internal static VisualFrameworkUserPermission GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			// A null or empty id returns null without touching the cache or the store.
			if (!id.IsNullOrEmpty())
			{
				VisualFrameworkUserPermission data;
				// The cache answers only for objects visible to this registration's user, and
				// other ids fall through to a fresh selection.
				var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

				if (repository.Cache.GetObjectIfVisible<VisualFrameworkUserPermission>(user, id, out data, checkTypeConsistency))
				{
					return data;
				}

				var collection = repository.Factory.CreateVisualFrameworkUserPermissions(null, true);
				if (collection != null)
				{
					collection.Init(id);
					// The fresh collection is narrowed to one id, so GetOnlyOne returns that
					// single match.
					return collection.GetOnlyOne();
				}
			}

			return null;
		}

		#endregion

		#region Constructors and Initializers

		/// <summary>
		/// This constructor is used to initialize a new instance of the <see cref="VisualFrameworkUserPermissions" /> class.
		/// </summary>
		/// <param name="parent"></param>
		protected internal VisualFrameworkUserPermissions(DataObjectBase parent)
			: base(parent)
		{
		}

		#endregion

		#region Overridden methods

		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.VisualFrameworkUserPermission;
		}

		internal override VisualFrameworkUserPermission CreateMember(ArrayList data, global::ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType loadingType)
		{
			// The id is parsed from the text of the Id column in the row.
			var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			var obj = Repository.Factory.CreateVisualFrameworkUserPermission(id);

			// A factory instance that is already valid keeps its data and is not refilled.
			if (obj != null && !obj.IsValid)
				obj.InitObjectData(data, loadingType);

			return obj;
		}

		/// <summary>
		/// Adds a new member to the collection with a generated Id, and returns it. The new member is a type of VisualFrameworkUserPermission.
		/// </summary>
		/// <returns>Added member object.</returns>
		public VisualFrameworkUserPermission Add()
		{
			return Add(ObjectId.NewId());
		}

		/// <summary>
		/// Adds a new member to the collection with a specified Id, and returns it. The new member is a type of VisualFrameworkUserPermission.
		/// </summary>
		/// <param name="id">The id to use for the new member.</param>
		/// <returns>Added member object.</returns>
		public VisualFrameworkUserPermission Add(ObjectId id)
		{
			VisualFrameworkUserPermission obj = null;

			if (!IsReadOnly)
			{
				var newObj = Repository.Factory.CreateVisualFrameworkUserPermission(id);

				if (newObj != null && !newObj.IsValid)
				{
					newObj.InitNewObject();

					// The visual framework link is set only when the parent is a VisualFramework;
					// under any other parent the new permission is left unlinked.
					if (ParentObject is VisualFramework)
						newObj.VisualFramework = (VisualFramework) ParentObject;

					AddMemberToCollection(newObj);
					obj = newObj;
				}
			}
			else
			{
				// A read-only collection throws instead of returning null.
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}

			return obj;
		}

		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
			// Notifications are skipped on read-only views and while a refresh is pending, so no
			// member is added twice.
			if (!IsReadOnly && !IsRefreshRequested)
			{
				var id = (ObjectId) notification.Data[ObjectProperties.IdProperty.Index];
				var obj = Repository.Factory.CreateVisualFrameworkUserPermission(id);

				if (obj != null && !obj.IsValid)
				{
					obj.InitObjectData(notification);
					AddMemberToCollection(obj);
				}
			}
		}

		#endregion

		#region Addin ViewFactory and Bulk

		/// <summary>
		/// Gets the <see cref="VisualFrameworkUserPermissionsViewFactory" /> object which allows you to create read-only views of a VisualFrameworkUserPermissions collection class.
		/// </summary>
		[IgnorePropertyHandles]
		public VisualFrameworkUserPermissionsViewFactory ViewFactory
		{
			get { return new VisualFrameworkUserPermissionsViewFactory(this); }
		}

		/// <summary>
		/// Creates a new empty bulk collection object, which can be used to add data to the VisualFrameworkUserPermission members in batch.
		/// </summary>
		public VisualFrameworkUserPermissionBulk CreateBulk()
		{
			// The parent id is supplied lazily through a delegate, so the bulk uses the parent's
			// id at the time it runs, not when it was created.
			return new VisualFrameworkUserPermissionBulk(2, () => ParentObject.Id);
		}

		/// <summary>
		/// Adds more members to the VisualFrameworkUserPermissions collection by using the contents of the specified bulk collection since each member will be automatically created and added to the collection.
		/// </summary>
        public void AddMany(VisualFrameworkUserPermissionBulk bulk)
		{
			if (!IsReadOnly)
			{
				var generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
				// All rows are executed first, and then only the rows that belong to this
				// collection are turned into members.
				var resultData = generalBulk.Execute(GetObjectType());
				
				var belongsToCollection = resultData.Where(BelongsToCollection);
				CreateMembers(belongsToCollection);
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}
		}

		/// <summary>
        /// Creates a new BulkGeneralLoad instance that will be populated by VisualFrameworkUserPermission objects after it is executed.
        /// </summary>
        public IBulkGeneralLoad<VisualFrameworkUserPermissions> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Full, DataReturnType returnType = DataReturnType.CollectionRepresentation)
		{
			return new VisualFrameworkUserPermissionsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
		}

		/// <summary>
        /// Creates a new BulkGeneralLoad instance that will be populated by VisualFrameworkUserPermission objects after it is executed.
        /// </summary>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Full, DataReturnType returnType = DataReturnType.CollectionRepresentation)
		{
			return new VisualFrameworkUserPermissionsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}

		/// <summary>
        /// Provides read-only views of VisualFrameworkUserPermissions collections and allows you to create filtered collections.
        /// </summary>
		public sealed class VisualFrameworkUserPermissionsViewFactory : CollectionViewFactory<VisualFrameworkUserPermissions, VisualFrameworkUserPermission>
		{
			internal VisualFrameworkUserPermissionsViewFactory(VisualFrameworkUserPermissions collection) : base(collection)
			{
			}

			/// <summary>
			/// Creates a read-only view of a VisualFrameworkUserPermissions collection, which is filtered using the specified filter.
			/// </summary>
			/// <param name="filter">The filter to use for the created filtered view collection.</param>
			/// <returns>A filtered view collection, which is read-only.</returns>
			public VisualFrameworkUserPermissions CreateFilteredView(SelectionFilter filter)
			{
				ArgumentValidator.IsNotNull("filter", filter);
				var collection = Collection.Repository.Factory.CreateVisualFrameworkUserPermissions(null, true);
				if (collection != null)
				{
					// The view copies the source selection and adds the filter text on top, which
					// narrows the selection.
					collection.Init(Collection);
					collection.SelectionSettings.CustomFilters.Add(filter.ToString());
					// Read-only is set last, so the view cannot take adds but can still be set up.
					collection.IsReadOnly = true;
				}

				return collection;
			}
		}

		private sealed class VisualFrameworkUserPermissionsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<VisualFrameworkUserPermissions>
		{
			private readonly VisualFrameworkUserPermissions _collection;

			internal VisualFrameworkUserPermissionsBulkLoadFactory(BulkLoadType bulkLoadType, VisualFrameworkUserPermissions collection, DataLoadingType loadingType, DataReturnType returnType)
				: base(bulkLoadType, collection.Repository, ObjectDescriptors.VisualFrameworkUserPermission, collection.SelectionSettings, loadingType, returnType)
			{
				_collection = collection;
			}

            /// <summary>
            /// Calling this method will execute the BulkLaodGeneral instance and loads all objects to their corresponding loaded collections.
            /// Loading operations that are executed this way are very fast in terms of performance while they are using an internal optimatized algorithm
            /// to load the selected object graph into loaded collections.
            /// </summary>
            public override void Load()
			{
				// Load fills the owning collection in place.
				LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.VisualFrameworkUserPermission.PropertiesOwner);
			}

			/// <summary>
            /// Calling this method will execute the BulkLaodGeneral instance and loads all objects to their corresponding loaded collections.
            /// Loading operations that are executed this way are very fast in terms of performance while they are using an internal optimatized algorithm
            /// to load the selected object graph into loaded collections.
			/// </summary>
			public VisualFrameworkUserPermissions LoadToCollection()
			{
                // LoadToCollection returns a separate detached collection and leaves the source
                // collection unchanged.
                var collection = Repository.Factory.CreateVisualFrameworkUserPermissions(null, true);
				LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.VisualFrameworkUserPermission.PropertiesOwner, true);

				return collection;
			}
		}

		#endregion
	}
}
