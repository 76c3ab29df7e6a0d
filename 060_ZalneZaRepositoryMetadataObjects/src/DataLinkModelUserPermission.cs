/*
 * Represents one user permission record that links a permission, an authorization object and a
 * data link model, keeping the three references as object ids in the object's raw data. Each
 * reference has an id property and an object property resolved on demand, and reading the object
 * property throws when the id is null or empty. The IDProjectOrModel value also serves as the
 * parent link: IsMyParent compares it with a collection's owner, and the DataLinkModel setter
 * writes it and then reapplies the parent. Child handling, bulk loading and collection
 * invalidation do nothing here.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class DataLinkModelUserPermission : DataObjectBase
    {
        #region [ Constructors ]

        /// <summary>
        /// This constructor is for internal use only. Developers should use a more specialized constructor, but 
        /// with more parameters that belong to the class being initiated.
        /// </summary>
        protected internal DataLinkModelUserPermission()
        {
        }

        #endregion


        #region [ Object Descriptor ]

        /// <summary>
        /// Static descriptor for this type; its Properties entries are the keys used below to read
        /// and write each stored id.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.DataLinkModelUserPermission ObjectType = ObjectDescriptors.DataLinkModelUserPermission;
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }
        #endregion


        #region [ Concrete Implementation and Overrides ]

        internal override int InitialCapacity
        {
            get { return 4; }
        }

        /// <summary>
        /// Cleanup only invalidates the raw data values and releases no other state.
        /// </summary>
        internal override void Cleanup()
        {
            RawData.Invalidate();
        }

        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        /// <summary>
        /// <para>This method is used internally by the object.</para>
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            ObjectDescriptor typeOfChild = notification.ObjectTypePacket.Unwrap();
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        /// <summary>
        /// Always returns false, so this object never takes a child object through this path.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            ObjectDescriptor typeOfChild = dataObject.GetObjectType();
            return false;
        }
        
        /// <summary>
        /// <para>This method is used internally by the object.</para>
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // Returns false only when the object is valid, is checked out or new, and UpdateData
            // fails. An invalid object, or a valid one that is neither checked out nor new, counts
            // as success without any write.
            if (this.IsValid)
            {
                if (this.IsCheckedout || this.IsNew)
                {
                    if (!this.UpdateData(throwException, immediateCheckin))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent means no owner is given, so the parent check passes. The base
            // collection filter combines this result with the visibility check.
            if (parentObject == null)
            {
                // it is detached
                return true;
            }
            // Matches by id. For example, a collection owned by the model whose id equals the
            // stored IDProjectOrModel keeps this record, and any other owner filters it out.
            if (parentObject.Id == this.RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectOrModel))
            {
                return true;
            }
            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Reads the parent id through the given user's view of the raw data, so it must run
            // after IDProjectOrModel is written, as the DataLinkModel setter does.
            base.ApplyParentChanges(this.RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectOrModel));
        }

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }
        #endregion

        #region [ Properties ]
        /// <summary>
        /// Each read builds a new history collection through the factory, with this object as its
        /// parent.
        /// </summary>
        public DataLinkModelUserPermissionHistories History
        {
            get
            {
                return this.Repository.Factory.CreateDataLinkModelUserPermissionHistories(this.Repository, this);
            }
        }

        #region IDPermission
        public ObjectId PermissionID { get { return this.GetValue<ObjectId>(ObjectType.Properties.IDPermission); } 
			internal set { this.SetValue<ObjectId>(ObjectType.Properties.IDPermission, value); } } /// Lazy load
        /// <summary>
        /// Reading throws EmptyMemberPropertyException on an empty id instead of returning null.
        /// The setter validates the value against the property before storing only its Id.
        /// </summary>
        public ZalneZa.Repository.Metadata.Objects.Permission Permission { get { var id = this.GetValue<ObjectId>(ObjectType.Properties.IDPermission); if (ObjectId.IsNullOrEmpty(id)) { throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "Permission"); } return Permissions.GetOrSelect(this.Repository, id); } set { this.ValidateObjectPropertyValue(ObjectType.Properties.IDPermission, value, "Permission"); this.SetValue<ObjectId>(ObjectType.Properties.IDPermission, value.Id); } }
        #endregion

        #region IDAuthorizationObject
        public ObjectId AuthorizationObjectID { get { return this.GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject); } 
			internal set { this.SetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject, value); } } /// Lazy load
        public ZalneZa.Repository.Metadata.Objects.AuthorizationObject AuthorizationObject { get { var id = this.GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject); if (ObjectId.IsNullOrEmpty(id)) { throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "AuthorizationObject"); } return AuthorizationObjects.GetOrSelect(this.Repository, id); } set { this.ValidateObjectPropertyValue(ObjectType.Properties.IDAuthorizationObject, value, "AuthorizationObject"); this.SetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject, value.Id); } }
        #endregion

        #region IDProjectOrModel
        public ObjectId DataLinkModelID { get { return this.GetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel); } 
			internal set { this.SetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel, value); } } /// Lazy load
        /// <summary>
        /// Unlike the other two setters, this one calls OnObjectParentChanged after storing the id,
        /// so assigning a model reapplies the parent from the new id. Lookup goes through
        /// DataLinkModels.GetOrSelect, which tries the cache before selecting.
        /// </summary>
        public ZalneZa.Repository.Metadata.Objects.DataLinkModel DataLinkModel { get { var id = this.GetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel); if (ObjectId.IsNullOrEmpty(id)) { throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "DataLinkModel"); } return DataLinkModels.GetOrSelect(this.Repository, id); } set { this.ValidateObjectPropertyValue(ObjectType.Properties.IDProjectOrModel, value, "DataLinkModel"); this.SetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel, value.Id); this.OnObjectParentChanged(this.CurrentUser); } }
        #endregion
      
        internal override void InitializeDefaultValues(System.Collections.ArrayList data)
        {
            
        }
        #endregion

        
    }
}
