/*
 * Holds one reporting POV layout row for a bulk operation and owns a lazily created collection of
 * layout media rows. Properties map to Data slots by the ReportingPOVLayout descriptor's ordinals.
 * PrepareChildData passes dataList on to the media collection only when that collection exists.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	using System;
	using System.Collections.Generic;
	using ZalneZa.Common;
	using ZalneZa.Common.Database.Common;
    using ZalneZa.Repository.Common.Metadata;
    using Bulk;
    using ObjectDescriptors = ZalneZa.Repository.Common.Metadata.ObjectDescriptors;
    
    using ZalneZa.Repository.Contracts.DataContracts;

    public sealed class ReportingPOVLayoutBulkData : BulkDataBase
	{
	    /// <summary>
	    /// Passes 5 with the parent index and getter to the base; ReportingPOVLayoutBulk.AddData
	    /// creates instances.
	    /// </summary>
	    internal ReportingPOVLayoutBulkData(int parentIndex, Func<ObjectId> parentGetter)
		    : base(5, parentIndex, parentGetter)
	    {
	    }
        
        public string Name
        {
            get { return (string)Data[ObjectDescriptors.ReportingPOVLayout.Properties.Name.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingPOVLayout.Properties.Name.OrdinalIndex] = value; }
        }
        public string Description
        {
            get { return (string)Data[ObjectDescriptors.ReportingPOVLayout.Properties.Description.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingPOVLayout.Properties.Description.OrdinalIndex] = value; }
        }
        public ObjectId IDReporting
        {
            // Reads convert through DataConversion.ToObjectId; writes store the ObjectId as given.
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingPOVLayout.Properties.IDReporting.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingPOVLayout.Properties.IDReporting.OrdinalIndex] = value; }
        }
        public byte[] Stream
        {
            // A direct cast of the stored object, so the caller receives the same array reference,
            // and receives null when the slot holds null.
            get { return (byte[])Data[ObjectDescriptors.ReportingPOVLayout.Properties.Stream.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingPOVLayout.Properties.Stream.OrdinalIndex] = value; }
        }

	    internal override ObjectDescriptor ObjectType
	    {
		    get { return ObjectDescriptors.ReportingPOVLayout; }
	    }

	    protected override void InitializeDefaultValues()
	    {
            // Literal slot 1 starts as an empty string instead of null; this literal must track
            // the descriptor's ordinals if they change.
            Data[1] = string.Empty;
	    }
        
#region Child Bulks

	    private ReportingPOVLayoutMediaBulk _bulkReportingPOVLayoutMedia;
	    public ReportingPOVLayoutMediaBulk ReportingPOVLayoutMediaBulk
	    {
		    get
		    {
			    // Built on first access with parent index 2. The getter lambda returns this row's
			    // Id when called, so the media rows pick up the id current at that point.
			    return _bulkReportingPOVLayoutMedia ?? (_bulkReportingPOVLayoutMedia = new ReportingPOVLayoutMediaBulk(2, () =>
			    {
			        return Id;
			    }));
		    }
	    }

        protected override void PrepareChildData(List<TypedObjectData> dataList)
	    {
		    if (_bulkReportingPOVLayoutMedia != null)
		    {
			    _bulkReportingPOVLayoutMedia.PrepareBulkExecution(dataList);
		    }
	    }

#endregion
	}
}
