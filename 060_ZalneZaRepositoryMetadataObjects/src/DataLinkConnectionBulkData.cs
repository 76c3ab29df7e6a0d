/*
 * Holds the values of one DataLinkConnection for bulk creation in the Data slot array inherited
 * from BulkDataBase. Each property reads and writes the slot named by the OrdinalIndex of its
 * ObjectDescriptors property. DataLinkConnectionBulk creates these through AddData and appends
 * them, passing on its parent index and parent getter. The constructor also hands the base a count
 * of 8. InitializeDefaultValues and PrepareChildData are the base's hooks for defaults and child
 * records, and this type adds no child records.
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
	// This is the class used for bulk creation of DataLinkConnection objects.
	public sealed class DataLinkConnectionBulkData : BulkDataBase
	{
		internal DataLinkConnectionBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(8, parentIndex, parentGetter)
		{
		}

		public ObjectId DataLinkModelID
		{
			get
			{
				// The slot may hold whatever value was stored, so the getter goes through
				// DataConversion.ToObjectId instead of a plain cast, unlike the string properties
				// below.
				return DataConversion.ToObjectId(base.Data[ObjectDescriptors.DataLinkConnection.Properties.IDDataLinkModel.OrdinalIndex]);
			}

			set
			{
				base.Data[ObjectDescriptors.DataLinkConnection.Properties.IDDataLinkModel.OrdinalIndex] = value;
			}
		}

		public ObjectId DataLinkDefinitionID
		{
			get
			{
				return DataConversion.ToObjectId(base.Data[ObjectDescriptors.DataLinkConnection.Properties.IDDataLinkDefinition.OrdinalIndex]);
			}

			set
			{
				base.Data[ObjectDescriptors.DataLinkConnection.Properties.IDDataLinkDefinition.OrdinalIndex] = value;
			}
		}

		public string ConnectionString
		{
			get
			{
				return (string)base.Data[ObjectDescriptors.DataLinkConnection.Properties.ConnectionString.OrdinalIndex];
			}

			set
			{
				base.Data[ObjectDescriptors.DataLinkConnection.Properties.ConnectionString.OrdinalIndex] = value;
			}
		}

		public string DataSource
		{
			get
			{
				return (string)base.Data[ObjectDescriptors.DataLinkConnection.Properties.DataSource.OrdinalIndex];
			}

			set
			{
				base.Data[ObjectDescriptors.DataLinkConnection.Properties.DataSource.OrdinalIndex] = value;
			}
		}

		public ObjectId ProjectContentID
		{
			get
			{
				return DataConversion.ToObjectId(base.Data[ObjectDescriptors.DataLinkConnection.Properties.IDProjectContent.OrdinalIndex]);
			}

			set
			{
				base.Data[ObjectDescriptors.DataLinkConnection.Properties.IDProjectContent.OrdinalIndex] = value;
			}
		}

		public ProjectContentState ProjectContentState
		{
			get
			{
				// The enum is stored as an int, so the setter casts to int and the getter unboxes
				// with an int cast before converting; a null slot would throw on unboxing.
				return (ProjectContentState)((int)base.Data[ObjectDescriptors.DataLinkConnection.Properties.ProjectContentState.OrdinalIndex]);
			}

			set
			{
				base.Data[ObjectDescriptors.DataLinkConnection.Properties.ProjectContentState.OrdinalIndex] = (int)value;
			}
		}

		public bool IsProjectContentProtected
		{
			get
			{
				return (bool)base.Data[ObjectDescriptors.DataLinkConnection.Properties.IsProjectContentProtected.OrdinalIndex];
			}

			set
			{
				base.Data[ObjectDescriptors.DataLinkConnection.Properties.IsProjectContentProtected.OrdinalIndex] = value;
			}
		}

		internal override ObjectDescriptor ObjectType => ObjectDescriptors.DataLinkConnection;

		protected override void InitializeDefaultValues()
		{
			// Defaults are written by raw position, not through OrdinalIndex, so these numbers
			// must be kept in line with the descriptor layout if it changes.
			base.Data[6] = 0;
			base.Data[7] = false;
		}

		protected override void PrepareChildData(List<TypedObjectData> dataList)
		{
		}
	}
}
