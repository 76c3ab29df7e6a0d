using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Common;
using ZalneZa.Common.Annotations;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Provides access to the data object of type ReportingType.
    /// </summary>
	[ContractPublication]
	public class ReportingType : DataObjectBase
	{
		/// <summary>
		/// Provides access to the object descriptor object describing the ReportingType object instance.
		/// </summary>
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ReportingType ObjectType = ObjectDescriptors.ReportingType;

		/// <summary>
		/// Initializes an object view instance that represents a new object instance always created as a new object.
		/// </summary>
		protected internal ReportingType()
			: base()
		{
		}

        /// <summary>
        /// Gives the short identification of the object to be presented to the user depending on the current culture in the Repository API or in other describable layer. Obtains the Name property value.
        /// </summary>
        public override string IdentificationName
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.Name);
            }
        }

		/// <summary>
		/// Gets the metadata object descriptor for this object type.
		/// </summary>
		/// <returns>The object descriptor.</returns>
		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}

		internal override int InitialCapacity
		{
			// Initial capacity for the raw data of this type.
			get { return 5; }
		}

		internal override void Cleanup()
		{
			// Cleanup only invalidates the raw data; this type has no child collections to
			// release.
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
			// The packet is unwrapped but the result is discarded; no child is added.
			ObjectDescriptorPacketExtension.Unwrap(notification.ObjectTypePacket);
		}

		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
		}

		/// <summary>
		/// Always returns false, so no child is ever attached to this object.
		/// </summary>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			// We never add a child object of different type.
			dataObject.GetObjectType();

			return false;
		}

		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			// Only valid objects that are checked out or new are written; anything else reports
			// success without writing.
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					bool result = UpdateData(throwException, immediateCheckin);
					if (!result)
						return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Counts as its own parent only when no parent is given; any actual parent object returns
		/// false.
		/// </summary>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			// Test if object hasn't parent
			if (parentObject == null)
				return true;

			return false;
		}

		internal override void OnObjectParentChanged(UserDescriptor user)
		{
		}

		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
		}

		/// <summary>
		/// Gets or sets the value of report type name.
		/// </summary>
		public string Name
		{
			get
			{
				return GetValue<string>(ObjectType.Properties.Name);
			}
			set
			{
				// The value is validated against the property metadata before it is stored.
				ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
				SetValue<string>(ObjectType.Properties.Name, value);
			}
		}

		/// <summary>
		/// Gets or sets the value of report type Description.
		/// </summary>
		public string Description
		{
			get
			{
				return GetValue<string>(ObjectType.Properties.Description);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
				SetValue<string>(ObjectType.Properties.Description, value);
			}
		}

		/// <summary>
		/// Gets or sets the value of Enum.
		/// </summary>
		public int Enum
		{
			get
			{
				return GetValue<int>(ObjectType.Properties.Enum);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Enum, value, "Enum");
				SetValue<int>(ObjectType.Properties.Enum, value);
			}
		}

		/// <summary>
		/// Gets or sets the value of EnableUniqueName.
		/// </summary>
		public bool EnableUniqueName
		{
			get
			{
				return GetValue<bool>(ObjectType.Properties.EnableUniqueName);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.EnableUniqueName, value, "EnableUniqueName");
				SetValue<bool>(ObjectType.Properties.EnableUniqueName, value);
			}
		}


		/// <summary>
		/// New objects start with an empty name, an Enum of 0 and EnableUniqueName false;
		/// Description is not set here.
		/// </summary>
		internal override void InitializeDefaultValues(ArrayList data)
		{
			data[ObjectType.Properties.Name.Index] = string.Empty;
			data[ObjectType.Properties.Enum.Index] = 0;
			data[ObjectType.Properties.EnableUniqueName.Index] = false;
		}
    }
}
