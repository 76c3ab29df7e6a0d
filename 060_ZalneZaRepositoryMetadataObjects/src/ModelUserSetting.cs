using System;
using System.Collections;
using System.Data;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.ContentPackages;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// ModelUserSetting class
    /// </summary>
    public class ModelUserSetting : DataObjectBase
    {
        /// <summary>
        /// IDProjectOrModel property instance
        /// </summary>
        public static readonly PropertyDescriptor IDProjectOrModelProperty = new PropertyDescriptor("IDProjectOrModel", 1, false, 0);
        /// <summary>
        /// IDAuthorizationObject property instance
        /// </summary>
        public static readonly PropertyDescriptor IDAuthorizationObjectProperty = new PropertyDescriptor("IDAuthorizationObject", 2, true, 0);
        /// <summary>
        /// IDSetting property instance
        /// </summary>
        public static readonly PropertyDescriptor IDSettingProperty = new PropertyDescriptor("IDSetting", 3, false, 0);
        /// <summary>
        /// Value property instance
        /// </summary>
        public static readonly PropertyDescriptor ValueProperty = new PropertyDescriptor("Value", 4, true, 2000);
        /// <summary>
        /// IDProjectContent property instance
        /// </summary>
        public static readonly PropertyDescriptor IDProjectContentProperty = new PropertyDescriptor("IDProjectContent", 5, true, 0);
        /// <summary>
        /// ProjectContentState property instance
        /// </summary>
        public static readonly PropertyDescriptor ProjectContentStateProperty = new PropertyDescriptor("ProjectContentState", 6, false, 0);
        /// <summary>
        /// IsProjectContentProtected property instance
        /// </summary>
        public static readonly PropertyDescriptor IsProjectContentProtectedProperty = new PropertyDescriptor("IsProjectContentProtected", 7, false, 0);
        /// <summary>
        /// Object type instance
        /// </summary>
        public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelUserSetting", "ProjectOrModelUserSetting", IDProjectOrModelProperty);

        /// <summary>
        ///     All property descriptors
        /// </summary>
        private static readonly PropertyDescriptor[] AllDescriptors = new[]
                                                                          {
                                                                                IDProjectOrModelProperty,IDAuthorizationObjectProperty,IDSettingProperty,ValueProperty,IDProjectContentProperty,ProjectContentStateProperty,IsProjectContentProtectedProperty
                                                                                };
        #region"Constructors"
		 /// <summary>
         /// Default constructor
         /// </summary>
        protected internal ModelUserSetting()
        {
        }
        #endregion

        #region"Abstract Methods and properties

        /// <summary>
        ///     Gets the type descriptor.
        /// </summary>
        internal override ObjectDescriptor ObjectTypeDescriptor
        {
            // Shares its persisted type name with project settings; the model id column at index 1
            // is the parent link.
            get { return ModelUserSetting.ObjectType; }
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
            // Eight slots: the id plus seven properties at indexes 1 to 7.
            get { return 8; }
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
            // Always false, as settings have no children.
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
            // Objects that are invalid, or neither checked out nor new, are skipped and count as
            // success.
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
                // A null parent always counts as a match.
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
        public ModelUserSettingHistories History
        {
            get
            {
                return Repository.Factory.CreateModelUserSettingHistories(Repository, this);
            }		
        }

        /// <summary>
        /// Gets IDProjectOrModel value
        /// </summary>
        public ObjectId IDProjectOrModel
        {
            get
            {
                return GetValue<ObjectId>(IDProjectOrModelProperty);
            }
            // The parent link is moved after the new id is stored, because OnObjectParentChanged
            // reads it back.
            set
            {
                ValidatePropertyValue(IDProjectOrModelProperty, value);
                SetValue(IDProjectOrModelProperty, value);
                OnObjectParentChanged(CurrentUser);
            }		
        }		
	
		/// <summary>
        /// Gets ProjectOrModel value
        /// </summary>
        public Model ProjectOrModel
        {
            // Unlike Setting, an empty id is passed through to GetOrSelect, which returns null for
            // it.
            get
            {
                return Models.GetOrSelect(this.Repository, this.GetValue<ObjectId>(IDProjectOrModelProperty));
            }		
        }		
	
		/// <summary>
        /// Gets IDAuthorizationObject value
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
                // The authorization object is optional; an empty id gives null instead of an
                // exception.
                return AuthorizationObjects.GetOrSelect(this.Repository, this.GetValue<ObjectId>(IDAuthorizationObjectProperty));
            }
		
			set
            {
                ValidateObjectPropertyValue(IDAuthorizationObjectProperty, value);
                // Null is allowed here and clears the link, since the column is nullable.
                var objectIdValue = value != null ? value.Id : null;
            	SetValue(IDAuthorizationObjectProperty, objectIdValue);
            }		
        }		
	
		/// <summary>
        /// Gets SettingID value
        /// </summary>
        public ObjectId SettingID
        {
            get
            {
                return GetValue<ObjectId>(IDSettingProperty);
            }
            internal set
            {
                SetValue(IDSettingProperty, value);
            }		
        }		
	
		/// <summary>
        /// Gets Setting value
        /// </summary>
        public Setting Setting
        {
            get
            {
                ObjectId id = GetValue<ObjectId>(IDSettingProperty);
                // The setting link is required, so an empty id throws instead of returning null.
                if(ObjectId.IsNullOrEmpty(id))
                {
                    throw new EmptyMemberPropertyException(GetType(),ObjectType,Id,"Setting");
                }
                return Settings.GetOrSelect(this.Repository, this.GetValue<ObjectId>(IDSettingProperty));
            }
		
			set
            {
                ValidateObjectPropertyValue(IDSettingProperty, value);
            	// Unlike the nullable links, a null value is not mapped to a null id; reading
            	// value.Id on null throws.
            	SetValue(IDSettingProperty, value.Id);
            }		
        }		
	
		/// <summary>
        /// Gets Value value
        /// </summary>
        public string Value
        {
            get
            {
                return GetValue<string>(ValueProperty);
            }
            set
            {
                // Value may be null, and its length is limited by the descriptor to 2000.
                ValidatePropertyValue(ValueProperty, value);
                SetValue(ValueProperty, value);
            }		
        }		
	
		/// <summary>
        /// Gets ProjectContentID value
        /// </summary>
        public ObjectId ProjectContentID
        {
            get
            {
                return GetValue<ObjectId>(IDProjectContentProperty);
            }
            internal set
            {
                SetValue(IDProjectContentProperty, value);
            }		
        }		
	
		/// <summary>
        /// Gets ProjectContent value
        /// </summary>
        public ProjectContent ProjectContent
        {
            get
            {
                return ProjectContents.GetOrSelect(this.Repository, this.GetValue<ObjectId>(IDProjectContentProperty));
            }
		
			set
            {
                ValidateObjectPropertyValue(IDProjectContentProperty, value);
                // Null clears the project content link; the column is nullable.
                var objectIdValue = value != null ? value.Id : null;
            	SetValue(IDProjectContentProperty, objectIdValue);
            }		
        }		
	
		/// <summary>
        /// Gets ProjectContentState value
        /// </summary>
        public ProjectContentState ProjectContentState
        {
            get
            {
                // Stored as an int; values outside the enum are cast through unchanged.
                return (ProjectContentState)GetValue<int>(ProjectContentStateProperty);
            }
            set
            {
                ValidatePropertyValue(ProjectContentStateProperty, (int)value);
                SetValue(ProjectContentStateProperty, (int) value);
            }		
        }		
	
		/// <summary>
        /// Gets IsProjectContentProtected value
        /// </summary>
        public bool IsProjectContentProtected
        {
            get
            {
                return GetValue<bool>(IsProjectContentProtectedProperty);
            }
            set
            {
                ValidatePropertyValue(IsProjectContentProtectedProperty, value);
                SetValue(IsProjectContentProtectedProperty, value);
            }		
        }

        /// <summary>
        /// Gets the ContentSetting info
        /// </summary>
        internal override ContentObjectSetting ContentSetting
        {
            get
            {
                // Built fresh on each read from the current content, state and protection values;
                // ProjectContent may be null.
                return new ContentObjectSetting(ProjectContent,ProjectContentState,IsProjectContentProtected);
            }
        }
        #endregion		    


        /// <summary>
        /// Initialize default values 
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
			// New objects start with state 0 and not protected, since both columns are
			// non-nullable.
			data[ProjectContentStateProperty.Index] = 0;
			data[IsProjectContentProtectedProperty.Index] = false;
        }
    }
}
