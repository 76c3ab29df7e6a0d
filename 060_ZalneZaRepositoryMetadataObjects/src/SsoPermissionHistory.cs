namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Repository.Common;
    using ZalneZa.Common;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Metadata.Generated;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Metadata;
    using ZalneZa.Repository.Metadata.Exceptions;
    using ZalneZa.Repository.Resources;

    /// <summary>
    /// This type represents one SSO permission history record in the means.repository.
    /// </summary>
    public class SsoPermissionHistory : HistoryBase
    {
        #region Construction
        /// <summary>
        /// Initializes a new instance of the SsoPermissionHistory class.
        /// </summary>
        /// <param name="parent"><see cref="DataObjectBase"/> object which will serve as a parent of this collection.</param>
        internal SsoPermissionHistory(DataObjectBase parent)
            : base(parent)
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the "Name" property value of the current object with historical data as it was at the moment of audit record creation.
        /// </summary>
        /// <value>
        /// The "Name" property value of the current object with historical data.
        /// </value>
        public string Name
        {
            // OnAccess runs before every read. The value comes from the audit row and is read
            // through the SsoPermission Name descriptor.
            get { this.OnAccess(); return this.RawData.GetValue<string>(ObjectDescriptors.SsoPermission.Properties.Name); }
        }

        /// <summary>
        /// Gets the "Description" property value of the current object with historical data as it was at the moment of audit record creation.
        /// </summary>
        /// <value>
        /// The "Description" property value of the current object with historical data.
        /// </value>
        public string Description
        {
            // Reads the Description as it was stored when the audit record was created, not the
            // current value.
            get { this.OnAccess(); return this.RawData.GetValue<string>(ObjectDescriptors.SsoPermission.Properties.Description); }
        }

        /// <summary>
        /// Gets the "IDXMLDefinition" property value of the current object with historical data as it was at the moment of audit record creation.
        /// </summary>
        /// <value>
        /// The "IDXMLDefinition" property value of the current object with historical data.
        /// </value>
        public ObjectId IDXMLDefinition
        {
            // Reads the IDXMLDefinition id from the audit row through the SsoPermission
            // descriptor.
            get { this.OnAccess(); return this.RawData.GetValue<ObjectId>(ObjectDescriptors.SsoPermission.Properties.IDXMLDefinition); }
        }

        /// <summary>
        /// Gets the "XMLDefinition" property value of the current object with historical data as it was at the moment of audit record creation.
        /// </summary>
        /// <value>
        /// The "XMLDefinition" property value of the current object with historical data.
        /// </value>
        public string XMLDefinition
        {
            // The XMLDefinition string is returned as recorded in the audit row.
            get { this.OnAccess(); return this.RawData.GetValue<string>(ObjectDescriptors.SsoPermission.Properties.XMLDefinition); }
        }

        #endregion
    }
}
