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
    /// The ApplicationPlanningRegisterredRolePermission entity is the base metadata object inherited by all role permisions.
    /// </summary>
    public class ApplicationPlanningRegisterredRolePermission : DataObjectBase
    {
        /// <summary>
        /// This constructor is internally used by the application and should not be called in custom code.
        /// </summary>
        protected internal ApplicationPlanningRegisterredRolePermission()
        {
        }

        #region Child Metadata Object Manipulation

        #region DataObjectBase methods implementation

        internal override void Cleanup()
        {
            // Only the raw data is invalidated; this type has no child collections to clear.
            RawData.Invalidate();
        }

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
        /// A null parent always matches. Otherwise the parent is recognised only by the IDRolePerm
        /// value.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
            {
                return true;
            }
     
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDRolePermProperty))
            {
                return true;
            }
                     
            return false;
        }
        #endregion

        #region OnObjectParentChanged
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            
            // The stored IDRolePerm value is the owning parent id, so reparenting follows it.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDRolePermProperty)); 
        }
        #endregion

        public ApplicationPlanningRegisterredRolePermissionHistories History => this.Repository.Factory.CreateApplicationPlanningRegisterredRolePermissionHistories(this.Repository, this);

        #region Dependencies
        /// <summary>
        /// Gets or sets the <see cref="ObjectId">ObjectId</see> of the owner child <see cref="ApplicationPlanningRolePermission">ApplicationPlanningRolePermission</see> object instance; OneToOneRef
        /// The <see cref="ApplicationPlanningRolePermission">ApplicationPlanningRolePermission</see> object instance is lazy initialize using 
        /// the unique identifier as is stored in cached object data. 
        /// </summary>
        /// <value>The value is of type ObjectId; the setter requires that the parent object is checkedout</value>
        /// <exception cref="EmptyMemberPropertyException">Thrown if the value is null.</exception>
        public ObjectId ApplicationPlanningRolePermissionID
        {
            get
            {
                return this.GetValue<ObjectId>(IDRolePermProperty);
            }
            internal set
            {
                this.SetValue<ObjectId>(IDRolePermProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ApplicationPlanningRolePermission">ApplicationPlanningRolePermission</see> dependent object instance; OneToOneRef
        /// </summary>
        /// <value>Provides access to the actual object instance; the setter requires that the parent object is checkedout</value>
        /// <exception cref="EmptyMemberPropertyException">Thrown if the value is Nothing (C#: null).</exception>
        public ApplicationPlanningRolePermission ApplicationPlanningRolePermission
        {
            get
            {
                // An unset reference throws instead of returning null; the ID property can be read
                // first to check without an exception.
                ObjectId objId = this.GetValue<ObjectId>(IDRolePermProperty);
                if (ObjectId.IsNullOrEmpty(objId))
                {
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, this.Id, property: "ApplicationPlanningRolePermission");
                }
                
                return ApplicationPlanningRolePermissions.GetOrSelect(this.Repository,objId);
            }
            set
            {
                // The value is validated before its id is stored. Changing this reference also
                // applies the parent change.
                ValidateObjectPropertyValue(IDRolePermProperty, value, "IDRolePerm");
                this.SetValue<ObjectId>(IDRolePermProperty, value.Id);
                this.OnObjectParentChanged(CurrentUser);  
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ObjectId">ObjectId</see> of the owner child <see cref="RegisterredApplication">RegisterredApplication</see> object instance; OneToOneRef
        /// The <see cref="RegisterredApplication">RegisterredApplication</see> object instance is lazy initialize using 
        /// the unique identifier as is stored in cached object data. 
        /// </summary>
        /// <value>The value is of type ObjectId; the setter requires that the parent object is checkedout</value>
        /// <exception cref="EmptyMemberPropertyException">Thrown if the value is null.</exception>
        public ObjectId RegisterredApplicationID
        {
            get
            {
                return this.GetValue<ObjectId>(IDRegisterredApplicationProperty);
            }
            internal set
            {
                this.SetValue<ObjectId>(IDRegisterredApplicationProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="RegisterredApplication">RegisterredApplication</see> dependent object instance; OneToOneRef
        /// </summary>
        /// <value>Provides access to the actual object instance; the setter requires that the parent object is checkedout</value>
        /// <exception cref="EmptyMemberPropertyException">Thrown if the value is Nothing (C#: null).</exception>
        public RegisterredApplication RegisterredApplication
        {
            get
            {
                ObjectId objId = this.GetValue<ObjectId>(IDRegisterredApplicationProperty);
                if (ObjectId.IsNullOrEmpty(objId))
                {
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, this.Id, property: "RegisterredApplication");
                }
                
                return RegisterredApplications.GetOrSelect(this.Repository,objId);
            }
            set
            {
                // This reference does not affect ownership, so no parent change is applied.
                ValidateObjectPropertyValue(IDRegisterredApplicationProperty, value, "RegisterredApplication");
                this.SetValue<ObjectId>(IDRegisterredApplicationProperty, value.Id);
            }
        }
        #endregion

        /// <summary>
        /// Initializes a new ApplicationPlanningRegisterredRolePermission instance,
        /// populating all properties that have declared default values.
        /// </summary>
        /// <param name="data">The object data array.</param>
        internal override void InitializeDefaultValues(ArrayList data)
        {
        }

        #region Property and Object Type Descriptors

        /// <summary>
        /// Defines the <see cref="ApplicationPlanningRolePermission">ApplicationPlanningRolePermission</see> metadata's IDRolePerm property characteristics.
        /// </summary>
        public static readonly PropertyDescriptor IDRolePermProperty = new PropertyDescriptor("IDRolePerm", 1, false, (int)0);

        /// <summary>
        /// Defines the <see cref="RegisterredApplication">RegisterredApplication</see> metadata's IDRegisterredApplication property characteristics.
        /// </summary>
        public static readonly PropertyDescriptor IDRegisterredApplicationProperty = new PropertyDescriptor("IDRegisterredApplication", 2, false, (int)0);

        /// <summary>
        /// Defines the <see cref="ZalneZa.Repository.Metadata.Objects.ApplicationPlanningRegisterredRolePermission">ApplicationPlanningRegisterredRolePermission</see> metadata class characteristics.
        /// </summary>
        public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ApplicationPlanningRegisterredRolePermission", "RegisterredModelRolePermission", IDRolePermProperty, null);

        /// <summary>
        /// Order follows the descriptor indexes 1 and 2, which are the data row slots.
        /// </summary>
        private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[] { IDRolePermProperty, IDRegisterredApplicationProperty };

        internal override PropertyDescriptor[] PropertyDescriptors { get { return AllDescriptors; } }
        internal override ObjectDescriptor ObjectTypeDescriptor { get { return ObjectType; } }
        #endregion
        #region Constants
        internal override int InitialCapacity
        {
            get
            {
                // Initial size of the object's data row.
                return 3;
            }
        }
        #endregion

    }
}
