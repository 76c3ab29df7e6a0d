/*
 * Supplies the concrete registry-backed features: each is a stateless private subclass that
 * supplies a display label, the name of a value under the machine's feature registry path, and its
 * group. RegistryFeature creates one instance of each as a static field. Its sealed Status
 * property calls GetStatus, turning a thrown exception into an Error status and a null result into
 * Unavailable. By default GetStatus reads the named value from HKLM and reports Available only
 * when that value converts to 1. The ASP.NET and .NET Extensibility features override GetStatus so
 * that, on Windows 8 or newer, they also read version-specific values and record which versions
 * are present.
 */
using System;

using Microsoft.Win32;

using ZalneZa.Service.Common.Web.Features.Tools;

namespace ZalneZa.Service.Common.Web.Features
{
  public abstract partial class RegistryFeature
  {
    /// <summary>
    /// Represents the web server service itself. It is the only feature here whose group is Main,
    /// and it is not in the KnownFeatures dashboard requirement list.
    /// </summary>
    private sealed class WebServerFeature : RegistryFeature
    {
      #region Properties
      public override String DisplayName
      {
        get { return "Web Server"; }
      }

      /// <summary>
      /// The base GetStatus reads this name with GetValue on the key at
      /// EnvironmentProvider.Current.RegistryFeaturePath, so it names a value, not a subkey. A
      /// DWORD 1 or a string "1" converts to 1 and gives Available. An absent value converts from
      /// null to 0 and gives Unavailable. A non-numeric string fails conversion, so GetStatus
      /// returns null, which Status also reports as Unavailable.
      /// </summary>
      protected override String RegistryKey
      {
        get { return "W3SVC"; }
      }

      /// <summary>
      /// Returns the shared KnownGroups instance on each access rather than capturing it at
      /// construction, so these singletons do not depend on KnownGroups being initialised before
      /// them.
      /// </summary>
      public override FeatureGroup Group
      {
        get { return KnownGroups.Main; }
      }

      #endregion Properties
    }

    /// <summary>
    /// One of five features in this file in the Common HTTP group. The label is for display only;
    /// detection depends solely on RegistryKey matching the registry value name, and registry names
    /// compare without regard to case.
    /// </summary>
    private sealed class StaticContentFeature : RegistryFeature
    {
      #region Properties

      public override String DisplayName
      {
        get { return "Static Content"; }
      }

      protected override String RegistryKey
      {
        get { return "StaticContent"; }
      }

      public override FeatureGroup Group
      {
        get { return KnownGroups.CommonHttp; }
      }

      #endregion Properties
    }

    private sealed class DefaultDocumentFeature : RegistryFeature
    {
      #region Properties

      public override String DisplayName
      {
        get { return "Default Document"; }
      }

      protected override String RegistryKey
      {
        get { return "DefaultDocument"; }
      }

      public override FeatureGroup Group
      {
        get { return KnownGroups.CommonHttp; }
      }

      #endregion Properties
    }

    /// <summary>
    /// Shown as Directory Browsing, but the value read is DirectoryBrowse, so renaming the label
    /// does not change detection.
    /// </summary>
    private sealed class DirectoryBrowseFeature : RegistryFeature
    {
      #region Properties

      public override String DisplayName
      {
        get { return "Directory Browsing"; }
      }

      protected override String RegistryKey
      {
        get { return "DirectoryBrowse"; }
      }

      public override FeatureGroup Group
      {
        get { return KnownGroups.CommonHttp; }
      }

      #endregion Properties
    }

    private sealed class HttpErrorsFeature : RegistryFeature
    {
      #region Properties

      public override String DisplayName
      {
        get { return "HTTP Errors"; }
      }

      protected override String RegistryKey
      {
        get { return "HttpErrors"; }
      }

      public override FeatureGroup Group
      {
        get { return KnownGroups.CommonHttp; }
      }

      #endregion Properties
    }

    private sealed class HttpRedirectFeature : RegistryFeature
    {
      #region Properties

      public override String DisplayName
      {
        get { return "HTTP Redirection"; }
      }

