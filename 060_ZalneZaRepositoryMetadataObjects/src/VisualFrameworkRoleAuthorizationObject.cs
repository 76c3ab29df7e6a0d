using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Audit;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Metadata.Audit;
using ZalneZa.Repository.Common.Exceptions;
using VisualFrameworkRoleAuthorizationObjectClass = ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.VisualFrameworkRoleAuthorizationObject;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// This object implements a link between VisualFrameworkRoleAO objects and should not be used by third party people.
    /// </summary>
    /// <remarks>
    /// You can find class documentation in <see cref="ZalneZa.Repository.Metadata.Model.MetadataModel"/> object,
    /// because the class documentation is shared.
    /// </remarks>
    public class VisualFrameworkRoleAuthorizationObject : DataObjectBase, ISsoMemberRoleAudit
    {
        #region Data object type

        /// <summary>
        /// The data object type.
        /// </summary>
        /// <seealso cref="ObjectDescriptor" />
        public static readonly VisualFrameworkRoleAuthorizationObjectClass ObjectType = ObjectDescriptors.VisualFrameworkRoleAuthorizationObject;
        #endregion

        #region Class implementation

        /// <summary>
        /// See the base method for more information.
        /// </summary>
        internal override bool IsVisibleToMe(Contracts.DataContracts.UserDescriptor currentUser)
        {
            // HIDDEN OBJECTS
            if (!HiddenObjects.IsVisible(this.AuthorizationObjectID))
            {
                // A link whose authorization object is hidden is reported as invisible before the
                // base checks run, so the base rules never see it.
                return false;
            }

            // Only links that pass the hidden-object filter reach the general visibility rules of
            // the base class.
            return base.IsVisibleToMe(currentUser);
        }

        /// <summary>
        /// See the base method for more information.
        /// </summary>
        internal override void ApplyCheckin(Contracts.DataContracts.UserDescriptor user, OperationResult databaseResult)
        {
            // The member-to-role audit is recorded before the base check-in, while the raw data
            // still holds the previous values that CheckMemberChanged and CheckRoleChanged compare
            // against.
            AuditNonSoa(new SsoMemberToRoleAuditor(this, this.Repository));
            // The base check-in runs after auditing, so the audit sees the state before the change
            // is committed.
            base.ApplyCheckin(user, databaseResult);
        }

        #region Implementation of ISsoMemberRoleAudit
        /// <summary>
        /// The audited member is the linked authorization object; reading it throws if the
        /// authorization object ID is empty.
        /// </summary>
        ISsoMemberAudit ISsoMemberRoleAudit.Member
        {
            get { return this.AuthorizationObject; }
        }

        /// <summary>
        /// The audited role is the linked visual framework role; reading it throws if the role ID
        /// is empty.
        /// </summary>
        IRoleAudit ISsoMemberRoleAudit.Role
        {
            get { return this.VisualFrameworkRole; }
        }

        /// <summary>
        /// Every link of this type is audited at the visual framework security level.
        /// </summary>
        AuditSecurityLevel ISsoMemberRoleAudit.SecurityLevel
        {
            get { return AuditSecurityLevel.VisualFramework; }
        }

        /// <summary>
        /// The security context is the name of the framework that owns the role, so a missing role
        /// reference makes this throw.
        /// </summary>
        string ISsoMemberRoleAudit.SecurityContext
        {
            get { return this.VisualFrameworkRole.VisualFramework.Name; }
        }

        /// <summary>
        /// The audited project is reached through the role and its framework, so both must resolve.
        /// </summary>
        Project ISsoMemberRoleAudit.Project
        {
            get { return this.VisualFrameworkRole.VisualFramework.Project; }
        }

        /// <summary>
        /// Reports whether the authorization object reference changed since load and, if so,
        /// resolves the previous member from the old ID.
        /// </summary>
        bool ISsoMemberRoleAudit.CheckMemberChanged(out ISsoMemberAudit previousMember)
        {
            ObjectId oldId;
            // Only a changed ID yields an old value; an unchanged reference leaves previousMember
            // null and returns false.
            if (this.RawData.CheckValueChanged(ObjectType.Properties.IDAuthorizationObject, out oldId))
            {
                // The previous member is looked up in the cache or the repository; it may be null
                // if the old object is no longer visible.
                previousMember = AuthorizationObjects.GetOrSelect(this.Repository, oldId);
                return true;
            }
            previousMember = null;
            return false;
        }

        /// <summary>
        /// Reports whether the role reference changed since load and, if so, resolves the previous
        /// role from the old ID.
        /// </summary>
        bool ISsoMemberRoleAudit.CheckRoleChanged(out IRoleAudit previousRole)
        {
            ObjectId oldId;
            if (this.RawData.CheckValueChanged(ObjectType.Properties.IDRole, out oldId))
            {
                // The previous role may come back null if the old ID no longer resolves to a
                // visible role.
                previousRole = VisualFrameworkRoles.GetOrSelect(this.Repository, oldId);
                return true;
            }
            previousRole = null;
            return false;
        }
        #endregion

        #endregion

        /// <summary>
		/// Initializes a new instance of the class.
		/// </summary>
        /// <remarks>
        /// This constructor should be used by Repository Factory only.
        /// </remarks>
        protected internal VisualFrameworkRoleAuthorizationObject()
            : base()
        {
        }

        /// <summary>
        /// See the base method for more information.
        /// </summary>
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        /// <summary>
        /// See the base property for more information.
        /// </summary>
        internal override int InitialCapacity
        {
            // Capacity for the raw property list of this link type.
            get { return 3; }
        }

        #region repository machinery

        /// <summary>
        /// See the base method for more information.
        /// </summary>
        internal override void Cleanup()
        {
            // The link owns no child collections, so cleanup only invalidates its own raw data.
            this.RawData.Invalidate();
        }

        /// <summary>
        /// See the base method for more information.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        #region object tree operations

        /// <summary>
        /// See the base method for more information.
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        /// <summary>
        /// See the base method for more information.
        /// </summary>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // A link has no children; the packet is only unwrapped and no collection is touched.
            notification.ObjectTypePacket.Unwrap();
        }

        /// <summary>
        /// See the base method for more information.
        /// </summary>
        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        /// <summary>
        /// See the base method for more information.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            // A link never accepts child objects, so this always returns false.
            dataObject.GetObjectType();
            return false;
        }

        /// <summary>
        /// See the base method for more information.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // Invalid objects are skipped and reported as success, so an update on a discarded
            // link does not fail.
            if (this.IsValid)
            {
                // Only checked-out or new links have changes to write; others return true without
                // touching the store.
                if (this.IsCheckedout || this.IsNew)
                {
                    // A failed write returns false unless UpdateData throws first, which depends
                    // on throwException.
                    if (!UpdateData(throwException, immediateCheckin))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// See the base method for more information.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent matches any link, so callers can ask without naming a parent.
            if (parentObject == null)
            {
                return true;
            }

            // The parent of this link is the role, compared by ID as seen by the given user.
            if (parentObject.Id == this.RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// See the base method for more information.
        /// </summary>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // The role ID is the parent key, so the object is re-parented whenever the role
            // changes.
            this.ApplyParentChanges(this.RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole));
        }

        /// <summary>
        /// See the base method for more information.
        /// </summary>
        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }
        #endregion

        #endregion

        #region general members

        #region History

        #region default

        /// <summary>
        /// Lets you access history of this object.
        /// </summary>
        /// <value>A collection containing previous versions of this object.</value>
        public VisualFrameworkRoleAuthorizationObjectHistories History
        {
            // A new history collection is created on every read; callers should keep the instance
            // rather than read the property repeatedly.
            get { return this.Repository.Factory.CreateVisualFrameworkRoleAuthorizationObjectHistories(this.Repository, this); ; }
        }
        #endregion

        #endregion


        #region VisualFrameworkRoleAuthorizationObject properties


        #region IDRole

        /// <summary>
        /// The unique identifier of the object which is the value of the <see cref="VisualFrameworkRole"/> property.
        /// </summary>
        /// <value>Value must not be set to empty value<seealso cref="ObjectId.EmptyId"/></value>
        /// <remarks>
        /// <para>
        ///	You can read this property at all times. You can change this property value if the object is checked out only.
        /// A new value assigned to this property is not stored in the repository until the object is checked in.
        /// </para>
        /// <para>
        /// This property identifies the <see cref="VisualFrameworkRole"/> object and is created together with the object and can not be changed afterwards.
        /// </para>
        /// </remarks>
        /// <seealso cref="VisualFrameworkRole"/>
        public ObjectId VisualFrameworkRoleID
        {
            get
            {
                // Returns the raw ID without resolving the role, so an empty ID is returned as is
                // instead of throwing.
                return this.GetValue<ObjectId>(VisualFrameworkRoleAuthorizationObject.ObjectType.Properties.IDRole);
            }
            internal set
            {
                this.SetValue<ObjectId>(VisualFrameworkRoleAuthorizationObject.ObjectType.Properties.IDRole, value);
            }
        }
        #endregion

        #region VisualFrameworkRole

        /// <summary>
        /// The <see cref="ZalneZa.Repository.Metadata.Objects.VisualFrameworkRole"/> object.
        /// </summary>
        /// <value>The object to set as reference. It must not be <b>null</b> nor empty.</value>
        /// <exception cref="ZalneZa.Repository.Metadata.Exceptions.InvalidReferenceObjectException"> if it is <b>null</b> nor empty.</exception>
        /// <remarks>
        /// <para>
        /// You can read this property at all times. You can change this property if the current object is checked out.
        /// A new object assigned to this property is stored in the repository not until the current object is checked in.
        /// </para>
        /// <para>
        /// This property identifies the required <see cref="VisualFrameworkRole"/> object. 
        /// It also modifies the <see cref="VisualFrameworkRoleID"/> which can be used instead of this property.
        /// </para>
        /// </remarks>
        public VisualFrameworkRole VisualFrameworkRole
        {
            get
            {
                // The role is resolved lazily from the stored ID on each read.
                ObjectId id = this.GetValue<ObjectId>(VisualFrameworkRoleAuthorizationObject.ObjectType.Properties.IDRole);
                // An empty role ID means the required reference is missing, and this throws
                // instead of returning null.
                if (ObjectId.IsNullOrEmpty(id)) throw new EmptyMemberPropertyException(this.GetType(), VisualFrameworkRoleAuthorizationObject.ObjectType, this.Id, "VisualFrameworkRole");
                return VisualFrameworkRoles.GetOrSelect(Repository, id);
            }
            set
            {
                // Validation runs before the ID is written, so a rejected value leaves the stored
                // reference unchanged.
                this.ValidateObjectPropertyValue(VisualFrameworkRoleAuthorizationObject.ObjectType.Properties.IDRole, value, "IDRole");

                this.SetValue<ObjectId>(VisualFrameworkRoleAuthorizationObject.ObjectType.Properties.IDRole, value.Id);
                // Changing the role changes the parent, so the object is moved under the new role
                // after the ID is stored.
                this.OnObjectParentChanged(CurrentUser);
            }
        }
        #endregion

        #region IDAuthorizationObject

        /// <summary>
        /// The unique identifier of the object which is the value of the <see cref="AuthorizationObject"/> property.
        /// </summary>
        /// <value>Value must not be set to empty value<seealso cref="ObjectId.EmptyId"/></value>
        /// <remarks>
        /// <para>
        ///	You can read this property at all times. You can change this property value if the object is checked out only.
        /// A new value assigned to this property is not stored in the repository until the object is checked in.
        /// </para>
        /// <para>
        /// This property identifies the <see cref="AuthorizationObject"/> object and is created together with the object and can not be changed afterwards.
        /// </para>
        /// </remarks>
        /// <seealso cref="AuthorizationObject"/>
        public ObjectId AuthorizationObjectID
        {
            get
            {
                // Returns the raw ID without resolving the object, so an empty ID does not throw
                // here.
                return this.GetValue<ObjectId>(VisualFrameworkRoleAuthorizationObject.ObjectType.Properties.IDAuthorizationObject);
            }
            internal set
            {
                this.SetValue<ObjectId>(VisualFrameworkRoleAuthorizationObject.ObjectType.Properties.IDAuthorizationObject, value);
            }
        }
        #endregion

        #region AuthorizationObject

        /// <summary>
        /// The <see cref="ZalneZa.Repository.Metadata.Objects.AuthorizationObject"/> object.
        /// </summary>
        /// <value>The object to set as reference. It must not be <b>null</b> nor empty.</value>
        /// <exception cref="ZalneZa.Repository.Metadata.Exceptions.InvalidReferenceObjectException"> if it is <b>null</b> nor empty.</exception>
        /// <remarks>
        /// <para>
        /// You can read this property at all times. You can change this property if the current object is checked out.
        /// A new object assigned to this property is stored in the repository not until the current object is checked in.
        /// </para>
        /// <para>
        /// This property identifies the required <see cref="AuthorizationObject"/> object. 
        /// It also modifies the <see cref="AuthorizationObjectID"/> which can be used instead of this property.
        /// </para>
        /// </remarks>
        public AuthorizationObject AuthorizationObject
        {
            get
            {
                ObjectId id = this.GetValue<ObjectId>(VisualFrameworkRoleAuthorizationObject.ObjectType.Properties.IDAuthorizationObject);
                // An empty authorization object ID throws rather than returning null.
                if (ObjectId.IsNullOrEmpty(id)) throw new EmptyMemberPropertyException(this.GetType(), VisualFrameworkRoleAuthorizationObject.ObjectType, this.Id, "AuthorizationObject");
                return AuthorizationObjects.GetOrSelect(Repository, id);
            }
            set
            {
                // The validation call is given the name "AuthorizationObject", while the role
                // setter passes "IDRole".
                this.ValidateObjectPropertyValue(VisualFrameworkRoleAuthorizationObject.ObjectType.Properties.IDAuthorizationObject, value, "AuthorizationObject");

                // The authorization object is not the parent, so no re-parenting follows this
                // assignment.
                this.SetValue<ObjectId>(VisualFrameworkRoleAuthorizationObject.ObjectType.Properties.IDAuthorizationObject, value.Id);
            }
        }
        #endregion

        #endregion

        #endregion

        /// <summary>
        /// Used internally in Repository Library. 
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
        }
    }
}
