namespace ZalneZa.Repository.Metadata.Objects.Serialization
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Describes the result of the import operation.
    /// </summary>
    public class AttachmentsImportResult
    {
        /// <summary>
        /// Errors only grow through AddError and are exposed read-only through Errors.
        /// </summary>
        private List<AttachmentImportErrorInfo> _errors;

        public AttachmentsImportResult()
        {
            _errors = new List<AttachmentImportErrorInfo>();
        }

        /// <summary>
        /// The four counters below are set only inside the assembly.
        /// </summary>
        public int AddedCount { get; internal set; }
        public int OverwrittenCount { get; internal set; }
        public int NameChangedCount { get; internal set; }
        public int SkippedCount { get; internal set; }

        /// <summary>
        /// Gets all errors registered while applying the import operation. 
        /// </summary>
        public IEnumerable<AttachmentImportErrorInfo> Errors
        {
            get
            {
                return _errors;
            }
        }

        /// <summary>
        /// Adds a new import error.
        /// </summary>
        /// <param name="attachmentName">An attachment name.</param>
        /// <param name="exception">An occurred exception.</param>
        internal void AddError(string attachmentName, Exception exception)
        {
            // Each failure is stored with its attachment name, so several errors for one name are
            // all kept.
            _errors.Add(new AttachmentImportErrorInfo(attachmentName, exception));
        }
    }
}
