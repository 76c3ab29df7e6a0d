namespace ZalneZa.Repository.Metadata.Objects.Serialization
{
    using System;
    using ZalneZa.Common.Xml;

    /// <summary>
    /// Describes manifest data stored in the attachments export file.
    /// </summary>
    internal class AttachmentsManifest
    {
        /// <summary>
        /// Gets the current version of stored manifest data.
        /// </summary>
        public int Version { get; internal set; }

        /// <summary>
        /// Gets a description of the creator of the export data.
        /// </summary>
        public string Creator { get; internal set; }

        /// <summary>
        /// Written by the writer with the "u" format, which emits universal sortable form and does
        /// no time zone conversion of its own.
        /// </summary>
        public DateTime CreationTime { get; internal set; }

        /// <summary>
        /// Gets the mode of the export.
        /// </summary>
        public ExportAttachmentsMode Mode { get; internal set; }
    }
}
