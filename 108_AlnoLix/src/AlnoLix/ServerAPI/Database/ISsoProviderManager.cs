using ZalneZa.Repository.Sso;
using AlnoLix.Global;
using AlnoLix.ServerLibrary;
using AlnoLix.GlobalWeb;
using System;
using System.Collections.Generic;
using System.Resources;
#if OTLS2001
using OptimeLogSvr;
#endif
using Microsoft.Win32;


namespace AlnoLix.ServerAPI.Database
{
  /// <summary>
  /// This interface provides methods that associate a collection of such ISsoProviderVersion to a physical path.
  /// </summary>
  public interface ISsoProviderManager : IDisposable
  {
    /// <summary>
    ///  The basic SSO provider that handles manual users and group
    /// </summary>
    ISsoProviderInformation BasicProvider { get; }
    /// <summary>
    ///  All physicaly existing SSO provider. Note that an SSO that is missing the physical path is still listed here.
    /// </summary>
    ISsoProviderInformations Providers { get; }
    /// <summary>
    ///  All potentialy existing SSO provider versions.
    /// </summary>
    IEnumerable<ISsoProviderVersion> Versions { get; }

    /// <summary>
    /// Registers a new provider for read only usage. The methods recognizes the appropriate provider and installes it in the directory specified. 
    /// Also updates the sso database.
    /// If the same provider or a newer version is already installed, the methods returns this provider informations.
    /// Typically this is used for custom sso providers.
    /// </summary>
    /// <param name="paths">Installation path</param>
    ISsoProviderInformation RegisterSsoProvider(Dictionary<ISsoProviderVersion, string> paths);



    ISsoProviderInformation RegisterSsoProvider(string path, string driverName);

    /// <summary>
    /// Inserts missing custom providers. ReadOnly providers.
    /// </summary>
    void EnsureSsoProviderDbConsistency(ISsoProviderInformation provider);

    void UpdateSsoProvider(ISsoProviderInformation provider, string path);

    void UnregisterSsoProvider(ISsoProviderInformation provider);
  }
}
