namespace EltaNor.Common
{
    // Represents the type of any unique
    // name - this is used e.g. when logging the
    // application to the log file
    public enum StringIDType
    {
        /// <summary>
        /// The values are implicit, StringHierarchy being 1. Appending keeps existing numbers
        /// stable.
        /// </summary>
        None = 0,
        StringHierarchy,
        FolderUniqueName,
        ReportUniqueName,
        BookFolderUniqueName,
        BookUniqueName,
        DatabaseAlias,
        DatabaseProviderType,
        Language,
        // The list and property captions 192 logs by name.
        ListPropertyCaption, Caption, ItemizerCaption, Filter, Constant, ComputeList,
        // The names the client forms (186) use.
        DatabaseType = DatabaseProviderType,
        CustomHiererchy = 100,
    }
}
