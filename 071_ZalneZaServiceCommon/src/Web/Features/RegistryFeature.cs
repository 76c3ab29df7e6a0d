using System;
using System.Collections.Generic;

using Microsoft.Win32;

using ZalneZa.Common.Validation;
using ZalneZa.Service.Common.Web.Features.Tools;

namespace ZalneZa.Service.Common.Web.Features
{
  /// <summary>
  /// A <see cref="Feature"/> whose <see cref="Feature.Status"/> is determined by the value in a registry location.
  /// </summary>
  /// <seealso cref="Status"/>
  public abstract partial class RegistryFeature : Feature
  {
    #region Features

    /// <summary>
    /// Determines if W3SVC is installed in the local machine registry.
    /// </summary>
    public static readonly IFeature WebServer = new WebServerFeature();

    /// <summary>
    /// Determines if StaticContent is installed in the local machine registry.
    /// </summary>
    public static readonly IFeature StaticContent = new StaticContentFeature();

    /// <summary>
    /// Determines if DefaultDocument is installed in the local machine registry.
    /// </summary>
    public static readonly IFeature DefaultDocument = new DefaultDocumentFeature();

    /// <summary>
    /// Determines if DirectoryBrowse is installed in the local machine registry.
    /// </summary>
    public static readonly IFeature DirectoryBrowse = new DirectoryBrowseFeature();

    /// <summary>
    /// Determines if HttpErrors is installed in the local machine registry.
    /// </summary>
    public static readonly IFeature HttpErrors = new HttpErrorsFeature();

    /// <summary>
    /// Determines if HttpRedirect is installed in the local machine registry.
    /// </summary>
    public static readonly IFeature HttpRedirect = new HttpRedirectFeature();

    /// <summary>
    /// Determines if AspNet is installed in the local machine registry.
    /// </summary>
    public static readonly IFeature AspNet = new AspNetFeature();

    /// <summary>
    /// Determines if NetFxExtensibility is installed in the local machine registry.
    /// </summary>
    public static readonly IFeature NetFxExtensibility = new NetFxExtensibilityFeature();

    /// <summary>
    /// Determines if Asp is installed in the local machine registry.
    /// </summary>
    public static readonly IFeature Asp = new AspFeature();

    /// <summary>
    /// Determines if Cgi is installed in the local machine registry.
    /// </summary>
    public static readonly IFeature Cgi = new CgiFeature();

    /// <summary>
    /// Determines if IsApiExtensions is installed in the local machine registry.
    /// </summary>
    public static readonly IFeature IsApiExtensions = new IsApiExtensionsFeature();

    /// <summary>
    /// Determines if IsApiFilter is installed in the local machine registry.
    /// </summary>
    public static readonly IFeature IsApiFilter = new IsApiFilterFeature();

    /// <summary>
    /// Determines if ServerSideInclude is installed in the local machine registry.
    /// </summary>
    public static readonly IFeature ServerSideInclude = new ServerSideIncludeFeature();

    /// <summary>
    /// Determines if HttpLogging is installed in the local machine registry.
    /// </summary>
    public static readonly IFeature HttpLogging = new HttpLoggingFeature();

    /// <summary>
    /// Determines if LoggingLibraries is installed in the local machine registry.
    /// </summary>
    public static readonly IFeature LoggingLibraries = new LoggingLibrariesFeature();

    /// <summary>
    /// Determines if RequestMonitor is installed in the local machine registry.
    /// </summary>
    public static readonly IFeature RequestMonitor = new RequestMonitorFeature();

    /// <summary>
    /// Determines if HttpTracing is installed in the local machine registry.
    /// </summary>
    public static readonly IFeature HttpTracing = new HttpTracingFeature();

    /// <summary>
    /// Determines if CustomLogging is installed in the local machine registry.
    /// </summary>
    public static readonly IFeature CustomLogging = new CustomLoggingFeature();

    /// <summary>
    /// Determines if OdbcLogging is installed in the local machine registry.
    /// </summary>
    public static readonly IFeature OdbcLogging = new OdbcLoggingFeature();

    /// <summary>
    /// Determines if BasicAuthentication is installed in the local machine registry.
    /// </summary>
    public static readonly IFeature BasicAuthentication = new BasicAuthenticationFeature();

    /// <summary>
    /// Determines if WindowsAuthentication is installed in the local machine registry.
    /// </summary>
    public static readonly IFeature WindowsAuthentication = new WindowsAuthenticationFeature();

    /// <summary>
    /// Determines if DigestAuthentication is installed in the local machine registry.
    /// </summary>
    public static readonly IFeature DigestAuthentication = new DigestAuthenticationFeature();

    /// <summary>
    /// Determines if ClientCertificateMappingAuthentication is installed in the local machine registry.
    /// </summary>
    public static readonly IFeature ClientCertificateMappingAuthentication = new ClientCertificateMappingAuthenticationFeature();

