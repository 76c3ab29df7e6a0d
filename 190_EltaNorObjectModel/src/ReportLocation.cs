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
        FileSystem,
        /// <summary>
        /// Report of the ad-hoc library; report opened in the Excel application.
        /// </summary>
        AdHocLibrary,
        ExcelApp,
        // The names the client forms (186) use.
        Disk = FileSystem,
        File = FileSystem,
    }
}
