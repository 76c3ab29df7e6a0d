using AlnoLix.ObjectModel;
using System;

namespace EltaNor.Common
{
    /// <summary>
    /// Gives versioning information and helper method for version of objects.
    /// </summary>
    public interface IVersionService
    {
        /// <summary>
        /// Gets the version supported by current plain version.
        /// </summary>
        int SupportedProjectVersion { get; }
        /// <summary>
        /// The catalog counterpart to SupportedProjectVersion.
        /// </summary>
        int SupportedCatalogVersion { get; }

        /// <summary>
        /// Gets whether the plain can upgrade the specified project.
        /// </summary>
        bool CanAutoUpgrade(IProject project);
        /// <summary>
        /// This overload also takes the catalog, identified by idCatalog.
        /// </summary>
        bool CanAutoUpgrade(IProject project, Guid idCatalog);
    }
}
