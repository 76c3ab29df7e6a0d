namespace ZalneZa.Service.Common.Config
{
    /// <summary>
    /// Represents an instance of DataLink service.
    /// </summary>
    public interface IDataLinkServiceInstance : IServiceInstance
    {
        /// <summary>
        /// Gets or sets path to local DataLink folder.
        /// </summary>
        string LocalDataLinkPath { get; set; }
    }
}
