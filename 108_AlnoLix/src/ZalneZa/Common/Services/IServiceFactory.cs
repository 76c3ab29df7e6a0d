/*
 * Adds to tenant access the hosting application, this instance's id, and per-service lookups of
 * endpoint security mode and URLs.
 */
namespace ZalneZa.Common.Services {
    using System.Collections.Generic;

    public interface IServiceFactory : ITenantProvider {
        ApplicationDescriptor HostService {
            get;
        }

        ObjectId ServiceInstanceId {
            get;
        }

        EndpointSecurityMode GetServiceSecurityMode(ApplicationRealm service);
        /// <summary>
        /// Returns an enumerable, so one service endpoint can resolve to several URLs.
        /// </summary>
        IEnumerable<string> GetServiceUrls(ApplicationRealm service, string endpoint, bool useWorkers);
    }
}
