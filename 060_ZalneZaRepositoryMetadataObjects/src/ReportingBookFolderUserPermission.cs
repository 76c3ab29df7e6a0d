namespace ZalneZa.Repository.Metadata.Objects
{
    #region Using Directives

    using System.Collections;
    using ZalneZa.Common;
    using System.Collections.Generic;

    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Common;
    using ZalneZa.Repository.Common.Exceptions;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Metadata.Generated;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata.Exceptions;
    using ZalneZa.Repository.Metadata.Objects.Bulk;
    using ZalneZa.Repository.Metadata.Objects.View;

    #endregion

    /// <summary>
    /// Defines methods and properties of class for ReportingBookFolderUserPermission metadata object.
    /// </summary>
    public class ReportingBookFolderUserPermission : DataObjectBase
    {
        #region Fields

        /// <summary>
        /// Gets an object that describes the metadata type. This property is normally accessed on a type object, for example:
        /// <code language="C#">var propertyDataLength = ReportingBookFolderUserPermission.ObjectType.Properties.AnyProperty.DataLength.</code> 
        /// </summary>
        public static readonly ObjectDescriptorClasses.ReportingBookFolderUserPermission ObjectType = ObjectDescriptors.ReportingBookFolderUserPermission;

        #endregion

        #region Initialization

        /// <summary>
        /// Prevents the default instantiation of objects based on this type.
        /// </summary>
        protected internal ReportingBookFolderUserPermission()
        {
        }

        #endregion

        #region DataObjectBase members

        /// <summary>
        /// Gets an object that describes the metadata type.
        /// </summary>
        /// <returns></returns>
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        /// <summary>
        /// Initial capacity of values collection
        /// </summary>
        internal override int InitialCapacity
        {
            get { return 4; }
        }

        internal override void Cleanup()
        {
            this.RawData.Invalidate();
        }

        /// <summary>
        /// Performs the invalidation (and/or refreshing) of properties that are collections.
        /// </summary>
        /// <param name="recursive">Indicates whether the invalidation should also include all loaded child collections.</param>
        /// <param name="keepPrivateData">Indicates whether the data that is considered private for the current user should be kept or not.</param>
        /// <param name="invalidationType">Specifies the type of invalidation (or refreshing) to be done.</param>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        /// <summary>
        /// Frees data of child objects that are not part of repository transaction.
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            var packet = notification.ObjectTypePacket.Unwrap();
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            var type = dataObject.GetObjectType();
            return false;
        }

        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    bool success = UpdateData(throwException, immediateCheckin);
                    if (!success)
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// A null parent is always accepted. Otherwise the parent's Id must equal the folder id
        /// stored for the given user.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
                return true;
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDFolderReport))
                return true;
            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Reapplies ownership from the stored folder id, so the object follows the folder it
            // now names.
            base.ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDFolderReport));
        }

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }

        #endregion

        #region Public static methods
        #endregion

        #region Properties
        /// <summary>
        /// Gets the history object that provides access to history values of this object's properties.
        /// </summary>
        public ReportingBookFolderUserPermissionHistories History
        {
            // Each access creates a new history collection bound to this object.
            get { return this.Repository.Factory.CreateReportingBookFolderUserPermissionHistories(this.Repository, this); }
        }

        /// <summary>
        /// Gets or sets the value of the property that describes 
        /// </summary>
        public ObjectId ReportingBookFolderID
        {
            get { return this.GetValue<ObjectId>(ObjectType.Properties.IDFolderReport); }
            // The internal setter stores the id only. Unlike the ReportingBookFolder setter, it
            // does not raise a parent change.
            internal set 
            { 
                this.SetValue<ObjectId>(ObjectType.Properties.IDFolderReport, value); 
            }
        }

        /// <summary>
        /// Gets or sets the value of the property that describes 
        /// </summary>
        public ReportingBookFolder ReportingBookFolder
        {
            get 
            {
                // An unset folder id throws rather than returning null. GetOrSelect can still
                // return null when the folder is not visible.
                var objectId = this.GetValue<ObjectId>(ObjectType.Properties.IDFolderReport);
                if (ObjectId.IsNullOrEmpty(objectId))
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ReportingBookFolder");
                return ReportingBookFolders.GetOrSelect(Repository, objectId); 
            }
            set 
            { 
                // The id is stored first, then the parent change is applied for the current user,
                // because OnObjectParentChanged reads the new id back from the data.
                ValidateObjectPropertyValue(ObjectType.Properties.IDFolderReport, value, "ReportingBookFolder");
                this.SetValue<ObjectId>(ObjectType.Properties.IDFolderReport, value.Id);
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
        /// Gets or sets the value of the property that describes 
        /// </summary>
        public ObjectId AuthorizationObjectID
        {
            get { return this.GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject); }
            internal set 
            { 
                this.SetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject, value); 
            }
        }

        /// <summary>
        /// Gets or sets the value of the property that describes 
        /// </summary>
        public AuthorizationObject AuthorizationObject
        {
            get 
            {
                var objectId = this.GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject);
                if (ObjectId.IsNullOrEmpty(objectId))
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "AuthorizationObject");
                return AuthorizationObjects.GetOrSelect(Repository, objectId); 
            }
            set 
            { 
                ValidateObjectPropertyValue(ObjectType.Properties.IDAuthorizationObject, value, "AuthorizationObject");
                // Setting the authorization object changes no ownership. Only the folder acts as
                // parent.
                this.SetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject, value.Id);
            }
        }

        /// <summary>
        /// Gets or sets the value of the property that describes 
        /// </summary>
        public ObjectId PermissionID
        {
            get { return this.GetValue<ObjectId>(ObjectType.Properties.IDPermission); }
            internal set 
            { 
                this.SetValue<ObjectId>(ObjectType.Properties.IDPermission, value); 
            }
        }

        /// <summary>
        /// Gets or sets the value of the property that describes 
        /// </summary>
        public Permission Permission
        {
            get 
            {
                var objectId = this.GetValue<ObjectId>(ObjectType.Properties.IDPermission);
                if (ObjectId.IsNullOrEmpty(objectId))
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "Permission");
                return Permissions.GetOrSelect(Repository, objectId); 
            }
            set 
            { 
                ValidateObjectPropertyValue(ObjectType.Properties.IDPermission, value, "Permission");
                // Setting the permission stores only its id and changes no ownership.
                this.SetValue<ObjectId>(ObjectType.Properties.IDPermission, value.Id);
            }
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// No defaults are set, so all three ids stay empty until assigned, and until then the
        /// matching object getters throw.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
        }

        #endregion
    }
}
