namespace EltaNor.DatabaseInterfaces.ODBO
{
#pragma warning disable 1591
    /// <summary>
    /// Zero is IS_OK, so a default-initialized status reads as success.
    /// </summary>
    public enum CellStatus
    {
        IS_OK = 0,
        IS_NULL,
        IS_TRUNCATED,
        IS_ERROR,

        // Names the database object model (185) and the drivers give these values.
        CellError = IS_ERROR,
        CellNull = IS_NULL,
        CellOK = IS_OK,
        CellTruncated = IS_TRUNCATED,

        // Names the drivers (158, 189, ...) give these values.
        Empty,
        MAS_CELL_STATUS_NA,
        Normal = IS_OK,
        Null = IS_NULL,
        CELL_STATUS_VALUE = IS_OK,
        CELL_STATUS_NULL = IS_NULL,
        MAS_CELL_STATUS_EMPTY = Empty
    }
#pragma warning restore 1591
}
