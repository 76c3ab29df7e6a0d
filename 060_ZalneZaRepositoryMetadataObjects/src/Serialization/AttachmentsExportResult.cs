namespace ZalneZa.Repository.Metadata.Objects.Serialization
{
    /// <summary>
    /// Holds the number of attachments written by an export.
    /// </summary>
    public class AttachmentsExportResult
    {
        /// <summary>
        /// Gets a count of exported attachments.
        /// </summary>
        public int ExportedCount { get; internal set; }
    }
}
