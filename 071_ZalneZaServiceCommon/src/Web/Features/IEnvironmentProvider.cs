using ZalneZa.Service.Common.Web.Features.Tools;

namespace ZalneZa.Service.Common.Web.Features
{
    /// <summary>
    /// Describes an attributes of an environment provider.
    /// </summary>
    public interface IEnvironmentProvider
    {
        /// <summary>
        /// Gets information about the features of the operating system.
        /// </summary>
        OperatingSystemInfo SystemInfo { get; }

        /// <summary>
        /// Gets the path in the registry to the node that contains the status of operating system features.
        /// </summary>
        string RegistryFeaturePath { get; }
    }
}
