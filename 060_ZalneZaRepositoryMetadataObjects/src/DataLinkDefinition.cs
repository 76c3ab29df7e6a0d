/*
 * Represents a data link definition whose values live in inherited raw data and are accessed
 * through GetValue and SetValue, keyed by the DataLinkDefinition descriptor properties. Public
 * setters validate before calling SetValue. The master reference is stored as an id and resolved
 * on each read through DataLinkDefinitions.GetOrSelect. The object takes no child objects: its
 * child hooks are empty or return false, and updates write only its own data.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
	// Represents the data link definition.
	public class DataLinkDefinition : DataObjectBase
	{
		// Reference to the object structure providing access to object info and its properties.
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.DataLinkDefinition ObjectType = ObjectDescriptors.DataLinkDefinition;

		protected internal DataLinkDefinition()
		{
		}

		// Provides object type independent name that identifies data object.
		public override string IdentificationName
		{
			// The name doubles as the identification name, and MakeNameUnique below returns true.
			get { return GetValue<string>(DataLinkDefinition.ObjectType.Properties.Name); }
		}

		public override ObjectDescriptor GetObjectType()
		{
			return DataLinkDefinition.ObjectType;
		}

		internal override int InitialCapacity
		{
			get { return 5; }
		}

		internal override int InitialLazyCapacity
		{
			get { return 1; }
		}

		protected override bool MakeNameUnique
		{
			get { return true; }
		}

		internal override void Cleanup()
		{
			// Invalidate raw data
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
			// The packet is only unwrapped; no child collection is updated.
			notification.ObjectTypePacket.Unwrap();
		}

		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
		}

		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			ObjectDescriptor childObjectType = dataObject.GetObjectType();

			// Every child is refused: the method returns false whatever object is passed.
			return false;
		}

		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			// Only valid objects that are checked out or new are written, and all others count as
			// success; false comes back only when UpdateData fails. The recursive flag is not
			// read.
			if (IsValid && (IsCheckedout || IsNew))
			{
				if (UpdateData(throwException, immediateCheckin) == false)
				{
					return false;
				}
			}

			return true;
		}

		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			if (parentObject == null)
			{
				// Object being added to collection inside repository, its not used anywhere else yet
				return true;
			}

			// Any non-null parent object yields false.
			return false;
		}

		internal override void OnObjectParentChanged(UserDescriptor user)
		{
		}

		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
		}

		// Provides access to history record.
		public DataLinkDefinitionHistories History
		{
			// Each access asks the factory for a history collection bound to this object.
			get { return this.Repository.Factory.CreateDataLinkDefinitionHistories(this.Repository, this); }
		}

		// Gets or sets the name.
		public string Name
		{
			get
			{
				return GetValue<string>(DataLinkDefinition.ObjectType.Properties.Name);
			}
			set
			{
				ValidatePropertyValue(DataLinkDefinition.ObjectType.Properties.Name, value, "Name");

				SetValue(DataLinkDefinition.ObjectType.Properties.Name, value);
			}
		}

		// Gets or sets the description.
		public string Description
		{
			get
			{
				return GetValue<string>(DataLinkDefinition.ObjectType.Properties.Description);
			}
			set
			{
				ValidatePropertyValue(DataLinkDefinition.ObjectType.Properties.Description, value, "Description");

				SetValue(DataLinkDefinition.ObjectType.Properties.Description, value);
			}
		}

		// Gets or sets the version.
		public string Version
		{
			get
			{
				return GetValue<string>(DataLinkDefinition.ObjectType.Properties.Version);
			}
			set
			{
				ValidatePropertyValue(DataLinkDefinition.ObjectType.Properties.Version, value, "Version");

				SetValue(DataLinkDefinition.ObjectType.Properties.Version, value);
			}
		}

		// Gets or sets the master data link definition ID.
		public ObjectId MasterDataLinkDefinitionID
		{
			get { return GetValue<ObjectId>(DataLinkDefinition.ObjectType.Properties.IDMasterDataLinkDefinition); }
			// The internal setter stores the id without the validation that the object setter
			// performs.
			internal set { SetValue(DataLinkDefinition.ObjectType.Properties.IDMasterDataLinkDefinition, value); }
		}


		public DataLinkDefinition MasterDataLinkDefinition
		{
			// The stored id is resolved again on every read, so no object reference is held here.
			get { return DataLinkDefinitions.GetOrSelect(this.Repository, GetValue<ObjectId>(DataLinkDefinition.ObjectType.Properties.IDMasterDataLinkDefinition)); }
			set
			{
				ValidateObjectPropertyValue(DataLinkDefinition.ObjectType.Properties.IDMasterDataLinkDefinition, value, "MasterDataLinkDefinition");

				// Assigning null clears the reference: a null id is stored once validation has
				// passed.
				ObjectId idValue = (value != null) ? value.Id : null;
				SetValue(DataLinkDefinition.ObjectType.Properties.IDMasterDataLinkDefinition, idValue);
			}
		}

		// Gets or sets the data link definition.
		public byte[] Definition
		{
			get
			{
				return GetValue<byte[]>(DataLinkDefinition.ObjectType.Properties.Definition);
			}
			set
			{
				ValidatePropertyValue(DataLinkDefinition.ObjectType.Properties.Definition, value, "Definition");

				SetValue(DataLinkDefinition.ObjectType.Properties.Definition, value);
			}
		}

		internal override void InitializeDefaultValues(System.Collections.ArrayList data)
		{
			// Name and Version start as empty strings; Description, Definition and the master id
			// are not set here.
			data[ObjectDescriptors.DataLinkDefinition.Properties.Name.Index] = string.Empty;
			data[ObjectDescriptors.DataLinkDefinition.Properties.Version.Index] = string.Empty;
		}
	}
}
