/*
 * Exposes one history entry of an SSO custom group as read-only values. Each getter calls OnAccess
 * before reading one value from RawData, keyed by an SsoCustomGroup property descriptor. No
 * property has a setter.
 */
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;

#pragma warning disable 1591

namespace ZalneZa.Repository.Metadata.Objects
{
    public class SsoCustomGroupHistory : HistoryBase
    {
        /// <summary>
        /// Only code in the same assembly, such as the repository factory, creates entries, each
        /// bound to the given parent.
        /// </summary>
        internal SsoCustomGroupHistory(DataObjectBase parent) : base(parent)
        {
        }

        public string Name
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.SsoCustomGroup.Properties.Name);
            }
        }

        public string Description
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.SsoCustomGroup.Properties.Description);
            }
        }

        public string Original
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.SsoCustomGroup.Properties.Original);
            }
        }

        public string Identifier
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.SsoCustomGroup.Properties.Identifier);
            }
        }

        public ZalneZa.Common.ObjectId SSOType
        {
            get
            {
                OnAccess();
                // SSOType comes back as the stored ObjectId; it is not resolved to an object.
                return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.SsoCustomGroup.Properties.SSOType);
            }
        }

        public bool AccountDisabled
        {
            get
            {
                OnAccess();
                // AccountDisabled is read as a bool through GetValue<bool>.
                return RawData.GetValue<bool>(ObjectDescriptors.SsoCustomGroup.Properties.AccountDisabled);
            }
        }

        public string Validity
        {
            get
            {
                OnAccess();
                // Validity is returned as the stored text, with no parsing here.
                return RawData.GetValue<string>(ObjectDescriptors.SsoCustomGroup.Properties.Validity);
            }
        }
    }
}
