/*
 * Holds one reporting POV setting row for a bulk operation as typed properties over Data slots,
 * each located by the ReportingPOVSetting descriptor's ordinal index. Id values go through
 * DataConversion.ToObjectId on read, while the other values are cast directly.
 * InitializeDefaultValues gives three slots the value false. Rows are created by
 * ReportingPOVSettingBulk.AddData, and a ReportingPOVBulkData reaches them through its lazily
 * built settings collection.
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

    public sealed class ReportingPOVSettingBulkData : BulkDataBase
	{
	    /// <summary>
	    /// Passes 17 with the parent index and getter to the base; the getter is a delegate, so the
	    /// parent id is whatever it returns when invoked.
	    /// </summary>
	    internal ReportingPOVSettingBulkData(int parentIndex, Func<ObjectId> parentGetter)
		    : base(17, parentIndex, parentGetter)
	    {
	    }
        
        public string Name
        {
            get { return (string)Data[ObjectDescriptors.ReportingPOVSetting.Properties.Name.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingPOVSetting.Properties.Name.OrdinalIndex] = value; }
        }
        public ObjectId IDReportingPOV
        {
            // Reads convert the slot with DataConversion.ToObjectId; the setter stores the
            // ObjectId unconverted, as do the other id properties here.
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingPOVSetting.Properties.IDReportingPOV.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingPOVSetting.Properties.IDReportingPOV.OrdinalIndex] = value; }
        }
        public ObjectId ProjectListID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingPOVSetting.Properties.IDProjectList.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingPOVSetting.Properties.IDProjectList.OrdinalIndex] = value; }
        }
        public ObjectId ProjectVariableID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingPOVSetting.Properties.IDProjectVariable.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingPOVSetting.Properties.IDProjectVariable.OrdinalIndex] = value; }
        }
        public ObjectId ReportingPOVLayoutID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingPOVSetting.Properties.IDReportingPOVLayout.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingPOVSetting.Properties.IDReportingPOVLayout.OrdinalIndex] = value; }
        }
        public string AliasValue
        {
            get { return (string)Data[ObjectDescriptors.ReportingPOVSetting.Properties.AliasValue.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingPOVSetting.Properties.AliasValue.OrdinalIndex] = value; }
        }
        public string Value
        {
            // String properties are cast directly: a null slot reads as null, and a non-string
            // value throws InvalidCastException.
            get { return (string)Data[ObjectDescriptors.ReportingPOVSetting.Properties.Value.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingPOVSetting.Properties.Value.OrdinalIndex] = value; }
        }
        public string List
        {
            get { return (string)Data[ObjectDescriptors.ReportingPOVSetting.Properties.List.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingPOVSetting.Properties.List.OrdinalIndex] = value; }
        }
        public string ListValue
        {
            get { return (string)Data[ObjectDescriptors.ReportingPOVSetting.Properties.ListValue.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingPOVSetting.Properties.ListValue.OrdinalIndex] = value; }
        }
        public bool IsEmpty
        {
            // Unboxes to bool: a null slot throws NullReferenceException and another type throws
            // InvalidCastException, so the slot needs a bool before it is read.
            get { return (bool)Data[ObjectDescriptors.ReportingPOVSetting.Properties.IsEmpty.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingPOVSetting.Properties.IsEmpty.OrdinalIndex] = value; }
        }
        public bool IsListEmpty
        {
            get { return (bool)Data[ObjectDescriptors.ReportingPOVSetting.Properties.IsListEmpty.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingPOVSetting.Properties.IsListEmpty.OrdinalIndex] = value; }
        }
        public bool IsHidden
        {
            get { return (bool)Data[ObjectDescriptors.ReportingPOVSetting.Properties.IsHidden.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingPOVSetting.Properties.IsHidden.OrdinalIndex] = value; }
        }
        public int? FormatType
        {
            // The int? cast tolerates null, returning a null FormatType, and unboxes a stored
            // boxed int normally; a boxed value of another numeric type throws
            // InvalidCastException.
            get { return (int?)Data[ObjectDescriptors.ReportingPOVSetting.Properties.FormatType.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingPOVSetting.Properties.FormatType.OrdinalIndex] = value; }
        }
        public ObjectId ProjectNameSharedStringID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingPOVSetting.Properties.IDProjectNameSharedString.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingPOVSetting.Properties.IDProjectNameSharedString.OrdinalIndex] = value; }
        }
        public int? ListType
        {
            // Same nullable cast as FormatType: null reads as null, and a boxed int reads as its
            // value.
            get { return (int?)Data[ObjectDescriptors.ReportingPOVSetting.Properties.ListType.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingPOVSetting.Properties.ListType.OrdinalIndex] = value; }
        }

	    internal override ObjectDescriptor ObjectType
	    {
		    get { return ObjectDescriptors.ReportingPOVSetting; }
	    }

	    protected override void InitializeDefaultValues()
	    {
            // Slots 11, 12 and 13 are addressed by literal indexes and start as false rather than
            // null; these literals must match the descriptor's ordinals if those change.
            Data[11] = false;
            Data[12] = false;
            Data[13] = false;
	    }

        /// <summary>
        /// This row has no child collections, so dataList is not extended.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
	    {
	    }
	}
}
