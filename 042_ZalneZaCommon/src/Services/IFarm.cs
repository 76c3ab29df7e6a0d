/*
 * Read-only view of a farm: its id, identity mode, configuration service security and
 * configuration service URLs.
 */
using System.Collections.Generic;

namespace ZalneZa.Common.Services
{
  public interface IFarm
  {
    ObjectId Id { get; }
    IdentityMode IdentityMode { get; }
    EndpointSecurityMode ConfigurationServiceSecurity { get; }
    IReadOnlyCollection<string> ConfigurationServiceUrls { get; }
  }
}
