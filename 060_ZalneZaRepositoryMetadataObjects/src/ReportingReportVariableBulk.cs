/*
 * Builds report variable rows, and the variable rows nested under them, for bulk execution.
 * ReportingReportVariableBulk.AddData appends ReportingReportVariableBulkData entries that share
 * its parent index and id getter. Each entry stores its fields in Data slots found through the
 * ReportingReportVariable descriptor's ordinals. An entry can own a
 * ReportingReportVariableVarBulk, which is created on first access and bound to the entry's own Id
 * through a getter. When PrepareChildData runs, it forwards the list to that child collection only
 * if the collection was ever created.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Repository.Common.Metadata;
using static ZalneZa.Repository.Common.Metadata.ObjectDescriptors;
using ZalneZa.Repository.Contracts.DataContracts;

using ZalneZa.Common;
using ZalneZa.Common.Database.Common;

using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents bulk collection for model variable within a report.
    /// </summary>
    public sealed class ReportingReportVariableBulk : BulkCollection
    {
        internal ReportingReportVariableBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter) { }
        
        /// <summary>
        /// Appends a new data entry composed by this model variable
        /// </summary>
        public ReportingReportVariableBulkData AddData()
        {
            // Each call builds a new entry with this collection's parent wiring.
            var entry = new ReportingReportVariableBulkData(ParentIndex, ParentGetter);
            // The entry is appended before it is returned, so the caller fills in an entry that is
            // already part of the collection.
            Append(entry);

            return entry;
        }
    }

    /// <summary>
    /// Represents bulk data containing information about this model variable object.
    /// </summary>
    public sealed class ReportingReportVariableBulkData : BulkDataBase
    {
        /// <summary>
        /// Stays null until the ReportingReportVariableVarBulk property is first read.
        /// PrepareChildData relies on that null to skip children nobody asked for.
        /// </summary>
        private ReportingReportVariableVarBulk _bulkReportingReportVariableVar;
        /// <summary>
        /// 8 goes to the base, one more than the highest literal slot, 7, that
        /// InitializeDefaultValues writes.
        /// </summary>
        internal ReportingReportVariableBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(8, parentIndex, parentGetter) { }

        /// <summary>
        /// Gets proxy object ID descriptor
        /// </summary>
        public ObjectId IDReportingReport {
            get { return DataConversion.ToObjectId(Data[ReportingReportVariable.ObjectType.Properties.IDReportingReport.OrdinalIndex]); }
            set { Data[ReportingReportVariable.ObjectType.Properties.IDReportingReport.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Gets proxy object Name descriptor
        /// </summary>
        public String Name {
            // A plain (String) cast, so a null slot returns null, while a non-string value throws
            // InvalidCastException.
            get { return (String)Data[ReportingReportVariable.ObjectType.Properties.Name.OrdinalIndex]; }
            set { Data[ReportingReportVariable.ObjectType.Properties.Name.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Gets proxy object Description descriptor
        /// </summary>
        public String Description {
            get { return (String)Data[ReportingReportVariable.ObjectType.Properties.Description.OrdinalIndex]; }
            set { Data[ReportingReportVariable.ObjectType.Properties.Description.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Gets proxy object Persistency descriptor
        /// </summary>
        public Int32 Persistency {
            // The (Int32) unbox needs a boxed int in the slot. A null, or a boxed long or short,
            // throws.
            get { return (Int32)Data[ReportingReportVariable.ObjectType.Properties.Persistency.OrdinalIndex]; }
            set { Data[ReportingReportVariable.ObjectType.Properties.Persistency.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Gets proxy object ID descriptor
        /// </summary>
        public ObjectId ProjectContentID {
            get { return DataConversion.ToObjectId(Data[ReportingReportVariable.ObjectType.Properties.IDProjectContent.OrdinalIndex]); }
            set { Data[ReportingReportVariable.ObjectType.Properties.IDProjectContent.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets proxy object ProjectContentState descriptor
        /// </summary>
        public ProjectContentState ProjectContentState {
            // The setter stores an int, and the getter unboxes it straight to ProjectContentState,
            // which works while the enum's underlying type is int.
            get { return (ProjectContentState)Data[ReportingReportVariable.ObjectType.Properties.ProjectContentState.OrdinalIndex]; }
            set { Data[ReportingReportVariable.ObjectType.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
        }
        /// <summary>
        /// Gets proxy object IsProjectContentProtec descriptor
        /// </summary>
        public Boolean IsProjectContentProtected {
            // A direct bool unbox, so a null slot throws NullReferenceException.
            get { return (Boolean)Data[ReportingReportVariable.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { Data[ReportingReportVariable.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }

        internal override ObjectDescriptor ObjectType { get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingReportVariable; } }

        #region Override Members

        /// <summary>
        /// Seeds literal slots 2, 4, 6 and 7 with an empty string, int 0, int 0 and false. These
        /// indices bypass the descriptor ordinals, so they must keep matching the ordinals of the
        /// fields they default. Slots not listed stay as the base leaves them.
        /// </summary>
        protected override void InitializeDefaultValues() {
            Data[2] = String.Empty;
            Data[4] = 0;
            Data[6] = 0;
            Data[7] = false;
        }
        protected override void PrepareChildData(List<TypedObjectData> dataList) {
            // If no code ever read ReportingReportVariableVarBulk, the field is still null and no
            // child variable rows are added.
            if (_bulkReportingReportVariableVar != null) _bulkReportingReportVariableVar.PrepareBulkExecution(dataList); 
        }
        
        #endregion
        
        /// <summary>
        /// Gets bulk child collection object
        /// </summary>
        public ReportingReportVariableVarBulk ReportingReportVariableVarBulk {
          // The child collection is created once and cached. It gets parent index 1 and a lambda
          // that reads this entry's Id each time it runs, not when the collection is built, so
          // children see the Id as it stands when the getter is called.
          get { return _bulkReportingReportVariableVar ?? (_bulkReportingReportVariableVar = new ReportingReportVariableVarBulk(1, () => Id)); }
        }
    }
}
