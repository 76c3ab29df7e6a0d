/*
 * Declares a data-link connection that is disposable and a service provider, lists the available
 * data links by name, and runs a query through a data reader with a row limit and options for
 * row-number indexing and column names.
 */
using System;
using System.Collections.Generic;

namespace EltaNor.DatabaseInterfaces.DataLink
{
#pragma warning disable 1591
    public interface IDataLinkConnection : IDatabaseConnection, IDisposable, IServiceProvider
    {
        List<string> AvailableDatalinks { get; }

        IDataLinkDataReader ExecuteQuery(string query, int rowLimit, bool rowNumberAsIndex, bool showColumnNames);
    }
#pragma warning restore 1591
}
