/*
 * Manages a collection of role-authorization objects under a parent object in the repository.
 * Lookup by id checks the repository cache for the current repository user first and otherwise
 * loads through a new standalone collection initialized with that id. New members come from Add,
 * which links them to a parent role, from insert notifications in OnObjectAdded, and from AddMany,
 * which executes a bulk and keeps matching rows. View and bulk-load factories work from this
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
	public class ApplicationBookingStoreRoleAuthorizationObjects : DataCollectionBase<ApplicationBookingStoreRoleAuthorizationObject>
	{
		#region Internal methods
		
		/// <summary>
		/// Returns null for a null or empty id. Otherwise an object that the cache finds visible to
		/// the registration's repository user is returned directly, with checkTypeConsistency
		/// passed on.
		/// </summary>
		internal static ApplicationBookingStoreRoleAuthorizationObject GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			if (!ObjectId.IsNullOrEmpty(id))
			{
				ApplicationBookingStoreRoleAuthorizationObject result;
				UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

				if (repository.Cache.GetObjectIfVisible(user, id, out result, checkTypeConsistency))
					return result;

				// On a cache miss a standalone collection with no parent is created for this
				// lookup, initialized with the id, and GetOnlyOne supplies the result; a null
				// factory result leads to the final null.
				var collection = repository.Factory.CreateApplicationBookingStoreRoleAuthorizationObjects(null, true);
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
		
		protected internal ApplicationBookingStoreRoleAuthorizationObjects(DataObjectBase parent)
			: base(parent)
		{
			
		}

		#endregion
		#region Collection support
		
		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.ApplicationBookingStoreRoleAuthorizationObject;
		}

		/// <summary>
		/// Turns one loaded data row into a member, taking the id from the column at the Id
		/// property's index through its string form. Row data is applied only when the factory's
		/// object is not yet valid; a valid one keeps what it already holds.
		/// </summary>
		internal override ApplicationBookingStoreRoleAuthorizationObject CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());

			var member = Repository.Factory.CreateApplicationBookingStoreRoleAuthorizationObject(id);

			if (member != null && !member.IsValid)
			{
				member.InitObjectData(data, loadingType);
			}

			return member;
		}

		#endregion

		#region Add member to collection

		/// <summary>
		/// Adds a member under a newly generated id from ObjectId.NewId.
		/// </summary>
		public ApplicationBookingStoreRoleAuthorizationObject Add()
		{
			return Add(ObjectId.NewId());
		}

		/// <summary>
		/// A read-only collection throws CollectionIsReadOnlyException. When the factory yields
		/// null or an already valid object, nothing is added and null is returned.
		/// </summary>
		public ApplicationBookingStoreRoleAuthorizationObject Add(ObjectId id)
		{
			ApplicationBookingStoreRoleAuthorizationObject member = null;

			if (!IsReadOnly)
			{
				var created = Repository.Factory.CreateApplicationBookingStoreRoleAuthorizationObject(id);

				if (created != null && !created.IsValid)
				{
					created.InitNewObject();
					
					// The role reference is filled in only when the parent object is a role; with
					// any other parent the member is added without it.
					if (ParentObject is ApplicationBookingStoreRole)
					{
						created.ApplicationBookingStoreRole = (ApplicationBookingStoreRole)ParentObject;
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
		/// Adds a member for an insert notification unless the collection is read-only or a refresh
		/// is requested. The id slot is cast directly to ObjectId, so any other value there throws;
		/// an object that is already valid is skipped.
		/// </summary>
		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
			if (!IsReadOnly && !IsRefreshRequested)
			{
				ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];

				var member = Repository.Factory.CreateApplicationBookingStoreRoleAuthorizationObject(id);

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
		/// Creates read-only, filtered views of the collection passed to its constructor.
		/// </summary>
		public sealed class ApplicationBookingStoreRoleAuthorizationObjectsViewFactory : CollectionViewFactory<ApplicationBookingStoreRoleAuthorizationObjects, ApplicationBookingStoreRoleAuthorizationObject>
		{
			internal ApplicationBookingStoreRoleAuthorizationObjectsViewFactory(ApplicationBookingStoreRoleAuthorizationObjects collection) : base(collection)
			{
			}

			/// <summary>
			/// Fails argument validation on a null filter. The result is a new standalone
			/// collection initialized from the source, carrying the filter's string form as a
			/// custom filter, and set read-only so adding to it throws.
			/// </summary>
			public ApplicationBookingStoreRoleAuthorizationObjects CreateFilteredView(SelectionFilter filter)
			{
				ArgumentValidator.IsNotNull("filter", filter);

				var view = Collection.Repository.Factory.CreateApplicationBookingStoreRoleAuthorizationObjects(null, true);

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
		/// Returns a new view factory bound to this collection on every read.
		/// </summary>
		public ApplicationBookingStoreRoleAuthorizationObjectsViewFactory ViewFactory
		{
			get { return new ApplicationBookingStoreRoleAuthorizationObjectsViewFactory(this); }
		}

		#endregion

		#region Bulk support

		/// <summary>
		/// Passes the ordinal index of IDRole and a delegate that reads ParentObject.Id at call
		/// time, so a later change of parent is seen by the bulk.
		/// </summary>
		public ApplicationBookingStoreRoleAuthorizationObjectBulk CreateBulk()
		{
			return new ApplicationBookingStoreRoleAuthorizationObjectBulk(ObjectDescriptors.ApplicationBookingStoreRoleAuthorizationObject.Properties.IDRole.OrdinalIndex, () => ParentObject.Id);
		}

		/// <summary>
		/// Throws on a read-only collection. Otherwise the repository's bulk factory converts the
		/// bulk, it is executed for this object type, and rows for which BelongsToCollection is
		/// false are dropped before members are created as DataFromXSDs.
		/// </summary>
		public void AddMany(ApplicationBookingStoreRoleAuthorizationObjectBulk bulk)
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
		/// Bulk loader bound to this collection's selection settings; Load fills this collection
		/// and LoadToCollection fills a new standalone one.
		/// </summary>
		private sealed class ApplicationBookingStoreRoleAuthorizationObjectsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ApplicationBookingStoreRoleAuthorizationObjects>
		{
			private readonly ApplicationBookingStoreRoleAuthorizationObjects _collection;

			internal ApplicationBookingStoreRoleAuthorizationObjectsBulkLoadFactory(BulkLoadType bulkLoadType, ApplicationBookingStoreRoleAuthorizationObjects collection, DataLoadingType loadingType, DataReturnType returnType)
				: base(bulkLoadType, collection.Repository, ObjectDescriptors.ApplicationBookingStoreRoleAuthorizationObject, collection.SelectionSettings, loadingType, returnType)
			{
				_collection = collection;
			}

			public override void Load()
			{
				// Loads through this collection's bulk-loading access with false as the final
				// argument, where LoadToCollection passes true.
				LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ApplicationBookingStoreRoleAuthorizationObject.PropertiesOwner, false);
			}

			public ApplicationBookingStoreRoleAuthorizationObjects LoadToCollection()
			{
				// Data is loaded into a new standalone collection that the method returns.
				ApplicationBookingStoreRoleAuthorizationObjects collection = Repository.Factory.CreateApplicationBookingStoreRoleAuthorizationObjects(null, true);
				
				LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ApplicationBookingStoreRoleAuthorizationObject.PropertiesOwner, true);

				return collection;
			}
		}

		/// <summary>
		/// General-type loader; defaults are DataFromXSDs for loading and ObjectProperties for the
		/// return type.
		/// </summary>
		public IBulkGeneralLoad<ApplicationBookingStoreRoleAuthorizationObjects> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.DataFromXSDs, DataReturnType returnType = DataReturnType.ObjectProperties)
		{
			return new ApplicationBookingStoreRoleAuthorizationObjectsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
		}

		/// <summary>
		/// The same loader class with BulkLoadType.ForLoading, exposed as IBulkCollectionLoad.
		/// </summary>
		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.DataFromXSDs, DataReturnType returnType = DataReturnType.ObjectProperties)
		{
			return new ApplicationBookingStoreRoleAuthorizationObjectsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}

		#endregion
	}
}
