#region Using Directives

using System;
using System.Collections.Generic;

using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ObjectId = ZalneZa.Common.ObjectId;

#endregion

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Bulk data wrapper class for ReportingBookReportAction master data.
    /// </summary>
    public sealed class ReportingBookReportActionBulkData: BulkDataBase
    {
        #region Internal Constructors

        /// <summary>
        /// The 8 passed to the base is the column count and must match the
        /// ReportingBookReportAction descriptor's property count.
        /// </summary>
        internal ReportingBookReportActionBulkData(int        parentIndex, Func <ObjectId> parentGetter): base(8, parentIndex, parentGetter)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the ReportingBookID for the master data.
        /// </summary>
        public ObjectId ReportingBookID
        {
            get => ZalneZa.Common.Database.Common.DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingBookReportAction.Properties.IDReportingBook.OrdinalIndex ]);
            set => Data[ObjectDescriptors.ReportingBookReportAction.Properties.IDReportingBook.OrdinalIndex ] = value;
        }

        /// <summary>
        /// Gets or sets the ReportingReportID for the master data.
        /// </summary>
        public ObjectId ReportingReportID
        {
            get => ZalneZa.Common.Database.Common.DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingBookReportAction.Properties.IDReportingReport.OrdinalIndex ]);
            set => Data[ObjectDescriptors.ReportingBookReportAction.Properties.IDReportingReport.OrdinalIndex ] = value;
        }

        /// <summary>
        /// Gets or sets the XMLTypeID for the master data.
        /// </summary>
        public ObjectId XMLTypeID
        {
            // The property is named XMLTypeID but maps to the IDXMLActionDefinition column.
            get => ZalneZa.Common.Database.Common.DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingBookReportAction.Properties.IDXMLActionDefinition.OrdinalIndex ]);
            set => Data[ObjectDescriptors.ReportingBookReportAction.Properties.IDXMLActionDefinition.OrdinalIndex ] = value;
        }

        /// <summary>
        /// Gets or sets the ProjectContentID for the master data.
        /// </summary>
        public ObjectId ProjectContentID
        {
            get => ZalneZa.Common.Database.Common.DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingBookReportAction.Properties.IDProjectContent.OrdinalIndex ]);
            set => Data[ObjectDescriptors.ReportingBookReportAction.Properties.IDProjectContent.OrdinalIndex ] = value;
        }
        /// <summary> 
        /// Gets or sets the ProjectContentState for the master data.
        /// Notes: 
        /// Normal - Indicates an unmodified object row.
        /// Inserted - Indicates a new object row that has not yet been persisted in the database.
        /// Modified - Indicates an existing object row that has been modified.
        /// Purged - Indicates an existing object row that has been marked for purging in the database.
        /// Locked - Indicates an existing object row that has been locked by the CMS Framework, preventing further updates.
        /// </summary> 
        public ProjectContentState ProjectContentState
        {
            // The slot holds the state as an int; the setter casts to int so this unboxing cast
            // stays valid.
            get => (ProjectContentState) (int) Data[ObjectDescriptors.ReportingBookReportAction.Properties.ProjectContentState.OrdinalIndex ];
            set => Data[ObjectDescriptors.ReportingBookReportAction.Properties.ProjectContentState.OrdinalIndex ] = (int) value;
        }

        /// <summary>
        /// Gets or sets the IsProjectContentProtected for the master data.
        /// </summary>
        public bool IsProjectContentProtected
        {
            get => (bool) Data[ObjectDescriptors.ReportingBookReportAction.Properties.IsProjectContentProtected.OrdinalIndex ];
            set => Data[ObjectDescriptors.ReportingBookReportAction.Properties.IsProjectContentProtected.OrdinalIndex ] = value;
        }

        /// <summary>
        /// Gets or sets the XMLAction for the master data.
        /// </summary>
        public string XMLAction
        {
            // XMLAction has no default, so it reads as whatever the slot holds until set.
            get => (string) Data[ObjectDescriptors.ReportingBookReportAction.Properties.XMLAction.OrdinalIndex ];
            set => Data[ObjectDescriptors.ReportingBookReportAction.Properties.XMLAction.OrdinalIndex ] = value;
        }

        #endregion

        internal override ObjectDescriptor ObjectType  => ObjectDescriptors.ReportingBookReportAction;

        /// <summary>
        /// Slots 5 and 6 must stay equal to the ProjectContentState and IsProjectContentProtected
        /// ordinals of this descriptor.
        /// </summary>
        protected override void InitializeDefaultValues()
        {

            // Zero is stored as an int so the getter's (int) unboxing succeeds.
            Data[5] = default(int); //  ProjectContentState.Normal is not set to enable Default insert behavior
            Data[6] = default(bool);

        }

        /// <summary>
        /// This row type has no child rows.
        /// </summary>
        protected override void PrepareChildData(List <TypedObjectData> dataList)
        {
        }
    }
}
