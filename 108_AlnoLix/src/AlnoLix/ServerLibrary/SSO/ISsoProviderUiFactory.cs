/*
 * Creates the UI pieces used to manage SSO providers: the list control, the UI wrapper around an
 * object, messages and help.
 */
using System;
using AlnoLix.SsoProvider;
using ZalneZa.Repository.SsoApi;

namespace AlnoLix.ServerLibrary.SSO
{
  public interface ISsoProviderUiFactory
  {
    ISsoProviderListControl CreateSsoProviderListControl(ISsoProviderListControlEvents events);
    ISsoProviderUI CreateAssemblySsoProviderUiWrapper(Object obj);
    ISsoProviderMessage CreateSsoProviderMessage();
    /// <summary>
    /// Both imported namespaces declare an ISsoProviderHelp, so the name is fully qualified here to
    /// pick the SsoApi one.
    /// </summary>
    global::ZalneZa.Repository.SsoApi.ISsoProviderHelp CreateSsoProviderHelp();
  }
}
