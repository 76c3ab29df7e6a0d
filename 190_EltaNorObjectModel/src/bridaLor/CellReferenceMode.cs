namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Values of the cell reference mode.  Specifies whether the formula of the cell would be in A1 format or R1C1 format.
    /// </summary>
    public enum CellReferenceMode
    {
        /// <summary>
        /// A1 format.
        /// </summary>
        A1 = 0,
        /// <summary>
        /// R1C1 format.
        /// </summary>
        R1C1 = 1
    }
}
