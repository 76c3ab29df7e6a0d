using EltaNor.DatabaseInterfaces.ODBO;

namespace EltaNor.DatabaseInterfaces.MPC
{
#pragma warning disable 1591
    /// <summary>
    /// Connection of the MPC driver: an OLAP connection with direct cell access.
    /// </summary>
    public interface IMPCConnection : IODBOConnection, IDBDataAccess
    {
    }
#pragma warning restore 1591
}
