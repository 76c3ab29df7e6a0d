/*
 * A data reader over query cells that takes a cell index in GetCell, returning a bool, and reports
 * the CellStatus of a column.
 */
using System;
using System.Data;

namespace EltaNor.DatabaseInterfaces.ODBO
{
#pragma warning disable 1591
    public interface IOlapCellDataReader : IDataReader, IDisposable
    {
        bool GetCell(int cellIndex);

        CellStatus GetCellStatus(int columnIndex);

        DataTable GetSchemaTable();
    }
#pragma warning restore 1591
}
