/*
 * Holds reporting slice rows in bulk form. ReportingSliceBulk.AddData creates a row bound to the
 * collection's ParentIndex and ParentGetter, appends it and returns it for filling.
 * ReportingSliceBulkData maps each property onto a base Data slot by ReportingSlice descriptor
 * ordinal, reports that descriptor through ObjectType and owns no child collections.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using static ZalneZa.Repository.Common.Metadata.ObjectDescriptors;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
	public sealed class ReportingSliceBulk : Bulk.BulkCollection
	{
		internal ReportingSliceBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter)
		{
		}

		public ReportingSliceBulkData AddData()
		{
			var data = new ReportingSliceBulkData(ParentIndex, ParentGetter);
			Append(data);
			return data;
		}
	}

	public sealed class ReportingSliceBulkData : Bulk.BulkDataBase
	{
		/// <summary>
		/// 9 is passed to the base as the slot count; the hard-coded defaults reach slot 7, so the
		/// count must stay above it and above every property ordinal.
		/// </summary>
		internal ReportingSliceBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(9, parentIndex, parentGetter)
		{
		}

		public ObjectId IDReporting
		{
			get { return DataConversion.ToObjectId(Data[ReportingSlice.ObjectType.Properties.IDReporting.OrdinalIndex]); }
			set { Data[ReportingSlice.ObjectType.Properties.IDReporting.OrdinalIndex] = value; }
		}

		/// <summary>
		/// Goes through DataConversion.ToObjectId like the other identifiers, so the stored object
		/// is converted to ObjectId on each read.
		/// </summary>
		public ObjectId IDReportingReport
		{
			get { return DataConversion.ToObjectId(Data[ReportingSlice.ObjectType.Properties.IDReportingReport.OrdinalIndex]); }
			set { Data[ReportingSlice.ObjectType.Properties.IDReportingReport.OrdinalIndex] = value; }
		}

		public string Name
		{
			get { return (string)Data[ReportingSlice.ObjectType.Properties.Name.OrdinalIndex]; }
			set { Data[ReportingSlice.ObjectType.Properties.Name.OrdinalIndex] = value; }
		}

		public string Description
		{
			get { return (string)Data[ReportingSlice.ObjectType.Properties.Description.OrdinalIndex]; }
			set { Data[ReportingSlice.ObjectType.Properties.Description.OrdinalIndex] = value; }
		}

		public ObjectId ProjectContentID
		{
			get { return DataConversion.ToObjectId(Data[ReportingSlice.ObjectType.Properties.IDProjectContent.OrdinalIndex]); }
			set { Data[ReportingSlice.ObjectType.Properties.IDProjectContent.OrdinalIndex] = value; }
		}

		public ProjectContentState ProjectContentState
		{
			// Unboxes to int before the enum cast; the setter stores (int)value, so reading back a
			// stored member returns the same member.
			get { return (ProjectContentState)(int)Data[ReportingSlice.ObjectType.Properties.ProjectContentState.OrdinalIndex]; }
			set { Data[ReportingSlice.ObjectType.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
		}

		public bool IsProjectContentProtected
		{
			get { return (bool)Data[ReportingSlice.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex]; }
			set { Data[ReportingSlice.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
		}

		public string Definition
		{
			get { return (string)Data[ReportingSlice.ObjectType.Properties.Definition.OrdinalIndex]; }
			set { Data[ReportingSlice.ObjectType.Properties.Definition.OrdinalIndex] = value; }
		}

		internal override ObjectDescriptor ObjectType
		{
			get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingSlice; }
		}

		protected override void InitializeDefaultValues()
		{
			// Slot 3 starts as an empty string, so it reads as an empty string rather than null.
			// The int 0 and false defaults let the unboxing getters work on a fresh row; their
			// literal types must match those getters exactly.
			Data[3] = string.Empty;
			Data[6] = 0;
			Data[7] = false;
		}

		/// <summary>
		/// Slice rows have no child collections, so there is nothing to forward.
		/// </summary>
		protected override void PrepareChildData(System.Collections.Generic.List<TypedObjectData> dataList)
		{
		}
	}
}
