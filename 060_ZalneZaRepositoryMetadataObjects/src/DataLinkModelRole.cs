namespace ZalneZa.Repository.Metadata.Objects
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using ZalneZa.Common;
	using ZalneZa.Common.Extenders;
	using ZalneZa.Repository.Common.Exceptions;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Contracts.DataContracts;
	using ZalneZa.Repository.Contracts.DataContracts.Notifications;
	using ZalneZa.Repository.Metadata.Objects.Bulk;
	using ZalneZa.Repository.Resources;

	/// <summary>
	/// Defines class DataLinkModelRole
	/// </summary>
	public class DataLinkModelRole : DataObjectBase
	{
		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary> 
		protected internal DataLinkModelRole()
		{
		}

		#endregion

		#region Overridden Methods

		/// <summary>
		/// Gets the value of the identification name of the object.
		/// </summary>
		/// <value>The identification name of the object.</value>
		public override string IdentificationName
		{
			get { return GetValue<string>(ObjectType.Properties.Name); }
		}

		/// <summary>
		/// Gets the type of object.
		/// </summary>
		/// <returns>An ObjectDescriptor class that describes the type of object</returns>
		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}

		/// <summary>
		/// Initial estimated size of the collection
		/// </summary>
		internal override int InitialCapacity
		{
			get { return 8; }
		}

		/// <summary>
		/// Do we need unique names
		/// </summary>
		protected override bool MakeNameUnique
		{
			get { return true; }
		}

		/// <summary>
		/// Clean the associated object association (only for composition)
		/// </summary>
		internal override void Cleanup()
		{
			// Dropping the references forces each child collection to be rebuilt lazily on next
			// access. The raw data is also invalidated so properties reload too.
			_collRoleAuthorizationObjects = null;
			_collDataLinkModelRoleSettings = null;
			_collRolePermissions = null;
			RawData.Invalidate();
		}

		#endregion

		#region IBusinessObject Methods

		/// <summary>
		/// Delete the collection or its elements
		/// </summary>
		/// <param name="recursive">If true the sub collections are refreshed</param>
		/// <param name="keepPrivateData">Indicates to keepPrivateData private data</param>
		/// <param name="invalidationType">The invalidation type.</param>  
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
			if (_collRoleAuthorizationObjects != null)
				_collRoleAuthorizationObjects.Invalidate(recursive, keepPrivateData, invalidationType);
			if (_collDataLinkModelRoleSettings != null)
				_collDataLinkModelRoleSettings.Invalidate(recursive, keepPrivateData, invalidationType);
			if (_collRolePermissions != null)
				_collRolePermissions.Invalidate(recursive, keepPrivateData, invalidationType);
		}

		/// <summary>
		/// Free all the lazy propeties not changed of sub collections
		/// </summary>
		protected override void FreeChildUnchangedLazyProperties()
		{
			if (_collRoleAuthorizationObjects != null)
				_collRoleAuthorizationObjects.UnloadLazyProperties(true);
			if (_collDataLinkModelRoleSettings != null)
				_collDataLinkModelRoleSettings.UnloadLazyProperties(true);
			if (_collRolePermissions != null)
				_collRolePermissions.UnloadLazyProperties(true);
		}

		#endregion

		#region IBusinessComponent Members

		/// <summary>
		/// Called when [object added] into another component
		/// </summary>
		/// <param name="notification">The notification.</param>
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			ObjectDescriptor type = notification.ObjectTypePacket.Unwrap();
			// Notifications are forwarded only to collections that are already loaded. An unloaded
			// collection will read the new child from the store when it is first accessed.
			if (_collRoleAuthorizationObjects != null && type.Equals(ObjectDescriptors.DataLinkModelRoleAuthorizationObject))
			{
				_collRoleAuthorizationObjects.OnObjectAdded(notification);
				return;
			}
			if (_collDataLinkModelRoleSettings != null && type.Equals(ObjectDescriptors.DataLinkModelRoleSetting))
			{
				_collDataLinkModelRoleSettings.OnObjectAdded(notification);
				return;
			}
			if (_collRolePermissions != null && type.Equals(ObjectDescriptors.DataLinkModelRolePermission))
			{
				_collRolePermissions.OnObjectAdded(notification);
				return;
			}
		}

		/// <summary>
		/// Called when a child objects are added in bulk.
		/// </summary>
		/// <param name="childObjectType">Type of the child object.</param>
		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
			if (_collRoleAuthorizationObjects != null && childObjectType.Equals(ObjectDescriptors.DataLinkModelRoleAuthorizationObject))
			{
				// After a bulk insert the loaded collection is marked stale instead of patched
				// item by item, so it reloads on next access.
				_collRoleAuthorizationObjects.Invalidate(false, true);
				return;
			}

			if (_collDataLinkModelRoleSettings != null && childObjectType.Equals(ObjectDescriptors.DataLinkModelRoleSetting))
			{
				_collDataLinkModelRoleSettings.Invalidate(false, true);
				return;
			}

			if (_collRolePermissions != null && childObjectType.Equals(ObjectDescriptors.DataLinkModelRolePermission))
			{
				_collRolePermissions.Invalidate(false, true);
				return;
			}
		}

		/// <summary>
		/// Gives a chance to add the new object to my collections
		/// </summary>
		/// <param name="dataObject">the new object</param>
		/// <param name="initializeCollection">indicate that the part_of collection has to initialize</param>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			ObjectDescriptor type = dataObject.GetObjectType();
			if (type.Equals(ObjectDescriptors.DataLinkModelRoleAuthorizationObject))
				return (_collRoleAuthorizationObjects != null || initializeCollection) && DataLinkModelRoleAuthorizationObjects.Add(dataObject);
			if (type.Equals(ObjectDescriptors.DataLinkModelRoleSetting))
				return (_collDataLinkModelRoleSettings != null || initializeCollection) && DataLinkModelRoleSettings.Add(dataObject);
			if (type.Equals(ObjectDescriptors.DataLinkModelRolePermission))
				return (_collRolePermissions != null || initializeCollection) && DataLinkModelRolePermissions.Add(dataObject);

			return false;
		}

		/// <summary>
		/// Actually update the object (executes a single Stored Procedure call)
		/// </summary>
		/// <param name="recursive">true if also performs a recursive update</param>
		/// <param name="throwException">if true throws an exception</param>
		/// <param name="immediateCheckin">To checkin immediatly</param>
		/// <returns>True if the objec is updated</returns>
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			// An invalid object is skipped and still reports success, so callers can't tell a
			// skipped save from a completed one.
			if (IsValid)
			{
				//only to be done if the data needs to be updated
				if (IsCheckedout || IsNew)
				{
					//update the data
					if (!UpdateData(throwException, immediateCheckin))
						return false;
				}

				// Authorization objects and permissions are saved whenever they are loaded, even
				// when recursive is false; only the settings collection waits for a recursive
				// update.
				if ((_collRoleAuthorizationObjects != null && !_collRoleAuthorizationObjects.UpdateChilds(recursive, throwException, immediateCheckin)))
					return false;

				if (recursive && _collDataLinkModelRoleSettings != null && !_collDataLinkModelRoleSettings.UpdateChilds(recursive, throwException, immediateCheckin))
					return false;

				if ((_collRolePermissions != null && !_collRolePermissions.UpdateChilds(recursive, throwException, immediateCheckin)))
					return false;
			}

			return true;
		}

		/// <summary>
		/// Determines whether the parent object is correct 
		/// </summary>
		/// <param name="user">The user.</param>
		/// <param name="parentObject">The parent object.</param>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			// Return true if its a root or if correct parent
			if (parentObject == null)
				return true;
			// The parent is identified by the IDProjectOrModel column. A null parent counts as a
			// match, so root lookups always succeed.
			if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectOrModel))
				return true;

			return false;
		}

		/// <summary>
		/// Called when the parent object ID is changed.
		/// </summary>
		/// <param name="user">The user.</param>
		/// <seealso cref="SetParentId(ZalneZa.Repository.Metadata.Objects.DataObjectBase,ZalneZa.Repository.Contracts.DataContracts.UserDescriptor)"/>
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectOrModel));
		}

		#endregion

		#region IBulkLoader Members

		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
			// Reading the collection property here creates it on demand, so bulk data can populate
			// collections that have not been accessed yet.
			if (bulkData.ContainsKey(DataLinkModelRoleAuthorizationObject.ObjectType))
				DataLinkModelRoleAuthorizationObjects.LoadDataFromBulk(bulkData);
			if (bulkData.ContainsKey(DataLinkModelRoleSetting.ObjectType))
				DataLinkModelRoleSettings.LoadDataFromBulk(bulkData);
			if (bulkData.ContainsKey(DataLinkModelRolePermission.ObjectType))
				DataLinkModelRolePermissions.LoadDataFromBulk(bulkData);
		}

		#endregion

		#region Custom initialization

		/// <summary>
		/// Initializes the initial default values.
		/// </summary>
		/// <remarks>It also performs some initial calculations and adapt the values when public properties are set instead of raw data.</remarks>
		/// <param name="data">The data.</param>
		internal override void InitializeDefaultValues(ArrayList data)
		{
			// Name starts empty rather than null, and the role starts unprotected with content
			// state 0.
			data[ObjectType.Properties.Name.Index] = string.Empty;
			data[ObjectType.Properties.ProjectContentState.Index] = 0;
			data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
		}

		#endregion

		#region Public properties

		/// <summary>
		/// The Histories
		/// </summary>
		/// <remarks>
		/// This method is used to avoid unnecesary roundtrips.
		/// </remarks>
		public DataLinkModelRoleHistories History
		{
			// A new history collection is created on every access; nothing is cached.
			get { return Repository.Factory.CreateDataLinkModelRoleHistories(Repository, this); }
		}

		/// <summary>
		/// Gets or sets the value of the DataLinkModelID property
		/// </summary>
		/// <value>A System.Guid representing the DataLinkModelID property value</value>
		/// <exception cref="ValueException"> is thrown when the value being set violates business rules for the property or when the new value to be set is a null reference</exception>
		public ObjectId DataLinkModelID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel); }
			internal set { SetValue(ObjectType.Properties.IDProjectOrModel, value); }
		}

		/// <summary>
		/// Gets or sets the value of the DataLinkModel property
		/// </summary>
		/// <value>A DataLinkModel representing the DataLinkModel property value</value>
		/// <exception cref="EmptyMemberPropertyException"> is thrown when the value being get is null or empty</exception>
		/// <exception cref="ValueException"> is thrown when the value being set violates business rules for the property or when the new value to be set is a null reference</exception>
		public DataLinkModel DataLinkModel
		{
			get
			{
				ObjectId oid = GetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel);
				// Unlike ProjectContent, this getter throws when the parent id is missing instead
				// of looking up a null id.
				if (ObjectId.IsNullOrEmpty(oid)) throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "DataLinkModel");
				return DataLinkModels.GetOrSelect(Repository, oid);
			}
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDProjectOrModel, value, "DataLinkModel");
				// The parent must be re-applied after the id changes, so the role is moved into
				// the new model's collections.
				SetValue(ObjectType.Properties.IDProjectOrModel, value.Id);
				OnObjectParentChanged(CurrentUser);
			}
		}

		/// <summary>
		/// Gets or sets the value of the Name property
		/// </summary>
		/// <value>A System.String representing the Name property value</value>
		/// <exception cref="ValueException"> is thrown when the value being set violates business rules for the property or when the new value to be set is a null reference</exception>
		public string Name
		{
			get { return GetValue<string>(ObjectType.Properties.Name); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
				SetValue(ObjectType.Properties.Name, value);
			}
		}

		/// <summary>
		/// Gets or sets the value of the Description property
		/// </summary>
		/// <value>A System.String representing the Description property value</value>
		/// <exception cref="ValueException"> is thrown when the value being set violates business rules for the property or when the new value to be set is a null reference</exception>
		public string Description
		{
			get { return GetValue<string>(ObjectType.Properties.Description); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
				SetValue(ObjectType.Properties.Description, value);
			}
		}

		/// <summary>
		/// Gets or sets the value of the ChildOrder property
		/// </summary>
		/// <value>A System.Nullable`1[System.Double] representing the ChildOrder property value</value>
		/// <exception cref="ValueException"> is thrown when the value being set violates business rules for the property or when the new value to be set is a null reference</exception>
		public double? ChildOrder
		{
			get { return GetValue<double?>(ObjectType.Properties.ChildOrder); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.ChildOrder, value, "ChildOrder");
				SetValue(ObjectType.Properties.ChildOrder, value);
			}
		}

		/// <summary>
		/// Gets or sets the value of the ProjectContentID property
		/// </summary>
		/// <value>A System.Guid representing the ProjectContentID property value</value>
		/// <exception cref="ValueException"> is thrown when the value being set violates business rules for the property or when the new value to be set is a null reference</exception>
		public ObjectId ProjectContentID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent); }
			internal set { SetValue(ObjectType.Properties.IDProjectContent, value); }
		}

		/// <summary>
		/// Gets or sets the value of the ProjectContent property
		/// </summary>
		/// <value>A ProjectContent representing the ProjectContent property value</value>
		/// <exception cref="ValueException"> is thrown when the value being set violates business rules for the property or when the new value to be set is a null reference</exception>
		public ProjectContent ProjectContent
		{
			get { return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent)); }
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
				// Setting null clears the project content link.
				ObjectId oid = (value != null ? value.Id : null);
				SetValue(ObjectType.Properties.IDProjectContent, oid);
			}
		}

		/// <summary>
		/// Gets or sets the value of the ProjectContentState property
		/// </summary>
		/// <value>A ZalneZa.Repository.Metadata.Objects.ProjectContentState representing the ProjectContentState property value</value>
		/// <exception cref="ValueException"> is thrown when the value being set violates business rules for the property or when the new value to be set is a null reference</exception>
		public ProjectContentState ProjectContentState
		{
			get { return (ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
				SetValue(ObjectType.Properties.ProjectContentState, (int)value);
			}
		}

		/// <summary>
		/// Gets or sets the value of the IsProjectContentProtected property
		/// </summary>
		/// <value>A System.Boolean representing the IsProjectContentProtected property value</value>
		/// <exception cref="ValueException"> is thrown when the value being set violates business rules for the property or when the new value to be set is a null reference</exception>
		public bool IsProjectContentProtected
		{
			get { return GetValue<bool>(ObjectType.Properties.IsProjectContentProtected); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
				SetValue(ObjectType.Properties.IsProjectContentProtected, value);
			}
		}

		/// <summary>
		/// Gets the content setting.
		/// </summary>
		/// <value>The content setting.</value>
		internal override ContentPackages.ContentObjectSetting ContentSetting
		{
			// A new snapshot is built on every read, so later property changes are not reflected
			// in an earlier instance.
			get { return new ContentPackages.ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected); }
		}

		/// <summary>
		/// Gets a collection in 1 to Many relationship.
		/// </summary>
		/// <value>A ZalneZa.Repository.Metadata.Objects.DataLinkModelRoleAuthorizationObjects wich references the DataLinkModelRoleAuthorizationObjects.</value>
		public DataLinkModelRoleAuthorizationObjects DataLinkModelRoleAuthorizationObjects
		{
			get
			{
				// Created lazily on first access. While the role has no Id the factory returns
				// null and nothing is cached, so a later access after the Id is assigned builds
				// the collection.
				return this.EnsureInitialized(ref _collRoleAuthorizationObjects, () =>
				{
					DataLinkModelRoleAuthorizationObjects coll = null;
						
					if (Id != null)
					{
						coll = Repository.Factory.CreateDataLinkModelRoleAuthorizationObjects(this, false);
						coll.IsPartiallyLoaded = IsPartiallyLoaded;
						// Children are filtered by their IDRole column against the upper-cased Id
						// string, so the key format must match how the role Id is stored.
						coll.Init(DataLinkModelRoleAuthorizationObject.ObjectType.Properties.IDRole, Id.ToString().ToUpper());
				}

				return coll;
				}
				);
			}
		}

		/// <summary>
		/// Gets a collection in 1 to Many relationship.
		/// </summary>
		/// <value>A ZalneZa.Repository.Metadata.Objects.DataLinkModelRoleSettings wich references the DataLinkModelRoleSettings.</value>
		public DataLinkModelRoleSettings DataLinkModelRoleSettings
		{
			get
			{
				return this.EnsureInitialized(ref _collDataLinkModelRoleSettings, () =>
				{
					DataLinkModelRoleSettings coll = null;
						
					if (Id != null)
					{
						coll = Repository.Factory.CreateDataLinkModelRoleSettings(this, false);
						coll.IsPartiallyLoaded = IsPartiallyLoaded;
						// Same lazy, Id-keyed initialization as the authorization objects: no
						// collection exists until the role has an Id.
						coll.Init(DataLinkModelRoleSetting.ObjectType.Properties.IDRole, Id.ToString().ToUpper());
				}

				return coll;
				}
				);
			}
		}

		/// <summary>
		/// Gets a collection in 1 to Many relationship.
		/// </summary>
		/// <value>A ZalneZa.Repository.Metadata.Objects.DataLinkModelRolePermissions wich references the DataLinkModelRolePermissions.</value>
		public DataLinkModelRolePermissions DataLinkModelRolePermissions
		{
			get
			{
				return this.EnsureInitialized(ref _collRolePermissions, () =>
				{
					DataLinkModelRolePermissions coll = null;
						
					if (Id != null)
					{
						coll = Repository.Factory.CreateDataLinkModelRolePermissions(this, false);
						coll.IsPartiallyLoaded = IsPartiallyLoaded;
						// Same lazy, Id-keyed initialization as the authorization objects: no
						// collection exists until the role has an Id.
						coll.Init(DataLinkModelRolePermission.ObjectType.Properties.IDRole, Id.ToString().ToUpper());
				}

				return coll;
				}
				);
			}
		}

		#endregion

		#region Public Fields

		/// <summary>
		/// Provides a connection between DataLinkModelRole and the generic class ObjectDescriptor
		/// </summary>
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.DataLinkModelRole ObjectType = ObjectDescriptors.DataLinkModelRole;

		#endregion

		#region Private Fields

		/// <summary>
		/// Private variable to hold the collection
		/// </summary>          
		private DataLinkModelRoleAuthorizationObjects _collRoleAuthorizationObjects;
		/// <summary>
		/// Private variable to hold the collection
		/// </summary>          
		private DataLinkModelRoleSettings _collDataLinkModelRoleSettings;
		/// <summary>
		/// Private variable to hold the collection
		/// </summary>          
		private DataLinkModelRolePermissions _collRolePermissions;

		#endregion
	}
}
