using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Service.Common.Behaviors;

namespace ZalneZa.Service.Common.Proxy
{
    /// <summary>
    /// Factory that generates operation context and service instances for
    /// communication with serivices.
    /// </summary>
    public interface IServiceFactory : ITenantProvider, IFrameworkBehaviorProvider
    {
        /// <summary>
        /// Gets an object containing host service identification.
        /// </summary>
        ApplicationDescriptor HostService { get; }

        /// <summary>
        /// Gets service id of a calling Performance Service. Useful when service is calling
        /// another Dorveren BI service.
        /// </summary>
        ObjectId ServiceInstanceId { get; }

        /// <summary>
        /// Gets client security mode for a given service.
        /// </summary>
        /// <param name="service">Performance Service which is called.</param>
        /// <returns>Security mode.</returns>
        EndpointSecurityMode GetServiceSecurityMode(ApplicationRealm service);

        /// <summary>
        /// Gets services configured on this server.
        /// </summary>
        /// <param name="service">Performance Service sought.</param>
        /// <param name="endpoint">Name of endpoint sought.</param>
        /// <param name="useWorkers">Indicates whether search should return Performance Manager Service.</param>
        /// <returns>Service addresses.</returns>
        IEnumerable<string> GetServiceUrls(ApplicationRealm service, string endpoint, bool useWorkers);
    }
}
