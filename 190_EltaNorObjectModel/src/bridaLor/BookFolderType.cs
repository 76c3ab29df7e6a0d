namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Values of the book folder type.
    /// </summary>
    public enum BookFolderType
    {
        /// <summary> 
        /// Unknown. 
        /// </summary>
        Unknown,
        /// <summary>
        /// Standard book folder.
        /// </summary>
        Standard,
        /// <summary> 
        /// Internal book folder. 
        /// </summary>
        Internal
    }
}
