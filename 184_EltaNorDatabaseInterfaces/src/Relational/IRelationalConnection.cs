/*
 * A relational connection that lists tables and views as string collections, runs a query through
 * a data reader or without a result, and loads a named table into a DataTable.
 */
using System;
using System.Collections.Specialized;
using System.Data;

namespace EltaNor.DatabaseInterfaces.Relational
{
#pragma warning disable 1591
    public interface IRelationalConnection : IDatabaseConnection, IDisposable
    {
        StringCollection Tables { get; }

        StringCollection Views { get; }

        IDataReader ExecuteQuery(string query);

        bool ExecuteQueryNoResult(string query);

        DataTable GetTable(string name);
    }
#pragma warning restore 1591
}
