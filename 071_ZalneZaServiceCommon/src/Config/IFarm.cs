using ZalneZa.Common;

namespace ZalneZa.Service.Common.Config
{
    /// <summary>
    /// Information for one whole farm.
    /// </summary>
    public interface IFarm
    {
        /// <summary>
        /// Gets object id for this farm.
        /// </summary>
        ObjectId Id { get; }

        /// <summary>
        /// Gets identity mode for created service instances.
        /// </summary>
        IdentityMode IdentityMode { get; }

        /// <summary>
        /// Gets security mode which is required for consumption of Configuration service.
        /// </summary>
        EndpointSecurityMode ConfigurationServiceSecurity { get; }

        /// <summary>
        /// Gets names of all locations to lookup for farm configuration.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<string> ConfigurationServiceUrls { get; }

        /// <summary>
        /// Gets services configured for the farm.
        /// </summary>
        IFarmServices Services { get; }
    }
}
