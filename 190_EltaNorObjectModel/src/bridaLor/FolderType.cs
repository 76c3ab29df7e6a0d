namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Values of the folder type.
    /// </summary>
    public enum FolderType
    {
        /// <summary>
        /// Unknown type.
        /// </summary>
        Unknown,

        /// <summary>
        /// Standard folder.
        /// </summary>
        Standard,

        /// <summary>
        /// Style folder.
        /// </summary>
        Style,

        /// <summary>
        /// Template folder.
        /// </summary>
        Template,

        /// <summary>
        /// Folder of job information (points of view).
        /// </summary>
        JobInfo,

        // The kind 036's 10.1 convertor looks for, from another version of this enum.
        FolderBased = 100,
        // The names the client's report pane (169) uses: the report (public) folders and the style folders.
        Report = Standard, Public = Standard, Stylesheet = Style
    }
}
