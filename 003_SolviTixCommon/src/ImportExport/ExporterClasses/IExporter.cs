using System;
using SolviTix.Common.ImportExport.Format;

namespace SolviTix.Common.ImportExport.ExporterClasses
{
    /// <summary>
    /// Exports the rows of one object, with what they depend on, into a transport definition.
    /// </summary>
    public interface IExporter
    {
        event EventHandler<ProgressEventArgs> Progress;

        void Export(string id, OperationEnum operation);
    }
}