      protected override String RegistryKey
      {
        get { return "HttpRedirect"; }
      }

      public override FeatureGroup Group
      {
        get { return KnownGroups.CommonHttp; }
      }

      #endregion Properties
    }

    /// <summary>
    /// Besides the base single-value check, this class adds per-version detail through its
    /// GetStatus override.
    /// </summary>
    private sealed class AspNetFeature : RegistryFeature
    {
      #region Properties

      public override String DisplayName
      {
        get { return "ASP.NET"; }
      }

      protected override String RegistryKey
      {
        get { return "ASPNET"; }
      }

      public override FeatureGroup Group
      {
        get { return KnownGroups.ApplicationDevelopment; }
      }

      #endregion Properties

      /// <summary>
      /// Starts from the generic single-value result and, on Windows 8 or newer, adds version
      /// information through CheckStatus. Each CheckStatus call that finds its value equal to 1
      /// makes the result Available if it is not already, then adds a Version entry with the given
      /// label. Values that are absent, unconvertible or not 1 leave the result untouched.
      /// </summary>
      protected override FeatureStatus GetStatus()
      {
        // This result may be null (no feature key, or a value that will not convert), Available or
        // Unavailable. Exceptions from here propagate to Status, which reports them as Error.
        FeatureStatus result = base.GetStatus();

        // On older systems the method returns exactly the base result, with no Version entries.
        if (OperatingSystemInfo.IsWindows8OrNewer)
        {
          // If IIS8 or higher
          // parent fx ASPNET value represents ASP.Net 3.5
          // ASPNET45 represents ASP.Net 4.5
          // ASPNET*

          String FeaturePath = EnvironmentProvider.Current.RegistryFeaturePath;
          // Opens the feature path a second time, independently of the base call. If the key is
          // missing, the base result is returned unchanged.
          using (RegistryKey featuresKey = Registry.LocalMachine.OpenSubKey(FeaturePath))
          {
            if (featuresKey != null)
            {
              // Example: ASPNET = 1 and ASPNET45 = 0 keeps the base Available status and adds the
              // entry ASP.NET 3.5. ASPNET = 0 and ASPNET45 = 1 starts as Unavailable; the next
              // call replaces it with a new Available status that carries only ASP.NET 4.5.
              CheckStatus(featuresKey, "ASPNET", "ASP.NET 3.5", ref result);
              // With both values equal to 1, the same status object receives the 3.5 entry and
              // then the 4.5 entry, so the call order sets the order of the entries.
              CheckStatus(featuresKey, "ASPNET45", "ASP.NET 4.5", ref result);
            }
          }
        }

        // A null result here becomes Unavailable in Status.
        return result;
      }
    }

    /// <summary>
    /// Follows the same two-stage pattern as the ASP.NET feature, with NetFxExtensibility and
    /// NetFxExtensibility45 as the values it checks.
    /// </summary>
    private sealed class NetFxExtensibilityFeature : RegistryFeature
    {
      #region Properties

      public override String DisplayName
      {
        get { return ".NET Extensibility"; }
      }

      protected override String RegistryKey
      {
        get { return "NetFxExtensibility"; }
      }

      public override FeatureGroup Group
      {
        get { return KnownGroups.ApplicationDevelopment; }
      }

      #endregion Properties

      /// <summary>
      /// Mirrors the ASP.NET override step for step; only the value names and version labels
      /// differ, so a change to the logic of one applies equally to the other.
      /// </summary>
      protected override FeatureStatus GetStatus()
      {
        FeatureStatus result = base.GetStatus();

        if (OperatingSystemInfo.IsWindows8OrNewer)
        {
          // If IIS8 or higher
          // parent fx NetFxExtensibility value represents Net fx extensibility 3.5
          // NetFxExtensibility45 represents Net fx extensibility 4.5
          // NetFxExtensibility*

          String FeaturePath = EnvironmentProvider.Current.RegistryFeaturePath;
          // If this key is missing, the base result is kept. Because the base call read the same
          // path, that result is normally null, which Status reports as Unavailable.
          using (RegistryKey featuresKey = Registry.LocalMachine.OpenSubKey(FeaturePath))
          {
            if (featuresKey != null)
            {
              // Example: NetFxExtensibility = 1 and NetFxExtensibility45 = 1 yield one Available
              // status with the entries .NET Extensibility 3.5 and then .NET Extensibility 4.5.
              CheckStatus(featuresKey, "NetFxExtensibility", ".NET Extensibility 3.5", ref result);
              CheckStatus(featuresKey, "NetFxExtensibility45", ".NET Extensibility 4.5", ref result);
            }
          }
        }

        return result;
      }

    }

