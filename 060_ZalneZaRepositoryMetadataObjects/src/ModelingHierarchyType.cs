using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using System;
using System.Collections;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents a <see cref='Repository'/> <c>Model element</c> of type <c>ModelingHierarchyType</c>.
	/// </summary>
	/// <remarks>
	///  Do not use this type for VersionAudit    
	/// </remarks>
	public class ModelingHierarchyType : DataObjectBase
	{
		/// <summary>
		/// Instances come from the repository factory; the constructor is not public.
		/// </summary>
		protected  internal ModelingHierarchyType()
		{
		}
		
		/// <summary>
		/// The element is identified by its Name value.
		/// </summary>
		public override string IdentificationName { get { return GetValue<string>(NameProperty); } }

		/// <summary>
		/// The <see cref="ObjectDescriptor"/> instance of this member class.
		/// </summary>
		internal override ObjectDescriptor ObjectTypeDescriptor { get { return ObjectType; } }

		/// <summary>
		/// Must list the same descriptors as AllDescriptors, because the raw data is indexed by
		/// descriptor index.
		/// </summary>
		internal override ZalneZa.Repository.Common.PropertyDescriptor[] PropertyDescriptors { get { return AllDescriptors; } }
			
		/// <summary>
		/// Initial raw data capacity. It has to be large enough for the highest descriptor index
		/// used, here 3.
		/// </summary>
		internal override int InitialCapacity { get { return 4; } }
		#region Cleanup
		internal override void Cleanup()
		{
			// The type has no child collections, so only the raw data needs invalidating.
			RawData.Invalidate();
		}
		#endregion

		#region InvalidateCollections
		/// <summary>
		/// Intentionally empty, because this type owns no child collections.
		/// </summary>
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
			// no child collections
		}
		#endregion

		#region Unload
		/// <summary>
		/// Intentionally empty, because there are no child collections to unload.
		/// </summary>
		protected override void FreeChildUnchangedLazyProperties()
		{
			// no child collections to unload
		}
		#endregion

		#region OnChildObjectAdded
		/// <summary>
		/// Intentionally empty, because there are no child collections to notify.
		/// </summary>
		internal override void OnChildObjectAdded(Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
		{
			// no child collections
		}
		#endregion

		#region AddChildObject
		/// <summary>
		/// Always returns false, because no child object can belong to this type.
		/// </summary>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			// no child collections
			return false;
		}
		#endregion
		
		#region UpdateWithChildCollections
		/// <summary>
		/// Saves only a valid element that is checked out or new, and does not recurse because
		/// there are no children.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// An invalid element, or one that is neither checked out nor new, counts as success
			// without saving.
			if (IsValid && (IsCheckedout || IsNew))
			{
				// A failed Update ends with false only if Update returned instead of throwing.
				if (!Update(throwException))
				{
					return false;
				}
			}
			return true;
		}
		#endregion

		#region IsMyParent
		/// <summary>
		/// Only a null parent is accepted, because this type has no parent key.
		/// </summary>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			if (parentObject == null)
			{
				return true;
			}
			return false;
		}
		#endregion
		
		#region OnObjectParentChanged
		/// <summary>
		/// A parent change isn't possible for enum types, therefore nothing is done here.
		/// </summary>
		/// <param name="user">The user context of the change.</param>
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			// No parent change for enum objects
		}
		#endregion
		#region Properties
		
		/// <summary>
		/// Gets or sets the value for the property Name of the Model element.
		/// </summary>
		/// <value>The string value of the property Name.</value>
		/// <exception cref="RangeException">If the new value of the property is null, empty or larger as allowed for this property value.</exception>
		/// <exception cref="InvalidRepositoryIdException">If the new value is null or empty.</exception>
		/// <remarks>
		/// This property accesses specific data depending on the <see cref='ZalneZa.Repository.Metadata.Repository.IsPrivate'/> mode and the active <see cref='VersionInfo'/>.
		/// In any case the property accesses the active <see cref='DatabaseContent.ContentVersion'/> of the <see cref='Repository.Database'>repository database</see>. 
		/// <para>
		/// This property must be set when the Model element is created.
		/// </para>
		/// </remarks>
		public string Name
		{ 
			// Getter and setter both go through NameProperty, which limits the value to 50.
			get { return GetValue<string>(NameProperty); }
			set 
			{ 
				// Validated against the descriptor before storing, so a value that is out of range
				// is never written.
				ValidatePropertyValue(NameProperty, value, "Name");
				SetValue<string>(NameProperty, value);
			}
		}
	
		/// <summary>
		/// Gets or sets the value for the property Description of the Model element.
		/// </summary>
		/// <value>The string value of the property Description.</value>
		/// <exception cref="RangeException">If the new value of the property is null, empty or larger as allowed for this property value.</exception>
		/// <remarks>
		/// This property accesses specific data depending on the <see cref='ZalneZa.Repository.Metadata.Repository.IsPrivate'/> mode and the active <see cref='VersionInfo'/>.
		/// In any case the property accesses the active <see cref='DatabaseContent.ContentVersion'/> of the <see cref='Repository.Database'>repository database</see>. 
		/// </remarks>
		public string Description
		{ 
			get { return GetValue<string>(DescriptionProperty); }
			set 
			{ 
				// Validated against DescriptionProperty, which has a limit of 200.
				ValidatePropertyValue(DescriptionProperty, value, "Description");
				SetValue<string>(DescriptionProperty, value);
			}
		}
	
		/// <summary>
		/// Gets or sets the value for the property Enum of the Model element.
		/// </summary>
		/// <value>The int value of the property Enum.</value>
		/// <exception cref="RangeException">If the new value of the property smaller as the allowed value.</exception>
		/// <remarks>
		/// This property accesses specific data depending on the <see cref='ZalneZa.Repository.Metadata.Repository.IsPrivate'/> mode and the active <see cref='VersionInfo'/>.
		/// In any case the property accesses the active <see cref='DatabaseContent.ContentVersion'/> of the <see cref='Repository.Database'>repository database</see>. 
		/// </remarks>
		public int Enum
		{ 
			get { return GetValue<int>(EnumProperty); } 
			set 
			{ 
				// Validated before storing, so the raw value never holds a rejected int.
				ValidatePropertyValue(EnumProperty, value, "Enum");
				SetValue<int>(EnumProperty, value);
			}
		}
		#endregion
		#region Initialization

		/// <summary>
		/// A new element starts with an empty Name and Enum 0. Description is left unset.
		/// </summary>
		internal override void InitializeDefaultValues(ArrayList data)
		{
			// Name is set to an empty string rather than null.
			data[NameProperty.Index] = string.Empty;
			data[EnumProperty.Index] = 0;
		}
		#endregion

		#region Descriptors
		/// <summary>
		/// Exports the property descriptor for the property Name of the Model element.
		/// <para>
		/// Initialization parameter, must be set at creation of the Model element.
		/// </para>
		/// <para>
		/// This is a detail property (child property of the Model element), it is 
		/// loaded and saved with the parent Model element (Master). The Master property has to be checked out before checkout or saving is possible! 
		/// Checkout and <see cref="DataObjectBase.IsCheckedout">IsCheckedout</see> checks are
		/// executed from the master property.
		/// The locking user of a detail is
		/// <ul>
		/// <li>the user who checked out the Master Property,</li>
		/// <li>the root user ( <see cref="Repository.BIUserManager" /> ) if no user checked out the Master Property.</li>
		/// </ul>
		/// </para>
		/// </summary>
		/// <remarks>
		/// <para>
		/// This property does <b>not</b> support multilanguage.
		/// </para>
		/// </remarks>
		public static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 1, false, 50);
	
		/// <summary>
		/// Exports the property descriptor for the property Description of the Model element.
		/// <para>
		/// This is a detail property (child property of the Model element), it is 
		/// loaded and saved with the parent Model element (Master). The Master property has to be checked out before checkout or saving is possible! 
		/// Checkout and <see cref="DataObjectBase.IsCheckedout">IsCheckedout</see> checks are
		/// executed from the master property.
		/// The locking user of a detail is
		/// <ul>
		/// <li>the user who checked out the Master Property,</li>
		/// <li>the root user ( <see cref="Repository.BIUserManager" /> ) if no user checked out the Master Property.</li>
		/// </ul>
		/// </para>
		/// </summary>
		/// <remarks>
		/// <para>
		/// This property does <b>not</b> support multilanguage.
		/// </para>
		/// </remarks>
		public static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 2, true, 200);
	
		/// <summary>
		/// Exports the property descriptor for the property Enum of the Model element.
		/// <para>
		/// This is a detail property (child property of the Model element), it is 
		/// loaded and saved with the parent Model element (Master). The Master property has to be checked out before checkout or saving is possible! 
		/// Checkout and <see cref="DataObjectBase.IsCheckedout">IsCheckedout</see> checks are
		/// executed from the master property.
		/// The locking user of a detail is
		/// <ul>
		/// <li>the user who checked out the Master Property,</li>
		/// <li>the root user ( <see cref="Repository.BIUserManager" /> ) if no user checked out the Master Property.</li>
		/// </ul>
		/// </para>
		/// </summary>
		/// <remarks>
		/// <para>
		/// This property does <b>not</b> support multilanguage.
		/// </para>
		/// </remarks>
		public static readonly PropertyDescriptor EnumProperty = new PropertyDescriptor("Enum", 3, false, 0);
	
		/// <summary>
		/// Exports the <see cref="ObjectDescriptor"/> of this Model element class.
		/// <para>
		/// The <see cref="ObjectDescriptor"/> stores additional information about the complete class of Model element. 
		/// It also contains the <see cref="ObjectDescriptor.PropertyDescriptors"/> collection of all <see cref="PropertyDescriptor">properties</see>
		/// of Model element class, which in return exports the meta data descriptors for each properties. 
		/// </para>
		/// <para>
		/// This is a detail property (child property of the Model element), it is 
		/// loaded and saved with the parent Model element (Master). The Master property has to be checked out before checkout or saving is possible! 
		/// Checkout and <see cref="DataObjectBase.IsCheckedout">IsCheckedout</see> checks are
		/// executed from the master property.
		/// The locking user of a detail is
		/// <ul>
		/// <li>the user who checked out the Master Property,</li>
		/// <li>the root user ( <see cref="Repository.BIUserManager" /> ) if no user checked out the Master Property.</li>
		/// </ul>
		/// </para>
		/// </summary>
		public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelingHierarchyType", "ModelingHierarchyType", null, null);


		// Collection of internally stored properties 
		static readonly PropertyDescriptor[] AllDescriptors =
		{
			NameProperty,
			DescriptionProperty,
			EnumProperty
		};
		#endregion
	}
}
