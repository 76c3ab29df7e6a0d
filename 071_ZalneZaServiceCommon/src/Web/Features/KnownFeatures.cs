/*
 * Gathers the web-server feature singletons into one public catalogue and builds two derived
 * collections from them. Each named field re-exposes the instance held by RegistryFeature or
 * CommonFeatures, so a reference taken here is the same object those types hand out. All
 * concatenates the registry, console-tool and common collections into a List once, during type
 * initialisation. RequiredByDashboards is also computed once at type initialisation, so the
 * web-server version check it relies on is read a single time per process, and later changes on
 * the machine are not reflected in it.
 */
using System.Collections.Generic;
using System.Linq;

using ZalneZa.Service.Common.Web.Features.Tools;

namespace ZalneZa.Service.Common.Web.Features
{
  /// <summary>
  /// Series of <see cref="IFeature"/> that are common dependencies across Performance Management solutions.
  /// </summary>
  public static class KnownFeatures
  {
    #region Features

    /// <summary>
    /// Reading RegistryFeature's static field makes C# run that type's initialiser first, so these
    /// copies never see an unset reference.
    /// </summary>
    public static readonly IFeature WebServer = RegistryFeature.WebServer;

    public static readonly IFeature StaticContent = RegistryFeature.StaticContent;
    public static readonly IFeature DefaultDocument = RegistryFeature.DefaultDocument;
    public static readonly IFeature DirectoryBrowse = RegistryFeature.DirectoryBrowse;
    public static readonly IFeature HttpErrors = RegistryFeature.HttpErrors;
    public static readonly IFeature HttpRedirect = RegistryFeature.HttpRedirect;

    public static readonly IFeature AspNet = RegistryFeature.AspNet;
    public static readonly IFeature NetFxExtensibility = RegistryFeature.NetFxExtensibility;
    public static readonly IFeature Asp = RegistryFeature.Asp;
    public static readonly IFeature Cgi = RegistryFeature.Cgi;
    public static readonly IFeature IsApiExtensions = RegistryFeature.IsApiExtensions;
    public static readonly IFeature IsApiFilter = RegistryFeature.IsApiFilter;
    public static readonly IFeature ServerSideInclude = RegistryFeature.ServerSideInclude;

    public static readonly IFeature HttpLogging = RegistryFeature.HttpLogging;
    public static readonly IFeature LoggingLibraries = RegistryFeature.LoggingLibraries;
    public static readonly IFeature RequestMonitor = RegistryFeature.RequestMonitor;
    public static readonly IFeature HttpTracing = RegistryFeature.HttpTracing;
    public static readonly IFeature CustomLogging = RegistryFeature.CustomLogging;
    public static readonly IFeature OdbcLogging = RegistryFeature.OdbcLogging;

    public static readonly IFeature BasicAuthentication = RegistryFeature.BasicAuthentication;
    public static readonly IFeature WindowsAuthentication = RegistryFeature.WindowsAuthentication;
    public static readonly IFeature DigestAuthentication = RegistryFeature.DigestAuthentication;
    public static readonly IFeature ClientCertificateMappingAuthentication = RegistryFeature.ClientCertificateMappingAuthentication;
    public static readonly IFeature IisClientCertificateMappingAuthenticatin = RegistryFeature.IisClientCertificateMappingAuthentication;
    public static readonly IFeature Authorization = RegistryFeature.Authorization;
    public static readonly IFeature RequestFiltering = RegistryFeature.RequestFiltering;
    public static readonly IFeature IpSecurity = RegistryFeature.IpSecurity;

    public static readonly IFeature HttpCompressionStatic = RegistryFeature.HttpCompressionStatic;
    public static readonly IFeature HttpCompressionDynamic = RegistryFeature.HttpCompressionDynamic;

    public static readonly IFeature ManagementConsole = RegistryFeature.ManagementConsole;
    public static readonly IFeature ManagementScriptingTools = RegistryFeature.ManagementScriptingTools;
    public static readonly IFeature AdminService = RegistryFeature.AdminService;

    public static readonly IFeature Metabase = RegistryFeature.Metabase;
    public static readonly IFeature WmiCompatibility = RegistryFeature.WmiCompatibility;
    public static readonly IFeature LegacyScripts = RegistryFeature.LegacyScripts;
    public static readonly IFeature LegacySnapin = RegistryFeature.LegacySnapin;

    public static readonly IFeature FtpServer = RegistryFeature.FtpServer;
    public static readonly IFeature FtpLegacySnapin = RegistryFeature.FtpLegacySnapin;

    public static readonly IFeature ProcessModel = RegistryFeature.ProcessModel;
    public static readonly IFeature NetFxEnvironment = RegistryFeature.NetFxEnvironment;
    public static readonly IFeature WasConfigurationApi = RegistryFeature.WasConfigurationApi;

    /// <summary>
    /// These two come from CommonFeatures rather than the registry set; HttpActivation is also the
    /// feature appended conditionally to RequiredByDashboards.
    /// </summary>
    public static readonly IFeature AspNetInstallation = CommonFeatures.AspNetInstallation;
    public static readonly IFeature HttpActivation = CommonFeatures.HttpActivation;

    /// <summary>
    /// Collection of all available features.
    /// </summary>
    public static readonly IEnumerable<IFeature> All =
      new List<IFeature>(RegistryFeature.All
        .Concat(ConsoleToolFeature.All)
        .Concat(CommonFeatures.All));

    /// <summary>
    /// Collection of all features required to host Business Services and Dashboards.
    /// </summary>
    public static readonly IEnumerable<IFeature> RequiredByDashboards = CreateRequiredByDashboards();

    #endregion Features

    #region Methods

    /// <summary>
    /// Builds the dashboard prerequisite list: ten fixed features, plus HttpActivation when the web
    /// server is 8.0 or newer, giving ten or eleven entries. It reads only other types' fields, so
    /// the textual order of this class's own initialisers does not affect it even though it runs
    /// from one of them.
    /// </summary>
    private static IEnumerable<IFeature> CreateRequiredByDashboards()
    {
      // ConsoleToolFeature.AspNetRegistration has no named field in this class and reaches callers
      // only through this list and All.
      List<IFeature> features = new List<IFeature>
      {
        RegistryFeature.StaticContent,
        RegistryFeature.DefaultDocument,
        RegistryFeature.AspNet,
        RegistryFeature.NetFxExtensibility,
        RegistryFeature.IsApiExtensions,
        RegistryFeature.IsApiFilter,
        RegistryFeature.BasicAuthentication,
        RegistryFeature.WindowsAuthentication,
        CommonFeatures.AspNetInstallation,
        ConsoleToolFeature.AspNetRegistration
      };

      // If version of WebServer is >= 8.0 add HttpActivation feature
      if (WebServerInfo.IsWebServer80OrNewer)
      {
        // Example: where IsWebServer80OrNewer is false the result holds ten entries; where it is
        // true it holds eleven, with HttpActivation last.
        features.Add(CommonFeatures.HttpActivation);
      }

      // The List is returned typed as IEnumerable and stored once, so every reader of
      // RequiredByDashboards gets this same instance.
      return features;
    }

    #endregion Methods
  }
}
