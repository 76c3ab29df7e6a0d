/*
 * Exposes one history entry of a setting value as read-only data. Each getter calls OnAccess and
 * then reads IDSetting or Value from RawData, keyed by the SettingValue descriptors.
 */
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;


#pragma warning disable 1591

namespace ZalneZa.Repository.Metadata.Objects
{
    public class SettingValueHistory : HistoryBase
    {
        internal SettingValueHistory(DataObjectBase parent) : base(parent)
        {
        }

        /// <summary>
        /// This returns the stored setting id, not the Setting object itself.
        /// </summary>
        public ZalneZa.Common.ObjectId IDSetting
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.SettingValue.Properties.IDSetting);
            }
        }

        public string Value
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.SettingValue.Properties.Value);
            }
        }
    }
}
