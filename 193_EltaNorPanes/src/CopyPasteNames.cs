namespace EltaNor.Panes
{
    /// <summary>
    /// The element names of the panes' clipboard documents.
    /// </summary>
    internal static class CopyPasteNames
    {
        public const string ProjectList = "ProjectList";
    }

    /// <summary>
    /// The clipboard format names of the panes' copyable nodes.
    /// </summary>
    internal static class CopyPasteFormatNames
    {
        public const string ReportVariables = "ReportVariables";
    }

    /// <summary>
    /// The drag-and-drop data formats the reporting side reads.
    /// </summary>
    internal static class ReportingDataFormats
    {
        public static readonly string ExportServicePath = "ExportServicePath";
    }
}
