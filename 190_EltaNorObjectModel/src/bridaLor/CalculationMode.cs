namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Values of calculation mode. Specifies whether the excel calculation would be automatic or manual mode.
    /// </summary>
    public enum CalculationMode
    {
        /// <summary>
        /// Automatic mode.
        /// </summary>
        Automatic = 0,
        /// <summary> 
        /// Manual mode.
        /// </summary>
        Manual = 1
    }
}
