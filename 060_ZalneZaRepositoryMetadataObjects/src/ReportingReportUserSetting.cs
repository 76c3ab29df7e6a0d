using System;
using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ObjectDescriptor = ZalneZa.Repository.Common.Metadata.ObjectDescriptor;
using ObjectDescriptorClasses = ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// ReportingReportUserSetting Data Object class. Represents a data object as defined in the repository metadata configuration.
    /// </summary>
    public class ReportingReportUserSetting : DataObjectBase
    {
        /// <summary>
        /// Constructor for internal usage. Use <see cref="ReportingReportUserSettings.Add()"/> to instantiate new data objects.
        /// </summary>
        protected internal ReportingReportUserSetting()
        {
        }


        #region Abstract Methods


        /*** 
        | Abstract methods defined in DataObjectBase
        ***/
        public override ObjectDescriptor GetObjectType()
        {
            // Returns the shared static descriptor for this class.
            return ObjectType;
        }

        internal override int InitialCapacity
        {
            // Starting size for the raw data, one more than the permission class because of the
            // extra Value field.
            get { return 5; }
        }

        internal override void Cleanup()
        {
            // Invalidating the raw data is the only cleanup, since there are no child collections.
            this.RawData.Invalidate();
        }

        internal override void InvalidateCollections(bool recursive, bool keepPrivateData,
            InvalidationType invalidationType)
        {
            //Not child collections need to be invalidated
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
            //No children to affect
        }

        /// <summary>
        /// Unwraps the packet and adds nothing, since this object owns no child collections.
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
            // Always false: this object never takes child objects.
            return false;
        }

        /// <summary>
        /// Writes only valid objects that are checked out or new; any other state counts as success
        /// with nothing written.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            //Update my data object if I'm valid and if I'm checked out or new
            if (IsValid && (IsCheckedout || IsNew))
            {
                //Update the data object
                bool result = UpdateData(throwException, immediateCheckin);
                if (!result)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// A null parent always matches; otherwise the parent's Id must equal the stored
        /// IDFolderReport.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            //Verify if the parent is valid
            if (parentObject == null)
                return true;

            //Verify if the parent object is my parent reference
            if (parentObject.Id == this.RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDFolderReport))
                return true;

            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Applies the IDFolderReport value read for the given user as the parent reference.
            base.ApplyParentChanges(this.RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDFolderReport));
        }

        /// <summary>
        /// Nothing is loaded from bulk data, as there are no children.
        /// </summary>
        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {

        }

        #endregion

        #region Children Access Properties

        /// <summary>
        /// Returns the set of History data objects attached to this ReportingReportUserSetting data object.
        /// </summary>        
        public ReportingReportUserSettingHistories History
        {
            // A new history collection is created on every read.
            get { return this.Repository.Factory.CreateReportingReportUserSettingHistories(this.Repository, this); }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the value of the IDFolderReport property ofthis ReportingReportUserSetting data object.
        /// </summary>
        public ObjectId IDFolderReport
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDFolderReport); }
            set
            {
                // Validated before it is stored; the parent-change step then reads the stored
                // value back.
                ValidatePropertyValue(ObjectType.Properties.IDFolderReport, value, "IDFolderReport");
                SetValue(ObjectType.Properties.IDFolderReport, value);
                /** execute code here that should be executed always after the parent object is changed **/
                this.OnObjectParentChanged(this.CurrentUser);
            }
        }

        /// <summary>
        /// Gets the object refeence of the parent data object ReportingReport that has this ReportingReportUserSetting data object attached to.
        /// This property returns the object instance as a data object of type ReportingReport.
        /// Accessing to the property value will load the data object from the repository if necessary.
        /// Notice that if the object is not available for read (by security filtering rules or any other reason)
        /// this will result in several extra queries against the data repository.
        /// Also notice that if you call this member, repeatedly, if the object instance is not available by filtering or by being deleted
        /// in the server side, queries to the data repository will be made, as the business object does not have any means of 
        /// internally caching this information.
        /// </summary>
        public ReportingReport FolderReport
        {
            // No empty-reference check here, unlike Setting: an empty IDFolderReport goes straight
            // to GetOrSelect, which returns null for it.
            get { return ReportingReports.GetOrSelect(this.Repository, GetValue<ObjectId>(ObjectType.Properties.IDFolderReport)); }
        }

        /// <summary>
        /// Gets or sets the value of the IDAuthorizationUser property ofthis ReportingReportUserSetting data object.
        /// </summary>
        public ObjectId AuthorizationUserID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationUser); }
            internal set { SetValue(ObjectType.Properties.IDAuthorizationUser, value); }
        }

        /// <summary>
        /// Gets or sets the object refeence of the AuthorizationUser associated with this ReportingReportUserSetting data object.
        /// This property returns the object instance as a data object of type AuthorizationObject.
        /// Accessing to the property value will load the data object from the repository if necessary.
        /// Notice that if the object is not available for read (by security filtering rules or any other reason)
        /// this will result in several extra queries against the data repository.
        /// Also notice that if you call this member, repeatedly, if the object instance is not available by filtering or by being deleted
        /// in the server side, queries to the data repository will be made, as the business object does not have any means of 
        /// internally caching this information.
        /// </summary>
        public AuthorizationObject AuthorizationUser
        {
            // Goes straight to GetOrSelect, so an empty reference gives null rather than an
            // exception.
            get { return AuthorizationObjects.GetOrSelect(this.Repository, GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationUser)); }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDAuthorizationUser, value, "AuthorizationUser");
                // Null is passed through, which clears the reference when validation allows a null
                // value.
                ObjectId id = value != null ? value.Id : null;
                SetValue(ObjectType.Properties.IDAuthorizationUser, id);
            }
        }

        /// <summary>
        /// Gets or sets the value of the IDSetting property ofthis ReportingReportUserSetting data object.
        /// </summary>
        public ObjectId SettingID
        {
            // Raw setting reference; reading it never queries the repository.
            get { return GetValue<ObjectId>(ObjectType.Properties.IDSetting); }
            internal set { SetValue(ObjectType.Properties.IDSetting, value); }
        }

        /// <summary>
        /// Gets or sets the object refeence of the Setting associated with this ReportingReportUserSetting data object.
        /// This property returns the object instance as a data object of type Setting.
        /// Accessing to the property value will load the data object from the repository if necessary.
        /// Notice that if the object is not available for read (by security filtering rules or any other reason)
        /// this will result in several extra queries against the data repository.
        /// Also notice that if you call this member, repeatedly, if the object instance is not available by filtering or by being deleted
        /// in the server side, queries to the data repository will be made, as the business object does not have any means of 
        /// internally caching this information.
        /// </summary>
        public Setting Setting
        {
            get
            {
                // An empty setting reference throws EmptyMemberPropertyException instead of
                // returning null.
                var id = GetValue<ObjectId>(ObjectType.Properties.IDSetting);
                if (ObjectId.IsNullOrEmpty(id))
                    throw new EmptyMemberPropertyException(this.GetType(), ObjectType, this.Id, "Setting");
                
                return Settings.GetOrSelect(this.Repository, id);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDSetting, value, "Setting");
                // Validation has to reject null, because value.Id is read here with no null check.
                SetValue(ObjectType.Properties.IDSetting, value.Id);
            }
        }

        /// <summary>
        /// Gets or sets the value of the Value property ofthis ReportingReportUserSetting data object.
        /// </summary>
        public string Value
        {
            // Plain string field; unlike the reference getters it never queries the repository.
            get { return GetValue<string>(ObjectType.Properties.Value); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Value, value, "Value");
                SetValue(ObjectType.Properties.Value, value);
            }
        }

        #endregion

        #region Miscelaneous Public Members

        /// <summary>
        /// Object type descriptor of the ReportingReportUserSetting data class.
        /// </summary>
        public static readonly ObjectDescriptorClasses.ReportingReportUserSetting ObjectType = ObjectDescriptors.ReportingReportUserSetting;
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
    /// ReportingReportUserSetting History collection data class. Represents the collection of historical versions of a data object 
    /// defined in the repository metadata configuration.
    /// </summary>
    public class ReportingReportUserSettingHistories : HistoryCollectionBase<ReportingReportUserSettingHistory>
    {
        protected override ReportingReportUserSettingHistory CreateHistory()
        {
            return this.Repository.Factory.CreateReportingReportUserSettingHistory(this.Repository, this.Parent);
        }
    }

    /// <summary>
    /// ReportingReportUserSetting History data class.
    /// </summary>
    public class ReportingReportUserSettingHistory : HistoryBase
    {
        internal ReportingReportUserSettingHistory(DataObjectBase parent) : base(parent)
        {
        }

        /// <summary>
        /// Gets the value of the reference to ReportingReport property of this ReportingReportUserSetting data object history instance.
        /// </summary>
        public ObjectId IDFolderReport
        {
            get
            {
                // Every history getter runs OnAccess before reading the raw data.
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingReportUserSetting.Properties.IDFolderReport);
            }
        }

        /// <summary>
        /// Gets the value of the reference to AuthorizationUser property of this ReportingReportUserSetting data object history instance.
        /// </summary>
        public ObjectId IDAuthorizationUser
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingReportUserSetting.Properties.IDAuthorizationUser);
            }
        }

        /// <summary>
        /// Gets the value of the reference to Setting property of this ReportingReportUserSetting data object history instance.
        /// </summary>
        public ObjectId IDSetting
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingReportUserSetting.Properties.IDSetting);
            }
        }

        /// <summary>
        /// Gets the value of the Value property of this ReportingReportUserSetting data object history instance.
        /// </summary>
        public string Value
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ReportingReportUserSetting.Properties.Value);
            }
        }
    }

}
