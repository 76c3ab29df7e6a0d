/*
 * Holds export options: Mode starts as Full and Selection as null, so a new instance carries no
 * list of attachments.
 */
namespace ZalneZa.Repository.Metadata.Objects.Serialization
{
    using System.Collections.Generic;

    public class AttachmentsExportConfiguration
    {
        public AttachmentsExportConfiguration()
        {
            this.Mode = ExportAttachmentsMode.Full;
            this.Selection = null;
        }

        public ExportAttachmentsMode Mode { get; set; }

        public IEnumerable<ProjectAttachment> Selection { get; set; }
    }
}
