/*
 * Builds rows that link reports to scripts for bulk execution. ReportingReportScriptBulk hands out
 * ReportingReportScriptBulkData entries through AddData, and every entry gets the same parent
 * index and parent id getter. Each property reads and writes one slot of the inherited Data store,
 * which it finds through the ReportingReportScript descriptor's ordinals. ID slots are turned back
 * into ObjectIds by DataConversion.ToObjectId. InitializeDefaultValues seeds two slots by literal
 * index. PrepareChildData adds nothing, because these entries own no child collections.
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
    /// Represents bulk collection for script within a report.
    /// </summary>
    public sealed class ReportingReportScriptBulk : BulkCollection
    {
        internal ReportingReportScriptBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter) { }
        
        /// <summary>
        /// Appends a new data entry composed by this script
        /// </summary>
        public ReportingReportScriptBulkData AddData()
        {
            // Each call builds a new entry with this collection's parent index and getter. Nothing
            // checks for an entry that already holds the same values, so two calls give two rows.
            var entry = new ReportingReportScriptBulkData(ParentIndex, ParentGetter);
            // The entry joins the collection before the caller has set any of its fields.
            Append(entry);

            // The caller sets the IDs and flags on the returned entry.
            return entry;
        }
    }

    /// <summary>
    /// Represents bulk data containing information about this script object.
    /// </summary>
    public sealed class ReportingReportScriptBulkData : BulkDataBase
    {
        /// <summary>
        /// The 6 passed to the base is one more than the highest literal slot, 5, that
        /// InitializeDefaultValues writes. The parent index and getter pass through unchanged.
        /// </summary>
        internal ReportingReportScriptBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(6, parentIndex, parentGetter) { }

        /// <summary>
        /// Gets proxy object ID descriptor
        /// </summary>
        public ObjectId ReportingReportID {
            // Reads send the raw slot through DataConversion.ToObjectId. The setter stores the
            // ObjectId as given.
            get { return DataConversion.ToObjectId(Data[ReportingReportScript.ObjectType.Properties.IDReportingReport.OrdinalIndex]); }
            set { Data[ReportingReportScript.ObjectType.Properties.IDReportingReport.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Gets proxy object ID descriptor
        /// </summary>
        public ObjectId ReportingScriptID {
            get { return DataConversion.ToObjectId(Data[ReportingReportScript.ObjectType.Properties.IDReportingScript.OrdinalIndex]); }
            set { Data[ReportingReportScript.ObjectType.Properties.IDReportingScript.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Gets proxy object ID descriptor
        /// </summary>
        public ObjectId ProjectContentID {
            get { return DataConversion.ToObjectId(Data[ReportingReportScript.ObjectType.Properties.IDProjectContent.OrdinalIndex]); }
            set { Data[ReportingReportScript.ObjectType.Properties.IDProjectContent.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets proxy object ProjectContentState descriptor
        /// </summary>
        public ProjectContentState ProjectContentState {
            // The setter stores the enum as an int, and the getter unboxes that int straight to
            // ProjectContentState. This works while the enum's underlying type is int.
            get { return (ProjectContentState)Data[ReportingReportScript.ObjectType.Properties.ProjectContentState.OrdinalIndex]; }
            set { Data[ReportingReportScript.ObjectType.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
        }
        /// <summary>
        /// Gets proxy object IsProjectContentProtec descriptor
        /// </summary>
        public Boolean IsProjectContentProtected {
            // The (Boolean) cast unboxes directly, so a null or non-bool slot throws instead of
            // giving false.
            get { return (Boolean)Data[ReportingReportScript.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { Data[ReportingReportScript.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Returns the ObjectDescriptors.ReportingReportScript member, the same one whose
        /// ObjectType.Properties supply the ordinals the properties above use.
        /// </summary>
        internal override ObjectDescriptor ObjectType { get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingReportScript; } }

        #region Override Members

        /// <summary>
        /// Slots 4 and 5 are set by literal index, not through the descriptor ordinals the
        /// properties use. These numbers must match the ordinals of the fields they are meant to
        /// default: slot 4 gets int 0 and slot 5 gets false.
        /// </summary>
        protected override void InitializeDefaultValues() {
            Data[4] = 0;
            Data[5] = false;
        }
        /// <summary>
        /// Empty because this entry owns no child bulk collections to add to the list.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList) { }
        
        #endregion
    }
}
