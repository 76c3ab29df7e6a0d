namespace ZalneZa.Service.Common.Config
{
    /// <summary>
    /// Represents an instance of AppEngine service.
    /// </summary>
    public interface IAppEngineServiceInstance : IServiceInstance
    {
        /// <summary>
        /// Gets or sets path to temporary folder.
        /// </summary>
        string TempFolder { get; set; }
    }
}
