/*
 * Lists the kinds of items a model replication can carry, from data areas, dimensions and tables
 * to files, DLLs and SQL execution.
 */
#pragma warning disable 1591

namespace ZalneZa.Repository.Metadata.Objects
{
    public enum EModelReplicationItemType
    {
        /// <summary>
        /// Zero is the C# default, so an unset field reads as Unknown.
        /// </summary>
        Unknown = 0,
        DataArea = 1,
        DimComplete = 2,
        Group = 3,
        User = 4,
        Files = 5,
        DLLs = 6,
        SingleFile = 7,
        DAC = 8,
        Dimension = 9,
        Subset = 10,
        Table = 11,
        INI = 12,
        CheckTable = 13,
        Attribute = 14,
        ImportPackage = 15,
        Recordset = 16,
        ExecuteSQL = 17,
    }
}

#pragma warning restore 1591
