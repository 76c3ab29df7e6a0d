using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Container class for <see cref="RegisterredRolePermission"/> objects.
	/// </summary>
	public class RegisterredRolePermissions : DataCollectionBase<RegisterredRolePermission>
	{
		/// <summary>
		/// Returns null for a null or empty id, checks the cache for the current repository user,
		/// and queries by id only on a miss.
		/// </summary>
		internal static RegisterredRolePermission GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			if (!ObjectId.IsNullOrEmpty(id))
			{
				RegisterredRolePermission result;
				UserDescriptor currentUser = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				if (repository.Cache.GetObjectIfVisible(currentUser, id, out result, checkTypeConsistency))
				{
					return result;
				}
				
				RegisterredRolePermissions registerredRolePermissions = repository.Factory.CreateRegisterredRolePermissions(null, true);
				if (registerredRolePermissions != null)
				{
					registerredRolePermissions.Init(id);
					return registerredRolePermissions.GetOnlyOne();
				}
			}
			return null;
		}

		protected internal RegisterredRolePermissions(DataObjectBase parent) : base(parent)
		{
		}

		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.RegisterredRolePermission;
		}
		
		internal override RegisterredRolePermission CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			// The id is read from the raw row; an object the factory already holds in a valid
			// state is returned as is, without this row's data.
			ObjectId objectId = new ObjectId((data[ObjectProperties.IdProperty.Index].ToString()));
			RegisterredRolePermission registerredRolePermission = Repository.Factory.CreateRegisterredRolePermission(objectId);
			if (registerredRolePermission != null && !registerredRolePermission.IsValid)
			{
				registerredRolePermission.InitObjectData(data, loadingType);
			}
			return registerredRolePermission;
		}

		/// <summary>
		/// Adds a new <see cref="RegisterredRolePermission"/> instance to this collection.
		/// </summary>
		/// <returns>Reference to newly added <see cref="RegisterredRolePermission"/> instance.</returns>
		public RegisterredRolePermission Add()
		{
			return Add(ObjectId.NewId());
		}
		
		/// <summary>
		/// Adds a new <see cref="RegisterredRolePermission"/> instance to this collection with the specified id.
		/// </summary>
		/// <param name="id">The id of the new <see cref="RegisterredRolePermission"/> instance.</param>
		/// <returns>Reference to newly added <see cref="RegisterredRolePermission"/> instance.</returns>
		public RegisterredRolePermission Add(ObjectId id)
		{
			RegisterredRolePermission newObject = null;
			if (!IsReadOnly)
			{
				RegisterredRolePermission registerredRolePermission = Repository.Factory.CreateRegisterredRolePermission(id);
				if (registerredRolePermission != null && !registerredRolePermission.IsValid)
				{
					registerredRolePermission.InitNewObject();
					// A new member created under a role permission is linked to it at once. This
					// also applies the parent change before the member joins the collection.
					if (ParentObject is RepositoryRolePermission)
					{
						registerredRolePermission.RepositoryRolePermission = (RepositoryRolePermission)ParentObject;
					}
					AddMemberToCollection(registerredRolePermission, true);
					newObject = registerredRolePermission;
				}
			}
			else
			{
				// A read-only collection, such as a filtered view, throws here.
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}
			return newObject;
		}
		
		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
			// Inserts are ignored on read-only views and while a refresh is pending.
			if (!IsReadOnly && !IsRefreshRequested)
			{
				ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
				RegisterredRolePermission registerredRolePermission = Repository.Factory.CreateRegisterredRolePermission(id);
				if (registerredRolePermission != null && !registerredRolePermission.IsValid)
				{
					registerredRolePermission.InitObjectData(notification);
					AddMemberToCollection(registerredRolePermission, true);
				}
			}
		}

		/// <summary>
		/// Returns a factory object for creating collection views out of this collection.
		/// </summary>
		public RegisterredRolePermissionsViewFactory ViewFactory
		{
			get
			{
				return new RegisterredRolePermissionsViewFactory(this);
			}
		}

		/// <summary>
		/// <para>Creates a <see cref="RegisterredRolePermissionBulk" /> for adding multiple <see cref="RegisterredRolePermission" /> instances at once.</para>
		/// </summary>
		/// <returns>A new <see cref="RegisterredRolePermissionBulk" /> instance.</returns>
		public RegisterredRolePermissionBulk CreateBulk()
		{
			// The parent id is read lazily, when the bulk runs, not when the bulk is created.
			return new RegisterredRolePermissionBulk(1, () => ParentObject.Id);
		}

		/// <summary>
		/// <para>Adds multiple <see cref="RegisterredRolePermission" /> instances to this <see cref="RegisterredRolePermissions" /> at once by passing a <see cref="RegisterredRolePermissionBulk" /> instance as parameter.</para>
		/// </summary>
		/// <param name="bulk"><see cref="RegisterredRolePermissionBulk" /> instance that should be used for adding multiple <see cref="RegisterredRolePermission" /> instances at once.</param>
		public void AddMany(RegisterredRolePermissionBulk bulk)
		{
			if (!IsReadOnly)
			{
				GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
				List<ArrayList> bulkData = generalBulk.Execute(GetObjectType());
				// Rows outside this collection's selection are not added as members.
				CreateMembers(bulkData.Where(BelongsToCollection), DataLoadingType.OnDataSet);
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}
		}
		
		/// <summary>
		/// <para>This method allows you the create a <see cref="IBulkGeneralLoad{T}"/> object, which allows you to load multiple objects at once.</para>
		/// </summary>
		/// <param name="loadingType">The loading type for how the created objects should be loaded. If not specified, OnDataSet will be used.</param>
		/// <param name="returnType">Defines what is the expected return type of the bulk, please not that this can differs from the loading type.</param>
		/// <returns>A new <see cref="IBulkGeneralLoad{T}" /> instance.</returns>
		public IBulkGeneralLoad<RegisterredRolePermissions> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.OnDataSet, DataReturnType returnType = DataReturnType.ObjectsInMemory)
		{
			return new RegisterredRolePermissionsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
		}
		
		/// <summary>
		/// <para>This method allows you the create a <see cref="IBulkCollectionLoad"/> object, which allows you to load a collection of objects for one object, which it is limited for.</para>
		/// </summary>
		/// <param name="loadingType">The loading type for how the created objects should be loaded. If not specified, OnDataSet will be used.</param>
		/// <param name="returnType">Defines what is the expected return type of the bulk, please not that this can differs from the loading type.</param>
		/// <returns>A new <see cref="IBulkCollectionLoad" /> instance.</returns>
		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.OnDataSet, DataReturnType returnType = DataReturnType.ObjectsInMemory)
		{
			return new RegisterredRolePermissionsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}
		
		/// <summary>
		/// Defines a view factory using for creating filtered and other derived views from a <see cref="RegisterredRolePermissions"/> collection.
		/// </summary>
		public sealed class RegisterredRolePermissionsViewFactory : CollectionViewFactory<RegisterredRolePermissions, RegisterredRolePermission>
		{
			internal RegisterredRolePermissionsViewFactory(RegisterredRolePermissions collection) : base(collection)
			{
			}
			
			/// <summary>
			/// Creates a read-only view of the collection enriched with some filtering criteria.
			/// </summary>
			/// <param name="filter">Selection filter to apply when creating new view.</param>
			/// <returns>A new view containing the specified filter.</returns>
			public RegisterredRolePermissions CreateFilteredView(SelectionFilter filter)
			{
				ArgumentValidator.IsNotNull("filter", filter, null);
				RegisterredRolePermissions filteredView = Collection.Repository.Factory.CreateRegisterredRolePermissions(null, true);
				if (filteredView != null)
				{
					filteredView.Init(Collection);
					
					// The filter is stored as a string in the view's custom filters, on top of the
					// settings copied from the source collection.
					filteredView.SelectionSettings.CustomFilters.Add(filter.ToString());
					filteredView.IsReadOnly = true;
				}
				return filteredView;
			}
		}

		private sealed class RegisterredRolePermissionsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<RegisterredRolePermissions>
		{
			private readonly RegisterredRolePermissions _collection;

			#region CTORs

			internal RegisterredRolePermissionsBulkLoadFactory(BulkLoadType bulkLoadType, RegisterredRolePermissions collection, DataLoadingType loadingType, DataReturnType returnType) : base(bulkLoadType, collection.Repository, ObjectDescriptors.RegisterredRolePermission, collection.SelectionSettings, loadingType, returnType)
			{
				_collection = collection;
			}

			#endregion

			#region Methods

			/// <summary>
			/// Loads all <see cref="RegisterredRolePermission"/> into memory.
			/// </summary>
			public override void Load()
			{
				LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.RegisterredRolePermission.PropertiesOwner);
			}
			
			/// <summary>
			/// Loads all <see cref="RegisterredRolePermission"/> objects into a read-only <see cref="RegisterredRolePermissions"/> collection container.
			/// </summary>
			/// <returns>A readonly <see cref="RegisterredRolePermissions"/> collection container.</returns>
			public RegisterredRolePermissions LoadToCollection()
			{
				RegisterredRolePermissions newCollection = Repository.Factory.CreateRegisterredRolePermissions(null, true);
				// Fills a new collection rather than the source collection.
				LoadBulkData(newCollection.BulkLoadingCollectionAccess, ObjectDescriptors.RegisterredRolePermission.PropertiesOwner, true);
				return newCollection;
			}
			
			#endregion
		}
	}
}
