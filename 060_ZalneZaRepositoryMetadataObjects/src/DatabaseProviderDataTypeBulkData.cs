/*
 * Holds the values of one Database Provider Data Type record for bulk creation in the Data slot
 * array inherited from BulkDataBase. Each property addresses its slot through its descriptor's
 * OrdinalIndex. The provider id goes through DataConversion.ToObjectId on read, while the string
 * and int properties cast the slot directly. Defaults are set by position in
 * InitializeDefaultValues, and PrepareChildData adds no child records.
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
	// This is the class used for bulk creation of Database Provider Data Type objects.
	public sealed class DatabaseProviderDataTypeBulkData : BulkDataBase
	{
		/// <summary>
		/// The count of 8 is handed to the base together with the parent index and getter;
		/// InitializeDefaultValues writes positions up to 7.
		/// </summary>
		internal DatabaseProviderDataTypeBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(8, parentIndex, parentGetter)
		{
		}

		public ObjectId IDDatabaseProvider
		{
			get
			{
				return DataConversion.ToObjectId(base.Data[ObjectDescriptors.DatabaseProviderDataType.Properties.IDDatabaseProvider.OrdinalIndex]);
			}

			set
			{
				base.Data[ObjectDescriptors.DatabaseProviderDataType.Properties.IDDatabaseProvider.OrdinalIndex] = value;
			}
		}

		public string Name
		{
			get
			{
				return (string)base.Data[ObjectDescriptors.DatabaseProviderDataType.Properties.Name.OrdinalIndex];
			}

			set
			{
				base.Data[ObjectDescriptors.DatabaseProviderDataType.Properties.Name.OrdinalIndex] = value;
			}
		}

		public string Description
		{
			get
			{
				return (string)base.Data[ObjectDescriptors.DatabaseProviderDataType.Properties.Description.OrdinalIndex];
			}

			set
			{
				base.Data[ObjectDescriptors.DatabaseProviderDataType.Properties.Description.OrdinalIndex] = value;
			}
		}

		public string NativeTypeName
		{
			get
			{
				return (string)base.Data[ObjectDescriptors.DatabaseProviderDataType.Properties.NativeTypeName.OrdinalIndex];
			}

			set
			{
				base.Data[ObjectDescriptors.DatabaseProviderDataType.Properties.NativeTypeName.OrdinalIndex] = value;
			}
		}

		public int DefaultWidth
		{
			get
			{
				// The int cast unboxes the slot, so the slot must hold an int; a null or a value
				// of another type throws.
				return (int)base.Data[ObjectDescriptors.DatabaseProviderDataType.Properties.DefaultWidth.OrdinalIndex];
			}

			set
			{
				base.Data[ObjectDescriptors.DatabaseProviderDataType.Properties.DefaultWidth.OrdinalIndex] = value;
			}
		}

		public int DefaultPrecision
		{
			get
			{
				return (int)base.Data[ObjectDescriptors.DatabaseProviderDataType.Properties.DefaultPrecision.OrdinalIndex];
			}

			set
			{
				base.Data[ObjectDescriptors.DatabaseProviderDataType.Properties.DefaultPrecision.OrdinalIndex] = value;
			}
		}

		public string SQLDefinition
		{
			get
			{
				// A string slot left unset reads back as null, since casting null to string
				// succeeds.
				return (string)base.Data[ObjectDescriptors.DatabaseProviderDataType.Properties.SQLDefinition.OrdinalIndex];
			}

			set
			{
				base.Data[ObjectDescriptors.DatabaseProviderDataType.Properties.SQLDefinition.OrdinalIndex] = value;
			}
		}

		internal override ObjectDescriptor ObjectType => ObjectDescriptors.DatabaseProviderDataType;

		protected override void InitializeDefaultValues()
		{
			// These are raw positions, not OrdinalIndex lookups, so they must track the descriptor
			// layout: slots 5 and 6 start at 0 and the other listed slots start as empty strings.
			base.Data[2] = string.Empty;
			base.Data[4] = string.Empty;
			base.Data[5] = 0;
			base.Data[6] = 0;
			base.Data[7] = string.Empty;
		}

		protected override void PrepareChildData(List<TypedObjectData> dataList)
		{
		}
	}

}
