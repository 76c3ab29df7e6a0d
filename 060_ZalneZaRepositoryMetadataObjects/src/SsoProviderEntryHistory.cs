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
    /// <para>Provides access to historical data a <see cref="SsoProviderEntry"/> has at a given time.</para>
    /// <para>A handler for the operations permitted over a SsoProviderEntryHistory instance.</para>
    /// </summary>
    public class SsoProviderEntryHistory : HistoryBase {

        /// <summary>
        /// Creates a handler for the operations permitted over a SsoProviderEntryHistory instance.
        /// <param name="parent">The object parent.</param>
        /// </summary>
        internal SsoProviderEntryHistory(DataObjectBase parent) : base(parent){ }


        /// <summary>
        /// The SSOType property value.
        /// </summary>
        public ObjectId SSOType {
            // OnAccess runs before every read so the historical row can be prepared before RawData
            // is read.
            get {
                OnAccess();
                // Values are read using the SsoProviderEntry descriptor, so the history matches
                // the live entry's property layout.
                return RawData.GetValue<ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.SsoProviderEntry.Properties.SSOType); 
            }
        }

        /// <summary>
        /// The Path property value.
        /// </summary>
        public String Path {
            get {
                OnAccess();
                return RawData.GetValue<String>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.SsoProviderEntry.Properties.Path); 
            }
        }

        /// <summary>
        /// The Version property value.
        /// </summary>
        public String Version {
            get {
                OnAccess();
                return RawData.GetValue<String>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.SsoProviderEntry.Properties.Version); 
            }
        }

        /// <summary>
        /// The Parameter property value.
        /// </summary>
        public String Parameter {
            get {
                OnAccess();
                return RawData.GetValue<String>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.SsoProviderEntry.Properties.Parameter); 
            }
        }

        /// <summary>
        /// The Information property value.
        /// </summary>
        public byte[] Information {
            get {
                OnAccess();
                return RawData.GetValue<byte[]>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.SsoProviderEntry.Properties.Information); 
            }
        }

        /// <summary>
        /// The IDVersion property value.
        /// </summary>
        public ObjectId IDVersion {
            // Unlike SsoProvider history, an entry history also exposes IDVersion.
            get {
                OnAccess();
                return RawData.GetValue<ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.SsoProviderEntry.Properties.IDVersion); 
            }
        }

        /// <summary>
        /// The Assembly property value.
        /// </summary>
        public byte[] Assembly {
            get {
                OnAccess();
                return RawData.GetValue<byte[]>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.SsoProviderEntry.Properties.Assembly); 
            }
        }
    }
}
