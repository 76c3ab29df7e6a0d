namespace ZalneZa.Repository.Metadata.Objects
{
	using System;
	using System.Linq;
	using System.Collections;
	using System.Collections.Generic;
	using ZalneZa.Common;
	using ZalneZa.Common.Security;
	using ZalneZa.Repository.Common;
    using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Common.Metadata.Administration;
	using ZalneZa.Repository.Common.Metadata.Selection;
	using ZalneZa.Repository.Contracts.DataContracts;
	using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata.Administration;
	using ZalneZa.Repository.Metadata.Exceptions;
	using ZalneZa.Repository.Metadata.Objects.Audit;
	using ZalneZa.Repository.Metadata.Objects.View;
	using ZalneZa.Repository.Metadata.Sso;
    using ZalneZa.Repository.Resources;

	/// <summary>
	/// SsoCustomUser object.
	/// </summary>
	public class SsoCustomUser: DataObjectBase, ISsoMemberAudit
    {
		#region extra properties

		public ValidityDate ValidityDate
		{
			get
			{
				// The date object is rebuilt from the serialised Validity string on every read, so
				// changes to the returned instance are not stored until it is assigned back.
				return ValidityDate.Deserialize(Validity);
			}
			set
			{
				// A null value throws, so Validity cannot be cleared through this property.
				if (value == null)
					throw new System.ArgumentNullException();
				Validity = value.Serialize();
			}
		}


		#endregion

		#region internal methods

		/// <summary>
		/// This method will be called after object will be inserted and committed on server.
		/// </summary>
		internal override void ExecuteOnInserted()
		{
			// The indexer is switched to non-throwing for the lookup so that a missing default
			// group yields null rather than an exception. The caller's setting is restored
			// afterwards.
			var firstChance = Repository.IndexerThrowsException;
			Repository.IndexerThrowsException = false;
			// Every newly inserted user is added to the all-SSO-users group, when that group
			// exists.
			var everyUserGroup = ((FilteredCollection<ObjectId, SsoManualGroup>)Repository.ManualGroups)[DefaultSsoObjectID.SsoGroup.EverySSOUser];
			if (everyUserGroup != null)
			{
				var everyUser = SsoCustomUserManualGroups.Add();
				everyUser.SsoManualGroup = everyUserGroup;
				// The membership is marked to become static after check-in.
				everyUser.SetAsStaticAfterCheckin = true;
				everyUser.Update();
			}
			// This is not in a finally block, so an exception thrown above leaves the flag set to
			// false.
			Repository.IndexerThrowsException = firstChance;
			base.ExecuteOnInserted();
		}

		/// <summary>
		/// After-checkin actions.
		/// </summary>
		/// <param name="oldStatus">The status of the object before check-in.</param>
		internal override void ExecuteOnCheckedin(ObjectStatus oldStatus)
		{
			// The transfer to an authorization object runs only on the first check-in after an
			// insert, and is skipped for synchronous calls.
			if (OperationCallMode.Current != OperationCallType.Sync && oldStatus == ObjectStatus.Inserted)
			{
				Metadata.Administration.TransferSsoMemberAuthenticationObjectToAuthorizationObject(Identifier, ObjectType);
			}
			base.ExecuteOnCheckedin(oldStatus);
		}

		/// <summary>
		/// Initializes the default values of a new object.
		/// </summary>
		/// <param name="data">The raw data of the object.</param>
		internal override void InitializeDefaultValues(ArrayList data)
		{
			// New users start with an empty name and identifier and an enabled account.
			data[ObjectType.Properties.Name.Index] = string.Empty;
			data[ObjectType.Properties.Identifier.Index] = string.Empty;
			data[ObjectType.Properties.AccountDisabled.Index] = false;
		}

		#endregion

		#region protocol functionality

		/// <summary>
		/// Gets the protocol information.
		/// </summary>
		internal override ObjectProtocolActionType EnableProtocolling
		{
			get
			{
				// Every action on this type is logged in the protocol, under the Security group.
				return ObjectProtocolActionType.All;
			}
		}

		/// <summary>
		/// Gets the protocol group.
		/// </summary>
		internal override Common.Metadata.Administration.ProtocolGroup ProtocolGroup
		{
			get
			{
				return Common.Metadata.Administration.ProtocolGroup.Security;
			}
		}

		#endregion

		#region audit

		AuthenticationSystem ISsoMemberAudit.AuthenticationSystem
		{
			get
			{
				// This throws or returns null if SSOType does not resolve to a provider; see
				// Provider.
				return this.Provider.Type;
			}
		}

		AuthenticationKind ISsoMemberAudit.AuthenticationKind
		{
			get
			{
				return AuthenticationKind.User;
			}
		}

		/// <summary>
		/// Checks if the property value was changed and return is old value.
		/// </summary>
		/// <param name="previousName">The previous value of the property.</param>
		/// <returns>true if the property value is changed; false otherwise</returns>
		bool ISsoMemberAudit.CheckNameChanged(out string previousName)
		{
			// Reports the previous Name when it has changed, so that renames can be audited.
			return RawData.CheckValueChanged(SsoCustomUser.ObjectType.Properties.Name, out previousName);
		}

		internal override void ApplyCheckin(UserDescriptor user, OperationResult databaseResult)
		{
			// This could be called multiple types (for example, when Admin creates custom user,
			// both after insert and after update the object is checked in. However, function
			// AuditNonSoa needs to be called only once, because it either protocols (if the entire
			// checkin was successful), or it reverts actions that have been taken by AuditNonSoa
			// if it is not called at the end of the method(the parent's ApplyCheckin), but after checkin.

			AuditNonSoa(new SsoMemberAuditor(this, Repository));
			base.ApplyCheckin(user, databaseResult);
		}
		#endregion

		#region constructors
		
		/// <summary>
        /// Initializes a new instance of the <see cref="SsoCustomUser"/> class.
        /// The constructor is intentionally protected.
        /// The child classes have public access to this constructor.
        /// </summary>
        protected internal SsoCustomUser()
		{
		}

		/// <summary>
		/// Retrieves the object's identification name from the object (its Name property value).
		/// </summary>
		public override string IdentificationName
		{
			get
			{
				return GetValue<string>(ObjectType.Properties.Name);
			}
		}

		#endregion

		#region descriptor

		/// <summary>
		/// Gets the descriptor of the object.
		/// </summary>
		/// <returns>Object descriptor of current object.</returns>
		public override ObjectDescriptor GetObjectType()
		{
            return ObjectType;
        }

		#endregion		

		#region object lazy collections

		// The default collection capacity (just to avoid expands during collection creation from permission packet).
		internal override int InitialCapacity
		{
			get
			{
				// Seven is the starting capacity used to avoid growing the collection while it is
				// filled from a permission packet.
				return 7;
			}
		}
        
		/// <summary>
		/// Cleans all attached collections.
		/// </summary>
        internal override void Cleanup()
		{
			// Dropping the references makes the lazy collections rebuild on their next access.
			_collSsoCustomUserPropertyValues = null;
			_collSsoCustomUserManualGroups = null;
			_collSsoCustomUserRoles = null;

			RawData.Invalidate();
		}

        /// <summary>
        /// Only collections that have already been created are invalidated; ones that were never
        /// loaded stay unloaded.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
			if(_collSsoCustomUserPropertyValues != null)
				_collSsoCustomUserPropertyValues.Invalidate(recursive, keepPrivateData, invalidationType);
			if(_collSsoCustomUserManualGroups != null)
				_collSsoCustomUserManualGroups.Invalidate(recursive, keepPrivateData, invalidationType);
			if(_collSsoCustomUserRoles != null)
				_collSsoCustomUserRoles.Invalidate(recursive, keepPrivateData, invalidationType);

        }

		/// <summary>
		/// Unloads all unchanged lazy loaded properties of child objects.
		/// </summary>
		protected override void FreeChildUnchangedLazyProperties()
		{
			if(_collSsoCustomUserPropertyValues != null)
				_collSsoCustomUserPropertyValues.UnloadLazyProperties(true);
			if(_collSsoCustomUserManualGroups != null)
				_collSsoCustomUserManualGroups.UnloadLazyProperties(true);
			if(_collSsoCustomUserRoles != null)
				_collSsoCustomUserRoles.UnloadLazyProperties(true);
		}

		/// <summary>
		/// Performs additional actions when a child object is inserted in the current session
		/// and committed using immediate check-in.
		/// The method is called when a notification according is received on the client.
		/// </summary>
		/// <param name="notification">The notification received from the client.</param>
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			ObjectDescriptor childObjectType = notification.ObjectTypePacket.Unwrap();

            // Notifications for a child collection that has not been created are ignored, because
            // the collection loads fresh data when it is first accessed.
            if (_collSsoCustomUserPropertyValues != null && childObjectType.Equals(ObjectDescriptors.SsoCustomUserPropertyValue))
            {
				_collSsoCustomUserPropertyValues.OnObjectAdded(notification);
            }
			else if (_collSsoCustomUserManualGroups != null && childObjectType.Equals(ObjectDescriptors.SsoCustomUserManualGroup))
            {
				_collSsoCustomUserManualGroups.OnObjectAdded(notification);
            }
			else if (_collSsoCustomUserRoles != null && childObjectType.Equals(ObjectDescriptors.SsoCustomUserRole))
            {
				_collSsoCustomUserRoles.OnObjectAdded(notification);
            }
		}
		
		/// <summary>
		/// Performs after-child-bulk processing.
		/// </summary>
		/// <param name="childObjectType">The type of the child object.</param>
		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
            // After a bulk add, the matching created collection is invalidated so that it reloads
            // from the server.
            if (_collSsoCustomUserPropertyValues != null && childObjectType.Equals(ObjectDescriptors.SsoCustomUserPropertyValue))
            {
				_collSsoCustomUserPropertyValues.Invalidate(false, true);
            }
			else if (_collSsoCustomUserManualGroups != null && childObjectType.Equals(ObjectDescriptors.SsoCustomUserManualGroup))
            {
				_collSsoCustomUserManualGroups.Invalidate(false, true);
            }
			else if (_collSsoCustomUserRoles != null && childObjectType.Equals(ObjectDescriptors.SsoCustomUserRole))
            {
				_collSsoCustomUserRoles.Invalidate(false, true);
            }
		}
		
		/// <summary>
		/// Adds the specified child object to a parent.
		/// </summary>
		/// <param name="dataObject">The object which should be added.</param>
		/// <param name="initializeCollection">The flag which shows whether collection should be initialized.</param>
		/// <returns>True whether the add operation was successful, else false.</returns>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			ObjectDescriptor childObjectType = dataObject.GetObjectType();
            
			if(childObjectType.Equals(ObjectDescriptors.SsoCustomUserPropertyValue))
            {
				// A collection that does not exist yet is created only when initializeCollection
				// is set. Otherwise the method returns false without adding anything.
				return (_collSsoCustomUserPropertyValues != null || initializeCollection) && SsoCustomUserPropertyValues.Add(dataObject);
            }
			else if(childObjectType.Equals(ObjectDescriptors.SsoCustomUserManualGroup))
            {
				return (_collSsoCustomUserManualGroups != null || initializeCollection) && SsoCustomUserManualGroups.Add(dataObject);
            }
			else if(childObjectType.Equals(ObjectDescriptors.SsoCustomUserRole))
            {
				return (_collSsoCustomUserRoles != null || initializeCollection) && SsoCustomUserRoles.Add(dataObject);
            }

			// Child types not listed here are rejected.
			return false;
		}

		/// <summary>
		/// Performs updating of object's data and childrens' data in recursive way.
		/// Childrens' operation is defined by the given checkin flag of object.
		/// </summary>
		/// <param name="recursive">Checkin child collections.</param>
		/// <param name="throwException">Throws exception if operation was unsuccessful.</param>
		/// <param name="immediateCheckin">Set checin flag for object and its child objects.</param>
		/// <returns>True whether the update operation was successful, else false.</returns>
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			// update object data (ex. delete & insert)
			if (IsValid)
			{
				// Own data is written only when the object is checked out or new. Child
				// collections are then updated in a fixed order, and the first failure stops the
				// update and returns false.
				if (IsCheckedout || IsNew)
    				if(!UpdateData(throwException, immediateCheckin))
						return false;
				if(_collSsoCustomUserPropertyValues != null && !_collSsoCustomUserPropertyValues.UpdateChilds(recursive, throwException, immediateCheckin))
					return false;
				if(_collSsoCustomUserManualGroups != null && !_collSsoCustomUserManualGroups.UpdateChilds(recursive, throwException, immediateCheckin))
					return false;
				if(_collSsoCustomUserRoles != null && !_collSsoCustomUserRoles.UpdateChilds(recursive, throwException, immediateCheckin))
					return false;
			}
			return true;
		}
        
        /// <summary>
        /// Only a null parent is accepted, so this object is always top-level.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			//check if parameter is any type of acceptable parent
            if (parentObject == null)
                return true;


            return false;
		}

		internal override void OnObjectParentChanged(UserDescriptor user)
		{
		}

		/// <summary>
		/// Fills the object properties using the bulk data.
		/// </summary>
		/// <param name="bulkData">Collection of object's descriptor and raw data.</param>
		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, Bulk.BulkLoadData> bulkData)
		{
            // Reading each collection property creates it, so only the child types present in the
            // bulk data get loaded.
            if (bulkData.ContainsKey(SsoCustomUserPropertyValue.ObjectType))
            {
				SsoCustomUserPropertyValues.LoadDataFromBulk(bulkData);
            }
            if (bulkData.ContainsKey(SsoCustomUserManualGroup.ObjectType))
            {
				SsoCustomUserManualGroups.LoadDataFromBulk(bulkData);
            }
            if (bulkData.ContainsKey(SsoCustomUserRole.ObjectType))
            {
				SsoCustomUserRoles.LoadDataFromBulk(bulkData);
            }
		}

    	#endregion
    	#region object navigation properties

		/// <summary>
		/// Gets the collection of historical instances of the SsoCustomUser from the current session which have changed
		/// in the past (attribute 'Versioned' on the business model element must be set to 'true' in 'ZalneZa.Metadata' project).
		/// </summary>
		public SsoCustomUserHistories History
		{
			get
			{
				return Repository.Factory.CreateSsoCustomUserHistories(Repository, this);
			}
		}

		#endregion

		#region normal properties

		/// <summary>
		/// Gets or sets the Name property value.
		/// </summary>
        public string Name
        {
			get
			{
				return GetValue<string>(ObjectType.Properties.Name);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
				SetValue(ObjectType.Properties.Name, value);
			}
        }
	
		/// <summary>
		/// Gets or sets the Description property value.
		/// </summary>
        public string Description
        {
			get
			{
				return GetValue<string>(ObjectType.Properties.Description);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
				SetValue(ObjectType.Properties.Description, value);
			}
        }
	
		/// <summary>
		/// Gets or sets the Identifier property value.
		/// </summary>
        public string Identifier
        {
			get
			{
				return GetValue<string>(ObjectType.Properties.Identifier);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Identifier, value, "Identifier");
				SetValue(ObjectType.Properties.Identifier, value);
			}
        }
	
		/// <summary>
		/// Gets or sets the SSOType property value.
		/// </summary>
        public ObjectId SSOType
        {
			get
			{
				return GetValue<ObjectId>(ObjectType.Properties.SSOType);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.SSOType, value, "SSOType");
				SetValue(ObjectType.Properties.SSOType, value);
			}
        }
	
		/// <summary>
		/// Gets or sets the AccountDisabled property value.
		/// </summary>
        public bool AccountDisabled
        {
			get
			{
				return GetValue<bool>(ObjectType.Properties.AccountDisabled);
			}
			set
			{
				ValidatePropertyValue<bool>(ObjectType.Properties.AccountDisabled, value, "AccountDisabled");
				SetValue(ObjectType.Properties.AccountDisabled, value);
			}
        }
	
		/// <summary>
		/// Gets or sets the Validity property value.
		/// </summary>
        public string Validity
        {
			get
			{
				return GetValue<string>(ObjectType.Properties.Validity);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Validity, value, "Validity");
				SetValue(ObjectType.Properties.Validity, value);
			}
        }

		/// <summary>
		/// The SSO provider to which the user belongs.
		/// Gets the SSO provider to which the user belongs.
		/// </summary>
		public ISsoProvider Provider
		{
			get
			{
				// The provider is resolved from the current SSOType on every access.
				return Repository.SsoProviders[SSOType];
			}
		}

		#endregion

		#region object collection properties

		/// <summary>
		/// Gets the collection of SsoCustomUserPropertyValue objects of this user.
		/// </summary>
		public SsoCustomUserPropertyValues SsoCustomUserPropertyValues
		{
			get
			{
				return EnsureInitialized<SsoCustomUserPropertyValues>(ref _collSsoCustomUserPropertyValues, () =>
				{
					SsoCustomUserPropertyValues collection = null;
					// Children are selected by this user's ID in upper-case string form. Without
					// an ID the collection stays null.
					if (Id != null)
					{
						collection = Repository.Factory.CreateSsoCustomUserPropertyValues(this, false);
						collection.IsPartiallyLoaded = IsPartiallyLoaded;
						collection.Init(SsoCustomUserPropertyValue.ObjectType.Properties.IDCombAuthObj, Id.ToString().ToUpper());
					}
					return collection;
				});
			}
		}

		/// <summary>
		/// Gets the collection of SsoCustomUserManualGroup objects of this user.
		/// </summary>
		public SsoCustomUserManualGroups SsoCustomUserManualGroups
		{
			get
			{
				return EnsureInitialized<SsoCustomUserManualGroups>(ref _collSsoCustomUserManualGroups, () =>
				{
					SsoCustomUserManualGroups collection = null;
					if (Id != null)
					{
						collection = Repository.Factory.CreateSsoCustomUserManualGroups(this, false);
						collection.IsPartiallyLoaded = IsPartiallyLoaded;
						// Manual group links are keyed by IDCustomUser, whereas property values
						// and roles are keyed by IDCombAuthObj.
						collection.Init(SsoCustomUserManualGroup.ObjectType.Properties.IDCustomUser, Id.ToString().ToUpper());
					}
					return collection;
				});
			}
		}

		/// <summary>
		/// Gets the collection of SsoCustomUserRole objects of this user.
		/// </summary>
		public SsoCustomUserRoles SsoCustomUserRoles
		{
			get
			{
				return EnsureInitialized<SsoCustomUserRoles>(ref _collSsoCustomUserRoles, () =>
				{
					SsoCustomUserRoles collection = null;
					if (Id != null)
					{
						collection = Repository.Factory.CreateSsoCustomUserRoles(this, false);
						collection.IsPartiallyLoaded = IsPartiallyLoaded;
						collection.Init(SsoCustomUserRole.ObjectType.Properties.IDCombAuthObj, Id.ToString().ToUpper());
					}
					return collection;
				});
			}
		}

		#endregion

        #region to Administration sso user functions

		/// <summary>
		/// Creates instance of ZalneZa.Repository.Metadata.Administration.SsoUser for this specific instance of ZalneZa.Repository.Metadata.Objects.SsoCustomUser.
		/// </summary>
		/// <returns>The converted object or null if no source object is available.</returns>
		public ZalneZa.Repository.Metadata.Administration.SsoUser ToSsoUser()
		{
			return new ZalneZa.Repository.Metadata.Administration.SsoUser(SSOType,Identifier,Name,Description);
		}
		
        #endregion

        #region lazy collections

        private SsoCustomUserPropertyValues _collSsoCustomUserPropertyValues;
        private SsoCustomUserManualGroups _collSsoCustomUserManualGroups;
        private SsoCustomUserRoles _collSsoCustomUserRoles;

        #endregion

		/// <summary>
		/// The object descriptor containing metadata about object.
		/// </summary>
        public static readonly Common.Metadata.Generated.ObjectDescriptorClasses.SsoCustomUser ObjectType = ObjectDescriptors.SsoCustomUser;
    }
}
