/*
 * Represents one hierarchy require-mode entry as a repository data object with three slots: Name,
 * Description and an integer Enum. Each slot is read and written through GetValue and SetValue,
 * with validation on set. The entry has no parent and no children: IsMyParent accepts only a null
 * parent, and the child hooks do nothing. Saving writes only this object, and only when it is
 * checked out or new. ModelingHierarchyProperty refers to these entries by ObjectId and resolves
 * them through ModelingHierarchyRequireModeTypes.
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
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Objects
{
	
	public class ModelingHierarchyRequireModeType : DataObjectBase
	{
		#region Static ObjectDescriptors and PropertyDescriptors

		public static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 1, false, 50);
		public static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 2, true, 200);
		public static readonly PropertyDescriptor EnumProperty = new PropertyDescriptor("Enum", 3, false, 0);
		/// <summary>
		/// The third argument is null here, where ModelingHierarchyProperty passes its parent id
		/// descriptor; this fits with OnObjectParentChanged doing nothing.
		/// </summary>
		public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelingHierarchyRequireModeType", "ModelingHierarchyRequireModeType", null, null);
		private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[] { NameProperty,  DescriptionProperty,  EnumProperty }; 		
		#endregion

		#region Constructors

		protected internal ModelingHierarchyRequireModeType() : base() {}

		#endregion

        #region General Protected Properties and Methods Section


		public override string  IdentificationName
		{
			get
			{
                return GetValue<string>(ModelingHierarchyRequireModeType.NameProperty);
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
			// One more than the highest descriptor index, which is 3.
			get { return 4;  } 
		}
				
		/// <summary>
		/// Only the raw value store is invalidated, since there are no child collections.
		/// </summary>
		internal override void Cleanup()
		{
			RawData.Invalidate();

		}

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
		/// With no child collections the recursive flag has no effect. An invalid object, or one
		/// that is neither checked out nor new, returns true without writing; otherwise the result
		/// of Update is returned.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
                
				if (this.IsCheckedout || this.IsNew)
				{              
					if (!Update(throwException))
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Returns true only for a null parent, so any actual parent object is rejected.
		/// </summary>
		internal override bool IsMyParent( UserDescriptor user, DataObjectBase parentObject )
		{
			if ( parentObject == null )
			{
				return true;
			}

			return false;

		}

		internal override void OnObjectParentChanged( UserDescriptor user )
		{
		}
		#endregion


		#region Child Object Properties Section

		#endregion
		
		#region Dynamic Properties Section

		/// <summary>
		/// Name : Identifies the name of the require mode type.
		/// This is a mandatory property. 
		/// Maximum String length: 50
		/// </summary>
		public string Name
		{ 
			get 
			{
                return GetValue<string>(ModelingHierarchyRequireModeType.NameProperty);
			}
			set
			{
                ValidatePropertyValue(ModelingHierarchyRequireModeType.NameProperty, value, "Name");
                SetValue<string>(ModelingHierarchyRequireModeType.NameProperty, value);
			}
		}

		/// <summary>
		/// Description : Identifies the description for documentation purposes.This property is optional. 
		/// Maximum String length: 200
		/// </summary>
		public string Description
		{ 
			get 
			{
                return GetValue<string>(ModelingHierarchyRequireModeType.DescriptionProperty);
			}
			set
			{
                ValidatePropertyValue(ModelingHierarchyRequireModeType.DescriptionProperty, value, "Description");
                SetValue<string>(ModelingHierarchyRequireModeType.DescriptionProperty, value);
			}
		}

		/// <summary>
		/// Stored as a plain int, and nothing here ties it to a particular enum type.
		/// </summary>
		public int Enum
		{ 
			get 
			{
                return GetValue<int>(ModelingHierarchyRequireModeType.EnumProperty);
			}
			set
			{
                ValidatePropertyValue<int>(ModelingHierarchyRequireModeType.EnumProperty, value, "Enum");
                SetValue<int>(ModelingHierarchyRequireModeType.EnumProperty, value);
			}
		}
		#endregion

		#region Initialization of Default Values

		/// <summary>
		/// Sets only Name to an empty string and Enum to 0, while Description, being optional,
		/// stays as passed.
		/// </summary>
		internal override void InitializeDefaultValues(ArrayList data)
		{
			data[NameProperty.Index] = string.Empty;
			data[EnumProperty.Index] = 0;
		}
		#endregion
	}
}
