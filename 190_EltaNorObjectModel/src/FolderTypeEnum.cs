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
        Linked,

        /// <summary>
        /// Built-in folder with a custom (localizable) caption; folder whose captions are hidden.
        /// </summary>
        CustomBuiltIn,
        HiddenCaptionsFolder,
        // The names the client forms (186) use.
        Global = 100,
        GlobalFolder,
        Custom,
        Report,
        Templates,
        TemplateFolder,
        UserFolder,
        UserHomeFolder,
        UserLocalFolder,
        MyFolder,
        MyReportCatalogPool,
        ProPool,
        ftCategory,
        ftGlobalRoot,
        ftLocal,
        ftLocalRoot,
        ftPublic,
        ftTemplates,
        // The names the client's panes (193) use.
        Normal = Standard,
        Deleted = 200,
        SystemBuiltInReport = 201,
    }
}
