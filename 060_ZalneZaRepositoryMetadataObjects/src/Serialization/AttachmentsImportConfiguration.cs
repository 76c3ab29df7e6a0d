/*
 * Holds import options; ConflictResolution starts as ChangeName unless the caller sets another
 * value.
 */
namespace ZalneZa.Repository.Metadata.Objects.Serialization
{
    public class AttachmentsImportConfiguration
    {
        public AttachmentsImportConfiguration()
        {
            this.ConflictResolution = ImportAttachmentConflictResolution.ChangeName;
        }

        public ImportAttachmentConflictResolution ConflictResolution { get; set; }
    }
}
