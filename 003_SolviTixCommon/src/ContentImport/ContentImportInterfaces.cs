using System;
using System.Collections.Generic;
using SolviTix.Common.ImportExport;
using SolviTix.Common.ImportExport.Format;

namespace SolviTix.Common.ContentImport
{
    /// <summary>
    /// Imports a content package (zip with table-content.xml) into a designer database.
    /// </summary>
    public interface IImportStarter
    {
        event EventHandler<ProgressEventArgs> Progress;

        void ImportContent(String importFile, DbHandler dbHandler);

        void ImportContent(String importFile, Transport importDefinition, DbHandler dbHandler);

        Transport GetTransportFromFile(String importFile);
    }

    /// <summary>
    /// Checks a content package against a designer database and reports its tables per operation.
    /// </summary>
    public interface IImportValidator
    {
        event EventHandler<ProgressEventArgs> Progress;

        Dictionary<OperationEnum, List<TableClass>> ValidateImportFile(string importFile, DbHandler dbHandler);

        Dictionary<OperationEnum, List<TableClass>> ValidateImportDefinition(Transport importDefinition, DbHandler dbHandler);
    }
}
