/*
 * Integer limits for the ODBO code: a maximum connection string length, a column data size, rows
 * per chunk, and maximum counts of restrictions and columns.
 */
namespace EltaNor.DatabaseInterfaces.ODBO
{
    public class Constants
    {
        public const int iConnectionStringMaxLength = 1000;
        public const int iMaxColumnData = 10000;
        public const int iNumRowsChunk = 100;
        public const int iMaxPossibleRestrictions = 11;
        public const int iMaxPossibleColumns = 24;
        public const int iMaxPossibleColumnsInAxisRowset = 150;
    };
}
