/*
 * Represents a preferred-role record that links a data link model to an authorization object and a
 * role. All three are held as ids in RawData and resolved to objects on demand through each type's
 * GetOrSelect. It owns no child collections, so the child-related overrides do nothing and
 * AddChildObject accepts nothing. The model id also serves as the parent link: IsMyParent compares
 * against it, and setting DataLinkModel reapplies the parent. Updates are written only for valid
 * objects that are checked out or new.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    using System.Collections;
    using System.Collections.Generic;
    using ZalneZa.Common;
    using ZalneZa.Repository.Common.Exceptions;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata.Objects.Bulk;

    public class DataLinkModelPreferredRole : DataObjectBase
    {
        /// <summary>
        /// Shared descriptor whose Properties supply the keys for every value read and written
        /// here.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.DataLinkModelPreferredRole ObjectType =
            ObjectDescriptors.DataLinkModelPreferredRole;

        #region Constructor
        protected internal DataLinkModelPreferredRole()
        {
        }
        #endregion

        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        internal override int InitialCapacity
        {
            get { return 4; }
        }

        /// <summary>
        /// Invalidates the raw data store; there are no child collections to clear.
        /// </summary>
        internal override void Cleanup()
        {
            this.RawData.Invalidate();
        }

        #region ChildCollectionProperties
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        #endregion

        #region OnChildObject
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            var typePacket = notification.ObjectTypePacket.Unwrap();

        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        /// <summary>
        /// Always returns false, so no child object is ever attached to this object.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            var objectType = dataObject.GetObjectType();
            return false;
        }
        #endregion

        #region Perform
        /// <summary>
        /// Writes through UpdateData only when the object is valid and either checked out or new.
        /// Otherwise nothing is written and true is returned, so false means only that UpdateData
        /// failed.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            if (this.IsValid && (this.IsCheckedout || this.IsNew))
            {
                if (!this.UpdateData(throwException, immediateCheckin))
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region IsMyParent
        /// <summary>
        /// A null parent counts as a match. Otherwise the parent's Id must equal the model id as
        /// read for the given user.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
                return true;
            if (parentObject.Id == this.RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectOrModel))
                return true;
            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Reads the model id for the given user and passes it to ApplyParentChanges.
            this.ApplyParentChanges(this.RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectOrModel));
        }
        #endregion

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }

        internal override void InitializeDefaultValues(ArrayList data)
        {
            //NOP
        }

        #region History
        /// <summary>
        /// Gets the history for object.
        /// </summary>
        public DataLinkModelPreferredRoleHistories History
        {
            get
            {
                // Creates a new histories collection through the factory on each access.
                return this.Repository.Factory.CreateDataLinkModelPreferredRoleHistories(this.Repository, this);
            }
        }
        #endregion

        #region Properties and Methods
        /// <summary>
        /// Gets the data link model id.
        /// </summary>
        public ObjectId DataLinkModelID
        {
            get { return this.GetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel); }
            // The internal setter writes the id without the validation or parent update that the
            // DataLinkModel setter performs.
            internal set { this.SetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel, value); }
        }

        /// <summary>
        /// Gets the data link model.
        /// </summary>
        public DataLinkModel DataLinkModel
        {
            get
            {
                ObjectId objectId = this.GetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel);
                // Throws EmptyMemberPropertyException when no model id is stored, rather than
                // returning null. The AuthorizationObject and DataLinkModelRole getters follow the
                // same rule.
                if (ObjectId.IsNullOrEmpty(objectId)) { throw new EmptyMemberPropertyException(this.GetType(), ObjectType, this.Id, "DataLinkModel"); }
                return DataLinkModels.GetOrSelect(this.Repository, objectId);
            }
            set
            {
                // Validates first, then stores the new id, then reapplies the parent.
                // OnObjectParentChanged reads the id back, so it must run after SetValue.
                this.ValidateObjectPropertyValue(ObjectType.Properties.IDProjectOrModel, value, "DataLinkModel");
                this.SetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel, value.Id);
                this.OnObjectParentChanged(this.CurrentUser);
            }
        }
        /// <summary>
        /// Gets the authorization object id.
        /// </summary>
        public ObjectId AuthorizationObjectID
        {
            get { return this.GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject); }
            internal set { this.SetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject, value); }
        }

        /// <summary>
        /// Gets the authorization object.
        /// </summary>
        public AuthorizationObject AuthorizationObject
        {
            get
            {
                ObjectId objectId = this.GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject);
                if (ObjectId.IsNullOrEmpty(objectId)) { throw new EmptyMemberPropertyException(this.GetType(), ObjectType, this.Id, "AuthorizationObject"); }

                return AuthorizationObjects.GetOrSelect(this.Repository, objectId);
            }
            set
            {
                // Unlike the DataLinkModel setter, this one does not call OnObjectParentChanged,
                // since IsMyParent and OnObjectParentChanged use only the model id.
                this.ValidateObjectPropertyValue(ObjectType.Properties.IDAuthorizationObject, value, "AuthorizationObject");
                this.SetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject, value.Id);
            }
        }
        /// <summary>
        /// Gets the DataLinkModelRole id.
        /// </summary>
        public ObjectId DataLinkModelRoleID
        {
            get { return this.GetValue<ObjectId>(ObjectType.Properties.IDRole); }
            internal set { this.SetValue<ObjectId>(ObjectType.Properties.IDRole, value); }
        }

        /// <summary>
        /// Gets the DataLinkModelRole.
        /// </summary>
        public DataLinkModelRole DataLinkModelRole
        {
            get
            {
                ObjectId objectId = this.GetValue<ObjectId>(ObjectType.Properties.IDRole);
                if (ObjectId.IsNullOrEmpty(objectId)) { throw new EmptyMemberPropertyException(this.GetType(), ObjectType, this.Id, "DataLinkModelRole"); }

                return DataLinkModelRoles.GetOrSelect(this.Repository, objectId);
            }
            set
            {
                // Stores only the role id; the parent link is not touched.
                this.ValidateObjectPropertyValue(ObjectType.Properties.IDRole, value, "DataLinkModelRole");
                this.SetValue<ObjectId>(ObjectType.Properties.IDRole, value.Id);
            }
        }
        #endregion
    }
}
