/*
 * Holds the values of one Database Provider Type record for bulk creation in the Data slot array
 * inherited from BulkDataBase. Each property addresses its slot through its descriptor's
 * OrdinalIndex. Id properties convert on read with DataConversion.ToObjectId, strings and the bool
 * cast directly, and ProjectContentState is stored as an int. InitializeDefaultValues fills four
 * positions, and PrepareChildData adds no child records.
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
	// This is the class used for bulk creation of Database Provider Type objects.
	public sealed class DatabaseProviderTypeBulkData : BulkDataBase
	{
		/// <summary>
		/// The count passed to the base is 10 here, against 8 for the other bulk data types shown,
		/// and InitializeDefaultValues writes positions up to 9.
		/// </summary>
		internal DatabaseProviderTypeBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(10, parentIndex, parentGetter)
		{
		}

		public ObjectId IDProject
		{
			get
			{
				return DataConversion.ToObjectId(base.Data[ObjectDescriptors.DatabaseProviderType.Properties.IDProject.OrdinalIndex]);
			}

			set
			{
				base.Data[ObjectDescriptors.DatabaseProviderType.Properties.IDProject.OrdinalIndex] = value;
			}
		}

		public ObjectId DatabaseProviderID
		{
			get
			{
				return DataConversion.ToObjectId(base.Data[ObjectDescriptors.DatabaseProviderType.Properties.IDDatabaseProvider.OrdinalIndex]);
			}

			set
			{
				base.Data[ObjectDescriptors.DatabaseProviderType.Properties.IDDatabaseProvider.OrdinalIndex] = value;
			}
		}

		public string Name
		{
			get
			{
				return (string)base.Data[ObjectDescriptors.DatabaseProviderType.Properties.Name.OrdinalIndex];
			}

			set
			{
				base.Data[ObjectDescriptors.DatabaseProviderType.Properties.Name.OrdinalIndex] = value;
			}
		}

		public string Caption
		{
			get
			{
				return (string)base.Data[ObjectDescriptors.DatabaseProviderType.Properties.Caption.OrdinalIndex];
			}

			set
			{
				base.Data[ObjectDescriptors.DatabaseProviderType.Properties.Caption.OrdinalIndex] = value;
			}
		}

		public string Description
		{
			get
			{
				return (string)base.Data[ObjectDescriptors.DatabaseProviderType.Properties.Description.OrdinalIndex];
			}

			set
			{
				base.Data[ObjectDescriptors.DatabaseProviderType.Properties.Description.OrdinalIndex] = value;
			}
		}

		public string TestQuery
		{
			get
			{
				return (string)base.Data[ObjectDescriptors.DatabaseProviderType.Properties.TestQuery.OrdinalIndex];
			}

			set
			{
				base.Data[ObjectDescriptors.DatabaseProviderType.Properties.TestQuery.OrdinalIndex] = value;
			}
		}

		public ObjectId ProjectContentID
		{
			get
			{
				return DataConversion.ToObjectId(base.Data[ObjectDescriptors.DatabaseProviderType.Properties.IDProjectContent.OrdinalIndex]);
			}

			set
			{
				base.Data[ObjectDescriptors.DatabaseProviderType.Properties.IDProjectContent.OrdinalIndex] = value;
			}
		}

		public ProjectContentState ProjectContentState
		{
			get
			{
				// The getter unboxes the stored int and casts it to the enum, so any int comes
				// back as a ProjectContentState even if no member has that value; the setter
				// stores the enum as an int.
				return (ProjectContentState)((int)base.Data[ObjectDescriptors.DatabaseProviderType.Properties.ProjectContentState.OrdinalIndex]);
			}

			set
			{
				base.Data[ObjectDescriptors.DatabaseProviderType.Properties.ProjectContentState.OrdinalIndex] = (int)value;
			}
		}

		public bool IsProjectContentProtected
		{
			get
			{
				// Unboxing a null slot to bool throws, so the slot needs a value before this is
				// read.
				return (bool)base.Data[ObjectDescriptors.DatabaseProviderType.Properties.IsProjectContentProtected.OrdinalIndex];
			}

			set
			{
				base.Data[ObjectDescriptors.DatabaseProviderType.Properties.IsProjectContentProtected.OrdinalIndex] = value;
			}
		}

		internal override ObjectDescriptor ObjectType => ObjectDescriptors.DatabaseProviderType;

		protected override void InitializeDefaultValues()
		{
			// Defaults use raw positions: 3 and 4 become empty strings, 8 becomes 0 and 9 becomes
			// false. These numbers must be updated by hand if the descriptor ordering changes.
			base.Data[3] = string.Empty;
			base.Data[4] = string.Empty;
			base.Data[8] = 0;
			base.Data[9] = false;
		}

		protected override void PrepareChildData(List<TypedObjectData> dataList)
		{
		}
	}
}