    /// <summary>
    /// This feature and all features declared after it use only the base GetStatus: Available when
    /// their value converts to 1, Unavailable otherwise, and Error if reading throws.
    /// </summary>
    private sealed class AspFeature : RegistryFeature
    {
      #region Properties

      public override String DisplayName
      {
        get { return "ASP"; }
      }

      protected override String RegistryKey
      {
        get { return "ASP"; }
      }

      public override FeatureGroup Group
      {
        get { return KnownGroups.ApplicationDevelopment; }
      }

      #endregion Properties
    }

    private sealed class CgiFeature : RegistryFeature
    {
      #region Properties

      public override String DisplayName
      {
        get { return "CGI"; }
      }

      protected override String RegistryKey
      {
        get { return "CGI"; }
      }

      public override FeatureGroup Group
      {
        get { return KnownGroups.ApplicationDevelopment; }
      }

      #endregion Properties
    }

    /// <summary>
    /// The value name is ISAPIExtensions; its capitalisation differs from the class name, which
    /// does not matter because the lookup ignores case.
    /// </summary>
    private sealed class IsApiExtensionsFeature : RegistryFeature
    {
      #region Properties

      public override String DisplayName
      {
        get { return "ISAPI Extensions"; }
      }

      protected override String RegistryKey
      {
        get { return "ISAPIExtensions"; }
      }

      public override FeatureGroup Group
      {
        get { return KnownGroups.ApplicationDevelopment; }
      }

      #endregion Properties
    }

    private sealed class IsApiFilterFeature : RegistryFeature
    {
      #region Properties

      public override String DisplayName
      {
        get { return "ISAPI Filters"; }
      }

      protected override String RegistryKey
      {
        get { return "ISAPIFilter"; }
      }

      public override FeatureGroup Group
      {
        get { return KnownGroups.ApplicationDevelopment; }
      }

      #endregion Properties
    }

    /// <summary>
    /// The label reads Server-Side Includes and the value name ServerSideInclude; only the value
    /// name drives detection.
    /// </summary>
    private sealed class ServerSideIncludeFeature : RegistryFeature
    {
      #region Properties

      public override String DisplayName
      {
        get { return "Server-Side Includes"; }
      }

      protected override String RegistryKey
      {
        get { return "ServerSideInclude"; }
      }

      public override FeatureGroup Group
      {
        get { return KnownGroups.ApplicationDevelopment; }
      }

      #endregion Properties
    }

    /// <summary>
    /// First of six features in this file in the Health and Diagnostics group.
    /// </summary>
    private sealed class HttpLoggingFeature : RegistryFeature
    {
      #region Properties

      public override String DisplayName
      {
        get { return "HTTP Logging"; }
      }

      protected override String RegistryKey
      {
        get { return "HttpLogging"; }
      }

      public override FeatureGroup Group
      {
        get { return KnownGroups.HealthAndDiagnostics; }
      }

      #endregion Properties
    }

    private sealed class LoggingLibrariesFeature : RegistryFeature
    {
      #region Properties

      public override String DisplayName
      {
        get { return "Logging Tools"; }
      }

      protected override String RegistryKey
      {
        get { return "LoggingLibraries"; }
      }

      public override FeatureGroup Group
      {
        get { return KnownGroups.HealthAndDiagnostics; }
      }

      #endregion Properties
    }

