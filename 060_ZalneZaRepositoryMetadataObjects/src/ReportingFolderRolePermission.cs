/*
 * Represents one permission granted to a reporting role on a reporting folder, optionally tied to
 * project content, held as raw property data keyed by the object's descriptor. The folder, role,
 * permission and project content are stored as ids. The object-valued properties resolve those ids
 * through each type's GetOrSelect and write back only the id. The folder id also serves as the
 * parent link: IsMyParent compares against it, and setting ReportingFolder reports the change
 * through OnObjectParentChanged. The child and collection hooks do little or nothing, and updates
 * write only this object's own data.
 */
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{

    #region ReportingFolderRolePermission
    public class ReportingFolderRolePermission : DataObjectBase
    {
        // constructor
        protected internal ReportingFolderRolePermission() { }

        public override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }



        /// <summary>
        /// This is the static descriptor for the type. Its Properties supply the keys used by every
        /// getter and setter below.
        /// </summary>
        public static new readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ReportingFolderRolePermission ObjectType = ObjectDescriptors.ReportingFolderRolePermission;

        internal override int InitialCapacity { get { return 7; } }

        internal override void Cleanup()
        {
            // Cleanup only invalidates the raw property data.
            RawData.Invalidate();
        }
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }
        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        internal override void OnChildObjectAdded(ZalneZa.Repository.Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
        {
            notification.ObjectTypePacket.Unwrap();
        }
        internal override void OnChildObjectsInBulkAdded(ZalneZa.Repository.Common.Metadata.ObjectDescriptor childObjectType)
        {
        }

        /// <summary>
        /// Attaches nothing and returns false for every argument.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            dataObject.GetObjectType();
            return false;
        }

        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // Data is written only for a valid object that is checked out or new. Any other state
            // counts as success, and the result is false only when UpdateData fails.
            if (IsValid && (IsCheckedout || IsNew))
            {
                if (!UpdateData(throwException, immediateCheckin))
                    return false;
            }
            return true;
        }

        internal override bool IsMyParent(Contracts.DataContracts.UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent counts as a match. Otherwise the parent matches only when its id
            // equals the folder id read for the given user.
            if (parentObject == null)
                return true;
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDFolderReport))
                return true;
            return false;
        }

        internal override void OnObjectParentChanged(Contracts.DataContracts.UserDescriptor user)
        {
            // Reports the stored folder id as the current parent.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDFolderReport));
        }

        internal override void LoadDataFromBulk(Dictionary<ZalneZa.Repository.Common.Metadata.ObjectDescriptor, Bulk.BulkLoadData> bulkData)
        {
        }

        public ReportingFolderRolePermissionHistories History
        {
            get
            {
                // A new history collection for this object is created on every access.
                return this.Repository.Factory.CreateReportingFolderRolePermissionHistories(this.Repository, this);
            }
        }

        public ZalneZa.Common.ObjectId ReportingFolderID
        {
            get
            {
                return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDFolderReport);
            }
            internal set
            {
                SetValue(ObjectType.Properties.IDFolderReport, value);
            }
        }
        public ReportingFolder ReportingFolder
        {
            get
            {

                // An empty folder id throws EmptyMemberPropertyException rather than returning
                // null. A set id is resolved through ReportingFolders.GetOrSelect with type
                // checking on.
                var id = GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDFolderReport);
                if (ZalneZa.Common.ObjectId.IsNullOrEmpty(id))
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, this.Id, "ReportingFolder");
                return ReportingFolders.GetOrSelect(this.Repository, id, true);

            }
            set
            {
                // The value is validated before its id is stored, and only the id is kept.
                ValidateObjectPropertyValue(ObjectType.Properties.IDFolderReport, value, "ReportingFolder");
                SetValue(ObjectType.Properties.IDFolderReport, value.Id);

                //Set the new parent because parent doesn't set referentail property
                OnObjectParentChanged(this.CurrentUser);

            }
        }

        public ZalneZa.Common.ObjectId ReportingRoleID
        {
            get
            {
                return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDModelRole);
            }
            internal set
            {
                SetValue(ObjectType.Properties.IDModelRole, value);
            }
        }
        public ReportingRole ReportingRole
        {
            get
            {

                // Resolved the same way as ReportingFolder, but against ReportingRoles.
                var id = GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDModelRole);
                if (ZalneZa.Common.ObjectId.IsNullOrEmpty(id))
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, this.Id, "ReportingRole");
                return ReportingRoles.GetOrSelect(this.Repository, id, true);

            }
            set
            {
                // Unlike the folder setter, this setter does not call OnObjectParentChanged,
                // because only the folder id takes part in parent matching.
                ValidateObjectPropertyValue(ObjectType.Properties.IDModelRole, value, "ReportingRole");
                SetValue(ObjectType.Properties.IDModelRole, value.Id);


            }
        }

        public ZalneZa.Common.ObjectId PermissionID
        {
            get
            {
                return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDPermission);
            }
            internal set
            {
                SetValue(ObjectType.Properties.IDPermission, value);
            }
        }
        public Permission Permission
        {
            get
            {

                var id = GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDPermission);
                if (ZalneZa.Common.ObjectId.IsNullOrEmpty(id))
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, this.Id, "Permission");
                return Permissions.GetOrSelect(this.Repository, id, true);

            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDPermission, value, "Permission");
                SetValue(ObjectType.Properties.IDPermission, value.Id);


            }
        }
        /// <summary>
        /// If this property is set to null then the ProjectContentState must be set
        /// to ProjectContentState.Rule
        /// </summary>
        public ZalneZa.Common.ObjectId ProjectContentID
        {
            get
            {
                return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectContent);
            }
            internal set
            {
                SetValue(ObjectType.Properties.IDProjectContent, value);
            }
        }
        public ProjectContent ProjectContent
        {
            get
            {
                // Unlike the other references, an empty project content id is passed on to
                // ProjectContents.GetOrSelect instead of throwing.
                return ProjectContents.GetOrSelect(this.Repository, GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectContent));

            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
                // A null value is allowed and stores a null id.
                ZalneZa.Common.ObjectId valueId = value != null ? value.Id : null;
                SetValue(ObjectType.Properties.IDProjectContent, valueId);


            }
        }
        public ProjectContentState ProjectContentState
        {
            get
            {
                // The value is stored as an Int32 and cast to the enum on read, so any stored
                // number converts even when no enum member has that value.
                return (ProjectContentState)GetValue<System.Int32>(ObjectType.Properties.ProjectContentState);
            }
            set
            {

                // The setter validates and stores the enum's integer value.
                ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (System.Int32)value, "ProjectContentState");
                SetValue(ObjectType.Properties.ProjectContentState, (System.Int32)value);


            }
        }

        public System.Boolean IsProjectContentProtected
        {
            get
            {
                return GetValue<System.Boolean>(ObjectType.Properties.IsProjectContentProtected);
            }
            set
            {

                ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
                SetValue(ObjectType.Properties.IsProjectContentProtected, value);


            }
        }

        internal override Metadata.ContentPackages.ContentObjectSetting ContentSetting
        {
            get
            {
                // Built anew on each read, and reading ProjectContent here performs its id lookup.
                return new Metadata.ContentPackages.ContentObjectSetting(
                    this.ProjectContent,
                    this.ProjectContentState,
                    this.IsProjectContentProtected
                    );
            }
        }

        internal override void InitializeDefaultValues(System.Collections.ArrayList data)
        {
            // New objects start with state 0 and unprotected, so ProjectContentState on a fresh
            // object reads as (ProjectContentState)0.
            data[ObjectType.Properties.ProjectContentState.Index] = 0;
            data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
        }
    }
    #endregion
}
