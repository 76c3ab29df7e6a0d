/*
 * Represents one repository record that stores a string Value for a reporting role and a setting
 * under a reporting book (IDFolderReport), with project-content fields beside them. Values live in
 * the base class's raw data array and are accessed through descriptor-indexed GetValue and
 * SetValue, with descriptors from the static ObjectType. IDFolderReport is the parent link:
 * IsMyParent compares against it, OnObjectParentChanged passes it to ApplyParentChanges, and its
 * setter takes a raw id and then re-applies the link. The type owns no child collections, so its
 * child, invalidation and bulk-load hooks are empty. An update writes only for a valid object that
 * is checked out or new.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Metadata.ContentPackages;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// This object ReportingBookRoleSetting, represents an entity from the Repository.
    /// </summary>
    public class ReportingBookRoleSetting : DataObjectBase
    {
        #region Constructors

        /// <summary>
        ///  Constructor is protected
        /// </summary>
        protected internal ReportingBookRoleSetting()  : base()
        {
            
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Returns the shared static descriptor, so every instance supplies the same property
        /// descriptors used by the accessors below.
        /// </summary>
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        #region Data-Clean Methods

        /// <summary>
        /// Gets the initial capacity for data array.
        /// </summary>
        internal override int InitialCapacity
        {
            get
            {
                // Eight is the starting size handed to the base class for the raw data array; this
                // class does not check it against the property count.
                return 8;
            }
        }


        /// <summary>
        /// Cleans the up data structure for when object is freed.
        /// </summary>
        internal override void Cleanup()
        {
            // Invalidates the stored values when the object is freed, so later RawData reads do
            // not return old values.
            this.RawData.Invalidate();
        }

        /// <summary>
        /// Empty: there are no collections on this type to invalidate, whatever the flags ask for.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {

        }

        protected override void FreeChildUnchangedLazyProperties()
        {
        
        }

        #endregion
        
        #region Children Related Methods

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            ObjectDescriptor childObjectType = notification.ObjectTypePacket.Unwrap();
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {

        }

        /// <summary>
        /// Always returns false for any object passed, because this type has no child collection to
        /// hold it.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            ObjectDescriptor childObjectType = dataObject.GetObjectType();

            //No childs in the object
            return false;
        }

        #endregion

        /// <summary>
        /// Writes only when valid and either checked out or new; every other state returns true
        /// without writing. False means UpdateData failed, which matters when throwException is
        /// false and no exception reports it.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            if (IsValid)
            {
                // Only if it was checkout it should send notifications. If not, it's a new object.
                if (IsCheckedout || IsNew)
                {
                    if (!UpdateData(throwException, immediateCheckin))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A null parent always matches. Otherwise the parent's Id must equal the IDFolderReport
        /// value as read for the given user.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
                return true;

            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDFolderReport))
                return true;

            return false;
        }

        /// <summary>
        /// Rebuilds the parent link from the IDFolderReport value the given user sees, so it must
        /// follow any write to that slot.
        /// </summary>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDFolderReport));
        }

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        
        }

        #endregion

        #region Public Properties 
#line hidden

        #region History

        /// <summary>
        /// Gets the History of ReportingBookRoleSetting
        /// </summary>
        public ReportingBookRoleSettingHistories History
        {
            get 
            {
                // The factory is called on every read with this object as parent; the result is
                // not kept here.
                return this.Repository.Factory.CreateReportingBookRoleSettingHistories(this.Repository, this); 
            }
        }

        #endregion 

        #region IDFolderReport

        /// <summary>
        /// Gets/sets the IDFolderReport property value.
        /// </summary>
        public ObjectId IDFolderReport
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDFolderReport); }
            // Unlike the object-valued setters, this takes a raw id and validates it as a plain
            // value. After storing it, the parent link is re-applied for the current user, which
            // reads the new value back.
            set 
            { 
                ValidatePropertyValue(ObjectType.Properties.IDFolderReport, value, "IDFolderReport");
                SetValue<ObjectId>(ObjectType.Properties.IDFolderReport, value); 
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
        /// Gets the FolderReport
        /// </summary>
        public ReportingBook FolderReport
        {
            // Read-only and without an empty-id check, so it does not throw
            // EmptyMemberPropertyException the way the ReportingRole and Setting getters do.
            get { return ReportingBooks.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDFolderReport)); }
        }
        #endregion
        
        #region IDReportingRole

        /// <summary>
        /// Gets the raw ReportingRoleID (IDReportingRole) property value.
        /// </summary>
        public ObjectId ReportingRoleID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDReportingRole); }
            // The internal setter stores the id with no validation.
            internal set { SetValue<ObjectId>(ObjectType.Properties.IDReportingRole, value); }
        }

        /// <summary>
        /// Gets/sets the ReportingRole (IDReportingRole) property value.
        /// </summary>
        
        public ReportingRole ReportingRole
        {
            get 
            {
                ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDReportingRole);
                // Required reference: a null or empty role id throws rather than returning null.
                if(ObjectId.IsNullOrEmpty(id))
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, this.Id, "ReportingRole");

                // A cached or newly selected role is returned for the stored id.
                return ReportingRoles.GetOrSelect(Repository, id); 
            }
            set 
            {
              // Validation runs before value.Id is read below; no parent hook follows, since only
              // IDFolderReport is the parent.
              ValidateObjectPropertyValue(ObjectType.Properties.IDReportingRole, value, "ReportingRole");
              SetValue<ObjectId>(ObjectType.Properties.IDReportingRole, value.Id);
            }
        }
        #endregion

        #region IDSetting

        /// <summary>
        /// Gets the raw SettingID (IDSetting) property value.
        /// </summary>
        public ObjectId SettingID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDSetting); }
            internal set { SetValue<ObjectId>(ObjectType.Properties.IDSetting, value); }
        }

        /// <summary>
        /// Gets/sets the Setting (IDSetting) property value.
        /// </summary>
        
        public Setting Setting
        {
            get 
            {
                ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDSetting);
                // Required like ReportingRole: a missing setting id throws
                // EmptyMemberPropertyException.
                if(ObjectId.IsNullOrEmpty(id))
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, this.Id, "Setting");

                return Settings.GetOrSelect(Repository, id); 
            }
            set 
            {
              ValidateObjectPropertyValue(ObjectType.Properties.IDSetting, value, "Setting");
              // Stores only the setting's id; the Setting getter fetches the object again through
              // Settings.GetOrSelect.
              SetValue<ObjectId>(ObjectType.Properties.IDSetting, value.Id);
            }
        }
        
        #endregion



        #region Value
        
        /// <summary>
        /// Gets/sets the Value property value.
        /// </summary>
        public String Value
        {
            get { return GetValue<string>(ObjectType.Properties.Value); }
            set 
            { 
                // The string is checked against the Value descriptor before it is stored.
                ValidatePropertyValue(ObjectType.Properties.Value, value, "Value");
                SetValue<string>(ObjectType.Properties.Value, value); 
            }
        }
        
        #endregion
        
        #region IDProjectContent
        
        /// <summary>
        /// Gets the raw ProjectContentID (IDProjectContent) property value.
        /// </summary>
        public ObjectId ProjectContentID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent); }
            internal set { SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, value); }
        }

        /// <summary>
        /// Gets/sets the ProjectContent (IDProjectContent) property value.
        /// </summary>
        public ProjectContent ProjectContent
        {
            // Optional reference: the stored id goes to GetOrSelect with no empty check.
            get { return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent)); }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");

                // Null is accepted and clears the id, and value.Id is read only when value is not
                // null.
                ObjectId id = (value == null) ? null : value.Id;
                SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, id);
            }
        }
        
        #endregion
        

        #region ProjectContentState

        /// <summary>
        /// Gets/sets the ProjectContentState property value. It's a value specifying if a DataObjectBase is included, protected, hidden, etc in a Project. Based on that, it may be 
        /// included or not in ContentPackages.
        /// </summary>
        public ProjectContentState ProjectContentState
        {
            // Stored as an int and cast back to the enum; the cast does not check that the int is
            // a defined member.
            get { return (ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState); }
            set 
            { 
                // The int form is both validated and stored, matching how the getter reads it.
                ValidatePropertyValue<int>(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
                SetValue<int>(ObjectType.Properties.ProjectContentState, (int)value); 
            }
        }

        #endregion

        #region IsProjectContentProtected

        /// <summary>
        /// Gets/sets the IsProjectContentProtected property value. To tell if a Content (based on the project content status) should be protected or not.
        /// </summary>
        public Boolean IsProjectContentProtected
        {
            get { return GetValue<bool>(ObjectType.Properties.IsProjectContentProtected); }
            set 
            { 
                ValidatePropertyValue<bool>(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
                SetValue<bool>(ObjectType.Properties.IsProjectContentProtected, value); 
            }
        }

        #endregion

        #endregion
        
        internal override ContentObjectSetting ContentSetting
        {
            // Built anew on each read from the three project-content properties; reading
            // ProjectContent triggers its lookup.
            get { return new ContentObjectSetting(this.ProjectContent, this.ProjectContentState, this.IsProjectContentProtected); }
        }

        internal override void InitializeDefaultValues(ArrayList data)
        {
            // New data starts in state 0 and unprotected; other slots keep what the caller's array
            // already holds.
            data[ObjectType.Properties.ProjectContentState.Index] = 0;

            data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
        }

        /// <summary>
        /// Static descriptor shared by all instances; its Properties supply each slot's Index, as
        /// used in InitializeDefaultValues.
        /// </summary>
        public static readonly ObjectDescriptorClasses.ReportingBookRoleSetting ObjectType = ObjectDescriptors.ReportingBookRoleSetting;
    }
}
