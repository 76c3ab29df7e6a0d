/*
 * Represents one repository record that ties a reporting book (IDFolderReport), a reporting role
 * (IDModelRole) and a permission (IDPermission) together, with project-content fields beside them.
 * All values sit in the base class's raw data array and are read and written through GetValue and
 * SetValue, using property descriptors from the static ObjectType. IDFolderReport is the parent
 * link: IsMyParent compares against it, and OnObjectParentChanged passes it to ApplyParentChanges,
 * which the ReportingBook setter triggers after storing a new id. The object owns no child
 * collections, so its child, invalidation and bulk-load hooks do nothing. Object-valued getters
 * turn stored ids into objects through the matching collection's GetOrSelect.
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
    /// This object ReportingBookRolePermission, represents an entity from the Repository.
    /// </summary>
    public class ReportingBookRolePermission : DataObjectBase
    {
        #region Constructors

        /// <summary>
        ///  Constructor is protected
        /// </summary>
        protected internal ReportingBookRolePermission()  : base()
        {
            
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Returns the shared static descriptor, so all instances report the same type and supply
        /// the same property descriptors used below.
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
                // Seven is the starting size the base class is given for the raw data array;
                // nothing in this class checks it against the property count.
                return 7;
            }
        }


        /// <summary>
        /// Cleans the up data structure for when object is freed.
        /// </summary>
        internal override void Cleanup()
        {
            // Invalidates the stored values when the object is freed, so later reads through
            // RawData meet invalidated data rather than old values.
            this.RawData.Invalidate();
        }

        /// <summary>
        /// Empty because this type holds no collections that could need invalidating, whatever the
        /// flags.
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
        /// Always returns false, whatever object is passed: this type has no child collections, so
        /// no child can be attached to it.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            ObjectDescriptor childObjectType = dataObject.GetObjectType();

            //No childs in the object
            return false;
        }

        #endregion

        /// <summary>
        /// Writes only when the object is valid and is either checked out or new. Any other state
        /// returns true without writing. False comes back only when UpdateData reports failure,
        /// which lets a caller passing throwException as false still see it.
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
        /// A null parent counts as a match. Otherwise the parent's Id must equal the IDFolderReport
        /// value read for the given user, so the same object can match differently for users who
        /// see different values.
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
        /// Re-applies the parent link from the IDFolderReport value that the given user sees. It
        /// reads the stored value, so it has to run after any change to that slot.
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
        /// Gets the History of ReportingBookRolePermission
        /// </summary>
        public ReportingBookRolePermissionHistories History
        {
            get 
            {
                // The factory is called on every read, with this object as parent; nothing is
                // cached on this instance.
                return this.Repository.Factory.CreateReportingBookRolePermissionHistories(this.Repository, this); 
            }
        }

        #endregion 

        #region IDFolderReport
        
        /// <summary>
        /// Gets the raw ReportingBookID (IDFolderReport) property value.
        /// </summary>
        public ObjectId ReportingBookID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDFolderReport); }
            // The internal setter writes the raw id with no validation and no parent-change call,
            // unlike the ReportingBook setter below.
            internal set { SetValue<ObjectId>(ObjectType.Properties.IDFolderReport, value); }
        }

        /// <summary>
        /// Gets/sets the ReportingBook (IDFolderReport) property value.
        /// </summary>
        
        public ReportingBook ReportingBook
        {
            get 
            {
                ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDFolderReport);
                // The book is a required reference: an empty or null id throws
                // EmptyMemberPropertyException instead of returning null.
                if(ObjectId.IsNullOrEmpty(id))
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, this.Id, "ReportingBook");

                // A cached or newly selected book is returned for the stored id.
                return ReportingBooks.GetOrSelect(Repository, id); 
            }
            set 
            {
                // Validation comes first, because value.Id is read on the next line.
                ValidateObjectPropertyValue(ObjectType.Properties.IDFolderReport, value, "ReportingBook");
                SetValue<ObjectId>(ObjectType.Properties.IDFolderReport, value.Id);
                // Runs after SetValue because OnObjectParentChanged reads IDFolderReport back from
                // the data. Only this reference setter re-applies the parent link.
                OnObjectParentChanged(CurrentUser);
            }
        }
        
        #endregion
        
        
        #region IDModelRole
        
        /// <summary>
        /// Gets the raw ReportingRoleID (IDModelRole) property value.
        /// </summary>
        public ObjectId ReportingRoleID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDModelRole); }
            internal set { SetValue<ObjectId>(ObjectType.Properties.IDModelRole, value); }
        }

        /// <summary>
        /// Gets/sets the ReportingRole (IDModelRole) property value.
        /// </summary>
        
        public ReportingRole ReportingRole
        {
            get 
            {
                ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDModelRole);
                // Required like ReportingBook: a missing id throws rather than yielding null.
                if(ObjectId.IsNullOrEmpty(id))
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, this.Id, "ReportingRole");

                return ReportingRoles.GetOrSelect(Repository, id); 
            }
            set 
            {
              // No parent hook here, because only IDFolderReport decides the parent.
              ValidateObjectPropertyValue(ObjectType.Properties.IDModelRole, value, "ReportingRole");
              SetValue<ObjectId>(ObjectType.Properties.IDModelRole, value.Id);
            }
        }
        
        #endregion
        
        
        #region IDPermission
        
        /// <summary>
        /// Gets the raw PermissionID (IDPermission) property value.
        /// </summary>
        public ObjectId PermissionID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDPermission); }
            internal set { SetValue<ObjectId>(ObjectType.Properties.IDPermission, value); }
        }

        /// <summary>
        /// Gets/sets the Permission (IDPermission) property value.
        /// </summary>
        
        public Permission Permission
        {
            get 
            {
                ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDPermission);
                // Required: an empty or null permission id throws EmptyMemberPropertyException.
                if(ObjectId.IsNullOrEmpty(id))
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, this.Id, "Permission");

                return Permissions.GetOrSelect(Repository, id); 
            }
            set 
            {
              ValidateObjectPropertyValue(ObjectType.Properties.IDPermission, value, "Permission");
              SetValue<ObjectId>(ObjectType.Properties.IDPermission, value.Id);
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
            // Optional reference: there is no empty-id check, so this getter does not throw
            // EmptyMemberPropertyException like the required ones.
            get { return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent)); }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");

                // A null value is allowed and clears the stored id; value.Id is never read when
                // value is null.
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
            // Stored as an int and cast back to the enum; a C# cast does not check that the int
            // names a defined member.
            get { return (ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState); }
            set 
            { 
                // The int form of the value is what gets validated and stored.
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
            // A new setting object is built on each read from the three project-content
            // properties, and reading ProjectContent here triggers its lookup.
            get { return new ContentObjectSetting(this.ProjectContent, this.ProjectContentState, this.IsProjectContentProtected); }
        }

        internal override void InitializeDefaultValues(ArrayList data)
        {
            // New data starts with state 0 and not protected; other slots keep whatever the
            // caller's array holds.
            data[ObjectType.Properties.ProjectContentState.Index] = 0;

            data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
        }

        /// <summary>
        /// Static descriptor shared by all instances; its Properties give the Index of each slot in
        /// the data array, as InitializeDefaultValues uses.
        /// </summary>
        public static readonly ObjectDescriptorClasses.ReportingBookRolePermission ObjectType = ObjectDescriptors.ReportingBookRolePermission;
    }
}
