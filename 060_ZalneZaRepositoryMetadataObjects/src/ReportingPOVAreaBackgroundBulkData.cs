/*
 * Holds one reporting POV area background row for a bulk operation: an owning reporting id, a
 * name, a description and a byte array. Each value sits in a Data slot found by the
 * ReportingPOVAreaBackground descriptor's ordinal index.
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

    public sealed class ReportingPOVAreaBackgroundBulkData : BulkDataBase
	{
	    /// <summary>
	    /// Passes 5 with the parent index and getter to the base; instances come from
	    /// ReportingPOVAreaBackgroundBulk.AddData.
	    /// </summary>
	    internal ReportingPOVAreaBackgroundBulkData(int parentIndex, Func<ObjectId> parentGetter)
		    : base(5, parentIndex, parentGetter)
	    {
	    }

        public ObjectId IDReporting
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingPOVAreaBackground.Properties.IDReporting.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingPOVAreaBackground.Properties.IDReporting.OrdinalIndex] = value; }
        }
        public string Name
        {
            get { return (string)Data[ObjectDescriptors.ReportingPOVAreaBackground.Properties.Name.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingPOVAreaBackground.Properties.Name.OrdinalIndex] = value; }
        }
        public string Description
        {
            get { return (string)Data[ObjectDescriptors.ReportingPOVAreaBackground.Properties.Description.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingPOVAreaBackground.Properties.Description.OrdinalIndex] = value; }
        }
        public byte[] Stream
        {
            // A direct cast of the stored object, so the caller gets that same array reference,
            // and gets null when the slot holds null.
            get { return (byte[])Data[ObjectDescriptors.ReportingPOVAreaBackground.Properties.Stream.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingPOVAreaBackground.Properties.Stream.OrdinalIndex] = value; }
        }

	    internal override ObjectDescriptor ObjectType
	    {
		    get { return ObjectDescriptors.ReportingPOVAreaBackground; }
	    }

        /// <summary>
        /// Slot 2 is addressed by a literal index rather than a descriptor ordinal, so it must be
        /// kept in step with the descriptor. That slot starts as an empty string instead of null.
        /// </summary>
        protected override void InitializeDefaultValues()
	    {
            Data[2] = string.Empty;
	    }

        protected override void PrepareChildData(List<TypedObjectData> dataList)
	    {
	    }
	}
}
