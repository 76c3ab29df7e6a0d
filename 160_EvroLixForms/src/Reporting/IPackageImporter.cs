/*
 * Declares package import from XML text or from a file; one overload also returns the imported
 * repository objects. A delegate type prepares an import target.
 */
using System.Collections.Generic;
using EltaNor.Common;
using AlnoLix.ObjectModel;
using EvroLix.Application;

namespace EvroLix.Forms.Reporting {
    public interface IPackageImporter {
        ActionResult ImportPackage(string xml);
        ActionResult ImportPackage(string xml, out IEnumerable<IRepositoryObject> importedObjects);
        ActionResult ImportPackageFromFile(string packageFile);
    }

    public delegate ActionResult PrepareImport<in T>(T target) where T : IExportImport<IRepositoryObject>;
}
