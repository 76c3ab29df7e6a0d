namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Values of the file delivery property. Specifies why a particular file is delivered.
    /// </summary>
    public enum FileDeliveryTarget
    {
        /// <summary>
        /// Does not save to any storage.
        /// </summary>
        None = 0,
        /// <summary> 
        /// Save to File system.
        /// </summary>
        FileSystem = 1,
        /// <summary> 
        /// Save to Sharepoint.
        /// </summary>
        Sharepoint = 2,
        /// <summary> 
        /// Save to FTP storage.
        /// </summary>
        Ftp = 3,
        // The names the client's panes (169) use.
        Fixed = FileSystem, Email = 4
    }
}
