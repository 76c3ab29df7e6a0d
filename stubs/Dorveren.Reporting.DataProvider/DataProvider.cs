// Stands in for the BIS data provider's service library (Dorveren.Reporting.DataProvider): the
// types the database object model (185) calls, written from those callers.
using System.Collections.Generic;

namespace Dorveren.Reporting.DataProvider
{
    /// <summary>Version of the BIS provider that a connection asks for.</summary>
    public enum ProviderVersion
    {
        Unknown,
        BIS83,
        BIS84,

        // The versions the BIS driver (037) loads.
        BIS11,
        BIS20,
        NotAvailable = Unknown
    }

    /// <summary>The provider's metadata service, handed out by a connection.</summary>
    public interface IMetadataService
    {
        IExportServiceGroup RootGroup { get; }
        IExportService FindService(string uniqueName);
        void Close();
    }

    /// <summary>Paged reader over the result of an executed export service.</summary>
    public interface IResultReader
    {
        bool PageFlowing { get; set; }
        long Position { get; }
        int PageSize { get; }
        long PageCount { get; }
        IList<string> Columns { get; }
        string[] Errors { get; }
        bool Read();
        void Reset();
        bool SeekPage(int page);
        void Close();
        string GetStringValue(int index);
        string GetStringValue(string name);
    }
}