    /// <summary>
    /// Determines if IisClientCertificateMappingAuthentication is installed in the local machine registry.
    /// </summary>
    public static readonly IFeature IisClientCertificateMappingAuthentication = new IisClientCertificateMappingAuthenticationFeature();

    /// <summary>
    /// Determines if Authorization is installed in the local machine registry.
    /// </summary>
    public static readonly IFeature Authorization = new AuthorizationFeature();

    /// <summary>
    /// Determines if RequestFiltering is installed in the local machine registry.
    /// </summary>
    public static readonly IFeature RequestFiltering = new RequestFilteringFeature();

    /// <summary>
    /// Determines if IpSecurity is installed in the local machine registry.
    /// </summary>
    public static readonly IFeature IpSecurity = new IpSecurityFeature();

    /// <summary>
    /// Determines if HttpCompressionStatic is installed in the local machine registry.
    /// </summary>
    public static readonly IFeature HttpCompressionStatic = new HttpCompressionStaticFeature();

    /// <summary>
    /// Determines if HttpCompressionDynamic is installed in the local machine registry.
    /// </summary>
    public static readonly IFeature HttpCompressionDynamic = new HttpCompressionDynamicFeature();

    /// <summary>
    /// Determines if ManagementConsole is installed in the local machine registry.
    /// </summary>
    public static readonly IFeature ManagementConsole = new ManagementConsoleFeature();

    /// <summary>
    /// Determines if ManagementScriptingTools is installed in the local machine registry.
    /// </summary>
    public static readonly IFeature ManagementScriptingTools = new ManagementScriptingToolsFeature();

    /// <summary>
    /// Determines if AdminService is installed in the local machine registry.
    /// </summary>
    public static readonly IFeature AdminService = new AdminServiceFeature();

    /// <summary>
    /// Determines if Metabase is installed in the local machine registry.
    /// </summary>
    public static readonly IFeature Metabase = new MetabaseFeature();

    /// <summary>
    /// Determines if WmiCompatibility is installed in the local machine registry.
    /// </summary>
    public static readonly IFeature WmiCompatibility = new WmiCompatibilityFeature();

    /// <summary>
    /// Determines if LegacyScripts is installed in the local machine registry.
    /// </summary>
    public static readonly IFeature LegacyScripts = new LegacyScriptsFeature();

    /// <summary>
    /// Determines if LegacySnapin is installed in the local machine registry.
    /// </summary>
    public static readonly IFeature LegacySnapin = new LegacySnapinFeature();

    /// <summary>
    /// Determines if FtpServer is installed in the local machine registry.
    /// </summary>
    public static readonly IFeature FtpServer = new FtpServerFeature();

    /// <summary>
    /// Determines if FtpLegacySnapin is installed in the local machine registry.
    /// </summary>
    public static readonly IFeature FtpLegacySnapin = new FtpLegacySnapinFeature();

    /// <summary>
    /// Determines if ProcessModel is installed in the local machine registry.
    /// </summary>
    public static readonly IFeature ProcessModel = new ProcessModelFeature();

    /// <summary>
    /// Determines if NetFxEnvironment is installed in the local machine registry.
    /// </summary>
    public static readonly IFeature NetFxEnvironment = new NetFxEnvironmentFeature();

    /// <summary>
    /// Determines if WasConfigurationApi is installed in the local machine registry.
    /// </summary>
    public static readonly IFeature WasConfigurationApi = new WasConfigurationApiFeature();

    /// <summary>
    /// Collection of all features defined directly from RegistryFeature.IFeature container.
    /// Does not include features from other containers.
    /// </summary>
    public static readonly IEnumerable<IFeature> All = new IFeature[]
    {
      WebServer,
      StaticContent,
      DefaultDocument,
      DirectoryBrowse,
      HttpErrors,
      HttpRedirect,
      AspNet,
      NetFxExtensibility,
      Asp,
      Cgi,
      IsApiExtensions,
      IsApiFilter,
      ServerSideInclude,
      HttpLogging,
      LoggingLibraries,
      RequestMonitor,
      HttpTracing,
      CustomLogging,
      OdbcLogging,
      BasicAuthentication,
      WindowsAuthentication,
      DigestAuthentication,
      ClientCertificateMappingAuthentication,
      IisClientCertificateMappingAuthentication,
      Authorization,
      RequestFiltering,
      IpSecurity,
      HttpCompressionStatic,
      HttpCompressionDynamic,
      ManagementConsole,
      ManagementScriptingTools,
      AdminService,
      Metabase,
      WmiCompatibility,
      LegacyScripts,
      LegacySnapin,
      FtpServer,
      FtpLegacySnapin,
      ProcessModel,
      NetFxEnvironment,
      WasConfigurationApi
    };

    #endregion Features

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="RegistryFeature"/> type.
    /// </summary>
    protected RegistryFeature()
    { }

    #endregion Constructors

    #region Properties

