using System;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Values of the empty cell value.
    /// </summary>
    public enum EmptyCellValue
    {
        /// <summary>
        /// Value that stands in for an empty cell.
        /// </summary>
        Undefined,
        Zero,
        NA,
        Blank,
        Type,
        Space,
        Empty
    }
}
