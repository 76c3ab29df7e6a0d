/*
 * Holds one DataLinkModel row for a bulk insert, storing values in the base class's Data slots by
 * descriptor ordinal. Five child bulks, for user permissions, roles, preferred roles, user
 * settings and connections, are created lazily on first access. Each child bulk gets a getter that
 * reads this row's Id. When the row is prepared, PrepareChildData forwards the shared data list to
 * each child bulk that was accessed, so untouched child bulks contribute nothing.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Common;
    using ZalneZa.Common.Database.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Metadata.Objects.Bulk;
    using System;
    using System.Collections.Generic;

    public sealed class DataLinkModelBulkData : BulkDataBase
    {
        /// <summary>
        /// Each child bulk field stays null until its property is first read, and PrepareChildData
        /// skips the null ones.
        /// </summary>
        private DataLinkModelUserPermissionBulk _bulkDataLinkModelUserPermission;
        private DataLinkModelRoleBulk _bulkDataLinkModelRole;
        private DataLinkModelPreferredRoleBulk _bulkDataLinkModelPreferredRole;
        private DataLinkModelUserSettingBulk _bulkDataLinkModelUserSetting;
        private DataLinkConnectionBulk _bulkDataLinkConnection;
        internal DataLinkModelBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(7, parentIndex, parentGetter)
        {
        }

        #region SimpleProperties
        /// <summary>
        /// Gets or sets IDProject.
        /// </summary>
        public ObjectId IDProject
        {
            // The getter converts the stored value through DataConversion.ToObjectId, while the
            // setter stores the ObjectId as given. ProjectContentID follows the same pattern.
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.DataLinkModel.Properties.IDProject.OrdinalIndex]); }
            set { Data[ObjectDescriptors.DataLinkModel.Properties.IDProject.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets Name.
        /// </summary>
        public string Name
        {
            get { return (string)Data[ObjectDescriptors.DataLinkModel.Properties.Name.OrdinalIndex]; }
            set { Data[ObjectDescriptors.DataLinkModel.Properties.Name.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets Description.
        /// </summary>
        public string Description
        {
            get { return (string)Data[ObjectDescriptors.DataLinkModel.Properties.Description.OrdinalIndex]; }
            set { Data[ObjectDescriptors.DataLinkModel.Properties.Description.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets ProjectContentID.
        /// </summary>
        public ObjectId ProjectContentID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.DataLinkModel.Properties.IDProjectContent.OrdinalIndex]); }
            set { Data[ObjectDescriptors.DataLinkModel.Properties.IDProjectContent.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets ProjectContentState.
        /// </summary>
        public ProjectContentState ProjectContentState
        {
            // Stored as a boxed int and unboxed with (int) before converting to the enum, so the
            // slot must hold an int. A null slot or another boxed type, such as long, throws.
            get { return (ProjectContentState)((int)Data[ObjectDescriptors.DataLinkModel.Properties.ProjectContentState.OrdinalIndex]); }
            set { Data[ObjectDescriptors.DataLinkModel.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
        }

        /// <summary>
        /// Gets or sets IsProjectContentProtected.
        /// </summary>
        public bool IsProjectContentProtected
        {
            // Unboxed directly, so a null slot throws NullReferenceException and a non-bool value
            // throws InvalidCastException.
            get { return (bool)Data[ObjectDescriptors.DataLinkModel.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { Data[ObjectDescriptors.DataLinkModel.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }
        #endregion

        #region Array Properties
        #endregion

        internal override ObjectDescriptor ObjectType => ObjectDescriptors.DataLinkModel;

        /// <summary>
        /// Seeds slots 2, 5 and 6 by fixed position with an empty string, 0 and false. These
        /// positions are not taken from the descriptor like the accessors' OrdinalIndex values.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            Data[2] = string.Empty;
            Data[5] = 0;
            Data[6] = false;
        }

        /// <summary>
        /// Calls PrepareBulkExecution on each child bulk that exists, always in the same order,
        /// passing each the same dataList.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
            if (_bulkDataLinkModelUserPermission != null)
                _bulkDataLinkModelUserPermission.PrepareBulkExecution(dataList);
            if (_bulkDataLinkModelRole != null)
                _bulkDataLinkModelRole.PrepareBulkExecution(dataList);
            if (_bulkDataLinkModelPreferredRole != null)
                _bulkDataLinkModelPreferredRole.PrepareBulkExecution(dataList);
            if (_bulkDataLinkModelUserSetting != null)
                _bulkDataLinkModelUserSetting.PrepareBulkExecution(dataList);
            if (_bulkDataLinkConnection != null)
                _bulkDataLinkConnection.PrepareBulkExecution(dataList);
        }

        #region ChildCollectionsPropertiesBulks
        /// <summary>
        /// The lambda reads Id when it is invoked, not when the child bulk is created. Child rows
        /// therefore pick up this row's Id as it is at execution time, even if it is assigned after
        /// the child bulk was first accessed.
        /// </summary>
        public DataLinkModelUserPermissionBulk DataLinkModelUserPermissionBulk => _bulkDataLinkModelUserPermission ?? (_bulkDataLinkModelUserPermission = new DataLinkModelUserPermissionBulk(3, () => Id));

        public DataLinkModelRoleBulk DataLinkModelRoleBulk => _bulkDataLinkModelRole ?? (_bulkDataLinkModelRole = new DataLinkModelRoleBulk(1, () => Id));

        public DataLinkModelPreferredRoleBulk DataLinkModelPreferredRoleBulk => _bulkDataLinkModelPreferredRole ?? (_bulkDataLinkModelPreferredRole = new DataLinkModelPreferredRoleBulk(1, () => Id));

        public DataLinkModelUserSettingBulk DataLinkModelUserSettingBulk => _bulkDataLinkModelUserSetting ?? (_bulkDataLinkModelUserSetting = new DataLinkModelUserSettingBulk(1, () => Id));

        public DataLinkConnectionBulk DataLinkConnectionBulk => _bulkDataLinkConnection ?? (_bulkDataLinkConnection = new DataLinkConnectionBulk(1, () => Id));
        #endregion
    }
}
