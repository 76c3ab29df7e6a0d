using System.Collections.Generic;

using ZalneZa.Common.Content.Import;

namespace ZalneZa.Common.Content.Export
{
    /// <summary>Interface describing package exporting operations.</summary>
    /// <remarks>Content returned by exporter is NOT attached to any data provider. This would possibly change in future version.</remarks>
    public interface IContentPackageExport : System.IDisposable
    {
        /// <summary>Initializes the export object.</summary>
        /// <param name="target">Exported object.</param>
        /// <param name="type">Exported application package type.</param>
        /// <exception cref="ArgumentNullException"/>
        /// <exception cref="ExportException">If the an error occurs with any of the dependencies or its subcomponents.</exception>
        void Initialize(ExportTarget target, ApplicationPackageType type);

        /// <summary>Executes the export.</summary>
        /// <returns>Resulting package and shared objects.</returns>
        /// <exception cref="ExportException">If the export is not successful.</exception>
        /// <exception cref="InvalidOperationException">If the exporter hasn't been initialized properly.</exception>
        ContentPackageExportResult Export();

        /// <summary>Executes the export when corresponding package is part of a set.</summary>
        /// <param name="sharedObjects">List of shared objects with previously exported packages.</param>
        /// <returns>Resulting package and shared objects.</returns>
        /// <exception cref="ExportException">If the export is not successful.</exception>
        /// <exception cref="InvalidOperationException">If the exporter hasn't been initialized properly.</exception>
        /// <exception cref="ArgumentNullException"/>
        ContentPackageExportResult Export(List<SharedObject> sharedObjects);

        /// <summary>Cancels the export and releases the component.</summary>
        /// <exception cref="ExportException">If there was an error while terminating the export.</exception>
        void Close();
    }
}
