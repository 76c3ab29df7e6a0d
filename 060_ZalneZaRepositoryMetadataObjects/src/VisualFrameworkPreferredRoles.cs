/*
 * Manages the collection of VisualFrameworkPreferredRole objects. It turns loaded rows into
 * members, adds new members, takes in insert notifications, builds filtered read-only views, and
 * runs bulk creation and bulk loads. GetOrSelect resolves a single object from the repository
 * cache for the repository user, or else from a fresh collection initialised for the id.
 * CreateMember, Add and OnObjectAdded all take objects from Repository.Factory and initialise them
 * only when the factory returns one that is not yet valid. IsReadOnly gates Add, AddMany and
 * notification handling, and filtered views set it.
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
	public class VisualFrameworkPreferredRoles : DataCollectionBase<VisualFrameworkPreferredRole>
	{
		/// <summary>
		/// Returns null for a null or empty id. Otherwise it asks the cache for an object visible
		/// to the user bound to this repository's registration, passing checkTypeConsistency
		/// through. On a miss, a parentless collection from the factory is initialised with the id
		/// and its GetOnlyOne result is returned. Null also comes back if the factory gives no
		/// collection.
		/// </summary>
		internal static VisualFrameworkPreferredRole GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			if (!ObjectId.IsNullOrEmpty(id))
			{
				VisualFrameworkPreferredRole obj;
				UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);					
				if (repository.Cache.GetObjectIfVisible<VisualFrameworkPreferredRole>(user, id, out obj, checkTypeConsistency))
				{
					return obj;
				}
				VisualFrameworkPreferredRoles collection = repository.Factory.CreateVisualFrameworkPreferredRoles(null, true);			
                if (collection != null)
				{
                    collection.Init(id);
					return collection.GetOnlyOne();
				}
			}
			return null;
		}

		protected internal VisualFrameworkPreferredRoles(DataObjectBase parent)
			: base(parent)
		{
		}

		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.VisualFrameworkPreferredRole;
		}

		internal override VisualFrameworkPreferredRole CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			// The id is rebuilt from the string form of the row's Id column, unlike OnObjectAdded,
			// which casts its value straight to ObjectId.
			ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			VisualFrameworkPreferredRole obj = this.Repository.Factory.CreateVisualFrameworkPreferredRole(id);
			// An object the factory returns already valid keeps its current data and is returned
			// as is. A null from the factory is returned as null.
			if (obj != null && !obj.IsValid)
			{
				obj.InitObjectData(data, loadingType);
			}
			return obj;
		}

		public VisualFrameworkPreferredRole Add()
		{
			return this.Add(ObjectId.NewId());
		}

		/// <summary>
		/// Throws CollectionIsReadOnlyException on a read-only collection, such as a filtered view.
		/// Returns null, and adds nothing, when the factory yields null or an object that is
		/// already valid.
		/// </summary>
		public VisualFrameworkPreferredRole Add(ObjectId id)
		{ 
			VisualFrameworkPreferredRole obj = null;
			if (!IsReadOnly)
			{
				VisualFrameworkPreferredRole newObj = this.Repository.Factory.CreateVisualFrameworkPreferredRole(id);
				if (newObj != null && !newObj.IsValid)
				{
					newObj.InitNewObject();
					// Under any other parent, the new object's VisualFramework is not assigned
					// here.
					if (ParentObject is VisualFramework)
					{
						newObj.VisualFramework = (VisualFramework)ParentObject;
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
			// Notifications are ignored on read-only collections and while a refresh is requested.
			if (!this.IsReadOnly && !this.IsRefreshRequested)
			{
				ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
				VisualFrameworkPreferredRole obj = this.Repository.Factory.CreateVisualFrameworkPreferredRole(id);
				// An object that is already valid is neither initialised from the notification nor
				// added, so only objects not yet valid become new members.
				if (obj != null && !obj.IsValid)
				{
					obj.InitObjectData(notification);
					AddMemberToCollection(obj);
				}
			}
		}

        #region Views ----------------------------------------
		public VisualFrameworkPreferredRolesViewFactory ViewFactory
		{
			get
			{
				// A new view factory, bound to this collection, is built on every access.
				return new VisualFrameworkPreferredRolesViewFactory(this);
			}
		}
        #endregion

        #region Bulk Creation ----------------------------------------
		public VisualFrameworkPreferredRoleBulk CreateBulk()
		{
			// The lambda reads ParentObject.Id each time the bulk invokes it, not when the bulk is
			// created.
			return new VisualFrameworkPreferredRoleBulk(2, new System.Func<ObjectId>(() => ParentObject.Id));
		}

		public void AddMany(VisualFrameworkPreferredRoleBulk bulk)
		{
			if (!IsReadOnly)
			{
				// The bulk is converted to a GeneralBulk and executed for this object type.
				// Returned rows that fail BelongsToCollection are dropped before CreateMembers.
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
		/// Both loaders use the same factory type and this collection's SelectionSettings, and
		/// differ only in BulkLoadType: General here, ForLoading below. By default they load NoData
		/// with a Json return.
		/// </summary>
		public IBulkGeneralLoad<VisualFrameworkPreferredRoles> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.NoData, DataReturnType returnType = DataReturnType.Json)
		{
			return new VisualFrameworkPreferredRolesBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
		}

		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.NoData, DataReturnType returnType = DataReturnType.Json)
		{
			return new VisualFrameworkPreferredRolesBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}
        #endregion

        #region Views Implementations ----------------------------------------
		public sealed class VisualFrameworkPreferredRolesViewFactory : CollectionViewFactory<VisualFrameworkPreferredRoles, VisualFrameworkPreferredRole>
		{
			internal VisualFrameworkPreferredRolesViewFactory(VisualFrameworkPreferredRoles collection)
				: base(collection)
			{ }

			/// <summary>
			/// A null filter is rejected by ArgumentValidator. The view is a new collection
			/// initialised from this one, with the filter's string form added to its custom
			/// filters. It is then set read-only, so Add and AddMany on it throw and OnObjectAdded
			/// ignores notifications for it. Returns null if the factory yields no collection.
			/// </summary>
			public VisualFrameworkPreferredRoles CreateFilteredView(SelectionFilter filter)
			{
				ArgumentValidator.IsNotNull("filter", filter);
				VisualFrameworkPreferredRoles newObj = this.Collection.Repository.Factory.CreateVisualFrameworkPreferredRoles(null, true);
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
		private sealed class VisualFrameworkPreferredRolesBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<VisualFrameworkPreferredRoles>
		{
			private readonly VisualFrameworkPreferredRoles _collection;
			/// <summary>
			/// Keeps the source collection for Load. The base receives its repository and
			/// SelectionSettings at construction.
			/// </summary>
			internal VisualFrameworkPreferredRolesBulkLoadFactory(BulkLoadType bulkLoadType, VisualFrameworkPreferredRoles collection, DataLoadingType loadingType, DataReturnType returnType) : base(bulkLoadType, collection.Repository, ObjectDescriptors.VisualFrameworkPreferredRole, collection.SelectionSettings, loadingType, returnType)
			{
				this._collection = collection;
			}
			public override void Load()
			{
				// Load fills the source collection, passing false. LoadToCollection instead fills
				// a new parentless collection, passing true, and returns it.
				this.LoadBulkData(this._collection.BulkLoadingCollectionAccess, ObjectDescriptors.VisualFrameworkPreferredRole.PropertiesOwner, false);
			}
			public VisualFrameworkPreferredRoles LoadToCollection()
			{
				VisualFrameworkPreferredRoles newCollection = this.Repository.Factory.CreateVisualFrameworkPreferredRoles(null, true);
				this.LoadBulkData(newCollection.BulkLoadingCollectionAccess, ObjectDescriptors.VisualFrameworkPreferredRole.PropertiesOwner, true);
				return newCollection;
			}
		}
        #endregion

    }
}
