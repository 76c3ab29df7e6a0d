/*
 * A disposable data reader that adds access to the current row as a DataRow, a schema table, and a
 * Read overload that takes a shift.
 */
using System;
using System.Data;

namespace EltaNor.DatabaseInterfaces.ODBO
{
#pragma warning disable 1591
    public interface IODBODataReader : IDataReader, IDisposable
    {
        DataRow GetRow();

        DataTable GetSchemaTable();

        bool Read(int shift);
    }
#pragma warning restore 1591
}
