using System;
using System.Collections;
using System.Collections.Generic;

using ZalneZa.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.Objects.Bulk;


namespace ZalneZa.Repository.Metadata.Objects
{

                     
    /// <summary>
    /// Class that represents ProjectDimensionAttribute object.
    /// </summary>
    public  class ProjectDimensionAttribute : DataObjectBase
    {
		#region Static members

		

        /// <summary>
        /// Mutable type of ProjectDimensionAttribute object accessible as static.
        /// </summary>
        public static readonly ObjectDescriptorClasses.ProjectDimensionAttribute ObjectType = ObjectDescriptors.ProjectDimensionAttribute;

		#region Static calculated properties


		#endregion
		
		#endregion
		#region Construction
		/// <summary>
		/// Protected constructor - this is not visible to the developers.
		/// </summary>
		protected internal ProjectDimensionAttribute()
        { }
		#endregion
        /// <summary>
        /// Get type of this class.
        /// </summary>
        /// <returns>Data type object.</returns>
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        /// <summary>
        /// The value 14 returned below is the number of data slots reserved for this object.
        /// </summary>
        internal override int InitialCapacity
        {
            get
            {
                return 14;
            }
        }

        internal override void Cleanup()
        {
            RawData.Invalidate();
        }

        /// <summary>
        /// This type owns no child collections, so there is nothing to invalidate.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }        
        
        /// <summary>
        /// Free child properties with unchanged data.
        /// If any of collections fed from repository it clears cached data inside and sets HasData to false so when requested it will reload own data from server.
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
            
        }       
        
