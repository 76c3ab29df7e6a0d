/*
 * Declares the BIS database contract: a metadata service from the data provider, and execution of
 * a named service that returns rows through a member data reader.
 */
using QuateTo.Tools;
using EltaNor.DatabaseInterfaces.BIS;

namespace EltaNor.DatabaseObjectModel.BIS
{
    using BIS = Dorveren.Reporting.DataProvider;

    /// <summary>
    /// BIS database.
    /// </summary>
    public interface IBISDatabase : IDatabase
    {
        BIS.IMetadataService MetadataService { get; }

        IMemberDataReader ExecuteService(string serviceUName, BISExecutionOption option);
    }
}
