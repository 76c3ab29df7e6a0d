/*
 * Describes one standalone modeling data type record with a name, an optional description and an
 * integer Enum value. All three are kept in the base class's raw data and addressed by the
 * property descriptors. Each setter validates against its descriptor before storing. The type has
 * no child collections, so the child-related overrides do nothing and updating means updating the
 * record itself. New records start with an empty name and an Enum of zero.
 */
using System;
using System.Collections;
using System.ComponentModel;
using ZalneZa.Common;
using ZalneZa.Common.Content;
using ZalneZa.Common.Validation;
using ZalneZa.Log;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class ModelingDataType : DataObjectBase
	{
		public static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 1, false, 50);
		public static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 2, true, 200);
		public static readonly PropertyDescriptor EnumProperty = new PropertyDescriptor("Enum", 3, false, 0);

		public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelingDataType", "ModelingDataType", null, null);
		/// <summary>
		/// The order matches descriptor indexes 1 to 3 and is what PropertyDescriptors hands to the
		/// base class.
		/// </summary>
		private static readonly PropertyDescriptor[] AllDescriptors = new[] { NameProperty, DescriptionProperty, EnumProperty };

		protected internal ModelingDataType()
		{
		}

		public override string IdentificationName
		{
			get
			{
				return GetValue<string>(NameProperty);
			}
		}

		internal override ObjectDescriptor ObjectTypeDescriptor
		{
			get
			{
				return ObjectType;
			}
		}

		internal override PropertyDescriptor[] PropertyDescriptors
		{
			get
			{
				return AllDescriptors;
			}
		}

		internal override int InitialCapacity
		{
			get { return 4; }
		}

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

		internal override void OnChildObjectAdded(Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
		{
		}

		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			return false;
		}

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// An invalid object counts as success without any update. A valid one is written only
			// when it is checked out or new, and only a failed Update yields false.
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

		internal override bool IsMyParent(Contracts.DataContracts.UserDescriptor user, DataObjectBase parentObject)
		{
			// Only a null parent counts as this object's parent, so any real parent object yields
			// false.
			if (parentObject == null) { return true; } // These objects are standalone

			return false;
		}

		internal override void OnObjectParentChanged(Contracts.DataContracts.UserDescriptor user)
		{
		}

		public string Name
		{
			get
			{
				return GetValue<string>(NameProperty);
			}
			set
			{
				ValidatePropertyValue(NameProperty, value, "Name");
				SetValue<string>(NameProperty, value);
			}
		}

		public string Description
		{
			get
			{
				return GetValue<string>(DescriptionProperty);
			}
			set
			{
				ValidatePropertyValue(DescriptionProperty, value, "Description");
				SetValue<string>(DescriptionProperty, value);
			}
		}

		public int Enum
		{
			get
			{
				return GetValue<int>(EnumProperty);
			}
			set
			{
				ValidatePropertyValue(EnumProperty, value, "Enum");
				SetValue<int>(EnumProperty, value);
			}
		}

		internal override void InitializeDefaultValues(ArrayList data)
		{
			// Description is left unset here, unlike Name and Enum.
			data[NameProperty.Index] = string.Empty;
			data[EnumProperty.Index] = 0;
		}
	}
}
