namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Common;
    using ZalneZa.Repository.Common.Metadata;

    /// <summary>
    /// Read-only snapshot of one past state of a data link definition.
    /// </summary>
    public class DataLinkDefinitionHistory : HistoryBase
    {
        internal DataLinkDefinitionHistory(DataObjectBase parent)
            : base(parent)
        {
        }

        #region SimpleProperties

        /// <summary>
        /// Gets a string value representing Name.
        /// </summary>
        public string Name { get { OnAccess(); return RawData.GetValue<string>(ObjectDescriptors.DataLinkDefinition.Properties.Name); } }

        /// <summary>
        /// Gets a string value representing Description.
        /// </summary>
        public string Description { get { OnAccess(); return RawData.GetValue<string>(ObjectDescriptors.DataLinkDefinition.Properties.Description); } }

        /// <summary>
        /// Gets a string value representing Version.
        /// </summary>
        public string Version { get { OnAccess(); return RawData.GetValue<string>(ObjectDescriptors.DataLinkDefinition.Properties.Version); } }

        /// <summary>
        /// Gets a Id value representing IDMasterDataLinkDefinition.
        /// </summary>
        public ObjectId IDMasterDataLinkDefinition { get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.DataLinkDefinition.Properties.IDMasterDataLinkDefinition); } }

        /// <summary>
        /// Gets a byte[] value representing Definition.
        /// </summary>
        public byte[] Definition { get { OnAccess(); return RawData.GetValue<byte[]>(ObjectDescriptors.DataLinkDefinition.Properties.Definition); } }

        #endregion

    }
}
