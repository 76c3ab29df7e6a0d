/*
 * Represents a custom SSO group as a repository data object. Its typed properties read and write
 * slots of ObjectType through GetValue and SetValue, and each setter validates the value first.
 * Three child collections (property values, manual groups and roles) are created lazily on first
 * access and filtered by this group's Id in upper case. Until then their fields stay null, and the
 * lifecycle overrides act only on collections that exist. At check-in the group records an SSO
 * member audit and, after an insert, hands its authentication object over to authorization.
 */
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
	/// A group of a custom SSO provider stored in the repository, with its property values, manual groups and roles.
	/// </summary>
	public class SsoCustomGroup: DataObjectBase, ISsoMemberAudit
    {
		#region extra properties

		/// <summary>
		/// The getter parses the stored Validity string on every read, and the setter serializes
		/// back into it, so both properties share one stored value. Null is rejected with
		/// ArgumentNullException.
		/// </summary>
		public ValidityDate ValidityDate
		{
			get
			{
				return ValidityDate.Deserialize(Validity);
			}
			set
			{
				if (value == null)
					throw new System.ArgumentNullException();
				Validity = value.Serialize();
			}
		}

		#endregion

		#region internal methods

		/// <summary>
		/// The transfer to an authorization object happens only for a group that was just inserted,
		/// and only when the current call mode is not Sync. The base check-in handling runs after
		/// it.
		/// </summary>
		internal override void ExecuteOnCheckedin(ObjectStatus oldStatus)
		{
			if (OperationCallMode.Current != OperationCallType.Sync && oldStatus == ObjectStatus.Inserted)
			{
				Metadata.Administration.TransferSsoMemberAuthenticationObjectToAuthorizationObject(Identifier, ObjectType);
			}
			base.ExecuteOnCheckedin(oldStatus);
		}

		/// <summary>
		/// A new group starts with an empty name and identifier and with AccountDisabled set to
		/// false. Other slots keep the values already in data.
		/// </summary>
		internal override void InitializeDefaultValues(ArrayList data)
		{
			data[ObjectType.Properties.Name.Index] = string.Empty;
			data[ObjectType.Properties.Identifier.Index] = string.Empty;
			data[ObjectType.Properties.AccountDisabled.Index] = false;
		}

		#endregion

		#region protocol functionality

		/// <summary>
		/// Every protocol action type is logged for this object, and its entries are filed under
		/// the Security group.
		/// </summary>
		internal override ObjectProtocolActionType EnableProtocolling
		{
			get
			{
				return ObjectProtocolActionType.All;
			}
		}

		internal override Common.Metadata.Administration.ProtocolGroup ProtocolGroup
		{
			get
			{
				return Common.Metadata.Administration.ProtocolGroup.Security;
			}
		}

		#endregion

		#region audit

		/// <summary>
		/// This looks up Provider on each read, so it depends on SSOType naming a provider that
		/// exists in Repository.SsoProviders.
		/// </summary>
		AuthenticationSystem ISsoMemberAudit.AuthenticationSystem
		{
			get
			{
				return this.Provider.Type;
			}
		}

		AuthenticationKind ISsoMemberAudit.AuthenticationKind
		{
			get
			{
				return AuthenticationKind.Group;
			}
		}

		/// <summary>
		/// This reports whether Name differs from its last loaded raw value, and passes that
		/// earlier value out.
		/// </summary>
		bool ISsoMemberAudit.CheckNameChanged(out string previousName)
		{
			return RawData.CheckValueChanged(SsoCustomGroup.ObjectType.Properties.Name, out previousName);
		}

		/// <summary>
		/// The audit is recorded before the base check-in is applied.
		/// </summary>
		internal override void ApplyCheckin(UserDescriptor user, OperationResult databaseResult)
		{

			AuditNonSoa(new SsoMemberAuditor(this, Repository));
			base.ApplyCheckin(user, databaseResult);
		}
		#endregion

		#region constructors
		
        protected internal SsoCustomGroup()
		{
		}

		/// <summary>
		/// The group is identified by its Name value.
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

		public override ObjectDescriptor GetObjectType()
		{
            return ObjectType;
        }

		#endregion		

		#region object lazy collections

		internal override int InitialCapacity
		{
			get
			{
				return 8;
			}
		}
        
        /// <summary>
        /// Setting the fields to null makes the next property access build the collections again
        /// through EnsureInitialized. The raw data is invalidated as well.
        /// </summary>
        internal override void Cleanup()
		{
			_collSsoCustomGroupPropertyValues = null;
			_collSsoCustomGroupManualGroups = null;
			_collSsoCustomGroupRoles = null;

			RawData.Invalidate();
		}

        /// <summary>
        /// A null field means that collection was never created, so there is nothing cached to
        /// invalidate.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
			if(_collSsoCustomGroupPropertyValues != null)
				_collSsoCustomGroupPropertyValues.Invalidate(recursive, keepPrivateData, invalidationType);
			if(_collSsoCustomGroupManualGroups != null)
				_collSsoCustomGroupManualGroups.Invalidate(recursive, keepPrivateData, invalidationType);
			if(_collSsoCustomGroupRoles != null)
				_collSsoCustomGroupRoles.Invalidate(recursive, keepPrivateData, invalidationType);

        }

		/// <summary>
		/// Only collections that already exist have their unchanged lazy properties unloaded.
		/// Accessing the properties here would create collections just to empty them.
		/// </summary>
		protected override void FreeChildUnchangedLazyProperties()
		{
			if(_collSsoCustomGroupPropertyValues != null)
				_collSsoCustomGroupPropertyValues.UnloadLazyProperties(true);
			if(_collSsoCustomGroupManualGroups != null)
				_collSsoCustomGroupManualGroups.UnloadLazyProperties(true);
			if(_collSsoCustomGroupRoles != null)
				_collSsoCustomGroupRoles.UnloadLazyProperties(true);
		}

		/// <summary>
		/// The notification goes to the collection matching the child's type, and only if that
		/// collection has been created. Otherwise nothing happens, because no cached member list
		/// exists to update.
		/// </summary>
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			ObjectDescriptor childObjectType = notification.ObjectTypePacket.Unwrap();

            if (_collSsoCustomGroupPropertyValues != null && childObjectType.Equals(ObjectDescriptors.SsoCustomGroupPropertyValue))
            {
				_collSsoCustomGroupPropertyValues.OnObjectAdded(notification);
            }
			else if (_collSsoCustomGroupManualGroups != null && childObjectType.Equals(ObjectDescriptors.SsoCustomGroupManualGroup))
            {
				_collSsoCustomGroupManualGroups.OnObjectAdded(notification);
            }
			else if (_collSsoCustomGroupRoles != null && childObjectType.Equals(ObjectDescriptors.SsoCustomGroupRole))
            {
				_collSsoCustomGroupRoles.OnObjectAdded(notification);
            }
		}
		
		/// <summary>
		/// After a bulk insert the matching collection is invalidated rather than updated member by
		/// member. A collection that was never created is left alone.
		/// </summary>
		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
            if (_collSsoCustomGroupPropertyValues != null && childObjectType.Equals(ObjectDescriptors.SsoCustomGroupPropertyValue))
            {
				_collSsoCustomGroupPropertyValues.Invalidate(false, true);
            }
			else if (_collSsoCustomGroupManualGroups != null && childObjectType.Equals(ObjectDescriptors.SsoCustomGroupManualGroup))
            {
				_collSsoCustomGroupManualGroups.Invalidate(false, true);
            }
			else if (_collSsoCustomGroupRoles != null && childObjectType.Equals(ObjectDescriptors.SsoCustomGroupRole))
            {
				_collSsoCustomGroupRoles.Invalidate(false, true);
            }
		}
		
		/// <summary>
		/// If the collection is not yet created and initializeCollection is false, this returns
		/// false without calling Add. If initializeCollection is true, the property getter creates
		/// the collection first. An unknown child type also returns false.
		/// </summary>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			ObjectDescriptor childObjectType = dataObject.GetObjectType();
            
			if(childObjectType.Equals(ObjectDescriptors.SsoCustomGroupPropertyValue))
            {
				return (_collSsoCustomGroupPropertyValues != null || initializeCollection) && SsoCustomGroupPropertyValues.Add(dataObject);
            }
			else if(childObjectType.Equals(ObjectDescriptors.SsoCustomGroupManualGroup))
            {
				return (_collSsoCustomGroupManualGroups != null || initializeCollection) && SsoCustomGroupManualGroups.Add(dataObject);
            }
			else if(childObjectType.Equals(ObjectDescriptors.SsoCustomGroupRole))
            {
				return (_collSsoCustomGroupRoles != null || initializeCollection) && SsoCustomGroupRoles.Add(dataObject);
            }

			return false;
		}

		/// <summary>
		/// An invalid object returns true with nothing saved. Its own data is written only if it is
		/// checked out or new. Then loaded collections are updated in a fixed order (property
		/// values, manual groups, roles), and the first failure returns false so the later ones are
		/// not updated.
		/// </summary>
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
    				if(!UpdateData(throwException, immediateCheckin))
						return false;
				if(_collSsoCustomGroupPropertyValues != null && !_collSsoCustomGroupPropertyValues.UpdateChilds(recursive, throwException, immediateCheckin))
					return false;
				if(_collSsoCustomGroupManualGroups != null && !_collSsoCustomGroupManualGroups.UpdateChilds(recursive, throwException, immediateCheckin))
					return false;
				if(_collSsoCustomGroupRoles != null && !_collSsoCustomGroupRoles.UpdateChilds(recursive, throwException, immediateCheckin))
					return false;
			}
			return true;
		}
        
        /// <summary>
        /// Only a null parent is accepted, so the group is treated as top-level.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
            if (parentObject == null)
                return true;

            return false;
		}

		internal override void OnObjectParentChanged(UserDescriptor user)
		{
		}

		/// <summary>
		/// Unlike the other overrides, this goes through the properties, so a collection is created
		/// whenever bulkData holds its child type.
		/// </summary>
		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, Bulk.BulkLoadData> bulkData)
		{
            if (bulkData.ContainsKey(SsoCustomGroupPropertyValue.ObjectType))
            {
				SsoCustomGroupPropertyValues.LoadDataFromBulk(bulkData);
            }
            if (bulkData.ContainsKey(SsoCustomGroupManualGroup.ObjectType))
            {
				SsoCustomGroupManualGroups.LoadDataFromBulk(bulkData);
            }
            if (bulkData.ContainsKey(SsoCustomGroupRole.ObjectType))
            {
				SsoCustomGroupRoles.LoadDataFromBulk(bulkData);
            }
		}

    	#endregion
    	#region object navigation properties

		/// <summary>
		/// Each read creates a new history object through the factory.
		/// </summary>
		public SsoCustomGroupHistories History
		{
			get
			{
				return Repository.Factory.CreateSsoCustomGroupHistories(Repository, this);
			}
		}

		#endregion

		#region normal properties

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
	
        public string Original
        {
            get { return GetValue<string>(ObjectType.Properties.Original); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Original, value, "Original");
                SetValue(ObjectType.Properties.Original, value);
            }
        }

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
		/// The provider is looked up by SSOType on every access, and nothing is cached here.
		/// </summary>
		public ISsoProvider Provider
		{
			get
			{
				return Repository.SsoProviders[SSOType];
			}
		}

		#endregion

		#region object collection properties

		/// <summary>
		/// Property values are selected by IDCombAuthObj equal to the upper-case Id string, and the
		/// collection inherits IsPartiallyLoaded. If Id is null, the factory is not called and the
		/// initializer returns null.
		/// </summary>
		public SsoCustomGroupPropertyValues SsoCustomGroupPropertyValues
		{
			get
			{
				return EnsureInitialized<SsoCustomGroupPropertyValues>(ref _collSsoCustomGroupPropertyValues, () =>
				{
					SsoCustomGroupPropertyValues collection = null;
					if (Id != null)
					{
						collection = Repository.Factory.CreateSsoCustomGroupPropertyValues(this, false);
						collection.IsPartiallyLoaded = IsPartiallyLoaded;
						collection.Init(SsoCustomGroupPropertyValue.ObjectType.Properties.IDCombAuthObj, Id.ToString().ToUpper());
					}
					return collection;
				});
			}
		}

		/// <summary>
		/// Manual groups are filtered by IDCustomGroup, not by IDCombAuthObj, and are otherwise
		/// built like the other two collections.
		/// </summary>
		public SsoCustomGroupManualGroups SsoCustomGroupManualGroups
		{
			get
			{
				return EnsureInitialized<SsoCustomGroupManualGroups>(ref _collSsoCustomGroupManualGroups, () =>
				{
					SsoCustomGroupManualGroups collection = null;
					if (Id != null)
					{
						collection = Repository.Factory.CreateSsoCustomGroupManualGroups(this, false);
						collection.IsPartiallyLoaded = IsPartiallyLoaded;
						collection.Init(SsoCustomGroupManualGroup.ObjectType.Properties.IDCustomGroup, Id.ToString().ToUpper());
					}
					return collection;
				});
			}
		}

		/// <summary>
		/// Roles are filtered by IDCombAuthObj against the upper-case Id, like the property values.
		/// </summary>
		public SsoCustomGroupRoles SsoCustomGroupRoles
		{
			get
			{
				return EnsureInitialized<SsoCustomGroupRoles>(ref _collSsoCustomGroupRoles, () =>
				{
					SsoCustomGroupRoles collection = null;
					if (Id != null)
					{
						collection = Repository.Factory.CreateSsoCustomGroupRoles(this, false);
						collection.IsPartiallyLoaded = IsPartiallyLoaded;
						collection.Init(SsoCustomGroupRole.ObjectType.Properties.IDCombAuthObj, Id.ToString().ToUpper());
					}
					return collection;
				});
			}
		}

		#endregion

        #region to Administration sso user functions

		/// <summary>
		/// This copies SSOType, Identifier, Name and Description into a new administration
		/// SsoGroup. Collections and validity are not included.
		/// </summary>
		public ZalneZa.Repository.Metadata.Administration.SsoGroup ToSsoGroup()
		{
			return new ZalneZa.Repository.Metadata.Administration.SsoGroup(SSOType,Identifier,Name,Description);
		}
		
        #endregion

        #region lazy collections

        /// <summary>
        /// Each field stays null until its property is first read. Every null check in this class
        /// relies on that.
        /// </summary>
        private SsoCustomGroupPropertyValues _collSsoCustomGroupPropertyValues;
        private SsoCustomGroupManualGroups _collSsoCustomGroupManualGroups;
        private SsoCustomGroupRoles _collSsoCustomGroupRoles;

        #endregion

        public static readonly Common.Metadata.Generated.ObjectDescriptorClasses.SsoCustomGroup ObjectType = ObjectDescriptors.SsoCustomGroup;
    }
}
