/*
 * Defines the fixed set of feature groups, each a singleton identified by its display label, plus
 * a collection listing them in declaration order. Features return these instances from their Group
 * property, so all features in one group share a single group object.
 */
using System.Collections.Generic;

namespace ZalneZa.Service.Common.Web.Features
{
  /// <summary>
  /// Browserable series of <see cref="FeatureGroup"/> defined by Microsoft.
  /// </summary>
  public static class KnownGroups
  {
    /// <summary>
    /// Among the registry features, only WebServerFeature reports this group.
    /// </summary>
    public static readonly FeatureGroup Main = new FeatureGroup("Main");
    public static readonly FeatureGroup CommonHttp = new FeatureGroup("Common HTTP");
    public static readonly FeatureGroup ApplicationDevelopment = new FeatureGroup("Application Development");
    public static readonly FeatureGroup HealthAndDiagnostics = new FeatureGroup("Health and Diagnostics");
    public static readonly FeatureGroup Security = new FeatureGroup("Security");
    public static readonly FeatureGroup Performance = new FeatureGroup("Performance");
    public static readonly FeatureGroup ManagementTools = new FeatureGroup("Management Tools");
    public static readonly FeatureGroup Iis6ManagementCompatibility = new FeatureGroup("IIS 6 Management Tools");
    public static readonly FeatureGroup FtpPublishingService = new FeatureGroup("FTP Publishing Service");
    public static readonly FeatureGroup WindowsProcessActivationService = new FeatureGroup("Windows Process Activation Service");
    /// <summary>
    /// None of the registry features reports Custom.
    /// </summary>
    public static readonly FeatureGroup Custom = new FeatureGroup("Custom");

    /// <summary>
    /// Static initialisers run in text order, so every group above is already set when this array
    /// is built; the array keeps that declaration order.
    /// </summary>
    public static readonly IEnumerable<FeatureGroup> All = new[]
    {
      Main,
      CommonHttp,
      ApplicationDevelopment,
      HealthAndDiagnostics,
      Security,
      Performance,
      ManagementTools,
      Iis6ManagementCompatibility,
      FtpPublishingService,
      WindowsProcessActivationService,
      Custom
    };
  }
}
