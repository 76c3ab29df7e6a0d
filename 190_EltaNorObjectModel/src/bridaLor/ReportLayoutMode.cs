using System.Runtime.Serialization.Formatters;
using EltaNor.Common;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Unknown is 0, so an unset value is not taken as either source.
    /// </summary>
    public enum ReportLayoutMode
    {
        Unknown = 0,
        FromBook = 1,
        FromReport = 2,
        // The names the client's task and POV code (169) uses.
        Custom = FromBook, Override = FromBook, UseSpecifiedLayoutForAll = FromBook, PaginatedReport = FromReport
    }
}
