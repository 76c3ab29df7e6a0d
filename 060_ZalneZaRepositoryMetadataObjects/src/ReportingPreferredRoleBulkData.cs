/*
 * Holds one reporting preferred role row for a bulk operation, storing three ids in Data slots
 * found by the ReportingPreferredRole descriptor's ordinals.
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

    public sealed class ReportingPreferredRoleBulkData : BulkDataBase
	{
	    /// <summary>
	    /// Passes 4 with the parent index and getter to the base;
	    /// ReportingPreferredRoleBulk.AddData creates these rows.
	    /// </summary>
	    internal ReportingPreferredRoleBulkData(int parentIndex, Func<ObjectId> parentGetter)
		    : base(4, parentIndex, parentGetter)
	    {
	    }

        public ObjectId ReportingID
        {
            // ReportingID reads and writes the IDProjectOrModel slot, converting on read with
            // DataConversion.ToObjectId and storing the value unconverted on write.
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingPreferredRole.Properties.IDProjectOrModel.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingPreferredRole.Properties.IDProjectOrModel.OrdinalIndex] = value; }
        }
        public ObjectId AuthorizationObjectID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingPreferredRole.Properties.IDAuthorizationObject.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingPreferredRole.Properties.IDAuthorizationObject.OrdinalIndex] = value; }
        }
        public ObjectId ReportingRoleID
        {
            // ReportingRoleID is backed by the IDRole slot.
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingPreferredRole.Properties.IDRole.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingPreferredRole.Properties.IDRole.OrdinalIndex] = value; }
        }

	    internal override ObjectDescriptor ObjectType
	    {
		    get { return ObjectDescriptors.ReportingPreferredRole; }
	    }

	    /// <summary>
	    /// No defaults are written and no child data is prepared for this row.
	    /// </summary>
	    protected override void InitializeDefaultValues()
	    {
	    }

        protected override void PrepareChildData(List<TypedObjectData> dataList)
	    {
	    }
	}
}
