/*
 * Manages the collection of VisualFrameworkRegisterredRolePermission objects. It turns loaded rows
 * into members, adds new members, takes in insert notifications, builds filtered read-only views,
 * and runs bulk creation and bulk loads. GetOrSelect resolves a single object from the repository
 * cache for the repository user, or else from a fresh collection initialised for the id.
 * CreateMember, Add and OnObjectAdded take objects from Repository.Factory and initialise them
 * only if they are not yet valid. When the parent is a VisualFrameworkRolePermission, Add links
 * each new member to it through the entity's parent-changing setter.
 */
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class VisualFrameworkRegisterredRolePermissions : DataCollectionBase<VisualFrameworkRegisterredRolePermission>
	{
		/// <summary>
		/// Null or empty ids give null without touching the cache. A cache hit for the repository's
		/// registered user is returned directly. Otherwise a parentless collection is initialised
		/// with the id and GetOnlyOne supplies the result, or null comes back if the factory gives
		/// no collection.
		/// </summary>
		internal static VisualFrameworkRegisterredRolePermission GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			if (!ObjectId.IsNullOrEmpty(id))
			{
				VisualFrameworkRegisterredRolePermission obj;
				UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);					
				if (repository.Cache.GetObjectIfVisible<VisualFrameworkRegisterredRolePermission>(user, id, out obj, checkTypeConsistency))
				{
					return obj;
				}
				VisualFrameworkRegisterredRolePermissions collection = repository.Factory.CreateVisualFrameworkRegisterredRolePermissions(null, true);			
                if (collection != null)
				{
                    collection.Init(id);
					return collection.GetOnlyOne();
				}
			}
			return null;
		}

		protected internal VisualFrameworkRegisterredRolePermissions(DataObjectBase parent)
			: base(parent)
		{
		}

		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.VisualFrameworkRegisterredRolePermission;
		}

		internal override VisualFrameworkRegisterredRolePermission CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			// The Id column is read through ToString and parsed into a new ObjectId.
			ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			VisualFrameworkRegisterredRolePermission obj = this.Repository.Factory.CreateVisualFrameworkRegisterredRolePermission(id);
			// An already valid object from the factory is returned without reloading its data, and
			// a null is passed back unchanged.
			if (obj != null && !obj.IsValid)
			{
				obj.InitObjectData(data, loadingType);
			}
			return obj;
		}

		public VisualFrameworkRegisterredRolePermission Add()
		{
			return this.Add(ObjectId.NewId());
		}

		/// <summary>
		/// Throws CollectionIsReadOnlyException on read-only collections, including filtered views.
		/// Returns null and adds nothing when the factory yields null or an already valid object.
		/// </summary>
		public VisualFrameworkRegisterredRolePermission Add(ObjectId id)
		{ 
			VisualFrameworkRegisterredRolePermission obj = null;
			if (!IsReadOnly)
			{
				VisualFrameworkRegisterredRolePermission newObj = this.Repository.Factory.CreateVisualFrameworkRegisterredRolePermission(id);
				if (newObj != null && !newObj.IsValid)
				{
					newObj.InitNewObject();
					if (ParentObject is VisualFrameworkRolePermission)
					{
						// Assigning the property validates the parent, stores its Id as IDRolePerm
						// and then applies the parent change. Under other parents the link is left
						// unset here.
						newObj.VisualFrameworkRolePermission = (VisualFrameworkRolePermission)ParentObject;
					}
					AddMemberToCollection(newObj);
					obj = newObj;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}
			return obj;
		}

		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
			// Skipped while the collection is read-only or a refresh is requested.
			if (!this.IsReadOnly && !this.IsRefreshRequested)
			{
				// The notification's Id value is cast directly to ObjectId, unlike CreateMember's
				// string parse.
				ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
				VisualFrameworkRegisterredRolePermission obj = this.Repository.Factory.CreateVisualFrameworkRegisterredRolePermission(id);
				// Only an object not yet valid is initialised from the notification and added, so
				// an already valid instance is not added here.
				if (obj != null && !obj.IsValid)
				{
					obj.InitObjectData(notification);
					AddMemberToCollection(obj);
				}
			}
		}

        #region Views ----------------------------------------
		public VisualFrameworkRegisterredRolePermissionsViewFactory ViewFactory
		{
			get
			{
				// Each access builds a new view factory around this collection.
				return new VisualFrameworkRegisterredRolePermissionsViewFactory(this);
			}
		}
        #endregion

        #region Bulk Creation ----------------------------------------
		public VisualFrameworkRegisterredRolePermissionBulk CreateBulk()
		{
			// ParentObject.Id is read whenever the bulk calls the delegate, not at this point.
			return new VisualFrameworkRegisterredRolePermissionBulk(1, new System.Func<ObjectId>(() => ParentObject.Id));
		}

		public void AddMany(VisualFrameworkRegisterredRolePermissionBulk bulk)
		{
			if (!IsReadOnly)
			{
				// Rows returned by executing the bulk for this object type are filtered by
				// BelongsToCollection before they become members.
				GeneralBulk dbBulk = this.Repository.BulkFactory.FromBulkCollection(bulk);
				List<ArrayList> newObjectsData = dbBulk.Execute(GetObjectType());
				CreateMembers(newObjectsData.Where(BelongsToCollection));
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}
		}
        #endregion

        #region Bulk Load ----------------------------------------
		/// <summary>
		/// General loads either into this collection through Load or into a new one through
		/// LoadToCollection. ForLoading below uses the same factory with BulkLoadType.ForLoading,
		/// and both default to NoData and Json.
		/// </summary>
		public IBulkGeneralLoad<VisualFrameworkRegisterredRolePermissions> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.NoData, DataReturnType returnType = DataReturnType.Json)
		{
			return new VisualFrameworkRegisterredRolePermissionsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
		}

		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.NoData, DataReturnType returnType = DataReturnType.Json)
		{
			return new VisualFrameworkRegisterredRolePermissionsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}
        #endregion

        #region Views Implementations ----------------------------------------
		public sealed class VisualFrameworkRegisterredRolePermissionsViewFactory : CollectionViewFactory<VisualFrameworkRegisterredRolePermissions, VisualFrameworkRegisterredRolePermission>
		{
			internal VisualFrameworkRegisterredRolePermissionsViewFactory(VisualFrameworkRegisterredRolePermissions collection)
				: base(collection)
			{ }

			/// <summary>
			/// Null filters are rejected by ArgumentValidator. The view starts from this collection
			/// via Init, adds the filter's string form to its custom filters and is made read-only.
			/// It therefore refuses Add and AddMany and ignores insert notifications.
			/// </summary>
			public VisualFrameworkRegisterredRolePermissions CreateFilteredView(SelectionFilter filter)
			{
				ArgumentValidator.IsNotNull("filter", filter);
				VisualFrameworkRegisterredRolePermissions newObj = this.Collection.Repository.Factory.CreateVisualFrameworkRegisterredRolePermissions(null, true);
				if (newObj != null)
				{
					newObj.Init(this.Collection);
					newObj.SelectionSettings.CustomFilters.Add(filter.ToString());
					newObj.IsReadOnly = true;
				}
				return newObj;
			}
		}
        #endregion

        #region BulkLoad Implementations ----------------------------------------
		private sealed class VisualFrameworkRegisterredRolePermissionsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<VisualFrameworkRegisterredRolePermissions>
		{
			private readonly VisualFrameworkRegisterredRolePermissions _collection;
			/// <summary>
			/// The collection's repository and SelectionSettings are handed to the base here; the
			/// collection itself is kept for Load.
			/// </summary>
			internal VisualFrameworkRegisterredRolePermissionsBulkLoadFactory(BulkLoadType bulkLoadType, VisualFrameworkRegisterredRolePermissions collection, DataLoadingType loadingType, DataReturnType returnType) : base(bulkLoadType, collection.Repository, ObjectDescriptors.VisualFrameworkRegisterredRolePermission, collection.SelectionSettings, loadingType, returnType)
			{
				this._collection = collection;
			}
			public override void Load()
			{
				// Load fills the originating collection, passing false as the last argument.
				// LoadToCollection fills and returns a new parentless collection, passing true.
				this.LoadBulkData(this._collection.BulkLoadingCollectionAccess, ObjectDescriptors.VisualFrameworkRegisterredRolePermission.PropertiesOwner, false);
			}
			public VisualFrameworkRegisterredRolePermissions LoadToCollection()
			{
				VisualFrameworkRegisterredRolePermissions newCollection = this.Repository.Factory.CreateVisualFrameworkRegisterredRolePermissions(null, true);
				this.LoadBulkData(newCollection.BulkLoadingCollectionAccess, ObjectDescriptors.VisualFrameworkRegisterredRolePermission.PropertiesOwner, true);
				return newCollection;
			}
		}
        #endregion

    }
}
