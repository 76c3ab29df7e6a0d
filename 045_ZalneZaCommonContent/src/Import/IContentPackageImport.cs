using System.Collections.Generic;

namespace ZalneZa.Common.Content.Import
{
    /// <summary>Interface describing package import operations.</summary>
    /// <remarks>Content inserted by importer is NOT attached to any data provider. This would possibly change in future version.</remarks>
    public interface IContentPackageImport : System.IDisposable
    {
        /// <summary>Initializes the import object.</summary>
        /// <param name="package">Package to import.</param>
        /// <exception cref="ArgumentNullException"/>
        /// <exception cref="ImportException">If an error occurs while initializing.</exception>
        void Initialize(ContentPackage package);

        /// <summary>Validates the content package structure.</summary>
        void Validate();

        /// <summary>Initiate conflict gathering.</summary>
        /// <param name="target">Import target. The expectation is that user can navigate in the content tree, hence can determine target information.</param>
        /// <returns>A list of conflicts.</returns>
        /// <exception cref="ArgumentNullException"/>
        /// <exception cref="ImportException">If an error occurs while initializing, packing or terminating.</exception>
        List<ObjectImportConflict> GetConflicts(ImportTarget target);

        /// <summary>Executes the import.</summary>
        /// <param name="target">Target for the import.</param>
        /// <param name="sharedObjects">List of shared objects with previously imported packages.</param>
        /// <returns>Resulting shared objects.</returns>
        /// <exception cref="ImportException">If the import is not successful.</exception>
        /// <exception cref="InvalidOperationException">If the importer hasn't been initialized properly.</exception>
        /// <exception cref="ArgumentNullException"/>
        List<SharedObject> Import(ImportTarget target, List<SharedObject> sharedObjects);

        /// <summary>Executes the import after the conflicts has been resolved.</summary>
        /// <param name="target">Target for the import.</param>
        /// <param name="sharedObjects">List of shared objects with previously imported packages.</param>
        /// <param name="resolvedConflicts">List of conflicts with their corresponding resolutions.</param>
        /// <returns>Resulting shared objects.</returns>
        /// <exception cref="ImportException">If the import is not successful.</exception>
        /// <exception cref="InvalidOperationException">If the importer hasn't been initialized properly.</exception>
        /// <exception cref="ArgumentNullException"/>
        List<SharedObject> Import(ImportTarget target, List<SharedObject> sharedObjects, List<ObjectImportConflict> resolvedConflicts);

        /// <summary>Commits the import.</summary>
        /// <exception cref="ImportException">If the import is not successful.</exception>
        /// <exception cref="InvalidOperationException">If the importer hasn't been initialized properly.</exception>
        void Commit();

        /// <summary>Cancels the last commit mareked as "to remove if rollback" (shortly, "removable" commit) and restores the original state of the import target.</summary>
        /// <exception cref="ImportException">If the import is not successful.</exception>
        /// <exception cref="InvalidOperationException">If the importer hasn't been initialized properly or there was no previous removable commit.</exception>
        void Rollback();

        /// <summary>Closes the import process and the packaging resources and releases handles.</summary>
        void Close();
    }
}
