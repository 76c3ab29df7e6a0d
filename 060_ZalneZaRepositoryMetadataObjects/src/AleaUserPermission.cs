using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Common.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Object represents a single AleaUserPermission element in repository.
    /// </summary>
    public class AleaUserPermission : DataObjectBase
    {
        protected internal AleaUserPermission()
        {
        }

        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        internal override int InitialCapacity
        {
            // Initial capacity of the raw data store for this object.
            get { return 4; }
        }
        internal override void Cleanup()
        {
            RawData.Invalidate();
        }

        internal override void InvalidateCollections(
                bool recursive, 
                bool keepPrivateData, 
                InvalidationType invalidationType)
        {
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
        }
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            ObjectDescriptor owner = notification.ObjectTypePacket.Unwrap();
        }
 
        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }
        /// <summary>
        /// Adds relation between this and child objects. This method is the hierarchy independent method for collections of objects. 
        /// </summary>
        /// <param name="dataObject">Object which should be added to this.</param>
        /// <returns>True if object is added.</returns>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            ObjectDescriptor objectType = dataObject.GetObjectType();
            return false;
        }

        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // Only valid objects that are checked out or new are written; anything else counts as
            // success without an update.
            if (IsValid && (IsCheckedout || IsNew))
            {
                // A failed write is reported as false, and is thrown only when throwException asks
                // for it.
                if (!UpdateData(throwException, immediateCheckin))
                {
                    return false;
                }
            }

            return true;
        }

        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // With no parent object to compare against, every parent check passes.
            if (parentObject == null) { return true; }
            // The parent is the model whose id matches the IDProjectOrModel value visible to the
            // given user.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectOrModel)) { return true; }
            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Parent membership follows the IDProjectOrModel value, so changing it moves the
            // object between parent collections.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectOrModel));
        }

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {

        }
        

        /// <summary>
        /// The history of this object.
        /// </summary>
        public AleaUserPermissionHistories History
        {
            get
            {
                // A new history collection is created on every access.
                return this.Repository.Factory.CreateAleaUserPermissionHistories(this.Repository, this);
            }
        }


        /// <summary>
        /// Reads/writes the value of data object's property PermissionID.
        /// </summary>
        public ObjectId PermissionID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDPermission);
            }
            internal set
            {
                SetValue(ObjectType.Properties.IDPermission, value);
            }
        }

        /// <summary>
        /// Reads/writes the UO object in data collection specified by the value of data object's property PermissionID.
        /// </summary>
        public Permission Permission
        {
            get
            {
                ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDPermission);
                // An empty permission id throws instead of returning null.
                if (ObjectId.IsNullOrEmpty(id)) { throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "Permission"); }
                return Permissions.GetOrSelect(this.Repository, id);
            }
            set
            {
                // The value is validated before its id is stored, so only the id is kept, not the
                // object.
                ValidateObjectPropertyValue(ObjectType.Properties.IDPermission, value, "Permission");
                SetValue(ObjectType.Properties.IDPermission, value.Id);
            }
        }


        /// <summary>
        /// Reads/writes the value of data object's property AuthorizationObjectID.
        /// </summary>
        public ObjectId AuthorizationObjectID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject);
            }
            internal set
            {
                SetValue(ObjectType.Properties.IDAuthorizationObject, value);
            }
        }

        /// <summary>
        /// Reads/writes the UO object in data collection specified by the value of data object's property AuthorizationObjectID.
        /// </summary>
        public AuthorizationObject AuthorizationObject
        {
            get
            {
                ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject);
                // An empty authorization object id throws rather than yielding null.
                if (ObjectId.IsNullOrEmpty(id)) { throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "AuthorizationObject"); }
                return AuthorizationObjects.GetOrSelect(this.Repository, id);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDAuthorizationObject, value, "AuthorizationObject");
                SetValue(ObjectType.Properties.IDAuthorizationObject, value.Id);
            }
        }


        /// <summary>
        /// Reads/writes the value of data object's property AleaID.
        /// </summary>
        public ObjectId AleaID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel);
            }
            internal set
            {
                SetValue(ObjectType.Properties.IDProjectOrModel, value);
            }
        }

        /// <summary>
        /// Reads/writes the UO object in data collection specified by the value of data object's property AleaID.
        /// </summary>
        public Alea Alea
        {
            get
            {
                ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel);
                // An empty model id throws; AleaID can be used to test for emptiness without the
                // exception.
                if (ObjectId.IsNullOrEmpty(id)) { throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "Alea"); }
                return Aleas.GetOrSelect(this.Repository, id);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectOrModel, value, "Alea");
                SetValue(ObjectType.Properties.IDProjectOrModel, value.Id);
                // Setting the model also changes the parent, so parent changes are applied right
                // after the id is stored.
                OnObjectParentChanged(CurrentUser);
            }
        }

        

        internal override void InitializeDefaultValues(ArrayList data)
        {
        }


        /// <summary>
        /// Static reference to AleaUserPermission object type.
        /// </summary>
        public static readonly ObjectDescriptorClasses.AleaUserPermission ObjectType
                     = ObjectDescriptors.AleaUserPermission;
    }
}
