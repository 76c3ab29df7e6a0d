namespace EltaNor.ObjectModel
{
    /// <summary>
    /// Values of the folder type
    /// </summary>
    public enum FolderTypeEnum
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
        /// Local folder.
        /// </summary>
        Local,

        /// <summary>
        /// Linked folder.
        /// </summary>
        Linked
    }
}