    private sealed class RequestMonitorFeature : RegistryFeature
    {
      #region Properties

      public override String DisplayName
      {
        get { return "Request Monitor"; }
      }

      protected override String RegistryKey
      {
        get { return "RequestMonitor"; }
      }

      public override FeatureGroup Group
      {
        get { return KnownGroups.HealthAndDiagnostics; }
      }

      #endregion Properties
    }

    /// <summary>
    /// Shown as Tracing, but detection reads the HttpTracing value.
    /// </summary>
    private sealed class HttpTracingFeature : RegistryFeature
    {
      #region Properties

      public override String DisplayName
      {
        get { return "Tracing"; }
      }

      protected override String RegistryKey
      {
        get { return "HttpTracing"; }
      }

      public override FeatureGroup Group
      {
        get { return KnownGroups.HealthAndDiagnostics; }
      }

      #endregion Properties
    }

    private sealed class CustomLoggingFeature : RegistryFeature
    {
      #region Properties

      public override String DisplayName
      {
        get { return "Custom Logging"; }
      }

      protected override String RegistryKey
      {
        get { return "CustomLogging"; }
      }

      public override FeatureGroup Group
      {
        get { return KnownGroups.HealthAndDiagnostics; }
      }

      #endregion Properties
    }

    /// <summary>
    /// The value name is ODBCLogging; the difference in case from the class name has no effect on
    /// the lookup.
    /// </summary>
    private sealed class OdbcLoggingFeature : RegistryFeature
    {
      #region Properties

      public override String DisplayName
      {
        get { return "ODBC Logging"; }
      }

      protected override String RegistryKey
      {
        get { return "ODBCLogging"; }
      }

      public override FeatureGroup Group
      {
        get { return KnownGroups.HealthAndDiagnostics; }
      }

      #endregion Properties
    }

    /// <summary>
    /// First of eight Security features in this file. BasicAuthentication and WindowsAuthentication
    /// are also on the KnownFeatures dashboard requirement list.
    /// </summary>
    private sealed class BasicAuthenticationFeature : RegistryFeature
    {
      #region Properties

      public override String DisplayName
      {
        get { return "Basic Authentication"; }
      }

      protected override String RegistryKey
      {
        get { return "BasicAuthentication"; }
      }

      public override FeatureGroup Group
      {
        get { return KnownGroups.Security; }
      }

      #endregion Properties
    }

    private sealed class WindowsAuthenticationFeature : RegistryFeature
    {
      #region Properties

      public override String DisplayName
      {
        get { return "Windows Authentication"; }
      }

      protected override String RegistryKey
      {
        get { return "WindowsAuthentication"; }
      }

      public override FeatureGroup Group
      {
        get { return KnownGroups.Security; }
      }

      #endregion Properties
    }

    private sealed class DigestAuthenticationFeature : RegistryFeature
    {
      #region Properties

      public override String DisplayName
      {
        get { return "Digest Authentication"; }
      }

      protected override String RegistryKey
      {
        get { return "DigestAuthentication"; }
      }

      public override FeatureGroup Group
      {
        get { return KnownGroups.Security; }
      }

      #endregion Properties
    }

    private sealed class ClientCertificateMappingAuthenticationFeature : RegistryFeature
    {
      #region Properties

      public override String DisplayName
      {
        get { return "Client Certificate Mapping Authentication"; }
      }

      protected override String RegistryKey
      {
        get { return "ClientCertificateMappingAuthentication"; }
      }

      public override FeatureGroup Group
      {
        get { return KnownGroups.Security; }
      }

      #endregion Properties
    }

    private sealed class IisClientCertificateMappingAuthenticationFeature : RegistryFeature
    {
      #region Properties

      public override String DisplayName
      {
        get { return "IIS Client Certificate Mapping Authentication"; }
      }

      protected override String RegistryKey
      {
        get { return "IISClientCertificateMappingAuthentication"; }
      }

      public override FeatureGroup Group
      {
        get { return KnownGroups.Security; }
      }

      #endregion Properties
    }

