using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.MemberInfo;
using EltaNor.DatabaseInterfaces.ODBO;

namespace EltaNor.DatabaseInterfaces.Xmla
{
#pragma warning disable 1591
    /// <summary>
    /// Joins the OLAP connection with cell data access over XMLA.
    /// </summary>
    public interface IXmlaConnection : IODBOConnection, IDBDataAccess
    {
        /// <summary>
        /// Writes to a cell exposed from the XMLogic server
        /// </summary>
        bool WriteCell(string xmlaCommand);

        /// <summary>
        /// Tells callers whether the optimized MDX functions can be used on this connection.
        /// </summary>
        bool CanExecuteOptimizedMDXFunctions();

        string CertificateFingerprint { get; }
    }
#pragma warning restore 1591
}
