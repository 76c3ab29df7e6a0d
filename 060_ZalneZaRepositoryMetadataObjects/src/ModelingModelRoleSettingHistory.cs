/*
 * Exposes a role setting's recorded values as read-only properties for one history entry. Each
 * getter calls OnAccess first and then reads a single property from RawData, keyed by the
 * ModelingModelRoleSetting descriptor, so history rows share the live object's property layout.
 * ProjectContentState comes back here as a raw Int32, not as the enum the live object exposes.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Common;
    using ZalneZa.Repository.Metadata.Exceptions;

    public class ModelingModelRoleSettingHistory : HistoryBase
    {
        /// <summary>
        /// The parent is the data object whose history this entry records; it is handed to
        /// HistoryBase.
        /// </summary>
        internal ModelingModelRoleSettingHistory(DataObjectBase parent)
            : base(parent)
        { }

        public ZalneZa.Common.ObjectId IDRole
        {
            get
            {
                // OnAccess is called ahead of each RawData read, and every getter in this class
                // keeps that order.
                OnAccess();

                return this.RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ModelingModelRoleSetting.Properties.IDRole);
            }
        }
        public ZalneZa.Common.ObjectId IDSetting
        {
            get
            {
                OnAccess();

                return this.RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ModelingModelRoleSetting.Properties.IDSetting);
            }
        }
        public System.String Value
        {
            get
            {
                OnAccess();

                return this.RawData.GetValue<System.String>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ModelingModelRoleSetting.Properties.Value);
            }
        }
        public ZalneZa.Common.ObjectId IDProjectContent
        {
            get
            {
                OnAccess();

                return this.RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ModelingModelRoleSetting.Properties.IDProjectContent);
            }
        }
        public int ProjectContentState
        {
            get
            {
                OnAccess();

                return this.RawData.GetValue<System.Int32>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ModelingModelRoleSetting.Properties.ProjectContentState);
            }
        }
        public bool IsProjectContentProtected
        {
            get
            {
                OnAccess();

                return this.RawData.GetValue<System.Boolean>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ModelingModelRoleSetting.Properties.IsProjectContentProtected);
            }
        }
    }
}
