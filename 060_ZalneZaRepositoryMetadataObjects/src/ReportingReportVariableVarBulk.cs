/*
 * Builds the leaf rows of report variable content for bulk execution, one level below
 * ReportingReportVariableBulkData. ReportingReportVariableVarBulk.AddData appends
 * ReportingReportVariableVarBulkData entries that carry the collection's parent index and id
 * getter. When the collection comes from a variable entry, those are 1 and a getter for that
 * entry's Id. Each entry keeps a link ID, project content fields and a Content string in Data
 * slots found through the ReportingReportVariableVar descriptor's ordinals. It has no children of
 * its own.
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
    /// Represents bulk collection for variable within report variable.
    /// </summary>
    public sealed class ReportingReportVariableVarBulk : BulkCollection
    {
        internal ReportingReportVariableVarBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter) { }
        
        /// <summary>
        /// Appends a new data entry composed by this variable
        /// </summary>
        public ReportingReportVariableVarBulkData AddData()
        {
            // Each call makes a new entry and appends it, without comparing its values against
            // existing entries.
            var entry = new ReportingReportVariableVarBulkData(ParentIndex, ParentGetter);
            Append(entry);

            // The returned entry is already in the collection when the caller sets its fields.
            return entry;
        }
    }

    /// <summary>
    /// Represents bulk data containing information about this variable object.
    /// </summary>
    public sealed class ReportingReportVariableVarBulkData : BulkDataBase
    {
        /// <summary>
        /// 7 is passed to the base. The literal defaults below reach slot 5.
        /// </summary>
        internal ReportingReportVariableVarBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(7, parentIndex, parentGetter) { }

        /// <summary>
        /// Gets proxy object ID descriptor
        /// </summary>
        public ObjectId ReportingReportVariableID {
            // Reads turn the raw slot into an ObjectId through DataConversion.ToObjectId. The
            // setter stores the ObjectId unchanged.
            get { return DataConversion.ToObjectId(Data[ReportingReportVariableVar.ObjectType.Properties.IDReportingReportVariable.OrdinalIndex]); }
            set { Data[ReportingReportVariableVar.ObjectType.Properties.IDReportingReportVariable.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Gets proxy object ID descriptor
        /// </summary>
        public ObjectId ProjectContentID {
            // Stored under the descriptor's IDProjectContent ordinal and converted the same way as
            // the other IDs.
            get { return DataConversion.ToObjectId(Data[ReportingReportVariableVar.ObjectType.Properties.IDProjectContent.OrdinalIndex]); }
            set { Data[ReportingReportVariableVar.ObjectType.Properties.IDProjectContent.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets proxy object ProjectContentState descriptor
        /// </summary>
        public ProjectContentState ProjectContentState {
            // An int goes in and an enum comes out: the getter unboxes the stored int directly to
            // ProjectContentState.
            get { return (ProjectContentState)Data[ReportingReportVariableVar.ObjectType.Properties.ProjectContentState.OrdinalIndex]; }
            set { Data[ReportingReportVariableVar.ObjectType.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
        }
        /// <summary>
        /// Gets proxy object IsProjectContentProtec descriptor
        /// </summary>
        public Boolean IsProjectContentProtected {
            // Unboxes to bool, so the slot must hold a bool, and a null slot throws.
            get { return (Boolean)Data[ReportingReportVariableVar.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { Data[ReportingReportVariableVar.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Gets proxy object Content descriptor
        /// </summary>
        public String Content {
            // A plain (String) cast, so null comes back as null and a non-string value throws
            // InvalidCastException.
            get { return (String)Data[ReportingReportVariableVar.ObjectType.Properties.Content.OrdinalIndex]; }
            set { Data[ReportingReportVariableVar.ObjectType.Properties.Content.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Returns the ObjectDescriptors.ReportingReportVariableVar member, whose
        /// ObjectType.Properties give the ordinals used above.
        /// </summary>
        internal override ObjectDescriptor ObjectType { get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingReportVariableVar; } }

        #region Override Members

        /// <summary>
        /// Seeds literal slot 4 with int 0 and slot 5 with false, outside the descriptor ordinals.
        /// These numbers must match the ordinals they are meant to default.
        /// </summary>
        protected override void InitializeDefaultValues() {
            Data[4] = 0;
            Data[5] = false;
        }
        /// <summary>
        /// Empty because this is the lowest level and it has no child collection.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList) { }
        
        #endregion
    }
}
