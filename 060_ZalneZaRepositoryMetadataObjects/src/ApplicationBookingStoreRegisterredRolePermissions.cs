/*
 * Manages a collection of registered role-permission objects under a parent object in the
 * repository. A single object is looked up by id, first in the repository cache as seen by the
 * current repository user, then through a fresh standalone collection initialized with that id.
 * Members enter the collection three ways: Add creates a new object and links it to a parent role
 * permission, OnObjectAdded builds one from an insert notification, and AddMany runs a bulk and
 * keeps only rows that belong here. Filtered views and bulk loaders are built on top of this
 * collection and its selection settings.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	using System;
	using System.Linq;
	using System.Collections;
	using ZalneZa.Common;
	using ZalneZa.Common.Validation;
	using ZalneZa.Repository.Contracts.DataContracts;
	using ZalneZa.Repository.Contracts.DataContracts.Notifications;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Common.Metadata.Selection;
	using ZalneZa.Repository.Metadata.Objects.Bulk;
	using ZalneZa.Repository.Metadata.Objects.View;
	
	[global::System.CodeDom.Compiler.GeneratedCode("BI.Repository.Lib.Generator", "11.0.0.179")]
	public class ApplicationBookingStoreRegisterredRolePermissions : DataCollectionBase<ApplicationBookingStoreRegisterredRolePermission>
	{
		#region Internal methods
		
		/// <summary>
		/// A null or empty id returns null at once. Otherwise the cache is asked for an object
		/// visible to the repository user of this registration, and a hit is returned as is, with
		/// checkTypeConsistency passed through unchanged.
		/// </summary>
		internal static ApplicationBookingStoreRegisterredRolePermission GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			if (!ObjectId.IsNullOrEmpty(id))
			{
				ApplicationBookingStoreRegisterredRolePermission result;
				UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

				if (repository.Cache.GetObjectIfVisible(user, id, out result, checkTypeConsistency))
					return result;

				// On a cache miss a parentless collection is built just for this lookup,
				// initialized with the id, and its single member is returned through GetOnlyOne.
				// If the factory gives null, control falls through to return null.
				var collection = repository.Factory.CreateApplicationBookingStoreRegisterredRolePermissions(null, true);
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
		
		protected internal ApplicationBookingStoreRegisterredRolePermissions(DataObjectBase parent)
			: base(parent)
		{
			
		}

		#endregion
		#region Collection support
		
		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.ApplicationBookingStoreRegisterredRolePermission;
		}

		/// <summary>
		/// Builds a member from one row of loaded data; the id is read from the column at the Id
		/// property's index and converted through its string form. Only an object the factory
		/// returns as not yet valid is filled from the row, so an already valid object keeps its
		/// current data.
		/// </summary>
		internal override ApplicationBookingStoreRegisterredRolePermission CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());

			var member = Repository.Factory.CreateApplicationBookingStoreRegisterredRolePermission(id);

			if (member != null && !member.IsValid)
			{
				member.InitObjectData(data, loadingType);
			}

			return member;
		}

		#endregion

		#region Add member to collection

		/// <summary>
		/// Creates a member with a fresh id from ObjectId.NewId.
		/// </summary>
		public ApplicationBookingStoreRegisterredRolePermission Add()
		{
			return Add(ObjectId.NewId());
		}

		/// <summary>
		/// Throws CollectionIsReadOnlyException on a read-only collection. Returns null when the
		/// factory gives null or an object that is already valid, and nothing is added in those
		/// cases.
		/// </summary>
		public ApplicationBookingStoreRegisterredRolePermission Add(ObjectId id)
		{
			ApplicationBookingStoreRegisterredRolePermission member = null;

			if (!IsReadOnly)
			{
				var created = Repository.Factory.CreateApplicationBookingStoreRegisterredRolePermission(id);

				if (created != null && !created.IsValid)
				{
					created.InitNewObject();
					
					// The back reference is set only when the parent is a role permission; under
					// any other parent the new member is added without it.
					if (ParentObject is ApplicationBookingStoreRolePermission)
					{
						created.ApplicationBookingStoreRolePermission = (ApplicationBookingStoreRolePermission)ParentObject;
					}

					AddMemberToCollection(created, true);
					member = created;
				}
			}
			else
			{
				throw new Metadata.Exceptions.CollectionIsReadOnlyException(GetType(), GetObjectType());
			}

			return member;
		}

		#endregion
		
		#region Support refresh mechanism
		
		/// <summary>
		/// Handles an insert notification, doing nothing on a read-only collection or while a
		/// refresh is requested. The id slot of the notification data is cast straight to ObjectId,
		/// so it must hold one or the cast throws; a factory object that is already valid is left
		/// out.
		/// </summary>
		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
			if (!IsReadOnly && !IsRefreshRequested)
			{
				ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];

				var member = Repository.Factory.CreateApplicationBookingStoreRegisterredRolePermission(id);

				if (member != null && !member.IsValid)
				{
					member.InitObjectData(notification);

					AddMemberToCollection(member, true);
				}
			}
		}

		#endregion

		#region Collection view support

		/// <summary>
		/// Builds filtered, read-only views over the collection it was created for.
		/// </summary>
		public sealed class ApplicationBookingStoreRegisterredRolePermissionsViewFactory : CollectionViewFactory<ApplicationBookingStoreRegisterredRolePermissions, ApplicationBookingStoreRegisterredRolePermission>
		{
			internal ApplicationBookingStoreRegisterredRolePermissionsViewFactory(ApplicationBookingStoreRegisterredRolePermissions collection) : base(collection)
			{
			}

			/// <summary>
			/// A null filter fails argument validation. The view is a new standalone collection
			/// initialized from the source collection, with the filter's string form added to its
			/// custom filters, and it is marked read-only so Add and AddMany on it throw.
			/// </summary>
			public ApplicationBookingStoreRegisterredRolePermissions CreateFilteredView(SelectionFilter filter)
			{
				ArgumentValidator.IsNotNull("filter", filter);

				var view = Collection.Repository.Factory.CreateApplicationBookingStoreRegisterredRolePermissions(null, true);

				if (view != null)
				{
					view.Init(Collection);
					view.SelectionSettings.CustomFilters.Add(filter.ToString());
					view.IsReadOnly = true;
				}

				return view;
			}
		}

		/// <summary>
		/// Each read returns a new factory bound to this collection.
		/// </summary>
		public ApplicationBookingStoreRegisterredRolePermissionsViewFactory ViewFactory
		{
			get { return new ApplicationBookingStoreRegisterredRolePermissionsViewFactory(this); }
		}

		#endregion

		#region Bulk support

		/// <summary>
		/// The bulk receives the ordinal index of IDRolePerm and a delegate returning
		/// ParentObject.Id; because the delegate reads the parent id when invoked, it sees the
		/// parent at that time, not when the bulk was made.
		/// </summary>
		public ApplicationBookingStoreRegisterredRolePermissionBulk CreateBulk()
		{
			return new ApplicationBookingStoreRegisterredRolePermissionBulk(ObjectDescriptors.ApplicationBookingStoreRegisterredRolePermission.Properties.IDRolePerm.OrdinalIndex, () => ParentObject.Id);
		}

		/// <summary>
		/// Throws on a read-only collection. Otherwise the bulk is converted by the repository's
		/// bulk factory and executed for this object type, and only result rows accepted by
		/// BelongsToCollection become members, loaded as DataFromXSDs.
		/// </summary>
		public void AddMany(ApplicationBookingStoreRegisterredRolePermissionBulk bulk)
		{
			if (!IsReadOnly)
			{
				GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
				var resultSet = generalBulk.Execute(GetObjectType());

				CreateMembers(resultSet.Where(BelongsToCollection), DataLoadingType.DataFromXSDs);
			}
			else
			{
				throw new Metadata.Exceptions.CollectionIsReadOnlyException(GetType(), GetObjectType());
			}
		}

		#endregion
		#region Bulk load support

		/// <summary>
		/// Bulk loader that uses the owning collection's selection settings and either fills that
		/// collection (Load) or a new standalone one (LoadToCollection).
		/// </summary>
		private sealed class ApplicationBookingStoreRegisterredRolePermissionsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ApplicationBookingStoreRegisterredRolePermissions>
		{
			private readonly ApplicationBookingStoreRegisterredRolePermissions _collection;

			internal ApplicationBookingStoreRegisterredRolePermissionsBulkLoadFactory(BulkLoadType bulkLoadType, ApplicationBookingStoreRegisterredRolePermissions collection, DataLoadingType loadingType, DataReturnType returnType)
				: base(bulkLoadType, collection.Repository, ObjectDescriptors.ApplicationBookingStoreRegisterredRolePermission, collection.SelectionSettings, loadingType, returnType)
			{
				_collection = collection;
			}

			public override void Load()
			{
				// Fills the owning collection through its bulk-loading access; the final argument
				// is false here and true in LoadToCollection.
				LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ApplicationBookingStoreRegisterredRolePermission.PropertiesOwner, false);
			}

			public ApplicationBookingStoreRegisterredRolePermissions LoadToCollection()
			{
				// The loaded data goes into this new standalone collection, which is returned to
				// the caller.
				ApplicationBookingStoreRegisterredRolePermissions collection = Repository.Factory.CreateApplicationBookingStoreRegisterredRolePermissions(null, true);
				
				LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ApplicationBookingStoreRegisterredRolePermission.PropertiesOwner, true);

				return collection;
			}
		}

		/// <summary>
		/// Returns a General-type loader; by default it loads DataFromXSDs and returns
		/// ObjectProperties.
		/// </summary>
		public IBulkGeneralLoad<ApplicationBookingStoreRegisterredRolePermissions> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.DataFromXSDs, DataReturnType returnType = DataReturnType.ObjectProperties)
		{
			return new ApplicationBookingStoreRegisterredRolePermissionsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
		}

		/// <summary>
		/// Same loader class with BulkLoadType.ForLoading, handed out only through
		/// IBulkCollectionLoad.
		/// </summary>
		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.DataFromXSDs, DataReturnType returnType = DataReturnType.ObjectProperties)
		{
			return new ApplicationBookingStoreRegisterredRolePermissionsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}

		#endregion
	}
}
