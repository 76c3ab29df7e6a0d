namespace EltaNor.ObjectModel
{
    /// <summary>
    /// Representing the report location type.
    /// </summary>
    public enum ReportLocation
    {
        /// <summary>
        /// Unknown or not initialized.
        /// </summary>
        Unknown,
        /// <summary>
        /// Report stored in the shared repository.
        /// </summary>
        Global,
        Local,
        /// <summary>
        /// Report read from the file system.
        /// </summary>
        FileSystem
    }
}