    /// <summary>
    /// Shown as URL Authorization; the value read is Authorization.
    /// </summary>
    private sealed class AuthorizationFeature : RegistryFeature
    {
      #region Properties

      public override String DisplayName
      {
        get { return "URL Authorization"; }
      }

      protected override String RegistryKey
      {
        get { return "Authorization"; }
      }

      public override FeatureGroup Group
      {
        get { return KnownGroups.Security; }
      }

      #endregion Properties
    }

    private sealed class RequestFilteringFeature : RegistryFeature
    {
      #region Properties

      public override String DisplayName
      {
        get { return "Request Filtering"; }
      }

      protected override String RegistryKey
      {
        get { return "RequestFiltering"; }
      }

      public override FeatureGroup Group
      {
        get { return KnownGroups.Security; }
      }

      #endregion Properties
    }

    /// <summary>
    /// Shown as IP and Domain Restrictions; the value read is IPSecurity.
    /// </summary>
    private sealed class IpSecurityFeature : RegistryFeature
    {
      #region Properties

      public override String DisplayName
      {
        get { return "IP and Domain Restrictions"; }
      }

      protected override String RegistryKey
      {
        get { return "IPSecurity"; }
      }

      public override FeatureGroup Group
      {
        get { return KnownGroups.Security; }
      }

      #endregion Properties
    }

    /// <summary>
    /// Static and dynamic compression are read from separate values, so either can be Available
    /// without the other.
    /// </summary>
    private sealed class HttpCompressionStaticFeature : RegistryFeature
    {
      #region Properties

      public override String DisplayName
      {
        get { return "Static Content Compression"; }
      }

      protected override String RegistryKey
      {
        get { return "HttpCompressionStatic"; }
      }

      public override FeatureGroup Group
      {
        get { return KnownGroups.Performance; }
      }

      #endregion Properties
    }

    private sealed class HttpCompressionDynamicFeature : RegistryFeature
    {
      #region Properties

      public override String DisplayName
      {
        get { return "Dynamic Content Compression"; }
      }

      protected override String RegistryKey
      {
        get { return "HttpCompressionDynamic"; }
      }

      public override FeatureGroup Group
      {
        get { return KnownGroups.Performance; }
      }

      #endregion Properties
    }

    /// <summary>
    /// Its label is the same as LegacySnapinFeature's; only their value names and groups differ.
    /// </summary>
    private sealed class ManagementConsoleFeature : RegistryFeature
    {
      #region Properties

      public override String DisplayName
      {
        get { return "IIS Management Console"; }
      }

      protected override String RegistryKey
      {
        get { return "ManagementConsole"; }
      }

      public override FeatureGroup Group
      {
        get { return KnownGroups.ManagementTools; }
      }

      #endregion Properties
    }

    private sealed class ManagementScriptingToolsFeature : RegistryFeature
    {
      #region Properties

      public override String DisplayName
      {
        get { return "IIS Management Scripts and Tools"; }
      }

      protected override String RegistryKey
      {
        get { return "ManagementScriptingTools"; }
      }

      public override FeatureGroup Group
      {
        get { return KnownGroups.ManagementTools; }
      }

      #endregion Properties
    }

    /// <summary>
    /// Shown as Management Service; the value read is AdminService.
    /// </summary>
    private sealed class AdminServiceFeature : RegistryFeature
    {
      #region Properties

      public override String DisplayName
      {
        get { return "Management Service"; }
      }

      protected override String RegistryKey
      {
        get { return "AdminService"; }
      }

      public override FeatureGroup Group
      {
        get { return KnownGroups.ManagementTools; }
      }

      #endregion Properties
    }

    /// <summary>
    /// First of four features in this file in the IIS 6 compatibility group.
    /// </summary>
    private sealed class MetabaseFeature : RegistryFeature
    {
      #region Properties

      public override String DisplayName
      {
        get { return "IIS Metabase Compatibility"; }
      }

      protected override String RegistryKey
      {
        get { return "Metabase"; }
      }

      public override FeatureGroup Group
      {
        get { return KnownGroups.Iis6ManagementCompatibility; }
      }

