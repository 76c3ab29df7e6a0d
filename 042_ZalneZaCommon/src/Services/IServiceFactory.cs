/*
 * Service host context that also provides tenants. It exposes the host descriptor and instance id,
 * and resolves a service's security mode and URLs per endpoint, with a useWorkers switch.
 */
using System.Collections.Generic;
using ZalneZa.Common.Security;

namespace ZalneZa.Common.Services
{
  public interface IServiceFactory : ITenantProvider
  {
    ApplicationDescriptor HostService { get; }
    ObjectId ServiceInstanceId { get; }

    EndpointSecurityMode GetServiceSecurityMode(ApplicationRealm service);

    IEnumerable<string> GetServiceUrls(ApplicationRealm service, string endpoint, bool useWorkers);
  }
}
