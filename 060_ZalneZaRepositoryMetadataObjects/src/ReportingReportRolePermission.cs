using System;
using ZalneZa.Common;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <see cref="Repository" />
    public class ReportingReportRolePermission : DataObjectBase
    {
        /// <summary>
        ///     <para>
        ///         Initializes a new instance of the <see cref="ReportingReportRolePermission"/> class.
        ///     </para>
        /// </summary>
        protected internal ReportingReportRolePermission()
        {

        }

        /// <summary>
        ///     Returns the object descriptor of this object.
        /// </summary>
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        #region Class Properties
        
        /// <summary>
        ///     Returns the Initial Capacity.
        /// </summary>
        internal override int InitialCapacity
        {
            // Fixed capacity used when sizing this object's property data.
            get { return 7; }
        }
        #endregion
        
        #region Internal Functions

        /// <summary>
        ///     Clears all dependencies to help garbage collect the object.
        /// </summary>
        internal override void Cleanup()
        {
            // Only the raw property data is invalidated; this type owns no child collections to
            // release.
            RawData.Invalidate();
        }

        /// <summary>
        ///     Invalidates the object collections.
        /// </summary>
        /// <param name="recursive">
        ///     The recursive invalidation flag.
        /// </param>
        /// <param name="keepPrivateData">
        ///     Flag to be used when invalidating an object that is currently new (saved only in cache, not on server)
        ///     and should keep all its private data.
        /// </param>
        internal override void InvalidateCollections(bool recursive = false, bool keepPrivateData = false,
            InvalidationType invalidationType = InvalidationType.Full)
        {
            
        }

        /// <summary>
        ///     Frees all unchanged lazy properties of all loaded child objects of this object.
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        /// <summary>
        ///     Notifies the parent object that a new child object has been added to the repository.
        /// </summary>
        /// <param name="notification">
        ///     The <see cref="ObjectInsertedNotification"/> notification.
        /// </param>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // The notification is unwrapped but not acted on; this type keeps no child collections
            // to add to.
            ObjectDescriptorPacketExtension.Unwrap(notification.ObjectTypePacket);
        }

        /// <summary>
        ///     Notifies the parent dependent child object that childs of this object type 
        ///     have been added to the repository by bulk insert.
        /// </summary>
        /// <param name="childObjectType">
        ///     The <see cref="ObjectDescriptor"/> of childs.
        /// </param>
        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
            
        }

        /// <summary>
        ///     Adds an object to the appropriate collection into this object.
        /// </summary>
        /// <param name="dataObject">
        ///     The <see cref="DataObjectBase"/> object to add to this object.
        /// </param>
        /// <param name="initializeCollection">
        ///     Flag that specifies if to initialize collections.
        /// </param>
        /// <returns>
        ///     True if the object was added to this object, false otherwise.
        /// </returns>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            ObjectDescriptor objectType = dataObject.GetObjectType();
            

            // This type has no child collections, so it always returns false.
            return false;
        }
        #endregion

        #region Override Functions

        /// <summary>
        ///     <para>
        ///         Applies object modifications by calling the server.
        ///         <list type="number">
        ///             <item>
        ///                 <description>First it takes care of its own internal properties.</description>
        ///             </item>
        ///         </list>
        ///     </para>
        /// </summary>
        /// <param name="recursive">
        ///     Flag to indicate whether to update the entire sub-tree or not.
        /// </param>
        /// <param name="throwException">
        ///     The <see langword="bool"/> flag to indicate if to throw exception or return false.
        /// </param>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            if (IsValid)
            {
                // Only checked-out or new objects send data to the server; anything else counts as
                // success with nothing sent.
                if (IsCheckedout || IsNew)
                {
                    if (!UpdateData(throwException, immediateCheckin))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        ///     Determines whether the parent object belongs to current object.
        /// </summary>
        /// <param name="user">
        ///     The user to check the object's visibility with.
        /// </param>
        /// <param name="parent">
        ///     The given parent object.
        /// </param>
        /// <returns>
        ///     True if parent object belongs to current object, false otherwise.
        /// </returns>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent is treated as matching, so objects without a parent context are always
            // accepted.
            if (parentObject == null)
            {
                return true;
            }

            // Parentage is decided solely by the report id column, checked with the given user's
            // view of the raw data.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDFolderReport))
            {
                return true;
            }
            
            return false;
        }

        /// <summary>
        ///     This method is called when the object's parent has been changed.
        /// </summary>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // The report id column is the parent link, so every change of report moves the object
            // to the new parent.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDFolderReport));
        }

        /// <summary>
        ///     Loads the data from the bulk data dictionary for each child
        ///     supporting bulk connection.
        /// </summary>
        internal override void LoadDataFromBulk(System.Collections.Generic.Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }
        #endregion

        #region Public Properties

        /// <summary>
        ///     Gets the collection of history entries.
        /// </summary>
        public ReportingReportRolePermissionHistories History
        {
            get { return Repository.Factory.CreateReportingReportRolePermissionHistories(Repository, this); }
        }

        /// <summary>
        /// Gets or sets the Reporting report ID.
        /// </summary>
        public ObjectId ReportingReportID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDFolderReport);
            }
            internal set
            {
                SetValue(ObjectType.Properties.IDFolderReport, value);
            }
        }

        
        /// <summary>
        /// Gets or sets the Reporting report.
        /// </summary>
        public ReportingReport ReportingReport
        {
            get
            {
                // The report reference is mandatory; an empty id throws instead of returning null.
                var objectId = GetValue<ObjectId>(ObjectType.Properties.IDFolderReport);
                if (ObjectId.IsNullOrEmpty(objectId))
                {
                    throw new EmptyMemberPropertyException(this.GetType(), ObjectType, this.Id, "ReportingReport");
                }

                // The report is resolved on every read, from the cache or from the database.
                return ReportingReports.GetOrSelect(Repository, objectId);
            }
            set
            {
                // Validation runs before the id is written, so a rejected value leaves the old
                // reference in place.
                ValidateObjectPropertyValue(ObjectType.Properties.IDFolderReport, value, "ReportingReport");

                SetValue(ObjectType.Properties.IDFolderReport, value.Id);
                // Changing the report changes the parent, so parent bookkeeping must follow the
                // write; setting the role or permission does not do this.
                OnObjectParentChanged(CurrentUser);
            }
        }        
        /// <summary>
        /// Gets or sets the Reporting role ID.
        /// </summary>
        public ObjectId ReportingRoleID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDModelRole);
            }
            internal set
            {
                SetValue(ObjectType.Properties.IDModelRole, value);
            }
        }

        
        /// <summary>
        /// Gets or sets the Reporting role.
        /// </summary>
        public ReportingRole ReportingRole
        {
            get
            {
                var objectId = GetValue<ObjectId>(ObjectType.Properties.IDModelRole);
                // Like the report, the role is required, and an empty id throws.
                if (ObjectId.IsNullOrEmpty(objectId))
                {
                    throw new EmptyMemberPropertyException(this.GetType(), ObjectType, this.Id, "ReportingRole");
                }

                return ReportingRoles.GetOrSelect(Repository, objectId);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDModelRole, value, "ReportingRole");

                SetValue(ObjectType.Properties.IDModelRole, value.Id);
            }
        }        
        /// <summary>
        /// Gets or sets the permission ID.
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
        /// Gets or sets the permission.
        /// </summary>
        public Permission Permission
        {
            get
            {
                var objectId = GetValue<ObjectId>(ObjectType.Properties.IDPermission);
                // The permission is required as well, and an empty id throws.
                if (ObjectId.IsNullOrEmpty(objectId))
                {
                    throw new EmptyMemberPropertyException(this.GetType(), ObjectType, this.Id, "Permission");
                }

                return Permissions.GetOrSelect(Repository, objectId);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDPermission, value, "Permission");

                SetValue(ObjectType.Properties.IDPermission, value.Id);
            }
        }        
        /// <summary>
        /// Gets or sets the project content ID.
        /// </summary>
        public ObjectId ProjectContentID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent);
            }
            internal set
            {
                SetValue(ObjectType.Properties.IDProjectContent, value);
            }
        }

        
        /// <summary>
        /// Gets or sets the ProjectContent.
        /// </summary>
        public ProjectContent ProjectContent
        {
            // Unlike the other references, project content is optional; an empty id produces null
            // through GetOrSelect without throwing.
            get { return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent)); }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");

                // Null clears the project content reference instead of failing, which the report,
                // role and permission setters do not allow.
                ObjectId id = (value != null) ? value.Id : null;
                SetValue(ObjectType.Properties.IDProjectContent, id);
            }
        }

        
        /// <summary>
        /// Gets or sets the project content state.
        /// </summary>
        public ProjectContentState ProjectContentState
        {
            get
            {
                // The state is stored as an int and cast, so a stored value with no enum member
                // comes back as an unnamed ProjectContentState value.
                return (ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");

                SetValue(ObjectType.Properties.ProjectContentState, (int)value);
            }
        }

        
        /// <summary>
        /// Gets or sets a Boolean value indicating whether project content is protected or not.
        /// </summary>
        public Boolean IsProjectContentProtected
        {
            get
            {
                return GetValue<Boolean>(ObjectType.Properties.IsProjectContentProtected);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");

                SetValue(ObjectType.Properties.IsProjectContentProtected, value);
            }
        }

        #endregion
        /// <summary>
        /// Returns the ContentSettings for the object (content state and content).
        /// </summary>
        internal override ContentObjectSetting ContentSetting
        {
            get
            {
                // A new setting is built on each read, and it resolves ProjectContent, which can
                // query the database.
                return new ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected);
            }
        }

        #region InitializeDefaultValues
        internal override void InitializeDefaultValues(System.Collections.ArrayList data)
        {
            // New objects start with state 0 and unprotected content; 0 is the stored int, not a
            // named state.
            data[ObjectType.Properties.ProjectContentState.Index] = 0; 
            data[ObjectType.Properties.IsProjectContentProtected.Index] = false; 
        }
        #endregion

        /// <summary>
        ///     The object descriptor of <see cref="ReportingReportRolePermission"/> objects.
        /// </summary>
        public static readonly ObjectDescriptorClasses.ReportingReportRolePermission ObjectType = ObjectDescriptors.ReportingReportRolePermission;
    }
}
