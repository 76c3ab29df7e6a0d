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
        IS_ERROR
    }
#pragma warning restore 1591
}
