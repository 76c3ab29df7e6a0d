/*
 * Represents one property row of a modeling hierarchy as a repository data object, with its field
 * values held in RawData slots addressed by the static descriptors. Each public property reads or
 * writes its slot through GetValue and SetValue. Setters run ValidatePropertyValue or
 * ValidateObjectPropertyValue first. Reference properties store only an ObjectId and resolve the
 * object on each read through a collection's GetOrSelect. The parent link is the
 * IDModelingHierarchy slot: setting it triggers OnObjectParentChanged, and IsMyParent compares
 * against it. Saving goes through UpdateWithChildCollections, which can save the shared name
 * string before this object.
 */
using System;
using System.Collections;
using System.ComponentModel;
using ZalneZa.Common;
using ZalneZa.Common.Collections;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Objects
{
	
	public class ModelingHierarchyProperty : DataObjectBase
	{
		#region Static ObjectDescriptors and PropertyDescriptors

		/// <summary>
		/// Each descriptor gives a column name, a slot index, a flag and a maximum length. The flag
		/// is true exactly for the fields the property comments call optional. The length matches
		/// the stated string limits and is 0 on ids, ints and bools.
		/// </summary>
		public static readonly PropertyDescriptor IDModelingHierarchyProperty = new PropertyDescriptor("IDModelingHierarchy", 1, false, 0);
		public static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 2, false, 50);
		public static readonly PropertyDescriptor IDNameProjectSharedStringProperty = new PropertyDescriptor("IDNameProjectSharedString", 3, false, 0);
		public static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 4, true, 200);
		public static readonly PropertyDescriptor IDHierarchyRequireModeTypeProperty = new PropertyDescriptor("IDHierarchyRequireModeType", 5, false, 0);
		public static readonly PropertyDescriptor DefaultValueProperty = new PropertyDescriptor("DefaultValue", 6, true, 255);
		public static readonly PropertyDescriptor IDModelingDataTypeProperty = new PropertyDescriptor("IDModelingDataType", 7, false, 0);
		public static readonly PropertyDescriptor IDProjectContentProperty = new PropertyDescriptor("IDProjectContent", 8, true, 0);
		public static readonly PropertyDescriptor ProjectContentStateProperty = new PropertyDescriptor("ProjectContentState", 9, false, 0);
		public static readonly PropertyDescriptor IsProjectContentProtectedProperty = new PropertyDescriptor("IsProjectContentProtected", 10, false, 0);
		public static readonly PropertyDescriptor RestrictionProperty = new PropertyDescriptor("Restriction", 19, true, 1073741823);
		/// <summary>
		/// Passes IDModelingHierarchyProperty as the third argument, which is the same slot that
		/// IsMyParent and OnObjectParentChanged read to find the parent hierarchy.
		/// </summary>
		public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelingHierarchyProperty", "ModelingHierarchyProperty", IDModelingHierarchyProperty, null);
		/// <summary>
		/// Returned by PropertyDescriptors; it lists all 11 descriptors in ascending index order.
		/// </summary>
		private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[] { IDModelingHierarchyProperty,  NameProperty,  IDNameProjectSharedStringProperty,  DescriptionProperty,  IDHierarchyRequireModeTypeProperty,  DefaultValueProperty,  IDModelingDataTypeProperty,  IDProjectContentProperty,  ProjectContentStateProperty,  IsProjectContentProtectedProperty,  RestrictionProperty }; 		
		#endregion

		#region Constructors

		protected internal ModelingHierarchyProperty() : base() {}

		#endregion

        #region General Protected Properties and Methods Section


		/// <summary>
		/// Uses the Name slot, so after InitializeDefaultValues a new object identifies itself by
		/// an empty string.
		/// </summary>
		public override string  IdentificationName
		{
			get
			{
                return GetValue<string>(ModelingHierarchyProperty.NameProperty);
			}
		}

		#endregion

		#region Internal Properties and Methods Section

		internal override ObjectDescriptor ObjectTypeDescriptor
		{
			get { return ObjectType; }
		}

		internal override PropertyDescriptor[] PropertyDescriptors
		{
			get { return AllDescriptors; }
		}

		internal override int InitialCapacity
		{
			// Matches the 11 entries in AllDescriptors.
			get { return 11;  } 
		}
		
		internal override int InitialLazyCapacity
		{
			get { return 1;  }
		}

		/// <summary>
		/// Returns true, in line with the rule in the Name comment that property names are unique
		/// within the parent.
		/// </summary>
		protected override bool MakeNameUnique
		{
			get { return true; }
		}

		/// <summary>
		/// Only the raw value store needs invalidating, because this object holds no child
		/// collections and History is built anew on each read.
		/// </summary>
		internal override void Cleanup()
		{
			RawData.Invalidate();

		}

		/// <summary>
		/// Left empty because there are no cached child collections to invalidate.
		/// </summary>
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{

		}

		protected override void FreeChildUnchangedLazyProperties()
		{
		}

		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
        }

		/// <summary>
		/// Returns false for any object, since this type takes no children.
		/// </summary>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			return false;
		}

		/// <summary>
		/// Saves in two steps and returns false at the first failure. With recursive set, the
		/// shared name string is saved first unless it is deleted. This object is then written
		/// through Update only when it is checked out or new, so an unchanged, checked-in object
		/// returns true without a write. An invalid object also returns true with nothing saved.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				if (recursive)
				{
					// Reading NameProjectSharedString throws EmptyMemberPropertyException when its
					// id is null or empty, so a recursive save needs that id set.
					if (NameProjectSharedString != null)
					{
						if (!NameProjectSharedString.IsDeleted)
						{
							if (!NameProjectSharedString.UpdateWithChildCollections(recursive, throwException))
							 return false;		
						}
					}
				}
                
				if (this.IsCheckedout || this.IsNew)
				{              
					if (!Update(throwException))
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// A null parent always counts as a match. Otherwise the parent's Id must equal the
		/// IDModelingHierarchy slot as seen by the given user.
		/// </summary>
		internal override bool IsMyParent( UserDescriptor user, DataObjectBase parentObject )
		{
			if ( parentObject == null )
			{
				return true;
			}

			if ( parentObject.Id == RawData.GetValue<ObjectId>( user, IDModelingHierarchyProperty ) )
			{
				return true;
			}

			return false;

		}

		/// <summary>
		/// Reads the stored parent id back for that user and hands it to ApplyParentChanges, so it
		/// must run after the new id has been stored.
		/// </summary>
		internal override void OnObjectParentChanged( UserDescriptor user )
		{
			ApplyParentChanges( RawData.GetValue<ObjectId>( user, IDModelingHierarchyProperty ) );
		}
		#endregion


		#region Child Object Properties Section


        /// <summary>
        /// Builds a new history collection through the repository factory on every read, so callers
        /// that want to reuse it should keep the returned instance.
        /// </summary>
        public ModelingHierarchyPropertyHistories History
        { 
            get 
            {
                return this.Repository.Factory.CreateModelingHierarchyPropertyHistories(this.Repository, this);
            }
        }

		#endregion
		
		#region Dynamic Properties Section

		public ObjectId IDModelingHierarchy
		{ 
			get 
			{
                return GetValue<ObjectId>(ModelingHierarchyProperty.IDModelingHierarchyProperty);
			}
			set
			{
                ValidatePropertyValue(ModelingHierarchyProperty.IDModelingHierarchyProperty, value, "IDModelingHierarchy");
                SetValue<ObjectId>(ModelingHierarchyProperty.IDModelingHierarchyProperty, value);
				// Runs after SetValue because OnObjectParentChanged reads the parent id back from
				// RawData; calling it earlier would apply the old parent.
				OnObjectParentChanged(this.CurrentUser);
			}
		}

        public ModelingHierarchy ModelingHierarchy
        { 
            get 
            {
                // Resolves the parent object from the stored id on each read rather than caching
                // it.
                return ModelingHierarchys.GetOrSelect(this.Repository, GetValue<ObjectId>(ModelingHierarchyProperty.IDModelingHierarchyProperty), true);
            }
        }

		/// <summary>
		/// Name : Identifies the property's name. Property names are unique within the parent.
		/// This is a mandatory property. 
		/// Maximum String length: 50
		/// </summary>
		public string Name
		{ 
			get 
			{
                return GetValue<string>(ModelingHierarchyProperty.NameProperty);
			}
			set
			{
                ValidatePropertyValue(ModelingHierarchyProperty.NameProperty, value, "Name");
                SetValue<string>(ModelingHierarchyProperty.NameProperty, value);
			}
		}

		public ObjectId NameProjectSharedStringID
		{ 
			get 
			{
                return GetValue<ObjectId>(ModelingHierarchyProperty.IDNameProjectSharedStringProperty);
			}
            internal set
			{
                SetValue<ObjectId>(ModelingHierarchyProperty.IDNameProjectSharedStringProperty, value);
			}
		}

        /// <summary>
        /// Only the ObjectId is stored. The getter looks the shared string up on every read and
        /// throws EmptyMemberPropertyException on a null or empty id instead of returning null. The
        /// setter validates the object and then stores value.Id.
        /// </summary>
        public ProjectSharedString NameProjectSharedString
        {
            get
            {
                ObjectId id = GetValue<ObjectId>(ModelingHierarchyProperty.IDNameProjectSharedStringProperty);

                if (ObjectId.IsNullOrEmpty(id))
                {
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "NameProjectSharedString");
                }

                return ProjectSharedStrings.GetOrSelect(this.Repository, id, true);
            }
            set
            {
                ValidateObjectPropertyValue(ModelingHierarchyProperty.IDNameProjectSharedStringProperty, value, "NameProjectSharedString");
                SetValue<ObjectId>(ModelingHierarchyProperty.IDNameProjectSharedStringProperty, value.Id);
            }
        }

		/// <summary>
		/// Description : Identifies the property description for documentation purposes.This property is optional. 
		/// Maximum String length: 200
		/// </summary>
		public string Description
		{ 
			get 
			{
                return GetValue<string>(ModelingHierarchyProperty.DescriptionProperty);
			}
			set
			{
                ValidatePropertyValue(ModelingHierarchyProperty.DescriptionProperty, value, "Description");
                SetValue<string>(ModelingHierarchyProperty.DescriptionProperty, value);
			}
		}

		/// <summary>
		/// Only a null id maps to Unknown; any non-null id, an empty one included, goes to
		/// ExtenderEModelingHierarchyRequireModeType.Convert. The setter writes the id for the enum
		/// value without a validation call.
		/// </summary>
		public EModelingHierarchyRequireModeType HierarchyRequireModeTypeEnum
		{ 
			get 
			{
                ObjectId id = GetValue<ObjectId>(ModelingHierarchyProperty.IDHierarchyRequireModeTypeProperty);
                
                if (id != null)
				{
					return ExtenderEModelingHierarchyRequireModeType.Convert(id);
				}
				return EModelingHierarchyRequireModeType.Unknown;
			}
			set
			{
                SetValue<ObjectId>(ModelingHierarchyProperty.IDHierarchyRequireModeTypeProperty, ExtenderEModelingHierarchyRequireModeType.Id(value));
			}
		}

		public ObjectId HierarchyRequireModeTypeID
		{ 
			get 
			{
                return GetValue<ObjectId>(ModelingHierarchyProperty.IDHierarchyRequireModeTypeProperty);
			}
            internal set
			{
                SetValue<ObjectId>(ModelingHierarchyProperty.IDHierarchyRequireModeTypeProperty, value);
			}
		}

        /// <summary>
        /// Like NameProjectSharedString, this throws on an empty id rather than returning null, so
        /// check HierarchyRequireModeTypeID first when the value may be unset.
        /// </summary>
        public ModelingHierarchyRequireModeType HierarchyRequireModeType
        {
            get
            {
                ObjectId id = GetValue<ObjectId>(ModelingHierarchyProperty.IDHierarchyRequireModeTypeProperty);

                if (ObjectId.IsNullOrEmpty(id))
                {
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "HierarchyRequireModeType");
                }

                return ModelingHierarchyRequireModeTypes.GetOrSelect(this.Repository, id, true);
            }
            set
            {
                ValidateObjectPropertyValue(ModelingHierarchyProperty.IDHierarchyRequireModeTypeProperty, value, "HierarchyRequireModeType");
                SetValue<ObjectId>(ModelingHierarchyProperty.IDHierarchyRequireModeTypeProperty, value.Id);
            }
        }

		/// <summary>
		/// DefaultValue : Property default value. The value must be valid with the property data type. 
		/// This property is optional. 
		/// Maximum String length: 255
		/// </summary>
		public string DefaultValue
		{ 
			get 
			{
                return GetValue<string>(ModelingHierarchyProperty.DefaultValueProperty);
			}
			set
			{
                ValidatePropertyValue(ModelingHierarchyProperty.DefaultValueProperty, value, "DefaultValue");
                SetValue<string>(ModelingHierarchyProperty.DefaultValueProperty, value);
			}
		}

		/// <summary>
		/// Uses the same mapping as HierarchyRequireModeTypeEnum, but through
		/// ExtenderEModelingDataType: a null id gives Unknown, and the setter stores the enum's id
		/// unvalidated.
		/// </summary>
		public EModelingDataType ModelingDataTypeEnum
		{ 
			get 
			{
                ObjectId id = GetValue<ObjectId>(ModelingHierarchyProperty.IDModelingDataTypeProperty);
                
                if (id != null)
				{
					return ExtenderEModelingDataType.Convert(id);
				}
				return EModelingDataType.Unknown;
			}
			set
			{
                SetValue<ObjectId>(ModelingHierarchyProperty.IDModelingDataTypeProperty, ExtenderEModelingDataType.Id(value));
			}
		}

		public ObjectId ModelingDataTypeID
		{ 
			get 
			{
                return GetValue<ObjectId>(ModelingHierarchyProperty.IDModelingDataTypeProperty);
			}
            internal set
			{
                SetValue<ObjectId>(ModelingHierarchyProperty.IDModelingDataTypeProperty, value);
			}
		}

        public ModelingDataType ModelingDataType
        {
            get
            {
                ObjectId id = GetValue<ObjectId>(ModelingHierarchyProperty.IDModelingDataTypeProperty);

                if (ObjectId.IsNullOrEmpty(id))
                {
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ModelingDataType");
                }

                return ModelingDataTypes.GetOrSelect(this.Repository, id, true);
            }
            set
            {
                ValidateObjectPropertyValue(ModelingHierarchyProperty.IDModelingDataTypeProperty, value, "ModelingDataType");
                SetValue<ObjectId>(ModelingHierarchyProperty.IDModelingDataTypeProperty, value.Id);
            }
        }

		public ObjectId ProjectContentID
		{ 
			get 
			{
                return GetValue<ObjectId>(ModelingHierarchyProperty.IDProjectContentProperty);
			}
            internal set
			{
                SetValue<ObjectId>(ModelingHierarchyProperty.IDProjectContentProperty, value);
			}
		}

        /// <summary>
        /// Unlike the other reference properties, this one is optional. The getter does no empty
        /// check, and the setter accepts null and stores a null id, matching the true flag on
        /// IDProjectContentProperty.
        /// </summary>
        public ProjectContent ProjectContent
        { 
            get 
            {
                return ProjectContents.GetOrSelect(this.Repository, GetValue<ObjectId>(ModelingHierarchyProperty.IDProjectContentProperty), true);
            }
            set 
            {
                ValidateObjectPropertyValue(ModelingHierarchyProperty.IDProjectContentProperty, value, "ProjectContent");
                ObjectId id = value != null ? value.Id : null;
                SetValue<ObjectId>(ModelingHierarchyProperty.IDProjectContentProperty, id);
            }
        }

		/// <summary>
		/// Kept as an int in RawData and cast to and from the enum, so a stored number that matches
		/// no member still comes back as that number cast to ProjectContentState.
		/// </summary>
		public ProjectContentState ProjectContentState
		{ 
			get 
			{
                return (ProjectContentState) GetValue<int>(ModelingHierarchyProperty.ProjectContentStateProperty);
			}
			set
			{
                ValidatePropertyValue<int>(ModelingHierarchyProperty.ProjectContentStateProperty, (int) value, "ProjectContentState");
                SetValue<int>(ModelingHierarchyProperty.ProjectContentStateProperty, (int) value);
			}
		}

		public bool IsProjectContentProtected
		{ 
			get 
			{
                return GetValue<bool>(ModelingHierarchyProperty.IsProjectContentProtectedProperty);
			}
			set
			{
                ValidatePropertyValue<bool>(ModelingHierarchyProperty.IsProjectContentProtectedProperty, value, "IsProjectContentProtected");
                SetValue<bool>(ModelingHierarchyProperty.IsProjectContentProtectedProperty, value);
			}
		}

		/// <summary>
		/// Restriction : Contains a JSON structure containg the 
		/// security sets applied to the property. 
		/// This property is optional. 
		/// Maximum String length: 1073741823
		/// </summary>
		public string Restriction
		{ 
			get 
			{
                return GetValue<string>(ModelingHierarchyProperty.RestrictionProperty);
			}
			set
			{
                ValidatePropertyValue(ModelingHierarchyProperty.RestrictionProperty, value, "Restriction");
                SetValue<string>(ModelingHierarchyProperty.RestrictionProperty, value);
			}
		}
		#endregion

		#region Content Package Section

		/// <summary>
		/// Creates a new setting on each read from ProjectContent, ProjectContentState and
		/// IsProjectContentProtected, so it always reflects the current slot values.
		/// </summary>
		internal override ContentObjectSetting ContentSetting 
		{
			get { return new ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected); }		
		}
		#endregion

		#region Initialization of Default Values

		/// <summary>
		/// Fills only the three non-null defaults and leaves the other slots in data as passed. For
		/// example, a new object starts with Name as an empty string, ProjectContentState as 0 and
		/// IsProjectContentProtected as false.
		/// </summary>
		internal override void InitializeDefaultValues(ArrayList data)
		{
			data[NameProperty.Index] = string.Empty;
			data[ProjectContentStateProperty.Index] = 0;
			data[IsProjectContentProtectedProperty.Index] = false;
		}
		#endregion
	}
}
