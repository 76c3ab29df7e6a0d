/*
 * Models a manually maintained group as a repository data object. Its scalar fields (name,
 * description, parent group id, disabled flag, validity text) are read and written through
 * descriptor-keyed GetValue and SetValue. Its six child collections are built lazily on first read
 * and stay null until then. Nearly every collection-wide step (invalidation, unloading lazy
 * properties, routing insert notifications, adding children and recursive update) first checks the
 * backing field for null, so it only touches collections already built; bulk loading instead goes
 * through the getters. Groups nest through IDParentManualGroup: SsoManualGroups holds the groups
 * whose parent id is this group's id. Check-in audits the group before the base check-in, and the
 * first check-in of an inserted group outside sync mode hands its name to the administration
 * layer.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Audit;
using ZalneZa.Repository.Metadata.Sso;
using ZalneZa.Common;
using ZalneZa.Common.Security;
using ZalneZa.Common.Resources;
using ZalneZa.Repository.Resources;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Administration;


namespace ZalneZa.Repository.Metadata.Objects
{

    /// <summary>
    /// ISsoMemberAudit is implemented explicitly, so the authentication system, kind and
    /// name-change check are reachable only through that interface, for example by the auditor
    /// created in ApplyCheckin.
    /// </summary>
    public class SsoManualGroup : DataObjectBase,  ISsoMemberAudit
    {

		/// <summary>
		/// Descriptor shared by every instance. Its Properties entries are the keys for all
		/// GetValue, SetValue and validation calls, and for the filters the child collections are
		/// initialized with.
		/// </summary>
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.SsoManualGroup ObjectType = ObjectDescriptors.SsoManualGroup;


        /// <summary>
        /// Identifier built by prefixing Name with "MG:", so a group named Sales yields "MG:Sales".
        /// A null Name yields just "MG:", because string concatenation treats null as empty.
        /// </summary>
        public string SsoIdentifier
        {
            get
            {
                return @"MG:" + Name;
            }
        }
        
        /// <summary>
        /// Typed view over the Validity text. Each read deserializes afresh and the result is not
        /// kept, so edits to the returned object reach storage only when it is assigned back. The
        /// setter serializes through the Validity setter, so that property's validation also runs.
        /// </summary>
        public ValidityDate ValidityDate
        {
            get
            {
                return ValidityDate.Deserialize(Validity);
            }
            set
            {
                // Null is refused here, before Serialize would be called on it.
                if (value == null)
                {
                    throw new ArgumentNullException();
                }

                Validity = value.Serialize();
            }
        }

        /// <summary>
        /// Refreshes only a collection that was already built. Calling the getter unconditionally
        /// would first create and load the collection through the lazy initializer just to refresh
        /// it.
        /// </summary>
        internal void InvalidateSsoManualUserManualGroups()
        {
            if (_collSsoManualUserManualGroups != null)
            {
                SsoManualUserManualGroups.Refresh();
            }
        }
        /// <summary>
        /// Same guard as the method above, applied to the custom-user link collection.
        /// </summary>
        internal void InvalidateSsoCustomUserManualGroups()
        {
            if (_collSsoCustomUserManualGroups != null)
            {
                SsoCustomUserManualGroups.Refresh();
            }
        }
        /// <summary>
        /// Same guard again, for the custom-group link collection.
        /// </summary>
        internal void InvalidateSsoCustomGroupManualGroups()
        {
            if (_collSsoCustomGroupManualGroups != null)
            {
                SsoCustomGroupManualGroups.Refresh();
            }
        }

        internal override void ExecuteOnCheckedin(ObjectStatus oldStatus)
        {
            // The transfer is skipped in Sync call mode and for groups that were not newly
            // inserted. Updates therefore never repeat it, and the base check-in runs afterwards
            // in every case.
            if (OperationCallMode.Current != OperationCallType.Sync)
            {
                if (oldStatus == ObjectStatus.Inserted)
                {
                    // Passes the group name and this type's descriptor to the administration
                    // layer.
                    this.Metadata.Administration.TransferSsoMemberAuthenticationObjectToAuthorizationObject(Name, ObjectType);
                }
            }

            base.ExecuteOnCheckedin(oldStatus);
        }

        /// <summary>
        /// Every protocol action type is recorded for this object, and the entries are filed under
        /// the Security group returned below.
        /// </summary>
        internal override ObjectProtocolActionType EnableProtocolling
        {
            get
            {
                return ObjectProtocolActionType.All;
            }
        }           

        internal override ProtocolGroup ProtocolGroup
        {
            get
            {
                return ProtocolGroup.Security;
            }
        }


        internal override void ApplyCheckin(UserDescriptor user,  OperationResult databaseResult)
        {
            // The auditor gets this object and its repository and runs before base.ApplyCheckin.
            // It can therefore query this object through ISsoMemberAudit, including
            // CheckNameChanged, ahead of the base check-in.
            AuditNonSoa(new SsoMemberAuditor(this, this.Repository));

            base.ApplyCheckin(user, databaseResult);
        }

        /// <summary>
        /// Constant values reported to the auditor: the Basic authentication system, and Group as
        /// the kind.
        /// </summary>
        AuthenticationSystem ISsoMemberAudit.AuthenticationSystem
        {
            get 
            {
                return AuthenticationSystems.Basic;
            }
        }            
 
        AuthenticationKind ISsoMemberAudit.AuthenticationKind
        {
            get
            {
                return AuthenticationKind.Group;
            }
        }            

        bool ISsoMemberAudit.CheckNameChanged(out string previousName)
        {
            // Returns whether Name has a change recorded in RawData; previousName receives the
            // prior value reported by CheckValueChanged.
            return RawData.CheckValueChanged<string>(ObjectType.Properties.Name, out previousName);
        }
 
        /// <summary>
        /// Not public, so outside the assembly only subclasses can construct instances.
        /// </summary>
        protected internal SsoManualGroup()
            : base()
        {
        }

        public override string IdentificationName
        {
           // Reads the same stored value as Name.
           get { return GetValue<string>(ObjectType.Properties.Name); }
        }

        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        internal override int InitialCapacity
        {
            get
            {
                return 6;
            }
        }

        /// <summary>
        /// Drops all six collection references without invalidating them, so each getter rebuilds
        /// its collection on next read, then invalidates the raw field data.
        /// </summary>
        internal override void Cleanup()
        {
            _collSsoManualGroupPropertyValues = null;
            _collSsoCustomGroupManualGroups = null;
            _collSsoCustomUserManualGroups = null;
            _collSsoManualGroupRoles = null;
            _collSsoManualUserManualGroups = null;
            _collSsoManualGroups = null;
            RawData.Invalidate();
        }
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            // Forwards the invalidation arguments unchanged to each built collection. Unbuilt
            // collections hold nothing to invalidate and are skipped.
            if (_collSsoManualGroupPropertyValues != null)
            {
                _collSsoManualGroupPropertyValues.Invalidate(recursive, keepPrivateData, invalidationType);
            }
            if (_collSsoCustomGroupManualGroups != null)
            {
                _collSsoCustomGroupManualGroups.Invalidate(recursive, keepPrivateData, invalidationType);
            }
            if (_collSsoCustomUserManualGroups != null)
            {
                _collSsoCustomUserManualGroups.Invalidate(recursive, keepPrivateData, invalidationType);
            }
            if (_collSsoManualGroupRoles != null)
            {
                _collSsoManualGroupRoles.Invalidate(recursive, keepPrivateData, invalidationType);
            }
            if (_collSsoManualUserManualGroups != null)
            {
                _collSsoManualUserManualGroups.Invalidate(recursive, keepPrivateData, invalidationType);
            }
            if (_collSsoManualGroups != null)
            {
                _collSsoManualGroups.Invalidate(recursive, keepPrivateData, invalidationType);
            }

        }
        protected override void FreeChildUnchangedLazyProperties()
        {
            // Only built collections are visited, and each receives true.
            if (_collSsoManualGroupPropertyValues != null)
            {
                _collSsoManualGroupPropertyValues.UnloadLazyProperties(true);
            }
            if (_collSsoCustomGroupManualGroups != null)
            {
                _collSsoCustomGroupManualGroups.UnloadLazyProperties(true);
            }
            if (_collSsoCustomUserManualGroups != null)
            {
                _collSsoCustomUserManualGroups.UnloadLazyProperties(true);
            }
            if (_collSsoManualGroupRoles != null)
            {
                _collSsoManualGroupRoles.UnloadLazyProperties(true);
            }
            if (_collSsoManualUserManualGroups != null)
            {
                _collSsoManualUserManualGroups.UnloadLazyProperties(true);
            }
            if (_collSsoManualGroups != null)
            {
                _collSsoManualGroups.UnloadLazyProperties(true);
            }
        }

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // The child's descriptor selects the single collection that receives the notification,
            // and the first match returns. If the matching collection was never built, or no type
            // matches, the notification is ignored.
            ObjectDescriptor type = notification.ObjectTypePacket.Unwrap();

            if (_collSsoManualGroupPropertyValues != null && type.Equals(ObjectDescriptors.SsoManualGroupPropertyValue))
            {
                _collSsoManualGroupPropertyValues.OnObjectAdded(notification);
                return;
            }
            if (_collSsoCustomGroupManualGroups != null && type.Equals(ObjectDescriptors.SsoCustomGroupManualGroup))
            {
                _collSsoCustomGroupManualGroups.OnObjectAdded(notification);
                return;
            }
            if (_collSsoCustomUserManualGroups != null && type.Equals(ObjectDescriptors.SsoCustomUserManualGroup))
            {
                _collSsoCustomUserManualGroups.OnObjectAdded(notification);
                return;
            }
            if (_collSsoManualGroupRoles != null && type.Equals(ObjectDescriptors.SsoManualGroupRole))
            {
                _collSsoManualGroupRoles.OnObjectAdded(notification);
                return;
            }
            if (_collSsoManualUserManualGroups != null && type.Equals(ObjectDescriptors.SsoManualUserManualGroup))
            {
                _collSsoManualUserManualGroups.OnObjectAdded(notification);
                return;
            }
            // A group whose parent is this group arrives here as a child and goes to
            // SsoManualGroups.
            if (_collSsoManualGroups != null && type.Equals(ObjectDescriptors.SsoManualGroup))
            {
                _collSsoManualGroups.OnObjectAdded(notification);
                return;
            }
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
            // After a bulk insert, the built collection for that child type is invalidated with
            // (false, true) rather than fed items one by one; unbuilt or unmatched types are
            // ignored.
            if (_collSsoManualGroupPropertyValues != null && childObjectType.Equals(ObjectDescriptors.SsoManualGroupPropertyValue))
            {
                _collSsoManualGroupPropertyValues.Invalidate(false, true);
                return;
            }
            if (_collSsoCustomGroupManualGroups != null && childObjectType.Equals(ObjectDescriptors.SsoCustomGroupManualGroup))
            {
                _collSsoCustomGroupManualGroups.Invalidate(false, true);
                return;
            }
            if (_collSsoCustomUserManualGroups != null && childObjectType.Equals(ObjectDescriptors.SsoCustomUserManualGroup))
            {
                _collSsoCustomUserManualGroups.Invalidate(false, true);
                return;
            }
            if (_collSsoManualGroupRoles != null && childObjectType.Equals(ObjectDescriptors.SsoManualGroupRole))
            {
                _collSsoManualGroupRoles.Invalidate(false, true);
                return;
            }
            if (_collSsoManualUserManualGroups != null && childObjectType.Equals(ObjectDescriptors.SsoManualUserManualGroup))
            {
                _collSsoManualUserManualGroups.Invalidate(false, true);
                return;
            }
            if (_collSsoManualGroups != null && childObjectType.Equals(ObjectDescriptors.SsoManualGroup))
            {
                _collSsoManualGroups.Invalidate(false, true);
                return;
            }
        }


        /// <param name="dataObject">Object to add as child</param>
        /// <param name="initializeCollection">If set to true, new collection is initialized, this is used when new object is created</param>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            // Each branch adds only to a built collection unless initializeCollection is true, in
            // which case the getter builds it first. The && short-circuit keeps the getter from
            // running otherwise. For example, with roles never loaded and initializeCollection
            // false, a role yields false and nothing is added. An unrecognized type also yields
            // false.
            ObjectDescriptor objType = dataObject.GetObjectType();
            



            if (objType.Equals(ObjectDescriptors.SsoManualGroupPropertyValue))
            {
                return (_collSsoManualGroupPropertyValues != null || initializeCollection) && SsoManualGroupPropertyValues.Add(dataObject);
            }
            if (objType.Equals(ObjectDescriptors.SsoCustomGroupManualGroup))
            {
                return (_collSsoCustomGroupManualGroups != null || initializeCollection) && SsoCustomGroupManualGroups.Add(dataObject);
            }
            if (objType.Equals(ObjectDescriptors.SsoCustomUserManualGroup))
            {
                return (_collSsoCustomUserManualGroups != null || initializeCollection) && SsoCustomUserManualGroups.Add(dataObject);
            }
            if (objType.Equals(ObjectDescriptors.SsoManualGroupRole))
            {
                return (_collSsoManualGroupRoles != null || initializeCollection) && SsoManualGroupRoles.Add(dataObject);
            }
            if (objType.Equals(ObjectDescriptors.SsoManualUserManualGroup))
            {
                return (_collSsoManualUserManualGroups != null || initializeCollection) && SsoManualUserManualGroups.Add(dataObject);
            }
            if (objType.Equals(ObjectDescriptors.SsoManualGroup))
            {
                return (_collSsoManualGroups != null || initializeCollection) && SsoManualGroups.Add(dataObject);
            }
            

            return false;
        }


        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // An invalid object skips both its own save and its children and reports true.
            if (IsValid)
            {
                // Only checked-out or new objects write their own data. A failed write returns
                // false before any child collection is updated.
                if (IsCheckedout || IsNew)
                {
                    if (!UpdateData(throwException, immediateCheckin))
                        return false;
                }

                // Property values and roles are updated whenever built, regardless of recursive.
                // The four membership and child-group collections below update only when recursive
                // is true. The first false result stops the remaining collections.
                if (_collSsoManualGroupPropertyValues != null)
                {
                    if (!_collSsoManualGroupPropertyValues.UpdateChilds(recursive, throwException, immediateCheckin))
                        return false;
                }
                if (recursive && _collSsoCustomGroupManualGroups != null)
                {
                    if (!_collSsoCustomGroupManualGroups.UpdateChilds(recursive, throwException, immediateCheckin))
                        return false;
                }
                if (recursive && _collSsoCustomUserManualGroups != null)
                {
                    if (!_collSsoCustomUserManualGroups.UpdateChilds(recursive, throwException, immediateCheckin))
                        return false;
                }
                if (_collSsoManualGroupRoles != null)
                {
                    if (!_collSsoManualGroupRoles.UpdateChilds(recursive, throwException, immediateCheckin))
                        return false;
                }
                if (recursive && _collSsoManualUserManualGroups != null)
                {
                    if (!_collSsoManualUserManualGroups.UpdateChilds(recursive, throwException, immediateCheckin))
                        return false;
                }
                if (recursive && _collSsoManualGroups != null)
                {
                    if (!_collSsoManualGroups.UpdateChilds(recursive, throwException, immediateCheckin))
                        return false;
                }
            }

            return true;
        }

        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent always counts as a match.
            if (parentObject == null)
                return true;

            // Matches when the candidate's id equals the stored parent group id as read for this
            // user.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDParentManualGroup))
            {
                return true;
            }

            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Applies the parent id read for the given user from RawData.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDParentManualGroup));
        }

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
            // Unlike the other collection-wide members, this reads through the getters. A
            // collection whose type is present in bulkData is therefore built if it was still
            // null.
            if (bulkData.ContainsKey(SsoManualGroupPropertyValue.ObjectType))
            {
                SsoManualGroupPropertyValues.LoadDataFromBulk(bulkData);
            }
            if (bulkData.ContainsKey(SsoCustomGroupManualGroup.ObjectType))
            {
                SsoCustomGroupManualGroups.LoadDataFromBulk(bulkData);
            }
            if (bulkData.ContainsKey(SsoCustomUserManualGroup.ObjectType))
            {
                SsoCustomUserManualGroups.LoadDataFromBulk(bulkData);
            }
            if (bulkData.ContainsKey(SsoManualGroupRole.ObjectType))
            {
                SsoManualGroupRoles.LoadDataFromBulk(bulkData);
            }
            if (bulkData.ContainsKey(SsoManualUserManualGroup.ObjectType))
            {
                SsoManualUserManualGroups.LoadDataFromBulk(bulkData);
            }
            // This type's own descriptor marks bulk rows for child groups.
            if (bulkData.ContainsKey(ObjectType))
            {
                SsoManualGroups.LoadDataFromBulk(bulkData);
            }
        }

		//histories
		public SsoManualGroupHistories History
        {
            get
            {
                // Each read asks the factory for a new history object; nothing is cached on this
                // instance.
                return Repository.Factory.CreateSsoManualGroupHistories(Repository, this);
            }
        }

        //-----------------------------
        //  ATTRIBUTES
        //-----------------------------

        #region Attributes

        

        public string Name
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.Name);
            }
            set
            {
				// Validation is called before the stored value is written; the same pattern holds
				// for every setter below.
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



        public ObjectId IDParentManualGroup
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDParentManualGroup);
            }
            set
            {
				ValidatePropertyValue(ObjectType.Properties.IDParentManualGroup, value, "IDParentManualGroup");

				// The new id is written before the notification, because OnObjectParentChanged
				// reads the parent id back from RawData.
				SetValue(ObjectType.Properties.IDParentManualGroup, value);
                // Uses CurrentUser, so the parent change is applied as seen by the current user.
                OnObjectParentChanged(CurrentUser);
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
				ValidatePropertyValue(ObjectType.Properties.AccountDisabled, value, "AccountDisabled");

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
				// Setting this text directly skips ValidityDate's null check and serialization;
				// only this property's validation applies.
				ValidatePropertyValue(ObjectType.Properties.Validity, value, "Validity");

				SetValue(ObjectType.Properties.Validity, value);
            }
        }
        #endregion
         

        //-----------------------------
        //  ASSOCIATIONS
        //-----------------------------

        #region Associations

        private SsoManualGroupPropertyValues _collSsoManualGroupPropertyValues;
        public SsoManualGroupPropertyValues SsoManualGroupPropertyValues
        {
            get
            {
                // The initializer runs only while the field is null. When Id is null it returns
                // null and creates no collection, because there is no id to filter children by.
                return EnsureInitialized(ref _collSsoManualGroupPropertyValues, () =>
                {
					SsoManualGroupPropertyValues result = null;
					if (Id != null)
					{
						result = Repository.Factory.CreateSsoManualGroupPropertyValues(this, false);
						// The collection takes on this object's partial-load state.
						result.IsPartiallyLoaded = IsPartiallyLoaded;
						// Holds property values whose IDCombAuthObj equals this object's id text
						// in upper case, so an id printing as ab-1 is matched as AB-1.
						result.Init(SsoManualGroupPropertyValue.ObjectType.Properties.IDCombAuthObj, this.Id.ToString().ToUpper());
					}
					return result;
				});
            }
        }
        private SsoCustomGroupManualGroups _collSsoCustomGroupManualGroups;
        public SsoCustomGroupManualGroups SsoCustomGroupManualGroups
        {
            get
            {
                return EnsureInitialized(ref _collSsoCustomGroupManualGroups, () =>
                {
					SsoCustomGroupManualGroups result = null;
					if (Id != null)
					{
						result = Repository.Factory.CreateSsoCustomGroupManualGroups(this, false);
						result.IsPartiallyLoaded = IsPartiallyLoaded;
						// Custom-group links are filtered on their IDManualGroup property, using
						// the same upper-cased id text.
						result.Init(SsoCustomGroupManualGroup.ObjectType.Properties.IDManualGroup, this.Id.ToString().ToUpper());
					}
					return result;
				});
            }
        }
        private SsoCustomUserManualGroups _collSsoCustomUserManualGroups;
        public SsoCustomUserManualGroups SsoCustomUserManualGroups
        {
            get
            {
                return EnsureInitialized(ref _collSsoCustomUserManualGroups, () =>
                {
					SsoCustomUserManualGroups result = null;
					if (Id != null)
					{
						result = Repository.Factory.CreateSsoCustomUserManualGroups(this, false);
						result.IsPartiallyLoaded = IsPartiallyLoaded;
						// Custom-user links are likewise filtered on IDManualGroup.
						result.Init(SsoCustomUserManualGroup.ObjectType.Properties.IDManualGroup, this.Id.ToString().ToUpper());
					}
					return result;
				});
            }
        }
        private SsoManualGroupRoles _collSsoManualGroupRoles;
        public SsoManualGroupRoles SsoManualGroupRoles
        {
            get
            {
                return EnsureInitialized(ref _collSsoManualGroupRoles, () =>
                {
					SsoManualGroupRoles result = null;
					if (Id != null)
					{
						result = Repository.Factory.CreateSsoManualGroupRoles(this, false);
						result.IsPartiallyLoaded = IsPartiallyLoaded;
						// Roles are filtered on IDCombAuthObj, like the property values.
						result.Init(SsoManualGroupRole.ObjectType.Properties.IDCombAuthObj, this.Id.ToString().ToUpper());
					}
					return result;
				});
            }
        }
        private SsoManualUserManualGroups _collSsoManualUserManualGroups;
        public SsoManualUserManualGroups SsoManualUserManualGroups
        {
            get
            {
                return EnsureInitialized(ref _collSsoManualUserManualGroups, () =>
                {
					SsoManualUserManualGroups result = null;
					if (Id != null)
					{
						result = Repository.Factory.CreateSsoManualUserManualGroups(this, false);
						result.IsPartiallyLoaded = IsPartiallyLoaded;
						// Manual-user links are filtered on IDManualGroup.
						result.Init(SsoManualUserManualGroup.ObjectType.Properties.IDManualGroup, this.Id.ToString().ToUpper());
					}
					return result;
				});
            }
        }
        private SsoManualGroups _collSsoManualGroups;
        public SsoManualGroups SsoManualGroups
        {
            get
            {
                return EnsureInitialized(ref _collSsoManualGroups, () =>
                {
					SsoManualGroups result = null;
					if (Id != null)
					{
						result = Repository.Factory.CreateSsoManualGroups(this, false);
						result.IsPartiallyLoaded = IsPartiallyLoaded;
						// Child groups are filtered on the IDParentManualGroup property this
						// object also stores, which forms the group hierarchy that IsMyParent and
						// OnObjectParentChanged work with.
						result.Init(ObjectType.Properties.IDParentManualGroup, this.Id.ToString().ToUpper());
					}
					return result;
				});
            }
        }
		#endregion

        internal override void InitializeDefaultValues(ArrayList data)
        {
                    // New objects start with an empty name and AccountDisabled false. The other
                    // fields are left as the data list already holds them.
                    data[ObjectType.Properties.Name.Index] = string.Empty;
                    data[ObjectType.Properties.AccountDisabled.Index] = false;
            
        }
    }
}
