namespace EltaNor.DatabaseObjectModel.Olap
{
    /// <summary>
    /// Data set cell status.
    /// </summary>
    public enum DataSetCellStatus
    {
        /// <summary>
        /// Cell status when a data set is read.
        /// </summary>
        CellOK, CellNull, CellTruncated, CellError, CellEmpty,
        /// <summary>
        /// The names the object properties (191) read the statuses under: shown, shown truncated,
        /// hidden (no value), error.
        /// </summary>
        Show = CellOK, Suppress = CellTruncated, Hide = CellNull, Error = CellError
    }

    /// <summary>
    /// Get cell unique name delegate.
    /// </summary>
    public delegate string GetUniqueName<T>(T element); 
}
