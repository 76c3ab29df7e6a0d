namespace ZalneZa.Repository.Metadata.Objects
{
    using System;
    using ZalneZa.Common;
    using ZalneZa.Repository.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Exceptions;

	/// <summary>Represents the history of a CustomUser instance</summary>
    public class SsoCustomUserHistory : HistoryBase
    {
        /// <summary>
        /// Read-only snapshot of a custom user's values. The values are read with the custom user's
        /// property descriptors, so history rows use the same columns as the live object.
        /// </summary>
        internal SsoCustomUserHistory(DataObjectBase parent) : base(parent)
        {
        }

        /// <summary>Gets the Name property value of the SsoCustomUserHistory object.</summary>
        public String Name
        {
            get
            {
                // OnAccess runs before each read, so the record's data is ready before any field
                // is read. This applies to every property below.
                OnAccess();
                return RawData.GetValue<String>(ObjectDescriptors.SsoCustomUser.Properties.Name);
            }
        }

        /// <summary>Gets the Description property value of the SsoCustomUserHistory object.</summary>
        public String Description
        {
            get
            {
                OnAccess();
                return RawData.GetValue<String>(ObjectDescriptors.SsoCustomUser.Properties.Description);
            }
        }

        /// <summary>Gets the Identifier property value of the SsoCustomUserHistory object.</summary>
        public String Identifier
        {
            get
            {
                OnAccess();
                return RawData.GetValue<String>(ObjectDescriptors.SsoCustomUser.Properties.Identifier);
            }
        }

        /// <summary>Gets the SSOType property value of the SsoCustomUserHistory object.</summary>
        public ObjectId SSOType
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.SsoCustomUser.Properties.SSOType);
            }
        }

        /// <summary>Gets the AccountDisabled property value of the SsoCustomUserHistory object.</summary>
        public Boolean AccountDisabled
        {
            get
            {
                OnAccess();
                return RawData.GetValue<Boolean>(ObjectDescriptors.SsoCustomUser.Properties.AccountDisabled);
            }
        }

        /// <summary>Gets the Validity property value of the SsoCustomUserHistory object.</summary>
        public String Validity
        {
            get
            {
                OnAccess();
                return RawData.GetValue<String>(ObjectDescriptors.SsoCustomUser.Properties.Validity);
            }
        }
    }
}
