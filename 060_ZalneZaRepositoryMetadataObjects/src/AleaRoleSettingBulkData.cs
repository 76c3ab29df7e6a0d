using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Common;


namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Role setting that assists with role application functionality.
    /// On a per-role basis, this allows custom setting/values not defined in any table within the database.
    /// </summary>
    public sealed class AleaRoleSettingBulkData : BulkDataBase
    {
        /// <summary>
        /// Seven slots, 0 to 6. Slot 1 receives the parent role id.
        /// </summary>
        internal AleaRoleSettingBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(7, parentIndex, parentGetter) { }

        /// <summary>
        /// 	ID of the role this setting entry belongs to.
        /// </summary>
        public ObjectId IDRole
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.AleaRoleSetting.Properties.IDRole.OrdinalIndex]); }
            set { Data[ObjectDescriptors.AleaRoleSetting.Properties.IDRole.OrdinalIndex] = value; }
        }
        /// <summary>
        /// 	The ID of the setting this role entry refers to.
        /// </summary>
        public ObjectId SettingID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.AleaRoleSetting.Properties.IDSetting.OrdinalIndex]); }
            set { Data[ObjectDescriptors.AleaRoleSetting.Properties.IDSetting.OrdinalIndex] = value; }
        }
        /// <summary>
        /// 	The value entry for the custom role setting.
        /// </summary>
        public string Value
        {
            get { return (string)Data[ObjectDescriptors.AleaRoleSetting.Properties.Value.OrdinalIndex]; }
            set { Data[ObjectDescriptors.AleaRoleSetting.Properties.Value.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Refers to the ID of the project content the Alea role setting belongs to. This is how we keep track of where the metadata object content is stored.
        /// </summary>
        public ObjectId ProjectContentID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.AleaRoleSetting.Properties.IDProjectContent.OrdinalIndex]); }
            set { Data[ObjectDescriptors.AleaRoleSetting.Properties.IDProjectContent.OrdinalIndex] = value; }
        }
        public ProjectContentState ProjectContentState
        {
            get { return (ProjectContentState)(int)Data[ObjectDescriptors.AleaRoleSetting.Properties.ProjectContentState.OrdinalIndex]; }
            set { Data[ObjectDescriptors.AleaRoleSetting.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
        }
        public bool IsProjectContentProtected
        {
            get { return (bool)Data[ObjectDescriptors.AleaRoleSetting.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { Data[ObjectDescriptors.AleaRoleSetting.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }
        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.AleaRoleSetting; }
        }
        /// <summary>
        /// Slots 5 and 6 are the state and the protected flag. The Value slot stays null unless it
        /// is set.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            Data[5] = 0;
            Data[6] = false;

        }
        /// <summary>
        /// This type has no child records.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {

        }
    }
}
