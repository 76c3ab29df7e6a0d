/*
 * The result of an MDX query as returned by IODBOConnection.GetDataset: a tuple reader per axis
 * ordinal, one cell reader, the axis info, and Close.
 */
using System;
using System.Collections.Generic;

namespace EltaNor.DatabaseInterfaces.ODBO
{
#pragma warning disable 1591
    public interface IODBODataSet : IDisposable
    {
        IODBODataReader GetTupleDataReader(int iAxisOrdinal);

        IOlapCellDataReader GetCellDataReader();

        List<AxisInfo> GetAxisInfo();

        void Close();
    }
#pragma warning restore 1591
}
