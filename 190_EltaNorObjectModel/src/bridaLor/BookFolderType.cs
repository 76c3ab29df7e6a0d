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
        Internal,
        // The names the client's panes (169) use.
        Local = Internal
    }
}
