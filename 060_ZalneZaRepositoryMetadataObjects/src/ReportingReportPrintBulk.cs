/*
 * Builds records for bulk-inserting report prints. AddData appends a record that carries the
 * collection's parent index and getter. ReportingReportPrintBulkData stores each property at the
 * descriptor's OrdinalIndex, reading Id properties through DataConversion.ToObjectId. It has no
 * defaults and no child bulks.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    using System;
    using System.Collections.Generic;

    using ZalneZa.Common;
    using ZalneZa.Common.Database.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Metadata.Objects.Bulk;

    public sealed class ReportingReportPrintBulk : BulkCollection
    {
        internal ReportingReportPrintBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

        public ReportingReportPrintBulkData AddData()
        {
            // Each call appends a new, empty record with the shared parent linkage and returns it
            // for filling.
            var data = new ReportingReportPrintBulkData(this.ParentIndex, this.ParentGetter);
            this.Append(data);
            return data;
        }
    }

    public sealed class ReportingReportPrintBulkData : BulkDataBase
    {
        internal ReportingReportPrintBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(5, parentIndex, parentGetter)
        {
        }

        #region Properties

        public ObjectId ReportingFolderPrintID
        {
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.ReportingReportPrint.Properties.IDReportingFolderPrint.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.ReportingReportPrint.Properties.IDReportingFolderPrint.OrdinalIndex] = value; }
        }

        public ObjectId ReportingReportID
        {
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.ReportingReportPrint.Properties.IDReportingReport.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.ReportingReportPrint.Properties.IDReportingReport.OrdinalIndex] = value; }
        }

        public ObjectId XMLTypeID
        {
            // The XMLTypeID name maps to the IDXMLContentDefinition slot.
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.ReportingReportPrint.Properties.IDXMLContentDefinition.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.ReportingReportPrint.Properties.IDXMLContentDefinition.OrdinalIndex] = value; }
        }

        public String XMLContent
        {
            get { return (String)this.Data[ObjectDescriptors.ReportingReportPrint.Properties.XMLContent.OrdinalIndex]; }
            set { this.Data[ObjectDescriptors.ReportingReportPrint.Properties.XMLContent.OrdinalIndex] = value; }
        }

        #endregion Properties

        #region This

        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.ReportingReportPrint; }
        }

        /// <summary>
        /// Print records get no default values, and they add no child data during bulk preparation.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            
        }

        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
            
        }

        #endregion This
    }
}
