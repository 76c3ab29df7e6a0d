using System;
using System.Collections;
using System.Data;
using System.IO.Compression;
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.ContentPackages;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// ModelUserPermission class
    /// </summary>
    public class ModelUserPermission : DataObjectBase
    {
        /// <summary>
        /// IDPermission property instance
        /// </summary>
        public static readonly PropertyDescriptor IDPermissionProperty = new PropertyDescriptor("IDPermission", 1, false, 0);
        /// <summary>
        /// IDAuthorizationObject property instance
        /// </summary>
        public static readonly PropertyDescriptor IDAuthorizationObjectProperty = new PropertyDescriptor("IDAuthorizationObject", 2, false, 0);
        /// <summary>
        /// IDProjectOrModel property instance
        /// </summary>
        public static readonly PropertyDescriptor IDProjectOrModelProperty = new PropertyDescriptor("IDProjectOrModel", 3, false, 0);
        /// <summary>
        /// Object type instance
        /// </summary>
        public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelUserPermission", "ProjectOrModelUserPermission", IDProjectOrModelProperty);
        /// <summary>
        ///     All property descriptors
        /// </summary>
        private static readonly PropertyDescriptor[] AllDescriptors = new[]
                                                                          {
                                                                                IDPermissionProperty,IDAuthorizationObjectProperty,IDProjectOrModelProperty
                                                                                };
        #region"Constructors"
		 /// <summary>
         /// Default constructor
         /// </summary>
        protected internal ModelUserPermission()
        {
        }
        #endregion

        #region"Abstract Methods and properties

        /// <summary>
        ///     Gets the type descriptor.
        /// </summary>
        internal override ObjectDescriptor ObjectTypeDescriptor
        {
            // Shares its persisted type name with project permissions; the model id column is the
            // parent link.
            get { return ModelUserPermission.ObjectType; }
        }

        /// <summary>
        ///     All property descriptors
        /// </summary>
        internal override PropertyDescriptor[] PropertyDescriptors
        {
            get { return AllDescriptors; }
        }

        /// <summary>
        ///     Gets the number of object attributes
        /// </summary>
        internal override int InitialCapacity
        {
            // Four slots: the id plus the three properties, at indexes 1 to 3.
            get { return 4; }
        }
        #endregion"
        
        #region"Internal Methods"

        /// <summary>
        /// Cleanup allocated object raw data
        /// </summary>
        internal override void Cleanup()
        {
            RawData.Invalidate();  
		}
        #endregion

        #region"DataobjectBase Methods"

        /// <summary>
        ///     Internal Method to Invalidate Collections that operates on the child elements.
        /// </summary>
        /// <param name="recursive">Flag to determine whether the invaidate operation should be applied recursively.</param>
        /// <param name="keepPrivateData">If true, keep private data if such exist.</param>
        /// <param name="invalidationType">Invalidation type enumeration value.</param>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            
        }

        /// <summary>
        ///     Releases unchanged lazy property values. Unchanged lazy properties are representing history, therefore child
        ///     properties are always preserved.
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
        }                    
      

        #endregion

        #region"Internal methods used by base classes"

        /// <summary>
        /// Internal method to handle inserted object on a child level
        /// </summary>
        /// <param name="notification">Insert notification value</param>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
        }

        /// <summary>
        ///     Internal method used by Add methods in collections.
        ///     It allows parent to ignore child in the collection until it is saved.
        /// </summary>
        /// <param name="dataObject">Data object value</param>
        /// <param name="initializeCollection">Initialize Collection</param>
        /// <returns>Child added</returns>        
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            return false;
        }

        /// <summary>
        ///     Internal version of the Update method.
        /// </summary>
        /// <param name="recursive">Recursive data object value</param>
        /// <param name="throwException">Throw exceptions</param>
        /// <returns>Success flag</returns>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // An object that is not valid, or neither checked out nor new, is skipped and counts
            // as success.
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

        /// <summary>
        ///     Checks if this object is a parent of a given object.
        /// </summary>
        /// <param name="user">Context user</param>
        /// <param name="parentObject">PublicData object value to check</param>
        /// <returns>True if parent</returns>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // this object does not have children therefore there is no sense to continue
            if (parentObject == null)
            {
                // A null parent is always reported as a match.
                return true;
            }

            // Let me check weather I have ObjectId equal to parentObject.Id
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDProjectOrModelProperty))
            {
                return true;
            }

            // did not find anything interesting - no children found
            return false;
        }

        /// <summary>
        /// Called by underlaying framework to change parent links on this object children.
        /// </summary>
        /// <param name="user"></param>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDProjectOrModelProperty)); 
        }

        #endregion

        #region"Public Access methods"

        /// <summary>
        /// Gets History value
        /// </summary>
        public ModelUserPermissionHistories History
        {
            get
            {
                return Repository.Factory.CreateModelUserPermissionHistories(Repository, this);
            }		
        }

        /// <summary>
        /// Gets PermissionID value
        /// </summary>
        public ObjectId PermissionID
        {
            get
            {
                // Returns the raw id without checking it, unlike Permission, which throws when it
                // is empty.
                return GetValue<ObjectId>(IDPermissionProperty);
            }
            internal set
            {
                SetValue(IDPermissionProperty, value);
            }
        }

        /// <summary>
        /// Gets Permission value
        /// </summary>
        public Permission Permission
        {
            get
            {
                // An empty id throws rather than yielding null, since the permission link is not
                // nullable.
                ObjectId id = GetValue<ObjectId>(IDPermissionProperty);
                if (ObjectId.IsNullOrEmpty(id))
                {
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "Permission");
                }
                return Permissions.GetOrSelect(this.Repository, id);
            }

            set
            {
                // Validation runs before value.Id is read; a null value that passes validation
                // would throw when its Id is read.
                ValidateObjectPropertyValue(IDPermissionProperty, value);
                SetValue(IDPermissionProperty, value.Id);
            }
        }

        /// <summary>
        /// Gets AuthorizationObjectID value
        /// </summary>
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
        /// Gets AuthorizationObject value
        /// </summary>
        public AuthorizationObject AuthorizationObject
        {
            get
            {
                ObjectId id = GetValue<ObjectId>(IDAuthorizationObjectProperty);
                if (ObjectId.IsNullOrEmpty(id))
                {
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "AuthorizationObject");
                }
                // Loads from cache or database each time; no reference is kept on this object.
                return AuthorizationObjects.GetOrSelect(this.Repository, id);
            }

            set
            {
                ValidateObjectPropertyValue(IDAuthorizationObjectProperty, value);
                SetValue(IDAuthorizationObjectProperty, value.Id);
            }
        }

        /// <summary>
        /// Gets ModelID value
        /// </summary>
        public ObjectId ModelID
        {
            get
            {
                return GetValue<ObjectId>(IDProjectOrModelProperty);
            }
            internal set
            {
                SetValue(IDProjectOrModelProperty, value);
            }
        }

        /// <summary>
        /// Gets Model value
        /// </summary>
        public Model Model
        {
            get
            {
                ObjectId id = GetValue<ObjectId>(IDProjectOrModelProperty);
                if (ObjectId.IsNullOrEmpty(id))
                {
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "Model");
                }
                return Models.GetOrSelect(this.Repository, id);
            }

            // Setting the model also moves the parent link, so the object follows its new model.
            set
            {
                ValidateObjectPropertyValue(IDProjectOrModelProperty, value);
                SetValue(IDProjectOrModelProperty, value.Id);
                // Must run after SetValue, because it reads the model id just stored.
                OnObjectParentChanged(CurrentUser);
            }
        }

        #endregion		    

        /// <summary>
        /// Initialize default values 
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
        }
    }
}
