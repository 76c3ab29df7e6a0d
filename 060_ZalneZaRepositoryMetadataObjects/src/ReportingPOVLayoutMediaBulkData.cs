/*
 * Holds one reporting POV layout media row for a bulk operation. It links a shared media id and a
 * layout id through Data slots found by the ReportingPOVLayoutMedia descriptor's ordinals.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	using System;
	using System.Collections.Generic;
	using ZalneZa.Common;
	using ZalneZa.Common.Database.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts.DataContracts;
	using Bulk;
    using ObjectDescriptors = ZalneZa.Repository.Common.Metadata.ObjectDescriptors;

    public sealed class ReportingPOVLayoutMediaBulkData : BulkDataBase
	{
	    /// <summary>
	    /// Passes 3 with the parent index and getter to the base;
	    /// ReportingPOVLayoutMediaBulk.AddData creates these rows.
	    /// </summary>
	    internal ReportingPOVLayoutMediaBulkData(int parentIndex, Func<ObjectId> parentGetter)
		    : base(3, parentIndex, parentGetter)
	    {
	    }

        public ObjectId ProjectSharedMediaID
        {
            // Stored values are converted with DataConversion.ToObjectId on read, while writes
            // store the ObjectId unconverted.
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingPOVLayoutMedia.Properties.IDProjectSharedMedia.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingPOVLayoutMedia.Properties.IDProjectSharedMedia.OrdinalIndex] = value; }
        }
        public ObjectId ReportingPOVLayoutID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingPOVLayoutMedia.Properties.IDReportingPOVLayout.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingPOVLayoutMedia.Properties.IDReportingPOVLayout.OrdinalIndex] = value; }
        }

	    internal override ObjectDescriptor ObjectType
	    {
		    get { return ObjectDescriptors.ReportingPOVLayoutMedia; }
	    }

	    /// <summary>
	    /// No defaults or child data are produced, so the row holds only what callers set.
	    /// </summary>
	    protected override void InitializeDefaultValues()
	    {
	    }

        protected override void PrepareChildData(List<TypedObjectData> dataList)
	    {
	    }
	}
}
