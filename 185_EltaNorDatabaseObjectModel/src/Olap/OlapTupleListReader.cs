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
        CellOK, CellNull, CellTruncated, CellError, CellEmpty
    }

    /// <summary>
    /// Get cell unique name delegate.
    /// </summary>
    public delegate string GetUniqueName<T>(T element); 
}
