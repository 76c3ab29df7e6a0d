#pragma warning disable 1591

namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Common;
    using ZalneZa.Repository.Common;
    using ZalneZa.Repository.Common.Exceptions;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata.ContentPackages;
    using ZalneZa.Repository.Metadata.Exceptions;
    using System.Collections;
    using System.Runtime.Serialization;

    /// <summary>
    /// A link between a model role and an authorization object. It has no child collections of its
    /// own.
    /// </summary>
    public class ModelRoleAuthorizationObject : DataObjectBase
    {
        #region Folio Definition
        /// <summary>
        /// IDRole is the parent key, and the role's collections filter on it.
        /// </summary>
        public static readonly PropertyDescriptor IDRoleProperty = new PropertyDescriptor("IDRole", 1, false, 0);
        public static readonly PropertyDescriptor IDAuthorizationObjectProperty = new PropertyDescriptor("IDAuthorizationObject", 2, false, 0);

        public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor(
            "ModelRoleAuthorizationObject",
            "ModelRoleAuthorizationObject",
            IDRoleProperty,
            null);

        private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[]
        {
            IDRoleProperty,
            IDAuthorizationObjectProperty
        };

        #endregion

        #region Object contract

        /// <summary>
        /// Initializes a new instance of the <see cref="ModelRoleAuthorizationObject"/> class.
        /// </summary>
        protected internal ModelRoleAuthorizationObject()
        {
        }

        /// <inheritdoc/>
        internal override ObjectDescriptor ObjectTypeDescriptor
        {
            get
            {
                return ObjectType;
            }
        }

        /// <inheritdoc/>
        internal override PropertyDescriptor[] PropertyDescriptors
        {
            get
            {
                return AllDescriptors;
            }
        }

        /// <inheritdoc/>
        internal override int InitialCapacity
        {
            get
            {
                // Slot 0 is used for the id and slots 1 to 2 for the two links.
                return 3;
            }
        }

        /// <inheritdoc/>
        /// <remarks>
        /// This call is used when the Cache requests a release of resources.
        /// </remarks>
        internal override
        void Cleanup()
        {
            // Only the raw values are released, because this object has no child collections.
            RawData.Invalidate();
        }

        /// <inheritdoc/>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        /// <inheritdoc />
        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        /// <inheritdoc/>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
        }

        /// <inheritdoc/>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection = false)
        {
            // This type has no children, so every object offered here is refused.
            return false;
        }

        /// <inheritdoc/>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // An invalid object reports success without saving. Otherwise it is written only when
            // it is new or checked out.
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <inheritdoc/>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent always matches. Otherwise the stored role id, as seen by the given
            // user, must equal the parent's id.
            if (parentObject == null)
            {
                return true;
            }
            else if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDRoleProperty))
            {
                return true;
            }
            return false;
        }

        /// <inheritdoc/>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDRoleProperty));
        }

        #endregion

        #region History
        /// <summary>
        /// Returns or assigns the History linked to the current ModelRoleAuthorizationObject object
        /// </summary>
        /// <value>The ModelRoleAuthorizationObjectHistories for the current ModelRoleAuthorizationObject</value>
        public ModelRoleAuthorizationObjectHistories History
        {
            get
            {
                return Repository.Factory.CreateModelRoleAuthorizationObjectHistories(Repository, this);
            }
        }
        #endregion

        #region Properties
        #region System Properties
        /// <summary>
        /// Gets or sets the ModelRoleID
        /// </summary>
        /// <value>
        /// Specified in : 
        /// The value of this property uniquely identifies the owner of this ModelRoleAuthorizationObject.
        /// </value>
        [DataMember]
        public ObjectId ModelRoleID
        {
            get
            {
                return GetValue<ObjectId>(IDRoleProperty);
            }
            internal set
            {
                SetValue(IDRoleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the ModelRole
        /// </summary>
        /// <value>
        /// Specified in : 
        /// The value of this property uniquely identifies the owner of this ModelRoleAuthorizationObject.
        /// </value>
        public ModelRole ModelRole
        {
            get
            {
                ObjectId id = GetValue<ObjectId>(IDRoleProperty);
                // A role link that is missing raises an exception instead of returning null.
                if (ObjectId.IsNullOrEmpty(id))
                {
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ModelRole");
                }
                return ModelRoles.GetOrSelect(Repository, id);
            }
            set
            {
                // The setter validates with the column name "IDRole", which differs from the
                // "Model"-style names used by the other setters.
                ValidateObjectPropertyValue<ModelRole>(IDRoleProperty, value, "IDRole");
                SetValue(IDRoleProperty, value.Id);
                // Changing the role re-parents this link at once for the current user.
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
        /// Gets or sets the AuthorizationObjectID
        /// </summary>
        /// <value>
        /// Specified in : 
        /// The value of this property links to an AuthorizationObject.
        /// </value>
        [DataMember]
        public ObjectId AuthorizationObjectID
        {
            get
            {
                return GetValue<ObjectId>(IDAuthorizationObjectProperty);
            }
            internal set
            {
                SetValue(IDAuthorizationObjectProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the AuthorizationObject
        /// </summary>
        /// <value>
        /// Specified in : 
        /// The value of this property links to an AuthorizationObject.
        /// </value>
        public AuthorizationObject AuthorizationObject
        {
            get
            {
                ObjectId id = GetValue<ObjectId>(IDAuthorizationObjectProperty);
                if (ObjectId.IsNullOrEmpty(id))
                {
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "AuthorizationObject");
                }
                return AuthorizationObjects.GetOrSelect(Repository, id);
            }
            set
            {
                // Unlike the role setter, this setter does not trigger re-parenting, because the
                // authorization object is not the parent.
                ValidateObjectPropertyValue<AuthorizationObject>(IDAuthorizationObjectProperty, value, "AuthorizationObject");
                SetValue(IDAuthorizationObjectProperty, value.Id);
            }
        }

        #endregion
        #endregion
        #region Contract

        /// <summary>
        /// Sets all the properties of this object to their default values.
        /// </summary>
        /// <param name="data"></param>
        internal override void InitializeDefaultValues(ArrayList data)
        {
        }
        #endregion
    }
}
