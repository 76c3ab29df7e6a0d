using System;
using System.Collections;
using System.Collections.Generic;

using System.Diagnostics.CodeAnalysis;
using System.Linq;

using ZalneZa.Common;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Defines a Reporting Extensions Reporting Book Folder Role Permission object. 
    /// </summary>
    /// <remarks>The Book Folder object is an object that represents a folder containing other
    /// folders or projects that contain one or more reports.  This object will be used to relate
    /// a collection of folders to a particular role with a particular permission.</remarks>
    
    public class ReportingBookFolderRolePermission : DataObjectBase
    {
        /// <summary>
        /// Represents static instance of the current object type.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ReportingBookFolderRolePermission ObjectType = ObjectDescriptors.ReportingBookFolderRolePermission;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportingBookFolderRolePermission"/> class.
        /// </summary>
        protected internal ReportingBookFolderRolePermission()
        {
        }

        /// <summary>
        /// Gets the type of the underlying repository object.
        /// </summary>
        /// <returns>The type of the repository object.</returns>
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        /// <summary>
        /// Seven matches the seven properties this object uses: id, folder, role, permission,
        /// project content, state and the protection flag.
        /// </summary>
        internal override int InitialCapacity
        {
            get
            {
                return 7;
            }
        }

        /// <inheritdoc />
        internal override void Cleanup()
        {
            RawData.Invalidate();
        }

        /// <summary>
        /// There are no child collections, so the invalidation and child hooks below have nothing
        /// to do.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {

        }

        /// <inheritdoc />
        protected override void FreeChildUnchangedLazyProperties()
        {

        }

        /// <inheritdoc />
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // Child notifications are unwrapped only; this object keeps no children.
            notification.ObjectTypePacket.Unwrap();
        }




        /// <inheritdoc />
        internal override void OnChildObjectsInBulkAdded
            (ObjectDescriptor childObjectType)
        {
        }



        /// <summary>
        /// Always returns false, because no child object type is accepted.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {

            var childObjectType = dataObject.GetObjectType();


            return false;
        }




        /// <summary>
        /// Only valid objects that are checked out or new are sent. Anything else counts as
        /// updated, so a save in a recursive walk goes on.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)

        {

            bool updated = true;

            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    updated = UpdateData(throwException, immediateCheckin);
                    // A failed write stops here and returns false; throwException decides whether
                    // UpdateData threw instead.
                    if (!updated)
                        return updated;
                }
            }


            return true;

        }

        /// <inheritdoc />
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // Special case: returns true if it's a root object.
            if (parentObject == null)
                return true;

            // The parent is the folder stored in IDFolderReport, read for the given user's view of
            // the data.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDFolderReport))
                return true;

            return false;
        }

        /// <inheritdoc />
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Re-links this object under the folder id now stored, after the folder reference
            // changes.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDFolderReport));
        }

        /// <inheritdoc />
        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, Bulk.BulkLoadData> bulkData)
        {
        }

        /// <summary>
        /// Returns a strongly typed Reporting Extensions Book Folder Role Permission History object corresponding
        /// to the current Reporting Extensions Book Folder Role Permission object. Used to access the history information
        /// for the underlying repository object.
        /// </summary>
        /// <returns>A strongly typed Reporting Extensions Book Folder Role Permission History class.</returns>
        public ReportingBookFolderRolePermissionHistories History
        {
            get
            {
                // A new history collection is created on every access and is not cached.
                return Repository.Factory.CreateReportingBookFolderRolePermissionHistories(Repository, this);
            }
        }

        /// <summary>
        /// Gets or sets the ID of the ReportingBookFolder object.
        /// </summary>
        /// <remarks>
        /// <para><b>Note: </b>While it is possible to set the property within code, it will have no effect, since
        /// the object is considered to be read-only and will be ignored during the Save/Checkin operation.
        /// </para>
        /// </remarks>
        public ObjectId ReportingBookFolderID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDFolderReport); }
            internal set { SetValue(ObjectType.Properties.IDFolderReport, value); }
        }

        /// <summary>
        /// Gets or sets the ReportingBookFolder object.
        /// </summary>
        /// <remarks>
        /// <list type="bullet">
        ///   <item>
        /// <term>getter</term>
        /// <description>Returns the current ReportingBookFolder object or a null object if no relationship is defined.</description>
        ///   </item>
        /// <item>
        /// <term>setter</term>
        /// <description>
        /// <para><b>Validations performed:</b></para>
        ///     <para>    - Setting a null ReportingBookFolder is not allowed</para>
        ///     <para>    - Setting an ReportingBookFolder of a different type than expected is not allowed</para>
        ///     <para>    - Setting a member with an unsupported status is not allowed (New, Checkedout, CheckedIn,
        ///               Cancelled status expected)</para>
        ///     <para>    - Setting a member from a different repository not allowed - this action will corrupt the
        ///               relation between the repository objects.</para>
        /// <para>If the validations pass and the ID of the related object has not changed/the relation is not changed, no action is taken.</para>
        /// <para><b>Upon setting to a new value, the following is performed:</b></para>
        /// <para>   - Sets the ReportingBookFolder object.</para>
        /// </description>
        /// </item>
        /// </list> 
        /// </remarks> 

        public ReportingBookFolder ReportingBookFolder
        {
            get
            {
                // Folder, role and permission are required links. An empty id throws
                // EmptyMemberPropertyException rather than returning null, despite the remarks.
                var id = GetValue<ObjectId>(ObjectType.Properties.IDFolderReport);
                if (ObjectId.IsNullOrEmpty(id))
                {
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ReportingBookFolder");
                }
                return ReportingBookFolders.GetOrSelect(Repository, id);
            }

            set
            {
                // Validation runs before the write, so a rejected value leaves the stored id
                // unchanged.
                ValidateObjectPropertyValue(ObjectType.Properties.IDFolderReport, value, "ReportingBookFolder");
                SetValue(ObjectType.Properties.IDFolderReport, value.Id);
                // Only the folder setter moves the parent link, because the folder is this
                // object's parent for IsMyParent.
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
        /// Gets or sets the ID of the ReportingRole object.
        /// </summary>
        /// <remarks>
        /// <para><b>Note: </b>While it is possible to set the property within code, it will have no effect, since
        /// the object is considered to be read-only and will be ignored during the Save/Checkin operation.
        /// </para>
        /// </remarks>
        public ObjectId ReportingRoleID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDModelRole); }
            internal set { SetValue(ObjectType.Properties.IDModelRole, value); }
        }

        /// <summary>
        /// Gets or sets the ReportingRole object.
        /// </summary>
        /// <remarks>
        /// <list type="bullet">
        ///   <item>
        /// <term>getter</term>
        /// <description>Returns the current ReportingRole object or a null object if no relationship is defined.</description>
        ///   </item>
        /// <item>
        /// <term>setter</term>
        /// <description>
        /// <para><b>Validations performed:</b></para>
        ///     <para>    - Setting a null ReportingRole is not allowed</para>
        ///     <para>    - Setting an ReportingRole of a different type than expected is not allowed</para>
        ///     <para>    - Setting a member with an unsupported status is not allowed (New, Checkedout, CheckedIn,
        ///               Cancelled status expected)</para>
        ///     <para>    - Setting a member from a different repository not allowed - this action will corrupt the
        ///               relation between the repository objects.</para>
        /// <para>If the validations pass and the ID of the related object has not changed/the relation is not changed, no action is taken.</para>
        /// <para><b>Upon setting to a new value, the following is performed:</b></para>
        /// <para>   - Sets the ReportingRole object.</para>
        /// </description>
        /// </item>
        /// </list> 
        /// </remarks> 

        public ReportingRole ReportingRole
        {
            get
            {
                var id = GetValue<ObjectId>(ObjectType.Properties.IDModelRole);
                if (ObjectId.IsNullOrEmpty(id))
                {
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ReportingRole");
                }
                return ReportingRoles.GetOrSelect(Repository, id);
            }

            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDModelRole, value, "ReportingRole");
                SetValue(ObjectType.Properties.IDModelRole, value.Id);
            }
        }

        /// <summary>
        /// Gets or sets the ID of the Permission object.
        /// </summary>
        /// <remarks>
        /// <para><b>Note: </b>While it is possible to set the property within code, it will have no effect, since
        /// the object is considered to be read-only and will be ignored during the Save/Checkin operation.
        /// </para>
        /// </remarks>
        public ObjectId PermissionID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDPermission); }
            internal set { SetValue(ObjectType.Properties.IDPermission, value); }
        }

        /// <summary>
        /// Gets or sets the Permission object.
        /// </summary>
        /// <remarks>
        /// <list type="bullet">
        ///   <item>
        /// <term>getter</term>
        /// <description>Returns the current Permission object or a null object if no relationship is defined.</description>
        ///   </item>
        /// <item>
        /// <term>setter</term>
        /// <description>
        /// <para><b>Validations performed:</b></para>
        ///     <para>    - Setting a null Permission is not allowed</para>
        ///     <para>    - Setting an Permission of a different type than expected is not allowed</para>
        ///     <para>    - Setting a member with an unsupported status is not allowed (New, Checkedout, CheckedIn,
        ///               Cancelled status expected)</para>
        ///     <para>    - Setting a member from a different repository not allowed - this action will corrupt the
        ///               relation between the repository objects.</para>
        /// <para>If the validations pass and the ID of the related object has not changed/the relation is not changed, no action is taken.</para>
        /// <para><b>Upon setting to a new value, the following is performed:</b></para>
        /// <para>   - Sets the Permission object.</para>
        /// </description>
        /// </item>
        /// </list> 
        /// </remarks> 

        public Permission Permission
        {
            get
            {
                var id = GetValue<ObjectId>(ObjectType.Properties.IDPermission);
                if (ObjectId.IsNullOrEmpty(id))
                {
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "Permission");
                }
                return Permissions.GetOrSelect(Repository, id);
            }

            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDPermission, value, "Permission");
                SetValue(ObjectType.Properties.IDPermission, value.Id);
            }
        }

        /// <summary>
        /// Gets or sets the ID of the ProjectContent object.
        /// </summary>
        /// <remarks>
        /// <para><b>Note: </b>While it is possible to set the property within code, it will have no effect, since
        /// the object is considered to be read-only and will be ignored during the Save/Checkin operation.
        /// </para>
        /// </remarks>
        public ObjectId ProjectContentID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent); }
            internal set { SetValue(ObjectType.Properties.IDProjectContent, value); }
        }

        /// <summary>
        /// Gets or sets the ProjectContent object.
        /// </summary>
        /// <remarks>
        /// <list type="bullet">
        /// <item>
        /// <term>getter</term>
        /// <description>Returns the current ProjectContent object or a null object if no relationship is defined.</description>
        /// </item>
        /// <item>
        /// <term>setter</term>
        /// <description>
        /// <para><b>Validations performed:</b></para>
        ///     <para>    - Setting an <b>ProjectContent</b> of a different type than expected is not allowed</para>
        ///     <para>    - Setting a member with a different repository ID is not allowed - this action will corrupt the
        ///               relation between the repository objects</para>
        ///     <para>    - Setting a member with an unsupported status is not allowed (New, Checkedout, CheckedIn,
        ///               Cancelled status expected).</para>
        /// <para>If the validations pass if a null object is provided or if the ID of the object is the same as the ID of the
        /// existing object, no action is performed.</para>
        /// <para><b>Upon setting a new ProjectContent member, the following is performed:</b></para>
        /// <para>   - Sets the ProjectContent object;</para>
        /// <para>   - Sets the <b>IDProjectContent</b> property value to the ProjectContent ID;</para>       
        /// <para><b>Upon setting a null ProjectContent member, the following is performed:</b></para>
        /// <para>   - Sets the ProjectContent object for this relation to null;</para>
        /// </description>
        /// </item>
        /// </list> 
        /// </remarks> 

        public ProjectContent ProjectContent
        {
            // ProjectContent is optional. An empty id gives null through GetOrSelect instead of
            // throwing.
            get { return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent)); }

            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
                // A null value clears the link by storing a null id.
                var id = (value != null) ? value.Id : null;
                SetValue(ObjectType.Properties.IDProjectContent, id);
            }
        }

        /// <summary>
        /// Gets or sets the ProjectContentState property value.
        /// </summary>
        public ProjectContentState ProjectContentState
        {
            get
            {
                // The stored int is cast straight to the enum, so an undefined number still comes
                // back as an enum value.
                return (ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState);
            }
            set
            {
                ValidatePropertyValue<int>(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
                SetValue<int>(ObjectType.Properties.ProjectContentState, (int)value);
            }
        }

        /// <summary>
        /// Gets or sets the IsProjectContentProtected property value.
        /// </summary>
        public bool IsProjectContentProtected
        {
            get
            {
                return GetValue<bool>(ObjectType.Properties.IsProjectContentProtected);
            }
            set
            {
                ValidatePropertyValue<bool>(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
                SetValue<bool>(ObjectType.Properties.IsProjectContentProtected, value);
            }
        }

        internal override ZalneZa.Repository.Metadata.ContentPackages.ContentObjectSetting ContentSetting
        {
            get
            {
                // Each read reads ProjectContent, which may load that object from the repository.
                return new ZalneZa.Repository.Metadata.ContentPackages.ContentObjectSetting(this.ProjectContent, this.ProjectContentState, this.IsProjectContentProtected);
            }
        }

        /// <inheritdoc />
        internal override void InitializeDefaultValues(ArrayList data)
        {
            // New objects start as Active and unprotected. These values are written into the raw
            // row before initialisation finishes.
            data[ObjectDescriptors.ReportingBookFolderRolePermission.Properties.ProjectContentState.Index] = (int)ZalneZa.Repository.Metadata.Objects.ProjectContentState.Unknown;
            data[ObjectDescriptors.ReportingBookFolderRolePermission.Properties.IsProjectContentProtected.Index] = false;
        }
    }
}
