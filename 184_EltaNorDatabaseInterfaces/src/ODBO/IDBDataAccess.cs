/*
 * Cell-level reads and writes against a named cube, where each cell is addressed by a list of
 * member names: single-cell and KPI reads, single-cell writes, slice reads through a cell reader,
 * member property reads, cell notes and attribute values.
 */
using System.Collections.Generic;
using EltaNor.DatabaseInterfaces.MemberInfo;

namespace EltaNor.DatabaseInterfaces.ODBO
{
#pragma warning disable 1591
    public interface IDBDataAccess
    {
        CellProperties ReadSingleCell(string cubeName, IList<string> members, IList<string> propertyNames);

        bool WriteSingleCell(string cubeName, IList<string> members, DBValue value);

        /// <summary>
        /// Each inner list of members addresses one cell of the slice; cellCount is passed by
        /// reference, so the implementation can both read it and hand a count back.
        /// </summary>
        IOlapCellDataReader GetSliceCells(string cubeName, IList<IList<string>> members, IList<string> propertyNames, ref int cellCount);

        CellProperties ReadSingleCellKPI(string cubeName, IList<string> members, string kpiType, string kpiName);

        bool ReadMultipleMemberGets(MemberGetParams memberGetParams);

        bool ReadMemberProperties(string cube, List<string> members, List<string> properties, out List<CellProperties> propertyValues);

        bool PutCellNote(string cube, List<string> members, string sValue);

        bool DeleteCellNote(string cube, List<string> members);

        bool SetAttributeValue(string cube, string dim, string elementFor, string field, string valueToBeWritten);
    }
#pragma warning restore 1591
}
