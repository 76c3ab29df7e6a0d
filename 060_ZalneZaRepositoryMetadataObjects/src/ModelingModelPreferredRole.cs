using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Metadata.Exceptions;
using ModelingModelPreferredRoleClass = ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ModelingModelPreferredRole;
 
namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// This object links a modeling model and an authorization object with the preferred modeling model role.
    /// </summary>
    /// <remarks>
    /// <para>You can find class documentation in <see cref="ZalneZa.Repository.Metadata.Model.MetadataModel"/> object,
    /// because the class documentation is shared.
    /// </para>
    /// </remarks>
    public class ModelingModelPreferredRole : DataObjectBase
    {
		#region defalult

        /// <summary>
        /// The data object type that describes this data class and maps it to the metadata in the database.
        /// </summary>
        /// <seealso cref="ZalneZa.Repository.Common.Metadata.ObjectDescriptor"/>
        public static readonly ModelingModelPreferredRoleClass ObjectType = ObjectDescriptors.ModelingModelPreferredRole;
		#endregion

        /// <summary>
		/// Initializes a new instance of the class.
		/// </summary>
        /// <remarks>
        /// This constructor should be used by Repository Factory only.
        /// </remarks>
        protected internal ModelingModelPreferredRole()
            : base()
        {
        }

        /// <summary>
        /// See the base method for more information.
        /// </summary>
        public override ObjectDescriptor GetObjectType()
        {
            // Returns the shared static descriptor, so all instances report the same type.
            return ObjectType;
        }

        /// <summary>
        /// See the base property for more information.
        /// </summary>
        internal override int InitialCapacity
        {
            // Capacity for the raw property list of this link type.
            get { return 4; }
        }

        #region repository machinery

        /// <summary>
        /// See the base method for more information.
        /// </summary>
        internal override void Cleanup()
        {
            // No child collections are owned, so cleanup only invalidates raw data.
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
            // A preferred-role link has no children; the packet is only unwrapped.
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
            // Child objects are never accepted, so this always returns false.
            dataObject.GetObjectType();
            return false;
        }

        /// <summary>
        /// See the base method for more information.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // Invalid objects are skipped and reported as success.
            if (this.IsValid)
            {
                // Only checked-out or new links are written; others return true unchanged.
                if (this.IsCheckedout || this.IsNew)
                {
                    // A failed write returns false unless UpdateData throws, which depends on
                    // throwException.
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
			// A null parent matches any link.
			if (parentObject == null)
            {
                return true;
            }

            // The parent is the object in IDProjectOrModel, compared by ID as seen by the user.
            if (parentObject.Id == this.RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectOrModel))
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
            // Re-parents under the project or model named by IDProjectOrModel.
            this.ApplyParentChanges(this.RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectOrModel));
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
        public ModelingModelPreferredRoleHistories History
        {
            // A new history collection is built on each read; keep the instance when reading it
            // more than once.
            get { return this.Repository.Factory.CreateModelingModelPreferredRoleHistories(this.Repository, this); ; }
        }
		#endregion

        #endregion

        #region ModelingModelPreferredRole properties

		#region IDProjectOrModel

        /// <summary>
        /// The unique identifier of the object which is the value of the <see cref="ModelingModel"/> property.
        /// </summary>
        /// <value>Value must not be set to empty value<seealso cref="ObjectId.EmptyId"/></value>
        /// <remarks>
        /// <para>
        ///	You can read this property at all times. You can change this property value if the object is checked out only.
        /// A new value assigned to this property is not stored in the repository until the object is checked in.
        /// </para>
        /// <para>
        /// This property identifies the <see cref="ModelingModel"/> object and is created together with the object and can not be changed afterwards.
        /// </para>
        /// </remarks>
        /// <seealso cref="ModelingModel"/>
        public ObjectId ModelingModelID 
        { 
            get 
            {
                // Returns the raw ID, which may name a project or a model; it is not resolved and
                // does not throw when empty.
                return this.GetValue<ObjectId>(ModelingModelPreferredRole.ObjectType.Properties.IDProjectOrModel);
            }
            internal set 
            {
                this.SetValue<ObjectId>(ModelingModelPreferredRole.ObjectType.Properties.IDProjectOrModel, value);
            }
        }
        #endregion
        
        #region ModelingModel

        /// <summary>
        /// The <see cref="ZalneZa.Repository.Metadata.Objects.ModelingModel"/> object.
        /// </summary>
        /// <value>The object to set as reference. It must not be <b>null</b> nor empty.</value>
        /// <exception cref="ZalneZa.Repository.Metadata.Exceptions.InvalidReferenceObjectException"> if it is <b>null</b> nor empty.</exception>
        /// <remarks>
        /// <para>
        /// You can read this property at all times. You can change this property if the current object is checked out.
        /// A new object assigned to this property is stored in the repository not until the current object is checked in.
        /// </para>
        /// <para>
        /// This property identifies the required <see cref="ModelingModel"/> object. 
        /// It also modifies the <see cref="ModelingModelID"/> which can be used instead of this property.
        /// </para>
        /// </remarks>
        public ModelingModel ModelingModel 
        { 
            get 
            {
                ObjectId id = this.GetValue<ObjectId>(ModelingModelPreferredRole.ObjectType.Properties.IDProjectOrModel);
                // An empty ID means the required reference is missing, and this throws rather than
                // returning null.
                if (ObjectId.IsNullOrEmpty(id)) throw new EmptyMemberPropertyException(this.GetType(), ModelingModelPreferredRole.ObjectType, this.Id, "ModelingModel");
                // The ID is resolved only as a modeling model.
                return ModelingModels.GetOrSelect(Repository, id);
            }
            set 
            {
                // Validation runs before the write, so a rejected value leaves the stored ID
                // unchanged.
                this.ValidateObjectPropertyValue(ModelingModelPreferredRole.ObjectType.Properties.IDProjectOrModel, value, "ModelingModel");

                this.SetValue<ObjectId>(ModelingModelPreferredRole.ObjectType.Properties.IDProjectOrModel, value.Id);
                // The model is the parent, so the link is re-parented after the new ID is stored.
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
                return this.GetValue<ObjectId>(ModelingModelPreferredRole.ObjectType.Properties.IDAuthorizationObject);
            }
            internal set 
            {
                this.SetValue<ObjectId>(ModelingModelPreferredRole.ObjectType.Properties.IDAuthorizationObject, value);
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
                ObjectId id = this.GetValue<ObjectId>(ModelingModelPreferredRole.ObjectType.Properties.IDAuthorizationObject);
                // An empty authorization object ID throws rather than returning null.
                if (ObjectId.IsNullOrEmpty(id)) throw new EmptyMemberPropertyException(this.GetType(), ModelingModelPreferredRole.ObjectType, this.Id, "AuthorizationObject");
                return AuthorizationObjects.GetOrSelect(Repository, id);
            }
            set 
            {
                this.ValidateObjectPropertyValue(ModelingModelPreferredRole.ObjectType.Properties.IDAuthorizationObject, value, "AuthorizationObject");

                // The authorization object is not the parent, so no re-parenting follows.
                this.SetValue<ObjectId>(ModelingModelPreferredRole.ObjectType.Properties.IDAuthorizationObject, value.Id);
            }
        }
        #endregion
        
		#region IDRole

        /// <summary>
        /// The unique identifier of the object which is the value of the <see cref="ModelingModelRole"/> property.
        /// </summary>
        /// <value>Value must not be set to empty value<seealso cref="ObjectId.EmptyId"/></value>
        /// <remarks>
        /// <para>
        ///	You can read this property at all times. You can change this property value if the object is checked out only.
        /// A new value assigned to this property is not stored in the repository until the object is checked in.
        /// </para>
        /// <para>
        /// This property identifies the <see cref="ModelingModelRole"/> object and is created together with the object and can not be changed afterwards.
        /// </para>
        /// </remarks>
        /// <seealso cref="ModelingModelRole"/>
        public ObjectId ModelingModelRoleID 
        { 
            get 
            {
                return this.GetValue<ObjectId>(ModelingModelPreferredRole.ObjectType.Properties.IDRole);
            }
            internal set 
            {
                this.SetValue<ObjectId>(ModelingModelPreferredRole.ObjectType.Properties.IDRole, value);
            }
        }
        #endregion
        
        #region ModelingModelRole

        /// <summary>
        /// The <see cref="ZalneZa.Repository.Metadata.Objects.ModelingModelRole"/> object.
        /// </summary>
        /// <value>The object to set as reference. It must not be <b>null</b> nor empty.</value>
        /// <exception cref="ZalneZa.Repository.Metadata.Exceptions.InvalidReferenceObjectException"> if it is <b>null</b> nor empty.</exception>
        /// <remarks>
        /// <para>
        /// You can read this property at all times. You can change this property if the current object is checked out.
        /// A new object assigned to this property is stored in the repository not until the current object is checked in.
        /// </para>
        /// <para>
        /// This property identifies the required <see cref="ModelingModelRole"/> object. 
        /// It also modifies the <see cref="ModelingModelRoleID"/> which can be used instead of this property.
        /// </para>
        /// </remarks>
        public ModelingModelRole ModelingModelRole 
        { 
            get 
            {
                ObjectId id = this.GetValue<ObjectId>(ModelingModelPreferredRole.ObjectType.Properties.IDRole);
                // An empty role ID throws rather than returning null.
                if (ObjectId.IsNullOrEmpty(id)) throw new EmptyMemberPropertyException(this.GetType(), ModelingModelPreferredRole.ObjectType, this.Id, "ModelingModelRole");
                return ModelingModelRoles.GetOrSelect(Repository, id);
            }
            set 
            {
                this.ValidateObjectPropertyValue(ModelingModelPreferredRole.ObjectType.Properties.IDRole, value, "ModelingModelRole");

                // The role is not the parent, so changing it does not re-parent the link.
                this.SetValue<ObjectId>(ModelingModelPreferredRole.ObjectType.Properties.IDRole, value.Id);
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
