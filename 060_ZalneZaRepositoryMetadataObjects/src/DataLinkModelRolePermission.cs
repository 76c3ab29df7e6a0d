/*
 * Models a link record that ties a role to a permission, with an optional project content
 * reference and two content-state values, plus the types that load, add, bulk-insert and snapshot
 * such records. The entity class reads and writes each value through its property descriptor. Its
 * child collection of registered role permissions is built lazily and keyed by the entity's own
 * id. Invalidation, notification and update hooks touch that collection only once it exists.
 * Setting the role through DataLinkModelRole also passes the new role id to ApplyParentChanges.
 * For bulk inserts, CreateBulk returns a builder, AddData appends rows, and AddMany executes them
 * and adopts the result rows that belong to the collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Log;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class DataLinkModelRolePermission : DataObjectBase
	{
		/// <summary>
		/// Stays null until the DataLinkModelRoleRegisterredRolePermissions getter builds it. The
		/// hooks below check for null first, so an invalidation or notification never forces the
		/// children to load.
		/// </summary>
		private DataLinkModelRegisterredRolePermissions _collRegisterredRolePermissions;

		protected internal DataLinkModelRolePermission()
		{
		}

        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        public static readonly Common.Metadata.Generated.ObjectDescriptorClasses.DataLinkModelRolePermission ObjectType = ObjectDescriptors.DataLinkModelRolePermission;

		/// <summary>
		/// The same count, 6, is passed to the base constructor of
		/// DataLinkModelRolePermissionBulkData, so the entity and a bulk row are sized for the same
		/// number of values.
		/// </summary>
		internal override int InitialCapacity
		{
			get
			{
				return 6;
			}
		}

		/// <summary>
		/// Drops the child collection reference so that the next access to
		/// DataLinkModelRoleRegisterredRolePermissions rebuilds it, then invalidates this object's
		/// own values.
		/// </summary>
		internal override void Cleanup()
		{
			_collRegisterredRolePermissions = null;

			RawData.Invalidate();
		}

		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
			if (_collRegisterredRolePermissions != null)
			{
				_collRegisterredRolePermissions.Invalidate(recursive, keepPrivateData, invalidationType);
			}
		}

		protected override void FreeChildUnchangedLazyProperties()
		{
			if (_collRegisterredRolePermissions != null)
			{
				_collRegisterredRolePermissions.UnloadLazyProperties(true);
			}
		}

		/// <summary>
		/// Forwards the insert only when the inserted object is a registered role permission and
		/// the child collection already exists. Other types, and inserts that arrive before the
		/// collection is built, are ignored.
		/// </summary>
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			var descriptor = notification.ObjectTypePacket.Unwrap();

			if (_collRegisterredRolePermissions != null && descriptor.Equals(ObjectDescriptors.DataLinkModelRegisterredRolePermission))
			{
				_collRegisterredRolePermissions.OnObjectAdded(notification);
			}

		}

		/// <summary>
		/// A bulk insert of children invalidates the loaded collection instead of adding rows one
		/// by one, so the next read reloads the members.
		/// </summary>
		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
			if (_collRegisterredRolePermissions != null && childObjectType.Equals(ObjectDescriptors.DataLinkModelRegisterredRolePermission))
			{
				_collRegisterredRolePermissions.Invalidate();
			}
		}

		/// <summary>
		/// Returns false unless the object is a registered role permission and either the
		/// collection exists or initializeCollection is true. Example: with the collection still
		/// null and initializeCollection false, nothing is loaded and the result is false. With
		/// initializeCollection true, the property getter creates the collection before Add runs.
		/// </summary>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
            var descriptor = dataObject.GetObjectType();

			bool result = false;
			if (descriptor.Equals(ObjectDescriptors.DataLinkModelRegisterredRolePermission) && (_collRegisterredRolePermissions != null || initializeCollection))
			{
				result = DataLinkModelRoleRegisterredRolePermissions.Add(dataObject);
			}
			return result;
		}

		/// <summary>
		/// An invalid object reports success without writing anything. Its own data is saved only
		/// when it is checked out or new, and a failed save returns false before any child is
		/// touched. Children are saved only if their collection was loaded.
		/// </summary>
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!UpdateData(throwException, immediateCheckin))
					{
						return false;
					}
				}

				if (_collRegisterredRolePermissions != null && !_collRegisterredRolePermissions.UpdateChilds(recursive, throwException, immediateCheckin))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// A null parent always counts as a match. Otherwise the parent's Id is compared with the
		/// IDRole value read for the given user, so only the owning role is treated as the parent.
		/// </summary>
		internal override bool IsMyParent(Contracts.DataContracts.UserDescriptor user, DataObjectBase parentObject)
		{
			if (parentObject == null)
			{
                return true;
			}
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole))
			{
				return true;
			}

			return false;
		}

		internal override void OnObjectParentChanged(Contracts.DataContracts.UserDescriptor user)
		{
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole));
		}

		/// <summary>
		/// Loads the child collection only when the bulk data has an entry for the registered role
		/// permission type. Reading the property may create the collection first.
		/// </summary>
		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
            if (bulkData.ContainsKey(DataLinkModelRegisterredRolePermission.ObjectType))
			{
				DataLinkModelRoleRegisterredRolePermissions.LoadDataFromBulk(bulkData);
			}
		}

		/// <summary>
		/// Each read creates a new history collection through the factory.
		/// </summary>
		public DataLinkModelRolePermissionHistories History
		{
			get
			{
				return Repository.Factory.CreateDataLinkModelRolePermissionHistories(Repository, this);
			}
		}

		/// <summary>
		/// The setter is internal. A public change of role goes through DataLinkModelRole, which
		/// also applies the parent change.
		/// </summary>
		public ObjectId DataLinkModelRoleID
		{
			get
			{
                return GetValue<ObjectId>(ObjectType.Properties.IDRole);
			}

			internal set
			{
                SetValue<ObjectId>(ObjectType.Properties.IDRole, value);
			}
		}

		/// <summary>
		/// The getter throws EmptyMemberPropertyException when no role id is stored, instead of
		/// returning null. The setter validates the value, stores its Id and then calls
		/// OnObjectParentChanged, because the role is what IsMyParent compares against.
		/// </summary>
		public DataLinkModelRole DataLinkModelRole
		{
			get
			{
                ObjectId masterId = GetValue<ObjectId>(ObjectType.Properties.IDRole);
				if (ObjectId.IsNullOrEmpty(masterId))
				{
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "DataLinkModelRole");
				}
				return DataLinkModelRoles.GetOrSelect(Repository, masterId);
			}

			set
			{
                ValidateObjectPropertyValue(ObjectType.Properties.IDRole, value, "IDRole");
                SetValue<ObjectId>(ObjectType.Properties.IDRole, value.Id);
				OnObjectParentChanged(CurrentUser);
			}
		}

		public ObjectId PermissionID
		{
			get
			{
                return GetValue<ObjectId>(ObjectType.Properties.IDPermission);
			}

			internal set
			{
                SetValue<ObjectId>(ObjectType.Properties.IDPermission, value);
			}
		}

		/// <summary>
		/// Resolves and assigns like DataLinkModelRole, but the setter does not call
		/// OnObjectParentChanged, since the permission plays no part in IsMyParent.
		/// </summary>
		public Permission Permission
		{
			get
			{
                ObjectId masterId = GetValue<ObjectId>(ObjectType.Properties.IDPermission);
				if (ObjectId.IsNullOrEmpty(masterId))
				{
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "Permission");
				}
				return Permissions.GetOrSelect(Repository, masterId);
			}

			set
			{
                ValidateObjectPropertyValue(ObjectType.Properties.IDPermission, value, "Permission");
                SetValue<ObjectId>(ObjectType.Properties.IDPermission, value.Id);
			}
		}

		public ObjectId ProjectContentID
		{
			get
			{
                return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent);
			}

			internal set
			{
                SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, value);
			}
		}

		/// <summary>
		/// Unlike the role and permission getters, this one has no empty-id check and passes the
		/// stored id straight to ProjectContents.GetOrSelect. The setter accepts null and stores a
		/// null id in that case.
		/// </summary>
		public ProjectContent ProjectContent
		{
			get
			{
                return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent));
			}

			set
			{
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
                ObjectId masterId = value != null ? value.Id : null;
                SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, masterId);
			}
		}

		/// <summary>
		/// Stored as an int and cast to the enum on both read and write.
		/// </summary>
		public ProjectContentState ProjectContentState
		{
			get
			{
                return (ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState);
			}

			set
			{
                ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
                SetValue(ObjectType.Properties.ProjectContentState, (int)value);
			}
		}

		public bool IsProjectContentProtected
		{
			get
			{
                return GetValue<bool>(ObjectType.Properties.IsProjectContentProtected);
			}

			set
			{
                ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
                SetValue(ObjectType.Properties.IsProjectContentProtected, value);
			}
		}

		/// <summary>
		/// Built anew on every read. Reading ProjectContent resolves the content object through
		/// GetOrSelect each time.
		/// </summary>
		internal override ContentObjectSetting ContentSetting
		{
            get
            {
                return new ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected);
            }
        }

		/// <summary>
		/// The collection is created on first access and filtered on the child's IDRolePerm
		/// property, matched against this object's id as an upper-case string. While Id is null,
		/// the factory lambda yields null instead of a collection.
		/// </summary>
		public DataLinkModelRegisterredRolePermissions DataLinkModelRoleRegisterredRolePermissions
		{
			get
			{
				return EnsureInitialized(ref _collRegisterredRolePermissions, () =>
				{
					DataLinkModelRegisterredRolePermissions collection = null;
                    if (Id != null)
					{
						collection = Repository.Factory.CreateDataLinkModelRegisterredRolePermissions(this, false);
						collection.IsPartiallyLoaded = IsPartiallyLoaded;
                        collection.Init(DataLinkModelRegisterredRolePermission.ObjectType.Properties.IDRolePerm, Id.ToString().ToUpper());
					}
					return collection;
				});
			}
		}

		/// <summary>
		/// Only the two state values get defaults, 0 and false. The three id slots are left as the
		/// list already holds them.
		/// </summary>
		internal override void InitializeDefaultValues(ArrayList data)
		{
            data[ObjectType.Properties.ProjectContentState.Index] = 0;
            data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
		}
	}

    /// <summary>
    /// Each row created by AddData gets the same parent index and parent getter as the collection
    /// and is appended to it.
    /// </summary>
    public sealed class DataLinkModelRolePermissionBulk : BulkCollection
    {
        internal DataLinkModelRolePermissionBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter)
        {
        }

        public DataLinkModelRolePermissionBulkData AddData()
        {
            var data = new DataLinkModelRolePermissionBulkData(ParentIndex, ParentGetter);
            Append(data);
            return data;
        }
    }

    public sealed class DataLinkModelRolePermissionBulkData : BulkDataBase
    {
        /// <summary>
        /// The 6 is the value count, matching InitialCapacity on the entity.
        /// </summary>
        internal DataLinkModelRolePermissionBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(6, parentIndex, parentGetter)
        {
        }

        public ObjectId DataLinkModelRoleID
        {
            get { return Data[ObjectDescriptors.DataLinkModelRolePermission.Properties.IDRole.OrdinalIndex].ToObjectId(); }
            set { Data[ObjectDescriptors.DataLinkModelRolePermission.Properties.IDRole.OrdinalIndex] = value; }
        }

        public ObjectId PermissionID
        {
            get { return Data[ObjectDescriptors.DataLinkModelRolePermission.Properties.IDPermission.OrdinalIndex].ToObjectId(); }
            set { Data[ObjectDescriptors.DataLinkModelRolePermission.Properties.IDPermission.OrdinalIndex] = value; }
        }

        public ObjectId ProjectContentID
        {
            get { return Data[ObjectDescriptors.DataLinkModelRolePermission.Properties.IDProjectContent.OrdinalIndex].ToObjectId(); }
            set { Data[ObjectDescriptors.DataLinkModelRolePermission.Properties.IDProjectContent.OrdinalIndex] = value; }
        }

        public ProjectContentState ProjectContentState
        {
            get { return (ProjectContentState)Data[ObjectDescriptors.DataLinkModelRolePermission.Properties.ProjectContentState.OrdinalIndex]; }
            set { Data[ObjectDescriptors.DataLinkModelRolePermission.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
        }

        public bool IsProjectContentProtected
        {
            get { return (bool)Data[ObjectDescriptors.DataLinkModelRolePermission.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { Data[ObjectDescriptors.DataLinkModelRolePermission.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }

        internal override ObjectDescriptor ObjectType { get { return ObjectDescriptors.DataLinkModelRolePermission; } }

        /// <summary>
        /// The literal indexes 4 and 5 must stay in step with the OrdinalIndex of
        /// ProjectContentState and IsProjectContentProtected. Otherwise these defaults would land
        /// in other properties' slots.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            Data[4] = 0;
            Data[5] = false;
        }

        /// <summary>
        /// Nested child rows are prepared only if DataLinkModelRegisterredRolePermissionBulk was
        /// read at least once on this row.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
            if (_bulkDataLinkModelRegisterredRolePermission != null)
            {
                _bulkDataLinkModelRegisterredRolePermission.PrepareBulkExecution(dataList);
            }
        }

		private DataLinkModelRegisterredRolePermissionBulk _bulkDataLinkModelRegisterredRolePermission;
		/// <summary>
		/// Created on first read with parent index 1. Its parent getter reads this row's Id when it
		/// is called rather than when the builder is created, so child rows link to whatever id the
		/// row has at that time.
		/// </summary>
		public DataLinkModelRegisterredRolePermissionBulk DataLinkModelRegisterredRolePermissionBulk
		{
			get
			{
				return _bulkDataLinkModelRegisterredRolePermission ?? (_bulkDataLinkModelRegisterredRolePermission =
					new DataLinkModelRegisterredRolePermissionBulk(1,
																	  () => Id));
			}
		}
	}

	/// <summary>
	/// Each history entry is created through the factory with the same Parent as the collection.
	/// </summary>
	public class DataLinkModelRolePermissionHistories : HistoryCollectionBase<DataLinkModelRolePermissionHistory>
	{
		protected override DataLinkModelRolePermissionHistory CreateHistory()
		{
			return Repository.Factory.CreateDataLinkModelRolePermissionHistory(Repository, Parent);
		}
	}

	/// <summary>
	/// Every getter calls OnAccess before reading the stored value. ProjectContentState is returned
	/// here as a raw int, not as the enum.
	/// </summary>
	public class DataLinkModelRolePermissionHistory : HistoryBase
	{
		internal DataLinkModelRolePermissionHistory(DataObjectBase parent) : base(parent)
		{
		}

		public ObjectId IDRole
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.DataLinkModelRolePermission.Properties.IDRole);
			}
		}

		public ObjectId IDPermission
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.DataLinkModelRolePermission.Properties.IDPermission);
			}
		}

		public ObjectId IDProjectContent
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.DataLinkModelRolePermission.Properties.IDProjectContent);
			}
		}

		public int ProjectContentState
		{
			get
			{
				OnAccess();
				return RawData.GetValue<int>(ObjectDescriptors.DataLinkModelRolePermission.Properties.ProjectContentState);
			}
		}

		public bool IsProjectContentProtected
		{
			get
			{
				OnAccess();
				return RawData.GetValue<bool>(ObjectDescriptors.DataLinkModelRolePermission.Properties.IsProjectContentProtected);
			}
		}
	}

	public class DataLinkModelRolePermissions : DataCollectionBase<DataLinkModelRolePermission>
	{
        /// <summary>
        /// A null or empty id yields null. The cache is checked first, for an object visible to the
        /// repository's user. On a miss, a fresh collection is built, initialised with the id, and
        /// asked for its single member. If the factory returns null, so does this method.
        /// </summary>
        internal static DataLinkModelRolePermission GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
            if (!ObjectId.IsNullOrEmpty(id))
            {
                DataLinkModelRolePermission dataObject;
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible<DataLinkModelRolePermission>(user, id, out dataObject, checkTypeConsistency))
                    return dataObject;

                DataLinkModelRolePermissions collection = repository.Factory.CreateDataLinkModelRolePermissions(null, true);
                if (collection != null)
                {
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
            }
            return null;
		}

		protected internal DataLinkModelRolePermissions(DataObjectBase parent) : base(parent)
		{
		}

		internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.DataLinkModelRolePermission;
		}

		/// <summary>
		/// The id is parsed from the string form of the data's id slot. An object that the factory
		/// returns as already valid is kept as is, and the incoming data is not written over it.
		/// </summary>
		internal override DataLinkModelRolePermission CreateMember(ArrayList data, DataLoadingType loadingType)
		{
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());

			DataLinkModelRolePermission collectionObject = Repository.Factory.CreateDataLinkModelRolePermission(id);
			if (collectionObject != null && !collectionObject.IsValid)
			{
				collectionObject.InitObjectData(data, loadingType);
			}
			return collectionObject;
		}

		/// <summary>
		/// Generates a new id and delegates to Add(ObjectId).
		/// </summary>
		public DataLinkModelRolePermission Add()
		{
            return Add(ObjectId.NewId());
		}

		/// <summary>
		/// A read-only collection throws. If the factory returns null or an already valid object,
		/// null is returned and nothing is added. When the parent is a DataLinkModelRole, it is
		/// assigned through the property, which also applies the parent change.
		/// </summary>
		public DataLinkModelRolePermission Add(ObjectId id)
		{
			DataLinkModelRolePermission dataObject = null;
			if (!IsReadOnly)
			{
				DataLinkModelRolePermission collectionObject = Repository.Factory.CreateDataLinkModelRolePermission(id);
				if (collectionObject != null && !collectionObject.IsValid)
				{
					collectionObject.InitNewObject();

					if (ParentObject is DataLinkModelRole)
						collectionObject.DataLinkModelRole = (DataLinkModelRole)ParentObject;

					AddMemberToCollection(collectionObject, true);
					dataObject = collectionObject;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}
			return dataObject;
		}

		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
			// Incoming messages for newly created objects in collections are ignored if the collection is read only or refresh is in progress 
			// because a newly created object is added explicitly in this case as an inital member.
			if (!IsReadOnly && !IsRefreshRequested)
			{
                // The id slot of the notification data is cast directly to ObjectId, unlike
                // CreateMember, which parses it from a string.
                ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];

				DataLinkModelRolePermission collectionObject = Repository.Factory.CreateDataLinkModelRolePermission(id);
				if (collectionObject != null && !collectionObject.IsValid)
				{
					collectionObject.InitObjectData(notification);
					AddMemberToCollection(collectionObject, true);
				}
			}
		}

		/// <summary>
		/// Each read returns a new factory bound to this collection.
		/// </summary>
		public DataLinkModelRolePermissionsViewFactory ViewFactory { get { return new DataLinkModelRolePermissionsViewFactory(this); } }

		public sealed class DataLinkModelRolePermissionsViewFactory : CollectionViewFactory<DataLinkModelRolePermissions, DataLinkModelRolePermission>
		{
			internal DataLinkModelRolePermissionsViewFactory(DataLinkModelRolePermissions collection) : base(collection)
			{
			}

			/// <summary>
			/// A null filter is rejected. The view is initialised from this collection, gets the
			/// filter's string form as an extra custom filter, and is marked read-only, so Add and
			/// AddMany on it throw.
			/// </summary>
			public DataLinkModelRolePermissions CreateFilteredView(Common.Metadata.Selection.SelectionFilter filter)
			{
				ArgumentValidator.IsNotNull("filter", filter, null);

				DataLinkModelRolePermissions view = Collection.Repository.Factory.CreateDataLinkModelRolePermissions(null, true);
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
		/// The parent getter reads ParentObject.Id when it is called, not when the builder is
		/// created.
		/// </summary>
		public DataLinkModelRolePermissionBulk CreateBulk()
		{
			return new DataLinkModelRolePermissionBulk(1, () => ParentObject.Id);
		}

		/// <summary>
		/// Executes the bulk through the repository's bulk factory, then adds as reference-loaded
		/// members only the result rows that pass BelongsToCollection. Rows written for other
		/// parents are inserted but not added here.
		/// </summary>
		public void AddMany(DataLinkModelRolePermissionBulk bulk)
		{
			if (!IsReadOnly)
			{
				var generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
				var result = generalBulk.Execute(GetObjectType());
				CreateMembers(result.Where(BelongsToCollection), DataLoadingType.Reference);
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}
		}

        /// <summary>
        /// A general load. CreateBulkForCollectionLoading differs only in passing
        /// BulkLoadType.ForLoading.
        /// </summary>
        public IBulkGeneralLoad<DataLinkModelRolePermissions> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Reference, DataReturnType returnType = DataReturnType.Standard)
        {
            return new DataLinkModelRolePermissionsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Reference, DataReturnType returnType = DataReturnType.Standard)
        {
            return new DataLinkModelRolePermissionsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

		private sealed class DataLinkModelRolePermissionsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<DataLinkModelRolePermissions>
		{
			private readonly DataLinkModelRolePermissions _collection;

            internal DataLinkModelRolePermissionsBulkLoadFactory(BulkLoadType bulkLoadType, DataLinkModelRolePermissions collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.DataLinkModelRolePermission, collection.SelectionSettings, loadingType, returnType)
            {
				_collection = collection;
            }

			/// <summary>
			/// Load fills this collection through its bulk-loading access. LoadToCollection fills a
			/// newly created collection instead and passes true as the extra argument.
			/// </summary>
			public override void Load()
			{
				LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.DataLinkModelRolePermission.PropertiesOwner);
			}

			public DataLinkModelRolePermissions LoadToCollection()
			{
				DataLinkModelRolePermissions result = Repository.Factory.CreateDataLinkModelRolePermissions(null, true);
				LoadBulkData(result.BulkLoadingCollectionAccess, ObjectDescriptors.DataLinkModelRolePermission.PropertiesOwner, true);
				return result;
			}
		}
	}
}
