using System;
using System.Collections;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary> 
    /// The ApplicationPlanningPreferredRole entity represents the preferred role for authorization objects on an ApplicationPlanning object. 
    /// This metadata object is introduced as ApplicationPlanningPreferredRoleGroup grouping metadata object.
    /// </summary>
    public class ApplicationPlanningPreferredRole : DataObjectBase
    {
        /// <summary>
        /// This constructor is internally used by the application and should not be called in custom code.
        /// </summary>
        protected internal ApplicationPlanningPreferredRole()
        {
        }

        #region Child Metadata Object Manipulation

        #region DataObjectBase methods implementation

        internal override void Cleanup()
        {
            // Only the raw data is invalidated; this type has no child collections to clear.
            RawData.Invalidate();
        }

        /// <summary>
        /// Left empty because this object owns no child collections.
        /// </summary>
        internal override void InvalidateCollections(bool recursive = false, bool keepPrivateData = false, InvalidationType invalidationType = InvalidationType.Clean)
        {
        }

        #region ExecuteDropDependency
        protected override void FreeChildUnchangedLazyProperties()
        {
        }
        #endregion

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
        }

        /// <summary>
        /// Always returns false: this object accepts no child objects.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection = true)
        {
            return false;
        }

        /// <summary>
        /// Only a valid object that is checked out or new is saved; any other state counts as
        /// success without an update. A failed Update returns false, or throws if throwException
        /// asks for it.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException = false)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    #region Update check
                    if (!Update(throwException))
                    {
                        return false;
                    }
                    #endregion
                }
            }

            return true;
        }
        #endregion
        #endregion

        #region IsMyParent
        /// <summary>
        /// A null parent always matches. Otherwise the parent is recognised only by the
        /// IDProjectOrModel value, so changing that value moves the object to a different parent.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
            {
                return true;
            }
     
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDProjectOrModelProperty))
            {
                return true;
            }
                     
            return false;
        }
        #endregion

        #region OnObjectParentChanged
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            
            // The stored IDProjectOrModel value is the owning parent id, so reparenting follows
            // it.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDProjectOrModelProperty)); 
        }
        #endregion

        /// <summary>
        /// Each access creates a new history collection for this object.
        /// </summary>
        public ApplicationPlanningPreferredRoleHistories History => this.Repository.Factory.CreateApplicationPlanningPreferredRoleHistories(this.Repository, this);

        #region Dependencies
        /// <summary>
        /// Gets or sets the <see cref="ObjectId">ObjectId</see> of the owner child <see cref="ApplicationPlanning">ApplicationPlanning</see> object instance; OneToOneRef
        /// The <see cref="ApplicationPlanning">ApplicationPlanning</see> object instance is lazy initialize using 
        /// the unique identifier as is stored in cached object data. 
        /// </summary>
        /// <value>The value is of type ObjectId; the setter requires that the parent object is checkedout</value>
        /// <exception cref="EmptyMemberPropertyException">Thrown if the value is null.</exception>
        public ObjectId ApplicationPlanningID
        {
            get
            {
                return this.GetValue<ObjectId>(IDProjectOrModelProperty);
            }
            internal set
            {
                this.SetValue<ObjectId>(IDProjectOrModelProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ApplicationPlanning">ApplicationPlanning</see> dependent object instance; OneToOneRef
        /// </summary>
        /// <value>Provides access to the actual object instance; the setter requires that the parent object is checkedout</value>
        /// <exception cref="EmptyMemberPropertyException">Thrown if the value is Nothing (C#: null).</exception>
        public ApplicationPlanning ApplicationPlanning
        {
            get
            {
                // An unset reference throws instead of returning null; the ID property can be read
                // first to check without an exception.
                ObjectId objId = this.GetValue<ObjectId>(IDProjectOrModelProperty);
                if (ObjectId.IsNullOrEmpty(objId))
                {
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, this.Id, property: "ApplicationPlanning");
                }
                
                return ApplicationPlannings.GetOrSelect(this.Repository,objId);
            }
            set
            {
                // The value is validated before its id is stored, so a null value never reaches
                // value.Id.
                ValidateObjectPropertyValue(IDProjectOrModelProperty, value, "ApplicationPlanning");
                this.SetValue<ObjectId>(IDProjectOrModelProperty, value.Id);
                // Only this reference drives ownership, so setting it also applies the parent
                // change; the other references do not.
                this.OnObjectParentChanged(CurrentUser);  
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ObjectId">ObjectId</see> of the owner child <see cref="AuthorizationObject">AuthorizationObject</see> object instance; OneToOneRef
        /// The <see cref="AuthorizationObject">AuthorizationObject</see> object instance is lazy initialize using 
        /// the unique identifier as is stored in cached object data. 
        /// </summary>
        /// <value>The value is of type ObjectId; the setter requires that the parent object is checkedout</value>
        /// <exception cref="EmptyMemberPropertyException">Thrown if the value is null.</exception>
        public ObjectId AuthorizationObjectID
        {
            get
            {
                return this.GetValue<ObjectId>(IDAuthorizationObjectProperty);
            }
            internal set
            {
                this.SetValue<ObjectId>(IDAuthorizationObjectProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="AuthorizationObject">AuthorizationObject</see> dependent object instance; OneToOneRef
        /// </summary>
        /// <value>Provides access to the actual object instance; the setter requires that the parent object is checkedout</value>
        /// <exception cref="EmptyMemberPropertyException">Thrown if the value is Nothing (C#: null).</exception>
        public AuthorizationObject AuthorizationObject
        {
            get
            {
                ObjectId objId = this.GetValue<ObjectId>(IDAuthorizationObjectProperty);
                if (ObjectId.IsNullOrEmpty(objId))
                {
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, this.Id, property: "AuthorizationObject");
                }
                
                return AuthorizationObjects.GetOrSelect(this.Repository,objId);
            }
            set
            {
                // Unlike the ApplicationPlanning setter, this does not change the parent.
                ValidateObjectPropertyValue(IDAuthorizationObjectProperty, value, "AuthorizationObject");
                this.SetValue<ObjectId>(IDAuthorizationObjectProperty, value.Id);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ObjectId">ObjectId</see> of the owner child <see cref="ApplicationPlanningRole">ApplicationPlanningRole</see> object instance; OneToOneRef
        /// The <see cref="ApplicationPlanningRole">ApplicationPlanningRole</see> object instance is lazy initialize using 
        /// the unique identifier as is stored in cached object data. 
        /// </summary>
        /// <value>The value is of type ObjectId; the setter requires that the parent object is checkedout</value>
        /// <exception cref="EmptyMemberPropertyException">Thrown if the value is null.</exception>
        public ObjectId ApplicationPlanningRoleID
        {
            get
            {
                return this.GetValue<ObjectId>(IDRoleProperty);
            }
            internal set
            {
                this.SetValue<ObjectId>(IDRoleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ApplicationPlanningRole">ApplicationPlanningRole</see> dependent object instance; OneToOneRef
        /// </summary>
        /// <value>Provides access to the actual object instance; the setter requires that the parent object is checkedout</value>
        /// <exception cref="EmptyMemberPropertyException">Thrown if the value is Nothing (C#: null).</exception>
        public ApplicationPlanningRole ApplicationPlanningRole
        {
            get
            {
                ObjectId objId = this.GetValue<ObjectId>(IDRoleProperty);
                if (ObjectId.IsNullOrEmpty(objId))
                {
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, this.Id, property: "ApplicationPlanningRole");
                }
                
                return ApplicationPlanningRoles.GetOrSelect(this.Repository,objId);
            }
            set
            {
                ValidateObjectPropertyValue(IDRoleProperty, value, "ApplicationPlanningRole");
                this.SetValue<ObjectId>(IDRoleProperty, value.Id);
            }
        }
        #endregion

        /// <summary>
        /// Initializes a new ApplicationPlanningPreferredRole instance,
        /// populating all properties that have declared default values.
        /// </summary>
        /// <param name="data">The object data array.</param>
        internal override void InitializeDefaultValues(ArrayList data)
        {
        }

        #region Property and Object Type Descriptors

        /// <summary>
        /// Defines the <see cref="ApplicationPlanning">ApplicationPlanning</see> metadata's IDProjectOrModel property characteristics.
        /// </summary>
        public static readonly PropertyDescriptor IDProjectOrModelProperty = new PropertyDescriptor("IDProjectOrModel", 1, false, (int)0);

        /// <summary>
        /// Defines the <see cref="AuthorizationObject">AuthorizationObject</see> metadata's IDAuthorizationObject property characteristics.
        /// </summary>
        public static readonly PropertyDescriptor IDAuthorizationObjectProperty = new PropertyDescriptor("IDAuthorizationObject", 2, false, (int)0);

        /// <summary>
        /// Defines the <see cref="ApplicationPlanningRole">ApplicationPlanningRole</see> metadata's IDRole property characteristics.
        /// </summary>
        public static readonly PropertyDescriptor IDRoleProperty = new PropertyDescriptor("IDRole", 3, false, (int)0);

        /// <summary>
        /// Defines the <see cref="ZalneZa.Repository.Metadata.Objects.ApplicationPlanningPreferredRole">ApplicationPlanningPreferredRole</see> metadata class characteristics.
        /// </summary>
        public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ApplicationPlanningPreferredRole", "PreferredModelRoleAuthorizationObject", IDProjectOrModelProperty, null);

        /// <summary>
        /// Order follows the descriptor indexes 1 to 3, which are the data row slots.
        /// </summary>
        private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[] { IDProjectOrModelProperty, IDAuthorizationObjectProperty, IDRoleProperty };

        internal override PropertyDescriptor[] PropertyDescriptors { get { return AllDescriptors; } }
        internal override ObjectDescriptor ObjectTypeDescriptor { get { return ObjectType; } }
        #endregion
        #region Constants
        internal override int InitialCapacity
        {
            get
            {
                // Initial size of the object's data row.
                return 4;
            }
        }
        #endregion

    }
}
