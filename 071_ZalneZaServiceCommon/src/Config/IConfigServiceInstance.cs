using ZalneZa.Common.Database;

namespace ZalneZa.Service.Common.Config
{
    /// <summary>
    /// Represents an instance of Config service.
    /// </summary>
    public interface IConfigServiceInstance : IServiceInstance
    {
        /// <summary>
        /// Gets or sets type of database used by Config service in repository mode.
        /// </summary>
        ProviderType DatabaseProvider { get; set; }

        /// <summary>
        /// Gets or sets connection string to the database.
        /// </summary>
        string ConnectionString { get; set; }
    }
}
