using System.Collections.Generic;
using AlnoLix.ObjectModel;

namespace EltaNor.Common
{
    // Represents the collection of importing / exporting
    // functionalities contained by an instance
    public interface IExportImport<out T> : IExport where T : IRepositoryObject
    {
        // Exports selected objects to XML string
        string Export(System.Predicate<T> exportObject);

        // Imports objects saved in a XML string.
        IEnumerable<T> Import(string xml);
        /// <summary>
        /// The callback is asked about each unique-name conflict and answers New, Replace or
        /// Cancel.
        /// </summary>
        IEnumerable<T> Import(string xml, EltaNor.Common.IImportCallback callback, EltaNor.Common.ImportOptions options);
    }
}
