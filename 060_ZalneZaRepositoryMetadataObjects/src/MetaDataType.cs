/*
 * Wraps one repository record describing a metadata type, holding Name, Description and an integer
 * Enum in slots addressed by the property descriptors of ObjectType. Each property reads through
 * GetValue, and its setter runs ValidatePropertyValue before SetValue, so validation happens
 * before any value is stored. The object stands alone: it accepts no children, has nothing to
 * invalidate and treats itself as top level only when given no parent. Saving goes through
 * PerformUpdate, which writes only valid objects that are new or checked out.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using ZalneZa.Common;
using ZalneZa.Repository;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;

using static ZalneZa.Repository.Contracts.DataContracts.ObjectDescriptorPacketExtension;

namespace ZalneZa.Repository.Metadata.Objects
{

	/// <summary>
	/// Generated class.
	/// </summary>
	public class MetaDataType : DataObjectBase
	{
		#region constructors

		/// <summary>
		/// Creates a new instance of the MetaDataType object.
		/// </summary>
		protected internal MetaDataType()
		{
		}

		#endregion constructors

		#region info

		/// <summary>
		/// Returns the name of the object.
		/// </summary>
		public override string IdentificationName
		{
			// The display name is read from the same Name slot that the Name property uses.
			get { return GetValue<string>(ObjectType.Properties.Name); }
		}

		/// <summary>
		/// Returns the ObjectDescriptor of the object.
		/// </summary>
		/// <returns>The ObjectDescriptor of the object.</returns>
		public override ObjectDescriptor GetObjectType()
		{
			return MetaDataType.ObjectType;
		}

		#endregion info

		#region public datafields

		/// <summary>
		/// The ObjectDescriptor of the MetaDataType.
		/// </summary>
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.MetaDataType ObjectType = ObjectDescriptors.MetaDataType;

		#region properties

		/// <summary>
		/// Property wrapper for Name
		/// </summary>
		public string Name
		{
			get => GetValue<string>(ObjectType.Properties.Name);
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Name, value, nameof(Name));
				SetValue(ObjectType.Properties.Name, value);
			}
		}

		/// <summary>
		/// Property wrapper for Description
		/// </summary>
		public string Description
		{
			get => GetValue<string>(ObjectType.Properties.Description);
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Description, value, nameof(Description));
				SetValue(ObjectType.Properties.Description, value);
			}
		}

		/// <summary>
		/// Property wrapper for Enum
		/// </summary>
		public int Enum
		{
			get => GetValue<int>(ObjectType.Properties.Enum);
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Enum, value, nameof(Enum));
				SetValue(ObjectType.Properties.Enum, value);
			}
		}
		#endregion properties

		#endregion public datafields

		#region object internals

		internal override int InitialCapacity
		{
			get { return 4; }
		}

		internal override void Cleanup()
		{
			// Cleanup only invalidates the raw data, because there are no child collections to
			// release.
			RawData.Invalidate();
		}

		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
		}

		#endregion object internals

		#region object bulk internal

		protected override void FreeChildUnchangedLazyProperties()
		{
		}

		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			// received when a child object was created.
			notification.ObjectTypePacket.Unwrap();
		}

		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
		}

		/// <summary>
		/// Returns false for every object passed in, so nothing is ever attached as a child of a
		/// MetaDataType.
		/// </summary>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			var objectDescriptor = dataObject.GetObjectType();
			return false;
		}

		/// <summary>
		/// Returns false only when UpdateData fails. An invalid object, or a valid one that is
		/// neither new nor checked out, is skipped and still reports true.
		/// </summary>
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					// Both flags are handed on unchanged to UpdateData.
					if(!UpdateData(throwException, immediateCheckin))
						return false;
				}
			}

			return true;
		}

		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			// this object can always be the topmost object
			if (parentObject == null)
				return true;
			// Any non-null parent is reported as not being this object's parent.
			return false;
		}

		internal override void OnObjectParentChanged(UserDescriptor user)
		{
		}

		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
		}
		#endregion object bulk internal

		internal override void InitializeDefaultValues(ArrayList data)
		{
			// New objects start with an empty Name and an Enum of 0, while Description is left as
			// it is in data.
			data[ObjectType.Properties.Name.Index] = string.Empty;
			data[ObjectType.Properties.Enum.Index] = 0;
		}
	}
}
