/*
 * Models one stored value (Content) of a report variable; its parent is the
 * ReportingReportVariable named by IDReportingReportVariable. A single column,
 * IDRoleOrAuthorization, backs three typed views (AuthorizationObject, ReportingRole and
 * ProjectRole), so setting any one of them overwrites the others. A null or empty value there
 * marks the default value. The type has no child collections, so the base-class hooks for
 * invalidation, child notifications and bulk loading do nothing, AddChildObject refuses every
 * child, and PerformUpdate saves only this object.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    using System;
    using System.Collections.Generic;
    using ZalneZa.Common;
    using ZalneZa.Repository.Common.Exceptions;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata.Objects.Bulk;

    /// <summary>
    /// This class represents the model of object type 'ReportingReportVariableVar'.
    /// </summary>
    public class ReportingReportVariableVar: DataObjectBase
    {
        /// <summary>
        /// This constant specifies the type of this object.
        /// </summary>
        public static readonly Common.Metadata.Generated.ObjectDescriptorClasses.ReportingReportVariableVar ObjectType = ObjectDescriptors.ReportingReportVariableVar;

        /// <summary>
        /// Defines if the the content is an authorization or role based value.
        /// </summary>
        public bool IsDefault
        {
            get
            {
                // The default value is the one bound to no role or authorization. Both null and
                // ObjectId.Empty count as unbound.
                ObjectId idRoleOrAuthorization = this.GetValue<ObjectId>(ObjectType.Properties.IDRoleOrAuthorization);
                return idRoleOrAuthorization == null || idRoleOrAuthorization == ObjectId.Empty;
            }
        }

        /// <summary>
        /// Gets related object 'AuthorizationObject'.
        /// </summary>
        public AuthorizationObject AuthorizationObject
        {
            get
            {
                ObjectId id = this.GetValue<ObjectId>(ObjectType.Properties.IDRoleOrAuthorization);
                // The shared column is resolved as an authorization object. The same Id may
                // equally be read through ReportingRole or ProjectRole.
                return AuthorizationObjects.GetOrSelect(this.Repository, id, false);
            }
            set
            {
                // A value from another repository, or null, clears the column instead of storing
                // that value's Id.
                if (value != null)
                {
                    if (ReferenceEquals(this.Repository, value.Repository))
                        this.SetValue(ObjectType.Properties.IDRoleOrAuthorization, value.Id);
                    else
                        this.SetValue(ObjectType.Properties.IDRoleOrAuthorization, null);
                }
                else
                    this.SetValue(ObjectType.Properties.IDRoleOrAuthorization, null);
            }
        }

        /// <summary>
        /// Gets related object 'ReportingRole'.
        /// </summary>
        public ReportingRole ReportingRole
        {
            get
            {
                ObjectId id = this.GetValue<ObjectId>(ObjectType.Properties.IDRoleOrAuthorization);
                // Reads the same shared column as AuthorizationObject, resolved as a reporting
                // role.
                return ReportingRoles.GetOrSelect(this.Repository, id, false);
            }
            set
            {
                // Same rule as the AuthorizationObject setter: a role from a different Repository,
                // or null, clears the column.
                if (value != null)
                {
                    if (ReferenceEquals(this.Repository, value.Repository))
                        this.SetValue(ObjectType.Properties.IDRoleOrAuthorization, value.Id);
                    else
                        this.SetValue(ObjectType.Properties.IDRoleOrAuthorization, null);
                }
                else
                    this.SetValue(ObjectType.Properties.IDRoleOrAuthorization, null);
            }
        }

        /// <summary>
        /// Gets related object 'ProjectRole'.
        /// </summary>
        public ProjectRole ProjectRole
        {
            get
            {
                ObjectId id = this.GetValue<ObjectId>(ObjectType.Properties.IDRoleOrAuthorization);
                try
                {
                    // Any exception from the lookup is swallowed, and the getter returns null
                    // instead.
                    return ProjectRoles.GetOrSelect(this.Repository, id, true);
                }
                catch (Exception)
                {
                    return null;
                }
            }
            set
            {
                if (value != null)
                {
                    // Writing a project role replaces whatever authorization or reporting role the
                    // column held.
                    if (ReferenceEquals(this.Repository, value.Repository))
                        this.SetValue(ObjectType.Properties.IDRoleOrAuthorization, value.Id);
                    else
                        this.SetValue(ObjectType.Properties.IDRoleOrAuthorization, null);
                }
                else
                    this.SetValue(ObjectType.Properties.IDRoleOrAuthorization, null);
            }
        }

        public void SetContentAtom(string value)
        {
            // Writes Content through SetValueAtomically, passing string.Empty as the extra
            // argument. Unlike the Content setter, it does not call ValidatePropertyValue first.
            this.SetValueAtomically(ObjectType.Properties.Content, value, string.Empty);
        }

        /// <summary>
        /// The constructor for 'ReportingReportVariableVar'.
        ///</summary>
        protected internal ReportingReportVariableVar()
        {
        }

        /// <summary>
        /// Gets the descriptor of this object type.
        /// </summary>
        public override Common.Metadata.ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        internal override int InitialCapacity { get { return 6; } }

        internal override int InitialLazyCapacity { get { return 1; } }


        internal override void Cleanup()
        {
            // With no child collections, cleanup only invalidates the raw data.
            RawData.Invalidate();
        }

        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // The child type is unwrapped but not used, because this type has no child collections
            // to update.
            notification.ObjectTypePacket.Unwrap();
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            // With no child collections, no child can be added, so the result is always false.
            dataObject.GetObjectType();
            return false;
        }

        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // Unlike the parent variable, there are no children to save. Only this object's own
            // data is written, and only when it is new or checked out.
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!UpdateData(throwException, immediateCheckin))
                        return false;
                }
            }
            return true;
        }

        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent is accepted as a match.
            if (parentObject == null)
                return true;

            // The parent is the variable whose Id equals IDReportingReportVariable, as read for
            // the given user.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDReportingReportVariable))
                return true;

            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Passes the current IDReportingReportVariable to the base class so it can apply the
            // parent change.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDReportingReportVariable));
        }

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }

        /// <summary>
        /// Gets a column 'History'.
        /// </summary>
        public ReportingReportVariableVarHistories History
        {
            // Each read asks the factory for a new history collection for this value.
            get { return this.Repository.Factory.CreateReportingReportVariableVarHistories(this.Repository, this); }
        }

        /// <summary>
        /// Internal poperty for getting/setting property value for 'ReportingReportVariableID'. 
        /// </summary>
        public ObjectId ReportingReportVariableID
        {
            get
            {
                return this.GetValue<ObjectId>(ObjectType.Properties.IDReportingReportVariable);
            }
            internal set
            {
                this.SetValue(ObjectType.Properties.IDReportingReportVariable, value);
            }
        }

        /// <summary>
        /// Property which hides internal property 'ReportingReportVariableID' and exposes read-only associated object 'ReportingReportVariable'.
        /// </summary>
        public ReportingReportVariable ReportingReportVariable
        {
            get
            {
                // A var with no parent Id cannot resolve its variable, so the getter throws
                // EmptyMemberPropertyException instead of returning null.
                ObjectId idReportingReportVariable = this.GetValue<ObjectId>(ObjectType.Properties.IDReportingReportVariable);
                if(ObjectId.IsNullOrEmpty(idReportingReportVariable))
                    throw new EmptyMemberPropertyException(this.GetType(), ObjectType, this.Id, "ReportingReportVariable");
        
                return ReportingReportVariables.GetOrSelect(this.Repository, idReportingReportVariable, true);
            }
            set
            {
                // Validation runs first, then value.Id is stored, and the parent change is applied
                // last so that it reads the new Id.
                this.ValidateObjectPropertyValue(ObjectType.Properties.IDReportingReportVariable, value, "ReportingReportVariable");
                this.SetValue(ObjectType.Properties.IDReportingReportVariable, value.Id);
                this.OnObjectParentChanged(this.CurrentUser);
            }
        }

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

        public ProjectContent ProjectContent
        {
            get
            {
                // The content reference is resolved from its stored Id on every read.
                return ProjectContents.GetOrSelect(this.Repository, this.GetValue<ObjectId>(ObjectType.Properties.IDProjectContent), true);
            }
            set
            {
                this.ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
                // Assigning null clears the stored content reference.
                var id = (value != null) ? value.Id : null;
                this.SetValue(ObjectType.Properties.IDProjectContent, id);
            }
        }

        public ProjectContentState ProjectContentState
        {
            get
            {
                // The state is kept as an int and cast to the enum when read.
                return (ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
                SetValue(ObjectType.Properties.ProjectContentState, (int)value);
            }
        }

        public bool IsProjectContentProtected
        {
            get
            {
                return GetValue<bool>(ObjectType.Properties.IsProjectContentProtected);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
                SetValue(ObjectType.Properties.IsProjectContentProtected, value);
            }
        }

        /// <summary>
        /// Property for getting/setting property value for 'Content'. 
        /// </summary>
        public string Content
        {
            get
            {
                return this.GetValue<string>(ObjectType.Properties.Content);
            }
            set
            {
                // Goes through validation before storing, which SetContentAtom does not.
                this.ValidatePropertyValue(ObjectType.Properties.Content, value, "Content");
                this.SetValue(ObjectType.Properties.Content, value);
            }
        }

        internal override Metadata.ContentPackages.ContentObjectSetting ContentSetting
        {
            // A new settings object is built on every read from the three content-package
            // properties.
            get { return new Metadata.ContentPackages.ContentObjectSetting(this.ProjectContent, this.ProjectContentState, this.IsProjectContentProtected); }
        }

        internal override void InitializeDefaultValues(System.Collections.ArrayList data)
        {
            // Only the content-package state and protection flag get defaults. Content, the parent
            // Id and the role or authorization Id are left unset.
            data[ObjectType.Properties.ProjectContentState.Index] = 0;
            data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
        }
    }
}
