/*
 * Name and identifier pair that AttachmentsWriter writes as a link's StoredItem element.
 */
namespace ZalneZa.Repository.Metadata.Objects.Serialization
{
    using ZalneZa.Common;

    internal class AttachmentStoredItem
    {
        public string Name { get; set; }

        public ObjectId Identifier { get; set; }
    }
}