      #endregion Properties
    }

    private sealed class WmiCompatibilityFeature : RegistryFeature
    {
      #region Properties

      public override String DisplayName
      {
        get { return "IIS 6 WMI Compatibility"; }
      }

      protected override String RegistryKey
      {
        get { return "WMICompatibility"; }
      }

      public override FeatureGroup Group
      {
        get { return KnownGroups.Iis6ManagementCompatibility; }
      }

      #endregion Properties
    }

    private sealed class LegacyScriptsFeature : RegistryFeature
    {
      #region Properties

      public override String DisplayName
      {
        get { return "IIS 6 Sripting Tools"; }
      }

      protected override String RegistryKey
      {
        get { return "LegacyScripts"; }
      }

      public override FeatureGroup Group
      {
        get { return KnownGroups.Iis6ManagementCompatibility; }
      }

      #endregion Properties
    }

    /// <summary>
    /// Reads LegacySnapin, the same value as FtpLegacySnapinFeature under the same path, so both
    /// report the same status for the same registry state.
    /// </summary>
    private sealed class LegacySnapinFeature : RegistryFeature
    {
      #region Properties

      public override String DisplayName
      {
        get { return "IIS Management Console"; }
      }

      protected override String RegistryKey
      {
        get { return "LegacySnapin"; }
      }

      public override FeatureGroup Group
      {
        get { return KnownGroups.Iis6ManagementCompatibility; }
      }

      #endregion Properties
    }

    /// <summary>
    /// Detection reads the FTPServer value for this feature.
    /// </summary>
    private sealed class FtpServerFeature : RegistryFeature
    {
      #region Properties

      public override String DisplayName
      {
        get { return "FTP Server"; }
      }

      protected override String RegistryKey
      {
        get { return "FTPServer"; }
      }

      public override FeatureGroup Group
      {
        get { return KnownGroups.FtpPublishingService; }
      }

      #endregion Properties
    }

    /// <summary>
    /// Shares its value name with LegacySnapinFeature, so the FTP snap-in entry cannot differ in
    /// status from the IIS 6 console entry.
    /// </summary>
    private sealed class FtpLegacySnapinFeature : RegistryFeature
    {
      #region Properties

      public override String DisplayName
      {
        get { return "FTP Management snap-in"; }
      }

      protected override String RegistryKey
      {
        get { return "LegacySnapin"; }
      }

      public override FeatureGroup Group
      {
        get { return KnownGroups.FtpPublishingService; }
      }

      #endregion Properties
    }

    /// <summary>
    /// First of three features in this file in the Windows Process Activation Service group.
    /// </summary>
    private sealed class ProcessModelFeature : RegistryFeature
    {
      #region Properties

      public override String DisplayName
      {
        get { return "Process Model"; }
      }

      protected override String RegistryKey
      {
        get { return "ProcessModel"; }
      }

      public override FeatureGroup Group
      {
        get { return KnownGroups.WindowsProcessActivationService; }
      }

      #endregion Properties
    }

    private sealed class NetFxEnvironmentFeature : RegistryFeature
    {
      #region Properties

      public override String DisplayName
      {
        get { return ".NET Environment"; }
      }

      protected override String RegistryKey
      {
        get { return "NetFxEnvironment"; }
      }

      public override FeatureGroup Group
      {
        get { return KnownGroups.WindowsProcessActivationService; }
      }

      #endregion Properties
    }

    /// <summary>
    /// The value name is WASConfigurationAPI; because the lookup ignores case, its capitalisation
    /// need not match the class name.
    /// </summary>
    private sealed class WasConfigurationApiFeature : RegistryFeature
    {
      #region Properties

      public override String DisplayName
      {
        get { return "Configuration APIs"; }
      }

      protected override String RegistryKey
      {
        get { return "WASConfigurationAPI"; }
      }

      public override FeatureGroup Group
      {
        get { return KnownGroups.WindowsProcessActivationService; }
      }

      #endregion Properties
    }
  }
}
