namespace ZalneZa.Repository.Metadata.Objects
{
    using System;
    using ZalneZa.Common;
    using ZalneZa.Repository.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Exceptions;

	/// <summary>Represents the history of a CustomUserPropertyValue instance</summary>
    public class SsoCustomUserPropertyValueHistory : HistoryBase
    {
        /// <summary>
        /// Read-only snapshot of a property value. It is read through the live object's
        /// descriptors, so it has the same columns, including the binary value.
        /// </summary>
        internal SsoCustomUserPropertyValueHistory(DataObjectBase parent) : base(parent)
        {
        }

        /// <summary>Gets the IDSsoPropertyDefinition property value of the SsoCustomUserPropertyValueHistory object.</summary>
        public ObjectId IDSsoPropertyDefinition
        {
            get
            {
                // OnAccess runs before each read, as in the other history properties.
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.SsoCustomUserPropertyValue.Properties.IDSsoPropertyDefinition);
            }
        }

        /// <summary>Gets the IDCombAuthObj property value of the SsoCustomUserPropertyValueHistory object.</summary>
        public ObjectId IDCombAuthObj
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.SsoCustomUserPropertyValue.Properties.IDCombAuthObj);
            }
        }

        /// <summary>Gets the StringValue property value of the SsoCustomUserPropertyValueHistory object.</summary>
        public String StringValue
        {
            get
            {
                OnAccess();
                return RawData.GetValue<String>(ObjectDescriptors.SsoCustomUserPropertyValue.Properties.StringValue);
            }
        }

        /// <summary>Gets the XmlValue property value of the SsoCustomUserPropertyValueHistory object.</summary>
        public String XmlValue
        {
            get
            {
                OnAccess();
                return RawData.GetValue<String>(ObjectDescriptors.SsoCustomUserPropertyValue.Properties.XmlValue);
            }
        }

        /// <summary>Gets the BinaryValue property value of the SsoCustomUserPropertyValueHistory object.</summary>
        public Byte[] BinaryValue
        {
            get
            {
                OnAccess();
                return RawData.GetValue<Byte[]>(ObjectDescriptors.SsoCustomUserPropertyValue.Properties.BinaryValue);
            }
        }
    }
}
