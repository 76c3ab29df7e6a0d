/*
 * Declares a DataLink database that also acts as a service provider and runs a query with
 * row-limit and display options.
 */
using System;

namespace EltaNor.DatabaseObjectModel.DataLink
{
    /// <summary>
    /// DataLink database.
    /// </summary>
    public interface IDataLinkDatabase : IDatabase, IServiceProvider
    {
        IMemberDataReader ExecuteQuery(string query, int rowLimit, bool rowNumberAsIndex, bool showColumnNames);
    }
}
