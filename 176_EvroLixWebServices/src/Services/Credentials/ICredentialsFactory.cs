/*
 * Adds provider lookups to the shared credentials factory, mapping credentials back to their
 * provider.
 */
using System;
using static ZalneZa.Repository.Sso.SsoDefinition;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Services.Credentials;

namespace EvroLix.WebServices.Services.Credentials
{
  public interface ICredentialsFactory : ZalneZa.ApplicationStudio.WebServices.DataContracts.Services.Credentials.ICredentialsFactory
  {
    /// <summary>
    /// The new keyword hides the inherited member of this name when it is called through this
    /// interface.
    /// </summary>
    new ICredentials CreateCredentials(Guid providerGuid, string userName, string password);
    bool GetProviderInfo(ICredentials credentials, out Guid providerGuid, out Provider providerType);
    Guid GetProviderGuid(ICredentials credentials);
  }
}
