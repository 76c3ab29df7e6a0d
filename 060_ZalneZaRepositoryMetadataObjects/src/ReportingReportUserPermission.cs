using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ObjectDescriptor = ZalneZa.Repository.Common.Metadata.ObjectDescriptor;
using ObjectDescriptorClasses = ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// ReportingReportUserPermission Data Object class. Represents a data object as defined in the repository metadata configuration.
    /// </summary>
    public class ReportingReportUserPermission : DataObjectBase
    {
        /// <summary>
        /// Constructor for internal usage. Use <see cref="ReportingReportUserPermissions.Add()"/> to instantiate new data objects.
        /// </summary>
        protected internal ReportingReportUserPermission()
        {
        }


        #region Abstract Methods
       
       
        /*** 
        | Abstract methods defined in DataObjectBase
        ***/
        public override ObjectDescriptor GetObjectType()
        {
            // Returns the shared static descriptor, so every instance of this class reports one
            // and the same object type.
            return ObjectType;
        }

        internal override int InitialCapacity
        {
            // Starting size for this object's raw data; the record holds a report reference, an
            // authorization object reference and a permission reference besides the base fields.
            get { return 4; }
        }

        internal override void Cleanup()
        {
            // Only the raw data is invalidated here, because this object owns no child collections
            // that would need releasing.
            this.RawData.Invalidate();
        }

        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            //Not child collections need to be invalidated
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
            //No children to affect
        }

        /// <summary>
        /// The packet is unwrapped even though nothing is added, since this object has no child
        /// collections to receive the new object.
        /// </summary>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            //I don't have child objects
            notification.ObjectTypePacket.Unwrap();
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
            //this object has no child collections
        }

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            //this object does not contain nested collections
            var objectType = dataObject.GetObjectType();
            // Always false: no child object of any type is ever attached to this object, whatever
            // type it reports.
            return false;
        }

        /// <summary>
        /// Writes only when the object is valid and either checked out or new; in any other state
        /// nothing is sent and true is returned.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            //Update my data object if I'm valid and if I'm checked out or new
            if (IsValid && (IsCheckedout || IsNew))
            {
                //Update the data object
                bool result = UpdateData(throwException, immediateCheckin);
                // A failed write is reported as false unless UpdateData throws, which the
                // throwException flag controls.
                if (!result)
                    return false;
            }
            
            // With no child collections there is nothing further to update, so reaching this point
            // means success.
            return true;
        }

        /// <summary>
        /// A null parent counts as a match, so an object asked with no parent is treated as
        /// belonging to it.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            //Verify if the parent is valid
            if (parentObject == null)
                return true;

            //Verify if the parent object is my parent reference
            if (parentObject.Id == this.RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDFolderReport))
                return true;
            
            // Any parent whose Id differs from the stored IDFolderReport is rejected, as is every
            // other kind of object.
            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // The stored IDFolderReport, read for the given user, becomes the new parent
            // reference; call this after the reference has changed, not before.
            base.ApplyParentChanges(this.RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDFolderReport));
        }

        /// <summary>
        /// Nothing is read from bulk data, because this object has no child collections to fill.
        /// </summary>
        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
            
        }

        #endregion

        #region Children Access Properties

        /// <summary>
        /// Returns the set of History data objects attached to this ReportingReportUserPermission data object.
        /// </summary>        
        public ReportingReportUserPermissionHistories History
        {
            // A new history collection is built from the factory on every read, so repeated reads
            // do not share one instance.
            get { return this.Repository.Factory.CreateReportingReportUserPermissionHistories(this.Repository, this); }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the object reference of the parent data object ReportingReport that has this ReportingReportUserPermission data object attached to.
        /// You must use the ReportingReport property if you want to get the data object instance.
        /// </summary>
        public ObjectId ReportingReportID
        {
            // Raw report reference; it can be read without loading the report, unlike the
            // ReportingReport property.
            get { return GetValue<ObjectId>(ObjectType.Properties.IDFolderReport); }
            // Internal setter: it skips validation and the parent-change step that the
            // ReportingReport setter runs.
            internal set { SetValue(ObjectType.Properties.IDFolderReport, value); }
        }

        /// <summary>
        /// Gets the parent data Object ReportingReport that has this ReportingReportUserPermission data object attached to.
        /// This property returns the object instance as a data object of type ReportingReport.
        /// Accessing to the property value will load the data object from the repository if necessary.
        /// Notice that if the object is not available for read (by security filtering rules or any other reason)
        /// this will result in several extra queries against the data repository.
        /// Also notice that if you call this member, repeatedly, if the object instance is not available by filtering or by being deleted
        /// in the server side, queries to the data repository will be made, as the business object does not have any means of 
        /// internally caching this information.
        /// </summary>
        public ReportingReport ReportingReport
        {
            get
            {
                // The reference is checked before any lookup, so a missing report fails at once
                // instead of querying the repository.
                var id = this.GetValue<ObjectId>(ObjectType.Properties.IDFolderReport);
                if (ObjectId.IsNullOrEmpty(id))
                    throw new EmptyMemberPropertyException(this.GetType(), ObjectType, this.Id, "ReportingReport");

                // Can return null when the report is not in the cache and cannot be selected from
                // the repository.
                return ReportingReports.GetOrSelect(this.Repository, id);
            }
            set
            {
                // Validation runs before value.Id is read, so it must reject a null value;
                // otherwise the next line throws.
                ValidateObjectPropertyValue(ObjectType.Properties.IDFolderReport, value, "ReportingReport");
                // The reference is stored first, because OnObjectParentChanged reads
                // IDFolderReport back from the raw data.
                this.SetValue(ObjectType.Properties.IDFolderReport, value.Id);
                /** execute code here that should be executed always after the parent object is changed **/
                this.OnObjectParentChanged(this.CurrentUser);
            }
        }

        /// <summary>
        /// Gets or sets the value of the IDAuthorizationObject property of this ReportingReportUserPermission data object.
        /// </summary>
        public ObjectId AuthorizationObjectID
        {
            // Raw authorization object reference; reading it never queries the repository.
            get { return GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject); }
            internal set { SetValue(ObjectType.Properties.IDAuthorizationObject, value); }
        }

        /// <summary>
        /// Gets or sets the object reference of the AuthorizationObject associated with this ReportingReportUserPermission data object.
        /// This property returns the object instance as a data object of type AuthorizationObject.
        /// Accessing to the property value will load the data object from the repository if necessary.
        /// Notice that if the object is not available for read (by security filtering rules or any other reason)
        /// this will result in several extra queries against the data repository.
        /// Also notice that if you call this member, repeatedly, if the object instance is not available by filtering or by being deleted
        /// in the server side, queries to the data repository will be made, as the business object does not have any means of 
        /// internally caching this information.
        /// </summary>
        public AuthorizationObject AuthorizationObject
        {
            get
            {
                // An empty reference throws EmptyMemberPropertyException rather than returning
                // null.
                var id = this.GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject);
                if (ObjectId.IsNullOrEmpty(id))
                    throw new EmptyMemberPropertyException(this.GetType(), ObjectType, this.Id, "AuthorizationObject");

                // Each call goes through GetOrSelect, so a reference that is not visible is
                // queried again on every read.
                return AuthorizationObjects.GetOrSelect(this.Repository, id);
            }
            set
            {
                // Unlike the report setter, this changes no parent, so no parent-change step
                // follows.
                ValidateObjectPropertyValue(ObjectType.Properties.IDAuthorizationObject, value, "AuthorizationObject");
                this.SetValue(ObjectType.Properties.IDAuthorizationObject, value.Id);
            }
        }

        /// <summary>
        /// Gets or sets the value of the IDPermission property of this ReportingReportUserPermission data object.
        /// </summary>
        public ObjectId PermissionID
        {
            // Raw permission reference; reading it never queries the repository.
            get { return GetValue<ObjectId>(ObjectType.Properties.IDPermission); }
            internal set { SetValue(ObjectType.Properties.IDPermission, value); }
        }

        /// <summary>
        /// Gets or sets the object reference of the Permission associated with this ReportingReportUserPermission data object.
        /// This property returns the object instance as a data object of type Permission.
        /// Accessing to the property value will load the data object from the repository if necessary.
        /// Notice that if the object is not available for read (by security filtering rules or any other reason)
        /// this will result in several extra queries against the data repository.
        /// Also notice that if you call this member, repeatedly, if the object instance is not available by filtering or by being deleted
        /// in the server side, queries to the data repository will be made, as the business object does not have any means of 
        /// internally caching this information.
        /// </summary>
        public Permission Permission
        {
            get
            {
                // A null or empty permission reference is an error for this getter, not an absent
                // value.
                var id = this.GetValue<ObjectId>(ObjectType.Properties.IDPermission);
                if (ObjectId.IsNullOrEmpty(id))
                    throw new EmptyMemberPropertyException(this.GetType(), ObjectType, this.Id, "Permission");

                // Can return null when the permission is neither cached nor selectable.
                return Permissions.GetOrSelect(this.Repository, id);
            }
            set
            {
                // Validation must reject null here, since value.Id is read on the next line with
                // no null check.
                ValidateObjectPropertyValue(ObjectType.Properties.IDPermission, value, "Permission");
                this.SetValue(ObjectType.Properties.IDPermission, value.Id);
            }
        }
       
        #endregion

        #region Miscelaneous Public Members

        /// <summary>
        /// Object type descriptor of the ReportingReportUserPermission data class.
        /// </summary>
        public static readonly ObjectDescriptorClasses.ReportingReportUserPermission ObjectType = ObjectDescriptors.ReportingReportUserPermission;
        #endregion

        /// <summary>
        /// Set the value of the default value properties int the underlying raw data.
        /// </summary>
        /// <param name="data">ArrayList of data in which containes the raw data.</param>
        internal override void InitializeDefaultValues(ArrayList data)
        {
        }

    }

    /// <summary>
    /// ReportingReportUserPermission History collection data class. Represents the collection of historical versions of a data object 
    /// defined in the repository metadata configuration.
    /// </summary>
    public class ReportingReportUserPermissionHistories : HistoryCollectionBase<ReportingReportUserPermissionHistory>
    {
        /// <summary>
        /// Each history entry is created with this data object as its parent.
        /// </summary>
        protected override ReportingReportUserPermissionHistory CreateHistory()
        {
            return this.Repository.Factory.CreateReportingReportUserPermissionHistory(this.Repository, this.Parent);
        }
    }

    /// <summary>
    /// ReportingReportUserPermission History data class.
    /// </summary>
    public class ReportingReportUserPermissionHistory : HistoryBase
    {
        internal ReportingReportUserPermissionHistory(DataObjectBase parent) : base(parent)
        {
        }

        /// <summary>
        /// Gets the value of the reference to ReportingReport property of this ReportingReportUserPermission data object history instance.
        /// </summary>
        public ObjectId IDFolderReport
        {
            get
            {
                // OnAccess runs before every raw read, so each history getter first goes through
                // the base class access step.
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingReportUserPermission.Properties.IDFolderReport);
            }
        }

        /// <summary>
        /// Gets the value of the reference to AuthorizationObject property of this ReportingReportUserPermission data object history instance.
        /// </summary>
        public ObjectId IDAuthorizationObject
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingReportUserPermission.Properties.IDAuthorizationObject);
            }
        }

        /// <summary>
        /// Gets the value of the reference to Permission property of this ReportingReportUserPermission data object history instance.
        /// </summary>
        public ObjectId IDPermission
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingReportUserPermission.Properties.IDPermission);
            }
        }
    }
}
