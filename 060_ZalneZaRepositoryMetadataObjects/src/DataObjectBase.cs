namespace ZalneZa.Repository.Metadata.Objects
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using ZalneZa.Common;
	using ZalneZa.Repository.Common.Exceptions;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Common.Metadata.Administration;
	using ZalneZa.Repository.Common.Metadata.Selection;
	using ZalneZa.Repository.Contracts.DataContracts;
	using ZalneZa.Repository.Contracts.DataContracts.Notifications;
	using ZalneZa.Repository.Metadata.ContentPackages;
	using ZalneZa.Repository.Metadata.Objects.Bulk;

	/// <summary>
	/// The base class of every metadata object: it holds the object's raw data (<see cref="ObjectRawData"/>),
	/// reads and writes its properties for the current user and carries out the storage operations
	/// (insert, update, check-out, check-in, delete) through the repository's data access.
	/// </summary>
	public abstract class DataObjectBase
	{
		/// <summary>
		/// The system columns that follow the object's own values in a stored row (the engine's layout:
		/// StampTime, StampStatus, StampActor, StampVersion, StampComment, IsStatic, IsInitial, UcParentId).
		/// The actor's name, the recursive check-out flag and the public marker have no column of their own in that
		/// layout; their indexes point at StampComment, StampVersion and UcParentId.
		/// </summary>
		private const int StampTimeOffset = 0, StampStatusOffset = 1, StampActorOffset = 2, StampActorNameOffset = 4,
			IsStaticOffset = 5, IsInitialOffset = 6, CheckedOutRecursivelyOffset = 3, IsPublicOffset = 7;

		private ObjectRawData _rawData;

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		protected internal DataObjectBase()
		{
		}

		#endregion

		#region Abstract and overridable members

		/// <summary>
		/// Gets the type of object.
		/// </summary>
		public abstract ObjectDescriptor GetObjectType();

		/// <summary>
		/// Gets the value of the identification name of the object.
		/// </summary>
		public virtual string IdentificationName
		{
			get { return Id != null ? Id.ToString() : string.Empty; }
		}

		/// <summary>
		/// Number of the object's own values in a database row (the id included).
		/// </summary>
		internal virtual int InitialCapacity
		{
			get { return 1; }
		}

		/// <summary>
		/// Number of the object's lazy values; 0 when the type has none.
		/// </summary>
		internal virtual int InitialLazyCapacity
		{
			get { return 0; }
		}

		/// <summary>
		/// Number of custom data slots the object keeps beside its values.
		/// </summary>
		protected internal virtual int CustomDataSize
		{
			get { return 0; }
		}

		internal virtual ObjectDescriptor ObjectTypeDescriptor
		{
			get { return GetObjectType(); }
		}

		internal virtual PropertyDescriptor[] PropertyDescriptors
		{
			get { return GetObjectType().Properties.ToArray(); }
		}

		internal virtual ContentObjectSetting ContentSetting
		{
			get { return null; }
		}

		internal virtual ObjectProtocolActionType EnableProtocolling
		{
			get { return ObjectProtocolActionType.None; }
		}

		internal virtual ProtocolGroup ProtocolGroup
		{
			get { return default(ProtocolGroup); }
		}

		internal virtual bool IsFirstTimeCheckinRecursive
		{
			get { return false; }
		}

		/// <summary>
		/// Do we need unique names
		/// </summary>
		protected virtual bool MakeNameUnique
		{
			get { return false; }
		}

		internal virtual void Cleanup()
		{
		}

		internal virtual void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
		}

		protected virtual void FreeChildUnchangedLazyProperties()
		{
		}

		internal virtual void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
		}

		internal virtual void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
		}

		internal virtual bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			return false;
		}

		internal virtual void OnObjectParentChanged(UserDescriptor user)
		{
		}

		internal virtual bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			return true;
		}

		internal virtual void InitializeDefaultValues(ArrayList data)
		{
		}

		/// <summary>
		/// Sets the values a new object of the type takes beyond its generated defaults.
		/// </summary>
		internal virtual void InitializeSpecificValues(ArrayList data)
		{
		}

		/// <summary>
		/// Called once the object's data has been initialized (as new or from the repository).
		/// </summary>
		internal virtual void ExecuteOnInitialized()
		{
		}

		/// <summary>
		/// Gets the text the protocol records for an action on the object; null records none.
		/// </summary>
		internal virtual string GetObjectProtocolDescription(ObjectProtocolActionType actionType)
		{
			return null;
		}

		internal virtual void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
		}

		internal virtual bool IsVisibleToMe(UserDescriptor currentUser)
		{
			return !IsDeleted || IsCheckedout;
		}

		protected virtual void PrepareChildData(List<TypedObjectData> dataList)
		{
		}

		protected virtual void OnRefreshed()
		{
		}

		protected virtual void OnDataChanged(OperationCallType callType)
		{
		}

		internal virtual void ExecuteOnInserted()
		{
		}

		internal virtual void ExecuteOnCheckedin(ObjectStatus oldStatus)
		{
		}

		internal void ExecuteOnRefreshed()
		{
			OnRefreshed();
		}

		internal void ExecuteOnDataChanged()
		{
			OnDataChanged(OperationCallType.Explicit);
		}

		/// <summary>
		/// Takes the database's answer to a check-in into the object's data.
		/// </summary>
		internal virtual void ApplyCheckin(UserDescriptor user, OperationResult databaseResult)
		{
			var oldStatus = RawData.GetObjectStatus(true);
			RawData.Checkin(databaseResult != null ? databaseResult.DatabaseTimeStamp : DateTime.UtcNow);
			if (SetAsInitialAfterCheckin)
			{
				Repository.Data.SetObjectAsInitial(GetObjectType(), Id);
				RawData.SetStatusInitial();
				SetAsInitialAfterCheckin = false;
			}
			if (SetAsStaticAfterCheckin)
			{
				Repository.Data.SetObjectAsStatic(GetObjectType(), Id);
				RawData.SetStatusStatic();
				SetAsStaticAfterCheckin = false;
			}
			ExecuteOnCheckedin(oldStatus);
		}

		/// <summary>
		/// Whether the reference property of the object, as the user sees it, is empty (IsNull) or set (IsNotNull):
		/// the extra condition under which an object also belongs to its owner's collection.
		/// </summary>
		internal bool ExtraCollectionFilter(UserDescriptor user, PropertyDescriptor property, NullCompareLogic logic = NullCompareLogic.IsNull)
		{
			var isNull = ObjectId.IsNullOrEmpty(RawData.GetValue<ObjectId>(user, property));
			return logic == NullCompareLogic.IsNull ? isNull : !isNull;
		}

		/// <summary>
		/// Gets the usage audit of the user's metadata root (model and project usage).
		/// </summary>
		internal ZalneZa.Repository.Metadata.Audit.ApplicationUsageAudit ApplicationUsageAudit
		{
			get { return new ZalneZa.Repository.Metadata.Audit.ApplicationUsageAudit(Metadata); }
		}

		/// <summary>
		/// Gets the data kept for the user's session.
		/// </summary>
		internal UserSessionData SessionData { get { return Repository.SessionData; } }

		/// <summary>
		/// Audits the change that the coming check-in stores: an added, removed (deleted) or updated object.
		/// </summary>
		internal void AuditNonSoa(Objects.Audit.IAuditable auditable)
		{
			switch (RawData.GetObjectStatus(true))
			{
				case ObjectStatus.Inserted:
					auditable.AuditObjectAdded();
					break;
				case ObjectStatus.Deleted:
					auditable.AuditObjectRemoved();
					break;
				case ObjectStatus.Checkedout:
					auditable.AuditObjectUpdated();
					break;
			}
		}

		/// <summary>
		/// Gets or sets whether the object is marked initial (one of the defaults an initializer creates) at its next check-in.
		/// </summary>
		internal bool SetAsInitialAfterCheckin { get; set; }

		/// <summary>
		/// Gets or sets whether the object is marked static (protected from edits) at its next check-in.
		/// </summary>
		internal bool SetAsStaticAfterCheckin { get; set; }

		/// <summary>
		/// Saves the object's data (insert when new, update when checked out) and its loaded child collections.
		/// </summary>
		internal virtual bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			if (!IsValid)
				return true;
			if (IsCheckedout || IsNew)
				return UpdateData(throwException, immediateCheckin);
			return true;
		}

		internal virtual bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			return PerformUpdate(recursive, throwException, false);
		}

		#endregion

		#region Data and status

		/// <summary>
		/// Gets repository which is owner of this object.
		/// </summary>
		internal Repository Repository { get; private set; }

		/// <summary>
		/// Gets the repository metadata root of the current user.
		/// </summary>
		public IRepositoryMetadata Metadata
		{
			get { return Repository.Metadata; }
		}

		/// <summary>
		/// Gets DAO object containing raw data of this object.
		/// </summary>
		internal ObjectRawData RawData
		{
			get { return _rawData ?? (_rawData = InitialLazyCapacity > 0 ? new ObjectRawLazyData(this) : new ObjectRawData(this)); }
		}

		internal UserDescriptor CurrentUser
		{
			get { return RepositoryLibraryUserContext.GetRepositoryUser(Repository.Registration.Id); }
		}

		internal UserAuthentication Authentication
		{
			get { return Repository.Authentication; }
		}

		/// <summary>
		/// Gets the object id.
		/// </summary>
		public ObjectId Id { get; private set; }

		internal bool IsSupportingLazyLoading
		{
			get { return InitialLazyCapacity > 0; }
		}

		internal int StampActorIndex { get { return InitialCapacity + StampActorOffset; } }
		internal int StampActorNameIndex { get { return InitialCapacity + StampActorNameOffset; } }
		internal int StampTimeIndex { get { return InitialCapacity + StampTimeOffset; } }
		internal int StampStatusIndex { get { return InitialCapacity + StampStatusOffset; } }
		internal int CheckedOutRecursivelyIndex { get { return InitialCapacity + CheckedOutRecursivelyOffset; } }
		internal int IsStaticIndex { get { return InitialCapacity + IsStaticOffset; } }
		internal int IsInitialIndex { get { return InitialCapacity + IsInitialOffset; } }
		internal int IsPublicIndex { get { return InitialCapacity + IsPublicOffset; } }

		public bool IsValid { get { return !RawData.CheckStatus(RawDataStatus.Invalid); } }
		public bool IsNew { get { return RawData.CheckStatus(RawDataStatus.LocalNew); } }
		public bool IsInserted { get { return RawData.CheckStatus(RawDataStatus.Inserted); } }
		public bool IsCheckedout { get { return RawData.CheckStatus(RawDataStatus.CheckedOut); } }
		public bool IsCheckedoutRecursive { get { return RawData.CheckStatus(RawDataStatus.CheckedOutRecursively); } }
		public bool IsDeleted { get { return RawData.CheckStatus(RawDataStatus.Deleted); } }
		public bool IsStatic { get { return RawData.CheckStatus(RawDataStatus.Static); } }
		public bool IsInitial { get { return RawData.CheckStatus(RawDataStatus.Initial); } }
		public bool IsReadOnly { get { return RawData.CheckStatus(RawDataStatus.Readonly); } }
		public bool IsChanged { get { return RawData.CheckStatus(RawDataStatus.Changed); } }

		/// <summary>
		/// Checked out, and the actor who holds it is not the user working on the repository.
		/// </summary>
		public bool IsCheckedOutByOtherPerson
		{
			get
			{
				if (!IsCheckedout || string.IsNullOrEmpty(RawData.Actor))
					return false;
				var user = RepositoryLibraryUserContext.GetRepositoryUser(Repository.Registration.Id);
				return user == null || RawData.Actor != user.Name;
			}
		}

		internal bool IsPartiallyLoaded
		{
			get { return RawData.CheckStatus(RawDataStatus.PartiallyLoaded, true); }
			set { RawData.SetStatusPartiallyLoaded(value); }
		}

		/// <summary>
		/// Gets the status of the object in the repository.
		/// </summary>
		public ObjectStatus Status
		{
			get { return RawData.GetObjectStatus(); }
		}

		/// <summary>
		/// Gets the name of the user who last changed (or checked out) the object.
		/// </summary>
		public string StampActor
		{
			get { return RawData.Actor; }
		}

		public DateTime TimeStamp
		{
			get { return RawData.GetTimeStamp(CurrentUser); }
		}

		#endregion

		#region Initialization

		internal void Init(Repository repository, ObjectId id)
		{
			Repository = repository;
			Id = id;
		}

		internal void InitObjectData(ArrayList data, DataLoadingType loadingType)
		{
			RawData.InitializeFromDatabase(data, loadingType);
			ExecuteOnInitialized();
		}

		internal void InitObjectData(ArrayList data)
		{
			InitObjectData(data, DataLoadingType.Full);
		}

		/// <summary>
		/// Initializes the object from the notification of its insertion by another user: it is inserted
		/// (checked out to that user) with the notified data.
		/// </summary>
		internal void InitObjectData(ObjectInsertedNotification notification)
		{
			RawData.InitializeFromNotification(notification.UserDescriptor, notification.Data, ObjectStatus.Inserted, notification.DatabaseTimeStamp);
			ExecuteOnInitialized();
		}

		/// <summary>
		/// Initializes the object as a new one of the current user, with its default values.
		/// </summary>
		internal void InitNewObject()
		{
			RawData.InitializeAsNew(CurrentUser);
			ExecuteOnInitialized();
		}

		/// <summary>
		/// Fills a new object's row: the id and the type's default values.
		/// </summary>
		internal void InitializeValues(ArrayList data)
		{
			data[ObjectProperties.IdProperty.Index] = Id;
			InitializeDefaultValues(data);
			InitializeSpecificValues(data);
		}

		/// <summary>
		/// Gets the custom data slot that depends on a child collection; by default none.
		/// </summary>
		internal virtual int GetCustomDataIndex(ObjectDescriptor collectionDescriptor)
		{
			return ObjectRawData.CustomDataDefaultIndex;
		}

		/// <summary>
		/// Gets the custom data slot that depends on a property; by default none.
		/// </summary>
		internal virtual int GetCustomDataIndex(PropertyDescriptor property)
		{
			return ObjectRawData.CustomDataDefaultIndex;
		}

		/// <summary>
		/// Gets the values the object type derives from its data and keeps beside it (<see cref="CustomDataSize"/> slots).
		/// </summary>
		protected ICustomData CustomData
		{
			get { return RawData.GetCustomDataHandler(); }
		}

		internal ICustomDataEx CustomDataExtended
		{
			get { return RawData.GetCustomDataHandler(); }
		}

		protected T EnsureInitialized<T>(ref T field, Func<T> factory) where T : class
		{
			if (field == null)
				field = factory();
			return field;
		}

		/// <summary>
		/// Loads the object's data when it is not loaded yet.
		/// </summary>
		protected void OnAccess()
		{
			if (!IsValid)
				Refresh();
		}

		#endregion

		#region Property access

		protected object GetValue(PropertyDescriptor property)
		{
			return GetValue<object>(property);
		}

		/// <summary>
		/// Writes a value in one step, bypassing the property's setter; a null value writes defaultValue.
		/// </summary>
		protected void SetValueAtomically<T>(PropertyDescriptor property, T value, T defaultValue)
		{
			RawData.SetValue(CurrentUser, property, value == null ? defaultValue : value);
		}

		protected internal void SetValue(PropertyDescriptor property, object value)
		{
			SetValue<object>(property, value);
		}

		protected T GetValue<T>(PropertyDescriptor property)
		{
			return RawData.GetValue<T>(CurrentUser, property);
		}

		protected void SetValue<T>(PropertyDescriptor property, T value)
		{
			RawData.SetValue(CurrentUser, property, value);
		}

		/// <summary>
		/// Checks a value against its property: a required property takes no null (or empty text) and a text
		/// no longer than its maximum length.
		/// </summary>
		protected internal void ValidatePropertyValue<T>(PropertyDescriptor property, T value, string propertyName)
		{
			var text = value as string;
			if (!property.IsNullable && (value == null || (text != null && text.Length == 0)))
				throw new ArgumentNullException(propertyName);
			if (text != null && property.MaximumLength > 0 && text.Length > property.MaximumLength)
				throw new ArgumentOutOfRangeException(propertyName, text.Length, string.Format("{0} is longer than {1} characters.", propertyName, property.MaximumLength));
		}

		/// <summary>
		/// Checks every property whose value has changed since loading.
		/// </summary>
		public void Validate()
		{
			foreach (var property in PropertyDescriptors)
			{
				object previousValue;
				if (RawData.CheckValueChanged(property, out previousValue))
					ValidatePropertyValue(property, RawData.GetValue<object>(CurrentUser, property), property.Name);
			}
		}

		/// <summary>
		/// Runs the object's validation step; with includeChildren, the loaded child objects' own Validate
		/// follows through ValidateChildren.
		/// </summary>
		protected void ValidateAllPropertiesRecursively(bool includeChildren, Action validateObject)
		{
			validateObject();
			if (includeChildren)
				ValidateChildren();
		}

		/// <summary>
		/// Validates the loaded child objects; types that hold children override it.
		/// </summary>
		protected virtual void ValidateChildren()
		{
		}

		protected void ValidatePropertyValue<T>(PropertyDescriptor property, T value)
		{
			ValidatePropertyValue(property, value, property.Name);
		}

		protected void ValidatePropertyValue<T>(PropertyDescriptor property, T? value, string propertyName) where T : struct
		{
			ValidatePropertyValue<T?>(property, value, propertyName);
		}

		protected void ValidatePropertyValue<T>(PropertyDescriptor property, T? value) where T : struct
		{
			ValidatePropertyValue<T?>(property, value, property.Name);
		}

		protected void ValidateObjectPropertyValue(PropertyDescriptor property, DataObjectBase value)
		{
			ValidateObjectPropertyValue(property, value, property.Name);
		}

		/// <summary>
		/// Checks an object set as a property: required properties take no null, and the object must belong to the same repository.
		/// </summary>
		protected void ValidateObjectPropertyValue(PropertyDescriptor property, DataObjectBase value, string propertyName)
		{
			if (value == null)
			{
				if (!property.IsNullable)
					throw new ArgumentNullException(propertyName);
				return;
			}
			if (value.Repository != null && Repository != null && !ReferenceEquals(value.Repository, Repository))
				throw new ArgumentException(string.Format("{0} belongs to another repository.", propertyName), propertyName);
		}

		/// <summary>
		/// Marks the object as moved under another parent after its parent id changed; the collections
		/// holding it drop it when their owner is no longer its parent.
		/// </summary>
		protected void ApplyParentChanges(ObjectId parentId)
		{
			RawData.SetStatusParentChanged();
			RaiseCollectionChanges(CollectionChangeType.RemoveNotParent);
		}

		/// <summary>
		/// Gets or sets whether an object whose type-determining property (a folder's or report's type)
		/// changes is replaced by an instance of the class for its new type.
		/// </summary>
		public static bool RecreateTypeDeterminantInstance { get; set; } = true;

		/// <summary>
		/// Replaces the object by the instance the factory creates for it: the new instance takes over its
		/// data, its place in the repository's cache and in the collections holding it; this object is
		/// left invalid and marked recreated.
		/// </summary>
		protected T RecreateInstance<T>(Func<T> create) where T : DataObjectBase
		{
			// The factory takes a cached object of the id, so this one leaves the cache first; the new
			// instance enters it through the factory.
			Repository.Cache.RemoveObject(Id);
			var instance = create();
			instance.RawData.RestoreFromBackup(RawData.CreateBackup());
			var handler = CollectionChanges;
			if (handler != null)
				handler(CurrentUser, instance, CollectionChangeType.ReplaceObject);
			RawData.Invalidate();
			RawData.SetStatusRecreated();
			return instance;
		}

		/// <summary>
		/// Raised to the (non-temporary) collections holding the object when it is added to, removed from,
		/// replaced in or moved out of them.
		/// </summary>
		internal event CollectionChangesHandler CollectionChanges;

		internal void RaiseCollectionChanges(CollectionChangeType changeType)
		{
			var handler = CollectionChanges;
			if (handler != null)
				handler(CurrentUser, this, changeType);
		}

		/// <summary>
		/// Drops the object's loaded data (the private, checked-out data too unless keepPrivateData) and,
		/// when recursive, its children's; the data is read again on the next access. Returns false
		/// when the object holds local changes that are kept, so that a queued invalidation retries it.
		/// </summary>
		/// <summary>
		/// True while another operation holds the object's data lock; queued notifications wait for it.
		/// </summary>
		internal bool HasSyncLock
		{
			get { return RawData.HasSyncLock; }
		}

		/// <summary>
		/// Takes another client's change of the object into the loaded data.
		/// </summary>
		internal void OnObjectDataChanged(ObjectUpdatedNotification notification)
		{
			RawData.UpdateDataFromNotification(notification.Data, notification.DataLoadingType, notification.TimeStamp, true);
			if (notification.ParentChanged)
				OnObjectParentChanged(notification.UserDescriptor);
		}

		/// <summary>
		/// Takes another client's check-in, check-out, undo or (un)delete of the object into its state.
		/// </summary>
		internal void OnObjectStatusChanged(UserDescriptor user, StatusChangeOperation newStatus, bool isRecursive, OperationResult databaseResult)
		{
			switch (newStatus)
			{
				case StatusChangeOperation.Checkin:
					RawData.Checkin(databaseResult.DatabaseTimeStamp);
					break;
				case StatusChangeOperation.Checkout:
					RawData.Checkout(user, isRecursive, databaseResult.DatabaseTimeStamp);
					break;
				case StatusChangeOperation.UndoCheckout:
					RawData.UndoCheckout(databaseResult.DatabaseTimeStamp);
					break;
				case StatusChangeOperation.Delete:
				case StatusChangeOperation.Undelete:
					RawData.Delete(newStatus == StatusChangeOperation.Undelete, databaseResult.DatabaseTimeStamp);
					break;
			}
		}

		internal bool Invalidate(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
			RawData.InvalidateData(DataLoadingType.Both, true);
			if (!keepPrivateData)
				RawData.InvalidateData(DataLoadingType.Both, false);
			InvalidateCollections(recursive, keepPrivateData, invalidationType);
			return !(keepPrivateData && RawData.CheckStatus(RawDataStatus.Changed));
		}

		/// <summary>
		/// Destroys the object (deleted or no longer valid): it leaves its collections and the repository's
		/// cache, and its data is dropped.
		/// </summary>
		internal void Terminate()
		{
			RaiseCollectionChanges(CollectionChangeType.RemoveObject);
			if (Repository != null)
				Repository.Cache.RemoveObject(Id);
			Cleanup();
			RawData.Invalidate();
		}

		#endregion

		#region Storage operations

		/// <summary>
		/// Inserts a new object or updates a checked-out one in the repository.
		/// </summary>
		internal bool UpdateData(bool throwException, bool immediateCheckin)
		{
			try
			{
				var data = RawData.GetDataForUpdate();
				if (IsNew)
				{
					var result = Repository.Data.Insert(GetObjectType(), data, MakeNameUnique, immediateCheckin);
					RawData.UpdateNewObject(result);
					ExecuteOnInserted();
				}
				else
				{
					var parentChanged = RawData.CheckStatus(RawDataStatus.ParentChanged);
					var result = Repository.Data.Update(GetObjectType(), Id, data, RawData.CheckStatus(RawDataStatus.LazyDataChanged), MakeNameUnique, parentChanged);
					RawData.UpdateInsertedObject(result);
				}
				return true;
			}
			catch (Exception)
			{
				if (throwException)
					throw;
				return false;
			}
		}

		/// <summary>
		/// Saves the object.
		/// </summary>
		public bool Update(bool throwException)
		{
			return PerformUpdate(false, throwException, false);
		}

		public bool Update()
		{
			return Update(false);
		}

		/// <summary>
		/// Saves the object and its loaded child collections.
		/// </summary>
		public bool UpdateRecursive()
		{
			return PerformUpdate(true, false, false);
		}

		/// <summary>
		/// Checks the object out; a refusal throws.
		/// </summary>
		public bool Checkout()
		{
			return Checkout(true);
		}

		/// <summary>
		/// Checks the object in; a refusal throws.
		/// </summary>
		public bool Checkin()
		{
			return Checkin(true);
		}

		public bool Checkout(bool throwException)
		{
			return Checkout(false, throwException);
		}

		public bool Checkout(bool recursive, bool throwException)
		{
			return Checkout(recursive, false, throwException);
		}

		/// <summary>
		/// Checks the object and its children out; silent leaves the check-out unannounced to other clients.
		/// </summary>
		public bool CheckoutRecursive(bool silent, bool throwException)
		{
			return Checkout(true, silent, throwException);
		}

		private bool Checkout(bool recursive, bool silent, bool throwException)
		{
			return RunOperation(throwException, () =>
			{
				var results = Repository.Data.Checkout(GetObjectType(), Id, recursive, silent);
				RawData.Checkout(CurrentUser, recursive, TimeStampOf(results));
			});
		}

		public bool Checkin(bool throwException)
		{
			return Checkin(throwException, null);
		}

		public bool Checkin(bool throwException, string comment)
		{
			return Checkin(IsFirstTimeCheckinRecursive, throwException, comment);
		}

		/// <summary>
		/// Checks in the object and its checked-out children.
		/// </summary>
		public bool CheckinRecursive(bool throwException)
		{
			return Checkin(true, throwException, null);
		}

		public bool CheckinRecursive()
		{
			return Checkin(true, false, null);
		}

		private bool Checkin(bool recursive, bool throwException, string comment)
		{
			if (IsNew && !PerformUpdate(true, throwException, true))
				return false;
			if (!IsCheckedout && !IsNew)
				return true;
			return RunOperation(throwException, () =>
			{
				var results = Repository.Data.Checkin(GetObjectType(), Id, recursive, comment);
				ApplyCheckin(CurrentUser, results != null ? results.FirstOrDefault(r => r != null) : null);
			});
		}

		public bool UndoCheckout(bool throwException)
		{
			return UndoCheckout(false, throwException);
		}

		/// <summary>
		/// Undoes the check-out of the object and of its children.
		/// </summary>
		public bool UndoCheckoutRecursive()
		{
			return UndoCheckout(true, false);
		}

		private bool UndoCheckout(bool recursive, bool throwException)
		{
			return RunOperation(throwException, () =>
			{
				var results = Repository.Data.UndoCheckout(GetObjectType(), Id, recursive);
				RawData.UndoCheckout(TimeStampOf(results));
			});
		}

		public bool Delete(bool throwException)
		{
			return Delete(false, throwException);
		}

		/// <summary>
		/// Deletes the object with its children.
		/// </summary>
		public bool DeleteRecursive(bool throwException)
		{
			return Delete(true, throwException);
		}

		private bool Delete(bool recursive, bool throwException)
		{
			return RunOperation(throwException, () =>
			{
				var results = Repository.Data.Delete(GetObjectType(), Id, recursive);
				RawData.Delete(false, TimeStampOf(results));
			});
		}

		public bool Undelete(bool throwException)
		{
			return RunOperation(throwException, () =>
			{
				var results = Repository.Data.UnDelete(GetObjectType(), Id, false);
				RawData.Delete(true, TimeStampOf(results));
			});
		}

		/// <summary>
		/// Reloads the object's data from the repository (the version the object's state decides).
		/// </summary>
		public void Refresh()
		{
			var data = Repository.Data.SelectObject(GetObjectType(), Id, DataLoadingType.Full, DataReturnType.DecideByObject);
			if (data != null)
				RawData.RestoreFromData(data, DataLoadingType.Full, DataReturnType.DecideByObject, false);
		}

		/// <summary>
		/// Frees the lazy values that have not been changed, of the object and of its loaded children.
		/// </summary>
		public void UnloadLazyProperties(bool recursive)
		{
			RawData.FreeLazyProperties();
			if (recursive)
				FreeChildUnchangedLazyProperties();
		}

		private static DateTime TimeStampOf(List<OperationResult> results)
		{
			var result = results != null ? results.FirstOrDefault(r => r != null) : null;
			return result != null ? result.DatabaseTimeStamp : DateTime.UtcNow;
		}

		private static bool RunOperation(bool throwException, Action operation)
		{
			try
			{
				operation();
				return true;
			}
			catch (Exception)
			{
				if (throwException)
					throw;
				return false;
			}
		}

		#endregion
	}
}
