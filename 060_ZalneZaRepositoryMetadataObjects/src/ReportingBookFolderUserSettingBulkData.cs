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
    /// Bulk data wrapper class for ReportingBookFolderUserSetting master data.
    /// </summary>
    public sealed class ReportingBookFolderUserSettingBulkData: BulkDataBase
    {
        #region Internal Constructors

        /// <summary>
        /// The 5 passed to the base is the column count, one more than the four properties shown;
        /// it must match the ReportingBookFolderUserSetting descriptor.
        /// </summary>
        internal ReportingBookFolderUserSettingBulkData(int        parentIndex, Func <ObjectId> parentGetter): base(5, parentIndex, parentGetter)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the IDFolderReport for the master data.
        /// </summary>
        public ObjectId IDFolderReport
        {
            get => ZalneZa.Common.Database.Common.DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingBookFolderUserSetting.Properties.IDFolderReport.OrdinalIndex ]);
            set => Data[ObjectDescriptors.ReportingBookFolderUserSetting.Properties.IDFolderReport.OrdinalIndex ] = value;
        }

        /// <summary>
        /// Gets or sets the AuthorizationUserID for the master data.
        /// </summary>
        public ObjectId AuthorizationUserID
        {
            get => ZalneZa.Common.Database.Common.DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingBookFolderUserSetting.Properties.IDAuthorizationUser.OrdinalIndex ]);
            set => Data[ObjectDescriptors.ReportingBookFolderUserSetting.Properties.IDAuthorizationUser.OrdinalIndex ] = value;
        }

        /// <summary>
        /// Gets or sets the SettingID for the master data.
        /// </summary>
        public ObjectId SettingID
        {
            get => ZalneZa.Common.Database.Common.DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingBookFolderUserSetting.Properties.IDSetting.OrdinalIndex ]);
            set => Data[ObjectDescriptors.ReportingBookFolderUserSetting.Properties.IDSetting.OrdinalIndex ] = value;
        }

        /// <summary>
        /// Gets or sets the Value for the master data.
        /// </summary>
        public string Value
        {
            // Value has no default, so it reads as whatever the slot holds until set; the cast
            // yields null for a null slot.
            get => (string) Data[ObjectDescriptors.ReportingBookFolderUserSetting.Properties.Value.OrdinalIndex ];
            set => Data[ObjectDescriptors.ReportingBookFolderUserSetting.Properties.Value.OrdinalIndex ] = value;
        }

        #endregion

        internal override ObjectDescriptor ObjectType  => ObjectDescriptors.ReportingBookFolderUserSetting;

        /// <summary>
        /// No value-type columns need defaults here, so nothing is written.
        /// </summary>
        protected override void InitializeDefaultValues()
        {

        }

        /// <summary>
        /// This row type has no child rows.
        /// </summary>
        protected override void PrepareChildData(List <TypedObjectData> dataList)
        {
        }
    }
}
