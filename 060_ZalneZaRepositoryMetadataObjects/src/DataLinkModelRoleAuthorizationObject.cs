/*
 * Represents one link between a DataLinkModelRole and an AuthorizationObject, stored as two ids in
 * RawData. The role id is the parent link: IsMyParent compares against it, and
 * OnObjectParentChanged passes it to ApplyParentChanges. Setting DataLinkModelRole triggers that
 * change, while the authorization object id is a plain reference. Navigation properties resolve
 * ids to objects through the target type's GetOrSelect, which checks the repository cache first.
 * The type has no child collections, so the child-related overrides do nothing or report false.
 */
using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// The object representing instances of business object DataLinkModelRoleAuthorizationObject (DataLinkModelRoleAuthorizationObject).
    /// </summary>
    public class DataLinkModelRoleAuthorizationObject : DataObjectBase
    {
        #region Provided object type instances

        /// <summary>
        /// The (meta) type instance of the DataLinkModelRoleAuthorizationObject object.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.DataLinkModelRoleAuthorizationObject ObjectType = ObjectDescriptors.DataLinkModelRoleAuthorizationObject;

        #endregion

        #region Internal construction

        //Internal Construction, static Create() factory methods!!
        protected internal DataLinkModelRoleAuthorizationObject()
        {
        }

        #endregion

        #region DataObjectBase overrides

        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        #endregion

        #region Internal/Abstract overrides

        internal override int InitialCapacity
        {
            get
            {
                return 3;
            }
        }
        
        internal override void Cleanup()
        {
            RawData.Invalidate();
        }

        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
            
        }

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // The packet is unwrapped but nothing is added, since this type has no children.
            notification.ObjectTypePacket.Unwrap();

        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        { 
        }

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            var childObjectType = dataObject.GetObjectType();
            
            // Every child type is refused, so the method always returns false.
            return false;
        }


        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // Only a valid object that is checked out or new is written. Any other state returns
            // true without calling UpdateData, and false comes back only when UpdateData fails.
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!UpdateData(throwException,immediateCheckin))
                        return false;
                }
            }
            return true;
        }

        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent counts as a match; otherwise the parent's Id must equal the IDRole
            // read for the given user.
            if (parentObject == null)
                return true;
            
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole))
                return true;
            
            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // The new parent is taken from IDRole, so this must run after IDRole has been written,
            // as the DataLinkModelRole setter does.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole));
        }

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, Bulk.BulkLoadData> bulkData)
        { 
        }

        public DataLinkModelRoleAuthorizationObjectHistories History
        {
            // Each read builds a new histories object through the factory.
            get { return this.Repository.Factory.CreateDataLinkModelRoleAuthorizationObjectHistories(this.Repository, this); }
        }

        #endregion

        #region Strongly typed data properties

        public ObjectId DataLinkModelRoleID
        { 
            get { return GetValue<ObjectId>(ObjectType.Properties.IDRole); }
            internal set { SetValue(ObjectType.Properties.IDRole, value); }
        }
        public DataLinkModelRole DataLinkModelRole
        {
            get 
            {
                ObjectId objectId = GetValue<ObjectId>(ObjectType.Properties.IDRole);
                // An unset role id throws EmptyMemberPropertyException instead of returning null;
                // otherwise the role is resolved, with type checking, through
                // DataLinkModelRoles.GetOrSelect.
                if (ObjectId.IsNullOrEmpty(objectId))
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "DataLinkModelRole");

                return DataLinkModelRoles.GetOrSelect(this.Repository, objectId, true); 
            }
            set
            {
                // The value is validated and its Id stored, and only then is OnObjectParentChanged
                // called with the current user, so the re-parenting sees the new IDRole.
                ValidateObjectPropertyValue(ObjectType.Properties.IDRole, value, "IDRole");
                SetValue(ObjectType.Properties.IDRole, value.Id);
                OnObjectParentChanged(CurrentUser);
            }
        }

        public ObjectId AuthorizationObjectID
        { 
            get { return GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject); }
            internal set { SetValue(ObjectType.Properties.IDAuthorizationObject, value); }
        }
        public AuthorizationObject AuthorizationObject
        {
            get 
            {
                ObjectId objectId = GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject);
                // As with the role getter, an empty id throws; otherwise the object comes from
                // AuthorizationObjects.GetOrSelect.
                if (ObjectId.IsNullOrEmpty(objectId))
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "AuthorizationObject");

                return AuthorizationObjects.GetOrSelect(this.Repository, objectId, true); 
            }
            set
            {
                // Unlike the role setter, no parent change follows, because IsMyParent and
                // OnObjectParentChanged look only at IDRole.
                ValidateObjectPropertyValue(ObjectType.Properties.IDAuthorizationObject, value, "AuthorizationObject");
                SetValue(ObjectType.Properties.IDAuthorizationObject, value.Id);
            }
        }

        internal override void InitializeDefaultValues(ArrayList data)
        {
        }

        #endregion
    }
}
