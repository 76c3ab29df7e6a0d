using QuateTo.Tools;

namespace EltaNor.Common
{
    // Represents the identification and versioning information
    // about the application
    public interface IApplicationInfo
    {
        // The type of the application
        ApplicationType Type { get; }

        // The version of the application
        System.Version Version { get; }

        /// <summary>
        /// This is the Java version the application prefers.
        /// </summary>
        JavaVersionDescriptor PreferredJavaVersion { get; }

        // The version of the application including the service release
        string ShortVersion { get; }
        /// <summary>
        /// This includes the service release, unlike ShortVersion.
        /// </summary>
        string VersionWithSR { get; }
        // Contains detail build information like the branch name etc.
        string LongVersion { get; }

        // Application-related information
        // The path of the application
        string Path { get; }

        /// <summary>
        /// Gets 'DocWare' root path on current system.
        /// </summary>
        string DWRootPath { get; }

        // The application registry root in Windows registry
        string RegistryRoot { get; }

        // Information about the company that releases the application
        string Company { get; }
        /// <summary>
        /// These are contact details that go with Company.
        /// </summary>
        string CompanyWeb { get; }
        string CompanyEmail { get; }
        // Application name information
        // The name of the application - registered in the
        // application registry root
        string Name { get; }
        /// <summary>
        /// LongName and Category add to Name for display purposes.
        /// </summary>
        string LongName { get; }
        string Category { get; }

        // Basic application information
        string Description { get; }
        string Copyright { get; }
        string ShortCopyright { get; }
    }
}