        /// <summary>
        /// Called when new object is added and we need to inform parent object that it's children changed.
        /// It should check if the object belongs to it by checking the id of a parent and if it is, it should invalidate all collections affected.
        /// </summary>        
        /// <param name="notification">Inserted object data.</param>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // The packet is unwrapped, but the object has no child collections and takes no
            // further action.
            var deserializedData = notification.ObjectTypePacket.Unwrap();
            

                    }

        /// <summary>
        /// Called when objects in bulk are added and we need to inform parent object that it's children changed.
        /// It should invalidate all collections affected.
        /// </summary>        
        /// <param name="childObjectType">Child object type that has been inserted.</param>
        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
            
        }

        /// <summary>
        /// Add child to this object.
        /// </summary>
        /// <param name="dataObject">Child object.</param>
        /// <param name="initializeCollection">Do you want to initialize child collection?</param>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            var propType = dataObject.GetObjectType();

            
            // No child types are attached to this object, so every child is rejected.
            return false;
        }

        /// <summary>
        /// Performs update of the object on server.
        /// </summary>
        /// <param name="recursive">Include children update?</param>
        /// <param name="throwException">Should exception be thrown or DataException should be returned?</param>
        /// <param name="immediateCheckin">If you need to force immediate checkin of the object. Use this option when you are not going 
        /// to call update on the object again or you are not going to checkin on your own later.</param>
        /// <returns>True if there were no errors.</returns>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // An invalid object is skipped and counted as success; only checked-out or new objects
            // are sent, and only a failed send returns false.
            if (IsValid)
            {
            	// Only checked out or new objects are sent to the server.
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
        /// The parent test compares against the ProjectAlias id read for the given user, so
        /// visibility of the parent reference follows that user's view of the data.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // Unspecified parent is accepted.
            if (parentObject == null)
            {
                return true;
            }

            // Own parent object id match.
            if(parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectAlias))
            {
                return true;
            }
            
            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Re-links the object under the ProjectAlias its IDProjectAlias now points to.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectAlias));
        }

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
            
        }

                /// <summary>
        /// Data collection of History objects tied to this object.
        /// </summary>
        public ProjectDimensionAttributeHistories History
        {
            get { return Repository.Factory.CreateProjectDimensionAttributeHistories(Repository, this);}
        }
        		/// <summary>
		/// Getter/setter for the ProjectDimensionAttribute.IDDimension property.
		/// </summary>

        public ObjectId IDDimension
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDDimension);}
            set
            {
				ValidatePropertyValue(ObjectType.Properties.IDDimension, value, "IDDimension");
				SetValue<ObjectId>(ObjectType.Properties.IDDimension, value);
            }
        }
		/// <summary>
		/// Getter/setter for the ProjectDimensionAttribute.CubeName property.
		/// </summary>

        public string CubeName
        {
            get { return GetValue<string>(ObjectType.Properties.CubeName);}
            set
            {
				ValidatePropertyValue(ObjectType.Properties.CubeName, value, "CubeName");
				SetValue<string>(ObjectType.Properties.CubeName, value);
            }
        }
		/// <summary>
		/// Getter/setter for the ProjectDimensionAttribute.DimensionName property.
		/// </summary>

        public string DimensionName
        {
            get { return GetValue<string>(ObjectType.Properties.DimensionName);}
            set
            {
				ValidatePropertyValue(ObjectType.Properties.DimensionName, value, "DimensionName");
				SetValue<string>(ObjectType.Properties.DimensionName, value);
            }
        }
		/// <summary>
		/// Getter/setter for the ProjectDimensionAttribute.LastAccess property.
		/// </summary>

        public DateTime LastAccess
        {
            get { return GetValue<DateTime>(ObjectType.Properties.LastAccess);}
            set
            {
				ValidatePropertyValue(ObjectType.Properties.LastAccess, value, "LastAccess");
				SetValue<DateTime>(ObjectType.Properties.LastAccess, value);
            }
        }
		/// <summary>
		/// Getter/setter for the ProjectDimensionAttribute.DisplayLevel property.
		/// </summary>

        public int DisplayLevel
        {
            get { return GetValue<int>(ObjectType.Properties.DisplayLevel);}
            set
            {
				ValidatePropertyValue(ObjectType.Properties.DisplayLevel, value, "DisplayLevel");
				SetValue<int>(ObjectType.Properties.DisplayLevel, value);
            }
        }
		/// <summary>
		/// Getter/setter for the ProjectDimensionAttribute.IsAttributeCache property.
		/// </summary>

        public bool IsAttributeCache
        {
            get { return GetValue<bool>(ObjectType.Properties.IsAttributeCache);}
            set
            {
				ValidatePropertyValue(ObjectType.Properties.IsAttributeCache, value, "IsAttributeCache");
				SetValue<bool>(ObjectType.Properties.IsAttributeCache, value);
            }
        }
		/// <summary>
		/// Getter/setter for the ProjectDimensionAttribute.PrimaryAttributeCubeName property.
		/// </summary>

        public string PrimaryAttributeCubeName
        {
            get { return GetValue<string>(ObjectType.Properties.PrimaryAttributeCubeName);}
            set
            {
				ValidatePropertyValue(ObjectType.Properties.PrimaryAttributeCubeName, value, "PrimaryAttributeCubeName");
				SetValue<string>(ObjectType.Properties.PrimaryAttributeCubeName, value);
            }
        }
		/// <summary>
		/// Getter/setter for the ProjectDimensionAttribute.PrimaryAttributeFieldName property.
		/// </summary>

        public string PrimaryAttributeFieldName
        {
            get { return GetValue<string>(ObjectType.Properties.PrimaryAttributeFieldName);}
            set
            {
				ValidatePropertyValue(ObjectType.Properties.PrimaryAttributeFieldName, value, "PrimaryAttributeFieldName");
				SetValue<string>(ObjectType.Properties.PrimaryAttributeFieldName, value);
            }
        }
		/// <summary>
		/// Getter/setter for the ProjectDimensionAttribute.SecondaryAttributeCubeName property.
		/// </summary>

        public string SecondaryAttributeCubeName
        {
            get { return GetValue<string>(ObjectType.Properties.SecondaryAttributeCubeName);}
            set
            {
				ValidatePropertyValue(ObjectType.Properties.SecondaryAttributeCubeName, value, "SecondaryAttributeCubeName");
				SetValue<string>(ObjectType.Properties.SecondaryAttributeCubeName, value);
            }
        }
		/// <summary>
		/// Getter/setter for the ProjectDimensionAttribute.SecondaryAttributeFieldName property.
		/// </summary>

        public string SecondaryAttributeFieldName
        {
            get { return GetValue<string>(ObjectType.Properties.SecondaryAttributeFieldName);}
            set
            {
				ValidatePropertyValue(ObjectType.Properties.SecondaryAttributeFieldName, value, "SecondaryAttributeFieldName");
				SetValue<string>(ObjectType.Properties.SecondaryAttributeFieldName, value);
            }
        }
		
        /// <summary>
        /// Property for acquiring enumeration type for enumeration property IDProjectCacheType.
        /// </summary>
        		
		public EProjectCacheType ProjectCacheTypeEnum
		{
			get 
			{
                var id = GetValue<ObjectId>(ObjectType.Properties.IDProjectCacheType);
                // A missing cache type id maps to Unknown instead of throwing; ProjectCacheType
                // below throws for the same case.
                if (id != null)
                {
                    return ExtenderEProjectCacheType.Convert(id);
                }
                
                    return EProjectCacheType.Unknown;
			}
			// Writes the mapped id without ValidatePropertyValue, unlike the other setters.
			set { SetValue<ObjectId>(ObjectType.Properties.IDProjectCacheType, ExtenderEProjectCacheType.Id(value));}
		}
        
		/// <summary>
		/// Getter/setter for the ProjectDimensionAttribute.IDProjectCacheType property.
		/// </summary>

        public ObjectId ProjectCacheTypeID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectCacheType); }
            // The setter is internal; callers outside the assembly change the cache type through
            // ProjectCacheTypeEnum or ProjectCacheType.
            internal set { SetValue<ObjectId>(ObjectType.Properties.IDProjectCacheType, value); }
        }

        #region ProjectCacheType

		/// <summary>
		/// Assigns a value to child_id foreign key id property for parent ProjectCacheType object.
		/// </summary>
		public ProjectCacheType ProjectCacheType
		{
			get
			{
				// Throw if the id of the referenced object is not set.
                var id = GetValue<ObjectId>(ObjectType.Properties.IDProjectCacheType);
                if (ObjectId.IsNullOrEmpty(id))
                {
					// An unset reference throws here rather than returning null, so read
					// ProjectCacheTypeID first when the link may be empty.
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ProjectCacheType");
				}
                return ProjectCacheTypes.GetOrSelect(Repository, id);
			}
			set
			{
				// The object reference is validated before its id is read, so the stored value is
				// only its id.
				ValidateObjectPropertyValue(ObjectType.Properties.IDProjectCacheType, value, "ProjectCacheType");
				SetValue<ObjectId>(ObjectType.Properties.IDProjectCacheType, value.Id);
			}
		}
		#endregion //ProjectCacheType

		/// <summary>
		/// Getter/setter for the ProjectDimensionAttribute.RefreshDefinition property.
		/// </summary>

        public string RefreshDefinition
        {
            get { return GetValue<string>(ObjectType.Properties.RefreshDefinition);}
            set
            {
				ValidatePropertyValue(ObjectType.Properties.RefreshDefinition, value, "RefreshDefinition");
				SetValue<string>(ObjectType.Properties.RefreshDefinition, value);
            }
        }
		/// <summary>
		/// Getter/setter for the ProjectDimensionAttribute.IDProjectAlias property.
		/// </summary>

        public ObjectId IDProjectAlias
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectAlias);}
            set
            {
				ValidatePropertyValue(ObjectType.Properties.IDProjectAlias, value, "IDProjectAlias");
				SetValue<ObjectId>(ObjectType.Properties.IDProjectAlias, value);
                // Changing the alias id must be followed by re-parenting, otherwise the object
                // stays listed under its former ProjectAlias.
                OnObjectParentChanged(CurrentUser);
            }
        }

        #region ProjectAlias	
		/// <summary>
		/// Gets the parent ProjectAlias object referenced by the IDProjectAlias property.
		/// </summary>
		public ProjectAlias ProjectAlias
		{
			get
            {
                // Returns null when IDProjectAlias is null or empty, because GetOrSelect
                // short-circuits on such ids.
                return ProjectAliass.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectAlias));
            }
		}
		#endregion //ProjectAlias

        /// <summary>
        /// Initializes default values of a new object.
        /// </summary>
        /// <param name="data">Data array.</param>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            // LastAccess defaults to local time at creation, not UTC.
            data[ObjectType.Properties.LastAccess.Index] = DateTime.Now;
            data[ObjectType.Properties.DisplayLevel.Index] = 0;
            data[ObjectType.Properties.IsAttributeCache.Index] = false;
            // RefreshDefinition starts as an empty string rather than null; the other string
            // fields have no default set here.
            data[ObjectType.Properties.RefreshDefinition.Index] = string.Empty;
        }    
	}
}
