using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Log;
using ZalneZa.Repository;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Resources;
using ZalneZa.Service.Common;
using ZalneZa.Repository.Common.Metadata.Generated;
using System.Windows.Forms;
using ZalneZa.Common.Content;
using Svg;
using ZalneZa.Common.Validation;
using System.IO.Compression;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents a Reporting Folder Type object in the repository metadata model.
	/// </summary>
	public class ReportingFolderType : DataObjectBase
	{
        /// <summary>
        /// Instances are created through the repository factory, so the constructor stays
        /// non-public; the factory can then return null or an already valid instance for an id.
        /// </summary>
        protected internal ReportingFolderType()
		{
		}
		
		/// <summary>
		/// Identification name, i.e. the Name property.
		/// </summary>
		public override string IdentificationName => 
			GetValue<System.String>(ObjectType.Properties.Name);
		/// <summary>
		/// Gets a static reference to its object descriptor.
		/// </summary>
		/// <returns>the object type descriptor</returns>
		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}

		/// <summary>
		/// The initial capacity for the pseudo raw data which is used to store changes
		/// </summary>
		internal override int InitialCapacity => 4;
		
		/// <summary>
		/// Clean up called by the base object when it is being destroyed
		/// </summary>
		internal override void Cleanup()
		{
			this.RawData.Invalidate();
		}

		/// <summary>
		/// Invalidates collections that does not contain any modifications
		/// </summary>
		/// <param name="recursive"></param>
		/// <param name="keepPrivateData"></param>
		/// <param name="invalidationType"></param>
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
		}

        /// <summary>
        /// Frees all unchanged child objects
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        /// <summary>
        /// The packet is unwrapped and the result discarded, because this type defines no child
        /// collections to add the notification to.
        /// </summary>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			notification.ObjectTypePacket.Unwrap();
		}

		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
		}

		/// <summary>
		/// This type has no child collections, so a child object is never attached here and the
		/// result is always false.
		/// </summary>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			var objDescriptor = dataObject.GetObjectType();
			return false;
		}

		/// <summary>
		/// Performs the update action on the current object
		/// </summary>
		/// <param name="recursive">performs the update in the recursive manner for all child objects</param>
		/// <param name="throwException">if true - exception is thrown when an error occurs</param>
		/// <param name="immediateCheckin">if true, object is immediately check-in after saving its data to database</param>
		/// <returns>true if performed successfully</returns>
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			// Invalid objects are skipped and still report success, so a caller sees true even
			// when nothing was written.
			if (this.IsValid)
			{
				// Only checked-out or new objects carry pending changes; the non-short-circuit |
				// evaluates both flags, which is harmless because both are plain reads.
				if ((this.IsCheckedout | this.IsNew) 
                    && !this.UpdateData(throwException, immediateCheckin))
                    {
                        return false;
                    }
            }
            return true;
		}

		/// <summary>
		/// Returns true if the given object is the direct parent of the current object
		/// </summary>
		/// <param name="user">user's context</param>
		/// <param name="parentObject">the given parent object</param>
		/// <returns>true if it is true</returns>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			// A null parent means top level, and this type has no parent reference, so any
			// non-null parent is rejected.
			if (parentObject == null)
				return true;
			return false;
		}

		/// <summary>
		/// Processes the consequences after the parent objet has changed
		/// </summary>
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
		}

		/// <summary>
		/// Load data from a bulk collection
		/// </summary>
		/// <param name="bulkData"></param>
		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
		}

		/// <summary>
		/// Gets or sets the NAME property
		/// </summary>
		/// <value>Property type: System.String</value>
		public System.String Name
		{
			// Name doubles as the identification name and the key the collection matches
			// case-insensitively on.
			get
			{
				return this.GetValue<System.String>(ObjectType.Properties.Name);
			}
			set
			{
				// Validation runs before the write, so a rejected value leaves the stored Name
				// unchanged.
				ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
				this.SetValue<System.String>(ObjectType.Properties.Name, value);
			}
		}

		/// <summary>
		/// Gets or sets the DESCRIPTION property
		/// </summary>
		/// <value>Property type: System.String</value>
		public System.String Description
		{
			get
			{
				return this.GetValue<System.String>(ObjectType.Properties.Description);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
				this.SetValue<System.String>(ObjectType.Properties.Description, value);
			}
		}

		/// <summary>
		/// Gets or sets the ENUM property
		/// </summary>
		/// <value>Property type: System.Int32</value>
		public System.Int32 Enum
		{
			get
			{
				return this.GetValue<System.Int32>(ObjectType.Properties.Enum);
			}
			set
			{
				// Enum is the key the typed indexer in ReportingFolderTypes resolves through
				// ExtenderEReportingFolderType.
				ValidatePropertyValue(ObjectType.Properties.Enum, value, "Enum");
				this.SetValue<System.Int32>(ObjectType.Properties.Enum, value);
			}
		}

		/// <summary>
		/// This method is used internally by the instance.
		/// </summary>
		/// <param name="data"></param>
		internal override void InitializeDefaultValues(ArrayList data)
		{
			// Only Name and Enum get defaults, an empty string and 0, so a new object never reads
			// a null Name; Description is left unset.
			data[ObjectType.Properties.Name.Index] = string.Empty;
			data[ObjectType.Properties.Enum.Index] = 0;
		}

		/// <summary>
		/// Static access to the object descriptor
		/// </summary>
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ReportingFolderType ObjectType = ObjectDescriptors.ReportingFolderType;
	}
}
