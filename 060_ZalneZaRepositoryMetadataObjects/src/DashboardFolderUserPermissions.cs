/*
 * Manages a parent's collection of dashboard-folder user permission objects. It builds members
 * from row data, adds new members, takes in insert notifications, and offers filtered read-only
 * views and bulk loading. All members come from the repository factory. A member is filled with
 * row or notification data only when the instance the factory returns is not yet valid, so an
 * instance that already holds data is never overwritten. GetOrSelect serves single lookups: it
 * tries the per-user cache first and falls back to a parentless collection initialised for that
 * one id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.Exceptions;

using ZalneZa.Common;
using ZalneZa.Common.Validation;


namespace ZalneZa.Repository.Metadata.Objects
{
	public class DashboardFolderUserPermissions : DataCollectionBase<DashboardFolderUserPermission>
	{
		/// <summary>
		/// Hides the base lookup. It returns null for a null or empty id, or when the factory
		/// yields no collection. The cache check uses the repository user for this repository's
		/// registration, so an object cached but not visible to that user is fetched again instead
		/// of returned. checkTypeConsistency is only passed through to the cache.
		/// </summary>
		internal new static DashboardFolderUserPermission GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			if (!ObjectId.IsNullOrEmpty(id))
			{
				DashboardFolderUserPermission aObject;
				UserDescriptor user=RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				if (repository.Cache.GetObjectIfVisible<DashboardFolderUserPermission>(user, id, out aObject, checkTypeConsistency))
				{
					return aObject;
				}
		
				// On a cache miss, builds a collection with no parent, restricts it to the single
				// id and returns its only member.
				DashboardFolderUserPermissions aCollection = repository.Factory.CreateDashboardFolderUserPermissions(null, true);
				if (aCollection != null)
				{
					aCollection.Init(id);
					return aCollection.GetOnlyOne();
				}
			}

			return null;
		}

		protected internal DashboardFolderUserPermissions(DataObjectBase parent)
			: base(parent)
		{
		}

		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.DashboardFolderUserPermission;
		}

		internal override DashboardFolderUserPermission CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			// Row values are positional: the Id column is found by the property index and rebuilt
			// from its string form.
			ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			DashboardFolderUserPermission aMember = this.Repository.Factory.CreateDashboardFolderUserPermission(id);

			// Call init if the object has been create from a DashboardFolderUserPermissions collection or a Pull request.
			if (aMember != null && !aMember.IsValid)
			{
				aMember.InitObjectData(data, loadingType);
			}

			return aMember;
		}

		/// <summary>
		/// Same as Add(id) with a freshly generated id.
		/// </summary>
		public DashboardFolderUserPermission Add()
		{
			return Add(ObjectId.NewId());
		}

		/// <summary>
		/// Throws when the collection is read-only. Otherwise it returns null if the factory gives
		/// null or an instance that is already valid, so adding an id that is already loaded adds
		/// nothing. The new member is linked to the parent only when the parent is a
		/// DashboardFolder.
		/// </summary>
		public DashboardFolderUserPermission Add(ObjectId id)
		{
			DashboardFolderUserPermission aMemberToAdd = null;

			if (!IsReadOnly)
			{
				DashboardFolderUserPermission aNewMember = this.Repository.Factory.CreateDashboardFolderUserPermission(id);

				// Note: Call init if the object has been create from a DashboardFolderUserPermissions collection (not from a Pull request)
				if (aNewMember != null && !aNewMember.IsValid)
				{
					aNewMember.InitNewObject();
					if (this.ParentObject is DashboardFolder)
						aNewMember.DashboardFolder = (DashboardFolder)this.ParentObject;

					this.AddMemberToCollection(aNewMember, true);
					aMemberToAdd = aNewMember;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(this.GetType(), GetObjectType());
			}

			return aMemberToAdd;
		}

		/// <summary>
		/// Ignored while the collection is read-only or a refresh is pending. Unlike CreateMember,
		/// the id is cast directly from the notification data rather than parsed from a string. A
		/// notification for an object that is already valid adds nothing.
		/// </summary>
		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
			if (!IsReadOnly && !IsRefreshRequested)
			{
				ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];

				DashboardFolderUserPermission aMemberToAdd = this.Repository.Factory.CreateDashboardFolderUserPermission(id);

				if (aMemberToAdd != null && !aMemberToAdd.IsValid)
				{
					aMemberToAdd.InitObjectData(notification);

					this.AddMemberToCollection(aMemberToAdd, true);
				}
			}
		}

		public DashboardFolderUserPermissionsViewFactory ViewFactory
		{
			get
			{
				// A new factory object is created on every read; it holds only a reference to this
				// collection.
				return new DashboardFolderUserPermissionsViewFactory(this);
			}
		}

		public DashboardFolderUserPermissionBulk CreateBulk()
		{
			return new DashboardFolderUserPermissionBulk(-1, null);
		}

		/// <summary>
		/// Runs the bulk for this object type and turns only the returned rows that pass
		/// BelongsToCollection into members, without further loading. It throws when the collection
		/// is read-only.
		/// </summary>
		public void AddMany(DashboardFolderUserPermissionBulk bulk)
		{
			if (!IsReadOnly)
			{
				GeneralBulk aBulk = this.Repository.BulkFactory.FromBulkCollection(bulk);

				List<ArrayList> data = aBulk.Execute(this.GetObjectType());

				this.CreateMembers(from d in data where BelongsToCollection(d) select d, DataLoadingType.NoLoad);
			}
			else
			{
				throw new CollectionIsReadOnlyException(this.GetType(), GetObjectType());
			}
		}

		/// <summary>
		/// Both bulk-load entry points build the same nested factory and differ only in the
		/// BulkLoadType they pass.
		/// </summary>
		public IBulkGeneralLoad<DashboardFolderUserPermissions> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.NoLoad, DataReturnType returnType = DataReturnType.Collection)
		{
			return new DashboardFolderUserPermissionsBulkLoadFactory(bulkLoadType: BulkLoadType.General, collection: this, loadingType: loadingType, returnType: returnType);
		}

		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.NoLoad, DataReturnType returnType = DataReturnType.Collection)
		{
			return new DashboardFolderUserPermissionsBulkLoadFactory(bulkLoadType: BulkLoadType.ForLoading, collection: this, loadingType: loadingType, returnType: returnType);
		}

		public sealed class DashboardFolderUserPermissionsViewFactory : CollectionViewFactory<DashboardFolderUserPermissions, DashboardFolderUserPermission>
		{
			internal DashboardFolderUserPermissionsViewFactory(DashboardFolderUserPermissions collection)
				: base(collection)
			{
			}

			/// <summary>
			/// The filter must not be null. The view starts from this collection's settings, adds
			/// the filter's string form to its custom filters and is marked read-only, so Add and
			/// AddMany on it throw. It returns null if the factory yields no collection.
			/// </summary>
			public DashboardFolderUserPermissions CreateFilteredView(SelectionFilter filter)
			{
				ArgumentValidator.IsNotNull("filter", filter);

				DashboardFolderUserPermissions view = this.Collection.Repository.Factory.CreateDashboardFolderUserPermissions(null, true);
				if (view != null)
				{
					view.Init(this.Collection);
					view.SelectionSettings.CustomFilters.Add(filter.ToString());
					view.IsReadOnly = true;
				}

				return view;
			}
		}

		private sealed class DashboardFolderUserPermissionsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<DashboardFolderUserPermissions>, IBulkGeneralLoad
		{
			/// <summary>
			/// The collection whose selection settings were handed to the base class and which Load
			/// fills.
			/// </summary>
			private readonly DashboardFolderUserPermissions _collection;

			internal DashboardFolderUserPermissionsBulkLoadFactory(BulkLoadType bulkLoadType, DashboardFolderUserPermissions collection, DataLoadingType loadingType, DataReturnType returnType)
				: base(bulkLoadType, collection.Repository, ObjectDescriptors.DashboardFolderUserPermission, collection.SelectionSettings, loadingType, returnType)
			{
				_collection = collection;
			}

			#region IBulkGeneralLoad Members

			/// <summary>
			/// Fills the collection this factory was built from, whereas LoadToCollection fills a
			/// new parentless collection and returns it; the two calls pass opposite flags to
			/// LoadBulkData.
			/// </summary>
			public override void Load()
			{
				this.LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.DashboardFolderUserPermission.PropertiesOwner, false);
			}

			#endregion

			#region IBulkGeneralLoad<DashboardFolderUserPermissions> Members

			public DashboardFolderUserPermissions LoadToCollection()
			{
				DashboardFolderUserPermissions aCollection = this.Repository.Factory.CreateDashboardFolderUserPermissions(null, true);
				this.LoadBulkData(aCollection.BulkLoadingCollectionAccess, ObjectDescriptors.DashboardFolderUserPermission.PropertiesOwner, true);

				return aCollection;
			}

			#endregion
		}
	}
}
