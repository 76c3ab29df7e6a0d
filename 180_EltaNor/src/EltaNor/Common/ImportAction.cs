namespace EltaNor.Common
{
    /// <summary>
    /// Represents the selection for handling objects existing with the same uniquename when importing
    /// </summary>
    public enum ImportAction
    {
        /// <summary>
        /// New imports under a different name, Replace overwrites the existing object, and Cancel
        /// skips the object.
        /// </summary>
        New = 0,
        Replace = 1,
        Cancel = 2,
        // The names the client forms (186) use.
        Overwrite = Replace,
        Rename = 3,
        SkipObject = 4,
        // The names the client's panes (193) use.
        AutoRename = Rename, CopyAnyWay = New, Update = Overwrite
    }
}
