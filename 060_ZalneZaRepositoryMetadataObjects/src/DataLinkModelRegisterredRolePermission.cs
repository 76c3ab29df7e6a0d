using System;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Objects 'DataLinkModelRegisterredRolePermission'.
    /// </summary>
    public class DataLinkModelRegisterredRolePermission : DataObjectBase
    {
        /// <summary>
        /// A single descriptor instance shared by all objects of this type; the property accessors
        /// below read their column descriptors from it.
        /// </summary>
        public static readonly ObjectDescriptorClasses.DataLinkModelRegisterredRolePermission ObjectType = ObjectDescriptors.DataLinkModelRegisterredRolePermission;

        /// <summary>
        /// Overridden base method.
        /// </summary>
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        /// <summary>
        /// Object constructor.
        /// Note: this class is not intended to be explicitly instantiated.
        /// </summary>
        protected internal DataLinkModelRegisterredRolePermission()
            : base()
        {
        }

        #region Internal methods
		
		// Indices of values loaded in InitializeDefaultValues (used in InitNewObject (DataObjectBase))
        internal override int InitialCapacity
        {
            // Three value slots, the same count the bulk data rows use.
            get { return 3; }
        }

        /// <summary>
        /// Overridden base method.
        /// </summary>
        internal override void Cleanup()
        {
            // Note: raw data is not recyclable

            RawData.Invalidate();
        }

        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            /* EMPTY */
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
            /* EMPTY */
        }

        /// <summary>
        /// Overridden base method. Note: since the operation is initiated by the child, the child should have the required meta-information to proceed.
        /// Also, the meta-information for both objects is initialized before the notification is sent (OnChildCreated / OnChildObjectsInBulkAdded).
        /// </summary>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // The unwrapped packet is unused because this type has no child objects.
            var data = ObjectDescriptorPacketExtension.Unwrap(notification.ObjectTypePacket);
        }

        /// <summary>
        /// Overridden base method. Note: since the operation is initiated by the child, the child should have the required meta-information to proceed.
        /// Bulk operations do not intialize the childs on the server side; they will be initialized explicitly, on-demand, when required.
        /// </summary>
        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        /// <summary>
        /// Overridden base method.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            var objectType = dataObject.GetObjectType();

            // Always false: this type accepts no child objects.
            return false;
        }

        /// <summary>
        /// Overridden base method.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // Invalid objects are skipped and count as success; only checked-out or new objects
            // are written.
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    // A failed write returns false only when UpdateData does not throw itself.
                    if (!UpdateData(throwException, immediateCheckin))
                        return false;
                }
            }
            return true;
        }
		
		/// <summary>
        /// Overridden. Checks if parentObject is the parent of this instance.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // Note: In special cases there are multiple parents of the same type of a particular object

            if (parentObject == null)
                // Parent is not initialized yet
                return true;

            // Parent has been provided, perform checks
            if (parentObject.Id == RawData.GetValue<ZalneZa.Common.ObjectId>(user, ObjectType.Properties.IDRolePerm))
                return true;

            // With a parent given, it must match the IDRolePerm foreign key; a missing parent
            // always matches.
            return false;
        }

        /// <summary>
        /// Overridden. Called after the foreign key of the owner collection of this object has been changed.
        /// Note: Invariant check is performed in the ObjectParentChanged() method that is called after IDOwner is modified
        /// This allows the designer to set proper validation rules when the foreign key field is part of the unique index
        /// </summary>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Note: the parent IDOwner is one of the unique index properties; no further checks required.

            ApplyParentChanges(RawData.GetValue<ZalneZa.Common.ObjectId>(user, ObjectType.Properties.IDRolePerm));
        }

        /// <summary>
        /// No child data to take from a bulk load.
        /// </summary>
        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
            /* EMPTY */
        }
        #endregion

        #region Additional Methods and Objects

        /// <summary>
        /// History interface.
        /// </summary>
        public DataLinkModelRegisterredRolePermissionHistories History
        {
            // A new history collection is created on each access.
            get { return Repository.Factory.CreateDataLinkModelRegisterredRolePermissionHistories(Repository, this); }
        }

        /// <summary>
        /// Direct aceess to property DataLinkModelRolePermission.
        /// </summary>
        public ZalneZa.Common.ObjectId DataLinkModelRolePermissionID
        {
            get
            {
                // Raw foreign key value; unlike the object property below it does not throw when
                // empty.
                return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDRolePerm);
            }
            internal set
            {
                // Internal setter that skips validation and parent change handling.
                SetValue(ObjectType.Properties.IDRolePerm, value);
            }
        }

        /// <summary>
        /// Access to property DataLinkModelRolePermission.
        /// </summary>
        public DataLinkModelRolePermission DataLinkModelRolePermission
        {
            get
            {
                // An empty key throws instead of returning null, so a new object must have its
                // parent set before this is read.
                var id = GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDRolePerm);
                if (ZalneZa.Common.ObjectId.IsNullOrEmpty(id))
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "DataLinkModelRolePermission");

                // Resolved through the cache or a database select on each read.
                return DataLinkModelRolePermissions.GetOrSelect(Repository, id);
            }
            set
            {
                // Note: set the foreign key to the value of the object's identifier
                // Note: refresh the parent to update the collection from the parent object that contains this instance

                ValidateObjectPropertyValue(ObjectType.Properties.IDRolePerm, value, "IDRolePerm");                

                SetValue(ObjectType.Properties.IDRolePerm, value.Id);
                // Parent changes are applied after the key is set, because they read the new key
                // value.
                OnObjectParentChanged(CurrentUser);
            }
        }
		
        /// <summary>
        /// Direct aceess to property RegisterredApplication.
        /// </summary>
        public ZalneZa.Common.ObjectId RegisterredApplicationID
        {
            get
            {
                return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDRegisterredApplication);
            }
            internal set
            {
                SetValue(ObjectType.Properties.IDRegisterredApplication, value);
            }
        }

        /// <summary>
        /// Access to property RegisterredApplication.
        /// </summary>
        public RegisterredApplication RegisterredApplication
        {
            get
            {
                var id = GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDRegisterredApplication);
                if (ZalneZa.Common.ObjectId.IsNullOrEmpty(id))
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "RegisterredApplication");

                // Resolved through the cache or a database select on each read; an empty id throws
                // above.
                return RegisterredApplications.GetOrSelect(Repository, id);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDRegisterredApplication, value, "RegisterredApplication");

                // Unlike the parent link, this reference triggers no parent change handling.
                SetValue(ObjectType.Properties.IDRegisterredApplication, value.Id);
            }
        }

        #endregion

        internal override void InitializeDefaultValues(ArrayList data)
        {
            /* EMPTY */
        }
    }
    
    /// <summary>
    /// Objects 'DataLinkModelRegisterredRolePermission' bulk collection.
    /// </summary>
    public sealed class DataLinkModelRegisterredRolePermissionBulk : BulkCollection
    {
        internal DataLinkModelRegisterredRolePermissionBulk(int parentIndex, Func<ZalneZa.Common.ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Adds a new row of data.
        /// </summary>
        /// <returns>A new DataLinkModelRegisterredRolePermissionBulkData instance.</returns>
        public DataLinkModelRegisterredRolePermissionBulkData AddData()
        {
            // Each row takes the parent index and getter of the bulk, so all rows share one
            // parent.
            var result = new DataLinkModelRegisterredRolePermissionBulkData(ParentIndex, ParentGetter);
            Append(result);
            return result;
        }
    }
    
    /// <summary>
    /// Objects 'DataLinkModelRegisterredRolePermission' bulk data as simple properties (the class type is recognized by the bulk factory)
    /// Note: designed as a class to allow more complex operations in the near future.
    /// </summary>
    public sealed class DataLinkModelRegisterredRolePermissionBulkData : BulkDataBase
    {
        /// <summary>
        /// Three columns per row, matching InitialCapacity of the object.
        /// </summary>
        internal DataLinkModelRegisterredRolePermissionBulkData(int parentIndex, Func<ZalneZa.Common.ObjectId> parentGetter)
            : base(3, parentIndex, parentGetter)
        {
        }

        #region DataLinkModelRegisterredRolePermission

        /// <summary>
        /// The DataLinkModelRegisterredRolePermission property 'DataLinkModelRolePermissionID'.
        /// </summary>
		public ZalneZa.Common.ObjectId DataLinkModelRolePermissionID
		{
			// Values are read by the descriptor's ordinal index, so the row layout must match the
			// descriptor.
			get { return DataConversion.ToObjectId(Data[ObjectDescriptors.DataLinkModelRegisterredRolePermission.Properties.IDRolePerm.OrdinalIndex]); }
			set { Data[ObjectDescriptors.DataLinkModelRegisterredRolePermission.Properties.IDRolePerm.OrdinalIndex] = value; }
		}
		/// <summary>
        /// The DataLinkModelRegisterredRolePermission property 'RegisterredApplicationID'.
        /// </summary>
		public ZalneZa.Common.ObjectId RegisterredApplicationID
		{
			get { return DataConversion.ToObjectId(Data[ObjectDescriptors.DataLinkModelRegisterredRolePermission.Properties.IDRegisterredApplication.OrdinalIndex]); }
			set { Data[ObjectDescriptors.DataLinkModelRegisterredRolePermission.Properties.IDRegisterredApplication.OrdinalIndex] = value; }
		}

        #endregion

        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.DataLinkModelRegisterredRolePermission; }
        }

        protected override void InitializeDefaultValues()
        {
            /* EMPTY */
        }
        
        /// <summary>
        /// Nothing to add because this type has no children.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
            // Note: no childs implemented by this object type

            // Note: the list is not empty and contains the current item (will be updated/overriden when DataRow is created)
        }
    }
}
