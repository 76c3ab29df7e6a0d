/*
 * Holds one reporting joined user row for a bulk operation. It maps three ObjectId properties onto
 * Data slots by the ReportingJoinedUser descriptor's ordinal indexes.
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

    public sealed class ReportingJoinedUserBulkData : BulkDataBase
	{
	    /// <summary>
	    /// Passes 4 with the parent index and getter to the base; rows are built by
	    /// ReportingJoinedUserBulk.AddData.
	    /// </summary>
	    internal ReportingJoinedUserBulkData(int parentIndex, Func<ObjectId> parentGetter)
		    : base(4, parentIndex, parentGetter)
	    {
	    }

        public ObjectId ReportingID
        {
            // The getter converts the raw slot through DataConversion.ToObjectId; the setter
            // stores the value unconverted, and the two properties below do the same.
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingJoinedUser.Properties.IDReporting.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingJoinedUser.Properties.IDReporting.OrdinalIndex] = value; }
        }
        public ObjectId IDOriginalUserID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingJoinedUser.Properties.IDOriginalUser.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingJoinedUser.Properties.IDOriginalUser.OrdinalIndex] = value; }
        }
        public ObjectId IDMappedUserID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingJoinedUser.Properties.IDMappedUser.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingJoinedUser.Properties.IDMappedUser.OrdinalIndex] = value; }
        }

	    internal override ObjectDescriptor ObjectType
	    {
		    get { return ObjectDescriptors.ReportingJoinedUser; }
	    }

        /// <summary>
        /// Nothing is defaulted and no children are prepared, so this row contributes only its own
        /// slots.
        /// </summary>
        protected override void InitializeDefaultValues()
	    {
	    }

        protected override void PrepareChildData(List<TypedObjectData> dataList)
	    {
	    }
	}
}
