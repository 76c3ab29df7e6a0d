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
    /// Bulk data wrapper class for ReportingBookFolderRoleSetting master data.
    /// </summary>
    public sealed class ReportingBookFolderRoleSettingBulkData: BulkDataBase
    {
        #region Internal Constructors

        /// <summary>
        /// The 8 passed to the base is the column count of this row and must match the
        /// ReportingBookFolderRoleSetting descriptor's property count.
        /// </summary>
        internal ReportingBookFolderRoleSettingBulkData(int        parentIndex, Func <ObjectId> parentGetter): base(8, parentIndex, parentGetter)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the IDFolderReport for the master data.
        /// </summary>
        public ObjectId IDFolderReport
        {
            // Reads go through DataConversion.ToObjectId rather than a direct cast, so the stored
            // slot may hold whatever raw form the loader put there.
            get => ZalneZa.Common.Database.Common.DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingBookFolderRoleSetting.Properties.IDFolderReport.OrdinalIndex ]);
            set => Data[ObjectDescriptors.ReportingBookFolderRoleSetting.Properties.IDFolderReport.OrdinalIndex ] = value;
        }

        /// <summary>
        /// Gets or sets the IDReportingRole for the master data.
        /// </summary>
        public ObjectId ReportingRoleID
        {
            get => ZalneZa.Common.Database.Common.DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingBookFolderRoleSetting.Properties.IDReportingRole.OrdinalIndex ]);
            set => Data[ObjectDescriptors.ReportingBookFolderRoleSetting.Properties.IDReportingRole.OrdinalIndex ] = value;
        }

        /// <summary>
        /// Gets or sets the SettingID for the master data.
        /// </summary>
        public ObjectId SettingID
        {
            get => ZalneZa.Common.Database.Common.DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingBookFolderRoleSetting.Properties.IDSetting.OrdinalIndex ]);
            set => Data[ObjectDescriptors.ReportingBookFolderRoleSetting.Properties.IDSetting.OrdinalIndex ] = value;
        }

        /// <summary>
        /// Gets or sets the Value for the master data.
        /// </summary>
        public string Value
        {
            // Value is not given a default, so it reads as whatever the slot holds until set; the
            // cast yields null for a null slot.
            get => (string) Data[ObjectDescriptors.ReportingBookFolderRoleSetting.Properties.Value.OrdinalIndex ];
            set => Data[ObjectDescriptors.ReportingBookFolderRoleSetting.Properties.Value.OrdinalIndex ] = value;
        }

        /// <summary>
        /// Gets or sets the ProjectContentID for the master data.
        /// </summary>
        public ObjectId ProjectContentID
        {
            get => ZalneZa.Common.Database.Common.DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingBookFolderRoleSetting.Properties.IDProjectContent.OrdinalIndex ]);
            set => Data[ObjectDescriptors.ReportingBookFolderRoleSetting.Properties.IDProjectContent.OrdinalIndex ] = value;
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
            get => (ProjectContentState) (int) Data[ObjectDescriptors.ReportingBookFolderRoleSetting.Properties.ProjectContentState.OrdinalIndex ];
            set => Data[ObjectDescriptors.ReportingBookFolderRoleSetting.Properties.ProjectContentState.OrdinalIndex ] = (int) value;
        }

        /// <summary>
        /// Gets or sets the IsProjectContentProtected for the master data.
        /// </summary>
        public bool IsProjectContentProtected
        {
            // The unboxing cast needs a bool in the slot; the default initialiser writes false
            // there.
            get => (bool) Data[ObjectDescriptors.ReportingBookFolderRoleSetting.Properties.IsProjectContentProtected.OrdinalIndex ];
            set => Data[ObjectDescriptors.ReportingBookFolderRoleSetting.Properties.IsProjectContentProtected.OrdinalIndex ] = value;
        }

        #endregion

        internal override ObjectDescriptor ObjectType  => ObjectDescriptors.ReportingBookFolderRoleSetting;

        /// <summary>
        /// Slots 6 and 7 must stay equal to the ProjectContentState and IsProjectContentProtected
        /// ordinals of this descriptor.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            // Zero is stored as an int so the getter's (int) unboxing succeeds.
            Data[ 6] = default(int); //  ProjectContentState.Normal is not set to enable Default insert behavior
            Data[ 7] = default(bool);

        }

        /// <summary>
        /// This row type has no child rows, so nothing is added to the list.
        /// </summary>
        protected override void PrepareChildData(List <TypedObjectData> dataList)
        {
        }
    }
}