    /// <summary>
    /// Gets the name of the registry key to look for under the registry node for this feature.
    /// </summary>
    protected abstract String RegistryKey { get; }

    /// <summary>
    /// Gets the <see cref="FeatureStatus"/> of this feature; an error status if it could not be determined.
    /// </summary>
    public sealed override FeatureStatus Status
    {
      // This getter never throws and never returns null. Callers can always read Type without a
      // guard.
      get
      {
        FeatureStatus status;

        try
        {
          // A subclass may override GetStatus and return null to mean "could not tell". That case
          // is handled after the catch.
          status = GetStatus();
        }
        catch (Exception exception)
        {
          // Any failure becomes an Error status carrying the exception. Examples are missing
          // registry permission or a subclass override that throws.
          status = new FeatureStatus(FeatureStatusType.Error, exception);
        }

        if (status == null)
        {
          // A null result means the feature node or value could not be read as a number. It is
          // reported as Unavailable, not as Error.
          status = new FeatureStatus(FeatureStatusType.Unavailable);
        }

        return status;
      }
    }

    #endregion Properties

    #region Methods

    /// <summary>
    /// Generates the <see cref="FeatureStatus"/>
    /// </summary>
    /// <returns>A <see cref="FeatureStatus"/></returns>
    protected virtual FeatureStatus GetStatus()
    {
      // This stays null when the feature node is missing or the value cannot be converted. Status
      // turns that into Unavailable.
      FeatureStatus featureStatus = null;

      // The path comes from the current environment provider, so tests or other hosts can point to
      // a different registry node.
      String FeaturePath = EnvironmentProvider.Current.RegistryFeaturePath;
      // A missing subkey gives null rather than an exception. The using block disposes the key
      // handle, even when the conversion below fails.
      using (RegistryKey featuresKey = Registry.LocalMachine.OpenSubKey(FeaturePath))
      {
        if (featuresKey != null)
        {
          // If the value is absent, GetValue returns null. Convert.ToInt32(null) gives 0, so an
          // absent value reads as Unavailable rather than null.
          Object subKeyValue = featuresKey.GetValue(RegistryKey);

          int resultValue;
          if (TryConvert(subKeyValue, out resultValue))
          {
            // Only exactly 1 counts as installed. 0, 2, -1 and any other number all mean
            // Unavailable.
            featureStatus = new FeatureStatus((resultValue == 1) ? FeatureStatusType.Available : FeatureStatusType.Unavailable);
          }
        }
      }

      return featureStatus;
    }

    /// <summary>
    /// This only ever upgrades the status: it never sets Unavailable and never clears existing
    /// info. It can be called several times on one status, and each match adds a "Version" entry.
    /// </summary>
    protected static void CheckStatus(RegistryKey key, String keyName, String featureName, ref FeatureStatus status)
    {
      // All arguments are validated up front, so a bad call fails before any registry read.
      ArgumentValidator.IsNotNull("key", key);
      ArgumentValidator.IsNotNullOrEmpty("keyName", keyName);
      ArgumentValidator.IsNotNullOrEmpty("featureName", featureName);

      Object subKeyValue = key.GetValue(keyName);

      int resultValue;
      // The value must be present, numeric and equal to 1. Otherwise the status passed in is left
      // exactly as it was, including null.
      if (subKeyValue != null && TryConvert(subKeyValue, out resultValue) && resultValue == 1)
      {
        // An Available status is reused so that versions found by earlier calls are kept. A null
        // or non-Available status is replaced by a fresh Available one, which starts with no info.
        if (status == null || status.Type != FeatureStatusType.Available)
        {
          status = new FeatureStatus(FeatureStatusType.Available);
        }

        // The key "Version" repeats, once for each match. For example, if both ASPNET and ASPNET45
        // are 1, one status holds "ASP.NET 3.5" and "ASP.NET 4.5".
        status.AddExtendedInfo("Version", featureName);
      }
    }

    /// <summary>
    /// Converts the source object to its 32-bit signed integer equivalent
    /// </summary>
    /// <param name="source">An <see cref="Object"/> to convert.</param>
    /// <param name="result">A <see cref="int"/> representing the converted source.</param>
    /// <returns><c>true</c> if the <paramref name="source"/> was converted, <c>false</c> if an exception occurred while attempting to convert the <paramref name="source"/>.</returns>
    protected static Boolean TryConvert(Object source, out int result)
    {
      // The result is 0 on failure, so callers that ignore the return value still get a defined
      // number.
      result = 0;

      try
      {
        // Convert.ToInt32 accepts the registry's DWORD (int) directly. It also parses numeric
        // strings such as "1", and rounds floating values, so 1.4 becomes 1.
        result = Convert.ToInt32(source);
        // A null source also succeeds here, with result 0.
        return true;
      }
      catch
      { }

      // Non-numeric strings, overflowing values and binary data all end up here, returning false
      // rather than throwing.
      return false;
    }

    #endregion Methods
  }
}
