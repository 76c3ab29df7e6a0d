/*
 * Exposes one history entry of a setting as read-only values. Each getter first calls OnAccess and
 * only then reads a single value from RawData. The value is keyed by a property descriptor of the
 * Setting object type, not of a history type, so each entry reads the same properties a setting
 * has. No property has a setter, so the entry's values cannot be changed through this class.
 */
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;

#pragma warning disable 1591

namespace ZalneZa.Repository.Metadata.Objects
{
    public class SettingHistory : HistoryBase
    {
        /// <summary>
        /// The entry is bound to the parent object handed in here. Only code in the same assembly
        /// can build one, such as the repository factory used by SettingHistories.
        /// </summary>
        internal SettingHistory(DataObjectBase parent) : base(parent)
        {
        }

        public string Name
        {
            get
            {
                OnAccess();
                // Every getter here reads its key from ObjectDescriptors.Setting, so adding a
                // history property means picking the matching Setting descriptor.
                return RawData.GetValue<string>(ObjectDescriptors.Setting.Properties.Name);
            }
        }

        public string Description
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.Setting.Properties.Description);
            }
        }

        public ZalneZa.Common.ObjectId IDSettingType
        {
            get
            {
                OnAccess();
                // Id-typed properties return the stored ObjectId rather than resolving the object
                // it points to.
                return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.Setting.Properties.IDSettingType);
            }
        }

        public ZalneZa.Common.ObjectId IDSettingDataType
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.Setting.Properties.IDSettingDataType);
            }
        }

        public string FromVersion
        {
            get
            {
                OnAccess();
                // FromVersion and ToVersion come back as the stored strings; no parsing or
                // comparison happens here.
                return RawData.GetValue<string>(ObjectDescriptors.Setting.Properties.FromVersion);
            }
        }

        public string ToVersion
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.Setting.Properties.ToVersion);
            }
        }

        public ZalneZa.Common.ObjectId IDXMLDefinition
        {
            get
            {
                OnAccess();
                // IDXMLDefinition holds an id, while XMLDefinition below reads a separate property
                // that holds text.
                return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.Setting.Properties.IDXMLDefinition);
            }
        }

        public ZalneZa.Common.ObjectId IDParentSetting
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.Setting.Properties.IDParentSetting);
            }
        }

        public ZalneZa.Common.ObjectId IDSettingAuthenticationLevel
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.Setting.Properties.IDSettingAuthenticationLevel);
            }
        }

        public string DefaultValue
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.Setting.Properties.DefaultValue);
            }
        }

        public string XMLDefinition
        {
            get
            {
                OnAccess();
                // XMLDefinition is read as a plain string, separate from the IDXMLDefinition id
                // above.
                return RawData.GetValue<string>(ObjectDescriptors.Setting.Properties.XMLDefinition);
            }
        }
    }
}
