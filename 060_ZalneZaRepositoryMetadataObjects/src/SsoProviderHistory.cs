namespace ZalneZa.Repository.Metadata.Objects {
    using System;
    using ZalneZa.Common;
    using ZalneZa.Common.Collections;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata.Objects.Bulk;


    /// <summary>
    /// <para>Provides access to historical data a <see cref="SsoProvider"/> has at a given time.</para>
    /// <para>A handler for the operations permitted over a SsoProviderHistory instance.</para>
    /// </summary>
    public class SsoProviderHistory : HistoryBase {

        /// <summary>
        /// Creates a handler for the operations permitted over a SsoProviderHistory instance.
        /// <param name="parent">The object parent.</param>
        /// </summary>
        internal SsoProviderHistory(DataObjectBase parent) : base(parent){ }


        /// <summary>
        /// The SSOType property value.
        /// </summary>
        public ObjectId SSOType {
            // OnAccess runs before each read so the historical row can be prepared before RawData
            // is read.
            get {
                OnAccess();
                // Values are read using the SsoProvider descriptor. Unlike the entry history,
                // there is no IDVersion here.
                return RawData.GetValue<ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.SsoProvider.Properties.SSOType); 
            }
        }

        /// <summary>
        /// The Path property value.
        /// </summary>
        public String Path {
            get {
                OnAccess();
                return RawData.GetValue<String>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.SsoProvider.Properties.Path); 
            }
        }

        /// <summary>
        /// The Version property value.
        /// </summary>
        public String Version {
            get {
                OnAccess();
                return RawData.GetValue<String>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.SsoProvider.Properties.Version); 
            }
        }

        /// <summary>
        /// The Parameter property value.
        /// </summary>
        public String Parameter {
            get {
                OnAccess();
                return RawData.GetValue<String>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.SsoProvider.Properties.Parameter); 
            }
        }

        /// <summary>
        /// The Information property value.
        /// </summary>
        public byte[] Information {
            get {
                OnAccess();
                return RawData.GetValue<byte[]>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.SsoProvider.Properties.Information); 
            }
        }

        /// <summary>
        /// The Assembly property value.
        /// </summary>
        public byte[] Assembly {
            get {
                OnAccess();
                return RawData.GetValue<byte[]>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.SsoProvider.Properties.Assembly); 
            }
        }
    }
}
