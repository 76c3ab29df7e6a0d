#region Auto-generated classes for AleaRegisterredRolePermission
using System;
using System.Collections.Generic;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Common;
using ZalneZa.Common.Content;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// This is the strongly-typed class for metadata objects: AleaRegisterredRolePermission
    /// </summary>
    public class AleaRegisterredRolePermission : DataObjectBase
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        protected internal AleaRegisterredRolePermission() : base()
        {
        }
        #endregion

        #region Type Methods
        /// <summary>
        /// Gets the object type which returns the metadata information for this object
        /// </summary>
        /// <returns>The metadata information for the object type</returns>
        public override ObjectDescriptor GetObjectType()
        {
            // The descriptor is a static field shared by every instance, so type checks elsewhere
            // can compare by reference.
            return AleaRegisterredRolePermission.ObjectType;
        }

        /// <summary>
        /// Gets the estimated initial capacity for the children counts in a metadata object
        /// </summary>
        internal override int InitialCapacity
        {
            // Sizing hint for child collections; this type keeps no child collections, so the
            // value is only a starting capacity.
            get { return 3; }
        }

        /// <summary>
        /// Frees all large properties (binary array properties) contained in the object
        /// </summary>
        internal override void Cleanup()
        {
            // Only the raw property buffer is released; the object keeps its identity and can
            // reload its values later.
            this.RawData.Invalidate();
        }
        #endregion

        #region Instance Methods
        /// <summary>
        /// Invalidates all collection properties contained in the metadata object
        /// </summary>
        /// <param name="recursive">Indicator whether the invalidation operation should be performed on owned collections of child objects</param>
        /// <param name="keepPrivateData">The number of internal data elements that should be kept when invalidating the object</param>
        /// <param name="invalidationType">The type of invalidation that should be performed on the property</param>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            // Do nothing for this object type
        }

        /// <summary>
        /// When overridden in a derived class, frees all lazy properties that are not changed contained in the object
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
            // Do nothing for this object type
        }

        /// <summary>
        /// Handles the parent-child relationship notification that a child object was added to the owner object
        /// </summary>
        /// <param name="notification">Notification which contains information about the property and object inserted</param>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // The type is unwrapped but not used, because this object type accepts no children.
            ObjectDescriptor objectType = notification.ObjectTypePacket.Unwrap();
        }

        /// <summary>
        /// Handles the parent-child relationship notification that an initial bulk of child objects was added to the owner object
        /// </summary>
        /// <param name="childObjectType">The metadata type of the child objects added</param>
        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        /// <summary>
        /// Tries to add the object as a child object of the containing object
        /// </summary>
        /// <param name="dataObject">The child object</param>
        /// <param name="initializeCollection">Indicator whether the collection should be initialized</param>
        /// <returns>Flag indicating if the object was added to the owner collection</returns>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            // This type owns no child collections, so every candidate child is refused and the
            // caller keeps ownership.
            ObjectDescriptor objectType = dataObject.GetObjectType();

            // No child was added to our objects
            return false;
        }

        /// <summary>
        /// Performs the actual update for the current object and performs any recursive updates
        /// </summary>
        /// <param name="recursive">Indicator if the update should be performed recursively on all modified child objects</param>
        /// <param name="throwException">Indicator if the exceptions that occur while validating the data should be thrown</param>
        /// <param name="immediateCheckin">Indicator for the check-in mode to be used when checking-in metadata version</param>
        /// <returns>The value indicating if the update was successfully performed or not</returns>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // An invalid object has no loaded data to save, so it is skipped and the call still
            // reports success.
            if (this.IsValid)
            {
                // New objects or checkedout objects can be updated
                if (this.IsCheckedout || this.IsNew)
                {
                    // Only new or checked-out objects are written; any other valid object counts
                    // as unchanged and returns true without saving.
                    if (!UpdateData(throwException, immediateCheckin))
                        return false;
                }
            }
            // Success is reported even when nothing was written, so a recursive update over many
            // objects is not stopped by read-only ones.
            return true;
        }

        /// <summary>
        /// Determines whether the specified object is the parent for the current object based on the parent identifier
        /// </summary>
        /// <param name="user">The user returned for the current tenant</param>
        /// <param name="parentObject">The object to be tested as parent object</param>
        /// <returns>Flag indicating if the object is the parent for the current object</returns>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent means the object was detached, so any parent check passes.
            if (parentObject == null)
            {
                // The only case a parent value is allowed to be empty is if the object is detached from its parent
                return true;
            }
            else
            {
                // The parent is matched only by comparing its Id with the stored IDRolePerm value,
                // read for the given user.
                if (parentObject.Id == this.RawData.GetValue<ObjectId>(user, AleaRegisterredRolePermission.ObjectType.Properties.IDRolePerm))
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Handles the ObjectParentChanged event notification for the current metadata object
        /// </summary>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // The parent is taken from the stored IDRolePerm, so that value must be set before
            // this is called.
            ApplyParentChanges(this.RawData.GetValue<ObjectId>(user, AleaRegisterredRolePermission.ObjectType.Properties.IDRolePerm));
        }

        /// <summary>
        /// Loads all metadata data in bulk from a container object which holds the bulk for all objects
        /// </summary>
        /// <param name="bulkData">The container for data to be loaded from</param>
        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {

        }

        /// <summary>
        /// Returns the latest historical data for the current metadata object
        /// </summary>
        public AleaRegisterredRolePermissionHistories History
        {
            get
            {
                // Each read builds a new history collection, so callers should keep the result
                // instead of reading the property again.
                return this.Repository.Factory.CreateAleaRegisterredRolePermissionHistories(this.Repository, this);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the unique identifier for the parent property AleaRolePermission
        /// </summary>
        public ObjectId AleaRolePermissionID
        {
            get
            {
                // Returns the raw identifier without loading the parent, so it is cheap and can
                // return an empty id.
                return this.GetValue<ObjectId>(AleaRegisterredRolePermission.ObjectType.Properties.IDRolePerm);
            }
            internal set
            {
                // Internal setter writes only the id and raises no parent change; the public
                // AleaRolePermission setter is the one that moves the object between parents.
                this.SetValue(AleaRegisterredRolePermission.ObjectType.Properties.IDRolePerm, value);
            }
        }

        /// <summary>
        /// Gets or sets the parent property AleaRolePermission
        /// </summary>
        public AleaRolePermission AleaRolePermission
        {
            get
            {
                ObjectId parentId = this.GetValue<ObjectId>(AleaRegisterredRolePermission.ObjectType.Properties.IDRolePerm);
                
                // An unset parent throws instead of returning null, so callers that allow a
                // detached object should check AleaRolePermissionID first.
                if (ObjectId.IsNullOrEmpty(parentId))
                {
                    throw new EmptyMemberPropertyException(GetType(), AleaRegisterredRolePermission.ObjectType, this.Id, "AleaRolePermission");
                }
                // Loads the parent from the cache or the database, so the first read can cost a
                // query.
                return AleaRolePermissions.GetOrSelect(this.Repository, parentId, true);
            }
            set
            {
                // Validation runs before the write so an invalid parent leaves the stored id
                // unchanged.
                this.ValidateObjectPropertyValue(AleaRegisterredRolePermission.ObjectType.Properties.IDRolePerm, value, "IDRolePerm");
                this.SetValue(AleaRegisterredRolePermission.ObjectType.Properties.IDRolePerm, value.Id);
                // Parent-change handling runs after the id is stored, because it reads IDRolePerm
                // back.
                this.OnObjectParentChanged(this.CurrentUser);
            }
        }
        /// <summary>
        /// Gets or sets the unique identifier for the property RegisterredApplication
        /// </summary>
        public ObjectId RegisterredApplicationID
        {
            get
            {
                // Returns the raw identifier and can be empty when no application is linked yet.
                return this.GetValue<ObjectId>(AleaRegisterredRolePermission.ObjectType.Properties.IDRegisterredApplication);
            }
            internal set
            {
                this.SetValue(AleaRegisterredRolePermission.ObjectType.Properties.IDRegisterredApplication, value);
            }
        }

        /// <summary>
        /// Gets or sets the property RegisterredApplication
        /// </summary>
        public RegisterredApplication RegisterredApplication
        {
            get
            {
                ObjectId relatedObjectId = this.GetValue<ObjectId>(AleaRegisterredRolePermission.ObjectType.Properties.IDRegisterredApplication);
                
                // An empty link throws instead of returning null; check RegisterredApplicationID
                // first when the link may be unset.
                if (ObjectId.IsNullOrEmpty(relatedObjectId))
                {
                    throw new EmptyMemberPropertyException(GetType(), AleaRegisterredRolePermission.ObjectType, this.Id, "RegisterredApplication");
                }
                // Lookup goes through the cache first and then the database.
                return RegisterredApplications.GetOrSelect(this.Repository, relatedObjectId, true);
            }
            set
            {
                this.ValidateObjectPropertyValue(AleaRegisterredRolePermission.ObjectType.Properties.IDRegisterredApplication, value, "RegisterredApplication");
                // Unlike the parent setter, this raises no parent change, because the application
                // is a plain reference and not the owner.
                this.SetValue(AleaRegisterredRolePermission.ObjectType.Properties.IDRegisterredApplication, value.Id);
            }
        }
        
        /// <summary>
        /// Sets the default values for all properties defined in the object
        /// </summary>
        /// <param name="data">A list of input arguments for the stored procedure</param>
        internal override void InitializeDefaultValues(System.Collections.ArrayList data)
        {
        }
        #endregion
        #region Object model
        /// <summary>
        /// Shared descriptor holding the property keys used by every getter and setter in this
        /// class.
        /// </summary>
        public static readonly ObjectDescriptorClasses.AleaRegisterredRolePermission ObjectType = ObjectDescriptors.AleaRegisterredRolePermission;
        #endregion
    }
}
#endregion
