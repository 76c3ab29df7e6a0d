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
    /// Bulk data wrapper class for ReportingBookReport master data.
    /// </summary>
    public sealed class ReportingBookReportBulkData: BulkDataBase
    {
        #region Internal Constructors

        /// <summary>
        /// The 11 passed to the base is the column count and must match the ReportingBookReport
        /// descriptor's property count.
        /// </summary>
        internal ReportingBookReportBulkData(int        parentIndex, Func <ObjectId> parentGetter): base(11, parentIndex, parentGetter)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the ReportingBookID for the master data.
        /// </summary>
        public ObjectId ReportingBookID
        {
            get => ZalneZa.Common.Database.Common.DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingBookReport.Properties.IDReportingBook.OrdinalIndex ]);
            set => Data[ObjectDescriptors.ReportingBookReport.Properties.IDReportingBook.OrdinalIndex ] = value;
        }

        /// <summary>
        /// Gets or sets the ReportingReportID for the master data.
        /// </summary>
        public ObjectId ReportingReportID
        {
            get => ZalneZa.Common.Database.Common.DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingBookReport.Properties.IDReportingReport.OrdinalIndex ]);
            set => Data[ObjectDescriptors.ReportingBookReport.Properties.IDReportingReport.OrdinalIndex ] = value;
        }

        /// <summary>
        /// Gets or sets the Position for the master data.
        /// </summary>
        public int Position
        {
            // The unboxing cast needs an int in the slot; the default initialiser writes 0, so an
            // unset Position reads as 0.
            get => (int) Data[ObjectDescriptors.ReportingBookReport.Properties.Position.OrdinalIndex ];
            set => Data[ObjectDescriptors.ReportingBookReport.Properties.Position.OrdinalIndex ] = value;
        }

        /// <summary>
        /// Gets or sets the ReportingBookReportTypeID for the master data.
        /// </summary>
        public ObjectId ReportingBookReportTypeID
        {
            get => ZalneZa.Common.Database.Common.DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingBookReport.Properties.IDReportingBookReportType.OrdinalIndex ]);
            set => Data[ObjectDescriptors.ReportingBookReport.Properties.IDReportingBookReportType.OrdinalIndex ] = value;
        }

        /// <summary>
        /// Gets or sets the XMLTypeID for the master data.
        /// </summary>
        public ObjectId XMLTypeID
        {
            // The property is named XMLTypeID but maps to the IDXMLSelection column.
            get => ZalneZa.Common.Database.Common.DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingBookReport.Properties.IDXMLSelection.OrdinalIndex ]);
            set => Data[ObjectDescriptors.ReportingBookReport.Properties.IDXMLSelection.OrdinalIndex ] = value;
        }

        /// <summary>
        /// Gets or sets the IsChild for the master data.
        /// </summary>
        public bool IsChild
        {
            // The default initialiser writes false here so an unset IsChild can be read without a
            // cast failure.
            get => (bool) Data[ObjectDescriptors.ReportingBookReport.Properties.IsChild.OrdinalIndex ];
            set => Data[ObjectDescriptors.ReportingBookReport.Properties.IsChild.OrdinalIndex ] = value;
        }

        /// <summary>
        /// Gets or sets the ProjectContentID for the master data.
        /// </summary>
        public ObjectId ProjectContentID
        {
            get => ZalneZa.Common.Database.Common.DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingBookReport.Properties.IDProjectContent.OrdinalIndex ]);
            set => Data[ObjectDescriptors.ReportingBookReport.Properties.IDProjectContent.OrdinalIndex ] = value;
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
            get => (ProjectContentState) (int) Data[ObjectDescriptors.ReportingBookReport.Properties.ProjectContentState.OrdinalIndex ];
            set => Data[ObjectDescriptors.ReportingBookReport.Properties.ProjectContentState.OrdinalIndex ] = (int) value;
        }

        /// <summary>
        /// Gets or sets the IsProjectContentProtected for the master data.
        /// </summary>
        public bool IsProjectContentProtected
        {
            get => (bool) Data[ObjectDescriptors.ReportingBookReport.Properties.IsProjectContentProtected.OrdinalIndex ];
            set => Data[ObjectDescriptors.ReportingBookReport.Properties.IsProjectContentProtected.OrdinalIndex ] = value;
        }

        /// <summary>
        /// Gets or sets the XMLSelection for the master data.
        /// </summary>
        public string XMLSelection
        {
            get => (string) Data[ObjectDescriptors.ReportingBookReport.Properties.XMLSelection.OrdinalIndex ];
            set => Data[ObjectDescriptors.ReportingBookReport.Properties.XMLSelection.OrdinalIndex ] = value;
        }

        #endregion

        internal override ObjectDescriptor ObjectType  => ObjectDescriptors.ReportingBookReport;

        /// <summary>
        /// Slots 3, 6, 8 and 9 must stay equal to the Position, IsChild, ProjectContentState and
        /// IsProjectContentProtected ordinals; every value-type getter here unboxes and needs a
        /// value in its slot.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            Data[3] = default(int); // Default Position
            Data[6] = default(bool); //  IsChild
            // Zero is stored as an int so the getter's (int) unboxing succeeds.
            Data[8] = default(int); //  ProjectContentState.Normal is not set to enable Default insert behavior
            Data[9] = default(bool);

        }

        /// <summary>
        /// This row type has no child rows.
        /// </summary>
        protected override void PrepareChildData(List <TypedObjectData> dataList)
        {
        }
    }
}
