/*
 * Holds one reporting POV row for a bulk operation and owns a lazily created collection of its POV
 * setting rows. Properties map onto Data slots through the ReportingPOV descriptor's ordinals.
 * When the base asks for child data, the setting collection adds its rows to the same list, but
 * only if it was ever accessed.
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

    public sealed class ReportingPOVBulkData : BulkDataBase
	{
	    /// <summary>
	    /// Passes 6 with the parent index and getter to the base; ReportingPOVBulk.AddData creates
	    /// these rows.
	    /// </summary>
	    internal ReportingPOVBulkData(int parentIndex, Func<ObjectId> parentGetter)
		    : base(6, parentIndex, parentGetter)
	    {
	    }
        

        public ObjectId ProjectSharedStringID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingPOV.Properties.IDProjectSharedString.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingPOV.Properties.IDProjectSharedString.OrdinalIndex] = value; }
        }
        public string Name
        {
            get { return (string)Data[ObjectDescriptors.ReportingPOV.Properties.Name.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingPOV.Properties.Name.OrdinalIndex] = value; }
        }
        public string Description
        {
            get { return (string)Data[ObjectDescriptors.ReportingPOV.Properties.Description.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingPOV.Properties.Description.OrdinalIndex] = value; }
        }
        public ObjectId IDReportingFolder
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingPOV.Properties.IDReportingFolder.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingPOV.Properties.IDReportingFolder.OrdinalIndex] = value; }
        }
        public double ChildOrder
        {
            // Unboxing requires the slot to hold a boxed double: null throws
            // NullReferenceException, and any other type throws InvalidCastException.
            get { return (double)Data[ObjectDescriptors.ReportingPOV.Properties.ChildOrder.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingPOV.Properties.ChildOrder.OrdinalIndex] = value; }
        }

	    internal override ObjectDescriptor ObjectType
	    {
		    get { return ObjectDescriptors.ReportingPOV; }
	    }

	    protected override void InitializeDefaultValues()
	    {
		    // Uses a literal slot index, not a descriptor ordinal, and stores 0.0 as a double so
		    // that a later double unboxing of that slot succeeds.
		    Data[5] = 0.0;
	    }
        
#region Child Bulks

	    private ReportingPOVSettingBulk _bulkReportingPOVSetting;
	    public ReportingPOVSettingBulk ReportingPOVSettingBulk
	    {
		    get
		    {
			    // Created on first access with parent index 3. The lambda reads this row's Id each
			    // time it is invoked, so the children see the id as it is at that moment, not at
			    // creation.
			    return _bulkReportingPOVSetting ?? (_bulkReportingPOVSetting = new ReportingPOVSettingBulk(3, () =>
			    {
			        return Id;
			    }));
		    }
	    }

        protected override void PrepareChildData(List<TypedObjectData> dataList)
	    {
		    // Skipped when the settings collection was never accessed, so a POV with no settings
		    // contributes no child data.
		    if (_bulkReportingPOVSetting != null)
		    {
			    _bulkReportingPOVSetting.PrepareBulkExecution(dataList);
		    }
	    }

#endregion
	}
}
